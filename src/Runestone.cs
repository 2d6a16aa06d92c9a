/*
 * Destructible runestone that breaks once, by crushing, damage, a direct break call or digging.
 * Breaking spawns a pooled break effect and one weighted random drop, then destroys the stone.
 * Damage and digging both draw down the same durability, and the isBroken flag stops the break
 * sequence from running twice.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FossilHunters
{
    public class Runestone : SaveWithLevel, ICanCrush, ICanDamage, ICanDig
    {
        public GameObject runestoneBreakFX;

        private bool isBroken;

        [Header("Drops")]
        public List<RuneStoneDrop> drops;

        [Header("Dig")]
        public float vibrationStrength = 1;

        [Header("Runestone Defaults")]
        public float durability = 1;

        public float GetVibration()
        {
            return vibrationStrength;
        }

        public float GetDurability()
        {
            return durability;
        }

        public void GetBroken()
        {
            // The flag is set first because Destroy is deferred to the end of the frame. A second
            // crush, hit or dig in the same frame then sees it and skips a second effect and drop.
            isBroken = true;
            
            GameObject newFX = FastPoolManager.GetPool(runestoneBreakFX, true).FastInstantiate(transform.position, Quaternion.identity);
            Destroy(newFX, 1f);

            ChooseDrop();
            Destroy(gameObject);
        }

        public void ChooseDrop()
        {
            // Each drop owns a slice of [0, total) as wide as its dropChance. With chances 30 and
            // 70 the total is 100, and a roll of 45 lands in [30,100), so the second item spawns.
            // An empty list or all-zero chances gives a total of 0, no slice matches and nothing
            // spawns.
            int totalWeight = 0;
            foreach (RuneStoneDrop drop in drops)
            {
                totalWeight += drop.dropChance;
            }

            int roll = Random.Range(0, totalWeight);

            int previousTotal = 0;
            totalWeight = 0;

            foreach (RuneStoneDrop drop in drops)
            {
                totalWeight += drop.dropChance;

                if (roll >= previousTotal && roll < totalWeight)
                {
                    FastPoolManager.GetPool(drop.dropItem, true).FastInstantiate(transform.position, Quaternion.identity);
                    break;
                }

                previousTotal = totalWeight;
            }
        }

        public bool OnCrush()
        {
            if (!isBroken)
            {
                GetBroken();
            }
            // isBroken is set by this point either way, so this reports false.
            return !isBroken;
        }

        public bool OnDamage(float amount, GameObject damager)
        {
            durability -= amount;

            if(durability <= 0 && !isBroken)
            {
                GetBroken();
            }
            return !isBroken;
        }

        public void OnBreak()
        {
            if(!isBroken)
            {
                GetBroken();
            }
        }    

        public DigResult OnDig(float digPower)
        {
            if(isBroken)
            {
                return DigResult.CannotDig;
            }
            // The dig that takes durability to zero or below still reports success.
            durability -= digPower;
            if(durability <= 0)
            {
                GetBroken();
            }
            return DigResult.DigSuccess;
        }
    }

    [System.Serializable]
    public class RuneStoneDrop
    {
        public GameObject dropItem;

        [Range(0, 100)]
        public int dropChance;
    }
}
