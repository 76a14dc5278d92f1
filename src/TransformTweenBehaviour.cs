using System;
using UnityEngine;
using UnityEngine.Playables;

[Serializable]
public class TransformTweenBehaviour : PlayableBehaviour
{
    /// <summary>
    /// Resolved by TransformTweenClip from its exposed references. Over the clip the bound
    /// Transform moves from the start position to the end position.
    /// </summary>
    [NonSerialized] public Transform startLocation;
    [NonSerialized] public Transform endLocation;
}
