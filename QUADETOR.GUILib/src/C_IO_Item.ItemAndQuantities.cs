using System;
using System.Drawing;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
    public partial class C_IO_Item
    {
        /// <summary>The item being edited; its blocks belong to the C_UNI_IO page.</summary>
        public C_UNI_IO.Item it;
        /// <summary>Set while the editors are filled from the item, so their change handlers write nothing back.</summary>
        bool GUI;
        /// <summary>Unit of the quantity last chosen in cI_Act_V.</summary>
        string LastUnit = "";

        Image resHystereze = global::QUADETOR.GUILib.Properties.Resources.Hystereze;
        Image resHysterezeMensiNez = global::QUADETOR.GUILib.Properties.Resources.HysterezeMensiNez;

        /// <summary>Edits another item (null: nothing is edited).</summary>
        public void SetItem(C_UNI_IO.Item item)
        {
            it = item;
            Enabled = item != null;
            if (item == null)
                return;
            GUI = true;
            try
            {
                cI_State_V.Properties.Items.Clear();
                for (int i = 0; i < 14; i++)
                    if (ConvertActDStoString(i) != " ")
                        cI_State_V.Properties.Items.Add(ConvertActDStoString(i));
                SelectCbyString(cI_State_V, ConvertActDStoString(item.I_typ2));
                SelectCbyString(cI_Act_V, ConvertActVtoString(item.I_typ1));
                SelectCbyString(cI_Act_P, ConvertActPtoString(item.I_typ2));
                SelectCbyString(cI_Act_R, ConvertActRtoString(item.I_rule & 1));
                seDelay.Value = item.I_delay / HW_Per;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            GUI = false;
        }

        /// <summary>The phase names "1".."n".</summary>
        static object[] GetPhases(int n)
        {
            object[] ret = new object[n < 0 ? 0 : n];
            for (int i = 0; i < ret.Length; i++)
                ret[i] = (i + 1).ToString();
            return ret;
        }

        /// <summary>
        /// Device-state conditions (I_typ2 of a DS item): 0 status flags, 1-4 events, 7 input
        /// state, 9 RCM, 10 hysteresis of power, 12 PEON, 13 ZNVN. Unknown text gives 0.
        /// </summary>
        public static int ConvertActDStoString(string s)
        {
            for (int i = 0; i < 16; i++)
                if (ConvertActDStoString(i) == s)
                    return i;
            return 0;
        }

        public static string ConvertActDStoString(int v)
        {
            switch (v)
            {
                case 0: return "Flags";
                case 1: return "Event 1";
                case 2: return "Event 2";
                case 3: return "Event 3";
                case 4: return "Event 4";
                case 7: return "State";
                case 9: return "RCM";
                case 10: return "HISTE";
                case 12: return "PEON";
                case 13: return "ZNVN";
            }
            return " ";
        }

        /// <summary>Nominal value of a quantity code (ConvertActVtoString), 0 where percent of nominal has no meaning.</summary>
        static float GetNomByQuantity(int v)
        {
            switch (ConvertActVtoString(v))
            {
                case "U":
                case "Unes":
                case "Udc":
                    return Unom;
                case "ULL":
                    return Unom * (float)Math.Sqrt(3);
                case "I":
                case "3I":
                case "INc":
                case "IPEc":
                case "Idc":
                    return Inom;
                case "P":
                case "Q":
                case "S":
                case "D":
                case "Pfh":
                case "Qfh":
                    return Pnom;
                case "f10s":
                case "f200ms":
                    return Fnom;
                case "Demand act.":
                case "Demand est.":
                    return Demand;
            }
            return 0;
        }

        /// <summary>Limits of a threshold: signed quantities may go below zero.</summary>
        static decimal GetMaxByQuantity(int v)
        {
            return 1000000000M;
        }

        static decimal GetMinByQuantity(int v)
        {
            switch (ConvertActVtoString(v))
            {
                case "P":
                case "Q":
                case "Pfh":
                case "Qfh":
                case "PF":
                case "Cosφ":
                case "Δφ":
                case "Ti":
                case "Te":
                case "Udc":
                case "Idc":
                case "Demand act.":
                case "Demand est.":
                case "AI":
                    return -1000000000M;
            }
            return 0;
        }

        /// <summary>Shows val in the editor in the largest unit of cb not above it (the smallest unit for small values).</summary>
        void SetValWithMul(SpinEdit se, ComboBoxEdit cb, float val)
        {
            object best = null;
            foreach (object o in cb.Properties.Items)
            {
                decimal mul = unitM.GetMul(o);
                if (best == null || (Math.Abs((decimal)val) >= mul && mul > unitM.GetMul(best)))
                    best = o;
            }
            if (best != null)
                cb.SelectedItem = best;
            se.Value = (decimal)val / unitM.GetMul(best);
        }
    }
}
