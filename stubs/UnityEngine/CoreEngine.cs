// Plain stand-in for Unity's player loop. EngineHost is the host's side: the example and the tests
// run frames, deliver clicks and reset the engine through it. Also Time, coroutines and their
// yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        internal static float time, unscaledTime, unscaledDeltaTime;
        public static float timeSinceLevelLoad => time - EngineHost.levelLoadTime;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal object waitingOn;
        internal float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }
    }

    public static partial class EngineHost
    {
        class PendingInvoke
        {
            public MonoBehaviour target;
            public string method;
            public float at;
        }

        static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        internal static float levelLoadTime;

        /// <summary>Raised once a frame after the scripts' Update and LateUpdate (tweens move here).</summary>
        public static event Action FrameTick;

        /// <summary>Raised by Reset so that static registries of the stand-ins can clear themselves.</summary>
        public static event Action Resetting;

        /// <summary>Exceptions thrown by scripts during frames: logged and kept, and the frame goes on, as in Unity.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Scene names by build index, for SceneManager.LoadSceneAsync(int).</summary>
        public static readonly List<string> BuildScenes = new List<string>();

        /// <summary>Destroys every object and starts again with one empty scene.</summary>
        public static void Reset(string firstScene = "Main")
        {
            Resetting?.Invoke();
            // Objects made by OnDisable or OnDestroy while tearing down are destroyed too.
            for (int round = 0; round < 10 && GameObject.live.Count > 0; round++)
            {
                foreach (GameObject go in GameObject.live.ToList())
                {
                    if (go && go.transform.parent == null) go.DestroyNow();
                }
            }
            GameObject.live.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            Time.timeScale = 1f;
            Time.time = Time.unscaledTime = Time.deltaTime = 0f;
            levelLoadTime = 0f;
            QuitRequested = false;
            BuildScenes.Clear();
            Errors.Clear();
            BundleAssets.Clear();
            SceneManager.ResetScenes(firstScene);
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Step(float dt = 1f / 60f)
        {
            // Time.deltaTime is the host's step times timeScale with no upper limit, unlike Unity,
            // which caps it at Time.maximumDeltaTime. A long step such as RunSeconds(5, 5)
            // therefore reaches the scripts as one 5-second frame.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += dt;
            Time.unscaledDeltaTime = dt;

            SceneManager.ProcessLoads();

            foreach (Behaviour b in pendingStart.ToList())
            {
                if (!pendingStart.Remove(b) || !b || b.started) continue;
                // Disabled meanwhile: OnEnable schedules Start again.
                if (!b.isActiveAndEnabled) continue;
                b.started = true;
                Guarded(() => SendMessageTo(b, "Start"));
            }

            List<MonoBehaviour> scripts = LiveScripts();
            foreach (MonoBehaviour mb in scripts)
            {
                if (mb && mb.started && mb.isActiveAndEnabled) Guarded(() => SendMessageTo(mb, "Update"));
            }

            RunCoroutines(false);
            RunInvokes();

            foreach (MonoBehaviour mb in scripts)
            {
                if (mb && mb.started && mb.isActiveAndEnabled) Guarded(() => SendMessageTo(mb, "LateUpdate"));
            }

            Guarded(() => FrameTick?.Invoke());
            RunCoroutines(true);
            RunDestroys();
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        public static void RunSeconds(float seconds, float dt = 1f / 60f)
        {
            float end = Time.unscaledTime + seconds;
            while (Time.unscaledTime < end - 1e-5f) Step(dt);
        }

        /// <summary>Runs frames until the condition holds; returns false if it never did.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 10000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        /// <summary>
        /// A pointer click on the object: the first object up the tree that handles clicks gets it.
        /// As with Unity's event system, an exception in a handler is logged, not thrown.
        /// </summary>
        public static void Click(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.GetComponents<IPointerClickHandler>()
                    .Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
                if (handlers.Count == 0) continue;
                var data = new PointerEventData(EventSystem.current);
                foreach (IPointerClickHandler h in handlers) Guarded(() => h.OnPointerClick(data));
                return;
            }
        }

        static void Guarded(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Errors.Add(e);
                Debug.LogError(e);
            }
        }

        static List<MonoBehaviour> LiveScripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.live.ToList())
            {
                if (go) list.AddRange(go.components.OfType<MonoBehaviour>());
            }
            return list;
        }

        internal static void ScheduleStart(Behaviour b)
        {
            if (!pendingStart.Contains(b)) pendingStart.Add(b);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach (var pair in pendingDestroy.ToList())
            {
                if (pair.Value > Time.time + 1e-5f) continue;
                pendingDestroy.Remove(pair);
                if (pair.Key) pair.Key.DestroyNow();
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            }
            methodCache[(type, name)] = found;
            return found;
        }

        internal static object CallMethod(object target, string name, object value, out bool found)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            found = m != null;
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Calls a message method (public or private) if the object has it; returns whether it had.</summary>
        public static bool SendMessageTo(object target, string name, object value = null)
        {
            object result = CallMethod(target, name, value, out bool found);
            // A Start or message written as a coroutine runs as one.
            if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
            return found;
        }

        // Coroutines.

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine, methodName);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        // A coroutine stops only through the behaviour that runs it, as in Unity.
        internal static void StopCoroutine(MonoBehaviour owner, Coroutine co)
        {
            if (co == null || !ReferenceEquals(co.owner, owner)) return;
            co.done = true;
            coroutines.Remove(co);
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner && c.routine == routine).ToList()) StopCoroutine(owner, co);
        }

        internal static void StopCoroutinesOf(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToList()) StopCoroutine(owner, co);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy)
                {
                    StopCoroutine(co.owner, co);
                    continue;
                }
                if (IsWaiting(co, endOfFrame)) continue;
                Guarded(() => Advance(co));
            }
        }

        static bool IsWaiting(Coroutine co, bool endOfFrame)
        {
            switch (co.waitingOn)
            {
                case WaitForEndOfFrame _:
                    return !endOfFrame;
                case WaitForSeconds _:
                    return endOfFrame || Time.time < co.resumeAt - 1e-5f;
                case Coroutine other:
                    return endOfFrame || !other.done;
                case AsyncOperation op:
                    return endOfFrame || !op.isDone;
                default:
                    return endOfFrame;
            }
        }

        static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch
                {
                    co.done = true;
                    coroutines.Remove(co);
                    throw;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingOn = current;
                if (current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        // Invoke.

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            invokes.Add(new PendingInvoke { target = target, method = method, at = Time.time + time });
        }

        internal static void CancelInvokes(MonoBehaviour target)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.target, target));
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke inv in invokes.OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(inv) || inv.at > Time.time + 1e-5f) continue;
                if (!inv.target)
                {
                    invokes.Remove(inv);
                    continue;
                }
                invokes.Remove(inv);
                // An Invoke whose target has no method of that name does nothing here, since
                // SendMessageTo only reports whether it found one, unlike Unity, which logs an
                // error when the method cannot be called.
                Guarded(() => SendMessageTo(inv.target, inv.method));
            }
        }
    }
}
