/*
 * Reads and edits INI-style text kept as a list of lines, where a section starts at a line
 * "[name]" and runs to the next line beginning with '['. Lines come from a file or a string. Typed
 * getters return a default when a key is missing, empty or unparsable. Writers replace a key in
 * place or add the key or its section. Nothing reaches disk until Save rewrites the whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace QUADETOR.Lib
{
    public class TINI
    {
        #region private methods

        /// <summary>
        /// Key matched by FindProperty, set before each search because the FindIndex predicate
        /// receives only the line.
        /// </summary>
        private string property;

        private bool FindEnd(string s)
        {
            if (s.Length == 0) return false;
            if (s[0] != '[') return false;
            return true;
        }

        /// <summary>
        /// Matches when the text before the first '=' equals the key exactly, case and spaces
        /// included.
        /// </summary>
        private bool FindProperty(string s)
        {
            if (s.Length < property.Length) return false;
            int e = s.IndexOf('=');
            if (e == -1) return false;
            if (s.Substring(0, e) != property) return false;
            return true;
        }
        private string Read(string blok, string property)
        {
            int i = -1;
            int j = -1;
            int k = -1;
            this.property = property;
            try
            {
                // The header must equal the whole line. The key search covers the lines after it
                // up to and including the next header, or to the end of the list.
                i = lines.IndexOf("[" + blok + "]");
                if (i == -1) return null;
                if (i == lines.Count - 1) return null;
                j = lines.FindIndex(i + 1, FindEnd);
                if (j == -1) j = lines.Count - 1;
                k = lines.FindIndex(i + 1, j - i, FindProperty);
                if (k == -1) return null;
                i = lines[k].IndexOf('=');
                if (i == -1) return null;
            }
            catch
            {
                return null;
            }
            string value;
            value = lines[k].Substring(i + 1);
            // An empty value counts as missing, so readers fall back to their default.
            if (value == "") return null;
            return value;
        }

        private void Write(string blok, string property, string value)
        {
            int i = -1;
            int j = -1;
            int k = -1;
            this.property = property;
            i = lines.IndexOf("[" + blok + "]");
            // A new section is appended at the end, followed by an empty line.
            if (i == -1)
            {
                lines.Add("[" + blok + "]");
                lines.Add(property + "=" + value);
                lines.Add("");
                return;
            }
            j = lines.FindIndex(i + 1, FindEnd);
            if (j == -1) j = lines.Count - 1;
            k = lines.FindIndex(i + 1, j - i, FindProperty);
            // A new key goes before the first empty or header line after the section header, or
            // straight after the header if there is none.
            if (k == -1)
            {
                for (int n = i + 1; n < lines.Count; n++)
                {
                    if (String.IsNullOrEmpty(lines[n]) || lines[n].StartsWith("["))
                    {
                        lines.Insert(n, property + "=" + value);
                        return;
                    }
                }
                lines.Insert(i + 1, property + "=" + value);
            }
            else
            {
                lines[k] = property + "=" + value;
            }
        }

        #endregion

        public List<string> lines = new List<string>();
        public string soubor, cesta;

        /// <summary>
        /// Splits on '\n', strips '\r', trims and drops blank lines; no file path is set.
        /// </summary>
        public TINI(string Data, bool Zpracuj)
        {
            lines.Clear();
            string[] pole = Data.Split('\n');
            for (int i = 0; i < pole.Length; i++)
            {
                pole[i] = pole[i].Replace("\r", "");
                pole[i] = pole[i].Trim();
                if (!string.IsNullOrEmpty(pole[i]))
                    lines.Add(pole[i]);
            }
        }

        public TINI(string soubor)
        {
            // cesta is the path up to and including the last backslash: C:\cfg\app.ini gives
            // C:\cfg\, and a path with no backslash gives an empty string. A missing file leaves
            // the list empty. File lines are kept untrimmed.
            cesta = soubor.Substring(0, soubor.LastIndexOf('\\') + 1);
            this.soubor = soubor;
            lines.Clear();
            if (!File.Exists(soubor)) return;
            StreamReader fs = File.OpenText(soubor);
            string line = "";
            while ((line = fs.ReadLine()) != null)
                lines.Add(line);
            fs.Close();
            fs.Dispose();
        }

        public void Dispose()
        {
            lines.Clear();
            property = null;
            soubor = null;
        }

        public static string GetDefaultFile() { return "NotSupported"; }
        public void Clear() { lines.Clear(); }

        /// <summary>
        /// Creates the folder if needed, then overwrites the file with the current lines.
        /// </summary>
        public void Save()
        {
            string path = Path.GetDirectoryName(soubor);
            if (!string.IsNullOrEmpty(path) && !Directory.Exists(path)) Directory.CreateDirectory(path);
            StreamWriter fs = File.CreateText(soubor);
            foreach (string line in lines)
            {
                fs.WriteLine(line);
            }
            fs.Close();
            fs.Dispose();
        }

        public string ReadString(string blok, string property, string defaultValue)
        {
            string value;
            value = Read(blok, property);
            if (value == null) return defaultValue;
            return value;
        }

        public int ReadInt(string blok, string property, int defaultValue)
        {
            string resultString;
            resultString = Read(blok, property);
            if (resultString == null) return defaultValue;
            int resultInt;
            try
            {
                // Parses with the current culture; non-numeric or out-of-range text returns the
                // default.
                resultInt = Convert.ToInt32(resultString);
            }
            catch
            {
                return defaultValue;
            }
            return resultInt;
        }

        public bool ReadBool(string blok, string property, bool defaultValue)
        {
            string resultString;
            resultString = Read(blok, property);
            if (resultString == null) return defaultValue;
            bool resultBool;
            try
            {
                // Accepts only true or false in any case; text such as 1 returns the default.
                resultBool = Convert.ToBoolean(resultString);
            }
            catch
            {
                return defaultValue;
            }
            return resultBool;
        }

        public void WriteString(string blok, string property, string value)
        {
            Write(blok, property, value);
        }

        public void WriteInt(string blok, string property, int value)
        {
            Write(blok, property, Convert.ToString(value));
        }

        public void WriteBool(string blok, string property, bool value)
        {
            // bool.ToString writes True or False, which ReadBool reads back.
            Write(blok, property, value.ToString());
        }
    }
}
