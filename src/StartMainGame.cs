/*
 * Provides public steps for moving from player choice to gameplay: closing the door animation,
 * swapping player content for the gameplay canvas, and enabling all ships while hiding the choice
 * canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartMainGame: MonoBehaviour {
    public GameObject Canvas_PlayerChoice;
    public GameObject Canvas_GamePlay;
    public Animator DoorManager;
    public GameObject PlayerContent;

    public void CloseDoors() {
        DoorManager.Play("door_close");
    }
    public void StartMainGameFunction() {
        PlayerContent.SetActive(false);
        Canvas_GamePlay.SetActive(true);
    }

    public void Canvas_PlayerChoiceDisable() {
        EnableDisableCheck.MyVars.EnableAllSpaceShips();

        Canvas_PlayerChoice.SetActive(false);
        PlayerContent.SetActive(true);
    }
}
