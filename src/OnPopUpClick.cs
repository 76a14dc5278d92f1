using UnityEngine;
using UnityEngine.UI;
using static PlayOneWord;

public class OnPopUpClick : MonoBehaviour
{
    public GameObject popUpPanel;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ClosePopUp);
    }

    private void ClosePopUp()
    {
        // Closing the popup also stops whichever word is playing and clears its highlight.
        popUpPanel.SetActive(false);
        PlayOneWordVars.ResetPreviousPlayingAudio();
    }
}
