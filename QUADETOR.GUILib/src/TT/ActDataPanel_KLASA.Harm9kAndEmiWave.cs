/*
 * Fills the 9K harmonic grid and its two bar graphs from the latest device reading, and turns the
 * wave-source combo choice into a device command. Update9K first rebuilds the grid through Init9K
 * when the U/I toggles or phase buttons changed. It then copies 35 bins per phase into local
 * arrays, writes the voltage columns and then the current columns into the grid, and hands the
 * same arrays to the graphs. The combo handler stores the chosen feeder in ActDataC.Emis and sends
 * the matching reset code through devM.
 */
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using DevExpress.XtraRichEdit.Model;
using QUADETOR.Structures.SMP;
using System;
using System.Windows.Forms;
using static QUADETOR.Structures.SMP.SmpActDataC;
using static QUADETOR.Structures.SMP.SmpDevice;

namespace QUADETOR.GUILib.TT
{
    public partial class ActDataPanel_KLASA : AbstractActDataPanel
    {
        void Update9K()
        {
            try
            {
                // Rebuild the grid whenever the U/I choice or phase selection differs from the one
                // it was last built for, so the column layout below matches.
                if (k9U != barCheckU.Checked || k9I != barCheckI.Checked || actPanel.bPhase[0].Checked != k9P[0] || actPanel.bPhase[1].Checked != k9P[1] || actPanel.bPhase[2].Checked != k9P[2])
                    Init9K();
                // The grid's Tag supplies the cell writer; if it is not a MyGridFunctions the cast
                // gives null, the first SetValue throws, and the catch below logs it before any
                // graph is drawn.
                MyGridFunctions gridFunctions = gc9K.Tag as MyGridFunctions;
                float[][] u9k = { new float[35], new float[35], new float[35] };
                float[][] i9k = { new float[35], new float[35], new float[35] };
                // Per-phase flags from the phase buttons, handed to both graphs' BarsDraw.
                bool[] Visible = { actPanel.bPhase[0].Checked, actPanel.bPhase[1].Checked, actPanel.bPhase[2].Checked };
                for (int i = 0; i < 35; i++)
                {
                    // Copy 35 bins starting at source index 10, so each source array needs at
                    // least 45 entries. A missing phase stays all zeros in the graphs.
                    if (ActDataC.HsgU9K[0] != null) u9k[0][i] = ActDataC.HsgU9K[0][i + 10];
                    if (ActDataC.HsgU9K[1] != null) u9k[1][i] = ActDataC.HsgU9K[1][i + 10];
                    if (ActDataC.HsgU9K[2] != null) u9k[2][i] = ActDataC.HsgU9K[2][i + 10];
                    if (ActDataC.HsgI9K[0] != null) i9k[0][i] = ActDataC.HsgI9K[0][i + 10];
                    if (ActDataC.HsgI9K[1] != null) i9k[1][i] = ActDataC.HsgI9K[1][i + 10];
                    if (ActDataC.HsgI9K[2] != null) i9k[2][i] = ActDataC.HsgI9K[2][i + 10];
                }

                int offset = 2;
                for (var i = 0; i < 3; i++)
                {
                    if (barCheckU.Checked && actPanel.bPhase[i].Checked)
                    {
                        for (var j = 0; j < 35; j++)
                        {
                            // The column is still counted when a phase has no data, so the later
                            // columns keep their places.
                            if (ActDataC.HsgU9K[i] != null)
                                gridFunctions.SetValue(2 + j, offset, QUADETOR.Types.QUADETORConvert.DoubleToString(u9k[i][j], GridFunctions.Digits));
                        }
                        offset++;
                    }
                }
                for (var i = 0; i < 3; i++)
                {
                    if (barCheckI.Checked && actPanel.bPhase[i].Checked)
                    {
                        for (var j = 0; j < 35; j++)
                        {
                            if (ActDataC.HsgI9K[i] != null)
                                gridFunctions.SetValue(2 + j, offset, QUADETOR.Types.QUADETORConvert.DoubleToString(i9k[i][j], GridFunctions.Digits));
                        }
                        offset++;
                    }
                }
                // Each graph group follows its toggle, but both graphs get their data even while
                // hidden.
                navBarGroup_9KU.Visible = barCheckU.Checked;
                harmonicGraf_9KU.SetData("", u9k, "Ush", null);
                harmonicGraf_9KU.BarsDraw(Visible, false, true, true);
                navBarGroup_9KI.Visible = barCheckI.Checked;
                harmonicGraf_9KI.SetData("", i9k, "Ish", null);
                // Only the current graph gets a unit set here.
                harmonicGraf_9KI.unit = "A";
                harmonicGraf_9KI.BarsDraw(Visible, false, true, true);
            }
            catch (Exception ex)
            {
                // Any failure, such as a source array shorter than 45 entries, is logged and the
                // rest of the update is skipped.
                QUADETOR.Lib.Zapamatuj.LogException(ex);
            }
        }

        private void cEMIWave_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every exception here, including a null SelectedItem, is swallowed without logging.
            try
            {
                // Return without sending any device command while SupresscEMIWave is set.
                if (SupresscEMIWave)
                    return;
                // With no EMI data or a zero count, no command is sent.
                if (ActDataC.Emis == null)
                    return;
                if (ActDataC.Emis.cnt == 0)
                    return;

                if (cEMIWave.SelectedItem.ToString() == "Master")
                {
                    // Clear the selected feeder before switching the device back to master.
                    ActDataC.Emis.SelectedF = null;
                    devM.ResetCmd(SmpResetCodes.SET_EMI_WAVE0);
                    return;
                }

                // Items that are neither "Master" nor a feeder are ignored.
                if (!(cEMIWave.SelectedItem is EVDARIAIs.Feeder))
                    return;
                EVDARIAIs.Feeder ff = cEMIWave.SelectedItem as EVDARIAIs.Feeder;
                ActDataC.Emis.SelectedF = ff;
                // Stamps the time of this feeder choice in SupresscEMIWaveT.
                SupresscEMIWaveT = System.DateTime.Now;
                // Feeder command code is the base plus Emi.Number*4 plus feeder number. For
                // example, Emi 1, feeder 2 gives SET_EMI_WAVE0 + 6.
                devM.ResetCmd((SmpResetCodes)((uint)SmpResetCodes.SET_EMI_WAVE0 + ff.Emi.Number * 4 + ff.Number));
            }
            catch { }
        }
    }
}
