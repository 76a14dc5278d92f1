using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each answer button fills the gameplay blanks with its option text and records it as the given
/// answer.
/// </summary>
public class OnAnswerClickScript : MonoBehaviour {

    GamePlayManager gameSceneScript;

    public GameObject checkAnswer;

    // Use this for initialization
    void Start()
    {
        //find the script that controls the selected answer
        gameSceneScript = FindObjectOfType<GamePlayManager>();
        //btn event
        gameObject.GetComponent<Button>().onClick.AddListener(OnBtnClick);
    }


    private void OnBtnClick()
    {
        checkAnswer.GetComponent<Button>().interactable = true;

        gameSceneScript.ResetAllToInitialState();                       // resets the possible already selected button to initial state
        // The orange text highlight marks the selected option. ResetAllToInitialState runs first
        // so only one option shows as selected.
        GetComponentInChildren<Text>().color = new Color32(255,100, 0, 255); // chane the color of the selected button text
        for (int i=0; i < gameSceneScript.AnswersTextList.Count;i++)    // iterates each selected answer and assign the correct answer to it
        {
            // Piece i of the option goes into blank i. The option needs at least as many " ... "
            // pieces as there are blanks.
            gameSceneScript.AnswersTextList[i].GetComponentInChildren<Text>().text = GetComponentInChildren<Text>().text.Split(new[] { " ... " }, System.StringSplitOptions.None)[i];
        }

        gameSceneScript.StoreGivenAnswer(GetComponentInChildren<Text>().text);

    }
    

}
