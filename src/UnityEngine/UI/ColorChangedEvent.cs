/*
 * Serializable UnityEvent carrying a Color, so the Inspector can wire listeners.
 */
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [System.Serializable]
    public class ColorChangedEvent : UnityEvent<Color> { }
}
