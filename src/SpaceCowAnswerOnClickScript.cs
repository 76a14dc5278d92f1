/*
 * Makes an answer button select its answer. It unlocks the check button, resets the scene and
 * colours its own text orange. It then fills each answer slot with one part of that text and
 * stores the text as the given answer.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpaceCowAnswerOnClickScript : MonoBehaviour
{


    SpaceCowGameSceneScript gameSceneScript;

    public GameObject checkAnswer;

    // Use this for initialization
    void Start()
    {


        gameSceneScript = FindObjectOfType<SpaceCowGameSceneScript>();
        gameObject.GetComponent<Button>().onClick.AddListener(OnBtnClick);


    }
	
	

    void OnBtnClick()
    {
        checkAnswer.GetComponent<Button>().interactable = true;
        gameSceneScript.ResetAllToInitialState();
        this.GetComponentInChildren<Text>().color = new Color32(255, 100, 0, 255);
        for (int i = 0; i < gameSceneScript.AnswersTextList.Count; i++)
        {
            // The text holds one part per slot, separated by " ... "; "red ... big" puts "red" in
            // slot 0 and "big" in slot 1, so the text needs at least as many parts as there are
            // slots.
            gameSceneScript.AnswersTextList[i].GetComponentInChildren<Text>().text = (this.GetComponentInChildren<Text>().text.Split(new string[] { " ... " }, System.StringSplitOptions.None))[i];
        }
        gameSceneScript.StoreGivenAnswers(this.GetComponentInChildren<Text>().text);
    }
}
