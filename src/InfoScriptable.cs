/*
 * Asset with one information entry: the clip AudioController plays and the text lines
 * InformationManager puts into its panels.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "InfoPanels", menuName = "InfoPanels")]
[Serializable]
public class InfoScriptable : ScriptableObject
{   
    public AudioClip myInfoClip;

    [Space(20)]
    [TextArea(3,6)]
    public string[] myInformations;

}
