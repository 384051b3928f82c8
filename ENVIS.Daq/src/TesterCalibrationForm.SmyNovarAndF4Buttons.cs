/*
 * Runs the calibration and test actions behind several buttons on the tester calibration form, for
 * an SMY32T-type device and for devices whose constants are UniversalConstants with F4 data
 * blocks. The SMY test reads and shows the device constants, sets up the calibrator, writes a test
 * output configuration, waits for the operator, then switches the calibrator off and zeroes those
 * settings again. The F4 buttons share one pattern: set the form's Klasa_* fields, fill lKrok with
 * step numbers, call ConnectToMeatest, then start kalibraceKLASA_U_DoWork2 through KRP.StartBW and
 * attach bw_RunWorkerCompletedKLASA. The buttons share devM, Const, lKrok and the Klasa_* fields,
 * and each click sets the fields before its worker starts.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraVerticalGrid;

using QUADETOR;
using QUADETOR.Communication;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Lib.DT;
using QUADETOR.Structures.Calibrators;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures;

namespace ENVIS.Daq
{
	public partial class TesterCalibrationForm : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Ends early without touching the calibrator when the constants can't be read, and ends
		/// before writing anything when the output config can't be read; a failed calibrator
		/// connection only shows a warning.
		/// </summary>
		private void bSMYTimp_Click(object sender, EventArgs e)
		{
			//kontrola zvoleneho pristroje
			if (devM.ident == null || !devM.ident.Identifycation.isDeviceType(EDeviceType.SMY32T))
			{
				// Runs when there is no identity yet or it is not SMY32T: a new identity is built,
				// restricted to three accepted types, and devM then queries the device
				// identification.
				SmyzIdentify smyzIdTimp = new SmyzIdentify();
				devM.ident = new SmpIdentify(smyzIdTimp);
				//doplnime povolenej typ
				devM.ident.Identifycation.deviceTypes.Clear();
				devM.ident.Identifycation.deviceTypes.Add(EDeviceType.SMYZ32);
				devM.ident.Identifycation.deviceTypes.Add(EDeviceType.SMY_Z32T);
				devM.ident.Identifycation.deviceTypes.Add(EDeviceType.SMY32T);
				//identifikace
				devM.GetData<SmyzIdentify>();
			}
			//overeni zda neni disconnect
			if (devM.DeviceConnected == null || devM.DeviceConnected.isDeviceType(EDeviceType.DEVICE_FINDER) || devM.DeviceConnected.propsType == SmyzIdentify.SmyzPropsType.DISCONNECTED)
			{
				// With no connected device, a device finder, or a props type reporting
				// DISCONNECTED, a fixed identity is built locally (props type 48, device type
				// SMY32T), so the later reads go out as to an SMY32T.
				SmyzIdentify smyzIdTimp = new SmyzIdentify();
				ushort propsType = 48;
				smyzIdTimp.PropsType = propsType;
				// The enum passes through uint and is cast down to ushort because DeviceType is a
				// ushort; an unchecked cast keeps only the low 16 bits.
				uint deviceType = (uint)EDeviceType.SMY32T;
				smyzIdTimp.DeviceType = (ushort)deviceType;
				SmpIdentify smpIdTimp = new SmpIdentify(smyzIdTimp);
				devM.ident = smpIdTimp;
			}
			//kontrola konstant
			SMYconst = devM.GetData<SmyzConstants>();
			if (SMYconst == null)
			{
				// Each constant label shows "---" and LabelsMezeY still runs before the message
				// and the return.
				this.lK1Y.Text = "---";
				this.lK2Y.Text = "---";
				this.lK3Y.Text = "---";
				this.lK4Y.Text = "---";
				this.lK5Y.Text = "---";
				this.lK6Y.Text = "---";
				this.lK7Y.Text = "---";
				this.lK8Y.Text = "---";
				this.lK9Y.Text = "---";
				this.lK10Y.Text = "---";
				this.lK11Y.Text = "---";
				this.lK12Y.Text = "---";
				this.lKA1.Text = "---";
				this.lKA2.Text = "---";
				this.lKE1.Text = "---";
				this.lKE2.Text = "---";
				this.lKE3.Text = "---";
				LabelsMezeY();
				AdvancedMessageBox.Show("Nejsou nacteny konstanty", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
				return;
			}
			// Each label shows the decimal value followed by Zapamatuj.DecToHex(value, 4) in
			// parentheses.
			this.lK1Y.Text = SMYconst.k1.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.k1, 4) + ")";
			this.lK2Y.Text = SMYconst.k2.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.k2, 4) + ")";
			this.lK3Y.Text = SMYconst.k3.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.k3, 4) + ")";
			this.lK4Y.Text = SMYconst.k4.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.k4, 4) + ")";
			this.lK5Y.Text = SMYconst.k5.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.k5, 4) + ")";
			this.lK6Y.Text = SMYconst.k6.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.k6, 4) + ")";
			this.lK7Y.Text = SMYconst.k7.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.k7, 4) + ")";
			this.lK8Y.Text = SMYconst.k8.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.k8, 4) + ")";
			this.lK9Y.Text = SMYconst.k9.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.k9, 4) + ")";
			this.lK10Y.Text = SMYconst.k10.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.k10, 4) + ")";
			this.lK11Y.Text = SMYconst.k11.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.k11, 4) + ")";
			this.lK12Y.Text = SMYconst.k12.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.k12, 4) + ")";
			this.lKA1.Text = SMYconst.A1.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.A1, 4) + ")";
			this.lKA2.Text = SMYconst.A2.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.A2, 4) + ")";
			this.lKE1.Text = SMYconst.E1.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.E1, 4) + ")";
			this.lKE2.Text = SMYconst.E2.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.E2, 4) + ")";
			this.lKE3.Text = SMYconst.E3.ToString() + " (" + Zapamatuj.DecToHex(SMYconst.E3, 4) + ")";
			LabelsMezeY();

			// The && short-circuits, so OpenPort runs only when no connection is open.
			// Convert.ToInt16 throws FormatException on non-numeric speed text and
			// OverflowException above 32767.
			if (!CalibratorsBasic.Globls.connected && 
				!CalibratorsBasic.OpenPort(
					18, 
					cbMeatest.Text, 
					Convert.ToInt16(cbPortSpeed.Text),
					cKalibrator.SelectedIndex,
					ipMeatest.Text
					)
				)
			{
				// Only a warning: the code goes on, and the operator sets the source by hand.
				AdvancedMessageBox.Show("Kalibrator neni Pripojen. Nastavte rucne 230V 5A", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
			}

			// Called whether or not the port opened.
			CalibratorsBasic.SetValues(50f, 230f, 5f);
				
			// Other fields keep the values read from the device, so SetData writes them back
			// unchanged.
			SmyzOutputConfig outputConfig = devM.GetData<SmyzOutputConfig>();
			if(outputConfig == null)
			{
				AdvancedMessageBox.Show("Nepodarilo se nacist config", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
				return;
			}
			outputConfig.PulseOut = 0x88;
			outputConfig.rkWh[0] = 10000;
			outputConfig.rkWh[1] = 10000;
			outputConfig.AOutCfg[0] = 0xc0;
			outputConfig.AOutMargin0[0] = 0;
			outputConfig.AOutMargin20[0] = 1000;
			outputConfig.AOutCfg[1] = 0xc0;
			outputConfig.AOutMargin0[1] = 0;
			outputConfig.AOutMargin20[1] = 1000;
			if(!devM.SetData(outputConfig))
			{
				AdvancedMessageBox.Show("Nepodarilo se nahrat config", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
			}
			// The modal box holds the test running until the operator confirms the end; only then
			// is the calibrator switched off.
			AdvancedMessageBox.Show("Ukoncit Test", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
			// The fields changed for the test are reset to zero on the same object and written
			// back; a failure here is only reported.
			CalibratorsBasic.Vypni();
			outputConfig.PulseOut = 0x00;
			outputConfig.rkWh[0] = 0;
			outputConfig.rkWh[1] = 0;
			outputConfig.AOutCfg[0] = 0x00;
			outputConfig.AOutMargin0[0] = 0;
			outputConfig.AOutMargin20[0] = 0;
			outputConfig.AOutCfg[1] = 0x00;
			outputConfig.AOutMargin0[1] = 0;
			outputConfig.AOutMargin20[1] = 0;
			if(!devM.SetData(outputConfig))
			{
				AdvancedMessageBox.Show("Nepodarilo se nahrat config", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Lets the operator pick a limits .ini file. Cancel or a path that doesn't exist leaves
		/// PathMezeNovar unchanged; otherwise the path is stored before ReadMeze is called.
		/// </summary>
		private void bNovarLimitP_Click(object sender, EventArgs e)
		{
			OpenFileDialog d = new OpenFileDialog();
			// OpenFileDialog adds this extension when a name is typed without one.
			d.DefaultExt = "ini";
			d.InitialDirectory = PathMezeNovar;
			if (d.ShowDialog() != DialogResult.OK)
				return;
			if (!File.Exists(d.FileName))
				return;
			PathMezeNovar = d.FileName;
			ReadMeze();
		}

		/// <summary>
		/// Does nothing unless Const is UniversalConstants. Resets the eight kUL/kIL gains in
		/// main.d to 1.0, copies identity fields from createIdentifyPanel2 into basic and special,
		/// sets SaveToFlash to 1, then writes all of Const to the device. The casts throw
		/// InvalidCastException if main.d is not M_F4 or special.d is not S_F4.
		/// </summary>
		private void bKLASAbase_Click(object sender, EventArgs e)
		{
			if (Const is UniversalConstants)
			{
				// ident is read from the panel again before the identity fields are copied.
				SmpIdentify ident = createIdentifyPanel2.ident;
				((UniversalConstants.TCalibMain.M_F4)((Const as UniversalConstants).main.d)).kUL1 = 1.0f;
				((UniversalConstants.TCalibMain.M_F4)((Const as UniversalConstants).main.d)).kUL2 = 1.0f;
				((UniversalConstants.TCalibMain.M_F4)((Const as UniversalConstants).main.d)).kUL3 = 1.0f;
				((UniversalConstants.TCalibMain.M_F4)((Const as UniversalConstants).main.d)).kUL4 = 1.0f;
				((UniversalConstants.TCalibMain.M_F4)((Const as UniversalConstants).main.d)).kIL1 = 1.0f;
				((UniversalConstants.TCalibMain.M_F4)((Const as UniversalConstants).main.d)).kIL2 = 1.0f;
				((UniversalConstants.TCalibMain.M_F4)((Const as UniversalConstants).main.d)).kIL3 = 1.0f;
				((UniversalConstants.TCalibMain.M_F4)((Const as UniversalConstants).main.d)).kIL4 = 1.0f;

				ident = createIdentifyPanel2.ident;
				(Const as UniversalConstants).basic.Hardware_Version = ident.HardwareVersion;
				(Const as UniversalConstants).basic.Props_Type = (ushort)ident.Identifycation.propsType;
				(Const as UniversalConstants).basic.Device_Type = ident.Identifycation.deviceType;
				(Const as UniversalConstants).basic.Device_Number = ident.DeviceNo;
				((UniversalConstants.TCalibSpecial.S_F4)((Const as UniversalConstants).special.d)).SubDeviceType1 = ident.Identifycation.SubDeviceType1;
				((UniversalConstants.TCalibSpecial.S_F4)((Const as UniversalConstants).special.d)).SubDeviceType2 = ident.Identifycation.SubDeviceType2;
				((UniversalConstants.TCalibSpecial.S_F4)((Const as UniversalConstants).special.d)).SubDeviceType3 = ident.Identifycation.SubDeviceType3;
				((UniversalConstants.TCalibSpecial.S_F4)((Const as UniversalConstants).special.d)).SubDeviceType4 = ident.Identifycation.SubDeviceType4;
				((UniversalConstants.TCalibSpecial.S_F4)((Const as UniversalConstants).special.d)).SubDeviceType5 = ident.Identifycation.SubDeviceType5;
				((UniversalConstants.TCalibSpecial.S_F4)((Const as UniversalConstants).special.d)).SubDeviceType6 = ident.Identifycation.SubDeviceType6;
				((UniversalConstants.TCalibSpecial.S_F4)((Const as UniversalConstants).special.d)).SaveToFlash = 1;
				// Result is reported to the operator; nothing is rolled back on failure.
				if (DeviceProvider.SetSmpData(deviceUrl, Const, 0, devM.encryptM))
					MessageOK("Konstanty zapsany uspesne");
				else
					MessageErr("Neuspesna operace");
			}
		}

		/// <summary>
		/// Voltage calibration: step 1 only, with Klasa_U the only mode flag set true.
		/// </summary>
		private void bf4u_Click(object sender, EventArgs e)
		{
			// Zapamatuj.ToFloat parses the operator's text boxes; the frequency is fixed at 51.
			Klasa_ikrat = 1.0f;
			Klasa_f = 51f;
			Klasa_u = Zapamatuj.ToFloat(tf4u.Text);
			Klasa_i = Zapamatuj.ToFloat(tf4i.Text);
			Klasa_im = Zapamatuj.ToFloat(tf4im.Text);
			Klasa_u2 = Zapamatuj.ToFloat(tf4u2.Text);
			Klasa_i2 = Zapamatuj.ToFloat(tf4i2.Text);
			Klasa_im2 = Zapamatuj.ToFloat(tf4im2.Text);
			// Klasa_p4 is true only when the first cf4p item is selected.
			Klasa_p4 = cf4p.SelectedIndex == 0;
			Klasa_p4s = false;
			Klasa_p1s = false;
			Klasa_p8s = false;
			Klasa_p3i = false;
			Klasa_3U4I = false;
			Klasa_U = true;
			Klasa_I = false;
			Klasa_Fi = false;
			Klasa_Fi1p = false;
			Klasa_FiTwoStep = false;
			Klasa_Ie = false;
			Klasa_SS = false;
			Klasa_Tr = false;
			Klasa_SetCalib = true;
			// lKrok is cleared before adding steps so no steps from an earlier run remain.
			lKrok.Clear();
			lKrok.Add(1);
			// The calibrator connection is made before the worker starts.
			ConnectToMeatest();
			//запускаем тест
			KRP.StartBW("KLASA", kalibraceKLASA_U_DoWork2);
			KRP.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompletedKLASA);
		}

		/// <summary>
		/// Line-to-line voltage calibration at 270 with step 16. It does not go through KRP:
		/// ultl.Calibrate runs on the calling thread.
		/// </summary>
		private void bf4ultl_Click(object sender, EventArgs e)
		{
			Klasa_uLtL = 270.0f;
			Klasa_SetCalib = true;
			lKrok.Clear();
			lKrok.Add(16);
			ConnectToMeatest();
			//запускаем тест
			if (ultl == null)
				ultl = new CULtL(devM, Const);
			// ultl is built only on the first click, from devM and Const as they are then; later
			// clicks reuse that instance.
			ultl.Calibrate();
		}

		/// <summary>
		/// Current calibration over three ranges (5.0, 0.5, 0.1). Needs Const to be
		/// UniversalConstants, since the as-cast otherwise yields null and the access throws
		/// NullReferenceException. Klasa_U, Klasa_Fi and the other mode flags not set here keep
		/// their values from earlier clicks.
		/// </summary>
		private void bf4i_Click(object sender, EventArgs e)
		{
			Klasa_ikrat = 1.0f;
			Klasa_i_R1_1 = 5.0f;
			Klasa_i_R1_2 = 5.0f;
			Klasa_i_R2_1 = 0.50f;
			Klasa_i_R2_2 = 0.50f;
			Klasa_i_R3_1 = 0.1f;
			Klasa_i_R3_2 = 0.1f;
			Klasa_f = 51f;
			Klasa_u = Zapamatuj.ToFloat(tf4u.Text);
			Klasa_i = Zapamatuj.ToFloat(tf4i.Text);
			Klasa_im = Zapamatuj.ToFloat(tf4im.Text);
			Klasa_u2 = Zapamatuj.ToFloat(tf4u2.Text);
			Klasa_i2 = Zapamatuj.ToFloat(tf4i2.Text);
			Klasa_im2 = Zapamatuj.ToFloat(tf4im2.Text);
			Klasa_p4 = cf4p.SelectedIndex == 0;
			Klasa_3U4I = false;
			Klasa_p4 = true;
			Klasa_p1s = true;
			// The 8-current variant of the main block turns on the 8-channel flag.
			if ((Const as UniversalConstants).main.d is UniversalConstants.TCalibMain.M_F4_I8)
				Klasa_p8s = true;
			else
				Klasa_p8s = false;
			Klasa_SetCalib = true;
			Klasa_I = true;
			bool SCIA = false;
			// Table type 7 selects steps 3, 4 and 5; any other type selects step 2 alone.
			if (((Const as UniversalConstants).header.TypOfCalibrTab == 7))
				SCIA = true;
			lKrok.Clear();
			if (SCIA)
			{
				lKrok.Add(3);
				lKrok.Add(4);
				lKrok.Add(5);
			}
			else

				lKrok.Add(2);
			ConnectToMeatest();
			//запускаем тест
			KRP.StartBW("KLASA", kalibraceKLASA_U_DoWork2);
			KRP.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompletedKLASA);
		}

		/// <summary>
		/// Voltage, current and phase in one run. Example: with TypOfCalibrTab 7 lKrok becomes [1,
		/// 3, 4, 5, 6]; otherwise [1, 2, 6].
		/// </summary>
		private void bf4ui_Click(object sender, EventArgs e)
		{
			Klasa_ikrat = 1.0f;
			Klasa_i_R1_1 = 5.0f;
			Klasa_i_R1_2 = 5.0f;
			Klasa_i_R2_1 = 0.50f;
			Klasa_i_R2_2 = 0.50f;
			Klasa_i_R3_1 = 0.1f;
			Klasa_i_R3_2 = 0.1f;
			Klasa_f = 51f;
			Klasa_u = Zapamatuj.ToFloat(tf4u.Text);
			Klasa_i = Zapamatuj.ToFloat(tf4i.Text);
			Klasa_im = Zapamatuj.ToFloat(tf4im.Text);
			Klasa_u2 = Zapamatuj.ToFloat(tf4u2.Text);
			Klasa_i2 = Zapamatuj.ToFloat(tf4i2.Text);
			Klasa_im2 = Zapamatuj.ToFloat(tf4im2.Text);
			Klasa_p4 = cf4p.SelectedIndex == 0;
			Klasa_p4s = false;
			Klasa_p1s = false;
			Klasa_p8s = false;
			Klasa_p3i = false;
			Klasa_3U4I = false;
			Klasa_U = true;
			Klasa_I = true;
			Klasa_Fi = true;
			Klasa_Fi1p = false;
			Klasa_FiTwoStep = false;
			Klasa_Ie = false;
			Klasa_SS = false;
			Klasa_Tr = false;
			Klasa_SetCalib = true;
			bool SCIA = false;
			if (((Const as UniversalConstants).header.TypOfCalibrTab == 7))
				SCIA = true;
			lKrok.Clear();
			lKrok.Add(1);
			if (SCIA)
			{
				lKrok.Add(3);
				lKrok.Add(4);
				lKrok.Add(5);
			}
			else
				lKrok.Add(2);

			lKrok.Add(6);

			ConnectToMeatest();
			//запускаем тест
			KRP.StartBW("KLASA", kalibraceKLASA_U_DoWork2);
			KRP.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompletedKLASA);

		}

		/// <summary>
		/// Phase calibration only: step 6, with Klasa_Fi the only mode flag set true.
		/// </summary>
		private void bf4fi_Click(object sender, EventArgs e)
		{
			Klasa_ikrat = 1.0f;
			Klasa_f = 51f;
			Klasa_u = Zapamatuj.ToFloat(tf4u.Text);
			Klasa_i = Zapamatuj.ToFloat(tf4i.Text);
			Klasa_im = Zapamatuj.ToFloat(tf4im.Text);
			Klasa_u2 = Zapamatuj.ToFloat(tf4u2.Text);
			Klasa_i2 = Zapamatuj.ToFloat(tf4i2.Text);
			Klasa_im2 = Zapamatuj.ToFloat(tf4im2.Text);
			Klasa_p4 = cf4p.SelectedIndex == 0;
			Klasa_p4s = false;
			Klasa_p1s = false;
			Klasa_p8s = false;
			Klasa_p3i = false;
			Klasa_3U4I = false;
			Klasa_U = false;
			Klasa_I = false;
			Klasa_Fi = true;
			Klasa_Fi1p = false;
			Klasa_FiTwoStep = false;
			Klasa_Ie = false;
			Klasa_SS = false;
			Klasa_Tr = false;
			Klasa_SetCalib = true;

			lKrok.Clear();
			lKrok.Add(6);

			ConnectToMeatest();
			//запускаем тест
			KRP.StartBW("KLASA", kalibraceKLASA_U_DoWork2);
			KRP.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompletedKLASA);
		}

		/// <summary>
		/// Step 7 under the name "Uss". Only three flags are reset; every other Klasa_* value stays
		/// as the last button left it.
		/// </summary>
		private void bf4ss_Click(object sender, EventArgs e)
		{
			Klasa_p4 = false;
			Klasa_p4s = false;
			Klasa_3U4I = false;
			lKrok.Clear();
			lKrok.Add(7);

			ConnectToMeatest();
			//запускаем тест
			KRP.StartBW("Uss", kalibraceKLASA_U_DoWork2);
			KRP.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompletedKLASA);
		 }

		//zapis do flexu
		private void bF4FlexCalibratiion_Click(object sender, EventArgs e)
		{
			// The constants are shown in the property grid even when null, and the code goes on
			// after a failed read.
			ConstFlex = devM.GetData<FlexConstants>();
			propertyGridControl1.SelectedObject = ConstFlex;
			if (ConstFlex != null)
				MessageOK("Konstanty nacteny uspesne");
			else
				MessageErr("Neuspesna operace");

			// A full set of defaults is assigned first; the block from the next assignment
			// overrides several of them, so the values in effect are f 50, u 230, u2 46, i 1.0, im
			// 0.6, i2 0.24, im2 0.06.
			Klasa_p3i = false;
			Klasa_p4 = false;
			Klasa_p4s = false;
			Klasa_p1s = false;
			Klasa_p8s = false;
			Klasa_U = false;
			Klasa_I = false;
			Klasa_Fi = false;
			Klasa_Fi1p = false;
			Klasa_SS = false;
			Klasa_Tr = false;
			Klasa_SetCalib = false;
			Klasa_3U4I = false;
			Klasa_f = 51;
			Klasa_u = 230;
			Klasa_u2 = 46;
			Klasa_i = 1.0f;
			Klasa_im = 1.0f;
			Klasa_i2 = 1.0f;
			Klasa_im2 = 1.0f;
			Klasa_ikrat = 1.0f;
			Klasa_i_R1_1 = 1.0f;
			Klasa_i_R1_2 = 1.0f;
			Klasa_i_R2_1 = 0.5f;
			Klasa_i_R2_2 = 0.2f;
			Klasa_i_R3_1 = 0.1f;
			Klasa_i_R3_2 = 0.03f;

			Klasa_i = Klasa_i_R1_1;
			Klasa_f = 50;
			Klasa_ikrat = 1.0f;
			Klasa_u = 230;
			Klasa_i = 1.0f;
			Klasa_im = 0.6f;
			Klasa_i2 = 0.24f;
			Klasa_im2 = 0.06f;
			Klasa_3U4I = false;
			Klasa_p4 = true;
			Klasa_SetCalib = true;
			Klasa_U = true;
			Klasa_I = true;

			// Combo indexes are zero-based, so the first entry means one probe.
			uint pocetSond = (uint)cF4FlexIcnt.SelectedIndex + 1;
			int typSondy1 = cF4FlexTypeNew.SelectedIndex + 1;
			int typSondy2 = cF4FlexTypeNew2.SelectedIndex;
			// The first type sits in the low byte and the second is shifted into the next byte.
			// Example: indexes 2 and 1 give 3 + (1 << 8) = 259.
			int typSond = typSondy1 + (typSondy2 << 8);
			// The text is parsed as float and truncated toward zero, so "12.7" becomes 12.
			uint sondSd1 = (uint)Zapamatuj.ToFloat(cF4FlexSD1.Text);
			uint sondB = (uint)Zapamatuj.ToFloat(cF4FlexB.Text);
			// Fills F4Flex with calibration points, with the last argument true when the second
			// calibrator entry is selected; on failure the method returns before any calibrator
			// connection.
			if (!Zapamatuj.GetProbeCalibrationPoints((uint)typSond, sondSd1, sondB, pocetSond, F4Flex, cKalibrator.SelectedIndex == 1))
			{
				AdvancedMessageBox.Show("Nemame kalibracni body pro tento typ sondy", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
				return;
			}
			// Expert mode overwrites the first cnt points of F4Flex with manual values for four
			// channels.
			if (cSimonExpert.Checked)
			{
				float rr = Zapamatuj.ToFloat(tsimonik.Text);
				float sr11 = Zapamatuj.ToFloat(tsimonir11.Text);
				float sr21 = Zapamatuj.ToFloat(tsimonir21.Text);
				float sr31 = Zapamatuj.ToFloat(tsimonir31.Text);
				float sr41 = Zapamatuj.ToFloat(tsimonir41.Text);
				float sr1 = Zapamatuj.ToFloat(tsimonir1.Text);
				float sr2 = Zapamatuj.ToFloat(tsimonir2.Text);
				float sr3 = Zapamatuj.ToFloat(tsimonir3.Text);
				float sr4 = Zapamatuj.ToFloat(tsimonir4.Text);
				// With cnt zero or negative the loop is skipped; cnt beyond the arrays' third
				// dimension throws IndexOutOfRangeException.
				int cnt = (int)Zapamatuj.ToFloat(tsimonicnt.Text);
				for (int i = 0; i < cnt; ++i)
				{
					// Im holds the entered value and Is holds it divided by rr. Example: sr11 = 5
					// and rr = 10 give Im 5 and Is 0.5; rr = 0 gives infinity or NaN rather than
					// an exception.
					F4Flex.Is[0, 0, i] = sr11 / rr;
					F4Flex.Im[0, 0, i] = sr11;
					F4Flex.Is[1, 0, i] = sr1 / rr;
					F4Flex.Im[1, 0, i] = sr1;
					F4Flex.Is[0, 1, i] = sr21 / rr;
					F4Flex.Im[0, 1, i] = sr21;
					F4Flex.Is[1, 1, i] = sr2 / rr;
					F4Flex.Im[1, 1, i] = sr2;
					F4Flex.Is[0, 2, i] = sr31 / rr;
					F4Flex.Im[0, 2, i] = sr31;
					F4Flex.Is[1, 2, i] = sr3 / rr;
					F4Flex.Im[1, 2, i] = sr3;
					F4Flex.Is[0, 3, i] = sr41 / rr;
					F4Flex.Im[0, 3, i] = sr41;
					F4Flex.Is[1, 3, i] = sr4 / rr;
					F4Flex.Im[1, 3, i] = sr4;
				}


			}

			// Runs steps 23, 24 and 52 in order under the name "Flex".
			lKrok.Clear();
			lKrok.Add(23);
			lKrok.Add(24);
			lKrok.Add(52);
			ConnectToMeatest();
			//запускаем тест
			KRP.StartBW("Flex", kalibraceKLASA_U_DoWork2);
			KRP.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompletedKLASA);
		}

	}
}
