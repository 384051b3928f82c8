/*
 * Maps between the editor controls of one I/O item and the numeric fields of the bound item `it`:
 * quantity code `I_typ1`, phase/channel code `I_typ2`, rule bits, thresholds, hysteresis and
 * delays. Handlers return early while `GUI` is set; otherwise they read controls, pack flag bits
 * into the typ2/rule fields, multiply delays by `HW_Per`, and call `it.UpdateButton`. Choosing a
 * quantity rebuilds the unit multiplier lists and the phase list, reselects the stored phase, and
 * then lets `RefreshConditionBox` write everything back. Text-to-code converters work by scanning
 * their code-to-text counterparts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUADETOR.Types;
using Resources;
using ENVIS.Model;

namespace QUADETOR.GUILib
{
    public partial class C_IO_Item
    {
		/// <summary>
		/// Rebuilds the phase list for the selected quantity. The `default` label shares the
		/// voltage group, so an unlisted quantity gets `GetPhases(HW_U)`.
		/// </summary>
		public void SetPbyV()
		{
			// Reset on every call because the AI branch overwrites the label text.
			lblPhase.Text = global::Resources.GlobalTR.Phase;
			cI_Act_P.Properties.Items.Clear();
			if (cI_Act_V.SelectedItem == null)
				return;
			switch (cI_Act_V.SelectedItem.ToString())
			{
				case "U":
				case "Udc":
				case "THDU":
				case "Urcs":
				default:
					cI_Act_P.Properties.Items.AddRange(GetPhases(HW_U));
					break;
				case "I":
				case "Idc":
				case "THDI":
					cI_Act_P.Properties.Items.AddRange(GetPhases(HW_I));
					break;
				// With a single voltage channel the list stays empty; otherwise the count is
				// capped at 3, e.g. `HW_U` 4 gives `GetPhases(3)`.
				case "ULL":
					if (HW_U == 1)
						cI_Act_P.Properties.Items.Clear();
					else
						cI_Act_P.Properties.Items.AddRange(GetPhases(HW_U < 3 ? HW_U : 3));
					break;
				case "P":
				case "Q":
				case "S":
				case "D":
				case "Pfh":
				case "Qfh":
				case "PF":
				case "Δφ":
				case "Cosφ":
				case "Demand act.":
				case "Demand est.":
					// Power-type quantities use the smaller of `HW_U` and `HW_I` plus the "3p"
					// entry (code 9), but with one voltage channel they use `HW_I` alone and get
					// no "3p" entry.
					if (HW_U == 1)
						cI_Act_P.Properties.Items.AddRange(GetPhases(HW_I));
					else
					{
						cI_Act_P.Properties.Items.AddRange(GetPhases(HW_U < HW_I ? HW_U : HW_I));
						cI_Act_P.Properties.Items.Add("3p");
					}
					break;
				case "u2":
				case "i2":
				case "f10s":
				case "f200ms":
				case "Ti":
				case "Te":
				case "3I":
				case "INc":
				case "IPEc":
				case "↺":
				case "Unes":
					// A single empty item marks a quantity without a phase; the check after the
					// switch selects it and locks the box.
					cI_Act_P.Properties.Items.AddRange(new object[] { "" });
					break;
				// Channel numbers start at "1", one per entry in `LcO_AI`, so three entries give
				// "1", "2", "3".
				case "AI":
					lblPhase.Text = "AI";
					for (int i = 0; i < LcO_AI.Count; i++)
					{
						cI_Act_P.Properties.Items.Add((i + 1).ToString());
					}
					break;
			}
			cI_Act_P.Enabled = true;
			if (cI_Act_P.Properties.Items.Count == 1 && (cI_Act_P.Properties.Items[0] as string) == "")
			{
				cI_Act_P.SelectedIndex = 0;
				cI_Act_P.Enabled = false;
			}
		}
		/// <summary>
		/// Reverse lookup over codes 0 to 49. Returns the first code whose text equals `s`, e.g.
		/// "ULL" gives 3; unknown or empty text gives 0.
		/// </summary>
		public static int ConvertActVtoString(string s)
		{
			string t = "";
			for (int i = 0; i < 50; i++)
			{
				t = ConvertActVtoString(i);
				if (string.IsNullOrEmpty(t))
					return 0;
				if (t == s)
					return i;
			}
			return 0;
		}
		/// <summary>
		/// Only codes 2 to 32 have names; 0, 1 and anything else give a single space.
		/// `RefreshConditionBox` treats code 28 specially.
		/// </summary>
		public static string ConvertActVtoString(int v)
		{
			if (v == 2)
				return "U";
			if (v == 3)
				return "ULL";
			if (v == 4)
				return "I";
			if (v == 5)
				return "THDU";
			if (v == 6)
				return "THDI";
			if (v == 7)
				return "P";
			if (v == 8)
				return "Q";
			if (v == 9)
				return "S";
			if (v == 10)
				return "Pfh";
			if (v == 11)
				return "Qfh";
			if (v == 12)
				return "Δφ";
			if (v == 13)
				return "PF";
			if (v == 14)
				return "u2";
			if (v == 15)
				return "i2";
			if (v == 16)
				return "f10s";
			if (v == 17)
				return "Ti";
			if (v == 18)
				return "Te";
			if (v == 19)
				return "3I";
			if (v == 20)
				return "INc";
			if (v == 21)
				return "IPEc";
			if (v == 22)
				return "↺";
			if (v == 23)
				return "Unes";
			if (v == 24)
				return "Udc";
			if (v == 25)
				return "Idc";
			if (v == 26)
				return "Demand act.";
			if (v == 27)
				return "Demand est.";
			if (v == 28)
				return "Urcs";
			if (v == 29)
				return "Cosφ";
			if (v == 30)
				return "AI";
			if (v == 31)
				return "f200ms";
			if (v == 32)
				return "D";

			return " ";
		}
        /// <summary>
        /// "1" to "8" map to 0 to 7; code 8 is not produced. The three "&amp;" spellings all give
        /// 10 and the three "|" spellings give 11. Unknown or empty text gives 0, the same as "1".
        /// </summary>
        public static int ConvertActPtoString(string s)
        {
            if (s == "1")
                return 0;
            if (s == "2")
                return 1;
            if (s == "3")
                return 2;
            if (s == "4")
                return 3;
            if (s == "5")
                return 4;
            if (s == "6")
                return 5;
            if (s == "7")
                return 6;
            if (s == "8")
                return 7;
            if (s == "3p")
                return 9;
            if (s == "1&2&3")
                return 10;
            if (s == "1|2|3")
                return 11;
            if (s == "1&...&8")
                return 10;
            if (s == "1|...|8")
                return 11;
            if (s == "1&...&5")
                return 10;
            if (s == "1|...|5")
                return 11;
            return 0;
        }
        /// <summary>
        /// Codes 8, 12 and above, and negatives, give a single space. Example: with `HW_I` 5, code
        /// 11 gives "1|...|5"; with `HW_I` 4 it falls to "1|2|3".
        /// </summary>
        public static string ConvertActPtoString(int v)
        {
            if (v == 0)
                return "1";
            if (v == 1)
                return "2";
            if (v == 2)
                return "3";
            if (v == 3)
                return "4";
            if (v == 4)
                return "5";
            if (v == 5)
                return "6";
            if (v == 6)
                return "7";
            if (v == 7)
                return "8";
            if (v == 9)
                return "3p";
            // When turning a code back into text, the 8-, 5- or 3-channel spelling is chosen
            // from HW_I.
            if (HW_I == 8)
            {
                if (v == 10)
                    return "1&...&8";
                if (v == 11)
                    return "1|...|8";
            }
            else if (HW_I == 5)
            {
                if (v == 10)
                    return "1&...&5";
                if (v == 11)
                    return "1|...|5";
            }
            else
            {
                if (v == 10)
                    return "1&2&3";
                if (v == 11)
                    return "1|2|3";
            }
            return " ";
        }
		/// <summary>
		/// Only "&lt;" (0) and "&gt;" (1) are recognised; any other text also yields 0.
		/// </summary>
		public static int ConvertActRtoString(string s)
		{
			string t = "";
			for (int i = 0; i < 50; i++)
			{
				t = ConvertActRtoString(i);
				if (string.IsNullOrEmpty(t))
					return 0;
				if (t == s)
					return i;
			}
			return 0;
		}
		public static string ConvertActRtoString(int v)
		{
			if (v == 0)
				return "<";
			if (v == 1)
				return ">";
			return " ";
		}

		/// <summary>
		/// Items are cast to string for an ordinal comparison, so the list must hold only strings.
		/// When no item matches, the selection is cleared with index -1 rather than left as it was.
		/// </summary>
		private void SelectCbyString(DevExpress.XtraEditors.ComboBoxEdit c, string s)
		{
			for (int i = 0; i < c.Properties.Items.Count; i++)
			{
				if (s == (string)c.Properties.Items[i])
				{
					c.SelectedItem = c.Properties.Items[i];
					return;
				}
			}
			c.SelectedIndex = -1;
		}
		/// <summary>
		/// An empty selection gives "", which the converters map to code 0.
		/// </summary>
		private string SelectedbyString(DevExpress.XtraEditors.ComboBoxEdit c)
		{
			if (c.SelectedItem == null)
				return "";
			return c.SelectedItem.ToString();
		}
		/// <summary>
		/// Same unit table as the quantity-change handler, but unknown quantities give "" here
		/// instead of null.
		/// </summary>
		private string GetUnitByQuantity(string q)
		{
			string str = "";
			switch (q)
			{
				case "U":
				case "ULL":
					str = "V";
					break;
				case "I":
				case "3I":
				case "INc":
				case "IPEc":
					str = "A";
					break;
				case "THDU":
				case "THDI":
					str = "%";
					break;
				case "P":
					str = "W";
					break;
				case "Q":
					str = "var";
					break;
				case "S":
				case "D":
					str = "VA";
					break;
				case "Pfh":
					str = "W";
					break;
				case "Qfh":
					str = "var";
					break;
				case "Δφ":
					str = "°";
					break;
				case "PF":
					str = "";
					break;
				case "u2":
					str = "%";
					break;
				case "i2":
					str = "%";
					break;
				case "f10s":
					str = "Hz";
					break;
				case "f200ms":
					str = "Hz";
					break;
				case "Ti":
				case "Te":
					str = "°C";
					break;
				case "↺":
					str = "";
					break;
				case "Unes":
					str = "V";
					break;
				case "Udc":
					str = "V";
					break;
				case "Idc":
					str = "A";
					break;
				case "Demand act.":
					str = "W";
					break;
				case "Demand est.":
					str = "W";
					break;
				case "Urcs":
					str = "";
					break;
				case "Cosφ":
					str = "";
					break;
                case "AI":
                    str = "";
                    break;
            }
			return str;
		}
		/// <summary>
		/// Sets the visibility of the ABS checkbox with its label and of the averaging group. The
		/// `default` label shares the first group, so unknown codes show both.
		/// </summary>
		public void ActVisibleByV(int v)
		{
			string s = ConvertActVtoString(v);
			switch (s)
			{
				case "Unes":
				case "P":
				case "Q":
				case "D":
				case "Pfh":
				case "Qfh":
				case "Δφ":
				case "Cosφ":
				default:
					cI_Act_ABS.Visible = labelControl39.Visible = true;
					rgI_Act_Avg.Visible = true;
					break;
				case "3I":
				case "INc":
				case "IPEc":
				case "U":
				case "Udc":
				case "THDU":
				case "I":
				case "Idc":
				case "THDI":
				case "ULL":
				case "S":
				case "PF":
				case "f10s":
				case "f200ms":
				case "Ti":
				case "Te":
					cI_Act_ABS.Visible = labelControl39.Visible = false;
					rgI_Act_Avg.Visible = true;
					break;
				case "Demand act.":
				case "Demand est.":
				case "u2":
				case "i2":
				case "↺":
				case "Urcs":
					cI_Act_ABS.Visible = labelControl39.Visible = false;
					rgI_Act_Avg.Visible = false;
					break;
				case "AI":
					cI_Act_ABS.Visible = labelControl39.Visible = true;
					rgI_Act_Avg.Visible = false;
					break;
			}
		}

		/// <summary>
		/// A true `EditValue` selects Or and false selects And.
		/// </summary>
		private void rgCmd_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			if ((bool)rgCmd.EditValue)
				it.TypC = C_UNI_IO.EC.Or;
			else
				it.TypC = C_UNI_IO.EC.And;
			it.UpdateButton();
		}
		private void rgO_LED_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;

			// The selected index fills the low bits and 0x80 is added when `rgO_LEDi` is false.
			// For example, index 3 with false gives 0x83 (131), so indices must stay below 0x80.
			it.O_typ2 = cO_LED.SelectedIndex;
			if (!(bool)rgO_LEDi.EditValue)
				it.O_typ2 |= 0x80;
			// The spin value times `HW_Per`, truncated; with `HW_Per` 50, 0.5 becomes 25.
			it.O_delay = (int)(seDelayLED.Value * HW_Per);
			it.UpdateButton();
		}
		private void rgO_DO_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;

			it.O_typ2 = cO_DO.SelectedIndex;
			if (!(bool)rgO_DOi.EditValue)
				it.O_typ2 |= 0x80;
			it.O_delay = (int)(seDelayDO.Value * HW_Per);
			it.UpdateButton();
		}
		private void cO_TIM_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			// Suppresses the other handlers while this method writes `seDelayTIM.Value` itself.
			GUI = true;

			it.O_typ2 = cO_TIM.SelectedIndex;
			if (!(bool)rgO_TIMi.EditValue)
				it.O_typ2 |= 0x80;
			// Bits 0x40 and 0x20 are only packed for `Version` 5 and later.
			if (Version >= 5)
			{
				if (cO_TIMp.Checked)
					it.O_typ2 |= 0x40;
				if (cO_TIMr.Checked)
					it.O_typ2 |= 0x20;
			}
			if (rgO_TIMc.SelectedIndex == 0)
			{
				if (seDelayTIM.Value != 0)
					seDelayTIM.Value = 0;
				seDelayTIM.Enabled = false;
			}
			else
			{
				// A zero delay is raised to 1/`HW_Per`, which converts back to exactly 1 below, so
				// a non-zero mode never stores a delay of 0.
				if (seDelayTIM.Value == 0)
					seDelayTIM.Value = 1.0M / HW_Per;
				seDelayTIM.Enabled = true;
			}
			it.O_delay = (int)(seDelayTIM.Value * HW_Per);
			it.UpdateButton();
			GUI = false;
		}

		/// <summary>
		/// Remembers the current multiplier, rebuilds the list for unit `u`, then reselects the
		/// entry with the same `mul`. For example, kV becomes kA when the unit changes from V to A.
		/// </summary>
		void SetMulCB(DevExpress.XtraEditors.ComboBoxEdit cb, string u)
		{
			unitM umul = cb.SelectedItem as unitM;

			cb.Properties.Items.Clear();
			// These units get only the ×1 entry; every other unit gets the m, ×1, k, M and G
			// prefixes.
			if (u == "%" || u == "" || u == "°" || u == "°C" || u == "Hz")
			{
				cb.Properties.Items.Add(new unitM(u, 1));
			}
			else
			{
				cb.Properties.Items.Add(new unitM("m" + u, 1.0M / 1000));
				cb.Properties.Items.Add(new unitM(u, 1));
				cb.Properties.Items.Add(new unitM("k" + u, 1000));
				cb.Properties.Items.Add(new unitM("M" + u, 1000000));
				cb.Properties.Items.Add(new unitM("G" + u, 1000000000));
			}

			if (umul != null)
			{
				foreach (object o in cb.Properties.Items)
					if (o is unitM && ((unitM)o).mul == umul.mul)
					{
						cb.SelectedItem = o;
						break;
					}
			}
			// Falls back to the first entry; in a prefixed list that is the milli entry.
			if (cb.SelectedIndex < 0)
				cb.SelectedIndex = 0;
		}
		private void cI_Act_V_SelectedIndexChanged(object sender, EventArgs e)
		{
			string u1 = null;
			switch (cI_Act_V.Text)
			{
				case "U":
				case "ULL":
					u1 = "V";
					break;
				case "I":
				case "3I":
				case "INc":
				case "IPEc":
					u1 = "A";
					break;
				case "THDU":
				case "THDI":
					u1 = "%";
					break;
				case "P":
					u1 = "W";
					break;
				case "Q":
					u1 = "var";
					break;
				case "S":
				case "D":
					u1 = "VA";
					break;
				case "Pfh":
					u1 = "W";
					break;
				case "Qfh":
					u1 = "var";
					break;
				case "Δφ":
					u1 = "°";
					break;
				case "PF":
					u1 = "";
					break;
				case "u2":
					u1 = "%";
					break;
				case "i2":
					u1 = "%";
					break;
				case "f10s":
					u1 = "Hz";
					break;
				case "f200ms":
					u1 = "Hz";
					break;
				case "Ti":
				case "Te":
					u1 = "°C";
					break;
				case "↺":
					u1 = "";
					break;
				case "Unes":
					u1 = "V";
					break;
				case "Udc":
					u1 = "V";
					break;
				case "Idc":
					u1 = "A";
					break;
				case "Demand act.":
					u1 = "W";
					break;
				case "Demand est.":
					u1 = "W";
					break;
				case "Urcs":
					u1 = "";
					break;
				case "Cosφ":
					u1 = "";
					break;
                case "AI":
                    u1 = "";
                    break;
            }
			// Kept for the nominal-value label built in `RefreshConditionBox`. An unknown quantity
			// leaves it null.
			LastUnit = u1;
			SetMulCB(cbUnit, u1);
			SetMulCB(cbUnitH, u1);

			// The phase list must be rebuilt before the stored `I_typ2` is looked up by its text;
			// if that text is no longer offered, the selection is cleared.
			SetPbyV();
			string s1 = ConvertActPtoString(it.I_typ2);
			SelectCbyString(cI_Act_P, s1);
			RefreshConditionBox();
		}
		/// <summary>
		/// Copies the condition controls into `it` and re-derives the dependent fields. Skipped
		/// while `GUI` is set or no item is bound.
		/// </summary>
		void RefreshConditionBox()
		{
			if (GUI || it == null)
				return;
			string s;
			float Nom;

			// Everything is enabled first so that the later steps only need to disable.
			rgI_Act_Nom.Enabled = seValuePR.Enabled = cbUnit.Enabled = seValue.Enabled = seHysteresisPR.Enabled = cbUnitH.Enabled = seHysteresis.Enabled = true;

			s = SelectedbyString(cI_Act_V);
			it.I_typ1 = ConvertActVtoString(s);
			ActVisibleByV(it.I_typ1);
			s = SelectedbyString(cI_Act_P);
			it.I_typ2 = ConvertActPtoString(s);
			s = SelectedbyString(cI_Act_R);
			// Rule bits: 2 for averaging, 4 for ABS, 8 for nominal-relative mode, and the low bit
			// for the relation. Averaging on, ABS and nominal off, and ">" give 2|1 = 3.
			it.I_rule = 0;
			if ((bool)rgI_Act_Avg.EditValue)
				it.I_rule |= 2;
			if (cI_Act_ABS.Checked)
				it.I_rule |= 4;
			if ((bool)rgI_Act_Nom.EditValue)
				it.I_rule |= 8;
			it.I_rule |= ConvertActRtoString(s);
			it.I_delay = (int)(seDelay.Value * HW_Per);

			Nom = GetNomByQuantity(it.I_typ1);
			// Without a nominal value, the percent mode is forced off and cannot be chosen.
			if (Nom == 0)
			{
				rgI_Act_Nom.EditValue = false;
				rgI_Act_Nom.Enabled = false;
			}
			else
			{
				rgI_Act_Nom.Enabled = true;
			}

			// In percent mode `I_val` and `I_his` hold percentages, and the absolute fields only
			// display them. For example, 110 with a nominal of 230 shows 253.
			if ((bool)rgI_Act_Nom.EditValue == true)
			{
				it.I_val = (float)seValuePR.Value;
				it.I_his = (float)seHysteresisPR.Value;
				SetValWithMul(seValue, cbUnit, it.I_val / 100 * Nom);
				SetValWithMul(seHysteresis, cbUnitH, it.I_his / 100 * Nom);
				seValue.Enabled = false;
				seHysteresis.Enabled = false;
				cbUnit.Enabled = false;
				cbUnitH.Enabled = false;
				seValuePR.Enabled = true;
				seHysteresisPR.Enabled = true;
			}
			else
			{
				// In absolute mode the stored value is in base units: 2.5 with the k entry stores
				// 2500. The percent fields mirror it, formatted by `DoubleToString` with 4 and
				// then parsed back.
				it.I_val = (float)(seValue.Value * unitM.GetMul(cbUnit.SelectedItem));
				it.I_his = (float)(seHysteresis.Value * unitM.GetMul(cbUnitH.SelectedItem));
				seValuePR.Value = Nom == 0 ? 0 : Convert.ToDecimal(QUADETORConvert.DoubleToString(it.I_val / Nom * 100, 4));
				seHysteresisPR.Value = Nom == 0 ? 0 : Convert.ToDecimal(QUADETORConvert.DoubleToString(it.I_his / Nom * 100, 4));
				cbUnit.Enabled = true;
				cbUnitH.Enabled = true;
				seValue.Enabled = true;
				seHysteresis.Enabled = true;
				seValuePR.Enabled = false;
				seHysteresisPR.Enabled = false;
				// A single empty unit entry means the quantity has no unit, so both unit boxes are
				// locked.
				if (cbUnit.Properties.Items.Count == 1 && cbUnit.Text == "")
					cbUnitH.Enabled = cbUnit.Enabled = false;
			}

			// For code 28 ("Urcs") every threshold editor is disabled, whichever mode was set
			// above.
			if (it.I_typ1 == 28)
			{
				rgI_Act_Nom.Enabled = seValuePR.Enabled = cbUnit.Enabled = seValue.Enabled = seHysteresisPR.Enabled = cbUnitH.Enabled = seHysteresis.Enabled = false;
			}
			seValue.Properties.MaxValue = GetMaxByQuantity(it.I_typ1);
			seValue.Properties.MinValue = GetMinByQuantity(it.I_typ1);
			seHysteresis.Properties.MaxValue = GetMaxByQuantity(it.I_typ1);
			seHysteresis.Properties.MinValue = GetMinByQuantity(it.I_typ1);


			float mul = 1;
			// `GetPrefixUnit` fills `mul` through `ref`, and the nominal value is scaled by it for
			// the label.
			String un = QUADETORConvert.GetPrefixUnit(LastUnit, Nom, ref mul);
			lNom.Text = QUADETORConvert.DoubleToString(Nom * mul, 4) + " " + un;

			it.UpdateButton();
		}
		private void cI_Act_P_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshConditionBox();
		}
		/// <summary>
		/// Swaps the diagram to match the relation, then stores the new rule.
		/// </summary>
		private void cI_Act_R_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (cI_Act_R.Text)
			{
				case "<":
					pb1.Image = resHysterezeMensiNez;
					break;
				case ">":
					pb1.Image = resHystereze;
					break;
			}
			RefreshConditionBox();
		}
		private void bDel1_Click(object sender, EventArgs e)
		{
			it.Delete(true);
		}

		/// <summary>
		/// For a command the mapping is inverted (true gives `O_typ1` 0), while for an input true
		/// gives `I_typ1` 1. Other item types only refresh the button.
		/// </summary>
		private void rgOnOff_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;

			if (it.TypIO == C_UNI_IO.EIO.Cmd)
			{
				if ((bool)rgOnOff.EditValue)
					it.O_typ1 = 0;
				else
					it.O_typ1 = 1;
			}
			if (it.TypIO == C_UNI_IO.EIO.Input)
			{
				if ((bool)rgOnOff.EditValue)
					it.I_typ1 = 1;
				else
					it.I_typ1 = 0;
			}
			it.UpdateButton();
		}
		private void rgI_IN_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;

			it.I_typ2 = cI_IN.SelectedIndex;

			// From `Version` 2, the value of `rgI_INi2` goes into `I_rule`, and any value above 1
			// forces the delay to 0 and locks it. Older versions instead pack 0x80 into `I_typ2`.
			if (Version >= 2)
			{
				it.I_rule = (int)rgI_INi2.EditValue;
				if (it.I_rule > 1)
				{
					seDelayDI.Value = 0;
					seDelayDI.Enabled = false;
				}
				else
				{
					seDelayDI.Enabled = true;
				}
			}
			else if (!(bool)rgI_INi.EditValue)
			{
				it.I_typ2 |= 0x80;
			}
			// Computed after the possible zeroing, so the locked case stores a delay of 0.
			it.I_delay = (int)(seDelayDI.Value * HW_Per);
			it.UpdateButton();
		}
		private void cI_VAR_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			it.I_typ2 = cI_VAR.SelectedIndex;
			if (!(bool)rgI_VARi.EditValue)
				it.I_typ2 |= 0x80;
			it.I_delay = (int)(seDelayVARI.Value * HW_Per);
			it.UpdateButton();
		}
		private void rgO_RTC_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			// The group's value fills the low bits; 0x40 is added when `rgO_RTCih` is false and
			// 0x80 when `rgO_RTCi` is false.
			it.O_typ2 = (int)rgO_RTC.EditValue;
			if (!(bool)rgO_RTCih.EditValue)
				it.O_typ2 |= 0x40;
			if (!(bool)rgO_RTCi.EditValue)
				it.O_typ2 |= 0x80;
			it.UpdateButton();
		}
		private void rgO_PPM_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			it.O_typ2 = cO_PPM.SelectedIndex;
			if (!(bool)rgO_PPMi.EditValue)
				it.O_typ2 |= 0x80;
			it.UpdateButton();
		}
		/// <summary>
		/// Handles both the start and the end mode whichever one changed. Mode 0 zeroes and locks
		/// the trigger time; any other mode requires at least one period and defaults a zero value
		/// to 0.2 or 1.0.
		/// </summary>
		private void rgO_Start_EditValueChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			if (rgO_Start.SelectedIndex == 0)
			{
				// `MinValue` is lowered before `Value` is zeroed, so the new value lies within the
				// allowed range.
				sePreTrigger.Properties.MinValue = 0.0M;
				sePreTrigger.Value = 0.0M;
				sePreTrigger.Enabled = false;
			}
			else
			{
				sePreTrigger.Properties.MinValue = 1.0M / HW_Per;
				if (sePreTrigger.Value == 0.0M)
					sePreTrigger.Value = 0.2M;
				sePreTrigger.Enabled = true;
			}
			if (rgO_End.SelectedIndex == 0)
			{
				sePostTrigger.Properties.MinValue = 0.0M;
				sePostTrigger.Value = 0.0M;
				sePostTrigger.Enabled = false;
			}
			else
			{
				sePostTrigger.Properties.MinValue = 1.0M / HW_Per;
				if (sePostTrigger.Value == 0.0M)
					sePostTrigger.Value = 1.0M;
				sePostTrigger.Enabled = true;
			}
			UpdateGO();
		}
		private void sePreTrigger_EditValueChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;

			// Warns when the pre-trigger time in periods exceeds `it.GO_TEl`; the message is given
			// `GO_TEl` times 0.2.
			if ((int)(sePreTrigger.Value * HW_Per) > it.GO_TEl)
				dxErrorProvider1.SetError(sePreTrigger, string.Format(GlobalTR.Forstarttimesbeforecondition, it.GO_TEl * 0.2f), DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning);
			else
				dxErrorProvider1.SetError(sePreTrigger, "", DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
			UpdateGO();
		}
		private void cO_GOFilter_EditValueChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			UpdateGO();
		}
		private void rgO_GO_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			UpdateGO();
		}
		private void sO_Sps_EditValueChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			UpdateGO();
		}
		private void rgO_GOtyp_EditValueChanged(object sender, EventArgs e)
		{
			// Set before the `GUI` check, so the enabled state follows the type even while values
			// are loaded programmatically.
			rgO_GO.Enabled = rgO_GOtyp.SelectedIndex == 0;
			sO_Sps.Enabled = rgO_GOtyp.SelectedIndex == 1;
			if (GUI)
				return;
			UpdateGO();
		}
		private void UpdateGOMemory()
		{
			int channels = 0;
			// Counts the set bits among the lowest 8 of `GO_U` and `GO_I`, e.g. 0x07 and 0x07 give
			// 6 channels.
			for (int i = 0; i < 8; i++)
			{
				if ((it.GO_U & (1 << i)) != 0)
					channels++;
				if ((it.GO_I & (1 << i)) != 0)
					channels++;
			}
			// Bytes per second. With `GO_Spp` 64, `GO_Nth` 2, `HW_Per` 50 and 6 channels:
			// 64/2·50·4·6 = 38400. With no channels it is 0, and the float division below gives
			// Infinity.
			float rateData = (float)it.GO_Spp /*sample per period*/ / (float)it.GO_Nth /*Nth*/ * (float)HW_Per/* period'ов в секунду*/ * 4/*байта данных в одном сэмпле*/ * channels;

			if (FGO == 0)
			{
				lGOMemory.Text = "No memory allocated";
			}
			else
			{
				// `FGO` times 2048 divided by the byte rate; `FGO` 10 at 38400 gives about 0.53 s.
				lGOMemory.Text = $"{FGO * 2048 / rateData} s";
			}
		}
    }
}
