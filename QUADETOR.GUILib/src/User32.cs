/*
 * Declares the User32.dll DestroyIcon import that IconReader uses to free icon handles.
 */
using System.Runtime.InteropServices;

namespace QUADETOR.GUILib
{
    public class User32
    {
        public User32()
        {
        }

        // for icons
        [DllImport("User32.dll")]
        public static extern int DestroyIcon(nint hIcon);

    }
}
