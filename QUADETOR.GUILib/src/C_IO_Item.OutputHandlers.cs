/*
 * Event handlers of the C_IO_Item control that move values between its editors and the shared `it`
 * item: some store editor values into `it` (packed bit fields in O_typ2, O_delay, I_rule and
 * I_delay, plus per-channel arrays such as AO, AI, DI, CM, HM and LOG), and the handlers suffixed
 * "2" load a channel from `it` back into the editors. Nearly every handler returns at once while
 * GUI is set. A handler that writes editors itself sets GUI first, so the change events those
 * writes raise don't push half-loaded values back into `it`. Most handlers that change `it` finish
 * with it.UpdateButton().
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;
using ENVIS.Model;
using log4net;
using Resources;

namespace QUADETOR.GUILib
{
	public partial class C_IO_Item : XtraUserControl
	{
		/// <summary>
		/// Loads the selected analog output into the editors. The low byte of O_delay holds the
		/// quantity code, bits 8–15 are read as the second code, and bits 12–15 as flags: bit 0
		/// means averaging, bit 1 means absolute value, and bit 2 picks the first range entry and
		/// shows the 4 mA editor instead of the 0 mA one.
		/// </summary>
		private void rgO_AO_SelectedIndexChanged2(object sender, EventArgs e)
		{
			if (GUI)
				return;
			if (cO_AO.SelectedIndex >= it.AO.Length)
				return;
			int n = cO_AO.SelectedIndex;
			it.O_typ2 = n;
			if (it.AO[n] == null)
				return;
			GUI = true;
			string s = ConvertActVtoString((ushort)it.O_delay & 0xff);
			SelectCbyString(cO_AO_V, s);
			lAOunit1.Text = lAOunit2.Text = GetUnitByQuantity(s);
			s = ConvertActPtoString((it.O_delay & 0xff00) >> 8);
			SelectCbyString(cO_AO_P, s);
			byte cfg = (byte)((it.O_delay & 0xf000) >> 12);
			rgI_AO_Avg.EditValue = (cfg & 0x01) != 0;
			cI_AO_ABS.Checked = (cfg & 0x02) != 0;
			if ((cfg & 0x04) != 0)
			{
				cO_AO_4_0.SelectedIndex = 0;
				se0mA.Visible = false;
				se4mA.Visible = true;
			}
			else
			{
				cO_AO_4_0.SelectedIndex = 1;
				se0mA.Visible = true;
				se4mA.Visible = false;
			}
			// The output maps a value to current as mA = k·value + q, so the value for a given
			// current is (mA − q)/k. For example, k = 0.016 and q = 4 give (20 − 4)/0.016 = 1000
			// at 20 mA and 0 at 4 mA.
			se20mA.Value = (decimal)((20 - it.AO[n].q) / it.AO[n].k);
			se4mA.Value = (decimal)((4 - it.AO[n].q) / it.AO[n].k);
			se0mA.Value = (decimal)((0 - it.AO[n].q) / it.AO[n].k);
			sedmA.Value = (decimal)it.AO[n].d;
			float nom = GetNomByQuantity((ushort)it.O_delay & 0xff);
			// A nominal of zero hides the percentage labels, which also keeps the division below
			// from running with a zero divisor.
			if (nom == 0f)
			{
				lNomAO1.Visible = lNomAO2.Visible = false;
			}
			else
			{
				lNomAO1.Visible = lNomAO2.Visible = true;
				// Shows the 20 mA value as a share of nominal: a value of 1000 with a nominal of
				// 500 displays "200% Nom.".
				lNomAO1.Text = string.Format("{0:0.##}% Nom.", ((float)se20mA.Value) / nom * 100f);
				// The second label uses whichever lower end is active, the 4 mA editor for range
				// index 0 and the 0 mA editor otherwise.
				lNomAO2.Text = string.Format("{0:0.##}% Nom.", ((cO_AO_4_0.SelectedIndex == 0 ? (float)se4mA.Value : (float)se0mA.Value) / nom) * 100f);
			}
			GUI = false;
			it.UpdateButton();
		}

		/// <summary>
		/// Stores the pulse output settings for the selected entry. O_typ2 receives the index
		/// shifted left by 5 (index 2 gives 64), and O_delay is rebuilt from zero so the two output
		/// codes can be ORed into its two low bytes.
		/// </summary>
		private void rgO_EOe_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			// Any exception thrown below is caught and discarded; UpdateButton is then not
			// reached, and fields already written keep their new values.
			try
			{
				if (cO_EOe.SelectedIndex >= it.EOO.Length)
					return;
				int n = cO_EOe.SelectedIndex;
				if (it == null)
					return;
				if (it.EOO == null)
					return;
				if (n >= it.EOO.Length)
					return;
				it.O_delay = 0;
				it.O_typ2 = 0;
				it.O_typ2 = Convert.ToInt32(Convert.ToInt32(cO_EOe.SelectedIndex) << 5);
				int i = 0;
				// Maps the combo index to an output code. Index 0 means none (255), indexes up to
				// LcO_DO.Count give a 0-based digital output, and later ones start at 16. With 4
				// outputs in the list, index 3 gives 2 and index 6 gives 6 − 4 + 16 − 1 = 17.
				if (cO_EOo.SelectedIndex == 0)
				{
					i = 255;
				}
				else if (cO_EOo.SelectedIndex <= LcO_DO.Count)
				{
					i = cO_EOo.SelectedIndex - 1;
				}
				else
				{
					i = cO_EOo.SelectedIndex - LcO_DO.Count + 16 - 1;
				}
				it.O_delay |= i;
				i = 0;
				if (cO_EOo2.SelectedIndex == 0)
				{
					i = 255;
				}
				else if (cO_EOo2.SelectedIndex <= LcO_DO.Count)
				{
					i = cO_EOo2.SelectedIndex - 1;
				}
				else
				{
					i = cO_EOo2.SelectedIndex - LcO_DO.Count + 16 - 1;
				}
				// The second output code goes into bits 8–15, alongside the first in bits 0–7.
				it.O_delay |= (i << 8);
				it.EOO[n].Typ = cO_EO_V.SelectedIndex;
				string s = SelectedbyString(cO_EO_P);
				it.EOO[n].P = ConvertActPtoString(s);
				it.EOO[n].V = (float)seJaltaroPulse.Value;
				it.UpdateButton();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Loads communication message n, chosen by the radio group, into the editors. It keeps the
		/// high nibble of O_typ2 and puts n in the low nibble.
		/// </summary>
		private void rgO_CM_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			GUI = true;
			int n = (int)rgO_CM.EditValue;
			if (n >= it.CM.Length)
			{
				GUI = false;
				return;
			}
			it.O_typ2 &= 0xf0;
			it.O_typ2 |= (int)rgO_CM.EditValue;
			// With MessageD set, the stored command code 10 is shown as the last combo entry. The
			// text handler below maps that entry back to 10.
			if (MessageD && it.CM[n].com == 10)
			{
				cO_CM_COM.SelectedIndex = cO_CM_COM.Properties.Items.Count - 1;
			}
			else
			{
				cO_CM_COM.SelectedIndex = it.CM[n].com;
			}
			string s = "";
			// Renders the first l data bytes as two-digit hex, each followed by a space; bytes
			// 0x1A and 0x05 become "1A 05 ".
			for (int i = 0; i < it.CM[n].l; i++)
			{
				s = s + Zapamatuj.DecToHex(it.CM[n].d[i], 2) + " ";
			}
			tO_CM_Val.Text = s;
			GUI = false;
			it.UpdateButton();
		}

		/// <summary>
		/// Writes the message editors back to `it`. O_typ2 keeps its low nibble and takes cO_CM_T's
		/// index in the high nibble; n is masked to 0–15 before the bounds check.
		/// </summary>
		private void tO_CM_Val_TextChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			it.O_typ2 &= 0x0f;
			it.O_typ2 |= (cO_CM_T.SelectedIndex << 4);
			int n = ((int)rgO_CM.EditValue) & 0x0f;
			if (n >= it.CM.Length)
				return;
			if (MessageD && cO_CM_COM.SelectedIndex == cO_CM_COM.Properties.Items.Count - 1)
			{
				it.CM[n].com = 10;
			}
			else
			{
				it.CM[n].com = cO_CM_COM.SelectedIndex;
			}
			// A text that fails to parse becomes an empty array, so the stored length l is 0.
			byte[] bytesN = Zapamatuj.StringToQuadetorLong(tO_CM_Val.Text, true) == null ? new byte[0] : Zapamatuj.StringToQuadetorLong(tO_CM_Val.Text, true).bytes;
			it.CM[n].l = bytesN.Length;
			// Fills all COM_DL slots of d. Parsed bytes are copied in order and remaining slots
			// are zeroed, while l holds the parsed byte count.
			for (int i = 0; i < it.CM[n].COM_DL; i++)
			{
				if (i < bytesN.Length)
				{
					it.CM[n].d[i] = bytesN[i];
				}
				else
				{
					it.CM[n].d[i] = 0;
				}
			}
			it.UpdateButton();
		}

		private void tO_CM_Val_Validating(object sender, CancelEventArgs e)
		{
			// Always accepts the text, so focus can leave the box whatever it contains.
			e.Cancel = false;
		}

		/// <summary>
		/// Stores analog input n's scaling. The low bits of O_typ2 hold n and the high nibble holds
		/// the range: 0x20 for voltage, 0x10 for current with a 4 mA base, 0x00 for a 0 mA base.
		/// O_typ2 is written before the null check on AI[n].
		/// </summary>
		private void cO_AI_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			if (cO_AI.SelectedIndex >= it.AI.Length)
				return;
			int n = cO_AI.SelectedIndex;
			it.O_typ2 = n;
			if (cO_AI_20_10.SelectedIndex == 1)
			{
				it.O_typ2 |= 0x20;
			}
			if (cO_AI_4_0.SelectedIndex == 1)
			{
				it.O_typ2 |= 0x00;
			}
			if (cO_AI_20_10.SelectedIndex == 0 && cO_AI_4_0.SelectedIndex == 0)
			{
				it.O_typ2 |= 0x10;
			}
			if (it.AI[n] == null)
				return;
			GUI = true;
			// Rebuilds the base-value list when the range kind changes: two entries for current
			// ("4 mA", "0 mA") and one for voltage ("0 V").
			if (cO_AI_20_10.SelectedIndex == 0 && cO_AI_4_0.Properties.Items.Count != 2)
			{
				cO_AI_4_0.Properties.Items.Clear();
				cO_AI_4_0.Properties.Items.Add("4 mA");
				cO_AI_4_0.Properties.Items.Add("0 mA");
				cO_AI_4_0.SelectedIndex = 0;
			}
			if (cO_AI_20_10.SelectedIndex == 1 && cO_AI_4_0.Properties.Items.Count != 1)
			{
				cO_AI_4_0.Properties.Items.Clear();
				cO_AI_4_0.Properties.Items.Add("0 V");
				cO_AI_4_0.SelectedIndex = 0;
			}
			it.O_delay = 0;
			it.AI[n].nVelicina = tO_AI_Q.Text;
			it.AI[n].nJednotka = tO_AI_U.Text;
			// Derives k and q from two points (minimum, minimumValue) and (maximum, maximumValue).
			// For 4–20 mA mapped to 0–100, k = 100/16 = 6.25 and q = 0 − 4·6.25 = −25, so 20 mA
			// gives 100.
			float maximum = 10;
			float minimum = 0;
			if (cO_AI_20_10.SelectedIndex == 0)
			{
				maximum = 20;
				minimum = cO_AI_4_0.SelectedIndex == 0 ? 4 : 0;
			}
			float maximumValue = (float)seAI20mA.Value;
			float minimumValue = (float)seAI0mA.Value;
			it.AI[n].k = (maximumValue - minimumValue) / (maximum - minimum);
			it.AI[n].q = minimumValue - minimum * it.AI[n].k;
			GUI = false;
			it.UpdateButton();
		}

		/// <summary>
		/// Loads analog input n into the editors, the inverse of the handler above. It evaluates
		/// k·x + q at the range ends; with k = 6.25 and q = −25 it shows 100 at 20 mA and 0 at 4
		/// mA.
		/// </summary>
		private void cO_AI_SelectedIndexChanged2(object sender, EventArgs e)
		{
			if (GUI)
				return;
			if (cO_AI.SelectedIndex >= it.AI.Length)
				return;
			int n = cO_AI.SelectedIndex;
			if (it.AI[n] == null)
				return;
			GUI = true;
			it.O_typ2 &= 0xF0;
			it.O_typ2 |= n;
			tO_AI_Q.Text = it.AI[n].nVelicina;
			tO_AI_U.Text = it.AI[n].nJednotka;
			if ((it.O_typ2 & 0xf0) == (0x20))
			{
				cO_AI_20_10.SelectedIndex = 1;
				cO_AI_4_0.Properties.Items.Clear();
				cO_AI_4_0.Properties.Items.Add("0 V");
				cO_AI_4_0.SelectedIndex = 0;
				seAI20mA.Value = (decimal)(it.AI[n].k * 10 + it.AI[n].q);
				seAI0mA.Value = (decimal)(it.AI[n].k * 0 + it.AI[n].q);
			}
			else
			{
				cO_AI_20_10.SelectedIndex = 0;
				cO_AI_4_0.Properties.Items.Clear();
				cO_AI_4_0.Properties.Items.Add("4 mA");
				cO_AI_4_0.Properties.Items.Add("0 mA");
				float minimum = 0;
				// A high nibble other than 0x00, 0x10 or 0x20 leaves the base selection unset and
				// computes the lower value at 0.
				if ((it.O_typ2 & 0xf0) == (0x10))
				{
					cO_AI_4_0.SelectedIndex = 0;
					minimum = 4;
				}
				if ((it.O_typ2 & 0xf0) == (0x00))
				{
					cO_AI_4_0.SelectedIndex = 1;
					minimum = 0;
				}
				seAI20mA.Value = (decimal)(it.AI[n].k * 20 + it.AI[n].q);
				seAI0mA.Value = (decimal)(it.AI[n].k * minimum + it.AI[n].q);
			}
			GUI = false;
			it.UpdateButton();
		}

		/// <summary>
		/// Handles counter channel n for both load and store. O_typ2 takes the index, and bit 0x80
		/// is set for the second (PWM) type. When the type combo raised the event, the editors are
		/// loaded from k1/k2 and the matching panel is shown; any other sender stores the editors
		/// into k1/k2.
		/// </summary>
		private void cO_DC_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			int n = cO_DC.SelectedIndex;
			if (it.DI == null)
				return;
			if (n >= it.DI.Length)
				return;
			GUI = true;
			it.O_typ2 = cO_DC.SelectedIndex;
			if (cO_DC_Type.SelectedIndex == 1)
			{
				it.O_typ2 |= 0x80;
			}
			it.DI[n].nVal1 = tO_DC_Q.Text;
			it.DI[n].nQua1 = tO_DC_U.Text;
			if (ReferenceEquals(sender, cO_DC_Type))
			{
				if (cO_DC_Type.SelectedIndex == 0)
				{
					seDCPulse.Value = (decimal)it.DI[n].k1;
					// The pulse constant and its reciprocal are kept in two editors, with 0
					// mapping to 0 both ways; k1 = 0.01 shows 100.
					seDCPulseI.Value = it.DI[n].k1 == 0f ? 0 : (decimal)(1 / it.DI[n].k1);
					pcDCF.Visible = true;
					pcDCPWM.Visible = false;
				}
				else
				{
					seDCPWM100.Value = (decimal)it.DI[n].k1;
					seDCPWM0.Value = (decimal)it.DI[n].k2;
					pcDCF.Visible = false;
					pcDCPWM.Visible = true;
				}
			}
			else
			{
				if (cO_DC_Type.SelectedIndex == 0)
				{
					// Whichever of the two linked editors changed is taken as the source, and the
					// other is recomputed from it.
					if (ReferenceEquals(sender, seDCPulseI))
					{
						it.DI[n].k1 = seDCPulseI.Value == 0 ? 0f : 1 / (float)(seDCPulseI.Value);
						if (seDCPulseI.Value == (0))
						{
							seDCPulse.Value = 0;
						}
						else
						{
							seDCPulse.Value = (decimal)it.DI[n].k1;
						}
					}
					else
					{
						it.DI[n].k1 = (float)(seDCPulse.Value);
						if (it.DI[n].k1 == 0f)
						{
							seDCPulseI.Value = 0;
						}
						else
						{
							seDCPulseI.Value = (decimal)(1 / it.DI[n].k1);
						}
					}
				}
				else
				{
					it.DI[n].k1 = (float)(seDCPWM100.Value);
					it.DI[n].k2 = (float)(seDCPWM0.Value);
				}
			}
			GUI = false;
			it.UpdateButton();
		}

		/// <summary>
		/// Loads only the pulse-type fields of counter channel n, not the PWM values or the type
		/// flag.
		/// </summary>
		private void cO_DC_SelectedIndexChanged2(object sender, EventArgs e)
		{
			if (GUI)
				return;
			int n = cO_DC.SelectedIndex;
			if (it.DI == null)
				return;
			if (n >= it.DI.Length)
				return;
			GUI = true;
			if (it.DI == null)
				return;
			if (n >= it.DI.Length)
				return;
			it.O_typ2 = cO_DC.SelectedIndex;
			tO_DC_Q.Text = it.DI[n].nVal1;
			tO_DC_U.Text = it.DI[n].nQua1;
			seDCPulse.Value = (decimal)it.DI[n].k1;
			if (it.DI[n].k1 == 0f)
			{
				seDCPulseI.Value = 0;
			}
			else
			{
				seDCPulseI.Value = (decimal)(1 / it.DI[n].k1);
			}
			GUI = false;
			it.UpdateButton();
		}

		/// <summary>
		/// Stores the second counter channel of entry n: names, Offset and k2, using the same
		/// reciprocal pairing as k1 above.
		/// </summary>
		private void cO_DC2_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			int n = cO_DC2.SelectedIndex;
			if (it.DI == null)
				return;
			if (n >= it.DI.Length)
				return;
			GUI = true;
			it.O_typ2 = cO_DC2.SelectedIndex;
			it.DI[n].nVal2 = tO_DC_Q2.Text;
			it.DI[n].nQua2 = tO_DC_U2.Text;
			it.DI[n].Offset = (float)seDCOffset.Value;
			if (ReferenceEquals(sender, seDCPulseI2))
			{
				it.DI[n].k2 = seDCPulseI2.Value == 0 ? 0f : 1 / (float)(seDCPulseI2.Value);
				if (seDCPulseI2.Value == 0)
				{
					seDCPulse2.Value = 0;
				}
				else
				{
					seDCPulse2.Value = (decimal)it.DI[n].k2;
				}
			}
			else
			{
				it.DI[n].k2 = (float)(seDCPulse2.Value);
				if (it.DI[n].k2 == 0f)
				{
					seDCPulseI2.Value = 0;
				}
				else
				{
					seDCPulseI2.Value = (decimal)(1 / it.DI[n].k2);
				}
			}
			GUI = false;
			it.UpdateButton();
		}

		/// <summary>
		/// Loads the second counter channel of entry n, including Offset, into the editors.
		/// </summary>
		private void cO_DC2_SelectedIndexChanged2(object sender, EventArgs e)
		{
			if (GUI)
				return;
			int n = cO_DC2.SelectedIndex;
			if (it.DI == null)
				return;
			if (n >= it.DI.Length)
				return;
			GUI = true;
			if (it.DI == null)
				return;
			if (n >= it.DI.Length)
				return;
			it.O_typ2 = cO_DC2.SelectedIndex;
			seDCOffset.Value = (decimal)it.DI[n].Offset;
			tO_DC_Q2.Text = it.DI[n].nVal2;
			tO_DC_U2.Text = it.DI[n].nQua2;
			seDCPulse2.Value = (decimal)it.DI[n].k2;
			if (it.DI[n].k2 == 0f)
			{
				seDCPulseI2.Value = 0;
			}
			else
			{
				seDCPulseI2.Value = (decimal)(1 / it.DI[n].k2);
			}
			GUI = false;
			it.UpdateButton();
		}

		private void rgO_DOc_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The delay editor is enabled only for a non-zero selection. The selection also resets
			// its value to 0 or 1; this handler doesn't check GUI and doesn't touch `it`.
			if (rgO_DOc.SelectedIndex == 0)
			{
				seDelayDO.Enabled = false;
				seDelayDO.Value = 0;
			}
			else
			{
				seDelayDO.Enabled = true;
				seDelayDO.Value = 1;
			}
		}

		private void rgO_LEDc_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (rgO_LEDc.SelectedIndex == 0)
			{
				seDelayLED.Enabled = false;
				seDelayLED.Value = 0;
			}
			else
			{
				seDelayLED.Enabled = true;
				seDelayLED.Value = 1;
			}
		}

		private void cO_LOG_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			// The log entry index is taken straight from O_typ2, not from an editor.
			int n = it.O_typ2;
			if (it.LOG == null)
				return;
			if (n >= it.LOG.Length)
				return;
			it.LOG[n].Id = (int)seIdLOG.Value;
			it.LOG[n].Type = cO_LOG.SelectedIndex;
			it.LOG[n].Name = tO_LOG_name.Text;
			GUI = false;
			it.UpdateButton();
		}

		private void tO_EAMIL_subject_TextChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			// Subject and body are stored together, so a change in either box saves both.
			it.EMAIL_S = tO_EAMIL_subject.Text;
			it.EMAIL_D = tO_EAMIL_message.Text;
			GUI = false;
			it.UpdateButton();
		}

		private void seSNMPnum_EditValueChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			// The editor counts from 1 and O_typ2 from 0, so editor value 3 is stored as 2.
			it.O_typ2 = (int)seSNMPnum.Value - 1;
			it.O_delay = 0;
			GUI = false;
			it.UpdateButton();
		}

		private void tO_HM_name_TextChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			int n = it.O_typ2;
			if (it.HM == null)
				return;
			if (n >= it.HM.Length)
				return;
			// cmd is rebuilt from zero each time; bit 0 comes from the checkbox.
			it.HM[n].cmd = 0;
			if (cHMcm.Checked)
			{
				it.HM[n].cmd |= 0x01;
			}
			it.HM[n].Name = tO_HM_name.Text;
			GUI = false;
			it.UpdateButton();
		}

		private void bO_HM_cl_Click(object sender, EventArgs e)
		{
			if (GUI)
				return;
			// Continues only when the warning box doesn't return Cancel. It then sets cmd to 1 and
			// resets the three time labels to "-".
			if (AdvancedMessageBox.ShowIfCheck(null, GlobalTR.Warning, GlobalTR.AreYouSure, MessageBoxIcon.Warning, MessageBoxButtons.OKCancel, "Config_IO_delete_Warning") == DialogResult.Cancel)
				return;
			int n = it.O_typ2;
			if (it.HM == null)
				return;
			if (n >= it.HM.Length)
				return;
			it.HM[n].cmd = 1;
			lO_HM_clT.Text = "-";
			lO_HM_onT.Text = "-";
			lO_HM_offT.Text = "-";
			GUI = false;
			it.UpdateButton();
		}

		private void bO_PC_cl_Click(object sender, EventArgs e)
		{
			if (GUI)
				return;
			if (AdvancedMessageBox.ShowIfCheck(null, GlobalTR.Warning, GlobalTR.AreYouSure, MessageBoxIcon.Warning, MessageBoxButtons.OKCancel, "Config_IO_delete_Warning") == DialogResult.Cancel)
				return;
			// The low 7 bits select the channel, which drops the 0x80 type flag set by
			// cO_DC_SelectedIndexChanged.
			int n = it.O_typ2 & 0x7f;
			if (it.DI == null)
				return;
			if (n >= it.DI.Length)
				return;
			// Switches Offset between 0 and 0.001: any non-zero value becomes 0, and 0 becomes
			// 0.001.
			if (it.DI[n].Offset != 0f)
			{
				it.DI[n].Offset = 0f;
			}
			else
			{
				it.DI[n].Offset = 0.001f;
			}
			GUI = false;
			it.UpdateButton();
		}

		private void cI_TIM_D_EditValueChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			// The date is converted to whole seconds, and that integer goes into I_val through
			// ByteArray.IntToFloat.
			uint iN = (uint)(QUADETORTime.timeToMiliseconds(cI_TIM_D.DateTime) / 1000);
			it.I_val = ByteArray.IntToFloat(iN);
			// "<" sets rule 0 and ">" sets rule 1; any other text leaves I_rule as it was.
			switch (cI_TIM_R.Text)
			{
				case "<":
					it.I_rule = 0; break;
				case ">":
					it.I_rule = 1; break;
			}
			// From version 5, the second radio option adds bit 0x02 to I_rule. The repeat combo is
			// stored in I_typ2 and is enabled only for that option.
			if (Version >= 5)
			{
				if (rgI_TIM_L.SelectedIndex == 1)
				{
					it.I_rule |= 0x02;
				}
				it.I_typ2 = cI_TIM_rr.SelectedIndex;
				cI_TIM_rr.Enabled = rgI_TIM_L.SelectedIndex == 1;
			}
			GUI = false;
			it.UpdateButton();
		}

		private void clPUF_phase_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			// Saving the phase checks shares the full save in sePUFu0_EditValueChanged.
			sePUFu0_EditValueChanged(null, null);
		}

		private void sePUFu0_EditValueChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			it.PUF.U[0] = (float)sePUFu0.Value;
			it.PUF.U[1] = (float)sePUFu1.Value;
			it.PUF.U[2] = (float)sePUFu2.Value;
			it.PUF.U[3] = (float)sePUFu3.Value;
			// Duration editors are multiplied by HW_Per and truncated to int; the same applies to
			// Fd and ok below.
			it.PUF.Ud[0] = (int)(sePUFud0.Value * HW_Per);
			it.PUF.Ud[1] = (int)(sePUFud1.Value * HW_Per);
			it.PUF.Ud[2] = (int)(sePUFud2.Value * HW_Per);
			it.PUF.Ud[3] = (int)(sePUFud3.Value * HW_Per);
			it.PUF.F[0] = (float)sePUFf0.Value;
			it.PUF.F[1] = (float)sePUFf1.Value;
			it.PUF.F[2] = (float)sePUFf2.Value;
			it.PUF.F[3] = (float)sePUFf3.Value;
			it.PUF.Fd[0] = (int)(sePUFfd0.Value * HW_Per);
			it.PUF.Fd[1] = (int)(sePUFfd1.Value * HW_Per);
			it.PUF.Fd[2] = (int)(sePUFfd2.Value * HW_Per);
			it.PUF.Fd[3] = (int)(sePUFfd3.Value * HW_Per);
			it.PUF.ok = (int)(sePUFh.Value * HW_Per);
			it.PUF.phase = 0;
			// Builds a phase bitmask with bit i set for each checked item i; items 0 and 2 give 5.
			for (int i = 0; i < clPUF_phase.Items.Count; i++)
			{
				if (clPUF_phase.Items[i].CheckState == CheckState.Checked)
				{
					it.PUF.phase |= (1 << i);
				}
			}
			GUI = false;
			it.UpdateButton();
		}

		private void clO_GO_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
		{
			// Marks the draw event handled for disabled items, so default painting is skipped for
			// them.
			e.Handled = !(sender as CheckedListBoxControl).Items[e.Index].Enabled;
		}

		/// <summary>
		/// Enables the voltage (clO_GO) and current (clO_GOi) check items for connection type p.
		/// The voltage count is n, and the current count is d, except the n4 case. Types 3 and 4
		/// label the first three voltage items U12, U23, U31. Type 4 enables only current items 0
		/// and 2, and unknown types use HW_U and HW_I.
		/// </summary>
		internal void SetByCtype(int p, bool p4)
		{
			int n = 4;
			int d = 4;
			bool n4 = false;
			bool nP = false;
			switch (p)
			{
				case 0:
					n = 1;
					d = HW_I;
					break;
				case 1:
					n = 2;
					d = 4;
					break;
				case 2:
					n = 3;
					d = 4;
					break;
				case 3:
					n = 3;
					d = 3;
					nP = true;
					break;
				case 4:
					n = 3;
					d = 2;
					nP = true;
					n4 = true;
					break;
				case 5:
					n = 4;
					d = 4;
					break;
				default:
					n = HW_U;
					d = HW_I;
					break;
			}
			string[] d3 = { "U12", "U23", "U31" };
			int i = clO_GO.Items.Count;
			for (int i3 = 0; i3 < i; i3++)
			{
				// Without the line-to-line labels, items are named from 1: item 0 is "U1", item 1
				// "U2".
				clO_GO.Items[i3].Description = nP && i3 < 3 ? d3[i3] : ("U" + (i3 + 1));
				clO_GO.Items[i3].Enabled = i3 < n;
			}
			i = clO_GOi.Items.Count;
			if (n4)
			{
				for (int i3 = 0; i3 < i; i3++)
				{
					clO_GOi.Items[i3].Enabled = i3 == 0 || i3 == 2;
				}
			}
			else
			{
				for (int i3 = 0; i3 < i; i3++)
				{
					clO_GOi.Items[i3].Enabled = i3 < d;
				}
			}
		}

		private void seVFdU_EditValueChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			if (it.VF == null)
				return;
			it.VF.dU = (float)seVFdU.Value;
			// Tmin and Tmax are stored as the editor values times 1000, truncated to uint; N is
			// truncated to a byte.
			it.VF.Tmin = (uint)(seVFTmin.Value * 1000);
			it.VF.Tmax = (uint)(seVFTmax.Value * 1000);
			it.VF.N = (byte)seVFN.Value;
			it.VF.Cfg = 0;
			if (cVFcTREND.Checked)
			{
				it.VF.Cfg |= 0x01;
			}
			it.UpdateButton();
		}

		private void cO_PSWon_EditValueChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			// The on-index goes into the low bits of O_typ2 and the off-index is shifted left by
			// 4.
			it.O_typ2 = 0;
			it.O_typ2 |= cO_PSWon.SelectedIndex;
			it.O_typ2 |= (cO_PSWoff.SelectedIndex << 4);
			it.O_delay = (int)(cO_PSWd.Value * HW_Per);
			it.UpdateButton();
		}

		private void cO_ACd_EditValueChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			// GUI is set so that forcing the delay to 0 here doesn't re-enter this handler. Index
			// 0 of cO_ACc zeroes and disables the delay.
			GUI = true;
			if (cO_ACc.SelectedIndex == 0)
			{
				cO_ACd.Value = 0;
				cO_ACd.Enabled = false;
			}
			else cO_ACd.Enabled = true;
			it.O_delay = (int)(cO_ACd.Value * HW_Per);
			GUI = false;
			it.UpdateButton();
		}

		private void clDS_flags_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			if (GUI)
				return;
			// I_delay is rebuilt from zero as the OR of the Value of every checked item.
			it.I_delay = 0;
			for (int i = 0; i < clDS_flags.Items.Count; i++)
			{
				if (clDS_flags.Items[i].CheckState == CheckState.Checked)
				{
					it.I_delay |= (int)clDS_flags.Items[i].Value;
				}
			}
			it.UpdateButton();
		}

		private void clDS_events_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			if (GUI)
				return;
			it.I_delay = 0;
			for (int i = 0; i < clDS_events.Items.Count; i++)
			{
				// When isVE3P is set, every item's value is ORed in, whatever its check state.
				if (isVE3P)
				{
					it.I_delay |= (int)clDS_events.Items[i].Value;
				}
				else if (clDS_events.Items[i].CheckState == CheckState.Checked)
				{
					it.I_delay |= (int)clDS_events.Items[i].Value;
				}
			}
			it.UpdateButton();
		}

		private void cO_DM_TextChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			it.DMs = cO_DM.Text;
			// Bit 15 of O_delay follows the checkbox. Clearing it with 0x7fff also clears any bits
			// above 15.
			if (cO_DMscreen.Checked)
			{
				it.O_delay |= 0x8000;
			}
			else
			{
				it.O_delay &= 0x7fff;
			}
			it.UpdateButton();
		}

		private void cO_DM_Leave(object sender, EventArgs e)
		{
			if (GUI)
				return;
			// When focus leaves, the current text is added to DM.list unless already present, so
			// the list holds no duplicates. This handler doesn't call UpdateButton.
			if (!it.DM.list.Exists(delegate (string a) { return a == it.DMs; }))
				it.DM.list.Add(it.DMs);
		}

		private void cI_Act_V_MM_EditValueChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			// I_rule is rebuilt as bit 2 for absolute value, ORed with the code of the selected
			// rule. The delay is the editor value times HW_Per.
			it.I_rule = 0;
			if (cI_Act_ABS_MM.Checked)
			{
				it.I_rule |= 0x4;
			}
			string s = SelectedbyString(cI_Act_R_MM);
			it.I_rule |= ConvertActRtoString(s);
			it.I_delay = (int)(seDelay_MM.Value * HW_Per);
			it.I_val = (float)seValue_MM.Value;
			it.I_his = (float)seHysteresis_MM.Value;
			it.I_typ2 = cI_Act_V_MM.SelectedIndex;
			it.UpdateButton();
		}
	}
}
