// Plain stand-in for LeanTween (namespace DentedPixel): the files only import the namespace.
namespace DentedPixel
{
    // A namespace needs a type to exist.
    internal static class Marker
    {
    }
}
