// Stand-in for the DevExpress namespace DevExpress.XtraPrintingLinks (not served by any registry): named by using lines only.
namespace DevExpress.XtraPrintingLinks
{
    /// <summary>Marker for a namespace the project names in using lines only.</summary>
    internal static class NamespaceMarker { }
}
