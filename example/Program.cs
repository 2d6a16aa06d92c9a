/*
 * Drives the example level through a fixed script of engine steps and direct calls, printing what
 * each object did. The Level constructor only adds components, so the first Engine.Step runs every
 * Awake and Start. After that, each check calls an object's method directly, sends it a message,
 * or goes through PlayerManager's use and sweep events. Named finds scene objects by name prefix,
 * which works because objects loaded by Resources.Load are named after their paths and copies keep
 * that name. Each step is 1/32 second, so the printed step counts stand for known times.
 */
using System;
using System.Linq;
using UnityEngine;

namespace FossilHunters.Example
{
    /// <summary>
    /// Plays the engine's part: builds the level, runs its frames and plays the player, printing a
    /// line for each job.
    /// </summary>
    public static class Program
    {
        private static string Named(string prefix)
        {
            // Lists each match as its name and world position, joined by commas; no match gives an
            // empty string.
            return string.Join(", ", Engine.Objects.Where(o => o.name.StartsWith(prefix)).Select(o => o.name + " at " + o.transform.position));
        }

        public static void Main()
        {
            Level level = new Level();
            PlayerBehaviour player = level.player;
            SaveWithLevel crate = level.crate;
            Engine.Step();
            Console.WriteLine($"lost items placed: {Named("Items/")}; left: {string.Join(", ", level.manager.globalSave.GetLostItems())}");
            Console.WriteLine($"coins of 3 piles: {Engine.Objects.Count(o => o.name == "Coin")}");
            // Digs with power 1 until the stone's GameObject is destroyed, when its bool
            // conversion turns false.
            while (level.stone.gameObject)
            {
                Console.WriteLine($"dig: {level.stone.OnDig(1)}, durability {level.stone.GetDurability()}");
            }
            // Digs once more on the broken stone, then lists the break effects and drops in the
            // scene by their path names.
            Console.WriteLine($"dig once broken: {level.stone.OnDig(1)}; {Named("FX/")}\ndrop: {Named("Drops/")}");
            // With no physics, the touch is made by sending OnTriggerStay with the player's
            // collider to the pile's behaviours.
            level.picked.gameObject.SendMessage("OnTriggerStay", player.GetComponent<Collider>());
            // These 40 steps plus the first make 41 frames, about 1.28 seconds at 1/32 each.
            Engine.Steps(40);
            Console.WriteLine($"picked up: money {level.manager.money}, pile left {(bool)level.picked}");
            Console.WriteLine($"after 41 frames, pile over the pit left {(bool)level.overPit}, on the floor {(bool)level.damaged}");
            // Applies the same damage twice, once with the player as damager and once with a new
            // Rock object, so the two results can be compared.
            Console.WriteLine($"damage by the player {level.damaged.OnDamage(5, player.gameObject)}, by a rock {level.damaged.OnDamage(5, new GameObject("Rock"))}");
            // Sweeps until OnUse reports no hit, printing dirtiness, scale and any clean effects
            // after each sweep.
            while (level.dirt.OnUse(player))
            {
                Console.WriteLine($"swept: dirtiness {level.dirt.dirtiness}, scale {level.dirt.transform.localScale} {Named("FX/Clean")}");
            }
            // The loose dirt sits at (0, 0, -3), so these points are 1 and 0.2 away from it.
            level.manager.PlayerSweep(player, new Vector3(0, 0, -2));
            level.manager.PlayerSweep(player, new Vector3(0, 0, -3.2f));
            Console.WriteLine($"sweeps 1 and 0.2 away leave dirtiness {level.looseDirt.dirtiness} of 2");
            Console.WriteLine($"lever used twice: {level.lever.OnUse(player)}, {level.lever.OnUse(player)}");
            int uses = 0;
            // Counts each time the button's onUse event fires.
            level.button.onUse.AddListener(() => uses++);
            // The button sits at (-2, 0, 2), so these points are 1 and 0.3 away from it.
            level.manager.PlayerUse(player, new Vector3(-2, 0, 1));
            level.manager.PlayerUse(player, new Vector3(-2, 0, 2.3f));
            Console.WriteLine($"uses 1 and 0.3 away use the button {uses} time(s)");
            // The bool cast shows whether a Rigidbody is still on the crate after turning it off.
            crate.SetRigidbodyActive(false);
            Console.WriteLine($"rigidbody off: {(bool)crate.GetComponent<Rigidbody>()}");
            crate.SetRigidbodyActive(true);
            crate.IsPassenger(true);
            Console.WriteLine($"on: mass {crate.GetComponent<Rigidbody>().mass}, kinematic riding {crate.GetComponent<Rigidbody>().isKinematic}");
            crate.IsPassenger(false);
            Console.WriteLine($"saved: {crate.ToLevelObject().assetName} {crate.ToLevelObject().transformData}");
            // With the elevator at (0, 5, 0), a position applied relative to it lands at (2, 5, 0)
            // in world space.
            new SaveTransform(new Vector3(2, 0, 0), Quaternion.identity, Vector3.one).ApplyTo(crate.transform, true);
            Console.WriteLine($"restored 2 along in the elevator: at {crate.transform.position}");
            crate.DestroyThis();
            // Each step adds exactly 1/32 second, so 31 steps stay under one second and the 32nd
            // reaches it; the two checks fall on either side of a one-second delay.
            Engine.Steps(31);
            Console.WriteLine($"crate left after 31 frames: {(bool)crate}");
            Engine.Step();
            Console.WriteLine($"after 32: {(bool)crate}\nthe lamp's Light: {(bool)level.lamp.GetComponent<Light>()}");
        }
    }
}
