/*
 * Stores and reads application settings in the Windows registry under a versioned key, mirroring
 * most writes into HKEY_USERS\.DEFAULT. Each writer writes under HKEY_CURRENT_USER first and
 * reports success from that write alone. The .DEFAULT copy is best effort, and the shared
 * CreateSubKey flag stops further mirror attempts after the first failure. Readers return a caller
 * default when the key, the value or the expected value type is absent, and they log errors
 * instead of throwing. CopyOlderRegistry seeds the versioned key from an earlier key, and
 * ExportRegKeyToFile and ImportRegKeyFromFile write a key tree to a tagged binary file and back in
 * a matching recursive layout.
 */
using System;
using System.IO;
using log4net;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.AccessControl;
using System.Reflection;
using System.Globalization;

namespace QUADETOR.Lib
{
    /// <summary>
    /// Static helpers with no per-instance state; every method reads EnvisRegKey or CreateSubKey,
    /// so changing either affects every later call in the process.
    /// </summary>
    public static class RegENVIS
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(RegENVIS));

        #region WinApi dll import
        [DllImport("advapi32.dll")]
        public static extern int RegSaveKeyEx(IntPtr hKey, String lpFile, uint lpSecurityAttributes, uint Flags);

        /// <summary>
        /// Native rename of a direct subkey of hKey; it returns 0 on success, and RenameKey tests
        /// exactly that value.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int RegRenameKey(IntPtr hKey, [MarshalAs(UnmanagedType.LPWStr)]string lpSubKeyName, [MarshalAs(UnmanagedType.LPWStr)]string lpNewKeyName);

        /// <summary>
        /// Native copy of all subkeys and values under hKeySrc (or its lpSubKey) into hkeyDest; a
        /// null lpSubKey copies from hKeySrc itself, which is how CopyKeyAbsolute calls it.
        /// </summary>
        [DllImport("advapi32.dll")]
        public static extern int RegCopyTree(IntPtr hKeySrc, [MarshalAs(UnmanagedType.LPWStr)] string lpSubKey, IntPtr hkeyDest);
        #endregion

        /// <summary>
        /// Gate for the .DEFAULT mirror writes. It starts true, and the first failed mirror write
        /// in a writer that checks it sets it to false, so later calls in the process skip the
        /// mirror; writeFloat, RemoveKey and RemoveValue do not consult it.
        /// </summary>
        public static bool CreateSubKey = true;
        /// <summary>
        /// Path relative to the hive root used by most methods; a subkey argument is appended after
        /// a backslash, e.g. key "Solver" gives EnvisRegKey + "\Solver". It is also the target
        /// CopyOlderRegistry fills and the prefix every import must stay under.
        /// </summary>
        public static string EnvisRegKey = "SOFTWARE\\ENVIS-2.5";

        /// <summary>
        /// Writes a DWORD value directly under EnvisRegKey. Returns true when the current-user
        /// write succeeded, whatever happens to the .DEFAULT mirror.
        /// </summary>
        public static bool writeInt(string name, int value)
        {
            bool result = false;
            try
            {
                // CreateSubKey opens the key for writing and creates any missing path segments, so
                // a first run needs no setup.
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(EnvisRegKey);
                if (rk != null)
                {
                    rk.SetValue(name, value, RegistryValueKind.DWord);
                    result = true;
                }

                // Mirror errors are caught here so they never turn a successful current-user write
                // into false.
                if (CreateSubKey)
                {
                    try
                    {
                        rk = Registry.Users.CreateSubKey(@".DEFAULT\" + EnvisRegKey);
                        if (rk != null)
                        {
                            rk.SetValue(name, value, RegistryValueKind.DWord);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Debug("Can't write to DefaultUser Registry", ex);
                        // Turning the flag off keeps every later call from repeating a mirror
                        // write that has already failed once.
                        CreateSubKey = false;
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return result;
        }

        /// <summary>
        /// Stores a REG_MULTI_SZ value under an optional subkey; a null array is stored as an empty
        /// list.
        /// </summary>
        public static bool writeStringArray(string key, string name, string[] value)
        {
            bool result = false;
            try
            {
                // A null or empty key targets EnvisRegKey itself; otherwise a leading backslash
                // joins it, e.g. "A\B" becomes EnvisRegKey + "\A\B".
                if(!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(EnvisRegKey + key);
                if(value == null)
                {
                    value = new string[0];
                }
                // The registry API rejects null entries in a multi-string array, so each null
                // becomes "". The replacement is made in the caller's own array, which the caller
                // sees afterwards.
                for(int i = 0; i < value.Length; i++)
                {
                    if (value[i] == null) value[i] = "";
                }
                if (rk != null)
                {
                    rk.SetValue(name, value, RegistryValueKind.MultiString);
                    result = true;
                }

                if (CreateSubKey)
                {
                    try
                    {
                        // The same suffix is used, so the mirror value lands at the matching path
                        // under .DEFAULT.
                        rk = Registry.Users.CreateSubKey(@".DEFAULT\" + EnvisRegKey + key);
                        if (rk != null)
                        {
                            rk.SetValue(name, value, RegistryValueKind.MultiString);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Debug("Can't write to DefaultUser Registry", ex);
                        CreateSubKey = false;
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return result;
        }

        /// <summary>
        /// Name-only overload that writes REG_SZ directly under EnvisRegKey, with the same success
        /// rule as the DWORD writer.
        /// </summary>
        public static bool writeString(string name, string value)
        {
            bool result = false;
            try
            {
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(EnvisRegKey);
                if (rk != null)
                {
                    rk.SetValue(name, value, RegistryValueKind.String);
                    result = true;
                }

                if (CreateSubKey)
                {
                    try
                    {
                        rk = Registry.Users.CreateSubKey(@".DEFAULT\" + EnvisRegKey);
                        if (rk != null)
                        {
                            rk.SetValue(name, value, RegistryValueKind.String);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Debug("Can't write to DefaultUser Registry", ex);
                        CreateSubKey = false;
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return result;
        }

        /// <summary>
        /// Same as the name-only overload but under an optional subkey, and a null value is stored
        /// as an empty string.
        /// </summary>
        public static bool writeString(string key, string name, string value)
        {
            bool result = false;
            try
            {
                if(!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(EnvisRegKey + key);
                if (rk != null)
                {
                    rk.SetValue(name, value == null ? "" : value, RegistryValueKind.String);
                    result = true;
                }

                if (CreateSubKey)
                {
                    try
                    {
                        rk = Registry.Users.CreateSubKey(@".DEFAULT\" + EnvisRegKey + key);
                        if (rk != null)
                        {
                            rk.SetValue(name, value == null ? "" : value, RegistryValueKind.String);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Debug("Can't write to DefaultUser Registry", ex);
                        CreateSubKey = false;
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return result;
        }

        /// <summary>
        /// DWORD writer under an optional subkey; the return value reflects only the current-user
        /// write.
        /// </summary>
        public static bool writeInt(string key, string name, int value)
        {
            bool result = false;
            try
            {
                if(!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(EnvisRegKey + key);
                if (rk != null)
                {
                    rk.SetValue(name, value, RegistryValueKind.DWord);
                    result = true;
                }

                if (CreateSubKey)
                {
                    try
                    {
                        rk = Registry.Users.CreateSubKey(@".DEFAULT\" + EnvisRegKey + key);
                        if (rk != null)
                        {
                            rk.SetValue(name, value, RegistryValueKind.DWord);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Debug("Can't write to DefaultUser Registry", ex);
                        CreateSubKey = false;
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return result;
        }

        /// <summary>
        /// Binary writer; a null array is stored as a zero-length REG_BINARY value.
        /// </summary>
        public static bool writeBytes(string key, string name, byte[] value)
        {
            bool result = false;
            try
            {
                if (!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(EnvisRegKey + key);
                if (rk != null)
                {
                    rk.SetValue(name, value == null ? new byte[0] : value, RegistryValueKind.Binary);
                    result = true;
                }

                if (CreateSubKey)
                {
                    try
                    {
                        rk = Registry.Users.CreateSubKey(@".DEFAULT\" + EnvisRegKey + key);
                        if (rk != null)
                        {
                            rk.SetValue(name, value == null ? new byte[0] : value, RegistryValueKind.Binary);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Debug("Can't write to DefaultUser Registry", ex);
                        CreateSubKey = false;
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return result;
        }

        /// <summary>
        /// Reads a multi-string value. Returns defVal when the key or value is missing, when the
        /// value has another type (a REG_SZ is not turned into a one-element array), or on any
        /// logged error.
        /// </summary>
        public static string[] Read(string key, string name, string[] defVal)
        {
            try
            {
                if(!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(EnvisRegKey + key);
                if (rk != null)
                {
                    Object stored = rk.GetValue(name);
                    if (stored is string[])
                    {
                        return stored as string[];
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return defVal;
        }

        /// <summary>
        /// Returns the raw stored object, whose runtime type follows the registry kind (string,
        /// string[], byte[], int or long), or null when the key or value is missing or the read
        /// fails.
        /// </summary>
        public static object Read(string name)
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(EnvisRegKey);
                if (rk != null)
                {
                    return rk.GetValue(name);
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return null;
        }

        /// <summary>
        /// Returns the stored text only for string-typed values; a DWORD under the same name yields
        /// defVal, not its digits.
        /// </summary>
        public static string Read(string name, string defVal)
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(EnvisRegKey);
                if (rk != null)
                {
                    Object stored = rk.GetValue(name);
                    if (stored is string)
                    {
                        return stored as string;
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return defVal;
        }

        /// <summary>
        /// Only a REG_DWORD comes back as int; a number saved as text or as a QWORD returns defVal.
        /// </summary>
        public static int Read(string name, int defVal)
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(EnvisRegKey);
                if (rk != null)
                {
                    Object stored = rk.GetValue(name);
                    if (stored is int)
                    {
                        return (int)stored;
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return defVal;
        }

        /// <summary>
        /// Subkey variant of the int reader; it resolves the path the same way the writers do.
        /// </summary>
        public static int Read(string key, string name, int defVal)
        {
            try
            {
                if(!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(EnvisRegKey + key);
                if (rk != null)
                {
                    Object stored = rk.GetValue(name);
                    if (stored is int)
                    {
                        return (int)stored;
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return defVal;
        }

        /// <summary>
        /// Reads the .DEFAULT mirror copy instead of the current user's value; it returns defVal
        /// when that hive or value is missing or unreadable.
        /// </summary>
        public static int ReadDefUser(string key, string name, int defVal)
        {
            try
            {
                if(!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                RegistryKey rk = Registry.Users.OpenSubKey(@".DEFAULT\" + EnvisRegKey + key);
                if (rk != null)
                {
                    Object stored = rk.GetValue(name);
                    if (stored is int)
                    {
                        return (int)stored;
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return defVal;
        }

        /// <summary>
        /// String reader under an optional subkey; a type mismatch, a missing key or an error all
        /// give defVal.
        /// </summary>
        public static string Read(string key, string name, string defVal)
        {
            try
            {
                if(!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(EnvisRegKey + key);
                if (rk != null)
                {
                    Object stored = rk.GetValue(name);
                    if (stored is string)
                    {
                        return (string)stored;
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return defVal;
        }

        /// <summary>
        /// Reads from the unversioned key path rather than EnvisRegKey. This is the same path the
        /// other S-suffixed methods use and the last fallback source in CopyOlderRegistry.
        /// </summary>
        public static string ReadS(string key, string name, string defVal)
        {
            try
            {
                if (!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ENVIS" + key);
                if (rk != null)
                {
                    Object stored = rk.GetValue(name);
                    if (stored is string)
                    {
                        return (string)stored;
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return defVal;
        }

        /// <summary>
        /// QWORD reader on the unversioned path; a DWORD stored there is not widened to long and
        /// yields defVal.
        /// </summary>
        public static long ReadS(string key, string name, long defVal)
        {
            try
            {
                if (!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ENVIS" + key);
                if (rk != null)
                {
                    Object stored = rk.GetValue(name);
                    return (stored is long) ? (long)stored : defVal;
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return defVal;
        }

        /// <summary>
        /// Writes a QWORD to the unversioned path, with no .DEFAULT mirror.
        /// </summary>
        public static bool writeLongS(string key, string name, long value)
        {
            bool result = false;
            try
            {
                if (!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ENVIS" + key);
                if (rk != null)
                {
                    rk.SetValue(name, value, RegistryValueKind.QWord);
                    result = true;
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return result;
        }

        /// <summary>
        /// True on success
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool RemoveValueS(string key, string name)
        {
            bool result = false;
            try
            {
                if (!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                // The key is opened writable because DeleteValue needs write access. A missing key
                // leaves result false, while a missing value still counts as success because
                // throwOnMissing is false.
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ENVIS" + key, true);
                if (rk != null)
                {
                    rk.DeleteValue(name, false);
                    result = true;
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return result;
        }

        /// <summary>
        /// Writes a string to the unversioned path, storing a null value as an empty string; the
        /// return value reflects only the current-user write.
        /// </summary>
        public static bool writeStringS(string key, string name, string value)
        {
            bool result = false;
            try
            {
                if(!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ENVIS" + key);
                if (rk != null)
                {
                    rk.SetValue(name, value == null ? "" : value, RegistryValueKind.String);
                    result = true;
                }

                if (CreateSubKey)
                {
                    try
                    {
                        rk = Registry.Users.CreateSubKey(@".DEFAULT\" + EnvisRegKey + key);
                        if (rk != null)
                        {
                            rk.SetValue(name, value == null ? "" : value, RegistryValueKind.String);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Debug("Can't write to DefaultUser Registry", ex);
                        CreateSubKey = false;
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return result;
        }

        /// <summary>
        /// Binary reader; returns the stored array itself, or defVal when the value is absent or
        /// not REG_BINARY.
        /// </summary>
        public static byte[] Read(string key, string name, byte[] defVal)
        {
            try
            {
                if(!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(EnvisRegKey + key);
                if(rk != null)
                {
                    Object stored = rk.GetValue(name);
                    if (stored is Byte[])
                    {
                        return (Byte[])stored;
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return defVal;
        }

        /// <summary>
        /// Deletes a subkey and everything below it. Returns true only when the current-user key
        /// existed and was removed. The .DEFAULT deletion is tried on every call regardless of
        /// CreateSubKey, and its failure is only logged. A null or empty key resolves to
        /// EnvisRegKey itself and removes all settings.
        /// </summary>
        public static bool RemoveKey(string key)
        {
            bool result = false;
            try
            {
                if(!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                key = EnvisRegKey + key;
                // The existence check comes first because DeleteSubKeyTree with one argument
                // throws for a missing key.
                if (Registry.CurrentUser.OpenSubKey(key) != null)
                {
                    Registry.CurrentUser.DeleteSubKeyTree(key);
                    result = true;
                }
                try
                {
                    if (Registry.Users.OpenSubKey(@".DEFAULT\" + key) != null)
                    {
                        Registry.Users.DeleteSubKeyTree(@".DEFAULT\" + key);
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug("Can't write to DefaultUser Registry", ex);
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return result;
        }

        /// <summary>
        /// Deletes one value from the key and from its .DEFAULT mirror. Missing values are ignored
        /// because throwOnMissing is false, so the result is true whenever the current-user key
        /// exists.
        /// </summary>
        public static bool RemoveValue(string key, string name)
        {
            bool result = false;
            try
            {
                if(!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                key = EnvisRegKey + key;
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(key, true);
                if (rk != null)
                {
                    rk.DeleteValue(name, false);
                    result = true;
                }
                try
                {
                    rk = Registry.Users.OpenSubKey(@".DEFAULT\" + key, true);
                    if (rk != null)
                    {
                        rk.DeleteValue(name, false);
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug("Can't write to DefaultUser Registry", ex);
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return result;
        }

        /// <summary>
        /// Lists every value under the key as parallel arrays, where Values[i] belongs to Names[i].
        /// True means no error occurred: a missing key also returns true with both outputs still
        /// null, so callers must test Names for null. False comes only after a logged exception.
        /// </summary>
        public static bool ReadAllValuesFromKey(string key, out string[] Names, out object[] Values)
        {
            Names = null; Values = null;
            try
            {
                //ex: "SolverSetting\\LastUsedList"
                if(!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                key = EnvisRegKey + key;

                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(key))
                {
                    if(rk == null)
                    {
                        return true;
                    }

                    // For a key without values GetValueNames gives an empty array, so both outputs
                    // become empty arrays.
                    Names = rk.GetValueNames();
                    if(Names == null)
                    {
                        return true;
                    }

                    int len = Names.Length;
                    Values = new object[len];
                    for(int i = 0; i < len; ++i)
                    {
                        Values[i] = rk.GetValue(Names[i]);
                    }
                    return true;
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return false;
        }

        /// <summary>
        /// Tests whether a path relative to the given hive root exists. It opens the key read-only
        /// and disposes it at once; errors are logged and reported as absent.
        /// </summary>
        private static bool ExistRegistryKeyAbsolute(string key, RegistryKey userRK)
        {
            try
            {
                using(RegistryKey rk = userRK.OpenSubKey(key, false))
                {
                    return rk != null;
                }
            }
            catch (Exception expr)
            {
                Log.Error("Error in RegEnvis", expr);
                return false;
            }
        }

        /// <summary>
        /// writeFloat stores floats as REG_SZ text, so this parses the string with float.TryParse
        /// under the current culture; text that does not parse, or a value that is not a string,
        /// returns defVal.
        /// </summary>
        public static float Read(string key, string name, float defVal)
        {
            try
            {
                if(!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(EnvisRegKey + key))
                {
                    if(rk != null)
                    {
                        Object stored = rk.GetValue(name);
                        if (stored is string)
                        {
                            return (float.TryParse((string)stored, out float res) ? res : defVal);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return defVal;
        }

        /// <summary>
        /// Stores the float as ToString() text in the current culture, e.g. 1.5 becomes "1.5" or
        /// "1,5" depending on the culture, and Read(key, name, float) parses it back. The .DEFAULT
        /// mirror is always attempted here, independent of CreateSubKey.
        /// </summary>
        public static bool writeFloat(string key, string name, float value)
        {
            bool result = false;
            try
            {
                if(!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(EnvisRegKey + key);
                if (rk != null)
                {
                    rk.SetValue(name, value.ToString(), RegistryValueKind.String);
                    result = true;
                }

                try
                {
                    rk = Registry.Users.CreateSubKey(@".DEFAULT\" + EnvisRegKey + key);
                    if (rk != null)
                    {
                        rk.SetValue(name, value.ToString(), RegistryValueKind.String);
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug("Can't write to DefaultUser Registry", ex);
                }
            }
            catch (Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
            }
            return result;
        }

        /// <summary>
        /// Copies the whole tree at From into To, both relative to userRK, through RegCopyTree.
        /// Returns true only when the native call returned 0; a missing source leaves result at -1
        /// and gives false.
        /// </summary>
        private static bool CopyKeyAbsolute(string From, string To, RegistryKey userRK)
        {
            try
            {
                int result = -1;
                // Creates the destination and disposes the handle at once, so the OpenSubKey call
                // that follows finds it.
                using(userRK.CreateSubKey(To)) {}

                // The destination is opened with full control because RegCopyTree writes subkeys
                // and values into it; the source needs only read access.
                using(RegistryKey XKey = userRK.OpenSubKey(From), YKey = userRK.OpenSubKey(To, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl))
                {
                    if((XKey != null) && (YKey != null))
                    {
                        // The native call takes raw HKEY handles, which RegistryKey does not
                        // expose publicly. They are taken by reflection while both keys are still
                        // open inside this using block.
                        IntPtr pkeyX = GetHandleFromRegKey(XKey);
                        IntPtr pkeyY = GetHandleFromRegKey(YKey);
                        result = RegCopyTree(pkeyX, null, pkeyY);
                    }
                }
                return (result == 0);
            }
            catch(Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
                return false;
            }
        }

        /// <summary>
        /// Runs the migration for the current user and then for the .DEFAULT hive. Each run does
        /// nothing when its versioned key already exists, so repeated calls never overwrite current
        /// settings.
        /// </summary>
        public static void CopyOlderRegistry()
        {
            try
            {
                CopyOlderRegistry(null, Registry.CurrentUser);
                CopyOlderRegistry(@".DEFAULT\", Registry.Users);
            }
            catch(Exception exc)
            {
                Log.Error(exc);
            }
        }

        /// <summary>
        /// prefix is put in front of every path, so the same search works under HKEY_CURRENT_USER
        /// (null prefix) and under HKEY_USERS\.DEFAULT.
        /// </summary>
        private static void CopyOlderRegistry(string prefix, RegistryKey userRK)
        {
            if(!ExistRegistryKeyAbsolute(prefix + EnvisRegKey, userRK))
            {
                bool found = false;
                string oldKey = null;
                // Parses "2.5" with the invariant culture; if parsing failed, the search would
                // start from 2.0 instead.
                if(!float.TryParse("2.5", NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out float fVer))
                {
                    fVer = 2.0f;
                }
                // Starts one step below the current version: from 2.5 the loop tries the keys
                // ending -2.4, -2.3, -2.2 and so on. It stops at the first key that exists or once
                // the value falls below 1.8. The "0.0" format rounds away the float drift of
                // repeated subtraction, so 2.5 - 0.1 names "2.4".
                fVer -= 0.1f;
                for(; fVer >= 1.8f; fVer -= 0.1f)
                {
                    oldKey = prefix + @"SOFTWARE\ENVIS-" + fVer.ToString("0.0", NumberFormatInfo.InvariantInfo);
                    found = ExistRegistryKeyAbsolute(oldKey, userRK);
                    if(found)
                    {
                        break;
                    }
                }
                // When no versioned key is found, the unversioned key is the last candidate.
                if(!found)
                {
                    oldKey = prefix + @"SOFTWARE\ENVIS";
                    found = ExistRegistryKeyAbsolute(oldKey, userRK);
                }
                // The copy fills only the missing versioned key; a failed copy returns false from
                // CopyKeyAbsolute, and that result is ignored here.
                if(found)
                {
                    CopyKeyAbsolute(oldKey, prefix + EnvisRegKey, userRK);
                }
            }
        }

        /// <summary>
        /// Renames keyName, a direct child of the key at subkey under EnvisRegKey, to newName in
        /// the current-user hive only. Returns true only when RegRenameKey returns 0; a missing
        /// parent leaves -1 and gives false.
        /// </summary>
        public static bool RenameKey(string subkey, string keyName, string newName)
        {
            try
            {
                if(!string.IsNullOrEmpty(subkey))
                {
                    subkey = "\\" + subkey;
                }
                int result = -1;
                // The parent is opened writable because the rename changes its list of children.
                using(RegistryKey rk = Registry.CurrentUser.OpenSubKey(EnvisRegKey + subkey, true))
                {
                    if(rk != null)
                    {
                        result = RegRenameKey(GetHandleFromRegKey(rk), keyName, newName);
                    }
                }
                return (result == 0);
            }
            catch(Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
                return false;
            }
        }

        /// <summary>
        /// Reads the private hkey field of RegistryKey and the private handle field of SafeHandle
        /// through reflection to get the native handle value. The handle stays owned by regKey and
        /// is usable only while regKey is open. If either field is not found, GetField returns null
        /// and the later GetValue call throws.
        /// </summary>
        private static IntPtr GetHandleFromRegKey(RegistryKey regKey)
        {
            FieldInfo hKeyFieldInfo = typeof(RegistryKey).GetField("hkey", BindingFlags.NonPublic | BindingFlags.Instance);
            var fieldValue = hKeyFieldInfo.GetValue(regKey);
            SafeHandle safeHandleValue = fieldValue as SafeHandle;
            FieldInfo handleFieldInfo = typeof(SafeHandle).GetField("handle", BindingFlags.NonPublic | BindingFlags.Instance);
            return (IntPtr)handleFieldInfo.GetValue(safeHandleValue);
        }

        /// <summary>
        /// This writes to the user reg key
        /// </summary>
        public static bool ImportRegKeyFromFile(string file)
        {
            // Expects the six tag characters written by ExportRegKeyToFile, followed by one key
            // record. A file shorter than six bytes or with another tag returns false without
            // touching the registry. Any read or validation error is logged and returns false, but
            // keys and values created before the error stay in the registry.
            FileStream fs = null;
            try
            {
                fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
                if(fs.Length < 6)
                {
                    return false;
                }

                // UTF-8 matches the writer's encoding; the tag letters take one byte each, so
                // ReadChars(6) consumes exactly the six-byte header.
                BinaryReader br = new BinaryReader(fs, Encoding.UTF8);
                char[] tag = br.ReadChars(6);
                if((tag[0] != 'E') || (tag[1] != 'N') || (tag[2] != 'V') || (tag[3] != 'R') || (tag[4] != 'E') || (tag[5] != 'G'))
                {
                    return false;
                }

                // The top record is resolved against HKEY_CURRENT_USER, so its name must be a full
                // path under EnvisRegKey.
                ImportKey(Registry.CurrentUser, br);
            }
            catch(Exception exc)
            {
                Log.Error("Error in RegENVIS", exc);
                return false;
            }
            finally
            {
                if(fs != null)
                {
                    fs.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Reads one key record in the layout AddKeyToFile writes: name, subkey count, that many
        /// nested key records, value count, then that many value records. Nested names are created
        /// relative to the key just created, so only the top record needs the path check.
        /// </summary>
        private static void ImportKey(RegistryKey parentKey, BinaryReader br)
        {
            string ss = br.ReadString();
            // A top-level name outside EnvisRegKey is rejected before any key is created.
            if(parentKey == Registry.CurrentUser && !IsWithinEnvisKey(ss))
            {
                throw new InvalidDataException("Registry file key is outside the application key");
            }
            RegistryKey key = parentKey.CreateSubKey(ss);
            int i = br.ReadInt32();
            // Zero or negative counts skip the loop.
            if(i > 0)
            {
                for(int t = 0; t < i; ++t)
                {
                    ImportKey(key, br);
                }
            }
            i = br.ReadInt32();
            if(i > 0)
            {
                for(int t = 0; t < i; ++t)
                {
                    ImportValue(key, br);
                }
            }
        }

        /// <summary>
        /// True for EnvisRegKey itself or any path below it, ignoring case. The trailing backslash
        /// in the prefix test keeps a sibling such as EnvisRegKey + "0" from matching. Null or
        /// empty paths are rejected.
        /// </summary>
        private static bool IsWithinEnvisKey(string path)
        {
            return !string.IsNullOrEmpty(path)
                && (string.Equals(path, EnvisRegKey, StringComparison.OrdinalIgnoreCase)
                    || path.StartsWith(EnvisRegKey + "\\", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Rejects negative counts and counts larger than the bytes left in the stream. Each
        /// counted element takes at least one byte (one byte of binary data, or a string's length
        /// prefix), so a larger count cannot be valid and would otherwise size an allocation from
        /// the file alone.
        /// </summary>
        private static void CheckCount(BinaryReader br, int count)
        {
            if(count < 0 || count > br.BaseStream.Length - br.BaseStream.Position)
            {
                throw new InvalidDataException("Invalid count in registry file");
            }
        }

        /// <summary>
        /// Reads one value record: name, one kind byte, then a payload whose shape depends on the
        /// kind, matching what AddValueToFile writes.
        /// </summary>
        private static void ImportValue(RegistryKey parentKey, BinaryReader br)
        {
            string key = br.ReadString();
            RegistryValueKind type = (RegistryValueKind)br.ReadByte();
            switch(type)
            {
                case RegistryValueKind.Binary:
                    {
                        // Binary and multi-string payloads start with an Int32 element count,
                        // which is checked before anything is allocated or read.
                        int i = br.ReadInt32();
                        CheckCount(br, i);
                        parentKey.SetValue(key, br.ReadBytes(i), RegistryValueKind.Binary);
                        break;
                    }
                case RegistryValueKind.DWord:
                    {
                        parentKey.SetValue(key, br.ReadInt32(), RegistryValueKind.DWord);
                        break;
                    }
                case RegistryValueKind.MultiString:
                    {
                        int i = br.ReadInt32();
                        CheckCount(br, i);
                        string[] ss = new string[i];
                        for(int t = 0; t < i; ++t)
                        {
                            ss[t] = br.ReadString();
                        }
                        parentKey.SetValue(key, ss, RegistryValueKind.MultiString);
                        break;
                    }
                case RegistryValueKind.QWord:
                    {
                        parentKey.SetValue(key, br.ReadInt64(), RegistryValueKind.QWord);
                        break;
                    }
                case RegistryValueKind.String:
                    {
                        parentKey.SetValue(key, br.ReadString(), RegistryValueKind.String);
                        break;
                    }
                // Unknown marks a value that was null at export time; it carries no payload, and
                // nothing is written to the registry.
                case RegistryValueKind.Unknown:
                    break;
                // Any other kind byte means the stream does not follow the expected layout. The
                // exception aborts the import, and ImportRegKeyFromFile logs it.
                default:
                    throw new NotSupportedException("Not supported value");
            }
        }

        /// <summary>
        /// Writes the key at EnvisRegKey plus an optional subkey, with its whole subtree, to file,
        /// replacing any existing file. On any error, including a missing key, the partial file is
        /// deleted and false is returned.
        /// </summary>
        public static bool ExportRegKeyToFile(string key, string file)
        {
            FileStream fs = null;
            try
            {
                if(!string.IsNullOrEmpty(key))
                {
                    key = "\\" + key;
                }
                fs = new FileStream(file, FileMode.Create);

                BinaryWriter bw = new BinaryWriter(fs, Encoding.UTF8);
                // Each char is written as one UTF-8 byte, forming the six-byte tag that import
                // checks.
                bw.Write('E');
                bw.Write('N');
                bw.Write('V');
                bw.Write('R');
                bw.Write('E');
                bw.Write('G');

                // The full relative path is written as the top record name, so import can recreate
                // it under HKEY_CURRENT_USER and pass IsWithinEnvisKey.
                AddKeyToFile((EnvisRegKey + key), Registry.CurrentUser, bw);

                fs.Flush();
                fs.Close();

            }
            catch(Exception exc)
            {
                // Cleanup is wrapped so a failure while closing or deleting the file cannot
                // escape; the method still returns false.
                try
                {
                    if(fs != null)
                    {
                        fs.Flush();
                        fs.Close();
                        System.IO.File.Delete(file);
                    }

                    Log.Error("Error in RegENVIS", exc);
                }
                catch(Exception)
                {
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the key's name, then each subkey recursively, then each value; ImportKey reads
        /// them in exactly this order. Below the top level, key is a single child name relative to
        /// parentKey. A missing key makes pKey null, and the exception that follows ends the
        /// export.
        /// </summary>
        private static void AddKeyToFile(string key, RegistryKey parentKey, BinaryWriter writer)
        {
            writer.Write(key);
            using(RegistryKey pKey = parentKey.OpenSubKey(key))
            {
                string[] ss = pKey.GetSubKeyNames();
                writer.Write(ss.Length);
                foreach(string s in ss)
                {
                    AddKeyToFile(s, pKey, writer);
                }
                ss = pKey.GetValueNames();
                writer.Write(ss.Length);
                foreach(string s in ss)
                {
                    AddValueToFile(s, pKey, writer);
                }
            }
        }

        /// <summary>
        /// Writes the name, a kind byte, and a payload chosen from the runtime type GetValue
        /// returns. REG_EXPAND_SZ values come back expanded as string and are saved as plain
        /// REG_SZ. A value deleted between listing and reading is saved as Unknown.
        /// </summary>
        private static void AddValueToFile(string name, RegistryKey parentKey, BinaryWriter writer)
        {
            writer.Write(name);
            object stored = parentKey.GetValue(name, null);
            if(stored == null)
            {
                writer.Write((byte)RegistryValueKind.Unknown);
            }
            else if(stored is string)
            {
                writer.Write((byte)RegistryValueKind.String);
                writer.Write((string)stored);
            }
            else if(stored is string[])
            {
                writer.Write((byte)RegistryValueKind.MultiString);
                string[] ss = (string[])stored;
                // The count comes before the strings so that ImportValue knows how many to read.
                writer.Write(ss.Length);
                foreach(string s in ss)
                {
                    writer.Write(s);
                }
            }
            else if(stored is byte[])
            {
                writer.Write((byte)RegistryValueKind.Binary);
                byte[] byts = (byte[])stored;
                writer.Write(byts.Length);
                writer.Write(byts);
            }
            else if(stored is int)
            {
                writer.Write((byte)RegistryValueKind.DWord);
                writer.Write((int)stored);
            }
            else if(stored is long)
            {
                writer.Write((byte)RegistryValueKind.QWord);
                writer.Write((long)stored);
            }
        }
    }
}
