// Plain stand-in for Unity's UnityEngine.Playables (Playable, ScriptPlayable<T>, PlayableGraph,
// PlayableBehaviour, PlayableAsset, PlayableDirector, ...) and the exposed references of
// UnityEngine. A graph holds playables with their inputs, input weights, behaviours, time and
// duration; it is not evaluated by itself: the host calls the behaviours, and a director keeps its
// asset, bindings, time and play state without playing anything.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct PropertyName
    {
        readonly string id;

        PropertyName(string name)
        {
            id = name;
        }

        public static implicit operator PropertyName(string name) => new PropertyName(name);

        internal bool Equals(PropertyName other) => (id ?? "") == (other.id ?? "");
    }

    public interface IExposedPropertyTable
    {
        Object GetReferenceValue(PropertyName id, out bool idValid);
    }

    // A reference to a scene object, looked up by name in a resolver (a director); defaultValue
    // when the resolver does not know the name.
    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        public PropertyName exposedName;
        public Object defaultValue;

        public T Resolve(IExposedPropertyTable resolver)
        {
            if (resolver != null)
            {
                Object value = resolver.GetReferenceValue(exposedName, out bool valid);
                if (valid) return value as T;
            }
            return defaultValue as T;
        }
    }
}

namespace UnityEngine.Playables
{
    public interface IPlayable
    {
        PlayableHandle GetHandle();
    }

    // What a handle points at.
    internal sealed class PlayableNode
    {
        internal IPlayableBehaviour behaviour;
        internal readonly List<PlayableNode> inputs = new List<PlayableNode>();
        internal readonly List<float> weights = new List<float>();
        internal double time;
        internal double duration = double.MaxValue;
        internal bool destroyed;

        internal void SetInputCount(int count)
        {
            while (inputs.Count < count)
            {
                inputs.Add(null);
                weights.Add(0f);
            }
            if (inputs.Count > count)
            {
                inputs.RemoveRange(count, inputs.Count - count);
                weights.RemoveRange(count, weights.Count - count);
            }
        }
    }

    public struct PlayableHandle
    {
        internal readonly PlayableNode node;

        internal PlayableHandle(PlayableNode node)
        {
            this.node = node;
        }
    }

    public struct Playable : IPlayable
    {
        readonly PlayableHandle handle;

        internal Playable(PlayableHandle handle)
        {
            this.handle = handle;
        }

        public static Playable Null => default(Playable);

        // A playable with no behaviour, only inputs.
        public static Playable Create(PlayableGraph graph, int inputCount) => new Playable(graph.AddNode(null, inputCount));

        public PlayableHandle GetHandle() => handle;
    }

    public struct ScriptPlayable<T> : IPlayable where T : class, IPlayableBehaviour, new()
    {
        readonly PlayableHandle handle;

        internal ScriptPlayable(PlayableHandle handle)
        {
            this.handle = handle;
        }

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount) => Create(graph, null, inputCount);

        // The playable gets its own copy of the template (a new T without one), then
        // OnPlayableCreate is called on it.
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            T behaviour = template == null ? new T() : template is ICloneable c ? (T)c.Clone() : template;
            var playable = new ScriptPlayable<T>(graph.AddNode(behaviour, inputCount));
            behaviour.OnPlayableCreate(playable);
            return playable;
        }

        public PlayableHandle GetHandle() => handle;

        public T GetBehaviour() => handle.node?.behaviour as T;

        public static implicit operator Playable(ScriptPlayable<T> playable) => new Playable(playable.handle);

        // Like Unity's cast, fails when the playable's behaviour is not a T.
        public static explicit operator ScriptPlayable<T>(Playable playable)
        {
            PlayableNode node = playable.GetHandle().node;
            if (node != null && !(node.behaviour is T)) throw new InvalidCastException("Incompatible handle: the playable does not hold a " + typeof(T).Name + ".");
            return new ScriptPlayable<T>(playable.GetHandle());
        }
    }

    public static class PlayableExtensions
    {
        static PlayableNode Node<U>(U playable) where U : struct, IPlayable
        {
            PlayableNode node = playable.GetHandle().node;
            if (node == null || node.destroyed) throw new InvalidOperationException("The playable is null or destroyed.");
            return node;
        }

        public static int GetInputCount<U>(this U playable) where U : struct, IPlayable => Node(playable).inputs.Count;

        // Playable.Null for an empty port.
        public static Playable GetInput<U>(this U playable, int inputPort) where U : struct, IPlayable
        {
            return new Playable(new PlayableHandle(Node(playable).inputs[inputPort]));
        }

        public static float GetInputWeight<U>(this U playable, int inputIndex) where U : struct, IPlayable => Node(playable).weights[inputIndex];

        public static void SetInputWeight<U>(this U playable, int inputIndex, float weight) where U : struct, IPlayable
        {
            Node(playable).weights[inputIndex] = weight;
        }

        public static void ConnectInput<U, V>(this U playable, int inputIndex, V sourcePlayable, int sourceOutputIndex, float weight)
            where U : struct, IPlayable where V : struct, IPlayable
        {
            PlayableNode node = Node(playable);
            if (inputIndex >= node.inputs.Count) node.SetInputCount(inputIndex + 1);
            node.inputs[inputIndex] = Node(sourcePlayable);
            node.weights[inputIndex] = weight;
        }

        public static double GetTime<U>(this U playable) where U : struct, IPlayable => Node(playable).time;

        public static void SetTime<U>(this U playable, double value) where U : struct, IPlayable => Node(playable).time = value;

        public static double GetDuration<U>(this U playable) where U : struct, IPlayable => Node(playable).duration;

        public static void SetDuration<U>(this U playable, double value) where U : struct, IPlayable => Node(playable).duration = value;
    }

    public struct PlayableGraph
    {
        // Shared by every copy of the struct.
        sealed class GraphData
        {
            internal readonly List<PlayableNode> nodes = new List<PlayableNode>();
            internal IExposedPropertyTable resolver;
            internal bool destroyed;
        }

        readonly GraphData data;

        PlayableGraph(GraphData data)
        {
            this.data = data;
        }

        public static PlayableGraph Create() => new PlayableGraph(new GraphData());

        bool IsValid() => data != null && !data.destroyed;

        public IExposedPropertyTable GetResolver() => data?.resolver;

        public void SetResolver(IExposedPropertyTable resolver)
        {
            if (data != null) data.resolver = resolver;
        }

        // Every playable still alive gets OnPlayableDestroy, then the graph is gone.
        public void Destroy()
        {
            if (!IsValid()) return;
            foreach (PlayableNode node in data.nodes)
            {
                if (node.destroyed) continue;
                node.behaviour?.OnPlayableDestroy(new Playable(new PlayableHandle(node)));
                node.destroyed = true;
            }
            data.destroyed = true;
        }

        // A graph that was never created (default) still makes playables; they are just not
        // destroyed with it.
        internal PlayableHandle AddNode(IPlayableBehaviour behaviour, int inputCount)
        {
            var node = new PlayableNode { behaviour = behaviour };
            node.SetInputCount(inputCount);
            data?.nodes.Add(node);
            return new PlayableHandle(node);
        }
    }

    public struct FrameData
    {
    }

    public interface IPlayableBehaviour
    {
        void OnPlayableCreate(Playable playable);
        void OnPlayableDestroy(Playable playable);
        void ProcessFrame(Playable playable, FrameData info, object playerData);
    }

    [Serializable]
    public abstract class PlayableBehaviour : IPlayableBehaviour, ICloneable
    {
        public virtual void OnPlayableCreate(Playable playable) { }
        public virtual void OnPlayableDestroy(Playable playable) { }
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }

        // A field by field copy, used for a ScriptPlayable's template.
        public virtual object Clone() => MemberwiseClone();
    }

    public struct PlayableBinding
    {
        public string streamName { get; set; }
        public Object sourceObject { get; set; }
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);

        // What a director can bind to this asset; nothing unless a subclass says.
        public virtual IEnumerable<PlayableBinding> outputs => new PlayableBinding[0];
    }

    public enum PlayState { Paused, Playing }

    public class PlayableDirector : Behaviour, IExposedPropertyTable
    {
        // Lists of pairs, so Instantiate gives a copy its own.
        class Pair<TKey>
        {
            public TKey key;
            public Object value;
        }

        List<Pair<Object>> bindings = new List<Pair<Object>>();
        List<Pair<PropertyName>> references = new List<Pair<PropertyName>>();

        public PlayableAsset playableAsset;

        // Seconds into the timeline; it does not run on by itself.
        public double time;

        public PlayState state { get; private set; }

        public void Play() => state = PlayState.Playing;

        // Stopping goes back to the start.
        public void Stop()
        {
            state = PlayState.Paused;
            time = 0;
        }

        public void SetGenericBinding(Object key, Object value)
        {
            bindings.RemoveAll(p => ReferenceEquals(p.key, key));
            bindings.Add(new Pair<Object> { key = key, value = value });
        }

        public Object GetGenericBinding(Object key) => bindings.Find(p => ReferenceEquals(p.key, key))?.value;

        public void SetReferenceValue(PropertyName id, Object value)
        {
            ClearReferenceValue(id);
            references.Add(new Pair<PropertyName> { key = id, value = value });
        }

        public Object GetReferenceValue(PropertyName id, out bool idValid)
        {
            Pair<PropertyName> found = references.Find(p => p.key.Equals(id));
            idValid = found != null;
            return found?.value;
        }

        void ClearReferenceValue(PropertyName id) => references.RemoveAll(p => p.key.Equals(id));
    }
}
