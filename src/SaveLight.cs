/*
 * Empty obsolete component that only forces a Light onto its GameObject.
 */
using UnityEngine;

namespace FossilHunters
{
    [System.Obsolete("Please remove this component! SaveLights are obsolete." ), RequireComponent(typeof(Light))]
    public class SaveLight : MonoBehaviour
    {
    }
}
