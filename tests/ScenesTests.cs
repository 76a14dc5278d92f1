/*
 * Drives the 3D scene components inside the engine host. Each test builds a hierarchy under
 * SceneRoot, fills Inspector fields directly or by reflection, and activates the root. It then
 * advances frames or seconds through EngineHost and asserts on materials, animator states,
 * parents, texts and transforms. The helpers give shared setups: a dataset XML written under
 * dataPath for the image-target loader, a camera facing a collider for the virus games, and
 * timeline mixers whose inputs are clips at chosen weights and times. That last setup lets one
 * mixer behaviour's ProcessFrame be called by hand without playing the graph. Several tests end by
 * requiring EngineHost.Errors to be empty.
 */
using System;
using System.IO;
using System.Linq;
using Jacovone;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.Timeline;
using UnityEngine.UI;
using UnityEngine.XR;
using UMP;
using Xunit;

/// <summary>
/// The 3D scenes: world reveals and the Egypt route, image targets from storage, the 360 tours,
/// the virus mini-games and the timeline tracks.
/// </summary>
public class ScenesTests : EngineTest
{
    /// <summary>
    /// Tests compare material names. Once a renderer's materials array is read or assigned, Unity
    /// hands out per-renderer copies whose names end in " (Instance)". That is why restored
    /// materials are asserted as, for example, "Stone (Instance)", while the hologram is asserted
    /// as plain "Holo".
    /// </summary>
    static Material Mat(string name) => new Material(Shader.Find(name));

    /// <summary>
    /// Looks only at layer 0 of the animator, so a state on any other layer never matches.
    /// </summary>
    static bool State(Animator a, string state) => a.GetCurrentAnimatorStateInfo(0).IsName(state);

    /// <summary>
    /// Compares by Euclidean distance under 0.001, so tiny float drift passes; on failure the
    /// message shows both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);

    // An Inspector field of a manager known by type.
    static void Set(Component c, string field, object value) => c.GetType().GetField(field)?.SetValue(c, value);

    // The dataset Vuforia's target manager exports, saved where the loader reads it.
    void WriteDataSet(params string[] targets)
    {
        // The folder is created first because File.WriteAllText does not create directories.
        // Creating it again when it exists does nothing, so the method can be called more than
        // once.
        Directory.CreateDirectory(Path.Combine(dataPath, "Vuforia"));
        // Writes one ImageTarget element per name, each of size "1 1", in the order given. The
        // loader test expects WriteDataSet("page1", "page2") to become targets numbered 1 and 2 in
        // that order. With no names the Tracking element is left empty.
        File.WriteAllText(Path.Combine(dataPath, "Vuforia", "TechAr_1.xml"), "<QCARConfig><Tracking>"
            + string.Concat(targets.Select(t => "<ImageTarget name=\"" + t + "\" size=\"1 1\"/>")) + "</Tracking></QCARConfig>");
    }

    // A main camera at the origin looking along +z, and a virus 5 units ahead.
    static (GameObject camera, GameObject virus) VirusView(GameObject root)
    {
        GameObject camera = Child(root, "Camera", typeof(Camera));
        // The MainCamera tag is what Camera.main looks up, so code that asks for the main camera
        // finds this one.
        camera.tag = "MainCamera";
        // The box collider gives a ray from a click or touch something to hit.
        GameObject virus = Child(root, "myVirus", typeof(BoxCollider));
        // Five units along the camera's forward axis, in line with its view.
        virus.transform.position = new Vector3(0f, 0f, 5f);
        return (camera, virus);
    }

    // The timeline's work for one track: its mixer with one input a clip, each at a weight and a time.
    static Playable Track(PlayableGraph graph, TrackAsset track, params (PlayableAsset clip, float weight, double time, double duration)[] clips)
    {
        // The mixer gets one input slot per clip; null is passed as the owner, since no GameObject
        // drives these graphs.
        Playable mixer = track.CreateTrackMixer(graph, null, clips.Length);
        for (int i = 0; i < clips.Length; i++)
        {
            // Each clip's playable gets its own local time and duration. The tween tests rely on
            // this: time 1 of duration 2 is the clip's halfway point.
            Playable p = clips[i].clip.CreatePlayable(graph, null);
            p.SetTime(clips[i].time);
            p.SetDuration(clips[i].duration);
            // Input i is the i-th tuple, so later SetInputWeight(0, …) and GetInput(0) address the
            // first clip given.
            mixer.ConnectInput(i, p, 0, clips[i].weight);
        }
        // Returned without the graph ever being played; frames happen only through Evaluate.
        return mixer;
    }

    // One frame of the timeline for the track bound to the object.
    static void Evaluate<T>(Playable mixer, object binding) where T : class, IPlayableBehaviour, new()
    {
        ((ScriptPlayable<T>)mixer).GetBehaviour().ProcessFrame(mixer, new FrameData(), binding);
    }

    /// <summary>
    /// The Egypt reveal and route, timed first from activation and then from the house waypoint.
    /// The RunSeconds calls add up, so the checks fall at 1.4, 2.4, 3.4 and 5.4 seconds after
    /// ReachedHouse.
    /// </summary>
    [Fact]
    public void EgyptRevealThenRouteTour()
    {
        GameObject root = SceneRoot("Egypt");
        NavManager nav = Add<NavManager>(root, "NavManager");
        // Each pair is two animators named n + "1" and n + "2"; index 0 is the first.
        Animator[] Pair(string n) => new[] { Add<Animator>(root, n + "1"), Add<Animator>(root, n + "2") };
        nav.flagAnimator = Pair("Flag");
        nav.doorAnimator = Pair("Door");
        nav.scrollAnimator = Pair("Scroll");
        nav.techCharacter = Child(root, "Tech", typeof(Animator));
        nav.techScroll = Child(root, "TechScroll");
        nav.techHair = Add<Animator>(root, "Hair");
        nav.pathMagic = Child(root, "Route", typeof(PathMagic));
        GameObject world = Child(root, "World", typeof(Animator), typeof(EgyptWorldManager));
        MeshRenderer house = Add<MeshRenderer>(world, "House");
        house.materials = new[] { Mat("Stone"), Mat("Roof") };
        var egypt = world.GetComponent<EgyptWorldManager>();
        egypt.myHolloGraphMaterial = Mat("Holo");
        egypt.techContainer = Child(root, "TechContainer");
        // Starts hidden so the test can see the reveal turn it on.
        egypt.techContainer.SetActive(false);
        PathMagic route = nav.pathMagic.GetComponent<PathMagic>();

        root.SetActive(true);
        // Right on activation, the house shows the hologram in place of its own materials.
        Assert.Equal("Holo", house.sharedMaterial.name);
        EngineHost.RunSeconds(2.8f);
        // After 2.8 seconds both of the house's own materials are back, in their original slot
        // order.
        Assert.Equal(new[] { "Stone (Instance)", "Roof (Instance)" }, house.materials.Select(m => m.name));
        Assert.True(egypt.techContainer.activeSelf);
        Assert.True(route.IsPlaying);
        // At the start of the route, the second flag and the first door rest in their idle states.
        Assert.True(State(nav.flagAnimator[1], "Flag_hided") && State(nav.doorAnimator[0], "DoorClosed"));

        // The route's waypoint event at the first house.
        nav.ReachedHouse();
        // The waypoint stops the route at once, before any time passes.
        Assert.False(route.IsPlaying);
        EngineHost.RunSeconds(1.4f);
        // 1.4 seconds on, the first scroll may open while the tech scroll is still hidden.
        Assert.True(nav.scrollAnimator[0].GetBool("canOpen"));
        Assert.False(nav.techScroll.activeSelf);
        EngineHost.RunSeconds(1f);
        // At 2.4 seconds the first door may open.
        Assert.True(nav.doorAnimator[0].GetBool("canOpen"));
        EngineHost.RunSeconds(1f);
        // At 3.4 seconds the route moves again.
        Assert.True(route.IsPlaying);
        EngineHost.RunSeconds(2f);
        // At 5.4 seconds only the first flag opens, and the tech scroll appears.
        Assert.True(nav.flagAnimator[0].GetBool("canOpen"));
        Assert.False(nav.flagAnimator[1].GetBool("canOpen"));
        Assert.True(nav.techScroll.activeSelf);
    }

    /// <summary>
    /// Runs once per world manager type. Fields are set by name through Set, whose null-conditional
    /// call skips any field a type lacks, so the smoke animator lands only on types that declare
    /// Tech_China or Tech_Cloth.
    /// </summary>
    [Theory]
    [InlineData(typeof(GreeceWorldManager))]
    [InlineData(typeof(InternetWorldManager))]
    [InlineData(typeof(PhoneWorldManager))]
    [InlineData(typeof(TelegraphWorldManager))]
    [InlineData(typeof(WorldManager))]
    public void WorldRevealRestoresEachRendererThenOnlyReplays(Type manager)
    {
        GameObject root = SceneRoot();
        GameObject world = Child(root, "World", typeof(Animator), manager);
        Component m = world.GetComponent(manager);
        Set(m, "myHolloGraphMaterial", Mat("Holo"));
        GameObject tech = Child(root, "TechContainer");
        tech.SetActive(false);
        Set(m, "techContainer", tech);
        // One animator serves both smoke fields, so the "Smoke" bool is set on it whichever field
        // a manager uses.
        Animator smoke = Add<Animator>(root, "TechChina");
        Set(m, "Tech_China", smoke);
        Set(m, "Tech_Cloth", smoke);
        // A has two materials and B one, so restoring is checked for several slots and for a
        // single material.
        MeshRenderer a = Add<MeshRenderer>(world, "A"), b = Add<MeshRenderer>(world, "B");
        a.materials = new[] { Mat("Stone"), Mat("Glass") };
        b.sharedMaterial = Mat("Gold");

        root.SetActive(true);
        // The hologram replaces B's material at once on activation.
        Assert.Equal("Holo", b.sharedMaterial.name);
        // Three seconds later every renderer has its own materials back and the tech container is
        // on.
        EngineHost.RunSeconds(3f);
        Assert.Equal(new[] { "Stone (Instance)", "Glass (Instance)" }, a.materials.Select(m => m.name));
        Assert.Equal("Gold (Instance)", b.sharedMaterial.name);
        Assert.True(tech.activeSelf);
        // Of the five types, the test expects only WorldManager to set the "Smoke" bool.
        Assert.Equal(manager == typeof(WorldManager), smoke.GetBool("Smoke"));

        // A second activation only replays: the animator sits in "State" and A keeps its own
        // material instead of the hologram, with no errors logged.
        world.SetActive(false);
        world.SetActive(true);
        EngineHost.RunSeconds(3f);
        Assert.True(State(world.GetComponent<Animator>(), "State"));
        Assert.Equal("Stone (Instance)", a.sharedMaterial.name);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// WorldManager_Space keeps the hologram until the reveal animation's ChangeToInit event, not
    /// for a set time.
    /// </summary>
    [Fact]
    public void SpaceRevealHoldsHologramUntilItsAnimationEvent()
    {
        GameObject root = SceneRoot();
        GameObject world = Child(root, "Space", typeof(Animator), typeof(WorldManager_Space));
        var space = world.GetComponent<WorldManager_Space>();
        space.myHolloGraphMaterial = Mat("Holo");
        space.techContainer = Child(root, "TechContainer");
        space.techContainer.SetActive(false);
        MeshRenderer rocket = Add<MeshRenderer>(world, "Rocket");
        rocket.materials = new[] { Mat("Metal"), Mat("Window") };

        // Shown, hidden and shown again before its reveal: the hologram is not saved as the rocket's own.
        root.SetActive(true);
        // Hiding and showing the world before the reveal event must not store the hologram as the
        // rocket's own material.
        world.SetActive(false);
        world.SetActive(true);
        // 1.2 seconds in, the tech container already shows.
        EngineHost.RunSeconds(1.2f);
        Assert.True(space.techContainer.activeSelf);
        EngineHost.RunSeconds(3f);
        // At 4.2 seconds the rocket still shows the hologram: time alone does not end the Space
        // reveal.
        Assert.Equal("Holo", rocket.sharedMaterial.name);

        // The reveal animation's event.
        world.SendMessage("ChangeToInit");
        // The SendMessage just above called ChangeToInit on every script of the world object; both
        // of the rocket's own materials are now back in order.
        Assert.Equal(new[] { "Metal (Instance)", "Window (Instance)" }, rocket.materials.Select(m => m.name));
        // A replay after the event goes straight to "State" and keeps the rocket's own material.
        world.SetActive(false);
        world.SetActive(true);
        Assert.True(State(world.GetComponent<Animator>(), "State"));
        Assert.Equal("Metal (Instance)", rocket.sharedMaterial.name);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Loads image targets from the dataset on disk. Each created target is named by its number and
    /// name and gets a tracking handler and a copy of the augmentation prefab.
    /// </summary>
    [Fact]
    public void ImageTargetsLoadedFromStorageGetHandlerAndAugmentation()
    {
        WriteDataSet("page1", "page2");
        // The prefab starts inactive with its renderer off. The test expects the clone to be
        // active at once but drawn only after tracking is found.
        GameObject dino = new GameObject("Dino", typeof(MeshRenderer));
        dino.GetComponent<MeshRenderer>().enabled = false;
        dino.SetActive(false);
        GameObject root = SceneRoot();
        var loader = Add<SDCardDataSetLoader>(root, "Loader");
        loader.augmentationObject = dino;
        loader.aplicationDataPath = Add<Text>(root, "Path");

        root.SetActive(true);
        // Two frames are enough for the loader to read the file and build the targets.
        EngineHost.Run(2);
        // The path text is persistentDataPath followed by the load result, here "/mloadedTrue".
        Assert.Equal(Application.persistentDataPath + "/mloadedTrue", loader.aplicationDataPath.text);
        GameObject target = GameObject.Find("2:DynamicImageTarget-page2");
        Assert.NotNull(GameObject.Find("1:DynamicImageTarget-page1"));
        Assert.NotNull(target.GetComponent<DefaultTrackableEventHandler>());
        Transform augmentation = target.transform.GetChild(0);
        // The augmentation is the target's first child, a clone of the prefab.
        Assert.Equal("Dino(Clone)", augmentation.name);
        Assert.True(augmentation.gameObject.activeSelf);
        // Scaled uniformly to 0.005 on each axis.
        Near(new Vector3(0.005f, 0.005f, 0.005f), augmentation.localScale);
        // The camera sees page 2: its augmentation shows.
        target.GetComponent<DefaultTrackableEventHandler>().RaiseTrackingFound();
        // The RaiseTrackingFound call just above switched the clone's renderer on.
        Assert.True(augmentation.GetComponent<MeshRenderer>().enabled);
        // Exactly two trackables exist, one per ImageTarget element.
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Vuforia.TrackableBehaviour>().Length);
    }

    /// <summary>
    /// Without the dataset the loader reports failure and keeps trying each frame; once the file
    /// appears, two more frames load it.
    /// </summary>
    [Fact]
    public void ImageTargetsRetriedEachFrameUntilTheDataSetIsStored()
    {
        GameObject root = SceneRoot();
        var loader = Add<SDCardDataSetLoader>(root, "Loader");
        loader.aplicationDataPath = Add<Text>(root, "Path");
        root.SetActive(true);
        EngineHost.Run(3);
        // After three frames with no file, the text ends in "/mloadedFalse".
        Assert.EndsWith("/mloadedFalse", loader.aplicationDataPath.text);

        WriteDataSet("cover");
        EngineHost.Run(2);
        Assert.EndsWith("/mloadedTrue", loader.aplicationDataPath.text);
        // The single target gets number 1.
        Assert.NotNull(GameObject.Find("1:DynamicImageTarget-cover"));
    }

    /// <summary>
    /// Menu to 360 player. Picking a unit and a tour updates the info text, and Travel loads the
    /// player scene with a progress readout. In that scene, the VR button loads the cardboard
    /// device and the main menu button goes back.
    /// </summary>
    [Fact]
    public void ToursMenuLoadsThePlayerSceneWithProgressThenVrAndBack()
    {
        var units = new[] { new MenuScriptObj(), new MenuScriptObj() };
        for (int u = 0; u < 2; u++)
        {
            // Chapter titles carry the unit index, so unit 1's third chapter is "Temples1" and the
            // chosen unit shows in the text.
            units[u].TitleChapter = new[] { "Nile", "Pyramids", "Temples" }.Select(c => c + u).ToArray();
            units[u].TitleTours = new[] { "Tour A", "Tour B", "Tour C" };
            // Three empty sprite slots, one per chapter.
            units[u].SpriteImgs = new Sprite[3];
        }
        GameObject manager = SceneRoot("MenuManager");
        var menu = manager.AddComponent<MainMenuManager>();
        GameObject canvas = SceneRoot("Canvas");
        menu.MyMenuInfos = units;
        menu.InfoUnit_ChapterTour = Add<Text>(canvas, "Info");
        menu.MyChapterImage = Add<Image>(canvas, "Chapter");
        menu.MyTourBtnsText = Enumerable.Range(0, 3).Select(i => Add<Button>(canvas, "Tour" + i)).ToArray();
        // Each tour button gets a Text child for its label.
        foreach (Button b in menu.MyTourBtnsText) Add<Text>(b.gameObject, "Label");
        menu.myLoadingSlider = Child(canvas, "Loading", typeof(Slider));
        menu.myLoadingSlider.SetActive(false);
        Text loading = Add<Text>(canvas, "LoadingText");
        menu.myLoadingText = loading.gameObject;
        Button unit1 = Add<Button>(canvas, "Unit1"), travel = Add<Button>(canvas, "Travel");
        // The unit button picks unit 1 and the third tour button picks chapter 2; these are the
        // indices behind "Tour C, Temples1".
        unit1.onClick.AddListener(() => menu.UpdateUnit(1));
        menu.MyTourBtnsText[2].onClick.AddListener(() => menu.UpdateChapter(2));
        travel.onClick.AddListener(menu.UpdateSceneTravel);
        // The player scene as the engine loads it.
        UniversalMediaPlayer player = null;
        GameObject vrButton = null, mainButton = null;
        // Runs on every scene load but builds the player objects only when VideoPlayer360 loads.
        Action<Scene, LoadSceneMode> load = (scene, mode) =>
        {
            if (scene.name != "VideoPlayer360") return;
            GameObject root = SceneRoot("Player");
            player = Add<UniversalMediaPlayer>(root, "UMP");
            // A relative path; the player is expected to get it under persistentDataPath.
            player.gameObject.AddComponent<GiveAPath>().myVideoPath = "tours/egypt.mp4";
            var vr = Add<VRToggle>(root, "VR");
            vrButton = Child(root, "VRButton", typeof(Button));
            vrButton.GetComponent<Button>().onClick.AddListener(vr.ChangeToVr);
            var ui = Add<UIManager>(root, "UI");
            mainButton = Child(root, "MainMenu", typeof(Button));
            mainButton.GetComponent<Button>().onClick.AddListener(ui.BackToMainMenu);
            root.SetActive(true);
        };
        SceneManager.sceneLoaded += load;
        canvas.SetActive(true);
        manager.SetActive(true);
        EngineHost.Step();
        // The first frame shows unit 0 and chapter 0: tour "Tour A" with chapter "Nile0".
        Assert.Equal("Tour A, Nile0", menu.InfoUnit_ChapterTour.text);

        EngineHost.Click(unit1.gameObject);
        EngineHost.Click(menu.MyTourBtnsText[2].gameObject);
        Assert.Equal("Tour C, Temples1", menu.InfoUnit_ChapterTour.text);
        // The chosen tour's button is disabled.
        Assert.False(menu.MyTourBtnsText[2].interactable);
        EngineHost.Click(travel.gameObject);
        EngineHost.Step();
        Assert.True(menu.myLoadingSlider.activeSelf);
        // One frame after Travel, the slider shows and the text reads "Loading... + 30%".
        Assert.Equal("Loading... + 30%", loading.text);
        // The readout has up to 20 frames to reach 100%, with the slider at 1.
        Assert.True(EngineHost.RunUntil(() => loading.text == "Loading... 100%", 20));
        Assert.Equal(1f, menu.myLoadingSlider.GetComponent<Slider>().value);
        // At 100% the player scene is loaded but not yet active; two more frames make it active.
        Assert.NotEqual("VideoPlayer360", SceneManager.GetActiveScene().name);
        EngineHost.Run(2);
        Assert.Equal("VideoPlayer360", SceneManager.GetActiveScene().name);
        // Unity's bool conversion is false for destroyed objects, so this checks that the menu
        // outlived the scene change.
        Assert.True(menu);
        // The player's path is persistentDataPath, a slash, and GiveAPath's "tours/egypt.mp4".
        Assert.Equal(Application.persistentDataPath + "/tours/egypt.mp4", player.Path);

        EngineHost.Click(vrButton);
        EngineHost.Run(2);
        // Two frames after the VR click, the "cardboard" device is loaded and XR is enabled.
        Assert.Equal("cardboard", XRSettings.loadedDeviceName);
        Assert.True(XRSettings.enabled);
        EngineHost.Click(mainButton);
        EngineHost.Step();
        // One frame after the main menu click, the "main" scene is active.
        Assert.Equal("main", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// While hidden, the panel follows the head object. A mouse press pins it under the controller,
    /// and ResetPos hands it back to the head.
    /// </summary>
    [Fact]
    public void VideoPanelFollowsTheViewWhileHiddenAndAClickPinsIt()
    {
        GameObject root = SceneRoot();
        var controller = Add<MobileVideoPanelController>(root, "Controller");
        controller.videoParent = Child(root, "Head");
        // The head sits at (1, 0, 2), turned 90 degrees about y.
        controller.videoParent.transform.localPosition = new Vector3(1f, 0f, 2f);
        controller.videoParent.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        controller.videoPlayerPanel = Child(controller.videoParent, "Panel");
        controller.videoPlayerPanel.SetActive(false);
        root.SetActive(true);
        EngineHost.Run(2);
        // After two frames the hidden panel sits at local (2, 5, 2) with the head's 90-degree yaw.
        Near(new Vector3(2f, 5f, 2f), controller.videoPlayerPanel.transform.localPosition);
        Assert.Equal(90f, controller.videoPlayerPanel.transform.eulerAngles.y, 2);

        Input.PressMouseButton(0);
        EngineHost.Step();
        // One frame after the press, the panel's parent is the controller itself.
        Assert.Same(controller.transform, controller.videoPlayerPanel.transform.parent);
        controller.ResetPos();
        Assert.Same(controller.videoParent.transform, controller.videoPlayerPanel.transform.parent);
        // ResetPos puts the panel back under the head, 8 units along local z.
        Near(new Vector3(0f, 0f, 8f), controller.videoPlayerPanel.transform.localPosition);
    }

    /// <summary>
    /// A click on the virus plays a sound and sends a copy from the camera holder and a bullet to
    /// the virus. The fire button shoots from the camera's muzzle.
    /// </summary>
    [Fact]
    public void VirusClickedPlaysSoundSendsCopyAndBullet()
    {
        GameObject root = SceneRoot();
        (GameObject camera, GameObject virus) = VirusView(root);
        GameObject copyPrefab = new GameObject("VirusSample"), bulletPrefab = new GameObject("Bullet");
        var game = Add<coronaImageInstantiate>(root, "Game");
        // 44100 samples at 44100 Hz: a one-second mono clip named "pop".
        game.aClips = new[] { AudioClip.Create("pop", 44100, 1, 44100, false) };
        game.myAudioSource = game.gameObject.AddComponent<AudioSource>();
        game.cube_pf = copyPrefab;
        game.cameraPos = Child(camera, "Holder");
        // The holder, a child of the camera, sits 1 below and 1 ahead of it.
        game.cameraPos.transform.localPosition = new Vector3(0f, -1f, 1f);
        var shooter = Add<PointAndShootDoTween>(root, "Shooter");
        shooter.bulletStart = Child(root, "Gun");
        // The gun is 1 unit below the origin.
        shooter.bulletStart.transform.position = new Vector3(0f, -1f, 0f);
        shooter.bulletPrefab = bulletPrefab;
        var ui = Add<PointAndShootUI>(root, "ShootUI");
        ui.bulletStart = Child(camera, "Muzzle");
        // The muzzle is 0.5 along the camera's +z, which is where the fired bullet appears.
        ui.bulletStart.transform.localPosition = new Vector3(0f, 0f, 0.5f);
        ui.bulletPrefab = bulletPrefab;
        Button fire = Add<Button>(root, "Fire");
        fire.onClick.AddListener(ui.ShootEmUp);
        root.SetActive(true);
        EngineHost.Step();

        Input.PressMouseButton(0);
        EngineHost.Step();
        // One frame after the press, the sound plays with the "pop" clip.
        Assert.True(game.myAudioSource.isPlaying);
        Assert.Equal("pop", game.myAudioSource.clip.name);
        // The copy is created as the holder's first child.
        Transform copy = game.cameraPos.transform.GetChild(0);
        Assert.Equal("VirusSample(Clone)", copy.name);
        // The bullet is created as a child of the virus.
        GameObject bullet = virus.transform.GetChild(0).gameObject;
        Assert.Equal("Bullet(Clone)", bullet.name);
        EngineHost.RunSeconds(0.45f);
        // Within 0.45 seconds the bullet has come within 0.1 of the virus.
        Assert.True(Vector3.Distance(virus.transform.position, bullet.transform.position) < 0.1f);
        EngineHost.RunSeconds(0.15f);
        Near(virus.transform.position, copy.position);
        // At 0.6 seconds the copy sits on the virus and the bullet is destroyed, which Unity's
        // bool conversion reports as false.
        Assert.False(bullet);

        EngineHost.Click(fire.gameObject);
        // The shot is the camera's only child named "Bullet(Clone)"; Single fails if there are
        // none or more than one.
        Transform shot = camera.transform.Cast<Transform>().Single(t => t.name == "Bullet(Clone)");
        // At world (0, 0, 0.5), the muzzle's position.
        Near(new Vector3(0f, 0f, 0.5f), shot.position);
    }

    /// <summary>
    /// The same collider, renamed "Wall", is ignored by the click game. Touches drive the label and
    /// background by phase, and only a began touch spawns a cube.
    /// </summary>
    [Fact]
    public void VirusGamesReactOnlyToTheVirusAndTouchesByPhase()
    {
        GameObject root = SceneRoot();
        (GameObject camera, GameObject virus) = VirusView(root);
        // Renamed so the hit object is no longer the virus.
        virus.name = "Wall";
        var game = Add<coronaImageInstantiate>(root, "Game");
        game.myAudioSource = game.gameObject.AddComponent<AudioSource>();
        Add<SelectObj>(root, "Select");
        Text label = Add<Text>(root, "LabelName");
        GameObject background = Child(root, "Image");
        var spawner = Add<CoronaRayCast>(root, "Spawner");
        spawner.cube_pf = new GameObject("Cube", typeof(MeshRenderer));
        spawner.cube_pf.GetComponent<MeshRenderer>().sharedMaterial = Mat("Plain");
        spawner.cameraPos = camera;
        // The camera moves to z = -1; the spawned cube is placed relative to this.
        camera.transform.position = new Vector3(0f, 0f, -1f);
        root.SetActive(true);
        EngineHost.Step();
        // After the first frame the background is hidden.
        Assert.False(background.activeSelf);

        Input.PressMouseButton(0);
        EngineHost.Step();
        // A mouse press on the wall plays no sound.
        Assert.False(game.myAudioSource.isPlaying);

        Input.SetTouches(new Touch { phase = TouchPhase.Stationary });
        EngineHost.Step();
        // A stationary touch shows the hit object's name and the background.
        Assert.Equal("Wall", label.text);
        Assert.True(background.activeSelf);
        // Turned away so later touches no longer aim at the wall.
        camera.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(5f, 0f) });
        EngineHost.Step();
        // A moved touch with a delta of 5 keeps the label.
        Assert.Equal("Wall", label.text);
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0.5f, 0f) });
        EngineHost.Step();
        // A delta of 0.5 clears the label and hides the background, and moved touches spawn no
        // cube.
        Assert.Equal("", label.text);
        Assert.False(background.activeSelf);
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "Cube(Clone)");

        Input.SetTouches(new Touch { phase = TouchPhase.Began });
        EngineHost.Step();
        // A began touch spawns exactly one cube.
        Transform cube = UnityEngine.Object.FindObjectsOfType<Transform>().Single(t => t.name == "Cube(Clone)");
        // At (0, 1, -1), one unit above the camera.
        Near(new Vector3(0f, 1f, -1f), cube.position);
        // The clone keeps the prefab's material, as an instance copy.
        Assert.Equal("Plain (Instance)", cube.GetComponent<MeshRenderer>().sharedMaterial.name);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Calls each of the three mixer behaviours for one frame and checks the effect on time scale,
    /// a caption and a transform.
    /// </summary>
    [Fact]
    public void TimelineTracksDriveTimeTextAndTransform()
    {
        GameObject root = SceneRoot();
        var director = Add<PlayableDirector>(root, "Timeline");
        Text caption = Add<Text>(root, "Caption");
        caption.text = "Intro";
        Transform ship = Child(root, "Ship").transform;
        // Exposed references resolve through the director, which is set as the graph's resolver
        // below; "from" is at the origin and "to" at x = 10.
        director.SetReferenceValue("from", Child(root, "From").transform);
        Transform to = Child(root, "To").transform;
        to.position = new Vector3(10f, 0f, 0f);
        director.SetReferenceValue("to", to);
        root.SetActive(true);
        PlayableGraph graph = PlayableGraph.Create();
        graph.SetResolver(director);

        var slow = new TimeDilationClip();
        // 0.2 at weight 0.5 gives 0.2 × 0.5 + 1 × 0.5 = 0.6, the time scale asserted below.
        slow.template.timeScale = 0.2f;
        var words = new TextSwitcherClip();
        words.template.text = "Chapter 1";
        words.template.color = new Color(1f, 0f, 0f);
        var move = new TransformTweenClip();
        move.startLocation.exposedName = "from";
        move.endLocation.exposedName = "to";
        Playable time = Track(graph, new TimeDilationTrack(), (slow, 0.5f, 0, 1));
        Playable text = Track(graph, new TextSwitcherTrack(), (words, 1f, 0, 1));
        // Local time 1 of 2 is halfway, so the ship goes to (5, 0, 0), half of the way to x = 10.
        Playable tween = Track(graph, new TransformTweenTrack(), (move, 1f, 1, 2));
        // The time-dilation track has no binding, so null is passed.
        Evaluate<TimeDilationMixerBehaviour>(time, null);
        Evaluate<TextSwitcherMixerBehaviour>(text, caption);
        Evaluate<TransformTweenMixerBehaviour>(tween, ship);

        Assert.Equal(0.6f, Time.timeScale, 4);
        EngineHost.Step(0.1f);
        // A 0.1-second step at scale 0.6 gives a deltaTime of 0.06.
        Assert.Equal(0.06f, Time.deltaTime, 4);
        Assert.Equal("Chapter 1", caption.text);
        Assert.True(caption.color == new Color(1f, 0f, 0f));
        Near(new Vector3(5f, 0f, 0f), ship.position);
        graph.Destroy();
        // Destroying the graph puts the time scale back to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// When weights are below full, what the binding had before the first frame shows through.
    /// </summary>
    [Fact]
    public void TimelineClipsBlendWithWhatTheBindingHadAtFirst()
    {
        GameObject root = SceneRoot();
        Text caption = Add<Text>(root, "Caption");
        caption.text = "Intro";
        Transform ship = Child(root, "Ship").transform;
        ship.position = new Vector3(2f, 0f, 0f);
        Transform to = Child(root, "To").transform;
        to.position = new Vector3(10f, 0f, 0f);
        root.SetActive(true);
        PlayableGraph graph = PlayableGraph.Create();
        Color red = new Color(1f, 0f, 0f), blue = new Color(0f, 0f, 1f);
        var a = new TextSwitcherClip();
        a.template.text = "A";
        a.template.color = red;
        var b = new TextSwitcherClip();
        b.template.text = "B";
        b.template.color = blue;
        var move = new TransformTweenClip();
        move.startLocation.defaultValue = root.transform;
        move.endLocation.defaultValue = to;
        // Two text clips at 0.4 and 0.6, with weights summing to 1.
        Playable text = Track(graph, new TextSwitcherTrack(), (a, 0.4f, 0, 1), (b, 0.6f, 0, 1));
        Playable tween = Track(graph, new TransformTweenTrack(), (move, 0f, 0, 2));

        Evaluate<TextSwitcherMixerBehaviour>(text, caption);
        // The text comes from the heavier clip, B, and the color is the weighted sum of both.
        Assert.Equal("B", caption.text);
        Assert.True(caption.color == red * 0.4f + blue * 0.6f);
        text.SetInputWeight(0, 0.3f);
        text.SetInputWeight(1, 0f);
        // The weights are now 0.3 and 0, leaving 0.7 unassigned.
        Evaluate<TextSwitcherMixerBehaviour>(text, caption);
        // With A at 0.3 and 0.7 left over, the caption's own "Intro" shows again, and white makes
        // up the leftover 0.7 of the color.
        Assert.Equal("Intro", caption.text);
        Assert.True(caption.color == red * 0.3f + Color.white * 0.7f);

        Evaluate<TransformTweenMixerBehaviour>(tween, ship);
        // At weight 0 the ship stays at its start, (2, 0, 0).
        Near(new Vector3(2f, 0f, 0f), ship.position);
        tween.SetInputWeight(0, 0.5f);
        tween.GetInput(0).SetTime(1);
        Evaluate<TransformTweenMixerBehaviour>(tween, ship);
        // At weight 0.5 and time 1 of 2: 0.5 × 2 + 0.5 × 5 = 3.5, where 5 is halfway from x = 0 to
        // x = 10.
        Near(new Vector3(3.5f, 0f, 0f), ship.position);
    }
}
