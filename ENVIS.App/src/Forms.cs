/*
 * Small dialogs whose constructors build every control in code, placing or docking it and wiring
 * button lambdas. Most hand the user's choices to the caller through public fields or properties
 * read after the dialog closes. OpenFileForm instead fills its fields when the import button is
 * clicked. ImportCsvForm and ReportWizard do their work from their own button handlers. Record
 * lists and counts come from a data source passed in or from the shared MainForm.dataSource.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Resources;

namespace ENVIS.App
{
	/// <summary>
	/// Popup over the object list (Show Identify Details): the device identification and, for
	/// universal devices, its last configuration.
	/// </summary>
	public class FormIdentify : Form
	{
		TextBox text;

		public FormIdentify()
		{
			// With no border, no taskbar entry and a manual start position, the popup opens
			// wherever the caller sets Location.
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Size = new Size(320, 160);
			text = new TextBox() { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle };
			Controls.Add(text);
		}

		public void setIdent(SmpIdentifyDB identify, SmpMeasNameDB measName, UniConfig config)
		{
			// A null argument adds no line. The object line also needs identify.objekt, and the
			// configuration shows only when it has a Description. With all three null the box is
			// emptied.
			var lines = new List<string>();
			if (identify != null)
			{
				if (identify.objekt != null) lines.Add(GlobalTR.Object + ": " + identify.objekt.ToString(true));
				lines.Add(identify.ToString());
			}
			if (measName != null)
				lines.Add(GlobalTR.Record + ": " + measName.MeasurementPathFull);
			if (config != null && config.Description != null)
				lines.Add(config.ToString());
			text.Text = string.Join(Environment.NewLine, lines);
		}
	}

	/// <summary>
	/// Import Data: files to import (.cea, .smparch, .zip archives; .txt, .csv through the CSV
	/// import) and the object / record they go to. Import runs from sbImport while the form is open.
	/// </summary>
	public class OpenFileForm : XtraForm
	{
		public SimpleButton sbImport;
		/// <summary>
		/// Filled by ReadSelection when sbImport is clicked; it stays null until then.
		/// </summary>
		public string[] files;
		/// <summary>Target object and record name chosen by the user (null: as stored in the files).</summary>
		public SmpNotebook userNotebook;
		/// <summary>Import the users and groups of the files too.</summary>
		public bool ImportUG { get { return chUG.Checked; } }

		ListBox lbFiles;
		TextEdit teObject, teRecord;
		CheckEdit chUG;
		/// <summary>
		/// Dialog filter string and its zero-based entry. A negative index means no preset type,
		/// and it also opens the file dialog on first show.
		/// </summary>
		string filter;
		int filterIndex;

		public OpenFileForm(string info, string objektId, string measurementId, string filter, int filterIndex)
		{
			this.filter = filter;
			this.filterIndex = filterIndex;
			Text = GlobalTR.Import;
			Size = new Size(520, 380);
			StartPosition = FormStartPosition.CenterParent;
			var lInfo = new Label() { Text = info, Dock = DockStyle.Top, Height = 36 };
			lbFiles = new ListBox() { Dock = DockStyle.Fill };
			var pTarget = new Panel() { Dock = DockStyle.Bottom, Height = 96 };
			teObject = new TextEdit() { Text = objektId, Location = new Point(100, 4), Width = 300 };
			teRecord = new TextEdit() { Text = measurementId, Location = new Point(100, 30), Width = 300 };
			chUG = new CheckEdit() { Location = new Point(100, 56), Width = 300 };
			chUG.Properties.Caption = GlobalTR.Users;
			pTarget.Controls.Add(new Label() { Text = GlobalTR.Object + ":", Location = new Point(4, 6), Width = 90 });
			pTarget.Controls.Add(new Label() { Text = GlobalTR.Record + ":", Location = new Point(4, 32), Width = 90 });
			pTarget.Controls.Add(teObject);
			pTarget.Controls.Add(teRecord);
			pTarget.Controls.Add(chUG);
			var pButtons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			var sbClose = new SimpleButton() { Text = GlobalTR.Close, DialogResult = DialogResult.Cancel };
			sbImport = new SimpleButton() { Text = GlobalTR.Import };
			var sbAdd = new SimpleButton() { Text = GlobalTR.Add + "..." };
			sbAdd.Click += (s, e) => AddFiles();
			pButtons.Controls.Add(sbClose);
			pButtons.Controls.Add(sbImport);
			pButtons.Controls.Add(sbAdd);
			// The chosen files and target are read before the import handler (added later by the caller) runs.
			sbImport.Click += (s, e) => ReadSelection();
			Controls.Add(lbFiles);
			Controls.Add(lInfo);
			Controls.Add(pTarget);
			Controls.Add(pButtons);
			CancelButton = sbClose;
			// The file dialog opens at once only when nothing was preselected through
			// SetSelectedFiles and no filter index was given.
			Shown += (s, e) => { if (lbFiles.Items.Count == 0 && filterIndex < 0) AddFiles(); };
		}

		void AddFiles()
		{
			// OpenFileDialog.FilterIndex is one-based, hence the +1; a negative index preselects
			// the fourth filter entry. Files already listed are skipped, so picking one twice
			// keeps a single entry.
			using (var dlg = new OpenFileDialog() { Filter = filter, Multiselect = true, FilterIndex = filterIndex < 0 ? 4 : filterIndex + 1 })
				if (dlg.ShowDialog(this) == DialogResult.OK)
					foreach (var f in dlg.FileNames)
						if (!lbFiles.Items.Contains(f)) lbFiles.Items.Add(f);
		}

		public void SetSelectedFiles(List<string> selection)
		{
			// Replaces the list rather than appending to it; duplicates in selection are kept as
			// given.
			lbFiles.Items.Clear();
			foreach (var f in selection)
				lbFiles.Items.Add(f);
		}

		/// <summary>
		/// Runs on every click: files takes the list as it is at that moment, and userNotebook is
		/// rebuilt from scratch.
		/// </summary>
		void ReadSelection()
		{
			files = lbFiles.Items.Cast<string>().ToArray();
			userNotebook = null;
			// Text in either box creates a target, even if the other box is empty. Both boxes
			// empty leave userNotebook null.
			if (!string.IsNullOrEmpty(teObject.Text) || !string.IsNullOrEmpty(teRecord.Text))
				userNotebook = new SmpNotebook(DevExpress.Xpo.Session.DefaultSession) { objekt = teObject.Text, measName = teRecord.Text };
		}
	}

	/// <summary>
	/// Import of .txt/.csv files into the data source through the CSV import panel: each file is
	/// shown, mapped and imported in turn.
	/// </summary>
	public class ImportCsvForm : XtraForm
	{
		ImportCsvPanel panel;
		IDataSource ds;
		string objId, measName;
		string[] files;
		/// <summary>
		/// Index into files of the file now shown; it advances only after a successful import.
		/// </summary>
		int index;

		public ImportCsvForm(IDataSource ds, string objId, string measName, string[] files)
		{
			this.ds = ds;
			this.objId = objId;
			this.measName = measName;
			this.files = files;
			Size = new Size(1000, 700);
			StartPosition = FormStartPosition.CenterParent;
			panel = new ImportCsvPanel() { Dock = DockStyle.Fill };
			var pButtons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			var bClose = new SimpleButton() { Text = GlobalTR.Close, DialogResult = DialogResult.Cancel };
			var bImport = new SimpleButton() { Text = GlobalTR.Import };
			bImport.Click += (s, e) => ImportCurrent();
			pButtons.Controls.Add(bClose);
			pButtons.Controls.Add(bImport);
			Controls.Add(panel);
			Controls.Add(pButtons);
			CancelButton = bClose;
			// The first file is loaded once the form is shown. files needs at least one entry,
			// since files[index] is read with index 0.
			Shown += (s, e) => ShowFile();
		}

		void ShowFile()
		{
			// With three files and the second one shown, the title reads "Import - b.csv (2/3)"; a
			// single file gets no counter.
			Text = GlobalTR.Import + " - " + Path.GetFileName(files[index]) + (files.Length > 1 ? " (" + (index + 1) + "/" + files.Length + ")" : "");
			panel.Init(files[index], ds, objId, measName);
		}

		void ImportCurrent()
		{
			// If the panel can't prepare the import, an error box appears and index stays put. The
			// same file can then be adjusted and imported again.
			if (!panel.InitImport())
			{
				AdvancedMessageBox.Show(this, GlobalTR.WhenImportingAnErrorOccurred, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			var session = ds.DefaultSession as DevExpress.Xpo.Session;
			// The panel's Import runs as the progress form's background work, using the data
			// source's default session. ShowDialog blocks until that work ends.
			using (var progress = new FormProgress(GlobalTR.Import, new System.ComponentModel.DoWorkEventHandler((s, e) => panel.Import(s as System.ComponentModel.BackgroundWorker, session))))
				progress.ShowDialog(this);
			ds.SetUnsavedChange();
			// Moves to the next file, or closes the form with OK after the last one.
			if (++index < files.Length)
				ShowFile();
			else
				DialogResult = DialogResult.OK;
		}
	}

	/// <summary>
	/// Delete By Time: the interval of the records' data, and whether the data inside or outside a
	/// chosen part of it are deleted.
	/// </summary>
	public class DeleteByTimeForm : XtraForm
	{
		public enum SelEnum { None, InInterval, OutOfInterval }

		/// <summary>The whole interval of the records' data.</summary>
		public DateRange AllInterval;
		public DateTime StartTime { get { return dtFrom.Value.ToUniversalTime(); } }
		public DateTime EndTime { get { return dtTo.Value.ToUniversalTime(); } }
		public SelEnum selected = SelEnum.None;

		DateTimePicker dtFrom, dtTo;
		RadioButton rbIn, rbOut;

		public DeleteByTimeForm(List<SmpMeasNameDB> records)
		{
			Text = GlobalTR.DeleteByTime;
			Size = new Size(380, 220);
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			// Gathers the date range of every archive of every record. Null records, records
			// without identification and archives without a type are skipped, as are ranges whose
			// DateMin is after DateMax.
			foreach (var rec in records)
				if (rec != null && rec.identifyDB != null)
					foreach (var arch in ArchDescriptionDB.GetArchiveList(rec.identifyDB))
					{
						if (arch == null || arch.archType == null) continue;
						var dr = MainForm.dataSource.GetDateRange(rec, arch, MainForm.dataSource.DefaultSession);
						if (dr != null && dr.DateMin <= dr.DateMax)
							AllInterval = AllInterval == null ? new DateRange(dr.DateMin, dr.DateMax) : AllInterval + dr;
					}
			if (AllInterval == null)
				AllInterval = new DateRange(DateTime.UtcNow, DateTime.UtcNow);
			string fmt = "dd.MM.yyyy HH:mm:ss";
			// AllInterval is in UTC. The pickers show local time, and StartTime and EndTime
			// convert back with ToUniversalTime.
			dtFrom = new DateTimePicker() { Format = DateTimePickerFormat.Custom, CustomFormat = fmt, Location = new Point(90, 10), Width = 260, Value = AllInterval.DateMin.ToLocalTime() };
			dtTo = new DateTimePicker() { Format = DateTimePickerFormat.Custom, CustomFormat = fmt, Location = new Point(90, 40), Width = 260, Value = AllInterval.DateMax.ToLocalTime() };
			rbIn = new RadioButton() { Text = GlobalTR.InInterval, Location = new Point(90, 72), Width = 260, Checked = true };
			rbOut = new RadioButton() { Text = GlobalTR.Remove + " " + GlobalTR.From + " / " + GlobalTR.To, Location = new Point(90, 98), Width = 260 };
			var bOK = new SimpleButton() { Text = GlobalTR.OK, Location = new Point(190, 140), DialogResult = DialogResult.OK };
			var bCancel = new SimpleButton() { Text = GlobalTR.Cancel, Location = new Point(275, 140), DialogResult = DialogResult.Cancel };
			// selected changes only through OK, which Enter also reaches via AcceptButton. Cancel
			// or closing the window leaves it None.
			bOK.Click += (s, e) => selected = rbIn.Checked ? SelEnum.InInterval : SelEnum.OutOfInterval;
			Controls.Add(new Label() { Text = GlobalTR.From + ":", Location = new Point(10, 14), Width = 75 });
			Controls.Add(new Label() { Text = GlobalTR.To + ":", Location = new Point(10, 44), Width = 75 });
			Controls.AddRange(new Control[] { dtFrom, dtTo, rbIn, rbOut, bOK, bCancel });
			AcceptButton = bOK;
			CancelButton = bCancel;
		}
	}

	/// <summary>Name of a new setting and where it is stored (0: user, 1: data source).</summary>
	public class NewSettingForm : XtraForm
	{
		public int DS { get { return rbDS.Checked ? 1 : 0; } }
		public string SetName { get { return teName.Text; } }

		TextEdit teName;
		RadioButton rbUser, rbDS;

		public NewSettingForm()
		{
			Text = GlobalTR.NewSetting;
			Size = new Size(360, 190);
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			teName = new TextEdit() { Location = new Point(90, 10), Width = 240, Text = GlobalTR.NewSetting };
			rbUser = new RadioButton() { Text = GlobalTR.User_DEFINED, Location = new Point(90, 40), Width = 240, Checked = true };
			rbDS = new RadioButton() { Text = GlobalTR.DataSource, Location = new Point(90, 64), Width = 240 };
			var bOK = new SimpleButton() { Text = GlobalTR.OK, Location = new Point(170, 110), DialogResult = DialogResult.OK };
			var bCancel = new SimpleButton() { Text = GlobalTR.Cancel, Location = new Point(255, 110), DialogResult = DialogResult.Cancel };
			Controls.Add(new Label() { Text = GlobalTR.Name + ":", Location = new Point(10, 14), Width = 75 });
			Controls.AddRange(new Control[] { teName, rbUser, rbDS, bOK, bCancel });
			AcceptButton = bOK;
			CancelButton = bCancel;
		}
	}

	/// <summary>Content of the data source: numbers of objects, devices and records.</summary>
	public class DBStatisticsForm : XtraForm
	{
		public DBStatisticsForm()
		{
			var ds = MainForm.dataSource;
			// Without a data source, the title falls back to the generic text and the grid gets no
			// rows.
			Text = ds == null ? GlobalTR.Content : ds.TxtContent;
			Size = new Size(360, 200);
			StartPosition = FormStartPosition.CenterParent;
			var grid = new DevExpress.XtraGrid.GridControl() { Dock = DockStyle.Fill };
			grid.MainView = new DevExpress.XtraGrid.Views.Grid.GridView();
			if (ds != null)
				grid.DataSource = new[]
				{
					new { Name = GlobalTR.Objects, Count = ds.GetObjectsCount() },
					new { Name = GlobalTR.Devices, Count = ds.GetIdentsCount() },
					new { Name = GlobalTR.Records, Count = ds.GetRecordsCount() },
				};
			Controls.Add(grid);
		}
	}

	/// <summary>
	/// Report wizard: the records are chosen in the object list shown in the wizard, then the
	/// report (with its setting) is run for them.
	/// </summary>
	public class ReportWizard : XtraForm
	{
		public ReportWizard(UI_panels.PanelTree tree, IDataSource ds, DevExpress.XtraBars.Docking.DockManager dm, string settingXML, string saveDesc,
			QUADETOR.GUILib.TT.Reports.MainInputForm.SaveChanges saveChanges, MethodInvoker onFinished)
		{
			Text = GlobalTR.Wizard;
			Size = new Size(600, 600);
			StartPosition = FormStartPosition.CenterParent;
			var info = new Label() { Text = GlobalTR.SelectRecords, Dock = DockStyle.Top, Height = 24 };
			var pButtons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			var bCancel = new SimpleButton() { Text = GlobalTR.Cancel, DialogResult = DialogResult.Cancel };
			var bFinish = new SimpleButton() { Text = GlobalTR.Report };
			bFinish.Click += (s, e) =>
			{
				// Only SmpMeasNameDB items selected in the tree count. With none selected, a
				// warning appears and the wizard stays open.
				var selected = tree.GetSelectedObjects<SmpMeasNameDB>();
				if (selected.Count == 0)
				{
					AdvancedMessageBox.Show(this, GlobalTR.NoInstrumentSelected, GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				DialogResult = DialogResult.OK;
				// DialogResult is set before the report starts. The report runs over the tree's
				// date range with the given setting, and onFinished is passed on to it.
				new Facade.MainReport(selected, ds, dm, true, tree.GetDateRange(), 0, settingXML, saveDesc, saveChanges, onFinished);
			};
			pButtons.Controls.Add(bCancel);
			pButtons.Controls.Add(bFinish);
			// Adding the tree to this form's Controls moves it here from any parent it had.
			tree.Dock = DockStyle.Fill;
			// WinForms docks the last added control first. The buttons and the top label therefore
			// take their strips, and the Fill-docked tree gets the rest.
			Controls.Add(tree);
			Controls.Add(info);
			Controls.Add(pButtons);
			CancelButton = bCancel;
		}
	}

	/// <summary>Turn Phases (debug): the record whose phases would be turned. No phase rotation is in the data sources.</summary>
	public class TurnPhasesForm : XtraForm
	{
		public TurnPhasesForm(SmpMeasNameDB record, IDataSource ds)
		{
			Text = GlobalTR.Phase;
			Size = new Size(360, 140);
			StartPosition = FormStartPosition.CenterParent;
			// Shows only the record's full path, or an empty label when the record is null.
			Controls.Add(new Label() { Text = record == null ? "" : record.MeasurementPathFull, Dock = DockStyle.Fill });
		}
	}
}
