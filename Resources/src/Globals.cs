/*
 * Swaps, by reflection, the ResourceManager that GlobalTR reads, so that each looked-up string is
 * prefixed with an id taken from the separate culture cID, and can switch the original manager
 * back in. Also holds fixed build version constants and a combined version string.
 */
using System.Resources;
using System.Reflection;

namespace Resources
{
    #region ResourceManagerWithID - for debug - shows id of every returned string
 
    public class ResourceManagerWithID : ResourceManager
    {
        private static ResourceManager RMoriginal = null;
        private static ResourceManager RMwithID = null;
 
        private System.Globalization.CultureInfo cID = new System.Globalization.CultureInfo("kea");
 
        public ResourceManagerWithID(string baseName, Assembly assembly)
            : base(baseName, assembly)
        {
 
        }        
 
        /// <summary>
        /// A call with false before any call with true does nothing. The first call with true saves
        /// the current GlobalTR.ResourceManager as RMoriginal, which later calls with false
        /// restore. Any exception is swallowed and leaves the current manager in place.
        /// </summary>
        public static void Set(bool showID)
        {
            try
            {
                if (RMoriginal == null)
                {
                    if (showID == false) return; 
                    RMoriginal = GlobalTR.ResourceManager;
                }
                // Writes GlobalTR's private static field "resourceMan". If no such field is found,
                // nothing changes.
                FieldInfo field = typeof(GlobalTR).GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static);
                if (field != null)
                {
                    if (showID)
                    {
                        // Created once and reused on every later switch to ids.
                        if (RMwithID == null) RMwithID = new ResourceManagerWithID("Resources.GlobalTR", typeof(GlobalTR).Assembly);
                        field.SetValue(null, RMwithID);
                    }
                    else
                    {
                        field.SetValue(null, RMoriginal); 
                    }
                }
            }
            catch
            {
                return;
            }
        }
 
        /// <summary>
        /// If the id lookup returns "A1B", the result is "A1B|" plus the text. A null id or one not
        /// exactly three characters long gives "N/A|" plus the text.
        /// </summary>
        public override string GetString(string name, System.Globalization.CultureInfo c)
        {
            string ID = base.GetString(name, cID);
            if (ID == null || ID.Length != 3) ID = "N/A";
            return ID + "|" + base.GetString(name, c);
        }
 
        public override string GetString(string name)
        {
            string ID = base.GetString(name, cID);
            if (ID == null || ID.Length != 3) ID = "N/A";
            return ID + "|" + base.GetString(name);
        }
    }
    #endregion

    public static class VersionInformation
    {
        public const string WCREV = "17691";
        public const string MajorVersion = "8.1";
        public const string MinorVersion = "58.17691";
        public const string AssemblyFileVersion = "8.1.58.17691";
        public const string AssemblyVersion = "8.1.58.17691";
        public const string WCDATE = "2026/07/28 15:05:26";
        public const string WCBUILD = "2026/07/29 08:22:00";
        public const string ReleaseType = "R";

        public const string AssemblyName = "Resources";

        /// <summary>
        /// Joins the name, assembly version, file version and release type with fixed separators.
        /// </summary>
        public static string FullVersionInfo
        {
            get
            {
                return AssemblyName + " rev. " + AssemblyVersion + " (" + AssemblyFileVersion + ") " + ReleaseType;
            }
        }
    }
}
