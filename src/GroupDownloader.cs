using System.Collections;
using System.Collections.Generic;
using lib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Downloads a whole lesson group as one package. While enabled, it takes its package name and file
/// list from each SetGroupEvent. If the files are not ready, a click asks before downloading, and
/// an info popup then shows per-file progress. On completion it broadcasts UpdateGroupEvent so
/// lesson buttons refresh. On a connection failure it offers a retry that waits two seconds and
/// then starts again.
/// </summary>
public class GroupDownloader : DownloadFileManager, IPointerClickHandler, IDownloadStart, IDownloadProgress, IDownloadComplete, IConnectionFailed
{
	private UpdateGroupEvent updateGroupEvent = new UpdateGroupEvent();
	
	private string packageName;
	public PopupWindow actionPopup {get; set;}
	public PopupWindow infoPopup {get; set;}

	public void OnPointerClick(PointerEventData eventData)
	{
		EventManager.Instance.Dispatch(new SoundClipEvent());

		// When the files are already ready, a click only plays the sound.
		if (!isReady)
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

	#region Event Subscribtions
	public void OnDownloadComplete (DownloadCompleteEvent e)
	{
		EventManager.Instance.Dispatch(updateGroupEvent);

		// The info popup closes only if isReady is true after completion.
		if (isReady)
		{
			infoPopup.destroy();
		}
	}

	public void OnDownloadProgress (DownloadProgressEvent e)
	{
		// Progress is a fraction from 0 to 1; 0.456 shows as "46 %".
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

		// Keeps the info popup up for two seconds before closing it and restarting the download.
		yield return new WaitForSeconds(2f);
		
		infoPopup.destroy();
		startDownload();
	}
	#endregion

	#region EventManager
	void OnEnable()
	{
		EventManager.Instance.AddListener<SetGroupEvent>(onGroupSet);
	}

	void OnDisable()
	{
		EventManager.Instance.RemoveListener<SetGroupEvent>(onGroupSet);
	}

	void onGroupSet(SetGroupEvent e)
	{
		packageName = e.packageName;
		// Copies the list, because GroupButton clears and refills the same event list each time it
		// opens.
		files = new List<DLC>(e.DLCList);
	}
	#endregion
}
