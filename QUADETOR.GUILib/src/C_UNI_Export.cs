/*
 * Lets the user pick which sections of a configuration set to keep when exporting it. The
 * constructor copies the given UniversalConfigs and fills a checked list with one entry per
 * section. In edata mode the list is a fixed set of six sections. In config mode an entry appears
 * only when the configuration shows that section exists, through GUI ids, module state or
 * sentinel-valued keys. Each entry starts checked or unchecked from a value under the DAQ\Export
 * registry key, which defaults to 1. On OK, every section that is unchecked or not offered is
 * stripped from the copy, the check states are saved back to the registry, and the caller reads
 * the trimmed copy from uni.
 */
using DevExpress.XtraEditors;
using QUADETOR.Lib;
using QUADETOR.Structures;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Modal tool window; the OK button carries DialogResult.OK, so the caller can tell a confirmed
    /// export from Escape or Cancel.
    /// </summary>
    public class C_UNI_Export : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Picks which list the constructor builds and which Id and registry key set bOK_Click
        /// processes; only the second constructor assigns it, otherwise it keeps the enum's first
        /// value, config.
        /// </summary>
        public C_UNI_Export.Emode mode;
        /// <summary>
        /// Working configuration that bOK_Click trims; a new instance is built from the constructor
        /// argument, and removals act on this instance's lists, so the caller reads the result from
        /// here after OK.
        /// </summary>
        public UniversalConfigs uni;
        private IContainer components;
        private SimpleButton bOK;
        private CheckedListBoxControl listC;
        private SimpleButton simpleButton1;
        private SimpleButton simpleButton2;
        private SimpleButton simpleButton3;

        /// <summary>
        /// Leaves uni null and the list as the designer created it, empty.
        /// </summary>
        public C_UNI_Export()
        {
            InitializeComponent();
            this.Translate();
        }

        public C_UNI_Export(UniversalConfigs uni, C_UNI_Export.Emode mode)
        {
            this.InitializeComponent();
            this.Translate();
            // Removals in bOK_Click act on this new instance rather than on the object the caller
            // passed in.
            this.uni = new UniversalConfigs(uni);
            this.mode = mode;
            if (mode == C_UNI_Export.Emode.edata)
            {
                this.listC.Items.Clear();
                // A default of 1 means a section the user has never exported before starts
                // checked.
                this.listC.Items.Add(new C_UNI_Export.CItem("EL", GlobalTR.ElectricityMeter, RegENVIS.Read("DAQ\\Export", "ED_EL", 1) == 1));
                this.listC.Items.Add(new C_UNI_Export.CItem("IO", GlobalTR.InputOutput, RegENVIS.Read("DAQ\\Export", "ED_IO", 1) == 1));
                this.listC.Items.Add(new C_UNI_Export.CItem("HM", GlobalTR.HourMeter, RegENVIS.Read("DAQ\\Export", "ED_HM", 1) == 1));
                this.listC.Items.Add(new C_UNI_Export.CItem("RCM", "RCM", RegENVIS.Read("DAQ\\Export", "ED_RCM", 1) == 1));
                this.listC.Items.Add(new C_UNI_Export.CItem("RVC", "RVC", RegENVIS.Read("DAQ\\Export", "ED_RVC", 1) == 1));
                this.listC.Items.Add(new C_UNI_Export.CItem("General", GlobalTR.General, RegENVIS.Read("DAQ\\Export", "ED_General", 1) == 1));
                // Adding a CItem does not tick its row, so each item's Check flag is copied into
                // the row's CheckState here; after this, only CheckState matters.
                for (int index = 0; index < this.listC.Items.Count; ++index)
                {
                    if (((C_UNI_Export.CItem)this.listC.Items[index].Value).Check)
                        this.listC.Items[index].CheckState = CheckState.Checked;
                }
            }
            else
            {
                // The Active and Supported values of the Modules config are read only to feed
                // C_UNI_Modules.GetState for the oscillogram entry below.
                int modulesIc = uni.GetConfIC("Modules");
                int active = uni.GetValue<int>(modulesIc, "Active", 0);
                int supported = uni.GetValue<int>(modulesIc, "Supported", 0);
                List<int> guiIds = new List<int>();
                // Scans keys GUI_0 to GUI_19 of config 0 and collects every nonzero value; for
                // example, GUI_3 = 2 adds 2, which later offers the General entry.
                for (int idx = 0; idx < 20; ++idx)
                {
                    int guiId = uni.GetValue<int>(0, "GUI_" + idx, 0);
                    if (guiId != 0)
                        guiIds.Add(guiId);
                }
                string suffix;
                this.listC.Items.Clear();
                // Either id 1 or id 10 yields the single Install entry, so it is never listed
                // twice.
                if (guiIds.Contains(1) || guiIds.Contains(10))
                    this.listC.Items.Add(new C_UNI_Export.CItem("Install", GlobalTR.Install, RegENVIS.Read("DAQ\\Export", "Install", 1) == 1));
                // The suffix only extends the label of the General entry; its Id stays "General".
                // For example, ids 2, 13 and 20 give the label Aggregation + ", " + Time + ",
                // Notes".
                if (guiIds.Contains(13))
                    suffix = ", " + GlobalTR.Time;
                else
                    suffix = "";
                if (guiIds.Contains(20))
                    suffix += ", Notes";
                if (guiIds.Contains(2))
                    this.listC.Items.Add(new C_UNI_Export.CItem("General", GlobalTR.Aggregation + suffix, RegENVIS.Read("DAQ\\Export", "General", 1) == 1));
                if (guiIds.Contains(3))
                    this.listC.Items.Add(new C_UNI_Export.CItem("Communication", GlobalTR.Communication, RegENVIS.Read("DAQ\\Export", "Communication", 1) == 1));
                if (guiIds.Contains(7))
                {
                    this.listC.Items.Add(new C_UNI_Export.CItem("InputOutput", GlobalTR.IOManagement, RegENVIS.Read("DAQ\\Export", "InputOutput", 1) == 1));
                    this.listC.Items.Add(new C_UNI_Export.CItem("CommMaster", GlobalTR.IOManagement + " (COM)", RegENVIS.Read("DAQ\\Export", "CommMaster", 1) == 1));
                }
                if (guiIds.Contains(12))
                    this.listC.Items.Add(new C_UNI_Export.CItem("Display", GlobalTR.Display, RegENVIS.Read("DAQ\\Export", "Display", 1) == 1));
                // Offered only when GetState for index 1 returns 0, independent of the GUI id
                // list.
                if (C_UNI_Modules.GetState(supported, active, 1) == 0)
                    this.listC.Items.Add(new C_UNI_Export.CItem("GeneralOscillogram", GlobalTR.GeneralOscillograms, RegENVIS.Read("DAQ\\Export", "GeneralOscillogram", 1) == 1));
                if (guiIds.Contains(11))
                    this.listC.Items.Add(new C_UNI_Export.CItem("Modules", GlobalTR.Memory, RegENVIS.Read("DAQ\\Export", "Modules", 1) == 1));
                if (guiIds.Contains(24))
                    this.listC.Items.Add(new C_UNI_Export.CItem("LocalBus", GlobalTR.LocalBus, RegENVIS.Read("DAQ\\Export", "LocalBus", 1) == 1));
                if (guiIds.Contains(4))
                    this.listC.Items.Add(new C_UNI_Export.CItem("Archive", GlobalTR.Archive, RegENVIS.Read("DAQ\\Export", "Archive", 1) == 1));
                // Presence is tested by sentinel: a missing Interval key returns the default -1,
                // so no Histogram entry is added.
                if (uni.GetValue<int>(uni.GetConfIC("Histogram"), "Interval", -1) != -1)
                    this.listC.Items.Add(new C_UNI_Export.CItem("Histogram", "Histogram", RegENVIS.Read("DAQ\\Export", "Histogram", 1) == 1));
                if (guiIds.Contains(5))
                    this.listC.Items.Add(new C_UNI_Export.CItem("Elmeter", GlobalTR.ElectricityMeter, RegENVIS.Read("DAQ\\Export", "Elmeter", 1) == 1));
                if (guiIds.Contains(8))
                    this.listC.Items.Add(new C_UNI_Export.CItem("PowerQuality", GlobalTR.PowerQuality, RegENVIS.Read("DAQ\\Export", "PowerQuality", 1) == 1));
                if (guiIds.Contains(14))
                    this.listC.Items.Add(new C_UNI_Export.CItem("HDO", GlobalTR.RCS, RegENVIS.Read("DAQ\\Export", "HDO", 1) == 1));
                if (guiIds.Contains(17))
                    this.listC.Items.Add(new C_UNI_Export.CItem("Sampler", GlobalTR.Sampler, RegENVIS.Read("DAQ\\Export", "Sampler", 1) == 1));
                if (uni.GetValue<int>(uni.GetConfIC("ModbusMaster"), "Value_CNT", -1) != -1)
                    this.listC.Items.Add(new C_UNI_Export.CItem("ModbusMaster", GlobalTR.ModbusMaster, RegENVIS.Read("DAQ\\Export", "ModbusMaster", 1) == 1));
                // Same sentinel test on an array value: only the first element of Npp is checked
                // against -1.
                if (uni.GetValue<int[]>(uni.GetConfIC("Unbalance"), "Npp", new int[2] { -1, -1 })[0] != -1)
                    this.listC.Items.Add(new C_UNI_Export.CItem("Unbalance", "V-dip", RegENVIS.Read("DAQ\\Export", "Unbalance", 1) == 1));
                if (guiIds.Contains(16))
                    this.listC.Items.Add(new C_UNI_Export.CItem("Device", GlobalTR.PFC, RegENVIS.Read("DAQ\\Export", "Device", 1) == 1));
                // Same seeding of CheckState from the registry-derived Check flag as in edata
                // mode.
                for (int index = 0; index < this.listC.Items.Count; ++index)
                {
                    if (((C_UNI_Export.CItem)this.listC.Items[index].Value).Check)
                        this.listC.Items[index].CheckState = CheckState.Checked;
                }
            }
        }

        /// <summary>
        /// Called after InitializeComponent in both constructors, so these translated texts replace
        /// the designer's English captions.
        /// </summary>
        private void Translate()
        {
            this.Text = GlobalTR.Export;
            this.bOK.Text = GlobalTR.OK;
            this.simpleButton1.Text = GlobalTR.SelectNone;
            this.simpleButton2.Text = GlobalTR.SelectAll;
            this.simpleButton3.Text = GlobalTR.Cancel;
        }

        /// <summary>
        /// GetConfIC returning 0 is treated as "no such section", and nothing is removed. Otherwise
        /// every config entry whose idx matches and every data entry whose ic matches is deleted.
        /// Both loops run backwards so that RemoveAt does not shift an unvisited element into the
        /// current index; for example, with matches at 3 and 4, going down removes 4 then 3 without
        /// skipping either.
        /// </summary>
        private void Remove(string name)
        {
            int confIc = this.uni.GetConfIC(name);
            if (confIc == 0)
                return;
            for (int index = this.uni.lInfoConfig.Count - 1; index >= 0; --index)
            {
                if (this.uni.lInfoConfig[index].idx == confIc)
                    this.uni.lInfoConfig.RemoveAt(index);
            }
            for (int index = this.uni.lInfoData.Count - 1; index >= 0; --index)
            {
                if (this.uni.lInfoData[index].ic == confIc)
                    this.uni.lInfoData.RemoveAt(index);
            }
        }

        /// <summary>
        /// Returns true when the Id is in the list and unchecked, and also when the Id is not in
        /// the list at all. Sections that were never offered are therefore stripped too. Only the
        /// first item with a matching Id is checked.
        /// </summary>
        private bool RemoveItem(string n)
        {
            for (int index = 0; index < this.listC.Items.Count; ++index)
            {
                if (((C_UNI_Export.CItem)this.listC.Items[index].Value).Id == n)
                    return this.listC.Items[index].CheckState != CheckState.Checked;
            }
            return true;
        }

        /// <summary>
        /// Guards the registry writes so that a section not offered this time keeps its previously
        /// saved preference instead of being overwritten with 0.
        /// </summary>
        private bool PresentItem(string n)
        {
            for (int index = 0; index < this.listC.Items.Count; ++index)
            {
                if (((C_UNI_Export.CItem)this.listC.Items[index].Value).Id == n)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Runs before the dialog closes with OK. Every section is first removed from uni where
        /// RemoveItem says so, and only then are the check states of listed items written to the
        /// registry. The early returns only skip the final registry write.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            if (this.mode == C_UNI_Export.Emode.edata)
            {
                if (this.RemoveItem("EL"))
                    this.Remove("EL");
                if (this.RemoveItem("IO"))
                    this.Remove("IO");
                if (this.RemoveItem("HM"))
                    this.Remove("HM");
                if (this.RemoveItem("RCM"))
                    this.Remove("RCM");
                if (this.RemoveItem("RVC"))
                    this.Remove("RVC");
                if (this.RemoveItem("General"))
                    this.Remove("General");
                if (this.PresentItem("EL"))
                    RegENVIS.writeInt("DAQ\\Export", "ED_EL", this.RemoveItem("EL") ? 0 : 1);
                if (this.PresentItem("IO"))
                    RegENVIS.writeInt("DAQ\\Export", "ED_IO", this.RemoveItem("IO") ? 0 : 1);
                if (this.PresentItem("HM"))
                    RegENVIS.writeInt("DAQ\\Export", "ED_HM", this.RemoveItem("HM") ? 0 : 1);
                if (this.PresentItem("RCM"))
                    RegENVIS.writeInt("DAQ\\Export", "ED_RCM", this.RemoveItem("RCM") ? 0 : 1);
                if (this.PresentItem("RVC"))
                    RegENVIS.writeInt("DAQ\\Export", "ED_RVC", this.RemoveItem("RVC") ? 0 : 1);
                if (!this.PresentItem("General"))
                    return;
                RegENVIS.writeInt("DAQ\\Export", "ED_General", this.RemoveItem("General") ? 0 : 1);
            }
            else
            {
                // Users has no list entry and is stripped from every config-mode export.
                this.Remove("Users");
                if (this.RemoveItem("Install"))
                    this.Remove("Install");
                if (this.RemoveItem("General"))
                    this.Remove("General");
                if (this.RemoveItem("Display"))
                    this.Remove("Display");
                if (this.RemoveItem("Communication"))
                    this.Remove("Communication");
                if (this.RemoveItem("Elmeter"))
                    this.Remove("Elmeter");
                if (this.RemoveItem("InputOutput"))
                    this.Remove("InputOutput");
                if (this.RemoveItem("CommMaster"))
                    this.Remove("CommMaster");
                if (this.RemoveItem("Archive"))
                    this.Remove("Archive");
                // GeneralOscillogram is offered according to module state rather than a GUI id,
                // yet it is removed the same way when not ticked.
                if (this.RemoveItem("GeneralOscillogram"))
                    this.Remove("GeneralOscillogram");
                if (this.RemoveItem("PowerQuality"))
                    this.Remove("PowerQuality");
                if (this.RemoveItem("HDO"))
                    this.Remove("HDO");
                if (this.RemoveItem("Modules"))
                    this.Remove("Modules");
                if (this.RemoveItem("LocalBus"))
                    this.Remove("LocalBus");
                if (this.RemoveItem("Sampler"))
                    this.Remove("Sampler");
                if (this.RemoveItem("ModbusMaster"))
                    this.Remove("ModbusMaster");
                if (this.RemoveItem("Histogram"))
                    this.Remove("Histogram");
                if (this.RemoveItem("Unbalance"))
                    this.Remove("Unbalance");
                if (this.RemoveItem("Device"))
                    this.Remove("Device");
                // From here on only registry keys change; uni is already trimmed.
                if (this.PresentItem("Install"))
                    RegENVIS.writeInt("DAQ\\Export", "Install", this.RemoveItem("Install") ? 0 : 1);
                if (this.PresentItem("General"))
                    RegENVIS.writeInt("DAQ\\Export", "General", this.RemoveItem("General") ? 0 : 1);
                if (this.PresentItem("Display"))
                    RegENVIS.writeInt("DAQ\\Export", "Display", this.RemoveItem("Display") ? 0 : 1);
                if (this.PresentItem("Communication"))
                    RegENVIS.writeInt("DAQ\\Export", "Communication", this.RemoveItem("Communication") ? 0 : 1);
                if (this.PresentItem("Elmeter"))
                    RegENVIS.writeInt("DAQ\\Export", "Elmeter", this.RemoveItem("Elmeter") ? 0 : 1);
                if (this.PresentItem("InputOutput"))
                    RegENVIS.writeInt("DAQ\\Export", "InputOutput", this.RemoveItem("InputOutput") ? 0 : 1);
                if (this.PresentItem("CommMaster"))
                    RegENVIS.writeInt("DAQ\\Export", "CommMaster", this.RemoveItem("CommMaster") ? 0 : 1);
                if (this.PresentItem("Archive"))
                    RegENVIS.writeInt("DAQ\\Export", "Archive", this.RemoveItem("Archive") ? 0 : 1);
                if (this.PresentItem("GeneralOscillogram"))
                    RegENVIS.writeInt("DAQ\\Export", "GeneralOscillogram", this.RemoveItem("GeneralOscillogram") ? 0 : 1);
                if (this.PresentItem("PowerQuality"))
                    RegENVIS.writeInt("DAQ\\Export", "PowerQuality", this.RemoveItem("PowerQuality") ? 0 : 1);
                if (this.PresentItem("HDO"))
                    RegENVIS.writeInt("DAQ\\Export", "HDO", this.RemoveItem("HDO") ? 0 : 1);
                if (this.PresentItem("Modules"))
                    RegENVIS.writeInt("DAQ\\Export", "Modules", this.RemoveItem("Modules") ? 0 : 1);
                if (this.PresentItem("LocalBus"))
                    RegENVIS.writeInt("DAQ\\Export", "LocalBus", this.RemoveItem("LocalBus") ? 0 : 1);
                if (this.PresentItem("Sampler"))
                    RegENVIS.writeInt("DAQ\\Export", "Sampler", this.RemoveItem("Sampler") ? 0 : 1);
                if (this.PresentItem("ModbusMaster"))
                    RegENVIS.writeInt("DAQ\\Export", "ModbusMaster", this.RemoveItem("ModbusMaster") ? 0 : 1);
                if (this.PresentItem("Histogram"))
                    RegENVIS.writeInt("DAQ\\Export", "Histogram", this.RemoveItem("Histogram") ? 0 : 1);
                if (this.PresentItem("Unbalance"))
                    RegENVIS.writeInt("DAQ\\Export", "Unbalance", this.RemoveItem("Unbalance") ? 0 : 1);
                if (!this.PresentItem("Device"))
                    return;
                RegENVIS.writeInt("DAQ\\Export", "Device", this.RemoveItem("Device") ? 0 : 1);
            }
        }

        /// <summary>
        /// Form.KeyPreview is set in InitializeComponent, so Escape reaches the form even while the
        /// list has focus; closing this way bypasses bOK_Click, leaving uni and the registry
        /// unchanged.
        /// </summary>
        private void C_UNI_Export_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Escape)
                return;
            this.Close();
        }

        /// <summary>
        /// Only the check marks change; nothing is removed or saved until OK.
        /// </summary>
        private void bNone_Click(object sender, EventArgs e)
        {
            for (int index = 0; index < this.listC.Items.Count; ++index)
                this.listC.Items[index].CheckState = CheckState.Unchecked;
        }

        /// <summary>
        /// Ticks every row, including entries that started unchecked from the registry.
        /// </summary>
        private void bAll_Click(object sender, EventArgs e)
        {
            for (int index = 0; index < this.listC.Items.Count; ++index)
                this.listC.Items[index].CheckState = CheckState.Checked;
        }

        /// <summary>
        /// Closes without running bOK_Click, so neither uni nor the registry is touched.
        /// </summary>
        private void simpleButton3_Click(object sender, EventArgs e) => this.Close();

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The OK button is also the AcceptButton, so pressing Enter runs bOK_Click and then closes
        /// the form with DialogResult.OK. CheckOnClick lets a single click toggle a row.
        /// </summary>
        private void InitializeComponent()
        {
            this.bOK = new SimpleButton();
            this.listC = new CheckedListBoxControl();
            this.simpleButton1 = new SimpleButton();
            this.simpleButton2 = new SimpleButton();
            this.simpleButton3 = new SimpleButton();
            ((ISupportInitialize)this.listC).BeginInit();
            this.SuspendLayout();
            this.bOK.Anchor = AnchorStyles.Bottom;
            this.bOK.DialogResult = DialogResult.OK;
            this.bOK.Location = new Point(12, 355);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(75, 23);
            this.bOK.TabIndex = 5;
            this.bOK.Text = "OK";
            this.bOK.Click += new EventHandler(this.bOK_Click);
            this.listC.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listC.CheckOnClick = true;
            this.listC.Location = new Point(12, 33);
            this.listC.Name = "listC";
            this.listC.Size = new Size(192, 316);
            this.listC.TabIndex = 13;
            this.simpleButton1.Location = new Point(12, 4);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new Size(94, 23);
            this.simpleButton1.TabIndex = 14;
            this.simpleButton1.Text = "Select none";
            this.simpleButton1.Click += new EventHandler(this.bNone_Click);
            this.simpleButton2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.simpleButton2.Location = new Point(110, 4);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new Size(94, 23);
            this.simpleButton2.TabIndex = 15;
            this.simpleButton2.Text = "Select all";
            this.simpleButton2.Click += new EventHandler(this.bAll_Click);
            this.simpleButton3.Anchor = AnchorStyles.Bottom;
            this.simpleButton3.Location = new Point(129, 355);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new Size(75, 23);
            this.simpleButton3.TabIndex = 16;
            this.simpleButton3.Text = "Cancel";
            this.simpleButton3.Click += new EventHandler(this.simpleButton3_Click);
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(216, 384);
            this.Controls.Add(this.simpleButton3);
            this.Controls.Add(this.simpleButton2);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.listC);
            this.Controls.Add(this.bOK);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "C_UNI_Export";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Export";
            this.KeyDown += new KeyEventHandler(this.C_UNI_Export_KeyDown);
            ((ISupportInitialize)this.listC).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Value stored in each list row: Id is the key shared by the registry value and the config
        /// section name, and Name is the text the row displays.
        /// </summary>
        public class CItem
        {
            /// <summary>
            /// Initial state only, taken from the registry; the row's CheckState is what bOK_Click
            /// reads.
            /// </summary>
            public bool Check;
            public string Name;
            public string Id;

            public CItem(string Id, string Name, bool Check)
            {
                this.Id = Id;
                this.Name = Name;
                this.Check = Check;
            }

            /// <summary>
            /// The list control shows this text for the row, so the translated label appears rather
            /// than the Id.
            /// </summary>
            public override string ToString() => this.Name;
        }

        /// <summary>
        /// config builds the section list from the configuration's contents and saves it under
        /// plain keys; edata uses the fixed list and keys prefixed with ED_.
        /// </summary>
        public enum Emode
        {
            config,
            edata,
        }
    }
}
