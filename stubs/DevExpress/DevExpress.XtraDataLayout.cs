// Stand-in for the DevExpress namespace DevExpress.XtraDataLayout (not served by any registry): members as the project calls them.
namespace DevExpress.XtraDataLayout
{
    /// <summary>Keeps this namespace present for the files that name it in a using directive; nothing in it is called.</summary>
    internal static class NamespaceMarker { }
}
