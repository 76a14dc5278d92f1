using UnityEngine;
using UnityEngine.EventSystems;

namespace lib {
	/// <summary>
	/// The template's check button, or its restart button when restart is set: a click asks the
	/// running activity to check its answers or to start over.
	/// </summary>
	public class ActivityButton : MonoBehaviour, IPointerClickHandler {
		public bool restart;

		public void OnPointerClick(PointerEventData eventData) {
			if(restart)
				EventManager.Instance.Dispatch(new RestartEvent());
			else
				EventManager.Instance.Dispatch(new CheckEvent());
		}
	}
}
