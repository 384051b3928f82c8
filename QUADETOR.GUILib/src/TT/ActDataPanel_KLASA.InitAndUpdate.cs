using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Types.MM;
using ZedGraph;

namespace QUADETOR.GUILib.TT
{
    /// <summary>
    /// Actual values of class-A analysers (universal config): voltages, currents, powers, waves,
    /// phasors, harmonics, histograms, RCM, Q8, 2-9 kHz, EMI and averages, one tab each.
    /// </summary>
    public partial class ActDataPanel_KLASA : AbstractActDataPanel
    {
        /// <summary>Install values (cType, Fnom) seen at the last configuration change; -1 before the first.</summary>
        int last_ct = -1;
        int last_f = -1;
        /// <summary>Bit masks of the inputs/outputs in use: frequency and pulse counters, analog inputs and outputs, hour meters, RCM.</summary>
        uint FCu;
        int PCu, AIu, AOu, HMu, RCMu;
        int IO_Version;
        /// <summary>How many times the PFC step statistics were filled (twice at most).</summary>
        int OutputUpdated;
        /// <summary>The AVG row focused last and the block/row it stands for.</summary>
        int LastAVGid = -1;
        int AVGbid, AVGrid;
        /// <summary>Which 2-9 kHz quantities and phases are shown.</summary>
        bool k9U = true, k9I = true;
        bool[] k9P = new bool[] { true, true, true };
        /// <summary>Set while the EMI feeder list is filled, so no device command is sent.</summary>
        bool SupresscEMIWave;
        DateTime SupresscEMIWaveT = DateTime.MinValue;
        DevExpress.XtraEditors.ComboBoxEdit cEMIWave;
        /// <summary>The Modbus-master quantities shown in gcMM.</summary>
        ContoSet cs_mm;
        Color[] colGraphs = new Color[] { Color.Red, Color.Green, Color.Blue, Color.Cyan, Color.Magenta, Color.Orange, Color.Brown, Color.Black };
        ActDataPFCcontrol actDataPFCcontrol1 = new ActDataPFCcontrol();

        private QUADETOR.Types.SampleStatusConverter Sampleconverter = new QUADETOR.Types.SampleStatusConverter();

        public ActDataPanel_KLASA()
        {
            InitializeComponent();
        }

        public override void SetSetup(Act_Data.ActDataPanelManaged.TT_SaveSetup setup)
        {
            setup.rPath = "ActData\\KLASA";
            setup.rCustom = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ENVIS\\ActData\\" + "KLASA" + "_ActDataCustom.xml";
        }

        public override void Initialize(DeviceManager devM, Act_Data.ActDataPanelManaged actPanel, SmpActDataC ActDataC)
        {
            try
            {
                base.Initialize(devM, actPanel, ActDataC);
                actPanel.pPhase.Visible = true;
                foreach (GridControlTT g in new[] { gridControlTT1, gridControlTT2, gridControlTT3 })
                {
                    g.TT_Create(40, 20);
                    g.TT_ShowColumnHeaders = false;
                }
                // The power grid (SetData): a column per quantity, a row per phase in ActDataC's power layout, the
                // block of rows 1-9 under the captions of row 0, the block of rows 11-19 under those of row 10.
                string[] q1 = { "P [W]", "Q [var]", "S [VA]", "D [var]", "dQ [var]" }, q2 = { "PF", "cos φ", "Pfh [W]", "Qfh [var]", "rlQ", "rcQ" };
                for (int i = 0; i < q1.Length; i++)
                    gridControlTT2.TT_Rows[0][i + 1].Set(q1[i], -1, false, true);
                for (int i = 0; i < q2.Length; i++)
                    gridControlTT2.TT_Rows[10][i + 1].Set(q2[i], -1, false, true);
                string[] ph = { "L1", "L2", "L3", "N", "3P" };
                for (int i = 0; i < ph.Length; i++)
                {
                    gridControlTT2.TT_Rows[1 + i][0].Set(ph[i], -1, false, true);
                    gridControlTT2.TT_Rows[11 + i][0].Set(ph[i], -1, false, true);
                }
                // The I/O grid: 12 channels of 12 values (ROZ03) or the inputs and outputs, one per row.
                this.gcIO.Tag = new MyGridFunctions(this.gcIO, this.gvIO, 13, 40);
                this.gcHistMin.Tag = new MyGridFunctions(this.gcHistMin, this.gvHistMin, 13, 3);
                // The wave page: U and I panes one above the other, each the full width (GrafWave starts with the I pane
                // at half the width of the row below the U pane).
                this.grafWave1.SetPanesVisibility(true, true);
                InitMM();
                // the blocks a device gives (UpdateD updates them on the same condition)
                if (ActDataC.RCM != null)
                    InitRCM();
                if (ActDataC.PQ8act != null)
                    InitQ8();
                Init9K();
                InitEMI();
            }
            catch (Exception e)
            {
                Zapamatuj.LogException(e);
            }
        }

        public override void UpdateData(SmpActDataC data)
        {
            try
            {
                // UpdateD updates the RCM block itself when the device gives one
                if (this.ActDataC.FunkcniKomunikace)
                    this.UpdateD();
            }
            catch (Exception ex)
            {
                Zapamatuj.LogException(ex);
            }
        }

        /// <summary>The Modbus-master quantities of the config (ModbusMaster group): column 2i+1 per slave, status in row 1, values from row 3.</summary>
        private void InitMM()
        {
            int n1 = devM.uni == null ? -1 : devM.uni.GetConfIC("ModbusMaster");
            if (n1 == -1)
                return;
            Conf mmConf = new Conf(devM.uni, n1);
            cs_mm = new ContoSet(mmConf);
            for (int i = 0; i < mmConf.MTVT_CNT; i++) { cs_mm.list.Add(new Set()); }
            mmConf.FromUni(devM.uni);
            cs_mm.ConfToSet();
            cs_mm.SetToAset();
            int rows = 3;
            foreach (Aset a in cs_mm.listAct)
                rows = Math.Max(rows, 3 + a.data.Count);
            this.gcMM.Tag = new MyGridFunctions(this.gcMM, this.gvMM, 1 + 2 * Math.Max(1, cs_mm.listAct.Count), rows);
        }

        /// <summary>
        /// One row of a per-phase quantity: name in col, phases in the next columns. The row always
        /// advances; false (nothing written) when the quantity is missing or has no value.
        /// </summary>
        private bool Add4Phases(string name, int group, bool GroupHeader, GridControlTT grid, int col, ref int row, float[] values, GridControlTT.TT_cell.DataToDisplayEventHandler handler)
        {
            int r = row++;
            if (values == null || r >= grid.TT_Rows.Count)
                return false;
            bool any = false;
            foreach (float v in values)
                if (v != float.NegativeInfinity)
                    any = true;
            if (!any)
                return false;
            grid.TT_Rows[r][col].Set(name, GroupHeader ? group : -1, GroupHeader, true);
            for (int i = 0; i < values.Length && col + 1 + i < grid.TT_Rows[r].Count; i++)
            {
                GridControlTT.TT_cell cell = grid.TT_Rows[r][col + 1 + i];
                cell.phase = i;
                cell.DataToDisplay = handler;
                cell.Set(values[i] == float.NegativeInfinity ? (object)"" : values[i], group);
            }
            return true;
        }

        /// <summary>
        /// One quantity of the power grid: rows are the phases (1-9 for the block at column 0, 11-19
        /// for the block at column 10), each quantity takes the next column of its block.
        /// </summary>
        private void SetData(GridControlTT grid, int col, ref int row, float[] values)
        {
            int c = row++;
            if (values == null)
                return;
            int first = col == 0 ? 1 : 11;
            for (int i = 0; i < values.Length && first + i < grid.TT_Rows.Count; i++)
            {
                if (c >= grid.TT_Rows[first + i].Count)
                    break;
                grid.TT_Rows[first + i][c].phase = i;
                grid.TT_Rows[first + i][c].Set(values[i] == float.NegativeInfinity ? (object)"" : values[i], 3);
            }
        }

        /// <summary>cos φ per phase from the phase shift of voltage and current.</summary>
        private float[] GetCosFi()
        {
            if (ActDataC.FiU == null || ActDataC.FiI == null)
                return null;
            int n = Math.Min(ActDataC.FiU.Length, ActDataC.FiI.Length);
            float[] ret = new float[n];
            for (int i = 0; i < n; i++)
                ret[i] = (float)Math.Cos(ActDataC.FiU[i] - ActDataC.FiI[i]);
            return ret;
        }

        /// <summary>Adds the sampled wave of channel idx (0-3 voltages, 4-7 currents) to pane.</summary>
        private void PridejVlnu(string name, int idx, int pane, Color color)
        {
            if (ActDataC.waveSamples == null || idx >= ActDataC.waveSamples.Length || ActDataC.waveSamples[idx] == null)
                return;
            float[] w = ActDataC.waveSamples[idx];
            PointPairList pts = new PointPairList();
            for (int i = 0; i < w.Length; i++)
                pts.Add(i, w[i]);
            LineItem li = this.grafWave1.MasterPane.PaneList[pane].AddCurve(name, pts, color, SymbolType.None);
            li.Line.Width = 1.5f;
        }

        /// <summary>Adds one channel of the auxiliary data to pane.</summary>
        private void PridejPomocnaData(string name, float[] data, int pane, Color color)
        {
            if (data == null)
                return;
            PointPairList pts = new PointPairList();
            for (int i = 0; i < data.Length; i++)
                pts.Add(i, data[i]);
            this.grafWave1.MasterPane.PaneList[pane].AddCurve(name, pts, color, SymbolType.None);
        }

        /// <summary>The wave panes share the time axis of the newest data.</summary>
        public void UpdateGraf()
        {
            this.grafWave1.Invalidate();
        }

        /// <summary>
        /// Draws one phase of a histogram: counts of bins from min to max (data[phase] or row phase
        /// of a two-dimensional array), as bars in percent of all counts.
        /// </summary>
        private void UpdateHist(ZedGraphControl g, string name, float min, float max, int bins, Array data, int phase)
        {
            if (data == null)
                return;
            double[] counts = new double[bins];
            double sum = 0;
            for (int b = 0; b < bins; b++)
            {
                object o = null;
                if (data.Rank == 2)
                {
                    if (phase < data.GetLength(0) && b < data.GetLength(1))
                        o = data.GetValue(phase, b);
                }
                else
                {
                    Array row = phase < data.Length ? data.GetValue(phase) as Array : null;
                    if (row != null && b < row.Length)
                        o = row.GetValue(b);
                }
                counts[b] = o == null ? 0 : Convert.ToDouble(o);
                sum += counts[b];
            }
            GraphPane pane = g.GraphPane;
            if (phase == 0)
                pane.CurveList.Clear();
            double[] x = new double[bins];
            double step = (max - min) / bins;
            for (int b = 0; b < bins; b++)
            {
                x[b] = min + step * (b + 0.5);
                counts[b] = sum == 0 ? 0 : counts[b] / sum * 100;
            }
            pane.Title.Text = "";
            pane.YAxis.Title.Text = "%";
            pane.AddBar(name, x, counts, colors3[phase % colors3.Length]);
            g.AxisChange();
            g.Invalidate();
        }

        /// <summary>The EMI grids show what their MyGridFunctions hold.</summary>
        private void UpdateEMI()
        {
            foreach (DevExpress.XtraGrid.GridControl gc in new[] { gcEMI, gcEMIA, gcEMIE })
                gc.RefreshDataSource();
        }

        /// <summary>
        /// The electricity-meter page (groupControl11, dropped with EL when the device gives no powers): the meter tab
        /// takes the counters of the first reading that has them (and the archive's first and last readings), then
        /// each new reading.
        /// </summary>
        private void UpdateElmeter()
        {
            if (ActDataC.EL == null)
                return;
            if (elmeterTabUNI1.ActDataC == null)
                elmeterTabUNI1.InitEL(devM, ActDataC);
            else
                elmeterTabUNI1.UpdateData();
        }

        /// <summary>Shows the focused AVG block's row in the status line of the AVG group.</summary>
        private void UpdateAVGvalues()
        {
            if (ActDataC.AVG == null || ActDataC.AVG.list.Count == 0)
                return;
            if (AVGbid >= ActDataC.AVG.list.Count)
                AVGbid = 0;
            gcPavg.Text = "Pavg " + (AVGbid + 1) + "/" + ActDataC.AVG.list.Count + (AVGrid > 0 ? " [" + AVGrid + "]" : "");
        }

        /// <summary>All harmonic graphs take the scale of the one with the highest bars.</summary>
        public void RefreshScaleByHigh()
        {
            foreach (HarmonicGraf h in new[] { harmonicGraf_U, harmonicGraf_I, harmonicGraf_iU, harmonicGraf_iI, harmonicGraf_Fi })
            {
                h.AxisChange();
                h.Invalidate();
            }
        }

        /// <summary>Rounds every value to presnost decimals in place; values below MinValue (if positive) become 0, and so do values where the voltage is under 0.5 or the current under 0.01 when both are given.</summary>
        private void RoundHarmonics(ref float[][] data, int presnost, float MinValue, ref float[][] dataU, ref float[][] dataI)
        {
            if (data == null)
                return;
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == null)
                    continue;
                for (int j = 0; j < data[i].Length; j++)
                {
                    data[i][j] = (float)Math.Round(data[i][j], presnost);
                    if (MinValue > 0 && (data[i][j] < MinValue))
                        data[i][j] = 0;
                    if (dataU != null && dataI != null && dataU[i] != null && dataI[i] != null && j < dataU[i].Length && j < dataI[i].Length)
                    {
                        if (dataU[i][j] < 0.5f || dataI[i][j] < 0.01f)
                            data[i][j] = 0;
                    }
                }
            }
        }

        private void ofI(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            if ((ActDataC.overfl & (0x10) << (cell.phase)) != 0)
                dataS = "e " + dataS;
        }

        private void ofU(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            if ((ActDataC.overfl & (0x1) << (cell.phase)) != 0)
                dataS = "e " + dataS;
        }

        /// <summary>Flicker severity has two decimals.</summary>
        private void PSTdisp(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            if (isNumber)
                dataS = Number.ToString("0.00");
        }

        /// <summary>Text cells are shown as they are.</summary>
        private void DisplayString(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            dataS = data == null ? "" : data.ToString();
        }

        private void ErrDisplay(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            dataS = (new QUADETOR.Lib.ErrorCodeClass(devM, (int)data)).ToString() + ((ushort)(ActDataC.flags & 0x10) != 0 ? ", freq" : "");
        }

        private void IOtoDisplay(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            dataS = Sampleconverter.ConvertToString(Convert.ToUInt16(data));
        }

        /// <summary>Saves the auxiliary data block (2560 values) to a text file.</summary>
        private void bSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog d = new SaveFileDialog())
            {
                d.Filter = "Text|*.txt";
                if (d.ShowDialog() != DialogResult.OK)
                    return;
                using (StreamWriter w = new StreamWriter(d.FileName))
                    foreach (float f in ActDataC.pomocnaData)
                        w.WriteLine(f.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        /// <summary>A click on the "Clear" cell of a feeder clears its energy counters: the code beside it (column 1+4i) is sent as a reset command.</summary>
        private void gvEMIE_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            object v = this.gvEMIE.GetRowCellValue(e.RowHandle, e.Column);
            if (v == null || v.ToString() != global::Resources.GlobalTR.Clear || e.Column.AbsoluteIndex < 3)
                return;
            object code = this.gvEMIE.GetRowCellValue(e.RowHandle, this.gvEMIE.Columns[e.Column.AbsoluteIndex - 3]);
            uint c;
            if (code == null || !uint.TryParse(code.ToString(), out c))
                return;
            if (AdvancedMessageBox.Show(global::Resources.GlobalTR.Clear + "?", global::Resources.GlobalTR.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                devM.ResetCmd((SmpDevice.SmpResetCodes)c);
        }
    }

    /// <summary>Power-factor controller state in the actual values: the step statistics and status text.</summary>
    public class ActDataPFCcontrol : DevExpress.XtraEditors.XtraUserControl
    {
        DevExpress.XtraEditors.LabelControl lState = new DevExpress.XtraEditors.LabelControl();

        public ActDataPFCcontrol()
        {
            lState.Dock = DockStyle.Top;
            Controls.Add(lState);
        }

        public void UpdateData(object pfc, DeviceManager devM)
        {
            lState.Text = pfc == null ? "" : pfc.ToString();
        }
    }
}
