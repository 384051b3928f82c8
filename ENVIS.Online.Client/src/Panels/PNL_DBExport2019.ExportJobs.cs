/*
 * Defines the panel where export jobs are listed and edited. It translates the captions, fills the
 * aggregation-period pickers and turns the job list (_ListSetting) into grid rows. Choosing one
 * row loads that DBExport into the editor controls through the Setting setter (refreshGUI).
 * Reading Setting copies the controls back into the same object (refreshSetting). The save handler
 * validates the form with isAllFilled and then sends DBEXPORT_ADD or DBEXPORT_EDIT through
 * main.queues. The dataGridView1_DontUpdate flag stops the selection handler from running while
 * the grid is being rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Client.Resources;
using QUADETOR.Remoting;
using QUADETOR.Remoting.Structures;
using ENVIS.Model;
using ENVIS.Facade;
using QUADETOR.Structures.SMP;

namespace Client.Panels
{
    public partial class PNL_DBExport2019 : XtraUserControl
    {
        /// <summary>
        /// Applies the translated captions. The comboBoxEdit2 items are added in the order Custom,
        /// Daily, Weekly, Monthly, so index 0 is the custom hour interval and indices 1 to 3 map to
        /// BackInterval -1, -2 and -3 in refreshGUI and refreshSetting.
        /// </summary>
        void Translate()
        {
            BTN_saveNew.Text = GlobalTR.SaveAsNew;
            BTN_remove.Text = GlobalTR.Remove;
            BTN_backupNow.Text = GlobalTR.ExportNow;
            BTN_save.Text = GlobalTR.Save;
            FileName.HeaderText = GlobalTR.FileName;
            DBName.HeaderText = GlobalTR.DBName;
            NextBackup.HeaderText = GlobalTR.NextExport;
            LastResult.HeaderText = GlobalTR.LastResult;
            groupControl1.Text = GlobalTR.ObjectList;
            groupControl2.Text = GlobalTR.ExportSetting;
            groupControl2a.Text = GlobalTR.PerformAt;
            groupControl3.Text = GlobalTR.DataToExport;
            groupControl4.Text = GlobalTR.FileName;
            groupControl5.Text = GlobalTR.Database;
            groupControl6.Text = GlobalTR.ExportPeriod;
            groupControl7.Text = GlobalTR.KeepOnlyLastXExportedFiles;
            groupControl9.Text = GlobalTR.Aggregation;
            // The format string is filled with the literal 0, so the hint shows the number the
            // user must enter.
            labelControl5.Text = string.Format(GlobalTR.ForInfinitySetValueTo0, 0);
            label1.Text = GlobalTR.Main;
            label2.Text = GlobalTR.Overlap +" [min]:";
            label3.Text = GlobalTR.Hours;
            label4.Text = GlobalTR.Days;
            BackupMethod.HeaderText = GlobalTR.ExportType;
            BackupPeriod.HeaderText = GlobalTR.ExportPeriod;
            colData.Caption = GlobalTR.Data;
            colName.Caption = GlobalTR.Name;
            comboBoxEdit2.Properties.Items.Clear();
            comboBoxEdit2.Properties.Items.AddRange(new object[] { GlobalTR.Custom, GlobalTR.Daily, GlobalTR.Weekly, GlobalTR.Monthly });
            linkLabel1.Text = GlobalTR.ReconnectDB;
            label5.Text = GlobalTR.PQMain;
            label6.Text = GlobalTR.Elmeter;
            linkLabel2.Text = GlobalTR.ReconnectDB;
            BTN_enable.Text = GlobalTR.Enable;
            BTN_disable.Text = GlobalTR.Disable;
            simpleButton1.Text = GlobalTR.SelectDB;
            simpleButton2.Text = GlobalTR.SelectFile;
            simpleButton3.Text = GlobalTR.Reload;
            label9.Text = GlobalTR.EMailAddress;
            LL_SMTPConfig.Text = GlobalTR.SMTPConfiguration;
            simpleButton4.Text = GlobalTR.Reload;
            BTN_RmvEml.Text = GlobalTR.Remove;
            simpleButton5.Text = GlobalTR.Reload;
            State.HeaderText = GlobalTR.State;
            treeListColumn1.Caption = " " + GlobalTR.Name;
            treeListColumn3.Caption = " " + GlobalTR.Name;
            treeListColumnAlias.Caption = GlobalTR.Alias;
            treeListColumn6.Caption = GlobalTR.Alias;
            groupBox1.Text = GlobalTR.EMailNotification;
            BTN_Archives.Text = GlobalTR.Archives;
            BTN_Usets.Text = GlobalTR.UserSets;
            BTN_AddEml.Text = GlobalTR.Add;
            dockPanel1.Text = GlobalTR.Setting;


            // Index 0 is Cumulative and index 1 is Profile, which matches the EnergyAggType
            // mapping in refreshGUI and refreshSetting.
            cbEType.Properties.Items.Add(GlobalTR.Cumulative);
            cbEType.Properties.Items.Add(GlobalTR.Profile);
            cbEType.SelectedIndex = 0;
        }

        /// <summary>
        /// Translate must run before SelectedIndex = 1, because Translate is what fills
        /// comboBoxEdit2 with its items. Index 1 makes Daily the default.
        /// </summary>
        public PNL_DBExport2019()
        {
            InitializeComponent();
            Translate();
            comboBoxEdit2.SelectedIndex = 1;

            // The editing groups start disabled, because no job is selected yet.
            groupControl1.Enabled = false;
            groupControl2.Enabled = false;
            groupControl3.Enabled = false;
            groupControl4.Enabled = false;
            panelControl2.Enabled = false;

            cbMainAgg.Properties.Items.Clear();
            // Every entry is a period in seconds, with 0 first. Jobs store the interval in
            // milliseconds: refreshSetting multiplies by 1000 (900 s becomes 900000), and
            // refreshGUI divides back.
            foreach (int i in new int[] { 0, 1, 2, 3, 5, 10, 15, 20, 30, 60, 120, 240, 300, 360, 600, 720, 900, 1200, 1800, 3600, 2 * 3600, 6 * 3600, 12 * 3600, 24 * 3600 })
            {
                cbMainAgg.Properties.Items.Add(new Period(i));
            }

            cbPQMainAgg.Properties.Items.Clear();
            foreach (int i in new int[] { 0, 600, 2 * 3600, 24 * 3600 })
            {
                cbPQMainAgg.Properties.Items.Add(new Period(i));
            }

            cbELMAgg.Properties.Items.Clear();
            foreach (int i in new int[] { 0, 300, 600, 900, 1800, 3600, 2 * 3600, 6 * 3600, 12 * 3600, 24 * 3600 })
            {
                cbELMAgg.Properties.Items.Add(new Period(i));
            }
            // Each picker starts on its first entry, which is the 0-second period.
            cbMainAgg.SelectedIndex = 0;
            cbPQMainAgg.SelectedIndex = 0;
            cbELMAgg.SelectedIndex = 0;
        }

        /// <summary>
        /// Stores the form whose queues carry the server messages. Without it, timer1_Tick and the
        /// save handler send nothing, because both check main != null.
        /// </summary>
        public PNL_DBExport2019(Devices_Form Main) : this()
        {
            main = Main;
        }
        /// <summary>
        /// The setter stores the list and rebuilds the grid at once. The getter calls
        /// refreshListSetting, which changes nothing, so it returns the list as it was last set.
        /// </summary>
        public List<QUADETOR.Remoting.Structures.DBExport> ListSetting
        {
            set
            {
                _ListSetting = value;
                refreshGUIDGV();

            }
            get
            {
                refreshListSetting();
                return _ListSetting;
            }
        }

        private void refreshListSetting()
        {
            ; // nothing to do
        }

        /// <summary>
        /// Passing true shows only the save-new, remove and export-now buttons. The enable and
        /// disable buttons are hidden only when p is false; callers show one of them according to
        /// the selected job's Enabled state.
        /// </summary>
        void SetButtons(bool p)
        {
            BTN_saveNew.Visible = p;
            BTN_remove.Visible = p;
            BTN_backupNow.Visible = p;
            if (!p)
            {
                BTN_enable.Visible = p;
                BTN_disable.Visible = p;
            }
        }
        /// <summary>
        /// Rebuilds the grid from _ListSetting on the UI thread, marshalling the call through
        /// Invoke when needed. The selected rows, the sort and the scroll position are kept across
        /// the rebuild.
        /// </summary>
        void refreshGUIDGV()
        {
            try
            {
                if (dataGridView1.InvokeRequired)
                    dataGridView1.Invoke(new delegat(refreshGUIDGV));
                else
                {
                    // While the grid is cleared and refilled, this flag makes
                    // dataGridView1_SelectionChanged return early. Otherwise that handler would
                    // close the data source and reload Setting for every change the rebuild
                    // causes.
                    dataGridView1_DontUpdate = true;
                    int scrollind = dataGridView1.FirstDisplayedScrollingRowIndex;
                    // The selected rows are remembered by job ID rather than by row object or
                    // index. The rows are recreated below, and sorting can move them.
                    List<long> selectedIDs = new List<long>();
                    if (dataGridView1.SelectedRows.Count > 0)
                    {
                        foreach (System.Windows.Forms.DataGridViewRow row in dataGridView1.SelectedRows)
                        {
                            if (row.Tag != null && row.Tag is DBExport && (row.Tag is DBExport))
                                selectedIDs.Add((row.Tag as DBExport).ID);
                        }
                    }

                    if (_ListSetting != null)
                    {
                        List<System.Windows.Forms.DataGridViewRow> rows = new List<System.Windows.Forms.DataGridViewRow>();
                        System.Windows.Forms.DataGridViewRow row;
                        foreach (DBExport exp in _ListSetting)
                        {
                            row = new System.Windows.Forms.DataGridViewRow();
                            string strInterv = "";
                            // BackInterval uses -1 to -5 for calendar periods (day, week, month,
                            // quarter, year) and positive values for a count of hours. For
                            // example, 30 becomes TimeSpan(0,30,0,0), which is 1 day and 6 hours,
                            // shown as Every 1 Days And 6 Hours. Zero, and negatives below -5,
                            // show NotSet.
                            switch (exp.BackInterval)
                            {
                                case -1:
                                    strInterv = GlobalTR.EveryDay;
                                    break;
                                case -2:
                                    strInterv = GlobalTR.EveryWeek;
                                    break;
                                case -3:
                                    strInterv = GlobalTR.EveryMonth;
                                    break;
                                case -4:
                                    strInterv = GlobalTR.EveryQuarter;
                                    break;
                                case -5:
                                    strInterv = GlobalTR.EveryYear;
                                    break;
                                default:
                                    if (exp.BackInterval > 0)
                                    {
                                        TimeSpan ts = new TimeSpan(0, exp.BackInterval, 0, 0);
                                        strInterv = GlobalTR.Every;
                                        if (ts.Days > 0)
                                        {
                                            strInterv += string.Format(" {0} {1} ", ts.Days, GlobalTR.Days);
                                            if (ts.Hours > 0)
                                                strInterv += string.Format(GlobalTR.And);
                                        }
                                        if (ts.Hours > 0)
                                        {
                                            strInterv += string.Format(" {0} {1} ", ts.Hours, GlobalTR.Hours);
                                        }
                                    }
                                    else
                                        strInterv = GlobalTR.NotSet;
                                    break;
                            }
                            string strTodb = string.Empty;
                            if (exp.ToDB != null)
                                strTodb = exp.ToDB.ToString();

                            // Only calendar intervals have a fixed time of day, so only those get
                            // BackupTime appended as a short time.
                            if (exp.BackInterval < 0)
                                strInterv += string.Format(" {1} {0}", exp.BackupTime.ToShortTimeString(), GlobalTR.At);
                            if (!exp.Enabled)
                            {
                                row.DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
                                row.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Gray;
                            }
                            var lstDataName = exp.filename;
                            var strData = string.Empty;
                            // The data column shows the export-set path joined with backslashes,
                            // so ["A","B"] becomes A\B. Without a set, it shows the file type when
                            // the plugin type is absent or is the bool placeholder; otherwise it
                            // shows the plugin type string.
                            if (exp.ExportSet != null && exp.ExportSet.Count > 0)
                            {
                                foreach (string s in exp.ExportSet)
                                {
                                    strData += s + "\\";
                                }
                                strData = strData.TrimEnd('\\');
                            }
                            else if ((exp.PluginType == null || exp.PluginType.isSameType(typeof(bool))))
                            {
                                strData = exp.FileType.ToString();
                            }
                            else
                                strData = exp.PluginType.PluginTypeStringSerializationOnly;
                            var lastResult = string.Empty;
                            if (exp.LastResult != null)
                                lastResult = exp.LastResult.ToString();
                            // The seven values fill the row's cells by position, so their order
                            // has to follow the grid's column order.
                            string[] cells = new string[] { 
										  strTodb, strData, lstDataName,
										   strInterv, exp.NextTime.ToString("g"), lastResult,
										   exp.Enabled? GlobalTR.Enabled : GlobalTR.Disabled
										   };
                            row.CreateCells(this.dataGridView1, (object[])cells);
                            // The Tag keeps the DBExport itself. Selection handling and restoring
                            // the selection both read the job from here.
                            row.Tag = exp;
                            rows.Add(row);
                        }
                        dataGridView1.Rows.Clear();
                        // Rows added with AddRange are not placed in the sort order, so the
                        // current sort column and direction are reapplied. A sort order of None
                        // falls back to Ascending.
                        var currCol = dataGridView1.SortedColumn;
                        var sortOrder = dataGridView1.SortOrder;
                        dataGridView1.Rows.AddRange(rows.ToArray());
                        if (currCol != null)
                        {
                            System.ComponentModel.ListSortDirection ver;
                            if (sortOrder == System.Windows.Forms.SortOrder.Ascending)
                                ver = System.ComponentModel.ListSortDirection.Ascending;
                            else
                                if (sortOrder == System.Windows.Forms.SortOrder.Descending)
                                    ver = System.ComponentModel.ListSortDirection.Descending;
                                else
                                    ver = System.ComponentModel.ListSortDirection.Ascending;
                            dataGridView1.Sort(currCol, ver);
                        }
                        // The rows are new objects, so the earlier selection is rebuilt by
                        // matching job IDs.
                        dataGridView1.ClearSelection();
                        foreach (System.Windows.Forms.DataGridViewRow row2 in dataGridView1.Rows)
                        {
                            if (row2.Tag != null && (row2.Tag is DBExport))
                            {
                                var id = (row2.Tag as DBExport).ID;
                                if (selectedIDs.Contains(id))
                                    row2.Selected = true;
                            }
                        }
                    }
                    else
                        dataGridView1.Rows.Clear();


                    // With no selection, all the job buttons are hidden. With exactly one row,
                    // enable or disable is shown depending on whether the job is enabled. With
                    // several rows, the buttons stay as they were.
                    if (dataGridView1.SelectedRows.Count <= 0)
                        SetButtons(false);
                    else
                        if (dataGridView1.SelectedRows.Count == 1)
                        {
                            DBExport exp = dataGridView1.SelectedRows[0].Tag as DBExport;
                            if (exp != null)
                            {
                                BTN_enable.Visible = !exp.Enabled;
                                BTN_disable.Visible = exp.Enabled;
                            }
                        }
                    // The scroll position is restored only if that row still exists. For example,
                    // an index of 5 needs at least 6 rows.
                    if (scrollind >= 0 && dataGridView1.Rows.Count >= scrollind + 1)
                        dataGridView1.FirstDisplayedScrollingRowIndex = scrollind;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            // The flag is cleared after the try/catch, so an error during the rebuild cannot leave
            // the selection handler blocked.
            dataGridView1_DontUpdate = false;
        }

        /// <summary>
        /// On each tick, when a form is attached, it asks the server again for all export jobs.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (main != null)
                main.queues.Send("DBEXPORT_GETALL");
        }

        int selectedrow = -1;
        string name = "";
        /// <summary>
        /// The setter loads the job into the controls and resets changed. The getter has side
        /// effects: it first writes the controls back into _Setting, and creates a new DBExport
        /// when _Setting is null.
        /// </summary>
        public DBExport Setting
        {
            set
            {
                _Setting = value;
                refreshGUI();
                changed = false;
            }
            get
            {
                refreshSetting();
                return _Setting;
            }
        }

        private void SomethingChanged(object sender, EventArgs e)
        {
        }



        /// <summary>
        /// Every control is reset to its default before the null check. Setting Setting to null
        /// therefore leaves an empty editor with Daily selected.
        /// </summary>
        private void refreshGUI()
        {
            if (InvokeRequired)
            {
                Invoke(new delegat(refreshGUI));
                return;
            }
            BTN_Archives.Enabled = true;
            BTN_Usets.Enabled = true;
            listBoxControl1.Items.Clear();
            LB_Emails.Items.Clear();
            // The DontUpdate flags around Nodes.Clear suppress the tree event handlers while the
            // trees are emptied.
            InstrumentList_DontUpdate = true;
            InstrumentList.Nodes.Clear();
            InstrumentList_DontUpdate = false;
            treelist1_DontUpdate = true;
            treeList1.Nodes.Clear();
            treelist1_DontUpdate = false;
            checkedListBoxControl1.Items.Clear();
            spinEdit3.Value = 0;
            comboBoxEdit2.SelectedIndex = 1;
            linkLabel1.Visible = false;
            if (_Setting == null)
                return;
            if (_Setting.ToDB != null)
            {
                listBoxControl1.Items.Add(_Setting.ToDB);
                linkLabel1.Visible = true;
            }
            spinEdit3.Value = _Setting.KeepBackups;

            // Only -1 to -3 have combo entries. A positive value selects Custom and splits the
            // hours into days and hours, so 50 becomes 2 days and 2 hours. Any other value, such
            // as -4 or 0, keeps the Daily index set during the reset.
            switch (_Setting.BackInterval)
            {
                case -1:
                    comboBoxEdit2.SelectedIndex = 1;
                    break;
                case -2:
                    comboBoxEdit2.SelectedIndex = 2;
                    break;
                case -3:
                    comboBoxEdit2.SelectedIndex = 3;
                    break;
                default:
                    if (_Setting.BackInterval > 0)
                    {
                        comboBoxEdit2.SelectedIndex = 0;
                        TimeSpan ts = new TimeSpan(0, _Setting.BackInterval, 0, 0);
                        UD_Days.Value = ts.Days;
                        UD_Hours.Value = ts.Hours;
                    }
                    break;
            }
            DTP_SendTime.Value = _Setting.BackupTime;


            FillInstrumentListWODB(_Setting.ListMnameObject);
            SetRepNodesWODB(_Setting.ExportSet, null);
            UD_offset.Value = _Setting.Offset;
            MyChkItem2019 chk = null;
            // The stored milliseconds are divided by 1000 to get seconds for the Period, so
            // 3600000 becomes 3600. The picker selection is set to a newly created Period.
            cbMainAgg.SelectedItem = new Period((int)_Setting.AgregationInterval / 1000);
            cbELMAgg.SelectedItem = new Period((int)_Setting.AgregationIntervalELM / 1000);
            cbPQMainAgg.SelectedItem = new Period((int)_Setting.AgregationIntervalPQ / 1000);
            cbEType.SelectedIndex = _Setting.EnergyAggType == QUADETOR.Types.EEnergyAggType.Profile ? 1 : 0;
            fileType = _Setting.FileType;
            // The Tag's type tells refreshSetting what a checked item means. A string tag marks
            // the object list, a bool tag marks a user-set name, and an SmpArchiveTypes tag marks
            // an archive type.
            if (_Setting.InstrumentList)
            {
                chk = new MyChkItem2019(GlobalTR.ObjectList);
                chk.Tag = GlobalTR.ObjectList;
                checkedListBoxControl1.Items.Add(chk);
                ((DevExpress.XtraEditors.BaseCheckedListBoxControl)checkedListBoxControl1).Items[checkedListBoxControl1.Items.Count - 1].CheckState =
                       System.Windows.Forms.CheckState.Checked;
            }
            // A missing plugin type and typeof(bool) both mean there is no export plugin. The bool
            // TypeOfObject is what represents that case.
            if (_Setting.PluginType == null || _Setting.PluginType.isSameType(typeof(bool)))
            {
                selExp = null;
                selExpType = new QUADETOR.Remoting.Structures.TypeOfObject(typeof(bool));
            }
            else
                selExpType = _Setting.PluginType;

            // Archives and user sets exclude each other. If any archive type is stored, the
            // Archives button is checked and the user-set button disabled; otherwise the reverse.
            var dataType = _Setting.SmpArchiveTypes;
            int len = dataType == null ? 0 : dataType.Length;
            if (len > 0)
            {
                BTN_Archives.Checked = true;
                BTN_Usets.Enabled = false;
                for (int i = 0; i < len; i++)
                {
                    chk = new MyChkItem2019(ArchDescriptionDB.GetName((byte)dataType[i]));
                    chk.Tag = dataType[i];
                    checkedListBoxControl1.Items.Add(chk);
                    checkedListBoxControl1.Items[checkedListBoxControl1.Items.Count - 1].Enabled = true;
                    checkedListBoxControl1.Items[checkedListBoxControl1.Items.Count - 1].CheckState =
                        System.Windows.Forms.CheckState.Checked;
                }
            }
            else
            {
                BTN_Usets.Checked = true;
                BTN_Archives.Enabled = false;
                if (_Setting.UserSet != null)
                {
                    checkedListBoxControl1.Items.Clear();
                    for (int i = 0; i < _Setting.UserSet.Count; i++)
                    {
                        chk = new MyChkItem2019(_Setting.UserSet[i]);
                        chk.Tag = true;
                        checkedListBoxControl1.Items.Add(chk);
                        checkedListBoxControl1.Items[checkedListBoxControl1.Items.Count - 1].CheckState =
                           System.Windows.Forms.CheckState.Checked;
                    }
                }

            }
            // The stored e-mail addresses are listed in LB_Emails, and refreshSetting reads them
            // back from there.
            if (_Setting.EmailAddrList != null && _Setting.EmailAddrList.Count > 0)
            {
                foreach (var item in _Setting.EmailAddrList)
                {
                    LB_Emails.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Writes every editor control back into _Setting. Save calls this through the Setting
        /// getter, so whatever the controls show is what gets sent.
        /// </summary>
        private void refreshSetting()
        {
            if (_Setting == null)
                _Setting = new QUADETOR.Remoting.Structures.DBExport();

            switch (comboBoxEdit2.SelectedIndex)
            {
                case 1:
                    _Setting.BackInterval = -1;
                    break;
                case 2:
                    _Setting.BackInterval = -2;
                    break;
                case 3:
                    _Setting.BackInterval = -3;
                    break;
                case 4:
                    _Setting.BackInterval = -4;
                    break;
                case 5:
                    _Setting.BackInterval = -5;
                    break;
                // Custom intervals are stored as a total number of hours. For example, 1 day and 6
                // hours gives (int)ts.TotalHours = 30. A selection outside the listed cases, such
                // as -1 when nothing is selected, stores 0, which the grid shows as NotSet.
                case 0:
                    {
                        TimeSpan ts = new TimeSpan((int)UD_Days.Value,
                                    (int)UD_Hours.Value, 0, 0);
                        _Setting.BackInterval = (int)ts.TotalHours;
                    }
                    break;
                default:
                    _Setting.BackInterval = 0;
                    break;
            }
            // Reads Items[0], so the list needs at least one entry. isAllFilled checks this before
            // simpleButton4_Click reads Setting.
            if (listBoxControl1.Items[0] is QUADETOR.Remoting.Structures.ToDB)
                _Setting.ToDB = listBoxControl1.Items[0] as QUADETOR.Remoting.Structures.ToDB;
            _Setting.KeepBackups = (int)spinEdit3.Value;
            _Setting.Offset = (int)UD_offset.Value;
            _Setting.BackupTime = DTP_SendTime.Value;
            // The pickers hold seconds and the job stores milliseconds, so a selected Period with
            // s = 300 becomes 300000.
            _Setting.AgregationInterval = (uint)((cbMainAgg.SelectedItem as Period).s * 1000);
            _Setting.AgregationIntervalPQ = (uint)((cbPQMainAgg.SelectedItem as Period).s * 1000);
            _Setting.AgregationIntervalELM = (uint)((cbELMAgg.SelectedItem as Period).s * 1000);
            _Setting.EnergyAggType = cbEType.SelectedIndex == 1 ? QUADETOR.Types.EEnergyAggType.Profile : QUADETOR.Types.EEnergyAggType.Cumulative;
            // The archive types, the user sets and the InstrumentList flag are reset here. They
            // are rebuilt only from the items that are checked now, so unchecking an item removes
            // it from the job.
            _Setting.SmpArchiveTypes = null;
            if (selExp != null)
            {
                _Setting.PluginType =
                 new QUADETOR.Remoting.Structures.TypeOfObject(selExp.GetType());
            }
            else if (selExpType != null)
                _Setting.PluginType = selExpType;
            else
                _Setting.PluginType =
                    new QUADETOR.Remoting.Structures.TypeOfObject(typeof(bool));

            List<SmpArchiveTypes> daty = new List<SmpArchiveTypes>();
            if (_Setting.UserSet == null)
                _Setting.UserSet = new List<string>();
            _Setting.UserSet.Clear();
            _Setting.InstrumentList = false;
            // Each checked item is sorted by its Tag type, following the convention set in
            // refreshGUI.
            foreach (DevExpress.XtraEditors.Controls.ListBoxItem checkedItem in this.checkedListBoxControl1.CheckedItems)
            {
                if (checkedItem.Value is MyChkItem2019)
                {
                    if ((checkedItem.Value as MyChkItem2019).Tag is String)
                    {
                        _Setting.InstrumentList = true;

                    }
                    else if ((checkedItem.Value as MyChkItem2019).Tag is bool)
                    {
                        _Setting.UserSet.Add(checkedItem.Value.ToString());
                    }
                    else
                    {

                        MyChkItem2019 test = checkedItem.Value as MyChkItem2019;
                        if (test.Tag is SmpArchiveTypes)
                        {
                            SmpArchiveTypes type = (SmpArchiveTypes)test.Tag;
                            daty.Add(type);

                        }

                    }
                }
            }
            _Setting.SmpArchiveTypes = daty.ToArray();
            _Setting.EmailAddrList = new List<string>();
            foreach (var item in LB_Emails.Items)
            {
                _Setting.EmailAddrList.Add(item as string);
            }

            // When InstrumentList is enabled, the chosen records are converted to MnameObject
            // entries. Otherwise the measure-name list is used as it is; isAllFilled applies the
            // same switch.
            if (InstrumentList.Enabled)
                _Setting.ListMnameObject = RecordsToMnameObject(SelectedRecords);
            else
                _Setting.ListMnameObject = SelectedRecordsMname;


            // The export configuration comes from the focused tree node's Data value. If that
            // value is not a string, the method returns here, leaving filename, ExportSet and
            // FileType unchanged and skipping the fixed flags set at the end.
            DevExpress.XtraTreeList.Nodes.TreeListNode sel = treeList1.FocusedNode;
            var dataConfig = sel.GetValue("Data") as string;
            if (dataConfig == null)
                return;
            ExportConfig config = ExportFilter.DeserializeExportConfig(PluginCollection.GetPluginObjects<IExportPlugin>(), dataConfig);

            if (config != null)
            {
                // Builds the node's path from the root down. A node at level 2 gives a three-slot
                // array, filled from the last slot upward while walking up through ParentNode, so
                // the result is [root, child, node].
                int deltaLevels = sel.Level + 1;
                var product = new string[deltaLevels];
                for (int i = deltaLevels - 1; i >= 0; i--)
                {
                    product[i] = sel.GetValue("Name") as string;
                    sel = sel.ParentNode;
                }
                _Setting.filename = config.FilePath;
                _Setting.isCompresed = config.Compress;
                _Setting.ExportSet = new List<string>(product);


                // The file type is chosen by an ordinal suffix test on the path. For example,
                // out.csv gives CSV and out.xls gives XLS, while any other ending, including
                // .xlsx, gives TXT.
                if (config.FilePath.EndsWith(".csv"))
                    _Setting.FileType = QUADETOR.Types.EFileType.FILETYPE_CSV;
                else
                    if (config.FilePath.EndsWith(".xls"))
                    _Setting.FileType = QUADETOR.Types.EFileType.FILETYPE_XLS;
                else
                    _Setting.FileType = QUADETOR.Types.EFileType.FILETYPE_TXT;
            }
            // These fields get the same fixed values on every job saved through this panel, and
            // Exp2019 is always set to true here.
            _Setting.roundTime = false;
            _Setting.syncTick = false;
            _Setting.average = 0;
            _Setting.conversations=false;
            _Setting.Exp2019 = true;
        }
        /// <summary>
        /// Returns null for a null list. Records without identifyDB or without its objekt are
        /// skipped. Each SmpIdentify is built from identifyDB's byte array.
        /// </summary>
        private List<QUADETOR.Remoting.Structures.MnameObject> RecordsToMnameObject(List<SmpMeasNameDB> list)
        {
            if (list == null)
                return null;

            List<QUADETOR.Remoting.Structures.MnameObject> ret = new List<QUADETOR.Remoting.Structures.MnameObject>();

            foreach (SmpMeasNameDB mn in list)
                if (mn.identifyDB != null && mn.identifyDB.objekt != null)
                    ret.Add(new QUADETOR.Remoting.Structures.MnameObject(mn.measName, mn.Alias, mn.identifyDB.objekt.objekt, mn.identifyDB.objekt.Alias, new QUADETOR.Structures.SMP.SmpIdentify(mn.identifyDB.toByteArray())));

            return ret;

        }
        /// <summary>
        /// Before a different job is loaded, the open data source is closed, and the shared DAL
        /// session is disconnected, disposed and set up again.
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (dataGridView1_DontUpdate)
                return;
            if (DataSource != null)
            {
                DataSource.Close();
                if (DataLayerHelper.DALSession != null)
                {
                    DataLayerHelper.DALSession.Disconnect();
                    DataLayerHelper.DALSession.Dispose();
                    DataLayerHelper.DefaultSessionInit();
                }
            }
            DataSource = null;
            // Exactly one job row loads it into the editor. Several rows clear the editor but keep
            // remove and export-now visible, so those two can act on many jobs at once.
            if (dataGridView1.SelectedRows.Count == 1)
            {
                if (dataGridView1.SelectedRows[0].Tag is DBExport)
                {
                    selectedrow = dataGridView1.SelectedRows[0].Index;
                    Setting = dataGridView1.SelectedRows[0].Tag as DBExport;
                    SetButtons(true);
                    if (_Setting != null)
                    {
                        BTN_enable.Visible = !_Setting.Enabled;
                        BTN_disable.Visible = _Setting.Enabled;
                    }
                }
                else
                {
                    Setting = null;
                    SetButtons(false);
                }

            }
            else
            {
                Setting = null;
                SetButtons(false);
                if (dataGridView1.SelectedRows.Count > 1)
                {
                    BTN_remove.Visible = true;
                    BTN_backupNow.Visible = true;

                }
            }
            // After the editor has been loaded or cleared, the panels are enabled or disabled to
            // match.
            EnableDisablePanels();
        }

        /// <summary>
        /// Custom (index 0) enables the days/hours inputs and disables the time of day. Calendar
        /// periods do the reverse, which matches the grid appending a time only for negative
        /// intervals.
        /// </summary>
        private void comboBoxEdit2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxEdit2.SelectedIndex != 0)
            {
                tableLayoutPanel2.Enabled = false;
                DTP_SendTime.Enabled = true;
            }
            else
            {
                tableLayoutPanel2.Enabled = true;
                DTP_SendTime.Enabled = false;
            }

        }

        /// <summary>
        /// Reading Setting runs refreshSetting, so the job sent to the server is what the form
        /// currently shows, with Enabled forced to true. A job with ID 0, or a selection other than
        /// exactly one row, is sent as a new job; otherwise it is sent as an edit.
        /// </summary>
        private void simpleButton4_Click(object sender, EventArgs e)
        {
            if (main != null && isAllFilled())
            {
                QUADETOR.Remoting.Message.MsgBody msg = new QUADETOR.Remoting.Message.MsgBody();
                msg.DBExport = Setting;

                msg.DBExport.Enabled = true;
                if (msg.DBExport.ID == 0 || dataGridView1.SelectedRows.Count != 1)
                {
                    main.queues.Send("DBEXPORT_ADD", msg);
                }
                else
                {
                    main.queues.Send("DBEXPORT_EDIT", msg);
                }
            }
        }
        private void ShowMessageBox(string str)
        {
            QUADETOR.GUILib.AdvancedMessageBox.Show(str, "", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }
        /// <summary>
        /// Checks run in order, and only the first failing check shows its message and returns
        /// false. The first check, that a database is listed, is the precondition for
        /// refreshSetting reading listBoxControl1.Items[0].
        /// </summary>
        private bool isAllFilled()
        {
            if (listBoxControl1.Items.Count == 0)
            {
                ShowMessageBox(GlobalTR.NoDatabaseIsSelected);
                return false;
            }
            if (FocusedExportConfig == null)
            {
                ShowMessageBox(GlobalTR.NoExportSetSelected);
                return false;
            }
            if (comboBoxEdit2.SelectedIndex < 0)
            {
                ShowMessageBox(GlobalTR.InvalidSendPeriod);
                return false;
            }
            if (tableLayoutPanel2.Enabled)
            {
                if (UD_Days.Value <= 0 && UD_Hours.Value <= 0)
                {
                    ShowMessageBox(GlobalTR.NoTimePeriodIsSet);
                    return false;
                }
            }
            // Which list must be non-empty depends on whether InstrumentList is enabled:
            // SelectedRecords when it is, SelectedRecordsMname when it is not, just as in
            // refreshSetting.
            if ((SelectedRecords == null || SelectedRecords.Count == 0) && InstrumentList.Enabled ||
                !InstrumentList.Enabled && (SelectedRecordsMname == null || SelectedRecordsMname.Count == 0))
            {
                ShowMessageBox(GlobalTR.NoObjectAndMeasureNameSpecified);
                return false;
            }

            if (checkedListBoxControl1.CheckedItems.Count == 0)
            {
                ShowMessageBox(GlobalTR.NoDataToExportSet);
                return false;
            }
            return true;
        }
    }
}
