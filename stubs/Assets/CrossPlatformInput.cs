// Plain stand-in for Unity Standard Assets' UnityStandardAssets.CrossPlatformInput: the files only import the namespace.
namespace UnityStandardAssets.CrossPlatformInput
{
    // A namespace needs a type to exist.
    internal static class Marker
    {
    }
}
