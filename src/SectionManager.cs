/*
 * Central controller of a lesson scene: it keeps the selected section in Qindex, shows that
 * section's 3D content and info text, and slides the section and audio buttons out and back in.
 * PrepareSpawn is the entry point for picking a section. It also calls hooks on ProjectorManager,
 * TechPlanesManager and MemoryManager, chosen by the currentScene string. Target tracking events
 * show or hide the menus only after the intro video has ended and PrepareSceneAfterVideoEnds has
 * set firstSpawnDone.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class SectionManager : MonoBehaviour
{
    public static SectionManager MyVars;
    public float sessionSpawnTime;

    public GameObject mainMenu;
    public GameObject infoPanels;

    public GameObject audioPlayerPanel;
    public GameObject[] audioPlayerBtns;

    public GameObject[] spawnsBtns;
    public GameObject replayVideoBtn;
    public GameObject[] spawns3D;
    public GameObject videoIntro;

    public int Qindex = -1;
    public bool firstSpawnDone;
    /// <summary>
    /// One flag per section: a section's first visit delays the menu by sessionSpawnTime, and later
    /// visits show it at once.
    /// </summary>
    public bool[] spawnLvlDone = new bool[5];

    public bool SmokeSignals;
    public string currentScene;

    public GameObject infoInAppPanel;
    public Scrollbar infoSlider;
    public RectTransform infoContent;
    // Use this for initialization
    void Start()
    {
    }
    void Awake()
    {
        MyVars = this;
    }
	

    /// <summary>
    /// Scenes are loaded by build index, so reordering the build list changes which scene these
    /// open.
    /// </summary>
    public void GotoVR()
    {
        SceneManager.LoadSceneAsync(1);
    }

    public void GotoAR()
    {
        SceneManager.LoadSceneAsync(2);
    }

    public void GoToStartVR()
    {
        SceneManager.LoadSceneAsync(0);
    }

    /// <summary>
    /// Precondition: Qindex is a valid index into spawns3D, and spawnsBtns is at least as long as
    /// spawns3D.
    /// </summary>
    public void HideMenuButtons()
    {
        InformationManager.MyVars.HidePanels();
        for (int i = 0; i < spawns3D.Length; i++)
        {
            // Slides each section button to y = -500 in 0.1 s, snapping to whole pixels.
            spawnsBtns[i].GetComponent<RectTransform>().DOAnchorPosY(-500, 0.1f,true);
            if(i!=Qindex)
                spawnsBtns[i].GetComponent<Button>().interactable = true;
        }

        for (int i = 0; i < audioPlayerBtns.Length; i++)
        {
            audioPlayerBtns[i].GetComponent<Button>().interactable = false;
            audioPlayerBtns[i].GetComponent<RectTransform>().DOSizeDelta(new Vector2(0, 0), 0.5f, false);
        }

        replayVideoBtn.GetComponent<Button>().interactable = false;
        replayVideoBtn.GetComponent<RectTransform>().DOSizeDelta(new Vector2(0, 0), 0.5f, false);

        print("xtypaei edo" + Qindex);
        spawns3D[Qindex].SetActive(false);
    }

    /// <summary>
    /// Replays the current section from the start: its content is shown again, the menu returns
    /// after sessionSpawnTime, and any playing clip is stopped.
    /// </summary>
    public void customShow()
    {
        TechActionManager.MyVars.techActions = false;
        InformationManager.MyVars.PrepareAndAsignTextfields(Qindex);
        HideMenuButtons();

        for (int i = 0; i < spawnsBtns.Length; i++)
        {
            spawns3D[i].SetActive(false);
        }
        spawns3D[Qindex].SetActive(true);
        spawnsBtns[Qindex].GetComponent<Button>().interactable = true;
        InformationManager.MyVars.PrepareAndAsignTextfields(Qindex);

        Invoke("ShowMenuButtons", sessionSpawnTime);
        spawnLvlDone[Qindex] = true;
        AudioController.MyVars.StopAclip();
    }

    public void PrepareSpawn(int k)
    {
        // Picking the already active section does nothing, except in Lesson13, where it replays
        // the section through customShow.
        if (Qindex == k)
        {
            print("every time entered here");
            if (currentScene == "Lesson13") {
                customShow();
            }
        }
        else
        {
            if (currentScene == "Lesson25")
            {
                // Must run before Qindex is overwritten, so lastPlane receives the previous
                // section.
                TechPlanesManager.MyVars.lastPlane = Qindex;
            }
            Qindex = k;
            // Stops every running tween, including menu slides from an earlier selection, before
            // new ones start.
            DOTween.KillAll(false);
            AudioController.MyVars.StopAclip();
            HideMenuButtons();

            for (int i = 0; i < spawnsBtns.Length; i++)
            {
                spawns3D[i].SetActive(false);
            }
            spawns3D[Qindex].SetActive(true);
            spawnsBtns[Qindex].GetComponent<Button>().interactable = false;
            // In Lesson13, section 3's button stays clickable, so choosing it again replays it.
            if (currentScene == "Lesson13" && Qindex == 3)
            {
                spawnsBtns[Qindex].GetComponent<Button>().interactable = true;
            }
            InformationManager.MyVars.PrepareAndAsignTextfields(Qindex);

            if (!spawnLvlDone[Qindex])
            {
                Invoke("ShowMenuButtons", sessionSpawnTime);
                spawnLvlDone[Qindex] = true;
            }
            else
            {
                ShowMenuButtons();
            }

            if (currentScene == "Lesson13")
            {
                print(" menu action btn");
                ProjectorManager.MyVars.StartProjectedVideo();
            }

            if (currentScene == "Lesson25")
            {
                TechPlanesManager.MyVars.ShowCurrentPlane(Qindex);
            }

            if (currentScene == "Lesson34" && MemoryManager.MyVars.AnimationIntroTechCompleted)
            {
                MemoryManager.MyVars.StartVideoOnTv();
            }
        }

    }

    public void ShowMenuButtons()
    {
        for (int i = 0; i < spawns3D.Length; i++)
        {
            // Buttons slide to y = -80 with staggered durations of 0.3 s times (i + 1), giving 0.3
            // s, 0.6 s and 0.9 s for the first three.
            spawnsBtns[i].GetComponent<RectTransform>().DOAnchorPosY(-80, 0.6f * (i + 1) * 0.5f, true);
            if (i != Qindex)
                spawnsBtns[i].GetComponent<Button>().interactable = true;
        }

        for (int i = 0; i < audioPlayerBtns.Length; i++)
        {
            audioPlayerBtns[i].GetComponent<Button>().interactable = false;
        }
        audioPlayerPanel.SetActive(true);
        // Indexes 0 and 1 are used directly, so audioPlayerBtns needs at least two entries; only
        // the first is made clickable.
        audioPlayerBtns[0].GetComponent<RectTransform>().DOSizeDelta(new Vector2(160f, 160f), 0.5f, false);
        audioPlayerBtns[1].GetComponent<RectTransform>().DOSizeDelta(new Vector2(103f, 103f), 0.5f, false);
        audioPlayerBtns[0].GetComponent<Button>().interactable = true;


        spawns3D[Qindex].SetActive(true);

        if (currentScene == "Lesson13" || currentScene == "Lesson34")
        {
            replayVideoBtn.GetComponent<RectTransform>().DOSizeDelta(new Vector2(86.04f, 93.01f), 0.5f, false);
        }

        InformationManager.MyVars.ShowPanels();
    }

    public void PrepareSceneAfterVideoEnds()
    {
        mainMenu.SetActive(true);
        infoPanels.SetActive(true);
        videoIntro.SetActive(false);
        // Qindex starts at -1, so PrepareSpawn(0) takes the new-section path; firstSpawnDone is
        // set only after it returns.
        PrepareSpawn(0);

        firstSpawnDone = true;
    }

    public void OnTargetLostAction()
    {
        if (firstSpawnDone)
        {
            mainMenu.SetActive(false);
            infoPanels.SetActive(false);
        }
        print("target lost action");
        // Unlike the menus, the info button is locked on every loss, even before the intro ends.
        InformationManager.MyVars.InfoOpen.GetComponent<Button>().interactable = false;
    }

    public void OnTargetFoundAction()
    {
        if (firstSpawnDone)
        {
            mainMenu.SetActive(true);
            infoPanels.SetActive(true);
        }
        print("target found action");
        InformationManager.MyVars.InfoOpen.GetComponent<Button>().interactable = true;
    }


    public void ToggleInAppInfo()
    {
        if (!infoInAppPanel.activeInHierarchy)
        {
            infoInAppPanel.SetActive(true);
            infoInAppPanel.GetComponent<Animator>().SetTrigger("open");
            // Each opening resets the scrollbar to 1 and the content to its origin.
            infoSlider.value = 1f;
            infoContent.anchoredPosition = new Vector2(0, 0);
        }
        else
        {
            infoInAppPanel.GetComponent<Animator>().SetTrigger("close");
            // The panel stays active for 0.5 s after the close trigger; then CloseInfoPanel, found
            // by name, deactivates it.
            Invoke("CloseInfoPanel", 0.5f);
        }
    }

    void CloseInfoPanel()
    {
        infoInAppPanel.SetActive(false);
    }
}
