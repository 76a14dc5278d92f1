// Plain stand-in for Unity's AudioClip and AudioSource: no sound is made, a source only keeps its
// clip, volume and play state, and its time runs on with the frames until the clip has ended.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        int samples;
        int frequency = 44100;

        // Seconds; a clip made without samples has length 0.
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        static readonly List<AudioSource> sources = new List<AudioSource>();

        float volumeValue = 1f;
        bool playing, paused;

        public AudioClip clip;

        // Seconds played of the current clip.
        public float time;

        static AudioSource()
        {
            EngineHost.FrameTick += Advance;
            EngineHost.Resetting += sources.Clear;
        }

        public AudioSource()
        {
            sources.Add(this);
        }

        // Clamped to 0..1, as in Unity.
        public float volume
        {
            get { return volumeValue; }
            set { volumeValue = Mathf.Clamp01(value); }
        }

        public bool isPlaying => playing;

        // Play on a paused source goes on from where it was paused, as in Unity.
        public void Play()
        {
            if (!paused) time = 0f;
            paused = false;
            playing = clip != null;
        }

        public void Stop()
        {
            playing = paused = false;
            time = 0f;
        }

        public void Pause()
        {
            paused |= playing;
            playing = false;
        }

        public void UnPause()
        {
            if (clip != null) playing = true;
            paused = false;
        }

        // Sound runs on real time, whatever Time.timeScale is. A clip of length 0 plays until
        // stopped.
        static void Advance()
        {
            sources.RemoveAll(s => s.destroyed);
            foreach (AudioSource s in sources.ToArray())
            {
                if (!s.playing || !s.isActiveAndEnabled || s.clip == null) continue;
                s.time += Time.unscaledDeltaTime;
                float length = s.clip.length;
                if (length <= 0f || s.time < length) continue;
                s.Stop();
            }
        }
    }
}
