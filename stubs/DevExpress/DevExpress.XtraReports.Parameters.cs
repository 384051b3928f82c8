// Stand-in for the DevExpress namespace DevExpress.XtraReports.Parameters (not served by any registry): named by using lines only.
namespace DevExpress.XtraReports.Parameters
{
    /// <summary>Marker for a namespace the project names in using lines only.</summary>
    internal static class NamespaceMarker { }
}
