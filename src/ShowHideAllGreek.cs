/*
 * Applies the same all-or-nothing toggle to the Greek text of the active list's words: one visible
 * Greek word makes the click hide them all, and none visible makes it show them all.
 */
using UnityEngine;
using UnityEngine.UI;
using AddWords;

public class ShowHideAllGreek : MonoBehaviour
{
    float alpha = 255f;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ShowHideAllGreekClick);
    }

    void ShowHideAllGreekClick()
    {
        // Alpha is reset on every click, so the result depends only on the current alphas and not
        // on the previous click.
        alpha = 255f;
        foreach (GameObject taskObj in AddWordsVars.CurrentActiveList)
        {
            if (taskObj.GetComponent<WordContainer>() != null)
            {
                if (taskObj.GetComponent<WordContainer>().wordGreek.GetComponent<Text>().color.a > 0)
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
                Color temp = taskObj.GetComponent<WordContainer>().wordGreek.GetComponent<Text>().color;
                temp.a = alpha;
                taskObj.GetComponent<WordContainer>().wordGreek.GetComponent<Text>().color = temp;
            }
        }
    }
}
