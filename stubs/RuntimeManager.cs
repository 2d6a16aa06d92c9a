// Stand-in for the FMOD audio engine's Unity runtime: nothing is heard; what was played is kept.
using System.Collections.Generic;
using UnityEngine;

namespace FMODUnity
{
    public static class RuntimeManager
    {
        public static readonly List<string> played = new List<string>();

        public static void PlayOneShot(string eventPath, Vector3 position)
        {
            played.Add(eventPath);
        }
    }
}
