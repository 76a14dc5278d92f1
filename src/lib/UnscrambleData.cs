using System.Collections.Generic;
using UnityEngine;

namespace lib {
	/// <summary>
	/// The sentences of an unscramble scene, set in the Inspector. A sentence gives its parts separated
	/// by "|", the last part being its fixed ending: "I|am|here|." gives three words and ".".
	/// nonCapitalized and staticFirst hold sentence indexes: sentences whose first word keeps its
	/// case, and sentences whose first word stays in place. extraSentences[i] is shown in the extra
	/// panel while sentence i is shown.
	/// </summary>
	public class UnscrambleData : MonoBehaviour {
		public List<string> listOfSentences = new List<string>();
		public List<int> nonCapitalized = new List<int>();
		public List<int> staticFirst = new List<int>();
		public List<string> extraSentences = new List<string>();
	}
}
