using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace lib {
	/// <summary>
	/// Shows one of the activity's objects at a time. A click moves on to the next one, back to the
	/// first after the last, and the activity hears of every change through a SwitchEvent.
	/// </summary>
	public class SwitchPanel : MonoBehaviour, IPointerClickHandler {
		List<GameObject> objects = new List<GameObject>();
		int current;

		/// <summary>
		/// Shows the first object; the SwitchEvent lets the activity fit its extras to it.
		/// </summary>
		public void Init(List<GameObject> activityObjects) {
			objects = activityObjects;
			current = 0;
			Show();
		}

		public void OnPointerClick(PointerEventData eventData) {
			if(objects.Count == 0)
				return;
			current = (current + 1) % objects.Count;
			Show();
		}

		void Show() {
			for(int i = 0; i < objects.Count; i++) {
				objects[i].SetActive(i == current);
			}
			EventManager.Instance.Dispatch(new SwitchEvent());
		}
	}
}
