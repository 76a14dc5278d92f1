/*
 * Downloads every lesson listed by the LessonDownloaders under alignPanel through the inherited
 * download machinery, reporting progress in an info popup. When assets are embedded, Awake marks
 * each entry as downloaded or not, depending on whether its folder already exists. A confirmed
 * click calls startDownload, and the download callbacks update the popup text, close it on
 * completion, or offer a retry after a connection failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using lib;
using UnityEngine.EventSystems;

public class DownloadAllLessons : DownloadFileManager, IPointerClickHandler, IDownloadStart, IDownloadProgress, IDownloadComplete, IConnectionFailed {
    public GameObject alignPanel;
    public PopupWindow actionPopup {get; set;}
    private PopupWindow notifyPopup {get; set;}
    public PopupWindow infoPopup {get; set;}
    private UpdateGroupEvent updateGroupEvent = new UpdateGroupEvent();

	public void OnPointerClick (PointerEventData eventData){
		EventManager.Instance.Dispatch (new SoundClipEvent());

		// The prompt appears only while isReady is false; once it is true, a click plays the sound
		// and nothing else.
		if(!isReady){
			actionPopup = PopupManager.Instance.popUp("actionPopup", "Download all lessons","Do you want to download all lessons?",downloadAllLessons,true);
			actionPopup.cancel.transform.GetChild(0).GetComponent<Text>().text = "No";
			actionPopup.yes.transform.GetChild(0).GetComponent<Text>().text = "Yes";
		}
	}

	private void downloadAllLessons(){
		if(infoPopup == null){
			infoPopup = PopupManager.Instance.popUp("infoPopup", null, 0);
		}
		startDownload();
	}

	void Awake(){
		foreach(Transform package in alignPanel.transform){		
			foreach(DLC dlc in package.GetComponent<LessonDownloader>().files){
				files.Add(dlc);
			}				
		}

		if(MainSettings.Instance.EMBEDDED_ASSETS)
			files.ForEach(setFilesReady);
	}

	/// <summary>
	/// Example: fileName pack.zip checks for the folder DEFAULT_PATH/pack; if it exists, the entry
	/// is marked downloaded and saved, otherwise it is marked not downloaded and its saved record
	/// is deleted.
	/// </summary>
	private void setFilesReady(DLC dlc){
		string filePath = Path.Combine(MainSettings.Instance.DEFAULT_PATH, dlc.fileName).Replace("\\", "/");

		if(System.IO.Directory.Exists(MainSettings.Instance.DEFAULT_PATH + "/" + Path.GetFileNameWithoutExtension(filePath))){
			dlc.isDownloaded = true;
			SaveLoadManager.Instance.SaveDLC<DLC>(dlc.fileName, dlc);
		}else{
			dlc.isDownloaded = false;
			SaveLoadManager.Instance.DeleteDLC(dlc.fileName);
		}
	}

	public void OnDownloadComplete(DownloadCompleteEvent e){
		EventManager.Instance.Dispatch(updateGroupEvent);

		// The update is dispatched on every completion event, but the popup is closed and the
		// notice shown only when isReady is true.
		if(isReady){
			infoPopup.destroy();
			notifyPopup = PopupManager.Instance.popUp("notifyPopup", "All lessons downloaded!", 3f);
		}
	}

	public void OnDownloadProgress(DownloadProgressEvent e){
        // Progress arrives as a fraction, so 0.456 is shown as 46 %.
        infoPopup.GetComponent<PopupWindow>().info.text = e.fileName + "  -  "+ Math.Round(e.progress * 100) +" %" ;
	}

	public void OnDownloadStart(DownloadStartEvent e){
		if(infoPopup == null){
			infoPopup = PopupManager.Instance.popUp("infoPopup", null, 0);
		}
	}

	public void OnConnectionFailed(ConnectionFailedEvent e){
		if(infoPopup != null){
			infoPopup.destroy();
		}

		actionPopup = PopupManager.Instance.popUp("actionPopup", "No internet connection found!", "Probably a network error has occurred. Do you want to retry?", retryConnection, true);
		actionPopup.yes.transform.GetChild(0).GetComponent<Text>().text = "Retry";
	}

	private void retryConnection(){
		StartCoroutine(retryDownload());
	}

	/// <summary>
	/// Keeps the info popup up for two seconds, then closes it and calls startDownload again.
	/// </summary>
	IEnumerator retryDownload(){
		if(infoPopup == null){
			infoPopup = PopupManager.Instance.popUp("infoPopup", null, 0);
		}
		yield return new WaitForSeconds(2);
		infoPopup.destroy();
		startDownload();
	}
}
