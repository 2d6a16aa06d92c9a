/*
 * Sweepable object whose dirtiness drops one step per sweep. Each sweep fires onSweep, dust and an
 * animator trigger, and onClean fires when dirtiness reaches zero. Sweeps arrive through OnUse,
 * called either directly or, for objects without a collider, from the player manager's sweep event
 * within sweepRadius. As dirtiness falls, shrinkThis is scaled along a curve from its starting
 * scale toward endScale. A set cleanPrefab is spawned on cleaning, and the object is destroyed
 * after cleanDelay.
 */
using UnityEngine;
using UnityEngine.Events;

namespace FossilHunters
{
    public class SweepInteract : MonoBehaviour, ICanSweep
    {
        [Header("Main")]
        public float cleanDelay;
        public UnityEvent onSweep;
        public UnityEvent onClean;

        [Header("Animator")]
        public Animator animator;
        public string sweepTriggerName = "digged";
        public string cleanTriggerName = "broken";

        [Header("Effects")]
        public ParticleSystem dustFX;
        public GameObject cleanPrefab;
        public bool cleanFxInheritScale = true;

        [Header("Sweep Shrink")]
        public Transform shrinkThis;
        public AnimationCurve shrinkRate;
        public Vector3 endScalePercentage = new Vector3(1f, 0.01f, 1f);
        private Vector3 startScale;
        private Vector3 endScale;

        /// <summary>
        /// Awake reads this as the maximum. A positive value is the number of sweeps needed to
        /// clean, 0 refuses sweeps, and the default -1 never cleans or shrinks.
        /// </summary>
        public float dirtiness = -1;
        private bool isEnabled = true;
        private float maxDirtiness = -1;

        [Tooltip("Only used if no collider")]
        public float sweepRadius = 0.5f;

        private void Awake()
        {
            maxDirtiness = dirtiness;

            if (shrinkThis)
            {
                startScale = shrinkThis.transform.localScale;
                // The start scale is multiplied per axis, so a start of (2,2,2) with the default
                // percentage gives (2,0.02,2).
                endScale = new Vector3(startScale.x * endScalePercentage.x, startScale.y * endScalePercentage.y, startScale.z * endScalePercentage.z);
            }
        }

        private void Start()
        {
            // Only collider-less objects listen for sweep positions; objects with a collider are
            // reached through OnUse directly.
            if (GetComponent<Collider>() == null)
            {
                PlayerManager.Instance.OnPlayerSweep += Instance_OnPlayerSweep;
            }
        }

        private void Instance_OnPlayerSweep(PlayerBehaviour player, Vector3 position)
        {
            if (Vector3.Distance(position, this.transform.position) < sweepRadius)
            {
                OnUse(player);
            }
        }

        private void OnDestroy()
        {
            // The manager may already be gone during teardown, so the handler is only removed if
            // it still exists.
            if (PlayerManager.Instance != null)
            {
                PlayerManager.Instance.OnPlayerSweep -= Instance_OnPlayerSweep;
            }
        }

        public bool OnUse(PlayerBehaviour who)
        {
            // Cant sweep it up
            if (!isEnabled || dirtiness == 0)
            {
                return false;
            }

            // If we can be swept I mean have dirtiness
            if (dirtiness > 0)
            {
                dirtiness--;

                // Sweep it up
                if (dirtiness <= 0)
                {
                    onClean.Invoke();

                    UpdateSweepShrink();

                    if (animator && cleanTriggerName.Length > 0)
                    {
                        animator.SetTrigger(cleanTriggerName);
                    }

                    // Spawn the cleaned up item
                    if (cleanPrefab != null)
                    {
                        // This blocks further sweeps during cleanDelay, before the object is
                        // destroyed.
                        isEnabled = false;
                        GameObject newClean = FastPoolManager.GetPool(cleanPrefab, true).FastInstantiate(this.transform.position, this.transform.rotation);

                        if (cleanFxInheritScale)
                        {
                            newClean.transform.localScale = this.transform.localScale;
                        }

                        UpdateSweepShrink();

                        Destroy(gameObject, cleanDelay);
                    }

                    // Triggers the cleaned event
                    return true;
                }

                onSweep.Invoke();

                if (dustFX)
                {
                    dustFX.Play();
                }

                UpdateSweepShrink();

                if (animator && sweepTriggerName.Length > 0)
                {
                    animator.SetTrigger(sweepTriggerName);
                }

                // Sweep!
                return true;
            }

            // If we are cleaned - no hitting
            if (dirtiness == 0)
            {
                return false;
            }

            // Don't sweep it up
            onSweep.Invoke();

            // Reached only with negative dirtiness, such as the default -1: the object reacts to
            // every sweep but never cleans.
            UpdateSweepShrink();

            if (dustFX)
            {
                dustFX.Play();
            }

            if (animator && sweepTriggerName.Length > 0)
            {
                animator.SetTrigger(sweepTriggerName);
                // This branch returns true only when a sweep trigger was set.
                return true;
            }
            return false;
        }

        private void UpdateSweepShrink()
        {
            if (maxDirtiness == -1 || dirtiness == -1 || !shrinkThis)
            {
                return;
            }

            // t is the fraction of dirtiness left. With maxDirtiness 4 and dirtiness 1, t is 0.25,
            // and a linear curve moves the scale 75% of the way to endScale.
            float t = dirtiness / maxDirtiness;
            shrinkThis.transform.localScale = Vector3.Lerp(startScale, endScale, 1 - shrinkRate.Evaluate(t));
        }
    }
}
