/*
 * Chooses the import panel's language from localized time words found in the CSV rows, and parses
 * or checks cell strings as times and typed values. AutoDetectLanguage switches the thread's UI
 * culture to read each language's resource strings, then restores the saved culture in a finally
 * block. GetTime and SetTime read a cell either as seconds after a fixed UTC epoch or with an
 * exact format string. SetTime also merges only the parsed parts into an existing time.
 * TranslateDT and UntranslateDT map fixed English keys to the dt* field values and back, and
 * TestEditor checks whether a string suits an editor's format.
 */
using System;
using System.Text;
using System.Linq;
using System.Threading;
using System.Globalization;
using DevExpress.XtraEditors;
using ENVIS.Model;
using static QUADETOR.GUILib.SetupForm;
using ENVIS.Facade;
using QUADETOR.Types;

namespace ENVIS.App {
    public partial class ImportCsvPanel : DevExpress.XtraEditors.XtraUserControl {
        /// <summary>
        /// Data with fewer than 8 rows is skipped, and every pass starts at row 7. The first pass
        /// scans column 0 of all rows for each non-English language. The second scans every editor
        /// column of rows 7 to 19. The third tries English using EN. The first hit selects that
        /// language and returns.
        /// </summary>
        private void AutoDetectLanguage() {
            if (Data == null || Data.Count < 8) return;
            // The loops below change the UI culture so resource lookups return each language's
            // text, and the finally block puts this saved culture back.
            CultureInfo save = Thread.CurrentThread.CurrentUICulture;
            try {
                ContainsCmp cmp = new ContainsCmp();
                string val;
                int irow, ncol = Data.Count;
                int icol, nedit = Editors.Length;
                LanguageStr cur = null;
                foreach (LanguageStr s in cbLanguage.Properties.Items.OfType<LanguageStr>())
                    if (s != null) {
                        if (s.cultureInfo.Name == save.Name) cur = s;
                        if (s.cultureInfo.Name != "en-US") {
                            Thread.CurrentThread.CurrentUICulture = s.cultureInfo;
                            // Words that also appear in EN are dropped, because a word shared with
                            // English cannot tell the languages apart. If both words are dropped,
                            // the language is skipped.
                            string[] names = (from n in new string[] { Resources.GlobalTR.Time.ToLower(), Resources.GlobalTR.RecordTime.ToLower() } where !EN.Contains(n) select n).ToArray();
                            if (names.Length != 0) {
                                for (irow = 7; irow < ncol; irow++) {
                                    val = Data[irow].Columns[0];
                                    if (val != null && names.Contains(val.ToLower(), cmp)) {
                                        cbLanguage.SelectedItem = s;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                // The later passes scan only rows 7 to 19, while the first pass read every row.
                if (ncol > 20) ncol = 20;
                foreach (LanguageStr s in cbLanguage.Properties.Items.OfType<LanguageStr>())
                    if (s != null && s.cultureInfo.Name != "en-US") {
                        Thread.CurrentThread.CurrentUICulture = s.cultureInfo;
                        string[] names = (from n in new string[] { Resources.GlobalTR.Time.ToLower(), Resources.GlobalTR.RecordTime.ToLower() } where !EN.Contains(n) select n).ToArray();
                        for (icol = 0; icol < nedit; icol++)
                            for (irow = 7; irow < ncol; irow++)
                                if (icol < Data[irow].Columns.Length) {
                                    val = Data[irow].Columns[icol];
                                    if (val != null && names.Contains(val.ToLower(), cmp)) {
                                        cbLanguage.SelectedItem = s;
                                        return;
                                    }
                                }
                    }
                foreach (LanguageStr s in cbLanguage.Properties.Items.OfType<LanguageStr>())
                    if (s != null && s.cultureInfo.Name == "en-US")
                        for (icol = 0; icol < nedit; icol++)
                            for (irow = 7; irow < ncol; irow++)
                                if (icol < Data[irow].Columns.Length) {
                                    val = Data[irow].Columns[icol];
                                    if (val != null && EN.Contains(val.ToLower(), cmp)) {
                                        cbLanguage.SelectedItem = s;
                                        return;
                                    }
                                }
                // With no match, this reselects the item whose culture was active on entry. If no
                // item had that culture, the selection is left as it was.
                if (cur != null) cbLanguage.SelectedItem = cur;
            } finally {
                Thread.CurrentThread.CurrentUICulture = save;
            }
        }
        /// <summary>
        /// The data source, file and optional texts are stored before ReadData runs. Empty object
        /// or record names leave the current text boxes untouched.
        /// </summary>
        public void Init(string file, IDataSource DS, string objekt, string record) {
            this.DS = DS;
            this.file = file;
            if (!string.IsNullOrEmpty(objekt)) teObject.Text = objekt;
            if (!string.IsNullOrEmpty(record)) teRecord.Text = record;
            ReadData();
        }
        private bool GetTime(string value, string format, out DateTime time) {
            double d;
            // The value is a seconds count after midnight of the code's fixed UTC epoch, converted
            // to local time. For example, "90" gives 00:01:30 UTC that day, shown in local time.
            // On a parse failure, time holds the UTC epoch and false is returned.
            if (format == dtSeconds) {
                time = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                if (!double.TryParse(value, NumberStyles.Float, culNum, out d)) return false;
                time = time.AddSeconds(d).ToLocalTime();
                return true;
            }
            return DateTime.TryParseExact(value, format, dtFromat, DateTimeStyles.None, out time);
        }
        /// <summary>
        /// Unlike GetTime, a failed parse leaves the caller's time unchanged.
        /// </summary>
        private bool SetTime(string value, string format, ref DateTime time) {
            double d;
            if (format == dtSeconds) {
                if (!double.TryParse(value, NumberStyles.Float, culNum, out d)) return false;
                time = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(d).ToLocalTime();
                return true;
            }
            DateTime t;
            if (!DateTime.TryParseExact(value, format, dtFromat, DateTimeStyles.None, out t)) return false;
            // Each component is taken from the parsed value only if the format holds its letter,
            // and otherwise it is kept from the existing time. For example, with format "HH:mm"
            // and value "14:30", the hour becomes 14 and the minute 30. Year, month, day, second
            // and millisecond stay as they were, and the result is always Local.
            time = new DateTime(format.IndexOf('y') >= 0 ? t.Year : time.Year, format.IndexOf('M') >= 0 ? t.Month : time.Month, format.IndexOf('d') >= 0 ? t.Day : time.Day, format.IndexOfAny(new char[] { 'h', 'H' }) >= 0 ? t.Hour : time.Hour, format.IndexOf('m') >= 0 ? t.Minute : time.Minute, format.IndexOf('s') >= 0 ? t.Second : time.Second, format.IndexOf('f') >= 0 ? t.Millisecond : time.Millisecond, DateTimeKind.Local);
            return true;
        }
        /// <summary>
        /// Unknown values pass through unchanged, so a custom date format string survives.
        /// UntranslateDT undoes this mapping.
        /// </summary>
        private string TranslateDT(string value) {
            switch (value) {
                case "Value": return dtValue;
                case "Counter": return dtCounter;
                case "Seconds": return dtSeconds;
                case "None": return dtNone;
                case "Binary": return dtBinary;
                default: return value;
            }
        }
        private string UntranslateDT(string value) {
            if (value == dtValue) return "Value";
            if (value == dtCounter) return "Counter";
            if (value == dtSeconds) return "Seconds";
            if (value == dtNone) return "None";
            if (value == dtBinary) return "Binary";
            return value;
        }
        /// <summary>
        /// Comparison delegate that orders encodings by display name, using culture-sensitive
        /// string comparison.
        /// </summary>
        private int SortByName(EncodingInfo a, EncodingInfo b) {
            return a.DisplayName.CompareTo(b.DisplayName);
        }
        public bool TestEditor(Editor editor, string t) {
            DateTime time;
            uint u32;

            switch (editor.format) {
                case "U8": return SetU8Value.Test(t, culNum, SetValue.GetMul(editor.Prefix));
                case "S8": return SetS8Value.Test(t, culNum, SetValue.GetMul(editor.Prefix));
                case "U16": return SetU16Value.Test(t, culNum, SetValue.GetMul(editor.Prefix));
                case "S16": return SetS16Value.Test(t, culNum, SetValue.GetMul(editor.Prefix));
                // A U32 editor whose unit is "IP" is checked as an address, not as a scaled
                // number.
                case "U32": return editor.Unit == "IP" ? UniArchiveBase.TryParseIP(t, out u32) : SetU32Value.Test(t, culNum, SetValue.GetMul(editor.Prefix));
                case "S32": return SetS32Value.Test(t, culNum, SetValue.GetMul(editor.Prefix));
                case "U32C": return SetU32Value.Test(t, culNum, SetValue.GetMul(editor.Prefix));
                case "U64": return SetU64Value.Test(t, culNum, SetValue.GetMul(editor.Prefix));
                case "floatC": return SetDoubleValue.Test(t, culNum);
                default:
                    if (editor.format == dtValue) {
                        if (editor.Group == grStatus && (editor.SubGroup == sgStatus || editor.SubGroup == sgMeasurement)) {
                            switch (editor.Name) {
                                // In the status group, Flags and Flow accept a string that parses
                                // to a nonzero result, or the literal "OK".
                                case "Flags": return UniArchiveBase.SetFlags(t) != 0 || t == "OK";
                                case "Flow": return UniArchiveBase.SetFlow(t) != 0 || t == "OK";
                                default: return SetDoubleValue.Test(t, culNum);
                            }
                        }
                        // A "(COS)" unit is accepted only when the conversion yields a finite
                        // number.
                        if (editor.Unit == "(COS)") return !QUADETORConvert.IsNaNorInfinity(QUADETORConvert.StrToCosFi(t));
                        return SetDoubleValue.Test(t, culNum);
                    }
                    if (editor.format == dtCounter || editor.format == dtSeconds) return SetDoubleValue.Test(t, culNum);
                    // Columns marked dtNone never accept a value.
                    if (editor.format == dtNone) return false;
                    if (editor.format == dtBinary) return SetBoolValue.Test(t);
                    // Any other format is treated as a DateTime pattern. A format string that
                    // makes parsing throw yields false instead of an exception.
                    try {
                        return DateTime.TryParseExact(t, editor.format, dtFromat, DateTimeStyles.None, out time);
                    } catch {
                        return false;
                    }
            }
        }
    }
}
