/*
 * Copies three settings of a Rigidbody, its mass and its gravity and kinematic flags, so that
 * AddRigidbody can later put an equal one on any GameObject; no other setting is kept.
 */
using UnityEngine;

namespace FossilHunters
{
    /// <summary>
    /// The settings of a removed Rigidbody, to add an equal one back later.
    /// </summary>
    public class CachedRigidbody
    {
        private readonly float mass;
        private readonly bool useGravity;
        private readonly bool isKinematic;

        public CachedRigidbody(Rigidbody rigidbody)
        {
            mass = rigidbody.mass;
            useGravity = rigidbody.useGravity;
            isKinematic = rigidbody.isKinematic;
        }

        /// <summary>
        /// The fields are read-only, so one cache can add the same settings more than once.
        /// </summary>
        public Rigidbody AddRigidbody(GameObject target)
        {
            Rigidbody rigidbody = target.AddComponent<Rigidbody>();
            rigidbody.mass = mass;
            rigidbody.useGravity = useGravity;
            rigidbody.isKinematic = isKinematic;
            return rigidbody;
        }
    }
}
