// Stand-in for the DevExpress namespace DevExpress.XtraRichEdit (not served by any registry): members as the project calls them.
namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Undefined, PlainText, Rtf, Html, OpenXml, Mht, WordML, OpenDocument, ePub, Doc }
}
