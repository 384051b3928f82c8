/*
 * Builds an electricity-meter tab for one device. InitEL takes a device manager and the live
 * measurement block, makes working copies of the live energy cell, sets the From/To time pickers,
 * reads the archive at the first and last record times, and then shapes the tabs to what the
 * device reports. Demand pages are removed, partly built or fully built depending on the demand
 * block. Each built page gets a fixed grid whose labels, merges, colours and size limits come from
 * the local function SetGF. The constructor runs InitializeComponent before Translate, and InitEL
 * must be called after construction because it works on the designer controls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using QUADETOR.Structures.SMP;
using static ENVIS.Business.ServiceBll;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using System.Collections.Generic;

namespace QUADETOR.GUILib
{
    public partial class ElmeterTabUNI : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Measurement block passed to InitEL. Its EL cell gives the live values, and its Demand
        /// part decides which demand pages stay and how their grids are labelled.
        /// </summary>
        public SmpActDataC ActDataC;
        /// <summary>
        /// ELA is taken from ActDataC.EL. InitEL builds ELF, ELT and ELP as new cells with ELA's
        /// Icnt, Tcnt, Mode and clear time, so they share the live cell's counter layout.
        /// </summary>
        public SmpActDataC.Cel ELP, ELA, ELF, ELT;
        /// <summary>
        /// Assigned in InitEL. InitEL checks it for null only before the RTC/NAND visibility step.
        /// </summary>
        public Lib.DeviceManager devM;

        List<g4q3pData> pole1;
        List<g4q3pData> pole2;
        List<g6q3pData> pole3;
        List<g6q3pData> pole4;

        /// <summary>
        /// InitEL sets LastTime from the current UTC time and FirstTime from a fixed early start.
        /// Both go through GetRecordTime, and they become the bounds of the two archive reads.
        /// </summary>
        public ELMrecords Rec = new ELMrecords();
        /// <summary>
        /// Both start at construction time. InitEL then sets TimeTmpT to ELA.Time and sets TimeTmpF
        /// first to ELA.TimeClear and finally to Rec.FirstTime, all in local time.
        /// </summary>
        public DateTime TimeTmpF = DateTime.Now, TimeTmpT = DateTime.Now;
        TimeChooser2.ETimeSehment TimeTmpSF = TimeChooser2.ETimeSehment.Ted;
        int ArchiveStartByte = 2;
        bool ArchInitialized;
        int ArchiveVersion;
        int EccPB;
        UniversalArchiveDownloader UAD;
        bool GUI2;

        /// <summary>
        /// InitializeComponent must run first so the controls that Translate sets captions on
        /// already exist.
        /// </summary>
        public ElmeterTabUNI()
        {
            InitializeComponent();
            Translate();
        }

        /// <summary>
        /// Call once after construction. The steps build on each other: cells and pickers are set
        /// before the archive reads, Rec is read back into TimeTmpF only after those reads, and the
        /// demand grids are built before UpdateData1 and CheckButtonVisibility run.
        /// </summary>
        public void InitEL(QUADETOR.Lib.DeviceManager devM, SmpActDataC ActDataC)
        {
            this.devM = devM;
            this.ActDataC = ActDataC;
            ELA = ActDataC.EL;
            // Each working cell takes ELA's counter sizes and mode plus its clear time, so values
            // read into it line up column for column with the live cell.
            ELF = new SmpActDataC.Cel(ELA.Icnt, ELA.Tcnt, ELA.Mode);
            ELF.TimeClear = ELA.TimeClear;
            ELT = new SmpActDataC.Cel(ELA.Icnt, ELA.Tcnt, ELA.Mode);
            ELT.TimeClear = ELA.TimeClear;
            ELP = new SmpActDataC.Cel(ELA.Icnt, ELA.Tcnt, ELA.Mode);
            ELP.TimeClear = ELA.TimeClear;

            // From pickers use segment Cas and To pickers use segment Ted. The From pickers are
            // disabled below, so the user can only move the end of the range.
            timeChooserQ4F.Segment = TimeChooser2.ETimeSehment.Cas;
            timeChooserQ6F.Segment = TimeChooser2.ETimeSehment.Cas;
            timeChooserQ4T.Segment = TimeChooser2.ETimeSehment.Ted;
            timeChooserQ6T.Segment = TimeChooser2.ETimeSehment.Ted;

            // The initial range runs from the last clear time to the time of the live reading,
            // both converted to local time for display.
            TimeTmpF = ELA.TimeClear.ToLocalTime(); 
            TimeTmpT = ELA.Time.ToLocalTime();

            timeChooserQ4F.Time = ELA.TimeClear.ToLocalTime();
            timeChooserQ6F.Time = ELA.TimeClear.ToLocalTime();

            timeChooserQ4T.Time = ELA.Time.ToLocalTime();
            timeChooserQ6T.Time = ELA.Time.ToLocalTime();

            timeChooserQ4F.Enabled = false;
            timeChooserQ6F.Enabled = false;

            ELF.Time = DateTime.MinValue;
            ELT.Time = DateTime.MinValue;

            // GetRecordTime is applied to the current UTC time and to a fixed early start. This
            // gives the last and first record times used as the archive read points.
            Rec.LastTime = GetRecordTime(DateTime.Now.ToUniversalTime());
            Rec.FirstTime = GetRecordTime(new DateTime(2000, 1, 1));

            timeChooserQ4T.Segment = TimeChooser2.ETimeSehment.Ted;
            timeChooserQ4T.Time = ELA.Time.ToLocalTime();

            // ELF is filled at the first record time with the flag true, and ELT at the last
            // record time with the flag false.
            ReadArchive(ELF, Rec.FirstTime, true);
            ReadArchive(ELT, Rec.LastTime, false);

            // Taken after the reads and converted to local time, so the stored From time becomes
            // the first record time instead of the clear time set above.
            TimeTmpF = Rec.FirstTime.ToLocalTime();

            // Three cases apply. If there is no demand block or it is not ready, all six demand
            // pages are removed from tc4 and tc6. If it is ready without ie, only the plain demand
            // grid is built and the + and - pages are removed. If it is ready with ie, all three
            // grids are built and every page stays.
            if ((ActDataC.Demand == null)||(!ActDataC.Demand.ready))
            {
                this.tc4.TabPages.Remove(xtraTabPageD);
                this.tc4.TabPages.Remove(xtraTabPageDp);
                this.tc4.TabPages.Remove(xtraTabPageDm);

                this.tc6.TabPages.Remove(xtraTabPageD2);
                this.tc6.TabPages.Remove(xtraTabPageDp2);
                this.tc6.TabPages.Remove(xtraTabPageDm2);
            }
            else if (!ActDataC.Demand.ie)
            {
                // The 4 and 21 passed here match the four columns (0 to 3) and 21 rows (0 to 20)
                // that SetGF fills.
                SetGF(pcD, new QUADETOR.GUILib.TT.MyGridFunctions(gcD, gvD, 4, 21), gcD);

                this.tc4.TabPages.Remove(xtraTabPageDp);
                this.tc4.TabPages.Remove(xtraTabPageDm);
                this.tc6.TabPages.Remove(xtraTabPageDp2);
                this.tc6.TabPages.Remove(xtraTabPageDm2);

            }
            else
            {
                // Each grid gets its own MyGridFunctions instance and the same layout. Only the
                // grid control, view and hosting panel differ.
                SetGF(pcD, new QUADETOR.GUILib.TT.MyGridFunctions(gcD, gvD, 4, 21), gcD);
                SetGF(pcDp, new QUADETOR.GUILib.TT.MyGridFunctions(gcDp, gvDp, 4, 21), gcDp);
                SetGF(pcDm, new QUADETOR.GUILib.TT.MyGridFunctions(gcDm, gvDm, 4, 21), gcDm);
            }

            UpdateData1();
            CheckButtonVisibility();
            // Without a device manager the RTC/NAND check is skipped, and the consumption pages
            // and range buttons keep their designed visibility.
            if (devM == null) return;
            // Only a device reporting both isRTC and isNAND keeps the consumption pages, the
            // nbQ4/nbQ6 groups and the month/week buttons. Otherwise all of them are hidden.
            if (devM.DevV.isRTC && devM.DevV.isNAND)
            {
            }
            else
            {
                this.xtraTabPage7.PageVisible = false;
                this.xtraTabPage5.PageVisible = false;
                this.nbQ4.Visible = false;
                this.bCM4Q.Visible = false;
                this.bCW4Q.Visible = false;
                this.bLW4Q.Visible = false;
                this.bLM4Q.Visible = false;

                this.nbQ6.Visible = false;
                this.bCM6Q.Visible = false;
                this.bCW6Q.Visible = false;
                this.bLW6Q.Visible = false;
                this.bLM6Q.Visible = false;
            }

            // Local function that lays out one demand grid. It stores the helper in the grid's
            // Tag, reads the averaging settings from the device's General configuration, and
            // writes labels, merges, separator lines, colours and column widths. It then sets the
            // size limits of the hosting panel. It reads devM.uni and ActDataC.Demand, so those
            // must be set before it runs.
            void SetGF(GridIO.PanelCenter pc, TT.MyGridFunctions GF, DevExpress.XtraGrid.GridControl gc)
            {
                // Keeping the helper in Tag lets code that only has the grid control get back to
                // its layout and colour data.
                gc.Tag = GF;

                string s1;
                string s2;
                string s3;
                string s4 = "";
                string s5;

                // AV_typeP and AV_IntervalP are read from the General configuration block, each
                // with 0 as the default.
                int conf = devM.uni.GetConfIC("General");
                byte AV_type = devM.uni.GetValue<byte>(conf, "AV_typeP", 0);
                int AV_Int = devM.uni.GetValue<int>(conf, "AV_IntervalP", 0);

                // Type 0 is shown as Fixed. Every other value is shown as Floating.
                if (AV_type == 0) s5 = global::Resources.GlobalTR.Fixed; else s5 = global::Resources.GlobalTR.Floating;

                // The interval is counted in seconds. Values of 60 or more are shown in whole
                // minutes by integer division, so 900 gives 15m and 90 gives 1m. Values from 1 to
                // 59 show as seconds, such as 30s. Zero or a negative value is printed unchanged,
                // e.g. 0s.
                if (AV_Int >= 60)
                {
                    s4 = string.Format("{0}m", AV_Int / 60);
                }
                else if (AV_Int >= 1)
                {
                    s4 = string.Format("{0}s", (AV_Int / 1));
                }
                else
                {
                    s4 = string.Format("{0}s", AV_Int);
                }

                // AV_modeP picks the interval names: 1 week, 2 month, 3 quarter, 4 year, and 0 or
                // any other value falls back to day. s1 names the interval, s2 the previous period
                // and s3 the current one.
                switch (ActDataC.Demand.AV_modeP)
                {
                    case 1:
                        s1 = global::Resources.GlobalTR.Week;
                        s2 = global::Resources.GlobalTR.LastWeek;
                        s3 = global::Resources.GlobalTR.CurrentWeek;
                        break;
                    case 2:
                        s1 = global::Resources.GlobalTR.Month;
                        s2 = global::Resources.GlobalTR.LastMonth;
                        s3 = global::Resources.GlobalTR.CurrentMonth;
                        break;
                    case 3:
                        s1 = global::Resources.GlobalTR.Quarter;
                        s2 = global::Resources.GlobalTR.LastQuarter;
                        s3 = global::Resources.GlobalTR.CurrentQuarter;
                        break;
                    case 4:
                        s1 = global::Resources.GlobalTR.Year;
                        s2 = global::Resources.GlobalTR.LastYear;
                        s3 = global::Resources.GlobalTR.CurrentYear;
                        break;
                    case 0:
                    default:
                        s1 = global::Resources.GlobalTR.Day;
                        s2 = global::Resources.GlobalTR.Yesterday;
                        s3 = global::Resources.GlobalTR.Today;
                        break;
                }

                // SetValue takes the column first, then the row. Row 0 heads the average-demand
                // block: column 0 stays blank, and columns 1 to 3 get last, actual and estimated
                // average demand in kW.
                GF.Merger.AddMergedCell(0, 0, 0);
                GF.Merger.AddMergedCell(0, 1, 1);
                GF.Merger.AddMergedCell(0, 2, 2);
                GF.Merger.AddMergedCell(0, 3, 3);
                GF.SetValue(1, 0, global::Resources.GlobalTR.LastAverageDemand + " [kW]");
                GF.SetValue(2, 0, global::Resources.GlobalTR.ActualAverageDemand + " [kW]");
                GF.SetValue(3, 0, global::Resources.GlobalTR.EstimatedDemand + " [kW]");
                // Rows 1 to 5 carry the labels 1, 2, 3, 4 and 3p in column 0, one row per label.
                GF.Merger.AddMergedCell(1, 0, 0);
                GF.SetValue(0, 1, "1");
                GF.Merger.AddMergedCell(2, 0, 0);
                GF.SetValue(0, 2, "2");
                GF.Merger.AddMergedCell(3, 0, 0);
                GF.SetValue(0, 3, "3");
                GF.Merger.AddMergedCell(4, 0, 0);
                GF.SetValue(0, 4, "4");
                GF.Merger.AddMergedCell(5, 0, 0);
                GF.SetValue(0, 5, "3p");
                // Row 6 is a spacer between the demand values and the settings rows. A horizontal
                // line is added from (0,7) to (4,7) across the grid.
                GF.Merger.AddMergedCell(6, 0, 1);
                GF.Merger.AddMergedCell(6, 1, 2);
                GF.Merger.AddMergedCell(6, 2, 3);
                GF.lines.Add(new QUADETOR.GUILib.TT.MyGridFunctions.Line(
    QUADETOR.GUILib.TT.MyGridFunctions.Line.Type.Horizontal, 0, 7, 4, 7));
                // Row 7 holds the averaging method (label in column 0, value s5 in column 1) and
                // the period (label in column 2, value s4 in column 3). Row 8 holds the clear-time
                // label and the interval name s1 in column 3. Column 1 of row 8 gets no value
                // here.
                GF.Merger.AddMergedCell(7, 0, 0);
                GF.SetValue(0, 7, global::Resources.GlobalTR.AVGMethod);
                GF.Merger.AddMergedCell(7, 2, 2);
                GF.SetValue(2, 7, global::Resources.GlobalTR.AvgPeriod);
                GF.SetValue(3, 7, s4);
                GF.SetValue(1, 7, s5);
                GF.Merger.AddMergedCell(8, 0, 0);
                GF.SetValue(0, 8, global::Resources.GlobalTR.ClearTime);
                GF.Merger.AddMergedCell(8, 2, 2);
                GF.SetValue(2, 8, global::Resources.GlobalTR.Interval);
                GF.SetValue(3, 8, s1);
                // Row 9 is a second spacer with a line at row 9. It separates the settings rows
                // from the maximum-demand block.
                GF.Merger.AddMergedCell(9, 0, 1);
                GF.Merger.AddMergedCell(9, 1, 2);
                GF.Merger.AddMergedCell(9, 2, 3);
                GF.lines.Add(new QUADETOR.GUILib.TT.MyGridFunctions.Line(
                    QUADETOR.GUILib.TT.MyGridFunctions.Line.Type.Horizontal, 0, 9, 4, 9));
                // Row 10 heads the maximum-demand block: the overall maximum, then the previous
                // and current period named by s2 and s3, all in kW.
                GF.Merger.AddMergedCell(10, 0, 0);
                GF.Merger.AddMergedCell(10, 1, 1);
                GF.Merger.AddMergedCell(10, 2, 2);
                GF.Merger.AddMergedCell(10, 3, 3);
                GF.SetValue(1, 10, global::Resources.GlobalTR.MaximumDemand + " [kW]");
                GF.SetValue(2, 10, s2 + " [kW]");
                GF.SetValue(3, 10, s3 + " [kW]");
                // From row 11 each label spans two rows: 1 at rows 11–12, 2 at 13–14, 3 at 15–16,
                // 4 at 17–18 and 3p at 19–20. That is why only every other row gets text.
                GF.Merger.AddMergedCell(11, 0, 0);
                GF.SetValue(0, 11, "1");
                GF.Merger.AddMergedCell(12, 0, 0);
                GF.Merger.AddMergedCell(13, 0, 0);
                GF.SetValue(0, 13, "2");
                GF.Merger.AddMergedCell(14, 0, 0);
                GF.Merger.AddMergedCell(15, 0, 0);
                GF.SetValue(0, 15, "3");
                GF.Merger.AddMergedCell(16, 0, 0);
                GF.Merger.AddMergedCell(17, 0, 0);
                GF.SetValue(0, 17, "4");
                GF.Merger.AddMergedCell(18, 0, 0);
                GF.Merger.AddMergedCell(19, 0, 0);
                GF.SetValue(0, 19, "3p");
                GF.Merger.AddMergedCell(20, 0, 0);

                // Colours use the same column/row indexing. Each label keeps one tint in both
                // blocks, e.g. label 2 is green in row 2 and in rows 13 and 14. The spacer row 6
                // is white from column 0, while the other rows are tinted from column 1.
                GF.colorG = new QUADETOR.GUILib.TT.MyGridFunctions.ColorG(GF);
                GF.colorG.SetRow(1, 1, 4, Color.FromArgb(255, 230, 230));
                GF.colorG.SetRow(2, 1, 4, Color.FromArgb(225, 255, 225));
                GF.colorG.SetRow(3, 1, 4, Color.FromArgb(230, 230, 255));
                GF.colorG.SetRow(4, 1, 4, Color.LightCyan);
                GF.colorG.SetRow(5, 1, 4, Color.LightYellow);
                GF.colorG.SetRow(6, 0, 4, Color.White);

                // Only the value cells of rows 7 and 8 (columns 1 and 3) are highlighted. The
                // label cells in columns 0 and 2 stay plain.
                GF.colorG.c[3, 7] = GF.colorG.c[1, 7] = Color.LightYellow;
                GF.colorG.c[3, 8] = GF.colorG.c[1, 8] = Color.LightYellow;

                GF.colorG.SetRow(11, 1, 4, Color.FromArgb(255, 230, 230));
                GF.colorG.SetRow(12, 1, 4, Color.FromArgb(255, 230, 230));
                GF.colorG.SetRow(13, 1, 4, Color.FromArgb(225, 255, 225));
                GF.colorG.SetRow(14, 1, 4, Color.FromArgb(225, 255, 225));
                GF.colorG.SetRow(15, 1, 4, Color.FromArgb(230, 230, 255));
                GF.colorG.SetRow(16, 1, 4, Color.FromArgb(230, 230, 255));
                GF.colorG.SetRow(17, 1, 4, Color.LightCyan);
                GF.colorG.SetRow(18, 1, 4, Color.LightCyan);
                GF.colorG.SetRow(19, 1, 4, Color.LightYellow);
                GF.colorG.SetRow(20, 1, 4, Color.LightYellow);

                // Column 0 holds the labels and gets 85 px, while columns 1 to 3 get 110 px each.
                // That makes Width_min 85 + 3 × 110 = 415, and the panel may widen to 830.
                DevExpress.XtraGrid.Columns.GridColumnCollection columns = GF.view.Columns;
                int newWidth0 = 85;
                int newWidth1 = 110;
                columns[0].Width = newWidth0;
                columns[1].Width = newWidth1;
                columns[2].Width = newWidth1;
                columns[3].Width = newWidth1;

                GF.Width_min = newWidth0 + (newWidth1 * 3);
                pc.Width_max = GF.Width_min * 2;

                // The height the grid needs is measured inside a 1000 by 1000 area. The panel
                // starts at 500, may grow to that height plus 18, and Recalculate applies the new
                // limits.
                int h = gvD.GetViewInfo().CalcRealViewHeight(new System.Drawing.Rectangle(0, 0, 1000, 1000), true);

                pc.Height = 500;
                pc.Height_max = h + 18;
                pc.Recalculate();
            }
        }

        /// <summary>
        /// Sets every caption and text from GlobalTR so the tab follows the resource strings.
        /// Energy bands get kWh or kvarh units, and the demand pages get + and - suffixes. It runs
        /// in the constructor, so demand pages that InitEL later removes are still captioned here.
        /// </summary>
        private void Translate()
        {
            this.bandedGridColumn1.Caption = global::Resources.GlobalTR.Import;
            this.bandedGridColumn10.Caption = global::Resources.GlobalTR.Capacitive;
            this.bandedGridColumn11.Caption = global::Resources.GlobalTR.Description;
            this.bandedGridColumn12.Caption = global::Resources.GlobalTR.Import;
            this.bandedGridColumn13.Caption = global::Resources.GlobalTR.Export;
            this.bandedGridColumn14.Caption = global::Resources.GlobalTR.InductiveI;
            this.bandedGridColumn15.Caption = global::Resources.GlobalTR.InductiveE;
            this.bandedGridColumn16.Caption = global::Resources.GlobalTR.Description;
            this.bandedGridColumn17.Caption = global::Resources.GlobalTR.Import;
            this.bandedGridColumn18.Caption = global::Resources.GlobalTR.Export;
            this.bandedGridColumn19.Caption = global::Resources.GlobalTR.InductiveI;
            this.bandedGridColumn2.Caption = global::Resources.GlobalTR.Export;
            this.bandedGridColumn20.Caption = global::Resources.GlobalTR.CapacitiveI;
            this.bandedGridColumn21.Caption = global::Resources.GlobalTR.InductiveE;
            this.bandedGridColumn22.Caption = global::Resources.GlobalTR.CapacitiveE;
            this.bandedGridColumn23.Caption = global::Resources.GlobalTR.CapacitiveI;
            this.bandedGridColumn24.Caption = global::Resources.GlobalTR.CapacitiveE;
            this.bandedGridColumn3.Caption = global::Resources.GlobalTR.Inductive;
            this.bandedGridColumn4.Caption = global::Resources.GlobalTR.Capacitive;
            this.bandedGridColumn5.Caption = global::Resources.GlobalTR.Description;
            this.bandedGridColumn6.Caption = global::Resources.GlobalTR.Description;
            this.bandedGridColumn7.Caption = global::Resources.GlobalTR.Import;
            this.bandedGridColumn8.Caption = global::Resources.GlobalTR.Export;
            this.bandedGridColumn9.Caption = global::Resources.GlobalTR.Inductive;

            // The 4Q and 6Q panels use the same button texts. The CW buttons read ActualReading,
            // and the others name the current month and the last week and month.
            this.bCM4Q.Text = global::Resources.GlobalTR.CurrentMonth;
            this.bCM6Q.Text = global::Resources.GlobalTR.CurrentMonth;
            this.bCW4Q.Text = global::Resources.GlobalTR.ActualReading;
            this.bCW6Q.Text = global::Resources.GlobalTR.ActualReading;
            this.bLM4Q.Text = global::Resources.GlobalTR.LastMonth;
            this.bLM6Q.Text = global::Resources.GlobalTR.LastMonth;
            this.bLW4Q.Text = global::Resources.GlobalTR.LastWeek;
            this.bLW6Q.Text = global::Resources.GlobalTR.LastWeek;
            this.bp4Clear.Text = global::Resources.GlobalTR.Clear;
            this.bp6Clear.Text = global::Resources.GlobalTR.Clear;
            this.gridBand1.Caption = global::Resources.GlobalTR.ActiveEnergy + " [kWh]";
            this.gridBand11.Caption = global::Resources.GlobalTR.ActiveEnergy + " [kWh]";
            this.gridBand12.Caption = global::Resources.GlobalTR.ReactiveEnergy + " [kvarh]";
            this.gridBand2.Caption = global::Resources.GlobalTR.ReactiveEnergy + " [kvarh]";
            this.gridBand5.Caption = global::Resources.GlobalTR.ActiveEnergy + " [kWh]";
            this.gridBand6.Caption = global::Resources.GlobalTR.ReactiveEnergy + " [kvarh]";
            this.gridBand8.Caption = global::Resources.GlobalTR.ActiveEnergy + " [kWh]";
            this.gridBand9.Caption = global::Resources.GlobalTR.ReactiveEnergy + " [kvarh]";
            this.groupControl2.Text = global::Resources.GlobalTR.Phases;
            this.groupControl3.Text = global::Resources.GlobalTR.Phases;
            this.labelControl1.Text = global::Resources.GlobalTR.From;
            this.labelControl2.Text = global::Resources.GlobalTR.To;
            this.labelControl3.Text = global::Resources.GlobalTR.From;
            this.labelControl4.Text = global::Resources.GlobalTR.To;
            this.xtraTabPage1.Text = global::Resources.GlobalTR.TwoquadrantMetering;
            this.xtraTabPage2.Text = global::Resources.GlobalTR.FourquadrantMetering;
            this.xtraTabPage4.Text = global::Resources.GlobalTR.MeterReading;
            this.xtraTabPage5.Text = global::Resources.GlobalTR.Consumptions;
            this.xtraTabPage6.Text = global::Resources.GlobalTR.MeterReading;
            this.xtraTabPage7.Text = global::Resources.GlobalTR.Consumptions;

            this.xtraTabPageD.Text = global::Resources.GlobalTR.Demand;
            this.xtraTabPageDp.Text = global::Resources.GlobalTR.Demand+"+";
            this.xtraTabPageDm.Text = global::Resources.GlobalTR.Demand+"-";

            this.xtraTabPageD2.Text = global::Resources.GlobalTR.Demand;
            this.xtraTabPageDp2.Text = global::Resources.GlobalTR.Demand+"+";
            this.xtraTabPageDm2.Text = global::Resources.GlobalTR.Demand+"-";

        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DevExpress.XtraTab.XtraTabControl TabControl;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        /// <summary>
        /// Holds the Demand, Demand+ and Demand- pages that InitEL may remove. tc6 holds the
        /// matching D2, Dp2 and Dm2 pages.
        /// </summary>
        public DevExpress.XtraTab.XtraTabControl tc4;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage6;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraGrid.GridControl g4q3p;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn5;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn3;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn4;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage7;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        public DevExpress.XtraTab.XtraTabControl tc6;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraGrid.GridControl g6q3p;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView3;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn16;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn17;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn18;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn19;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn20;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn21;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn22;
        private DevExpress.XtraGrid.GridControl g4qph;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView2;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand4;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn6;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand5;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn7;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn8;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand6;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn9;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn10;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand3;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraGrid.GridControl g6qph;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView4;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand7;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn11;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand8;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn12;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn13;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand9;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn14;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn15;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn23;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn24;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand10;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand11;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand12;
        private DevExpress.XtraEditors.SimpleButton bp4Clear;
        private DevExpress.XtraEditors.XtraScrollableControl p4;
        private DevExpress.XtraEditors.XtraScrollableControl p6;
        private TimeChooser2 timeChooserQ4T;
        private TimeChooser2 timeChooserQ4F;
        private TimeChooser2 timeChooserQ6F;
        private TimeChooser2 timeChooserQ6T;
        private DevExpress.XtraEditors.SimpleButton bp6Clear;
        private TimeChooser3 timeChooser3Q4T;
        private TimeChooser3 timeChooser3Q4F;
        private TimeChooser3 timeChooser3Q6F;
        private TimeChooser3 timeChooser3Q6T;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.SimpleButton bLM4Q;
        private DevExpress.XtraEditors.SimpleButton bCW4Q;
        private DevExpress.XtraEditors.SimpleButton bLW4Q;
        private DevExpress.XtraEditors.SimpleButton bCM4Q;
        private DevExpress.XtraEditors.SimpleButton bCW6Q;
        private DevExpress.XtraEditors.SimpleButton bLW6Q;
        private DevExpress.XtraEditors.SimpleButton bCM6Q;
        private DevExpress.XtraEditors.SimpleButton bLM6Q;
        private DevExpress.XtraNavBar.NavBarControl navBarControl3;
        /// <summary>
        /// The nbQ4 and nbQ6 groups and the bCM, bCW, bLW and bLM buttons are hidden by InitEL
        /// unless the device reports both RTC and NAND.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarGroup nbQ4;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer4;
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup nbQ6;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer1;
        private DevExpress.XtraEditors.PanelControl pQ4;
        private DevExpress.XtraEditors.PanelControl pQ6;
        private GridIO.PanelCenter pcP4;
        private GridIO.PanelCenter pcP6;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageD;
        /// <summary>
        /// Panels hosting the demand grids. SetGF sets their width and height limits from the grid
        /// layout.
        /// </summary>
        private GridIO.PanelCenter pcD;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageD2;
        private DevExpress.XtraGrid.GridControl gcD;
        private DevExpress.XtraGrid.Views.Grid.GridView gvD;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageDp;
        private GridIO.PanelCenter pcDp;
        private DevExpress.XtraGrid.GridControl gcDp;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDp;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageDm;
        private GridIO.PanelCenter pcDm;
        private DevExpress.XtraGrid.GridControl gcDm;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDm;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageDp2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageDm2;

        #endregion
    }
}
