using System;
using System.IO;
using lib;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the stand-in engine afresh, with its own folder as persistentDataPath, and
/// builds its scene the way the engine loads one: objects under an inactive root get their
/// Inspector fields first and wake (Awake, OnEnable) when the root is activated.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "lessons-test-" + Guid.NewGuid().ToString("N"));
    protected string content => Path.Combine(dataPath, "content");

    protected EngineTest()
    {
        Debug.echo = false;
        Application.persistentDataPath = dataPath;
        EngineHost.Reset();
    }

    public virtual void Dispose()
    {
        EngineHost.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    /// <summary>An inactive root to build a scene under; SetActive(true) wakes it.</summary>
    protected static GameObject SceneRoot(string name = "Scene")
    {
        var root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    protected static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    protected static T Add<T>(GameObject parent, string name) where T : Component => Child(parent, name).AddComponent<T>();

    /// <summary>
    /// The boot scene as the start builds it: each manager its own root object, the packs under
    /// content and fetched from url; the scene's other objects go under the "Boot" root given to
    /// more. Every root then wakes.
    /// </summary>
    protected void BootScene(string url, bool embedded = false, Action<GameObject> more = null)
    {
        MainSettings settings = SceneRoot("MainSettings").AddComponent<MainSettings>();
        settings.DEFAULT_PATH = content;
        settings.SERVER_URL = url;
        settings.EMBEDDED_ASSETS = embedded;
        SceneRoot("SaveLoadManager").AddComponent<SaveLoadManager>();
        SceneRoot("EventManager").AddComponent<EventManager>();
        SceneRoot("PopupManager").AddComponent<PopupManager>();
        SceneRoot("AssetBundleLoader").AddComponent<AssetBundleLoader>();
        more?.Invoke(SceneRoot("Boot"));
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) root.SetActive(true);
    }
}
