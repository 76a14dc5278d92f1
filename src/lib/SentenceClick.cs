/*
 * While enabled, listens for RemoveWordEvent and takes back any target that has a WordClick. The
 * word is reparented under this sentence and restyled with padding 20, grey text and its own
 * wordColor, and its WordClick is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace lib {
	public class SentenceClick : Sentence {
		private void removeWord(RemoveWordEvent e) {
			if(e.target.GetComponent<WordClick>()) {
				e.target.transform.SetParent(transform);
				setWords(e.target);
			}
		} 

		private void setWords(GameObject wordClick) {
			wordClick.GetComponent<HorizontalLayoutGroup>().padding.right = 20;
			wordClick.GetComponent<HorizontalLayoutGroup>().padding.left = 20;
			wordClick.transform.GetChild(0).GetComponent<Text>().color = new Color32(100, 100, 100, 255);
			wordClick.GetComponent<Image>().color = wordClick.GetComponent<WordClick>().wordColor;
			wordClick.GetComponent<WordClick>().enabled = true;
			// Plays the pop-in only when no tween is already running on the word.
			if(iTween.Count(wordClick) == 0) {
				iTween.ScaleFrom(wordClick, iTween.Hash(
					"scale", new Vector3(0f, 0f, 0f),
					"time", 0.5f
				));
			}
		}

		void OnEnable() {
			EventManager.Instance.AddListener<RemoveWordEvent>(removeWord);
		}
		void OnDisable() {
			EventManager.Instance.RemoveListener<RemoveWordEvent>(removeWord);
		}
	}
}
