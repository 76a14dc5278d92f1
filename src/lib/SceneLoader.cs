using UnityEngine;
using UnityEngine.EventSystems;

namespace lib
{
    /// <summary>
    /// A lesson menu button: a click opens its scene from the lesson's bundle on top of the lesson
    /// menu, where SceneData takes it for the activity's ID. The menu marks read sceneName to find
    /// the button's record.
    /// </summary>
    public class SceneLoader : MonoBehaviour, IPointerClickHandler
    {
        public string sceneName;

        public void OnPointerClick(PointerEventData eventData)
        {
            AssetBundleLoader.Instance.loadScene(sceneName, AssetBundleLoader.Instance.LessonBundlePath, false);
        }
    }
}
