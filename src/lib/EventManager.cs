using System;
using System.Collections.Generic;
using UnityEngine;

namespace lib
{
    /// <summary>
    /// Singleton that hands each dispatched event to the listeners of its type. It also plays the
    /// clip of every SoundClipEvent through its own AudioSource.
    /// </summary>
    public class EventManager : Singleton<EventManager>
    {
        // One delegate per event type, and the wrapper made for each listener so it can be removed.
        private Dictionary<Type, Action<CustomEvent>> delegates = new Dictionary<Type, Action<CustomEvent>>();
        private Dictionary<Delegate, Action<CustomEvent>> lookup = new Dictionary<Delegate, Action<CustomEvent>>();

        private AudioSource audioSource;

        void Awake()
        {
            if (!claimInstance())
                return;

            audioSource = gameObject.AddComponent<AudioSource>();
            AddListener<SoundClipEvent>(playClip);
        }

        /// <summary>
        /// A listener added twice is called once.
        /// </summary>
        public void AddListener<T>(Action<T> del) where T : CustomEvent
        {
            if (lookup.ContainsKey(del))
                return;

            Action<CustomEvent> internalDelegate = (e) => del((T)e);
            lookup[del] = internalDelegate;

            Action<CustomEvent> tempDel;
            if (delegates.TryGetValue(typeof(T), out tempDel))
                delegates[typeof(T)] = tempDel + internalDelegate;
            else
                delegates[typeof(T)] = internalDelegate;
        }

        public void RemoveListener<T>(Action<T> del) where T : CustomEvent
        {
            Action<CustomEvent> internalDelegate;
            if (!lookup.TryGetValue(del, out internalDelegate))
                return;

            Action<CustomEvent> tempDel;
            if (delegates.TryGetValue(typeof(T), out tempDel))
            {
                tempDel -= internalDelegate;
                if (tempDel == null)
                    delegates.Remove(typeof(T));
                else
                    delegates[typeof(T)] = tempDel;
            }

            lookup.Remove(del);
        }

        /// <summary>
        /// Calls the listeners of the event's exact type. Listeners added or removed meanwhile take
        /// effect from the next dispatch.
        /// </summary>
        public void Dispatch(CustomEvent e)
        {
            Action<CustomEvent> del;
            if (delegates.TryGetValue(e.GetType(), out del))
                del.Invoke(e);
        }

        private void playClip(SoundClipEvent e)
        {
            // An event without a clip plays nothing.
            if (e.audioClip == null)
                return;

            audioSource.clip = e.audioClip;
            audioSource.volume = MainSettings.Instance.SFXVolume;
            audioSource.Play();
        }
    }
}
