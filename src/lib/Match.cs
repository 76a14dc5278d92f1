using System.Collections.Generic;
using UnityEngine;

namespace lib {
	/// <summary>
	/// A matching activity. Two Singles picked one after the other with the same pairId are put under
	/// a new pair object and handed to readyPair; a wrong second pick clears both.
	/// </summary>
	public class Match : MonoBehaviour {
		// Needs an Image, which readyPair may recolor.
		public GameObject pairPrefab;
		public List<GameObject> listOfPairs = new List<GameObject>();

		// The pair being made; readyPair works on it.
		protected GameObject currentPair;
		Single picked;
		int singles;
		NextActivityEvent nextActivityEvent = new NextActivityEvent();

		protected void Start() {
			singles = GetComponentsInChildren<Single>().Length;
		}

		public void Select(Single single) {
			if(picked == null || picked == single) {
				picked = single;
				return;
			}
			if(picked.pairId == single.pairId) {
				currentPair = Instantiate(pairPrefab, transform);
				picked.transform.SetParent(currentPair.transform, false);
				single.transform.SetParent(currentPair.transform, false);
				picked = null;
				readyPair(currentPair);
			}
			else {
				ClearEffects(picked);
				ClearEffects(single);
				picked = null;
			}
		}

		/// <summary>
		/// The plain form only records the pair; templates override it to place and animate the
		/// pair, then call OnCompleteScale.
		/// </summary>
		public virtual void readyPair(GameObject currentpair) {
			listOfPairs.Add(currentpair);
			OnCompleteScale(currentpair);
		}

		/// <summary>
		/// Called on each frame of a pair's scale tween; the plain form needs nothing then.
		/// </summary>
		public virtual void OnUpdateScale(GameObject pair) {
		}

		/// <summary>
		/// Once every Single is in a pair the activity is complete and the next one may open.
		/// </summary>
		public virtual void OnCompleteScale(GameObject pair) {
			if(listOfPairs.Count * 2 == singles) {
				nextActivityEvent.isEnabled = true;
				EventManager.Instance.Dispatch(nextActivityEvent);
			}
		}

		void ClearEffects(Single single) {
			if(single.fillEffect) single.FillAmountEffect(0);
			if(single.alphaEffect) single.AlphaOverEffect(0);
		}
	}
}
