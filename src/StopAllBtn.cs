/*
 * Ends play-all: it stops the current word, clears the play-all list and flag, shows Play All,
 * hides Pause and disables itself. Unlike Pause, it discards the queue.
 */
using UnityEngine;
using UnityEngine.UI;
using static PlayOneWord;
using AddWords;

public class StopAllBtn : MonoBehaviour
{
    public Button PlayAllBtn;
    public Button PauseAllBtn;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(StopAllPlayingSounds);
    }

    public void StopAllPlayingSounds()
    {
        PlayOneWordVars.ResetPreviousPlayingAudio();
        AddWordsVars.EmptyPlayAllList();
        AddWordsVars.playAllClicked = false;
        PlayAllBtn.gameObject.SetActive(true);
        PauseAllBtn.gameObject.SetActive(false);
        GetComponent<Button>().interactable = false;
    }
}
