using lib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

//Logic for the way the words are displayed based on user input(choosing lesson,searching a word...)
public class AddWordsWordList : MonoBehaviour
{
    /// <summary>
    /// Chosen list language: true shows English words and Greek translations, false the reverse; it
    /// also picks the sort key and the letter buttons.
    /// </summary>
    public bool EnglishToGreek = true;
    private bool WordsSelected = true;
    public string wordlistXMLLoadPath;
    private List<GameObject> WordListContent = new List<GameObject>();
    private List<GameObject> ListOfWords = new List<GameObject>();
    private List<GameObject> ListOfPhrases = new List<GameObject>();
    public List<GameObject> ListOfFavourites = new List<GameObject>();
    public List<GameObject> CurrentSelectedCategoryList = new List<GameObject>();

    /// <summary>
    /// Single shared instance, set in Awake; the lesson, letter, favourite and word buttons reach
    /// this list only through it.
    /// </summary>
    public static AddWordsWordList AddWordsWordListVars;
     public string XMLLoadPath;

    public GameObject WordIndexPrefab;

    public Text translation;
    public Text example;

    public Scrollbar myScrollbar;

    public Sprite favouriteOff;
    public Sprite favouriteOn;
    private bool isFavouriteOn=false;

    public Button ChangeLanguageBtn;
    public Sprite GreekFlag;
    public Sprite EnglishFlag;

    public Sprite starListOn;
    public Sprite starListOff;
    public Button starListBtn;

    public string LessonNumber;

    private XmlNode CurrentLesson;
    private XmlDocument xmlDoc;

    private XmlElement baseNode;

    public int nNodes;

    public Button showAllWordsButton;
    public Button SwitchBetweenWordsAndPhrasesButton;

    public InputField SearchWord;
    private bool ShowAllWordsClicked=false;

    public GameObject audioClipsContainer;

    public GameObject starList;
    public GameObject vocabularyList;

    public FavouriteSave favouriteSave = new FavouriteSave();
    void Awake()
    {
        // A set path is used as a base folder with the XML file name appended; an empty one falls
        // back to the default path from MainSettings.
        wordlistXMLLoadPath = string.IsNullOrEmpty(wordlistXMLLoadPath) ? MainSettings.Instance.DEFAULT_PATH + "/Assets/tech4Vocabulary.xml" : (wordlistXMLLoadPath+"/Assets/tech4Vocabulary.xml"); //Load words from the correct Path

        AddWordsWordListVars = this;

        // The clips load asynchronously, so audioClipsContainer stays null until the coroutine
        // finishes; a word clicked before then has no container to play from.
        StartCoroutine(loadAudioClips());

        if (string.IsNullOrEmpty(LessonNumber))
        {
            // An empty lesson in the inspector means the lesson chosen elsewhere in the app is
            // shown at start.
            LessonNumber = SaveLoadManager.Instance.lessonID;
        }

        //load favourite save
       SaveLoadManager.Instance.Load<FavouriteSave>("FavouriteSave", favouriteSave);
        
    }

    IEnumerator loadAudioClips()
    {
        yield return AssetBundleLoader.Instance.loadAssetAsync("AudioClipsContainer", "Assets/assets");
        audioClipsContainer = AssetBundleLoader.Instance.loadedAsset;
    }
    void Start()
    {   
        translation.text = "";
        example.text = "";
        //using XMLDocument and XMLNode to open the document and get the words
        xmlDoc = new XmlDocument();
        // With no resolver, external DTDs and entities in the XML are not fetched.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(wordlistXMLLoadPath);

        baseNode = xmlDoc.DocumentElement;

        // Each child of the root element counts as one lesson; ChooseLessonPanel disables the
        // lesson buttons at or above this count.
        nNodes = baseNode.ChildNodes.Count;
        
        LoadAllWordsAndPhrases();

        // Another scene can ask for the favourites view, so it opens with all favourites shown,
        // ignoring the lesson filter.
        if (MainSettings.Instance.favouriteIsOn)
        {
            ShowAllWordsClicked = true;
            isFavouriteOn = true;
        }


        SetCurrentSelectedCategoryList();
    }

    private void OnDisable()
    {
        // The request is one-shot: it is cleared once this list closes, so the next visit opens
        // the normal list.
        MainSettings.Instance.favouriteIsOn = false;
    }
    //Load all words and phrases
    public void LoadAllWordsAndPhrases()
    {
        //for each lesson
        for (int Lessons = 0; Lessons < nNodes; Lessons++)
        {
            CurrentLesson = baseNode.ChildNodes[Lessons];
            int loopCounter = 0;
            // In "ChL" nodes every word is listed; in every other lesson the first "word" entry is
            // skipped.
            if (CurrentLesson.Name == "ChL") loopCounter = 0; else loopCounter = 1;

            //for each word
            for (int words = loopCounter; words < CurrentLesson.SelectNodes("word").Count; words++) //for each word
            {
                // Every entry is made inactive; the filter methods switch on only the ones that
                // match.
                GameObject listObject = Instantiate(WordIndexPrefab, transform);
                listObject.SetActive(false);
                WordListIndex Index = listObject.GetComponent<WordListIndex>();

                // The name has the form lesson + kind + 1-based position, for example "L3W2" or
                // "L3P1". PlayCurrentClickedWord looks up an audio clip with the same name, so
                // renaming an entry breaks its sound.
                listObject.name = CurrentLesson.Name + "W" + (words + 1);
                //checks if the current word is favourited
                for (int i = 0; i < favouriteSave.favouriteList.Count; i++)
                {
                    // Favourites are matched on English text (after "\n" unescaping) plus lesson
                    // name, so identical English text twice in one lesson stars both entries.
                    if ((favouriteSave.favouriteList[i].EnglishWord == CurrentLesson.SelectNodes("word")[words].SelectSingleNode("wordEnglish").InnerText.Replace("\\n", "\n"))&& favouriteSave.favouriteList[i].lesson==CurrentLesson.Name)
                    {
                        //if it is then add it at the list of favourites
                        Index.favourite.sprite = favouriteOn;
                        Index.isFavourite = true;
                        ListOfFavourites.Add(listObject);
                    }
                }
                Index.English = CurrentLesson.SelectNodes("word")[words].SelectSingleNode("wordEnglish").InnerText.Replace("\\n", "\n");
                Index.Greek = CurrentLesson.SelectNodes("word")[words].SelectSingleNode("wordGreek").InnerText.Replace("\\n", "\n");
                Index.example = CurrentLesson.SelectNodes("word")[words].SelectSingleNode("wordExample").InnerText.Replace("\\n", "\n");
                //Take the lesson number
                
                if (CurrentLesson.Name[0] == 'L')//checks if it is lesson or ChL
                    listObject.GetComponent<WordListIndex>().lessonNumber.text = CurrentLesson.Name.Substring(1, CurrentLesson.Name.Length - 1);
                else
                    listObject.GetComponent<WordListIndex>().lessonNumber.text = CurrentLesson.Name.Substring(0, CurrentLesson.Name.Length);

                //each word is saved to which lesson belongs
                listObject.GetComponent<WordListIndex>().lessonNumberString = CurrentLesson.Name;

                //Add to the WordListContent List which has all the words and later used to sort them when something is changed
                WordListContent.Add(listObject);
                //Add to the list of words,which we ll need later in order to know which words to show when user switches from word to phrases
                ListOfWords.Add(listObject);
            }

            //for each general word
            for (int words = 0; words < CurrentLesson.SelectNodes("generalWord").Count; words++) //for each generalWord
            {
                GameObject listObject = Instantiate(WordIndexPrefab, transform);
                listObject.SetActive(false);
                WordListIndex Index = listObject.GetComponent<WordListIndex>();

                // General words use "GW" so their names never collide with word names of the same
                // lesson.
                listObject.name = CurrentLesson.Name + "GW" + (words + 1);
                //checks if the current word is favorited
                for (int i = 0; i < favouriteSave.favouriteList.Count; i++)
                {
                    if ((favouriteSave.favouriteList[i].EnglishWord == CurrentLesson.SelectNodes("generalWord")[words].SelectSingleNode("generalWordEnglish").InnerText.Replace("\\n", "\n") && favouriteSave.favouriteList[i].lesson == CurrentLesson.Name))
                    {
                        Index.favourite.sprite = favouriteOn;
                        Index.isFavourite = true;
                        ListOfFavourites.Add(listObject);
                    }
                }
                Index.English = CurrentLesson.SelectNodes("generalWord")[words].SelectSingleNode("generalWordEnglish").InnerText.Replace("\\n", "\n");
                Index.Greek = CurrentLesson.SelectNodes("generalWord")[words].SelectSingleNode("generalWordGreek").InnerText.Replace("\\n", "\n");
                Index.example = CurrentLesson.SelectNodes("generalWord")[words].SelectSingleNode("generalWordExample").InnerText.Replace("\\n", "\n");
                //Take the lesson number
                if (CurrentLesson.Name[0] == 'L')//checks if it is lesson or ChL
                    listObject.GetComponent<WordListIndex>().lessonNumber.text = CurrentLesson.Name.Substring(1, CurrentLesson.Name.Length - 1);
                else
                    listObject.GetComponent<WordListIndex>().lessonNumber.text = CurrentLesson.Name.Substring(0, CurrentLesson.Name.Length);

                //each word is saved to which lesson belongs
                listObject.GetComponent<WordListIndex>().lessonNumberString = CurrentLesson.Name;

                //if the word is from the chevalier
                if (CurrentLesson.Name[0] == 'C')//checks if it is lesson or ChL
                    listObject.GetComponent<WordListIndex>().lessonNumber.text = "GT" + CurrentLesson.Name.Substring(2, CurrentLesson.Name.Length - 2);
                
                WordListContent.Add(listObject);
                ListOfWords.Add(listObject);

            }


            // Phrases go only to ListOfPhrases and never to ListOfWords, so the words/phrases
            // switch keeps them apart.
            for (int wordPhrases = 0; wordPhrases < CurrentLesson.SelectNodes("phrase").Count; wordPhrases++)//for each word
            {
                GameObject listObject = Instantiate(WordIndexPrefab, transform);

                listObject.SetActive(false);
                WordListIndex Index = listObject.GetComponent<WordListIndex>();

                listObject.name = CurrentLesson.Name + "P" + (wordPhrases + 1);
                for (int i = 0; i < favouriteSave.favouriteList.Count; i++)
                {
                    if ((favouriteSave.favouriteList[i].EnglishWord == CurrentLesson.SelectNodes("phrase")[wordPhrases].SelectSingleNode("phraseEnglish").InnerText.Replace("\\n", "\n") && favouriteSave.favouriteList[i].lesson == CurrentLesson.Name))
                    {
                        Index.favourite.sprite = favouriteOn;
                        Index.isFavourite = true;
                        ListOfFavourites.Add(listObject);
                    }

                }
                Index.English = CurrentLesson.SelectNodes("phrase")[wordPhrases].SelectSingleNode("phraseEnglish").InnerText.Replace("\\n", "\n");
                Index.Greek = CurrentLesson.SelectNodes("phrase")[wordPhrases].SelectSingleNode("phraseGreek").InnerText.Replace("\\n", "\n");
                Index.example = CurrentLesson.SelectNodes("phrase")[wordPhrases].SelectSingleNode("phraseExample").InnerText.Replace("\\n", "\n");
                //Take the lesson number
                if (CurrentLesson.Name[0] == 'L')//checks if it is lesson or ChL
                    listObject.GetComponent<WordListIndex>().lessonNumber.text = CurrentLesson.Name.Substring(1, CurrentLesson.Name.Length - 1);
                else
                    listObject.GetComponent<WordListIndex>().lessonNumber.text = CurrentLesson.Name.Substring(0, CurrentLesson.Name.Length);

                //each word is saved to which lesson belongs
                listObject.GetComponent<WordListIndex>().lessonNumberString = CurrentLesson.Name;

                WordListContent.Add(listObject);
                ListOfPhrases.Add(listObject);

            }

        }

        // Sorting once after loading fixes the sibling order for every later filter; only a
        // language switch sorts again.
        SortList(); //sort the current list

    }

    //called when the star is pressed
    public void ChangeFavouriteValue(GameObject currentWordClicked)
    {
        if (currentWordClicked.GetComponentInParent<WordListIndex>().isFavourite) //if the word was favourited
        {
            //if the word is going to be unfavourited then change the sprite, unfavorite the word and remove it from the list of favourites
            currentWordClicked.GetComponent<WordListIndex>().favourite.sprite = favouriteOff;
            currentWordClicked.GetComponentInParent<WordListIndex>().isFavourite = false;
            ListOfFavourites.Remove(currentWordClicked);

            for (int i = 0; i < favouriteSave.favouriteList.Count; i++)
            {
                if ((favouriteSave.favouriteList[i].EnglishWord == currentWordClicked.GetComponent<WordListIndex>().English)&&(favouriteSave.favouriteList[i].lesson== currentWordClicked.GetComponent<WordListIndex>().lessonNumberString))
                {
                    favouriteSave.favouriteList.RemoveAt(i);
                    // Only the first match is removed, matching the single entry the else branch
                    // adds per starring.
                    break;
                }
            }
        }
        else
        {
            //If it s going to be favourited the change the sprite ,favourite the word and add it to the list of favourites
            currentWordClicked.GetComponent<WordListIndex>().favourite.sprite = favouriteOn;
            currentWordClicked.GetComponentInParent<WordListIndex>().isFavourite = true;
            ListOfFavourites.Add(currentWordClicked);
            
            FavouriteSaveContainer fcon = new FavouriteSaveContainer();
            fcon.EnglishWord = currentWordClicked.GetComponent<WordListIndex>().English;
            fcon.lesson = currentWordClicked.GetComponent<WordListIndex>().lessonNumberString;
            favouriteSave.favouriteList.Add(fcon);
        }
    }

    /// <summary>
    /// Orders by the shown language and then applies that order to the hierarchy, since the layout
    /// draws children in sibling order.
    /// </summary>
    private void SortList() //sorts the words based on the language chosen alphabetically
    {
        if (EnglishToGreek)
        {
            WordListContent = WordListContent.OrderBy(s => s.GetComponent<WordListIndex>().English).ToList();
        }
        else
        {
            WordListContent = WordListContent.OrderBy(s => s.GetComponent<WordListIndex>().Greek).ToList();
        }

        for (int i = 0; i < WordListContent.Count; i++)//set the correct order in the hierarchy(Unity folder)
        {
            WordListContent[i].transform.SetSiblingIndex(i);
        }
    }
    /// <summary>
    /// Rebuilds the visible list from words, phrases or favourites, relabels every entry in the
    /// current language, then reapplies the all-words or lesson filter.
    /// </summary>
    private void SetCurrentSelectedCategoryList()//cheks if the list that is displayed is of words or phrases or favourites and updates the list
    {
        // In favourites view words and phrases are shown together, so that toggle is disabled
        // there.
        SwitchBetweenWordsAndPhrasesButton.interactable = !isFavouriteOn;

        if (isFavouriteOn == false)
        {
            vocabularyList.SetActive(true);
            starList.SetActive(false);
            starListBtn.image.sprite = starListOff;
            if (WordsSelected == true)
            {
                // Each category list is copied, so later reassignments never change the source
                // lists.
                CurrentSelectedCategoryList = new List<GameObject>(ListOfWords);
            }
            else
            {
                CurrentSelectedCategoryList = new List<GameObject>(ListOfPhrases);
            }

        }
        else
        {
            vocabularyList.SetActive(false);
            starList.SetActive(true);
            starListBtn.image.sprite = starListOn;
            
            CurrentSelectedCategoryList = new List<GameObject>(ListOfFavourites);
        }
        //if the list shows words in english the button to change language will show the greek flag in order to change the language
        if (EnglishToGreek) ChangeLanguageBtn.image.sprite = GreekFlag;
        else ChangeLanguageBtn.image.sprite = EnglishFlag;

        //Change the text of the words based on the language
        for (int i = 0; i < CurrentSelectedCategoryList.Count; i++)
        {
            if (EnglishToGreek)
                CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Word.text = CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().English;
            else
                CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Word.text = CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Greek;
        }
        if (ShowAllWordsClicked)
            ShowAllWords();
        else
            ShowCurrentLessonWords(LessonNumber);//display the words of the current selected lesson
    }
    public void ShowAllWords() //called when user clicks on the show all words button
    {

        // Must run before the list is replaced, so entries of the old list don't stay visible.
        DisableAllChildren();

        if (isFavouriteOn)
        {
            // Takes a fresh copy because favourites may have changed since the list was last
            // built.
            CurrentSelectedCategoryList = new List<GameObject>(ListOfFavourites);
        }

        SearchWord.text = "";
        ClearCurrentClickedWord();
        showAllWordsButton.interactable = false;
        ShowAllWordsClicked = true;

        for (int i = 0; i < CurrentSelectedCategoryList.Count; i++)
        {
            CurrentSelectedCategoryList[i].SetActive(true);
        }

    }


    public void ShowCurrentLessonWords(string currentLesson)//called when user clicks a lesson
    {
        DisableAllChildren();

        if (isFavouriteOn)
        {
            CurrentSelectedCategoryList = new List<GameObject>(ListOfFavourites);
        }

        SearchWord.text = "";
        ClearCurrentClickedWord();
        LessonNumber = currentLesson;
        foreach (GameObject wordsToShow in CurrentSelectedCategoryList)
        {

            if (wordsToShow.GetComponent<WordListIndex>().lessonNumberString== currentLesson)
            {
                    wordsToShow.gameObject.SetActive(true);
            }
            else
            {
                wordsToShow.gameObject.SetActive(false);
            }
        }
        showAllWordsButton.interactable = true;
        ShowAllWordsClicked = false;
    }

    private void DisableAllChildren()//disables all words so that we can turn on the ones that user selects
    {
        foreach (GameObject elementToDisable in CurrentSelectedCategoryList)
        {
            elementToDisable.SetActive(false);
        }
    }

    private void ClearCurrentClickedWord()//clears the translation and example text of the clicked word when user switches lesson
    {
        // A value of 1 scrolls the list back to the top.
        myScrollbar.value = 1;
        translation.text = "";
        example.text = "";
        WordListIndex.WordListIndexVars.ResetPreviousClickedWord();
    }
    public void SearchWordsFunction()//Search function for user
    {
        DisableAllChildren();
        if (isFavouriteOn)
        {
            CurrentSelectedCategoryList = new List<GameObject>(ListOfFavourites);
        }
        ClearCurrentClickedWord();


        foreach (GameObject wordsToShow in CurrentSelectedCategoryList)
        {
            // Matching is case-insensitive, on the shown text only, limited to the current lesson
            // unless all words are shown. An empty search matches every entry.
            if (wordsToShow.GetComponent<WordListIndex>().Word.text.ToUpper().Contains(SearchWord.text.ToUpper()) && (wordsToShow.GetComponent<WordListIndex>().lessonNumberString == LessonNumber || ShowAllWordsClicked == true))
            {
                wordsToShow.gameObject.SetActive(true);
            }
            else
            {
                wordsToShow.gameObject.SetActive(false);
            }
        }

    }
    public void ShowWordsStartingFrom(char firstLetterOfWord) //called when user clocks on the letter he wants to see words starting from
    {
        DisableAllChildren();

        if (isFavouriteOn)
        {
            CurrentSelectedCategoryList = new List<GameObject>(ListOfFavourites);
        }
        SearchWord.text = "";
        ClearCurrentClickedWord();
        showAllWordsButton.interactable = true;
        foreach (GameObject wordsToShow in CurrentSelectedCategoryList)
        {

            // Throws on an entry with empty text, because index 0 is read with no length check.
            char StartingLetter = char.ToUpper(wordsToShow.GetComponent<WordListIndex>().Word.text[0]);
            // A word that starts with "(" is filed under the letter that follows it.
            if (StartingLetter == '(')
                StartingLetter = char.ToUpper(wordsToShow.GetComponent<WordListIndex>().Word.text[1]);

            // Greek letter buttons carry plain capitals, so accented capitals are also mapped to
            // them here.
            if ((StartingLetter == firstLetterOfWord ||

                (firstLetterOfWord == 'Α' && StartingLetter == 'Ά') || (firstLetterOfWord == 'Ε' && StartingLetter == 'Έ') ||
                (firstLetterOfWord == 'Η' && StartingLetter == 'Ή') || (firstLetterOfWord == 'Ι' && StartingLetter == 'Ί') ||
                (firstLetterOfWord == 'Ο' && StartingLetter == 'Ό') || (firstLetterOfWord == 'Υ' && StartingLetter == 'Ύ') ||
                (firstLetterOfWord == 'Ω' && StartingLetter == 'Ώ'))

                && (wordsToShow.GetComponent<WordListIndex>().lessonNumberString == LessonNumber || ShowAllWordsClicked == true))
            {
                wordsToShow.gameObject.SetActive(true);

            }
            else
            {
                wordsToShow.gameObject.SetActive(false);
            }
        }
    }

    public void FavouriteClick()
    {
        isFavouriteOn = !isFavouriteOn;
        DisableAllChildren();
        ClearCurrentClickedWord();
        SetCurrentSelectedCategoryList();
        // Reapplies the current search text to the newly chosen list.
        SearchWordsFunction();
 
    }
    public void ChangeLanguageClick() //changes the language(from english versions to greek versions and vice versa)
    {
        DisableAllChildren();
        ClearCurrentClickedWord();
        EnglishToGreek = !EnglishToGreek;
        SearchWord.text = "";
        SetCurrentSelectedCategoryList();
        // Labels change before the sort, and the sort keys come from English/Greek fields, so the
        // order is correct either way.
        SortList();
    }
    public void SwitchBetweenWordsAndPhrases()
    {
        DisableAllChildren();
        WordsSelected = !WordsSelected;
        SetCurrentSelectedCategoryList();
        SearchWord.text = "";

        if (WordsSelected)
        {
            // The button shows the category it will switch to, not the one shown now.
            SwitchBetweenWordsAndPhrasesButton.GetComponentInChildren<Text>().text = "Phrases";
        }
        else
        {
            SwitchBetweenWordsAndPhrasesButton.GetComponentInChildren<Text>().text = "Words";
        }
    }

    private void OnDestroy()
    {
        // Favourites are written only when this object is destroyed, so all star changes made in a
        // session are saved together.
        Storage.Instance.SaveData<FavouriteSave>("FavouriteSave", favouriteSave);
    }
}
