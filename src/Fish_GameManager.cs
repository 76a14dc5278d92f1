using UnityEngine;

/// <summary>
/// Plays the fishing scene around each shot: a catch for a right answer, a miss for a wrong one, and
/// the wait before the next question. The clips' events go on from there: ShowBasketFish checks the
/// answer and RunFishAnim brings the next question in.
/// </summary>
public class Fish_GameManager : MonoBehaviour
{
    public static Fish_GameManager MyPublicFishValues;

    public GameObject Fish_Player;
    public GameObject Fisher_Boat;

    /// <summary>
    /// Fish caught this round, which picks the catch clip, e.g. "FishWin_2" for the third fish. It
    /// starts again at 0 once every answer is right.
    /// </summary>
    public int MyQInt;

    void Awake()
    {
        MyPublicFishValues = this;
    }

    public void RunWinFunction()
    {
        Fisher_Boat.GetComponent<Animator>().Play("Boat_Win");
        Fish_Player.GetComponent<Animator>().Play("FishWin_" + MyQInt.ToString());
        MyQInt++;
    }

    public void RunLoseFunction()
    {
        Fisher_Boat.GetComponent<Animator>().Play("Boat_Lose");
        Fish_Player.GetComponent<Animator>().Play("FishLose");
    }

    /// <summary>
    /// Only starts the clips; the next question comes from their event, after a skip has moved the
    /// queue on.
    /// </summary>
    public void WhateverDoContinueBtn()
    {
        Fisher_Boat.GetComponent<Animator>().Play("Boat_Idle");
        Fish_Player.GetComponent<Animator>().Play("FishWaitingToStart");
    }
}
