/*
 * Lays out box labels for one entry of KrabickaItems as absolutely positioned controls on a single
 * DevExpress A4 report, cell by cell in a grid whose column count depends on the chosen layout.
 * Label data comes either from the entry itself, with serial numbers counted from CislaOD, or from
 * .stitek files the user picks, read through TINI from their BODY section. Calls for several
 * entries share state through fields: call 0 creates reportKrabicka and later calls add to it.
 * Each entry's StartPos follows the previous entry's StartPos plus Count, and Krabicka_yp and
 * Krabicka_k carry the vertical offset and page multiplier between calls, so entries must be
 * processed in ascending poradi order. When createpdf is set, the finished report is exported to
 * PDF and opened.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraEditors;
using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT;
using ENVIS.Model;

using DevExpress.XtraReports.UI;
using TextAlignment = DevExpress.XtraPrinting.TextAlignment;
using QUADETOR.GUILib.TT.Reports;

namespace ENVIS.Daq
{
    public partial class TesterCalibrationForm : DevExpress.XtraEditors.XtraForm
    {

        /// <summary>
        /// Adds the labels of KrabickaItems[poradi] to the shared report and, when createpdf is
        /// true, exports and opens it. An early return for a later entry with no range, or a
        /// cancelled file dialog, leaves Krabicka_yp and Krabicka_k unchanged.
        /// </summary>
        private void CreateKrabickaFromStitek(int poradi, bool createpdf)
        {
            // Any exception ends up in the handler at the end, which only shows its message.
            // Controls already added stay in reportKrabicka.
            try
            {
                int cislaOD = 0;
                int cislaDO = 0;
                bool cz = false;
                bool rus = false;
                bool fwset = false;
                bool hstange = false;
                bool qrinfo = false;

                int pos = 0;

                string Kraj = "";
                string Jaz = "";
                string FW = "";
                int PocetPoloxek = 0;

                // CislaDO and StartPos are assigned through kralicka below, and the next call
                // reads StartPos back from the list.
                var kralicka = this.KrabickaItems[poradi];
                // Normalises a reversed range to a single label. With CislaOD=100 and CislaDO=90,
                // CislaDO becomes 100 and PocetPoloxek becomes 1.
                if (kralicka.CislaDO < kralicka.CislaOD)
                {
                    kralicka.CislaDO = kralicka.CislaOD;
                }
                cislaOD = kralicka.CislaOD;
                cislaDO = kralicka.CislaDO;
                if (poradi > 0)
                {
                    // Continues the cell grid where the previous entry ended. If the previous
                    // entry has StartPos 0 and Count 10, this entry starts at cell 10, which is
                    // column 10 % 4 = 2 in the small layout.
                    kralicka.StartPos = KrabickaItems[poradi - 1].StartPos + KrabickaItems[poradi - 1].Count;
                }
                pos = kralicka.StartPos;

                // The range is inclusive, so 5..8 gives 4 labels. In file mode this is replaced by
                // the number of chosen files.
                PocetPoloxek = cislaDO - cislaOD + 1;
                if (!String.IsNullOrEmpty(kralicka.FW)) fwset = true;
                // Only the exact strings "CZ" and "Russian" switch captions. Russian captions are
                // used only by the manual layout.
                cz = (kralicka.Language == "CZ");
                rus = (kralicka.Language == "Russian");
                Kraj = kralicka.Type;
                Jaz = kralicka.Language;
                FW = kralicka.FW;
                // For these company values, the company name replaces the language text in the
                // language-version field of the small and large layouts.
                if (kralicka.Firma == "FENVOVEL" || kralicka.Firma == "NORVAVIO" ||
                    kralicka.Firma == "Gruppo" || kralicka.Firma == "BRIRAREL" || kralicka.Firma == "Power Grid")
                {
                    Jaz = kralicka.Firma;
                }
                // For these companies, the small and QR layouts count serials from CislaOD and
                // take the part number from PD, even in file mode.
                if (kralicka.Firma == "PQ" || kralicka.Firma == "Evverel" || kralicka.Firma == "ELDETIX") hstange = true;

                // Only the first entry may use file mode. A later entry with CislaOD 0 adds
                // nothing.
                if (poradi > 0 && cislaOD == 0)
                    return;


                string PdfFileName, PdfPath;
                bool Batchmode = false;

                bool eldetix = false;
                int velikostnaklejky = 0;
                // Any Rozmer value other than the four listed keeps 0, which is the small layout.
                if (kralicka.Rozmer == "Mala")
                {
                    velikostnaklejky = 0;
                }
                if (kralicka.Rozmer == "Velka - QUADETOR")
                {
                    velikostnaklejky = 1;
                }
                if (kralicka.Rozmer == "Manual")
                {
                    velikostnaklejky = 2;
                }
                if (kralicka.Rozmer == "Velka - QR")
                {
                    velikostnaklejky = 3;
                }
                OpenFileDialog openFileDialog1 = null;

                // CislaOD 0 selects file mode: one label per chosen .stitek file, in the dialog's
                // order.
                if (cislaOD == 0)
                {
                    openFileDialog1 = new OpenFileDialog();
                    openFileDialog1.DefaultExt = "stitek";
                    openFileDialog1.Multiselect = true;
                    openFileDialog1.Filter = "*.stitek | *.stitek";
                    // Cancelling the dialog returns before any control is added or any field is
                    // updated.
                    if (openFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    {
                        openFileDialog1.Dispose();
                        return;
                    }
                    PocetPoloxek = openFileDialog1.FileNames.Length;
                    if (PocetPoloxek == 0)//nejsou soubory
                        return;

                    // The PDF is named after the first chosen file with "_Krabicka" appended and
                    // goes into that file's folder.
                    var pdffilename = Path.GetFileNameWithoutExtension(openFileDialog1.FileNames[0])
                        + "_Krabicka";
                    PdfPath = QUADETOR.Lib.Zapamatuj.GetUniqueFileName(Path.GetDirectoryName(openFileDialog1.FileNames[0]),
                        pdffilename, "pdf");
                }
                else
                {
                    // In batch mode the name is built from Type and the range, for example Type
                    // "X" with 100..110 gives "X_100_110_Krabicka", placed in the folder typed in
                    // tRVystupni.
                    var pdffilename = kralicka.Type + "_" + cislaOD.ToString() + "_" + cislaDO.ToString() + "_Krabicka";
                    PdfPath = QUADETOR.Lib.Zapamatuj.GetUniqueFileName(tRVystupni.Text, pdffilename, "pdf");
                    // Batchmode makes the loops generate serials as CislaOD plus the running index
                    // instead of reading DN from a file.
                    Batchmode = true;
                }

                XtraReport_TT report = null;

                // Only call 0 creates a report and stores it in reportKrabicka. Every later call
                // appends to that stored report.
                if (poradi == 0)
                {
                    System.Drawing.Printing.Margins margin = new System.Drawing.Printing.Margins(10, 10, 10, 10);
                    report = new XtraReport_TT(false, true);
                    report.Margins = margin;
                    report.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
                    reportKrabicka = report;
                }
                else
                {
                    report = reportKrabicka;
                }

                // Captions use the regular font and values use the bold font, both 8 pt.
                System.Drawing.Font labelfont = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Regular);
                System.Drawing.Font datafont = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Bold);

                string typartnum = "";

                // English captions by default, replaced by Czech ones when cz is set. The manual
                // layout overrides them again further down.
                string stranaz = "Type:";
                string stranv = "Ser.No:";
                string stranda = "Date:";
                string JazykVerze = "Lang.ver:";
                string VersionSmall = "Ver.:";

                if (cz)
                {
                    stranaz = "Typ:";
                    stranv = "Výr.č.:";
                    stranda = "Datum:";
                    JazykVerze = "Jaz.verze:";
                    VersionSmall = "Verze:";
                }
                // Geometry of the small layout. The other layouts overwrite these values before
                // their loops.
                float evverel_yp = 33.5f;
                float evverel_x = 23f;
                float evverel_xtext = 83f;

                float evverel_spacingy = 18.75f;
                float evverel_spacingx = 206.75f;
                float char_line2 = 83.48f;

                // Sequencenumber counts labels made in this call. It indexes FileNames and is
                // added to CislaOD for generated serials. k is the page multiplier applied to
                // evverel_yp.
                int Sequencenumber = 0;
                int k = 1;

                QUADETOR.Lib.TINI ft = null;
                if (velikostnaklejky == 0)// 0 - Mala
                {
                    // Krabicka_yp 0 means no earlier call has stored an offset, so the first row
                    // starts at 33.5 + 8 = 41.5. Otherwise both the offset and k resume from the
                    // previous call.
                    if (Krabicka_yp == 0)
                    {
                        evverel_yp += 8;
                    }
                    else
                    {
                        evverel_yp = Krabicka_yp;
                        k = Krabicka_k;
                    }

                    // i is a global cell index starting at this entry's StartPos, so the grid
                    // position continues across entries.
                    for (int i = pos; i < pos + PocetPoloxek; i++)
                    {
                        // In file mode a new TINI is opened for each label and disposed at the end
                        // of the iteration.
                        if (openFileDialog1 != null)
                        {
                            ft = new QUADETOR.Lib.TINI(openFileDialog1.FileNames[Sequencenumber]);
                        }


                        // Four columns 206.75 apart. Cell 6 gives x = 2 * 206.75 = 413.5 and row
                        // 1, so y = 83.48.
                        float x = (i % 4) * evverel_spacingx;
                        // The vertical position is evverel_yp * k + row * 83.48. The row never
                        // resets per page, so later pages depend on the page break and on
                        // adjusting k and evverel_yp.
                        float y = (i / 4) * char_line2;
                        // The date field always shows today's date as dd.MM.yyyy, never a date
                        // from the file.
                        string sd_datum = System.DateTime.Now.ToString("dd.MM.yyyy");
                        string sd_vrslinky = "";
                        // Branch order matters. hstange wins over both batch and file mode, and
                        // only the file branch reads DN, PARTNUM and DEVICE.
                        if (hstange)
                        {
                            sd_vrslinky = (Sequencenumber + cislaOD).ToString();
                            eldetix = true;
                            typartnum = kralicka.PD;
                        }
                        else if (Batchmode)
                        {
                            sd_vrslinky = (Sequencenumber + cislaOD).ToString();
                            eldetix = false;
                        }
                        else
                        {
                            sd_vrslinky = ft.ReadString("BODY", "DN", "");
                            typartnum = ft.ReadString("BODY", "PARTNUM", "");
                            Kraj = ft.ReadString("BODY", "DEVICE", "");
                            // A non-empty PARTNUM switches the cell to the article-number variant.
                            // Without one, SDEVICE is added as a second line under the device
                            // type.
                            eldetix = !String.IsNullOrEmpty(typartnum);
                            if (String.IsNullOrEmpty(typartnum))
                            {
                                Kraj = Kraj + "\r\n" + ft.ReadString("BODY", "SDEVICE", "");
                            }
                        }
                        Sequencenumber++;

                        // Each cell has a caption column at evverel_x and a value column 60 units
                        // to the right at evverel_xtext, both offset by the cell's x and y.
                        report.Detail.Controls.Add(Report_UT.CreateLabel(stranaz, evverel_x + x, evverel_yp * k + y, 100, TextAlignment.TopLeft, labelfont));
                        // The type value is fixed at 35 units high, multiline and not growable, so
                        // a two-line type does not push the rows below it.
                        var drkop = Report_UT.CreateLabel(Kraj, evverel_xtext + x, evverel_yp * k + y, 100, TextAlignment.TopLeft, datafont);
                            drkop.CanGrow = false;
                        drkop.HeightF = 35;
                        drkop.Multiline = true;
                        report.Detail.Controls.Add(drkop);
                        // The serial row sits evverel_spacingy + 4.9 = 23.65 below the cell top.
                        report.Detail.Controls.Add(Report_UT.CreateLabel(stranv, evverel_x + x, evverel_yp * k + evverel_spacingy + y + 4.9f, 100, TextAlignment.TopLeft, labelfont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel(sd_vrslinky, evverel_xtext + x, evverel_yp * k + evverel_spacingy + y + 4.9f, 100, TextAlignment.TopLeft, datafont));
                        // The article-number variant replaces the date and language rows. HH is
                        // checked before H because any text ending in HH also ends in H.
                        if (eldetix)
                        {
                            report.Detail.Controls.Add(Report_UT.CreateLabel("Art.Nr.:", evverel_x + x, evverel_yp * k + evverel_spacingy * 2 + y + .9f, 100, TextAlignment.TopLeft, labelfont));
                            report.Detail.Controls.Add(Report_UT.CreateLabel(typartnum, evverel_xtext + x, evverel_yp * k + evverel_spacingy * 2 + y + .9f, 100, TextAlignment.TopLeft, datafont));
                            if (typartnum.EndsWith("S"))
                                report.Detail.Controls.Add(Report_UT.CreateLabel("www.partner-s.example", evverel_x + x, evverel_yp * k + evverel_spacingy * 3 + y - 2.5f, 250, TextAlignment.TopLeft, datafont));
                            else if (typartnum.EndsWith("HH"))
                                report.Detail.Controls.Add(Report_UT.CreateLabel("www.partner-p.example", evverel_x + x, evverel_yp * k + evverel_spacingy * 3 + y - 2.5f, 150, TextAlignment.TopLeft, datafont));
                            else if (typartnum.EndsWith("H"))
                                report.Detail.Controls.Add(Report_UT.CreateLabel("www.partner-h.example", evverel_x + x, evverel_yp * k + evverel_spacingy * 3 + y - 2.5f, 150, TextAlignment.TopLeft, datafont));
                            else
                                report.Detail.Controls.Add(Report_UT.CreateLabel("www.partner-p.example", evverel_x + x, evverel_yp * k + evverel_spacingy * 3 + y - 2.5f, 150, TextAlignment.TopLeft, datafont));
                            // Labels without an S suffix get a 30×60 logo at x + 143, rotated 270
                            // degrees, chosen with the same HH-before-H order.
                            if (!typartnum.EndsWith("S"))
                            {
                                DevExpress.XtraReports.UI.XRPictureBox pib1 = new DevExpress.XtraReports.UI.XRPictureBox();
                                pib1.LocationFloat = new DevExpress.Utils.PointFloat(83f + x + 60, evverel_yp * k + y + 4);
                                pib1.SizeF = new SizeF(30, 60);
                                pib1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
                                if (typartnum.EndsWith("HH"))
                                    pib1.Image = QUADETOR.GUILib.Properties.Resources.Logo_EvsaTro;
                                else if (typartnum.EndsWith("H"))
                                    pib1.Image = QUADETOR.GUILib.Properties.Resources.Logo_Evverel;
                                else
                                    pib1.Image = QUADETOR.GUILib.Properties.Resources.Logo_EvsaTro;
                                pib1.Image.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                                report.Detail.Controls.Add(pib1);
                            }

                        }
                        else
                        {
                            // The plain variant shows date and language rows. It adds firmware
                            // captions beside the serial at x + 100 and x + 138 only when FW is
                            // set.
                            report.Detail.Controls.Add(Report_UT.CreateLabel(stranda, evverel_x + x, evverel_yp * k + evverel_spacingy * 2 + y + .9f, 100, TextAlignment.TopLeft, labelfont));
                            report.Detail.Controls.Add(Report_UT.CreateLabel(sd_datum, evverel_xtext + x, evverel_yp * k + evverel_spacingy * 2 + y + .9f, 100, TextAlignment.TopLeft, datafont));
                            report.Detail.Controls.Add(Report_UT.CreateLabel(JazykVerze, evverel_x + x, evverel_yp * k + evverel_spacingy * 3 + y - 2.50f, 100, TextAlignment.TopLeft, labelfont));
                            report.Detail.Controls.Add(Report_UT.CreateLabel(Jaz, evverel_xtext + x, evverel_yp * k + evverel_spacingy * 3 + y - 2.50f, 100, TextAlignment.TopLeft, datafont));
                            if (fwset)
                            {
                                report.Detail.Controls.Add(Report_UT.CreateLabel(VersionSmall, evverel_x + x + 100, evverel_yp * k + evverel_spacingy + y + 4.9f, 50, TextAlignment.TopLeft, labelfont));
                                report.Detail.Controls.Add(Report_UT.CreateLabel(FW, evverel_x + x + 138, evverel_yp * k + evverel_spacingy + y + 4.9f, 23, TextAlignment.TopLeft, datafont));
                            }


                        }
                        // Every 52nd cell (13 rows × 4) ends a page. k increases, which scales
                        // evverel_yp for later rows. The first break lowers evverel_yp by 3.5
                        // and later breaks leave it unchanged.
                        if (i % 52 == 51)
                        {
                            // The break is placed 20 units below the lowest row of the current
                            // cell.
                            float py = evverel_yp * k + evverel_spacingy * 3 + y + 20f;

                            report.Detail.Controls.Add(Report_UT.CreatePageBreak(ref py));

                            // On the first break, k is 1: evverel_yp goes from 41.5 to 38 and k
                            // becomes 2. Cell 52 is row 13, so its top is 38 * 2 + 13 * 83.48 =
                            // 1161.24.
                            evverel_yp -= 3.5f;
                            if (k >= 2)
                            {
                                evverel_yp += 3.5f;
                            }
                            k++;
                        }
                        // Releases this label's file before the next iteration opens the next one.
                        if (ft != null)
                        {
                            ft.Dispose();
                        }
                    }
                }
                // Large layout: three columns 275.66 apart and rows 141.768 apart. k is never
                // loaded or incremented here, so it stays at its initial 1.
                if (velikostnaklejky == 1)// 1 - Velka
                {

                    evverel_spacingx = 275.660f;
                    char_line2 = 141.768f;
                    if (Krabicka_yp == 0)
                    {
                        evverel_yp = 12;
                    }
                    else
                    {
                        evverel_yp = Krabicka_yp;
                    }
                    evverel_x = 5;
                    evverel_xtext = evverel_x + 60;
                    evverel_spacingy = 16;

                    for (int i = pos; i < pos + PocetPoloxek; i++)
                    {
                        if (openFileDialog1 != null)
                        {
                            ft = new QUADETOR.Lib.TINI(openFileDialog1.FileNames[Sequencenumber]);
                        }
                        float x = (i % 3) * evverel_spacingx;
                        float y = (i / 3) * char_line2;
                        string sd_datum = System.DateTime.Now.ToString("dd.MM.yyyy");
                        string sd_vrslinky = "";
                        // Only Batchmode is checked here, so the type stays the entry's Type and
                        // no part number is shown.
                        if (Batchmode)
                        {
                            sd_vrslinky = (Sequencenumber + cislaOD).ToString();
                        }
                        else
                        {
                            sd_vrslinky = ft.ReadString("BODY", "DN", "");
                        }

                        Sequencenumber++;

                        // Four data rows 16 apart, then a 60×60 logo and four fixed text lines on
                        // rows 4 to 7, shifted 5 further down.
                        report.Detail.Controls.Add(Report_UT.CreateLabel(stranaz, evverel_x + x, evverel_yp * k + y, 170, TextAlignment.TopLeft, labelfont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel(Kraj, evverel_xtext + x, evverel_yp * k + y, 170, TextAlignment.TopLeft, datafont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel(stranv, evverel_x + x, evverel_yp * k + evverel_spacingy + y, 170, TextAlignment.TopLeft, labelfont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel(sd_vrslinky, evverel_xtext + x, evverel_yp * k + evverel_spacingy + y, 170, TextAlignment.TopLeft, datafont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel(stranda, evverel_x + x, evverel_yp * k + evverel_spacingy * 2 + y, 170, TextAlignment.TopLeft, labelfont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel(sd_datum, evverel_xtext + x, evverel_yp * k + evverel_spacingy * 2 + y, 170, TextAlignment.TopLeft, datafont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel(JazykVerze, evverel_x + x, evverel_yp * k + evverel_spacingy * 3 + y, 170, TextAlignment.TopLeft, labelfont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel(Jaz, evverel_xtext + x, evverel_yp * k + evverel_spacingy * 3 + y, 170, TextAlignment.TopLeft, datafont));
                        DevExpress.XtraReports.UI.XRPictureBox pib1 = new DevExpress.XtraReports.UI.XRPictureBox();
                        pib1.LocationFloat = new DevExpress.Utils.PointFloat(evverel_x + x + 10, evverel_yp * k + evverel_spacingy * 4 + y + 5);
                        pib1.SizeF = new SizeF(60, 60);
                        pib1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
                        pib1.Image = QUADETOR.GUILib.Properties.Resources.QUADETOR_64_138;
                        report.Detail.Controls.Add(pib1);
                        report.Detail.Controls.Add(Report_UT.CreateLabel("Example Systems Ltd.", evverel_xtext + x, evverel_yp * k + evverel_spacingy * 4 + y + 5, 170, TextAlignment.TopLeft, labelfont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel("Sample Street 1", evverel_xtext + x, evverel_yp * k + evverel_spacingy * 5 + y + 5, 170, TextAlignment.TopLeft, labelfont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel("000 00 Sampletown", evverel_xtext + x, evverel_yp * k + evverel_spacingy * 6 + y + 5, 170, TextAlignment.TopLeft, labelfont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel("www.vendor.example", evverel_xtext + x, evverel_yp * k + evverel_spacingy * 7 + y + 5, 170, TextAlignment.TopLeft, labelfont));
                        // Firmware captions share the serial row, to the right of the serial
                        // value.
                        if (fwset)
                        {
                            report.Detail.Controls.Add(Report_UT.CreateLabel(VersionSmall, evverel_x + x + 100, evverel_yp * k + evverel_spacingy + y, 50, TextAlignment.TopLeft, labelfont));
                            report.Detail.Controls.Add(Report_UT.CreateLabel(FW, evverel_x + x + 138, evverel_yp * k + evverel_spacingy + y, 23, TextAlignment.TopLeft, datafont));
                        }
                        // A page break comes every 24 cells. After it, evverel_yp grows by 3 and
                        // that growth is multiplied by k for the rest of the labels.
                        if (i % 24 == 23)
                        {
                            // The break lies 20 units below the last fixed text line of the row.
                            float py = evverel_yp * k + evverel_spacingy * 7 + y + 20f;
                            report.Detail.Controls.Add(Report_UT.CreatePageBreak(ref py));
                            // After cell 23, evverel_yp goes from 12 to 15, so cell 24 on row 8
                            // starts at 15 + 8 * 141.768 = 1149.144.
                            evverel_yp += 3f;
                        }
                        if (ft != null)
                        {
                            ft.Dispose();
                        }
                    }
                }
                // Manual layout: longer captions plus four extra fields, in English, Czech or
                // Russian. Russian is checked last, but a Language value can match only one of the
                // two.
                if (velikostnaklejky == 2)// 2 Manual
                {
                    stranaz = "type of product:";
                    stranv = "serial number:";
                    stranda = "date of dispatch:";
                    JazykVerze = "Lang.ver:";
                    VersionSmall = "Ver.:";
                    string cobsaheventomerit = "final quality inspection:";
                    string vyrobce = "manufacturer's seal:";
                    string datumprodeje = "date of purchase:";
                    string prodejce = "supplier's seal:";
                    if (cz)
                    {
                        stranaz = "Typ výrobku:";
                        stranv = "v.č.:";
                        stranda = "Datum vyskladnění:";
                        JazykVerze = "Jaz.verze:";
                        VersionSmall = "Verze:";
                        cobsaheventomerit = "Výstupní kontrola:";
                        vyrobce = "Razítko výrobce:";
                        datumprodeje = "Datum prodeje:";
                        prodejce = "Razitko prodejce:";
                    }
                    if (rus)
                    {
                        stranaz = "Тип изделия:";
                        stranv = "зав. №:";
                        stranda = "Дата отгрузки:";
                        JazykVerze = "Jaz.verze:";
                        VersionSmall = "Verze:";
                        cobsaheventomerit = "Выходной контроль:";
                        vyrobce = "Печать производителя:";
                        datumprodeje = "Дата продажи:";
                        prodejce = "Печать продавца:";
                    }
                    // Two columns 403.5 apart and rows 90 apart. The text columns come out at 138,
                    // 248 and 348. evverel_yp is fixed at 32 and ignores Krabicka_yp.
                    evverel_spacingx = 403.5f;
                    char_line2 = 90f;
                    evverel_yp = 32f;
                    evverel_x = 23f;
                    evverel_xtext = evverel_x + 120 - 5;
                    float evverel_p2text = evverel_xtext + 100 + 10;
                    float evverel_p3text = evverel_p2text + 120 - 20;
                    evverel_spacingy = 16;
                    for (int i = pos; i < pos + PocetPoloxek; i++)
                    {
                        if (openFileDialog1 != null)
                        {
                            ft = new QUADETOR.Lib.TINI(openFileDialog1.FileNames[Sequencenumber]);
                        }
                        // Cell 3 gives x = 403.5 and y = 90.
                        float x = (i % 2) * evverel_spacingx;
                        float y = (i / 2) * char_line2;
                        string sd_datum = System.DateTime.Now.ToString("dd.MM.yyyy");
                        string sd_vrslinky = "";
                        if (Batchmode)
                        {
                            sd_vrslinky = (Sequencenumber + cislaOD).ToString();
                        }
                        else
                        {
                            sd_vrslinky = ft.ReadString("BODY", "DN", "");
                        }

                        Sequencenumber++;
                        report.Detail.Controls.Add(Report_UT.CreateLabel(stranaz, evverel_x + x, evverel_yp * k + y, 170, TextAlignment.TopLeft, labelfont));
                        // A type longer than 15 characters starts 30 units further left, at 108
                        // instead of 138 within the cell.
                        if (Kraj.Length > 15)
                        {
                            report.Detail.Controls.Add(Report_UT.CreateLabel(Kraj, evverel_xtext + x - 30, evverel_yp * k + y, 170, TextAlignment.TopLeft, datafont));
                        }
                        else
                        {
                            report.Detail.Controls.Add(Report_UT.CreateLabel(Kraj, evverel_xtext + x, evverel_yp * k + y, 170, TextAlignment.TopLeft, datafont));
                        }
                        // The serial caption is placed at 248 + 60 = 308 and its 40-wide value at
                        // 348, both on the first row.
                        report.Detail.Controls.Add(Report_UT.CreateLabel(stranv, evverel_p2text + x + 60, evverel_yp * k + y, 140, TextAlignment.TopLeft, labelfont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel(sd_vrslinky, evverel_p3text + x, evverel_yp * k + y, 40, TextAlignment.TopLeft, datafont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel(stranda, evverel_x + x, evverel_yp * k + evverel_spacingy * 1 + y, 170, TextAlignment.TopLeft, labelfont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel(sd_datum, evverel_xtext + x, evverel_yp * k + evverel_spacingy * 1 + y, 170, TextAlignment.TopLeft, datafont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel(cobsaheventomerit, evverel_p2text + x, evverel_yp * k + evverel_spacingy * 1 + y, 140, TextAlignment.TopLeft, labelfont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel(vyrobce, evverel_x + x, evverel_yp * k + evverel_spacingy * 2 + y, 170, TextAlignment.TopLeft, labelfont));
                        DevExpress.XtraReports.UI.XRPictureBox pib1 = new DevExpress.XtraReports.UI.XRPictureBox();
                        // The logo is rotated 90 degrees and starts 13 units above the third row,
                        // beside the manufacturer's-seal caption.
                        pib1.LocationFloat = new DevExpress.Utils.PointFloat(evverel_xtext + x + 30, evverel_yp * k + evverel_spacingy * 2 + y - 13);
                        pib1.SizeF = new SizeF(60, 60);
                        pib1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
                        pib1.Image = QUADETOR.GUILib.Properties.Resources.QUADETOR_64_138;
                        pib1.Image.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                        report.Detail.Controls.Add(pib1);
                        report.Detail.Controls.Add(Report_UT.CreateLabel(datumprodeje, evverel_x + x, evverel_yp * k + evverel_spacingy * 4 + y, 170, TextAlignment.TopLeft, labelfont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel(prodejce, evverel_p2text + x, evverel_yp * k + evverel_spacingy * 4 + y, 140, TextAlignment.TopLeft, labelfont));

                        // 24 cells make 12 rows of two, and the break goes 20 units below the
                        // fourth row.
                        if (i % 24 == 23)
                        {
                            float py = evverel_yp * k + evverel_spacingy * 4 + y + 20f;
                            report.Detail.Controls.Add(Report_UT.CreatePageBreak(ref py));
                            // A break comes every 24 cells, which is 12 rows of 2. The +25 to
                            // evverel_yp shifts all following rows down.
                            evverel_yp += 25f;
                        }
                        if (ft != null)
                        {
                            ft.Dispose();
                        }
                    }
                }
                // QR layout: same grid as the large layout, plus QR and Code128 codes.
                // Ssequencenumber starts at 1 and adds 5 units per page to y, so the first page is
                // already shifted by 5.
                if (velikostnaklejky == 3)// 3-  Velka -QR
                {
                    evverel_spacingx = 275.660f;
                    char_line2 = 141.768f;
                    if (Krabicka_yp == 0)
                    {
                        evverel_yp = 12;
                    }
                    else
                    {
                        evverel_yp = Krabicka_yp;
                    }
                    evverel_x = 5;
                    evverel_xtext = evverel_x + 60;
                    evverel_spacingy = 16;
                    int Ssequencenumber = 1;

                    for (int i = pos; i < pos + PocetPoloxek; i++)
                    {
                        if (openFileDialog1 != null)
                        {
                            ft = new QUADETOR.Lib.TINI(openFileDialog1.FileNames[Sequencenumber]);
                        }
                        float x = (i % 3) * evverel_spacingx;
                        float y = (i / 3) * char_line2 + 5 * Ssequencenumber;
                        string sd_datum = System.DateTime.Now.ToString("dd.MM.yyyy");
                        string sd_vrslinky = "";
                        string sd_mac = "";
                        // Same source order as the small layout, plus MAC from the file. SDEVICE
                        // is appended with no separator, and only when PARTNUM is present.
                        if (hstange)
                        {
                            sd_vrslinky = (Sequencenumber + cislaOD).ToString();
                            eldetix = true;
                            typartnum = kralicka.PD;
                        }
                        else if (Batchmode)
                        {
                            sd_vrslinky = (Sequencenumber + cislaOD).ToString();
                            eldetix = false;
                        }
                        else
                        {
                            sd_vrslinky = ft.ReadString("BODY", "DN", "");
                            typartnum = ft.ReadString("BODY", "PARTNUM", "");
                            Kraj = ft.ReadString("BODY", "DEVICE", "");
                            sd_mac = ft.ReadString("BODY", "MAC", "");
                            eldetix = !String.IsNullOrEmpty(typartnum);
                            if (eldetix)
                            {
                                Kraj += ft.ReadString("BODY", "SDEVICE", "");
                            }
                        }

                        Sequencenumber++;
                        report.Detail.Controls.Add(Report_UT.CreateLabel(stranaz, evverel_x + x, evverel_yp * k + y, 170, TextAlignment.TopLeft, labelfont));
                        // Types longer than 14 characters are cut to 14 and end with a dot: a
                        // 16-character type keeps its first 14 characters and gains ".".
                        XRLabel xRLabel = Report_UT.CreateLabel(Kraj.Length > 14 ? Kraj.Substring(0, 14) + "." : Kraj, evverel_xtext + x, evverel_yp * k + y, 170, TextAlignment.TopLeft, datafont);
                        xRLabel.CanGrow = false;
                        xRLabel.HeightF = 35;
                        report.Detail.Controls.Add(xRLabel);

                        report.Detail.Controls.Add(Report_UT.CreateLabel(stranv, evverel_x + x, evverel_yp * k + evverel_spacingy * 1 + y, 170, TextAlignment.TopLeft, labelfont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel(sd_vrslinky, evverel_xtext + x, evverel_yp * k + evverel_spacingy * 1 + y, 170, TextAlignment.TopLeft, datafont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel("Art.Nr.:", evverel_x + x, evverel_yp * k + evverel_spacingy * 2 + y, 170, TextAlignment.TopLeft, labelfont));
                        report.Detail.Controls.Add(Report_UT.CreateLabel(typartnum, evverel_xtext + x, evverel_yp * k + evverel_spacingy * 2 + y, 170, TextAlignment.TopLeft, datafont));
                        // The website row is chosen by part-number suffix, checking HH before H
                        // for the same reason as in the small layout.
                        if (typartnum.EndsWith("S"))
                            report.Detail.Controls.Add(Report_UT.CreateLabel("www.partner-s.example", evverel_x + x, evverel_yp * k + evverel_spacingy * 3 + y - 2.5f, 170, TextAlignment.TopLeft, datafont));
                        else if (typartnum.EndsWith("HH"))
                            report.Detail.Controls.Add(Report_UT.CreateLabel("www.partner-p.example", evverel_x + x, evverel_yp * k + evverel_spacingy * 3 + y - 2.5f, 170, TextAlignment.TopLeft, datafont));
                        else if (typartnum.EndsWith("H"))
                            report.Detail.Controls.Add(Report_UT.CreateLabel("www.partner-h.example", evverel_x + x, evverel_yp * k + evverel_spacingy * 3 + y - 2.5f, 170, TextAlignment.TopLeft, datafont));
                        else
                            report.Detail.Controls.Add(Report_UT.CreateLabel("www.partner-p.example", evverel_x + x, evverel_yp * k + evverel_spacingy * 3 + y - 2.5f, 170, TextAlignment.TopLeft, datafont));
                        if (!typartnum.EndsWith("S"))
                        {
                            DevExpress.XtraReports.UI.XRPictureBox pib1 = new DevExpress.XtraReports.UI.XRPictureBox();
                            // The logo sits at x + 125, 14 units below the cell top, and is
                            // omitted for S part numbers.
                            pib1.LocationFloat = new DevExpress.Utils.PointFloat(evverel_xtext + x + 60, evverel_yp * k + y + 4 + 20 - 10);
                            pib1.SizeF = new SizeF(30, 60);
                            pib1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
                            if (typartnum.EndsWith("HH"))
                                pib1.Image = QUADETOR.GUILib.Properties.Resources.Logo_EvsaTro;
                            else if (typartnum.EndsWith("H"))
                                pib1.Image = QUADETOR.GUILib.Properties.Resources.Logo_Evverel;
                            else
                                pib1.Image = QUADETOR.GUILib.Properties.Resources.Logo_EvsaTro;
                            pib1.Image.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                            report.Detail.Controls.Add(pib1);
                        }
                        // If any step in here throws, the remaining codes of this cell are skipped
                        // and the loop goes on with the next cell.
                        try
                        {
                            // The QR text is "type, SN serial, PN:part", then ", MAC:mac" when
                            // known, then a link. For type "T1", serial "120" and part "P" it
                            // begins "T1, SN 120, PN:P".
                            string qr = Kraj + ", SN " + sd_vrslinky;
                            qr += ", PN:" + typartnum;
                            if (!String.IsNullOrEmpty(sd_mac))
                            {
                                qr += ", MAC:" + sd_mac;
                            }

                            // The first matching condition wins. An S suffix is checked before any
                            // type prefix.
                            if (typartnum.EndsWith("S")) qr += ", www.partner-s.example";
                            else if (Kraj.StartsWith("UMD 96")) qr += ", https://www.partner-p.example/downloads/";
                            else if (Kraj.StartsWith("UMD 97")) qr += ", https://www.partner-p.example/downloads/";
                            else if (Kraj.StartsWith("UMD 98")) qr += ", https://www.partner-p.example/downloads/";
                            else if (Kraj.StartsWith("UMD 705")) qr += ", https://www.partner-p.example/downloads/";
                            else if (Kraj.StartsWith("UMD 707")) qr += ", https://www.partner-p.example/downloads/";
                            else if (Kraj.StartsWith("UMD 708")) qr += ", https://www.partner-p.example/downloads/";
                            else if (Kraj.StartsWith("UMD 709")) qr += ", https://www.partner-p.example/downloads/";
                            else if (Kraj.StartsWith("UMD 710")) qr += ", https://www.partner-p.example/downloads/";
                            else if (Kraj.StartsWith("UMD 708")) qr += ", https://www.partner-p.example/downloads/";
                            else if (Kraj.StartsWith("UMD 807")) qr += ", https://www.partner-p.example/downloads/";
                            else if (Kraj.StartsWith("UMD 913")) qr += ", https://www.partner-p.example/downloads/";
                            else if (Kraj.StartsWith("MMB 700")) qr += ", https://www.partner-p.example/downloads/";
                            else if (Kraj.StartsWith("MMI 12")) qr += ", https://www.partner-p.example/downloads/";
                            else if (Kraj.StartsWith("MMU 3")) qr += ", https://www.partner-p.example/downloads/";
                            else if (Kraj.StartsWith("MMD 98RCM")) qr += ", https://www.partner-p.example/downloads/";
                            else if (Kraj.StartsWith("MMD 97")) qr += ", https://www.partner-p.example/downloads/";
                            else if (Kraj.StartsWith("UMC ")) qr += ", https://www.partner-p.example/downloads/";
                            else
                            {
                                // Unknown types still get the default link. The warning appears
                                // once per call because qrinfo is local and starts false.
                                qr += ", https://www.partner-p.example/downloads/";
                                if (!qrinfo) AdvancedMessageBox.Show("Neznamy QR kod pro typ:" + Kraj);
                                qrinfo = true;
                            }
                            // Byte compaction, error level L and a fixed version 7 give a constant
                            // symbol size in a 65×65 box at the left of row 4.
                            var qrcode = new DevExpress.XtraReports.UI.XRBarCode();
                            qrcode.Symbology = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
                            (qrcode.Symbology as DevExpress.XtraPrinting.BarCode.QRCodeGenerator).CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
                            (qrcode.Symbology as DevExpress.XtraPrinting.BarCode.QRCodeGenerator).ErrorCorrectionLevel = DevExpress.XtraPrinting.BarCode.QRCodeErrorCorrectionLevel.L;
                            (qrcode.Symbology as DevExpress.XtraPrinting.BarCode.QRCodeGenerator).Version = DevExpress.XtraPrinting.BarCode.QRCodeVersion.Version7;
                            qrcode.AutoModule = true;
                            qrcode.ShowText = false;
                            qrcode.LocationF = new DevExpress.Utils.PointFloat(evverel_x + x + 0, evverel_yp * k + evverel_spacingy * 4 + y - 2.0f);
                            qrcode.Width = 65;
                            qrcode.Height = 65;
                            qrcode.Text = qr;
                            report.Detail.Controls.Add(qrcode);

                            qr = "*" + typartnum.Replace(".", "") + "-" + String.Format("{0,6:000000}", (int)Zapamatuj.ToFloat(sd_vrslinky)) + "*";
                            // A vertical Code128 at x + 165 holds the serial as six digits. "1234"
                            // is parsed as a number, truncated to an int and printed as "001234".
                            qrcode = new DevExpress.XtraReports.UI.XRBarCode();
                            qrcode.Symbology = new DevExpress.XtraPrinting.BarCode.Code128Generator();
                            qrcode.LocationF = new DevExpress.Utils.PointFloat(evverel_xtext + x + 100, evverel_yp * k + y + 2.0f);
                            qrcode.ShowText = true;
                            qrcode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomCenter;
                            qrcode.Font = labelfont;
                            qrcode.BarCodeOrientation = DevExpress.XtraPrinting.BarCode.BarCodeOrientation.RotateLeft;
                            (qrcode.Symbology as DevExpress.XtraPrinting.BarCode.Code128Generator).CharacterSet = DevExpress.XtraPrinting.BarCode.Code128Charset.CharsetA;
                            qrcode.Width = 80;
                            qrcode.Height = 120;
                            qrcode.AutoModule = true;
                            qrcode.Text = ((int)Zapamatuj.ToFloat(sd_vrslinky)).ToString("000000");
                            report.Detail.Controls.Add(qrcode);

                            // A second Code128 near the bottom of the cell encodes the part number
                            // with its dots removed, so "1.2.3" becomes "123".
                            qrcode = new DevExpress.XtraReports.UI.XRBarCode();
                            qrcode.Symbology = new DevExpress.XtraPrinting.BarCode.Code128Generator();
                            qrcode.LocationF = new DevExpress.Utils.PointFloat(evverel_xtext + x + 10, evverel_yp * k + y + 90 - 10);
                            qrcode.ShowText = true;
                            qrcode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomCenter;
                            qrcode.Font = labelfont;
                            (qrcode.Symbology as DevExpress.XtraPrinting.BarCode.Code128Generator).CharacterSet = DevExpress.XtraPrinting.BarCode.Code128Charset.CharsetA;
                            qrcode.Width = 80;
                            qrcode.Height = 45;
                            qrcode.AutoModule = true;
                            qrcode.Text = typartnum.Replace(".", "");
                            report.Detail.Controls.Add(qrcode);


                            report.Detail.Controls.Add(xRLabel);

                        }
                        catch (Exception)
                        {
                        }

                        // Every 24 cells a break is added, evverel_yp grows by 3 and the per-page
                        // shift grows by 5. The first row of the second page therefore lies 8
                        // units lower than the grid alone gives.
                        if (i % 24 == 23)
                        {
                            float py = evverel_yp * k + evverel_spacingy * 7 + y + 20f;
                            report.Detail.Controls.Add(Report_UT.CreatePageBreak(ref py));
                            evverel_yp += 3f;
                            Ssequencenumber++;
                        }
                        if (ft != null)
                        {
                            ft.Dispose();
                        }
                    }
                }


                // CreateDocument lays out the pages before ExportToPdf writes them to the path
                // chosen for this entry, which is then opened through the facade. Without
                // createpdf the report only keeps collecting controls for later calls.
                if (createpdf)
                {
                    report.CreateDocument();
                    report.ExportToPdf(PdfPath);


                    ENVIS.Facade.EnvisFacade.Instance.ExecuteModule(PdfPath, null);


                }

                // Stores the offset and multiplier for the next call. The small layout reloads
                // both, the large and QR layouts only the offset, and the manual layout neither.
                Krabicka_yp = evverel_yp;
                Krabicka_k = k;
            }
            catch (Exception ex)
            {
                // Errors end the call with only a message box. The stored offset and multiplier
                // keep their earlier values.
                AdvancedMessageBox.Show(ex.Message);
            }
        }
    }
}
