/*
 * Holds a sentence's expected text and whether it was solved.
 */
using UnityEngine;

namespace lib {
	public class Sentence : MonoBehaviour {
		public string stringText;
		public bool isCorrect;
	}
}
