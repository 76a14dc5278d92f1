using System.Collections;
using System.Collections.Generic;
using lib;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Drives one lesson button. The button is interactable only when its files are ready; a click then
/// loads the lesson scene from its bundle. Otherwise it asks to download, shows progress in an info
/// popup and loads the lesson when the download completes. Connection failures offer a retry after
/// two seconds. While enabled, an UpdateGroupEvent from a group download re-checks readiness.
/// </summary>
public class LessonDownloader : DownloadFileManager, IPointerClickHandler, IDownloadStart, IDownloadProgress, IDownloadComplete, IConnectionFailed
{
	public string sceneName;
	public string bundlePath;

	public PopupWindow actionPopup {get; set;}
	public PopupWindow infoPopup {get; set;}

	private string packageName
	{
		// The first file's name labels the prompts, so files needs at least one entry before a
		// prompt is built.
		get { return files[0].name; }
	}
	
	protected virtual void Awake()
	{
		GetComponent<Button>().interactable = isReady;
	}
	
	public void OnPointerClick (PointerEventData eventData)
	{
		EventManager.Instance.Dispatch(new SoundClipEvent());

		// The click handler runs even when the Button is not interactable, so a lesson that is not
		// ready still reaches the download prompt.
		if (isReady)
		{
			loadLesson();
		}
		else
		{
			actionPopup = PopupManager.Instance.popUp("actionPopup", "Download " + packageName, "Do you want to download " + packageName + "?", startDownloadFile, true);
			actionPopup.cancel.transform.GetChild(0).GetComponent<Text>().text = "No";
			actionPopup.yes.transform.GetChild(0).GetComponent<Text>().text = "Yes";
		}
	}
	
	void startDownloadFile()
	{
		if (infoPopup == null)
		{
			infoPopup = PopupManager.Instance.popUp("infoPopup");
		}

		startDownload();
	}

	void loadLesson()
	{
		AssetBundleLoader.Instance.loadScene(sceneName, bundlePath, true);
	}

	#region Event Subscribtions
	public void OnDownloadComplete (DownloadCompleteEvent e)
	{
		// Unlocks the button and closes the progress popup before loading, since the files are now
		// present.
		GetComponent<Button>().interactable = true;
		infoPopup.destroy();
		loadLesson();
	}

	public void OnDownloadProgress (DownloadProgressEvent e)
	{
		// For example, a progress of 0.5 shows as "50 %".
		infoPopup.GetComponent<PopupWindow>().info.text = e.fileName + "  -  " + System.Math.Round(e.progress * 100, 0) + " %";
	}

	public void OnDownloadStart (DownloadStartEvent e)
	{
		if (infoPopup == null)
		{
			infoPopup = PopupManager.Instance.popUp("infoPopup");
		}
	}
	
	public void OnConnectionFailed (ConnectionFailedEvent e)
	{
		if (infoPopup != null)
		{
			infoPopup.destroy();
		}

		actionPopup = PopupManager.Instance.popUp("actionPopup", "No internet connection found!", "Probably a network error has occurred. Do you want to retry?", retryConnection, true);
		actionPopup.yes.transform.GetChild(0).GetComponent<Text>().text = "Retry";
	}
	
	private void retryConnection()
	{
		StartCoroutine(retryDownload());
	}

	IEnumerator retryDownload()
	{
		if (infoPopup == null)
		{
			infoPopup = PopupManager.Instance.popUp("infoPopup");
		}

		// Keeps the info popup up for two seconds before closing it and starting the download
		// again.
		yield return new WaitForSeconds(2f);
		
		infoPopup.destroy();
		startDownload();
	}
	#endregion

	#region EventManager
	void OnEnable()
	{
		// Re-checks on every enable, because UpdateGroupEvent is not heard while disabled.
		GetComponent<Button>().interactable = isReady;
		EventManager.Instance.AddListener<UpdateGroupEvent>(updateGroupButtons);
	}

	void OnDisable()
	{
		EventManager.Instance.RemoveListener<UpdateGroupEvent>(updateGroupButtons);
	}

	void updateGroupButtons(UpdateGroupEvent e)
	{
		GetComponent<Button>().interactable = isReady;
	}
	#endregion
}
