// Plain stand-in for Unity's UnityEngine.Object: names, null checks of destroyed objects,
// Instantiate (a copy of the object tree), Destroy and the Find calls over live objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        readonly int instanceId = nextId++;
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal int GetInstanceID() => instanceId;

        /// <summary>
        /// Unity's ToString gives the type with its namespace, such as "Cube
        /// (UnityEngine.GameObject)"; this stub gives only the short type name.
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static implicit operator bool(Object o) => !IsDead(o);

        static bool IsDead(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aDead = IsDead(a), bDead = IsDead(b);
            if (aDead || bDead) return aDead && bDead;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsDead(this);

        public override int GetHashCode() => instanceId;

        // Destroy happens at the end of the current frame, as in Unity.
        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (IsDead(obj)) return;
            EngineHost.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsDead(obj)) return;
            obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // As in Unity, only a root object is kept; a child stays in its scene.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Unity logs a warning when the target is not a root object; this stub returns without
            // any message.
            if (go == null || go.transform.parent != null) return;
            go.MoveToScene(SceneManagement.SceneManager.DontDestroyScene);
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

        // Objects on inactive GameObjects are not found.
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in GameObject.live.ToList())
            {
                if (!go || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                {
                    if (c && type.IsInstanceOfType(c)) found.Add(c);
                }
            }
            // The array has the asked type, so callers may cast it as they can in Unity.
            var typed = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(typed);
            return typed;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays);

        /// <summary>
        /// In Unity the position and rotation are already set when the copy's Awake and OnEnable
        /// run; here the copy is activated inside Clone before they are assigned.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = (T)Clone(original, null, false);
            Transform t = ((copy as GameObject)?.transform) ?? (copy as Component)?.transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = (T)Clone(original, parent, false);
            Transform t = ((copy as GameObject)?.transform) ?? (copy as Component)?.transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Unity can also instantiate a ScriptableObject; in this stub Clone casts any
        /// non-GameObject to Component, so a ScriptableObject gives an InvalidCastException.
        /// </summary>
        public static Object Instantiate(Object original) => Clone(original, null, false);

        static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (IsDead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = ObjectCloner.CloneTree(source, parent, worldPositionStays);
            if (original is GameObject) return copy;
            int index = source.components.IndexOf((Component)original);
            return copy.components[index];
        }
    }

    // Copies a GameObject tree the way Instantiate does: every object and component, with the
    // references that point inside the copied tree pointing at the copy.
    static class ObjectCloner
    {
        internal static GameObject CloneTree(GameObject source, Transform parent, bool worldPositionStays)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyObjects(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                // The copy is a new object: it wakes and starts on its own.
                if (pair.Value is Behaviour b) b.awoken = b.started = b.onEnableSent = false;
            }
            Transform t = copy.transform;
            t.CopyPlacement(source.transform);
            if (parent != null) t.SetParent(parent, worldPositionStays);
            copy.Activate();
            return copy;
        }

        static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, true);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActiveSelfSilently(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || !c) continue;
                map[c] = copy.AddComponentSilently(c.GetType());
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                GameObject childCopy = CopyObjects(child.gameObject, map);
                childCopy.transform.SetParentSilently(copy.transform);
                childCopy.transform.CopyPlacement(child);
            }
            return copy;
        }

        static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly;

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !IsSerialized(f)) continue;
                    f.SetValue(to, CloneValue(f.GetValue(from), map, engine));
                }
            }
        }

        // Unity copies public and [SerializeField] fields of serializable types only.
        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType);
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            if (t.IsGenericType) return false;
            return t.IsValueType || t.IsSerializable || t.GetCustomAttribute<SerializableAttribute>() != null || IsEngineType(t);
        }

        static object CloneValue(object value, Dictionary<Object, Object> map, bool engine)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                case Delegate _:
                    return value;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || type.IsValueType) return value;
            // Unity's Instantiate copies an event's persistent listeners; this stub gives the copy
            // a new, empty event.
            if (value is Events.UnityEventBase) return Activator.CreateInstance(type);
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map, engine), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CloneValue(item, map, engine));
                return copy;
            }
            if (!engine && !IsSerializableType(type)) return value;
            if (engine && !IsEngineType(type)) return value;
            object clone = JsonUtility.New(type);
            CopyPlainFields(value, clone, map, engine);
            return clone;
        }

        static void CopyPlainFields(object from, object to, Dictionary<Object, Object> map, bool engine)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !IsSerialized(f)) continue;
                    f.SetValue(to, CloneValue(f.GetValue(from), map, engine));
                }
            }
        }
    }

    /// <summary>
    /// Unity's ScriptableObject has the static CreateInstance method; this stub's class is empty.
    /// </summary>
    public class ScriptableObject : Object
    {
    }
}
