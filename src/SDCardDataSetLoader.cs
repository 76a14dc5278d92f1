/*
 * Loads a Vuforia image-target dataset from the app's persistent data folder at runtime, polling
 * in Update until Vuforia is enabled and the load succeeds. After a successful load, the dataset
 * is activated. Each trackable still named with Unity's default object name is renamed, given
 * tracking handlers and, if augmentationObject is set, a child copy of it. A UI text shows the
 * path and load state every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class SDCardDataSetLoader : MonoBehaviour
{
    public GameObject augmentationObject = null;

    /// <summary>
    /// Stays false after a failed load, so Update retries every frame; once true, no further
    /// loading is attempted.
    /// </summary>
    bool mLoaded = false;

    public DataSet mDataset;


    public Text aplicationDataPath;

    void Update()
    {
        if (VuforiaRuntimeUtilities.IsVuforiaEnabled() && !mLoaded)
        {
            string path = Application.persistentDataPath + "/Vuforia/TechAr_1.xml";

            // The dataset object is created once and reused across retries.
            if (mDataset == null)
            {
                ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
                mDataset = tracker.CreateDataSet();
            }

            if (mDataset.Load(path, VuforiaUnity.StorageType.STORAGE_ABSOLUTE))
            {
                mLoaded = true;

                // Only an active dataset's targets are tracked; it is activated with the tracker
                // stopped.
                ObjectTracker objectTracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
                objectTracker.Stop();
                objectTracker.ActivateDataSet(mDataset);
                objectTracker.Start();
 
                int i = 0;
                // Get trackables from dataset
                foreach (TrackableBehaviour tb in TrackerManager.Instance.GetStateManager().GetTrackableBehaviours())
                {
                    // Rename our basic game object to "DynamicImageTarget-'trackablename'"
                    // Also disable the renderers by default
                    if (tb.name == "New Game Object")
                    {
                        // The counter is incremented before use, so the first match becomes
                        // 1:DynamicImageTarget-<trackable name>.
                        tb.gameObject.name = (++i) + ":DynamicImageTarget-" + tb.TrackableName;
                        tb.gameObject.AddComponent<DefaultTrackableEventHandler>();
                        tb.gameObject.AddComponent<TurnOffBehaviour>();

                        // by default, set the augmentation object to the one provided
                        if (augmentationObject != null)
                        {
                            GameObject newAugmentation = Instantiate(augmentationObject);
                            newAugmentation.transform.parent = tb.gameObject.transform;
                            // The copy sits at the target's origin with no rotation, scaled to
                            // 0.005 relative to the target.
                            newAugmentation.transform.localPosition = new Vector3(0f, 0f, 0f);

                            newAugmentation.transform.localRotation = Quaternion.identity;

                            
                            newAugmentation.transform.localScale = new Vector3(0.005f,0.005f,0.005f);
                            newAugmentation.gameObject.SetActive(true);
                        }
                        else
                        {
                            Debug.Log("<color=yellow>Warning: No augmentation object specified for: " + tb.TrackableName + "</color>");
                        }
                    }
                }
            }
            else
            {
                Debug.LogError(" Failed to load dataset! ");
            }
        }

        // Runs every frame, loaded or not, showing the path followed by /mloadedFalse until the
        // load succeeds.
        aplicationDataPath.text = Application.persistentDataPath + "/mloaded"+mLoaded.ToString();
    }
}
