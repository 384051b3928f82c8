// Stand-in for the DevExpress namespace DevExpress.Printing.Core.PdfExport.Metafile (not served by any registry): named by using lines only.
namespace DevExpress.Printing.Core.PdfExport.Metafile
{
    /// <summary>Marker for a namespace the project names in using lines only.</summary>
    internal static class NamespaceMarker { }
}
