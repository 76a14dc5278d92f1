// Plain stand-in for Unity's UnityEngine.Timeline: the track base class, clip capabilities and
// the track attributes. Tracks build their mixers when asked; no timeline is played.
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    [Flags]
    public enum ClipCaps
    {
        Extrapolation = 2,
        Blending = 16,
    }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }

    // What a track reports of the properties it drives while previewed; nothing is collected here.
    public interface IPropertyCollector
    {
    }

    public abstract class TrackAsset : PlayableAsset
    {
        // A track plays through the mixer it builds, not a playable of its own.
        public sealed override Playable CreatePlayable(PlayableGraph graph, GameObject owner) => Playable.Null;

        // One input per clip on the track.
        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) => Playable.Create(graph, inputCount);

        public virtual void GatherProperties(PlayableDirector director, IPropertyCollector driver)
        {
        }

        // One output, named after the track, for a director to bind.
        public override IEnumerable<PlayableBinding> outputs => new[] { new PlayableBinding { streamName = name, sourceObject = this } };
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackBindingTypeAttribute : Attribute
    {
        public TrackBindingTypeAttribute(Type type)
        {
        }
    }
}
