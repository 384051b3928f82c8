/*
 * Previews a CSV file in a DevExpress grid and lets the user map each column to an archive, group,
 * subgroup, quantity, unit, prefix and data type. ReadData reads up to 200 lines using the
 * separator, text qualifier and encoding chosen in the combo boxes, and puts seven null
 * placeholder rows in front of them. The seven grid rows at the current top of the view are drawn
 * and edited as per-column Editor settings instead of file data. Each edit updates the column's
 * Editor, rechecks whether any data row fits it, and repaints the cells below, so mismatching data
 * cells turn salmon. Stored registry values seed the options, and choosing a language retranslates
 * all group names and reapplies the mapping.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Collections.Generic;
using ENVIS.Model;
using QUADETOR;
using System.Drawing;
using System.Globalization;
using QUADETOR.Lib;
using ENVIS.Facade;
using QUADETOR.Types;
using DevExpress.XtraEditors;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using Resources;
using DevExpress.XtraGrid.Columns;
using Drawing2D = System.Drawing.Drawing2D;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils.Drawing;
using System.Threading;
using static QUADETOR.GUILib.SetupForm;

namespace ENVIS.App
{
	public partial class ImportCsvPanel : XtraUserControl
	{
		string avgT;
		string minT;
		string maxT;

		string[] EN;

		/// <summary>
		/// Sets captions from GlobalTR; the text put into teIdentify, teObject and teRecord here is
		/// replaced later in the constructor by the values read from the registry.
		/// </summary>
		void Translate()
		{
			btnAutoSet.Text = GlobalTR.DefaultMap;
			btnLoadMapping.Text = GlobalTR.LoadMap;
			btnSave.Text = GlobalTR.SaveDefMap;
			btnSaveMapping.Text = GlobalTR.SaveMap;
			dataToolStripMenuItem.Text = GlobalTR.Data;
			headerToolStripMenuItem.Text = GlobalTR.Header;
			headerUnitToolStripMenuItem.Text = GlobalTR.Header + "+" + GlobalTR.Unit;
			ignoredToolStripMenuItem.Text = GlobalTR.Ignore;
			lblDecimalSeparator.Text = GlobalTR.DecimalSeparator + ":";
			lblEncoding.Text = GlobalTR.Encoding + ":";
			lblIdentify.Text = GlobalTR.Identify + ":";
			lblObject.Text = GlobalTR.Object + ":";
			lblRecord.Text = GlobalTR.Record + ":";
			lblSeparator.Text = GlobalTR.Separator + ":";
			lblSN.Text = GlobalTR.SerialNumber + ":";
			lblTextQ.Text = GlobalTR.TextQualifier + ":";
			teIdentify.EditValue = GlobalTR.ImportedDevice;
			teObject.EditValue = GlobalTR.Default;
			teRecord.EditValue = GlobalTR.Default;
			unitToolStripMenuItem.Text = GlobalTR.Unit;
			cbLanguage.Text = GlobalTR.Language + ":";
		}
		public System.EventHandler<System.EventArgs> InfoChanged;

		public ColumnsInfo Info = new ColumnsInfo();

		/// <summary>
		/// Rows bound to the grid. Indices 0 to 6 are null placeholders for the seven editor rows
		/// and the rest are CSV lines, so Data[i] for i &gt;= 7 holds file line i - 6.
		/// </summary>
		List<Row> Data;
		/// <summary>
		/// One Editor per grid column, indexed by the column's AbsoluteIndex. InitGrid rebuilds the
		/// array every time the file is read.
		/// </summary>
		Editor[] Editors;
		Dictionary<byte, Group[]> GroupsAll; //list groups by archive

		Dictionary<byte, Group[]> Groups;
		Group[] GroupsHarms;

		string file;
		ENVIS.Facade.IDataSource DS;

		/// <summary>
		/// Date format for the preview. It starts from the current culture and is replaced by the
		/// chosen language's format when a language is picked.
		/// </summary>
		System.Globalization.DateTimeFormatInfo dtFromat;

		/// <summary>
		/// Localized data type captions. They fill riCBDataType and are compared by value with an
		/// Editor's format, so dtNone marks a column that is not imported.
		/// </summary>
		string dtValue;
		string dtCounter;
		string dtNone;
		string dtSeconds;
		string dtBinary;

		string DateSeparator;
		string TimeSeparator;

		/// <summary>
		/// Number culture matching the chosen decimal separator: cs-CZ for ',' and en-US for
		/// anything else.
		/// </summary>
		CultureInfo culNum;

		/// <summary>
		/// Set while the constructor fills the option boxes, so cbEncoding_EditValueChanged does
		/// not call ReadData before a file is known.
		/// </summary>
		bool changedByCode;
		char separator;

		ArchDescriptionDB[] archs;

		List<string> TimeFormats;
		List<string> TimeUserFormats;

		int curRH;
		int dataStr;
		string recordS;
		string identS;
		string objektS;
		uint devNum;
		Group grStatus;
		Group grTime;
		SG sgStatus;
		SG sgMeasurement;
		Quant qRecTime;
		Quant qrecTime;

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBGroup;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBSubGroup;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBName;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBUnit;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBDataType;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBArchive;
		private DevExpress.XtraEditors.ComboBoxEdit cbTextQ;
		private DevExpress.XtraEditors.LabelControl lblTextQ;
		private DevExpress.XtraEditors.LabelControl lblEncoding;
		private DevExpress.XtraEditors.ComboBoxEdit cbEncoding;
		private DevExpress.XtraEditors.LabelControl lblDecimalSeparator;
		private DevExpress.XtraEditors.ComboBoxEdit cbDecimalSeparator;
		private DevExpress.XtraEditors.LabelControl lblSeparator;
		private DevExpress.XtraEditors.ComboBoxEdit cbSeparator;
		private DevExpress.XtraEditors.LabelControl lblIdentify;
		private DevExpress.XtraEditors.TextEdit teIdentify;
		private DevExpress.XtraEditors.SpinEdit spinEdit1;
		private DevExpress.XtraEditors.LabelControl lblRecord;
		private DevExpress.XtraEditors.LabelControl lblObject;
		private DevExpress.XtraEditors.TextEdit teRecord;
		private DevExpress.XtraEditors.TextEdit teObject;
		private DevExpress.XtraEditors.LabelControl lblSN;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem ignoredToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem headerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem dataToolStripMenuItem;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBPrefix;
		private System.Windows.Forms.ToolStripMenuItem unitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem headerUnitToolStripMenuItem;
		private DevExpress.XtraEditors.SimpleButton btnAutoSet;
		private DevExpress.XtraEditors.SimpleButton btnSave;
		private DevExpress.XtraEditors.SimpleButton btnLoadMapping;
		private DevExpress.XtraEditors.SimpleButton btnSaveMapping;
		private DevExpress.XtraEditors.LabelControl lblLanguage;
		private DevExpress.XtraEditors.ComboBoxEdit cbLanguage;

		/// <summary>
		/// Y coordinate of the line under the data type row. It is recorded while the row indicator
		/// is drawn and reset to -1 by gridControl1_Paint; -1 means there is no line to draw.
		/// </summary>
		int l1 = -1;
		/// <summary>
		/// The dotted pen draws the focus frame, and the brush fills the editor cells in
		/// gridView1_CustomDrawCell.
		/// </summary>
		System.Drawing.Pen sp = new System.Drawing.Pen(Color.Black) { DashStyle = Drawing2D.DashStyle.Dot };
		System.Drawing.Brush br = new SolidBrush(Color.LightGreen);


		/// <summary>
		/// Initializes the <see cref="ImportCsvPanel"/> class.
		/// </summary>
		public ImportCsvPanel()
		{
			InitializeComponent();
			Translate();

			dtFromat = CultureInfo.CurrentCulture.DateTimeFormat;
			this.DateSeparator = dtFromat.DateSeparator;
			this.TimeSeparator = dtFromat.TimeSeparator;

			dtValue = GlobalTR.Value;
			dtCounter = GlobalTR.Counter;
			dtNone = GlobalTR.None;
			dtSeconds = GlobalTR.Seconds;
			dtBinary = GlobalTR.Binary;

			//init archives
			archs = new ArchDescriptionDB[100];
			// Only slots 0 and 6 of the archive table are filled. InitGrid gives every new Editor
			// the first combo item, the Main archive.
			archs[0] = new ArchDescriptionDB(SmpArchiveTypes.Main);
			archs[6] = new ArchDescriptionDB(SmpArchiveTypes.Jaltaro);
			riCBArchive.Items.Clear();
			riCBArchive.Items.Add(archs[0]);
			riCBArchive.Items.Add(archs[6]);
			InitGroups();

			//format combobox
			riCBDataType.Items.Clear();
			riCBDataType.Items.Add(dtNone);
			riCBDataType.Items.Add(dtValue);
			riCBDataType.Items.Add(dtCounter);
			riCBDataType.Items.Add(dtBinary);
			riCBDataType.Items.Add(dtSeconds);

			riCBPrefix.Items.Clear();
			riCBPrefix.Items.Add("T ×10^12");
			riCBPrefix.Items.Add("G ×10^9");
			riCBPrefix.Items.Add("M ×10^6");
			riCBPrefix.Items.Add("k ×10^3");
			riCBPrefix.Items.Add("×1");
			riCBPrefix.Items.Add("m ×10^-3");
			riCBPrefix.Items.Add("µ ×10^-6");
			riCBPrefix.Items.Add("n ×10^-9");
			riCBPrefix.Items.Add("p ×10^-12");

			//encoding
			string defEnc = RegENVIS.Read("ImportCSV", "Encoding", "utf-8");
			cbEncoding.Properties.Items.Clear();
			EncodingInfo[] encods = Encoding.GetEncodings();
			// Encodings are sorted by SortByName, and the stored default is found by matching its
			// Name. If nothing matches, index 0 stays selected.
			Array.Sort(encods, SortByName);
			int cnt = encods.Length;
			Encod[] ens = new Encod[cnt];

			int indexEnc = 0;
			for (int i = 0; i < cnt; i++)
			{
				var enc = encods[i];
				if (enc.Name == defEnc)
				{
					indexEnc = i;
				}
				ens[i] = new Encod(enc);
			}

			changedByCode = true;
			cbEncoding.Properties.Items.AddRange(ens);
			cbEncoding.SelectedIndex = indexEnc;

			//separator
			cbSeparator.Properties.Items.Clear();
			cbSeparator.Properties.Items.Add(";");
			cbSeparator.Properties.Items.Add(",");
			cbSeparator.Properties.Items.Add("Tab");
			cbSeparator.Properties.Items.Add("Space");
			string sep = RegENVIS.Read("ImportCSV", "Separator", ";");
			// Stored separator strings map to combo indexes, and SetProps maps the same indexes
			// back to characters. Any unknown stored value falls back to ';'.
			switch (sep)
			{
				case ",": cbSeparator.SelectedIndex = 1; break;
				case "\t": cbSeparator.SelectedIndex = 2; break;
				case " ": cbSeparator.SelectedIndex = 3; break;
				default: cbSeparator.SelectedIndex = 0; break;
			}

			//text qualifier
			cbTextQ.Properties.Items.Clear();
			cbTextQ.Properties.Items.Add("'");
			cbTextQ.Properties.Items.Add("\"");
			cbTextQ.EditValue = RegENVIS.Read("ImportCSV", "TextQ", "\"");

			// A stored qualifier that is neither of the two items leaves no selection, so the
			// single quote is chosen.
			if (cbTextQ.SelectedIndex == -1)
			{
				cbTextQ.SelectedIndex = 0;
			}
			// Cleared before the decimal separator is set, so cbDecimalSeparator_EditValueChanged
			// runs and builds culNum.
			this.changedByCode = false;

			//decimal sep
			cbDecimalSeparator.Properties.Items.Clear();
			cbDecimalSeparator.Properties.Items.Add(",");
			cbDecimalSeparator.Properties.Items.Add(".");
			// The default comes from the current culture's decimal separator; any other stored
			// value falls back to ','.
			cbDecimalSeparator.EditValue = RegENVIS.Read("ImportCSV", "DecSeparator", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
			if (cbDecimalSeparator.SelectedIndex == -1)
			{
				cbDecimalSeparator.SelectedIndex = 0;
			}

			// Aggregate words in the current UI culture. cbLanguage_SelectedIndexChanged
			// retranslates them when a specific language is chosen.
			avgT = QuantityDescriptAttribute.Translate("avg");
			minT = QuantityDescriptAttribute.Translate("min");
			maxT = QuantityDescriptAttribute.Translate("max");

			teObject.Text = RegENVIS.Read("ImportCSV", "Objekt", "DEFAULT");
			teIdentify.Text = RegENVIS.Read("ImportCSV", "Device", "CSVImport");
			teRecord.Text = RegENVIS.Read("ImportCSV", "Record", "DEFAULT");
			spinEdit1.Value = RegENVIS.Read("ImportCSV", "DeviceNo", 0);

			// language
			cbLanguage.Properties.Items.Clear();
			// Item 0 is the autodetect entry, a plain string. The change handler tells it apart
			// from LanguageStr items because the cast to LanguageStr yields null.
			cbLanguage.Properties.Items.Add(GlobalTR.Autodetect);
			foreach (var l in SystemInfo.GetInstalledLanguages())
			{
				cbLanguage.Properties.Items.Add(new LanguageStr(l));
			}
			cbLanguage.SelectedIndex = 0;
		}

		private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			var lang = cbLanguage.SelectedItem as LanguageStr;
			if (lang != null)
			{
				dtFromat = lang.cultureInfo.DateTimeFormat;
				this.DateSeparator = dtFromat.DateSeparator;
				this.TimeSeparator = dtFromat.TimeSeparator;

				// The UI culture is switched only for the translation calls and restored in
				// finally, so a failing translation does not leave the thread in the chosen
				// language.
				CultureInfo oldCI = Thread.CurrentThread.CurrentUICulture;
				try
				{
					Thread.CurrentThread.CurrentUICulture = lang.cultureInfo;
					this.avgT = QuantityDescriptAttribute.Translate("avg");
					this.minT = QuantityDescriptAttribute.Translate("min");
					this.maxT = QuantityDescriptAttribute.Translate("max");
					foreach (var groups in GroupsAll.Values)
					{
						foreach (var gr in groups)
						{
							string tr = QuantityDescriptAttribute.TranslateSplit(gr.Name);
							gr.Translation = tr;
							// A lower-case copy is kept next to each translation; a null
							// translation stays null.
							gr.lTranslation = tr?.ToLower();
							if (gr.SubGroups != null)
							{
								foreach (var sgr in gr.SubGroups)
								{
									tr = QuantityDescriptAttribute.Translate(sgr.Name);
									sgr.Translation = tr;
									sgr.lTranslation = tr?.ToLower();
									if (sgr.Quants != null)
									{
										foreach (var q in sgr.Quants)
										{
											tr = QuantityDescriptAttribute.Translate(q.Name);
											q.Translation = tr;
											q.lTranslation = tr?.ToLower();
										}
									}
								}
							}
						}
					}
				}
				finally
				{
					Thread.CurrentThread.CurrentUICulture = oldCI;
				}
				// Reapplies the default map with the new names. setHeaders is true only on the
				// first language change after InitGrid and is cleared afterwards.
				AutoSetEditors(setHeaders, new string[] { xmlFilename });
				setHeaders = false;
			}
			else
			{
				AutoDetectLanguage();
			}
		}

		int dataStart = 0;

		bool setHeaders;

		private void cbDecimalSeparator_EditValueChanged(object sender, EventArgs e)
		{
			// Text[0] needs a non-empty selection. The culture is rebuilt and the grid refreshed
			// so data cells are rechecked with the new separator.
			decSep = cbDecimalSeparator.Text[0];
			culNum = new CultureInfo(decSep == ',' ? "cs-CZ" : "en-US", false);
			gridView1.RefreshData();
		}

		private void cbEncoding_EditValueChanged(object sender, EventArgs e)
		{
			if (changedByCode)
			{
				return;
			}
			this.ReadData();
		}

		private void btnAutoSet_Click(object sender, EventArgs e)
		{
			this.AutoSetEditors(false, new string[] { xmlFilename });
			gridView1.RefreshData();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			this.SaveMap(ImportCsvPanel.xmlFilename, false);
		}

		private void btnSaveMapping_Click(object sender, EventArgs e)
		{
			// Overwrite prompting is off, and SaveMap gets true, unlike the default-map button,
			// which passes false.
			using (System.Windows.Forms.SaveFileDialog SFD = new System.Windows.Forms.SaveFileDialog() { OverwritePrompt = false, Filter = ExtFilter.CSVMap })
			{
				if (SFD.ShowDialog(this) == DialogResult.OK)
				{
					this.SaveMap(SFD.FileName, true);
				}
			}
		}

		private void btnLoadMapping_Click(object sender, EventArgs e)
		{
			using (System.Windows.Forms.OpenFileDialog OFD = new System.Windows.Forms.OpenFileDialog() { Filter = ExtFilter.CSVMap })
			{
				if (OFD.ShowDialog(this) == DialogResult.OK)
				{
					this.AutoSetEditors(true, new string[] { OFD.FileName });
				}
			}
		}

		private char decSep;
		private char strSep;
		Encoding encoding;

		/// <summary>
		/// Copies the option boxes into the fields ReadData uses. The encoding box must hold an
		/// Encod item, and the separator and qualifier boxes need text.
		/// </summary>
		private void SetProps()
		{
			this.decSep = cbDecimalSeparator.Text[0];
			culNum = new CultureInfo(decSep == ',' ? "cs-CZ" : "en-US", false);

			switch (cbSeparator.SelectedIndex)
			{
				default: separator = ';'; break;
				case 1: separator = ','; break;
				case 2: separator = '\t'; break;
				case 3: separator = ' '; break;
			}

			strSep = cbTextQ.Text[0];

			this.encoding = (cbEncoding.EditValue as Encod).Encoding.GetEncoding();
		}

		private void ReadData()
		{
			this.SetProps();
			// Seven null rows reserve grid rows for the archive, group, subgroup, name, unit,
			// prefix and data type editors. The getter returns no value for them.
			Data = new List<Row>();
			Data.Add(null);
			Data.Add(null);
			Data.Add(null);
			Data.Add(null);
			Data.Add(null);
			Data.Add(null);
			Data.Add(null);
			using (CSVReader sr = new CSVReader(new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read), separator, strSep, encoding, 10000))
			{
				string[] cols;
				int max = 0;
				int l;
				int count = 0;
				// Reading stops at end of file, when the reader reports its length limit, or after
				// 200 lines, so the preview stays small.
				while (!sr.EndOfStream && !sr.MaxLenReached)
				{
					cols = sr.ReadLine().ToArray();
					l = cols.Length;
					for (int i = 0; i < l; i++)
					{
						// Fields longer than 10000 characters are cut to their first 10000.
						if (cols[i].Length > 10000)
						{
							cols[i] = cols[i].Remove(10000);
						}
					}
					// max tracks the widest line, and shorter rows show empty cells. For example,
					// lines of 3, 5 and 4 fields give 5 columns.
					if (l > max)
					{
						max = l;
					}

					Data.Add(new Row(cols));
					count++;
					if (count >= 200)
						break;
				}

				// Editors and columns are built before the data source is attached, so the unbound
				// column handler finds an Editor for every column.
				this.InitGrid(max);
			}
			gridControl1.DataSource = Data;
		}

		/// <summary>
		/// A column is OK when its type is none or when at least one data row from index 7 passes
		/// TestEditor. A row shorter than the column is tested with an empty string.
		/// </summary>
		void SetEditorOK(int index)
		{
			Editor ed = Editors[index];

			if (ed.DataTypeF == dtNone)
			{
				ed.OK = true;
				return;
			}

			int max = Data.Count;
			for (int i = 7; i < max; i++)
			{
				var cols = Data[i].Columns;
				if (TestEditor(ed, index < cols.Length ? cols[index] : ""))
				{
					ed.OK = true;
					return;
				}
			}
			ed.OK = false;
			return;
		}

		void InitGrid(int columns)
		{
			ArchDescriptionDB adb = riCBArchive.Items[0] as ArchDescriptionDB;

			// Every column starts as not imported, in the first archive.
			Editors = new Editor[columns];
			for (int i = 0; i < columns; i++)
			{
				Editors[i] = new Editor(adb, dtNone);
			}
			// setHeaders tells the next language-driven AutoSetEditors call to set headers too.
			// AutoDetectLanguage runs before the columns are added to the view.
			setHeaders = true;
			this.AutoDetectLanguage();

			gridView1.BeginUpdate();
			gridView1.Columns.Clear();
			for (int i = 1; i <= columns; i++)
			{
				GridColumn col = gridView1.Columns.Add();
				// Field names run 1..n, while AbsoluteIndex is 0-based. The handlers use
				// AbsoluteIndex to index both Editors and a row's fields.
				col.FieldName = i.ToString();
				col.UnboundType = DevExpress.Data.UnboundColumnType.Object;
				col.Caption = i.ToString();
				col.Visible = true;
			}
			gridView1.EndUpdate();
		}

		/// <summary>
		/// Returns the handle of the last row laid out in the view, or -1 if there is none. With
		/// -1, the refresh loop in the cell handler does not run.
		/// </summary>
		int GetLastVisibleRow()
		{
			GridViewInfo info = this.gridView1.GetViewInfo() as GridViewInfo;
			if (info == null || info.RowsInfo == null || info.RowsInfo.Count == 0)
			{
				return -1;
			}

			GridRowInfo rowInfo = info.RowsInfo[info.RowsInfo.Count - 1];
			return rowInfo.RowHandle;
		}

		private void gridView1_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
		{
			int col = e.Column.AbsoluteIndex;
			int dataRow = e.ListSourceRowIndex;
			// Editor rows are found relative to TopRowIndex, so the seven rows at the top of the
			// scrolled view always act as editors.
			int tr = this.gridView1.TopRowIndex;

			if (e.IsSetData)
			{
				// The offset picks the Editor property. For example, with TopRowIndex 0, editing
				// row 4 sets the unit. Each case rechecks the column and calls SetInfo.
				switch (dataRow - tr)
				{
					case 0: // archive
						Editors[col].Arch = e.Value as ArchDescriptionDB;
						SetEditorOK(col);
						SetInfo();
						break;
					case 1: // group
						Editors[col].SetGroup(e.Value, GroupsAll, true);
						SetEditorOK(col);
						SetInfo();
						break;
					case 2: // subgroup
						Editors[col].SetSubGroup(e.Value, true);
						SetEditorOK(col);
						SetInfo();
						break;
					case 3: // name
						Editors[col].SetQuant(e.Value);
						SetEditorOK(col);
						SetInfo();
						break;
					case 4: // unit
						Editors[col].Unit = e.Value as string;
						SetEditorOK(col);
						SetInfo();
						break;
					case 5: // prefix
						Editors[col].Prefix = e.Value as string;
						SetEditorOK(col);
						SetInfo();
						break;
					case 6: // data type
						Editors[col].DataType = e.Value as string;
						SetEditorOK(col);
						SetInfo();
						break;
				}

				// Cells below the edited one are refreshed down to the last visible row, so their
				// validation colours follow the new setting.
				int lr = GetLastVisibleRow();
				for (int i = dataRow + 1; i <= lr; i++)
				{
					gridView1.RefreshRowCell(i, e.Column);
				}
			}
			else
			{
				// Placeholder rows are null and short rows have fewer fields. In both cases
				// e.Value is left unset.
				if (this.Data != null && dataRow < this.Data.Count)
				{
					var data = Data[dataRow];
					if (data != null && col < data.Columns.Length)
					{
						e.Value = data.Columns[col];
					}
				}
			}
		}

		private void gridView1_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
		{
			int row = e.RowHandle;
			int tr = gridView1.TopRowIndex;
			int vrow = row - tr;

			e.Info.ImageIndex = -1;
			switch (vrow)
			{
				case 0:
					e.Info.DisplayText = GlobalTR.Archive;
					break;
				case 1:
					e.Info.DisplayText = GlobalTR.Group;
					break;
				case 2:
					e.Info.DisplayText = GlobalTR.SubGroup;
					break;
				case 3:
					e.Info.DisplayText = GlobalTR.Name;
					break;
				case 4:
					e.Info.DisplayText = GlobalTR.Unit;
					break;
				case 5:
					e.Info.DisplayText = GlobalTR.Prefix;
					break;
				case 6:
					e.Info.DisplayText = GlobalTR.DataType;
					// Stores the bottom edge of the data type row for the separator line drawn in
					// gridControl1_Paint.
					this.l1 = e.Bounds.Bottom - 1;
					break;
				default:
					// Data rows are numbered from 1, so row handle 7 shows as 1. The row's role is
					// appended when Typ is 1 to 4.
					if (row > 0)
					{
						string rowType = null;
						switch (Data[row].Typ)
						{
							case 1:
								rowType = ": " + GlobalTR.Header;
								break;
							case 2:
								rowType = ": " + GlobalTR.Unit;
								break;
							case 3:
								rowType = ": " + GlobalTR.Header + "+" + GlobalTR.Unit;
								break;
							case 4:
								rowType = ": " + GlobalTR.Data;
								break;
						}

						e.Info.DisplayText = (e.RowHandle - 6).ToString() + rowType;
					}
					break;
			}
		}

		private void gridControl1_Paint(object sender, PaintEventArgs e)
		{
			if (this.l1 != -1)
			{
				// The line is drawn once for each recorded position and l1 is then reset, so it
				// appears again only after the data type row indicator is redrawn.
				e.Graphics.DrawLine(System.Drawing.Pens.Black, 2, l1, gridControl1.Width - 3, l1);
				this.l1 = -1;
			}
		}

		private void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			try
			{
				int row = e.RowHandle;
				int tr = gridView1.TopRowIndex;
				string text;

				Rectangle r, rText;
				// Editor rows are painted completely here. Data rows only get a background colour
				// and return to the grid's default drawing.
				switch (row - tr)
				{
					case 0:
						text = Editors[e.Column.AbsoluteIndex].Arch.ToString();
						break;
					case 1:
						text = Editors[e.Column.AbsoluteIndex].Group.ToString();
						break;
					case 2:
						text = Editors[e.Column.AbsoluteIndex].SubGroup.ToString();
						break;
					case 3:
						text = Editors[e.Column.AbsoluteIndex].Translation;
						break;
					case 4:
						text = Editors[e.Column.AbsoluteIndex].Unit;
						break;
					case 5:
						text = Editors[e.Column.AbsoluteIndex].Prefix;
						break;
					case 6:
						text = Editors[e.Column.AbsoluteIndex].DataTypeF;
						break;
					default:
						// Typ 0 rows are grey and header or unit rows light blue. Data cells are
						// grey when the column is not imported and salmon when they fail
						// TestEditor.
						switch (Data[row].Typ)
						{
							case 0:
								e.Appearance.BackColor = Color.LightGray;
								break;
							case 4:
								Editor ed = Editors[e.Column.AbsoluteIndex];
								if (ed.format == dtNone)
								{
									e.Appearance.BackColor = Color.LightGray;
									break;
								}

								if (!TestEditor(ed, e.DisplayText))
								{
									e.Appearance.BackColor = Color.LightSalmon;
								}

								break;
							default:
								e.Appearance.BackColor = Color.LightBlue;
								break;
						}

						return;
				}

				r = e.Bounds;
				// The fill is inflated by one pixel to cover the grid lines. The text is inset by
				// two pixels and drawn on one line, with an ellipsis when trimmed.
				r.Inflate(1, 1);
				e.Graphics.FillRectangle(br, r);
				rText = e.Bounds;
				rText.Inflate(-2, -2);
				e.Appearance.DrawString(e.Cache, text, rText, new System.Drawing.StringFormat() { LineAlignment = System.Drawing.StringAlignment.Center, Trimming = System.Drawing.StringTrimming.EllipsisCharacter, FormatFlags = System.Drawing.StringFormatFlags.NoWrap });
				// The focused editor cell gets a dotted frame, shrunk by one pixel so it fits
				// inside the fill.
				if (row == gridView1.FocusedRowHandle && e.Column == gridView1.FocusedColumn)
				{
					r.Height--;
					r.Width--;
					e.Graphics.DrawRectangle(sp, r);
				}
				// Handled stops the grid from drawing its own cell over the custom painting.
				e.Handled = true;
			}
			catch (Exception ex)
			{
				// Drawing errors, for example before any file has been read and Editors is still
				// null, are logged and swallowed so painting continues.
				LogFnc.LogDebug(ex);
			}
		}
	}
}
