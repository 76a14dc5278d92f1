using UnityEngine;

namespace lib
{
    /// <summary>
    /// Names the scene a lesson menu button stands for; the menu marks read it to find the
    /// button's record.
    /// </summary>
    public class SceneLoader : MonoBehaviour
    {
        public string sceneName;
    }
}
