/*
 * Tests a lesson's progress through the engine host, from the book menu to the saved record and
 * back. A helper subscribed to SceneManager.sceneLoaded builds the lesson menu or the activity
 * whenever that scene loads, so the code under test finds them in a loaded scene. The menu's
 * LessonSetup writes a record with one entry per lesson object, and the activity's SceneData reads
 * and updates its own entry. Leaving the activity writes that entry back. The other tests save a
 * record directly and check the menu's marks, then check that a reset removes only the current
 * lesson's saves. Storage.Instance is read back after each step, so the assertions see what was
 * actually written.
 */
using System.Collections.Generic;
using System.IO;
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
    /// <summary>
    /// Creates a SaveLoadManager on its own object; the tests then reach the same manager through
    /// SaveLoadManager.Instance.
    /// </summary>
    static SaveLoadManager Saves() => new GameObject("SaveLoadManager").AddComponent<SaveLoadManager>();

    /// <summary>
    /// Reads the record stored under the lesson ID plus ".Info", so "L1" reads "L1.Info"; LoadData
    /// fills the new LessonData in place.
    /// </summary>
    static LessonData Info(string lessonID)
    {
        var data = new LessonData();
        Storage.Instance.LoadData(lessonID + ".Info", data);
        return data;
    }

    // The lesson menu as the lesson's bundle holds it: its setup with a part and two activities, the
    // title bar and the first activity's button.
    static GameObject LessonMenu(string title)
    {
        GameObject menu = SceneRoot("LessonMenu");
        var setup = Add<LessonSetup>(menu, "LessonSetup");
        // The ID and bundle path match what the first test's book-menu button is given and later
        // asserts.
        setup.lessonID = "L1";
        setup.bundlePath = "L1/l1";
        setup.lessonTitle = title;
        // These three objects become the record's three entries in this order: "Intro" is not an
        // activity, and of the two activities only Act1 has showOnScore, so LessonSetup.numOfActs
        // comes out as 2.
        setup.lessonObjects = new List<LessonObject>
        {
            new LessonObject { sceneID = "Intro", name = "Intro" },
            new LessonObject { sceneID = "Act1", name = "Quiz", total = 5, isActivity = true, showOnScore = true },
            new LessonObject { sceneID = "Act2", name = "Words", total = 3, isActivity = true },
        };
        GameObject bar = Child(menu, "TitleBar");
        Child(bar, "Text", typeof(Text));
        bar.AddComponent<TitleBar>();
        // The button the first test clicks to load Act1 over the menu.
        Child(menu, "Act1Button", typeof(SceneLoader)).GetComponent<SceneLoader>().sceneName = "Act1";
        // Activated last, so every link above is set before the components wake.
        menu.SetActive(true);
        return menu;
    }

    // The first activity as its scene holds it: multiple choice with its buttons and the way back.
    static void Activity()
    {
        // The root's name is the scene name by which SceneData finds its record.
        GameObject act = SceneRoot("Act1");
        act.AddComponent<SceneData>();
        MChoice mc = act.AddComponent<MChoice>();
        Child(act, "Next", typeof(SwitchPanel));
        ActivitiesTests.TemplateButtons(act);
        Child(act, "Back", typeof(ToBack));
        mc.ActivityObjects.Add(ActivitiesTests.McPanelObject(act, "Q0", 1));
        act.SetActive(true);
    }

    [Fact]
    public void LessonButtonOpensTheMenuWhoseActivityRecordIsWrittenBackWhenLeft()
    {
        // From the boot scene, with lesson L1 on the device, its button in the book menu.
        Directory.CreateDirectory(Path.Combine(content, "L1"));
        // Records the lesson's archive as downloaded under the same file name the button's DLC
        // entry uses, next to the lesson's content folder.
        Storage.Instance.SaveData("L1.zip", new DLC { fileName = "L1.zip", isDownloaded = true });
        BootScene("");
        GameObject book = SceneRoot("BookMenu");
        LessonDownloader lesson = Child(book, "L1", typeof(Button)).AddComponent<LessonDownloader>();
        lesson.files.Add(new DLC { id = "L1", name = "Lesson L1", fileName = "L1.zip" });
        lesson.sceneName = "LessonMenu";
        lesson.bundlePath = "L1/l1";
        book.SetActive(true);
        // Builds the menu or the activity when that scene reports loaded; the handler stays
        // subscribed for the rest of the test.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "LessonMenu") LessonMenu("Lesson 1: Machines");
            if (scene.name == "Act1") Activity();
        };

        EngineHost.Click(lesson.gameObject);
        // Gives the scene load time to finish and lets LessonSetup write the record before it is
        // read.
        EngineHost.Run(2);
        Assert.Equal("Lesson 1: Machines", Object.FindObjectOfType<TitleBar>().GetComponentInChildren<Text>().text);
        Assert.Equal("L1/l1", AssetBundleLoader.Instance.LessonBundlePath);
        Assert.Equal(2, LessonSetup.numOfActs);
        LessonData info = Info("L1");
        Assert.Equal(new[] { "Intro", "Act1", "Act2" }, info.data.Select(a => a.sceneID));
        Assert.Equal(5, info.data[1].totalScore);
        Assert.True(info.data[1].isActivity && info.data[1].showOnScore);
        Assert.False(info.data[0].isActivity);

        // The activity opens over the lesson menu; its SceneData finds its record by the scene's name.
        EngineHost.Click(GameObject.Find("Act1Button"));
        EngineHost.Run(2);
        Assert.Equal(new[] { "LessonMenu", "Act1" }, Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name));
        SceneData sd = Object.FindObjectOfType<SceneData>();
        Assert.Equal("L1", sd.lessonID);
        Assert.Equal("Act1", sd.sceneID);
        Assert.Equal(5, sd.activityData.totalScore);
        // Answers the single question and checks it, which is where the score of 1 and the first
        // attempt come from.
        EngineHost.Click(ActivitiesTests.McAnswer(Object.FindObjectOfType<MChoice>(), 0, 1).gameObject);
        EngineHost.Click(GameObject.Find("Check"));

        // Back in the menu, the record holds the score and the attempt; it is not written again.
        EngineHost.Click(GameObject.Find("Back"));
        EngineHost.Run(2);
        // Back unloads Act1 and leaves the menu as the only loaded scene.
        Assert.Equal(1, SceneManager.sceneCount);
        Assert.True(SceneManager.GetSceneByName("LessonMenu").isLoaded);
        // Read again from storage, so the values below are the ones written, not SceneData's copy
        // in memory.
        info = Info("L1");
        // Still three entries, so Act1's entry replaced the old one instead of being appended.
        Assert.Equal(3, info.data.Count);
        Assert.Equal(1, info.data[1].score);
        Assert.Equal(1, info.data[1].attempts);
        Assert.True(info.data[1].isChecked);
        Assert.False(info.data[2].isChecked);

        // The registry lists the lesson's saves once and outlives its manager.
        Object.Destroy(SaveLoadManager.Instance.gameObject);
        // The destroy takes effect at the end of the frame; a new manager created after it must
        // read the registry from storage.
        EngineHost.Step();
        SavedLesson saved = Assert.Single(Saves().SavedLessons);
        Assert.Equal("L1", saved.lessonID);
        // Two saves under one lesson entry, in the order they were first written.
        Assert.Equal(new[] { "L1.Info", "L1Act1" }, saved.saves);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LessonMenuMarksCompletedActivitiesAndParts()
    {
        // The lesson ID chooses which record the buttons read, "L1.Info" here.
        Saves().lessonID = "L1";
        var data = new LessonData();
        // Two activity entries and two part entries, one of each kind completed.
        data.data.Add(new ActivityData { sceneID = "Act1", isActivity = true, isCompleted = true });
        data.data.Add(new ActivityData { sceneID = "Act2", isActivity = true });
        data.data.Add(new ActivityData { sceneID = "Part1", isCompleted = true });
        data.data.Add(new ActivityData { sceneID = "Part2" });
        SaveLoadManager.Instance.Save("L1.Info", data);
        // Three distinct sprites, so the asserts can tell by reference which one was assigned.
        Sprite plain = new Sprite(), done = new Sprite(), scene = new Sprite();

        // Each call builds a fresh menu whose buttons carry both checkers; the Step lets them read
        // the record.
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
        // Only Act1 is both an activity and completed; Part1 is completed but is not an activity,
        // so it gets no outline.
        Assert.Equal(new[] { true, false, false, false }, marked.Select(b => b.GetComponent<Outline>().effectColor == yellow));
        // Part1 alone gets the done sprite; the part checker sets the plain sprite on every other
        // button, including the completed activity Act1.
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
        // L2's record is saved before the menu sets up L1, so the reset below must keep it.
        saves.lessonID = "L2";
        saves.Save("L2.Info", new LessonData());
        LessonMenu("Lesson 1");
        // The Step lets the menu's LessonSetup write "L1.Info", which the cancel branch checks is
        // still there.
        EngineHost.Step();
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
        // The popup's object is destroyed after cancel, so Unity's object comparison reads it as
        // false.
        Assert.False(confirm);

        EngineHost.Click(reset.gameObject);
        // Clicking the reset button again creates a new popup, so actionPopup is read afresh here.
        EngineHost.Click(reset.actionPopup.yes.gameObject);
        EngineHost.Step();
        Assert.False(Storage.Instance.DataSaveExists("L1.Info"));
        Assert.False(Storage.Instance.DataSaveExists("L1Act1"));
        Assert.True(Storage.Instance.DataSaveExists("L2.Info"));
        // The registry loses L1's entry and keeps L2's.
        Assert.Equal(new[] { "L2" }, saves.SavedLessons.Select(l => l.lessonID));
        Assert.True(SceneManager.GetSceneByName("LessonMenu").isLoaded);
        Assert.Equal("LessonMenu", AssetBundleLoader.Instance.activeScene);
        // The activity scene is closed once the lesson menu opens.
        Assert.False(act);
    }
}
