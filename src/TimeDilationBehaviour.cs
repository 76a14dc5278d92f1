/*
 * Per-clip setting: the time scale that one time-dilation clip asks for.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

[Serializable]
public class TimeDilationBehaviour : PlayableBehaviour
{
    public float timeScale = 1.0f;
}
