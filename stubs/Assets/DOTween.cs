// Plain stand-in for DOTween (namespace DG.Tweening): only the shortcuts and settings the project calls.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad     // used when no ease is set
    }

    public enum LoopType
    {
        Restart,
        Incremental
    }

    public enum RotateMode
    {
        WorldAxisAdd,
        LocalAxisAdd
    }

    /// <summary>
    /// A running tween. It starts on the next engine frame, moves its value over its duration and
    /// then calls its completion and is killed.
    /// </summary>
    public class Tween
    {
        internal Object target;
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal TweenCallback onComplete;

        // Reads the start value; applies a progress (0..1 per loop, growing past 1 for incremental loops).
        internal System.Action startup;
        internal System.Action<float> apply;

        float elapsed;
        int loopsDone;
        bool started;
        bool playing = true;
        bool killed;

        /// <summary>
        /// False once the tween has been killed or has completed.
        /// </summary>
        public bool active
        {
            get { return !killed; }
        }

        // Called through TweenExtensions, as in DOTween.
        internal void Play()
        {
            if (!killed) playing = true;
        }

        internal void Pause()
        {
            if (!killed) playing = false;
        }

        internal void Kill()
        {
            killed = true;
        }

        internal void Advance(float dt)
        {
            if (killed || !playing) return;
            // A tween whose target was destroyed dies quietly.
            if (target == null)
            {
                killed = true;
                return;
            }
            if (!started)
            {
                started = true;
                if (startup != null) startup();
            }

            elapsed += dt;
            while (duration > 0f && elapsed >= duration && (loops < 0 || loopsDone + 1 < loops))
            {
                // One loop ends; the next starts over, or from where this one ended when incremental.
                elapsed -= duration;
                loopsDone++;
            }

            if (duration <= 0f || elapsed >= duration)
            {
                Complete();
                return;
            }
            apply(Progress(Eased(elapsed / duration)));
        }

        internal void Complete()
        {
            if (killed) return;
            if (!started)
            {
                started = true;
                if (startup != null) startup();
            }
            apply(Progress(1f));
            killed = true;
            if (onComplete != null) onComplete();
        }

        float Progress(float eased)
        {
            return loopType == LoopType.Incremental ? loopsDone + eased : eased;
        }

        float Eased(float t)
        {
            if (ease == Ease.Linear) return t;
            return 1f - (1f - t) * (1f - t);
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();

        static DOTween()
        {
            EngineHost.FrameTick += Update;
            EngineHost.Resetting += running.Clear;
        }

        /// <summary>
        /// Kills every running tween; with complete, each jumps to its end and calls its completion first.
        /// </summary>
        public static int KillAll(bool complete = false)
        {
            List<Tween> all = new List<Tween>(running);
            running.Clear();
            int count = 0;
            foreach (Tween t in all)
            {
                if (!t.active) continue;
                count++;
                if (complete) t.Complete();
                t.Kill();
            }
            return count;
        }

        // DOKill: kills the running tweens of one target.
        internal static int Kill(Object target)
        {
            int count = 0;
            foreach (Tween t in running)
            {
                if (!t.active || !ReferenceEquals(t.target, target)) continue;
                t.Kill();
                count++;
            }
            return count;
        }

        internal static Tween Add(Object target, float duration, System.Action startup, System.Action<float> apply)
        {
            Tween t = new Tween();
            t.target = target;
            t.duration = duration;
            t.startup = startup;
            t.apply = apply;
            running.Add(t);
            return t;
        }

        static void Update()
        {
            // Tweens made by a completion during this frame start on the next one.
            List<Tween> now = new List<Tween>(running);
            foreach (Tween t in now)
            {
                t.Advance(Time.deltaTime);
            }
            running.RemoveAll(t => !t.active);
        }
    }

    /// <summary>
    /// Play and Pause extend Tween as in DOTween, where a null tween is only warned about.
    /// </summary>
    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t == null) Debug.LogWarning("DOTween: this tween is null or invalid");
            else t.Play();
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t == null) Debug.LogWarning("DOTween: this tween is null or invalid");
            else t.Pause();
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>
        /// loops -1 repeats for ever.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(target, duration,
                () => { from = target.position; },
                p => { target.position = Snap(from + (endValue - from) * p, snapping); });
        }

        public static int DOKill(this Component target)
        {
            return DOTween.Kill(target);
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(target, duration,
                () => { from = target.localPosition; },
                p => { target.localPosition = Snap(from + (endValue - from) * p, snapping); });
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return Rotate(target, endValue, duration, mode);
        }

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return Rotate(target, endValue, duration, mode);
        }

        // Both modes add the angles bit by bit: around the world axes, or around the object's own axes.
        static Tween Rotate(Transform target, Vector3 byAngles, float duration, RotateMode mode)
        {
            float done = 0f;
            return DOTween.Add(target, duration, null, p =>
            {
                Quaternion step = Quaternion.Euler(byAngles * (p - done));
                done = p;
                if (mode == RotateMode.WorldAxisAdd)
                {
                    target.rotation = step * target.rotation;
                }
                else
                {
                    target.localRotation = target.localRotation * step;
                }
            });
        }

        public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 from = Vector2.zero;
            return DOTween.Add(target, duration,
                () => { from = target.anchoredPosition; },
                p => { target.anchoredPosition = from + (endValue - from) * p; });
        }

        public static Tween DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Add(target, duration,
                () => { from = target.anchoredPosition.x; },
                p => { target.anchoredPosition = new Vector2(from + (endValue - from) * p, target.anchoredPosition.y); });
        }

        public static Tween DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return DOTween.Add(target, duration,
                () => { from = target.anchoredPosition.y; },
                p => { target.anchoredPosition = new Vector2(target.anchoredPosition.x, Snap(from + (endValue - from) * p, snapping)); });
        }

        public static Tween DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 from = Vector2.zero;
            return DOTween.Add(target, duration,
                () => { from = target.sizeDelta; },
                p => { target.sizeDelta = Snap(from + (endValue - from) * p, snapping); });
        }

        // Snapping rounds the values to whole numbers on every step.
        static float Snap(float v, bool snapping)
        {
            return snapping ? System.MathF.Round(v) : v;
        }

        static Vector2 Snap(Vector2 v, bool snapping)
        {
            return snapping ? new Vector2(Snap(v.x, true), Snap(v.y, true)) : v;
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;
        }
    }
}
