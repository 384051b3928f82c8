using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraGrid.Views.Grid;

using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace ENVIS.App.UI_panels
{
	/// <summary>A grid of universal archive rows (the dashboard's log table); a double click shows the full table.</summary>
	public class UniGridControl : DevExpress.XtraEditors.XtraUserControl
	{
		public DevExpress.XtraGrid.GridControl GridControl;
		public DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView GridView;
		/// <summary>The archive panel a double click shows.</summary>
		public PanelUni panelTableToShow;
		public MainForm mainForm;

		public UniGridControl()
		{
			GridControl = new DevExpress.XtraGrid.GridControl() { Dock = DockStyle.Fill };
			GridView = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
			GridControl.MainView = GridView;
			Controls.Add(GridControl);
			// As PanelUni: each (unbound) column reads its quantity from the row.
			GridView.CustomUnboundColumnData += (s, e) => { if (e.IsGetData) e.Value = (e.Column.Tag as PropDescMulty)?.GetValue(e.Row); };
			GridView.DoubleClick += (s, e) =>
			{
				if (panelTableToShow == null) return;
				var row = GridView.GetFocusedRow();
				if (row != null) panelTableToShow.setTimeAndFocusedRow(PanelWithDataNavig.RowTime(row));
				panelTableToShow.ShowDockPanel();
			};
		}

		/// <summary>A column (in its band) for each quantity the archive's row types hold, as PanelUni lists them (field names Name^unit: TimeLocal^s).</summary>
		public void SetColumns(ArchDescriptionDB arch, SmpMeasNameDB record)
		{
			GridView.Columns.Clear();
			GridView.Bands.Clear();
			GridFunctions.AddColumns(GridView, MainForm.dataSource.DataStore.GetProperties(record, arch.ArchNum, null, false), null);
		}

		public void SetDataSource(object rows)
		{
			GridControl.DataSource = rows is RowCollection ? (rows as RowCollection).ToList() : rows;
		}
	}

	public partial class PanelDashboard
	{
		/// <summary>Graph windows opened from the dashboard; a new one replaces them.</summary>
		readonly List<Control> oldGraphs = new List<Control>();

		/// <summary>Closes the graphs the dashboard opened before.</summary>
		public void ClearOldGraphs()
		{
			foreach (var g in oldGraphs)
				if (!g.IsDisposed)
				{
					for (Control c = g.Parent; c != null; c = c.Parent)
						if (c is DevExpress.XtraBars.Docking.DockPanel)
						{
							mainForm.dockManager1.RemovePanel(c as DevExpress.XtraBars.Docking.DockPanel);
							break;
						}
				}
			oldGraphs.Clear();
		}

		/// <summary>"Restore Saved Charts" is offered when the data source holds saved graphs.</summary>
		private void SETGraphButton()
		{
			GrafInfo[] graphs = null;
			try
			{
				graphs = MainForm.dataSource == null ? null : MainForm.dataSource.GetGraphs();
			}
			catch (Exception ex)
			{
				log.Error("Error reading saved graphs", ex);
			}
			sBRestoreGraphs.Visible = graphs != null && graphs.Length > 0;
		}

		private void sBRestoreGraphs_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (var gi in MainForm.dataSource.GetGraphs())
				{
					var control = new GrafN(gi, mainForm.dockManager1, mainForm.miop, MainForm.dataSource, true) as Control;
					control.DragEnter += new DragEventHandler(mainForm.MainForm_DragEnter);
					control.DragDrop += new DragEventHandler(mainForm.MainForm_DragDrop);
				}
				sBRestoreGraphs.Visible = false;
			}
			catch (Exception ex)
			{
				mainForm.CatchSQL(ex);
			}
		}

		private void sBOpenFile_Click(object sender, EventArgs e)
		{
			mainForm.OpenFile(null);
		}

		private void btnDatabase_Click(object sender, EventArgs e)
		{
			mainForm.DBReConnect(null, null, null, null, false, int.MinValue, null, null, null);
		}

		private void LabelContinue_Click(object sender, EventArgs e)
		{
			for (Control c = mainForm.panelTree.Parent; c != null; c = c.Parent)
				if (c is DevExpress.XtraBars.Docking.DockPanel)
				{
					(c as DevExpress.XtraBars.Docking.DockPanel).Show();
					return;
				}
		}

		private void PanelDashboard_Resize(object sender, EventArgs e)
		{
			PanelLayout();
		}

		/// <summary>Laid out again when shown: while the dashboard's tab is not in front its groups read Visible false, so SetMeasure's layout skips them.</summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			PanelLayout();
		}

		/// <summary>The visible groups are laid out one under the other at the panel's width.</summary>
		private void PanelLayout()
		{
			int y = 3;
			foreach (var g in Groups)
				if (g.Visible)
				{
					g.Location = new Point(3, y);
					g.Width = Math.Max(100, ClientSize.Width - 6);
					y += g.Height + 3;
				}
		}

		/// <summary>The selected record's identification.</summary>
		private void SetIdentPanel(SmpMeasNameDB record)
		{
			// Not read back from gcIdent.Visible: that stays false while the dashboard's tab is not in front.
			bool show = record != null && record.identifyDB != null;
			gcIdent.Visible = show;
			if (show)
			{
				var ident = record.identifyDB;
				smpIdentifyPanel1.isSMP = !ident.IsUniArch;
				smpIdentifyPanel1.ReadOnly = true;
				smpIdentifyPanel1.lConfIdentifyIdent.Text = ident.IdentifyString;
				smpIdentifyPanel1.lConfIdentifyDN.Text = ident.DeviceNo.ToString();
				smpIdentifyPanel1.lConfIdentifyDA.Text = ident.DeviceAddr.ToString();
				smpIdentifyPanel1.lConfIdentifySV.Text = ident.SoftwareVersion.ToString();
				smpIdentifyPanel1.teConfIdentifyObject.Text = ident.objekt.objekt;
				smpIdentifyPanel1.teConfIdentifyMeasName.Text = record.measName;
				gcIdent.Text = Resources.GlobalTR.SelectedMeasurement + ": " + record.MeasurementPathFull + " [" + record.identifyDB + "]";
			}
		}

		/// <summary>PQ main archive: compliance of each day (EN 50160 limits of PQMRow) of the last rows.</summary>
		private void SetPQMain(SmpMeasNameDB record, DateRange dr)
		{
			RowCollection rows = null;
			try
			{
				int max = MainForm.setup.DPQMainRows;
				if (max == 0 || !record.identifyDB.IsUniArch)
				{
					gcPQMain.Visible = false;
					return;
				}
				var arch = new ArchDescriptionDB(4, record.identifyDB);
				rows = MainForm.dataSource.GetRows(record, arch, dr, MainForm.dataSource.DefaultSession, 0, false, true, true);
				if (rows == null || rows.Count == 0)
				{
					gcPQMain.Visible = false;
					return;
				}
				var days = new List<PQMRow>();
				PQMRow cur = null;
				foreach (UniArchiveBase row in rows.OfType<UniArchiveBase>().OrderBy(r => r.Time))
				{
					DateTime day = row.Time.ToLocalTime().Date;
					if (cur == null || cur.From != day)
					{
						cur = cur == null ? new PQMRow(lastCfg) : new PQMRow(cur);
						if (days.Count == 0) cur.Set(row.GetType());
						cur.From = day;
						cur.To = day.AddDays(1);
						days.Add(cur);
					}
					cur.Add(row);
				}
				days.Reverse();
				if (days.Count > max) days.RemoveRange(max, days.Count - max);
				gridPQMain.DataSource = days;
				gcPQMain.Text = GetCaption(Resources.GlobalTR.PQMain, days.Count, max);
				gcPQMain.Visible = true;
			}
			catch (Exception exp)
			{
				log.Error("Error in set PQ Main in Dashboard", exp);
				gcPQMain.Visible = false;
			}
			finally
			{
				if (rows != null) rows.Dispose();
			}
		}

		private void gvPQMain_RowCellClick(object sender, RowCellClickEventArgs e)
		{
			if (e.Clicks == 2 && e.Button == MouseButtons.Left)
				GoToPQMainTable();
		}

		/// <summary>Shows the PQ main table at the day of the focused row.</summary>
		private void GoToPQMainTable()
		{
			var row = gvPQMain.GetFocusedRow() as PQMRow;
			if (row == null) return;
			mainForm.panelUniPQMain.setTimeAndFocusedRow(row.From.ToUniversalTime());
			mainForm.panelUniPQMain.ShowDockPanel();
		}

		/// <summary>Cells below 95 % (or a failed day) are red, the others green.</summary>
		private void gvPQMain_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			var row = gvPQMain.GetRow(e.RowHandle) as PQMRow;
			if (row == null || e.Column == colTime) return;
			bool ok = e.Column == colComply ? row.OK : !(e.CellValue is float) || (float)e.CellValue >= 95;
			e.Appearance.BackColor = ok ? cGreen : cRed;
		}

		private void gvPQMain_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
		{
			if (e.Value is float)
				e.DisplayText = ((float)e.Value).ToString("0.0") + " %";
		}

		private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			var info = gvPQMain.CalcHitInfo(e.ControlMousePosition);
			if (info.HitTest != DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell) return;
			var row = gvPQMain.GetRow(info.RowHandle) as PQMRow;
			if (row != null)
				e.Info = new DevExpress.Utils.ToolTipControlInfo(info.RowHandle.ToString() + info.Column.FieldName, row.ToString());
		}

		private void toolTipController1_CustomDraw(object sender, DevExpress.Utils.ToolTipControllerCustomDrawEventArgs e)
		{
		}

		private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			showConfigToolStripMenuItem.Enabled = lastCfg != null;
			e.Cancel = record == null;
		}

		/// <summary>Show Last Config: the configuration screen on the record's last stored configuration (as the object list's Show Configs).</summary>
		private void showConfigToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (lastCfg != null)
				using (var f = new SettingFormUNI(lastCfg, record.identifyDB, record.MeasurementPath, null, false, record.identifyDB.Archives))
				{
					f.StartPosition = FormStartPosition.CenterParent;
					f.ShowDialog(this);
				}
		}

		/// <summary>Go to New Trend: a graph of the PQ main quantities of the focused day (U, THDU, Plt and unbalance named as PQMRow.Set names them, and f; not the 24 harmonic orders).</summary>
		private void goToNewTrendToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var row = gvPQMain.GetFocusedRow() as PQMRow;
			if (row == null) return;
			string[] phases = row.LL ? new[] { "12", "23", "31" } : new[] { "1", "2", "3" };
			var names = new[] { "U_U{0}_C", "Harmonics/THDU_THDU{0}_C", "THDU_THDU{0}_C", "Flicker_Plt{0}_C" }.SelectMany(n => phases.Select(p => string.Format(n, p)))
				.Concat(new[] { "Frequency_f_C", "Symmetrical Components_u2_C", "Symmetrical Components_unbU_C" }).ToArray();
			mainForm.AddNewGrafUniStr(new DateRange(row.From.ToUniversalTime(), row.To.ToUniversalTime()), record, 4, names);
		}

		private void goToTableToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			GoToPQMainTable();
		}

		/// <summary>Shows the voltage events table.</summary>
		private void GoToPQEventTable()
		{
			mainForm.panelUniPQEvent.ShowDockPanel();
		}
	}
}
