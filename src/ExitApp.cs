/*
 * Quits the application on a pointer click; the editor ignores the call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using lib;
using UnityEngine.EventSystems;

public class ExitApp : MonoBehaviour, IPointerClickHandler {
	public void OnPointerClick (PointerEventData eventData){
		Application.Quit();
	}
}
