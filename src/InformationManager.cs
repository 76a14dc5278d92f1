/*
 * Fills and slides the six information text panels for a chosen InfoScriptable entry.
 * PrepareAndAsignTextfields shows one panel per text line and hides the rest. ShowPanels tweens
 * all six panels to x 0 with growing durations, and each finished tween enables InfoClose and
 * disables InfoOpen. HidePanels kills every DOTween and slides the panels out to x 715. Whether
 * InfoOpen is usable afterwards depends on targetFound, which the tracking handler sets.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Michsky.UI.Dark;

public class InformationManager : MonoBehaviour
{

    public static InformationManager MyVars;

    public bool targetFound;

    public float tweenSpeed = 0.5f;
    public float tweenTime = 0.5f;

    public InfoScriptable[] currentInfos;
    public GameObject[] textPanels;
    public GameObject[] textFields;

    public GameObject InfoOpen;
    public GameObject InfoClose;

    public int tempTweenChecker;

    public bool infOn;

    private void Awake()
    {
        MyVars = this;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PrepareAndAsignTextfields(int currentInfoNum) 
    {
        // All six panels are turned on first, so a panel hidden by a shorter earlier entry comes
        // back.
        for (int i = 0; i < 6; i++)
        {
            textPanels[i].SetActive(true);
        }

        // Starts at the line count, so an entry with 4 lines hides panels 4 and 5, and one with 6
        // lines hides none.
        for (int i = currentInfos[currentInfoNum].myInformations.Length; i < 6; i++)
        {
            textPanels[i].SetActive(false);

        }

        for (int i = 0; i < currentInfos[currentInfoNum].myInformations.Length; i++)
        {
            textFields[i].GetComponent<Text>().text = currentInfos[currentInfoNum].myInformations[i];
        }
    }

    public void ShowPanels()
    {
        // In Lesson08 on question 0 the panels do not move; only the first audio button is
        // disabled.
        if( (SectionManager.MyVars.currentScene == "Lesson08") &&
            (SectionManager.MyVars.Qindex == 0) )
        {
            SectionManager.MyVars.audioPlayerBtns[0].GetComponent<Button>().interactable = false;
        }
        else
        {
            for (int i = 0; i < 6; i++)
            {
                // Duration is tweenTime * (i + 1) * tweenSpeed; with both at 0.5, panel 0 takes
                // 0.25 s and panel 5 takes 1.5 s, so they arrive one after another.
                textPanels[i].GetComponent<RectTransform>()
                .DOAnchorPosX(0f, tweenTime * ((i + 1) * tweenSpeed)).OnComplete(() => CheckShowPanels());
            }

            SectionManager.MyVars.audioPlayerBtns[0].GetComponent<Button>().interactable = true;
        }
    }

    void CheckShowPanels()
    {
        InfoClose.GetComponent<Button>().interactable = true;
        InfoOpen.GetComponent<Button>().interactable = false;

    }

    public void HidePanels()
    {
        print("entered hide panels");
        StopAllCoroutines();
        // KillAll stops every running tween in the app, not only these panels', so pending show
        // tweens do not complete and their callbacks do not fire.
        DOTween.KillAll();
        for (int i = 0; i < 6; i++)
        {
            textPanels[i].GetComponent<RectTransform>()
                .DOAnchorPosX(715f, 0.2f);
        }

        // Opening the panels again is allowed only while the image target is tracked.
        if (targetFound)
        {
            InfoOpen.GetComponent<Button>().interactable = true;
           

        }
        else
        {
            InfoOpen.GetComponent<Button>().interactable = false;

        }

    }
}
