/*
 * Draws one week's compliance figures as a column chart on an in-memory bitmap and adds it to a
 * report panel as a picture box. Three arrays with matching indexes give each column its label,
 * measured share and required share. One pass over them draws the columns, limit marks and rotated
 * labels. The caller's vertical position is passed by reference and moved past the chart.
 */
using System.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QUADETOR.Structures;
using QUADETOR.Types;
using QUADETOR.GUILib.TT.Reports;

namespace EN50160Report.eplug
{
    public partial class EN50160Report
    {
        /// <summary>
        /// Column graph of the week: one column per parameter (and phase) of the EN50160 table, its
        /// height the share of samples inside the compliance limit, the required share drawn as a red
        /// line; green columns comply, red ones don't, blue ones are missing (no value). The legend
        /// (AddPQWeekGraphLegend) follows when asked for.
        /// </summary>
        private void AddPQWeekGraph(TWeekStatus PQWeek, XRPanel panel, ref float y, bool legend)
        {
            if (PQWeek == null)
                return;
            // Same parameters and required shares as AddPQWeekTable.
            string[] names = { "f1", "f2", "U1 L1", "U1 L2", "U1 L3", "U2 L1", "U2 L2", "U2 L3", "unb",
                "Uh L1", "Uh L2", "Uh L3", "THD L1", "THD L2", "THD L3", "Plt L1", "Plt L2", "Plt L3" };
            // Entry i of vals, names and limits describes the same column, so adding or moving a
            // parameter means editing all three arrays together.
            float[] vals = { PQWeek.f_vzdy, PQWeek.f_vetsinou, PQWeek.U_vetsinou[0], PQWeek.U_vetsinou[1], PQWeek.U_vetsinou[2],
                PQWeek.U_vzdy[0], PQWeek.U_vzdy[1], PQWeek.U_vzdy[2], PQWeek.UNB_vetsinou,
                PQWeek.Harm[0], PQWeek.Harm[1], PQWeek.Harm[2], PQWeek.THD[0], PQWeek.THD[1], PQWeek.THD[2],
                PQWeek.flicker[0], PQWeek.flicker[1], PQWeek.flicker[2] };
            float[] limits = { 100f, 99.5f, 95f, 95f, 95f, 100f, 100f, 100f, 95f, 95f, 95f, 95f, 95f, 95f, 95f, 95f, 95f, 95f };

            int w = 650, h = 220, top = 10, bottom = 40, left = 35;
            // The frame width is split evenly: (650 - 35 - 5) / 18 gives about 33.9 pixels per
            // column, and the 35-pixel left margin holds the percentage labels.
            float colW = (w - left - 5) / (float)names.Length;
            using (Image img = new Bitmap(w, h))
            {
                using (Graphics gr = Graphics.FromImage(img))
                using (Font f = new Font("Arial", 7f))
                {
                    gr.Clear(Color.White);
                    float plotH = h - top - bottom;
                    gr.DrawRectangle(Pens.Black, left, top, w - left - 5, plotH);
                    for (int p = 0; p <= 100; p += 20)
                    {
                        // Percent maps to pixels from the top of a 220 - 10 - 40 = 170 pixel plot:
                        // 20 % lands at 10 + 170 * 80 / 100 = 146, and 100 % at the frame top, 10.
                        float yy = top + plotH * (100 - p) / 100f;
                        gr.DrawLine(Pens.LightGray, left, yy, w - 5, yy);
                        gr.DrawString(p.ToString(), f, Brushes.Black, 2, yy - 6);
                    }
                    for (int i = 0; i < names.Length; i++)
                    {
                        float x = left + i * colW;
                        bool missing = QUADETORConvert.IsNaNInfinityOrMaxMin(vals[i]);
                        // A missing value is drawn full height so its blue column shows. Real
                        // values are clamped to 0..100 only for drawing, while the colour test
                        // uses the unclamped value.
                        float val = missing ? 100f : System.Math.Max(0f, System.Math.Min(100f, vals[i]));
                        Color c = missing ? Color.FromArgb(50, 50, 255) : (vals[i] >= limits[i] ? Color.Green : Color.Red);
                        float bh = plotH * val / 100f;
                        using (SolidBrush b = new SolidBrush(c))
                            gr.FillRectangle(b, x + 3, top + plotH - bh, colW - 6, bh);
                        gr.DrawRectangle(Pens.Black, x + 3, top + plotH - bh, colW - 6, bh);
                        // For a 95 % limit the red mark sits at 10 + 170 * 5 / 100 = 18.5.
                        float ly = top + plotH * (100 - limits[i]) / 100f;
                        gr.DrawLine(Pens.Red, x + 1, ly, x + colW - 1, ly);
                        // Rotating by -90 makes the label run upward from the bottom edge.
                        // ResetTransform must follow so the next column is not drawn shifted or
                        // rotated.
                        gr.TranslateTransform(x + colW / 2 - 6, h - 2);
                        gr.RotateTransform(-90);
                        gr.DrawString(names[i], f, Brushes.Black, 0, 0);
                        gr.ResetTransform();
                    }
                }
                XRPictureBox pb = new XRCompressedPictureBox(img);
                pb.LocationFloat = new DevExpress.Utils.PointFloat(0, y);
                pb.SizeF = new SizeF(img.Width, img.Height);
                pb.Borders = BorderSide.None;
                panel.Controls.Add(pb);
            }
            // Moves past the chart plus a 5-pixel gap whether or not the legend follows; the early
            // return on null leaves y unchanged.
            y += h + 5;
            if (legend)
                AddPQWeekGraphLegend(panel, ref y);
        }
    }
}
