// Stand-in for the DevExpress namespace DevExpress.XtraCharts.Native (not served by any registry): named by using lines only.
namespace DevExpress.XtraCharts.Native
{
    /// <summary>Marker for a namespace the project names in using lines only.</summary>
    internal static class NamespaceMarker { }
}
