using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;
using Resources;

namespace StatsGraf.eplug
{
    public partial class StatsGraf : DevExpress.XtraEditors.XtraUserControl
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraCharts.ChartControl chartControl1;

        void Translate()
        {
            chartControl1.Titles[0].Text =  GlobalTR.MinAvgMax;
            (chartControl1.AnnotationRepository[0] as TextAnnotation).Text =  GlobalTR.ForEvaluationPurposesOnly;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DevExpress.XtraCharts.TextAnnotation textAnnotation1 = new DevExpress.XtraCharts.TextAnnotation();
            DevExpress.XtraCharts.ChartAnchorPoint chartAnchorPoint1 = new DevExpress.XtraCharts.ChartAnchorPoint();
            DevExpress.XtraCharts.FreePosition freePosition1 = new DevExpress.XtraCharts.FreePosition();
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.ConstantLine constantLine1 = new DevExpress.XtraCharts.ConstantLine();
            DevExpress.XtraCharts.ConstantLine constantLine2 = new DevExpress.XtraCharts.ConstantLine();
            DevExpress.XtraCharts.XYDiagramPane xyDiagramPane1 = new DevExpress.XtraCharts.XYDiagramPane();
            DevExpress.XtraCharts.XYDiagramPane xyDiagramPane2 = new DevExpress.XtraCharts.XYDiagramPane();
            DevExpress.XtraCharts.XYDiagramPane xyDiagramPane3 = new DevExpress.XtraCharts.XYDiagramPane();
            DevExpress.XtraCharts.XYDiagramPane xyDiagramPane4 = new DevExpress.XtraCharts.XYDiagramPane();
            DevExpress.XtraCharts.SecondaryAxisX secondaryAxisX1 = new DevExpress.XtraCharts.SecondaryAxisX();
            DevExpress.XtraCharts.SecondaryAxisX secondaryAxisX2 = new DevExpress.XtraCharts.SecondaryAxisX();
            DevExpress.XtraCharts.SecondaryAxisX secondaryAxisX3 = new DevExpress.XtraCharts.SecondaryAxisX();
            DevExpress.XtraCharts.SecondaryAxisX secondaryAxisX4 = new DevExpress.XtraCharts.SecondaryAxisX();
            DevExpress.XtraCharts.SecondaryAxisY secondaryAxisY1 = new DevExpress.XtraCharts.SecondaryAxisY();
            DevExpress.XtraCharts.SecondaryAxisY secondaryAxisY2 = new DevExpress.XtraCharts.SecondaryAxisY();
            DevExpress.XtraCharts.SecondaryAxisY secondaryAxisY3 = new DevExpress.XtraCharts.SecondaryAxisY();
            DevExpress.XtraCharts.SecondaryAxisY secondaryAxisY4 = new DevExpress.XtraCharts.SecondaryAxisY();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RangeBarSeriesLabel rangeBarSeriesLabel1 = new DevExpress.XtraCharts.RangeBarSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint1 = new DevExpress.XtraCharts.SeriesPoint("U1", new object[] { 220.55555555555554D, 230D, 230D, 230D });
            DevExpress.XtraCharts.OverlappedRangeBarSeriesView overlappedRangeBarSeriesView1 = new DevExpress.XtraCharts.OverlappedRangeBarSeriesView();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RangeBarSeriesLabel rangeBarSeriesLabel2 = new DevExpress.XtraCharts.RangeBarSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint2 = new DevExpress.XtraCharts.SeriesPoint("U1", new object[] { 230D, 240D, 240D, 240D });
            DevExpress.XtraCharts.OverlappedRangeBarSeriesView overlappedRangeBarSeriesView2 = new DevExpress.XtraCharts.OverlappedRangeBarSeriesView();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SeriesPoint seriesPoint3 = new DevExpress.XtraCharts.SeriesPoint("U12", new object[] { 380D, 400D });
            DevExpress.XtraCharts.OverlappedRangeBarSeriesView overlappedRangeBarSeriesView3 = new DevExpress.XtraCharts.OverlappedRangeBarSeriesView();
            DevExpress.XtraCharts.Series series4 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SeriesPoint seriesPoint4 = new DevExpress.XtraCharts.SeriesPoint("U12", new object[] { 400D, 410D });
            DevExpress.XtraCharts.OverlappedRangeBarSeriesView overlappedRangeBarSeriesView4 = new DevExpress.XtraCharts.OverlappedRangeBarSeriesView();
            DevExpress.XtraCharts.Series series5 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SeriesPoint seriesPoint5 = new DevExpress.XtraCharts.SeriesPoint("f", new object[] { 49D, 50D });
            DevExpress.XtraCharts.OverlappedRangeBarSeriesView overlappedRangeBarSeriesView5 = new DevExpress.XtraCharts.OverlappedRangeBarSeriesView();
            DevExpress.XtraCharts.Series series6 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SeriesPoint seriesPoint6 = new DevExpress.XtraCharts.SeriesPoint("f", new object[] { 50D, 51D });
            DevExpress.XtraCharts.OverlappedRangeBarSeriesView overlappedRangeBarSeriesView6 = new DevExpress.XtraCharts.OverlappedRangeBarSeriesView();
            DevExpress.XtraCharts.Series series7 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SeriesPoint seriesPoint7 = new DevExpress.XtraCharts.SeriesPoint("U1h,3", new object[] { 0D, 1D });
            DevExpress.XtraCharts.OverlappedRangeBarSeriesView overlappedRangeBarSeriesView7 = new DevExpress.XtraCharts.OverlappedRangeBarSeriesView();
            DevExpress.XtraCharts.Series series8 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SeriesPoint seriesPoint8 = new DevExpress.XtraCharts.SeriesPoint("U1h,3", new object[] { 1D, 2D });
            DevExpress.XtraCharts.OverlappedRangeBarSeriesView overlappedRangeBarSeriesView8 = new DevExpress.XtraCharts.OverlappedRangeBarSeriesView();
            DevExpress.XtraCharts.Series series9 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SeriesPoint seriesPoint9 = new DevExpress.XtraCharts.SeriesPoint("I", new object[] { 1D, 5D });
            DevExpress.XtraCharts.OverlappedRangeBarSeriesView overlappedRangeBarSeriesView9 = new DevExpress.XtraCharts.OverlappedRangeBarSeriesView();
            DevExpress.XtraCharts.Series series10 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SeriesPoint seriesPoint10 = new DevExpress.XtraCharts.SeriesPoint("I", new object[] { 5D, 10D });
            DevExpress.XtraCharts.OverlappedRangeBarSeriesView overlappedRangeBarSeriesView10 = new DevExpress.XtraCharts.OverlappedRangeBarSeriesView();
            DevExpress.XtraCharts.OverlappedRangeBarSeriesView overlappedRangeBarSeriesView11 = new DevExpress.XtraCharts.OverlappedRangeBarSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            this.chartControl1 = new DevExpress.XtraCharts.ChartControl();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textAnnotation1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagramPane1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagramPane2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagramPane3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagramPane4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisX1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisX2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisX3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisX4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView11)).BeginInit();
            this.SuspendLayout();
            // 
            // chartControl1
            // 
            textAnnotation1.AnchorPoint = chartAnchorPoint1;
            textAnnotation1.Angle = -30;
            textAnnotation1.ConnectorStyle = DevExpress.XtraCharts.AnnotationConnectorStyle.None;
            textAnnotation1.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
            textAnnotation1.Font = new System.Drawing.Font("Tahoma", 16F);
            textAnnotation1.Name = "NonLicence";
            textAnnotation1.Padding.Bottom = 0;
            textAnnotation1.Padding.Left = 0;
            textAnnotation1.Padding.Right = 0;
            textAnnotation1.Padding.Top = 0;
            textAnnotation1.Shadow.Visible = true;
            textAnnotation1.ShapeKind = DevExpress.XtraCharts.ShapeKind.Rectangle;
            freePosition1.InnerIndents.Left = 268;
            freePosition1.InnerIndents.Top = 189;
            textAnnotation1.ShapePosition = freePosition1;
            textAnnotation1.Text = "For evaluation purposes only";
            this.chartControl1.AnnotationRepository.AddRange(new DevExpress.XtraCharts.Annotation[] {
            textAnnotation1});
            this.chartControl1.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartControl1.CrosshairOptions.GroupHeaderPattern = "{A:n2}";
            xyDiagram1.AxisX.AutoScaleBreaks.MaxCount = 1;
            xyDiagram1.AxisX.DateTimeScaleOptions.AutoGrid = false;
            xyDiagram1.AxisX.DateTimeScaleOptions.GridAlignment = DevExpress.XtraCharts.DateTimeGridAlignment.Hour;
            xyDiagram1.AxisX.DateTimeScaleOptions.MeasureUnit = DevExpress.XtraCharts.DateTimeMeasureUnit.Minute;
            xyDiagram1.AxisX.Label.Angle = -90;
            xyDiagram1.AxisX.Label.TextPattern = "{A}";
            xyDiagram1.AxisX.MinorCount = 3;
            xyDiagram1.AxisX.NumericScaleOptions.AutoGrid = false;
            xyDiagram1.AxisX.QualitativeScaleOptions.AutoGrid = false;
            xyDiagram1.AxisX.Tickmarks.MinorVisible = false;
            xyDiagram1.AxisX.Title.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisX.Title.Font = new System.Drawing.Font("Tahoma", 9.75F);
            xyDiagram1.AxisX.Title.Text = "V";
            xyDiagram1.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.AutoScaleBreaks.MaxCount = 1;
            constantLine1.AxisValueSerializable = "100";
            constantLine1.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            constantLine1.Name = "Critical";
            constantLine1.Title.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            constantLine1.Visible = false;
            constantLine2.AxisValueSerializable = "80";
            constantLine2.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            constantLine2.Name = "Warning";
            constantLine2.Title.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            constantLine2.Title.TextColor = System.Drawing.Color.FromArgb(0, 0, 0);
            constantLine2.Visible = false;
            xyDiagram1.AxisY.ConstantLines.AddRange(new DevExpress.XtraCharts.ConstantLine[] {
            constantLine1,
            constantLine2});
            xyDiagram1.AxisY.GridLines.MinorLineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            xyDiagram1.AxisY.GridLines.MinorVisible = true;
            xyDiagram1.AxisY.MinorCount = 4;
            xyDiagram1.AxisY.Title.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisY.Title.Font = new System.Drawing.Font("Tahoma", 10F);
            xyDiagram1.AxisY.Title.Text = "[kV]";
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.WholeRange.AlwaysShowZeroLevel = false;
            xyDiagram1.AxisY.WholeRange.AutoSideMargins = false;
            xyDiagram1.AxisY.WholeRange.SideMarginsValue = 0D;
            xyDiagram1.EnableAxisYScrolling = true;
            xyDiagram1.EnableAxisYZooming = true;
            xyDiagram1.LabelsResolveOverlappingMinIndent = 0;
            xyDiagram1.Margins.Bottom = 0;
            xyDiagram1.Margins.Left = 0;
            xyDiagram1.Margins.Right = 0;
            xyDiagram1.Margins.Top = 0;
            xyDiagram1.PaneDistance = 2;
            xyDiagram1.PaneLayout.Direction = DevExpress.XtraCharts.PaneLayoutDirection.Horizontal;
            xyDiagramPane1.Name = "Pane 1";
            xyDiagramPane1.PaneID = 0;
            xyDiagramPane1.Visibility = DevExpress.XtraCharts.ChartElementVisibility.Hidden;
            xyDiagramPane2.Name = "Pane 2";
            xyDiagramPane2.PaneID = 1;
            xyDiagramPane2.Visibility = DevExpress.XtraCharts.ChartElementVisibility.Hidden;
            xyDiagramPane3.Name = "Pane 3";
            xyDiagramPane3.PaneID = 2;
            xyDiagramPane3.Visibility = DevExpress.XtraCharts.ChartElementVisibility.Hidden;
            xyDiagramPane4.Name = "Pane 4";
            xyDiagramPane4.PaneID = 3;
            xyDiagramPane4.Visibility = DevExpress.XtraCharts.ChartElementVisibility.Hidden;
            xyDiagram1.Panes.AddRange(new DevExpress.XtraCharts.XYDiagramPane[] {
            xyDiagramPane1,
            xyDiagramPane2,
            xyDiagramPane3,
            xyDiagramPane4});
            secondaryAxisX1.Alignment = DevExpress.XtraCharts.AxisAlignment.Near;
            secondaryAxisX1.AxisID = 0;
            secondaryAxisX1.Label.Angle = -90;
            secondaryAxisX1.Name = "Secondary AxisX 1";
            secondaryAxisX1.Tickmarks.MinorVisible = false;
            secondaryAxisX1.Title.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
            secondaryAxisX1.Title.Font = new System.Drawing.Font("Tahoma", 10F);
            secondaryAxisX1.Title.Text = "V";
            secondaryAxisX1.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            secondaryAxisX1.VisibleInPanesSerializable = "0";
            secondaryAxisX2.Alignment = DevExpress.XtraCharts.AxisAlignment.Near;
            secondaryAxisX2.AxisID = 1;
            secondaryAxisX2.Label.Angle = -90;
            secondaryAxisX2.Name = "Secondary AxisX 2";
            secondaryAxisX2.Tickmarks.MinorVisible = false;
            secondaryAxisX2.Title.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
            secondaryAxisX2.Title.Font = new System.Drawing.Font("Tahoma", 10F);
            secondaryAxisX2.Title.Text = "Hz";
            secondaryAxisX2.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            secondaryAxisX2.VisibleInPanesSerializable = "1";
            secondaryAxisX3.Alignment = DevExpress.XtraCharts.AxisAlignment.Near;
            secondaryAxisX3.AxisID = 2;
            secondaryAxisX3.Label.Angle = -90;
            secondaryAxisX3.Name = "Secondary AxisX 3";
            secondaryAxisX3.Tickmarks.MinorVisible = false;
            secondaryAxisX3.Title.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
            secondaryAxisX3.Title.Font = new System.Drawing.Font("Tahoma", 10F);
            secondaryAxisX3.Title.Text = "V";
            secondaryAxisX3.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            secondaryAxisX3.VisibleInPanesSerializable = "2";
            secondaryAxisX4.Alignment = DevExpress.XtraCharts.AxisAlignment.Near;
            secondaryAxisX4.AxisID = 3;
            secondaryAxisX4.Label.Angle = -90;
            secondaryAxisX4.Name = "Secondary AxisX 4";
            secondaryAxisX4.Tickmarks.MinorVisible = false;
            secondaryAxisX4.Title.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
            secondaryAxisX4.Title.Font = new System.Drawing.Font("Tahoma", 10F);
            secondaryAxisX4.Title.Text = "A";
            secondaryAxisX4.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            secondaryAxisX4.VisibleInPanesSerializable = "3";
            xyDiagram1.SecondaryAxesX.AddRange(new DevExpress.XtraCharts.SecondaryAxisX[] {
            secondaryAxisX1,
            secondaryAxisX2,
            secondaryAxisX3,
            secondaryAxisX4});
            secondaryAxisY1.Alignment = DevExpress.XtraCharts.AxisAlignment.Near;
            secondaryAxisY1.AxisID = 0;
            secondaryAxisY1.GridLines.MinorLineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            secondaryAxisY1.GridLines.MinorVisible = true;
            secondaryAxisY1.GridLines.Visible = true;
            secondaryAxisY1.MinorCount = 4;
            secondaryAxisY1.Name = "Secondary AxisY 1";
            secondaryAxisY1.VisibleInPanesSerializable = "0";
            secondaryAxisY1.WholeRange.AlwaysShowZeroLevel = false;
            secondaryAxisY1.WholeRange.AutoSideMargins = false;
            secondaryAxisY1.WholeRange.SideMarginsValue = 0D;
            secondaryAxisY2.Alignment = DevExpress.XtraCharts.AxisAlignment.Near;
            secondaryAxisY2.AxisID = 1;
            secondaryAxisY2.GridLines.MinorLineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            secondaryAxisY2.GridLines.MinorVisible = true;
            secondaryAxisY2.GridLines.Visible = true;
            secondaryAxisY2.MinorCount = 4;
            secondaryAxisY2.Name = "Secondary AxisY 2";
            secondaryAxisY2.VisibleInPanesSerializable = "1";
            secondaryAxisY2.WholeRange.AlwaysShowZeroLevel = false;
            secondaryAxisY2.WholeRange.AutoSideMargins = false;
            secondaryAxisY2.WholeRange.SideMarginsValue = 0D;
            secondaryAxisY3.Alignment = DevExpress.XtraCharts.AxisAlignment.Near;
            secondaryAxisY3.AxisID = 2;
            secondaryAxisY3.GridLines.MinorLineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            secondaryAxisY3.GridLines.MinorVisible = true;
            secondaryAxisY3.GridLines.Visible = true;
            secondaryAxisY3.MinorCount = 4;
            secondaryAxisY3.Name = "Secondary AxisY 3";
            secondaryAxisY3.VisibleInPanesSerializable = "2";
            secondaryAxisY3.WholeRange.AlwaysShowZeroLevel = false;
            secondaryAxisY3.WholeRange.AutoSideMargins = false;
            secondaryAxisY3.WholeRange.SideMarginsValue = 0D;
            secondaryAxisY4.Alignment = DevExpress.XtraCharts.AxisAlignment.Near;
            secondaryAxisY4.AxisID = 3;
            secondaryAxisY4.GridLines.MinorLineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            secondaryAxisY4.GridLines.MinorVisible = true;
            secondaryAxisY4.GridLines.Visible = true;
            secondaryAxisY4.MinorCount = 4;
            secondaryAxisY4.Name = "Secondary AxisY 4";
            secondaryAxisY4.VisibleInPanesSerializable = "3";
            secondaryAxisY4.WholeRange.AlwaysShowZeroLevel = false;
            secondaryAxisY4.WholeRange.AutoSideMargins = false;
            secondaryAxisY4.WholeRange.SideMarginsValue = 0D;
            xyDiagram1.SecondaryAxesY.AddRange(new DevExpress.XtraCharts.SecondaryAxisY[] {
            secondaryAxisY1,
            secondaryAxisY2,
            secondaryAxisY3,
            secondaryAxisY4});
            this.chartControl1.Diagram = xyDiagram1;
            this.chartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartControl1.Legend.Name = "Default Legend";
            this.chartControl1.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartControl1.Location = new System.Drawing.Point(0, 0);
            this.chartControl1.Name = "chartControl1";
            this.chartControl1.Padding.Bottom = 0;
            this.chartControl1.Padding.Left = 0;
            this.chartControl1.Padding.Right = 0;
            this.chartControl1.Padding.Top = 0;
            rangeBarSeriesLabel1.BackColor = System.Drawing.Color.Transparent;
            rangeBarSeriesLabel1.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
            rangeBarSeriesLabel1.Kind = DevExpress.XtraCharts.RangeBarLabelKind.OneLabel;
            rangeBarSeriesLabel1.Position = DevExpress.XtraCharts.RangeBarLabelPosition.Center;
            rangeBarSeriesLabel1.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;
            rangeBarSeriesLabel1.TextColor = System.Drawing.Color.FromArgb(0, 0, 0);
            rangeBarSeriesLabel1.TextPattern = "{V1:F2}, {V2:F2}";
            series1.Label = rangeBarSeriesLabel1;
            series1.Name = "Min";
            series1.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint1});
            overlappedRangeBarSeriesView1.BarWidth = 0.9D;
            series1.View = overlappedRangeBarSeriesView1;
            rangeBarSeriesLabel2.BackColor = System.Drawing.Color.Transparent;
            rangeBarSeriesLabel2.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
            rangeBarSeriesLabel2.Position = DevExpress.XtraCharts.RangeBarLabelPosition.Center;
            rangeBarSeriesLabel2.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;
            rangeBarSeriesLabel2.TextColor = System.Drawing.Color.FromArgb(0, 0, 0);
            rangeBarSeriesLabel2.TextPattern = "{V1:F2}, {V2:F2}";
            series2.Label = rangeBarSeriesLabel2;
            series2.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series2.Name = "Max";
            series2.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint2});
            series2.ShowInLegend = false;
            overlappedRangeBarSeriesView2.BarWidth = 0.9D;
            series2.View = overlappedRangeBarSeriesView2;
            series3.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series3.Name = "Min";
            series3.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint3});
            overlappedRangeBarSeriesView3.AxisXName = "Secondary AxisX 1";
            overlappedRangeBarSeriesView3.AxisYName = "Secondary AxisY 1";
            overlappedRangeBarSeriesView3.BarWidth = 0.9D;
            overlappedRangeBarSeriesView3.PaneName = "Pane 1";
            series3.View = overlappedRangeBarSeriesView3;
            series4.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series4.Name = "Max";
            series4.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint4});
            overlappedRangeBarSeriesView4.AxisXName = "Secondary AxisX 1";
            overlappedRangeBarSeriesView4.AxisYName = "Secondary AxisY 1";
            overlappedRangeBarSeriesView4.BarWidth = 0.9D;
            overlappedRangeBarSeriesView4.PaneName = "Pane 1";
            series4.View = overlappedRangeBarSeriesView4;
            series5.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series5.Name = "Min";
            series5.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint5});
            overlappedRangeBarSeriesView5.AxisXName = "Secondary AxisX 2";
            overlappedRangeBarSeriesView5.AxisYName = "Secondary AxisY 2";
            overlappedRangeBarSeriesView5.BarWidth = 0.9D;
            overlappedRangeBarSeriesView5.PaneName = "Pane 2";
            series5.View = overlappedRangeBarSeriesView5;
            series6.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series6.Name = "Max";
            series6.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint6});
            overlappedRangeBarSeriesView6.AxisXName = "Secondary AxisX 2";
            overlappedRangeBarSeriesView6.AxisYName = "Secondary AxisY 2";
            overlappedRangeBarSeriesView6.BarWidth = 0.9D;
            overlappedRangeBarSeriesView6.PaneName = "Pane 2";
            series6.View = overlappedRangeBarSeriesView6;
            series7.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series7.Name = "Min";
            series7.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint7});
            overlappedRangeBarSeriesView7.AxisXName = "Secondary AxisX 3";
            overlappedRangeBarSeriesView7.AxisYName = "Secondary AxisY 3";
            overlappedRangeBarSeriesView7.BarWidth = 0.9D;
            overlappedRangeBarSeriesView7.PaneName = "Pane 3";
            series7.View = overlappedRangeBarSeriesView7;
            series8.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series8.Name = "Max";
            series8.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint8});
            overlappedRangeBarSeriesView8.AxisXName = "Secondary AxisX 3";
            overlappedRangeBarSeriesView8.AxisYName = "Secondary AxisY 3";
            overlappedRangeBarSeriesView8.BarWidth = 0.9D;
            overlappedRangeBarSeriesView8.PaneName = "Pane 3";
            series8.View = overlappedRangeBarSeriesView8;
            series9.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series9.Name = "Min";
            series9.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint9});
            overlappedRangeBarSeriesView9.AxisXName = "Secondary AxisX 4";
            overlappedRangeBarSeriesView9.AxisYName = "Secondary AxisY 4";
            overlappedRangeBarSeriesView9.BarWidth = 0.9D;
            overlappedRangeBarSeriesView9.PaneName = "Pane 4";
            series9.View = overlappedRangeBarSeriesView9;
            series10.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series10.Name = "Max";
            series10.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint10});
            overlappedRangeBarSeriesView10.AxisXName = "Secondary AxisX 4";
            overlappedRangeBarSeriesView10.AxisYName = "Secondary AxisY 4";
            overlappedRangeBarSeriesView10.BarWidth = 0.9D;
            overlappedRangeBarSeriesView10.PaneName = "Pane 4";
            series10.View = overlappedRangeBarSeriesView10;
            this.chartControl1.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series1,
            series2,
            series3,
            series4,
            series5,
            series6,
            series7,
            series8,
            series9,
            series10};
            this.chartControl1.SeriesTemplate.SeriesColorizer = null;
            this.chartControl1.SeriesTemplate.View = overlappedRangeBarSeriesView11;
            this.chartControl1.SideBySideBarDistanceFixed = 0;
            this.chartControl1.Size = new System.Drawing.Size(821, 423);
            this.chartControl1.TabIndex = 9;
            chartTitle1.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
            chartTitle1.Font = new System.Drawing.Font("Tahoma", 10F);
            chartTitle1.Indent = 0;
            chartTitle1.Text = "Min, avg, max";
            this.chartControl1.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1});
            this.chartControl1.CustomDrawCrosshair += new DevExpress.XtraCharts.CustomDrawCrosshairEventHandler(this.chartControl1_CustomDrawCrosshair);
            this.chartControl1.CustomDrawAxisLabel += new DevExpress.XtraCharts.CustomDrawAxisLabelEventHandler(this.chartControl1_CustomDrawAxisLabel);
            this.chartControl1.Scroll += new DevExpress.XtraCharts.ChartScrollEventHandler(this.chartControl1_Scroll);
            this.chartControl1.Zoom += new DevExpress.XtraCharts.ChartZoomEventHandler(this.chartControl1_Zoom);
            this.chartControl1.Resize += new System.EventHandler(this.chartControl1_Resize);
            // 
            // StatsGraf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chartControl1);
            this.Name = "StatsGraf";
            this.Size = new System.Drawing.Size(821, 423);
            ((System.ComponentModel.ISupportInitialize)(textAnnotation1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagramPane1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagramPane2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagramPane3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagramPane4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisX1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisX2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisX3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisX4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();
            this.ResumeLayout(false);
        }
}
}
