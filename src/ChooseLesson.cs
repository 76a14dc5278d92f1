using UnityEngine;
using UnityEngine.UI;

//Contains the logic for the button that is displayed when we click on lesson
public class ChooseLesson : MonoBehaviour
{
    void Start()
    {
        //Start listening if there s a click
        GetComponent<Button>().onClick.AddListener(OnChooseLessonClick);
    }

    //After click call the corresponding function
    void OnChooseLessonClick()
    {
        // The button's name, such as "L5", must equal the lesson node name in the XML for the
        // filter to match.
        AddWordsWordList.AddWordsWordListVars.ShowCurrentLessonWords(this.name);
        transform.parent.gameObject.SetActive(false);
    }
}
