/*
 * Makes a UI button a selectable answer. A click clears the listening Answers through a shared
 * clear event, then marks this one pressed and recolours its Image and its first child's Text.
 * Listening runs only between OnEnable and OnDisable, so an Answer whose enabled flag is false
 * keeps its colours and IsPressed through a clear.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace lib {
	public class Answer : MonoBehaviour, IPointerClickHandler {
	    public bool IsTrue; 
	    public Color32 selectedColor = new Color32(145,145,200,255);
		public Color32 selectedTextColor = new Color32(255,255,255,255);
	    public Color32 clearSelectedColor = new Color32(145,145,200,255);
		public Color32 clearSelectedTextColor = new Color32(255,255,255,255);
		public AudioClip clickSound;

		ClearAnswerEvent clearAnswerEvent = new ClearAnswerEvent();

		public bool IsPressed {get;set;}

		void Awake() {
			IsPressed = false;
		}

		public void OnPointerClick(PointerEventData eventData) {
			// Sent before this answer is marked, because its own ClearAnswer listener resets
			// IsPressed and the colours.
			EventManager.Instance.Dispatch(clearAnswerEvent);
			IsPressed = true;
			GetComponent<Image>().color = selectedColor;
			transform.GetChild(0).GetComponent<Text>().color = selectedTextColor;
			if(enabled) {
				EventManager.Instance.Dispatch(new SoundClipEvent() {audioClip = clickSound});
			}
		}

		private void ClearAnswer(ClearAnswerEvent e) {
			ClearIt();
		}

		public void ClearIt() {
			enabled = true;
			IsPressed = false;
			GetComponent<Image>().color = clearSelectedColor;
			transform.GetChild(0).GetComponent<Text>().color = clearSelectedTextColor;
		}

		void OnEnable() {
			EventManager.Instance.AddListener<ClearAnswerEvent>(ClearAnswer);
		}
		void OnDisable() {
			EventManager.Instance.RemoveListener<ClearAnswerEvent>(ClearAnswer);
		}
	}

	public class ClearAnswerEvent : CustomEvent {
		
	}
}
