/*
 * Shows the values of one archive record (chosen through three KurzorData.mains slots) as
 * collapsible grid groups for voltage, current, power, flicker, harmonics, I/O and state. ShowData
 * or a cursor button picks the slot, refreshData hands its archive to setData, and setData fits
 * the toolbar to the archive's runtime type, fills the grids through the matching SetMainTables
 * overload, hides empty or deselected columns and bands, and sizes each group to its rows. The
 * band and column layout built by addColumns must match the row arrays built by setTableData and
 * AddData, because display text is looked up by column AbsoluteIndex. Toolbar toggles are copied
 * to mainForm.panelCursorGraph through SetCursorGraph. While the control is hidden, a refresh is
 * deferred through NeedRefresh until VisibleChanged fires.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Paint;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Scrolling;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using ENVIS.Model;
using QUADETOR;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.Novar;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Types;

#pragma warning disable CA1416

namespace ENVIS.App.UI_panels
{
  public partial class PanelCursorValue : XtraUserControl
  {
    /// <summary>
    /// Used only by AutoHeight to report layout errors; the other handlers log through
    /// LogFnc.LogDebug.
    /// </summary>
    protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(PanelCursorValue));
    /// <summary>
    /// Set when ShowData runs while the panel is not visible, and by Clear;
    /// PanelCursorGraph_VisibleChanged then calls refreshData, which resets it to false.
    /// </summary>
    public bool NeedRefresh;

    /// <summary>
    /// Phase toggles in the order L1, L2, L3, N (or L4); index i matches the column Name
    /// i.ToString() set in addColumns, which CheckSetOrPhase uses to hide phase columns.
    /// </summary>
    public bool[] visPhase
    {
      set
      {
        // An array with fewer than four entries is ignored as a whole and leaves every button as
        // it was; entries past the fourth are not read.
        if (value == null || value.Length < 4)
          return;
        check1.Checked = value[0];
        check2.Checked = value[1];
        check3.Checked = value[2];
        check4.Checked = value[3];
      }
      get => new bool[4]
      {
        check1.Checked,
        check2.Checked,
        check3.Checked,
        check4.Checked
      };
    }

    /// <summary>
    /// Checked state of the 16 feeder buttons created in the constructor, index i being feeder i +
    /// 1.
    /// </summary>
    public bool[] CheckedSets
    {
      set
      {
        // The array must hold at least Sets.Length (16) entries, otherwise no button changes.
        if (value == null || value.Length < Sets.Length)
          return;
        for (int index = 0; index < Sets.Length; ++index)
          Sets[index].Checked = value[index];
      }
      get
      {
        bool[] checkedSets = new bool[Sets.Length];
        for (int index = 0; index < Sets.Length; ++index)
          checkedSets[index] = Sets[index].Checked;
        return checkedSets;
      }
    }

    /// <summary>
    /// Nine toggles in a fixed order: percent, odd, even, avg, min, max, cursor 1, cursor 2, chart.
    /// SetCursorGraph copies the array as is to the graph panel, so getter and setter must keep
    /// this order.
    /// </summary>
    public bool[] otherButtons
    {
      set
      {
        if (value == null || value.Length < 6)
          return;
        checkPercent.Checked = value[0];
        checkOdd.Checked = value[1];
        checkEven.Checked = value[2];
        checkAvg.Checked = value[3];
        checkMin.Checked = value[4];
        checkMax.Checked = value[5];
        barCheckCursor1.Checked = value[6];
        barCheckCursor2.Checked = value[7];
        barCheckTable.Checked = value[8];
      }
      get
      {
        return new bool[9]
        {
          checkPercent.Checked,
          checkOdd.Checked,
          checkEven.Checked,
          checkAvg.Checked,
          checkMin.Checked,
          checkMax.Checked,
          barCheckCursor1.Checked,
          barCheckCursor2.Checked,
          barCheckTable.Checked
        };
      }
    }

    /// <summary>
    /// Owner form; its panelCursorGraph receives the toggle states and is refreshed when a cursor
    /// button is clicked.
    /// </summary>
    private MainForm mainForm;
    /// <summary>
    /// Archive currently shown. setData compares by reference to skip reloading the same object,
    /// and every table builder and ShowHarmTable branch on its runtime type.
    /// </summary>
    private QuadetorStructure main;
    /// <summary>
    /// Feeder buttons built in the constructor; button i drives data band i + 1 in views built with
    /// 16 feeder bands.
    /// </summary>
    private BarCheckItem[] Sets;
    /// <summary>
    /// Rebuilt by SetVisSet before each use; entry i is true only when feeder button i is both
    /// enabled and checked.
    /// </summary>
    private bool[] visSet;
    /// <summary>
    /// Percent state saved while an SmlmnAllActDataDB or PA33ArchivedActDataDB archive forces
    /// percent on and hides the button; setData puts it back when the button becomes visible again.
    /// </summary>
    private bool chk;
    /// <summary>
    /// Cleared by LimitSets while it changes the feeder buttons, so check1_CheckedChanged returns
    /// without rebuilding tables in the middle of that update.
    /// </summary>
    private bool change = true;
    /// <summary>
    /// Cell backgrounds by phase index: 0 to 2 are L1 to L3, 3 is N (or L4), 4 is the three-phase
    /// column. The harmonics table gets the same array.
    /// </summary>
    private Color[] colors = new Color[5]
    {
      Color.FromArgb(byte.MaxValue, 230, 230),
      Color.FromArgb(225, byte.MaxValue, 225),
      Color.FromArgb(230, 230, byte.MaxValue),
      Color.LightCyan,
      Color.LightYellow
    };
    /// <summary>
    /// Non-public ScrollInfo property of BandedGridView, read by reflection in setGridHeight to
    /// find out whether a horizontal scrollbar is shown.
    /// </summary>
    private PropertyInfo pScrollInfo = typeof (BandedGridView).GetProperty("ScrollInfo", BindingFlags.Instance | BindingFlags.NonPublic);

    public PanelCursorValue(MainForm mainForm)
    {
      this.mainForm = mainForm;
      Dock = DockStyle.Fill;
      // InitializeComponent must run before Translate and before the feeder buttons are built,
      // because both use the designer's fields and bar2.
      InitializeComponent();
      Translate();
      Sets = new BarCheckItem[16];
      // Each feeder button is captioned 1 to 16, drawn bold and hidden until LimitSets shows it
      // for SIMON archives; clicks and check changes go to the same handlers as the phase buttons.
      for (int index = 0; index < 16; ++index)
      {
        Sets[index] = new BarCheckItem(barManager1, true);
        Sets[index].Caption = (index + 1).ToString();
        Sets[index].ItemClick += new ItemClickEventHandler(checkPercent_ItemClick);
        Sets[index].CheckedChanged += new ItemClickEventHandler(check1_CheckedChanged);
        Sets[index].Appearance.Font = new Font(Font, FontStyle.Bold);
        Sets[index].Visibility = BarItemVisibility.Never;
        // Position 14 + index puts the buttons right after the hidden "Feeder:" label bSet, which
        // is link 13 in the designer list, and before Cur1, keeping them in order 1 to 16.
        bar2.LinksPersistInfo.Insert(14 + index, new LinkPersistInfo(Sets[index]));
      }
      // Power and current views get a label band plus 16 feeder bands (81 columns); voltage,
      // flicker and fundamental views get one data band (6 columns). A shorter row array on a wide
      // view leaves the later bands empty, since the display handler checks the index against the
      // row length.
      addColumns(GridVPower, true);
      addColumns(GridVPowerFh, true);
      addColumns(GridVPowerPlus, true);
      addColumns(GridVPowerMinus, true);
      addColumns(GridVCurrent, true);
      addColumns(GridVVoltage, false);
      addColumns(GridVFlikr, false);
      addColumns(GridVFHarm, false);
      GridFunctions.SetGridViewProps(GridVPower);
      GridFunctions.SetGridViewProps(GridVPowerFh);
      GridFunctions.SetGridViewProps(GridVPowerPlus);
      GridFunctions.SetGridViewProps(GridVPowerMinus);
      GridFunctions.SetGridViewProps(GridVCurrent);
      GridFunctions.SetGridViewProps(GridVVoltage);
      GridFunctions.SetGridViewProps(GridVFlikr);
      GridFunctions.SetGridViewProps(GridVFHarm);
      GridFunctions.SetGridViewProps(GridVState);
      harmonicsTable1.colors = colors;
      labelControlNoData.Text = Resources.GlobalTR.NoDisplayableData;
      // The harmonics grid shares the context menu, so Auto Height and Best Fit also work on it.
      harmonicsTable1.gridControl1.ContextMenuStrip = contextMenuStrip1;
    }

    /// <summary>
    /// Replaces the designer captions with localized text. The label text set here is overwritten
    /// by NoDisplayableData at the end of the constructor.
    /// </summary>
    private void Translate()
    {
      autoHeightToolStripMenuItem.Text = Resources.GlobalTR.AutoHeight;
      bandedGridColumn1.Caption = Resources.GlobalTR.Quantity;
      bandedGridColumn2.Caption = Resources.GlobalTR.Value;
      bar2.Text = Resources.GlobalTR.MainMenu;
      barCheckCursor1.Caption = string.Format(Resources.GlobalTR.Cur0, 1);
      barCheckCursor2.Caption = string.Format(Resources.GlobalTR.Cur0, 2);
      barCheckTable.Caption = Resources.GlobalTR.Chart;
      barStaticItem1.Caption = Resources.GlobalTR.Phase + ":";
      bestFitToolStripMenuItem.Text = Resources.GlobalTR.BestFit;
      bSet.Caption = Resources.GlobalTR.Feeder + ":";
      checkAvg.Caption = Resources.GlobalTR.Avg;
      checkEven.Caption = Resources.GlobalTR.Even;
      checkMax.Caption = Resources.GlobalTR.Max;
      checkMin.Caption = Resources.GlobalTR.Min;
      checkOdd.Caption = Resources.GlobalTR.Odd;
      labelControlNoData.Text = Resources.GlobalTR.NoData;
      navBarFHarm.Caption = Resources.GlobalTR.FundHarmonic;
      navBarFlikr.Caption = Resources.GlobalTR.Flicker + "," + Resources.GlobalTR.Unbalance;
      navBarHarmT.Caption = Resources.GlobalTR.Harmonics;
      navBarState.Caption = Resources.GlobalTR.State;
    }

    /// <summary>
    /// Copies feeder, phase and other toggle states to the graph panel so both panels filter the
    /// same way.
    /// </summary>
    private void SetCursorGraph()
    {
      mainForm.panelCursorGraph.CheckedSets = CheckedSets;
      mainForm.panelCursorGraph.visPhase = visPhase;
      mainForm.panelCursorGraph.otherButtons = otherButtons;
    }

    /// <summary>
    /// Feeders that LimitSets disabled count as hidden even if their button is still checked.
    /// </summary>
    private void SetVisSet()
    {
      int length = Sets.Length;
      visSet = new bool[length];
      for (int index = 0; index < length; ++index)
        visSet[index] = Sets[index].Enabled && Sets[index].Checked;
    }

    /// <summary>
    /// Must run after the grids have data, because SetColumnsVisibility decides visibility from the
    /// cells' display text.
    /// </summary>
    private void ChangeCheckMainTables()
    {
      SetVisSet();
      CheckSetOrPhase(GridVPower);
      CheckSetOrPhase(GridVPowerFh);
      CheckSetOrPhase(GridVPowerMinus);
      CheckSetOrPhase(GridVPowerPlus);
      CheckSetOrPhase(GridVCurrent);
      CheckSetOrPhase(GridVVoltage);
      CheckSetOrPhase(GridVFlikr);
      CheckSetOrPhase(GridVFHarm);
      CheckSetOrPhase(GridVIO);
    }

    /// <summary>
    /// Applies three rules in order: hide columns with no text in any row, hide columns of
    /// unchecked phases, then show or hide data bands by feeder selection. BeginUpdate and
    /// EndUpdate make the grid redraw once.
    /// </summary>
    private void CheckSetOrPhase(BandedGridView gridView)
    {
      gridView.BeginUpdate();
      SetColumnsVisibility(gridView);
      int count = gridView.Bands.Count;
      {
        // Phase columns are only ever hidden here, never shown, so a column already hidden as
        // empty stays hidden. The three-phase column has Name "4", which the loop over phases 0 to
        // 3 never finds, so phase toggles leave it alone.
        for (int phase = 0; phase < 4; ++phase)
        {
          for (int band = 1; band < count; ++band)
          {
            BandedGridColumn column = gridView.Bands[band].Columns[phase.ToString()];
            if (column != null && column.Visible && !visPhase[phase])
              column.Visible = false;
          }
        }
      }
      // For SIMON archives band i shows feeder i; views with only one data band (count of 2) are
      // left as they are.
      if (main is SIMONArchiveMainDB)
      {
        if (count > 2)
        {
          for (int index = 1; index < count; ++index)
            gridView.Bands[index].Visible = visSet[index - 1];
        }
      }
      else
      {
        // Other archives carry one data set, so only the first data band is shown and any feeder
        // bands stay hidden.
        if (count > 1)
          gridView.Bands[1].Visible = true;
        for (int index = 2; index < count; ++index)
          gridView.Bands[index].Visible = false;
      }
      gridView.EndUpdate();
    }

    /// <summary>
    /// Shared by Cur1, Cur2 and Chart, which form one check group (GroupIndex 1). The panel is
    /// refreshed first, then the new toggle states go to the graph panel before it refreshes.
    /// </summary>
    private void CheckCursor1_ItemClick(object sender, ItemClickEventArgs e)
    {
      refreshData();
      SetCursorGraph();
      mainForm.panelCursorGraph.refreshData();
    }

    public void ShowData(byte cursor)
    {
      // Cursor 0 selects Cur1, 1 selects Cur2, any other value selects the chart button; the check
      // group unchecks the others.
      switch (cursor)
      {
        case 0:
          barCheckCursor1.Checked = true;
          break;
        case 1:
          barCheckCursor2.Checked = true;
          break;
        default:
          barCheckTable.Checked = true;
          break;
      }
      // Loading a hidden panel is postponed; PanelCursorGraph_VisibleChanged does it once the
      // panel is shown.
      if (GridFunctions.IsVisible(this))
        refreshData();
      else
        NeedRefresh = true;
    }

    public void refreshData()
    {
      // Cursor buttons for empty slots are disabled first. Cur1 wins if checked, then Cur2;
      // otherwise the third slot is shown, whatever the chart button's state.
      changeCursorEnable();
      if (barCheckCursor1.Checked)
        setData(KurzorData.mains[0].Archive);
      else if (barCheckCursor2.Checked)
        setData(KurzorData.mains[1].Archive);
      else
        setData(KurzorData.mains[2].Archive);
      NeedRefresh = false;
    }

    private void changeCursorEnable()
    {
      barCheckCursor1.Enabled = KurzorData.mains[0].Archive != null;
      barCheckCursor2.Enabled = KurzorData.mains[1].Archive != null;
      barCheckTable.Enabled = KurzorData.mains[2].Archive != null;
    }

    public void Clear()
    {
      // Emptying all three slots makes refreshData pass null to setData, which hides the grids;
      // refreshData resets NeedRefresh to false at its end.
      NeedRefresh = true;
      KurzorData.mains[0].Set(null);
      KurzorData.mains[1].Set(null);
      KurzorData.mains[2].Set(null);
      refreshData();
    }

    private void setData(QuadetorStructure data)
    {
      // A second call with the same object does nothing, so toggles that must change the display
      // call the table builders directly.
      if (main == data)
        return;
      main = data;
      if (Parent != null && Parent.Parent != null)
      {
        // The grandparent's caption becomes "tab text: " followed by the record's start time in
        // the local full date/time pattern, ", " and the measurement record name; with no archive
        // only the tab prefix remains.
        string str = Parent.Parent is DockPanel ? (Parent.Parent as DockPanel).TabText + ": " : "";
        if (main == null)
          Parent.Parent.Text = str;
        else {
          DateRange dateRange = data.GetDateRange();
          if (dateRange != null)
            str = str + dateRange.DateMin.ToLocalTime().ToString("F") + ", ";
          try
          {
            // The record name is read by member path; a failure in this lookup is logged at debug
            // level and the caption simply lacks the name.
            object memberValue = main.GetMemberValue("key.measName");
            if (memberValue is SmpMeasNameDB)
              str += (memberValue as SmpMeasNameDB).RecordAndObject;
          }
          catch (Exception ex)
          {
            LogFnc.LogDebug(ex);
          }
          Parent.Parent.Text = str;
        }
      }
      // With no archive the grids are hidden and the "no data" label placed behind them shows
      // instead.
      if (main == null)
      {
        navBarControl2.Visible = false;
        labelControlNoData.Refresh();
      }
      else
      {
        // All data sources are cleared first, so groups that the new archive type never fills end
        // up empty and setGridHeight then hides them; for example SmyzArchiveDataDB fills only the
        // voltage grid.
        gridCCurrent.DataSource = null;
        gridCFHarm.DataSource = null;
        gridCFlicker.DataSource = null;
        gridCPower.DataSource = null;
        gridCPowerfh.DataSource = null;
        gridCPowerMinus.DataSource = null;
        gridCPowerPlus.DataSource = null;
        gridCState.DataSource = null;
        gridCVoltage.DataSource = null;
        gridCIO.DataSource = null;
        barStaticItem1.Visibility = BarItemVisibility.Always;
        check1.Visibility = BarItemVisibility.Always;
        check2.Visibility = BarItemVisibility.Always;
        check3.Visibility = BarItemVisibility.Always;
        check4.Visibility = BarItemVisibility.Always;
        checkAvg.Visibility = BarItemVisibility.Always;
        checkMin.Visibility = BarItemVisibility.Always;
        checkMax.Visibility = BarItemVisibility.Always;
        checkOdd.Visibility = BarItemVisibility.Always;
        checkEven.Visibility = BarItemVisibility.Always;
        // The saved percent state is restored only when the button was hidden by the previous
        // archive, so this must come before the button is made visible again.
        if (checkPercent.Visibility == BarItemVisibility.Never)
          checkPercent.Checked = chk;
        checkPercent.Visibility = BarItemVisibility.Always;
        // Reset to a narrow width; only SetMainTables for NRCstatusDB widens the I/O band again.
        bandIO.Width = 10;
        // Each archive type hides the toggles that have no meaning for its data: no N/L4 phase and
        // no min/avg/max here.
        if (main is SmyzArchiveDataDB)
        {
          check4.Visibility = BarItemVisibility.Never;
          checkAvg.Visibility = BarItemVisibility.Never;
          checkMin.Visibility = BarItemVisibility.Never;
          checkMax.Visibility = BarItemVisibility.Never;
        }
        else if (main is NovStateDB)
        {
          check4.Visibility = BarItemVisibility.Never;
          checkAvg.Visibility = BarItemVisibility.Never;
          checkMin.Visibility = BarItemVisibility.Never;
          checkMax.Visibility = BarItemVisibility.Never;
          checkOdd.Visibility = BarItemVisibility.Never;
          checkEven.Visibility = BarItemVisibility.Never;
        }
        else if (main is SmlmnAllActDataDB || main is PA33ArchivedActDataDB)
        {
          if (!(main is SmlmnAllActDataDB))
            check4.Visibility = BarItemVisibility.Never;
          checkAvg.Visibility = BarItemVisibility.Never;
          checkMin.Visibility = BarItemVisibility.Never;
          checkMax.Visibility = BarItemVisibility.Never;
          // These archives allow only the percent harmonics view, so the user's choice is saved in
          // chk and percent is forced on while its button is hidden.
          chk = checkPercent.Checked;
          checkPercent.Checked = true;
          checkPercent.Visibility = BarItemVisibility.Never;
          checkOdd.Visibility = BarItemVisibility.Never;
          checkEven.Visibility = BarItemVisibility.Never;
        }
        else if (main is NRCstatusDB)
        {
          barStaticItem1.Visibility = BarItemVisibility.Never;
          check1.Visibility = BarItemVisibility.Never;
          check2.Visibility = BarItemVisibility.Never;
          check3.Visibility = BarItemVisibility.Never;
          check4.Visibility = BarItemVisibility.Never;
          checkAvg.Visibility = BarItemVisibility.Never;
          checkMin.Visibility = BarItemVisibility.Never;
          checkMax.Visibility = BarItemVisibility.Never;
          checkOdd.Visibility = BarItemVisibility.Never;
          checkEven.Visibility = BarItemVisibility.Never;
          checkPercent.Visibility = BarItemVisibility.Never;
        }
        navBarControl2.Visible = true;
        if (main is SIMONArchiveMainDB)
        {
          // SIMON archives have a fourth phase input; elsewhere the fourth column is the neutral,
          // and feeder button 1 is forced on and enabled so SetVisSet reports the single data set
          // as visible.
          check4.Caption = "L4";
        }
        else
        {
          check4.Caption = "N";
          Sets[0].Checked = true;
          Sets[0].Enabled = true;
        }
        // Order matters: feeder buttons must be limited before visSet is built, and tables must be
        // filled before ChangeCheckMainTables reads their display text and AutoHeight counts their
        // rows.
        LimitSets();
        ShowHarmTable();
        SetMainTables();
        ChangeCheckMainTables();
        AutoHeight();
        Refresh();
      }
    }

    /// <summary>
    /// The first matching type wins; an archive of none of these types leaves the grids empty as
    /// cleared by setData.
    /// </summary>
    private void SetMainTables()
    {
      if (main is SmpSimonMainDBBase)
        SetMainTables(main as SmpSimonMainDBBase);
      else if (main is SmyzArchiveDataDB)
        SetMainTables(main as SmyzArchiveDataDB);
      else if (main is SmlmnAllActDataDB)
        SetMainTables(main as SmlmnAllActDataDB);
      else if (main is NovStateDB)
        SetMainTables(main as NovStateDB);
      else if (main is NRCstatusDB)
        SetMainTables(main as NRCstatusDB);
      else if (main is PA33ArchivedActDataDB)
        SetMainTables(main as PA33ArchivedActDataDB);
      else if (main is UniArchiveBase)
        SetMainTables(main as UniArchiveBase);
    }

    /// <summary>
    /// For SIMON archives only the first NumberOfActiveFeeders buttons are shown, and a button is
    /// enabled only when its feeder record exists; with 4 active feeders and feeder 3 missing,
    /// buttons 1 to 4 show and button 3 is disabled. Indexing set by button index requires set to
    /// have at least 16 entries.
    /// </summary>
    private void LimitSets()
    {
      change = false;
      if (main is SIMONArchiveMainDB)
      {
        SIMONArchiveMainDB simonArchiveMainDb = main as SIMONArchiveMainDB;
        SIMONSetDB[] set = simonArchiveMainDb.set;
        int activeFeeders = simonArchiveMainDb.conf.arcConfig.NumberOfActiveFeeders;
        for (int index = 0; index < Sets.Length; ++index)
        {
          Sets[index].Visibility = activeFeeders > index ? BarItemVisibility.Always : BarItemVisibility.Never;
          Sets[index].Enabled = set[index] != null;
        }
        bSet.Visibility = BarItemVisibility.Always;
      }
      else
      {
        for (int index = 0; index < Sets.Length; ++index)
          Sets[index].Visibility = BarItemVisibility.Never;
        bSet.Visibility = BarItemVisibility.Never;
      }
      change = true;
    }

    /// <summary>
    /// Fills the power, fundamental power, current and voltage grids of a UniArchiveBase archive
    /// with one data set (sets is false), so only the first band of each view gets values.
    /// </summary>
    private void SetMainTables(UniArchiveBase main)
    {
      if (main == null)
        return;
      // Order min, avg, max matches the aggregates array used in setTableData.
      bool[] minMax = {
        checkMin.Checked,
        checkAvg.Checked,
        checkMax.Checked
      };
      Prop[] p;
      bool sets = false;
      p = new Prop[] {
        new Prop("P", "P", "W"),
        new Prop("P", "P+", "W"),
        new Prop("P", "P-", "W"),
        new Prop("Q", "Q", "var"),
        new Prop("Q", "Q+", "var"),
        new Prop("Q", "Q-", "var"),
        new Prop("S", "S", "VA"),
        new Prop("PF", "PF", " ", false)
      };
      setTableData(ref gridCPower, minMax, p, ref main, sets, true);
      p = new Prop[] {
        new Prop("Pfhc.p", "Pfh", "W"),
        new Prop("Pfh.p", "Pfh+", "W"),
        new Prop("Pfhminus.p", "Pfh-", "W"),
        new Prop("Qfhc.p", "Qfh", "var"),
        new Prop("Qfh.p", "Qfh+", "var"),
        new Prop("Qfhminus.p", "Qfh-", "var"),
        new Prop("D.p", "D", "VA"),
        new Prop("cos", "Cos φ", "", false)
      };
      setTableData(ref gridCPowerfh, minMax, p, ref main, sets, true);
      p = new Prop[] {
        new Prop("iL.i", "I", "A"),
        new Prop("iTHD.t", "THDI", "%"),
        new Prop("Ifh.i", "Ifh", "A", false),
        new Prop("fiIfh.fi", "φIfh", "°", false)
      };
      setTableData(ref gridCCurrent, minMax, p, ref main, sets, false);
      p = new Prop[] {
        new Prop("uLN.u", "ULN", "V"),
        new Prop("uLL.u", "ULL", "V"),
        new Prop("uTHD.t", "THDU", "%"),
        new Prop("Ufh.u", "Ufh", "V", false),
        new Prop("fiUfh.fi", "φUfh", "°", false)
      };
      setTableData(ref gridCVoltage, minMax, p, ref main, false, false);
    }

    /// <summary>
    /// Builds one row per property and selected aggregate. A row holds the label, then five cells
    /// per data set in column order L1, L2, L3, three-phase, N, for 16 sets or one. Rows in which
    /// every cell is null or NaN are dropped, and the list replaces the grid's data source.
    /// </summary>
    private void setTableData(
      ref GridControl grid,
      bool[] visible,
      Prop[] p,
      ref UniArchiveBase data,
      bool sets,
      bool Phase3)
    {
      int columnSetOffset = 5;
      if (grid.MainView is BandedGridView)
      {
        BandedGridView mainView = grid.MainView as BandedGridView;
        if (mainView.Bands.Count > 1)
          mainView.Bands[1].Caption = sets ? Resources.GlobalTR.Feeder + "1" : Resources.GlobalTR.Phase + ":";
        // The fifth column of each set is the N column; with 81 columns that is columns 5, 10, up
        // to 80.
        int columnSets = (mainView.Columns.Count - 1) / columnSetOffset;
        for (int index = 0; index < columnSets; ++index)
          mainView.Columns[(index * columnSetOffset) + columnSetOffset].Caption = "N";
      }
      List<object[]> rows = new List<object[]>();
      string[] aggregates = {
        "min",
        "avg",
        "max"
      };
      int setCount = sets ? 16 : 1;
      bool rowHasData = false;
      for (int propIndex = 0; propIndex < p.Length; ++propIndex)
      {
        for (int aggIndex = 0; aggIndex < 3; ++aggIndex)
        {
          // Properties without aggregates always yield a row; aggregated ones only for the toggles
          // that are checked, so with min, avg and max all off they produce no rows.
          if ((visible[aggIndex] || !p[propIndex].minMax))
          {
            // Example: for feeder 2 (setIndex 1) the three-phase cell goes to index 1*5 + 3 + 1 =
            // 9.
            object[] row = new object[1 + (setCount * columnSetOffset)];
            string name = p[propIndex].name + (p[propIndex].minMax ? "." + aggregates[aggIndex] : "");
            rowHasData = false;
            for (int setIndex = 0; setIndex < setCount; ++setIndex)
            {
              for (int cellIndex = 0; cellIndex < columnSetOffset; ++cellIndex)
              {
                // Cells 3 and 4 swap phase numbers so the three-phase value (phase 4) lands under
                // the "3p" caption and phase 3 under N, as in addColumns.
                int phaseOrder = cellIndex;
                switch (cellIndex)
                {
                  case 3:
                    phaseOrder = 4;
                    break;
                  case 4:
                    phaseOrder = 3;
                    break;
                }

                // The three-phase cell stays null for quantities without a three-phase total
                // (Phase3 false), such as current and voltage.
                object o = !(phaseOrder == 4 && !Phase3) ? getValue(setIndex, phaseOrder, data, p[propIndex], sets, aggregates[aggIndex]) : null;
                // A row counts as having data when at least one cell is a non-NaN value.
                if (o != null && (!(o is float) || !float.IsNaN((float) o)) && o.ToString() != null)
                  rowHasData = true;
                row[(setIndex * columnSetOffset) + cellIndex + 1] = o;
              }
            }
            // setRange also scales the row's floats in place to the chosen unit prefix; row[0] is
            // still null then, so the label is not touched.
            row[0] = name + "[" + setRange(row, p[propIndex].unit) + "]";
            if (rowHasData)
              rows.Add(row);
            // A property without aggregates must yield only one row, so the aggregate loop stops
            // after its first pass.
            if (!p[propIndex].minMax)
              break;
          }
        }
      }
      grid.DataSource = rows;
      grid.MainView.RefreshData();
    }

    /// <summary>
    /// Same grids as the UniArchiveBase version but with SmpSimonMainDBBase property paths; for
    /// SIMON archives the power and current tables are filled for all 16 feeders. It also adds
    /// frequency, temperature, flicker, state and relay data.
    /// </summary>
    private void SetMainTables(SmpSimonMainDBBase main)
    {
      if (main == null)
        return;
      bool isSimon = main is SIMONArchiveMainDB;
      bool[] minMax = {
        checkMin.Checked,
        checkAvg.Checked,
        checkMax.Checked
      };
      Prop[] p;
      p = new Prop[] {
        new Prop("Pc.p", "P", "W"),
        new Prop("P.p", "P+", "W"),
        new Prop("Pminus.p", "P-", "W"),
        new Prop("Qc.p", "Q", "var"),
        new Prop("Q.p", "Q+", "var"),
        new Prop("Qminus.p", "Q-", "var"),
        new Prop("S.p", "S", "VA"),
        new Prop("PF.PF", "PF", " ", false)
      };
      setTableData(ref gridCPower, minMax, p, ref main, isSimon, true);
      p = new Prop[] {
        new Prop("Pfhc.p", "Pfh", "W"),
        new Prop("Pfh.p", "Pfh+", "W"),
        new Prop("Pfhminus.p", "Pfh-", "W"),
        new Prop("Qfhc.p", "Qfh", "var"),
        new Prop("Qfh.p", "Qfh+", "var"),
        new Prop("Qfhminus.p", "Qfh-", "var"),
        new Prop("D.p", "D", "VA"),
        new Prop("cos", "Cos φ", "", false)
      };
      setTableData(ref gridCPowerfh, minMax, p, ref main, isSimon, true);
      p = new Prop[] {
        new Prop("iL.i", "I", "A"),
        new Prop("iTHD.t", "THDI", "%"),
        new Prop("Ifh.i", "Ifh", "A", false),
        new Prop("fiIfh.fi", "φIfh", "°", false)
      };
      setTableData(ref gridCCurrent, minMax, p, ref main, isSimon, false);
      p = new Prop[] {
        new Prop("uLN.u", "ULN", "V"),
        new Prop("uLL.u", "ULL", "V"),
        new Prop("uTHD.t", "THDU", "%"),
        new Prop("Ufh.u", "Ufh", "V", false),
        new Prop("fiUfh.fi", "φUfh", "°", false)
      };
      setTableData(ref gridCVoltage, minMax, p, ref main, false, false);
      // Frequency and temperature rows are appended unscaled to the voltage list, with the same
      // value in L1, L2, L3 and N and nothing in the three-phase cell; NaN aggregates are skipped.
      if (main.fdb != null && gridCVoltage.DataSource is List<object[]> dataSource)
      {
        if (minMax[0] && !float.IsNaN(main.fdb.min_fC))
          dataSource.Add(new object[6]
          {
            "f.min[Hz]",
            main.fdb.min_fC,
            main.fdb.min_fC,
            main.fdb.min_fC,
            null,
            main.fdb.min_fC
          });
        if (minMax[1] && !float.IsNaN(main.fdb.avg_fC))
          dataSource.Add(new object[6]
          {
            "f.avg[Hz]",
            main.fdb.avg_fC,
            main.fdb.avg_fC,
            main.fdb.avg_fC,
            null,
            main.fdb.avg_fC
          });
        if (minMax[2] && !float.IsNaN(main.fdb.max_fC))
          dataSource.Add(new object[6]
          {
            "f.max[Hz]",
            main.fdb.max_fC,
            main.fdb.max_fC,
            main.fdb.max_fC,
            null,
            main.fdb.max_fC
          });
        // The temperature label comes from the stored unit text with spaces removed and the
        // aggregate put before the bracket; a unit text like "T [°C]" becomes "T.min[°C]".
        string str = main.fdb.tempUnitC.Replace(" ", "");
        if (minMax[0] && !float.IsNaN(main.fdb.min_tempC))
          dataSource.Add(new object[6]
          {
            str.Replace("[", ".min["),
            main.fdb.min_tempC,
            main.fdb.min_tempC,
            main.fdb.min_tempC,
            null,
            main.fdb.min_tempC
          });
        if (minMax[1] && !float.IsNaN(main.fdb.avg_tempC))
          dataSource.Add(new object[6]
          {
            str.Replace("[", ".avg["),
            main.fdb.avg_tempC,
            main.fdb.avg_tempC,
            main.fdb.avg_tempC,
            null,
            main.fdb.avg_tempC
          });
        if (minMax[2] && !float.IsNaN(main.fdb.max_tempC))
          dataSource.Add(new object[6]
          {
            str.Replace("[", ".max["),
            main.fdb.max_tempC,
            main.fdb.max_tempC,
            main.fdb.max_tempC,
            null,
            main.fdb.max_tempC
          });
      }
      p = new Prop[] {
        new Prop("flikr.flikr_Pst", "Pst", " ", false),
        new Prop("flikr.flikr_Plt", "Plt", " ", false)
      };
      setTableData(ref gridCFlicker, minMax, p, ref main, false, false);
      // GridVState binds its two columns to the name and val properties of StateRow.
      StateRow[] stateRows = new StateRow[3]
      {
        new StateRow(Resources.GlobalTR.Flags, main.flagsC),
        new StateRow(Resources.GlobalTR.Overflow, main.OverflowStatusc),
        new StateRow(Resources.GlobalTR.Underflow, main.UnderflowStatusc)
      };
      gridCState.DataSource = stateRows;
      // Relay states are shown only when bit 4 of Function1 is set and the additional record
      // exists; they fill one row of 18 relay cells after the label.
      if ((main.conf.arcConfig.Function1 & 4) != 0)
      {
        SmpArchiveMainAdditionalDB additional = main.additional;
        if (additional != null)
        {
          List<ObjectRow> rows = new List<ObjectRow>();
          object[] data = {
            Resources.GlobalTR.Relay,
            additional.rs1,
            additional.rs2,
            additional.rs3,
            additional.rs4,
            additional.rs5,
            additional.rs6,
            additional.rs7,
            additional.rs8,
            additional.rs9,
            additional.rs10,
            additional.rs11,
            additional.rs12,
            additional.rs13,
            additional.rs14,
            additional.rs15,
            additional.rs16,
            additional.rs17,
            additional.rs18
          };
          rows.Add(new ObjectRow(data));
          gridCIO.DataSource = rows;
          return;
        }
      }
      else
        gridCIO.DataSource = null;
    }

    /// <summary>
    /// Same layout and row rules as the UniArchiveBase overload; the only difference is that the
    /// fifth column of each set is captioned L4 for SIMON archives and N otherwise, so changes to
    /// one must be made in both.
    /// </summary>
    private void setTableData(
      ref GridControl grid,
      bool[] visible,
      Prop[] p,
      ref SmpSimonMainDBBase data,
      bool sets,
      bool Phase3)
    {
      int columnSetOffset = 5;
      if (grid.MainView is BandedGridView)
      {
        BandedGridView mainView = grid.MainView as BandedGridView;
        if (mainView.Bands.Count > 1)
          mainView.Bands[1].Caption = sets ? Resources.GlobalTR.Feeder + "1" : Resources.GlobalTR.Phase + ":";
        bool isSimon = data is SIMONArchiveMainDB;
        int columnSets = (mainView.Columns.Count - 1) / columnSetOffset;
        for (int index = 0; index < columnSets; ++index)
          mainView.Columns[(index * columnSetOffset) + columnSetOffset].Caption = isSimon ? "L4" : "N";
      }
      List<object[]> rows = new List<object[]>();
      string[] aggregates = {
        "min",
        "avg",
        "max"
      };
      int setCount = sets ? 16 : 1;
      bool rowHasData = false;
      for (int propIndex = 0; propIndex < p.Length; ++propIndex)
      {
        for (int aggIndex = 0; aggIndex < 3; ++aggIndex)
        {
          if ((visible[aggIndex] || !p[propIndex].minMax))
          {
            object[] row = new object[1 + (setCount * columnSetOffset)];
            string name = p[propIndex].name + (p[propIndex].minMax ? "." + aggregates[aggIndex] : "");
            rowHasData = false;
            for (int setIndex = 0; setIndex < setCount; ++setIndex)
            {
              for (int cellIndex = 0; cellIndex < columnSetOffset; ++cellIndex)
              {
                int phaseOrder = cellIndex;
                switch (cellIndex)
                {
                  case 3:
                    phaseOrder = 4;
                    break;
                  case 4:
                    phaseOrder = 3;
                    break;
                }

                object o = !(phaseOrder == 4 && !Phase3) ? getValue(setIndex, phaseOrder, data, p[propIndex], sets, aggregates[aggIndex]) : null;
                if (o != null && (!(o is float) || !float.IsNaN((float) o)) && o.ToString() != null)
                  rowHasData = true;
                row[(setIndex * columnSetOffset) + cellIndex + 1] = o;
              }
            }
            row[0] = name + "[" + setRange(row, p[propIndex].unit) + "]";
            if (rowHasData)
              rows.Add(row);
            if (!p[propIndex].minMax)
              break;
          }
        }
      }
      grid.DataSource = rows;
      grid.MainView.RefreshData();
    }

    /// <summary>
    /// Sizes every group container to its grid's rows; an exception during layout is logged and the
    /// remaining grids keep their previous heights.
    /// </summary>
    private void AutoHeight()
    {
      try
      {
        navBarControl2.BeginUpdate();
        setGridHeight(gridCVoltage);
        setGridHeight(gridCPower);
        setGridHeight(gridCCurrent);
        setGridHeight(gridCPowerfh);
        setGridHeight(gridCPowerMinus);
        setGridHeight(gridCPowerPlus);
        setGridHeight(gridCFlicker);
        setGridHeight(gridCState);
        setGridHeight(gridCFHarm);
        setGridHeight(gridCIO);
        setGridHeight(harmonicsTable1.gridControl1);
        navBarControl2.EndUpdate();
      }
      catch (Exception ex)
      {
        log.Error("Error in PanelCursorValue\\AutoHeight", ex);
      }
    }

    private void setGridHeight(GridControl grid)
    {
      // Height is 21 pixels per row plus header room: 48 for banded views, 4 otherwise. Five rows
      // in a banded view give 5*21 + 48 = 153, or 171 with a horizontal scrollbar.
      int height = grid.MainView.RowCount * 21;
      if (grid.MainView is BandedGridView)
        height += 48;
      else
        height += 4;
      NavBarGroupControlContainer ofParent = FindGroupControlContainerParent(grid);
      if (ofParent == null)
        return;
      // Makes the navigation bar visible again after setData hid it for an empty archive.
      ofParent.Parent.Visible = true;
      GridView mainView = grid.MainView as GridView;
      // A group whose grid has no rows, or only the label column visible, is hidden as a whole.
      if (grid.MainView.RowCount == 0 || (mainView != null && mainView.VisibleColumns.Count <= 1))
      {
        ofParent.OwnerGroup.Visible = false;
        return;
      }
      ofParent.OwnerGroup.Visible = true;
      // Tag true or null means automatic height; Tag false, set through the context menu, keeps
      // the height the user left.
      if (((grid.Tag is bool) && ((bool) grid.Tag)) || grid.Tag == null)
      {
        if (grid.MainView is BandedGridView && (pScrollInfo.GetValue(grid.MainView, null) as ScrollInfo).HScrollVisible)
          height += 18;
        ofParent.Height = height;
      }
    }

    /// <summary>
    /// Walks at most five parents up from the grid; the container is expected within that depth,
    /// otherwise setGridHeight leaves the grid alone.
    /// </summary>
    private NavBarGroupControlContainer FindGroupControlContainerParent(
      Control c)
    {
      for (int index = 0; index < 5; ++index)
      {
        c = c.Parent;
        if (c != null && c is NavBarGroupControlContainer)
          return c as NavBarGroupControlContainer;
      }
      return null;
    }

    /// <summary>
    /// Finds the largest finite absolute float in the row, lets GetPrefixUnit pick a prefixed unit
    /// and scale factor for it, and multiplies every float by that factor. For cells 1200 and
    /// -3400, 3400 decides the prefix and both values are scaled alike; NaN cells stay NaN.
    /// </summary>
    private static string setRange(object[] objects, string val)
    {
      float largest = 0.0f;
      foreach (object x in objects)
      {
        if (x is float magnitude)
        {
          if (magnitude < 0.0f)
            magnitude = -magnitude;
          if (largest < magnitude && !QUADETORConvert.IsNaNorInfinity(magnitude))
            largest = magnitude;
        }
      }
      float scale = 1f;
      string prefixUnit = QUADETORConvert.GetPrefixUnit(val, largest, ref scale);
      for (int index = 0; index < objects.Length; ++index)
      {
        if (objects[index] is float x)
          objects[index] = x * scale;
      }
      return prefixUnit;
    }

    /// <summary>
    /// Builds a property path from feeder, aggregate, property and phase, and reads it from the
    /// archive by name. A path not found on the archive type, or any error while reading, gives
    /// null, which leaves the cell empty.
    /// </summary>
    private object getValue(int set, int phase, XPLiteObject data, Prop p, bool sets, string typ)
    {
      try
      {
        // The three-phase column of aggregated quantities has only an average, so min and max
        // return null there.
        if (phase > 3 && p.minMax && (typ == "min" || typ == "max"))
          return null;
        // Example: feeder index 1, "min", property "Pc.p", phase 0 gives "set2.min_Pc.p1C";
        // without feeders and aggregates, "PF.PF" with phase 4 gives "PF.PF3PC".
        string objectName = sets ? string.Format("set{0}.", set + 1) : "";
        string phaseName = phase <= 3 ? (phase + 1).ToString() : "3P";
        if (p.minMax)
          objectName += string.Format("{0}_{1}{2}C", typ, p.prop, phaseName);
        else
          objectName += string.Format("{0}{1}C", p.prop, phaseName);
        PropertyDescEx byName = PropertyDescEx.GetByName(objectName, data.GetType());
        return byName == null ? null : byName.GetValue(data);
      }
      catch (Exception ex)
      {
        LogFnc.LogDebug(ex);
        return null;
      }
    }

    /// <summary>
    /// Adds a fixed label band with the quantity column, then one band per data set (16 feeders or
    /// one) with five phase columns. Column order here defines the row array layout that
    /// setTableData and AddData fill.
    /// </summary>
    private void addColumns(BandedGridView gridView, bool sets)
    {
      string[] captions = {
        "L1",
        "L2",
        "L3",
        "3p",
        "N"
      };
      gridView.BeginUpdate();
      GridBand labelBand = gridView.Bands.Add();
      labelBand.Fixed = FixedStyle.Left;
      labelBand.Caption = "";
      GridFunctions.addColumn(labelBand.Columns, Resources.GlobalTR.Quantity, Color.WhiteSmoke).Width = 78;
      int bandCount = sets ? 16 : 1;
      int phaseIndex;
      for (int setNumber = 1; setNumber <= bandCount; ++setNumber)
      {
        GridBand setBand = gridView.Bands.Add();
        setBand.Caption = sets ? Resources.GlobalTR.Feeder + setNumber.ToString() : "";
        for (int captionIndex = 0; captionIndex < captions.Length; ++captionIndex)
        {
          // Same swap as in setTableData: the "3p" caption gets phase index 4 (LightYellow) and N
          // gets index 3 (LightCyan).
          phaseIndex = captionIndex;
          switch (captionIndex)
          {
            case 3:
              phaseIndex = 4;
              break;
            case 4:
              phaseIndex = 3;
              break;
          }

          GridColumn gridColumn = GridFunctions.addColumn(setBand.Columns, captions[captionIndex], colors[phaseIndex]);
          // The phase index stored as Name is the key CheckSetOrPhase uses to find phase columns.
          gridColumn.Name = phaseIndex.ToString();
          gridColumn.Width = 43;
        }
      }
      gridView.EndUpdate();
    }

    /// <summary>
    /// Odd/even toggles only change the harmonics table, not the value grids.
    /// </summary>
    private void CheckOddEven_CheckedChanged(object sender, ItemClickEventArgs e)
    {
      ShowHarmTable();
    }

    /// <summary>
    /// Shared by the phase and feeder buttons; does nothing while LimitSets is updating feeder
    /// buttons.
    /// </summary>
    private void check1_CheckedChanged(object sender, ItemClickEventArgs e)
    {
      if (!change)
        return;
      ChangeCheckMainTables();
      ShowHarmTable();
    }

    /// <summary>
    /// For archives that are not SmpSimonMainDBBase the cast gives null and that overload returns
    /// at once. Group heights are updated by the ItemClick handler these buttons also have.
    /// </summary>
    private void CheckAvgMinMax_CheckedChanged(object sender, ItemClickEventArgs e)
    {
      SetMainTables(main as SmpSimonMainDBBase);
    }

    private void CheckPercent_CheckedChanged(object sender, ItemClickEventArgs e)
    {
      ShowHarmTable();
    }

    /// <summary>
    /// Empty cells (NaN values give no display text) are grayed, and "- -" (infinite values) is
    /// centered before the back color goes through GridFunctions.ChangeBackColor.
    /// </summary>
    private void GridVVoltage_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
      try
      {
        if (string.IsNullOrEmpty(e.DisplayText))
          e.Appearance.BackColor = Color.LightGray;
        if (e.DisplayText == "- -")
          e.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
        e.Appearance.BackColor = GridFunctions.ChangeBackColor(e.Appearance.ForeColor, e.Appearance.BackColor);
      }
      catch (Exception ex)
      {
        LogFnc.LogDebug(ex);
      }
    }

    /// <summary>
    /// Reads the raw cell from the List&lt;object[]&gt; source by row index and column
    /// AbsoluteIndex, so array position must match column order. NaN shows as empty text, infinity
    /// as "- -", other floats with GridFunctions.Digits decimals.
    /// </summary>
    private void GridVVoltage_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
    {
      try
      {
        if (!(sender is AdvBandedGridView))
          return;
        GridView gridView = sender as AdvBandedGridView;
        object val = null;
        int digits = GridFunctions.Digits;
        if (gridView.DataSource is List<object[]>)
        {
          int listSourceRowIndex = e.ListSourceRowIndex;
          int absoluteIndex = e.Column.AbsoluteIndex;
          List<object[]> dataSource = (List<object[]>) gridView.DataSource;
          if (listSourceRowIndex < dataSource.Count && absoluteIndex < dataSource[listSourceRowIndex].Length)
          {
            val = dataSource[listSourceRowIndex][absoluteIndex];
            // Rows labeled with a Hz unit are shown with four digits, so frequency is not rounded
            // like the other values.
            if (absoluteIndex > 0 && digits != 4 && (dataSource[listSourceRowIndex][0] as string).Contains("Hz"))
              digits = 4;
          }
        }
        if (val is float)
        {
          float floatValue = (float) val;
          if (float.IsNaN(floatValue))
            e.DisplayText = null;
          else if (float.IsInfinity(floatValue))
            e.DisplayText = "- -";
          else
            e.DisplayText = QUADETORConvert.DoubleToString(floatValue, digits);
        }
        else
        {
          if (val == null)
            return;
          e.DisplayText = val.ToString();
        }
      }
      catch (Exception ex)
      {
        LogFnc.LogDebug(ex);
      }
    }

    /// <summary>
    /// ItemClick handler of most toolbar toggles: passes the new states to the graph panel and
    /// resizes the groups, since shown rows and columns may have changed.
    /// </summary>
    private void checkPercent_ItemClick(object sender, ItemClickEventArgs e)
    {
      SetCursorGraph();
      AutoHeight();
    }

    /// <summary>
    /// Shows the auto-height state of the grid the menu opened on; a grid with no bool Tag keeps
    /// the item's last check state.
    /// </summary>
    private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (!(contextMenuStrip1.SourceControl.Tag is bool))
        return;
      autoHeightToolStripMenuItem.Checked = (bool) contextMenuStrip1.SourceControl.Tag;
    }

    /// <summary>
    /// Stores the choice on the grid's Tag, which setGridHeight reads; turning it on resizes all
    /// groups at once.
    /// </summary>
    private void autoHeightToolStripMenuItem_Click(object sender, EventArgs e)
    {
      contextMenuStrip1.SourceControl.Tag = autoHeightToolStripMenuItem.Checked;
      if (!autoHeightToolStripMenuItem.Checked)
        return;
      AutoHeight();
    }

    private void bestFitToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // The BandedGridView case must come first because a banded view is also a GridView.
      switch (contextMenuStrip1.SourceControl)
      {
        case GridControl _ when contextMenuStrip1.SourceControl is GridControl && (contextMenuStrip1.SourceControl as GridControl).MainView is BandedGridView:
          ((contextMenuStrip1.SourceControl as GridControl).MainView as BandedGridView).BestFitColumns();
          break;
        case GridControl _ when contextMenuStrip1.SourceControl is GridControl && (contextMenuStrip1.SourceControl as GridControl).MainView is GridView:
          ((contextMenuStrip1.SourceControl as GridControl).MainView as GridView).BestFitColumns();
          break;
      }
    }

    private void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
      e.Appearance.BackColor = GridFunctions.ChangeBackColor(e.Appearance.ForeColor, e.Appearance.BackColor);
    }

    /// <summary>
    /// Carries out a refresh postponed by ShowData or Clear.
    /// </summary>
    private void PanelCursorGraph_VisibleChanged(object sender, EventArgs e)
    {
      if (!NeedRefresh)
        return;
      refreshData();
    }

    /// <summary>
    /// A column, label column included, stays visible only if at least one row gives it non-empty
    /// display text; NaN cells count as empty.
    /// </summary>
    private void SetColumnsVisibility(GridView view)
    {
      if (view == null)
        return;
      int rowCount = view.RowCount;
      foreach (GridColumn column in view.Columns)
      {
        bool hasText = false;
        for (int rowHandle = 0; rowHandle < rowCount; ++rowHandle)
        {
          if (!string.IsNullOrEmpty(view.GetRowCellDisplayText(rowHandle, column)))
          {
            hasText = true;
            break;
          }
        }
        column.Visible = hasText;
      }
    }

    /// <summary>
    /// Appends a row of label plus one cell per value, skipped when every value is null or NaN.
    /// Values go into cells L1, L2, L3, three-phase, N in that order, so the current row for
    /// SmlmnAllActDataDB passes null for the three-phase cell and the neutral value fifth. The
    /// label gets the prefixed unit in brackets only when that unit is not empty.
    /// </summary>
    private void AddData(
      ref List<object[]> data,
      string name,
      string unit,
      params object[] columns)
    {
      int length = columns.Length;
      object[] row = new object[length + 1];
      float largest = 0.0f;
      bool allEmpty = true;
      for (int index = 0; index < length; ++index)
      {
        object value = columns[index];
        row[index + 1] = value;
        if (value is float val)
        {
          if (!QUADETORConvert.IsNaN(val))
          {
            allEmpty = false;
            if (!QUADETORConvert.IsNaNorInfinity(val))
            {
              if (val < 0.0f)
                val = -val;
              if (val > largest)
                largest = val;
            }
          }
        }
        else if (value != null && value.ToString() != null)
          allEmpty = false;
      }
      if (allEmpty)
        return;
      float scale = 1f;
      string prefixUnit = QUADETORConvert.GetPrefixUnit(unit, largest, ref scale);
      // Only finite floats are scaled; infinite values keep their value so they still show as "-
      // -".
      if (scale != 1f)
      {
        for (int index = 0; index < length; ++index)
        {
          object value = columns[index];
          if (value is float number)
          {
            if (!QUADETORConvert.IsNaNorInfinity(number))
              row[index + 1] = number * scale;
          }
        }
      }
      row[0] = string.IsNullOrEmpty(prefixUnit) ? name : name + "[" + prefixUnit + "]";
      data.Add(row);
    }

    /// <summary>
    /// Splits a bool array into rows of div cells. With 12 inputs and div 8 the rows are labeled
    /// "I1-8" (8 cells) and "I9-12" (4 cells); an array no longer than div gets the bare name. A
    /// null or empty array adds nothing.
    /// </summary>
    private void AddIO(
      ref List<ObjectRow> rows,
      bool[] io,
      string name,
      byte div)
    {
      if (io == null)
        return;
      int length = io.Length;
      List<object> row = null;
      for (int index = 0; index < length; ++index)
      {
        if (index % div == 0)
        {
          if (row != null)
            rows.Add(new ObjectRow(row.ToArray()));
          row = new List<object>();
          row.Add(name + (length > div ? (index + 1).ToString() + "-" + (index + div > length ? length.ToString() : (index + div).ToString()) : ""));
        }
        row.Add(io[index]);
      }
      if (row == null)
        return;
      rows.Add(new ObjectRow(row.ToArray()));
    }

    /// <summary>
    /// Bool cells get the check editor so I/O states show as check boxes.
    /// </summary>
    private void GridVIO_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
    {
      if (!(e.CellValue is bool))
        return;
      e.RepositoryItem = repositoryItemCheckEdit2;
    }

    /// <summary>
    /// Captions of two or more characters in headers narrower than 30 pixels get the caption area
    /// shrunk by 3 pixels on each side.
    /// </summary>
    private void GridVIO_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
    {
      if (e.Column == null || e.Column.Caption == null || e.Column.Caption.Length <= 1 || e.Bounds.Width >= 30)
        return;
      Rectangle bounds = e.Bounds;
      e.Info.CaptionRect = new Rectangle(bounds.Left + 3, bounds.Top + 3, bounds.Width - 6, bounds.Height - 6);
    }

    /// <summary>
    /// Like the voltage display handler but takes the cell value directly; uint.MaxValue counters
    /// are shown as "- -".
    /// </summary>
    private void GridVIO_CustomColumnDisplayText(
      object sender,
      CustomColumnDisplayTextEventArgs e)
    {
      try
      {
        object value = e.Value;
        switch (value)
        {
          case float number:
            if (float.IsNaN(number))
            {
              e.DisplayText = null;
              break;
            }
            if (float.IsInfinity(number))
            {
              e.DisplayText = "- -";
              break;
            }
            e.DisplayText = QUADETORConvert.DoubleToString(number, GridFunctions.Digits);
            break;
          case uint counter when counter == uint.MaxValue:
            e.DisplayText = "- -";
            break;
        }
      }
      catch (Exception ex)
      {
        LogFnc.LogDebug(ex);
      }
    }

    /// <summary>
    /// Feeds the harmonics table from the archive types that have harmonics; for any other type the
    /// table keeps its earlier content. The fourth tab is "4" for SIMON archives and "N" otherwise.
    /// </summary>
    private void ShowHarmTable()
    {
      if (main == null)
      {
        harmonicsTable1.clearData();
      }
      else
      {
        SetVisSet();
        float[][] harmU1 = null;
        float[][] harmI1 = null;
        float[][] harmUhel = null;
        float[][] interHarmu = null;
        float[][] interHarmI = null;
        string[] tabs =
        {
          "1",
          "2",
          "3",
          "N"
        };
        if (main is SmpSimonMainDBBase)
        {
          SmpSimonMainDBBase simonMainDbBase = main as SmpSimonMainDBBase;
          if (simonMainDbBase is SIMONArchiveMainDB)
            tabs[3] = "4";
          harmU1 = simonMainDbBase.HarmU;
          harmI1 = simonMainDbBase.HarmI;
          harmUhel = simonMainDbBase.HarmUhel;
          interHarmu = simonMainDbBase.InterHarmU;
          interHarmI = simonMainDbBase.InterHarmI;
          harmonicsTable1.setData(harmU1, harmI1, harmUhel, interHarmu, interHarmI, visPhase, visSet, checkEven.Checked, checkOdd.Checked, checkPercent.Checked, tabs);
        }
        else if (main is SmyzArchiveDataDB)
        {
          SmyzArchiveDataDB smyzArchiveDataDb = main as SmyzArchiveDataDB;
          harmU1 = smyzArchiveDataDb.HarmU;
          harmI1 = smyzArchiveDataDb.HarmI;
          harmonicsTable1.setDataPerc(harmU1, harmI1, harmUhel, interHarmu, interHarmI, visPhase, visSet, checkEven.Checked, checkOdd.Checked, checkPercent.Checked, tabs, smyzArchiveDataDb.GetHarm1PercU(), smyzArchiveDataDb.GetHarm1PercI());
        }
        else
        {
          if (!(main is NovStateDB))
            return;
          NovStateDB novStateDb = main as NovStateDB;
          harmU1 = novStateDb.GetHarmU();
          harmI1 = novStateDb.GetHarmI();
          // For NovStateDB archives even harmonics are always off and odd ones on, whatever the
          // toggle states.
          harmonicsTable1.setDataPerc(harmU1, harmI1, harmUhel, interHarmu, interHarmI, visPhase, visSet, false, true, checkPercent.Checked, tabs, novStateDb.GetHarm1PercU(), novStateDb.GetHarm1PercI());
        }
      }
    }

    /// <summary>
    /// This archive type has one flat set of values; every row goes to the voltage grid and the
    /// three-phase cell holds the total where the archive has one.
    /// </summary>
    private void SetMainTables(SmyzArchiveDataDB d)
    {
      List<object[]> data = new List<object[]>();
      AddData(ref data, "ULN", "V", d.U1c, d.U2c, d.U3c);
      AddData(ref data, "I", "A", d.I1c, d.I2c, d.I3c);
      AddData(ref data, "P", "W", d.P1c, d.P2c, d.P3c, d.P3Fc);
      AddData(ref data, "P+", "W", d.Pp1c, d.Pp2c, d.Pp3c, d.Pp3Fc);
      AddData(ref data, "P-", "W", d.Pm1c, d.Pm2c, d.Pm3c, d.Pm3Fc);
      AddData(ref data, "Q", "var", d.Q1c, d.Q2c, d.Q3c, d.Q3Fc);
      AddData(ref data, "Q+", "var", d.Qp1c, d.Qp2c, d.Qp3c, d.Qp3Fc);
      AddData(ref data, "Q-", "var", d.Qm1c, d.Qm2c, d.Qm3c, d.Qm3Fc);
      AddData(ref data, "S", "VA", d.S1c, d.S2c, d.S3c, d.S3Fc);
      AddData(ref data, "PF", "", d.PF1c, d.PF2c, d.PF3c);
      AddData(ref data, "Cos φ", "", d.Cos1c, d.Cos2c, d.Cos3c);
      AddData(ref data, "THDU", "%", d.ThdU1c, d.ThdU2c, d.ThdU3c);
      AddData(ref data, "THDI", "%", d.ThdI1c, d.ThdI2c, d.ThdI3c);
      AddData(ref data, "f", "Hz", d.Frc, d.Frc, d.Frc, d.Frc);
      AddData(ref data, "Temp", "°C", d.Tc, d.Tc, d.Tc, d.Tc);
      gridCVoltage.DataSource = data;
    }

    /// <summary>
    /// Frequency and temperature are repeated in all five cells so they show in every visible phase
    /// column.
    /// </summary>
    private void SetMainTables(SmlmnAllActDataDB d)
    {
      List<object[]> data = new List<object[]>();
      AddData(ref data, "ULN", "V", d.uLN1C, d.uLN2C, d.uLN3C);
      AddData(ref data, "ULL", "V", d.uLL1C, d.uLL2C, d.uLL3C);
      AddData(ref data, "I", "A", d.i1C, d.i2C, d.i3C, null, d.i4C);
      AddData(ref data, "P", "W", d.p1C, d.p2C, d.p3C, d.p3PC);
      AddData(ref data, "Q", "var", d.var1C, d.var2C, d.var3C, d.var3PC);
      AddData(ref data, "S", "VA", d.S1C, d.S2C, d.S3C, d.S3PC);
      AddData(ref data, "PF", "", d.PF1C, d.PF2C, d.PF3C);
      AddData(ref data, "φ", "°", d.fi1C, d.fi2C, d.fi3C);
      AddData(ref data, "THDULN", "%", d.uTHD1C, d.uTHD2C, d.uTHD3C);
      AddData(ref data, "THDULL", "%", d.uTHDA1C, d.uTHDA2C, d.uTHDA3C);
      AddData(ref data, "THDI", "%", d.iTHD1C, d.iTHD2C, d.iTHD3C);
      AddData(ref data, "f", "Hz", d.frequencyc, d.frequencyc, d.frequencyc, d.frequencyc, d.frequencyc);
      AddData(ref data, "Temp", "°C", d.temperatutec, d.temperatutec, d.temperatutec, d.temperatutec, d.temperatutec);
      gridCVoltage.DataSource = data;
    }

    /// <summary>
    /// Without per-phase records, values go to the L1 column and totals to the three-phase column.
    /// Otherwise a missing phase is replaced by a new NovarPhase built from the session so its
    /// fields can be read for the current, power and cos rows.
    /// </summary>
    private void SetMainTables(NovStateDB d)
    {
      List<object[]> data = new List<object[]>();
      if (d.Phase1 == null && d.Phase2 == null && d.Phase3 == null)
      {
        AddData(ref data, "ULN", "V", d.uC, null, null);
        AddData(ref data, "Ufh", "V", d.u50C, null, null);
        AddData(ref data, "THDU", "%", d.ThdUC, null, null);
        AddData(ref data, "I", "A", d.iC, null, null);
        AddData(ref data, "Ifh", "A", d.i50C, null, null);
        AddData(ref data, "φIfh", "°", d.fiC, null, null);
        AddData(ref data, "Pfh", "W", null, null, null, d.Pfh3PC);
        AddData(ref data, "Qfh", "var", null, null, null, d.Qfh3PC);
        AddData(ref data, "Sfh", "VA", null, null, null, d.Sfh3PC);
        AddData(ref data, "S", "VA", null, null, null, d.S3PC);
        AddData(ref data, "Cos φ", "", null, null, null, d.CosFi);
        AddData(ref data, "THDI", "%", d.ThdIC, null, null);
        AddData(ref data, "CHL", "%", d.chlC);
        AddData(ref data, "f", "Hz", d.frC);
        AddData(ref data, "Temp", "°C", d.TC);
      }
      else
      {
        NovStateDB.NovarPhase[] phases = new NovStateDB.NovarPhase[3]
        {
          d.Phase1,
          d.Phase2,
          d.Phase3
        };
        for (int index = 0; index < 3; ++index)
        {
          if (phases[index] == null)
            phases[index] = new NovStateDB.NovarPhase(d.Session, 0f, 0f, true);
        }
        AddData(ref data, "ULN", "V", d.uC, null, null);
        AddData(ref data, "Ufh", "V", d.u50C, null, null);
        AddData(ref data, "THDU", "%", d.ThdUC, null, null);
        AddData(ref data, "I", "A", phases[0].iC, phases[1].iC, phases[2].iC);
        AddData(ref data, "Ifh", "A", phases[0].i50C, phases[1].i50C, phases[2].i50C);
        AddData(ref data, "ΔφIfh", "°", phases[0].fiC, phases[1].fiC, phases[2].fiC);
        AddData(ref data, "Pfh", "W", phases[0].PfhC, phases[1].PfhC, phases[2].PfhC, d.Pfh3PC);
        AddData(ref data, "Qfh", "var", phases[0].QfhC, phases[1].QfhC, phases[2].QfhC, d.Qfh3PC);
        AddData(ref data, "Sfh", "VA", phases[0].SfhC, phases[1].SfhC, phases[2].SfhC, d.Sfh3PC);
        AddData(ref data, "S", "VA", phases[0].SC, phases[1].SC, phases[2].SC, d.S3PC);
        AddData(ref data, "Cos φ", "", phases[0].CosFi, phases[1].CosFi, phases[2].CosFi, d.CosFi);
        AddData(ref data, "THDI", "%", phases[0].ThdIC, phases[1].ThdIC, phases[2].ThdIC);
        AddData(ref data, "CHL", "%", d.chlC);
        AddData(ref data, "f", "Hz", d.frC);
        AddData(ref data, "Temp", "°C", d.TC);
      }
      gridCVoltage.DataSource = data;
      List<ObjectRow> rows = new List<ObjectRow>();
      object[] data1 = {
        Resources.GlobalTR.Relay,
        d.relayState1,
        d.relayState2,
        d.relayState3,
        d.relayState4,
        d.relayState5,
        d.relayState6,
        d.relayState7,
        d.relayState8,
        d.relayState9,
        d.relayState10,
        d.relayState11,
        d.relayState12,
        d.relayState13,
        d.relayState14
      };
      // The relay row is cut to the relay count of the identified device; with 6 relays it keeps
      // the label and relays 1 to 6.
      int novarRelayCount = d.key.measName.identifyDB.Identifycation.GetNovarRelayCount();
      if (novarRelayCount < 14)
        Array.Resize(ref data1, novarRelayCount + 1);
      rows.Add(new ObjectRow(data1));
      gridCIO.DataSource = rows;
    }

    private void SetMainTables(PA33ArchivedActDataDB d)
    {
      List<object[]> data = new List<object[]>();
      AddData(ref data, "ULN", "V", d.ULN1C, d.ULN2C, d.ULN3C);
      AddData(ref data, "ULL", "V", d.ULL1C, d.ULL2C, d.ULL3C);
      AddData(ref data, "I", "A", d.I1C, d.I2C, d.I3C);
      AddData(ref data, "P", "W", d.P1C, d.P2C, d.P3C, d.P3PC);
      AddData(ref data, "Q", "var", d.Q1C, d.Q2C, d.Q3C, d.Q3PC);
      AddData(ref data, "S", "VA", d.S1C, d.S2C, d.S3C, d.S3PC);
      AddData(ref data, "THDULN", "%", d.THDU1C, d.THDU2C, d.THDU3C);
      AddData(ref data, "THDI", "%", d.THDI1C, d.THDI2C, d.THDI3C);
      AddData(ref data, "f", "Hz", d.FreqC, d.FreqC, d.FreqC, d.FreqC);
      gridCVoltage.DataSource = data;
    }

    /// <summary>
    /// Fills the I/O grid with input rows, counters, output rows and analog values, and the state
    /// grid with flags and hardware error text.
    /// </summary>
    private void SetMainTables(NRCstatusDB d)
    {
      List<ObjectRow> rows = new List<ObjectRow>();
      AddIO(ref rows, d.GetInputs(), "I", 8);
      bool added = ObjectRow.Add(ref rows, Resources.GlobalTR.Counters, d.ICounter1, d.ICounter2, d.ICounter3, d.ICounter4);
      AddIO(ref rows, d.GetOutputs(), "O", 8);
      added |= ObjectRow.Add(ref rows, Resources.GlobalTR.Analog, d.Analog1, d.Analog2);
      gridCIO.DataSource = rows;
      // When a counter or analog row was added, every I/O column is set to 40 pixels and the band
      // to 40 times the visible column count.
      if (added)
      {
        bandIO.Width = bandIO.Columns.VisibleColumnCount * 40;
        foreach (BandedGridColumn column in bandIO.Columns)
          column.Width = 40;
      }
      StateRow[] stateRows = new StateRow[2]
      {
        new StateRow(Resources.GlobalTR.Flags, d.StateC),
        new StateRow(Resources.GlobalTR.HWError, d.HWErrorC)
      };
      gridCState.DataSource = stateRows;
    }

    /// <summary>
    /// Row of the state grid; GridVState binds its columns to the name and val properties.
    /// </summary>
    private class StateRow
    {
      public string _name;
      public string _val;

      public StateRow(string name, string val)
      {
        this.name = name;
        this.val = val;
      }

      public string name
      {
        get => _name;
        set => _name = value;
      }

      public string val
      {
        get => _val;
        set => _val = value;
      }
    }

    /// <summary>
    /// One quantity: prop is the path fragment getValue combines with feeder, aggregate and phase,
    /// name and unit form the row label, and minMax says whether min, avg and max rows exist.
    /// </summary>
    private class Prop
    {
      public string prop;
      public string name;
      public string unit;
      public bool minMax = true;

      public Prop(string prop, string name, string unit)
      {
        this.name = name;
        this.prop = prop;
        this.unit = unit;
      }

      public Prop(string prop, string name, string unit, bool minMax) : this(prop, name, unit)
      {
        this.minMax = minMax;
      }
    }

    /// <summary>
    /// Row of the I/O grid; o1 binds to the label column and o2 to o19 to I/O columns 1 to 18.
    /// </summary>
    private class ObjectRow
    {
      /// <summary>
      /// Adds a row only when some value after the label is present; null, NaN floats and
      /// uint.MaxValue counters count as absent. Returns whether a row was added.
      /// </summary>
      public static bool Add(ref List<ObjectRow> rows, params object[] data)
      {
        if (data == null || data.Length < 2)
          return false;
        int length = data.Length;
        bool hasValue = false;
        for (int index = 1; index < length; ++index)
        {
          object value = data[index];
          if (value is float number && QUADETORConvert.IsNaN(number))
            continue;
          if (value is uint counter && counter == uint.MaxValue)
            continue;
          if (value != null)
          {
            hasValue = true;
            break;
          }
        }
        if (!hasValue)
          return false;
        rows.Add(new ObjectRow(data));
        return true;
      }

      /// <summary>
      /// Fills o1 to o19 from the array in order and stops at the first missing entry; entries past
      /// the nineteenth are ignored.
      /// </summary>
      public ObjectRow(params object[] data)
      {
        if (data == null)
          return;
        if (data.Length >= 1)
          o1 = data[0];
        else
          return;
        if (data.Length >= 2)
          o2 = data[1];
        else
          return;
        if (data.Length >= 3)
          o3 = data[2];
        else
          return;
        if (data.Length >= 4)
          o4 = data[3];
        else
          return;
        if (data.Length >= 5)
          o5 = data[4];
        else
          return;
        if (data.Length >= 6)
          o6 = data[5];
        else
          return;
        if (data.Length >= 7)
          o7 = data[6];
        else
          return;
        if (data.Length >= 8)
          o8 = data[7];
        else
          return;
        if (data.Length >= 9)
          o9 = data[8];
        else
          return;
        if (data.Length >= 10)
          o10 = data[9];
        else
          return;
        if (data.Length >= 11)
          o11 = data[10];
        else
          return;
        if (data.Length >= 12)
          o12 = data[11];
        else
          return;
        if (data.Length >= 13)
          o13 = data[12];
        else
          return;
        if (data.Length >= 14)
          o14 = data[13];
        else
          return;
        if (data.Length >= 15)
          o15 = data[14];
        else
          return;
        if (data.Length >= 16)
          o16 = data[15];
        else
          return;
        if (data.Length >= 17)
          o17 = data[16];
        else
          return;
        if (data.Length >= 18)
          o18 = data[17];
        else
          return;
        if (data.Length < 19)
          return;
        o19 = data[18];
      }

      public object o1 { set; get; }

      public object o2 { set; get; }

      public object o3 { set; get; }

      public object o4 { set; get; }

      public object o5 { set; get; }

      public object o6 { set; get; }

      public object o7 { set; get; }

      public object o8 { set; get; }

      public object o9 { set; get; }

      public object o10 { set; get; }

      public object o11 { set; get; }

      public object o12 { set; get; }

      public object o13 { set; get; }

      public object o14 { set; get; }

      public object o15 { set; get; }

      public object o16 { set; get; }

      public object o17 { set; get; }

      public object o18 { set; get; }

      public object o19 { set; get; }
    }
  }
}
