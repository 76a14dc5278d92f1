/*
 * Undoes a pairing. CancelPair shrinks this pair object to zero. OnCompleteScaleMin then returns
 * each Wing and Bubble child to the parent and local transform it recorded at start, dispatches
 * one UnpairEvent and destroys the pair. Wings pop back in with a scale tween, and Bubbles are
 * deactivated.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace lib
{
	// Pair when combo
	public class PairWheel : Pair {
		UnpairEvent unpairEvent = new UnpairEvent();
		Transform aChild;
		
		// ------------------------------ SHRINK TO ZERO SCALE
		public override void CancelPair() {
			// iTween calls OnCompleteScaleMin by name on this object when the 0.3 second shrink
			// ends.
			iTween.ScaleTo(gameObject, iTween.Hash(
           		"scale", new Vector3(0f, 0f, 0f),
				"time", 0.3f,
				"islocal", true,
				"onComplete", "OnCompleteScaleMin"
			));
		}

		// ------------------------------ ON SHRINK COMPLETE
		void OnCompleteScaleMin() {
			
			// Child 0 is taken each time, because reparenting it moves the next child down to
			// index 0.
			while(transform.childCount != 0) {
				aChild = transform.GetChild(0);
					
				// If Word
				if(aChild.GetComponent<Wing>()) {
					aChild.GetComponent<Wing>().paired = false;
					aChild.SetParent(aChild.GetComponent<Wing>().startParent);
					aChild.localRotation = aChild.GetComponent<Wing>().startRotation;
					aChild.localPosition = aChild.GetComponent<Wing>().startPosition;
					aChild.localScale = aChild.GetComponent<Wing>().startScale;
					aChild.GetComponent<Image>().color = new Color32(200,70,60,0);
					iTween.ScaleFrom(aChild.gameObject, iTween.Hash(
						"scale", new Vector3(0f, 0f, 0f),
						"time", 0.5f,
						"islocal", true
					));
				}
				// If Bubble
				if(aChild.GetComponent<Bubble>()) {
					// Read before SetParent moves the bubble away; the event keeps only the last
					// bubble's target and parent.
					unpairEvent.parent = aChild.transform.parent.gameObject;
					aChild.GetComponent<Bubble>().paired = false; 
					aChild.SetParent(aChild.GetComponent<Bubble>().startParent);
					aChild.localRotation = aChild.GetComponent<Bubble>().startRotation;
					aChild.localPosition = aChild.GetComponent<Bubble>().startPosition;
					aChild.localScale = aChild.GetComponent<Bubble>().startScale;
					aChild.gameObject.SetActive(false);
					unpairEvent.target = aChild.gameObject;
				}
				}
		
			// Fire UnpairEvent
			gameObject.SetActive(false);
			// The object is already inactive when the event goes out, and it is destroyed
			// afterwards.
			EventManager.Instance.Dispatch(unpairEvent);
			Destroy(gameObject);
		}
	}

	public class UnpairEvent : CustomEvent {
		public GameObject target {get;set;}
		public GameObject parent {get;set;}
	}

	public class RotateWheelEvent : CustomEvent {
		public GameObject currentWing {get;set;}
	}
}
