/*
 * Event handlers for a setup form: they import and export a two-column translation table as
 * delimited text, validate its grid rows, rebuild the beta and plugin tab data when a tab is
 * selected, fill path fields from dialogs, derive the chosen time zone, and preview number
 * formats. Load and save read the same separator choice from eSeparator and share the trTable
 * field. Load replaces trTable and rebinds gcTranslate, and save writes whatever trTable holds at
 * that moment.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTab;
using ENVIS.Model;
using QUADETOR.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace QUADETOR.GUILib
{
    public partial class SetupForm : XtraForm
    {
        private void btnLoad_Click(object sender, EventArgs e)
        {
            StreamReader reader = null;
            // fileName stays "?" until a file is chosen, so an error raised before that point
            // shows "?" in the message.
            string fileName = "?";
            try
            {
                char separator;
                // Index 1 gives a comma, index 2 a tab, and any other index, including none
                // selected, a semicolon; save uses the same mapping, so a file saved with one
                // setting loads back with it.
                switch (eSeparator.SelectedIndex)
                {
                    case 1:
                        separator = ',';
                        break;
                    case 2:
                        separator = '\t';
                        break;
                    default:
                        separator = ';';
                        break;
                }
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Filter = ExtFilter.CSV;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        fileName = dialog.FileName;
                        reader = new StreamReader(fileName);
                        // Files over one million bytes are rejected before parsing, and the
                        // exception lands in the catch below.
                        if (reader.BaseStream.Length > 1000000L)
                            throw new Exception("Too long file '" + fileName + "'");
                        // Rows collect in a new list that replaces trTable only after the whole
                        // file is read, so a failure partway leaves the current table and grid
                        // untouched.
                        BindingList<TrRow> rows = new BindingList<TrRow>();
                        while (!reader.EndOfStream)
                        {
                            // Lines with fewer than two fields, such as blank lines, are skipped,
                            // and fields past the second are ignored: "A;B;C" with a semicolon
                            // separator gives Name "A" and Translate "B".
                            string[] parts = reader.ReadLine().Split(new char[] { separator });
                            if (parts.Length > 1)
                                rows.Add(new TrRow(parts[0], parts[1]));
                        }
                        trTable = rows;
                        gcTranslate.DataSource = trTable;
                    }
                }
            }
            catch (Exception ex)
            {
                AdvancedMessageBox.Show(this, string.Format(global::Resources.GlobalTR.CouldNotReadFile0, Path.GetFileName(fileName)), global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                log.Debug("Could not read file " + fileName, ex);
            }
            finally
            {
                // The reader is null when the dialog was cancelled; otherwise it is closed whether
                // reading finished or threw.
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            StreamWriter writer = null;
            string fileName = "?";
            try
            {
                char separator;
                switch (eSeparator.SelectedIndex)
                {
                    case 1:
                        separator = ',';
                        break;
                    case 2:
                        separator = '\t';
                        break;
                    default:
                        separator = ';';
                        break;
                }
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = ExtFilter.CSV;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        fileName = dialog.FileName;
                        writer = new StreamWriter(fileName);
                        // Each row is written as Name, separator, Translate, without quoting or
                        // escaping.
                        foreach (TrRow row in trTable)
                            writer.WriteLine(string.Concat(row.Name, separator.ToString(), row.Translate));
                    }
                }
            }
            catch (Exception ex)
            {
                AdvancedMessageBox.Show(this, string.Format(global::Resources.GlobalTR.CouldNotSaveFile0, Path.GetFileName(fileName)), global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                log.Debug("Could not save file " + fileName, ex);
            }
            finally
            {
                if (writer != null)
                {
                    // Flushing in finally makes sure rows written before an exception still reach
                    // the file.
                    writer.Flush();
                    writer.Close();
                    writer.Dispose();
                }
            }
        }

        private void gvTranslate_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            TrRow row = e.Row as TrRow;
            // Only TrRow rows are checked; a null or empty Name marks the row invalid and the grid
            // shows the localized error text.
            if (row != null && string.IsNullOrEmpty(row.Name))
            {
                e.Valid = false;
                e.ErrorText = global::Resources.GlobalTR.NameCanTBeEmpty;
            }
        }

        private void xtraTabControl1_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // The beta list is rebuilt on every visit: a fresh copy of BetaRow.BetaFncs, so
            // appending plugin rows leaves that collection unchanged, plus one row per plugin
            // flagged IsBeta.
            if (e.Page == pgBeta)
            {
                List<BetaRow> rows = new List<BetaRow>(BetaRow.BetaFncs);
                foreach (PluginInfo plugin in pluginSetup1.plugins)
                {
                    if (plugin.IsBeta)
                        rows.Add(new BetaPluginRow(plugin));
                }
                gcBeta.DataSource = rows;
                return;
            }
            if (e.Page == PluginPage)
                pluginSetup1.RefreshDS();
        }

        private void tePath_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    tePath.Text = dialog.SelectedPath;
            }
        }

        private void teEreporter_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // The filter matches only a file named EReporter.exe.
                dialog.Filter = "EReporter|EReporter.exe";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    teEreporter.Text = dialog.FileName;
            }
        }

        private void eTimeZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Falls back to the local zone when the selected item is not a TimeZoneInfo.
            tzi = eTimeZone.SelectedItem as TimeZoneInfo ?? TimeZoneInfo.Local;
            // With the checkbox cleared, a copy of the zone is built with the same id, offset,
            // names and rules but daylight saving disabled, so conversions use only the base
            // offset.
            if (!chkDaylightSaving.Checked)
                tzi = TimeZoneInfo.CreateCustomTimeZone(tzi.Id, tzi.BaseUtcOffset, tzi.DisplayName, tzi.StandardName, tzi.DaylightName, tzi.GetAdjustmentRules(), true);
        }

        private void eTimeEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The time zone and daylight saving controls are disabled when the selected text
            // equals the localized Seconds string.
            bool enabled = eTimeEx.Text != global::Resources.GlobalTR.Seconds;
            eTimeZone.Enabled = enabled;
            chkDaylightSaving.Enabled = enabled;
        }

        private void seResolution_EditValueChanged(object sender, EventArgs e)
        {
            // Previews fixed sample voltage and current values rounded to the chosen number of
            // digits, with a hair space (U+200A) before each unit.
            lblDigitsI.Text = QUADETORConvert.DoubleToString(230.12346f, (int)seResolution.Value) + "\u200AV; " + QUADETORConvert.DoubleToString(2.3456788f, (int)seResolution.Value) + "\u200AA";
        }

        private void cbJaltaro_EditValueChanged(object sender, EventArgs e)
        {
            string format, prefix;
            double divisor;
            // "Wh" is removed from the selected unit, so "kWh" passes "k"; the returned divisor,
            // format and prefix are then applied to fixed sample energies for the preview.
            GridFunctions.GetEnergyFormat(cbJaltaro.Text.Replace("Wh", ""), out format, out divisor, out prefix);
            lblEnergyI.Text = (1234567890.123456 / divisor).ToString(format) + "\u200A" + prefix + "Wh; " + (1234.123456 / divisor).ToString(format) + "\u200A" + prefix + "varh";
        }

        public void InitBetaTable()
        {
            // Adds the three states in the order Disabled, Enabled, CurrentRun.
            riCBUse.Items.Add(BetaRow.State.Disabled);
            riCBUse.Items.Add(BetaRow.State.Enabled);
            riCBUse.Items.Add(BetaRow.State.CurrentRun);
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal, not from a finalizer.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
