/*
 * Asks the user before switching to another lesson's AR scene. UpdatePopUp writes the page name
 * into the message and shows changeLessonPopUp. ChangeLessonYes then loads that scene from its
 * bundle through AssetBundleLoader, and ChangeLessonNo just hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiSceneARManager : MonoBehaviour
{
    public static MultiSceneARManager MyVars;
    /// <summary>
    /// Set by the tracking handler before UpdatePopUp; ChangeLessonYes reads both strings at
    /// confirmation time.
    /// </summary>
    public string currentScanningPage;
    public string currentBundleName;

    public GameObject changeLessonPopUp;

    public bool popUpActive = false;


    public Text changePopUpMessage;
    private string textPopUp;

    private void Awake()
    {
        MyVars = this;
    }
    public void UpdatePopUp()
    {
       textPopUp = "Do you want to Load " + currentScanningPage + " AR";
        changePopUpMessage.text = textPopUp;
        changeLessonPopUp.SetActive(true);
    }

    public void ChangeLessonYes()
    {
        lib.AssetBundleLoader.Instance.loadScene(currentScanningPage, currentBundleName, true);
    }

    public void ChangeLessonNo()
    {
        changeLessonPopUp.SetActive(false);
    }
}
