/*
 * A WinForms user control for composing repeated archive download requests ("ARCLOOP" messages)
 * and archive patching requests ("ADDARCPATCH"), and for loading an existing loop back into its
 * controls. The selected page of DownMethodTab chooses the download mode: plain archives, actual
 * or average data, GPRS auto-scan, patching or REST. GenerateMes and GenerateMesList read the
 * controls into Msg objects, and both hand each message to SaveMethod to attach the database
 * target. SetPanel does the reverse for a running loop and keeps its LoopID for GenerateEditMes.
 * SetAvArchives fills arclist, which maps list-box names back to archive types, and FillREST fills
 * ResDevLocal, which the REST tree edits in place; callers from other threads are marshalled onto
 * the UI thread through Invoke.
 */
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using QUADETOR.Lib;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using log4net;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Nodes = DevExpress.XtraTreeList.Nodes;
using Columns = DevExpress.XtraTreeList.Columns;

namespace QUADETOR.GUILib
{
    public partial class ArcLoopPanel : UserControl
    {
        #region Private members
        /// <summary>
        /// Backing value for ENVISMode; SaveMethod reads it to skip attaching a database target.
        /// </summary>
        private bool _ENVISMode;
        /// <summary>
        /// Last list passed to AvailableTabs; its first page is the one selected at that time.
        /// </summary>
        public List<XtraTabPage> AvailableTab;
        private ILog log = LogManager.GetLogger(typeof(ArcLoopPanel));
        /// <summary>
        /// minut - 60 s
        /// </summary>
        private const int Minutes = 60;
        /// <summary>
        /// hodina - 3600 s
        /// </summary>
        private const int Hours = 3600;
        /// <summary>
        /// den - 86400 s
        /// </summary>
        private const int Days = 86400;
        /// <summary>
        /// Index of the page AvailableTabs selected.
        /// </summary>
        int LastTab = 0;
        /// <summary>
        /// Archive catalogue kept from the first SetAvArchives call and extended by later ones.
        /// GetByName on it turns a list-box entry back into an EArchiveType, so every name shown in
        /// LB_atype or LB_arctypepatch must be resolvable here.
        /// </summary>
        private QUADETOR.Types.ArchiveList arclist;
        /// <summary>
        /// Id of the loop being edited, taken in SetPanel and copied into the request by
        /// GenerateEditMes.
        /// </summary>
        private int LoopID;
        /// <summary>
        /// Callback that SaveMethod invokes with each request once a database target has been
        /// attached.
        /// </summary>
        public MsgDelegate setMsg = null;
        /// <summary>
        /// REST device structure from FillREST; the tree handlers write check states back into its
        /// archive list, and REST requests send that list as ResArchiveList.
        /// </summary>
        private ResDevice ResDevLocal;
        /// <summary>
        /// Delegate types that let the public setters re-invoke themselves on the UI thread.
        /// </summary>
        private delegate void VoidDelegate();
        private delegate void TabsDelegate(List<XtraTabPage> tabs);
        public delegate void MsgDelegate(Msg Mes);
        private delegate void TabDelegate(XtraTabPage tab);
        private delegate void ArchiveListDelegate(QUADETOR.Types.ArchiveList arclist);
        private delegate void ResDeviceDelegate(ResDevice Res);
        private delegate void TextDelegate(string text);
        #endregion Private members

        #region Переводы
        /// <summary>
        /// Переводит все строки на пользовательском интерфейсе
        /// </summary> 
        private void Translate()
        {
            // Replaces the designer's fixed captions with localized resource strings.
            this.ActDataTab.Text = global::Resources.GlobalTR.DownloadActualData;
            this.AllDataTab.Text = global::Resources.GlobalTR.AllArchives;
            this.AscTab.Text = global::Resources.GlobalTR.GPRSAutoScan;
            this.BTN_SvAsNew.Text = global::Resources.GlobalTR.SaveAsNew;
            this.colAvg.Caption = global::Resources.GlobalTR.Avg;
            this.colMinMax.Caption = global::Resources.GlobalTR.MinMax;
            this.colQuant.Caption = global::Resources.GlobalTR.ArchiveQuantity;
            this.DownArcTab.Text = global::Resources.GlobalTR.DownloadArchive;
            this.FromRecTab.Text = global::Resources.GlobalTR.FromRec;
            this.FromTimeTab.Text = global::Resources.GlobalTR.FromTime;
            this.checkEdit1.Properties.Caption = global::Resources.GlobalTR.MainData;
            this.checkEdit2.Properties.Caption = global::Resources.GlobalTR.Harmonics;
            this.checkEdit3.Properties.Caption = global::Resources.GlobalTR.ModbusMaster;
            this.checkEdit4.Properties.Caption = global::Resources.GlobalTR.Min;
            this.checkEdit5.Properties.Caption = global::Resources.GlobalTR.Max;
            this.checkEdit6.Text = global::Resources.GlobalTR.Advanced;
            this.label3.Text = global::Resources.GlobalTR.Timeout;
            this.label4.Text = global::Resources.GlobalTR.Minutes;
            this.label6.Text = global::Resources.GlobalTR.StoreToDBEvery;
            this.label7.Text = global::Resources.GlobalTR.DataToDownload;
            this.labelControl1.Text = global::Resources.GlobalTR.Object;
            this.labelControl2.Text = global::Resources.GlobalTR.RecordName;
            this.OperPShowBtn.Text = global::Resources.GlobalTR.ShowTableOfOperations;
            this.SendBtn.Text = global::Resources.GlobalTR.Set;
            this.TB_DownMethodTab_ArcPatching.Text = global::Resources.GlobalTR.ArchivePatching;
            this.TB_DownMethodTab_ArcPatching.Tooltip = global::Resources.GlobalTR.PatchesMissingPartsOfSelectedArchivesInSelectedDatabaseInOneTask;
            // The REST boxes get the localized default text; GenerateMes only substitutes the
            // literal "DEFAULT" when a box is left empty.
            this.teConfIdentifyMeasName.EditValue = global::Resources.GlobalTR.Default;
            this.teConfIdentifyObject.EditValue = global::Resources.GlobalTR.Default;
            this.toDBPage.Text = global::Resources.GlobalTR.StoreTo + ":";
            this.WaitLbl.Text = global::Resources.GlobalTR.PleaseWait;
            this.btnOK.Text = global::Resources.GlobalTR.OK;
        }
        #endregion Переводы



        #region Свойства
        /// <summary>
        /// Switches between the normal layout and the ENVIS layout.
        /// </summary>
        public bool ENVISMode
        {
            get
            {
                return _ENVISMode;
            }
            set
            {
                // ENVIS mode hides the operations button, collapses the lower half that holds the
                // storage tab with the Set and Save as New buttons, and shows OK in their place.
                this.OperPShowBtn.Visible = !value;
                this.splitContainer1.Panel2Collapsed = value;
                this.btnOK.Visible = value;
                _ENVISMode = value;
            }
        }
        #endregion Свойства



        #region Конструкторы
        /// <summary>
        /// Builds the panel with the callback that receives finished requests and the
        /// database-connect handler forwarded to the storage panel.
        /// </summary>
        public ArcLoopPanel(MsgDelegate setMsg, ToDBPanel.ConnectDBDelegate ConnectDB)
            : this()
        {
            // The parameterless constructor runs first, so toDBPanel1 is expected to exist by the
            // time ConnectDB is assigned.
            this.setMsg = setMsg;
            this.toDBPanel1.ConnectDB = ConnectDB;
        }
        #endregion Конструкторы



        #region Функции     
        /// <summary>
        /// Удаляет все типы архивов из возможных для скачивания, кроме тех которые есть в заранее созданном списке
        /// </summary>
        /// <param name="Tabs">Лист с типами архивов, которые надо оставить в случае удаления</param>
        public void RemoveAllTabsExceptList(List<XtraTabPage> Tabs)
        {
            // Re-runs on the UI thread when called from another thread, because tab collections
            // may only be changed there.
            if (this.InvokeRequired)
            {
                this.Invoke(new TabsDelegate(RemoveAllTabsExceptList), Tabs);
            }
            else
            {
                // The page objects stay alive as fields, so pages cleared here can be added back
                // later. The new tabs appear in the order of the list passed in.
                this.DownMethodTab.TabPages.Clear();
                foreach (XtraTabPage tab in Tabs)
                {
                    this.DownMethodTab.TabPages.Add(tab);
                }
            }
        }
        /// <summary>
        /// Set and Save as New are enabled together, and only while both the database name and the
        /// SQL server name are non-empty.
        /// </summary>
        private void DBorSQLFilled(object sender, EventArgs e)
        {
            if (this.toDBPanel1.TXB_DBName.Text.Length > 0 && this.toDBPanel1.TXB_SQLName.Text.Length > 0)
            {
                this.SendBtn.Enabled = true;
                this.BTN_SvAsNew.Enabled = true;
            }
            else
            {
                this.SendBtn.Enabled = false;
                this.BTN_SvAsNew.Enabled = false;
            }
        }
        /// <summary>
        /// Fills the archive list box and the patching list box with the names of the given archive
        /// types.
        /// </summary>
        public void SetAvArchives(QUADETOR.Types.ArchiveList ArcList)
        {
            if (LB_atype.InvokeRequired)
            {
                // Marshals to the thread that owns the list box and stops, so the list boxes are
                // filled only once.
                LB_atype.Invoke(new ArchiveListDelegate(SetAvArchives), ArcList);
                return;
            }
            // Both list boxes are rebuilt from scratch on each call.
            LB_atype.Items.Clear();
            LB_arctypepatch.Items.Clear();
            try
            {
                // The first list passed in becomes arclist. Later lists are merged into it by
                // ArchiveType below, so names from earlier calls still resolve.
                if (arclist == null)
                {
                    arclist = ArcList;
                    if (arclist.list == null)
                        arclist.list = ArcList.list;
                }
                foreach (QUADETOR.Types.ArchiveDescription ad in ArcList.list)
                {
                    // The displayed text is the name derived from the archive type alone.
                    // GetByName later maps this text back to the type.
                    this.LB_atype.Items.Add(new QUADETOR.Types.ArchiveDescription(ad.ArchiveType).ArchiveName);
                    // Adds the description to arclist only if no entry with the same ArchiveType
                    // is already there, so repeated calls add no duplicates.
                    bool exists = false;
                    try
                    {
                        foreach (QUADETOR.Types.ArchiveDescription adreg in arclist.list)
                            if (adreg.ArchiveType == ad.ArchiveType)
                                exists = true;
                        if (!exists)
                            arclist.list.Add(ad);
                    }
                    catch (Exception ex)
                    {
                        // A failure on one archive is logged and the loop moves on to the next
                        // archive.
                        log.Error(ex);

                    }
                }
            }
            catch (Exception ex2)
            {
                log.Error(ex2);
            }
            // The patching list mirrors the entries of LB_atype. It runs even after an exception,
            // so it gets whatever was added up to that point.
            this.LB_arctypepatch.Items.AddRange(this.LB_atype.Items);
        }
        /// <summary>
        /// Removes one download-mode page if it is present; a page that is not present is ignored.
        /// </summary>
        public void RemoveTab(XtraTabPage tab)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new TabDelegate(RemoveTab), tab);
                return;
            }
            if (this.DownMethodTab.TabPages.Contains(tab))
                this.DownMethodTab.TabPages.Remove(tab);
        }
        /// <summary>
        /// Records which pages are offered and selects the first of them.
        /// </summary>
        public void AvailableTabs(List<XtraTabPage> availableTabs)
        {
            if (InvokeRequired)
            {
                Invoke(new TabsDelegate(AvailableTabs), availableTabs);
                return;
            }
            AvailableTab = availableTabs;
            // An empty list leaves the current selection and LastTab unchanged.
            if (AvailableTab.Count > 0)
            {
                this.DownMethodTab.SelectedTabPage = AvailableTab[0];
                LastTab = DownMethodTab.SelectedTabPageIndex;
            }
        }
        /// <summary>
        /// Builds one ARCLOOP request from the current controls. It returns null after showing a
        /// warning when the input is missing, or returns the message from SaveMethod, which may
        /// carry Req "ERROR".
        /// </summary>
        public Msg GenerateMes()
        {
            Msg Mes = new Msg();
            // On any page other than Download Archive, the archive list is reset to its first
            // entry, so ArcType starts from that entry. The Actual Data page then overrides it.
            if (this.DownMethodTab.SelectedTabPage != DownArcTab)
            {
                this.LB_atype.ClearSelected();
                this.LB_atype.SelectedIndex = 0;
            }
            // Catches the Download Archive case where no archive type is selected.
            if (this.LB_atype.SelectedItem == null)
            {
                AdvancedMessageBox.Show(global::Resources.GlobalTR.SelectArchiveType, global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                
                return null;
            }
            Mes.hd.Req = "ARCLOOP";
            int nrt = 0;
            DateTime st = new DateTime();
            // The schedule panel is enabled on every page except Actual Data, as set by the
            // page-change handler and Load. Its Enabled flag decides where the repeat interval
            // comes from.
            if (this.pnL_TimeSchedule1.Enabled)
            {
                nrt = pnL_TimeSchedule1.Repeat;
                // With StartNow, a fixed placeholder start time is sent instead of the chosen one.
                // _SetPanel reads any start year up to 2001 back as StartNow.
                st = this.pnL_TimeSchedule1.StartNow ? new DateTime(2000, 1, 1) : this.pnL_TimeSchedule1.StartTime;
            }
            else
            {
                // Actual Data uses the days/hours/minutes/seconds panel, converted to seconds by
                // GetTime.
                nrt = GetTime();
                st = new DateTime(2000, 1, 1);
            }
            // Starts from default values, plain archive download (OpType 0) of new data only.
            // Timeout is in minutes (0–1440), and the size limit is in MB (1–512) as the designer
            // labels show. The page branches below then override fields.
            Mes.bd.ArcDown = new ArcDown
            {
                //Archive
                ArcType = this.arclist.GetByName(this.LB_atype.SelectedItem.ToString()).ArchiveType,
                //ArcConfig
                ArcConfig = new SmpArcConfig(),
                //ArcParam
                ArcParam = new ArcParam(),
                //DB
                DB = new ToDB(),
                //DownMethod
                DownMethod = QUADETOR.Types.EZpusobStahovani.StaveNove,
                //LoopRepeatTime
                LoopRepeatTime = nrt,
                //StartTime
                StartTime = st,
                //TimeRange
                TimeRange = new TimeRange(),
                //ToFile
                ToFile = new ToFile(),
                //OpType
                OpType = 0,
                //Size Limit
                bytelimit = (int)this.nUD_SizeLimit.Value,
                //Download timeout (minutes)
                TimeToLive = (int)this.nUD_Timeout.Value
            };
            // Actual Data page: list index 0, 1 and 2 map to three fixed archive types, and OpType
            // becomes 1.
            if (this.DownMethodTab.SelectedTabPage == this.ActDataTab)
            {
                switch (lbActTypes.SelectedIndex)
                {
                    case 0:
                        Mes.bd.ArcDown.ArcType = QUADETOR.Types.EArchiveType.ZakladniList2;
                        break;
                    case 1:
                        Mes.bd.ArcDown.ArcType = QUADETOR.Types.EArchiveType.priML;
                        break;
                    case 2:
                        Mes.bd.ArcDown.ArcType = QUADETOR.Types.EArchiveType.Jine48Hodiny;
                        break;
                }
                // Index 1 gets no filter. Index 0 gets an actual-data filter, and index 2 becomes
                // an average-data request (OpType 3).
                Mes.bd.ArcDown.OpType = 1;
                //Filter For Actual Data
                if (lbActTypes.SelectedIndex == 0)
                {
                    // At least one of Main Data, Harmonics or Modbus Master must be ticked, or the
                    // request is refused with a warning.
                    if (!checkEdit1.Checked && !checkEdit2.Checked && !checkEdit3.Checked)
                    {
                        AdvancedMessageBox.Show(global::Resources.GlobalTR.AtLeastOneOfTheActualDataTypeHaveToBeSelected, global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        
                        return null;
                    }
                    Mes.bd.ArcDown.actDataFilter = new ActDataFilter();
                    Mes.bd.ArcDown.actDataFilter.MainData = this.checkEdit1.Checked;
                    Mes.bd.ArcDown.actDataFilter.Harmonics = this.checkEdit2.Checked;
                    // Track bar position to highest harmonic order: 0→15, 1→25, 2→50,
                    // 3→int.MaxValue (all). Any other value falls back to 25. _SetPanel uses the
                    // reverse mapping.
                    switch (this.trackBarControl1.Value)
                    {
                        case 0:
                            Mes.bd.ArcDown.actDataFilter.HarmOrder = 15;
                            break;
                        case 1:
                            Mes.bd.ArcDown.actDataFilter.HarmOrder = 25;
                            break;
                        case 2:
                            Mes.bd.ArcDown.actDataFilter.HarmOrder = 50;
                            break;
                        case 3:
                            Mes.bd.ArcDown.actDataFilter.HarmOrder = int.MaxValue;
                            break;
                        default:
                            Mes.bd.ArcDown.actDataFilter.HarmOrder = 25;
                            break;
                    }
                    Mes.bd.ArcDown.actDataFilter.MM = this.checkEdit3.Checked;
                }
                if (lbActTypes.SelectedIndex == 2)
                {
                    Mes.bd.ArcDown.OpType = 3;
                    // Average data needs at least one of Main Data, Min, Max or Modbus Master.
                    if (!checkEdit1.Checked && !checkEdit4.Checked && !checkEdit5.Checked && !checkEdit3.Checked)
                    {
                        AdvancedMessageBox.Show(global::Resources.GlobalTR.AtLeastOneOfTheActualDataTypeHaveToBeSelected, global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        
                        return null;
                    }
                    Mes.bd.ArcDown.avgDataFilter = new AvgDataFilter();
                    Mes.bd.ArcDown.avgDataFilter.MainData = checkEdit1.Checked;
                    Mes.bd.ArcDown.avgDataFilter.Min = checkEdit4.Checked;
                    Mes.bd.ArcDown.avgDataFilter.Max = checkEdit5.Checked;
                    Mes.bd.ArcDown.avgDataFilter.MM = checkEdit3.Checked;
                }
            }//Act Data
            else if (this.DownMethodTab.SelectedTabPage == this.AscTab)
            {
                // Auto-scan collects the device addresses listed in the scan panel. Each entry's
                // text must parse as a byte (0–255), otherwise Byte.Parse throws out of this
                // method.
                List<byte> devs = new List<byte>();
                for (int i = 0; i < this.autoScanPanel1.LB_devices.Items.Count; i++)
                {
                    devs.Add(Byte.Parse(this.autoScanPanel1.LB_devices.Items[i].ToString()));
                }
                Mes.bd.ArcDown.DeviceAddresses = devs;
                Mes.bd.ArcDown.DownMethod = QUADETOR.Types.EZpusobStahovani.GPRS_AutoScan;
                Mes.bd.ArcDown.OpType = 2;
            }//Autoscan GPRS
            else if (this.DownMethodTab.SelectedTabPage == this.DownArcTab)
            {
                // The options panel chooses between continuing after the newest stored data
                // (StaveNove) and searching for gaps (HledatMezery). If neither is checked, the
                // default StaveNove stays.
                if (this.fromLastInDBPanel1.LastDBRB.Checked)
                {
                    Mes.bd.ArcDown.DownMethod = QUADETOR.Types.EZpusobStahovani.StaveNove;
                }
                else if (this.fromLastInDBPanel1.FindMRB.Checked)
                {
                    Mes.bd.ArcDown.DownMethod = QUADETOR.Types.EZpusobStahovani.HledatMezery;
                }
            }
            else if (DownMethodTab.SelectedTabPage == TB_DownMethodTab_ArcPatching)
            {
                // Patching always searches for gaps.
                Mes.bd.ArcDown.DownMethod = EZpusobStahovani.HledatMezery;
                Mes.bd.ArcDown.ArcType = arclist.GetByName(LB_atype.SelectedItem.ToString()).ArchiveType;
            }
            else if (DownMethodTab.SelectedTabPage == RESTtab)
            {
                // REST requests carry the object and record names, with an empty box replaced by
                // "DEFAULT". They also carry the archive list whose Save flags the tree has
                // edited.
                Mes.bd.ArcDown.RestObj = teConfIdentifyObject.Text;
                Mes.bd.ArcDown.RestMeas = teConfIdentifyMeasName.Text;
                if (Mes.bd.ArcDown.RestMeas == string.Empty)
                    Mes.bd.ArcDown.RestMeas = "DEFAULT";
                if (Mes.bd.ArcDown.RestObj == string.Empty)
                    Mes.bd.ArcDown.RestObj = "DEFAULT";
                Mes.bd.ArcDown.ResArchiveList = ResDevLocal.arch;
                Mes.bd.ArcDown.OpType = 4;
            }
            // Attaches the database target, or turns the message into an ERROR message.
            Mes = SaveMethod(Mes);
            return Mes;
        }
        /// <summary>
        /// Builds a list of requests. The patching page gives one ADDARCPATCH message that covers
        /// every selected type. The other pages give one ARCLOOP message per selected archive type.
        /// When input is missing, the list returned is empty.
        /// </summary>
        public List<Msg> GenerateMesList()
        {
            List<Msg> Mess = new List<Msg>();
            // Same reset as in GenerateMes: outside Download Archive only the first archive entry
            // is selected, so one message is produced.
            if (this.DownMethodTab.SelectedTabPage != this.DownArcTab)
            {
                this.LB_atype.ClearSelected();
                this.LB_atype.SelectedIndex = 0;
            }
            // The selection is read from LB_arctypepatch on the patching tab and from LB_atype
            // otherwise.
            if (this.DownMethodTab.SelectedTabPage == this.TB_DownMethodTab_ArcPatching ? this.LB_arctypepatch.SelectedItems.Count == 0 : this.LB_atype.SelectedItems.Count == 0)
            {
                AdvancedMessageBox.Show(global::Resources.GlobalTR.SelectArchiveType, global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);                
                return Mess;
            }
            // Patching reads its selection from LB_arctypepatch. The archive types and the
            // database go together into a single ArcPatchArcTypesDB entry.
            if (this.DownMethodTab.SelectedTabPage == this.TB_DownMethodTab_ArcPatching) //Arc Patching
            {
                Msg Mes = new Msg();
                Mes.bd.ArcPatch = new ArcPatch();
                Mes.hd.Req = "ADDARCPATCH";
                Mes.bd.ArcPatch.DownMethod = QUADETOR.Types.EZpusobStahovani.HledatMezery;
                List<QUADETOR.Types.EArchiveType> archtypes = new List<QUADETOR.Types.EArchiveType>();
                foreach (object arch in this.LB_arctypepatch.SelectedItems)
                {
                    archtypes.Add(this.arclist.GetByName(arch.ToString()).ArchiveType);
                }
                // A blank ArcDown is created only so that SaveMethod has somewhere to write the
                // database target. Only its DB is used afterwards.
                Mes.bd.ArcDown = new ArcDown();
                Mes = SaveMethod(Mes);
                // With no ArcDown or no DB after SaveMethod, nothing is queued and the empty list
                // is returned.
                if (Mes.bd.ArcDown == null)
                    return Mess;
                if (Mes.bd.ArcDown.DB == null)
                    return Mess;
                Mes.bd.ArcPatch.ArcTypeDB = new List<ArcPatchArcTypesDB>();
                Mes.bd.ArcPatch.ArcTypeDB.Add(new ArcPatchArcTypesDB(archtypes, Mes.bd.ArcDown.DB));
                // Patching always takes its interval from the repeat panel through GetTime,
                // whichever time panel is shown.
                Mes.bd.ArcPatch.LoopRepeatTime = GetTime();
                Mess.Add(Mes);
            }
            else
            {
                // Each selected name becomes its own request. The page branches below repeat those
                // of GenerateMes, but ArcType comes from the current item.
                foreach (var arch in this.LB_atype.SelectedItems)
                {
                    Msg Mes = new Msg();
                    Mes.hd.Req = "ARCLOOP";
                    // Guards against LB_atype having no selected item; a warning is shown and the
                    // messages built so far are returned.
                    if (this.LB_atype.SelectedItem == null)
                    {
                        AdvancedMessageBox.Show(global::Resources.GlobalTR.SelectArchiveType, global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        
                        return Mess;
                    }
                    int nrt = 0;
                    DateTime st = new DateTime();
                    if (this.pnL_TimeSchedule1.Enabled)
                    {
                        nrt = pnL_TimeSchedule1.Repeat;
                        st = this.pnL_TimeSchedule1.StartNow ? new DateTime(2000, 1, 1) : this.pnL_TimeSchedule1.StartTime;
                    }
                    else
                    {
                        nrt = GetTime();
                        st = new DateTime(2000, 1, 1);
                    }
                    Mes.bd.ArcDown = new ArcDown
                    {
                        //Archive
                        ArcType = this.arclist.GetByName(arch.ToString()).ArchiveType,
                        //ArcConfig
                        ArcConfig = new SmpArcConfig(),
                        //ArcParam
                        ArcParam = new ArcParam(),
                        //DB
                        DB = new ToDB(),
                        //DownMethod
                        DownMethod = QUADETOR.Types.EZpusobStahovani.StaveNove,
                        //LoopRepeatTime
                        LoopRepeatTime = nrt,
                        //StartTime
                        StartTime = st,
                        //TimeRange
                        TimeRange = new TimeRange(),
                        //ToFile
                        ToFile = new ToFile(),
                        //OpType
                        OpType = 0,
                        //Size Limit
                        bytelimit = (int)this.nUD_SizeLimit.Value,
                        //Download timeout (minutes)
                        TimeToLive = (int)this.nUD_Timeout.Value
                    };
                    // Actual Data: this branch repeats the list-index and filter rules of
                    // GenerateMes.
                    if (this.DownMethodTab.SelectedTabPage == this.ActDataTab)
                    {

                        switch (lbActTypes.SelectedIndex)
                        {
                            case 0:
                                Mes.bd.ArcDown.ArcType = QUADETOR.Types.EArchiveType.ZakladniList2;
                                break;
                            case 1:
                                Mes.bd.ArcDown.ArcType = QUADETOR.Types.EArchiveType.priML;
                                break;
                            case 2:
                                Mes.bd.ArcDown.ArcType = QUADETOR.Types.EArchiveType.Jine48Hodiny;
                                break;
                        }
                        Mes.bd.ArcDown.OpType = 1;
                        //Filter For Actual Data
                        if (lbActTypes.SelectedIndex == 0)
                        {
                            if (!checkEdit1.Checked && !checkEdit2.Checked && !checkEdit3.Checked)
                            {
                                AdvancedMessageBox.Show(global::Resources.GlobalTR.AtLeastOneOfTheActualDataTypeHaveToBeSelected, global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                
                                return Mess;
                            }
                            Mes.bd.ArcDown.actDataFilter = new ActDataFilter();
                            Mes.bd.ArcDown.actDataFilter.MainData = this.checkEdit1.Checked;
                            Mes.bd.ArcDown.actDataFilter.Harmonics = this.checkEdit2.Checked;
                            switch (this.trackBarControl1.Value)
                            {
                                case 0:
                                    Mes.bd.ArcDown.actDataFilter.HarmOrder = 15;
                                    break;
                                case 1:
                                    Mes.bd.ArcDown.actDataFilter.HarmOrder = 25;
                                    break;
                                case 2:
                                    Mes.bd.ArcDown.actDataFilter.HarmOrder = 50;
                                    break;
                                case 3:
                                    Mes.bd.ArcDown.actDataFilter.HarmOrder = int.MaxValue;
                                    break;
                                default:
                                    Mes.bd.ArcDown.actDataFilter.HarmOrder = 25;
                                    break;
                            }
                            Mes.bd.ArcDown.actDataFilter.MM = this.checkEdit3.Checked;
                        }
                        if (lbActTypes.SelectedIndex == 2)
                        {
                            Mes.bd.ArcDown.OpType = 3;
                            if (!checkEdit1.Checked && !checkEdit4.Checked && !checkEdit5.Checked && !checkEdit3.Checked)
                            {
                                AdvancedMessageBox.Show(global::Resources.GlobalTR.AtLeastOneOfTheActualDataTypeHaveToBeSelected, global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                
                                return null;
                            }
                            Mes.bd.ArcDown.avgDataFilter = new AvgDataFilter();
                            Mes.bd.ArcDown.avgDataFilter.MainData = checkEdit1.Checked;
                            Mes.bd.ArcDown.avgDataFilter.Min = checkEdit4.Checked;
                            Mes.bd.ArcDown.avgDataFilter.Max = checkEdit5.Checked;
                            Mes.bd.ArcDown.avgDataFilter.MM = checkEdit3.Checked;
                        }
                    }//Act Data
                    else if (this.DownMethodTab.SelectedTabPage == this.AscTab)
                    {
                        List<byte> devs = new List<byte>();
                        for (int i = 0; i < this.autoScanPanel1.LB_devices.Items.Count; i++)
                        {
                            devs.Add(Byte.Parse(this.autoScanPanel1.LB_devices.Items[i].ToString()));
                        }
                        Mes.bd.ArcDown.DeviceAddresses = devs;
                        Mes.bd.ArcDown.DownMethod = QUADETOR.Types.EZpusobStahovani.GPRS_AutoScan;
                        Mes.bd.ArcDown.OpType = 2;
                    }//Autoscan GPRS
                    else if (this.DownMethodTab.SelectedTabPage == this.DownArcTab)
                    {
                        if (this.fromLastInDBPanel1.LastDBRB.Checked)
                        {
                            Mes.bd.ArcDown.DownMethod = QUADETOR.Types.EZpusobStahovani.StaveNove;
                        }
                        else if (this.fromLastInDBPanel1.FindMRB.Checked)
                        {
                            Mes.bd.ArcDown.DownMethod = QUADETOR.Types.EZpusobStahovani.HledatMezery;
                        }
                    }
                    else if (DownMethodTab.SelectedTabPage == RESTtab)
                    {
                        Mes.bd.ArcDown.RestObj = teConfIdentifyObject.Text;
                        Mes.bd.ArcDown.RestMeas = teConfIdentifyMeasName.Text;
                        if (Mes.bd.ArcDown.RestMeas == string.Empty)
                            Mes.bd.ArcDown.RestMeas = "DEFAULT";
                        if (Mes.bd.ArcDown.RestObj == string.Empty)
                            Mes.bd.ArcDown.RestObj = "DEFAULT";
                        Mes.bd.ArcDown.ResArchiveList = ResDevLocal.arch;
                        Mes.bd.ArcDown.OpType = 4;
                    }
                    // SaveMethod runs per message, so the database target and the setMsg callback
                    // apply to every archive type.
                    Mes = SaveMethod(Mes);
                    Mess.Add(Mes);
                    //Logging
                    string loginfo = "--Request for loop--";
                    // Writes a debug summary with archive type, the operation name by OpType (0
                    // archives, 1 actual, 2 autoscan, 3 average, 4 REST), method, storage and
                    // interval.
                    if (Mes.bd.ArcDown != null)
                    {
                        loginfo += System.Environment.NewLine;
                        loginfo += string.Format("Archive type: {0}", arch.ToString());
                        loginfo += System.Environment.NewLine;

                        loginfo += string.Format("Oper Type: ");
                        if (Mes.bd.ArcDown.OpType == 0)
                            loginfo += string.Format("Archives");
                        else if (Mes.bd.ArcDown.OpType == 1)
                            loginfo += string.Format("Actual data");
                        else if (Mes.bd.ArcDown.OpType == 3)
                            loginfo += string.Format("Average data");
                        else if (Mes.bd.ArcDown.OpType == 2)
                            loginfo += string.Format("Autoscan");
                        else if (Mes.bd.ArcDown.OpType == 4)
                            loginfo += string.Format("REST");
                        else
                            loginfo += string.Format("Wrong Op type, {0}", Mes.bd.ArcDown.OpType);
                        loginfo += System.Environment.NewLine;
                        loginfo += string.Format("Download method: {0}", Mes.bd.ArcDown.DownMethod.ToString());
                        loginfo += System.Environment.NewLine;
                        loginfo += string.Format("Storage: ");
                        // A non-empty file name is preferred over the database as the storage in
                        // the log line.
                        if (Mes.bd.ArcDown.ToFile != null && Mes.bd.ArcDown.ToFile.FileName != null && Mes.bd.ArcDown.ToFile.FileName.Length > 0)
                        {
                            loginfo += Mes.bd.ArcDown.ToFile.FileName;
                        }
                        else if (Mes.bd.ArcDown.DB != null && Mes.bd.ArcDown.DB.DBName != null)
                        {
                            loginfo += string.Format("{0}\\{1}", Mes.bd.ArcDown.DB.SQLServerName, Mes.bd.ArcDown.DB.DBName);
                        }
                        else
                        {
                            loginfo += "Invalid storage";
                        }
                        loginfo += System.Environment.NewLine;
                        loginfo += string.Format("Repeat time: {0}", Mes.bd.ArcDown.LoopRepeatTime);
                        loginfo += System.Environment.NewLine;
                    }
                    else
                    {
                        loginfo += System.Environment.NewLine;
                        loginfo += string.Format("Request message null");
                    }
                    log.Debug(loginfo);
                }
            }
            return Mess;
        }
        /// <summary>
        /// Same as GenerateMes but tagged with the LoopID stored by SetPanel, so the request refers
        /// to the existing loop.
        /// </summary>
        public Msg GenerateEditMes()
        {
            Msg Mes = GenerateMes();
            if (Mes == null)
                return null;
            // ERROR messages are passed back unchanged, so the caller can read ServiceMessage.
            if (Mes.hd.Req == "ERROR")
                return Mes;
            Mes.bd.ArcDown.LoopID = LoopID;
            return Mes;
        }
        /// <summary>
        /// Converts the repeat panel to seconds. Example: 1 day, 2 h, 3 min, 4 s gives 86400 + 7200
        /// + 180 + 4 = 93784.
        /// </summary>
        int GetTime()
        {
            return (int)this.repeatTimePanel.HoursUD.Value * Hours + (int)this.repeatTimePanel.MinutesUD.Value * Minutes + (int)this.repeatTimePanel.SecondsUD.Value + (int)this.repeatTimePanel.DaysUD.Value * Days;
        }
        /// <summary>
        /// LoopID is stored at once on the calling thread. Filling the controls happens on a new
        /// thread that marshals back to the UI thread through _SetPanel's Invoke.
        /// </summary>
        public void SetPanel(Msg Mes)
        {
            LoopID = Mes.bd.RunningArcloop.ArcDown.LoopID;
            System.Threading.Thread set = new System.Threading.Thread(() => { _SetPanel(Mes); });
            set.Start();

        }
        private void _SetPanel(Msg Mes)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MsgDelegate(_SetPanel), Mes);
            }
            else
            {
                // Copies the running loop's settings out of the message before touching any
                // control.
                int rt = Mes.bd.RunningArcloop.ArcDown.LoopRepeatTime;
                EArchiveType type = Mes.bd.RunningArcloop.ArcDown.ArcType;
                QUADETOR.Remoting.Structures.ToDB toDB = Mes.bd.RunningArcloop.ArcDown.DB;

                QUADETOR.Types.EZpusobStahovani downMethod = Mes.bd.RunningArcloop.ArcDown.DownMethod;
                List<byte> devAdrs = Mes.bd.RunningArcloop.ArcDown.DeviceAddresses;

                QUADETOR.Types.EDestinationStahovani downdest = Mes.bd.RunningArcloop.ArcDown.DownDest;
                int optype = Mes.bd.RunningArcloop.ArcDown.OpType;
                try
                {
                    // Splits the interval back into parts. Example: 93784 s gives TimeSpan
                    // 1.02:03:04, so days 1, hours 2, minutes 3, seconds 4, the reverse of
                    // GetTime.
                    TimeSpan t = new TimeSpan(0, 0, rt);
                    if (this.pnL_TimeSchedule1.Enabled)
                    {
                        pnL_TimeSchedule1.Repeat = rt;
                        // Start times with a year up to 2001, such as the StartNow placeholder
                        // written by GenerateMes, turn StartNow on instead of setting a time.
                        if (Mes.bd.RunningArcloop.ArcDown.StartTime.Year > 2001)
                            pnL_TimeSchedule1.StartTime = Mes.bd.RunningArcloop.ArcDown.StartTime;
                        else
                            this.pnL_TimeSchedule1.StartNow = true;

                    }
                    else
                    {
                        this.repeatTimePanel.HoursUD.Value = t.Hours;
                        this.repeatTimePanel.DaysUD.Value = t.Days;
                        this.repeatTimePanel.MinutesUD.Value = t.Minutes;
                        this.repeatTimePanel.SecondsUD.Value = t.Seconds;
                    }

                    try
                    {
                        // Selects the Actual Data list entry that matches the archive type; other
                        // types leave that list as it is.
                        switch (Mes.bd.RunningArcloop.ArcDown.ArcType)
                        {
                            case QUADETOR.Types.EArchiveType.ZakladniList2:
                                lbActTypes.SelectedIndex = 0;
                                break;
                            case QUADETOR.Types.EArchiveType.priML:
                                lbActTypes.SelectedIndex = 1;
                                break;
                            case QUADETOR.Types.EArchiveType.Jine48Hodiny:
                                lbActTypes.SelectedIndex = 2;
                                break;
                        }
                        object selectedobject = new object();

                        // Selects the archive by the same name text that SetAvArchives put in the
                        // list. The list is then locked to single selection for editing.
                        selectedobject = new QUADETOR.Types.ArchiveDescription(type).ArchiveName;
                        this.LB_atype.ClearSelected();
                        this.LB_atype.SelectedItem = selectedobject;
                        this.LB_atype.SelectionMode = SelectionMode.One;
                    }
                    catch
                    {
                    }

                    if (downdest == QUADETOR.Types.EDestinationStahovani.Databaze)
                    {
                        this.SaveMethodTab.SelectedTabPage = this.toDBPage;
                    }
                    // Refills the storage panel, including the credentials, so SaveMethod rebuilds
                    // the same ToDB on the next request.
                    if (toDB != null)
                    {
                        this.toDBPanel1.pass = toDB.PasswordD;
                        this.toDBPanel1.uid = toDB.UserID;
                        this.toDBPanel1.TXB_DBName.Text = toDB.DBName;
                        this.toDBPanel1.TXB_SQLName.Text = toDB.SQLServerName;
                    }
                    // OpType 0 (plain archives): the download method sets which radio button is
                    // checked.
                    if (optype == 0)
                    {
                        if (downMethod == QUADETOR.Types.EZpusobStahovani.StaveNove)
                        {
                            this.fromLastInDBPanel1.LastDBRB.Checked = true;
                            this.fromLastInDBPanel1.FindMRB.Checked = false;
                        }
                        else if (downMethod == QUADETOR.Types.EZpusobStahovani.HledatMezery)
                        {
                            this.fromLastInDBPanel1.FindMRB.Checked = true;
                            this.fromLastInDBPanel1.LastDBRB.Checked = false;
                        }
                    }
                    // OpType 1 (actual data): Min and Max are hidden. A missing filter ticks every
                    // box and the track bar is set to 3 (all harmonics).
                    if (optype == 1)
                    {
                        this.checkEdit4.Visible = false;
                        this.checkEdit5.Visible = false;
                        if (Mes.bd.RunningArcloop.ArcDown.ArcType == QUADETOR.Types.EArchiveType.priML)
                        {
                            lbActTypes.SelectedIndex = 1;
                        }
                        else
                        {
                            lbActTypes.SelectedIndex = 0;
                        }
                        if (Mes.bd.RunningArcloop.ArcDown.actDataFilter == null)
                        {
                            this.checkEdit1.Checked = true;
                            this.checkEdit2.Checked = true;
                            this.checkEdit3.Checked = true;
                            this.trackBarControl1.Value = 3;
                        }
                        else
                        {

                            this.checkEdit1.Checked = Mes.bd.RunningArcloop.ArcDown.actDataFilter.MainData;
                            this.checkEdit2.Checked = Mes.bd.RunningArcloop.ArcDown.actDataFilter.Harmonics;
                            this.checkEdit3.Checked = Mes.bd.RunningArcloop.ArcDown.actDataFilter.MM;
                            // Reverse of the track bar mapping in GenerateMes; an order not in
                            // {15, 25, 50, int.MaxValue} shows position 1 (25).
                            if (Mes.bd.RunningArcloop.ArcDown.actDataFilter.HarmOrder == 15)
                            {
                                this.trackBarControl1.Value = 0;
                            }
                            else if (Mes.bd.RunningArcloop.ArcDown.actDataFilter.HarmOrder == 25)
                            {
                                this.trackBarControl1.Value = 1;
                            }
                            else if (Mes.bd.RunningArcloop.ArcDown.actDataFilter.HarmOrder == 50)
                            {
                                this.trackBarControl1.Value = 2;
                            }
                            else if (Mes.bd.RunningArcloop.ArcDown.actDataFilter.HarmOrder == int.MaxValue)
                            {
                                this.trackBarControl1.Value = 3;
                            }
                            else
                            {
                                this.trackBarControl1.Value = 1;
                            }
                        }
                    }
                    // OpType 2 (auto-scan): the stored device addresses are added to the scan
                    // list.
                    if (optype == 2)
                    {
                        this.checkEdit4.Visible = false;
                        this.checkEdit5.Visible = false;
                        if (devAdrs != null)
                        {
                            foreach (byte dev in devAdrs)
                            {
                                this.autoScanPanel1.LB_devices.Items.Add(dev);
                            }
                        }
                    }
                    // OpType 3 (average data): the Min/Max layout is shown and harmonics are
                    // hidden. A missing filter ticks all four boxes.
                    if (optype == 3)
                    {
                        this.lbActTypes.SelectedIndex = 2;
                        this.checkEdit4.Visible = true;
                        this.checkEdit5.Visible = true;
                        this.trackBarControl1.Visible = false;
                        this.checkEdit2.Visible = false;
                        if (Mes.bd.RunningArcloop.ArcDown.avgDataFilter == null)
                        {
                            this.checkEdit1.Checked = true;
                            this.checkEdit4.Checked = true;
                            this.checkEdit5.Checked = true;
                            this.checkEdit3.Checked = true;
                        }
                        else
                        {
                            this.checkEdit1.Checked = Mes.bd.RunningArcloop.ArcDown.avgDataFilter.MainData;
                            this.checkEdit3.Checked = Mes.bd.RunningArcloop.ArcDown.avgDataFilter.MM;
                            this.checkEdit4.Checked = Mes.bd.RunningArcloop.ArcDown.avgDataFilter.Min;
                            this.checkEdit5.Checked = Mes.bd.RunningArcloop.ArcDown.avgDataFilter.Max;
                        }
                    }
                    // NumericUpDown throws if a stored value is outside its range. The catch below
                    // then logs it, and the rest of this block is skipped.
                    this.nUD_SizeLimit.Value = Mes.bd.RunningArcloop.ArcDown.bytelimit;
                    this.nUD_Timeout.Value = Mes.bd.RunningArcloop.ArcDown.TimeToLive;
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }

            }

        }
        /// <summary>
        /// Attaches the database target when the Store To page is selected and the panel is not in
        /// ENVIS mode. In any other case the message is returned unchanged, with whatever DB it
        /// already had.
        /// </summary>
        private Msg SaveMethod(Msg Mes)
        {
            if (Mes != null)
                if (this.SaveMethodTab.SelectedTabPage == this.toDBPage)
                {
                    if (!ENVISMode)
                    {
                        // Both the database name and the server name are required.
                        if (this.toDBPanel1.TXB_DBName.Text.Length > 0 && this.toDBPanel1.TXB_SQLName.Text.Length > 0)
                        {
                            if (Mes.bd.ArcDown == null)
                                return Mes;
                            // Builds the target from the storage panel's fields, marks the
                            // destination as database, and passes the message to setMsg.
                            Mes.bd.ArcDown.DB = new ToDB()
                            {
                                DBName = this.toDBPanel1.TXB_DBName.Text,
                                SQLServerName = this.toDBPanel1.TXB_SQLName.Text,
                                PasswordD = this.toDBPanel1.pass,
                                UserID = this.toDBPanel1.uid
                            };
                            Mes.bd.ArcDown.DownDest = QUADETOR.Types.EDestinationStahovani.Databaze;
                            if (setMsg != null)
                                this.setMsg(Mes);
                        }
                        else
                        {
                            // Missing names turn the message into an ERROR request that carries
                            // the warning text, and the warning is shown as well.
                            Mes.hd.Req = "ERROR";
                            Mes.bd.ServiceMessage = global::Resources.GlobalTR.SelectDBAndSQL;
                            AdvancedMessageBox.Show(global::Resources.GlobalTR.SelectDBAndSQL, global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            return Mes;
                        }
                    }
                }
            return Mes;
        }
        /// <summary>
        /// Sets the first layout when the control loads: selects the first archive and matches the
        /// visible panels to the current download mode.
        /// </summary>
        private void ArcLoopPanel_Load(object sender, EventArgs e)
        {
            if (this.LB_atype.Items.Count > 0)
                this.LB_atype.SelectedIndex = 0;
            if (this.DownMethodTab.SelectedTabPage == this.toDBPage || this.DownMethodTab.SelectedTabPage == this.ActDataTab)
                this.LB_atype.Visible = false;
            else
                this.LB_atype.Visible = true;
            // Auto-scan hides the whole time group. Other pages show one of the two time panels,
            // and which one is Enabled drives GenerateMes.
            if (this.DownMethodTab.SelectedTabPage == this.AscTab)
            {
                this.GC_time.Visible = false;
            }
            else
            {
                this.GC_time.Visible = true;
                if (this.DownMethodTab.SelectedTabPage == this.ActDataTab)
                {
                    this.repeatTimePanel.Visible = true;
                    this.repeatTimePanel.Enabled = true;
                    this.pnL_TimeSchedule1.Visible = false;
                    this.pnL_TimeSchedule1.Enabled = false;
                }
                else
                {
                    this.repeatTimePanel.Visible = false;
                    this.repeatTimePanel.Enabled = false;
                    this.pnL_TimeSchedule1.Visible = true;
                    this.pnL_TimeSchedule1.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Shows the harmonic range that matches the HarmOrder chosen for the same position in
        /// GenerateMes.
        /// </summary>
        private void trackBarControl1_EditValueChanged(object sender, EventArgs e)
        {
            switch (this.trackBarControl1.Value)
            {
                case 0:
                    this.lbl_harmcnt.Text = "1-15h";
                    break;
                case 1:
                    this.lbl_harmcnt.Text = "1-25h";
                    break;
                case 2:
                    this.lbl_harmcnt.Text = "1-50h";
                    break;
                case 3:
                    this.lbl_harmcnt.Text = "max.";
                    break;
                default:
                    this.lbl_harmcnt.Text = "1-25h";
                    break;
            }
        }
        /// <summary>
        /// The harmonic-order slider and its label can be used only while Harmonics is ticked.
        /// </summary>
        private void checkEdit2_CheckedChanged(object sender, EventArgs e)
        {
            this.trackBarControl1.Enabled = this.checkEdit2.Checked;
            this.lbl_harmcnt.Enabled = this.checkEdit2.Checked;
        }
        /// <summary>
        /// Acts only when the list holds more than one entry. The filter panel shows for index 0
        /// (harmonics layout) and index 2 (Min/Max layout), and is hidden for index 1.
        /// </summary>
        private void lbActTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lbActTypes.Items.Count > 1)
            {
                this.pnl_actfiltr.Visible = lbActTypes.SelectedIndex == 0 || lbActTypes.SelectedIndex == 2;
                if (lbActTypes.SelectedIndex == 0)
                {
                    this.checkEdit4.Visible = false;
                    this.checkEdit5.Visible = false;
                    this.checkEdit2.Visible = true;
                    this.trackBarControl1.Visible = true;
                }
                else
                    if (lbActTypes.SelectedIndex == 2)
                {
                    this.checkEdit4.Visible = true;
                    this.checkEdit5.Visible = true;
                    this.checkEdit2.Visible = false;
                    this.trackBarControl1.Visible = false;
                }
            }
        }
        /// <summary>
        /// Sets text in REST Measurement Name text box
        /// </summary>
        /// <param name="mes">Text to set in TE box</param>
        public void SetResMes(string mes)
        {
            // Re-runs on the UI thread when called from another thread.
            if (InvokeRequired)
            {
                Invoke(new TextDelegate(SetResMes), mes);
                return;
            }
            teConfIdentifyMeasName.Text = mes;
        }
        /// <summary>
        /// Sets text in REST Object text box
        /// </summary>
        /// <param name="ob">Text to set in TE box</param>
        public void SetResOb(string ob)
        {
            if (InvokeRequired)
            {
                Invoke(new TextDelegate(SetResOb), ob);
                return;
            }
            teConfIdentifyObject.Text = ob;
        }
        /// <summary>
        /// Inserts REST structure obtained from connecting device to tree list and to others tabs
        /// </summary>
        /// <param name="RES">ResDevice strucute from connected device</param>
        public void FillREST(ResDevice RES)
        {
            // Builds the REST tree: one root node per archive with its avg and min/max flags, and
            // one child per quantity under it.
            if (InvokeRequired)
            {
                Invoke(new ResDeviceDelegate(FillREST), RES);
                return;
            }
            // A null structure is ignored. An empty archive list is stored but adds no nodes.
            if (RES == null)
                return;
            ResDevLocal = RES;
            if (RES.arch.Count <= 0)
                return;
            List<ResArchive> RESTArchs = RES.arch;

            for (int i = 0; i < RESTArchs.Count; i++)
            {
                // Tags connect tree nodes to the structure: "ARCH_" + archive name for a root, and
                // root tag + "_" + quantity name for a child. The tree handlers find nodes by
                // these tags.
                string id = "ARCH_" + RESTArchs[i].name;
                // An archive with no user name is given "Archive " plus its index, written back
                // into the structure. Example: index 0, name "A" shows as "Archive 0 (A)" with tag
                // "ARCH_A".
                if (string.IsNullOrEmpty(RESTArchs[i].UserName))
                    RESTArchs[i].UserName = "Archive " + i.ToString();
                string name = RESTArchs[i].name;
                if (!string.IsNullOrEmpty(RESTArchs[i].UserName))
                    name = RESTArchs[i].UserName + " (" + RESTArchs[i].name + ")";
                Nodes.TreeListNode parent = list1.AppendNode(new object[] { name, RESTArchs[i].Save, RESTArchs[i].Save2 }, (Nodes.TreeListNode)null);
                parent.Tag = id;

                for (int j = 0; j < RESTArchs[i].list.Count; j++)
                {
                    // Child text is the quantity name with the value in brackets, e.g. name "U"
                    // and "V" give "U[V]". The two check columns come from Save and Save2.
                    Nodes.TreeListNode child = list1.AppendNode(new object[] { RESTArchs[i].list[j].name + "[" + RESTArchs[i].list[j].jed + "]", RESTArchs[i].list[j].Save, RESTArchs[i].list[j].Save2 }, parent);
                    child.Tag = id + "_" + RESTArchs[i].list[j].name;
                }

            }
            // The record-name box starts with the first archive's user name.
            if (RESTArchs.Count > 0)
                teConfIdentifyMeasName.Text = RESTArchs[0].UserName;
        }
        /// <summary>
        /// Changes check state for all children nodes with the same name as target node after some condition was checked
        /// </summary>
        /// <param name="sender">Data Holder</param>
        /// <param name="e">Event Arguments</param>
        private void list1_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            // Runs while a check box in the avg or min/max column is changing. Other columns, and
            // the time before FillREST, are ignored.
            if (ResDevLocal == null)
                return;
            if (e.Column != colAvg && e.Column != colMinMax)
                return;
            try
            {
                List<ResArchive> RESTArchs = ResDevLocal.arch;

                // Writes the new value into the node at once, so the tree already holds it when
                // the states are read back below.
                e.Node.SetValue(e.Column, e.Value);
                for (int i = 0; i < RESTArchs.Count; i++)
                {
                    string id = "ARCH_" + RESTArchs[i].name;
                    // Ticking an archive's root node applies the same value to all of its quantity
                    // nodes in that column.
                    if (e.Node.Tag.ToString() == id)     //archive node
                    {
                        for (int j = 0; j < RESTArchs[i].list.Count; j++)
                        {
                            SetNodeValue(list1.Nodes, e.Column, id + "_" + RESTArchs[i].list[j].name, e.Value);
                        }
                    }///if on archive node column
                }///for RESTArchs

                // Copies the child check states into ResDevLocal. Then each root is recomputed
                // from its children.
                UpdateRESTbyTree();
                for (int i = 0; i < RESTArchs.Count; i++)
                {
                    ///get all children nodes save flag
                    int allchildavg = -1;
                    int allchildminmax = -1;
                    string id = "ARCH_" + RESTArchs[i].name;
                    for (int j = 0; j < RESTArchs[i].list.Count; j++)
                    {
                        if (allchildavg == -1)
                            allchildavg = (RESTArchs[i].list[j].Save) ? 1 : 0;
                        else if (allchildavg == 0 && RESTArchs[i].list[j].Save)
                            allchildavg = 2;
                        else if (allchildavg == 1 && !RESTArchs[i].list[j].Save)
                            allchildavg = 2;

                        if (allchildminmax == -1)
                            allchildminmax = (RESTArchs[i].list[j].Save2) ? 1 : 0;
                        else if (allchildminmax == 0 && RESTArchs[i].list[j].Save2)
                            allchildminmax = 2;
                        else if (allchildminmax == 1 && !RESTArchs[i].list[j].Save2)
                            allchildminmax = 2;
                    }///gets all children nodes save flag
                    // An archive with no quantities stays at -1 and, like the mixed case, gets
                    // null.
                    bool? val = null;
                    if (allchildavg == 0)
                        val = false;
                    if (allchildavg == 1)
                        val = true;
                    SetNodeValue(list1.Nodes, colAvg, id, val);

                    val = null;
                    if (allchildminmax == 0)
                        val = false;
                    if (allchildminmax == 1)
                        val = true;
                    SetNodeValue(list1.Nodes, colMinMax, id, val);
                }///for archives
            }
            catch
            {
            }
        }
        private void list1_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (ResDevLocal == null)
                return;
            if (e.Node == null)
                return;
            if (e.Node.Tag == null)
                return;
            try
            {
                List<ResArchive> RESTArchs = ResDevLocal.arch;

                for (int i = 0; i < RESTArchs.Count; i++)
                {
                    string id = "ARCH_" + RESTArchs[i].name;
                    if (e.Node.Tag.ToString() == id)     //archive node
                    {
                        return;
                    }///if on archive node column
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Updates Rest struct from check boxes in tree list
        /// </summary>
        public void UpdateRESTbyTree()
        {
            // Writes each quantity's Save and Save2 from its avg and min/max cells, found by tag.
            // Archive-level flags are not changed here.
            try
            {
                if (ResDevLocal == null)
                    return;

                List<ResArchive> RESTArchs = ResDevLocal.arch;

                for (int i = 0; i < RESTArchs.Count; i++)
                {
                    string id = "ARCH_" + RESTArchs[i].name;
                    for (int j = 0; j < RESTArchs[i].list.Count; j++)
                    {
                        RESTArchs[i].list[j].Save = GetNodeState(list1.Nodes, colAvg, id + "_" + RESTArchs[i].list[j].name);
                        RESTArchs[i].list[j].Save2 = GetNodeState(list1.Nodes, colMinMax, id + "_" + RESTArchs[i].list[j].name);
                    }///for names
                }///for Archives
            }
            catch
            { }
        }
        /// <summary>
        /// Gets tree node by its Tag
        /// </summary>
        /// <param name="nodes">Node collection</param>
        /// <param name="id">Tag to find</param>
        /// <returns></returns>
        private Nodes.TreeListNode GetNodeByTag(Nodes.TreeListNodes nodes, string id)
        {
            // Depth-first search of the whole tree and returns the first node whose Tag is exactly
            // the given string, or null.
            foreach (Nodes.TreeListNode n in nodes)
            {
                Nodes.TreeListNode res = null;

                if ((n.Tag as string) == id)
                    return n;

                if (n.Nodes != null)
                    res = GetNodeByTag(n.Nodes, id);
                if (res != null)
                    return res;
            }
            return null;
        }
        /// <summary>
        /// Gets node state for specific node and column
        /// </summary>
        /// <param name="nodes">Node collection</param>
        /// <param name="col">Column</param>
        /// <param name="id">Tag to find</param>
        /// <returns>Node state</returns>
        private bool GetNodeState(Nodes.TreeListNodes nodes, Columns.TreeListColumn col, string id)
        {
            Nodes.TreeListNode n = GetNodeByTag(nodes, id);
            return GetNodeState(n, col);
        }
        /// <summary>
        /// Gets node state for specific node and column
        /// </summary>
        /// <param name="n">Specific node</param>
        /// <param name="col">Column</param>
        /// <returns>Node state</returns>
        private bool GetNodeState(Nodes.TreeListNode n, Columns.TreeListColumn col)
        {
            // A missing node, a hidden node, or a cell that is not a bool (for example
            // indeterminate null) counts as false.
            if (n == null)
                return false;
            if (!n.Visible)
                return false;
            object val = n.GetValue(col);
            if (val is bool)
                return (bool)val;
            return false;
        }
        /// <summary>
        /// Sets node value for the given column
        /// </summary>
        /// <param name="nodes">Collection of nodes</param>
        /// <param name="col">Column to be changed</param>
        /// <param name="id">Node tag to find</param>
        /// <param name="value">Value to set</param>
        private void SetNodeValue(Nodes.TreeListNodes nodes, Columns.TreeListColumn col, string id, object value)
        {
            // Does nothing when no node has the tag.
            Nodes.TreeListNode n = GetNodeByTag(nodes, id);
            if (n != null)
                n.SetValue(col, value);
        }
        /// <summary>
        /// Shows the repeat time panel or the time schedule panel based on the selected tab page
        /// </summary>
        /// <param name="sender">Data Holder</param>
        /// <param name="e">Event Arguments</param>
        private void DownMethodTab_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // Actual Data uses the days/hours/minutes/seconds panel; every other page uses the
            // schedule panel. Because only the active one is Enabled, GenerateMes reads the
            // interval from the right one.
            if (e.Page == ActDataTab)
            {
                this.repeatTimePanel.Visible = true;
                this.repeatTimePanel.Enabled = true;
                this.pnL_TimeSchedule1.Visible = false;
                this.pnL_TimeSchedule1.Enabled = false;
            }
            else
            {
                this.repeatTimePanel.Visible = false;
                this.repeatTimePanel.Enabled = false;
                this.pnL_TimeSchedule1.Visible = true;
                this.pnL_TimeSchedule1.Enabled = true;
            }
        }

        /// <summary>
        /// Advanced shows the download-method options and the timeout/size-limit panel together.
        /// </summary>
        private void checkEdit6_CheckedChanged(object sender, EventArgs e)
        {
            this.fromLastInDBPanel1.Visible = this.checkEdit6.Checked;
            this.panel1.Visible = this.checkEdit6.Checked;
        }
        #endregion Функции

    }
}
