/*
 * A form that drives calibrator output through a sequence of test points and logs what the
 * connected device measures at each one. Each Start method launches one worker thread, as long as
 * the previous worker has ended. The worker calls Add_* steps that share the Stop flag, program a
 * calibrator and wait for it to settle. Each step then calls M.Measure and reads the results from
 * M.r. ReportLN marshals each tab-separated result row onto the UI thread and appends it to the m1
 * memo, so the log can be copied column by column.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.Calibrators;
using QUADETOR.Structures.SMP;
using ZedGraph;

namespace QUADETOR.GUILib
{
    public partial class Calibration_EN_61557_12 : DevExpress.XtraEditors.XtraForm
    {
        public DeviceManager devM;                      // ovladani prevodniku
        public SmpActDataC ActDataC;                    // kompaktni data prevodniku
        public MeasureD M;                              // data s merenimi hodnotami
        public UniversalConstants Const;
        /// <summary>
        /// Set by the Stop button and read at the start of every Add_* step, so a stop takes effect
        /// at the next step, not during a running settle delay.
        /// </summary>
        bool Stop = false;
        bool p4;
        bool DoNotRefresh = false;
        /// <summary>
        /// Exactly 300 rows are created in the constructor and bound to the grid, so any index the
        /// grid uses must stay below 300.
        /// </summary>
        public Row[] data = new Row[300];               // pole radku pro zobrazeni v tabulce
        private float rad = (float)Math.PI / 180.0f;    // Uhel -> Radian
        private System.Windows.Forms.Timer t;
        private int MeasStep;                           // Sleep casovani
        /// <summary>
        /// Settling delay in milliseconds after CalibratorsBasic.SetValues in Add_U and Add_I,
        /// before measuring.
        /// </summary>
        private int tim1 = 3000;
        /// <summary>
        /// Settling delay in milliseconds for the steps that program harmonics on FlukeKalibrator
        /// (P, Q, S, PF and the harmonic steps).
        /// </summary>
        private int tim2 = 5000;
        private Minputs input = new Minputs();          // metody pro pre-amp vstupy
        private CmkL cmk = new CmkL();                  // metody pro ComTest N1 & N3
        private int Gy = 26;                            // (nonBrno) Y-ova osa na grafu
        private bool fl_120nom;                         // c4p 120V (nonBrno)
        private bool fl_60Hz;
        private CBrno bk = new CBrno();                 // metody pro Brno
        private int FlickerState = 1;                   // Stav flickeru: 0=wait,1=measure,2=result ready

        private System.ComponentModel.IContainer components;
        private MemoEdit m1;
        private SimpleButton bStart;
        private SimpleButton bStop;
        private TextEdit tUnom;
        private TextEdit tInom;
        private TextEdit tFnom;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private CheckEdit cU;
        private CheckEdit cI;
        private CheckEdit cP;
        private CheckEdit cQ;
        private CheckEdit cS;
        private CheckEdit cF;
        private CheckEdit cPF;
        private CheckEdit cTHDu;
        private CheckEdit cTHDi;
        private LabelControl labelControl4;
        private TextEdit tIzavit;
        private LabelControl labelControl5;
        private TextEdit tT1;
        private LabelControl labelControl6;
        private TextEdit tT2;
        private LabelControl labelControl7;
        private TextEdit tTeplota;
        private CheckEdit cK;
        private DevExpress.XtraGrid.GridControl grc1;
        private MemoEdit m2;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView gv1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gb1;
        private SimpleButton bStart2;
        private CheckEdit c4p;
        private SimpleButton bClear2;
        private SimpleButton bClearH2;
        private SimpleButton bStart2H;
        private SimpleButton bSaveToF;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private LabelControl lBrnoState;
        private SimpleButton bState2;
        private SimpleButton bState1;
        private SimpleButton bState0;
        private SimpleButton bBrnoP;
        private SimpleButton bBrnoI;
        private SimpleButton bBrnoHDO216;
        private SimpleButton bBrnoIharmU;
        private SimpleButton bBrnoHarmU;
        private SimpleButton bBrnoPodpeti;
        private SimpleButton bBrnoUnb;
        private SimpleButton bBrnoU;
        private SimpleButton bBrnoF;
        private SimpleButton bBrnoFlicker;
        private SimpleButton bBrnoHI;
        private SimpleButton bBrnoHDO1060;
        private SimpleButton bBrnoI5;
        private SimpleButton bBrnoHI5A;
        private SimpleButton bBrnoP5A;
        private SimpleButton bBrnoFlickerInst;
        private CheckEdit cBrnoDelay;
        private MemoEdit memoEdit1;
        private TextEdit tBrnoInom;
        private TextEdit tBrnoUnom;
        private LabelControl labelControl10;
        private LabelControl labelControl8;
        private TextEdit tBrnoVEcnt;
        private LabelControl labelControl9;
        private TextEdit tBrnoVEtol;
        private LabelControl labelControl11;
        private CheckEdit chk60;

        /// <summary>
        /// Parameterless constructor that only builds the controls; devM, Const, ActDataC and M
        /// stay null, so the measuring steps cannot run on an instance made this way.
        /// </summary>
        public Calibration_EN_61557_12()
        {
            InitializeComponent();
        }

        public Calibration_EN_61557_12(DeviceManager devM, UniversalConstants Const)
        {
            InitializeComponent();
            // Must follow InitializeComponent because it writes into m2, tBrnoUnom and tBrnoInom,
            // which exist only after the controls are built.
            LoadFromRegister();

            this.devM = devM;
            this.Const = Const;
            ActDataC = new SmpActDataC(devM);
            // configVersion is set to -1 before MeasureD is constructed from ActDataC, so MeasureD
            // receives the object already in that state.
            this.ActDataC.configVersion = -1;
            M = new MeasureD(this.ActDataC);

            // Columns are added in descending order: the first added has FieldName "c100" and the
            // last "c1", so Columns[0] is "c100".
            for (int i = 0; i < 100; i++) // 100 sloupcu
            {
                this.gb1.Columns.Add(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn()
                { FieldName = "c" + (100 - i).ToString(), Caption = (100 - i).ToString(), Visible = true });
            }
            // Pins the first added column, "c100", to the left edge so it stays visible while the
            // other 99 scroll.
            this.gb1.Columns[0].Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;

            // One Row per slot, constructed with its own index, so the grid never meets a null
            // entry in data.
            for (int i = 0; i < 300; i++)
            {
                this.data[i] = new Row(i);
            }
            this.grc1.DataSource = this.data;
        }

        private void SaveToRegister()
        {
            // Persists the m2 text and the two nominal-value boxes under the "Calibrator" registry
            // section; LoadFromRegister reads the same three keys back.
            string str = m2.Text;
            RegENVIS.writeString("Calibrator", "EN_61557_s", str);
            RegENVIS.writeString("Calibrator", "EN_61557_tBrnoUnom", tBrnoUnom.Text);
            RegENVIS.writeString("Calibrator", "EN_61557_tBrnoInom", tBrnoInom.Text);
        }

        private void LoadFromRegister()
        {
            string str = RegENVIS.Read("Calibrator", "EN_61557_s", "");
            // When no m2 text was stored, the two nominal boxes are left at their designer values
            // and the "230" and "5" defaults below are not applied either.
            if (string.IsNullOrEmpty(str))
                return;
            m2.Text = str;
            tBrnoUnom.Text = RegENVIS.Read("Calibrator", "EN_61557_tBrnoUnom", "230");
            tBrnoInom.Text = RegENVIS.Read("Calibrator", "EN_61557_tBrnoInom", "5");
        }

        private void bStart_Click(object sender, EventArgs e)
        {
            Start3();
        }

        private void bStop_Click(object sender, EventArgs e)
        {
            // Also sets the stop flag of the CBrno helper, so a single button stops both this
            // form's steps and that helper's work.
            Stop = true;
            this.bk.stop = true;
        }


        public void Start()
        {
            ThreadStart ts = delegate { Work(); };
            // Only one worker may run at a time: if the last thread stored in TClist is still
            // alive, the click is ignored and Stop is left untouched.
            if (TClist != null)
                if (TClist.IsAlive) return;
            // Stop is cleared before the new thread starts, so an earlier Stop press does not end
            // the new run at its first step.
            Stop = false;
            TClist = new Thread(ts);
            TClist.Start();
        }

        public void Start2()
        {
            ThreadStart ts = delegate { Work2(); };
            if (TClist != null)
                if (TClist.IsAlive) return;
            Stop = false;
            TClist = new Thread(ts);
            TClist.Start();
        }

        public void Start2H()
        {
            ThreadStart ts = delegate { Work2H(); };
            if (TClist != null)
                if (TClist.IsAlive) return;
            Stop = false;
            TClist = new Thread(ts);
            TClist.Start();
        }

        public void Start3()
        {
            ThreadStart ts = delegate { Work3(); };
            if (TClist != null)
                if (TClist.IsAlive) return;
            Stop = false;
            TClist = new Thread(ts);
            TClist.Start();
        }



        /// <summary>
        /// Replaces the whole m1 text rather than appending, marshalled to the UI thread.
        /// </summary>
        private void Report(string s) // Cast vypisu s nastavenou hodnotou
        {
            SimpleDelegate del = delegate
            {
                m1.Text = s;
            };
            // Invoke blocks the worker until the UI thread has run the delegate, so log lines
            // appear in the same order the steps produce them.
            Invoke(del);
        }

        private void ReportLN(params string[] s) // Zapis do lblStatus i na dalsi radek
        {
            SimpleDelegate del = delegate
            {
                string text = "";
                // A tab follows every element, including the last, so each row ends with a tab
                // before CRLF. An empty string therefore still takes one column, and the padding
                // "" arguments in the Add_* calls keep the columns aligned.
                for (int i = 0; i < s.Length; i++)
                    text += s[i] + "\t";
                m1.Text += text + "\r\n";
                // Selecting the final character moves the caret to the end, so ScrollToCaret keeps
                // the newest line in view.
                m1.Select(m1.Text.Length - 1, 1);
                m1.ScrollToCaret();
            };
            Invoke(del);
        }

        /// <summary>
        /// Produces 16 tab-separated values: for each of d[0] to d[3], its avg, max, min and std.
        /// There is a tab between groups but none at the end, and d must have at least four
        /// elements.
        /// </summary>
        private string GetL(DataItem[] d) // [4] -> "avg,max,min,std"
        {
            string str = "";
            for (int i = 0; i < 4; i++) // avg,max,min,std
            {
                str += d[i].avg.ToString() + "\t"; // hodnoty
                str += d[i].max.ToString() + "\t";
                str += d[i].min.ToString() + "\t";
                str +=   d[i].std.ToString();
                if (i < 3) str += "\t"; // tabelator mezi hodonotami, ale ne za posledni hodnotou
            }
            return str;
        }

        /// <summary>
        /// Same 16-value layout as GetL, taken from column order of the 2-D array; callers pass the
        /// harmonic order minus one, so harmonic 3 reads d[i, 2].
        /// </summary>
        private string GetH(DataItem[,] d, int order) // int order -1 == 1-1 = 0 == m[0]
        {
            string str = "";
            for (int i = 0; i < 4; i++) // avg,max,min,std
            {
                str += d[i, order].avg.ToString() + "\t"; // hodnoty
                str += d[i, order].max.ToString() + "\t";
                str += d[i, order].min.ToString() + "\t";
                str +=   d[i, order].std.ToString();
                if (i < 3) str += "\t"; // tabelator mezi hodonotami, ale ne za posledni hodnotou
            }
            return str;
        }


        // ================= Kroky Nastaveni, Mereni a Vypisu v testu =======================================

        private void Add_F(float f, float U, bool Measure)
        {
            // Returns before touching the calibrator or logging anything, so a stopped run leaves
            // no "- no" line for the remaining steps.
            if (Stop) return;
            if (cF.Checked && Measure)
            {
                CalibratorsBasic.SetValues(f, U, 0f); // (frequency, v_mean, v_diff)
                // Waits 22 s instead of tim1 before measuring frequency.
                Thread.Sleep(22000);
                M.Measure();
            }
            // The frequency row has 17 fields and no GetL block or temperature, unlike the other
            // rows.
            if (cF.Checked && Measure)
                ReportLN("F", f.ToString(), "", M.r.F.avg.ToString(), M.r.F.max.ToString(), M.r.F.min.ToString(), M.r.F.std.ToString(), "", U.ToString(),
                    "", "", "", "", "", "", "", "");
            else
                ReportLN("F - no");
        }

        /// <summary>
        /// Sets 50 Hz with the given voltage and no current. The row places nominal, then
        /// avg/max/min/std of U[4], then the set voltage, then ten blanks, so the GetL block starts
        /// at field 20, as in the I, P, Q, S, PF and harmonic rows.
        /// </summary>
        private void Add_U(float U, bool Measure) // [100,95];
        {
            if (Stop) return;
            if (cU.Checked && Measure)
            {
/* Main Ref */      CalibratorsBasic.SetValues(50f, U, 0f); // (frequency, v_mean, v_diff)
                Thread.Sleep(tim1);
                M.Measure();
            }
            if (cU.Checked && Measure)
                ReportLN("U", U.ToString(), "", M.r.U[4].avg.ToString(), M.r.U[4].max.ToString(), M.r.U[4].min.ToString(), M.r.U[4].std.ToString(), "", U.ToString(),
                      "", "", "", "", "", "", "", "", "", "", GetL(M.r.U), "", M.r.T.avg.ToString());
            else
                ReportLN("U - no");
        }

        private void Add_I(float U, float I, bool Measure)
        {
            if (Stop) return;
            if (cI.Checked && Measure)
            {
                CalibratorsBasic.SetValues(50f, U, I * Ik); // (frequency, v_mean, v_diff)
                Thread.Sleep(tim1);
                M.Measure();
            }
            if (cI.Checked && Measure)
                ReportLN("I", I.ToString(), "", M.r.I[4].avg.ToString(), M.r.I[4].max.ToString(), M.r.I[4].min.ToString(), M.r.I[4].std.ToString(), "",
                 U.ToString(), I.ToString(), "", "", "", "", "", "", "", "", "", GetL(M.r.I), "", M.r.T.avg.ToString());
            else
                ReportLN("I - no");
        }

        /// <summary>
        /// Programs a single fundamental for voltage (phase 0) and current (phase -Fi). It sets the
        /// range, enables the current channel and output, waits tim2 and measures.
        /// </summary>
        private void Add_P(float U, float I, float Fi)
        {
            if (Stop) return;
            if (cP.Checked)
            {
                FlukeKalibrator.ClearHarmonics();
                FlukeKalibrator.Gvalues.Uh.Clear();
                FlukeKalibrator.Gvalues.Ih.Clear();
                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(1, U, 0));
                // The current phase is -Fi, so it lags the voltage by Fi degrees, and the expected
                // power below is computed from that same Fi.
                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(1, I * Ik, -Fi));
                FlukeKalibrator.SetRange(U, I);
                FlukeKalibrator.SetHarmonics();
                FlukeKalibrator.SendCmd("PHASe1:CURRent ON");
                FlukeKalibrator.SendCmd("OUTPut ON");
                Thread.Sleep(tim2);
                M.Measure();
            }
            // Expected P is U·I·cos(Fi·rad); for example U=230, I=5, Fi=60 gives 230·5·0.5 = 575.
            // The cosine is also logged to two decimals.
            if (cP.Checked)
                ReportLN("P", ((float)(U * I * Math.Cos(Fi * rad))).ToString(), "", M.r.P[4].avg.ToString(), M.r.P[4].max.ToString(), M.r.P[4].min.ToString(), M.r.P[4].std.ToString(), "", U.ToString(),
                    I.ToString(), Math.Cos(Fi * rad).ToString("F2"), "", "", "", "", "", "", "", "", GetL(M.r.P), "", M.r.T.avg.ToString());
            else
                ReportLN("P - no");
        }

        /// <summary>
        /// Same calibrator setup as Add_P; only the logged expectation and the measured quantity
        /// differ.
        /// </summary>
        private void Add_Q(float U, float I, float Fi)
        {
            if (Stop) return;
            if (cQ.Checked)
            {
                FlukeKalibrator.ClearHarmonics();
                FlukeKalibrator.Gvalues.Uh.Clear();
                FlukeKalibrator.Gvalues.Ih.Clear();
                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(1, U, 0));
                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(1, I * Ik, -Fi));
                FlukeKalibrator.SetRange(U, I);
                FlukeKalibrator.SetHarmonics();
                FlukeKalibrator.SendCmd("PHASe1:CURRent ON");
                FlukeKalibrator.SendCmd("OUTPut ON");
                Thread.Sleep(tim2);
                M.Measure();
            }
            // Expected Q is U·I·sin(Fi·rad); for example U=230, I=5, Fi=60 gives 230·5·0.866 ≈
            // 995.9.
            if (cQ.Checked)
                ReportLN("Q", ((float)(U * I * Math.Sin(Fi * rad))).ToString(), "", M.r.Q[4].avg.ToString(), M.r.Q[4].max.ToString(), M.r.Q[4].min.ToString(), M.r.Q[4].std.ToString(), "", U.ToString(),
                   I.ToString(), Math.Sin(Fi * rad).ToString("F2"), "", "", "", "", "", "", "", "", GetL(M.r.Q), "", M.r.T.avg.ToString());
            else
                ReportLN("Q - no");
        }

        private void Add_S(float U, float I, float Fi)
        {
            if (Stop) return;
            if (cS.Checked)
            {
                FlukeKalibrator.ClearHarmonics();
                FlukeKalibrator.Gvalues.Uh.Clear();
                FlukeKalibrator.Gvalues.Ih.Clear();
                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(1, U, 0));
                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(1, I * Ik, -Fi));
                FlukeKalibrator.SetRange(U, I);
                FlukeKalibrator.SetHarmonics();
                FlukeKalibrator.SendCmd("PHASe1:CURRent ON");
                FlukeKalibrator.SendCmd("OUTPut ON");
                Thread.Sleep(tim2);
                M.Measure();
            }
            if (cS.Checked)
                ReportLN("S", ((float)(U * I)).ToString(), "", M.r.S[4].avg.ToString(), M.r.S[4].max.ToString(), M.r.S[4].min.ToString(), M.r.S[4].std.ToString(), "", U.ToString(),
                    I.ToString(), Math.Cos(Fi * rad).ToString("F2"), "", "", "", "", "", "", "", "", GetL(M.r.S), "", M.r.T.avg.ToString());
            else
                ReportLN("S - no");
        }

        private void Add_PF(float U, float I, float Fi)
        {
            if (Stop) return;
            if (cPF.Checked)
            {
                FlukeKalibrator.ClearHarmonics();
                FlukeKalibrator.Gvalues.Uh.Clear();
                FlukeKalibrator.Gvalues.Ih.Clear();
                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(1, U, 0));
                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(1, I * Ik, -Fi));
                FlukeKalibrator.SetRange(U, I);
                FlukeKalibrator.SetHarmonics();
                FlukeKalibrator.SendCmd("PHASe1:CURRent ON");
                FlukeKalibrator.SendCmd("OUTPut ON");
                Thread.Sleep(tim2);
                M.Measure();
            }
            // Expected PF is cos(Fi·rad), formatted "F2", so Fi=60 logs "0.50" (decimal separator
            // per current culture).
            if (cPF.Checked)
                ReportLN("PF", Math.Cos(Fi * rad).ToString("F2"), "", M.r.PF[4].avg.ToString(), M.r.PF[4].max.ToString(), M.r.PF[4].min.ToString(), M.r.PF[4].std.ToString(), "", U.ToString(),
                   I.ToString(), Math.Cos(Fi * rad).ToString("F2"), "", "", "", "", "", "", "", "", GetL(M.r.PF), "", M.r.T.avg.ToString());
            else
                ReportLN("PF - no");
        }

        /// <summary>
        /// Sends a voltage fundamental Un plus one harmonic of the given order at amplitude U, both
        /// at phase 0. The row logs the harmonic and the THDu reading.
        /// </summary>
        private void Add_HU(float Un, float U, int order)
        {
            if (Stop) return;
            if (cTHDu.Checked)
            {
                FlukeKalibrator.ClearHarmonics();
                FlukeKalibrator.Gvalues.Uh.Clear();
                FlukeKalibrator.Gvalues.Ih.Clear();
                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(1, Un, 0));
                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(order, U, 0));
                // The current argument of SetRange is fixed at 3 here, not derived from any input.
                FlukeKalibrator.SetRange(Un, 3f);
                FlukeKalibrator.SetHarmonics();
                FlukeKalibrator.SendCmd("OUTPut ON");
                Thread.Sleep(tim2);
                M.Measure();
            }
            // Harmonic results are read at order - 1, so order 5 uses Hu[4, 4]. Expected THDu is
            // U/Un·100, for example 23/230·100 = 10.
            if (cTHDu.Checked)
                ReportLN("Hu", U.ToString(), order.ToString(), M.r.Hu[4, order - 1].avg.ToString(), M.r.Hu[4, order - 1].max.ToString(), M.r.Hu[4, order - 1].min.ToString(), M.r.Hu[4, order - 1].std.ToString(), "", U.ToString(),
                    "", "", "", "THDu", (U/Un * 100f).ToString(), M.r.THDu[4].avg.ToString(), M.r.THDu[4].max.ToString(), M.r.THDu[4].min.ToString(), M.r.THDu[4].std.ToString(), "", GetH(M.r.Hu, order-1), "", M.r.T.avg.ToString());
            else
                ReportLN("Hu - no");
        }

        private void Add_HI(float Un, float In, float I, int order)
        {
            if (Stop) return;
            if (cTHDi.Checked)
            {
                FlukeKalibrator.ClearHarmonics();
                FlukeKalibrator.Gvalues.Uh.Clear();
                FlukeKalibrator.Gvalues.Ih.Clear();
                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(1, Un, 0));
                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(1, In * Ik, 0));
                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(order, I * Ik, 0));
                // The current range is twice the nominal fundamental, for example In=5 gives 10,
                // while the voltage range follows Un.
                FlukeKalibrator.SetRange(Un, In * 2f);
                FlukeKalibrator.SetHarmonics();
                FlukeKalibrator.SendCmd("PHASe1:CURRent ON");
                FlukeKalibrator.SendCmd("OUTPut ON");
                Thread.Sleep(tim2);
                M.Measure();
            }
            if (cTHDi.Checked)
            ReportLN("Hi", I.ToString(), order.ToString(), M.r.Hi[4, order - 1].avg.ToString(), M.r.Hi[4, order - 1].max.ToString(), M.r.Hi[4, order - 1].min.ToString(), M.r.Hi[4, order - 1].std.ToString(), "", Un.ToString(),
              In.ToString(), "", "", "THDi", (I / In * 100f).ToString(), M.r.THDi[4].avg.ToString(), M.r.THDi[4].max.ToString(), M.r.THDi[4].min.ToString(), M.r.THDi[4].std.ToString(), "", GetH(M.r.Hi, order - 1), "", M.r.T.avg.ToString());
            else
                ReportLN("Hi - no");
        }


        /// <summary>
        /// Similar to Add_HU but without SetRange. The row logs only THDu statistics, with label
        /// fields mixed in, so its columns do not line up with the other rows.
        /// </summary>
        private void Add_THDu(float Un, float U, int order)
        {
            if (Stop) return;
            if (cTHDu.Checked)
            {
                FlukeKalibrator.ClearHarmonics();
                FlukeKalibrator.Gvalues.Uh.Clear();
                FlukeKalibrator.Gvalues.Ih.Clear();
                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(1, Un, 0)); // fundamental magnitude
                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(order, U, 0)); // harmonic magnitude
                FlukeKalibrator.SetHarmonics();
                // The tim2 delay comes before "OUTPut ON", so M.Measure runs straight after the
                // output is switched on.
                Thread.Sleep(tim2);
                FlukeKalibrator.SendCmd("OUTPut ON");
                M.Measure();
            }
            if (cTHDu.Checked)
            ReportLN("U", U.ToString(), "order", order.ToString(), "THDu", (U / Un * 100f).ToString(), "", "avg", M.r.THDu[4].avg.ToString(), "max", M.r.THDu[4].max.ToString(), "min", M.r.THDu[4].min.ToString(), "std", M.r.THDu[4].std.ToString());
            else
                ReportLN("THDu - no");
        }

        /// <summary>
        /// Current counterpart of Add_THDu: no SetRange, the delay comes before "OUTPut ON", and
        /// the row logs only THDi statistics with its expected value I/In·100.
        /// </summary>
        private void Add_THDi(float Un, float In, float I, int order)
        {
            if (Stop) return;
            if (cTHDi.Checked)
            {
                FlukeKalibrator.ClearHarmonics();
                FlukeKalibrator.Gvalues.Uh.Clear();
                FlukeKalibrator.Gvalues.Ih.Clear();
                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(1, Un, 0));
                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(1, In * Ik, 0));
                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(order, I * Ik, 0));
                FlukeKalibrator.SetHarmonics();
                FlukeKalibrator.SendCmd("PHASe1:CURRent ON");
                Thread.Sleep(tim2);
                FlukeKalibrator.SendCmd("OUTPut ON");
                M.Measure();
            }
            if (cTHDi.Checked)
                ReportLN("I", I.ToString(), "order", order.ToString(), "THDi", (I / In * 100f).ToString(), "", "avg", M.r.THDi[4].avg.ToString(), "max", M.r.THDi[4].max.ToString(), "min", M.r.THDi[4].min.ToString(), "std", M.r.THDi[4].std.ToString());
            else
                ReportLN("THDi - no");
        }
    }
}
