/*
 * Shows a three-phase device's measurements in two grids and two time graphs, inside a panel whose
 * controls come from the designer part of the class. The constructor builds the controls and
 * localizes their captions. Initialize hands the device manager, owning panel and data container
 * to the base class; Init then fills the grid cells and GrafINI creates the graph curves. Each
 * UpdateData call, while communication works, copies current values from ActDataC into the grid
 * cells, refreshes both grids and appends one time-stamped point per curve through UpdateGraf.
 * Cell display handlers rewrite a value's text just before it is shown, marking overflowed phases
 * and decoding error codes.
 */
using System;
using System.Drawing;
using QUADETOR;
using QUADETOR.Lib;
using DevExpress.XtraEditors;
using QUADETOR.GUILib.TT.Act_Data;

using QUADETOR.Types;
using System.Drawing.Drawing2D;
using QUADETOR.Structures.SMP;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZedGraph;

namespace QUADETOR.GUILib.TT
{
    /// <summary>
    /// Panel obsahující zobrazení naměřených hodnot přístroje PA33.
    /// </summary>
    public partial class ActDataPanel_PA33 : AbstractActDataPanel
    {
        /// <summary>
        /// Replaces five of the designer's fixed captions with localized text from the shared
        /// resources. groupControl1 keeps its designer caption "U, I".
        /// </summary>
        void Translate()
        {
            groupControl3.Text = global::Resources.GlobalTR.Power;
            groupControl8.Text = global::Resources.GlobalTR.Graphs + " U,I";
            groupControl9.Text = global::Resources.GlobalTR.Graphs + " P,Q";
            xtraTabPage5.Text = global::Resources.GlobalTR.Graphs + " U,I";
            xtraTabPage6.Text = global::Resources.GlobalTR.Graphs + " P,Q";
        }

        private int BestFit;

        /// <summary>
        /// Used by InputOutputDisplay and IOtoDisplay to turn a raw 16-bit cell value into display
        /// text.
        /// </summary>
        private QUADETOR.Types.InputOutputConverter IOconverter = new QUADETOR.Types.InputOutputConverter();
        private QUADETOR.Types.SampleStatusConverter Sampleconverter = new QUADETOR.Types.SampleStatusConverter();

        public ActDataPanel_PA33()
        {
            InitializeComponent();
            // Translate must come after InitializeComponent, because it writes to controls that
            // InitializeComponent creates.
            Translate();
        }

        #region implementace abstract

        /// <summary>
        /// Fills the storage locations for this panel's saved settings: a relative path and a
        /// per-user XML file under the local application data folder, named after PA33.
        /// </summary>
        public override void SetSetup(ActDataPanelManaged.TT_SaveSetup setup)
        {
            setup.rPath = "ActData\\PA33";
            setup.rCustom = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ENVIS\\ActData\\" + "PA33" + "_ActDataCustom.xml";
        }


        /// <summary>
        /// Base initialization runs first because Init reads ActDataC, actPanel and devM through
        /// the base class. Any exception is logged and swallowed, so a failure midway leaves the
        /// grids or graphs only partly set up while the panel stays in place.
        /// </summary>
        public override void Initialize(QUADETOR.Lib.DeviceManager devM, ActDataPanelManaged actPanel, SmpActDataC ActDataC)
        {
            try
            {
                base.Initialize(devM, actPanel, ActDataC);
                Init();
            }
            catch (Exception e)
            {
                Zapamatuj.LogException(e);
            }
        }

        /// <summary>
        /// Reads values from this.ActDataC rather than from the data argument. While
        /// FunkcniKomunikace is false nothing happens: the grids keep their last values and no
        /// graph points are added. Exceptions are logged and not passed on.
        /// </summary>
        public override void UpdateData(SmpActDataC data)
        {
            try
            {
                if (this.ActDataC.FunkcniKomunikace)
                {
                    this.UpdateD();
                }
            }
            catch (Exception e)
            {
                Zapamatuj.LogException(e);
            }
        }

        #endregion implementace abstract
        /// <summary>
        /// Inicializace gridu
        /// </summary>
        private void Init()
        {
            // Relies on actPanel having been set by base.Initialize before Init is called.
            actPanel.pPhase.Visible = true;

            #region grid 
            // Grid 1 is indexed TT_Rows[row][column] and has 8 rows and 6 columns. Row 0 holds the
            // column titles, and rows 1 to 3 hold phases 1 to 3 for uLL, uLN, I, uTHD and iTHD.
            // Row 4 is a spacer. Rows 5 to 7 carry frequency, temperature and error in column 1,
            // plus the A1, A2 and R readings in column 3, which are labelled in column 2.
            gridControlTT1.TT_Create(8, 6);

            gridControlTT1.TT_ShowColumnHeaders = false;

            // Color slots 1 to 3 and 5 to 7 of this grid take entries from the colors and colors2
            // arrays; slot 4 is left unset here.
            gridControlTT1.TT_setColor(1, colors[0]);
            gridControlTT1.TT_setColor(2, colors[1]);
            gridControlTT1.TT_setColor(3, colors[2]);
            gridControlTT1.TT_setColor(5, colors2[0]);
            gridControlTT1.TT_setColor(6, colors2[1]);
            gridControlTT1.TT_setColor(7, colors2[0]);

            // Column 0 of rows 1 to 3 holds the numbers 1 to 3 as phase headers, and the corner
            // cell gets a diagonal gradient.
            gridControlTT1.TT_Rows[0][0].Set("", -1, false, true, LinearGradientMode.ForwardDiagonal);
            gridControlTT1.TT_Rows[1][0].Set(1, -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT1.TT_Rows[2][0].Set(2, -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT1.TT_Rows[3][0].Set(3, -1, false, true, LinearGradientMode.Horizontal);

            gridControlTT1.TT_Rows[0][1].Set("uLL[V]", 0, true, true);
            gridControlTT1.TT_Rows[1][1].Set(this.ActDataC.uLL[0], 0);
            gridControlTT1.TT_Rows[2][1].Set(this.ActDataC.uLL[1], 0);
            gridControlTT1.TT_Rows[3][1].Set(this.ActDataC.uLL[2], 0);
            // Each value cell gets the voltage overflow handler and a phase index from 0 to 2 (the
            // row minus one), which ofU shifts into a bit mask. Row 1 therefore checks bit 0x1 and
            // row 3 checks bit 0x4.
            for (int i = 1; i < 4; i++)
            {
                gridControlTT1.TT_Rows[i][1].DataToDisplay += ofU;
                gridControlTT1.TT_Rows[i][1].phase = i - 1;
            }

            gridControlTT1.TT_Rows[0][2].Set("uLN[V]", 1, true, true);
            gridControlTT1.TT_Rows[1][2].Set(this.ActDataC.uLN[0], 1);
            gridControlTT1.TT_Rows[2][2].Set(this.ActDataC.uLN[1], 1);
            gridControlTT1.TT_Rows[3][2].Set(this.ActDataC.uLN[2], 1);
            for (int i = 1; i < 4; i++)
            {
                gridControlTT1.TT_Rows[i][2].DataToDisplay += ofU;
                gridControlTT1.TT_Rows[i][2].phase = i - 1;
            }

            gridControlTT1.TT_Rows[0][3].Set("I[A]", 2, true, true);
            gridControlTT1.TT_Rows[1][3].Set(this.ActDataC.iL[0], 2);
            gridControlTT1.TT_Rows[2][3].Set(this.ActDataC.iL[1], 2);
            gridControlTT1.TT_Rows[3][3].Set(this.ActDataC.iL[2], 2);
            for (int i = 1; i < 4; i++)
            {
                // Current cells use ofI, which tests the upper group of bits, so the row 2 current
                // is marked when overfl has 0x20 set.
                gridControlTT1.TT_Rows[i][3].DataToDisplay += ofI;
                gridControlTT1.TT_Rows[i][3].phase = i - 1;
            }

            gridControlTT1.TT_Rows[0][4].Set("uTHD[%]", -1, false, true);
            gridControlTT1.TT_Rows[1][4].Set(this.ActDataC.uTHD[0], 3);
            gridControlTT1.TT_Rows[2][4].Set(this.ActDataC.uTHD[1], 3);
            gridControlTT1.TT_Rows[3][4].Set(this.ActDataC.uTHD[2], 3);
            // The uTHD column shares ofU, so it is flagged together with that phase's voltage
            // readings; the iTHD column below likewise shares ofI.
            for (int i = 1; i < 4; i++)
            {
                gridControlTT1.TT_Rows[i][4].DataToDisplay += ofU;
                gridControlTT1.TT_Rows[i][4].phase = i - 1;
            }

            gridControlTT1.TT_Rows[0][5].Set("iTHD[%]", -1, false, true);
            gridControlTT1.TT_Rows[1][5].Set(this.ActDataC.iTHD[0], 3);
            gridControlTT1.TT_Rows[2][5].Set(this.ActDataC.iTHD[1], 3);
            gridControlTT1.TT_Rows[3][5].Set(this.ActDataC.iTHD[2], 3);
            for (int i = 1; i < 4; i++)
            {
                gridControlTT1.TT_Rows[i][5].DataToDisplay += ofI;
                gridControlTT1.TT_Rows[i][5].phase = i - 1;
            }

            gridControlTT1.TT_Rows[4][0].Set("", -1, false, true, LinearGradientMode.ForwardDiagonal);
            gridControlTT1.TT_Rows[5][0].Set("f[Hz]", -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT1.TT_Rows[6][0].Set(global::Resources.GlobalTR.Temp, -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT1.TT_Rows[7][0].Set(global::Resources.GlobalTR.Err, -1, false, true, LinearGradientMode.Horizontal);

            gridControlTT1.TT_Rows[4][1].Set("", -1, false, true);
            // No phase is set on these three cells and no overflow handler is attached, so they
            // only show the value read from ActDataC.
            gridControlTT1.TT_Rows[5][1].Set(this.ActDataC.frekvence, 3, false, false);
            gridControlTT1.TT_Rows[6][1].Set(this.ActDataC.Analog, 3, false, false);
            gridControlTT1.TT_Rows[7][1].Set(this.ActDataC.errCode, 3, false, false);
            // The error cell's text comes from ErrDisplay, which replaces the numeric code with
            // its decoded description.
            gridControlTT1.TT_Rows[7][1].DataToDisplay += ErrDisplay;

            // Row 4 becomes a spacer band with a vertical gradient across all six columns; this
            // call replaces the settings made for cell [4][1] just above.
            gridControlTT1.TT_Rows[4][1].Set("", -1, false, true, LinearGradientMode.Vertical);
            gridControlTT1.TT_Rows[4][2].Set("", -1, false, true, LinearGradientMode.Vertical);
            gridControlTT1.TT_Rows[4][3].Set("", -1, false, true, LinearGradientMode.Vertical);
            gridControlTT1.TT_Rows[4][4].Set("", -1, false, true, LinearGradientMode.Vertical);
            gridControlTT1.TT_Rows[4][5].Set("", -1, false, true, LinearGradientMode.Vertical);


            // Only labels are placed here. The matching values are written into column 3 by
            // UpdateD on each update.
            gridControlTT1.TT_Rows[5][2].Set("A1[mA]", -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT1.TT_Rows[6][2].Set("A2[mA]", -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT1.TT_Rows[7][2].Set("R", -1, false, true, LinearGradientMode.Horizontal);

            gridControlTT1.TT_MakeAllValuesUndefined();

            // Grid 2 has 5 rows and 6 columns. Rows 1 to 3 are phases 1 to 3, and row 4 holds the
            // three-phase totals taken from index 3 of the pwr, var, S and PF arrays.
            gridControlTT2.TT_Create(5, 6);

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


            // Row headers are the phase numbers 1 to 3, plus "3p" for the totals row.
            gridControlTT2.TT_Rows[0][0].Set("", -1, false, true, LinearGradientMode.ForwardDiagonal); 
            gridControlTT2.TT_Rows[1][0].Set(1, -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT2.TT_Rows[2][0].Set(2, -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT2.TT_Rows[3][0].Set(3, -1, false, true, LinearGradientMode.Horizontal);
            gridControlTT2.TT_Rows[4][0].Set("3p", -1, false, true, LinearGradientMode.Horizontal);

            gridControlTT2.TT_Rows[0][1].Set("P[W]", 0, true, true);
            gridControlTT2.TT_Rows[1][1].Set(this.ActDataC.pwr[0], 0);
            gridControlTT2.TT_Rows[2][1].Set(this.ActDataC.pwr[1], 0);
            gridControlTT2.TT_Rows[3][1].Set(this.ActDataC.pwr[2], 0);
            gridControlTT2.TT_Rows[4][1].Set(this.ActDataC.pwr[3], 0);
            // The totals row lies outside these loops, so it never gets an overflow marker. Rows 1
            // to 3 use ofUI, which flags a phase when either its voltage bit or its current bit is
            // set.
            for (int i = 1; i < 4; i++)
            {
                gridControlTT2.TT_Rows[i][1].DataToDisplay += ofUI;
                gridControlTT2.TT_Rows[i][1].phase = i - 1;
            }

            gridControlTT2.TT_Rows[0][2].Set("Q[var]", 1, true, true);
            gridControlTT2.TT_Rows[1][2].Set(this.ActDataC.var[0], 1);
            gridControlTT2.TT_Rows[2][2].Set(this.ActDataC.var[1], 1);
            gridControlTT2.TT_Rows[3][2].Set(this.ActDataC.var[2], 1);
            gridControlTT2.TT_Rows[4][2].Set(this.ActDataC.var[3], 1);

            for (int i = 1; i < 4; i++)
            {
                gridControlTT2.TT_Rows[i][2].DataToDisplay += ofUI;
                gridControlTT2.TT_Rows[i][2].phase = i - 1;
            }

            gridControlTT2.TT_Rows[0][3].Set("S[VA]", -1, true, true);
            gridControlTT2.TT_Rows[1][3].Set(this.ActDataC.S[0], 2);
            gridControlTT2.TT_Rows[2][3].Set(this.ActDataC.S[1], 2);
            gridControlTT2.TT_Rows[3][3].Set(this.ActDataC.S[2], 2);
            gridControlTT2.TT_Rows[4][3].Set(this.ActDataC.S[3], 2);

            for (int i = 1; i < 4; i++)
            {
                gridControlTT2.TT_Rows[i][3].DataToDisplay += ofUI;
                gridControlTT2.TT_Rows[i][3].phase = i - 1;
            }

            gridControlTT2.TT_Rows[0][4].Set("PF", -1, true, true);
            gridControlTT2.TT_Rows[1][4].Set(this.ActDataC.PF[0], 3);
            gridControlTT2.TT_Rows[2][4].Set(this.ActDataC.PF[1], 3);
            gridControlTT2.TT_Rows[3][4].Set(this.ActDataC.PF[2], 3);
            gridControlTT2.TT_Rows[4][4].Set(this.ActDataC.PF[3], 3);

            for (int i = 1; i < 3; i++)
            {

                gridControlTT2.TT_Rows[i][4].DataToDisplay += ofUI;
                gridControlTT2.TT_Rows[i][4].phase = i - 1;
            }

            gridControlTT2.TT_Rows[0][5].Set("Cos Fi[°]", -1, true, true);
            gridControlTT2.TT_Rows[1][5].Set(this.ActDataC.CosFi[0], 3);
            gridControlTT2.TT_Rows[2][5].Set(this.ActDataC.CosFi[1], 3);
            gridControlTT2.TT_Rows[3][5].Set(this.ActDataC.CosFi[2], 3);
            gridControlTT2.TT_Rows[4][5].Set("", 3);  //sum pf se do cos fi
            for (int i = 1; i < 3; i++)
            {
                gridControlTT2.TT_Rows[i][5].DataToDisplay += ofUI;
                gridControlTT2.TT_Rows[i][5].phase = i - 1;
            }

            gridControlTT2.TT_MakeAllValuesUndefined();
            #endregion

            // Curves are created only after both grids are ready; GrafINI logs its own failures.
            GrafINI();
        }


        /// <summary>
        /// update dat v gridu
        /// </summary>
        private void UpdateD()
        {
            #region update dat v gridu
            // Each value is copied into its cell's data, and nothing changes on screen until
            // TT_Refresh below redraws the grid. Any cell added here must therefore be written
            // before that call.
            gridControlTT1.TT_Rows[1][1].data = this.ActDataC.uLL[0];
            gridControlTT1.TT_Rows[2][1].data = this.ActDataC.uLL[1];
            gridControlTT1.TT_Rows[3][1].data = this.ActDataC.uLL[2];

            gridControlTT1.TT_Rows[1][2].data = this.ActDataC.uLN[0];
            gridControlTT1.TT_Rows[2][2].data = this.ActDataC.uLN[1];
            gridControlTT1.TT_Rows[3][2].data = this.ActDataC.uLN[2];

            gridControlTT1.TT_Rows[1][3].data = this.ActDataC.iL[0];
            gridControlTT1.TT_Rows[2][3].data = this.ActDataC.iL[1];
            gridControlTT1.TT_Rows[3][3].data = this.ActDataC.iL[2];

            gridControlTT1.TT_Rows[1][4].data = this.ActDataC.uTHD[0];
            gridControlTT1.TT_Rows[2][4].data = this.ActDataC.uTHD[1];
            gridControlTT1.TT_Rows[3][4].data = this.ActDataC.uTHD[2];

            gridControlTT1.TT_Rows[1][5].data = this.ActDataC.iTHD[0];
            gridControlTT1.TT_Rows[2][5].data = this.ActDataC.iTHD[1];
            gridControlTT1.TT_Rows[3][5].data = this.ActDataC.iTHD[2];
          
            gridControlTT1.TT_Rows[5][1].data = this.ActDataC.frekvence;
            gridControlTT1.TT_Rows[6][1].data = this.ActDataC.Analog;
            gridControlTT1.TT_Rows[7][1].data = this.ActDataC.errCode;

            // Dividing by the float literal keeps the result fractional: a raw 512 gives 512 /
            // 1024 * 20 = 10, and a raw 1024 gives 20. The third reading is shown unscaled.
            gridControlTT1.TT_Rows[5][3].data = this.ActDataC.data.analogValueI[0] / 1024.0f * 20.0f;
            gridControlTT1.TT_Rows[6][3].data = this.ActDataC.data.analogValueI[1] / 1024.0f * 20.0f;
            gridControlTT1.TT_Rows[7][3].data = this.ActDataC.data.analogValueI[2];

            gridControlTT1.TT_Refresh();

            // Unlike the grid 1 block, all four rows are refreshed here, including the totals row.
            gridControlTT2.TT_Rows[1][1].data = this.ActDataC.pwr[0];
            gridControlTT2.TT_Rows[2][1].data = this.ActDataC.pwr[1];
            gridControlTT2.TT_Rows[3][1].data = this.ActDataC.pwr[2];
            gridControlTT2.TT_Rows[4][1].data = this.ActDataC.pwr[3];

            gridControlTT2.TT_Rows[1][2].data = this.ActDataC.var[0];
            gridControlTT2.TT_Rows[2][2].data = this.ActDataC.var[1];
            gridControlTT2.TT_Rows[3][2].data = this.ActDataC.var[2];
            gridControlTT2.TT_Rows[4][2].data = this.ActDataC.var[3];

            gridControlTT2.TT_Rows[1][3].data = this.ActDataC.S[0];
            gridControlTT2.TT_Rows[2][3].data = this.ActDataC.S[1];
            gridControlTT2.TT_Rows[3][3].data = this.ActDataC.S[2];
            gridControlTT2.TT_Rows[4][3].data = this.ActDataC.S[3];

            gridControlTT2.TT_Rows[1][4].data = this.ActDataC.PF[0];
            gridControlTT2.TT_Rows[2][4].data = this.ActDataC.PF[1];
            gridControlTT2.TT_Rows[3][4].data = this.ActDataC.PF[2];
            gridControlTT2.TT_Rows[4][4].data = this.ActDataC.PF[3];

            // The Cos Fi total cell is never written, so it keeps the empty text set in Init.
            gridControlTT2.TT_Rows[1][5].data = this.ActDataC.CosFi[0];
            gridControlTT2.TT_Rows[2][5].data = this.ActDataC.CosFi[1];
            gridControlTT2.TT_Rows[3][5].data = this.ActDataC.CosFi[2];


            gridControlTT2.TT_Refresh();

            #endregion

            // Graph points are added after both grids are refreshed and use the same ActDataC
            // values.
            this.UpdateGraf();
        }


        /// <summary>
        /// Prefixes "e " to a power cell's text when its phase has an overflow. Because &lt;&lt;
        /// binds tighter than &amp;, the mask 0x11 is shifted by the phase before the AND. Phase
        /// index 1 therefore tests 0x22, which covers both the bit ofU checks (0x2) and the bit ofI
        /// checks (0x20).
        /// </summary>
        private void ofUI(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            int ph = cell.phase;

            if ((ActDataC.overfl & ((0x1) | (0x10)) <<
                 (ph)) != 0)
            {
                dataS = "e " + dataS;
            }
        }
        /// <summary>
        /// Checks only bit 0x10 shifted by the phase, which is 0x10, 0x20 or 0x40 for phase indices
        /// 0 to 2. Only dataS changes; the cell's data keeps the value written by UpdateD.
        /// </summary>
        private void ofI(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            int ph = cell.phase;

            if ((ActDataC.overfl & (0x10) << (ph)) != 0)
                dataS = "e " + dataS;
        }

        /// <summary>
        /// Tests bit 0x1 shifted by the phase, so 0x1, 0x2 or 0x4. With overfl = 0x5, phase indices
        /// 0 and 2 get the "e " prefix and phase index 1 does not.
        /// </summary>
        private void ofU(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            int ph = cell.phase;

            if ((ActDataC.overfl & (0x1) << (ph)) != 0)
                dataS = "e " + dataS;
        }


        /// <summary>
        /// Replaces the numeric error code with the text of an ErrorCodeClass built from the device
        /// manager and the code. It then appends ", freq" when bit 0x10 of ActDataC.flags is set.
        /// The (int) cast on an object means the cell data must unbox as int.
        /// </summary>
        private void ErrDisplay(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            dataS  = (new QUADETOR.Lib.ErrorCodeClass(devM, (int)data)).ToString() + ((ushort)(ActDataC.flags & 0x10) != 0 ? ", freq" : "");
        }


        /// <summary>
        /// Shows a raw cell value as text through the input/output converter; the (ushort) cast
        /// means the cell must hold a boxed ushort.
        /// </summary>
        private void InputOutputDisplay(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            dataS = IOconverter.ConvertToString((ushort)data);
        }

        /// <summary>
        /// Has the same shape as InputOutputDisplay but goes through the sample status converter.
        /// </summary>
        private void IOtoDisplay(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, GridControlTT.TT_cell cell)
        {
            dataS = Sampleconverter.ConvertToString((ushort)data);
        }


        /// <summary>
        /// Rounds every element of a jagged array in place to presnost decimals, using Math.Round's
        /// default round-half-to-even. When MinValue is above zero, values below it become 0.
        /// Example: 0.0349 with presnost 2 becomes 0.03, and with MinValue 0.05 it then becomes 0.
        /// </summary>
        private void RoundHarmonics(ref float[][] data, int presnost, float MinValue, ref float[][] dataU, ref float[][] dataI)
        {
            // A null array returns at once and a null row is skipped, so partly filled arrays are
            // accepted.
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


                    // When both dataU and dataI are given, a value becomes 0 where the matching
                    // voltage is under 0.5 or the matching current is under 0.01. Both arrays are
                    // read with the same i and j, so they need at least the shape of data.
                    if (dataU != null && dataI != null)
                    {
                        if (dataU[i][j] < 0.5f || dataI[i][j] < 0.01f)
                            data[i][j] = 0;
                    }


                }
            }
        }



        //------------------GRAFY

        public void GrafINI()
        {
            try
            {
                ENVIS.Model.GrafInfo GI = new ENVIS.Model.GrafInfo(null);
                ENVIS.Model.CurveData CD = null;

                graf1.grInfo = GI;
                // Times are plotted as given, without local-time conversion; UpdateGraf stamps its
                // points with DateTime.Now.
                graf1.ZedGraf.GraphPane.XAxis.Scale.ConvertToLocalTime = false;
                graf1.ZedGraf.GraphPane.Title.Text = "";
                graf1.ZedGraf.GraphPane.Legend.Position = ZedGraph.LegendPos.Left;

                // Removing the axis only when the list is non-empty avoids an out-of-range error
                // on a pane that has no Y axis.
                if (graf1.ZedGraf.GraphPane.YAxisList.Count > 0)
                    graf1.ZedGraf.GraphPane.YAxisList.RemoveAt(0);


                // UpdateGraf branches on the same device test and looks curves up by labels such
                // as "Idc1[A]" and "U1[V]", which pair these velicina and jednotka values. A
                // lookup that finds no curve is skipped by its null check, so that curve silently
                // gets no points.
                if (devM.DeviceConnected.isDeviceType(DeviceTT.TT_Band1, DeviceTT.TT_Band))
                {
                    CD = new ENVIS.Model.CurveData();
                    CD.jednotka = "A";
                    CD.velicina = "Idc1";
                    graf1.Graf_Pridat_radu(CD);


                    CD = new ENVIS.Model.CurveData();
                    CD.jednotka = "A";
                    CD.velicina = "Iac1";
                    graf1.Graf_Pridat_radu(CD);

                    CD = new ENVIS.Model.CurveData();
                    CD.jednotka = "°C";
                    CD.velicina = "T";
                    graf1.Graf_Pridat_radu(CD);
                }
                else
                {
                    // One voltage curve U1 to U3 and one current curve I1 to I3 for each of the
                    // three phases.
                    for (int i = 0; i < 3; i++)
                    {
                        CD = new ENVIS.Model.CurveData();
                        CD.jednotka = "V";
                        CD.velicina = "U" + (i + 1).ToString();
                        graf1.Graf_Pridat_radu(CD);
                    }

                    for (int i = 0; i < 3; i++)
                    {
                        CD = new ENVIS.Model.CurveData();
                        CD.jednotka = "A";
                        CD.velicina = "I" + (i + 1).ToString();
                        graf1.Graf_Pridat_radu(CD);
                    }
                }

                graf1.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;


                // graf2 is set up the same way and always gets P1 to P3 and Q1 to Q3, even for
                // TT_Band1 and TT_Band. For those types UpdateGraf adds points to graf2 only as
                // NaN while communication is down.
                GI = new ENVIS.Model.GrafInfo(null);
                CD = null;

                graf2.grInfo = GI;
                graf2.ZedGraf.GraphPane.XAxis.Scale.ConvertToLocalTime = false;
                graf2.ZedGraf.GraphPane.Title.Text = "";
                graf2.ZedGraf.GraphPane.Legend.Position = ZedGraph.LegendPos.Left;

                if (graf2.ZedGraf.GraphPane.YAxisList.Count > 0)
                    graf2.ZedGraf.GraphPane.YAxisList.RemoveAt(0);

                for (int i = 0; i < 3; i++)
                {
                    CD = new ENVIS.Model.CurveData();
                    CD.jednotka = "W";
                    CD.velicina = "P" + (i + 1).ToString();
                    graf2.Graf_Pridat_radu(CD);
                }

                for (int i = 0; i < 3; i++)
                {
                    CD = new ENVIS.Model.CurveData();
                    CD.jednotka = "var";
                    CD.velicina = "Q" + (i + 1).ToString();
                    graf2.Graf_Pridat_radu(CD);
                }

                graf2.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;
            }
            catch (Exception e)
            {
                Zapamatuj.LogException(e);
            }
        }


        public void UpdateGraf()
        {
            // One timestamp serves every point added in this call, so all curves in both graphs
            // line up on the X axis.
            DateTime DT = DateTime.Now;

            try
            {
                #region MinMaxTimeInGrafInfo
                // UpdateGraf treats selMinTime equal to DateTime.MinValue as not yet started, so
                // the range start is set once, on the first call. The end moves to the current
                // time on every call, so the range grows as points arrive.
                if (graf1.grInfo.selMinTime == DateTime.MinValue)
                {
                    graf1.grInfo.selMinTime = DT;
                    graf1.grInfo.minTime = DT;
                }

                graf1.grInfo.selMaxTime = DT;
                graf1.grInfo.maxTime = DT;

                if (graf2.grInfo.selMinTime == DateTime.MinValue)
                {
                    graf2.grInfo.selMinTime = DT;
                    graf2.grInfo.minTime = DT;
                }

                graf2.grInfo.selMaxTime = DT;
                graf2.grInfo.maxTime = DT;
                #endregion


                // Without working communication, every curve in both graphs gets a NaN point at
                // the current time. The method then returns before rescaling or redrawing.
                if (this.ActDataC.FunkcniKomunikace == false)
                {
                    for (int i = 0; i < graf1.ZedGraf.GraphPane.CurveList.Count; i++)
                        graf1.ZedGraf.GraphPane.CurveList[i].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), double.NaN);

                    for (int i = 0; i < graf2.ZedGraf.GraphPane.CurveList.Count; i++)
                        graf2.ZedGraf.GraphPane.CurveList[i].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), double.NaN);

                    return;
                }
                else if (devM.DeviceConnected.isDeviceType(DeviceTT.TT_Band1, DeviceTT.TT_Band))
                {

                    if (graf1.ZedGraf.GraphPane.CurveList["Idc1[A]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["Idc1[A]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.iL[4]);
                    if (graf1.ZedGraf.GraphPane.CurveList["Iac1[A]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["Iac1[A]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.iL[0]);
                    if (graf1.ZedGraf.GraphPane.CurveList["T[°C]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["T[°C]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.iL[8]);

                }
                else if (devM.DeviceConnected.isDeviceType(DeviceTT.TT_Band0)) //sml
                {
                     if (graf1.ZedGraf.GraphPane.CurveList["U1[V]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["U1[V]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.dataSML.uLN1C);
                    if (graf1.ZedGraf.GraphPane.CurveList["U2[V]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["U2[V]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.dataSML.uLN2C);
                    if (graf1.ZedGraf.GraphPane.CurveList["U3[V]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["U3[V]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.dataSML.uLN3C);

                    if (graf1.ZedGraf.GraphPane.CurveList["I1[A]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["I1[A]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.dataSML.i1C);
                    if (graf1.ZedGraf.GraphPane.CurveList["I2[A]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["I2[A]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.dataSML.i2C);
                    if (graf1.ZedGraf.GraphPane.CurveList["I3[A]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["I3[A]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.dataSML.i3C);

                }
                else //pa
                {

                    // All other device types use phases 0 to 2 of uLN and iL, the same values
                    // shown in grid 1.
                    if (graf1.ZedGraf.GraphPane.CurveList["U1[V]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["U1[V]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.uLN[0]);
                    if (graf1.ZedGraf.GraphPane.CurveList["U2[V]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["U2[V]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.uLN[1]);
                    if (graf1.ZedGraf.GraphPane.CurveList["U3[V]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["U3[V]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.uLN[2]);

                    if (graf1.ZedGraf.GraphPane.CurveList["I1[A]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["I1[A]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.iL[0]);
                    if (graf1.ZedGraf.GraphPane.CurveList["I2[A]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["I2[A]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.iL[1]);
                    if (graf1.ZedGraf.GraphPane.CurveList["I3[A]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["I3[A]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.iL[2]);
                }

                // Auto range on X lets AxisChange recalculate the scale to cover the new point
                // before LimitScale runs and the graph is redrawn.
                graf1.ZedGraf.GraphPane.XAxis.Scale.MinAuto = true;
                graf1.ZedGraf.GraphPane.XAxis.Scale.MaxAuto = true;
                graf1.ZedGraf.GraphPane.AxisChange();
                graf1.LimitScale();
                graf1.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;
                graf1.ZedGraf.Refresh();

                // graf2 gets no points for TT_Band1 or TT_Band. TT_Band0 reads dataSML, and all
                // other types read phases 0 to 2 of pwr and var.
                if (!devM.DeviceConnected.isDeviceType(DeviceTT.TT_Band1, DeviceTT.TT_Band))
                {
                    if (devM.DeviceConnected.isDeviceType(DeviceTT.TT_Band0)) //sml
                    {
                        if (graf2.ZedGraf.GraphPane.CurveList["P1[W]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["P1[W]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.dataSML.p1C);
                        if (graf2.ZedGraf.GraphPane.CurveList["P2[W]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["P2[W]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.dataSML.p2C);
                        if (graf2.ZedGraf.GraphPane.CurveList["P3[W]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["P3[W]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.dataSML.p3C);

                        if (graf2.ZedGraf.GraphPane.CurveList["Q1[var]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["Q1[var]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.dataSML.var1C);
                        if (graf2.ZedGraf.GraphPane.CurveList["Q2[var]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["Q2[var]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.dataSML.var2C);
                        if (graf2.ZedGraf.GraphPane.CurveList["Q3[var]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["Q3[var]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.dataSML.var3C);
                    }
                    else
                    {
                        if (graf2.ZedGraf.GraphPane.CurveList["P1[W]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["P1[W]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.pwr[0]);
                        if (graf2.ZedGraf.GraphPane.CurveList["P2[W]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["P2[W]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.pwr[1]);
                        if (graf2.ZedGraf.GraphPane.CurveList["P3[W]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["P3[W]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.pwr[2]);

                        if (graf2.ZedGraf.GraphPane.CurveList["Q1[var]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["Q1[var]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.var[0]);
                        if (graf2.ZedGraf.GraphPane.CurveList["Q2[var]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["Q2[var]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.var[1]);
                        if (graf2.ZedGraf.GraphPane.CurveList["Q3[var]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["Q3[var]"].AddPoint(ZedGraph.XDate.DateTimeToXLDate(DT), this.ActDataC.var[2]);
                    }
                }

                // graf2 is rescaled and redrawn even when no point was added to it in this call.
                graf2.ZedGraf.GraphPane.XAxis.Scale.MinAuto = true;
                graf2.ZedGraf.GraphPane.XAxis.Scale.MaxAuto = true;
                graf2.ZedGraf.GraphPane.AxisChange();
                graf2.LimitScale();
                graf2.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;
                graf2.ZedGraf.Refresh();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
