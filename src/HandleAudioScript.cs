/*
 * Drives audio from play, pause and stop buttons and keeps a HighlightDisplayer coroutine in step
 * with it. Play starts the audio and the highlight coroutine from the saved offset, pause saves
 * the position and stops the coroutine, and stop zeroes the offset and clears the highlights. Play
 * and pause swap visibility.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandleAudioScript : MonoBehaviour
{
    [SerializeField] private AudioSource myAudioSource;
    [SerializeField] private Button playButton;
    [SerializeField] private Button pauseButton;
    [SerializeField] private Button stopButton;
    private HighlightDisplayer displayer;

    private float timeElapsedBeforePause;
    
    private Coroutine co;
    // Start is called before the first frame update
    void Start()
    {
        displayer = FindObjectOfType<HighlightDisplayer>();

        playButton.onClick.AddListener(OnPlayClick);
        pauseButton.onClick.AddListener(OnPauseClick);
        stopButton.onClick.AddListener(OnStopClick);
        // Stop is enabled only by DeactivatePlay, which runs after a coroutine has been started.
        stopButton.interactable = false;
    }
    
    private void OnPlayClick()
    {
        myAudioSource.Play();
        co = StartCoroutine(displayer.HighlightCurrentAudioPlaying(timeElapsedBeforePause));
        DeactivatePlay();
    }

    private void OnPauseClick()
    {
        // Saves the position in seconds, e.g. 12.5, so the next play resumes highlighting from
        // 12.5.
        timeElapsedBeforePause = myAudioSource.time;
        StopCoroutine(co);
        ActivatePlay();
        myAudioSource.Pause();
    }

    private void OnStopClick()
    {
        timeElapsedBeforePause = 0;
        displayer.RemoveColorTags();
        displayer.ResetToFirstFrame();
        StopCoroutine(co);
        myAudioSource.Stop();
        ActivatePlay();
    }

    public void ActivatePlay()
    {
        stopButton.interactable = false;
        
        pauseButton.gameObject.SetActive(false);
        stopButton.gameObject.SetActive(true);
        playButton.gameObject.SetActive(true);
    }

    private void DeactivatePlay()
    {
        stopButton.interactable = true;
        
        pauseButton.gameObject.SetActive(true);
        playButton.gameObject.SetActive(false);
    }
}
