/*
 * Keeps the chosen player mode: OnEnable restores it from the quiz's save, as mode 1 when saved as
 * 1 and mode 0 otherwise, and ModeSelection shows that mode's image and writes the choice back.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerMode : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other scripts read ModePlayerValue through it.
    /// </summary>
    public static PlayerMode PlayerMode_values;
    public GameObject PlayerSelected;
    public Texture[] ModeImages;
    public Sprite[] ModeImagesPlayer;
    public int ModePlayerValue;

    void OnEnable()
    {
        if (FishGameSceneScript.MyGamevars.Save.playerSelected == 1)
        {            
            PlayerSelected.SetActive(true);
            PlayerSelected.GetComponent<RawImage>().texture = ModeImages[1];
            ModeSelection(1);
        } else
        {
            PlayerSelected.SetActive(true);
            PlayerSelected.GetComponent<RawImage>().texture = ModeImages[0];
            ModeSelection(0);
        }
       

    }

    private void Awake()
    {
        PlayerMode_values = this;
    }
    /// <summary>
    /// k indexes ModeImages, so it must be a valid index into that array.
    /// </summary>
    public void ModeSelection(int k)
    {
        ModePlayerValue = k;
        PlayerSelected.SetActive(true);
        PlayerSelected.GetComponent<RawImage>().texture = ModeImages[k];
        FishGameSceneScript.MyGamevars.Save.playerSelected = ModePlayerValue;
    }

}
