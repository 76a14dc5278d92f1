using lib;
using UnityEngine;
using UnityEngine.UI;

//Manages the 36 buttons,one for each lesson
public class ChooseLessonPanel : MonoBehaviour
{
    public GameObject ChooseLessonButton;//Prefab
    void Start()
    {
        // The count of 36 is fixed and not read from the XML; buttons past the loaded lessons are
        // disabled.
        for (int i = 0; i < 36; i++)//create 36 buttons
        {
            GameObject button = Instantiate(ChooseLessonButton, transform);
            button.GetComponentInChildren<Text>().text = "Lesson " + (i + 1);//set their name
            button.name = "L" + (i + 1);
            // Needs the list's Start to have set nNodes first; otherwise it is still 0 and every
            // button is disabled.
            if (i >= AddWordsWordList.AddWordsWordListVars.nNodes) //make the buttons of missing lessons not clickable
                button.GetComponent<Button>().interactable = false;
        }
    }
}
