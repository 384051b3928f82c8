// Stand-in for the DevExpress namespace DevExpress.Printing (not served by any registry): named by using lines only.
namespace DevExpress.Printing
{
    /// <summary>Marker for a namespace the project names in using lines only.</summary>
    internal static class NamespaceMarker { }
}
