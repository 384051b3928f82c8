/*
 * Builds, formats, exports and remembers the layout of DevExpress banded grids that show
 * measurement records. Column setup turns property metadata into bands and read-only columns, and
 * a stored hidden-state string decides each new band's and column's visibility; GetHiddenBands
 * writes that string back in the same nested form. Display and export code read the shared static
 * settings Digits and the Energy fields, plus each MyGridColumn's unit, mul, energy and cos flags,
 * so SetDigits and SetEnergyFormat affect every later formatting call. Export runs on a
 * BackgroundWorker while the grid's parent is disabled. Docking, configuration-menu and
 * unit-prefix helpers sit alongside.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Columns;
using System.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using QUADETOR.Types;
using QUADETOR.Lib;
using QUADETOR.Structures;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using System.IO;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using ENVIS.Model;
using log4net;
using DevExpress.Xpo;
using DevExpress.XtraBars.Docking;
using System.Collections;
using System.Drawing.Imaging;
using QUADETOR.Structures.SMP;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using System.Threading;

namespace QUADETOR.GUILib
{
  /// <summary>
  /// Keeps its settings in public static fields, so a change applies to every grid that formats or
  /// exports afterwards.
  /// </summary>
  public static class GridFunctions
  {
    static readonly ILog log = LogManager.GetLogger(typeof(GridFunctions));


    /// <summary>
    /// Number of digits passed to QUADETORConvert.DoubleToString by every display and export
    /// formatter; SetDigits keeps it within 3 to 8, and Hz columns are shown with at least 4.
    /// </summary>
    public static int Digits = 4;
    /// <summary>
    /// Display format for DateTime columns whose unit is "ms"; both column builders use it.
    /// </summary>
    public static string fffTimeFormat = "d.M.yyyy HH:mm:ss.fff";
    public static string ffffTimeFormat = "d.M.yyyy HH:mm:ss.fff";
    /// <summary>
    /// These defaults equal what GetEnergyFormat produces from the default setting "0.1k": values
    /// are divided by EnergyDiv, printed with EnergyFormat, and captions get EnergyPref before the
    /// unit, so 2500 Wh shows as "2.5" under "[kWh]".
    /// </summary>
    public static string EnergyFormat = "0.0";
    public static double EnergyDiv = 1000;
    public static string EnergyPref = "k";

    #region EnergyColumns

    /// <summary>
    /// Loads the energy setting from the registry value JaltaroFormat under Setting, falling back
    /// to "0.1k", and applies it to the static energy fields.
    /// </summary>
    public static void SetEnergyFormat()
    {
      SetEnergyFormat(RegENVIS.Read("Setting", "JaltaroFormat", "0.1k"));
    }

    /// <summary>
    /// Overwrites EnergyFormat, EnergyDiv and EnergyPref in place; null or empty text leaves them
    /// as they are, because GetEnergyFormat starts from their current values.
    /// </summary>
    public static void SetEnergyFormat(string format)
    {
      GetEnergyFormat(format, out EnergyFormat, out EnergyDiv, out EnergyPref);
    }

    /// <summary>
    /// Parses a setting such as "0.01M": the last character picks the divisor and prefix, the
    /// suffix is cut off, and every '1' becomes '0' to form the numeric format. Trace: "0.01M"
    /// gives div 1000000, prefix "M", text "0.01" and format "0.00", so 3456789 Wh prints as "3.46"
    /// under MWh.
    /// </summary>
    public static void GetEnergyFormat(string txt, out string format, out double div, out string prefix)
    {
      format = EnergyFormat;
      div = EnergyDiv;
      prefix = EnergyPref;
      if (string.IsNullOrEmpty(txt) || txt.Length < 1)
        return;
      switch (txt[txt.Length - 1])
      {
        case 'M':
          div = 1000000.0; prefix = "M";
          break;
        case 'G':
          div = 1000000000.0; prefix = "G";
          break;
        case 'k':
          div = 1000.0; prefix = "k";
          break;
      }
      // For each of the k, M and G cases div is at least 1000, so the suffix letter is removed
      // before the digits are turned into a format.
      if (div >= 1000)
        txt = txt.Remove(txt.Length - 1);
      // Each '1' marks a decimal place; turning it into '0' keeps that place shown even when the
      // digit is zero, e.g. "0.001" becomes "0.000".
      format = txt.Replace('1', '0');
    }
    #endregion

    /// <summary>
    /// Clamps the requested precision: 2 becomes 3, 12 becomes 8, and 5 is stored as given.
    /// </summary>
    public static void SetDigits(int digits)
    {
      if (digits < 3)
        digits = 3;
      else if (digits > 8)
        digits = 8;
      Digits = digits;
    }

    /// <summary>
    /// Creates a read-only, non-editable column with the given caption and cell back colour; MoveTo
    /// with the current count pushes it past every existing column, so it ends up last.
    /// </summary>
    public static BandedGridColumn addColumn(GridBandColumnCollection col, string Caption, Color color)
    {
      BandedGridColumn column = new BandedGridColumn();
      column.OptionsColumn.AllowEdit = false;
      column.OptionsColumn.ReadOnly = true;
      column.Visible = true;
      column.Caption = Caption;
      col.Add(column);
      col.MoveTo(col.Count, column);

      column.AppearanceCell.BackColor = color;
      return column;
    }

    /// <summary>
    /// Sizes every column of the grid's main view from at most its first 100 rows, inside
    /// BeginUpdate/EndUpdate so the grid redraws once.
    /// </summary>
    public static void BestFitAllColumns(GridControl grid)
    {      
      grid.BeginUpdate();
      (grid.MainView as GridView).BestFitMaxRowCount = 100;
      (grid.MainView as GridView).BestFitColumns();
      grid.EndUpdate();
    }

    /// <summary>
    /// Sizes one column to its best width measured over RowCount rows. For a banded column the
    /// owner band is widened by the same difference, and the sibling widths recorded beforehand are
    /// written back, so only the target column changes within its band; e.g. a column growing from
    /// 60 to 90 px in a 200 px band makes the band 230 px while its siblings keep their widths.
    /// </summary>
    public static void BestFitColumn(GridColumn Column, int RowCount)
    {
      if (Column == null)
        return;
      if (Column.View is GridView)
        (Column.View as GridView).BestFitMaxRowCount = RowCount;
      if (Column is BandedGridColumn)
      {
        BandedGridColumn gridBandColumn = Column as BandedGridColumn;
        int gridBandColumnSize = Column.GetBestWidth();
        int currentSize = Column.Width;
        GridBandColumnCollection gridBandColumns = gridBandColumn.OwnerBand.Columns;
        int gridBandCount = gridBandColumns.Count;
        // Widths are captured before the band is resized so they can be restored afterwards.
        int[] gridBandSizes = new int[gridBandCount];
        for (int i = 0; i < gridBandCount; i++)
        {
          gridBandSizes[i] = gridBandColumns[i].Width;
        }
        gridBandColumn.OwnerBand.Width += gridBandColumnSize - currentSize;
        for (int i = 0; i < gridBandCount; i++)
        {
          gridBandColumns[i].Width = (gridBandColumns[i] == Column) ? gridBandColumnSize : gridBandSizes[i];
        }
      }
      else Column.BestFit();
    }

    /// <summary>
    /// Views with three or fewer columns are fitted as a whole from 100 rows; wider views only
    /// refit MyGridColumn columns whose unit is "s" or "ts", each from its first 10 rows, leaving
    /// other widths alone. A null grid or a main view that is not a GridView is ignored.
    /// </summary>
    public static void BestFitTimeColumns(GridControl grid)
    {
      if (grid != null && grid.MainView is GridView)
      {
        GridView mainView = grid.MainView as GridView;
        if (mainView.Columns.Count <= 3)
        {
          mainView.BestFitMaxRowCount = 100;
          mainView.BestFitColumns();
          return;
        }
        MyGridColumn mColumn;
        foreach (Object col in mainView.Columns)
        {
          mColumn = col as MyGridColumn;
          if (mColumn != null && (mColumn.unit == "s" || mColumn.unit == "ts"))
            BestFitColumn(mColumn, 10);
        }
      }
    }

    #region Add Columns

    /// <summary>
    /// Shorthand for the overload below with no archive configuration passed to
    /// PropertyFunctions.GetProperties.
    /// </summary>
    public static void AddColumns(BandedGridView view, Type typ, string reg)
    {
      AddColumns(view, typ, null, reg);
    }
    /// <summary>
    /// Collects the type's property chains, orders them by SmpSimonMainDBBase.BandOrder and hands
    /// them to the band builder. isL4 is true for SIMONArchiveMainDB and its subclasses, which
    /// makes CreateColumn change captions ending in "N" to end in "4".
    /// </summary>
    public static void AddColumns(BandedGridView view, Type typ, QuadetorStructure arccfg, string reg)
    {
      bool isL4 = typ == typeof(SIMONArchiveMainDB) || typ.IsSubclassOf(typeof(SIMONArchiveMainDB));
      var lists = PropertyFunctions.GetProperties(typ, arccfg);

      lists = QuantityDescriptAttribute.sortProps(lists, SmpSimonMainDBBase.BandOrder);

      // For SmpSimonMainDBBase subclasses and SmyzArchiveDataDB, every chain whose first property
      // carries the "Harmonics" group is dropped. After RemoveAt the index steps back and count
      // shrinks, so the element that slid into the freed slot is still examined; e.g. removing
      // index 3 of 10 re-checks the new index 3 and stops after index 8.
      if (typ.IsSubclassOf(typeof(SmpSimonMainDBBase)) || typ == typeof(SmyzArchiveDataDB))
      {
        var count = lists.Count;
        for (int i = 0; i < count; i++)
        {
          QuantityDescriptAttribute attr = PropertyFunctions.GetQuantAtr(lists[i][0]);
          if (attr != null && attr.group == "Harmonics")
          {
            lists.RemoveAt(i--);
            count--;          
          }
        }
      }

      AddColumns(view, lists, isL4, reg);
    }


    /// <summary>
    /// Reads the hidden-state list stored under HiddenColsRegKey with reg as the value name; an
    /// empty reg or no stored value yields null, so every band and column starts visible. Building
    /// happens between BeginUpdate and EndUpdate so the view refreshes once.
    /// </summary>
    public static void AddColumns(BandedGridView view, List<List<PropertyInfo>> props, bool isL4, String reg)
    {
      view.BeginUpdate();
      string[] hiddenCols = string.IsNullOrEmpty(reg) ? null : RegENVIS.Read(HiddenColsRegKey, reg, (string[])null);
      AddColumns(view, props, isL4, hiddenCols == null? null : new List<string>(hiddenCols));
      view.OptionsView.EnableAppearanceEvenRow = true;
      view.OptionsDetail.EnableMasterViewMode = false;
      SetGridViewProps(view);
      view.EndUpdate();
    }

    /// <summary>
    /// Sets translucent black row highlights whose alpha (25, 50, 80) darkens hidden-selection,
    /// selected and focused rows by increasing amounts over any cell colour, enables multi-row
    /// selection, and hooks the customization and visibility handlers. Each handler is removed
    /// before it is added, so calling this again for the same view attaches it only once.
    /// </summary>
    public static void SetGridViewProps(GridView view)
    {
      view.Appearance.HideSelectionRow.BackColor = Color.FromArgb(25, 0, 0, 0);
      view.Appearance.SelectedRow.BackColor = Color.FromArgb(50, 0, 0, 0);
      view.Appearance.FocusedRow.BackColor = Color.FromArgb(80, 0, 0, 0);
      view.OptionsSelection.MultiSelect = true;
      view.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;

      view.ShowCustomizationForm -= new EventHandler(view_ShowCustomizationForm);
      view.ShowCustomizationForm += new EventHandler(view_ShowCustomizationForm);
      if (view.GridControl != null)
      {
        Control tab = view.GridControl;
        tab.VisibleChanged -= new EventHandler(gc_VisibleChanged);
        tab.VisibleChanged += new EventHandler(gc_VisibleChanged);
      }
    }

    /// <summary>
    /// Places the column customization form, 200 px wide and as tall as the grid less 4 px, at the
    /// grid's right edge. The candidate left edge is the grid's right edge plus 200 in screen
    /// coordinates; if that lies past the working area, subtracting 402 puts the form 202 px inside
    /// the grid's right edge, otherwise subtracting 200 puts it flush against that edge. Banded
    /// customization forms are then closed, leaving the last entry of Application.OpenForms open.
    /// </summary>
    static void view_ShowCustomizationForm(object sender, EventArgs e)
    {
      try
      {
        GridView view = sender as GridView;
        if (view != null)
        {
          GridControl grid = view.GridControl;
          Point point = grid.PointToScreen(new Point(grid.Width + 200, 2));
          
          if (point.X > Screen.FromControl(grid).WorkingArea.Right)
            point.X -= 402;
          else
            point.X -= 200;
          view.CustomizationFormBounds = new Rectangle(point.X, point.Y, 200, view.GridControl.Height - 4);
        }
        HideBandsCustomization(1);
      }
      catch (Exception ex)
      {
        log.Error(ex);
      }
    }

    /// <summary>
    /// When the grid is shown or hidden, closes every banded customization form that is open.
    /// </summary>
    static void gc_VisibleChanged(object sender, EventArgs e)
    {
      try
      {
        HideBandsCustomization(0);
      }
      catch (Exception ex)
      {
        log.Error(ex);
      }
    }

    /// <summary>
    /// Closes BandedCustomizationForm instances among the open forms, skipping the last c entries
    /// of Application.OpenForms. Closing a form drops it from that collection, so the index and the
    /// bound are both decremented to revisit the slot the next form moved into; e.g. with five
    /// forms and c = 1, only the first four are checked.
    /// </summary>
    static void HideBandsCustomization(int c)
    {      
      List<Form> list = new List<Form>();
      Form frm;
      int count = Application.OpenForms.Count - c;
      for (int i = 0; i < count; i++)
      {
        frm = Application.OpenForms[i];
        if (frm is DevExpress.XtraGrid.Views.BandedGrid.Customization.BandedCustomizationForm)
        {
          frm.Close();
          i--;
          count--;
        }
      }
    }

    /// <summary>
    /// Same flow as the property-chain overload, but for PropDescMulty descriptors placed into the
    /// view's top-level bands with band grouping on.
    /// </summary>
    public static void AddColumns(BandedGridView view, List<PropDescMulty> props, string reg)
    {
      view.BeginUpdate();
      string[] hiddenCols = string.IsNullOrEmpty(reg) ? null : RegENVIS.Read(HiddenColsRegKey, reg, (string[])null);
      AddColumns(view, props, hiddenCols == null ? null : new List<string>(hiddenCols), view.Bands, false);
      view.OptionsView.EnableAppearanceEvenRow = true;
      view.OptionsDetail.EnableMasterViewMode = false;
      SetGridViewProps(view);
      view.EndUpdate();
    }

    /// <summary>
    /// Places each descriptor that has a QuantityDescriptAttribute with a user name into a band
    /// tree built from group and subgroup, creating bands on first use and taking their visibility
    /// from hideList. With noBands every column goes straight into the owner band of parentBand.
    /// Each column's Tag keeps its descriptor.
    /// </summary>
    public static void AddColumns(BandedGridView view, IEnumerable<PropDescMulty> props, List<string> hideList, GridBandCollection parentBand, bool noBands = false)
    {
      GridBand band, band2;
      BandedGridColumn c;
      QuantityDescriptAttribute qA;
      string bandname, subbandname;
      foreach (PropDescMulty p in props)
      {
        qA = p.QuantityAtribute;
        if (qA != null && qA.userName != null)
        {
          if (noBands)
            c = CreateColumn(p, parentBand.OwnerBand.Columns, noBands);
          else
          {
            bandname = qA.group;
            subbandname = qA.subgroup;
            if (bandname == null) 
              bandname = "";
            // Without an explicit subgroup, a group such as "A/B/C" is split at its last slash
            // into band "A/B" and sub-band "C"; a slash at index 0 does not split.
            if (subbandname == null)
            {
              int indx = bandname.LastIndexOf('/');
              if (indx > 0)
              {
                subbandname = bandname.Substring(indx + 1);
                bandname = bandname.Remove(indx);
              }
            }
            band = parentBand[bandname];
            if (band == null)
            {
              band = CreateBand(bandname, bandname, parentBand);
              band.Visible = IsBandVisible(band, ref hideList);
              // Time bands are fixed on the left so they stay in view while the other bands scroll
              // horizontally.
              if (bandname == "time" || bandname == "Time")
                band.Fixed = FixedStyle.Left;
            }
            // A band that already has sub-bands receives plain columns in an unnamed sub-band
            // rather than beside them.
            if (subbandname == null && band.Children.Count > 0)
              subbandname = "";
            if (subbandname == null)
              band2 = band;
            else
            {
              band2 = band.Children[subbandname];
              if (band2 == null)
              {
                // If the band already holds direct columns, an empty-captioned child band is added
                // before the named one.
                if (band.Columns.Count > 0)
                  band.Children.AddBand("");
                band2 = CreateBand(subbandname, subbandname, band.Children);
                band2.Visible = IsBandVisible(band2, ref hideList);
              }
            }
            c = CreateColumn(p, band2.Columns);
          }
          c.Tag = p;
          c.Visible = IsColumnVisible(c, ref hideList);
        }
      }
    }

    /// <summary>
    /// Builds the band tree for property chains: qA.group names a top-level band and qA.subgroup an
    /// optional child band; chains without a user name or group get no column. Field names come
    /// from PropertyFunctions.GetFieldName and visibility from hideList.
    /// </summary>
    static void AddColumns(BandedGridView view, List<List<PropertyInfo>> props, bool isL4, List<string> hideList)
    {
      //Adding columns  
      GridBand band, band2;
      BandedGridColumn column;
      QuantityDescriptAttribute qA;
      foreach (var ap in props)
      {
        qA = QuantityDescriptAttribute.GetQuantityDescriptAttribute(ap);
        if (qA != null && qA.userName != null && qA.group != null)
        {
          band = view.Bands[qA.group];
          if (band == null)
          {
            band = CreateBand(qA.group, qA.group, view.Bands);
            band.Visible = IsBandVisible(band, ref hideList);
            if (qA.group == "time" || qA.group == "Time")
              band.Fixed = FixedStyle.Left;
          }
          if (qA.subgroup != null)
          {
            band2 = band.Children[qA.subgroup];
            if (band2 == null)
            {
              band2 = CreateBand(qA.subgroup, qA.subgroup, band.Children);
              band2.Visible = IsBandVisible(band2, ref hideList);
            }
            column = CreateColumn(qA, PropertyFunctions.GetFieldName(ap), band2.Columns, isL4);
            column.Visible = IsColumnVisible(column, ref hideList);
          }
          else
          {
            column = CreateColumn(qA, PropertyFunctions.GetFieldName(ap), band.Columns, isL4);
            column.Visible = IsColumnVisible(column, ref hideList);
          }
        }
      }

    }

    /// <summary>
    /// Creates a band with the given name and translated caption and attaches it to the collection;
    /// an empty name inserts it at position 0 so the unnamed band sits before its named siblings,
    /// any other name appends it. A null collection returns a detached band.
    /// </summary>
    static GridBand CreateBand(string name, string caption, GridBandCollection gridband)
    {
      GridBand band = new GridBand();
      band.Name = name;
      band.Caption = QuantityDescriptAttribute.TranslateSplit(caption);
      if (gridband != null)
      {
        if (name == "")
          gridband.Insert(0, band);          
        else 
          gridband.Add(band);
      }
      return band;
    }

    /// <summary>
    /// Builds a read-only MyGridColumn for a descriptor. FieldName is the property name joined to
    /// the raw unit with '^', e.g. name "P" and unit "W" give "P^W". The CLR return type picks the
    /// UnboundType, and energy columns (DataType kWh with unit Wh, varh or VAh) get the current
    /// EnergyPref in their caption.
    /// </summary>
    static BandedGridColumn CreateColumn(PropDescMulty p, GridBandColumnCollection gridbandcol, bool noBand = false)
    {
      Type typ = p.GetReturnType();

      bool isTime = typ == typeof(DateTime);
      QuantityDescriptAttribute qA = p.QuantityAtribute;
      string unit = qA.GetUnitStr();
      bool isEnergy = qA.DataType == DataTypeEnum.kWh && (unit == "Wh" || unit == "varh" || unit == "VAh");
      bool isCos = qA.unit == "(COS)";

      MyGridColumn column = new MyGridColumn(unit, isTime, isEnergy, isCos);
      column.FieldName = p.Name + "^" + qA.unit;
      String str = noBand ? p.GetUserName(false, false) : QuantityDescriptAttribute.Translate(qA.userName);
      if (isEnergy)
      {
        unit = EnergyPref + unit;
      }
      // Captions of unit-less columns stay bare; otherwise the unit is bracketed, so "P" with unit
      // "W" reads "P[W]" and an energy column in "Wh" with prefix "k" reads "P[kWh]". Time columns
      // never show their unit.
      column.Caption = isTime || string.IsNullOrEmpty(unit) || unit == " " || unit == "  " || unit == "-" ? str : str + "[" + unit + "]";

      column.Name = qA.userName;
      if (isTime)
      {
        column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
        // Seconds and "ts" time columns use the full date/time pattern "F", millisecond columns
        // use fffTimeFormat, and other units keep the default DateTime display.
        if (unit == "s" || unit == "ts")
          column.DisplayFormat.FormatString = "F";
        else if (unit == "ms")
          column.DisplayFormat.FormatString = fffTimeFormat;
      }

      column.Visible = true;
      column.OptionsColumn.AllowEdit = false;
      column.OptionsColumn.ReadOnly = true;
      column.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;

      if (typ == typeof(float) || typ == typeof(double) || typ == typeof(decimal))
        column.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
      else if (typ == typeof(byte) || typ == typeof(sbyte) || typ == typeof(short) || typ == typeof(ushort) || typ == typeof(int) || typ == typeof(uint) || typ == typeof(long) || typ == typeof(ulong))
        column.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
      else if (typ == typeof(DateTime))
        column.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;
      else if (typ == typeof(bool))
      {
        // Boolean columns get a shared check editor chosen by archive: if the descriptor, or any
        // non-null member of a PropDataArray, comes from Arch 200 or 201, the plain "CHK" check
        // box is used; otherwise the "Radio" editor with the toggle style. The editor is looked up
        // by name in the grid's RepositoryItems and created only when missing, so all such columns
        // of one GridControl share it.
        bool ind;
        PropData pp = p as PropData;
        if (pp != null)
          ind = pp.Parent.Arch == 200 || pp.Parent.Arch == 201;
        else
        {
          PropDataArray ppa = p as PropDataArray;
          if (ppa != null)
          {
            ind = false;
            foreach (PropData propData in ppa.PropD)
            {
              if(propData != null)
              {
                if (propData.Parent.Arch == 200 || propData.Parent.Arch == 201)
                {
                  ind = true;
                  break;
                }
              }
            }
          }
          else
            ind = false;
        }

        string nn = ind ? "CHK" : "Radio";
        RepositoryItem ri = gridbandcol.View.GridControl.RepositoryItems[nn];
        if (ri == null)
        {
          RepositoryItemCheckEdit checkEdit = new RepositoryItemCheckEdit();
          checkEdit.Name = nn;
          checkEdit.AllowGrayed = true;
          if (!ind)
            checkEdit.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgToggle1;
          // AllowGrayed lets a null value show as the third, indeterminate state, and that state's
          // glyph is drawn transparent so such cells look blank.
          checkEdit.CheckBoxOptions.SvgColorGrayed = Color.Transparent;
          gridbandcol.View.GridControl.RepositoryItems.Add(checkEdit);
          ri = checkEdit;
        }
        column.ColumnEdit = ri;
        column.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
      }
      else if (typ == typeof(string))
        column.UnboundType = DevExpress.Data.UnboundColumnType.String;
      else if (typ == typeof(TimeSpan))
        column.UnboundType = DevExpress.Data.UnboundColumnType.Object;
      else
        column.UnboundType = DevExpress.Data.UnboundColumnType.Object;

      gridbandcol.Add(column);
      gridbandcol.MoveTo(gridbandcol.Count, column);
      return column;
    }

    /// <summary>
    /// Builds a read-only MyGridColumn bound to fieldName. For L4 archives a translated caption
    /// ending in "N" ends in "4" instead, e.g. "IN" becomes "I4", unless the unit is "IO". Seconds
    /// columns omit the unit from the caption just like unit-less ones.
    /// </summary>
    static BandedGridColumn CreateColumn(QuantityDescriptAttribute qA, string fieldName,  GridBandColumnCollection gridbandcol, bool isL4)
    {
      string unit = qA.GetUnitStr();
      MyGridColumn column = new MyGridColumn(unit);
      column.FieldName = fieldName;
      String str = QuantityDescriptAttribute.Translate(qA.userName);
      if (isL4 && str.EndsWith("N") && unit != "IO")
        str = str.Substring(0, str.Length - 1) + "4";
      column.Caption = string.IsNullOrEmpty(unit) || unit == " " || unit == "  " || unit == "-" || unit == "s" ? str : str + "[" + unit + "]";
      column.Name = qA.userName;

      // Time columns stored in "ms" or "s" are formatted as dates with fffTimeFormat or "F" and
      // tinted light yellow.
      switch (qA.unit)
      {
        case "ms":
          column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
          column.DisplayFormat.FormatString = fffTimeFormat;
          column.AppearanceCell.BackColor = Color.LightYellow;
          column.AppearanceCell.Options.UseBackColor = true;
          break;

        case "s":
          column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
          column.DisplayFormat.FormatString = "F";
          column.AppearanceCell.BackColor = Color.LightYellow;
          column.AppearanceCell.Options.UseBackColor = true;
          break;

      }

      column.Visible = true;
      column.OptionsColumn.AllowEdit = false;
      column.OptionsColumn.ReadOnly = true;
      column.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;

      gridbandcol.Add(column);
      gridbandcol.MoveTo(gridbandcol.Count, column);
      return column;
    }
    #endregion

    #region Export and Save

    /// <summary>
    /// Asks for a target file with the Excel, CSV and Text filters and exports the view there.
    /// FilterIndex is 1-based, so the cast to EFileType relies on that enum following the filter
    /// order.
    /// </summary>
    public static void UlozGridView(BandedGridView GridView, string fileName, ExportConfig cfg)
    {
      SaveFileDialog saveFile = new SaveFileDialog();
      if (GuiHelper.ShowFileDialog(saveFile, fileName, "Excel (*.xls)|*.xls|Comma-separated values(*.csv)|*.csv|Text (*.txt)|*.txt", "ExportTable", true))
      {
        Export(saveFile.FileName, GridView, cfg, (EFileType)saveFile.FilterIndex);
      }
    }

    /// <summary>
    /// Starts an asynchronous export and returns at once; the grid's parent stays disabled and a
    /// progress bar is shown until the worker finishes.
    /// </summary>
    public static void Export(string fileName, BandedGridView view, ExportConfig config, EFileType Type)
    {
      ExportAsync export = new ExportAsync(fileName, config, view);
      export.Export(Type);
    }
    #endregion


    #region GridViewCustomDrawCell

    /// <summary>
    /// Event-handler form of the overload below; the cell value comes from the event arguments.
    /// </summary>
    public static void GridViewCustomDrawCell(Object sender, RowCellCustomDrawEventArgs e)
    {
      GridViewCustomDrawCell(sender as GridView, e.CellValue, e);
    }

    /// <summary>
    /// Darkens the background only when both colours are light, judged by R+G+B of at least 500:
    /// white text on white gives a background of (127, 127, 127), while dark text or a dark
    /// background keeps the colour, so light text stays readable.
    /// </summary>
    public static Color ChangeBackColor(Color fore, Color back)
    {
      if (fore.R + fore.G + fore.B < 500)
        return back;
      if (back.R + back.G + back.B < 500)
        return back;
      return Color.FromArgb(back.R / 2, back.G / 2, back.B / 2);
    }

    /// <summary>
    /// Turns float and double values into display text: NaN becomes null, infinities a centred "-
    /// -", and other values are scaled by the column's mul (23000 with mul 0.001 is printed as 23)
    /// with Digits digits, at least 4 for Hz columns. uint.MaxValue counts as no value. Null values
    /// or null text get a light grey background, which ChangeBackColor may then darken.
    /// </summary>
    public static void GridViewCustomDrawCell(GridView view, object value, RowCellCustomDrawEventArgs e)
    {
      try
      {
        if (value is float)
        {
          float val = (float)value;
          if (QUADETORConvert.IsNaN(val))
            e.DisplayText = null;
          else if (float.IsInfinity(val))
          {
            e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            e.DisplayText = "- -";
          }
          else
          {
            int digits = Digits;
            MyGridColumn col = e.Column as MyGridColumn;
            double mul = 1;
            if (col != null)
            {
              mul = col.mul;
              if (digits < 4 && col.unit == "Hz")
                digits = 4;
            }
            e.DisplayText = QUADETORConvert.DoubleToString(val * mul, digits);
          }
        }
        else if (value is double)
        {
          double val = (double)value;
          if (QUADETORConvert.IsNaN(val))
            e.DisplayText = null;
          else if (double.IsInfinity(val))
          {
            e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            e.DisplayText = "- -";
          }
          else
          {
            int digits = Digits;
            MyGridColumn col = e.Column as MyGridColumn;
            double mul = 1;
            if (col != null)
            {
              mul = col.mul;
              if (digits < 4 && col.unit == "Hz")
                digits = 4;
            }
            e.DisplayText = QUADETORConvert.DoubleToString(val * mul, digits);
          }
        }
        else if (value is uint && (uint)value == uint.MaxValue)
        {
          e.DisplayText = null;
        }
        else if (value is CosVal)
          e.Appearance.TextOptions.HAlignment = e.DisplayText == "- -" ? DevExpress.Utils.HorzAlignment.Center : DevExpress.Utils.HorzAlignment.Far;

        if (value == null || e.DisplayText == null)
          e.Appearance.BackColor = Color.LightGray;

        e.Appearance.BackColor = ChangeBackColor(e.Appearance.ForeColor, e.Appearance.BackColor);
      }
      catch { }
    }

    /// <summary>
    /// Display-text version of the float and double rules of GridViewCustomDrawCell, without
    /// touching alignment or colours: NaN and uint.MaxValue give empty text, infinities "- -".
    /// </summary>
    public static void CustomDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
    {
      try
      {
        Object val = e.Value;
        if (val is float)
        {
          float val2 = (float)val;
          if (QUADETORConvert.IsNaN(val2))
            e.DisplayText = null;
          else if (float.IsInfinity(val2))
          {
            e.DisplayText = "- -";
          }
          else
          {
            int digits = Digits;
            MyGridColumn col = e.Column as MyGridColumn;
            double mul = 1;
            if (col != null)
            {
              mul = col.mul;
              if (digits < 4 && col.unit == "Hz")
                digits = 4;
            }
            e.DisplayText = QUADETORConvert.DoubleToString(val2 * mul, digits);
          }
        }
        else if (val is double)
        {
          double val2 = (double)val;
          if (QUADETORConvert.IsNaN(val2))
            e.DisplayText = null;
          else if (double.IsInfinity(val2))
          {
            e.DisplayText = "- -";
          }
          else
          {
            int digits = Digits;
            MyGridColumn col = e.Column as MyGridColumn;
            double mul = 1;
            if (col != null)
            {
              mul = col.mul;
              if (digits < 4 && col.unit == "Hz")
                digits = 4;
            }
            e.DisplayText = QUADETORConvert.DoubleToString(val2 * mul, digits);
          }
        }
        else if (val is uint && (uint)val == uint.MaxValue)
        {
          e.DisplayText = null;
        }
      }
      catch { }
    }

    /// <summary>
    /// Formats seconds as hours:minutes:seconds plus the fraction, without wrapping hours at 24.
    /// Trace 3725.5: secint 3725 gives 01 hours, 62 % 60 = 02 minutes and 05 seconds, and the 0.5
    /// remainder formats with "#.###" as ".5", so the result is "01:02:05.5"; a whole number gets
    /// no fraction part.
    /// </summary>
    public static String GetTimeSpanStr(double seconds)
    {
      int secint = (int)seconds;
      return string.Format("{0:00}:{1:00}:{2:00}{3:#.###}", secint / 60 / 60, (secint / 60) % 60, secint % 60, seconds - secint);
    }

    /// <summary>
    /// Display text for universal archive columns: NaN and infinity both show "- -". For
    /// MyGridColumn columns, energy values are divided by EnergyDiv and printed with EnergyFormat,
    /// cos columns go through CosFiToStr, seconds columns become h:m:s text and others are scaled
    /// by mul. TimeSpan values use their short inflected text and booleans become a filled or
    /// hollow dot.
    /// </summary>
    public static void CustomDisplayTextUni(object sender, CustomColumnDisplayTextEventArgs e)
    {
      try
      {
        Object val = e.Value;
        if (val is float)
        {
          float val2 = (float)val;
          if (QUADETORConvert.IsNaNorInfinity(val2))
            e.DisplayText = "- -";
          else
          {
            int digits = Digits;
            MyGridColumn col = e.Column as MyGridColumn;
            double mul = 1;
            if (col != null)
            {
              if (col.energy)
              {
                e.DisplayText = (val2 / EnergyDiv).ToString(EnergyFormat);
                return;
              }
              if (col.cos)
              {
                e.DisplayText = val2.CosFiToStr(digits);
                return;
              }
              mul = col.mul;
              if (col.unit == "s") { e.DisplayText = GetTimeSpanStr(val2); return; }
              if (digits < 4 && col.unit == "Hz")
                digits = 4;
            }
            e.DisplayText = QUADETORConvert.DoubleToString(val2 * mul, digits);
          }
        }
        else if (val is double)
        {
          double val2 = (double)val;
          if (QUADETORConvert.IsNaNorInfinity(val2))
            e.DisplayText = "- -";
          else
          {
            int digits = Digits;
            MyGridColumn col = e.Column as MyGridColumn;
            double mul = 1;
            if (col != null)
            {
              if (col.energy)
              {
                e.DisplayText = (val2 / EnergyDiv).ToString(EnergyFormat);
                return;
              }
              if (col.cos)
              {
                e.DisplayText = QUADETORConvert.CosFiToStr((float)val2, digits);
                return;
              }
              mul = col.mul;
              if (col.unit == "s") { e.DisplayText = GetTimeSpanStr(val2); return; }
              if (digits < 4 && col.unit == "Hz")
                digits = 4;
            }
            e.DisplayText = QUADETORConvert.DoubleToString(val2 * mul, digits);
          }
        }
        else if (val is TimeSpan)
        {
          e.DisplayText = ((TimeSpan)val).GetInflectedStringShort();
        }
        else if (val is bool)
        {
          e.DisplayText = ((bool)val) ? "\u2006" + '●' : "○";
        }
      }
      catch { }
    }

    /// <summary>
    /// Paints the cell background only when the wanted colour differs from the appearance: "- -"
    /// text is centred, empty values turn light grey, and cells of fixed bands such as the
    /// left-pinned time band turn light yellow, after which ChangeBackColor may darken the result.
    /// The filled rectangle reaches one pixel past the cell bounds on each side.
    /// </summary>
    public static void CustomDrawCell(Object sender, RowCellCustomDrawEventArgs e)
    {
      try
      {
        Color color = e.Appearance.BackColor;
        if (e.DisplayText == "- -")
          e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        else if (e.DisplayText == null || e.CellValue == null)
          color = Color.LightGray;
        else
        {
          BandedGridColumn col = e.Column as BandedGridColumn;
          if (col != null && col.OwnerBand.Fixed != FixedStyle.None)
            color = Color.LightYellow;
        }
        color = GridFunctions.ChangeBackColor(e.Appearance.ForeColor, color);
        if (color != e.Appearance.BackColor)
        {
          using (SolidBrush brush = new SolidBrush(color))
          {
            e.Graphics.FillRectangle(brush, e.Bounds.Left - 1, e.Bounds.Top - 1, e.Bounds.Width + 2, e.Bounds.Height + 2);
          }
        }
      }
      catch
      {

      }
    }

    /// <summary>
    /// Applies the given background colour, or light grey when the value is null or its text empty,
    /// and centres float infinities.
    /// </summary>
    public static void CustomDrawCell(GridView view, object value, RowCellCustomDrawEventArgs e, Color color)
    {
      try
      {
        if (value is float && float.IsInfinity((float)value))
        {
          e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        }

        if (value == null || e.DisplayText == "")
          e.Appearance.BackColor = Color.LightGray;
        else
          e.Appearance.BackColor = color;
      }
      catch { }
    }
    #endregion

    #region SetGrids
    /// <summary>
    /// Sets each visible, prefix-scalable MyGridColumn to the unit prefix that GetPrefixUnit picks
    /// for the common maximum, storing the resulting multiplier and rewriting the caption.
    /// BeginUpdate runs on the first change only and EndUpdate only if something changed, so the
    /// pair stays balanced.
    /// </summary>
    public static void SetMyGrids(BandedGridView view, float max)
    {
      try
      {
        MyGridColumn myCol;
        bool changed = false;
        string str;
        foreach (BandedGridColumn col in view.Columns)
        {
          if (col is MyGridColumn)
          {
            myCol = col as MyGridColumn;
            if (myCol.useMul && myCol.Visible)
            {
              double mul = myCol.mul;
              str = QUADETORConvert.GetPrefixUnit(myCol.unit, max, ref mul);
              myCol.mul = mul;
              if (!changed)
                view.BeginUpdate();
              myCol.Caption = QuantityDescriptAttribute.Translate(myCol.Name) + "[" + str + "]";
              changed = true;
            }
          }
        }

        if (changed)
          view.EndUpdate();
      }
      catch (Exception ex)
      {
        log.Error("Unexpected Error in RefreshMyGrids", ex);
      }
    }

    /// <summary>
    /// Rewrites the caption of each energy column with the current EnergyPref, e.g. "[kWh]" becomes
    /// "[MWh]" after the setting switches to "M", so captions match SetEnergyFormat.
    /// </summary>
    public static void SetEnergyColumns(BandedGridView view)
    {
      try
      {
        MyGridColumn myCol;
        bool changed = false;
        String str;
        foreach (BandedGridColumn col in view.Columns)
        {
          if (col is MyGridColumn)
          {
            myCol = col as MyGridColumn;
            if (myCol.energy)
            {
              str = EnergyPref + myCol.unit;
              if (!changed)
                view.BeginUpdate();
              myCol.Caption = QuantityDescriptAttribute.Translate(myCol.Name) + "[" + str + "]";
              changed = true;
            }
          }
        }

        if (changed)
          view.EndUpdate();
      }
      catch (Exception ex)
      {
        log.Error("Unexpected Error in SetEnergyColumns", ex);
      }
    }

    /// <summary>
    /// Chooses per-column unit prefixes from the rows currently on screen: it takes the largest
    /// absolute finite value of each visible, scalable MyGridColumn over those rows and lets
    /// GetPrefixUnit derive a multiplier; caption and mul change only when the multiplier differs
    /// from the stored one.
    /// </summary>
    public static void RecalculateGridByUnits(BandedGridView view)
    {
      try
      {
        // The range runs from the top visible row up to the first hidden row after it.
        int from = view.TopRowIndex;
        int count = view.RowCount;
        for (int i = from; i < count; i++)
        {
          if (view.IsRowVisible(i) == RowVisibleState.Hidden)
          {
            count = i;
            break;
          }
        }
        // When the top row itself is reported hidden, the next 40 rows are used instead, limited
        // to RowCount; e.g. top row 100 in a 120-row view gives rows 100 to 119.
        if (count == from && count != 0)
        {
          count = from + 40;
          if (count > view.RowCount)
            count = view.RowCount;
        }
        Object val;
        float max = 0;
        float val1;
        bool changed = false;
        double mul = 1;
        string str;
        MyGridColumn myCol;
        foreach (Object col in view.Columns)
        {
          myCol = col as BandedGridColumn as MyGridColumn;
          if (myCol != null && myCol.useMul && myCol.Visible)
          {
            max = 0;
            for (int i = from; i < count; i++)
            {
              val = view.GetRowCellValue(i, myCol);
              if (val is float)
              {
                val1 = (float)val;
                // Values count by magnitude; after negation -Infinity is +Infinity and is skipped
                // by the check below, and NaN never passes the comparison.
                if (val1 < 0)
                  val1 = -val1;
                if (val1 > max && !float.IsPositiveInfinity(val1))
                  max = val1;
              }
              else if (val is double)
              {
                val1 = (float)(double)val;
                if (val1 < 0)
                  val1 = -val1;
                if (val1 > max && !float.IsPositiveInfinity(val1))
                  max = val1;
              }
            }
            // Each column's multiplier is derived starting from 1, not from the previous column's
            // result.
            mul = 1;
            str = QUADETORConvert.GetPrefixUnit(myCol.unit, max, ref mul);
            if (myCol.mul != mul)
            {
              if (!changed)
                view.BeginUpdate();
              myCol.Caption = QuantityDescriptAttribute.Translate(myCol.Name) + "[" + str + "]";
              myCol.mul = mul;
              changed = true;
            }
          }
        }
        if (changed)
          view.EndUpdate();
      }
      catch (Exception ex)
      {
        log.Error("Unexpected Error in RecalculateGridByUnits", ex);
      }
    }
    #endregion

    #region Docking

    /// <summary>
    /// Gathers all visible leaf panels as tabs of the first root panel's container, docks that
    /// container at the bottom and requests a height of 5000 px. Nothing changes when there is no
    /// visible leaf panel or no root panel.
    /// </summary>
    public static void DockTab(DockManager dockManager)
    {
      if (dockManager == null)
        return;

      List<DockPanel> dockPanels = getVisiblePanels(dockManager);
      if (dockPanels.Count > 0 && dockManager.RootPanels.Count > 0)
      {
        DockPanel mainForm = dockManager.RootPanels[0];
        dockManager.BeginUpdate();
        for (int i = 0; i < dockPanels.Count; i++)
        {
          if (dockPanels[i] != mainForm)
            dockPanels[i].DockAsTab(mainForm.RootPanel);
        }
        mainForm.RootPanel.Dock = DockingStyle.Bottom;
        mainForm.RootPanel.Height = 5000;
        dockManager.EndUpdate();
      }
    }

    /// <summary>
    /// Returns visible panels whose Count is 0, that is panels holding no child panels, so split or
    /// tab containers are left out.
    /// </summary>
    static List<DockPanel> getVisiblePanels(DockManager dockManager)
    {
      List<DockPanel> result = new List<DockPanel>();
      foreach (DockPanel dp in dockManager.Panels)
      {
        if (dp.Count == 0 && dp.Visibility == DockVisibility.Visible)
          result.Add(dp);
      }
      return result;
    }

    /// <summary>
    /// Arranges visible leaf panels in a near-square grid: rows is the square root of the panel
    /// count rounded up and columns the number of groups needed; every rows-th panel starts a new
    /// group docked at the bottom, and the others dock into the previous panel's container. Trace
    /// for 5 panels: rows 3 and columns 2, so panels 0 to 2 and 3 to 4 form two groups, the last
    /// requested at 5000 px.
    /// </summary>
    public static void DockTile(DockManager dockManager)
    {
      if (dockManager == null)
        return;

      dockManager.BeginUpdate();
      List<DockPanel> dockPanels = getVisiblePanels(dockManager);
      // Adding 0.99999 rounds up without pushing exact squares over: 4 panels give 2.99999,
      // truncated to 2, while 5 give 3.236, truncated to 3.
      int rows = (int)(Math.Sqrt(dockPanels.Count) + 0.99999f);
      if (rows == 0)
      {
        dockManager.EndUpdate();
        return;
      }

      int columns = (dockPanels.Count - 1) / rows + 1;
      // Each group's height is the form's client height divided by the number of groups.
      int width = dockManager.Form.ClientSize.Height / columns;
      DockPanel dp = null;
      for (int i = 0; i < dockPanels.Count; i++)
      {
        dp = dockPanels[i];
        if (i % rows == 0)
        {
          dp.DockTo(DockingStyle.Bottom);
          dp.Height = i / rows == columns - 1 ? 5000 : width;
        }
        else
          dp.DockTo(dockPanels[i - 1].RootPanel);
      }
      dockManager.EndUpdate();
    }

    /// <summary>
    /// A control counts as visible only if it and every ancestor are Visible and no DockPanel on
    /// that chain is hidden.
    /// </summary>
    public static bool IsVisible(Control control)
    {
      while (control != null)
      {
        if (control is DockPanel && (control as DockPanel).Visibility == DockVisibility.Hidden)
          return false;
        if (!control.Visible)
          return false;
        control = control.Parent;
      }
      return true;
    }
    #endregion

    #region Cleaning Empty Columns

    /// <summary>
    /// Keeps only property chains that have a value in at least one of the first RowCount records;
    /// a value counts unless it is null or a float NaN. A null or empty collection returns the
    /// input list unchanged, and the original order is kept.
    /// </summary>
    public static List<List<PropertyInfo>> GetNotEmptyColumns(XPBaseCollection col, List<List<PropertyInfo>> props, int RowCount)
    {
      if (col == null)
        return props;

      int count = col.Count;
      if (count == 0)
        return props;
      if (count > RowCount)
        count = RowCount;

      object val;
      List<List<PropertyInfo>> notemptyProps = new List<List<PropertyInfo>>();
      int k;
      foreach (var current in props)
      {
        for (k = 0; k < count; k++)
        {
          // BaseIndexer(k) gives the k-th record, and GetValue follows the property chain on it.
          val = PropertyFunctions.GetValue(col.BaseIndexer(k), current);
          if (val != null)
          {
            if (!(val is float) || !float.IsNaN((float)val))
            {
              notemptyProps.Add(current);
              break;
            }
          }
        }
      }
      return notemptyProps;
    }
    #endregion

    #region Set Columns and Bands Visible
    /// <summary>
    /// Shows or hides a column and then walks up the band chain, making each band visible exactly
    /// when it still has a visible column or a visible child band; hiding the last column of a
    /// sub-band can therefore hide its parent too.
    /// </summary>
    public static void SetColumnVisible(BandedGridColumn column, bool visible)
    {
      if (column == null)
        return;
      column.Visible = visible;
      GridBand band = column.OwnerBand;
      while (band != null)
      {
        band.Visible = band.Columns.VisibleColumnCount > 0 || band.Children.VisibleBandCount > 0;
        band = band.ParentBand;
      }
    }
    #endregion

    #region Progress Bar
    /// <summary>
    /// Puts a progress bar across the parent, 20 px from each side, vertically centred and in front
    /// of the other controls, with Maximum set to max.
    /// </summary>
    public static ProgressBarControl CreateProgressBar(Control parent, int max)
    {
      ProgressBarControl pb = new DevExpress.XtraEditors.ProgressBarControl();
      pb.Parent = parent;
      pb.Location = new Point(20, (parent.Height - pb.Height) / 2);
      pb.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      pb.Width = parent.Width - 40;
      pb.Position = 0;
      pb.Properties.Maximum = max;
      pb.Properties.ShowTitle = true;
      pb.BringToFront();
      return pb;
    }
    #endregion

    #region Export Headers
    /// <summary>
    /// Runs one grid export on a BackgroundWorker: the constructor shows a progress bar with
    /// Maximum RowCount over the grid and disables the grid's parent, DoWork writes the file,
    /// ProgressChanged moves the bar, and RunWorkerCompleted reports any error and enables the
    /// parent again. The worker reads cell values from the view while the UI is disabled.
    /// </summary>
    class ExportAsync
    {
      public ExportConfig config;
      public BackgroundWorker bw;
      public ProgressBarControl pb;
      public BandedGridView view;
      public String file;
      /// <summary>
      /// When false, StringX returns text unpadded; the CSV route clears it so values are not
      /// padded to 15 characters.
      /// </summary>
      bool ResizeTextCol = true;

      public ExportAsync(String file, ExportConfig cfg, BandedGridView view)
      {
        this.config = cfg;
        this.view = view;
        this.file = file;
        bw = new BackgroundWorker();
        bw.WorkerReportsProgress = true;
        bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
        pb = CreateProgressBar(view.GridControl, view.RowCount);
        // The parent stays disabled while the worker reads the view, and RunWorkerCompleted
        // enables it again.
        if (view.GridControl.Parent != null)
          view.GridControl.Parent.Enabled = false;
      }

      /// <summary>
      /// exXls writes a spreadsheet, exTxt writes space-padded text, and any other type, CSV
      /// included, writes the same text unpadded.
      /// </summary>
      public void Export(QUADETOR.Types.EFileType type)
      {
        switch (type)
        {
          case EFileType.exXls:
            bw.DoWork += new DoWorkEventHandler(bw_DoWorkXls);
            break;
          case EFileType.exTxt:
            bw.DoWork += new DoWorkEventHandler(bw_DoWorkTxt);
            break;
          default:
            bw.DoWork += new DoWorkEventHandler(bw_DoWorkTxt);
            ResizeTextCol = false;
            break;
        }
        bw.RunWorkerAsync();
      }

      /// <summary>
      /// Writes an .xls workbook in four parts: widths and number formats for date columns, one row
      /// per band level with merged caption cells, a row of column captions, and one row per grid
      /// row, reporting progress every 30 rows.
      /// </summary>
      private void bw_DoWorkXls(object sender, DoWorkEventArgs e)
      {

        DevExpress.Export.Xl.IXlExporter exp = DevExpress.Export.Xl.XlExport.CreateExporter(DevExpress.Export.Xl.XlDocumentFormat.Xls);
        using (FileStream fs = new FileStream(file, FileMode.Create))
        {
          using (DevExpress.Export.Xl.IXlDocument doc = exp.CreateDocument(fs))
          {
            using (DevExpress.Export.Xl.IXlSheet sheet = doc.CreateSheet())
            {
              List<List<String>> bands = null;
              DevExpress.XtraGrid.Columns.GridColumn[] cols = GetColumnsAndBand(view, ref bands);
              int bndRows = bands.Count; 

              int colCount = cols.Length;
              int rowCount = view.RowCount;
              // The .xls format holds at most 256 columns, so later columns are left out.
              if (colCount > 256 && file.EndsWith(".xls"))
                colCount = 256;

              int x;
              {
                DevExpress.Export.Xl.XlCellFormatting cellFormattingTime = new DevExpress.Export.Xl.XlCellFormatting();
                // Spreadsheet number formats express fractional seconds with '0' placeholders, so
                // each 'f' is converted; e.g. "HH:mm:ss.fff" becomes "HH:mm:ss.000".
                cellFormattingTime.NumberFormat = (config?.timeFormat ?? "dd.MM.yyyy HH:mm:ss").Replace('f', '0');
                DevExpress.XtraGrid.Columns.GridColumn col;
                DevExpress.Export.Xl.XlCellFormatting cellFormattingNum = cellFormattingTime;
                DevExpress.Export.Xl.XlCellFormatting cellFormattingD = new DevExpress.Export.Xl.XlCellFormatting();
                cellFormattingD.NumberFormat = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.LongDatePattern.Replace('f', '0');
                DevExpress.Export.Xl.XlCellFormatting cellFormattingT = new DevExpress.Export.Xl.XlCellFormatting();
                cellFormattingT.NumberFormat = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.LongTimePattern.Replace('f', '0');

                for (x = 0; x < colCount; x++)
                {
                  col = cols[x];
                  using (DevExpress.Export.Xl.IXlColumn xlCol = sheet.CreateColumn())
                  {
                    // Only date columns get a width and format: "F" uses the export time format,
                    // "D" and "T" the current culture's long date and long time patterns, any
                    // other pattern its own converted text, and a null pattern falls back to the
                    // export time format when the column's Tag describes a DateTime property.
                    if (col.DisplayFormat.FormatType == DevExpress.Utils.FormatType.DateTime)
                    {
                      switch (col.DisplayFormat.FormatString)
                      {
                        case "F":
                          xlCol.WidthInPixels = 150;
                          xlCol.Formatting = cellFormattingNum;
                          break;
                        case "D":
                          xlCol.WidthInPixels = 75;
                          xlCol.Formatting = cellFormattingD;
                          break;
                        case "T":
                          xlCol.WidthInPixels = 85;
                          xlCol.Formatting = cellFormattingT;
                          break;
                        default:
                          if (col.DisplayFormat.FormatString != null)
                          {
                            xlCol.WidthInPixels = 165;
                            xlCol.Formatting = new DevExpress.Export.Xl.XlCellFormatting() { NumberFormat = col.DisplayFormat.FormatString.Replace('f', '0') };
                          }
                          else
                          {
                            PropertyDescEx pd = col.Tag as PropertyDescEx;
                            if (pd != null && pd.GetReturnType() == typeof(DateTime))
                            {
                              xlCol.WidthInPixels = 150;
                              xlCol.Formatting = cellFormattingNum;
                            }
                          }
                          break;
                      }
                    }
                  }
                }
              }

              int y = 0;
              DevExpress.Export.Xl.IXlRow row;
              DevExpress.Export.Xl.IXlCell cell;
              String str;
              int xFrom;
              int yy, xx;
              // Merges the caption that started at column xFrom with the empty cells to its right
              // up to column x - 1, and downward over every following band row where those columns
              // are all empty. Covered cells in column xFrom of the lower rows are marked with a
              // marker value, so when those rows are written the cell stays blank and no merge
              // starts there. Does nothing when no caption is pending, i.e. xFrom is -1.
              void MergeCells()
              {
                if (xFrom != -1)
                {
                  bool found = false;
                  yy = y + 1;
                  while (yy < bndRows && !found)
                  {
                    for (xx = xFrom; xx < x; xx++)
                    {                      
                      if (bands[yy][xx] != null)
                      {
                        found = true;
                        break;
                      }
                    }
                    if (!found)
                      yy++;
                  }
                  // Trace with rows ["A", null, "B"] and [null, null, "B1"]: on reaching "B" at x
                  // = 2 with xFrom 0, row 1 is empty in columns 0 and 1, so A1:B2 is merged and
                  // the cell under "A" is marked; "B" later merges nothing because "B1" lies below
                  // it.
                  xx = x - 1;
                  yy--;
                  if (xFrom != xx || yy != y)
                  {
                    sheet.MergedCells.Add(DevExpress.Export.Xl.XlCellRange.FromLTRB(xFrom, y, xx, yy));
                    if (yy != y)
                    {
                      // Here xx is reused as a row index.
                      for (xx = y + 1; xx <= yy; xx++)
                        bands[xx][xFrom] = "\0☠🍖☠";
                    }
                  }
                }
              }

              // Each band row is written cell by cell; a caption first closes the previous
              // caption's merge and then becomes the pending one, and the pending caption is
              // closed at the row end.
              while (y < bndRows)
              {
                xFrom = -1;
                using (row = sheet.CreateRow())
                {
                  for (x = 0; x < colCount; x++)
                  {
                    using (cell = row.CreateCell())
                    {
                      str = bands[y][x];
                      if(str != null)
                      {
                        if(str == "\0☠🍖☠")
                        {
                          MergeCells();
                          xFrom = -1;
                          continue;
                        }                    
                        cell.Value = str;
                        MergeCells();
                        xFrom = x;
                      }
                    }
                  }
                }
                MergeCells();
                y++;
              }

              // Column captions form the row directly below the band rows.
              using (row = sheet.CreateRow())
              {
                for (x = 0; x < colCount; x++)
                {
                  using (cell = row.CreateCell())
                  {
                    cell.Value = cols[x].Caption;
                  }
                }

              }

              for (y = 0; y < rowCount; y++)
              {
                using (row = sheet.CreateRow())
                {
                  for (x = 0; x < colCount; x++)
                  {
                    using (cell = row.CreateCell())
                    { 
                        cell.Value = GetValueXL(y, cols[x]);
                    }
                  }
                }
                // ReportProgress receives the row index, not a percentage; it matches the progress
                // bar, whose Maximum is RowCount.
                if (y % 30 == 0)
                  bw.ReportProgress(y);
              }
            }
          }
        }
      }

      /// <summary>
      /// Writes the export as delimited UTF-8 text: band rows, the caption row, then one line per
      /// grid row with values converted by GetString. Each band row line ends with the delimiter;
      /// the caption and data lines do not.
      /// </summary>
      private void bw_DoWorkTxt(object sender, DoWorkEventArgs e)
      {
        StreamWriter sw = null;
        try
        {
          //Open the file for write,file does not exist, create one
          sw = new StreamWriter(file, false, Encoding.UTF8);

          List<List<String>> bands = new List<List<String>>();
          GridColumn[] colls = GetColumnsAndBand(view, ref bands);
          String delimiter = config.separator;
          int count, col;
          foreach (List<String> strs in bands)
          {
            count = strs.Count - 1;
            col = 0;
            while (col < count)
              sw.Write(StringX(strs[col++], 15, ' ') + delimiter);
            if (col > 0)
              sw.WriteLine(StringX(strs[col], 15, ' ') + delimiter);
          }

          count = colls.Length - 1;
          //Write the headers
          col = 0;
          while (col < count)
            sw.Write(StringX(colls[col++].Caption, 15, ' ') + delimiter);
          if (col > 0)
            sw.WriteLine(StringX(colls[col].Caption, 15, ' '));

          //Write all the records
          int count2 = colls.Length - 1;
          int rowcount = view.RowCount;
          int i = 0;
          while (i < rowcount)
          {
            col = 0;
            while (col < count2) sw.Write(GetString(i, colls[col++]) + delimiter);
            sw.WriteLine(GetString(i, colls[col]));
            if (i % 30 == 0)
              bw.ReportProgress(i);
            i++;
          }
        }
        finally
        {
          if (sw != null)
          {
            sw.Close();
            sw.Dispose();
          }
        }
      }

      /// <summary>
      /// Raised on the thread that started the worker, so the progress bar is updated there.
      /// </summary>
      private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
      {
        pb.Position = e.ProgressPercentage;
      }

      /// <summary>
      /// Reports a failed export in a message box and the log, then removes the progress bar and
      /// enables the grid's parent again whether or not the export succeeded.
      /// </summary>
      private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
        if (e.Error != null)
        {
          AdvancedMessageBox.Show(global::Resources.GlobalTR.AnErrorOccurredDuringExport, global::Resources.GlobalTR.Error,
            MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
          log.Error("Error while GridView Export", e.Error);
        }
        if (pb != null)
          pb.Dispose();
        if (view != null && view.GridControl != null && view.GridControl.Parent != null)
          view.GridControl.Parent.Enabled = true;
      }

      #region GetText

      /// <summary>
      /// Converts a cell to a spreadsheet value: NaN and null become empty cells, infinities the
      /// text "- -", energy values are divided by EnergyDiv, cos values become CosFiToStr text,
      /// other MyGridColumn values are multiplied by mul, dates stay dates and everything else
      /// becomes its ToString text. Unlike the display text, numbers stay numeric.
      /// </summary>
      DevExpress.Export.Xl.XlVariantValue GetValueXL(int y, GridColumn col)
      {
        object val = view.GetRowCellValue(y, col);
        if (val is float)
        {
          float val2 = (float)val;
          if (QUADETORConvert.IsNaN(val2))
            return DevExpress.Export.Xl.XlVariantValue.Empty;
          if (float.IsInfinity(val2))
          {
            return new DevExpress.Export.Xl.XlVariantValue("- -");
          }

          float retVal = val2;
          MyGridColumn col2 = col as MyGridColumn;
          if (col2 != null)
          {
            if (col2.energy)
              return new DevExpress.Export.Xl.XlVariantValue(retVal / EnergyDiv);
            if (!col2.cos)
              return new DevExpress.Export.Xl.XlVariantValue(retVal * col2.mul);
            return new DevExpress.Export.Xl.XlVariantValue(QUADETORConvert.CosFiToStr(retVal, Digits));
          }
          else
            return new DevExpress.Export.Xl.XlVariantValue(retVal);
        }
        else if (val is double)
        {
          double val2 = (double)val;
          if (QUADETORConvert.IsNaN(val2))
            return DevExpress.Export.Xl.XlVariantValue.Empty;
          if (double.IsInfinity(val2))
          {
            return new DevExpress.Export.Xl.XlVariantValue("- -");
          }

          double retVal = val2;
          MyGridColumn col2 = col as MyGridColumn;
          if (col2 != null)
          {
            if (col2.energy)
              return new DevExpress.Export.Xl.XlVariantValue(retVal / EnergyDiv);
            if (!col2.cos)
              return new DevExpress.Export.Xl.XlVariantValue(retVal * col2.mul);
            return new DevExpress.Export.Xl.XlVariantValue(QUADETORConvert.CosFiToStr((float)retVal, Digits));
          }
          else
            return new DevExpress.Export.Xl.XlVariantValue(retVal);
        }
        else if (val is DateTime)
        {
          DateTime val2 = (DateTime)val;
          return new DevExpress.Export.Xl.XlVariantValue(val2);
        }
        else if (val == null)
          return DevExpress.Export.Xl.XlVariantValue.Empty;
        else
          return new DevExpress.Export.Xl.XlVariantValue(val.ToString());
      }

      DevExpress.Export.Xl.XlVariantValue GetValueXL2(int y, GridColumn col)
      {
        object val = view.GetRowCellValue(y, col);
        if (val is float)
        {
          float val2 = (float)val;
          if (QUADETORConvert.IsNaN(val2))
            return DevExpress.Export.Xl.XlVariantValue.Empty;
          if (double.IsInfinity(val2))
          {
            return new DevExpress.Export.Xl.XlVariantValue("- -");
          }

          float retVal = val2;
          MyGridColumn col2 = col as MyGridColumn;
          if (col2 != null)
          {
            if (col2.energy)
              return new DevExpress.Export.Xl.XlVariantValue(retVal / EnergyDiv);
            if (!col2.cos)
              return new DevExpress.Export.Xl.XlVariantValue(retVal * col2.mul);
            return new DevExpress.Export.Xl.XlVariantValue(QUADETORConvert.CosFiToStr(retVal, Digits));

          }
          else
            return new DevExpress.Export.Xl.XlVariantValue(retVal);
        }
        else if (val is double)
        {
          double val2 = (double)val;
          if (QUADETORConvert.IsNaN(val2))
            return DevExpress.Export.Xl.XlVariantValue.Empty;
          if (double.IsInfinity(val2))
          {
            return new DevExpress.Export.Xl.XlVariantValue("- -");
          }

          double retVal = val2;
          MyGridColumn col2 = col as MyGridColumn;
          if (col2 != null)
          {
            if (col2.energy)
              return new DevExpress.Export.Xl.XlVariantValue(retVal / EnergyDiv);
            if (!col2.cos)
              return new DevExpress.Export.Xl.XlVariantValue(retVal * col2.mul);
            return new DevExpress.Export.Xl.XlVariantValue(QUADETORConvert.CosFiToStr((float)retVal, Digits));
          }
          else
            return new DevExpress.Export.Xl.XlVariantValue(retVal);
        }
        else if (val is DateTime)
        {
          DateTime val2 = (DateTime)val;
          return new DevExpress.Export.Xl.XlVariantValue(val2);
        }
        else if (val == null)
          return DevExpress.Export.Xl.XlVariantValue.Empty;
        else
          return new DevExpress.Export.Xl.XlVariantValue(val.ToString());
      }

      /// <summary>
      /// Text form of a cell: floats and doubles follow the same energy, cos and mul rules as the
      /// spreadsheet export, with energy text formatted in config.culture; dates whose column
      /// format is set and not "F" are formatted with it, and everything is then passed through
      /// GetString(object).
      /// </summary>
      private String GetString(int y, GridColumn col)
      {
        object val = view.GetRowCellValue(y, col);
        if (val is float)
        {
          float val2 = (float)val;
          if (QUADETORConvert.IsNaN(val2))
            val = null;
          else if (float.IsInfinity(val2))
          {
            val = "- -";
          }
          else if (col is MyGridColumn)
          {
            MyGridColumn col2 = col as MyGridColumn;
            if (col2.energy)
              val = (val2 / EnergyDiv).ToString(EnergyFormat, config.culture);
            else
              val = col2.cos ? QUADETORConvert.CosFiToStr(val2, Digits) : (object)(val2 * col2.mul);
          }
        }
        else if (val is double)
        {
          double val2 = (double)val;
          if (QUADETORConvert.IsNaN(val2))
            val = null;
          else if (double.IsInfinity(val2))
          {
            val = "- -";
          }
          else if (col is MyGridColumn)
          {
            MyGridColumn col2 = col as MyGridColumn;
            if (col2.energy)
              val = (val2 / EnergyDiv).ToString(EnergyFormat, config.culture);
            else
              val = col2.cos ? QUADETORConvert.CosFiToStr((float)val2, Digits) : (object)(val2 * col2.mul);
          }
        }
        else if (val is DateTime)
        {
          DateTime val2 = (DateTime)val;
          if (col.DisplayFormat.FormatString != null && col.DisplayFormat.FormatString != "F")
            val = val2.ToString(col.DisplayFormat.FormatString);
        }

        return GetString(val);
      }

      /// <summary>
      /// Formats numbers with the configured number format and culture and dates with the
      /// configured time format, then pads the text to 15 characters.
      /// </summary>
      private String GetString(Object data)
      {
        string str;
        if (data == null)
          str = null;
        else if (data is float)
          str = ((float)data).ToString(config.numberFormat, config.culture);
        else if (data is double)
          str = ((double)data).ToString(config.numberFormat, config.culture);
        else if (data is DateTime)
          str = ((DateTime)data).ToString(config.timeFormat);
        else
          str = data.ToString();

        return StringX(str, 15, ' ');
      }

      /// <summary>
      /// Pads on the right with ch up to length and keeps longer text whole, so "12.5" becomes
      /// "12.5" followed by eleven spaces. Null becomes an empty padded field, unless padding is
      /// off, when null is returned.
      /// </summary>
      String StringX(String str, int length, char ch)
      {
        if (!ResizeTextCol)
          return str;
        if (str == null)
          str = "";

        while (str.Length < length)
        {
          str += ch;
        }
        return str;
      }
      #endregion
    }

    /// <summary>
    /// Returns the visible leaf columns in display order and fills bands with one row per band
    /// level, each band's caption sitting at the index of its first column and other cells null.
    /// Trace: band A with sub-bands A1 (columns c0, c1) and A2 (c2) gives columns [c0, c1, c2] and
    /// rows ["A", null, null] and ["A1", null, "A2"]. Every row is padded with nulls to the column
    /// count.
    /// </summary>
    public static GridColumn[] GetColumnsAndBand(BandedGridView view, ref List<List<String>> bands)
    {
      bands = new List<List<string>>();
      int bc =view.Bands.VisibleBandCount;

      List<GridColumn> Columns = new List<GridColumn>();
      for (int i = 0; i < bc; i++)
      {
        GetBands(view.Bands.GetVisibleBand(i), 0, ref bands, ref Columns);
      }

      bc = Columns.Count;
      foreach (List<String> b in bands)
      {
        int numm = b.Count;
        if(numm < bc)
        {
          numm = bc - numm;
          for (int i = 0; i < numm; i++)
            b.Add(null);
        }
      }

      return Columns.ToArray();
    }

    /// <summary>
    /// Records a band's caption at row RowStart and column index Columns.Count, growing the rows as
    /// needed, then recurses into visible children one row lower and finally appends its own
    /// visible columns, so a band's direct columns come after those of its sub-bands.
    /// </summary>
    private static void GetBands(GridBand band, int RowStart, ref List<List<String>> data, ref List<GridColumn> Columns)
    {
      if (!band.Visible)
        return;
      while(data.Count <= RowStart)
        data.Add(new List<string>());
      while(data[RowStart].Count <= Columns.Count)
        data[RowStart].Add(null);
      data[RowStart][Columns.Count] = band.Caption;

      GridBand gb;
      int cc = band.Children.VisibleBandCount;
      for (int i = 0; i < cc; i++)
      {
        gb = band.Children.GetVisibleBand(i);
        GetBands(gb, RowStart + 1, ref data, ref Columns);
      }

      foreach (GridColumn col in band.Columns)
      {
        if (col.Visible)
          Columns.Add(col);
      }
    }

    #endregion

    #region Grid Configuration

    /// <summary>
    /// Rebuilds the configuration submenu for the selected record. Universal archive objects hide
    /// the item; a null object, or one whose key.measName or conf member does not yield the
    /// expected type, leaves it disabled. Otherwise entries are added by configuration type, and
    /// for SmpConfigsDB also by device type, each carrying its measurement record and configuration
    /// in Tag.
    /// </summary>
    public static void SetConfigMenu(ToolStripMenuItem item, QuadetorStructure objekt)
    {
      if (item == null)
        return;
      item.DropDownItems.Clear();
      if (objekt is UniversalArchiveBase || objekt is UniArchiveBase)
      {
        item.Visible = false;
        return;
      }

      item.Visible = true;
      if (objekt == null)
      {
        item.Enabled = false;
        return;
      }
      
      XPLiteObject config;

      SmpMeasNameDB rec = objekt.GetMemberValue("key.measName") as SmpMeasNameDB;
      if (rec == null)
      { item.Enabled = false; return; }

      config = objekt.GetMemberValue("conf") as XPLiteObject;
      if (config == null)
      { item.Enabled = false; return; }

      SmpIdentifyDB dbi = rec.identifyDB;
      if (config is SmpConfigsDB)
      {
        CIdentification ci = dbi.Identifycation;

        SmpConfigsDB cfg = config as SmpConfigsDB;
        AddCfgItem(item, global::Resources.GlobalTR.Install, toolStrip_Click, rec, cfg.installConfig, null);
        AddCfgItem(item, global::Resources.GlobalTR.General, toolStrip_Click, rec, cfg.config, null);
        AddCfgItem(item, global::Resources.GlobalTR.Archive, toolStrip_Click, rec, cfg.arcConfig, cfg.installConfig);
        AddCfgItem(item, global::Resources.GlobalTR.ElectricityMeter, toolStrip_Click, rec, cfg.jaltaroTarif, cfg.config);        
        // Whether input/output, PQ and PFC entries appear depends on isDeviceType for the listed
        // device types.
        if (!ci.isDeviceType(EDeviceType.S, EDeviceType.M))
          AddCfgItem(item, global::Resources.GlobalTR.InputOutput, toolStrip_Click, rec, cfg.outputConfig, cfg.installConfig);
        if (ci.isDeviceType(EDeviceType.FB, EDeviceType.SL2, EDeviceType.DL3, EDeviceType.S))
          AddCfgItem(item, global::Resources.GlobalTR.PQSettings, toolStrip_Click, rec, cfg.pqSetting, null);
        if (ci.isDeviceType(EDeviceType.M))
          AddCfgItem(item, global::Resources.GlobalTR.PFC, toolStrip_Click, rec, cfg.novPCType, cfg.installConfig);
      }
      else if (config is SMYConfigs)
      {
        SMYConfigs cfg = config as SMYConfigs;
        AddCfgItem(item, global::Resources.GlobalTR.Install, toolStrip_Click, rec, cfg.config, null);
        AddCfgItem(item, global::Resources.GlobalTR.Archive, toolStrip_Click, rec, cfg.status, null);
      }
      else
        AddCfgItem(item, global::Resources.GlobalTR.General, toolStrip_Click, rec, config as QuadetorStructure, null);

      item.Enabled = true;
    }

    /// <summary>
    /// Adds a submenu entry whose Tag holds the measurement record, the configuration to edit and
    /// an extra structure, in that order, which toolStrip_Click relies on. Entries without a
    /// configuration are added disabled.
    /// </summary>
    public static void AddCfgItem(ToolStripMenuItem item, String Name, EventHandler click, SmpMeasNameDB rec, QuadetorStructure config, QuadetorStructure Obj)
    {
      ToolStripItem si = item.DropDownItems.Add(Name, null, click);
      si.Tag = new object[] { rec, config, Obj };
      si.Enabled = config != null;
    }

    /// <summary>
    /// Unpacks the Tag written by AddCfgItem and opens the configuration dialog owned by the menu's
    /// form; items without an array of at least three elements are ignored.
    /// </summary>
    static void toolStrip_Click(object sender, EventArgs e)
    {
      if (sender is ToolStripItem)
      {
        ToolStripItem si = sender as ToolStripItem;
        object[] objs = si.Tag as object[];
        if (objs != null && objs.Length >= 3)
          ConfigShow(si.Owner.FindForm(), objs[0] as SmpMeasNameDB, objs[1] as QuadetorStructure, objs[2] as QuadetorStructure);
      }
    }

    /// <summary>
    /// Shows the settings form modally for the configuration, passing the extra structure, a
    /// notebook carrying the measurement name and object, and a modem init string structure.
    /// Returns without showing anything when the configuration or record is null; errors are
    /// logged.
    /// </summary>
    internal static void ConfigShow(IWin32Window window, SmpMeasNameDB rec, QuadetorStructure config, QuadetorStructure Obj)
    {
      try
      {
        if (config == null || rec == null)
          return;

        SmpNotebook nb = new SmpNotebook();
        nb.measName = rec.measName;
        if (rec.identifyDB != null && rec.identifyDB.objekt != null)
          nb.objekt = rec.identifyDB.objekt.objekt;

        SettingFormManaged frm = SettingFormManaged.Create(config, rec.identifyDB, true, new QuadetorStructure[] { Obj, nb, new SmpModemInitString() });
        frm.StartPosition = FormStartPosition.CenterParent;
        if (frm != null)
          frm.ShowDialog(window);
      }
      catch (Exception ex)
      {
        log.Error("Error in GridFunctions.ConfigShow(byte typ)", ex);
      }
    }
    #endregion

    #region Hiding bands and columns on load and save

    /// <summary>
    /// Registry key under which each grid stores its hidden-state list, one value per reg name. An
    /// entry is a band name alone for a hidden band, "name{...}" for a visible band or "nameh{...}"
    /// for a hidden one, the braces listing hidden column names and nested band entries separated
    /// by '|'; e.g. "A{c1|B}" means band A shown with column c1 and sub-band B hidden.
    /// </summary>
    public static string HiddenColsRegKey = @"Setting\DataNavigators\Columns";

    /// <summary>
    /// Merges the view's hidden state with the stored list and writes it back, keeping entries for
    /// bands the view does not have now. A view without columns leaves the stored value untouched;
    /// failures are logged and return false.
    /// </summary>
    public static bool SaveHiddenBandsToRegistry(BandedGridView view, String reg)
    {
      try
      {
        if (view.Columns.Count == 0)
          return true;
        string[] oldStrArr = RegENVIS.Read(HiddenColsRegKey, reg, (string[])null);
        List<String> strs = GetHiddenBands(view, oldStrArr == null ? null : new List<string>(oldStrArr));
        RegENVIS.writeStringArray(HiddenColsRegKey, reg, strs.ToArray());
        return true;
      }
      catch (Exception ex)
      {
        log.Error("Can't save hidden bands to registry", ex);
        return false;
      }
    }

    /// <summary>
    /// Works on a copy of oldList, so the caller's list is not changed. Each top-level band
    /// contributes its entry if it has hidden content, and stored entries that no current band
    /// claimed are appended unchanged.
    /// </summary>
    public static List<String> GetHiddenBands(BandedGridView view, List<String> oldList)
    {
      var list = new List<string>();
      if (oldList != null)
      {
        foreach (var str in oldList)
          list.Add(str);
      }

      List<String> strs = new List<string>();
      String bandString = null;
      foreach (GridBand b in view.Bands)
      {
        bandString = GetHiddenBand(b, list);
        if (bandString != null)
          strs.Add(bandString);
      }

      if (list.Count > 0)
      {
        foreach (String s in list)
          strs.Add(s);
      }
      return strs;
    }

    /// <summary>
    /// Builds one band's entry and consumes its stored entry from oldList. The stored entry's
    /// content becomes savedChildren; child bands and columns remove what they recognise, and
    /// leftovers are carried over so hidden items absent from the view survive a save. A band with
    /// no hidden content yields its bare name if hidden, or null if visible.
    /// </summary>
    static String GetHiddenBand(GridBand band, List<String> oldList)
    {
      String childResult = null, result = null;
      int count = oldList.Count, index;
      String name = band.Name, entry;
      List<String> savedChildren = new List<string>();
      for (index = 0; index < count; index++)
      {
        entry = oldList[index];
        // Matching is by prefix: an entry equal to the name, or continuing with '{' or "h{",
        // belongs to this band; the first such entry is removed and its brace content split.
        if (entry.StartsWith(name))
        {
          if (entry.Length == name.Length)
          {
            oldList.RemoveAt(index);
            break;
          }
          if (entry.Length > name.Length + 1)
          {
            if (entry[name.Length] == '{')
            {
              // For name "A" and entry "A{c1|B}", the substring from index 2 with length 4 is
              // "c1|B".
              savedChildren = SplitStr(entry.Substring(name.Length + 1, entry.Length - name.Length - 2));
              oldList.RemoveAt(index);
              break;
            }
            if (entry[name.Length] == 'h' && entry[name.Length + 1] == '{')
            {
              savedChildren = SplitStr(entry.Substring(name.Length + 2, entry.Length - name.Length - 3));
              oldList.RemoveAt(index);
              break;
            }
          }
        }
      }

      // savedChildren is shared by all children. Each recursive call removes the entries it recognises,
      // and what remains is kept below.
      foreach (GridBand child in band.Children)
      {
        if (result == null)
          result = GetHiddenBand(child, savedChildren);
        else
        {
          childResult = GetHiddenBand(child, savedChildren);
          if (childResult != null)
            result = result + "|" + childResult;
        }
      }

      foreach (GridColumn gridColumn in band.Columns)
      {
        // A column named in the stored list is removed from it whether or not it is still hidden,
        // so a column shown again drops out of the saved state.
        count = savedChildren.Count;
        name = gridColumn.Name;
        index = 0;
        while (index < count)
        {
          if (name == savedChildren[index])
          {
            savedChildren.RemoveAt(index);
            break;
          }
          index++;
        }

        if (!gridColumn.Visible)
          result = result == null ? name : result + "|" + name;
      }

      if (savedChildren.Count > 0)
      {
        foreach (var leftover in savedChildren)
          result = result == null ? leftover : result + "|" + leftover;
      }

      // Trace: visible band A with hidden column c1 and a hidden, empty sub-band B yields
      // "A{B|c1}"; child entries come before column names.
      if (result == null)
      {
        if (!band.Visible)
          result = band.Name;
      }
      else
        result = band.Name + (band.Visible ? "{" : "h{") + result + "}";
      return result;
    }

    /// <summary>
    /// Returns false when the stored list marks the column hidden within its band path; a null list
    /// means no saved state, so the column is visible.
    /// </summary>
    static bool IsColumnVisible(BandedGridColumn column, ref List<string> list)
    {
      if (list == null)
        return true;
      if (column == null)
        return true;
      return Find(new List<string>() { column.Name }, column.OwnerBand, ref list);
    }

    /// <summary>
    /// Same lookup for a band, starting with the band's own name instead of a column name.
    /// </summary>
    static bool IsBandVisible(GridBand band, ref List<string> list)
    {
      if (list == null)
        return true;
      if (band == null)
        return true;
      return Find(new List<string>(), band, ref list);
    }

    /// <summary>
    /// Follows the stored list from the root band down to the target: bands gets the target's name
    /// first and then each band up to the root, and the loop reads it from the end. At an ancestor
    /// level an entry with braces narrows the list to its content, while an ancestor's bare name
    /// returns true because that band's own flag hides it. At the target, a bare name or "h{" entry
    /// means hidden and "{" means visible; no match counts as visible.
    /// </summary>
    static bool Find(List<String> bands, GridBand parent, ref List<string> list)
    {
      try
      {
        var lst = list;
        while (parent != null)
        {
          bands.Add(parent.Name);
          parent = parent.ParentBand;
        }

        int j = bands.Count - 1;
        String bandName;
        int len;
        while (j >= 0)
        {
          bandName = bands[j];
          len = bandName.Length;
          foreach (String str in lst)
          {
            if (str.StartsWith(bandName))
            {
              if (j == 0)
              {
                if (str.Length == len)
                  return false;
                else if (str.Length <= len + 1)
                  continue;
                // Trace for column c1 with list ["A{c1|B}"]: level A narrows the list to ["c1",
                // "B"], and at c1 the bare match returns false.
                if (str[len] == '{')
                  return true;
                else if (str[len] == 'h' && str[len + 1] == '{')
                  return false;
              }
              else
              {
                if (str.Length == len)
                  return true;
                else if (str.Length > len + 1)
                {
                  if (str[len] == '{')
                  {
                    lst = SplitStr(str.Substring(len + 1, str.Length - len - 2));
                    break;
                  }
                  else if (str[len] == 'h' && str[len + 1] == '{')
                  {
                    lst = SplitStr(str.Substring(len + 2, str.Length - len - 3));
                    break;
                  }
                }
              }
            }
          }
          // When nothing matches at an ancestor level, the next level is searched in the same
          // list.
          j--;
        }
        return true;
      }
      catch (Exception ex)
      {
        String gooo = null;
        try
        {
          foreach (var g in list)
            gooo += g + ";";
        }
        catch { }

        log.Error("Can't Find Band visibility:" + gooo, ex);
        // Clearing the caller's list through ref makes the later lookups of the same build treat
        // every band and column as visible.
        list = null;
        return true;
      }
    }

    /// <summary>
    /// Splits at '|' only outside braces, so nested entries stay whole: "c1|B{c2|c3}|c4" gives
    /// "c1", "B{c2|c3}" and "c4". An empty string yields one empty part and null returns null.
    /// </summary>
    static List<String> SplitStr(String str)
    {
      if (str == null)
        return null;
      List<String> strs = new List<string>();
      String part = "";
      int bracket = 0;
      foreach (var ch in str)
      {
        if (ch == '|')
        {
          if (bracket == 0)
          {
            strs.Add(part);
            part = "";
            continue;
          }
        }
        else if (ch == '{')
          bracket++;
        else if (ch == '}')
          bracket--;
        part += ch;
      }
      strs.Add(part);
      return strs;
    }
    #endregion



    /// <summary>
    /// Replaces only the first occurrence, e.g. ("a-b-c", "-", "+") gives "a+b-c"; text without the
    /// search string comes back as is.
    /// </summary>
    public static String ReplaceFirst(string text, string search, string replace)
    {
      var pos = text.IndexOf(search);
      if (pos >= 0)
        return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
      return text;
    }

    public static String GetCTyp(int typ, String ndfstr)
    {//0–8: 1Y, 2Y, 3Y, 3D, 3A, 4Y, 1-Y3, 1-D3 undefined
      // Any value outside 0 to 7 returns ndfstr.
      switch (typ)
      {
        case 0: return "1Y";
        case 1: return "2Y";
        case 2: return "3Y";
        case 3: return "3D";
        case 4: return "3A";
        case 5: return "4Y";
        case 6: return "1-Y3";
        case 7: return "1-D3";
        default: return ndfstr;
      }
    }
  }
}
