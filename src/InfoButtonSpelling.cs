/*
 * Shows a spelling-info button whose first child is a speech bubble that closes by itself after
 * four seconds. Start hides both the bubble and the button, openInfo reveals them while
 * showSpellingTrapInfo holds, and clicking the button toggles the bubble.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class InfoButtonSpelling : MonoBehaviour, IPointerClickHandler
{

    public SceneData SD { get; set; }
    public bool showSpellingTrapInfo=true;

    public void OnPointerClick(PointerEventData eventData)
    {
        toggleBubble();
    }

    private void Start()
    {
        if (FindObjectOfType(typeof(SceneData)))
            SD = (SceneData)FindObjectOfType(typeof(SceneData));

        transform.GetChild(0).gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
    
    public void openInfo()
    {
        if (showSpellingTrapInfo)
        {
            Debug.Log("open info");
            gameObject.SetActive(true);
            toggleBubble();
            // After the first opening, the flag follows the scene's infoShow setting, so when
            // infoShow is true, later calls do nothing.
            showSpellingTrapInfo = !SD.activityData.infoShow;
        }
    }

    public void toggleBubble()
    {
        // Showing the bubble starts the auto-close wait and hiding it stops that wait, so an old
        // timer cannot close a bubble that is reopened later.
        transform.GetChild(0).gameObject.SetActive(!transform.GetChild(0).gameObject.activeSelf);

        if (transform.GetChild(0).gameObject.activeSelf)
            StartCoroutine(autoClose());
        else
            StopAllCoroutines();
    }

    IEnumerator autoClose()
    {
        yield return new WaitForSeconds(4);
        transform.GetChild(0).gameObject.SetActive(false);

    }
}
