/*
 * Timeline clip asset that gives each playable it creates a TextSwitcherBehaviour made from its
 * template, so the mixer can blend these clips on a Text track.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[Serializable]
public class TextSwitcherClip : PlayableAsset, ITimelineClipAsset
{
    /// <summary>
    /// Holds the text and colour set on this clip; CreatePlayable builds each playable's behaviour
    /// from it.
    /// </summary>
    public TextSwitcherBehaviour template = new TextSwitcherBehaviour();

    /// <summary>
    /// Blending lets overlapping clips crossfade their colours.
    /// </summary>
    public ClipCaps clipCaps { get { return ClipCaps.Blending; } }

    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        return ScriptPlayable<TextSwitcherBehaviour>.Create(graph, template);
    }
}
