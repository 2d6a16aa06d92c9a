using UnityEngine;

namespace FossilHunters
{
    /// <summary>
    /// One coin of a treasure pile, faded out through its renderer on pickup.
    /// </summary>
    public class Coin : MonoBehaviour
    {
        public MeshRenderer meshRenderer;
    }
}
