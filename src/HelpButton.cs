/*
 * Plays its click sound and opens the manual popup on each click.
 */
using lib;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HelpButton : MonoBehaviour, IPointerClickHandler {

	public AudioClip clickSound;
	
	public void OnPointerClick(PointerEventData eventData)
	{
		EventManager.Instance.Dispatch(new SoundClipEvent {audioClip = clickSound});
		
		//load manual popup
		PopupManager.Instance.popUp("manualPopup", "");
	}
}
