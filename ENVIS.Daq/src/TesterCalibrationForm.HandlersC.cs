// Event handlers of the calibration form's designer (third third: F4 steps, constants view, probes, simulation, report files, parallel run, Novar T).
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using QUADETOR;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.Calibrators;
using QUADETOR.Structures.SMP;

namespace ENVIS.Daq
{
	public partial class TesterCalibrationForm : DevExpress.XtraEditors.XtraForm
	{
		#region Constants view (F4)

		private void bheader_Click(object sender, EventArgs e)
		{
			propertyGridControl1.SelectedObject = (Const as UniversalConstants).header;
		}

		private void bbasic_Click(object sender, EventArgs e)
		{
			propertyGridControl1.SelectedObject = (Const as UniversalConstants).basic;
		}

		private void bmain_Click(object sender, EventArgs e)
		{
			propertyGridControl1.SelectedObject = (Const as UniversalConstants).main.d;
		}

		private void bcorection_Click(object sender, EventArgs e)
		{
			propertyGridControl1.SelectedObject = (Const as UniversalConstants).corection.d;
		}

		private void bspecial_Click(object sender, EventArgs e)
		{
			propertyGridControl1.SelectedObject = (Const as UniversalConstants).special.d;
		}

		#endregion

		#region Kalibrace (F4)

		private void bWriteMac_Click(object sender, EventArgs e)
		{
			// The MAC sits in the special table of the constants, written to flash as the time calibration writes RTC_SINCH.
			UniversalConstants c = devM.GetUniversalConstants() as UniversalConstants;
			if (c == null || c.S_F4 == null)
			{
				MessageErr("doesn't support");
				return;
			}
			c.S_F4.MAC = Convert.ToUInt64(tF4MAC.Text);
			c.S_F4.SaveToFlash = 1;
			if (devM.SetData(c))
				MessageOK("MAC: " + c.S_F4.MAC.ToString());
			else
				MessageErr("Neuspesna operace");
		}

		private void simpleButton12_Click(object sender, EventArgs e)
		{
			// Time Cor.: the clock correction (RTC_SINCH, as the parallel Time cal computes it) set to the chosen value.
			UniversalConstants c = devM.GetUniversalConstants() as UniversalConstants;
			if (c == null || c.S_F4 == null)
			{
				MessageErr("doesn't support");
				return;
			}
			c.S_F4.RTC_SINCH = (short)Zapamatuj.ToFloat(cTimCorT.Text);
			c.S_F4.SaveToFlash = 1;
			if (devM.SetData(c))
				MessageOK("RTC_SYNCH set to: " + c.S_F4.RTC_SINCH.ToString());
			else
				MessageErr("Neuspesna operace");
		}

		private void bf4IO_Click(object sender, EventArgs e)
		{
			// The IO test step (Test_51_IO) of the calibration worker.
			lKrok.Clear();
			lKrok.Add(51);
			KRP.StartBW("IO", kalibraceKLASA_U_DoWork2);
			KRP.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompletedKLASA);
		}

		private void bf4TE_Click(object sender, EventArgs e)
		{
			// The temperature step of the calibration worker (the device's Te onto the report page's temperature).
			Klasa_SetCalib = true;
			lKrok.Clear();
			lKrok.Add(8);
			KRP.StartBW("Te", kalibraceKLASA_U_DoWork2);
			KRP.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompletedKLASA);
		}

		private void simpleButton20_Click(object sender, EventArgs e)
		{
			// The residual current step (Ircmk... of the correction table) is in no file, nor its points.
		}

		private void bf4AI2_Click(object sender, EventArgs e)
		{
			// The 10 V analog input step (Ak2, Aq2 of the correction table) is in no file, nor its points.
		}

		private void bf4AI_Click(object sender, EventArgs e)
		{
			// The analog input step (Ak, Aq of the correction table) is in no file, nor its points.
		}

		private void bf4AO_Click(object sender, EventArgs e)
		{
			// The analog output step is in no file, nor its points.
		}

		private void bw_RunWorkerCompletedKLASA(object sender, RunWorkerCompletedEventArgs e)
		{
			// The constants the steps computed (the worker's result, Const) are shown again.
			propertyGridControl1.Refresh();
		}

		private void simpleButton24_Click(object sender, EventArgs e)
		{
			// The calibrator gives the Set row of the Meatest page (50 Hz).
			ConnectToMeatest();
			CalibratorsBasic.SetValues(50f, Zapamatuj.ToFloat(tf4u.Text), Zapamatuj.ToFloat(tf4i.Text));
		}

		private void simpleButton25_Click(object sender, EventArgs e)
		{
			CalibratorsBasic.Vypni();
		}

		private void simpleButton15_Click(object sender, EventArgs e)
		{
			// No file tells what sets the DRALETO protocol apart; it runs the same points.
			StartProtokol2(false);
		}

		private void bTest_Click(object sender, EventArgs e)
		{
			// No part of the project says what this test next to the certificate buttons runs.
		}

		private void bePwfw_ButtonPressed(object sender, ButtonPressedEventArgs e)
		{
			OpenFileDialog d = new OpenFileDialog();
			if (d.ShowDialog() == DialogResult.OK)
				bePwfw.Text = d.FileName;
		}

		private void cPwfwModule_CheckedChanged(object sender, EventArgs e)
		{
			// Nothing to do on the change itself: no part reads the check box but the firmware write.
		}

		#endregion

		#region Probes (Sondy)

		private void cF4FlexTypeNew_EditValueChanged(object sender, EventArgs e)
		{
			// The probe fields are read when the flex calibration starts (bF4FlexCalibratiion_Click).
		}

		private void bf4FlexGet_Click(object sender, EventArgs e)
		{
			ConstFlex = devM.GetData<FlexConstants>();
			propertyGridControl1.SelectedObject = ConstFlex;
			if (ConstFlex != null)
				MessageOK("Konstanty nacteny uspesne");
			else
				MessageErr("Neuspesna operace");
		}

		private void bf4FlexSet_Click(object sender, EventArgs e)
		{
			// As the worker's flex write (step 52): nothing to write before Flex Get or a flex calibration.
			if (ConstFlex != null && devM.SetData(ConstFlex))
				MessageOK("Konstanty zapsany uspesne");
			else
				MessageErr("Neuspesna operace");
		}

		private void cSonda_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The range is the probe's nominal value, after its prefix (SPQ-I, CSA-P...); the list's empty line leaves it.
			if (cSonda.Text.Length > 5)
				cSondaR.Text = Zapamatuj.ToFloat(cSonda.Text.Substring(5)).ToString();
		}

		#endregion

		#region Options (Main)

		private void button1_Click_1(object sender, EventArgs e)
		{
			// Generate: an option activation code; no code can be made here.
			MessageErr("No code can be made here.");
		}

		private void button2_Click_1(object sender, EventArgs e)
		{
			// Decode: an option activation code; no code can be made here.
			MessageErr("No code can be made here.");
		}

		private void button3_Click(object sender, EventArgs e)
		{
			// Set to device: the generated option code; no code can be made here, so there is none to set.
			MessageErr("No code can be made here.");
		}

		private void cSMPplus_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			// The checked options only feed the option code, which is not made here.
		}

		private void button4_Click(object sender, EventArgs e)
		{
			// Admin Password: a device access code; no code can be made here.
			MessageErr("No code can be made here.");
		}

		#endregion

		#region Meatest page

		private void cKalibrator_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Com: the Meatest on the serial port; ETH Fluke: the Fluke; ETH Meatest 133C / 133: the Meatest on the network.
			CalibratorsBasic.Globls.FindFluke = cKalibrator.SelectedIndex == 0 ? 0 : (cKalibrator.SelectedIndex == 1 ? 1 : 2);
		}

		private void cbMeatest_DropDown(object sender, EventArgs e)
		{
			cbMeatest.Items.Clear();
			cbMeatest.Items.AddRange(SerialPort.GetPortNames());
		}

		private void cCalibSlow_CheckedChanged(object sender, EventArgs e)
		{
			CalibratorsBasic.Globls.SlowValues = cCalibSlow.Checked;
		}

		private void simpleButton17_Click(object sender, EventArgs e)
		{
			new Calibration_EN_61557_12(devM, Const as UniversalConstants).Show();
		}

		#endregion

		#region Simulation

		/// <summary>
		/// Sets the calibrator to the three voltages and currents with their angles of one row of the Simulation page (50 Hz).
		/// </summary>
		private void SimSet(TextEdit u1, TextEdit u2, TextEdit u3, TextEdit uf1, TextEdit uf2, TextEdit uf3, TextEdit i1, TextEdit i2, TextEdit i3, TextEdit if1, TextEdit if2, TextEdit if3)
		{
			ConnectToMeatest();
			// The source as the calibration worker chooses it.
			cmk.fluke = CalibratorsBasic.Globls.TypKalibratoru == CalibratorsBasic.ETyp_Kalibratoru.Fluke;
			cmk.basicCalib = !cmk.fluke && CalibratorsBasic.Globls.TypKalibratoru != CalibratorsBasic.ETyp_Kalibratoru.Meatest_New;
			cmk.init = false;
			cmk.Set(new QUADETOR.GUILib.Calibration_EN_61557_12.Mpoint(50f,
				Zapamatuj.ToFloat(u1.Text), Zapamatuj.ToFloat(u2.Text), Zapamatuj.ToFloat(u3.Text),
				Zapamatuj.ToFloat(uf1.Text), Zapamatuj.ToFloat(uf2.Text), Zapamatuj.ToFloat(uf3.Text),
				Zapamatuj.ToFloat(i1.Text), Zapamatuj.ToFloat(i2.Text), Zapamatuj.ToFloat(i3.Text),
				Zapamatuj.ToFloat(if1.Text), Zapamatuj.ToFloat(if2.Text), Zapamatuj.ToFloat(if3.Text)));
		}

		private void bsimSet_Click(object sender, EventArgs e)
		{
			SimSet(tsimU1_1, tsimU2_1, tsimU3_1, tsimUf1_1, tsimUf2_1, tsimUf3_1, tsimI1_1, tsimI2_1, tsimI3_1, tsimIf1_1, tsimIf2_1, tsimIf3_1);
		}

		private void bsimSet_2_Click(object sender, EventArgs e)
		{
			SimSet(tsimU1_2, tsimU2_2, tsimU3_2, tsimUf1_2, tsimUf2_2, tsimUf3_2, tsimI1_2, tsimI2_2, tsimI3_2, tsimIf1_2, tsimIf2_2, tsimIf3_2);
		}

		private void bsimSet_3_Click(object sender, EventArgs e)
		{
			SimSet(tsimU1_3, tsimU2_3, tsimU3_3, tsimUf1_3, tsimUf2_3, tsimUf3_3, tsimI1_3, tsimI2_3, tsimI3_3, tsimIf1_3, tsimIf2_3, tsimIf3_3);
		}

		private void bsimSet_4_Click(object sender, EventArgs e)
		{
			SimSet(tsimU1_4, tsimU2_4, tsimU3_4, tsimUf1_4, tsimUf2_4, tsimUf3_4, tsimI1_4, tsimI2_4, tsimI3_4, tsimIf1_4, tsimIf2_4, tsimIf3_4);
		}

		private void bsimSet_5_Click(object sender, EventArgs e)
		{
			SimSet(tsimU1_5, tsimU2_5, tsimU3_5, tsimUf1_5, tsimUf2_5, tsimUf3_5, tsimI1_5, tsimI2_5, tsimI3_5, tsimIf1_5, tsimIf2_5, tsimIf3_5);
		}

		private void bsimStop_Click(object sender, EventArgs e)
		{
			CalibratorsBasic.Vypni();
		}

		private void bsimSetDi_Click(object sender, EventArgs e)
		{
			// No calibrator driver of the project has digital outputs to give the DI states.
		}

		#endregion

		#region Report page

		private void tRVstupni_Properties_ButtonPressed(object sender, ButtonPressedEventArgs e)
		{
			OpenFileDialog d = new OpenFileDialog();
			d.DefaultExt = "ini";
			d.Filter = "*.ini | *.ini";
			if (d.ShowDialog() == DialogResult.OK)
				tRVstupni.Text = d.FileName;
		}

		private void tRVstupni_EditValueChanged(object sender, EventArgs e)
		{
			// The input file is read where a protocol starts (ReadINIFile).
		}

		private void tRVystupni_Properties_ButtonPressed(object sender, ButtonPressedEventArgs e)
		{
			FolderBrowserDialog d = new FolderBrowserDialog();
			d.SelectedPath = tRVystupni.Text;
			if (d.ShowDialog() == DialogResult.OK)
				tRVystupni.Text = d.SelectedPath;
		}

		private void tTconfig_Properties_ButtonPressed(object sender, ButtonPressedEventArgs e)
		{
			OpenFileDialog d = new OpenFileDialog();
			if (d.ShowDialog() == DialogResult.OK)
				tTconfig.Text = d.FileName;
		}

		private void cProtokolJazyk_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The language is read where the protocol is made.
		}

		private void simpleButton11_Click(object sender, EventArgs e)
		{
			StartProtokol2(false);
		}

		private void simpleButton16_Click(object sender, EventArgs e)
		{
			// The protocol from an INI file that holds the measured values: no calibrator, no device.
			bINItoPDF = true;
			protokolEmi = false;
			ReportList = ReadINIFile(tRVstupni.Text);
			KRP.StartBW("INI to PDF", CreateProtokol2_DoWork);
		}

		#endregion

		#region Parallel

		private void tPupgrade_Properties_ButtonPressed(object sender, ButtonPressedEventArgs e)
		{
			OpenFileDialog d = new OpenFileDialog();
			if (d.ShowDialog() == DialogResult.OK)
				bePufw.Text = d.FileName;
		}

		/// <summary>
		/// The parallel calibration, IO, default configuration or protocol (pcalT): one child task a device of the bench
		/// (calibrationI_DoWork), all of one group (pcal) that waits for each other; then the devices are disconnected.
		/// </summary>
		private void calibration_DoWork(object sender, DoWorkEventArgs e)
		{
			CParaleTask lp = (CParaleTask)e.Argument;
			CpSetIP cip = pSetIP();
			if (cip == null)
				return;
			lp.tag1 = cip;
			lp.taskName = pcalT.ToString();
			CDevices d = new CDevices();
			lp.tag4 = d;
			pcal = new CPCalibrate();
			pcal.d = d;
			pcal.pt = lp;
			lp.Report(lp.taskName + " Started");
			for (int i = 0; i < cip.cnt; i++)
			{
				CParaleTask cl = new CParaleTask(lp);
				cl.tag3 = i;
				lp.child.Add(cl);
				lp.ReportLB(i, (cip.sn + i).ToString() + " Start");
				cl.Start(new DoWorkEventHandler(calibrationI_DoWork), null);
			}
			while (lp.child.Exists(c => c.bw.IsBusy))
				System.Threading.Thread.Sleep(20);
			lp.Report(lp.taskName + " Completed");
			d.DisconnectAll();
		}

		#endregion

		#region Krabicka / SIMON / bottom buttons

		private void simpleButton22_Click(object sender, EventArgs e)
		{
			// No part of the project says what this test of the box page runs.
		}

		private void simpleButton23_Click(object sender, EventArgs e)
		{
			// No part of the project says what this second test of the box page runs.
		}

		private void simpleButton5_Click(object sender, EventArgs e)
		{
			// SIMON PQ current calibration of its flex probes in the box (probe type and count beside the button): the device
			// calibrates itself on the flex reset code, the calibrator giving the current as for I - A/D.
			KalibraceReset(230f, 5f, SmpDevice.SmpResetCodes.RESET_TO_CALIBR_I2_FLEX, "Kalibrace I - Krabicka");
		}

		/// <summary>
		/// Switches the device's outputs (relays: o, LEDs: l, bit patterns) through the IO calibration step, as Test_51_IO does.
		/// </summary>
		private void SetIO(float o, float l)
		{
			SimonI2KalibrationPhase d = new SimonI2KalibrationPhase();
			d.Krok = 51;
			d.SetInput(o, l, 0, 0);
			devM.SetData(d);
		}

		private void simpleButton1_Click(object sender, EventArgs e)
		{
			SetIO(0, 1);
		}

		private void simpleButton2_Click(object sender, EventArgs e)
		{
			SetIO(0, 2);
		}

		private void simpleButton3_Click(object sender, EventArgs e)
		{
			SetIO(1, 0);
		}

		private void simpleButton4_Click(object sender, EventArgs e)
		{
			SetIO(2, 0);
		}

		private void simpleButton18_Click(object sender, EventArgs e)
		{
			// No part of the project says which XLS file the form opens.
		}

		private void simpleButton19_Click(object sender, EventArgs e)
		{
			// No part of the project says what the form writes to an XLS file.
		}

		private void simpleButton13_Click(object sender, EventArgs e)
		{
			// The test configuration, as the Kalibrace group's Config sends it.
			bSetConfig_Click(sender, e);
		}

		private void simpleButton7_Click(object sender, EventArgs e)
		{
			// The Novar's relay test, as the Manual group's Test runs it.
			bNovarRelayTest_Click(sender, e);
		}

		#endregion

		#region Novar T

		private void simpleButton6_Click_2(object sender, EventArgs e)
		{
			// N1003/5: no part of the project holds this Novar test.
		}

		private void simpleButton8_Click(object sender, EventArgs e)
		{
			// N1007: no part of the project holds this Novar test.
		}

		private void simpleButton9_Click(object sender, EventArgs e)
		{
			// Konec: ends the Novar tests above, which no part of the project holds.
		}

		private void bStopItech_Click(object sender, EventArgs e)
		{
			// No part of the project has a driver of the ITECH source.
		}

		#endregion
	}
}
