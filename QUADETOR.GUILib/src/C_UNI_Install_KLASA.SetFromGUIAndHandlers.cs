/*
 * Copies the installation settings shown on this panel into a UniversalConfigs store, and keeps
 * the panel's controls consistent with one another while the user edits them. SetFromGUI reads the
 * controls into values under the ic and icg keys. It packs many of the choices into the cMode bit
 * field and calls ResetOnDisconnect when the frequency, advanced mode, input order or sampling
 * rate changes. The handlers enable or disable the ratio fields, keep the nominal voltage text in
 * "phase / line" form, lay out the advanced group and pass the measurement type and frequency on
 * to sibling tab pages. The GUIchange flag is shared between them: a handler that changes a
 * control itself sets the flag, so the event that change raises returns early. LastValue and
 * SelectionStart carry the voltage text and caret between the key, text and GetUnom methods.
 */
using DevExpress.XtraCharts;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraWizard;
using ENVIS.Business;
using ENVIS.Model;
using log4net;
using log4net.Repository.Hierarchy;
using Meziantou.Framework.Win32;
using QUADETOR.Lib;
using QUADETOR.Structures;
using Resources;
using System;
using System.CodeDom.Compiler;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Schema;
using ZedGraph;

namespace QUADETOR.GUILib
{
	public partial class C_UNI_Install_KLASA : AbstractSettingUniPanel
	{
		/// <summary>
		/// Writes the panel state into uni and writes nothing if uni or devM is null. Inner try
		/// blocks swallow failures, so an error in the advanced part skips the rest of that part,
		/// but the frequency, angle and final version steps still run.
		/// </summary>
		public override void SetFromGUI(UniversalConfigs uni)
		{
			if (uni == null)
			{
				return;
			}
			if (this.devM == null)
			{
				return;
			}
			// Only the top eight bits of the stored cMode survive (0xFF000000); every lower bit is
			// rebuilt below from the controls.
			uint cvalue = uni.GetValue<uint>(this.ic, "cMode", 0) & 4278190080U;
			// The stored type of MTN decides whether the voltage ratios are written as 32-bit or
			// 16-bit values. In both branches, connection index 0 sets bit 0 and forces all six
			// voltage ratio values to 1, the same values cmbVoltCon_SelectedIndexChanged puts into
			// the disabled fields.
			if (uni.GetType(this.ic, "MTN") == UniversalConfigs.Etyp.ET_u32)
			{
				if (this.cmbVoltCon.SelectedIndex == 0)
				{
					cvalue |= 1U;
					uni.SetValue<uint>(this.ic, "MTN", 1);
					uni.SetValue<uint>(this.ic, "MTNs", 1);
					uni.SetValue<float>(this.ic, "MultU", 1);
					uni.SetValue<uint>(this.ic, "MTN_N", 1);
					uni.SetValue<uint>(this.ic, "MTNs_N", 1);
					uni.SetValue<float>(this.ic, "MultU_N", 1);
				}
				else
				{
					uni.SetValue<uint>(this.ic, "MTN", (int)this.numMTN.Value);
					uni.SetValue<uint>(this.ic, "MTNs", (int)this.numMTNs.Value);
					uni.SetValue<float>(this.ic, "MultU", this.numSMPU.Value);
					uni.SetValue<uint>(this.ic, "MTN_N", (int)this.numMTN_N.Value);
					uni.SetValue<uint>(this.ic, "MTNs_N", (int)this.numMTNs_N.Value);
					uni.SetValue<float>(this.ic, "MultU_N", this.numSMPU_N.Value);
				}
			}
			else if (this.cmbVoltCon.SelectedIndex == 0)
			{
				cvalue |= 1U;
				uni.SetValue<ushort>(this.ic, "MTN", 1);
				uni.SetValue<ushort>(this.ic, "MTNs", 1);
				uni.SetValue<float>(this.ic, "MultU", 1);
				uni.SetValue<ushort>(this.ic, "MTN_N", 1);
				uni.SetValue<ushort>(this.ic, "MTNs_N", 1);
				uni.SetValue<float>(this.ic, "MultU_N", 1);
			}
			else
			{
				uni.SetValue<ushort>(this.ic, "MTN", (int)this.numMTN.Value);
				uni.SetValue<ushort>(this.ic, "MTNs", (int)this.numMTNs.Value);
				uni.SetValue<float>(this.ic, "MultU", this.numSMPU.Value);
				uni.SetValue<ushort>(this.ic, "MTN_N", (int)this.numMTN_N.Value);
				uni.SetValue<ushort>(this.ic, "MTNs_N", (int)this.numMTNs_N.Value);
				uni.SetValue<float>(this.ic, "MultU_N", this.numSMPU_N.Value);
			}
			// Current range index 1 sets bit 1, index 2 sets bits 1 and 2 (6), and index 3 sets
			// bits 1 and 3 (10). Index 0 leaves them clear.
			if (this.showCurrentRange && this.cAdvanced.Checked)
			{
				if (this.cCR.SelectedIndex == 1)
				{
					cvalue |= 2U;
				}
				if (this.cCR.SelectedIndex == 2)
				{
					cvalue |= 6U;
				}
				if (this.cCR.SelectedIndex == 3)
				{
					cvalue |= 10U;
				}
			}
			// Bit 4 is set when aggregation index 1 is chosen, and always when advanced mode is
			// off.
			if (this.rAgregation.SelectedIndex == 1 || !this.cAdvanced.Checked)
			{
				cvalue |= 16U;
			}
			// Bits 31 and 30 only record whether the cDIS and cmbCurrCon controls are visible,
			// whatever is selected in them.
			if (GuiHelper.GetVisibleState(this.cDIS))
			{
				cvalue |= 2147483648U;
			}
			if (GuiHelper.GetVisibleState(this.cmbCurrCon))
			{
				cvalue |= 1073741824U;
			}
			// cDIS index 0 sets bit 5 and index 2 sets bit 6. Index 1, the value bCrossR_Click
			// restores, sets neither.
			if (this.cAdvanced.Checked && GuiHelper.GetVisibleState(this.cDIS))
			{
				if (this.cDIS.SelectedIndex == 0)
				{
					cvalue |= 32U;
				}
				if (this.cDIS.SelectedIndex == 2)
				{
					cvalue |= 64U;
				}
			}
			if (this.cAdvanced.Checked)
			{
				// The channel index is shifted into bit 8 and up; for example, index 3 adds 768.
				cvalue |= (uint)(this.cFchannel.SelectedIndex << 8);
			}
			// Bit 12 depends on bit 30 set just above, so it is only set while cmbCurrCon is
			// visible and on its first item.
			if ((cvalue & 1073741824U) > 0U && this.cmbCurrCon.SelectedIndex == 0)
			{
				cvalue |= 4096U;
			}
			if (this.cAdvanced.Checked && GuiHelper.GetVisibleState(this.c3P) && this.c3P.SelectedIndex == 1)
			{
				cvalue |= 8192U;
			}
			uni.SetValue<byte>(this.ic, "cType", (byte)(int)this.icbMeasureMethod.EditValue);
			uni.SetValue<uint>(this.ic, "cMode", cvalue);
			uni.SetValue<ushort>(this.ic, "MTP", (int)this.numMTP.Value);
			uni.SetValue<ushort>(this.ic, "MTPs", (int)this.numMTPs.Value);
			uni.SetValue<float>(this.ic, "MultI", this.numSMPI.Value);
			uni.SetValue<ushort>(this.ic, "MTP_N", (int)this.numMTP_N.Value);
			uni.SetValue<ushort>(this.ic, "MTPs_N", (int)this.numMTPs_N.Value);
			uni.SetValue<float>(this.ic, "MultI_N", this.numSMPI_N.Value);
			// The residual current transformer values are written only while their group is
			// visible.
			if (GuiHelper.GetVisibleState(this.gcRCM))
			{
				uni.SetValue<uint>(this.ic, "MT5_N", (int)this.numMT_RCM.Value);
				uni.SetValue<uint>(this.ic, "MT5s_N", (int)this.numMTs_RCM.Value);
				float mult5 = 1f;
				// Index -1 (free text) or 0 takes the typed number, and indexes 1 and 2 write the
				// fixed negative codes instead of a ratio. A typed value that parses to 0 is
				// written as 1.
				if (this.cRCT.SelectedIndex == -1 || this.cRCT.SelectedIndex == 0)
				{
					mult5 = Zapamatuj.ToFloat(this.cRCT.Text);
				}
				if (this.cRCT.SelectedIndex == 1)
				{
					mult5 = -10001f;
				}
				if (this.cRCT.SelectedIndex == 2)
				{
					mult5 = -10002f;
				}
				if (mult5 == 0f)
				{
					mult5 = 1f;
				}
				uni.SetValue<float>(this.ic, "Mult5_N", mult5);
			}
			// Sn, P0 and Pk are multiplied by 1000 before storing, so 1.5 typed becomes 1500. The
			// five text fields go to the notes panel as one string joined by "@@".
			if (GuiHelper.GetVisibleState(this.gUVN))
			{
				this.gUVN.Visible = true;
				uni.SetValue<float>(this.ic, "UVNUpn", Zapamatuj.ToFloat(this.cUVNUpn.Text));
				uni.SetValue<float>(this.ic, "UVNUsn", Zapamatuj.ToFloat(this.cUVNUsn.Text));
				uni.SetValue<float>(this.ic, "UVNSn", Zapamatuj.ToFloat(this.cUVNSn.Text) * 1000f);
				uni.SetValue<float>(this.ic, "UVNP0", Zapamatuj.ToFloat(this.cUVNP0.Text) * 1000f);
				uni.SetValue<float>(this.ic, "UVNPk", Zapamatuj.ToFloat(this.cUVNPk.Text) * 1000f);
				uni.SetValue<float>(this.ic, "UVNi0", Zapamatuj.ToFloat(this.cUVNi0.Text));
				uni.SetValue<float>(this.ic, "UVNuk", Zapamatuj.ToFloat(this.cUVNuk.Text));
				uni.SetValue<float>(this.ic, "UVNo", this.numUVNo.Value);
				if (this.devM.NotesGUI != null)
				{
					C_UNI_Notes notes = this.devM.NotesGUI as C_UNI_Notes;
					string uvnInfo = string.Concat(new string[]
					{
						this.tUVNct.Text,
						"@@",
						this.tUVNnt.Text,
						"@@",
						this.tUVNntr.Text,
						"@@",
						this.tUVNp.Text,
						"@@",
						this.tUVNmrp.Text
					});
					notes.SetValue("UVNinfo", uvnInfo);
				}
			}
			// Pnom is first written as the typed value times 1000. For UI13 devices it is then
			// overwritten with numWTWC unscaled.
			uni.SetValue<float>(this.ic, "Pnom", this.numPnom.Value * 1000m);
			if (this.devM.isD(new EDeviceType[]
			{
				EDeviceType.UI13
			}))
			{
				uni.SetValue<float>(this.ic, "Pnom", this.numWTWC.Value);
			}
			// GetUnom supplies only the phase part of the "phase / line" text.
			uni.SetValue<float>(this.ic, "Unom", this.GetUnom());
			if (GuiHelper.GetVisibleState(this.numInom))
			{
				uni.SetValue<float>(this.ic, "Inom", this.numInom.Value);
			}
			// The old and new stored Fnom are compared, and a change triggers ResetOnDisconnect.
			// For example, a stored 50 with index 2 selected writes 60 and resets. Index 0 stores
			// 0.
			float oldFnom = uni.GetValue<float>(this.ic, "Fnom", 50);
			float fnom = 50f;
			if (this.cmbDefFreq.SelectedIndex == 0)
			{
				fnom = 0f;
			}
			if (this.cmbDefFreq.SelectedIndex == 1)
			{
				fnom = 50f;
			}
			if (this.cmbDefFreq.SelectedIndex == 2)
			{
				fnom = 60f;
			}
			uni.SetValue<float>(this.ic, "Fnom", fnom);
			if (oldFnom != uni.GetValue<float>(this.ic, "Fnom", 50))
			{
				this.ResetOnDisconnect();
			}
			// For measurement types 6 and 7, FiI is kept in radians, and 57.29578 converts between
			// radians and degrees. The switch cases follow the item order that
			// icbMeasureMethod_SelectedIndexChanged puts in cU1Angle. Index 0 ("---") stores 0.01
			// degrees, which that handler tests for to select "---" again. With no selection (-1),
			// the current FiI is written back after a degree round trip.
			try
			{
				int measureType = (int)this.icbMeasureMethod.EditValue;
				if (measureType == 6 || measureType == 7)
				{
					float angle = this.FiI * 57.29578f;
					if (measureType == 6)
					{
						switch (this.cU1Angle.SelectedIndex)
						{
						case 0:
							angle = 0.01f;
							break;
						case 1:
							angle = 0f;
							break;
						case 2:
							angle = 120f;
							break;
						case 3:
							angle = -120f;
							break;
						case 4:
							angle = 180f;
							break;
						case 5:
							angle = -60f;
							break;
						case 6:
							angle = 60f;
							break;
						}
					}
					else
					{
						switch (this.cU1Angle.SelectedIndex)
						{
						case 0:
							angle = 0.01f;
							break;
						case 1:
							angle = -30f;
							break;
						case 2:
							angle = 90f;
							break;
						case 3:
							angle = -150f;
							break;
						case 4:
							angle = 150f;
							break;
						case 5:
							angle = -90f;
							break;
						case 6:
							angle = 30f;
							break;
						}
					}
					this.FiI = angle / 57.29578f;
					uni.SetValue<float>(this.ic, "FiI", this.FiI);
				}
			}
			catch (Exception ex)
			{
				AbstractSettingUniPanel.log.Error(ex);
			}
			// A change of advanced mode against bAdvanced, or of the input order or sampling rate,
			// calls ResetOnDisconnect. Any exception in this block is swallowed.
			try
			{
				if (this.cAdvanced.Checked != this.bAdvanced)
				{
					this.ResetOnDisconnect();
				}
				// Without advanced mode, the input order is the identity (CrossU 1..4, CrossI
				// 1..8), zero levels are -1 and InFM/InFS are 1/5. These are the same defaults
				// bCrossR_Click puts into the advanced controls.
				if (!this.cAdvanced.Checked)
				{
					uni.SetValue<byte>(this.ic, "CrossM", (byte)0);
					byte[] crossU = new byte[4];
					byte[] crossI = new byte[8];
					for (int i = 0; i < 4; i++)
					{
						crossU[i] = (byte)(i + 1);
					}
					for (int j = 0; j < 8; j++)
					{
						crossI[j] = (byte)(j + 1);
					}
					uni.SetValue<byte[]>(this.ic, "CrossU", crossU);
					uni.SetValue<byte[]>(this.ic, "CrossI", crossI);
					try
					{
						// Sampling items have the form "SPPxPeriod", and the first item is the
						// default. If the current Spp and Period differ from it, for example
						// current "256x10" against "128x10", the store gets Spp 128 and Period 10.
						if (!string.IsNullOrEmpty(uni.GetValue<string>(this.ic, "SUPPORTEDSPP", "")))
						{
							string currentRate = this.Spp.ToString() + "x" + this.Period.ToString();
							if ((string)this.cSamplingRate.Properties.Items[0] != currentRate)
							{
								string[] defaultRate = ((string)this.cSamplingRate.Properties.Items[0]).Split(new char[]
								{
									'x'
								});
								uni.SetValue<int>(this.ic, "Spp", Convert.ToInt32(defaultRate[0]));
								uni.SetValue<int>(this.ic, "Period", Convert.ToInt32(defaultRate[1]));
								this.ResetOnDisconnect();
							}
						}
					}
					catch
					{
					}
					uni.SetValue<float>(this.ic, "ZLU", -1);
					uni.SetValue<float>(this.ic, "ZLI", -1);
					uni.SetValue<int>(this.icg, "InFM", 1);
					uni.SetValue<int>(this.icg, "InFS", 5);
				}
				else
				{
					// Inputs 5..8 of CrossI keep their identity order. The first four voltage and
					// current entries come from the combos, as selected index plus 1.
					uni.SetValue<byte>(this.ic, "CrossM", (byte)1);
					byte[] crossU = new byte[4];
					byte[] crossI = new byte[8];
					for (int k = 4; k < 8; k++)
					{
						crossI[k] = (byte)(k + 1);
					}
					crossU[0] = (byte)(this.cUL1.SelectedIndex + 1);
					crossU[1] = (byte)(this.cUL2.SelectedIndex + 1);
					crossU[2] = (byte)(this.cUL3.SelectedIndex + 1);
					crossU[3] = (byte)(this.cUL4.SelectedIndex + 1);
					crossI[0] = (byte)(this.cIL1.SelectedIndex + 1);
					crossI[1] = (byte)(this.cIL2.SelectedIndex + 1);
					crossI[2] = (byte)(this.cIL3.SelectedIndex + 1);
					crossI[3] = (byte)(this.cIL4.SelectedIndex + 1);
					// An entry of 5 or more becomes 4 minus the entry, cast to byte. Index 4 gives
					// 5, then -1, which the byte cast turns into 255; 6 gives 254.
					for (int l = 0; l < 4; l++)
					{
						if (crossU[l] >= 5)
						{
							crossU[l] = (byte)(4 - crossU[l]);
						}
						if (crossI[l] >= 5)
						{
							crossI[l] = (byte)(4 - crossI[l]);
						}
					}
					// Only the first four entries are compared with CrU and CrI, the values this
					// change is measured against.
					bool crossChanged = false;
					for (int m = 0; m < 4; m++)
					{
						if (this.CrU[m] != crossU[m])
						{
							crossChanged = true;
						}
						if (this.CrI[m] != crossI[m])
						{
							crossChanged = true;
						}
					}
					if (crossChanged)
					{
						this.ResetOnDisconnect();
					}
					uni.SetValue<byte[]>(this.ic, "CrossU", crossU);
					uni.SetValue<byte[]>(this.ic, "CrossI", crossI);
					if (GuiHelper.GetVisibleState(this.cSamplingRate))
					{
						try
						{
							// The selected item "128x10" gives spp 128 and period 10. The values
							// are written and the reset made only when they differ from Spp and
							// Period.
							string[] rate = this.cSamplingRate.SelectedItem.ToString().Split(new char[]
							{
								'x'
							});
							int spp = Convert.ToInt32(rate[0]);
							int period = Convert.ToInt32(rate[1]);
							if (this.Spp != spp || this.Period != period)
							{
								uni.SetValue<int>(this.ic, "Spp", spp);
								uni.SetValue<int>(this.ic, "Period", period);
								this.ResetOnDisconnect();
							}
						}
						catch
						{
						}
					}
					if (GuiHelper.GetVisibleState(this.numZLU))
					{
						uni.SetValue<float>(this.ic, "ZLU", this.numZLU.Value);
						uni.SetValue<float>(this.ic, "ZLI", this.numZLI.Value);
					}
					// "0.5", with either decimal separator, stores InFM 0 and InFS 1. Any other
					// value stores InFM 1 and the number, so "5" gives 1 and 5.
					if (GuiHelper.GetVisibleState(this.cDIF))
					{
						if (this.cDIF.Text == "0.5" || this.cDIF.Text == "0,5")
						{
							uni.SetValue<int>(this.icg, "InFM", 0);
							uni.SetValue<int>(this.icg, "InFS", 1);
						}
						else
						{
							uni.SetValue<int>(this.icg, "InFM", 1);
							uni.SetValue<int>(this.icg, "InFS", (int)Zapamatuj.ToFloat(this.cDIF.Text));
						}
					}
					if (GuiHelper.GetVisibleState(this.cETHW))
					{
						// The parsed value is truncated to an integer before scaling, so "2.7" is
						// stored as 2000.
						uni.SetValue<int>(this.icg, "ETHW", (int)Zapamatuj.ToFloat(this.cETHW.Text) * 1000);
					}
					if (GuiHelper.GetVisibleState(this.cTHDMO))
					{
						// A value of 0 writes nothing, and larger values are capped at MHO.
						uint thdmo = (uint)Zapamatuj.ToFloat(this.cTHDMO.Text);
						if (thdmo != 0U)
						{
							if (thdmo > this.MHO)
							{
								thdmo = this.MHO;
							}
							uni.SetValue<uint>(this.ic, "THDMO", thdmo);
						}
					}
				}
				if (this.showFlex)
				{
					this.flexControl1.SetFromGUI(uni);
				}
			}
			catch
			{
			}
			// Runs last, so for UI13/UI14 devices whose software version is below 3819 it replaces
			// the MTN and MTNs written earlier with the field value divided by 100 in integer
			// steps (2200 becomes 22).
			if (this.devM.isD(new EDeviceType[]
			{
				EDeviceType.UI14,
				EDeviceType.UI13
			}) && this.devM.ident.SoftwareVersion < 3819U)
			{
				uni.SetValue<ushort>(this.ic, "MTN", (int)this.numMTN.Value / 100);
				uni.SetValue<ushort>(this.ic, "MTNs", (int)this.numMTNs.Value / 100);
			}
		}

		/// <summary>
		/// Lets arrow, Backspace and Delete keys through. For top-row digits (48-57) and keypad
		/// digits (96-105), it saves the text as it was before the key into LastValue, which
		/// textBox1_TextChanged compares with the edited text. Every other key, including '/' and
		/// space, is suppressed.
		/// </summary>
		private void textBox1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Left)
			{
				return;
			}
			if (e.KeyData == Keys.Right)
			{
				return;
			}
			if (e.KeyData == Keys.Back)
			{
				return;
			}
			if (e.KeyData == Keys.Delete)
			{
				return;
			}
			if (e.KeyValue >= 96 && e.KeyValue <= 105)
			{
				this.LastValue = this.tUnom.Text;
				return;
			}
			if (e.KeyValue >= 48 && e.KeyValue <= 57)
			{
				this.LastValue = this.tUnom.Text;
				return;
			}
			e.SuppressKeyPress = true;
		}

		/// <summary>
		/// GUIchange stops the recursion caused by setting tUnom.Text inside this handler, which
		/// raises TextChanged again.
		/// </summary>
		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			if (this.GUIchange)
			{
				return;
			}
			this.GUIchange = true;
			// When the text already equals LastValue, only the caret is restored from the saved
			// SelectionStart.
			if (this.tUnom.Text == this.LastValue)
			{
				try
				{
					this.tUnom.SelectionStart = this.SelectionStart;
				}
				catch
				{
				}
				this.GUIchange = false;
				return;
			}
			try
			{
				if (this.NoLL)
				{
					this.LastValue = this.tUnom.Text;
				}
				else
				{
					// Compares the old and new phase parts to tell which half was edited. A new
					// phase of 230 rebuilds the text as "230 / 398", using round(230·√3).
					string[] oldParts = this.LastValue.Replace(" ", "").Split(new char[]
					{
						'/'
					});
					string[] newParts = this.tUnom.Text.Replace(" ", "").Split(new char[]
					{
						'/'
					});
					if (oldParts[0] != newParts[0])
					{
						int phaseVoltage = Convert.ToInt32(newParts[0]);
						int lineVoltage = (int)Math.Round((double)phaseVoltage * Math.Sqrt(3.0));
						string text = string.Format("{0} / {1}", phaseVoltage, lineVoltage);
						this.LastValue = text;
						this.SelectionStart = this.tUnom.SelectionStart;
						this.tUnom.Text = text;
					}
					else
					{
						// When the line part was edited, the phase is recomputed: 400 gives
						// round(400/√3) = 231. The caret moves by the change in the phase's digit
						// count, so the typed position stays under the caret.
						int lineVoltage = Convert.ToInt32(newParts[1]);
						int phaseVoltage = (int)Math.Round((double)lineVoltage / Math.Sqrt(3.0));
						int typedPhaseVoltage = Convert.ToInt32(newParts[0]);
						this.SelectionStart = this.tUnom.SelectionStart + (phaseVoltage.ToString().Length - typedPhaseVoltage.ToString().Length);
						string text = string.Format("{0} / {1}", phaseVoltage, lineVoltage);
						this.LastValue = text;
						this.tUnom.Text = text;
					}
				}
			}
			catch
			{
				// Any parse or index failure puts back the previous valid text. GUIchange is still
				// set, so the event this raises returns early.
				this.tUnom.Text = this.LastValue;
			}
			this.GUIchange = false;
		}

		/// <summary>
		/// Shows a value below 1 as zero. Otherwise it writes "val / round(val·√3)", so 230 becomes
		/// "230 / 398"; with NoLL set, only the single value is shown. LastValue is not updated
		/// here.
		/// </summary>
		private void SetUnom(float val)
		{
			try
			{
				if (this.NoLL)
				{
					if (val < 1f)
					{
						this.tUnom.Text = "0";
					}
					else
					{
						this.tUnom.Text = val.ToString();
					}
				}
				else if (val < 1f)
				{
					this.tUnom.Text = "0 / 0";
				}
				else
				{
					this.tUnom.Text = val.ToString() + " / " + Math.Round((double)val * Math.Sqrt(3.0)).ToString();
				}
			}
			catch
			{
				this.tUnom.Text = "0 / 0";
			}
		}

		/// <summary>
		/// Reads LastValue, not the control, and falls back to the text only when LastValue is
		/// empty. It returns the part before '/' (or the whole value when NoLL is set), and 0 if
		/// parsing fails.
		/// </summary>
		private float GetUnom()
		{
			try
			{
				if (string.IsNullOrEmpty(this.LastValue))
				{
					this.LastValue = this.tUnom.Text;
				}
				if (this.NoLL)
				{
					return Convert.ToSingle(this.LastValue);
				}
				return Convert.ToSingle(this.LastValue.Replace(" ", "").Split(new char[]
				{
					'/'
				})[0]);
			}
			catch
			{
			}
			return 0f;
		}

		/// <summary>
		/// Ignored while GUIchange is set. Index 0 fixes all voltage ratio fields at 1 and disables
		/// them, matching what SetFromGUI then stores.
		/// </summary>
		private void cmbVoltCon_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.GUIchange)
			{
				return;
			}
			if (this.cmbVoltCon.SelectedIndex == 0)
			{
				GuiHelper.setNumValueTT(this.numMTN, Decimal.One);
				GuiHelper.setNumValueTT(this.numMTNs, Decimal.One);
				GuiHelper.setNumValueTT(this.numSMPU, Decimal.One);
				GuiHelper.setNumValueTT(this.numMTN_N, Decimal.One);
				GuiHelper.setNumValueTT(this.numMTNs_N, Decimal.One);
				GuiHelper.setNumValueTT(this.numSMPU_N, Decimal.One);
				this.numMTN.Enabled = false;
				this.numMTNs.Enabled = false;
				this.numSMPU.Enabled = false;
				this.numMTN_N.Enabled = false;
				this.numMTNs_N.Enabled = false;
				this.numSMPU_N.Enabled = false;
			}
			else
			{
				this.numMTN.Enabled = true;
				this.numMTNs.Enabled = true;
				this.numSMPU.Enabled = true;
				this.numMTN_N.Enabled = true;
				this.numMTNs_N.Enabled = true;
				this.numSMPU_N.Enabled = true;
			}
			this.SetCTypeCB();
		}

		/// <summary>
		/// Does nothing while the combo is hidden. Index 0 disables the current ratio fields but
		/// leaves their values as they are.
		/// </summary>
		private void cmbCurrCon_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!GuiHelper.GetVisibleState(this.cmbCurrCon))
			{
				return;
			}
			if (this.cmbCurrCon.SelectedIndex == 0)
			{
				this.numMTP.Enabled = false;
				this.numMTPs.Enabled = false;
				this.numSMPI.Enabled = false;
				this.numMTP_N.Enabled = false;
				this.numMTPs_N.Enabled = false;
				this.numSMPI_N.Enabled = false;
				return;
			}
			this.numMTP.Enabled = true;
			this.numMTPs.Enabled = true;
			this.numSMPI.Enabled = true;
			this.numMTP_N.Enabled = true;
			this.numMTPs_N.Enabled = true;
			this.numSMPI_N.Enabled = true;
		}

		/// <summary>
		/// The CT neutral group shows for types 0, 1, 2 and 5, when showN and p4 are set and the
		/// device is not UI6. The VT neutral group shows only for type 5.
		/// </summary>
		private void icbMeasureMethod_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				int typ = (int)this.icbMeasureMethod.EditValue;
				bool showCTN = this.showN && this.p4 && (typ == 0 || typ == 1 || typ == 2 || typ == 5);
				bool showVTN = this.showN && this.p4 && typ == 5;
				if (this.devM.isD(new EDeviceType[]
				{
					EDeviceType.UI6
				}))
				{
					showCTN = false;
				}
				this.gcCTN.Visible = showCTN;
				this.gcVTN.Visible = showVTN;
				// A CT group shown on its own takes the VT group's place; otherwise it sits just
				// below the VT group, overlapping its bottom edge by one pixel.
				this.gcCTN.Top = ((showCTN && !showVTN) ? this.gcVTN.Top : (this.gcVTN.Bottom - 1));
				if (typ == 6 || typ == 7)
				{
					this.lU1Angle.Visible = true;
					this.cU1Angle.Visible = true;
					// The item lists are rebuilt in the same order as the switches in SetFromGUI.
					// The stored angle selects the item within 0.5 degrees of it, and any other
					// angle selects "---".
					float angle = this.FiI * 57.29578f;
					if (typ == 6)
					{
						this.cU1Angle.Properties.Items.Clear();
						this.cU1Angle.Properties.Items.Add("---");
						this.cU1Angle.Properties.Items.Add("L1-0 (0°)");
						this.cU1Angle.Properties.Items.Add("L2-0 (120°)");
						this.cU1Angle.Properties.Items.Add("L3-0 (-120°)");
						this.cU1Angle.Properties.Items.Add("0-L1 (180°)");
						this.cU1Angle.Properties.Items.Add("0-L2 (-60°)");
						this.cU1Angle.Properties.Items.Add("0-L3 (60°)");
						if (angle == 0.01f)
						{
							this.cU1Angle.SelectedIndex = 0;
						}
						else if ((double)Math.Abs(angle - 0f) < 0.5)
						{
							this.cU1Angle.SelectedIndex = 1;
						}
						else if ((double)Math.Abs(angle - 120f) < 0.5)
						{
							this.cU1Angle.SelectedIndex = 2;
						}
						else if ((double)Math.Abs(angle + 120f) < 0.5)
						{
							this.cU1Angle.SelectedIndex = 3;
						}
						else if ((double)Math.Abs(angle - 180f) < 0.5)
						{
							this.cU1Angle.SelectedIndex = 4;
						}
						else if ((double)Math.Abs(angle + 60f) < 0.5)
						{
							this.cU1Angle.SelectedIndex = 5;
						}
						else if ((double)Math.Abs(angle - 60f) < 0.5)
						{
							this.cU1Angle.SelectedIndex = 6;
						}
						else
						{
							this.cU1Angle.SelectedIndex = 0;
						}
					}
					else
					{
						this.cU1Angle.Properties.Items.Clear();
						this.cU1Angle.Properties.Items.Add("---");
						this.cU1Angle.Properties.Items.Add("L1L2 (-30°)");
						this.cU1Angle.Properties.Items.Add("L2L3 (90°)");
						this.cU1Angle.Properties.Items.Add("L3L1 (-150°)");
						this.cU1Angle.Properties.Items.Add("L2L1 (150°)");
						this.cU1Angle.Properties.Items.Add("L3L2 (-90°)");
						this.cU1Angle.Properties.Items.Add("L1L3 (30°)");
						if (angle == 0.01f)
						{
							this.cU1Angle.SelectedIndex = 0;
						}
						else if ((double)Math.Abs(angle + 30f) < 0.5)
						{
							this.cU1Angle.SelectedIndex = 1;
						}
						else if ((double)Math.Abs(angle - 90f) < 0.5)
						{
							this.cU1Angle.SelectedIndex = 2;
						}
						else if ((double)Math.Abs(angle + 150f) < 0.5)
						{
							this.cU1Angle.SelectedIndex = 3;
						}
						else if ((double)Math.Abs(angle - 150f) < 0.5)
						{
							this.cU1Angle.SelectedIndex = 4;
						}
						else if ((double)Math.Abs(angle + 90f) < 0.5)
						{
							this.cU1Angle.SelectedIndex = 5;
						}
						else if ((double)Math.Abs(angle - 30f) < 0.5)
						{
							this.cU1Angle.SelectedIndex = 6;
						}
						else
						{
							this.cU1Angle.SelectedIndex = 0;
						}
					}
				}
				else
				{
					this.lU1Angle.Visible = false;
					this.cU1Angle.Visible = false;
				}
				// The sibling panels are found as the first control on each page of the tab
				// control that holds this panel's parent. Each panel of a known type receives the
				// new measurement type.
				if (base.Parent != null && base.Parent.Parent is XtraTabControl)
				{
					foreach (XtraTabPage page in (base.Parent.Parent as XtraTabControl).TabPages)
					{
						if (page.Controls.Count > 0)
						{
							if (page.Controls[0] is C_UNI_MainArchive)
							{
								(page.Controls[0] as C_UNI_MainArchive).SetByCtype((int)this.icbMeasureMethod.EditValue);
							}
							else if (page.Controls[0] is C_UNI_Jaltaro)
							{
								(page.Controls[0] as C_UNI_Jaltaro).SetByCtype((int)this.icbMeasureMethod.EditValue, this.p4);
							}
							else if (page.Controls[0] is C_UNI_IO)
							{
								(page.Controls[0] as C_UNI_IO).SetByCtype((int)this.icbMeasureMethod.EditValue, this.p4);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				AbstractSettingUniPanel.log.Error(ex);
			}
		}

		/// <summary>
		/// Index 2 means 60 Hz. Only the first archive page found is told, then the search stops.
		/// </summary>
		private void cmbDefFreq_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool hz60 = this.cmbDefFreq.SelectedIndex == 2;
			if (base.Parent != null && base.Parent.Parent is XtraTabControl)
			{
				foreach (XtraTabPage page in (base.Parent.Parent as XtraTabControl).TabPages)
				{
					if (page.Controls.Count > 0 && page.Controls[0] is C_UNI_MainArchive)
					{
						(page.Controls[0] as C_UNI_MainArchive).SetHz60(hz60);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Puts the advanced controls back to the identity input order and the default sampling
		/// rate, zero levels and filter, so that SetFromGUI stores the same values it uses with
		/// advanced mode off.
		/// </summary>
		private void bCrossR_Click(object sender, EventArgs e)
		{
			this.cUL1.SelectedIndex = 0;
			this.cUL2.SelectedIndex = 1;
			this.cUL3.SelectedIndex = 2;
			this.cUL4.SelectedIndex = 3;
			this.cIL1.SelectedIndex = 0;
			this.cIL2.SelectedIndex = 1;
			this.cIL3.SelectedIndex = 2;
			this.cIL4.SelectedIndex = 3;
			this.cSamplingRate.Text = "128x10";
			this.numZLU.Value = (this.numZLI.Value = -1m);
			this.cDIF.Text = "5";
			this.cDIS.SelectedIndex = 1;
			this.cTHDMO.SelectedIndex = 0;
		}

		/// <summary>
		/// Only a user check (GUIchange clear) asks for confirmation. A result of None or OK keeps
		/// the box checked and expands the group to groupControl2's height.
		/// </summary>
		private void cAdvanced_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.GUIchange && this.cAdvanced.Checked)
			{
				DialogResult dialogResult = AdvancedMessageBox.ShowIfCheck(this, GlobalTR.Warning, GlobalTR.IfYouReconfigureTheOrderOfMeasurementInputsUncertaintyOfVoltagesCurrentsAndPhaseAnglEC06B0C7, MessageBoxIcon.Exclamation, "InstallAdvancedMsg", true, DialogResult.OK, GlobalTR.OkIUnderstand, DialogResult.Cancel, GlobalTR.No, DialogResult.None, (string)null, DialogResult.None, (string)null, DialogResult.None, (string)null);
				if (dialogResult == DialogResult.None || dialogResult == DialogResult.OK)
				{
					if (this.cAdvanced.Checked)
					{
						this.gAdvanced.Height = this.groupControl2.Height;
						this.gUVN.Top = this.gAdvanced.Top + this.gAdvanced.Height + 7;
						return;
					}
					this.gAdvanced.Height = 28;
					this.gUVN.Top = this.gAdvanced.Top + this.gAdvanced.Height + 7;
					return;
				}
				else
				{
					// Unchecking with GUIchange set makes the event this raises go to the
					// layout-only branch, which collapses the group to 28 pixels without showing
					// the dialog again.
					this.GUIchange = true;
					this.cAdvanced.Checked = false;
					this.GUIchange = false;
				}
				return;
			}
			else
			{
				// Checks made in code and all unchecks only adjust the layout. Here the UVN group
				// is placed 20 pixels below an expanded group, instead of the 7 used above.
				if (this.cAdvanced.Checked)
				{
					this.gAdvanced.Height = this.groupControl2.Height;
					this.gUVN.Top = this.gAdvanced.Top + this.gAdvanced.Height + 20;
					return;
				}
				this.gAdvanced.Height = 28;
				this.gUVN.Top = this.gAdvanced.Top + this.gAdvanced.Height + 7;
				return;
			}
		}
	}
}
