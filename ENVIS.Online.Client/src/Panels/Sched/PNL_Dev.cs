/*
 * Draws one device row of a schedule: a name column on the left and a task area where each task
 * gets a 17-pixel row and each operation gets a bar placed against the hour cells of a
 * PNL_TimeBase. CreateNewTaskPanel adds a row and grows the parent when the rows no longer fit.
 * CreateLabel turns start and end times into x offsets through GetLocationByTime, and splits a bar
 * that runs past midnight into two. Each bar stores its start and end cells and its percentage
 * within them, so Label_Op can reposition itself when its parent resizes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Client.Panels.Sched
{
	public class PNL_Dev : UserControl
	{
		private IContainer components;
		private Panel p_devicename;
		public Panel p_tasks;
		public Label l_devname;
		public PNL_Dev()
		{
			InitializeComponent();
		}

		public Control CreateNewTaskPanel(string name)
		{
			// Grows the parent by one row when the rows, including the new one, would be taller
			// than p_tasks. For example, with two rows and a height of 50, 3*17-50=1, so the
			// parent grows by 17; with one row, 34-50 is negative, so nothing changes.
			if ((p_tasks.Controls.Count + 1) * 17 - p_tasks.Height > 0)
				p_tasks.Parent.Height = p_tasks.Parent.Height + 17;

			Panel p = new Panel();
			p.Parent = p_tasks;
			p.Dock = DockStyle.Top;
			p.BackColor = Color.Aquamarine;
			p.Tag = name;
			p.Height = 17;
			p.BorderStyle = BorderStyle.FixedSingle;
			p_tasks.Controls.Add(p);
			// Top-docked controls are laid out in reverse z-order, so moving the new row to the
			// front docks it last and places it below the earlier rows.
			p.BringToFront();
			p.Show();

			return p;
		}

		public void CreateLabel(string name, Control timescale, Control ctr, TimeSpan TS, TimeSpan dur)
		{
			Label_Op l = new Label_Op();
			l.AutoSize = false;
			l.BorderStyle = BorderStyle.FixedSingle;
			l.BackColor = Color.Aqua;
			l.Height = 17;
			l.TextAlign = ContentAlignment.MiddleLeft;
			l.Top = 0;
			l.Text = name;
			l.Parent = ctr;

			Control hourCell = null;
			int l1 = GetLocationByTime(TS, timescale, ref hourCell);
			int right = 0;
			l.Left = l1;
			l.Start = hourCell;
			// For example, a cell with Left 100 and Width 40 and a start of 10:30 gives X=120, so
			// StartPercent is 50.
			l.StartPercent = (float)(l.Left - hourCell.Left) / (float)hourCell.Width * 100;

			// A sum of 24 hours or more means the bar crosses midnight. For example, 22:00 plus 3h
			// gives Days=1, so a second bar covers 0:00 to 1:00 and the first bar ends at
			// 23:59:59.
			if ((TS + dur).Days > 0)
			{
				//1. Create Label after midnight
				Label_Op l1b = new Label_Op();
				l1b.AutoSize = false;
				l1b.BorderStyle = BorderStyle.FixedSingle;
				l1b.BackColor = Color.Aqua;
				l1b.Height = 17;
				l1b.TextAlign = ContentAlignment.MiddleLeft;
				l1b.Top = 0;
				l1b.Text = ".." + l.Text;
				l.Text = l.Text + "..";
				l1b.Parent = ctr;

				l1b.Left = GetLocationByTime(new TimeSpan(0, 0, 0), timescale, ref hourCell);
				
				l1b.Start = hourCell;
				l1b.StartPercent = (float)(l1b.Left - hourCell.Left) / (float)hourCell.Width * 100;

				l1b.Width = GetLocationByTime(TS + dur - new TimeSpan(24,0,0), timescale, ref hourCell) - l1b.Left;

				l1b.End = hourCell;
				l1b.EndPercent = (float)(l1b.Left + l1b.Width - hourCell.Left) / (float)hourCell.Width * 100;

				(ctr as Panel).Controls.Add(l1b);
				l1b.BringToFront();
				l1b.Show();

				//2. Create Label before midnight
				right = GetLocationByTime(new TimeSpan(23,59,59), timescale, ref hourCell);
				l.Width = right - l1;

				l.End = hourCell;
				l.EndPercent = (float)(l.Left + l.Width - hourCell.Left) / (float)hourCell.Width * 100;
			}
			else
			{
				right = GetLocationByTime(dur + TS, timescale, ref hourCell);
				l.Width = right - l1;

				l.End = hourCell;
				l.EndPercent = (float)(l.Left + l.Width - hourCell.Left) / (float)hourCell.Width * 100;
			}

			(ctr as Panel).Controls.Add(l);
			l.BringToFront();
			l.Show();
		}


		/// <summary>
		/// Maps a time of day to an x offset on the time scale: the hour picks a cell of timescale,
		/// which must be a PNL_TimeBase, and minutes take a share of its width. Seconds are
		/// ignored. hourCell returns the chosen cell, and a negative X is clamped to 0.
		/// </summary>
		private int GetLocationByTime(TimeSpan TS, Control timescale, ref Control hourCell)
		{
			Control returnctrl = null;

			PNL_TimeBase tb = timescale as PNL_TimeBase;

			if (TS.Hours >= 23) returnctrl = tb.l_23;
			else if (TS.Hours >= 22) returnctrl = tb.l_22;
			else if (TS.Hours >= 21) returnctrl = tb.l_21;
			else if (TS.Hours >= 20) returnctrl = tb.l_20;
			else if (TS.Hours >= 19) returnctrl = tb.l_19;
			else if (TS.Hours >= 18) returnctrl = tb.l_18;
			else if (TS.Hours >= 17) returnctrl = tb.l_17;
			else if (TS.Hours >= 16) returnctrl = tb.l_16;
			else if (TS.Hours >= 15) returnctrl = tb.l_15;
			else if (TS.Hours >= 14) returnctrl = tb.l_14;
			else if (TS.Hours >= 13) returnctrl = tb.l_13;
			else if (TS.Hours >= 12) returnctrl = tb.l_12;
			else if (TS.Hours >= 11) returnctrl = tb.l_11;
			else if (TS.Hours >= 10) returnctrl = tb.l_10;

			else if (TS.Hours >=  9) returnctrl = tb.l_9;
			else if (TS.Hours >=  8) returnctrl = tb.l_8;
			else if (TS.Hours >=  7) returnctrl = tb.l_7;
			else if (TS.Hours >=  6) returnctrl = tb.l_6;
			else if (TS.Hours >=  5) returnctrl = tb.l_5;
			else if (TS.Hours >=  4) returnctrl = tb.l_4;
			else if (TS.Hours >=  3) returnctrl = tb.l_3;
			else if (TS.Hours >=  2) returnctrl = tb.l_2;
			else if (TS.Hours >=  1) returnctrl = tb.l_1;
			else returnctrl = tb.l_0;

			// Multiplying before dividing keeps minute precision in integer math. For example, a
			// cell 60 wide at 30 minutes adds 30.
			int X = returnctrl.Location.X + (returnctrl.Width * TS.Minutes / 60);

			hourCell = returnctrl;
			if (X < 0) return 0; else
			return X;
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
		/// p_tasks is added before p_devicename, so it is docked last and fills the space left
		/// beside the 86-pixel name column.
		/// </summary>
		private void InitializeComponent()
		{
			this.p_tasks = new System.Windows.Forms.Panel();
			this.p_devicename = new System.Windows.Forms.Panel();
			this.l_devname = new System.Windows.Forms.Label();
			this.p_devicename.SuspendLayout();
			this.SuspendLayout();
			// 
			// p_tasks
			// 
			this.p_tasks.BackColor = System.Drawing.Color.AliceBlue;
			this.p_tasks.Dock = System.Windows.Forms.DockStyle.Fill;
			this.p_tasks.Location = new System.Drawing.Point(86, 0);
			this.p_tasks.Margin = new System.Windows.Forms.Padding(0);
			this.p_tasks.Name = "p_tasks";
			this.p_tasks.Size = new System.Drawing.Size(916, 50);
			this.p_tasks.TabIndex = 4;
			// 
			// p_devicename
			// 
			this.p_devicename.BackColor = System.Drawing.Color.YellowGreen;
			this.p_devicename.Controls.Add(this.l_devname);
			this.p_devicename.Dock = System.Windows.Forms.DockStyle.Left;
			this.p_devicename.Location = new System.Drawing.Point(0, 0);
			this.p_devicename.Margin = new System.Windows.Forms.Padding(1);
			this.p_devicename.Name = "p_devicename";
			this.p_devicename.Size = new System.Drawing.Size(86, 50);
			this.p_devicename.TabIndex = 5;
			// 
			// l_devname
			// 
			this.l_devname.AutoEllipsis = true;
			this.l_devname.Dock = System.Windows.Forms.DockStyle.Fill;
			this.l_devname.Location = new System.Drawing.Point(0, 0);
			this.l_devname.Margin = new System.Windows.Forms.Padding(0);
			this.l_devname.Name = "l_devname";
			this.l_devname.Size = new System.Drawing.Size(86, 50);
			this.l_devname.TabIndex = 0;
			this.l_devname.Text = "label2";
			// 
			// PNL_Dev
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.DarkRed;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.p_tasks);
			this.Controls.Add(this.p_devicename);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "PNL_Dev";
			this.Size = new System.Drawing.Size(1002, 50);
			this.p_devicename.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}

	public class Label_Op : Label
	{
		Control _Parent;
		/// <summary>
		/// Hides Control.Parent. The setter only records the control and subscribes to its resizes.
		/// The label actually joins that control through the Controls.Add call in CreateLabel.
		/// </summary>
		public new Control Parent
		{
			set
			{
				value.SizeChanged += new EventHandler(Parent_SizeChanged);
				_Parent = value;
			}
			get { return _Parent; }
		}

		private void Parent_SizeChanged(object sender, EventArgs e)
		{
			// Rebuilds the position from the stored cells and percentages, so Start and End must
			// be set before the parent is resized.
			Left = Start.Left + (int)(Start.Width * StartPercent / 100);
			Width = (End.Left + (int)(End.Width * EndPercent / 100) - Left);
		}

		public Control Start { get; set; }
		public float StartPercent { get; set; }

		public Control End { get; set; }
		public float EndPercent { get; set; }
	}

}
