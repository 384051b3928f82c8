namespace QUADETOR.GUILib.TT
{
    partial class KalibrationReportPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lbReport = new DevExpress.XtraEditors.ListBoxControl();
            this.ADgrid = new DevExpress.XtraGrid.GridControl();
            this.ADgridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tbActualAction = new DevExpress.XtraEditors.TextEdit();
            this.lbInputValues = new DevExpress.XtraEditors.ListBoxControl();
            this.bStop = new DevExpress.XtraEditors.SimpleButton();
            this.bw_behadlo = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.bSkip = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.lbReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADgrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADgridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbActualAction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbInputValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bw_behadlo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lbReport
            // 
            this.lbReport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbReport.Location = new System.Drawing.Point(230, 96);
            this.lbReport.Name = "lbReport";
            this.lbReport.Size = new System.Drawing.Size(171, 132);
            this.lbReport.TabIndex = 0;
            // 
            // ADgrid
            // 
            this.ADgrid.Location = new System.Drawing.Point(3, 48);
            this.ADgrid.MainView = this.ADgridView;
            this.ADgrid.Name = "ADgrid";
            this.ADgrid.Size = new System.Drawing.Size(221, 180);
            this.ADgrid.TabIndex = 1;
            this.ADgrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ADgridView});
            // 
            // ADgridView
            // 
            this.ADgridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
            this.ADgridView.GridControl = this.ADgrid;
            this.ADgridView.Name = "ADgridView";
            this.ADgridView.OptionsView.EnableAppearanceEvenRow = true;
            this.ADgridView.OptionsView.EnableAppearanceOddRow = true;
            this.ADgridView.OptionsView.ShowDetailButtons = false;
            this.ADgridView.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Action";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 149;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "Result";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            this.gridColumn2.Width = 51;
            // 
            // tbActualAction
            // 
            this.tbActualAction.Location = new System.Drawing.Point(3, 22);
            this.tbActualAction.Name = "tbActualAction";
            this.tbActualAction.Size = new System.Drawing.Size(221, 20);
            this.tbActualAction.TabIndex = 2;
            // 
            // lbInputValues
            // 
            this.lbInputValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbInputValues.Location = new System.Drawing.Point(230, 22);
            this.lbInputValues.Name = "lbInputValues";
            this.lbInputValues.Size = new System.Drawing.Size(171, 68);
            this.lbInputValues.TabIndex = 3;
            // 
            // bStop
            // 
            this.bStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bStop.Location = new System.Drawing.Point(230, 234);
            this.bStop.Name = "bStop";
            this.bStop.Size = new System.Drawing.Size(75, 18);
            this.bStop.TabIndex = 5;
            this.bStop.Text = "Stop";
            this.bStop.Click += new System.EventHandler(this.bStop_Click);
            // 
            // bw_behadlo
            // 
            this.bw_behadlo.EditValue = 0;
            this.bw_behadlo.Location = new System.Drawing.Point(3, 234);
            this.bw_behadlo.Name = "bw_behadlo";
            this.bw_behadlo.Size = new System.Drawing.Size(221, 18);
            this.bw_behadlo.TabIndex = 25;
            this.bw_behadlo.Visible = false;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(3, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(34, 13);
            this.labelControl1.TabIndex = 26;
            this.labelControl1.Text = "Action:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(230, 3);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(70, 13);
            this.labelControl2.TabIndex = 27;
            this.labelControl2.Text = "Calibration To:";
            // 
            // bSkip
            // 
            this.bSkip.Location = new System.Drawing.Point(326, 234);
            this.bSkip.Name = "bSkip";
            this.bSkip.Size = new System.Drawing.Size(75, 18);
            this.bSkip.TabIndex = 28;
            this.bSkip.Text = "Skip";
            this.bSkip.Click += new System.EventHandler(this.bSkip_Click);
            // 
            // KalibrationReportPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bSkip);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.bw_behadlo);
            this.Controls.Add(this.bStop);
            this.Controls.Add(this.lbInputValues);
            this.Controls.Add(this.tbActualAction);
            this.Controls.Add(this.ADgrid);
            this.Controls.Add(this.lbReport);
            this.Name = "KalibrationReportPanel";
            this.Size = new System.Drawing.Size(408, 259);
            ((System.ComponentModel.ISupportInitialize)(this.lbReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADgrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADgridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbActualAction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbInputValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bw_behadlo.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.ListBoxControl lbReport;
        private DevExpress.XtraGrid.GridControl ADgrid;
        private DevExpress.XtraGrid.Views.Grid.GridView ADgridView;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraEditors.TextEdit tbActualAction;
        private DevExpress.XtraEditors.ListBoxControl lbInputValues;
        private DevExpress.XtraEditors.SimpleButton bStop;
        private DevExpress.XtraEditors.MarqueeProgressBarControl bw_behadlo;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton bSkip;
    }
}
