// Plain stand-in for Unity's device and add-on namespaces: UnityEngine.XR (XRSettings),
// UnityEngine.Android (Permission), UnityEngine.AI (NavMeshAgent), UnityEngine.Video and
// UnityEngine.Rendering.PostProcessing. They keep state only: no headset, no permission dialog,
// no navigation mesh.
using System.Collections.Generic;

namespace UnityEngine.XR
{
    public static class XRSettings
    {
        static string pendingDevice;

        static XRSettings()
        {
            // A device asked for is loaded at the end of the frame, as in Unity.
            EngineHost.FrameTick += () =>
            {
                if (pendingDevice == null) return;
                loadedDeviceName = pendingDevice == "None" ? "" : pendingDevice;
                pendingDevice = null;
            };
            EngineHost.Resetting += () =>
            {
                pendingDevice = null;
                loadedDeviceName = "";
                enabled = false;
            };
        }

        public static bool enabled { get; set; }

        public static string loadedDeviceName { get; private set; } = "";

        public static void LoadDeviceByName(string deviceName) => pendingDevice = deviceName;
    }
}

namespace UnityEngine.Android
{
    public static class Permission
    {
        // Host side: the answer HasUserAuthorizedPermission gives, and the permissions asked for.
        public static bool authorized;
        public static readonly List<string> requested = new List<string>();

        static Permission()
        {
            EngineHost.Resetting += () =>
            {
                authorized = false;
                requested.Clear();
            };
        }

        public static bool HasUserAuthorizedPermission(string permission) => authorized;

        // No dialog is shown; the request is only recorded.
        public static void RequestUserPermission(string permission) => requested.Add(permission);
    }
}

namespace UnityEngine.AI
{
    // Stores where it was sent; it does not move.
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination { get; set; }
    }
}

namespace UnityEngine.Video
{
    // The namespace is imported but none of its types is used; the video player in use is UMP's.
    public sealed class VideoClip : Object
    {
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    // The namespace is imported but none of its types is used.
    public sealed class PostProcessProfile : ScriptableObject
    {
    }
}
