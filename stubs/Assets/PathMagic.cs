// Plain stand-in for PathMagic (namespace Jacovone): a path follower that keeps its play state and moves nothing.
using UnityEngine;

namespace Jacovone
{
    public class PathMagic : MonoBehaviour
    {
        bool isPlaying;

        // Read by tests.
        public bool IsPlaying
        {
            get { return isPlaying; }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class PathMagicAnimator : MonoBehaviour
    {
        public float VelocityBias;
    }
}
