/*
 * Exercises AR lesson scenes by building each page's objects under an inactive root, waking it,
 * and then driving it only through tracking found and lost events, video end events, button clicks
 * and simulated time. Build wires the section, info and narration managers that every lesson here
 * uses; Museum and Memory add the Lesson23 and Lesson34 managers, and the other tests add theirs
 * inline. Assertions sit just before and just after the delays the managers use, such as the
 * 2-second sessionSpawnTime, so the length of each EngineHost.RunSeconds step decides what the
 * test sees. Exceptions raised through Track land in EngineHost.Errors, which several tests check
 * is empty at the end.
 */
using System;
using System.Linq;
using UMP;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// AR lesson pages (jobs 26 to 31): the tracked page, its intro video and section menu, the info
/// panels and narration, and the Lesson13, 23, 25 and 34 managers; the cover page.
/// </summary>
public class ArPagesTests : EngineTest
{
    // One AR lesson page as its scene holds it.
    class Page
    {
        /// <summary>
        /// root starts inactive, so every component gets its fields before Awake and OnEnable run;
        /// tech is one object shared by the spawns and the lesson managers, which show or hide it.
        /// </summary>
        public GameObject root, tech;
        public OnTrackFoundManager track;
        public SectionManager section;
        public InformationManager info;
        public AudioController narration;
        public UniversalMediaPlayer intro;
        public Button[] spawnBtns, audioBtns;
        /// <summary>
        /// panels and fields run in parallel, index for index, and Shown relies on that pairing;
        /// infos is the same array the InformationManager reads.
        /// </summary>
        public GameObject[] spawns, panels;
        public Text[] fields;
        public InfoScriptable[] infos;
        /// <summary>
        /// Two distinct Sprite instances, so Assert.Same can tell which one the narration's play
        /// button is showing.
        /// </summary>
        public Sprite play = new Sprite(), pause = new Sprite();
    }

    /// <summary>
    /// Adds an Image as well as the Button because tests read the button's sprite; a null click
    /// leaves onClick empty for managers that wire the button themselves.
    /// </summary>
    static Button Btn(GameObject parent, string name, UnityAction click)
    {
        Button b = Child(parent, name, typeof(Image), typeof(Button)).GetComponent<Button>();
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    /// <summary>
    /// Returns its argument so an object can be created and hidden in one expression; it stays off
    /// until a manager shows it.
    /// </summary>
    static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // Info i has 2 + i texts ("i.n") and a clip; spawn buttons call choose (else PrepareSpawn).
    // With rest, each spawn holds a world and the SpawnRestManager that shows the tech.
    static Page Build(string lesson, int spawnCount = 3, int infoCount = 3, bool rest = false, Action<int> choose = null)
    {
        // The root stays inactive here; nothing wakes until a test calls SetActive(true) or Open.
        var p = new Page { root = SceneRoot(lesson) };
        p.info = Add<InformationManager>(p.root, "Info");
        SectionManager s = p.section = Add<SectionManager>(p.root, "Sections");
        p.narration = Add<AudioController>(p.root, "Narration");
        // The narration's AudioSource lives on its own object, so tests read clip and isPlaying
        // straight from arAudioSource.
        p.narration.arAudioSource = p.narration.gameObject.AddComponent<AudioSource>();
        p.narration.playSprite = p.play;
        p.narration.pauseSprite = p.pause;
        // Info i gets a 30-second mono clip (44100 × 30 samples at 44100 Hz) and Math.Min(6, 2 +
        // i) texts: info 0 has "0.0" and "0.1", info 3 has five, and info 6 would have eight but
        // is capped at six, matching the six panels built below.
        p.infos = Enumerable.Range(0, infoCount).Select(i => new InfoScriptable
        {
            myInfoClip = AudioClip.Create("info" + i, 44100 * 30, 1, 44100, false),
            myInformations = Enumerable.Range(0, Math.Min(6, 2 + i)).Select(n => i + "." + n).ToArray()
        }).ToArray();

        s.currentScene = lesson;
        // Two seconds is the lock the sections test measures: after a new section is chosen,
        // narration is still disabled at 1.9 s and enabled by 2.1 s.
        s.sessionSpawnTime = 2f;
        // The menu, info panels and audio panel start hidden; the page test expects the audio
        // panel to appear only 4 seconds after the intro ends.
        s.mainMenu = Off(Child(p.root, "Menu"));
        s.infoPanels = Off(Child(p.root, "InfoPanels"));
        s.audioPlayerPanel = Off(Child(s.mainMenu, "AudioPanel"));
        p.audioBtns = new[] { Btn(s.audioPlayerPanel, "Play", p.narration.PlayAclip), Btn(s.audioPlayerPanel, "Stop", p.narration.StopAclip) };
        s.audioPlayerBtns = p.audioBtns.Select(b => b.gameObject).ToArray();
        s.replayVideoBtn = Btn(s.mainMenu, "Replay", null).gameObject;
        // Without a choose callback each spawn button calls PrepareSpawn directly; the page test
        // routes the click through PreSession instead.
        choose = choose ?? s.PrepareSpawn;
        // Each lambda captures its own i from the Select, so spawn button k always passes k.
        p.spawnBtns = Enumerable.Range(0, spawnCount).Select(i => Btn(s.mainMenu, "Spawn" + i, () => choose(i))).ToArray();
        s.spawnsBtns = p.spawnBtns.Select(b => b.gameObject).ToArray();
        p.tech = Off(Child(p.root, "Tech"));
        // The same array goes to the page and to the section manager, so tests inspect exactly the
        // objects the manager toggles.
        p.spawns = s.spawns3D = Enumerable.Range(0, spawnCount).Select(i => Off(Child(p.root, "Spawn" + i))).ToArray();
        // With rest, each spawn gets an Animator, a WorldManager_Space with effeDone already true,
        // and a SpawnRestManager pointing at the shared tech and at a hidden planet child.
        if (rest)
        {
            foreach (GameObject spawn in p.spawns)
            {
                spawn.AddComponent<Animator>();
                spawn.AddComponent<WorldManager_Space>().effeDone = true;
                SpawnRestManager r = spawn.AddComponent<SpawnRestManager>();
                r.teckContainer = p.tech;
                r.currentPlanet = Off(Child(spawn, "Planet"));
            }
        }

        // The intro object starts active; the page test expects it hidden once the intro's end
        // event fires.
        s.videoIntro = Child(p.root, "Intro");
        p.intro = s.videoIntro.AddComponent<UniversalMediaPlayer>();
        p.intro.Path = lesson + "/intro.mp4";
        // Tests fire this end event with RaiseEndReached instead of playing the file to its end.
        p.intro.AddEndReachedEvent(s.PrepareSceneAfterVideoEnds);
        p.track = Add<OnTrackFoundManager>(p.root, "Page");
        // The tracking handler gets the intro player; tests expect it to play on found and pause
        // on lost while the intro has not ended.
        p.track.myVideoPlayer = p.intro;

        p.info.currentInfos = p.infos;
        // Six panels are built whatever infoCount is, each starting at x = 715; tests read x = 0
        // as slid in and 715 as kept out.
        p.panels = p.info.textPanels = Enumerable.Range(0, 6).Select(i => Child(s.infoPanels, "Panel" + i)).ToArray();
        foreach (GameObject panel in p.panels) panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(715f, 0f);
        p.fields = p.panels.Select(panel => Child(panel, "Text", typeof(Text)).GetComponent<Text>()).ToArray();
        p.info.textFields = p.fields.Select(f => f.gameObject).ToArray();
        // Open and Close call ShowPanels and HidePanels; the page test expects Open to become
        // non-interactable once tracking is lost.
        p.info.InfoOpen = Btn(s.infoPanels, "Open", p.info.ShowPanels).gameObject;
        p.info.InfoClose = Btn(s.infoPanels, "Close", p.info.HidePanels).gameObject;
        return p;
    }

    // Vuforia raises tracking from its own frame, where the engine logs what a handler throws.
    static void Track(DefaultTrackableEventHandler page, bool found)
    {
        // Collecting the exception instead of rethrowing lets a test go on and check
        // EngineHost.Errors at the end.
        try
        {
            if (found) page.RaiseTrackingFound();
            else page.RaiseTrackingLost();
        }
        catch (Exception e)
        {
            EngineHost.Errors.Add(e);
        }
    }

    static void Click(Button b)
    {
        // One frame after the click lets the listeners' changes show before the next assertion.
        EngineHost.Click(b.gameObject);
        EngineHost.Step();
    }

    // Wakes the scene, finds the page and plays the intro to its end; section 0 and the menu show.
    static void Open(Page p)
    {
        // The root wakes one frame before tracking so Awake and OnEnable have run; the 4 seconds
        // after the intro ends cover the wait before the audio panel shows.
        p.root.SetActive(true);
        EngineHost.Step();
        Track(p.track, true);
        EngineHost.RunSeconds(1.5f);
        p.intro.RaiseEndReached();
        EngineHost.RunSeconds(4f);
    }

    /// <summary>
    /// Pairs field i with panel i and keeps only texts whose panel is itself active; with info 1
    /// shown this gives "1.0", "1.1", "1.2".
    /// </summary>
    static string[] Shown(Page p) => p.fields.Where((f, i) => p.panels[i].activeSelf).Select(f => f.text).ToArray();

    /// <summary>
    /// Reads the named Animator parameter as a bool, which tests use to see whether a manager set
    /// that trigger.
    /// </summary>
    static bool Triggered(GameObject go, string trigger) => go.GetComponent<Animator>().GetBool(trigger);

    [Fact]
    public void PageTracking_IntroSectionsInfoAndNarration()
    {
        // pre is declared first because the choose lambda is built before the PreSession exists;
        // the lambda reads pre only when a spawn button is clicked.
        PreSession pre = null;
        Page p = Build("Lesson05", rest: true, choose: k => pre.PreSessionCall(k));
        pre = Add<PreSession>(p.root, "PreSession");
        pre.techAnimator = pre.gameObject.AddComponent<Animator>();
        p.root.SetActive(true);
        EngineHost.Step();

        // While the intro runs, losing the page pauses it and finding the page again resumes it.
        Track(p.track, true);
        Assert.True(p.intro.IsPlaying);
        EngineHost.RunSeconds(1f);
        Track(p.track, false);
        Assert.False(p.intro.IsPlaying);
        Track(p.track, true);
        Assert.True(p.intro.IsPlaying);

        // The intro's end hides it, shows spawn 0 and the tech, and puts out info 0's two texts at
        // once, while the audio panel still waits 4 s.
        p.intro.RaiseEndReached();
        Assert.False(p.section.videoIntro.activeSelf);
        Assert.True(p.spawns[0].activeSelf);
        Assert.True(p.tech.activeSelf);
        Assert.Equal(new[] { "0.0", "0.1" }, Shown(p));
        Assert.False(p.section.audioPlayerPanel.activeSelf);
        EngineHost.RunSeconds(4f);
        Assert.True(p.section.audioPlayerPanel.activeSelf);
        // Once the menu is up, the test expects the third spawn button at y = -80 and the sixth
        // panel slid in to x = 0.
        Assert.Equal(-80f, p.spawnBtns[2].GetComponent<RectTransform>().anchoredPosition.y);
        Assert.Equal(0f, p.panels[5].GetComponent<RectTransform>().anchoredPosition.x);

        // Choosing section 1 through PreSession plays the tech's round state, swaps spawn 0 for
        // spawn 1 and shows info 1's three texts.
        Click(p.spawnBtns[1]);
        Assert.True(pre.techAnimator.GetCurrentAnimatorStateInfo(0).IsName("Tech_Astronaut_Round"));
        Assert.True(p.spawns[1].activeSelf && !p.spawns[0].activeSelf);
        Assert.Equal(new[] { "1.0", "1.1", "1.2" }, Shown(p));
        // After the 2 s lock passes, Play takes info 1's clip and switches the button to the pause
        // sprite.
        EngineHost.RunSeconds(4f);
        Click(p.audioBtns[0]);
        Assert.Same(p.infos[1].myInfoClip, p.narration.arAudioSource.clip);
        Assert.True(p.narration.arAudioSource.isPlaying);
        Assert.Same(p.pause, p.audioBtns[0].GetComponent<Image>().sprite);

        // Losing the page stops narration, puts the play sprite back, hides the spawn and the
        // tech, and disables the Open button.
        Track(p.track, false);
        EngineHost.Step();
        Assert.False(p.narration.arAudioSource.isPlaying);
        Assert.Same(p.play, p.audioBtns[0].GetComponent<Image>().sprite);
        Assert.False(p.spawns[1].activeSelf);
        Assert.False(p.tech.activeSelf);
        Assert.False(p.info.InfoOpen.GetComponent<Button>().interactable);

        // Finding the page again after the intro has ended brings the tech back within 2 s,
        // replays neither the intro nor the narration, and slides the panels in.
        Track(p.track, true);
        EngineHost.RunSeconds(2f);
        Assert.True(p.tech.activeSelf);
        Assert.False(p.intro.IsPlaying);
        Assert.False(p.narration.arAudioSource.isPlaying);
        Assert.Equal(0f, p.panels[0].GetComponent<RectTransform>().anchoredPosition.x);
    }

    // A first visit shows the menu after sessionSpawnTime, a repeat visit at once; the first
    // section of Lesson08 keeps the panels out and the narration locked.
    [Theory]
    [InlineData("Lesson05")]
    [InlineData("Lesson08")]
    public void Sections_MenuWaitsOnFirstVisitOnly_Lesson08FirstSectionHasNoPanels(string lesson)
    {
        Page p = Build(lesson, rest: true);
        Open(p);
        // Lesson08's first section keeps panel 0 at x = 715 with Play disabled; Lesson05 slides
        // the panel in and enables Play.
        bool l08 = lesson == "Lesson08";
        Assert.Equal(l08 ? 715f : 0f, p.panels[0].GetComponent<RectTransform>().anchoredPosition.x);
        Assert.Equal(!l08, p.audioBtns[0].interactable);

        // A first visit to section 1 locks Play for sessionSpawnTime: still off at 1.9 s, on by
        // 2.1 s.
        Click(p.spawnBtns[1]);
        Assert.False(p.audioBtns[0].interactable);
        EngineHost.RunSeconds(1.9f);
        Assert.False(p.audioBtns[0].interactable);
        EngineHost.RunSeconds(0.2f);
        Assert.True(p.audioBtns[0].interactable);

        // Section 0 was already visited, so Play comes back at once (except on Lesson08); the
        // chosen section's button turns off and the others on.
        Click(p.spawnBtns[0]);
        Assert.Equal(!l08, p.audioBtns[0].interactable);
        Assert.True(p.spawnBtns[1].interactable);
        Assert.False(p.spawnBtns[0].interactable);
    }

    [Fact]
    public void InAppInfo_OpensAtTopClosesAfterItsAnimation_AndInfOnHidesTheInfo()
    {
        Page p = Build("Lesson05");
        SectionManager s = p.section;
        s.infoInAppPanel = Off(Child(p.root, "InAppInfo", typeof(Animator)));
        s.infoSlider = Child(s.infoInAppPanel, "Scroll", typeof(Scrollbar)).GetComponent<Scrollbar>();
        s.infoContent = Child(s.infoInAppPanel, "Content").GetComponent<RectTransform>();
        // The content is scrolled to y = 300 first so that the reset to zero on opening shows.
        s.infoContent.anchoredPosition = new Vector2(0f, 300f);
        InfoHideManager hide = Add<InfoHideManager>(p.root, "InfoHide");
        hide.InfoContainer = Child(p.root, "InfoContainer");
        p.root.SetActive(true);
        EngineHost.Step();

        // Opening sets the open trigger, puts the scrollbar at 1 and the content back at zero; the
        // second call closes the panel.
        s.ToggleInAppInfo();
        Assert.True(Triggered(s.infoInAppPanel, "open"));
        Assert.Equal(1f, s.infoSlider.value);
        Assert.Equal(Vector2.zero, s.infoContent.anchoredPosition);
        s.ToggleInAppInfo();
        Assert.True(Triggered(s.infoInAppPanel, "close"));
        // After closing, the panel is still active at 0.4 s and off by 0.6 s.
        EngineHost.RunSeconds(0.4f);
        Assert.True(s.infoInAppPanel.activeSelf);
        EngineHost.RunSeconds(0.2f);
        Assert.False(s.infoInAppPanel.activeSelf);

        // InfoHideManager is expected to hide its container one frame after infOn turns true and
        // to show it again one frame after it turns false.
        p.info.infOn = true;
        EngineHost.Step();
        Assert.False(hide.InfoContainer.activeSelf);
        p.info.infOn = false;
        EngineHost.Step();
        Assert.True(hide.InfoContainer.activeSelf);
    }

    [Fact]
    public void Lesson13_ProjectorFollowsSections_ActionsNarrateAndReplay()
    {
        // Five spawns and seven infos: the test expects action 2 to show info 6, capped at six
        // texts, and spawn 3 to show info 3.
        Page p = Build("Lesson13", spawnCount: 5, infoCount: 7);
        ProjectorManager pm = Add<ProjectorManager>(p.root, "Projector");
        pm.projectorPlayer = Child(pm.gameObject, "Player", typeof(UniversalMediaPlayer));
        pm.projectorAnimator = Child(pm.gameObject, "Lens", typeof(Animator));
        pm.replayVideo = p.section.replayVideoBtn;
        pm.animatedTech = p.tech;
        UniversalMediaPlayer player = pm.projectorPlayer.GetComponent<UniversalMediaPlayer>();
        player.AddEndReachedEvent(pm.ProjectorVideoEndNextAction);
        TechActionManager actions = Add<TechActionManager>(p.root, "Actions");
        actions.techDoctor = Child(actions.gameObject, "Doctor", typeof(Animator));
        // Each action button captures its own index, so button k calls TechAction(k).
        actions.techActionBtns = Enumerable.Range(0, 3).Select(i => Btn(p.section.mainMenu, "Action" + i, () => actions.TechAction(i)).gameObject).ToArray();
        // Spawn 3's button also shows the action buttons, on top of choosing the section.
        p.spawnBtns[3].onClick.AddListener(actions.ShowActionBtn);

        // The first find plays only the intro; the projector starts with section 0 when it ends.
        p.root.SetActive(true);
        EngineHost.Step();
        Track(p.track, true);
        EngineHost.RunSeconds(1.5f);
        // On the first find only the intro plays: the projector stays off with no trigger set and
        // no playback, and no handler throws.
        Assert.False(pm.projectorOn || Triggered(pm.projectorAnimator, "ClosedToOpen") || player.IsPlaying);
        Assert.Empty(EngineHost.Errors);
        p.intro.RaiseEndReached();
        // 1.1 s after the intro ends, the projector plays the section-0 file, dataPath +
        // "/Lesson13/NS_0.mp4".
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(dataPath + "/Lesson13/NS_0.mp4", player.Path);
        Assert.True(player.IsPlaying);
        // The end of the projector video sets the lens's OpenToClosed trigger and enables replay.
        player.RaiseEndReached();
        Assert.True(Triggered(pm.projectorAnimator, "OpenToClosed"));
        Assert.True(p.section.replayVideoBtn.GetComponent<Button>().interactable);

        Click(p.spawnBtns[1]);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(dataPath + "/Lesson13/NS_1.mp4", player.Path);
        Assert.True(player.IsPlaying);
        // Losing the page pauses the projector and hides replay; finding it shows replay again
        // and, 1.1 s later, plays the same NS_1 file.
        Track(p.track, false);
        Assert.False(player.IsPlaying);
        Assert.False(pm.replayVideo.activeSelf);
        Track(p.track, true);
        Assert.True(pm.replayVideo.activeSelf);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(dataPath + "/Lesson13/NS_1.mp4", player.Path);
        Assert.True(player.IsPlaying);

        EngineHost.RunSeconds(2f);
        // Spawn 3 stops the projector and clears projectorOn; the 2.5 s wait passes the section
        // lock before an action is clicked.
        Click(p.spawnBtns[3]);
        Assert.False(player.IsPlaying);
        Assert.False(pm.projectorOn);
        EngineHost.RunSeconds(2.5f);
        // Action 2 sets trigger "2", shows info 6's six texts and disables its own button.
        Click(actions.techActionBtns[2].GetComponent<Button>());
        Assert.True(Triggered(actions.techDoctor, "2"));
        Assert.Equal(new[] { "6.0", "6.1", "6.2", "6.3", "6.4", "6.5" }, Shown(p));
        Assert.False(actions.techActionBtns[2].GetComponent<Button>().interactable);
        EngineHost.RunSeconds(2f);
        Click(p.audioBtns[0]);
        Assert.Same(p.infos[6].myInfoClip, p.narration.arAudioSource.clip);

        // Returning to spawn 3 stops narration and shows info 3's five texts; after the lock, Play
        // takes info 3's clip.
        Click(p.spawnBtns[3]);
        Assert.False(p.narration.arAudioSource.isPlaying);
        Assert.Equal(new[] { "3.0", "3.1", "3.2", "3.3", "3.4" }, Shown(p));
        EngineHost.RunSeconds(2.5f);
        Click(p.audioBtns[0]);
        Assert.Same(p.infos[3].myInfoClip, p.narration.arAudioSource.clip);
        Assert.Empty(EngineHost.Errors);
    }

    // The museum guide walks to painting spots; the scene places spot k at x = spots[k].
    static TechMuseumManager Museum(Page p, params float[] spots)
    {
        // Builds the guide with an Animator, one spot per value in spots placed at x = spots[k], a
        // hidden painting per spot, and a wall player whose end calls videoAtWallEnded.
        TechMuseumManager m = Add<TechMuseumManager>(p.root, "Museum");
        m.tech = Child(m.gameObject, "Guide", typeof(Animator));
        m.techPositions = spots.Select((x, k) => Child(m.gameObject, "Spot" + k)).ToArray();
        for (int k = 0; k < spots.Length; k++) m.techPositions[k].transform.localPosition = new Vector3(spots[k], 0f, 0f);
        m.musuemPaintings = spots.Select((x, k) => Off(Child(m.gameObject, "Painting" + k))).ToArray();
        m.paintingPlayer = Child(m.gameObject, "Wall", typeof(UniversalMediaPlayer)).GetComponent<UniversalMediaPlayer>();
        m.paintingPlayer.AddEndReachedEvent(m.videoAtWallEnded);
        return m;
    }

    [Fact]
    public void Lesson23_GuideWalksToPaintings_VideosPauseAndResumeWithThePage()
    {
        Page p = Build("Lesson23");
        // Spots sit at x = 0, 1, 1.3 and 3.3; the guide starts at 0, so reaching spot 1 is a walk
        // of distance 1.
        TechMuseumManager m = Museum(p, 0f, 1f, 1.3f, 3.3f);
        Button spot1 = Btn(p.section.mainMenu, "ToSpot1", () => m.EnableCurrentPainting(1));
        PaintingVideoManager projector = p.spawns[1].AddComponent<PaintingVideoManager>();
        projector.projectorPlayer = Child(p.root, "Player", typeof(UniversalMediaPlayer));
        projector.projectorAnimator = Child(p.root, "Lens", typeof(Animator));
        projector.replayVideo = p.section.replayVideoBtn;
        projector.animatedTech = p.tech;
        UniversalMediaPlayer projected = projector.projectorPlayer.GetComponent<UniversalMediaPlayer>();
        Open(p);

        // The click sets walk; at 2.6 s no wall video plays, and by 3.6 s the guide stands at x =
        // 1, painting 1 shows and the wall plays P0.MP4.
        Click(spot1);
        Assert.True(Triggered(m.tech, "walk"));
        EngineHost.RunSeconds(2.6f);
        Assert.False(m.paintingPlayer.IsPlaying);
        EngineHost.RunSeconds(1f);
        Assert.Equal(new Vector3(1f, 0f, 0f), m.tech.transform.localPosition);
        Assert.True(m.musuemPaintings[1].activeSelf);
        Assert.Equal(dataPath + "/Lesson23/P0.MP4", m.paintingPlayer.Path);
        Assert.True(m.paintingPlayer.IsPlaying);

        // While the wall video plays, lost pauses it and found resumes it; once it has ended, a
        // later found does not start it again.
        Track(p.track, false);
        Assert.False(m.paintingPlayer.IsPlaying);
        Track(p.track, true);
        Assert.True(m.paintingPlayer.IsPlaying);
        m.paintingPlayer.RaiseEndReached();
        Track(p.track, false);
        Track(p.track, true);
        Assert.False(m.paintingPlayer.IsPlaying);

        // Spawn 1's PaintingVideoManager plays P_1.mp4 1.1 s after the click, pauses on lost, and
        // resumes 1.1 s after found.
        EngineHost.RunSeconds(2f);
        Click(p.spawnBtns[1]);
        EngineHost.RunSeconds(1.1f);
        Assert.EndsWith("/Lesson23/P_1.mp4", projected.Path);
        Assert.True(projected.IsPlaying);
        Track(p.track, false);
        Assert.False(projected.IsPlaying);
        Track(p.track, true);
        EngineHost.RunSeconds(1.1f);
        Assert.True(projected.IsPlaying);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Each row gives spot 1's x and the walk time the test expects. With x = 1 and walk 3.5,
    /// painting 1 is still hidden at 2.65 s, the video plays at 2.75 s while the guide is not yet
    /// at x = 1, and 0.8 s later the guide stands there to four decimals.
    /// </summary>
    [Theory]
    [InlineData(0.3f, 1.5f)]
    [InlineData(1f, 3.5f)]
    [InlineData(2f, 2.5f)]
    public void Lesson23_WalkTimeFollowsDistance_AndSpotZeroHasNoVideo(float spot, float walk)
    {
        Page p = Build("Lesson23");
        TechMuseumManager m = Museum(p, 0f, spot);
        Open(p);

        m.EnableCurrentPainting(1);
        EngineHost.RunSeconds(walk - 0.85f);
        Assert.False(m.musuemPaintings[1].activeSelf);
        EngineHost.RunSeconds(0.1f);
        Assert.True(m.paintingPlayer.IsPlaying);
        Assert.NotEqual(spot, m.tech.transform.localPosition.x);
        EngineHost.RunSeconds(0.8f);
        Assert.Equal(spot, m.tech.transform.localPosition.x, 4);

        // Going to spot 0 stops the video and hides painting 1 at once, and no video starts even
        // after a whole walk time.
        m.EnableCurrentPainting(0);
        Assert.False(m.paintingPlayer.IsPlaying);
        Assert.False(m.musuemPaintings[1].activeSelf);
        EngineHost.RunSeconds(walk);
        Assert.False(m.paintingPlayer.IsPlaying);
    }

    [Fact]
    public void Lesson25_PlanesBoardShowsTheChosenPlaneAfterTheLastOneLeaves()
    {
        Page p = Build("Lesson25", rest: true);
        TechPlanesManager planes = Add<TechPlanesManager>(p.root, "Planes");
        planes.planesContainer = Off(Child(planes.gameObject, "Board"));
        planes.planesContainerGo = Off(Child(planes.gameObject, "Pivot"));
        planes.techPlanes = Enumerable.Range(0, 3).Select(i => Off(Child(planes.planesContainer, "Plane" + i))).ToArray();
        planes.techPlanesGo = Enumerable.Range(0, 3).Select(i => Off(Child(planes.planesContainerGo, "PlaneGo" + i))).ToArray();
        Open(p);

        // After the intro the board shows plane 0; choosing section 2 hides the board and shows
        // plane 0 on the pivot, and 1.1 s later the board returns with plane 2.
        Assert.True(planes.planesContainer.activeSelf);
        Assert.True(planes.techPlanes[0].activeSelf);
        Click(p.spawnBtns[2]);
        Assert.False(planes.planesContainer.activeSelf);
        Assert.True(planes.planesContainerGo.activeSelf);
        Assert.True(planes.techPlanesGo[0].activeSelf);
        EngineHost.RunSeconds(1.1f);
        Assert.True(planes.planesContainer.activeSelf);
        Assert.True(planes.techPlanes[2].activeSelf);

        // Lost hides the board; found brings it back still showing plane 2.
        Track(p.track, false);
        Assert.False(planes.planesContainer.activeSelf);
        Track(p.track, true);
        Assert.True(planes.planesContainer.activeSelf);
        Assert.True(planes.techPlanes[2].activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// introDone is written before the root wakes; the TV player's end calls OnVideoEnd, and the TV
    /// shares the section manager's replay button.
    /// </summary>
    static MemoryManager Memory(Page p, out MemoryVideoManager tv, bool introDone = true)
    {
        MemoryManager m = Add<MemoryManager>(p.root, "Memory");
        m.AnimationIntroTechCompleted = introDone;
        m.techContainer = p.tech;
        m.techAnimator = Child(m.gameObject, "Tech", typeof(Animator)).GetComponent<Animator>();
        m.helmetAnimator = Child(m.gameObject, "Helmet", typeof(Animator)).GetComponent<Animator>();
        m.remoteAnimator = Child(m.gameObject, "Remote", typeof(Animator)).GetComponent<Animator>();
        m.pipeAnimator = Child(m.gameObject, "Pipe", typeof(Animator)).GetComponent<Animator>();
        tv = Add<MemoryVideoManager>(p.root, "TV");
        tv.videoTVPlayer = tv.gameObject.AddComponent<UniversalMediaPlayer>();
        tv.videoTVPlayer.AddEndReachedEvent(tv.OnVideoEnd);
        tv.replayVideo = p.section.replayVideoBtn;
        return m;
    }

    [Fact]
    public void Lesson34_TvPlaysTheSectionVideo_PausedOnLostResumedOnFound()
    {
        Page p = Build("Lesson34");
        MemoryManager m = Memory(p, out MemoryVideoManager tv);
        Button replay = p.section.replayVideoBtn.GetComponent<Button>();
        Open(p);

        // After Open with the tech intro done, the tech's pushTheButton flag is set, the TV plays
        // NS_0.mp4, and replay is sized 86.04 by 93.01.
        Assert.True(m.techAnimator.GetBool("pushTheButton"));
        Assert.Equal(dataPath + "/Lesson34/NS_0.mp4", tv.videoTVPlayer.Path);
        Assert.True(tv.videoTVPlayer.IsPlaying);
        Assert.Equal(new Vector2(86.04f, 93.01f), p.section.replayVideoBtn.GetComponent<RectTransform>().sizeDelta);

        // Lost pauses the TV; found resumes it and puts the pipe in its idle state.
        Track(p.track, false);
        Assert.False(tv.videoTVPlayer.IsPlaying);
        Track(p.track, true);
        Assert.True(tv.videoTVPlayer.IsPlaying);
        Assert.True(m.pipeAnimator.GetCurrentAnimatorStateInfo(0).IsName("Pipe_Idle"));

        // The TV video's end enables replay after a frame; choosing section 2 loads NS_2.mp4
        // within 0.3 s and disables replay again.
        tv.videoTVPlayer.RaiseEndReached();
        EngineHost.Step();
        Assert.True(replay.interactable);
        Click(p.spawnBtns[2]);
        EngineHost.RunSeconds(0.3f);
        Assert.Equal(dataPath + "/Lesson34/NS_2.mp4", tv.videoTVPlayer.Path);
        Assert.False(replay.interactable);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void Lesson34_BeforeTheTechIntroEnds_TvWaitsAndTrackingResumesNothing()
    {
        Page p = Build("Lesson34");
        MemoryManager m = Memory(p, out MemoryVideoManager tv, introDone: false);
        Open(p);
        // With the tech intro unfinished, the TV stays silent, replay is off, and a found leaves
        // the pipe out of idle.
        Assert.False(tv.videoTVPlayer.IsPlaying);
        Assert.False(p.section.replayVideoBtn.GetComponent<Button>().interactable);
        Track(p.track, true);
        Assert.False(m.pipeAnimator.GetCurrentAnimatorStateInfo(0).IsName("Pipe_Idle"));

        // Finishing the tech intro starts NS_0.mp4 on the TV within 0.3 s.
        m.AnimationIntroCompleted();
        EngineHost.RunSeconds(0.3f);
        Assert.Equal(dataPath + "/Lesson34/NS_0.mp4", tv.videoTVPlayer.Path);
        Assert.True(tv.videoTVPlayer.IsPlaying);
    }

    [Fact]
    public void CoverPage_AudioStartsOnceResumesOnFound_AnimatorsFollowTracking()
    {
        GameObject root = SceneRoot("Cover");
        OnTrackFoundManagerCover cover = Add<OnTrackFoundManagerCover>(root, "Cover");
        cover.coverAudio = cover.gameObject.AddComponent<AudioSource>();
        cover.coverAudio.clip = AudioClip.Create("cover", 44100 * 20, 1, 44100, false);
        // Both animators start disabled after waking; the test expects them enabled only while the
        // cover is tracked.
        cover.coverAnimators = new[] { Child(root, "A", typeof(Animator)), Child(root, "B", typeof(Animator)) }.Select(a => a.GetComponent<Animator>()).ToArray();
        StartAudioTechSoundManually manual = Add<StartAudioTechSoundManually>(root, "Sound");
        Button again = Btn(root, "Again", manual.StartAudioManually);
        root.SetActive(true);
        EngineHost.Step();
        Assert.All(cover.coverAnimators, a => Assert.False(a.enabled));

        // Found starts the clip and enables the animators; after 2 s, lost pauses the clip and
        // disables them, and the Again button does nothing while the cover is lost.
        Track(cover, true);
        Assert.True(cover.coverAudio.isPlaying);
        Assert.All(cover.coverAnimators, a => Assert.True(a.enabled));
        EngineHost.RunSeconds(2f);
        Track(cover, false);
        Assert.False(cover.coverAudio.isPlaying);
        Assert.All(cover.coverAnimators, a => Assert.False(a.enabled));
        Click(again);
        Assert.False(cover.coverAudio.isPlaying);

        // After 1 s away, found resumes near 2 s (time 1.9 to 2.1), so time off the page is not
        // counted; Again then restarts the clip from 0.
        EngineHost.RunSeconds(1f);
        Track(cover, true);
        Assert.True(cover.coverAudio.isPlaying);
        Assert.InRange(cover.coverAudio.time, 1.9f, 2.1f);
        Click(again);
        Assert.True(cover.coverAudio.isPlaying);
        Assert.InRange(cover.coverAudio.time, 0f, 0.1f);
    }
}
