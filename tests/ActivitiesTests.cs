using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using lib;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Single = lib.Single;

/// <summary>
/// The activity templates: multiple choice, unscramble, the word wheel and art gallery matching.
/// </summary>
public class ActivitiesTests : EngineTest
{
    // The lesson's scene (saves and the lesson record) with the activity loaded beside it as the
    // second scene, whose name is the activity's ID.
    static void Lesson(string sceneID, int total)
    {
        // Additive keeps scenes that are already loaded, and the step comes before the lesson root
        // is built on top of it.
        SceneManager.LoadScene(sceneID, LoadSceneMode.Additive);
        EngineHost.Step();
        GameObject main = SceneRoot("Lesson");
        main.AddComponent<SaveLoadManager>();
        LessonSetup setup = main.AddComponent<LessonSetup>();
        // The save file name joins the lesson ID and the scene ID: L07 and mc01 give L07mc01,
        // which the first test looks for under dataPath.
        setup.lessonID = "L07";
        setup.bundlePath = "Assets/lesson07";
        // Callers set total to the number of panels or sentences they build (2 or 4), so a full
        // score equals it.
        setup.lessonObjects.Add(new LessonObject { sceneID = sceneID, name = sceneID, total = total, isActivity = true });
        // Activated only after the record is filled in, so whatever runs on enable already sees
        // the lesson ID, the bundle path and the activity entry.
        main.SetActive(true);
    }

    static void Listen<T>(List<T> heard) where T : CustomEvent
    {
        // Every event of type T dispatched after this call is appended to heard, which lets a test
        // count events or read their fields afterwards.
        EventManager.Instance.AddListener<T>(e => heard.Add(e));
    }

    /// <summary>
    /// Answer buttons, word prefabs and the extra panel are all built with a single Text child, so
    /// child 0 is their label.
    /// </summary>
    static string Label(Transform t) => t.GetChild(0).GetComponent<Text>().text;

    // The template's check and restart buttons.
    internal static void TemplateButtons(GameObject act)
    {
        // Both buttons have the same component type, and only the restart flag tells them apart;
        // Press finds them by these object names.
        Child(act, "Check", typeof(ActivityButton));
        Child(act, "Restart", typeof(ActivityButton)).GetComponent<ActivityButton>().restart = true;
    }

    static void Press(string button) => EngineHost.Click(GameObject.Find(button));

    // ---------------------------------------------------------------- multiple choice

    // A panel as the template holds it: the question first, then answer buttons (an Image with
    // a Text), inactive until the activity starts.
    internal static GameObject McPanelObject(GameObject parent, string name, int trueAnswer)
    {
        GameObject panel = Child(parent, name, typeof(McPanel));
        // The panel is inactive before its children are added, so it stays hidden until the
        // activity shows it; after setup the first test expects only the first panel to be active.
        panel.SetActive(false);
        Child(panel, "Question", typeof(Text));
        for (int i = 0; i < 3; i++)
        {
            // Buttons stack 60 units apart going down: A0 at y 0, A1 at -60 and A2 at -120. The
            // shuffle test checks that these three places are kept.
            GameObject button = Child(panel, "A" + i, typeof(Image), typeof(Answer));
            button.transform.localPosition = new Vector3(0f, -60f * i, 0f);
            // Only the button at trueAnswer is marked right; with trueAnswer 1, A1 is correct.
            button.GetComponent<Answer>().IsTrue = i == trueAnswer;
            Child(button, "Text", typeof(Text));
        }
        return panel;
    }

    static MChoice McScene(out GameObject next)
    {
        GameObject act = SceneRoot("mc01");
        act.AddComponent<SceneData>();
        MChoice mc = act.AddComponent<MChoice>();
        // Clicking Next is how the tests move on to the following panel or sentence.
        next = Child(act, "Next", typeof(SwitchPanel));
        TemplateButtons(act);
        // Q0 has its right answer on the second button and Q1 on the third, which the picks below
        // rely on.
        mc.ActivityObjects.Add(McPanelObject(act, "Q0", 1));
        mc.ActivityObjects.Add(McPanelObject(act, "Q1", 2));
        act.SetActive(true);
        // The step runs the activity's setup, so the returned MChoice already shows its first
        // panel or, when rebuilt, its restored state.
        EngineHost.Step();
        return mc;
    }

    /// <summary>
    /// answer + 1 skips the Question child, which is the panel's first child; for example
    /// McAnswer(mc, 0, 1) is A1 of Q0.
    /// </summary>
    internal static Answer McAnswer(MChoice mc, int panel, int answer) => mc.ActivityObjects[panel].transform.GetChild(answer + 1).GetComponent<Answer>();

    [Fact]
    public void MChoice_PickCheckSaveRestoreRestart()
    {
        Lesson("mc01", 2);
        MChoice mc = McScene(out GameObject next);
        Assert.True(mc.ActivityObjects[0].activeSelf);
        Assert.False(mc.ActivityObjects[1].activeSelf);

        // A second pick in the panel clears the first; the other panel's pick stays.
        EngineHost.Click(McAnswer(mc, 0, 0).gameObject);
        EngineHost.Click(McAnswer(mc, 0, 1).gameObject);
        Assert.False(McAnswer(mc, 0, 0).IsPressed);
        EngineHost.Click(next);
        Assert.True(mc.ActivityObjects[1].activeSelf);
        EngineHost.Click(McAnswer(mc, 1, 0).gameObject);
        // Q0 is answered right (A1) and Q1 wrong (A0), so a score of 1 out of a total of 2 counts
        // as checked but not completed.
        Press("Check");

        Assert.Equal(1, mc.activityData.score);
        Assert.True(mc.activityData.isChecked);
        Assert.False(mc.activityData.isCompleted);
        // The right panel gets a CorrectKnob and locks its answers, while the wrong panel's pick
        // is cleared and stays clickable for another try.
        Assert.NotNull(mc.ActivityObjects[0].GetComponent<CorrectKnob>());
        Assert.False(McAnswer(mc, 0, 0).enabled);
        Assert.Equal(mc.correctAnswerColor, (Color32)McAnswer(mc, 0, 1).GetComponent<Image>().color);
        Assert.False(McAnswer(mc, 1, 0).IsPressed);
        Assert.True(McAnswer(mc, 1, 0).enabled);

        // The activity scene is unloaded and opened again.
        UnityEngine.Object.Destroy(mc.gameObject);
        EngineHost.Step();
        // Destroying the activity is expected to write its save, named L07 plus mc01.
        Assert.True(File.Exists(Path.Combine(dataPath, "L07mc01")));
        var knobs = new List<ColorKnobEvent>();
        // The listener is added before the rebuild so the restore's knob event is caught: exactly
        // one, for the single right panel.
        Listen(knobs);
        mc = McScene(out next);
        Assert.Single(knobs);
        Assert.Equal(1, mc.activityData.score);
        // The one earlier check is still the only attempt, so restoring is not counted as a check.
        Assert.Equal(1, mc.activityData.attempts);
        Assert.True(mc.ActivityObjects[0].GetComponent<McPanel>().isCorrect);
        Assert.True(McAnswer(mc, 0, 1).IsPressed);
        Assert.False(McAnswer(mc, 0, 1).enabled);
        Assert.False(mc.ActivityObjects[1].GetComponent<McPanel>().isCorrect);

        // Restart clears the check, unlocks and unpicks the answers, and resets the saved sentence
        // record as well.
        Press("Restart");
        Assert.False(mc.activityData.isChecked);
        Assert.False(mc.ActivityObjects[0].GetComponent<McPanel>().isCorrect);
        Assert.True(McAnswer(mc, 0, 1).enabled);
        Assert.False(McAnswer(mc, 0, 1).IsPressed);
        Assert.False(mc.Save.sentences[0].isCorrect);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void MChoice_RecheckCountsLockedPanelsAndFullScoreCompletes()
    {
        Lesson("mc01", 2);
        MChoice mc = McScene(out GameObject next);
        EngineHost.Click(McAnswer(mc, 0, 1).gameObject);
        Press("Check");
        EngineHost.Click(next);
        EngineHost.Click(McAnswer(mc, 1, 2).gameObject);
        // Q0 stays locked and pressed and still counts, so 1 + 1 gives a score of 2, which equals
        // the total of 2 and completes the activity; both checks count as attempts.
        Press("Check");

        Assert.Equal(2, mc.activityData.score);
        Assert.Equal(2, mc.activityData.attempts);
        Assert.True(mc.activityData.isCompleted);
        Assert.True(McAnswer(mc, 0, 1).IsPressed);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void MChoice_ShuffleMovesAnswersAmongTheirOwnPlaces()
    {
        Lesson("mc01", 2);
        // A fixed seed makes the shuffle repeatable, so the order asserted below does not vary
        // between runs.
        UnityEngine.Random.InitState(5);
        MChoice mc = McScene(out _);
        foreach (GameObject panel in mc.ActivityObjects)
        {
            // The true argument includes inactive panels. Sorted by y, each panel's answers must
            // still sit at -120, -60 and 0, so the shuffle only swaps places among them.
            var places = panel.GetComponentsInChildren<Answer>(true).Select(a => a.transform.localPosition.y).OrderBy(y => y);
            Assert.Equal(new[] { -120f, -60f, 0f }, places);
        }
        // The build order is 0, -60, -120 for both panels; with seed 5 the combined order is
        // expected to differ from it.
        Assert.NotEqual(new[] { 0f, -60f, -120f, 0f, -60f, -120f },
            mc.ActivityObjects.SelectMany(p => p.GetComponentsInChildren<Answer>(true)).Select(a => a.transform.localPosition.y));
        Assert.Empty(EngineHost.Errors);
    }

    // ---------------------------------------------------------------- unscramble

    // The template scene: the data, a container, a next button and the extra panel, and the
    // sentence and word prefabs (kept under an inactive holder, as assets are out of the scene).
    static Unscramble UnscrambleScene(out GameObject next, Type sentenceType, Action<UnscrambleData> set, params string[] sentences)
    {
        GameObject act = SceneRoot("us01");
        act.AddComponent<SceneData>();
        Unscramble us = act.AddComponent<Unscramble>();
        UnscrambleData data = act.AddComponent<UnscrambleData>();
        // A sentence is a list of tokens joined by |. In the first test the closing "." stays last
        // while the three words before it are scrambled.
        data.listOfSentences.AddRange(sentences);
        // One extra text per sentence: Extra 0 is shown with the first sentence and Extra 1 after
        // Next.
        data.extraSentences.AddRange(new[] { "Extra 0", "Extra 1" });
        set?.Invoke(data);
        next = Child(act, "Next", typeof(SwitchPanel));
        TemplateButtons(act);
        us.mainContainer = Child(act, "Container");
        us.extraPanel = Child(act, "Extra");
        Child(us.extraPanel, "Text", typeof(Text));

        GameObject prefabs = Child(act, "Prefabs");
        // The holder is inactive, so the prefabs themselves never run as part of the activity;
        // only the sentences and words made from them do.
        prefabs.SetActive(false);
        us.sentencePrefab = Child(prefabs, "Sentence", sentenceType, typeof(HorizontalLayoutGroup));
        GameObject ending = Child(us.sentencePrefab, "Ending", typeof(HorizontalLayoutGroup));
        Child(ending, "Text", typeof(Text));
        // SentenceClick is paired with WordClick words, and any other sentence type with plain
        // Word.
        Type wordType = sentenceType == typeof(SentenceClick) ? typeof(WordClick) : typeof(Word);
        us.wordPrefab = Child(prefabs, "Word", typeof(Image), wordType, typeof(HorizontalLayoutGroup));
        // Right padding is set on the prefab; after a restart the test expects a left padding of
        // 12 on a word, and the take-back test expects 20.
        us.wordPrefab.GetComponent<HorizontalLayoutGroup>().padding.right = 12;
        Child(us.wordPrefab, "Text", typeof(Text));
        act.SetActive(true);
        EngineHost.Step();
        return us;
    }

    static string[] Words(GameObject sentence) => sentence.transform.Cast<Transform>().Select(Label).ToArray();

    // Puts the words in order by clicks: pick a word, then the word whose place it takes.
    static void Arrange(GameObject sentence, params string[] order)
    {
        for (int k = 0; k < order.Length; k++)
        {
            // Slots before k already hold their words, so the search skips them; for a repeated
            // word such as "my", the first copy that has not been placed is moved.
            Transform word = sentence.transform.Cast<Transform>().Skip(k).First(w => Label(w) == order[k]);
            // A word already in slot k needs no clicks.
            if (word.GetSiblingIndex() == k) continue;
            EngineHost.Click(word.gameObject);
            // First click picks the word, second click on the word now in slot k puts the picked
            // one in that place.
            EngineHost.Click(sentence.transform.GetChild(k).gameObject);
        }
    }

    [Fact]
    public void Unscramble_BuildMoveCheckSwitchSaveRestoreRestart()
    {
        Lesson("us01", 2);
        UnityEngine.Random.InitState(7);
        Unscramble us = UnscrambleScene(out GameObject next, typeof(Sentence), null, "The|cat|sleeps|.", "We|like|red|apples|!");
        GameObject s0 = us.ActivityObjects[0];
        Assert.Equal(2, us.mainContainer.transform.childCount);
        // stringText is the tokens joined with no spaces, capital included.
        Assert.Equal("Thecatsleeps.", s0.GetComponent<Sentence>().stringText);
        Assert.Equal(".", Words(s0)[3]);
        // While scrambled, the first word is shown lowercased, so "The" appears as "the" among the
        // three movable words.
        Assert.Equal(new[] { "cat", "sleeps", "the" }, Words(s0).Take(3).OrderBy(w => w));
        Assert.NotEqual(new[] { "the", "cat", "sleeps", "." }, Words(s0));
        Assert.False(us.ActivityObjects[1].activeSelf);
        Assert.Equal("Extra 0", Label(us.extraPanel.transform));

        Arrange(s0, "the", "cat", "sleeps");
        Assert.Equal(new[] { "the", "cat", "sleeps", "." }, Words(s0));
        Press("Check");
        Assert.Equal(1, us.activityData.score);
        Assert.True(s0.GetComponent<Sentence>().isCorrect);
        // Once the sentence checks as right, its first word shows its capital again.
        Assert.Equal("The", Words(s0)[0]);
        Assert.False(s0.transform.GetChild(1).GetComponent<Word>().enabled);
        // Locked words after a correct check are disabled and their image alpha is 0.
        Assert.Equal(0f, s0.transform.GetChild(1).GetComponent<Image>().color.a);
        Assert.False(us.ActivityObjects[1].GetComponent<Sentence>().isCorrect);

        EngineHost.Click(next);
        Assert.True(us.ActivityObjects[1].activeSelf);
        Assert.Equal("Extra 1", Label(us.extraPanel.transform));

        UnityEngine.Object.Destroy(us.gameObject);
        EngineHost.Step();
        // Rebuilt with the same data, so the saved progress of us01 is restored onto the same
        // sentences.
        us = UnscrambleScene(out next, typeof(Sentence), null, "The|cat|sleeps|.", "We|like|red|apples|!");
        s0 = us.ActivityObjects[0];
        Assert.True(s0.GetComponent<Sentence>().isCorrect);
        Assert.NotNull(s0.GetComponent<CorrectKnob>());
        Assert.Equal(new[] { "The", "cat", "sleeps", "." }, Words(s0));
        Assert.False(s0.transform.GetChild(2).GetComponent<Word>().enabled);
        Assert.Equal(1, us.activityData.score);

        // Restart scrambles again, lowercases the first word, re-enables the words and brings
        // their image alpha back to 1.
        Press("Restart");
        Assert.False(s0.GetComponent<Sentence>().isCorrect);
        Assert.Contains("the", Words(s0));
        Assert.NotEqual(new[] { "the", "cat", "sleeps", "." }, Words(s0));
        Assert.True(s0.transform.GetChild(0).GetComponent<Word>().enabled);
        Assert.Equal(1f, s0.transform.GetChild(0).GetComponent<Image>().color.a);
        Assert.Equal(12, s0.transform.GetChild(0).GetComponent<HorizontalLayoutGroup>().padding.left);
        Assert.False(us.activityData.isChecked);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void Unscramble_CaseAndStaticFirstRules()
    {
        Lesson("us01", 4);
        UnityEngine.Random.InitState(11);
        // Sentence 0 keeps its capital; sentences 1 and 3 keep their first word fixed and locked,
        // lowercased; sentence 2 lowercases its first word only; sentence 3 has one word to move.
        Unscramble us = UnscrambleScene(out GameObject next, typeof(Sentence), d =>
        {
            d.nonCapitalized.Add(0);
            d.staticFirst.AddRange(new[] { 1, 3 });
        }, "Anna|has|a|dog|.", "My|dog|likes|my|cat|.", "Tom|saw|Tom|.", "Hi|Tom|!");
        GameObject s0 = us.ActivityObjects[0], s1 = us.ActivityObjects[1], s2 = us.ActivityObjects[2];
        Assert.Contains("Anna", Words(s0));
        Assert.Equal("my", Words(s1)[0]);
        Assert.False(s1.transform.GetChild(0).GetComponent<Word>().enabled);

        Arrange(s0, "Anna", "has", "a", "dog");
        EngineHost.Click(next);
        Arrange(s1, "my", "dog", "likes", "my", "cat");
        EngineHost.Click(next);
        // Only the first "Tom" is lowercased, so "tom" leads while the later "Tom" keeps its
        // capital.
        Arrange(s2, "tom", "saw", "Tom");
        // Sentence 3 has no other order, so it scores as it stands.
        Press("Check");
        // All four sentences count as right, so the score reaches the total of 4.
        Assert.Equal(4, us.activityData.score);
        Press("Restart");
        Assert.Contains("Anna", Words(s0));
        Assert.Equal("my", Words(s1)[0]);
        Assert.False(s1.transform.GetChild(0).GetComponent<Word>().enabled);
        Assert.All(s1.GetComponentsInChildren<Word>(true).Skip(1), w => Assert.True(w.enabled));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SentenceClick_TakesBackOnlyClickWordsRestyled()
    {
        Lesson("us01", 1);
        UnityEngine.Random.InitState(3);
        // With the extra sentences cleared, this single sentence has no extra text to show.
        Unscramble us = UnscrambleScene(out _, typeof(SentenceClick), d => d.extraSentences.Clear(), "The|cat|sleeps|.");
        GameObject s0 = us.ActivityObjects[0];
        // The word is moved out into an answer area and disabled to mimic a word that has been
        // clicked away.
        GameObject answerArea = new GameObject("Answer");
        Transform word = s0.transform.GetChild(0);
        word.SetParent(answerArea.transform);
        word.GetComponent<WordClick>().enabled = false;
        word.GetComponent<WordClick>().wordColor = new Color32(10, 20, 30, 255);

        // Taking the word back is expected to return it under its sentence, re-enable it, set a
        // left padding of 20 and restore wordColor; its scale then grows from zero to one within
        // 0.6 s.
        EventManager.Instance.Dispatch(new RemoveWordEvent { target = word.gameObject });
        Assert.Equal(s0.transform, word.parent);
        Assert.True(word.GetComponent<WordClick>().enabled);
        Assert.Equal(20, word.GetComponent<HorizontalLayoutGroup>().padding.left);
        Assert.Equal(new Color32(10, 20, 30, 255), (Color32)word.GetComponent<Image>().color);
        Assert.Equal(Vector3.zero, word.localScale);
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(Vector3.one, word.localScale);

        GameObject plain = new GameObject("Plain", typeof(Image));
        // An object without WordClick is left where it is.
        EventManager.Instance.Dispatch(new RemoveWordEvent { target = plain });
        Assert.Null(plain.transform.parent);
        Assert.Empty(EngineHost.Errors);
    }

    // ---------------------------------------------------------------- word wheel

    [Fact]
    public void Wheel_RotatesOneSlotAndCancelledPairReturnsToSlots()
    {
        GameObject root = SceneRoot();
        Wheel wheel = Add<Wheel>(root, "Wheel");
        // Five wings are set 72 degrees apart around the wheel, each 100 units out.
        for (int i = 0; i < 5; i++)
        {
            GameObject wing = Child(wheel.gameObject, "Wing" + i, typeof(Image), typeof(Wing));
            wing.transform.localPosition = new Vector3(0f, 100f, 0f);
            wing.transform.localRotation = Quaternion.Euler(0f, 0f, 72f * i);
        }
        GameObject bubbles = Child(root, "Bubbles");
        GameObject bubble = Child(bubbles, "Bubble", typeof(Bubble));
        bubble.transform.localPosition = new Vector3(30f, -40f, 0f);
        var turns = new List<RotateWheelEvent>();
        var unpairs = new List<UnpairEvent>();
        Listen(turns);
        Listen(unpairs);
        root.SetActive(true);
        EngineHost.Step();
        // Setup announces the first wing before any click.
        Assert.Equal("Wing0", turns.Last().currentWing.name);

        // One click advances one slot; the wheel ends at z 288, which is 360 minus 72.
        EngineHost.Click(wheel.gameObject);
        Assert.Equal("Wing1", turns.Last().currentWing.name);
        // 1.1 simulated seconds is enough for the turn to finish before the angle is read.
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(288f, wheel.transform.localEulerAngles.z, 1);

        // No script of the project makes a wheel pair: a wing and a bubble are moved under one here.
        GameObject pair = Child(root, "Pair", typeof(PairWheel));
        Transform wing2 = wheel.transform.GetChild(2);
        wing2.SetParent(pair.transform);
        wing2.localPosition = Vector3.zero;
        bubble.transform.SetParent(pair.transform);
        // Clicking a pair cancels it; the 0.4 s run covers the undo.
        EngineHost.Click(pair);
        EngineHost.RunSeconds(0.4f);

        // A destroyed Unity object compares as false.
        Assert.False(pair);
        Assert.Equal(wheel.transform, wing2.parent);
        Assert.Equal(new Vector3(0f, 100f, 0f), wing2.localPosition);
        // Wing 2 gets back its original rotation, 72 times 2 = 144 degrees, along with its old
        // parent and position.
        Assert.Equal(Quaternion.Euler(0f, 0f, 144f), wing2.localRotation);
        Assert.Equal(0f, wing2.GetComponent<Image>().color.a);
        Assert.Equal(bubbles.transform, bubble.transform.parent);
        Assert.Equal(new Vector3(30f, -40f, 0f), bubble.transform.localPosition);
        Assert.False(bubble.activeSelf);
        // Exactly one UnpairEvent is raised, naming both the bubble and the pair it left.
        Assert.Same(bubble, unpairs.Single().target);
        Assert.Same(pair, unpairs.Single().parent);
        EngineHost.RunSeconds(0.6f);
        // The returned wing grows back to full scale during the following 0.6 s.
        Assert.Equal(Vector3.one, wing2.localScale);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void Wheel_FullTurnComesBackToTheFirstWing()
    {
        GameObject root = SceneRoot();
        Wheel wheel = Add<Wheel>(root, "Wheel");
        for (int i = 0; i < 5; i++) Child(wheel.gameObject, "Wing" + i, typeof(Image), typeof(Wing));
        root.SetActive(true);
        EngineHost.Step();
        // Five one-slot turns of 72 degrees make 360, so the index and the angle both come back to
        // 0.
        for (int i = 0; i < 5; i++)
        {
            EngineHost.Click(wheel.gameObject);
            EngineHost.RunSeconds(1.1f);
        }
        Assert.Equal(0, wheel.wingIndex);
        Assert.Equal(0f, wheel.transform.localEulerAngles.z, 1);
        // A sixth turn repeats the first: Wing1 at z 288.
        EngineHost.Click(wheel.gameObject);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal("Wing1", wheel.currentWing.name);
        Assert.Equal(288f, wheel.transform.localEulerAngles.z, 1);
        Assert.Empty(EngineHost.Errors);
    }

    // ---------------------------------------------------------------- art gallery matching

    [Fact]
    public void MatchArtGallery_PairsGoToTheCornerAndAllPairsOpenTheNextActivity()
    {
        GameObject root = SceneRoot();
        MatchArtGallery match = Add<MatchArtGallery>(root, "Match");
        GameObject prefabs = Child(root, "Prefabs");
        prefabs.SetActive(false);
        match.pairPrefab = Child(prefabs, "Pair", typeof(Image));
        var singles = new List<Single>();
        // Items 0 and 2 share pair ID 1, and items 1 and 3 share pair ID 2.
        foreach (int id in new[] { 1, 2, 1, 2 })
        {
            Single s = Add<Single>(match.gameObject, "Item" + singles.Count);
            s.pairId = id;
            // Both effects start empty (fill 0, alpha 0), and a pick is expected to raise them to
            // 1.
            s.fillEffect = true;
            s.alphaEffect = true;
            s.effectImage = Add<Image>(s.gameObject, "Effect");
            s.effectImage.fillAmount = 0f;
            s.effectImage.color = new Color(1f, 1f, 1f, 0f);
            singles.Add(s);
        }
        var next = new List<NextActivityEvent>();
        Listen(next);
        root.SetActive(true);
        EngineHost.Step();

        // A wrong second pick clears both.
        EngineHost.Click(singles[0].gameObject);
        Assert.Equal(1f, singles[0].effectImage.fillAmount);
        Assert.Equal(1f, singles[0].effectImage.color.a);
        EngineHost.Click(singles[1].gameObject);
        Assert.Equal(0f, singles[0].effectImage.fillAmount);
        Assert.Equal(0f, singles[1].effectImage.color.a);

        EngineHost.Click(singles[0].gameObject);
        EngineHost.Click(singles[2].gameObject);
        // A matching pick builds one pair object from the prefab under the match, holds both items
        // in it, disables them and clears their effects.
        GameObject pair = match.listOfPairs.Single();
        Assert.Equal(match.transform, pair.transform.parent);
        Assert.Equal(pair.transform, singles[2].transform.parent);
        Assert.False(singles[0].enabled);
        Assert.Equal(0f, singles[2].effectImage.fillAmount);
        EngineHost.RunSeconds(0.6f);
        // After 0.6 s the pair has moved to the corner at (-577, -382) and shrunk to 0.4.
        Assert.Equal(new Vector3(-577f, -382f, 0f), pair.transform.localPosition);
        Assert.Equal(new Vector3(0.4f, 0.4f, 0.4f), pair.transform.localScale);
        Assert.Empty(next);

        // Item 0 is already paired and disabled, so the pair that counts here is items 3 and 1.
        EngineHost.Click(singles[0].gameObject);
        EngineHost.Click(singles[3].gameObject);
        EngineHost.Click(singles[1].gameObject);
        Assert.Equal(2, match.listOfPairs.Count);
        Assert.Empty(next);
        // NextActivityEvent arrives only after the last pair's 0.6 s move, with isEnabled true.
        EngineHost.RunSeconds(0.6f);
        Assert.True(next.Single().isEnabled);
        Assert.Empty(EngineHost.Errors);
    }
}
