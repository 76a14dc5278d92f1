// Plain stand-in for Unity's AssetBundle. A bundle opens when its file exists; the objects it holds
// cannot be read from the file here, so the host hands them in through EngineHost.BundleAssets.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return new AssetBundle { name = Path.GetFileName(path) };
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            EngineHost.BundleAssets.TryGetValue(name, out Object asset);
            return new AssetBundleRequest { asset = asset as T, isDone = true, progress = 1f };
        }
    }

    public static partial class EngineHost
    {
        /// <summary>The objects that asset bundles hold, by asset name.</summary>
        public static readonly Dictionary<string, Object> BundleAssets = new Dictionary<string, Object>();
    }
}
