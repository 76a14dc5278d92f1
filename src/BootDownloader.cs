/*
 * Boots the app by making sure downloadable content is present, then loads the book menu scene
 * from an asset bundle. With embedded assets, each entry is marked ready from whether its unpacked
 * folder exists. Otherwise a download starts, and the inherited event callbacks drive a progress
 * popup and load the scene once the inherited isReady flag is true. A connection failure shows a
 * popup that either retries after a two-second notice or quits.
 */
using lib;
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;


public class BootDownloader : DownloadFileManager, IDownloadStart, IDownloadComplete, IDownloadProgress, IConnectionFailed
{
    [Space]
    public GameObject bootCanvas;

    private PopupWindow actionPopup { get; set; }
    private PopupWindow bootPopup { get; set; }
    public PopupWindow infoPopup { get; set; }

    void Start ()
    {
        // Start never begins a download in embedded mode, so readiness here comes only from the
        // file system.
        if (MainSettings.Instance.EMBEDDED_ASSETS) files.ForEach(setFilesReady);

        if (isReady) { loadBootScene(); }
        else if (!MainSettings.Instance.EMBEDDED_ASSETS) startDownload();

        if (bootCanvas) bootCanvas.SetActive(!isReady);

        GL.Clear(true, true, Color.black);
    }

    private void setFilesReady(DLC dlc)
    {
        string path = Path.Combine(MainSettings.Instance.DEFAULT_PATH, dlc.fileName).Replace("\\", "/");
        // The folder checked is the file's base name under DEFAULT_PATH, e.g. "x.bundle" maps to
        // DEFAULT_PATH/x.
        string file = MainSettings.Instance.DEFAULT_PATH + "/" + Path.GetFileNameWithoutExtension(path);
        Debug.Log(file);

        if (Directory.Exists(file))
        {
            dlc.isDownloaded = true;
            // Saved state follows the folder: it is saved when the folder exists and deleted when
            // it does not.
            SaveLoadManager.Instance.SaveDLC(dlc.fileName, dlc);
        }
        else
        {
            dlc.isDownloaded = false;
            SaveLoadManager.Instance.DeleteDLC(dlc.fileName);
        }
    }

    private void loadBootScene()
    {
        AssetBundleLoader.Instance.loadScene("BookMenu", "Assets/bookmenu", false);
    }

    public void OnDownloadStart(DownloadStartEvent e)
    {
        // If the start event fires again, the existing popup is reused.
        if (bootPopup == null)
        {
            bootPopup = PopupManager.Instance.popUp("bootPopup", null, 0f);
        }
    }

    public void OnDownloadProgress(DownloadProgressEvent e)
    {
        // Example: progress 0.423 is shown as "42 %".
        bootPopup.GetComponent<PopupWindow>().info.text = Math.Round(e.progress * 100) + " %";
    }

    public void OnDownloadComplete(DownloadCompleteEvent e)
    {
        // The scene loads only once isReady is true.
        if (isReady)
        {
            bootCanvas.SetActive(false);
            bootPopup.destroy();
            loadBootScene();
        }
    }

    public void OnConnectionFailed(ConnectionFailedEvent e)
    {
        actionPopup = PopupManager.Instance.popUp("actionPopup2", "No internet connection found!", "Probably a network error has occurred. Do you want to retry?", retryConnection, exitApplication, true);
        actionPopup.no.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "Exit";
        actionPopup.yes.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "Retry";
    }

    private void exitApplication()
    {
        Application.Quit();
    }

    private void retryConnection()
    {
        StartCoroutine(retryDownload());
    }

    private IEnumerator retryDownload()
    {
        if (infoPopup == null)
        {
            infoPopup = PopupManager.Instance.popUp("infoPopup", null, 0f);
        }
        // The notice stays up for two seconds before the download restarts.
        yield return new WaitForSeconds(2);
        infoPopup.destroy();

        startDownload();
    }
}
