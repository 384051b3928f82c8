/*
 * Loads a UniversalConfigs snapshot into the installation settings panel. Most values are read
 * from the ic section and two from icg. Each value is written into a numeric editor, combo box or
 * text field, and whole groups are shown or hidden. Which groups appear depends on whether a key
 * exists, on bit flags in the cMode word, and on the device type and version reported by devM.
 * Absent keys are detected by reading with sentinel defaults such as uint.MaxValue, -1, -2, 0xFF
 * and -12345. Later steps deliberately overwrite values and visibility set by earlier ones, so the
 * order of the blocks matters. GUIchange stays true while the controls are written and is cleared
 * only at the very end.
 */
using System;
using System.Windows.Forms;
using QUADETOR.Lib;
using QUADETOR.Structures;
using ZedGraph;
using Resources;

namespace QUADETOR.GUILib
{
	public partial class C_UNI_Install_KLASA : AbstractSettingUniPanel
	{
		public override void SetToGUI(UniversalConfigs uni)
		{
			// Returns before touching any control when there is no config or no device model, so
			// GUIchange is left as it was.
			if (uni == null) return;
			if (devM == null) return;
			GUIchange = true;
			// Voltage and current channel counts, defaulting to 4, decide later which
			// cross-mapping rows are shown and which list entries read "N/A".
			int chU = uni.GetValue<int>(ic, "HW_U", 4);
			int chI = uni.GetValue<int>(ic, "HW_I", 4);

			// Reset on every load because a device-specific step further down raises this minimum
			// to 100, and a later load for another device must not keep it.
			numMTN.Properties.MinValue = 1;

			// The stored type of MTN picks the read width: uint when it is reported as float,
			// otherwise ushort with the four ratio editors capped at 65535.
			if (uni.GetType(ic, "MTN") == UniversalConfigs.Etyp.ET_float)
			{
				GuiHelper.setNumValueTT(numMTN, uni.GetValue<uint>(ic, "MTN", (uint)1));
				GuiHelper.setNumValueTT(numMTNs, uni.GetValue<uint>(ic, "MTNs", (uint)1));
				GuiHelper.setNumValueTT(numSMPU, uni.GetValue<float>(ic, "MultU", 1.0f));

				GuiHelper.setNumValueTT(numMTN_N, uni.GetValue<uint>(ic, "MTN_N", (uint)1));
				GuiHelper.setNumValueTT(numMTNs_N, uni.GetValue<uint>(ic, "MTNs_N", (uint)1));
				GuiHelper.setNumValueTT(numSMPU_N, uni.GetValue<float>(ic, "MultU_N", 1.0f));

				GuiHelper.setNumValueTT(numMTP, uni.GetValue<uint>(ic, "MTP", (uint)1));
				GuiHelper.setNumValueTT(numMTPs, uni.GetValue<uint>(ic, "MTPs", (uint)1));
				GuiHelper.setNumValueTT(numSMPI, uni.GetValue<float>(ic, "MultI", 1.0f));

				GuiHelper.setNumValueTT(numMTP_N, uni.GetValue<uint>(ic, "MTP_N", (uint)1));
				GuiHelper.setNumValueTT(numMTPs_N, uni.GetValue<uint>(ic, "MTPs_N", (uint)1));
				GuiHelper.setNumValueTT(numSMPI_N, uni.GetValue<float>(ic, "MultI_N", 1.0f));
			}
			else
			{
				numMTN.Properties.MaxValue = numMTNs.Properties.MaxValue = numMTN_N.Properties.MaxValue = numMTNs_N.Properties.MaxValue = ushort.MaxValue;
				GuiHelper.setNumValueTT(numMTN, uni.GetValue<ushort>(ic, "MTN", 1));
				GuiHelper.setNumValueTT(numMTNs, uni.GetValue<ushort>(ic, "MTNs", 1));
				GuiHelper.setNumValueTT(numSMPU, uni.GetValue<float>(ic, "MultU", 1.0f));

				GuiHelper.setNumValueTT(numMTN_N, uni.GetValue<ushort>(ic, "MTN_N", 1));
				GuiHelper.setNumValueTT(numMTNs_N, uni.GetValue<ushort>(ic, "MTNs_N", 1));
				GuiHelper.setNumValueTT(numSMPU_N, uni.GetValue<float>(ic, "MultU_N", 1.0f));

				GuiHelper.setNumValueTT(numMTP, uni.GetValue<ushort>(ic, "MTP", 1));
				GuiHelper.setNumValueTT(numMTPs, uni.GetValue<ushort>(ic, "MTPs", 1));
				GuiHelper.setNumValueTT(numSMPI, uni.GetValue<float>(ic, "MultI", 1.0f));

				GuiHelper.setNumValueTT(numMTP_N, uni.GetValue<ushort>(ic, "MTP_N", 1));
				GuiHelper.setNumValueTT(numMTPs_N, uni.GetValue<ushort>(ic, "MTPs_N", 1));
				GuiHelper.setNumValueTT(numSMPI_N, uni.GetValue<float>(ic, "MultI_N", 1.0f));
			}
			// A uint.MaxValue default marks MT5_N as absent, which hides the whole gcRCM group.
			if (uni.GetValue<uint>(ic, "MT5_N", uint.MaxValue) != uint.MaxValue)
			{
				gcRCM.Visible = true;
				// These visibility rules run in sequence and each can override the previous one;
				// for КЭ_5310 the group is hidden first and then shown again for the listed types.
				if (devM.isD(EDeviceType.ЕК6_013S))
					if (devM.isD(EDeviceType.КЭ_5321))
						gcRCM.Visible = false;
				if (devM.isD(EDeviceType.ЕК6_020S))
					gcRCM.Visible = false;
				if (devM.isD(EDeviceType.ЕК6_013S) || devM.isD(EDeviceType.ЕК6_012S) || devM.isD(EDeviceType.EK633))
					if (!devM.isD(EDeviceType.ЕК6_500)
						&& !devM.isD(EDeviceType.ЕК6_501))
						gcRCM.Visible = false;
				if (devM.isD(EDeviceType.КЭ_5310))
				{
					gcRCM.Visible = false;
					if (devM.isD(EDeviceType.ЕК6_011S, EDeviceType.ЕК6_500, EDeviceType.ЕК6_501, EDeviceType.ЕК6_021))
						gcRCM.Visible = true;
				}
				GuiHelper.setNumValueTT(numMT_RCM,		uni.GetValue<uint>(ic, "MT5_N", (uint)1));
				GuiHelper.setNumValueTT(numMTs_RCM,		uni.GetValue<uint>(ic, "MT5s_N", (uint)1));

				// The three-entry list is offered only for the listed device types when their isPV
				// check passes; every other device gets the ratio entry alone.
				if (devM.isD(EDeviceType.ЕК6_013S, EDeviceType.ЕК6_008S, EDeviceType.ЕК6_020S, EDeviceType.ЕК6_014S) && devM.DevV.isPV(3, 0, 9, 4470)
					|| devM.isD(EDeviceType.КЭ_5315, EDeviceType.КЭ_5312) && devM.isD(EDeviceType.ЕК6_023, EDeviceType.ЕК6_022) && devM.DevV.isPV(3, 2, 4, 4854))
				{
					cRCT.Properties.Items.Clear();
					cRCT.Properties.Items.Add(GlobalTR.RCTRatio);
					cRCT.Properties.Items.Add("4-20mA");
					cRCT.Properties.Items.Add("0-20mA");
				}
				else
				{
					cRCT.Properties.Items.Clear();
					cRCT.Properties.Items.Add(GlobalTR.RCTRatio);
				}
				cRCT.SelectedIndex = 0;

				float tV;
				// Mult5_N encodes a mode: -10001 selects entry 1 and -10002 selects entry 2; any
				// other value keeps entry 0 and shows the number itself, e.g. 200 shows "200".
				tV = uni.GetValue<float>(ic, "Mult5_N", 1.0f);
				if (tV == -10001)
					cRCT.SelectedIndex = 1;
				else if (tV == -10002)
					cRCT.SelectedIndex = 2;
				else
				{
					cRCT.SelectedIndex = 0;
					cRCT.Text = tV.ToString();
				}
			}
			else
				gcRCM.Visible = false;

			// A missing Inom (default -1) hides the current editor and moves the power label,
			// editor and unit into the freed position.
			if (uni.GetValue<float>(ic, "Inom", -1.0f) == -1.0f)
			{
				lInom.Visible = lA.Visible = numInom.Visible = false;
				numPnom.Location = numInom.Location;
				lPnom.Location = lInom.Location;
				lkVA.Location = lA.Location;
			}
			else
			{
				lInom.Visible = lA.Visible = numInom.Visible = true;
				GuiHelper.setNumValueTT(numInom, uni.GetValue<float>(ic, "Inom", 0.0f));
			}

			FiI = uni.GetValue<float>(ic, "FiI", 0.0f);
			uint tcMode = uni.GetValue<uint>(ic, "cMode", 0);
			// Bit 0 of cMode forces every voltage ratio to 1 and locks the editors, overriding the
			// values just loaded; otherwise the editors are unlocked.
			if ((tcMode & 0x01) != 0)
			{
				cmbVoltCon.SelectedIndex = 0;
				GuiHelper.setNumValueTT(numMTN,		1);
				GuiHelper.setNumValueTT(numMTNs,	1);
				GuiHelper.setNumValueTT(numSMPU,	1);
				GuiHelper.setNumValueTT(numMTN_N, 1);
				GuiHelper.setNumValueTT(numMTNs_N, 1);
				GuiHelper.setNumValueTT(numSMPU_N, 1);

				numMTN.Enabled = false;
				numMTNs.Enabled = false;
				numSMPU.Enabled = false;
				numMTN_N.Enabled = false;
				numMTNs_N.Enabled = false;
				numSMPU_N.Enabled = false;
			}
			else
			{
				cmbVoltCon.SelectedIndex = 1;

				numMTN.Enabled = true;
				numMTNs.Enabled = true;
				numSMPU.Enabled = true;
				numMTN_N.Enabled = true;
				numMTNs_N.Enabled = true;
				numSMPU_N.Enabled = true;
			}
			// Bit 30 enables the current connection choice; if bit 12 is also set, entry 0 is
			// chosen and all current ratio editors are locked.
			if ((tcMode & 0x40000000) != 0)
			{
				cmbCurrCon.Visible = true;
				if ((tcMode & 0x1000) != 0)
				{
					cmbCurrCon.SelectedIndex = 0;

					numMTP.Enabled = false;
					numMTPs.Enabled = false;
					numSMPI.Enabled = false;
					numMTP_N.Enabled = false;
					numMTPs_N.Enabled = false;
					numSMPI_N.Enabled = false;
				}
				else
				{
					cmbCurrCon.SelectedIndex = 1;

					numMTP.Enabled = true;
					numMTPs.Enabled = true;
					numSMPI.Enabled = true;
					numMTP_N.Enabled = true;
					numMTPs_N.Enabled = true;
					numSMPI_N.Enabled = true;
				}
			}
			else
				cmbCurrCon.Visible = false;

			// The items must be filled before EditValue is set. If the stored cType (default 5)
			// matches no item, 2 is tried, and after that the first item.
			SetCTypeCB();
			icbMeasureMethod.EditValue = (int)uni.GetValue<byte>(ic, "cType", (byte)5);
			if (icbMeasureMethod.SelectedIndex < 0)
				icbMeasureMethod.EditValue = 2;
			if (icbMeasureMethod.SelectedIndex < 0)
				icbMeasureMethod.SelectedIndex = 0;

			// Fnom values of 0, 50 and 60 map to entries 0, 1 and 2; any other value leaves the
			// previous selection in place.
			float tF = (float)uni.GetValue<ushort>(ic, "Fnom", (ushort)50);
			if (tF == 0)
				cmbDefFreq.SelectedIndex = 0;
			if (tF == 50)
				cmbDefFreq.SelectedIndex = 1;
			if (tF == 60)
				cmbDefFreq.SelectedIndex = 2;

			// Pnom is shown divided by 1000 in one editor and raw in the other, e.g. 25000 appears
			// as 25 and 25000.
			GuiHelper.setNumValueTT(numPnom, uni.GetValue<float>(ic, "Pnom", 0.0f) / 1000);
			GuiHelper.setNumValueTT(numWTWC, uni.GetValue<float>(ic, "Pnom", 0.0f));
			SetUnom(uni.GetValue<float>(ic, "Unom", 0.0f));

			// A CrossM default of 0xFF means the key is absent and hides the advanced group; 0
			// unchecks the box and any other value checks it.
			int CrMode = uni.GetValue<byte>(ic, "CrossM", (byte)0xFF);
			if (CrMode == 0xFF)
			{
				gAdvanced.Visible = false;
				cAdvanced.Checked = false;
			}
			else
			{
				gAdvanced.Visible = true;
				switch (CrMode)
				{
					case 0: cAdvanced.Checked = false; break;
					default: cAdvanced.Checked = true; break;
				}
				if (showCurrentRange)
				{
					lCR.Visible = true;
					cCR.Visible = true;
					// With bit 1 clear, entry 0 is chosen. Otherwise bits 2–3 give 0, 1 or 2,
					// mapped to entries 1–3; e.g. tcMode 0x06 gives (0x06>>2)&3 = 1, so entry 2. A
					// value of 3 leaves the selection unchanged.
					if ((tcMode & 0x02) == 0)
						cCR.SelectedIndex = 0;
					else
					{
						if ((tcMode >> 2 & 0x03) == 0)
							cCR.SelectedIndex = 1;
						if ((tcMode >> 2 & 0x03) == 1)
							cCR.SelectedIndex = 2;
						if ((tcMode >> 2 & 0x03) == 2)
							cCR.SelectedIndex = 3;
					}
				}
				// Any exception inside this block ends it silently, so the remaining cross-mapping
				// and mode controls keep their previous state.
				try
				{
					cUL1.Properties.Items.Clear();
					cUL2.Properties.Items.Clear();
					cUL3.Properties.Items.Clear();
					cUL4.Properties.Items.Clear();
					cIL1.Properties.Items.Clear();
					cIL2.Properties.Items.Clear();
					cIL3.Properties.Items.Clear();
					cIL4.Properties.Items.Clear();
					// Each list gets eight entries: direct channels 1–4, then inverted "-ch." 1–4,
					// with channels beyond the count shown as "N/A". With chU = 2 the list reads
					// ch. 1, ch. 2, N/A, N/A, -ch. 1, -ch. 2, N/A, N/A.
					for (int i = 0; i < 8; ++i)
					{
						int addr = i < 4 ? i + 1 : i - 4 + 1;
						string t = chU >= addr ? (i < 4 ? "" : "-") + "ch. " + addr.ToString() : "N/A";
						cUL1.Properties.Items.Add(t);
						cUL2.Properties.Items.Add(t);
						cUL3.Properties.Items.Add(t);
						cUL4.Properties.Items.Add(t);

						t = chI >= addr ? (i < 4 ? "" : "-") + "ch. " + addr.ToString() : "N/A";
						cIL1.Properties.Items.Add(t);
						cIL2.Properties.Items.Add(t);
						cIL3.Properties.Items.Add(t);
						cIL4.Properties.Items.Add(t);
					}

					CrU = uni.GetValue<byte[]>(ic, "CrossU", new byte[4]);
					CrI = uni.GetValue<byte[]>(ic, "CrossI", new byte[8]);
					// A stored byte read as signed maps to a list index: n > 0 gives n - 1, and a
					// negative -n gives 3 + n, e.g. -2 gives index 5, "-ch. 2". A zero gives -1
					// and clears the selection. Only the first four CrI bytes are used.
					cUL1.SelectedIndex = (sbyte)CrU[0] >= 0 ? CrU[0] - 1 : 3 - (sbyte)CrU[0];
					cUL2.SelectedIndex = (sbyte)CrU[1] >= 0 ? CrU[1] - 1 : 3 - (sbyte)CrU[1];
					cUL3.SelectedIndex = (sbyte)CrU[2] >= 0 ? CrU[2] - 1 : 3 - (sbyte)CrU[2];
					cUL4.SelectedIndex = (sbyte)CrU[3] >= 0 ? CrU[3] - 1 : 3 - (sbyte)CrU[3];

					cIL1.SelectedIndex = (sbyte)CrI[0] >= 0 ? CrI[0] - 1 : 3 - (sbyte)CrI[0];
					cIL2.SelectedIndex = (sbyte)CrI[1] >= 0 ? CrI[1] - 1 : 3 - (sbyte)CrI[1];
					cIL3.SelectedIndex = (sbyte)CrI[2] >= 0 ? CrI[2] - 1 : 3 - (sbyte)CrI[2];
					cIL4.SelectedIndex = (sbyte)CrI[3] >= 0 ? CrI[3] - 1 : 3 - (sbyte)CrI[3];

					// A mapping row is shown only when its channel number is within the channel
					// count.
					if (chU >= 1)
						lChU1.Visible = cUL1.Visible = true;
					else
						lChU1.Visible = cUL1.Visible = false;
					if (chU >= 2)
						lChU2.Visible = cUL2.Visible = true;
					else
						lChU2.Visible = cUL2.Visible = false;
					if (chU >= 3)
						lChU3.Visible = cUL3.Visible = true;
					else
						lChU3.Visible = cUL3.Visible = false;
					if (chU >= 4)
						lChU4.Visible = cUL4.Visible = true;
					else
						lChU4.Visible = cUL4.Visible = false;

					if (chI >= 1)
						lChI1.Visible = cIL1.Visible = true;
					else
						lChI1.Visible = cIL1.Visible = false;
					if (chI >= 2)
						lChI2.Visible = cIL2.Visible = true;
					else
						lChI2.Visible = cIL2.Visible = false;
					if (chI >= 3)
						lChI3.Visible = cIL3.Visible = true;
					else
						lChI3.Visible = cIL3.Visible = false;
					if (chI >= 4)
						lChI4.Visible = cIL4.Visible = true;
					else
						lChI4.Visible = cIL4.Visible = false;

					// Bit 4 selects the aggregation option. For cDIS, bit 6 takes precedence over
					// bit 5: 0x40 gives 2, 0x20 alone gives 0, and neither gives 1.
					rAgregation.SelectedIndex = (tcMode & 0x10) == 0 ? 0 : 1;
					if ((tcMode & 0x40) == 0x40)
						cDIS.SelectedIndex = 2;
					else if ((tcMode & 0x20) == 0x20)
						cDIS.SelectedIndex = 0;
					else
						cDIS.SelectedIndex = 1;

					// Bits 8–9 of cMode give the index directly, 0 to 3.
					cFchannel.SelectedIndex = (int)((tcMode >> 8) & 0x3);
				}
				catch
				{
				}

				// Only ZLU is checked for the -2 sentinel; a missing ZLU hides both the ZLU and
				// ZLI rows.
				float tf1 = uni.GetValue<float>(ic, "ZLU", -2.0f);
				float tf2 = uni.GetValue<float>(ic, "ZLI", -2.0f);
				if (tf1 == -2)
				{
					lZLU.Visible = lZLU2.Visible = numZLU.Visible = false;
					lZLI.Visible = lZLI2.Visible = numZLI.Visible = false;
				}
				else
				{
					lZLU.Visible = lZLU2.Visible = numZLU.Visible = true;
					lZLI.Visible = lZLI2.Visible = numZLI.Visible = true;
					GuiHelper.setNumValueTT(numZLU, tf1);
					GuiHelper.setNumValueTT(numZLI, tf2);
				}

				uint tui;
				tui = uni.GetValue<uint>(ic, "THDMO", uint.MaxValue);
				if (tui != uint.MaxValue)
				{
					lTHDMO.Visible = cTHDMO.Visible = lorder.Visible = true;
					// The displayed order is clamped to MHO, so a stored value above that limit
					// shows as MHO.
					if (tui > MHO)
						tui = MHO;
					cTHDMO.Text = tui.ToString();
				}
				else
					lTHDMO.Visible = cTHDMO.Visible = lorder.Visible = false;

				// For these devices on software versions below 3819, MTN is shown scaled by 100
				// with a minimum of 100 (a stored 4 shows as 400), and MTNs is fixed at 100 and
				// locked. This overrides the earlier ratio values and the bit 0 forcing.
				if (devM.isD(EDeviceType.ЕК6_012_РТ, EDeviceType.EK633)
					&& devM.ident.SoftwareVersion < 3819)
				{
					GuiHelper.setNumValueTT(numMTN, uni.GetValue<ushort>(ic, "MTN", (ushort)1) * 100);
					numMTN.Properties.MinValue = 100;
					GuiHelper.setNumValueTT(numMTNs, 100);
					numMTNs.Enabled = false;
				}
				if (devM.DevV.isPV(4, 0, 7, 0))
				{
					labelControl29.Visible = c3P.Visible = true;
					// Bit 13 of cMode chooses between the two three-phase options.
					c3P.SelectedIndex = (tcMode & 0x2000) == 0 ? 0 : 1;
				}
				else
					labelControl29.Visible = c3P.Visible = false;
			}
			// SUPPORTEDSPP is a '|'-separated list of rates. The entry equal to Spp + "x" + Period
			// is selected, "128x10" with the defaults, and an empty string hides the control.
			String ts = uni.GetValue<string>(ic, "SUPPORTEDSPP", "");
			if (!String.IsNullOrEmpty(ts))
			{
				cSamplingRate.Visible = lSamplingRate.Visible = lSamplingRate2.Visible = true;
				try
				{
					Spp = uni.GetValue<int>(ic, "Spp", 128);
					Period = uni.GetValue<int>(ic, "Period", 10);
					string tss = Spp.ToString() + "x" + Period.ToString();
					cSamplingRate.Properties.Items.Clear();
					string[] tssa = ts.Split('|');
					for (int ti = 0; ti < tssa.Length; ++ti)
						cSamplingRate.Properties.Items.Add(tssa[ti]);
					for (int ti = 0; ti < cSamplingRate.Properties.Items.Count; ++ti)
						if ((string)(cSamplingRate.Properties.Items[ti]) == tss)
						{
							cSamplingRate.SelectedIndex = ti;
							break;
						}
				}
				catch
				{
				}
			}
			else
				cSamplingRate.Visible = lSamplingRate.Visible = lSamplingRate2.Visible = false;

			int inFM, inFS;
			inFM = uni.GetValue<int>(icg, "InFM", -1);
			inFS = uni.GetValue<int>(icg, "InFS", -1);
			// InFM and InFS are read from the icg section; an InFM of 0 shows the fixed text
			// "0.5", and any other value shows InFS.
			if (inFM != -1)
			{
				lDIF.Visible = lDIF2.Visible = cDIF.Visible = true;
				if (inFM == 0)
					cDIF.Text = "0.5";
				else
					cDIF.Text = inFS.ToString();

			}
			else
				lDIF.Visible = lDIF2.Visible = cDIF.Visible = false;
			int ethW;
			ethW = uni.GetValue<int>(icg, "ETHW", -1);
			if (ethW != -1)
			{
				lETHW.Visible = lETHWs.Visible = cETHW.Visible = true;
				if (ethW == 0)
					cETHW.Text = GlobalTR.Off;
				else
					cETHW.Text = ethW / 1000 + "";
			}
			else
				lETHW.Visible = lETHWs.Visible = cETHW.Visible = false;
			// Bit 31 sets cDIS visibility. This runs outside the CrossM block, so it applies even
			// when the advanced group is hidden.
			if ((tcMode & 0x80000000) != 0)
				lDIS.Visible = cDIS.Visible = true;
			else
				lDIS.Visible = cDIS.Visible = false;

			if (showFlex)
				flexControl1.SetToGUI(uni);

			// A UVNUpn equal to the -12345 default means no UVN data. When data is present, the
			// group is expanded and the nominal editors are locked and filled from UVN values.
			float UVNUpn = uni.GetValue<float>(ic, "UVNUpn", -12345.0f);
			if (UVNUpn != -12345.0f)
			{
				gUVN.Visible = true;
				cUVN.Checked = true;
				cUVN.Enabled = false;
				tUnom.Enabled = numInom.Enabled = numPnom.Enabled = false;
				gUVN.Height = 441;

				cUVNUpn.Text = uni.GetValue<float>(ic, "UVNUpn", 1.0f).ToString();
				cUVNUsn.Text = uni.GetValue<float>(ic, "UVNUsn", 1.0f).ToString();
				// Sn, P0 and Pk are shown divided by 1000.
				cUVNSn.Text = (uni.GetValue<float>(ic, "UVNSn", 1.0f) / 1000).ToString();
				cUVNP0.Text = (uni.GetValue<float>(ic, "UVNP0", 1.0f) / 1000).ToString();
				cUVNPk.Text = (uni.GetValue<float>(ic, "UVNPk", 1.0f) / 1000).ToString();
				cUVNi0.Text = uni.GetValue<float>(ic, "UVNi0", 1.0f).ToString();
				cUVNuk.Text = uni.GetValue<float>(ic, "UVNuk", 1.0f).ToString();
				GuiHelper.setNumValueTT(numUVNo, uni.GetValue<float>(ic, "UVNo", 1.0f));
				// Uo = (UVNo + 1) × UVNUpn, rounded half up by adding 0.5 before truncating, e.g.
				// 0.05 and 10000 give 10500.
				cUVNUo.Text = ((int)(((float)numUVNo.Value + 1.0f) * uni.GetValue<float>(ic, "UVNUpn", 1.0f) + 0.5f)).ToString();
				cUVNIsn.Text = uni.GetValue<float>(ic, "Inom", (float)0).ToString();
				// Unom is derived as the phase value Usn / √3, truncated, e.g. 400 gives 230. Pnom
				// and Inom are parsed back from the text just written.
				SetUnom((int)(cUVNUsn.Text.ToFloat() / Math.Sqrt(3)));
				numPnom.Value = (decimal)cUVNSn.Text.ToFloat();
				numInom.Value = (decimal)cUVNIsn.Text.ToFloat();

				if (devM.NotesGUI != null)
					try
					{
						// UVNinfo is split on "@@" by way of a single substitute character. The
						// five text fields are filled only when exactly five parts result.
						string[] Separators = (devM.NotesGUI as C_UNI_Notes).GetValue("UVNinfo", "").Replace("@@", "╬").Split('╬');
						if (Separators != null && Separators.Length == 5)
						{
							tUVNct.Text = Separators[0];
							tUVNnt.Text = Separators[1];
							tUVNntr.Text = Separators[2];
							tUVNp.Text = Separators[3];
							tUVNmrp.Text = Separators[4];
						}
					}
					catch
					{
					}
			}
			else
			{
				numInom.Enabled = numPnom.Enabled = tUnom.Enabled = true;
				// Height 23 collapses the group to its header.
				gUVN.Height = 23;
			}

			if (devM.isD(EDeviceType.EK3_005))
				pWTWC.Visible = true;
			else
				pWTWC.Visible = false;

			// Runs after all earlier visibility steps, so for this device the nominal, CT and DIF
			// controls stay hidden whatever the config holds.
			if (devM.isD(EDeviceType.МТ5_001))
			{
				lInom.Visible = numInom.Visible = lA.Visible = false;
				lPnom.Visible = numPnom.Visible = lkVA.Visible = false;
				gcCT.Visible = false;
				lDIF.Visible = cDIF.Visible = lDIF2.Visible = false;
			}

			// Hides the measurement-related controls and moves the advanced group to the left
			// edge. On EK3_005 it is also stacked 5 px below the WTWC panel.
			if (!showUI)
			{
				labelControl8.Visible = rAgregation.Visible = groupControl1.Visible = groupControl3.Visible =
					lZLU.Visible = lZLU2.Visible = lZLI.Visible = lZLI2.Visible = numZLU.Visible = numZLI.Visible = false;
				gAdvanced.Left = 10;
				if (devM.isD(EDeviceType.EK3_005))
				{
					pWTWC.Left = 10;
					pWTWC.Top = 12;
					gAdvanced.Left = 10;
					gAdvanced.Top = pWTWC.Top + pWTWC.Height + 5;
				}
			}

			// The final checkbox state is copied into bAdvanced before GUIchange is cleared.
			bAdvanced = cAdvanced.Checked;
			GUIchange = false;
		}
	}
}
