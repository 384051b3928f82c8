/*
 * Reads a networked device over HTTP: its info page gives the device name and serial number, and
 * its record endpoints give the archives and the variables each one holds. ResDevice.Get fetches a
 * page and returns "" on any error. The EGM overload repeats the fetch, up to five attempts, until
 * the reply looks complete. ResItem splits a brace-wrapped, newline-separated reply into a name
 * and a list of entries. Initialize fills arch and sets Initialized; UpdateActData refreshes each
 * act item from the device, and GetActValue looks one up by UserName.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Reflection;

namespace QUADETOR.Lib
{
    /// <summary>
    /// Holds one parsed reply: name is the text before the first ':' on the second line, and list
    /// holds the lines after it, up to a line "]" or the final "}".
    /// </summary>
    public class ResItem
    {
        public string name = "";
        public List<string> list = new List<string>();

        public ResItem() {
        }

        /// <summary>
        /// Example: "{\nrecordlist:[\nA\n,B\n]\n}" splits into "{", "recordlist:[", "A", ",B", "]",
        /// "}", giving name "recordlist" and list A, B. Any input that fails a check below leaves
        /// name "" and list empty.
        /// </summary>
        public ResItem(string s) {
            if (string.IsNullOrEmpty(s)) {
                return;
            }
            string[] ss = s.Split(new char[] { '\n' });
            if (ss.Length < 3) {
                return;
            }
            // The first line must be exactly "{" and the last exactly "}", so callers that test
            // name reject anything else.
            if ((ss[0] != "{") || (ss[ss.Length - 1] != "}")) {
                return;
            }
            int p = ss[1].IndexOf(':');
            if (p == -1) {
                return;
            }
            name = ss[1].Substring(0, p);
            for (int i = 2; i < ss.Length - 1; i++) {
                if (ss[i] == "]") {
                    break;
                }
                // A leading comma separates entries after the first; only one character is
                // removed.
                if (ss[i].StartsWith(",")) {
                    ss[i] = ss[i].Remove(0, 1);
                }
                list.Add(ss[i]);
            }
        }
    }

    /// <summary>
    /// One variable of an archive: name, jed and adr are the first three comma-separated fields of
    /// a varlist entry, in that order.
    /// </summary>
    public class ResArchItem
    {
        public override string ToString() {
            return name;
        }
        public string name = "";
        public string jed = "";
        public string adr = "";
        /// <summary>
        /// Obsluha
        /// </summary>
        public bool Save = false;
        /// <summary>
        /// Servis
        /// </summary>
        public bool Save2 = false;

    }

    public class ResArchive
    {
        public override string ToString() {
            return name;
        }
        public string name;
        public List<ResArchItem> list = new List<ResArchItem>();
        /// <summary>
        /// Nullable, so null can be told apart from an explicit false; Initialize leaves them null.
        /// </summary>
        public bool? Save = null;
        public bool? Save2 = null;
        public string UserName = null;
    }

    public class ResActDataItem
    {
        public ResActDataItem() {
        }
        /// <summary>
        /// Value starts as NaN, the value UpdateActData and GetActValue use for no reading; the
        /// parameterless constructor leaves it at 0.
        /// </summary>
        public ResActDataItem(string Name, string Unit, string UserName) {
            this.Name = Name;
            this.Unit = Unit;
            this.UserName = UserName;
            Value = float.NaN;
        }
        public string Name;
        public string Unit;
        public string UserName;
        public float Value;
    }

    public class ResDevice
    {
        public string url = "";
        public string DeviceName = "";
        public string DeviceNumber = "";
        public List<ResArchive> arch = new List<ResArchive>();
        public List<ResActDataItem> act = new List<ResActDataItem>();

        /// <summary>
        /// Static, so the reflection setup is attempted on each Get until it once succeeds, and
        /// then never again in the process.
        /// </summary>
        public static bool SetAllowUnsafeHeaderParsing20Initializaed;
        public bool Initialized = false;

        /// <summary>
        /// Uses reflection on the internal System.Net settings object to turn on lenient HTTP
        /// header parsing, so replies whose headers the framework would otherwise reject can be
        /// read. Returns true only when the type, the instance and the field were all found and the
        /// field was set; otherwise false.
        /// </summary>
        public static bool SetAllowUnsafeHeaderParsing20() {
            Assembly aNetAssembly = Assembly.GetAssembly(typeof(System.Net.Configuration.SettingsSection));
            if (aNetAssembly != null) {
                Type aSettingsType = aNetAssembly.GetType("System.Net.Configuration.SettingsSectionInternal");
                if (aSettingsType != null) {
                    object anInstance = aSettingsType.InvokeMember(
                      "Section",
                         BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.NonPublic, null, null, new object[] { });
                    if (anInstance != null) {
                        FieldInfo aUseUnsafeHeaderParsing = aSettingsType.GetField("useUnsafeHeaderParsing", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (aUseUnsafeHeaderParsing != null) {
                            aUseUnsafeHeaderParsing.SetValue(anInstance, true);
                            return true;
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Makes a single attempt. Any failure, such as a timeout, a non-success status or a
        /// malformed URL, is swallowed and gives "", so callers cannot tell an error from an empty
        /// body.
        /// </summary>
        public string Get(string url) {
            try {
                if (SetAllowUnsafeHeaderParsing20Initializaed == false) {
                    SetAllowUnsafeHeaderParsing20Initializaed = SetAllowUnsafeHeaderParsing20();
                }

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                using (WebResponse response = request.GetResponse()) {
                    using (Stream responseStream = response.GetResponseStream()) {
                        using (StreamReader reader = new StreamReader(responseStream)) {
                            return reader.ReadToEnd();
                        }
                    }
                }
            }
            catch {
            }
            return "";
        }

        public enum EGM {
            none,
            html,
            json,
        }

        /// <summary>
        /// Retries after a one-second pause, for at most five attempts, and returns the last reply
        /// even if it still fails the check. none retries only on an empty reply; html also retries
        /// when "&lt;/html&gt;" is missing, and json when the last character is not '}'. Example
        /// with json: replies "", "{...", "{...}" take three attempts and two pauses and return
        /// "{...}". Any other EGM value returns "".
        /// </summary>
        public string Get(string url, EGM gm) {
            try {
                string p = "";
                if (gm == EGM.none) {
                    p = Get(url);
                    if (string.IsNullOrEmpty(p)) {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    }
                    if (string.IsNullOrEmpty(p)) {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    }
                    if (string.IsNullOrEmpty(p)) {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    }
                    if (string.IsNullOrEmpty(p)) {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    }
                    return p;
                } else if (gm == EGM.html) {
                    p = Get(url);
                    if (string.IsNullOrEmpty(p)) {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    } else if (p.Contains("</html>") == false) {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    }
                    if (string.IsNullOrEmpty(p)) {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    } else if (p.Contains("</html>") == false) {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    }
                    if (string.IsNullOrEmpty(p)) {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    } else if (p.Contains("</html>") == false) {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    }
                    if (string.IsNullOrEmpty(p)) {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    } else if (p.Contains("</html>") == false) {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    }
                    return p;
                } else if (gm == EGM.json) {
                    p = Get(url);
                    if (string.IsNullOrEmpty(p)) {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    } else if (p[p.Length - 1] != '}') {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    }
                    if (string.IsNullOrEmpty(p)) {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    } else if (p[p.Length - 1] != '}') {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    }
                    if (string.IsNullOrEmpty(p)) {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    } else if (p[p.Length - 1] != '}') {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    }
                    if (string.IsNullOrEmpty(p)) {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    } else if (p[p.Length - 1] != '}') {
                        System.Threading.Thread.Sleep(1000);
                        p = Get(url);
                    }
                    return p;
                }
            }
            catch {
            }
            return "";
        }

        /// <summary>
        /// Finds the marker script call in the info page, takes a 50-character window starting 78
        /// characters after the marker's start, and returns the text between the first two double
        /// quotes in it. Example: if the window reads , "ABC", x then i is the first quote, i2 the
        /// next, and ABC is returned. Any exception, such as the window running past the end of the
        /// page, gives "".
        /// </summary>
        public string GetDeviceType(string s) {
            try {
                int i = s.IndexOf("myTable.AddCell(tl(\"info.dev_name\"));");
                string p = s.Substring(i + 78, 50);
                i = p.IndexOf('"', 0);
                int i2 = p.IndexOf('"', i + 1);
                return p.Substring(i + 1, i2 - i - 1);
            } catch {
            }
            return "";
        }

        /// <summary>
        /// Works the same as GetDeviceType, but with a 20-character window 80 characters after the
        /// marker's start, and with surrounding spaces trimmed from the result.
        /// </summary>
        public string GetSerialNumber(string s) {
            try {
                int i = s.IndexOf("myTable.AddCell(tl(\"info.serialnumber\"));");
                string p = s.Substring(i + 80, 20);
                i = p.IndexOf('"', 0);
                int i2 = p.IndexOf('"', i + 1);
                return p.Substring(i + 1, i2 - i - 1).Trim();
            } catch {
            }
            return "";
        }

        /// <summary>
        /// Each item is reset to NaN first, so a failed fetch or an unexpected reply leaves NaN
        /// rather than the previous reading. The reply must split into exactly two lines, and the
        /// number is the text of the second line before its first ']'. Example: "x\n12.5]" passes
        /// "12.5" to Zapamatuj.ToFloat. An exception is logged and ends the loop, and items not yet
        /// reached keep their previous values.
        /// </summary>
        public void UpdateActData() {
            try {
                foreach (ResActDataItem act in this.act) {
                    act.Value = float.NaN;
                    string s = Get(this.url + "/json.do?" + act.Name, EGM.json);
                    if (string.IsNullOrEmpty(s)) {
                        continue;
                    }
                    string[] ss = s.Split(new char[] { '\n' });
                    if (ss.Length != 2) {
                        continue;
                    }
                    int p = ss[1].IndexOf(']');
                    if (p != -1) {
                        s = ss[1].Substring(0, p);
                        act.Value = Zapamatuj.ToFloat(s);
                    }
                }
            } catch (Exception ex) {
                Zapamatuj.LogException(ex);
            }
        }

        /// <summary>
        /// Returns the value of the first item whose UserName matches exactly, or NaN when none
        /// does.
        /// </summary>
        public float GetActValue(string UserName) {
            foreach (ResActDataItem act in this.act) {
                if (act.UserName == UserName) {
                    return act.Value;
                }
            }
            return float.NaN;
        }

        /// <summary>
        /// Takes the last dot-separated part of DeviceNumber as an unsigned number: "1.2.345" gives
        /// 345, while "", a non-numeric part or a negative part throws and gives 0.
        /// </summary>
        public uint DeviceNumber2 {
            get {
                try {
                    string[] ss = DeviceNumber.Split(new char[] { '.' });
                    return Convert.ToUInt32(ss[ss.Length - 1]);
                } catch {
                }
                return 0;
            }
        }

        /// <summary>
        /// Initialized is cleared first and set only after the archive list has been read, so it
        /// stays false after any early return or exception. arch is appended to and never cleared,
        /// so a repeated call adds the archives again.
        /// </summary>
        public void Initialize(string url) {
            try {
                Initialized = false;
                this.url = url;
                string s = Get(url + "/info.html", EGM.html);

                if (string.IsNullOrEmpty(s)) {
                    if (url.Contains("http://") == false) {
                        url = "http://" + url;
                        s = Get(url + "/info.html");
                        if (!string.IsNullOrEmpty(s)) {
                            this.url = url;
                        }
                    }
                    if (string.IsNullOrEmpty(s)) {
                        return;
                    }
                }

                // A page without the markers gives "" for these fields without stopping
                // initialization.
                DeviceName = GetDeviceType(s);
                DeviceNumber = GetSerialNumber(s);

                ResItem ri;
                string p;
                string[] ss;

                // Archivy
                ri = new ResItem(Get(url + "/data/records", EGM.json));
                // A records reply whose name is not recordlist ends initialization with
                // Initialized still false.
                if (ri.name != "recordlist") {
                    return;
                }
                for (int i = 0; i < ri.list.Count; i++) {
                    ResArchive aa = new ResArchive();
                    aa.name = ri.list[i];
                    ResItem ri2 = new ResItem(Get(url + "/data/records/" + aa.name, EGM.json));
                    // An archive whose reply is not a varlist is skipped and not added to arch.
                    if (ri2.name == "varlist") {
                        for (int j = 0; j < ri2.list.Count; j++) {
                            p = ri2.list[j];
                            if (string.IsNullOrEmpty(p)) {
                                continue;
                            }
                            if (p.Length < 3) {
                                continue;
                            }
                            // Only entries wrapped in square brackets are used. Example:
                            // ["U1","V","10"] loses its brackets and quotes and becomes U1,V,10,
                            // giving name U1, jed V and adr 10.
                            if ((p[0] != '[') || (p[p.Length - 1] != ']')) {
                                continue;
                            }
                            p = p.Remove(0, 1);
                            p = p.Remove(p.Length - 1, 1);
                            p = p.Replace("\"", "");
                            // An entry with fewer than three fields throws on ss[1] or ss[2]. The
                            // outer catch then sets Initialized to false and the remaining
                            // archives are not read.
                            ss = p.Split(new char[] { ',' });
                            ResArchItem aj = new ResArchItem();
                            aj.name = ss[0];
                            aj.jed = ss[1];
                            aj.adr = ss[2];
                            aa.list.Add(aj);
                        }
                        arch.Add(aa);
                    }
                }
                Initialized = true;
            } catch {
                Initialized = false;
            }
        }
    }
}
