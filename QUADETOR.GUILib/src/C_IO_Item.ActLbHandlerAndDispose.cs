/*
 * Reacts to edits in the editor controls by packing their states into the bit fields of
 * `it.I_rule` and `it.I_typ2`, storing value, hysteresis and delay, then calling
 * `it.UpdateButton`. The `GUI` flag blocks re-entry while the handler changes controls itself.
 * Dispose frees designer components before the base control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QUADETOR.Lib;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid.Columns;
using ENVIS.Model;
using QUADETOR.GUILib.Properties;
using Meziantou.Framework.Win32;
using Point = System.Drawing.Point;

namespace QUADETOR.GUILib
{
    public partial class C_IO_Item : DevExpress.XtraEditors.XtraUserControl
    {
        #region Form INIT, GET, SET, UPDATE

        private void cI_Act_R_LB_EditValueChanged(object sender, EventArgs e)
        {
            // Ignores change events raised while `GUI` is set, such as the list updates made
            // below.
            if (GUI) return;


            int type1, type2;


            // The low three bits of `I_rule` hold the last `cI_Act_D_LB` index, so a mismatch
            // means that list changed.
            int f = (it.I_rule & 7);

            if (f!=cI_Act_D_LB.SelectedIndex)
            {
                GUI = true;
                try
                {
                    f = cI_Act_D_LB.SelectedIndex;
                    for (int i = 0; i < 4; i++)
                    {
                        // Takes decoder names at indices 1, 4, 7 and 10 for the four entries.
                        cI_Act_F_LB.Properties.Items[i] = string.Format("(F{0}) {1}", i + 1, decoder.list[f].names[1 + i * 3]);
                    }
                    cI_Act_F_LB.SelectedIndex = 0;

                    // Bits: 128 for ABS checked, 64 for Avg, 32 for the R conversion, bits 0–2 for
                    // D, and bits 3 and up for F. For example, D=2 and F=1 with ABS gives
                    // 128|2|8=138.
                    it.I_rule = 0;
                    if (cI_Act_ABS_LB.Checked) it.I_rule |= 128;
                    if ((bool)rgI_Act_Avg_LB.EditValue) it.I_rule |= 64;
                    if (ConvertActRtoString(SelectedbyString(cI_Act_R_LB)) != 0) it.I_rule |= 32;
                    it.I_rule |= cI_Act_D_LB.SelectedIndex;
                    it.I_rule |= cI_Act_F_LB.SelectedIndex << 3;
                }
                catch (Exception ex)
                {
                    Zapamatuj.LogException(ex);
                }
                // This branch returns without storing value, hysteresis, delay or types.
                GUI = false;
                it.UpdateButton();
                return;
            }

            it.I_rule = 0;
            if (cI_Act_ABS_LB.Checked) it.I_rule |= 128;
            if ((bool)rgI_Act_Avg_LB.EditValue) it.I_rule |= 64;
            if (ConvertActRtoString(SelectedbyString(cI_Act_R_LB)) != 0) it.I_rule |= 32;
            it.I_rule |= cI_Act_D_LB.SelectedIndex;
            it.I_rule |= cI_Act_F_LB.SelectedIndex << 3;
            it.I_val = (float)seValue_LB.Value;
            it.I_his = (float)seHysteresis_LB.Value;
            // Seconds are scaled by `HW_Per` and truncated.
            it.I_delay = (int)(seDelay_LB.Value * HW_Per);

            type1 = cI_Act_V_LB.SelectedIndex;
            type2 = cI_Act_P_LB.SelectedIndex;
            // type1 values 5–9, 15 and 16 force type2 to 3. Any other type1 with type2 at 3 falls
            // back to 0.
            if ((type1 >= 5 && type1 <= 9) || (type1 == 15) || (type1 == 16))
            {
                type2 = 3;
            }
            else if (type2 == 3) type2 = 0;
            // For example, type1=7 with type2=3 gives 7|192=199.
            it.I_typ2 = type1;
            it.I_typ2 |= type2 << 6;
            if (cI_Act_P_LB.SelectedIndex != type2) cI_Act_P_LB.SelectedIndex = type2;

            it.UpdateButton();
        }
        #endregion Form INIT, GET, SET, UPDATE

        #region Additional Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #endregion
    }
}
