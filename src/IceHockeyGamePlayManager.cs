/*
 * Stages the ice hockey shot that follows an answer by overriding the shared GamePlayManager's
 * win, lose and fade-out coroutines. Both outcomes run the same camera chain: a play-mode camera
 * follows the selected player through the shot animation, then a slowed shot camera and a slower
 * goal camera take over. Time then returns to normal speed, Check runs, and the win or lose camera
 * shows the matching animation before the continue button comes in. FadeOutPanels restores normal
 * time, idles the player and leaves only the idle camera active.
 */
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using LanveRio.EduGames;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;



    public class IceHockeyGamePlayManager : GamePlayManager
    {
        /// <summary>
        /// These camera targets are indexed by the saved playerSelected value, just like
        /// GamePlayPlayers, so both arrays need the same order and length.
        /// </summary>
        public Transform[] PlayerTargets;

        public GameObject PlayModeVirtualCamera;
        public GameObject IdleVirtualCamera;
        public GameObject WinVirtualCamera;
        public GameObject LoseVirtualCamera;
        public GameObject ShotVirtualCamera;
        public GameObject GoalVirtualCamera;
        public GameObject IntroVirtualCamera;

    protected override IEnumerator WinCoroutine()
    {
        IdleVirtualCamera.SetActive(false);
        PlayModeVirtualCamera.SetActive(true);

        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().StopPlayback();

        // The state name is built from the animation number, so number 2 plays Shot_A_Win_2. The
        // Animator must therefore contain a state for every number used.
        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().Play("Shot_A_Win_" + CurrentPlayingAnimationNumber.ToString());
        PlayModeVirtualCamera.GetComponent<CinemachineVirtualCamera>().Follow = PlayerTargets[mainManager.Save.playerSelected];
        yield return new WaitForSeconds(4.5f);

        // WaitForSeconds counts scaled time. At a scale of 0.25 the next half-second wait lasts 2
        // real seconds, and the later 0.25-second wait at a scale of 0.125 also lasts 2 real
        // seconds.
        Time.timeScale = 0.25f;
        PlayModeVirtualCamera.SetActive(false);
        ShotVirtualCamera.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        Time.timeScale = 0.125f;
        ShotVirtualCamera.SetActive(false);
        GoalVirtualCamera.SetActive(true);
        GoalVirtualCamera.GetComponent<CinemachineVirtualCamera>().Follow = PlayerTargets[mainManager.Save.playerSelected];

        yield return new WaitForSeconds(0.25f);
        Time.timeScale = 1;
        yield return new WaitForSeconds(0.75f);
        Check();
        GoalVirtualCamera.SetActive(false);
        WinVirtualCamera.SetActive(true);
        WinVirtualCamera.GetComponent<CinemachineVirtualCamera>().LookAt = PlayerTargets[mainManager.Save.playerSelected];
        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().Play("Win");
        yield return new WaitForSeconds(2.2f);
        continueButton.GetComponent<Animator>().Play("ContinueCome");

    }

    protected override IEnumerator LoseCoroutine()
    {
        IdleVirtualCamera.SetActive(false);
        PlayModeVirtualCamera.SetActive(true);


        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().StopPlayback();

        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().Play("Shot_A_Lose_" + CurrentPlayingAnimationNumber.ToString());
        PlayModeVirtualCamera.GetComponent<CinemachineVirtualCamera>().Follow = PlayerTargets[mainManager.Save.playerSelected];
        yield return new WaitForSeconds(4.5f);


        Time.timeScale = 0.25f;
        PlayModeVirtualCamera.SetActive(false);
        ShotVirtualCamera.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 0.125f;
        ShotVirtualCamera.SetActive(false);
        GoalVirtualCamera.SetActive(true);
        GoalVirtualCamera.GetComponent<CinemachineVirtualCamera>().Follow = PlayerTargets[mainManager.Save.playerSelected];


        yield return new WaitForSeconds(0.25f);
        Time.timeScale = 1;

        yield return new WaitForSeconds(0.75f);
        Check();
        LoseVirtualCamera.GetComponent<CinemachineVirtualCamera>().LookAt = PlayerTargets[mainManager.Save.playerSelected];
        GoalVirtualCamera.SetActive(false);
        LoseVirtualCamera.SetActive(true);

        // Starts the Lose state on layer 0 at 30 percent of the way through its length.
        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().Play("Lose", 0, 0.3f);
        yield return new WaitForSeconds(4f);
        continueButton.GetComponent<Animator>().Play("ContinueCome");

    }

    protected override IEnumerator FadeOutPanels()
    {

        // The base fade-out runs as its own coroutine alongside this one, so the camera reset
        // below happens one second later without waiting for the base fade-out to finish.
        StartCoroutine(base.FadeOutPanels());
        Time.timeScale = 1;
        yield return new WaitForSeconds(1f);
        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().Play("Idle");
        IdleVirtualCamera.SetActive(true);
        PlayModeVirtualCamera.SetActive(false);
        GoalVirtualCamera.SetActive(false);
        ShotVirtualCamera.SetActive(false);
        WinVirtualCamera.SetActive(false);
        LoseVirtualCamera.SetActive(false);
    }



}
