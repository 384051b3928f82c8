/*
 * Shows waveform data in a ZedGraph control made of two panes, a U[V] pane and an I[A] pane, that
 * share one time axis and each carry up to two measurement cursors. GrafInit builds the panes and
 * gives each one a Kurzor. On every paint, each Kurzor redraws its cursor lines and value labels
 * as tagged graph objects. Mouse handlers send double-clicks, drags and wheel turns through the
 * Kurzor objects and copy cursor X positions between panes so both stay aligned, then raise
 * ChangeCursor. Legend clicks, context menu items and SetPanesEnabled all end in
 * SetCurveVisibility or SetPanesVisibility, which apply one curve index or one layout to every
 * pane.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ZedGraph;
using System.Collections.Generic;
using QUADETOR.Types;

namespace QUADETOR.GUILib
{
	public class GrafWave : ZedGraph.ZedGraphControl
	{
		/// <summary>
		/// Backing value for lineVisible, which shows or hides the dotted gold line (graph object
		/// 0) in every pane.
		/// </summary>
		private bool _lineVisible = true;

		/// <summary>
		/// The Show flags follow the context menu check items and the Enable flags come from
		/// SetPanesEnabled; SetPanesVisibility combines both to decide which pane gets height.
		/// </summary>
		private bool ShowU = true;
		private bool ShowI = true;
		private bool EnableU = true;
		private bool EnableI = true;

		/// <summary>
		/// Divisor that getXText applies to an X difference on a date axis before turning it into
		/// TimeSpan ticks.
		/// </summary>
		private const double second = 1.157401129603386e-05;
		/// <summary>
		/// Set on each single left click: true when the click lands left of the chart rectangle, so
		/// the next wheel turn zooms the Y axis instead of X.
		/// </summary>
		public bool XvsYZoom;
		public Kurzor[] kurzor;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// InitializeComponent runs first so the event handlers and scroll settings exist before
		/// GrafInit replaces the default pane with the two new ones.
		/// </summary>
		public GrafWave() : base()
		{
			InitializeComponent();
			GrafInit();
			this.SetSkinColors();
			DoubleBuffered = true;
		}

		/// <summary>
		/// Raised with null arguments whenever cursor positions or pane visibility change; handlers
		/// can read x1 and x2 for the new positions.
		/// </summary>
		public event EventHandler<EventArgs> ChangeCursor;
		protected virtual void OnChangeCursor(EventArgs e)
		{
			if (ChangeCursor != null)
				ChangeCursor(this, e);
		}

		/// <summary>
		/// Raised after a right or middle click on a legend entry toggles a curve, carrying that
		/// curve index and its new visibility.
		/// </summary>
		public event EventHandler<CurveVisibilityArgs> ChangeCurveVisibility;
		protected virtual void OnChangeCurveVisibility(CurveVisibilityArgs e)
		{
			if (ChangeCurveVisibility != null)
				ChangeCurveVisibility(this, e);
		}

		/// <summary>
		/// In every pane the dotted gold line is graph object 0 and the grey box is graph object 1.
		/// graf1_Paint, lineVisible, x1_podb and x2_podb reach them by these indices, so they must
		/// stay first; cursor objects are appended after them.
		/// </summary>
		private void GrafInit()
		{
			MouseWheel += GrafWave_MouseWheel;

			MasterPane master_pane = MasterPane;
			master_pane.IsFontsScaled = false;
			master_pane.PaneList.Clear();

			master_pane.Margin.All = 5f;

			master_pane.Title.IsVisible = true;
			master_pane.Title.Text = global::Resources.GlobalTR.TimeOfEvent;
			master_pane.TitleGap = -0.3f;

			kurzor = new Kurzor[2];

			for (int i = 0; i < 2; ++i)
			{
				GraphPane p = new GraphPane();
				p.Border.IsVisible = false;
				p.IsFontsScaled = false;
				p.XAxis.Scale.FontSpec.Size = 12f;
				p.XAxis.Title.FontSpec.Size = 12f;
				p.YAxis.Title.FontSpec.Size = 12f;
				p.YAxis.Scale.FontSpec.Size = 12f;
				p.XAxis.Title.Text = global::Resources.GlobalTR.Time + "[ms]";
				p.XAxis.MajorGrid.IsVisible = true;
				p.XAxis.MajorGrid.DashOn = 2;
				p.XAxis.MajorGrid.DashOff = 2;

				p.YAxis.MajorGrid.IsVisible = true;
				p.YAxis.MajorGrid.DashOn = 2;
				p.YAxis.MajorGrid.DashOff = 2;
				p.YAxis.MinSpace = 70;
				p.Y2Axis.MinSpace = 30;
				p.X2Axis.MinSpace = 8;
				p.Margin.All = 0;
				p.XAxis.Title.Gap = -0.35f;

				// The line's X stays at 0 here; graf1_Paint replaces its Y span with the current Y
				// range on each paint.
				LineObj line = new LineObj(Color.Gold, 0, -100, 0, 100);
				line.ZOrder = ZOrder.D_BehindAxis;
				line.IsClippedToChartRect = true;

				line.Line.Width = 2f;
				line.Line.Style = System.Drawing.Drawing2D.DashStyle.Dot;
				p.GraphObjList.Add(line);

				// The box starts empty. x1_podb and x2_podb set its X range and graf1_Paint sets
				// its Y range, so it shades a band behind the grid.
				BoxObj bob = new BoxObj(0, 0, 0, 0, Color.FromArgb(235, 235, 235), Color.FromArgb(235, 235, 235));
				bob.IsClippedToChartRect = true;
				bob.ZOrder = ZOrder.F_BehindGrid;
				p.GraphObjList.Add(bob);
				
				//курсоры
				kurzor[i] = new Kurzor(p);
				// The upper pane hides its X scale and title because the lower pane shows the
				// shared time axis.
				if (i == 0)
				{
					p.Legend.Position = ZedGraph.LegendPos.InsideTopRight;
					p.XAxis.Scale.IsVisible = p.XAxis.Title.IsVisible = false;
					p.YAxis.Title.Text = "U[V]";
				}
				else
				{
					p.Legend.Position = ZedGraph.LegendPos.InsideBotRight;
					p.YAxis.Title.Text = "I[A]";
				}
				master_pane.Add(p);
			}
			using (Graphics g = CreateGraphics()) MasterPane.SetLayout(g, PaneLayout.ExplicitCol12);
		}
		private void graf1_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
		{
			limitScale();
		}
		/// <summary>
		/// Clamps each pane's X range to the scroll range, then pulls any cursor that lies outside
		/// it back to the nearest edge and raises ChangeCursor if one moved. It does nothing when
		/// the scroll range is empty or is exactly 0 to 1.
		/// </summary>
		public void limitScale()
		{
			if (ScrollMinX == ScrollMaxX) return;
			if (ScrollMinX == 0 && ScrollMaxX == 1) return;
			foreach (GraphPane p in MasterPane.PaneList)
			{
				if (p.XAxis.Scale.Min < ScrollMinX)
					p.XAxis.Scale.Min = ScrollMinX;
				if (p.XAxis.Scale.Max > ScrollMaxX)
					p.XAxis.Scale.Max = ScrollMaxX;
			}
			bool move = false;
			foreach (Kurzor k in kurzor)
				move |= k.LimitScale(ScrollMinX, ScrollMaxX);
			if (move) OnChangeCursor(null);
		}

		/// <summary>
		/// Stretches the gold line and the shaded box to the current Y range, then lets each Kurzor
		/// delete and rebuild its cursor objects with the current colors.
		/// </summary>
		private void graf1_Paint(object sender, PaintEventArgs e)
		{
			foreach (GraphPane g in MasterPane.PaneList)
			{
				// Only panes that still hold both fixed objects are touched, since indices 0 and 1
				// are assumed.
				if (g.GraphObjList.Count > 1)
				{
					g.GraphObjList[0].Location.Y = g.YAxis.Scale.Min;
					g.GraphObjList[0].Location.Height = Math.Abs(g.YAxis.Scale.Min - g.YAxis.Scale.Max);

					g.GraphObjList[1].Location.Y = g.YAxis.Scale.Max;
					g.GraphObjList[1].Location.Height = Math.Abs(g.YAxis.Scale.Min - g.YAxis.Scale.Max);
				}
			}
			foreach (Kurzor k in kurzor)
				k.Draw(this.cFore, this.cBack);
		}
		/// <summary>
		/// Drags whichever cursor was selected on mouse down and shows a hand pointer over cursors.
		/// Returning true tells ZedGraphControl the move was handled, which keeps its own drag
		/// handling from running.
		/// </summary>
		private bool GrafWave_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			bool ret = false, cur = false, on_cursor = false;
			foreach (Kurzor k in kurzor)
			{
				cur = k.Set(e.Location);
				if (cur)
					foreach (Kurzor l in kurzor)
					{
						if (k.kurzor1 != null && l.kurzor1 != null)
							l.kurzor1.X = k.kurzor1.X;
						if (k.kurzor2 != null && l.kurzor2 != null)
							l.kurzor2.X = k.kurzor2.X;
					}
				ret |= cur;
				// Hovering counts only while nothing has moved yet, and it affects only the
				// pointer shape.
				if (!ret && k.IsOnCursor(e.Location))
					on_cursor = true;
			}
			if (ret)
			{
				OnChangeCursor(null);
				Refresh();
			}
			ret |= on_cursor;
			this.Cursor = (ret) ? Cursors.Hand : Cursors.Default;
			return ret;
		}
		private bool GrafWave_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// A double-click in a pane adds that pane's first cursor, then its second, and a
				// third clears both (see AddKurozor). The same cursor is then mirrored into the
				// other pane.
				if (e.Clicks == 2)
				{
					foreach (Kurzor k in kurzor)
						if (k.AddKurozor(e.Location))
						{
							foreach (Kurzor l in kurzor)
								if (l != k)
								{
									// The click height is mapped in proportion to the other chart.
									// Example: y = 50 in a 200 px chart is a quarter of the way
									// down, so a 100 px chart gets a point 25 px below its top,
									// turned into that pane's Y value.
									float y = e.Y - k.g.Chart.Rect.Top;

									// If the hit pane has just cleared its cursors, the other
									// pane's cursors are cleared too, keeping the two panes in
									// step.
									if (k.kurzor1 == null)
										l.kurzor1 = null;
									else
									{
										float dd = (float)y / k.g.Chart.Rect.Height * l.g.Chart.Rect.Height;

										float yy = dd + l.g.Chart.Rect.Top;
										double scale1 = l.g.YAxis.Scale.ReverseTransform(yy);

										// An existing cursor in the other pane only takes the new
										// X and keeps its own Y.
										if (l.kurzor1 == null)
											l.kurzor1 = new PointPair(k.kurzor1.X, scale1);
										else
											l.kurzor1.X = k.kurzor1.X;
									}
									if (k.kurzor2 == null)
										l.kurzor2 = null;
									else
									{
										float dd = (float)y / k.g.Chart.Rect.Height * l.g.Chart.Rect.Height;

										float yy = dd + l.g.Chart.Rect.Top;
										double scale1 = l.g.YAxis.Scale.ReverseTransform(yy);

										if (l.kurzor2 == null)
											l.kurzor2 = new PointPair(k.kurzor2.X,scale1);
										else
											l.kurzor2.X = k.kurzor2.X;
									}
								}
						}
					OnChangeCursor(null);
					Refresh();
				}
				else
				{
					bool selected = false;
					foreach (Kurzor k in kurzor)
					{
						if (k.Select(e.Location)) selected = true;
					}
					// XvsYZoom is decided from the GraphPane property's chart rectangle, so a
					// click left of that chart switches the wheel to Y zooming.
					XvsYZoom = (e.X < GraphPane.Chart.Rect.Left);
					return selected;
				}
			}
			if (e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle)
			{
				int index = -1;
				GraphPane p = MasterPane.FindPane(e.Location);
				if (p == null) return false;
				// A right or middle click on a legend entry toggles that curve in every pane. The
				// context menu stays off until GrafWave_MouseUpEvent turns it back on.
				if (p.Legend.FindPoint(e.Location, p, 1, out index) && index > -1)
				{
					IsShowContextMenu = false;//выключаем, просто ПКМ на легенде - не меню

					bool vis = ! p.CurveList[index].IsVisible;

					SetCurveVisibility(vis, index);
					OnChangeCurveVisibility(new CurveVisibilityArgs(index, vis));

					Invalidate();
				}
			}
			return false;
		}
		/// <summary>
		/// Event data for ChangeCurveVisibility; index is a position in the curve list and applies
		/// to both panes.
		/// </summary>
		public class CurveVisibilityArgs : EventArgs
		{
			public int index;
			public bool NewVisibility;
			public CurveVisibilityArgs(int index, bool NewVisibility)
			{
				this.index = index;
				this.NewVisibility = NewVisibility;
			}
		}
		/// <summary>
		/// Applies one curve index to every pane, skipping panes with fewer curves. Hidden curves
		/// get the cDis legend color and visible ones cFore.
		/// </summary>
		public void SetCurveVisibility(bool visible, int index)
		{
			for (int i = 0; i < MasterPane.PaneList.Count; i++)
			{
				if (MasterPane[i].CurveList.Count > index)
				{
					MasterPane[i].CurveList[index].IsVisible = visible;
					SetCurveFontSpec(MasterPane[i].CurveList[index], visible ? this.cFore : this.cDis);
				}
			}
		}
		public void SetCurveVisibility(bool visible, string label)
		{
			// Searches pane 0 first, then pane 1. The found index is then applied to both panes,
			// so curves are expected to sit at the same position in each list.
			int index = MasterPane[0].CurveList.IndexOf(label);
			if (index < 0)
				index = MasterPane[1].CurveList.IndexOf(label);
			if (index >= 0)
				SetCurveVisibility(visible, index);
		}
		public void SetCurveFontSpec(CurveItem curve, Color fontColor)
		{
			// A FontSpec is created only when the label lacks one, with no border and a cBack
			// fill; later calls change only the text color.
			if (curve.Label.FontSpec == null)
			{
				curve.Label.FontSpec = new FontSpec();
				curve.Label.FontSpec.Border.IsVisible = false;
				curve.Label.FontSpec.Fill.Color = this.cBack;
			}
			curve.Label.FontSpec.FontColor = fontColor;
		}
		private bool GrafWave_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			// Ends a drag: restores the context menu that a legend click suppressed and drops
			// every cursor selection.
			IsShowContextMenu = true;
			foreach (Kurzor k in kurzor)
				k.UnSelect();
			return false;
		}
		/// <summary>
		/// Zooms around the mouse position by Delta/1200. Example: X from 0 to 100, mouse at 50,
		/// Delta 120: min becomes 0 + 50·0.1 = 5 and max 100 − 50·0.1 = 95. A negative Delta widens
		/// the range instead.
		/// </summary>
		private void GrafWave_MouseWheel(object sender, MouseEventArgs e)
		{
			GraphPane p = MasterPane.FindPane(e.Location);
			if (p != null)
				if (p.YAxisList.Count > 0)
				{
					if (XvsYZoom)
					{
						double y = p.YAxis.Scale.ReverseTransform(e.Y);
						double min = p.YAxisList[0].Scale.Min;
						double max = p.YAxisList[0].Scale.Max;
						min += (y - min) * e.Delta / 1200;
						max -= (max - y) * e.Delta / 1200;
						// Zooming in stops once the span gets too small; zooming out is still
						// allowed.
						if ((max - min) < 1e-11 && e.Delta > 0) return;
						p.YAxisList[0].Scale.Min = min;
						p.YAxisList[0].Scale.Max = max;
					}
					else
					{
						double x = p.XAxis.Scale.ReverseTransform(e.X);
						double min = p.XAxis.Scale.Min;
						double max = p.XAxis.Scale.Max;
						min += (x - min) * e.Delta / 1200;
						max -= (max - x) * e.Delta / 1200;
						if ((max - min) < 0.0000001d && e.Delta > 0) return;
						// IsSynchronizeXAxes is switched on in InitializeComponent, so both panes
						// normally take the new X range. limitScale then clamps that range to the
						// scroll range.
						if (IsSynchronizeXAxes)
						{
							foreach (GraphPane gp in MasterPane.PaneList)
							{
								gp.XAxis.Scale.Min = min;
								gp.XAxis.Scale.Max = max;
							}
						}
						else
						{
							p.XAxis.Scale.Min = min;
							p.XAxis.Scale.Max = max;
						}
						limitScale();
					}
					AxisChange();
					Invalidate();
				}
		}
		private void GrafWave_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ContextMenuObjectState objState)
		{
			if (MasterPane.PaneList.Count > 1)
			{
				ToolStripMenuItem item = new ToolStripMenuItem(global::Resources.GlobalTR.ShowU, null, null, "U");
				item.CheckOnClick = true;
				item.Checked = ShowU;
				item.Enabled = EnableI;
				item.Visible = EnableU;
				item.CheckedChanged += new EventHandler(item_CheckedChanged);
				menuStrip.Items.Insert(0, item);

				item = new ToolStripMenuItem(global::Resources.GlobalTR.ShowI, null, null, "I");
				item.CheckOnClick = true;
				item.Checked = ShowI;
				item.Enabled = EnableU;
				item.Visible = EnableI;
				item.CheckedChanged += new EventHandler(item_CheckedChanged);
				menuStrip.Items.Insert(1, item);

				menuStrip.Items.Insert(2, new ToolStripSeparator());
			}
		}

		private void item_CheckedChanged(object sender, EventArgs e)
		{
			ToolStripMenuItem u = ContextMenuStrip.Items["U"] as ToolStripMenuItem;
			ToolStripMenuItem i = ContextMenuStrip.Items["I"] as ToolStripMenuItem;
			if (!(u.Checked |i.Checked)) //если ни одного не выбрано
			{
				//инвертируем выбр. напр.
				if (u.Checked != ShowU)
					i.Checked = !i.Checked;
				if (i.Checked != ShowI)
					u.Checked = !u.Checked;		
			}
			SetPanesVisibility(u.Checked, i.Checked);
		}
		/// <summary>
		/// Updates both flags and the matching Kurzor.visible values, then gives each pane its
		/// share of the height.
		/// </summary>
		public void SetPanesVisibility(bool U, bool I)
		{
			ShowU = kurzor[0].visible = U;
			ShowI = kurzor[1].visible = I;

			// A pane counts as visible when it is shown and enabled, or when the other pane is
			// disabled, so a single enabled pane is never left with no height.
			bool vu = (ShowU && EnableU) || !EnableI;
			bool vi = (ShowI && EnableI) || !EnableU;

			// The upper pane shows its own time axis only when the lower pane is hidden.
			MasterPane.PaneList[0].XAxis.Scale.IsVisible = MasterPane.PaneList[0].XAxis.Title.IsVisible = !vi;
			float[] scale;
			// A hidden pane gets 0.0001 of the height instead of zero. The {1,1} layout stacks two
			// rows of one pane each.
			if (vu && vi)
				scale = new float[] { 0.5f, 0.5f };
			else if (vu)
				scale = new float[] { 1f, 0.0001f };
			else
				scale = new float[] { 0.0001f, 1f };

			using (Graphics g = CreateGraphics()) MasterPane.SetLayout(g, true, new int[] { 1, 1 }, scale);

			OnChangeCursor(null);
			Refresh();
		}
		/// <summary>
		/// Stores the enable flags and reruns SetPanesVisibility with the current Show flags.
		/// </summary>
		public void SetPanesEnabled(bool EnableU, bool EnableI)
		{
			this.EnableU = EnableU;
			this.EnableI = EnableI;
			SetPanesVisibility(ShowU, ShowI);
		}

		public bool lineVisible
		{
			get { return _lineVisible; }
			set
			{
				_lineVisible = value;
				foreach (GraphPane g in MasterPane.PaneList)
				{
					g.GraphObjList[0].IsVisible = value;
				}
				Refresh();
			}
		}
		public static void AddObj(GraphPane pane, GraphObj obj, string tag, bool ClippedToChartRect)
		{
			if (obj == null || pane == null) return;
			obj.Tag = tag;
			obj.IsClippedToChartRect = ClippedToChartRect;
			pane.GraphObjList.Add(obj);
		}
		/// <summary>
		/// The tag indexer returns one matching object at a time, so the loop keeps removing until
		/// no object with that tag is left.
		/// </summary>
		public static void delObjByTag(GraphPane pane, string tag)
		{
			if (pane == null) return;
			GraphObj go;
			while (true)
			{
				go = pane.GraphObjList[tag];
				if (go == null) return;
				pane.GraphObjList.Remove(go);
			}
		}
		/// <summary>
		/// Returns null for a null pane; otherwise a list, empty when nothing matches.
		/// </summary>
		public List<GraphObj> GetObjByTag(GraphPane pane, string tag)
		{
			if (pane == null) return null;
			List<GraphObj> ret = new List<GraphObj>();
			for (int i = 0; i < pane.GraphObjList.Count; i++)
			{
				if (tag == pane.GraphObjList[i].Tag as String)
					ret.Add(pane.GraphObjList[i]);
			}
			return ret;
		}
		/// <summary>
		/// X of the first cursor in the first visible pane that has one; ScrollMinX when no cursor
		/// is set.
		/// </summary>
		public double x1
		{
			get
			{
				for (int i = 0; i < kurzor.Length; i++)
					if (kurzor[i].kurzor1 != null && kurzor[i].visible) return kurzor[i].kurzor1.X;

				return ScrollMinX;
			} 
		}
		/// <summary>
		/// Falls back to the first cursor and then to ScrollMaxX, so with only one cursor set x1
		/// and x2 are equal.
		/// </summary>
		public double x2
		{
			get
			{
				for (int i = 0; i < kurzor.Length; i++)
					if (kurzor[i].kurzor2 != null && kurzor[i].visible) return kurzor[i].kurzor2.X;

				for (int i = 0; i < kurzor.Length; i++)
					if (kurzor[i].kurzor1 != null && kurzor[i].visible) return kurzor[i].kurzor1.X;
				return ScrollMaxX;
			}
		}

		/// <summary>
		/// Moves the left edge of the shaded box in every pane. Set it before x2_podb, because the
		/// width is measured from this edge.
		/// </summary>
		public double x1_podb
		{
			set
			{
				foreach (GraphPane g in MasterPane.PaneList) g.GraphObjList[1].Location.X = value;
			}
		}
		/// <summary>
		/// Example: with x1_podb = 10, setting x2_podb = 25 gives a width of 15.
		/// </summary>
		public double x2_podb
		{
			set
			{
				foreach (GraphPane g in MasterPane.PaneList)
					g.GraphObjList[1].Location.Width = value - g.GraphObjList[1].Location.X;
			}
		}

		/// <summary>
		/// Hides the master title below 200 px of height, and the lower pane's axis scale below 150
		/// px and its axis title below 190 px.
		/// </summary>
		private void GrafWave_Resize(object sender, EventArgs e)
		{
			MasterPane.Title.IsVisible = Height > 200;
			if (MasterPane.PaneList != null)
				if (MasterPane.PaneList.Count >= 2)
				{
					GraphPane g = MasterPane.PaneList[1];
					g.XAxis.Scale.IsVisible = Height > 150;
					g.XAxis.Title.IsVisible = Height > 190;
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
		/// <summary>
		/// Wheel zoom and panning are turned off in the base control because GrafWave_MouseWheel
		/// does its own zooming and clamping.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.hScrollBar1.Location = new System.Drawing.Point(0, 461);
			this.hScrollBar1.Maximum = 2147483646;
			this.hScrollBar1.Size = new System.Drawing.Size(758, 17);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.IsAutoScrollRange = true;
			base.IsEnableHPan = false;
			base.IsEnableWheelZoom = false;
			base.IsShowHScrollBar = true;
			base.IsSynchronizeXAxes = true;
			base.Name = "GrafWave";
			base.Size = new System.Drawing.Size(758, 478);
			this.ContextMenuBuilder += GrafWave_ContextMenuBuilder;
			this.ZoomEvent += graf1_ZoomEvent;
			this.MouseDownEvent += GrafWave_MouseDownEvent;
			this.MouseUpEvent += GrafWave_MouseUpEvent;
			this.MouseMoveEvent += GrafWave_MouseMoveEvent;
			Paint += graf1_Paint;

			Resize += GrafWave_Resize;
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Cursor state for one pane: up to two points in that pane's axis units, plus which cursor
		/// lines are being dragged.
		/// </summary>
		public class Kurzor
		{
			internal GraphPane g;
			public PointPair kurzor1;
			public PointPair kurzor2;
			/// <summary>
			/// Moved.X and Moved.Y say which cursor's vertical and horizontal line is being
			/// dragged: −1 for none, 0 for kurzor1, 1 for kurzor2.
			/// </summary>
			public Point Moved;

			public Color kurzor1Color = Color.Green;
			public Color kurzor2Color = Color.YellowGreen;
			public bool visible = true;

			public Kurzor(GraphPane g)
			{
				Moved = new Point(-1, -1);
				this.g = g;
			}
			/// <summary>
			/// Deletes the objects tagged "CUR" and redraws them. A line or label is drawn only
			/// when its coordinate lies within the current scale.
			/// </summary>
			public void Draw(Color cText, Color cBack)
			{
				GrafWave.delObjByTag(g, "CUR");
				if (!visible) return;
				if (kurzor1 != null)
				{
					PointPair min = new PointPair(g.XAxis.Scale.Min, g.YAxis.Scale.Min);
					PointPair max = new PointPair(g.XAxis.Scale.Max, g.YAxis.Scale.Max);
					bool y1z = kurzor1.Y >= min.Y && kurzor1.Y <= max.Y;
					bool x1z = kurzor1.X >= min.X && kurzor1.X <= max.X;
					bool x2z = false, y2z = false;
					if (x1z)
						AddTextObj(g, getXText(kurzor1.X, false), kurzor1.X, max.Y, "CUR", false, cText, cBack);
					if (y1z)
						AddTextObj(g, QUADETORConvert.DoubleToString((float)kurzor1.Y, GridFunctions.Digits), max.X, kurzor1.Y, "CUR", false, cText, cBack);
					if (kurzor2 != null)
					{
						y2z = kurzor2.Y >= min.Y && kurzor2.Y <= max.Y;
						x2z = kurzor2.X >= min.X && kurzor2.X <= max.X;
						if (x2z)
							AddTextObj(g, getXText(kurzor2.X, false), kurzor2.X, max.Y, "CUR", false, cText, cBack);
						if (y2z)
							AddTextObj(g, QUADETORConvert.DoubleToString((float)kurzor2.Y, GridFunctions.Digits), max.X, kurzor2.Y, "CUR", false, cText, cBack);
						// d holds the midpoint between the two cursors, where the difference
						// labels are placed.
						PointPair d = new PointPair((kurzor2.X + kurzor1.X) / 2, (kurzor2.Y + kurzor1.Y) / 2);

						// The X difference is labeled only when both horizontal lines are in
						// range, and the Y difference only when both vertical lines are.
						if (y2z && y1z)
							AddTextObj(g, getXText(kurzor2.X - kurzor1.X, true), d.X, kurzor2.Y, "CUR", false, cText, cBack);
						if (x2z && x1z)
							AddTextObj(g, QUADETORConvert.DoubleToString((float)(kurzor2.Y) - (float)(kurzor1.Y), GridFunctions.Digits), kurzor2.X, d.Y, "CUR", false, cText, cBack);


					}
					if (y1z)
						AddLine(g, min.X, kurzor1.Y, max.X, kurzor1.Y, kurzor1Color, 2, "CUR");
					if (x1z)
						AddLine(g, kurzor1.X, min.Y, kurzor1.X, max.Y, kurzor1Color, 2, "CUR");
					if (y2z)
						AddLine(g, min.X, kurzor2.Y, max.X, kurzor2.Y, kurzor2Color, 2, "CUR");
					if (x2z)
						AddLine(g, kurzor2.X, min.Y, kurzor2.X, max.Y, kurzor2Color, 2, "CUR");
				}
			}
			private void AddTextObj(GraphPane g, String text, double x, double y, String tag, bool ClippedToChartRect, Color cText, Color cBack)
			{
				TextObj txt = new TextObj(text, x, y);
				txt.FontSpec.FontColor = cText;
				txt.FontSpec.Fill.Color = cBack;
				AddObj(g, txt, tag, ClippedToChartRect);
			}
			/// <summary>
			/// On a date axis, r = true formats a difference as a TimeSpan, and otherwise a full
			/// date and time, in local time when the scale asks for it. Any other axis gives a
			/// number with 4 digits.
			/// </summary>
			private String getXText(double value, bool r)
			{
				if (g.XAxis.Type == AxisType.Date)
				{
					if (r) return QUADETORConvert.TimeSpanToString(new TimeSpan((long)((value / second) * 10000000)));
					if (g.XAxis.Scale.ConvertToLocalTime)
					{
						DateTime dt = XDate.XLDateToDateTime(value);
						dt = dt.ToLocalTime();
						return dt.ToString("F");
					}
					return XDate.ToString(value, "F");
				}
				return QUADETORConvert.DoubleToString((float)value, 4);
			}
			private void AddLine(GraphPane g, double x1, double y1, double x2, double y2, Color color, float width, string tag)
			{
				LineObj line = new LineObj(color, x1, y1, x2, y2);
				line.Tag = tag;
				line.Line.Width = width;
				g.GraphObjList.Add(line);
			}
			/// <summary>
			/// Lines from this overload carry no "CUR" tag, so Draw's cleanup does not remove them.
			/// </summary>
			private void AddLine(GraphPane g, double x1, double y1, double x2, double y2, Color color, float width)
			{
				LineObj line = new LineObj(color, x1, y1, x2, y2);
				line.Line.Width = width;
				g.GraphObjList.Add(line);
			}
			/// <summary>
			/// Fills kurzor1, then kurzor2; a third call clears both. Returns true for any point
			/// inside the chart, including the clearing call.
			/// </summary>
			public bool AddKurozor(Point p)
			{
				if (!visible) return false;
				if (this.g.Chart.Rect.Contains(p))
				{
					PointPair pt = new PointPair(this.g.XAxis.Scale.ReverseTransform(p.X), g.YAxis.Scale.ReverseTransform(p.Y));
					if (this.kurzor1 == null) this.kurzor1 = pt;
					else if (this.kurzor2 == null) this.kurzor2 = pt;
					else { kurzor1 = null; kurzor2 = null; }
					return true;
				}
				return false;
			}
			/// <summary>
			/// Finds which cursor line lies within 3 px of the point. kurzor2 is checked last and
			/// wins on overlap: with lines at 100 and 102 px, a point at 101 gives 1.
			/// </summary>
			public Point GetSelCursor(Point p)
			{
				Point ret = new Point(-1, -1);
				if (!visible) return ret;
				if (!this.g.Chart.Rect.Contains(p)) return ret;
				if (kurzor1 != null)
				{
					float cr_X1 = (float)(this.g.XAxis.Scale.Transform(kurzor1.X));
					float cr_Y1 = (float)(this.g.YAxis.Scale.Transform(kurzor1.Y));
					if (p.X > cr_X1 - 3 && p.X < cr_X1 + 3) ret.X = 0;
					if (p.Y > cr_Y1 - 3 && p.Y < cr_Y1 + 3) ret.Y = 0;
				}
				if (kurzor2 != null)
				{
					float cr_X2 = (float)(this.g.XAxis.Scale.Transform(kurzor2.X));
					float cr_Y2 = (float)(this.g.YAxis.Scale.Transform(kurzor2.Y));
					if (p.X > cr_X2 - 3 && p.X < cr_X2 + 3) ret.X = 1;
					if (p.Y > cr_Y2 - 3 && p.Y < cr_Y2 + 3) ret.Y = 1;
				}
				return ret;
			}
			public bool IsOnCursor(Point p)
			{
				Point ret = GetSelCursor(p);
				return ret.X >= 0 || ret.Y >= 0;
			}

			public bool Select(Point p)
			{
				Moved = GetSelCursor(p);
				return Moved.X >= 0 || Moved.Y >= 0;
			}
			public void UnSelect()
			{
				Moved = new Point(-1, -1);
			}
			/// <summary>
			/// Moves only the lines named in Moved, clamping the pixel position to the chart
			/// rectangle first, and returns whether anything was selected.
			/// </summary>
			public bool Set(Point p)
			{
				float x = p.X;
				float y = p.Y;
				if (Moved.X >= 0)
					if (x < this.g.Chart.Rect.Left) x = this.g.Chart.Rect.Left;
					else if (x > this.g.Chart.Rect.Right) x = this.g.Chart.Rect.Right;
				if (Moved.Y >= 0)
					if (y <= this.g.Chart.Rect.Top) y = this.g.Chart.Rect.Top + 0.5f;
					else if (y > this.g.Chart.Rect.Bottom) y = this.g.Chart.Rect.Bottom;
				if (this.kurzor1 != null)
				{
					if (Moved.X == 0)
						this.kurzor1.X = this.g.XAxis.Scale.ReverseTransform(x);
					if (Moved.Y == 0)
						this.kurzor1.Y = this.g.YAxis.Scale.ReverseTransform(y);
				}
				if (this.kurzor2 != null)
				{
					if (Moved.X == 1)
						this.kurzor2.X = this.g.XAxis.Scale.ReverseTransform(x);
					if (Moved.Y == 1)
						this.kurzor2.Y = this.g.YAxis.Scale.ReverseTransform(y);
				}
				if (Moved.X >= 0 || Moved.Y >= 0) return true;
				return false;
			}
			/// <summary>
			/// Clamps only X, because the scroll range covers the time axis; returns true if any
			/// cursor was moved.
			/// </summary>
			public bool LimitScale(double min, double max)
			{
				bool ret = false;
				if (this.kurzor1 != null)
				{
					if (this.kurzor1.X < min)
					{
						this.kurzor1.X = min;
						ret = true;
					}
					else if (this.kurzor1.X > max)
					{
						this.kurzor1.X = max;
						ret = true;
					}
				}
				if (this.kurzor2 != null)
				{
					if (this.kurzor2.X < min)
					{
						this.kurzor2.X = min;
						ret = true;
					}
					else if (this.kurzor2.X > max)
					{
						this.kurzor2.X = max;
						ret = true;
					}
				}
				return ret;
			}
		}
	}
}
