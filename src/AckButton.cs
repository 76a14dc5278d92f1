/*
 * Handles a pointer click by dispatching a sound event carrying clickSound, then asks PopupManager
 * for the popup named acknowPopup.
 */
using UnityEngine;
using UnityEngine.UI;
using lib;
using UnityEngine.EventSystems;

public class AckButton : MonoBehaviour, IPointerClickHandler {
    public AudioClip clickSound;

	public void OnPointerClick (PointerEventData eventData){
		EventManager.Instance.Dispatch (new SoundClipEvent{ audioClip = clickSound});

		PopupManager.Instance.popUp("acknowPopup", "", 0f);
	}
}
