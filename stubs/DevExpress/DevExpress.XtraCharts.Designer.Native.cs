// Stand-in for the DevExpress namespace DevExpress.XtraCharts.Designer.Native (not served by any registry): named by using lines only.
namespace DevExpress.XtraCharts.Designer.Native
{
    /// <summary>Marker for a namespace the project names in using lines only.</summary>
    internal static class NamespaceMarker { }
}
