// The start: the engine is not here, so this does the engine's part for the app's first scene.
// It builds the boot scene as the engine would load it (the persistent managers and the
// BootDownloader with its pack), points the settings at a folder and at the content server, then
// runs frames at the engine's pace until BookMenu is loaded (a minute at most), printing the popups,
// the progress and the scenes loaded.
using System;
using System.Collections.Generic;
using System.IO;
using lib;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        string server = args.Length > 0 ? args[0] : "http://127.0.0.1:8000/";
        string folder = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "lessons-example");
        Application.persistentDataPath = folder;
        EngineHost.Reset("Boot");

        bool bookMenu = false;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("Scene loaded: " + scene.name + " (" + mode + ")");
            bookMenu |= scene.name == "BookMenu";
        };

        // The boot scene's objects, each with the Inspector's values set before it wakes.
        MainSettings settings = Add<MainSettings>("MainSettings");
        settings.DEFAULT_PATH = folder;
        settings.SERVER_URL = server;
        Add<SaveLoadManager>("SaveLoadManager");
        Add<EventManager>("EventManager");
        Add<PopupManager>("PopupManager");
        Add<AssetBundleLoader>("AssetBundleLoader");
        BootDownloader downloader = Add<BootDownloader>("BootDownloader");
        downloader.bootCanvas = new GameObject("BootCanvas");
        downloader.files.Add(new DLC { id = "bookmenu", name = "Book menu", fileName = "Assets.zip" });
        Console.WriteLine("Content server: " + server + ", content folder: " + folder);
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) root.SetActive(true);

        // Frames run at the engine's pace, about 1/60 s of real time each, for at most a minute.
        var shown = new Dictionary<PopupWindow, string>();
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (clock.Elapsed < TimeSpan.FromMinutes(1) && !bookMenu && !EngineHost.QuitRequested)
        {
            EngineHost.Step();
            System.Threading.Thread.Sleep(1000 / 60);
            foreach (PopupWindow popup in UnityEngine.Object.FindObjectsOfType<PopupWindow>())
            {
                string text = popup.title.text + " " + popup.info.text;
                if (shown.TryGetValue(popup, out string before) && before == text) continue;
                shown[popup] = text;
                Console.WriteLine("Popup " + popup.name + ": " + text.Trim());
            }
            // With no network the boot asks whether to retry; the example answers no, which quits.
            PopupWindow failed = UnityEngine.Object.FindObjectOfType<PopupWindow>();
            if (failed != null && failed.name == "actionPopup2") EngineHost.Click(failed.no.gameObject);
        }
        Console.WriteLine(bookMenu ? "Boot finished: BookMenu is open." : "Boot did not reach BookMenu.");
        return bookMenu ? 0 : 1;
    }

    static T Add<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }
}
