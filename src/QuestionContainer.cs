using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the results panel: the number, the question with its answer texts as children, the
/// result signs and the dropdown of options.
/// </summary>
public class QuestionContainer : MonoBehaviour
{
    public Text number;
    public Text questionText;
    public GameObject correctSign;
    public GameObject wrongSign;
    public Dropdown dropdown;

    public void OnDropDownValueChange()
    {
        // find all the texts with answer in it and replace with the selected dropdown value
        for (int i = 0; i < questionText.transform.childCount; i++)
        {
            // Child i of the question text is gap i, so the option must have at least as many "
            // ... " pieces as the question has gaps.
            questionText.transform.GetChild(i).GetComponent<Text>().text = dropdown.GetComponentInChildren<Text>().text.Split(new[] { " ... " }, System.StringSplitOptions.None)[i];
        }
    }
}
