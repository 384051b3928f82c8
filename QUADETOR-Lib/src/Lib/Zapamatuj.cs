using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace QUADETOR.Lib
{
    /// <summary>
    /// Remembered user settings (registry values under HKCU\SOFTWARE\ENVIS-2.5, RegENVIS's key) and small conversions
    /// the libraries share.
    /// </summary>
    public static class Zapamatuj
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Zapamatuj));

        public static string RegKey => RegENVIS.EnvisRegKey;

        /// <summary>
        /// Items of the last list given to Zpracuj.
        /// </summary>
        public static string[] Output;

        public static void LogException(Exception e)
        {
            log.Error(e);
        }

        #region registry
        /// <summary>
        /// True when the user's settings switch on the extra (bonus) skins ("Tobiska" = "1").
        /// </summary>
        public static bool isTobiska()
        {
            return ReadReg("Tobiska", "0") == "1";
        }

        public static string ReadReg(string name, string defValue)
        {
            try
            {
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey(RegKey))
                    return k?.GetValue(name) as string ?? defValue;
            }
            catch (Exception e)
            {
                LogException(e);
                return defValue;
            }
        }

        /// <summary>
        /// Stores the value and the time it was written (read back by GetLastWriteTimeReg).
        /// </summary>
        public static void WriteReg(string name, string value)
        {
            try
            {
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(RegKey))
                {
                    k.SetValue(name, value ?? "");
                    k.SetValue(name + "_WriteTime", DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture));
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        public static DateTime GetLastWriteTimeReg(string name)
        {
            long t;
            if (long.TryParse(ReadReg(name + "_WriteTime", ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out t))
                return new DateTime(t);
            return DateTime.MinValue;
        }
        #endregion

        #region lists
        /// <summary>
        /// Puts the item first in a ';'-separated list, drops its older copy and keeps at most max items.
        /// </summary>
        public static string Pridej(string list, string item, int max)
        {
            List<string> l = (list ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            l.Remove(item);
            l.Insert(0, item);
            if (l.Count > max) l.RemoveRange(max, l.Count - max);
            return string.Join(";", l);
        }

        /// <summary>
        /// Splits a list made by Pridej into Output.
        /// </summary>
        public static void Zpracuj(string list)
        {
            Output = (list ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }
        #endregion

        #region conversions
        /// <summary>
        /// Two BCD digits to their value: 0x42 gives 42.
        /// </summary>
        public static byte BCDtoByte(byte b)
        {
            return (byte)((b >> 4) * 10 + (b & 0x0F));
        }

        /// <summary>
        /// Reads a number written with either ',' or '.' as decimal mark; NaN when it is none.
        /// </summary>
        public static float ToFloat(this string s)
        {
            float f;
            if (s != null && float.TryParse(s.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                return f;
            return float.NaN;
        }

        /// <summary>
        /// Reads a whole number; 0 when it is none.
        /// </summary>
        public static int ToInt(this string s)
        {
            int i;
            if (s != null && int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                return i;
            return 0;
        }

        /// <summary>
        /// The value in hexadecimal with at least digits digits: DecToHex(255, 4) gives "00FF".
        /// </summary>
        public static string DecToHex(long value, int digits)
        {
            return value.ToString("X" + digits);
        }

        /// <summary>
        /// A file name in dir (made if missing) from prefix and extension that no file has yet:
        /// prefix.ext, else prefix_1.ext, prefix_2.ext and so on.
        /// </summary>
        public static string GetUniqueFileName(string dir, string prefix, string ext)
        {
            System.IO.Directory.CreateDirectory(dir);
            string path = System.IO.Path.Combine(dir, prefix + "." + ext);
            for (int i = 1; System.IO.File.Exists(path); i++)
                path = System.IO.Path.Combine(dir, prefix + "_" + i + "." + ext);
            return path;
        }

        /// <summary>
        /// Calibration points of a flex probe (the calibration form's F4Flex): type is the probe type's index + 1 with its
        /// variant in bits 8 and up, sd1 its range [A], b the turns, probes the current inputs, the last argument the second
        /// calibrator. The project holds no table of the probes' calibration points, so there are none for any type: the
        /// probe count is set and false returned.
        /// </summary>
        public static bool GetProbeCalibrationPoints(uint type, uint sd1, uint b, uint probes, QUADETOR.Structures.Calibrators.FlexCalibrationPoints points, bool secondCalibrator)
        {
            points.Icnt = probes;
            return false;
        }

        /// <summary>
        /// A time as text in the given format (the culture's general one when empty); an unset time
        /// (DateTime.MinValue) as nullText.
        /// </summary>
        public static string DateTimeToString(DateTime t, string nullText, string format)
        {
            if (t == DateTime.MinValue)
                return nullText;
            return string.IsNullOrEmpty(format) ? t.ToString() : t.ToString(format);
        }

        /// <summary>
        /// A value with digits significant digits, scaled by the prefix (k, M...) that suits it;
        /// prefix gets that prefix, followed by unit when one is given.
        /// </summary>
        public static string FloatToString(float value, int digits, ref string prefix, string unit = null)
        {
            if (QUADETORConvert.IsNaNorInfinity(value))
            {
                prefix = unit ?? "";
                return "---";
            }
            double mul = 1;
            prefix = QUADETORConvert.GetPrefixUnit(unit ?? "", value, ref mul);
            return QUADETORConvert.DoubleToString(value * mul, digits);
        }

        public static string[] Split(string s, string separator)
        {
            return (s ?? "").Split(new string[] { separator }, StringSplitOptions.None);
        }

        /// <summary>
        /// A time span written as [d.]hh:mm:ss, or as a number of seconds.
        /// </summary>
        public static TimeSpan GetTimeSpan(string s)
        {
            TimeSpan ts;
            if (s != null && s.IndexOf(':') >= 0 && TimeSpan.TryParse(s.Trim(), CultureInfo.InvariantCulture, out ts))
                return ts;
            double sec;
            if (s != null && double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out sec))
                return TimeSpan.FromSeconds(sec);
            return TimeSpan.Zero;
        }

        /// <summary>
        /// An IPv4 address held in a uint, first byte highest, as dotted text.
        /// </summary>
        public static string IPToStr(uint ip)
        {
            return QUADETORConvert.IPAdressToString(ip);
        }

        /// <summary>
        /// Dotted IPv4 text as a uint, first byte highest; 0 when it is no address.
        /// </summary>
        public static uint IPFromStr(string s)
        {
            System.Net.IPAddress a;
            if (s == null || !System.Net.IPAddress.TryParse(s.Trim(), out a) || a.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                return 0;
            byte[] b = a.GetAddressBytes();
            return ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
        }

        /// <summary>
        /// The text up to the first zero byte.
        /// </summary>
        public static string ByteArrayToString(ByteArray ba)
        {
            return QUADETORConvert.BytesToString(ba.bytes);
        }

        /// <summary>
        /// Writes the text into the buffer (zero-filled, cut to its length).
        /// </summary>
        public static void StringToBytes(ref byte[] buffer, string s)
        {
            QUADETORConvert.StringToBytes(s, buffer);
        }

        /// <summary>
        /// An ASCII command (SCPI) sent as it is through a channel's write.
        /// </summary>
        public static MessageQuadetorLong StringToQuadetorLong(string cmd)
        {
            return new MessageQuadetorLong(Encoding.ASCII.GetBytes(cmd ?? ""));
        }

        /// <summary>
        /// With hex the text is read as hexadecimal bytes ("01 A2 FF", spaces optional); null when
        /// it is not. Without, as StringToQuadetorLong(cmd).
        /// </summary>
        public static MessageQuadetorLong StringToQuadetorLong(string cmd, bool hex)
        {
            if (!hex)
                return StringToQuadetorLong(cmd);
            string s = (cmd ?? "").Replace(" ", "");
            if (s.Length % 2 != 0)
                return null;
            byte[] b = new byte[s.Length / 2];
            for (int i = 0; i < b.Length; i++)
                if (!byte.TryParse(s.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b[i]))
                    return null;
            return new MessageQuadetorLong(b);
        }

        public static string Base64Encode(byte[] data)
        {
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// An int[] config value as the array (or single value) type T asks for.
        /// </summary>
        public static T ConvertArray<T>(object o)
        {
            int[] a = (int[])o;
            Type t = typeof(T);
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                Array r = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++)
                    r.SetValue(Convert.ChangeType(a[i], et), i);
                return (T)(object)r;
            }
            return (T)Convert.ChangeType(a.Length > 0 ? a[0] : 0, t);
        }

        /// <summary>
        /// Name of an STM32 microcontroller from its DBGMCU device id.
        /// </summary>
        public static string Get_STM_DEV_ID(int devId)
        {
            switch (devId)
            {
                case 0x413: return "STM32F405/407/415/417";
                case 0x419: return "STM32F42x/43x";
                case 0x421: return "STM32F446";
                case 0x431: return "STM32F411";
                case 0x449: return "STM32F74x/75x";
                case 0x451: return "STM32F76x/77x";
                case 0x450: return "STM32H74x/75x";
                case 0x480: return "STM32H7A3/7B3";
                case 0x483: return "STM32H72x/73x";
                default: return "0x" + devId.ToString("X3");
            }
        }

        public static string Get_STM_REV_ID(int devId, int revId)
        {
            return "0x" + revId.ToString("X4");
        }
        #endregion
    }
}
