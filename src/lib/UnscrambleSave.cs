namespace lib {
	/// <summary>
	/// Saved progress of an unscramble: one entry per sentence, in sentence order, with its text and
	/// whether it was put right.
	/// </summary>
	[System.Serializable]
	public class UnscrambleSave : BaseActivitySave {
	}
}
