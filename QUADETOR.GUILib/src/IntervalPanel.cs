/*
 * IntervalSetting holds one interval choice as public fields, so XmlSerializer can store it as a
 * string. IntervalPanel edits one such setting through its controls, and IntervalForm wraps a
 * panel in an export dialog. The panel keeps the setting in _setting: RefreshUI copies it to the
 * controls under the filling flag, ReadUI copies the controls back, and the setting property
 * always reads the controls first. Control changes raise ChangeRange or ChangeAggregation unless
 * filling is set. Every live panel sits in a static list, so LimitByPermsAll can restrict the kind
 * list of all of them; a panel removes itself when disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraEditors;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using ReportInterval = QUADETOR.Structures.ReportInterval;
using ReportIntervalEnum = QUADETOR.Structures.ReportIntervalEnum;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// The time interval a view or report works on, its division into sub-intervals and the
    /// aggregation of the records. IntervalE picks the kind: ALL (all data), OwnRange (DateFromR
    /// to DateToR) or a unit (Interval) counted IntervalCount times back from From. Times are
    /// local; aggregation times are in seconds.
    /// </summary>
    public class IntervalSetting
    {
        /// <summary>Where a relative interval ends: now (Sys), at DateToR (Custom) or at the end of the data (Data).</summary>
        public enum IntervalFrom { Sys, Custom, Data }

        /// <summary>
        /// The defaults describe the whole data, one day as the unit and no division or
        /// aggregation.
        /// </summary>
        public ReportIntervalEnum IntervalE = ReportIntervalEnum.ALL;
        public IntervalFrom From = IntervalFrom.Sys;
        public ReportIntervalEnum IntervalUnit = ReportIntervalEnum.Day;
        public int IntervalCount = 1;
        /// <summary>The interval that holds the end time counts as one of IntervalCount.</summary>
        public bool Include;
        /// <summary>
        /// Evaluated when an instance is created: local midnight yesterday to local midnight today.
        /// </summary>
        public DateTime DateFromR = DateTime.Today.AddDays(-1);
        public DateTime DateToR = DateTime.Today;

        public bool DivisionEnabled;
        public ReportIntervalEnum DivisionE = ReportIntervalEnum.Day;

        public bool AggEnabled;
        /// <summary>
        /// Seconds: 60 is one minute, 600 ten minutes, 900 fifteen minutes.
        /// </summary>
        public uint Aggregation = 60;
        public uint AggPQ = 600;
        public uint AggJaltaro = 900;
        public bool AggRoundTime = true;
        public bool AggSync;
        public int AggAverage;

        /// <summary>
        /// Not serialized; only IntervalUnit is stored, and a null value sets Day.
        /// </summary>
        [XmlIgnore]
        public ReportInterval Interval
        {
            get { return ReportInterval.GetByValue(IntervalUnit); }
            set { IntervalUnit = value == null ? ReportIntervalEnum.Day : value.Value; }
        }

        [XmlIgnore]
        public ReportInterval Division
        {
            get { return ReportInterval.GetByValue(DivisionE); }
            set { DivisionE = value == null ? ReportIntervalEnum.Day : value.Value; }
        }

        /// <summary>
        /// Every field is a value type, so the shallow copy is independent of the original.
        /// </summary>
        public IntervalSetting Clone()
        {
            return (IntervalSetting)MemberwiseClone();
        }

        public string SaveToString()
        {
            using (StringWriter w = new StringWriter())
            {
                new XmlSerializer(typeof(IntervalSetting)).Serialize(w, this);
                return w.ToString();
            }
        }

        /// <summary>
        /// Empty input and XML that fails to parse both give null, the second after logging, so
        /// callers such as LoadFromReg keep their current setting.
        /// </summary>
        public static IntervalSetting LoadFromString(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return null;
            try
            {
                using (StringReader r = new StringReader(xml))
                    return (IntervalSetting)new XmlSerializer(typeof(IntervalSetting)).Deserialize(r);
            }
            catch (Exception ex)
            {
                Zapamatuj.LogException(ex);
                return null;
            }
        }
    }

    /// <summary>
    /// Choice of an IntervalSetting: the interval kind, its dates, the division and the
    /// aggregation, each group shown as the Show* properties say. The setting is kept in the
    /// registry under RegKey.
    /// </summary>
    public class IntervalPanel : XtraUserControl
    {
        /// <summary>
        /// Division is null when the subdivision is switched off.
        /// </summary>
        public class ChangeRangeArgs : EventArgs
        {
            public DateTime From;
            public DateTime To;
            public ReportInterval Division;

            public ChangeRangeArgs(DateTime From, DateTime To, ReportInterval Division)
            {
                this.From = From;
                this.To = To;
                this.Division = Division;
            }
        }

        /// <summary>
        /// Which interval kinds the user may pick, one flag per entry of the interval list in its
        /// order (Kinds); missing flags allow.
        /// </summary>
        public class FilterPerms
        {
            public bool[] Allowed;

            /// <summary>
            /// A null array becomes empty, which allows every kind.
            /// </summary>
            public FilterPerms(params bool[] allowed)
            {
                Allowed = allowed ?? new bool[0];
            }

            public bool IsAllowed(int index)
            {
                // Indexes past the array are allowed; e.g. Allowed {true, false} keeps ALL,
                // removes OwnRange and keeps Hour through Year.
                return index >= Allowed.Length || Allowed[index];
            }
        }

        /// <summary>The interval kinds of the list, in order.</summary>
        static readonly ReportIntervalEnum[] Kinds = new ReportIntervalEnum[] {
            ReportIntervalEnum.ALL, ReportIntervalEnum.OwnRange, ReportIntervalEnum.Hour, ReportIntervalEnum.Day, ReportIntervalEnum.Week,
            ReportIntervalEnum.Month, ReportIntervalEnum.Quarter, ReportIntervalEnum.Year };

        /// <summary>
        /// Shared by all panels; the constructor applies it, so panels created later get the same
        /// limits.
        /// </summary>
        static FilterPerms limits;
        /// <summary>
        /// Holds every panel not yet disposed, so LimitByPermsAll can reach them.
        /// </summary>
        static readonly List<IntervalPanel> panels = new List<IntervalPanel>();

        public event EventHandler<EventArgs> ChangeAggregation;
        public event EventHandler<ChangeRangeArgs> ChangeRange;

        public string RegKey;
        public bool HideGraph { get; set; }

        IntervalSetting _setting = new IntervalSetting();
        DateRange dataRange;
        bool filling;

        ComboBoxEdit cbKind, cbFrom, cbDivision;
        DateTimePicker dtFrom, dtTo;
        NumericUpDown nCount, nAgg, nAggPQ, nAggJaltaro;
        CheckEdit chInclude, chDivision, chAgg, chRound, chSync;
        GroupControl gDates, gDivision, gAggregation;

        /// <summary>
        /// InitializeComponent must run first so the controls exist, and ApplyLimits must fill
        /// cbKind before RefreshUI selects the kind in it.
        /// </summary>
        public IntervalPanel()
        {
            InitializeComponent();
            panels.Add(this);
            Disposed += delegate { panels.Remove(this); };
            ApplyLimits();
            RefreshUI();
        }

        /// <summary>
        /// Each read copies the controls into _setting and returns that same object, so callers
        /// hold a live reference that later reads overwrite.
        /// </summary>
        public IntervalSetting setting
        {
            get
            {
                ReadUI();
                return _setting;
            }
        }

        public bool ShowAggregation { get { return gAggregation.Visible; } set { gAggregation.Visible = value; } }
        public bool ShowSubdivision { get { return gDivision.Visible; } set { gDivision.Visible = value; } }
        public bool ShowSelection { get { return gDates.Visible; } set { gDates.Visible = value; } }
        public bool ShowEType { get; set; }
        public bool ShowFix { get; set; }
        public bool ShowGroupBy { get; set; }
        public bool ShowReplace { get; set; }

        /// <summary>Limits the interval kinds of every panel to those allowed.</summary>
        public static void LimitByPermsAll(FilterPerms perms)
        {
            limits = perms;
            foreach (IntervalPanel p in panels)
                p.ApplyLimits();
        }

        public static void ResetLimitsAll()
        {
            LimitByPermsAll(null);
        }

        void ApplyLimits()
        {
            filling = true;
            // The selection is restored after the refill; filling keeps the list changes from
            // raising ChangeRange.
            object sel = cbKind.SelectedItem;
            cbKind.Properties.Items.Clear();
            for (int i = 0; i < Kinds.Length; i++)
                if (limits == null || limits.IsAllowed(i))
                    cbKind.Properties.Items.Add(Kinds[i]);
            cbKind.SelectedItem = sel;
            filling = false;
        }

        /// <summary>
        /// Stored under "IntervalPanel_" plus RegKey; with no key nothing happens, and a missing or
        /// unreadable value keeps the current setting but still refreshes the controls.
        /// </summary>
        public void LoadFromReg()
        {
            if (string.IsNullOrEmpty(RegKey))
                return;
            IntervalSetting s = IntervalSetting.LoadFromString(Zapamatuj.ReadReg("IntervalPanel_" + RegKey, null));
            if (s != null)
                _setting = s;
            RefreshUI();
        }

        public void SaveToReg()
        {
            if (string.IsNullOrEmpty(RegKey))
                return;
            // Goes through setting, so the current control values are saved rather than an older
            // _setting.
            Zapamatuj.WriteReg("IntervalPanel_" + RegKey, setting.SaveToString());
        }

        /// <summary>Shows the range as an own range (OwnRange).</summary>
        public void SetInterval(DateRange range)
        {
            if (range == null)
                return;
            // ReadUI first, so edits made on other controls survive the RefreshUI that overwrites
            // every control.
            ReadUI();
            _setting.IntervalE = ReportIntervalEnum.OwnRange;
            // The range is given in UTC and shown in local time.
            _setting.DateFromR = range.DateMin.ToLocalTime();
            _setting.DateToR = range.DateMax.ToLocalTime();
            RefreshUI();
            OnChangeRange();
        }

        /// <summary>Loads the setting from the registry; a given range replaces its dates.</summary>
        public void LoadAndSetInterval(DateRange range)
        {
            // The registry loads first, so a given range wins over the stored dates; a null range
            // keeps them.
            LoadFromReg();
            SetInterval(range);
        }

        /// <summary>The span of the data (UTC), which the ALL kind stands for.</summary>
        public void SetDataRange(DateTime min, DateTime max)
        {
            dataRange = new DateRange(min, max);
            // Only the ALL kind takes the data span as its dates; otherwise the span is only
            // stored. RefreshUI runs with filling set, so no event is raised.
            if (_setting.IntervalE == ReportIntervalEnum.ALL)
            {
                _setting.DateFromR = min.ToLocalTime();
                _setting.DateToR = max.ToLocalTime();
                RefreshUI();
            }
        }

        /// <summary>
        /// Reads the span of the archives archs (all archives when null) of the records and
        /// takes it as the data range; returns it (UTC), or null when there is no data.
        /// </summary>
        public DateRange ReadArchiveInfo(List<SmpMeasNameDB> records, List<SmpArchiveTypes> archs, object session, object transaction, UniDataStore dataStore,
            ArchivesContentGraph.GetRows getRows, ArchivesContentGraph.GetRowsCount getRowsCount)
        {
            DateRange r = null;
            // Null records or store give null and leave the data range unchanged.
            if (records == null || dataStore == null)
                return null;
            foreach (SmpMeasNameDB rec in records)
            {
                // Archive numbers are deduplicated by byte value, taken from archs or from every
                // value of the enum when archs is null.
                List<byte> nums = new List<byte>();
                foreach (SmpArchiveTypes t in archs ?? new List<SmpArchiveTypes>((SmpArchiveTypes[])Enum.GetValues(typeof(SmpArchiveTypes))))
                    if (!nums.Contains((byte)t))
                        nums.Add((byte)t);
                foreach (byte a in nums)
                {
                    DateRange d;
                    try
                    {
                        d = dataStore.GetDateRange(rec, a);
                    }
                    catch (Exception ex)
                    {
                        Zapamatuj.LogException(ex);
                        continue;
                    }
                    // Spans whose read failed, that are null or that reach DateTime.MinValue or
                    // MaxValue are skipped.
                    if (d == null || d.DateMin == DateTime.MinValue || d.DateMax == DateTime.MaxValue)
                        continue;
                    r = r == null ? d : r + d;
                }
            }
            if (r != null)
            {
                // May run off the UI thread; SetDataRange touches controls, so the call is
                // marshalled with Invoke, which waits until it is done.
                if (InvokeRequired)
                    Invoke((MethodInvoker)delegate { SetDataRange(r.DateMin, r.DateMax); });
                else
                    SetDataRange(r.DateMin, r.DateMax);
            }
            return r;
        }

        void ReadUI()
        {
            // The kind changes only while a ReportIntervalEnum is selected; otherwise the previous
            // kind is kept.
            if (cbKind.SelectedItem is ReportIntervalEnum)
                _setting.IntervalE = (ReportIntervalEnum)cbKind.SelectedItem;
            // The items are Sys, Custom, Data in enum order, so the index maps directly; nothing
            // selected (-1) becomes Sys.
            _setting.From = (IntervalSetting.IntervalFrom)Math.Max(0, cbFrom.SelectedIndex);
            _setting.IntervalCount = (int)nCount.Value;
            _setting.Include = chInclude.Checked;
            _setting.DateFromR = dtFrom.Value;
            _setting.DateToR = dtTo.Value;
            _setting.DivisionEnabled = chDivision.Checked;
            if (cbDivision.SelectedItem is ReportIntervalEnum)
                _setting.DivisionE = (ReportIntervalEnum)cbDivision.SelectedItem;
            _setting.AggEnabled = chAgg.Checked;
            _setting.Aggregation = (uint)nAgg.Value;
            _setting.AggPQ = (uint)nAggPQ.Value;
            _setting.AggJaltaro = (uint)nAggJaltaro.Value;
            _setting.AggRoundTime = chRound.Checked;
            _setting.AggSync = chSync.Checked;
            // A relative kind (a unit) counts back from its end.
            if (_setting.IntervalE != ReportIntervalEnum.ALL && _setting.IntervalE != ReportIntervalEnum.OwnRange)
                _setting.IntervalUnit = _setting.IntervalE;
        }

        void RefreshUI()
        {
            // filling stops the change events that these assignments raise from firing ChangeRange
            // or ChangeAggregation.
            filling = true;
            cbKind.SelectedItem = _setting.IntervalE;
            cbFrom.SelectedIndex = (int)_setting.From;
            // A stored count outside 1..1000 is clamped to the control's limits; e.g. 0 becomes 1
            // and 5000 becomes 1000.
            nCount.Value = Math.Max(nCount.Minimum, Math.Min(nCount.Maximum, _setting.IntervalCount));
            chInclude.Checked = _setting.Include;
            // DateTimePicker throws outside its supported range, so out-of-range values such as
            // DateTime.MinValue are clamped first.
            dtFrom.Value = Clamp(_setting.DateFromR);
            dtTo.Value = Clamp(_setting.DateToR);
            chDivision.Checked = _setting.DivisionEnabled;
            cbDivision.SelectedItem = _setting.DivisionE;
            chAgg.Checked = _setting.AggEnabled;
            // Only the upper limit needs clamping because the values are unsigned; the limit is 31
            // days, 2,678,400 seconds.
            nAgg.Value = Math.Min(nAgg.Maximum, _setting.Aggregation);
            nAggPQ.Value = Math.Min(nAggPQ.Maximum, _setting.AggPQ);
            nAggJaltaro.Value = Math.Min(nAggJaltaro.Maximum, _setting.AggJaltaro);
            chRound.Checked = _setting.AggRoundTime;
            chSync.Checked = _setting.AggSync;
            filling = false;
        }

        /// <summary>
        /// Keeps a time inside the range a DateTimePicker accepts.
        /// </summary>
        static DateTime Clamp(DateTime t)
        {
            if (t < DateTimePicker.MinimumDateTime) return DateTimePicker.MinimumDateTime;
            if (t > DateTimePicker.MaximumDateTime) return DateTimePicker.MaximumDateTime;
            return t;
        }

        void OnChangeRange()
        {
            if (filling)
                return;
            // Reading through setting makes the event carry what the controls show now.
            IntervalSetting s = setting;
            if (ChangeRange != null)
                ChangeRange(this, new ChangeRangeArgs(s.DateFromR, s.DateToR, s.DivisionEnabled ? s.Division : null));
        }

        void OnChangeAggregation()
        {
            if (filling)
                return;
            // Handlers receive no data; they read the updated setting.
            ReadUI();
            if (ChangeAggregation != null)
                ChangeAggregation(this, EventArgs.Empty);
        }

        /// <summary>
        /// Builds three group boxes in a scrolling flow panel and wires the range controls to
        /// OnChangeRange and the aggregation controls to OnChangeAggregation; cbKind stays empty
        /// here because ApplyLimits fills it.
        /// </summary>
        void InitializeComponent()
        {
            cbKind = new ComboBoxEdit();
            cbFrom = new ComboBoxEdit();
            cbDivision = new ComboBoxEdit();
            dtFrom = new DateTimePicker();
            dtTo = new DateTimePicker();
            nCount = new NumericUpDown();
            nAgg = new NumericUpDown();
            nAggPQ = new NumericUpDown();
            nAggJaltaro = new NumericUpDown();
            chInclude = new CheckEdit();
            chDivision = new CheckEdit();
            chAgg = new CheckEdit();
            chRound = new CheckEdit();
            chSync = new CheckEdit();
            gDates = new GroupControl();
            gDivision = new GroupControl();
            gAggregation = new GroupControl();
            FlowLayoutPanel flow = new FlowLayoutPanel();
            SuspendLayout();

            flow.Dock = DockStyle.Fill;
            flow.AutoScroll = true;

            gDates.Text = global::Resources.GlobalTR.Interval;
            gDates.Size = new Size(300, 170);
            cbFrom.Properties.Items.AddRange(new object[] { IntervalSetting.IntervalFrom.Sys, IntervalSetting.IntervalFrom.Custom, IntervalSetting.IntervalFrom.Data });
            dtFrom.Format = dtTo.Format = DateTimePickerFormat.Custom;
            dtFrom.CustomFormat = dtTo.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            nCount.Minimum = 1;
            nCount.Maximum = 1000;
            chInclude.Text = "Include";
            Stack(gDates, cbKind, cbFrom, nCount, chInclude, dtFrom, dtTo);

            gDivision.Text = global::Resources.GlobalTR.Subdivision;
            gDivision.Size = new Size(300, 80);
            chDivision.Text = global::Resources.GlobalTR.Subdivision;
            foreach (ReportIntervalEnum e in new ReportIntervalEnum[] { ReportIntervalEnum.Hour, ReportIntervalEnum.Day, ReportIntervalEnum.Week, ReportIntervalEnum.Month, ReportIntervalEnum.Quarter, ReportIntervalEnum.Year })
                cbDivision.Properties.Items.Add(e);
            Stack(gDivision, chDivision, cbDivision);

            gAggregation.Text = global::Resources.GlobalTR.Agg;
            gAggregation.Size = new Size(300, 170);
            chAgg.Text = global::Resources.GlobalTR.Agg;
            nAgg.Maximum = nAggPQ.Maximum = nAggJaltaro.Maximum = 31 * 24 * 3600;
            chRound.Text = "Round time";
            chSync.Text = "Sync";
            Stack(gAggregation, chAgg, nAgg, nAggPQ, nAggJaltaro, chRound, chSync);

            flow.Controls.Add(gDates);
            flow.Controls.Add(gDivision);
            flow.Controls.Add(gAggregation);
            Controls.Add(flow);

            EventHandler range = delegate { OnChangeRange(); };
            cbKind.SelectedIndexChanged += range;
            cbFrom.SelectedIndexChanged += range;
            nCount.ValueChanged += range;
            chInclude.CheckedChanged += range;
            dtFrom.ValueChanged += range;
            dtTo.ValueChanged += range;
            chDivision.CheckedChanged += range;
            cbDivision.SelectedIndexChanged += range;
            EventHandler agg = delegate { OnChangeAggregation(); };
            chAgg.CheckedChanged += agg;
            nAgg.ValueChanged += agg;
            nAggPQ.ValueChanged += agg;
            nAggJaltaro.ValueChanged += agg;
            chRound.CheckedChanged += agg;
            chSync.CheckedChanged += agg;

            Name = "IntervalPanel";
            Size = new Size(640, 200);
            ResumeLayout(false);
        }

        /// <summary>
        /// Places controls in a column 24 px apart, starting at y 22, each 16 px narrower than the
        /// box; e.g. the sixth control lands at 22+5*24 = 142, inside the 170 px aggregation box.
        /// </summary>
        static void Stack(Control box, params Control[] controls)
        {
            int y = 22;
            foreach (Control c in controls)
            {
                c.Location = new Point(8, y);
                c.Width = box.Width - 16;
                box.Controls.Add(c);
                y += 24;
            }
        }
    }

    /// <summary>
    /// Export settings window: the interval (an IntervalPanel kept under the registry key given),
    /// the archives to export and the export options. OK takes the choices.
    /// </summary>
    public class IntervalForm : XtraForm
    {
        readonly IntervalPanel intervalPanel;
        readonly CheckedListBox clArchives;
        readonly CheckEdit chGroups, chUsers, chFixRatio, chConversations, chClearInfo;
        readonly ComboBoxEdit cbEType;

        /// <summary>
        /// The result fields are set only by bOK_Click; before OK they hold their defaults.
        /// </summary>
        public bool Groups;
        public bool Users;
        public UniDataStore.CfgTypeEnum[] GroupCfgs;
        public DateRange SelRange;
        public ENVIS.Model.ReportInterval Division;
        public uint Aggregation;
        public uint AggPQ;
        public uint AggJaltaro;
        public bool AggRoundTime;
        public bool AggSyncTick;
        public int AggAverage;
        public EEnergyAggType EType;
        public bool FixRatio;
        public bool Conversations;
        public ReplaceRow.NamesProcessingE NamesProcessing;
        public List<ReplaceRow> RepRows = new List<ReplaceRow>();
        public bool ClearInfo;
        public SmpArchiveTypes[] Archives;

        /// <summary>
        /// The order matters: the registry setting loads first, ReadArchiveInfo then sets the data
        /// span (used as the dates by the ALL kind), and a given range finally replaces the dates
        /// as an own range.
        /// </summary>
        public IntervalForm(SmpMeasNameDB[] records, SmpArchiveTypes[] archs, object session, DateRange range, UniDataStore dataStore,
            ArchivesContentGraph.GetRows getRows, ArchivesContentGraph.GetRowsCount getRowsCount, string regIntervalPanel)
        {
            intervalPanel = new IntervalPanel();
            intervalPanel.RegKey = regIntervalPanel;
            intervalPanel.Dock = DockStyle.Top;
            intervalPanel.Height = 200;
            clArchives = new CheckedListBox();
            clArchives.Dock = DockStyle.Fill;
            clArchives.CheckOnClick = true;
            // With archs null every enum value is listed; all start checked.
            foreach (SmpArchiveTypes a in archs ?? (SmpArchiveTypes[])Enum.GetValues(typeof(SmpArchiveTypes)))
                clArchives.Items.Add(a, true);

            FlowLayoutPanel opts = new FlowLayoutPanel();
            opts.Dock = DockStyle.Bottom;
            opts.Height = 64;
            chGroups = new CheckEdit() { Text = global::Resources.GlobalTR.Groups, Width = 120 };
            chUsers = new CheckEdit() { Text = "Users", Width = 120 };
            chFixRatio = new CheckEdit() { Text = "Fix ratio", Width = 120 };
            chConversations = new CheckEdit() { Text = "Conversations", Width = 120 };
            chClearInfo = new CheckEdit() { Text = "Clear info", Width = 120 };
            cbEType = new ComboBoxEdit() { Width = 120 };
            foreach (EEnergyAggType t in Enum.GetValues(typeof(EEnergyAggType)))
                cbEType.Properties.Items.Add(t);
            // The first enum value is preselected.
            cbEType.SelectedIndex = 0;
            opts.Controls.AddRange(new Control[] { chGroups, chUsers, chFixRatio, chConversations, chClearInfo, cbEType });

            SimpleButton bOK = new SimpleButton() { Text = "OK", DialogResult = DialogResult.OK };
            SimpleButton bCancel = new SimpleButton() { Text = global::Resources.GlobalTR.Cancel, DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(bCancel);
            buttons.Controls.Add(bOK);
            bOK.Click += bOK_Click;

            // The Fill list is added first, so it docks last and takes the space left by the top
            // panel and the bottom bars.
            Controls.Add(clArchives);
            Controls.Add(intervalPanel);
            Controls.Add(opts);
            Controls.Add(buttons);
            AcceptButton = bOK;
            CancelButton = bCancel;
            ClientSize = new Size(660, 520);
            Text = global::Resources.GlobalTR.Export;

            intervalPanel.LoadFromReg();
            if (records != null)
                intervalPanel.ReadArchiveInfo(new List<SmpMeasNameDB>(records), archs == null ? null : new List<SmpArchiveTypes>(archs), session, null, dataStore, getRows, getRowsCount);
            if (range != null)
                intervalPanel.SetInterval(range);
        }

        /// <summary>The interval is chosen for given quantities: the archive list is not offered.</summary>
        public void HideArchives()
        {
            clArchives.Visible = false;
        }

        void bOK_Click(object sender, EventArgs e)
        {
            // Reads the controls, then stores them in the registry before copying the results.
            IntervalSetting s = intervalPanel.setting;
            intervalPanel.SaveToReg();
            SelRange = new DateRange(s.DateFromR, s.DateToR);
            // The division is carried over to the ENVIS.Model enum by name.
            Division = s.DivisionEnabled ? ENVIS.Model.ReportInterval.GetByValue((ENVIS.Model.ReportIntervalEnum)Enum.Parse(typeof(ENVIS.Model.ReportIntervalEnum), s.DivisionE.ToString())) : null;
            // With aggregation off all three periods become 0.
            Aggregation = s.AggEnabled ? s.Aggregation : 0;
            AggPQ = s.AggEnabled ? s.AggPQ : 0;
            AggJaltaro = s.AggEnabled ? s.AggJaltaro : 0;
            AggRoundTime = s.AggRoundTime;
            AggSyncTick = s.AggSync;
            AggAverage = s.AggAverage;
            Groups = chGroups.Checked;
            Users = chUsers.Checked;
            FixRatio = chFixRatio.Checked;
            Conversations = chConversations.Checked;
            ClearInfo = chClearInfo.Checked;
            // Classic when nothing is selected.
            EType = cbEType.SelectedItem is EEnergyAggType ? (EEnergyAggType)cbEType.SelectedItem : EEnergyAggType.Classic;
            // Archives is filled only while the list is shown; after HideArchives it keeps its
            // previous value.
            if (clArchives.Visible)
            {
                List<SmpArchiveTypes> l = new List<SmpArchiveTypes>();
                foreach (object o in clArchives.CheckedItems)
                    l.Add((SmpArchiveTypes)o);
                Archives = l.ToArray();
            }
        }
    }
}
