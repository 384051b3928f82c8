/*
 * A horizontal scroll bar that selects a time window inside a DateTime range. setHScroll converts
 * times into integer scroll units and sets the thumb position and width. The getSel methods turn
 * units back into times, and ChangeRange resizes the window from a pixel position. While the mouse
 * is over the bar, a label shows the selected window as local time. ShowAnim runs a timer that
 * sweeps three triangles across the bar to point left or right.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZedGraph;

namespace ScatterPlot
{
	public class GrafHScrollBar : HScrollBar
	{
		public GrafHScrollBar()
		{
			this.isLargeChangeing = false;
			this.InitializeComponent();
			// The timer fires every 8 ms, and each tick draws one animation frame.
			this.timer.Interval = 8;
			this.timer.Tick += this.timer_Tick;
			this.MouseMove += this.Hscroll_MouseMove;
			this.scrollLabel = new LabelControl();
			this.scrollLabel.Parent = this;
			this.scrollLabel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.scrollLabel.BackColor = Color.White;
			this.scrollLabel.Top = 2;
			this.scrollLabel.Visible = false;
			this.scrollLabel.BringToFront();
		}

		/// <summary>
		/// Draws three triangles one stepWidth apart, in colours from faint to full red. Because
		/// cntr falls each tick, x rises: with AnimLength 30, the middle one moves from 14 steps
		/// left of centre to 14 steps right.
		/// </summary>
		private void ShowTriangles()
		{
			// Integer division, so a bar under 100 px gives a step of 0 and the triangles do not
			// move.
			float stepWidth = (float)(this.Width / 100);
			using (Graphics graphics = base.CreateGraphics())
			{
				this.ShowTriangle(new SolidBrush(Color.FromArgb(240, 170, 170)), graphics, (float)(this.AnimLength / 2 - 1 - this.cntr) * stepWidth + (float)(this.Width / 2));
				this.ShowTriangle(new SolidBrush(Color.FromArgb(255, 110, 110)), graphics, (float)(this.AnimLength / 2 - this.cntr) * stepWidth + (float)(this.Width / 2));
				this.ShowTriangle(Brushes.Red, graphics, (float)(this.AnimLength / 2 + 1 - this.cntr) * stepWidth + (float)(this.Width / 2));
			}
		}

		/// <summary>
		/// Builds a right-pointing triangle as wide and as tall as the bar, centred on x. When
		/// right is false, every X is mirrored about the bar width, which flips both the position
		/// and the direction.
		/// </summary>
		private void ShowTriangle(Brush brush, Graphics g, float x)
		{
			PointF[] points = new PointF[3];
			points[0].X = -0.5f;
			points[0].Y = 0f;
			points[1].X = -0.5f;
			points[1].Y = 1f;
			points[2].X = 0.5f;
			points[2].Y = 0.5f;
			float height = (float)this.Height;
			for (int i = 0; i < points.Length; i++)
			{
				points[i].X *= height;
				points[i].X += x;
				points[i].Y *= height;
				if (!this.right)
				{
					points[i].X = (float)this.Width - points[i].X;
				}
			}
			g.FillPolygon(brush, points);
		}

		/// <summary>
		/// Ignored while an animation is running, so the direction cannot change mid-sweep.
		/// </summary>
		public void ShowAnim(bool right)
		{
			if (!this.timer.Enabled)
			{
				this.right = right;
				this.timer.Enabled = false;
				this.cntr = this.AnimLength;
				this.timer.Enabled = true;
			}
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			this.cntr--;
			// Refresh erases the previous frame before the next one is drawn.
			base.Refresh();
			if (this.cntr <= 0)
			{
				this.timer.Enabled = false;
				return;
			}
			this.ShowTriangles();
		}

		public void setHScroll(DateTime MinTime, DateTime MaxTime, DateTime selMinTime, DateTime selMaxTime)
		{
			// Picks the time ticks per scroll unit so the unit count fits in an int. For one hour
			// (36,000,000,000 ticks): 36e9 / 2147483646 = 16, plus 1 gives 17 ticks per unit, and
			// rangeUnits = ceil(36e9 / 17) = 2,117,647,059.
			this.tick = (uint)((MaxTime - MinTime).Ticks / 2147483646L + 1L);
			if (selMinTime < MinTime)
			{
				selMinTime = MinTime;
			}
			if (selMinTime > MaxTime)
			{
				selMinTime = MaxTime;
			}
			if (selMaxTime < MinTime)
			{
				selMaxTime = MinTime;
			}
			if (selMaxTime > MaxTime)
			{
				selMaxTime = MaxTime;
			}
			this.Minimum = 0;
			// Rounds up, so a partial final unit still counts.
			int rangeUnits = (int)(((MaxTime - MinTime).Ticks + this.tick - 1L) / this.tick);
			int selectionUnits = (int)(((selMaxTime - selMinTime).Ticks + this.tick - 1L) / this.tick);
			this.Maximum = rangeUnits;
			this.Value = (int)((selMinTime - MinTime).Ticks / this.tick);
			// The thumb width (LargeChange) is the selection length in units, capped at the whole
			// range. SmallChange is set to the same value.
			if (selectionUnits >= rangeUnits)
			{
				base.LargeChange = rangeUnits;
			}
			else
			{
				base.LargeChange = selectionUnits;
			}
			base.SmallChange = base.LargeChange;
		}

		/// <summary>
		/// Works only while isLargeChangeing is set. It maps pixel pos to units and widens or
		/// narrows the thumb so it ends there. With Width 200, Maximum 1000 and Value 250, the
		/// thumb starts at 50 px, and pos 100 gives LargeChange 500 − 250 = 250.
		/// </summary>
		public void ChangeRange(int pos)
		{
			if (this.isLargeChangeing & this.Maximum > 0)
			{
				int thumbStartX = (int)((ulong)((long)this.Value * (long)this.Width) / (ulong)((long)this.Maximum));
				if (pos > this.Width)
				{
					pos = this.Width;
				}
				// A pos at or before the thumb start is ignored, so the width stays positive.
				if (pos > thumbStartX)
				{
					base.LargeChange = (int)((long)((ulong)((long)pos * (long)this.Maximum) / (ulong)((long)this.Width)) - this.Value);
				}
			}
		}

		public DateTime getSelMinTime(DateTime MinTime, int newValue)
		{
			// An int multiplied by a uint is computed as long, so large values do not wrap.
			return MinTime.AddTicks(newValue * this.tick);
		}

		public DateTime getSelMaxTime(DateTime MinTime, int newValue)
		{
			// The end of the window is the start plus the thumb width in units.
			return MinTime.AddTicks(newValue * this.tick + base.LargeChange * this.tick);
		}

		public DateTime getSelMinTime(DateTime MinTime)
		{
			return this.getSelMinTime(MinTime, this.Value);
		}

		public DateTime getSelMaxTime(DateTime MinTime)
		{
			return this.getSelMaxTime(MinTime, this.Value);
		}

		private void AddScrollBar(Control parent)
		{
			this.MouseMove += this.Hscroll_MouseMove;
			this.scrollLabel = new LabelControl();
			this.scrollLabel.Parent = this;
			this.scrollLabel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.scrollLabel.BackColor = Color.White;
			this.scrollLabel.Top = 2;
			this.scrollLabel.Visible = false;
			this.scrollLabel.BringToFront();
		}

		private void Hscroll_Scroll(object sender, ScrollEventArgs e)
		{
			this.AutoResizeScroll = true;
			// Uses e.NewValue, because Value is not updated yet during the Scroll event.
			this.scrollLabel.Text = this.getSelMinTime(this.minTime, e.NewValue).ToLocalTime().ToString("F") + " - " + this.getSelMaxTime(this.minTime, e.NewValue).ToLocalTime().ToString("F");
			int x = this.PointToClient(Cursor.Position).X;
			// Puts the label on whichever side of the cursor keeps it inside the bar.
			if (x < this.Width / 2)
			{
				this.scrollLabel.Left = x + 5;
			}
			else
			{
				this.scrollLabel.Left = x - 5 - this.scrollLabel.Width;
			}
			this.scrollLabel.Invalidate();
			int delta = e.NewValue - e.OldValue;
			if (delta > 10000)
			{
				if (e.Type == ScrollEventType.SmallIncrement && base.SmallChange > delta)
				{
					e.NewValue = e.OldValue + base.SmallChange;
				}
				if (e.Type == ScrollEventType.LargeIncrement && base.LargeChange > delta)
				{
					e.NewValue = e.OldValue + base.LargeChange;
				}
			}
		}

		private void Hscroll_MouseMove(object sender, MouseEventArgs e)
		{
			this.scrollLabel.Visible = true;
			this.scrollLabel.Text = this.getSelMinTime(this.minTime).ToLocalTime().ToString("F") + " - " + this.getSelMaxTime(this.minTime).ToLocalTime().ToString("F");
			if (e.X < this.Width / 2)
			{
				this.scrollLabel.Left = e.X + 5;
				return;
			}
			this.scrollLabel.Left = e.X - 5 - this.scrollLabel.Width;
		}

		private void Hscroll_MouseLeave(object sender, EventArgs e)
		{
			this.scrollLabel.Visible = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			base.SuspendLayout();
			this.MouseLeave += this.Hscroll_MouseLeave;
			this.Scroll += this.Hscroll_Scroll;
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Number of timer ticks in one animation sweep.
		/// </summary>
		public int AnimLength = 30;

		private LabelControl scrollLabel;

		private Timer timer = new Timer();

		private int cntr;

		private bool right = true;

		public bool isLargeChangeing;

		public bool AutoResizeScroll = true;

		/// <summary>
		/// Time ticks per scroll unit, set by setHScroll.
		/// </summary>
		public uint tick;

		/// <summary>
		/// Origin that the label times are measured from.
		/// </summary>
		public DateTime minTime;

		public DateTime selMinTime;

		private IContainer components;
	}
}
