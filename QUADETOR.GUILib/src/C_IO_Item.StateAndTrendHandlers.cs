/*
 * Copies the editor values of one I/O item control into the item object `it` and back, for
 * general-output, trend, digital-state (DS) and analog-output settings. Each write handler returns
 * while `GUI` is true, rebuilds its whole target field from every related control, and most then
 * call `it.UpdateButton()`. Times are stored as whole hardware ticks (seconds × `HW_Per`) and flag
 * sets as bit masks. Choosing a DS type in `cI_State_V` shows that type's group and loads the
 * stored values with `GUI` set, so the group's own change handlers do not write half-loaded values
 * back.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Windows.Forms;

namespace QUADETOR.GUILib
{
    public partial class C_IO_Item : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Rebuilds every GO field from the controls rather than patching one. Bit i of `GO_U` is
        /// set only when item i is both checked and enabled, so checked items 0 and 2 give 0x5, and
        /// a checked but disabled item adds nothing.
        /// </summary>
        private void UpdateGO()
        {
            // `GUI` is true while code is filling the controls, so this guard keeps partly loaded
            // editors from being copied into the item.
            if (GUI) return;

            // Both masks start at zero because the loops below can only OR bits in.
            it.GO_U = 0; it.GO_I = 0;

            for (int i = 0; i < clO_GO.Items.Count; i++)
                it.GO_U |= (clO_GO.Items[i].CheckState == CheckState.Checked && clO_GO.Items[i].Enabled ? 0x1 << i : 0);
            for (int i = 0; i < clO_GOi.Items.Count; i++)
                it.GO_I |= (clO_GOi.Items[i].CheckState == CheckState.Checked && clO_GOi.Items[i].Enabled ? 0x1 << i : 0);
            it.GO_Nth = (int)rgO_GO.EditValue;
            // Seconds become ticks, and the cast drops any fraction. `O_delay` is also rebuilt as
            // a packed analog-output code in `rgO_AO_SelectedIndexChanged`, so its content depends
            // on which handler ran last.
            it.O_delay = (int)(sePostTrigger.Value * HW_Per);
            it.GO_TE = (int)(sePreTrigger.Value * HW_Per);

            // Selection 0 gives type 0 and any other selection gives 1. The filter option adds bit
            // 0x10, so index 2 with the filter checked gives 0x11.
            it.GO_Typ = (rgO_GOtyp.SelectedIndex == 0) ? 0 : 1;
            if (cO_GOFilter.Checked) it.GO_Typ |= 0x10;
            // `EditValue` is unboxed as decimal, so it must hold a boxed decimal or the cast
            // throws `InvalidCastException`.
            it.GO_Sps = (float)(decimal)sO_Sps.EditValue;

            UpdateGOMemory();
        }

        /// <summary>
        /// Re-evaluates both the start and the end selection each time. Index 0 zeroes and disables
        /// the matching editor. Any other index sets the minimum to one tick (1 / `HW_Per` seconds)
        /// and enables the editor.
        /// </summary>
        private void rgO_EndTREND_EditValueChanged(object sender, EventArgs e)
        {
            if (rgO_StartTREND.SelectedIndex==0)
            {
                sePreTriggerTREND.Properties.MinValue = 0;
                sePreTriggerTREND.Value = 0;
                sePreTriggerTREND.Enabled = false;
            }
            else
            {
                sePreTriggerTREND.Properties.MinValue = (Decimal)1 / HW_Per;
                // A zero value is replaced by the 0.2 s default, and a value the user already
                // entered is kept.
                if (sePreTriggerTREND.Value == 0) sePreTriggerTREND.Value = (Decimal)0.2;
                sePreTriggerTREND.Enabled = true;
            }

            if (rgO_EndTREND.SelectedIndex == 0)
            {
                sePostTriggerTREND.Properties.MinValue = 0;
                sePostTriggerTREND.Value = 0;
                sePostTriggerTREND.Enabled = false;
            }
            else
            {
                sePostTriggerTREND.Properties.MinValue = (Decimal)1 / HW_Per;
                // The post-trigger default is 1.0 s, again only when the editor is at zero.
                if (sePostTriggerTREND.Value == 0) sePostTriggerTREND.Value = (Decimal)1.0;
                sePostTriggerTREND.Enabled = true;
            }
        }

        /// <summary>
        /// Passes null arguments because `clO_TREND_ItemCheck` ignores its parameters and rebuilds
        /// everything from the controls.
        /// </summary>
        private void sePreTriggerTREND_EditValueChanged(object sender, EventArgs e)
        {
            clO_TREND_ItemCheck(null, null);
        }

        /// <summary>
        /// Rebuilds `TREND.U`, `TREND.I`, `Pre` and `Post` from all trend controls. Nothing is
        /// written when `it.TREND` is null.
        /// </summary>
        private void clO_TREND_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            if (GUI) return;
            if (it.TREND == null) return;
            it.TREND.U = 0; it.TREND.I = 0; 
            for (int i=0; i< clO_TREND.Items.Count; i++) 
                it.TREND.U |= (clO_TREND.Items[i].CheckState == CheckState.Checked && clO_TREND.Items[i].Enabled ? 0x1 << i : 0);
            for (int i = 0; i < clO_TRENDi.Items.Count; i++) 
                it.TREND.I |= (clO_TRENDi.Items[i].CheckState == CheckState.Checked && clO_TRENDi.Items[i].Enabled ? 0x1 << i : 0);

            // `clO_TRENDp` items start at bit 4 (0x10 << i), above bits 0–3, which the first four
            // `clO_TREND` items fill. For example, `clO_TRENDp` item 1 checked sets 0x20.
            for (int i = 0; i < clO_TRENDp.Items.Count; i++)
                it.TREND.U |= (clO_TRENDp.Items[i].CheckState == CheckState.Checked && clO_TRENDp.Items[i].Enabled ? 0x10 << i : 0);

            // Pre and post times are truncated to whole ticks, the same conversion as the GO
            // times.
            it.TREND.Pre = (int)(sePreTriggerTREND.Value * HW_Per);
            it.TREND.Post = (int)(sePostTriggerTREND.Value * HW_Per);
        }

        /// <summary>
        /// Walks every item of every list in `it.con` and collects the slot numbers held by other
        /// DS items of type 9. It returns the lowest number from 0 to `RCMc`-1 not in that set, or
        /// -1 when all are taken or `con` is null. With `RCMc` 4 and slots {0,2} taken it returns
        /// 1.
        /// </summary>
        private int GetFreeRCMid()
        {
            if (it.con == null) return -1;
            List<int> ids = new List<int>();
            for (int i = 0; i < it.con.list.Count; i++)            
                for (int j=0;j< it.con.list[i].list.Count;j++)
                {
                    
                    // The slot is read from the low nibble because bit 0x80 of `I_rule` carries a
                    // separate flag. The item itself is skipped, so its own current slot counts as
                    // free.
                    if (it.con.list[i].list[j].TypIO == C_UNI_IO.EIO.I && it.con.list[i].list[j].TypI == C_UNI_IO.EI.DS && it.con.list[i].list[j].I_typ2 == 9
                        && ((it.con.list[i].list[j].I_rule & 0xF) < RCMc) && it.con.list[i].list[j] != it)
                    {
                        ids.Add(it.con.list[i].list[j].I_rule & 0xF);
                    }
                }

            for (int i=0;i< RCMc; i++)
            {
                if (ids.Contains(i)) continue;
                return i;
            }

            return -1;
        }

        /// <summary>
        /// Returns true only when no other item in the connection is a DS item of type 10, which
        /// allows at most one such item. A null `con` returns false and blocks the selection.
        /// </summary>
        private bool GetFreeHISTE()
        {
            if (it.con == null) return false;
            for (int i = 0; i < it.con.list.Count; i++)
                for (int j = 0; j < it.con.list[i].list.Count; j++)
                {

                    if (it.con.list[i].list[j].TypIO == C_UNI_IO.EIO.I && it.con.list[i].list[j].TypI == C_UNI_IO.EI.DS && it.con.list[i].list[j].I_typ2 == 10 && it.con.list[i].list[j] != it)
                    {
                        return false;
                    }
                }
            return true;
        }

        /// <summary>
        /// Bit 0x80 of `I_rule` holds this choice: index 1 clears it, and the 0x7F mask also clears
        /// every bit above 7. Any other index sets the bit. Type 9 is skipped because there
        /// `I_rule` holds the slot number, and below version 6 nothing changes.
        /// </summary>
        private void cI_State_Pulse_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (GUI) return;
            if (Version < 6) return;
            if (it.I_typ2 == 9) return;
            if (cI_State_Pulse.SelectedIndex == 1) it.I_rule &= 0x7F;
            else it.I_rule |= 0x80;
		}

        /// <summary>
        /// Main type switch. It stores the chosen code in `I_typ2`, then each region shows only its
        /// own group: flags for 0, events for 1–4, state for 7, and the 9, 10, 12 and 13 groups.
        /// Other codes leave every group hidden.
        /// </summary>
        private void cI_State_V_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (GUI) return;
            string val = SelectedbyString(cI_State_V);
            it.I_typ2 = ConvertActDStoString(val);
            if (it.I_typ2 == 9)
            {
                cI_State_Pulse.Visible = lI_State_Pulse.Visible = false;
            }
            else if (Version < 6)
            {
                // Below version 6 the pulse choice is hidden and bit 0x80 is forced on.
                cI_State_Pulse.Visible = lI_State_Pulse.Visible = false;
                it.I_rule |= 0x80;
            }
            else
            {
                cI_State_Pulse.Visible = lI_State_Pulse.Visible = true;
                // Uses the same mapping as `cI_State_Pulse_SelectedIndexChanged` in reverse: a
                // clear bit 0x80 shows index 1.
                if ((it.I_rule & 0x80) == 0) cI_State_Pulse.SelectedIndex = 1; else cI_State_Pulse.SelectedIndex = 0;
            }

	        #region DS FLAGS
	        if (it.I_typ2 == 0)
            {
                gI_Flags.Visible = true;
                for (int i = 0; i < clDS_flags.Items.Count; i++)
                {
                    // Each flag item's value is a bit mask tested against `I_delay`, which holds
                    // the flag word for type 0. This only loads check states; nothing is written
                    // back here.
                    if (((int)(clDS_flags.Items[i].Value) & it.I_delay) != 0) clDS_flags.Items[i].CheckState = CheckState.Checked;
                    else clDS_flags.Items[i].CheckState = CheckState.Unchecked;
                }
            }
            else gI_Flags.Visible = false;
            #endregion

            #region DS EVENTS
            if (it.I_typ2 >= 1 && it.I_typ2 <= 4)
            {
                gI_Event.Visible = true;
	            gI_Event.Enabled = !isVE3P; //у VE3P всегда будет уставлено автоматически :(
                for (int i = 0; i < clDS_events.Items.Count; i++)
                {
                    // When `isVE3P` is true, every event item is checked and its mask is ORed into
                    // `I_delay`. Otherwise the check states are loaded from `I_delay`.
                    if (isVE3P)
                    {
                        clDS_events.Items[i].CheckState = CheckState.Checked;
                        it.I_delay |= (int)clDS_events.Items[i].Value;
                    }
                    else if (((int)(clDS_events.Items[i].Value) & it.I_delay) != 0) clDS_events.Items[i].CheckState = CheckState.Checked;
                    else clDS_events.Items[i].CheckState = CheckState.Unchecked;
                }
            }
            else gI_Event.Visible = false;
            #endregion

            #region DS STATE
            if (it.I_typ2 == 7) gI_State.Visible = true;
            else gI_State.Visible = false;
            #endregion

            #region DS RCM            
            // `I_rule` is cleared before a slot is taken, so the item drops its previous rule
            // bits. If no slot is free, a warning appears, the selection goes back to its first
            // entry and the method returns before the group is shown.
            if (it.I_typ2 == 9)
            {
                int id = this.GetFreeRCMid();
                it.I_rule = 0;
                if (id == -1)
                {
                    AdvancedMessageBox.Show(global::Resources.GlobalTR.MaximumNumberOfConditionsReached + "\r\n" + string.Format(global::Resources.GlobalTR.MaximumNumberOf0Is1, global::Resources.GlobalTR.RCM, RCMc), global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    cI_State_V.SelectedIndex = 0;
                    return;
                }
                // `GUI` stays true while the editors are filled, so the RCM write handlers return
                // early.
                GUI = true;
                try {
                    gRCM_State1.Visible = false;
                    gRCM_State2.Visible = false;
	                it.I_rule = id;
                    // `version` picks the layout: 0 uses `gRCM_State1` with a single channel index
                    // and upper and lower limits, and 1 uses `gRCM_State2` with a channel bit
                    // mask. The visible group is moved to (0,0).
                    if (it.RCM[id].version == 0)
                    {
                        gRCM_State1.Visible = true;
                        gRCM_State1.Location = new System.Drawing.Point(0, 0);
                        // Shows a 1-based slot count, so slot 0 with `RCMc` 4 shows "1/4".
                        lRCMcnt.Text = (it.I_rule + 1).ToString() + "/" + RCMc.ToString();
	                    cRCMch.SelectedIndex = it.RCM[id].Ch;
                        seRCMlUP.Value = (decimal)it.RCM[id].lUP;
                        seRCMlDW.Value = (decimal)it.RCM[id].lDW;
                        seRCMhist.Value = (decimal)it.RCM[id].Hist;
                        // Stored tick counts are divided by `HW_Per` to show seconds.
                        seRCMdUP.Value = (decimal)it.RCM[id].dUP / HW_Per;
                        seRCMdDW.Value = (decimal)it.RCM[id].dDW / HW_Per;                        
                    }
                    if (it.RCM[id].version == 1)
                    {
                        gRCM_State2.Visible = true;
                        gRCM_State2.Location = new System.Drawing.Point(0, 0);
                        lRCMcnt2.Text = (it.I_rule + 1).ToString() + "/" + RCMc.ToString();
                        // Each item's value is a bit position, so an item with value 3 is checked
                        // when bit 0x8 of `Ch` is set.
                        for (int i = 0; i < cRCMch2.Items.Count; i++) cRCMch2.Items[i].CheckState=((it.RCM[id].Ch & (1 << (int)cRCMch2.Items[i].Value)) == 0 ? CheckState.Unchecked : CheckState.Checked);
                        // Bit 0 of `Cnf` drives `cRCMr2` and bit 1 drives `rgRCMavg`, the same
                        // bits `cRCMr2_EditValueChanged` writes.
                        cRCMr2.SelectedIndex   = ((it.RCM[id].Cnf & 1) == 0 ? 0 : 1);
                        rgRCMavg.SelectedIndex = ((it.RCM[id].Cnf & 2) == 0x2 ? 1 : 0);
                        
                        rgRCMnom.SelectedIndex = ((it.I_rule & 0x80) == 0x80 ? 1 : 0);
                        if (rgRCMnom.SelectedIndex == 0) labelControl137.Text = labelControl140.Text = "mA";
                        else labelControl137.Text = labelControl140.Text = "%Inom";
                        // Limits are shown ×1000, and the write handler divides by 1000, so a
                        // stored 0.03 shows as 30.
                        seRCMlUP2.Value = (decimal)(it.RCM[id].lUP * 1000f);
                        seRCMhist2.Value = (decimal)(it.RCM[id].Hist * 1000f);
                        seRCMdUP2.Value = (decimal)it.RCM[id].dUP / HW_Per;
                        cRCMcm2.Checked = false;
                    }
                }
                catch { }
                // This line runs after the try/catch, so `GUI` is cleared even if a cast or range
                // assignment above threw.
                GUI = false;
                gRCM_State.Visible = true;
            }
            else gRCM_State.Visible = false;
            #endregion

            #region DS HISTE
            if (it.I_typ2 == 10)
            {
                // Only one item of type 10 may exist per connection. If another item already has
                // it, the selection is reset and the method returns.
                if (!this.GetFreeHISTE())
                {
                    AdvancedMessageBox.Show(global::Resources.GlobalTR.MaximumNumberOfConditionsReached, global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    cI_State_V.SelectedIndex = 0;
                    return;
                }
                GUI = true;
                try
                {
                    gHISTE_State.Visible = true;
                    seHISTEdP.Value = (decimal)it.HISTE.dP;
                    seHISTEdU.Value = (decimal)it.HISTE.dU;
                    seHISTETim.Value = (decimal)it.HISTE.Tmin;
                    // Bit 0 of `Cfg` enables the dU editor.
                    cHISTEdU.Checked = (it.HISTE.Cfg & 1) == 1;
                    seHISTEdU.Enabled = cHISTEdU.Checked;
                }
                catch { }
                GUI = false;
            }
            else gHISTE_State.Visible = false;
            #endregion

            #region DS PEON
            // Unlike types 9 and 10, no uniqueness check is made. Voltage fractions are shown ×100
            // and tick counts are divided by `HW_Per`.
            if (it.I_typ2 == 12)
            {
                GUI = true;
                try
                {
                    gPEON_State.Visible = true;
                    sePEONUmin.Value = (decimal)(it.PEON.Umin*100f);
                    sePEONUnes1.Value = (decimal)(it.PEON.Unes1*100f);
                    sePEONUnes2.Value = (decimal)(it.PEON.Unes2*100f);
                    sePEONHJTim.Value = (decimal)it.PEON.TimHJ/HW_Per;
                    sePEONUnesTim1.Value = (decimal)it.PEON.TimUnes1/HW_Per;
                    sePEONUnesTim2.Value = (decimal)it.PEON.TimUnes2/HW_Per;
                    // Bits 16–19 of `mode` hold the block time in ticks. Bits 0, 1, 3, 4, 5 and 6
                    // hold the options read below.
                    nPEONdiBlockT.Value = (decimal)((it.PEON.mode >> 16) & 0xf)/ HW_Per;
                    cPEONTrend.Checked = (it.PEON.mode & 2) == 2;
                    cPEONDI1i.Checked = (it.PEON.mode & 1) == 1;
                    cPEONDI4i.Checked = (it.PEON.mode & 8) == 8;
                    cPEONUnes1E.Checked = (it.PEON.mode & 16) == 16;
                    cPEONUnes2E.Checked = (it.PEON.mode & 32) == 32;
                    cPEONUnesLR2.SelectedIndex = (it.PEON.mode & 64) == 64 ? 1 : 0;
                }
                catch { }
                GUI = false;
            }
            else gPEON_State.Visible = false;
            #endregion

			#region DS ZNVN
            // ZNVN values are kept in the `it.PEON` object alongside the PEON settings.
            if (it.I_typ2 == 13)
            {
                GUI = true;
                try
                {
                    gZNVN_State.Visible = true;
                    seZNVNn.Value = this.it.PEON.ZNVN_N;
                    seZNVNumez.Value = (decimal)this.it.PEON.ZNVN_Unom;
                }
                catch { }
                GUI = false;
            }
            else gZNVN_State.Visible = false;
            #endregion

            // Runs for every type, after the groups have been shown or hidden.
            it.UpdateButton();
        }

        /// <summary>
        /// Writes the version-0 record from the `gRCM_State1` editors. It checks the type selected
        /// in the combo rather than `it.I_typ2`. `I_rule` is used unmasked, so this returns
        /// whenever `I_rule` is at or above `RCMc`.
        /// </summary>
        private void seRCMhist_EditValueChanged(object sender, EventArgs e)
        {
            if (GUI) return;
            if (ConvertActDStoString(SelectedbyString(cI_State_V)) != 9) return;
            if (it.RCM == null) return;
            if (it.I_rule>= RCMc) return; //ERROR
            int id = it.I_rule;
            if (it.RCM[id].version!=0) return;
            it.RCM[id].Ch = cRCMch.SelectedIndex; 
            it.RCM[id].lUP = (float)seRCMlUP.Value;
            it.RCM[id].lDW = (float)seRCMlDW.Value;
            it.RCM[id].Hist = (float)seRCMhist.Value;
            // Seconds become ticks and the fraction is dropped.
            it.RCM[id].dUP = (uint)(seRCMdUP.Value * HW_Per);
            it.RCM[id].dDW = (uint)(seRCMdDW.Value * HW_Per);
            GUI = false;
            it.UpdateButton();            
        }

        /// <summary>
        /// Any channel check rebuilds the whole version-1 record.
        /// </summary>
        private void cRCMch2_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            cRCMr2_EditValueChanged(null, null);
        }

        /// <summary>
        /// Rebuilds `cmd`, `Cnf` and `Ch` from zero for the version-1 record in the slot held in
        /// the low nibble of `I_rule`.
        /// </summary>
        private void cRCMr2_EditValueChanged(object sender, EventArgs e)
        {
            if (GUI) return;
            if (ConvertActDStoString(SelectedbyString(cI_State_V)) != 9) return;
            if (it.RCM == null) return;
            if ((it.I_rule & 0xf) >= RCMc) return; //ERROR
            byte id = (byte)(it.I_rule & 0xF);
            if (it.RCM[id].version != 1) return;
            // Bit 0 of `cmd` follows `cRCMcm2`, which the loader unchecks. `bRCMclear_Click` also
            // sets `cmd` to 1.
            it.RCM[id].cmd = 0;
            if (cRCMcm2.Checked) it.RCM[id].cmd |= 1;
            it.RCM[id].Cnf = 0;
            it.RCM[id].Ch = 0;
            if (cRCMr2.SelectedIndex == 1) it.RCM[id].Cnf |= 1;
            // The averaging bit is written only from version 5 on, so on older versions it stays
            // clear after the reset above.
            if (Version >= 5 && rgRCMavg.SelectedIndex == 1) it.RCM[id].Cnf |= 2;
            if (Version >= 8)
            {
                // From version 8 on, the mask keeps only the slot number and 0x80 is re-added for
                // the %Inom choice. Below version 8, `I_rule` is left untouched.
                it.I_rule &= 0xf;
                if (rgRCMnom.SelectedIndex == 1)
                {
                    it.I_rule |= 0x80;
                    labelControl137.Text = labelControl140.Text = "%Inom";
                }
                else labelControl137.Text = labelControl140.Text = "mA";
            }
            for (int i = 0; i < cRCMch2.Items.Count; i++)
            {
                // Checked items with values 0 and 2 give `Ch` 0x5. Disabled items are skipped even
                // when checked.
                if (cRCMch2.Items[i].Enabled && cRCMch2.Items[i].CheckState==CheckState.Checked) it.RCM[id].Ch |= 0x1<<(int)cRCMch2.Items[i].Value;
            }
            // Dividing by 1000 reverses the ×1000 used when the editors were loaded.
            it.RCM[id].lUP = (float)seRCMlUP2.Value / 1000;
            it.RCM[id].Hist = (float)seRCMhist2.Value / 1000;
            it.RCM[id].dUP = (uint)(seRCMdUP2.Value * HW_Per);
            GUI = false;
            it.UpdateButton();
        }

        /// <summary>
        /// Copies all HISTE editors into `it.HISTE` together. `Tmin` keeps only the whole part of
        /// the editor value.
        /// </summary>
        private void seHISTEdP_EditValueChanged(object sender, EventArgs e)
        {
            if (GUI) return;
            if (ConvertActDStoString(SelectedbyString(cI_State_V)) != 10) return;
            if (it.HISTE == null) return;
            it.HISTE.dP = (float)seHISTEdP.Value;
            it.HISTE.dU = (float)seHISTEdU.Value;
            it.HISTE.Tmin = (ushort)seHISTETim.Value;
            it.HISTE.Cfg = (ushort)(cHISTEdU.Checked ? 1 : 0);
            seHISTEdU.Enabled = cHISTEdU.Checked;
            GUI = false;
            it.UpdateButton();
        }

        private uint IPFromStr(string ip)
        {
            uint ret = 0;
            Array.ForEach(ip.Split('.'), (string num) => ret = (ret << 8) | uint.Parse(num));
            return ret;
        }

        /// <summary>
        /// Rebuilds every PEON field from the editors. `mode` is reset to 0 so that unchecked
        /// options end up cleared.
        /// </summary>
        private void sePEONUmin_EditValueChanged(object sender, EventArgs e)
        {
            if (GUI) return;
            if (ConvertActDStoString(SelectedbyString(cI_State_V)) != 12) return;
            try
            {
                // Percent editor values are stored as fractions, so 90 is stored as 0.9.
                it.PEON.Umin = (float)sePEONUmin.Value/100f;
                it.PEON.Unes1 = (float)sePEONUnes1.Value/100f;
                it.PEON.Unes2 = (float)sePEONUnes2.Value/100f;
                
                it.PEON.mode = 0;
                it.PEON.TimHJ = (uint)(sePEONHJTim.Value * HW_Per);
                it.PEON.TimUnes1 = (uint)(sePEONUnesTim1.Value * HW_Per);
                it.PEON.TimUnes2 = (uint)(sePEONUnesTim2.Value * HW_Per);

                // The block time in ticks is masked to 4 bits, so 17 ticks is stored as 1.
                it.PEON.mode|=((((uint)(nPEONdiBlockT.Value * HW_Per)) & 0xf) << 16);
                
                if (cPEONTrend.Checked) it.PEON.mode |= 2;
                if (cPEONDI1i.Checked) it.PEON.mode |= 1;
                if (cPEONDI4i.Checked) it.PEON.mode |= 8;
                if (cPEONUnes1E.Checked) it.PEON.mode |= 16;
                if (cPEONUnes2E.Checked) it.PEON.mode |= 32;
                if (cPEONUnesLR2.SelectedIndex == 1) it.PEON.mode |= 64;
            }
            catch { }
            GUI = false;
            it.UpdateButton();
        }

		private void seZNVNn_EditValueChanged(object sender, EventArgs e)
        {
            if (GUI) return;
            if (ConvertActDStoString(SelectedbyString(cI_State_V)) != 13) return;
            try
            {
                // The explicit decimal-to-byte conversion throws `OverflowException` outside
                // 0–255, and the empty catch absorbs it.
                it.PEON.ZNVN_N = (byte)seZNVNn.Value;
                it.PEON.ZNVN_Unom = (float)seZNVNumez.Value;
            }
            catch { }
            GUI = false;
            it.UpdateButton();
        }

        /// <summary>
        /// The confirmation comes before the type and slot checks. When confirmed, the slot's `cmd`
        /// is set to 1 and the button caption changes to mark the request.
        /// </summary>
        private void bRCMclear_Click(object sender, EventArgs e)
        {
            if (GUI) return;
            if (AdvancedMessageBox.ShowIfCheck(null, global::Resources.GlobalTR.Warning, global::Resources.GlobalTR.AreYouSure, MessageBoxIcon.Exclamation, MessageBoxButtons.OKCancel, "Config_IO_delete_Warning") == DialogResult.Cancel) return;

            if (ConvertActDStoString(SelectedbyString(cI_State_V)) != 9) return;
            if (it.RCM == null) return;
            if ((it.I_rule & 0xF) >= RCMc) return; //ERROR
            int id = it.I_rule & 0xF;
            it.RCM[id].cmd = 1;
            bRCMclear.Text = "Cleared";
            GUI = false;
            it.UpdateButton();
        }

        private void clO_GO_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGO();
        }

        private void clO_GOi_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            UpdateGO();
        }

        /// <summary>
        /// Passes a null sender, so none of the `se*mA` branches in `rgO_AO_SelectedIndexChanged`
        /// recompute the scale.
        /// </summary>
        private void cO_AO_4_0_SelectedIndexChanged(object sender, EventArgs e)
        {
            rgO_AO_SelectedIndexChanged(null, null);
        }
        /// <summary>
        /// Stores the selected analog output index in `O_typ2` and packs `O_delay`: the quantity
        /// code in bits 0–7, the P code from bit 8, and from version 4 on the averaging, ABS and 4
        /// mA flags in bits 12–14. It then derives the scale k and q from whichever calibration
        /// editor raised the event.
        /// </summary>
        private void rgO_AO_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (GUI) return;
            if (it.AO == null) return;
            if (cO_AO.SelectedIndex >= it.AO.Length) return;
            int id = cO_AO.SelectedIndex;
            it.O_typ2 = id;
            if (it.AO[id] == null) return;
            GUI = true;
            // Index 0 means 4–20 mA, so the 4 mA editor is shown. Otherwise the 0 mA editor is
            // shown.
            if (cO_AO_4_0.SelectedIndex == 0)
            {
                se0mA.Visible = false;
                se4mA.Visible = true;
            }
            else
            {
                se0mA.Visible = true;
                se4mA.Visible = false;
            }
            it.O_delay = 0;
            string val = SelectedbyString(cO_AO_V);
            it.O_delay = ConvertActVtoString(val);
            lAOunit1.Text = lAOunit2.Text = GetUnitByQuantity(val);
            float Nom = GetNomByQuantity(it.O_delay);

            val = SelectedbyString(cO_AO_P);
            // Codes 3 and 2 would give 0x203 before any flags are added.
            it.O_delay |= ConvertActPtoString(val) << 8;

            if (Version >= 4)
            {
                int tmp = 0;
                if ((bool)rgI_AO_Avg.EditValue) tmp |= 1;
                if (cI_AO_ABS.Checked) tmp |= 2;
                if (cO_AO_4_0.SelectedIndex == 0)
                    tmp |= 4;
                it.O_delay |= tmp << 12;
            }
            float v20 = (float)se20mA.Value, v4 = (float)se4mA.Value, v0 = (float)se0mA.Value;
            it.AO[id].d = (float)sedmA.Value;
            // If the 20 mA value equals the 4 mA value, the slope would divide by zero, so the
            // recalculation is skipped.
            if (v20 != v4)
            {
                try
                {
                    // Uses the 0–20 mA span: with v0 0 and v20 100, k is 0.2 and q is 0, so the 4
                    // mA point is set to 20. Setting it runs with `GUI` true, so any re-entry
                    // returns at once.
                    if (sender == se0mA)
                    {
                        it.AO[id].k = 20 / (v20 - v0);
                        it.AO[id].q = 20 - it.AO[id].k * v20;
                        se4mA.Value = (decimal)((4 - it.AO[id].q) / it.AO[id].k);
                    }
                    // Uses the 4–20 mA span: with v4 0 and v20 100, k is 0.16 and q is 4, so the 0
                    // mA point is set to -25.
                    if (sender == se4mA)
                    {
                        it.AO[id].k = 16 / (v20 - v4);
                        it.AO[id].q = 4 - it.AO[id].k * v4;
                        se0mA.Value = (decimal)((0 - it.AO[id].q) / it.AO[id].k);
                    }
                    if (sender == se20mA)
                    {
                        it.AO[id].k = 16 / (v20 - v4);
                        it.AO[id].q = 4 - it.AO[id].k * v4;
                        se0mA.Value = (decimal)((0 - it.AO[id].q) / it.AO[id].k);
                    }

                    // A nominal value of 0 hides the percent labels. Otherwise each end is shown
                    // as a percent of nominal, so 50 with a nominal of 100 shows "50% Nom.".
                    if (Nom == 0f) lNomAO1.Visible = lNomAO2.Visible = false;
                    else
                    {
                        lNomAO1.Visible = lNomAO2.Visible = true;
                        lNomAO1.Text = string.Format("{0:0.##}% Nom.", (float)se20mA.Value / Nom * 100);
                        lNomAO2.Text = string.Format("{0:0.##}% Nom.", (float)(cO_AO_4_0.SelectedIndex == 0 ? se4mA.Value : se0mA.Value) / Nom * 100);
                    }
                }
                catch { }
            }
            GUI = false;
            it.UpdateButton();
        }
    }
}
