/*
 * Timeline clip that supports blending. When its playable is created, it resolves the exposed
 * start and end Transforms through the graph's resolver and hands them to the
 * TransformTweenBehaviour built from the template.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;


[Serializable]
public class TransformTweenClip : PlayableAsset, ITimelineClipAsset
{
    public TransformTweenBehaviour template = new TransformTweenBehaviour();
    public ExposedReference<Transform> startLocation;
    public ExposedReference<Transform> endLocation;

    public ClipCaps clipCaps { get { return ClipCaps.Blending; } }

    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        var playable = ScriptPlayable<TransformTweenBehaviour>.Create(graph, template);
        var tween = playable.GetBehaviour ();
        tween.startLocation = startLocation.Resolve(graph.GetResolver());
        tween.endLocation = endLocation.Resolve (graph.GetResolver ());

        return playable;
    }
}
