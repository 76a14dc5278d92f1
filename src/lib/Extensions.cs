using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace lib {
	/// <summary>
	/// Small helpers shared by the activity templates and the quiz games.
	/// </summary>
	public static class Extensions {
		/// <summary>
		/// Leaves no option chosen: a last "..." option is chosen, without a change event, and
		/// dropped, so the value points past the options and picking any of them, the first
		/// included, is a change the dropdown shows and reports.
		/// </summary>
		public static void ChooseNone(this Dropdown dropdown) {
			dropdown.AddOptions(new List<string> { "..." });
			dropdown.SetValueWithoutNotify(dropdown.options.Count - 1);
			dropdown.options.RemoveAt(dropdown.options.Count - 1);
		}

		/// <summary>
		/// Shuffles the list in place with the engine's Random, every order being equally likely.
		/// </summary>
		public static void Shuffle<T>(this List<T> list) {
			for(int i = list.Count - 1; i > 0; i--) {
				int j = Random.Range(0, i + 1);
				T temp = list[i];
				list[i] = list[j];
				list[j] = temp;
			}
		}

		public static string UppercaseFirst(this string text) {
			if(string.IsNullOrEmpty(text))
				return text;
			return char.ToUpper(text[0]) + text.Substring(1);
		}

		public static string LowercaseFirst(this string text) {
			if(string.IsNullOrEmpty(text))
				return text;
			return char.ToLower(text[0]) + text.Substring(1);
		}

		/// <summary>
		/// Sets the alpha, 0 to 255, of the object's own Image and leaves its text alone: 0 hides a
		/// word's box so only the word shows, 255 brings the box back.
		/// </summary>
		public static void SetAlpha(this GameObject obj, int alpha) {
			Image image = obj.GetComponent<Image>();
			Color32 color = image.color;
			color.a = (byte)alpha;
			image.color = color;
		}
	}
}
