using UnityEngine;
using UnityEngine.EventSystems;

namespace lib {
	/// <summary>
	/// A movable word of a sentence. A click picks it; a click on another word of the same sentence
	/// puts the picked word in that word's place. Disabled words (locked or a fixed first word) take
	/// no part.
	/// </summary>
	public class Word : MonoBehaviour, IPointerClickHandler {
		// The word waiting for its new place, one for the whole activity.
		static Word picked;

		public void OnPointerClick(PointerEventData eventData) {
			if(!enabled)
				return;
			// A second click on the same word drops it; a word of another sentence is picked instead.
			if(picked == this) {
				picked = null;
				return;
			}
			if(picked == null || !picked.enabled || picked.transform.parent != transform.parent) {
				picked = this;
				return;
			}
			picked.transform.SetSiblingIndex(transform.GetSiblingIndex());
			picked = null;
		}
	}
}
