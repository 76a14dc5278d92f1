/*
 * Gathers the DLC entries of every LessonDownloader found on the children of alignPanel, and on
 * click asks for confirmation before deleting them all. Confirming runs deleteAllLessons, which
 * clears each entry's downloaded flag and removes its saved record and lesson through
 * SaveLoadManager. It then broadcasts an UpdateGroupEvent and shows a notice with a 3f duration
 * argument.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using lib;
using UnityEngine.EventSystems;

public class DeleteAllLessons : MonoBehaviour, IPointerClickHandler {
    public GameObject alignPanel;
    public PopupWindow actionPopup {get; set;}
    private PopupWindow notifyPopup {get; set;}
    private UpdateGroupEvent updateGroupEvent = new UpdateGroupEvent();
    public List<DLC> files;

	public void OnPointerClick (PointerEventData eventData){
		EventManager.Instance.Dispatch (new SoundClipEvent());

		actionPopup = PopupManager.Instance.popUp("actionPopup", "Delete all lessons","Do you want to delete all lessons?",deleteAllLessons,true);

		actionPopup.cancel.transform.GetChild(0).GetComponent<Text>().text = "No";
		actionPopup.yes.transform.GetChild(0).GetComponent<Text>().text = "Yes";
	}

	private void deleteAllLessons(){
		files.ForEach(deleteDLC);

		EventManager.Instance.Dispatch(updateGroupEvent);
		notifyPopup = PopupManager.Instance.popUp("notifyPopup", "All lessons deleted!", 3f);
	}

	private void deleteDLC(DLC dlc){
		dlc.isDownloaded = false;
		SaveLoadManager.Instance.DeleteDLC(dlc.fileName);
		SaveLoadManager.Instance.DeleteLesson(dlc.id);
	}

	void Awake(){
		// Entries are appended rather than replacing the list, so any already in files stay, and
		// each child must carry a LessonDownloader.
		foreach(Transform package in alignPanel.transform){		
			foreach(DLC dlc in package.GetComponent<LessonDownloader>().files){
				files.Add(dlc);
			}				
		}
	}
}
