// Plain stand-in for Unity's UnityWebRequest: a real HTTP GET, run in the background and watched
// from the engine's frames.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        /// <summary>
        /// Unlike Unity's DownloadHandler and UnityWebRequest, neither class here implements
        /// IDisposable, so a using block around a request does not compile against this stub.
        /// </summary>
        internal byte[] bytes;

        public byte[] data => bytes;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// Unity exposes this enum as UnityWebRequest.Result, with a public result property; here
        /// both are private, so callers can only read isNetworkError and isHttpError.
        /// </summary>
        enum Result { InProgress, Success, ConnectionError, ProtocolError }

        readonly string url;
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        Result result = Result.InProgress;
        public string error { get; private set; }
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;
        public float downloadProgress { get; private set; }

        UnityWebRequestAsyncOperation operation;

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            operation = new UnityWebRequestAsyncOperation { webRequest = this };
            Task.Run(Fetch);
            return operation;
        }

        async Task Fetch()
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                {
                    long? total = response.Content.Headers.ContentLength;
                    var buffer = new MemoryStream();
                    using (Stream stream = await response.Content.ReadAsStreamAsync())
                    {
                        var chunk = new byte[16384];
                        int read;
                        while ((read = await stream.ReadAsync(chunk, 0, chunk.Length)) > 0)
                        {
                            buffer.Write(chunk, 0, read);
                            if (total > 0) downloadProgress = (float)buffer.Length / total.Value;
                        }
                    }
                    downloadHandler.bytes = buffer.ToArray();
                    if (response.IsSuccessStatusCode)
                    {
                        result = Result.Success;
                    }
                    else
                    {
                        result = Result.ProtocolError;
                        error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
            downloadProgress = 1f;
            operation.progress = 1f;
            operation.isDone = true;
        }

    }
}
