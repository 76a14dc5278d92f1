// Plain stand-in for Unity's device and add-on namespaces: UnityEngine.XR (XRSettings),
// UnityEngine.Android (Permission), UnityEngine.AI (NavMeshAgent), UnityEngine.Video and
// UnityEngine.Rendering.PostProcessing. They keep state only: no headset, no permission dialog,
// no navigation mesh.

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
        // Nothing is ever granted here.
        public static bool HasUserAuthorizedPermission(string permission) => false;

        // No dialog is shown.
        public static void RequestUserPermission(string permission)
        {
        }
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
    // A namespace needs a type to exist.
    internal static class Marker
    {
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    // The namespace is imported but none of its types is used. A namespace needs a type to exist.
    internal static class Marker
    {
    }
}
