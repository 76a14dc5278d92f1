/*
 * Registers the lesson set in the Inspector at Awake. It passes the ID, bundle path and title to
 * the shared managers and builds one ActivityData per lesson object. It also counts activities. It
 * writes the record under the lesson ID plus ".Info" only when no such save exists, so saved
 * progress survives later loads. CheckActivityState and CheckPartState read it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using lib;

public class LessonSetup : MonoBehaviour
{
    [Space(10)]
    public string lessonID;
    [Space(10)]
    public string bundlePath;
    [TextArea]
    [Space(10)]
    public string lessonTitle;
    [Space(20)]
    public List<LessonObject> lessonObjects;
    public static int numOfActs;
    public LessonData lessonData;

    void Awake()
    {
        if (string.IsNullOrEmpty(lessonID))
        {
            // Throwing stops Awake, so nothing below is registered or saved.
            throw new NotImplementedException("Lesson ID NOT set !!");
        }
        SaveLoadManager.Instance.lessonID = lessonID;
        if (string.IsNullOrEmpty(bundlePath))
        {
            throw new NotImplementedException("Bundle path NOT set !!");
        }
        AssetBundleLoader.Instance.LessonBundlePath = bundlePath;
        SaveLoadManager.Instance.lessonTitle = lessonTitle;

        foreach (LessonObject lesson in lessonObjects)
        {
            ActivityData activityData = new ActivityData();
            activityData.sceneID = lesson.sceneID;
            activityData.name = lesson.name;
            activityData.totalScore = lesson.total;
            activityData.isActivity = lesson.isActivity;
            activityData.showOnScore = lesson.showOnScore;
            lessonData.data.Add(activityData);
        }

        // Reset on each Awake because the field is static; e.g. three objects with two activities
        // give 2.
        numOfActs = 0;
        foreach (LessonObject lesson in lessonObjects)
        {
            if (lesson.isActivity == true) numOfActs += 1;
        }

        if (Storage.Instance.DataSaveExists(SaveLoadManager.Instance.lessonID + ".Info"))
        {
            return;
        }

        SaveLoadManager.Instance.Save<LessonData>(SaveLoadManager.Instance.lessonID + ".Info", lessonData);
    }
}
