using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraReports.UI;

namespace QUADETOR.GUILib.TT.Reports
{
    /// <summary>
    /// Base of the program's reports: one detail band the builders add to top-down, an optional page
    /// header and page-number footer, bookmarks for the labels and a report joined in at a later page.
    /// </summary>
    public partial class XtraReport_TT : XtraReport
    {
        public DetailBand Detail;
        public PageHeaderBand PageHeader;
        public PageFooterBand PageFooter;

        /// <summary>Set when the first page is a cover that gets no page number.</summary>
        public bool SupressfirstPage;

        /// <summary>Report whose pages are inserted into this one after it is built.</summary>
        public ConnectedReport connectedReport;

        public XtraReport_TT()
            : this(false, false)
        {
        }

        /// <summary>addDisclaimerIfNoLicence: plug-ins that draw their own watermark pass false.</summary>
        public XtraReport_TT(bool header = false, bool footer = false, bool addDisclaimerIfNoLicence = true)
            : this(header, footer)
        {
            AddDisclaimerIfNoLicence = addDisclaimerIfNoLicence;
        }

        public bool AddDisclaimerIfNoLicence = true;

        /// <summary>The "for evaluation only" watermark over the detail band from y, Height high.</summary>
        public void DrawNonLicenceText(float y, float Height)
        {
            Report_UT.DrawNonLicenceText(this, y, Height);
        }

        public XtraReport_TT(bool header, bool footer)
        {
            Detail = new DetailBand();
            Detail.Name = "Detail";
            Detail.HeightF = 0F;
            Bands.Add(Detail);
            if (header)
            {
                PageHeader = new PageHeaderBand();
                PageHeader.Name = "PageHeader";
                PageHeader.HeightF = 30F;
                Bands.Add(PageHeader);
            }
            // The footer band only: callers add the page numbers into it themselves (PageNumbers).
            if (footer)
            {
                PageFooter = new PageFooterBand();
                PageFooter.Name = "PageFooter";
                PageFooter.HeightF = 25F;
                Bands.Add(PageFooter);
            }
        }

        /// <summary>
        /// Adds a footer with "page / pages"; with SupressfirstPage the count starts on the second page.
        /// </summary>
        public void PageNumbers()
        {
            if (PageFooter == null)
            {
                PageFooter = new PageFooterBand();
                PageFooter.Name = "PageFooter";
                PageFooter.HeightF = 25F;
                Bands.Add(PageFooter);
            }
            XRPageInfo pi = new XRPageInfo();
            pi.Format = "{0} / {1}";
            pi.PageInfo = DevExpress.XtraPrinting.PageInfo.NumberOfTotal;
            pi.LocationFloat = new DevExpress.Utils.PointFloat(550F, 0F);
            pi.SizeF = new SizeF(100F, 20F);
            if (SupressfirstPage)
                pi.StartPageNumber = 0;
            PageFooter.Controls.Add(pi);
        }

        /// <summary>Adds a label to the detail band and makes it a bookmark under parent (top level when null).</summary>
        public void AddLabelBM(XRLabel label, XRControl parent)
        {
            label.Bookmark = label.Text;
            if (parent != null)
                label.BookmarkParent = parent;
            Detail.Controls.Add(label);
        }

        public void AddLabelBM(XRLabel label)
        {
            AddLabelBM(label, null);
        }

        /// <summary>Puts the table at y and moves y below it.</summary>
        public void AddTable(XRTable table, ref float y)
        {
            table.LocationFloat = new DevExpress.Utils.PointFloat(table.LocationFloat.X, y);
            Detail.Controls.Add(table);
            y += table.HeightF + 2F;
        }

        /// <summary>A line of text with an icon in front of it, at y; y moves below it.</summary>
        public void AddMessage(string text, Image icon, ref float y)
        {
            XRPictureBox pic = new XRPictureBox();
            pic.Image = icon;
            pic.LocationFloat = new DevExpress.Utils.PointFloat(0F, y);
            pic.SizeF = new SizeF(20F, 20F);
            Detail.Controls.Add(pic);
            XRLabel lbl = Report_UT.CreateLabel(text, 25F, y, 625F, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, Report_UT.fontN);
            Detail.Controls.Add(lbl);
            y += 22F;
        }
    }

    /// <summary>
    /// A report built on its own whose pages go into the master report at ToPage.
    /// </summary>
    public class ConnectedReport
    {
        public XtraReport_TT report;
        public int ID;
        public int ToPage;

        public ConnectedReport(XtraReport_TT report)
        {
            this.report = report;
        }

        public static int SortByPage(ConnectedReport a, ConnectedReport b)
        {
            int c = a.ToPage.CompareTo(b.ToPage);
            return c != 0 ? c : a.ID.CompareTo(b.ID);
        }
    }
}
