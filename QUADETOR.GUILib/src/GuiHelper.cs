/*
 * Static helpers for a WinForms and DevExpress desktop UI. They cover read-only and enabled
 * switching over control trees, clamped writes to numeric editors, save dialogs and image export,
 * a small bold and colour markup for RichTextBox, keyboard-mnemonic assignment for bar menus,
 * device image lookup, dock panel placement, SVG rendering sized to a box, and chaining minimize
 * and restore across modal owner windows. SetText uses FindNextTag and RemoveText, which edit the
 * box text in place, so indexes shift as tags are stripped. AutoUnderLine strips old mnemonics
 * with RemoveUderLine before UnderLineText picks new ones. The methods keep no state between calls
 * beyond the shared logger, the reflected fields and the three AdvPanel instances.
 */
using DevExpress.Utils.Design;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraScheduler;
using DevExpress.XtraTreeList;
using DevExpress.XtraVerticalGrid;
using ENVIS.Model;
using QUADETOR.GUILib.Resources;
using QUADETOR.Lib;
using QUADETOR.SMO;
using QUADETOR.Types;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace QUADETOR.GUILib
{
    public static class GuiHelper
    {
        /// <summary>
        /// Shared by every helper here; most failures are logged at Debug level and then swallowed,
        /// so callers rarely see exceptions.
        /// </summary>
        public static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(GuiHelper));

        /// <summary>
        /// The Win32 message that turns a window's repainting off (wParam false) or on (wParam
        /// true); used by SuspendDrawing and ResumeDrawing.
        /// </summary>
        private const int WM_SETREDRAW = 11;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

        /// <summary>
        /// Walks a control tree and makes each editable control read-only. Each control type gets
        /// its own switch: AutoCheck for check boxes and radio buttons, ReadOnly for text editors,
        /// and Enabled for controls with no read-only mode, which therefore also grey out. depth
        /// bounds the recursion: with depth 1 only the given collection is handled, and any
        /// container in it recurses with 0, which just logs and returns.
        /// </summary>
        public static void setControlsReadOnly(Control.ControlCollection controls, bool readOnly, int depth)
        {
            if (depth <= 0)
            {
                log.Debug("Controls are too deep!");
                return;
            }

            foreach (Control ctrl in controls)
            {
                // Labels and pictures take no input, so they are skipped silently and their
                // children are never visited.
                if (ctrl is Label || ctrl is PictureBox || ctrl is LabelControl)
                {
                }
                else
                {
                    CheckBox checkBox = ctrl as CheckBox;
                    RadioButton radioButton = ctrl as RadioButton;
                    TextBox textBox = ctrl as TextBox;
                    ComboBox comboBox = ctrl as ComboBox;
                    DateTimePicker dateTimePicker = ctrl as DateTimePicker;
                    MaskedTextBox maskedTextBox = ctrl as MaskedTextBox;
                    NumericUpDown numericUpDown = ctrl as NumericUpDown;
                    TextEdit textEdit = ctrl as TextEdit;
                    Button button = ctrl as Button;
                    CheckedListBoxControl checkedListBoxControl = ctrl as CheckedListBoxControl;
                    CheckEdit checkEdit = ctrl as CheckEdit;
                    SimpleButton simpleButton = ctrl as SimpleButton;
                    Novar2500StepItem novar2500StepItem = ctrl as Novar2500StepItem;
                    TreeList treeList = ctrl as TreeList;
                    ListBoxControl listBoxControl = ctrl as ListBoxControl;
                    RadioGroup radioGroup = ctrl as RadioGroup;
                    C_UNI_IO uniIo = ctrl as C_UNI_IO;
                    TrackBarControl trackBarControl = ctrl as TrackBarControl;

                    // The else-if chain takes the first match only, so order matters for types
                    // that derive from each other. For example, a DevExpress editor derived from
                    // TextEdit is handled by the TextEdit branch before any later branch is tried.
                    if (checkBox != null)
                    {
                        checkBox.AutoCheck = !readOnly;
                    }
                    else if (radioButton != null)
                    {
                        radioButton.AutoCheck = !readOnly;
                    }
                    else if (textBox != null)
                    {
                        textBox.ReadOnly = readOnly;
                    }
                    else if (numericUpDown != null)
                    {
                        numericUpDown.Enabled = !readOnly;
                    }
                    else if (textEdit != null)
                    {
                        textEdit.Properties.ReadOnly = readOnly;
                    }
                    else if (maskedTextBox != null)
                    {
                        maskedTextBox.ReadOnly = readOnly;
                    }
                    else if (comboBox != null)
                    {
                        comboBox.Enabled = !readOnly;
                    }
                    else if (dateTimePicker != null)
                    {
                        dateTimePicker.Enabled = !readOnly;
                    }
                    else if (button != null)
                    {
                        button.Enabled = !readOnly;
                    }
                    else if (checkedListBoxControl != null)
                    {
                        checkedListBoxControl.Enabled = !readOnly;
                    }
                    else if (checkEdit != null)
                    {
                        checkEdit.Properties.ReadOnly = readOnly;
                    }
                    else if (novar2500StepItem != null)
                    {
                        novar2500StepItem.ReadOnly = readOnly;
                    }
                    else if (simpleButton != null)
                    {
                        simpleButton.Enabled = !readOnly;
                    }
                    else if (treeList != null)
                    {
                        treeList.OptionsBehavior.Editable = !readOnly;
                    }
                    else if (listBoxControl != null)
                    {
                        listBoxControl.Enabled = !readOnly;
                    }
                    else if (radioGroup != null)
                    {
                        radioGroup.Properties.ReadOnly = readOnly;
                    }
                    else if (uniIo != null)
                    {
                        uniIo.SetReadOnly(readOnly);
                    }
                    else if (trackBarControl != null)
                    {
                        trackBarControl.Properties.ReadOnly = readOnly;
                    }
                    else if (ctrl.Controls.Count > 0)
                    {
                        setControlsReadOnly(ctrl.Controls, readOnly, depth - 1);
                    }
                    else { log.Debug("Unsupported control: " + ctrl.GetType()); }
                }
            }
        }

        /// <summary>
        /// Sets Enabled on the direct children only; depth is checked for zero or less but never
        /// passed down, because there is no recursion.
        /// </summary>
        public static void setControlsEnabled(Control.ControlCollection controls, bool enabled, int depth)
        {
            if (depth <= 0)
            {
                log.Debug("Controls are too deep!");
                return;
            }

            foreach (Control ctrl in controls)
            {
                ctrl.Enabled = enabled;
            }
        }

        /// <summary>
        /// True only when the user answers Yes; closing the box any other way counts as No.
        /// </summary>
        public static bool continueOperationYesNo(string message, string caption)
        {
            return AdvancedMessageBox.Show(message,
            caption,
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question,
            MessageBoxDefaultButton.Button1) == DialogResult.Yes;
        }

        /// <summary>
        /// Remembers the chosen filter per regID: it restores the last FilterIndex through
        /// RegENVIS, defaulting to 1, before showing the dialog and stores it afterwards. An empty
        /// or null regID skips both steps.
        /// </summary>
        public static bool ShowFileDialog(SaveFileDialog fd, string fileName, string filter, string regID, bool appendTime = true)
        {
            bool retStatus = false;
            try
            {
                // A failed read is ignored on purpose, so the dialog still opens with the default
                // filter index.
                if (!string.IsNullOrEmpty(regID))
                    fd.FilterIndex = QUADETOR.Lib.RegENVIS.Read("FilterIndex", regID, 1);
            }
            catch { }
            try
            {
                retStatus = ShowFileDialog(fd, fileName, filter, appendTime);
                if (!string.IsNullOrEmpty(regID))
                    QUADETOR.Lib.RegENVIS.writeInt("FilterIndex", regID, fd.FilterIndex);
            }
            catch (Exception exc)
            {
                log.Debug("Error in ShowFileDialog", exc);
                retStatus = false;
            }
            return retStatus;
        }

        /// <summary>
        /// Prepares the suggested name, shows the dialog, then forces the name to carry the
        /// extension of the chosen filter. With appendTime the name becomes the cleaned fileName, a
        /// dash and a timestamp, or only the timestamp when fileName is empty. Without it, an empty
        /// fileName leaves fd.FileName as it was.
        /// </summary>
        public static bool ShowFileDialog(SaveFileDialog fd, string fileName, string filter, bool appendTime = true)
        {
            if (appendTime)
            {
                if (!string.IsNullOrEmpty(fileName))
                {
                    fileName = QUADETORConvert.CorrectFileName(fileName, '_') + "-";
                }
                fd.FileName = fileName + QUADETORConvert.TimeToFileTime(DateTime.Now);
            }
            else
            {
                if (!string.IsNullOrEmpty(fileName))
                {
                    fd.FileName = QUADETORConvert.CorrectFileName(fileName, '_');
                }
            }

            fd.Filter = filter;

            bool retStatus = false;
            try
            {
                retStatus = fd.ShowDialog() == DialogResult.OK;

                // FilterIndex is 1-based and the filter string alternates description and pattern,
                // so the pattern for index n sits at 2n-1. Example: "PNG (*.png)|*.png|Jpeg
                // (*.jpg)|*.jpg;*.jpeg" with index 2 gives "*.jpg;*.jpeg", which is cut to ".jpg"
                // from the first dot up to the first semicolon.
                string fltr = filter.Split('|')[(fd.FilterIndex * 2) - 1];
                fltr = fltr.Substring(fltr.IndexOf('.'));
                if (fltr.Contains(";"))
                    fltr = fltr.Substring(0, fltr.IndexOf(';'));
                // This runs after the dialog closes whatever the result. A malformed filter with
                // too few parts or no dot throws here, and the method then returns false even if
                // the user pressed OK.
                if (Path.GetExtension(fd.FileName) != fltr)
                    fd.FileName += fltr;
            }
            catch (Exception exc)
            {
                log.Debug("Can't get Extension from SaveFileDialog Filter", exc);
                retStatus = false;
            }

            return retStatus;
        }

        /// <summary>
        /// Parses text as an int and puts it into the control if it lies within Minimum..Maximum.
        /// Otherwise, and on any parse error, it logs and writes imp. imp must itself lie within
        /// the range, since Value rejects anything outside it and that exception is not caught.
        /// </summary>
        public static void trySetNumUpDown(NumericUpDown numUpDown, string text, decimal imp)
        {
            try
            {
                int i = int.Parse(text);
                if (i >= numUpDown.Minimum && i <= numUpDown.Maximum)
                {
                    numUpDown.Value = i;
                }
                else
                {
                    throw new InvalidOperationException("Address out of range");
                }
            }
            catch (Exception exc)
            {
                log.Debug(exc.Message);
                numUpDown.Value = imp;
            }
        }

        /// <summary>
        /// Same as above with Minimum as the fallback, which always lies within the range.
        /// </summary>
        public static void trySetNumUpDown(NumericUpDown numUpDown, string text)
        {
            trySetNumUpDown(numUpDown, text, numUpDown.Minimum);
        }

        /// <summary>
        /// The double-to-decimal cast throws OverflowException for NaN, infinities and values
        /// beyond the decimal range; this happens before the decimal overload is reached, so it
        /// propagates to the caller.
        /// </summary>
        public static void setNumValue(NumericUpDown control, double value)
        {
            decimal d = (decimal)value;
            setNumValue(control, d);
        }

        /// <summary>
        /// As with the NumericUpDown overload, the cast can throw before the exception-swallowing
        /// decimal overload runs.
        /// </summary>
        public static void setNumValue(SpinEdit control, double value)
        {
            decimal d = (decimal)value;
            setNumValue(control, d);
        }

        /// <summary>
        /// Clamps to Properties.MinValue..MaxValue and logs an Error when clamping was needed.
        /// Example: Min 0, Max 100, value 150 writes 100 and logs the rejected 150. Any exception
        /// from the editor is swallowed.
        /// </summary>
        public static void setNumValue(SpinEdit control, decimal value)
        {
            try
            {
                if (value < control.Properties.MinValue)
                {
                    control.Value = control.Properties.MinValue;
                    log.Error("Invalid value: " + value.ToString() + " for control: " + control.ToString()
                        + " Min: " + control.Properties.MinValue.ToString());
                }
                else if (value > control.Properties.MaxValue)
                {
                    control.Value = control.Properties.MaxValue;
                    log.Error("Invalid value: " + value.ToString() + " for control: " + control.ToString()
                        + " Max: " + control.Properties.MaxValue.ToString());
                }
                else
                {
                    control.Value = value;
                }
            }
            catch { }
        }

        /// <summary>
        /// Like setNumValue for SpinEdit, but it accepts any object convertible to decimal and logs
        /// nothing. When both limits are 0 the value is written unclamped. Conversion failures,
        /// such as a non-numeric string or null, are swallowed and leave the editor unchanged.
        /// </summary>
        public static void setNumValueTT(SpinEdit control, object valueO)
        {
            try
            {
                decimal value = Convert.ToDecimal(valueO);
                if (control.Properties.MinValue == 0 && control.Properties.MaxValue == 0)
                {
                    control.Value = value;
                    return;
                }
                if (value < control.Properties.MinValue)
                {
                    control.Value = control.Properties.MinValue;
                }
                else if (value > control.Properties.MaxValue)
                {
                    control.Value = control.Properties.MaxValue;
                }
                else
                {
                    control.Value = value;
                }
            }
            catch { }
        }

        public static void setNumValue(NumericUpDown control, uint value)
        {
            decimal d = (decimal)value;
            setNumValue(control, d);
        }

        /// <summary>
        /// Clamps to Minimum..Maximum so that setting Value never throws; the log text is only
        /// built when Debug logging is on.
        /// </summary>
        public static void setNumValue(NumericUpDown control, decimal value)
        {
            if (value < control.Minimum)
            {
                control.Value = control.Minimum;
                if (log.IsDebugEnabled) { log.Debug("Invalid value: " + value.ToString() + " for control: " + control.ToString() + " Min: " + control.Minimum.ToString()); }
            }
            else if (value > control.Maximum)
            {
                control.Value = control.Maximum;
                if (log.IsDebugEnabled) { log.Debug("Invalid value: " + value.ToString() + " for control: " + control.ToString() + " Max: " + control.Maximum.ToString()); }
            }
            else
            {
                control.Value = value;
            }
        }

        /// <summary>
        /// Acts as a lower bound: raises Value to limit when it is below, never above Maximum.
        /// Example: Value 3, limit 5, Maximum 10 gives 5; with limit 12 it gives 10. A Value
        /// already at or above limit is left alone.
        /// </summary>
        public static void maxValueLimited(NumericUpDown changedValue, decimal limit)
        {
            if (changedValue.Value < limit)
            {
                changedValue.Value = Math.Min(changedValue.Maximum, limit);
            }
        }

        /// <summary>
        /// Mirror of maxValueLimited, acting as an upper bound: lowers Value to limit when it is
        /// above, never below Minimum. Example: Value 8, limit 5 gives 5; with Minimum 6 it gives
        /// 6.
        /// </summary>
        public static void minValueLimited(NumericUpDown changedValue, decimal limit)
        {
            if (changedValue.Value > limit)
            {
                changedValue.Value = Math.Max(changedValue.Minimum, limit);
            }
        }

        /// <summary>
        /// Renders a small markup into the box. "&amp;B...&amp;B" makes the enclosed text bold,
        /// "&amp;Crrggbb...&amp;C" colours it with six hex digits, and "&amp;&amp;B" or
        /// "&amp;&amp;C" leave a literal "&amp;B" or "&amp;C". ReadOnly is lifted while the tags
        /// are edited out, because removing text goes through SelectedText. A failure part way
        /// leaves ReadOnly lowered and the layout suspended, since the restore lines sit inside the
        /// try.
        /// </summary>
        public static void SetText(RichTextBox richTextBox, string text)
        {
            try
            {
                bool oldReadOnly = richTextBox.ReadOnly;
                richTextBox.SuspendLayout();
                richTextBox.ReadOnly = false;
                richTextBox.Text = text;

                int start = 0;
                int end = -1;
                while (true)
                {
                    // Example: "a&Bbold&Bz" finds start 1 and end 7. The closing tag is removed
                    // first so start stays valid, giving "aboldz". The selection is then (1,
                    // 7-1-2) = "bold". end drops by the 4 removed characters, so the next search
                    // resumes inside the plain text.
                    start = FindNextTag(richTextBox, 'B', end + 1);
                    if (start < 0) break;
                    end = FindNextTag(richTextBox, 'B', start + 1);
                    // An unmatched opening tag ends the bold pass and stays in the text as typed.
                    if (end < 0) break;
                    RemoveText(richTextBox, end, 2);
                    RemoveText(richTextBox, start, 2);
                    richTextBox.Select(start, end - start - 2);
                    richTextBox.SelectionFont = new Font(richTextBox.Font, FontStyle.Bold);
                    end -= 4;
                }

                // The colour pass starts again from the beginning of the already de-bolded text.
                end = -1;
                while (true)
                {
                    start = FindNextTag(richTextBox, 'C', end + 1);
                    if (start < 0) break;
                    end = FindNextTag(richTextBox, 'C', start + 1);
                    // The opening colour tag is "&C" plus six hex digits, 8 characters in all; a
                    // tag too close to the end of the text stops the pass.
                    if (end < 0 || start + 8 >= richTextBox.Text.Length) break;
                    int HexColor;
                    string sHex = richTextBox.Text.Substring(start + 2, 6);
                    // Example: "&C123456abc&C" gives start 0 and end 11. After removing 2 then 8
                    // characters the selection is (0, 11-0-8) = "abc". If the six characters are
                    // not hex, both tags stay and the search moves on past the closing one.
                    if (int.TryParse(sHex, NumberStyles.HexNumber, null, out HexColor))
                    {
                        RemoveText(richTextBox, end, 2);
                        RemoveText(richTextBox, start, 8);
                        richTextBox.Select(start, end - start - 8);
                        richTextBox.SelectionColor = Color.FromArgb(HexColor);
                        end -= 10;
                    }
                }

                richTextBox.ReadOnly = oldReadOnly;
                richTextBox.ResumeLayout();
            }
            catch (Exception exc)
            {
                log.Error(exc);
            }
        }

        /// <summary>
        /// Returns the index of the next "&amp;"+tag at or after From, or -1. An escaped
        /// "&amp;&amp;"+tag is unescaped in place by deleting one '&amp;' and skipped, so the
        /// search continues after it. Because the text shrinks here, callers must treat indexes
        /// past From as changed.
        /// </summary>
        public static int FindNextTag(RichTextBox richTextBox, char tag, int From)
        {
            if (From >= richTextBox.Text.Length) return -1;
            int start = From - 1;
            while (true)
            {
                start = richTextBox.Text.IndexOf("&" + tag, start + 1);
                // start > 0 also catches IndexOf returning -1, which ends the loop; a tag at index
                // 0 cannot be escaped, as no character precedes it.
                if (start > 0 && richTextBox.Text[start - 1] == '&')
                {
                    RemoveText(richTextBox, start - 1, 1);
                    start++;
                }
                else
                    break;
            }
            return start;
        }

        /// <summary>
        /// Deletes through the selection rather than through Text, so the formatting already
        /// applied to the rest of the box is kept.
        /// </summary>
        public static void RemoveText(RichTextBox richTextBox, int start, int length)
        {
            richTextBox.Select(start, length);
            richTextBox.SelectedText = "";
        }

        /// <summary>
        /// Saves application settings. On failure it walks up to ten InnerException levels; if the
        /// walk stops on a non-null exception, normally an IOException, it tells the user that disk
        /// space may be low. Choosing the Close button, bound to the Yes result, ends the process
        /// with exit code 1. Errors raised while showing that dialog are only logged.
        /// </summary>
        public static void SafeSaveSetting(ApplicationSettingsBase setting, IWin32Window Form)
        {
            try
            {
                if (setting != null)
                    setting.Save();
            }
            catch (Exception exc1)
            {
                log.Debug("Error while SaveSetting", exc1);
                try
                {
                    Exception exc = exc1;
                    for (int i = 0; i < 10; i++)
                    {
                        if (exc == null || exc is IOException) break;
                        exc = exc.InnerException;
                    }
                    if (exc != null)
                    {
                        using (AdvancedMessageBox dlg = new AdvancedMessageBox(
                            GlobalTR.Error,
                            GlobalTR.LowDiskSpaceApplicationMayNotRunCorrectlyFreeSomeDiskSpace,
                            MessageBoxIcon.Error,
                            false, false,
                            DialogResult.Yes, GlobalTR.Close,
                            DialogResult.No, GlobalTR.Continue))

                            if (dlg.ShowDialog(Form) == DialogResult.Yes)
                                System.Environment.Exit(1);
                    }
                }
                catch (Exception exc)
                {
                    log.Debug("Error while SaveSetting in Catch!!!", exc);
                }
            }
        }

        /// <summary>
        /// Asks for a file name and writes a snapshot of the control drawn at its current size. The
        /// format follows the chosen filter index, not the typed extension.
        /// </summary>
        public static void SaveImageFromControl(Control cntrl)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "PNG Format (*.png)|*.png|Jpeg Format (*.jpg)|*.jpg|Gif Format (*.gif)|*.gif|Tiff Format (*.tif)|*.tif|Bmp Format (*.bmp)|*.bmp";
            if (sfd.ShowDialog(cntrl) == DialogResult.OK)
            {
                Bitmap b = new Bitmap(cntrl.Width, cntrl.Height);
                cntrl.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));

                ImageFormat imageFormat = ImageFormat.Jpeg;
                // FilterIndex is 1-based; index 2, the Jpeg entry, and any other value fall to the
                // Jpeg default set above.
                switch (sfd.FilterIndex)
                {
                    case 1:
                        imageFormat = ImageFormat.Png;
                        break;
                    case 3:
                        imageFormat = ImageFormat.Gif;
                        break;
                    case 4:
                        imageFormat = ImageFormat.Tiff;
                        break;
                    case 5:
                        imageFormat = ImageFormat.Bmp;
                        break;
                    default:
                        break;
                }

                b.Save(sfd.FileName, imageFormat);
            }
        }

        /// <summary>
        /// Stops the window from repainting until ResumeDrawing is called for the same control;
        /// calls should be paired, or the control stays frozen. Reading Handle creates the handle
        /// if it does not exist yet.
        /// </summary>
        public static void SuspendDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        }

        /// <summary>
        /// Re-enables painting, then Refresh forces a full repaint, because changes made while
        /// drawing was off were never painted.
        /// </summary>
        public static void ResumeDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            parent.Refresh();
        }

        #region "podtrzavani"

        /// <summary>
        /// Assigns mnemonic letters to the bar's top-level links, then to the links of each
        /// BarSubItem directly on the bar. Deeper submenus are not visited, and each collection
        /// chooses its letters on its own, so letters may repeat between a bar and its submenus.
        /// </summary>
        public static void AutoUnderLine(Bar bar)
        {
            AutoUnderLine(bar.LinksPersistInfo);

            //bar postupně projít
            foreach (BarItemLink link in bar.ItemLinks)
            {
                if (link.Item is BarSubItem)
                {
                    AutoUnderLine((link.Item as BarSubItem).LinksPersistInfo);
                }
            }
        }

        /// <summary>
        /// Two passes over the same collection: the first strips existing single '&amp;' marks and
        /// gathers every caption's lowercased first letter, and the second marks one letter per
        /// non-static caption. UsedChars starts with accented letters and '&amp;', so those are
        /// never chosen; BarStaticItem captions are stripped but never marked.
        /// </summary>
        private static void AutoUnderLine(LinksInfo col)
        {
            List<char> UsedChars = new List<char>(new char[] { 'á', 'č', 'ď', 'ě', 'é', 'í', 'ň', 'ó', 'ř', 'š', 'ť', 'ú', 'ů', 'ý', 'ž', '&' });

            List<char> FirstLetters = new List<char>();
            //zjistění prvních písmen
            string text;
            foreach (LinkPersistInfo info in col)
            {
                text = info.Item.Caption;
                text = RemoveUderLine(text);
                info.Item.Caption = text;
                if (!string.IsNullOrEmpty(text))
                    FirstLetters.Add(text[0].ToString().ToLower()[0]);

            }

            //procházení prvků bar
            foreach (LinkPersistInfo info in col)
            {
                //statické prvky
                if (!(info.Item is BarStaticItem))
                    info.Item.Caption = UnderLineText(info.Item.Caption, ref UsedChars, FirstLetters);
            }

        }

        /// <summary>
        /// Marks the first character of text that is not yet used, and that, past position 0, is no
        /// caption's first letter; the choice is then added to usedChars. Example with first
        /// letters {s, o}: "Save" gives "&amp;Save", "Open" gives "&amp;Open", and "Send" gives
        /// "S&amp;end", since 's' is taken and 'e' is free. If every character is taken, text is
        /// returned unmarked. Matching uses ToLower, so case is ignored.
        /// </summary>
        private static string UnderLineText(string text, ref List<char> usedChars, List<char> FirstLetters)
        {
            bool used = false;
            if (string.IsNullOrEmpty(text)) return text;
            string lowerText = text.ToLower();
            for (int i = 0; i < text.Length; i++)
            {
                used = false;
                foreach (var item in usedChars)
                {
                    if (item == lowerText[i])
                    {
                        used = true;
                        break;
                    }
                }

                if (i > 0 && !used && FirstLetters != null)
                {
                    foreach (var item in FirstLetters)
                    {
                        if (item == lowerText[i])
                        {
                            used = true;
                            break;
                        }
                    }
                }

                if (!used)
                {
                    usedChars.Add(lowerText[i]);
                    text = text.Insert(i, "&");
                    return text;
                }
            }

            return text;
        }

        /// <summary>
        /// Removes each single '&amp;' and keeps each escaped "&amp;&amp;" pair. Example:
        /// "&amp;&amp;Save &amp;File" gives "&amp;&amp;Save File". A trailing lone '&amp;' is
        /// removed too.
        /// </summary>
        private static string RemoveUderLine(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;

            int i = 0;

            while (i < text.Length)
            {
                if (text[i] == '&')
                {
                    if (text.Length > i + 1 && text[i + 1] == '&')
                        i += 2;
                    else
                        text = text.Remove(i, 1);
                }
                else
                {
                    i++;
                }
            }
            return text;
        }

        /// <summary>
        /// Returns false for null; otherwise it reports only the control's own flag, so a control
        /// inside a hidden parent can still report true.
        /// </summary>
        public static bool GetVisibleState(Control cntrl)
        {
            if (cntrl == null) return false;
            // Reads the control's own visible flag (bit value 2 of its private state field).
            return OwnVisible(cntrl);
        }


        /// <summary>
        /// Resolved once through reflection. Mono's Control keeps the flag in is_visible instead.
        /// </summary>
        static FieldInfo stateField = typeof(Control).GetField("state", BindingFlags.NonPublic | BindingFlags.Instance);
        static FieldInfo visibleField = typeof(Control).GetField("is_visible", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>The control's own visible flag, whatever its parents' visibility.</summary>
        static bool OwnVisible(Control c)
        {
            if (stateField != null)
                return (((int)stateField.GetValue(c)) & 2) > 0;
            if (visibleField != null)
                return (bool)visibleField.GetValue(c);
            return c.Visible;
        }
        /// <summary>
        /// Checks the control's own flag, then that of each ancestor only while the ancestors are
        /// GroupControls. The walk stops at the first parent of another type, which is itself not
        /// checked. So a hidden form above a visible control still gives true.
        /// </summary>
        public static bool GetVisibleState2(Control cntrl)
        {
            if (cntrl == null) return false;

            Control current = cntrl;
            if (!OwnVisible(current)) return false;

            while (current.Parent != null)
            {
                current = current.Parent;
                if (!(current is GroupControl)) break;
                if (!OwnVisible(current))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Each name is joined with the device key in GetDeviceImage, giving resource names such as
        /// "P5_64_SMC144"; the numeric values only fix the order.
        /// </summary>
        public enum ImgType
        {
            P0_32 = 0,
            P0_64 = 1,
            P0_128 = 2,
            P0_256 = 3,

            P5_32 = 4,
            P5_64 = 5,
            P5_128 = 6,
            P5_256 = 7,

            P6_32 = 8,
            P6_64 = 9,
            P6_128 = 10,
            P6_256 = 11
        }

        /// <summary>
        /// Picks a device key by testing types in order, and the first matching branch wins. The
        /// SMD101 family maps to the "UNI" keys, and several others switch to a UMD key when the
        /// UMD type also applies. The image is then looked up as typ + "_" + key. With no key, only
        /// a fixed set of older devices gets a ready image, and anything else returns null.
        /// </summary>
        public static Image GetDeviceImage(CIdentification id, ImgType typ)
        {
            string deva = null;
            if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMD101L, QUADETOR.Lib.EDeviceType.smpSMD101LL, QUADETOR.Lib.EDeviceType.smpSMD101S, QUADETOR.Lib.EDeviceType.smpSMD101SS))
            {
                if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpARTIQ144))
                    deva = "ARTIQ144UNI";
                else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpNOVAR2600))
                    deva = "NOVAR26xxUNI";
                else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpNOVAR2400))
                    deva = "NOVAR24xxUNI";
                else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpPA144, QUADETOR.Lib.EDeviceType.smpPA144Q))
                    deva = "PA144UNI";
                else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMD113, QUADETOR.Lib.EDeviceType.smpSMD113L, QUADETOR.Lib.EDeviceType.smpSMD113S))
                    deva = "SMD11xUNI";
                else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSML133))
                    deva = "SML133UNI";
                else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMY133H, QUADETOR.Lib.EDeviceType.smpSMY133P))
                    deva = "SMY133UNI";
                else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMZ133))
                    deva = "SMZ133UNI";
                else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMC144))
                    deva = "SMC144UNI";
                else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMC133))
                    deva = "SMC133UNI";
                else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpARTIQ144L, QUADETOR.Lib.EDeviceType.smpARTIQ144LL, QUADETOR.Lib.EDeviceType.smpARTIQ144S))
                    deva = "SMD11xUNI";
            }
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpAFR))
                deva = "AFR11";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMC235, QUADETOR.Lib.EDeviceType.smpSMC235R))
                deva = id.isDeviceType(QUADETOR.Lib.EDeviceType.smpUMD) ? "UMD707RCM" : "SMC235RCM";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMC235))
                deva = id.isDeviceType(QUADETOR.Lib.EDeviceType.smpUMD) ? "UMD707" : "SMC235";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpARTIQ235))
                deva = id.isDeviceType(QUADETOR.Lib.EDeviceType.smpUMD) ? "UMD710" : "ARTIQ235";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpARTIQ144))
                deva = id.isDeviceType(QUADETOR.Lib.EDeviceType.smpUMD) ? "UMD706" : "ARTIQ144";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpNOVAR2600))
                deva = "NOVAR26xx";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpNOVAR2400))
                deva = "NOVAR24xx";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpPA144, QUADETOR.Lib.EDeviceType.smpPA144Q))
                deva = id.isDeviceType(QUADETOR.Lib.EDeviceType.smpUMD) ? "UMD704" : "PA144";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpPA33))
                deva = "PA33";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMD113, QUADETOR.Lib.EDeviceType.smpSMD113L, QUADETOR.Lib.EDeviceType.smpSMD113S))
                deva = "SMD11x";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSML))
                deva = "SML";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMM))
                deva = "SMM";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMP))
                deva = "SMP";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMPQ))
                deva = "SMPQ";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMV))
                deva = "SMV";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSML133))
                deva = id.isDeviceType(QUADETOR.Lib.EDeviceType.smpUMD) ? "UMD96" : "SML133";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMY133H, QUADETOR.Lib.EDeviceType.smpSMY133P))
                deva = id.isDeviceType(QUADETOR.Lib.EDeviceType.smpUMD) ? "UMD97" : "SMY133";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMZ133))
                deva = id.isDeviceType(QUADETOR.Lib.EDeviceType.smpUMD) ? "UMD807" : "SMZ133";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMY33))
                deva = "SMY33";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMC144))
                deva = id.isDeviceType(QUADETOR.Lib.EDeviceType.smpUMD) ? "UMD705" : "SMC144";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpSMC133))
                deva = id.isDeviceType(QUADETOR.Lib.EDeviceType.smpUMD) ? "UMD705" : "SMC133";
            else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpARTIQ144L, QUADETOR.Lib.EDeviceType.smpARTIQ144LL, QUADETOR.Lib.EDeviceType.smpARTIQ144S))
                deva = id.isDeviceType(QUADETOR.Lib.EDeviceType.smpUMD) ? "UMD701" : "SMC11x";

            if (deva == null)
            {
                if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpStNOVAR1121))
                    return DeviceImages.oldNOVAR1114;
                else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpStNRC))
                    return DeviceImages.oldNRC;
                else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpStSIMON_Plus))
                    return DeviceImages.oldSIMON_PLUS;
                else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpStSimonPQ))
                    return DeviceImages.oldSIMON_PQ;
                else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpStSMC))
                    return DeviceImages.oldSMC;
                else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpStSMD101))
                    return DeviceImages.oldSMD101;
                else if (id.isDeviceType(QUADETOR.Lib.EDeviceType.smpStSMZ))
                    return DeviceImages.oldSMZ;
            }
            else
            {
                // Returns null when no resource has that name, or when the resource is not an
                // Image.
                return DeviceImages.ResourceManager.GetObject(typ.ToString() + "_" + deva) as Image;
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Null for a null or empty list, the record's MeasurementPath for one record, and a
        /// counted text otherwise. Counts 2 to 4 use the _2 format and 5 or more the _5 format; for
        /// example, 3 records select _2 with {0} = 3.
        /// </summary>
        public static string GetSelectedRecordsStr(List<SmpMeasNameDB> SelectedRecords)
        {
            if (SelectedRecords != null && SelectedRecords.Count > 0)
            {
                int count = SelectedRecords.Count;
                if (count == 1)
                    return SelectedRecords[0].MeasurementPath;
                else
                    return string.Format(count > 4 ? GlobalTR.Num0HighlightedRecords_5 : GlobalTR.Num0HighlightedRecords_2, count);
            }
            return null;
        }

        /// <summary>
        /// Tries to start the service. Only when it fails with Win32 error 5, access denied, found
        /// on the exception or its first inner exception, does it ask whether to start it elevated,
        /// and that only if actLeave is false and a form was given. Yes retries through
        /// StartServiceAdmin, No gives up quietly, and Cancel sets canceled. Other failures of the
        /// first attempt are dropped without logging; failures of the elevated retry are logged.
        /// </summary>
        public static void StartService(string service, Form frm, out bool canceled)
        {
            canceled = false;
            try
            {
                bool actLeave = false;
                try
                {
                    SmoHelper.StartService(service, 10, out actLeave);
                }
                catch (Exception ex)
                {
                    int error = 0;
                    if (ex is Win32Exception)
                        error = (ex as Win32Exception).NativeErrorCode;
                    else if (ex.InnerException is Win32Exception)
                        error = (ex.InnerException as Win32Exception).NativeErrorCode;

                    if (error == 5 && !actLeave && frm != null)
                    {
                        DialogResult dr = ShowMsg(frm, service);
                        if (dr == DialogResult.Yes)
                        {
                            SmoHelper.StartServiceAdmin(service, 10);
                        }
                        else if (dr == DialogResult.Cancel)
                            canceled = true;
                    }
                }
            }
            catch (Exception exc)
            {
                log.Error("Error while start " + service, exc);
            }

        }

        /// <summary>
        /// Shows the Yes/No/Cancel prompt on the form's UI thread, using Invoke when called from
        /// another thread. The result travels out through the captured local dr, which Invoke fills
        /// before it returns.
        /// </summary>
        static DialogResult ShowMsg(Form frm, string service)
        {
            DialogResult dr = DialogResult.None;
            MethodInvoker func = () =>
            {
                dr = AdvancedMessageBox.Show(frm, string.Format(GlobalTR.Service0IsNotRunningStartIt, service), GlobalTR.Warning,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            };
            if (frm.InvokeRequired)
                frm.Invoke(func);
            else
                func();
            return dr;
        }

        /// <summary>
        /// Matches the four-parameter ShowFileDialog overload, so that overload can be passed as
        /// this delegate type, for example to Invoke it on a UI thread.
        /// </summary>
        public delegate bool ShowFileDialogDelegate(SaveFileDialog fd, string fileName, string filter, bool appendTime);

        /// <summary>
        /// Since Tag is typed object, AddPanel compares tags by reference; each of these three
        /// instances is a distinct value to pass there.
        /// </summary>
        public static AdvPanel GraphTag = new AdvPanel();
        public static AdvPanel ReportTag = new AdvPanel();
        public static AdvPanel OtherTag = new AdvPanel();

        /// <summary>
        /// Returns the panel whose ID is built from panelGuidbytes when the lookup finds one.
        /// Otherwise it creates a Fill panel with top tabs, gives it that ID if bytes were given,
        /// and docks it as a tab. The host for the tab is chosen by scanning the existing panels
        /// from last to first: with no Tag, the last empty panel, else the first panel. With a Tag,
        /// the last panel holding the same Tag, else the last empty panel, else the first panel.
        /// The returned panel always ends with Tag set, including a found existing one.
        /// </summary>
        public static DockPanel AddPanel(DockManager dockmanager, byte[] panelGuidbytes, Object Tag)
        {
            DockPanel dPa = panelGuidbytes == null ? null : dockmanager.Panels[new Guid(panelGuidbytes)];
            if (dPa == null)
            {
                DockPanel controlPanel = null;
                // With no panels yet, controlPanel stays null and the new panel is left floating
                // in place, docked to nothing.
                int oldPaPos = dockmanager.Panels.Count;
                if (oldPaPos > 0)
                {
                    DockPanel DP;
                    DockPanel freePanel = null;
                    if (Tag == null)
                    {
                        for (int i = oldPaPos - 1; i >= 0; i--)
                        {
                            DP = dockmanager.Panels[i];
                            if (DP.Count == 0)
                            {
                                controlPanel = DP;
                                break;
                            }
                        }
                        controlPanel = controlPanel ?? dockmanager.Panels[0];
                    }
                    else
                    {
                        for (int i = oldPaPos - 1; i >= 0; i--)
                        {
                            DP = dockmanager.Panels[i];
                            if (DP.Tag == Tag)
                            {
                                controlPanel = DP;
                                break;
                            }
                            if (DP.Count == 0 && freePanel == null) freePanel = DP;
                        }
                        controlPanel = controlPanel ?? (freePanel == null ? dockmanager.Panels[0] : freePanel);
                    }
                }

                dPa = dockmanager.AddPanel(DevExpress.XtraBars.Docking.DockingStyle.Fill);
                dPa.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;

                if (panelGuidbytes != null) dPa.ID = new Guid(panelGuidbytes);

                if (controlPanel != null)
                    dPa.DockAsTab(controlPanel);
            }
            dPa.Tag = Tag;
            return dPa;
        }

        /// <summary>
        /// Extension method; the stream is disposed as soon as the SvgImage constructor returns, so
        /// the image must have read all the data by then. A null array throws from the MemoryStream
        /// constructor.
        /// </summary>
        public static SvgImage SvgFromBytes(this byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
                // load svg
                return new SvgImage(ms);
        }
        /// <summary>
        /// Keeps a database login in the Windows Credential Manager under "ENVIS%server%user",
        /// where the database settings read it back.
        /// </summary>
        public static void SaveKredenc(IWin32Window owner, string server, string user, string password)
        {
            try
            {
                Meziantou.Framework.Win32.CredentialManager.WriteCredential("ENVIS%" + server + "%" + user, user ?? "", password ?? "", Meziantou.Framework.Win32.CredentialPersistence.LocalMachine);
            }
            catch (Exception ex)
            {
                AdvancedMessageBox.Show(owner, ex.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Uses darkSkin only when it is non-empty and the look-and-feel counts as a dark skin;
        /// otherwise normal is used.
        /// </summary>
        public static SvgImage SvgFromBytesSkin(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel, byte[] normal, byte[] darkSkin)
        {
            if (darkSkin == null || darkSkin.Length == 0)
            {
                return SvgFromBytes(normal);
            }
            return SvgFromBytes(DevExpress.Utils.Frames.FrameHelper.IsDarkSkin(lookAndFeel) ? darkSkin : normal);
        }
        /// <summary>
        /// In Squeeze mode it shrinks the box along one axis so that its proportions match the
        /// image, keeping the anchored edge in place. Example: image 100x50, ratio 2, in a 300x100
        /// box. 300/100 = 3 &gt; 2, so the width becomes 200. A box anchored right only moves Left
        /// by 100, one anchored left only keeps Left, and a box anchored both sides or neither is
        /// not resized.
        /// </summary>
        public static void SvgToSvgImageBox(SvgImageBox box, byte[] normal, byte[] darkSkin = null)
        {
            var svg = SvgFromBytesSkin(box.LookAndFeel, normal, darkSkin);
            if (box.SizeMode == SvgImageSizeMode.Squeeze)
            {
                double ratio = svg.Width / svg.Height;

                if (((float)box.Width/(float)box.Height) > ratio)
                {
                    int newWidth = (int)(box.Height * ratio);

                    if ((box.Anchor & AnchorStyles.Right) > 0 && (box.Anchor & AnchorStyles.Left) == 0)
                    {
                        box.Left += (box.Width - newWidth);
                        box.Width = newWidth;
                    }
                    else if ((box.Anchor & AnchorStyles.Left) > 0 && (box.Anchor & AnchorStyles.Right) == 0)
                    {
                        box.Width = newWidth;
                    }
                }
                else
                {
                    int newHeight = (int)(box.Width / ratio);

                    if ((box.Anchor & AnchorStyles.Bottom) > 0 && (box.Anchor & AnchorStyles.Top) == 0)
                    {
                        box.Top += (box.Height - newHeight);
                        box.Height = newHeight;
                    }
                    else if ((box.Anchor & AnchorStyles.Top) > 0 && (box.Anchor & AnchorStyles.Bottom) == 0)
                    {
                        box.Height = newHeight;
                    }
                }
            }
            box.SvgImage = svg;
        }

        /// <summary>
        /// Renders the SVG into a bitmap of the given size. With zoom false the size is first
        /// reduced to the picture's proportions, measured from the origin through the far edge of
        /// the bounds. Example: bounds reaching 200 wide and 100 tall give ratio 2, and a requested
        /// 100x100 becomes 100x50. size is a struct, so the caller's value is unchanged.
        /// </summary>
        public static System.Drawing.Image SvgImageFromBytes(byte[] data, System.Drawing.Size size, ISvgPaletteProvider paletteProvider = null, bool zoom = true)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                SvgBitmap bitmap = SvgBitmap.FromStream(ms);

                var bounds = bitmap.GetBounds(false);

                if (!zoom)
                {
                    float aspectRatio = (bounds.Width + bounds.Left) / (bounds.Height + bounds.Top);
                    if ((float)size.Width / (float)size.Height > aspectRatio)
                    {
                        size.Width = (int)(size.Height * aspectRatio);
                    }
                    else
                    {
                        size.Height = (int)(size.Width / aspectRatio);
                    }
                }

                return bitmap.Render(size, paletteProvider);
            }
        }

        /// <summary>
        /// Returns the icon the shell associates with the file, or null on any failure such as a
        /// missing file.
        /// </summary>
        public static Icon GetIcon(string file)
        {
            try
            {
                return Icon.ExtractAssociatedIcon(file);
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Scales the icon into a new bitmap of width by height with bicubic sampling. The
        /// intermediate bitmap is disposed here, while the returned one belongs to the caller; a
        /// null icon gives null.
        /// </summary>
        public static Image GetImage(Icon ico, int width, int height)
        {
            if (ico == null) return null;

            Image img = ico.ToBitmap();

            Bitmap bmp = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(bmp);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(img, 0, 0, width, height);
            g.Dispose();
            img.Dispose();
            return bmp;
        }

        /// <summary>
        /// Links a modal dialog to its owners. Minimizing the dialog hides the owner chain and
        /// makes the dialog borrow the outermost owner's text and icon. Restoring or closing it
        /// shows the chain again. The instance lives as long as the form through the two event
        /// subscriptions.
        /// </summary>
        private class MinimizeInfo
        {
            /// <summary>
            /// True between a handled minimize and the following restore, so repeated SizeChanged
            /// events act only once per transition.
            /// </summary>
            private bool wasMiminized;
            private Icon oldIco;
            private string oldText;

            public MinimizeInfo(Form frm)
            {
                frm.SizeChanged += Frm_SizeChanged;
                frm.FormClosed += Frm_FormClosed;
            }

            /// <summary>
            /// The owner chain is walked through each modal owner and ends with the first non-modal
            /// owner, which is included. The owners are shown outermost first so that the nearer
            /// ones end up on top.
            /// </summary>
            private void Frm_FormClosed(object sender, FormClosedEventArgs e)
            {
                Form frm = sender as Form;
                if (frm != null)
                {
                    Form owner = frm;
                    List<Form> forms = new List<Form>();
                    do
                    {
                        owner = owner.Owner;
                        if (owner == null) break;
                        forms.Add(owner);
                    } while (owner.Modal);
                    for (int i = forms.Count - 1; i >= 0; i--)
                    {
                        forms[i].Visible = true;
                    }
                }
            }

            private void Frm_SizeChanged(object sender, EventArgs e)
            {
                Form frm = sender as Form;
                if (frm != null && frm.Modal && frm.Owner != null)
                {
                    Form owner = frm;
                    // If the chain ends in a null owner, the method returns after the owners met
                    // so far are hidden, without borrowing text or icon and without setting
                    // wasMiminized.
                    if (frm.WindowState == FormWindowState.Minimized && !wasMiminized)
                    {
                        do
                        {
                            owner = owner.Owner;
                            if (owner == null) return;
                            owner.Visible = false;
                        } while (owner.Modal);
                        // After the loop, owner is the first non-modal owner, the window the user
                        // sees in the taskbar, so its caption and icon stand in for it while
                        // minimized.
                        oldIco = frm.Icon;
                        oldText = frm.Text;
                        frm.Text = owner.Text;
                        frm.Icon = owner.Icon;
                        wasMiminized = true;
                    }
                    else if (frm.WindowState != FormWindowState.Minimized && wasMiminized)
                    {
                        wasMiminized = false;
                        // This list starts with frm itself, since owner still equals frm here. The
                        // form is hidden and then shown last by the reverse loop, which places it
                        // above the owners shown before it.
                        List<Form> forms = new List<Form>();
                        forms.Add(owner);
                        do
                        {
                            owner = owner.Owner;
                            if (owner == null) break;
                            forms.Add(owner);
                        } while (owner.Modal);

                        frm.Text = oldText;
                        frm.Icon = oldIco;

                        frm.Visible = false;

                        for (int i = forms.Count - 1; i >= 0; i--)
                        {
                            forms[i].Visible = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Call once per modal dialog before it is shown; the created object needs no reference
        /// kept, because the form's event handlers hold it.
        /// </summary>
        public static void AddMinimizeParent(Form frm)
        {
            new MinimizeInfo(frm);
        }

        public static void SetContextMenuColors(ContextMenuStrip menu, Color fore, Color back)
        {
            try
            {
                // An empty colour stands for the default one (as Windows Forms takes it); Mono's ToolStrip would draw the text with it, unseen.
                if (fore.IsEmpty) fore = Control.DefaultForeColor;
                // Only the strip itself and the drop-downs of submenu items are coloured; each
                // ToolStripItem keeps its own colour settings.
                menu.BackColor = back;
                menu.ForeColor = fore;
                SetDropDownColors(menu.Items, fore, back);
            }
            catch (Exception exc)
            {
                log.Error(exc);
            }
        }

        /// <summary>
        /// Recurses through every nested submenu, but only through ToolStripMenuItem entries that
        /// have drop-down items; separators and other item types are skipped.
        /// </summary>
        private static void SetDropDownColors(ToolStripItemCollection items, Color fore, Color back)
        {
            ToolStripMenuItem menuItem;
            foreach (var item in items)
            {
                menuItem = item as ToolStripMenuItem;
                if (menuItem != null && menuItem.HasDropDownItems)
                {
                    menuItem.DropDown.BackColor = back;
                    menuItem.DropDown.ForeColor = fore;
                    SetDropDownColors(menuItem.DropDownItems, fore, back);
                }
            }
        }

        public static void HideDX()
        {
        }

        public class AdvPanel
        {
        }
    }

}
