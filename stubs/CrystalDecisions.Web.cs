// Stand-in for the Crystal Reports runtime's CrystalDecisions.Web namespace (not served). The code
// imports the namespace but uses nothing from it; a namespace only exists in an assembly through a
// type, hence the empty internal class.
namespace CrystalDecisions.Web
{
    internal static class NamespacePlaceholder
    {
    }
}
