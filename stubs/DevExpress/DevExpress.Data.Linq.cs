// Stand-in for the DevExpress namespace DevExpress.Data.Linq (not served by any registry): members as the project calls them.
namespace DevExpress.Data.Linq
{
    /// <summary>Keeps this namespace present for the files that name it in a using directive; nothing in it is called.</summary>
    internal static class NamespaceMarker { }
}
