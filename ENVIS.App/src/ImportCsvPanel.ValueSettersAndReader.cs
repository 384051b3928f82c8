/*
 * Parses the text cells of a CSV import into typed fields of UniArchiveBase objects. One setter is
 * built per mapped column, and each reads the cell at its index in a row. SetDelegate must run
 * before Set, because Set calls the field delegate that SetDelegate stores. The static Test
 * methods check whether a sample string would parse for a given setter type. CSVReader turns a
 * stream into rows of strings, and ColumnsInfo holds per-column counters.
 */
namespace ENVIS.App {
    using DevExpress.XtraEditors;
    using ENVIS.Model;
    using QUADETOR.Types;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;

    public partial class ImportCsvPanel : XtraUserControl {
        private partial class SetS32Value : SetValue {
            /// <summary>
            /// Parses the cell with the configured culture, scales it by mul, and clamps it to the
            /// int range; the final cast truncates toward zero. For example "12.7" with mul 10
            /// stores 127, and "-3.9" with mul 1 stores -3. A missing column or an unparseable cell
            /// leaves the field unchanged.
            /// </summary>
            public override void Set(UniArchiveBase obj, List<string> values) {
                if (values.Count > this.index && (double.TryParse(values[this.index], NumberStyles.Float, this.culture, out var result))) {
                    result *= this.mul;
                    if (result <= int.MinValue) {
                        this.SET(obj, int.MinValue);
                        return;
                    }
                    if (result >= int.MaxValue) {
                        this.SET(obj, int.MaxValue);
                        return;
                    }
                    this.SET(obj, (int)result);
                }
            }

            public override void SetDelegate(FieldQuant f) => this.SET = FieldAcces.GetFieldSetDelegate<int>(f.field);

            /// <summary>
            /// Unlike Set, this rejects out-of-range values instead of clamping them. The upper
            /// bound is int.MaxValue + 1, exclusive, so 2147483647.5 passes and 2147483648 fails.
            /// </summary>
            public static bool Test(string str, CultureInfo culture, double mul) {
                if (!double.TryParse(str, NumberStyles.Float, culture, out var result))
                    return false;
                result *= mul;
                return result >= int.MinValue && result < 2147483648.0;
            }
        }

        private class SetU64Value : SetValue {
            private double mul;
            private FieldAcces.FieldSetDelegate<ulong> SET;
            private CultureInfo culture;

            public SetU64Value(CultureInfo culture, double mul, int index) {
                this.culture = culture;
                this.mul = mul;
                this.index = index;
            }

            /// <summary>
            /// With mul equal to 1 the cell is parsed directly as an integer, which keeps all 64
            /// bits that a double could not hold. Otherwise decimal arithmetic scales it: "2.5"
            /// with mul 2 stores 5, negative results store 0, and results at or above
            /// ulong.MaxValue store the maximum. Fractions are truncated by the cast.
            /// </summary>
            public override void Set(UniArchiveBase obj, List<string> values) {
                if (values.Count > this.index)
                    if (this.mul == 1.0) {
                        if (ulong.TryParse(values[this.index], NumberStyles.Integer, this.culture, out var result))
                            this.SET(obj, result);
                    }
                    else if (decimal.TryParse(values[this.index], NumberStyles.Float, this.culture, out var result2)) {
                        result2 *= (decimal)this.mul;
                        if (result2 <= decimal.Zero) {
                            this.SET(obj, 0uL);
                            return;
                        }
                        if (result2 >= ulong.MaxValue) {
                            this.SET(obj, ulong.MaxValue);
                            return;
                        }
                        this.SET(obj, (ulong)result2);
                    }
            }

            public override void SetDelegate(FieldQuant f) => this.SET = FieldAcces.GetFieldSetDelegate<ulong>(f.field);

            /// <summary>
            /// A mul of 1 uses integer parsing, so "1.0" or "-1" fail. Scaled values below zero, or
            /// at or above ulong.MaxValue, are rejected instead of clamped.
            /// </summary>
            public static bool Test(string str, CultureInfo culture, double mul) {
                if (mul == 1.0)
                    return ulong.TryParse(str, NumberStyles.Integer, culture, out var result);
                if (decimal.TryParse(str, NumberStyles.Float, culture, out var result2)) {
                    result2 *= (decimal)mul;
                    if (result2 < decimal.Zero)
                        return false;
                    if (result2 >= ulong.MaxValue)
                        return false;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Maps one column to a single bit of a uint field, so several columns can share one field
        /// by using different bit numbers.
        /// </summary>
        private class SetBoolValue : SetValue {
            private FieldAcces.FieldSetDelegate<uint> SET;
            private FieldAcces.FieldGetDelegate<uint> GET;
            internal int bit;

            public SetBoolValue(int index, int bit) {
                this.index = index;
                this.bit = bit;
            }

            /// <summary>
            /// "1" and "0" are checked first, and any other text goes through bool.TryParse, so a
            /// failed parse counts as false. Only true changes the field: with bit 3, a field of 1
            /// becomes 9. False never clears a bit, so the bit keeps whatever value the field
            /// already had.
            /// </summary>
            public override void Set(UniArchiveBase obj, List<string> values) {
                if (values.Count > this.index) {
                    string str = values[this.index];
                    bool val;
                    if (str == "1")
                        val = true;
                    else if (str == "0")
                        val = false;
                    else
                        bool.TryParse(str, out val);
                    if (val)
                        this.SET(obj, this.GET(obj) | (1U << this.bit));
                }
            }

            public override void SetDelegate(FieldQuant f) {
                this.SET = FieldAcces.GetFieldSetDelegate<uint>(f.field);
                this.GET = FieldAcces.GetFieldGetDelegate<uint>(f.field);
            }

            /// <summary>
            /// Accepts exactly the inputs that Set recognises without falling back to false.
            /// </summary>
            public static bool Test(string str) => str == "1" || str == "0" ? true : bool.TryParse(str, out bool _);
        }

        private class SetDateTimeValue : SetValue {
            private FieldAcces.FieldSetDelegate<DateTime> SET;
            private FieldAcces.FieldGetDelegate<DateTime> GET;
            private CultureInfo culture;
            private DateTimeFormatInfo dtFormat;
            private string format;

            public SetDateTimeValue(string format, int index, CultureInfo culture, DateTimeFormatInfo dtFormat) {
                this.format = format;
                this.index = index;
                this.dtFormat = dtFormat;
                this.culture = culture;
            }

            /// <summary>
            /// The "Seconds" format reads a number of seconds after 2000-01-01 00:00 UTC, so 86400
            /// gives 2000-01-02 UTC. Any other format is parsed exactly, and parts the format lacks
            /// are filled from the field's current value, which Prepare seeds with obj.Time.
            /// </summary>
            public override void Set(UniArchiveBase obj, List<string> values) {
                if (this.index >= values.Count)
                    return;
                if (this.format == "Seconds") {
                    if (!double.TryParse(values[this.index], NumberStyles.Float, culture, out double sec))
                        return;
                    DateTime res2 = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(sec);
                    this.SET(obj, res2);
                    return;
                }
                if (!DateTime.TryParseExact(values[this.index], this.format, dtFormat, DateTimeStyles.None, out DateTime res))
                    return;
                // The reference value is compared in local time because the parsed parts are local
                // wall-clock values.
                DateTime now = GET(obj).ToLocalTime();
                DateTime bestSolution = new DateTime(
                    (this.format.IndexOf('y') < 0 ? now.Year : res.Year),
                    (this.format.IndexOf('M') < 0 ? now.Month : res.Month),
                    (this.format.IndexOf('d') < 0 ? now.Day : res.Day),
                    (this.format.IndexOfAny(new char[] { 'h', 'H' }) < 0 ? now.Hour : res.Hour),
                    (this.format.IndexOf('m') < 0 ? now.Minute : res.Minute),
                    (this.format.IndexOf('s') < 0 ? now.Second : res.Second),
                    (this.format.IndexOf('f') < 0 ? now.Millisecond : res.Millisecond),
                    DateTimeKind.Local);
                // This keeps the result from passing the reference. With reference 10:00 and
                // format "HH:mm", the value "23:30" would fall later today, so it becomes
                // yesterday at 23:30.
                if (bestSolution > now)
                    bestSolution = bestSolution.AddDays(-1.0);

                this.SET(obj, bestSolution.ToUniversalTime());
            }

            public override void SetDelegate(FieldQuant f) {
                this.SET = FieldAcces.GetFieldSetDelegate<DateTime>(f.field);
                this.GET = FieldAcces.GetFieldGetDelegate<DateTime>(f.field);
            }

            /// <summary>
            /// Must run before Set on each object, because otherwise the parts missing from the
            /// format would come from whatever the field already held.
            /// </summary>
            public void Prepare(UniArchiveBase obj) => this.SET(obj, obj.Time);

            /// <summary>
            /// A one-character format gets a '%' prefix so .NET treats it as a custom format
            /// instead of a standard one. ':' and '/' are escaped so they match literally instead
            /// of as the culture's separators, so "H:mm" becomes "H\:mm". Null passes through as
            /// null.
            /// </summary>
            public static string GetFormat(string format) {
                if (format == null)
                    return null;
                if (format.Length == 1)
                    format = "%" + format;
                return format.Replace(":", "\\:").Replace("/", "\\/");
            }

            /// <summary>
            /// Converts each entry in order, so the positions stay aligned with the user's list.
            /// </summary>
            public static List<string> GetFormat(List<string> userFormat) {
                List<string> res = new List<string>();
                foreach (string format in userFormat)
                    res.Add(GetFormat(format));
                return res;
            }
        }

        private class SetFuncValue : SetValue {
            private FieldAcces.FieldSetDelegate<string> SET;
            private MethodInfo mi;

            public SetFuncValue(MethodInfo mi, int index) {
                this.mi = mi;
                this.index = index;
            }

            /// <summary>
            /// Passes the raw cell unchanged; any conversion happens inside the delegate that
            /// SetDelegate builds from mi.
            /// </summary>
            public override void Set(UniArchiveBase obj, List<string> values) {
                if (values.Count <= this.index)
                    return;
                this.SET(obj, values[this.index]);
            }

            public override void SetDelegate(FieldQuant f) => this.SET = FieldAcces.GetFieldSetDelegateConvert<string>(f.field, this.mi);
        }

        /// <summary>
        /// Equality here means y contains x as a substring, so it is not symmetric. The constant
        /// hash code makes hash-based lookups compare every candidate through Equals.
        /// </summary>
        private class ContainsCmp : IEqualityComparer<string> {
            public bool Equals(string x, string y) => y.Contains(x);

            public int GetHashCode(string obj) => 0;
        }

        public class CSVReader : IDisposable {
            private StreamReader reader;
            private char separator;
            private char txtSeparator;
            private int maxStringLen;
            public bool MaxLenReached;

            public bool EndOfStream => reader.EndOfStream;

            public CSVReader(Stream stream, char separator, char txtSeparator, Encoding encoding, int maxStringLen) {
                reader = new StreamReader(stream, encoding);
                this.separator = separator;
                this.txtSeparator = txtSeparator;
                this.maxStringLen = maxStringLen;
            }

            /// <summary>
            /// Reads characters one at a time. The text qualifier starts quoting only at the start
            /// of a field, and a doubled qualifier inside quotes gives one literal qualifier. Any
            /// other character after a closing qualifier ends the quoting and is handled as normal
            /// text. With ';' and '"', the input "x""y";2 gives [x"y, 2], and "a;;b" gives [a, "",
            /// b].
            /// </summary>
            public List<string> ReadLine() {
                bool isText = false;
                bool wasTxtSeparator = false;
                StringBuilder sb = new StringBuilder();
                List<string> res = new List<string>();

                while (!reader.EndOfStream) {
                    char ch = (char)reader.Read();

                    if (isText) {
                        if (ch == this.txtSeparator) {
                            if (wasTxtSeparator) {
                                wasTxtSeparator = false;
                                sb.Append(txtSeparator);
                                // The limit applies to one field at a time, since the builder is
                                // replaced after each separator. Reaching it stops the row early
                                // and sets MaxLenReached, which the reader never resets.
                                if (sb.Length >= maxStringLen) {
                                    MaxLenReached = true;
                                    break;
                                }
                                continue;
                            }
                            else {
                                wasTxtSeparator = true;
                                continue;
                            }
                        }
                        else if (wasTxtSeparator) {
                            isText = false;
                            wasTxtSeparator = false;
                        }
                        else {
                            sb.Append(ch);
                            if (sb.Length >= maxStringLen) {
                                MaxLenReached = true;
                                break;
                            }
                            continue;
                        }
                    }

                    if (ch == this.separator) {
                        res.Add(sb.ToString() ?? "");
                        sb = new StringBuilder();
                        continue;
                    }

                    // Outside quotes, a newline ends the row. Inside quotes it was appended above,
                    // so quoted fields can span lines.
                    if (ch == '\n')
                        break;

                    // A qualifier that appears mid-field is kept as an ordinary character.
                    if (ch == this.txtSeparator && sb.Length == 0) {
                        isText = true;
                        continue;
                    }

                    if (ch == '\r')
                        continue;

                    sb.Append(ch);
                    if (sb.Length >= maxStringLen) {
                        MaxLenReached = true;
                        break;
                    }
                }
                // A trailing empty field is not added, so "a;b;" gives [a, b]. A blank line gives
                // an empty list.
                if (sb.Length != 0)
                    res.Add(sb.ToString());

                return res;
            }

            public long Seek(long offset, SeekOrigin origin) => reader.BaseStream.Seek(offset, origin);

            /// <summary>
            /// Reports bytes consumed by the underlying stream, which StreamReader reads ahead in
            /// blocks, so it can be past the row just returned.
            /// </summary>
            public long Position => reader.BaseStream.Position;

            public long Length => reader.BaseStream.Length;

            public void Dispose() => reader.Dispose();
        }

        public class ColumnsInfo {
            public int Total;
            public int NotSet;
            public int Err;
            public bool isTimeColumn;
            public bool isTimeColumnOK;
            /// <summary>
            /// Resets every counter and flag so the same instance can be reused for another pass.
            /// </summary>
            public void Clear() {
                this.Total = 0;
                this.NotSet = 0;
                this.Err = 0;
                this.isTimeColumn = false;
                this.isTimeColumnOK = false;
            }
        }
    }
}
