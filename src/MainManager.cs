using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Owns the quiz data shared by the start, gameplay and results screens, and saves progress under
/// the key lessonID + sceneID.
/// </summary>
public class MainManager : MonoBehaviour
{    
    // -- INSPECTOR DATA --

    // Scene Canvases
    public GameObject   CanvasIntro,
                        CanvasStart,
                        CanvasGamePlay,
                        CanvasResults;

    //Intro Video
    public string introVideoPath;

    public Text QuestionText;

    // -- LOCAL DATA --
    public string[][] wordArray;                                // 2D array to store every single word of every single question     
    /// <summary>
    /// Row i holds the '#'-separated answer options of question i. After RandomizeAnswersArray it
    /// is shuffled, so index 0 is no longer the correct answer.
    /// </summary>
    public string[][] splitAnswersArray;                               // temporary 2D array that stores all answers separated        

    [HideInInspector]
    public string[] questionArray;             // array containing all the open questions
    [HideInInspector]
    public string[] answersArray;              // array containing all the answers
    [HideInInspector]
    public string[] givenAnswersArray;
    [HideInInspector]
    public int   totalQuestions;                // total number of questions
    public MultipleChoiceData Data;             // custom multiple choice array type
    [HideInInspector]
    public SceneData SD;                        // custom scene data of the current scene
    [HideInInspector]
    public ActivityData activityData;               // custom array to get activity data from data
    public GameObject StartSceneCamera;
    public GameObject GamePlaySceneCamera;
    public GameObject[] SelectionPlayers;
    public GameObject[]  GamePlayPlayers;

    public GameObject homePanel;
    
    [HideInInspector]
    public List<int> notAnsweredQuestionsList = new List<int>();    // only not answered questions indexes will be stored here
    [HideInInspector]
    public List<int> wrongAnswersGiven = new List<int>();
    [HideInInspector]
    public SoccerSave Save = new SoccerSave();

    /// <summary>
    /// Order matters here. Initialize needs the arrays sized from totalQuestions, saved answers
    /// must overwrite the blank ones Initialize writes, and CreateSubArrays must run before
    /// checkGameState shows any question.
    /// </summary>
    private void Start()
    {
        //get our custom data from the script to read the data
        Data = FindObjectOfType(typeof(MultipleChoiceData)) as MultipleChoiceData;
        //activate ui canvases
        foreach (Transform canvas in transform)
        {
            // Every child canvas is switched on first so checkGameState can then turn off the ones
            // that are not needed.
            canvas.gameObject.SetActive(true);
        }

        questionArray = Data.questions;
        answersArray = Data.answers;

        // keep line breaks as separate words
        for (int i = 0; i < questionArray.Length; i++)
        {
            // A line break is given its own leading space, so Split(' ') keeps "\n" at the start
            // of the next word and the results panel can detect line breaks.
            if (questionArray[i].Contains("\n"))
                questionArray[i] = questionArray[i].Replace("\n", " \n");
        }

        //get the total number of questions
        totalQuestions = questionArray.Length;

        //initialize
        givenAnswersArray = new string[totalQuestions];
        wordArray = new string[totalQuestions][];
        splitAnswersArray = new string[totalQuestions][];

        SD = FindObjectOfType(typeof(SceneData)) as SceneData;      // get scene data
        activityData = SD.activityData;                             
        // The load writes into the existing Save instance, so the field initialisers act as
        // defaults when nothing has been saved.
        SaveLoadManager.Instance.Load<SoccerSave>(SD.lessonID + SD.sceneID, Save);

        Initialize();

        // An empty saved array means nothing was stored, so the blanks from Initialize are kept.
        if (Save.givenAnswersArray.Length != 0)
            givenAnswersArray = Save.givenAnswersArray;
        // The saved list is only used after the first run. Otherwise the full list built by
        // Initialize is kept.
        if (Save.notAnsweredQuestionsList != null && !Save.isFirst)
            notAnsweredQuestionsList = new List<int>(Save.notAnsweredQuestionsList);
        Save.isFirst = false;

        CreateSubArrays();
        checkGameState();

        if (Save.gamePlayState)
            homePanel.SetActive(true);
    }

    // Marks every question as not answered
    public void Initialize()
    {
        // This appends to the list without clearing it first, so calling it again without
        // resetting the list adds duplicate indexes.
        for (int i = 0; i < totalQuestions; i++)
        {
            notAnsweredQuestionsList.Add(i);
            givenAnswersArray[i] = "";
        }
    }

    // Enables the start scene or the gameplay scene depending on the saved state
    public void checkGameState()
    {
        if (!Save.gamePlayState)
        {
            for (int i = 0; i < SelectionPlayers.Length; i++)
            {
                // Only the selected player is shown. An index outside the array leaves every
                // player hidden.
                SelectionPlayers[i].SetActive(i == Save.playerSelected);       // show only the selected player
            }
            StartSceneCamera.SetActive(true);
            CanvasIntro.SetActive(true);

            UMP.UniversalMediaPlayer introPlayer = CanvasIntro.GetComponentInChildren<UMP.UniversalMediaPlayer>();
            // The video path is resolved under DEFAULT_PATH/Assets/, so introVideoPath must be
            // relative to that folder.
            introPlayer.Path = MainSettings.Instance.DEFAULT_PATH + "/Assets/" + introVideoPath;
            introPlayer.Volume = MainSettings.Instance.musicVolume * 100f;
            introPlayer.Play();

            CanvasGamePlay.SetActive(false);
            GamePlaySceneCamera.SetActive(false);
            return;
        }

        for (int i = 0; i < GamePlayPlayers.Length; i++)
        {
            GamePlayPlayers[i].SetActive(i == Save.playerSelected);
        }
        StartSceneCamera.SetActive(false);
        GamePlaySceneCamera.SetActive(true);
        homePanel.SetActive(true);
        CanvasGamePlay.SetActive(true);
        CanvasIntro.SetActive(false);
        StartCoroutine(FadeInCoroutine());
    }

    private IEnumerator FadeInCoroutine()
    {
        // Waits one frame so the gameplay canvas is active and laid out before its panels fade in.
        yield return new WaitForEndOfFrame();
        GetComponentInChildren<GamePlayManager>().FadeInPanels();
    }

    // Create all the subarrays ready to be assigned with the correct values
    private void CreateSubArrays()
    {
        
        // The text generator measures widths with QuestionText's own font settings, so the blank
        // length matches what will actually be drawn.
        TextGenerator countLineWidthObject = new TextGenerator();                           // to get answer and lines lenght
        TextGenerationSettings tempTextSettings = new TextGenerationSettings();             // used to check line lenght
        tempTextSettings = QuestionText.GetGenerationSettings(QuestionText.rectTransform.rect.size);

        for (int i = 0; i < totalQuestions; i++)                                          // iterate the top level arrays
        {
            wordArray[i] = questionArray[i].Split(' ');                                   // splits the text into every single word

            // Options are separated by '#'. Within one option, the gaps of a multi-gap question
            // are separated by " ... ".
            splitAnswersArray[i] = answersArray[i].Split('#');

            #region countLineWidthObject
            // ansNo counts placeholders in the question, so the n-th "_" word is sized from the
            // n-th " ... " piece of each option. Every option must have at least as many pieces as
            // the question has blanks, or the index throws.
            int ansNo = 0;
            for (int x = 0; x < wordArray[i].Length; x++)                                           // iterate the subarray starting from element
            {
                if (wordArray[i][x].Contains("_"))                                              //  if element is an answer placeholder -> replace it with ... to get width
                {

                    float maxAnsPossibleWidth = 0;                                                  // calculate the max char width
                    foreach (string ans in splitAnswersArray[i])                                             // iterate through all the answers that are relative to this array
                    {
                        if (countLineWidthObject.GetPreferredWidth(ans.Split(new[] { " ... " }, System.StringSplitOptions.None)[ansNo], tempTextSettings) > maxAnsPossibleWidth)                    // checks preferred width of current string and compares to previous one
                            maxAnsPossibleWidth = countLineWidthObject.GetPreferredWidth(ans.Split(new[] { " ... " }, System.StringSplitOptions.None)[ansNo], tempTextSettings);
                    }



                    string placeHolder = "___";                                                         // create a string to store the placeholder value = the max char width
                    string tempQuestionPunctuation = "";                                                // temporary string to hold the punctuation of the question? : !
                    // A single trailing non-underscore character, such as "___?", is treated as
                    // punctuation and carried over to the widened blank. Only one character is
                    // handled.
                    if (wordArray[i][x][wordArray[i][x].Length - 1] != '_')             // even if the the words has punctuation it should work
                                                                                                        // now we want to make sure that it also stores the punctuation value in the temp value
                                                                                                        // so it can replace it at the end
                        tempQuestionPunctuation = wordArray[i][x][wordArray[i][x].Length - 1].ToString();

                    // Underscores are added until the blank is 50 units wider than the widest
                    // candidate. For example, answers up to 120 wide give a blank of at least 170.
                    while (countLineWidthObject.GetPreferredWidth(placeHolder, tempTextSettings) < maxAnsPossibleWidth + 50)            // keeps adding char till the width of the line is bigger than the max width of the anwer
                    {
                        placeHolder += "_";
                    }

                    wordArray[i][x] = placeHolder + tempQuestionPunctuation;                                      // replace the original empty characters with our new one

                    ansNo++;

                }
            }
            #endregion
        }


        // assigns the right answer order
        RandomizeAnswersArray();

    }


    // Randomize the splitted answers array order without changing the answers array
    public void RandomizeAnswersArray()
    {
        // This reshuffles every row in place from the unshuffled answersArray source, so repeated
        // calls never compound.
        for (int i = 0; i < totalQuestions; i++)    // row 
        {
            string[] temp = answersArray[i].Split('#');
            List<int> indexes = new List<int>(temp.Length);
            int[] result = new int[temp.Length];

            for (int q = 0; q < temp.Length; q++)
            {
                indexes.Add(q);
            }

            // This draws without replacement, so each option appears exactly once per row.
            for (int j = 0; j < result.Length; j++)
            {
                int ind = Random.Range(0, indexes.Count);
                result[j] = indexes[ind];
                splitAnswersArray[i][j] = temp[result[j]];
                indexes.RemoveAt(ind);
            }
        }
    }

    /// <summary>
    /// Progress is copied into Save on every destroy, but it is written to storage only when the
    /// scene enables saving.
    /// </summary>
    private void OnDestroy()
    {
        Save.givenAnswersArray = givenAnswersArray;
        // A copy is stored so that later changes to the live list do not alter the saved one.
        Save.notAnsweredQuestionsList = new List<int>(notAnsweredQuestionsList);        
        // save only if enable save is clicked
        if(SD.enableSave){
            SaveLoadManager.Instance.Save<SoccerSave>(SD.lessonID + SD.sceneID, Save);
        }
    }
   
}
