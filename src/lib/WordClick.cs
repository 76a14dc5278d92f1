using UnityEngine;

namespace lib {
	/// <summary>
	/// A word of a click sentence (SentenceClick); wordColor is its own box color, given back to it
	/// when it returns to its sentence.
	/// </summary>
	public class WordClick : Word {
		public Color32 wordColor = new Color32(255, 255, 255, 255);
	}
}
