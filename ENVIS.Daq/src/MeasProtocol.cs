// Measurement protocol of the factory calibration form (TesterCalibrationForm.CPCalibrate.Protokol): header and value tables, written as a PDF.
using System;
using System.Collections.Generic;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Lib;

namespace ENVIS.Daq
{
    /// <summary>
    /// One table of the protocol: its caption and the rows (nominal, L1..L3, deviation, range, result).
    /// </summary>
    public class MPTableVals
    {
        public string Name;
        public List<MPTableRow> rows = new List<MPTableRow>();

        public MPTableVals(string Name)
        {
            this.Name = Name;
        }
    }

    /// <summary>
    /// Protocol of one measured device: who, when, with what, and one table per measured quantity.
    /// Info2 adds the nominal values of the device's install configuration to the header.
    /// </summary>
    public class MeasProtocol
    {
        public string MeasureName;
        public DateTime Time;
        public string Temperature;
        public string CalibratorName;
        public string WorkerName;

        public bool Info2;
        public string Fnom = "";
        public string Unom = "";
        public string Pnom = "";
        public string ConT = "";

        public List<MPTableVals> tables = new List<MPTableVals>();

        public MeasProtocol(string MeasureName, DateTime Time, string Temperature, string CalibratorName, string WorkerName)
        {
            this.MeasureName = MeasureName;
            this.Time = Time;
            this.Temperature = Temperature;
            this.CalibratorName = CalibratorName;
            this.WorkerName = WorkerName;
        }

        public MPTableVals AddValTable(string Name)
        {
            MPTableVals t = new MPTableVals(Name);
            tables.Add(t);
            return t;
        }

        /// <summary>
        /// Builds the report and exports it to path; logo (may be null) goes above the title.
        /// Returns false when the report cannot be made or written.
        /// </summary>
        public bool CreatePDF(string path, System.Drawing.Image logo)
        {
            try
            {
                XtraReport_TT report = new XtraReport_TT(false, true);
                report.Margins = new System.Drawing.Printing.Margins(40, 40, 40, 40);
                report.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
                float y = 0;

                if (logo != null)
                {
                    XRPictureBox pb = new XRPictureBox();
                    pb.Image = logo;
                    pb.LocationFloat = new DevExpress.Utils.PointFloat(0F, y);
                    pb.SizeF = new System.Drawing.SizeF(logo.Width, logo.Height);
                    report.Detail.Controls.Add(pb);
                    y += logo.Height + 5;
                }

                report.Detail.Controls.Add(Report_UT.CreateLabel(Resources.GlobalTR.Calibration, 0, y, 650, TextAlignment.MiddleCenter, Report_UT.font20, ref y));
                y += 10;

                // Header: device, date, temperature, calibrator, operator and, with Info2, the nominal values.
                List<string[]> head = new List<string[]>();
                head.Add(new string[] { Resources.GlobalTR.Device, MeasureName });
                head.Add(new string[] { "Date", Time.ToString("dd.MM.yyyy HH:mm") });
                head.Add(new string[] { Resources.GlobalTR.Temperature, Temperature });
                head.Add(new string[] { "Calibrator", CalibratorName });
                head.Add(new string[] { Resources.GlobalTR.Operator, WorkerName });
                if (Info2)
                {
                    head.Add(new string[] { Resources.GlobalTR.NominalFrequency, Fnom });
                    head.Add(new string[] { Resources.GlobalTR.NominalVoltage, Unom });
                    head.Add(new string[] { "Pnom", Pnom });
                    head.Add(new string[] { Resources.GlobalTR.ConnectionType, ConT });
                }
                Report_UT th = new Report_UT(head.Count, 2, 650, false, 1f, Report_UT.HeaderColor);
                for (int i = 0; i < head.Count; i++)
                    th.SetText(i, head[i]);
                th.Table.LocationFloat = new DevExpress.Utils.PointFloat(0F, y);
                report.Detail.Controls.Add(th.Table);
                y += th.Table.SizeF.Height + 15;

                foreach (MPTableVals tv in tables)
                {
                    report.Detail.Controls.Add(Report_UT.CreateLabel(tv.Name, 0, y, 650, TextAlignment.MiddleLeft, Report_UT.fontL, ref y));

                    Report_UT t = new Report_UT(tv.rows.Count + 1, 8, 650, true, 1f, Report_UT.HeaderColor);
                    t.SetText(0, "Nominal", "L1", "L2", "L3", "L4", "Tolerance", "Limit", "Result");
                    int row = 1;
                    int cnt = 1;
                    foreach (MPTableRow r in tv.rows)
                    {
                        r.AddToTable(t, ref row);
                        if (r.cnt > cnt) cnt = r.cnt;
                    }
                    // The caption row loses the same cells as the widest data row (see MPTableRow.AddToTable).
                    if (cnt < 4) t.Table.Rows[0].Cells.RemoveAt(4);
                    if (cnt < 3) t.Table.Rows[0].Cells.RemoveAt(3);
                    if (cnt < 2) t.Table.Rows[0].Cells.RemoveAt(2);
                    t.Table.LocationFloat = new DevExpress.Utils.PointFloat(0F, y);
                    report.Detail.Controls.Add(t.Table);
                    y += t.Table.SizeF.Height + 15;
                }

                report.CreateDocument();
                report.ExportToPdf(path);
                return true;
            }
            catch (Exception ex)
            {
                Zapamatuj.LogException(ex);
            }
            return false;
        }
    }
}
