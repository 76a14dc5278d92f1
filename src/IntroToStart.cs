/*
 * Switches between the intro, player-choice and gameplay canvases. Each method changes one canvas,
 * so hiding one canvas and showing the next take separate calls.
 */
using UnityEngine;

public class IntroToStart : MonoBehaviour {

    public GameObject Canvas_Intro;
    public GameObject Canvas_PlayerChoice;
    public GameObject Canvas_GamePlay;


    public void EndIntro()
    {
        Canvas_Intro.SetActive(false);
    }

    public void ShowPlayerChoice()
    {
        Canvas_PlayerChoice.SetActive(true);
    }

    public void EndPlayerChoice()
    {
        Canvas_PlayerChoice.SetActive(false);
    }

    public void ShowMainGame()
    {
        Canvas_GamePlay.SetActive(true);
    }
}
