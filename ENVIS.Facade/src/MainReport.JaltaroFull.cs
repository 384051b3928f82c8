/*
 * Builds the energy-consumption part of the main report from the Jaltaro archive values of the
 * devices in listD. JaltaroAddResume must run first: it fills each device's Elist and Sets, adds a
 * summary table with one row per device or per enabled feeder set, and leaves y and Ry positioned
 * for what follows. JaltaroAddDetails then reuses that stored Elist and Sets for a single device
 * and adds its detail tables through CreatePhaseTable or Create3PhaseTable. Values for feeder set
 * l sit at index 3 + l*4 of the I, E, L and C arrays. y and Ry are layout cursors shared by every
 * step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using static ENVIS.Facade.PrumerneHodnoty;
using QUADETOR.GUILib;

using DevExpress.XtraReports.UI;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Structures;
using GL = global::Resources.GlobalTR;

namespace ENVIS.Facade
{
	public partial class MainReport
	{
		/// <summary>
		/// Returns the summary caption label. It returns null when every device is UniArch, when
		/// cancellation is requested, or when no device has enough data; in the last case a message
		/// is also added to errsMsgs. isOld becomes true as soon as any non-UniArch device is
		/// found.
		/// </summary>
		public DevExpress.XtraReports.UI.XRLabel JaltaroAddResume(out bool isOld, List<string> errsMsgs)
		{
			XRLabel res = null;
			bool[] sets;
			DeviceReport drr;
			// Starts at 1 for the header row. Each device with more than four Elist entries adds
			// one row, or one row per true flag in its Sets, so Sets {true,false,true} adds 2.
			int rows = 1;
			int cnt = listD.Count;
			isOld = false;
			List<PrumerneHodnoty.JaltaroValues> ellist;
			for (int i = 0; i < cnt; i++)
			{
				drr = listD[i];
                // UniArch devices get Elist set to null, so both passes below skip them and
                // JaltaroAddDetails returns early for them.
                if (((SmpIdentify)drr.MN.identifyDB).IsUniArch)
				{
					drr.Elist = null;
					continue;
				}
				isOld = true;
				drr.Elist = PrumerneHodnoty.CreateElist(DS, session, listD[i], JaltaroDS, MaxRow, Interval, out sets);
				ellist = drr.Elist;
				// Cancellation is checked after this device's Elist is built, so devices already
				// handled keep their Elist.
				if (pr != null && pr.bw.CancellationPending) { return null; }
				drr.Sets = sets;
				if (ellist != null && ellist.Count > 4)
				{
					if (drr.Sets == null)
						rows++;
					else
						foreach (bool b in drr.Sets)
							if (b) rows++;
				}
			}
			if (!isOld)
            {
				return null;
            }
			if (rows == 1)
            {
				errsMsgs.Add(GL.EnergyConsumption + "\r\n" + GL.ThereIsNoRequiredDataToCreateReport);
            }
            else
            {
				MasterReport.Detail.Controls.Add(Report_UT.CreatePageBreak(ref y));
				Ry = 0;
				res = Report_UT.CreateLabel(GL.EnergyConsumption, TextAlignment.MiddleCenter, ref y);
				MasterReport.AddLabelBM(res, null);

				// Collects the smallest and largest summary value (Elist entry 3) of each energy
				// kind across devices, so that one unit prefix per column can be chosen.
				float maxI = float.MinValue,
					maxE = float.MinValue,
					maxL = float.MinValue,
					maxC = float.MinValue;
				float minI = float.MaxValue,
					minE = float.MaxValue,
					minL = float.MaxValue,
					minC = float.MaxValue;
				for (int j = 0; j < cnt; j++)
				{
					drr = listD[j];
					ellist = drr.Elist;
					if (ellist != null && ellist.Count >= 5)
					{
						PrumerneHodnoty.JaltaroValues el = ellist[3];
						sets = drr.Sets;
						if (sets == null)
						{
							QUADETORConvert.GetMinMax(el.I[3], ref minI, ref maxI);
							QUADETORConvert.GetMinMax(el.E[3], ref minE, ref maxE);
							QUADETORConvert.GetMinMax(el.L[3], ref minL, ref maxL);
							QUADETORConvert.GetMinMax(el.C[3], ref minC, ref maxC);
						}
						else
						{
							int L = sets.Length;
							for (int l = 0; l < L; l++)
							{
								if (sets[l])
								{
									QUADETORConvert.GetMinMax(el.I[3 + l * 4], ref minI, ref maxI);
									QUADETORConvert.GetMinMax(el.E[3 + l * 4], ref minE, ref maxE);
									QUADETORConvert.GetMinMax(el.L[3 + l * 4], ref minL, ref maxL);
									QUADETORConvert.GetMinMax(el.C[3 + l * 4], ref minC, ref maxC);
								}
							}
						}
						// The minimum is negated and the larger of it and the maximum is kept as
						// the magnitude the prefix is picked from; for example min -5000 and max
						// 2000 give maxI 5000. With no value seen, both become 0.
						if (minI == float.MaxValue)
						{
							minI = 0;
							maxI = 0;
						}
						else
						{
							minI = -minI;
							if (minI > maxI) maxI = minI;
						}
						if (minE == float.MaxValue)
						{
							minE = 0;
							maxE = 0;
						}
						else
						{
							minE = -minE;
							if (minE > maxE) maxE = minE;
						}
						if (minL == float.MaxValue)
						{
							minL = 0;
							maxL = 0;
						}
						else
						{
							minL = -minL;
							if (minL > maxL) maxL = minL;
						}
						if (minC == float.MaxValue)
						{
							minC = 0;
							maxC = 0;
						}
						else
						{
							minC = -minC;
							if (minC > maxC) maxC = minC;
						}
					}

				}
				double
					scaleI = 1,
					scaleE = 1,
					scaleL = 1,
					scaleC = 1;
				// GetPrefixUnit returns the prefixed unit shown in the column header and sets the
				// matching scale, which is later multiplied into each value so the cells agree
				// with the header.
				string
					maxIn = " [" + QUADETORConvert.GetPrefixUnit("Wh", maxI, ref scaleI) + "]",
					maxEx = " [" + QUADETORConvert.GetPrefixUnit("Wh", maxE, ref scaleE) + "]",
					maxLi = " [" + QUADETORConvert.GetPrefixUnit("varh", maxL, ref scaleL) + "]",
					maxCa = " [" + QUADETORConvert.GetPrefixUnit("varh", maxC, ref scaleC) + "]";
				var rep = new Report_UT(rows, 6, 3.3f);
				tab = rep.Table;
				rep.SetText(0, GL.Device, GL.Import + maxIn, GL.Export + maxEx, GL.Inductive + maxLi, GL.Capacitive + maxCa, "Cos \u03C6");
				// addRow holds the number of extra 13.5-unit text lines each table row needs, and
				// the header row gets one. rows is reused from here on as the index of the next
				// row to fill.
				int[] addRow = new int[rows];
                addRow[0] = 1;
                rows = 1;
                for (int i = 0; i < cnt; i++)
                {
                    drr = listD[i];
                    ellist = drr.Elist;
                    if (ellist != null && ellist.Count >= 5)
                    {
                        JaltaroValues el = ellist[3];
                        sets = drr.Sets;
                        el.CalcCos();
                        if (sets == null)
                        {
                            // Entry 0 having I[3] equal to 1 marks the values as estimated, which
                            // costs one more text line for the estimate label.
                            bool est = ellist[0].I[3] == 1;
                            string name = drr.MN.MeasurementPath;
                            // Counts one line per started 43 characters of the path, plus one (two
                            // when estimated); a 50-character path gives (50+42)/43 = 2, then 3
                            // without an estimate.
                            addRow[rows] = (name.Length + 42) / 43 + (est ? 2 : 1);
                            name += "                                                                                (" + drr.ar.timeS.ToLocalTime().ToString(F) + "-" + drr.ar.timeE.ToLocalTime().ToString(F) + ")"
                                    + (est ? "        (" + GL.Estimated + ")" : "");
                            SetTextElm(rep, rows, name, el.I[3] * scaleI, el.E[3] * scaleE, el.L[3] * scaleL, el.C[3] * scaleC);
                            rep.Table.Rows[rows].Cells[5].Text = el.Cos[3].ToString();
                            rows++;
                        }
                        else
                        {
                            bool first = true;
                            int L = sets.Length;
                            // Each enabled set gets its own row. Only the first one carries the
                            // path, time range, estimate mark and extra lines; later rows keep
                            // addRow 0 and show just the feeder number.
                            for (int l = 0; l < L; l++)
                            {
                                if (sets[l])
                                {
                                    int m = 3 + l * 4;
                                    string name;
                                    if (first)
                                    {
                                        bool est = ellist[0].I[3] == 1;
                                        name = drr.MN.MeasurementPath;
                                        addRow[rows] = (name.Length + 42) / 43 + (est ? 2 : 1);
                                        name += "                                                                                (" + drr.ar.timeS.ToLocalTime().ToString(F) + "-" + drr.ar.timeE.ToLocalTime().ToString(F) + ")"
                                                + "        " + (l + 1) + "." + GL.Feeder;
                                        if (est) name += " (" + GL.Estimated + ")";
                                    }
                                    else
                                        name = (l + 1) + "." + GL.Feeder;
                                    SetTextElm(rep, rows, name, el.I[m] * scaleI, el.E[m] * scaleE, el.L[m] * scaleL, el.C[m] * scaleC);
                                    rep.Table.Rows[rows].Cells[5].Text = el.Cos[m].ToString();
                                    first = false;
                                    rows++;
                                }
                            }
                        }
                    }
                }
				// Rows get a fixed height of 22 plus their extra lines and cannot grow, so the
				// table height is raised by the same total to keep the y advance below correct.
				float addHeight = 0;
				for (int j = 0; j < rows; j++)
				{
					addHeight += addRow[j] * 13.5f;
				}

                tab.HeightF += addHeight;
                for (int j = 0; j < rows; j++)
				{
					tab.Rows[j].HeightF = 22 + addRow[j]*13.5f;
					tab.Rows[j].CanGrow = false;
					foreach (XRTableCell cell in tab.Rows[j].Cells)
						cell.CanGrow = false;
				}
				y += 10;
				rep.Table.LocationFloat = new PointFloat(0, y);
				y += rep.Table.SizeF.Height + 5;
				MasterReport.Detail.Controls.Add(rep.Table);
			}
			// Ry tracks the vertical position used by JaltaroAddDetails. Below 500, a 50-unit gap is
			// added; otherwise a page break starts the details on a new page.
			if (y < 500)
			{
				y += 50;
				Ry = y;
			}
			else
			{
				Ry = y;
				MasterReport.Detail.Controls.Add(Report_UT.CreatePageBreak(ref y));
			}
			return res;
		}

		/// <summary>
		/// Adds the pending record caption only above the first detail section; clearing the text
		/// stops later calls from repeating it.
		/// </summary>
		private void AddElmCaption(XtraReport_TT report, ref float y)
		{
			if (lblJaltaroRecordTxt != null)
			{
				report.AddLabelBM(Report_UT.CreateLabel(lblJaltaroRecordTxt, TextAlignment.MiddleCenter, ref y), elmLabel);
				lblJaltaroRecordTxt = null;
			}
		}

		/// <summary>
		/// Adds the detail section for one device from the Elist stored by JaltaroAddResume. set is
		/// the feeder block handed to the table builders.
		/// </summary>
		public void JaltaroAddDetails(DeviceReport drr, DateRange dr, int set)
		{
			if (dr == null) return;
			if (drr.Elist == null) return;
			if (drr.Elist.Count < 5) return;
			// Draws nothing when none of the phase, tariff and 3-phase views is on, or when
			// neither active nor reactive energy is on.
			if (!ShowPhases && !ShowTariffs && !Show3Phase || !ShowActiveEnergy && !ShowReactiveEnergy) return;
			// A section that would start below 500 on the page begins on a new page instead.
			if (Ry > 500)
			{
				MasterReport.Detail.Controls.Add(Report_UT.CreatePageBreak(ref y));
				Ry = 0;
			}
			AddElmCaption(MasterReport, ref y);
			MasterReport.Detail.Controls.Add(Report_UT.CreateLabel(GL.DetailedElectricityMeterReadings + (drr.Elist[0].I[3] == 1 ? "- " + GL.Estimated : ""), TextAlignment.MiddleCenter, ref y));

			var archive = drr.GetArchive(SmpArchiveTypes.Jaltaro);
			XRLabel sub = Report_UT.CreateLabel("time", TextAlignment.MiddleCenter, ref y);
			MasterReport.Detail.Controls.Add(sub);
			List<JaltaroValues> el = drr.Elist;
			// Entries 1 and 2 supply the start and end of the time range, and entry 0 supplies the
			// caption suffix.
			sub.Text = el[1].Time.ToString(F) + " - " + el[2].Time.ToString(F) + el[0].Caption;
			int cnt = drr.Elist.Count;
			// With exactly five entries the count drops to four, so the table builders get a count
			// that leaves out entry 4.
			if (cnt == 5) cnt--;
			if (ShowPhases)
			{
				if (ShowActiveEnergy)
					CreatePhaseTable(el, true, true, Show3Phase, set, cnt);
				if (ShowReactiveEnergy)
					CreatePhaseTable(el, true, false, Show3Phase, set, cnt);
			}
			if (ShowTariffs)
			{
				if (ShowActiveEnergy)
					CreatePhaseTable(el, false, true, Show3Phase, set, cnt);
				if (ShowReactiveEnergy)
					CreatePhaseTable(el, false, false, Show3Phase, set, cnt);
			}
			// The 3-phase table is drawn only when it is the only view selected.
			if (Show3Phase && !ShowPhases && !ShowTariffs)
				Create3PhaseTable(el, ShowActiveEnergy, ShowReactiveEnergy, set, cnt);

			MasterReport.Detail.Controls.Add(Report_UT.CreatePageBreak(ref y));
		}
		private void SetTextElm(Report_UT table, int row, int max, string caption, params float[] values)
		{
			int cnt = values.Length;
			string[] vals = new string[cnt + 1];
			vals[0] = caption;
			for (int i = 0; i < cnt; i++)
				vals[i + 1] = ToKwhM(values[i], max);
			table.SetText(row, vals);
		}
		/// <summary>
		/// Writes caption to column 0 and each value, rounded to GridFunctions.Digits, to the
		/// following columns of the row; callers pass values already multiplied by the column
		/// scale.
		/// </summary>
		private void SetTextElm(Report_UT table, int row, string caption, params double[] values)
		{
			int cnt = values.Length;
			string[] vals = new string[cnt + 1];
			vals[0] = caption;
			for (int i = 0; i < cnt; i++)
				vals[i + 1] = QUADETORConvert.DoubleToString(values[i], GridFunctions.Digits);
			table.SetText(row, vals);
		}

		/// <summary>
		/// Builds the 3-phase table for feeder block set. A two-row header goes into the page
		/// header of a sub-report, and one data row per Elist entry 1 to cnt-1 goes into its detail
		/// band.
		/// </summary>
		private void Create3PhaseTable(List<JaltaroValues> data, bool Active, bool Reactive, int set, int cnt)
		{
			// Block set starts at 3 + 4*set, so set 1 reads index 7, the same indexing the summary
			// uses.
			int setShift = 3 + 4 * set; ;
			float w = 1.3f;
			// Column 0 holds the time, and each selected energy kind adds two columns.
			int cols = 1;
			List<string> caption = new List<string>();
			List<string> subCaption = new List<string>();
			caption.Add(null);
			subCaption.Add(GL.Time);
			JaltaroValues el;
			float maxI = float.MinValue,
				maxE = float.MinValue,
				maxL = float.MinValue,
				maxC = float.MinValue;
			float minI = float.MaxValue,
				minE = float.MaxValue,
				minL = float.MaxValue,
				minC = float.MaxValue;
			double scaleI = 1,
				scaleE = 1,
				scaleL = 1,
				scaleC = 1;
			if (Active)
			{
				// Only entries from index 4 onward decide the unit prefix, although the scale is
				// also applied to entries 1 to 3.
				for (int i = 4; i < cnt; i++)
				{
					el = data[i];
					QUADETORConvert.GetMinMax(el.I[setShift], ref minI, ref maxI);
					QUADETORConvert.GetMinMax(el.E[setShift], ref minE, ref maxE);
				}
				if (minI == float.MaxValue)
				{
					minI = 0;
					maxI = 0;
				}
				else
				{
					minI = -minI;
					if (minI > maxI) maxI = minI;
				}
				if (minE == float.MaxValue)
				{
					minE = 0;
					maxE = 0;
				}
				else
				{
					minE = -minE;
					if (minE > maxE) maxE = minE;
				}
				caption.Add(GL.Active_EL);
				subCaption.Add(GL.Import + " [" + QUADETORConvert.GetPrefixUnit("Wh", maxI, ref scaleI) + "]");
				subCaption.Add(GL.Export + " [" + QUADETORConvert.GetPrefixUnit("Wh", maxE, ref scaleE) + "]");

				cols += 2;
			}
			if (Reactive)
			{
				for (int i = 4; i < cnt; i++)
				{
					el = data[i];
					QUADETORConvert.GetMinMax(el.L[setShift], ref minL, ref maxL);
					QUADETORConvert.GetMinMax(el.C[setShift], ref minC, ref maxC);
				}
				if (minL == float.MaxValue)
				{
					minL = 0;
					maxL = 0;
				}
				else
				{
					minL = -minL;
					if (minL > maxL) maxL = minL;
				}
				if (minC == float.MaxValue)
				{
					minC = 0;
					maxC = 0;
				}
				else
				{
					minC = -minC;
					if (minC > maxC) maxC = minC;
				}
				caption.Add(GL.Reactive);
				subCaption.Add(GL.Inductive + " [" + QUADETORConvert.GetPrefixUnit("varh", maxL, ref scaleL) + "]");
				subCaption.Add(GL.Capacitive + " [" + QUADETORConvert.GetPrefixUnit("varh", maxC, ref scaleC) + "]");
				cols += 2;
			}
			// Returns without output when neither energy kind is selected. With only one kind
			// (three columns) the width factor drops from 1.3 to 1.
			if (cols < 2) return;
			if (cols == 3) w = 1;
			float tabY = 0;
			var bgTT = Report_UT.AddReport(MasterReport, true, false, ref y);
			var bg = bgTT.PageHeader;
			Report_UT tab = new Report_UT(2, cols, 650, true, w, Report_UT.HeaderColor, TextAlignment.MiddleCenter, 2, 2);
			foreach (XRTableCell cell in tab.Table.Rows[1].Cells)
			{
				cell.BackColor = Report_UT.HeaderColor;
				cell.Font = Report_UT.font;
			}
			// The corner cell above the Time column is transparent and bordered only on its right
			// and bottom.
			tab.Table.Rows[0].Cells[0].Borders = BorderSide.Right | BorderSide.Bottom;
			tab.Table.Rows[0].Cells[0].BackColor = Color.Transparent;
			// Merges each pair of energy columns in the top row from the right; with five columns
			// it merges 3–4, then 1–2, which matches the three caption entries.
			for (int i = cols - 1; i > 0; i -= 2)
				tab.MergeCells(0, i - 1, i);
			tab.SetText(0, caption.ToArray());
			tab.SetText(1, subCaption.ToArray());

			bg.Controls.Add(tab.Table);

			// Holds cnt-1 data rows, so entry i is written to row i-1.
			tab = new Report_UT(cnt - 1, cols, 650, false, w, Report_UT.HeaderColor);
			tab.Table.LocationFloat = new PointFloat(0, tabY);
			tabY += tab.Table.SizeF.Height + 5;
			bgTT.Detail.Controls.Add(tab.Table);
			// The outer else covers the reactive-only case, since the method has already returned
			// when neither kind is selected.
			if (Active)
			{
				if (Reactive)
				{
					for (int i = 1; i < cnt; i++)
					{
						el = data[i];
						SetTextElm(tab, i - 1, el.Caption, el.I[setShift] * scaleI, el.E[setShift] * scaleE, el.L[setShift] * scaleL, el.C[setShift] * scaleC);
					}
				}
				else
				{
					for (int i = 1; i < cnt; i++)
					{
						el = data[i];
						SetTextElm(tab, i - 1, el.Caption, el.I[setShift] * scaleI, el.E[setShift] * scaleE);
					}
				}
			}
			else
			{
				for (int i = 1; i < cnt; i++)
				{
					el = data[i];
					SetTextElm(tab, i - 1, el.Caption,el.L[setShift] * scaleL, el.C[setShift] * scaleC);
				}
			}
			// When the table has more than two rows, its first three rows (entries 1 to 3) are
			// highlighted.
			if (tab.Table.Rows.Count > 2)
			{
				Color HL = Color.FromArgb(200, 200, 255);
				for (int i = 0; i < tab.Table.Rows[0].Cells.Count; i++)
				{
					tab.Table.Rows[0].Cells[i].BackColor = HL;
					tab.Table.Rows[1].Cells[i].BackColor = HL;
					tab.Table.Rows[2].Cells[i].BackColor = HL;
				}
			}
			// Ry advances by the data table height and is then reduced modulo the page height,
			// keeping it below one page for the next page-break check.
			Ry += tabY;
			Ry %= Report_UT.PageHeight;
		}
	}
}
