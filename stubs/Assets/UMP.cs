// Plain stand-in for Universal Media Player (namespace UMP): a video player that keeps its state and plays nothing.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UMP
{
    /// <summary>
    /// Media is loaded by Play with a path set; it is then ready until Stop releases it. The end of
    /// the video is reached when a host or test calls <see cref="RaiseEndReached"/>.
    /// </summary>
    public class UniversalMediaPlayer : MonoBehaviour
    {
        public string Path;

        // 0..100
        public float Volume = 100f;

        bool isPlaying;
        bool isReady;
        readonly List<UnityAction> endReached = new List<UnityAction>();

        public bool IsPlaying
        {
            get { return isPlaying; }
        }

        public bool IsReady
        {
            get { return isReady; }
        }

        public void Play()
        {
            if (string.IsNullOrEmpty(Path)) return;
            isReady = true;
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
            isReady = false;
        }

        public void AddEndReachedEvent(UnityAction action)
        {
            endReached.Add(action);
        }

        /// <summary>
        /// The video has played to its end: playback stops and the end listeners are called.
        /// </summary>
        public void RaiseEndReached()
        {
            isPlaying = false;
            foreach (UnityAction action in new List<UnityAction>(endReached))
            {
                action();
            }
        }
    }
}
