/*
 * Tracks the current unit, chapter and tour for the main menu. It fills the title, image and tour
 * buttons from the current unit's MenuScriptObj, and loads the VideoPlayer360 scene behind a
 * progress bar. It registers itself in the static MyVars and survives scene loads, so the chosen
 * indices can still be read after the switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    public static MainMenuManager MyVars;


    public MenuScriptObj[] MyMenuInfos;

    public int CurrentUnit, CurrentChapter, CurrentTrack;

    public Text InfoUnit_ChapterTour;

    public Image MyChapterImage;

    public Button[] MyTourBtnsText;

    public AsyncOperation asyncLoadg;
    public GameObject myLoadingSlider;
    public GameObject myLoadingText;

    // Start is called before the first frame update
    void Start()
    {
        InfoUnit_ChapterTour.text = MyMenuInfos[CurrentUnit].TitleTours[CurrentChapter] + ", " + MyMenuInfos[CurrentUnit].TitleChapter[CurrentChapter];
        MyChapterImage.sprite = MyMenuInfos[CurrentUnit].SpriteImgs[CurrentChapter];
        // Assumes at least three tour buttons and three chapter titles in the current unit; fewer
        // raises an index exception.
        for (int e = 0; e < 3; e++)
        {
            MyTourBtnsText[e].GetComponentInChildren<Text>().text = MyMenuInfos[CurrentUnit].TitleChapter[e];
        }
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    void Awake()
    {
        MyVars = this;
        DontDestroyOnLoad(gameObject);
    }

 public void UpdateUnit(int UnitValue)
{
    CurrentUnit = UnitValue;
    // The chapter is set to the same number as the unit, so unit 2 also selects chapter 2; the
    // display is not refreshed here.
    CurrentChapter = UnitValue;
}

public void UpdateChapter(int ChapterValue)
{
    CurrentChapter = ChapterValue;
    // Re-enables the first three buttons and then disables the chosen one, so only that chapter's
    // button is unclickable; ChapterValue must index an existing button.
    for (int e = 0; e < 3;e++)
    {
        MyTourBtnsText[e].interactable = true;
      
    }
       MyTourBtnsText[ChapterValue].interactable = false;
       
    InfoUnit_ChapterTour.text = MyMenuInfos[CurrentUnit].TitleTours[CurrentChapter] + ", " + MyMenuInfos[CurrentUnit].TitleChapter[CurrentChapter];
        MyChapterImage.sprite = MyMenuInfos[CurrentUnit].SpriteImgs[CurrentChapter];
}

public void UpdateSceneTravel()
    {
        StartCoroutine("LoadingScene","VideoPlayer360");
    }

     public IEnumerator LoadingScene(string MySceneName)
    {
        myLoadingSlider.SetActive(true);
        asyncLoadg = SceneManager.LoadSceneAsync(MySceneName, LoadSceneMode.Single);
        asyncLoadg.allowSceneActivation = false;

        // Because activation is held back, progress stops at 0.9; reaching it shows 100% and
        // allows activation, after which isDone becomes true and the loop ends.
        while (!asyncLoadg.isDone)
        {
            myLoadingSlider.GetComponentInChildren<Slider>().value = asyncLoadg.progress;
            myLoadingText.GetComponent<Text>().text = "Loading... + " + System.Math.Round(asyncLoadg.progress * 100f) + "%";

            if (asyncLoadg.progress >= 0.9f)
            {
                myLoadingText.GetComponent<Text>().text = "Loading... 100%";
                myLoadingSlider.GetComponentInChildren<Slider>().value = 1f;
                asyncLoadg.allowSceneActivation = true;


            }
            yield return null;
        }

    }



}
