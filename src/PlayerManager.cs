using UnityEngine;

namespace FossilHunters
{
    /// <summary>
    /// Holds the players' save and money, and tells objects with no collider where a player uses
    /// or sweeps.
    /// </summary>
    public class PlayerManager : Singleton<PlayerManager>
    {
        public GlobalSave globalSave = new GlobalSave();

        public int money;

        public event System.Action<PlayerBehaviour, Vector3> OnPlayerUse;
        public event System.Action<PlayerBehaviour, Vector3> OnPlayerSweep;

        public void GotMoney(int amount)
        {
            money += amount;
        }

        public void PlayerUse(PlayerBehaviour player, Vector3 position)
        {
            OnPlayerUse?.Invoke(player, position);
        }

        public void PlayerSweep(PlayerBehaviour player, Vector3 position)
        {
            OnPlayerSweep?.Invoke(player, position);
        }
    }
}
