using UnityEngine;

/// <summary>
/// Creates per-unit menu data assets; all arrays are indexed by chapter.
/// </summary>
[System.Serializable]
[CreateAssetMenu(fileName = "MenuScriptObj", menuName = "MenuInfo")]
public class MenuScriptObj : ScriptableObject
{
    public int UnitNumber;

    [Multiline]
    public string[] TitleChapter;
    public string[] TitleTours;

    public Sprite[] SpriteImgs;
    public Sprite[] SpriteImgsInVideo;
}
