/*
 * Pauses play-all by stopping the current word's audio and highlight, then swaps itself for Play
 * All; the play-all list and flag are left untouched.
 */
using UnityEngine;
using UnityEngine.UI;
using static PlayOneWord;
using AddWords;

public class PauseAllBtn : MonoBehaviour
{
    public Button PlayAllBtn;
    public Button StopAllBtn;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(PauseAllPlayingSounds);
    }

    public void PauseAllPlayingSounds()
    {
        PlayOneWordVars.ResetPreviousPlayingAudio();
        PlayAllBtn.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
}
