/*
 * Checks that the spawner places saved lost items one per spawn spot, each with a turned rotation,
 * and leaves any surplus saved.
 */
using System.Collections.Generic;
using System.Linq;
using FossilHunters.Example;
using UnityEngine;
using Xunit;

namespace FossilHunters.Tests
{
    public class SpawnGarbageItemsTests : SceneTest
    {
        [Theory]
        [InlineData(0, 1)]
        [InlineData(2, 0)]
        public void LostItemsArePlacedOnePerSpotAndTheRestStaySaved(int moreSpots, int left)
        {
            // The level has two spots for three lost items, so without extra spots one item stays
            // saved.
            for (int i = 0; i < moreSpots; i++)
            {
                level.spawner.spawnPositions.Add(Level.Place("Spot", i, 0, 0));
            }

            Engine.Step();

            List<GameObject> placed = Engine.Objects.FindAll(o => o.name.StartsWith("Items/"));
            // Distinct x positions count the spots used.
            Assert.Equal(3 - left, placed.Select(o => o.transform.position.x).Distinct().Count());
            Assert.DoesNotContain(placed, o => o.transform.rotation.Equals(Quaternion.identity));
            Assert.Equal(left, level.manager.globalSave.GetLostItems().Count);
        }
    }
}
