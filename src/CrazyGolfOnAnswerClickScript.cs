/*
 * Applies a clicked answer button: resets the game scene, colors this label orange, splits the
 * label into the answer slots and stores the whole label as the given answer.
 */
using DentedPixel;
using UnityEngine;
using UnityEngine.UI;

public class CrazyGolfOnAnswerClickScript : MonoBehaviour
{
	CrazyGolfGameSceneScript gameSceneScript;
	public GameObject checkAnswer;
    // Start is called before the first frame update
    private void Start()
	{
		gameSceneScript = FindObjectOfType<CrazyGolfGameSceneScript>();
		gameObject.GetComponent<Button>().onClick.AddListener(OnBtnClick);
	}

    private void OnBtnClick()
	{

        checkAnswer.GetComponent<Button>().interactable = true;

        gameSceneScript.ResetAllToInitialState();

		gameObject.GetComponentInChildren<Text>().color = new Color32(255, 100, 0, 255);

		for (int i = 0; i < gameSceneScript.AnswersTextList.Count; i++)
		{
			// Splitting on " ... " turns "red ... blue" into "red" and "blue"; the label needs at
			// least as many parts as AnswersTextList has entries, or indexing throws.
			gameSceneScript.AnswersTextList[i].GetComponentInChildren<Text>().text = gameObject.GetComponentInChildren<Text>().text.Split(new string[]{" ... "}, System.StringSplitOptions.None)[i];
		}

		gameSceneScript.StoreGivenAnswers(gameObject.GetComponentInChildren<Text>().text);
	}



}
