/*
 * Connects to one device, polls its live measurements into the Basic tab, fills the Config trees,
 * runs firmware upgrades and exports downloaded archives to CSV. A background thread started when
 * the form is shown loops once a second, but it only polls after TestConnect has created ActDataC
 * and set trLoopActive. Results reach the controls through BeginInvoke. The flags trLoopActive,
 * trUpdating and trExit are shared between that thread and the UI thread. A firmware upgrade
 * clears trLoopActive while it runs and sets it again when done. SetTreeList keeps uniC, Sampler,
 * ANSI32R and decoder for the Set button. ExportCsv joins each main-archive row to the Jaltaro row
 * with the same time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Nodes;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Resources;

namespace DashBoard
{
    /// <summary>
    /// The form's fields, its constructor and the members the other parts call but do not hold:
    /// the connection test, the settings trees, the actual-data loop, the CSV export and the
    /// handlers the designer wires.
    /// </summary>
    public partial class DashboardForm : Form, IOperationResultProvider, IInvocable
    {
        // Designer fields (InitializeComponent in DashboardForm.Designer.cs).
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl3;
        private DevExpress.XtraTreeList.TreeList tConfig;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CValue;
        private DevExpress.XtraEditors.GroupControl gReport;
        private DevExpress.XtraEditors.MemoEdit mReport;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private QUADETOR.GUILib.CustomTreeList tData;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CNameData;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CCaption;
        private DevExpress.XtraTreeList.Columns.TreeListColumn C3p;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CL1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CL2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CL3;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private QUADETOR.GUILib.PhasorDiagram phasorDiagram1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl4;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraTreeList.TreeList tConfigCh;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CCName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CCValue;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.SimpleButton bSetConfig;
        private DevExpress.XtraTreeList.TreeList tConfigSet;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riText;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riSpinAddress;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riCheckSummer;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riSpinGMT;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBUnom;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBMTP;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBMTPs;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riSpinWDCOM;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCB32RmodB1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBsampMode;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riTsampIp;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riSsampPort;
        private DevExpress.XtraEditors.LabelControl lFileNameD;
        private DevExpress.XtraEditors.LabelControl lProgress;
        private DevExpress.XtraEditors.LabelControl lFileName2;
        private DevExpress.XtraEditors.ProgressBarControl pDownload;
        private DevExpress.XtraEditors.ComboBoxEdit cFileName;
        private DevExpress.XtraEditors.LabelControl lFileName;
        private DevExpress.XtraEditors.SimpleButton bStop;
        private DevExpress.XtraEditors.SimpleButton bDownload;
        private DevExpress.XtraEditors.DateEdit dStartTime;
        private DevExpress.XtraEditors.LabelControl lStart;
        private DevExpress.XtraEditors.ButtonEdit bPath;
        private DevExpress.XtraEditors.LabelControl lDirectory;
        private QUADETOR.GUILib.StatusBarManaged statusBarManaged1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage pageUIP;
        private DevExpress.XtraTab.XtraTabPage pConfig;
        private DevExpress.XtraTab.XtraTabPage pArchiveDownload;
        private DevExpress.XtraEditors.GroupControl gArchive;
        private DevExpress.XtraEditors.LabelControl lJaltaroD;
        private DevExpress.XtraEditors.LabelControl lMainD;
        private DevExpress.XtraEditors.LabelControl lJaltaro;
        private DevExpress.XtraEditors.LabelControl lMain;
        private DevExpress.XtraEditors.DateEdit dEndTime;
        private DevExpress.XtraEditors.LabelControl lStop;
        private DevExpress.XtraEditors.CheckEdit chkNow;
        private DevExpress.XtraTab.XtraTabPage pUpgradeFW;
        private System.Windows.Forms.Panel pUpgrade;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit1;
        private DevExpress.XtraEditors.SimpleButton bUpgrade;
        private System.Windows.Forms.Label label9;
        private DevExpress.XtraTab.XtraTabPage pageDisconnected;
        private DevExpress.XtraEditors.SimpleButton btnDisconnect;
        private DevExpress.XtraEditors.LabelControl lblStatus;
        private DevExpress.XtraEditors.ComboBoxEdit cEMIWave;
        // Form state.
        private DeviceManager devM;
        /// <summary>The device configuration read at connection; the tree edits are written through it.</summary>
        private UniversalConfigs uniC;
        private SamplerCFG Sampler;
        private ANSI32RCfg ANSI32R;
        private SlaveEMIDecoder decoder;
        private SmpActDataC ActDataC;
        /// <summary>The .cea path of the last download (PrepareFile).</summary>
        private string FileName;
        private string Error;
        private int oldD = -1;
        private XtraTabPage lastPage;
        /// <summary>
        /// Set on the UI thread and read by the loop thread on every pass, so these flags are
        /// volatile. trLoopActive gates polling, trUpdating is true only while a pass runs, and
        /// trExit ends the loop.
        /// </summary>
        private volatile bool trLoopActive;
        private volatile bool trUpdating;
        private volatile bool trExit;
        private bool OdpojSeZnova;
        /// <summary>
        /// ShowActData clears this after it has filled the feeder combo from the first good read,
        /// so the combo is built only once.
        /// </summary>
        private bool initEMIWave = true;
        /// <summary>When the archive times were last read; MinValue: read them on the next pass.</summary>
        private DateTime dtArchive = DateTime.MinValue;
        private Pen penBlack2 = new Pen(Color.Black, 2f);
        private Thread trLoop;

        public DashboardForm()
        {
            InitializeComponent();
            pageDisconnected.PageVisible = false;
            // The mode combos that serve as editors in the settings tree get their choices once,
            // before any device is read.
            riCBsampMode.Items.AddRange(SamplerCFG.GetModes());
            riCB32RmodB1.Items.AddRange(ANSI32RCfg.Modes);
            // The registry keeps the last start time, folder, file name pattern and window state.
            long ticks;
            // If the stored value is empty, not a number or zero, the start time falls back to
            // midnight today.
            if (long.TryParse(RegENVIS.Read("DAQ", "DashBoardTime", ""), out ticks) && ticks > 0)
                dStartTime.DateTime = new DateTime(ticks);
            else
                dStartTime.DateTime = DateTime.Today;
            dEndTime.DateTime = DateTime.Now;
            chkNow.Checked = true;
            bPath.Text = RegENVIS.Read("DAQ", "DashBoardPath", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            // This pattern is the default used only when the registry holds no file name.
            cFileName.Text = RegENVIS.Read("DAQ", "DashBoardFile", "%O_%R_%N");
            // Only the exact stored text "1" maximizes the window.
            if (RegENVIS.Read("DAQ", "DashBoardMaximized", "0") == "1")
                WindowState = FormWindowState.Maximized;
            // Stop starts disabled because nothing is running yet.
            bStop.Enabled = false;
        }

        /// <summary>Starts the actual-data loop and asks for the device (the disconnected path).</summary>
        private void DashboardForm_Shown(object sender, EventArgs e)
        {
            // The thread is a background thread, so it does not keep the process alive once the
            // form closes. It idles until TestConnect sets ActDataC and trLoopActive.
            trLoop = new Thread(RefreshLoop) { IsBackground = true, Name = "DashBoard actual data" };
            trLoop.Start();
            btnDisconnect_Click(sender, e);
        }

        private bool isD(EDeviceType t)
        {
            // Returns false when no device manager is assigned. Otherwise devM.isD gives the
            // answer.
            return devM != null && devM.isD(t);
        }

        private void displayMessage(string message)
        {
            // Lets the loop thread and upgrade workers log messages. BeginInvoke queues the call
            // on the UI thread and returns without waiting.
            if (InvokeRequired)
            {
                BeginInvoke(new displayMessageDelegate(displayMessage), message);
                return;
            }
            // New lines are prepended, so the newest message is on top, as in "12:00:05
            // Connected: …".
            mReport.Text = DateTime.Now.ToString("HH:mm:ss") + "  " + message + "\r\n" + mReport.Text;
        }

        /// <summary>
        /// Connects to the device devM was assigned, identifies it and reads its notebook and
        /// configuration; on success fills the trees and turns the actual-data loop on.
        /// </summary>
        private bool TestConnect()
        {
            // The finally block restores the cursor on every exit path, including the early
            // returns.
            Cursor = Cursors.WaitCursor;
            try
            {
                displayMessage(GlobalTR.Connecting + " " + devM.deviceUrl);
                // On failure the message shows devM.Error, and the form state is left unchanged.
                if (!devM.Connect(false, false))
                {
                    AdvancedMessageBox.Show(this, GlobalTR.ConnectingFailed + "\r\n" + devM.Error, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                CIdentification id = devM.IdentifyDevice(false, false);
                // The device is disconnected before the message box is shown, so a failed
                // identification does not leave the link open.
                if (id == null || devM.ident == null || id.isDeviceType(EDeviceType.DT1_None))
                {
                    devM.Disconnect(false);
                    AdvancedMessageBox.Show(this, GlobalTR.IdentificationFailed + "\r\n" + devM.Error, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // The notebook is read only when devM has no cached copy. The second check catches
                // a read that returns null.
                if (devM.notebookSMP == null)
                    devM.notebookSMP = devM.GetData<SmpNotebook>();
                if (devM.notebookSMP == null)
                {
                    devM.Disconnect(false);
                    AdvancedMessageBox.Show(this, GlobalTR.IdentificationFailed + " (" + GlobalTR.CanTReadNotebook + ")", GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                statusBarManaged1.AsignDeviceManager(devM);
                Text = "Dashboard - " + devM.notebookSMP.objekt + "/" + devM.notebookSMP.measName + "\t  " + devM.ident.IdentifyStringL + " (" + devM.ident.DeviceNo.ToString() + ")";
                displayMessage(GlobalTR.Connected + ": " + devM.ident.IdentifyStringL + " (" + devM.ident.DeviceNo + ")");
                // SetTreeList reads ident and notebookSMP without null checks, which is why both
                // are checked above.
                SetTreeList();
                // Runs the file-name handler directly, with null sender and arguments, now that
                // the device is known.
                cFileName_EditValueChanged_1(null, null);
                // ActDataC is created before trLoopActive is set, so the loop never sees the flag
                // without a data object. Resetting dtArchive to MinValue makes the next pass read
                // the archive times.
                ActDataC = new SmpActDataC(devM);
                dtArchive = DateTime.MinValue;
                trLoopActive = true;
                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                AdvancedMessageBox.Show(this, ex.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Fills the Config tab from the device: identification and configuration groups (tConfig),
        /// the settings the Set button writes (tConfigSet) and the values changed by the last write
        /// (tConfigCh).
        /// </summary>
        private void SetTreeList()
        {
            // The unbound load batches the node appends into one redraw.
            tConfig.BeginUnboundLoad();
            tConfig.Nodes.Clear();
            // Every node carries three values in column order: internal name, shown caption and
            // value text.
            tConfig.AppendNode(new object[] { "Identify", TranslateCfgName("Identify"), devM.ident.IdentifyStringL + " (" + devM.ident.DeviceNo.ToString() + ")" }, null);
            tConfig.AppendNode(new object[] { "URL", "URL", devM.deviceUrl == null ? "" : devM.deviceUrl.ToString() }, null);
            tConfig.AppendNode(new object[] { "Object Name", GlobalTR.Object, devM.notebookSMP.objekt }, null);
            tConfig.AppendNode(new object[] { "Record Name", GlobalTR.Record, devM.notebookSMP.measName }, null);
            if (devM.uni != null)
                foreach (UniversalConfigs.InfoConfig ic in devM.uni.lInfoConfig)
                {
                    // Each config group becomes a parent node with no value. Its children are the
                    // data entries whose ic equals the group's idx.
                    TreeListNode g = tConfig.AppendNode(new object[] { ic.name, TranslateCfgName(ic.name), null }, null);
                    foreach (UniversalConfigs.InfoData d in devM.uni.lInfoData.Where(x => x.ic == ic.idx))
                        tConfig.AppendNode(new object[] { d.name, d.name, ValueText(d.val) }, g);
                }
            tConfig.EndUnboundLoad();

            // uniC is a new UniversalConfigs built from devM.uni. Entries marked Changed in it
            // feed tConfigCh below.
            uniC = devM.uni == null ? null : new UniversalConfigs(devM.uni);
            // These helpers are reset so that objects from a previous device do not stay. Each is
            // rebuilt only when this device has the matching block.
            Sampler = null;
            ANSI32R = null;
            decoder = null;

            tConfigSet.BeginUnboundLoad();
            tConfigSet.Nodes.Clear();
            AddSet("Object Name", GlobalTR.Object, devM.notebookSMP.objekt);
            AddSet("Record Name", GlobalTR.Record, devM.notebookSMP.measName);
            if (devM.uni != null)
            {
                UniversalConfigs u = devM.uni;
                // The address defaults to 1 when the Communication group has no DeviceAddr.
                AddSet("Device Address", "Device Address", u.GetValue<byte>(u.GetConfIC("Communication"), "DeviceAddr", 1));
                int ici = u.GetConfIC("Install");
                int icg = u.GetConfIC("General");
                // For these device types only Pnom is offered, in a row named WDCOM. Unom, MTP,
                // GMT and the rest are skipped.
                if (isD(EDeviceType.DD_MSG_TYPE_VT_250kV | EDeviceType.DD_MSG_TYPE_CaPa))
                    AddSet("WDCOM", "Pnom", u.GetValue<float>(ici, "Pnom", 0f));
                else
                {
                    AddSet("Unom", "Unom", u.GetValue<float>(ici, "Unom", 0f));
                    // The VT 617 family gets slave EMI rows instead of MTP, ANSI32R and sampler
                    // rows.
                    bool vt617 = isD(EDeviceType.DD_MSG_TYPE_VT_6171 | EDeviceType.DD_MSG_TYPE_VT_6172 | EDeviceType.DD_MSG_TYPE_VT_6173 | EDeviceType.DD_MSG_TYPE_VT_617 | EDeviceType.DD_MSG_TYPE_VT_617_ONLINE | EDeviceType.DD_MSG_TYPE_VT_617_NEW);
                    if (!vt617)
                    {
                        AddSet("MTP", "MTP", u.GetValue<uint>(ici, "MTP", 1u));
                        AddSet("MTPs", "MTPs", u.GetValue<uint>(ici, "MTPs", 1u));
                    }
                    // TimeZone is stored offset by 12. A stored 14 shows as GMT 2, and the default
                    // 12 shows as 0.
                    AddSet("GMT", "GMT", u.GetValue<sbyte>(icg, "TimeZone", 12) - 12);
                    AddSet("Summer Detection", "Summer Detection", u.GetValue<byte>(icg, "SummerTime", 0) != 0);
                    if (vt617)
                    {
                        // When the device has no "Slaves" group (-1), the "SlavesExt" group is
                        // used instead.
                        int ics = u.GetConfIC("Slaves");
                        if (ics == -1)
                            ics = u.GetConfIC("SlavesExt");
                        decoder = new SlaveEMIDecoder(u);
                        AddSet("Slave_Start_Address", "Slave_Start_Address", u.GetValue<int>(ics, "E_M_SA", 0));
                        for (int s = 0; s < 3; s++)
                        {
                            // A slave serial of 0xffff is shown as 0. The returned node becomes
                            // the parent of that slave's four feeder rows.
                            TreeListNode n = AddSet(string.Format("Slave_EMI_{0}", s + 1), string.Format("Slave EMI {0}", s + 1), decoder.list[s].identS_SN == 0xffff ? 0 : decoder.list[s].identS_SN);
                            // Feeder f is counted as installed when bit 0x10 << f is set in
                            // Status, so f = 2 tests 0x40. An installed feeder shows install.PTP[f
                            // * 3], which is PTP[6] for f = 2; any other feeder shows 0.
                            for (int f = 0; f < 4; f++)
                                tConfigSet.AppendNode(new object[] { string.Format("Slave_EMI_{0}_F{1}", s + 1, f + 1), "F" + (f + 1), (decoder.list[s].Status & (0x10 << f)) != 0 ? (int)decoder.list[s].install.PTP[f * 3] : 0 }, n);
                        }
                    }
                    else
                    {
                        int icio = u.GetConfIC("InputOutput");
                        // The raw ANSI32R_D block is read as bytes. It is null when the
                        // InputOutput group lacks it.
                        byte[] a = u.GetValue<byte[]>(icio, "ANSI32R_D", null);
                        if (a != null)
                            ANSI32R = new ANSI32RCfg(a);
                        // The Set button reads the mode row's Visible, so the rows stand (hidden) without the block.
                        AddSet("ANSI32R_ModB", "ANSI32R mode", ANSI32R == null ? "" : ANSI32R.GetMode(0));
                        AddSet("ANSI32R_Pth", "ANSI32R P threshold", ANSI32R == null ? 0f : ANSI32R.stages[0].P);
                        // The two ANSI32R rows are hidden when the device has no ANSI32R block.
                        SetNodesVisible(tConfigSet, ANSI32R != null, "CName", "ANSI32R_ModB", "ANSI32R_Pth");
                        // Sampler rows appear only when both the ModbusMaster and Sampler groups
                        // exist. SetToGUI loads the current sampler values from u.
                        if (u.GetConfIC("ModbusMaster") != -1 && u.GetConfIC("Sampler") != -1)
                        {
                            Sampler = new SamplerCFG();
                            Sampler.SetToGUI(u);
                            AddSet("Sampler_Mode", "Sampler mode", Sampler.UDPmode);
                            AddSet("Sampler_ip", "Sampler IP", Sampler.ip);
                            AddSet("Sampler_port", "Sampler port", Sampler.port);
                        }
                    }
                }
            }
            tConfigSet.EndUnboundLoad();
            // Expanding makes the slave feeder child rows visible.
            tConfigSet.ExpandAll();

            tConfigCh.BeginUnboundLoad();
            tConfigCh.Nodes.Clear();
            // tConfigCh lists only entries flagged Changed in uniC. Each is captioned as
            // "translated group / entry name".
            if (uniC != null)
                foreach (UniversalConfigs.InfoConfig ic in uniC.lInfoConfig)
                    foreach (UniversalConfigs.InfoData d in ic.lDataInfo.Where(x => x.Changed))
                        tConfigCh.AppendNode(new object[] { d.name, TranslateCfgName(ic.name) + " / " + d.name, ValueText(d.val) }, null);
            tConfigCh.EndUnboundLoad();
        }

        private TreeListNode AddSet(string name, string caption, object value)
        {
            return tConfigSet.AppendNode(new object[] { name, caption, value }, null);
        }

        private static string ValueText(object v)
        {
            // A null value shows as empty text.
            if (v == null)
                return "";
            if (v is byte[])
                return BitConverter.ToString((byte[])v);
            if (v is Array)
                return string.Join(", ", ((Array)v).Cast<object>());
            return v.ToString();
        }

        /// <summary>
        /// The actual-data loop: about once a second, while a device is connected and no download
        /// runs, reads its actual values and shows them on the Basic tab; once a minute it shows
        /// the times of the main and electricity-meter archives.
        /// </summary>
        private void RefreshLoop()
        {
            while (!trExit)
            {
                try
                {
                    // ActDataC is copied once per pass, so a reconnection mid-pass cannot mix two
                    // data objects. ShowActData later drops the result if the copy is no longer
                    // current.
                    SmpActDataC a = ActDataC;
                    // Polling happens only while the flag is on, a data object and device exist,
                    // and the data object has not stopped updating.
                    if (trLoopActive && a != null && devM != null && !a.StopUpdating)
                    {
                        // trUpdating stays true for the whole device read. The finally block
                        // clears it even when the read throws.
                        trUpdating = true;
                        a.UpdateData();
                        // After a reset to MinValue the difference is huge, so the first pass
                        // reads the archive times. After that they are read about once a minute.
                        if (DateTime.Now - dtArchive > TimeSpan.FromMinutes(1))
                        {
                            dtArchive = DateTime.Now;
                            // The archive queries run on this thread. Only the finished strings
                            // are handed to the UI thread.
                            string main = ArchiveText(SmpArchiveTypes.Main), jal = ArchiveText(SmpArchiveTypes.Jaltaro);
                            // BeginInvoke needs a window handle, so nothing is posted before the
                            // handle exists or once exit is requested.
                            if (!trExit && IsHandleCreated)
                                BeginInvoke((MethodInvoker)delegate { lMainD.Text = main; lJaltaroD.Text = jal; });
                        }
                        if (!trExit && IsHandleCreated)
                            BeginInvoke((MethodInvoker)delegate { ShowActData(a); });
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
                finally
                {
                    trUpdating = false;
                }
                // The sleep is not shortened by the time spent reading, so each cycle takes one
                // second plus the read time.
                Thread.Sleep(1000);
            }
        }

        /// <summary>The first and last record times of an archive (universal devices), or dots.</summary>
        private string ArchiveText(SmpArchiveTypes at)
        {
            DeviceManager d = devM;
            // Dots are shown when there is no device, no universal config or archive list, or no
            // archive with this number.
            if (d == null || d.uni == null || d.aList == null || d.aList.GetByNumber((int)at) == null)
                return "........";
            CAdvancedArchiveInformation ai = ENVIS.Business.ServiceBll.serviceBll.GetAdvancedArchiveInformationUNI(d, (int)at);
            // An archive whose Rec_Last is 0 also shows dots.
            if (ai == null || ai.Rec_Last == 0)
                return "........";
            // Both times are converted to local time and shown in the short date and time pattern
            // ("g").
            return ai.TimeOfRec_Start.ToLocalTime().ToString("g") + " - " + ai.TimeOfRec_Last.ToLocalTime().ToString("g");
        }

        private void ShowActData(SmpActDataC a)
        {
            // Data from a replaced data object, or that arrives after the device is gone, is
            // dropped.
            if (a != ActDataC || devM == null)
                return;
            lblStatus.Visible = true;
            lblStatus.Text = a.FunkcniKomunikace ? "OK" : "ERR";
            // On a communication error only the status label changes, and the previous rows stay
            // on screen.
            if (!a.FunkcniKomunikace)
                return;
            if (initEMIWave)
            {
                initEMIWave = false;
                cEMIWave.Properties.Items.Clear();
                // Only used feeders of used EMIs are listed. When there are none, the combo stays
                // hidden.
                foreach (SmpActDataC.EVDARIAIs.CEMI emi in a.Emis.EMI.Where(x => x.Used))
                    foreach (SmpActDataC.EVDARIAIs.Feeder f in emi.f.Where(x => x.Used))
                        cEMIWave.Properties.Items.Add(f);
                cEMIWave.Visible = cEMIWave.Properties.Items.Count > 0;
            }
            tData.BeginUnboundLoad();
            // The data tree is rebuilt from scratch on every update.
            tData.Nodes.Clear();
            AddData("U", "U [V]", a.uLN, false);
            AddData("ULL", "U LL [V]", a.uLL, false);
            AddData("I", "I [A]", a.iL, false);
            AddData("P", "P [W]", a.pwr, true);
            AddData("Q", "Q [var]", a.var, true);
            AddData("S", "S [VA]", a.S, true);
            AddData("PF", "PF", a.PF, true);
            AddData("THDU", "THD U [%]", a.uTHD, false);
            AddData("THDI", "THD I [%]", a.iTHD, false);
            // Negative infinity marks a missing frequency, and the row is then left out.
            if (!float.IsNegativeInfinity(a.frekvence))
                tData.AppendNode(new object[] { "f", "f [Hz]", a.frekvence.ToString("0.00"), null, null, null }, null);
            if (a.DIv != null)
                for (int i = 0; i < a.DIv.Length; i++)
                    tData.AppendNode(new object[] { "DI" + (i + 1), "DI " + (i + 1), a.DIv[i] != 0 ? "$1" : "$0", null, null, null }, null);
            tData.EndUnboundLoad();
            if (a.Uf != null && a.If != null && a.FiU != null && a.FiI != null && a.Uf.Length >= 3 && a.If.Length >= 3)
            {
                PointF[] u = new PointF[3], i = new PointF[3];
                for (int k = 0; k < 3; k++)
                {
                    // Phase angles arrive in radians and are drawn in degrees, so FiU = π/2
                    // becomes 90. Each point is (angle, magnitude).
                    u[k] = new PointF((float)(a.FiU[k] / Math.PI * 180), a.Uf[k]);
                    i[k] = new PointF((float)(a.FiI[k] / Math.PI * 180), a.If[k]);
                }
                phasorDiagram1.setPhasorDiagram(u, i, new bool[] { true, true, true }, false);
            }
        }

        /// <summary>One row of a quantity: the 3-phase value (index 4 of the power arrays) and L1..L3.</summary>
        private void AddData(string name, string caption, float[] v, bool total)
        {
            // A quantity with fewer than three values gets no row.
            if (v == null || v.Length < 3)
                return;
            // The 3-phase column is filled only for total rows with at least five values; a
            // four-value array leaves it blank. "0.###" turns 230.4567 into "230.457" and 5 into
            // "5".
            string t = total && v.Length > 4 ? v[4].ToString("0.###") : null;
            tData.AppendNode(new object[] { name, caption, t, v[0].ToString("0.###"), v[1].ToString("0.###"), v[2].ToString("0.###") }, null);
        }

        private void cEMIWave_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ActDataC != null)
                ActDataC.Emis.SelectedF = cEMIWave.SelectedItem as SmpActDataC.EVDARIAIs.Feeder;
        }

        private void bPath_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            using (FolderBrowserDialog d = new FolderBrowserDialog())
            {
                // The folder dialog opens at the folder currently in the path box.
                d.SelectedPath = bPath.Text;
                if (d.ShowDialog(this) == DialogResult.OK)
                    bPath.Text = d.SelectedPath;
            }
        }

        private void buttonEdit1_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            using (OpenFileDialog d = new OpenFileDialog())
            {
                d.Filter = "Firmware (*.frm)|*.frm|*.*|*.*";
                d.FileName = buttonEdit1.Text;
                if (d.ShowDialog(this) == DialogResult.OK)
                    buttonEdit1.Text = d.FileName;
            }
        }

        /// <summary>
        /// Upgrades the device's firmware from the chosen .frm file in the background (the
        /// actual-data loop pauses); progress goes to the report memo.
        /// </summary>
        private void bUpgrade_Click(object sender, EventArgs e)
        {
            string file = buttonEdit1.Text;
            // A missing device and a missing file both show the same path message.
            if (devM == null || !File.Exists(file))
            {
                AdvancedMessageBox.Show(this, String.Format(GlobalTR.Path0DoesnTExist, file), GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The actual-data loop is paused before the worker starts, so polling and the upgrade
            // do not share the link.
            trLoopActive = false;
            bUpgrade.Enabled = false;
            // The local copy keeps the worker on this device even if devM changes during the
            // upgrade.
            DeviceManager d = devM;
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += (s, a) =>
            {
                UpgradeDevice up = new UpgradeDevice();
                // Upgrade events are raised off the UI thread. displayMessage marshals them,
                // preferring console lines over progress text.
                up.UpgradeEvent += ev =>
                {
                    if (ev.ConsoleText != null)
                        foreach (string line in ev.ConsoleText)
                            displayMessage(line);
                    else if (!string.IsNullOrEmpty(ev.progressS))
                        displayMessage(ev.progressS);
                };
                up.Upgrade(d, file, true, false);
                a.Result = up.dp.Result;
            };
            // This handler runs on the UI thread. It re-enables the button and resumes polling
            // whether or not the upgrade succeeded.
            bw.RunWorkerCompleted += (s, a) =>
            {
                bUpgrade.Enabled = true;
                trLoopActive = true;
                if (a.Error != null)
                    displayMessage(GlobalTR.UpgradeFWError + ": " + a.Error.Message);
                else if ((int)a.Result == 0)
                    displayMessage(GlobalTR.UpgradeFWCompleted);
                else
                    displayMessage(GlobalTR.UpgradeFWError + ": " + a.Result);
            };
            displayMessage(GlobalTR.UpgradeFWStarted + ": " + file);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Writes the .CSV beside the downloaded .cea (same base name): the title and unit lines,
        /// then one line per main-archive record with the electricity-meter record of the same
        /// time, if any.
        /// </summary>
        private void Bw2_DoWork(object sender, DoWorkEventArgs e)
        {
            // The CSV takes the base name of the last downloaded file, so "x.cea" becomes "x.CSV".
            ExportCsv(FileName, Path.ChangeExtension(FileName, ".CSV"));
        }

        internal static void ExportCsv(string cea, string csv)
        {
            FileDataSource ds = new FileDataSource(cea);
            // If the file cannot be opened as a data source, an IOException naming the path is
            // thrown.
            if (!ds.Init((BackgroundWorker)null))
                throw new IOException(cea);
            // Only the first record stored in the file is exported.
            ENVIS.Model.SmpMeasNameDB rec = ds.GetRecords((ENVIS.Model.SmpObjectDB)null).First();
            using (RowCollection data = ds.GetRows(rec, new ENVIS.Model.ArchDescriptionDB((int)SmpArchiveTypes.Main, rec.identifyDB), null, ds.DefaultSession, 0, false))
            {
                RowCollection dataE = null;
                try
                {
                    // The Jaltaro rows are optional. An empty result or any failure leaves dataE
                    // null, and the export then has main-archive columns only.
                    dataE = ds.GetRows(rec, new ENVIS.Model.ArchDescriptionDB((int)SmpArchiveTypes.Jaltaro, rec.identifyDB), null, ds.DefaultSession, 0, false);
                    if (dataE != null && dataE.Count == 0)
                        dataE = null;
                }
                catch (Exception ex)
                {
                    log.Debug(ex);
                    dataE = null;
                }
                Dictionary<DateTime, UniArchiveBase> energy = new Dictionary<DateTime, UniArchiveBase>();
                if (dataE != null)
                    foreach (UniArchiveBase re in dataE)
                        energy[re.Time] = re;
                CExport csvExport = new CExport();
                using (StreamWriter w = new StreamWriter(csv))
                {
                    // Header lines are written only when the main archive has rows. Otherwise the
                    // file is created empty.
                    if (data.Count > 0)
                    {
                        w.WriteLine(csvExport.GetHeader(data, dataE));
                        w.WriteLine(csvExport.GetHeaderJ(data, dataE));
                    }
                    foreach (UniArchiveBase r in data)
                    {
                        UniArchiveBase re;
                        // When no Jaltaro row has this time, re stays null and the line has no
                        // energy values.
                        energy.TryGetValue(r.Time, out re);
                        w.WriteLine(csvExport.GetDataS(r, re));
                    }
                }
                // dataE is disposed here; the main rows are disposed by the using block.
                if (dataE != null)
                    dataE.Dispose();
            }
            ds.Close();
        }
    }
}
