using FossilHunters.Example;
using UnityEngine;
using Xunit;

// The engine stand-in's scene is static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FossilHunters.Tests
{
    /// <summary>
    /// Starts each test from an empty scene holding the example's level, before its first frame.
    /// </summary>
    public abstract class SceneTest
    {
        protected readonly Level level;

        protected SceneTest()
        {
            Engine.Reset();
            FMODUnity.RuntimeManager.played.Clear();
            level = new Level();
        }

        protected static int Count(string name)
        {
            return Engine.Objects.FindAll(o => o.name == name).Count;
        }
    }
}
