/*
 * Runs a multiple-choice activity. Each activity object is a panel of Answer buttons with a
 * McPanel flag that says whether the panel is solved. Start restores the saved flags, locks solved
 * panels and shuffles button positions. A check scores and locks panels whose pressed answer is
 * true and clears the rest, and a restart unlocks them all. Save.sentences holds one isCorrect
 * entry per panel, in ActivityObjects order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace lib {
	public class MChoice : MainManager {
		public bool allowSuflle = true;
		public MChoiceSave Save = new MChoiceSave();
		public Color32 correctAnswerColor = new Color32(125,255,0,255);
		public Color32 correctAnswerTextColor = new Color32(255,255,255,255);

		public SceneData SD;

		public override void Start() {
			ActivityObjects.ForEach(EnableActivityObjects);
			SD = (SceneData) FindObjectOfType(typeof(SceneData));
			activityData = SD.activityData;
			// The save is keyed by lessonID plus sceneID, and OnDestroy writes it back under the
			// same key.
			SaveLoadManager.Instance.Load<MChoiceSave>(SD.lessonID+SD.sceneID, Save);
			base.Start();
			LoadActivity ();
			FindObjectOfType<SwitchPanel>().Init(ActivityObjects);
			Shuffle ();

			if(activityData.isChecked){
				EventManager.Instance.Dispatch(new ColorKnobEvent());
			}
		}

		private void EnableActivityObjects(GameObject obj) {
			obj.SetActive(true);
		}
			
		private void LoadActivity() {
			if (Save.sentences.Count != 0) {
				ActivityObjects.ForEach (LoadSentencesSave);
			}

			ActivityObjects.ForEach (DisableObjects);
		}

		private void LoadSentencesSave(GameObject obj) {
			// Entries are matched to panels by position, so the saved list needs one entry per
			// panel in ActivityObjects order.
			obj.GetComponent<McPanel> ().isCorrect = Save.sentences [ActivityObjects.IndexOf (obj)].isCorrect;
			if (obj.GetComponent<McPanel> ().isCorrect == true) {
				obj.AddComponent<CorrectKnob> ();
				colorCorrectAnswer(obj.transform);
			}
		}

		private void colorCorrectAnswer(Transform mc) {
			foreach(Transform button in mc) {
				if(button.GetComponent<Answer>() && button.GetComponent<Answer>().IsTrue == true) {
						// Setting IsPressed makes a later OnCheck find this true answer pressed,
						// so a panel restored as solved is scored again.
						button.GetComponent<Answer>().IsPressed = true;
						button.GetComponent<Image>().color = correctAnswerColor;
						button.transform.GetChild(0).GetComponent<Text>().color = correctAnswerTextColor;
				}
			}
		}

		public override void OnCheck(CheckEvent e){
			activityData.score = 0;
			// Order matters: CheckIfCorrect sets isCorrect before DisableObjects locks those
			// panels and ClearWrong resets the others, and the save is then rebuilt from the final
			// flags. Example: three panels with the true answer pressed in two gives score 2.
			ActivityObjects.ForEach(CheckIfCorrect);
			ActivityObjects.ForEach(DisableObjects);
			ActivityObjects.ForEach(ClearWrong);
			Save.sentences.Clear();
			ActivityObjects.ForEach(SaveSentences);
		}

		private void SaveSentences(GameObject obj) {
			SentenceSave sentence = new SentenceSave ();
			sentence.isCorrect = obj.GetComponent<McPanel> ().isCorrect;
			Save.sentences.Add (sentence);
		}

		private void ClearWrong(GameObject mc) {
			foreach(Transform button in mc.transform) {
				if(button.GetComponent<Answer>() && mc.GetComponent<McPanel>().isCorrect == false) {
					button.GetComponent<Answer>().ClearIt();
				}
			}
		}

		private void DisableObjects(GameObject mc) {
			foreach(Transform button in mc.transform) {
				if(button.GetComponent<Answer>() && mc.GetComponent<McPanel>().isCorrect == true) {
					button.GetComponent<Answer>().enabled = false;
					if(button.GetComponent<Answer>().IsTrue == true) {
						button.GetComponent<Image>().color = correctAnswerColor;
						button.transform.GetChild(0).GetComponent<Text>().color = correctAnswerTextColor;
					}
				}
			}
		}

		private void CheckIfCorrect(GameObject mc) {
			foreach(Transform button in mc.transform) {
				if(button.GetComponent<Answer>() && button.GetComponent<Answer>().IsPressed == true && button.GetComponent<Answer>().IsTrue == true) {
					// A solved panel's Answers are disabled but never cleared, so its true answer
					// stays pressed and it scores on every check.
					mc.GetComponent<McPanel>().isCorrect = true;
					mc.AddComponent<CorrectKnob>();
					activityData.score++;
				}
			}
		}

		public override void OnRestart(RestartEvent e){
			// Shuffle only moves positions, so it can run before the answers are reset.
			Shuffle();
			ActivityObjects.ForEach(ResetAnswers);
			Save.sentences.Clear();
			ActivityObjects.ForEach(SaveSentences);
		}

		private void ResetAnswers(GameObject mc) {
			mc.GetComponent<McPanel>().isCorrect = false;
					foreach(Transform button in mc.transform) {
						if(button.GetComponent<Answer>()) {
							button.GetComponent<Answer>().ClearIt();

					}	
			}
		}

		public virtual void Shuffle(){
			if(allowSuflle == true) {
				foreach(GameObject MC in ActivityObjects) {
					List<Vector3> buttonPosList = new List<Vector3>();
					foreach(Transform button in MC.transform) {
						if(button.GetComponent<Answer>()) {
							buttonPosList.Add(button.localPosition);
						}
					}

					buttonPosList.Shuffle();

					foreach(Transform button in MC.transform) {
						if(button.GetComponent<Answer>()) {
							// Answer children must start at sibling index 1, after one non-Answer
							// child. With children question, A, B, C, A takes the first shuffled
							// position. Only positions change, so sibling order and IsTrue stay
							// with each button.
							button.localPosition = buttonPosList[button.GetSiblingIndex()-1];
						}
					}
				}
			}
			
		}

		private void OnDestroy() {
			if(SD.enableSave) {
				SaveLoadManager.Instance.Save<MChoiceSave>(SD.lessonID+SD.sceneID, Save);
			}
		}
	}
}
