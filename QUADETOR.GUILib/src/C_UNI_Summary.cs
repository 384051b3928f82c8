/*
 * Summary tab that shows the whole configuration as a read-only grid with an HTML value column,
 * comparing current edits against the loaded state. SetToGUI builds ListR, which is shown, and
 * ListR2, the baseline, from the same config. SetToGUI2 collects every panel's edits into the copy
 * uni2, rebuilds ListR, and compares each row with the baseline row at the same index. This needs
 * SetToGUI first; with an empty ListR2 nothing is compared. Double-clicking a row jumps to the tab
 * whose int Tag equals the row's ic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using QUADETOR.Lib;
using QUADETOR.Structures;
using static QUADETOR.Structures.ConfigSummaryString;

namespace QUADETOR.GUILib
{
    public class C_UNI_Summary : AbstractSettingUniPanel
    {
        /// <summary>
        /// This field hides the base ic; the constructor sets it, and the base field is left
        /// untouched.
        /// </summary>
        int ic;
      
        int gc;        
        SettingFormUNI sForm;

        /// <summary>
        /// The working copy is made from uni on the first SetToGUI2 call and reused afterwards, so
        /// later calls write over the same object.
        /// </summary>
        UniversalConfigs uni2;

        private IContainer components;
        private GridControl gridControl1;
        private GridView GV1;
        private GridColumn cValue;
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit repositoryItemRichTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;

        private void Translate()
        {
            cValue.Caption = global::Resources.GlobalTR.Value;
        }

        public List<SummaryRow> ListR = new List<SummaryRow>();
        private List<SummaryRow> ListR2 = new List<SummaryRow>();

        public C_UNI_Summary()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            Translate();
        }

        /// <summary>
        /// The grid is bound to ListR here, before the list holds rows, so later fills need
        /// RefreshDataSource.
        /// </summary>
        public C_UNI_Summary(DeviceManager devM, UniversalConfigs uni, System.Collections.Generic.List<AbstractSettingUniPanel> clist, SettingFormUNI sForm)
        {
            this.devM = devM;
            this.uni = uni;
            this.sForm = sForm;

            // This call is required by the Windows Form Designer.
            InitializeComponent();
            Translate();

            ic = uni.GetConfIC("HDO");

            gridControl1.DataSource = ListR;
        }

        public override string GetName()
        {
            return global::Resources.GlobalTR.Summary;
        }
      
        /// <summary>
        /// The empty override skips the base AddChangeDetect, so this panel never sets Changed.
        /// </summary>
        public override void Initialize(System.Collections.Generic.List<AbstractSettingUniPanel> clist)
        {
        }

        /// <summary>
        /// Linear search over the form's tabs by int Tag; returns null when none match.
        /// </summary>
        public XtraTabPage GetTabPage(int ic)
        {
            for (int a = 0; a < sForm.TabControl.TabPages.Count; a++)
            {
                if (sForm.TabControl.TabPages[a].Tag is int)
                {
                    int ictg = (int)sForm.TabControl.TabPages[a].Tag;
                    if (ictg == ic)
                     return sForm.TabControl.TabPages[a];
                }
            }

            return null;
        }

        public void SetToGUI2()
        {
            try
            {
                if(uni2 == null)
                    uni2 = new UniversalConfigs(uni);

                for (int i = 0; i < sForm.clist.Count; i++) 
                {
                    try
                    {           
                        // With forSummary true, a panel that throws gets a message box and the
                        // loop continues, so one failing panel does not stop the others.
                        sForm.clist[i].SetFromGUI(uni2, true);
                    }
                    catch (Exception ex)
                    {
                        AdvancedMessageBox.Show(ex.Message, global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    }
                }

                QUADETOR.Structures.ConfigSummaryString.CreateList(ListR, uni2);

                // Only indexes present in both lists are compared: with 12 current rows and 10
                // baseline rows, rows 0 to 9 are compared and rows 10 and 11 are left as built.
                int cc = ListR.Count >= ListR2.Count ? ListR2.Count : ListR.Count;

                for (int i = 0; i < cc; i++)
                {
                    if (ListR[i] == null)
                        continue;

                    // Compare against the baseline row runs before Create, so the created row
                    // already carries the comparison result.
                    ListR[i].HTML = true;
                    ListR[i].Compare(ListR2[i].list);
                    ListR[i].Create();
                }

                gridControl1.RefreshDataSource();
                
            }
            catch(Exception ex)
            {
                // Failures in building the summary are logged only and are not shown to the user.
                log.Error(ex);
            }
            
        }
          
        /// <summary>
        /// Both lists come from the same config, so right after this call the display matches the
        /// baseline. A null uni or devM returns quietly, and exceptions are swallowed.
        /// </summary>
        public override void SetToGUI(UniversalConfigs uni)
        {
            if(uni == null)
                return;

            if (devM == null)
                return;

            try
            {
                QUADETOR.Structures.ConfigSummaryString.CreateList(ListR, uni);
                QUADETOR.Structures.ConfigSummaryString.CreateList(ListR2, uni);              
                gridControl1.RefreshDataSource();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The summary adds nothing to the configuration when the form collects values.
        /// </summary>
        public override void SetFromGUI(UniversalConfigs uni)
        {
        }

        private void GV1_DoubleClick(object sender, EventArgs e)
        {
            SummaryRow SR = GV1.GetFocusedRow() as SummaryRow;
            if (SR == null)
                return;

            sForm.TabControl.SelectedTabPage = GetTabPage(SR.ic);
        }

        private void GV1_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {            
            int rowNumber = e.RowHandle;
            SummaryRow SR = GV1.GetRow(rowNumber) as SummaryRow;
            e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;

            // The 150-pixel indicator column shows the row's cName, or "Name" when the handle has
            // no SummaryRow.
            e.Info.DisplayText = SR == null ? "Name" : SR.cName;            
            // ImageIndex -1 stops the grid from drawing its indicator glyph over the name.
            e.Info.ImageIndex = -1; ;
        }



        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.GV1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemRichTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GV1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRichTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.GV1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemRichTextEdit1,
            this.repositoryItemMemoEdit1});
            this.gridControl1.Size = new System.Drawing.Size(517, 304);
            this.gridControl1.TabIndex = 1;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GV1});
            // 
            // GV1
            // 
            this.GV1.Appearance.Row.Options.UseTextOptions = true;
            this.GV1.Appearance.Row.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.GV1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.cValue});
            this.GV1.GridControl = this.gridControl1;
            this.GV1.IndicatorWidth = 150;
            this.GV1.Name = "GV1";
            this.GV1.OptionsCustomization.AllowColumnMoving = false;
            this.GV1.OptionsCustomization.AllowColumnResizing = false;
            this.GV1.OptionsCustomization.AllowFilter = false;
            this.GV1.OptionsCustomization.AllowGroup = false;
            this.GV1.OptionsCustomization.AllowQuickHideColumns = false;
            this.GV1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.GV1.OptionsFilter.AllowFilterEditor = false;
            this.GV1.OptionsFilter.AllowMRUFilterList = false;
            this.GV1.OptionsView.AutoCalcPreviewLineCount = true;
            this.GV1.OptionsView.RowAutoHeight = true;
            this.GV1.OptionsView.ShowGroupPanel = false;
            this.GV1.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.GV1_CustomDrawRowIndicator);
            this.GV1.DoubleClick += new System.EventHandler(this.GV1_DoubleClick);
            // 
            // cValue
            // 
            this.cValue.AppearanceCell.Options.UseTextOptions = true;
            this.cValue.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cValue.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.cValue.AppearanceHeader.Options.UseFont = true;
            this.cValue.AppearanceHeader.Options.UseTextOptions = true;
            this.cValue.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.cValue.Caption = "Value";
            this.cValue.ColumnEdit = this.repositoryItemRichTextEdit1;
            this.cValue.FieldName = "cValue";
            this.cValue.Name = "cValue";
            this.cValue.OptionsColumn.AllowEdit = false;
            this.cValue.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this.cValue.OptionsColumn.AllowMove = false;
            this.cValue.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.cValue.OptionsColumn.ReadOnly = true;
            this.cValue.Visible = true;
            this.cValue.VisibleIndex = 0;
            this.cValue.Width = 324;
            // 
            // repositoryItemRichTextEdit1
            // 
            this.repositoryItemRichTextEdit1.Appearance.Options.UseTextOptions = true;
            this.repositoryItemRichTextEdit1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.repositoryItemRichTextEdit1.DocumentFormat = DevExpress.XtraRichEdit.DocumentFormat.Html;
            this.repositoryItemRichTextEdit1.EncodingWebName = "utf-8";
            this.repositoryItemRichTextEdit1.Name = "repositoryItemRichTextEdit1";
            this.repositoryItemRichTextEdit1.ShowCaretInReadOnly = false;
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.LinesCount = 3;
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            // 
            // C_UNI_Summary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.gridControl1);
            this.Name = "C_UNI_Summary";
            this.Size = new System.Drawing.Size(517, 304);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GV1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRichTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
