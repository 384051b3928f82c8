/*
 * Builds the CSV import panel as a vertical split, with settings editors in the top pane and a
 * preview grid below. The grid carries seven combo-box editors and a context menu for choosing a
 * line's kind. All five menu items share one click handler.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;

namespace ENVIS.App
{
	public partial class ImportCsvPanel
	{
		/// <summary>Kind of a file line in the preview (Row.Typ).</summary>
		enum eRowType { ignored = 0, header = 1, unit = 2, header_unit = 3, data = 4 }

		/// <summary>The seven editor rows at the top of the preview, by their offset from the top visible row.</summary>
		enum eRepo { Archive = 0, Group = 1, SubGroup = 2, Name = 3, Unit = 4, Prefix = 5, DataType = 6 }

		/// <summary>Quantity groups by archive: the analysis (main) archive and the energy (electricity meter) archive.</summary>
		enum EiGrupy : byte { Analiza = 0, Plus = 6 }

		/// <summary>A language of the header texts (Language combo).</summary>
		class LanguageStr
		{
			public CultureInfo cultureInfo;

			public LanguageStr(CultureInfo cultureInfo)
			{
				this.cultureInfo = cultureInfo;
			}

			public override string ToString() => cultureInfo.NativeName;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.splitContainerControl1 = new SplitContainerControl();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new GridView();
			this.riCBArchive = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.riCBGroup = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.riCBSubGroup = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.riCBName = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.riCBUnit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.riCBPrefix = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.riCBDataType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.ignoredToolStripMenuItem = new ToolStripMenuItem();
			this.headerToolStripMenuItem = new ToolStripMenuItem();
			this.unitToolStripMenuItem = new ToolStripMenuItem();
			this.headerUnitToolStripMenuItem = new ToolStripMenuItem();
			this.dataToolStripMenuItem = new ToolStripMenuItem();
			this.lblObject = new LabelControl();
			this.teObject = new TextEdit();
			this.lblIdentify = new LabelControl();
			this.teIdentify = new TextEdit();
			this.lblSN = new LabelControl();
			this.spinEdit1 = new SpinEdit();
			this.lblRecord = new LabelControl();
			this.teRecord = new TextEdit();
			this.lblEncoding = new LabelControl();
			this.cbEncoding = new ComboBoxEdit();
			this.lblSeparator = new LabelControl();
			this.cbSeparator = new ComboBoxEdit();
			this.lblTextQ = new LabelControl();
			this.cbTextQ = new ComboBoxEdit();
			this.lblDecimalSeparator = new LabelControl();
			this.cbDecimalSeparator = new ComboBoxEdit();
			this.lblLanguage = new LabelControl();
			this.cbLanguage = new ComboBoxEdit();
			this.btnAutoSet = new SimpleButton();
			this.btnSave = new SimpleButton();
			this.btnLoadMapping = new SimpleButton();
			this.btnSaveMapping = new SimpleButton();
			this.SuspendLayout();
			// 
			// splitContainerControl1: settings above, file preview below
			// 
			this.splitContainerControl1.Dock = DockStyle.Fill;
			this.splitContainerControl1.Horizontal = false;
			this.splitContainerControl1.SplitterPosition = 120;
			this.splitContainerControl1.Name = "splitContainerControl1";
			int y1 = 8, y2 = 36, y3 = 64, y4 = 92;
			Place(this.lblObject, "Object", 8, y1); Place(this.teObject, null, 90, y1 - 3, 160);
			Place(this.lblIdentify, "Device", 8, y2); Place(this.teIdentify, null, 90, y2 - 3, 160);
			Place(this.lblSN, "SN", 8, y3); Place(this.spinEdit1, null, 90, y3 - 3, 160);
			Place(this.lblRecord, "Record", 8, y4); Place(this.teRecord, null, 90, y4 - 3, 160);
			Place(this.lblEncoding, "Encoding", 270, y1); Place(this.cbEncoding, null, 370, y1 - 3, 160);
			Place(this.lblSeparator, "Separator", 270, y2); Place(this.cbSeparator, null, 370, y2 - 3, 160);
			Place(this.lblTextQ, "Text qualifier", 270, y3); Place(this.cbTextQ, null, 370, y3 - 3, 160);
			Place(this.lblDecimalSeparator, "Decimal separator", 270, y4); Place(this.cbDecimalSeparator, null, 370, y4 - 3, 160);
			Place(this.lblLanguage, "Language", 550, y1); Place(this.cbLanguage, null, 650, y1 - 3, 160);
			Place(this.btnAutoSet, "Auto set", 550, y2 - 3, 120); Place(this.btnSave, "Save", 680, y2 - 3, 120);
			Place(this.btnLoadMapping, "Load mapping", 550, y3 - 3, 120); Place(this.btnSaveMapping, "Save mapping", 680, y3 - 3, 120);
			this.cbEncoding.EditValueChanged += new EventHandler(this.cbEncoding_EditValueChanged);
			this.cbDecimalSeparator.EditValueChanged += new EventHandler(this.cbDecimalSeparator_EditValueChanged);
			this.cbLanguage.SelectedIndexChanged += new EventHandler(this.cbLanguage_SelectedIndexChanged);
			this.btnAutoSet.Click += new EventHandler(this.btnAutoSet_Click);
			this.btnSave.Click += new EventHandler(this.btnSave_Click);
			this.btnLoadMapping.Click += new EventHandler(this.btnLoadMapping_Click);
			this.btnSaveMapping.Click += new EventHandler(this.btnSaveMapping_Click);
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = DockStyle.Fill;
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.ContextMenuStrip = this.contextMenuStrip1;
			this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.riCBArchive, this.riCBGroup, this.riCBSubGroup, this.riCBName, this.riCBUnit, this.riCBPrefix, this.riCBDataType});
			this.gridControl1.Paint += new PaintEventHandler(this.gridControl1_Paint);
			this.splitContainerControl1.Panel2.Controls.Add(this.gridControl1);
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.CustomRowCellEditForEditing += new CustomRowCellEditEventHandler(this.gridView1_CustomRowCellEditForEditing);
			this.gridView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridView1_ShowingEditor);
			this.gridView1.ShownEditor += new EventHandler(this.gridView1_ShownEditor);
			this.gridView1.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanging);
			this.gridView1.RowClick += new RowClickEventHandler(this.gridView1_RowClick);
			this.gridView1.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridView1_CustomUnboundColumnData);
			this.gridView1.CustomDrawRowIndicator += new RowIndicatorCustomDrawEventHandler(this.gridView1_CustomDrawRowIndicator);
			this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView1_CustomDrawCell);
			// 
			// contextMenuStrip1: kind of the clicked file line
			// 
			this.ignoredToolStripMenuItem.CheckOnClick = true;
			this.headerToolStripMenuItem.CheckOnClick = true;
			this.unitToolStripMenuItem.CheckOnClick = true;
			this.headerUnitToolStripMenuItem.CheckOnClick = true;
			this.dataToolStripMenuItem.CheckOnClick = true;
			this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
			this.ignoredToolStripMenuItem, this.headerToolStripMenuItem, this.unitToolStripMenuItem, this.headerUnitToolStripMenuItem, this.dataToolStripMenuItem});
			this.ignoredToolStripMenuItem.Click += new EventHandler(this.ignoredToolStripMenuItem_Click);
			this.headerToolStripMenuItem.Click += new EventHandler(this.ignoredToolStripMenuItem_Click);
			this.unitToolStripMenuItem.Click += new EventHandler(this.ignoredToolStripMenuItem_Click);
			this.headerUnitToolStripMenuItem.Click += new EventHandler(this.ignoredToolStripMenuItem_Click);
			this.dataToolStripMenuItem.Click += new EventHandler(this.ignoredToolStripMenuItem_Click);
			// 
			// ImportCsvPanel
			// 
			this.Controls.Add(this.splitContainerControl1);
			this.Name = "ImportCsvPanel";
			this.Size = new Size(900, 600);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Sets the text only when one is given, so editors passed null keep their own text. The
		/// default width is 80 pixels, and every control lands in the top pane.
		/// </summary>
		void Place(Control c, string text, int x, int y, int width = 80)
		{
			if (text != null) c.Text = text;
			c.Location = new Point(x, y);
			c.Width = width;
			this.splitContainerControl1.Panel1.Controls.Add(c);
		}
	}
}
