/// <summary>
/// Serializable progress record for one activity: its scene, name, score out of a total, attempts
/// and status flags.
/// </summary>
[System.Serializable]
public class ActivityData
{
	public string sceneID;
	public string name;
	public int score;
	public int totalScore;
	public int attempts;

	public bool isChecked;
	public bool isCompleted;
	public bool isActivity;
    public bool infoShow;
    public bool showOnScore;
}
