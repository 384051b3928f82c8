// Stand-in for the DevExpress namespace DevExpress.Utils.Frames (not served by any registry): members as the project calls them.
namespace DevExpress.Utils.Frames
{
    public static class FrameHelper
    {
        /// <summary>Whether the skin is a dark one: the plain look here is light.</summary>
        public static bool IsDarkSkin(object lookAndFeel) { return false; }
    }
}
