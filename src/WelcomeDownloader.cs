using System;
using System.IO;
using lib;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A LessonDownloader that adds its files at the front of the download-all and delete-all lists.
/// When assets are embedded, it marks each file ready if its unpacked folder exists, before the
/// button's state is set.
/// </summary>
public class WelcomeDownloader : LessonDownloader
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
			// Inserts each file at its own index, so the files keep their order at the front.
			FindObjectOfType<DownloadAllLessons>().files.Insert(files.IndexOf(dlc), dlc);
			FindObjectOfType<DeleteAllLessons>().files.Insert(files.IndexOf(dlc), dlc);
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
