using UnityEngine;

namespace FossilHunters
{
    /// <summary>
    /// A player in the level.
    /// </summary>
    public class PlayerBehaviour : MonoBehaviour
    {
        public bool respawning;
    }
}
