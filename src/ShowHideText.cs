/*
 * Toggles one Text by switching its alpha between zero and 255; any nonzero alpha counts as
 * visible and gets hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowHideText : MonoBehaviour
{
    public Text TextToShowHide;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(EnglishFlagClick);
    }

    void EnglishFlagClick()
    {
        Color temp = TextToShowHide.GetComponent<Text>().color;
        temp.a = temp.a == 0 ? 255 : 0;
        TextToShowHide.GetComponent<Text>().color = temp;
    }
}
