// Plain stand-in for Unity's GameObject, Component, Behaviour and MonoBehaviour: the object tree,
// components, active state and the messages Unity sends (Awake, OnEnable, Start, OnDisable, OnDestroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Holds the object tree and the component lifecycle. Each GameObject keeps its transform as
    /// components[0] and registers in the static live list, which Find and FindGameObjectWithTag
    /// search. Activation walks down through children whose own active flag is set, while Behaviour
    /// tracks its awoken, onEnableSent and started flags so that Awake runs once and OnEnable and
    /// OnDisable alternate. Destroying an object disables its tree first, then sends OnDestroy to
    /// every behaviour before the objects are marked destroyed, and all messages go through
    /// EngineHost.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool activeSelfValue = true;
        internal Scene owningScene;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
            Activate();
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponentSilently(t);
            Activate();
        }

        internal GameObject(string name, bool silent)
        {
            this.name = name;
            // Every object gets a RectTransform as its first component here, whereas Unity gives
            // objects created from code a plain Transform.
            components.Add(new RectTransform());
            components[0].Attach(this);
            owningScene = SceneManager.SceneForNewObjects();
            live.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public Scene scene => transform.parent != null ? transform.root.gameObject.scene : owningScene;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal void MoveToScene(Scene s) => owningScene = s;

        internal void SetActiveSelfSilently(bool value) => activeSelfValue = value;

        public void SetActive(bool value)
        {
            if (value == activeSelfValue || destroyed) return;
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            if (wasActive != activeInHierarchy) HierarchyActiveChanged(activeInHierarchy);
        }

        // Sends Awake/OnEnable or OnDisable down the tree when the object's active state in the
        // hierarchy changes.
        internal void HierarchyActiveChanged(bool nowActive)
        {
            if (nowActive) Activate();
            else Deactivate();
        }

        internal void Activate()
        {
            if (!activeInHierarchy || destroyed) return;
            foreach (Component c in components.ToList()) (c as Behaviour)?.BecameActive();
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.activeSelf) child.gameObject.Activate();
            }
        }

        void Deactivate()
        {
            foreach (Component c in components.ToList()) (c as Behaviour)?.BecameInactive();
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.activeSelf) child.gameObject.Deactivate();
            }
        }

        /// <summary>
        /// In this stub, a tag that is not defined just compares unequal, whereas Unity reports an
        /// error for it.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = AddComponentSilently(type);
            if (activeInHierarchy) (c as Behaviour)?.BecameActive();
            return c;
        }

        internal Component AddComponentSilently(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            if (type.Assembly != typeof(Component).Assembly) JsonUtility.FillSerializedDefaults(c, 0);
            c.Attach(this);
            components.Add(c);
            return c;
        }

        internal void RemoveComponent(Component c) => components.Remove(c);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => c && type.IsInstanceOfType(c));

        public T[] GetComponents<T>() => components.Where(c => c && c is T).Cast<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        // Depth first, self included; inactive objects are skipped unless asked for.
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children) child.gameObject.CollectInChildren(found, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !c.Equals(null)) return c;
            }
            return default;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                if (mb) received |= EngineHost.SendMessageTo(mb, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // Finds an active object by name, or by a path such as "Canvas/Panel".
        public static GameObject Find(string name)
        {
            foreach (GameObject go in live.ToList())
            {
                if (!go || !go.activeInHierarchy) continue;
                if (!name.Contains('/'))
                {
                    if (go.name == name) return go;
                    continue;
                }
                string path = name.TrimStart('/');
                string first = path.Split('/')[0];
                if (go.transform.parent == null && go.name == first)
                {
                    Transform t = go.transform.Find(path.Substring(first.Length).TrimStart('/'));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// In this stub, a tag that is not defined gives null, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => live.FirstOrDefault(go => go && go.activeInHierarchy && go.tag == tag);

        // The whole tree is disabled first, then each object gets OnDestroy, as in Unity.
        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Deactivate();
            DestroyTree();
            transform.SetParentSilently(null);
        }

        void DestroyTree()
        {
            foreach (Component c in components.ToList())
            {
                if (c is Behaviour b) b.Destroyed(false);
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyTree();
            foreach (Component c in components) c.destroyed = true;
            live.Remove(this);
            destroyed = true;
        }
    }

    public class Component : Object
    {
        GameObject owner;

        internal void Attach(GameObject go) => owner = go;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;

        public override string name
        {
            get { return owner != null ? owner.name : base.name; }
            set { if (owner != null) owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public bool CompareTag(string t) => owner.CompareTag(t);

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();

        public void SendMessage(string methodName) => owner.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => owner.SendMessage(methodName, value, options);

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is Transform)
            {
                owner.DestroyNow();
                return;
            }
            if (this is Behaviour b) b.Destroyed(owner.activeInHierarchy);
            owner.RemoveComponent(this);
            base.DestroyNow();
        }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        internal bool awoken, started, onEnableSent;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (gameObject == null || !gameObject.activeInHierarchy) return;
                if (value) BecameActive();
                else SendDisable();
            }
        }

        public bool isActiveAndEnabled => enabledValue && gameObject.activeInHierarchy;

        internal void BecameActive()
        {
            if (!awoken)
            {
                awoken = true;
                EngineHost.SendMessageTo(this, "Awake");
                if (destroyed || !gameObject.activeInHierarchy) return;
            }
            if (enabledValue && !onEnableSent)
            {
                onEnableSent = true;
                EngineHost.SendMessageTo(this, "OnEnable");
                if (!started) EngineHost.ScheduleStart(this);
            }
        }

        internal void BecameInactive()
        {
            if (this is MonoBehaviour mb) EngineHost.StopCoroutinesOf(mb);
            SendDisable();
        }

        void SendDisable()
        {
            if (!onEnableSent) return;
            onEnableSent = false;
            EngineHost.SendMessageTo(this, "OnDisable");
        }

        internal void Destroyed(bool wasActive)
        {
            if (destroyed) return;
            if (wasActive) SendDisable();
            if (this is MonoBehaviour mb)
            {
                EngineHost.StopCoroutinesOf(mb);
                EngineHost.CancelInvokes(mb);
            }
            if (awoken) EngineHost.SendMessageTo(this, "OnDestroy");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = (IEnumerator)EngineHost.CallMethod(this, methodName, value, out _);
            return routine == null ? null : EngineHost.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine) => EngineHost.StopCoroutine(this, routine);

        public void StopCoroutine(IEnumerator routine) => EngineHost.StopCoroutine(this, routine);

        public void StopAllCoroutines() => EngineHost.StopCoroutinesOf(this);

        public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time);

        public void CancelInvoke() => EngineHost.CancelInvokes(this);

        public static void print(object message) => Debug.Log(message);
    }
}
