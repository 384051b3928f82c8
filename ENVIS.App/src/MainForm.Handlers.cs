using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;

using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Types;
using ENVIS.Model;
using Resources;

namespace ENVIS.App
{
	/// <summary>Props types of universal devices with a reduced set of panels; the project names no device of this kind.</summary>
	public static class UniFlags
	{
		public static class Flags
		{
			public const QUADETOR.Lib.EPropsType ALL_SWITCHING_PS = (QUADETOR.Lib.EPropsType)0xFFFF;
		}
	}

	/// <summary>
	/// Handlers the main window's designer wires, and helpers its panels call.
	/// </summary>
	public partial class MainForm
	{
		/// <summary>
		/// Reports an error of a data-source operation: rolls the session back when asked, logs it and
		/// (unless silent) shows it. True when the error was not swallowed (the caller may log it).
		/// </summary>
		internal bool CatchSQL(Exception ex, UniDataStore ds = null, Session session = null, bool needRollback = false, bool silent = false)
		{
			if (needRollback && session != null)
			{
				try
				{
					session.ExplicitRollbackTransaction();
				}
				catch (Exception err)
				{
					log.Error("Rollback failed", err);
				}
			}
			if (silent)
				return true;
			log.Error("Error in data source operation", ex);
			AdvancedMessageBox.Show(this, GlobalTR.AnErrorOccurred + ":\r\n\r\n" + QUADETORConvert.GetExceptionMsg(ex), GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return true;
		}

		#region Selected interval
		/// <summary>Takes the interval of the interval panel: caption, object-list range, selected record reloaded.</summary>
		internal void SetInterval()
		{
			Interval = intervalPanel1.setting.Clone();
			bool all = Interval.IntervalE == QUADETOR.Structures.ReportIntervalEnum.ALL;
			DateRange dr = all ? null : new DateRange(Interval.DateFromR, Interval.DateToR);
			barPopupInterval.EditValue = (all ? GlobalTR.AllData : dr.InteliString(true)) + (Interval.AggEnabled ? ", " + GlobalTR.Agg : "");
			panelTree.selRange = dr;
			if (panelDataNavig != null && panelDataNavig.MeasureSelected != null)
				panelDataNavig.SelectMeasure(panelDataNavig.MeasureSelected, dr);
		}

		/// <summary>Sets the interval (a stored time filter) and takes it.</summary>
		internal void SetInterval(IntervalSetting filter)
		{
			if (filter == null)
				return;
			intervalPanel1.SetInterval(new DateRange(filter.DateFromR, filter.DateToR));
			SetInterval();
		}

		private void intervalPanel1_ChangeRange(object sender, IntervalPanel.ChangeRangeArgs e)
		{
			SetInterval();
		}

		private void intervalPanel1_ChangeAggregation(object sender, EventArgs e)
		{
			SetInterval();
		}

		private void riPopupInterval_Popup(object sender, EventArgs e)
		{
			intervalPanel1.LoadFromReg();
		}

		private void riPopupInterval_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
		{
			intervalPanel1.SaveToReg();
			SetInterval();
		}

		private void riPopupInterval_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			intervalPanel1.SaveToReg();
			SetInterval();
		}
		#endregion

		/// <summary>A closed graph or added panel is removed; the View buttons of the others follow their panel's visibility.</summary>
		private void dockManager1_ClosedPanel(object sender, DockPanelEventArgs e)
		{
			if (e.Panel.Tag == GuiHelper.GraphTag || e.Panel.Tag is GuiHelper.AdvPanel)
				dockManager1.RemovePanel(e.Panel);
		}

		#region Database
		private void bbShrinkDatabase_ItemClick(object sender, ItemClickEventArgs e)
		{
			RunOnDB("DBCC SHRINKDATABASE(0)");
		}

		private void bbShrinkFiles_ItemClick(object sender, ItemClickEventArgs e)
		{
			RunOnDB("DECLARE @f INT; DECLARE c CURSOR FOR SELECT file_id FROM sys.database_files; OPEN c; FETCH NEXT FROM c INTO @f; WHILE @@FETCH_STATUS = 0 BEGIN DBCC SHRINKFILE(@f); FETCH NEXT FROM c INTO @f; END; CLOSE c; DEALLOCATE c;");
		}

		private void bbSetDBtoOnline_ItemClick(object sender, ItemClickEventArgs e)
		{
			RunOnDB("DECLARE @sql NVARCHAR(MAX)='ALTER DATABASE [' + DB_NAME() + '] SET ONLINE';EXEC(@sql)");
		}

		/// <summary>Runs a maintenance statement on the connected database with a progress window.</summary>
		private void RunOnDB(string sql)
		{
			Session session = dataSource == null ? null : dataSource.DefaultSession as Session;
			if (session == null)
				return;
			var progress = new FormProgress(GlobalTR.Database, new DoWorkEventHandler(delegate (object s, DoWorkEventArgs a) { session.ExecuteNonQuery(sql); }));
			progress.ShowDialog(this);
		}

		/// <summary>Writes the database diagnostics file (*.EDMP).</summary>
		private void bbDiagnoseDB_ItemClick(object sender, ItemClickEventArgs e)
		{
			Session session = dataSource == null ? null : dataSource.DefaultSession as Session;
			if (session == null)
				return;
			using (var dlg = new SaveFileDialog() { Filter = "EDMP|*.EDMP", FileName = "ENVIS.EDMP" })
			{
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				int cnt = 0, errCnt = 0;
				var progress = new FormProgress(bbDiagnoseDB.Caption, new DoWorkEventHandler(delegate (object s, DoWorkEventArgs a) { DiagnoseDB.Run(dlg.FileName, session, out cnt, out errCnt, s as BackgroundWorker); }));
				progress.ShowDialog(this);
				log.Info(string.Format("Diagnose DB: {0} tables, {1} errors", cnt, errCnt));
			}
		}

		/// <summary>Lists the device log (ENVDevLog) of the connected database.</summary>
		private void bbDeviceLog_ItemClick(object sender, ItemClickEventArgs e)
		{
			Session session = dataSource == null ? null : dataSource.DefaultSession as Session;
			if (session == null)
				return;
			var data = session.ExecuteQueryWithMetadata("SELECT * FROM ENVDevLog");
			var table = new System.Data.DataTable();
			if (data != null && data.ResultSet != null && data.ResultSet.Length > 1)
			{
				foreach (var row in data.ResultSet[0].Rows)
					table.Columns.Add(Convert.ToString(row.Values[0]));
				foreach (var row in data.ResultSet[1].Rows)
					table.Rows.Add(row.Values);
			}
			var grid = new DevExpress.XtraGrid.GridControl() { Dock = DockStyle.Fill, DataSource = table };
			grid.MainView = new DevExpress.XtraGrid.Views.Grid.GridView();
			AddPanel(grid, bbDeviceLog.Caption);
		}
		#endregion

		#region Debug
		/// <summary>Show DEBUG Info: the system information the log starts with.</summary>
		private void barButtonItem5_ItemClick_1(object sender, ItemClickEventArgs e)
		{
			AdvancedMessageBox.Show(this, AssemblyResolve.GetSystemInfo(), barButtonItem5.Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>Hash Password: the stored hash of the Windows user name with an empty password, copied to the clipboard.</summary>
		private void barButtonItem5_ItemClick(object sender, ItemClickEventArgs e)
		{
			Clipboard.SetText(BitConverter.ToString(UniDataStore.HashPsw(Environment.UserName, "")).Replace("-", ""));
		}

		/// <summary>Raw data to Cea: opens a data file chosen (raw data are read by its data source).</summary>
		private void bbRawtoCEA_ItemClick(object sender, ItemClickEventArgs e)
		{
			bBOpenFile_ItemClick(sender, e);
		}
		#endregion

		/// <summary>Hides the View buttons of every panel; SetPanels then shows those of the device's panels.</summary>
		void HideAllButtons()
		{
			if (PanelAssociation.Panels == null)
				return;
			foreach (var pa in PanelAssociation.Panels)
				pa.setVisibility(false);
		}

		public partial class PanelAssociation
		{
			/// <summary>Shows or hides the panel's View button (a hidden button leaves its panel hidden).</summary>
			public void setVisibility(bool visible)
			{
				if (button != null)
					button.Visibility = visible ? BarItemVisibility.Always : BarItemVisibility.Never;
			}
		}

		/// <summary>Stores the tickets as a bookmark node of the quantity tree.</summary>
		internal void TicketsToBookmark(IList<Ticket> tickets)
		{
			panelTree.TicketsToBookmark(tickets);
		}
	}
}
