/*
 * Tests treasure piles: the coins spawned on the first step, a player drawing them in and being
 * paid once, a pile over a pit falling away, and removal by damage. Coins() gets the Coin on each
 * child of the picked pile.
 */
using System.Collections.Generic;
using System.Linq;
using FossilHunters.Example;
using UnityEngine;
using Xunit;

namespace FossilHunters.Tests
{
    public class TreasurePickupTests : SceneTest
    {
        private List<Coin> Coins()
        {
            return Engine.Objects.FindAll(o => o.transform.parent == level.picked.transform).ConvertAll(o => o.GetComponent<Coin>());
        }

        [Fact]
        public void TheCoinsAppearAroundThePileOnTheFloor()
        {
            level.picked.transform.position = new Vector3(2, 1, 0);
            Engine.Step();

            // Ten coins, each scaled between 0.5 and 1.25 and set on the floor at y 0 below the
            // pile, with the spawn sound played three times.
            Assert.Equal(10, Coins().Count);
            Assert.All(Coins(), coin =>
            {
                Assert.InRange(coin.transform.localScale.x, 0.5f, 1.25f);
                Assert.InRange(Vector3.Distance(coin.transform.position, new Vector3(2, 0, 0)), 0, 0.1f);
            });
            Assert.Equal(3, FMODUnity.RuntimeManager.played.Count(sound => sound == "event:/SFX/Coin_Spawn"));
        }

        [Fact]
        public void TheFirstPlayerNotRespawningDrawsTheCoinsInAndIsPaidOnce()
        {
            Engine.Step();
            List<Coin> coins = Coins();
            PlayerBehaviour respawning = Level.Add<PlayerBehaviour>("Player", 5, 0, 0);
            respawning.respawning = true;

            // The respawning player's touch is passed over, so the level's player claims the pile.
            level.picked.gameObject.SendMessage("OnTriggerStay", respawning.gameObject.AddComponent<Collider>());
            level.picked.gameObject.SendMessage("OnTriggerStay", level.player.GetComponent<Collider>());
            Engine.Steps(31);
            respawning.respawning = false;
            // Once the other player stops respawning its touch changes nothing: after 31 steps the
            // coins sit at (0, 0.5, 0) fully transparent and nothing is paid yet, and the next
            // step pays 10 once and removes the pile.
            level.picked.gameObject.SendMessage("OnTriggerStay", respawning.GetComponent<Collider>());
            Assert.Equal(0, level.manager.money);
            Assert.All(coins, coin =>
            {
                Assert.InRange(Vector3.Distance(coin.transform.position, new Vector3(0, 0.5f, 0)), 0, 0.01f);
                Assert.Equal(0, coin.meshRenderer.material.color.a);
            });

            Engine.Step();
            Assert.Equal(10, level.manager.money);
            Assert.False(level.picked.gameObject);
            Assert.Equal("event:/SFX/Coin_Pickup", FMODUnity.RuntimeManager.played.Last());
        }

        [Fact]
        public void OnlyThePileOverAPitFallsAway()
        {
            // After 40 steps only the pile over the pit is gone, and falling pays nothing.
            Engine.Steps(40);

            Assert.False(level.overPit.gameObject);
            Assert.True(level.damaged.gameObject);
            Assert.Equal(0, level.manager.money);
        }

        [Fact]
        public void OnlyPositiveDamageFromANonPlayerRemovesThePile()
        {
            TreasurePickup pile = level.damaged;
            Engine.Step();

            // Damage from the player and zero damage are both ignored.
            Assert.False(pile.OnDamage(5, level.player.gameObject));
            Assert.False(pile.OnDamage(0, new GameObject("Rock")));
            Assert.True(pile.gameObject);
            Assert.True(pile.OnDamage(5, new GameObject("Rock")));
            Assert.False(pile.gameObject);
            Assert.Equal(0, level.manager.money);
        }
    }
}
