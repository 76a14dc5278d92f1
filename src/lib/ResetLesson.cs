/*
 * A click opens a confirmation popup, and confirming deletes the current lesson's saved data and
 * loads the LessonMenu scene from the lesson bundle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace lib {
	public class ResetLesson : MonoBehaviour, IPointerClickHandler {
		public PopupWindow actionPopup {get;set;}
		public void OnPointerClick(PointerEventData eventData) {
			actionPopup = PopupManager.Instance.popUp("actionPopup", "Reset", "This will reset your score.", doReset, true);
		}

		void doReset(){
			SaveLoadManager.Instance.DeleteLesson(SaveLoadManager.Instance.lessonID);
			AssetBundleLoader.Instance.loadScene("LessonMenu", AssetBundleLoader.Instance.LessonBundlePath, true);
		}
	}
}
