/*
 * Holds the parts of one final-panel row. When its dropdown changes, it splits the caption on "
 * ... " and writes part a into gap overlay child a of questionText, so each option needs one part
 * per gap.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SpaceCowQuestionContainer : MonoBehaviour {
    public Text number;

    public Text questionText;

    public RawImage correctSign;

    public RawImage wrongSign;

    public Dropdown dropdown;

    public void OnDropDownValueChange() {
        for (int a = 0; a < questionText.transform.childCount; a++) {
            questionText.transform.GetChild(a).GetComponent<Text>().text
                             = dropdown.GetComponentInChildren<Text>().text.Split(new string[] { " ... " }, System.StringSplitOptions.None)[a];
        }
    }
}
