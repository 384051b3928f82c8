/*
 * A settings page for the EN50160 report that moves options between its controls and a Setting
 * object. RefreshSetting copies control states into the shared field set, and RefreshUI copies
 * them back. LoadSetting fills set from regKey and reads the PQ limits (pqConf) from a file, which
 * bPQconfig_Click edits in a dialog and saves again. Every check and spin handler ends in
 * CheckSome, which keeps at least one section, and one item inside it, switched on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.IO;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.GUILib.TT.Reports;
namespace EN50160Report.eplug
{
    public partial class SettingPanel : ReportPage
    {
        public SettingPanel()
        {
            // InitializeComponent must run first because Translate rewrites captions and item
            // lists on the controls it creates.
            InitializeComponent();
            Translate();
            //Fill plugin list
            List<PluginInfo> plugins = ENVIS.Model.PluginCollection.GetPlugins<IValueListFunction>();
            // GrafPlugin is always inserted at index 0, so the list is never empty and chkPlugins,
            // hidden by the designer, is always shown.
            if (plugins == null)
                plugins = new List<PluginInfo>();
            plugins.Insert(0, new PluginInfo(typeof(GrafPlugin)));
            if (plugins != null && plugins.Count > 0)
            {
                this.chkPlugins.Visible = true;
                foreach (PluginInfo p in plugins)
                {
                    List<PluginGenAttribute> attrs = p.GetAtributes<PluginGenAttribute>();
                    // A plugin is listed unless its first PluginGenAttribute has bit 0 set. For
                    // example, Val 3 hides the plugin and Val 2 lists it. Plugins without the
                    // attribute are always listed.
                    if (attrs == null || attrs.Count <= 0 || ((attrs[0].Val & 1u) != 1u))
                        chkPlugins.Items.Add(new StringLocal() { str = p.Name, Local = p.NameLocalized });
                }
            }
        }
        /// <summary>
        /// A checklist item that pairs the plugin's internal name with its localized name. ToString
        /// returns Local, so the list shows the localized name.
        /// </summary>
        public class StringLocal
        {
            /// <summary>
            /// Internal plugin name. RefreshSetting stores it in set.plugs, and RefreshUI matches
            /// against it.
            /// </summary>
            public string str;
            /// <summary>
            /// preložený názov pluginu
            /// </summary>
            public string Local;
            public override string ToString()
            {
                return Local;
            }
        }

        /// <summary>
        /// The combo lists are cleared and refilled in the same order as the designer lists,
        /// because Setting stores Selection, Sort and the data source as indexes. cbZero loses the
        /// designer's empty third item and defaults to index 1.
        /// </summary>
        private void Translate()
        {
            this.bPQconfig.Text = Resources.GlobalTR.Edit;
            cbSelection.Properties.Items.Clear();
            this.cbSelection.Properties.Items.AddRange(new object[] {
            Resources.GlobalTR.MostSevere,
            Resources.GlobalTR.MostActual});
            cbSelection.SelectedIndex = 0;
            cbShowEventTable.Properties.Caption = Resources.GlobalTR.DISDIPTable + ": ";
            cbShowGraph.Properties.Caption = Resources.GlobalTR.Graph + ": ";
            cbShowGraphLegend.Properties.Caption = Resources.GlobalTR.GraphLegend + ": ";
            cbShowHarmLimits.Properties.Caption = Resources.GlobalTR.HarmonicDetails + ": ";
            cbShowTable.Properties.Caption = Resources.GlobalTR.Table + ": ";
            cbSort.Properties.Items.Clear();
            this.cbSort.Properties.Items.AddRange(new object[] {
            Resources.GlobalTR.Severity,
            Resources.GlobalTR.Time});
            cbSort.SelectedIndex = 0;
            cbZero.Properties.Items.Clear();
            this.cbZero.Properties.Items.AddRange(new object[] {
            "0",
            "- -"});
            this.cbZero.SelectedIndex = 1;
            this.cbZero.ToolTip = Resources.GlobalTR.ThisTextIsShownInDISDIPTableInsteadOfZeroValues;

            this.cPQconfig.Properties.Caption = Resources.GlobalTR.UseCustomLimits + ": ";
            cPQDataSource.Properties.Items.Clear();
            this.cPQDataSource.Properties.Items.AddRange(new object[] {
            Resources.GlobalTR.MainArchive,
            Resources.GlobalTR.PQArchive});
            this.cPQDataSource.SelectedIndex = 0;
            this.chkDetails.Properties.Caption = Resources.GlobalTR.Details + ": ";
            this.chkHideOK.Properties.Caption = Resources.GlobalTR.HideCompliantIntervals + ": ";
            this.chkShowOvervoltage.Properties.Caption = Resources.GlobalTR.Overvoltage + ": ";
            this.chkShowPQ.Properties.Caption = Resources.GlobalTR.PQStatistics + ": ";
            this.chkShowUndervoltage.Properties.Caption = Resources.GlobalTR.Undervoltage + ": ";
            this.chkSummary.Properties.Caption = Resources.GlobalTR.Summary + ": ";
            this.lblDS.Text = Resources.GlobalTR.DataSource + ":";
            this.lblMaxOver.Text = Resources.GlobalTR.OvervoltageCount + ":";
            this.lblMaxUnder.Text = Resources.GlobalTR.UndervoltageCount + ":";
            this.lblSelection.Text = Resources.GlobalTR.Selection + ":";
            this.lblSortBy.Text = Resources.GlobalTR.SortBy + ":";
            this.lblZeroText.Text = Resources.GlobalTR.TextForZero + ":";
            this.lblZeroText.ToolTip = Resources.GlobalTR.ThisTextIsShownInDISDIPTableInsteadOfZeroValues;
        }

        public override string caption
        {
            // A fixed caption that is not translated.
            get { return "EN50160"; }
        }

        public override QUADETOR.GUILib.TT.Reports.PageSetup setting
        {
            // The getter first copies the current control states into set, so callers never get
            // stale values. The setter casts with as, so a value that is not a Setting leaves set
            // null and RefreshUI does nothing.
            get { RefreshSetting(); return this.set; }
            set { this.set = value as Setting; RefreshUI(); }
        }
        /// <summary>
        /// The Setting shared by RefreshSetting, RefreshUI and LoadSetting. It is null until
        /// assigned or first read.
        /// </summary>
        Setting set;
        /// <summary>
        /// PQ limits loaded from LastPositionFile or edited in bPQconfig_Click. RefreshSetting
        /// passes the same reference into set.pqConf.
        /// </summary>
        SmpPqSettings pqConf;
        /// <summary>
        /// Creates set on first use, then overwrites every field from the controls. The spin edits
        /// allow at most 1000, so the UInt16 casts fit. A SelectedIndex of -1 cast to byte gives
        /// 255, which RefreshUI maps back to 0.
        /// </summary>
        public override void RefreshSetting()
        {
            if (this.set == null)
                this.set = new Setting();
            // Index 1 is the PQ archive entry added in Translate.
            this.set.UsePQMain = this.cPQDataSource.SelectedIndex == 1;
            this.set.UseCustomLimits = this.cPQconfig.Checked;
            this.set.ShowGraph = this.cbShowGraph.Checked;
            this.set.ShowGraphLegend = this.cbShowGraphLegend.Checked;
            this.set.ShowTable = this.cbShowTable.Checked;
            this.set.ShowHarmTable = this.cbShowHarmLimits.Checked;
            this.set.ShowDISDIP = this.cbShowEventTable.Checked;
            this.set.pqConf = this.pqConf;
            this.set.ZeroValue = this.cbZero.Text;
            this.set.MaxOver = (UInt16)this.seOver.Value;
            this.set.MaxUnder = (UInt16)this.seUnder.Value;
            this.set.Selection = (byte)this.cbSelection.SelectedIndex;
            this.set.Sort = (byte)this.cbSort.SelectedIndex;
            this.set.HideOK = this.chkHideOK.Checked;
            this.set.ShowSumPQ = this.chkShowPQ.Checked;
            this.set.ShowSumUnder = this.chkShowUndervoltage.Checked;
            this.set.ShowSumOver = this.chkShowOvervoltage.Checked;
            this.set.Summary = this.chkSummary.Checked;
            this.set.Details = this.chkDetails.Checked;
            //PlugInssss
            List<string> plug = new List<string>();
            // Only checked items are saved, by internal name, so renaming a localized name does
            // not break saved settings.
            foreach (CheckedListBoxItem item in chkPlugins.CheckedItems)
            {
                plug.Add((item.Value as StringLocal).str);
            }
            this.set.plugs = plug.ToArray();

        }

        public override void RefreshUI()
        {
            // With no setting assigned, the controls keep their designer and Translate defaults.
            if (this.set == null)
                return;
            this.cPQDataSource.SelectedIndex = this.set.UsePQMain ? 1 : 0;
            this.cPQconfig.Checked = this.set.UseCustomLimits;
            this.cbShowGraph.Checked = this.set.ShowGraph;
            this.cbShowGraphLegend.Checked = this.set.ShowGraphLegend;
            this.cbShowTable.Checked = this.set.ShowTable;
            this.cbShowHarmLimits.Checked = this.set.ShowHarmTable;
            this.cbShowEventTable.Checked = this.set.ShowDISDIP;
            this.cbZero.Text = this.set.ZeroValue;
            this.seOver.Value = this.set.MaxOver;
            this.seUnder.Value = this.set.MaxUnder;
            // Stored indexes outside 0..1 fall back to the first entry.
            this.cbSort.SelectedIndex = this.set.Sort < 2 ? this.set.Sort : 0;
            this.cbSelection.SelectedIndex = this.set.Selection < 2 ? this.set.Selection : 0;
            this.chkHideOK.Checked = this.set.HideOK;
            this.chkShowPQ.Checked = this.set.ShowSumPQ;
            this.chkShowUndervoltage.Checked = this.set.ShowSumUnder;
            this.chkShowOvervoltage.Checked = this.set.ShowSumOver;
            this.chkSummary.Checked = set.Summary;
            this.chkDetails.Checked = set.Details;
            string[] plus = set.plugs;
            // Everything is unchecked first so that plugins missing from plugs end up unchecked.
            // Names in plugs with no matching item are ignored.
            chkPlugins.UnCheckAll();
            if (plus != null && plus.Length > 0)
            {
                foreach (CheckedListBoxItem item in chkPlugins.Items)
                {
                    string str = (item.Value as StringLocal).str;
                    if (Array.Exists(plus, delegate (string p) { return p == str; }))
                        item.CheckState = CheckState.Checked;

                }
            }
        }

        public override void LoadSetting()
        {
            // Going through the setting property runs RefreshUI, so the controls show the stored
            // values before pqConf is loaded.
            this.setting = new Setting(this.regKey);
            if (File.Exists(LastPositionFile))
            {
                try
                {
                    FileStream stream = File.Open(LastPositionFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                    // If reading or parsing fails, the exception is only logged and pqConf keeps
                    // its previous value.
                    this.pqConf = QuadetorStructure.loadStructureFromStream(stream, typeof(SmpPqSettings)) as SmpPqSettings;
                    stream.Close();
                }
                catch (Exception ex)
                {
                    QUADETOR.LogFnc.LogDebug(ex);
                }
            }
        }
        /// <summary>
        /// The PQ limits file in the user's local application data folder, shared by LoadSetting
        /// and bPQconfig_Click.
        /// </summary>
        string LastPositionFile = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\ReportPQSetting.xml";

        private void bPQconfig_Click(object sender, EventArgs e)
        {
            SmpIdentifyDB db = new SmpIdentifyDB();
            SmpPqSettingsPanel sp;
            // The dialog always gets a fresh object: either defaults or a byte-array copy of the
            // current limits. Even if the dialog is cancelled, pqConf remains that new object.
            if (this.pqConf == null)
            {
                this.pqConf = new SmpPqSettings();
                this.pqConf.SetDefaultValues(false);
            }
            else
            {
                // NomU is read before the copy and written back afterwards, so the value in use
                // carries over to the copy.
                float nomu = this.pqConf.NomU;
                this.pqConf = new QUADETOR.Structures.SMP.SmpPqSettings(this.pqConf.toByteArray());
                this.pqConf.NomU = nomu;
            }
            SettingFormManaged sf = new SettingFormManaged(SettingFormManaged.EConfig.PQinstall, false, this.pqConf, db);
            sp = sf.aP as SmpPqSettingsPanel;
            if (sp != null)
                sp.ShowNomU();
            // On OK, the panel's result replaces pqConf and is written to LastPositionFile. Custom
            // limits are then switched on.
            if (sf.ShowDialog(this) == DialogResult.OK)
            {
                if (sp != null)
                    pqConf = sp.pqSettings;
                if (pqConf != null)
                {
                    try
                    {
                        FileStream stream = File.Create(LastPositionFile);
                        QuadetorStructure.saveStructureToStream(stream, this.pqConf);
                        stream.Close();
                    }
                    catch (Exception ex)
                    {
                        QUADETOR.LogFnc.LogDebug(ex);
                    }
                }
                this.cPQconfig.Checked = true;
            }
        }

        private void cPQDataSource_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cbShowGraph_CheckedChanged(object sender, EventArgs e)
        {
            // The legend option only applies while the graph is shown.
            this.cbShowGraphLegend.Enabled = this.cbShowGraph.Checked;
            CheckSome(sender);
        }

        private void cbShowTable_CheckedChanged(object sender, EventArgs e)
        {
            // Harmonic details depend on the table being shown.
            this.cbShowHarmLimits.Enabled = this.cbShowTable.Checked;
            CheckSome(sender);
        }

        private void cbShowEventTable_CheckedChanged(object sender, EventArgs e)
        {
            // The zero-replacement text is only used by the DISDIP table.
            this.cbZero.Enabled = this.cbShowEventTable.Checked;
            CheckSome(sender);
        }
        /// <summary>
        /// Keeps two rules. At least one of Summary and Details stays checked, and a checked
        /// section has at least one active item. Setting Checked fires that control's handler,
        /// which calls CheckSome again until both rules hold. Example: only Details is on, the
        /// table and event table are off, both counts are 0, and the user unchecks Graph. The
        /// sender is cbShowGraph, so cbShowEventTable is checked instead.
        /// </summary>
        private void CheckSome(object sender)
        {
            // When both sections are off, the one the user did not just touch is turned back on.
            // Unchecking Summary re-checks Details, and unchecking Details re-checks Summary.
            if (!this.chkDetails.Checked && !(this.chkSummary.Checked))
            {
                if (sender == chkSummary)
                    this.chkDetails.Checked = true;
                else
                    this.chkSummary.Checked = true;
            }
            // A nonzero overvoltage or undervoltage count also counts as active content for
            // Details.
            if (((this.cbShowGraph.Checked || this.cbShowTable.Checked || this.cbShowEventTable.Checked || this.seOver.Value > 0 || this.seUnder.Value > 0) && this.chkDetails.Checked)
                ||
                ((this.chkShowPQ.Checked || this.chkShowUndervoltage.Checked || this.chkShowOvervoltage.Checked) && this.chkSummary.Checked)
                 )
                return;
            // The item the user just unchecked is not re-checked. Summary falls back to
            // overvoltage when PQ statistics was the sender, and Details falls back to the event
            // table when Graph was the sender.
            if (this.chkSummary.Checked & sender != chkShowPQ)
                this.chkShowPQ.Checked = true;
            else
                if (this.chkSummary.Checked)
                this.chkShowOvervoltage.Checked = true;
            else
                if (sender != cbShowGraph)
                this.cbShowGraph.Checked = true;
            else
                this.cbShowEventTable.Checked = true;

        }

        /// <summary>
        /// Shared by seOver and seUnder, since setting either count to 0 can leave Details empty.
        /// </summary>
        private void seUnder_EditValueChanged(object sender, EventArgs e)
        {
            CheckSome(sender);
        }

        private void chkDetails_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the panel greys out every detail control without changing their values,
            // which RefreshSetting still saves.
            panelDetails.Enabled = this.chkDetails.Checked;
            CheckSome(sender);
        }

        private void chkSummary_CheckedChanged(object sender, EventArgs e)
        {
            panelSummary.Enabled = this.chkSummary.Checked;
            CheckSome(sender);
        }

        /// <summary>
        /// Shared by the PQ statistics, overvoltage and undervoltage check boxes.
        /// </summary>
        private void chkShowPQ_CheckedChanged(object sender, EventArgs e)
        {
            CheckSome(sender);
        }






    }
}
