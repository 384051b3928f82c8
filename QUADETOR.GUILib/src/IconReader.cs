/*
 * Fetches shell icons for a file name or a generic folder through SHGetFileInfo and returns
 * managed copies. Both methods build SHGFI flags from the requested size and options, clone the
 * Icon made from the returned handle, then free that handle with User32.DestroyIcon, so the caller
 * owns the returned Icon.
 */
namespace QUADETOR.GUILib
{
    using System.Drawing;
    using System.Runtime.InteropServices;

    public class IconReader
    {
        public enum FolderType
        {
            Open,
            Closed
        }
        public enum IconSize
        {
            Large,
            Small
        }

        public static Icon GetFileIcon(string name, IconSize size,
             bool linkOverlay)
            {
            Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
            // USEFILEATTRIBUTES makes the shell pick the icon from the name and the normal-file
            // attribute, so the file need not exist.
            uint flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;
            // Flags are added rather than OR-ed; this equals OR only because each bit is added
            // once.
            if (true == linkOverlay) flags += Shell32.SHGFI_LINKOVERLAY;
            /* Check the size specified for return. */
            if (IconSize.Small == size)
                flags += Shell32.SHGFI_SMALLICON;
            else
                flags += Shell32.SHGFI_LARGEICON;

            Shell32.SHGetFileInfo(name, Shell32.FILE_ATTRIBUTE_NORMAL, ref shfi,
             (uint)Marshal.SizeOf(shfi), flags);
            // Copy the icon to new icon, so we can destroy the handle
            Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();

            // The clone is taken first because Icon.FromHandle does not take ownership of the
            // handle; the clone stays valid after the handle is destroyed.
            User32.DestroyIcon(shfi.hIcon); // Cleanup
            return icon;
        }
        public static Icon GetFolderIcon(IconSize size, FolderType folderType)
        {
            uint flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;

            if (FolderType.Open == folderType)
            {
                flags += Shell32.SHGFI_OPENICON;
            }
            if (IconSize.Small == size)
            {
                flags += Shell32.SHGFI_SMALLICON;
            }
            else
            {
                flags += Shell32.SHGFI_LARGEICON;
            }
            /* Get the folder icon*/
            Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();

            // No path is given; the directory attribute alone selects the generic folder icon,
            // open or closed by SHGFI_OPENICON.
            Shell32.SHGetFileInfo(null, Shell32.FILE_ATTRIBUTE_DIRECTORY, ref shfi,
                (uint)Marshal.SizeOf(shfi), flags);

            Icon.FromHandle(shfi.hIcon);			// Load the icon from an HICON handle
            Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
            User32.DestroyIcon(shfi.hIcon);			// Cleanup
            return icon;
        }

    }
}
