using UnityEngine;
using UnityEngine.UI;

//Contains the logic for the button that is displayed when we press the Go To
public class ChooseLetterButton : MonoBehaviour
{
    void Start()
    {
        //start list on click
        GetComponent<Button>().onClick.AddListener(OnChooseLetterClick);
    }

    void OnChooseLetterClick()
    {
        // The first character of the button name is the letter; ChooseLetterPanel names each
        // button with one capital letter.
        AddWordsWordList.AddWordsWordListVars.ShowWordsStartingFrom(this.name[0]);
        transform.parent.gameObject.SetActive(false);
    }
}
