/*
 * Tests sweeping dirt piles: each use lowers dirtiness and shrinks the pile, the last cleans it
 * and later removes it, dirtiness -1 never runs out, and a pile without a collider is swept
 * through the player manager. The constructor counts onSweep and onClean calls.
 */
using UnityEngine;
using Xunit;

namespace FossilHunters.Tests
{
    public class SweepInteractTests : SceneTest
    {
        private int sweeps;
        private int cleans;

        public SweepInteractTests()
        {
            level.dirt.onSweep.AddListener(() => sweeps++);
            level.dirt.onClean.AddListener(() => cleans++);
        }

        [Fact]
        public void SweepingCountsDownShrinksAndCleansUp()
        {
            SweepInteract pile = level.dirt;
            Engine.Step();

            // From 3, one sweep leaves 2 and the height scales to 2/3.
            Assert.True(pile.OnUse(null));
            Assert.Equal(2, pile.dirtiness);
            Assert.Equal(0.67f, pile.transform.localScale.y, 3);
            Assert.True(pile.OnUse(null));
            Assert.Equal((2, 0, 2), (sweeps, cleans, pile.dustFX.plays));

            // The cleaning sweep fires onClean instead of onSweep and flattens the pile to 0.01
            // rather than 0.
            Assert.True(pile.OnUse(null));
            Assert.Equal((2, 1), (sweeps, cleans));
            Assert.Equal(new[] { "digged", "digged", "broken" }, pile.animator.triggers);
            Assert.Equal(0.01f, pile.transform.localScale.y, 3);
            Assert.Equal(pile.transform.localScale, Engine.Objects.Find(o => o.name == "FX/Clean").transform.localScale);
            Assert.False(pile.OnUse(null));

            // The cleaned pile survives 15 steps and is gone after the 16th.
            Engine.Steps(15);
            Assert.True(pile.gameObject);
            Engine.Step();
            Assert.False(pile.gameObject);
        }

        [Fact]
        public void EndlessPilesNeverClean()
        {
            SweepInteract endless = level.dirt;
            endless.dirtiness = -1;
            Engine.Step();

            for (int i = 0; i < 5; i++)
            {
                Assert.True(endless.OnUse(null));
            }
            Assert.Equal((5, 0, -1f), (sweeps, cleans, endless.dirtiness));
            Assert.Equal(Vector3.one, endless.transform.localScale);
            // Without an animator a sweep is refused.
            endless.animator = null;
            Assert.False(endless.OnUse(null));
        }

        [Fact]
        public void APileWithNoColliderIsSweptFromWithinItsRadiusUntilDestroyed()
        {
            level.looseDirt.cleanPrefab = level.dirt.cleanPrefab;
            Engine.Step();

            // Sweeps at these three distances each take one off; after the third the loose pile
            // reads as destroyed at once, and a fourth sweep must not throw.
            level.manager.PlayerSweep(null, new Vector3(0, 0, -2.4f));
            Assert.Equal(2, level.looseDirt.dirtiness);
            level.manager.PlayerSweep(null, new Vector3(0, 0, -2.6f));
            Assert.Equal(1, level.looseDirt.dirtiness);
            level.manager.PlayerSweep(null, new Vector3(0, 0, -3));
            Assert.False(level.looseDirt.gameObject);
            level.manager.PlayerSweep(null, new Vector3(0, 0, -3));
        }
    }
}
