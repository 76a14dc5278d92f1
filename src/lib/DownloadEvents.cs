namespace lib
{
    /// <summary>
    /// A pack starts downloading.
    /// </summary>
    public class DownloadStartEvent : CustomEvent
    {
    }

    /// <summary>
    /// progress runs from 0 to 1 for the pack named fileName.
    /// </summary>
    public class DownloadProgressEvent : CustomEvent
    {
        public string fileName;
        public float progress;
    }

    /// <summary>
    /// A pack is downloaded and unpacked; one event per pack.
    /// </summary>
    public class DownloadCompleteEvent : CustomEvent
    {
    }

    /// <summary>
    /// A pack could not be fetched; the remaining ones were not tried.
    /// </summary>
    public class ConnectionFailedEvent : CustomEvent
    {
    }
}
