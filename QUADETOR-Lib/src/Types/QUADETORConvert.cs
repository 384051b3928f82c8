using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace QUADETOR.Types
{
    /// <summary>
    /// Number, text and unit conversions shared by the device structures and screens.
    /// </summary>
    public static class QUADETORConvert
    {
        /// <summary>
        /// Encoding of the texts stored in the devices (Central European code page).
        /// </summary>
        public static Encoding encoding = GetEncoding();
        public static Encoding encUTF8 = Encoding.UTF8;

        /// <summary>
        /// Number of set bits of each value 0..15.
        /// </summary>
        public static readonly byte[] NumberOfOnes = { 0, 1, 1, 2, 1, 2, 2, 3, 1, 2, 2, 3, 2, 3, 3, 4 };

        private static Encoding GetEncoding()
        {
            try
            {
                return Encoding.GetEncoding(1250);
            }
            catch (Exception)
            {
                return Encoding.GetEncoding(28591);
            }
        }

        public static bool IsNaNorInfinity(double d)
        {
            return double.IsNaN(d) || double.IsInfinity(d);
        }

        public static bool IsNaNorInfinity(this float f)
        {
            return float.IsNaN(f) || float.IsInfinity(f);
        }

        /// <summary>
        /// A float read from a device: NaN and infinities (values the device could not measure)
        /// become NaN.
        /// </summary>
        public static float OsetriFloat(float f)
        {
            return IsNaNorInfinity(f) ? float.NaN : f;
        }

        /// <summary>
        /// A stored float: the largest and smallest float mark a missing value and become NaN.
        /// </summary>
        public static float DbToFloat(float f)
        {
            return f == float.MaxValue || f == float.MinValue ? float.NaN : f;
        }

        /// <summary>
        /// The bits of a float read as an unsigned integer.
        /// </summary>
        public static uint FloatToUIntBinary(float f)
        {
            return BitConverter.ToUInt32(BitConverter.GetBytes(f), 0);
        }

        /// <summary>
        /// A harmonic stored in a byte, in 0.1 % steps.
        /// </summary>
        public static float calculateHarm(byte b)
        {
            return b / 10f;
        }

        /// <summary>
        /// The text up to the first zero byte.
        /// </summary>
        public static string BytesToString(byte[] b)
        {
            if (b == null) return "";
            int n = Array.IndexOf(b, (byte)0);
            if (n < 0) n = b.Length;
            return encoding.GetString(b, 0, n);
        }

        /// <summary>
        /// Writes the text into the buffer; the rest stays zero and a longer text is cut.
        /// </summary>
        public static void StringToBytes(string s, byte[] buffer)
        {
            Array.Clear(buffer, 0, buffer.Length);
            byte[] b = encoding.GetBytes(s ?? "");
            Array.Copy(b, buffer, Math.Min(b.Length, buffer.Length));
        }

        public static void StringToUTF8Bytes(string s, byte[] buffer)
        {
            Array.Clear(buffer, 0, buffer.Length);
            byte[] b = encUTF8.GetBytes(s ?? "");
            Array.Copy(b, buffer, Math.Min(b.Length, buffer.Length));
        }

        /// <summary>
        /// An IPv4 address held in a uint, first byte highest: 0xC0A80001 gives "192.168.0.1".
        /// </summary>
        public static string IPAdressToString(uint ip)
        {
            return string.Format("{0}.{1}.{2}.{3}", ip >> 24, (ip >> 16) & 0xFF, (ip >> 8) & 0xFF, ip & 0xFF);
        }

        /// <summary>
        /// The digits at the end of the text and where they start (index -1 and "" when none).
        /// </summary>
        public static string FindLastNum(string s, out int index)
        {
            int i = s.Length;
            while (i > 0 && char.IsDigit(s[i - 1])) i--;
            index = i < s.Length ? i : -1;
            return index < 0 ? "" : s.Substring(i);
        }

        /// <summary>
        /// The first run of digits in the text from position start on, and where it starts
        /// (index -1 and "" when none).
        /// </summary>
        public static string FindFirstNum(string s, int start, out int index)
        {
            int i = Math.Max(0, start);
            while (i < s.Length && !char.IsDigit(s[i])) i++;
            if (i >= s.Length)
            {
                index = -1;
                return "";
            }
            int j = i;
            while (j < s.Length && char.IsDigit(s[j])) j++;
            index = i;
            return s.Substring(i, j - i);
        }

        /// <summary>
        /// A power factor as CosFiToStr or CosVal writes it ("0.950 L"): the number, the character
        /// letter left out; NaN when there is no number.
        /// </summary>
        public static float StrToCosFi(string s)
        {
            if (s == null)
                return float.NaN;
            string t = s.Trim().TrimEnd('L', 'l', 'C', 'c').Trim().Replace(',', '.');
            float f;
            if (float.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                return f;
            return float.NaN;
        }

        /// <summary>
        /// The object the serializer reads from the XML bytes; default(T) for no data.
        /// </summary>
        public static T Deserialize<T>(System.Xml.Serialization.XmlSerializer s, byte[] data)
        {
            if (data == null)
                return default(T);
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
                return (T)s.Deserialize(ms);
        }

        /// <summary>
        /// The object as XML text; null for no object.
        /// </summary>
        public static string SerializeToString(System.Xml.Serialization.XmlSerializer s, object o)
        {
            if (o == null)
                return null;
            using (System.IO.StringWriter sw = new System.IO.StringWriter(CultureInfo.InvariantCulture))
            {
                s.Serialize(sw, o);
                return sw.ToString();
            }
        }

        /// <summary>
        /// The values joined by separator, as many as fit in maxLen characters; ellipsis is
        /// added when some are left out.
        /// </summary>
        public static string GetArrayString(System.Collections.Generic.IEnumerable<string> values, int maxLen, string separator, string ellipsis)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string v in values)
            {
                string add = (sb.Length > 0 ? separator : "") + v;
                if (sb.Length + add.Length > maxLen)
                {
                    sb.Append(sb.Length > 0 ? separator : "").Append(ellipsis);
                    break;
                }
                sb.Append(add);
            }
            return sb.ToString();
        }

        /// <summary>
        /// True when both arrays hold the same members, in any order (both null: true).
        /// </summary>
        public static bool CompareSets<T>(T[] a, T[] b)
        {
            if (a == null || b == null)
                return a == b;
            return new System.Collections.Generic.HashSet<T>(a).SetEquals(b);
        }

        /// <summary>
        /// The first run of digits in the text and where it starts (index -1 and "" when none).
        /// </summary>
        public static string FindFirstNum(string s, out int index)
        {
            int i = 0;
            while (i < s.Length && !char.IsDigit(s[i])) i++;
            if (i == s.Length)
            {
                index = -1;
                return "";
            }
            int j = i;
            while (j < s.Length && char.IsDigit(s[j])) j++;
            index = i;
            return s.Substring(i, j - i);
        }

        /// <summary>
        /// The unit with the prefix that suits the value (k, M, G...; steps of 1024 for bytes "B",
        /// else 1000); mul is set to the factor the value is to be multiplied by.
        /// </summary>
        public static string GetPrefixUnit(string unit, float value, ref float mul)
        {
            double m = mul;
            string s = GetPrefixUnit(unit, (double)value, ref m);
            mul = (float)m;
            return s;
        }

        public static string GetPrefixUnit(string unit, double value, ref double mul)
        {
            string[] prefixes = { "", "k", "M", "G", "T", "P" };
            double step = unit == "B" ? 1024 : 1000;
            int p = 0;
            double v = Math.Abs(value);
            while (v >= step && p < prefixes.Length - 1)
            {
                v /= step;
                p++;
            }
            mul = Math.Pow(step, -p);
            return prefixes[p] + unit;
        }

        /// <summary>
        /// At most two decimals: 1.5 gives "1.5", 2.346 gives "2.35".
        /// </summary>
        public static string DoubleToString2(double d)
        {
            return d.ToString("0.##");
        }

        /// <summary>
        /// At most the given number of decimals: (2.346, 1) gives "2.3".
        /// </summary>
        public static string DoubleToString2(double d, int digits)
        {
            return d.ToString("0." + new string('#', Math.Max(0, digits)));
        }

        /// <summary>
        /// A value with the given number of significant digits; NaN and infinities as "---".
        /// </summary>
        public static string DoubleToString(this double d, int digits = 4)
        {
            if (IsNaNorInfinity(d))
                return "---";
            return d.ToString("G" + Math.Max(1, digits));
        }

        public static string DoubleToString(this float f, int digits = 4)
        {
            return DoubleToString((double)f, digits);
        }

        public static bool IsNaN(float f)
        {
            return float.IsNaN(f);
        }

        public static bool IsNaN(double d)
        {
            return double.IsNaN(d);
        }

        /// <summary>
        /// NaN, an infinity or the float extremes mark a value the device did not measure.
        /// </summary>
        public static bool IsNaNInfinityOrMaxMin(this float f)
        {
            return float.IsNaN(f) || float.IsInfinity(f) || f == float.MaxValue || f == float.MinValue;
        }

        public static bool IsNaNInfinityOrMaxMin(this double d)
        {
            return double.IsNaN(d) || double.IsInfinity(d) || d >= float.MaxValue || d <= float.MinValue;
        }

        /// <summary>
        /// Rounds to the nearest ushort, clamped to its range; NaN gives 0.
        /// </summary>
        public static ushort ToUInt16(double d)
        {
            if (double.IsNaN(d) || d <= 0)
                return 0;
            if (d >= ushort.MaxValue)
                return ushort.MaxValue;
            return (ushort)Math.Round(d);
        }

        /// <summary>
        /// A power factor (cos φ) with the given number of significant digits.
        /// </summary>
        public static string CosFiToStr(this float f, int digits)
        {
            return DoubleToString(f, digits);
        }

        public static string CosFiToStr(this double d, int digits)
        {
            return DoubleToString(d, digits);
        }

        /// <summary>
        /// An angle in degrees brought into (-180, 180].
        /// </summary>
        public static double AngelToInterval(double angle)
        {
            angle %= 360;
            if (angle > 180) angle -= 360;
            if (angle <= -180) angle += 360;
            return angle;
        }

        /// <summary>
        /// An angle in degrees brought into (-180, 180], for single-precision callers.
        /// </summary>
        public static float AngelToInterval(float angle)
        {
            return (float)AngelToInterval((double)angle);
        }

        /// <summary>
        /// Splits a device GUID into its time part and the rest: the first 4 bytes hold the
        /// milliseconds (ms), the other 12 bytes, with the time bytes cleared, identify the CPU.
        /// The layout is assumed: nothing in the project writes such a GUID.
        /// </summary>
        public static Guid GetUUIDTime(Guid device, out uint ms)
        {
            byte[] b = device.ToByteArray();
            ms = BitConverter.ToUInt32(b, 0);
            Array.Clear(b, 0, 4);
            return new Guid(b);
        }

        /// <summary>
        /// Rounds to the nearest short, clamped to its range; NaN gives 0.
        /// </summary>
        public static short ToInt16(double d)
        {
            if (double.IsNaN(d))
                return 0;
            if (d >= short.MaxValue)
                return short.MaxValue;
            if (d <= short.MinValue)
                return short.MinValue;
            return (short)Math.Round(d);
        }

        /// <summary>
        /// A duration as [d.]hh:mm:ss[.fff].
        /// </summary>
        public static string TimeSpanToString(TimeSpan ts)
        {
            return ts.ToString(ts.Days != 0 ? @"d\.hh\:mm\:ss" : @"hh\:mm\:ss") + (ts.Milliseconds != 0 ? "." + ts.Milliseconds.ToString("000") : "");
        }

        /// <summary>
        /// A duration in the short form of ReportInterval, the two largest units (e.g. "2h 5m").
        /// </summary>
        public static string GetInflectedStringShort(this TimeSpan ts)
        {
            return QUADETOR.Structures.ReportInterval.GetInflectedStringShort(ts);
        }

        public static bool CompareByteArrays(byte[] a, byte[] b)
        {
            if (a == null || b == null)
                return a == b;
            if (a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
                if (a[i] != b[i])
                    return false;
            return true;
        }

        /// <summary>
        /// Text packed in a ulong, first character in the highest byte; zero bytes are left out.
        /// </summary>
        public static string ULongToStr(ulong v)
        {
            StringBuilder sb = new StringBuilder(8);
            for (int i = 7; i >= 0; i--)
            {
                byte b = (byte)(v >> (i * 8));
                if (b != 0)
                    sb.Append((char)b);
            }
            return sb.ToString();
        }

        /// <summary>
        /// A time from SQL Server (datetime2) brought to datetime's 1/300 s steps, rounded down.
        /// </summary>
        public static DateTime RoundDownMSDateTime2ToDateTime(DateTime t)
        {
            if (t <= System.Data.SqlTypes.SqlDateTime.MinValue.Value || t >= System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
                return t;
            DateTime r = new System.Data.SqlTypes.SqlDateTime(t).Value;
            return r > t ? new System.Data.SqlTypes.SqlDateTime(r.AddTicks(-1)).Value : r;
        }

        /// <summary>
        /// A time from SQL Server (datetime2) brought to datetime's 1/300 s steps, rounded up.
        /// </summary>
        public static DateTime RoundUpMSDateTime2ToDateTime(DateTime t)
        {
            if (t <= System.Data.SqlTypes.SqlDateTime.MinValue.Value || t >= System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
                return t;
            DateTime r = RoundDownMSDateTime2ToDateTime(t);
            if (r == t)
                return r;
            DateTime next = new System.Data.SqlTypes.SqlDateTime(r.AddMilliseconds(3.5)).Value;
            return next < t ? RoundUpMSDateTime2ToDateTime(next) : next;
        }

        /// <summary>
        /// The 16 bit names of a Modbus I/O quantity joined after its group name with ';'.
        /// </summary>
        public static string ModbusIOConcat(string[] bits, string group)
        {
            return (group ?? "") + ";" + string.Join(";", (bits ?? new string[0]).Select(b => b ?? ""));
        }

        /// <summary>
        /// Splits what ModbusIOConcat joined: the bit names into bits (empty = unused), the group out.
        /// </summary>
        public static void ModbusIOSplit(string s, string[] bits, out string group)
        {
            string[] p = (s ?? "").Split(';');
            group = p[0];
            for (int i = 0; bits != null && i < bits.Length; i++)
                bits[i] = i + 1 < p.Length ? p[i + 1] : "";
        }

        /// <summary>
        /// The message of an exception and of each inner one, a line each.
        /// </summary>
        public static string GetExceptionMsg(this Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                if (sb.Length > 0)
                    sb.Append("\r\n");
                sb.Append(e.Message);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The 8 bits of b, highest first.
        /// </summary>
        public static string ToBin(byte b)
        {
            return System.Convert.ToString(b, 2).PadLeft(8, '0');
        }

        /// <summary>
        /// The 32 bits of u, highest first.
        /// </summary>
        public static string ToBin(uint u)
        {
            return System.Convert.ToString(u, 2).PadLeft(32, '0');
        }

        /// <summary>
        /// The 8 bits of b, lowest first.
        /// </summary>
        public static string ToBinReverse(byte b)
        {
            return new string(ToBin(b).Reverse().ToArray());
        }

        /// <summary>
        /// Replaces every character a file name cannot hold with c.
        /// </summary>
        public static string CorrectFileName(this string name, char c = '_')
        {
            if (name == null)
                return null;
            foreach (char ch in System.IO.Path.GetInvalidFileNameChars())
                name = name.Replace(ch, c);
            return name;
        }

        /// <summary>
        /// Replaces every character a path cannot hold with c (the separators stay).
        /// </summary>
        public static string CorrectPathName(string path, char c = '_')
        {
            if (path == null)
                return null;
            foreach (char ch in System.IO.Path.GetInvalidPathChars())
                path = path.Replace(ch, c);
            return path;
        }

        /// <summary>
        /// The file name from a pattern: "%DT%" stands for the archive name, "%OB%" (or "%O") for the
        /// object path, "%RE%" (or "%R") for the record name, "%RPATH%" for both, "%SN%" (or "%N") for
        /// the device number, "%DN%" for the device type, "%DTB fmt%", "%DTE fmt%" and "%DTN fmt%" (or
        /// "%DTB:fmt%"...) for the begin, end and current time in the format fmt.
        /// </summary>
        public static string ConvertFilename(string fileName, string objectPath, string measName, string deviceNo, string deviceType, string arch, DateTime tB, DateTime tE)
        {
            if (fileName == null)
                return null;
            fileName = System.Text.RegularExpressions.Regex.Replace(fileName, "%DT([BEN])[ :]([^%]*)%",
                m => CorrectFileName((m.Groups[1].Value == "B" ? tB : m.Groups[1].Value == "E" ? tE : DateTime.Now).ToString(m.Groups[2].Value)));
            return fileName.Replace("%DT%", CorrectFileName(arch ?? "")).Replace("%RPATH%", CorrectFileName(objectPath + "/ " + measName))
                .Replace("%OB%", CorrectFileName(objectPath)).Replace("%RE%", CorrectFileName(measName)).Replace("%SN%", CorrectFileName(deviceNo))
                .Replace("%DN%", CorrectFileName(deviceType)).Replace("%O", CorrectFileName(objectPath)).Replace("%R", CorrectFileName(measName))
                .Replace("%N", CorrectFileName(deviceNo));
        }

        /// <summary>
        /// The number at the end of the text (-1 when none) and the text before it.
        /// </summary>
        public static int GetNumAtEnd(string s, out string sBase)
        {
            int index;
            string num = FindLastNum(s ?? "", out index);
            if (num.Length == 0)
            {
                sBase = s;
                return -1;
            }
            sBase = s.Substring(0, index);
            return int.Parse(num, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The number in brackets at the end of name, as in "Name (2)"; -1 when there is none. With
        /// remove the bracket is cut off name.
        /// </summary>
        public static int GetNumberFromBracketAtEnd(ref string name, bool remove)
        {
            if (string.IsNullOrEmpty(name))
                return -1;
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(name, @"\s*\((\d+)\)$");
            if (!m.Success)
                return -1;
            if (remove)
                name = name.Substring(0, m.Index);
            return int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
        }

        public static bool TryParseEnum<T>(string s, out T value) where T : struct
        {
            return Enum.TryParse(s, true, out value);
        }

        /// <summary>
        /// A time as a file-name part: "_yyyyMMdd_HHmmss".
        /// </summary>
        public static string TimeToFileTime(DateTime t)
        {
            return t.ToString("_yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Widens min and max to take in v; values the device did not measure are left out.
        /// </summary>
        public static void GetMinMax(float v, ref float min, ref float max)
        {
            if (IsNaNInfinityOrMaxMin(v))
                return;
            if (v < min) min = v;
            if (v > max) max = v;
        }
    }
}
