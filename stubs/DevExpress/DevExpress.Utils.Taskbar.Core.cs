// Stand-in for the DevExpress namespace DevExpress.Utils.Taskbar.Core (not served by any registry): members as the project calls them.
namespace DevExpress.Utils.Taskbar.Core
{
    /// <summary>Keeps this namespace present for the files that name it in a using directive; nothing in it is called.</summary>
    internal static class NamespaceMarker { }
}
