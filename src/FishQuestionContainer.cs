/*
 * Holds the parts of one final-panel row; on a dropdown change, each blank overlay under the
 * question text receives the matching " ... " part of the dropdown's text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FishQuestionContainer : MonoBehaviour
{
    public Text number;
    public Text questionText;
    public RawImage correctSign;
    public RawImage wrongSign;

    public Dropdown dropdown;

    public void OnDropDownValueChange()
    {
        for (int i = 0; i < questionText.transform.childCount; i++)
        {
            questionText.transform.GetChild(i).GetComponent<Text>().text = dropdown.GetComponentInChildren<Text>().text.Split(new string[] { " ... " }, System.StringSplitOptions.None)[i];
        }
    }
}
