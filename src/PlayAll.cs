/*
 * On click, it enables Stop, swaps itself for Pause, and asks AddWordsVars to build the play-all
 * list and start a word; each word that finishes in PlayOneWord calls FindNextWordToPlay again.
 */
using UnityEngine;
using UnityEngine.UI;
using AddWords;

public class PlayAll : MonoBehaviour
{
    public GameObject WordsContainer;
    public Button StopAllBtn;
    public Button PauseAllBtn;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(PlayAllClick);
    }

    void PlayAllClick()
    {
        StopAllBtn.interactable = true;
        PauseAllBtn.gameObject.SetActive(true);
        gameObject.SetActive(false);
        AddWordsVars.SetPlayAllList();
        AddWordsVars.FindNextWordToPlay();
    }
}
