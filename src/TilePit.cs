using UnityEngine;

namespace FossilHunters
{
    /// <summary>
    /// Marks a floor tile as a pit that things fall through.
    /// </summary>
    public class TilePit : MonoBehaviour
    {
    }
}
