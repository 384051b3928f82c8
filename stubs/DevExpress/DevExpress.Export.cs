// Stand-in for the DevExpress namespace DevExpress.Export (not served by any registry): members as the project calls them.
namespace DevExpress.Export
{
    public enum ExportType { Default, DataAware, WYSIWYG }
    public enum TextExportMode { Value, Text }
}
