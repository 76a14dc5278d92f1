using UnityEngine;

namespace lib
{
    /// <summary>
    /// Asks for a sound effect; the EventManager plays audioClip, and nothing when it is null.
    /// </summary>
    public class SoundClipEvent : CustomEvent
    {
        public AudioClip audioClip;
    }
}
