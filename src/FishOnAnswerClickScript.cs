/*
 * Makes an answer button preview its option: a click enables the checkAnswer button, resets every
 * option's color, tints this one orange and writes each " ... " part of its text into the matching
 * blank overlay, so "cat ... dog" fills blanks 1 and 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class FishOnAnswerClickScript : MonoBehaviour
{
    private FishGameSceneScript gameSceneScript;

    public GameObject checkAnswer;

    private void Start()
    {
        gameSceneScript = FindObjectOfType<FishGameSceneScript>();

        gameObject.GetComponent<Button>().onClick.AddListener(OnBtnClick);
    }

    private void OnBtnClick()
    {
        checkAnswer.GetComponent<Button>().interactable = true;
        gameSceneScript.ResetAllToInitialState();

        GetComponentInChildren<Text>().color = new Color32(255, 100, 0, 255);

        for (int i = 0; i < gameSceneScript.AnswersTextList.Count; i++)
        {
            gameSceneScript.AnswersTextList[i].GetComponentInChildren<Text>().text = GetComponentInChildren<Text>().text.Split(new string[] { " ... " }, System.StringSplitOptions.None)[i];
        }

        // The choice is only held here; ShotClick commits it.
        gameSceneScript.StoreGivenAnswers(GetComponentInChildren<Text>().text);
    }
}
