/*
 * Runs the player-choice screen. At Start it locks both BoyGirlBtns and the start button and plays
 * the idle clip for the saved player. Through EnableDisableCheck it then unlocks the start button
 * and the other player's button. A choice locks the buttons again, plays the selection clip and
 * saves the index, leaving the unlocking to a later call.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerChoiceManager : MonoBehaviour
{

    public static PlayerChoiceManager MyVars;
    public Animator PlayerAnimator;
    public int current;
    public GameObject[] BoyGirlBtns;
    public GameObject StartBtn;

    /// <summary>
    /// Indexed by k, so PlayerChoiceFunction accepts only 0 or 1.
    /// </summary>
    private string[] MySelectPlayerAnims = { "spacecraft_choice_boy", "spacecraft_choice_girl" };

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < 2; i++)
        {
            BoyGirlBtns[i].GetComponent<Button>().interactable = false;
            StartBtn.GetComponent<Button>().interactable = false;
        }
        // A saved 1 shows the girl idle clip and unlocks button 0; any other value is treated as 0
        // and unlocks button 1.
        if (SpaceCowGameSceneScript.MyGamevars.Save.playerSelected == 1)
        {
            EnableDisableCheck.MyVars.GetComponent<Animator>().Play(EnableDisableCheck.MyVars.IdleAnimations[1]);
            EnableDisableCheck.MyVars.CloseGirl();
        }
        else
        {
            EnableDisableCheck.MyVars.GetComponent<Animator>().Play(EnableDisableCheck.MyVars.IdleAnimations[0]);
            EnableDisableCheck.MyVars.CloseBoy();
        }
    }

    public void PlayerChoiceFunction(int k)
    {
        for (int i = 0; i < 2; i++)
        {
            BoyGirlBtns[i].GetComponent<Button>().interactable = false;
            StartBtn.GetComponent<Button>().interactable = false;
        }
        PlayerAnimator.Play(MySelectPlayerAnims[k]);
        current = k;
        SpaceCowGameSceneScript.MyGamevars.Save.playerSelected = current;

    }
    void Awake()
    {
        MyVars = this;
    }
}
