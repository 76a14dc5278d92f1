// Plain stand-in for the Dark UI pack (namespace Michsky.UI.Dark): the files only import the namespace.
namespace Michsky.UI.Dark
{
    // A namespace needs a type to exist.
    internal static class Marker
    {
    }
}
