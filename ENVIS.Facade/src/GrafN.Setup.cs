/*
 * Builds one time-series or CBEMA chart inside a docked panel from a GrafInfo description. The
 * constructor does the setup in order. It picks the scale mode, copies aggregation settings and
 * trims curves above the limit. It docks and styles the chart through setGraf, then builds extra
 * panes and Y axes from saved pane infos and resolves a missing property for each curve before
 * adding it. After that it saves, rescales the axes and, only when load is set, reloads data. The
 * remaining helpers style axes by unit, manage the "LoadMessage" text object, toggle cursor
 * buttons and normalize the shared time format.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Types;
using log4net;
using Resources;
using ResGraphics;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZedGraph;

namespace ENVIS.Facade
{
    public partial class GrafN : XtraUserControl
    {
        /// <summary>
        /// Sentinel arguments mean "not given": scaleType int.MaxValue reads the Graph/ScaleMode
        /// setting, and scaleXmin/scaleXmax equal to double.MinValue leave the X scale as it is.
        /// When an explicit X bound is given, the stored selection is not applied to the X scale
        /// later on.
        /// </summary>
        public GrafN(GrafInfo grInfo, DockManager dockmanager, MainInterop mainform, IDataSource DS, bool load, bool autoSave, bool createThread, bool drawLoadMessage, List<GraphPaneInfo> gpInfos, IDisposable session, bool ShowUnitInLegend,
                     bool AggregateData, double scaleXmin, double scaleXmax, int selCurve, int selGP, IntervalSetting Interval = null, int scaleType = int.MaxValue, GraphStackyType stackType = GraphStackyType.Default, int maxRows = 0) : this()
        {
            StackType = stackType;
            if (scaleType == int.MaxValue)
            {
                scaleType = RegENVIS.Read("Graph", "ScaleMode", 1);
            }
            // 0 selects BAutoScale and 1 selects BautoScaleDisplayed. Every other value, negative
            // ones included, selects BSeparateAxis.
            switch (scaleType)
            {
                case 0:
                    BAutoScale.Down = true;
                    break;
                case 1:
                    BautoScaleDisplayed.Down = true;
                    break;
                default:
                    BSeparateAxis.Down = true;
                    break;
            }
            ChangingScale = false;
            // Aggregation values are multiplied by 1000, so an Aggregation of 5 gives aggMain
            // 5000. When Interval is null or AggEnabled is false, all six fields keep their
            // current values.
            if (Interval != null && Interval.AggEnabled)
            {
                this.aggMain = Interval.Aggregation * 1000;
                this.aggPQ = Interval.AggPQ * 1000;
                this.aggJaltaro = Interval.AggJaltaro * 1000;
                this.aggRoundTime = Interval.AggRoundTime;
                this.aggSync = Interval.AggSync;
                this.aggAverage = Interval.AggAverage;
            }
            this.AggregateData = AggregateData;
            this.ShowUnitInLegend = ShowUnitInLegend;
            this.DS = DS;
            this.session = session;
            this.createThread = createThread;
            this.autoSave = autoSave;
            // Setting either selection bound away from DateTime.MinValue turns off
            // AutoResizeScroll.
            if ((grInfo.selMinTime != DateTime.MinValue) || (grInfo.selMaxTime != DateTime.MinValue))
            {
                AutoResizeScroll = false;
            }
            Focus();
            ZedGraf.SuspendLayout();

            this.mainform = mainform;
            // Without a main form, MaxCurves keeps its existing value.
            if (mainform != null)
                MaxCurves = mainform.MaxCurves;

            if (grInfo.curves.Count > MaxCurves)
            {
                this.ShowMaxCurvesWarning();
                // Deletes from the last index down to MaxCurves, so the indices still to visit
                // stay valid if Delete removes the item from the list. With 12 curves and
                // MaxCurves 10, indices 11 and 10 are deleted.
                for (int i = grInfo.curves.Count - 1; i >= MaxCurves; i--)
                {
                    grInfo.curves[i].Delete();
                }
            }
            this.load = load;
            ZedGraf.MasterPane.Title.Text = grInfo.title;
            // panelGuidbytes is passed by ref so the dock panel's ID is written back into grInfo
            // and can be reused next time.
            setGraf(GlobalTR.Graph, dockmanager, ref grInfo.panelGuidbytes);

            this.grInfo = grInfo;
            grdata = new GrafData(selCurve, false);
            // A negative selCurve leaves the top-most curve order unchanged.
            if (selCurve >= 0)
            {
                ZedGraf.GraphPane.CurveList.TopMostCurveIndex = selCurve;
            }
            GraphPane gp = ZedGraf.GraphPane;
            gp.XAxis.Type = AxisType.Date;
            // ZedGraphExtras.Format wraps XAxis_ScaleFormatEvent, and the wrapped handler produces
            // the date labels on the X axis.
            gp.XAxis.ScaleFormatEvent += ZedGraphExtras.Format(XAxis_ScaleFormatEvent);

            gp.XAxis.Scale.FormatAuto = true;
            gp.XAxis.Title.Text = GlobalTR.Time;
            gp.XAxis.Title.IsVisible = false;
            if (scaleXmin != double.MinValue)
            {
                gp.XAxis.Scale.Min = scaleXmin;
            }
            if (scaleXmax != double.MinValue)
            {
                gp.XAxis.Scale.Max = scaleXmax;
            }
            // Stays true unless some pane info brings at least one axis. It then tells
            // Graf_Pridat_radu how to place the curves.
            bool addEmptyPane = true;
            if (gpInfos != null)
            {
                this.paneInfos = gpInfos;
                YAxis dd;
                int length;
                bool addPane = true;
                GraphPane dpane;
                List<Kursors> kl = new List<Kursors>();
                foreach (GraphPaneInfo gInfo in gpInfos)
                {
                    // The first pane info reuses the existing GraphPane, and every later one gets
                    // a new pane from AddPane, so pane order matches gpInfos order.
                    dpane = addPane ? ZedGraf.GraphPane : AddPane();
                    addPane = false;
                    AxisInfo info;
                    if (gInfo.Axis != null)
                    {
                        length = gInfo.Axis.Length;
                        if (length > 0)
                        {
                            addEmptyPane = false;
                            YAxisList axes = dpane.YAxisList;
                            for (int ii = 0; ii < length; ii++)
                            {
                                info = gInfo.Axis[ii];
                                // Axis 0 reuses the pane's built-in YAxis and later axes are
                                // appended. For units "V" and "A" this gives YAxis "[V]" plus an
                                // extra axis "[A]", and each is then styled by SetNewAx.
                                if (ii == 0)
                                {
                                    dd = dpane.YAxis;
                                    dd.Title.Text = "[" + info.Name + "]";
                                }
                                else
                                {
                                    axes.Add(("[" + info.Name + "]"));
                                    dd = axes[ii];
                                }
                                SetNewAx(dd, info.Name);
                            }
                        }
                    }
                    // Cursors are collected for every pane info, including those without axes, so
                    // KurzorPos indices line up with pane indices.
                    kl.Add(gInfo.Kursors);
                }
                grdata.KurzorPos = kl;
            }

            // An out-of-range selGP is ignored and selPane is left untouched.
            if (selGP >= 0 && selGP < ZedGraf.MasterPane.PaneList.Count)
            {
                grdata.selPane = ZedGraf.MasterPane.PaneList[selGP];
            }

            // CBEMA charts plot duration against percent of nominal voltage on a logarithmic X
            // axis with fixed limits and an added region curve. They get no LOG menu, which is
            // only built for other graph types.
            if (grInfo.GraphType == GrafInfo.GR_TYPE.CBEMA)
            {
                ShowPrewievInMenu = false;
                gp.XAxis.Title.Text = GlobalTR.Duration;
                gp.YAxis.Title.Text = GlobalTR.PercentOfNominalVoltage;
                gp.XAxis.Scale.MinAuto = false;
                gp.XAxis.Scale.MaxAuto = false;
                gp.YAxis.Tag = "%";
                this.AddRegionCurve();
                ZedGraf.GraphPane.XAxis.Type = AxisType.Log;
            }
            else
            {
                createLogMenu(cmLOG.Items);
            }
            if (grInfo.curves.Count > 0)
            {
                CurveData curveData = grInfo.curves[0];

                // this.grInfo and grInfo are the same object here. The default title comes from
                // the first curve, with "CBEMA - " in front for CBEMA graphs.
                if (this.grInfo.title == null)
                    this.grInfo.title = (grInfo.GraphType == GrafInfo.GR_TYPE.CBEMA ? "CBEMA - " : "") + curveData.measName.RecordAndObject;
                for (int i = 0; i < grInfo.curves.Count; i++)
                {
                    curveData = grInfo.curves[i];
                    // The property is looked up only for curves that have none yet and whose
                    // identify reports IsUniArch. Curves named "DOWNERROR" are skipped.
                    if (curveData.prop == null && ((QUADETOR.Structures.SMP.SmpIdentify)curveData.measName.identifyDB).IsUniArch == true)
                    {
                        string velicina = curveData.velicina;
                        if (velicina != "DOWNERROR")
                        {
                            // In collection 5, PQ1–PQ4 and 3PQ map to "Max_C". So do names that
                            // start with U or 3U and end in res, int or swell. Any other name has
                            // its first number cut out and "_C" appended: if FindFirstNum reports
                            // "2" at position 1 in "U2x", the result is "Ux_C". If no number is
                            // found, the name is left unchanged.
                            if (curveData.collectionNum == 5)
                            {
                                if (velicina == "PQ1" || velicina == "PQ2" || velicina == "PQ3" || velicina == "PQ4" || velicina == "3PQ")
                                {
                                    velicina = "Max_C";
                                }
                                else if ((velicina.StartsWith("U") || velicina.StartsWith("3U"))
                                         && (velicina.EndsWith("res") || velicina.EndsWith("int") || velicina.EndsWith("swell")))
                                {
                                    velicina = "Max_C";
                                }
                                else
                                {
                                    int pp;
                                    string dd = QUADETOR.Types.QUADETORConvert.FindFirstNum(velicina, out pp);
                                    if (dd != null)
                                    {
                                        velicina = velicina.Remove(pp, dd.Length) + "_C";
                                    }
                                }
                            }
                            // In collection 3, a single-digit name maps to "Data_Type_C".
                            if (curveData.collectionNum == 3 && velicina.Length == 1 && velicina[0] >= '0' && velicina[0] <= '9')
                            {
                                velicina = "Data_Type_C";
                            }
                            // The property is searched over the graph's minTime–maxTime range.
                            // DataType is copied only when a property is found.
                            curveData.prop = DS.DataStore.GetProperty(velicina, curveData.measName, (byte)curveData.collectionNum, new DateRange(grInfo.minTime, grInfo.maxTime));
                            if (curveData.prop != null)
                            {
                                curveData.DataType = (curveData.prop as PropertyDescEx).QuantityAtribute.DataType;
                            }
                        }
                    }
                    // The first argument is true only for the first curve, and only when no pane
                    // info supplied axes.
                    Graf_Pridat_radu(curveData, i == 0 && addEmptyPane, addEmptyPane);
                }
            }
            save();

            // After setGraf the parent is the dock panel, so the title goes to the panel's own
            // parent.
            if (Parent != null && Parent.Parent != null)
            {
                Parent.Parent.Text = this.grInfo.title;
            }

            AxisChange();
            // For CBEMA the load message sits at X 10, and the scale is then pinned to 200 % and
            // 3600 on X after LimitScaleCBEMA.
            if (grInfo.GraphType == GrafInfo.GR_TYPE.CBEMA)
            {
                if (drawLoadMessage)
                {
                    DrawLoadMessage(10, max.Y / 2);
                }
                LimitScaleCBEMA();
                gp.YAxis.Scale.Max = 200;
                gp.XAxis.Scale.Max = 3600;
            }
            else
            {
                // An interval of 0 is treated as unset and derived from the time range.
                if (grInfo.JALTAROInterval == 0)
                    grInfo.SetJaltaroIntervalByRange();
                // The selection is applied only when it is a forward range starting in year 2000
                // or later and neither X bound was passed in.
                if (grInfo.selMinTime < grInfo.selMaxTime)
                {
                    if (grInfo.selMinTime.Year >= 2000)
                        if (scaleXmin == double.MinValue && scaleXmax == double.MinValue)
                        {
                            this.ZedGraf.GraphPane.XAxis.Scale.Min = new XDate(grInfo.selMinTime);
                            this.ZedGraf.GraphPane.XAxis.Scale.Max = new XDate(grInfo.selMaxTime);
                        }
                }
                // The message is centred on the current X and Y scale ranges. AxisChange runs
                // again afterwards so the scroll limits follow the scale that was just set.
                if (drawLoadMessage)
                {
                    DrawLoadMessage((this.ZedGraf.GraphPane.XAxis.Scale.Max + this.ZedGraf.GraphPane.XAxis.Scale.Min) / 2, (this.ZedGraf.GraphPane.YAxis.Scale.Max + this.ZedGraf.GraphPane.YAxis.Scale.Min) / 2);
                }
                AxisChange();
            }
            SelectedRefresh();
            ZedGraf.Refresh();
            // DrawLoadMessage adds text only when load is false, so a chart shows either the
            // message or a reload, never both.
            if (load)
            {
                this.ReloadData(true);
            }
            // Pairs with the SuspendLayout call made before the panes and curves were built.
            ZedGraf.ResumeLayout();
        }

        /// <summary>
        /// Six step buttons are enabled or disabled. The next/previous curve buttons stay usable
        /// and only switch between the expand arrows and the plain arrows.
        /// </summary>
        void SetCursorButtons(bool enabled)
        {
            BLeft.Enabled = enabled;
            BRight.Enabled = enabled;
            BNextHigher.Enabled = enabled;
            BPrevHigher.Enabled = enabled;
            BNextLower.Enabled = enabled;
            BPrevLower.Enabled = enabled;
            BNextCurve.ImageOptions.SvgImage = GuiHelper.SvgFromBytes(enabled ? Icons.arrow_expand_up : Icons.arrow_up);
            BPrevCurve.ImageOptions.SvgImage = GuiHelper.SvgFromBytes(enabled ? Icons.arrow_expand_down : Icons.arrow_down);
        }

        /// <summary>
        /// Strips day names, shortens full month names, then drops one leading space, comma, dot
        /// and space in that order. "dddd, MMMM d, yyyy" becomes "MMM d, yyyy". The result is
        /// test-formatted on DateTime.MinValue; any exception, including a null input, sets the
        /// static TimeFormat to "F" instead.
        /// </summary>
        private static void SetTimeFormat(string f)
        {
            try
            {
                f = f.Replace("dddd", "").Replace("ddd", "").Replace("MMMM", "MMM");
                if (f.StartsWith(" "))
                    f = f.Substring(1);
                if (f.StartsWith(","))
                    f = f.Substring(1);
                if (f.StartsWith("."))
                    f = f.Substring(1);
                if (f.StartsWith(" "))
                    f = f.Substring(1);
                DateTime dt = DateTime.MinValue;
                dt.ToString(f);
                TimeFormat = f;
            }
            catch { TimeFormat = "F"; }
        }

        /// <summary>
        /// The warning appears only when a main form exists and its IsShowMaxCurvesWarning flag is
        /// set.
        /// </summary>
        private void ShowMaxCurvesWarning()
        {
            if (mainform != null)
            {
                if (mainform.IsShowMaxCurvesWarning)
                {
                    AdvancedMessageBox.Show(this, GlobalTR.MaximumNumberOfCurvesReached, GlobalTR.Warning,
                               MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// Every axis gets the same colours, 12 pt fonts and a MinSpace of 71. The unit is stored
        /// in Tag and then decides range, grid and label formatter. Units other than LOG, IO, the
        /// hair-space IO variant and (COS) keep the title set by the caller.
        /// </summary>
        private void SetNewAx(Axis ax, string jednotka)
        {
            ax.Tag = jednotka;
            ax.Title.FontSpec.Size = 12;
            ax.Scale.FontSpec.Size = 12;

            ax.Title.FontSpec.Fill.IsVisible = true;
            ax.Title.FontSpec.FontColor = ZedGraf.cFore;
            ax.Title.FontSpec.Fill.Color = ZedGraf.cBack;
            ax.Title.FontSpec.Fill.Type = FillType.Solid;

            ax.Scale.FontSpec.FontColor = ZedGraf.cFore;
            ax.MajorGrid.Color = ZedGraf.cFore;
            ax.MajorTic.Color = ZedGraf.cFore;
            ax.MinorGrid.Color = ZedGraf.cFore;
            ax.MinorTic.Color = ZedGraf.cFore;
            ax.Color = ZedGraf.cFore;
            ax.MinSpace = 71;

            // The LOG axis is hidden and fixed to 0–100.
            if (jednotka == "LOG")
            {
                ax.Title.Text = "[LOG]";
                ax.IsVisible = false;

                ax.Scale.Min = 0;
                ax.Scale.Max = 100;
            }
            else if (jednotka == "IO")
            {
                ((GapLabel)ax.Title).Gap = 0;
                // The IO axis has fixed steps of 1 from -1 to 22, with no grid or zero line, a
                // hidden title, a narrower MinSpace of 56 and its own label formatter.
                ax.Scale.MajorStep = 1;
                ax.Scale.Min = -1;
                ax.Scale.Max = 22;
                ax.MinorTic.IsAllTics = false;
                ax.MajorGrid.IsVisible = false;
                ax.MajorGrid.IsZeroLine = false;
                ax.Title.Text = "[IO]";
                ax.Title.IsVisible = false;
                ax.Scale.TextLabels = null;
                ax.ScaleFormatEvent += ZedGraphExtras.Format(Graf_ScaleFormatEventIO);
                ax.Scale.BaseTic = 0;
                ax.MinSpace = 56;
            }
            else if (jednotka == "IO\u200A")
            {
                // This unit is "IO" followed by a hair space. It is a separate unit from plain
                // "IO", with a dashed grid and the Graf_ScaleFormatEventIOn labels.
                ax.Scale.BaseTic = 0;
                ax.Scale.MajorStep = 1;
                ax.MinorTic.IsAllTics = false;
                ((GapLabel)ax.Title).Gap = -0.4f;
                ax.Title.Text = "[IO\u200A]";
                ax.MajorGrid.DashOn = 2;
                ax.MajorGrid.DashOff = 2;
                ax.MajorGrid.IsZeroLine = false;
                ax.ScaleFormatEvent += ZedGraphExtras.Format(Graf_ScaleFormatEventIOn);
            }
            else if (jednotka == "(COS)")
            {
                // (COS) axes use their own label formatter and suppress the zero line.
                ax.Title.Text = "[(COS)]";
                ((GapLabel)ax.Title).Gap = -0.4f;
                ax.MajorGrid.DashOn = 2;
                ax.MajorGrid.DashOff = 2;
                ax.ScaleFormatEvent += ZedGraphExtras.Format(Graf_ScaleFormatEventCos);
                ax.MajorGrid.IsZeroLine = false;
            }

            else if (jednotka == "s")
            {
                ((GapLabel)ax.Title).Gap = -0.4f;
                // Seconds axes get dashed grids and second-based labels but no scale-title
                // handler.
                ax.MajorGrid.DashOn = 2;
                ax.MajorGrid.DashOff = 2;
                ax.ScaleFormatEvent += ZedGraphExtras.Format(ax_ScaleFormatEventSeconds);
            }
            else
            {
                ((GapLabel)ax.Title).Gap = -0.4f;
                // Every other unit gets a dashed grid, the PF formatter only for "(PF)", and the
                // general formatter otherwise.
                ax.MajorGrid.DashOn = 2;
                ax.MajorGrid.DashOff = 2;
                if (jednotka == "(PF)")
                    ax.ScaleFormatEvent += ZedGraphExtras.Format(Graf_ScaleFormatEventPF);
                else
                    ax.ScaleFormatEvent += ZedGraphExtras.Format(Graf_ScaleFormatEvent);
                // Only this branch attaches Graf_ScaleTitleEvent, so the LOG, IO, (COS) and "s"
                // axes keep their titles unchanged.
                ax.ScaleTitleEvent += new Axis.ScaleTitleEventHandler(Graf_ScaleTitleEvent);
            }
        }

        /// <summary>
        /// The last pane in the list is made 15 units taller than its current rectangle. With
        /// DoAutoHide, X scale labels are hidden when the chart is 90 pixels high or less.
        /// </summary>
        private void Graf_Resize(object sender, EventArgs e)
        {
            setProgressBar();
            int count = this.ZedGraf.MasterPane.PaneList.Count;
            GraphPane gp = ZedGraf.MasterPane.PaneList[count - 1];
            gp.Rect = new RectangleF(gp.Rect.X, gp.Rect.Y, gp.Rect.Width, gp.Rect.Height + 15);
            if (DoAutoHide)
            {
                gp.XAxis.Scale.IsVisible = ZedGraf.Height > 90;
            }
        }

        /// <summary>
        /// For date X axes the scroll range follows the selection. When both ends are equal, the
        /// maximum is pushed out by one second so the range is never empty.
        /// </summary>
        private void AxisChange()
        {
            ZedGraf.AxisChange();
            if (ZedGraf.GraphPane.XAxis.Type == AxisType.Date)
            {
                ZedGraf.ScrollMaxX = new XDate((grInfo.selMaxTime == grInfo.selMinTime) ? grInfo.selMaxTime.AddSeconds(1) : grInfo.selMaxTime);
                ZedGraf.ScrollMinX = new XDate(grInfo.selMinTime);
            }
        }

        /// <summary>
        /// The text is added only to the main GraphPane. Its "LoadMessage" tag is what
        /// ClearLoadMessage looks it up by.
        /// </summary>
        private void DrawLoadMessage(double X, double Y)
        {
            if (!load)
            {
                TextObj t = new TextObj(GlobalTR.ClickOrAddNewCurveToReloadData, X, Y);
                t.Tag = "LoadMessage";
                t.FontSpec.Size = 18;
                t.FontSpec.IsBold = true;
                t.FontSpec.FontColor = Color.Red;
                t.FontSpec.Border.Color = ZedGraf.cFore;
                t.FontSpec.Fill.Color = ZedGraf.cBack;
                ZedGraf.GraphPane.GraphObjList.Add(t);
            }
        }

        private void ClearLoadMessage()
        {
            // The tag indexer returns null when no message is present, so calling this twice is
            // harmless.
            GraphObj g = ZedGraf.GraphPane.GraphObjList["LoadMessage"];
            if (g != null)
                ZedGraf.GraphPane.GraphObjList.Remove(g);
        }

        /// <summary>
        /// With a dock manager, the panel is found or created from the stored GUID bytes. Its ID is
        /// written back, ClosePanel is hooked, and the control is placed inside it. Without a dock
        /// manager, only the chart settings below are applied.
        /// </summary>
        private void setGraf(string panelText, DockManager dockmanager, ref byte[] panelGuidbytes)
        {
            DockManager = dockmanager;
            if (dockmanager != null)
            {
                DockPanel dockPanel = GuiHelper.AddPanel(dockmanager, panelGuidbytes, GuiHelper.GraphTag);
                panelGuidbytes = dockPanel.ID.ToByteArray();
                dockPanel.Text = panelText;
                dockPanel.ClosedPanel += new DockPanelEventHandler(ClosePanel);
                dockPanel.Show();
                Parent = dockPanel;
            }

            ZedGraf.MouseWheel += new MouseEventHandler(Graf_MouseWheel);
            ZedGraf.MasterPane.IsFontsScaled = false;
            ZedGraf.MasterPane.TitleGap = -0.25f;
            ZedGraf.MasterPane.Title.IsVisible = true;
            ZedGraf.MasterPane.Margin.All = 1;
            ZedGraf.MasterPane.Margin.Bottom = 16;
            ZedGraf.MasterPane.InnerPaneGap = 0.0f;
            this.AddScrollBar();

            ZedGraf.GraphPane.IsFontsScaled = false;
            ZedGraf.GraphPane.XAxis.Scale.FontSpec.Size = 12;
            ZedGraf.GraphPane.XAxis.Title.FontSpec.Size = 12;
            ZedGraf.GraphPane.YAxis.Title.FontSpec.Size = 12;
            ZedGraf.GraphPane.YAxis.Scale.FontSpec.Size = 12;
            ZedGraf.GraphPane.XAxis.MajorGrid.IsVisible = true;
            ZedGraf.GraphPane.XAxis.MajorGrid.DashOn = 2;
            ZedGraf.GraphPane.XAxis.MajorGrid.DashOff = 2;
            ZedGraf.GraphPane.YAxis.MajorGrid.IsVisible = true;
            ZedGraf.GraphPane.YAxis.MajorGrid.DashOn = 2;
            ZedGraf.GraphPane.YAxis.MajorGrid.DashOff = 2;
            ((GapLabel)ZedGraf.GraphPane.XAxis.Title).Gap = 0;
            ZedGraf.GraphPane.Legend.Position = LegendPos.InsideBotLeft;
            ZedGraf.GraphPane.Border.IsVisible = false;
            ZedGraf.GraphPane.Title.IsVisible = false;
            ZedGraf.GraphPane.Margin = new Margin() { Left = 0, Right = 0, Top = 8, Bottom = 0 };
            ZedGraf.GraphPane.YAxis.MinSpace = 71;
            ZedGraf.GraphPane.Y2Axis.MinSpace = 72;

            this.Dock = DockStyle.Fill;
            // MasterPane_AfterDraw runs after each master pane draw.
            ZedGraf.MasterPane.AddAfterDraw(MasterPane_AfterDraw);
        }
        /// <summary>
        /// Checked is set before the handler is attached, so the initial state does not fire
        /// chkHandler.
        /// </summary>
        private ToolStripMenuItem CreateChkItem(string text, EventHandler chkHandler, bool isChecked)
        {
            ToolStripMenuItem chk = new ToolStripMenuItem(text);
            chk.CheckOnClick = true;
            chk.Checked = isChecked;
            chk.CheckedChanged += chkHandler;

            return chk;
        }
        /// <summary>
        /// Only the main GraphPane is checked. One curve with FloatYArrayListPercent points is
        /// enough to return true.
        /// </summary>
        private bool IsPercent()
        {
            foreach (CurveItem curve in ZedGraf.GraphPane.CurveList)
            {
                if (curve.Points is FloatYArrayListPercent)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
