// Event handlers of the calibration form's designer (second third: Novar, PA analog, protocols, parallel jobs, SMC, SIMON, SMY/Z, labels).
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using QUADETOR;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.Calibrators;
using QUADETOR.Structures.Novar;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Types;

namespace ENVIS.Daq
{
	public partial class TesterCalibrationForm : DevExpress.XtraEditors.XtraForm
	{
		#region Novar

		private void bNovarManual_Click(object sender, EventArgs e)
		{
			// Connect and identify the way CDevices.ConnectTo does; the steps below (Test, Calibration, Write) work on the
			// constants read here.
			if (devM.Connect(false, false) && (devM.ident = devM.GetData<SmpIdentify>()) != null)
			{
				NOVconst = devM.GetData<NovarKonstants>();
				ShowNovarConst();
				MessageOK(devM.ident.Identifycation.ToString());
			}
			else
				MessageErr("Neuspesna operace");
		}

		private void bNovarON_Click(object sender, EventArgs e)
		{
			// The calibrator powers the Novar: 50 Hz, 230 V, 5 A as the SMY impulse test sets it.
			ConnectToMeatest();
			CalibratorsBasic.SetValues(50f, 230f, 5f);
		}

		private void bNovarOFF_Click(object sender, EventArgs e)
		{
			CalibratorsBasic.Vypni();
		}

		private void bNovarRelayTest_Click(object sender, EventArgs e)
		{
			// The constants block carries the relay flag (Rele): written with it set, the Novar switches its relays.
			NOVconst.Rele = true;
			bNovarCWE_Click(sender, e);
			NOVconst.Rele = false;
		}

		private void bNovarWrite_Click(object sender, EventArgs e)
		{
			// The constants with the device number given.
			NOVconst.DeviceNumber = (ushort)sNovarNRM.Value;
			bNovarCWE_Click(sender, e);
		}

		private void bNovarUI_Click(object sender, EventArgs e)
		{
			KalibraceReset(230f, 5f, SmpDevice.SmpResetCodes.RESET_TO_CALIBR, "Kalibrace U,I");
		}

		private void bNovarT_Click(object sender, EventArgs e)
		{
			ResetWithMessage(SmpDevice.SmpResetCodes.RESET_TO_CALIBR_T, "Kalibrace T");
		}

		#endregion

		#region PA analog outputs

		private void bPAanalogSend1_Click(object sender, EventArgs e)
		{
			devM.SetData(new PAKalibrationAnalog() { Chanel = 0, Value = (ushort)Zapamatuj.ToFloat(tPAanalogSend1.Text) });
		}

		private void bPAanalogSend2_Click(object sender, EventArgs e)
		{
			devM.SetData(new PAKalibrationAnalog() { Chanel = 1, Value = (ushort)Zapamatuj.ToFloat(tPAanalogSend2.Text) });
		}

		/// <summary>
		/// The output value is q + k * I / 20 mA; the values found for 4 mA and 20 mA give k and q.
		/// </summary>
		private void PAanalogCompute(TextEdit tk, TextEdit tq)
		{
			float v4 = Zapamatuj.ToFloat(tPAanalogCompute1.Text);
			float v20 = Zapamatuj.ToFloat(tPAanalogCompute2.Text);
			float k = (v20 - v4) * 20f / 16f;
			tk.Text = Math.Round(k).ToString();
			tq.Text = Math.Round(v4 - k * 4f / 20f).ToString();
		}

		private void bPAanalogCompute1_Click(object sender, EventArgs e)
		{
			PAanalogCompute(tPAanalogK1, tPAanalogQ1);
		}

		private void bPAanalogCompute2_Click(object sender, EventArgs e)
		{
			PAanalogCompute(tPAanalogK2, tPAanalogQ2);
		}

		private void bPAanalogWrite_Click(object sender, EventArgs e)
		{
			// The PA's constants (PAK, as U/I Read takes them) with the analog outputs' k and q.
			PAK = devM.GetData<PAKalibration>();
			PAK.ka1 = (ushort)Zapamatuj.ToFloat(tPAanalogK1.Text);
			PAK.qa1 = (short)Zapamatuj.ToFloat(tPAanalogQ1.Text);
			PAK.ka2 = (ushort)Zapamatuj.ToFloat(tPAanalogK2.Text);
			PAK.qa2 = (short)Zapamatuj.ToFloat(tPAanalogQ2.Text);
			if (devM.SetData(PAK))
				MessageOK("Konstanty zapsany uspesne");
			else
				MessageErr("Neuspesna operace");
		}

		#endregion

		#region Protocols

		/// <summary>
		/// Runs the input-data ini's points on the connected device (CreateProtokol2_DoWork), as the
		/// parallel Protokol does for many.
		/// </summary>
		private void StartProtokol2(bool emi)
		{
			if (string.IsNullOrEmpty(tRVystupni.Text)) tRVystupni.Text = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ENVIS\Report";
			if (string.IsNullOrEmpty(tRVstupni.Text))
			{
				AdvancedMessageBox.Show("Vyberte *.INI soubor se vstupnimi daty", null, MessageBoxButtons.OK);
				return;
			}
			bINItoPDF = false;
			protokolEmi = emi;
			if (!ConnectToMeatest())
				if (AdvancedMessageBox.Show("Neni pripojen Kalibrator, chcete pokracovat?", "Dotaz", MessageBoxButtons.OKCancel) == DialogResult.Cancel) return;
			Tik = Zapamatuj.ToFloat(tPIkrat.Text);
			R1phase = (cPphase.SelectedIndex == 1);
			ReportList = ReadINIFile(tRVstupni.Text);
			KRP.StartBW("Protokol", CreateProtokol2_DoWork);
		}

		private void bProtokolP_Click(object sender, EventArgs e)
		{
			StartProtokol2(false);
		}

		private void bProtocol_Click_1(object sender, EventArgs e)
		{
			StartProtokol2(false);
		}

		private void bProtokolCEZ_Click(object sender, EventArgs e)
		{
			// No file tells what sets the CEZ protocol apart; it runs the same points.
			StartProtokol2(false);
		}

		private void bReportEMIp_Click(object sender, EventArgs e)
		{
			// protokolEmi marks the run as the EMI protocol (the parallel Protokol clears it).
			StartProtokol2(true);
		}

		private void bReportSondy_Click(object sender, EventArgs e)
		{
			// No part reads the probe type and range chosen beside it; it runs the same points.
			StartProtokol2(false);
		}

		private void bSMYprotokol_Click(object sender, EventArgs e)
		{
			StartProtokol2(false);
		}

		#endregion

		#region Parallel

		private void bPsip_Click(object sender, EventArgs e)
		{
			// The bench as the jobs will address it (pSetIP).
			CpSetIP ips = pSetIP();
			lbPres.Items.Clear();
			if (ips == null)
			{
				MessageErr("Neuspesna operace");
				return;
			}
			for (int i = 0; i < ips.cnt; i++)
				lbPres.Items.Add(ips.sns[i].ToString() + " " + ips.getUrl(i));
		}

		private void bPtimecheck_Click(object sender, EventArgs e)
		{
			CParaleTask ce = new CParaleTask(this, mPres, lbPres);
			ce.StartI(new DoWorkEventHandler(timecheck_DoWork), "Time check");
		}

		private void bPtimecadjust_Click(object sender, EventArgs e)
		{
			CParaleTask ce = new CParaleTask(this, mPres, lbPres);
			ce.StartI(new DoWorkEventHandler(timeadjust_DoWork), "Time adjust");
		}

		private void bPtimeset_Click(object sender, EventArgs e)
		{
			CParaleTask ce = new CParaleTask(this, mPres, lbPres);
			ce.StartI(new DoWorkEventHandler(timeset_DoWork), "Time set");
		}

		private void bPtimecal_Click(object sender, EventArgs e)
		{
			CParaleTask ce = new CParaleTask(this, mPres, lbPres);
			ce.StartI(new DoWorkEventHandler(timecal_DoWork), "Time cal");
		}

		private void bPstat_Click(object sender, EventArgs e)
		{
			CParaleTask ce = new CParaleTask(this, mPres, lbPres);
			ce.StartI(new DoWorkEventHandler(status_DoWork), "Status");
		}

		private void bPufw_Click(object sender, EventArgs e)
		{
			CParaleTask ce = new CParaleTask(this, mPres, lbPres);
			// The children copy tag2 from this task, so the worker threads never read the control.
			ce.tag2 = bePufw.Text;
			ce.StartI(new DoWorkEventHandler(upgradefw_DoWork), "Upgrade FW");
		}

		private void status_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				CParaleTask ipt = (CParaleTask)e.Argument;
				CpSetIP ips = (CpSetIP)ipt.tag1;
				CDevices id = (CDevices)ipt.tag4;
				int cis = (int)ipt.tag3;
				CDevices.DeviceItem di = id.Add(new QUADETOR.Communication.DeviceUrl(ips.getUrl(cis)));
				ipt.ReportLB(cis, ips.sns[cis].ToString() + " Connect");
				id.ConnectTo(di, true);
				if ((di.Connected) && (ips.eth) && (!ips.isSN(di.devM.ident.DeviceNo))) di.Connected = false;
				if (!di.Connected)
				{
					ipt.ReportLB(cis, ips.sns[cis].ToString() + " Connect Fail");
					return;
				}
				SmpStatus st = di.devM.GetData<SmpStatus>();
				if (st == null) ipt.ReportLB(cis, ips.sns[cis].ToString() + " GET status Fail");
				else ipt.ReportLB(cis, ips.sns[cis].ToString() + " Err:" + st.ErrCode.ToString() + " Rec:" + st.MainCurRecNo.ToString() + " Last:" + st.MainLastRecTime.ToString());
			}
			catch (Exception)
			{
			}
		}

		private void upgradefw_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				CParaleTask ipt = (CParaleTask)e.Argument;
				CpSetIP ips = (CpSetIP)ipt.tag1;
				CDevices id = (CDevices)ipt.tag4;
				int cis = (int)ipt.tag3;
				CDevices.DeviceItem di = id.Add(new QUADETOR.Communication.DeviceUrl(ips.getUrl(cis)));
				ipt.ReportLB(cis, ips.sns[cis].ToString() + " Connect");
				id.ConnectTo(di, true);
				if ((di.Connected) && (ips.eth) && (!ips.isSN(di.devM.ident.DeviceNo))) di.Connected = false;
				if (!di.Connected)
				{
					ipt.ReportLB(cis, ips.sns[cis].ToString() + " Connect Fail");
					return;
				}
				Upgrade u = new Upgrade(di.devM, (string)ipt.tag2, false);
				ipt.ReportLB(cis, ips.sns[cis].ToString() + " Upgrade");
				u.UpgradeNAND();
				ipt.ReportLB(cis, ips.sns[cis].ToString() + " " + u.message);
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#region Kalibrace (F4)

		private void bPwfw_Click(object sender, EventArgs e)
		{
			// Factory write: forced even when the device already has this version.
			Upgrade u = new Upgrade(devM, bePwfw.Text, true);
			KRP.StartBW("Write FW", delegate
			{
				u.UpgradeNAND();
				KRP.Report.AddAction(u.message);
			});
		}

		private void bResetToDefault_Click(object sender, EventArgs e)
		{
			ResetWithMessage(SmpDevice.SmpResetCodes.FactoryDefaultInit, "Default Setting - OK");
		}

		private void bSetConfig_Click(object sender, EventArgs e)
		{
			// The test configuration file, or the variant's file beside it, sent the way e_get's
			// config-send does.
			string file = cSetCon.Text == "TEST" ? tTconfig.Text : Path.Combine(Path.GetDirectoryName(tTconfig.Text), cSetCon.Text + Path.GetExtension(tTconfig.Text));
			UniversalConfigs uniconf = new UniversalConfigs();
			ByteArray data_desc = new ByteArray(File.ReadAllBytes(file));
			uniconf.SetConfigDescription(data_desc);
			uniconf.SetConfigData(data_desc.read_ByteArray(data_desc.bytes.Length - data_desc.counter));
			devM.uni = new UniversalConfigs(devM);
			if (devM.uni.UpdateConfig(UniversalConfigs.EDataType.CONFIG) && devM.uni.UpdateValuesFromConfFromFile(uniconf) && devM.uni.SetData(UniversalConfigs.EDataType.Config))
				MessageOK(cSetCon.Text);
			else
				MessageErr("Neuspesna operace");
		}

		private void bSendCRTKEY_Click(object sender, EventArgs e)
		{
			// No structure, command or configuration item of the project carries a certificate or key to the device.
		}

		private void bRegression_Click(object sender, EventArgs e)
		{
			new PolinomRegresForm().Show();
		}

		private void bStitek_Click(object sender, EventArgs e)
		{
			// The label file of the connected device, as CreateKrabickaFromStitek reads it back.
			TINI ft = new TINI(Path.Combine(tRVystupni.Text, devM.ident.DeviceNo.ToString() + ".stitek"));
			ft.WriteString("BODY", "DN", devM.ident.DeviceNo.ToString());
			ft.WriteString("BODY", "DEVICE", devM.ident.Identifycation.GetDeviceTypeString(true));
			ft.Save();
			MessageOK(ft.soubor);
		}

		private void bStitekStitek_Click(object sender, EventArgs e)
		{
			// One label file per serial number of the range, for the type chosen.
			for (int sn = (int)Zapamatuj.ToFloat(tStitekSNod.Text); sn <= (int)Zapamatuj.ToFloat(tStitekSNdo.Text); sn++)
			{
				TINI ft = new TINI(Path.Combine(tRVystupni.Text, sn.ToString() + ".stitek"));
				ft.WriteString("BODY", "DN", sn.ToString());
				ft.WriteString("BODY", "DEVICE", cStitekTyp.Text);
				ft.Save();
			}
			MessageOK(tRVystupni.Text);
		}

		#endregion

		#region SMP / SIMON

		private void bSMPzahoreni_Click(object sender, EventArgs e)
		{
			ResetWithMessage(SmpDevice.SmpResetCodes.RESET_ZAHORENI, "Zahoreni");
		}

		private void bSimonPlusZaklad_Click(object sender, EventArgs e)
		{
			ZakladniHodnoty(new UniversalConstants(devM.ident));
		}

		private void bSimonPlusU_Click(object sender, EventArgs e)
		{
			// The voltage connected (Pripojene Napeti).
			KalibraceReset(Zapamatuj.ToFloat(tSIMONPLUSu.Text), 0f, SmpDevice.SmpResetCodes.RESET_TO_CALIBR, "Kalibrace U");
		}

		private void bSimonPlusI_Click(object sender, EventArgs e)
		{
			KalibraceReset(230f, 5f, SmpDevice.SmpResetCodes.RESET_TO_CALIBR_I1_SIMON, "Kalibrace I");
		}

		private void bSIMONplusTeplota_Click(object sender, EventArgs e)
		{
			ResetWithMessage(SmpDevice.SmpResetCodes.RESET_TO_CALIBR_T, "Kalibrace T");
		}

		private void bSIMONPQbaseValues_Click(object sender, EventArgs e)
		{
			ZakladniHodnoty(new UniversalConstants(devM.ident));
		}

		private void bSimonPQWifi_Click(object sender, EventArgs e)
		{
			// The WiFi module's rate through its AT commands (C_UNI_WIFI): the list starts at
			// 4800 Bd, which the module calls ATBD2.
			SmpATcommand cmd = new SmpATcommand("+++");
			devM.GetData<SmpATcommand>(cmd.StringToATCommand("+++"));
			devM.GetData<SmpATcommand>(cmd.StringToATCommand("ATBD" + (cSimonWifi.SelectedIndex + 2).ToString("X") + "\r"));
			devM.GetData<SmpATcommand>(cmd.StringToATCommand("ATWR" + "\r"));
			if (devM.GetData<SmpATcommand>(cmd.StringToATCommand("ATCN" + "\r")) != null)
				MessageOK(cSimonWifi.Text);
			else
				MessageErr("Neuspesna operace");
		}

		#endregion

		#region SMC

		private void bSMCbase_Click(object sender, EventArgs e)
		{
			ZakladniHodnoty(new UniversalConstants(devM.ident));
		}

		private void bSMCui_Click(object sender, EventArgs e)
		{
			// U and the calibration current of the SMC page, 3f / 1f.
			MeatestNewKalibrator.Gvalues.Phase3 = cSMCphase.SelectedIndex == 0;
			KalibraceReset(Zapamatuj.ToFloat(tSMCu.Text), Zapamatuj.ToFloat(tSMCical.Text), SmpDevice.SmpResetCodes.RESET_TO_CALIBR, "Kalibrace U,I");
		}

		private void bSMCAnalog_Click(object sender, EventArgs e)
		{
			ResetWithMessage(SmpDevice.SmpResetCodes.RESET_TO_CALIBR_A, "Kalibrace A");
		}

		private void bSMCaOutput_Click(object sender, EventArgs e)
		{
			// The device's analog calibration (RESET_TO_CALIBR_A) covers its inputs and outputs.
			bSMCAnalog_Click(sender, e);
		}

		private void bSMCioffset_Click(object sender, EventArgs e)
		{
			// SMC/D: the calibration request's and answer's layout is in no file (QUADETOR-Lib keeps SMCcalibration as raw bytes).
		}

		private void bSMCigainp_Click(object sender, EventArgs e)
		{
			// SMC/D: the calibration request's and answer's layout is in no file (QUADETOR-Lib keeps SMCcalibration as raw bytes).
		}

		private void bSMCigainm_Click(object sender, EventArgs e)
		{
			// SMC/D: the calibration request's and answer's layout is in no file (QUADETOR-Lib keeps SMCcalibration as raw bytes).
		}

		private void bSMCigainAC_Click(object sender, EventArgs e)
		{
			// SMC/D: the calibration request's and answer's layout is in no file (QUADETOR-Lib keeps SMCcalibration as raw bytes).
		}

		private void bSMCcalRAC_Click(object sender, EventArgs e)
		{
			// SMC/D: the calibration request's and answer's layout is in no file (QUADETOR-Lib keeps SMCcalibration as raw bytes).
		}

		private void bSMCread_Click(object sender, EventArgs e)
		{
			// SMC/D: the constants' layout (T Offset, T Gain, ...) is in no file (QUADETOR-Lib keeps SMCKonstants as raw bytes).
		}

		private void bSMCwrite_Click(object sender, EventArgs e)
		{
			// SMC/D: the constants' layout (device number, ...) is in no file (QUADETOR-Lib keeps SMCKonstants as raw bytes).
		}

		#endregion

		#region SMY/Z

		/// <summary>
		/// Folder of the SMY constants files (Save File / Load File).
		/// </summary>
		private string PathSmyC = "";

		/// <summary>
		/// Shows SMYconst on the constants page the way the impulse test does.
		/// </summary>
		private void ShowSmyConst()
		{
			LabelControl[] l = { lK1Y, lK2Y, lK3Y, lK4Y, lK5Y, lK6Y, lK7Y, lK8Y, lK9Y, lK10Y, lK11Y, lK12Y, lKA1, lKA2, lKE1, lKE2, lKE3 };
			for (int i = 0; i < l.Length; i++)
				l[i].Text = "---";
			if (SMYconst != null)
			{
				ushort[] v = { SMYconst.k1, SMYconst.k2, SMYconst.k3, SMYconst.k4, SMYconst.k5, SMYconst.k6, SMYconst.k7, SMYconst.k8, SMYconst.k9, SMYconst.k10, SMYconst.k11, SMYconst.k12, SMYconst.A1, SMYconst.A2, SMYconst.E1, SMYconst.E2, SMYconst.E3 };
				for (int i = 0; i < l.Length; i++)
					l[i].Text = v[i].ToString() + " (" + Zapamatuj.DecToHex(v[i], 4) + ")";
			}
			LabelsMezeY();
		}

		private void bSmyCRE_Click(object sender, EventArgs e)
		{
			SMYconst = devM.GetData<SmyzConstants>();
			ShowSmyConst();
			if (SMYconst != null)
				MessageOK("Konstanty nacteny uspesne");
			else
				MessageErr("Neuspesna operace");
		}

		private void bSmyCWE_Click(object sender, EventArgs e)
		{
			if (devM.SetData(SMYconst))
				MessageOK("Konstanty zapsany uspesne");
			else
				MessageErr("Neuspesna operace");
		}

		private void bSmyCFolder_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog d = new FolderBrowserDialog();
			d.SelectedPath = PathSmyC;
			if (d.ShowDialog() == DialogResult.OK)
				PathSmyC = d.SelectedPath;
		}

		private void bSmyCSFile_Click(object sender, EventArgs e)
		{
			SaveFileDialog d = new SaveFileDialog();
			d.InitialDirectory = PathSmyC;
			d.FileName = SMYconst.DeviceNumber.ToString() + ".smyc";
			if (d.ShowDialog() == DialogResult.OK)
				File.WriteAllBytes(d.FileName, SMYconst.toByteArray().bytes);
		}

		private void bSmyCLFile_Click(object sender, EventArgs e)
		{
			OpenFileDialog d = new OpenFileDialog();
			d.InitialDirectory = PathSmyC;
			if (d.ShowDialog() != DialogResult.OK)
				return;
			SMYconst = new SmyzConstants(new ByteArray(File.ReadAllBytes(d.FileName)));
			ShowSmyConst();
		}

		private void bSmyCLimit_Click(object sender, EventArgs e)
		{
			ReadMeze();
			LabelsMezeY();
		}

		private void bSMYLimitPath_Click(object sender, EventArgs e)
		{
			// One limits file serves the Novar and the SMY constants (ReadMeze).
			bNovarLimitP_Click(sender, e);
		}

		private void bSMYStart_Click(object sender, EventArgs e)
		{
			// U,I: the calibrator gives 230 V / 5 A and the device calibrates itself.
			KalibraceReset(230f, 5f, SmpDevice.SmpResetCodes.RESET_TO_CALIBR, "Kalibrace U,I");
		}

		private void bSMZt_Click(object sender, EventArgs e)
		{
			ResetWithMessage(SmpDevice.SmpResetCodes.RESET_TO_CALIBR_T, "Kalibrace T");
		}

		private void bSMZaStart_Click(object sender, EventArgs e)
		{
			ResetWithMessage(SmpDevice.SmpResetCodes.RESET_TO_CALIBR_A, "Kalibrace A");
		}

		private void bSMZanalog_Click(object sender, EventArgs e)
		{
			// The outputs were driven to 20 mA: the constants are corrected by the currents read.
			SMYconst = devM.GetData<SmyzConstants>();
			SMYconst.A1 = (ushort)(SMYconst.A1 * 20f / Zapamatuj.ToFloat(tSMYA1.Text));
			SMYconst.A2 = (ushort)(SMYconst.A2 * 20f / Zapamatuj.ToFloat(tSMYA2.Text));
			ShowSmyConst();
			bSmyCWE_Click(sender, e);
		}

		private void bSMYWrite_Click(object sender, EventArgs e)
		{
			bSmyCWE_Click(sender, e);
		}

		private void bSMYRele_Click(object sender, EventArgs e)
		{
			// The constants block carries the relay flag (Rele).
			SMYconst = devM.GetData<SmyzConstants>();
			SMYconst.Rele = true;
			bSmyCWE_Click(sender, e);
		}

		private void bSMYreset_Click(object sender, EventArgs e)
		{
			ResetWithMessage(SmpDevice.SmpResetCodes.RESET_DEVICE, "Reset");
		}

		private void bSMZelmeter_Click(object sender, EventArgs e)
		{
			new FormDeviceActData(devM, typeof(SmyzJaltaroActData), true).Show();
		}

		#endregion
	}
}
