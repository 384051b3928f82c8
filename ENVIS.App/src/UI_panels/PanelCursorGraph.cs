/*
 * Shows the harmonic spectra and a phasor diagram for one measurement record picked from the three
 * shared cursor slots in KurzorData.mains. ShowData, Clear or a cursor button leads to
 * refreshData, which hands the slot's record to setData. setData sets the panel title and shows
 * only the toolbar buttons that fit the record type. It then calls LimitSets, HarmonicDraw and
 * showPhasor. HarmonicDraw loads the record's arrays into five HarmonicGraf charts, and
 * HarmonicChangeCheck redraws them from the toolbar toggles without reloading. The toolbar state
 * is copied to mainForm.panelCursorValue so both panels show the same phases, feeders and options.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using ZedGraph;
using DevExpress.XtraGrid.Columns;
using QUADETOR.GUILib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using ENVIS.Model;
using QUADETOR.Types;
using QUADETOR;

namespace ENVIS.App.UI_panels
{
    /// <summary>
    /// The panel keeps no measurement data of its own. It reads the shared cursor slots and
    /// remembers only the record it last drew, in main.
    /// </summary>
    public class PanelCursorGraph : XtraUserControl
    {
        /// <summary>
        /// Set when a redraw is due while the panel cannot be seen, and reset at the end of
        /// refreshData. PanelCursorGraph_VisibleChanged reads it to catch up.
        /// </summary>
        bool NeedRefresh;

        /// <summary>
        /// Each of the five charts lives in its own nav bar group container. They are created once
        /// in the constructor, filled by HarmonicDraw and redrawn by HarmonicChangeCheck.
        /// </summary>
        HarmonicGraf harmU;
        HarmonicGraf harmI;
        HarmonicGraf harmUhel;
        HarmonicGraf interharmU;
        HarmonicGraf interharmI;

        /// <summary>
        /// Used only to reach panelCursorValue, which this panel keeps in step with its own
        /// toolbar.
        /// </summary>
        MainForm mainForm;

        /// <summary>
        /// The record on screen, or null when nothing is shown. setData compares it by reference,
        /// so passing the same object again does not redraw.
        /// </summary>
        QuadetorStructure main;

        /// <summary>
        /// Overwrites the designer's English captions with resource strings. It needs the controls,
        /// so it can only run after InitializeComponent. Cur0 is a format string that receives the
        /// cursor number, 1 or 2.
        /// </summary>
        private void Translate()
        {
            this.bar2.Text = Resources.GlobalTR.MainMenu;
            this.barCheckCursor1.Caption = String.Format(Resources.GlobalTR.Cur0, 1);
            this.barCheckCursor2.Caption = String.Format(Resources.GlobalTR.Cur0, 2);
            this.barCheckTable.Caption = Resources.GlobalTR.Chart;
            this.barStaticItem1.Caption = Resources.GlobalTR.Phase + ":";
            this.bSet.Caption = Resources.GlobalTR.Feeder + ":";
            this.checkAvg.Caption = Resources.GlobalTR.Avg;
            this.checkEven.Caption = Resources.GlobalTR.Even;
            this.checkMax.Caption = Resources.GlobalTR.Max;
            this.checkMin.Caption = Resources.GlobalTR.Min;
            this.checkOdd.Caption = Resources.GlobalTR.Odd;
            this.labelControlNoData.Text = Resources.GlobalTR.NoData;
            this.navBarGroup1.Caption = Resources.GlobalTR.HarmonicsU;
            this.navBarGroup2.Caption = Resources.GlobalTR.HarmonicsI;
            this.navBarGroup3.Caption = Resources.GlobalTR.InterHarmonicsU;
            this.navBarGroup4.Caption = Resources.GlobalTR.InterHarmonicsI;
            this.navBarGroup5.Caption = Resources.GlobalTR.HarmonicsAngle;
            this.navBarPhasor.Caption = Resources.GlobalTR.PhasorDiagram;
        }

        /// <summary>
        /// InitializeComponent must run before Translate and before the feeder buttons are built,
        /// because bar2, barManager1 and the chart containers only exist after it.
        /// </summary>
        public PanelCursorGraph(MainForm mainForm)
        {
            this.mainForm = mainForm;
            this.Dock = DockStyle.Fill;
            InitializeComponent();
            this.Translate();
            #region Sets

            // There are 16 feeder buttons. Link position 14 + i places them right after bSet in
            // bar2, which is link 13, and before the cursor buttons. Moving bSet in the designer
            // shifts where they land. They start hidden until LimitSets shows the active ones.
            this.Sets = new DevExpress.XtraBars.BarCheckItem[16];
            for (int i = 0; i < 16; i++)
            {
                // Each button is registered with barManager1 so it can be linked into bar2. The
                // true argument creates it already checked, so every feeder is drawn once
                // LimitSets enables it.
                this.Sets[i] = new DevExpress.XtraBars.BarCheckItem(barManager1, true);
                // Captions are one-based: Sets[0] shows "1" and Sets[15] shows "16".
                this.Sets[i].Caption = (i + 1).ToString();
                // Clicking a feeder button pushes the toolbar state to the cursor-value panel. A
                // change in its checked state redraws the charts through the same handler as the
                // phase buttons.
                this.Sets[i].ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
                this.Sets[i].CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.check1_CheckedChanged);
                // The bold font is derived from the control's own font, so it follows the panel's
                // font family and size.
                this.Sets[i].Appearance.Font = new Font(this.Font, FontStyle.Bold);
                this.Sets[i].Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                this.bar2.LinksPersistInfo.Insert(14 + i, new DevExpress.XtraBars.LinkPersistInfo(this.Sets[i]));
            }
            #endregion Sets
            #region HarmGraf
            // Each chart is bound to its nav bar container and given the unit text for its values:
            // volts, amperes or degrees.
            this.harmU = new HarmonicGraf(this.navBarHarmU, "V");
            this.harmI = new HarmonicGraf(this.navBarHarmI, "A");
            this.harmUhel = new HarmonicGraf(this.navBarHarmAngle, "°");
            this.interharmU = new HarmonicGraf(this.navBarIHarmU, "V");
            this.interharmI = new HarmonicGraf(this.navBarIHarmI, "A");
            // Only the four magnitude charts get a total label. The angle chart receives no THD
            // values in HarmonicDraw.
            this.harmU.THDTxt = "THDU";
            this.harmI.THDTxt = "THDI";
            this.interharmU.THDTxt = "TIDU";
            this.interharmI.THDTxt = "TIDI";
            // Every chart puts its legend at the top.
            this.harmU.GraphPane.Legend.Position = LegendPos.Top;
            this.harmI.GraphPane.Legend.Position = LegendPos.Top;
            this.harmU.ScaleH = true;
            this.harmI.ScaleH = true;
            this.harmUhel.GraphPane.Legend.Position = LegendPos.Top;
            this.interharmU.GraphPane.Legend.Position = LegendPos.Top;
            this.interharmI.GraphPane.Legend.Position = LegendPos.Top;
            // All five chart titles are hidden. The nav bar group captions set in Translate name
            // each chart instead.
            this.harmU.GraphPane.Title.IsVisible = false;
            this.harmI.GraphPane.Title.IsVisible = false;
            this.interharmU.GraphPane.Title.IsVisible = false;
            this.interharmI.GraphPane.Title.IsVisible = false;
            this.harmUhel.GraphPane.Title.IsVisible = false;
            #endregion HarmGraf
            // This replaces the NoData text that Translate has just set, so NoDisplayableData is
            // what the label shows until something changes it.
            this.labelControlNoData.Text = Resources.GlobalTR.NoDisplayableData;

        }

        #region Property
        /// <summary>
        /// The order is L1, L2, L3, then the fourth conductor (N or L4). The setter ignores arrays
        /// shorter than 4.
        /// </summary>
        public bool[] visPhase
        {
            // Each read builds a new array, so changing the returned array does not change the
            // buttons.
            get
            {
                return new bool[4] { this.check1.Checked, this.check2.Checked, this.check3.Checked, this.check4.Checked };
            }
            set
            {
                // A null or short array leaves all four buttons as they were. Each assignment that
                // changes a button can raise its CheckedChanged handler, which redraws the charts
                // and phasors.
                if (value != null && value.Length >= 4)
                {
                    this.check1.Checked = value[0];
                    this.check2.Checked = value[1];
                    this.check3.Checked = value[2];
                    this.check4.Checked = value[3];
                }
            }
        }
        /// <summary>
        /// There is one flag per feeder button, in button order. The setter ignores arrays shorter
        /// than Sets.
        /// </summary>
        public bool[] CheckedSets
        {
            get
            {
                // The result always has Sets.Length entries, 16 as built in the constructor.
                bool[] sets = new bool[Sets.Length];
                for (int i = 0; i < Sets.Length; i++)
                {
                    sets[i] = this.Sets[i].Checked;
                }
                return sets;
            }
            set
            {
                // Only the first Sets.Length entries are read. Extra entries in a longer array are
                // ignored.
                if (value != null && value.Length >= Sets.Length)
                {
                    for (int i = 0; i < Sets.Length; i++)
                    {
                        this.Sets[i].Checked = value[i];
                    }
                }
            }
        }
        /// <summary>
        /// The order is percent, odd, even, avg, min, max, cursor 1, cursor 2, table. The same
        /// order is read by the cursor-value panel.
        /// </summary>
        public bool[] otherButtons
        {
            get
            {
                // The cursor and table flags are included, so the receiving panel also learns
                // which slot is selected.
                return new bool[9] { this.checkPercent.Checked, this.checkOdd.Checked, this.checkEven.Checked, this.checkAvg.Checked, this.checkMin.Checked, this.checkMax.Checked, this.barCheckCursor1.Checked, this.barCheckCursor2.Checked, this.barCheckTable.Checked };
            }
            set
            {
                if (value != null && value.Length >= 6)
                {
                    this.checkPercent.Checked = value[0];
                    this.checkOdd.Checked = value[1];
                    this.checkEven.Checked = value[2];
                    this.checkAvg.Checked = value[3];
                    this.checkMin.Checked = value[4];
                    this.checkMax.Checked = value[5];
                    this.barCheckCursor1.Checked = value[6];
                    this.barCheckCursor2.Checked = value[7];
                    this.barCheckTable.Checked = value[8];
                }
            }
        }
        #endregion Property
        #region Graph

        #region Harmonic
        /// <summary>
        /// Cursor 0 and 1 select the two cursors. Any other value selects the third slot. When the
        /// panel is hidden, the redraw is postponed and made in PanelCursorGraph_VisibleChanged.
        /// </summary>
        public void ShowData(byte cursor)
        {
            // The three cursor buttons share GroupIndex 1, so checking one of them unchecks the
            // other two. A later refreshData then reads the matching slot.
            switch (cursor)
            {
                case 0:
                    this.barCheckCursor1.Checked = true;
                    break;
                case 1:
                    this.barCheckCursor2.Checked = true;
                    break;
                default:
                    this.barCheckTable.Checked = true;
                    break;
            }
            // When the panel can be seen, it redraws at once. Otherwise only the flag is set.
            if (GridFunctions.IsVisible(this))
            {
                refreshData();
            }
            else
            {
                NeedRefresh = true;
            }
        }

        /// <summary>
        /// Empties all three cursor slots and redraws. This hides the charts and shows the no-data
        /// label.
        /// </summary>
        public void Clear()
        {
            // refreshData resets this flag at its end, so after a normal Clear it ends up false
            // again.
            NeedRefresh = true;
            KurzorData.mains[0].Set(null);
            KurzorData.mains[1].Set(null);
            KurzorData.mains[2].Set(null);
            // With all slots empty, changeCursorEnable disables all three cursor buttons and
            // setData receives null.
            this.refreshData();
        }

        /// <summary>
        /// Enabling the cursor buttons first keeps buttons for empty slots disabled before a slot
        /// is read.
        /// </summary>
        public void refreshData()
        {
            changeCursorEnable();
            // The first checked cursor button decides the slot. When neither cursor is checked,
            // which covers the table button, slot 2 is read.
            if (this.barCheckCursor1.Checked)
            {
                setData(KurzorData.mains[0].Archive);
            }
            else if (this.barCheckCursor2.Checked)
            {
                setData(KurzorData.mains[1].Archive);
            }
            else
            {
                setData(KurzorData.mains[2].Archive);
            }
            // Reached only after setData returns, so the postponed redraw is considered done even
            // when setData returned early.
            NeedRefresh = false;
        }

        /// <summary>
        /// Copies this panel's toolbar state to the cursor-value panel so both panels show the same
        /// selection.
        /// </summary>
        private void SetCursorValue()
        {
            this.mainForm.panelCursorValue.CheckedSets = CheckedSets;
            this.mainForm.panelCursorValue.visPhase = visPhase;
            this.mainForm.panelCursorValue.otherButtons = otherButtons;
        }
        /// <summary>
        /// A button is enabled only while its slot holds an archive, so the user cannot select an
        /// empty slot.
        /// </summary>
        private void changeCursorEnable()
        {
            barCheckCursor1.Enabled = KurzorData.mains[0].Archive != null;
            barCheckCursor2.Enabled = KurzorData.mains[1].Archive != null;
            barCheckTable.Enabled = KurzorData.mains[2].Archive != null;
        }

        /// <summary>
        /// The user's percent choice while an act-data record forces percent on. It starts false
        /// and is written back when a record of another type follows.
        /// </summary>
        bool chk = false;

        private void setData(QuadetorStructure data)
        {
            // Setting the same record twice returns here without redrawing. Toggle changes
            // therefore go through HarmonicChangeCheck and showPhasor instead of this method.
            // Clear nulls all three cursor slots, so when nothing is shown it also stops here.
            if (this.main == data)
                return;
            // main is replaced before the title is built, so the title and every later step
            // describe the new record.
            this.main = data;
            // The title is written to the grandparent container. When that container is a dock
            // panel, its tab text comes first, then the record start time and name.
            if (Parent != null && Parent.Parent != null)
            {
                string txt;
                if (Parent.Parent is DevExpress.XtraBars.Docking.DockPanel)
                    txt = ((DevExpress.XtraBars.Docking.DockPanel)(Parent.Parent)).TabText + ": ";
                else
                    txt = "";
                // With no record, the title keeps only the dock panel's tab prefix, or becomes
                // empty for other containers.
                if (this.main == null)
                {
                    Parent.Parent.Text = txt;
                }
                else
                {
                    // The start of the record's date range is shown in local time, using the
                    // current culture's full date and time pattern ("F").
                    DateRange dateRange = data.GetDateRange();
                    if (dateRange != null)
                        txt += dateRange.DateMin.ToLocalTime().ToString("F") + ", ";
                    // Reading the measurement name can throw. The failure is logged, and the title
                    // is kept without the name.
                    try
                    {
                        // The name is looked up by the member path "key.measName". The as cast
                        // gives null when the member is of another type, and then no name is
                        // appended.
                        SmpMeasNameDB smpMeasName = this.main.GetMemberValue("key.measName") as SmpMeasNameDB;
                        if (smpMeasName != null)
                            txt += smpMeasName.RecordAndObject;
                    }
                    catch (Exception ex)
                    {
                        LogFnc.LogDebug(ex);
                    }
                    Parent.Parent.Text = txt;
                }
            }
            // With no record, the chart area is hidden, which leaves the no-data label visible.
            if (this.main == null)
            {
                this.navBarControl1.Visible = false;
                // Refresh repaints the label at once instead of waiting for the next paint.
                labelControlNoData.Refresh();
                return;
            }

            #region Set Visibility
            barStaticItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            check1.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            check2.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            check3.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            check4.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            checkAvg.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            checkMin.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            checkMax.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            checkOdd.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            checkEven.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            // The percent button is only hidden while an act-data record is shown, so Never here
            // means the previous record forced percent on. The user's saved choice from chk is
            // restored before the button is shown again.
            if (checkPercent.Visibility == DevExpress.XtraBars.BarItemVisibility.Never)
                checkPercent.Checked = chk;
            checkPercent.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            // Each record type hides the toolbar buttons that do not apply to it. Everything was
            // made visible above, so only the exceptions are listed.
            if (this.main is SmyzArchiveDataDB)
            {
                // This record type has three phases only, so the fourth-conductor button is hidden
                // together with avg, min and max.
                check4.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkAvg.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkMin.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkMax.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
            else if (this.main is NovStateDB)
            {
                // For this type the odd and even filters are hidden as well.
                check4.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkAvg.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkMin.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkMax.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkOdd.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkEven.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
            else if (this.main is SmlmnAllActDataDB || this.main is PA33ArchivedActDataDB)
            {
                // Both act-data types hide avg, min and max. Only SmlmnAllActDataDB keeps the
                // fourth-conductor button.
                if (!(this.main is SmlmnAllActDataDB)) check4.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkAvg.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkMin.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkMax.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                // Act-data records always display in percent. The user's own percent choice is
                // saved in chk before it is forced on and the button is hidden.
                chk = checkPercent.Checked;
                checkPercent.Checked = true;
                checkPercent.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkOdd.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkEven.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
            else if (this.main is NRCstatusDB)
            {
                // This type hides the phase label, every phase button and every harmonic option,
                // so of the buttons reset above, none remains visible.
                barStaticItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                check1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                check2.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                check3.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                check4.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkAvg.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkMin.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkMax.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkOdd.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkEven.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                checkPercent.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
            #endregion Set Visibility
            // The chart area is shown again for any non-null record, even when a type shows few
            // buttons.
            navBarControl1.Visible = true;
            // Feeder archives label the fourth conductor L4. Other records label it N.
            if (this.main is SIMONArchiveMainDB)
            {
                this.check4.Caption = "L4";
            }
            else
            {
                this.check4.Caption = "N";
                // Records without feeders always have the first feeder button on and enabled. This
                // keeps visSet[0] true, so the current and angle charts still draw their single
                // set.
                this.Sets[0].Checked = true;
                this.Sets[0].Enabled = true;
            }
            // LimitSets must run before HarmonicDraw, because HarmonicChangeCheck builds visSet
            // from the Enabled and Checked state of the Sets buttons.
            LimitSets();
            // HarmonicDraw redraws the charts and showPhasor redraws the phasor diagram. Both read
            // the toolbar state that was just set.
            this.HarmonicDraw();
            this.showPhasor();
        }

        /// <summary>
        /// True except while LimitSets is running.
        /// </summary>
        bool change = true;

        private void LimitSets()
        {
            // While change is false, check1_CheckedChanged does nothing. Toggling Sets in the loop
            // below then cannot redraw before HarmonicDraw has the new record's data.
            change = false;
            if (this.main is SIMONArchiveMainDB)
            {
                // The feeder array and the active-feeder count both come from this record.
                SIMONArchiveMainDB simon = this.main as SIMONArchiveMainDB;

                SIMONSetDB[] set = simon.set;
                // This is the zero-based index of the last active feeder. For example, 3 active
                // feeders give nSet 2, so Sets[0..2] are shown. set[i] is read for all 16 buttons,
                // so set must have at least 16 entries.
                int nSet = simon.conf.arcConfig.NumberOfActiveFeeders - 1;
                for (int i = 0; i < this.Sets.Length; i++)
                {
                    this.Sets[i].Visibility = nSet >= i ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
                    // A feeder button is enabled only when its set entry exists. A visible but
                    // disabled button is left out of visSet.
                    this.Sets[i].Enabled = set[i] != null;
                }
                // The "Feeder:" label is shown only for feeder archives.
                this.bSet.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            }
            else
            {
                // For records without feeders, all sixteen buttons and their label are hidden.
                // Sets[0] stays checked and enabled from setData, so visSet[0] remains true.
                for (int i = 0; i < this.Sets.Length; i++)
                {
                    this.Sets[i].Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
                this.bSet.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
            // change is restored even when nothing was toggled, so later phase or feeder clicks
            // redraw again.
            change = true;
        }

        /// <summary>
        /// Each record type fills its own subset of the arrays. Arrays that a type does not fill
        /// stay null and reach the charts as null. A record of any other type sends only nulls.
        /// </summary>
        private void HarmonicDraw()
        {
            if (main == null)
                return;
            float[][] dataHarmU = null;
            float[][] dataHarmI = null;
            float[][] dataInterharmU = null;
            float[][] dataInterharmI = null;
            float[][] dataHarmUhel = null;
            float[] thdU = null;
            float[] thdI = null;

            float[] uTHD = null;
            float[] limUTID = null;
            float[] limU = null;
            float[] limIH = null;
            // float.MinValue stands for no THD limit. The charts that never show a limit are
            // passed this same value directly.
            float thdL = float.MinValue;


            float[] uH1 = null;
            float[] uH2 = null;

            // Only the two state-record types turn this on.
            bool showH1 = false;

            if (this.main is SmpArchiveMainDB)
            {
                SmpArchiveMainDB data = this.main as SmpArchiveMainDB;
                dataHarmU = data.HarmU;
                dataHarmI = data.HarmI;
                dataInterharmU = data.InterHarmU;
                dataInterharmI = data.InterHarmI;
                dataHarmUhel = data.HarmUhel;
                // thdU gets the per-phase values of the avg_iTHD block. thdI gets the four current
                // TID values, for three phases and N.
                thdU = GetTHD(data.avg_iTHD);
                thdI = new float[] { data.iTID1, data.iTID2, data.iTID3, data.iTIDN };
                uTHD = GetTHD(data.avg_uTHD);
                limUTID = new float[] { data.uTID1, data.uTID2, data.uTID3, data.uTIDN };

                // Limits are read only when the configuration and its PQ settings are present.
                // Otherwise limU and limIH stay null and thdL stays at float.MinValue.
                if (data.conf != null && data.conf.pqSetting != null)
                {
                    var setting = data.conf.pqSetting;
                    // Each limit array takes its length from the stored settings, so the number of
                    // limit bars follows the configuration.
                    int len = setting.harm_Limit.Length;
                    limU = new float[len];
                    for (int i = 0; i < len; i++)
                    {
                        // Limits are stored in hundredths. For example, a stored 500 becomes 5.00.
                        limU[i] = setting.harm_Limit[i] / 100f;
                    }
                    len = setting.interharm_Limit.Length;
                    limIH = new float[len];
                    for (int i = 0; i < len; i++)
                    {
                        limIH[i] = setting.interharm_Limit[i] / 100f;
                    }
                    thdL = setting.THDU_Limit / 100f;
                }
            }
            else if (this.main is SIMONArchiveMainDB)
            {
                // Voltage data is taken from the archive itself, as for SmpArchiveMainDB. The
                // current THD and TID values are gathered per feeder below.
                SIMONArchiveMainDB data = this.main as SIMONArchiveMainDB;
                dataHarmU = data.HarmU;
                dataHarmI = data.HarmI;
                dataInterharmU = data.InterHarmU;
                dataInterharmI = data.InterHarmI;
                dataHarmUhel = data.HarmUhel;
                {
                    SIMONSetDB[] sets = data.set;
                    if (sets != null)
                    {
                        // n is the length of the feeder array, so sixteen feeders give 64 slots in
                        // each of thdU and thdI.
                        int n = sets.Length;
                        // Four slots are kept per feeder, indexed as feeder * 4 + phase. For
                        // example, feeder 2 phase 3 is at 2 * 4 + 2 = 10. Slots start as NaN, so a
                        // missing feeder or a missing THD block shows no value instead of zero.
                        int nn = n * 4;
                        thdU = new float[nn];
                        thdI = new float[nn];
                        for (int i = 0; i < nn; i++)
                        {
                            thdU[i] = float.NaN;
                            thdI[i] = float.NaN;
                        }
                        for (int i = 0; i < n; i++)
                        {
                            var set = sets[i];
                            if (set != null)
                            {
                                // For each feeder, the values taken from avg_iTHD go into thdU,
                                // and thdU is what the current-harmonic chart receives.
                                var thd = set.avg_iTHD;
                                if (thd != null)
                                {
                                    thdU[i * 4 + 0] = thd.t1C;
                                    thdU[i * 4 + 1] = thd.t2C;
                                    thdU[i * 4 + 2] = thd.t3C;
                                    thdU[i * 4 + 3] = thd.t4C;
                                }
                                // The TID values are copied whenever the feeder exists, even when
                                // it has no THD block.
                                thdI[i * 4 + 0] = set.iTID1;
                                thdI[i * 4 + 1] = set.iTID2;
                                thdI[i * 4 + 2] = set.iTID3;
                                thdI[i * 4 + 3] = set.iTIDN;
                            }
                        }
                    }
                }
                // The voltage THD and TID come from the archive as a whole, not from any feeder.
                uTHD = GetTHD(data.avg_uTHD);
                limUTID = new float[] { data.uTID1, data.uTID2, data.uTID3, data.uTIDN };

                // The limits are handled here exactly as in the SmpArchiveMainDB branch above.
                if (data.conf != null && data.conf.pqSetting != null)
                {
                    var setting = data.conf.pqSetting;
                    int len = setting.harm_Limit.Length;
                    limU = new float[len];
                    for (int i = 0; i < len; i++)
                    {
                        limU[i] = setting.harm_Limit[i] / 100f;
                    }
                    len = setting.interharm_Limit.Length;
                    limIH = new float[len];
                    for (int i = 0; i < len; i++)
                    {
                        limIH[i] = setting.interharm_Limit[i] / 100f;
                    }
                    thdL = setting.THDU_Limit / 100f;
                }
            }
            else if (this.main is SmyzArchiveDataDB)
            {
                // This type has no interharmonic or angle data, so those three charts receive null
                // arrays.
                SmyzArchiveDataDB data = this.main as SmyzArchiveDataDB;
                dataHarmU = data.HarmU;
                dataHarmI = data.HarmI;
                uTHD = new float[3] { data.ThdU1c, data.ThdU2c, data.ThdU3c };
                // For this record type, thdU holds the current THD per phase. It is handed to the
                // current chart, not the voltage chart.
                thdU = new float[3] { data.ThdI1c, data.ThdI2c, data.ThdI3c };
                showH1 = true;
                // The reference values for the percent view come from the record's own methods,
                // not from the first harmonic row.
                uH1 = data.GetHarm1PercU();
                uH2 = data.GetHarm1PercI();
            }
            else if (this.main is NovStateDB)
            {
                showH1 = true;
                NovStateDB data = this.main as NovStateDB;
                dataHarmU = data.GetHarmU();
                dataHarmI = data.GetHarmI();
                // Voltage THD is one value here, so uTHD always has one element for this type.
                uTHD = new float[1] { data.ThdUC };
                uH1 = data.GetHarm1PercU();
                uH2 = data.GetHarm1PercI();
                // When no per-phase data is present, the record holds one single-phase value, so a
                // one-element array is used. Otherwise each missing phase becomes NaN.
                if (data.Phase1 == null && data.Phase2 == null && data.Phase3 == null)
                {
                    thdU = new float[1] { data.ThdIC };
                }
                else
                {
                    thdU = new float[3];
                    thdU[0] = data.Phase1 != null ? data.Phase1.ThdIC : float.NaN;
                    thdU[1] = data.Phase2 != null ? data.Phase2.ThdIC : float.NaN;
                    thdU[2] = data.Phase3 != null ? data.Phase3.ThdIC : float.NaN;
                }
            }
            // For both archive types, the per-phase reference is the first element of each
            // harmonic row. Any values set earlier are discarded. A missing row uses 1 in its
            // place.
            if (this.main is SmpSimonMainDBBase)
            {
                uH1 = null;
                uH2 = null;
                if (dataHarmU != null)
                {
                    uH1 = new float[dataHarmU.Length];
                    for (int i = 0; i < dataHarmU.Length; i++)
                    {
                        // Example: when phase L2's voltage row is not null, uH1[1] is that row's
                        // element 0. A null row gives 1.
                        uH1[i] = (dataHarmU[i] != null ? dataHarmU[i][0] : 1);
                    }
                }
                if (dataHarmI != null)
                {
                    uH2 = new float[dataHarmI.Length];
                    for (int i = 0; i < dataHarmI.Length; i++)
                    {
                        uH2[i] = (dataHarmI[i] != null ? dataHarmI[i][0] : 1);
                    }
                }
            }
            // The voltage reference array is passed in both reference positions for the voltage
            // charts. The current charts get null in the second position.
            harmU.SetData("", dataHarmU, uTHD, limU, thdL, "U{}h", uH1, uH1, showH1);
            harmI.SetData("", dataHarmI, thdU, null, float.MinValue, "I{}h", uH2, null, showH1);
            // The angle chart uses the shorter overload, with no THD, limit or reference arrays.
            harmUhel.SetData("", dataHarmUhel, "ΔφI{}h", null);
            interharmU.SetData("", dataInterharmU, limUTID, limIH, float.MinValue, "U{}ih", uH1, uH1, showH1);
            interharmI.SetData("", dataInterharmI, thdI, null, float.MinValue, "I{}ih", uH2, null, showH1);
            // Drawing always ends by applying the current toolbar toggles, so a new record appears
            // with the user's phase, set, percent and odd/even choices.
            HarmonicChangeCheck();
        }

        /// <summary>
        /// Returns null when the record has no THD block, so the chart gets no THD values.
        /// </summary>
        private float[] GetTHD(SmpArchiveMainTHDDB data)
        {
            // Elements 0 to 3 hold the three phases and the fourth conductor, in the same order as
            // visPhase.
            if (data == null)
                return null;
            return new float[] { data.t1C, data.t2C, data.t3C, data.t4C };
        }

        /// <summary>
        /// A feeder is drawn only when its button is both enabled (data present) and checked.
        /// </summary>
        private void SetVisSet()
        {
            // visSet is rebuilt on every redraw, so it always follows the current enabled and
            // checked state of the buttons.
            int nSets = this.Sets.Length;
            this.visSet = new bool[nSets];
            for (int i = 0; i < nSets; i++)
            {
                this.visSet[i] = this.Sets[i].Enabled && this.Sets[i].Checked;
            }
        }

        /// <summary>
        /// One flag per feeder button. It is given only to the current and angle charts, which can
        /// draw separate curves per feeder.
        /// </summary>
        bool[] visSet;

        /// <summary>
        /// Redraws from the data already given to the charts by HarmonicDraw and does not read the
        /// record again. The voltage charts take no feeder flags, and the angle chart always gets
        /// false for percent.
        /// </summary>
        private void HarmonicChangeCheck()
        {
            if (main == null)
                return;
            this.SetVisSet();
            bool perc = this.checkPercent.Checked;
            bool even = this.checkEven.Checked;
            bool odd = this.checkOdd.Checked;
            this.harmU.BarsDraw(visPhase, perc, even, odd);
            this.harmI.BarsDraw(visPhase, visSet, perc, even, odd);
            this.harmUhel.BarsDraw(visPhase, visSet, false, even, odd);
            this.interharmU.BarsDraw(visPhase, perc, even, odd);
            this.interharmI.BarsDraw(visPhase, visSet, perc, even, odd);
            // A chart group is hidden when drawing produced no curves, for example when every
            // phase is switched off.
            this.navBarHarmU.OwnerGroup.Visible = this.harmU.GraphPane.CurveList.Count > 0;
            this.navBarHarmI.OwnerGroup.Visible = this.harmI.GraphPane.CurveList.Count > 0;
            this.navBarIHarmI.OwnerGroup.Visible = this.interharmI.GraphPane.CurveList.Count > 0;
            this.navBarIHarmU.OwnerGroup.Visible = this.interharmU.GraphPane.CurveList.Count > 0;
            this.navBarHarmAngle.OwnerGroup.Visible = this.harmUhel.GraphPane.CurveList.Count > 0;
        }


        #endregion Harmonic
        /// <summary>
        /// Builds voltage (W) and current (M) phasors as (angle, magnitude) points.
        /// </summary>
        private void showPhasor()
        {
            // X holds the angle and Y holds the magnitude. The state-record branch below adds and
            // subtracts 120 degrees on X.
            System.Drawing.PointF[] WPhasors = null;
            System.Drawing.PointF[] MPhasors = null;
            string titlePom = null;
            string[] tagPom = null;

            // Always false in this method. It is passed to setPhasorDiagram unchanged.
            bool avgPhaseI = false;
            if (this.main is SmpSimonMainDBBase)
            {
                SmpSimonMainDBBase data = this.main as SmpSimonMainDBBase;
                // Without both voltage blocks, neither array is built. Both stay null and the
                // phasor group is hidden further down.
                if (data.Ufh != null && data.fiUfh != null)
                {
                    // Four voltage phasors in visPhase order: L1, L2, L3 and the fourth conductor.
                    WPhasors = new System.Drawing.PointF[4] { 
                            new System.Drawing.PointF((float)data.fiUfh.fi1C, (float)data.Ufh.u1C), new System.Drawing.PointF((float)data.fiUfh.fi2C, (float)data.Ufh.u2C),
                            new System.Drawing.PointF((float)data.fiUfh.fi3C, (float)data.Ufh.u3C), new System.Drawing.PointF((float)data.fiUfh.fi4C, (float)data.Ufh.u4C) };
                    List<System.Drawing.PointF> mPoints = new List<System.Drawing.PointF>();
                    if (data is SIMONArchiveMainDB)
                    {
                        // The same four tags are passed as both tag arrays to setPhasorDiagram.
                        tagPom = new string[4] { "1", "2", "3", "4" };
                        SIMONSetDB[] sets = (data as SIMONArchiveMainDB).set;
                        // Each active feeder adds exactly four current points. A feeder without
                        // data adds four NaN points, so feeder k always starts at point k * 4.
                        for (int i = 0; i < data.conf.arcConfig.NumberOfActiveFeeders; i++)
                        {
                            if (sets[i] != null && sets[i].fiIfh != null && sets[i].Ifh != null)
                            {
                                mPoints.Add(new System.Drawing.PointF((float)sets[i].fiIfh.fi1C, (float)sets[i].Ifh.i1C));
                                mPoints.Add(new System.Drawing.PointF((float)sets[i].fiIfh.fi2C, (float)sets[i].Ifh.i2C));
                                mPoints.Add(new System.Drawing.PointF((float)sets[i].fiIfh.fi3C, (float)sets[i].Ifh.i3C));
                                mPoints.Add(new System.Drawing.PointF((float)sets[i].fiIfh.fi4C, (float)sets[i].Ifh.i4C));
                            }
                            else
                            {
                                for (int j = 0; j < 4; j++)
                                {
                                    mPoints.Add(new System.Drawing.PointF(float.NaN, float.NaN));
                                }
                            }
                        }
                    }
                    else if (data is SmpArchiveMainDB)
                    {
                        SmpArchiveMainDB dataS = data as SmpArchiveMainDB;
                        // A missing current block gives four NaN points, so the current array
                        // always has four points for this type.
                        if (dataS.fiIfh != null && dataS.Ifh != null)
                        {
                            mPoints.Add(new System.Drawing.PointF((float)dataS.fiIfh.fi1C, (float)dataS.Ifh.i1C));
                            mPoints.Add(new System.Drawing.PointF((float)dataS.fiIfh.fi2C, (float)dataS.Ifh.i2C));
                            mPoints.Add(new System.Drawing.PointF((float)dataS.fiIfh.fi3C, (float)dataS.Ifh.i3C));
                            mPoints.Add(new System.Drawing.PointF((float)dataS.fiIfh.fi4C, (float)dataS.Ifh.i4C));
                        }
                        else
                        {
                            for (int j = 0; j < 4; j++)
                            {
                                mPoints.Add(new System.Drawing.PointF(float.NaN, float.NaN));
                            }
                        }
                    }
                    if (data.Ufh != null && data.fiUfh != null)
                    {
                        string Unb;
                        // The phase-order text computed from the three voltage angles and
                        // magnitudes is appended to the diagram title.
                        SmpSimonMainDBBase.CalculateUnb(data.fiUfh.fi1, data.fiUfh.fi2, data.fiUfh.fi3, data.Ufh.u1C, data.Ufh.u2C, data.Ufh.u3C, false, data.fiUfh.fi1, out Unb);
                        titlePom = Resources.GlobalTR.PhaseOrder + Unb;
                    }
                    MPhasors = mPoints.ToArray();
                }
            }
            else if (this.main is NovStateDB)
            {
                NovStateDB data = this.main as NovStateDB;
                // When any per-phase block exists, three phases are drawn. Otherwise the
                // single-phase branch below is used.
                if (data.Phase1 != null || data.Phase2 != null || data.Phase3 != null)
                {
                    // Only one voltage magnitude exists, so three voltages of equal size are drawn
                    // at 0, 120 and -120 degrees. Each phase current is shifted by the same offset
                    // as its voltage.
                    WPhasors = new PointF[]{
                        new PointF(0, data.u50C),
                        new PointF(120, data.u50C),
                        new PointF(-120, data.u50C)};
                    // A missing phase keeps the default PointF, which is 0 for both angle and
                    // magnitude, not NaN.
                    MPhasors = new PointF[3];
                    if (data.Phase1 != null)
                        MPhasors[0] = new PointF((float)data.Phase1.fiC, (float)data.Phase1.i50C);
                    if (data.Phase2 != null)
                        MPhasors[1] = new PointF((float)data.Phase2.fiC + 120, (float)data.Phase2.i50C);
                    if (data.Phase3 != null)
                        MPhasors[2] = new PointF((float)data.Phase3.fiC - 120, (float)data.Phase3.i50C);
                }
                else
                {
                    // Single-phase record: one voltage at 0 degrees and one current at the
                    // record's own angle.
                    WPhasors = new PointF[]{
                        new PointF(0, data.u50C)
                        };
                    MPhasors = new PointF[]{
                        new PointF((float)data.fiC, (float)data.i50C)
                        };

                }
            }
            if (WPhasors != null || MPhasors != null)
            {
                // Tells the diagram that line-to-line magnitudes are shown, and hides every fourth
                // series below.
                bool setspomUv = false;
                if (this.main is SmpSimonMainDBBase && WPhasors != null)
                {
                    SmpSimonMainDBBase data = this.main as SmpSimonMainDBBase;

                    // Only the low four bits of MeasureMethod select the connection type.
                    int fl = data.conf.installConfig.MeasureMethod & 0xF;
                    if (fl == (int)SmpInstallConfig.MeasMethod.Delta ||
                        fl == (int)SmpInstallConfig.MeasMethod.DeltaReduction)
                    {
                        if (data.avg_uLL != null)
                        {
                            setspomUv = true;
                            // In delta connection, the line-to-line magnitudes replace the phase
                            // voltage magnitudes while the angles are kept.
                            WPhasors[0].Y = data.avg_uLL.u1C;
                            WPhasors[1].Y = data.avg_uLL.u2C;
                            WPhasors[2].Y = data.avg_uLL.u3C;
                        }
                    }
                }

                // The group is shown only when setPhasorDiagram returns true. CheckedSets is
                // passed, not visSet, so the diagram gets the checked flags even for disabled
                // feeders.
                this.navBarPhasor.Visible = this.phasorDiagram1.setPhasorDiagram(WPhasors, MPhasors, this.visPhase, this.CheckedSets, titlePom, tagPom, tagPom, avgPhaseI, setspomUv);

                // For the synthesized phases 2 and 3, series names and point tags are cleared.
                if (this.main is NovStateDB)
                {
                    phasorDiagram1.series[1].Name = null;
                    phasorDiagram1.series[2].Name = null;
                    phasorDiagram1.series[1].Points[1].Tag = null;
                    phasorDiagram1.series[2].Points[1].Tag = null;
                }
                if (setspomUv)
                {
                    int n = this.phasorDiagram1.series.Count;
                    // Series 3, 7, 11 and so on, every fourth starting at 3, are hidden when
                    // line-to-line voltages are shown.
                    for (int i = 3; i < n; i += 4)
                    {
                        this.phasorDiagram1.series[i].Visible = false;
                    }
                }

            }
            else
            {
                // No phasor data for this record type, or no voltage blocks, hides the whole
                // phasor group.
                this.navBarPhasor.Visible = false;
            }
        }
        #endregion Graph

        #region Events
        /// <summary>
        /// This panel is refreshed first, then its toolbar state is pushed, and only then is the
        /// cursor-value panel refreshed, so that panel reads the updated toggles.
        /// </summary>
        private void CheckCursor_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            refreshData();
            this.SetCursorValue();
            this.mainForm.panelCursorValue.refreshData();
        }

        /// <summary>
        /// Odd and even toggles only affect the bar charts, so the phasor diagram is not redrawn.
        /// </summary>
        private void barCheckItem6_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            HarmonicChangeCheck();
        }

        /// <summary>
        /// Phase and feeder changes redraw both the charts and the phasor diagram. Redrawing is
        /// skipped while LimitSets is changing buttons.
        /// </summary>
        private void check1_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (change)
            {
                HarmonicChangeCheck();
                this.showPhasor();
            }
        }

        /// <summary>
        /// Changing min, avg or max does not redraw this panel. These toggles reach the
        /// cursor-value panel only through checkPercent_ItemClick.
        /// </summary>
        private void barCheckItem8_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Percent changes only how the bars are scaled, so only the charts are redrawn, not the
        /// phasors.
        /// </summary>
        private void barCheckItem1_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            HarmonicChangeCheck();
        }
        /// <summary>
        /// Shared by the ItemClick event of every toggle: percent, phases, odd, even, min, avg, max
        /// and all feeder buttons. Any user click pushes the whole toolbar state.
        /// </summary>
        private void checkPercent_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SetCursorValue();
        }
        /// <summary>
        /// Performs a redraw that was postponed while the panel was hidden.
        /// </summary>
        private void PanelCursorGraph_VisibleChanged(object sender, EventArgs e)
        {
            // Nothing is redrawn when no update was postponed, so showing or hiding the panel
            // costs nothing.
            if (NeedRefresh)
            {
                this.refreshData();
            }
        }
        #endregion Events

        #region Clear
        /// <summary>
        /// An exception while disposing the designer components is written to the console and not
        /// rethrown, so base.Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                try
                {
                    components.Dispose();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }
            base.Dispose(disposing);
        }
        #endregion Clear

        #region GeneratedCode

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        /// <summary>
        /// Owns every toolbar item, including the sixteen feeder buttons added in the constructor.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager1;
        /// <summary>
        /// The single top toolbar. Its link order is what the feeder-button insertion index relies
        /// on.
        /// </summary>
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarCheckItem checkPercent;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit repositoryItemCheckedComboBoxEdit1;
        private DevExpress.XtraBars.BarCheckItem check1;
        private DevExpress.XtraBars.BarCheckItem check3;
        private DevExpress.XtraBars.BarCheckItem check4;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem3;
        private DevExpress.XtraBars.BarCheckItem checkOdd;
        private DevExpress.XtraBars.BarCheckItem checkEven;
        private DevExpress.XtraBars.BarStaticItem barStaticItem4;
        private DevExpress.XtraBars.BarCheckItem checkAvg;
        private DevExpress.XtraBars.BarCheckItem checkMin;
        private DevExpress.XtraBars.BarCheckItem checkMax;
        private DevExpress.XtraBars.BarCheckItem check2;
        /// <summary>
        /// The "Feeder:" label at link 13. The designer starts it hidden, and LimitSets shows it
        /// only for feeder archives.
        /// </summary>
        private DevExpress.XtraBars.BarStaticItem bSet;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand3;
        /// <summary>
        /// Drawn by showPhasor through setPhasorDiagram. Its series are then adjusted directly.
        /// </summary>
        private PhasorDiagram phasorDiagram1;
        /// <summary>
        /// Starts hidden in the designer. setData shows it as soon as a record is set.
        /// </summary>
        private AdvancedNavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarHarmU;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarHarmI;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup2;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup3;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup4;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup5;
        private DevExpress.XtraNavBar.NavBarGroup navBarPhasor;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer3;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarHarmAngle;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarIHarmI;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarIHarmU;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;

        private System.Drawing.Color[] colors = new System.Drawing.Color[] {
                System.Drawing.Color.FromArgb(255, 230, 230),
                System.Drawing.Color.FromArgb(225, 255, 225),
                System.Drawing.Color.FromArgb(230, 230, 255),
                System.Drawing.Color.LightCyan };
        /// <summary>
        /// All three cursor buttons start disabled. The table button starts checked, so the first
        /// refreshData reads slot 2 unless ShowData picks another.
        /// </summary>
        private DevExpress.XtraBars.BarCheckItem barCheckCursor1;
        private DevExpress.XtraBars.BarCheckItem barCheckCursor2;
        private DevExpress.XtraBars.BarCheckItem barCheckTable;
        /// <summary>
        /// Added to Controls after navBarControl1, so the chart area covers it whenever that area
        /// is visible.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labelControlNoData;
        /// <summary>
        /// Stays null until the constructor runs, so CheckedSets and the feeder logic can only be
        /// used on a constructed panel.
        /// </summary>
        private DevExpress.XtraBars.BarCheckItem[] Sets = null;

        

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.navBarControl1 = new QUADETOR.GUILib.AdvancedNavBarControl();
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarHarmU = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.navBarHarmI = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.navBarGroupControlContainer3 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.phasorDiagram1 = new QUADETOR.GUILib.PhasorDiagram();
            this.navBarHarmAngle = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.navBarIHarmI = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.navBarIHarmU = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.navBarGroup2 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroup3 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroup4 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroup5 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarPhasor = new DevExpress.XtraNavBar.NavBarGroup();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.checkPercent = new DevExpress.XtraBars.BarCheckItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.check1 = new DevExpress.XtraBars.BarCheckItem();
            this.check2 = new DevExpress.XtraBars.BarCheckItem();
            this.check3 = new DevExpress.XtraBars.BarCheckItem();
            this.check4 = new DevExpress.XtraBars.BarCheckItem();
            this.barStaticItem3 = new DevExpress.XtraBars.BarStaticItem();
            this.checkOdd = new DevExpress.XtraBars.BarCheckItem();
            this.checkEven = new DevExpress.XtraBars.BarCheckItem();
            this.barStaticItem4 = new DevExpress.XtraBars.BarStaticItem();
            this.checkMin = new DevExpress.XtraBars.BarCheckItem();
            this.checkAvg = new DevExpress.XtraBars.BarCheckItem();
            this.checkMax = new DevExpress.XtraBars.BarCheckItem();
            this.bSet = new DevExpress.XtraBars.BarStaticItem();
            this.barCheckCursor1 = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckCursor2 = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckTable = new DevExpress.XtraBars.BarCheckItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemCheckedComboBoxEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridBand3 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.labelControlNoData = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            this.navBarControl1.SuspendLayout();
            this.navBarGroupControlContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckedComboBoxEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.navBarGroup1;
            this.navBarControl1.Appearance.GroupHeaderHotTracked.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.navBarControl1.Appearance.GroupHeaderHotTracked.ForeColor = System.Drawing.Color.Black;
            this.navBarControl1.Appearance.GroupHeaderHotTracked.Options.UseFont = true;
            this.navBarControl1.Appearance.GroupHeaderHotTracked.Options.UseForeColor = true;
            this.navBarControl1.Appearance.GroupHeaderPressed.ForeColor = System.Drawing.Color.Blue;
            this.navBarControl1.Appearance.GroupHeaderPressed.Options.UseForeColor = true;
            this.navBarControl1.ContentButtonHint = null;
            this.navBarControl1.Controls.Add(this.navBarHarmU);
            this.navBarControl1.Controls.Add(this.navBarHarmI);
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer3);
            this.navBarControl1.Controls.Add(this.navBarHarmAngle);
            this.navBarControl1.Controls.Add(this.navBarIHarmI);
            this.navBarControl1.Controls.Add(this.navBarIHarmU);
            this.navBarControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navBarControl1.ExplorerBarGroupInterval = 1;
            this.navBarControl1.ExplorerBarGroupOuterIndent = 0;
            this.navBarControl1.ExplorerBarShowGroupButtons = false;
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup1,
            this.navBarGroup2,
            this.navBarGroup3,
            this.navBarGroup4,
            this.navBarGroup5,
            this.navBarPhasor});
            this.navBarControl1.Location = new System.Drawing.Point(0, 22);
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.NavigationPaneMaxVisibleGroups = 0;
            this.navBarControl1.OptionsNavPane.ExpandedWidth = 819;
            this.navBarControl1.OptionsNavPane.ShowExpandButton = false;
            this.navBarControl1.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.ExplorerBar;
            this.navBarControl1.ShowHintInterval = 100;
            this.navBarControl1.Size = new System.Drawing.Size(819, 639);
            this.navBarControl1.SkinExplorerBarViewScrollStyle = DevExpress.XtraNavBar.SkinExplorerBarViewScrollStyle.ScrollButtons;
            this.navBarControl1.TabIndex = 0;
            this.navBarControl1.Text = "navBarControl1";
            this.navBarControl1.View = new DevExpress.XtraNavBar.ViewInfo.SkinExplorerBarViewInfoRegistrator();
            this.navBarControl1.Visible = false;
            // 
            // navBarGroup1
            // 
            this.navBarGroup1.Caption = "Harmonics U";
            this.navBarGroup1.ControlContainer = this.navBarHarmU;
            this.navBarGroup1.DragDropFlags = ((DevExpress.XtraNavBar.NavBarDragDrop)(((DevExpress.XtraNavBar.NavBarDragDrop.Default | DevExpress.XtraNavBar.NavBarDragDrop.AllowDrag)
                        | DevExpress.XtraNavBar.NavBarDragDrop.AllowDrop)));
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.GroupClientHeight = 259;
            this.navBarGroup1.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroup1.Name = "navBarGroup1";
            // 
            // navBarHarmU
            // 
            this.navBarHarmU.Name = "navBarHarmU";
            this.navBarHarmU.Size = new System.Drawing.Size(794, 255);
            this.navBarHarmU.TabIndex = 0;
            // 
            // navBarHarmI
            // 
            this.navBarHarmI.Name = "navBarHarmI";
            this.navBarHarmI.Size = new System.Drawing.Size(794, 281);
            this.navBarHarmI.TabIndex = 1;
            // 
            // navBarGroupControlContainer3
            // 
            this.navBarGroupControlContainer3.Controls.Add(this.phasorDiagram1);
            this.navBarGroupControlContainer3.Name = "navBarGroupControlContainer3";
            this.navBarGroupControlContainer3.Size = new System.Drawing.Size(794, 246);
            this.navBarGroupControlContainer3.TabIndex = 2;
            // 
            // phasorDiagram1
            // 
            this.phasorDiagram1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.phasorDiagram1.Location = new System.Drawing.Point(0, 0);
            this.phasorDiagram1.Name = "phasorDiagram1";
            this.phasorDiagram1.Size = new System.Drawing.Size(794, 246);
            this.phasorDiagram1.TabIndex = 0;
            // 
            // navBarHarmAngle
            // 
            this.navBarHarmAngle.Name = "navBarHarmAngle";
            this.navBarHarmAngle.Size = new System.Drawing.Size(311, 295);
            this.navBarHarmAngle.TabIndex = 3;
            // 
            // navBarIHarmI
            // 
            this.navBarIHarmI.Name = "navBarIHarmI";
            this.navBarIHarmI.Size = new System.Drawing.Size(328, 263);
            this.navBarIHarmI.TabIndex = 4;
            // 
            // navBarIHarmU
            // 
            this.navBarIHarmU.Name = "navBarIHarmU";
            this.navBarIHarmU.Size = new System.Drawing.Size(311, 239);
            this.navBarIHarmU.TabIndex = 5;
            // 
            // navBarGroup2
            // 
            this.navBarGroup2.Caption = "Harmonics I";
            this.navBarGroup2.ControlContainer = this.navBarHarmI;
            this.navBarGroup2.DragDropFlags = ((DevExpress.XtraNavBar.NavBarDragDrop)(((DevExpress.XtraNavBar.NavBarDragDrop.Default | DevExpress.XtraNavBar.NavBarDragDrop.AllowDrag)
                        | DevExpress.XtraNavBar.NavBarDragDrop.AllowDrop)));
            this.navBarGroup2.Expanded = true;
            this.navBarGroup2.GroupClientHeight = 285;
            this.navBarGroup2.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroup2.Name = "navBarGroup2";
            // 
            // navBarGroup3
            // 
            this.navBarGroup3.Caption = "InterHarmonics U";
            this.navBarGroup3.ControlContainer = this.navBarIHarmU;
            this.navBarGroup3.GroupClientHeight = 240;
            this.navBarGroup3.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroup3.Name = "navBarGroup3";
            // 
            // navBarGroup4
            // 
            this.navBarGroup4.Caption = "InterHarmonics I";
            this.navBarGroup4.ControlContainer = this.navBarIHarmI;
            this.navBarGroup4.GroupClientHeight = 264;
            this.navBarGroup4.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroup4.Name = "navBarGroup4";
            // 
            // navBarGroup5
            // 
            this.navBarGroup5.Caption = "Harmonics Angle";
            this.navBarGroup5.ControlContainer = this.navBarHarmAngle;
            this.navBarGroup5.GroupClientHeight = 296;
            this.navBarGroup5.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroup5.Name = "navBarGroup5";
            // 
            // navBarPhasor
            // 
            this.navBarPhasor.Caption = "Phasor Diagram";
            this.navBarPhasor.ControlContainer = this.navBarGroupControlContainer3;
            this.navBarPhasor.Expanded = true;
            this.navBarPhasor.GroupClientHeight = 250;
            this.navBarPhasor.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarPhasor.Name = "navBarPhasor";
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.checkPercent,
            this.check1,
            this.check2,
            this.check3,
            this.check4,
            this.barStaticItem1,
            this.barStaticItem3,
            this.checkOdd,
            this.checkEven,
            this.barStaticItem4,
            this.checkAvg,
            this.checkMin,
            this.checkMax,
            this.bSet,
            this.barStaticItem2,
            this.barCheckCursor1,
            this.barCheckCursor2,
            this.barCheckTable});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 51;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemCheckedComboBoxEdit1,
            this.repositoryItemComboBox1});
            // 
            // bar2
            // 
            this.bar2.BarItemHorzIndent = 3;
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.FloatLocation = new System.Drawing.Point(627, 97);
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.checkPercent),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.check1),
            new DevExpress.XtraBars.LinkPersistInfo(this.check2),
            new DevExpress.XtraBars.LinkPersistInfo(this.check3),
            new DevExpress.XtraBars.LinkPersistInfo(this.check4),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem3),
            new DevExpress.XtraBars.LinkPersistInfo(this.checkOdd),
            new DevExpress.XtraBars.LinkPersistInfo(this.checkEven),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem4),
            new DevExpress.XtraBars.LinkPersistInfo(this.checkMin),
            new DevExpress.XtraBars.LinkPersistInfo(this.checkAvg),
            new DevExpress.XtraBars.LinkPersistInfo(this.checkMax),
            new DevExpress.XtraBars.LinkPersistInfo(this.bSet),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckCursor1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckCursor2),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckTable)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // checkPercent
            // 
            this.checkPercent.Caption = "%";
            this.checkPercent.Id = 4;
            this.checkPercent.Name = "checkPercent";
            this.checkPercent.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem1_CheckedChanged);
            this.checkPercent.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Caption = "Phase:";
            this.barStaticItem1.Id = 19;
            this.barStaticItem1.Name = "barStaticItem1";
            // 
            // check1
            // 
            this.check1.BindableChecked = true;
            this.check1.Caption = "L1";
            this.check1.Checked = true;
            this.check1.Id = 14;
            this.check1.Name = "check1";
            this.check1.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.check1_CheckedChanged);
            this.check1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // check2
            // 
            this.check2.BindableChecked = true;
            this.check2.Caption = "L2";
            this.check2.Checked = true;
            this.check2.Id = 15;
            this.check2.Name = "check2";
            this.check2.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.check1_CheckedChanged);
            this.check2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // check3
            // 
            this.check3.BindableChecked = true;
            this.check3.Caption = "L3";
            this.check3.Checked = true;
            this.check3.Id = 16;
            this.check3.Name = "check3";
            this.check3.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.check1_CheckedChanged);
            this.check3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // check4
            // 
            this.check4.BindableChecked = true;
            this.check4.Caption = "N";
            this.check4.Checked = true;
            this.check4.Id = 17;
            this.check4.Name = "check4";
            this.check4.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.check1_CheckedChanged);
            this.check4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // barStaticItem3
            // 
            this.barStaticItem3.Caption = " ";
            this.barStaticItem3.Id = 21;
            this.barStaticItem3.Name = "barStaticItem3";
            // 
            // checkOdd
            // 
            this.checkOdd.BindableChecked = true;
            this.checkOdd.Caption = "odd";
            this.checkOdd.Checked = true;
            this.checkOdd.Id = 22;
            this.checkOdd.Name = "checkOdd";
            this.checkOdd.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem6_CheckedChanged);
            this.checkOdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // checkEven
            // 
            this.checkEven.BindableChecked = true;
            this.checkEven.Caption = "even";
            this.checkEven.Checked = true;
            this.checkEven.Id = 23;
            this.checkEven.Name = "checkEven";
            this.checkEven.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem6_CheckedChanged);
            this.checkEven.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // barStaticItem4
            // 
            this.barStaticItem4.Caption = " ";
            this.barStaticItem4.Id = 24;
            this.barStaticItem4.Name = "barStaticItem4";
            // 
            // checkMin
            // 
            this.checkMin.BindableChecked = true;
            this.checkMin.Caption = "min";
            this.checkMin.Checked = true;
            this.checkMin.Id = 26;
            this.checkMin.Name = "checkMin";
            this.checkMin.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem8_CheckedChanged);
            this.checkMin.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // checkAvg
            // 
            this.checkAvg.BindableChecked = true;
            this.checkAvg.Caption = "avg";
            this.checkAvg.Checked = true;
            this.checkAvg.Id = 25;
            this.checkAvg.Name = "checkAvg";
            this.checkAvg.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem8_CheckedChanged);
            this.checkAvg.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // checkMax
            // 
            this.checkMax.BindableChecked = true;
            this.checkMax.Caption = "max";
            this.checkMax.Checked = true;
            this.checkMax.Id = 27;
            this.checkMax.Name = "checkMax";
            this.checkMax.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem8_CheckedChanged);
            this.checkMax.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // bSet
            // 
            this.bSet.Caption = "Feeder:";
            this.bSet.Id = 28;
            this.bSet.Name = "bSet";
            this.bSet.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barCheckCursor1
            // 
            this.barCheckCursor1.Caption = "Cur1";
            this.barCheckCursor1.Enabled = false;
            this.barCheckCursor1.GroupIndex = 1;
            this.barCheckCursor1.Id = 48;
            this.barCheckCursor1.ItemAppearance.Normal.ForeColor = System.Drawing.Color.Red;
            this.barCheckCursor1.ItemAppearance.Normal.Options.UseForeColor = true;
            this.barCheckCursor1.Name = "barCheckCursor1";
            this.barCheckCursor1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CheckCursor_ItemClick);
            // 
            // barCheckCursor2
            // 
            this.barCheckCursor2.Caption = "Cur2";
            this.barCheckCursor2.Enabled = false;
            this.barCheckCursor2.GroupIndex = 1;
            this.barCheckCursor2.Id = 49;
            this.barCheckCursor2.ItemAppearance.Normal.ForeColor = System.Drawing.Color.Blue;
            this.barCheckCursor2.ItemAppearance.Normal.Options.UseForeColor = true;
            this.barCheckCursor2.Name = "barCheckCursor2";
            this.barCheckCursor2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CheckCursor_ItemClick);
            // 
            // barCheckTable
            // 
            this.barCheckTable.BindableChecked = true;
            this.barCheckTable.Caption = "Chart";
            this.barCheckTable.Checked = true;
            this.barCheckTable.Enabled = false;
            this.barCheckTable.GroupIndex = 1;
            this.barCheckTable.Id = 50;
            this.barCheckTable.Name = "barCheckTable";
            this.barCheckTable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CheckCursor_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(819, 22);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 661);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(819, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 22);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 639);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(819, 22);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 639);
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Id = 43;
            this.barStaticItem2.Name = "barStaticItem2";
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // repositoryItemCheckedComboBoxEdit1
            // 
            this.repositoryItemCheckedComboBoxEdit1.AutoHeight = false;
            this.repositoryItemCheckedComboBoxEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemCheckedComboBoxEdit1.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("1"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("2"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("3"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("4")});
            this.repositoryItemCheckedComboBoxEdit1.Name = "repositoryItemCheckedComboBoxEdit1";
            // 
            // repositoryItemComboBox1
            // 
            this.repositoryItemComboBox1.AutoHeight = false;
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = -1;
            // 
            // gridBand2
            // 
            this.gridBand2.Caption = "gridBand2";
            this.gridBand2.Name = "gridBand2";
            this.gridBand2.VisibleIndex = -1;
            // 
            // gridBand3
            // 
            this.gridBand3.Caption = "gridBand3";
            this.gridBand3.Name = "gridBand3";
            this.gridBand3.VisibleIndex = -1;
            // 
            // labelControlNoData
            // 
            this.labelControlNoData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControlNoData.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.labelControlNoData.Appearance.FontSizeDelta = 6;
            this.labelControlNoData.Appearance.Options.UseFont = true;
            this.labelControlNoData.Appearance.Options.UseTextOptions = true;
            this.labelControlNoData.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControlNoData.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControlNoData.Location = new System.Drawing.Point(27, 343);
            this.labelControlNoData.Name = "labelControlNoData";
            this.labelControlNoData.Size = new System.Drawing.Size(765, 25);
            this.labelControlNoData.TabIndex = 5;
            this.labelControlNoData.Text = "No Data";
            // 
            // PanelCursorGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.navBarControl1);
            this.Controls.Add(this.labelControlNoData);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "PanelCursorGraph";
            this.Size = new System.Drawing.Size(819, 661);
            this.VisibleChanged += new System.EventHandler(this.PanelCursorGraph_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            this.navBarControl1.ResumeLayout(false);
            this.navBarGroupControlContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckedComboBoxEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion GeneratedCode
    }
}
