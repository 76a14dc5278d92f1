/*
 * Connects the current scene to its activity record in the lesson's info save. Awake takes the
 * lesson ID from SaveLoadManager and names the scene after the loaded scene at index 1. It then
 * loads the template scene from an asset bundle and picks the matching ActivityData from lessonID
 * + ".Info". OnDestroy puts that record back into the list and saves it under the same key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using lib;

public class SceneData : MonoBehaviour
{
    public string lessonID;
    public string sceneID;
    public string template;

    [Space(40)]
    public ActivityData activityData;
    [Space(40)]
    public bool enableSave = true;

    LessonData lessonData = new LessonData();

    void Awake()
    {
        if (SaveLoadManager.Instance != null)
        {
            lessonID = SaveLoadManager.Instance.lessonID;
            sceneID = SceneManager.GetSceneAt(1).name;
            if(!string.IsNullOrEmpty(template))
            {
                if (template.Contains("Unscramble"))
                    AssetBundleLoader.Instance.loadScene(template, "Assets/unscrambletemplates", false);
                else
                    AssetBundleLoader.Instance.loadScene(template, "Assets/templates", false);
            }

            SaveLoadManager.Instance.Load(SaveLoadManager.Instance.lessonID + ".Info", lessonData);

            foreach (ActivityData activity in lessonData.data)
            {
                if (activity.sceneID == sceneID)
                {
                    activityData = activity;
                }
            }
        }
    }

    /// <summary>
    /// Changes go into a copy by index, because setting an element of lessonData.data while
    /// enumerating it would invalidate the foreach. Nothing is written when enableSave is false.
    /// </summary>
    void OnDestroy()
    {
        var newActivity = new List<ActivityData>(lessonData.data);

        if(SaveLoadManager.Instance != null && enableSave)
        {
            foreach (ActivityData activity in lessonData.data)
            {
                if (activity.sceneID == sceneID)
                {
                    newActivity[lessonData.data.IndexOf(activity)] = activityData;
                }
            }
            lessonData.data = new List<ActivityData>(newActivity);
            SaveLoadManager.Instance.Save(SaveLoadManager.Instance.lessonID + ".Info", lessonData);
        }
    }
}
