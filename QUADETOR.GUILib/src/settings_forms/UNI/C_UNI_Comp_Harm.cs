/*
 * Edits one harmonics-selection setting held in a UniversalConfigs store. The setting has two
 * parts: a 144-bit mask of selected orders and a 16-bit flag word. Setvalue reads both for the
 * entry chosen by U, ids and ic. It sets the toggle buttons from the flag bits and turns the mask
 * into a range string such as "1-25,40" in the text box. GetValue does the reverse: it parses the
 * text back into a mask, limited by the configured maximum order, and writes both values under the
 * same keys. Both methods share the bit layout of the flag word and of the mask, so a change on
 * one side needs the same change on the other.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib.settings_forms.UNI
{
    public partial class C_UNI_Comp_Harm : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Replaces the designer's fixed English tooltip texts with strings from the GlobalTR
        /// resources.
        /// </summary>
        private void Translate()
        {
            chA.ToolTip = global::Resources.GlobalTR.Amplitude;
            chE.ToolTip = global::Resources.GlobalTR.EvenHarmonics;
            chFi.ToolTip = global::Resources.GlobalTR.Phase;
            chH.ToolTip = global::Resources.GlobalTR.Harmonics;
            chIH.ToolTip = global::Resources.GlobalTR.Interharmonics;
            chO.ToolTip = global::Resources.GlobalTR.OddHarmonics;

            // A new SuperToolTip replaces the one assigned in InitializeComponent, so the range
            // hint shows a localized title and examples.
            DevExpress.Utils.SuperToolTip sToolTip1 = new DevExpress.Utils.SuperToolTip();
            sToolTip1.Items.AddTitle(global::Resources.GlobalTR.HarmonicRange);
            sToolTip1.Items.Add(global::Resources.GlobalTR.Examples + "\r\n1 - 25\r\n1 - 25,4,6\r\n1 - 25,40 - 50");
            tRange.SuperTip = sToolTip1;
        }

        public C_UNI_Comp_Harm()
        {
            InitializeComponent();
            // Translate must follow InitializeComponent, because it uses the controls that
            // InitializeComponent creates.
            Translate();
        }

        private void C_UNI_Comp_Harm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Uses the HarU_/HarUc_ keys when U is true and HarI_/HarIc_ otherwise. When no mask is
        /// stored, the method returns before touching any control. A missing flag word reads as 0.
        /// </summary>
        public void Setvalue(QUADETOR.Structures.UniversalConfigs uni, bool U, string ids, int ic)
        {
            byte[] h;
            UInt16 config;

            if (U)
            {
                h = uni.GetValue<byte[]>(ic, "HarU_" + ids, null);
                config = uni.GetValue<UInt16>(ic, "HarUc_" + ids, 0);
            }
            else
            {
                h = uni.GetValue<byte[]>(ic, "HarI_" + ids, null);
                config = uni.GetValue<UInt16>(ic, "HarIc_" + ids, 0);
            }
            if (h == null) return;

            // Bits 0-3 are the four line toggles, bits 4-5 even/odd, bits 6-7 amplitude/phase and
            // bits 8-9 harmonic/interharmonic. For example, config 0x0161 sets L1, Odd, Amp and
            // Harm.
            bool Line1 = ((config & 1) != 0);
            bool Line2 = ((config & 2) != 0);
            bool Line3 = ((config & 4) != 0);
            bool Line4 = ((config & 8) != 0);
            bool Even = ((config & 16) != 0);
            bool Odd = ((config & 32) != 0);
            bool Amp = ((config & 64) != 0);
            bool Phase = ((config & 128) != 0);
            bool Harm = ((config & 256) != 0);
            bool Inter = ((config & 512) != 0);

            // Each pair always ends with at least one member on: Odd is forced on when Even is
            // off, Amp when Phase is off, and Harm when Inter is off. GetValue applies the same
            // rule before saving.
            if (!Even)
                Odd = true;
            if (!Phase)
                Amp = true;
            if (!Inter)
                Harm = true;

            chL1.Checked = Line1;
            chL2.Checked = Line2;
            chL3.Checked = Line3;
            chL4.Checked = Line4;
            chE.Checked = Even;
            chO.Checked = Odd;
            chA.Checked = Amp;
            chFi.Checked = Phase;
            chH.Checked = Harm;
            chIH.Checked = Inter;

            // Unpacks the first 18 bytes of the mask least significant bit first, so order n is
            // bit n % 8 of byte n / 8. For example, order 10 is bit 2 of byte 1.
            bool[] vh = new bool[144];
            for (int i = 0; i < 18; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if ((h[i] & (1 << j)) != 0)
                        vh[i * 8 + j] = true;
                    else
                        vh[i * 8 + j] = false;
                }
            }

            string range = "";

            int min = 0;
            int max = 0;

            // With both parities selected, each run of consecutive set orders becomes "min-max"
            // and a lone order is written alone, so orders 1, 2, 3 and 5 give "1-3,5". Setting i
            // to max skips the rest of the run.
            if (Even && Odd) //všechny
            {
                for (int i = 0; i < 144; i++)
                {
                    if (vh[i])
                    {
                        min = max = i;
                        for (int j = min; j < 144; j++)
                        {
                            if (vh[j] == false)
                                break;
                            else
                                max = j;
                        }
                        if (min == max)
                            range = range + min.ToString() + ",";
                        else
                        {
                            range = range + string.Format("{0}-{1},", min, max);
                            i = max;
                        }
                    }
                }
                // Drops the trailing comma; an empty mask leaves the text empty.
                if (!String.IsNullOrEmpty(range))
                    if (range.Length > 0)
                        range = range.Remove(range.Length - 1, 1);
            }
            // Odd only: runs are formed over consecutive odd orders, and even indices are skipped
            // inside a run. So 1, 3 and 5 set with 7 clear give "1-5". Even orders still set in
            // the mask are appended singly afterwards, so 1, 3, 5, 9 and 4 give "1-5,9,4".
            if (Odd && !Even) // liché
            {
                for (int i = 0; i < 144; i++)
                {
                    if (i % 2 != 0 && vh[i])
                    {
                        min = max = i;
                        for (int j = min; j < 144; j++)
                        {
                            if (j % 2 != 0)
                            {
                                if (vh[j] == false)
                                    break;
                                else
                                    max = j;
                            }
                        }
                        if (min == max)
                            range = range + min.ToString() + ",";
                        else
                        {
                            range = range + string.Format("{0}-{1},", min, max);
                            i = max;
                        }
                    }
                }
                // Appending the other parity singly shows orders that the mask holds outside the
                // selected parity. GetValue accepts single numbers of either parity, so these
                // orders survive a round trip.
                for (int i = 0; i < 144; i++)
                {
                    if (i % 2 == 0 && vh[i])
                        range = range + i.ToString() + ",";
                }
                if (!String.IsNullOrEmpty(range))
                    if (range.Length > 0)
                        range = range.Remove(range.Length - 1, 1);
            }

            // Even only mirrors the odd branch with the parities swapped.
            if (Even && !Odd) //sudé
            {
                for (int i = 0; i < 144; i++)
                {
                    if (i % 2 == 0 && vh[i])
                    {
                        min = max = i;
                        for (int j = min; j < 144; j++)
                        {
                            if (j % 2 == 0)
                            {
                                if (vh[j] == false)
                                    break;
                                else
                                    max = j;
                            }
                        }
                        if (min == max)
                            range = range + min.ToString() + ",";
                        else
                        {
                            range = range + string.Format("{0}-{1},", min, max);
                            i = max;
                        }
                    }
                }
                for (int i = 0; i < 144; i++)
                {
                    if (i % 2 != 0 && vh[i])
                        range = range + i.ToString() + ",";
                }
                if (!String.IsNullOrEmpty(range))
                    if (range.Length > 0)
                        range = range.Remove(range.Length - 1, 1);
            }
            tRange.Text = range;
        }

        /// <summary>
        /// Builds the flag word from the buttons and the mask from the range text, then stores both
        /// under the keys Setvalue reads. Orders above this entry's MaxHarmOrder_ value are
        /// dropped; when that key is missing the limit is 0.
        /// </summary>
        public void GetValue(QUADETOR.Structures.UniversalConfigs uni, bool U, string ids, int ic)
        {
            byte[] h = new byte[18];

            bool Line1 = chL1.Checked;
            bool Line2 = chL2.Checked;
            bool Line3 = chL3.Checked;
            bool Line4 = chL4.Checked;
            bool Even = chE.Checked;
            bool Odd = chO.Checked;
            bool Amp = chA.Checked;
            bool Phase = chFi.Checked;
            bool Harm = chH.Checked;
            bool Inter = chIH.Checked;

            if (!Even)
                Odd = true;
            if (!Phase)
                Amp = true;
            if (!Inter)
                Harm = true;

            UInt16 config = 0;
            if (Line1)
                config |= 1;
            if (Line2)
                config |= 2;
            if (Line3)
                config |= 4;
            if (Line4)
                config |= 8;
            if (Even)
                config |= 16;
            if (Odd)
                config |= 32;
            if (Amp)
                config |= 64;
            if (Phase)
                config |= 128;
            if (Harm)
                config |= 256;
            if (Inter)
                config |= 512;

            int maxOrder = uni.GetValue<byte>(ic, "MaxHarmOrder_" + ids, 0);

            bool[] vh = new bool[144];
            // Each comma-separated part is either a single order or a "min-max" range. A part that
            // fails to convert, such as an empty part, a non-numeric part, a value outside the
            // Int16 range or "3-", throws inside the try and is skipped silently.
            string[] part = tRange.Text.Split(',');
            foreach (string s in part)
            {
                try
                {
                    if (s.Contains("-"))
                    {
                        string[] pp = s.Split('-');
                        if (pp.Length == 2)
                        {
                            Int16 min = Convert.ToInt16(pp[0]);
                            Int16 max = Convert.ToInt16(pp[1]);
                            // A range is skipped whole if either end is 143 or more, so ranges
                            // reach at most order 142, while a single number may be up to 143. A
                            // range whose min exceeds its max sets nothing.
                            if (min >= 143) continue;
                            if (max >= 143) continue;
                            for (int i = min; i < (max + 1); i++)
                            {
                                if (i <= maxOrder)
                                {
                                    // Range members are filtered by the selected parities, so
                                    // "1-6" with Odd only sets 1, 3 and 5.
                                    if (Odd && (i % 2 != 0))
                                        vh[i] = true;
                                    if (Even && (i % 2 == 0))
                                        vh[i] = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A single order is kept whatever its parity, which is how the singly
                        // listed orders written by Setvalue come back.
                        Int16 num = Convert.ToInt16(s);
                        if (num >= 144) continue;
                        if (num > maxOrder) continue;
                        vh[num] = true;
                    }
                }
                catch
                {
                }
            }

            // Packs the flags with the same layout Setvalue unpacks: order n sets bit n % 8 of
            // byte n / 8.
            for (int i = 0; i < 18; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if (vh[i * 8 + j])
                        h[i] |= (byte)(1 << j);
                }
            }

            if (U)
            {
                uni.SetValue<byte[]>(ic, "HarU_" + ids, h);
                uni.SetValue<UInt16>(ic, "HarUc_" + ids, config);
            }
            else
            {
                uni.SetValue<byte[]>(ic, "HarI_" + ids, h);
                uni.SetValue<UInt16>(ic, "HarIc_" + ids, config);
            }
        }

        /// <summary>
        /// Swallows every key except digits, '-', ',' and backspace, unless Ctrl alone is held, so
        /// Ctrl shortcuts pass. Pasted text is not filtered here, and GetValue skips any part it
        /// cannot parse.
        /// </summary>
        private void tRange_KeyPress(object sender, KeyPressEventArgs e)
        {
            char chr = e.KeyChar;
            e.Handled = (chr < '0' || chr > '9') && (chr != '-' && chr != ',' && chr != '\b') && Control.ModifierKeys != Keys.Control;
        }

    }
}
