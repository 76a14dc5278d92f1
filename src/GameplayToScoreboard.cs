/*
 * Closes the doors through their animator and, in a separate call, hides the gameplay canvas and
 * shows the scoreboard.
 */
using UnityEngine;

public class GameplayToScoreboard : MonoBehaviour {

    public GameObject Canvas_GamePlay;
    public GameObject Canvas_Scoreboard;

    public Animator DoorManager;

    public void CloseDoors()
    {
        DoorManager.Play("door_close");
    }

    public void GoTotResults()
    {
        Canvas_GamePlay.SetActive(false);
        Canvas_Scoreboard.SetActive(true);
    }
}
