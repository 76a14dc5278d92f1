namespace lib
{
    /// <summary>
    /// A downloadable lesson pack: fileName is the archive on the content server, unpacked into a
    /// folder of the same name without extension. id is the lesson whose saves go with it.
    /// </summary>
    [System.Serializable]
    public class DLC
    {
        public string id;
        public string name;
        public string fileName;
        public bool isDownloaded;
    }
}
