namespace ENVIS.Facade
{
    partial class ReportRetisStats
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow_mx_U = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell_mx_uLN1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_mx_uLN2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_mx_uLN3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_mx_uLN4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_mx_uLL1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_mx_uLL2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_mx_uLL3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_a_U = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell_a_uLN1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_a_uLN2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_a_uLN3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_a_uLN4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_a_uLL1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_a_uLL2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_a_uLL3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_mi_U = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell_mi_uLN1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_mi_uLN2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_mi_uLN3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_mi_uLN4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_mi_uLL1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_mi_uLL2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_mi_uLL3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell_mx_uTHD1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_mx_uTHD2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_mx_uTHD3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell_mi_uTHD1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_mi_uTHD2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_mi_uTHD3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell14 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell_a_uTHD1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_a_uTHD2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_a_uTHD3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell18 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell19 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell20 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell21 = new DevExpress.XtraReports.UI.XRTableCell();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable1});
            this.Detail.Height = 333;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTable1
            // 
            this.xrTable1.Location = new System.Drawing.Point(0, 33);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow_mx_U,
            this.xrTableRow_a_U,
            this.xrTableRow_mi_U,
            this.xrTableRow1,
            this.xrTableRow3,
            this.xrTableRow2});
            this.xrTable1.Size = new System.Drawing.Size(650, 300);
            // 
            // xrTableRow_mx_U
            // 
            this.xrTableRow_mx_U.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell_mx_uLN1,
            this.xrTableCell_mx_uLN2,
            this.xrTableCell_mx_uLN3,
            this.xrTableCell_mx_uLN4,
            this.xrTableCell_mx_uLL1,
            this.xrTableCell_mx_uLL2,
            this.xrTableCell_mx_uLL3});
            this.xrTableRow_mx_U.Name = "xrTableRow_mx_U";
            this.xrTableRow_mx_U.Size = new System.Drawing.Size(650, 50);
            // 
            // xrTableCell_mx_uLN1
            // 
            this.xrTableCell_mx_uLN1.Location = new System.Drawing.Point(0, 0);
            this.xrTableCell_mx_uLN1.Name = "xrTableCell_mx_uLN1";
            this.xrTableCell_mx_uLN1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mx_uLN1.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_mx_uLN1.Text = "xrTableCell_mx_uLN1";
            // 
            // xrTableCell_mx_uLN2
            // 
            this.xrTableCell_mx_uLN2.Location = new System.Drawing.Point(106, 0);
            this.xrTableCell_mx_uLN2.Name = "xrTableCell_mx_uLN2";
            this.xrTableCell_mx_uLN2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mx_uLN2.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_mx_uLN2.Text = "xrTableCell_mx_uLN2";
            // 
            // xrTableCell_mx_uLN3
            // 
            this.xrTableCell_mx_uLN3.Location = new System.Drawing.Point(212, 0);
            this.xrTableCell_mx_uLN3.Name = "xrTableCell_mx_uLN3";
            this.xrTableCell_mx_uLN3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mx_uLN3.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_mx_uLN3.Text = "xrTableCell_mx_uLN3";
            // 
            // xrTableCell_mx_uLN4
            // 
            this.xrTableCell_mx_uLN4.Location = new System.Drawing.Point(318, 0);
            this.xrTableCell_mx_uLN4.Name = "xrTableCell_mx_uLN4";
            this.xrTableCell_mx_uLN4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mx_uLN4.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_mx_uLN4.Text = "xrTableCell_mx_uLN4";
            // 
            // xrTableCell_mx_uLL1
            // 
            this.xrTableCell_mx_uLL1.Location = new System.Drawing.Point(424, 0);
            this.xrTableCell_mx_uLL1.Name = "xrTableCell_mx_uLL1";
            this.xrTableCell_mx_uLL1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mx_uLL1.Size = new System.Drawing.Size(113, 50);
            this.xrTableCell_mx_uLL1.Text = "xrTableCell_mx_uLL1";
            // 
            // xrTableCell_mx_uLL2
            // 
            this.xrTableCell_mx_uLL2.Location = new System.Drawing.Point(537, 0);
            this.xrTableCell_mx_uLL2.Name = "xrTableCell_mx_uLL2";
            this.xrTableCell_mx_uLL2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mx_uLL2.Size = new System.Drawing.Size(55, 50);
            this.xrTableCell_mx_uLL2.Text = "xrTableCell_mx_uLL2";
            // 
            // xrTableCell_mx_uLL3
            // 
            this.xrTableCell_mx_uLL3.Location = new System.Drawing.Point(592, 0);
            this.xrTableCell_mx_uLL3.Name = "xrTableCell_mx_uLL3";
            this.xrTableCell_mx_uLL3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mx_uLL3.Size = new System.Drawing.Size(58, 50);
            this.xrTableCell_mx_uLL3.Text = "xrTableCell_mx_uLL3";
            // 
            // xrTableRow_a_U
            // 
            this.xrTableRow_a_U.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell_a_uLN1,
            this.xrTableCell_a_uLN2,
            this.xrTableCell_a_uLN3,
            this.xrTableCell_a_uLN4,
            this.xrTableCell_a_uLL1,
            this.xrTableCell_a_uLL2,
            this.xrTableCell_a_uLL3});
            this.xrTableRow_a_U.Name = "xrTableRow_a_U";
            this.xrTableRow_a_U.Size = new System.Drawing.Size(650, 50);
            // 
            // xrTableCell_a_uLN1
            // 
            this.xrTableCell_a_uLN1.Location = new System.Drawing.Point(0, 0);
            this.xrTableCell_a_uLN1.Name = "xrTableCell_a_uLN1";
            this.xrTableCell_a_uLN1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_a_uLN1.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_a_uLN1.Text = "xrTableCell_a_uLN1";
            // 
            // xrTableCell_a_uLN2
            // 
            this.xrTableCell_a_uLN2.Location = new System.Drawing.Point(106, 0);
            this.xrTableCell_a_uLN2.Name = "xrTableCell_a_uLN2";
            this.xrTableCell_a_uLN2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_a_uLN2.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_a_uLN2.Text = "xrTableCell_a_uLN2";
            // 
            // xrTableCell_a_uLN3
            // 
            this.xrTableCell_a_uLN3.Location = new System.Drawing.Point(212, 0);
            this.xrTableCell_a_uLN3.Name = "xrTableCell_a_uLN3";
            this.xrTableCell_a_uLN3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_a_uLN3.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_a_uLN3.Text = "xrTableCell_a_uLN3";
            // 
            // xrTableCell_a_uLN4
            // 
            this.xrTableCell_a_uLN4.Location = new System.Drawing.Point(318, 0);
            this.xrTableCell_a_uLN4.Name = "xrTableCell_a_uLN4";
            this.xrTableCell_a_uLN4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_a_uLN4.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_a_uLN4.Text = "xrTableCell_a_uLN4";
            // 
            // xrTableCell_a_uLL1
            // 
            this.xrTableCell_a_uLL1.Location = new System.Drawing.Point(424, 0);
            this.xrTableCell_a_uLL1.Name = "xrTableCell_a_uLL1";
            this.xrTableCell_a_uLL1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_a_uLL1.Size = new System.Drawing.Size(113, 50);
            this.xrTableCell_a_uLL1.Text = "xrTableCell_a_uLL1";
            // 
            // xrTableCell_a_uLL2
            // 
            this.xrTableCell_a_uLL2.Location = new System.Drawing.Point(537, 0);
            this.xrTableCell_a_uLL2.Name = "xrTableCell_a_uLL2";
            this.xrTableCell_a_uLL2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_a_uLL2.Size = new System.Drawing.Size(55, 50);
            this.xrTableCell_a_uLL2.Text = "xrTableCell_a_uLL2";
            // 
            // xrTableCell_a_uLL3
            // 
            this.xrTableCell_a_uLL3.Location = new System.Drawing.Point(592, 0);
            this.xrTableCell_a_uLL3.Name = "xrTableCell_a_uLL3";
            this.xrTableCell_a_uLL3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_a_uLL3.Size = new System.Drawing.Size(58, 50);
            this.xrTableCell_a_uLL3.Text = "xrTableCell_a_uLL3";
            // 
            // xrTableRow_mi_U
            // 
            this.xrTableRow_mi_U.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell_mi_uLN1,
            this.xrTableCell_mi_uLN2,
            this.xrTableCell_mi_uLN3,
            this.xrTableCell_mi_uLN4,
            this.xrTableCell_mi_uLL1,
            this.xrTableCell_mi_uLL2,
            this.xrTableCell_mi_uLL3});
            this.xrTableRow_mi_U.Name = "xrTableRow_mi_U";
            this.xrTableRow_mi_U.Size = new System.Drawing.Size(650, 50);
            // 
            // xrTableCell_mi_uLN1
            // 
            this.xrTableCell_mi_uLN1.Location = new System.Drawing.Point(0, 0);
            this.xrTableCell_mi_uLN1.Name = "xrTableCell_mi_uLN1";
            this.xrTableCell_mi_uLN1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mi_uLN1.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_mi_uLN1.Text = "xrTableCell_mi_uLN1";
            // 
            // xrTableCell_mi_uLN2
            // 
            this.xrTableCell_mi_uLN2.Location = new System.Drawing.Point(106, 0);
            this.xrTableCell_mi_uLN2.Name = "xrTableCell_mi_uLN2";
            this.xrTableCell_mi_uLN2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mi_uLN2.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_mi_uLN2.Text = "xrTableCell_mi_uLN2";
            // 
            // xrTableCell_mi_uLN3
            // 
            this.xrTableCell_mi_uLN3.Location = new System.Drawing.Point(212, 0);
            this.xrTableCell_mi_uLN3.Name = "xrTableCell_mi_uLN3";
            this.xrTableCell_mi_uLN3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mi_uLN3.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_mi_uLN3.Text = "xrTableCell_mi_uLN3";
            // 
            // xrTableCell_mi_uLN4
            // 
            this.xrTableCell_mi_uLN4.Location = new System.Drawing.Point(318, 0);
            this.xrTableCell_mi_uLN4.Name = "xrTableCell_mi_uLN4";
            this.xrTableCell_mi_uLN4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mi_uLN4.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_mi_uLN4.Text = "xrTableCell_mi_uLN4";
            // 
            // xrTableCell_mi_uLL1
            // 
            this.xrTableCell_mi_uLL1.Location = new System.Drawing.Point(424, 0);
            this.xrTableCell_mi_uLL1.Name = "xrTableCell_mi_uLL1";
            this.xrTableCell_mi_uLL1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mi_uLL1.Size = new System.Drawing.Size(113, 50);
            this.xrTableCell_mi_uLL1.Text = "xrTableCell_mi_uLL1";
            // 
            // xrTableCell_mi_uLL2
            // 
            this.xrTableCell_mi_uLL2.Location = new System.Drawing.Point(537, 0);
            this.xrTableCell_mi_uLL2.Name = "xrTableCell_mi_uLL2";
            this.xrTableCell_mi_uLL2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mi_uLL2.Size = new System.Drawing.Size(55, 50);
            this.xrTableCell_mi_uLL2.Text = "xrTableCell_mi_uLL2";
            // 
            // xrTableCell_mi_uLL3
            // 
            this.xrTableCell_mi_uLL3.Location = new System.Drawing.Point(592, 0);
            this.xrTableCell_mi_uLL3.Name = "xrTableCell_mi_uLL3";
            this.xrTableCell_mi_uLL3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mi_uLL3.Size = new System.Drawing.Size(58, 50);
            this.xrTableCell_mi_uLL3.Text = "xrTableCell_mi_uLL3";
            // 
            // PageHeader
            // 
            this.PageHeader.Height = 30;
            this.PageHeader.Name = "PageHeader";
            this.PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // PageFooter
            // 
            this.PageFooter.Height = 30;
            this.PageFooter.Name = "PageFooter";
            this.PageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.PageFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell_mx_uTHD1,
            this.xrTableCell_mx_uTHD2,
            this.xrTableCell_mx_uTHD3,
            this.xrTableCell4,
            this.xrTableCell5,
            this.xrTableCell6,
            this.xrTableCell7});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Size = new System.Drawing.Size(650, 50);
            // 
            // xrTableCell_mx_uTHD1
            // 
            this.xrTableCell_mx_uTHD1.Location = new System.Drawing.Point(0, 0);
            this.xrTableCell_mx_uTHD1.Name = "xrTableCell_mx_uTHD1";
            this.xrTableCell_mx_uTHD1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mx_uTHD1.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_mx_uTHD1.Text = "xrTableCell_mx_uTHD1";
            // 
            // xrTableCell_mx_uTHD2
            // 
            this.xrTableCell_mx_uTHD2.Location = new System.Drawing.Point(106, 0);
            this.xrTableCell_mx_uTHD2.Name = "xrTableCell_mx_uTHD2";
            this.xrTableCell_mx_uTHD2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mx_uTHD2.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_mx_uTHD2.Text = "xrTableCell_mx_uTHD2";
            // 
            // xrTableCell_mx_uTHD3
            // 
            this.xrTableCell_mx_uTHD3.Location = new System.Drawing.Point(212, 0);
            this.xrTableCell_mx_uTHD3.Name = "xrTableCell_mx_uTHD3";
            this.xrTableCell_mx_uTHD3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mx_uTHD3.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_mx_uTHD3.Text = "xrTableCell_mx_uTHD3";
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.Location = new System.Drawing.Point(318, 0);
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell4.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell4.Text = "xrTableCell4";
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Location = new System.Drawing.Point(424, 0);
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell5.Size = new System.Drawing.Size(113, 50);
            this.xrTableCell5.Text = "xrTableCell5";
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.Location = new System.Drawing.Point(537, 0);
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell6.Size = new System.Drawing.Size(55, 50);
            this.xrTableCell6.Text = "xrTableCell6";
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.Location = new System.Drawing.Point(592, 0);
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell7.Size = new System.Drawing.Size(58, 50);
            this.xrTableCell7.Text = "xrTableCell7";
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell_mi_uTHD1,
            this.xrTableCell_mi_uTHD2,
            this.xrTableCell_mi_uTHD3,
            this.xrTableCell11,
            this.xrTableCell12,
            this.xrTableCell13,
            this.xrTableCell14});
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Size = new System.Drawing.Size(650, 50);
            // 
            // xrTableCell_mi_uTHD1
            // 
            this.xrTableCell_mi_uTHD1.Location = new System.Drawing.Point(0, 0);
            this.xrTableCell_mi_uTHD1.Name = "xrTableCell_mi_uTHD1";
            this.xrTableCell_mi_uTHD1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mi_uTHD1.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_mi_uTHD1.Text = "xrTableCell_mi_uTHD1";
            // 
            // xrTableCell_mi_uTHD2
            // 
            this.xrTableCell_mi_uTHD2.Location = new System.Drawing.Point(106, 0);
            this.xrTableCell_mi_uTHD2.Name = "xrTableCell_mi_uTHD2";
            this.xrTableCell_mi_uTHD2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mi_uTHD2.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_mi_uTHD2.Text = "xrTableCell_mi_uTHD2";
            // 
            // xrTableCell_mi_uTHD3
            // 
            this.xrTableCell_mi_uTHD3.Location = new System.Drawing.Point(212, 0);
            this.xrTableCell_mi_uTHD3.Name = "xrTableCell_mi_uTHD3";
            this.xrTableCell_mi_uTHD3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_mi_uTHD3.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_mi_uTHD3.Text = "xrTableCell_mi_uTHD3";
            // 
            // xrTableCell11
            // 
            this.xrTableCell11.Location = new System.Drawing.Point(318, 0);
            this.xrTableCell11.Name = "xrTableCell11";
            this.xrTableCell11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell11.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell11.Text = "xrTableCell11";
            // 
            // xrTableCell12
            // 
            this.xrTableCell12.Location = new System.Drawing.Point(424, 0);
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell12.Size = new System.Drawing.Size(113, 50);
            this.xrTableCell12.Text = "xrTableCell12";
            // 
            // xrTableCell13
            // 
            this.xrTableCell13.Location = new System.Drawing.Point(537, 0);
            this.xrTableCell13.Name = "xrTableCell13";
            this.xrTableCell13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell13.Size = new System.Drawing.Size(55, 50);
            this.xrTableCell13.Text = "xrTableCell13";
            // 
            // xrTableCell14
            // 
            this.xrTableCell14.Location = new System.Drawing.Point(592, 0);
            this.xrTableCell14.Name = "xrTableCell14";
            this.xrTableCell14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell14.Size = new System.Drawing.Size(58, 50);
            this.xrTableCell14.Text = "xrTableCell14";
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell_a_uTHD1,
            this.xrTableCell_a_uTHD2,
            this.xrTableCell_a_uTHD3,
            this.xrTableCell18,
            this.xrTableCell19,
            this.xrTableCell20,
            this.xrTableCell21});
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Size = new System.Drawing.Size(650, 50);
            // 
            // xrTableCell_a_uTHD1
            // 
            this.xrTableCell_a_uTHD1.Location = new System.Drawing.Point(0, 0);
            this.xrTableCell_a_uTHD1.Name = "xrTableCell_a_uTHD1";
            this.xrTableCell_a_uTHD1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_a_uTHD1.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_a_uTHD1.Text = "xrTableCell_a_uTHD1";
            // 
            // xrTableCell_a_uTHD2
            // 
            this.xrTableCell_a_uTHD2.Location = new System.Drawing.Point(106, 0);
            this.xrTableCell_a_uTHD2.Name = "xrTableCell_a_uTHD2";
            this.xrTableCell_a_uTHD2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_a_uTHD2.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_a_uTHD2.Text = "xrTableCell_a_uTHD2";
            // 
            // xrTableCell_a_uTHD3
            // 
            this.xrTableCell_a_uTHD3.Location = new System.Drawing.Point(212, 0);
            this.xrTableCell_a_uTHD3.Name = "xrTableCell_a_uTHD3";
            this.xrTableCell_a_uTHD3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell_a_uTHD3.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell_a_uTHD3.Text = "xrTableCell_a_uTHD3";
            // 
            // xrTableCell18
            // 
            this.xrTableCell18.Location = new System.Drawing.Point(318, 0);
            this.xrTableCell18.Name = "xrTableCell18";
            this.xrTableCell18.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell18.Size = new System.Drawing.Size(106, 50);
            this.xrTableCell18.Text = "xrTableCell18";
            // 
            // xrTableCell19
            // 
            this.xrTableCell19.Location = new System.Drawing.Point(424, 0);
            this.xrTableCell19.Name = "xrTableCell19";
            this.xrTableCell19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell19.Size = new System.Drawing.Size(113, 50);
            this.xrTableCell19.Text = "xrTableCell19";
            // 
            // xrTableCell20
            // 
            this.xrTableCell20.Location = new System.Drawing.Point(537, 0);
            this.xrTableCell20.Name = "xrTableCell20";
            this.xrTableCell20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell20.Size = new System.Drawing.Size(55, 50);
            this.xrTableCell20.Text = "xrTableCell20";
            // 
            // xrTableCell21
            // 
            this.xrTableCell21.Location = new System.Drawing.Point(592, 0);
            this.xrTableCell21.Name = "xrTableCell21";
            this.xrTableCell21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell21.Size = new System.Drawing.Size(58, 50);
            this.xrTableCell21.Text = "xrTableCell21";
            // 
            // ReportRetisStats
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.PageHeader,
            this.PageFooter});
            this.Version = "8.1";
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow_a_U;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_a_uLN1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_a_uLN2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_a_uLN3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_a_uLN4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_a_uLL1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_a_uLL2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_a_uLL3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow_mx_U;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mx_uLN1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mx_uLN2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mx_uLN3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mx_uLN4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mx_uLL1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mx_uLL2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mx_uLL3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow_mi_U;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mi_uLN1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mi_uLN2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mi_uLN3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mi_uLN4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mi_uLL1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mi_uLL2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mi_uLL3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mx_uTHD1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mx_uTHD2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mx_uTHD3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_a_uTHD1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_a_uTHD2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_a_uTHD3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mi_uTHD1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mi_uTHD2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell_mi_uTHD3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
    }
}
