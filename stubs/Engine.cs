// Stand-in for the Unity engine's player loop and Time. Unity has no Engine class.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();

        internal static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<(Object obj, float time)> later = new List<(Object, float)>();

        // Awake, then Start, for each behaviour added since the last step; each coroutine resumes
        // once, as at the end of the frame; then the due delayed Destroys.
        public static void Step()
        {
            List<MonoBehaviour> behaviours = starting.ToList();
            starting.Clear();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b))
            {
                // Awake comes only on the next step in this stub, unlike Unity, which calls it
                // inside AddComponent on an active object.
                Send(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b))
            {
                if (Send(behaviour, "Start") is IEnumerator routine)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            foreach ((MonoBehaviour owner, IEnumerator routine) coroutine in coroutines.ToList())
            {
                if (coroutines.Contains(coroutine) && !coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
            Time.time += Time.deltaTime;
            foreach ((Object obj, float time) due in later.Where(d => d.time <= Time.time).ToList())
            {
                later.Remove(due);
                Object.Destroy(due.obj);
            }
        }

        public static void Steps(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        public static void Reset()
        {
            foreach (GameObject obj in Objects.ToList())
            {
                Object.Destroy(obj);
            }
            starting.Clear();
            coroutines.Clear();
            later.Clear();
            Time.time = 0;
        }

        internal static object Send(Component target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return info?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/32 second, whereas Unity measures each frame, so here 32 steps add exactly
        /// one second to time.
        /// </summary>
        public static float deltaTime => 1f / 32;

        public static float time { get; internal set; }
    }
}
