// Event handlers of the calibration form's designer (first third: calibrator output, constants page, F4 calibration, EMI, box labels, SMP/SIMON, Novar constants, Comar, PA).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using DevExpress.Export.Xl;
using DevExpress.XtraEditors;

using ENVIS.Facade;
using QUADETOR;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.Calibrators;
using QUADETOR.Structures.Novar;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Types.MM;

namespace ENVIS.Daq
{
	public partial class TesterCalibrationForm : DevExpress.XtraEditors.XtraForm
	{
		#region Protokol (single device)

		/// <summary>
		/// The points of the single-device protocol (CreateProtokol2_DoWork) are done: the results ini, the constants and
		/// the PDF go to the output folder as the parallel protocol writes them (CPCalibrate.Protokol).
		/// </summary>
		private void TesterCalibrationForm_RunWorkerCompleted2(object sender, RunWorkerCompletedEventArgs e)
		{
			CalibratorsBasic.ETyp_Kalibratoru k = CalibratorsBasic.Globls.TypKalibratoru;
			string stand0 = k == CalibratorsBasic.ETyp_Kalibratoru.Fluke ? "Fluke 6100A, SN: 984958191" : (k == CalibratorsBasic.ETyp_Kalibratoru.MET ? "Meatest M133" :
				(k == CalibratorsBasic.ETyp_Kalibratoru.MET_133C ? "Meatest M133C, SN: 557101" : "MEATEST M-140, SN: 410501"));
			string typ = bINItoPDF ? Path.GetFileNameWithoutExtension(tRVstupni.Text) : devM.ident.Identifycation.GetDeviceTypeString(true);
			string prefixname = bINItoPDF ? typ : devM.ident.DeviceNo.ToString() + "_" + typ;
			string tc = Path.Combine(tRVystupni.Text, QUADETORConvert.CorrectFileName(typ, '_'));
			System.Globalization.CultureInfo currentCult = Thread.CurrentThread.CurrentUICulture;
			Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(cProtokolJazyk.SelectedIndex == 1 ? "cs-CZ" : "en-US");
			MeasProtocol mpp;
			if (bINItoPDF)
				mpp = new MeasProtocol(dataini.MeasureName, dataini.Time, dataini.Temperature, dataini.CalibratorName, dataini.WorkerName);
			else
			{
				string fw = devM.uni != null ? devM.uni.GetValue<string>(1, "ProjectVersion", "0") + "." + devM.uni.GetValue<int>(1, "SoftwareVersion", 0).ToString()
					: (((devM.ident.SoftwareVersion >> 14) == 0) ? "0.9.0." : "1.0.0.") + (devM.ident.SoftwareVersion & 0x3fff).ToString();
				string calibname = string.Format("{0}; SN: {1}; FW: {2}", devM.ident.IdentifyStringL, devM.ident.DeviceNo, fw);
				CreateINIFile(Zapamatuj.GetUniqueFileName(tc, prefixname, "ini"), ReportList, calibname, DateTime.Now, tRTeplota.Text, stand0, tRMeril.Text);
				UniversalConstants uc = devM.GetUniversalConstants() as UniversalConstants;
				SaveToFile(devM, uc, Zapamatuj.GetUniqueFileName(tc, prefixname, uc == null ? "UNDEFINED" : uc.GetType().Name));
				mpp = new MeasProtocol(calibname, DateTime.Now, tRTeplota.Text, stand0, tRMeril.Text);
				if (devM.uni != null)
				{
					int ic = devM.uni.GetConfIC("Install");
					int ct = devM.uni.GetValue<int>(ic, "cType", 0);
					mpp.Info2 = true;
					mpp.Fnom = devM.uni.GetValue<float>(ic, "Fnom", 50).ToString() + " Hz";
					mpp.Unom = devM.uni.GetValue<float>(ic, "Unom", 230).ToString() + " V";
					mpp.Pnom = (devM.uni.GetValue<float>(ic, "Pnom", 1000) / 1000.0f).ToString() + " KW";
					mpp.ConT = ct >= 0 && ct <= 5 ? new string[] { "1Y", "2Y", "3Y", "3D", "3A", "4Y" }[ct] : "3Y";
				}
			}

			// One table a quantity, the first point of each nominal value (as CPCalibrate.Protokol); calibrators that
			// leave out the asymmetric and unbalance points have no rows of them.
			bool unbincalib = cmk.basicCalib || cmk.fluke || cPphase.SelectedIndex == 1;
			Func<CprValues, bool> isU = p => (p.Val == CprValues.EVal.U || p.Val == CprValues.EVal.UI) && p.U > 0;
			Func<CprValues, bool> isI = p => (p.Val == CprValues.EVal.I || p.Val == CprValues.EVal.UI) && p.I > 0;
			Action<MPTableVals, float, float[], float, string, CprValues> row = (tb, def, v, lim, round, p) =>
				tb.rows.Add(new MPTableRow("", def, v[0], R1phase ? float.NaN : v[1], R1phase ? float.NaN : v[2], def - lim, def + lim, round, p.Nesym > 0));
			MPTableVals t = null;
			for (int i = 0; i < ReportList.Count; i++)
				if (isU(ReportList[i]) && !(unbincalib && ReportList[i].Nesym > 0) && !ReportList.GetRange(0, i).Exists(p => isU(p) && p.U == ReportList[i].U))
					row(t = t ?? mpp.AddValTable(Resources.GlobalTR.Voltage + " [V]"), ReportList[i].U, ReportList[i].ValuesU, ReportList[i].LimitU, "0.00", ReportList[i]);
			t = null;
			foreach (CprValues p in ReportList.FindAll(p => !unbincalib && p.Val == CprValues.EVal.Unb && p.U > 0))
				row(t = t ?? mpp.AddValTable("Unbalance [%]"), p.UtolRel, new float[] { p.ValuesU[0], float.NaN, float.NaN }, p.UtolAbs, "0.00", p);
			t = null;
			for (int i = 0; i < ReportList.Count; i++)
				if (isI(ReportList[i]) && !ReportList.GetRange(0, i).Exists(p => isI(p) && p.I == ReportList[i].I))
					row(t = t ?? mpp.AddValTable(Resources.GlobalTR.Current_EL + " [A]"), ReportList[i].I, ReportList[i].ValuesI, ReportList[i].LimitI,
						Math.Abs(ReportList[i].I) > 1000 ? "0.0" : (Math.Abs(ReportList[i].I) > 100 ? "0.00" : (Math.Abs(ReportList[i].I) > 10 ? "0.000" : "0.0000")), ReportList[i]);
			foreach (CprValues.EVal pq in new CprValues.EVal[] { CprValues.EVal.P, CprValues.EVal.Q })
			{
				t = null;
				foreach (CprValues p in ReportList.FindAll(p => p.Val == pq && p.U > 0))
				{
					float def = p.I * p.U * (float)(pq == CprValues.EVal.P ? Math.Cos(p.Fi / 180.0 * Math.PI) : Math.Sin(-p.Fi / 180.0 * Math.PI));
					row(t = t ?? mpp.AddValTable(pq == CprValues.EVal.P ? Resources.GlobalTR.ActivePower + " [W]" : Resources.GlobalTR.ReactivePower + " [var]"), def, p.ValuesI, p.LimitI, Math.Abs(def) >= 1000.0 ? "0" : "0.00", p);
					t.rows[t.rows.Count - 1].Val += " [PF=" + Math.Cos(p.Fi / 180.0 * Math.PI).ToString("0.0") + "]";
				}
			}
			// Harmonics: the Fluke gave the orders 3, 9, 19, 31, 47, the Meatest the 19th only (column 2).
			string[] he = { "3", "9", "19", "31", "47" };
			foreach (CprValues.EVal h in new CprValues.EVal[] { CprValues.EVal.HarmU, CprValues.EVal.HarmI })
			{
				t = null;
				foreach (CprValues p in ReportList.FindAll(p => p.Val == h))
				{
					float def = (h == CprValues.EVal.HarmU ? p.U : p.I) / 10.0f;
					for (int c = cmk.fluke ? 0 : 2; c < (cmk.fluke ? 5 : 3); c++)
					{
						row(t = t ?? mpp.AddValTable(h == CprValues.EVal.HarmU ? "Harmonics U [V]" : "Harmonics I [A]"), def, new float[] { p.ValuesH[0, c], p.ValuesH[1, c], p.ValuesH[2, c] }, p.Limit(def),
							Math.Abs(def) >= 1000.0 ? "0" : (h == CprValues.EVal.HarmU ? "0.000" : "0.0000"), p);
						t.rows[t.rows.Count - 1].Val = "[" + he[c] + "] " + t.rows[t.rows.Count - 1].Val;
					}
				}
			}

			string pdf = Zapamatuj.GetUniqueFileName(tc, prefixname, "pdf");
			if (mpp.CreatePDF(pdf, null))
				EnvisFacade.Instance.ExecuteModule(pdf, null);
			Thread.CurrentThread.CurrentUICulture = currentCult;
		}

		#endregion

		#region Meatest page - Output

		/// <summary>
		/// Points (U, I) of the Output group's sequence (ADD, CLR, Save, Load) and the one the arrows stand on.
		/// </summary>
		private List<float[]> lCO = new List<float[]>();
		private int iCO = -1;

		private void bCOS_Click(object sender, EventArgs e)
		{
			ConnectToMeatest();
			MeatestNewKalibrator.Gvalues.Phase3 = cCalib3F.Checked;
			CalibratorsBasic.SetValues(50f, Zapamatuj.ToFloat(tCOU.Text), Zapamatuj.ToFloat(tCOI.Text));
		}

		private void bCOon_Click(object sender, EventArgs e)
		{
			// The output command the drivers switch it off with (Vypni), turned on.
			ConnectToMeatest();
			CalibratorsBasic.Comunicate(CalibratorsBasic.Globls.TypKalibratoru == CalibratorsBasic.ETyp_Kalibratoru.Fluke ? "OUTPut ON" : "OUTP:STAT ON");
		}

		private void bCOoff_Click(object sender, EventArgs e)
		{
			CalibratorsBasic.Vypni();
		}

		private void bAC_Click(object sender, EventArgs e)
		{
			CalibratorsBasic.SetAC();
		}

		private void bDC_Click(object sender, EventArgs e)
		{
			CalibratorsBasic.SetDC();
		}

		private void bCadd_Click(object sender, EventArgs e)
		{
			lCO.Add(new float[] { Zapamatuj.ToFloat(tCOU.Text), Zapamatuj.ToFloat(tCOI.Text) });
		}

		private void bCclr_Click(object sender, EventArgs e)
		{
			lCO.Clear();
			iCO = -1;
		}

		/// <summary>
		/// Sets point n of the sequence on the calibrator (the arrows).
		/// </summary>
		private void SetCO(int n)
		{
			if (n < 0 || n >= lCO.Count)
				return;
			iCO = n;
			tCOU.Text = lCO[n][0].ToString();
			tCOI.Text = lCO[n][1].ToString();
			bCOS_Click(null, null);
		}

		private void bCONext_Click(object sender, EventArgs e)
		{
			SetCO(iCO + 1);
		}

		private void bCOPrev_Click(object sender, EventArgs e)
		{
			SetCO(iCO - 1);
		}

		private void bCStart_Click(object sender, EventArgs e)
		{
			// Every point of the sequence for "time" seconds; Stop (or the report panel's Stop) ends it.
			ConnectToMeatest();
			MeatestNewKalibrator.Gvalues.Phase3 = cCalib3F.Checked;
			float[][] body = lCO.ToArray();
			int t = (int)(Zapamatuj.ToFloat(tCtime.Text) * 1000);
			KRP.StartBW("Output", delegate
			{
				for (int i = 0; i < body.Length && !KRP.bw.CancellationPending; i++)
				{
					KRP.Report.AddAction(string.Format("{0} V  {1} A", body[i][0], body[i][1]));
					CalibratorsBasic.SetValues(50f, body[i][0], body[i][1]);
					Thread.Sleep(t);
				}
				CalibratorsBasic.Vypni();
			});
		}

		private void bCstop_Click(object sender, EventArgs e)
		{
			KRP.StopBW();
		}

		private void bCSave_Click(object sender, EventArgs e)
		{
			SaveFileDialog d = new SaveFileDialog();
			if (d.ShowDialog() == DialogResult.OK)
				File.WriteAllLines(d.FileName, lCO.ConvertAll(p => p[0].ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + p[1].ToString(System.Globalization.CultureInfo.InvariantCulture)).ToArray());
		}

		private void bCload_Click(object sender, EventArgs e)
		{
			OpenFileDialog d = new OpenFileDialog();
			if (d.ShowDialog() != DialogResult.OK)
				return;
			bCclr_Click(sender, e);
			foreach (string s in File.ReadAllLines(d.FileName))
				if (s.Contains(";"))
					lCO.Add(new float[] { Zapamatuj.ToFloat(s.Split(';')[0]), Zapamatuj.ToFloat(s.Split(';')[1]) });
		}

		private void bCalibratorForm_Click(object sender, EventArgs e)
		{
			// The calibrator panel of the form in a window of its own.
			XtraForm f = new XtraForm();
			f.Text = bCalibratorForm.Text;
			f.Controls.Add(new KalibratorPanel() { Dock = DockStyle.Fill });
			f.Show();
		}

		private void bF4Trans_Click(object sender, EventArgs e)
		{
			// Transients: no step of the calibration worker (Klasa_Tr) nor any calibrator command of the project makes them.
		}

		#endregion

		#region Constants page

		private void bCRead_Click(object sender, EventArgs e)
		{
			Const = devM.GetUniversalConstants();
			createIdentifyPanel1.ident = devM.ident;
			propertyGridControl1.SelectedObject = Const;
			pConstantsF4.Visible = Const != null;
			pConstantsH10.Visible = isH10(Const);
			if (isH10(Const))
			{
				panelCalibTableManager1.Const = Const;
				panelCalibTableManager1.RefreshChannelsData();
			}
			if (Const != null)
				MessageOK("Konstanty nacteny uspesne");
			else
				MessageErr("Neuspesna operace");
		}

		private void bCWrite_Click(object sender, EventArgs e)
		{
			if (devM.SetUniversalConstants(Const))
				MessageOK("Konstanty zapsany uspesne");
			else
				MessageErr("Neuspesna operace");
		}

		private void bCCopy_Click(object sender, EventArgs e)
		{
			// The identification read goes to the one the constants are set with.
			createIdentifyPanel2.ident = createIdentifyPanel1.ident;
		}

		private void bCSave2_Click(object sender, EventArgs e)
		{
			SaveFileDialog d = new SaveFileDialog();
			d.DefaultExt = Const == null ? "UNDEFINED" : Const.GetType().Name;
			if (d.ShowDialog() == DialogResult.OK)
				SaveToFile(devM, Const as UniversalConstants, d.FileName);
		}

		private void bCLoad2_Click(object sender, EventArgs e)
		{
			OpenFileDialog d = new OpenFileDialog();
			if (d.ShowDialog() != DialogResult.OK)
				return;
			using (FileStream fs = File.OpenRead(d.FileName))
				Const = QuadetorStructure.loadStructureFromStream(fs, typeof(UniversalConstants));
			propertyGridControl1.SelectedObject = Const;
		}

		private void bH7_sim_Set_Click(object sender, EventArgs e)
		{
			SetKalibrator(50f, Zapamatuj.ToFloat(tH7_sim_U.Text), Zapamatuj.ToFloat(tH7_sim_I.Text), Zapamatuj.ToFloat(tH7_sim_Fi.Text));
		}

		/// <summary>
		/// The calibrator's three phases at u, i and the current's angle fi [°], through the source the worker uses (cmk).
		/// </summary>
		private void SetKalibrator(float f, float u, float i, float fi)
		{
			ConnectToMeatest();
			cmk.fluke = CalibratorsBasic.Globls.TypKalibratoru == CalibratorsBasic.ETyp_Kalibratoru.Fluke;
			cmk.basicCalib = !cmk.fluke && CalibratorsBasic.Globls.TypKalibratoru != CalibratorsBasic.ETyp_Kalibratoru.Meatest_New;
			cmk.Set(new Calibration_EN_61557_12.Mpoint(f, u, u, u, 0, 120, 240, i, i, i, fi, 120 + fi, 240 + fi));
		}

		#endregion

		#region Kalibrace (F4)

		private void bActData_Click(object sender, EventArgs e)
		{
			// As the parallel Act. Data: the full configuration first, then the device's actual values.
			devM.uni = new UniversalConfigs(devM);
			if (!devM.uni.UpdateConfig(UniversalConfigs.EDataType.Config))
			{
				MessageErr("Can not read config!");
				return;
			}
			new ActDataFormManaged(devM).Show();
		}

		private void bF4Calibration_Click(object sender, EventArgs e)
		{
			if (isH10(Const))
			{
				CalibrationH10();
				return;
			}
			// U, I and Fi (+ DC offsets) of the Meatest page's values (Exper.) or 230 V / 5 A; 1p: one calibrator output, currents in series.
			bool exp = cF4exp.Checked;
			Klasa_f = 50f;
			Klasa_ikrat = 1.0f;
			Klasa_u = exp ? Zapamatuj.ToFloat(tf4u.Text) : 230f;
			Klasa_i = exp ? Zapamatuj.ToFloat(tf4i.Text) : 5f;
			Klasa_im = exp ? Zapamatuj.ToFloat(tf4im.Text) : 5f;
			Klasa_u2 = exp ? Zapamatuj.ToFloat(tf4u2.Text) : 0f;
			Klasa_i2 = exp ? Zapamatuj.ToFloat(tf4i2.Text) : 0f;
			Klasa_im2 = exp ? Zapamatuj.ToFloat(tf4im2.Text) : 0f;
			Klasa_i_R1_1 = Klasa_i_R1_2 = 5.0f;
			Klasa_i_R2_1 = Klasa_i_R2_2 = 0.5f;
			Klasa_i_R3_1 = Klasa_i_R3_2 = 0.1f;
			Klasa_p4 = cf4p.SelectedIndex == 0;
			Klasa_p1s = c3pCal.SelectedIndex == 0;
			Klasa_p4s = Klasa_p8s = Klasa_p3i = Klasa_3U4I = false;
			Klasa_U = Klasa_I = Klasa_Fi = true;
			Klasa_Fi1p = Klasa_FiTwoStep = Klasa_Ie = Klasa_SS = Klasa_Tr = false;
			Klasa_SetCalib = true;
			lKrok.Clear();
			lKrok.Add(1);
			if (Const is UniversalConstants && (Const as UniversalConstants).header.TypOfCalibrTab == 7)
				lKrok.AddRange(new int[] { 3, 4, 5 });
			else
				lKrok.Add(2);
			lKrok.Add(6);
			if (cF4ss.Checked)
				lKrok.Add(7);
			ConnectToMeatest();
			KRP.StartBW("KLASA", kalibraceKLASA_U_DoWork2);
			KRP.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompletedKLASA);
		}

		/// <summary>
		/// H10: the channel table's plan (InitializeH7table) run by the library's H7 calibration manager on the device and
		/// the calibrator; the computed channels are written into Const and the device.
		/// </summary>
		private void CalibrationH10()
		{
			H7_Calibration.Info info = InitializeH7table();
			if (info == null)
			{
				MessageErr("Neuspesna operace");
				return;
			}
			UniversalConstants uc = (UniversalConstants)Const;
			H7_CalibrationManager cm = new H7_CalibrationManager();
			cm.CreatePlan(info);
			Action<H7_CalibrationManager.CMeasuredValues.Item[], float[]> take = (it, v) =>
			{
				for (int i = 0; i < it.Length && i < v.Length; i++) it[i].m = v[i];
			};
			cm.SetKalibratorEvent += s => SetKalibrator(s.KalibratorValues.F, s.KalibratorValues.U, s.KalibratorValues.I, s.KalibratorValues.Fi);
			cm.SetDeviceEvent += s =>
			{
				CalibrationData d = new CalibrationData() { Krok = s.SetValues.Krok };
				d.Input = s.SetValues.In;
				devM.SetData(d);
			};
			cm.GetMeasureEvent += s =>
			{
				CalibrationData d = devM.GetData<CalibrationData>();
				if (d == null) return;
				take(s.MeasuredValues.U, d.U);
				take(s.MeasuredValues.I, d.I);
				take(s.MeasuredValues.Fi, d.Fi);
				take(s.MeasuredValues.Uss, d.Uss);
				take(s.MeasuredValues.Iss, d.Iss);
			};
			cm.UserDialogEvent += s => AdvancedMessageBox.Show(s.Control.UserDialogText, null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
			cm.CalibrationWriteEvent += toFlash =>
			{
				uc.S_F4.SaveToFlash = (ushort)(toFlash ? 1 : 0);
				return devM.SetUniversalConstants(uc);
			};
			cm.ReportEvent += r => KRP.Invoke(new MethodInvoker(() => KRP.AddAction(r.msg)));
			cm.CompleteEvent += r => KRP.Invoke(new MethodInvoker(() => panelCalibTableManager1.RefreshChannelsData()));
			// The device measures in calibration mode (frames with step 200).
			devM.SetData(new CalibrationData() { Krok = 200 });
			KRP.Clear();
			cm.Work();
		}

		private void bFactoryFW_Click(object sender, EventArgs e)
		{
			// The firmware in the device becomes its factory firmware (NAND).
			ResetWithMessage(SmpDevice.SmpResetCodes.SET_NAND_FACTORY, "Factory FW");
		}

		private void bFreeTime_Click(object sender, EventArgs e)
		{
			UniversalConfigs s = new UniversalConfigs(devM);
			if (s.UpdateConfig(UniversalConfigs.EDataType.Status))
				new StatusFormUNI(s, devM.ident, devM.uni, "", "").Show();
			else
				MessageErr("Neuspesna operace");
		}

		private void bCRT_Click(object sender, EventArgs e)
		{
			// No structure, command or configuration item of the project carries a certificate to the device.
		}

		private void bKEY_Click(object sender, EventArgs e)
		{
			// No structure, command or configuration item of the project carries a private key to the device.
		}

		private void bCRTclear_Click(object sender, EventArgs e)
		{
			// No command of the project clears the device's certificate.
		}

		#endregion

		#region EMI

		private void bF4EMIrefresh_Click(object sender, EventArgs e)
		{
			// The EMI modules of the configuration (an input enabled: Status 0x10..0x80); module n is constants block n + 1.
			cF4EMI.Properties.Items.Clear();
			List<EMIdecoder.DeviceInfo> l = EMIdecoder.GetDevices(devM.uni);
			for (int n = 0; n < l.Count; n++)
				if ((l[n].Status & 0xF0) != 0)
					cF4EMI.Properties.Items.Add(new EVDARIAIid(n + 1, "E" + (n + 1).ToString() + " " + l[n].names[0]));
			if (cF4EMI.Properties.Items.Count > 0)
				cF4EMI.SelectedIndex = 0;
		}

		private void bF4EMIGet_Click(object sender, EventArgs e)
		{
			// The chosen module's constants block (get_constants with block and index).
			EVDARIAIid id = cF4EMI.SelectedItem as EVDARIAIid;
			Const = devM.GetData<UniversalConstants>(new byte[] { (byte)id.id, 0 });
			propertyGridControl1.SelectedObject = Const;
			if (Const != null)
				MessageOK("Konstanty nacteny uspesne");
			else
				MessageErr("Neuspesna operace");
		}

		private void bF4EMISet_Click(object sender, EventArgs e)
		{
			// Written under the constants write with the module's block id ahead of the data.
			UniversalConstants uc = (UniversalConstants)Const;
			uc.SetCMD = (byte)SmpDevice.SmpCommandTypes.set_constants;
			uc.SetId = (byte)(cF4EMI.SelectedItem as EVDARIAIid).id;
			if (devM.SetData(uc))
				MessageOK("Konstanty zapsany uspesne");
			else
				MessageErr("Neuspesna operace");
		}

		private void bF4EMICalibration_Click(object sender, EventArgs e)
		{
			// The module's currents: its constants (Get), then the I and Fi steps of the Meatest page's values; the worker writes
			// them back to the module's block.
			bF4EMIGet_Click(sender, e);
			(Const as UniversalConstants).SetCMD = (byte)SmpDevice.SmpCommandTypes.set_constants;
			(Const as UniversalConstants).SetId = (byte)(cF4EMI.SelectedItem as EVDARIAIid).id;
			Klasa_f = 50f;
			Klasa_ikrat = 1.0f;
			Klasa_u = Zapamatuj.ToFloat(tf4u.Text);
			Klasa_i = Zapamatuj.ToFloat(tf4i.Text);
			Klasa_im = Zapamatuj.ToFloat(tf4im.Text);
			Klasa_u2 = Zapamatuj.ToFloat(tf4u2.Text);
			Klasa_i2 = Zapamatuj.ToFloat(tf4i2.Text);
			Klasa_im2 = Zapamatuj.ToFloat(tf4im2.Text);
			Klasa_p4 = cf4p.SelectedIndex == 0;
			Klasa_p4s = Klasa_p1s = Klasa_p8s = Klasa_p3i = Klasa_3U4I = false;
			Klasa_U = false;
			Klasa_I = Klasa_Fi = true;
			Klasa_Fi1p = Klasa_FiTwoStep = Klasa_Ie = Klasa_SS = Klasa_Tr = false;
			Klasa_SetCalib = true;
			lKrok.Clear();
			lKrok.Add(2);
			lKrok.Add(6);
			ConnectToMeatest();
			KRP.StartBW("EMI", kalibraceKLASA_U_DoWork2);
			KRP.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompletedKLASA);
		}

		#endregion

		#region Krabicka

		/// <summary>
		/// The box labels of every item in order; a layout given is set on the items first. Zvlast PDF: a PDF after every item.
		/// </summary>
		private void Krabicka(string rozmer)
		{
			Krabicka_yp = 0;
			Krabicka_k = 1;
			for (int i = 0; i < KrabickaItems.Count; i++)
			{
				if (rozmer != null)
					KrabickaItems[i].Rozmer = rozmer;
				CreateKrabickaFromStitek(i, cF4KPDF.Checked || i == KrabickaItems.Count - 1);
			}
		}

		private void bF4Krabicka_Click_1(object sender, EventArgs e)
		{
			Krabicka(null);
		}

		private void bF4QRCode_Click(object sender, EventArgs e)
		{
			Krabicka("Velka - QR");
		}

		private void bF4Zarucak_Click(object sender, EventArgs e)
		{
			// The warranty card is the labels' Manual layout.
			Krabicka("Manual");
		}

		private void bF4Smazat_Click(object sender, EventArgs e)
		{
			KrabickaItems.Clear();
		}

		private void bF4Stitky_Click(object sender, EventArgs e)
		{
			// A sheet of the labels of the serial numbers SN od..SN do: type, serial number, firm.
			SaveFileDialog d = new SaveFileDialog();
			d.DefaultExt = "xlsx";
			d.FileName = cStitekTyp.Text + "_" + tStitekSNod.Text + "_" + tStitekSNdo.Text + ".xlsx";
			if (d.ShowDialog() != DialogResult.OK)
				return;
			using (FileStream fs = new FileStream(d.FileName, FileMode.Create))
			using (IXlDocument doc = XlExport.CreateExporter(XlDocumentFormat.Xlsx).CreateDocument(fs))
			using (IXlSheet sheet = doc.CreateSheet())
				for (int sn = (int)Zapamatuj.ToFloat(tStitekSNod.Text); sn <= (int)Zapamatuj.ToFloat(tStitekSNdo.Text); sn++)
					using (IXlRow r = sheet.CreateRow())
					{
						r.CreateCell().Value = cStitekTyp.Text;
						r.CreateCell().Value = sn;
						r.CreateCell().Value = tF4Kfirma.Text.Replace("|", ", ");
					}
			EnvisFacade.Instance.ExecuteModule(d.FileName, null);
		}

		private void bF4Svorkovnice_Click(object sender, EventArgs e)
		{
			// No part of the project holds the terminal block labels' layout.
		}

		private void bF4Svorkovnice2_Click(object sender, EventArgs e)
		{
			// No part of the project holds the second terminal block labels' layout.
		}

		#endregion

		#region SMP / SIMON

		/// <summary>
		/// The calibrator gives u, i (50 Hz) and the device calibrates itself on the reset code given.
		/// </summary>
		private void KalibraceReset(float u, float i, SmpDevice.SmpResetCodes code, string text)
		{
			ConnectToMeatest();
			CalibratorsBasic.SetValues(50f, u, i);
			ResetWithMessage(code, text);
		}

		/// <summary>
		/// Sends the reset code; the text tells the operator the device took it.
		/// </summary>
		private void ResetWithMessage(SmpDevice.SmpResetCodes code, string text)
		{
			if (devM.ResetCmd(code))
				MessageOK(text);
			else
				MessageErr("Neuspesna operace");
		}

		/// <summary>
		/// Base values: the library's blank constants table of the layout given, with the device's identification,
		/// written as the KLASA base values are.
		/// </summary>
		private void ZakladniHodnoty(UniversalConstants c)
		{
			SmpIdentify ident = devM.ident;
			c.basic.Hardware_Version = ident.HardwareVersion;
			c.basic.Props_Type = (ushort)ident.Identifycation.propsType;
			c.basic.Device_Type = ident.Identifycation.deviceType;
			c.basic.Device_Number = ident.DeviceNo;
			Const = c;
			propertyGridControl1.SelectedObject = Const;
			if (DeviceProvider.SetSmpData(deviceUrl, Const, 0, devM.encryptM))
				MessageOK("Konstanty zapsany uspesne");
			else
				MessageErr("Neuspesna operace");
		}

		private void bKalibraceBase_Click(object sender, EventArgs e)
		{
			ZakladniHodnoty(new UniversalConstants(devM.ident));
		}

		private void bKalibraceUI_Click(object sender, EventArgs e)
		{
			KalibraceReset(230f, 5f, SmpDevice.SmpResetCodes.RESET_TO_CALIBR, "Kalibrace U,I");
		}

		private void bKalibraceU_Click(object sender, EventArgs e)
		{
			KalibraceReset(230f, 0f, SmpDevice.SmpResetCodes.RESET_TO_CALIBR, "Kalibrace U");
		}

		private void bKalibraceI_Click(object sender, EventArgs e)
		{
			// The current of the flex / case (Kufr).
			KalibraceReset(230f, Zapamatuj.ToFloat(tSMPkufrI.Text), SmpDevice.SmpResetCodes.RESET_TO_CALIBR, "Kalibrace I");
		}

		private void bKalibraceA_Click(object sender, EventArgs e)
		{
			ResetWithMessage(SmpDevice.SmpResetCodes.RESET_TO_CALIBR_A, "Kalibrace A");
		}

		private void bKalibraceTMP_Click(object sender, EventArgs e)
		{
			ResetWithMessage(SmpDevice.SmpResetCodes.RESET_TO_CALIBR_T, "Kalibrace T");
		}

		private void bKalibraceSimonPQU_Click(object sender, EventArgs e)
		{
			KalibraceReset(230f, 0f, SmpDevice.SmpResetCodes.RESET_TO_CALIBR, "Kalibrace U");
		}

		private void bKalibraceISimon_Click(object sender, EventArgs e)
		{
			KalibraceReset(230f, 5f, SmpDevice.SmpResetCodes.RESET_TO_CALIBR_I1_SIMON, "Kalibrace I - A/D");
		}

		private void bKalibraceSimonFlexGet_Click(object sender, EventArgs e)
		{
			// The flex constants are in the SIMON PQ main table (Flex_Constants_...).
			bCRead_Click(sender, e);
			if (Const is UniversalConstants)
				propertyGridControl1.SelectedObject = (Const as UniversalConstants).main.d;
		}

		private void bKalibraceSimonFlexSet_Click(object sender, EventArgs e)
		{
			bCWrite_Click(sender, e);
		}

		private void bFindWifiBd_Click(object sender, EventArgs e)
		{
			// The WiFi module's rate asked with its AT command (as C_UNI_WIFI asks ATMY): ATBD answers the code Set WIFI Bd
			// writes (4800 Bd is 2).
			SmpATcommand cmd = new SmpATcommand("+++");
			devM.GetData<SmpATcommand>(cmd.StringToATCommand("+++"));
			SmpATcommand r = devM.GetData<SmpATcommand>(cmd.StringToATCommand("ATBD" + "\r"));
			devM.GetData<SmpATcommand>(cmd.StringToATCommand("ATCN" + "\r"));
			string[] txt = r == null ? new string[0] : r.GetStrings();
			if (txt.Length > 0)
				cSimonWifi.SelectedIndex = Convert.ToInt32(txt[0].Trim(), 16) - 2;
			else
				MessageErr("Neuspesna operace");
		}

		#endregion

		#region Novar

		/// <summary>
		/// The Novar constants of the Constants group (Read / Write EEPROM, files).
		/// </summary>
		private NovarKonstants NOVconst;

		/// <summary>
		/// Shows NOVconst on the Constants group the way the SMY constants are shown (value and hex).
		/// </summary>
		private void ShowNovarConst()
		{
			LabelControl[] l = { lK1, lK2, lK3, lK4, lK5, lK6, lK7, lK8, lK9, lK10, lK11 };
			LabelControl[] lm = { lM1, lM2, lM3, lM4, lM5, lM6, lM7, lM8, lM9, lM10, lM11 };
			for (int i = 0; i < l.Length; i++)
			{
				l[i].Text = "---";
				if (NOVconst == null)
					continue;
				ushort v = (ushort)typeof(NovarKonstants).GetField("k" + (i + 1).ToString()).GetValue(NOVconst);
				l[i].Text = v.ToString() + " (" + Zapamatuj.DecToHex(v, 4) + ")";
				float[] m;
				if (Meze.TryGetValue("K" + (i + 1).ToString(), out m))
					l[i].ForeColor = (v < m[0] || v > m[1]) ? System.Drawing.Color.Red : System.Drawing.Color.Green;
			}
		}

		private void bNovarCRE_Click(object sender, EventArgs e)
		{
			NOVconst = devM.GetData<NovarKonstants>();
			ShowNovarConst();
			if (NOVconst != null)
				MessageOK("Konstanty nacteny uspesne");
			else
				MessageErr("Neuspesna operace");
		}

		private void bNovarCWE_Click(object sender, EventArgs e)
		{
			if (devM.SetData(NOVconst))
				MessageOK("Konstanty zapsany uspesne");
			else
				MessageErr("Neuspesna operace");
		}

		private void bNovarCFolder_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog d = new FolderBrowserDialog();
			d.SelectedPath = lNovarCFolder.Text;
			if (d.ShowDialog() == DialogResult.OK)
				lNovarCFolder.Text = d.SelectedPath;
		}

		private void bNovarCSFile_Click(object sender, EventArgs e)
		{
			SaveFileDialog d = new SaveFileDialog();
			d.InitialDirectory = lNovarCFolder.Text;
			d.FileName = NOVconst.DeviceNumber.ToString() + ".novc";
			if (d.ShowDialog() == DialogResult.OK)
				File.WriteAllBytes(d.FileName, NOVconst.toByteArray().bytes);
		}

		private void bNovarCLFile_Click(object sender, EventArgs e)
		{
			OpenFileDialog d = new OpenFileDialog();
			d.InitialDirectory = lNovarCFolder.Text;
			if (d.ShowDialog() != DialogResult.OK)
				return;
			NOVconst = new NovarKonstants(new ByteArray(File.ReadAllBytes(d.FileName)));
			ShowNovarConst();
		}

		private void bNovarCLimit_Click(object sender, EventArgs e)
		{
			ReadMeze();
			ShowNovarConst();
		}

		private void bNovarCalibration_Click(object sender, EventArgs e)
		{
			// The device computes each constant K1..K11 it is asked for (set_calibration with its number); they show
			// on the Constants group and are written with Write EEPROM.
			NOVconst = devM.GetData<NovarKonstants>();
			for (int n = 1; n <= 11 && NOVconst != null; n++)
			{
				NovarKonstants2 r = devM.GetData<NovarKonstants2>(new NovarKonstants2() { nbr = (byte)n });
				if (r != null)
					typeof(NovarKonstants).GetField("k" + n.ToString()).SetValue(NOVconst, r.value);
			}
			ShowNovarConst();
		}

		private void bNovarAuto_Click(object sender, EventArgs e)
		{
			// ALL: the Manual group's steps for the device number of Automatic, the Novar powered by the calibrator.
			sNovarNRM.Value = sNovarNRA.Value;
			bNovarON_Click(sender, e);
			Thread.Sleep((int)(Zapamatuj.ToFloat(tNovarStartUpTime.Text) * 1000));
			bNovarManual_Click(sender, e);
			bNovarCalibration_Click(sender, e);
			bNovarCWE_Click(sender, e);
			bNovarWrite_Click(sender, e);
			bNovarRelayTest_Click(sender, e);
			if (cNovarAutoPower.Checked)
				bNovarOFF_Click(sender, e);
			if (cNovarAutoInc.Checked)
				sNovarNRA.Value++;
			if (cNovarAutoDec.Checked)
				sNovarNRA.Value--;
		}

		private void bNovarBaseValues_Click(object sender, EventArgs e)
		{
			// The Novar table (M_NOVAR) of the library.
			ZakladniHodnoty(new UniversalConstants(EDeviceType.T_SMP_DAC_OUT));
		}

		#endregion

		#region Comar

		private void bBaseComar_Click(object sender, EventArgs e)
		{
			ZakladniHodnoty(new UniversalConstants(devM.ident));
		}

		private void bComarUI_Click(object sender, EventArgs e)
		{
			MeatestNewKalibrator.Gvalues.Phase3 = cSMCf.SelectedIndex == 0;
			KalibraceReset(230f, 5f, SmpDevice.SmpResetCodes.RESET_TO_CALIBR, "Kalibrace U,I");
		}

		#endregion

		#region PA

		/// <summary>
		/// The PA's constants read (U/I Read) and written with the device number (U/I Write); Fi is tuned by hand in the grid.
		/// </summary>
		private PAKalibration PAK;

		private void bAPUIRead_Click(object sender, EventArgs e)
		{
			PAK = devM.GetData<PAKalibration>();
			propertyGridControl1.SelectedObject = PAK;
			if (PAK != null)
				MessageOK("Konstanty nacteny uspesne");
			else
				MessageErr("Neuspesna operace");
		}

		private void bAPUIWrite_Click(object sender, EventArgs e)
		{
			PAK.deviceNumber = (ushort)Zapamatuj.ToFloat(tPADeviceNumber.Text);
			if (devM.SetData(PAK))
				MessageOK("Konstanty zapsany uspesne");
			else
				MessageErr("Neuspesna operace");
		}

		#endregion

		#region Connection

		private void bConnect_Click(object sender, EventArgs e)
		{
			// Disconnect / Connect the form's device, identified the way CDevices.ConnectTo does.
			if (devM.ConnectedState == DeviceManager.EConnectionState.Connected)
			{
				devM.Disconnect(false);
				bConnect.Text = "Connect";
			}
			else if (devM.Connect(false, false) && devM.IdentifyDevice(false, false) != null && devM.ident != null)
				bConnect.Text = "Disconnect";
			else
				MessageErr("Neuspesna operace");
		}

		#endregion
	}
}
