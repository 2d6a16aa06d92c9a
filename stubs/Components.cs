// Stand-in for the rest of the Unity engine that the scripts call. Nothing is drawn or animated:
// what was asked is kept. The attributes are inert but RequireComponent.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public class ParticleSystem : Component
    {
        public int plays;

        public void Play()
        {
            plays++;
        }
    }

    public class Material
    {
        public Color color;

        public void SetColor(string name, Color value)
        {
            // Only the _Color name is kept in this stub, whereas Unity sets whichever property is
            // named.
            if (name == "_Color")
            {
                color = value;
            }
        }
    }

    public class MeshRenderer : Component
    {
        private Material ownMaterial;

        public Material material => ownMaterial ??= new Material();
    }

    public class Light : Behaviour
    {
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Resources
    {
        // The art is missing: a blank placeholder, out of the scene as an asset is.
        public static Object Load(string path)
        {
            // Any path gives a new blank GameObject here and never null, unlike Unity, which
            // returns null when no resource is at the path.
            GameObject asset = new GameObject(path);
            Engine.Objects.Remove(asset);
            return asset;
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }
    }

    public static class Debug
    {
        public static void LogError(object message, Object context)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public readonly Type requiredComponent;

        public RequireComponent(Type requiredComponent)
        {
            this.requiredComponent = requiredComponent;
        }
    }
}
