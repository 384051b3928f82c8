// Stand-in for the DevExpress namespace DevExpress.XtraPrinting.BookmarkNavigation (not served by any registry): named by using lines only.
namespace DevExpress.XtraPrinting.BookmarkNavigation
{
    /// <summary>Marker for a namespace the project names in using lines only.</summary>
    internal static class NamespaceMarker { }
}
