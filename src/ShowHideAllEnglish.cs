/*
 * Toggles all English words in the current active list together: if any of them is visible, all
 * are hidden, otherwise all are shown. Entries without a WordContainer are skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using AddWords;

public class ShowHideAllEnglish : MonoBehaviour
{
    public GameObject WordsContainer;
    float alpha = 255f;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ShowHideAllEnglishClick);
    }

    void ShowHideAllEnglishClick()
    {
        // For example, with three words of which one is visible, alpha becomes 0 and all hide; on
        // the next click none is visible, alpha stays 255 and all show.
        alpha = 255f;
        foreach (GameObject taskObj in AddWordsVars.CurrentActiveList)
        {
            if (taskObj.GetComponent<WordContainer>() != null)
            {
                if (taskObj.GetComponent<WordContainer>().wordEnglish.GetComponent<Text>().color.a > 0)
                {
                    alpha = 0;
                    break;
                }
            }
        }

        foreach (GameObject taskObj in AddWordsVars.CurrentActiveList)
        {
            if (taskObj.GetComponent<WordContainer>() != null)
            {
                Color temp = taskObj.GetComponent<WordContainer>().wordEnglish.GetComponent<Text>().color;
                temp.a = alpha;
                taskObj.GetComponent<WordContainer>().wordEnglish.GetComponent<Text>().color = temp;
            }
        }
    }
}
