using Microsoft.Win32;
using System;

namespace QUADETOR.Types
{
    public class Association
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Association));

        /// <summary>Associates a file extension with an application, allowing \
        /// the application to open files with this extension.
        /// http://msdn.microsoft.com/en-us/library/cc144171.aspx</summary>
        /// <returns>true for success, false for error</returns>
        /// <param name="extension">such as ".exe" or "readme.txt"</param>
        /// <param name="progID">A unique ID for the application such as "txtfileforcoolapp"</param>
        /// <param name="description">The text that appears for the extension in Windows Explorer - ignored if \
        /// the extension already has a description. Example "Text File"</param>
        /// <param name="icon">The full path to the icon, such as @"c:\cool\cool.exe,0"</param>
        /// <param name="application">The application and path that opens the file, such as \
        /// @"c:\cool\cool.exe"</param>
        public static bool AssociateApplication(string extension, string progID,
                    string description, string icon, string application)
        {
            // Any registry error is logged at debug level and reported as false instead of being
            // thrown to the caller.
            try
            {
                // The extension key is created under HKCU\Software\Classes, so the association
                // applies only to the current user and needs no machine-wide write access.
                RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + extension);
                // The extension's default value names the progID, and the second key below is
                // looked up by that same name.
                key.SetValue("", progID);
                if ((progID != null) && (progID.Length > 0))
                {
                    using (key = Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + progID))
                    {
                        if (description != null) key.SetValue("", description);
                        if (icon != null) key.CreateSubKey("DefaultIcon").SetValue("", icon);
                        // The shell replaces "%1" with the opened file's path. The quotes keep a
                        // path with spaces as one argument.
                        if (application != null) key.CreateSubKey(@"Shell\Open\Command")
                                                    .SetValue("", application + " \"%1\"");
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Debug("Error while associate file", ex);
                return false;
            }
        }

        public static string GetAssociatedApplication(string extension)
        {
            // The per-user registration is tried first. Only if it gives nothing does the lookup
            // fall back to the merged ClassesRoot view.
            string res = GetAssociatedApplication(extension, true);

            if(res == null)
                res = GetAssociatedApplication(extension, false);

            return res;
        }

        public static string GetAssociatedApplication(string extension, bool user)
        {
            try
            {
                var key = user ? Registry.CurrentUser.OpenSubKey("Software\\Classes\\" + extension) : Registry.ClassesRoot.OpenSubKey(extension);

                if (key == null) return null;

                var val = key.GetValue("", null);

                // The default value must be a string progID. Anything else counts as no
                // association.
                if (!(val is string)) return null;

                // The second lookup uses the progID read above as the key name, not the extension.
                key = user ? Registry.CurrentUser.OpenSubKey(string.Format("Software\\Classes\\{0}\\Shell\\Open\\Command", val)) : Registry.ClassesRoot.OpenSubKey(string.Format("{0}\\Shell\\Open\\Command", val));

                if (key == null) return null;

                // This returns the whole command line as stored, including any "%1" argument, not
                // just the executable path.
                return key.GetValue("") as string;
            }
            catch(Exception ex)
            { 
                log.Debug("Error while get associatet file", ex); 
                return null; 
            }

        }
    }
}
