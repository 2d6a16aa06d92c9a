/*
 * Tests the example level's runestone: how digging, damage, crushing and OnBreak break it, how
 * long its break effect lasts, and how one drop is picked by weight. Each test takes one
 * Engine.Step first and counts spawned objects by name.
 */
using UnityEngine;
using Xunit;

namespace FossilHunters.Tests
{
    public class RunestoneTests : SceneTest
    {
        [Fact]
        public void DigDamageCrushAndBreakBreakTheStoneWithAnEffectForOneSecond()
        {
            Runestone damaged = Object.Instantiate(level.stone), crushed = Object.Instantiate(level.stone), broken = Object.Instantiate(level.stone);
            Engine.Step();
            ICanDig stone = level.stone;

            // Durability starts at 3: a dig of 2 leaves 1, the next dig breaks the stone, and
            // later digs are refused.
            Assert.Equal(DigResult.DigSuccess, stone.OnDig(2));
            Assert.Equal(1, stone.GetDurability());
            Assert.Equal(DigResult.DigSuccess, stone.OnDig(1));
            Assert.False(level.stone.gameObject);
            Assert.Equal(DigResult.CannotDig, stone.OnDig(1));
            Assert.Equal((1, 1), (Count("FX/Break"), Count("Drops/Bone") + Count("Drops/Amber") + Count("Drops/Rune")));

            // The effect outlives 31 more steps and is gone after the 32nd.
            Engine.Steps(31);
            Assert.Equal(1, Count("FX/Break"));
            Engine.Step();
            Assert.Equal(0, Count("FX/Break"));

            // Damage breaks at zero too; crushing and OnBreak break at once.
            Assert.True(damaged.OnDamage(2, null));
            Assert.False(damaged.OnDamage(1, null));
            Assert.False(damaged.OnDamage(1, null));
            Assert.False(crushed.OnCrush());
            broken.OnBreak();
            // The three copies give three effects, the first effect having expired, and no
            // runestone is left.
            Assert.Equal((3, 0), (Count("FX/Break"), Count("Runestone")));
        }

        [Fact]
        public void OneDropIsPickedByWeightAndZeroWeightsNever()
        {
            Engine.Step();
            level.stone.drops[1].dropChance = 0;
            for (int i = 0; i < 60; i++)
            {
                level.stone.ChooseDrop();
            }
            Assert.Equal(0, Count("Drops/Amber"));
            // Both remaining drops must appear, and 60 in all means one drop per call.
            Assert.InRange(Count("Drops/Bone"), 1, 59);
            Assert.Equal(60, Count("Drops/Bone") + Count("Drops/Rune"));
            Assert.Equal(new Vector3(4, 0, 0), Engine.Objects.Find(o => o.name == "Drops/Rune").transform.position);

            // All-zero weights and an empty list both spawn nothing.
            level.stone.drops.ForEach(drop => drop.dropChance = 0);
            level.stone.ChooseDrop();
            level.stone.drops.Clear();
            level.stone.ChooseDrop();
            Assert.Equal(60, Count("Drops/Bone") + Count("Drops/Rune"));
        }
    }
}
