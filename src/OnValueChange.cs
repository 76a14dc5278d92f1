/*
 * Handles edits in one spelling-trap blank. It finds the blank's container and position, and
 * lowercases the entry when the letter the blank stands for is lowercase in the English word. It
 * then enables Check only when no blank is empty. It reads the current word through
 * SpellingTrapsScript.Instance, so that script must already exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnValueChange : MonoBehaviour
{
    private SpellingTrapsContainer currentSpellingTrapContainer;
    private int currentTextIndex;
    int indexToExaminate;

    /// <summary>
    /// An empty answer list leaves Check enabled, and any empty blank disables it.
    /// </summary>
    private void SetCheckBtnState()
    {
        currentSpellingTrapContainer.checkBtn.interactable = true;

        foreach (Text text in currentSpellingTrapContainer.answersList)
        {
            if (text.GetComponent<InputField>().text == "")
                currentSpellingTrapContainer.checkBtn.interactable = false;
        }
    }

    public void ValueChange()
    {

        // The blank is a grandchild of its SpellingTrapsContainer, and its place in answersList
        // matches its entry in spellingTrapIndexes.
        currentSpellingTrapContainer = transform.parent.parent.GetComponent<SpellingTrapsContainer>();
        currentTextIndex = currentSpellingTrapContainer.answersList.IndexOf(GetComponent<Text>());

        WordContainer container = AddWords.AddWordsVars.SpellingTraps[SpellingTrapsScript.Instance.currentShowingSpellingTrapWordNumber].GetComponent<WordContainer>();
        // Indexes are 1-based. For "Apple" with index "2", position 1 is 'p', which differs from
        // its upper case, so the input is forced to lower case; for the 'A' at index "1" the input
        // is left as typed.
        indexToExaminate = int.Parse(container.spellingTrapIndexes[currentTextIndex]) - 1;
        if (container.wordEnglish.text[indexToExaminate].ToString().ToUpper() != container.wordEnglish.text[indexToExaminate].ToString())
            GetComponent<InputField>().text = GetComponent<InputField>().text.ToLower();

        SetCheckBtnState();
    }

    private IEnumerator DeselectText()
    {
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < currentSpellingTrapContainer.answersList.Count; i++)
        {
            if (currentSpellingTrapContainer.answersList[i].GetComponent<InputField>().isFocused)
            {
                currentSpellingTrapContainer.answersList[i].GetComponent<InputField>().MoveTextEnd(false);
                break;
            }

        }
    }
}
