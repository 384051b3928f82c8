/*
 * Draws a histogram for one or more data sets on a ZedGraph pane, each shown as bars of bin counts
 * paired with a cumulative-frequency line on the second Y axis. Values are first run through
 * AddToMinMax to gather range, sum and count, then InitCategories sizes the bins and AddToCat
 * counts each value. RefreshData turns the counts into HistogramPPList and ComulativeList point
 * lists, sets the X range and unit prefix, and rewrites the summary text. The curve list holds all
 * cumulative lines in its first half and the matching bars in its second half, so set i has its
 * line at i and its bar at i plus the number of sets. Wheel zoom and vertical pan on both Y axes
 * are handled here and clamped to bounds stored by SetYLimits.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using ZedGraph;
using AxisType = ZedGraph.AxisType;
using BarItem = ZedGraph.BarItem;
using DevExpress.XtraEditors;
using System.Drawing.Drawing2D;
using QUADETOR.Types;
using DevExpress.XtraBars;
using ResGraphics;

namespace QUADETOR.GUILib
{
  public class HistogramGraph : ZedGraphControl
  {
    #region fields
    /// <summary>
    /// Min and Max start at the opposite extremes so the first value passed to AddToMinMax replaces
    /// both; MinCat and MaxCat bound the regular bins; MinY..MaxY2 are the clamp bounds for Y zoom
    /// and pan.
    /// </summary>
    public float Min = float.MaxValue, Max = float.MinValue, MinCat = 200, MaxCat = 250, MinY = -10, MaxY = 100, MinY2 = -10, MaxY2 = 100;
    /// <summary>
    /// Display mode 0, 1 or 2, chosen through the A, B and C menu items; it decides whether the
    /// underflow and overflow bins are drawn and counted.
    /// </summary>
    public byte Type = 1;
    public string Unit = "";
    string pUnit = "";
    /// <summary>
    /// Factor that scales X values into the prefixed unit pUnit; RefreshData sets it and the axis
    /// label formatter uses it.
    /// </summary>
    float mul = 1;
    int alpha = 128;

    internal TextObj TextObj;
    internal LineObj AvgLine, MinLimitLine, MaxLimitLine;
    /// <summary>
    /// Progress bar whose position RefreshData updates; RefreshData(-1) disposes it and clears the
    /// reference.
    /// </summary>
    internal DevExpress.XtraEditors.ProgressBarControl pb;

    /// <summary>
    /// One array per data set, indexed [set][bin]; bin 0 counts values below MinCat, the last bin
    /// counts values past the regular range, and the bins between are the regular categories.
    /// </summary>
    public uint[][] Counts;
    public double Sum;
    public long Samples;
    public bool Auto;
    public bool ZoomLimits;
    bool barBorder;
    /// <summary>
    /// Time of the last wheel event, so a fast burst of wheel ticks pushes only one zoom state.
    /// </summary>
    DateTime LastZoomTime = DateTime.MinValue;

    #endregion
    #region binguilar
    private System.ComponentModel.IContainer components;
    #endregion
    float CatWidth;
    /// <summary>
    /// Builds a graph with limit lines at 207 and 253 and three data sets named U1, U2 and U3.
    /// </summary>
    public HistogramGraph()
      : this(207, 253, true, false, "U1", 1)
    {
      AddCurve("U2");
      AddCurve("U3");
    }

    public HistogramGraph(float MinLimit, float MaxLimit, bool UseLimits, bool ZoomLimits, string Name, int barType)
    {
      // Limit lines, the average line and the stats text are created further down; the bar and
      // cumulative pair made here becomes data set 0.
      this.ZoomLimits = ZoomLimits;


      InitializeComponent();
      IsShowPointValues = true;
      GraphPane.IsFontsScaled = false;
      GraphPane.XAxis.Scale.FontSpec.Size = 12;
      GraphPane.XAxis.Title.FontSpec.Size = 12;

      GraphPane.YAxis.Title.FontSpec.Size = 12;
      GraphPane.YAxis.Scale.FontSpec.Size = 12;
      GraphPane.Y2Axis.Title.FontSpec.Size = 12;
      GraphPane.Y2Axis.Scale.FontSpec.Size = 12;

      GraphPane.Title.IsVisible = false;

      GraphPane.YAxis.Title.Text = global::Resources.GlobalTR.Frequency + " [%]";
      GraphPane.XAxis.Type = AxisType.Linear;
      GraphPane.XAxis.MinorTic.IsAllTics = false;
      GraphPane.XAxis.MajorGrid.IsVisible = true;
      GraphPane.XAxis.MajorGrid.DashOn = 2;
      GraphPane.XAxis.MajorGrid.DashOff = 2;
      GraphPane.XAxis.Title.Gap = -0.3f;
      GraphPane.XAxis.Scale.LabelGap = -0.2f;

      GraphPane.YAxis.MajorGrid.IsVisible = true;
      GraphPane.YAxis.MajorGrid.DashOn = 2;
      GraphPane.YAxis.MajorGrid.DashOff = 2;
      GraphPane.YAxis.Title.Gap = -0.3f;

      GraphPane.YAxis.Scale.LabelGap = -0.1f;

      GraphPane.YAxis.MajorTic.IsOpposite = false;
      GraphPane.YAxis.MinorTic.IsOpposite = false;

      GraphPane.Y2Axis.IsVisible = true;
      Color Gr = Color.FromArgb(150, 150, 150);
      GraphPane.Y2Axis.MajorTic.Color = Gr;
      GraphPane.Y2Axis.MinorTic.Color = Gr;

      GraphPane.Y2Axis.MajorTic.IsOpposite = false;
      GraphPane.Y2Axis.MinorTic.IsOpposite = false;
      GraphPane.Y2Axis.Title.Text = global::Resources.GlobalTR.CumulativeFrequency + " [%]";
      GraphPane.Y2Axis.MajorGrid.IsVisible = true;
      GraphPane.Y2Axis.MajorGrid.Color = Gr;
      GraphPane.Y2Axis.MajorGrid.DashOn = 1;
      GraphPane.Y2Axis.MajorGrid.DashOff = 2;
      GraphPane.Y2Axis.Title.Gap = -0.3f;

      GraphPane.Y2Axis.Scale.LabelGap = -0.1f;

      GraphPane.Border.IsVisible = false;
      IsShowHScrollBar = false;
      IsShowVScrollBar = false;
      IsAutoScrollRange = true;
      // ZedGraph's own wheel zoom is off so Histogram_MouseWheel can zoom only the Y axes;
      // vertical pan and zoom stay off until RefreshData(-1) enables them.
      IsEnableWheelZoom = false;
      IsEnableHPan = false;
      IsEnableHZoom = false;
      IsEnableVPan = false;
      IsEnableVZoom = false;
      // Runs before the first bar is created so that bar uses the alpha and border chosen for this
      // bar type.
      SetBarType(barType);

      Color cTot = Color.FromArgb(128, 0, 0);
      // The cumulative line is added before its bar, giving index 0 for the line and 1 for the
      // bar, the layout AddCurve and RefreshData rely on.
      LineItem LineTot = GraphPane.AddCurve(Name, new HistogramGraph.ComulativeList(), cTot, SymbolType.Circle);
      LineTot.Label.IsVisible = false;
      LineTot.Symbol.Size = 3;
      LineTot.Symbol.IsAntiAlias = true;
      LineTot.Symbol.Fill = new Fill(cTot);
      LineTot.IsY2Axis = true;

      BarItem Bar = GraphPane.AddBar(Name, null, null, Color.Red);
      Bar.Bar.Fill.Brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(alpha, Color.Red));
      Bar.Bar.Border.IsVisible = barBorder;

      string s = string.Format(" Samples:   {0}", 0);
      if (!MinLimit.IsNaNInfinityOrMaxMin()) s += "\r\n Low Limit:" + GetValue(MinLimit, Unit);
      if (!MaxLimit.IsNaNInfinityOrMaxMin()) s += "\r\n High Limit:" + GetValue(MaxLimit, Unit);
      TextObj = new TextObj(s, 0.995f, 0.005f, CoordType.PaneFraction, AlignH.Right, AlignV.Top);
      TextObj.FontSpec.StringAlignment = StringAlignment.Near;
      TextObj.FontSpec.FontColor = this.cFore;
      TextObj.FontSpec.Fill.Color = this.cBack;
      GraphPane.GraphObjList.Add(TextObj);

      GraphPane.BarSettings.MinBarGap = 0.05f;
      GraphPane.BarSettings.MinClusterGap = 0.1f;

      PointValueEvent += new PointValueHandler(Histogram_PointValueEvent);
      GraphPane.XAxis.ScaleFormatEvent += ZedGraphExtras.Format(XAxis_ScaleFormatEvent);
      GraphPane.XAxis.ScaleTitleEvent += XAxis_ScaleTitleEvent;
      ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(Histogram_ContextMenuBuilder);

      // Vertical average line, hidden until RefreshData has samples; Histogram_Paint resizes it to
      // the visible Y range on every paint.
      AvgLine = new LineObj(Color.FromArgb(0, 205, 0), 0, -10, 0, 110);
      AvgLine.IsClippedToChartRect = true;
      AvgLine.IsVisible = false;
      AvgLine.Line.Width = 2f;
      AvgLine.Line.Style = DashStyle.Dash;
      AvgLine.Line.IsAntiAlias = true;
      GraphPane.GraphObjList.Add(AvgLine);

      if (UseLimits)
      {
        if (!MinLimit.IsNaNInfinityOrMaxMin())
        {
          // The Y span -500..5000 together with clipping makes the limit line cross the whole plot
          // at any Y zoom.
          MinLimitLine = new LineObj(Color.FromArgb(255, 50, 0), MinLimit, -500, MinLimit, 5000);
          MinLimitLine.IsClippedToChartRect = true;
          MinLimitLine.Line.Width = 2f;
          GraphPane.GraphObjList.Add(MinLimitLine);
        }
        if (!MaxLimit.IsNaNInfinityOrMaxMin())
        {
          MaxLimitLine = new LineObj(Color.FromArgb(255, 50, 0), MaxLimit, -500, MaxLimit, 5000);
          MaxLimitLine.IsClippedToChartRect = true;
          MaxLimitLine.Line.Width = 2f;
          GraphPane.GraphObjList.Add(MaxLimitLine);
        }
      }
      this.MouseWheel += Histogram_MouseWheel;

    }

    void Histogram_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, System.Drawing.Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
    {
      // Removes ZedGraph's reset-to-default item, then appends menus for the display Type and the
      // bar layout.
      menuStrip.Items.RemoveByKey("set_default");

      menuStrip.Items.Add(new ToolStripSeparator());
      ToolStripMenuItem bb = new ToolStripMenuItem("Type");
      menuStrip.Items.Add(bb);
      (bb.DropDownItems.Add("A", null, new EventHandler(submenu_Click)) as ToolStripMenuItem).Checked = Type == 0;
      (bb.DropDownItems.Add("B", null, new EventHandler(submenu_Click)) as ToolStripMenuItem).Checked = Type == 1;
      (bb.DropDownItems.Add("C", null, new EventHandler(submenu_Click)) as ToolStripMenuItem).Checked = Type == 2;

      // The current bar layout's enum value as an integer; the layout item whose Tag equals it is
      // shown checked.
      int SelectedIndex = (int)GraphPane.BarSettings.Type;

      bb = new ToolStripMenuItem("Bar Type");
      menuStrip.Items.Add(bb);

      ToolStripMenuItem it1 = bb.DropDownItems.Add("Cluster", null, new EventHandler(submenuBT_Click)) as ToolStripMenuItem;
      it1.Checked = SelectedIndex == 0;
      it1.Tag = 0;

      ToolStripMenuItem it2 = bb.DropDownItems.Add("Overlay", null, new EventHandler(submenuBT_Click)) as ToolStripMenuItem;
      it2.Checked = SelectedIndex == 1;
      it2.Tag = 1;

      ToolStripMenuItem it3 = bb.DropDownItems.Add("SortedOverlay", null, new EventHandler(submenuBT_Click)) as ToolStripMenuItem;
      it3.Checked = SelectedIndex == 2;
      it3.Tag = 2;

      ToolStripMenuItem it4 = bb.DropDownItems.Add("Stack", null, new EventHandler(submenuBT_Click)) as ToolStripMenuItem;
      it4.Checked = SelectedIndex == 3;
      it4.Tag = 3;

    }

    void submenuBT_Click(object sender, EventArgs e)
    {
      ToolStripMenuItem item = sender as ToolStripMenuItem;
      // Tag holds the id given to SetBarType; RefreshBarType then applies the new alpha and border
      // to the existing bars.
      SetBarType((int)item.Tag);
      RefreshBarType();
    }

    private void submenu_Click(object sender, EventArgs e)
    {
      ToolStripMenuItem s = sender as ToolStripMenuItem;
      // Defaults to 1, so "B" or any text not matched below selects Type 1.
      byte t = 1;
      switch (s.Text)
      {
        case "A": t = 0; break;
        case "C": t = 2; break;
      }
      if (t != Type)
      {
        Type = t;
        // Rebuilds every point list with the new Type; -1 also ends progress mode.
        RefreshData(-1);
      }
    }

    /// <summary>
    /// Reapplies the border and the fill alpha to every bar using each bar's own color, then resets
    /// the Y autoscale and clamp bounds.
    /// </summary>
    public void RefreshBarType()
    {
      foreach (CurveItem curve in GraphPane.CurveList)
      {
        if (curve is BarItem)
        {
          BarItem bi = (curve as BarItem);
          bi.Bar.Border.IsVisible = barBorder;
          bi.Bar.Border.Width = barBorder ? 1 : 0;
          bi.Bar.Fill.Brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(alpha, bi.Color));
        }
      }
      SetYLimits();
      Invalidate();
    }

    /// <summary>
    /// Only stores settings for new bars and sets the pane's bar layout; existing bars change only
    /// after RefreshBarType. An id outside 0..3 leaves everything as it was.
    /// </summary>
    public void SetBarType(int id)
    {
      switch (id)
      {
        case 0:
          alpha = 255;
          GraphPane.BarSettings.Type = BarType.Cluster;
          barBorder = false;
          break;
        case 1:
          // Overlay is the only layout with see-through fill and borders, so overlapping bars of
          // different sets stay visible.
          alpha = 150;
          GraphPane.BarSettings.Type = BarType.Overlay;
          barBorder = true;
          break;
        case 2:
          alpha = 255;
          GraphPane.BarSettings.Type = BarType.SortedOverlay;
          barBorder = false;
          break;
        case 3:
          alpha = 255;
          GraphPane.BarSettings.Type = BarType.Stack;
          barBorder = false;
          break;
      }
    }

    string XAxis_ScaleTitleEvent(Axis axis)
    {
      return "[" + pUnit + "]";
    }

    string XAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index, ref System.Drawing.Brush UserBrush, ref bool ignore)
    {
      // Axis values are raw; with mul 0.001 a value of 2500 shows as 2.5 while the title shows the
      // prefixed unit.
      return (val * mul).ToString("0.###");
    }


    /// <summary>
    /// Builds the tooltip text "name: from to upper = count / percent%" for a hovered point,
    /// reading bin edges from the point list.
    /// </summary>
    string Histogram_PointValueEvent(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt)
    {
      HistogramPPList pList = (curve.Points as HistogramPPList);

      int i_Cnt = pList.Count;
      string s0, s1, s2;
      if (pList is ComulativeList)
      {
        // The leading zero point of a cumulative line has no range, so it gets no tooltip, except
        // in Type 2 where point 0 already holds the underflow bin.
        if (Type != 2 && iPt == 0) return "";
        // A cumulative point counts everything from the start of the line, so the lower bound is
        // the first X in Type 0 and minus infinity when underflow values are included.
        s0 = pList.Typ == 0 ? (pList.X[0] * mul).DoubleToString(4) : "-∞";
        s1 = iPt == i_Cnt - 1 && pList.Typ == 1 ? "+∞" : (pList.X[iPt] * mul).DoubleToString(4) + pUnit;
      }
      else
      {
        float fx1 = pList.X[iPt];
        float fDif = pList.BarWidth;
        // Bar X is the bin center, so the edges lie half a bar width on each side; in Type 1 the
        // first and last bars are the open-ended underflow and overflow bins.
        float fx2 = (float)(fx1 - fDif / 2);
        float fx3 = (float)(fx1 + fDif / 2);
        s0 = iPt == 0 && pList.Typ == 1 ? "-∞" : (fx2 * mul).DoubleToString(4);
        s1 = iPt == i_Cnt - 1 && pList.Typ == 1 ? "+∞" : (fx3 * mul).DoubleToString(4) + pUnit;
      }
      // Percent is taken against CntSel, which in Type 0 excludes the underflow and overflow bins.
      s2 = ((float)pList.Y[iPt] / pList.CntSel * 100).DoubleToString(3);
      return curve.Label.Text + ": " + string.Format("{0} to {1} = {2} / {3}%", s0, s1, pList.Y[iPt], s2);
    }

    /// <summary>
    /// Resets the accumulators before a new pass of AddToMinMax.
    /// </summary>
    public void InitMinMax()
    {
      Sum = 0;
      Min = float.MaxValue;
      Max = float.MinValue;
      Samples = 0;
    }

    /// <summary>
    /// Bins span the observed Min..Max, with Max raised by a ten-thousandth of the range so the
    /// maximum value falls in the last regular bin instead of overflow. Example: Min 0, Max 100,
    /// Count 10 gives MaxCat 100.01 and CatWidth 10.001; value 100 maps to index 10.999, bin 10.
    /// Does nothing before any valid value was added.
    /// </summary>
    public void InitCategories(int Count)
    {
      if (Min.IsNaNInfinityOrMaxMin() || Max.IsNaNInfinityOrMaxMin()) return;
      InitCategories(Min, Max + (Max - Min) / 10000, Count);
    }
    public void InitCategories(float min, float max, int Count)
    {
      // Accepts the bounds in either order.
      if (min > max)
      {
        MinCat = max;
        MaxCat = min;
      }
      else
      {
        MinCat = min;
        MaxCat = max;
      }
      // A near-zero span is widened to one unit around the value so CatWidth cannot be zero.
      if (MaxCat - MinCat < 0.00001)
      {
        MinCat -= 0.5f;
        MaxCat += 0.5f;
      }
      // Two extra bins hold the values below MinCat and at or above MaxCat.
      int i_Total = Count + 2;
      // One count array per line-and-bar pair in the curve list.
      int i_Cur = GraphPane.CurveList.Count / 2;
      Counts = new uint[i_Cur][];
      for (int i = 0; i < i_Cur; i++)
      {
        uint[] set = new uint[i_Total];
        Counts[i] = set;
        for (int j = 0; j < i_Total; j++) set[j] = 0;
      }

      CatWidth = (MaxCat - MinCat) / Count;
    }

    /// <summary>
    /// Counts one value for set ID into its bin. ID must be below the number of sets allocated by
    /// InitCategories. Example: MinCat 200, CatWidth 1, 52 bins: 210.5 gives index 11.5 and bin 11,
    /// 199 goes to bin 0, and 300 gives 101, clamped to the overflow bin 51.
    /// </summary>
    public void AddToCat(int ID, float val)
    {
      if (val.IsNaNInfinityOrMaxMin()) return;
      if (CatWidth == 0) return;
      int v = 0;
      int mv = Counts[0].Length;
      if (val >= MinCat)
      {
        // The +1 shifts past the underflow bin at index 0.
        float i = (val - MinCat) / CatWidth + 1;
        if (i >= mv)
        {
          v = mv - 1;
        }
        else v = (int)i;
      }
      Counts[ID][v]++;
    }

    /// <summary>
    /// Tracks range, sum and count of valid values; NaN, infinities and the float extremes are
    /// skipped.
    /// </summary>
    public void AddToMinMax(float val)
    {
      if (val.IsNaNInfinityOrMaxMin()) return;
      if (val > Max) Max = val;
      Sum += val;
      if (val < Min) Min = val;
      Samples++;
    }

    /// <summary>
    /// Adds a data set and returns its index. The new cumulative line is inserted at the end of the
    /// line half and the bar appended at the end of the bar half, keeping the pairing. The color is
    /// chosen to differ from the existing bars' colors, and the line uses the same color at half
    /// brightness, so 255 becomes 128.
    /// </summary>
    public int AddCurve(string Name)
    {
      int i = GraphPane.CurveList.Count / 2;

      List<Color> used = new System.Collections.Generic.List<Color>();
      for (int j = 0; j < i; j++) used.Add(GraphPane.CurveList[j + i].Color);
      Color c = Graf.FindNewColor(used, Graf.CurvePalete, 0, 360);
      Color c2 = Color.FromArgb((c.R + 1) / 2, (c.G + 1) / 2, (c.B + 1) / 2);

      LineItem Line = new LineItem(Name, new HistogramGraph.ComulativeList(), c2, SymbolType.Circle);
      Line.Label.IsVisible = false;
      Line.Symbol.Size = 3;
      Line.Symbol.IsAntiAlias = true;
      Line.Symbol.Fill = new Fill(c2);
      Line.IsY2Axis = true;
      GraphPane.CurveList.Insert(i, Line);

      BarItem Bar = GraphPane.AddBar(Name, null, null, c);
      Bar.Bar.Border.IsVisible = barBorder;
      Bar.Bar.Fill.Brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(alpha, c));

      return i;
    }

    /// <summary>
    /// Rebuilds all point lists from Counts, refits the X axis and the stats text, and redraws.
    /// Progress -1 marks the final call: the progress bar is removed and vertical pan and zoom are
    /// enabled; any other value only moves the progress bar.
    /// </summary>
    public void RefreshData(int Progress)
    {
      if (IsDisposed) return;
      string s0 = Samples.ToString();
      HistogramPPList lp = null;
      string s;
      if (Counts != null && Counts.Length > 0)
      {
        int CC = Counts.Length;
        Samples = 0;
        long TSel = 0;
        for (int i = 0; i < CC; i++)
        {
          uint[] part = Counts[i];
          // A set without counts is hidden and given empty point lists.
          if (part == null)
          {
            GraphPane.CurveList[CC + i].Points = new PointPairList();
            GraphPane.CurveList[i].Points = new PointPairList();
            GraphPane.CurveList[CC + i].IsVisible = false;
            GraphPane.CurveList[i].IsVisible = false;
          }
          else
          {
            lp = new HistogramPPList(part, Type, MinCat, MaxCat);
            TSel += lp.CntSel;
            Samples += lp.CntAll;
            GraphPane.CurveList[CC + i].Points = lp;
            GraphPane.CurveList[i].Points = new ComulativeList(part, Type, MinCat, MaxCat);
            GraphPane.CurveList[CC + i].IsVisible = true;
            GraphPane.CurveList[i].IsVisible = true;
          }
        }
        // Shows "selected/total" when Type 0 leaves the underflow and overflow samples out of
        // CntSel.
        if (TSel == Samples) s0 = Samples.ToString();
        else s0 = TSel.ToString() + "/" + Samples.ToString();


        // In Type 1 the axis is widened by one bar width on each side so the underflow and
        // overflow bars fit.
        float fBarW = Type == 1 && lp != null ? lp.BarWidth : 0;
        float nMinCat = MinCat - fBarW;
        float nMaxCat = MaxCat + fBarW;
        // Widens the X range to include both limit lines plus a margin of 0.5% of the range beyond
        // each line.
        if (ZoomLimits)
        {
          float Min = 0, Max = 0;
          if (MinLimitLine != null)
          {
            Min = (float)MinLimitLine.Location.X;
            if (Min < nMinCat) nMinCat = Min;
          }
          if (MaxLimitLine != null)
          {
            Max = (float)MaxLimitLine.Location.X;
            if (Max > nMaxCat) nMaxCat = Max;
          }
          float fOffset = (nMaxCat - nMinCat) * 0.005f;
          if (MinLimitLine != null)
          {
            Min -= fOffset;
            if (Min < nMinCat) nMinCat = Min;
          }
          if (MaxLimitLine != null)
          {
            Max += fOffset;
            if (Max > nMaxCat) nMaxCat = Max;
          }
        }
        GraphPane.XAxis.Scale.Min = nMinCat;
        GraphPane.XAxis.Scale.Max = nMaxCat;
        // The unit prefix is chosen from the larger absolute endpoint, and it also sets mul for
        // the axis labels.
        if (nMinCat < 0) nMinCat = -nMinCat;
        if (nMaxCat < 0) nMaxCat = -nMaxCat;

        pUnit = QUADETORConvert.GetPrefixUnit(Unit, nMinCat > nMaxCat ? nMinCat : nMaxCat, ref mul);
        SetYLimits();
      }
      s = string.Format(" Samples:   {0}", s0);
      if (Min != float.MaxValue)
      {
        // Sum comes from AddToMinMax, while Samples here is the bin total when Counts exist.
        float avg = (float)(Sum / Samples);
        string s1 = GetValue(Min, Unit);
        string s2 = GetValue(avg, Unit);
        string s3 = GetValue(Max, Unit);
        s += string.Format("\r\n Minimum:  {0}\r\n Average:    {1}\r\n Maximum: {2}", s1, s2, s3);

        if (Samples > 0)
        {
          AvgLine.IsVisible = true;
          AvgLine.Location.X = avg;
        }
      }
      if (MinLimitLine != null) s += "\r\n Low Limit:" + GetValue((float)MinLimitLine.Location.X, Unit);
      if (MaxLimitLine != null) s += "\r\n High Limit:" + GetValue((float)MaxLimitLine.Location.X, Unit);
      TextObj.Text = s;
      if (Progress == -1)
      {
        if (pb != null)
        {
          pb.Dispose();
          pb = null;
        }
        IsEnableVPan = true;
        IsEnableVZoom = true;
      }
      else
      {
        if (pb != null) pb.Position = Progress;
      }
      this.Invalidate();
    }

    public int VisibleCurves()
    {
      int res = 0;
      foreach (CurveItem curve in GraphPane.CurveList)
      {
        if (curve.IsVisible) res++;
      }
      return res;
    }
    void SetYLimits()
    {
      GraphPane.ZoomStack.Clear();
      GraphPane.YAxis.Scale.MinAuto = true;
      GraphPane.YAxis.Scale.MaxAuto = true;
      GraphPane.Y2Axis.Scale.MinAuto = true;
      GraphPane.Y2Axis.Scale.MaxAuto = true;
      AxisChange();
      Scale s = GraphPane.YAxis.Scale;
      double diff = (s.Max - s.Min) * 0.05;
      MinY = (float)(s.Min - diff);
      MaxY = (float)(s.Max + diff);
      s = GraphPane.Y2Axis.Scale;
      diff = (s.Max - s.Min) * 0.05;
      MinY2 = (float)(s.Min - diff);
      MaxY2 = (float)(s.Max + diff);
    }

    /// <summary>
    /// Formats a value with its own prefix and factor, independent of the axis's pUnit and mul;
    /// gives "N/A" while there are no samples or the value is invalid.
    /// </summary>
    string GetValue(float value, string Unit)
    {
      float mul = 1;
      string unit = QUADETORConvert.GetPrefixUnit(Unit, value, ref mul);
      return Samples != 0 && !value.IsNaNInfinityOrMaxMin() ? (value * mul).DoubleToString(4) + " " + unit : "N/A";
    }

    /// <summary>
    /// Zooms both Y axes around the cursor. A state is pushed on the zoom stack only when 500 ms
    /// passed since the last wheel event, so one burst of ticks undoes as a single step.
    /// </summary>
    void Histogram_MouseWheel(object sender, MouseEventArgs e)
    {
      if (IsEnableVZoom)
      {
        if ((DateTime.Now - LastZoomTime).TotalMilliseconds > 500)
        {
          GraphPane.ZoomStack.Push(GraphPane, ZoomState.StateType.WheelZoom);
        }
        LastZoomTime = DateTime.Now;

        ZoomAx(GraphPane.YAxis.Scale, e.Y, e.Delta, MinY, MaxY);
        ZoomAx(GraphPane.Y2Axis.Scale, e.Y, e.Delta, MinY2, MaxY2);
      }
    }

    /// <summary>
    /// Moves each end of the scale toward the data value under the cursor by value/1200 of its
    /// distance. Example: scale 0..100, cursor at 50, delta 120 gives 5..95; a negative delta zooms
    /// out. Zooming in stops below a span of 0.00001, and the result is clamped to min..max.
    /// </summary>
    private void ZoomAx(Scale scale, int p, int value, double min, double max)
    {
      double t = scale.ReverseTransform(p);
      double m = scale.Min, M = scale.Max;
      m = m + (t - m) * value / 1200;
      M = M - (M - t) * value / 1200;
      if ((M - m) < 0.00001 & value > 0) return;
      if (m < min) m = min;
      if (M > max) M = max;
      scale.Min = m;
      scale.Max = M;
      AxisChange();
      Invalidate();
    }


    /// <summary>
    /// While vertical pan is enabled, shifts each Y scale back inside its clamp bounds without
    /// changing its span, then stretches the average line over the visible Y range.
    /// </summary>
    private void Histogram_Paint(object sender, PaintEventArgs e)
    {
      if (IsEnableVPan)
      {
        Scale s = GraphPane.YAxis.Scale;
        double w = s.Max - s.Min;
        if (s.Min < MinY)
        {
          s.Min = MinY;
          s.Max = MinY + w;
        }
        else if (s.Max > MaxY)
        {
          s.Max = MaxY;
          s.Min = MaxY - w;
        }
        s = GraphPane.Y2Axis.Scale;
        w = s.Max - s.Min;
        if (s.Min < MinY2)
        {
          s.Min = MinY2;
          s.Max = MinY2 + w;
        }
        else if (s.Max > MaxY2)
        {
          s.Max = MaxY2;
          s.Min = MaxY2 - w;
        }
      }
      if (AvgLine != null)
      {
        Scale s = GraphPane.YAxis.Scale;
        AvgLine.Location.Y = s.Min;
        AvgLine.Location.Height = s.Max - s.Min;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);

    }

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      #region binguilar
      this.SuspendLayout();
      // 
      // Histogram
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.IsShowPointValues = true;
      this.IsZoomOnMouseCenter = true;
      this.Name = "HistogramGraph";
      this.Size = new System.Drawing.Size(647, 460);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.Histogram_Paint);
      this.ResumeLayout(false);
      #endregion
    }
    #endregion

    /// <summary>
    /// Point list for one set's bars: X is each bin center and Y its raw count, read as a
    /// percentage of CntSel when Percent is set.
    /// </summary>
    public class HistogramPPList : IPointList, System.ICloneable
    {
      public float[] X;
      public uint[] Y;

      public uint CntAll;
      public uint CntSel;
      public float BarWidth;
      public byte Typ = 1;
      public bool Percent = true;
      public HistogramPPList() { }
      /// <summary>
      /// Leaves X and Y null, so Count is 0, when Counts is null or empty.
      /// </summary>
      public HistogramPPList(uint[] Counts, byte Type, float min, float max)
      {
        if (Counts != null && Counts.Length != 0)
        {
          Typ = Type;
          int i_Items = Counts.Length;
          CntAll = 0;
          // Typ keeps the value passed in; any value above 2 is handled below as 2.
          if (Type > 2) Type = 2;
          for (int i = 0; i < i_Items; i++)
          {
            CntAll += Counts[i];
          }
          // Type 0 leaves the underflow and overflow bins out of the percentage base.
          if (Type > 0) CntSel = CntAll;
          else CntSel = CntAll - Counts[0] - Counts[i_Items - 1];
          // The two extra bins are not part of max - min, so this equals the category width used
          // by AddToCat.
          BarWidth = (max - min) / (i_Items - 2);
          min -= 0.5f * BarWidth;
          // Type 1 keeps every bin, so the underflow bar sits half a bar below MinCat and the
          // overflow bar half a bar above MaxCat.
          if (Type == 1)
          {
            Y = new uint[i_Items];
            X = new float[i_Items];
            for (int i = 0; i < i_Items; i++)
            {
              X[i] = min + i * BarWidth;
              Y[i] = Counts[i];
            }
          }
          else
          {
            // Other types drop the underflow bin and start from the first regular bin, whose
            // center is MinCat plus half a bar.
            i_Items--;
            Y = new uint[i_Items];
            X = new float[i_Items];

            for (int i = 1; i < i_Items; i++)
            {
              X[i - 1] = min + i * BarWidth;
              Y[i - 1] = Counts[i];
            }
          }
        }
      }
      #region IPointList Members
      public PointPair this[int index]
      {
        get
        {
          // With CntSel zero the float division gives NaN instead of throwing.
          return new PointPair(X[index], Percent ? (float)Y[index] / CntSel * 100 : (float)Y[index]);
        }
      }

      public int Count
      {
        get
        {
          if (X != null && Y != null) return X.Length;
          return 0;
        }
      }
      #endregion

      /// <summary>
      /// Copies CntSel, Percent and the X and Y arrays element by element into a new base-type
      /// list.
      /// </summary>
      public object Clone()
      {
        HistogramPPList clone = new HistogramPPList();
        clone.CntSel = CntSel;
        clone.Percent = Percent;
        if (X != null)
        {
          int l = X.Length;
          clone.X = new float[l];
          for (int i = 0; i < l; i++) clone.X[i] = X[i];
        }
        if (Y != null)
        {
          int l = Y.Length;
          clone.Y = new uint[l];
          for (int i = 0; i < l; i++) clone.Y[i] = Y[i];
        }
        return clone;
      }
    }

    /// <summary>
    /// Cumulative point list plotted at bin upper edges, with Y the running count and CntSel the
    /// percentage base. Type 0 starts at zero at MinCat and sums only regular bins. Type 1 starts
    /// at zero one bar below MinCat and includes both extra bins, ending at MaxCat plus one bar.
    /// Type 2 adds the underflow count into the first point at MinCat and includes overflow only in
    /// CntSel.
    /// </summary>
    public class ComulativeList : HistogramPPList
    {
      public ComulativeList() { }
      public ComulativeList(uint[] Counts, byte Type, float min, float max)
      {
        Typ = Type;
        int i_Items = Counts.Length;
        BarWidth = (max - min) / (i_Items - 2);
        uint Sum = 0;
        switch (Type)
        {
          case 0:
            i_Items--;
            Y = new uint[i_Items];
            X = new float[i_Items];
            i_Items--;
            X[0] = min;
            Y[0] = 0;
            min += BarWidth;
            for (int i = 0; i < i_Items; i++)
            {
              Sum += Counts[i + 1];
              X[i + 1] = min + i * BarWidth;
              Y[i + 1] = Sum;
            }
            CntSel = Sum;
            break;
          case 1:
            Y = new uint[i_Items + 1];
            X = new float[i_Items + 1];
            X[0] = min - BarWidth;
            Y[0] = 0;
            for (int i = 0; i < i_Items; i++)
            {
              Sum += Counts[i];
              X[i + 1] = min + i * BarWidth;
              Y[i + 1] = Sum;
            }
            CntSel = Sum;
            break;
          case 2:
            i_Items--;
            Y = new uint[i_Items];
            X = new float[i_Items];
            for (int i = 0; i < i_Items; i++)
            {
              Sum += Counts[i];
              X[i] = min + i * BarWidth;
              Y[i] = Sum;
            }
            CntSel = Sum + Counts[i_Items];
            break;
        }
      }

    }
  }
}
