namespace lib
{
    /// <summary>
    /// One scene of a lesson as set in LessonSetup's Inspector; total is its highest score.
    /// </summary>
    [System.Serializable]
    public class LessonObject
    {
        public string sceneID;
        public string name;
        public int total;
        public bool isActivity;
        public bool showOnScore;
    }
}
