/*
 * Lets the user pick a firmware file, decodes its 100-byte header into type, file version,
 * firmware version and hardware labels, and sends that path to Manager.AUpgrade for every device
 * in the tree. InitializeManager must run first, because validation reads td.ListD[0].devM and the
 * upgrade click calls through m. Choosing a file through the editor button or the title label only
 * sets bSelectFrm.Text. The TextChanged handler then does all the checking and decides whether
 * bUpgrade is enabled. Each change of that enabled state switches the button's text color through
 * EnabledChanged.
 */
namespace DashBoard3 {
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Mask;
    using static QUADETOR.Structures.UniversalConfigs;
    using cab;
    using QUADETOR.Lib;
    using QUADETOR;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Panel that checks a firmware file's header against the listed devices and then starts the
    /// upgrade on all of them.
    /// </summary>
    public class UpgradeControl : UserControl {
        /// <summary>
        /// Assigned only in InitializeManager, and bUpgrade_Click calls AUpgrade on it, so
        /// InitializeManager must run before the upgrade button can be used.
        /// </summary>
        public Manager m;
        private IContainer components = null;
        private PanelControl panelControl1;
        private LabelControl lUpgrade;
        private PanelControl panelControl2;
        private SimpleButton bUpgrade;
        /// <summary>
        /// Public so the host can reach it. Its ListD is the device list that both validation
        /// (first entry only) and the upgrade loop (every entry) read.
        /// </summary>
        public DeviceTreeList td;
        private LabelControl lselectfrm;
        private ButtonEdit bSelectFrm;
        private LabelControl lnFileType;
        private LabelControl lHW;
        private LabelControl lSVN;
        private LabelControl lFV;
        private LabelControl lnHW;
        private LabelControl lnSVN;
        private LabelControl lnFileVersion;
        private LabelControl lFT;

        /// <summary>
        /// Runs after InitializeComponent, so these resource strings replace the designer texts.
        /// lnHW is not set here and keeps the designer's "HW:".
        /// </summary>
        private void Translate() {
            this.bUpgrade.Text = Resources.GlobalTR.Upgrade_INF;
            this.lnFileType.Text = Resources.GlobalTR.FileType + ":";
            this.lnFileVersion.Text = Resources.GlobalTR.FileVersion + ":";
            this.lnSVN.Text = Resources.GlobalTR.FirmwareVersion + ":";
            this.lselectfrm.Text = Resources.GlobalTR.SelectFirmware;
            this.lUpgrade.Text = Resources.GlobalTR.UpgradeDevices;
        }

        public UpgradeControl() {
            this.InitializeComponent();
            this.Translate();
            // This raises EnabledChanged, which turns off the DarkGreen text from the start. Only
            // a file that passes the header checks in bSelectFrm_TextChanged turns the button back
            // on.
            this.bUpgrade.Enabled = false;
        }

        /// <summary>
        /// ListD is rebuilt as a new list, so later changes to the caller's list do not reach the
        /// tree. Dragging is switched off.
        /// </summary>
        public void InitializeManager(Manager m, DeviceTreeList tl, List<Device> list) {
            this.m = m;
            this.td.InitializeManager(m);
            this.td.LoadTreelist(tl);
            this.td.tlDevices.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.None;
            this.td.tlDevices.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.td.tlDevices.OptionsSelection.EnableAppearanceFocusedRow = false;
            // The note column is locked so the tree here only shows devices and never edits them.
            this.td.cNote.OptionsColumn.ReadOnly = true;
            this.td.cNote.OptionsColumn.AllowEdit = false;
            this.td.SynTreeList = false;
            this.td.ListD = new List<Device>();
            foreach (Device d in list) {
                this.td.ListD.Add(d);
            }
            this.td.CreateTreeNodes(false);
            this.td.RefreshTreeList();
            this.td.tlDevices.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            // A VisibleIndex of -1 means the note column is hidden, so focus goes to cDT instead.
            if (this.td.cNote.VisibleIndex != -1) {
                this.td.tlDevices.FocusedColumn = this.td.cNote;
            }
            else {
                this.td.tlDevices.FocusedColumn = this.td.cDT;
            }
        }

        /// <summary>
        /// Handler for the editor's single button. It only sets the path text, and validation
        /// happens in the TextChanged handler.
        /// </summary>
        private void bSelectFrm_ButtonClick(object sender, ButtonPressedEventArgs e) {
            try {
                OpenFileDialog myOpenFileDialog = new OpenFileDialog();
                // Both extensions are allowed because the TextChanged handler reads a plain .frm
                // directly and searches a .cab for a matching .frm inside it.
                myOpenFileDialog.Filter = "frm files|*.frm;*.cab";
                // The dialog is disposed on both the cancel path and the accept path.
                if (myOpenFileDialog.ShowDialog() != DialogResult.OK) {
                    myOpenFileDialog.Dispose();
                    return;
                }
                // Setting Text raises TextChanged, which validates the file and updates the
                // labels.
                this.bSelectFrm.Text = myOpenFileDialog.FileName;
                myOpenFileDialog.Dispose();
            }
            catch (Exception) {
            }
        }

        private void lselectfrm_Click(object sender, EventArgs e) {
            // Null arguments are fine because the handler never reads them.
            this.bSelectFrm_ButtonClick(null, null);
        }

        private void bSelectFrm_TextChanged(object sender, EventArgs e) {
            try {
                // TextChanged also fires for typed text. A path that does not exist skips this
                // block, disables the upgrade and ends in the N/A reset at the bottom.
                if (File.Exists(this.bSelectFrm.Text)) {
                    // Every path below sets Enabled explicitly, so this early value does not
                    // decide the final state.
                    this.bUpgrade.Enabled = true;
                    // All header offsets read below, up to 75, lie inside this buffer. It stays
                    // all zeros when no header is read, for example when the first device's uni is
                    // null.
                    byte[] firstlineDecoded = new byte[100];
                    // EndsWith is case-sensitive here, so a name ending in .CAB takes the
                    // plain-file path.
                    if (this.bSelectFrm.Text.EndsWith(".cab")) {
                        // Every check uses only the first listed device. An empty list throws, and
                        // the catch disables the upgrade.
                        if (this.td.ListD[0].devM.uni != null) {
                            // Information data is fetched on demand so that BootloaderVersion2 can
                            // be read.
                            if (this.td.ListD[0].devM.uni.lInfoData.Count == 0) {
                                this.td.ListD[0].devM.uni.UpdateConfig(EDataType.Information);
                            }
                            // Integer division keeps only the high byte of BootloaderVersion2. For
                            // example, 773 (0x0305) gives 3. A result of 0 skips the archive scan,
                            // so the buffer stays zeroed.
                            int bl_v2 = this.td.ListD[0].devM.uni.GetValue<int>(1, "BootloaderVersion2", 0) / 256;
                            if (bl_v2 != 0) {
                                // Members are checked in the order the archive lists them. The
                                // extension test is case-sensitive, like the .cab test above.
                                IList<CabFileInfo> files = new CabInfo(this.bSelectFrm.Text).GetFiles();
                                for (int i = 0; i < files.Count; i++) {
                                    if (files[i].Name.EndsWith(".frm")) {
                                        System.IO.Stream s = files[i].OpenRead();
                                        if (s.Length > 1024L) {
                                            QUADETOR.Lib.UpgradeDevice.ReadFull(s, firstlineDecoded, 100);
                                        }
                                        // The stream is closed before the comparison, which only
                                        // reads the bytes already copied into the buffer.
                                        s.Close();
                                        s.Dispose();
                                        // The scan stops at the first .frm whose byte 50 equals
                                        // that high byte. If none matches, the buffer holds the
                                        // header of the last .frm longer than 1024 bytes that was
                                        // read.
                                        if (firstlineDecoded[50] == bl_v2) {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else {
                        // FileShare.Read lets other readers open the file while the header is
                        // read.
                        BinaryReader bReader = new BinaryReader(System.IO.File.Open(this.bSelectFrm.Text, FileMode.Open, FileAccess.Read, FileShare.Read));
                        // Files of 1024 bytes or less are not read, and the buffer keeps its
                        // zeroed contents.
                        if (bReader.BaseStream.Length > 1024L) {
                            // The length is over 1024 here, so ReadBytes returns a full 100-byte
                            // array that replaces the zeroed one.
                            firstlineDecoded = bReader.ReadBytes(100);
                        }
                        bReader.Close();
                    }
                    if (firstlineDecoded.Length >= 100) {
                        int fileHwVer = 0;
                        int fileSVN = 0;
                        int iFRMVersion = 0;
                        // The header is read unless it carries all three old-format marks
                        // ('S', 16, 129). Such a file goes to the else branch, which shows
                        // Incompatible File and disables the upgrade.
                        if (firstlineDecoded[12] != 83 || firstlineDecoded[15] != 16 || firstlineDecoded[18] != 129) {
                            // Offset 64 is read as the file version only behind this fixed
                            // three-byte sequence at offsets 61 to 63. Without it the version
                            // stays 0 and the N/A path below runs.
                            if(firstlineDecoded[61] == 0x69 && firstlineDecoded[62] == 22 && firstlineDecoded[63] == 18) { 
                                iFRMVersion = firstlineDecoded[64]; 
                            }
                            // A marked header with 0 at offset 64 also fails this test and shows
                            // N/A versions.
                            if (iFRMVersion >= 1) {
                                // The firmware version is big-endian in offsets 70 and 71. For
                                // example, bytes 0x01 and 0x2C give 300.
                                fileSVN = (firstlineDecoded[70] * 256) + firstlineDecoded[71];
                                // The hardware version is one byte, so it is shown as 0 to 255.
                                fileHwVer = firstlineDecoded[75];
                                //Check File Type
                                if (CIdentification.GetGroupID(this.td.ListD[0].devM) != firstlineDecoded[50]) {
                                    // Byte 50 is compared with the group ID of the first device. A
                                    // mismatch names both groups in red but leaves the upgrade
                                    // enabled.
                                    this.lFT.Text = CIdentificationI.GetNameByID(firstlineDecoded[50]) + " Incompatible " + CIdentificationI.GetNameByID(CIdentification.GetGroupID(this.td.ListD[0].devM));
                                    this.lFT.ForeColor = Color.Red;
                                }
                                else {
                                    // A matching group shows only the file's group name, in black.
                                    this.lFT.Text = CIdentificationI.GetNameByID(firstlineDecoded[50]);
                                    this.lFT.ForeColor = Color.Black;
                                }

                                //Check File Version

                                this.lFV.Text = iFRMVersion.ToString();
                                this.lFV.ForeColor = Color.Black;


                                //Check SVN and HW Version

                                this.lSVN.Text = fileSVN.ToString();
                                this.lSVN.ForeColor = Color.Black;

                                this.lHW.Text = fileHwVer.ToString();
                                this.lHW.ForeColor = Color.Black;

                                // The flag is already true from the start of the method. Setting
                                // it again keeps this path's result explicit.
                                this.bUpgrade.Enabled = true;
                                // Returning here skips the N/A reset at the end of the method.
                                return;

                            }
                            // A file without a version marker still gets its type checked, but its
                            // versions show N/A.
                            if (CIdentification.GetGroupID(this.td.ListD[0].devM) != firstlineDecoded[50]) {
                                this.lFT.Text = CIdentificationI.GetNameByID(firstlineDecoded[50]) + " Incompatible " + CIdentificationI.GetNameByID(CIdentification.GetGroupID(this.td.ListD[0].devM));
                                this.lFT.ForeColor = Color.Red;
                            }
                            else {
                                this.lFT.Text = CIdentificationI.GetNameByID(firstlineDecoded[50]);
                                this.lFT.ForeColor = Color.Black;
                            }


                            //Check File Version

                            this.lFV.Text = "N/A";
                            this.lFV.ForeColor = Color.Black;


                            //Check SVN and HW Version

                            this.lSVN.Text = "N/A";
                            this.lSVN.ForeColor = Color.Black;

                            this.lHW.Text = "N/A";
                            this.lHW.ForeColor = Color.Black;

                            this.bUpgrade.Enabled = true;
                            return;
                        }
                        else {
                            //Check File Type
                            lFT.Text = "Incompatible File";
                            lFT.ForeColor = Color.Red;

                            //Check File Version

                            this.lFV.Text = "N/A";
                            this.lFV.ForeColor = Color.Black;


                            //Check SVN and HW Version

                            this.lSVN.Text = "N/A";
                            this.lSVN.ForeColor = Color.Black;

                            this.lHW.Text = "N/A";
                            this.lHW.ForeColor = Color.Black;
                            this.bUpgrade.Enabled = false;
                            return;
                        }
                    }

                    //Check File Size

                    lFT.Text = "Incompatible File";
                    lFT.ForeColor = Color.Red;

                    //Check File Version

                    this.lFV.Text = "N/A";
                    this.lFV.ForeColor = Color.Black;


                    //Check SVN and HW Version

                    this.lSVN.Text = "N/A";
                    this.lSVN.ForeColor = Color.Black;

                    this.lHW.Text = "N/A";
                    this.lHW.ForeColor = Color.Black;
                    this.bUpgrade.Enabled = false;
                    return;

                }
                // Reached only when the path does not exist. Control then falls through to the
                // reset below.
                this.bUpgrade.Enabled = false;
            }
            catch (Exception) {
                // Covers an empty ListD, unreadable files and archive errors. The reset below then
                // clears labels left from a previously chosen file.
                this.bUpgrade.Enabled = false;
            }
            //Check File Type
            lFT.Text = "N/A";
            lFT.ForeColor = Color.Black;

            //Check File Version

            this.lFV.Text = "N/A";
            this.lFV.ForeColor = Color.Black;


            //Check SVN and HW Version

            this.lSVN.Text = "N/A";
            this.lSVN.ForeColor = Color.Black;

            this.lHW.Text = "N/A";
            this.lHW.ForeColor = Color.Black;
            this.bUpgrade.Enabled = false;
        }

        /// <summary>
        /// Fires for every enable change, including the disable in the constructor.
        /// </summary>
        private void bUpgrade_EnabledChanged(object sender, EventArgs e) {
            // The designer's DarkGreen text is applied only while the button is enabled. Otherwise
            // the default disabled look is used.
            this.bUpgrade.Appearance.Options.UseForeColor = this.bUpgrade.Enabled;
        }

        /// <summary>
        /// Reads the current path text. Any edit to that text revalidates first through
        /// TextChanged, so the button state always reflects the latest path.
        /// </summary>
        private void bUpgrade_Click(object sender, EventArgs e) {
            foreach (Device d in this.td.ListD) {
                // Each device gets the same file path, although the file was checked only against
                // the first device.
                this.m.AUpgrade(d, this.bSelectFrm.Text, true);
            }
        }

        /// <summary>
        /// components is never assigned in InitializeComponent, so it stays null and only the base
        /// disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the header label, the device tree and the bottom panel with the file editor,
        /// result labels and upgrade button. It wires ButtonClick and TextChanged on bSelectFrm,
        /// Click on lselectfrm, and EnabledChanged and Click on bUpgrade. The DarkGreen fore color
        /// set here is what bUpgrade_EnabledChanged turns on and off.
        /// </summary>
        private void InitializeComponent() {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lUpgrade = new DevExpress.XtraEditors.LabelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.lHW = new DevExpress.XtraEditors.LabelControl();
            this.lSVN = new DevExpress.XtraEditors.LabelControl();
            this.lFV = new DevExpress.XtraEditors.LabelControl();
            this.lnHW = new DevExpress.XtraEditors.LabelControl();
            this.lnSVN = new DevExpress.XtraEditors.LabelControl();
            this.lnFileVersion = new DevExpress.XtraEditors.LabelControl();
            this.lFT = new DevExpress.XtraEditors.LabelControl();
            this.lnFileType = new DevExpress.XtraEditors.LabelControl();
            this.lselectfrm = new DevExpress.XtraEditors.LabelControl();
            this.bSelectFrm = new DevExpress.XtraEditors.ButtonEdit();
            this.bUpgrade = new DevExpress.XtraEditors.SimpleButton();
            this.td = new DashBoard3.DeviceTreeList();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bSelectFrm.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.lUpgrade);
            this.panelControl1.Dock = DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(570, 64);
            this.panelControl1.TabIndex = 0;
            // 
            // lUpgrade
            // 
            this.lUpgrade.Appearance.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Bold);
            this.lUpgrade.Appearance.Options.UseFont = true;
            this.lUpgrade.Appearance.Options.UseTextOptions = true;
            this.lUpgrade.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lUpgrade.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lUpgrade.Dock = DockStyle.Top;
            this.lUpgrade.Location = new System.Drawing.Point(2, 2);
            this.lUpgrade.Name = "lUpgrade";
            this.lUpgrade.Size = new System.Drawing.Size(566, 62);
            this.lUpgrade.TabIndex = 0;
            this.lUpgrade.Text = "Upgrade Devices";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.lHW);
            this.panelControl2.Controls.Add(this.lSVN);
            this.panelControl2.Controls.Add(this.lFV);
            this.panelControl2.Controls.Add(this.lnHW);
            this.panelControl2.Controls.Add(this.lnSVN);
            this.panelControl2.Controls.Add(this.lnFileVersion);
            this.panelControl2.Controls.Add(this.lFT);
            this.panelControl2.Controls.Add(this.lnFileType);
            this.panelControl2.Controls.Add(this.lselectfrm);
            this.panelControl2.Controls.Add(this.bSelectFrm);
            this.panelControl2.Controls.Add(this.bUpgrade);
            this.panelControl2.Dock = DockStyle.Bottom;
            this.panelControl2.Location = new System.Drawing.Point(0, 288);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(570, 200);
            this.panelControl2.TabIndex = 2;
            // 
            // lHW
            // 
            this.lHW.Location = new System.Drawing.Point(136, 124);
            this.lHW.Name = "lHW";
            this.lHW.Size = new System.Drawing.Size(18, 13);
            this.lHW.TabIndex = 18;
            this.lHW.Text = "N/A";
            // 
            // lSVN
            // 
            this.lSVN.Location = new System.Drawing.Point(136, 105);
            this.lSVN.Name = "lSVN";
            this.lSVN.Size = new System.Drawing.Size(18, 13);
            this.lSVN.TabIndex = 17;
            this.lSVN.Text = "N/A";
            // 
            // lFV
            // 
            this.lFV.Location = new System.Drawing.Point(136, 86);
            this.lFV.Name = "lFV";
            this.lFV.Size = new System.Drawing.Size(18, 13);
            this.lFV.TabIndex = 16;
            this.lFV.Text = "N/A";
            // 
            // lnHW
            // 
            this.lnHW.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lnHW.Appearance.Options.UseFont = true;
            this.lnHW.Appearance.Options.UseTextOptions = true;
            this.lnHW.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lnHW.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lnHW.Location = new System.Drawing.Point(6, 124);
            this.lnHW.Name = "lnHW";
            this.lnHW.Size = new System.Drawing.Size(124, 13);
            this.lnHW.TabIndex = 15;
            this.lnHW.Text = "HW:";
            // 
            // lnSVN
            // 
            this.lnSVN.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lnSVN.Appearance.Options.UseFont = true;
            this.lnSVN.Appearance.Options.UseTextOptions = true;
            this.lnSVN.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lnSVN.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lnSVN.Location = new System.Drawing.Point(6, 105);
            this.lnSVN.Name = "lnSVN";
            this.lnSVN.Size = new System.Drawing.Size(124, 13);
            this.lnSVN.TabIndex = 14;
            this.lnSVN.Text = "Firmware Version:";
            // 
            // lnFileVersion
            // 
            this.lnFileVersion.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lnFileVersion.Appearance.Options.UseFont = true;
            this.lnFileVersion.Appearance.Options.UseTextOptions = true;
            this.lnFileVersion.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lnFileVersion.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lnFileVersion.Location = new System.Drawing.Point(6, 86);
            this.lnFileVersion.Name = "lnFileVersion";
            this.lnFileVersion.Size = new System.Drawing.Size(124, 13);
            this.lnFileVersion.TabIndex = 13;
            this.lnFileVersion.Text = "File Version:";
            // 
            // lFT
            // 
            this.lFT.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lFT.Appearance.Options.UseFont = true;
            this.lFT.Location = new System.Drawing.Point(136, 67);
            this.lFT.Name = "lFT";
            this.lFT.Size = new System.Drawing.Size(22, 13);
            this.lFT.TabIndex = 12;
            this.lFT.Text = "N/A";
            // 
            // lnFileType
            // 
            this.lnFileType.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lnFileType.Appearance.Options.UseFont = true;
            this.lnFileType.Appearance.Options.UseTextOptions = true;
            this.lnFileType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lnFileType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lnFileType.Location = new System.Drawing.Point(6, 67);
            this.lnFileType.Name = "lnFileType";
            this.lnFileType.Size = new System.Drawing.Size(124, 13);
            this.lnFileType.TabIndex = 11;
            this.lnFileType.Text = "File Type:";
            // 
            // lselectfrm
            // 
            this.lselectfrm.Appearance.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Bold);
            this.lselectfrm.Appearance.Options.UseFont = true;
            this.lselectfrm.Appearance.Options.UseTextOptions = true;
            this.lselectfrm.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lselectfrm.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lselectfrm.Dock = DockStyle.Top;
            this.lselectfrm.Location = new System.Drawing.Point(2, 2);
            this.lselectfrm.Name = "lselectfrm";
            this.lselectfrm.Size = new System.Drawing.Size(566, 33);
            this.lselectfrm.TabIndex = 10;
            this.lselectfrm.Text = "Select Firmware";
            this.lselectfrm.Click += new System.EventHandler(this.lselectfrm_Click);
            // 
            // bSelectFrm
            // 
            this.bSelectFrm.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.bSelectFrm.Location = new System.Drawing.Point(0, 41);
            this.bSelectFrm.Name = "bSelectFrm";
            this.bSelectFrm.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.bSelectFrm.Size = new System.Drawing.Size(570, 20);
            this.bSelectFrm.TabIndex = 9;
            this.bSelectFrm.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.bSelectFrm_ButtonClick);
            this.bSelectFrm.TextChanged += new System.EventHandler(this.bSelectFrm_TextChanged);
            // 
            // bUpgrade
            // 
            this.bUpgrade.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.bUpgrade.Appearance.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Bold);
            this.bUpgrade.Appearance.ForeColor = System.Drawing.Color.DarkGreen;
            this.bUpgrade.Appearance.Options.UseFont = true;
            this.bUpgrade.Appearance.Options.UseForeColor = true;
            this.bUpgrade.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleRight;
            this.bUpgrade.Location = new System.Drawing.Point(0, 143);
            this.bUpgrade.Name = "bUpgrade";
            this.bUpgrade.Size = new System.Drawing.Size(570, 52);
            this.bUpgrade.TabIndex = 8;
            this.bUpgrade.Text = "Upgrade";
            this.bUpgrade.EnabledChanged += new System.EventHandler(this.bUpgrade_EnabledChanged);
            this.bUpgrade.Click += new System.EventHandler(this.bUpgrade_Click);
            // 
            // td
            // 
            this.td.Dock = DockStyle.Fill;
            this.td.Location = new System.Drawing.Point(0, 64);
            this.td.Name = "td";
            this.td.Size = new System.Drawing.Size(570, 424);
            this.td.TabIndex = 1;
            // 
            // UpgradeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.td);
            this.Controls.Add(this.panelControl1);
            this.Name = "UpgradeControl";
            this.Size = new System.Drawing.Size(570, 488);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bSelectFrm.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
