using UnityEngine;
using UnityEngine.UI;

//Creates one button for each letter starting from A-Z if words are shown in english, starting from α-ω(skipping ς because i messes up the list)
//if cause there s no word starting from ς
public class ChooseLetterPanel : MonoBehaviour
{
    public GameObject ChooseLetterButton;
    /// <summary>
    /// Buttons are rebuilt on every opening so the alphabet follows the current language.
    /// </summary>
    private void OnEnable()
    {
        if (AddWordsWordList.AddWordsWordListVars.EnglishToGreek)
        {
            for (char letter = 'A'; letter <= 'Z'; letter++)
            {
                GameObject button = Instantiate(ChooseLetterButton, transform);
                button.GetComponentInChildren<Text>().text = letter.ToString() + char.ToLower(letter);
                button.name = letter.ToString();
            }
        }
        else
        {
            for (char letter = 'α'; letter <= 'ω'; letter++)
            {
                // 'ς' lies between 'ρ' and 'σ' in char order, so a plain loop would add an extra
                // button.
                if (letter == 'ς') //Originally was same as English loops,ς messes up the order of the words.For now skipping ς, it is ok cause there is no word starting with this letter.
                    continue;

                GameObject button = Instantiate(ChooseLetterButton, transform);
                button.GetComponentInChildren<Text>().text = char.ToUpper(letter) + letter.ToString();
                // Uppercased so it matches the capitalised first letter in ShowWordsStartingFrom.
                button.name = letter.ToString().ToUpper();
            }
        }

    }
    //When panel is closed delete the buttons
    private void OnDisable()
    {
        foreach (Transform childObject in transform)
        {
            if (childObject.GetComponent<ChooseLetterButton>())
            {
                // Only generated letter buttons are destroyed; other children of the panel stay.
                Destroy(childObject.gameObject);
            }
        }

    }

}
