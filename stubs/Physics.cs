// Stand-in for the Unity engine's physics: bodies only keep their settings.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true;
        public bool isKinematic;
    }

    // Its bounds are a box at the transform's position, sized by its localScale.
    public class Collider : Component
    {
        public virtual Bounds bounds => new Bounds { center = transform.position, size = transform.localScale };
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        public override Bounds bounds => new Bounds { center = transform.position, size = Vector3.one * (2 * radius) };
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public enum QueryTriggerInteraction
    {
        Collide
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        // The nearest collider whose box the ray meets; one it starts in, at once.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            // The stub ignores queryTriggerInteraction and counts distance in lengths of direction
            // as given, while Unity normalizes it; Unity also skips colliders containing the
            // origin, which this stub hits.
            hitInfo = new RaycastHit();
            foreach (Collider collider in Engine.Objects.Where(o => (layerMask & (1 << o.layer)) != 0).SelectMany(o => o.components.OfType<Collider>()))
            {
                Bounds b = collider.bounds;
                float near = 0, far = maxDistance;
                if (Slab(origin.x, direction.x, b.center.x, b.size.x, ref near, ref far)
                    && Slab(origin.y, direction.y, b.center.y, b.size.y, ref near, ref far)
                    && Slab(origin.z, direction.z, b.center.z, b.size.z, ref near, ref far))
                {
                    hitInfo.collider = collider;
                    maxDistance = near;
                }
            }
            return hitInfo.collider;
        }

        private static bool Slab(float origin, float direction, float center, float size, ref float near, ref float far)
        {
            float low = center - size / 2, high = center + size / 2;
            if (direction == 0)
            {
                return origin >= low && origin <= high;
            }
            near = Math.Max(near, Math.Min((low - origin) / direction, (high - origin) / direction));
            far = Math.Min(far, Math.Max((low - origin) / direction, (high - origin) / direction));
            return near <= far;
        }
    }

    public static class LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        // Each name gets its own index, from 8 up as Unity's user layers.
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a name with no layer defined instead of adding one.
            if (!layers.TryGetValue(layerName, out int layer))
            {
                layers[layerName] = layer = 8 + layers.Count;
            }
            return layer;
        }
    }
}
