/*
 * When the intro video reaches its end, stops it, hides the intro canvas, and shows the start
 * canvas and the home panel.
 */
using UnityEngine;
using UMP;
using UnityEngine.Events;

public class IntroManager : MonoBehaviour
{
    private MainManager mainManager;
    void Start()
    {
        mainManager = GetComponentInParent<MainManager>();
        mainManager.CanvasIntro.GetComponentInChildren<UniversalMediaPlayer>().AddEndReachedEvent(OnIntroEnd);
    }
    private void OnIntroEnd()
    {
        mainManager.CanvasIntro.GetComponentInChildren<UniversalMediaPlayer>().Stop();
        mainManager.CanvasIntro.SetActive(false);
        mainManager.CanvasStart.SetActive(true);
        mainManager.homePanel.SetActive(true);
    }
}
