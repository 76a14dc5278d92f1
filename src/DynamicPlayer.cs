using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the fisher the player picked (Save.playerSelected) with the game's ModeImagesPlayer
/// sprites.
/// </summary>
public class DynamicPlayer : MonoBehaviour
{
    public static DynamicPlayer Instance;

    public Image PlayerImage;

    void Awake()
    {
        Instance = this;
    }

    public void SetPlayer()
    {
        PlayerImage.sprite = FishGameSceneScript.MyGamevars.ModeImagesPlayer[FishGameSceneScript.MyGamevars.Save.playerSelected];
    }
}
