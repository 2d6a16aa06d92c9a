using UnityEngine;

namespace FossilHunters
{
    /// <summary>
    /// Something a player's tools or other damagers can hurt and break.
    /// </summary>
    public interface ICanDamage
    {
        bool OnDamage(float amount, GameObject damager);

        void OnBreak();
    }
}
