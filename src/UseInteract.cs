/*
 * Usable object that fires onUse and sets the animator's use trigger when used. With useOnce set,
 * it then disables itself, so later uses set the cantUse trigger and fail. Objects without a
 * collider are used through the player manager's use event when the use position falls within
 * useRadius. That subscription is dropped while the component is disabled and restored when it is
 * enabled again.
 */
using UnityEngine;
using UnityEngine.Events;

namespace FossilHunters
{
    public class UseInteract : MonoBehaviour, ICanUse
    {
        public UnityEvent onUse;
        public bool useOnce = false;
        /// <summary>
        /// This is set only in Start. The OnEnable that Unity runs before the first Start therefore
        /// does not add the handler a second time.
        /// </summary>
        bool subscribed;

        [Header("Animator")]
        public Animator animator;
        public string useTriggerName = "use";
        public string cantUseTriggerName = "cantUse";

        [Header("Effects")]
        public ParticleSystem useFX;

        [Header("Main")]
        private bool isEnabled = true;
        /// <summary>
        /// Only used if no collider
        /// </summary>
        [Tooltip("Only used if no collider")]
        public float useRadius = 0.5f;

        private void Start()
        {
            if (GetComponent<Collider>() == null)
            {
                subscribed = true;
                PlayerManager.Instance.OnPlayerUse += Instance_OnPlayerUse;
            }
        }

        private void Instance_OnPlayerUse(PlayerBehaviour player, Vector3 position)
        {
            if (gameObject.activeInHierarchy && enabled && Vector3.Distance(position, this.transform.position) < useRadius)
            {
                OnUse(player);
            }
        }

        private void OnEnable()
        {
            // Puts back the handler that OnDisable removed.
            if (subscribed)
            {
                PlayerManager.Instance.OnPlayerUse += Instance_OnPlayerUse;
            }
        }

        private void OnDisable()
        {
            if (subscribed && PlayerManager.Instance != null)
            {
                PlayerManager.Instance.OnPlayerUse -= Instance_OnPlayerUse;
            }
        }

        public bool OnUse(PlayerBehaviour who)
        {
            if (!isEnabled || !enabled)
            {
                if(animator)
                    animator.SetTrigger(cantUseTriggerName);
                return false;
            }

            onUse.Invoke();

            if (animator)
            {
                animator.SetTrigger(useTriggerName);
            }

            if (useOnce)
            {
                // Disabling also runs OnDisable, which drops the event subscription for
                // collider-less objects.
                enabled = false; //Performance-wise, disabling this instance is better than disabling the entire gameObject.
            }

            return true;
        }

        /// <summary>
        /// The special-action hooks are not handled here and always report false.
        /// </summary>
        public bool OnSpecialDown(PlayerBehaviour who)
        {
            return false;
        }

        public bool OnSpecialHold(PlayerBehaviour who)
        {
            return false;
        }

        public bool OnSpecialUp(PlayerBehaviour who)
        {
            return false;
        }
    }
}
