namespace lib {
	/// <summary>
	/// Saved progress of a multiple choice: one entry per panel, in panel order, telling whether the
	/// panel was answered right.
	/// </summary>
	[System.Serializable]
	public class MChoiceSave : BaseActivitySave {
	}
}
