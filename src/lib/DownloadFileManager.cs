using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.Networking;

namespace lib
{
    /// <summary>
    /// Base of the objects that download lesson packs. Each pack not yet downloaded is fetched as
    /// a zip from MainSettings.SERVER_URL + fileName, unpacked to DEFAULT_PATH/&lt;fileName without
    /// extension&gt; and recorded through SaveLoadManager.SaveDLC. A subclass hears of each step by
    /// implementing IDownloadStart, IDownloadProgress, IDownloadComplete or IConnectionFailed.
    /// </summary>
    public class DownloadFileManager : MonoBehaviour
    {
        public List<DLC> files = new List<DLC>();

        /// <summary>
        /// True when every file is downloaded. Records saved earlier, by another object or an
        /// earlier run, are read into the files first.
        /// </summary>
        public bool isReady
        {
            get
            {
                files.ForEach(readRecord);
                return files.TrueForAll(dlc => dlc.isDownloaded);
            }
        }

        public void startDownload()
        {
            StartCoroutine(downloadFiles());
        }

        private void readRecord(DLC dlc)
        {
            Storage.Instance.LoadData(dlc.fileName, dlc);
        }

        private IEnumerator downloadFiles()
        {
            // Starts on the next frame, so a popup the caller has just closed is gone before the
            // start callback opens a new one.
            yield return null;

            // A copy, since other objects may add files to the list meanwhile.
            foreach (DLC dlc in new List<DLC>(files))
            {
                readRecord(dlc);
                if (dlc.isDownloaded)
                    continue;

                if (this is IDownloadStart start)
                    start.OnDownloadStart(new DownloadStartEvent());

                UnityWebRequest request = UnityWebRequest.Get(MainSettings.Instance.SERVER_URL.TrimEnd('/') + "/" + dlc.fileName);
                UnityWebRequestAsyncOperation operation = request.SendWebRequest();

                while (!operation.isDone)
                {
                    raiseProgress(dlc, request.downloadProgress);
                    yield return null;
                }

                // Any failure stops the run; the packs already unpacked stay downloaded.
                if (request.isNetworkError || request.isHttpError)
                {
                    Debug.Log(dlc.fileName + ": " + request.error);
                    if (this is IConnectionFailed failed)
                        failed.OnConnectionFailed(new ConnectionFailedEvent());
                    yield break;
                }

                raiseProgress(dlc, 1f);
                unpack(dlc, request.downloadHandler.data);

                dlc.isDownloaded = true;
                SaveLoadManager.Instance.SaveDLC(dlc.fileName, dlc);

                if (this is IDownloadComplete complete)
                    complete.OnDownloadComplete(new DownloadCompleteEvent());
            }
        }

        private void raiseProgress(DLC dlc, float progress)
        {
            if (this is IDownloadProgress listener)
                listener.OnDownloadProgress(new DownloadProgressEvent { fileName = dlc.fileName, progress = progress });
        }

        private void unpack(DLC dlc, byte[] data)
        {
            string folder = MainSettings.Instance.DEFAULT_PATH + "/" + Path.GetFileNameWithoutExtension(dlc.fileName);
            Directory.CreateDirectory(folder);
            ZipFile.ExtractToDirectory(new MemoryStream(data), folder, true);
        }
    }
}
