using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//Contains the logic for the word button that is displayed. In the future if we want to add something about each word write it here
public class WordListIndex : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Holds whichever entry woke last; it is used only to call ResetPreviousClickedWord, which
    /// works on the shared static selection.
    /// </summary>
    public static WordListIndex WordListIndexVars;
    public string English;
    public string Greek;
    public string example;

    public string lessonNumberString;
    public Text lessonNumber;

    public Text Word;

    public Image favourite;
    public bool isFavourite;

    Color initialColor;

    AudioSource myAudioSource;

    /// <summary>
    /// Shared by all entries, so only one word stays highlighted at a time.
    /// </summary>
    static GameObject previousSelectedWord;
    void Awake()//Start listening if there s a click on the favourite star or on the word itself
    {
        WordListIndexVars = this;
        initialColor = GetComponent<Image>().color;
        GetComponent<Button>().onClick.AddListener(OnWordClick);
        myAudioSource = GetComponentInParent<AudioSource>();
    }

    //Called when clicked on a word
    void OnWordClick()
    {
        // The new colour is set before the reset; the reset changes only the previous entry, never
        // this one.
        GetComponent<Image>().color = new Color32(178, 255, 0, 152);
        ResetPreviousClickedWord();
         
        previousSelectedWord = gameObject;

        GetComponentInParent<AddWordsWordList>().example.text = GetComponent<WordListIndex>().example;
        // Moves the example text back to its origin so each new example starts at the top.
        GetComponentInParent<AddWordsWordList>().example.transform.localPosition = new Vector3(0,0, 0);
        
        //Set the translation to the language we need
        if (AddWordsWordList.AddWordsWordListVars.EnglishToGreek)
            GetComponentInParent<AddWordsWordList>().translation.text = GetComponent<WordListIndex>().Greek;
        else
            GetComponentInParent<AddWordsWordList>().translation.text = GetComponent<WordListIndex>().English;

        PlayCurrentClickedWord();//Plays audio

    }
    public void ResetPreviousClickedWord()
    {
        // Clicking the already selected word again keeps its highlight and lets its audio go on.
        if (previousSelectedWord != null && gameObject != previousSelectedWord)
        {
            myAudioSource.Stop();
            previousSelectedWord.GetComponent<Image>().color = initialColor;
            previousSelectedWord.GetComponent<Image>().enabled = false;
            previousSelectedWord = null;
        }
    }

    //Changes the color when pointer enters the button
    public void OnPointerEnter(PointerEventData eventData)
    {
        GetComponent<Image>().enabled = true;
    }

    //Reset the color when pointer exits the button
    public void OnPointerExit(PointerEventData eventData)
    {
        // The selected word keeps its highlight after the pointer leaves.
        if(previousSelectedWord!=gameObject)
        GetComponent<Image>().enabled = false;
    }
    private void PlayCurrentClickedWord()//Find the correct audio and play it
    {

        GameObject audioParent = AddWordsWordList.AddWordsWordListVars.audioClipsContainer;
        Transform audioEnglishParent = audioParent.transform.GetChild(0);
        
        for (int i = 0; i < audioParent.transform.childCount; i++)
        {
            // The clip is found by matching its child name to this entry's name, such as "L3W2";
            // if no child matches, nothing plays.
            if (audioParent.transform.GetChild(i).name == gameObject.name)
            {
                myAudioSource.clip = audioParent.transform.GetChild(i).GetComponent<AudioSource>().clip;
                myAudioSource.Play();
                break;
            }
        }
    }


}
