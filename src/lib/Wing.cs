/*
 * Records a wing's starting parent, local position, scale and rotation in Awake, so PairWheel can
 * put it back when a pair is cancelled.
 */
using UnityEngine;

namespace lib {
	public class Wing : MonoBehaviour {

		public int pairId;

		public bool paired {get;set;}
		public Vector3 startPosition {get;set;}
		public Vector3 startScale {get;set;}
		public Quaternion startRotation {get;set;}
		public Transform startParent {get;set;}

		void Awake() {
			startParent = transform.parent;
			startPosition = transform.localPosition;
			startScale = transform.localScale;
			startRotation = transform.localRotation;
			paired = false;
		}

	}
}
