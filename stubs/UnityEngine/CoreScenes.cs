// Plain stand-in for Unity's UnityEngine.SceneManagement and AsyncOperation. Scene files are not
// read: a loaded scene starts empty and the host fills it from SceneManager.sceneLoaded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal LoadedScene data;

        public string name => data?.name;
        public int buildIndex => data != null ? data.buildIndex : -1;
        public bool isLoaded => data != null && data.loaded;
        public bool IsValid() => data != null;

        public GameObject[] GetRootGameObjects()
        {
            Scene self = this;
            return GameObject.live.Where(go => go && go.transform.parent == null && go.scene == self).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) => ReferenceEquals(a.data, b.data);
        public static bool operator !=(Scene a, Scene b) => !(a == b);
        public override bool Equals(object obj) => obj is Scene s && s == this;
        public override int GetHashCode() => data?.GetHashCode() ?? 0;
    }

    class LoadedScene
    {
        public string name;
        public int buildIndex;
        public bool loaded = true;
    }

    public static class SceneManager
    {
        class PendingLoad
        {
            public string name;
            public LoadSceneMode mode;
            public AsyncOperation op;
        }

        static readonly List<LoadedScene> scenes = new List<LoadedScene>();
        static readonly List<PendingLoad> pending = new List<PendingLoad>();
        static LoadedScene active, loading;
        internal static readonly Scene DontDestroyScene = new Scene { data = new LoadedScene { name = "DontDestroyOnLoad", buildIndex = -1 } };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        static SceneManager()
        {
            // In Unity the first scene is the first one in the build; here it is an empty scene
            // named "Main" with build index 0.
            ResetScenes("Main");
        }

        internal static void ResetScenes(string firstScene)
        {
            scenes.Clear();
            pending.Clear();
            sceneLoaded = null;
            active = new LoadedScene { name = firstScene, buildIndex = 0 };
            scenes.Add(active);
        }

        public static int sceneCount => scenes.Count;

        public static Scene GetSceneAt(int index) => new Scene { data = scenes[index] };

        public static Scene GetActiveScene() => new Scene { data = active };

        // Objects made while a scene loads belong to that scene.
        internal static Scene SceneForNewObjects() => new Scene { data = loading ?? active };

        public static Scene GetSceneByName(string name) => new Scene { data = scenes.FirstOrDefault(s => s.name == name) };

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        // The load happens at the start of the next frame, as in Unity.
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // Unity logs an error for a scene name that is not in the build settings; here any
            // name loads as an empty scene, with build index -1.
            pending.Add(new PendingLoad { name = sceneName, mode = mode });
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(int buildIndex) =>
            LoadSceneAsync(buildIndex < EngineHost.BuildScenes.Count ? EngineHost.BuildScenes[buildIndex] : buildIndex.ToString(), LoadSceneMode.Single);

        // Loading advances over a few frames; it stops at 0.9 until allowSceneActivation is set.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            pending.Add(new PendingLoad { name = sceneName, mode = mode, op = op });
            return op;
        }

        internal static void ProcessLoads()
        {
            foreach (PendingLoad load in pending.ToList())
            {
                if (load.op != null)
                {
                    // Async progress here is a fixed 0.3 per processed frame, capped at 0.9,
                    // whatever the scene holds.
                    load.op.progress = Mathf.Min(0.9f, load.op.progress + 0.3f);
                    if (load.op.progress < 0.9f || !load.op.allowSceneActivation) continue;
                }
                pending.Remove(load);
                Load(load.name, load.mode);
                if (load.op != null)
                {
                    load.op.progress = 1f;
                    load.op.isDone = true;
                }
            }
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in GameObject.live.ToList())
                {
                    if (go && go.transform.parent == null && go.scene != DontDestroyScene) go.DestroyNow();
                }
                // Unity raises sceneUnloaded and activeSceneChanged during a single load; this
                // stub raises only sceneLoaded.
                foreach (LoadedScene s in scenes) s.loaded = false;
                scenes.Clear();
                EngineHost.levelLoadTime = Time.time;
            }
            int index = EngineHost.BuildScenes.IndexOf(sceneName);
            var loaded = new LoadedScene { name = sceneName, buildIndex = index };
            scenes.Add(loaded);
            if (mode == LoadSceneMode.Single) active = loaded;
            loading = loaded;
            try
            {
                sceneLoaded?.Invoke(new Scene { data = loaded }, mode);
            }
            finally
            {
                loading = null;
            }
        }
    }
}
