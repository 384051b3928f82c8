/*
 * Builds the energy section of a report from a device's entry list: a two-part table of
 * import/export or inductive/capacitive energies per phase or tariff, and bar graphs rendered with
 * ZedGraph as images. CreatePhaseTable scans the entries for a common scale, writes a header and a
 * body table, colors them and advances the shared Ry position. JaltaroAddGraf checks the entry
 * list, then runs AddJaltaroGraphs through pr.Invoke for the three-phase, tariff and phase views;
 * each of these calls AddJaltaroGraph per quantity, which takes an image from GetJaltaroGraf and
 * places it with captions. The lblTxt field carries the range label from JaltaroAddGraf to the
 * first placed graph and is then cleared. ToKwh, ToKwhM and FloatSum are number-formatting
 * helpers.
 */
using DevExpress.Xpo;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;
using ENVIS.Model;
using QUADETOR;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using static ENVIS.Facade.PrumerneHodnoty;
using Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ZedGraph;
using ReportInterval = QUADETOR.Structures.ReportInterval;
using ReportIntervalEnum = QUADETOR.Structures.ReportIntervalEnum;
namespace ENVIS.Facade {
	public partial class MainReport : IDisposable {
		#region[JALTARO]
		/// <summary>
		/// Entries 1 to cnt-1 of data each become one body row (entry 1 in row 0), and cnt must not
		/// exceed data.Count. set picks a block of four values: i1..i3 go under the columns
		/// numbered 1 to 3, and i4 goes under the three-phase column. Phase chooses the per-phase
		/// arrays over the tariff ones, Active chooses import/export over inductive/capacitive, and
		/// Phase3 adds the i4 column to each half.
		/// </summary>
		private void CreatePhaseTable(List<JaltaroValues> data, bool Phase, bool Active, bool Phase3,int set,int cnt) {
			#region[Zjisteni MinMax]
			int i1 = set * 4;
			int i2 = i1 + 1;
			int i3 = i1 + 2;
			int i4 = i1 + 3;
			float maxI = float.MinValue;
			float maxE = float.MinValue;
			float minI = float.MaxValue;
			float minE = float.MaxValue;
			if (Active) {
				//prace s aktivni energii
				if (Phase) {
					// Only entries from index 4 on set the scale. Entries 1 to 3 are still shown
					// and scaled, but they cannot widen the range.
					for (int i = 4; i < cnt; i++) {
						JaltaroValues EL = data[i];
						QUADETORConvert.GetMinMax(EL.I[i1], ref minI, ref maxI);
						QUADETORConvert.GetMinMax(EL.I[i2], ref minI, ref maxI);
						QUADETORConvert.GetMinMax(EL.I[i3], ref minI, ref maxI);
						QUADETORConvert.GetMinMax(EL.I[i4], ref minI, ref maxI);
						QUADETORConvert.GetMinMax(EL.E[i1], ref minE, ref maxE);
						QUADETORConvert.GetMinMax(EL.E[i2], ref minE, ref maxE);
						QUADETORConvert.GetMinMax(EL.E[i3], ref minE, ref maxE);
						QUADETORConvert.GetMinMax(EL.E[i4], ref minE, ref maxE);
					}
				} else {
					for (int i = 4; i < cnt; i++) {
						JaltaroValues EL = data[i];
						QUADETORConvert.GetMinMax(EL.It[i1], ref minI, ref maxI);
						QUADETORConvert.GetMinMax(EL.It[i2], ref minI, ref maxI);
						QUADETORConvert.GetMinMax(EL.It[i3], ref minI, ref maxI);
						QUADETORConvert.GetMinMax(EL.It[i4], ref minI, ref maxI);
						QUADETORConvert.GetMinMax(EL.Et[i1], ref minE, ref maxE);
						QUADETORConvert.GetMinMax(EL.Et[i2], ref minE, ref maxE);
						QUADETORConvert.GetMinMax(EL.Et[i3], ref minE, ref maxE);
						QUADETORConvert.GetMinMax(EL.Et[i4], ref minE, ref maxE);
					}
				}
			} else {
				if (Phase) {
					for (int i = 4; i < cnt; i++) {
						JaltaroValues EL = data[i];
						QUADETORConvert.GetMinMax(EL.L[i1], ref minI, ref maxI);
						QUADETORConvert.GetMinMax(EL.L[i2], ref minI, ref maxI);
						QUADETORConvert.GetMinMax(EL.L[i3], ref minI, ref maxI);
						QUADETORConvert.GetMinMax(EL.L[i4], ref minI, ref maxI);
						QUADETORConvert.GetMinMax(EL.C[i1], ref minE, ref maxE);
						QUADETORConvert.GetMinMax(EL.C[i2], ref minE, ref maxE);
						QUADETORConvert.GetMinMax(EL.C[i3], ref minE, ref maxE);
						QUADETORConvert.GetMinMax(EL.C[i4], ref minE, ref maxE);
					}
				} else {
					for (int i = 4; i < cnt; i++) {
						JaltaroValues EL = data[i];
						QUADETORConvert.GetMinMax(EL.Lt[i1], ref minI, ref maxI);
						QUADETORConvert.GetMinMax(EL.Lt[i2], ref minI, ref maxI);
						QUADETORConvert.GetMinMax(EL.Lt[i3], ref minI, ref maxI);
						QUADETORConvert.GetMinMax(EL.Lt[i4], ref minI, ref maxI);
						QUADETORConvert.GetMinMax(EL.Ct[i1], ref minE, ref maxE);
						QUADETORConvert.GetMinMax(EL.Ct[i2], ref minE, ref maxE);
						QUADETORConvert.GetMinMax(EL.Ct[i3], ref minE, ref maxE);
						QUADETORConvert.GetMinMax(EL.Ct[i4], ref minE, ref maxE);
					}
				}
			}
			// If minI still holds its seed (for example when cnt is 4 or less), the scale falls
			// back to zero. Otherwise maxI becomes the larger of the maximum and the negated
			// minimum, so a large negative value also picks the prefix: min -5000 and max 3000
			// give maxI 5000.
			if (minI == float.MaxValue) {
				minI = 0;
				maxI = 0;
			} else {
				minI = -minI;
				if (minI > maxI) { maxI = minI;}
			}
			if (minE == float.MaxValue) {
				minE = 0;
				maxE = 0;
			} else {
				minE = -minE;
				if (minE > maxE) { maxE = minE; }
			}
			// GetPrefixUnit returns the prefixed unit text for the magnitude and sets Ip or Ep,
			// the factor every shown value is multiplied by, so each half of the table carries its
			// own unit.
			double Ip = 1;
			double Ep = 1;
			string UnitStr = "Wh";
			if (!Active) { UnitStr = "varh"; }
			string Iunit = " [" + QUADETOR.Types.QUADETORConvert.GetPrefixUnit(UnitStr, maxI, ref Ip) + "]";
			string Eunit = " [" + QUADETOR.Types.QUADETORConvert.GetPrefixUnit(UnitStr, maxE, ref Ep) + "]";
			#endregion[Zjisteni MinMax]
			#region[Definice tabulek]
			// c is the total column count and m is the width of each value group: 1 + 4 + 4 = 9
			// with the three-phase column, or 1 + 3 + 3 = 7 without it. r1 must end up with
			// exactly c labels, and r must have one label per merged group.
			int c = 9;
			int m = 4;
			float fs = 1.9f;
			if (!Phase3) {
				c = 7;
				m = 3;
				fs = 1.5f;
			}
			List<string> r = new List<string>();
			List<string> r1 = new List<string>();
			// Row 0 has an empty corner over the time column, then the two quantity names with
			// their units.
			r.Add(null);
			r1.Add(GlobalTR.Time);
			if (Active) {
				r.Add(GlobalTR.Import + Iunit);
				r.Add(GlobalTR.Export + Eunit);
			} else {
				r.Add(GlobalTR.Inductive + Iunit);
				r.Add(GlobalTR.Capacitive + Eunit);
			}
			string ps = Phase ? GlobalTR.Phase : GlobalTR.Tariff;
			if (Phase3) { r1.Add(GlobalTR.Num3Phase); }
			for (int i = 1; i <= 3; i++) {
				r1.Add(ps + " " + i.ToString());
			}
			if (Phase3) { r1.Add(GlobalTR.Num3Phase); }
			for (int i = 1; i <= 3; i++) { r1.Add(ps + " " + i.ToString()); }
			float f = 0;
			#endregion[Definice tabulek]
			#region[Zacatek tabulek]
			XtraReport_TT re = Report_UT.AddReport(MasterReport, true,false, ref y);
			XRControl ph = re.PageHeader;
			Report_UT h = new Report_UT(2, c, 650, true, fs,Report_UT.HeaderColor, TextAlignment.MiddleCenter, 2, 2);
			foreach (XRTableCell xtc in h.Table.Rows[1].Cells) {
				xtc.BackColor = Report_UT.HeaderColor;
				xtc.Font = Report_UT.font;
			}
			h.Table.Rows[0].Cells[0].Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
			h.Table.Rows[0].Cells[0].BackColor = Color.Transparent;
			// Merges each value group in row 0, working from the right. For c=9 and m=4 this
			// merges cells 5–8, then 1–4, and stops at i=0, so cell 0 stays alone over the time
			// column. For c=7 and m=3 it merges cells 4–6, then 1–3.
			for (int i = c - 1; i > 0; i -= m) {
				h.MergeCells(0, i - m + 1, i);
			}
			h.SetText(0, r.ToArray());
			h.SetText(1, r1.ToArray());

			// The header goes into the page header band. The body table has cnt-1 rows because
			// entry 0 is not shown.
			ph.Controls.Add(h.Table);
			h = new Report_UT(cnt - 1, c, 650, false, fs,Report_UT.HeaderColor);
			h.Table.LocationF = new DevExpress.Utils.PointFloat(0, f);
			// f is the vertical space used in the detail band (the table height plus a gap of 5),
			// and it is later added to Ry.
			f += h.Table.HeightF + 5;
			re.Detail.Controls.Add(h.Table);
			#endregion[Zacatek tabulek]
			#region[Generovani bunek]
			if (Active) {
				//prace s aktivni energii
				if (Phase) {
					// Values are passed in column order. With Phase3, the fourth value of the
					// block comes first so it falls under the three-phase header.
					if (Phase3) {
						for (int i = 1; i < cnt; i++) {
							JaltaroValues EL = data[i];
							SetTextElm(h, i - 1, EL.Caption,
								EL.I[i4] * Ip, EL.I[i1] * Ip, EL.I[i2] * Ip, EL.I[i3] * Ip,
								EL.E[i4] * Ep, EL.E[i1] * Ep, EL.E[i2] * Ep, EL.E[i3] * Ep);
						}
					} else {
						for (int i = 1; i < cnt; i++) {
							JaltaroValues EL = data[i];
							SetTextElm(h, i - 1, EL.Caption,
								EL.I[i1] * Ip, EL.I[i2] * Ip, EL.I[i3] * Ip,
								EL.E[i1] * Ep, EL.E[i2] * Ep, EL.E[i3] * Ep);
						}
					}
				} else {
					if (Phase3) {
						for (int i = 1; i < cnt; i++) {
							JaltaroValues EL = data[i];
							SetTextElm(h, i - 1, EL.Caption,
								EL.It[i4] * Ip, EL.It[i1] * Ip, EL.It[i2] * Ip, EL.It[i3] * Ip,
								EL.Et[i4] * Ep, EL.Et[i1] * Ep, EL.Et[i2] * Ep, EL.Et[i3] * Ep);
						}
					} else {
						for (int i = 1; i < cnt; i++) {
							JaltaroValues EL = data[i];
							SetTextElm(h, i - 1, EL.Caption,
								EL.It[i1] * Ip, EL.It[i2] * Ip, EL.It[i3] * Ip,
								EL.Et[i1] * Ep, EL.Et[i2] * Ep, EL.Et[i3] * Ep);
						}
					}
				}
			} else {
				if (Phase) {
					if (Phase3) {
						for (int i = 1; i < cnt; i++) {
							JaltaroValues EL = data[i];
							SetTextElm(h, i - 1, EL.Caption,
								EL.L[i4] * Ip, EL.L[i1] * Ip, EL.L[i2] * Ip, EL.L[i3] * Ip,
								EL.C[i4] * Ep, EL.C[i1] * Ep, EL.C[i2] * Ep, EL.C[i3] * Ep);
						}
					} else {
						for (int i = 1; i < cnt; i++) {
							JaltaroValues EL = data[i];
							SetTextElm(h, i - 1, EL.Caption,
								EL.L[i1] * Ip, EL.L[i2] * Ip, EL.L[i3] * Ip,
								EL.C[i1] * Ep, EL.C[i2] * Ep, EL.C[i3] * Ep);
						}
					}

				} else {
					if (Phase3) {
						for (int i = 1; i < cnt; i++) {
							JaltaroValues EL = data[i];
							SetTextElm(h, i - 1, EL.Caption,
								EL.Lt[i4] * Ip, EL.Lt[i1] * Ip, EL.Lt[i2] * Ip, EL.Lt[i3] * Ip,
								EL.Ct[i4] * Ep, EL.Ct[i1] * Ep, EL.Ct[i2] * Ep, EL.Ct[i3] * Ep);
						}
					} else {
						for (int i = 1; i < cnt; i++) {
							JaltaroValues EL = data[i];
							SetTextElm(h, i - 1, EL.Caption,
								EL.Lt[i1] * Ip, EL.Lt[i2] * Ip, EL.Lt[i3] * Ip,
								EL.Ct[i1] * Ep, EL.Ct[i2] * Ep, EL.Ct[i3] * Ep);
						}
					}
				}
			}
			#endregion[Generovani bunek]
			#region[Barvy]
			// cnt now holds the body row count. The first three rows (entries 1–3) get the lighter
			// blue, except that with Phase3 columns 1 and 5, the three-phase columns, get the
			// darker one.
			cnt = h.Table.Rows.Count;
			if (cnt > 2) {
				Color cl1 = Color.FromArgb(200, 200, 255);
				Color cl2 = Color.FromArgb(175, 175, 255);
				for (int i = 0; i < h.Table.Rows[0].Cells.Count; i++) {
					if (Phase3) {
						if (i == 1 || i == 5) {
							h.Table.Rows[0].Cells[i].BackColor = cl2;
							h.Table.Rows[1].Cells[i].BackColor = cl2;
							h.Table.Rows[2].Cells[i].BackColor = cl2;
						} else {
							h.Table.Rows[0].Cells[i].BackColor = cl1;
							h.Table.Rows[1].Cells[i].BackColor = cl1;
							h.Table.Rows[2].Cells[i].BackColor = cl1;
						}
					} else {
						h.Table.Rows[0].Cells[i].BackColor = cl1;
						h.Table.Rows[1].Cells[i].BackColor = cl1;
						h.Table.Rows[2].Cells[i].BackColor = cl1;
					}
				}
			}
			if (Phase3) {
				Color c1 = Color.FromArgb(205, 215, 255);
				Color c2 = Color.FromArgb(190, 200, 255);
				// From row 3 on, only the three-phase columns are recolored: c1 on odd rows and c2
				// on even rows.
				for(int i=3;i<cnt; i++) {
					Color cs = ((i % 2) == 1) ? c1 : c2;
					h.Table.Rows[i].Cells[1].BackColor = cs;
					h.Table.Rows[i].Cells[5].BackColor = cs;
				}
			}
			#endregion[Barvy]
			#region[Prepocet]
			// Ry is kept as an offset within a page, so after adding the table height it is
			// reduced modulo the page height.
			Ry += f;
			Ry %= Report_UT.PageHeight;
			#endregion [Prepocet]
		}

		/// <summary>
		/// Needs at least five entries in drr.Elist: entry 0 supplies the caption, entries 1 and 2
		/// the time range, and entries from 4 on the data points. Graph building runs inside a
		/// delegate handed to pr.Invoke, while this thread polls ImageReady every 500 ms until the
		/// delegate sets it. Exceptions are logged and not rethrown.
		/// </summary>
		public void JaltaroAddGraf(DeviceReport drr, DateRange dr,int set) {
			if (drr == null) { return; }
			if (drr.Elist == null) { return; }
			if (drr.Elist.Count < 5) { return; }
			ArchDescriptionDB ad = null;
			// Every archive of the Jaltaro type overwrites drr.ad, so the last one wins. A missing
			// dr is taken from the first such archive, because after that it is no longer null.
			for (int i = 0; i < drr.archive.Count; i++) {
				if (drr.archive[i].ad.ArchNum == (byte)SmpArchiveTypes.Jaltaro) {
					drr.ad = drr.archive[i].ad;
					if (ReferenceEquals(dr, null)) { dr = new DateRange(drr.archive[i].timeS, drr.archive[i].timeE); }
				}
			}
			// lblTxt holds the range label, with Elist[0].Caption appended, until the first graph
			// is placed.
			lblTxt = drr.Elist[1].Time.ToString(F) + " - " + drr.Elist[2].Time.ToString(F);
			float y2 = 0;
			XtraReport_TT report = Report_UT.AddReport(MasterReport, false,false, ref y);
			SmpMeasNameDB MN = drr.MN;
			ad = drr.ad;
			float res = 0;
			if (drr.Elist.Count == 0) {
				if (DS.GetRows(MN, ad, dr, session, 0, false, false, false).Count == 0) {
					return;
				}
				TimeSpan ts = dr.DateMax - dr.DateMin;
				res = (float)ts.TotalMinutes / 200;

				if (res >= 525600) { res = 525600; } else
					if (res >= 43200) { res = 525600; } else
						if (res >= 10080) { res = 43200; lblTxt = lblTxt + " - " + GlobalTR.Month; } else
							if (res >= 1440) { res = 10080; lblTxt += " - " + GlobalTR.Week; } else
								if (res >= 720) { res = 1440; lblTxt += " - " + ReportInterval.GetInflectedString(ReportIntervalEnum.Hour, (int)res / 60); } else
									if (res >= 360) { res = 720; lblTxt += " - " + ReportInterval.GetInflectedString(ReportIntervalEnum.Hour, (int)res / 60); } else
										if (res >= 240) { res = 360; lblTxt += " - " + ReportInterval.GetInflectedString(ReportIntervalEnum.Hour, (int)res / 60); } else
											if (res >= 120) { res = 240; lblTxt += " - " + ReportInterval.GetInflectedString(ReportIntervalEnum.Hour, (int)res / 60); } else
												if (res >= 60) { res = 120; lblTxt += " - " + ReportInterval.GetInflectedString(ReportIntervalEnum.Hour, (int)res / 60); } else
													if (res >= 30) { res = 60; lblTxt += " - " + ReportInterval.GetInflectedString(ReportIntervalEnum.Hour, (int)res / 60); } else
														if (res >= 15) { res = 30; lblTxt += " - " + ReportInterval.GetInflectedString(ReportIntervalEnum.Min, (int)res); } else {
															res = 15; lblTxt += " - " + ReportInterval.GetInflectedString(ReportIntervalEnum.Min, (int)res); }


				res /= 15;
				if (res < 1) { res = 1; }

			} else {
				lblTxt += drr.Elist[0].Caption;
			}
			SomethingToShow = true;
			// index is the first of the four values of block set, the same value CreatePhaseTable
			// reads as i1.
			int index = set * 4;
			try {
				SimpleDelegate iii = new SimpleDelegate(delegate() {

					float f = 0;
					float f1 = 0;
					y2 = 0;
					int height = 400;
					int res2 = (int)res;
					// The views run in this order: three-phase, tariffs, then phases. y2, f and f1
					// are shared by all the calls, so graphs stack one below another, and f1 sums
					// their heights before it is added to Ry.
					if (Show3Phase) {
						AddJaltaroGraphs(report, drr, MN, dr, height, res2, index, 0, ref y2, ref f, ref f1);
					}
					if (ShowTariffs) {
						AddJaltaroGraphs(report, drr, MN, dr, height, res2, index, 2, ref y2, ref f, ref f1);
					}
					if (ShowPhases) {
						AddJaltaroGraphs(report, drr, MN, dr, height, res2, index, 1, ref y2, ref f, ref f1);
					}
					Ry += f1;
					Ry %= Report_UT.PageHeight;
					ImageReady = true;
				});
				pr.Invoke(iii);
				while (!ImageReady) {
					Thread.Sleep(500);
				}
			} catch (Exception e) {
				LogFnc.LogDebug(e, "JaltaroAddGraf", 5788);
			}
		}

		private void AddJaltaroGraphs(XtraReport_TT report, DeviceReport drr, SmpMeasNameDB MN, DateRange dr,
			int GH, int res, int index, int JaltaroShowType,
			ref float y2, ref float y3, ref float y4) {
			// t names the view in each caption: 0 is three-phase, 1 is phases and 2 is tariffs.
			// Any other value leaves t null, which concatenates as empty text.
			string t = null;
			switch (JaltaroShowType) {
				case 0:
					t = ", " + GlobalTR.Threephase;
					break;
				case 1:
					t = ", " + GlobalTR.Phases;
					break;
				case 2:
					t = ", " + GlobalTR.Tariffs;
					break;
			}
			if (ShowActiveEnergy) {
				// Only the first letter of the value code matters, because GetJaltaroGraf uses it
				// to pick the I, E, L or C data.
				AddJaltaroGraph(report, drr, MN, dr,
					"I3Pc2", "Wh", GlobalTR.Import + t, 
					GH, res, index, JaltaroShowType,
					ref y2, ref y3, ref y4 );

				AddJaltaroGraph(report, drr, MN, dr,
					"E3Pc2", "Wh", GlobalTR.Export + t,
					GH, res, index, JaltaroShowType,
					ref y2, ref y3, ref y4);

			}
			if (ShowReactiveEnergy) {
				AddJaltaroGraph(report, drr, MN, dr ,
					"L3Pc2", "varh", GlobalTR.Inductive + t,
					GH, res, index, JaltaroShowType,
					ref y2, ref y3, ref y4);

				AddJaltaroGraph(report, drr, MN, dr,
					"C3Pc2", "varh", GlobalTR.Capacitive + t,
					GH, res, index, JaltaroShowType,
					ref y2, ref y3, ref y4);
			}
			// lblTxt is null once any graph has been placed in this call or an earlier one, so
			// from then on a page break is added to the master report.
			if (lblTxt == null) {
				MasterReport.Detail.Controls.Add(Report_UT.CreatePageBreak(ref y));
			}
		}
		/// <summary>
		/// When GetJaltaroGraf returns null (all values zero, or an error), nothing is added and
		/// the positions are left unchanged.
		/// </summary>
		private void AddJaltaroGraph(XtraReport_TT report, DeviceReport drr, SmpMeasNameDB MN, DateRange dr,
			string Value, string jednotka, string caption,
			int GH,int res, int index, int JaltaroShowType,
			ref float y2, ref float y3, ref float y4) {
			XRCompressedPictureBox xr;
			using (Image i = GetJaltaroGraf(drr, MN, dr, Value, jednotka, GH, res, index, JaltaroShowType)) {
				if (i == null) { return; }
				xr = new XRCompressedPictureBox(i);
			}
			xr.SizeF = new SizeF(650, (float)GH);
			AddElmCaption(report, ref y2);
			// The first placed graph carries the Graphs heading and the range label. Clearing
			// lblTxt keeps later graphs from repeating them.
			if (lblTxt != null) {
				report.Detail.Controls.Add(Report_UT.CreateLabel(GlobalTR.Graphs, TextAlignment.MiddleCenter, ref y2));
				report.Detail.Controls.Add(Report_UT.CreateLabel(lblTxt, TextAlignment.MiddleCenter, ref y2));
				lblTxt = null;
			}
			xr.LocationFloat = new DevExpress.Utils.PointFloat(0, y2);
			report.Detail.Controls.Add(xr);
			// The caption label is placed at the picture's own top y2 and brought to the front, so
			// it is drawn over the image. y3 is passed for CreateLabel to update.
			XRLabel lbl = Report_UT.CreateLabel(caption, 0, y2, 650, TextAlignment.MiddleCenter, ref y3);
			report.Detail.Controls.Add(lbl);
			lbl.BringToFront();
			// y2 moves the next graph below this one, and y4 accumulates the total height added.
			y2 = y2 + GH;
			y4 = y4 + GH;
		}
		/// <summary>
		/// Converts Wh to kWh with three decimals, so 12345 gives "12.345". Only a finite value
		/// marks presented[typ]; NaN or infinity returns an empty string.
		/// </summary>
		public string ToKwh(float d,int typ) {
			if (float.IsNaN(d)) { return ""; }
			if (float.IsInfinity(d)) { return ""; }
			presented[typ] = true;
			d = d / 1000;
			return d.ToString("0.000");
		}
		/// <summary>
		/// Drops decimals until the text fits in max characters, counting the separator and sign.
		/// For example, 123456789 becomes 123456.789 (10 chars); with max 8 it tries "123456.79" (9
		/// chars), then "123456.8" (8 chars). The final form with no decimals is returned even if
		/// it is still too long.
		/// </summary>
		public string ToKwhM(float d,int max) {
			if (float.IsNaN(d)) { return ""; }
			if (float.IsInfinity(d)) { return ""; }
			d = d / 1000;
			string s = d.ToString("0.000");
			if (s.Length <= max) { return s; }
			s = d.ToString("0.00");
			if (s.Length <= max) { return s; }
			s = d.ToString("0.0");
			if (s.Length <= max) { return s; }
			s = d.ToString("0");
			return s;
		}
		/// <summary>
		/// Adds only finite values and returns NaN when there are none, including when called with
		/// no arguments, so an all-missing set differs from a real zero. For example, (1, NaN, 2)
		/// gives 3 and (NaN) gives NaN.
		/// </summary>
		public float FloatSum(params float[] f) {
			float s = float.NaN;
			for (int i = 0; i < f.Length; i++) {
				if (!(float.IsNaN(f[i])|| float.IsInfinity(f[i]))) {
					if (float.IsNaN(s)) { s = 0; }
					s = s + f[i];
				}
			}
			return s;
		}

		/// <summary>
		/// Renders one graph as an image of height h. Type 0 draws a single series from the fourth
		/// value of the block; type 1 draws three series from the per-phase arrays, and type 2
		/// three series from the tariff arrays. Returns null when every value is zero, or on an
		/// exception, which is logged.
		/// </summary>
		public Image GetJaltaroGraf(DeviceReport drr, SmpMeasNameDB MN, DateRange dr, string Value, string jednotka, int h,
			int resolution,int index,int JaltaroShowType) {
			try {
				ArchDescriptionDB ad = new ArchDescriptionDB(6, MN.identifyDB.Identifycation);
				Graf g = new Graf();
				GrafInfo gInfo = new GrafInfo((DateRange)null);
				CurveData curve = null;
				g.grInfo = gInfo;
				g.ZedGraf.GraphPane.Title.Text = "";
				if (g.ZedGraf.GraphPane.YAxisList.Count > 0) {
					g.ZedGraf.GraphPane.YAxisList.RemoveAt(0);
				}
				int Pocet = 1;
				if (JaltaroShowType > 0) { Pocet = 3; }
				if (drr.Elist.Count == 0) { Pocet = 1; }
				string name = Value;
				if (Pocet == 3) {
					if (JaltaroShowType == 1) {
						name = GlobalTR.Phase + " ";
					} else {
						name = GlobalTR.Tariff + " ";
					}
				}
				// Adds one curve per series. Points are attached later by CurveList index, so the
				// curves must be added in series order.
				for (int i = 0; i < Pocet; i++) {
					curve = new CurveData();
					curve.jednotka = jednotka;
					curve.velicina = name + (i + 1).ToString();
					curve.collectionNum = 2;
					curve.userName = name + (i + 1).ToString();
					g.Graf_Pridat_radu(curve);
				}
				g.ZedGraf.GraphPane.XAxis.Scale.ConvertToLocalTime = false;
				g.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;
				g.ZedGraf.GraphPane.Legend.IsVisible = true;
				g.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;
				g.ZedGraf.GraphPane.XAxis.Title.Text = "";

				// The range starts as entries 1 to 2 and is widened below once the bar spacing is
				// known.
				g.grInfo.selMinTime = drr.Elist[1].Time;
				g.grInfo.minTime = drr.Elist[1].Time;
				g.grInfo.selMaxTime = drr.Elist[2].Time;
				g.grInfo.maxTime = drr.Elist[2].Time;

				// SortedOverlay draws the bars of all series at the same x over one another,
				// ordered by value, instead of side by side.
				g.ZedGraf.GraphPane.BarSettings.Type = BarType.SortedOverlay;

				XPBaseCollection tbl = null;
				List<PointPairList> ppls = new List<PointPairList>();
				if (drr.Elist.Count == 0) {
					tbl = DS.GetRows(MN, ad, dr, 0, session,false,false,false);
					ppls.Add(NactiBodyJALTARO(ref tbl, curve, resolution));
				} else {
					bool prazdne = true;
					double d1 = 0;
					double[] d2 = new double[Pocet];
					for (int i = 0; i < Pocet; i++) {
						ppls.Add(new PointPairList());
					}
					TimeSpan ts = new TimeSpan();
					TimeSpan okraj = new TimeSpan();
					TimeSpan okrajE = new TimeSpan();
					DateTime od = drr.Elist[1].Time;
					DateTime DTODS = drr.Elist[1].Time;
					// Each point sits midway between the previous entry's time and this one's,
					// starting from entry 1. With entry 1 at 0:00, entry 4 at 0:15 and entry 5 at
					// 0:30, the points fall at 0:07:30 and 0:22:30. okraj is the gap between
					// successive midpoints (7.5 min at i=4, 15 min at i=5); okrajE keeps the gap
					// at i=5, and okraj ends with the last one.
					for (int i = 4; i < drr.Elist.Count; i++) {
						ts = drr.Elist[i].Time - od;
						ts = new TimeSpan(ts.Ticks / 2);
						okraj = od + ts - DTODS;
						DTODS = od + ts;
						if (i == 5) { okrajE = okraj; }
						// XDate turns the DateTime into ZedGraph's numeric date for the x value.
						d1 = new XDate(od + ts);
						od = drr.Elist[i].Time;
						// Type 0 takes the fourth value of the block, 3 + index. Types 1 and 2
						// take three values starting at index.
						if (Pocet == 1) {
							if (Value[0] == 'I') { d2[0] = drr.Elist[i].I[3 + index]; }
							if (Value[0] == 'E') { d2[0] = drr.Elist[i].E[3 + index]; }
							if (Value[0] == 'L') { d2[0] = drr.Elist[i].L[3 + index]; }
							if (Value[0] == 'C') { d2[0] = drr.Elist[i].C[3 + index]; }
							ppls[0].Add(d1, d2[0], "");
							// prazdne stays true only if every value is zero; a NaN counts as
							// non-zero.
							if (d2[0] != 0) { prazdne = false; }
						} else {
							if (JaltaroShowType == 1) {
								for (int l = 0; l < Pocet; l++) {
									if (Value[0] == 'I') { d2[l] = drr.Elist[i].I[l+index]; }
									if (Value[0] == 'E') { d2[l] = drr.Elist[i].E[l + index]; }
									if (Value[0] == 'L') { d2[l] = drr.Elist[i].L[l + index]; }
									if (Value[0] == 'C') { d2[l] = drr.Elist[i].C[l + index]; }
									ppls[l].Add(d1, d2[l], "");
									if (d2[l] != 0) { prazdne = false; }
								}
							} else {
								for (int l = 0; l < Pocet; l++) {
									if (Value[0] == 'I') { d2[l] = drr.Elist[i].It[l + index]; }
									if (Value[0] == 'E') { d2[l] = drr.Elist[i].Et[l + index]; }
									if (Value[0] == 'L') { d2[l] = drr.Elist[i].Lt[l + index]; }
									if (Value[0] == 'C') { d2[l] = drr.Elist[i].Ct[l + index]; }
									ppls[l].Add(d1, d2[l], "");
									if (d2[l] != 0) { prazdne = false; }
								}
							}
						}
					}
					// Pads the range by half a gap at each end: with a 15-minute gap, that is 7.5
					// minutes before entry 1 and after entry 2. With exactly five entries the loop
					// never reaches i=5, so okrajE stays zero and the start gets no padding.
					if (prazdne) { return null; }
					g.grInfo.selMinTime = drr.Elist[1].Time - new TimeSpan(okrajE.Ticks / 2);
					g.grInfo.minTime = drr.Elist[1].Time - new TimeSpan(okrajE.Ticks / 2);
					g.grInfo.selMaxTime = drr.Elist[2].Time + new TimeSpan(okraj.Ticks / 2);
					g.grInfo.maxTime = drr.Elist[2].Time + new TimeSpan(okraj.Ticks / 2);
				}
				for (int i = 0; i < Pocet; i++) {
					 // Series i gets point list i; for type 0 only CurveList[0] is filled.
					 g.ZedGraf.GraphPane.CurveList[i].Points = ppls[i]; 
				}
				g.BorderStyle = System.Windows.Forms.BorderStyle.None;
				g.ZedGraf.BorderStyle = System.Windows.Forms.BorderStyle.None;

				g.ZedGraf.GraphPane.XAxis.Scale.MinAuto = true;
				g.ZedGraf.GraphPane.XAxis.Scale.MaxAuto = true;
				g.ZedGraf.GraphPane.AxisChange();
				g.LimitScale();
				g.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;
				g.ZedGraf.Refresh();
				g.ZedGraf.GraphPane.Border.IsVisible = false;
				g.Height = h;
				// A single series is drawn without a legend.
				if (Pocet != 3) { g.ZedGraf.GraphPane.Legend.IsVisible = false; }
				g.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;
				// AxisChange and Refresh are repeated after the height is set, and the image is
				// rendered only after that.
				g.ZedGraf.GraphPane.AxisChange();
				g.ZedGraf.Refresh();
				// The image is taken before the Graf is disposed. The caller owns the image and
				// disposes it.
				Image i1 = g.ZedGraf.ImageRender();
				g.Dispose();
				return i1;
			} catch (Exception e) {
				LogFnc.LogDebug(e, "GetJaltaroGraf", 6047);
				return null;
			}
		}
		#endregion[JALTARO]
	}
}
