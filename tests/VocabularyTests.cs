/*
 * Drives the vocabulary screens by building their UI by hand. Fields are wired directly or through
 * reflection, private ones included; buttons are clicked through EngineHost; and tests assert on
 * shown words, colors, alpha values, audio clips and active states. Helpers build the larger
 * screens. Dictionary copies the XML and registers an audio bundle before building the word list
 * and its panels. WordList builds lesson L1's rows and the play-all buttons, and SpellingScene
 * puts the traps panel over such a list. Shared state includes the lesson ID on
 * SaveLoadManager.Instance, favourites stored under "FavouriteSave" and read back by Saved, and
 * the MainSettings flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using lib;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The vocabulary: dictionary, lesson word list, spelling traps, narration, irregular verbs.
/// </summary>
public class VocabularyTests : EngineTest
{
    /// <summary>
    /// The exact colors a checked blank is expected to take when right and when wrong; they are
    /// compared by equality, so any other shade fails.
    /// </summary>
    static readonly Color Green = new Color32(21, 122, 0, 255), Red = new Color32(192, 0, 0, 255);

    /// <summary>
    /// CallerFilePath fills in this source file's path at compile time, so the XML is found in a
    /// "data" folder beside it whatever the working directory.
    /// </summary>
    static string DataFile([CallerFilePath] string here = "") => Path.Combine(Path.GetDirectoryName(here), "data", "tech4Vocabulary.xml");

    /// <summary>
    /// seconds × 44100 mono samples at 44100 Hz, so the clip lasts that many seconds; Clip("click",
    /// 0.2f) has 8820 samples. The playback timings below rely on the one-second default.
    /// </summary>
    static AudioClip Clip(string name, float seconds = 1f) => AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);

    // Inspector fields, private ones included, as name/value pairs.
    static void Set(object target, params object[] fields)
    {
        // Arguments go in pairs, name then value: Set(x, "a", 1, "b", 2) sets a and b. A name with
        // no matching instance field makes GetField return null, and the test stops there with an
        // exception.
        for (int i = 0; i < fields.Length; i += 2)
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
    }

    static Button Btn(GameObject parent, string name, UnityAction click = null)
    {
        // A button with an Image and a child Text named "Text", which label checks read.
        GameObject go = Child(parent, name, typeof(Image), typeof(Button));
        Add<Text>(go, "Text");
        // The listener is optional; some buttons act only through the components added to them
        // afterwards.
        if (click != null) go.GetComponent<Button>().onClick.AddListener(click);
        return go.GetComponent<Button>();
    }

    static void Click(Component c) => EngineHost.Click(c.gameObject);

    static void Click(GameObject go) => EngineHost.Click(go);

    /// <summary>
    /// Uses activeSelf, so an object counts as on even under an inactive parent.
    /// </summary>
    static bool On(Component c) => c.gameObject.activeSelf;

    static void Lesson(string lessonID)
    {
        GameObject lesson = SceneRoot("Lesson");
        lesson.AddComponent<SaveLoadManager>();
        // Activated before the lesson ID is written through SaveLoadManager.Instance.
        lesson.SetActive(true);
        SaveLoadManager.Instance.lessonID = lessonID;
    }

    static string Saved()
    {
        var saved = new FavouriteSave();
        // Loads into a fresh object, so nothing from earlier reads carries over.
        Storage.Instance.LoadData("FavouriteSave", saved);
        // Each favourite becomes "word lesson", joined by commas in saved order, e.g. "robot
        // L2,battery L1"; an empty list gives "".
        return string.Join(",", saved.favouriteList.Select(f => f.EnglishWord + " " + f.lesson));
    }

    // ---------------------------------------------------------------- dictionary

    // The XML and the audio bundle under DEFAULT_PATH/Assets, the lesson's saves, and the
    // dictionary; prefabs sit under a holder that never wakes.
    AddWordsWordList Dictionary(string lessonID)
    {
        string assets = Path.Combine(dataPath, "Assets");
        Directory.CreateDirectory(assets);
        // Overwrites any copy left by an earlier test.
        File.Copy(DataFile(), Path.Combine(assets, "tech4Vocabulary.xml"), true);
        // An empty file named "assets" beside the XML.
        File.WriteAllText(Path.Combine(assets, "assets"), "");
        GameObject clips = SceneRoot("AudioClipsContainer");
        // Audio sources named after the clips L1W2 and L1W3, each one second long.
        foreach (string n in new[] { "L1W2", "L1W3" }) Add<AudioSource>(clips, n).clip = Clip(n);
        // Registered under the container's name so a bundle load of that name returns it.
        EngineHost.BundleAssets["AudioClipsContainer"] = clips;
        Lesson(lessonID);

        GameObject prefabs = SceneRoot("Prefabs");
        GameObject entry = Child(prefabs, "WordIndex", typeof(Image), typeof(Button), typeof(WordListIndex));
        WordListIndex index = entry.GetComponent<WordListIndex>();
        index.Word = Add<Text>(entry, "Word");
        index.lessonNumber = Add<Text>(entry, "Lesson");
        // The star is an Image with FavouriteClick; the tests click it to toggle a favourite.
        index.favourite = Child(entry, "Star", typeof(Image), typeof(FavouriteClick)).GetComponent<Image>();

        GameObject root = SceneRoot("Dictionary");
        root.AddComponent<AudioSource>();
        AddWordsWordList l = Add<AddWordsWordList>(root, "Content");
        l.WordIndexPrefab = entry;
        l.translation = Add<Text>(root, "Translation");
        l.example = Add<Text>(root, "Example");
        l.myScrollbar = Add<Scrollbar>(root, "Scrollbar");
        // Separate sprite objects, so tests can tell which one is shown by reference.
        l.favouriteOn = new Sprite(); l.favouriteOff = new Sprite(); l.GreekFlag = new Sprite(); l.EnglishFlag = new Sprite();
        l.starListOn = new Sprite(); l.starListOff = new Sprite();
        l.ChangeLanguageBtn = Btn(root, "Language", l.ChangeLanguageClick);
        l.starListBtn = Btn(root, "Stars", l.FavouriteClick);
        l.showAllWordsButton = Btn(root, "All", l.ShowAllWords);
        l.SwitchBetweenWordsAndPhrasesButton = Btn(root, "Kind", l.SwitchBetweenWordsAndPhrases);
        l.SearchWord = Add<InputField>(root, "Search");
        // Every edit of the search field re-filters the list, so setting the text in a test
        // filters it at once.
        l.SearchWord.onValueChanged.AddListener(s => l.SearchWordsFunction());
        l.starList = Child(root, "StarList");
        l.vocabularyList = Child(root, "VocabularyList");
        // Each panel gets its button prefab through the named field: lesson buttons come from
        // "Lesson" and letter buttons from "Letter".
        Panel(root, typeof(ChooseLessonPanel), "ChooseLessonButton", Btn(prefabs, "Lesson").gameObject.AddComponent<ChooseLesson>());
        Panel(root, typeof(ChooseLetterPanel), "ChooseLetterButton", Btn(prefabs, "Letter").gameObject.AddComponent<ChooseLetterButton>());
        Child(root, "Back", typeof(ToBack));
        root.SetActive(true);
        // Two frames for the dictionary to read the XML and fill the list.
        EngineHost.Run(2);
        return l;
    }

    // A closed panel that makes its buttons from the prefab.
    static void Panel(GameObject root, Type panel, string field, Component button)
    {
        // The panel is named after its type, which the paths used by Open and Near rely on; it
        // starts closed.
        GameObject go = Child(root, panel.Name, panel);
        go.SetActive(false);
        Set(go.GetComponent(panel), field, button.gameObject);
    }

    /// <summary>
    /// The lookup starts from the component's parent, so paths such as "ChooseLetterPanel/T" reach
    /// the list's siblings and their children.
    /// </summary>
    static GameObject Near(Component c, string path) => c.transform.parent.Find(path).gameObject;

    /// <summary>
    /// The Word texts of the active entries in child order, which is the list's sort order.
    /// </summary>
    static List<string> Shown(AddWordsWordList l) => l.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf)
        .Select(t => t.GetComponent<WordListIndex>().Word.text).ToList();

    /// <summary>
    /// Matched by the English word even while Greek is shown; First throws when no entry matches.
    /// </summary>
    static GameObject Entry(AddWordsWordList l, string english) =>
        l.transform.Cast<Transform>().First(t => t.GetComponent<WordListIndex>().English == english).gameObject;

    // Opens a panel, lets its buttons start, and returns the named one.
    static GameObject Open(AddWordsWordList l, string panel, string button)
    {
        Near(l, panel).SetActive(true);
        // Two frames for the panel to make its buttons.
        EngineHost.Run(2);
        return Near(l, panel + "/" + button);
    }

    /// <summary>
    /// Filters by lesson, letter, search text, words or phrases, and language, and shows a clicked
    /// word's translation, example and audio.
    /// </summary>
    [Fact]
    public void Dictionary_FiltersByLessonLetterSearchKindAndLanguage()
    {
        AddWordsWordList l = Dictionary("L1");
        AudioSource source = l.GetComponentInParent<AudioSource>();
        // The lesson's words, sorted; each lesson's first "word" (its title) is left out.
        Assert.Equal(new[] { "battery", "engine", "hour", "robot" }, Shown(l).Where(w => w[0] != '('));

        // Clicking robot shows its Greek and a two-line example, and plays its clip L1W2.
        Click(Entry(l, "robot"));
        Assert.Equal("ρομπότ", l.translation.text);
        Assert.Equal("The robot walks.\nIt talks.", l.example.text);
        Assert.True(source.isPlaying && source.clip.name == "L1W2");

        // A word in brackets counts under the letter after the bracket.
        Click(Open(l, "ChooseLetterPanel", "T"));
        // "(to) build" is listed under T, the letter after its bracket.
        Assert.Equal(new[] { "(to) build" }, Shown(l));
        // Choosing a letter closes the panel, stops the audio and clears the translation.
        Assert.False(Near(l, "ChooseLetterPanel").activeSelf || source.isPlaying);
        Assert.Equal("", l.translation.text);

        // Only the lessons in the XML can be chosen.
        Assert.False(Open(l, "ChooseLessonPanel", "L3").GetComponent<Button>().interactable);
        // L3's button was disabled; choosing L2 shows its two words and closes the panel.
        Click(Near(l, "ChooseLessonPanel/L2"));
        Assert.Equal(new[] { "aeroplane", "bridge" }, Shown(l));
        Assert.False(Near(l, "ChooseLessonPanel").activeSelf);

        Click(l.showAllWordsButton);
        // 7 = the five L1 words seen so far, "(to) build" included, plus the two of L2.
        Assert.Equal(7, Shown(l).Count);
        // "RO" matches in any case and anywhere in a word: aeroplane and robot.
        l.SearchWord.text = "RO";
        Assert.Equal(new[] { "aeroplane", "robot" }, Shown(l));

        Click(l.SwitchBetweenWordsAndPhrasesButton);
        // Switching to phrases lists the two phrases and relabels the button "Words".
        Assert.Equal(new[] { "at once", "switch on" }, Shown(l));
        Assert.Equal("Words", l.SwitchBetweenWordsAndPhrasesButton.GetComponentInChildren<Text>().text);

        // In Greek, a letter takes the words starting with it accented too.
        Click(l.ChangeLanguageBtn);
        // In Greek the phrases show in Greek, and the button shows the English flag.
        Assert.Equal(new[] { "άμεσα", "ανάβω" }, Shown(l));
        Assert.Same(l.EnglishFlag, l.ChangeLanguageBtn.image.sprite);
        Click(Open(l, "ChooseLetterPanel", "Α"));
        // 24 letter buttons, one per letter of the Greek alphabet.
        Assert.Equal(24, Near(l, "ChooseLetterPanel").transform.childCount);
        // Letter Α also takes ά, so both phrases stay.
        Assert.Equal(new[] { "άμεσα", "ανάβω" }, Shown(l));
        Click(Entry(l, "at once"));
        // In Greek mode the translation shown is the English.
        Assert.Equal("at once", l.translation.text);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Starred words are saved when the dictionary closes. Opened for favourites from another
    /// lesson, the dictionary lists them and Back returns to the word list.
    /// </summary>
    [Fact]
    public void Dictionary_FavouritesSavedRestoredAndBack()
    {
        AddWordsWordList l = Dictionary("L1");
        // Clicking robot's star switches its sprite to favouriteOn.
        Click(Entry(l, "robot").transform.Find("Star"));
        Assert.Same(l.favouriteOn, Entry(l, "robot").GetComponent<WordListIndex>().favourite.sprite);
        Click(l.starListBtn);
        Assert.Equal(new[] { "robot" }, Shown(l));
        // The star list shows only robot, and the words/phrases switch is disabled there.
        Assert.False(l.SwitchBetweenWordsAndPhrasesButton.interactable);

        // Back to the lesson menu; the stars are saved as the dictionary closes.
        Click(Near(l, "Back"));
        // One frame after Back, the lesson menu is active and robot is saved with its lesson, L1.
        EngineHost.Step();
        Assert.Equal("LessonMenu", SceneManager.GetActiveScene().name);
        Assert.Equal("robot L1", Saved());

        // Opened for the favourites from another lesson: all of them show with their stars, and
        // back goes to the word list.
        MainSettings.Instance.favouriteIsOn = true;
        // favouriteIsOn makes the next dictionary open on the favourites, this time from L2.
        l = Dictionary("L2");
        Assert.Equal(new[] { "robot" }, Shown(l));
        Assert.Same(l.favouriteOn, Entry(l, "robot").GetComponent<WordListIndex>().favourite.sprite);
        // Unstarring robot, then Back.
        Click(Entry(l, "robot").transform.Find("Star"));
        Click(Near(l, "Back"));
        EngineHost.Step();
        // This time Back goes to Vocabulary and resets favouriteIsOn, and no favourites remain.
        Assert.Equal("Vocabulary", SceneManager.GetActiveScene().name);
        Assert.False(MainSettings.Instance.favouriteIsOn);
        Assert.Equal("", Saved());
    }

    // ---------------------------------------------------------------- lesson word list

    class Words
    {
        /// <summary>
        /// One row per word, in the order given to WordList.
        /// </summary>
        public GameObject[] rows;
        public AudioSource source;
        /// <summary>
        /// The play all, pause and stop buttons, and the show/hide-all buttons for English and
        /// Greek.
        /// </summary>
        public Button playAll, pause, stop, english, greek;
    }

    // Lesson L1's rows named after their clips, in a list that also holds a heading; the play all,
    // pause, stop and show/hide buttons. Stars start dimmed.
    static Words WordList(GameObject root, params (string en, string gr, string[] traps)[] words)
    {
        Lesson("L1");
        // A single audio source on the root plays every word.
        var w = new Words { source = root.AddComponent<AudioSource>(), rows = new GameObject[words.Length] };
        GameObject list = Child(root, "Words");
        // A heading child that is not a word row.
        Add<Text>(list, "Heading");
        for (int i = 0; i < words.Length; i++)
        {
            // Rows are named L1W2, L1W3, … by index + 2, the same name as their clip; the third
            // row, for example, is L1W4.
            GameObject row = w.rows[i] = Child(list, "L1W" + (i + 2), typeof(WordContainer));
            WordContainer c = row.GetComponent<WordContainer>();
            c.wordEnglish = Add<Text>(row, "English");
            c.wordEnglish.text = words[i].en;
            c.wordGreek = Add<Text>(row, "Greek");
            c.wordGreek.text = words[i].gr;
            c.highlight = Add<Image>(row, "Highlight");
            // Highlights start hidden; Lit reads them.
            c.highlight.gameObject.SetActive(false);
            c.favourite = Child(row, "Star", typeof(Image), typeof(VocabularyFavouriteClick)).GetComponent<Image>();
            // Half alpha is the dimmed star; full alpha marks a favourite.
            c.favourite.color = new Color(1f, 1f, 1f, 0.5f);
            // The flag button toggles this row's Greek text.
            Btn(row, "Flag").gameObject.AddComponent<ShowHideText>().TextToShowHide = c.wordGreek;
            c.audioClip = Clip(row.name);
            // Trap letter positions as strings; null for a word with none.
            c.spellingTrapIndexes = words[i].traps;
            Btn(row, "Play").gameObject.AddComponent<PlayOneWord>();
        }
        w.playAll = Btn(root, "PlayAll");
        w.pause = Btn(root, "Pause");
        w.stop = Btn(root, "Stop");
        PlayAll p = w.playAll.gameObject.AddComponent<PlayAll>();
        p.WordsContainer = list; p.StopAllBtn = w.stop; p.PauseAllBtn = w.pause;
        PauseAllBtn pa = w.pause.gameObject.AddComponent<PauseAllBtn>();
        pa.PlayAllBtn = w.playAll; pa.StopAllBtn = w.stop;
        StopAllBtn s = w.stop.gameObject.AddComponent<StopAllBtn>();
        s.PlayAllBtn = w.playAll; s.PauseAllBtn = w.pause;
        // Initial state: pause hidden and stop disabled, the state Stop is expected to restore.
        w.pause.gameObject.SetActive(false);
        w.stop.interactable = false;
        w.english = Btn(root, "AllEnglish");
        w.english.gameObject.AddComponent<ShowHideAllEnglish>().WordsContainer = list;
        w.greek = Btn(root, "AllGreek");
        // The Greek toggle is given no list.
        w.greek.gameObject.AddComponent<ShowHideAllGreek>();
        return w;
    }

    static GameObject Part(Words w, int row, string name) => w.rows[row].transform.Find(name).gameObject;

    static bool Lit(Words w, int row) => Part(w, row, "Highlight").activeSelf;

    /// <summary>
    /// Playback of single words and of play all, with 1-second clips. The highlight follows the
    /// playing word, pause keeps the place, stop resets to the first word, and clicking a single
    /// word ends play all.
    /// </summary>
    [Fact]
    public void WordList_PlaysOneAllInTurnPausesAndStops()
    {
        GameObject root = SceneRoot("Vocabulary");
        Words w = WordList(root, ("robot", "ρομπότ", null), ("battery", "μπαταρία", null), ("hour", "ώρα", null));
        GameObject popup = Child(root, "ExamplePopup");
        Btn(popup, "Close").gameObject.AddComponent<OnPopUpClick>().popUpPanel = popup;
        root.SetActive(true);
        EngineHost.Step();

        // A word clicked while another plays: the first one's end is not counted.
        Click(Part(w, 0, "Play"));
        EngineHost.RunSeconds(0.5f);
        Click(Part(w, 2, "Play"));
        // The second click, 0.5 s in, switches to L1W4, lights row 2 and turns off row 0's
        // highlight.
        Assert.True(w.source.isPlaying && w.source.clip.name == "L1W4" && Lit(w, 2) && !Lit(w, 0));
        EngineHost.RunSeconds(0.7f);
        // 1.2 s after the first click, that clip's end at 1 s has not cleared row 2's highlight.
        Assert.True(Lit(w, 2));
        EngineHost.RunSeconds(0.8f);
        // 1.5 s after the second click, its clip has ended and the highlight is off.
        Assert.False(w.source.isPlaying || Lit(w, 2));

        Click(w.playAll);
        Assert.Equal("L1W2", w.source.clip.name);
        // Play all starts on L1W2; pause shows, stop is enabled and play all hides.
        Assert.True(On(w.pause) && w.stop.interactable && !On(w.playAll));
        EngineHost.RunSeconds(1.5f);
        Assert.Equal("L1W3", w.source.clip.name);
        // After 1.5 s it is on L1W3, with row 1 lit.
        Assert.True(w.source.isPlaying && Lit(w, 1) && !Lit(w, 0));

        // Pause halts the word, whichever button started it; play all goes on from it.
        Click(w.pause);
        EngineHost.RunSeconds(2f);
        Assert.Equal("L1W3", w.source.clip.name);
        // After two paused seconds the clip is still L1W3, not playing, nothing is lit and pause
        // is hidden.
        Assert.False(w.source.isPlaying || Lit(w, 1) || Lit(w, 2) || On(w.pause));
        Click(w.playAll);
        // Resuming picks up L1W3 again, not the first word.
        Assert.Equal("L1W3", w.source.clip.name);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal("L1W4", w.source.clip.name);
        EngineHost.RunSeconds(1.1f);
        Assert.False(w.source.isPlaying);
        // 1.1 s later it reaches L1W4, then the end: play all shows again, pause hides and stop is
        // disabled.
        Assert.True(On(w.playAll) && !On(w.pause) && !w.stop.interactable);

        // Stop ends play all: the next one starts from the first word.
        Click(w.playAll);
        EngineHost.RunSeconds(1.1f);
        Click(w.stop);
        EngineHost.RunSeconds(2f);
        // Stop at 1.1 s ends it: nothing plays or is lit, and stop is disabled.
        Assert.False(w.source.isPlaying || Lit(w, 1) || w.stop.interactable);
        Click(w.playAll);
        // The next play all starts over on L1W2.
        Assert.Equal("L1W2", w.source.clip.name);

        // A click on one word leaves play all: once it ends, the buttons are back as Stop puts them.
        Click(Part(w, 2, "Play"));
        Assert.Equal("L1W4", w.source.clip.name);
        EngineHost.RunSeconds(1.5f);
        Assert.False(w.source.isPlaying || Lit(w, 2));
        // The single word ends after 1.5 s, leaving the buttons as Stop leaves them; play all then
        // starts from L1W2.
        Assert.True(On(w.playAll) && !On(w.pause) && !w.stop.interactable);
        Click(w.playAll);
        Assert.Equal("L1W2", w.source.clip.name);

        Click(popup.transform.Find("Close"));
        // Closing the example popup stops the sound and clears row 0's highlight.
        Assert.False(popup.activeSelf || w.source.isPlaying || Lit(w, 0));
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Translation visibility toggles per row and for all rows, and the stars show and edit the
    /// saved favourites.
    /// </summary>
    [Fact]
    public void WordList_ShowsHidesTranslationsAndStarsWords()
    {
        // Starred in the dictionary: battery of this lesson, robot of another.
        var starred = new FavouriteSave();
        // Saved before the scene is built, so the rows can read them when they start.
        starred.favouriteList.Add(new FavouriteSaveContainer { EnglishWord = "robot", lesson = "L2" });
        starred.favouriteList.Add(new FavouriteSaveContainer { EnglishWord = "battery", lesson = "L1" });
        Storage.Instance.SaveData("FavouriteSave", starred);
        GameObject root = SceneRoot("Vocabulary");
        Words w = WordList(root, ("robot", "ρομπότ", null), ("battery", "μπαταρία", null));
        root.SetActive(true);
        EngineHost.Step();
        // The text color alpha of the named part in each row, joined with spaces.
        Func<string, string> alphas = part => string.Join(" ", w.rows.Select(r => r.transform.Find(part).GetComponent<Text>().color.a));

        Click(w.english);
        // The English toggle hides every English word (alpha 0); a second click shows them all
        // again.
        Assert.Equal("0 0", alphas("English"));
        Click(w.english);
        Assert.Equal("255 255", alphas("English"));

        // One row's flag; "all" then hides every one while any shows, and shows all when none does.
        Click(Part(w, 0, "Flag"));
        // Row 0's flag hides only its own Greek.
        Assert.Equal("0 1", alphas("Greek"));
        Click(w.greek);
        // While one is still shown, "all" hides every one; with none shown, it shows them all.
        Assert.Equal("0 0", alphas("Greek"));
        Click(w.greek);
        Assert.Equal("255 255", alphas("Greek"));

        // The stars show the saved favourites; a click takes one off, a second puts it back.
        GameObject star = Part(w, 1, "Star");
        // robot is starred only for L2, so in this L1 list only battery has a full star and robot
        // stays dimmed.
        Assert.Equal("0.5 1", string.Join(" ", w.rows.Select(r => r.GetComponent<WordContainer>().favourite.color.a)));
        Click(star);
        // Unstarring battery removes only its entry and dims its star.
        Assert.Equal("robot L2", Saved());
        Assert.Equal(0.5f, star.GetComponent<Image>().color.a);
        Click(star);
        // Starring it again appends it after robot.
        Assert.Equal("robot L2,battery L1", Saved());
        Assert.Equal(1f, star.GetComponent<Image>().color.a);
    }

    // ---------------------------------------------------------------- spelling traps

    // The spelling traps panel, closed, over a word list; a trap page's word is a Text with a
    // disabled InputField, which each blank copies.
    static SpellingTrapsScript SpellingScene(out Words w)
    {
        // The trap page prefab: play, check and try again buttons, the word and its Greek, and
        // right and wrong images.
        GameObject prefabs = SceneRoot("Prefabs");
        GameObject page = Child(prefabs, "SpellingTrap", typeof(SpellingTrapsContainer));
        SpellingTrapsContainer c = page.GetComponent<SpellingTrapsContainer>();
        c.playBtn = Btn(page, "Play");
        c.Word = Add<Text>(page, "Word");
        c.Word.color = Color.black;
        // The word's InputField is disabled and draws into the word Text.
        InputField field = c.Word.gameObject.AddComponent<InputField>();
        field.textComponent = c.Word;
        field.enabled = false;
        // Blanks copied from the word carry this component, which Type calls.
        c.Word.gameObject.AddComponent<OnValueChange>();
        c.WordGreek = Add<Text>(page, "Greek");
        c.correct = Add<Image>(page, "Correct");
        c.wrong = Add<Image>(page, "Wrong");
        c.checkBtn = Btn(page, "Check");
        c.tryAgainBtn = Btn(page, "TryAgain");

        // Opened over the lesson, as its activities are.
        SceneManager.LoadScene("Vocabulary", LoadSceneMode.Additive);
        // One frame so the additive load finishes before the scene's root is built.
        EngineHost.Step();
        GameObject root = SceneRoot("Vocabulary");
        // infoShow is set; the test below checks that the spelling info opens by itself only once.
        root.AddComponent<SceneData>().activityData = new ActivityData { infoShow = true };
        // An EventSystem, so blank selection and arrow-key moves can be checked.
        Child(root, "EventSystem", typeof(EventSystem));
        // Trap positions count letters from 1: battery traps its 2nd and 5th letters, Internet its
        // 1st, and robot none.
        w = WordList(root, ("robot", "ρομπότ", null), ("battery", "μπαταρία", new[] { "2", "5" }), ("Internet", "διαδίκτυο", new[] { "1" }));
        GameObject panel = Child(root, "SpellingTraps");
        panel.SetActive(false);
        SpellingTrapsScript script = panel.AddComponent<SpellingTrapsScript>();
        script.spellingTrapContainer = page;
        script.myAudioSource = panel.AddComponent<AudioSource>();
        // The prefab for the number buttons that go into the navigation panel, one per page.
        script.navigationButton = Btn(prefabs, "Number");
        script.navigationPanel = Child(root, "Numbers");
        // The tab opens the panel (its On Click) and the spelling info with its bubble.
        OpenSpellingInfo tab = Btn(root, "Tab", () => panel.SetActive(true)).gameObject.AddComponent<OpenSpellingInfo>();
        tab.info = Child(root, "Info");
        tab.infoSpelling = Child(root, "SpellingInfo", typeof(InfoButtonSpelling));
        tab.infoButtonSpelling = tab.infoSpelling.GetComponent<InfoButtonSpelling>();
        // The bubble that the tab shows for a few seconds.
        Child(tab.infoSpelling, "Bubble");
        root.SetActive(true);
        // One frame so the panel's setup runs while it is still closed.
        EngineHost.Step();
        return script;
    }

    /// <summary>
    /// Pages are the panel's children, one per trapped word, in row order.
    /// </summary>
    static SpellingTrapsContainer Page(SpellingTrapsScript s, int i) => s.transform.GetChild(i).GetComponent<SpellingTrapsContainer>();

    // Typing into a blank; its On Value Changed calls OnValueChange as wired in the prefab.
    static void Type(SpellingTrapsContainer page, int blank, string letter)
    {
        page.answersList[blank].GetComponent<InputField>().text = letter;
        // Setting the text does not run the blank's component, so ValueChange is called as its On
        // Value Changed would call it.
        page.answersList[blank].GetComponent<OnValueChange>().ValueChange();
    }

    /// <summary>
    /// The object the event system has selected, which is the focused blank.
    /// </summary>
    static GameObject Selected => EventSystem.current.currentSelectedGameObject;

    /// <summary>
    /// Spelling traps from opening to navigation: the info bubble, one page per trapped word,
    /// playback with flashing letters, blanks, checks and retries.
    /// </summary>
    [Fact]
    public void SpellingTraps_PlayFillCheckTryAgainAndNavigate()
    {
        SpellingTrapsScript s = SpellingScene(out Words w);
        GameObject tab = Near(s, "Tab"), bubble = Near(s, "SpellingInfo/Bubble");
        Assert.False(Near(s, "SpellingInfo").activeSelf);
        Click(tab);
        // The first tab click shows the bubble but not the general info.
        Assert.True(bubble.activeSelf && !Near(s, "Info").activeSelf);
        EngineHost.RunSeconds(4.1f);
        // The bubble is gone after 4.1 seconds.
        Assert.False(bubble.activeSelf);
        // With the lesson's infoShow set, the info opens by itself only once.
        Click(tab);
        // A second opening does not show it again.
        Assert.False(bubble.activeSelf);

        // Every word row is hidden while the panel is open.
        Assert.All(w.rows, r => Assert.False(r.activeSelf));
        SpellingTrapsContainer first = Page(s, 0), second = Page(s, 1);
        // robot has no traps, so page 0 is battery and page 1 is Internet; only the first page
        // shows.
        Assert.True(On(first) && !On(second));
        // Each letter is preceded by a space.
        Assert.Equal(" b a t t e r y", first.Word.text);

        // The word plays with its trap letters flashing, then they turn into blanks.
        Click(first.playBtn);
        // The play button plays battery's clip, L1W3.
        Assert.Equal("L1W3", s.myAudioSource.clip.name);
        // Letters 2 and 5, a and e, are colored while the word plays.
        Assert.Equal(" b <color=#00B9E9FF>a</color> t t <color=#00B9E9FF>e</color> r y", first.Word.text);
        // Up to 200 frames until both blanks exist.
        Assert.True(EngineHost.RunUntil(() => first.answersList.Count == 2, 200));
        Assert.Equal(" b __ t t __ r y", first.Word.text);
        // The first blank is focused, and the right arrow moves focus to the second.
        Assert.Same(first.answersList[0].gameObject, Selected);
        Input.SetKey(KeyCode.RightArrow, true);
        EngineHost.Step();
        Input.SetKey(KeyCode.RightArrow, false);
        Assert.Same(first.answersList[1].gameObject, Selected);

        Type(first, 0, "A");
        // A capital typed into a lower-case trap is lowered.
        Assert.Equal("a", first.answersList[0].text);
        // Check stays disabled until every blank is filled.
        Assert.False(first.checkBtn.interactable);
        Type(first, 1, "i");
        Click(first.checkBtn);
        // a is right (green) and i is wrong (red).
        Assert.Equal(new[] { Green, Red }, first.answersList.Select(t => t.color));
        // Check hides and try again shows.
        Assert.True(On(first.tryAgainBtn) && !On(first.checkBtn));

        // Try again clears and opens only the wrong blank.
        Click(first.tryAgainBtn);
        Assert.Equal(new[] { "a", "" }, first.answersList.Select(t => t.text));
        // Try again empties and reopens only the wrong blank; the right one keeps its text and is
        // locked.
        Assert.Equal(new[] { false, true }, first.answersList.Select(t => t.GetComponent<InputField>().interactable));
        Type(first, 1, "e");
        Click(first.checkBtn);
        Assert.Equal(new[] { Green, Green }, first.answersList.Select(t => t.color));
        // With all blanks right, check shows but stays disabled and try again is hidden.
        Assert.True(On(first.checkBtn) && !first.checkBtn.interactable && !On(first.tryAgainBtn));

        // The second word by its number; a capital trap letter keeps the case typed.
        Click(s.navigationPanel.transform.GetChild(1));
        // Number button 1 opens the second page and hides the first.
        Assert.True(On(second) && !On(first));
        // The current page's number button is the disabled one.
        Assert.Equal(new[] { true, false }, s.navigationPanel.transform.Cast<Transform>().Select(t => t.GetComponent<Button>().interactable));
        Click(second.playBtn);
        Assert.Equal("L1W4", s.myAudioSource.clip.name);
        Assert.True(EngineHost.RunUntil(() => second.answersList.Count == 1, 200));
        // Internet's trap is its first letter.
        Assert.Equal(" __ n t e r n e t", second.Word.text);
        Type(second, 0, "i");
        Click(second.checkBtn);
        Assert.Equal("i", second.answersList[0].text);
        // The typed "i" stays lower case and is judged wrong against the capital.
        Assert.Equal(Red, second.answersList[0].color);
        Assert.Empty(EngineHost.Errors);
    }

    // ---------------------------------------------------------------- narration, irregular verbs

    [Fact]
    public void Narration_HighlightsInStepWithPlayPauseAndStop()
    {
        // Narration highlights the frame whose start time has passed, while play, pause and stop
        // control a 3-second clip.
        GameObject root = SceneRoot("Page");
        AudioSource source = root.AddComponent<AudioSource>();
        source.clip = Clip("narration", 3f);
        Text display = Add<Text>(root, "Text");
        HighlightDisplayer displayer = root.AddComponent<HighlightDisplayer>();
        // Private fields set by reflection: frame 0 starts at 0 s and frame 1 at 1.5 s, each
        // marking one word.
        Set(displayer, "display", display, "myAudioSource", source, "frames", new[]
        {
            new HighlightDisplayer.HighlightFrame { startTime = 0f, text = "The robot walks.", highlighted = "robot" },
            new HighlightDisplayer.HighlightFrame { startTime = 1.5f, text = "It talks to us.", highlighted = "talks" },
        });
        Button play = Btn(root, "Play"), pause = Btn(root, "Pause"), stop = Btn(root, "Stop");
        Set(root.AddComponent<HandleAudioScript>(), "myAudioSource", source, "playButton", play, "pauseButton", pause, "stopButton", stop);
        root.SetActive(true);
        EngineHost.Step();
        // A highlighted word is wrapped in a color tag.
        const string first = "The <color=#00B9E9FF>robot</color> walks.", second = "It <color=#00B9E9FF>talks</color> to us.";

        Click(play);
        Assert.Equal(first, display.text);
        // Play starts the sound and the first frame; pause shows, play hides and stop is enabled.
        Assert.True(source.isPlaying && On(pause) && !On(play) && stop.interactable);
        EngineHost.RunSeconds(1.7f);
        // At 1.7 s the second frame shows.
        Assert.Equal(second, display.text);

        // Pause holds sound and text; play goes on from there and both end together.
        Click(pause);
        EngineHost.RunSeconds(2f);
        Assert.False(source.isPlaying);
        // Two paused seconds change neither the sound nor the text.
        Assert.Equal(second, display.text);
        Click(play);
        Assert.Equal(second, display.text);
        // Playback resumes near 1.7 s, where it paused.
        Assert.InRange(source.time, 1.6f, 1.8f);
        EngineHost.RunSeconds(1.15f);
        // At about 2.85 s it is still playing.
        Assert.True(source.isPlaying);
        EngineHost.RunSeconds(0.3f);
        // By about 3.15 s the 3-second clip has ended.
        Assert.False(source.isPlaying);
        // At the end, frame 0's plain text shows and the play button comes back.
        Assert.Equal("The robot walks.", display.text);
        Assert.True(On(play) && !On(pause));

        // Ended, it plays again from the start; stop brings it back to the start too.
        Click(play);
        // Play after the end starts again from frame 0.
        Assert.Equal(first, display.text);
        EngineHost.RunSeconds(2f);
        Click(stop);
        EngineHost.RunSeconds(2f);
        Assert.False(source.isPlaying || stop.interactable);
        // Stop at 2 s ends the sound, disables stop and shows frame 0's plain text; the next play
        // starts from the beginning.
        Assert.Equal("The robot walks.", display.text);
        Click(play);
        Assert.Equal(first, display.text);
    }

    /// <summary>
    /// The irregular verbs button records where to come back to, and the verbs scene's back button
    /// goes to the book menu.
    /// </summary>
    [Fact]
    public void Irregular_RecordsTheWayBackAndReturnsToTheBookMenu()
    {
        // The current lesson bundle and scene, which the click is expected to record.
        AssetBundleLoader.Instance.LessonBundlePath = "tech4/lesson07";
        AssetBundleLoader.Instance.activeScene = "Act3";
        GameObject root = SceneRoot("Act3");
        IrregularButton verbs = Child(root, "Irregular", typeof(IrregularButton)).GetComponent<IrregularButton>();
        verbs.clickSound = Clip("click", 0.2f);
        IrregularButton toActivity = Child(root, "IrregularFromActivity", typeof(IrregularButton)).GetComponent<IrregularButton>();
        // This second button is marked backToAct.
        toActivity.backToAct = true;
        root.SetActive(true);
        EngineHost.Step();
        // No lesson is listed as having irregular verbs to come back to.
        Assert.False(On(toActivity));

        Click(verbs);
        Assert.False(MainSettings.Instance.backToAct);
        // The click stores the bundle path and scene as the way back and clears backToAct.
        Assert.Equal("tech4/lesson07 Act3", MainSettings.Instance.prevBundlePath + " " + MainSettings.Instance.prevScene);
        // The click sound is put on EventManager's audio source.
        Assert.Same(verbs.clickSound, EventManager.Instance.GetComponent<AudioSource>().clip);

        // The verbs scene loads in place, and after one frame the test builds its Back button.
        SceneManager.LoadScene("IrregularVerbs");
        EngineHost.Step();
        GameObject scene = SceneRoot("Verbs");
        GameObject back = Child(scene, "Back", typeof(BackIrregular));
        scene.SetActive(true);
        Click(back);
        EngineHost.Step();
        // Back leads to BookMenu.
        Assert.Equal("BookMenu", SceneManager.GetActiveScene().name);
    }
}
