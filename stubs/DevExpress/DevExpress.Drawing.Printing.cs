// Stand-in for the DevExpress namespace DevExpress.Drawing.Printing (not served by any registry): members as the project calls them.
namespace DevExpress.Drawing.Printing
{
    /// <summary>Paper sizes (same numbers as System.Drawing.Printing.PaperKind).</summary>
    public enum DXPaperKind { Custom = 0, Letter = 1, Legal = 5, A3 = 8, A4 = 9, A5 = 11 }
}
