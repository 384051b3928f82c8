/*
 * Renders the supplier contact details into a three-row report table. The rows are a merged title
 * row, a row with a nested table of address lines beside the logo, and a row with telephone, fax
 * and e-mail. The table is placed at y2, and y2 then grows by the table's height so the caller can
 * stack more content below.
 */
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Resources;

namespace QUADETOR.GUILib
{
	public class AdressTable
	{
		public string Adress;
		public string Tel;
		public string Fax;
		public string mail;

		public AdressTable()
		{
			Adress = "Example Supplier Ltd.\r\nSample Street 1\r\n000 00 Sampletown CZ\r\nTax Identif. No./IČ:\t     00000000\r\nVAT Registration No./DIČ:\tCZ00000000";
			Tel = "+000 000 000 001";
			Fax = "+000 000 000 002";
			mail = "office@supplier.example";
		}

		public void AddToReport(TT.Reports.XtraReport_TT report, ref float y2)
		{
			// Printable width is the page width minus the left and right margins.
			int pageWidth = report.PageWidth - report.Margins.Left - report.Margins.Right;

			TT.Reports.Report_UT UT = new TT.Reports.Report_UT(3, 3, pageWidth, true, 1, TT.Reports.Report_UT.HeaderColor, TextAlignment.MiddleLeft, 1, 2);
			UT.MergeCells(0, 0, 2);
			UT.Table.Rows[0].Cells[0].Font = TT.Reports.Report_UT.fontL;
			UT.SetText(0, GlobalTR.Supplier);
			UT.MergeCells(1, 0, 1);
			UT.SetText(1, "", "");

			UT.SetText(2, GlobalTR.Tel + ": " + Tel, GlobalTR.Fax + ": " + Fax, GlobalTR.Email + ": " + mail);
			UT.Table.Rows[2].TextAlignment = TextAlignment.MiddleCenter;

			if (Adress != null)
			{
				// Carriage returns are dropped before splitting on line feeds, so CRLF and LF text
				// both give one entry per line; the default address yields 5 inner rows.
				string[] adr = Adress.Replace("\r", "").Split('\n');
				XRTable i1 = TT.Reports.Report_UT.AddInnerTable(UT.Table, 1, 0, adr.Length, 2, 0);
				i1.Rows[0].Cells[0].Text = GlobalTR.Address;
				for (int i = adr.Length, y = 0; y < i; y++)
				{
					i1.Rows[y].Cells[1].Text = adr[y];
					// This uses integer division, e.g. 650 / 8 = 81, and only row 0 carries the
					// label text.
					i1.Rows[y].Cells[0].WidthF = (pageWidth / 8);
				}

				i1.Rows[0].Cells[0].Font = TT.Reports.Report_UT.font;
				i1.Rows[0].Cells[1].Font = TT.Reports.Report_UT.font;
			}

			XRPictureBox pb = new XRPictureBox();
			pb.LocationFloat = new PointFloat(0, 10);
			XRTableCell adc = UT.Table.Rows[1].Cells[1];
			pb.SizeF = new SizeF(adc.WidthF, 70);
			pb.Sizing = ImageSizeMode.ZoomImage;
			pb.Image = Properties.Resources.QUADETORLogo;
			pb.Borders = DevExpress.XtraPrinting.BorderSide.None;
			report.Detail.Controls.Add(pb);
			adc.TextAlignment = TextAlignment.MiddleCenter;
			adc.Controls.Add(pb);

			UT.Table.LocationF = new PointF(0, y2); y2 += UT.Table.HeightF;
			report.Detail.Controls.Add(UT.Table);
		}
	}
}
