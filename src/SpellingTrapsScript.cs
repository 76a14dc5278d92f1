/*
 * Runs the spelling-trap exercise, with one hidden page and one numbered navigation button per
 * word in AddWordsVars.SpellingTraps, and one page shown at a time. Play speaks the word while its
 * trap letters blink, then replaces each trap letter with a blank InputField. Check colours each
 * entry against its expected letter, and Try Again clears only the wrong ones. The shown page is
 * tracked by currentShowingSpellingTrapWordNumber, currentSpellingTrap and currentWordContainer,
 * which navigation keeps in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using FindAndPlayClip;
using AddWords;
using static PlayOneWord;

public class SpellingTrapsScript : MonoBehaviour
{
    public static SpellingTrapsScript Instance;
    /// <summary>
    /// This is the template page, cloned once per word; its Word text is also cloned for each
    /// blank.
    /// </summary>
    public GameObject spellingTrapContainer;
    public AudioSource myAudioSource;
    /// <summary>
    /// Pages are kept in the same order as SpellingTraps and the navigation buttons, so one 0-based
    /// index selects all three.
    /// </summary>
    List<GameObject> spellingTrapContainerList=new List<GameObject>();
    public Button navigationButton;
    public GameObject navigationPanel;
    /// <summary>
    /// The template's word colour, used to restore blanks that Try Again resets.
    /// </summary>
    Color32 initialColor;
    
    SpellingTrapsContainer currentSpellingTrap;
    WordContainer currentWordContainer;
    /// <summary>
    /// Index of the last focused blank; it keeps its value while no blank has focus.
    /// </summary>
    int currentTextIndex;
    /// <summary>
    /// The 0-based index of the shown word, read by OnValueChange through Instance.
    /// </summary>
    public int currentShowingSpellingTrapWordNumber;
    public Coroutine coroutine;

    private void Update()
    {
        // The focused blank is tracked every frame so the arrow keys move from it.
        for (int i = 0; i < currentSpellingTrap.answersList.Count; i++)
        {
            if (currentSpellingTrap.answersList[i].GetComponent<InputField>().isFocused)
            {
                currentTextIndex = i;
                break;
            }
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // Min guards against a stale index after Play has rebuilt fewer blanks: with
            // currentTextIndex 3 and two blanks, the search starts at 1. Locked blanks are
            // skipped.
            for (int i = Mathf.Min(currentTextIndex, currentSpellingTrap.answersList.Count) - 1; i >= 0; i--)
            {
                if (currentSpellingTrap.answersList[i].GetComponent<InputField>().IsInteractable())
                {
                    currentSpellingTrap.answersList[i].GetComponent<InputField>().Select();
                    StartCoroutine(DeselectText());
                    break;
                }
            }
        }

        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            // If the current blank is the last one, this loop never runs and focus stays where it
            // is.
            for (int i = currentTextIndex + 1; i < currentSpellingTrap.answersList.Count; i++)
            {
                if (currentSpellingTrap.answersList[i].GetComponent<InputField>().IsInteractable())
                {
                    currentSpellingTrap.answersList[i].GetComponent<InputField>().Select();
                    StartCoroutine(DeselectText());
                    break;
                }
            }
        }
    }

    /// <summary>
    /// After the frame has ended, this puts the focused blank's caret at its end without extending
    /// a selection.
    /// </summary>
    IEnumerator DeselectText()
    {
        yield return new WaitForEndOfFrame();
        for (int i=0; i< currentSpellingTrap.answersList.Count; i++)
        {
            if (currentSpellingTrap.answersList[i].GetComponent<InputField>().isFocused)
            {
                currentSpellingTrap.answersList[i].GetComponent<InputField>().MoveTextEnd(false);
                break;
            }
        }
    }

    private void Awake()
    {
        // Awake runs before this object's OnEnable, so the current page is set before OnEnable and
        // Update use it.
        Instance = this;

        initialColor = spellingTrapContainer.GetComponent<SpellingTrapsContainer>().Word.color;
        for (int i = 0; i < AddWordsVars.SpellingTraps.Count; i++)
        {
            // Buttons are labelled and named 1 to n, and OnNavigationBtnClick parses that name
            // back into an index.
            Button go = Instantiate(navigationButton, navigationPanel.transform);
            go.GetComponentInChildren<Text>().text = (i + 1).ToString();
            go.name = (i + 1).ToString();
            go.onClick.AddListener(OnNavigationBtnClick);

            GameObject temp = Instantiate(spellingTrapContainer, transform);
            spellingTrapContainerList.Add(temp);
            temp.SetActive(false);
            temp.name = "spellingTrap" + (i + 1).ToString();

            // Every page's buttons share the same handlers, which act on whichever page is
            // current.
            temp.GetComponent<SpellingTrapsContainer>().playBtn.onClick.AddListener(OnSpellingTrapPlayBtnClick);
            temp.GetComponent<SpellingTrapsContainer>().checkBtn.onClick.AddListener(OnSpellingTrapCheckBtnClick);
            temp.GetComponent<SpellingTrapsContainer>().tryAgainBtn.onClick.AddListener(OnSpellingTrapTryAgainBtnClick);

            temp.GetComponent<SpellingTrapsContainer>().Word.text = "";
            temp.GetComponent<SpellingTrapsContainer>().WordGreek.text = AddWordsVars.SpellingTraps[i].GetComponent<WordContainer>().wordGreek.text;
            string englishWord = AddWordsVars.SpellingTraps[i].GetComponent<WordContainer>().wordEnglish.text;
            // This spaces out the letters, so "cat" becomes " c a t" and the letter at 1-based
            // position p sits at index 2p - 1; the blink and blank code rely on that.
            for (int j = 0; j < englishWord.Length; j++)
            {
                char c = englishWord[j];
                temp.GetComponent<SpellingTrapsContainer>().Word.text += " " + c.ToString();
            }
        }
        // Index 0 is read, so at least one spelling-trap word must exist. The first page starts
        // shown with its button disabled, and child i of the navigation panel is taken as the
        // button for word i.
        spellingTrapContainerList[0].SetActive(true);
        currentWordContainer = AddWordsVars.SpellingTraps[0].GetComponent<WordContainer>();
        currentSpellingTrap = spellingTrapContainerList[0].GetComponent<SpellingTrapsContainer>();
        navigationPanel.transform.GetChild(0).GetComponent<Button>().interactable = false;

    }

    private void OnEnable()
    {
        // Entering the exercise stops any vocabulary word playback and hides the word list rows.
        PlayOneWordVars.ResetPreviousPlayingAudio();
        foreach(GameObject goj in AddWordsVars.CurrentActiveList)
        {
            goj.SetActive(false);
        }
        currentSpellingTrap.ActivateFirstBlankInputField();
    }

    public void ResetPreviousPlayingSpellingTrap()
    {
        if (coroutine != null) StopCoroutine(coroutine);
        myAudioSource.Stop();

        // Stopping during the coloured half of a blink leaves the tags in the text, so they are
        // stripped to restore the plain spaced word.
        currentSpellingTrap.Word.text = currentSpellingTrap.Word.text.Replace("</color>", "").Replace("<color=#00B9E9FF>", "");
    }

    void OnNavigationBtnClick()
    {
        ResetPreviousPlayingSpellingTrap();

        navigationPanel.transform.GetChild(currentShowingSpellingTrapWordNumber).GetComponent<Button>().interactable = true;
        spellingTrapContainerList[currentShowingSpellingTrapWordNumber].SetActive(false);

        // The clicked button's name is its 1-based number, so button "3" selects index 2.
        currentShowingSpellingTrapWordNumber = int.Parse(EventSystem.current.currentSelectedGameObject.name) - 1;
        
        navigationPanel.transform.GetChild(currentShowingSpellingTrapWordNumber).GetComponent<Button>().interactable = false;
        currentWordContainer = AddWordsVars.SpellingTraps[currentShowingSpellingTrapWordNumber].GetComponent<WordContainer>();
        currentSpellingTrap = spellingTrapContainerList[currentShowingSpellingTrapWordNumber].GetComponent<SpellingTrapsContainer>();
        spellingTrapContainerList[currentShowingSpellingTrapWordNumber].SetActive(true);
        currentSpellingTrap.ActivateFirstBlankInputField();

    }

    void OnSpellingTrapTryAgainBtnClick()
    {
        currentSpellingTrap.tryAgainBtn.gameObject.SetActive(false);
        currentSpellingTrap.checkBtn.gameObject.SetActive(true);
        currentSpellingTrap.wrong.gameObject.SetActive(false);
        for (int i = 0; i < currentSpellingTrap.answersList.Count; i++)
        {
            // Entries are compared with the expected letter as strings, case-sensitively. Matching
            // entries stay locked and green from Check, and the rest are unlocked, cleared and
            // recoloured.
            if (currentSpellingTrap.answersList[i].text != currentWordContainer.wordEnglish.text[int.Parse(currentWordContainer.spellingTrapIndexes[i]) - 1].ToString())
            {
                currentSpellingTrap.answersList[i].GetComponent<InputField>().interactable = true;
                currentSpellingTrap.answersList[i].GetComponent<InputField>().text = "";
                currentSpellingTrap.answersList[i].color = initialColor;
            }
        }
        currentSpellingTrap.ActivateFirstBlankInputField();
    }

    void OnSpellingTrapCheckBtnClick()
    {
        // Check disables itself and locks every blank, right or wrong.
        currentSpellingTrap.checkBtn.interactable = false;
        bool isCorrect = true;
        for (int i = 0; i < currentSpellingTrap.answersList.Count; i++)
        {
            currentSpellingTrap.answersList[i].GetComponent<InputField>().interactable = false;
            // Only the first character is read, so each blank must hold one. Blank i pairs with
            // spellingTrapIndexes[i], which matches the left-to-right order in which blanks are
            // created only when the indexes are ascending.
            if (currentSpellingTrap.answersList[i].text[0] == currentWordContainer.wordEnglish.text[int.Parse(currentWordContainer.spellingTrapIndexes[i]) - 1])
            {
                currentSpellingTrap.answersList[i].color = new Color32(21, 122, 0, 255);
            }
            else
            {
                currentSpellingTrap.answersList[i].color = new Color32(192, 0, 0, 255);
                isCorrect = false;
            }
        }
        // The correct or the wrong sign shows the result. When all blanks match, Check stays shown
        // but disabled; Try Again appears only after a mistake.
        currentSpellingTrap.correct.gameObject.SetActive(isCorrect);
        currentSpellingTrap.wrong.gameObject.SetActive(!isCorrect);
        if (!isCorrect)
        {
            currentSpellingTrap.checkBtn.gameObject.SetActive(false);
            currentSpellingTrap.tryAgainBtn.gameObject.SetActive(true);
        }
    }

    void OnSpellingTrapPlayBtnClick()
    {
        // A replay starts from a clean page: the old blink is stopped, the buttons and signs are
        // reset, and the spaced word is rebuilt without blanks or tags.
        if (coroutine != null) StopCoroutine(coroutine);

        currentSpellingTrap.checkBtn.gameObject.SetActive(true);
        currentSpellingTrap.tryAgainBtn.gameObject.SetActive(false);
        currentSpellingTrap.checkBtn.interactable = false;

        currentSpellingTrap.GetComponent<SpellingTrapsContainer>().Word.text = "";
        string englishWord = AddWordsVars.SpellingTraps[currentShowingSpellingTrapWordNumber].GetComponent<WordContainer>().wordEnglish.text;
        for (int j = 0; j < englishWord.Length; j++)
        {
            char ch = englishWord[j];
            currentSpellingTrap.GetComponent<SpellingTrapsContainer>().Word.text += " " + ch.ToString();
        }

        currentSpellingTrap.correct.gameObject.SetActive(false);
        currentSpellingTrap.wrong.gameObject.SetActive(false);

        // The old blank fields are children of Word, and Destroy removes them at the end of the
        // frame; answersList is cleared at once so the new blanks start at index 0.
        foreach(Transform tempObj in currentSpellingTrap.Word.transform)
        {
            Destroy(tempObj.gameObject);
        }
        currentSpellingTrap.answersList.Clear();


        // The clip is looked up by the name of the trap word's object.
        myAudioSource.clip = FindAndPlayClipVars.PlayCurrentSound(AddWordsVars.SpellingTraps[currentShowingSpellingTrapWordNumber].name);
        myAudioSource.Play();

        coroutine = StartCoroutine("HighLightTrapLetters");
    }

    IEnumerator HighLightTrapLetters()
    {
        while (myAudioSource.isPlaying)
        {
            // Tags are inserted from the last index to the first so that earlier inserts do not
            // shift later positions. For " c a t" with index 2, "</color>" goes in at 4 and the
            // opening tag at 3, wrapping the 'a'.
            for (int i = currentWordContainer.spellingTrapIndexes.Length - 1; i >= 0; i--)
            {
                currentSpellingTrap.Word.text = currentSpellingTrap.Word.text.Insert(int.Parse(currentWordContainer.spellingTrapIndexes[i]) * 2, "</color>");
                currentSpellingTrap.Word.text = currentSpellingTrap.Word.text.Insert(int.Parse(currentWordContainer.spellingTrapIndexes[i]) * 2 - 1, "<color=#00B9E9FF>");
            }
            // Each blink shows the letters coloured for half a second and plain for half a second.
            // isPlaying is rechecked only after the plain half, so the text has no tags when the
            // loop exits.
            yield return new WaitForSeconds(0.5f);
            currentSpellingTrap.Word.text = currentSpellingTrap.Word.text.Replace("</color>", "").Replace("<color=#00B9E9FF>", "");
            yield return new WaitForSeconds(0.5f);
        }
        // Each trap letter at 2p - 1 becomes "__", again working from the end because each
        // replacement adds one character, so " c a t" becomes " c __ t".
        for (int i = currentWordContainer.spellingTrapIndexes.Length - 1; i >= 0; i--)
        {
            currentSpellingTrap.Word.text = currentSpellingTrap.Word.text.Remove(int.Parse(currentWordContainer.spellingTrapIndexes[i]) * 2 - 1, 1);
            currentSpellingTrap.Word.text = currentSpellingTrap.Word.text.Insert(int.Parse(currentWordContainer.spellingTrapIndexes[i]) * 2 - 1, "__");
        }

        // Each "__" gets one single-character InputField, and the extra i++ skips its second
        // underscore.
        for (int i = 0; i < currentSpellingTrap.Word.text.Length; i++)
        {
            if (currentSpellingTrap.Word.text[i] == '_')
            {
                Text temp = Instantiate(spellingTrapContainer.GetComponent<SpellingTrapsContainer>().Word, currentSpellingTrap.Word.transform);
                temp.text = "__";
                // The field is sized to the "__" blank, and its text is then set to what precedes
                // the blank, so that text's preferred width becomes the x offset.
                temp.rectTransform.sizeDelta = new Vector2(temp.preferredWidth, temp.preferredHeight);
                temp.text = currentSpellingTrap.Word.text.Substring(0, i);
                temp.transform.localPosition = new Vector3(temp.preferredWidth, 0, 0);
                temp.alignment = TextAnchor.MiddleCenter;
                temp.GetComponent<InputField>().enabled = true;
                temp.GetComponent<InputField>().characterLimit = 1;
                
                currentSpellingTrap.answersList.Add(temp);
                i++;
            }
        }
        // This needs at least one trap index, because the first blank is selected by index 0.
        currentSpellingTrap.answersList[0].GetComponent<InputField>().Select();
    }
}
