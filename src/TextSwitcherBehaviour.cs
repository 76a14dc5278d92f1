using System;
using UnityEngine;
using UnityEngine.Playables;

[Serializable]
public class TextSwitcherBehaviour : PlayableBehaviour
{
    /// <summary>
    /// Shown on the bound Text while this clip outweighs the others. The colour is blended by the
    /// clip's weight.
    /// </summary>
    public string text;
    public Color color = Color.white;
}
