namespace lib
{
    /// <summary>
    /// Implemented by a DownloadFileManager that wants to hear of this step of its own downloads.
    /// </summary>
    public interface IConnectionFailed
    {
        void OnConnectionFailed(ConnectionFailedEvent e);
    }
}
