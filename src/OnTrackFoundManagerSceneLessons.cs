/*
 * Opens a lesson's AR scene when its page is tracked in a scanning scene. The part of
 * currentBundleName before the first '/' plus ".zip" names a saved DLC record. SaveLoadManager
 * loads that record into a fresh DLC object.
 */
using lib;
using UnityEngine;

public class OnTrackFoundManagerSceneLessons : DefaultTrackableEventHandler
{
    public string currentScanningPage;
    public string currentBundleName;
    protected override void OnTrackingFound()
    {
        base.OnTrackingFound();



        // For example "lesson5/ar" gives parts[0] "lesson5" and the record name "lesson5.zip"; a
        // name without '/' is used whole.
        string[] parts = currentBundleName.Split('/');

        DLC myDLC = new DLC();
        SaveLoadManager.Instance.Load<DLC>(parts[0] + ".zip" , myDLC);

        // The scene loads only once that record says the download finished; in a lesson's AR
        // scene its MultiSceneARManager asks first.
        if (myDLC.isDownloaded)
        {
            MultiSceneARManager manager = MultiSceneARManager.MyVars;
            if (manager != null)
            {
                // Both strings are stored before UpdatePopUp because the popup's message and
                // ChangeLessonYes read them.
                manager.currentScanningPage = currentScanningPage;
                manager.currentBundleName = currentBundleName;
                manager.UpdatePopUp();
            }
            else
                AssetBundleLoader.Instance.loadScene(currentScanningPage, currentBundleName, true);
        }

    }

    protected override void OnTrackingLost()
    {
        base.OnTrackingLost();
    }
}
