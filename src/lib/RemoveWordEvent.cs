using UnityEngine;

namespace lib
{
    /// <summary>
    /// Sends a word back to the sentence it came from; target is the word's object.
    /// </summary>
    public class RemoveWordEvent : CustomEvent
    {
        public GameObject target;
    }
}
