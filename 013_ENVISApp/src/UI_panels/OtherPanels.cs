using System;
using System.Collections.Generic;
using System.ComponentModel;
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

		/// <summary>Lists the curves (record, quantity, unit) for the interval.</summary>
		public void Set(List<CurveData> curves, IntervalSetting interval, Dictionary<byte, Export.IFilterCollection> filters, bool groupRecords)
		{
			tableName = string.Join(", ", curves.Where(c => c.measName != null).Select(c => c.measName.ToString()).Distinct());
			grid.DataSource = curves.Select(c => new { Record = c.measName == null ? "" : c.measName.ToString(), Quantity = c.userName ?? c.velicina, Unit = c.jednotka }).ToList();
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
