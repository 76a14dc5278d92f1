using UnityEngine;
using UnityEngine.EventSystems;

namespace lib {
	/// <summary>
	/// A pair made of the objects under it. A click takes it apart; each kind of pair puts its
	/// objects back its own way in CancelPair.
	/// </summary>
	public class Pair : MonoBehaviour, IPointerClickHandler {
		public void OnPointerClick(PointerEventData eventData) {
			CancelPair();
		}

		public virtual void CancelPair() {
		}
	}
}
