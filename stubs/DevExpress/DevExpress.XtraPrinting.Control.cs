// Stand-in for the DevExpress namespace DevExpress.XtraPrinting.Control (not served by any registry): a plain document viewer, members as the project calls them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting.Control
{
    /// <summary>Shows the pages of its printing system one below the other: text and table rows as lines, pictures drawn.</summary>
    public class PrintControl : UserControl
    {
        readonly PageView view = new PageView { Dock = DockStyle.Fill };
        PrintingSystemBase ps;
        public PrintControl() { Controls.Add(view); }
        public PrintingSystemBase PrintingSystem
        {
            get { return ps; }
            set
            {
                if (ps != null) ps.DocumentChanged -= Ps_DocumentChanged;
                ps = value;
                if (ps != null) ps.DocumentChanged += Ps_DocumentChanged;
                RefreshText();
            }
        }
        void Ps_DocumentChanged(object sender, EventArgs e) { RefreshText(); DocumentChanged?.Invoke(this, e); }
        public event EventHandler DocumentChanged;
        /// <summary>
        /// ShowPageMargins, PageBorderWidth, PageBorderVisibility and Zoom are only stored in this
        /// stub, and PageView never reads them; in DevExpress these settings change how the pages
        /// are drawn, for example Zoom scales them.
        /// </summary>
        public bool ShowPageMargins { get; set; }
        public float PageBorderWidth { get; set; }
        public DevExpress.DocumentView.PageBorderVisibility PageBorderVisibility { get; set; }
        public float Zoom { get; set; }
        /// <summary>
        /// Setting SelectedPageIndex here only stores the number and does not scroll; in
        /// DevExpress, setting it moves the view to that page.
        /// </summary>
        public int SelectedPageIndex { get; set; }

        /// <summary>Shows the current pages (called after the document is built).</summary>
        public void RefreshText()
        {
            view.SetPages(ps == null ? null : ps.Pages);
        }
        public void ExecCommand(PrintingSystemCommand command) { if (ps != null) ps.ExecCommand(command); }
        public void ExecCommand(PrintingSystemCommand command, object[] args) { if (ps != null) ps.ExecCommand(command, args); }
        /// <summary>Scrolls to the brick (or, for a rebuilt document, to the first brick with its text).</summary>
        public void ShowBrick(Brick brick, Page page)
        {
            // The page argument is ignored. The brick is found by reference, or else by equal text
            // as ScrollTo does, so two bricks with the same text lead to the first one.
            if (brick != null) view.ScrollTo(brick);
        }
        /// <summary>
        /// This stub's body is empty, so no document map is ever shown, unlike DevExpress, where
        /// this call shows or hides the document map panel.
        /// </summary>
        public void SetDocumentMapVisibility(bool visible) { }
        public void SetFocus() { view.Focus(); }

        /// <summary>The pages laid out top-down: a line per text brick or table row (cells in columns), a picture at its size.</summary>
        class PageView : ScrollableControl
        {
            class Item { public float Y, H; public Brick Brick; public List<string> Cells; public bool Picture, PageEnd; }
            const int PageMargin = 10, PageWidth = 650;
            readonly List<Item> items = new List<Item>();

            public PageView()
            {
                AutoScroll = true;
                BackColor = Color.White;
                SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            }

            public void SetPages(IEnumerable<Page> pages)
            {
                items.Clear();
                float y = PageMargin;
                if (pages != null)
                    foreach (Page p in pages)
                    {
                        foreach (Brick b in p.InnerBricks) Add(b, ref y);
                        items.Add(new Item { Y = y + 5, H = 1, PageEnd = true });
                        y += 15;
                    }
                AutoScrollMinSize = new Size(PageWidth + 2 * PageMargin, (int)y + PageMargin);
                Invalidate();
            }

            void Add(Brick b, ref float y)
            {
                if (b == null) return;
                if (b.IsTableRow)
                {
                    List<string> cells = new List<string>();
                    foreach (Brick c in b.InnerBricks) cells.Add(PlainExport.CellText(c));
                    float h = Font.Height + 4;
                    foreach (string c in cells) h = Math.Max(h, TextHeight(c, PageWidth / Math.Max(1, cells.Count)));
                    items.Add(new Item { Y = y, H = h, Brick = b, Cells = cells });
                    y += h;
                    return;
                }
                if ((b is ImageBrick && ((ImageBrick)b).Image != null) || b.Tag is DevExpress.XtraReports.UI.XRPictureBox)
                {
                    float w = Math.Min(PageWidth, Math.Max(1, b.Rect.Width)), h = Math.Max(1, b.Rect.Height) * w / Math.Max(1, b.Rect.Width);
                    items.Add(new Item { Y = y, H = h, Brick = b, Picture = true });
                    y += h + 4;
                    return;
                }
                if (!string.IsNullOrEmpty(b.Text))
                {
                    float h = TextHeight(b.Text, PageWidth);
                    items.Add(new Item { Y = y, H = h, Brick = b });
                    y += h;
                }
                foreach (Brick c in b.InnerBricks) Add(c, ref y);
            }

            float TextHeight(string text, int width)
            {
                return TextRenderer.MeasureText(text ?? "", Font, new Size(width, 0), TextFormatFlags.WordBreak).Height + 4;
            }

            public void ScrollTo(Brick brick)
            {
                Item it = items.Find(i => i.Brick == brick) ?? items.Find(i => i.Brick != null && !string.IsNullOrEmpty(brick.Text) && i.Brick.Text == brick.Text);
                if (it != null) AutoScrollPosition = new Point(0, (int)it.Y);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                Graphics g = e.Graphics;
                int dy = AutoScrollPosition.Y, dx = AutoScrollPosition.X + PageMargin;
                foreach (Item it in items)
                {
                    if (it.Y + it.H + dy < 0 || it.Y + dy > ClientSize.Height) continue;
                    RectangleF r = new RectangleF(dx, it.Y + dy, PageWidth, it.H);
                    if (it.PageEnd)
                        g.DrawLine(Pens.Gray, r.Left, r.Top, r.Right, r.Top);
                    else if (it.Picture)
                    {
                        r.Width = it.H * Math.Max(1, it.Brick.Rect.Width) / Math.Max(1, it.Brick.Rect.Height);
                        ImageBrick ib = it.Brick as ImageBrick;
                        if (ib != null && ib.Image != null) g.DrawImage(ib.Image, r);
                        DevExpress.XtraReports.UI.XRControl c = it.Brick.Tag as DevExpress.XtraReports.UI.XRControl;
                        if (c != null) c.RaiseDraw(new DevExpress.XtraReports.UI.DrawEventArgs(new DevExpress.XtraReports.UI.GdiGraphics(g), r, it.Brick as VisualBrick));
                    }
                    else if (it.Cells != null)
                    {
                        float w = (float)PageWidth / Math.Max(1, it.Cells.Count);
                        for (int i = 0; i < it.Cells.Count; i++)
                        {
                            RectangleF cr = new RectangleF(r.Left + i * w, r.Top, w, r.Height);
                            g.DrawRectangle(Pens.LightGray, cr.Left, cr.Top, cr.Width, cr.Height);
                            TextRenderer.DrawText(g, it.Cells[i], Font, Rectangle.Round(cr), ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.VerticalCenter);
                        }
                    }
                    else
                        TextRenderer.DrawText(g, it.Brick.Text, Font, Rectangle.Round(r), ForeColor, TextFormatFlags.WordBreak);
                }
            }
        }
    }
}
