/*
 * Lazily creates one ResourceManager for this assembly's DashBoard3.Properties.Resources and reads
 * the appIcon entry from it as an Icon.
 */
namespace DashBoard3.Properties
{
    /// <summary>The program's own resources (Properties/Resources.resx): its window icon, a blank placeholder.</summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("DashBoard3.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Icon appIcon
        {
            // GetObject returns null when the entry is missing, and the cast then gives a null
            // Icon.
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("appIcon"); }
        }
    }
}
