// Stand-in for the DevExpress namespace DevExpress.XtraEditors.Container (not served by any registry): members as the project calls them.
namespace DevExpress.XtraEditors.Container
{
    /// <summary>Keeps this namespace present for the files that name it in a using directive; nothing in it is called.</summary>
    internal static class NamespaceMarker { }
}
