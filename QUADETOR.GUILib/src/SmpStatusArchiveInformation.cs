/*
 * Draws a framed bar showing how much of the archive's record space is used. UpdateValues stores
 * the latest CAdvancedArchiveInformation and invalidates the control, and the Paint handler wired
 * in the designer redraws the bar scaled to the current width. Until data arrives, only the empty
 * frame is drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QUADETOR.Types;

namespace QUADETOR.GUILib
{
    public partial class SmpStatusArchiveInformation : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Null until UpdateValues is first called, so Paint must check it before reading any
        /// record counters.
        /// </summary>
        CAdvancedArchiveInformation Ainfo;
        public SmpStatusArchiveInformation()
        {
            InitializeComponent();
        }
        public void UpdateValues(CAdvancedArchiveInformation Ainfo)
        {
            this.Ainfo = Ainfo;
            Invalidate();
        }
        /// <summary>
        /// Dates in year 2001 or earlier, including DateTime.MinValue (year 1), give an empty
        /// string; later dates are converted to local time and formatted in the current culture.
        /// </summary>
        public string GetTime( DateTime d)
        {
            if( d.Year == 1) return "";
            if( d.Year <= 2001) return "";
            d = d.ToLocalTime();
            return d.ToString();
        }
        private void SmpStatusArchiveInformation_Paint(object sender, PaintEventArgs e)
        {
            int w = Width;
            Color DefINfoClr = Color.FromArgb(140, 117, 101);
            Pen DefBlackPen = new Pen(Color.FromArgb(185, 186, 195), 1);
            Pen WhitePen = new Pen(Color.FromArgb(234, 235, 236));
            Color FullBufferClr = Color.FromArgb(165, 230, 180);
            Color Cyclingclr = Color.Yellow;
            Pen DefinfoPen = new Pen(DefINfoClr, 2f);
            SolidBrush fB = new SolidBrush(Color.FromArgb(240, 241, 242));
            Brush b;
            if (Ainfo == null) b = new SolidBrush(FullBufferClr);
            else
            {
                if (!Ainfo.isCycling) b = new SolidBrush(FullBufferClr);
                else b = new SolidBrush(Cyclingclr);
            }

            int y = 0;
            e.Graphics.FillRectangle(fB, 5, y, w - 11, 34);
            e.Graphics.DrawRectangle(DefBlackPen, 5, y, w - 11, 34);
            e.Graphics.DrawRectangle(WhitePen, 6, y + 1, w - 13, 32);

            DefBlackPen.Dispose();
            WhitePen.Dispose();
            DefinfoPen.Dispose();
            fB.Dispose();

            if (Ainfo == null) return;
            int xOff;
            int v;
            if (!Ainfo.isCycling)
            {
                // Scales to the 400-pixel inner width when the control is 415 wide: Rec_Last 250
                // of Rec_MAX 1000 gives 400 * 250 / 1000 = 100 pixels, multiplying before the
                // integer division.
                v = (w - 15) * Ainfo.Rec_Last / Ainfo.Rec_MAX;
                e.Graphics.FillRectangle(b, 7, y + 2, v, 30);
            }
            else
            {
                // When cycling, the whole inner area is first painted brown; the record fills then
                // go over it.
                v = w - 15;
                e.Graphics.FillRectangle(Brushes.Brown, 7, y + 2, v, 30);

                v = (w - 15) * Ainfo.Rec_Last / Ainfo.Rec_MAX;
                e.Graphics.FillRectangle(b, 7, y + 2, v, 30);

                // If Rec_Start is past Rec_Last, the span from Rec_Start to the right end is
                // filled too. Otherwise the bar is filled from the left edge up to Rec_Start.
                if (Ainfo.Rec_Start > Ainfo.Rec_Last)
                {
                    xOff = (w - 15) * Ainfo.Rec_Start / Ainfo.Rec_MAX;
                    e.Graphics.FillRectangle(b, 7 + xOff, y + 2, w - 15 - xOff, 30);
                }
                else
                {

                    xOff = (w - 15) * Ainfo.Rec_Start / Ainfo.Rec_MAX;
                    e.Graphics.FillRectangle(b, 7, y + 2, xOff, 30);
                }
                // A brown vertical line marks the Rec_Start position computed in either branch.
                e.Graphics.DrawLine(Pens.Brown, 7 + xOff, y + 2, 7 + xOff, y + 1 + 30);
            }
            b.Dispose();
        }
    }
}
