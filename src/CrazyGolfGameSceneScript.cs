/*
 * Runs a fill-in-the-blank multiple-choice quiz in which each answer is played out as a golf shot.
 * Awake loads the question strings, the '#'-separated answer strings and the saved progress. Start
 * measures blank widths, shuffles the options and slides the question, answer and control panels
 * in. Each round, AdjustQuestion makes the head of notAnsweredQuestionsList the current question,
 * lays it out with a separate Text over each blank and fills the option buttons; StoreGivenAnswers
 * holds a choice, ShotClick commits it and plays the shot, and Check grades it and removes the
 * queue head. Skip and continue slide the panels out, and the tween's completion calls
 * FadeInPanels, which shows the next queued question or, once the queue is empty, builds a final
 * panel where unanswered questions get dropdowns. Restart replays only the wrong questions, or
 * resets everything after a full score, and OnDestroy writes answers and the queue back to the
 * save.
 */
using System.Collections;
using System.Collections.Generic;
using lib;
using UnityEngine;
using UnityEngine.UI;

public class CrazyGolfGameSceneScript : MonoBehaviour
{
    /// <summary>
    /// Static handle to the instance, assigned in Awake; the last instance to wake replaces any
    /// earlier one.
    /// </summary>
    public static CrazyGolfGameSceneScript MyGamevars;

    public Text QuestionText;
    public List<Text> QuestionTextList = new List<Text>();

    [SerializeField] private Text Number;

    [SerializeField] public Button[] Answers;

    public GameObject QuestionPanel;
    public GameObject AnswersPanel;

    [SerializeField] private Button skipAnswer;
    [SerializeField] private Button shotButton;
    [SerializeField] private Button continueButton;
    [SerializeField] private GameObject ControlPanel;

    [SerializeField] private GameObject FinalPanel;
    [SerializeField] private GameObject startScene;
    [SerializeField] private GameObject gameScene;
    [SerializeField] private Button restart;
    [SerializeField] private Button goToResults;
    [SerializeField] private Button checkFinalPanel;

    /// <summary>
    /// Panel rest positions captured in Start; the fade tweens move the panels between these and
    /// fixed off-screen offsets (+420 up, +500 right, -680 left).
    /// </summary>
    private float startYPositionOfQuestion;
    private float startXPositionOfAnswers;
    private float startXPositionOfControlPanel;
    /// <summary>
    /// Widths of the live question text and of the final-panel question text; the manual line
    /// wrapping in AdjustQuestion and BuildFinalPanel uses them to decide when a word starts a new
    /// line.
    /// </summary>
    private float maxFinalPanelLineWidth;
    private float maxLineWidth;

    /// <summary>
    /// Index of the question on screen; AdjustQuestion sets it to the head of
    /// notAnsweredQuestionsList.
    /// </summary>
    public int Indexing;
    /// <summary>
    /// Option count of the current question; only the first numOfAns buttons are shown, filled,
    /// reset and read.
    /// </summary>
    private static int numOfAns;
    private static int totalQuestions;
    private Color greenColor = new Color32(21, 122, 0, 255);
    private Color redColor = new Color32(192, 0, 0, 255);

    public Text scoreText;
    public Text finalScoreText;
    public GameObject FinalPanelQuestionContainer;
    private GameObject newFinalPanelQuestionContainer;
    private Text FinalPanelText;
    private Color initialColor;
    /// <summary>
    /// Per question, the committed answer text, or "" when not answered; "" is the marker that
    /// grading and the final panel test for.
    /// </summary>
    private string[] givenAnswersArray;
    private Text newFinalPanelText;
    private Text placeAnswer;
    public List<GameObject> QuestionLevels;
    public List<Text> AnswersTextList = new List<Text>();
    /// <summary>
    /// Queue of question indices still to play. The head is the current question: Check removes it,
    /// skip moves it to the back, and an empty queue sends FadeInPanels to the final panel.
    /// </summary>
    private List<int> notAnsweredQuestionsList = new List<int>();
    private List<int> wrongAnswersGiven = new List<int>();
    private List<GameObject> FinalPanelQuestionContainerList = new List<GameObject>();

    public GameObject GolfBall;
    /// <summary>
    /// Option picked through StoreGivenAnswers, held until ShotClick copies it into
    /// givenAnswersArray.
    /// </summary>
    private string tempAns;
    /// <summary>
    /// Per question, the question split on spaces, with each blank word replaced by underscores
    /// wide enough for its longest option part.
    /// </summary>
    private string[][] wordArray;
    /// <summary>
    /// Per question, the '#'-separated options in shuffled order; AnswersArray keeps the original
    /// order, whose first segment is the correct answer.
    /// </summary>
    private string[][] splitAnswersArray;
    private string[] QuestionArray;
    private string[] AnswersArray;

    public MultipleChoiceData Data;

    public SceneData SD;
    public ActivityData activityData;
    public GolfSave Save = new GolfSave();
    private NextActivityEvent nextActivityEvent = new NextActivityEvent();

    /// <summary>
    /// Local pose of the first level's player, recorded in Start and reapplied to the active player
    /// each time a question is shown.
    /// </summary>
    Vector3 currentQuestionPlayerPosition;
    Quaternion currentQuestionPlayerRotation;



    void Awake()
    {
        MyGamevars = this;
        Data = (MultipleChoiceData) FindObjectOfType(typeof(MultipleChoiceData));
        // QuestionArray refers to the same array as Data.questions, so the newline edit below
        // changes that array's elements too.
        QuestionArray = Data.questions;
        AnswersArray = Data.answers;

        for ( var i = 0 ; i < QuestionArray.Length ; i++ )
        {
            // A space before each newline makes Split(' ') put the newline at the start of the
            // next token, e.g. "one\ntwo" becomes "one" and "\ntwo"; the layout loops reset the
            // line offset on any token containing "\n".
            if ( QuestionArray[i].Contains("\n") )
            {
                QuestionArray[i] = QuestionArray[i].Replace("\n", " \n");
            }
        }

        totalQuestions = QuestionArray.Length;

        wordArray = new string[totalQuestions][];
        splitAnswersArray = new string[totalQuestions][];
        givenAnswersArray = new string[totalQuestions];

        SD = (SceneData) FindObjectOfType(typeof(SceneData));
        activityData = SD.activityData;
        // Progress is keyed by lesson ID plus scene ID, the same key OnDestroy saves under; Start
        // reads the loaded values.
        SaveLoadManager.Instance.Load<GolfSave>(SD.lessonID + SD.sceneID, Save);
    }


    /// <summary>
    /// Shows the start screen instead of the game scene while the save says play has not begun.
    /// </summary>
    void checkGameState()
    {
        if (!Save.gamePlayState )
        {
            startScene.SetActive(true);
            gameScene.SetActive(false);
        }
    }


    void Start()
    {

        // Child 0 of each level holds the player objects; the first level's first player gives the
        // start pose used for every question.
        currentQuestionPlayerPosition = QuestionLevels[0].transform.GetChild(0).GetChild(0).transform.localPosition;
        currentQuestionPlayerRotation = QuestionLevels[0].transform.GetChild(0).GetChild(0).transform.localRotation;



        // Must run before anything reads wordArray or splitAnswersArray; it also shuffles the
        // options.
        CreateSubArrays();

        FinalPanelText = FinalPanelQuestionContainer.GetComponent<CrazyGolfQuestionContainer>().questionText;

        // Read from the scene before any text or colour is changed, so these are the layout limits
        // and the unhighlighted button colour.
        maxLineWidth = QuestionText.rectTransform.rect.width;
        maxFinalPanelLineWidth = FinalPanelText.rectTransform.rect.width;
        initialColor = Answers[0].GetComponentInChildren<Text>().color;


        startYPositionOfQuestion = QuestionPanel.transform.localPosition.y;
        startXPositionOfAnswers = AnswersPanel.transform.localPosition.x;
        startXPositionOfControlPanel = ControlPanel.transform.localPosition.x;

        // Parks the panels at the same off-screen offsets FadeOutPanels uses, so FadeInPanels
        // below slides them in.
        QuestionPanel.transform.localPosition = new Vector3(QuestionPanel.transform.localPosition.x, startYPositionOfQuestion + 420, QuestionPanel.transform.localPosition.z);
        ControlPanel.transform.localPosition = new Vector3(startXPositionOfControlPanel + 500, ControlPanel.transform.localPosition.y, ControlPanel.transform.localPosition.z);
        AnswersPanel.transform.localPosition = new Vector3(startXPositionOfAnswers - 680, AnswersPanel.transform.localPosition.y, AnswersPanel.transform.localPosition.z);


        shotButton.onClick.AddListener(ShotClick);
        skipAnswer.onClick.AddListener(SkipAnswerClick);
        continueButton.onClick.AddListener(ContinueClick);
        restart.onClick.AddListener(RestartClick);
        goToResults.onClick.AddListener(GoToResultsClick);
        checkFinalPanel.onClick.AddListener(CheckFinalPanelClick);

        CrazyGolfPlayerMode.PlayerMode_values.OnEnablePlayerMode();



        ActivateSelectedPlayers();


        // Initialize clears every answer and queues all questions, so the saved values must be
        // restored after it, not before.
        Initialize();

        // On a later visit the saved answers and queue replace the fresh ones; a null saved queue
        // leaves the fresh full queue.
        if(!Save.isFirst )
        {
            givenAnswersArray = Save.givenAnswersArray;
        }

        if(Save.notAnsweredQuestionsList != null && !Save.isFirst )
        {
            notAnsweredQuestionsList = new List<int>(Save.notAnsweredQuestionsList);

        }

        Save.isFirst = false;

        // With an empty queue this goes straight to the final panel, e.g. when coming back after
        // every question was answered.
        FadeInPanels();

        // Runs last so the start screen covers the scene when gamePlayState is false.
        checkGameState();
    }

    /// <summary>
    /// Grades the dropdowns of questions left unanswered during play; answered rows were already
    /// marked and locked by BuildFinalPanel. Index i of FinalPanelQuestionContainerList is question
    /// i, because BuildFinalPanel adds the rows in order.
    /// </summary>
    private void CheckFinalPanelClick()
    {
        activityData.isChecked = true;
        nextActivityEvent.isEnabled = true;
        EventManager.Instance.Dispatch(nextActivityEvent);
        checkFinalPanel.interactable = false;

        for (var i = 0; i < FinalPanelQuestionContainerList.Count; i++)
        {
            if (givenAnswersArray[i] == "")
            {
                // The caption becomes the stored answer; an untouched dropdown still reads "..."
                // and so is graded wrong.
                givenAnswersArray[i] = FinalPanelQuestionContainerList[i].GetComponent<CrazyGolfQuestionContainer>().
                                                                          dropdown.captionText.text;
                 
                var currentDropValue = FinalPanelQuestionContainerList[i].GetComponent<CrazyGolfQuestionContainer>().dropdown.captionText.text;


                // The first '#' segment of the answer string is the correct option.
                if (currentDropValue == AnswersArray[i].Split(new char[] { '#' })[0])
                {
                    FinalPanelQuestionContainerList[i].GetComponent<CrazyGolfQuestionContainer>().
                                                       correctSign.gameObject.SetActive(true);
                    activityData.score = activityData.score + 1;
                    if( activityData.score == activityData.totalScore)
                    {
                        activityData.isCompleted = true;
                    }
                    UpdateScore();
                }

                else
                {
                    FinalPanelQuestionContainerList[i].GetComponent<CrazyGolfQuestionContainer>().
                                      wrongSign.gameObject.SetActive(true);


                    // Each child of the question text is a blank Text made in BuildFinalPanel, in
                    // blank order, so child j gets part j of the correct answer split on " ... ".
                    for (var j = 0 ; j < FinalPanelQuestionContainerList[i].
                                                                            GetComponent<CrazyGolfQuestionContainer>().questionText.
                                                                                                                                transform.childCount ; j++)
                    {
                        FinalPanelQuestionContainerList[i].GetComponent<CrazyGolfQuestionContainer>().questionText.
                                                                transform.GetChild(j).GetComponent<Text>().text = AnswersArray[i].
                                                                                                                                        Split(new char[] { '#' })[0].
                                                                                                                                                  Split(new[] { " ... " }, System.StringSplitOptions.None)[j];


                    }
                }

                FinalPanelQuestionContainerList[i]. GetComponent<CrazyGolfQuestionContainer>().dropdown.interactable = false;

            }
        }
    }

    /// <summary>
    /// Emptying the queue makes the FadeInPanels call that follows ContinueClick's tween build the
    /// final panel instead of showing another question.
    /// </summary>
    void GoToResultsClick()
    {
        notAnsweredQuestionsList.Clear();
        ContinueClick();
    }




    /// <summary>
    /// Child 0 of each level holds two player variants at indices 0 and 1; only the one matching
    /// the chosen player mode stays active.
    /// </summary>
    public void ActivateSelectedPlayers()
    {
        for (var i = 0 ; i < totalQuestions ; i++)
        {
            Transform QuestionLevelChildren = QuestionLevels[i].transform.GetChild(0);

            for (var j = 0 ; j < 2 ; j++)
            {
                if (j != CrazyGolfPlayerMode.PlayerMode_values.ModePlayerValue )
                {
                    QuestionLevelChildren.GetChild(j).gameObject.SetActive(false);
                }
                else
                {
                    QuestionLevelChildren.GetChild(j).gameObject.SetActive(true);
                }

            }

        }

        CrazyGolfModeManagerScript.Instance.OnEnableModeManager();

    }


    /// <summary>
    /// Sets every answer to "" and appends every question index in order 0..n-1 to the queue, then
    /// refreshes the score labels.
    /// </summary>
    void Initialize()
    {
        for (int i = 0; i < totalQuestions; i++)
        {
            givenAnswersArray[i] = "";
            notAnsweredQuestionsList.Add(i);
        }

        UpdateScore();
        Debug.Log(restart.GetComponentInChildren<Text>().text);
     }


    /// <summary>
    /// A blank is any word containing "_". Each option may hold several parts joined by " ... ",
    /// one per blank, so the n-th blank is measured against part n of every option; every option
    /// therefore needs at least as many parts as its question has blanks.
    /// </summary>
    void CreateSubArrays()
    {
        TextGenerator textGenerator = new TextGenerator();
        TextGenerationSettings settings = QuestionText.GetGenerationSettings(QuestionText.rectTransform.rect.size);

        for (var i = 0; i < totalQuestions; i++)
        {
            wordArray[i] = QuestionArray[i].Split(' ');
            splitAnswersArray[i] = AnswersArray[i].Split('#');
            var answercounter = 0;

            for (var j = 0; j < wordArray[i].Length; j++)
            {
                if (wordArray[i][j].Contains("_"))
                {
                    //Longest answer lenght
                    var maxLength = 0f;

                    foreach (var ans in splitAnswersArray[i])
                    {
                        // Width in pixels under the question text's font settings; the widest part
                        // across all options sets the blank's size.
                        if (textGenerator.GetPreferredWidth(ans.Split(new[] { " ... " }, System.StringSplitOptions.None)[answercounter], settings) > maxLength)
                        {
                            maxLength = textGenerator.GetPreferredWidth(ans.Split(new[] { " ... " }, System.StringSplitOptions.None)[answercounter], settings);
                        }
                    }


                    ///create replacment for answare
                    var replaceString = "___";
                    // One trailing non-underscore character, such as the comma in "___,", is kept
                    // after the new underscores.
                    var extra = "";
                    if ( wordArray[i][j][wordArray[i][j].Length-1] != '_' )
                    {
                        extra = wordArray[i][j][wordArray[i][j].Length - 1].ToString();
                    }


                    // Grows the blank one underscore at a time until it is at least 20 pixels
                    // wider than the widest part, e.g. a 100-pixel part needs a blank of 120
                    // pixels or more.
                    while (textGenerator.GetPreferredWidth(replaceString, settings) < maxLength + 20)
                    {
                        replaceString = replaceString + "_";
                    }

                    wordArray[i][j] = replaceString + extra;

                    answercounter++;

                }
            }

        }
        // Overwrites the options just split with a shuffled copy; the width measuring above does
        // not depend on their order.
        RandomizeAnswersArray();
    }

    /// <summary>
    /// For each question, draws option indices from a shrinking pool without repetition, so each
    /// option lands exactly once in splitAnswersArray[i]; with options A#B#C one draw might give B,
    /// A, C. Random.Range with ints excludes its upper bound, so every remaining pool slot can be
    /// drawn.
    /// </summary>
    void RandomizeAnswersArray()
    {

        for (var i = 0 ; i < totalQuestions ; i++ )
        {
            string[] tempArray = AnswersArray[i].Split('#');
            List<int> tempList = new List<int>(tempArray.Length);
            int[] tempNumberArray = new int[tempArray.Length];

            for (int j = 0; j < tempArray.Length; j++)
            {
                tempList.Add(j);
            }

            for (int k = 0; k < tempNumberArray.Length; k++)
            {
                int randomIndex = Random.Range(0, tempList.Count);
                tempNumberArray[k] = tempList[randomIndex];
                splitAnswersArray[i][k] = tempArray[tempNumberArray[k]];
                tempList.RemoveAt(randomIndex);
            }

        }
    }

    /// <summary>
    /// Commits the held choice and plays the shot; the answer buttons and shot button stay locked
    /// until FadeInPanels resets them for the next question.
    /// </summary>
    public void ShotClick()
    {

        goToResults.interactable = false;

        // The coroutine runs to its first wait at once and reads givenAnswersArray only after 0.85
        // seconds, so the assignment below is in place by then.
        StartCoroutine(StartAnimation());

        givenAnswersArray[Indexing] = tempAns;



        for (var i = 0; i < numOfAns; i++)
        {
            Answers[i].interactable = false;
        }

        shotButton.interactable = false;

        QuestionLevels[Indexing].GetComponentInChildren<Animator>().applyRootMotion = true;

        QuestionLevels[Indexing].GetComponentInChildren<Animator>().Play("motion5");
        GolfBall.GetComponent<TrailRenderer>().enabled = true;

    }


    IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(.85f);
        // Tells the ball animation whether the shot is correct by comparing the committed answer
        // with the first '#' segment.
        CrazyGolfRemoveMyAnimator.RemoveAnimVars.PlayBallAnimation( givenAnswersArray[Indexing] == 
                                                                              AnswersArray[Indexing].Split(new char[] { '#' })[0]);

    }




    /// <summary>
    /// The correct button text turns green and a wrongly chosen one red; a correct answer adds a
    /// point and can complete the activity. The queue head removed at the end is the current
    /// question, since AdjustQuestion took Indexing from it.
    /// </summary>
    public void Check()
    {
        for (var i = 0; i < numOfAns; i++)
        {
            if (Answers[i].GetComponentInChildren<Text>().text == AnswersArray[Indexing].Split(new char[] { '#' })[0])
            {
                Answers[i].GetComponentInChildren<Text>().color = greenColor;
            }

            else if (Answers[i].GetComponentInChildren<Text>().text == givenAnswersArray[Indexing])
            {
                Answers[i].GetComponentInChildren<Text>().color = redColor;
            }
        }



        if (givenAnswersArray[Indexing] == AnswersArray[Indexing].Split(new char[] { '#' })[0])
        {
            activityData.score = activityData.score + 1;
            if( activityData.score == activityData.totalScore )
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

        if (notAnsweredQuestionsList.Count != 0)
        {
            notAnsweredQuestionsList.RemoveAt(0);
        }
    }


    /// <summary>
    /// Slides all three panels to their off-screen offsets over one second. The moves share the
    /// same duration, and the answers panel's completion calls FadeInPanels by method name, so that
    /// name must stay matched.
    /// </summary>
    void FadeOutPanels()
    {

        GolfBall.GetComponent<TrailRenderer>().enabled = false;
        shotButton.interactable = false;

        iTween.MoveTo(ControlPanel, iTween.Hash("x", startXPositionOfControlPanel + 500,
                                                "time", 1,
                                                "islocal", true));

        iTween.MoveTo(QuestionPanel, iTween.Hash("y", startYPositionOfQuestion + 420,
                                                "time", 1,
                                                "islocal", true));

        iTween.MoveTo(AnswersPanel, iTween.Hash("x", startXPositionOfAnswers - 680,
                                                "time", 1,
                                                "islocal", true,
                                                "onComplete", "FadeInPanels",
                                                "onCompleteTarget", gameObject));

    }


    /// <summary>
    /// Clears the previous question's blank Text objects and button state before AdjustQuestion
    /// builds the new ones, or builds the final panel when the queue is empty.
    /// </summary>
    void FadeInPanels()
    {
        if (notAnsweredQuestionsList.Count != 0)
        {
            continueButton.interactable = false;
            DestroyAllGeneratedAnswers();
            ResetAllToInitialState();

            iTween.MoveTo(ControlPanel, iTween.Hash("x", startXPositionOfControlPanel,
                                        "time", 1,
                                        "islocal", true

                                        ));

            iTween.MoveTo(QuestionPanel, iTween.Hash("y", startYPositionOfQuestion,
                                                     "time", 1,
                                                     "islocal", true));

            iTween.MoveTo(AnswersPanel, iTween.Hash("x", startXPositionOfAnswers,
                                        "time", 1,
                                        "islocal", true));

            AdjustQuestion();
        }
        else
        {
            BuildFinalPanel();
        }

    }

    /// <summary>
    /// Moves the current question to the back of the queue, e.g. [2, 3, 4] with Indexing 2 becomes
    /// [3, 4, 2], so it comes back after the others.
    /// </summary>
    void SkipAnswerClick()
    {
        if (notAnsweredQuestionsList.Count != 0)
        {
            notAnsweredQuestionsList.RemoveAt(0);
        }
        notAnsweredQuestionsList.Add(Indexing);

        FadeOutPanels();
    }

    void ContinueClick()
    {
        FadeOutPanels();
    }


    /// <summary>
    /// Builds one row per question: the question text with a Text over each blank, a dropdown of
    /// the shuffled options, and a right or wrong sign on answered questions. The check button ends
    /// up enabled only when at least one question has no answer.
    /// </summary>
    void BuildFinalPanel()
    {
        checkFinalPanel.interactable = false;
        FinalPanel.SetActive(true);
        // A hidden copy measures each word with the final panel's font, so the horizontal offset
        // on the current line can be tracked.
        var tempFinalPanelText = Instantiate(FinalPanelText, FinalPanelQuestionContainer.transform.parent);
        tempFinalPanelText.gameObject.SetActive(false);

        for (var i = 0; i < totalQuestions; i++)
        {
            float maxLineWidthTemp = 0;
            newFinalPanelQuestionContainer = Instantiate(FinalPanelQuestionContainer, FinalPanelQuestionContainer.transform.parent);
            // Sibling index i keeps the rows in question order.
            newFinalPanelQuestionContainer.transform.SetSiblingIndex(i);

            newFinalPanelQuestionContainer.SetActive(true);
            newFinalPanelQuestionContainer.name = "Question" + (i + 1);
            newFinalPanelQuestionContainer.GetComponent<CrazyGolfQuestionContainer>().number.text = (i + 1) + ".";

            FinalPanelQuestionContainerList.Add(newFinalPanelQuestionContainer);

            newFinalPanelText = newFinalPanelQuestionContainer.GetComponent<CrazyGolfQuestionContainer>().questionText;



            var answercounter = 0;


            for (var j = 0; j < wordArray[i].Length; j++)
            {
                tempFinalPanelText.text = wordArray[i][j];

                // A token starting with a newline, or one that would overflow the line width,
                // begins a new line, so the offset restarts at 0.
                if (wordArray[i][j].Contains("\n") || maxLineWidthTemp + tempFinalPanelText.preferredWidth > maxFinalPanelLineWidth)
                {
                    maxLineWidthTemp = 0;
                }

                newFinalPanelText.text = newFinalPanelText.text + wordArray[i][j] + " ";

                if (wordArray[i][j].Contains("_"))
                {
                    placeAnswer = Instantiate(FinalPanelText, newFinalPanelText.transform);
                    placeAnswer.name = "Answer" + (i + 1) + "_" + (answercounter + 1);
                    placeAnswer.alignment = TextAnchor.LowerCenter;

                    placeAnswer.rectTransform.anchorMax = new Vector2(0, 1);
                    placeAnswer.rectTransform.anchorMin = new Vector2(0, 1);


                    placeAnswer.text = wordArray[i][j].Replace(".", "").Replace(",", "").Replace("!", "");
                    // Anchored to the top-left of the question text; y is one line height minus
                    // the text height so far, which puts the blank on the last line written, e.g.
                    // a 30-pixel line in a 90-pixel text gives y = -60.
                    placeAnswer.transform.localPosition = new Vector3(maxLineWidthTemp, placeAnswer.preferredHeight - newFinalPanelText.preferredHeight, 0);
                    // Sized to the underscore string before its text is replaced, so the answer is
                    // centred over the blank's width.
                    placeAnswer.rectTransform.sizeDelta = new Vector2(placeAnswer.preferredWidth, placeAnswer.preferredHeight);

                    // Answered questions, right or wrong, show the correct parts in their blanks;
                    // unanswered ones stay empty, and CheckFinalPanelClick fills them only if they
                    // are graded wrong.
                    if (givenAnswersArray[i] != "")
                    {
                        placeAnswer.text = AnswersArray[i].Split('#')[0].Split(new[] { " ... " }, System.StringSplitOptions.None)[answercounter];
                    }
                    else
                    {
                        placeAnswer.text = "";
                    }

                    answercounter++;

                }

                tempFinalPanelText.text = wordArray[i][j] + " ";

                // The offset grows by the word plus its trailing space, matching what was appended
                // to the question text.
                maxLineWidthTemp = maxLineWidthTemp + tempFinalPanelText.preferredWidth;
            }

            // Options come from splitAnswersArray, so their order is the current shuffle.
            List<string> m_DropOptions = new List<string>(splitAnswersArray[i]);

            newFinalPanelQuestionContainer.GetComponent<CrazyGolfQuestionContainer>().dropdown.AddOptions(m_DropOptions);

            if (givenAnswersArray[i] != "")
            {
                newFinalPanelQuestionContainer.GetComponent<CrazyGolfQuestionContainer>().dropdown.captionText.text = givenAnswersArray[i];
            }
            else
            {
                newFinalPanelQuestionContainer.GetComponent<CrazyGolfQuestionContainer>().dropdown.ChooseNone();
                newFinalPanelQuestionContainer.GetComponent<CrazyGolfQuestionContainer>().dropdown.captionText.text = "...";
            }



            if (givenAnswersArray[i] != "" )
            {
                if (givenAnswersArray[i] == AnswersArray[i].Split('#')[0])
                {
                    newFinalPanelQuestionContainer.GetComponent<CrazyGolfQuestionContainer>().
                                                         correctSign.gameObject.SetActive(true);
                }

                else
                {
                    newFinalPanelQuestionContainer.GetComponent<CrazyGolfQuestionContainer>().
                                                         wrongSign.gameObject.SetActive(true);
                }

                newFinalPanelQuestionContainer.GetComponent<CrazyGolfQuestionContainer>()
                                                .dropdown.interactable = false;
            }
            else
            {
                checkFinalPanel.interactable = true;
            }

        }

        Destroy(tempFinalPanelText.gameObject);

    }



    /// <summary>
    /// Lays out the queue head's question. Each blank becomes a separate empty Text placed at the
    /// blank's offset on its line, tracked with a hidden measuring copy, and is stored in
    /// AnswersTextList so it can be destroyed later.
    /// </summary>
    void AdjustQuestion()
    {
        CrazyGolfRemoveMyAnimator.RemoveAnimVars.EnableMyAnimator();

        if (notAnsweredQuestionsList.Count != 0)
        {
            // Hides the previous question's level before Indexing changes.
            QuestionLevels[Indexing].gameObject.SetActive(false);
            Indexing = notAnsweredQuestionsList[0];

            numOfAns = splitAnswersArray[Indexing].Length;

            for (var i = 0; i < Answers.Length; i++)
            {
                if (i < numOfAns)
                {
                    Answers[i].gameObject.SetActive(true);
                }
                else
                {
                    Answers[i].gameObject.SetActive(false);
                }
            }

            // The ball's idle clip is chosen by question index, e.g. Indexing 3 plays
            // "Ball_Idle_3".
            CrazyGolfRemoveMyAnimator.RemoveAnimVars.MyAnimator.Play("Ball_Idle_" + Indexing.ToString());

            // Puts the active player back at the pose recorded in Start, clearing any movement
            // left by the root motion of an earlier shot.
            QuestionLevels[Indexing].transform.GetChild(0).GetChild(CrazyGolfPlayerMode.PlayerMode_values.ModePlayerValue).transform.localPosition = currentQuestionPlayerPosition;
            QuestionLevels[Indexing].transform.GetChild(0).GetChild(CrazyGolfPlayerMode.PlayerMode_values.ModePlayerValue).transform.localRotation = currentQuestionPlayerRotation;


            QuestionLevels[Indexing].gameObject.SetActive(true);
        }


        QuestionText.text = "";

        var answercounter = 0;
        var maxLineWidthTemp = 0f;


        var tempQuestionText = Instantiate(QuestionText, QuestionText.transform.parent);
        tempQuestionText.gameObject.SetActive(false);

        for (var j = 0; j < wordArray[Indexing].Length; j++)
        {
            tempQuestionText.text = wordArray[Indexing][j];

            if (wordArray[Indexing][j].Contains("\n") || maxLineWidthTemp + tempQuestionText.preferredWidth > maxLineWidth)
            {
                maxLineWidthTemp = 0;
            }


            if (!wordArray[Indexing][j].Contains("_"))
            {
                QuestionText.text = QuestionText.text + wordArray[Indexing][j] + " ";
            }
            else
            {

                placeAnswer = Instantiate(QuestionText, QuestionText.transform.parent);

                placeAnswer.name = "Answer" + (answercounter + 1);
                // Same y as the question text, with x offset by the width already used on the
                // current line.
                placeAnswer.transform.localPosition = new Vector3(QuestionText.transform.localPosition.x + maxLineWidthTemp, QuestionText.transform.localPosition.y, 0);

                placeAnswer.alignment = TextAnchor.LowerCenter;

                placeAnswer.text = wordArray[Indexing][j].Replace(".", "").Replace(",", "").Replace("!", "");

                QuestionText.text = QuestionText.text + wordArray[Indexing][j] + " ";



                // The height is the question's height so far, and bottom alignment sets the text on
                // the last line so far, the blank's own.
                placeAnswer.GetComponent<RectTransform>().sizeDelta = new Vector2(placeAnswer.preferredWidth, QuestionText.preferredHeight);

                // Cleared after sizing, so the Text stays as an empty slot over the blank.
                placeAnswer.text = "";

                AnswersTextList.Add(placeAnswer);
                answercounter++;
            }

            tempQuestionText.text = wordArray[Indexing][j] + " ";

            maxLineWidthTemp = maxLineWidthTemp + tempQuestionText.preferredWidth;

        }
        Destroy(tempQuestionText.gameObject);

        Number.text = (Indexing + 1) + ".";
        ShowAnswers();


    }

    /// <summary>
    /// Fills the first numOfAns buttons with the current question's shuffled options.
    /// </summary>
    void ShowAnswers()
    {
        for (var i = 0; i < numOfAns; i++)
        {
            Answers[i].GetComponentInChildren<Text>().text = splitAnswersArray[Indexing][i];
        }
    }

    /// <summary>
    /// Destroys the final panel rows, then either replays only the wrong or unanswered questions
    /// or, after a full score, resets the whole activity and returns to the start screen. An
    /// attempt is counted only when the check button is disabled, i.e. after the final panel was
    /// checked or when it had nothing to check.
    /// </summary>
    void RestartClick()
    {
        foreach (var finalPanelQuestionContainer in FinalPanelQuestionContainerList)
        {
            Destroy(finalPanelQuestionContainer.gameObject);
        }

        FinalPanelQuestionContainerList.Clear();
        FinalPanel.SetActive(false);

        if (!checkFinalPanel.interactable)
        {
            activityData.attempts++;
        }

        if (activityData.score != totalQuestions)
        {
            FindWrongAnswers();
            // Both fields now hold the same list, so removing questions during the replay also
            // shrinks wrongAnswersGiven.
            notAnsweredQuestionsList = wrongAnswersGiven;
            FadeInPanels();
        }
        else
        {
            for(var i = 0 ; i < QuestionLevels.Count ; i++ )
            {
                // Every level's child 1 is shown and child 2 hidden before the fresh round.
                QuestionLevels[i].transform.GetChild(1).gameObject.SetActive(true);
                QuestionLevels[i].transform.GetChild(2).gameObject.SetActive(false);
            }
            activityData.isChecked = false;
            nextActivityEvent.isEnabled = false;
            EventManager.Instance.Dispatch(nextActivityEvent);
            activityData.isCompleted = false;
            // With gamePlayState false, checkGameState below shows the start scene and hides the
            // game scene right after it is activated.
            Save.gamePlayState = false;
            Save.notAnsweredQuestionsList = null;
            activityData.score = 0;
            
            QuestionLevels[Indexing].SetActive(false);
            Initialize();
            FadeInPanels();
            gameScene.SetActive(true);
            checkGameState();
        }
        // Runs after FadeInPanels has already filled the buttons, so the new order applies to
        // later questions and to the next final panel.
        RandomizeAnswersArray();

        GolfBall.GetComponent<TrailRenderer>().enabled = false;
    }

    /// <summary>
    /// Clears and queues every question whose stored answer differs from the correct one, which
    /// includes unanswered questions stored as "".
    /// </summary>
    void FindWrongAnswers()
    {
        for (var i = 0; i < totalQuestions; i++)
        {
            if (givenAnswersArray[i] != AnswersArray[i].Split('#')[0])
            {
                givenAnswersArray[i] = "";
                wrongAnswersGiven.Add(i);
            }
        }
    }

    /// <summary>
    /// Holds the chosen option's text; nothing reaches givenAnswersArray until ShotClick.
    /// </summary>
    public void StoreGivenAnswers(string currentGivenAnswer)
    {
        tempAns = currentGivenAnswer;
    }

    /// <summary>
    /// Runs from FadeInPanels before AdjustQuestion updates numOfAns, so it restores the colour and
    /// clickability of the buttons the previous question used.
    /// </summary>
    public void ResetAllToInitialState()
    {
        for (var i = 0 ; i < numOfAns ; i++)
        {
            Answers[i].GetComponentInChildren<Text>().color = initialColor;
            Answers[i].interactable = true;
        }
    }

    /// <summary>
    /// Removes the blank Text objects that AdjustQuestion made for the previous question.
    /// </summary>
    void DestroyAllGeneratedAnswers()
    {
        for (var i = 0 ; i < AnswersTextList.Count ; i++)
        {
            Destroy(AnswersTextList[i].gameObject);
        }

        AnswersTextList.Clear();
    }

    /// <summary>
    /// Writes the same "score/total" string, e.g. "3/5", to both score labels, and labels the
    /// restart button "RESTART" on a full score and "TRY AGAIN" otherwise.
    /// </summary>
    void UpdateScore()
    {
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

    /// <summary>
    /// Copies the answers and the queue into the save object, and writes it to storage only when
    /// the scene enables saving, under the key Awake loaded from.
    /// </summary>
    void OnDestroy()
    {

        Save.givenAnswersArray = givenAnswersArray;
        Save.notAnsweredQuestionsList = new List<int>(notAnsweredQuestionsList);

        if (SD.enableSave)
        {
            SaveLoadManager.Instance.Save<GolfSave>(SD.lessonID + SD.sceneID, Save);
        }
    }
}
