using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;
using ENVIS.Model;
using ENVIS.Facade;

namespace ENVIS.App.UI_panels
{
	/// <summary>Comments panel: the tickets (comments on records and graphs) of the data source.</summary>
	public class PanelComments : XtraUserControl
	{
		GridControl grid;
		BindingList<Ticket> tickets = new BindingList<Ticket>();
		string autor;

		public PanelComments()
		{
			grid = new GridControl() { Dock = DockStyle.Fill };
			grid.MainView = new GridView();
			grid.DataSource = tickets;
			Controls.Add(grid);
		}

		/// <summary>Author of new comments.</summary>
		public void SetAutor(string autor)
		{
			this.autor = autor;
		}

		public void Clear()
		{
			tickets.Clear();
		}

		public void UpdateTicket(Ticket t)
		{
			if (t == null) return;
			int i = tickets.IndexOf(tickets.FirstOrDefault(x => x.Id == t.Id && t.Id != 0));
			if (i >= 0) tickets[i] = t;
			else tickets.Add(t);
		}

		public void UpdateTickets(List<Ticket> ts)
		{
			tickets.Clear();
			if (ts != null)
				foreach (var t in ts) tickets.Add(t);
		}

		public void RemoveTicket(Ticket t)
		{
			tickets.Remove(t);
		}
	}

	/// <summary>
	/// Cursor reading of a universal archive: the values of the main-archive row at the graph
	/// cursor, one row per quantity.
	/// </summary>
	public class PanelCursorValUni : XtraUserControl
	{
		protected MainForm mainForm;
		public BarManager barManager1;
		/// <summary>Bar manager of the sibling cursor panel.</summary>
		public BarManager secondBarManager;
		/// <summary>True while the panel itself wants the Escape key.</summary>
		public bool EscapeWanted;
		protected GridControl grid;

		public PanelCursorValUni()
		{
			barManager1 = new BarManager();
			grid = new GridControl() { Dock = DockStyle.Fill };
			grid.MainView = new GridView();
			Controls.Add(grid);
		}

		public PanelCursorValUni(MainForm mainForm) : this()
		{
			this.mainForm = mainForm;
		}

		/// <summary>Restores the panel's settings from the registry (nothing stored yet).</summary>
		public void SetByReg()
		{
		}

		/// <summary>Shows the values of the record's main-archive row at the time.</summary>
		public void SetData(DateTime time, SmpMeasNameDB record, int cursor)
		{
			KurzorData.setData(time, cursor, record, false);
			var row = KurzorData.mains[cursor].Archive;
			var rows = new List<KeyValuePair<string, string>>();
			if (row != null)
				foreach (var f in row.GetType().GetFields())
					if (f.FieldType.IsPrimitive || f.FieldType == typeof(DateTime))
						rows.Add(new KeyValuePair<string, string>(f.Name, Convert.ToString(f.GetValue(row))));
			grid.DataSource = rows;
		}
	}

	/// <summary>Cursor reading (graphs) of a universal archive; shows the same row as the values panel.</summary>
	public class PanelCursorGraphUni : PanelCursorValUni
	{
	}

	/// <summary>Table of the values of quantities (curves) over several records.</summary>
	public class MultyRecordTable : XtraUserControl
	{
		public string tableName = "";
		GridControl grid;

		public MultyRecordTable()
		{
			Dock = DockStyle.Fill;
			grid = new GridControl() { Dock = DockStyle.Fill };
			grid.MainView = new GridView();
			Controls.Add(grid);
		}

		/// <summary>
		/// Lists the values of the curves over the interval: a row per time with a column per quantity of each record
		/// (groupRecords: a row per record and time with a column per quantity); a row of an archive that has a filter is
		/// listed only when the filter keeps it. The PQ events of a record share their columns (the checked kinds are the filter).
		/// </summary>
		public void Set(List<CurveData> curves, IntervalSetting interval, Dictionary<byte, Export.IFilterCollection> filters, bool groupRecords)
		{
			tableName = string.Join(", ", curves.Where(c => c.measName != null).Select(c => c.measName.ToString()).Distinct());
			DateRange range = interval == null || interval.IntervalE == QUADETOR.Structures.ReportIntervalEnum.ALL ? null : new DateRange(interval.DateFromR, interval.DateToR);
			bool manyRecords = curves.Where(c => c.measName != null).Select(c => c.measName).Distinct().Count() > 1;
			var table = new DataTable();
			var colTime = table.Columns.Add(Resources.GlobalTR.Time, typeof(DateTime));
			var colRecord = groupRecords ? table.Columns.Add(Resources.GlobalTR.Record, typeof(string)) : null;
			var rows = new Dictionary<Tuple<SmpMeasNameDB, DateTime>, DataRow>();
			// A classic quantity names its property path (the quantity tree's ID), read as the graph reads it.
			foreach (var c in curves.Where(c => c.prop == null && c.measName != null && c.velicina != null))
			{
				var pd = PropertyDescEx.GetByName(c.velicina, new ArchDescriptionDB((byte)c.collectionNum, c.measName.identifyDB).archType);
				if (pd == null) continue;
				c.prop = new PropDescMulty(pd);
				c.userName = c.userName ?? c.prop.GetUserName(false, false);
			}
			foreach (var arch in curves.Where(c => c.prop != null && c.measName != null).GroupBy(c => new { c.measName, c.collectionNum }))
			{
				SmpMeasNameDB record = arch.Key.measName;
				var cols = new Dictionary<DataColumn, PropDescMulty>();
				foreach (var c in arch)
				{
					string name = (c.collectionNum == (int)CollectionType.Events ? c.prop.GetUserName(false, false) : c.userName ?? c.velicina)
						+ (string.IsNullOrWhiteSpace(c.jednotka) ? "" : " [" + c.jednotka + "]");
					if (!groupRecords && manyRecords) name = record.ToString() + ": " + name;
					var col = table.Columns[name] ?? table.Columns.Add(name, c.prop.GetReturnType() ?? typeof(object));
					cols[col] = c.prop;
				}
				Export.IFilterCollection filter = null;
				if (filters != null) filters.TryGetValue((byte)arch.Key.collectionNum, out filter);
				using (var rc = MainForm.dataSource.GetRows(record, new ArchDescriptionDB((byte)arch.Key.collectionNum, record.identifyDB), range, MainForm.dataSource.DefaultSession, 0, false, false, true))
					foreach (object row in rc)
					{
						if (filter != null && !filter.Filter(row as UniArchiveBase)) continue;
						DateTime time = PanelWithDataNavig.RowTime(row);
						var key = Tuple.Create(groupRecords ? record : null, time);
						DataRow dr;
						if (!rows.TryGetValue(key, out dr))
						{
							dr = table.NewRow();
							dr[colTime] = time.ToLocalTime();
							if (groupRecords) dr[colRecord] = record.ToString();
							table.Rows.Add(dr);
							rows.Add(key, dr);
						}
						foreach (var col in cols)
							dr[col.Key] = col.Value.GetValue(row) ?? DBNull.Value;
					}
			}
			table.DefaultView.Sort = groupRecords ? "[" + colRecord.ColumnName + "], [" + colTime.ColumnName + "]" : "[" + colTime.ColumnName + "]";
			grid.DataSource = table.DefaultView;
			GridFunctions.BestFitAllColumns(grid);
		}

		public void RefreshEnergyColumns()
		{
			grid.RefreshDataSource();
		}
	}

	/// <summary>Dashboard list of the archives in the record: name, rows and time range.</summary>
	public class PanelArchivesContent : XtraUserControl
	{
		GridControl grid;

		public PanelArchivesContent()
		{
			grid = new GridControl() { Dock = DockStyle.Fill };
			grid.MainView = new GridView();
			Controls.Add(grid);
		}

		public void Create(SmpMeasNameDB record, DateRange range)
		{
			var rows = new List<object>();
			if (record != null && record.identifyDB != null && MainForm.dataSource != null)
				foreach (var arch in ArchDescriptionDB.GetArchiveList(record.identifyDB))
				{
					if (arch == null || arch.archType == null) continue;
					int cnt = MainForm.dataSource.GetRowsCount(record, arch);
					if (cnt <= 0) continue;
					var dr = MainForm.dataSource.GetDateRange(record, arch, MainForm.dataSource.DefaultSession);
					rows.Add(new { Archive = arch.Name, Rows = cnt, From = dr == null ? "" : dr.DateMin.ToString(), To = dr == null ? "" : dr.DateMax.ToString() });
				}
			grid.DataSource = rows;
		}
	}
}
