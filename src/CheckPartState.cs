/*
 * Picks this part button's sprite from the saved lesson record: the done sprite for a completed
 * non-activity entry of its scene, else the default.
 */
using UnityEngine;
using UnityEngine.UI;
using lib;

public class CheckPartState : MonoBehaviour
{
    public Sprite defaultSprite, doneSprite;
    private LessonData lessonData = new LessonData();
    
    void Start()
    {
        // With no save for the current lesson ID, Start returns and the Image keeps its editor
        // sprite.
        while (!Storage.Instance.DataSaveExists(SaveLoadManager.Instance.lessonID + ".Info"))
        {   
            return;
        }
       
        Storage.Instance.LoadData<LessonData>(SaveLoadManager.Instance.lessonID + ".Info", lessonData);
        lessonData.data.ForEach(changeActivityState);
    }

    void changeActivityState(ActivityData activityData) {
        // If several entries share this scene ID, the last one in the list decides the sprite.
        if(activityData.sceneID == gameObject.GetComponent<SceneLoader> ().sceneName){
            if(!activityData.isActivity && activityData.isCompleted) {
                gameObject.GetComponent<Image>().sprite = doneSprite;
            } else {
                gameObject.GetComponent<Image>().sprite = defaultSprite;
            }
        }
    }

}
