using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace lib {
	/// <summary>
	/// One item of a matching activity. A click marks it with its effects and hands it to the Match
	/// above it, which pairs two items of the same pairId.
	/// </summary>
	public class Single : MonoBehaviour, IPointerClickHandler {
		public int pairId;
		public bool fillEffect;
		public bool alphaEffect;
		// The image drawn over the item that the effects act on.
		public Image effectImage;

		public void OnPointerClick(PointerEventData eventData) {
			// Paired items are disabled, so they take no more clicks.
			if(!enabled)
				return;
			if(fillEffect) FillAmountEffect(1);
			if(alphaEffect) AlphaOverEffect(1);
			GetComponentInParent<Match>().Select(this);
		}

		public void FillAmountEffect(float amount) {
			effectImage.fillAmount = amount;
		}

		public void AlphaOverEffect(float alpha) {
			Color color = effectImage.color;
			color.a = alpha;
			effectImage.color = color;
		}
	}
}
