/*
 * Turns a placed object into a LevelObject record holding its asset path, extra data and transform
 * JSON, and SaveTransform writes those values back onto a transform. Objects flagged inElevator
 * save local position and rotation relative to their parent, while the others save world values.
 * Subclasses override the virtual hooks to add or read extra data. The base class can also remove
 * and rebuild a rigidbody, or hold it kinematic while the object rides as a passenger.
 */
using UnityEngine;

namespace FossilHunters
{
    [System.Serializable]
    public struct SaveTransform
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;

        public SaveTransform(Vector3 position, Quaternion rotation, Vector3 scale, bool localSpace = false)
        {
            this.position = SaveWithLevel.RoundVector3(position);
            this.rotation = SaveWithLevel.RoundQuaternion(rotation);
            this.scale = SaveWithLevel.RoundVector3(scale);
        }

        /// <summary>
        /// Scale always goes to localScale because Unity has no settable world scale; only position
        /// and rotation switch between world and local space.
        /// </summary>
        public void ApplyTo(Transform tform, bool localSpace = false)
        {
            if (localSpace)
            {
                tform.localPosition = position;
                tform.localRotation = rotation;
                tform.localScale = scale;
                return;
            }
            tform.position = position;
            tform.rotation = rotation;
            tform.localScale = scale;
        }
    }

    [System.Serializable]
    public class SaveWithLevel : MonoBehaviour
    {
        [HideInInspector]
        public string assetPath;

        [HideInInspector]
        public string resourcePath;

        [Tooltip("Should this save to the elevator instead of to the level?")]
        public bool inElevator;

        [System.NonSerialized]
        private CachedRigidbody cachedRigidbody;

        [System.NonSerialized]
        private bool hasNonKinematicRigidbody;

        public virtual void SetRigidbodyActive(bool value)
        {
            // Disabling copies the body's settings into cachedRigidbody and destroys the
            // component, and enabling rebuilds it from that cache. A true call therefore relies on
            // an earlier false call having found a Rigidbody.
            if (!value)
            {
                Rigidbody rigidbody = GetComponent<Rigidbody>();
                if (rigidbody)
                {
                    cachedRigidbody = new CachedRigidbody(rigidbody);
                    Destroy(rigidbody);
                }
            }
            else
            {
                cachedRigidbody.AddRigidbody(gameObject);
            }
        }

        public void DestroyThis()
        {
            Destroy(gameObject, 1);
        }

        public void IsPassenger(bool value)
        {
            Rigidbody rigidbody = GetComponent<Rigidbody>();
            if (rigidbody)
            {
                if (value)
                {
                    // This records whether the call froze the body. Leaving as a passenger then
                    // only unfreezes a body that was non-kinematic to begin with.
                    hasNonKinematicRigidbody = !rigidbody.isKinematic;
                    if (hasNonKinematicRigidbody)
                    {
                        rigidbody.isKinematic = true;
                        return;
                    }
                }
                else if (hasNonKinematicRigidbody)
                {
                    rigidbody.isKinematic = false;
                }
            }
        }

        public virtual string GetTransformData()
        {
            // JsonUtility writes the SaveTransform's three public fields.
            SaveTransform saveTransform = this.TransformToSaveWorld(transform);
            return JsonUtility.ToJson(saveTransform);
        }

        public virtual string GetAssetName()
        {
            // An empty path is logged but still returned, so the record gets an empty asset name.
            if (this.resourcePath == string.Empty)
            {
                Debug.LogError("Asset: " + this.gameObject.name + " doesn't have an AssetName - you likely need to 'Apply' it's prefab.", this.gameObject);
            }
            return this.resourcePath;
        }

        public virtual string GetExtraData()
        {
            return string.Empty;
        }

        public virtual void ProcessExtraData(string extra)
        {
        }

        public virtual void ProcessOffset(Vector3 offset)
        {
        }

        public virtual SaveTransform TransformToSaveWorld(Transform inTransform)
        {
            // Elevator objects keep local values so they load back relative to their parent; scale
            // is local in both cases.
            if (!this.inElevator)
            {
                return new SaveTransform(inTransform.position, inTransform.rotation, inTransform.localScale, false);
            }
            return new SaveTransform(inTransform.localPosition, inTransform.localRotation, inTransform.localScale, false);
        }

        [ExecuteInEditMode]
        public LevelObject ToLevelObject()
        {
            return new LevelObject
            {
                assetName = this.GetAssetName(),
                detailedData = this.GetExtraData(),
                transformData = this.GetTransformData()
            };
        }

        public static Vector3 RoundVector3(Vector3 inVector)
        {
            return inVector;
        }

        public static Quaternion RoundQuaternion(Quaternion inQuaternion)
        {
            return inQuaternion;
        }

        public static float RoundDecimals(float value)
        {
            return value;
        }
    }
}
