/*
 * Runs a fill-in-the-blank multiple-choice quiz inside a fishing game. Question strings and
 * '#'-separated option strings come from a MultipleChoiceData object; each blank is widened to fit
 * its longest option, and each option list is shuffled for display. Questions are served from a
 * queue of pending indices: picking an option fills overlays over the blanks, ShotClick commits it
 * and plays the fish win or lose animation, and Check scores it and moves the queue on. When the
 * queue empties, a final panel lists every question with a dropdown, so questions still unanswered
 * can be answered and graded there. Answers and the queue are loaded in Awake and written back in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using lib;

public class FishGameSceneScript : MonoBehaviour
{
    Color greenColor = new Color32(21, 122, 0, 255);
    Color redColor = new Color32(192, 0, 0, 255);

    /// <summary>
    /// Set in Awake to the live instance; other scripts reach the save data and activity data
    /// through it.
    /// </summary>
    public static FishGameSceneScript MyGamevars;

    /// <summary>
    /// Overlay Texts placed over the current question's blanks, in blank order; answer clicks write
    /// one " ... " segment into each, and they are destroyed before the next question is laid out.
    /// </summary>
    public List<Text> AnswersTextList = new List<Text>();

    public Text QuestionText;
    [SerializeField] Text Number;
    [SerializeField] public Button[] Answers;

    public GameObject QuestionPanel;
    public GameObject AnswersPanel;

    [SerializeField] Button skipAnswer;
    [SerializeField] Button shotButton;
    [SerializeField] Button continueButton;
    [SerializeField] GameObject ControlPanel;
    [SerializeField] GameObject FinalPanel;
    [SerializeField] GameObject startScene;
    [SerializeField] GameObject gameScene;

    [SerializeField] GameObject gameManager;

    [SerializeField] Button restart;
    [SerializeField] Button goToResults;
    [SerializeField] Button checkFinalPanel;
    float startYPositionOfQuestion;
    float startXPositionOfAnswers;
    float startXPositionOfControlPanel;
    float maxFinalPanelLineWidth;
    float maxLineWidth;

    /// <summary>
    /// Queue of question indices still to ask; the head is the question on screen, skipped
    /// questions are re-appended, and an empty queue means the final panel is due.
    /// </summary>
    public List<int> notAnsweredQuestionsList = new List<int>();
    /// <summary>
    /// Indices whose committed answer was wrong, collected by FindWrongAnswers for a retry round.
    /// </summary>
    List<int> wrongAnswersGiven = new List<int>();

    /// <summary>
    /// Index of the question on screen, taken from the head of the queue by AdjustQuestion.
    /// </summary>
    public int Indexing;

    /// <summary>
    /// Option count of the current question; only that many answer buttons are shown, reset and
    /// checked.
    /// </summary>
    static int numOfAns;
    static int totalQuestions;

    public Text scoreText;
    public Text finalScoreText;

    public GameObject FinalPanelQuestionContainer;
    GameObject newFinalPanelQuestionContainer;

    List<GameObject> FinalPanelQuestionContainerList = new List<GameObject>();
    Text FinalPanelText;

    Color initialColor;

    /// <summary>
    /// One entry per question; an empty string means not yet answered, which BuildFinalPanel and
    /// CheckFinalPanelClick rely on.
    /// </summary>
    public string[] givenAnswersArray;

    Text newFinalPanelText;
    Text placeAnswer;

    /// <summary>
    /// Option picked last, held until ShotClick commits it.
    /// </summary>
    string tempAns;

    /// <summary>
    /// Per question, its words split on spaces, with each blank replaced by underscores wide enough
    /// for the widest option.
    /// </summary>
    string[][] wordArray;
    /// <summary>
    /// Per question, the '#'-separated options in shuffled display order.
    /// </summary>
    string[][] splitAnswersArray;
    string[] QuestionArray;


    /// <summary>
    /// Raw option strings per question; the part before the first '#' is the correct answer, and
    /// where there are several blanks its parts are joined by " ... ".
    /// </summary>
    public string[] AnswersArray;

    public FishingSave Save = new FishingSave();

    #region Event Hanlders
    NextActivityEvent nextActivityEvent = new NextActivityEvent();


    public MultipleChoiceData Data;

    public SceneData SD;
    public ActivityData activityData;

    public Sprite[] ModeImagesPlayer;

    #endregion

    #region Unity intern Methods
    void Awake() 
    {
        MyGamevars = this;

        Data = (MultipleChoiceData)FindObjectOfType(typeof(MultipleChoiceData));

        QuestionArray = Data.questions;

        AnswersArray = Data.answers;

        for (int questionIndex = 0; questionIndex < QuestionArray.Length; questionIndex++)
        {
            if (QuestionArray[questionIndex].Contains("\n"))
            {
                // A space before each line break makes the break start the next word once split on
                // spaces, e.g. "red\nsky" yields "red" and "\nsky", so the layout loops can reset
                // the line width at that word.
                QuestionArray[questionIndex] = QuestionArray[questionIndex].Replace("\n", " \n");
            }            
        }

        totalQuestions = QuestionArray.Length;
        wordArray = new string[totalQuestions][];
        splitAnswersArray = new string[totalQuestions][];

        givenAnswersArray = new string[totalQuestions];

        SD = (SceneData)FindObjectOfType(typeof(SceneData));
        activityData = SD.activityData;

        // Fills Save from storage under a key built from the lesson and scene IDs; OnDestroy
        // writes under the same key.
        SaveLoadManager.Instance.Load<FishingSave>(SD.lessonID + SD.sceneID, Save);
    }

    private void checkGameState()
    {
        // While play has not begun, the start screen is shown instead of the game scene.
        if (!Save.gamePlayState)
        {
            startScene.SetActive(true);
            gameScene.SetActive(false);
        }
    }

    void Start()
    {
        checkGameState();


        // Needs the arrays allocated in Awake and the question Text's font settings, so it runs
        // before any layout.
        CreateSubArrays();

        FinalPanelText = FinalPanelQuestionContainer.GetComponent<FishQuestionContainer>().questionText;

        maxLineWidth = QuestionText.rectTransform.rect.width;
        maxFinalPanelLineWidth = FinalPanelText.rectTransform.rect.width;

        // This text color is the neutral one that ResetAllToInitialState restores.
        initialColor = Answers[0].GetComponentInChildren<Text>().color;

        startYPositionOfQuestion = QuestionPanel.transform.localPosition.y;
        startXPositionOfAnswers = AnswersPanel.transform.localPosition.x;
        startXPositionOfControlPanel = ControlPanel.transform.localPosition.x;
        // The panels are pushed off screen by the same offsets FadeOutPanels uses; FadeInPanels
        // slides them back to the positions stored just above.
        QuestionPanel.transform.localPosition = new Vector3(QuestionPanel.transform.localPosition.x, startYPositionOfQuestion + 350, QuestionPanel.transform.localPosition.z);
        ControlPanel.transform.localPosition = new Vector3(startXPositionOfControlPanel + 400, ControlPanel.transform.localPosition.y, ControlPanel.transform.localPosition.z);
        AnswersPanel.transform.localPosition = new Vector3(startXPositionOfAnswers - 650, AnswersPanel.transform.localPosition.y, AnswersPanel.transform.localPosition.z);

        shotButton.onClick.AddListener(ShotClick);
        skipAnswer.onClick.AddListener(SkipAnswerClick);
        restart.onClick.AddListener(RestartClick);
        goToResults.onClick.AddListener(GoToResultsClick);
        checkFinalPanel.onClick.AddListener(CheckFinalPanelClick);

        gameManager.SetActive(true);

        // Initialize queues every question and blanks every answer; the saved data below then
        // overrides both.
        Initialize();

        // load state if there is really something to load
        if (Save.givenAnswersArray.Length != 0)
        {
            givenAnswersArray = Save.givenAnswersArray;
        }

        if(Save.notAnsweredQuestionsList != null && !Save.isFirst)
        {
            notAnsweredQuestionsList = new List<int>(Save.notAnsweredQuestionsList);
        }

        // A resumed game whose queue is already empty goes straight to the final panel, because
        // FadeInPanels builds it when nothing is pending.
        if (Save.notAnsweredQuestionsList != null && Save.notAnsweredQuestionsList.Count == 0 && !Save.isFirst)
        {
            FadeInPanels();
        }

        Save.isFirst = false;

        DynamicPlayer.Instance.SetPlayer();
        ShowBasketFish.Instance.SetBasketFishes();
    }

    #endregion
    #region CheckFinalPanelButton & ResultsButton Function
    private void CheckFinalPanelClick()
    {
        nextActivityEvent.isEnabled = true;
        EventManager.Instance.Dispatch(nextActivityEvent);

        activityData.isChecked = true;

        checkFinalPanel.interactable = false;

        // Containers were added in question order, so index i matches question i; only questions
        // still blank are graded here.
        for (int i = 0; i < FinalPanelQuestionContainerList.Count; i++)
        {
            if (givenAnswersArray[i] == "")
            {
                //concecutively filling the givenAnswersArray
                givenAnswersArray[i] = FinalPanelQuestionContainerList[i].GetComponent<FishQuestionContainer>().dropdown.captionText.text;
                // An untouched dropdown still shows the "..." caption set in BuildFinalPanel,
                // which is recorded as the answer and graded wrong.
                if (FinalPanelQuestionContainerList[i].GetComponent<FishQuestionContainer>().dropdown.captionText.text == AnswersArray[i].Split('#')[0])
                {
                    //statistics
                    FinalPanelQuestionContainerList[i].GetComponent<FishQuestionContainer>().correctSign.gameObject.SetActive(true);

                    // The fish at the old score index is shown before the increment, so the first
                    // correct answer lights fish 0.
                    ShowBasketFish.Instance.MyBasketFishes[activityData.score].SetActive(true);
                    activityData.score++;
                    UpdateScore();
                }
                else
                {
                    FinalPanelQuestionContainerList[i].GetComponent<FishQuestionContainer>().wrongSign.gameObject.SetActive(true);

                    // On a wrong pick, each blank overlay under the question text gets the
                    // matching " ... " part of the correct answer.
                    for (int j = 0; j < FinalPanelQuestionContainerList[i].GetComponent<FishQuestionContainer>().questionText.transform.childCount; j++)
                    {
                        FinalPanelQuestionContainerList[i].GetComponent<FishQuestionContainer>().questionText.transform.GetChild(j).GetComponent<Text>().text = AnswersArray[i].Split('#')[0].Split(new string[] { " ... " }, StringSplitOptions.None)[j];
                    }
                }

                FinalPanelQuestionContainerList[i].GetComponent<FishQuestionContainer>().dropdown.interactable = false;
            }
        }

        if (activityData.score == activityData.totalScore)
        {
            activityData.isCompleted = true;
        }
    }

    private void GoToResultsClick()
    {
        // Emptying the queue makes the continue path build the final panel, where the remaining
        // questions are answered by dropdown.
        notAnsweredQuestionsList.Clear();
        ContinueClick();
    }

    #endregion
    #region Initialize Function
    /// <summary>
    /// Queues indices 0 to n-1 in order, marks each answer empty, then refreshes the basket fish
    /// and the score label.
    /// </summary>
    void Initialize()
    {
        for (int i = 0; i < totalQuestions; i++)
        {
            notAnsweredQuestionsList.Add(i);

            givenAnswersArray[i] = "";
        }

        ShowBasketFish.Instance.SetBasketFishes();
        UpdateScore();
    }
    #endregion

    #region CreateSubArrays Function
    void CreateSubArrays()
    {
        TextGenerator textGen = new TextGenerator();
        // Widths are measured with the question Text's own settings, so the underscores match how
        // that Text draws them.
        TextGenerationSettings settings = QuestionText.GetGenerationSettings(QuestionText.rectTransform.rect.size);

        for (int i = 0; i < totalQuestions; i++)
        {
            wordArray[i] = QuestionArray[i].Split(' ');
            splitAnswersArray[i] = AnswersArray[i].Split('#');
            // Counts blanks in this question, so the k-th blank is measured against the k-th " ...
            // " part of every option; each option therefore needs a part for each blank.
            int splittedAnswerIndex = 0;

            for (int j = 0; j < wordArray[i].Length; j++)
            {

                if (wordArray[i][j].Contains("_"))
                {
                    float tempSize = 0;
                    // The widest version of this blank across all options sets its width.
                    foreach (string answer in splitAnswersArray[i])
                    {
                        if (textGen.GetPreferredWidth(answer.Split(new string[] { " ... " }, StringSplitOptions.None)[splittedAnswerIndex], settings) > tempSize)
                        {
                            tempSize = textGen.GetPreferredWidth(answer.Split(new string[]{ " ... "}, StringSplitOptions.None)[splittedAnswerIndex], settings);
                        }
                    }

                    string shortenedString = "___";
                    string lastChar = "";

                    // One trailing character, such as the period in "___.", is kept after the
                    // widened underscores.
                    if (wordArray[i][j][wordArray[i][j].Length - 1] != '_')
                    {
                        lastChar = wordArray[i][j][wordArray[i][j].Length - 1].ToString();
                    }                    

                    // Example: if the widest option part is 60 units wide, underscores are added
                    // until the string is at least 80 wide, a 20-unit margin.
                    while (textGen.GetPreferredWidth(shortenedString, settings) < tempSize + 20)
                    {
                        shortenedString += "_";
                    }

                    wordArray[i][j] = shortenedString + lastChar;

                    splittedAnswerIndex++;
                }                
            }            
        }

        // Shuffling after measuring does not change the widths, since each blank uses the maximum
        // over all options.
        RandomizeAnswersArray();
    }
    #endregion

    #region RandomizeAnswersArray Function
    /// <summary>
    /// Draws without replacement from a pool of option indices, so each question's displayed
    /// options are a permutation of its '#' parts; AnswersArray is not touched, so its first part
    /// stays the correct answer.
    /// </summary>
    void RandomizeAnswersArray()
    {
        for (int i = 0; i < totalQuestions; i++)
        {
            string[] defaultAnswersArray = AnswersArray[i].Split('#');
            List<int> tempDefAnsArray = new List<int>(defaultAnswersArray.Length);
            int[] randomizedIndexArray = new int[defaultAnswersArray.Length];

            for (int j = 0; j < defaultAnswersArray.Length; j++)
            {
                tempDefAnsArray.Add(j);
            }
            for (int answerIndex = 0; answerIndex < randomizedIndexArray.Length; answerIndex++)
            {
                // The integer Range excludes its maximum, so every draw is a valid pool position.
                // Example with A#B#C: pool [0,1,2], draw 1 gives B, pool [0,2], draw 1 gives C,
                // pool [0] gives A, so the display order is B, C, A.
                int RandomIndeces = UnityEngine.Random.Range(0, tempDefAnsArray.Count);
                randomizedIndexArray[answerIndex] = tempDefAnsArray[RandomIndeces];

                splitAnswersArray[i][answerIndex] = defaultAnswersArray[randomizedIndexArray[answerIndex]];
                tempDefAnsArray.RemoveAt(RandomIndeces);
            }                  
        }       
    }
    #endregion

    #region ShotClick Function
    /// <summary>
    /// Commits the held choice for the current question and locks the options; scoring waits for
    /// Check, and only the win or lose animation is chosen here.
    /// </summary>
    public void ShotClick()
    {
        goToResults.interactable = false;

        givenAnswersArray[Indexing] = tempAns;

        for (int answerIndex = 0; answerIndex < numOfAns; answerIndex++)
        {
            Answers[answerIndex].interactable = false;
        }

        // Correctness is plain string equality with the first '#' part of the raw answer string.
        if (givenAnswersArray[Indexing] == AnswersArray[Indexing].Split('#')[0])
        {
            Fish_GameManager.MyPublicFishValues.RunWinFunction();
        }
        else
        {
            Fish_GameManager.MyPublicFishValues.RunLoseFunction();
        }

        shotButton.interactable = false;
    }
    #endregion 

    #region Check Function
    public void Check()
    {
        // Colors the correct option green and, when it differs, the chosen option red.
        for (int answerIndex = 0; answerIndex < numOfAns; answerIndex++)
        {
            if (Answers[answerIndex].GetComponentInChildren<Text>().text == AnswersArray[Indexing].Split('#')[0])
            {
                Answers[answerIndex].GetComponentInChildren<Text>().color = greenColor;
            }

            else if (Answers[answerIndex].GetComponentInChildren<Text>().text == givenAnswersArray[Indexing])
            {
                Answers[answerIndex].GetComponentInChildren<Text>().color = redColor;
            }
        }

        if (givenAnswersArray[Indexing] == AnswersArray[Indexing].Split('#')[0])
        {          
            // The fish is shown at the old score index before the increment, as in
            // CheckFinalPanelClick.
            ShowBasketFish.Instance.MyBasketFishes[activityData.score].SetActive(true);
            activityData.score++;

            if (activityData.score == activityData.totalScore)
            {
                activityData.isCompleted = true;
            }

            UpdateScore();
        }

        continueButton.interactable = true;
        goToResults.interactable = true;

        activityData.isChecked = true;

        nextActivityEvent.isEnabled = true;
        EventManager.Instance.Dispatch(nextActivityEvent);

        // AdjustQuestion took Indexing from the head, so removing index 0 drops the question just
        // answered.
        if (notAnsweredQuestionsList.Count != 0)
            notAnsweredQuestionsList.RemoveAt(0);

    }
    #endregion

    #region FadeOutPanels Function
    void FadeOutPanels()
    {
        // The continue step runs before the panels slide out; with an empty queue it builds the
        // final panel at once.
        CallWhateverDoContinueBtn();

        shotButton.interactable = false;
        iTween.MoveTo(ControlPanel, iTween.Hash("x", startXPositionOfControlPanel + 400, "time", 1, "islocal", true));
        iTween.MoveTo(QuestionPanel, iTween.Hash("y", startYPositionOfQuestion + 350, "time", 1, "islocal", true));
        iTween.MoveTo(AnswersPanel, iTween.Hash("x", startXPositionOfAnswers - 650, "time", 1, "islocal", true));
    }

    void CallWhateverDoContinueBtn()
    {
        // With questions pending, the game manager's continue routine takes over; otherwise the
        // final panel is built.
        if (notAnsweredQuestionsList.Count != 0)
        {
            Fish_GameManager.MyPublicFishValues.WhateverDoContinueBtn();
        }
        else
        {
            FadeInPanels();
        }
    }
    #endregion

    #region FadeInPanels Function
    public void FadeInPanels()
    {
        if (notAnsweredQuestionsList.Count != 0)
        {
            continueButton.interactable = false;

            // Old overlays are destroyed and the previous question's buttons reset before
            // AdjustQuestion changes numOfAns for the next question.
            DestroyAllGeneratedAnswers();
            ResetAllToInitialState();

            iTween.MoveTo(ControlPanel, iTween.Hash("x", startXPositionOfControlPanel, "time", 1, "islocal", true));
            iTween.MoveTo(QuestionPanel, iTween.Hash("y", startYPositionOfQuestion, "time", 1, "islocal", true));
            iTween.MoveTo(AnswersPanel, iTween.Hash("x", startXPositionOfAnswers, "time", 1, "islocal", true));

            AdjustQuestion();
        }
        else
        {
            // Nothing is pending, so the round ends on the final panel and the player and boat go
            // back to idle animations.
            BuildFinalPanel();

            if (activityData.score == totalQuestions)
            {
                Fish_GameManager.MyPublicFishValues.MyQInt = 0;
            }
            Fish_GameManager.MyPublicFishValues.Fish_Player.GetComponent<Animator>().Play("FishWaitingToStartHide");
            Fish_GameManager.MyPublicFishValues.Fisher_Boat.GetComponent<Animator>().Play("Boat_Idle");
        }
    }
    #endregion

    #region SkipAnswerClick Function
    private void SkipAnswerClick()
    {
        RunFishAnim.MyFishAnimVars.FishAnim_.GetComponent<Animator>().Play("skipAnswer");

        // The skipped question goes to the tail, and the head, which is the same question, is
        // removed after the fade, e.g. [2,5] becomes [2,5,2] and then [5,2]. Because the removal
        // follows FadeOutPanels, skipping the only pending question leaves the queue non-empty
        // during the continue step, so the game manager path runs instead of the final panel.
        notAnsweredQuestionsList.Add(Indexing);

        FadeOutPanels();

        if (notAnsweredQuestionsList.Count != 0)            
            notAnsweredQuestionsList.RemoveAt(0);
    }
    #endregion

    #region ContinueClick Function
    public void ContinueClick()
    {
        FadeOutPanels();
    }
    #endregion

    #region BuildFinalPanel Function
    void BuildFinalPanel()
    {
        // The check button starts disabled and is enabled below only if some question is still
        // blank.
        checkFinalPanel.interactable = false;

        FinalPanel.SetActive(true);

        // A hidden clone of the question Text serves only to measure word widths and is destroyed
        // at the end.
        Text dummyObject = Instantiate(FinalPanelText, FinalPanelQuestionContainer.transform.parent);
        dummyObject.gameObject.SetActive(false);

        for (int i = 0; i < totalQuestions; i++)
        {
            float width = 0;

            newFinalPanelQuestionContainer = Instantiate(FinalPanelQuestionContainer, FinalPanelQuestionContainer.transform.parent);
            // Sibling index i keeps the rows in question order at the top of the shared parent.
            newFinalPanelQuestionContainer.transform.SetSiblingIndex(i);
            newFinalPanelQuestionContainer.SetActive(true);
            newFinalPanelQuestionContainer.name = "Question" + (i + 1).ToString();
            newFinalPanelQuestionContainer.GetComponent<FishQuestionContainer>().number.text = (i + 1).ToString() + ".";
            FinalPanelQuestionContainerList.Add(newFinalPanelQuestionContainer);

            newFinalPanelText = newFinalPanelQuestionContainer.GetComponent<FishQuestionContainer>().questionText;
            int indexOfAns = 0;

            // width is where the next word starts on the current line; it resets at a line break
            // or when the word would overflow the line, following the Text's own wrapping.
            for (int j = 0; j < wordArray[i].Length; j++)
            {
                dummyObject.text = wordArray[i][j];
                if (wordArray[i][j].Contains("\n") || width + dummyObject.preferredWidth > maxFinalPanelLineWidth)
                {
                    width = 0;
                }

                newFinalPanelText.text += wordArray[i][j] + " ";

                if (wordArray[i][j].Contains("_"))
                {
                    placeAnswer = Instantiate(FinalPanelText, newFinalPanelText.transform);
                    placeAnswer.name = "Answer" + (i + 1).ToString() + "_" + (indexOfAns + 1);

                    placeAnswer.alignment = TextAnchor.LowerLeft;

                    placeAnswer.rectTransform.anchorMax = new Vector2(0, 1);
                    placeAnswer.rectTransform.anchorMin = new Vector2(0, 1);

                    // The overlay first holds the blank's underscores without punctuation, so its
                    // size matches the blank.
                    placeAnswer.text = wordArray[i][j].Replace(".", "").Replace(",", "").Replace("!", "");

                    // x is the blank's offset on its line; y lowers the overlay by the text height
                    // above its line, e.g. an overlay 30 high under text 90 high sits at -60.
                    placeAnswer.transform.localPosition = new Vector3(width, placeAnswer.preferredHeight - newFinalPanelText.preferredHeight, 0);
                    placeAnswer.rectTransform.sizeDelta = new Vector2(placeAnswer.preferredWidth, placeAnswer.preferredHeight);

                    // An answered question shows the correct answer's part in the blank, right or
                    // wrong; a blank question stays empty for the dropdown to fill.
                    if (givenAnswersArray[i] != "")
                    {
                        placeAnswer.text = AnswersArray[i].Split('#')[0].Split(new string[] { " ... " }, StringSplitOptions.None)[indexOfAns];
                    }
                    else
                    {
                        placeAnswer.text = "";
                    }

                    indexOfAns++;
                }


                dummyObject.text = wordArray[i][j] + " ";
                width += dummyObject.preferredWidth;
            }

            // The dropdown lists the options in the shuffled display order.
            List<string> tempList = new List<string>(splitAnswersArray[i]);

            newFinalPanelQuestionContainer.GetComponent<FishQuestionContainer>().dropdown.AddOptions(tempList);
            if (givenAnswersArray[i] != "")
            {
                newFinalPanelQuestionContainer.GetComponent<FishQuestionContainer>().dropdown.captionText.text = givenAnswersArray[i];

            }
            else
            {
                newFinalPanelQuestionContainer.GetComponent<FishQuestionContainer>().dropdown.ChooseNone();
                newFinalPanelQuestionContainer.GetComponent<FishQuestionContainer>().dropdown.captionText.text = "...";
            }

            // Answered rows are marked and locked; any blank row enables the check button.
            if (givenAnswersArray[i] != "")
            {
                if (givenAnswersArray[i] == AnswersArray[i].Split('#')[0])
                {
                    newFinalPanelQuestionContainer.GetComponent<FishQuestionContainer>().correctSign.gameObject.SetActive(true);
                }
                else
                {
                    newFinalPanelQuestionContainer.GetComponent<FishQuestionContainer>().wrongSign.gameObject.SetActive(true);
                }

                newFinalPanelQuestionContainer.GetComponent<FishQuestionContainer>().dropdown.interactable = false;
            }
            else
            {
                checkFinalPanel.interactable = true;
            }
        }

        Destroy(dummyObject.gameObject);
    }
    #endregion    

    #region FadeInPanels Functions    
    void AdjustQuestion()
    {
        if (notAnsweredQuestionsList.Count != 0)
        {
            // The head of the queue becomes the current question.
            Indexing = notAnsweredQuestionsList[0];
            numOfAns = splitAnswersArray[Indexing].Length;

            // Buttons beyond the option count are hidden.
            for (int answerIndex = 0; answerIndex < Answers.Length; answerIndex++)
            {
                if (answerIndex < numOfAns)
                {
                    Answers[answerIndex].gameObject.SetActive(true);
                }
                else
                {
                    Answers[answerIndex].gameObject.SetActive(false);
                }
            }
        }

        QuestionText.text = "";

        int AnswerSize = 0;

        float width = 0;

        // A hidden clone measures word widths for the overlay positions and is destroyed after the
        // loop.
        Text dummyObject = Instantiate(QuestionText, QuestionText.transform.parent);
        dummyObject.gameObject.SetActive(false);

        for (int j = 0; j < wordArray[Indexing].Length; j++)
        {
            dummyObject.text = wordArray[Indexing][j];

            if (wordArray[Indexing][j].Contains("\n") || width + dummyObject.preferredWidth > maxLineWidth)
            {
                width = 0;
            }

            if (wordArray[Indexing][j].Contains("_") == false)
            {
                QuestionText.text += wordArray[Indexing][j] + " ";
            }
            else
            {
                // The overlay is a sibling of QuestionText, not a child, so it is placed in the
                // parent's space.
                placeAnswer = Instantiate(QuestionText, QuestionText.transform.parent);
                placeAnswer.name = "Answer" + (AnswerSize + 1).ToString();

                // The overlay keeps the question's y and takes the blank's x on its line; its
                // height, set below to the text's so far, and bottom alignment put it on that line.
                placeAnswer.transform.localPosition = new Vector3(QuestionText.transform.localPosition.x + width, QuestionText.transform.localPosition.y, 0);
                placeAnswer.alignment = TextAnchor.LowerLeft;

                // The underscores are set only to size the overlay; the text is cleared right
                // after, so answer clicks can fill it.
                placeAnswer.text = wordArray[Indexing][j].Replace(".", "").Replace(",", "").Replace("!", "");

                QuestionText.text += wordArray[Indexing][j] + " ";

                placeAnswer.GetComponent<RectTransform>().sizeDelta = new Vector2(placeAnswer.preferredWidth, QuestionText.preferredHeight);

                placeAnswer.text = "";

                AnswersTextList.Add(placeAnswer);

                AnswerSize++;
            }

            dummyObject.text = wordArray[Indexing][j] + " ";
            width += dummyObject.preferredWidth;
        }

        Destroy(dummyObject.gameObject);

        // The number label is one-based.
        Number.text = (Indexing + 1).ToString() + ".";

        ShowAnswers();
    }

    void ShowAnswers()
    {
        // Puts the shuffled options on the visible buttons in display order.
        for (int answerIndex = 0; answerIndex < numOfAns; answerIndex++)
        {
            Answers[answerIndex].GetComponentInChildren<Text>().text = splitAnswersArray[Indexing][answerIndex];
        }
    }
    #endregion

    #region RestartClick Function
    void RestartClick()
    {

        foreach (GameObject questionObj in FinalPanelQuestionContainerList)
        {
            Destroy(questionObj.gameObject);
        }
        FinalPanelQuestionContainerList.Clear();

        FinalPanel.SetActive(false);

        // A disabled check button means the final panel was graded or had nothing left to grade;
        // only then is an attempt counted.
        if (!checkFinalPanel.interactable)
        {
            activityData.attempts++;
        }

        // With a score short of full, only wrong questions are queued again and their answers
        // blanked, while correct ones keep their score.
        if (activityData.score != totalQuestions)
        {
            Fish_GameManager.MyPublicFishValues.WhateverDoContinueBtn();

            FindWrongAnswers();

            // The queue becomes the same list object FindWrongAnswers filled.
            notAnsweredQuestionsList = wrongAnswersGiven;
        }
        else
        {
            // A perfect round resets the score, the flags and the saved queue, re-queues every
            // question and returns to the start screen.
            activityData.isChecked = false;
            nextActivityEvent.isEnabled = false;
            EventManager.Instance.Dispatch(nextActivityEvent);
            activityData.isCompleted = false;
            Save.gamePlayState = false;
            Save.notAnsweredQuestionsList = null;
            activityData.score = 0;
            Initialize();
            gameScene.SetActive(true);
            // gamePlayState is now false, so this swaps the game scene for the start scene.
            checkGameState();
            
        }
        // Options are reshuffled on either path.
        RandomizeAnswersArray();
    }
    #endregion

    #region FindWrongAnswers
    void FindWrongAnswers()
    {       
        for (int z = 0; z < totalQuestions; z++)
        {
            // Blanking a wrong answer makes the question count as unanswered in BuildFinalPanel
            // and CheckFinalPanelClick.
            if (givenAnswersArray[z] != AnswersArray[z].Split('#')[0])
            {
                givenAnswersArray[z] = "";
                wrongAnswersGiven.Add(z);
            }
        }
    }
    #endregion

    #region Store the givenAnswers into Temp string Function
    public void StoreGivenAnswers(string currentGivenAnswer)
    {
        tempAns = currentGivenAnswer;
    }
    #endregion

    #region ResetAllToInitialState Function
    public void ResetAllToInitialState()
    {
        // Only the first numOfAns buttons, the ones shown, are restored.
        for (int j = 0; j < numOfAns; j++)
        {
            Answers[j].GetComponentInChildren<Text>().color = initialColor;
            Answers[j].interactable = true;
        }
    }
    #endregion

    #region DestroyAllGeneratedAnswers Function
    void DestroyAllGeneratedAnswers()
    {
        for (int i = 0; i < AnswersTextList.Count; i++)
        {
            Destroy(AnswersTextList[i].gameObject);
        }

        AnswersTextList.Clear();
    }
    #endregion

    #region UpdateScore Function
    void UpdateScore()
    {
        // Shows e.g. "3/10" on both score labels; the restart button reads RESTART at a full score
        // and TRY AGAIN otherwise.
        finalScoreText.text = scoreText.text = activityData.score.ToString() + "/" + totalQuestions.ToString();
        if (activityData.score == totalQuestions)
        {
            restart.GetComponentInChildren<Text>().text = "RESTART";
        }
        else
        {
            restart.GetComponentInChildren<Text>().text = "TRY AGAIN";
        }
    }
    #endregion

    #region Enable/Disable Functions
    void OnEnable()
    {
        // The object named "Camera" has its Camera switched off while this script is enabled and
        // back on when it is disabled.
        if (GameObject.Find("Camera").GetComponent<Camera>())
        {
            GameObject.Find("Camera").GetComponent<Camera>().enabled = false;
        }
    }

    void OnDisable()
    {
        if (GameObject.Find("Camera").GetComponent<Camera>())
        {
            GameObject.Find("Camera").GetComponent<Camera>().enabled = true;
        }
    }

    #endregion

    void OnDestroy()
    {
        // Copies the answers and queue into Save, which is stored under the load key only when
        // saving is enabled for the scene.
        Save.givenAnswersArray = givenAnswersArray;
        Save.notAnsweredQuestionsList = new List<int>(notAnsweredQuestionsList);

        if (SD.enableSave)
            SaveLoadManager.Instance.Save<FishingSave>(SD.lessonID + SD.sceneID, Save);
    }

}
