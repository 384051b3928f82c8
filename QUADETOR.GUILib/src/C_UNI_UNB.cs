/*
 * A DevExpress settings panel that edits two sets of unbalance-detection parameters held in one
 * block of a UniversalConfigs object. SetToGUI reads the block's arrays and converts the stored
 * units (ticks, half-periods, hundredths of a second, fractions of Unom) into the values shown in
 * the spin editors, filling both mode tabs. SetFromGUI does the reverse: it reads the editors on
 * the selected mode's tab, plus the notes editors, and writes the arrays back. The GUI flag, set
 * only while SetToGUI is filling controls, stops the edit handlers from marking errors against
 * half-loaded values. cbox_mode decides both which tab is visible and which editors SetFromGUI
 * reads, so the same field arrays carry data from loading to saving.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUADETOR.Lib;
using QUADETOR.Structures;
using System.ComponentModel;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Settings panel for unbalance detection. Every parameter array holds two entries: index 0 is
    /// set 1 and index 1 is set 2. The two modes, MZSN and MZSP, read and write the same arrays.
    /// </summary>
    public class C_UNI_UNB : AbstractSettingUniPanel
    {

        int ici;
        /// <summary>
        /// The parameterless constructor never assigns ic, so on that path it keeps its default 0
        /// and every read and write addresses block 0.
        /// </summary>
        int ic;
        int gc;
        /// <summary>
        /// true jsou-li parametry plněny do GUI
        /// </summary>
        bool GUI;

        /// <summary>
        /// Window size per set, in half-periods. Times below are in ticks, except dtF12, which is
        /// in hundredths of a second.
        /// </summary>
        private int[] NF12 = { 20, 20 };

        private int[] dtF12 = { 50, 50 };
        /// <summary>
        /// Stored under key u2Tph, in ticks. The default 50 is shown as 0.5 s with the default tick
        /// of 0.01 s.
        /// </summary>
        private int[] tPH = { 50, 50 };
        /// <summary>
        /// Stored under key Tpre in ticks. It is shown rounded to one decimal second.
        /// </summary>
        private int[] tpre = { 3600, 3600 };
        /// <summary>
        /// Stored under key Tpost in ticks, converted the same way as tpre.
        /// </summary>
        private int[] tpost = { 3600, 3600 };
        /// <summary>
        /// Stored under key u0Tph in ticks. Only the MZSP branch of SetFromGUI writes it.
        /// </summary>
        private int[] tPHU0P = { 50, 50 };
        /// <summary>
        /// Stored trigger code per set, equal to a cbox_Trigger index. The default 2 selects "ΔI2
        /// &amp; U0".
        /// </summary>
        private byte[] modeI = { 2, 2 };
        /// <summary>
        /// Stored under key u2Uph with no scaling. The MZSN tab shows it in sdu2PH and sdu2PH2, and
        /// the MZSP tab in sdu2PHP and sdu2PHP2.
        /// </summary>
        private float[] u2Uph = { 10, 10 };
        /// <summary>
        /// Stored under key u2Iph with no scaling. Only the MZSN branch of SetFromGUI writes it.
        /// </summary>
        private float[] u2Iph = { 1, 1 };
        /// <summary>
        /// Stored under key u0Uph as a fraction of Unom. Only the MZSP branch of SetFromGUI writes
        /// it.
        /// </summary>
        private float[] u0Uph = { 10, 10 };

        /// <summary>
        /// Seconds per tick. It is replaced by the configured value in SetToGUI.
        /// </summary>
        private float tick = 0.01f;

        /// <summary>
        /// Builds the controls and sets the label texts only. No config block is looked up and devM
        /// is not assigned here.
        /// </summary>
        public C_UNI_UNB()
        {
            InitializeComponent();
            // Translate writes to controls, so it must run after InitializeComponent has created
            // them; in the other order every access would throw NullReferenceException.
            Translate();
        }
        /// <summary>
        /// ic is the index of the "Unbalance" block, and every parameter below is read and written
        /// there. gc is read from key n + "S" in block 0.
        /// </summary>
        public C_UNI_UNB(QUADETOR.Lib.DeviceManager devM, QUADETOR.Structures.UniversalConfigs uni, string n)
        {
            // devM and uni are stored before anything else. SetToGUI and SetFromGUI both return
            // early while devM is null.
            this.devM = devM;
            this.uni = uni;
            InitializeComponent();
            Translate();
            ic = uni.GetConfIC("Unbalance");
            gc = uni.GetValue<int>(0, n + "S", 0);
            uni.GetConfIC("Install");
        }

        void Translate()
        {
            // InitializeComponent already added MZSN and MZSP. Clearing first keeps the list at
            // two items instead of four.
            cbox_mode.Properties.Items.Clear();
            // Index 0 is MZSN and index 1 is MZSP. The "mode" key and the tab switching both rely
            // on this order.
            cbox_mode.Properties.Items.AddRange(new string[] { "MZSN", "MZSP" });
            // The designer list holds only three items. Clearing and re-adding gives four, so code
            // 3 ("ΔI2 | U0") can be selected. cbox_Trigger2 is not touched here and keeps its
            // designer list, which already has the same four items in the same order.
            cbox_Trigger.Properties.Items.Clear();
            // The item order is the stored modeI code: 0 ΔI2, 1 U0, 2 ΔI2 & U0, 3 ΔI2 | U0.
            // SelectedIndex is saved and restored as that code, so items must not be reordered.
            cbox_Trigger.Properties.Items.AddRange(new string[] {"ΔI2", "U0", "ΔI2 & U0", "ΔI2 | U0"});
            // The combo starts on ΔI2 until SetToGUI restores the stored modeI code.
            cbox_Trigger.SelectedIndex = 0;
            // Label texts come from the resource strings and override the English texts set in
            // InitializeComponent.
            label34.Text = global::Resources.GlobalTR.Mode;

            labelControl1.Text = global::Resources.GlobalTR.Periods;
            // labelControl11 is on the MZSN tab and labelControl13 on the MZSP tab, so both get
            // the same post-trigger caption.
            labelControl11.Text = global::Resources.GlobalTR.PostTrigger + " (t Post)";
            labelControl13.Text = global::Resources.GlobalTR.PostTrigger + " (t Post)";
            labelControl15.Text = global::Resources.GlobalTR.PreTrigger + " (t Pre)";
            // On the MZSP tab, stPHP's row is labelled "t PH I" and stPHU0P's row "t PH U", to
            // tell the two limit times apart.
            labelControl17.Text = global::Resources.GlobalTR.LimitTime + " (t PH I)";
            labelControl19.Text = global::Resources.GlobalTR.TimeSlide + "(Δt F1_2)";
            labelControl20.Text = global::Resources.GlobalTR.WindowSize + "(N F1_2)";

            labelControl24.Text = global::Resources.GlobalTR.Periods;
            labelControl25.Text = global::Resources.GlobalTR.LimitTime + " (t PH U)";
            // This is the unit label beside sdu0PHP, whose value SetFromGUI divides by 100 before
            // storing.
            labelControl27.Text = "% " + global::Resources.GlobalTR.Unom;
           
            labelControl29.Text = global::Resources.GlobalTR.Trigger;

            
            // The labels from here to lblWindowSize are on the MZSN tab.
            labelControl5.Text = global::Resources.GlobalTR.TimeSlide + "(Δt F1_2)";
            labelControl7.Text = global::Resources.GlobalTR.LimitTime + " (t PH)";
            labelControl9.Text = global::Resources.GlobalTR.PreTrigger + " (t Pre)";
            lblWindowSize.Text = global::Resources.GlobalTR.WindowSize + "(N F1_2)";
            

            // labelControl34 and labelControl6 label the MZSN rows for sdi2PH and sdu2PH.
            // labelControl18 and labelControl26 label the MZSP rows for sdu2PHP and sdu0PHP.
            labelControl34.Text = global::Resources.GlobalTR.LimitValue + " (ΔI2 PH)";
            labelControl6.Text = global::Resources.GlobalTR.LimitValue + " (ΔU2 PH)";
            labelControl18.Text = global::Resources.GlobalTR.LimitValue + "(ΔI2 PH)";
            labelControl26.Text = global::Resources.GlobalTR.LimitValue + " (U0 PH)";

        }

        public override string GetName()
        {
            // A constant, the same for every config.
            return "V-dip";
        }

        #region ISettingGUI / AbstractSettingGUI

        /// <summary>
        /// clist is not used. Only change detection is registered.
        /// </summary>
        public override void Initialize(List<AbstractSettingUniPanel> clist)
        {          
            this.AddChangeDetect();
            return;
        }

        /// <summary>
        /// Zobrazí parametry nastavení v GUI
        /// </summary>
        public override void SetToGUI(QUADETOR.Structures.UniversalConfigs uni)
        {
            // With no config or no device manager, nothing is loaded and GUI stays false.
            if (uni is null)
                return;
            if (devM is null)
                return;
            // While GUI is true, the validation handlers return at once. Without this, every value
            // set below would fire sNF12_EditValueChanged / sNF122_EditValueChanged against
            // half-loaded controls.
            GUI = true;
            try
            {


                // tick must be read before any time field, because every time value is stored in
                // ticks and converted with it. It must be nonzero, since SetFromGUI divides by it.
                tick = uni.GetValue<float>(ic, "tick", 0.01f);
                // cbox_mode's EditValueChanged handler returns early here because GUI is true, but
                // cbox_mode_SelectedIndexChanged has no such check. The matching tab is therefore
                // shown as soon as the mode is loaded.
                cbox_mode.SelectedIndex = uni.GetValue<int>(ic, "mode", 0);
                
                // Each read replaces the whole field array with the config's array or the given
                // default. The code below indexes both [0] and [1], so an array with fewer than
                // two entries throws. The catch then logs it, and the controls not yet set keep
                // their previous values.
                NF12 = uni.GetValue<int[]>(ic, "Npp", new int[] { 20, 20 });
                dtF12 = uni.GetValue<int[]>(ic, "dTpp", new int[] { 50, 50 });
                tPH = uni.GetValue<int[]>(ic, "u2Tph", new int[] { 50, 50 });
                tpre = uni.GetValue<int[]>(ic, "Tpre", new int[] { 3600, 3600 });
                tpost = uni.GetValue<int[]>(ic, "Tpost", new int[] { 3600, 3600 });
                tPHU0P = uni.GetValue<int[]>(ic, "u0Tph", new int[] { 50, 50 });
                u2Uph = uni.GetValue<float[]>(ic, "u2Uph", new float[] { 10, 10 });
                u2Iph = uni.GetValue<float[]>(ic, "u2Iph", new float[] { 1, 1 });
                u0Uph = uni.GetValue<float[]>(ic, "u0Uph", new float[] { 10, 10 });
                // This is read as a byte array and each entry is cast to int to become a combo
                // index.
                modeI = uni.GetValue<byte[]>(ic, "modeI", new byte[] { 2, 2 });
                
                // The window size is stored at twice the shown value, so the stored 20 is shown as
                // 10.0 periods.
                sNF12.Value = (decimal)Math.Round((NF12[0] * 0.5), 1);
                // Δt is stored in hundredths of a second, so the stored 50 is shown as 0.5 s.
                sdtF12.Value = (decimal)Math.Round((dtF12[0] * 0.01),2);
                // The small offset lifts float products that land just under a rounding step. With
                // tick 0.01f, 5 ticks gives 0.049999999; after the offset it rounds to 0.05 s, not
                // 0.04.
                stPH.Value = (decimal)Math.Round((tPH[0] * tick + 0.0001),3);
                // Pre- and post-trigger times are rounded to one decimal, so the offset is larger.
                // 45 ticks times 0.01f gives 0.44999998, which alone rounds to 0.4; with 0.0025
                // added it becomes 0.4525 and rounds to 0.5.
                stpre.Value = (decimal)Math.Round((tpre[0] * tick + 0.0025),1);
                stpost.Value = (decimal)Math.Round((tpost[0] * tick + 0.0025),1);
                // stPHU0P exists only on the MZSP tab, so it has no MZSN counterpart to copy into.
                stPHU0P.Value = (decimal)Math.Round((tPHU0P[0] * tick + 0.0001),3);
                // Limit values are shown as stored, with no scaling or rounding.
                sdu2PH.Value = (decimal)u2Uph[0];
                sdi2PH.Value = (decimal)u2Iph[0];
                // u0Uph is stored as a fraction but shown in percent, so the stored 0.1 is shown
                // as 10.0 %.
                sdu0PHP.Value = (decimal)Math.Round((u0Uph[0] * 100 + 0.01),1);
                // The stored trigger code is used directly as the combo index.
                cbox_Trigger.SelectedIndex = (int)modeI[0];

                // Both modes share the same arrays, so the MZSP tab is filled with the same set-1
                // values as the MZSN tab. It shows u2Uph in sdu2PHP.
                sNF12P.Value = sNF12.Value;
                // These copies make both tabs show the same set-1 values, so switching mode before
                // saving keeps the loaded values in whichever editors SetFromGUI will read.
                sdtF12P.Value = sdtF12.Value;
                sdu2PHP.Value = sdu2PH.Value;
                stPHP.Value = stPH.Value;
                stpreP.Value = stpre.Value;
                stpostP.Value = stpost.Value;

                // Set 2 uses the same conversions on index 1 of each array and fills the second
                // column of the MZSN tab.
                sNF122.Value = (decimal)Math.Round((NF12[1] * 0.5), 1);
                sdtF122.Value = (decimal)Math.Round((dtF12[1] * 0.01), 2);
                stPH2.Value = (decimal)Math.Round((tPH[1] * tick + 0.0001), 3);
                stpre2.Value = (decimal)Math.Round((tpre[1] * tick + 0.0025), 1);
                stpost2.Value = (decimal)Math.Round((tpost[1] * tick + 0.0025), 1);
                stPHU0P2.Value = (decimal)Math.Round((tPHU0P[1] * tick + 0.0001), 3);
                sdu2PH2.Value = (decimal)u2Uph[1];
                sdi2PH2.Value = (decimal)u2Iph[1];
                sdu0PHP2.Value = (decimal)Math.Round((u0Uph[1] * 100 + 0.01), 1);
                // Set 2 uses its own trigger combo, which already has four items from
                // InitializeComponent.
                cbox_Trigger2.SelectedIndex = (int)modeI[1];

                // As for set 1, the MZSP tab's set-2 column mirrors the MZSN values just shown.
                sNF12P2.Value = sNF122.Value;
                sdtF12P2.Value = sdtF122.Value;
                sdu2PHP2.Value = sdu2PH2.Value;
                stPHP2.Value = stPH2.Value;
                stpreP2.Value = stpre2.Value;
                stpostP2.Value = stpost2.Value;

                // Site notes are shown only when the device manager holds a notes panel. Otherwise
                // their editors and labels are hidden.
                if (devM.NotesGUI != null)
                {
                    // The as cast yields null if NotesGUI is another panel type. The GetValue call
                    // below would then throw, and the catch would log it.
                    C_UNI_Notes notes = (devM.NotesGUI as C_UNI_Notes);
                    // When a note key is absent, the default string is used: "0" for the counts,
                    // "1" for No_DTS and R_DTS.
                    sNo_MZSN.Value = (decimal)Zapamatuj.ToFloat(notes.GetValue("No_MZSN", "0"));
                    sNo_MZSP.Value = (decimal)Zapamatuj.ToFloat(notes.GetValue("No_MZSP", "0"));
                    sNo_DTS.Value = (decimal)Zapamatuj.ToFloat(notes.GetValue("No_DTS", "1"));
                    sR_DTS.Value = (decimal)Zapamatuj.ToFloat(notes.GetValue("R_DTS", "1"));
                    // The text is shown as stored, and is empty when the key is absent.
                    tNo_RVN.Text = notes.GetValue("No_RVN", "");
                } else
                {
                    // Each chained assignment passes false on to the next, so all five editors are
                    // hidden in one statement.
                    sNo_MZSN.Visible = sNo_MZSP.Visible = sNo_DTS.Visible= sR_DTS.Visible = tNo_RVN.Visible = false ;
                    labelControl4.Visible = labelControl30.Visible = labelControl31.Visible = labelControl32.Visible = labelControl33.Visible = false;
                }
            }
            catch (Exception exc)
            {
                // log is not declared in this class. Any failure while loading is only logged, and
                // the panel stays usable with whatever values were set before it.
                log.Error(exc);
            }
            // This runs after the catch as well, so checking is switched back on even when loading
            // threw.
            GUI = false;
            // The change handlers were blocked during loading, so set 1 is checked once here. Set
            // 2 is only checked when one of its own fields changes.
            sNF12_EditValueChanged(null, null);
        }

        /// <summary>
        /// Čte parametry nastavení z GUI. nasetuje je do UniversalConfigs
        /// </summary>
        public override void SetFromGUI(QUADETOR.Structures.UniversalConfigs uni)
        {
            // With no config or no device manager, nothing is written.
            if (uni is null)
                return;
            if (devM is null)
                return;

            // Each write converts the shown value back to its stored unit, undoing the rounding
            // applied in SetToGUI.
            try
            {

                // Both branches write the shared keys Npp, dTpp, u2Uph, u2Tph, Tpre and Tpost.
                // Mode 0 also writes u2Iph only. Mode 1 also writes u0Uph, u0Tph and modeI only.
                // Keys a branch does not write are not set here.
                if (cbox_mode.SelectedIndex == 0)
                {
                    // The mode is written as a byte matching cbox_mode's index.
                    uni.SetValue(ic, "mode", (byte)0);
                    // The cast truncates, so 0.1 is added to absorb float error from the decimal.
                    // For example, 1.5 periods gives 3.0, stored as 3; a Δt of 0.07 s gives
                    // 6.9999995, which becomes 7.
                    NF12[0] = (int)((float)sNF12.Value * 2 + 0.1);
                    dtF12[0] = (int)((float)sdtF12.Value * 100 + 0.1);
                    // Seconds are converted to ticks, with 0.05 added before truncation. With tick
                    // 0.01f, 0.5 s gives 50.0000007, stored as 50.
                    tPH[0] = (int)((float)stPH.Value / tick + 0.05);
                    // Pre- and post-trigger times use the same tick conversion, for example 0.5 s
                    // becomes 50 ticks at 0.01 s.
                    tpre[0] = (int)((float)stpre.Value / tick + 0.05);
                    tpost[0] = (int)((float)stpost.Value / tick + 0.05);
                    // The limit values go back as float with no scaling, mirroring the direct
                    // display in SetToGUI.
                    u2Uph[0] = (float)sdu2PH.Value;
                    u2Iph[0] = (float)sdi2PH.Value;

                    // Index 1 comes from the MZSN tab's set-2 column.
                    NF12[1] = (int)((float)sNF122.Value * 2 + 0.1);
                    dtF12[1] = (int)((float)sdtF122.Value * 100 + 0.1);
                    tPH[1] = (int)((float)stPH2.Value / tick + 0.05);
                    tpre[1] = (int)((float)stpre2.Value / tick + 0.05);
                    tpost[1] = (int)((float)stpost2.Value / tick + 0.05);
                    u2Uph[1] = (float)sdu2PH2.Value;
                    u2Iph[1] = (float)sdi2PH2.Value;

                    // The whole arrays are written, so both sets are saved together. The field
                    // arrays keep these values after the call.
                    uni.SetValue(ic, "Npp", NF12);
                    uni.SetValue(ic, "dTpp", dtF12);
                    uni.SetValue(ic, "u2Uph", u2Uph);
                    uni.SetValue(ic, "u2Iph", u2Iph);
                    uni.SetValue(ic, "u2Tph", tPH);
                    uni.SetValue(ic, "Tpre", tpre);
                    uni.SetValue(ic, "Tpost", tpost);
                }
                else
                {
                    uni.SetValue(ic, "mode", (byte)1);
                    // In MZSP mode only the P-suffixed editors are read. Edits made on the hidden
                    // MZSN tab are dropped.
                    NF12[0] = (int)((float)sNF12P.Value * 2 + 0.1);
                    dtF12[0] = (int)((float)sdtF12P.Value * 100 + 0.1);
                    tPH[0] = (int)((float)stPHP.Value / tick + 0.05);
                    tpre[0] = (int)((float)stpreP.Value / tick + 0.05);
                    tpost[0] = (int)((float)stpostP.Value / tick + 0.05);

                    // The U0 limit time uses the same seconds-to-ticks conversion as tPH.
                    tPHU0P[0] = (int)((float)stPHU0P.Value / tick + 0.05);
                    u2Uph[0] = (float)sdu2PHP.Value;
                    // Percent is turned back into the stored fraction, so 10 % is saved as 0.1.
                    u0Uph[0] = (float)sdu0PHP.Value / 100;
                    // The selected trigger index is stored directly as the modeI byte.
                    modeI[0] = (byte)cbox_Trigger.SelectedIndex;

                    // Index 1 comes from the MZSP tab's set-2 column, including cbox_Trigger2.
                    NF12[1] = (int)((float)sNF12P2.Value * 2 + 0.1);
                    dtF12[1] = (int)((float)sdtF12P2.Value * 100 + 0.1);
                    tPH[1] = (int)((float)stPHP2.Value / tick + 0.05);
                    tpre[1] = (int)((float)stpreP2.Value / tick + 0.05);
                    tpost[1] = (int)((float)stpostP2.Value / tick + 0.05);

                    tPHU0P[1] = (int)((float)stPHU0P2.Value / tick + 0.05);
                    u2Uph[1] = (float)sdu2PHP2.Value;
                    u0Uph[1] = (float)sdu0PHP2.Value / 100;
                    modeI[1] = (byte)cbox_Trigger2.SelectedIndex;

                    uni.SetValue(ic, "Npp", NF12);
                    uni.SetValue(ic, "dTpp", dtF12);
                    uni.SetValue(ic, "u2Uph", u2Uph);
                    uni.SetValue(ic, "u2Tph", tPH);
                    uni.SetValue(ic, "Tpre", tpre);
                    uni.SetValue(ic, "Tpost", tpost);
                    uni.SetValue(ic, "u0Uph", u0Uph);
                    uni.SetValue(ic, "u0Tph", tPHU0P);
                    uni.SetValue(ic, "modeI", modeI);
                }


                // Notes are written in both modes, and only when a notes panel exists. This
                // matches SetToGUI, which hides these editors otherwise.
                if (devM.NotesGUI != null)
                {
                    C_UNI_Notes notes = (devM.NotesGUI as C_UNI_Notes);
                    // Casting a decimal to int truncates toward zero, so 3.9 would be saved as
                    // "3". These three spins are set to integer values only.
                    notes.SetValue("No_MZSN", ((int)sNo_MZSN.Value).ToString());
                    notes.SetValue("No_MZSP", ((int)sNo_MZSP.Value).ToString());
                    notes.SetValue("No_DTS", ((int)sNo_DTS.Value).ToString());
                    // No_MZSN, No_MZSP and No_DTS are saved as truncated integers. R_DTS keeps its
                    // decimal part and is formatted with the current culture.
                    notes.SetValue("R_DTS", sR_DTS.Value.ToString());
                    // The text is saved as typed, with no conversion.
                    notes.SetValue("No_RVN", tNo_RVN.Text);
                }
            }
            catch (Exception exc)
            {
                // A failure part way through is only logged. Keys written before it stay written.
                log.Error(exc);
            }
        }

        /// <summary>
        /// Shows only the tab that belongs to the selected mode, so only one parameter layout can
        /// be edited at a time.
        /// </summary>
        private void cbox_mode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any index other than 0, including -1 when nothing is selected, shows the MZSP tab.
            if(cbox_mode.SelectedIndex== 0)
            {
                xtraTabPage1.PageVisible = true;
                xtraTabPage2.PageVisible = false;
            }
            else
            {
                xtraTabPage1.PageVisible = false;
                xtraTabPage2.PageVisible = true;
            }
        }

        void CheckLimitsU()
        {
            if (GUI)
                return;
        }

        void CheckLimitsI()
        {
            if (GUI)
                return;


        }


        private void stPH_EditValueChanged_1(object sender, EventArgs e)
        {
            CheckLimitsU();
        }

        private void sNF12P_EditValueChanged(object sender, EventArgs e)
        {
            CheckLimitsI();
        }

        /// <summary>
        /// Checks set 1 of the active mode against four rules: N ≤ tPH·100/2, N ≤ Δt·100/2, Δt ≥
        /// tPH and tPH ≥ 2·N/100. The first and last rules are the same condition, as are the
        /// second and third, so each broken pair is marked on both of its controls. For example,
        /// tPH 0.1 s allows N up to 5 periods, and N 1.5 needs tPH of at least 0.03 s. Each
        /// SetError replaces the control's previous message, and "OK" with ErrorType.None clears
        /// the mark.
        /// </summary>
        private void sNF12_EditValueChanged(object sender, EventArgs e)
        {

            // This returns while SetToGUI is filling controls. Without it, every value assignment
            // there would re-run these checks.
            if (GUI)
                return;
            try
            {
                // Only the controls on the visible mode's tab are checked. The other tab keeps
                // whatever marks it had.
                if (cbox_mode.SelectedIndex == 0)
                {
                    // Rules for one control are chained with else if, so only the first broken
                    // rule is shown. Window 6 against tPH 0.1 gives 6 > 5 and reports the tPH
                    // rule, even if Δt also breaks its rule.
                    if (this.sNF12.Value > this.stPH.Value * 100 / 2)
                    {
                        this.ep.SetError(this.sNF12, "N F1_2<=(t PH*100)/2", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else if (this.sNF12.Value > this.sdtF12.Value * 100 / 2)
                    {
                        this.ep.SetError(this.sNF12, "N F1_2<=(Δt F1_2*100)/2", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else
                    {
                        this.ep.SetError(this.sNF12, "OK", DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
                    }

                    // With Δt 0.05 and tPH 0.1, sdtF12 is marked. The test at the next step then
                    // marks stPH for the same pair.
                    if (this.sdtF12.Value < this.stPH.Value)
                    {
                        this.ep.SetError(this.sdtF12, "Δt F1_2>=t PH", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else
                    {
                        this.ep.SetError(this.sdtF12, "OK", DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
                    }
                    if (this.stPH.Value > this.sdtF12.Value)
                    {
                        this.ep.SetError(this.stPH, "t PH < Δt F1_2", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else if (this.stPH.Value < 2 * this.sNF12.Value / 100)
                    {
                        // This is reached only when tPH ≤ Δt. With N 6 it needs tPH of at least
                        // 0.12 s.
                        this.ep.SetError(this.stPH, "t PH > 2*(N F1_2 / 100)", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else
                    {
                        this.ep.SetError(this.stPH, "OK", DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
                    }



                }
                else
                {
                    // MZSP set 1 is checked with the same rules on the P-suffixed editors. sNF12P
                    // and its neighbours are wired to this handler, and changing cbox_mode also
                    // calls it, so switching mode re-checks the newly visible set 1.
                    if (this.sNF12P.Value > this.stPHP.Value * 100 / 2)
                    {
                        this.ep.SetError(this.sNF12P, "N F1_2<=(t PH*100)/2", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else if (this.sNF12P.Value > this.sdtF12P.Value * 100 / 2)
                    {
                        this.ep.SetError(this.sNF12P, "N F1_2<=(Δt F1_2*100)/2", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else
                    {
                        this.ep.SetError(this.sNF12P, "OK", DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
                    }

                    if (this.sdtF12P.Value < this.stPHP.Value)
                    {
                        this.ep.SetError(this.sdtF12P, "Δt F1_2>=t PH", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else
                    {
                        this.ep.SetError(this.sdtF12P, "OK", DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
                    }
                    if (this.stPHP.Value > this.sdtF12P.Value)
                    {
                        this.ep.SetError(this.stPHP, "t PH < Δt F1_2", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else if (this.stPHP.Value < 2 * this.sNF12P.Value / 100)
                    {
                        this.ep.SetError(this.stPHP, "t PH > 2*(N F1_2 / 100)", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else
                    {
                        this.ep.SetError(this.stPHP, "OK", DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
                    }

                }

            }
            catch (Exception exc)
            {
                // A failure is only logged, and marks already set in this call stay.
                log.Error(exc);
            }
        }

        /// <summary>
        /// Same checks as sNF12_EditValueChanged, applied to set 2 of the active mode.
        /// </summary>
        private void sNF122_EditValueChanged(object sender, EventArgs e)
        {


            // Set 2 is checked only from its own editors' events. A mode change does not re-run
            // it, so set-2 marks on the newly shown tab may reflect earlier values.
            if (GUI)
                return;
            try
            {
                // This is the MZSN set-2 column: sNF122, sdtF122 and stPH2.
                if (cbox_mode.SelectedIndex == 0)
                {
                    if (this.sNF122.Value > this.stPH2.Value * 100 / 2)
                    {
                        this.ep.SetError(this.sNF122, "N F1_2<=(t PH*100)/2", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else if (this.sNF122.Value > this.sdtF122.Value * 100 / 2)
                    {
                        this.ep.SetError(this.sNF122, "N F1_2<=(Δt F1_2*100)/2", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else
                    {
                        this.ep.SetError(this.sNF122, "OK", DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
                    }

                    if (this.sdtF122.Value < this.stPH2.Value)
                    {
                        this.ep.SetError(this.sdtF122, "Δt F1_2>=t PH", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else
                    {
                        this.ep.SetError(this.sdtF122, "OK", DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
                    }
                    if (this.stPH2.Value > this.sdtF122.Value)
                    {
                        this.ep.SetError(this.stPH2, "t PH < Δt F1_2", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else if (this.stPH2.Value < 2 * this.sNF122.Value / 100)
                    {
                        this.ep.SetError(this.stPH2, "t PH > 2*(N F1_2 / 100)", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else
                    {
                        this.ep.SetError(this.stPH2, "OK", DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
                    }



                }
                else
                {
                    // This is the MZSP set-2 column: sNF12P2, sdtF12P2 and stPHP2.
                    if (this.sNF12P2.Value > this.stPHP2.Value * 100 / 2)
                    {
                        this.ep.SetError(this.sNF12P2, "N F1_2<=(t PH*100)/2", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else if (this.sNF12P2.Value > this.sdtF12P2.Value * 100 / 2)
                    {
                        this.ep.SetError(this.sNF12P2, "N F1_2<=(Δt F1_2*100)/2", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else
                    {
                        this.ep.SetError(this.sNF12P2, "OK", DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
                    }

                    if (this.sdtF12P2.Value < this.stPHP2.Value)
                    {
                        this.ep.SetError(this.sdtF12P2, "Δt F1_2>=t PH", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else
                    {
                        this.ep.SetError(this.sdtF12P2, "OK", DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
                    }
                    if (this.stPHP2.Value > this.sdtF12P2.Value)
                    {
                        this.ep.SetError(this.stPHP2, "t PH < Δt F1_2", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else if (this.stPHP2.Value < 2 * this.sNF12P2.Value / 100)
                    {
                        this.ep.SetError(this.stPHP2, "t PH > 2*(N F1_2 / 100)", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    }
                    else
                    {
                        this.ep.SetError(this.stPHP2, "OK", DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
                    }

                }

                
            }
            catch (Exception exc)
            {
                log.Error(exc);
            }
        }

        public static ConfigSummaryString.SummaryRow GetSummaryRow(UniversalConfigs uni)
        {

            // Returns null for every config, so callers get no summary row from this panel.
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            // ep was created with this container, so disposing components also disposes the error
            // provider.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class then disposes the child controls.
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Set-1 editors on both tabs, plus cbox_mode, are wired to sNF12_EditValueChanged; set-2
        /// editors are wired to sNF122_EditValueChanged. Spin ranges: N 1.5–6 periods in steps of
        /// 1.5 (stored 3–12), Δt 0.02–1 s (stored 2–100), tPH 0.01–1 s in steps of 0.005, and
        /// pre/post 0.1–5 s.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.lSada2 = new DevExpress.XtraEditors.LabelControl();
            this.lSada1 = new DevExpress.XtraEditors.LabelControl();
            this.sdu2PH2 = new DevExpress.XtraEditors.SpinEdit();
            this.stpost2 = new DevExpress.XtraEditors.SpinEdit();
            this.sdi2PH2 = new DevExpress.XtraEditors.SpinEdit();
            this.stpre2 = new DevExpress.XtraEditors.SpinEdit();
            this.stPH2 = new DevExpress.XtraEditors.SpinEdit();
            this.sdtF122 = new DevExpress.XtraEditors.SpinEdit();
            this.sNF122 = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl34 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.sdu2PH = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl35 = new DevExpress.XtraEditors.LabelControl();
            this.stpost = new DevExpress.XtraEditors.SpinEdit();
            this.sdi2PH = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.stpre = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.lblWindowSize = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.stPH = new DevExpress.XtraEditors.SpinEdit();
            this.sdtF12 = new DevExpress.XtraEditors.SpinEdit();
            this.sNF12 = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.sdu2PHP2 = new DevExpress.XtraEditors.SpinEdit();
            this.cbox_Trigger2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.stPHU0P2 = new DevExpress.XtraEditors.SpinEdit();
            this.sdu0PHP2 = new DevExpress.XtraEditors.SpinEdit();
            this.stpostP2 = new DevExpress.XtraEditors.SpinEdit();
            this.stpreP2 = new DevExpress.XtraEditors.SpinEdit();
            this.stPHP2 = new DevExpress.XtraEditors.SpinEdit();
            this.sdtF12P2 = new DevExpress.XtraEditors.SpinEdit();
            this.sNF12P2 = new DevExpress.XtraEditors.SpinEdit();
            this.lSada2P = new DevExpress.XtraEditors.LabelControl();
            this.lsada1P = new DevExpress.XtraEditors.LabelControl();
            this.sdu2PHP = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.cbox_Trigger = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.stPHU0P = new DevExpress.XtraEditors.SpinEdit();
            this.sdu0PHP = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.stpostP = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.stpreP = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
            this.stPHP = new DevExpress.XtraEditors.SpinEdit();
            this.sdtF12P = new DevExpress.XtraEditors.SpinEdit();
            this.sNF12P = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.cbox_mode = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label34 = new System.Windows.Forms.Label();
            this.sNo_MZSN = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.sR_DTS = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl30 = new DevExpress.XtraEditors.LabelControl();
            this.sNo_DTS = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl31 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl32 = new DevExpress.XtraEditors.LabelControl();
            this.sNo_MZSP = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl33 = new DevExpress.XtraEditors.LabelControl();
            this.tNo_RVN = new DevExpress.XtraEditors.TextEdit();
            this.ep = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sdu2PH2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stpost2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdi2PH2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stpre2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stPH2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtF122.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sNF122.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdu2PH.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stpost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdi2PH.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stpre.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stPH.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtF12.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sNF12.Properties)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sdu2PHP2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbox_Trigger2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stPHU0P2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdu0PHP2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stpostP2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stpreP2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stPHP2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtF12P2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sNF12P2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdu2PHP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbox_Trigger.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stPHU0P.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdu0PHP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stpostP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stpreP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stPHP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtF12P.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sNF12P.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbox_mode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sNo_MZSN.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sR_DTS.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sNo_DTS.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sNo_MZSP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNo_RVN.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ep)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 105);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(464, 294);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.lSada2);
            this.xtraTabPage1.Controls.Add(this.lSada1);
            this.xtraTabPage1.Controls.Add(this.sdu2PH2);
            this.xtraTabPage1.Controls.Add(this.stpost2);
            this.xtraTabPage1.Controls.Add(this.sdi2PH2);
            this.xtraTabPage1.Controls.Add(this.stpre2);
            this.xtraTabPage1.Controls.Add(this.stPH2);
            this.xtraTabPage1.Controls.Add(this.sdtF122);
            this.xtraTabPage1.Controls.Add(this.sNF122);
            this.xtraTabPage1.Controls.Add(this.labelControl34);
            this.xtraTabPage1.Controls.Add(this.labelControl8);
            this.xtraTabPage1.Controls.Add(this.labelControl11);
            this.xtraTabPage1.Controls.Add(this.sdu2PH);
            this.xtraTabPage1.Controls.Add(this.labelControl6);
            this.xtraTabPage1.Controls.Add(this.labelControl12);
            this.xtraTabPage1.Controls.Add(this.labelControl35);
            this.xtraTabPage1.Controls.Add(this.stpost);
            this.xtraTabPage1.Controls.Add(this.sdi2PH);
            this.xtraTabPage1.Controls.Add(this.labelControl9);
            this.xtraTabPage1.Controls.Add(this.labelControl10);
            this.xtraTabPage1.Controls.Add(this.stpre);
            this.xtraTabPage1.Controls.Add(this.labelControl7);
            this.xtraTabPage1.Controls.Add(this.labelControl5);
            this.xtraTabPage1.Controls.Add(this.lblWindowSize);
            this.xtraTabPage1.Controls.Add(this.labelControl3);
            this.xtraTabPage1.Controls.Add(this.labelControl2);
            this.xtraTabPage1.Controls.Add(this.stPH);
            this.xtraTabPage1.Controls.Add(this.sdtF12);
            this.xtraTabPage1.Controls.Add(this.sNF12);
            this.xtraTabPage1.Controls.Add(this.labelControl1);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(462, 269);
            this.xtraTabPage1.Text = "MZSN";
            // 
            // lSada2
            // 
            this.lSada2.Appearance.Options.UseTextOptions = true;
            this.lSada2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lSada2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lSada2.Location = new System.Drawing.Point(286, 12);
            this.lSada2.Name = "lSada2";
            this.lSada2.Size = new System.Drawing.Size(76, 13);
            this.lSada2.TabIndex = 108;
            this.lSada2.Text = "Set 2";
            // 
            // lSada1
            // 
            this.lSada1.Appearance.Options.UseTextOptions = true;
            this.lSada1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lSada1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lSada1.Location = new System.Drawing.Point(192, 12);
            this.lSada1.Name = "lSada1";
            this.lSada1.Size = new System.Drawing.Size(76, 13);
            this.lSada1.TabIndex = 107;
            this.lSada1.Text = "Set 1";
            // 
            // sdu2PH2
            // 
            this.sdu2PH2.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.sdu2PH2.Location = new System.Drawing.Point(280, 109);
            this.sdu2PH2.Name = "sdu2PH2";
            this.sdu2PH2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sdu2PH2.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.sdu2PH2.Properties.MaxValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.sdu2PH2.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.sdu2PH2.Size = new System.Drawing.Size(82, 20);
            this.sdu2PH2.TabIndex = 85;
            this.sdu2PH2.EditValueChanged += new System.EventHandler(this.sNF122_EditValueChanged);
            // 
            // stpost2
            // 
            this.stpost2.EditValue = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.stpost2.Location = new System.Drawing.Point(280, 187);
            this.stpost2.Name = "stpost2";
            this.stpost2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.stpost2.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.stpost2.Properties.MaxValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.stpost2.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.stpost2.Size = new System.Drawing.Size(82, 20);
            this.stpost2.TabIndex = 87;
            this.stpost2.EditValueChanged += new System.EventHandler(this.sNF122_EditValueChanged);
            // 
            // sdi2PH2
            // 
            this.sdi2PH2.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sdi2PH2.Location = new System.Drawing.Point(280, 83);
            this.sdi2PH2.Name = "sdi2PH2";
            this.sdi2PH2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sdi2PH2.Properties.MaxValue = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.sdi2PH2.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sdi2PH2.Size = new System.Drawing.Size(82, 20);
            this.sdi2PH2.TabIndex = 88;
            this.sdi2PH2.EditValueChanged += new System.EventHandler(this.sNF122_EditValueChanged);
            // 
            // stpre2
            // 
            this.stpre2.EditValue = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.stpre2.Location = new System.Drawing.Point(280, 161);
            this.stpre2.Name = "stpre2";
            this.stpre2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.stpre2.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.stpre2.Properties.MaxValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.stpre2.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.stpre2.Size = new System.Drawing.Size(82, 20);
            this.stpre2.TabIndex = 86;
            this.stpre2.EditValueChanged += new System.EventHandler(this.sNF122_EditValueChanged);
            // 
            // stPH2
            // 
            this.stPH2.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.stPH2.Location = new System.Drawing.Point(280, 135);
            this.stPH2.Name = "stPH2";
            this.stPH2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.stPH2.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            196608});
            this.stPH2.Properties.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.stPH2.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.stPH2.Size = new System.Drawing.Size(82, 20);
            this.stPH2.TabIndex = 84;
            this.stPH2.EditValueChanged += new System.EventHandler(this.sNF122_EditValueChanged);
            // 
            // sdtF122
            // 
            this.sdtF122.EditValue = new decimal(new int[] {
            2,
            0,
            0,
            131072});
            this.sdtF122.Location = new System.Drawing.Point(280, 57);
            this.sdtF122.Name = "sdtF122";
            this.sdtF122.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sdtF122.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.sdtF122.Properties.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sdtF122.Properties.MinValue = new decimal(new int[] {
            2,
            0,
            0,
            131072});
            this.sdtF122.Size = new System.Drawing.Size(82, 20);
            this.sdtF122.TabIndex = 83;
            this.sdtF122.EditValueChanged += new System.EventHandler(this.sNF122_EditValueChanged);
            // 
            // sNF122
            // 
            this.sNF122.EditValue = new decimal(new int[] {
            15,
            0,
            0,
            65536});
            this.sNF122.Location = new System.Drawing.Point(280, 31);
            this.sNF122.Name = "sNF122";
            this.sNF122.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sNF122.Properties.Increment = new decimal(new int[] {
            15,
            0,
            0,
            65536});
            this.sNF122.Properties.MaxValue = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.sNF122.Properties.MinValue = new decimal(new int[] {
            15,
            0,
            0,
            65536});
            this.sNF122.Size = new System.Drawing.Size(82, 20);
            this.sNF122.TabIndex = 82;
            this.sNF122.EditValueChanged += new System.EventHandler(this.sNF122_EditValueChanged);
            // 
            // labelControl34
            // 
            this.labelControl34.AllowHtmlString = true;
            this.labelControl34.Appearance.Options.UseTextOptions = true;
            this.labelControl34.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl34.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl34.Location = new System.Drawing.Point(70, 86);
            this.labelControl34.Name = "labelControl34";
            this.labelControl34.Size = new System.Drawing.Size(116, 14);
            this.labelControl34.TabIndex = 81;
            this.labelControl34.Text = "Limit value (ΔI2 PH)";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(368, 113);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(6, 13);
            this.labelControl8.TabIndex = 67;
            this.labelControl8.Text = "V";
            // 
            // labelControl11
            // 
            this.labelControl11.AllowHtmlString = true;
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl11.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl11.Location = new System.Drawing.Point(70, 190);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(116, 14);
            this.labelControl11.TabIndex = 78;
            this.labelControl11.Text = "post-triger (t Post)";
            // 
            // sdu2PH
            // 
            this.sdu2PH.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.sdu2PH.Location = new System.Drawing.Point(192, 109);
            this.sdu2PH.Name = "sdu2PH";
            this.sdu2PH.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sdu2PH.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.sdu2PH.Properties.MaxValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.sdu2PH.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.sdu2PH.Size = new System.Drawing.Size(82, 20);
            this.sdu2PH.TabIndex = 68;
            this.sdu2PH.EditValueChanged += new System.EventHandler(this.sNF12_EditValueChanged);
            // 
            // labelControl6
            // 
            this.labelControl6.AllowHtmlString = true;
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl6.Location = new System.Drawing.Point(70, 112);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(116, 14);
            this.labelControl6.TabIndex = 71;
            this.labelControl6.Text = "Limit value (ΔU2 PH)";
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(368, 191);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(5, 13);
            this.labelControl12.TabIndex = 77;
            this.labelControl12.Text = "s";
            // 
            // labelControl35
            // 
            this.labelControl35.Location = new System.Drawing.Point(368, 87);
            this.labelControl35.Name = "labelControl35";
            this.labelControl35.Size = new System.Drawing.Size(7, 13);
            this.labelControl35.TabIndex = 79;
            this.labelControl35.Text = "A";
            // 
            // stpost
            // 
            this.stpost.EditValue = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.stpost.Location = new System.Drawing.Point(192, 187);
            this.stpost.Name = "stpost";
            this.stpost.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.stpost.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.stpost.Properties.MaxValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.stpost.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.stpost.Size = new System.Drawing.Size(82, 20);
            this.stpost.TabIndex = 76;
            this.stpost.EditValueChanged += new System.EventHandler(this.sNF12_EditValueChanged);
            // 
            // sdi2PH
            // 
            this.sdi2PH.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sdi2PH.Location = new System.Drawing.Point(192, 83);
            this.sdi2PH.Name = "sdi2PH";
            this.sdi2PH.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sdi2PH.Properties.MaxValue = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.sdi2PH.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sdi2PH.Size = new System.Drawing.Size(82, 20);
            this.sdi2PH.TabIndex = 80;
            this.sdi2PH.EditValueChanged += new System.EventHandler(this.sNF12_EditValueChanged);
            // 
            // labelControl9
            // 
            this.labelControl9.AllowHtmlString = true;
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl9.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl9.Location = new System.Drawing.Point(70, 164);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(116, 14);
            this.labelControl9.TabIndex = 75;
            this.labelControl9.Text = "pre-triger (t Pre)";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(368, 165);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(5, 13);
            this.labelControl10.TabIndex = 74;
            this.labelControl10.Text = "s";
            // 
            // stpre
            // 
            this.stpre.EditValue = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.stpre.Location = new System.Drawing.Point(192, 161);
            this.stpre.Name = "stpre";
            this.stpre.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.stpre.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.stpre.Properties.MaxValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.stpre.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.stpre.Size = new System.Drawing.Size(82, 20);
            this.stpre.TabIndex = 73;
            this.stpre.EditValueChanged += new System.EventHandler(this.sNF12_EditValueChanged);
            // 
            // labelControl7
            // 
            this.labelControl7.AllowHtmlString = true;
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl7.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl7.Location = new System.Drawing.Point(70, 138);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(116, 14);
            this.labelControl7.TabIndex = 72;
            this.labelControl7.Text = "Limit time (t PH)";
            // 
            // labelControl5
            // 
            this.labelControl5.AllowHtmlString = true;
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl5.Location = new System.Drawing.Point(70, 60);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(116, 14);
            this.labelControl5.TabIndex = 70;
            this.labelControl5.Text = "Time slide (Δt F1_2)";
            // 
            // lblWindowSize
            // 
            this.lblWindowSize.AllowHtmlString = true;
            this.lblWindowSize.Appearance.Options.UseTextOptions = true;
            this.lblWindowSize.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblWindowSize.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWindowSize.Location = new System.Drawing.Point(70, 34);
            this.lblWindowSize.Name = "lblWindowSize";
            this.lblWindowSize.Size = new System.Drawing.Size(116, 14);
            this.lblWindowSize.TabIndex = 69;
            this.lblWindowSize.Text = "Window size (N F1_2)";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(368, 139);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(5, 13);
            this.labelControl3.TabIndex = 65;
            this.labelControl3.Text = "s";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(368, 61);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(5, 13);
            this.labelControl2.TabIndex = 64;
            this.labelControl2.Text = "s";
            // 
            // stPH
            // 
            this.stPH.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.stPH.Location = new System.Drawing.Point(192, 135);
            this.stPH.Name = "stPH";
            this.stPH.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.stPH.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            196608});
            this.stPH.Properties.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.stPH.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.stPH.Size = new System.Drawing.Size(82, 20);
            this.stPH.TabIndex = 63;
            this.stPH.EditValueChanged += new System.EventHandler(this.sNF12_EditValueChanged);
            // 
            // sdtF12
            // 
            this.sdtF12.EditValue = new decimal(new int[] {
            2,
            0,
            0,
            131072});
            this.sdtF12.Location = new System.Drawing.Point(192, 57);
            this.sdtF12.Name = "sdtF12";
            this.sdtF12.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sdtF12.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.sdtF12.Properties.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sdtF12.Properties.MinValue = new decimal(new int[] {
            2,
            0,
            0,
            131072});
            this.sdtF12.Size = new System.Drawing.Size(82, 20);
            this.sdtF12.TabIndex = 62;
            this.sdtF12.EditValueChanged += new System.EventHandler(this.sNF12_EditValueChanged);
            // 
            // sNF12
            // 
            this.sNF12.EditValue = new decimal(new int[] {
            15,
            0,
            0,
            65536});
            this.sNF12.Location = new System.Drawing.Point(192, 31);
            this.sNF12.Name = "sNF12";
            this.sNF12.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sNF12.Properties.Increment = new decimal(new int[] {
            15,
            0,
            0,
            65536});
            this.sNF12.Properties.MaxValue = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.sNF12.Properties.MinValue = new decimal(new int[] {
            15,
            0,
            0,
            65536});
            this.sNF12.Size = new System.Drawing.Size(82, 20);
            this.sNF12.TabIndex = 61;
            this.sNF12.EditValueChanged += new System.EventHandler(this.sNF12_EditValueChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(368, 35);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(35, 13);
            this.labelControl1.TabIndex = 60;
            this.labelControl1.Text = "periods";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.sdu2PHP2);
            this.xtraTabPage2.Controls.Add(this.cbox_Trigger2);
            this.xtraTabPage2.Controls.Add(this.stPHU0P2);
            this.xtraTabPage2.Controls.Add(this.sdu0PHP2);
            this.xtraTabPage2.Controls.Add(this.stpostP2);
            this.xtraTabPage2.Controls.Add(this.stpreP2);
            this.xtraTabPage2.Controls.Add(this.stPHP2);
            this.xtraTabPage2.Controls.Add(this.sdtF12P2);
            this.xtraTabPage2.Controls.Add(this.sNF12P2);
            this.xtraTabPage2.Controls.Add(this.lSada2P);
            this.xtraTabPage2.Controls.Add(this.lsada1P);
            this.xtraTabPage2.Controls.Add(this.sdu2PHP);
            this.xtraTabPage2.Controls.Add(this.labelControl29);
            this.xtraTabPage2.Controls.Add(this.labelControl21);
            this.xtraTabPage2.Controls.Add(this.cbox_Trigger);
            this.xtraTabPage2.Controls.Add(this.labelControl18);
            this.xtraTabPage2.Controls.Add(this.labelControl25);
            this.xtraTabPage2.Controls.Add(this.labelControl27);
            this.xtraTabPage2.Controls.Add(this.labelControl28);
            this.xtraTabPage2.Controls.Add(this.labelControl26);
            this.xtraTabPage2.Controls.Add(this.stPHU0P);
            this.xtraTabPage2.Controls.Add(this.sdu0PHP);
            this.xtraTabPage2.Controls.Add(this.labelControl13);
            this.xtraTabPage2.Controls.Add(this.labelControl14);
            this.xtraTabPage2.Controls.Add(this.stpostP);
            this.xtraTabPage2.Controls.Add(this.labelControl15);
            this.xtraTabPage2.Controls.Add(this.labelControl16);
            this.xtraTabPage2.Controls.Add(this.stpreP);
            this.xtraTabPage2.Controls.Add(this.labelControl17);
            this.xtraTabPage2.Controls.Add(this.labelControl19);
            this.xtraTabPage2.Controls.Add(this.labelControl20);
            this.xtraTabPage2.Controls.Add(this.labelControl22);
            this.xtraTabPage2.Controls.Add(this.labelControl23);
            this.xtraTabPage2.Controls.Add(this.stPHP);
            this.xtraTabPage2.Controls.Add(this.sdtF12P);
            this.xtraTabPage2.Controls.Add(this.sNF12P);
            this.xtraTabPage2.Controls.Add(this.labelControl24);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(462, 269);
            this.xtraTabPage2.Text = "MZSP";
            // 
            // sdu2PHP2
            // 
            this.sdu2PHP2.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.sdu2PHP2.Location = new System.Drawing.Point(280, 83);
            this.sdu2PHP2.Name = "sdu2PHP2";
            this.sdu2PHP2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sdu2PHP2.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.sdu2PHP2.Properties.MaxValue = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.sdu2PHP2.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.sdu2PHP2.Size = new System.Drawing.Size(82, 20);
            this.sdu2PHP2.TabIndex = 110;
            this.sdu2PHP2.EditValueChanged += new System.EventHandler(this.sNF122_EditValueChanged);
            // 
            // cbox_Trigger2
            // 
            this.cbox_Trigger2.EditValue = "ΔI2";
            this.cbox_Trigger2.Location = new System.Drawing.Point(280, 239);
            this.cbox_Trigger2.Name = "cbox_Trigger2";
            this.cbox_Trigger2.Properties.AutoComplete = false;
            this.cbox_Trigger2.Properties.AutoHeight = false;
            this.cbox_Trigger2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbox_Trigger2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.cbox_Trigger2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.cbox_Trigger2.Properties.Items.AddRange(new object[] {
            "ΔI2",
            "U0",
            "ΔI2 & U0",
            "ΔI2 | U0"});
            this.cbox_Trigger2.Properties.NullValuePrompt = null;
            this.cbox_Trigger2.Size = new System.Drawing.Size(82, 20);
            this.cbox_Trigger2.TabIndex = 115;
            // 
            // stPHU0P2
            // 
            this.stPHU0P2.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.stPHU0P2.Location = new System.Drawing.Point(280, 161);
            this.stPHU0P2.Name = "stPHU0P2";
            this.stPHU0P2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.stPHU0P2.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            196608});
            this.stPHU0P2.Properties.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.stPHU0P2.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.stPHU0P2.Size = new System.Drawing.Size(82, 20);
            this.stPHU0P2.TabIndex = 113;
            this.stPHU0P2.EditValueChanged += new System.EventHandler(this.sNF122_EditValueChanged);
            // 
            // sdu0PHP2
            // 
            this.sdu0PHP2.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sdu0PHP2.Location = new System.Drawing.Point(280, 109);
            this.sdu0PHP2.Name = "sdu0PHP2";
            this.sdu0PHP2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sdu0PHP2.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.sdu0PHP2.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sdu0PHP2.Size = new System.Drawing.Size(82, 20);
            this.sdu0PHP2.TabIndex = 114;
            this.sdu0PHP2.EditValueChanged += new System.EventHandler(this.sNF122_EditValueChanged);
            // 
            // stpostP2
            // 
            this.stpostP2.EditValue = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.stpostP2.Location = new System.Drawing.Point(280, 213);
            this.stpostP2.Name = "stpostP2";
            this.stpostP2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.stpostP2.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.stpostP2.Properties.MaxValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.stpostP2.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.stpostP2.Size = new System.Drawing.Size(82, 20);
            this.stpostP2.TabIndex = 112;
            this.stpostP2.EditValueChanged += new System.EventHandler(this.sNF122_EditValueChanged);
            // 
            // stpreP2
            // 
            this.stpreP2.EditValue = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.stpreP2.Location = new System.Drawing.Point(280, 187);
            this.stpreP2.Name = "stpreP2";
            this.stpreP2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.stpreP2.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.stpreP2.Properties.MaxValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.stpreP2.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.stpreP2.Size = new System.Drawing.Size(82, 20);
            this.stpreP2.TabIndex = 111;
            this.stpreP2.EditValueChanged += new System.EventHandler(this.sNF122_EditValueChanged);
            // 
            // stPHP2
            // 
            this.stPHP2.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.stPHP2.Location = new System.Drawing.Point(280, 135);
            this.stPHP2.Name = "stPHP2";
            this.stPHP2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.stPHP2.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            196608});
            this.stPHP2.Properties.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.stPHP2.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.stPHP2.Size = new System.Drawing.Size(82, 20);
            this.stPHP2.TabIndex = 109;
            this.stPHP2.EditValueChanged += new System.EventHandler(this.sNF122_EditValueChanged);
            // 
            // sdtF12P2
            // 
            this.sdtF12P2.EditValue = new decimal(new int[] {
            2,
            0,
            0,
            131072});
            this.sdtF12P2.Location = new System.Drawing.Point(280, 57);
            this.sdtF12P2.Name = "sdtF12P2";
            this.sdtF12P2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sdtF12P2.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.sdtF12P2.Properties.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sdtF12P2.Properties.MinValue = new decimal(new int[] {
            2,
            0,
            0,
            131072});
            this.sdtF12P2.Size = new System.Drawing.Size(82, 20);
            this.sdtF12P2.TabIndex = 108;
            this.sdtF12P2.EditValueChanged += new System.EventHandler(this.sNF122_EditValueChanged);
            // 
            // sNF12P2
            // 
            this.sNF12P2.EditValue = new decimal(new int[] {
            15,
            0,
            0,
            65536});
            this.sNF12P2.Location = new System.Drawing.Point(280, 31);
            this.sNF12P2.Name = "sNF12P2";
            this.sNF12P2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sNF12P2.Properties.Increment = new decimal(new int[] {
            15,
            0,
            0,
            65536});
            this.sNF12P2.Properties.MaxValue = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.sNF12P2.Properties.MinValue = new decimal(new int[] {
            15,
            0,
            0,
            65536});
            this.sNF12P2.Size = new System.Drawing.Size(82, 20);
            this.sNF12P2.TabIndex = 107;
            this.sNF12P2.EditValueChanged += new System.EventHandler(this.sNF122_EditValueChanged);
            // 
            // lSada2P
            // 
            this.lSada2P.Appearance.Options.UseTextOptions = true;
            this.lSada2P.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lSada2P.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lSada2P.Location = new System.Drawing.Point(286, 12);
            this.lSada2P.Name = "lSada2P";
            this.lSada2P.Size = new System.Drawing.Size(76, 13);
            this.lSada2P.TabIndex = 106;
            this.lSada2P.Text = "Set 2";
            // 
            // lsada1P
            // 
            this.lsada1P.Appearance.Options.UseTextOptions = true;
            this.lsada1P.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lsada1P.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lsada1P.Location = new System.Drawing.Point(192, 12);
            this.lsada1P.Name = "lsada1P";
            this.lsada1P.Size = new System.Drawing.Size(76, 13);
            this.lsada1P.TabIndex = 105;
            this.lsada1P.Text = "Set 1";
            // 
            // sdu2PHP
            // 
            this.sdu2PHP.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.sdu2PHP.Location = new System.Drawing.Point(192, 83);
            this.sdu2PHP.Name = "sdu2PHP";
            this.sdu2PHP.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sdu2PHP.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.sdu2PHP.Properties.MaxValue = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.sdu2PHP.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.sdu2PHP.Size = new System.Drawing.Size(82, 20);
            this.sdu2PHP.TabIndex = 86;
            this.sdu2PHP.EditValueChanged += new System.EventHandler(this.sNF12_EditValueChanged);
            // 
            // labelControl29
            // 
            this.labelControl29.AllowHtmlString = true;
            this.labelControl29.Appearance.Options.UseTextOptions = true;
            this.labelControl29.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl29.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl29.Location = new System.Drawing.Point(70, 242);
            this.labelControl29.Name = "labelControl29";
            this.labelControl29.Size = new System.Drawing.Size(116, 14);
            this.labelControl29.TabIndex = 104;
            this.labelControl29.Text = "Trigger";
            // 
            // labelControl21
            // 
            this.labelControl21.Location = new System.Drawing.Point(368, 87);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(7, 13);
            this.labelControl21.TabIndex = 85;
            this.labelControl21.Text = "A";
            // 
            // cbox_Trigger
            // 
            this.cbox_Trigger.EditValue = "ΔI2";
            this.cbox_Trigger.Location = new System.Drawing.Point(192, 239);
            this.cbox_Trigger.Name = "cbox_Trigger";
            this.cbox_Trigger.Properties.AutoComplete = false;
            this.cbox_Trigger.Properties.AutoHeight = false;
            this.cbox_Trigger.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbox_Trigger.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.cbox_Trigger.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.cbox_Trigger.Properties.Items.AddRange(new object[] {
            "ΔI2",
            "U0",
            "ΔI2 & U0"});
            this.cbox_Trigger.Properties.NullValuePrompt = null;
            this.cbox_Trigger.Size = new System.Drawing.Size(82, 20);
            this.cbox_Trigger.TabIndex = 103;
            // 
            // labelControl18
            // 
            this.labelControl18.AllowHtmlString = true;
            this.labelControl18.Appearance.Options.UseTextOptions = true;
            this.labelControl18.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl18.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl18.Location = new System.Drawing.Point(70, 86);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(116, 14);
            this.labelControl18.TabIndex = 89;
            this.labelControl18.Text = "Limit value (ΔI2 PH)";
            // 
            // labelControl25
            // 
            this.labelControl25.AllowHtmlString = true;
            this.labelControl25.Appearance.Options.UseTextOptions = true;
            this.labelControl25.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl25.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl25.Location = new System.Drawing.Point(70, 164);
            this.labelControl25.Name = "labelControl25";
            this.labelControl25.Size = new System.Drawing.Size(116, 14);
            this.labelControl25.TabIndex = 102;
            this.labelControl25.Text = "Limit time (t PH U)";
            // 
            // labelControl27
            // 
            this.labelControl27.Location = new System.Drawing.Point(368, 113);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size(41, 13);
            this.labelControl27.TabIndex = 99;
            this.labelControl27.Text = "% Unom";
            // 
            // labelControl28
            // 
            this.labelControl28.Location = new System.Drawing.Point(368, 165);
            this.labelControl28.Name = "labelControl28";
            this.labelControl28.Size = new System.Drawing.Size(5, 13);
            this.labelControl28.TabIndex = 98;
            this.labelControl28.Text = "s";
            // 
            // labelControl26
            // 
            this.labelControl26.AllowHtmlString = true;
            this.labelControl26.Appearance.Options.UseTextOptions = true;
            this.labelControl26.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl26.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl26.Location = new System.Drawing.Point(70, 112);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Size = new System.Drawing.Size(116, 14);
            this.labelControl26.TabIndex = 101;
            this.labelControl26.Text = "Limit value (U0 PH)";
            // 
            // stPHU0P
            // 
            this.stPHU0P.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.stPHU0P.Location = new System.Drawing.Point(192, 161);
            this.stPHU0P.Name = "stPHU0P";
            this.stPHU0P.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.stPHU0P.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            196608});
            this.stPHU0P.Properties.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.stPHU0P.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.stPHU0P.Size = new System.Drawing.Size(82, 20);
            this.stPHU0P.TabIndex = 97;
            this.stPHU0P.EditValueChanged += new System.EventHandler(this.sNF12_EditValueChanged);
            // 
            // sdu0PHP
            // 
            this.sdu0PHP.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sdu0PHP.Location = new System.Drawing.Point(192, 109);
            this.sdu0PHP.Name = "sdu0PHP";
            this.sdu0PHP.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sdu0PHP.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.sdu0PHP.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sdu0PHP.Size = new System.Drawing.Size(82, 20);
            this.sdu0PHP.TabIndex = 100;
            this.sdu0PHP.EditValueChanged += new System.EventHandler(this.sNF12_EditValueChanged);
            // 
            // labelControl13
            // 
            this.labelControl13.AllowHtmlString = true;
            this.labelControl13.Appearance.Options.UseTextOptions = true;
            this.labelControl13.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl13.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl13.Location = new System.Drawing.Point(70, 216);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(116, 14);
            this.labelControl13.TabIndex = 96;
            this.labelControl13.Text = "Post-triger (t Post)";
            // 
            // labelControl14
            // 
            this.labelControl14.Location = new System.Drawing.Point(368, 217);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(5, 13);
            this.labelControl14.TabIndex = 95;
            this.labelControl14.Text = "s";
            // 
            // stpostP
            // 
            this.stpostP.EditValue = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.stpostP.Location = new System.Drawing.Point(192, 213);
            this.stpostP.Name = "stpostP";
            this.stpostP.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.stpostP.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.stpostP.Properties.MaxValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.stpostP.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.stpostP.Size = new System.Drawing.Size(82, 20);
            this.stpostP.TabIndex = 94;
            this.stpostP.EditValueChanged += new System.EventHandler(this.sNF12_EditValueChanged);
            // 
            // labelControl15
            // 
            this.labelControl15.AllowHtmlString = true;
            this.labelControl15.Appearance.Options.UseTextOptions = true;
            this.labelControl15.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl15.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl15.Location = new System.Drawing.Point(70, 190);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(116, 14);
            this.labelControl15.TabIndex = 93;
            this.labelControl15.Text = "Pre-triger (t Pre)";
            // 
            // labelControl16
            // 
            this.labelControl16.Location = new System.Drawing.Point(368, 191);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(5, 13);
            this.labelControl16.TabIndex = 92;
            this.labelControl16.Text = "s";
            // 
            // stpreP
            // 
            this.stpreP.EditValue = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.stpreP.Location = new System.Drawing.Point(192, 187);
            this.stpreP.Name = "stpreP";
            this.stpreP.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.stpreP.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.stpreP.Properties.MaxValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.stpreP.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.stpreP.Size = new System.Drawing.Size(82, 20);
            this.stpreP.TabIndex = 91;
            this.stpreP.EditValueChanged += new System.EventHandler(this.sNF12_EditValueChanged);
            // 
            // labelControl17
            // 
            this.labelControl17.AllowHtmlString = true;
            this.labelControl17.Appearance.Options.UseTextOptions = true;
            this.labelControl17.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl17.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl17.Location = new System.Drawing.Point(70, 138);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(116, 14);
            this.labelControl17.TabIndex = 90;
            this.labelControl17.Text = "Limit time (t PH I)";
            // 
            // labelControl19
            // 
            this.labelControl19.AllowHtmlString = true;
            this.labelControl19.Appearance.Options.UseTextOptions = true;
            this.labelControl19.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl19.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl19.Location = new System.Drawing.Point(70, 60);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(116, 14);
            this.labelControl19.TabIndex = 88;
            this.labelControl19.Text = "Time slide (Δt F1_2)";
            // 
            // labelControl20
            // 
            this.labelControl20.AllowHtmlString = true;
            this.labelControl20.Appearance.Options.UseTextOptions = true;
            this.labelControl20.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl20.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl20.Location = new System.Drawing.Point(70, 34);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(116, 14);
            this.labelControl20.TabIndex = 87;
            this.labelControl20.Text = "Window size (N F1_2)";
            // 
            // labelControl22
            // 
            this.labelControl22.Location = new System.Drawing.Point(368, 139);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(5, 13);
            this.labelControl22.TabIndex = 84;
            this.labelControl22.Text = "s";
            // 
            // labelControl23
            // 
            this.labelControl23.Location = new System.Drawing.Point(368, 61);
            this.labelControl23.Name = "labelControl23";
            this.labelControl23.Size = new System.Drawing.Size(5, 13);
            this.labelControl23.TabIndex = 83;
            this.labelControl23.Text = "s";
            // 
            // stPHP
            // 
            this.stPHP.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.stPHP.Location = new System.Drawing.Point(192, 135);
            this.stPHP.Name = "stPHP";
            this.stPHP.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.stPHP.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            196608});
            this.stPHP.Properties.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.stPHP.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.stPHP.Size = new System.Drawing.Size(82, 20);
            this.stPHP.TabIndex = 82;
            this.stPHP.EditValueChanged += new System.EventHandler(this.sNF12_EditValueChanged);
            // 
            // sdtF12P
            // 
            this.sdtF12P.EditValue = new decimal(new int[] {
            2,
            0,
            0,
            131072});
            this.sdtF12P.Location = new System.Drawing.Point(192, 57);
            this.sdtF12P.Name = "sdtF12P";
            this.sdtF12P.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sdtF12P.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.sdtF12P.Properties.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sdtF12P.Properties.MinValue = new decimal(new int[] {
            2,
            0,
            0,
            131072});
            this.sdtF12P.Size = new System.Drawing.Size(82, 20);
            this.sdtF12P.TabIndex = 81;
            this.sdtF12P.EditValueChanged += new System.EventHandler(this.sNF12_EditValueChanged);
            // 
            // sNF12P
            // 
            this.sNF12P.EditValue = new decimal(new int[] {
            15,
            0,
            0,
            65536});
            this.sNF12P.Location = new System.Drawing.Point(192, 31);
            this.sNF12P.Name = "sNF12P";
            this.sNF12P.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sNF12P.Properties.Increment = new decimal(new int[] {
            15,
            0,
            0,
            65536});
            this.sNF12P.Properties.MaxValue = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.sNF12P.Properties.MinValue = new decimal(new int[] {
            15,
            0,
            0,
            65536});
            this.sNF12P.Size = new System.Drawing.Size(82, 20);
            this.sNF12P.TabIndex = 80;
            this.sNF12P.EditValueChanged += new System.EventHandler(this.sNF12_EditValueChanged);
            // 
            // labelControl24
            // 
            this.labelControl24.Location = new System.Drawing.Point(368, 35);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(35, 13);
            this.labelControl24.TabIndex = 79;
            this.labelControl24.Text = "periods";
            // 
            // cbox_mode
            // 
            this.cbox_mode.Location = new System.Drawing.Point(157, 6);
            this.cbox_mode.Name = "cbox_mode";
            this.cbox_mode.Properties.AutoComplete = false;
            this.cbox_mode.Properties.AutoHeight = false;
            this.cbox_mode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbox_mode.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.cbox_mode.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.cbox_mode.Properties.Items.AddRange(new object[] {
            "MZSN",
            "MZSP"});
            this.cbox_mode.Properties.NullValuePrompt = null;
            this.cbox_mode.Size = new System.Drawing.Size(82, 20);
            this.cbox_mode.TabIndex = 30;
            this.cbox_mode.SelectedIndexChanged += new System.EventHandler(this.cbox_mode_SelectedIndexChanged);
            this.cbox_mode.EditValueChanged += new System.EventHandler(this.sNF12_EditValueChanged);
            // 
            // label34
            // 
            this.label34.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label34.Location = new System.Drawing.Point(107, 6);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(45, 20);
            this.label34.TabIndex = 31;
            this.label34.Text = "Mode";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sNo_MZSN
            // 
            this.sNo_MZSN.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sNo_MZSN.Location = new System.Drawing.Point(73, 29);
            this.sNo_MZSN.Name = "sNo_MZSN";
            this.sNo_MZSN.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sNo_MZSN.Properties.IsFloatValue = false;
            this.sNo_MZSN.Properties.Mask.EditMask = "N00";
            this.sNo_MZSN.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.sNo_MZSN.Size = new System.Drawing.Size(82, 20);
            this.sNo_MZSN.TabIndex = 101;
            // 
            // labelControl4
            // 
            this.labelControl4.AllowHtmlString = true;
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl4.Location = new System.Drawing.Point(5, 32);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(63, 14);
            this.labelControl4.TabIndex = 102;
            this.labelControl4.Text = "No_MZSN";
            // 
            // sR_DTS
            // 
            this.sR_DTS.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sR_DTS.Location = new System.Drawing.Point(73, 79);
            this.sR_DTS.Name = "sR_DTS";
            this.sR_DTS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sR_DTS.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.sR_DTS.Size = new System.Drawing.Size(82, 20);
            this.sR_DTS.TabIndex = 103;
            // 
            // labelControl30
            // 
            this.labelControl30.AllowHtmlString = true;
            this.labelControl30.Appearance.Options.UseTextOptions = true;
            this.labelControl30.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl30.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl30.Location = new System.Drawing.Point(30, 82);
            this.labelControl30.Name = "labelControl30";
            this.labelControl30.Size = new System.Drawing.Size(38, 14);
            this.labelControl30.TabIndex = 104;
            this.labelControl30.Text = "R_DTS";
            // 
            // sNo_DTS
            // 
            this.sNo_DTS.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sNo_DTS.Location = new System.Drawing.Point(73, 53);
            this.sNo_DTS.Name = "sNo_DTS";
            this.sNo_DTS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sNo_DTS.Properties.IsFloatValue = false;
            this.sNo_DTS.Properties.Mask.EditMask = "N00";
            this.sNo_DTS.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.sNo_DTS.Size = new System.Drawing.Size(82, 20);
            this.sNo_DTS.TabIndex = 105;
            // 
            // labelControl31
            // 
            this.labelControl31.AllowHtmlString = true;
            this.labelControl31.Appearance.Options.UseTextOptions = true;
            this.labelControl31.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl31.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl31.Location = new System.Drawing.Point(5, 56);
            this.labelControl31.Name = "labelControl31";
            this.labelControl31.Size = new System.Drawing.Size(63, 14);
            this.labelControl31.TabIndex = 106;
            this.labelControl31.Text = "No_DTS";
            // 
            // labelControl32
            // 
            this.labelControl32.AllowHtmlString = true;
            this.labelControl32.Appearance.Options.UseTextOptions = true;
            this.labelControl32.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl32.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl32.Location = new System.Drawing.Point(167, 32);
            this.labelControl32.Name = "labelControl32";
            this.labelControl32.Size = new System.Drawing.Size(63, 14);
            this.labelControl32.TabIndex = 108;
            this.labelControl32.Text = "No_MZSP";
            // 
            // sNo_MZSP
            // 
            this.sNo_MZSP.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sNo_MZSP.Location = new System.Drawing.Point(235, 29);
            this.sNo_MZSP.Name = "sNo_MZSP";
            this.sNo_MZSP.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sNo_MZSP.Properties.IsFloatValue = false;
            this.sNo_MZSP.Properties.Mask.EditMask = "N00";
            this.sNo_MZSP.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.sNo_MZSP.Size = new System.Drawing.Size(117, 20);
            this.sNo_MZSP.TabIndex = 107;
            // 
            // labelControl33
            // 
            this.labelControl33.AllowHtmlString = true;
            this.labelControl33.Appearance.Options.UseTextOptions = true;
            this.labelControl33.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl33.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl33.Location = new System.Drawing.Point(167, 53);
            this.labelControl33.Name = "labelControl33";
            this.labelControl33.Size = new System.Drawing.Size(63, 14);
            this.labelControl33.TabIndex = 109;
            this.labelControl33.Text = "No_RVN";
            // 
            // tNo_RVN
            // 
            this.tNo_RVN.Location = new System.Drawing.Point(235, 53);
            this.tNo_RVN.Name = "tNo_RVN";
            this.tNo_RVN.Size = new System.Drawing.Size(117, 20);
            this.tNo_RVN.TabIndex = 110;
            // 
            // ep
            // 
            this.ep.ContainerControl = this;
            // 
            // C_UNI_UNB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tNo_RVN);
            this.Controls.Add(this.labelControl33);
            this.Controls.Add(this.labelControl32);
            this.Controls.Add(this.sNo_MZSP);
            this.Controls.Add(this.labelControl31);
            this.Controls.Add(this.sNo_DTS);
            this.Controls.Add(this.labelControl30);
            this.Controls.Add(this.sR_DTS);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.sNo_MZSN);
            this.Controls.Add(this.cbox_mode);
            this.Controls.Add(this.label34);
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "C_UNI_UNB";
            this.Size = new System.Drawing.Size(464, 402);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sdu2PH2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stpost2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdi2PH2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stpre2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stPH2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtF122.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sNF122.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdu2PH.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stpost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdi2PH.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stpre.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stPH.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtF12.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sNF12.Properties)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sdu2PHP2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbox_Trigger2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stPHU0P2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdu0PHP2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stpostP2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stpreP2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stPHP2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtF12P2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sNF12P2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdu2PHP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbox_Trigger.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stPHU0P.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdu0PHP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stpostP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stpreP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stPHP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtF12P.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sNF12P.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbox_mode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sNo_MZSN.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sR_DTS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sNo_DTS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sNo_MZSP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNo_RVN.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ep)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// This container is passed to ep's constructor and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// It holds the MZSN and MZSP pages. cbox_mode_SelectedIndexChanged keeps exactly one of
        /// them visible.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        /// <summary>
        /// MZSN set-1 ΔU2 limit, 0.1 to 30 in steps of 0.05.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit sdu2PH;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SpinEdit stPH;
        private DevExpress.XtraEditors.SpinEdit sdtF12;
        private DevExpress.XtraEditors.SpinEdit sNF12;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl lblWindowSize;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.SpinEdit stpost;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.SpinEdit stpre;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.SpinEdit stpostP;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.SpinEdit stpreP;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        /// <summary>
        /// MZSP set-1 editor holding u2Uph, 0.1 to 500 in steps of 0.1, a wider range than sdu2PH
        /// on the MZSN tab.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit sdu2PHP;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.SpinEdit stPHP;
        private DevExpress.XtraEditors.SpinEdit sdtF12P;
        private DevExpress.XtraEditors.SpinEdit sNF12P;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        /// <summary>
        /// U0 limit in percent of Unom, 1 to 100. SetFromGUI divides it by 100.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit sdu0PHP;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        /// <summary>
        /// U0 limit time for MZSP set 1, 0.01 to 1 s in steps of 0.005.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit stPHU0P;
        /// <summary>
        /// Public, and its SelectedIndex is the stored modeI code. Translate rebuilds its item list
        /// at construction.
        /// </summary>
        public DevExpress.XtraEditors.ComboBoxEdit cbox_Trigger;
        /// <summary>
        /// Public. Its index is stored as the mode byte and chooses the branch in SetFromGUI.
        /// </summary>
        public DevExpress.XtraEditors.ComboBoxEdit cbox_mode;
        private System.Windows.Forms.Label label34;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        /// <summary>
        /// Note count saved under No_MZSN, integers only, with a maximum of 65535.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit sNo_MZSN;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        /// <summary>
        /// R_DTS note value. Unlike the counts it accepts fractions and is saved with its decimal
        /// part.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit sR_DTS;
        private DevExpress.XtraEditors.LabelControl labelControl30;
        private DevExpress.XtraEditors.SpinEdit sNo_DTS;
        private DevExpress.XtraEditors.LabelControl labelControl31;
        private DevExpress.XtraEditors.LabelControl labelControl32;
        private DevExpress.XtraEditors.SpinEdit sNo_MZSP;
        private DevExpress.XtraEditors.LabelControl labelControl33;
        /// <summary>
        /// Free-text note saved under No_RVN.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit tNo_RVN;
        private DevExpress.XtraEditors.LabelControl labelControl34;
        /// <summary>
        /// MZSN set-1 ΔI2 limit in amperes, 1 to 500.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit sdi2PH;
        private DevExpress.XtraEditors.LabelControl labelControl35;
        /// <summary>
        /// Shows the rule messages set by the two edit handlers. A control with ErrorType.None
        /// shows no mark.
        /// </summary>
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider ep;
        /// <summary>
        /// Column headers "Set 1" and "Set 2" above the index-0 and index-1 editors on the MZSN
        /// tab.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lSada2;
        private DevExpress.XtraEditors.LabelControl lSada1;
        private DevExpress.XtraEditors.SpinEdit sdu2PH2;
        private DevExpress.XtraEditors.SpinEdit stpost2;
        private DevExpress.XtraEditors.SpinEdit sdi2PH2;
        private DevExpress.XtraEditors.SpinEdit stpre2;
        private DevExpress.XtraEditors.SpinEdit stPH2;
        private DevExpress.XtraEditors.SpinEdit sdtF122;
        private DevExpress.XtraEditors.SpinEdit sNF122;
        private DevExpress.XtraEditors.SpinEdit sdu2PHP2;
        /// <summary>
        /// Public. It holds the set-2 trigger code, and its four designer items match the code
        /// order.
        /// </summary>
        public DevExpress.XtraEditors.ComboBoxEdit cbox_Trigger2;
        /// <summary>
        /// U0 limit time for MZSP set 2, stored as tPHU0P[1].
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit stPHU0P2;
        private DevExpress.XtraEditors.SpinEdit sdu0PHP2;
        private DevExpress.XtraEditors.SpinEdit stpostP2;
        private DevExpress.XtraEditors.SpinEdit stpreP2;
        private DevExpress.XtraEditors.SpinEdit stPHP2;
        private DevExpress.XtraEditors.SpinEdit sdtF12P2;
        private DevExpress.XtraEditors.SpinEdit sNF12P2;
        /// <summary>
        /// Column headers for the two sets on the MZSP tab.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lSada2P;
        private DevExpress.XtraEditors.LabelControl lsada1P;
    }
}
