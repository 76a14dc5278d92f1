/*
 * Holds the UI of one spelling-trap page and focuses its first empty blank. The search for that
 * blank waits until the current frame has ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpellingTrapsContainer : MonoBehaviour
{
    public Button playBtn;
    public Text Word;
    public Text WordGreek;
    public List<Text> answersList = new List<Text>();
    public Image correct;
    public Image wrong;
    public Button checkBtn;
    public Button tryAgainBtn;

    public void ActivateFirstBlankInputField()
    {
        StartCoroutine(Activate());
    }

    IEnumerator Activate()
    {
        yield return new WaitForEndOfFrame();
        int i;
        for (i = 0; i < answersList.Count; i++)
        {
            if (answersList[i].GetComponent<InputField>().text =="")
            {
                answersList[i].GetComponent<InputField>().Select();
                break;
            }
        }
        // Reaching the end of a non-empty list means every blank is filled, so no blank is
        // selected.
        if (i == answersList.Count && i!=0)
        {
            Debug.Log("kanena");
        }
    }
}
