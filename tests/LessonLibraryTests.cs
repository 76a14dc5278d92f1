/*
 * Checks the library flows end to end: a loopback HTTP server hands out zip packs, the boot and
 * menu scenes are built with BootScene and small helpers, and tests click buttons and answer
 * popups through EngineHost. Popups are looked up by object name, so a null lookup means the popup
 * is closed. Downloads run in real time on other threads, so Until steps frames with short sleeps
 * until a condition holds or 20 s pass. Results are checked on disk under content, in Storage
 * records, in SaveLoadManager's lists and in the loaded scenes. Tests that use Refused never start
 * a server, and Dispose stops any that was started.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using lib;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The lesson library: the boot, lesson buttons, groups, download all, delete all and scanned pages.
/// Packs are zips served on loopback by an in-process listener.
/// </summary>
public class LessonLibraryTests : EngineTest
{
    /// <summary>The content server: a static file server on a free loopback port, stopped at the end.</summary>
    sealed class PackServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Keys are request paths without the leading slash; the dictionary is filled before Start
        /// and afterwards only read by the serving task.
        /// </summary>
        readonly Dictionary<string, byte[]> packs = new Dictionary<string, byte[]>();
        /// <summary>
        /// The port is chosen once per server, so every request from a test uses the same prefix.
        /// </summary>
        public readonly string Url = "http://127.0.0.1:" + FreePort() + "/";

        public PackServer(params string[] fileNames)
        {
            // Each pack holds one bundle named after it, e.g. L1.zip holds "L1"; Assets.zip holds the book menu.
            foreach (string f in fileNames) packs[f] = Zip(f == "Assets.zip" ? "bookmenu" : Path.GetFileNameWithoutExtension(f));
            listener.Prefixes.Add(Url);
            listener.Start();
            // The accept loop runs in the background; the constructor returns once the listener
            // has started.
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                // GetContextAsync throws after the listener is closed, which ends the loop.
                try { c = await listener.GetContextAsync(); } catch { return; }
                // A request for /L1.zip looks up L1.zip; names not in packs get 404 with an empty
                // body.
                if (packs.TryGetValue(c.Request.Url.AbsolutePath.TrimStart('/'), out byte[] data))
                {
                    c.Response.ContentLength64 = data.Length;
                    c.Response.OutputStream.Write(data, 0, data.Length);
                }
                else c.Response.StatusCode = 404;
                // Closing the response sends it, for found packs and for 404s alike.
                c.Response.Close();
            }
        }

        public void Dispose() => listener.Close();
    }

    PackServer server;

    /// <summary>
    /// The server stops before the base resets the engine and deletes the data folder.
    /// </summary>
    public override void Dispose()
    {
        server?.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// Binding to port 0 lets the system pick a free port, which is read and then released for the
    /// caller to use.
    /// </summary>
    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    // A loopback address nothing listens on: the connection is refused.
    static string Refused => "http://127.0.0.1:" + FreePort() + "/";

    /// <summary>
    /// leaveOpen keeps the MemoryStream readable after the archive is disposed; ToArray runs only
    /// after the using blocks end, once the archive has written its entry. Every entry holds the
    /// text bundle.
    /// </summary>
    static byte[] Zip(string entry)
    {
        var ms = new MemoryStream();
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        using (var w = new StreamWriter(zip.CreateEntry(entry).Open())) w.Write("bundle");
        return ms.ToArray();
    }

    /// <summary>Frames until the condition holds; downloads finish in real time, so each frame waits a little.</summary>
    static void Until(Func<bool> condition, double seconds = 20)
    {
        // Past the limit the assertion fails with timed out; Sleep(2) gives the download threads
        // time between frames.
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out");
            EngineHost.Step();
            Thread.Sleep(2);
        }
    }

    /// <summary>
    /// Returns null when no popup of that name exists.
    /// </summary>
    static PopupWindow Popup(string type) => UnityEngine.Object.FindObjectsOfType<PopupWindow>().FirstOrDefault(p => p.name == type);

    /// <summary>
    /// The label is the Text on the button's first child.
    /// </summary>
    static string Label(Button b) => b.transform.GetChild(0).GetComponent<Text>().text;

    static bool Loaded(string scene) => SceneManager.GetSceneByName(scene).isLoaded;

    static void Answer(Button b)
    {
        EngineHost.Click(b.gameObject);
        EngineHost.Step();
    }

    /// <summary>
    /// For id L1 this gives name Lesson L1 and fileName L1.zip; records are stored under the file
    /// name.
    /// </summary>
    static DLC Pack(string id) => new DLC { id = id, name = "Lesson " + id, fileName = id + ".zip" };

    /// <summary>
    /// A pack counts as downloaded only if its stored record says so and its bundle exists at
    /// content/id/id.
    /// </summary>
    bool Downloaded(string id)
    {
        var record = new DLC();
        Storage.Instance.LoadData(id + ".zip", record);
        return record.isDownloaded && File.Exists(Path.Combine(content, id, id));
    }

    // A pack already on the device: its folder, its record, and a lesson save listed under its id.
    void OnDevice(string id)
    {
        // Builds what a finished download leaves: the folder and bundle file, a downloaded record
        // under the zip name, and a lesson save under id.Info written after lessonID is set; the
        // delete tests check that all of these go.
        Directory.CreateDirectory(Path.Combine(content, id));
        File.WriteAllText(Path.Combine(content, id, id), "bundle");
        DLC dlc = Pack(id);
        dlc.isDownloaded = true;
        SaveLoadManager.Instance.SaveDLC(dlc.fileName, dlc);
        SaveLoadManager.Instance.lessonID = id;
        SaveLoadManager.Instance.Save(id + ".Info", new LessonData());
    }

    static LessonDownloader LessonButton<T>(GameObject parent, string id) where T : LessonDownloader
    {
        // The Button is added before the downloader, on the same object; for L1, bundlePath is
        // L1/L1 and sceneName defaults to LessonMenu.
        GameObject go = Child(parent, id, typeof(Button));
        T button = go.AddComponent<T>();
        button.files.Add(Pack(id));
        button.sceneName = "LessonMenu";
        button.bundlePath = id + "/" + id;
        return button;
    }

    BootDownloader Boot(string url, bool embedded = false)
    {
        BootDownloader downloader = null;
        // The callback runs before the roots wake, so the downloader's canvas and pack list are
        // set before it starts.
        BootScene(url, embedded, boot =>
        {
            downloader = Add<BootDownloader>(boot, "BootDownloader");
            downloader.bootCanvas = Child(boot, "BootCanvas");
            downloader.files.Add(new DLC { id = "bookmenu", name = "Book menu", fileName = "Assets.zip" });
        });
        return downloader;
    }

    [Fact]
    public void BootDownloadsPacksWithProgressThenOpensBookMenu()
    {
        server = new PackServer("Assets.zip");
        BootDownloader boot = Boot(server.Url);
        Assert.True(boot.bootCanvas.activeSelf);
        Until(() => Popup("bootPopup") != null);
        // progress is taken while the popup exists, because the popup is gone once BookMenu loads.
        Text progress = Popup("bootPopup").info;
        Until(() => Loaded("BookMenu"));

        // At the end the text reads 100 %, the canvas is hidden, Assets.zip's bookmenu entry sits
        // under content/Assets, the pack is listed in SavedDLC, and two scenes are loaded.
        Assert.Equal("100 %", progress.text);
        Assert.Null(Popup("bootPopup"));
        Assert.False(boot.bootCanvas.activeSelf);
        Assert.True(File.Exists(Path.Combine(content, "Assets", "bookmenu")));
        Assert.Contains("Assets.zip", SaveLoadManager.Instance.SavedDLC);
        Assert.Equal(2, SceneManager.sceneCount);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BootRefusedConnectionOffersRetryThatDownloadsAgain()
    {
        // With nothing listening, the boot offers actionPopup2; its Exit button asks the engine to
        // quit.
        Boot(Refused);
        Until(() => Popup("actionPopup2") != null);
        PopupWindow failed = Popup("actionPopup2");
        Assert.Equal("No internet connection found!", failed.title.text);
        Assert.Equal("Exit", Label(failed.no));
        Answer(failed.no);
        Assert.True(EngineHost.QuitRequested);

        // A fresh engine for the second boot; Retry, after SERVER_URL points at a live server,
        // shows infoPopup, loads BookMenu and closes the popup without quitting.
        EngineHost.Reset();
        Boot(Refused);
        Until(() => Popup("actionPopup2") != null);
        failed = Popup("actionPopup2");
        Assert.Equal("Retry", Label(failed.yes));
        server = new PackServer("Assets.zip");
        MainSettings.Instance.SERVER_URL = server.Url;
        Answer(failed.yes);
        Assert.NotNull(Popup("infoPopup"));
        Until(() => Loaded("BookMenu"));
        Assert.Null(Popup("infoPopup"));
        Assert.False(EngineHost.QuitRequested);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void BootWithEmbeddedContentRegistersOrDropsPacksByFolder(bool folder)
    {
        // With a content/Assets folder the pack stays registered and BookMenu loads; with only a
        // record and a saved list, both the record and the list entry are dropped and the canvas
        // stays up. No popup shows either way.
        if (folder) Directory.CreateDirectory(Path.Combine(content, "Assets"));
        else Storage.Instance.SaveData("Assets.zip", new DLC { fileName = "Assets.zip", isDownloaded = true });
        // Writes SaveLoadManager's save file directly, listing Assets.zip in SavedDLC.
        File.WriteAllText(Path.Combine(dataPath, "SaveLoadManager"), "{\"SavedDLC\":[\"Assets.zip\"]}");

        BootDownloader boot = Boot(Refused, true);
        // Five frames suffice and no server is started, since embedded content needs no download.
        EngineHost.Run(5);

        Assert.Equal(folder, Loaded("BookMenu"));
        Assert.Equal(folder, Storage.Instance.DataSaveExists("Assets.zip"));
        Assert.Equal(folder, SaveLoadManager.Instance.SavedDLC.Contains("Assets.zip"));
        Assert.Equal(!folder, boot.bootCanvas.activeSelf);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<PopupWindow>());
    }

    [Fact]
    public void LessonButtonOffersDownloadShowsProgressThenOpensLesson()
    {
        server = new PackServer("L1.zip");
        BootScene(server.Url);
        GameObject menu = SceneRoot("BookMenu");
        LessonDownloader button = LessonButton<LessonDownloader>(menu, "L1");
        menu.SetActive(true);
        EngineHost.Step();
        // The pack is not on the device yet, so the button wakes non-interactable.
        Assert.False(button.GetComponent<Button>().interactable);

        // The offer's cancel button reads No; yes shows infoPopup, whose progress ends as L1.zip,
        // two spaces, a dash and 100 %.
        EngineHost.Click(button.gameObject);
        PopupWindow offer = Popup("actionPopup");
        Assert.Equal("Download Lesson L1", offer.title.text);
        Assert.Equal("No", Label(offer.cancel));
        Answer(offer.yes);
        Text progress = Popup("infoPopup").info;
        Until(() => Loaded("LessonMenu"));

        Assert.Equal("L1.zip  -  100 %", progress.text);
        Assert.True(Downloaded("L1"));
        // After the load the active scene is LessonMenu and every popup is closed.
        Assert.Equal("LessonMenu", AssetBundleLoader.Instance.activeScene);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<PopupWindow>());

        // Downloaded: the button wakes interactable and opens the lesson at once.
        menu = SceneRoot("BookMenu");
        button = LessonButton<LessonDownloader>(menu, "L1");
        // A different scene name shows that the click opens the button's own scene.
        button.sceneName = "Lesson1";
        menu.SetActive(true);
        Assert.True(button.GetComponent<Button>().interactable);
        EngineHost.Click(button.gameObject);
        EngineHost.Step();
        Assert.True(Loaded("Lesson1"));
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<PopupWindow>());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LessonButtonRefusedConnectionOffersRetry()
    {
        BootScene(Refused);
        GameObject menu = SceneRoot("BookMenu");
        LessonDownloader button = LessonButton<LessonDownloader>(menu, "L1");
        menu.SetActive(true);
        // After yes with nothing listening, the failure reuses actionPopup with Retry and closes
        // infoPopup; Retry against a live server then downloads the pack.
        EngineHost.Click(button.gameObject);
        Answer(Popup("actionPopup").yes);

        Until(() => Popup("actionPopup") != null);
        PopupWindow failed = Popup("actionPopup");
        Assert.Equal("Retry", Label(failed.yes));
        Assert.Null(Popup("infoPopup"));

        server = new PackServer("L1.zip");
        MainSettings.Instance.SERVER_URL = server.Url;
        Answer(failed.yes);
        Until(() => Loaded("LessonMenu"));
        Assert.True(Downloaded("L1"));
    }

    [Fact]
    public void GroupTabShowsItsGroupThenDownloadsAndDeletesIt()
    {
        server = new PackServer("L1.zip", "L2.zip", "L3.zip");
        BootScene(server.Url);
        // A saved L3.Info lets the delete step check that lesson saves go too.
        SaveLoadManager.Instance.lessonID = "L3";
        SaveLoadManager.Instance.Save("L3.Info", new LessonData());

        // activeGroup is static, so setting it to 1 before waking decides which group shows first.
        GroupButton.activeGroup = 1;
        GameObject menu = SceneRoot("BookMenu");
        GameObject panel = Child(menu, "AlignPanel");
        GameObject[] buttons = new[] { "L1", "L2", "L3" }.Select(id => LessonButton<LessonDownloader>(panel, id).gameObject).ToArray();
        GroupButton Tab(int id, string title, params GameObject[] list)
        {
            GroupButton tab = Child(menu, title, typeof(Button)).AddComponent<GroupButton>();
            Child(tab.gameObject, "Text", typeof(Text)).GetComponent<Text>().text = title;
            tab.groupID = id;
            tab.speed = 0.1f;
            tab.alignPanel = panel;
            tab.buttonList.AddRange(list);
            return tab;
        }
        Tab(1, "Group A", buttons[0], buttons[1]);
        GroupButton tabB = Tab(2, "Group B", buttons[2]);
        GroupDownloader download = Add<GroupDownloader>(menu, "Download");
        DeleteGroup delete = Add<DeleteGroup>(menu, "Delete");
        menu.SetActive(true);

        EngineHost.RunSeconds(1f);
        // Group 1 shows L1 and L2; one second after clicking group B, only L3 shows.
        Assert.Equal(new[] { true, true, false }, buttons.Select(b => b.activeSelf));
        EngineHost.Click(tabB.gameObject);
        EngineHost.RunSeconds(1f);
        Assert.Equal(2, GroupButton.activeGroup);
        Assert.Equal(new[] { false, false, true }, buttons.Select(b => b.activeSelf));

        // Downloading works only on the active group: L3 downloads, L1 does not, and L3's button
        // turns interactable.
        EngineHost.Click(download.gameObject);
        Assert.Equal("Download Group B", Popup("actionPopup").title.text);
        Answer(Popup("actionPopup").yes);
        Until(() => Popup("infoPopup") == null);
        Assert.True(Downloaded("L3"));
        Assert.False(Downloaded("L1"));
        Assert.True(buttons[2].GetComponent<Button>().interactable);

        // Deleting the group removes L3's folder, its record, its lesson save and its SavedDLC
        // entry, and turns its button off.
        EngineHost.Click(delete.gameObject);
        Assert.Equal("Delete Group B", Popup("actionPopup").title.text);
        Answer(Popup("actionPopup").yes);
        Assert.Equal("Lessons deleted!", Popup("notifyPopup").info.text);
        Assert.False(Directory.Exists(Path.Combine(content, "L3")));
        Assert.False(Storage.Instance.DataSaveExists("L3.zip"));
        Assert.False(Storage.Instance.DataSaveExists("L3.Info"));
        Assert.DoesNotContain("L3.zip", SaveLoadManager.Instance.SavedDLC);
        Assert.False(buttons[2].GetComponent<Button>().interactable);
        Assert.Empty(EngineHost.Errors);
    }

    // The library: two lesson buttons on the panel, the Welcome and Xmas buttons, download and delete all.
    (DownloadAllLessons download, DeleteAllLessons delete, LessonDownloader[] buttons) Library()
    {
        // Welcome and Xmas sit on the menu, L1 and L2 on the align panel; both managers are
        // expected to list Welcome, L1, L2, Xmas in that order.
        GameObject menu = SceneRoot("BookMenu");
        GameObject panel = Child(menu, "AlignPanel");
        var buttons = new[]
        {
            LessonButton<WelcomeDownloader>(menu, "Welcome"), LessonButton<LessonDownloader>(panel, "L1"),
            LessonButton<LessonDownloader>(panel, "L2"), LessonButton<XmasDownloader>(menu, "Xmas"),
        };
        var download = Add<DownloadAllLessons>(menu, "DownloadAll");
        var delete = Add<DeleteAllLessons>(menu, "DeleteAll");
        download.alignPanel = delete.alignPanel = panel;
        menu.SetActive(true);
        EngineHost.Step();
        return (download, delete, buttons);
    }

    [Fact]
    public void DownloadAllFetchesEveryPackWithWelcomeFirstAndXmasLast()
    {
        server = new PackServer("Welcome.zip", "L1.zip", "L2.zip", "Xmas.zip");
        BootScene(server.Url);
        var (download, delete, buttons) = Library();
        var order = new[] { "Welcome.zip", "L1.zip", "L2.zip", "Xmas.zip" };
        Assert.Equal(order, download.files.Select(f => f.fileName));
        Assert.Equal(order, delete.files.Select(f => f.fileName));

        // Yes downloads every pack; the notify popup comes once infoPopup has closed, and every
        // button is then interactable.
        EngineHost.Click(download.gameObject);
        Assert.Equal("Download all lessons", Popup("actionPopup").title.text);
        Answer(Popup("actionPopup").yes);
        Until(() => Popup("notifyPopup") != null);

        Assert.Equal("All lessons downloaded!", Popup("notifyPopup").info.text);
        Assert.Null(Popup("infoPopup"));
        Assert.All(new[] { "Welcome", "L1", "L2", "Xmas" }, id => Assert.True(Downloaded(id)));
        Assert.All(buttons, b => Assert.True(b.GetComponent<Button>().interactable));

        // Everything ready: a click offers nothing.
        EngineHost.RunSeconds(3.1f);
        EngineHost.Click(download.gameObject);
        Assert.Null(Popup("actionPopup"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void DeleteAllRemovesEveryPackAndItsSaves()
    {
        // No server is needed: every pack is put on the device first, so all buttons wake
        // interactable.
        BootScene(Refused);
        string[] ids = { "Welcome", "L1", "L2", "Xmas" };
        foreach (string id in ids) OnDevice(id);
        var (_, delete, buttons) = Library();
        Assert.All(buttons, b => Assert.True(b.GetComponent<Button>().interactable));

        EngineHost.Click(delete.gameObject);
        Assert.Equal("Delete all lessons", Popup("actionPopup").title.text);
        // Deleting all removes every folder, record and lesson save, empties SavedLessons and
        // turns every button off.
        Answer(Popup("actionPopup").yes);

        Assert.Equal("All lessons deleted!", Popup("notifyPopup").info.text);
        Assert.All(ids, id =>
        {
            Assert.False(Directory.Exists(Path.Combine(content, id)));
            Assert.False(Storage.Instance.DataSaveExists(id + ".zip"));
            Assert.False(Storage.Instance.DataSaveExists(id + ".Info"));
        });
        Assert.Empty(SaveLoadManager.Instance.SavedLessons);
        Assert.All(buttons, b => Assert.False(b.GetComponent<Button>().interactable));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ScannedPageOpensItsDownloadedLessonAndChangePopupLoadsOnYes()
    {
        BootScene(Refused);
        GameObject ar = SceneRoot("ARCamera");
        var page = Add<OnTrackFoundManagerSceneLessons>(ar, "Page12");
        page.currentScanningPage = "Lesson1AR";
        page.currentBundleName = "L1/l1";
        ar.SetActive(true);

        // Not downloaded: nothing opens.
        page.RaiseTrackingFound();
        EngineHost.Step();
        Assert.False(Loaded("Lesson1AR"));
        // Once L1 is on the device the same found loads Lesson1AR in place of the loaded scenes,
        // leaving only one scene.
        OnDevice("L1");
        page.RaiseTrackingFound();
        EngineHost.Step();
        Assert.True(Loaded("Lesson1AR"));
        Assert.Equal(1, SceneManager.sceneCount);

        // In the lesson's scene, another downloaded page asks before changing lesson.
        OnDevice("L2");
        GameObject lesson = SceneRoot("Lesson1AR");
        page = Add<OnTrackFoundManagerSceneLessons>(lesson, "Page20");
        page.currentScanningPage = "Lesson2AR";
        page.currentBundleName = "L2/l2";
        var manager = Add<MultiSceneARManager>(lesson, "MultiSceneARManager");
        // The popup starts hidden; its message and its Yes and No buttons are wired to the
        // manager.
        manager.changeLessonPopUp = Child(lesson, "ChangeLesson");
        manager.changeLessonPopUp.SetActive(false);
        manager.changePopUpMessage = Add<Text>(manager.changeLessonPopUp, "Message");
        Button yes = Add<Button>(manager.changeLessonPopUp, "Yes"), no = Add<Button>(manager.changeLessonPopUp, "No");
        yes.onClick.AddListener(manager.ChangeLessonYes);
        no.onClick.AddListener(manager.ChangeLessonNo);
        lesson.SetActive(true);

        // In a lesson scene the found opens the popup naming Lesson2AR instead of loading it; No
        // hides the popup.
        page.RaiseTrackingFound();
        EngineHost.Step();
        Assert.True(manager.changeLessonPopUp.activeSelf);
        Assert.Contains("Lesson2AR", manager.changePopUpMessage.text);
        Assert.False(Loaded("Lesson2AR"));
        EngineHost.Click(no.gameObject);
        Assert.False(manager.changeLessonPopUp.activeSelf);
        // Yes after another found loads Lesson2AR, makes it the active scene and destroys the old
        // lesson root, which Unity's object comparison then reads as false.
        page.RaiseTrackingFound();
        EngineHost.Click(yes.gameObject);
        EngineHost.Step();
        Assert.True(Loaded("Lesson2AR"));
        Assert.Equal("Lesson2AR", AssetBundleLoader.Instance.activeScene);
        Assert.False(lesson);
    }
}
