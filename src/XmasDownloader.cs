using System;
using System.IO;
using lib;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Works like WelcomeDownloader, except that its files are appended to the end of the download-all
/// and delete-all lists.
/// </summary>
public class XmasDownloader : LessonDownloader
{
	protected override void Awake()
	{
		if (MainSettings.Instance.EMBEDDED_ASSETS) files.ForEach(setFilesReady);
		// Runs after the files are marked, because base.Awake sets the button from isReady.
		base.Awake();
	}

	void Start()
	{
		foreach (DLC dlc in files)
		{
			FindObjectOfType<DownloadAllLessons>().files.Add(dlc);
			FindObjectOfType<DeleteAllLessons>().files.Add(dlc);
		}
	}
	
	void setFilesReady(DLC dlc)
	{
		string path = Path.Combine(MainSettings.Instance.DEFAULT_PATH, dlc.fileName).Replace("\\", "/");

		// For "lesson.bundle", the file counts as downloaded when DEFAULT_PATH/lesson exists;
		// otherwise its saved record is deleted.
		if (Directory.Exists(MainSettings.Instance.DEFAULT_PATH + "/" + Path.GetFileNameWithoutExtension(path)))
		{
			dlc.isDownloaded = true;
			SaveLoadManager.Instance.SaveDLC(dlc.fileName, dlc);
		}
		else
		{
			dlc.isDownloaded = false;
			SaveLoadManager.Instance.DeleteDLC(dlc.fileName);
		}
	}
}
