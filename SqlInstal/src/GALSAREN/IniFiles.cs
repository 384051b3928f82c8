/*
 * Reads and writes name/value settings grouped into bracketed sections of a plain text file. Every
 * public read or write re-parses the whole file into an in-memory list through ReadList. A write
 * then changes that list and rewrites the whole file through WriteList. Section names are stored
 * and matched in upper case, and names are matched case-insensitively. The typed helpers convert
 * through strings and fall back to the caller's default when a value is missing or does not
 * convert.
 */
using System.IO;
using System.Collections.Generic;
using System;
using System.Security;

namespace GALSAREN
{
   /// <summary>
    /// Pristup k Ini souborum
    /// </summary>
    public class IniFiles
    {
        /// <summary>
        /// Set true by the constructor and cleared only when an exception escapes the read loop in
        /// ReadList. Nothing sets it back, so from then on this instance returns defaults and
        /// ignores writes.
        /// </summary>
        private bool fileOpen;

        /// <summary>
        /// One parsed entry: the section it appeared under (upper case, or "" before any header)
        /// plus its trimmed name and value. Because it is a struct, a changed copy has to be stored
        /// back into the list.
        /// </summary>
        private struct DataSeznamu
        {
            private string sectionT;
            private string nameT;
            private string valueT;

            public string section
            {
                get { return sectionT; }
                set { sectionT = value; }
            }

            public string name
            {
                get { return nameT; }
                set { nameT = value; }
            }

            public string value
            {
                get { return valueT; }
                set { valueT = value; }
            }
        }

        /// <summary>
        /// Rebuilt from scratch on each ReadList and kept in file order, so that WriteList can emit
        /// a header wherever the section changes.
        /// </summary>
        private List<DataSeznamu> seznam;
        private string fileT;

        public string file
        {
            get { return fileT; }
            set { fileT = value; }
        }
        /// <summary>
        /// Konstruktor, pri volani se nemusi nic dalsiho volat
        /// </summary>
        public IniFiles(string file)
        {
            this.file = file;
            fileOpen = true;
        }

        private void ReadList()
        {
            if (!fileOpen)
                return;

            // One instance is reused for every line, so its section carries over to each following
            // entry until the next header. Add stores a copy, so later lines do not change earlier
            // entries.
            DataSeznamu data = new DataSeznamu();
            data.section = "";

            StreamReader reader = null;
            seznam = new List<DataSeznamu>();

            try
            {
                reader = new StreamReader(file);

                try
                {
                    while (!reader.EndOfStream)
                    {
                        // Splitting only at the first '=' keeps any further '=' inside the value
                        // in s[1].
                        string[] s = reader.ReadLine().Split(new char[] { '=' }, 2);
                        // A line without '=' counts only if it is a [section] header. Blank and
                        // other lines are dropped and are not written back on the next save.
                        if (s.Length == 1)
                        {
                            s[0] = s[0].Trim();
                            if (s[0].IndexOf('[') == 0 && s[0].LastIndexOf(']') == (s[0].Length - 1))
                            {
                                // All brackets are removed and the result is upper-cased, so
                                // "[Db]" becomes section "DB".
                                data.section = s[0].Replace("[", "").Replace("]", "").ToUpper();
                            }
                        }
                        else
                        {
                            data.name = s[0].Trim();
                            data.value = s[1].Trim();
                            seznam.Add(data);
                        }
                    }
                }
                catch 
                {
                    this.fileOpen = false;
                }
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        private void WriteList()
        {
            StreamWriter writer = null;
            try
            {
                writer = new StreamWriter(file);

                // Requires a non-empty list. WriteString only calls this after adding or keeping
                // entries. Entries with section "" come first and are written without any header.
                string currentSection = seznam[0].section;

                if (seznam[0].section != "")
                    writer.WriteLine("[" + seznam[0].section + "]");

                foreach (DataSeznamu i in seznam)
                {
                    // A header is written at each change of section. A section that occurs in two
                    // separate runs therefore gets its header twice.
                    if (currentSection != i.section)
                    {
                        currentSection = i.section;
                        writer.WriteLine("[" + i.section + "]");
                    }

                    // Spaces are added around '='. ReadList trims them away again, so values
                    // round-trip.
                    writer.WriteLine(i.name + " = " + i.value);
                }
            }
            finally
            {
                if (writer != null) writer.Close();
            }
        }

        /// <summary>
        /// Zapise String
        /// </summary>
        public void WriteString(string section, string name, string value)
        {
            if (!fileOpen) return;
            // Creates an empty file so that ReadList can open it. An empty list then takes the
            // append path below.
            if (!File.Exists(file))
            {
                FileStream fs = File.Create(file);
                fs.Close();
            }

            ReadList();
            if (!fileOpen) return;

            DataSeznamu SeznamItem = new DataSeznamu();

            bool sect = false;

            // Scans in file order. sect turns true at the first entry of the target section. The
            // first later entry from another section gets the new entry inserted before it.
            // Example: [A] x=1 [B] y=2 with WriteString("a","z","3") gives [A] x=1 z=3 [B] y=2.
            for (int i = 0; i < seznam.Count; i++)
            {
                SeznamItem = seznam[i];
                if (SeznamItem.section == section.ToUpper())
                {
                    sect = true;
                }
                else if (sect == true)
                {
                    //vlozi chybejici sekci a hodnotu
                    SeznamItem.section = section.ToUpper();
                    SeznamItem.name = name;
                    SeznamItem.value = value;

                    seznam.Insert(i, SeznamItem);
                    WriteList();
                    return;
                }

                // A matching name counts only once the target section has been entered, so the
                // same name in other sections is left alone.
                if (SeznamItem.name.ToLower() == name.ToLower())
                {
                    if (sect == true)
                    {
                        // The struct is copied, changed and stored back at the same index, so the
                        // update reaches the list.
                        SeznamItem = seznam[i];
                        SeznamItem.value = value;
                        seznam[i] = SeznamItem;
                        WriteList();
                        return;
                    }
                }
            }

            //on vlozi novou hodnotu na konec  
            SeznamItem.section = section.ToUpper();
            SeznamItem.name = name;
            SeznamItem.value = value;
            seznam.Add(SeznamItem);
            WriteList();
        }

        public void WriteShort(string section, string name, short value)
        {
            WriteString(section, name, value.ToString());
        }

        public void WriteInt(string section, string name, int value)
        {
            WriteString(section, name, value.ToString());
        }

        public void WriteLong(string section, string name, long value)
        {
            WriteString(section, name, value.ToString());
        }

        /// <summary>
        /// bool.ToString writes "True" or "False", which ReadBool accepts because it compares in
        /// lower case.
        /// </summary>
        public void WriteBool(string section, string name, bool value)
        {
            WriteString(section, name, value.ToString());
        }

        public void WriteFloat(string section, string name, float value)
        {
            WriteString(section, name, value.ToString());
        }

        public void WriteDouble(string section, string name, double value)
        {
            WriteString(section, name, value.ToString());
        }

        /// <summary>
        /// Nacte String
        /// </summary>
        public string ReadString(string section, string name, string defaultValue)
        {
            if (!fileOpen) return defaultValue;
            if (!File.Exists(file)) return defaultValue;
            ReadList();
            if (!fileOpen) return defaultValue;
            foreach (DataSeznamu i in seznam)
            {
                // Returns the first match in file order. The section must equal the upper-cased
                // argument, while names compare case-insensitively.
                if (i.section == section.ToUpper() && i.name.ToLower() == name.ToLower())
                {
                    return i.value;
                }
            }

            return defaultValue;
        }

        public short ReadShort(string section, string name, short defaultValue)
        {
            string tmpStr = ReadString(section, name, "");
            try
            {
                // A missing key yields "", which makes Convert throw a format error and so returns
                // the default. Out-of-range text such as "70000" overflows Int16 and also returns
                // the default.
                return Convert.ToInt16(tmpStr);
            }
            catch { return defaultValue; }
        }

        public int ReadInt(string section, string name, int defaultValue)
        {
            string tmpStr = ReadString(section, name, "");
            try
            {
                return Convert.ToInt32(tmpStr);
            }
            catch { return defaultValue; }
        }

        public long ReadLong(string section, string name, long defaultValue)
        {
            string tmpStr = ReadString(section, name, "");
            try
            {
                return Convert.ToInt64(tmpStr);
            }
            catch { return defaultValue; }
        }

        public bool ReadBool(string section, string name, bool defaultValue)
        {
            string tmpStr = ReadString(section, name, "");

            // Only "true" or "false" in any letter case are recognised. Empty or other text
            // returns the default.
            if (tmpStr.ToLower() == "false") return false;
            if (tmpStr.ToLower() == "true") return true;
            return defaultValue;
        }

        public float ReadFloat(string section, string name, float defaultValue)
        {
            string tmpStr = ReadString(section, name, "");
            try
            {
                // Parsing uses the current culture, like the ToString call in WriteFloat, so a
                // value read back under the same culture keeps its decimal separator.
                return System.Convert.ToSingle(tmpStr);
            }
            catch { return defaultValue; }
        }

        public double ReadDouble(string section, string name, double defaultValue)
        {
            string tmpStr = ReadString(section, name, "");
            try
            {
                return System.Convert.ToDouble(tmpStr);
            }
            catch { return defaultValue; }
        }
    }
}
