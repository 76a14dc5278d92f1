/*
 * Runs a fill-in-the-gap multiple-choice quiz. Awake reads the questions and their '#'-separated
 * option sets, where the first option is the correct one, and loads the CowSave state. Start
 * widens each gap to fit its longest option, shuffles the options, hides the panels and restores
 * saved progress. Questions are served from the head of notAnsweredQuestionsList: AdjustQuestion
 * lays out the gap overlays, ShotClick commits the choice and triggers the CowGameManager win or
 * loss animation, and Check scores it. When the queue is empty, BuildFinalPanel lists every
 * question, and RestartClick either requeues the wrong answers or resets the whole game.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using lib;

public class SpaceCowGameSceneScript : MonoBehaviour {

    /// <summary>
    /// Check colours the correct option green and a wrongly chosen option red.
    /// </summary>
    Color greenColor = new Color32(21, 122, 0, 255);
    Color redColor = new Color32(192, 0, 0, 255);
    /// <summary>
    /// Set in Awake, so it points to the most recently awoken instance.
    /// </summary>
    public static SpaceCowGameSceneScript MyGamevars = null;
    public Text QuestionText; // set from inspector;
    [SerializeField]
    private Text Number;
    [SerializeField]
    public Button[] Answers; // number of objects in Answers array is specified from the inspector;
    public GameObject QuestionPanel; // set from inspector;
    public GameObject AnswersPanel; // set from inspector;
    [SerializeField]
    private Button skipAnswer;
    [SerializeField]
    private Button shotButton;
    [SerializeField]
    private Button continueButton;
    [SerializeField]
    private GameObject ControlPanel; // set from inspector;
    [SerializeField]
    private GameObject FinalPanel;
    [SerializeField]
    private GameObject startScene;
    [SerializeField]
    private GameObject gameScene;
    [SerializeField]
    private Button restart;
    [SerializeField]
    private Button goToResults;
    [SerializeField]
    private Button checkFinalPanel;

    /// <summary>
    /// These are the panels' shown positions. Start and FadeOutPanels push the panels 680 up or 400
    /// right to hide them, and FadeInPanels tweens them back.
    /// </summary>
    private float startYPositionOfQuestion;
    private float startYPositionOfAnswers;
    private float startXPositionOfControlPanel;
    private float startXPositionOfQuestionText;
    /// <summary>
    /// These widths drive the line-wrap estimates that place the gap overlays.
    /// </summary>
    private float maxFinalPanelLineWidth;
    private float maxLineWidth;
    /// <summary>
    /// Index of the question now on screen, taken from the head of notAnsweredQuestionsList in
    /// AdjustQuestion.
    /// </summary>
    private int Indexing;

    /// <summary>
    /// Set in AdjustQuestion. The loops over Answers go up to this count, so Answers needs at least
    /// this many buttons.
    /// </summary>
    private static int numOfAns; // numberOf possible answers per gap specified in MultipleChoice.cs 'answers' property
    private static int totalQuestions; // total number of questions

    public Text scoreText;
    public Text finalScoreText;
    public GameObject FinalPanelQuestionContainer;
    private GameObject newFinalPanelQuestionContainer;
    private Text FinalPanelText;

    public List<Text> QuestionTextList = new List<Text>();
    public List<Text> AnswersTextList = new List<Text>();
    /// <summary>
    /// Queue of question indices; the head is the one shown, and skipping moves it to the tail.
    /// </summary>
    public List<int> notAnsweredQuestionsList = new List<int>();
    /// <summary>
    /// FindWrongAnswers appends to this list, and RestartClick then uses the same list object as
    /// the new queue.
    /// </summary>
    private List<int> wrongAnswersGiven = new List<int>();
    private List<GameObject> FinalPanelQuestionContainerList = new List<GameObject>();
    private Color initialColor;
    /// <summary>
    /// Holds the chosen option text for each question; an empty string marks the question as
    /// unanswered.
    /// </summary>
    private string[] givenAnswersArray;
    private Text newFinalPanelText;
    private Text placeAnswer;
    /// <summary>
    /// Holds the option from the last StoreGivenAnswers call until ShotClick commits it.
    /// </summary>
    private string tempAns;
    /// <summary>
    /// Holds each question split on spaces, with every gap word replaced by an underscore run sized
    /// to its widest option.
    /// </summary>
    private string[][] wordArray;
    /// <summary>
    /// Holds the shuffled options for each question. AnswersArray keeps the original order, so
    /// element 0 there is still the correct answer.
    /// </summary>
    private string[][] splitAnswersArray;
    private string[] QuestionArray;
    private string[] AnswersArray;


    public MultipleChoiceData Data;
    public SceneData SD;
    public ActivityData activityData;
    public CowSave Save = new CowSave();
    private NextActivityEvent nextActivityEvent = new NextActivityEvent();

    void Awake() {
        MyGamevars = this;

        Data = (MultipleChoiceData)FindObjectOfType(typeof(MultipleChoiceData));
        QuestionArray = Data.questions;
        AnswersArray = Data.answers;

        // A space is added before each newline, so splitting on ' ' puts the "\n" at the start of
        // the next word. "cat.\nThe" becomes "cat." and "\nThe", and the layout loops then restart
        // lineWidth on that word.
        for (int a = 0; a < QuestionArray.Length; a++) {
            if (QuestionArray[a].Contains("\n")) {
                QuestionArray[a] = QuestionArray[a].Replace("\n", " \n");
            }
        }

        // AnswersArray is indexed with the same question index, so it must have at least this many
        // entries.
        totalQuestions = QuestionArray.Length;
        wordArray = new string[totalQuestions][];
        splitAnswersArray = new string[totalQuestions][];
        givenAnswersArray = new string[totalQuestions];

        SD = (SceneData)FindObjectOfType(typeof(SceneData));

        activityData = SD.activityData;

        // Save is handed to the loader under the key lessonID + sceneID; Start later reads
        // isFirst, givenAnswersArray and notAnsweredQuestionsList from it.
        SaveLoadManager.Instance.Load<CowSave>(SD.lessonID + SD.sceneID, Save);
    }

    private void checkGameState() {
        // This only switches to the start scene; when gamePlayState is true it leaves both scenes
        // as they are.
        if (!Save.gamePlayState) {
            startScene.SetActive(true);
            gameScene.SetActive(false);
        }
    }

    private void OnEnable() {
        //sets the selected player to be visible in startScene
        if (ModeSelected.Instance) {
            ModeSelected.Instance.SetSelectedPlayer();
        }
    }

    void Start() {
        checkGameState();
        // Must run after Awake has allocated wordArray and splitAnswersArray, and it measures text
        // using QuestionText's generation settings.
        CreateSubArrays();

        FinalPanelText = FinalPanelQuestionContainer.GetComponent<SpaceCowQuestionContainer>().questionText;
        maxLineWidth = QuestionText.rectTransform.rect.width;
        maxFinalPanelLineWidth = FinalPanelText.rectTransform.rect.width;
        initialColor = Answers[0].GetComponentInChildren<Text>().color;

        startYPositionOfQuestion = QuestionPanel.transform.localPosition.y;
        startYPositionOfAnswers = AnswersPanel.transform.localPosition.y;
        startXPositionOfControlPanel = ControlPanel.transform.localPosition.x;

        // All three panels start hidden, and FadeInPanels slides them back to the positions
        // recorded above.
        QuestionPanel.transform.localPosition = new Vector3(QuestionPanel.transform.localPosition.x, startYPositionOfQuestion + 680, QuestionPanel.transform.localPosition.z);
        ControlPanel.transform.localPosition = new Vector3(startXPositionOfControlPanel + 400, ControlPanel.transform.localPosition.y, ControlPanel.transform.localPosition.z);
        AnswersPanel.transform.localPosition = new Vector3(AnswersPanel.transform.localPosition.x, startYPositionOfAnswers + 680, AnswersPanel.transform.localPosition.z);

        shotButton.onClick.AddListener(ShotClick);
        skipAnswer.onClick.AddListener(SkipAnswerClick);
        continueButton.onClick.AddListener(ContinueClick);
        restart.onClick.AddListener(RestartClick);
        goToResults.onClick.AddListener(GoToResultsClick);
        checkFinalPanel.onClick.AddListener(CheckFinalPanelClick);

        // Initialize queues every question and clears the answers; on a later visit the saved
        // values below then replace both.
        Initialize();

        if (!Save.isFirst) {
            givenAnswersArray = Save.givenAnswersArray;
        }

        if (Save.notAnsweredQuestionsList != null && !Save.isFirst) {
            notAnsweredQuestionsList = new List<int>(Save.notAnsweredQuestionsList);
        }

        // An empty saved queue means every question was handled, so FadeInPanels goes straight to
        // the final panel.
        if (Save.notAnsweredQuestionsList != null && Save.notAnsweredQuestionsList.Count == 0 && !Save.isFirst) {
            FadeInPanels();
        }

        Save.isFirst = false;

        ModeSelected.Instance.SetSelectedPlayer();
    }

    private void CheckFinalPanelClick() {
        activityData.isChecked = true;
        nextActivityEvent.isEnabled = true;
        lib.EventManager.Instance.Dispatch(nextActivityEvent);
        checkFinalPanel.interactable = false;
        // Container a matches question a, because BuildFinalPanel adds the containers in question
        // order. Only questions still blank are graded here, using the dropdown caption as the
        // answer.
        for (int a = 0; a < FinalPanelQuestionContainerList.Count; a++) {
            if (givenAnswersArray[a] == "") {
                givenAnswersArray[a] = FinalPanelQuestionContainerList[a].GetComponent<SpaceCowQuestionContainer>().dropdown.captionText.text;
                if (FinalPanelQuestionContainerList[a].GetComponent<SpaceCowQuestionContainer>().dropdown.captionText.text == AnswersArray[a].Split('#')[0]) {
                    FinalPanelQuestionContainerList[a].GetComponent<SpaceCowQuestionContainer>().correctSign.gameObject.SetActive(true);
                    activityData.score++;
                    UpdateScore();
                }
                else {
                    FinalPanelQuestionContainerList[a].GetComponent<SpaceCowQuestionContainer>().wrongSign.gameObject.SetActive(true);
                    // For a wrong pick, each gap overlay shows the matching " ... " part of the
                    // correct option: with "went ... home", child 0 gets "went" and child 1 gets
                    // "home".
                    for (int b = 0; b < FinalPanelQuestionContainerList[a].GetComponent<SpaceCowQuestionContainer>().questionText.transform.childCount; b++) {
                        FinalPanelQuestionContainerList[a].GetComponent<SpaceCowQuestionContainer>().questionText.transform.GetChild(b).GetComponent<Text>().text
                            = AnswersArray[a].Split('#')[0].Split(new string[] { " ... " }, System.StringSplitOptions.None)[b];
                    }
                }
                FinalPanelQuestionContainerList[a].GetComponent<SpaceCowQuestionContainer>().dropdown.interactable = false;
            }
        }

        // Completion is flagged here and in Check, whichever scoring step brings the score up to
        // totalScore.
        if (activityData.score == activityData.totalScore) {
            activityData.isCompleted = true;
        }
    }

    private void GoToResultsClick() {
        // With the queue emptied, ContinueClick leads through FadeOutPanels to FadeInPanels, which
        // builds the final panel; unanswered questions appear there with live dropdowns.
        notAnsweredQuestionsList.Clear();
        ContinueClick();
    }

    // This method creates a new array of all words contained in the question
    private void CreateSubArrays() {
        TextGenerator textGen = new TextGenerator();
        TextGenerationSettings settings = QuestionText.GetGenerationSettings(QuestionText.rectTransform.rect.size);

        // For gap number counter in a question, every option is split on " ... " and its
        // counter-th part is measured. Each option therefore needs at least as many parts as the
        // question has gaps.
        for (int a = 0; a < totalQuestions; a++) {
            wordArray[a] = QuestionArray[a].Split(' ');
            splitAnswersArray[a] = AnswersArray[a].Split('#');
            int counter = 0;
            for (int b = 0; b < wordArray[a].Length; b++) {
                if (wordArray[a][b].Contains("_")) {
                    float maxGapLenght = 0;

                    foreach (string g in splitAnswersArray[a]) {
                        if (textGen.GetPreferredWidth(g.Split(new string[] { " ... " }, System.StringSplitOptions.None)[counter], settings) > maxGapLenght) { // choose the longes word for this -- blank
                            maxGapLenght = textGen.GetPreferredWidth(g.Split(new string[] { " ... " }, System.StringSplitOptions.None)[counter], settings);
                        }
                    }

                    string blanks = "___";
                    string punctuation = "";
                    // Only the last character is kept as punctuation, so "___." keeps "." and
                    // "___?!" keeps only "!".
                    if (wordArray[a][b][wordArray[a][b].Length - 1] != '_') {
                        punctuation = wordArray[a][b][wordArray[a][b].Length - 1].ToString();
                    }

                    // With options "ran" and "walked", the run grows from "___" until it is at
                    // least as wide as "walked" plus 20 units.
                    while (textGen.GetPreferredWidth(blanks, settings) < maxGapLenght + 20) {
                        blanks += "_";
                    }

                    wordArray[a][b] = blanks + punctuation;

                    counter++;
                }
            }
        }

        RandomizeAnswersArray();
    }

    // This function randomizes the array with possible answers per gap
    private void RandomizeAnswersArray() {
        // Indices are drawn without replacement from a shrinking list, which gives a random order
        // of the options. The result is written into splitAnswersArray in place, and RestartClick
        // calls this again to reshuffle.
        for (int a = 0; a < totalQuestions; a++) {
            string[] tempArr = AnswersArray[a].Split('#');
            List<int> list = new List<int>(tempArr.Length);
            int[] arr = new int[tempArr.Length];

            for (int b = 0; b < tempArr.Length; b++) {
                list.Add(b);
            }

            for (int c = 0; c < arr.Length; c++) {
                int randomSpot = Random.Range(0, list.Count);
                arr[c] = list[randomSpot];

                splitAnswersArray[a][c] = tempArr[arr[c]];
                list.RemoveAt(randomSpot);
            }
        }
    }

    // This function initializes all gaps as unanswered
    private void Initialize() {
        // This appends, so the queue should be empty beforehand; otherwise indices are duplicated.
        for (int a = 0; a < totalQuestions; a++) {
            notAnsweredQuestionsList.Add(a);
            givenAnswersArray[a] = "";
        }
        UpdateScore();
    }

    //Executes the shot behaviour with the given answer
    public void ShotClick() {
        // goToResults stays disabled until Check turns it back on.
        goToResults.interactable = false;
        givenAnswersArray[Indexing] = tempAns;

        for (int a = 0; a < numOfAns; a++) {
            Answers[a].interactable = false;
        }

        // Correct means an exact string match with the first '#' option. Only the animation is
        // chosen here; the score is added in Check.
        if (givenAnswersArray[Indexing] == AnswersArray[Indexing].Split('#')[0]) {
            CowGameManager.MyVars.ActSpaceShipWin();
        }
        else {
            CowGameManager.MyVars.ActSpacShipLos();
        }

        shotButton.interactable = false;
    }

    // Checks if the given answer is correct and colourizes the possible answers
    //then fades in(or out) the next panels
    public void Check() {
        // Only the correct button and the chosen wrong button change colour;
        // ResetAllToInitialState restores them.
        for (int a = 0; a < numOfAns; a++) {
            if (Answers[a].GetComponentInChildren<Text>().text == AnswersArray[Indexing].Split('#')[0]) {
                Answers[a].GetComponentInChildren<Text>().color = greenColor;
            }
            else if (Answers[a].GetComponentInChildren<Text>().text == givenAnswersArray[Indexing]) {
                Answers[a].GetComponentInChildren<Text>().color = redColor;
            }
        }

        if (givenAnswersArray[Indexing] == AnswersArray[Indexing].Split('#')[0]) {
            activityData.score++;
            if (activityData.score == activityData.totalScore) {
                activityData.isCompleted = true;
            }
            UpdateScore();
        }
        continueButton.interactable = true;
        goToResults.interactable = true;
        activityData.isChecked = true;
        nextActivityEvent.isEnabled = true;
        lib.EventManager.Instance.Dispatch(nextActivityEvent);
        // The head is the question just answered, because AdjustQuestion took Indexing from it.
        if (notAnsweredQuestionsList.Count != 0) {
            notAnsweredQuestionsList.RemoveAt(0);
        }
    }


    // This function animates the Answers and the Questions panel.
    // If all answers are checked it prints the final results on Quatavel's whiteboard.
    private void FadeOutPanels() {
        // The panels slide out in both cases. When nothing is left in the queue, the final panel
        // is built right away.
        if (notAnsweredQuestionsList.Count != 0) {
            CowGameManager.MyVars.MyContinueSpaceShip();
        }
        else {
            FadeInPanels();
        }

        shotButton.interactable = false;
        iTween.MoveTo(ControlPanel, iTween.Hash("x", startXPositionOfControlPanel + 400, "time", 1, "islocal", true));
        iTween.MoveTo(QuestionPanel, iTween.Hash("y", startYPositionOfQuestion + 680, "time", 1, "islocal", true));
        iTween.MoveTo(AnswersPanel, iTween.Hash("y", startYPositionOfAnswers + 680, "time", 1, "islocal", true));
    }

    public void FadeInPanels() {
        // The previous question's overlays and button colours are cleared before AdjustQuestion
        // builds the new ones.
        if (notAnsweredQuestionsList.Count != 0) {
            continueButton.interactable = false;
            DestroyAllGeneratedAnswers();
            ResetAllToInitialState();

            iTween.MoveTo(ControlPanel, iTween.Hash("x", startXPositionOfControlPanel, "time", 1, "islocal", true));
            iTween.MoveTo(QuestionPanel, iTween.Hash("y", startYPositionOfQuestion, "time", 1, "islocal", true));
            iTween.MoveTo(AnswersPanel, iTween.Hash("y", startYPositionOfAnswers, "time", 1, "islocal", true));

            AdjustQuestion();
        }
        else {
            BuildFinalPanel();
            //When the user answers everything correctly, the cow and the spaceship return to idle
            if (activityData.score == totalQuestions) {
                CowGameManager.MyVars.Cow_Players[CowGameManager.MyVars.MyCounterStep].GetComponent<Animator>().Play("CowIdle");
                CowGameManager.MyVars.MyCounterStep = 0;
                CowGameManager.MyVars.SpaceShip.GetComponent<Animator>().Play("ContainerIDle");
            }
        }
    }

    //Marks the answer as not answered and move to next question
    private void SkipAnswerClick() {
        // The current index is appended before FadeOutPanels runs, so that call never sees an
        // empty queue. With one question left, [3] becomes [3,3], the ship continues, and removing
        // the head leaves [3], so a skipped last question returns.
        notAnsweredQuestionsList.Add(Indexing);
        FadeOutPanels();
        if (notAnsweredQuestionsList.Count != 0) {
            notAnsweredQuestionsList.RemoveAt(0);
        }
    }

    private void ContinueClick() {
        FadeOutPanels();
    }

    private void BuildFinalPanel() {
        // This stays disabled unless a question below turns out to be unanswered.
        checkFinalPanel.interactable = false;

        FinalPanel.SetActive(true);

        // A hidden clone used only to measure word widths; it is destroyed at the end.
        Text tempText = Instantiate(FinalPanelText, FinalPanelQuestionContainer.transform.parent);
        tempText.gameObject.SetActive(false);

        // Creates a gameObject with a Text component for each question;
        for (int a = 0; a < totalQuestions; a++) {
            float lineWidth = 0;

            newFinalPanelQuestionContainer = Instantiate(FinalPanelQuestionContainer, FinalPanelQuestionContainer.transform.parent);
            // The containers take sibling indices 0, 1, 2 in order, ahead of the template.
            newFinalPanelQuestionContainer.transform.SetSiblingIndex(a);
            newFinalPanelQuestionContainer.SetActive(true);
            newFinalPanelQuestionContainer.name = "Question" + (a + 1);
            newFinalPanelQuestionContainer.GetComponent<SpaceCowQuestionContainer>().number.text = (a + 1) + ".";

            FinalPanelQuestionContainerList.Add(newFinalPanelQuestionContainer);

            newFinalPanelText = newFinalPanelQuestionContainer.GetComponent<SpaceCowQuestionContainer>().questionText;

            //Creates a gameObject with a Text component for each gap;
            int tempCounter = 0;
            for (int b = 0; b < wordArray[a].Length; b++) {
                tempText.text = wordArray[a][b];
                // This estimates where Text wraps: the running x offset restarts on an explicit
                // newline or when the next word would overflow, so each overlay lines up with its
                // gap.
                if (wordArray[a][b].Contains("\n") || lineWidth + tempText.preferredWidth > maxFinalPanelLineWidth) {
                    lineWidth = 0;
                }
                newFinalPanelText.text += wordArray[a][b] + " ";
                if (wordArray[a][b].Contains("_")) {
                    placeAnswer = Instantiate(FinalPanelText, newFinalPanelText.transform);
                    placeAnswer.name = "Answer" + (a + 1) + "_" + (tempCounter + 1);
                    placeAnswer.alignment = TextAnchor.LowerCenter;
                    placeAnswer.rectTransform.anchorMax = new Vector2(0, 1);
                    placeAnswer.rectTransform.anchorMin = new Vector2(0, 1);
                    // Underscores are put in temporarily so preferredWidth gives the overlay the
                    // gap's width. The text is then replaced with the correct part for answered
                    // questions, or cleared.
                    placeAnswer.text = wordArray[a][b].Replace(".", "").Replace(",", "").Replace("!", "");
                    // The text so far ends with this gap, so its height minus one line's height
                    // gives the downward offset from the top-left anchor to the gap's line.
                    placeAnswer.transform.localPosition = new Vector3(lineWidth, placeAnswer.preferredHeight - newFinalPanelText.preferredHeight, 0);
                    placeAnswer.rectTransform.sizeDelta = new Vector2(placeAnswer.preferredWidth, placeAnswer.preferredHeight);
                    if (givenAnswersArray[a] != "") {
                        placeAnswer.text = AnswersArray[a].Split('#')[0].Split(new string[] { " ... " }, System.StringSplitOptions.None)[tempCounter];
                    }
                    else {
                        placeAnswer.text = "";
                    }
                    tempCounter++;
                }

                tempText.text = wordArray[a][b] + " ";
                lineWidth += tempText.preferredWidth;
            }

            List<string> tempList = new List<string>(splitAnswersArray[a]);
            // The dropdown lists the options in their shuffled order.
            newFinalPanelQuestionContainer.GetComponent<SpaceCowQuestionContainer>().dropdown.AddOptions(tempList);
            if (givenAnswersArray[a] != "") {
                newFinalPanelQuestionContainer.GetComponent<SpaceCowQuestionContainer>().dropdown.captionText.text = givenAnswersArray[a];
            }
            else {
                newFinalPanelQuestionContainer.GetComponent<SpaceCowQuestionContainer>().dropdown.ChooseNone();
                // An unanswered question shows "..." as its caption until the player picks an
                // option.
                newFinalPanelQuestionContainer.GetComponent<SpaceCowQuestionContainer>().dropdown.captionText.text = "...";
            }

            if (givenAnswersArray[a] != "") {
                if (givenAnswersArray[a] == AnswersArray[a].Split('#')[0]) {
                    newFinalPanelQuestionContainer.GetComponent<SpaceCowQuestionContainer>().correctSign.gameObject.SetActive(true);
                }
                else {
                    newFinalPanelQuestionContainer.GetComponent<SpaceCowQuestionContainer>().wrongSign.gameObject.SetActive(true);
                }
                newFinalPanelQuestionContainer.GetComponent<SpaceCowQuestionContainer>().dropdown.interactable = false;
            }
            else {
                // One unanswered question is enough to enable the check button.
                checkFinalPanel.interactable = true;
            }
        }

        Destroy(tempText.gameObject);
    }

    // This function adjusts the right question from QuestionArry on Quatavel's question panel as well as the answers 
    private void AdjustQuestion() {
        if (notAnsweredQuestionsList.Count != 0) {
            // If the queue is empty, Indexing keeps its previous value and that question is laid
            // out again.
            Indexing = notAnsweredQuestionsList[0];
            numOfAns = splitAnswersArray[Indexing].Length;

            // Only as many buttons are shown as the question has options.
            for (int a = 0; a < Answers.Length; a++) {
                if (a < numOfAns) {
                    Answers[a].gameObject.SetActive(true);
                }
                else {
                    Answers[a].gameObject.SetActive(false);
                }
            }
        }

        QuestionText.text = "";

        int tempCounter = 0;
        float lineWidth = 0;

        Text tempText = Instantiate(QuestionText, QuestionText.transform.parent);
        tempText.gameObject.SetActive(false);

        for (int a = 0; a < wordArray[Indexing].Length; a++) {
            tempText.text = wordArray[Indexing][a];
            if (wordArray[Indexing][a].Contains("\n") || lineWidth + tempText.preferredWidth > maxLineWidth) {
                lineWidth = 0;
            }
            // Gap words go into the main text as underscores too, so the visible blank line and
            // its overlay take the same width.
            if (!wordArray[Indexing][a].Contains("_")) {
                QuestionText.text += wordArray[Indexing][a] + " ";
            }
            else {
                placeAnswer = Instantiate(QuestionText, QuestionText.transform.parent);
                placeAnswer.name = "Answer" + (tempCounter + 1);
                placeAnswer.transform.localPosition = new Vector3(QuestionText.transform.localPosition.x + lineWidth, QuestionText.transform.localPosition.y, 0);
                placeAnswer.alignment = TextAnchor.LowerCenter;
                placeAnswer.text = wordArray[Indexing][a].Replace(".", "").Replace(",", "").Replace("!", "");
                QuestionText.text += wordArray[Indexing][a] + " ";

                // Creates a placeholder text component the right size for each placeholder gap
                placeAnswer.GetComponent<RectTransform>().sizeDelta = new Vector2(placeAnswer.preferredWidth, QuestionText.preferredHeight);
                placeAnswer.text = "";
                AnswersTextList.Add(placeAnswer);

                tempCounter++;
            }
            tempText.text = wordArray[Indexing][a] + " ";
            lineWidth += tempText.preferredWidth;
        }

        Destroy(tempText.gameObject);
        Number.text = (Indexing + 1) + ".";
        ShowAnswers();
    }


    //Shows the possivle answers on the panel
    private void ShowAnswers() {
        for (int a = 0; a < numOfAns; a++) {
            // Button a shows shuffled option a of the current question.
            Answers[a].GetComponentInChildren<Text>().text = splitAnswersArray[Indexing][a];
        }
    }

    private void RestartClick() {
        foreach (GameObject r in FinalPanelQuestionContainerList) {
            Destroy(r.gameObject);
        }

        FinalPanelQuestionContainerList.Clear();
        FinalPanel.SetActive(false);

        // An attempt is counted only when the check button is disabled, which happens once no
        // dropdown is left to check.
        if (checkFinalPanel.interactable == false) {
            activityData.attempts++;
        }

        // With a less than full score, every wrong or blank question is cleared and queued again.
        // With a full score, all state is reset, Initialize queues every question, and the start
        // scene is shown.
        if (activityData.score != totalQuestions) {
            CowGameManager.MyVars.MyContinueSpaceShip();
            FindWrongAnswers();
            notAnsweredQuestionsList = wrongAnswersGiven;
        }
        else {
            activityData.isChecked = false;
            nextActivityEvent.isEnabled = false;
            lib.EventManager.Instance.Dispatch(nextActivityEvent);
            activityData.isCompleted = false;
            Save.gamePlayState = false;
            Save.notAnsweredQuestionsList = null;
            activityData.score = 0;
            Initialize();
            gameScene.SetActive(true);
            checkGameState();
        }

        // The options are shuffled again, so the order differs on the next round.
        RandomizeAnswersArray();
    }

    private void FindWrongAnswers() {
        for (int a = 0; a < totalQuestions; a++) {
            // A blank answer never matches the correct option, so blank questions are queued again
            // as well.
            if (givenAnswersArray[a] != AnswersArray[a].Split('#')[0]) {
                givenAnswersArray[a] = "";
                wrongAnswersGiven.Add(a);
            }
        }
    }
    /// <summary>
    /// Holds the selection until ShotClick commits it to givenAnswersArray.
    /// </summary>
    public void StoreGivenAnswers(string currentGivenAnswer) {
        tempAns = currentGivenAnswer;
    }

    public void ResetAllToInitialState() {
        // Only the first numOfAns buttons are reset, which are the ones visible for the current
        // question.
        for (int a = 0; a < numOfAns; a++) {
            Answers[a].GetComponentInChildren<Text>().color = initialColor;
            Answers[a].interactable = true;
        }
    }

    private void DestroyAllGeneratedAnswers() {
        for (int a = 0; a < AnswersTextList.Count; a++) {
            Destroy(AnswersTextList[a].gameObject);
        }
        AnswersTextList.Clear();
    }

    private void UpdateScore() {
        // Both score labels show the same text, for example "3/5".
        finalScoreText.text = scoreText.text = activityData.score + "/" + totalQuestions;
        if (activityData.score == totalQuestions) {
            restart.GetComponentInChildren<Text>().text = "RESTART";
        }
        else {
            restart.GetComponentInChildren<Text>().text = "TRY AGAIN";
        }
    }

    /// <summary>
    /// Any running tweens are stopped, since they move the panels this scene is tearing down.
    /// </summary>
    private void OnDestroy() {
        if (iTween.Count() > 0) {
            iTween.Stop();
        }
        Save.givenAnswersArray = givenAnswersArray;
        // The queue is stored as a copy, and writing to storage happens only when SD.enableSave is
        // set.
        Save.notAnsweredQuestionsList = new List<int>(notAnsweredQuestionsList);

        if (SD.enableSave) {
            SaveLoadManager.Instance.Save<CowSave>(SD.lessonID + SD.sceneID, Save);
        }
    }
}
