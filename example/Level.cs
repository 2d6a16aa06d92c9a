/*
 * Builds one small test scene in code. Each field points at a component on a new GameObject at
 * fixed coordinates, with its inspector settings filled in by hand. Place makes a named,
 * positioned GameObject, Add puts one component on such an object, and Treasure adds a treasure
 * pile with its collider, coin and pickup curve. Added behaviours get Awake and Start only on the
 * next engine step, so the constructor can set every field before any of them runs. The positions
 * set up the distances the example relies on, such as a pit just under one pile and collider-less
 * objects reached from nearby points.
 */
using System.Collections.Generic;
using UnityEngine;

// An old scene's lamp still carries the obsolete SaveLight.
#pragma warning disable CS0618

namespace FossilHunters.Example
{
    /// <summary>
    /// One small level, built with the real classes as a scene holds them, before its first frame.
    /// Prefabs and art are blank placeholders.
    /// </summary>
    public class Level
    {
        public PlayerManager manager;
        public PlayerBehaviour player;
        public Runestone stone;
        public TreasurePickup picked, damaged, overPit;
        public SweepInteract dirt, looseDirt;
        public UseInteract lever, button;
        public SpawnGarbageItems spawner;
        public SaveWithLevel crate;
        public SaveLight lamp;

        /// <summary>
        /// Returns the new object's Transform; the GameObject constructor has already put the
        /// object in the scene's list, and the position is world space because the object has no
        /// parent yet.
        /// </summary>
        public static Transform Place(string name, float x, float y, float z)
        {
            Transform place = new GameObject(name).transform;
            place.position = new Vector3(x, y, z);
            return place;
        }

        public static T Add<T>(string name, float x, float y, float z) where T : Component
        {
            return Place(name, x, y, z).gameObject.AddComponent<T>();
        }

        private static TreasurePickup Treasure(GameObject coin, float x, float y)
        {
            TreasurePickup pile = Add<TreasurePickup>("Treasure", x, y, 0);
            // Each pile gets its own SphereCollider as myCollider, while the coin object is shared
            // by all three piles.
            pile.myCollider = pile.gameObject.AddComponent<SphereCollider>();
            pile.coin = coin;
            // Rises from 0 at time 0 to 1 at time 1 and stays at 1 beyond, so a time of 0.5 gives
            // 0.5.
            pile.pickupCurve = AnimationCurve.Linear(0, 0, 1, 1);
            return pile;
        }

        public Level()
        {
            manager = Add<PlayerManager>("PlayerManager", 0, 0, 0);
            // Three lost items as resource paths, one more than the spawner's two spots below.
            manager.globalSave.SetLostItems(new List<string> { "Items/Rake", "Items/Hat", "Items/Boot" });
            player = Add<PlayerBehaviour>("Player", 0, 0, 0);
            // This Collider is what the example later hands to a pile's OnTriggerStay as the
            // touching collider.
            player.gameObject.AddComponent<Collider>();

            stone = Add<Runestone>("Runestone", 4, 0, 0);
            stone.runestoneBreakFX = Resources.Load("FX/Break") as GameObject;
            stone.durability = 3;
            // The three drop chances 20, 30 and 50 add up to 100.
            foreach ((string drop, int chance) in new[] { ("Drops/Bone", 20), ("Drops/Amber", 30), ("Drops/Rune", 50) })
            {
                stone.drops.Add(new RuneStoneDrop { dropItem = Resources.Load(drop) as GameObject, dropChance = chance });
            }

            // Resources.Load returns an object outside the scene's list, so any object named Coin
            // found in the scene later is a copy and never this one.
            GameObject coin = Resources.Load("Coin") as GameObject;
            coin.AddComponent<Coin>().meshRenderer = coin.AddComponent<MeshRenderer>();
            picked = Treasure(coin, 2, 0);
            damaged = Treasure(coin, -2, 0);
            // This pile sits half a unit up at x -4, straight over the pit one unit below it; the
            // pile at x -2 has no pit under it.
            overPit = Treasure(coin, -4, 0.5f);
            Collider pit = Add<Collider>("Pit", -4, -0.5f, 0);
            pit.gameObject.layer = LayerMask.NameToLayer("Tile");
            pit.gameObject.AddComponent<TilePit>();

            // This dirt has a collider; the loose dirt at z -3 gets none, and the example sweeps
            // it through PlayerManager.PlayerSweep from points 1 and 0.2 units away.
            dirt = Add<SweepInteract>("Dirt", 0, 0, 3);
            dirt.gameObject.AddComponent<Collider>();
            dirt.dirtiness = 3;
            dirt.animator = dirt.gameObject.AddComponent<Animator>();
            dirt.dustFX = dirt.gameObject.AddComponent<ParticleSystem>();
            dirt.shrinkThis = dirt.transform;
            dirt.shrinkRate = AnimationCurve.Linear(0, 0, 1, 1);
            dirt.cleanPrefab = Resources.Load("FX/Clean") as GameObject;
            dirt.cleanDelay = 0.5f;
            looseDirt = Add<SweepInteract>("LooseDirt", 0, 0, -3);
            looseDirt.dirtiness = 2;

            // The lever has a collider and acts once; the button at x -2 has neither and is used
            // through PlayerManager.PlayerUse from points 1 and 0.3 units away.
            lever = Add<UseInteract>("Lever", 2, 0, 2);
            lever.gameObject.AddComponent<Collider>();
            lever.useOnce = true;
            lever.animator = lever.gameObject.AddComponent<Animator>();
            button = Add<UseInteract>("Button", -2, 0, 2);

            spawner = Add<SpawnGarbageItems>("LostItemSpawner", 0, 0, 6);
            spawner.spawnPositions.Add(Place("Spot", 6, 0, 6));
            spawner.spawnPositions.Add(Place("Spot", -6, 0, 6));

            crate = Add<SaveWithLevel>("Crate", 1, 5, 0);
            // Parenting keeps the crate's world position (1, 5, 0), so its localPosition under the
            // elevator at (0, 5, 0) becomes (1, 0, 0).
            crate.transform.parent = Place("Elevator", 0, 5, 0);
            crate.inElevator = true;
            crate.resourcePath = "Props/Crate";
            // Mass 4 is the value the example reads back after the rigidbody is turned off and on
            // again.
            crate.gameObject.AddComponent<Rigidbody>().mass = 4;
            // The lamp gets only a SaveLight; the example checks afterwards whether a Light is on
            // it.
            lamp = Add<SaveLight>("Lamp", 0, 3, 0);
        }
    }
}
