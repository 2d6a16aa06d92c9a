// Stand-in for the Unity engine's objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
            {
                Engine.later.Add((obj, Time.time + t));
            }
            else if (obj)
            {
                // Destruction happens at once here, unlike Unity, which delays it to the end of
                // the current frame.
                obj.Remove();
            }
        }

        internal virtual void Remove()
        {
            destroyed = true;
        }

        // References to parts of the original point at the copy's own parts.
        public static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Copy(original as GameObject ?? (original as Component).gameObject, map);
            foreach (Component part in map.Keys.OfType<Component>().ToList())
            {
                // Only public fields are copied; private fields keep the new component's defaults,
                // unlike Unity, which also copies fields marked SerializeField.
                foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    field.SetValue(map[part], Own(field.GetValue(part), map));
                }
            }
            return (T)map[original];
        }

        private static object Own(object value, Dictionary<Object, Object> map)
        {
            return value is Object obj && map.TryGetValue(obj, out Object own) ? own : value;
        }

        private static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name unchanged, unlike Unity, which appends "(Clone)".
            GameObject copy = new GameObject(original.name) { layer = original.layer };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component part in original.components.Where(c => !(c is Transform)))
            {
                map[part] = copy.AddComponent(part.GetType());
            }
            foreach (Transform child in original.transform.children.ToList())
            {
                Copy(child.gameObject, map).transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public int layer;

        public Transform transform { get; }

        /// <summary>
        /// True until destroyed; there is no SetActive in this stub, so nothing is ever
        /// deactivated.
        /// </summary>
        public bool activeInHierarchy => !destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Adds what [RequireComponent] names first, and fills null public fields as Unity's
        // serializer does.
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(require.requiredComponent.IsInstanceOfType))
                {
                    AddComponent(require.requiredComponent);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(component) == null))
            {
                Type fieldType = field.FieldType;
                bool empty = fieldType == typeof(UnityEvent) || fieldType == typeof(AnimationCurve) || fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>);
                field.SetValue(component, fieldType == typeof(string) ? "" : empty ? Activator.CreateInstance(fieldType) : null);
            }
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.starting.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                // A behaviour without the method is skipped silently, unlike Unity, which by
                // default logs an error when no receiver is found.
                Engine.Send(behaviour, methodName, value);
            }
        }

        internal override void Remove()
        {
            base.Remove();
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Remove();
            }
            foreach (Component component in components.ToList())
            {
                component.Remove();
            }
            Engine.Objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => this ? gameObject.transform : throw new InvalidOperationException("destroyed");

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal override void Remove()
        {
            base.Remove();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool was = isEnabled;
                isEnabled = value;
                if (was != value)
                {
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal override void Remove()
        {
            base.Remove();
            Engine.coroutines.RemoveAll(c => c.owner == this);
            enabled = false;
            Engine.Send(this, "OnDestroy");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs up to the first yield at once; each frame step resumes it once.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.coroutines.Add((this, routine));
            }
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.RemoveAll(c => c.owner == this);
        }
    }

    // Position is the parent's plus localPosition; rotation and scale are not inherited.
    public class Transform : Component
    {
        private Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform = value;
                position = world;
            }
        }

        public Vector3 position
        {
            get => parentTransform ? parentTransform.position + localPosition : localPosition;
            set => localPosition = parentTransform ? value - parentTransform.position : value;
        }

        public Quaternion rotation
        {
            get => localRotation;
            set => localRotation = value;
        }

        internal IEnumerable<Transform> children => Engine.Objects.Select(o => o.transform).Where(t => t.parent == this);

        public Vector3 localEulerAngles
        {
            set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }
}
