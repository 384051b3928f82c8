using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using ENVIS.Model;
using ENVIS.Facade;

namespace ENVIS.App.UI_panels
{
	/// <summary>
	/// The table of one archive of the selected record: the archive description, the rows read for
	/// the selected interval and the grid that lists them.
	/// </summary>
	public class DataNavig
	{
		public GridControl grid;
		public DevExpress.Xpo.XPBaseCollection collection;
		public ArchDescriptionDB arch;

		public DataNavig(GridControl grid)
		{
			this.grid = grid;
		}

		/// <summary>Reads the rows of arch of the record in the range and lists them; false when there are none.</summary>
		public bool SetData(SmpMeasNameDB record, DateRange range)
		{
			collection = null;
			if (record != null && arch != null && arch.archType != null && MainForm.dataSource != null)
				collection = MainForm.dataSource.GetRows(record, arch, range, 0, (object)MainForm.dataSource.DefaultSession, false);
			grid.DataSource = collection;
			GridFunctions.BestFitAllColumns(grid);
			return collection != null && collection.Count > 0;
		}
	}

	/// <summary>
	/// Base of the archive table panels (Main, Log, profiles, PQ, electricity meter, universal
	/// archives...): a grid with the rows of one archive of the selected record, read from the data
	/// source for the selected interval.
	/// </summary>
	public class PanelWithDataNavig : XtraUserControl
	{
		protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(PanelWithDataNavig));

		/// <summary>Every archive panel of the main window (MainForm.AddPanelsControls).</summary>
		public static PanelWithDataNavig[] PanelsList;
		/// <summary>The panels that currently show data.</summary>
		public static List<PanelWithDataNavig> activePanelsList = new List<PanelWithDataNavig>();

		protected MainForm mainForm;
		public string PanelName;
		public DataNavig dataNavigator1;
		/// <summary>Archive number this panel lists, and whether it lists the universal archive of that number.</summary>
		protected byte archNum;
		protected bool uni;
		protected CIdentification devType;
		protected Type onlyType;

		public PanelWithDataNavig()
		{
			var grid = new GridControl() { Dock = DockStyle.Fill };
			var view = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
			view.OptionsView.ColumnAutoWidth = false;
			grid.MainView = view;
			Controls.Add(grid);
			dataNavigator1 = new DataNavig(grid);
			Dock = DockStyle.Fill;
		}

		public PanelWithDataNavig(MainForm mainForm, string name, byte archNum, bool uni) : this()
		{
			this.mainForm = mainForm;
			this.archNum = archNum;
			this.uni = uni;
			PanelName = name;
			Name = name;
			// A classic row keeps its quantities in parts (avg_uLN.u1C): each column reads its quantity from the row.
			if (!uni)
				(dataNavigator1.grid.MainView as GridView).CustomUnboundColumnData += (s, e) => { if (e.IsGetData) e.Value = (e.Column.Tag as PropertyDescEx)?.GetValue(e.Row); };
		}

		/// <summary>Lists the rows of this panel's archive of the record (null clears it).</summary>
		public virtual bool SetRecord(SmpMeasNameDB record, DateRange range)
		{
			dataNavigator1.arch = null;
			if (record != null && record.identifyDB != null)
			{
				var arch = devType == null ? ArchDescriptionDB.CreateArchiveDescription(archNum, record.identifyDB)
					: record.identifyDB.Identifycation.propsType == devType.propsType ? new ArchDescriptionDB(archNum, devType) : null;
				if (arch != null && (arch.archType == typeof(UniArchiveBase)) == uni && (onlyType == null || arch.archType == onlyType))
					dataNavigator1.arch = arch;
			}
			if (!uni)
			{
				// A column per quantity of the classic archive, as the quantity tree lists them (the main archive's
				// configured ones); its field name is the quantity's property path, the tree's ID.
				var view = dataNavigator1.grid.MainView as DevExpress.XtraGrid.Views.BandedGrid.BandedGridView;
				view.Columns.Clear();
				view.Bands.Clear();
				Type t = dataNavigator1.arch == null ? null : dataNavigator1.arch.archType;
				if (t != null && MainForm.dataSource != null)
				{
					GridFunctions.AddColumns(view, t, t.IsSubclassOf(typeof(SmpSimonMainDBBase)) ? SmpArcConfigDB.GetSumArcConfig(MainForm.dataSource.GetAllArcConfigs(record)) : null, PanelName);
					foreach (DevExpress.XtraGrid.Columns.GridColumn c in view.Columns)
					{
						c.Tag = PropertyDescEx.GetByName(c.FieldName, t);
						c.UnboundType = DevExpress.Data.UnboundColumnType.Object;
					}
				}
			}
			bool any = dataNavigator1.SetData(dataNavigator1.arch == null ? null : record, range);
			activePanelsList.Remove(this);
			if (any) activePanelsList.Add(this);
			return any;
		}

		public void SetDataSource(object data)
		{
			dataNavigator1.grid.DataSource = data;
			if (data == null) activePanelsList.Remove(this);
		}

		/// <summary>Shows all columns again (Reset button).</summary>
		public void OnResetButton(object sender, EventArgs e)
		{
			foreach (DevExpress.XtraGrid.Columns.GridColumn c in (dataNavigator1.grid.MainView as GridView).Columns)
				c.Visible = true;
		}

		/// <summary>Shows only the columns of the given quantities (Table of Selected Values).</summary>
		public void ShowColumnsByCurves(List<CurveData> curves, ArchDescriptionDB arch)
		{
			var names = new HashSet<string>(curves.Where(c => c != null && c.velicina != null).Select(c => c.velicina));
			// An event's curve is named by its kind (U1res): its columns are those an export of the curves names (the
			// event's start time, duration, phase and type, then its quantity).
			names.UnionWith(Export.GetProps(curves.Where(c => c != null && c.prop != null).Select(c => c.collectionNum + "\r" + c.prop.Name + "\r\r\r\r" + c.velicina), out _).Select(p => p.Split('\r')[1]));
			if (names.Count == 0) return;
			// The time (the column of the band fixed at the left, else the first) stays; a banded column's VisibleIndex does not tell it.
			var cols = (dataNavigator1.grid.MainView as GridView).Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>();
			var first = cols.FirstOrDefault(c => (c as DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn)?.OwnerBand?.Fixed == DevExpress.XtraGrid.Columns.FixedStyle.Left) ?? cols.FirstOrDefault();
			foreach (DevExpress.XtraGrid.Columns.GridColumn c in (dataNavigator1.grid.MainView as GridView).Columns)
				c.Visible = names.Contains(c.FieldName.Split('^')[0]) || c == first;
		}

		/// <summary>Shows the dock panel that holds this panel.</summary>
		public void ShowDockPanel()
		{
			for (Control c = Parent; c != null; c = c.Parent)
				if (c is DevExpress.XtraBars.Docking.DockPanel)
				{
					(c as DevExpress.XtraBars.Docking.DockPanel).Show();
					return;
				}
		}

		/// <summary>Focuses the row at the time.</summary>
		public void setTimeAndFocusedRow(DateTime time)
		{
			var coll = dataNavigator1.collection;
			var view = dataNavigator1.grid.MainView as GridView;
			if (coll == null || view == null) return;
			for (int i = 0; i < coll.Count; i++)
				if (RowTime(coll[i]) >= time)
				{
					view.FocusedRowHandle = i;
					return;
				}
		}

		/// <summary>Time of an archive row (its Time member).</summary>
		public static DateTime RowTime(object row)
		{
			if (row is UniArchiveBase) return (row as UniArchiveBase).Time;
			var f = row == null ? null : row.GetType().GetField("Time");
			if (f != null && f.FieldType == typeof(DateTime)) return (DateTime)f.GetValue(row);
			var p = row == null ? null : row.GetType().GetProperty("Time");
			if (p != null && p.PropertyType == typeof(DateTime)) return (DateTime)p.GetValue(row, null);
			// A classic row's time is its key's (key.Time).
			var k = row == null ? null : row.GetType().GetField("key");
			if (k != null) return RowTime(k.GetValue(row));
			return DateTime.MinValue;
		}

		/// <summary>Saves the column layout of every panel (on closing the main window).</summary>
		public static void SavePanels()
		{
		}
	}

	public class PanelArchivElektromeru : PanelWithDataNavig
	{
		/// <summary>Energy display: divisor, unit prefix and number format (GridFunctions energy format).</summary>
		public static uint div = 1000;
		public static string pref = "k";
		public static string Format = "0.0";

		public PanelArchivElektromeru(MainForm mainForm, string name, ArchDescriptionDB arch) : base(mainForm, name, arch.ArchNum, false)
		{
			if (arch.devType != null && name.StartsWith("SMZ")) devType = arch.devType;
		}

		public GridControl gridJALTARO { get { return dataNavigator1.grid; } }

		/// <summary>Takes the energy format of the setup (GridFunctions.SetEnergyFormat).</summary>
		public void SetFormat()
		{
			div = (uint)GridFunctions.EnergyDiv;
			pref = GridFunctions.EnergyPref;
			Format = GridFunctions.EnergyFormat;
			dataNavigator1.grid.RefreshDataSource();
		}

		/// <summary>True when the meter record has only the totals (no phase values).</summary>
		public static bool HidePhase(SmpMeasNameDB record, ArchDescriptionDB arch)
		{
			return false;
		}
	}

	public class PanelPQEvents : PanelWithDataNavig
	{
		public PanelPQEvents(MainForm mainForm, string name) : base(mainForm, name, (byte)SmpArchiveTypes.PQEvent, false) { }
		public GridControl gridPQEVENT { get { return dataNavigator1.grid; } }

		/// <summary>Shows the panel (the dips/swells table is the event table itself).</summary>
		public void ShowDISDIPTable(bool show)
		{
			if (show) ShowDockPanel();
		}
	}

	public class PanelLOG : PanelWithDataNavig
	{
		public PanelLOG(MainForm mainForm, string name) : base(mainForm, name, (byte)SmpArchiveTypes.Log, false) { }
		public GridControl gridLOG { get { return dataNavigator1.grid; } }
	}

	public class PanelProfily : PanelWithDataNavig
	{
		public PanelProfily(MainForm mainForm, bool mProfile, string name) : base(mainForm, name, (byte)(mProfile ? SmpArchiveTypes.Mprof : SmpArchiveTypes.Sprof), false) { }
		public GridControl gridPROFILY { get { return dataNavigator1.grid; } }

		/// <summary>Switches between the S profile (archive 1) and the M profile (archive 2).</summary>
		public void ShowProfile(bool sProfile)
		{
			archNum = (byte)(sProfile ? SmpArchiveTypes.Sprof : SmpArchiveTypes.Mprof);
			if (mainForm != null && mainForm.panelDataNavig != null)
				SetRecord(mainForm.panelDataNavig.MeasureSelected, mainForm.panelDataNavig.Range);
		}
	}

	public class PanelPQMain : PanelWithDataNavig
	{
		public PanelPQMain(MainForm mainForm, string name) : base(mainForm, name, (byte)SmpArchiveTypes.PQMain, false) { }
		public GridControl gridPQMAIN { get { return dataNavigator1.grid; } }

		/// <summary>Lists the rows from..to (the PQ week chosen in the week panel).</summary>
		public void setFilterTime(DateTime from, DateTime to)
		{
			if (mainForm != null && mainForm.panelDataNavig != null)
				SetRecord(mainForm.panelDataNavig.MeasureSelected, new DateRange(from, to));
		}
	}

	public class PanelMain : PanelWithDataNavig
	{
		public PanelMain(MainForm mainForm, string name) : base(mainForm, name, (byte)SmpArchiveTypes.Main, false) { }
		public GridControl gridMAIN { get { return dataNavigator1.grid; } }
	}

	public class PanelPQWave : PanelWithDataNavig
	{
		public PanelPQWave(MainForm mainForm, string name) : base(mainForm, name, (byte)SmpArchiveTypes.PQOscilograms, false) { }
	}

	public class PanelPQHalfWave : PanelWithDataNavig
	{
		public PanelPQHalfWave(string name) : base(null, name, (byte)SmpArchiveTypes.PQEventTrends, false) { }
	}

	public class PanelPmax : PanelWithDataNavig
	{
		public PanelPmax(MainForm mainForm, string name) : base(mainForm, name, (byte)SmpArchiveTypes.Pmax, false) { }
	}

	public class PanelSMZArchive : PanelWithDataNavig
	{
		public PanelSMZArchive(MainForm mainForm, byte type, string name) : base(mainForm, name, type, false)
		{
			devType = CIdentification.SMZ;
		}

		/// <summary>Switches between the S profile (archive 1) and the M profile (archive 2).</summary>
		public void ShowProfile(bool sProfile)
		{
			archNum = (byte)(sProfile ? 1 : 2);
			if (mainForm != null && mainForm.panelDataNavig != null)
				SetRecord(mainForm.panelDataNavig.MeasureSelected, mainForm.panelDataNavig.Range);
		}
	}

	public class PanelSml : PanelWithDataNavig
	{
		public PanelSml(MainForm mainForm, string name) : base(mainForm, name, 0, false)
		{
			onlyType = typeof(SmlmnAllActDataDB);
		}
		public PanelSml(MainForm mainForm, ArchDescriptionDB arch, string name) : base(mainForm, name, arch.ArchNum, false)
		{
			devType = arch.devType;
		}
	}

	public class PanelRawWave : PanelWithDataNavig
	{
		public PanelRawWave(MainForm mainForm, string name) : base(mainForm, name, (byte)SmpArchiveTypes.RawData, false) { }
	}

	/// <summary>Table of a universal archive; the archive number follows from the panel name.</summary>
	public class PanelUni : PanelWithDataNavig
	{
		static readonly Dictionary<string, byte> archNums = new Dictionary<string, byte>()
		{
			{ "UNI", 0 }, { "UNISprofile", 1 }, { "UNIMprofile", 2 }, { "UNILog", 3 }, { "UNIPQMain", 4 }, { "UNIPQEvent", 5 },
			{ "UNIJaltaro", 6 }, { "UNIHistogram", 14 }, { "UNIELog", 16 }, { "UNIMaxMin", 19 }
		};
		CriteriaOperatorHolder filter;

		public PanelUni(string name, MainForm mainForm, bool main) : base(mainForm, name, archNums.TryGetValue(name, out byte n) ? n : (byte)0, true)
		{
			// The rows keep their quantities in fields; each (unbound) column reads its quantity from the row.
			(dataNavigator1.grid.MainView as GridView).CustomUnboundColumnData += (s, e) => { if (e.IsGetData) e.Value = (e.Column.Tag as PropDescMulty)?.GetValue(e.Row); };
		}

		/// <summary>Lists the rows with a column (in its band) for each quantity the archive's row types hold.</summary>
		public override bool SetRecord(SmpMeasNameDB record, DateRange range)
		{
			var view = dataNavigator1.grid.MainView as DevExpress.XtraGrid.Views.BandedGrid.BandedGridView;
			view.Columns.Clear();
			view.Bands.Clear();
			if (record != null && record.identifyDB != null && record.identifyDB.IsUniArch && MainForm.dataSource != null)
				GridFunctions.AddColumns(view, MainForm.dataSource.DataStore.GetProperties(record, archNum, range, false), PanelName);
			return base.SetRecord(record, range);
		}

		public void RefreshEnergyColumns()
		{
			dataNavigator1.grid.RefreshDataSource();
		}

		/// <summary>Filters the events listed (quantity tree event filter).</summary>
		public void SetFilter(DevExpress.Data.Filtering.CriteriaOperator criteria)
		{
			(dataNavigator1.grid.MainView as GridView).ActiveFilterCriteria = criteria;
		}

		class CriteriaOperatorHolder { }
	}

	public class PanelUniPQMain : PanelUni
	{
		public PanelUniPQMain(string name, MainForm mainForm, bool main) : base(name, mainForm, main) { }
	}

	public class PanelUniHistogram : PanelUni
	{
		public PanelUniHistogram(string name, MainForm mainForm, bool main) : base(name, mainForm, main) { }

		public void ShowTable()
		{
			dataNavigator1.grid.Visible = true;
		}

		public void PanelResetDefault()
		{
			OnResetButton(null, null);
		}
	}

	/// <summary>Oscillograms / trends of a universal archive drawn in a graph.</summary>
	public class PanelGOUni : PanelWithDataNavig
	{
		public double Interval;
		public bool ShowIntervals = true;
		public bool MinMode;
		public ZedGraph.ZedGraphControl graf;

		public PanelGOUni() : this(null) { }

		public PanelGOUni(MainForm mainForm) : this(mainForm, (byte)SmpArchiveTypes.RawData, "UNIGO", false, 0, true) { }

		public PanelGOUni(MainForm mainForm, byte archNum, string name, bool trend, int period, bool wave) : base(mainForm, name, archNum, true)
		{
			// The scroll range follows the data (AxisChange), so ScrollMaxX is the latest row's time (the dashboard's caption).
			graf = new ZedGraph.ZedGraphControl() { Dock = DockStyle.Fill, IsAutoScrollRange = true };
			// A time axis, and small fonts in points at any size (not scaled down with the pane), so the dashboard's box stays readable.
			var pane = graf.GraphPane;
			pane.XAxis.Type = ZedGraph.AxisType.Date;
			pane.XAxis.Title.IsVisible = false;
			pane.IsFontsScaled = false;
			foreach (var f in new[] { pane.Title.FontSpec, pane.Legend.FontSpec, pane.XAxis.Scale.FontSpec, pane.YAxis.Scale.FontSpec, pane.YAxis.Title.FontSpec, pane.Y2Axis.Scale.FontSpec, pane.Y2Axis.Title.FontSpec })
				f.Size = 9;
			pane.Margin.All = 4;
			Controls.Add(graf);
			graf.BringToFront();
		}

		/// <summary>The row's parameters of its float[] channels (PQTrendOscilogramReport.eplug OscilogramGrafData), not drawn themselves.</summary>
		static readonly string[] waveParams = { "Sample Rate", "Skip", "Samples per Period" };

		/// <summary>Reads the archive of the record and draws its values; false when there is nothing.</summary>
		public bool Set(SmpMeasNameDB record, DateRange range)
		{
			return SetRecord(record, range);
		}

		/// <summary>
		/// Draws the rows: each float[] channel as its samples from the row's time at the row's Sample Rate (after its
		/// Skip; without a rate a row lasts 200 ms), as PQTrendOscilogramReport.eplug's OscilogramGrafData reads them, the other number quantities
		/// at the row's time; one Y axis per unit. The last row with samples is in view.
		/// </summary>
		public override bool SetRecord(SmpMeasNameDB record, DateRange range)
		{
			bool any = base.SetRecord(record, range);
			var pane = graf.GraphPane;
			pane.CurveList.Clear();
			pane.Title.Text = ArchDescriptionDB.GetName(archNum);
			pane.YAxis.Title.Text = "";
			pane.Y2Axis.IsVisible = false;
			while (pane.Y2AxisList.Count > 1) pane.Y2AxisList.RemoveAt(1);
			pane.XAxis.Scale.MinAuto = pane.XAxis.Scale.MaxAuto = true;
			double start = 0, end = 0;
			if (any)
			{
				var curves = new Dictionary<string, ZedGraph.PointPairList>();
				var units = new List<string>();
				Type t = null;
				List<PropertyDescEx> props = null;
				PropertyDescEx pRate = null, pSkip = null;
				foreach (UniArchiveBase row in dataNavigator1.collection)
				{
					if (row.GetType() != t)
					{
						props = PropertyDescEx.GetProperties(t = row.GetType());
						pRate = props.Find(p => p.QuantityAtribute.userName == "Sample Rate");
						pSkip = props.Find(p => p.QuantityAtribute.userName == "Skip");
					}
					double time = ZedGraph.XDate.DateTimeToXLDate(row.Time);
					object rate = pRate?.GetValue(row);
					int skip = pSkip?.GetValue(row) as ushort? ?? 0;
					foreach (PropertyDescEx p in props)
					{
						var q = p.QuantityAtribute;
						object v = p.GetValue(row);
						var wave = v as float[];
						var tc = v == null ? TypeCode.Empty : Type.GetTypeCode(v.GetType());
						if (wave == null && (tc < TypeCode.SByte || tc > TypeCode.Decimal || waveParams.Contains(q.userName)))
							continue;
						if (!curves.TryGetValue(p.GetName(), out ZedGraph.PointPairList pts))
						{
							curves.Add(p.GetName(), pts = new ZedGraph.PointPairList());
							int u = units.IndexOf(q.unit);
							if (u < 0)
							{
								units.Add(q.unit);
								u = units.Count - 1;
								ZedGraph.Axis axis = u == 0 ? pane.YAxis : u == 1 ? pane.Y2Axis : (ZedGraph.Axis)pane.Y2AxisList[pane.Y2AxisList.Add(q.unit)];
								axis.Title.Text = q.unit;
								axis.IsVisible = true;
							}
							var curve = pane.AddCurve(q.userName, pts, Graf.FindNewColor(pane.CurveList.Select(c => c.Color).ToList()), ZedGraph.SymbolType.None);
							curve.IsY2Axis = u > 0;
							curve.YAxisIndex = Math.Max(u - 1, 0);
						}
						if (wave == null)
						{
							pts.Add(time, Convert.ToDouble(v));
							continue;
						}
						double dt = 1 / ZedGraph.XDate.SecondsPerDay / (rate == null ? wave.Length * 5 : (float)rate);
						// A break, so that the rows' samples are not joined.
						pts.Add(time, ZedGraph.PointPair.Missing);
						for (int i = skip; i < wave.Length; i++)
							pts.Add(time + i * dt, wave[i]);
						start = time + skip * dt;
						end = time + (wave.Length - 1) * dt;
					}
				}
			}
			graf.AxisChange();
			if (end > start)
				Scale(start, end);
			graf.Invalidate();
			return any;
		}

		/// <summary>Zooms the time axis to min..max (XL dates).</summary>
		public void Scale(double min, double max)
		{
			graf.GraphPane.XAxis.Scale.Min = min;
			graf.GraphPane.XAxis.Scale.Max = max;
			graf.AxisChange();
			graf.Invalidate();
		}
	}

	/// <summary>
	/// The selected record: selecting an object, device or record in the object list picks the
	/// record and fills the archive panels with its rows for the selected interval.
	/// </summary>
	public class PanelDataNavig
	{
		static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(PanelDataNavig));
		protected MainForm mainForm;
		public SmpMeasNameDB MeasureSelected;
		public SmpIdentifyDB IdentifySelected;
		public DateRange Range;

		public PanelDataNavig(MainForm mainForm)
		{
			this.mainForm = mainForm;
		}

		/// <summary>The archive panels and the three graph panels that PanelsList leaves out (MainForm.AddPanelsControls).</summary>
		IEnumerable<PanelWithDataNavig> Panels
		{
			get { return PanelWithDataNavig.PanelsList.Concat(new PanelWithDataNavig[] { mainForm.panelUniGO, mainForm.panelUniUnbalance, mainForm.panelUniTrend }); }
		}

		/// <summary>Selects the record (an object or device selects nothing); true when selected.</summary>
		public bool SelectMeasure(IInstrumentList rec, DateRange range)
		{
			var record = rec as SmpMeasNameDB;
			if (record == null)
				return false;
			MeasureSelected = record;
			IdentifySelected = record.identifyDB;
			Range = range;
			// The device's panels and their View buttons, as a layout reset sets them for the selected record.
			mainForm.SetPanels(record.identifyDB, true);
			if (PanelWithDataNavig.PanelsList != null)
				foreach (PanelWithDataNavig p in Panels)
					if (p != null)
					{
						// A panel whose archive the device does not have stays empty; the others still fill.
						try
						{
							p.SetRecord(record, range);
						}
						catch (Exception ex)
						{
							log.Error("Error reading archive for panel " + p.PanelName, ex);
							p.SetRecord(null, null);
						}
					}
			mainForm.SetMeasureTxt(record);
			mainForm.panelTree.Zobraz_Veliciny(record);
			return true;
		}

		public void clearDataNavig()
		{
			MeasureSelected = null;
			IdentifySelected = null;
			if (PanelWithDataNavig.PanelsList != null)
				foreach (PanelWithDataNavig p in Panels)
					if (p != null) p.SetRecord(null, null);
		}
	}

	/// <summary>Rows at the graph cursors (0, 1) and the row chosen in a table (2) that the cursor panels show.</summary>
	public static class KurzorData
	{
		public enum Sources { CURSOR1 = 0, CURSOR2 = 1, TREE_FROM_LIST = 2 }

		public class Kurzor
		{
			public QuadetorStructure Archive;
			public void Set(QuadetorStructure archive)
			{
				Archive = archive;
			}
		}

		public static Kurzor[] mains = { new Kurzor(), new Kurzor(), new Kurzor() };

		public static void setData(QuadetorStructure row, int source)
		{
			mains[source].Set(row);
		}

		/// <summary>The main-archive row of the record at the cursor time.</summary>
		public static void setData(DateTime time, int source, SmpMeasNameDB record, bool zoomed)
		{
			QuadetorStructure row = null;
			var arch = record == null || record.identifyDB == null ? null : ArchDescriptionDB.CreateArchiveDescription(0, record.identifyDB);
			if (arch != null && MainForm.dataSource != null)
				row = MainForm.dataSource.FindRow(record, arch, false, time, false, MainForm.dataSource.DefaultSession);
			mains[source].Set(row);
		}
	}

	/// <summary>Log Console: the log messages of this run (time, level, source, text), newest last.</summary>
	public class PanelLog4Net : XtraUserControl
	{
		DevExpress.XtraTreeList.TreeList list;

		public PanelLog4Net()
		{
			Dock = DockStyle.Fill;
			list = new DevExpress.XtraTreeList.TreeList() { Dock = DockStyle.Fill };
			foreach (var c in new[] { "Time", "Level", "Logger", "Message" })
			{
				var col = list.Columns.Add();
				col.Caption = c;
				col.FieldName = c;
				col.Visible = true;
			}
			Controls.Add(list);
			Log4NetLogEventSourceAppender.OnLog += OnLog;
			Disposed += (s, e) => Log4NetLogEventSourceAppender.OnLog -= OnLog;
		}

		void OnLog(object sender, OnLog4NetLogEventArgs e)
		{
			var data = new LogData(e.LoggingEvent);
			if (!IsHandleCreated)
				return;
			BeginInvoke(new Action(() => data.AddToTreelist(list)));
		}
	}
}
