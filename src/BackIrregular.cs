/*
 * On click, loads a scene through the asset bundle loader, either a remembered previous scene or
 * the book menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using lib;

public class BackIrregular : MonoBehaviour, IPointerClickHandler
{
    void Start()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The flag, scene and bundle path are filled into MainSettings by IrregularButton when it
        // is clicked.
        if (MainSettings.Instance.backToAct) AssetBundleLoader.Instance.loadScene(MainSettings.Instance.prevScene, MainSettings.Instance.prevBundlePath, true);
        else AssetBundleLoader.Instance.loadScene("BookMenu", "Assets/bookmenu", true);
    }
}
