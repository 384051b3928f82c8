/*
 * Shows measurement curves on a ZedGraph chart inside a DevExpress user control, with time on the
 * X axis and one Y axis per unit, plus special "LOG" and "IO" axes. Curves enter through
 * Graf_Pridat_radu or Graf_Pridat_raduRolling, which reuse or create the Y axis whose Tag equals
 * the unit and then call SelectAx, which rotates that axis to position 0. Position 0 is the active
 * axis: zoom, pan, cursor readouts and MouseToCharPos all work in its units. Mouse, wheel and key
 * handlers keep up to two cursors in grdata.KurzorPos, and CursorsDraw redraws their lines and
 * labels as GraphObjList items tagged "Cursor". grInfo holds the available and selected time
 * ranges, which LimitScale, AxisChange and DateRefresh use to clamp the X scale and scroll range.
 * ReloadData runs a BackgroundWorker and keeps the chart disabled until every started worker has
 * completed.
 */
using ENVIS.Model;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZedGraph;

namespace QUADETOR.GUILib
{
	public partial class Graf : DevExpress.XtraEditors.XtraUserControl
	{
		protected static readonly ILog Log = LogManager.GetLogger(typeof(Graf));
		/// <summary>
		/// Shared generator that both colour finders use once every palette colour is taken; being
		/// static, it serves all instances.
		/// </summary>
		private static Random r = new Random();
		/// <summary>
		/// The X-axis width that the code treats as one second: getXText divides a time difference
		/// by it and multiplies by 1e7 TimeSpan ticks, while findX and Zoom use it as a match
		/// tolerance and as the smallest X span allowed when zooming in.
		/// </summary>
		const double second = 1.157401129603386e-5;
		/// <summary>
		/// Half-size in pixels of the square around the mouse that MouseOnKurzor and selectKurzor
		/// convert to chart coordinates to decide whether a cursor line is under the pointer.
		/// </summary>
		private const int pD = 6;
		/// <summary>
		/// IsSpace reports a gap for NovStateDB and SmlmnAllActDataDB records once readErrorCount
		/// exceeds this; it is static, so changing it affects every graph.
		/// </summary>
		public static byte ignoreReadErrorCountMax = 10;

		/// <summary>
		/// Searched in order by the static FindNewColor(List&lt;Color&gt;), which returns the first
		/// entry whose ARGB value no existing curve uses.
		/// </summary>
		public static Color[] CurvePalete = new Color[] { Color.Red, Color.Green, Color.Blue, Color.Brown, Color.Black, Color.DarkGoldenrod, Color.Purple, Color.Gold, Color.YellowGreen, Color.Chocolate, Color.Indigo, Color.DarkOrange, Color.Firebrick, Color.DarkCyan, Color.DarkSalmon, Color.BlueViolet };

		/// <summary>
		/// Set when AxisChange is called while the control is hidden; ZedGraf_Paint then repeats
		/// AxisChange at the next paint.
		/// </summary>
		bool needAxisChangeOnRedraw;
		/// <summary>
		/// Time of the last CursorsDraw run; calls that come less than 80 ms later return without
		/// drawing.
		/// </summary>
		private DateTime lt;
		/// <summary>
		/// Number of BackgroundWorkers started by ReloadData that have not completed; the loading
		/// state ends only when this falls to zero or below.
		/// </summary>
		private int bwcount;
		/// <summary>
		/// Chart-coordinate anchor taken when a right or middle press lands on the active Y axis;
		/// MouseMove pans that axis by the Y difference from it, and item_CheckedChanged reads its
		/// X.
		/// </summary>
		private PointPair point;
		private bool isYaxisMoved;
		private bool zoomedData;
		/// <summary>
		/// Holds the cursor positions, the index of the selected curve (selCurve, -1 for none) and
		/// Curve_X_Ax, which is true when the active Y axis rather than a curve is selected.
		/// </summary>
		public GrafData grdata;
		/// <summary>
		/// Holds the available range (minTime, maxTime), the selected range (selMinTime,
		/// selMaxTime) and GraphType, where 1 switches to the LimitScaleCBEMA limits and percent
		/// curves. The constructor does not create it; AxisChange, LimitScale and both curve-adding
		/// methods dereference it.
		/// </summary>
		public GrafInfo grInfo;

		/// <summary>
		/// Pomocná trída pro vyhledání X
		/// </summary>
		private class criteria
		{
			/// <summary>
			/// Holds an X value to match; findX compares only x.
			/// </summary>
			public double x;
			public double y;
			public criteria(double x, double y)
			{
				this.x = x;
				this.y = y;
			}

			public bool findX(PointPair p)
			{
				// Matches points whose X lies within one `second` either side, both ends
				// inclusive; for x = 100 any p.X from 100 - second to 100 + second matches.
				return ((x + second >= p.X) & (x - second <= p.X));
			}
		}

		private System.ComponentModel.IContainer components = null;
		private BarManager barManager1;
		private DevExpress.XtraBars.Bar bar1;
		private BarButtonItem BZoomPlus;
		private BarButtonItem BZoomMinus;
		private BarButtonItem BUndoZoom;
		private BarButtonItem barButtonItem4;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private DevExpress.XtraEditors.PanelControl panel;
		public ZedGraph.ZedGraphControl ZedGraf;
		private BarButtonItem BLeft;
		private BarButtonItem BRight;
		private BarButtonItem BundoAll;
		private BarButtonItem BPrint;
		private BarButtonItem BPageSetup;
		private DevExpress.XtraEditors.MarqueeProgressBarControl pb;
		private ContextMenuStrip cmLOG;
		public BarCheckItem BUpdate;
		public BarButtonItem BClear;

		/// <summary>
		/// Position in curveDataIO of the IO row whose curve is selected, or -1;
		/// Graf_ScaleFormatEventIO draws that row's label bold.
		/// </summary>
		private int IOSelected = -1;
		/// <summary>
		/// Wheel steps closer than 500 ms to the previous one reuse the zoom-stack entry pushed at
		/// the start of the burst, so one undo restores the whole burst.
		/// </summary>
		private DateTime LastZoomTime = DateTime.MinValue;
		/// <summary>
		/// Same idea for panning the active Y axis, with a 1200 ms window between zoom-stack
		/// pushes.
		/// </summary>
		private DateTime LastPanTime = DateTime.MinValue;
		/// <summary>
		/// The context-menu state wanted when no load is running; MouseUp restores it after
		/// right-click handlers switch the menu off for a single click.
		/// </summary>
		private bool showCM = true;
		/// <summary>
		/// While false, the next mouse press or DateRefresh first resets the X scale to the
		/// selected range and sets this back to true.
		/// </summary>
		private bool load = true;
		/// <summary>
		/// Upper X and Y limits used by LimitScaleCBEMA and ResizeRegionCurve; ResizeRegionCurve
		/// rounds X up to a whole multiple of 3600.
		/// </summary>
		private PointD max = new PointD(3600, 200);

		public Graf()
		{
			InitializeComponent();
			Translate();
			BZoomMinus.ImageOptions.SvgImage = GuiHelper.SvgFromBytes(ResGraphics.Icons.magnify_minus_outline);
			BZoomPlus.ImageOptions.SvgImage = GuiHelper.SvgFromBytes(ResGraphics.Icons.magnify_plus_outline);
			BUndoZoom.ImageOptions.SvgImage = GuiHelper.SvgFromBytes(ResGraphics.Icons.magnify_remove_outline);
			BundoAll.ImageOptions.SvgImage = GuiHelper.SvgFromBytes(ResGraphics.Icons.magnify_scan);
			BPrint.ImageOptions.SvgImage = GuiHelper.SvgFromBytes(ResGraphics.Icons.printer);
			BPageSetup.ImageOptions.SvgImage = GuiHelper.SvgFromBytes(ResGraphics.Icons.printer_settings);
			BUpdate.ImageOptions.SvgImage = GuiHelper.SvgFromBytes(ResGraphics.Icons.cached);
			BClear.ImageOptions.SvgImage = GuiHelper.SvgFromBytes(ResGraphics.Icons.restart);
			// grdata must exist before setGraf and the handlers it wires, since most handlers read
			// it; grInfo is not created here and has to be assigned by the owner before curves are
			// added.
			grdata = new GrafData(0, false);
			setGraf();
			GraphPane pane = ZedGraf.GraphPane;
			// With a date axis every X value is an XDate number, so times from grInfo go through
			// XDate conversions everywhere else in the class.
			pane.XAxis.Type = AxisType.Date;
			pane.XAxis.Scale.FormatAuto = true;
			pane.XAxis.Title.Text = "GraphTime";
			// These gaps apply to bar curves, which Graf_Pridat_radu creates for collectionNum 2.
			pane.BarSettings.MinBarGap = 0f;
			pane.BarSettings.MinClusterGap = 0.12f;
		}

		/// <summary>
		/// Přeloží všechny pevně dané texty
		/// </summary>
		private void Translate()
		{
			this.bar1.Text = global::Resources.GlobalTR.Tools;
			this.BPageSetup.Caption = global::Resources.GlobalTR.PageSetup;
			this.barButtonItem4.Caption = global::Resources.GlobalTR.UnZoomAll;
			this.BLeft.Caption = global::Resources.GlobalTR.MoveLeft;
			this.BPrint.Caption = global::Resources.GlobalTR.Print;
			this.BRight.Caption = global::Resources.GlobalTR.MoveRight;
			this.BundoAll.Caption = global::Resources.GlobalTR.ZoomToOriginal;
			this.BUndoZoom.Caption = global::Resources.GlobalTR.UnZoom;
			this.BZoomMinus.Caption = global::Resources.GlobalTR.ZoomMINUS;
			this.BZoomPlus.Caption = global::Resources.GlobalTR.ZoomPLUS;
			this.BClear.Caption = global::Resources.GlobalTR.Clear;
			this.BUpdate.Caption = global::Resources.GlobalTR.Update;
		}
		#region Set Default Axis functions

		/// <summary>
		/// Picks 12-hour tick formats when the current culture's full date-time pattern contains
		/// 'h' but no 'H', as in "h:mm:ss tt". The settings go into the static
		/// ZedGraph.Scale.Default, so they are shared by every chart rather than by this instance
		/// alone.
		/// </summary>
		public static void SetDefaulTimeFormat()
		{
			string format = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.FullDateTimePattern;
			SetDefaulTimeFormat(format.Contains("h") && !format.Contains("H"));
		}

		private static void SetDefaulTimeFormat(bool APM)
		{

			ZedGraph.Scale.Default.RangeMonthMonth = 110;
			ZedGraph.Scale.Default.FormatYearYear = "yyyy";
			ZedGraph.Scale.Default.FormatYearMonth = "MMM.yyyy";
			ZedGraph.Scale.Default.FormatMonthMonth = "dd.MM.yy";
			ZedGraph.Scale.Default.FormatDayDay = "dd.MM.yy";

			// The two branches differ only in the hour pattern and the am/pm suffix; the
			// millisecond format is the same in both.
			if (APM)
			{
				ZedGraph.Scale.Default.FormatDayHour = "dd.MM hh:mmtt";
				ZedGraph.Scale.Default.FormatHourHour = "dd.MM hh:mmtt";
				ZedGraph.Scale.Default.FormatHourMinute = "hh:mmtt";
				ZedGraph.Scale.Default.FormatMinuteMinute = "hh:mm:sstt";
				ZedGraph.Scale.Default.FormatMinuteSecond = "hh:mm:sstt";
				ZedGraph.Scale.Default.FormatSecondSecond = "hh:mm:sstt";
				ZedGraph.Scale.Default.FormatMillisecond = "mm:ss.fff";
			}
			else
			{
				ZedGraph.Scale.Default.FormatDayHour = "dd.MM HH:mm";
				ZedGraph.Scale.Default.FormatHourHour = "dd.MM HH:mm";
				ZedGraph.Scale.Default.FormatHourMinute = "HH:mm";
				ZedGraph.Scale.Default.FormatMinuteMinute = "HH:mm:ss";
				ZedGraph.Scale.Default.FormatMinuteSecond = "HH:mm:ss";
				ZedGraph.Scale.Default.FormatSecondSecond = "HH:mm:ss";
				ZedGraph.Scale.Default.FormatMillisecond = "mm:ss.fff";
			}
		}

		/// <summary>
		/// The unit string is stored in Tag, which later code compares with "LOG" and "IO" and
		/// which Velicina and valAx use to choose an SI prefix. A LOG axis is hidden and fixed at
		/// 0–100, an IO axis shows one labelled row per integer, and any other axis gets a dashed
		/// grid with prefix-scaled labels and title.
		/// </summary>
		private void SetAx(Axis ax, string jednotka)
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
			if( jednotka == "LOG" )
			{
				ax.IsVisible = false;
				ax.Scale.Min = 0;
				ax.Scale.Max = 100;
			}
			else if( jednotka == "IO" )
			{
				ax.Title.Gap = 0.0f;
				ax.Scale.MajorStep=1;
				ax.Scale.Min=-1;
				ax.Scale.Max=18;
				ax.MinorTic.IsAllTics = false;
				ax.MajorGrid.IsVisible = false;
				ax.MajorGrid.IsZeroLine = false;
				ax.Title.Text = "[IO]";
				ax.Title.IsVisible=false;
				ax.Scale.TextLabels = null;
				ax.ScaleFormatEvent += ZedGraphExtras.Format(this.Graf_ScaleFormatEventIO);
				ax.Scale.BaseTic = 0;
				ax.MinSpace = 56;
			}
			else
			{
				ax.Title.Gap = -0.4f;
				ax.MajorGrid.IsVisible = true;
				ax.MajorGrid.DashOn = 2;
				ax.MajorGrid.DashOff = 2;
				ax.ScaleFormatEvent += ZedGraphExtras.Format(this.Graf_ScaleFormatEvent);
				ax.ScaleTitleEvent += this.Graf_ScaleTitleEvent;
			}
		}
		#endregion
		/// <summary>
		/// Distinct CurveData objects of the curves on the IO axis, in order of first appearance; a
		/// data object's index is the Y row CorrectIO assigns it, and the IO label and click
		/// handlers use the same index.
		/// </summary>
		private List<CurveData> curveDataIO = new List<CurveData>();

		/// <summary>
		/// Hides chart parts step by step as height falls: X labels need more than 90 px, legend
		/// 140, X title 160, pane title 180. At 150 px, X labels and legend stay visible while both
		/// titles are hidden.
		/// </summary>
		private void Graf_Resize(object sender, EventArgs e)
		{
			setProgressBar();
			ZedGraf.GraphPane.XAxis.Scale.IsVisible = ZedGraf.Height > 90;  
			ZedGraf.GraphPane.Legend.IsVisible = ZedGraf.Height > 140;
			ZedGraf.GraphPane.XAxis.Title.IsVisible = ZedGraf.Height > 160;
			ZedGraf.GraphPane.Title.IsVisible = ZedGraf.Height > 180;
		}

		public void AxisChange()
		{
			// ZedGraph needs a visible control to lay out axes, so a hidden control only records
			// the request and ZedGraf_Paint repeats it later.
			if( Visible )
			{
				needAxisChangeOnRedraw = false;
				ZedGraf.AxisChange();
				if( ZedGraf.GraphPane.XAxis.Type == AxisType.Date )
				{
					// When the selected start equals the end, one second is added so the scroll
					// range is never empty. grInfo times go through ToLocalTime before becoming
					// XDate values, as in SetXmax, LimitScale and DateRefresh.
					ZedGraf.ScrollMaxX = (double)new XDate( ( grInfo.selMaxTime == grInfo.selMinTime ? grInfo.selMaxTime.AddSeconds( 1 ) : grInfo.selMaxTime ).ToLocalTime() );
					ZedGraf.ScrollMinX = (double)new XDate( grInfo.selMinTime.ToLocalTime() );
				}
			}
			else
				needAxisChangeOnRedraw = true;
		}

		/// <summary>
		/// Takes the first and last point of each non-empty curve as its X extent, so it relies on
		/// points sorted by X. If every curve is empty, grInfo stays unchanged; equal ends are
		/// widened by 200 ms so the range has a length.
		/// </summary>
		public void SetTimeRangeByCurves(DateTimeKind kind)
		{
			int cnt;
			double minT = double.MaxValue;
			double maxT = double.MinValue;
			double x1, x2;
			foreach( CurveItem curve in ZedGraf.GraphPane.CurveList )
			{
				cnt = curve.Points.Count;
				if( cnt > 0 )
				{
					x1 = curve[0].X;
					x2 = curve[cnt - 1].X;
					if( x1 < minT )
						minT = x1;
					if( x2 > maxT )
						maxT = x2;
				}
			}
			if( minT != double.MaxValue )
			{
				DateTime startDat, endDat;
				startDat = ZedGraph.XDate.XLDateToDateTime( minT, kind );
				endDat = ZedGraph.XDate.XLDateToDateTime( maxT, kind );
				if( startDat == endDat )
					endDat = endDat.AddMilliseconds( 200 );
				grInfo.selMinTime = startDat;
				grInfo.selMaxTime = endDat;
			}
		}
		/// <summary>
		/// Shows the whole selected range on the X axis and then recalculates axes and scroll
		/// limits through AxisChange.
		/// </summary>
		public void SetXmax()
		{
			ZedGraf.GraphPane.XAxis.Scale.Min = XDate.DateTimeToXLDate( grInfo.selMinTime.ToLocalTime() );
			ZedGraf.GraphPane.XAxis.Scale.Max = XDate.DateTimeToXLDate( grInfo.selMaxTime.ToLocalTime() );
			this.AxisChange();
		}
		/// <summary>
		/// vytvoří graf a zformátuje osy
		/// </summary>
		public void setGraf()
		{
			// InitializeComponent disables ZedGraph's own wheel zoom, so wheel zooming goes
			// through this handler and Zoom.
			this.ZedGraf.MouseWheel += new MouseEventHandler(Graf_MouseWheel);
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
			ZedGraf.GraphPane.XAxis.Title.Gap=0;
		}
		private void setXAxisFormat()
		{
			
		}
		
		/// <summary>
		/// Only when the right click lands on a Y axis is the default menu replaced by
		/// axis-synchronising items, each carrying the clicked axis in Tag. SynchronizeZero and
		/// SynchronizeAx align to the active axis, so they are disabled when the clicked axis is
		/// the active one. Exceptions are logged and not rethrown.
		/// </summary>
		private void Graf_ContextMenuBuilder(ZedGraph.ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
		{
			try
			{
				object objectFound;
				YAxis yAxy;
				int index;
				bool found;
				Graphics graph = this.ZedGraf.CreateGraphics();
				try { found = this.ZedGraf.GraphPane.FindNearestObject((PointF)mousePt, graph, out objectFound, out index); }
				finally { if (graph != null) graph.Dispose(); }
				if (found && objectFound is YAxis)
				{
					menuStrip.Items.Clear();
					yAxy = (YAxis)objectFound;
					bool enabled = (yAxy != this.ZedGraf.GraphPane.YAxisList[0]);
					ToolStripItem tsi = menuStrip.Items.Add(global::Resources.GlobalTR.SynchronizeZero, null, this.SynchronizeZero_Click);
					tsi.Tag = yAxy;
					tsi.Enabled = enabled;
					tsi = menuStrip.Items.Add(global::Resources.GlobalTR.SynchronizeAx, null, this.SynchronizeAx_Click);
					tsi.Tag = yAxy;
					tsi.Enabled = enabled;
					menuStrip.Items.Add(global::Resources.GlobalTR.SynchronizeAllZero, null, this.SynchronizeAllZero_Click).Tag = yAxy;
					menuStrip.Items.Add(global::Resources.GlobalTR.SeparateAllAxis, null, this.Separate_Click);
					menuStrip.Items.Add(global::Resources.GlobalTR.AutoScaleAll, null, this.AutoScaleAll_Click);
					menuStrip.Items.Add(global::Resources.GlobalTR.AutoScale, null, this.AutoScale_Click).Tag = yAxy;
				}
			}
			catch (Exception ex)
			{
				Log.Error("Error in Graph\\Graf_ContextMenuBuilder", ex);
			}
		}

		private void item_CheckedChanged(object sender, EventArgs e)
		{
			if (sender is ToolStripMenuItem)
			{
				// An unchecked item sets zoomedData and refreshes from the anchor point's time; a
				// checked one reloads the full range.
				zoomedData = !((ToolStripMenuItem)sender).Checked;
				if (zoomedData)
					DateRefresh(new ZedGraph.XDate(point.X).DateTime.ToUniversalTime());
				else
					ReloadData();
			}
		}
		/// <summary>
		/// Shifts the clicked axis, keeping its span, so its zero lies at the same relative height
		/// as the active axis's zero. With the active axis at -10..30 (zero at 0.25 of its height)
		/// and the clicked one at 0..200, diff = 0.25 × 200 + 0 = 50, giving -50..150.
		/// </summary>
		private void SynchronizeZero_Click(object sender, EventArgs e)
		{
			if( sender is ToolStripItem && ( (ToolStripItem)sender ).Tag is YAxis )
			{
				YAxis changed = (YAxis)( (ToolStripItem)sender ).Tag;
				var diff = -ZedGraf.GraphPane.YAxisList[0].Scale.Min / ( ZedGraf.GraphPane.YAxisList[0].Scale.Max - ZedGraf.GraphPane.YAxisList[0].Scale.Min ) * ( changed.Scale.Max - changed.Scale.Min ) + changed.Scale.Min;
				changed.Scale.Max -= diff;
				changed.Scale.Min -= diff;
				Refresh();
			}
		}
		/// <summary>
		/// The clicked axis is the reference: posunY is minus the relative height of its zero, and
		/// every other visible axis is shifted so its minimum becomes posunY × its span. With the
		/// reference at -10..30, posunY = -0.25, so another axis at 0..200 moves by -50 to
		/// -50..150.
		/// </summary>
		private void SynchronizeAllZero_Click(object sender, EventArgs e)
		{
			if( sender is ToolStripItem && ( (ToolStripItem)sender ).Tag is YAxis )
			{
				YAxis changed = (YAxis)( (ToolStripItem)sender ).Tag;
				var posunY = changed.Scale.Min / ( changed.Scale.Max - changed.Scale.Min );
				double diff;
				foreach( YAxis ax in ZedGraf.GraphPane.YAxisList )
				{
					if( changed != ax && ax.IsVisible )
					{
						diff = posunY * ( ax.Scale.Max - ax.Scale.Min ) - ax.Scale.Min;
						ax.Scale.Min += diff;
						ax.Scale.Max += diff;
					}
				}
				Refresh();
			}
		}
		/// <summary>
		/// Copies the active axis's range exactly and then recalculates the axes.
		/// </summary>
		private void SynchronizeAx_Click(object sender, EventArgs e)
		{
			if( sender is ToolStripItem && ( (ToolStripItem)sender ).Tag is YAxis )
			{
				YAxis changed = (YAxis)( (ToolStripItem)sender ).Tag;
				changed.Scale.Max = ZedGraf.GraphPane.YAxisList[0].Scale.Max;
				changed.Scale.Min = ZedGraf.GraphPane.YAxisList[0].Scale.Min;
				AxisChange();
				Refresh();
			}
		}
		/// <summary>
		/// ResetAutoScale lets ZedGraph pick a new range; an IO axis is set back to step 1 because
		/// its row labels need a tic on each integer.
		/// </summary>
		private void AutoScale_Click(object sender, EventArgs e)
		{
			if( sender is ToolStripItem && ( (ToolStripItem)sender ).Tag is YAxis )
			{
				YAxis ax = (YAxis)( (ToolStripItem)sender ).Tag;
				using( Graphics graph = this.CreateGraphics() )
				{
					ax.ResetAutoScale( ZedGraf.GraphPane, graph );
					if( ax.Tag as string == "IO" )
						ax.Scale.MajorStep = 1;
				}
				CursorsDraw();
			}
		}
		/// <summary>
		/// Autoscales each visible axis, then widens every range to cnt times its span so each
		/// axis's data sits in its own band, the first visible axis at the top. With two axes and
		/// space 1, the first keeps its data in the upper half and the second in the lower half.
		/// When space is below 1, each band shrinks and the upper bands move down by (1 - space);
		/// with space 0.91 and two axes, the first band's top lands at 0.955 of the height.
		/// </summary>
		private void Separate_Click(object sender, EventArgs e)
		{
			YAxis ax;
			double range;
			// space drops by 0.03 per LogGroups entry and is 1 when LogGroups is null.
			float space = GrafFunctions.LogGroups == null ? 1 : 1 - GrafFunctions.LogGroups.Length * 0.03f;
			float move;

			using( Graphics graph = this.CreateGraphics() )
			{
				int cnt = ZedGraf.GraphPane.YAxisList.Count;
				List<YAxis> show = new List<YAxis>();
				for( int i = 0; i < cnt; i++ )
				{
					if( ZedGraf.GraphPane.YAxisList[i].IsVisible )
					{
						show.Add( ZedGraf.GraphPane.YAxisList[i] );
						ZedGraf.GraphPane.YAxisList[i].ResetAutoScale( ZedGraf.GraphPane, graph );
						if( ZedGraf.GraphPane.YAxisList[i].Tag as string == "IO" )
							ZedGraf.GraphPane.YAxisList[i].Scale.MajorStep = 1;
					}
				}
				cnt = show.Count;
				for( int i = 0; i < cnt; i++ )
				{
					ax = show[i];
					range = ax.Scale.Max - ax.Scale.Min;
					move = ( 1 - space ) * ( cnt - 1 );
					ax.Scale.Max += ( i * space + move ) * range;
					ax.Scale.Min -= ( cnt - 1 - i * space - move ) * range;
				}
				AxisChange();
			}
			Refresh();
		}
		/// <summary>
		/// Hidden axes keep their current scale; CursorsDraw then redraws the cursor labels for the
		/// new ranges.
		/// </summary>
		private void AutoScaleAll_Click(object sender, EventArgs e)
		{
			using( Graphics graph = this.CreateGraphics() )
			{
				foreach( YAxis ax in ZedGraf.GraphPane.YAxisList )
				{
					if( ax.IsVisible )
						ax.ResetAutoScale( ZedGraf.GraphPane, graph );
				}
			}
			CursorsDraw();
		}

		private void toolStrip_Click(object sender, EventArgs e)
		{
			// The clicked item's Tag must be a boxed byte, or the cast throws.
			ConfigShow((byte)((ToolStripItem)sender).Tag);
		}

		/// <summary>
		/// Shows the configuration of archive typ that is in force at the first cursor, for the
		/// record of the selected curve.
		/// </summary>
		private void ConfigShow(byte typ)
		{
			CurveData data = GetCurrentCurveData();
			if (data == null || grdata.KurzorPos.Count == 0)
				return;
			// The first cursor's chart X is turned back into a DateTime and passed through
			// ToUniversalTime, reversing the ToLocalTime applied when times become X values.
			DateTime time = new XDate(grdata.KurzorPos[0].X).DateTime.ToUniversalTime();
			GridFunctions.ConfigShow(FindForm(), data.measName, GetObjekt(time, typ) as QuadetorStructure, null);
		}

		/// <summary>
		/// Looks up with the selected curve's collectionNum as archive number and its measName;
		/// returns null when no curve is selected.
		/// </summary>
		public XPLiteObject GetObjekt(DateTime time)
		{
			CurveData data = GetCurrentCurveData();
			if (data != null)
				return GetObjekt(time, (byte)data.collectionNum, data.measName);
			return null;
		}

		/// <summary>
		/// Same as above but with the archive number given by the caller.
		/// </summary>
		public XPLiteObject GetObjekt(DateTime time, byte ArchNum)
		{
			CurveData data = GetCurrentCurveData();
			if (data != null)
				return GetObjekt(time, ArchNum, data.measName);
			return null;
		}

		private XPLiteObject GetObjekt(DateTime time, byte ArchNum, SmpMeasNameDB measName)
		{
			return null;
		}

		/// <summary>
		/// Returns null when grdata is missing, when the curve count is not above selCurve, or when
		/// the curve's Tag is not a CurveData.
		/// </summary>
		private CurveData GetCurrentCurveData()
		{
			if (grdata != null && ZedGraf.GraphPane.CurveList.Count > grdata.selCurve)
				return ZedGraf.GraphPane.CurveList[grdata.selCurve].Tag as CurveData;
			return null;
		}

		public void showMainAndHarm(int kurzorIndex)
		{
		}

		private void Graf_ScrollEvent(object sender, ScrollEventArgs e)
		{
			// Scrolling changes the visible range, so cursor labels are redrawn and the undo
			// buttons follow the zoom stack.
			CursorsDraw();
			BUndoZoom.Enabled = ZedGraf.GraphPane.IsZoomed;
			BundoAll.Enabled = BUndoZoom.Enabled;
		}

		private void Graf_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
		{
			setXAxisFormat();
			// After ZedGraph zooms every axis, the LOG axis returns to 0–100 and the IO axis to
			// integer rows, so neither of them zooms.
			setLogAxScaletodefault();
			setIOAxToDefault();
			CursorsDraw();
			BUndoZoom.Enabled = ZedGraf.GraphPane.IsZoomed;
			BundoAll.Enabled = BUndoZoom.Enabled;
		}

		private void setLogAxScaletodefault()
		{
			// The string indexer finds the axis by title, which the curve-adding methods set to
			// "[" + unit + "]".
			YAxis ax = ZedGraf.GraphPane.YAxisList["[LOG]"];
			if (ax != null)
			{
				ax.Scale.Min = 0;
				ax.Scale.Max = 100;
			}
		}

		/// <summary>
		/// Ends any cursor drag and Y-axis pan and restores the context-menu setting; returning
		/// false lets ZedGraph carry on with its default handling.
		/// </summary>
		private bool Graf_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			if (grdata == null)
				return false;
			isYaxisMoved = false;
			ZedGraf.IsShowContextMenu = showCM;
			grdata.kurzorXMoved = -1;
			grdata.kurzorYMoved = -1;
			return false;
		}

		public void setRange(SmpMeasNameDB measName, int xpcolnum)
		{
			DateTime minDate = default(DateTime);
			DateTime maxDate = default(DateTime);
			if (grInfo.minTime > minDate | grInfo.minTime.Ticks == 0)
				grInfo.minTime = minDate;
			if (grInfo.maxTime < maxDate | grInfo.maxTime.Ticks == 0)
				grInfo.maxTime = maxDate;
			// Keeps the selection inside the available range; an end lying beyond one bound is
			// moved to the opposite bound. With range 10..20 and selection 2..5, selMin becomes 10
			// and selMax 20, so the whole range is shown.
			if (grInfo.minTime > grInfo.selMinTime)
				grInfo.selMinTime = grInfo.minTime;
			if (grInfo.minTime > grInfo.selMaxTime)
				grInfo.selMaxTime = grInfo.maxTime;
			if (grInfo.maxTime < grInfo.selMaxTime)
				grInfo.selMaxTime = grInfo.maxTime;
			if (grInfo.maxTime < grInfo.selMinTime)
				grInfo.selMinTime = grInfo.minTime;
		}

		private void ClosePanel(object sender, DockPanelEventArgs e)
		{
			// Closing the dock panel goes through RemovePanel, which does nothing here and exists
			// for derived classes to override.
			RemovePanel((DockPanel)sender);
		}

		public virtual void RemovePanel(DockPanel panel)
		{
		}

		/// <summary>
		/// Makes the axis at index the active one by rotating YAxisList: the last axis moves to the
		/// front (count - index) times, and every curve's YAxisIndex is remapped by the same
		/// rotation. For [A,B,C,D] and index 2, the list becomes [C,D,A,B] and curve indices map as
		/// (i + 4 - 2) % 4, so C goes 2→0 and A goes 0→2. Index 0, an index out of range and the
		/// LOG axis are ignored.
		/// </summary>
		public void SelectAx(int index)
		{
			if (index <= 0)
				return;
			YAxisList axes = ZedGraf.GraphPane.YAxisList;
			CurveList curves = ZedGraf.GraphPane.CurveList;
			if (axes.Count <= index || (string)axes[index].Tag == "LOG" || index == 0)
				return;
			axes[0].MajorGrid.IsVisible = false;
			for (int i = 0; i < axes.Count - index; i++)
			{
				axes.Insert(0, axes[axes.Count - 1]);
				axes.RemoveAt(axes.Count - 1);
			}
			for (int i = 0; i < curves.Count; i++)
				curves[i].YAxisIndex = (curves[i].YAxisIndex + axes.Count - index) % axes.Count;
			// Only the active axis draws a major grid, and the IO axis never does.
			if ((string)axes[0].Tag != "IO")
				axes[0].MajorGrid.IsVisible = true;
			AxisChange();
			SelectedRefresh();
		}

		/// <summary>
		/// Rotates the axis list one step (last to front when left, front to back otherwise) and
		/// remaps curve indices to match. The step repeats while LOG is in front, so LOG never
		/// becomes active; when LOG is the only axis, only Curve_X_Ax is cleared.
		/// </summary>
		public virtual void SelectNext(bool left)
		{
			YAxisList axes = ZedGraf.GraphPane.YAxisList;
			CurveList curves = ZedGraf.GraphPane.CurveList;
			if ((string)axes[0].Tag == "LOG" & axes.Count == 1)
				grdata.Curve_X_Ax = false;
			else
			{
				do
				{
					axes[0].MajorGrid.IsVisible = false;
					if (left)
					{
						axes.Insert(0, axes[axes.Count - 1]);
						axes.RemoveAt(axes.Count - 1);
						for (int i = 0; i < curves.Count; i++)
						{
							if (curves[i].YAxisIndex == axes.Count - 1)
								curves[i].YAxisIndex = 0;
							else
								curves[i].YAxisIndex++;
						}
					}
					else
					{
						axes.Add(axes[0]);
						axes.RemoveAt(0);
						for (int i = 0; i < curves.Count; i++)
						{
							if (curves[i].YAxisIndex == 0)
								curves[i].YAxisIndex = axes.Count - 1;
							else
								curves[i].YAxisIndex--;
						}
					}
					if (axes[0].Title.Text != "[IO]")
						axes[0].MajorGrid.IsVisible = true;
				} while ((string)axes[0].Tag == "LOG");
			}
			AxisChange();
			SelectedRefresh();
		}

		/// <summary>
		/// Steps selCurve forward or back with wrap-around, trying at most one step per curve. It
		/// stops at the first visible curve that has a visible label, or at a visible IO curve
		/// whose data is in curveDataIO and whose label text is not empty, so hidden companion
		/// curves are skipped. If nothing qualifies, including an empty list, selCurve becomes -1.
		/// </summary>
		private void SelectNextCurve(bool right, bool moveCursor)
		{
			grdata.Curve_X_Ax = false;
			bool found = false;
			CurveList curves = ZedGraf.GraphPane.CurveList;
			for (int i = 0; i < curves.Count; i++)
			{
				if (right)
					grdata.selCurve++;
				else
					grdata.selCurve--;
				if (grdata.selCurve < 0)
					grdata.selCurve = curves.Count - 1;
				if (grdata.selCurve >= curves.Count)
				{
					if (curves.Count == 0)
						grdata.selCurve = -1;
					else
						grdata.selCurve = 0;
				}
				CurveItem curve = curves[grdata.selCurve];
				if (curve.IsVisible)
				{
					if (curve.Label.IsVisible)
					{
						found = true;
						break;
					}
					for (int j = 0; j < curveDataIO.Count; j++)
					{
						if (curveDataIO[j] == curve.Tag && !string.IsNullOrEmpty(curve.Label.Text))
							found = true;
					}
					if (found)
						break;
				}
			}
			if (!found)
				grdata.selCurve = -1;
			else if (moveCursor && grdata.KurzorPos.Count > 0)
			{
				CurveItem curve = curves[grdata.selCurve];
				int index = FindPoint(curve.Points as PointPairList, grdata.KurzorPos[0].X);
				if (index > -1)
				{
					SelectAx(curve.YAxisIndex);
					MoveCursor(curve.Points[index], 0, 0, true);
				}
			}
			SelectedRefresh();
		}

		/// <summary>
		/// Returns the first point with X at or after the given X and at most the selected end
		/// time, with a finite Y. The point before it is returned instead when it is closer: for
		/// points at 1, 3 and 6 and X = 4, point 6 qualifies first but 3 is nearer, so index 1 is
		/// returned. Returns -1 when no point qualifies; points must be in ascending X.
		/// </summary>
		private int FindPoint(PointPairList points, double X)
		{
			double maxX = XDate.DateTimeToXLDate(grInfo.selMaxTime.ToLocalTime());
			for (int i = 0; i < points.Count; i++)
			{
				if (points[i].X >= X && points[i].X <= maxX && !double.IsNaN(points[i].Y) && !double.IsInfinity(points[i].Y))
				{
					if (i > 0 && Math.Abs(points[i - 1].X - X) < Math.Abs(points[i].X - X))
						return i - 1;
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Clears all bold labels and thick tics, then marks either the active axis (tic pen 2) or
		/// the selected curve's label (bold). For a selected IO curve it also records IOSelected
		/// and, when the IO scale reports overlapping labels, sets BaseTic to that row so its name
		/// is the one drawn.
		/// </summary>
		public virtual void SelectedRefresh()
		{
			CurveList curves = ZedGraf.GraphPane.CurveList;
			YAxisList axes = ZedGraf.GraphPane.YAxisList;
			for (int i = 0; i < curves.Count; i++)
			{
				if (curves[i].Label.FontSpec != null)
					curves[i].Label.FontSpec.IsBold = false;
			}
			for (int i = 0; i < axes.Count; i++)
				axes[i].MajorTic.PenWidth = 1;
			if (grdata.Curve_X_Ax)
			{
				if (axes.Count > 0)
					axes[0].MajorTic.PenWidth = 2;
				IOSelected = -1;
			}
			else if (grdata.selCurve >= 0 && curves.Count > grdata.selCurve)
			{
				if (curves[grdata.selCurve].Label.FontSpec != null)
					curves[grdata.selCurve].Label.FontSpec.IsBold = true;
				IOSelected = -1;
				for (int i = 0; i < curveDataIO.Count; i++)
				{
					if (curveDataIO[i] == curves[grdata.selCurve].Tag)
					{
						IOSelected = i;
						Axis ioAx = ZedGraf.GraphPane.YAxisList["[IO]"];
						if (ioAx != null && ioAx.Scale.isLabelOverlap)
							ioAx.Scale.BaseTic = i;
						break;
					}
				}
			}
			ZedGraf.Invalidate();
		}

		public virtual void save()
		{
		}

		private void Graf_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Keys are ignored while the loading bar is shown; Up and Down select the next or
			// previous curve and move the first cursor onto it.
			if (pb.Visible)
				return;
			switch (e.KeyCode)
			{
				case Keys.Up:
					SelectNextCurve(true, true);
					break;
				case Keys.Down:
					SelectNextCurve(false, true);
					break;
			}
		}

		/// <summary>
		/// With the axis selected, removes every curve on the active axis and then the axis itself;
		/// otherwise removes the selected curve. Axes left without curves are then removed, and if
		/// ClearYax closed the panel nothing more is done. Finally selCurve is clamped, stepped
		/// back off a curve with a hidden label, and the IO rows are renumbered.
		/// </summary>
		private void Delete()
		{
			CurveList curves = ZedGraf.GraphPane.CurveList;
			YAxisList axes = ZedGraf.GraphPane.YAxisList;
			if (curves.Count == 0)
				return;
			if (grdata.Curve_X_Ax)
			{
				if (axes.Count > 0)
				{
					int i = 0;
					// The index only advances when nothing was removed, because RemoveCurve
					// shrinks the list, sometimes by more than one curve.
					while (i < curves.Count)
					{
						if (curves[i].YAxisIndex == 0)
							RemoveCurve(curves[i]);
						else
							i++;
					}
					if (!ClearYax(0))
						return;
				}
			}
			else if (grdata.selCurve >= 0)
				RemoveCurve(curves[grdata.selCurve]);
			if (!ClearUnassignedYAx())
				return;
			if (grdata.selCurve >= curves.Count)
				grdata.selCurve = curves.Count - 1;
			if (grdata.selCurve >= 0 && !curves[grdata.selCurve].Label.IsVisible)
				grdata.selCurve--;
			CorrectIO();
			SelectedRefresh();
		}

		/// <summary>
		/// Removes the hidden companion curves first (see getAll), lets the CurveData clean itself
		/// up through Delete, then removes the curve.
		/// </summary>
		private void RemoveCurve(CurveItem curve)
		{
			if (curve == null)
				return;
			foreach (CurveItem item in getAll(curve))
				ZedGraf.GraphPane.CurveList.Remove(item);
			if (curve.Tag is CurveData)
				((CurveData)curve.Tag).Delete();
			ZedGraf.GraphPane.CurveList.Remove(curve);
		}

		/// <summary>
		/// Rebuilds curveDataIO from the curves on the IO axis and rewrites their Y values so each
		/// data object's curves sit on the row equal to its position. NaN points stay NaN to keep
		/// gaps, and curves whose first point is already on the right row are left as they are.
		/// After row 0 is deleted, the curves of the former row 1 are moved to Y = 0.
		/// </summary>
		private void CorrectIO()
		{
			int ioIndex = ZedGraf.GraphPane.YAxisList.IndexOf("[IO]");
			curveDataIO = new List<CurveData>();
			if (ioIndex >= 0)
			{
				CurveData data;
				int position;
				foreach (CurveItem curve in ZedGraf.GraphPane.CurveList)
				{
					if (curve.YAxisIndex == ioIndex && curve.Tag is CurveData)
					{
						data = curve.Tag as CurveData;
						position = curveDataIO.Count;
						for (int i = 0; i < curveDataIO.Count; i++)
						{
							if (curveDataIO[i] == data)
							{
								position = i;
								break;
							}
						}
						if (position == curveDataIO.Count)
							curveDataIO.Add(data);
						if (curve.Points != null && curve.Points.Count > 0 && curve.Points[0].Y != position)
						{
							for (int i = 0; i < curve.Points.Count; i++)
							{
								if (!double.IsNaN(curve.Points[i].Y))
									curve.Points[i].Y = position;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Moves the first cursor to the next point of the selected curve to the right or left
		/// within the selected time range, skipping NaN and infinite values, and makes the curve's
		/// axis active. With no usable selection it first picks a curve without moving the cursor;
		/// with no cursor it does nothing.
		/// </summary>
		public void MoveToNextPoint(bool right)
		{
			if (grdata.KurzorPos.Count > 0)
			{
				CurveList curves = ZedGraf.GraphPane.CurveList;
				if (grdata.selCurve < 0 || !curves[grdata.selCurve].IsVisible)
					SelectNextCurve(true, false);
				if (grdata.selCurve < 0)
					return;
				CurveItem curve = curves[grdata.selCurve];
				int count = curve.Points.Count;
				double cursorX = grdata.KurzorPos[0].X;
				double minX = XDate.DateTimeToXLDate(grInfo.selMinTime.ToLocalTime());
				double maxX = XDate.DateTimeToXLDate(grInfo.selMaxTime.ToLocalTime());
				SelectAx(curve.YAxisIndex);
				if (right)
				{
					for (int i = 0; i < count; i++)
					{
						if (curve.Points[i].X > cursorX && curve.Points[i].X <= maxX && !double.IsNaN(curve.Points[i].Y) && !double.IsInfinity(curve.Points[i].Y))
						{
							MoveCursor(curve.Points[i], 0, 0, true);
							return;
						}
					}
				}
				else
				{
					for (int i = count - 1; i >= 0; i--)
					{
						if (curve.Points[i].X < cursorX && curve.Points[i].X >= minX && !double.IsNaN(curve.Points[i].Y) && !double.IsInfinity(curve.Points[i].Y))
						{
							MoveCursor(curve.Points[i], 0, 0, true);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes every axis that no curve's YAxisIndex points at; false from ClearYax means the
		/// last axis is gone and the panel was closed, so the caller stops.
		/// </summary>
		private bool ClearUnassignedYAx()
		{
			bool used;
			for (int i = 0; i < ZedGraf.GraphPane.YAxisList.Count; i++)
			{
				used = false;
				for (int j = 0; j < ZedGraf.GraphPane.CurveList.Count; j++)
				{
					if (i == ZedGraf.GraphPane.CurveList[j].YAxisIndex)
					{
						used = true;
						break;
					}
				}
				if (!used && !ClearYax(i))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Removes the axis and decrements YAxisIndex of curves above it so they keep pointing at
		/// the same axes. If no axis remains, the hosting DockPanel two parents up is handed to
		/// RemovePanel and false is returned. When the active axis was removed, a LOG axis that
		/// ends up in front is rotated away if others exist, and the new front axis gets its grid.
		/// </summary>
		private bool ClearYax(int YaxIndex)
		{
			CurveList curves = ZedGraf.GraphPane.CurveList;
			YAxisList axes = ZedGraf.GraphPane.YAxisList;
			axes.RemoveAt(YaxIndex);
			for (int i = 0; i < curves.Count; i++)
			{
				if (curves[i].YAxisIndex > YaxIndex)
					curves[i].YAxisIndex--;
			}
			if (axes.Count == 0)
			{
				RemovePanel(Parent.Parent as DockPanel);
				return false;
			}
			if (YaxIndex == 0)
			{
				if ((string)axes[0].Tag == "LOG" & axes.Count > 1)
					SelectNext(false);
				axes[0].MajorGrid.IsVisible = true;
			}
			return true;
		}

		/// <summary>
		/// While load is false, a press only resets the range through DateRefresh. A left press
		/// first marks a cursor under the pointer for dragging, then selects a curve from the
		/// legend, selects the active axis left of the chart (a double-click on another axis makes
		/// it active), adds a cursor on a double-click in the chart, or otherwise selects the IO
		/// row under the pointer. Right and middle presses start panning the active axis or toggle
		/// a curve from the legend. False is always returned so ZedGraph's own handling continues.
		/// </summary>
		private bool Graf_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			if (grInfo == null)
				return false;
			if (!load)
			{
				DateRefresh(grInfo.selMinTime);
				return false;
			}
			RectangleF legendRect = ZedGraf.GraphPane.Legend.Rect;
			int index;
			if (e.Button == MouseButtons.Left & ZedGraf.GraphPane.YAxisList.Count > 0)
			{
				selectKurzor(e.Location);
				if (ZedGraf.GraphPane.Legend.FindPoint((PointF)e.Location, ZedGraf.GraphPane, 1f, out index))
				{
					if (index < ZedGraf.GraphPane.CurveList.Count)
					{
						grdata.Curve_X_Ax = false;
						grdata.selCurve = index;
						SelectedRefresh();
					}
				}
				else if (e.X < ZedGraf.GraphPane.Chart.Rect.Left)
				{
					if (!grdata.Curve_X_Ax)
					{
						grdata.Curve_X_Ax = true;
						SelectedRefresh();
					}
					if (e.Clicks == 2)
					{
						object nearest;
						using (Graphics graph = this.CreateGraphics())
						{
							ZedGraf.GraphPane.FindNearestObject((PointF)e.Location, graph, out nearest, out index);
						}
						if (nearest is YAxis && index > -1)
							SelectAx(index);
					}
				}
				else if (ZedGraf.GraphPane.Chart.Rect.Contains((PointF)e.Location) && e.Clicks == 2)
					AddCursor(e.Location);
				else if (grdata.kurzorXMoved < 0 && grdata.kurzorYMoved < 0)
				{
					if (curveDataIO != null)
					{
						Axis ioAx = ZedGraf.GraphPane.YAxisList["[IO]"];
						if (ioAx != null)
						{
							// The pointer's Y is mapped to an IO row value and rounded to the
							// nearest row: 1.4 selects row 1 and 1.6 row 2, and only values
							// between -0.5 and Count - 0.5 count.
							double pos = ioAx.Scale.ReverseTransform(e.Y);
							if (pos > -0.5 && pos < curveDataIO.Count - 0.5)
							{
								IOSelected = (int)(pos + 0.5);
								for (int i = 0; i < ZedGraf.GraphPane.CurveList.Count; i++)
								{
									if (curveDataIO[IOSelected] == ZedGraf.GraphPane.CurveList[i].Tag)
									{
										grdata.selCurve = i;
										break;
									}
								}
							}
						}
						ZedGraf.Invalidate();
					}
					if (grdata.Curve_X_Ax)
						grdata.Curve_X_Ax = false;
					SelectedRefresh();
				}
			}
			if (e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle)
			{
				if (ZedGraf.GraphPane.YAxisList.Count > 0)
				{
					if (e.X <= ZedGraf.GraphPane.Chart.Rect.Left)
					{
						object nearest;
						bool found;
						using (Graphics graph = this.CreateGraphics())
						{
							found = ZedGraf.GraphPane.FindNearestObject((PointF)e.Location, graph, out nearest, out index);
						}
						// Panning starts only on the active axis and never on the LOG axis.
						if (found && nearest == ZedGraf.GraphPane.YAxisList[0] && ZedGraf.GraphPane.YAxisList[0].Title.Text != "[LOG]")
						{
							grdata.Curve_X_Ax = true;
							SelectedRefresh();
							point = MouseToCharPos(e.Location);
							isYaxisMoved = true;
						}
					}
					else if (legendRect.Contains((PointF)e.Location) && ZedGraf.GraphPane.Legend.FindPoint((PointF)e.Location, ZedGraf.GraphPane, 1f, out index) && index < ZedGraf.GraphPane.CurveList.Count)
					{
						// The context menu is switched off for this click only; MouseUp restores
						// it from showCM.
						ZedGraf.IsShowContextMenu = false;
						CurveItem curve = ZedGraf.GraphPane.CurveList[index];
						CurveData data = curve.Tag as CurveData;
						// A LOG entry opens the log-group menu instead of hiding the curve.
						if (data != null && data.jednotka == "LOG")
							cmLOG.Show(System.Windows.Forms.Cursor.Position);
						else
						{
							// Hiding a curve also hides its companion curves, and the legend text
							// turns to cDis so the entry stays visible but greyed.
							bool visible = !curve.IsVisible;
							curve.IsVisible = visible;
							foreach (CurveItem item in getAll(curve))
								item.IsVisible = visible;
							curve.Label.FontSpec.FontColor = visible ? ZedGraf.cFore : ZedGraf.cDis;
						}
						ZedGraf.Invalidate();
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Adds one checkable item per log group, checked at first, with the group index in Tag,
		/// followed by a separator and two select items. Graf_Pridat_radu reads
		/// cmLOG.Items[i].Checked by group number, so the group items must come first and in group
		/// order.
		/// </summary>
		private void createLogMenu(ToolStripItemCollection col)
		{
			ToolStripMenuItem item;
			int count = GrafFunctions.LogGroups.Length;
			for (int i = 0; i < count; i++)
			{
				item = new ToolStripMenuItem(GrafFunctions.LogGroups[i].name);
				item.CheckOnClick = true;
				item.CheckStateChanged += new EventHandler(item_CheckStateChanged);
				item.Image = GrafFunctions.LogGroups[i].icon.ToBitmap();
				item.Checked = true;
				item.Tag = i;
				col.Add(item);
			}
			col.Add(new ToolStripSeparator());
			col.Add("SelectAll", null, new EventHandler(itemSelect_Click));
			col.Add("UnselectAll", null, new EventHandler(itemUnSelect_Click));
		}

		/// <summary>
		/// Shows or hides the LOG curves of the toggled group, then greys the LOG legend text if no
		/// group is left checked.
		/// </summary>
		private void item_CheckStateChanged(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item != null && item.Tag is int)
				changeLogCurveVisibility((int)item.Tag, item.Checked);
			GrayLog();
			ZedGraf.Refresh();
		}

		private void itemSelect_Click(object sender, EventArgs e)
		{
			foreach (ToolStripItem item in cmLOG.Items)
			{
				// The group items all come before the separator, so the loop stops there.
				if (item is ToolStripSeparator)
					return;
				if (item is ToolStripMenuItem)
					((ToolStripMenuItem)item).Checked = true;
			}
		}

		private void itemUnSelect_Click(object sender, EventArgs e)
		{
			foreach (ToolStripItem item in cmLOG.Items)
			{
				if (!(item is ToolStripSeparator) && item is ToolStripMenuItem)
					((ToolStripMenuItem)item).Checked = false;
			}
		}

		/// <summary>
		/// LOG legend entries are drawn in cDis when no group item is checked and in cFore
		/// otherwise.
		/// </summary>
		private void GrayLog()
		{
			bool noneChecked = true;
			CurveData data;
			foreach (ToolStripItem item in cmLOG.Items)
			{
				if (!(item is ToolStripSeparator) && item is ToolStripMenuItem && ((ToolStripMenuItem)item).Checked)
				{
					noneChecked = false;
					break;
				}
			}
			foreach (CurveItem curve in ZedGraf.GraphPane.CurveList)
			{
				data = curve.Tag as CurveData;
				if (data != null && data.jednotka == "LOG" && curve.Label.IsVisible)
					curve.Label.FontSpec.FontColor = noneChecked ? ZedGraf.cDis : ZedGraf.cFore;
			}
		}

		private void changeLogCurveVisibility(int log, bool visibility)
		{
			// LOG curves are matched by velicina, which Graf_Pridat_radu sets to the group index
			// as a string.
			string logName = log.ToString();
			CurveData data;
			foreach (CurveItem curve in ZedGraf.GraphPane.CurveList)
			{
				data = curve.Tag as CurveData;
				if (data != null && data.jednotka == "LOG" && data.velicina == logName)
					curve.IsVisible = visibility;
			}
		}

		/// <summary>
		/// Collects curves with hidden labels that belong with the given curve: other curves
		/// sharing the same CurveData instance, and, for a LOG curve, every hidden LOG curve with
		/// the same measName. Returns an empty list when the curve has no CurveData and null when
		/// the curve is null.
		/// </summary>
		private List<CurveItem> getAll(CurveItem curve)
		{
			if (curve == null)
				return null;
			List<CurveItem> result = new List<CurveItem>();
			CurveData itemData;
			CurveData data = curve.Tag as CurveData;
			if (data != null)
			{
				foreach (CurveItem item in ZedGraf.GraphPane.CurveList)
				{
					itemData = item.Tag as CurveData;
					if (!item.Label.IsVisible && itemData != null)
					{
						if ((itemData == data && item != curve) || (itemData.jednotka == "LOG" && data.jednotka == "LOG" && data.measName == itemData.measName))
							result.Add(item);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Each unit of value moves both edges 1/1200 of their distance toward the point, so the
		/// span becomes span × (1 - value / 1200) and the point keeps its relative position. A
		/// wheel delta of 120 shrinks the span by 10%, Zoom+ (600) halves it, and Zoom- (-1202)
		/// makes it about 2.0017 times wider. With the axis selected the active Y axis zooms;
		/// otherwise the X axis does, in log space for a log axis.
		/// </summary>
		private void Zoom(PointPair point, int value)
		{
			if (pb.Visible)
				return;
			if (ZedGraf.GraphPane.YAxisList.Count > 0)
			{
				// One zoom-stack entry per burst of steps closer than 500 ms apart.
				if ((DateTime.Now - LastZoomTime).TotalMilliseconds > 500)
				{
					ZedGraf.GraphPane.ZoomStack.Push(ZedGraf.GraphPane, ZoomState.StateType.WheelZoom);
					BUndoZoom.Enabled = ZedGraf.GraphPane.IsZoomed;
					BundoAll.Enabled = BUndoZoom.Enabled;
				}
				LastZoomTime = DateTime.Now;
				if (grdata.Curve_X_Ax)
				{
					double yMin = ZedGraf.GraphPane.YAxisList[0].Scale.Min;
					double yMax = ZedGraf.GraphPane.YAxisList[0].Scale.Max;
					yMin += (point.Y - yMin) * value / 1200d;
					yMax -= (yMax - point.Y) * value / 1200d;
					// Zooming in stops below a span of 2.5e-06 on Y; zooming out is never blocked.
					if (yMax - yMin < 2.5e-06 & value > 0)
						return;
					ZedGraf.GraphPane.YAxisList[0].Scale.Min = yMin;
					ZedGraf.GraphPane.YAxisList[0].Scale.Max = yMax;
				}
				else
				{
					double xMin = ZedGraf.GraphPane.XAxis.Scale.Min;
					double xMax = ZedGraf.GraphPane.XAxis.Scale.Max;
					if (ZedGraf.GraphPane.XAxis.Type == AxisType.Log)
					{
						xMin = Math.Log10(xMin);
						xMax = Math.Log10(xMax);
						double xPoint = Math.Log10(point.X);
						xMin += (xPoint - xMin) * value / 1200d;
						xMax -= (xMax - xPoint) * value / 1200d;
						xMin = Math.Pow(10, xMin);
						xMax = Math.Pow(10, xMax);
						// Going back from log space can give zero, which a log axis cannot show,
						// so the minimum is held above zero.
						if (xMin <= 0)
							xMin = double.Epsilon;
					}
					else
					{
						xMin += (point.X - xMin) * value / 1200d;
						xMax -= (xMax - point.X) * value / 1200d;
						if (xMax - xMin < second && value > 0)
							return;
					}
					ZedGraf.GraphPane.XAxis.Scale.Min = xMin;
					ZedGraf.GraphPane.XAxis.Scale.Max = xMax;
				}
				LimitScale();
				AxisChange();
				ZedGraf.Invalidate();
				CursorsDraw();
			}
		}

		private void Graf_MouseWheel(object sender, MouseEventArgs e)
		{
			Zoom(MouseToCharPos(e.Location), e.Delta);
		}

		/// <summary>
		/// For GraphType 1 the CBEMA limits apply. Otherwise, when the selection is not empty and
		/// starts in the year 2000 or later, the visible X range is only shrunk so it stays inside
		/// the selection. Cursor labels are redrawn in both cases.
		/// </summary>
		public void LimitScale()
		{
			if (grInfo.GraphType == 1)
				LimitScaleCBEMA();
			else if (grInfo.selMinTime < grInfo.selMaxTime)
			{
				if (grInfo.selMinTime.Year >= 2000)
				{
					double maxX = (double)new XDate(grInfo.selMaxTime.ToLocalTime());
					double minX = (double)new XDate(grInfo.selMinTime.ToLocalTime());
					if (maxX < ZedGraf.GraphPane.XAxis.Scale.Max)
						ZedGraf.GraphPane.XAxis.Scale.Max = maxX;
					if (minX > ZedGraf.GraphPane.XAxis.Scale.Min)
						ZedGraf.GraphPane.XAxis.Scale.Min = minX;
					setXAxisFormat();
				}
			}
			CursorsDraw();
		}

		private bool Graf_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			if (grdata == null)
				return false;
			Point mousePt = e.Location;
			// During a cursor drag the pointer is clamped to the chart rectangle; adding 0.9999
			// before truncating rounds a fractional left or top edge inward so the point stays
			// inside.
			if (grdata.kurzorXMoved >= 0 || grdata.kurzorYMoved >= 0)
			{
				RectangleF rect = ZedGraf.GraphPane.Chart.Rect;
				if (mousePt.X < rect.Left)
					mousePt.X = (int)(rect.Left + 0.9999);
				if (mousePt.X > rect.Right)
					mousePt.X = (int)rect.Right;
				if (mousePt.Y < rect.Top)
					mousePt.Y = (int)(rect.Top + 0.9999);
				if (mousePt.Y > rect.Bottom)
					mousePt.Y = (int)rect.Bottom;
				PointPair newValue = MouseToCharPos(mousePt);
				MoveCursor(newValue, grdata.kurzorXMoved, grdata.kurzorYMoved, false);
			}
			if (ZedGraf.GraphPane.YAxisList.Count > 0)
			{
				if (curveDataIO != null && curveDataIO.Count > 0)
				{
					Axis ioAx = ZedGraf.GraphPane.YAxisList["[IO]"];
					if (ioAx != null)
					{
						// With overlapping IO labels, the row under the pointer gets its name
						// shown; away from the rows the selected row's name is shown.
						ioAx.Scale.BaseTic = 0;
						if (ioAx.Scale.isLabelOverlap)
						{
							double pos = ioAx.Scale.ReverseTransform(mousePt.Y);
							if (pos > -0.5 && pos < curveDataIO.Count - 0.5)
								ioAx.Scale.BaseTic = (int)(pos + 0.5);
							else if (IOSelected > -1 && IOSelected < curveDataIO.Count)
								ioAx.Scale.BaseTic = IOSelected;
						}
					}
					ZedGraf.Invalidate();
				}
				// Over a cursor line the pointer becomes a hand and zoom is disabled; returning
				// true stops ZedGraph from starting its own drag.
				if (e.Button != MouseButtons.Left || grdata.kurzorXMoved != -1 || grdata.kurzorYMoved != -1)
				{
					if (MouseOnKurzor(mousePt))
					{
						ZedGraf.Cursor = Cursors.Hand;
						ZedGraf.IsEnableZoom = false;
						return true;
					}
					ZedGraf.IsEnableZoom = true;
				}
			}
			if (isYaxisMoved)
			{
				if ((DateTime.Now - LastPanTime).TotalMilliseconds > 1200)
				{
					ZedGraf.GraphPane.ZoomStack.Push(ZedGraf.GraphPane, ZoomState.StateType.Pan);
					BUndoZoom.Enabled = ZedGraf.GraphPane.IsZoomed;
					BundoAll.Enabled = BUndoZoom.Enabled;
				}
				LastPanTime = DateTime.Now;
				ZedGraf.IsShowContextMenu = false;
				// The anchor point is not updated, and MouseToCharPos uses the scale already
				// shifted by earlier moves, so each shift puts the anchor's value back under the
				// pointer.
				PointPair newPoint = MouseToCharPos(mousePt);
				ZedGraf.GraphPane.YAxisList[0].Scale.Min += point.Y - newPoint.Y;
				ZedGraf.GraphPane.YAxisList[0].Scale.Max += point.Y - newPoint.Y;
				LimitScale();
				CursorsDraw();
				ZedGraf.Invalidate();
			}
			return false;
		}

		/// <summary>
		/// cursorX names the cursor whose X changes and cursorY the one whose Y changes; -1 or an
		/// index out of range leaves that coordinate alone. With autoMove, a new X outside or
		/// within 5% of either edge centres the view on it with the same span, clamped to the
		/// selected time range: for a view of 0..100 and X = 97 the view becomes 47..147, or
		/// 20..120 if the selection ends at 120.
		/// </summary>
		public void MoveCursor(PointPair newValue, int cursorX, int cursorY, bool autoMove)
		{
			if (cursorX < grdata.KurzorPos.Count && cursorX > -1)
			{
				if (autoMove)
				{
					ZedGraph.Scale scale = ZedGraf.GraphPane.XAxis.Scale;
					double xMin = scale.Min;
					double range = scale.Max - xMin;
					double rightLimit = range * 0.95f + xMin;
					double leftLimit = range * 0.05f + xMin;
					if (newValue.X > rightLimit || newValue.X < leftLimit)
					{
						double maxTime = (double)new XDate(grInfo.selMaxTime.ToLocalTime());
						double minTime = (double)new XDate(grInfo.selMinTime.ToLocalTime());
						double newMin = newValue.X - range / 2;
						double newMax = newValue.X + range / 2;
						if (newMin < minTime)
						{
							scale.Min = minTime;
							scale.Max = minTime + range;
						}
						else if (newMax > maxTime)
						{
							scale.Min = maxTime - range;
							scale.Max = maxTime;
						}
						else
						{
							scale.Min = newMin;
							scale.Max = newMax;
						}
					}
				}
				grdata.KurzorPos[cursorX].X = newValue.X;
				showMainAndHarm(cursorX);
			}
			if (cursorY < grdata.KurzorPos.Count && cursorY > -1)
			{
				grdata.KurzorPos[cursorY].Y = newValue.Y;
				if (autoMove)
				{
					ZedGraph.Scale scale = ZedGraf.GraphPane.YAxis.Scale;
					float yMin = (float)scale.Min;
					float yMax = (float)scale.Max;
					float yRange = yMax - yMin;
					// A Y outside the active axis's range recentres that axis on it with the same
					// span.
					if (newValue.Y > yMax || newValue.Y < yMin)
					{
						scale.Min = newValue.Y - yRange / 2f;
						scale.Max = newValue.Y + yRange / 2f;
					}
				}
			}
			CursorsDraw();
		}

		/// <summary>
		/// The chart-coordinate box is built from the corners ±pD pixels around the pointer; screen
		/// Y grows downward, so the corner above the pointer has the larger value. Returns true
		/// when either cursor's X or Y falls strictly inside that box.
		/// </summary>
		private bool MouseOnKurzor(Point point)
		{
			if (grdata.KurzorPos.Count > 0)
			{
				PointPair upper = MouseToCharPos(new Point(point.X + pD, point.Y - pD));
				PointPair lower = MouseToCharPos(new Point(point.X - pD, point.Y + pD));
				PointPair first = grdata.KurzorPos[0];
				if ((first.X > lower.X & first.X < upper.X) | (first.Y > lower.Y & first.Y < upper.Y))
					return true;
				if (grdata.KurzorPos.Count > 1)
				{
					PointPair secondCursor = grdata.KurzorPos[1];
					if ((secondCursor.X > lower.X & secondCursor.X < upper.X) | (secondCursor.Y > lower.Y & secondCursor.Y < upper.Y))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// When both cursors are near the pointer, the second one wins for each coordinate it
		/// matches.
		/// </summary>
		private void selectKurzor(Point point)
		{
			PointPair upper = MouseToCharPos(new Point(point.X + pD, point.Y - pD));
			PointPair lower = MouseToCharPos(new Point(point.X - pD, point.Y + pD));
			grdata.kurzorXMoved = -1;
			grdata.kurzorYMoved = -1;
			if (grdata.KurzorPos.Count > 0)
			{
				if (grdata.KurzorPos[0].X > lower.X & grdata.KurzorPos[0].X < upper.X)
					grdata.kurzorXMoved = 0;
				if (grdata.KurzorPos[0].Y > lower.Y & grdata.KurzorPos[0].Y < upper.Y)
					grdata.kurzorYMoved = 0;
			}
			if (grdata.KurzorPos.Count > 1)
			{
				if (grdata.KurzorPos[1].X > lower.X & grdata.KurzorPos[1].X < upper.X)
					grdata.kurzorXMoved = 1;
				if (grdata.KurzorPos[1].Y > lower.Y & grdata.KurzorPos[1].Y < upper.Y)
					grdata.kurzorYMoved = 1;
			}
		}

		/// <summary>
		/// A third cursor clears both existing ones instead and disables the move buttons; those
		/// buttons are enabled only when GraphType is not 1.
		/// </summary>
		private void AddCursor(Point point)
		{
			if (grdata.KurzorPos.Count >= 2)
			{
				grdata.KurzorPos.Clear();
				grdata.kurzorXMoved = -1;
				grdata.kurzorYMoved = -1;
				showMainAndHarm(2);
				BLeft.Enabled = false;
				BRight.Enabled = false;
			}
			else
			{
				if (grInfo.GraphType != 1)
				{
					BLeft.Enabled = true;
					BRight.Enabled = true;
				}
				grdata.KurzorPos.Add(MouseToCharPos(point));
				showMainAndHarm(grdata.KurzorPos.Count - 1);
			}
			CursorsDraw();
		}

		/// <summary>
		/// Removes all objects tagged "Cursor" and redraws them: red lines for the first cursor and
		/// blue for the second, with time at the top edge and values at the right edge. With two
		/// cursors it adds the time difference and value difference near their midpoint. Value
		/// labels appear only on axes other than LOG and IO and only when the first cursor's Tag is
		/// not false; Hz readouts use at least four digits, and COS values get no difference label.
		/// </summary>
		private void CursorsDraw()
		{
			if (grdata == null)
				return;
			if ((DateTime.Now - lt).TotalMilliseconds < 80)
				return;
			lt = DateTime.Now;
			delObjByTag("Cursor");
			if (grdata.KurzorPos.Count > 0)
			{
				Axis yAx = ZedGraf.GraphPane.YAxis;
				string unit = Velicina(yAx);
				PointPair first = grdata.KurzorPos[0];
				double x1 = first.X;
				double y1 = first.Y;
				double x2 = 0;
				double y2 = 0;
				double xMin = ZedGraf.GraphPane.XAxis.Scale.Min;
				double xMax = ZedGraf.GraphPane.XAxis.Scale.Max;
				double yMin = ZedGraf.GraphPane.YAxis.Scale.Min;
				double yMax = ZedGraf.GraphPane.YAxis.Scale.Max;
				bool y1Visible = y1 >= yMin && y1 <= yMax;
				bool x1Visible = x1 >= xMin && x1 <= xMax;
				bool x2Visible = false;
				bool y2Visible = false;
				bool showValue = true;
				if (first.Tag is bool && !(bool)first.Tag)
					showValue = false;
				bool valueAx = yAx.Tag as string != "LOG" && yAx.Tag as string != "IO";
				if (x1Visible)
					addTextBox(getXText(x1, false), x1, yMax, "Cursor");
				int digits = GridFunctions.Digits;
				bool isCos = false;
				if (unit == "Hz" && digits <= 4)
					digits = 4;
				else if (unit == "(COS)")
					isCos = true;
				if (y1Visible & valueAx & showValue)
					addTextBox(GetCurVal(yAx, unit, y1, digits), xMax, y1, "Cursor");
				if (grdata.KurzorPos.Count > 1)
				{
					PointPair secondCursor = grdata.KurzorPos[1];
					x2 = secondCursor.X;
					y2 = secondCursor.Y;
					y2Visible = y2 >= yMin & y2 <= yMax;
					x2Visible = x2 >= xMin & x2 <= xMax;
					if (x2Visible)
						addTextBox(getXText(x2, false), x2, yMax, "Cursor");
					if (y2Visible & valueAx & showValue)
						addTextBox(GetCurVal(yAx, unit, y2, digits), xMax, y2, "Cursor");
					if (x1Visible | y1Visible)
					{
						Axis xAx = ZedGraf.GraphPane.XAxis;
						GraphPane pane = ZedGraf.GraphPane;
						// Refreshes the transform data so Transform and ReverseTransform match the
						// current scales before the midpoint labels are placed.
						xAx.Scale.SetupScaleData(pane, xAx);
						yAx.Scale.SetupScaleData(pane, yAx);
						RectangleF rect = ZedGraf.GraphPane.Chart.Rect;
						float left = rect.Left;
						// The midpoint is kept inside the chart less 62 px on the right and 16 px
						// at the top, but only when at least one cursor lies inside that limit, so
						// the label stays near the visible cursor.
						float right = rect.Right - 62;
						float top = rect.Top + 16;
						float bottom = rect.Bottom;
						if (right < left)
							right = left;
						if (top > bottom)
							top = bottom;
						float px1 = xAx.Scale.Transform(x1);
						float px2 = xAx.Scale.Transform(x2);
						float py1 = yAx.Scale.Transform(y1);
						float py2 = yAx.Scale.Transform(y2);
						float midX = (px2 + px1) / 2;
						float midY = (py2 + py1) / 2;
						if (midX < left && (px1 > left || px2 > left))
							midX = left;
						else if (midX > right && (px1 < right || px2 < right))
							midX = right;
						if (midY < top && (py1 > top || py2 > top))
							midY = top;
						else if (midY > bottom && (py1 < bottom || py2 < bottom))
							midY = bottom;
						if (y1Visible)
							addTextBox(getXText(x1 - x2, true), xAx.Scale.ReverseTransform(midX), y1, "Cursor");
						// The difference y2 - y1 is scaled with the same prefix as the axis
						// labels.
						if (x1Visible & valueAx && !isCos)
							addTextBox(QUADETORConvert.DoubleToString((float)valAx(yAx, (float)y2 - (float)y1), digits) + " " + unit, x1, yAx.Scale.ReverseTransform(midY), "Cursor");
					}
				}
				if (y1Visible)
					addLine(Color.Red, xMin, y1, xMax, y1, "Cursor");
				if (x1Visible)
					addLine(Color.Red, x1, yMin, x1, yMax, "Cursor");
				if (grdata.KurzorPos.Count > 1)
				{
					if (y2Visible)
						addLine(Color.Blue, xMin, y2, xMax, y2, "Cursor");
					if (x2Visible)
						addLine(Color.Blue, x2, yMin, x2, yMax, "Cursor");
				}
			}
			this.Refresh();
		}

		/// <summary>
		/// COS values go through CosFiToStr; every other value is scaled by the axis prefix before
		/// formatting.
		/// </summary>
		private string GetCurVal(Axis ax, string unit, double val, int digits)
		{
			return (unit == "(COS)" ? QUADETORConvert.CosFiToStr((float)val, digits) : QUADETORConvert.DoubleToString(valAx(ax, val), digits)) + " " + unit;
		}

		/// <summary>
		/// On a date axis a difference becomes ticks as value / second × 1e7, so 90 × second gives
		/// 900,000,000 ticks, i.e. 90 s; an absolute value uses the full "F" date-time pattern. On
		/// other axes the value is printed with four digits.
		/// </summary>
		private string getXText(double value, bool difference)
		{
			if (ZedGraf.GraphPane.XAxis.Type == AxisType.Date)
			{
				if (difference)
					return QUADETORConvert.TimeSpanToString(new TimeSpan((long)(value / second * 1e7)));
				return XDate.ToString(value, "F");
			}
			return QUADETORConvert.DoubleToString((float)value, 4);
		}

		private void addLine(Color color, double x1, double y1, double x2, double y2, string tag)
		{
			LineObj line = new LineObj(color, x1, y1, x2, y2);
			line.Line.Style = DashStyle.Custom;
			line.Line.DashOff = 2;
			line.Line.DashOn = 5;
			line.Tag = tag;
			// The tag lets delObjByTag remove all cursor objects before the next redraw.
			ZedGraf.GraphPane.GraphObjList.Add(line);
		}

		private void addTextBox(string text, double x, double y, string tag)
		{
			TextObj box = new TextObj(text, x, y);
			box.FontSpec.Border.Color = ZedGraf.cFore;
			box.FontSpec.FontColor = ZedGraf.cFore;
			box.FontSpec.Fill.Color = ZedGraf.cBack;
			box.Tag = tag;
			ZedGraf.GraphPane.GraphObjList.Add(box);
		}

		private void delObjByTag(string tag)
		{
			// The tag indexer returns one matching object at a time, so removal repeats until none
			// is left.
			while (ZedGraf.GraphPane.GraphObjList[tag] != null)
				ZedGraf.GraphPane.GraphObjList.Remove(ZedGraf.GraphPane.GraphObjList[tag]);
		}

		/// <summary>
		/// The active axis (position 0) provides Y, so cursor Y values are in its units and change
		/// meaning when another axis becomes active.
		/// </summary>
		private PointPair MouseToCharPos(Point point)
		{
			PointPair result = new PointPair();
			result.X = ZedGraf.GraphPane.XAxis.Scale.ReverseTransform(point.X);
			result.Y = ZedGraf.GraphPane.YAxis.Scale.ReverseTransform(point.Y);
			return result;
		}

		private PointF CharToMousePos(PointPair point)
		{
			return new PointF(ZedGraf.GraphPane.XAxis.Scale.Transform(point.X), ZedGraf.GraphPane.YAxis.Scale.Transform(point.Y));
		}

		/// <summary>
		/// Moves the selected start to newMinTime, clamped to at least minTime and at most one
		/// second before maxTime, and shifts the visible X range by the same XDate difference
		/// before reloading. If load was false, the X range is first reset to the selection.
		/// Returns true whenever load was false or the start changed, even when there are no axes
		/// to reload; a move from 10:00 to 10:30 shifts both scale ends by 30 minutes.
		/// </summary>
		public virtual bool DateRefresh(DateTime newMinTime)
		{
			if (grInfo == null)
				return false;
			if (grInfo.selMinTime != newMinTime | !load)
			{
				if (!load)
				{
					if (ZedGraf.GraphPane.XAxis.Type == AxisType.Date)
					{
						ZedGraf.GraphPane.XAxis.Scale.Min = (double)new XDate(grInfo.selMinTime.ToLocalTime());
						ZedGraf.GraphPane.XAxis.Scale.Max = (double)new XDate(grInfo.selMaxTime.ToLocalTime());
					}
					load = true;
				}
				if (ZedGraf.GraphPane.YAxisList.Count > 0)
				{
					if (grInfo.selMinTime != newMinTime)
					{
						if (grInfo.minTime > newMinTime)
							newMinTime = grInfo.minTime;
						if (grInfo.maxTime <= newMinTime)
							newMinTime = grInfo.maxTime.AddSeconds(-1);
						if (ZedGraf.GraphPane.XAxis.Type == AxisType.Date)
						{
							double shift = (double)new XDate(newMinTime) - (double)new XDate(grInfo.selMinTime);
							ZedGraf.GraphPane.XAxis.Scale.Min += shift;
							ZedGraf.GraphPane.XAxis.Scale.Max += shift;
						}
						grInfo.selMinTime = newMinTime;
					}
					ReloadData();
				}
				return true;
			}
			return false;
		}

		private void ReloadData()
		{
			if (grInfo == null)
				return;
			// The selection end is reset to the end of the available range before every reload.
			grInfo.selMaxTime = grInfo.maxTime;
			BackgroundWorker worker = new BackgroundWorker();
			worker.DoWork += new DoWorkEventHandler(bw_DoWork);
			worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
			worker.RunWorkerAsync();
			// The completed handler runs on the UI thread after this handler returns, so the
			// counter and loading state are in place before it can run.
			bwcount++;
			Loading(true);
		}

		/// <summary>
		/// Keeps the loading bar at half the chart width, centred in both directions.
		/// </summary>
		private void setProgressBar()
		{
			pb.Top = (ZedGraf.Height - pb.Height) / 2;
			pb.Width = ZedGraf.Width / 2;
			pb.Left = ZedGraf.Width / 4;
		}

		private void Loading(bool loading)
		{
			if (pb != null)
				pb.Visible = loading;
			// showCM keeps the wanted menu state so MouseUp does not re-enable the menu while
			// loading.
			showCM = !loading;
			ZedGraf.IsShowContextMenu = !loading;
			ZedGraf.Enabled = !loading;
		}

		/// <summary>
		/// Only the last running worker re-enables the chart, clamps and recalculates the scales,
		/// redraws cursors and calls save. Null references are logged at debug level; other errors
		/// are logged as errors.
		/// </summary>
		private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				bwcount--;
				if (bwcount <= 0)
				{
					Loading(false);
					Invalidate();
					LimitScale();
					AxisChange();
					AxisChange();
					Invalidate();
					CursorsDraw();
					save();
				}
				GC.Collect();
			}
			catch (NullReferenceException ex)
			{
				Log.Debug("NullReference exception in Graph/BackgroundWorker", ex);
			}
			catch (Exception ex)
			{
				Log.Error("Unsupported exception in Graph/BackgroundWorker", ex);
				Log.Debug(ex.Message, ex);
			}
		}

		private void bw_DoWork(object sender, DoWorkEventArgs e)
		{
		}

		/// <summary>
		/// Groups curves by the pair collectionNum and measName, in order of first appearance;
		/// curves without CurveData or with collectionNum 6 are left out.
		/// </summary>
		private List<List<CurveItem>> GetCurvesGroups()
		{
			List<List<CurveItem>> groups = new List<List<CurveItem>>();
			int groupIndex = -1;
			CurveData data, groupData;
			for (int i = 0; i < ZedGraf.GraphPane.CurveList.Count; i++)
			{
				groupIndex = -1;
				data = (CurveData)ZedGraf.GraphPane.CurveList[i].Tag;
				if (data != null && data.collectionNum != 6)
				{
					for (int j = 0; j < groups.Count; j++)
					{
						groupData = (CurveData)groups[j][0].Tag;
						if (data.collectionNum == groupData.collectionNum && data.measName == groupData.measName)
						{
							groupIndex = j;
							break;
						}
					}
					if (groupIndex == -1)
					{
						groupIndex = groups.Count;
						groups.Add(new List<CurveItem>());
					}
					groups[groupIndex].Add(ZedGraf.GraphPane.CurveList[i]);
				}
			}
			return groups;
		}

		/// <summary>
		/// Adds a line curve backed by a FloatYRollingList of the given capacity, with the same
		/// duplicate check, axis lookup, naming and colouring as Graf_Pridat_radu, but without
		/// range updates or special curve kinds. A duplicate (same measName, velicina and
		/// collectionNum) is selected instead and null is returned.
		/// </summary>
		public virtual CurveItem Graf_Pridat_raduRolling(CurveData Data, int capacity)
		{
			FloatYRollingList list = new FloatYRollingList(capacity);
			CurveData curveData;
			int index;
			CurveList curList;
			bool existsDifferentMeres;
			for (int i = 0; i < ZedGraf.GraphPane.CurveList.Count; i++)
			{
				curveData = (CurveData)ZedGraf.GraphPane.CurveList[i].Tag;
				if (curveData != null && curveData.measName == Data.measName && curveData.velicina == Data.velicina && curveData.collectionNum == Data.collectionNum)
				{
					grdata.selCurve = i;
					grdata.Curve_X_Ax = false;
					return null;
				}
			}
			index = -1;
			if (grInfo.GraphType != 1)
			{
				for (int i = 0; i < ZedGraf.GraphPane.YAxisList.Count; i++)
				{
					if ((string)ZedGraf.GraphPane.YAxisList[i].Tag == Data.jednotka)
					{
						index = i;
						break;
					}
				}
				if (index == -1)
				{
					index = ZedGraf.GraphPane.YAxisList.Add("[" + Data.jednotka + "]");
					SetAx(ZedGraf.GraphPane.YAxisList[index], Data.jednotka);
				}
			}
			else
			{
				index = 0;
			}
			curList = ZedGraf.GraphPane.CurveList;
			grdata.selCurve = curList.Count;
			grdata.Curve_X_Ax = false;
			existsDifferentMeres = false;
			for (int i = 0; i < curList.Count; i++)
			{
				if ((CurveData)curList[i].Tag != null && ((CurveData)curList[i].Tag).measName != Data.measName)
				{
					existsDifferentMeres = true;
					break;
				}
			}
			if (Data.userName == null)
				Data.userName = getName(Data, existsDifferentMeres);
			if (Data.colorDB == 0)
				Data.colorDB = this.FindNewColor(curList).ToArgb();
			CurveItem crv = ZedGraf.GraphPane.AddCurve(Data.userName + "[" + Data.jednotka + "]", list, Color.FromArgb(Data.colorDB), ZedGraph.SymbolType.VDash);
			((LineItem)crv).Line.IsOptimizedDraw = true;
			((LineItem)crv).Symbol.IsAntiAlias = false;
			((LineItem)crv).Symbol.Size = 2;
			LimitScale();
			crv.Label.FontSpec = new FontSpec();
			crv.Label.FontSpec.FontColor = ZedGraf.cFore;
			crv.Label.FontSpec.Fill.Color = ZedGraf.cBack;
			crv.Label.FontSpec.Border.IsVisible = false;
			crv.Tag = Data;
			crv.YAxisIndex = index;
			SelectAx(index);
			return crv;
		}
		
		/// <summary>
		/// Přidá křivku do grafu - popř. nastaví jako aktivní pokud už v grafu je
		/// </summary>
		/// <param name="Data">Data</param>
		/// <returns>Nová křivka, pokud byla přidána, jinak null</returns>
		public virtual CurveItem Graf_Pridat_radu(CurveData Data)
		{
			PointPairList list = new PointPairList();
			CurveData curveData;
			int index;
			CurveItem crv;
			Color c;
			// A curve already shown for the same measurement, quantity and collection is selected
			// instead of added again.
			for (int i = 0; i < ZedGraf.GraphPane.CurveList.Count; i++)
			{
				curveData = (CurveData)((ZedGraf.GraphPane.CurveList[i]).Tag);
				if (curveData != null && curveData.measName == Data.measName && curveData.velicina == Data.velicina && curveData.collectionNum == Data.collectionNum)
				{
					grdata.selCurve = i;
					grdata.Curve_X_Ax = false;
					return null;
				}
			}
			index = -1;
			// Each unit has a single axis found by its Tag; GraphType 1 puts everything on axis 0.
			if (grInfo.GraphType != 1)
			{
				//hledani os
				for (int i = 0; i < ZedGraf.GraphPane.YAxisList.Count; i++)
				{
					if (((string)ZedGraf.GraphPane.YAxisList[i].Tag) == Data.jednotka)
					{
						index = i;
						break;
					}
				}
				if (index == -1)
				{//vytvoření nové osy
					index = ZedGraf.GraphPane.YAxisList.Add("[" + Data.jednotka + "]");
					SetAx(ZedGraf.GraphPane.YAxisList[index], Data.jednotka);
				}
			}
			else
			{
				index = 0;
			}
			setRange(Data.measName, Data.collectionNum);
			if (grInfo.GraphType == 0)
				ZedGraf.GraphPane.XAxis.Title.Text = "GraphTime(" + grInfo.minTime.ToLocalTime().ToString("F") + " - " + grInfo.maxTime.ToLocalTime().ToString("F") + ")";
			CurveList curList = ZedGraf.GraphPane.CurveList;
			// selCurve is set to the current count before any curve is added, so it points at the
			// main curve added below.
			grdata.selCurve = curList.Count;
			grdata.Curve_X_Ax = false;
			// When curves from another measName are present, getName appends the record and object
			// so names stay distinct.
			bool existsDifferentMeres = false;
			for (int i = 0; i < curList.Count; i++)
			{
				if (((CurveData)curList[i].Tag) != null && ((CurveData)curList[i].Tag).measName != Data.measName)
				{
					existsDifferentMeres = true;
					break;
				}
			}
			if(Data.userName == null)
				Data.userName = getName( Data, existsDifferentMeres );
			if (Data.colorDB == 0)
			{
				c = this.FindNewColor(curList);
				Data.colorDB = c.ToArgb();
			}
			else
				c = Color.FromArgb(Data.colorDB);
			// GraphType 1 draws crosses without a line, labelled in percent. A LOG series adds one
			// curve per log group sharing one point list: group 2 carries the visible label, the
			// others have hidden labels, and each one's visibility follows its menu item.
			// collectionNum 2 becomes a bar curve, and anything else a thin line.
			if (grInfo.GraphType == 1)
			{
				crv = ZedGraf.GraphPane.AddCurve(Data.userName + "[%]", list, c, ZedGraph.SymbolType.XCross);
				((LineItem)crv).Symbol.Size = 5;
				((LineItem)crv).Line.IsVisible = false;
			}
			else if (Data.jednotka == "LOG")
			{
				Data.velicina = "2";
				crv = AddLogCurve(Data, list, true, index, ((ToolStripMenuItem)cmLOG.Items[2]).Checked);
				for (int i = 0; i < GrafFunctions.LogGroups.Length; i++)
				{
					if (i != 2)
					{
						CurveData newData = Data.Copy();
						newData.velicina = i.ToString();
						AddLogCurve(newData, list, false, index, ((ToolStripMenuItem)cmLOG.Items[i]).Checked);
					}
				}
			}
			else if (Data.collectionNum == 2)
			{
				var result = ZedGraf.GraphPane.AddBar(Data.userName + "[" + Data.jednotka + "]", list, c);
				result.Bar.Border.IsVisible = false;
				result.Bar.Border.Width = 2;
				result.Bar.Fill = new ZedGraph.Fill(c);
				crv = result;
			}
			else
			{
				crv = ZedGraf.GraphPane.AddCurve(Data.userName + "[" + Data.jednotka + "]", list, c, ZedGraph.SymbolType.VDash);
				((LineItem)crv).Line.IsOptimizedDraw = true;
				((LineItem)crv).Symbol.IsAntiAlias = false;
				((LineItem)crv).Symbol.Size = 2;
				// An IO curve is drawn as a wide line with a hidden label, plus an empty helper
				// curve with the same Data whose label text is not empty, which getAll and
				// RemoveCurve treat as its companion.
				if( Data.jednotka == "IO" )
				{
					((LineItem)crv).Line.IsOptimizedDraw = false;
					((LineItem)crv).Symbol.Size = 5;
					((LineItem)crv).Line.Width = 8;
					crv.Label.IsVisible = false;
					CurveItem cr = ZedGraf.GraphPane.AddCurve(Data.userName + "[" + Data.jednotka + "]1", new PointPairList(), c, ZedGraph.SymbolType.None);
					cr.Label.FontSpec = new FontSpec();
					cr.Label.IsVisible = false;
					cr.YAxisIndex = index;
					cr.Tag = Data;
				}
			}
			// crv is the main curve of whichever branch ran; its axis becomes active through
			// SelectAx.
			LimitScale();
			crv.Label.FontSpec = new FontSpec();
			crv.Label.FontSpec.FontColor = ZedGraf.cFore;
			crv.Label.FontSpec.Fill.Color = ZedGraf.cBack;
			crv.Label.FontSpec.Border.IsVisible=false;
			crv.Tag = Data;
			crv.YAxisIndex = index;
			SelectAx( index );
			return crv;
		}

		/// <summary>
		/// The symbol is an 18-px square filled with the tiled icon of the log group given by
		/// velicina.
		/// </summary>
		private CurveItem AddLogCurve(CurveData Data, PointPairList points,bool labelVisible,int index,bool curveVisible)
		{
			LineItem res;
			Image image;
			res = ZedGraf.GraphPane.AddCurve(Data.userName, points, Color.FromArgb(Data.colorDB), ZedGraph.SymbolType.None);
			image = GrafFunctions.LogGroups[GetLogIndex(Data.velicina)].icon.ToBitmap();
			res.Label.IsVisible = labelVisible;
			res.Line.IsVisible = true;
			res.Line.Width = 2;
			res.Symbol.Type = ZedGraph.SymbolType.Square;
			res.Symbol.Size = 18;
			res.Symbol.Border.Width = 1;
			res.Symbol.Fill = new Fill(image, WrapMode.Tile);
			res.Label.FontSpec = new FontSpec();
			res.Label.FontSpec.Border.IsVisible=false;
			res.Tag = Data;
			res.YAxisIndex = index;
			res.IsVisible = curveVisible;
			return res;
		}
		
		/// <summary>
		/// vrací veličinu z názvu osy
		/// </summary>
		/// <param name="axis"></param>
		/// <returns></returns>
		private string Velicina(Axis axis)
		{
			if (!(axis.Tag is string))
				return "";
			string ax = (string)axis.Tag;
			// Percent, degree, power-factor and flicker units and blank units are returned without
			// a prefix.
			if (ax.Contains("%") ||
				ax.Contains("°") ||
				ax == "(COS)" ||
				ax == "" ||
				ax == " " || ax == "  " ||
				ax == "(Pst/Plt)" ||
				ax == "(PF)")
				return ax;
			// The prefix follows the larger absolute scale end, so an axis from -2500 to 4000
			// labelled "V" gets "kV"; valAx must use the same thresholds so values match their
			// labels.
			double max = Math.Max( Math.Abs( axis.Scale.Min ), Math.Abs( axis.Scale.Max ) );
			if( max < 0.000001 )
				return ax;
			else if( max < 0.001 )
				return "µ" + ax;
			else if( max < 1 )
				return "m" + ax;
			else if( max > 999999995904 )
				return "T" + ax;
			else if( max > 1000000000 )
				return "G" + ax;
			else if( max > 1000000 )
				return "M" + ax;
			else if( max > 1000 )
				return "k" + ax;
			return ax;
		}

		/// <summary>
		/// Mirrors Velicina: with the axis at -2500..4000, 4000 becomes 4 so it reads 4 kV.
		/// </summary>
		private double valAx( Axis axis, double val )
		{
			if( !( axis.Tag is string ) )
				return val;
			string ax = (string)axis.Tag;
			if( ax.Contains( "%" ) ||
				ax.Contains( "°" ) ||
				ax == "(COS)" ||
				ax == "" ||
				ax == " " || ax == "  " ||
				ax == "(Pst/Plt)" ||
				ax == "(PF)" )
				return val;
			double max = Math.Max( Math.Abs( axis.Scale.Min ), Math.Abs( axis.Scale.Max ) );
			if( max < 0.000001 )
				return val;
			else if( max < 0.001 )
				return val * 1000000;
			else if( max < 1 )
				return val * 1000;
			else if( max > 999999995904 )
				return val / 999999995904;
			else if( max > 1000000000 )
				return val / 1000000000;
			else if( max > 1000000 )
				return val / 1000000;
			else if( max > 1000 )
				return val / 1000;
			return val;
		}

		/// <summary>
		/// Funkce volaná pro formátování a nastavování měřítka osy Y
		/// </summary>
		/// <param name="axis">aktuální osa</param>
		/// <returns>Název osy s textem popisujícím veličinu [u]</returns>
		private string Graf_ScaleTitleEvent(Axis axis)
		{
			return "[" + Velicina(axis) + "]";
		}

		/// <summary>
		/// Funkce volaná na každý popisek osy Y na zobrazovaném intervalu
		/// </summary>
		/// <param name="pane">panel grafu</param>
		/// <param name="axis">osa</param>
		/// <param name="val">hodnota</param>
		/// <param name="index">index v pozici</param>
		/// <param name="userBrush"></param>
		/// <param name="ignore"></param>
		/// <returns>námi nastavený formát čísla</returns>
		private string Graf_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index, ref Brush userBrush, ref bool ignore)
		{
			// Near-zero values use default formatting and others show at most four decimals; 2500
			// on a kV axis prints as "2.5".
			double value = valAx(axis, val);
			if (value < 0.0001 && value > -0.0001)
				return value.ToString();
			return value.ToString("0.####");
		}

		private string Graf_ScaleFormatEventIO(GraphPane pane, Axis axis, double val, int index, ref Brush userBrush, ref bool ignore)
		{
			// The selected row's label is bold. The data object's name is shown when labels do not
			// overlap, or for index 0 when they do; otherwise the label is "O" plus index + 1, and
			// it is empty for -1 or an index of 18 or more.
			axis.Scale.FontSpec.IsBold = (val == IOSelected);
			if( ( !axis.Scale.isLabelOverlap || index == 0 ) && curveDataIO != null && curveDataIO.Count > (int)val && val >= 0 )
				return curveDataIO[(int)val].userName;
			if( index == -1 )
				return "";
			if( index >= 18 )
				return "";
			return "O" + ( index + 1 ).ToString();
		}

		/// <summary>
		/// vrací minimální hodnotu v souboru
		/// </summary>
		/// <param name="points"></param>
		/// <returns></returns>
		private double minY(PointPairList points)
		{
			// An empty list gives NaN; NaN points never win the comparison, so a list of only NaN
			// gives double.MaxValue.
			if( points.Count == 0 )
				return double.NaN;
			double ret = double.MaxValue;
			foreach( PointPair b in points )
			{
				if( ret > b.Y )
					ret = b.Y;
			}
			return ret;
		}

		/// <summary>
		/// vrací maximální hodnotu v souboru
		/// </summary>
		/// <param name="points"></param>
		/// <returns></returns>
		private double maxY(PointPairList points)
		{
			// An empty list gives NaN; a list of only NaN points gives double.MinValue.
			if (points.Count == 0)
				return double.NaN;
			double ret = double.MinValue;
			foreach (PointPair b in points)
			{
				if (ret < b.Y)
					ret = b.Y;
			}
			return ret;
		}
		/// <summary>
		/// Vytvoří název křivky z informací v datech
		/// </summary>
		/// <param name="Data">data křivky</param>
		/// <returns>název křivky</returns>
		public static string getName(ENVIS.Model.CurveData data, bool showMeasure)
		{
			try
			{
				string str = "";
				if (data.jednotka == "LOG")
				{
					return "LOG";
				}
				// velicina is split at '['. One part gives a subgroup-qualified name, with a
				// "status" subgroup left out. Three parts are read as integers: index 5 on an
				// OPTOR device with last part 0 gives "F2." + subgroup + "2.1".
				string[] split = data.velicina.Split('[');
				if (split.Length != 0)
				{
					QuantityDescriptAttribute var = QuantityDescriptAttribute.GetQuantityDescriptAttribute(ArchDescriptionDB.GetArchiveType((byte)data.collectionNum, data.measName), split[0]);
					if (var == null)
						str = data.velicina;
					else if (var.subgroup == "Analog" && data.measName.identifyDB.Identifycation.isDeviceType(EDeviceType.UPSQ, EDeviceType.PQRLS, EDeviceType.PQRLS_VX, EDeviceType.PQI))
						str = QuantityDescriptAttribute.Translate(var.userName) + "." + QuantityDescriptAttribute.Translate("Temp");
					else if (split.Length == 1)
					{
						if (var.subgroup == null || var.subgroup == "")
							str = QuantityDescriptAttribute.Translate(var.userName);
						else
						{
							str = (var.subgroup == "status" ? "" : QuantityDescriptAttribute.Translate(var.subgroup) + ".") + QuantityDescriptAttribute.Translate(var.userName);
						}
					}
					else if (split.Length == 3)
					{
						int index = Convert.ToInt32(split[1]);
						int optorNumber = index / 4 + 1;
						if (data.measName.identifyDB.Identifycation.isDeviceType(EDeviceType.OPTOR))
							str = "F" + optorNumber + ".";
						else
							str = "";
						str = str + var.subgroup + (Convert.ToInt32(split[1]) % 4 + 1) + "." + (Convert.ToInt32(split[2]) + 1);
					}

				}
				if (str != "" & showMeasure)
					str = str + "(" + data.measName.RecordAndObject + ")";
				return str;
			}
			catch (Exception ex_)
			{
				// On any error the name is null; the callers only replace userName when it is
				// null.
				Log.Error("Error in grap.getName()", ex_);
				return null;
			}
		}
		/// <summary>
		/// A DOWNERROR quantity becomes the archive short name plus ".DERR". With prop set, the
		/// first property's name is used (collectionNum 5 keeps velicina); otherwise the archive
		/// type's property description names it and velicina is the fallback.
		/// </summary>
		public static string getName(ENVIS.Model.CurveData data)
		{
			try
			{
				if (data.velicina == "DOWNERROR")
					return ArchDescriptionDB.GetShortName((byte)data.collectionNum) + ".DERR";
				if (data.jednotka == "LOG")
					return "LOG";
				if (data.prop != null)
				{
					if (data.collectionNum == 5)
						return data.velicina;
					return data.prop.Props[0].GetUserName(false, false);
				}
				else
				{
					Type collectionType = ArchDescriptionDB.GetArchiveType((byte)data.collectionNum, data.measName);
					PropertyDescEx varr = PropertyDescEx.GetByName(data.velicina, collectionType);
					if (varr == null)
						return data.velicina;
					return varr.GetUserName(data.measName.identifyDB.Identifycation.isDeviceType(EDeviceType.UPSQ), (collectionType == typeof(SIMONArchiveMainDB) || collectionType.IsSubclassOf(typeof(SIMONArchiveMainDB))));
				}
			}
			catch (Exception ex_)
			{
				Log.Error("Error in grap.getName()", ex_);
			}
			return null;
		}

		/// <summary>
		/// Returns the first colour of the fixed list whose ARGB value no existing curve uses, or a
		/// random opaque RGB colour when all of them are taken.
		/// </summary>
		private Color FindNewColorOld(List<Color> colors)
		{
			Color[] colorsDefined = new Color[] { 
			Color.Green,
			Color.Blue,
			Color.Red,
			Color.DarkGreen,
			Color.DarkBlue,
			Color.DarkRed,
			Color.Purple,
			Color.Black,
			Color.YellowGreen, 
			Color.FromArgb(Color.Green.ToArgb()-16777216),
			Color.FromArgb(Color.Blue.ToArgb()-16777216),
			Color.FromArgb(Color.Red.ToArgb()-16777216),
			Color.FromArgb(Color.DarkGreen.ToArgb()-16777216), 
			Color.FromArgb(Color.DarkBlue.ToArgb()-16777216), 
			Color.FromArgb(Color.DarkRed.ToArgb()-16777216), 
			Color.FromArgb(Color.Purple.ToArgb()-16777216), 
			Color.FromArgb(Color.Black.ToArgb()-16777216), 
			Color.FromArgb(Color.YellowGreen.ToArgb()-16777216)};
			Color Result = Color.Empty;
			bool fined = false;
			for (int j = 0; j < colorsDefined.Length; j++)
			{
				int i;
				for (i = 0; i < colors.Count; i++)
				{
					if (colors[i].ToArgb() == colorsDefined[j].ToArgb())
						break;
				}
				if (i == colors.Count)
				{
					Result = colorsDefined[j];
					fined = true;
					break;
				}
			}
			if (!fined)
			{
				Result = Color.FromArgb((int)(byte)r.Next(0, 256), (int)(byte)r.Next(0, 256), (int)(byte)r.Next(0, 256));
			}
			return Result;
		}
		/// <summary>
		/// Collects every curve's colour, hidden companion curves included.
		/// </summary>
		private Color FindNewColor(CurveList curlist)
		{
			//vyhledavací pole křivek
			List<Color> list = new List<Color>();
			foreach (CurveItem curve in curlist)
				list.Add(curve.Color);
			return FindNewColorOld(list);
		}
		
		/// <summary>
		/// Převede hodnotu na celé kladné číslo nebo 0 [pro jiný než celý nebo kladné číslo především]
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		private int GetLogIndex(string str)
		{
			int ret=0;
			int.TryParse(str,out ret);
			// Values that fail to parse, are negative or are past the last log group map to group
			// 0, as does any value when LogGroups is null.
			if (ret < 0||GrafFunctions.LogGroups==null||ret>=GrafFunctions.LogGroups.Length)
				ret = 0;
			return ret;
		}
		
		private void JALTAROReload()
		{
		}
		private bool IsSpaceFi(CurveData Data,double fi1,double fi2)
		{
			// A jump of more than 300 between two numbers that are not NaN counts as a gap.
			return (Math.Abs(fi1 - fi2) > 300 && !double.IsNaN(fi1) && !double.IsNaN(fi2));
		}
		private bool IsSpace(QuadetorStructure oldArch, QuadetorStructure newArch)
		{
			return IsSpace(oldArch, newArch, true);
		}
		/// <summary>
		/// Decides whether a line should break between two consecutive records. There is no break
		/// before the first record, and there is always one between types where neither derives
		/// from the other. Simon records break on a configuration change, a power-fail flag (when
		/// checkPowerFail) or a time gap over 1.1 × RecInterval seconds + 0.2 s, measured from the
		/// later of the old record's endTime and key time. For RecInterval 60 the limit is 66.2 s;
		/// for -1 it is fixed at 0.42 s.
		/// </summary>
		private bool IsSpace(QuadetorStructure oldArch, QuadetorStructure newArch, bool checkPowerFail)
		{
			if (oldArch == null)
				return false;//first data
			if (oldArch.GetType() != newArch.GetType())
			{
				Type oldArchType = oldArch.GetType();
				Type newArchType = newArch.GetType();
				if (!(oldArchType.IsSubclassOf(newArchType) || newArchType.IsSubclassOf(oldArchType)))
					return true;
			}
			if (oldArch is SmpSimonMainDBBase)
			{
				SmpSimonMainDBBase oldData = oldArch as SmpSimonMainDBBase;
				SmpSimonMainDBBase newData = newArch as SmpSimonMainDBBase;
				if (newData.conf != oldData.conf)
					return true;
				if ((newData.flags & (int)SmpRecordFlags.PowerFailed) == 1)
					return checkPowerFail;
				else
				{
					long intervalTickyPlus;
					if (newData.conf.arcConfig.RecInterval == -1)
						intervalTickyPlus = 4200000L;
					else
						intervalTickyPlus = (long)(TimeSpan.TicksPerSecond * (long)newData.conf.arcConfig.RecInterval * 1.1 + 2000000);

					DateTime timeEnd = oldData.endTime < oldData.key.Time ? oldData.key.Time : oldData.endTime;
					long diff = (newData.key.Time - timeEnd).Ticks;
					if (diff < 0)
						diff = -diff;
					if (diff > intervalTickyPlus)
						return true;
				}
			}
			else if (oldArch is SmpArchiveSMProfileRecDB)
			{
				SmpArchiveSMProfileRecDB oldData = oldArch as SmpArchiveSMProfileRecDB;
				SmpArchiveSMProfileRecDB newData = newArch as SmpArchiveSMProfileRecDB;
				// Profile records break after more than 1 min 10 s between keys, PQ main records
				// after more than 11 minutes.
				if (newData.key.Time - oldData.key.Time > new TimeSpan(0, 1, 10))
					return true;
			}
			else if (oldArch is SmpArchivePQMainDB)
			{
				SmpArchivePQMainDB oldData = oldArch as SmpArchivePQMainDB;
				SmpArchivePQMainDB newData = newArch as SmpArchivePQMainDB;
				if (newData.key.Time - oldData.key.Time > new TimeSpan(0, 11, 0))
					return true;
			}
			else if (newArch is NovStateDB)
			{
				return (newArch as NovStateDB).readErrorCount > ignoreReadErrorCountMax;
			}
			else if (newArch is SmlmnAllActDataDB)
			{
				return (newArch as SmlmnAllActDataDB).readErrorCount > ignoreReadErrorCountMax;
			}
			return false;
		}

		public void ZmenseniPosuvniku(XPBaseCollection xPcol)
		{
			// When the query returned as many objects as its TopReturnedObjects limit, the time of
			// the last object caps selMaxTime, so the selection ends where the loaded data ends.
			if( xPcol.Count >= xPcol.TopReturnedObjects )
			{
				DateTime newTime;
				newTime = (DateTime)( ( (XPLiteObject)xPcol.BaseIndexer( xPcol.Count - 1 ) ).GetMemberValue( "key.Time" ) );
				if( newTime <= grInfo.selMaxTime )
					grInfo.selMaxTime = newTime;
			}
		}

		private XPBaseCollection CreateCollection(int xpcolnum, SmpMeasNameDB measName, object session )
		{
			return null;
		}
		private void barButtonItem3_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Undoes one zoom-stack step; both undo buttons stay enabled only while the pane is
			// still zoomed.
			ZedGraf.ZoomOut(ZedGraf.GraphPane);
			BUndoZoom.Enabled = ZedGraf.GraphPane.IsZoomed;
			BundoAll.Enabled = BUndoZoom.Enabled;
		}

		/// <summary>
		/// Zooms around the first cursor, clamped into the visible area, or around the centre of
		/// the view when there is no cursor; Zoom+ passes 600 to halve the span and Zoom- passes
		/// -1202 to make it about twice as wide.
		/// </summary>
		private void ZoomByCursor(bool plus)
		{
			if( grdata == null )
				return;
			PointPair point;
			GraphPane pane = ZedGraf.GraphPane;
			if( pane.YAxisList.Count > 0 )
			{
				if( grdata.KurzorPos.Count > 0 )
				{
					point = grdata.KurzorPos[0];
					if( point.X < pane.XAxis.Scale.Min ) point.X = pane.XAxis.Scale.Min;
					if( point.X > pane.XAxis.Scale.Max ) point.X = pane.XAxis.Scale.Max;
					if( point.Y < pane.YAxisList[0].Scale.Min ) point.Y = pane.YAxisList[0].Scale.Min;
					if( point.Y > pane.YAxisList[0].Scale.Max ) point.Y = pane.YAxisList[0].Scale.Max;
				}
				else
					point = new PointPair( ( pane.XAxis.Scale.Max + pane.XAxis.Scale.Min ) / 2, ( pane.YAxisList[0].Scale.Max + pane.YAxisList[0].Scale.Min ) / 2 );
			}
			else
				return;
			Zoom( point, plus ? 600 : -1202 );
		}

		private void BZoomPlus_ItemClick(object sender, ItemClickEventArgs e)
		{
			ZoomByCursor(true);
		}

		private void BZoomMinus_ItemClick(object sender, ItemClickEventArgs e)
		{
			ZoomByCursor(false);
		}

		private void barButtonItem3_ItemClick_1(object sender, ItemClickEventArgs e)
		{
			ZedGraf.ZoomOutAll(ZedGraf.GraphPane);
		}

		private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
		{
			MoveToNextPoint(false);
		}

		private void BRight_ItemClick(object sender, ItemClickEventArgs e)
		{
			MoveToNextPoint(true);
		}

		private void BPrint_ItemClick(object sender, ItemClickEventArgs e)
		{
			ZedGraf.DoPrint();
		}

		private void barButtonItem1_ItemClick_1(object sender, ItemClickEventArgs e)
		{
			ZedGraf.DoPageSetup();
		}

		private string XAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index, ref Brush userBrush, ref bool ignore)
		{
			return null;
		}

		private void ResizeRegionCurve()
		{
			// Rounds max.X up to a whole multiple of 3600: 5000 gives x = 4999 / 3600 + 1 = 2, so
			// 7200, and points 4 and 6 of the region curve, its right-hand ends, get tag "2h".
			int x = (int)( max.X - 1 ) / 3600 + 1 ;
			max.X = x * 3600;
			if( ZedGraf.GraphPane.CurveList["RegionsCurve"] != null )
			{
				ZedGraf.GraphPane.CurveList["RegionsCurve"].Points[4].X = max.X;
				ZedGraf.GraphPane.CurveList["RegionsCurve"].Points[6].X = max.X;
				ZedGraf.GraphPane.CurveList["RegionsCurve"].Points[4].Tag = x + "h";
				ZedGraf.GraphPane.CurveList["RegionsCurve"].Points[6].Tag = x + "h";
			}
			ZedGraf.ScrollMaxX = max.X;
			ZedGraf.ScrollMaxY = max.Y;
		}

		private void AddRegionCurve()
		{
			// The three labels are taken as the first three objects in GraphObjList, which the
			// ZOrder lines below rely on.
			ZedGraf.GraphPane.GraphObjList.Add( new TextObj( "ProhibitedRegion", 0.1, 160 ) );
			ZedGraf.GraphPane.GraphObjList.Add( new TextObj( "NoInterruption", 0.04, 92 ) );
			ZedGraf.GraphPane.GraphObjList.Add( new TextObj( "NoDamage", 0.3, 40 ) );
			ZedGraf.GraphPane.GraphObjList[0].ZOrder = ZOrder.E_BehindCurves;
			ZedGraf.GraphPane.GraphObjList[1].ZOrder = ZOrder.E_BehindCurves;
			ZedGraf.GraphPane.GraphObjList[2].ZOrder = ZOrder.E_BehindCurves;

			// The NaN point splits the outline into two polylines that share the fill.
			double[] x = {0.01,0.50,0.50, 10, 3600, double.NaN, 3600 , 10, 10, 0.50, 0.50, 0.02 , 0.02 };
			double[] y = {120 ,120 , 110 , 110, 110, double.NaN,   90 , 90, 80 , 80 , 70, 70,     0};

			PointPairList list = new PointPairList();
			for( int i = 0; i < x.Length; i++ )
				list.Add( x[i], y[i], "" );

			LineItem crv = ZedGraf.GraphPane.AddCurve( "RegionsCurve", list, ZedGraf.cFore, ZedGraph.SymbolType.None );
			crv.Label.IsVisible=false;
			crv.Line.Width=2;
			crv.Line.Fill = new ZedGraph.Fill( Color.FromArgb( 12, 0, 255, 0 ) );
		}

		private PointPairList NactiBodyCBEMA( CurveData Data, Session session, XPBaseCollection xPcol )
		{
			return new PointPairList();
		}

		/// <summary>
		/// Reads the integer before the first '.'; "3.1" gives 3, and text that is not a number,
		/// such as "L1", gives 255.
		/// </summary>
		int getPhase( string str )
		{
			int ret = 255;
			if( str.Contains( "." ) )
				str = str.Substring( 0, str.IndexOf( '.' ) );
			if( !int.TryParse( str, out ret ) )
				return 255;
			return ret;
		}

		private void LimitScaleCBEMA()
		{
			Scale X = ZedGraf.GraphPane.XAxis.Scale;
			Scale Y = ZedGraf.GraphPane.YAxis.Scale;
			// Keeps X within 0.01..max.X and Y non-negative; a Y maximum above max.Y is set to
			// 105% of max.Y, then the region curve and scroll limits are updated.
			if( X.Min < 0.01 ) X.Min = 0.01;
			if( X.Max > max.X ) X.Max = max.X;
			if( Y.Min < 0 ) Y.Min = 0;
			if( Y.Max > max.Y ) Y.Max = max.Y * 1.05;
			ResizeRegionCurve();
		}

		private void Graf_Enter(object sender, EventArgs e)
		{
		}

		private void Graf_Leave(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Změní scale osy IO na default včetně nastavení BaseTick
		/// </summary>
		private void setIOAxToDefault()
		{
			YAxis ax = ZedGraf.GraphPane.YAxisList["[IO]"];
			// Only an IO axis still on automatic step is reset, so a range the user fixed stays as
			// it is.
			if( ax != null && ax.Scale.MajorStepAuto )
			{
				ax.Scale.MajorStep = 1;
				ax.Scale.Min=-1;
			}
		}

		private string ZedGraf_PointValueEvent( ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt )
		{
			// Builds the point tooltip: COS values via CosFiToStr, other units through
			// GetPrefixUnit, which returns the prefixed unit and the multiplier applied to the
			// value.
			float val = (float)curve.Points[iPt].Y;
			CurveData data = curve.Tag as CurveData;
			if( data == null )
				return QUADETORConvert.DoubleToString( val, GridFunctions.Digits );
			if( data.jednotka == "(COS)" )
				return data.userName + " = " + QUADETORConvert.CosFiToStr( val, GridFunctions.Digits );
			float mnost=1;
			string jednotka = QUADETORConvert.GetPrefixUnit( data.jednotka, val, ref mnost );
			return data.userName + " = " + QUADETORConvert.DoubleToString( val*mnost, GridFunctions.Digits ) + jednotka;
		}

		private void ZedGraf_Paint(object sender, PaintEventArgs e)
		{
			// Completes an AxisChange that was requested while the control was hidden.
			if( needAxisChangeOnRedraw )
				AxisChange();
		}
		/// <summary>
		/// Najde a vrátí barvu, která se ve vstupním poli nevyskytuje, pokud taková neexistuje, vygeneruje náhodnou
		/// </summary>
		/// <param name="colors">vstupní pole (existující barvy)</param>
		/// <returns></returns>
		public static Color FindNewColor(List<Color> colors)
		{
			// The random fallback is given bounds 0 and 360 for each component and for the
			// component sum.
			return FindNewColor( colors, CurvePalete, 0, 360 );
		}
		/// <summary>
		/// Returns the first palette colour whose ARGB value is unused. Otherwise it draws three
		/// random components and rescales them so their sum falls between min and max: 200, 150 and
		/// 100 sum to 450 above 360, so the factor 0.8 gives 160, 120 and 80.
		/// </summary>
		public static Color FindNewColor( List<Color> colors, Color[] ColorPalete, int min, int max )
		{
			//vyhledavací pole křivek
			Color Result = Color.Empty;
			int i;
			bool fined = false;
			int colorsDefinedCnt = ColorPalete.Length;
			int colorsCnt = colors.Count;
			for( int j = 0; j < colorsDefinedCnt; j++ )
			{
				for( i = 0; i < colorsCnt; i++ )
				{
					if( colors[i].ToArgb() == ColorPalete[j].ToArgb() )
						break;
				}
				if( i == colors.Count )
				{
					Result = ColorPalete[j];
					fined = true;
					break;
				}
			}
			if( !fined )
			{
				byte r1 = (byte)r.Next( min, max );
				byte g1 = (byte)r.Next( min, max );
				byte b1 = (byte)r.Next( min, max );
				int sum = r1 + g1 + b1;
				if( sum < min )
				{
					float mnoz = (float)min/(float)sum;
					float pom = r1 * mnoz + 0.5f;
					r1 = pom >= 255 ? (byte)255:(byte)pom;
					pom = b1 * mnoz + 0.5f;
					b1 = pom >= 255 ? (byte)255:(byte)pom;
					pom = g1 * mnoz + 0.5f;
					g1 = pom >= 255 ? (byte)255:(byte)pom;
					sum = r1 + g1 + b1;
					if( sum < min )
					{
						pom = b1 + sum - min;
						b1 = pom >= 255 ? (byte)255:(byte)pom;
						sum = r1 + g1 + b1;
					}
					if( sum < min )
					{
						pom = g1 + sum - min;
						g1 = pom >= 255 ? (byte)255:(byte)pom;
						sum = r1 + g1 + b1;
					}
					if( sum < min )
					{
						pom = r1 + sum - min;
						r1 = pom >= 255 ? (byte)255:(byte)pom;
					}
				}
				else if( sum > max )
				{
					float mnoz = (float)max / (float)sum;
					r1 = (byte)( r1 * mnoz + 0.5f );
					b1 = (byte)( b1 * mnoz + 0.5f );
					g1 = (byte)( g1 * mnoz + 0.5f );
				}
				Result = Color.FromArgb( r1, b1, g1 );
			}
			return Result;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the chart, toolbar, loading bar and LOG menu, and wires the chart events to this
		/// class's handlers. ZedGraph's wheel zoom and horizontal and vertical panning are switched
		/// off because Zoom and the mouse handlers do that work. Numeric-pad plus and minus zoom,
		/// and the Left and Right arrow keys move the first cursor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ZedGraf = new ZedGraph.ZedGraphControl();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.bar1 = new DevExpress.XtraBars.Bar();
			this.BZoomMinus = new DevExpress.XtraBars.BarButtonItem();
			this.BZoomPlus = new DevExpress.XtraBars.BarButtonItem();
			this.BUndoZoom = new DevExpress.XtraBars.BarButtonItem();
			this.BundoAll = new DevExpress.XtraBars.BarButtonItem();
			this.BPrint = new DevExpress.XtraBars.BarButtonItem();
			this.BPageSetup = new DevExpress.XtraBars.BarButtonItem();
			this.BUpdate = new DevExpress.XtraBars.BarCheckItem();
			this.BClear = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
			this.BLeft = new DevExpress.XtraBars.BarButtonItem();
			this.BRight = new DevExpress.XtraBars.BarButtonItem();
			this.panel = new DevExpress.XtraEditors.PanelControl();
			this.pb = new DevExpress.XtraEditors.MarqueeProgressBarControl();
			this.cmLOG = new System.Windows.Forms.ContextMenuStrip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
			this.panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pb.Properties)).BeginInit();
			this.SuspendLayout();
			this.ZedGraf.AllowDrop = true;
			this.ZedGraf.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ZedGraf.IsAutoScrollRange = true;
			this.ZedGraf.IsEnableHPan = false;
			this.ZedGraf.IsEnableVPan = false;
			this.ZedGraf.IsEnableWheelZoom = false;
			this.ZedGraf.IsShowHScrollBar = true;
			this.ZedGraf.IsShowPointValues = true;
			this.ZedGraf.IsShowVScrollBar = true;
			this.ZedGraf.Location = new System.Drawing.Point(2, 2);
			this.ZedGraf.Name = "ZedGraf";
			this.ZedGraf.ScrollGrace = 0D;
			this.ZedGraf.ScrollMaxX = 0D;
			this.ZedGraf.ScrollMaxY = 0D;
			this.ZedGraf.ScrollMaxY2 = 0D;
			this.ZedGraf.ScrollMinX = 0D;
			this.ZedGraf.ScrollMinY = 0D;
			this.ZedGraf.ScrollMinY2 = 0D;
			this.ZedGraf.Size = new System.Drawing.Size(696, 487);
			this.ZedGraf.TabIndex = 0;
			this.ZedGraf.ToolTipPopDelay = 5000;
			this.ZedGraf.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.Graf_ContextMenuBuilder);
			this.ZedGraf.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(this.Graf_ZoomEvent);
			this.ZedGraf.ScrollEvent += new System.Windows.Forms.ScrollEventHandler(this.Graf_ScrollEvent);
			this.ZedGraf.PointValueEvent += new ZedGraph.ZedGraphControl.PointValueHandler(this.ZedGraf_PointValueEvent);
			this.ZedGraf.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.Graf_MouseDownEvent);
			this.ZedGraf.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.Graf_MouseUpEvent);
			this.ZedGraf.MouseMoveEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.Graf_MouseMoveEvent);
			this.ZedGraf.Paint += new System.Windows.Forms.PaintEventHandler(this.ZedGraf_Paint);
			this.ZedGraf.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Graf_PreviewKeyDown);
			this.ZedGraf.Resize += new System.EventHandler(this.Graf_Resize);
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
			this.bar1});
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.BZoomPlus,
			this.BZoomMinus,
			this.BUndoZoom,
			this.barButtonItem4,
			this.BLeft,
			this.BRight,
			this.BundoAll,
			this.BPrint,
			this.BPageSetup,
			this.BClear,
			this.BUpdate});
			this.barManager1.MaxItemId = 13;
			this.bar1.BarItemHorzIndent = 1;
			this.bar1.BarItemVertIndent = 1;
			this.bar1.BarName = "Zoom Tools";
			this.bar1.CanDockStyle = ((DevExpress.XtraBars.BarCanDockStyle)(((((DevExpress.XtraBars.BarCanDockStyle.Left
			| DevExpress.XtraBars.BarCanDockStyle.Top)
			| DevExpress.XtraBars.BarCanDockStyle.Right)
			| DevExpress.XtraBars.BarCanDockStyle.Bottom)
			| DevExpress.XtraBars.BarCanDockStyle.Standalone)));
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 0;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar1.FloatLocation = new System.Drawing.Point(355, 141);
			this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(this.BZoomMinus),
			new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.BZoomPlus, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "", ""),
			new DevExpress.XtraBars.LinkPersistInfo(this.BUndoZoom),
			new DevExpress.XtraBars.LinkPersistInfo(this.BundoAll),
			new DevExpress.XtraBars.LinkPersistInfo(this.BPrint),
			new DevExpress.XtraBars.LinkPersistInfo(this.BPageSetup),
			new DevExpress.XtraBars.LinkPersistInfo(this.BUpdate),
			new DevExpress.XtraBars.LinkPersistInfo(this.BClear)});
			this.bar1.OptionsBar.AllowQuickCustomization = false;
			this.bar1.OptionsBar.DisableClose = true;
			this.bar1.Text = "Zoom Tools";
			this.BZoomMinus.Caption = "Zoom-";
			this.BZoomMinus.Id = 1;
			this.BZoomMinus.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Subtract);
			this.BZoomMinus.Name = "BZoomMinus";
			this.BZoomMinus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BZoomMinus_ItemClick);
			this.BZoomPlus.Caption = "Zoom+";
			this.BZoomPlus.Id = 0;
			this.BZoomPlus.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Add);
			this.BZoomPlus.Name = "BZoomPlus";
			this.BZoomPlus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BZoomPlus_ItemClick);
			this.BUndoZoom.Caption = "UnZoom";
			this.BUndoZoom.Enabled = false;
			this.BUndoZoom.Id = 2;
			this.BUndoZoom.Name = "BUndoZoom";
			this.BUndoZoom.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem3_ItemClick);
			this.BundoAll.Caption = "Zoom to Original";
			this.BundoAll.Enabled = false;
			this.BundoAll.Id = 8;
			this.BundoAll.Name = "BundoAll";
			this.BundoAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem3_ItemClick_1);
			this.BPrint.Caption = "Print";
			this.BPrint.Id = 9;
			this.BPrint.Name = "BPrint";
			this.BPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BPrint_ItemClick);
			this.BPageSetup.Caption = "Page setup";
			this.BPageSetup.Id = 10;
			this.BPageSetup.Name = "BPageSetup";
			this.BPageSetup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick_1);
			this.BUpdate.Caption = "Update";
			this.BUpdate.Id = 12;
			this.BUpdate.Name = "BUpdate";
			this.BClear.Caption = "Clear";
			this.BClear.Id = 11;
			this.BClear.Name = "BClear";
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Manager = this.barManager1;
			this.barDockControlTop.Size = new System.Drawing.Size(700, 20);
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 511);
			this.barDockControlBottom.Manager = this.barManager1;
			this.barDockControlBottom.Size = new System.Drawing.Size(700, 0);
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 20);
			this.barDockControlLeft.Manager = this.barManager1;
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 491);
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(700, 20);
			this.barDockControlRight.Manager = this.barManager1;
			this.barDockControlRight.Size = new System.Drawing.Size(0, 491);
			this.barButtonItem4.Caption = "UnZoom All";
			this.barButtonItem4.Id = 3;
			this.barButtonItem4.Name = "barButtonItem4";
			this.BLeft.Caption = "Move left";
			this.BLeft.Enabled = false;
			this.BLeft.Id = 6;
			this.BLeft.ImageOptions.Image = Properties.Resources.MoveLeft;
			this.BLeft.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Left);
			this.BLeft.Name = "BLeft";
			this.BLeft.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
			this.BRight.Caption = "Move right";
			this.BRight.Enabled = false;
			this.BRight.Id = 7;
			this.BRight.ImageOptions.Image = Properties.Resources.MoveRight;
			this.BRight.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Right);
			this.BRight.Name = "BRight";
			this.BRight.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BRight_ItemClick);
			this.panel.Controls.Add(this.pb);
			this.panel.Controls.Add(this.ZedGraf);
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(0, 20);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(700, 491);
			this.panel.TabIndex = 5;
			this.pb.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.pb.EditValue = 0;
			this.pb.Location = new System.Drawing.Point(175, 223);
			this.pb.MenuManager = this.barManager1;
			this.pb.Name = "pb";
			this.pb.Size = new System.Drawing.Size(350, 24);
			this.pb.TabIndex = 5;
			this.pb.Visible = false;
			this.cmLOG.Name = "cmLOG";
			this.cmLOG.Size = new System.Drawing.Size(61, 4);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "Graf";
			this.Size = new System.Drawing.Size(700, 511);
			this.Enter += new System.EventHandler(this.Graf_Enter);
			this.Leave += new System.EventHandler(this.Graf_Leave);
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panel)).EndInit();
			this.panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pb.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
