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
            return string.Join(", ", Engine.Objects.Where(o => o.name.StartsWith(prefix)).Select(o => o.name + " at " + o.transform.position));
        }

        public static void Main()
        {
            Level level = new Level();
            PlayerBehaviour player = level.player;
            SaveWithLevel crate = level.crate;
            Engine.Step();
            Console.WriteLine($"J9 lost items placed: {Named("Items/")}; left: {string.Join(", ", level.manager.globalSave.GetLostItems())}");
            Console.WriteLine($"J14 coins of 3 piles: {Engine.Objects.Count(o => o.name == "Coin")}");
            while (level.stone.gameObject)
            {
                Console.WriteLine($"J1 dig: {level.stone.OnDig(1)}, durability {level.stone.GetDurability()}");
            }
            Console.WriteLine($"J1 dig once broken: {level.stone.OnDig(1)}; {Named("FX/")}\nJ2 drop: {Named("Drops/")}");
            level.picked.gameObject.SendMessage("OnTriggerStay", player.GetComponent<Collider>());
            Engine.Steps(40);
            Console.WriteLine($"J15 picked up: money {level.manager.money}, pile left {(bool)level.picked}");
            Console.WriteLine($"J16 after 41 frames, pile over the pit left {(bool)level.overPit}, on the floor {(bool)level.damaged}");
            Console.WriteLine($"J17 damage by the player {level.damaged.OnDamage(5, player.gameObject)}, by a rock {level.damaged.OnDamage(5, new GameObject("Rock"))}");
            while (level.dirt.OnUse(player))
            {
                Console.WriteLine($"J10 swept: dirtiness {level.dirt.dirtiness}, scale {level.dirt.transform.localScale} {Named("FX/Clean")}");
            }
            level.manager.PlayerSweep(player, new Vector3(0, 0, -2));
            level.manager.PlayerSweep(player, new Vector3(0, 0, -3.2f));
            Console.WriteLine($"J11 sweeps 1 and 0.2 away leave dirtiness {level.looseDirt.dirtiness} of 2");
            Console.WriteLine($"J12 lever used twice: {level.lever.OnUse(player)}, {level.lever.OnUse(player)}");
            int uses = 0;
            level.button.onUse.AddListener(() => uses++);
            level.manager.PlayerUse(player, new Vector3(-2, 0, 1));
            level.manager.PlayerUse(player, new Vector3(-2, 0, 2.3f));
            Console.WriteLine($"J13 uses 1 and 0.3 away use the button {uses} time(s)");
            crate.SetRigidbodyActive(false);
            Console.WriteLine($"J5 rigidbody off: {(bool)crate.GetComponent<Rigidbody>()}");
            crate.SetRigidbodyActive(true);
            crate.IsPassenger(true);
            Console.WriteLine($"J6 on: mass {crate.GetComponent<Rigidbody>().mass}, kinematic riding {crate.GetComponent<Rigidbody>().isKinematic}");
            crate.IsPassenger(false);
            Console.WriteLine($"J3 saved: {crate.ToLevelObject().assetName} {crate.ToLevelObject().transformData}");
            new SaveTransform(new Vector3(2, 0, 0), Quaternion.identity, Vector3.one).ApplyTo(crate.transform, true);
            Console.WriteLine($"J4 restored 2 along in the elevator: at {crate.transform.position}");
            crate.DestroyThis();
            Engine.Steps(31);
            Console.WriteLine($"J7 crate left after 31 frames: {(bool)crate}");
            Engine.Step();
            Console.WriteLine($"J7 after 32: {(bool)crate}\nJ8 the lamp's Light: {(bool)level.lamp.GetComponent<Light>()}");
        }
    }
}
