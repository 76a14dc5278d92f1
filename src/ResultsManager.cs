using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using lib;

/// <summary>
/// Builds the results panel, checks the questions answered from it, and handles retry or restart.
/// </summary>
public class ResultsManager : MonoBehaviour
{
    public Button restartBtn;                                                   // Restart Button
    public Button checkAllBtn;
    public Text finalScoreText;
    public Scrollbar Scrollbar;
    public GameObject finalPanelQuestionContainer;
    List<GameObject> finalPanelQuestionContainerList = new List<GameObject>();
    private GameObject newFinalPanelQuestionContainer;
    private Text finalPanelText;
    private Text placeAnswer;
    float maxFinalPanelLineWidth;
    private Text newFinalPanelText;

    // communication
    NextActivityEvent nextActivityEvent = new NextActivityEvent();

    MainManager mainManager;

    // Use this for initialization
    void Start()
    {
        finalPanelText = finalPanelQuestionContainer.GetComponent<QuestionContainer>().questionText;        // retrieves the text
        maxFinalPanelLineWidth = finalPanelText.rectTransform.rect.width;                                             // get max text line width
        checkAllBtn.onClick.AddListener(CheckAllBtnClick);
        restartBtn.onClick.AddListener(RestartClick);

        mainManager = GetComponentInParent<MainManager>();
       
    }


    void CheckAllBtnClick()
    {
        // Marking the activity as checked also turns on the move to the next activity through the
        // event.
        mainManager.activityData.isChecked = true;          // check the activity
        nextActivityEvent.isEnabled = true;                 // enable next activity
        EventManager.Instance.Dispatch(nextActivityEvent);
        checkAllBtn.interactable = false;

        for (int i = 0; i < finalPanelQuestionContainerList.Count; i++)
        {
            // questions that have not been answered yet are checked with the value selected in their dropdown
            if (mainManager.givenAnswersArray[i] == "") 
            {
                mainManager.givenAnswersArray[i] = finalPanelQuestionContainerList[i].GetComponent<QuestionContainer>().dropdown.captionText.text;

                //if answer is correct
                if (finalPanelQuestionContainerList[i].GetComponent<QuestionContainer>().dropdown.captionText.text == mainManager.answersArray[i].Split('#')[0])
                {
                    finalPanelQuestionContainerList[i].GetComponent<QuestionContainer>().correctSign.SetActive(true);                           // show the green check
                    mainManager.activityData.score++;                                                                                           // update the score
                    UpdateScore();
                }
                //if the answer is wrong
                else
                {
                    finalPanelQuestionContainerList[i].GetComponent<QuestionContainer>().wrongSign.gameObject.SetActive(true);                  // show the red X
                    for (int k = 0; k < finalPanelQuestionContainerList[i].GetComponent<QuestionContainer>().questionText.transform.childCount; k++)  // write the right answers in the gaps
                    {
                        finalPanelQuestionContainerList[i].GetComponent<QuestionContainer>().questionText.transform.GetChild(k).GetComponent<Text>().text = mainManager.answersArray[i].Split('#')[0].Split(new[] { " ... " }, System.StringSplitOptions.None)[k];
                    }
                }

                finalPanelQuestionContainerList[i].GetComponent<QuestionContainer>().dropdown.interactable = false;
            }
        }

        // check if all questions are correct
        if (mainManager.activityData.score == mainManager.activityData.totalScore)
        {
            mainManager.activityData.isCompleted = true;
        }
    }


    public IEnumerator BuildFinalPanel()
    {
        // Waits one frame before using UI sizes, so the layout has been computed.
        yield return new WaitForEndOfFrame();
        UpdateScore();
        checkAllBtn.interactable = false;
        mainManager.CanvasResults.SetActive(true);

        // A hidden copy of the text is used only to measure word widths. It is destroyed at the
        // end.
        Text countWidthText = Instantiate(finalPanelText, finalPanelQuestionContainer.transform.parent);
        countWidthText.gameObject.SetActive(false);


        for (int i = 0; i < mainManager.totalQuestions; i++)
        {
            float xValue = 0f;                                                                      // will be used to change the lines when it needs to
            newFinalPanelQuestionContainer = Instantiate(finalPanelQuestionContainer, finalPanelQuestionContainer.transform.parent);                     // create a new question number + name + space for the sentence tilte
            // Setting the sibling index keeps the rows in question order above the template.
            newFinalPanelQuestionContainer.transform.SetSiblingIndex(i);
            newFinalPanelQuestionContainer.SetActive(true);
            newFinalPanelQuestionContainer.name = "Question" + (i + 1);
            newFinalPanelQuestionContainer.GetComponent<QuestionContainer>().number.text = (i + 1) + ".";       // display the question number
            finalPanelQuestionContainerList.Add(newFinalPanelQuestionContainer);

            newFinalPanelText = newFinalPanelQuestionContainer.GetComponent<QuestionContainer>().questionText;

            int k = 0;                                                                              // startign value of the answer->_ , used to get an index when there are multiple answers
            for (int x = 0; x < mainManager.wordArray[i].Length; x++)                               // iterate each of the words
            {
                countWidthText.text = mainManager.wordArray[i][x];

                // xValue tracks the horizontal pen position. A newline word, or a word that would
                // pass the line width, starts a new line at zero.
                if (mainManager.wordArray[i][x].Contains("\n") || xValue + countWidthText.preferredWidth > maxFinalPanelLineWidth)            // if the word starts a new line
                {
                    xValue = 0;                                                                     // if there is a line so special x starts on 0
                }
                newFinalPanelText.text += mainManager.wordArray[i][x] + " ";

                if (mainManager.wordArray[i][x].Contains("_"))                                                          // if word is an answer placeholder
                {
                    placeAnswer = Instantiate(finalPanelText, newFinalPanelText.transform);
                    placeAnswer.name = "Answer" + (i + 1) + "_" + (k + 1);
                    placeAnswer.alignment = TextAnchor.LowerCenter;
                    placeAnswer.horizontalOverflow = HorizontalWrapMode.Overflow;
                    placeAnswer.rectTransform.anchorMax = new Vector2(0, 1);                    // anchors on the top left of the line where the original
                    placeAnswer.rectTransform.anchorMin = new Vector2(0, 1);                    // the text starts make x = xValue cause the original text is alredy correctly positioned

                    // Trailing punctuation is dropped so the gap label covers only the
                    // underscores.
                    if (mainManager.wordArray[i][x][mainManager.wordArray[i][x].Length - 1] != '_')    // removes the punctuation of the word
                                                                                                    // should also work when there is no punctuation
                    {
                        placeAnswer.text = mainManager.wordArray[i][x].Remove(mainManager.wordArray[i][x].Length - 1);
                    }
                    else
                    {
                        placeAnswer.text = mainManager.wordArray[i][x];
                    }
                    // The gap is placed at the current pen x on the line just appended: its height
                    // minus the whole text height gives a negative y from the top anchor.
                    placeAnswer.transform.localPosition = new Vector3(xValue, placeAnswer.preferredHeight - newFinalPanelText.preferredHeight, 0);        // make the anwer be in the right position
                    placeAnswer.rectTransform.sizeDelta = new Vector2(placeAnswer.preferredWidth, placeAnswer.preferredHeight);       // change the size of it to the size of the placeholder
                    // For answered questions the correct answer is shown in the gaps. Unanswered
                    // ones stay blank until checked.
                    if (mainManager.givenAnswersArray[i] != "")                                // adds a text if answer was given
                    {
                        // set the value of the right answer in the blank gaps
                        placeAnswer.text = mainManager.answersArray[i].Split('#')[0].Split(new[] { " ... " }, System.StringSplitOptions.None)[k];
                    }
                    else
                    {
                        // leave the blank gaps empty
                        placeAnswer.text = "";
                    }

                    k++;
                }
                countWidthText.text = mainManager.wordArray[i][x] + " ";
                xValue += countWidthText.preferredWidth;                                            // add the width of the current word
            }

            List<string> options = new List<string>(mainManager.splitAnswersArray[i]);
            newFinalPanelQuestionContainer.GetComponent<QuestionContainer>().dropdown.AddOptions(options);                              // adds the options of the answers

            if (mainManager.givenAnswersArray[i] != "")                       // check if the question has been answered and mark it green if right and red if wrong
            {
                if (mainManager.givenAnswersArray[i] == mainManager.answersArray[i].Split('#')[0])
                {
                    newFinalPanelQuestionContainer.GetComponent<QuestionContainer>().correctSign.SetActive(true);
                }
                else
                {
                    newFinalPanelQuestionContainer.GetComponent<QuestionContainer>().wrongSign.gameObject.SetActive(true);
                }
                newFinalPanelQuestionContainer.GetComponent<QuestionContainer>().dropdown.interactable = false;
            }
            else
            {
                // The check button is enabled if even one question is unanswered.
                checkAllBtn.interactable = true;
            }
        }
        
       // Caption text is written after a frame, once the new dropdowns have refreshed their
       // default captions, so it is not overwritten.
       yield return new WaitForEndOfFrame();
       Scrollbar.value = 1;                                                                        // reset scrollbar at the top
       for (int i = 0; i < finalPanelQuestionContainerList.Count; i++)
        {
            if (mainManager.givenAnswersArray[i] != "")
            {
                finalPanelQuestionContainerList[i].GetComponent<QuestionContainer>().dropdown.captionText.text = mainManager.givenAnswersArray[i];
            }
            else                                                                                // if question has not been answered write the blank symbol instead
            {
                finalPanelQuestionContainerList[i].GetComponent<QuestionContainer>().dropdown.ChooseNone();
                finalPanelQuestionContainerList[i].GetComponent<QuestionContainer>().dropdown.captionText.text = "...";
            }
        }

        Destroy(countWidthText.gameObject);                                                         // destroy the width counting text when finished
    }


    private void RestartClick()
    {
        foreach (GameObject container in finalPanelQuestionContainerList)                      // delete every single dropdown
        {
            Destroy(container.gameObject);
        }
        finalPanelQuestionContainerList.Clear();

        mainManager.CanvasResults.SetActive(false);

        // A disabled check button means this attempt was graded, so the attempt is counted.
        if (!checkAllBtn.interactable)
        {
            mainManager.activityData.attempts++;
        }

        if (mainManager.activityData.score != mainManager.totalQuestions)                  // if score is different than max score then try again
        {
            FindWrongAnswers();
            // The wrong-answer list is assigned by reference, not copied, so MainManager and this
            // screen now share it.
            mainManager.notAnsweredQuestionsList = mainManager.wrongAnswersGiven;           // make them be the only ones to be asked again
        }
        else                                                                                // if all questions are right restart the game
        {
            mainManager.activityData.isChecked = false;
            nextActivityEvent.isEnabled = false;
            EventManager.Instance.Dispatch(nextActivityEvent);
            mainManager.activityData.isCompleted = false;
            mainManager.Save.gamePlayState = false;
            mainManager.Save.notAnsweredQuestionsList = null;
            mainManager.activityData.score = 0;
            // Save.notAnsweredQuestionsList is cleared before Initialize refills the question list
            // for a fresh game.
            mainManager.Initialize();

            mainManager.checkGameState();                                   // the the game state

            foreach (GameObject player in mainManager.GamePlayPlayers)      // diaable the game players
            {
                player.SetActive(false);
            }
        }

        // Options are reshuffled on both retry and restart, so the button order changes each
        // round.
        mainManager.RandomizeAnswersArray();                                // to get new questions filled in the blanks
        FindObjectOfType<GamePlayManager>().FadeInPanels();
    }

    private void FindWrongAnswers()
    {
        for (int i = 0; i < mainManager.totalQuestions; i++)
        {
            // A blank answer never equals the correct one, so unanswered questions are also queued
            // for retry.
            if (mainManager.givenAnswersArray[i] != mainManager.answersArray[i].Split('#')[0])   // looks for the answer that is wrong (it could be blank)
            {
                mainManager.givenAnswersArray[i] = "";                      // makes the corresponding answer go back to not answered
                mainManager.wrongAnswersGiven.Add(i);                   // only adds the wrong ones to the list
            }
        }
    }

    private void UpdateScore()
    {
        finalScoreText.text = mainManager.activityData.score.ToString() + " / " + mainManager.totalQuestions.ToString();

        if (mainManager.activityData.score == mainManager.totalQuestions)                                      // if all questions are right the game can be restarted
        {
            restartBtn.GetComponentInChildren<Text>().text = "RESTART";
            return;
        }
        restartBtn.GetComponentInChildren<Text>().text = "TRY AGAIN";
    }
}
