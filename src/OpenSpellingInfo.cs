/*
 * On click, and only when at least one spelling-trap word exists, it hides the general info, shows
 * the spelling info with its first child hidden, and asks InfoButtonSpelling to open.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OpenSpellingInfo : MonoBehaviour, IPointerClickHandler
{
    public GameObject info;
    public GameObject infoSpelling;
    public InfoButtonSpelling infoButtonSpelling;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (AddWords.AddWordsVars.SpellingTraps.Count != 0)
        {
            info.SetActive(false);
            infoSpelling.SetActive(true);
            infoSpelling.transform.GetChild(0).gameObject.SetActive(false);
            infoButtonSpelling.openInfo();
        }
    }
}
