/*
 * UpdateD refreshes every view of the live-data panel from the current ActDataC snapshot. A
 * pending configuration change is checked first: when nominal frequency or cType differ from the
 * values seen last time, the panel is reinitialised and the method returns before anything else is
 * drawn. Otherwise it fills the value grids (per-phase values, status rows, inputs and outputs,
 * voltage and current statistics, powers), rebuilds the waveform, phasor and harmonic graphs, and
 * updates the PFC step table, the Modbus-master grid and the histograms. It ends by calling the
 * RCM, Q8, EMI, 9K and average helpers. Between calls it keeps state in last_ct, last_f and
 * OutputUpdated, and it writes back into ActDataC (cfgChange, uLL[3], BAT_CHG, the HM*L fields,
 * HMactive, EL, Hist.Redraw).
 */
using ENVIS.Business;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Types;
using QUADETOR.Types.MM;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;
using static log4net.Repository.Hierarchy.Hierarchy;

namespace QUADETOR.GUILib.TT
{
    public partial class ActDataPanel_KLASA : AbstractActDataPanel
    {
        /// <summary>
        /// Each grid is filled through a running row counter, ttrow, which is reset to a fixed
        /// start row for each block. Helpers such as Add4Phases and AddValRow advance it by ref, so
        /// the order of calls inside a block sets the row order on screen.
        /// </summary>
        private void UpdateD()
        {
            // Formats a histogram extreme for the min/max table. Only NaN fails value == value, so
            // NaN gives "---", as does anything beyond ±1e20. For example 3e25 shows "---", while
            // 231.4 is formatted with GridFunctions.Digits.
            string NANp(float value)
            {
                if (value != value) return "---";
                if (value > 1e20) return "---";
                if (value < -1e20) return "---";
                return QUADETORConvert.DoubleToString(value, GridFunctions.Digits);
            }
            #region UpdateLoopBloked
            // cfgChange is a one-shot flag: it is cleared at once, so a single configuration
            // change is handled on one pass only.
            if (ActDataC.cfgChange)
            {
                ActDataC.cfgChange = false;
                // Starts as true, so without devM.uni every flagged configuration change forces a
                // reinitialisation.
                bool cfgChanged = true;
                if (devM.uni != null)
                {
                    int inst = devM.uni.GetConfIC("Install");
                    // Nominal frequency and cType are read from the "Install" configuration entry.
                    // These two values are the only ones compared below to decide whether the
                    // panel must be rebuilt.
                    UInt16 F = devM.uni.GetValue<UInt16>(inst, "Fnom", 50);
                    byte ct = devM.uni.GetValue<byte>(inst, "cType", 5);
                    // last_ct of -1 marks the first read. Both values are seeded with the current
                    // ones, so the first flagged change compares equal to itself and does not
                    // reinitialise the panel.
                    if (last_ct == -1) {
                        last_ct = ct;
                        last_f = F;
                    }
                    // A rebuild happens only when something really differs. For example, Fnom
                    // going from 50 to 60 with ct unchanged sets cfgChanged; the same 50/5 pair as
                    // last time clears it.
                    if (last_f != F || last_ct != ct) {
                        cfgChanged = true;
                    } else cfgChanged = false;
                    last_ct = ct;
                    last_f = F;
                }
                if (cfgChanged)
                {
                    // Rebuilds the panel, pushes its ActDataC into SetUpdatedBlocks and disposes
                    // this instance. The return skips all drawing below, because the rest of this
                    // method must not run after Dispose.
                    actPanel.Reinitialize();
                    SetUpdatedBlocks(actPanel.ActDataC);
                    base.Dispose();
                    return;
                }
            }
            // The save button appears only once auxiliary data of exactly 2560 elements is
            // present. The Visible test stops this block from running again on later passes.
            if (ActDataC.PomocnaData && ActDataC.pomocnaData.Length == 2560 && !actPanel.bSave.Visible)
            {
                actPanel.bSave.Visible = true;
                // Removing the handler before adding it keeps exactly one bSave_Click
                // subscription, even if this block runs more than once.
                actPanel.bSave.Click -= bSave_Click;
                actPanel.bSave.Click += bSave_Click;
            }
            #endregion
            #region VYTVORENI GRIDU
            #region Nove vytvoreni radku v TT
            // Only the LumelRE17 type labels the current row IΔ instead of I.
            bool elMeter = devM.isD(EDeviceType.LumelRE17);
            // uLL[3] is overwritten on every pass with negative infinity. Later checks of F200,
            // Analog2, pwr and RH treat this same marker as "value not present".
            ActDataC.uLL[3] = float.NegativeInfinity;
            int ttrow = 1;
            // When Add4Phases returns false, the counter is stepped back by one so the next
            // quantity reuses that row and no gap is left. All rows of this block go to column 0,
            // starting at row 1.
            if (!Add4Phases("ULN [V]", 0, true, this.gridControlTT1, 0, ref ttrow, ActDataC.uLN, ofU)) ttrow--;
            if (!Add4Phases("ULL [V]", 1, true, this.gridControlTT1, 0, ref ttrow, ActDataC.uLL, ofU)) ttrow--;
            if (!Add4Phases(elMeter ? "IΔ [A]" : "I [A]", 2, true, this.gridControlTT1, 0, ref ttrow, ActDataC.iL, ofI)) ttrow--;
            if (!Add4Phases("THDU [%]", 3, false, this.gridControlTT1, 0, ref ttrow, ActDataC.uTHD, ofU)) ttrow--;
            if (!Add4Phases("THDI [%]", 3, false, this.gridControlTT1, 0, ref ttrow, ActDataC.iTHD, ofI)) ttrow--;
            if (ActDataC.PFC != null) if (!Add4Phases("CHL[%]", 3, false, this.gridControlTT1, 0, ref ttrow, ActDataC.PFC.CHL, ofI)) ttrow--;
            if (!Add4Phases("Pst", 3, false, this.gridControlTT1, 0, ref ttrow, ActDataC.pst, PSTdisp)) ttrow--;
            if (!Add4Phases("Plt", 3, false, this.gridControlTT1, 0, ref ttrow, ActDataC.plt, PSTdisp)) ttrow--;

            // Below the phase rows, three side-by-side columns of single values (grid columns 0, 2
            // and 4) each start again at row 10.
            ttrow = 10;
            // With a 200 ms frequency present, both values share one row, e.g. "50.012/49.998".
            // Either half turns into "---" when it is NaN, infinite or at a type extreme.
            if (ActDataC.F200 != float.NegativeInfinity)
                this.AddValRow(gridControlTT1, ref ttrow, 0, "f10s/200ms [Hz]", 3, (ActDataC.frekvence.IsNaNInfinityOrMaxMin() ? "---" : ActDataC.frekvence.ToString("0.000")) + "/" + (ActDataC.F200.IsNaNInfinityOrMaxMin() ? "---" : ActDataC.F200.ToString("0.000")));
            else this.AddValRow(gridControlTT1, ref ttrow, 0, "f10s [Hz]", 3, ActDataC.frekvence);
            // A second temperature of negative infinity means absent, so only Ti is shown.
            // Otherwise both are joined, with "---" for a NaN or infinite Te.
            if (ActDataC.Analog2 == float.NegativeInfinity)
                this.AddValRow(gridControlTT1, ref ttrow, 0, "Ti [°C]", 3, QUADETORConvert.DoubleToString(ActDataC.Analog, 3));
            else this.AddValRow(gridControlTT1, ref ttrow, 0, "Ti/Te [°C]", 3, QUADETORConvert.DoubleToString(ActDataC.Analog, 3) + "/" + (ActDataC.Analog2.IsNaNorInfinity() ? "---" : QUADETORConvert.DoubleToString(ActDataC.Analog2, 3)));

            // Underflow, overflow and error code pass through the IOtoDisplay and ErrDisplay
            // formatters instead of plain number formatting.
            this.AddValRow(gridControlTT1, ref ttrow, 0, global::Resources.GlobalTR.Underflow, 3, ActDataC.underfl, false, this.IOtoDisplay);
            this.AddValRow(gridControlTT1, ref ttrow, 0, global::Resources.GlobalTR.Overflow, 3, ActDataC.overfl, false, this.IOtoDisplay);
            this.AddValRow(gridControlTT1, ref ttrow, 0, global::Resources.GlobalTR.Err, 3, ActDataC.errCode, false, this.ErrDisplay);

            ttrow = 10;
            this.AddValRow(gridControlTT1, ref ttrow, 2, "UVN [V]", 6, ActDataC.UVN, true);
            this.AddValRow(gridControlTT1, ref ttrow, 2, "u2 [%]", 3, ActDataC.unbU);
            this.AddValRow(gridControlTT1, ref ttrow, 2, "i2 [%]", 3, ActDataC.unbI);
            // The unbalance angle is stored in radians; dividing by π and multiplying by 180 gives
            // degrees, so π shows as 180.
            this.AddValRow(gridControlTT1, ref ttrow, 2, "φ2 [°]", 3, ActDataC.fiUnbI / (float)Math.PI * 180);
            // PhaseOrder 0 shows "- -". -1 shows "-1 (1:3:2)", 1 shows "1 (1:2:3)", and any other
            // value is followed by "(?:?:?)".
            this.AddValRow(gridControlTT1, ref ttrow, 2, "↺", 5, ActDataC.PhaseOrder == 0 ? "- -" : ActDataC.PhaseOrder.ToString() + " (" + (ActDataC.PhaseOrder == -1 ? "1:3:2" : ActDataC.PhaseOrder == 1 ? "1:2:3" : "?:?:?") + ")");

            this.AddValRow(gridControlTT1, ref ttrow, 2, "PWR [V]", 4, ActDataC.BAT_VAPF, true);
            // AddValRow returns true when it placed the AKU row. That row is then ttrow − 1, and
            // its cell in column 4 gets the charge state text.
            if (this.AddValRow(gridControlTT1, ref ttrow, 2, "AKU [V]", 4, ActDataC.BAT_VAKU, true))
            {
                // Values above 3 are clamped to 3 so the index stays inside the four-entry array;
                // 3 and anything larger read "- -".
                if (ActDataC.BAT_CHG > 3) ActDataC.BAT_CHG = 3;
                this.gridControlTT1.TT_Rows[ttrow - 1][4].data = (new String[] { "Discharging", "Charging", "Charged", "- -" })[ActDataC.BAT_CHG];
            }

            ttrow = 10;
            // Third value column: currents, then residual-current channels, then flags.
            this.AddValRow(gridControlTT1, ref ttrow, 4, "Inc [A]", 12, ActDataC.Inc, true);
            this.AddValRow(gridControlTT1, ref ttrow, 4, "Ipec [A]", 12, ActDataC.Ipec, true);
            // The empty catch drops any error from the RCM arrays, so a malformed RCM block only
            // loses these rows; the rest of the update still runs.
            try
            {
                // RCM rows are added when channel 0 is inactive, or when the device is one of the
                // listed meter or EBP_RCM types.
                if (ActDataC.RCM != null)
                    if (ActDataC.RCM.active[0] == false || devM.isD(EDeviceType.ElMeter, EDeviceType.E21SUsb, EDeviceType.E11SUsb) || devM.isD(EDeviceType.EBP_RCM))
                    {
                        // c limits the block to two residual-current rows. With active = {true,
                        // false, true, true}, only IΔ1 and IΔ3 are added.
                        int c = 0;
                        for (int i = 0; i < ActDataC.RCM.active.Length; i++)
                        {
                            if (c >= 2) break;
                            if (ActDataC.RCM.active[i])
                            {

                                this.AddValRow(gridControlTT1, ref ttrow, 4, "IΔ" + (i + 1).ToString() + " [A]", 13, ActDataC.RCM.act[i], true);
                                c++;
                            }
                        }
                    }
            }
            catch
            {
            }
            // flags2 equal to uint.MaxValue means no flags, so no row is added.
            if (ActDataC.flags2 != uint.MaxValue) this.AddValRow(gridControlTT1, ref ttrow, 4, global::Resources.GlobalTR.Flags, 12, UniArchiveBase.GetFlags(ActDataC.flags2));
            #endregion
            // Rows 1 to 8 of this grid show or hide with the eight phase buttons.
            for (int i = 0; i < 8; i++) this.gridControlTT1.TT_Rows[i + 1].Visible = this.actPanel.bPhase[i].Checked;

            // The grid is refreshed once, after all of its rows and cells have been set.
            gridControlTT1.TT_Refresh();
#endregion
            #region Nove zapsani dat do gridControlTT

            // One try covers the whole input/output section. Any exception is logged and ends this
            // section only; the statistics, graphs and later blocks still update.
            try
            {
                //ROZ STUDENT
                if (devM.ident.Identifycation.isDeviceType(EDeviceType.ROZ03))
                {
                    // ROZ03 devices reuse the IO grid for twelve channels: rows 1 to 12, one
                    // column per quantity (columns 0 to 11).
                    MyGridFunctions mgf = this.gcIO.Tag as MyGridFunctions;
                    if (ActDataC.katka != null)
                    {
                        for (int i = 0; i < 12; i++)
                        {
                            mgf.SetValue(0, i + 1, ActDataC.katka.rmsU[i]);
                            mgf.SetValue(1, i + 1, ActDataC.katka.avgU[i]);
                            mgf.SetValue(2, i + 1, ActDataC.katka.rmsI[i]);
                            mgf.SetValue(3, i + 1, ActDataC.katka.avgI[i]);
                            mgf.SetValue(4, i + 1, ActDataC.katka.Q[i]);
                            mgf.SetValue(5, i + 1, ActDataC.katka.Qnom[i]);
                            mgf.SetValue(6, i + 1, ActDataC.katka.FhU[i]);
                            // Phase angles are converted from radians to degrees, as elsewhere in
                            // this method.
                            mgf.SetValue(7, i + 1, ActDataC.katka.FiU[i] / Math.PI * 180.0);
                            mgf.SetValue(8, i + 1, ActDataC.katka.FhI[i]);
                            mgf.SetValue(9, i + 1, ActDataC.katka.FiI[i] / Math.PI * 180.0);
                            // Bit i of s and of t gives the state of channel i. The "$0"/"$1"
                            // markers are passed to the grid instead of text.
                            mgf.SetValue(10, i + 1, ((ActDataC.katka.s & (1 << i)) == 0) ? "$0" : "$1");
                            mgf.SetValue(11, i + 1, ((ActDataC.katka.t & (1 << i)) == 0) ? "$0" : "$1");
                        }
                    }
                }
                else
                {
                    // With no digital inputs and no digital outputs, the IO group is hidden and
                    // disabled. If its Tag is a tab page, that page is hidden too.
                    if (LcO_DO.Count == 0 && LcO_DI.Count == 0)
                    {
                        this.groupControl13.Visible = false;
                        this.groupControl13.Enabled = false;
                        if (this.groupControl13.Tag is DevExpress.XtraTab.XtraTabPage) (this.groupControl13.Tag as DevExpress.XtraTab.XtraTabPage).PageVisible = false;
                    }
                    MyGridFunctions IO = this.gcIO.Tag as MyGridFunctions;
                    string strbuf = "";
                    // Digital input states fill column 2 from row 2, one row per input, taken from
                    // bit i of Inputs.
                    ttrow = 2;
                    for (int i = 0; i < LcO_DI.Count; i++)
                    {
                        IO.SetValue(2, ttrow, ((ActDataC.Inputs & (1u << i)) == 0) ? "$0" : "$1");
                        ttrow++;
                    }
                    int cD = 0;
                    // cD counts the counter values that are not NaN, because x == x is false only
                    // for NaN.
                    for (int i = 0; i < LcO_DI.Count; i++)
                    {
                        if (ActDataC.DIc != null && ActDataC.DIc[i] == ActDataC.DIc[i]) cD++;//NaN
                    }

                    // Counters are shown only when the PCu mask selects at least one input and at
                    // least one counter is valid. Two ttrow increments leave a gap between blocks.
                    if (this.PCu > 0 && cD > 0)
                    {
                        ttrow++;
                        ttrow++;
                        for (int i = 0; i < LcO_DI.Count; i++)
                        {
                            if (((PCu & (1 << i)) != 0) && ActDataC.DIc != null && ActDataC.DIc[i] == ActDataC.DIc[i])
                            {
                                string u2 = "";
                                float r = ActDataC.DIc[i];
                                // Large counts are scaled to keep the fixed-width text short. For
                                // example r = 2.5e11 is above 1e10 but not 1e13, so it is divided
                                // by 1000 and shown as "0250000000.0 k" followed by the unit in
                                // LcO_DI_PCu[i].
                                if (r > 1e16)
                                {
                                    r /= 1e9F; u2 = "G";
                                }
                                else if (r > 1e13)
                                {
                                    r /= 1e6F; u2 = "M";
                                }
                                else if (r > 1e10)
                                {
                                    r /= 1000; u2 = "k";
                                }
                                // The "0000000000.0" format pads the integer part to ten digits
                                // with leading zeros.
                                IO.SetValue(2, ttrow, r.ToString("0000000000.0") + " " + u2 + LcO_DI_PCu[i]);
                                ttrow++;
                            }
                        }
                    }

                    // FCu selects the inputs whose value is shown after another two-row gap. A NaN
                    // or infinite value shows "- " with only the unit.
                    if (this.FCu > 0)
                    {
                        ttrow++;
                        ttrow++;
                        for (int i = 0; i < LcO_DI.Count; i++)
                        {
                            if (((this.FCu & (1u << i)) != 0) && ActDataC.DIv != null)
                            {
                                string prefix3 = "";
                                if (float.IsInfinity(ActDataC.DIv[i]) || float.IsNaN(ActDataC.DIv[i]))
                                {
                                    strbuf = "- " + LcO_DI_FCu[i];
                                }
                                else strbuf = Zapamatuj.FloatToString(ActDataC.DIv[i], 3, ref prefix3) + " " + prefix3 + LcO_DI_FCu[i];
                                IO.SetValue(2, ttrow, strbuf);
                                ttrow++;
                            }
                        }
                    }
                    // Output states go to column 5 from row 2, one row per output, taken from bit
                    // i of Outputs.
                    ttrow = 2;
                    for (int i = 0; i < LcO_DO.Count; i++)
                    {
                        IO.SetValue(5, ttrow, ((ActDataC.Outputs & (ulong)(1u << i)) == 0) ? "$0" : "$1");
                        ttrow++;
                    }
                    // LED states come from the top bits of the low 32 bits of Outputs: LED 0 reads
                    // bit 31 (mask 0x80000000), LED 1 reads bit 30, and so on.
                    if (LcO_LED.Count > 0)
                    {
                        // With no output rows, LEDs start at row 2. Otherwise they follow the
                        // outputs after a two-row gap.
                        if (LcO_DO.Count == 0) ttrow = 2;
                        else
                        {
                            ttrow++;
                            ttrow++;
                        }
                        for (int i = 0; i < LcO_LED.Count; i++)
                        {
                            IO.SetValue(5, ttrow, (((int)ActDataC.Outputs & (int)(0x80000000u >> i)) == 0) ? "$0" : "$1");
                            ttrow++;
                        }
                    }
                    // Column 8 holds, in order, analog inputs, analog outputs, hour meters, RCM
                    // channel data and MINI_BaX sensor readings. Every later group adds a two-row
                    // gap only when rows above it are already used.
                    ttrow = 2;
                    for (int i = 0; i < LcO_AI.Count; i++)
                    {
                        // AIu is a bit mask. An input whose bit is clear gets no row at all, so
                        // the rows move up.
                        if ((this.AIu & (1 << i)) != 0)
                        {
                            try
                            {
                                strbuf = "";
                                // Values of 1 or more get 3 digits; smaller ones get 6, so 0.0042
                                // keeps its significant digits. The unit text from LcO_AIu is
                                // appended.
                                strbuf = QUADETORConvert.DoubleToString(ActDataC.AI[i], ActDataC.AI[i] >= 1 ? 3 : 6) + LcO_AIu[i];
                                IO.SetValue(8, ttrow, strbuf);
                            }
                            catch (Exception ex) { Zapamatuj.LogException(ex); }
                            // The row advances even when formatting failed, so later rows keep
                            // their places.
                            ttrow++;
                        }
                    }
                    // Any enabled analog output adds the two-row gap, even when no analog input
                    // row was written.
                    if (AOu != 0)
                    {
                        ttrow++;
                        ttrow++;
                    }
                    for (int i = 0; i < LcO_AO.Count; i++)
                    {
                        if ((this.AOu & (1 << i)) != 0)
                        {
                            try
                            {
                                string prefix2 = "";
                                // Analog outputs are formatted with a magnitude prefix and always
                                // labelled mA.
                                strbuf = Zapamatuj.FloatToString(ActDataC.AO[i], 3, ref prefix2) + " " + prefix2 + "[mA]";
                                IO.SetValue(8, ttrow, strbuf);
                            }
                            catch (Exception ex) { Zapamatuj.LogException(ex); }
                            ttrow++;
                        }
                    }
                    // Hour meters are selected by the HMu mask over LcO_HMn.
                    if (this.HMu != 0)
                    {
                        if (ttrow != 2)
                        {
                            ttrow++;
                            ttrow++;
                        }
                        for (int i = 0; i < LcO_HMn.Count; i++)
                        {
                            if ((HMu & (1 << i)) != 0)
                            {
                                try
                                {
                                    // HMup is in seconds. min is whole minutes; h becomes minutes
                                    // within the hour and d whole hours. For example 9000 s gives
                                    // min 150, h 30, d 2, shown "02:30".
                                    int min = ((int)ActDataC.HMup[i]) / 60;
                                    int h = min % 60;
                                    int d = min / 60;
                                    // From 1000 hours on, the text switches to days.hours. For
                                    // example 3,600,000 s gives d = 1000, dw = 41, remaining d =
                                    // 16, shown "41.16".
                                    if (d >= 1000)
                                    {
                                        int dw = d / 24;
                                        d -= dw * 24;
                                        strbuf = dw.ToString() + "." + d.ToString("00") + " / ";
                                    }
                                    else strbuf = d.ToString("00") + ":" + h.ToString("00") + " / ";
                                    // The down counter is formatted the same way and appended
                                    // after " / ".
                                    min = ((int)ActDataC.HMdown[i]) / 60;
                                    h = min % 60;
                                    d = min / 60;
                                    if (d >= 1000)
                                    {
                                        int dw = d / 24;
                                        d -= dw * 24;
                                        strbuf += dw.ToString() + "." + d.ToString("00");
                                    }
                                    else strbuf += d.ToString("00") + ":" + h.ToString("00");
                                    strbuf += " [d.h:m]";
                                    // The state is inferred from which counter moved since the
                                    // last pass: a changed up counter sets HMactive, and a changed
                                    // down counter clears it. If both moved, the down check runs
                                    // second and wins. A previous value of 0 infers nothing, so
                                    // the first pass keeps the stored state.
                                    if (ActDataC.HMupL[i] != 0 && ActDataC.HMup[i] != ActDataC.HMupL[i]) ActDataC.HMactive[i] = true;
                                    if (ActDataC.HMdownL[i] != 0 && ActDataC.HMdown[i] != ActDataC.HMdownL[i]) ActDataC.HMactive[i] = false;
                                    // The current counters are stored as the previous values for
                                    // the next pass's comparison.
                                    ActDataC.HMupL[i] = ActDataC.HMup[i];
                                    ActDataC.HMdownL[i] = ActDataC.HMdown[i];
                                    if (!ActDataC.HMactive[i]) strbuf += "$0";
                                    else strbuf += "$1";
                                    IO.SetValue(8, ttrow, strbuf);
                                }
                                catch (Exception ex) { Zapamatuj.LogException(ex); }
                                // Each meter always takes two rows, value and count, whether or
                                // not either write succeeded.
                                ttrow++;
                                try
                                {
                                    if (ActDataC.HMcnt != null) IO.SetValue(8, ttrow, ActDataC.HMcnt[i].ToString());
                                }
                                catch (Exception ex) { Zapamatuj.LogException(ex); }
                                ttrow++;
                                // From IO_Version 5 on, each meter has three more timestamp rows.
                                // The counter still advances by three when HMtonf is null, keeping
                                // the layout fixed.
                                if (IO_Version >= 5)
                                {
                                    try
                                    {
                                        if (ActDataC.HMtonf != null)
                                        {
                                            IO.SetValue(8, ttrow, Zapamatuj.DateTimeToString(ActDataC.HMtonf[i], "---", ""));
                                            IO.SetValue(8, ttrow + 1, Zapamatuj.DateTimeToString(ActDataC.HMtonl[i], "---", ""));
                                            IO.SetValue(8, ttrow + 2, Zapamatuj.DateTimeToString(ActDataC.HMtoffl[i], "---", ""));
                                        }
                                    } catch {}
                                    ttrow++;
                                    ttrow++;
                                    ttrow++;
                                }
                            }
                        }
                    }
                    // The gap before the RCM rows is added only when AIu is not positive or AOu is
                    // set, and only if rows are already in use.
                    if (this.RCMu != 0)
                    {
                        if (this.AIu <= 0 || this.AOu != 0)
                            if (ttrow != 2)
                            {
                                ttrow++;
                                ttrow++;
                            }
                        try
                        {
                            for (int i = 0; i < ActDataC.RCMch.Length; i++)
                            {
                                if ((RCMu & (1 << i)) != 0)
                                {
                                    // NaN minima and maxima are skipped, but their row is still
                                    // used. The timestamp is multiplied by 1000 before being
                                    // passed to milisecondsToTime, then shown in local time as
                                    // dd.MM.yy HH:mm.
                                    if (ActDataC.RCMmin[i] == ActDataC.RCMmin[i]) IO.SetValue(8, ttrow, QUADETORConvert.DoubleToString(ActDataC.RCMmin[i], GridFunctions.Digits) + " (" + QUADETORTime.milisecondsToTime(ActDataC.RCMtimemin[i] * 1000ul).ToLocalTime().ToString("dd.MM.yy HH:mm") + ")");
                                    ttrow++;
                                    if (ActDataC.RCMmax[i] == ActDataC.RCMmax[i]) IO.SetValue(8, ttrow, QUADETORConvert.DoubleToString(ActDataC.RCMmax[i], GridFunctions.Digits) + " (" + QUADETORTime.milisecondsToTime(ActDataC.RCMtimemax[i] * 1000ul).ToLocalTime().ToString("dd.MM.yy HH:mm") + ")");
                                    ttrow++;
                                    // Third row per channel: how many minimum and maximum events
                                    // were counted, shown as "min/max".
                                    IO.SetValue(8, ttrow, ActDataC.RCMcntmin[i].ToString() + "/" + ActDataC.RCMcntmax[i].ToString());
                                    ttrow++;
                                }
                            }
                        }
                        catch { }
                    }
                    #region VSTUPY - NAPETI, TEPLOTA
                    // MINI_BaX devices add their temperature sensor readings, plus humidity when
                    // present, below the other column-8 data.
                    if (devM.ident.Identifycation.isDeviceType(EDeviceType.MINI_BaX))
                    {
                        if (ttrow != 2)
                        {
                            ttrow++;
                            ttrow++;
                        }
                        string prefix2 = "";
                        string strbuf2 = "";
                        strbuf2 = Zapamatuj.FloatToString(ActDataC.Analog, 3, ref prefix2, "°C");
                        // The prefix and °C are appended only when the formatter returned text.
                        if (!string.IsNullOrEmpty(strbuf2)) strbuf2 += " " + prefix2 + "°C";
                        IO.SetValue(8, ttrow, strbuf2);
                        ttrow++;
                        if (devM.ident.Identifycation.isDeviceType(EDeviceType.MINI_BaXv2))
                        {
                            strbuf2 = Zapamatuj.FloatToString(ActDataC.Analog2, 3, ref prefix2, "°C");
                            // For the second sensor and for humidity, the "- -" placeholder is
                            // also left without a unit.
                            if (!string.IsNullOrEmpty(strbuf2) && strbuf2 != "- -") strbuf2 += " " + prefix2 + "°C";
                            IO.SetValue(8, ttrow, strbuf2);
                            ttrow++;
                        }
                        // Humidity of negative infinity means no sensor, so no row is used.
                        if (!float.IsNegativeInfinity(ActDataC.RH))
                        {
                            strbuf2 = Zapamatuj.FloatToString(ActDataC.RH, 3, ref prefix2, "%");
                            if (!string.IsNullOrEmpty(strbuf2) && strbuf2 != "- -") strbuf2 += " " + prefix2 + "%";
                            IO.SetValue(8, ttrow, strbuf2);
                            ttrow++;
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Zapamatuj.LogException(ex);
            }
            #endregion
            #region ruzna data
            ttrow = 1;
            // The statistics grid holds voltage rows in column 0 from row 1. The current rows pass
            // 9, and the visibility loop below places them at rows 10 to 17.
            if (!Add4Phases("Urms [V]", 0, true, this.gridControlTT3, 0, ref ttrow, ActDataC.uRMS, ofU)) ttrow--;
            if (!Add4Phases("Udc [V]", 0, true, this.gridControlTT3, 0, ref ttrow, ActDataC.Uavg, ofU)) ttrow--;
            if (!Add4Phases("Uac [V]", 0, true, this.gridControlTT3, 0, ref ttrow, ActDataC.Ustd, ofU)) ttrow--;
            if (!Add4Phases("Upeak- [V]", 0, true, this.gridControlTT3, 0, ref ttrow, ActDataC.Umin, ofU)) ttrow--;
            if (!Add4Phases("Upeak+ [V]", 0, true, this.gridControlTT3, 0, ref ttrow, ActDataC.Umax, ofU)) ttrow--;
            // Only the voltage block decides whether the statistics group is visible: it is shown
            // when at least one voltage row was kept.
            bool elabExp = ttrow > 1;
            ttrow = 1;
            if (!Add4Phases("Irms [A]", 4, true, this.gridControlTT3, 9, ref ttrow, ActDataC.iRMS, ofI)) ttrow--;
            if (!Add4Phases("Idc [A]", 4, true, this.gridControlTT3, 9, ref ttrow, ActDataC.Iavg, ofI)) ttrow--;
            if (!Add4Phases("Iac [A]", 4, true, this.gridControlTT3, 9, ref ttrow, ActDataC.Istd, ofI)) ttrow--;
            if (!Add4Phases("Ipeak- [A]", 4, true, this.gridControlTT3, 9, ref ttrow, ActDataC.Imin, ofI)) ttrow--;
            if (!Add4Phases("Ipeak+ [A]", 4, true, this.gridControlTT3, 9, ref ttrow, ActDataC.Imax, ofI)) ttrow--;

            // Both eight-row blocks follow the same phase buttons.
            for (int i = 0; i < 8; i++)
            {
                gridControlTT3.TT_Rows[i + 1].Visible = this.actPanel.bPhase[i].Checked;
                gridControlTT3.TT_Rows[i + 9 + 1].Visible = this.actPanel.bPhase[i].Checked;
            }
            gridControlTT3.TT_Refresh();

            this.groupControl12.Visible = elabExp;
            this.groupControl12.Enabled = elabExp;

            if (this.groupControl12.Tag is DevExpress.XtraTab.XtraTabPage) (this.groupControl12.Tag as DevExpress.XtraTab.XtraTabPage).PageVisible = elabExp;
            ttrow = 1;
            // The power grid has two blocks from row 1, passed 0 and 10. One holds active,
            // reactive, apparent, distortion and dQ power; the other holds PF, cos φ, fundamental
            // powers and the rlQ/rcQ values.
            SetData(this.gridControlTT2, 0, ref ttrow, ActDataC.pwr);
            SetData(this.gridControlTT2, 0, ref ttrow, ActDataC.var);
            SetData(this.gridControlTT2, 0, ref ttrow, ActDataC.S);
            SetData(this.gridControlTT2, 0, ref ttrow, ActDataC.D);
            SetData(this.gridControlTT2, 0, ref ttrow, ActDataC.dQ);
            ttrow = 1;
            SetData(this.gridControlTT2, 10, ref ttrow, ActDataC.PF);
            SetData(this.gridControlTT2, 10, ref ttrow, this.GetCosFi());
            SetData(this.gridControlTT2, 10, ref ttrow, ActDataC.pwrfh);
            SetData(this.gridControlTT2, 10, ref ttrow, ActDataC.varfh);
            SetData(this.gridControlTT2, 10, ref ttrow, ActDataC.rlQ);
            SetData(this.gridControlTT2, 10, ref ttrow, ActDataC.rcQ);
            // This loop reads nine phase buttons (indices 0 to 8) for rows 1–9 and 11–19, one more
            // than the other grids use.
            for (int i = 0; i < 9; i++)
            {
                gridControlTT2.TT_Rows[i + 1].Visible = this.actPanel.bPhase[i].Checked;
                gridControlTT2.TT_Rows[i + 11].Visible = this.actPanel.bPhase[i].Checked;
            }
            gridControlTT2.TT_Refresh();
            // The power group is shown only if some pwr element is not the negative-infinity
            // marker and the power grid's row 0 is visible.
            elabExp = false;
            for (int i = 0; i < ActDataC.pwr.Length; i++)
            {
                if (ActDataC.pwr[i] != float.NegativeInfinity) elabExp = true;
            }
            elabExp &= gridControlTT2.TT_Rows[0].Visible;
            this.groupControl3.Visible = elabExp;
            this.groupControl3.Enabled = elabExp;
            if (this.groupControl3.Tag is DevExpress.XtraTab.XtraTabPage) (this.groupControl3.Tag as DevExpress.XtraTab.XtraTabPage).PageVisible = elabExp;
            // With no power data, EL is cleared and the energy and average-power groups are hidden
            // as well. This method never shows them again.
            if (!elabExp)
            {
                ActDataC.EL = null;
                this.groupControl11.Visible = elabExp;
                this.groupControl11.Enabled = elabExp;
                if (this.groupControl11.Tag is DevExpress.XtraTab.XtraTabPage) (this.groupControl11.Tag as DevExpress.XtraTab.XtraTabPage).PageVisible = elabExp;

                this.gcPavg.Visible = elabExp;
                this.gcPavg.Enabled = elabExp;
                if (this.gcPavg.Tag is DevExpress.XtraTab.XtraTabPage) (this.gcPavg.Tag as DevExpress.XtraTab.XtraTabPage).PageVisible = elabExp;

                this.gcPavgFix.Visible = elabExp;
                this.gcPavgFix.Enabled = elabExp;
                if (this.gcPavgFix.Tag is DevExpress.XtraTab.XtraTabPage) (this.gcPavgFix.Tag as DevExpress.XtraTab.XtraTabPage).PageVisible = elabExp;
            }
            #endregion
            #region GRAF VLN
            // The current visibility of each curve is saved by its label; a gray label font means
            // the user hid that curve. Labels in pane 0 must be unique, because Dictionary.Add
            // throws on a repeated key and nothing here catches it.
            Dictionary<string, bool> gl = new Dictionary<string, bool>();
            foreach (var item in this.grafWave1.MasterPane.PaneList[0].CurveList)
            {
                gl.Add(item.Label.Text, !(item.Label.FontSpec != null && item.Label.FontSpec.FontColor == Color.Gray));
            }
            // Both panes are emptied and rebuilt on every pass. The saved visibility is applied
            // again afterwards.
            this.grafWave1.MasterPane.PaneList[0].CurveList.Clear();
            this.grafWave1.MasterPane.PaneList[1].CurveList.Clear();
            if (ActDataC.PomocnaData)
            {
                // Auxiliary channels are split in half. When PomocnaDataGraphs is 2, the second
                // half goes to pane 1. Colours repeat with period half (at least 1). For example,
                // 6 channels in 2 graphs put channels 0–2 in pane 0 and 3–5 in pane 1, both sets
                // coloured colGraphs[0..2].
                int PomocnaDataCount = ActDataC.PomocnaDataChannels;
                int half = PomocnaDataCount / 2;
                int o = 0;
                for (int i = 0; i < PomocnaDataCount; ++i)
                {
                    if (i == half && ActDataC.PomocnaDataGraphs == 2)
                        o = 1;
                    this.PridejPomocnaData(ActDataC.pomocnaDataN[i], ActDataC.pomocnaData2[i], o, colGraphs[i % Math.Max(half, 1)]);
                }
                // If no curve landed in the second pane, the pane visibility is switched so that
                // the empty pane is not shown.
                if (this.grafWave1.MasterPane.PaneList[1].CurveList.Count == 0)
                    this.grafWave1.SetPanesVisibility(true, false);
            }
            else
            {
                #region Pridani vln

                // F3 selects line-to-line labels for the three voltage channels and leaves out
                // channel 3. Voltages go to pane 0 and currents (channels 4 to 7) to pane 1, each
                // added only if its phase button is checked.
                if (ActDataC.F3)
                {
                    if (this.actPanel.bPhase[0].Checked) this.PridejVlnu("U12", 0, 0, Color.Red);
                    if (this.actPanel.bPhase[1].Checked) this.PridejVlnu("U23", 1, 0, Color.Green);
                    if (this.actPanel.bPhase[2].Checked) this.PridejVlnu("U31", 2, 0, Color.Blue);
                }
                else
                {
                    if (this.actPanel.bPhase[0].Checked) this.PridejVlnu("U1", 0, 0, Color.Red);
                    if (this.actPanel.bPhase[1].Checked) this.PridejVlnu("U2", 1, 0, Color.Green);
                    if (this.actPanel.bPhase[2].Checked) this.PridejVlnu("U3", 2, 0, Color.Blue);
                    if (this.actPanel.bPhase[3].Checked) this.PridejVlnu("U4", 3, 0, Color.Cyan);
                }
                if (this.actPanel.bPhase[0].Checked) this.PridejVlnu("I1", 4, 1, Color.Red);
                if (this.actPanel.bPhase[1].Checked) this.PridejVlnu("I2", 5, 1, Color.Green);
                if (this.actPanel.bPhase[2].Checked) this.PridejVlnu("I3", 6, 1, Color.Blue);
                if (this.actPanel.bPhase[3].Checked) this.PridejVlnu("I4", 7, 1, Color.Cyan);
                #endregion
            }
            // Saved visibility is applied again by label, so a curve the user hid stays hidden
            // after the rebuild.
            foreach (var item in gl) this.grafWave1.SetCurveVisibility(item.Value, item.Key);

            // Axes are recalculated and limited before the control is invalidated. UpdateGraf runs
            // after the waveform is complete.
            this.grafWave1.AxisChange();
            this.grafWave1.limitScale();
            this.grafWave1.Invalidate();
            UpdateGraf();
            #endregion
            #region GRAF FASOROVY DIAGRAM 
            bool[] showPhase = new bool[8];
            {
                // Each phasor is a PointF with the angle in degrees as X and the magnitude as Y,
                // for eight voltage and eight current channels.
                PointF[] Frinfo = new PointF[8];
                PointF[] Irinfo = new PointF[8];
                for (int i = 0; i < 8; i++)
                {
                    showPhase[i] = this.actPanel.bPhase[i].Checked;
                    Frinfo[i] = new PointF((float)(ActDataC.FiU[i] / Math.PI * 180), ActDataC.Uf[i]);
                    Irinfo[i] = new PointF((float)(ActDataC.FiI[i] / Math.PI * 180), ActDataC.If[i]);
                }

                // For F3, the first three voltage magnitudes are replaced by line-to-line values
                // and both arrays are cut to three phasors, labelled 12/23/31.
                if (ActDataC.F3)
                {
                    Frinfo[0].Y = ActDataC.uLL[0];
                    Frinfo[1].Y = ActDataC.uLL[1];
                    Frinfo[2].Y = ActDataC.uLL[2];
                    Array.Resize<PointF>(ref Frinfo, 3);
                    Array.Resize<PointF>(ref Irinfo, 3);
                    this.phasorDiagram1.setPhasorDiagram(
                        Frinfo,
                        Irinfo,
                        showPhase,
                        new string[] { "12", "23", "31", "4" }, new string[] { "1", "2", "3", "4" },
                        true);
                }
                else
                {
                    this.phasorDiagram1.setPhasorDiagram(
                        Frinfo,
                        Irinfo,
                        showPhase,
                        new string[] { "1", "2", "3", "4", "5", "6", "7", "8" },
                        false);
                }
                this.phasorDiagram1.SetPhaseOrder(ActDataC.PhaseOrder);
            }
            #endregion
            #region ROZLOZENI GRAFICKEHO ZOBRAZENI HARMONIC
            {
                float[][] u = (barCheckHarmonics.Checked & barCheckU.Checked) ? ActDataC.HsgU : null,
                    i = (barCheckHarmonics.Checked & barCheckI.Checked) ? ActDataC.HsgI : null,
                    fi = (barCheckAngle.Checked) ? ActDataC.FiHsgUI : null,
                    iu = (barCheckInterharmonics.Checked & barCheckU.Checked) ? ActDataC.IHsgU : null,
                    ii = (barCheckInterharmonics.Checked & barCheckI.Checked) ? ActDataC.IHsgI : null;
                // vh is a null placeholder for the last two ref arguments. Only the angle call
                // gets the voltage and current arrays there.
                float[][] vh = null;
                this.RoundHarmonics(ref u, 3, 0.02f, ref vh, ref vh);
                this.RoundHarmonics(ref i, 4, 0.0001f, ref vh, ref vh);
                this.RoundHarmonics(ref fi, 3, 0.001f, ref u, ref i);
                this.RoundHarmonics(ref iu, 3, 0.02f, ref vh, ref vh);
                this.RoundHarmonics(ref ii, 4, 0.0001f, ref vh, ref vh);
                // For DataLogMultiHarm4Rog3, the fourth voltage channel is set to null before
                // display.
                if (u != null && devM.DeviceConnected.isDeviceType(EDeviceType.DataLogMultiHarm4Rog3))
                {
                    u[3] = null;
                }
                this.harmonicsTable1.setData(u, i, fi, iu, ii, showPhase, null, barCheckEven.Checked, barCheckOdd.Checked, barCheckPercent.Checked, new string[] { "1", "2", "3", "4", "5", "6", "7", "8" });
                bool percent = this.barCheckPercent.Checked;
                // The reference value for each channel is its element 0, used for the percent
                // display. Channels that are missing or empty keep NaN; at most eight are read.
                float[] fU = new float[] { float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN };
                float[] fI = new float[] { float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN };
                if (u != null) for (int i2 = 0; i2 < 8; ++i2)
                    {
                        if (u.Length <= i2) break;
                        if (u[i2] != null && u[i2].Length > 0) fU[i2] = u[i2][0];
                    }
                if (i != null) for (int i2 = 0; i2 < 8; ++i2)
                    {
                        if (i.Length <= i2) break;
                        if (i[i2] != null && i[i2].Length > 0) fI[i2] = i[i2][0];
                    }
                this.harmonicGraf_U.SetData("", u, "Uh", fU);
                this.harmonicGraf_U.BarsDraw(showPhase, percent, barCheckEven.Checked, barCheckOdd.Checked);
                this.harmonicGraf_I.SetData("", i, "Ih", fI);
                this.harmonicGraf_I.BarsDraw(showPhase, percent, barCheckEven.Checked, barCheckOdd.Checked);
                this.harmonicGraf_iU.SetData("", iu, "Uh", fU);
                this.harmonicGraf_iU.BarsDraw(showPhase, percent, barCheckEven.Checked, barCheckOdd.Checked);
                this.harmonicGraf_iI.SetData("", ii, "Ih", fI);
                this.harmonicGraf_iI.BarsDraw(showPhase, percent, barCheckEven.Checked, barCheckOdd.Checked);
                // The angle graph gets a fixed reference of 100 for four channels and is always
                // drawn without percent.
                this.harmonicGraf_Fi.SetData("", fi, "Fi", new float[] { 100f, 100f, 100f, 100f });
                this.harmonicGraf_Fi.BarsDraw(showPhase, false, barCheckEven.Checked, barCheckOdd.Checked);

                // Each navigation group is shown only if its graph received at least one curve.
                this.navBarGroup_U.Visible = this.harmonicGraf_U.GraphPane.CurveList.Count > 0;
                this.navBarGroup_I.Visible = this.harmonicGraf_I.GraphPane.CurveList.Count > 0;
                this.navBarGroup_iU.Visible = this.harmonicGraf_iU.GraphPane.CurveList.Count > 0;
                this.navBarGroup_iI.Visible = this.harmonicGraf_iI.GraphPane.CurveList.Count > 0;
                this.navBarGroup_Fi.Visible = this.harmonicGraf_Fi.GraphPane.CurveList.Count > 0;
            }
            #endregion
            #region ELMETER
            this.UpdateElmeter();
            #endregion
            #region PFC
            if (ActDataC.PFC != null)
            {
                this.actDataPFCcontrol1.UpdateData(ActDataC.PFC, this.devM);
                // The step table is built only on the first two passes while OutputUpdated is
                // below 2; after that the grid keeps its data.
                if (this.OutputUpdated < 2)
                {
                    this.OutputUpdated++;
                    int rc = devM.DeviceConnected.GetNovarRelayCount();
                    // One row per relay plus a sum row. Times are seconds, shown as whole hours by
                    // integer division: 7250 s shows 2.
                    StepRow[] dataToGrid = new StepRow[rc + 1];
                    uint[] switchNo = ActDataC.cEType.OutputSwitchNo;
                    uint[] switchOnTime = ActDataC.cEType.OutputSwitchOnTime;
                    ulong sumOnTime = 0;
                    ulong sumSwitchNumber = 0;
                    for (int i = 0; i < rc; i++)
                    {
                        // Sums are kept in ulong. The total hours are divided before the cast to
                        // uint, so for example 3 × 4,000,000 s gives 3333 hours.
                        sumOnTime += switchOnTime[i];
                        sumSwitchNumber += switchNo[i];
                        dataToGrid[i] = new StepRow(i, switchNo[i], false, switchOnTime[i] / 3600, false);
                        // Bit 3 of PFC.Info (value 8) replaces every count and time, including the
                        // sum row, with "---".
                        if ((ActDataC.PFC.Info & 8) != 0)
                        {
                            dataToGrid[i].Count = "---";
                            dataToGrid[i].Time = "---";
                        }
                    }
                    // The sum row uses index -1, the name "∑" and a reference to the grid.
                    dataToGrid[rc] = new StepRow(-1, sumSwitchNumber, false, (uint)(sumOnTime / 3600), false);
                    dataToGrid[rc].gc = this.gcOutsInfo;
                    dataToGrid[rc].Name = "∑";
                    if ((ActDataC.PFC.Info & 8) != 0)
                    {
                        dataToGrid[rc].Count = "---";
                        dataToGrid[rc].Time = "---";
                    }
                    this.gcOutsInfo.DataSource = dataToGrid;
                    btnClear.Enabled = true;
                    btnUpdateSIO.Enabled = true;
                }
            }
            #endregion
            #region UPDATE - MM (Modbus Master)
            try
            {
                // Without Modbus-master data the group and its tab page are hidden. The whole
                // block sits in an empty catch, so an error here skips only this grid.
                if (ActDataC.MM == null)
                {
                    this.groupControl14.Visible = false;
                    this.groupControl14.Enabled = false;
                    if (this.groupControl14.Tag is DevExpress.XtraTab.XtraTabPage) (this.groupControl14.Tag as DevExpress.XtraTab.XtraTabPage).PageVisible = false;
                }
                else if (ActDataC.MM != null && ActDataC.MM.List.Count > 0)
                {
                    MyGridFunctions mm = this.gcMM.Tag as MyGridFunctions;
                    for (int i = 0; i < ActDataC.MM.List.Count; i++)
                    {
                        // Each slave has a column at i * 2 + 1 with its status in row 1. ErrRepply
                        // of -1 means no status; otherwise bit i of NoRepply or ErrRepply marks a
                        // fault, and NoRepply is checked first.
                        string buff = "N/A";
                        if (ActDataC.MM.ErrRepply == -1)
                        {
                            buff = "N/A";
                        }
                        else if ((ActDataC.MM.NoRepply & (1 << i)) == 0 && (ActDataC.MM.ErrRepply & (1 << i)) == 0)
                        {
                            buff = "OK";
                        }
                        else if ((ActDataC.MM.NoRepply & (1 << i)) != 0)
                        {
                            buff = "$CRED$No response";
                        }
                        else if ((ActDataC.MM.ErrRepply & (1 << i)) != 0)
                        {
                            buff = "$CRED$Invalid regist.";
                        }
                        mm.SetValue(i * 2 + 1, 1, buff);
                        // Raw values are decoded through cs_mm into typed items. Item d is written
                        // to row 3 + d.
                        this.cs_mm.SetData(this.cs_mm.listAct[i], ActDataC.MM.List[i].values.ToArray());
                        for (int d = 0; d < this.cs_mm.listAct[i].data.Count; d++)
                        {
                            Aset.Item item = this.cs_mm.listAct[i].data[d];
                            // A null item or a NaN float shows "- -".
                            if (item.val == null || (item.val is float && (float)item.val != (float)item.val))
                            {
                                mm.SetValue(i * 2 + 1, 3 + d, "- -");
                            }
                            else
                            {

                                // DateTime.MinValue shows "- -"; other dates show in local time in
                                // long "F" form.
                                if (item.val is DateTime)
                                    mm.SetValue(i * 2 + 1, 3 + d, ((DateTime)item.val == DateTime.MinValue) ? "- -" : ((DateTime)item.val).ToLocalTime().ToString("F"));
                                if (item.val is float)
                                {
                                    float z = (float)item.val;
                                    // Whole floats are passed as numbers, so 12.0 is given as 12;
                                    // fractional ones such as 12.345 are formatted with
                                    // GridFunctions.Digits.
                                    if (z == Math.Round(z)) mm.SetValue(i * 2 + 1, 3 + d, z);
                                    else mm.SetValue(i * 2 + 1, 3 + d, QUADETORConvert.DoubleToString(z, GridFunctions.Digits));
                                }
                                if (item.val is bool) mm.SetValue(i * 2 + 1, 3 + d, ((bool)item.val) ? "$1" : "$0");
                            }
                        }
                    }
                }
            }
            catch { }
            #endregion
            #region UPDATE - Hist
            try
            {
                // Without histogram data the group is hidden. Otherwise Redraw is consumed here,
                // so histograms are rebuilt only when new data is flagged.
                if (ActDataC.Hist == null)
                {
                    this.gcHist.Visible = false;
                    this.gcHist.Enabled = false;
                    if (this.gcHist.Tag is DevExpress.XtraTab.XtraTabPage) (this.gcHist.Tag as DevExpress.XtraTab.XtraTabPage).PageVisible = false;
                }
                else if (ActDataC.Hist.Redraw)
                {
                    ActDataC.Hist.Redraw = false;
                    // In each call, max − min divided by the third number gives a round step: 48
                    // for 206–254 V gives 1 V, 46 for 19.7–24.3 gives 0.1, 26 for ±130 gives 10,
                    // and 21 for −50 to 55 gives 5.
                    this.UpdateHist(gHistUNN, "U1 [V]", 206, 254, 48, ActDataC.Hist.UNN, 0);
                    this.UpdateHist(gHistUNN, "U2 [V]", 206, 254, 48, ActDataC.Hist.UNN, 1);
                    this.UpdateHist(gHistUNN, "U3 [V]", 206, 254, 48, ActDataC.Hist.UNN, 2);

                    this.UpdateHist(gHistUVN, "UVN [kV]", 19.7f, 24.3f, 46, ActDataC.Hist.UVN, 0);

                    this.UpdateHist(gHistI, "I1 [%]", 0, 130, 13, ActDataC.Hist.I, 0);
                    this.UpdateHist(gHistI, "I2 [%]", 0, 130, 13, ActDataC.Hist.I, 1);
                    this.UpdateHist(gHistI, "I3 [%]", 0, 130, 13, ActDataC.Hist.I, 2);

                    this.UpdateHist(gHistIM, "Imax1 [%]", 0, 140, 14, ActDataC.Hist.IM, 0);
                    this.UpdateHist(gHistIM, "Imax2 [%]", 0, 140, 14, ActDataC.Hist.IM, 1);
                    this.UpdateHist(gHistIM, "Imax3 [%]", 0, 140, 14, ActDataC.Hist.IM, 2);

                    this.UpdateHist(gHistP, "P1 [%]", -130, 130, 26, ActDataC.Hist.P, 0);
                    this.UpdateHist(gHistP, "P2 [%]", -130, 130, 26, ActDataC.Hist.P, 1);
                    this.UpdateHist(gHistP, "P3 [%]", -130, 130, 26, ActDataC.Hist.P, 2);
                    this.UpdateHist(gHistP, "3P [%]", -130, 130, 26, ActDataC.Hist.P, 3);

                    this.UpdateHist(gHistQ, "Q1 [%]", -50, 55, 21, ActDataC.Hist.Q, 0);
                    this.UpdateHist(gHistQ, "Q2 [%]", -50, 55, 21, ActDataC.Hist.Q, 1);
                    this.UpdateHist(gHistQ, "Q3 [%]", -50, 55, 21, ActDataC.Hist.Q, 2);
                    this.UpdateHist(gHistQ, "3Q [%]", -50, 55, 21, ActDataC.Hist.Q, 3);


                    // The min/max table shows the clear count at column 2, row 0. Minima go in
                    // column 1 and maxima in column 2, rows 2 to 19, in the same quantity order as
                    // the histograms.
                    MyGridFunctions mm = this.gcHistMin.Tag as MyGridFunctions;


                    mm.SetValue(2, 0, ActDataC.Hist.Cleared.ToString());

                    mm.SetValue(1, 2, NANp(ActDataC.Hist.UNNmin[0]));
                    mm.SetValue(1, 3, NANp(ActDataC.Hist.UNNmin[1]));
                    mm.SetValue(1, 4, NANp(ActDataC.Hist.UNNmin[2]));

                    mm.SetValue(1, 5, NANp(ActDataC.Hist.UVNmin[0]));

                    mm.SetValue(1, 6, NANp(ActDataC.Hist.Imin[0]));
                    mm.SetValue(1, 7, NANp(ActDataC.Hist.Imin[1]));
                    mm.SetValue(1, 8, NANp(ActDataC.Hist.Imin[2]));

                    mm.SetValue(1, 9, NANp(ActDataC.Hist.IMmin[0]));
                    mm.SetValue(1, 10, NANp(ActDataC.Hist.IMmin[1]));
                    mm.SetValue(1, 11, NANp(ActDataC.Hist.IMmin[2]));

                    mm.SetValue(1, 12, NANp(ActDataC.Hist.Pmin[0]));
                    mm.SetValue(1, 13, NANp(ActDataC.Hist.Pmin[1]));
                    mm.SetValue(1, 14, NANp(ActDataC.Hist.Pmin[2]));
                    mm.SetValue(1, 15, NANp(ActDataC.Hist.Pmin[3]));

                    mm.SetValue(1, 16, NANp(ActDataC.Hist.Qmin[0]));
                    mm.SetValue(1, 17, NANp(ActDataC.Hist.Qmin[1]));
                    mm.SetValue(1, 18, NANp(ActDataC.Hist.Qmin[2]));
                    mm.SetValue(1, 19, NANp(ActDataC.Hist.Qmin[3]));

                    mm.SetValue(2, 2, NANp(ActDataC.Hist.UNNmax[0]));
                    mm.SetValue(2, 3, NANp(ActDataC.Hist.UNNmax[1]));
                    mm.SetValue(2, 4, NANp(ActDataC.Hist.UNNmax[2]));

                    mm.SetValue(2, 5, NANp(ActDataC.Hist.UVNmax[0]));

                    mm.SetValue(2, 6, NANp(ActDataC.Hist.Imax[0]));
                    mm.SetValue(2, 7, NANp(ActDataC.Hist.Imax[1]));
                    mm.SetValue(2, 8, NANp(ActDataC.Hist.Imax[2]));

                    mm.SetValue(2, 9, NANp(ActDataC.Hist.IMmax[0]));
                    mm.SetValue(2, 10, NANp(ActDataC.Hist.IMmax[1]));
                    mm.SetValue(2, 11, NANp(ActDataC.Hist.IMmax[2]));

                    mm.SetValue(2, 12, NANp(ActDataC.Hist.Pmax[0]));
                    mm.SetValue(2, 13, NANp(ActDataC.Hist.Pmax[1]));
                    mm.SetValue(2, 14, NANp(ActDataC.Hist.Pmax[2]));
                    mm.SetValue(2, 15, NANp(ActDataC.Hist.Pmax[3]));

                    mm.SetValue(2, 16, NANp(ActDataC.Hist.Qmax[0]));
                    mm.SetValue(2, 17, NANp(ActDataC.Hist.Qmax[1]));
                    mm.SetValue(2, 18, NANp(ActDataC.Hist.Qmax[2]));
                    mm.SetValue(2, 19, NANp(ActDataC.Hist.Qmax[3]));


                }
            }
            catch { }
            #endregion
            #region UPDATE - UNB
            try
            {
                // This block only hides the UNB group when there is no data; nothing here fills
                // it.
                if (ActDataC.UNB == null)
                {
                    this.gcUNB.Visible = false;
                    this.gcUNB.Enabled = false;
                    if (this.gcUNB.Tag is DevExpress.XtraTab.XtraTabPage) (this.gcUNB.Tag as DevExpress.XtraTab.XtraTabPage).PageVisible = false;
                }
            }
            catch { }
            #endregion
            #region UPDATE - RCM
            // Each remaining block runs its helper only when its data is present.
            if (ActDataC.RCM != null)
            {
                this.UpdateRCM();
            }
            #endregion
            #region UPDATE - Q8
            if (ActDataC.PQ8act != null)
            {
                this.UpdateQ8();
            }
            #endregion
            #region UPDATE - EMI
            if (ActDataC.Emis != null)
            {
                this.UpdateEMI();
            }
            #endregion
            #region UPDATE - 9K
            // Hsg9K is a flag rather than a data object; Update9K runs only when it is set.
            if (ActDataC.Hsg9K)
            {
                this.Update9K();
            }
            #endregion
            #region UPDATE - AVG
            // Averages are updated on every pass, with no presence check.
            this.UpdateAVGvalues();
            #endregion
        }
    }
}
