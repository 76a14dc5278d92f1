/*
 * Turns a wheel of child wings one step per click. It announces the wing now at the front through
 * one reused RotateWheelEvent, in Start and again after each click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace lib {
	public class Wheel : MonoBehaviour, IPointerClickHandler {
		public int words = 5;

		float angle;
		float z;
		List<GameObject> Wings = new List<GameObject>();

		public GameObject currentWing {get;set;}
		public int wingIndex {get;set;}

		RotateWheelEvent rotateWheelEvent = new RotateWheelEvent();

		void Awake() {
			// Uses integer division: words 5 gives -72 degrees a step. words must be nonzero and
			// should match the child count.
			angle = -360/words;

			foreach (Transform child in transform) {
				Wings.Add(child.gameObject);
			}

			wingIndex = 0;
			currentWing = Wings[wingIndex];
		}

		void Start() {
			rotateWheelEvent.currentWing = currentWing;
			EventManager.Instance.Dispatch(rotateWheelEvent);
		}

		public void OnPointerClick(PointerEventData eventData) {
			wingIndex += 1;

			if(wingIndex > Wings.Count-1)
				wingIndex = 0;

			// With -72 steps, z runs from -72 to -360, then resets so the next target is -72.
			if(z == -360) {
				z = 0;
			}

			iTween.RotateTo(gameObject, iTween.Hash(
				"rotation", new Vector3(0f, 0f, z+angle),
				"time", 1.0f,
				"islocal", true
			));
			z+=angle;
			currentWing = Wings[wingIndex];

			rotateWheelEvent.currentWing = currentWing;
			EventManager.Instance.Dispatch(rotateWheelEvent);
		}
	}
}
