using System.Collections.Generic;
using UnityEngine;

namespace lib {
	/// <summary>
	/// Base of the activity templates (MChoice, Unscramble); not the quiz MainManager of the global
	/// namespace. It holds the activity's objects and its progress record and hears the check,
	/// restart and switch events for the template.
	/// </summary>
	public class MainManager : MonoBehaviour {
		public List<GameObject> ActivityObjects = new List<GameObject>();
		public ActivityData activityData;

		NextActivityEvent nextActivityEvent = new NextActivityEvent();

		/// <summary>
		/// Templates call this once activityData is set, so every check has a record to write to.
		/// </summary>
		public virtual void Start() {
			EventManager.Instance.AddListener<CheckEvent>(Check);
			EventManager.Instance.AddListener<RestartEvent>(Restart);
			EventManager.Instance.AddListener<SwitchEvent>(OnSwitch);
		}

		public virtual void OnCheck(CheckEvent e) {
		}

		public virtual void OnRestart(RestartEvent e) {
		}

		/// <summary>
		/// The SwitchPanel has already shown the next object when this runs.
		/// </summary>
		public virtual void OnSwitch(SwitchEvent e) {
		}

		/// <summary>
		/// The template scores first; the record then marks the check, counts the attempt and notes
		/// a full score, and the next activity is let open.
		/// </summary>
		private void Check(CheckEvent e) {
			OnCheck(e);
			activityData.isChecked = true;
			activityData.attempts++;
			if(activityData.score == activityData.totalScore)
				activityData.isCompleted = true;
			nextActivityEvent.isEnabled = true;
			EventManager.Instance.Dispatch(nextActivityEvent);
		}

		/// <summary>
		/// A restarted activity is no longer checked, so its knobs are not colored on the next load.
		/// </summary>
		private void Restart(RestartEvent e) {
			OnRestart(e);
			activityData.isChecked = false;
		}

		protected void OnDisable() {
			EventManager.Instance.RemoveListener<CheckEvent>(Check);
			EventManager.Instance.RemoveListener<RestartEvent>(Restart);
			EventManager.Instance.RemoveListener<SwitchEvent>(OnSwitch);
		}
	}
}
