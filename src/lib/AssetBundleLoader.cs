using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace lib
{
    /// <summary>
    /// Singleton that opens scenes and assets from the asset bundles under DEFAULT_PATH; a bundle
    /// path such as "lesson1/menu" names the file DEFAULT_PATH/lesson1/menu. Each bundle is loaded
    /// once and kept.
    /// </summary>
    public class AssetBundleLoader : Singleton<AssetBundleLoader>
    {
        // Bundle path of the open lesson, set by LessonSetup.
        public string LessonBundlePath = "";
        // The scene last opened on its own (single).
        public string activeScene = "";
        // The asset the last loadAssetAsync found, null when it found none.
        public GameObject loadedAsset;

        private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

        void Awake()
        {
            claimInstance();
        }

        /// <summary>
        /// With single the scene replaces every open scene, as a lesson or menu does; without it,
        /// the scene opens on top of those already open, as a template over its activity or the
        /// book menu over the boot scene. The load happens on the next frame.
        /// </summary>
        public void loadScene(string scene, string bundlePath, bool single)
        {
            loadBundle(bundlePath);

            if (single)
                activeScene = scene;

            SceneManager.LoadScene(scene, single ? LoadSceneMode.Single : LoadSceneMode.Additive);
        }

        /// <summary>
        /// Meant to be yielded from a coroutine; loadedAsset holds the result afterwards.
        /// </summary>
        public IEnumerator loadAssetAsync(string asset, string bundlePath)
        {
            loadedAsset = null;

            AssetBundle bundle = loadBundle(bundlePath);
            if (bundle == null)
                yield break;

            AssetBundleRequest request = bundle.LoadAssetAsync<GameObject>(asset);
            yield return request;

            loadedAsset = request.asset as GameObject;
        }

        private AssetBundle loadBundle(string bundlePath)
        {
            AssetBundle bundle;
            if (!bundles.TryGetValue(bundlePath, out bundle) || bundle == null)
            {
                bundle = AssetBundle.LoadFromFile(MainSettings.Instance.DEFAULT_PATH + "/" + bundlePath);
                bundles[bundlePath] = bundle;
            }
            return bundle;
        }
    }
}
