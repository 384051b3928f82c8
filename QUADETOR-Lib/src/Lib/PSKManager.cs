using System;
using System.Collections.Generic;
using System.Text;

namespace QUADETOR.Lib
{
    /// <summary>
    /// Store of the pre-shared keys (base64 of 32 bytes) of encrypting devices, by device id
    /// ("XXXX-XXXX-XXXX-XXXX-XXXX-XXXX", the 12-byte UID in hex). Kept with the user's settings
    /// (Zapamatuj registry values).
    /// </summary>
    public class PSKManager
    {
        public static PSKManager pskmanager = new PSKManager();

        private const string RegName = "PSK";

        /// <summary>
        /// Formats 12 bytes from offset as the device id.
        /// </summary>
        public string BtS(byte[] d, int offset)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 12; i++)
            {
                if (i > 0 && i % 2 == 0) sb.Append('-');
                sb.Append(d[offset + i].ToString("X2"));
            }
            return sb.ToString();
        }

        public string ReadPSK(string uid)
        {
            foreach (Tuple<string, string> t in ReadAllPSK())
                if (t.Item1 == uid)
                    return t.Item2;
            return null;
        }

        public void WritePSK(string uid, string key)
        {
            List<Tuple<string, string>> all = ReadAllPSK();
            all.RemoveAll(t => t.Item1 == uid);
            if (!string.IsNullOrEmpty(key))
                all.Add(new Tuple<string, string>(uid, key));
            StringBuilder sb = new StringBuilder();
            foreach (Tuple<string, string> t in all)
                sb.Append(t.Item1 + ";" + t.Item2 + "\n");
            Zapamatuj.WriteReg(RegName, sb.ToString());
        }

        public List<Tuple<string, string>> ReadAllPSK()
        {
            List<Tuple<string, string>> ret = new List<Tuple<string, string>>();
            foreach (string line in Zapamatuj.ReadReg(RegName, "").Split('\n'))
            {
                string[] p = line.Split(';');
                if (p.Length == 2 && p[0] != "")
                    ret.Add(new Tuple<string, string>(p[0], p[1]));
            }
            return ret;
        }
    }
}
