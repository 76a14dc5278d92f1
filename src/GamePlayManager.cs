/*
 * Runs a fill-in-the-blank quiz played as a soccer shot. Each question's text is laid out with
 * blank overlays, the player picks an answer button and presses shot, and a win or lose coroutine
 * plays before the panels fade out and the next question comes in. Questions are served from the
 * front of mainManager.notAnsweredQuestionsList: ShotClick removes the current one,
 * SkipAnswerClick moves it to the back, and FadeInPanels either lays out the new front question
 * or, once the queue is empty, starts the results panel. A correct shot sets a pending point that
 * Check, GoToResultsClick or OnDestroy adds to mainManager.activityData.score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UMP;
using UnityEngine.SceneManagement;
using Vuforia;
using DG.Tweening;
using UnityStandardAssets.CrossPlatformInput;
using lib;

public class GamePlayManager : MonoBehaviour
{
    public Color greenColor = new Color32(21, 122, 0, 255);
    public Color redColor = new Color32(192, 0, 0, 255);
    [HideInInspector]
    public List<Text> AnswersTextList = new List<Text>();

    //Store reference to this interactive activities Complete Event
    private NextActivityEvent nextActivityEvent = new NextActivityEvent();

    /// <summary>
    /// IMPORTANT LINES TO PUT IN EVERY ACTIVITY
    /// -Reference to the main manager in this activity
    /// -Reference to the panels to animate in the entrance of each question.
    /// </summary>
    /// 
    public Text QuestionText;
    [SerializeField]
    private Text Number;
    [SerializeField]
    private int AnimationVariety = 5;
    [SerializeField]
    public Button[] Answers;
    public GameObject QuestionPanel;
    public GameObject AnswersPanel;
    [SerializeField]
    private Button skipAnswer, shotButton;
    [SerializeField]
    protected Button continueButton;
    [SerializeField]
    private Button goToResults;
    /// <summary>
    /// Width of the question text area, captured in Awake; AdjustQuestion uses it to decide when a
    /// line wraps.
    /// </summary>
    private float maxLineWidth;
    /// <summary>
    /// Index of the question now shown, used for every per-question array in mainManager.
    /// </summary>
    private int Indexing;
    /// <summary>
    /// Count of answer buttons in use for the current question; buttons past it are hidden.
    /// </summary>
    private int numOfAns;
    public Text scoreText;
    private Color initialColor;
    private Text placeAnswer;
    /// <summary>
    /// Answer picked by StoreGivenAnswer, written into givenAnswersArray only when the shot is
    /// taken.
    /// </summary>
    private string tempAns;
    [SerializeField]
    private GameObject SoccerBall;
    public float[] MyClipCorrect;
    public float[] MyClipWrong;
    /// <summary>
    /// Shuffled bags of animation indices; ShotClick takes from the front and builds a new bag when
    /// one runs dry, so each animation plays once per bag.
    /// </summary>
    private List<int> MyRandomWins, MyRandomLoses;
    protected int CurrentPlayingAnimationNumber;
    /// <summary>
    /// Pending point for a correct shot not yet scored by Check; GoToResultsClick and OnDestroy add
    /// it if it is still set when the player leaves.
    /// </summary>
    private bool IncreaseScore;
    protected MainManager mainManager;
    void Awake()
    {
        mainManager = GetComponentInParent<MainManager>();

        // Both bags start null, and BuildRandomArray matches its argument by reference. The first
        // call sees null == MyRandomWins and fills that bag. The second call no longer matches the
        // filled wins list and falls through to MyRandomLoses, so this order must be kept.
        BuildRandomArray(MyRandomWins);
        BuildRandomArray(MyRandomLoses);

        maxLineWidth = QuestionText.rectTransform.rect.width;
        // The first answer label's colour is taken as the normal colour that
        // ResetAllToInitialState restores after Check paints labels green or red.
        initialColor = Answers[0].GetComponentInChildren<Text>().color;
        shotButton.onClick.AddListener(delegate { ShotClick(); });
        continueButton.onClick.AddListener(delegate { ContinueClick(); });
        goToResults.onClick.AddListener(delegate { GoToResultsClick(); });
        skipAnswer.onClick.AddListener(delegate { SkipAnswerClick(); });

    }
    protected virtual void GoToResultsClick()
    {
        // Credit a correct shot whose point has not been added yet before leaving for the results.
        if (IncreaseScore)
        {
            IncreaseScore = false;
            mainManager.activityData.score++;
            UpdateScore();
        }
        // Emptying the queue makes FadeInPanels build the results instead of the next question;
        // any win, lose or fade coroutine still running is stopped before the final fade starts.
        mainManager.notAnsweredQuestionsList.Clear();
        StopAllCoroutines();
      
        StartCoroutine(FadeOutPanels());
    }
    //Used to set initial variables
    private void Initialize()
    {
        //Add question numbers to the notAnsweredQuestionsList
        for (int i = 0; i < mainManager.totalQuestions; i++)
        {
            // Queues every question in order 0 to totalQuestions - 1; givenAnswersArray needs at
            // least totalQuestions slots.
            mainManager.notAnsweredQuestionsList.Add(i);
            //Reset answers array content
            mainManager.givenAnswersArray[i] = "";
        }
        UpdateScore();
    }
    //Function called when shot is clicked, the core of this activity.

    private void ShotClick()
    {
        continueButton.interactable = true;
        shotButton.interactable = false;
        mainManager.activityData.isChecked = true;
        mainManager.givenAnswersArray[Indexing] = tempAns;
        // The current question is at the front of the queue (AdjustQuestion read it from index 0),
        // so removing index 0 marks it answered.
        if (mainManager.notAnsweredQuestionsList.Count != 0)
        {
            mainManager.notAnsweredQuestionsList.RemoveAt(0);
        }
       
        shotButton.GetComponent<Animator>().Play("ShotGo");

        //Disable user from being able to answer again
        for (int i = 0; i < numOfAns; i++)
        {
            Answers[i].interactable = false;
        }
        // The correct answer is the text before the first '#' in answersArray; for "cat#dog" only
        // "cat" counts.
        if (mainManager.givenAnswersArray[Indexing] == mainManager.answersArray[Indexing].Split('#')[0])
        {
            IncreaseScore = true;
            // Take the next animation index from the shuffled bag, refilling the bag with a fresh
            // shuffle when it is empty.
            if(MyRandomWins.Count == 0)
            {
                BuildRandomArray(MyRandomWins);
            }
            CurrentPlayingAnimationNumber = MyRandomWins[0];
            MyRandomWins.RemoveAt(0);
            StartCoroutine(WinCoroutine());
        }
        else
        {
            if(MyRandomLoses.Count == 0)
            {
                BuildRandomArray(MyRandomLoses);
            }
            CurrentPlayingAnimationNumber = MyRandomLoses[0];
            MyRandomLoses.RemoveAt(0);
            StartCoroutine(LoseCoroutine());
        }
    }
    /// <summary>
    /// Builds a random order of 0 to AnimationVariety - 1 by repeatedly drawing and removing a
    /// random element from an ordered pool. With AnimationVariety 3 and draws 1, 0, 0, the pool
    /// goes [0,1,2] -&gt; [0,2] -&gt; [2] -&gt; [] and the result is [1,0,2]. The new list replaces
    /// whichever bag field is the same object as the argument.
    /// </summary>
    private void BuildRandomArray(List<int> ListToBuild)
    {
        List<int> tempRandomList = new List<int>();
        List<int> tempList = new List<int>();
        int[] RandomPlayed = new int[AnimationVariety];


        for (int i = 0; i < AnimationVariety; i++)
        {
            tempList.Add(i);
        }
        for (int i = 0; i < AnimationVariety; i++)
        {
            int RandomPicked = Random.Range(0, tempList.Count);
            RandomPlayed[i] = tempList[RandomPicked];
            tempRandomList.Add(RandomPlayed[i]);
            tempList.RemoveAt(RandomPicked);
        }
        if(ListToBuild == MyRandomWins)
        {
            MyRandomWins = tempRandomList;
        }
        else if(ListToBuild == MyRandomLoses)
        {
            MyRandomLoses = tempRandomList;
        }
        
    }
    /// <summary>
    /// Hooks for subclasses to play the win or lose sequence; the base versions only wait one
    /// frame.
    /// </summary>
    protected virtual IEnumerator WinCoroutine()
    {
        yield return null;
    }
    protected virtual IEnumerator LoseCoroutine()
    {
        yield return null;
    }
    /// <summary>
    /// Shows the verdict on the answer buttons, settles the score for the current question, then
    /// dispatches the next-activity event.
    /// </summary>
    protected void Check()
    {
        //Check if user's answer is correct or not then color accordingly
        for (int i = 0; i < numOfAns; i++)
        {
            // Labels are matched by text. The correct answer turns green even if it was not
            // chosen, and the chosen label turns red only when it differs from the correct one.
            if (Answers[i].GetComponentInChildren<Text>().text == mainManager.answersArray[Indexing].Split('#')[0])
            {
                Answers[i].GetComponentInChildren<Text>().color = greenColor;
            }
            else if (Answers[i].GetComponentInChildren<Text>().text == mainManager.givenAnswersArray[Indexing])
            {
                Answers[i].GetComponentInChildren<Text>().color = redColor;
            }
        }


        //Inform the point system about the new score
        if (mainManager.givenAnswersArray[Indexing] == mainManager.answersArray[Indexing].Split('#')[0])
        {
            // Scoring here clears the pending point, so GoToResultsClick and OnDestroy do not add
            // it a second time.
            mainManager.activityData.score++;
            IncreaseScore = false;
            // Completion is flagged only when the score exactly equals totalScore.
            if (mainManager.activityData.score == mainManager.activityData.totalScore)
            {
                //Add these lines to the part where the entire activity is complete, and indicates that the user has managed to
                //get the full score in this activity
                mainManager.activityData.isCompleted = true;
            }
            UpdateScore();
        }

        //Add these 2 lines at the part where your activity is complete, and you need 
        //to prepare to install the next activity, If any.
        nextActivityEvent.isEnabled = true;
        EventManager.Instance.Dispatch(nextActivityEvent);
    }
    protected virtual IEnumerator FadeOutPanels()
    {
        SoccerBall.GetComponent<Animator>().Play("Ball_Transition");
        AnswersPanel.GetComponent<Animator>().Play("AnswersGo");
        QuestionPanel.GetComponent<Animator>().Play("QuestionGo");
        // WaitForSeconds uses scaled time, so this one-second delay stretches if Time.timeScale
        // has been lowered.
        yield return new WaitForSeconds(1);
        FadeInPanels();
    }
    //Function called from animations to handle coming back, new assets: new panel pending
    public virtual void FadeInPanels()
    {
        // Questions remain: clear the old blank overlays and button state, bring the panels back,
        // and lay out the question now at the front of the queue.
        if (mainManager.notAnsweredQuestionsList.Count != 0)
        {
            UpdateScore();
            DestroyAllGeneratedAnswers();
            ResetAllToInitialState();
            AnswersPanel.GetComponent<Animator>().Play("AnswersCome");
            QuestionPanel.GetComponent<Animator>().Play("QuestionCome");
            AdjustQuestion();
        }
        else
        {
            // No questions remain: build the results and return the shot and continue buttons to
            // idle.
            StartCoroutine(mainManager.GetComponentInChildren<ResultsManager>().BuildFinalPanel());
            shotButton.GetComponent<Animator>().Play("ShotIdle");
            continueButton.GetComponent<Animator>().Play("ContinueIdle");
        }
    }
    private void SkipAnswerClick()
    {
        // Re-queue the skipped question at the back, then drop it from the front; for example,
        // [2,5,7] showing 2 becomes [5,7,2]. FadeInPanels only runs after the one-second wait, so
        // the queue is already updated when it reads it.
        mainManager.notAnsweredQuestionsList.Add(Indexing);
        StartCoroutine(FadeOutPanels());
        if (mainManager.notAnsweredQuestionsList.Count != 0)
        {
            mainManager.notAnsweredQuestionsList.RemoveAt(0);
        }
    }
    private void ContinueClick()
    {
        // Continue stays locked until the next shot re-enables it.
        continueButton.GetComponent<Animator>().Play("ContinueGo");
        continueButton.interactable = false;
        StartCoroutine(FadeOutPanels());
    }
    //Adjust question and answers
    private void AdjustQuestion()
    {
        if (mainManager.notAnsweredQuestionsList.Count != 0)
        {
            Indexing = mainManager.notAnsweredQuestionsList[0];
            numOfAns = mainManager.splitAnswersArray[Indexing].Length;

            // Only the first numOfAns buttons are shown, so Answers needs at least that many
            // entries for ShowAnswers.
            for (int i = 0; i < Answers.Length; i++)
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
        }
        QuestionText.text = "";

        int answerNum = 0;
        float currentLineWidth = 0;

        // Hidden clone of the question text with the same font settings, used only to measure each
        // word's preferredWidth.
        Text tempText = Instantiate(QuestionText, QuestionText.transform.parent);
        tempText.gameObject.SetActive(false);

        for (int i = 0; i < mainManager.wordArray[Indexing].Length; i++)
        {

            tempText.text = mainManager.wordArray[Indexing][i];

            // A word that contains a line break, or one that would pass maxLineWidth, starts a new
            // line, so the running x offset goes back to 0.
            if (mainManager.wordArray[Indexing][i].Contains("\n") || currentLineWidth + tempText.preferredWidth > maxLineWidth)
            {
                currentLineWidth = 0;
            }

            // Words containing '_' are blanks. They stay in the question text to reserve space,
            // and an overlay Text is placed at the blank's x offset to receive the answer.
            if (!mainManager.wordArray[Indexing][i].Contains("_"))
            {
                QuestionText.text += mainManager.wordArray[Indexing][i] + " ";
            }
            else
            {
                placeAnswer = Instantiate(QuestionText, QuestionText.transform.parent);
                placeAnswer.horizontalOverflow = HorizontalWrapMode.Overflow;
                placeAnswer.verticalOverflow = VerticalWrapMode.Overflow;
                placeAnswer.name = "Answer" + (answerNum + 1).ToString();
                placeAnswer.transform.localPosition = new Vector3(QuestionText.transform.localPosition.x + currentLineWidth, QuestionText.transform.localPosition.y, 0);

                placeAnswer.alignment = TextAnchor.LowerCenter;

                // A blank ending in another character, such as "____,", has that last character
                // cut, so the overlay is sized to the underscores only.
                if (mainManager.wordArray[Indexing][i][mainManager.wordArray[Indexing][i].Length - 1] != '_')
                {
                    placeAnswer.text = mainManager.wordArray[Indexing][i].Remove(mainManager.wordArray[Indexing][i].Length - 1);
                }
                else
                {
                    placeAnswer.text = mainManager.wordArray[Indexing][i];
                }

                QuestionText.text += mainManager.wordArray[Indexing][i] + " ";
                // The overlay is as wide as the blank and as tall as the question text; its text
                // is then emptied so only the size remains.
                placeAnswer.GetComponent<RectTransform>().sizeDelta = new Vector2(placeAnswer.preferredWidth, QuestionText.preferredHeight);

                placeAnswer.text = "";
                AnswersTextList.Add(placeAnswer);
                answerNum++;

            }
            // Advance the x offset by the word plus its trailing space, the same string that was
            // appended to the question text.
            tempText.text = mainManager.wordArray[Indexing][i] + " ";
            currentLineWidth += tempText.preferredWidth;
        }

        Destroy(tempText.gameObject);
        // The displayed number is one-based: index 0 shows "1".
        Number.text = (Indexing + 1).ToString();
        ShowAnswers();
    }
    private void ShowAnswers()
    {
        for (int i = 0; i < numOfAns; i++)
        {
            Answers[i].GetComponentInChildren<Text>().text = mainManager.splitAnswersArray[Indexing][i];
        }
    }
    /// <summary>
    /// Adds every question whose given answer differs from the text before '#' to wrongAnswersGiven
    /// and blanks that given answer.
    /// </summary>
    private void FindWrongAnswers()
    {
        for (int i = 0; i < mainManager.totalQuestions; i++)
        {
            if (mainManager.givenAnswersArray[i] != mainManager.answersArray[i].Split('#')[0])
            {
                mainManager.givenAnswersArray[i] = "";
                mainManager.wrongAnswersGiven.Add(i);
            }
        }
    }

    /// <summary>
    /// Records a choice without judging it and offers the shot button; picking again before
    /// shooting overwrites the choice.
    /// </summary>
    public void StoreGivenAnswer(string currentGivenAnswer)
    {
        tempAns = currentGivenAnswer;
        shotButton.GetComponent<Animator>().Play("ShotCome");
        shotButton.interactable = true;
    }
    public void ResetAllToInitialState()
    {
        // FadeInPanels calls this before AdjustQuestion, so numOfAns still holds the previous
        // question's count, which covers every button Check could have recoloured.
        for (int i = 0; i < numOfAns; i++)
        {
            Answers[i].GetComponentInChildren<Text>().color = initialColor;
            Answers[i].interactable = true;
        }
    }
    void DestroyAllGeneratedAnswers()
    {
        for (int i = 0; i < AnswersTextList.Count; i++)
        {
            Destroy(AnswersTextList[i].gameObject);
        }
        AnswersTextList.Clear();
    }

    void UpdateScore()
    {
        // For example, "3 / 10" for a score of 3 out of 10 questions.
        scoreText.text = mainManager.activityData.score.ToString() + " / " + mainManager.totalQuestions.ToString();
    }

    void OnDestroy()
    {
        // Time.timeScale is global, so it is set back to normal speed when this manager is
        // destroyed, and a still-pending correct shot is credited.
        Time.timeScale = 1;
        if (IncreaseScore)
        {
            mainManager.activityData.score++;
        }
    }
}
