// Some scripts name this namespace in a using directive and take nothing from it; it only has to
// exist.
namespace lib.MenuSwitch
{
}
