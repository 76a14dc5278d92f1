// Plain stand-in for the Vuforia AR engine (namespace Vuforia): no camera or tracking, only the calls the project makes.
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

namespace Vuforia
{
    public static class VuforiaRuntimeUtilities
    {
        public static bool IsVuforiaEnabled()
        {
            return true;
        }
    }

    public static class VuforiaUnity
    {
        public enum StorageType
        {
            STORAGE_ABSOLUTE
        }
    }

    public class TrackerManager
    {
        static TrackerManager instance;

        readonly ObjectTracker objectTracker = new ObjectTracker();
        readonly StateManager stateManager = new StateManager();

        static TrackerManager()
        {
            EngineHost.Resetting += () => { instance = null; };
        }

        public static TrackerManager Instance
        {
            get
            {
                if (instance == null) instance = new TrackerManager();
                return instance;
            }
        }

        public T GetTracker<T>() where T : class
        {
            return objectTracker as T;
        }

        public StateManager GetStateManager()
        {
            return stateManager;
        }
    }

    /// <summary>
    /// Tracks the targets of its active datasets while it runs; it runs from the start, as when
    /// the camera opens.
    /// </summary>
    public class ObjectTracker
    {
        readonly List<DataSet> active = new List<DataSet>();
        bool running = true;

        public DataSet CreateDataSet()
        {
            return new DataSet();
        }

        public bool ActivateDataSet(DataSet dataSet)
        {
            if (!active.Contains(dataSet)) active.Add(dataSet);
            return true;
        }

        public void Stop()
        {
            running = false;
        }

        public bool Start()
        {
            running = true;
            return true;
        }

        internal bool Tracks(DataSet dataSet)
        {
            return running && active.Contains(dataSet);
        }
    }

    /// <summary>
    /// The targets of loaded datasets, each a game object with its TrackableBehaviour.
    /// </summary>
    public class StateManager
    {
        internal readonly List<TrackableBehaviour> trackables = new List<TrackableBehaviour>();

        public IEnumerable<TrackableBehaviour> GetTrackableBehaviours()
        {
            trackables.RemoveAll(tb => tb == null);
            return new List<TrackableBehaviour>(trackables);
        }
    }

    public class DataSet
    {
        /// <summary>
        /// Reads a dataset's XML file. Each target named under its Tracking element becomes a new
        /// game object ("New Game Object") holding a TrackableBehaviour. False when the file is missing or unreadable.
        /// </summary>
        public bool Load(string path, VuforiaUnity.StorageType storageType)
        {
            if (!File.Exists(path)) return false;
            XDocument doc;
            try
            {
                doc = XDocument.Load(path);
            }
            catch (System.Exception)
            {
                return false;
            }
            XElement tracking = doc.Root == null ? null : doc.Root.Element("Tracking");
            if (tracking == null) return false;

            foreach (XElement target in tracking.Elements())
            {
                XAttribute name = target.Attribute("name");
                if (name == null) continue;
                GameObject go = new GameObject("New Game Object");
                TrackableBehaviour tb = go.AddComponent<TrackableBehaviour>();
                tb.TrackableName = name.Value;
                tb.dataSet = this;
                TrackerManager.Instance.GetStateManager().trackables.Add(tb);
            }
            return true;
        }
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public string TrackableName { get; internal set; }

        // The dataset it was loaded from; none for a target placed in the scene.
        internal DataSet dataSet;
    }

    // Hides the target's own mesh at run time in the real engine; nothing is drawn here.
    public class TurnOffBehaviour : MonoBehaviour
    {
    }
}

/// <summary>
/// Outside the Vuforia namespace, as the files use it without importing it. Tracking is raised
/// by a host or test with <see cref="RaiseTrackingFound"/> and <see cref="RaiseTrackingLost"/>;
/// a target loaded from a dataset is found only while the tracker tracks that dataset. Found
/// turns the renderers below the target on, lost turns them off.
/// </summary>
public class DefaultTrackableEventHandler : MonoBehaviour
{
    public void RaiseTrackingFound()
    {
        Vuforia.TrackableBehaviour tb = GetComponent<Vuforia.TrackableBehaviour>();
        if (tb != null && tb.dataSet != null && !Vuforia.TrackerManager.Instance.GetTracker<Vuforia.ObjectTracker>().Tracks(tb.dataSet)) return;
        OnTrackingFound();
    }

    public void RaiseTrackingLost()
    {
        OnTrackingLost();
    }

    protected virtual void OnTrackingFound()
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>(true)) r.enabled = true;
    }

    protected virtual void OnTrackingLost()
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>(true)) r.enabled = false;
    }
}
