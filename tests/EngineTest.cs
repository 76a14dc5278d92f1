using System;
using System.IO;
using UnityEngine;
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
}
