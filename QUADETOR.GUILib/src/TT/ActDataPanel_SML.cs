/*
 * Shows live measurements from a connected device in two numeric grids and two time graphs. The
 * first grid holds voltages, currents, THD, frequency, temperature and error state; the second
 * holds per-phase and three-phase powers, PF and cos. Initialize runs the base setup and then
 * Init, which lays out every grid cell, binds the display handlers and builds the graph curves
 * through GrafINI. Each UpdateData call, while ActDataC reports working communication, runs
 * UpdateD, which copies the latest dataSML values into the cells, refreshes both grids and adds
 * one timestamped point per curve through UpdateGraf. The ofU, ofI, ofUI and ErrDisplay handlers
 * rewrite a cell's text at display time from the overfl and flags bits of ActDataC.
 */
#pragma warning disable 1591
using System;
using System.Windows.Forms;
using QUADETOR.Types;
using ZedGraph;
using System.IO;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.GUILib.TT.Act_Data;
using Resources;
using System.Drawing;
using System.Drawing.Drawing2D;
using ENVIS.Model;


namespace QUADETOR.GUILib.TT
{
    public partial class ActDataPanel_SML : AbstractActDataPanel
    {
        private int BestFit;

        /// <summary>
        /// Replaces the designer captions with localized text from GlobalTR; groupControl1 keeps
        /// its designer caption "U, I" because it is not touched here.
        /// </summary>
        private void Translate()
        {
            this.groupControl3.Text = GlobalTR.Power;
            this.groupControl8.Text = GlobalTR.Graphs + " U,I";
            this.groupControl9.Text = GlobalTR.Graphs + " P,Q";

            this.xtraTabPage5.Text = GlobalTR.Graphs + " U,I";
            this.xtraTabPage6.Text = GlobalTR.Graphs + " P,Q";
        }

        /// <summary>
        /// Converters used by InputOutputDisplay and IOtoDisplay to turn a 16-bit cell value into
        /// display text.
        /// </summary>
        QUADETOR.Types.InputOutputConverter IOconverter = new Types.InputOutputConverter();
        QUADETOR.Types.SampleStatusConverter Sampleconverter = new SampleStatusConverter();

        public ActDataPanel_SML()
        {
            // InitializeComponent must run first, because Translate writes to the controls it
            // creates.
            InitializeComponent();

            Translate();
        }

        public override void SetSetup(ActDataPanelManaged.TT_SaveSetup setup)
        {
            // rPath is relative and built with the platform separator, e.g. ActData\SML on
            // Windows; rCustom is an absolute XML file path in a fixed subfolder of the current
            // user's local application-data folder.
            setup.rPath = "ActData" + System.IO.Path.DirectorySeparatorChar + "SML";
            setup.rCustom = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + System.IO.Path.DirectorySeparatorChar + "ENVIS" + System.IO.Path.DirectorySeparatorChar + "ActData" + System.IO.Path.DirectorySeparatorChar + "SML_ActDataCustom.xml";
        }

        public override void Initialize(DeviceManager devM, ActDataPanelManaged actPanel, SmpActDataC ActDataC)
        {
            try
            {
                // base.Initialize receives devM, actPanel and ActDataC before Init reads them. If
                // either call throws, the exception is only logged, so the panel can be left with
                // grids only partly set up and no graph curves.
                base.Initialize(devM, actPanel, ActDataC);

                Init();
            }
            catch (Exception ex)
            {
                Zapamatuj.LogException(ex);
            }
        }


        public override void UpdateData(SmpActDataC data)
        {
            try
            {

                // The data argument is not used; cells are filled from ActDataC. While
                // FunkcniKomunikace is false nothing is updated, so the grids keep their last
                // values and the graphs get no point from this path.
                if (ActDataC.FunkcniKomunikace)
                {
                    UpdateD();
                }
            }
            catch (Exception ex)
            {
                Zapamatuj.LogException(ex);
            }
        }

        private void Init()
        {
            actPanel.pPhase.Visible = true;

            // Grid 1 has 8 rows and 6 columns, addressed as TT_Rows[row][column]. Row 0 holds
            // headers, rows 1 to 3 hold phases 1 to 3, row 4 is a blank separator, and rows 5 to 7
            // use only columns 0 and 1 for frequency, temperature and error code.
            gridControlTT1.TT_Create(8, 6);//anal. indik
            gridControlTT1.TT_ShowColumnHeaders = false;
            gridControlTT1.TT_setColor(1, colors[0]);
            gridControlTT1.TT_setColor(2, colors[1]);
            gridControlTT1.TT_setColor(3, colors[2]);
            gridControlTT1.TT_setColor(5, colors2[0]);
            gridControlTT1.TT_setColor(6, colors2[1]);
            gridControlTT1.TT_setColor(7, colors2[0]);
            // Column 0 holds the row labels; the numbers 1, 2 and 3 name the phases.
            gridControlTT1.TT_Rows[0][0].Set("", -1, false, true, LinearGradientMode.ForwardDiagonal);
            gridControlTT1.TT_Rows[1][0].Set(1, -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT1.TT_Rows[2][0].Set(2, -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT1.TT_Rows[3][0].Set(3, -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT1.TT_Rows[0][1].Set("uLL[V]", 0, true, true);
            // The values set here from the ActDataC arrays are only initial contents; UpdateD
            // later overwrites each cell's data with the matching dataSML field.
            gridControlTT1.TT_Rows[1][1].Set(ActDataC.uLL[0]);
            gridControlTT1.TT_Rows[2][1].Set(ActDataC.uLL[1]);
            gridControlTT1.TT_Rows[3][1].Set(ActDataC.uLL[2]);

            // Each data cell gets a phase index of 0 to 2 (its row minus one), which ofU shifts
            // into the overflow mask; row 2 therefore tests bit 0x02 of overfl.
            for (int i = 1; i < 4; i++) { gridControlTT1.TT_Rows[i][1].DataToDisplay += new GridControlTT.TT_cell.DataToDisplayEventHandler(ofU); gridControlTT1.TT_Rows[i][1].phase = i - 1; }

            gridControlTT1.TT_Rows[0][2].Set("uLN[V]", 1, true, true);
            gridControlTT1.TT_Rows[1][2].Set(ActDataC.uLN[0], 1);
            gridControlTT1.TT_Rows[2][2].Set(ActDataC.uLN[1], 1);
            gridControlTT1.TT_Rows[3][2].Set(ActDataC.uLN[2], 1);

            for (int i = 1; i < 4; i++) { gridControlTT1.TT_Rows[i][2].DataToDisplay += new GridControlTT.TT_cell.DataToDisplayEventHandler(ofU); gridControlTT1.TT_Rows[i][2].phase = i - 1; }

            gridControlTT1.TT_Rows[0][3].Set("I[A]", 2, true, true);
            gridControlTT1.TT_Rows[1][3].Set(ActDataC.iL[0], 2);
            gridControlTT1.TT_Rows[2][3].Set(ActDataC.iL[1], 2);
            gridControlTT1.TT_Rows[3][3].Set(ActDataC.iL[2], 2);

            // Current columns use ofI, which tests bits four places above the voltage bits; phase
            // 3 (row 3, phase index 2) tests 0x40.
            for (int i = 1; i < 4; i++) { gridControlTT1.TT_Rows[i][3].DataToDisplay += new GridControlTT.TT_cell.DataToDisplayEventHandler(ofI); gridControlTT1.TT_Rows[i][3].phase = i - 1; }

            gridControlTT1.TT_Rows[0][4].Set("uTHD[%]", -1, false, true);
            gridControlTT1.TT_Rows[1][4].Set(ActDataC.uTHD[0], 3);
            gridControlTT1.TT_Rows[2][4].Set(ActDataC.uTHD[1], 3);
            gridControlTT1.TT_Rows[3][4].Set(ActDataC.uTHD[2], 3);

            // The THD columns reuse the voltage and current handlers, so a uTHD cell is marked
            // when that phase's voltage overflows and an iTHD cell when its current overflows.
            for (int i = 1; i < 4; i++) { gridControlTT1.TT_Rows[i][4].DataToDisplay += new GridControlTT.TT_cell.DataToDisplayEventHandler(ofU); gridControlTT1.TT_Rows[i][4].phase = i - 1; }

            gridControlTT1.TT_Rows[0][5].Set("iTHD[%]", -1, false, true);
            gridControlTT1.TT_Rows[1][5].Set(ActDataC.iTHD[0], 3);
            gridControlTT1.TT_Rows[2][5].Set(ActDataC.iTHD[1], 3);
            gridControlTT1.TT_Rows[3][5].Set(ActDataC.iTHD[2], 3);

            for (int i = 1; i < 4; i++) { gridControlTT1.TT_Rows[i][5].DataToDisplay += new GridControlTT.TT_cell.DataToDisplayEventHandler(ofI); gridControlTT1.TT_Rows[i][5].phase = i - 1; }


            gridControlTT1.TT_Rows[4][0].Set("", -1, false, true, LinearGradientMode.ForwardDiagonal);
            gridControlTT1.TT_Rows[5][0].Set("f[Hz]", -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT1.TT_Rows[6][0].Set(GlobalTR.Temp, -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT1.TT_Rows[7][0].Set(GlobalTR.Err, -1, false, true, LinearGradientMode.Horizontal);


            gridControlTT1.TT_Rows[4][1].Set("", -1, false, true);
            gridControlTT1.TT_Rows[5][1].Set(ActDataC.frekvence, 3, false, false);
            gridControlTT1.TT_Rows[6][1].Set(ActDataC.Analog, 3, false, false);
            gridControlTT1.TT_Rows[7][1].Set(ActDataC.errCode, 3, false, false);
            // ErrDisplay replaces the whole text of the error cell instead of showing the
            // formatted number.
            gridControlTT1.TT_Rows[7][1].DataToDisplay += new GridControlTT.TT_cell.DataToDisplayEventHandler(ErrDisplay);

            // Row 4 is a separator: every column gets empty text with a vertical gradient,
            // including column 1, which was already set just above.
            gridControlTT1.TT_Rows[4][1].Set("", -1, false, true, LinearGradientMode.Vertical);
            gridControlTT1.TT_Rows[4][2].Set("", -1, false, true, LinearGradientMode.Vertical);
            gridControlTT1.TT_Rows[4][3].Set("", -1, false, true, LinearGradientMode.Vertical);
            gridControlTT1.TT_Rows[4][4].Set("", -1, false, true, LinearGradientMode.Vertical);
            gridControlTT1.TT_Rows[4][5].Set("", -1, false, true, LinearGradientMode.Vertical);

            // Runs after every cell of grid 1 has its layout and handlers, before any data arrives
            // from UpdateD.
            gridControlTT1.TT_MakeAllValuesUndefined();

            // Grid 2 has 5 rows and 6 columns. Rows 1 to 3 are phases and row 4, labelled 3p,
            // holds the three-phase totals; columns 1 to 5 are P, Q, S, PF and cos.
            gridControlTT2.TT_Create(5, 6);//anal. indik
            gridControlTT2.TT_ShowColumnHeaders = false;
            gridControlTT2.TT_setColor(1, colors[0]);
            gridControlTT2.TT_setColor(2, colors[1]);
            gridControlTT2.TT_setColor(3, colors[2]);
            gridControlTT2.TT_setColor(4, colors[4]);
            gridControlTT2.TT_setColor(5, Color.FromArgb(255, 230, 230));
            gridControlTT2.TT_setColor(6, colors[0]);
            gridControlTT2.TT_setColor(7, colors[1]);
            gridControlTT2.TT_setColor(8, colors[2]);
            gridControlTT2.TT_setColor(9, colors[4]);

            gridControlTT2.TT_Rows[0][0].Set("", -1, false, true, LinearGradientMode.ForwardDiagonal);
            gridControlTT2.TT_Rows[1][0].Set(1, -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT2.TT_Rows[2][0].Set(2, -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT2.TT_Rows[3][0].Set(3, -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT2.TT_Rows[4][0].Set("3p", -1, false, true, LinearGradientMode.Horizontal);

            gridControlTT2.TT_Rows[0][1].Set("P[W]", 0, true, true);
            gridControlTT2.TT_Rows[1][1].Set(ActDataC.pwr[0]);
            gridControlTT2.TT_Rows[2][1].Set(ActDataC.pwr[1]);
            gridControlTT2.TT_Rows[3][1].Set(ActDataC.pwr[2]);
            gridControlTT2.TT_Rows[4][1].Set(ActDataC.pwr[3]);

            // Power cells use ofUI, which marks a value when either the voltage or the current of
            // its phase overflows. Row 4 (3p) gets no handler and is never marked.
            for (int i = 1; i < 4; i++) { gridControlTT2.TT_Rows[i][1].DataToDisplay += new GridControlTT.TT_cell.DataToDisplayEventHandler(ofUI); gridControlTT2.TT_Rows[i][1].phase = i - 1; }

            gridControlTT2.TT_Rows[0][2].Set("Q[var]", 1, true, true);
            gridControlTT2.TT_Rows[1][2].Set(ActDataC.var[0], 1);
            gridControlTT2.TT_Rows[2][2].Set(ActDataC.var[1], 1);
            gridControlTT2.TT_Rows[3][2].Set(ActDataC.var[2], 1);
            gridControlTT2.TT_Rows[4][2].Set(ActDataC.var[3], 1);

            for (int i = 1; i < 4; i++) { gridControlTT2.TT_Rows[i][2].DataToDisplay += new GridControlTT.TT_cell.DataToDisplayEventHandler(ofUI); gridControlTT2.TT_Rows[i][2].phase = i - 1; }

            gridControlTT2.TT_Rows[0][3].Set("S[VA]", -1, true, true);
            gridControlTT2.TT_Rows[1][3].Set(ActDataC.S[0], 2);
            gridControlTT2.TT_Rows[2][3].Set(ActDataC.S[1], 2);
            gridControlTT2.TT_Rows[3][3].Set(ActDataC.S[2], 2);
            gridControlTT2.TT_Rows[4][3].Set(ActDataC.S[3], 2);

            for (int i = 1; i < 4; i++) { gridControlTT2.TT_Rows[i][3].DataToDisplay += new GridControlTT.TT_cell.DataToDisplayEventHandler(ofUI); gridControlTT2.TT_Rows[i][3].phase = i - 1; }

            gridControlTT2.TT_Rows[0][4].Set("PF", -1, true, true);
            gridControlTT2.TT_Rows[1][4].Set(ActDataC.PF[0], 3);
            gridControlTT2.TT_Rows[2][4].Set(ActDataC.PF[1], 3);
            gridControlTT2.TT_Rows[3][4].Set(ActDataC.PF[2], 3);
            gridControlTT2.TT_Rows[4][4].Set(ActDataC.PF[3], 3);


            // With the bound 3, ofUI is attached here and in the cos column only to rows 1 and 2,
            // so the PF and cos cells of row 3 are not marked on overflow.
            for (int i = 1; i < 3; i++) { gridControlTT2.TT_Rows[i][4].DataToDisplay += new GridControlTT.TT_cell.DataToDisplayEventHandler(ofUI); gridControlTT2.TT_Rows[i][4].phase = i - 1; }

            gridControlTT2.TT_Rows[0][5].Set("Cos Fi[°]", -1, true, true);
            gridControlTT2.TT_Rows[1][5].Set(ActDataC.CosFi[0], 3);
            gridControlTT2.TT_Rows[2][5].Set(ActDataC.CosFi[1], 3);
            gridControlTT2.TT_Rows[3][5].Set(ActDataC.CosFi[2], 3);
            // The three-phase cos cell holds empty text, and UpdateD keeps it empty.
            gridControlTT2.TT_Rows[4][5].Set("", 3);


            for (int i = 1; i < 3; i++) { gridControlTT2.TT_Rows[i][5].DataToDisplay += new GridControlTT.TT_cell.DataToDisplayEventHandler(ofUI); gridControlTT2.TT_Rows[i][5].phase = i - 1; }

            gridControlTT2.TT_MakeAllValuesUndefined();




            // GrafINI catches and logs its own exceptions, so a graph setup failure never reaches
            // the handler in Initialize.
            GrafINI();
        }

        private void UpdateD()
        {
            // Grid 1 always reads the dataSML structure, whatever the device type; UpdateGraf
            // chooses its data source by device type.
            gridControlTT1.TT_Rows[1][1].data = ActDataC.dataSML.uLL1C;
            gridControlTT1.TT_Rows[2][1].data = ActDataC.dataSML.uLL2C;
            gridControlTT1.TT_Rows[3][1].data = ActDataC.dataSML.uLL3C;

            gridControlTT1.TT_Rows[1][2].data = ActDataC.dataSML.uLN1C;
            gridControlTT1.TT_Rows[2][2].data = ActDataC.dataSML.uLN2C;
            gridControlTT1.TT_Rows[3][2].data = ActDataC.dataSML.uLN3C;

            gridControlTT1.TT_Rows[1][3].data = ActDataC.dataSML.i1C;
            gridControlTT1.TT_Rows[2][3].data = ActDataC.dataSML.i2C;
            gridControlTT1.TT_Rows[3][3].data = ActDataC.dataSML.i3C;

            gridControlTT1.TT_Rows[1][4].data = ActDataC.dataSML.uTHD1C;
            gridControlTT1.TT_Rows[2][4].data = ActDataC.dataSML.uTHD2C;
            gridControlTT1.TT_Rows[3][4].data = ActDataC.dataSML.uTHD3C;

            gridControlTT1.TT_Rows[1][5].data = ActDataC.dataSML.iTHD1C;
            gridControlTT1.TT_Rows[2][5].data = ActDataC.dataSML.iTHD2C;
            gridControlTT1.TT_Rows[3][5].data = ActDataC.dataSML.iTHD3C;

            // Rows 5 to 7 use only column 1: frequency, temperature and the raw error status,
            // which ErrDisplay turns into text.
            gridControlTT1.TT_Rows[5][1].data = ActDataC.dataSML.frequencyc;
            gridControlTT1.TT_Rows[6][1].data = ActDataC.dataSML.temperatutec;
            gridControlTT1.TT_Rows[7][1].data = ActDataC.dataSML.ErrStat;

            // Each grid is refreshed only after all of its cells have been written.
            gridControlTT1.TT_Refresh();

            gridControlTT2.TT_Rows[1][1].data = ActDataC.dataSML.p1C;
            gridControlTT2.TT_Rows[2][1].data = ActDataC.dataSML.p2C;
            gridControlTT2.TT_Rows[3][1].data = ActDataC.dataSML.p3C;
            gridControlTT2.TT_Rows[4][1].data = ActDataC.dataSML.p3PC;

            gridControlTT2.TT_Rows[1][2].data = ActDataC.dataSML.var1C;
            gridControlTT2.TT_Rows[2][2].data = ActDataC.dataSML.var2C;
            gridControlTT2.TT_Rows[3][2].data = ActDataC.dataSML.var3C;
            gridControlTT2.TT_Rows[4][2].data = ActDataC.dataSML.var3PC;

            gridControlTT2.TT_Rows[1][3].data = ActDataC.dataSML.S1C;
            gridControlTT2.TT_Rows[2][3].data = ActDataC.dataSML.S2C;
            gridControlTT2.TT_Rows[3][3].data = ActDataC.dataSML.S3C;
            gridControlTT2.TT_Rows[4][3].data = ActDataC.dataSML.S3PC;

            gridControlTT2.TT_Rows[1][4].data = ActDataC.dataSML.PF1C;
            gridControlTT2.TT_Rows[2][4].data = ActDataC.dataSML.PF2C;
            gridControlTT2.TT_Rows[3][4].data = ActDataC.dataSML.PF3C;
            gridControlTT2.TT_Rows[4][4].data = ActDataC.dataSML.PF3PC;


            // The cos column is computed here with Math.Cos, which treats the fi values as
            // radians: fi = 0 gives 1.0, and fi ≈ 1.047 (π/3) gives 0.5.
            gridControlTT2.TT_Rows[1][5].data = (float)Math.Cos(ActDataC.dataSML.fi1C);
            gridControlTT2.TT_Rows[2][5].data = (float)Math.Cos(ActDataC.dataSML.fi2C);
            gridControlTT2.TT_Rows[3][5].data = (float)Math.Cos(ActDataC.dataSML.fi3C);
            gridControlTT2.TT_Rows[4][5].data = "";

            gridControlTT2.TT_Refresh();




            // Graphs are updated after both grids. UpdateGraf rethrows any exception, and
            // UpdateData logs it; by then the grids have already been refreshed.
            UpdateGraf();




        }

        /// <summary>
        /// 0x11 &lt;&lt; phase gives 0x11, 0x22 or 0x44 for phase 0, 1 or 2, covering both the
        /// voltage bit tested by ofU and the current bit tested by ofI. Example: phase 1 with
        /// overfl = 0x20 gives 0x22 &amp; 0x20 = 0x20, so "12.5" is shown as "e 12.5". Only the
        /// text changes; data is left as it is.
        /// </summary>
        private void ofUI(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            int phase = cell.phase;

            if ((ActDataC.overfl & (0x11 << phase)) != 0)
            {
                 dataS = "e " + dataS;

            }
        }

        /// <summary>
        /// Tests 0x10 &lt;&lt; phase, that is 0x10, 0x20 or 0x40, and puts "e " in front of the
        /// text when that bit is set.
        /// </summary>
        private void ofI(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            int phase = cell.phase;

            if ((ActDataC.overfl & (0x10 << phase)) != 0)
            {
                dataS = "e " + dataS;

            }
        }
        /// <summary>
        /// Tests 0x01 &lt;&lt; phase, that is 0x01, 0x02 or 0x04. For phase 2 and overfl = 0x05,
        /// bit 0x04 is set, so the text gets "e " in front.
        /// </summary>
        private void ofU(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            int phase = cell.phase;

            if ((ActDataC.overfl & (0x01 << phase)) != 0)
            {
                dataS = "e " + dataS;

            }
        }

        private void ErrDisplay(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            // The (int) cast unboxes data, so it throws InvalidCastException unless the cell holds
            // a boxed int. The ErrorCodeClass instance becomes text through string concatenation,
            // and ", freq" is appended when bit 0x10 of flags is set: flags = 0x12 adds it, flags
            // = 0x02 does not.
            dataS = new ErrorCodeClass(devM,(int)data) + ((ActDataC.flags & 0x10)!=0?", freq":"");

        }


        private void InputOutputDisplay(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            // The (ushort) cast unboxes data, so the cell must hold a boxed ushort; any other
            // type, including int, throws InvalidCastException.
            dataS = IOconverter.ConvertToString((ushort)data);
        }

        private void IOtoDisplay(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            dataS = Sampleconverter.ConvertToString((ushort)data);
        }


        /// <summary>
        /// Rounds every value of the jagged array in place to presnost decimals. It then zeroes the
        /// value if MinValue is positive and the value is below it, and also, when both dataU and
        /// dataI are given, where the matching voltage is below 0.5 or the current below 0.01. With
        /// presnost 1 and MinValue 0.2, 0.149 rounds to 0.1 and becomes 0, while 3.46 rounds to 3.5
        /// and stays unless dataU there is, say, 0.3. dataU and dataI must be at least as large as
        /// data, or indexing throws.
        /// </summary>
        private void RoundHarmonics(ref float[][] data, int presnost, float MinValue, ref float[][] dataU, ref float[][] dataI)
        {
            // A null array returns at once, and null rows are skipped by the check below.
            if (data == null) { return; }

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] != null)
                {
                    for (int j = 0; j < data[i].Length; j++)
                    {
                        data[i][j] = (float)Math.Round(data[i][j], presnost);

                        if (MinValue > 0 && data[i][j] < MinValue)
                        {
                            data[i][j] = 0;
                        }
                        if (dataU != null && dataI != null)
                        {
                            if (dataU[i][j] < 0.5 || dataI[i][j] < 0.01)
                            { data[i][j] = 0; }
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Each graph gets a new GrafInfo with no date range, an empty title, the legend on top and
        /// its first Y axis removed when one exists, and then one curve per quantity through
        /// Graf_Pridat_radu. UpdateGraf looks curves up by names such as U1[V] and P1[W], matching
        /// the velicina and jednotka set here. A name that finds no curve returns null from the
        /// ZedGraph CurveList indexer, and that point is skipped.
        /// </summary>
        public void GrafINI()
        {
            try
            {
                //graf napeti a proudu
                GrafInfo grInfoU = new GrafInfo((DateRange)null);
                CurveData c = null;
                graf1.grInfo = grInfoU;
                graf1.ZedGraf.GraphPane.XAxis.Scale.ConvertToLocalTime = false;
                graf1.ZedGraf.GraphPane.Title.Text = "";
                graf1.ZedGraf.GraphPane.Legend.Position = ZedGraph.LegendPos.Top;
                if (graf1.ZedGraf.GraphPane.YAxisList.Count > 0)
                {
                    graf1.ZedGraf.GraphPane.YAxisList.RemoveAt(0);
                }

                // The device type decides only the curves of graph 1: NI610x and MT181 get Idc1,
                // Iac1 and T, and any other device gets U1 to U3 and I1 to I3. Graph 2 always gets
                // P1 to P3 and Q1 to Q3.
                if (devM.DeviceConnected.isDeviceType(new EDeviceType[] { EDeviceType.NI610x, EDeviceType.MT181 }))
                {
                    c = new CurveData();
                    c.jednotka = "A";
                    c.velicina = "Idc1";
                    graf1.Graf_Pridat_radu(c);
                    c = new CurveData();
                    c.jednotka = "A";
                    c.velicina = "Iac1";
                    graf1.Graf_Pridat_radu(c);
                    c = new CurveData();
                    c.jednotka = "°C";
                    c.velicina = "T";
                    graf1.Graf_Pridat_radu(c);
                }
                else
                {

                    for (int i = 0; i < 3; i++)
                    {
                        c = new CurveData();
                        c.jednotka = "V";
                        c.velicina = "U" + (i + 1).ToString();
                        graf1.Graf_Pridat_radu(c);
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        c = new CurveData();
                        c.jednotka = "A";
                        c.velicina = "I" + (i + 1).ToString();
                        graf1.Graf_Pridat_radu(c);
                    }
                }
                graf1.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;

                //graf výkonu
                GrafInfo grInfoI = new GrafInfo((DateRange)null);
                c = null;
                graf2.grInfo = grInfoI;
                graf2.ZedGraf.GraphPane.XAxis.Scale.ConvertToLocalTime = false;
                graf2.ZedGraf.GraphPane.Title.Text = "";
                graf2.ZedGraf.GraphPane.Legend.Position = ZedGraph.LegendPos.Top;
                if (graf2.ZedGraf.GraphPane.YAxisList.Count > 0)
                {
                    graf2.ZedGraf.GraphPane.YAxisList.RemoveAt(0);
                }

                for (int i = 0; i < 3; i++)
                {
                    c = new CurveData();
                    c.jednotka = "W";
                    c.velicina = "P" + (i + 1).ToString();
                    graf2.Graf_Pridat_radu(c);
                }

                for (int i = 0; i < 3; i++)
                {
                    c = new CurveData();
                    c.jednotka = "var";
                    c.velicina = "Q" + (i + 1).ToString();
                    graf2.Graf_Pridat_radu(c);
                }
                graf2.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;
            }
            catch (Exception ex)
            {
                Zapamatuj.LogException(ex);
            }
        }

        public void UpdateGraf()
        {
            // Every point added in this call shares one timestamp, so both graphs stay aligned on
            // the time axis.
            DateTime dateTime = DateTime.Now;
            try
            {
                // The first call, while selMinTime still holds DateTime.MinValue, fixes the start
                // of the range; later calls move only the end, so the span grows from the first
                // update to the latest one.
                if (graf1.grInfo.selMinTime == DateTime.MinValue) { graf1.grInfo.selMinTime = dateTime; graf1.grInfo.minTime = dateTime; }
                graf1.grInfo.selMaxTime = dateTime; graf1.grInfo.maxTime = dateTime;

                if (graf2.grInfo.selMinTime == DateTime.MinValue) { graf2.grInfo.selMinTime = dateTime; graf2.grInfo.minTime = dateTime; }
                graf2.grInfo.selMaxTime = dateTime; graf2.grInfo.maxTime = dateTime;

                // Without working communication, every curve of both graphs gets a NaN point at
                // this time, and the method returns before rescaling or refreshing. UpdateData
                // checks the same flag before it calls UpdateD.
                if (!ActDataC.FunkcniKomunikace)
                {

                    for (int i = 0; i < graf1.ZedGraf.GraphPane.CurveList.Count; i++)
                    {
                        graf1.ZedGraf.GraphPane.CurveList[i].AddPoint(new XDate(dateTime), double.NaN);
                    }

                    for (int i = 0; i < graf2.ZedGraf.GraphPane.CurveList.Count; i++)
                    {
                        graf2.ZedGraf.GraphPane.CurveList[i].AddPoint(new XDate(dateTime), double.NaN);
                    }
                    return;
                }
                else
                {
                    // For NI610x and MT181, the three curves take fixed elements of iL: index 4
                    // for Idc1, 0 for Iac1 and 8 for T.
                    if (devM.DeviceConnected.isDeviceType(new EDeviceType[] { EDeviceType.NI610x, EDeviceType.MT181 }))
                    {
                        if (graf1.ZedGraf.GraphPane.CurveList[("Idc1[A]")] != null)
                        { graf1.ZedGraf.GraphPane.CurveList[("Idc1[A]")].AddPoint(new XDate(dateTime), ActDataC.iL[4]); }
                        if (graf1.ZedGraf.GraphPane.CurveList[("Iac1[A]")] != null)
                        { graf1.ZedGraf.GraphPane.CurveList[("Iac1[A]")].AddPoint(new XDate(dateTime), ActDataC.iL[0]); }
                        if (graf1.ZedGraf.GraphPane.CurveList[("T[°C]")] != null)
                        { graf1.ZedGraf.GraphPane.CurveList[("T[°C]")].AddPoint(new XDate(dateTime), ActDataC.iL[8]); }

                    }
                    else if (devM.DeviceConnected.isDeviceType(new EDeviceType[] { EDeviceType.SMLXT}))
                    {
                        // SMLXT devices plot dataSML values, the same source the grids use; other
                        // devices plot the uLN and iL arrays, with line-to-neutral voltages in
                        // graph 1.
                        if (graf1.ZedGraf.GraphPane.CurveList[("U1[V]")] != null)
                        { graf1.ZedGraf.GraphPane.CurveList[("U1[V]")].AddPoint(new XDate(dateTime), ActDataC.dataSML.uLN1C); }
                        if (graf1.ZedGraf.GraphPane.CurveList[("U2[V]")] != null)
                        { graf1.ZedGraf.GraphPane.CurveList[("U2[V]")].AddPoint(new XDate(dateTime), ActDataC.dataSML.uLN2C); }
                        if (graf1.ZedGraf.GraphPane.CurveList[("U3[V]")] != null)
                        { graf1.ZedGraf.GraphPane.CurveList[("U3[V]")].AddPoint(new XDate(dateTime), ActDataC.dataSML.uLN3C); }
                        if (graf1.ZedGraf.GraphPane.CurveList[("I1[A]")] != null)
                        { graf1.ZedGraf.GraphPane.CurveList[("I1[A]")].AddPoint(new XDate(dateTime), ActDataC.dataSML.i1C); }
                        if (graf1.ZedGraf.GraphPane.CurveList[("I2[A]")] != null)
                        { graf1.ZedGraf.GraphPane.CurveList[("I2[A]")].AddPoint(new XDate(dateTime), ActDataC.dataSML.i2C); }
                        if (graf1.ZedGraf.GraphPane.CurveList[("I3[A]")] != null)
                        { graf1.ZedGraf.GraphPane.CurveList[("I3[A]")].AddPoint(new XDate(dateTime), ActDataC.dataSML.i3C); }
                       
                    }

                    else
                    {
                        if (graf1.ZedGraf.GraphPane.CurveList[("U1[V]")] != null)
                        { graf1.ZedGraf.GraphPane.CurveList[("U1[V]")].AddPoint(new XDate(dateTime), ActDataC.uLN[0]); }
                        if (graf1.ZedGraf.GraphPane.CurveList[("U2[V]")] != null)
                        { graf1.ZedGraf.GraphPane.CurveList[("U2[V]")].AddPoint(new XDate(dateTime), ActDataC.uLN[1]); }
                        if (graf1.ZedGraf.GraphPane.CurveList[("U3[V]")] != null)
                        { graf1.ZedGraf.GraphPane.CurveList[("U3[V]")].AddPoint(new XDate(dateTime), ActDataC.uLN[2]); }
                        if (graf1.ZedGraf.GraphPane.CurveList[("I1[A]")] != null)
                        { graf1.ZedGraf.GraphPane.CurveList[("I1[A]")].AddPoint(new XDate(dateTime), ActDataC.iL[0]); }
                        if (graf1.ZedGraf.GraphPane.CurveList[("I2[A]")] != null)
                        { graf1.ZedGraf.GraphPane.CurveList[("I2[A]")].AddPoint(new XDate(dateTime), ActDataC.iL[1]); }
                        if (graf1.ZedGraf.GraphPane.CurveList[("I3[A]")] != null)
                        { graf1.ZedGraf.GraphPane.CurveList[("I3[A]")].AddPoint(new XDate(dateTime), ActDataC.iL[2]); }
                    }
                }
                // Turning auto scaling on and calling AxisChange recompute the axis ranges from
                // the new points before LimitScale and Refresh redraw the graph.
                graf1.ZedGraf.GraphPane.XAxis.Scale.MinAuto = true;
                graf1.ZedGraf.GraphPane.XAxis.Scale.MaxAuto = true;
                graf1.ZedGraf.GraphPane.AxisChange();
                graf1.LimitScale();
                graf1.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;
                graf1.ZedGraf.Refresh();
                //graf2
                if (!devM.DeviceConnected.isDeviceType(new EDeviceType[] { EDeviceType.NI610x, EDeviceType.MT181 }))
                {
                    // Graph 2 gets no points for NI610x and MT181, although GrafINI still created
                    // its P and Q curves. SMLXT again reads dataSML, and other devices read pwr
                    // and var. Only per-phase values are plotted; index 3 and the 3PC fields are
                    // not graphed.
                    if (devM.DeviceConnected.isDeviceType(new EDeviceType[] { EDeviceType.SMLXT }))
                    {
                        if (graf2.ZedGraf.GraphPane.CurveList[("P1[W]")] != null)
                        { graf2.ZedGraf.GraphPane.CurveList[("P1[W]")].AddPoint(new XDate(dateTime), ActDataC.dataSML.p1C); }
                        if (graf2.ZedGraf.GraphPane.CurveList[("P2[W]")] != null)
                        { graf2.ZedGraf.GraphPane.CurveList[("P2[W]")].AddPoint(new XDate(dateTime), ActDataC.dataSML.p2C); }
                        if (graf2.ZedGraf.GraphPane.CurveList[("P3[W]")] != null)
                        { graf2.ZedGraf.GraphPane.CurveList[("P3[W]")].AddPoint(new XDate(dateTime), ActDataC.dataSML.p3C); }
                        if (graf2.ZedGraf.GraphPane.CurveList[("Q1[var]")] != null)
                        { graf2.ZedGraf.GraphPane.CurveList[("Q1[var]")].AddPoint(new XDate(dateTime), ActDataC.dataSML.var1C); }
                        if (graf2.ZedGraf.GraphPane.CurveList[("Q2[var]")] != null)
                        { graf2.ZedGraf.GraphPane.CurveList[("Q2[var]")].AddPoint(new XDate(dateTime), ActDataC.dataSML.var2C); }
                        if (graf2.ZedGraf.GraphPane.CurveList[("Q3[var]")] != null)
                        { graf2.ZedGraf.GraphPane.CurveList[("Q3[var]")].AddPoint(new XDate(dateTime), ActDataC.dataSML.var3C); }
                        
                    }
                    else {
                        if (graf2.ZedGraf.GraphPane.CurveList[("P1[W]")] != null)
                        { graf2.ZedGraf.GraphPane.CurveList[("P1[W]")].AddPoint(new XDate(dateTime), ActDataC.pwr[0]); }
                        if (graf2.ZedGraf.GraphPane.CurveList[("P2[W]")] != null)
                        { graf2.ZedGraf.GraphPane.CurveList[("P2[W]")].AddPoint(new XDate(dateTime), ActDataC.pwr[1]); }
                        if (graf2.ZedGraf.GraphPane.CurveList[("P3[W]")] != null)
                        { graf2.ZedGraf.GraphPane.CurveList[("P3[W]")].AddPoint(new XDate(dateTime), ActDataC.pwr[2]); }
                        if (graf2.ZedGraf.GraphPane.CurveList[("Q1[var]")] != null)
                        { graf2.ZedGraf.GraphPane.CurveList[("Q1[var]")].AddPoint(new XDate(dateTime), ActDataC.var[0]); }
                        if (graf2.ZedGraf.GraphPane.CurveList[("Q2[var]")] != null)
                        { graf2.ZedGraf.GraphPane.CurveList[("Q2[var]")].AddPoint(new XDate(dateTime), ActDataC.var[1]); }
                        if (graf2.ZedGraf.GraphPane.CurveList[("Q3[var]")] != null)
                        { graf2.ZedGraf.GraphPane.CurveList[("Q3[var]")].AddPoint(new XDate(dateTime), ActDataC.var[2]); }
                    }
                }
                // Graph 2 is rescaled and redrawn on every call, even when no point was added to
                // it.
                graf2.ZedGraf.GraphPane.XAxis.Scale.MinAuto = true;
                graf2.ZedGraf.GraphPane.XAxis.Scale.MaxAuto = true;
                graf2.ZedGraf.GraphPane.AxisChange();
                graf2.LimitScale();
                graf2.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;
                graf2.ZedGraf.Refresh();
            }
            catch (Exception)
            { throw; }

        }



    }
}
#pragma warning restore 1591
