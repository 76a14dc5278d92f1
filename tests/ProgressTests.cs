using System.Collections.Generic;
using System.Linq;
using lib;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A lesson's progress: its setup and record, the lesson menu's marks, and the reset.
/// </summary>
public class ProgressTests : EngineTest
{
    // The saves registry, kept across scene loads as the boot scene's managers are.
    static SaveLoadManager Saves()
    {
        var go = new GameObject("SaveLoadManager");
        Object.DontDestroyOnLoad(go);
        return go.AddComponent<SaveLoadManager>();
    }

    static LessonData Info(string lessonID)
    {
        var data = new LessonData();
        Storage.Instance.LoadData(lessonID + ".Info", data);
        return data;
    }

    // The lesson menu as the lesson's bundle holds it: its setup with a part and two activities, and the title bar.
    static GameObject LessonMenu(string title)
    {
        GameObject menu = SceneRoot("LessonMenu");
        var setup = Add<LessonSetup>(menu, "LessonSetup");
        setup.lessonID = "L1";
        setup.bundlePath = "L1/l1";
        setup.lessonTitle = title;
        setup.lessonObjects = new List<LessonObject>
        {
            new LessonObject { sceneID = "Intro", name = "Intro" },
            new LessonObject { sceneID = "Act1", name = "Quiz", total = 5, isActivity = true, showOnScore = true },
            new LessonObject { sceneID = "Act2", name = "Words", total = 3, isActivity = true },
        };
        GameObject bar = Child(menu, "TitleBar");
        Child(bar, "Text", typeof(Text));
        bar.AddComponent<TitleBar>();
        menu.SetActive(true);
        EngineHost.Step();
        return menu;
    }

    [Fact]
    public void LessonSetupWritesItsRecordOnceAndSceneDataWritesBack()
    {
        SaveLoadManager saves = Saves();
        GameObject menu = LessonMenu("Lesson 1: Machines");

        Assert.Equal("Lesson 1: Machines", menu.GetComponentInChildren<Text>().text);
        Assert.Equal("L1/l1", AssetBundleLoader.Instance.LessonBundlePath);
        Assert.Equal(2, LessonSetup.numOfActs);
        LessonData info = Info("L1");
        Assert.Equal(new[] { "Intro", "Act1", "Act2" }, info.data.Select(a => a.sceneID));
        Assert.Equal(5, info.data[1].totalScore);
        Assert.True(info.data[1].isActivity && info.data[1].showOnScore);
        Assert.False(info.data[0].isActivity);

        // The activity opens over the lesson; its SceneData finds its record by the scene's name.
        SceneManager.LoadScene("Act1", LoadSceneMode.Additive);
        EngineHost.Step();
        GameObject act = SceneRoot("Act1");
        var sd = Add<SceneData>(act, "SceneData");
        act.SetActive(true);
        Assert.Equal("L1", sd.lessonID);
        Assert.Equal("Act1", sd.sceneID);
        Assert.Equal(5, sd.activityData.totalScore);
        sd.activityData.score = 4;
        sd.activityData.isCompleted = true;
        Object.Destroy(act);
        EngineHost.Step();

        // Reopened, the lesson keeps its record.
        Object.Destroy(menu);
        EngineHost.Step();
        LessonMenu("Lesson 1: Machines");
        info = Info("L1");
        Assert.Equal(3, info.data.Count);
        Assert.Equal(4, info.data[1].score);
        Assert.True(info.data[1].isCompleted);
        Assert.False(info.data[2].isCompleted);

        // The registry lists the record once and outlives its manager.
        Object.Destroy(saves.gameObject);
        EngineHost.Step();
        saves = Saves();
        SavedLesson lesson = Assert.Single(saves.SavedLessons);
        Assert.Equal("L1", lesson.lessonID);
        Assert.Equal(new[] { "L1.Info" }, lesson.saves);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LessonMenuMarksCompletedActivitiesAndParts()
    {
        Saves().lessonID = "L1";
        var data = new LessonData();
        data.data.Add(new ActivityData { sceneID = "Act1", isActivity = true, isCompleted = true });
        data.data.Add(new ActivityData { sceneID = "Act2", isActivity = true });
        data.data.Add(new ActivityData { sceneID = "Part1", isCompleted = true });
        data.data.Add(new ActivityData { sceneID = "Part2" });
        SaveLoadManager.Instance.Save("L1.Info", data);
        Sprite plain = new Sprite(), done = new Sprite(), scene = new Sprite();

        GameObject[] Menu()
        {
            GameObject menu = SceneRoot("LessonMenu");
            GameObject[] buttons = new[] { "Act1", "Act2", "Part1", "Part2" }.Select(id =>
            {
                GameObject b = Child(menu, id, typeof(Image), typeof(Outline), typeof(SceneLoader), typeof(CheckActivityState), typeof(CheckPartState));
                b.GetComponent<SceneLoader>().sceneName = id;
                b.GetComponent<Image>().sprite = scene;
                b.GetComponent<CheckPartState>().defaultSprite = plain;
                b.GetComponent<CheckPartState>().doneSprite = done;
                return b;
            }).ToArray();
            menu.SetActive(true);
            EngineHost.Step();
            return buttons;
        }

        GameObject[] marked = Menu();
        Color yellow = new Color32(240, 235, 52, 255);
        Assert.Equal(new[] { true, false, false, false }, marked.Select(b => b.GetComponent<Outline>().effectColor == yellow));
        Assert.Equal(new[] { plain, plain, done, plain }, marked.Select(b => b.GetComponent<Image>().sprite));

        // A lesson never opened has no record: the marks stay as the scene set them.
        SaveLoadManager.Instance.lessonID = "L2";
        GameObject[] unmarked = Menu();
        Assert.All(unmarked, b => Assert.NotEqual(yellow, b.GetComponent<Outline>().effectColor));
        Assert.All(unmarked, b => Assert.Same(scene, b.GetComponent<Image>().sprite));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ResetLessonDeletesTheLessonsSavesAfterConfirmThenOpensItsMenu()
    {
        SaveLoadManager saves = Saves();
        saves.lessonID = "L2";
        saves.Save("L2.Info", new LessonData());
        LessonMenu("Lesson 1");
        saves.Save("L1Act1", new MChoiceSave());

        GameObject act = SceneRoot("Act1");
        var reset = Add<ResetLesson>(act, "Reset");
        act.SetActive(true);

        EngineHost.Click(reset.gameObject);
        PopupWindow confirm = reset.actionPopup;
        Assert.Equal("Reset", confirm.title.text);
        Assert.Equal("This will reset your score.", confirm.info.text);
        EngineHost.Click(confirm.cancel.gameObject);
        EngineHost.Step();
        Assert.True(Storage.Instance.DataSaveExists("L1.Info"));
        Assert.False(confirm);

        EngineHost.Click(reset.gameObject);
        EngineHost.Click(reset.actionPopup.yes.gameObject);
        EngineHost.Step();
        Assert.False(Storage.Instance.DataSaveExists("L1.Info"));
        Assert.False(Storage.Instance.DataSaveExists("L1Act1"));
        Assert.True(Storage.Instance.DataSaveExists("L2.Info"));
        Assert.Equal(new[] { "L2" }, saves.SavedLessons.Select(l => l.lessonID));
        Assert.True(SceneManager.GetSceneByName("LessonMenu").isLoaded);
        Assert.Equal("LessonMenu", AssetBundleLoader.Instance.activeScene);
        Assert.False(act);
    }
}
