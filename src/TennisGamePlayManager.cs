/*
 * Stages the tennis shot after an answer by switching between child virtual cameras and driving
 * the selected player's Animator. A win plays the numbered win shot and briefly points camera 2 at
 * that player's ball in near-frozen time. It then restores the camera's saved pose, waits out the
 * rest of the shot, calls Check and plays Win on camera 3. A loss plays the lose shot to its end
 * before Check and Lose_1 on camera 3. FadeOutPanels returns the player to Idle and switches to
 * camera 1.
 */
using Cinemachine;
using LanveRio.EduGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TennisGamePlayManager : GamePlayManager
{
    public GameObject CameraContainer;
    public GameObject[] CamerasChild;

    public GameObject[] TennisBall;
    public GameObject[] PlayerHeads;
    public Vector3 Vcam3Position;
    public Vector3 Vcam3Rotation;

    public AudioSource audioSource;

    void Start()
    {
        // Saves camera 2's starting local position and world rotation so the win sequence can
        // restore them after LookAt has turned the camera.
        Vcam3Position = CamerasChild[2].transform.localPosition;
        Vcam3Rotation = CamerasChild[2].transform.rotation.eulerAngles;
    }

    /// <summary>
    /// This method is a IEnumerator and WinCoroutine gets inherited and overrided and we can set whatever behavior we want to have.
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator WinCoroutine()
    {
        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().StopPlayback();
        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().Play("Shot_A_Win_" + CurrentPlayingAnimationNumber.ToString());
        CameraManagement(2);
        yield return new WaitForSeconds(3.33f);
        CamerasChild[2].GetComponent<CinemachineVirtualCamera>().LookAt = TennisBall[mainManager.Save.playerSelected].transform;


        // WaitForSeconds counts scaled time, so 0.025 seconds at a scale of 0.02 lasts about 1.25
        // real seconds.
        Time.timeScale = 0.02f;
        yield return new WaitForSeconds(0.025f);
        CamerasChild[2].GetComponent<CinemachineVirtualCamera>().LookAt = null;
        CamerasChild[2].transform.localPosition = Vcam3Position;
        CamerasChild[2].transform.rotation = Quaternion.Euler(Vcam3Rotation);
        Time.timeScale = 1f;
        // Waiting one frame lets the Animator switch to the new shot state before its length is
        // read. The wait is that length less 4 seconds, so a 6-second state waits 2 more, and a
        // length under 4 seconds adds no extra wait.
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length - 4f);
        Check();
        CameraManagement(3);
        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().Play("Win");
        yield return new WaitForSeconds(2f);
        continueButton.GetComponent<Animator>().Play("ContinueCome");

    }

    /// <summary>
    /// This method is a IEnumerator and LoseCoroutine gets inherited and overrided and we can set whatever behavior we want to have.
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator LoseCoroutine()
    {
        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().StopPlayback();
        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().Play("Shot_A_Lose_" + CurrentPlayingAnimationNumber.ToString());
        CameraManagement(2);
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
            Check();
        CameraManagement(3);
        mainManager.GamePlayPlayers[FindObjectOfType<MainManager>().Save.playerSelected].GetComponent<Animator>().Play("Lose_1");
        yield return new WaitForSeconds(2.1f);
        continueButton.GetComponent<Animator>().Play("ContinueCome");

    }

    protected override IEnumerator FadeOutPanels()
    {

        StartCoroutine(base.FadeOutPanels());
        yield return new WaitForSeconds(1f);
        Time.timeScale = 1;
        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().Play("Idle");
        CameraManagement(1);

    }

    /// <summary>
    /// Activates only the camera at index k and deactivates all the others, so k = 2 leaves element
    /// 2 on. A k outside the array turns every camera off.
    /// </summary>
    private void CameraManagement(int k)
    {
    

        for (int i = 0; i < CamerasChild.Length; i++)
        {
            if (i == k)
            {
                CamerasChild[i].SetActive(true);
            }
            else
                CamerasChild[i].SetActive(false);
        }
    }
}
