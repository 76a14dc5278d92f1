/*
 * Plays three quiz games through one shared test script. Each builder creates a scene's objects
 * under an inactive root and links the game script's fields by reflection. It returns a Game
 * holding the shared controls plus three actions for the steps that differ between games:
 * starting, bringing the next question in, and answering. Open saves the lesson's record and loads
 * the scene, and Load builds and wakes the root; reopening a scene calls Load alone, so the record
 * and the manager stay. The tests play a three-question round with a skip, check the skipped
 * question from the results dropdowns, try again, and reopen the scene to confirm that progress
 * comes back from its save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using lib;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The crazy golf, fishing and space cow quizzes (jobs 17 to 19), each loaded into a lesson as the
/// engine would: the lesson's SaveLoadManager, camera and progress record, then the quiz scene.
/// Clip events the stand-in Animator never fires are called where the clip would end.
/// </summary>
public class QuizGamesTests : EngineTest
{
    const string Lesson = "L7";

    /// <summary>
    /// Each "___" is a blank; the second question has two blanks, and its options split the two
    /// words with " ... ".
    /// </summary>
    static readonly string[] Questions = { "I ___ a cat.", "She ___ to school ___ bus.", "They ___ happy." };
    // The last question has fewer options than there are answer buttons.
    static readonly string[] Options = { "have#has#having", "goes ... by#go ... in#going ... on", "are#is" };

    /// <summary>A quiz scene: what the Inspector links on the game script, and how its clips go on.</summary>
    class Game
    {
        /// <summary>
        /// template is the results row the game copies for each question; Row finds the copies
        /// beside it.
        /// </summary>
        public GameObject root, startScene, gameScene, finalPanel, template;
        public MonoBehaviour script;
        /// <summary>
        /// Three buttons, one per option of the longest entry.
        /// </summary>
        public Button[] answers;
        public Button shot, skip, next, results, restart, checkAll;
        public Text number, score, finalScore;
        /// <summary>
        /// The tests read attempts and completion from its activityData.
        /// </summary>
        public SceneData sd;
        public Action start;                // from the start screen (the girl chosen) to the first question
        public Action bringNext;            // the tween or clip that brings the next question in
        public Action<string, bool> answer; // pick, shot, and the shot clip's end (checked: right or not)
    }

    // The quiz scene closes before the lesson's camera goes, as when the lesson is left.
    public override void Dispose()
    {
        // DestroyImmediate removes the fishing scene at once instead of at the end of the frame;
        // only the fishing scene is closed this way.
        foreach (FishGameSceneScript fishing in UnityEngine.Object.FindObjectsOfType<FishGameSceneScript>())
        {
            UnityEngine.Object.DestroyImmediate(fishing.transform.root.gameObject);
        }
        base.Dispose();
    }

    // An Inspector field, private ones included.
    static void Set(object o, string name, object value) =>
        o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);

    static Button Btn(GameObject parent, string name)
    {
        Button b = Add<Button>(parent, name);
        // The label child is what Pick and the restart-text asserts find through
        // GetComponentInChildren<Text>.
        Add<Text>(b.gameObject, "Label");
        return b;
    }

    static void Click(Component c) => EngineHost.Click(c.gameObject);

    /// <summary>
    /// Checks the state on layer 0 only.
    /// </summary>
    static bool Playing(GameObject go, string state) => go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

    /// <summary>
    /// On failure the message lists every logged error.
    /// </summary>
    static void NoErrors() => Assert.True(EngineHost.Errors.Count == 0, string.Join("\n", EngineHost.Errors));

    /// <summary>The lesson's scene (saves, camera, progress record), then the quiz scene added and woken.</summary>
    static Game Open(string scene)
    {
        // The lesson ID names the quiz's save, so "L7" plus the scene name is the file the first
        // theory checks for.
        new GameObject("SaveLoadManager").AddComponent<SaveLoadManager>().lessonID = Lesson;
        new GameObject("Camera", typeof(Camera));
        var record = new LessonData();
        // A total of 3 matches the three questions, hence scores such as "1/3".
        record.data.Add(new ActivityData { sceneID = scene, totalScore = 3 });
        Storage.Instance.SaveData(Lesson + ".Info", record);
        SceneManager.LoadScene(scene, LoadSceneMode.Additive);
        // The scene load completes on this step, before Load builds the quiz's objects.
        EngineHost.Step();
        return Load(scene);
    }

    static Game Load(string scene)
    {
        // Any name other than the first two builds the space cow quiz.
        Game g = scene == "CrazyGolf" ? Golf() : scene == "Fishing" ? Fishing() : SpaceCow();
        // Activated only after every builder link is set, so the scripts wake with all their
        // fields filled.
        g.root.SetActive(true);
        EngineHost.Run(2);
        return g;
    }

    /// <summary>The parts the three quiz scripts share, under an inactive root.</summary>
    static Game Quiz(string name, Type scriptType, Type containerType, Type answerType, Type scrollbarType)
    {
        var g = new Game { root = SceneRoot(name) };
        var data = Add<MultipleChoiceData>(g.root, "Data");
        // Copies, so nothing a game does to its arrays reaches the static ones the next test uses.
        data.questions = (string[])Questions.Clone();
        data.answers = (string[])Options.Clone();
        g.sd = Add<SceneData>(g.root, "SceneData");
        // The game shows by default; a game not yet started turns to the start screen.
        g.startScene = Child(g.root, "StartScene");
        g.startScene.SetActive(false);
        g.gameScene = Child(g.root, "GameScene");

        // The panels wait off screen until the game slides them in; the results board beside them.
        GameObject canvas = Child(g.root, "Canvas");
        GameObject questionPanel = Child(canvas, "QuestionPanel");
        Text question = Add<Text>(questionPanel, "Question");
        g.number = Add<Text>(questionPanel, "Number");
        GameObject answersPanel = Child(canvas, "AnswersPanel");
        GameObject controlPanel = Child(canvas, "ControlPanel");
        g.shot = Btn(controlPanel, "Shot");
        g.skip = Btn(controlPanel, "Skip");
        g.next = Btn(controlPanel, "Continue");
        g.results = Btn(controlPanel, "Results");
        g.score = Add<Text>(controlPanel, "Score");
        g.answers = new Button[3];
        for (int i = 0; i < g.answers.Length; i++)
        {
            g.answers[i] = Btn(answersPanel, "Answer" + i);
            // Each answer button's click script is pointed at the shot button.
            Set(g.answers[i].gameObject.AddComponent(answerType), "checkAnswer", g.shot.gameObject);
        }
        GameObject board = Child(canvas, "Board");
        g.finalPanel = Child(board, "FinalPanel");
        g.finalPanel.SetActive(false);
        Child(g.finalPanel, "Scrollbar", typeof(Scrollbar), scrollbarType);
        // The template sits under "Content", and the game's row copies appear beside it as
        // "Question1", "Question2" and so on.
        g.template = Child(Child(g.finalPanel, "Content"), "QuestionContainer");
        g.template.SetActive(false);
        Component container = g.template.AddComponent(containerType);
        Text text = Add<Text>(g.template, "Text");
        Dropdown dropdown = Add<Dropdown>(g.template, "Dropdown");
        dropdown.captionText = Add<Text>(dropdown.gameObject, "Label");
        Set(container, "number", Add<Text>(g.template, "Number"));
        Set(container, "questionText", text);
        Set(container, "correctSign", Add<RawImage>(g.template, "Correct"));
        Set(container, "wrongSign", Add<RawImage>(g.template, "Wrong"));
        Set(container, "dropdown", dropdown);
        // Both signs start hidden, so Shown reports only what the game turned on.
        foreach (RawImage sign in g.template.GetComponentsInChildren<RawImage>()) sign.gameObject.SetActive(false);
        g.restart = Btn(board, "Restart");
        g.checkAll = Btn(board, "CheckAll");
        g.finalScore = Add<Text>(board, "FinalScore");

        g.script = (MonoBehaviour)Child(g.root, "GameManager").AddComponent(scriptType);
        // Keys are field names on the game script; Set resolves them on the actual script type, so
        // the same map serves all three games.
        var links = new Dictionary<string, object>
        {
            ["QuestionText"] = question, ["Number"] = g.number, ["Answers"] = g.answers, ["QuestionPanel"] = questionPanel,
            ["AnswersPanel"] = answersPanel, ["ControlPanel"] = controlPanel, ["skipAnswer"] = g.skip, ["shotButton"] = g.shot,
            ["continueButton"] = g.next, ["goToResults"] = g.results, ["FinalPanel"] = g.finalPanel, ["startScene"] = g.startScene,
            ["gameScene"] = g.gameScene, ["restart"] = g.restart, ["checkFinalPanel"] = g.checkAll, ["scoreText"] = g.score,
            ["finalScoreText"] = g.finalScore, ["FinalPanelQuestionContainer"] = g.template,
        };
        foreach (var link in links) Set(g.script, link.Key, link.Value);
        return g;
    }

    static void Pick(Game g, string option) =>
        Click(g.answers.First(a => a.gameObject.activeInHierarchy && a.GetComponentInChildren<Text>().text == option));

    /// <summary>
    /// Row numbers start at 1, matching the game's numbering of questions.
    /// </summary>
    static GameObject Row(Game g, int question) => g.template.transform.parent.Find("Question" + question).gameObject;

    static bool Shown(GameObject row, string sign) => row.transform.Find(sign).gameObject.activeSelf;

    /// <summary>Picks an option in a results row's dropdown as a player would.</summary>
    static void Choose(GameObject row, string option)
    {
        Dropdown d = row.GetComponentInChildren<Dropdown>();
        // The Inspector's link to the row, which Unity's copy of the row keeps.
        d.onValueChanged.AddListener(_ => row.SendMessage("OnDropDownValueChange"));
        // FindIndex gives -1 when no option has that text.
        d.value = d.options.FindIndex(o => o.text == option);
    }

    static Game Golf()
    {
        Game g = Quiz("CrazyGolf", typeof(CrazyGolfGameSceneScript), typeof(CrazyGolfQuestionContainer), typeof(CrazyGolfOnAnswerClickScript), typeof(CrazyGolfScrollbarScript));
        var game = (CrazyGolfGameSceneScript)g.script;
        var mode = Add<CrazyGolfPlayerMode>(g.root, "PlayerMode");
        // The panels are ordered boy then girl, so mode 1 is the girl.
        Add<CrazyGolfModeManagerScript>(g.root, "ModeManager").Panels = new[] { Child(g.root, "BoyPanel"), Child(g.root, "GirlPanel") };
        var manager = Add<CrazyGolfmanager>(g.root, "CrazyGmanager");
        GameObject ball = Child(g.root, "GolfBall", typeof(Animator), typeof(TrailRenderer), typeof(NavMeshAgent), typeof(CrazyGolfRemoveMyAnimator));
        manager.Golf_Ball = game.GolfBall = ball;
        // One level per question, each with a hole; the holes sit at x = 0, 1, 2 so each level's
        // target is distinct.
        manager.Goal_Hole = new Transform[3];
        game.QuestionLevels = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject level = Child(g.gameScene, "Level" + i);
            GameObject players = Child(level, "Players");
            Child(players, "Boy", typeof(Animator));
            Child(players, "Girl", typeof(Animator));
            Child(level, "Flag");
            Child(level, "FlagDown").SetActive(false);
            manager.Goal_Hole[i] = Child(level, "Hole").transform;
            manager.Goal_Hole[i].position = new Vector3(i, 0, 5);
            game.QuestionLevels.Add(level);
        }

        // The start screen's buttons, as wired in the Inspector.
        var state = Add<GolfSetGamePlayState>(g.startScene, "GameState");
        Button girl = Btn(g.startScene, "Girl"), start = Btn(g.startScene, "Start");
        // Choosing mode 1 and activating the players is what the start action checks on the first
        // level.
        girl.onClick.AddListener(() => { mode.ModeSelection(1); game.ActivateSelectedPlayers(); });
        start.onClick.AddListener(() => { state.SetGameState(); g.startScene.SetActive(false); g.gameScene.SetActive(true); });

        g.start = () =>
        {
            Click(girl);
            Click(start);
            // Gives the intro time to bring the first question in.
            EngineHost.RunSeconds(1.2f);
            Assert.True(game.QuestionLevels[0].transform.Find("Players/Girl").gameObject.activeSelf);
            Assert.False(game.QuestionLevels[0].transform.Find("Players/Boy").gameObject.activeSelf);
        };
        g.bringNext = () => EngineHost.RunSeconds(1.2f);
        g.answer = (option, right) =>
        {
            Pick(g, option);
            Click(g.shot);
            // The girl's swing state plays as soon as the shot is clicked.
            Assert.True(Playing(game.QuestionLevels[game.Indexing].transform.Find("Players/Girl").gameObject, "motion5"));
            EngineHost.RunSeconds(1f);
            // For question index 0 answered right, this state name is "Ball_Shot_W_00_0".
            Assert.True(Playing(ball, "Ball_Shot_" + (right ? "W" : "L") + "_0" + game.Indexing + "_0"));
            // The ball clip's events, called in the order the clip would send them: navigation
            // toward the current level's hole, then the ball's animator turned off.
            manager.EnableNaviGation();
            Assert.Equal(manager.Goal_Hole[game.Indexing].position, ball.GetComponent<NavMeshAgent>().destination);
            ball.GetComponent<CrazyGolfRemoveMyAnimator>().DisableMyAnimator();
        };
        return g;
    }

    static Game Fishing()
    {
        Game g = Quiz("Fishing", typeof(FishGameSceneScript), typeof(FishQuestionContainer), typeof(FishOnAnswerClickScript), typeof(FishScrollbarScript));
        var game = (FishGameSceneScript)g.script;
        // The two sprites are indexed by the chosen mode; the start action checks that index 1
        // reaches the player image.
        game.ModeImagesPlayer = new[] { new Sprite(), new Sprite() };
        g.next.onClick.AddListener(game.ContinueClick);
        GameObject boat = Child(g.root, "BoatManager");
        // The boat starts hidden and the game shows it; its private "gameManager" field is set
        // below.
        boat.SetActive(false);
        var manager = boat.AddComponent<Fish_GameManager>();
        manager.Fish_Player = Child(boat, "Fish", typeof(Animator));
        manager.Fisher_Boat = Child(boat, "Boat", typeof(Animator));
        Set(game, "gameManager", boat);
        var fishAnim = Child(g.root, "FishAnim", typeof(Animator), typeof(RunFishAnim)).GetComponent<RunFishAnim>();
        fishAnim.FishAnim_ = fishAnim.GetComponent<Animator>();
        var basket = Add<ShowBasketFish>(g.root, "Basket");
        basket.MyBasketFishes = Enumerable.Range(0, 3).Select(i => Child(basket.gameObject, "Fish" + i)).ToArray();
        var player = Add<DynamicPlayer>(g.root, "Player");
        player.PlayerImage = player.gameObject.AddComponent<Image>();

        // The start screen: the player choice and the start button, as wired in the Inspector.
        var mode = Add<PlayerMode>(g.startScene, "PlayerMode");
        mode.PlayerSelected = Child(g.startScene, "Selected", typeof(RawImage));
        mode.ModeImages = new[] { new Texture(), new Texture() };
        var fishers = Add<ModeManagerScript>(g.startScene, "ModeManager");
        fishers.Players = new[] { Child(g.startScene, "BoyFisher"), Child(g.startScene, "GirlFisher") };
        foreach (GameObject fisher in fishers.Players) fisher.SetActive(false);
        var state = Add<FishingSetGamePlayState>(g.startScene, "GameState");
        Button girl = Btn(g.startScene, "Girl"), start = Btn(g.startScene, "Start");
        girl.onClick.AddListener(() => mode.ModeSelection(1));
        start.onClick.AddListener(() => { g.startScene.SetActive(false); g.gameScene.SetActive(true); state.SetGameState(); });

        g.bringNext = () =>
        {
            fishAnim.PlayFadeInPanels();
            EngineHost.RunSeconds(1.2f);
        };
        g.start = () =>
        {
            // The lesson's camera is already off once the fishing scene has woken.
            Assert.False(GameObject.Find("Camera").GetComponent<Camera>().enabled);
            // The fisher for the current mode is shown before any choice is made.
            Assert.True(fishers.Players[mode.ModePlayerValue].activeSelf);
            Click(girl);
            Assert.Same(mode.ModeImages[1], mode.PlayerSelected.GetComponent<RawImage>().texture);
            Click(start);
            Assert.Same(game.ModeImagesPlayer[1], player.PlayerImage.sprite);
            g.bringNext();
        };
        g.answer = (option, right) =>
        {
            // The score before the shot is the index of the basket fish a right answer shows; at
            // the first question the score is 0, so a right shot shows Fish0.
            int caught = game.activityData.score;
            Pick(g, option);
            Click(g.shot);
            Assert.True(Playing(manager.Fisher_Boat, right ? "Boat_Win" : "Boat_Lose"));
            // The clip event that fills the basket.
            basket.ShowAFish();
            Assert.Equal(right, basket.MyBasketFishes[caught].activeSelf);
        };
        return g;
    }

    static Game SpaceCow()
    {
        Game g = Quiz("SpaceCow", typeof(SpaceCowGameSceneScript), typeof(SpaceCowQuestionContainer), typeof(SpaceCowAnswerOnClickScript), typeof(SpaceCowScrollbarScript));
        var ship = Add<ModeSelected>(g.root, "Ship");
        ship.CurrentSprite = ship.gameObject.AddComponent<Image>();
        ship.MyShipPlayers = new[] { new Sprite(), new Sprite() };
        var manager = Add<CowGameManager>(g.root, "CowGameManager");
        // One cow per step of the manager's counter, read through MyCounterStep.
        manager.Cow_Players = Enumerable.Range(0, 10).Select(i => Child(g.root, "Cow" + i, typeof(Animator))).ToArray();
        manager.SpaceShip = Child(g.root, "SpaceShip", typeof(Animator), typeof(SpaceCowEnableContinue));
        manager.MyTravelBG = Child(g.root, "TravelBG", typeof(Animator), typeof(ShipPositionManager));
        GameObject content = Child(g.root, "PlayerContent");
        content.SetActive(false);
        GameObject scoreboard = Child(g.root, "Scoreboard");
        scoreboard.SetActive(false);
        Animator doors = Child(g.root, "Doors", typeof(Animator)).GetComponent<Animator>();
        var main = Add<StartMainGame>(g.root, "StartMainGame");
        main.Canvas_PlayerChoice = g.startScene;
        main.Canvas_GamePlay = g.gameScene;
        main.PlayerContent = content;
        main.DoorManager = doors;
        var toBoard = Add<GameplayToScoreboard>(g.root, "ToScoreboard");
        toBoard.Canvas_GamePlay = g.gameScene;
        toBoard.Canvas_Scoreboard = scoreboard;
        toBoard.DoorManager = doors;

        // The player choice: the ships, the choice buttons and start, as wired in the Inspector.
        var ships = Child(g.startScene, "Ships", typeof(Animator), typeof(EnableDisableCheck)).GetComponent<EnableDisableCheck>();
        var players = Add<PlayerChoiceManager>(g.startScene, "PlayerChoice");
        players.PlayerAnimator = ships.GetComponent<Animator>();
        Button boy = Btn(g.startScene, "Boy"), girl = Btn(g.startScene, "Girl"), start = Btn(g.startScene, "Start");
        ships.startBtn = start;
        players.BoyGirlBtns = new[] { boy.gameObject, girl.gameObject };
        players.StartBtn = start.gameObject;
        var state = Add<CowSetGamePlayState>(g.startScene, "GameState");
        boy.onClick.AddListener(() => players.PlayerChoiceFunction(0));
        girl.onClick.AddListener(() => players.PlayerChoiceFunction(1));
        start.onClick.AddListener(() => { state.SetGameState(); main.CloseDoors(); });
        // The results button closes the doors toward the scoreboard.
        g.results.onClick.AddListener(toBoard.CloseDoors);

        // The doors close to the scoreboard once the results are built, else the ship arrives.
        g.bringNext = () =>
        {
            // The doors open onto the scoreboard once the results panel is built; otherwise the
            // ship brings the next question.
            if (g.finalPanel.activeSelf) toBoard.GoTotResults();
            else ship.CallFadeInPanels();
            EngineHost.RunSeconds(1.2f);
        };
        g.start = () =>
        {
            // The saved player's button is the one locked.
            Assert.NotEqual(girl.interactable, boy.interactable);
            if (girl.interactable)
            {
                Click(girl);
                Assert.True(Playing(ships.gameObject, "spacecraft_choice_girl"));
                Assert.False(start.interactable || boy.interactable);
                // The end of the choice clip, which gives back the start button.
                ships.CloseGirl();
            }
            Click(start);
            Assert.True(Playing(doors.gameObject, "door_close"));
            // The doors' clip events, in order: hide the player choice, then start the main game.
            main.Canvas_PlayerChoiceDisable();
            main.StartMainGameFunction();
            Assert.True(g.gameScene.activeSelf && !content.activeSelf);
            g.bringNext();
            Assert.Same(ship.MyShipPlayers[1], ship.CurrentSprite.sprite);
        };
        g.answer = (option, right) =>
        {
            // Read before the shot, since the counter can move once the answer is checked.
            GameObject cow = manager.Cow_Players[manager.MyCounterStep];
            Pick(g, option);
            Click(g.shot);
            // Half a second for the cow's clip to begin.
            EngineHost.RunSeconds(0.5f);
            Assert.True(Playing(cow, right ? "CowGoToShiP" : "CowGoGrazy"));
            manager.SpaceShip.GetComponent<SpaceCowEnableContinue>().EnableContinueButton();
        };
        return g;
    }

    [Theory]
    [InlineData("CrazyGolf")]
    [InlineData("Fishing")]
    [InlineData("SpaceCow")]
    public void QuizPlaysSkipsScoresAndResumes(string scene)
    {
        Game g = Open(scene);
        Assert.True(g.startScene.activeSelf);
        Assert.False(g.gameScene.activeSelf);
        g.start();
        // The question number shows with a trailing dot.
        Assert.Equal("1.", g.number.text);
        g.answer("have", true);
        Assert.Equal("1/3", g.score.text);
        Click(g.next);
        g.bringNext();
        Assert.Equal("2.", g.number.text);
        Click(g.skip);
        g.bringNext();
        Assert.Equal("3.", g.number.text);
        g.answer("is", false);
        // The third answer, "is", is wrong ("are" is right), so the score stays at 1 of 3.
        Assert.Equal("1/3", g.score.text);

        // The results: the skipped question answered from its dropdown, then checked.
        Click(g.results);
        g.bringNext();
        Assert.True(g.finalPanel.activeSelf);
        // The scrollbar starts at the top of the list.
        Assert.Equal(1f, g.finalPanel.GetComponentInChildren<Scrollbar>().value);
        Assert.True(Shown(Row(g, 1), "Correct"));
        Assert.True(Shown(Row(g, 3), "Wrong"));
        string first = Row(g, 2).GetComponentInChildren<Dropdown>().options[0].text;
        Choose(Row(g, 2), first);
        // Choosing the first option puts its second word into the second blank of row 2's text.
        Assert.Equal(first.Split(" ... ")[1], Row(g, 2).transform.Find("Text/Answer2_2").GetComponent<Text>().text);
        Choose(Row(g, 2), "goes ... by");
        Assert.Equal("by", Row(g, 2).transform.Find("Text/Answer2_2").GetComponent<Text>().text);
        Click(g.checkAll);
        Assert.True(Shown(Row(g, 2), "Correct"));
        // With the skipped question now right, the score is 2 of 3; one answer is still wrong, so
        // the button reads "TRY AGAIN".
        Assert.Equal("2/3", g.finalScore.text);
        Assert.Equal("TRY AGAIN", g.restart.GetComponentInChildren<Text>().text);

        // Try again asks the wrong one only; the checked round counts as an attempt.
        Click(g.restart);
        g.bringNext();
        // Only question 3 was wrong, so trying again starts there.
        Assert.Equal("3.", g.number.text);
        Assert.Equal(2, g.sd.activityData.attempts);

        // Left and opened again: the progress comes back from its save.
        UnityEngine.Object.Destroy(g.root);
        EngineHost.Step();
        // The save is named after the lesson and the scene, "L7CrazyGolf" for the golf quiz.
        Assert.True(File.Exists(Path.Combine(dataPath, Lesson + scene)));
        // Load alone reopens the scene; the saved record and the lesson's manager are still there.
        g = Load(scene);
        g.bringNext();
        Assert.False(g.startScene.activeSelf);
        Assert.Equal("3.", g.number.text);
        g.answer("are", true);
        Assert.Equal("3/3", g.score.text);
        // All three are right, so the activity is completed and the button reads "RESTART".
        Assert.True(g.sd.activityData.isCompleted);
        Click(g.next);
        g.bringNext();
        Assert.True(Shown(Row(g, 3), "Correct"));
        Assert.Equal("RESTART", g.restart.GetComponentInChildren<Text>().text);

        // Restart: back to the start screen; starting again is the same attempt.
        Click(g.restart);
        Assert.True(g.startScene.activeSelf);
        // Restart clears the score and counts a third attempt at once.
        Assert.Equal("0/3", g.score.text);
        Assert.Equal(3, g.sd.activityData.attempts);
        EngineHost.Step();
        g.start();
        Assert.Equal("1.", g.number.text);
        // Starting from the start screen does not add another attempt.
        Assert.Equal(3, g.sd.activityData.attempts);
        NoErrors();
    }

    [Theory]
    [InlineData("CrazyGolf")]
    [InlineData("Fishing")]
    [InlineData("SpaceCow")]
    public void ReopenedOnResultsKeepsThemAndTryAgainSkipsTheOnlyOneLeft(string scene)
    {
        bool? nextActivity = null;
        // Records the last enabled flag the quiz sends for the next activity.
        EventManager.Instance.AddListener<NextActivityEvent>(e => nextActivity = e.isEnabled);
        Game g = Open(scene);
        g.start();
        foreach (var (option, right) in new[] { ("have", true), ("go ... in", false), ("are", true) })
        {
            g.answer(option, right);
            Click(g.next);
            g.bringNext();
        }
        // All three were shot, so the next activity opens even though one answer was wrong.
        Assert.True(nextActivity);

        // Every question was shot, so the reopened scene shows the results, with nothing to check.
        UnityEngine.Object.Destroy(g.root);
        EngineHost.Step();
        g = Load(scene);
        Assert.True(g.finalPanel.activeSelf);
        Assert.True(Shown(Row(g, 2), "Wrong"));
        Assert.Equal("2/3", g.finalScore.text);
        // No question was skipped, so there is no dropdown answer left to check.
        Assert.False(g.checkAll.interactable);

        // Skipping the one question left brings it back.
        Click(g.restart);
        g.bringNext();
        // Question 2 is the only wrong one, so trying again starts there.
        Assert.Equal("2.", g.number.text);
        Click(g.skip);
        g.bringNext();
        // Skipping the only question left brings it back, with the same number.
        Assert.Equal("2.", g.number.text);
        g.answer("goes ... by", true);
        Assert.Equal("3/3", g.score.text);
        Click(g.next);
        g.bringNext();
        Click(g.restart);
        // The final restart sends the flag again, this time closing the next activity.
        Assert.False(nextActivity);
        NoErrors();
    }
}
