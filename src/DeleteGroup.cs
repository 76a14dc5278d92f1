/*
 * Deletes the lessons of whichever group was last announced through a SetGroupEvent, after the
 * user confirms. While enabled it listens for SetGroupEvent and copies the package name and DLC
 * list. A click plays a sound and opens a confirmation popup whose yes callback removes each DLC's
 * saved record and lesson, then dispatches UpdateGroupEvent and a notice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using lib;
using UnityEngine.EventSystems;

public class DeleteGroup : MonoBehaviour, IPointerClickHandler {
    public PopupWindow actionPopup {get; set;}
    private string packageName;
    private PopupWindow notifyPopup {get; set;}
    private UpdateGroupEvent updateGroupEvent = new UpdateGroupEvent();
    public List<DLC> files;

	public void OnPointerClick (PointerEventData eventData){
		EventManager.Instance.Dispatch (new SoundClipEvent());

		actionPopup = PopupManager.Instance.popUp("actionPopup", "Delete " + packageName, "Do you want to delete " + packageName + "?", deleteLessonGroup, true);
		actionPopup.cancel.transform.GetChild(0).GetComponent<Text>().text = "No";
		actionPopup.yes.transform.GetChild(0).GetComponent<Text>().text = "Yes";
	}

	private void deleteLessonGroup(){
		files.ForEach(deleteDLC);

		EventManager.Instance.Dispatch(updateGroupEvent);
		notifyPopup = PopupManager.Instance.popUp("notifyPopup", "Lessons deleted!", 3f);
	}

	void OnEnable(){
		EventManager.Instance.AddListener<SetGroupEvent>(onGroupSet);
	}

	void OnDisable(){
		EventManager.Instance.RemoveListener<SetGroupEvent>(onGroupSet);
	}

	void onGroupSet(SetGroupEvent e){
		packageName = e.packageName;
		// A new list is built from the event's list, so later changes to that list don't alter
		// what gets deleted here.
		files = new List<DLC>(e.DLCList);
	}

	void deleteDLC(DLC dlc){
		dlc.isDownloaded = false;
		SaveLoadManager.Instance.DeleteDLC(dlc.fileName);
		SaveLoadManager.Instance.DeleteLesson(dlc.id);
	}
}
