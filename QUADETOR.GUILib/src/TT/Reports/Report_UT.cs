/*
 * Builds pieces of DevExpress XtraReports layouts: Report_UT wraps one XRTable with a caption row,
 * a weighted first column and alternating row colours, and also offers static helpers for labels,
 * page breaks, subreports, nested tables and turning WinForms controls into pictures.
 * XRCompressedPictureBox holds its image only as encoded bytes, keeping the smaller of a JPEG or
 * PNG encoding. When drawn zoomed out on GDI, it uses a small preview it builds once. ReportBlok
 * gathers controls and adds them to a report's detail band as a group, putting a page break before
 * the group once the running position has passed a limit below the current page top. Many helpers
 * take a ref float y and advance it by the space they used, so callers pass one running y through
 * successive calls to stack controls down the page.
 */
namespace QUADETOR.GUILib.TT.Reports
{
    #region Using directives

    using System.Windows.Forms;
    using DevExpress.XtraCharts;
    using DevExpress.XtraCharts.Native;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;
    using Res = global::Resources.GlobalTR;

    #endregion

    /// <summary>
    /// Wraps one XRTable in the public Table field; every constructor builds it through Initialize,
    /// which the instance methods rely on. The static members are shared by all instances.
    /// </summary>
    public class Report_UT
    {
        #region Constructors

        /// <summary>
        /// Defaults: width 650, first row as caption, first-column weight 1.4, HeaderColor for the
        /// caption, MiddleLeft text, border widths 1 for data rows and 2 for the caption, and the
        /// bold font for first-column cells.
        /// </summary>
        public Report_UT(int row, int column)
        {
            Initialize(row, column, 650, true, 1.4f, HeaderColor, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, 1, 2, font);
        }

        public Report_UT(int row, int column, float FirstColumnWidth)
        {
            Initialize(row, column, 650, true, FirstColumnWidth, HeaderColor, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, 1, 2, font);
        }

        public Report_UT(int row, int column, float width, bool FirstRowCaption)
        {
            Initialize(row, column, width, FirstRowCaption, 1.4f, HeaderColor, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, 1, 2, font);
        }

        public Report_UT(int row, int column, float width, bool FirstRowCaption, float FirstColumnWidth, System.Drawing.Color BackColor)
        {
            Initialize(row, column, width, FirstRowCaption, FirstColumnWidth, BackColor, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, 1, 2, font);
        }

		/// <summary>
		/// Passes null as the first-column font, so first-column cells outside the caption row keep
		/// whatever font the table's styles give them.
		/// </summary>
		public Report_UT(int row, int column, float width, bool FirstRowCaption, float FirstColumnWidth, System.Drawing.Color BackColor, DevExpress.XtraPrinting.TextAlignment defAlign, int defBorderWidth, int CaptBorderWidth)
		{
			Initialize(row, column, width, FirstRowCaption, FirstColumnWidth, BackColor, defAlign, defBorderWidth, CaptBorderWidth, null);
		}

        /// <summary>
        /// Creates a row by column grid whose height is row times RowHeight, for example 3 rows
        /// giving 66. Calling it again replaces Table with a new table rather than changing the old
        /// one.
        /// </summary>
        public void Initialize(int row, int column, float width, bool FirstRowCaption, float FirstColumnWidth, System.Drawing.Color BackColor,
            DevExpress.XtraPrinting.TextAlignment defAlign, int defBorderWidth, int CaptBorderWidth, System.Drawing.Font firstColumFont)
        {
            System.Drawing.Color RowColor1 = System.Drawing.Color.FromArgb(235, 245, 250);
            System.Drawing.Color RowColor2 = System.Drawing.Color.FromArgb(255, 255, 255);

            this.Table = new DevExpress.XtraReports.UI.XRTable();
            this.Table.BeginInit();
            this.Table.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10F);
            this.Table.Name = "Table";
            this.Table.SizeF = new System.Drawing.SizeF(width, row * RowHeight);
            {
                for (int i = 0; i < row; i++)
                {
                    XRTableRow r = new DevExpress.XtraReports.UI.XRTableRow();

					r.Borders = BorderSide.All;
					// A one-row table always gets the caption border width, even when
					// FirstRowCaption is false, because it is treated as a caption.
					r.BorderWidth = (row == 1 || (FirstRowCaption && i == 0) ? CaptBorderWidth : defBorderWidth);

                    r.StylePriority.UseBorders = false;
                    r.StylePriority.UseBorderWidth = false;

                    r.Weight = 1;

                    for (int j = 0; j < column; j++)
                    {
                        XRTableCell c = new DevExpress.XtraReports.UI.XRTableCell();
                        // Caption rows, meaning row 0 with FirstRowCaption or the only row of a
                        // one-row table, take BackColor. Other rows alternate by index: even rows
                        // are light blue and odd rows white. With a caption at index 0, the first
                        // data row (index 1) is therefore white.
                        c.BackColor = (row != 1 && (!FirstRowCaption || i != 0) ? (i % 2 == 0 ? RowColor1 : RowColor2) : BackColor);

                        if (j == 0)
                        {
                            c.Borders = BorderSide.All;
                            c.StylePriority.UseTextAlignment = false;
                            c.TextAlignment = defAlign;
                            if (FirstRowCaption && i == 0)
                            {
                                c.Font = font;
                                c.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                            }
							else if(firstColumFont != null)
								c.Font = firstColumFont;

                            c.StylePriority.UseBackColor = false;
                            c.StylePriority.UseBorders = false;
                            c.StylePriority.UseBorderWidth = false;
                            c.StylePriority.UseFont = false;
                            
                            // Every first-column cell, data rows included, starts with this text.
                            // Other caption cells get " U1N" and data cells a single space, and
                            // callers replace these through SetText.
                            c.Text = " U [V]";
                            c.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 4, 0, 0);
                            // Weights are relative. With three columns the first takes 1.4/3.4 of
                            // the width and each other column 1/3.4.
                            c.Weight = FirstColumnWidth;
                        }
                        else
                            if (FirstRowCaption && i == 0)
                        {
                            c.Font = font;

                            c.StylePriority.UseBackColor = false;
                            c.StylePriority.UseFont = false;
                            c.StylePriority.UseTextAlignment = false;

                            c.Text = " U1N";
                            c.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                            c.Weight = 1;
                        }
                        else
                        {
                            c.Text = " ";
                            c.Weight = 1;
                            c.TextAlignment = defAlign;
                            c.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 4, 0, 0);
                        }

                        r.Cells.Add(c);
                    }

                    this.Table.Rows.Add(r);
                }
            }

            this.Table.EndInit();
        }

        /// <summary>
        /// Rows with too few cells are skipped, for example after MergeCells has removed some.
        /// Because weights are relative, changing one column also changes the share of every other
        /// column in those rows.
        /// </summary>
        public void SetColumnWeight(int ColIndex, float weight)
        {
            if (Table == null) return;

            this.Table.BeginInit();
            {
                foreach (XRTableRow r in this.Table.Rows)
                    if (r.Cells != null && ColIndex < r.Cells.Count)
                        r.Cells[ColIndex].Weight = weight;
            }
            this.Table.EndInit();
        }

        /// <summary>
        /// Uses a height of 25 and a first-column weight of 1.
        /// </summary>
        public static XRTable AddInnerTable(XRTable Table, int Row, int Cell, int RowNum, int CellNum, int bwidth)
        {
            return AddInnerTable(Table, Row, Cell, RowNum, CellNum, bwidth, 25F, 1);
        }
        
        public static XRTable AddInnerTable(XRTable Table, int Row, int Cell, int RowNum, int CellNum, int bwidth, float Height)
        {
            return AddInnerTable(Table, Row, Cell, RowNum, CellNum, bwidth, Height, 1);
        }

        public static XRTable AddInnerTable(XRTable Table, int Row, int Cell, int RowNum, int CellNum, int bwidth, float Height, float fColWidth)
        {
            // Row and Cell index straight into the collections, so out-of-range values throw.
            XRTableCell cell = Table.Rows[Row].Cells[Cell];
            return AddInnerTable(Table, cell, RowNum, CellNum, bwidth, Height, fColWidth);
        }

        /// <summary>
        /// Builds a RowNum by CellNum grid as wide as the host cell and Height tall, then places it
        /// inside that cell. Each cell gets a right border unless it is in the last column and a
        /// bottom border unless it is in the last row, so only the inner dividers are drawn and the
        /// outer frame comes from the host cell.
        /// </summary>
        public static XRTable AddInnerTable(XRTable Table, XRTableCell Cell, int RowNum, int CellNum, int bwidth, float Height, float fColWidth)
        {
            XRTable table = new DevExpress.XtraReports.UI.XRTable();
            // The outer table is placed in BeginInit/EndInit here, not the new inner one.
            Table.BeginInit();

            table.WidthF = Cell.WidthF;
            table.HeightF = Height;

            // Turns the counts into last indices for the <= loops: RowNum 2 gives rows 0 and 1,
            // and a count of 0 gives no rows or cells.
            RowNum--; CellNum--;

            for (int r = 0; r <= RowNum; r++)
            {
                XRTableRow row = new DevExpress.XtraReports.UI.XRTableRow();
                row.Weight = 1;
                for (int cw = 0; cw <= CellNum; cw++)
                {
                    XRTableCell tc = new DevExpress.XtraReports.UI.XRTableCell();
                    tc.Weight = cw == 0 ? fColWidth : 1;
                    tc.Borders = cw == CellNum ? DevExpress.XtraPrinting.BorderSide.None : DevExpress.XtraPrinting.BorderSide.Right;
                    if (r != RowNum)
                        tc.Borders |= DevExpress.XtraPrinting.BorderSide.Bottom;

                    tc.BorderWidth = bwidth;
                    row.Cells.Add(tc);
                }
                table.Rows.Add(row);
            }
            
            Table.EndInit();

            Cell.Controls.Add(table);
            return table;
        }

        /// <summary>
        /// Fills the row's cells from left to right. Cells with no matching argument get "" and
        /// extra arguments are ignored. When an explicitly null array is passed, only the first
        /// cell's text is cleared.
        /// </summary>
        public void SetText(int row, params string[] arg)
        {
            string s = "";

            XRTableCellCollection cells = this.Table.Rows[row].Cells;
            int count = cells.Count;

            if (arg == null)
            {
                if(count > 0)
					        cells[0].Text = null;
                
                return;
            }

            for (int i = 0; i < count; i++)
            {
                if (arg.Length > i)
                    s = arg[i];
                else
                    s = "";

                cells[i].Text = s;
            }
        }

        
        #endregion
        /// <summary>
        /// The table that the constructors build. The instance methods act on it and callers add it
        /// to a report.
        /// </summary>
        public DevExpress.XtraReports.UI.XRTable Table;
        public static System.Drawing.Font font20 = new System.Drawing.Font("Times New Roman", 20F, System.Drawing.FontStyle.Bold);
        public static System.Drawing.Font fontL = new System.Drawing.Font("Times New Roman", 11F, System.Drawing.FontStyle.Bold);
        public static System.Drawing.Font font8 = new System.Drawing.Font("Times New Roman", 8F, System.Drawing.FontStyle.Regular);
        public static System.Drawing.Font font8B = new System.Drawing.Font("Times New Roman", 8F, System.Drawing.FontStyle.Bold);


        public static int PageHeight = 755;
        #region Tools
        /// <summary>
        /// Places the break at y and moves y down 2 so the next control starts below it.
        /// </summary>
        public static XRPageBreak CreatePageBreak(ref float y)
        {
            XRPageBreak pb = new XRPageBreak();
            pb.LocationFloat = new DevExpress.Utils.PointFloat(0F, y);
            y = y + 2;
            return pb;
        }

        #region XRLabel

        /// <summary>
        /// Increased once per label created and never reset, so labels get names such as xrLabel_0
        /// and xrLabel_1 across all reports made in the process.
        /// </summary>
        public static int cmpcnt = 0;

        public static System.Drawing.Font fontN = new System.Drawing.Font("Times New Roman", 9.75f, System.Drawing.FontStyle.Regular);
        public static System.Drawing.Font font = new System.Drawing.Font("Times New Roman", 9.75f, System.Drawing.FontStyle.Bold);
		    public static System.Drawing.Font fontWingdings = new System.Drawing.Font("Wingdings", 9.75f, System.Drawing.FontStyle.Bold);
        /// <summary>
        /// Default back colour for caption rows, used by the constructors that take no colour.
        /// </summary>
        public static System.Drawing.Color HeaderColor = System.Drawing.Color.FromArgb(150, 255, 150);
        public static System.Drawing.Color WarningColor = System.Drawing.Color.FromArgb(255, 255, 100); 
        

        /// <summary>
        /// Base label factory. Setting the StylePriority flags to false lets the label's own font
        /// and alignment take priority over any report style. Only the width is set, so the height
        /// stays at the control's default.
        /// </summary>
        public static XRLabel CreateLabel(string Text, float x, float y, float w, DevExpress.XtraPrinting.TextAlignment textAlign, System.Drawing.Font font)
        {
            XRLabel l = new XRLabel() { Name = "xrLabel_" + cmpcnt++ };

            l.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);

            l.StylePriority.UseFont = false;
            l.StylePriority.UseTextAlignment = false;

            l.Font = font;
            l.Text = Text;
            l.TextAlignment = textAlign;
            l.WidthF = w;
            l.LocationF = new System.Drawing.PointF(x, y);

            return l;
        }

        /// <summary>
        /// Uses fontL and adds the label's height to yy, so the next control can be placed below
        /// it.
        /// </summary>
        public static XRLabel CreateLabel(string Text, float x, float y, float w, DevExpress.XtraPrinting.TextAlignment textAlign, ref float yy)
        {
            XRLabel l = CreateLabel(Text, x, y, w, textAlign, fontL);
            yy = yy + l.SizeF.Height;
            return l;
        }
        public static XRLabel CreateLabel(string Text, float x, float y, float w, DevExpress.XtraPrinting.TextAlignment textAlign, System.Drawing.Font font, ref float yy)
        {
            XRLabel l = CreateLabel(Text, x, y, w, textAlign, font);
            yy = yy + l.SizeF.Height;
            return l;
        }
        
        /// <summary>
        /// Builds a grey evaluation watermark, 650 wide, rotated 30 degrees and as tall as the
        /// caller asks, taking its text from the resource string.
        /// </summary>
        public static XRLabel CreateNonLicenceText(float y, float Height)
        {
            XRLabel l = CreateLabel(Res.ForEvaluationPurposesOnly, 0F, y, 650, DevExpress.XtraPrinting.TextAlignment.MiddleCenter, font20);
            l.ForeColor = System.Drawing.Color.Gray;

            l.Angle = 30;
            l.HeightF = Height;

            return l;
        }

        public static string GetNonLicenceText()
        {
            return Res.ForEvaluationPurposesOnly;
        }

        /// <summary>
        /// Adds the watermark straight to the report's detail band at y.
        /// </summary>
        public static void DrawNonLicenceText(XtraReport_TT report, float y, float Height)
        {
            report.Detail.Controls.Add(CreateNonLicenceText(y, Height));
        }
        
        /// <summary>
        /// The same variable serves as the label's position and as the counter. Its value is read
        /// for the position before the overload adds the label height to it.
        /// </summary>
        public static XRLabel CreateLabel(string Text, DevExpress.XtraPrinting.TextAlignment textAlign, ref float y)
        {
            return CreateLabel(Text, 0F, y, 650, textAlign, ref y);
        }
        #endregion

        #region XtraReport

        public static XtraReport_TT CreateReport(bool header, bool footer)
        {
            return new XtraReport_TT(header, footer);
        }

        /// <summary>
        /// Wraps a new report in a 650 by 25 subreport at y and moves y down 27, which is the
        /// height plus a gap of 2.
        /// </summary>
        public static XRSubreport CreateSubReport(bool header, bool footer, ref float y)
        {
            XtraReport_TT report = CreateReport(header, footer);
            XRSubreport subreport = new XRSubreport() { LocationFloat = new DevExpress.Utils.PointFloat(0f, y) };
            y = y + 27;
            subreport.SizeF = new System.Drawing.SizeF(650, 25);
            subreport.ReportSource = report;
            return subreport;
        }

        /// <summary>
        /// Returns the inner report so the caller can fill it after the subreport has been placed
        /// on the master.
        /// </summary>
        public static XtraReport_TT AddReport(XtraReport_TT MasterReport, bool header, bool footer, ref float y)
        {
            XRSubreport subreport = CreateSubReport(header, footer, ref y);

            MasterReport.Detail.Controls.Add(subreport);

            return subreport.ReportSource as XtraReport_TT;
        }

        

        #endregion
        #endregion
        /// <summary>
        /// Merges cells fCell to lCell of one row by removing all but the first and adding their
        /// weights to it, so the row keeps its width. Reversed bounds are swapped and lCell is
        /// capped at the last cell. For example, weights [1.4, 1, 1, 1] merged over 1 to 3 become
        /// [1.4, 3]. It returns false for a missing table or row, negative indices or fCell past
        /// the end.
        /// </summary>
        public bool MergeCells(int rowi, int fCell, int lCell)
        {
            if (Table == null || Table.Rows.Count <= rowi)
                return false;

            XRTableRow low = Table.Rows[rowi];

            if (fCell < 0 || lCell < 0) return false;
            if (fCell > lCell)
            {
                int t = fCell;
                fCell = lCell;
                lCell = t;
            }

            XRTableCellCollection cells = low.Cells;

            if (cells == null) return false;

            int count = cells.Count;

            if (fCell >= count) return false;
            if (lCell >= count) lCell = count - 1;

            if (fCell == lCell) return true;

            double weight = 0d;
            // Removing from the right end keeps the lower indices valid while the loop runs.
            for (int i = lCell; i > fCell; i--)
            {
                weight += cells[i].Weight;
                cells.RemoveAt(i);
            }

            cells[fCell].Weight += weight;

            return true;
        }

        public bool used = false;

        /// <summary>
        /// Overwrites the back colour of each cell in the given row, replacing the alternating
        /// colours. An out-of-range row throws.
        /// </summary>
        public void SetRowBackColor(int row, System.Drawing.Color color)
        {
            foreach(XRTableCell c in Table.Rows[row])
                c.BackColor = color;
        }

        /// <summary>
        /// The label shows "lbl1, lbl2", while the bookmark uses only lbl2, placed under
        /// bookMarkParent in the document map.
        /// </summary>
        public static XRLabel CreateLabels(string lbl1, string lbl2, ref float y, XRControl bookMarkParent, bool addBookMark)
        {
            XRLabel label = CreateLabel(lbl1 + ", " + lbl2, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, ref y);
            if (addBookMark)
            {
                label.Bookmark = lbl2;
                label.BookmarkParent = bookMarkParent;
            }

            return label;
        }
        
        /// <summary>
        /// Each row counts as the largest line count among its multiline cells, with at least 1,
        /// and the table height is RowHeight times the sum. For example, with two rows where one
        /// has a multiline cell "a\r\nb" (2 lines), the height is 3 × 22 = 66. Cells that are not
        /// multiline count as one line.
        /// </summary>
        public void SetHeightByTextCLRF()
        {
            int TableHeight = 0;
            int CellHeight, height;
            foreach (XRTableRow row in Table.Rows)
            {
                CellHeight = 1;

                foreach (XRTableCell cell in row.Cells)
                {
                    if (cell.Multiline)
                    {
                        height = GetLinesCount(cell.Text);
                        if (height > CellHeight)
                            CellHeight = height;
                    }
                }

                TableHeight += CellHeight;
            }

            Table.HeightF = RowHeight * TableHeight;
        }

        /// <summary>
        /// Counts '\r' characters but stops before the last two characters, so a trailing "\r\n"
        /// adds no line. For "a\r\nb\r\n", last is 4, only the '\r' at index 1 is seen, and the
        /// result is 2. Null or empty gives 0, which the caller's minimum of 1 covers.
        /// </summary>
        int GetLinesCount(string source)
        {
            if (source == null || source == "")
                return 0;

            int lines = 1;
            int last = source.Length - 2;

            for (int i = 0; i < last; i++)
            {
                if (source[i] == '\r')
                    lines++;
            }

            return lines;
        }
        #region XRControl

        /// <summary>
        /// Renders at 1.5 times the report size for sharper output. For example, 400 by 300 gives a
        /// 600 by 450 bitmap shown in a 400 by 300 box. A PictureBox whose image already has
        /// exactly those pixel sizes is used directly. The control is disposed on both paths, so
        /// callers must not use it afterwards. y moves down by the height plus 5.
        /// </summary>
        public static XRControl GetXRControl(System.Windows.Forms.Control control, float width, float height, ref float y)
        {
            int w = (int)(width * 1.5f);
            int h = (int)(height * 1.5f);

            System.Windows.Forms.PictureBox pb = control as PictureBox;
            if (pb != null && pb.Image != null)
            {
                if (pb.Image.Width == w && pb.Image.Height == h)
                {
                    // The picture box encodes the image into its own stream in the constructor, so
                    // the source image is not needed after this line.
                    XRCompressedPictureBox vpb = new XRCompressedPictureBox(pb.Image);
                    vpb.LocationF = new DevExpress.Utils.PointFloat(0F, y);
                    vpb.SizeF = new System.Drawing.SizeF(width, height);
                    pb.Dispose();
                    pb.Image.Dispose();
                    y +=  height + 5;
                    return vpb;
                }
            }

            using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(w, h))
            {
                // Resizing the control before DrawToBitmap makes its layout fill the whole bitmap.
                control.Size = new System.Drawing.Size(w, h);
                control.DrawToBitmap(image, new System.Drawing.Rectangle(0, 0, w, h));

                control.Dispose();

                XRCompressedPictureBox vpb = new XRCompressedPictureBox(image);
                vpb.LocationF = new DevExpress.Utils.PointFloat(0F, y);
                vpb.SizeF = new System.Drawing.SizeF(width, height);

                y += height + 5;

                return vpb;
            }
        }

        /// <summary>
        /// Height of one table row, used by Initialize and SetHeightByTextCLRF.
        /// </summary>
        public static float RowHeight = 22F;

        #endregion
    }

    #region XRCompressedPictureBox

    /// <summary>
    /// Keeps the picture only as encoded bytes and decodes them again at each draw, trading drawing
    /// time for memory.
    /// </summary>
    public class XRCompressedPictureBox : XRPictureBox
    {
        /// <summary>
        /// Stream holds the full image. StreamPreview is built on the first zoomed-out GDI draw and
        /// reused after that.
        /// </summary>
        internal System.IO.MemoryStream Stream;
        internal System.IO.MemoryStream StreamPreview;
        /// <summary>
        /// True when either side is over 180 pixels; only such images get a preview.
        /// </summary>
        private bool usePreview;
        public XRCompressedPictureBox(System.Drawing.Image img)
            : this(img, 90, false)
        {
        }

        public XRCompressedPictureBox(System.Drawing.Image img, bool setTransparentWhite)
            : this(img, 90, setTransparentWhite)
        {
            
        }

        /// <summary>
        /// Encodes to JPEG at the given quality, which the other overloads set to 90. Because JPEG
        /// has no alpha, setTransparentWhite first flattens the image onto white. A PNG of the
        /// original image is also made, and the smaller of the two is kept; on a tie the JPEG
        /// stays. Capacity is then trimmed to the data length so spare buffer space is released.
        /// </summary>
        public XRCompressedPictureBox(System.Drawing.Image img, int quality, bool setTransparentWhite)
        {
            System.Drawing.Imaging.EncoderParameters parameters = new System.Drawing.Imaging.EncoderParameters(1);
            parameters.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);

            this.Stream = new System.IO.MemoryStream();

            this.usePreview = img.Width > 180 || img.Height > 180;

            if (setTransparentWhite)
            {
                using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(img.Width, img.Height))
                {
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b))
                    {
                        g.Clear(System.Drawing.Color.White);
                        g.DrawImageUnscaled(img, 0, 0);
                    }

                    b.Save(this.Stream, XRCompressedPictureBox.jpegEncoder, parameters);
                }
            }
            else
                img.Save(this.Stream, XRCompressedPictureBox.jpegEncoder, parameters);

            System.IO.MemoryStream st = new System.IO.MemoryStream();
            img.Save(st, System.Drawing.Imaging.ImageFormat.Png);

            if (st.Length < this.Stream.Length)
            {
                this.Stream.Dispose();
                this.Stream = st;
            }
            else
                st.Dispose();

            this.Stream.Capacity = (int)this.Stream.Length;

        }

        /// <summary>
        /// Looks through the installed codecs, matching FormatID against the format's Guid, and
        /// returns null when none matches.
        /// </summary>
        public static System.Drawing.Imaging.ImageCodecInfo GetEncoder(System.Drawing.Imaging.ImageFormat format)
        {
            System.Drawing.Imaging.ImageCodecInfo[] codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();
            foreach (System.Drawing.Imaging.ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        /// <summary>
        /// Looked up once when the type is first used and shared by all instances.
        /// </summary>
        private static System.Drawing.Imaging.ImageCodecInfo jpegEncoder = GetEncoder(System.Drawing.Imaging.ImageFormat.Jpeg);

        /// <summary>
        /// Returns a plain VisualBrick bound to this control instead of the picture box's own brick
        /// type.
        /// </summary>
        protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks)
        {
            return new VisualBrick(this);
        }

        protected override void PutStateToBrick(VisualBrick brick, DevExpress.XtraPrinting.PrintingSystemBase ps)
        {
            base.PutStateToBrick(brick, ps);
        }

        /// <summary>
        /// On GDI output, when the transform's horizontal scale is below 0.48 (zoomed out) and the
        /// image is large enough, it draws from the preview. Otherwise it decodes and draws the
        /// full stream.
        /// </summary>
        protected override void OnDraw(DrawEventArgs e)
        {
            if (e.UniGraphics is GdiGraphics)
            {
                GdiGraphics g = e.UniGraphics as GdiGraphics;
                if (usePreview && g.Transform.Elements[0] < 0.48)
                {
                    if (this.StreamPreview == null)
                    {
                        // The earlier decode left the stream at its end, so it is rewound before
                        // reading.
                        this.Stream.Position = 0;
                        using (System.Drawing.Image i = System.Drawing.Image.FromStream(this.Stream))
                        {
                            int width = (int)e.Bounds.Width;
                            int height = (int)e.Bounds.Height;

                            int pWidth, pHeight;

                            
                            // The preview size comes from the drawing bounds: a divisor of 4 when
                            // both sides are under 400, 6 when both are under 900, otherwise 13.
                            // Bounds of 650 by 400 are not both under 400, so the divisor is 6 and
                            // the preview is 108 by 66.
                            if (width < 400 && height < 400)
                            {
                                pWidth = width / 4;
                                pHeight = height / 4;
                            }
                            else if (width < 900 && height < 900)
                            {
                                pWidth = width / 6;
                                pHeight = height / 6;
                            }
                            else
                            {
                                pWidth = width / 13;
                                pHeight = height / 13;
                            }




                            // Small bounds could divide down to 0, which Bitmap does not accept,
                            // so each side is kept at least 1.
                            if (pWidth < 1)
                                pWidth = 1;

                            if (pHeight < 1)
                                pHeight = 1;

                            
                            using (System.Drawing.Image ii = new System.Drawing.Bitmap(pWidth, pHeight))
                            {
                                using (System.Drawing.Graphics grph = System.Drawing.Graphics.FromImage(ii))
                                {
                                    grph.DrawImage(i, 0, 0, pWidth, pHeight);
                                }
                                this.StreamPreview = new System.IO.MemoryStream();
                                ii.Save(this.StreamPreview, System.Drawing.Imaging.ImageFormat.Jpeg);
                                this.StreamPreview.Capacity = (int)this.StreamPreview.Length;
                                // On this first pass the new bitmap is drawn directly; later
                                // zoomed-out draws decode StreamPreview.
                                e.UniGraphics.DrawImage(ii, e.Bounds);
                            }
                            return;
                        }
                    }
                    
                    this.StreamPreview.Position = 0;
                    using (System.Drawing.Image i = System.Drawing.Image.FromStream(this.StreamPreview))
                    {
                        e.UniGraphics.DrawImage(i, e.Bounds);
                    }

                    return;
                }
            }

            this.Stream.Position = 0;
            using (System.Drawing.Image i = System.Drawing.Image.FromStream(this.Stream))
            {
                e.UniGraphics.DrawImage(i, e.Bounds);
            }
        }

        /// <summary>
        /// Releases both encoded streams before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.Stream != null)
                this.Stream.Dispose();

            if (StreamPreview != null)
                this.StreamPreview.Dispose();

            base.Dispose(disposing);
        }
    }

    #endregion

    #region ReportBlok
    /// <summary>
    /// Collects controls into a block and adds them to a report's detail band together. pageTop is
    /// where the current page's content starts, and blokTop is where the pending block starts,
    /// which is the end of the previously added block.
    /// </summary>
    public class ReportBlok
    {
        System.Collections.Generic.List<DevExpress.XtraReports.UI.XRControl> controls;
        float pageTop;
        float blokTop;

        public ReportBlok(float pageTop)
        {
            this.pageTop = pageTop;
            this.blokTop = pageTop;
            controls = new System.Collections.Generic.List<XRControl>();
        }

        public void Add(XRControl control)
        {
            controls.Add(control);
        }

        /// <summary>
        /// y is the bottom of the pending block. If it lies more than 1020 below pageTop, a page
        /// break goes at blokTop, before the block, and the block's controls and the new page top
        /// move down 2 to leave room for the break. For example, with pageTop 0, blokTop 900 and y
        /// 1100, the break goes at 900 and pageTop becomes 902. The list is then cleared, and the
        /// block's end becomes the next blokTop.
        /// </summary>
        public void AddToReport(XtraReport_TT report, float y)
        {
            if (y - pageTop > 1020f)
            {
                pageTop = blokTop;

                report.Detail.Controls.Add(new XRPageBreak() { LeftF = 0f, TopF = pageTop, HeightF = 2 });
                y += 2;
                foreach (DevExpress.XtraReports.UI.XRControl control in controls)
                    control.TopF += 2;

                pageTop += 2;
            }

            blokTop = y;

            foreach (DevExpress.XtraReports.UI.XRControl control in controls)
                report.Detail.Controls.Add(control);

            controls.Clear();
        }

        /// <summary>
        /// Uses the label's current text as its bookmark, so the text should be set before this
        /// call.
        /// </summary>
        public void AddLabelBM(XRLabel label, XRControl bookMarkParent)
        {
            controls.Add(label);
            label.Bookmark = label.Text;
            label.BookmarkParent = bookMarkParent;
        }

        /// <summary>
        /// Same as the overload above, but the bookmark is set only when addBookMark is true; the
        /// label is added to the block either way.
        /// </summary>
        public void AddLabelBM(XRLabel label, XRControl bookMarkParent, bool addBookMark)
        {
            controls.Add(label);
            if (addBookMark)
            {
                label.Bookmark = label.Text;
                label.BookmarkParent = bookMarkParent;
            }
        }
    }
    #endregion
}
