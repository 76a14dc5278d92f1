/*
 * Turns this activity button's outline yellow when the saved lesson record marks its scene as a
 * completed activity.
 */
using UnityEngine;
using lib;

public class CheckActivityState : MonoBehaviour
{
    private LessonData lessonData = new LessonData();
    void Start()
    {
        
        // With no save for the current lesson ID, Start returns at once and the outline keeps its
        // editor color.
        while (!Storage.Instance.DataSaveExists(SaveLoadManager.Instance.lessonID + ".Info"))
        {   
            return;
        }
       
        Storage.Instance.LoadData<LessonData>(SaveLoadManager.Instance.lessonID + ".Info", lessonData);
        lessonData.data.ForEach(changeActivityState);
    }

    void changeActivityState(ActivityData activityData) {
        // Matching uses the SceneLoader scene name on this object, so SceneLoader and Outline must
        // both be present.
        if(activityData.isActivity && activityData.isCompleted && activityData.sceneID == gameObject.GetComponent<SceneLoader> ().sceneName){
            gameObject.GetComponent<UnityEngine.UI.Outline>().effectColor = new Color32(240, 235, 52, 255);
        }
    }

}
