/*
 * On click, loads the Vocabulary scene if favourites were on when this screen started, otherwise
 * the lesson menu, both from the lesson bundle.
 */
using lib;
using lib.MenuSwitch;
using UnityEngine;
using UnityEngine.EventSystems;

//Gets called when the user wants to go back to previous screen
public class ToBack : MonoBehaviour, IPointerClickHandler
{
    public static bool backToVoc;

    private void Start()
    {
        // Read once at start; AddWordsWordList clears this setting when it is disabled.
        backToVoc = MainSettings.Instance.favouriteIsOn;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (backToVoc)
            AssetBundleLoader.Instance.loadScene("Vocabulary", AssetBundleLoader.Instance.LessonBundlePath, true);
        else
            AssetBundleLoader.Instance.loadScene("LessonMenu", AssetBundleLoader.Instance.LessonBundlePath, true);
    }
}
