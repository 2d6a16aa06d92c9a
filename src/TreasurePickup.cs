/*
 * Coin pile that spawns numCoins pooled coins as children on Start, then checks for a tile pit
 * below it. Over a pit it sinks and is destroyed without paying out. A non-respawning player
 * touching the trigger claims it; this stops the fall and pulls the coins toward that player while
 * fading them. The pile then pays monetaryValue through the player manager and destroys itself.
 * Damage from anything that is not a player destroys it outright.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace FossilHunters
{
    public class TreasurePickup : MonoBehaviour, ICanDamage
    {
        public SphereCollider myCollider;
        public GameObject coin;
        public AnimationCurve pickupCurve;
        private Transform owner;
        private bool spawning;

        public int monetaryValue = 10;

        public float radius = 0.1f;

        public int numCoins = 10;
        public float minScale = 0.5f;
        public float maxScale = 1.25f;

        List<Coin> coins = new List<Coin>();

        private string audioCoinSpawn = "event:/SFX/Coin_Spawn";
        private string audioCoinPickup = "event:/SFX/Coin_Pickup";

        public float pickupTime = 1;

        private void Start()
        {
            spawning = true;

            FMODUnity.RuntimeManager.PlayOneShot(audioCoinSpawn, transform.position);

            FastPool fastPool = FastPoolManager.GetPool(coin, true);

            for (int i = numCoins; i > 0; i--)
            {
                // Each coin gets a random local XZ offset within radius, a random size between
                // minScale and maxScale and a random yaw. Its world height is then forced to 0.
                GameObject newCoin = fastPool.FastInstantiate(this.transform.position, Quaternion.identity, this.transform);

                Vector2 random = UnityEngine.Random.insideUnitCircle * radius;
                // Goes between 0.5f and 1.25f
                newCoin.transform.localScale = Vector3.one * UnityEngine.Random.Range(minScale, maxScale);

                newCoin.transform.localPosition = new Vector3(random.x, 0, random.y);
                newCoin.transform.localRotation = Quaternion.Euler(0, UnityEngine.Random.Range(0, 360), 0);

                Vector3 pos = newCoin.transform.position;
                pos.y = 0;
                newCoin.transform.position = pos;

                coins.Add(newCoin.GetComponent<Coin>());
            }

            spawning = false;
            StartCoroutine(Fall());
        }

        IEnumerator Fall()
        {
            // The ray starts at the bottom of the sphere collider and reaches 10 units down. It
            // hits only the Tile layer and includes trigger colliders.
            int tileLayer = LayerMask.NameToLayer("Tile");

            // This only detects tile pits
            if (Physics.Raycast(myCollider.bounds.center - new Vector3(0, myCollider.radius, 0), Vector3.down, out RaycastHit hit, 10, 1 << tileLayer, QueryTriggerInteraction.Collide))
            {
                TilePit pit = hit.collider.GetComponent<TilePit>();

                if (pit)
                {
                    while (transform.position.y > -10)
                    {
                        // The pile moves at a constant gravity-sized speed in local space rather
                        // than accelerating, e.g. 9.81 units per second under Unity's default
                        // gravity, until y passes -10.
                        transform.Translate(Time.deltaTime * Physics.gravity);
                        yield return new WaitForEndOfFrame();
                    }

                    Destroy(gameObject);
                }
            }
        }

        IEnumerator PickupMoney()
        {
            Color offColor = new Color(1, 1, 0.5f, 0);
            Color onColor = new Color(1, 1, 0.5f, 1);

            for (float i = 0.0f; i < pickupTime; i += Time.deltaTime)
            {
                var curveValue = pickupCurve.Evaluate(i / pickupTime);

                foreach (Coin c in coins)
                {
                    // Each frame lerps from the coin's current position, so the pull compounds
                    // toward a point 0.5 above the owner. Color.Lerp clamps t, so with the 1.5
                    // factor the coins are fully transparent at two thirds of pickupTime.
                    c.transform.position = Vector3.Lerp(c.transform.position, owner.position + new Vector3(0, 0.5f, 0), curveValue);
                    c.meshRenderer.material.SetColor("_Color", Color.Lerp(onColor, offColor, (i / pickupTime) * 1.5f));
                }

                yield return new WaitForEndOfFrame();
            }

            FMODUnity.RuntimeManager.PlayOneShot(audioCoinPickup, this.transform.position);

            MoneyDestroy();
        }

        void MoneyDestroy()
        {
            Singleton<PlayerManager>.Instance.GotMoney(monetaryValue);

            Destroy(gameObject);
        }

        private void OnTriggerStay(Collider who)
        {
            // Only the first player to touch the pile claims it, and owner stays set for the rest
            // of the pickup.
            if (owner == null)
            {
                PlayerBehaviour player = who.transform.GetComponent<PlayerBehaviour>();

                if (player && !player.respawning)
                {
                    // If we're spawning, instantly destroy and give it to the player
                    if (spawning)
                    {
                        StopAllCoroutines();
                        MoneyDestroy();
                    }
                    else // Pickup Coins
                    {
                        // Stopping the fall here keeps it from destroying the pile partway through
                        // the pickup.
                        StopAllCoroutines();
                        owner = player.transform;
                        StartCoroutine(PickupMoney());
                    }
                }
            }
        }

        public bool OnDamage(float amount, GameObject damager)
        {
            // Player damage is ignored. Any other damager with a positive amount destroys the pile
            // with no payout and reports true.
            if (!damager.GetComponent<PlayerBehaviour>())
            {
                if (amount > 0)
                {
                    OnBreak();
                    return true;
                }
                return false;
            }

            return false;
        }

        public void OnBreak()
        {
            Destroy(gameObject);
        }
    }
}
