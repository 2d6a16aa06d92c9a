/*
 * Tests UseInteract: a lever that works once, and a button without a collider used by
 * PlayerManager.PlayerUse from within range.
 */
using UnityEngine;
using Xunit;

namespace FossilHunters.Tests
{
    public class UseInteractTests : SceneTest
    {
        private int uses;

        [Fact]
        public void AUseOnceObjectWorksTheFirstTimeOnly()
        {
            ICanUse lever = level.lever;
            level.lever.onUse.AddListener(() => uses++);
            Engine.Step();

            // The refused second use still triggers cantUse on the animator but does not invoke
            // onUse.
            Assert.True(lever.OnUse(null));
            Assert.False(lever.OnUse(null));
            Assert.Equal(1, uses);
            Assert.Equal(new[] { "use", "cantUse" }, level.lever.animator.triggers);
            Assert.False(lever.OnSpecialDown(null) || lever.OnSpecialHold(null) || lever.OnSpecialUp(null));
        }

        [Fact]
        public void AnObjectWithNoColliderIsUsedFromWithinItsRadiusUntilDisabledOrDestroyed()
        {
            PlayerManager manager = level.manager;
            UseInteract button = level.button, copy = Object.Instantiate(button);
            button.onUse.AddListener(() => uses++);
            Engine.Step();

            // At z 2.6 nothing is used; at 2.4 the count rises by two while the button and its
            // copy both exist.
            manager.PlayerUse(null, new Vector3(-2, 0, 2.6f));
            Assert.Equal(0, uses);
            manager.PlayerUse(null, new Vector3(-2, 0, 2.4f));
            Assert.Equal(2, uses);

            Object.Destroy(copy.gameObject);
            button.enabled = false;
            // With the copy destroyed and the button disabled nothing happens; re-enabled, one
            // call adds one.
            manager.PlayerUse(null, new Vector3(-2, 0, 2));
            button.enabled = true;
            manager.PlayerUse(null, new Vector3(-2, 0, 2));
            Assert.Equal(3, uses);
        }
    }
}
