/*
 * On click, stores its backToAct flag and the current lesson bundle path and scene in MainSettings
 * for BackIrregular, then plays a click sound. In Start it hides itself when backToAct is set and
 * the current course and scene are not listed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using lib;

public class IrregularButton : MonoBehaviour, IPointerClickHandler
{
    public AudioClip clickSound;
    public bool backToAct;
    List<string> lessonsWithIrregular = new List<string>();

    private void addLessonsWithIrregular()
    {
        
    }

    void Start()
    {
        addLessonsWithIrregular();

        string courseName, activeScene;
        // The course is the bundle path up to the first slash, e.g. "course/lesson" gives
        // "course", so the key becomes "course/" plus the active scene.
        courseName = AssetBundleLoader.Instance.LessonBundlePath.Split('/')[0];
        activeScene = AssetBundleLoader.Instance.activeScene;

        if (!lessonsWithIrregular.Contains(courseName + "/" + activeScene) && backToAct)
        {
            this.gameObject.SetActive(false);
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        MainSettings.Instance.backToAct = backToAct;
        MainSettings.Instance.prevBundlePath = AssetBundleLoader.Instance.LessonBundlePath;
        MainSettings.Instance.prevScene = AssetBundleLoader.Instance.activeScene;
        EventManager.Instance.Dispatch(new SoundClipEvent { audioClip = clickSound });
    }
}
