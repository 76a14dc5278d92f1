/*
 * Controls the ship-choice panel. It replays the saved player's idle clip when re-enabled, unlocks
 * the start button and the other player's button, and activates every child ship.
 * PlayerChoiceManager reaches it through the static MyVars.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnableDisableCheck : MonoBehaviour
{
    public Button startBtn;

    public static EnableDisableCheck MyVars;

    /// <summary>
    /// Indexed by the saved playerSelected, so only 0 and 1 are valid.
    /// </summary>
    public string[] IdleAnimations = { "spacecraft_idl_boy", "spacecraft_idl_girl" };
    private bool firstEnter = true;

    void Awake()
    {
        MyVars = this;
    }

    void OnEnable()
    {
        // The first enable is skipped, because PlayerChoiceManager.Start plays the idle clip for
        // the first showing.
        if (firstEnter == false)
        {
            gameObject.GetComponent<Animator>().Play(IdleAnimations[SpaceCowGameSceneScript.MyGamevars.Save.playerSelected]);
        }
        else
        {
            firstEnter = false;
        }
    }

    public void CloseBoy()
    {
        PlayerChoiceManager.MyVars.StartBtn.GetComponent<Button>().interactable = true;
        PlayerChoiceManager.MyVars.BoyGirlBtns[1].GetComponent<Button>().interactable = true;
    }

    public void CloseGirl()
    {
        PlayerChoiceManager.MyVars.StartBtn.GetComponent<Button>().interactable = true;
        PlayerChoiceManager.MyVars.BoyGirlBtns[0].GetComponent<Button>().interactable = true;
    }

    public void EnableAllSpaceShips()
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).gameObject.SetActive(true);
        }
        startBtn.interactable = true;
    }
}
