using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles player choice on the start screen and the move into gameplay.
/// </summary>
public class StartManager : MonoBehaviour
{
    public Button startBtn;
    public GameObject Ball;
    public GameObject[] playerSelectionBtns;
    MainManager mainManager;
    public int ModePlayerValue;
    void Start()
    {
        mainManager = GetComponentInParent<MainManager>();
        startBtn.onClick.AddListener(StartBtnClick);
        DeactivateSelectedPlayerBtn();
    }


    void StartBtnClick()
    {
        StartCoroutine(StartBtnClickCoroutine());
    }

    /// <summary>
    /// The one-second wait gives the ball transition time to play before the canvases switch.
    /// </summary>
    private IEnumerator StartBtnClickCoroutine()
    {
        Ball.GetComponent<Animator>().Play("Ball_Transition");

        yield return new WaitForSeconds(1);

        mainManager.CanvasStart.SetActive(false);                                       // disable the first canvas
        mainManager.CanvasGamePlay.SetActive(true);                                     // enable the second canvas transition to gameplay
        GetComponentInParent<MainManager>().GetComponentInChildren<GamePlayManager>().FadeInPanels();       // fade in the panels of the second canvas

        foreach (GameObject player in mainManager.SelectionPlayers)                     // disable the selection players
        {
            player.SetActive(false);
        }

        for (int i = 0; i < mainManager.GamePlayPlayers.Length; i++)                   // iterate the gameplay players
        {
            mainManager.GamePlayPlayers[i].SetActive(i == mainManager.Save.playerSelected);        // activate only the selected player
        }

        mainManager.StartSceneCamera.SetActive(false);
        mainManager.GamePlaySceneCamera.SetActive(true);

        // The gameplay state is saved so that reopening the scene skips the intro and goes
        // straight to the questions.
        mainManager.Save.gamePlayState = true;                                            // allows the correct game state to be enabled the next scene is loaded
        // Only the first start is counted as an attempt. Later attempts are counted on retry in
        // ResultsManager.
        if (mainManager.Save.firstPlay)                                                          // counts the attempt only on the first play
        {
            mainManager.activityData.attempts++;
            mainManager.Save.firstPlay = false;
        }
    }

    /// <summary>
    /// The current player's button is disabled, so the player who is already selected cannot be
    /// picked again.
    /// </summary>
    void DeactivateSelectedPlayerBtn()
    {
        for (int i = 0; i < playerSelectionBtns.Length; i++)
        {
            if(i != mainManager.Save.playerSelected)
                playerSelectionBtns[i].GetComponent<Button>().interactable = true;                     // enable the buttons of the other characters
            else
                playerSelectionBtns[i].GetComponent<Button>().interactable = false;
        }
    }


    /// <summary>
    /// Called with a player index. It updates the visible player and the saved choice, then
    /// refreshes which buttons can be pressed.
    /// </summary>
    public void ModeSelection(int k)
    {
        for (int i = 0; i < mainManager.SelectionPlayers.Length; i++)                   // iterate all the selction players
        {
            if (i == k) mainManager.SelectionPlayers[i].SetActive(true);                // enable on the selected one
            else mainManager.SelectionPlayers[i].SetActive(false);                      // disable all the others and viceversa
            
        }

        ModePlayerValue = k;
        mainManager.Save.playerSelected = k;
        DeactivateSelectedPlayerBtn();
    }
}
