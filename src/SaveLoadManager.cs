/*
 * Defines serializable save payloads for activities, plus a singleton that writes data through
 * Storage. The singleton keeps an index of which save names belong to each lesson and which DLC
 * entries exist. Awake loads that index from Storage and OnDestroy writes it back, so it lasts
 * across sessions. Save and SaveDLC store the data first and then record its name; DeleteLesson
 * and DeleteDLC use the index to remove what was recorded.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using lib;

[System.Serializable]
public class SavedLesson
{
    public string lessonID;
    public List<string> saves = new List<string>();

    public SavedLesson(string lessonID)
    {
        this.lessonID = lessonID;
    }
}

[System.Serializable]
public class BaseActivitySave
{
    public List<SentenceSave> sentences = new List<SentenceSave>();
}

[System.Serializable]
public class SentenceSave
{
    public string stringText;
    public bool isCorrect;
}

/// <summary>
/// CowSave, FishingSave and GolfSave reuse SoccerSave unchanged and add no fields.
/// </summary>
[System.Serializable]
public class CowSave : SoccerSave
{
}

[System.Serializable]
public class FishingSave : SoccerSave
{
}

[System.Serializable]
public class GolfSave : SoccerSave
{
}

[System.Serializable]
public class SoccerSave : BaseActivitySave
{
    public bool gamePlayState;

    public int playerSelected;

    public bool firstPlay = true;

    public bool isFirst = true;

    public string[] givenAnswersArray;

    public List<int> notAnsweredQuestionsList;
}

public class WordSearchSave : BaseActivitySave
{
    public List<ColoredWord> coloredWords = new List<ColoredWord>();
}

[System.Serializable]
public class ColoredWord
{
    public List<int> lettersIndexes = new List<int>();
}

public class SaveLoadManager : MonoBehaviour
{
    public static SaveLoadManager Instance;
    public string lessonID { get; set; }
    public string lessonTitle { get; set; }
    public List<string> SavedDLC = new List<string>();
    public List<SavedLesson> SavedLessons = new List<SavedLesson>();
    /// <summary>
    /// A second instance destroys its own GameObject, so one survivor persists across scene loads.
    /// The index is loaded into this component under its type name, "SaveLoadManager".
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
            Destroy(gameObject);

        Storage.Instance.LoadData<MonoBehaviour>(this.GetType().ToString(), this);
    }

    /// <summary>
    /// Stores the data, then files saveName under the current lessonID. With lessonID "L1" and an
    /// empty index, Save("L1.Info", x) creates L1:[L1.Info]. A later Save("L1.Quiz", y) appends to
    /// that entry, and repeating a name adds nothing.
    /// </summary>
    public void Save<T>(string saveName, T data)
    {
        var addToSaved = false;
        var saveAdded = true;
        SavedLesson savedLessonObj = null;

        Storage.Instance.SaveData(saveName, data);

        if(SavedLessons.Count == 0)
        {
            var savedLes = new SavedLesson(lessonID);
            savedLes.saves.Add(saveName);
            SavedLessons.Add(savedLes);
        }
        else
        {
            foreach (SavedLesson savedLesson in SavedLessons)
            {
                if (savedLesson.lessonID == lessonID)
                {
                    addToSaved = true;
                    if (!savedLesson.saves.Contains(saveName))
                        saveAdded = false;
                    savedLessonObj = savedLesson;
                }
            }

            if (addToSaved && !saveAdded)
                SavedLessons[SavedLessons.IndexOf(savedLessonObj)].saves.Add(saveName);
            if (!addToSaved)
            {
                var savedLes = new SavedLesson(lessonID);
                savedLes.saves.Add(saveName);
                SavedLessons.Add(savedLes);
            }
        }
    }

    public void SaveDLC<T>(string saveName, T data)
    {
        Storage.Instance.SaveData(saveName, data);

        if (SavedDLC.Count == 0)
        {
            SavedDLC.Add(saveName);
        }
        else
        {
            if (!SavedDLC.Contains(saveName))
                SavedDLC.Add(saveName);
        }
    }

    /// <summary>
    /// Removes the DLC from the index and from Storage, then deletes its folder and JSON file under
    /// DEFAULT_PATH. For "pack.json" that means deleting DEFAULT_PATH/pack recursively and
    /// DEFAULT_PATH/pack.json.
    /// </summary>
    public void DeleteDLC(string saveName)
    {
        var jsonPath = (Path.Combine(MainSettings.Instance.DEFAULT_PATH, saveName)).Replace(@"\", @"/");
        var dirPath = MainSettings.Instance.DEFAULT_PATH + @"/" + Path.GetFileNameWithoutExtension(jsonPath);

        if (SavedDLC.Contains(saveName))
            SavedDLC.RemoveAt(SavedDLC.IndexOf(saveName));

        Storage.Instance.DeleteData(saveName);

        if (Directory.Exists(dirPath))
        {
            Directory.Delete(dirPath, true);
        }

        File.Delete(jsonPath);
    }

    /// <summary>
    /// Deletes every recorded save of the matching lesson from Storage, then drops its entry. The
    /// placeholder is a new object that is never in the list, so nothing is removed when no lesson
    /// matches.
    /// </summary>
    public void DeleteLesson(string lessonID)
    {
        var savedLessonObj = new SavedLesson("");
        foreach (SavedLesson savedLesson in SavedLessons)
        {
            if(savedLesson.lessonID == lessonID)
            {
                foreach (string save in savedLesson.saves)
                {
                    Storage.Instance.DeleteData(save);
                }
                savedLessonObj = savedLesson;
            }
        }
        if (SavedLessons.Contains(savedLessonObj))
            SavedLessons.RemoveAt(SavedLessons.IndexOf(savedLessonObj));
    }

    public void Load<T>(string saveName, T data)
    {
        Storage.Instance.LoadData<T>(saveName, data);
    }

    /// <summary>
    /// Saves the index under the same type-name key that Awake reads.
    /// </summary>
    private void OnDestroy()
    {
        Storage.Instance.SaveData<MonoBehaviour>(this.GetType().ToString(), this);
    }
}
