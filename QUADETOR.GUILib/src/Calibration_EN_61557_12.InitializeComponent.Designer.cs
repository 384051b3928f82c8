using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
    // InitializeComponent of Calibration_EN_61557_12 for the control fields declared in Calibration_EN_61557_12.cs,
    // and UpdateGrid that the test steps call; the controls stand in a plain flow on two tabs.
    public partial class Calibration_EN_61557_12
    {
        /// <summary>
        /// Shows the rows written so far. Skipped while DoNotRefresh is set (an unchecked section);
        /// runs on the form's thread when called from the test thread.
        /// </summary>
        private void UpdateGrid()
        {
            if (DoNotRefresh)
                return;
            SimpleDelegate del = delegate
            {
                grc1.RefreshDataSource();
            };
            if (InvokeRequired)
                Invoke(del);
            else
                del();
        }

        private static void FlowControls(Control parent, int x, int y, params Control[] controls)
        {
            foreach (Control c in controls)
            {
                c.Location = new System.Drawing.Point(x, y);
                parent.Controls.Add(c);
                y += c.Height + 4;
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m1 = new DevExpress.XtraEditors.MemoEdit();
            this.bStart = new DevExpress.XtraEditors.SimpleButton();
            this.bStop = new DevExpress.XtraEditors.SimpleButton();
            this.tUnom = new DevExpress.XtraEditors.TextEdit();
            this.tInom = new DevExpress.XtraEditors.TextEdit();
            this.tFnom = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.cU = new DevExpress.XtraEditors.CheckEdit();
            this.cI = new DevExpress.XtraEditors.CheckEdit();
            this.cP = new DevExpress.XtraEditors.CheckEdit();
            this.cQ = new DevExpress.XtraEditors.CheckEdit();
            this.cS = new DevExpress.XtraEditors.CheckEdit();
            this.cF = new DevExpress.XtraEditors.CheckEdit();
            this.cPF = new DevExpress.XtraEditors.CheckEdit();
            this.cTHDu = new DevExpress.XtraEditors.CheckEdit();
            this.cTHDi = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.tIzavit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.tT1 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.tT2 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.tTeplota = new DevExpress.XtraEditors.TextEdit();
            this.cK = new DevExpress.XtraEditors.CheckEdit();
            this.grc1 = new DevExpress.XtraGrid.GridControl();
            this.m2 = new DevExpress.XtraEditors.MemoEdit();
            this.gv1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gb1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.bStart2 = new DevExpress.XtraEditors.SimpleButton();
            this.c4p = new DevExpress.XtraEditors.CheckEdit();
            this.bClear2 = new DevExpress.XtraEditors.SimpleButton();
            this.bClearH2 = new DevExpress.XtraEditors.SimpleButton();
            this.bStart2H = new DevExpress.XtraEditors.SimpleButton();
            this.bSaveToF = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.lBrnoState = new DevExpress.XtraEditors.LabelControl();
            this.bState2 = new DevExpress.XtraEditors.SimpleButton();
            this.bState1 = new DevExpress.XtraEditors.SimpleButton();
            this.bState0 = new DevExpress.XtraEditors.SimpleButton();
            this.bBrnoP = new DevExpress.XtraEditors.SimpleButton();
            this.bBrnoI = new DevExpress.XtraEditors.SimpleButton();
            this.bBrnoHDO216 = new DevExpress.XtraEditors.SimpleButton();
            this.bBrnoIharmU = new DevExpress.XtraEditors.SimpleButton();
            this.bBrnoHarmU = new DevExpress.XtraEditors.SimpleButton();
            this.bBrnoPodpeti = new DevExpress.XtraEditors.SimpleButton();
            this.bBrnoUnb = new DevExpress.XtraEditors.SimpleButton();
            this.bBrnoU = new DevExpress.XtraEditors.SimpleButton();
            this.bBrnoF = new DevExpress.XtraEditors.SimpleButton();
            this.bBrnoFlicker = new DevExpress.XtraEditors.SimpleButton();
            this.bBrnoHI = new DevExpress.XtraEditors.SimpleButton();
            this.bBrnoHDO1060 = new DevExpress.XtraEditors.SimpleButton();
            this.bBrnoI5 = new DevExpress.XtraEditors.SimpleButton();
            this.bBrnoHI5A = new DevExpress.XtraEditors.SimpleButton();
            this.bBrnoP5A = new DevExpress.XtraEditors.SimpleButton();
            this.bBrnoFlickerInst = new DevExpress.XtraEditors.SimpleButton();
            this.cBrnoDelay = new DevExpress.XtraEditors.CheckEdit();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.tBrnoInom = new DevExpress.XtraEditors.TextEdit();
            this.tBrnoUnom = new DevExpress.XtraEditors.TextEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.tBrnoVEcnt = new DevExpress.XtraEditors.TextEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.tBrnoVEtol = new DevExpress.XtraEditors.TextEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.chk60 = new DevExpress.XtraEditors.CheckEdit();
            this.SuspendLayout();
            this.bStart.Text = "Start";
            this.bStart.Click += new System.EventHandler(this.bStart_Click);
            this.bStop.Text = "Stop";
            this.bStop.Click += new System.EventHandler(this.bStop_Click);
            this.tUnom.Text = "230";
            this.tInom.Text = "5";
            this.tFnom.Text = "50";
            this.labelControl1.Text = "Unom";
            this.labelControl2.Text = "Inom";
            this.labelControl3.Text = "Fnom";
            this.cU.Properties.Caption = "U";
            this.cI.Properties.Caption = "I";
            this.cP.Properties.Caption = "P";
            this.cQ.Properties.Caption = "Q";
            this.cS.Properties.Caption = "S";
            this.cF.Properties.Caption = "F";
            this.cPF.Properties.Caption = "PF";
            this.cTHDu.Properties.Caption = "THDu";
            this.cTHDi.Properties.Caption = "THDi";
            this.labelControl4.Text = "Turns";
            this.tIzavit.Text = "1";
            this.labelControl5.Text = "T1 [ms]";
            this.tT1.Text = "3000";
            this.labelControl6.Text = "T2 [ms]";
            this.tT2.Text = "5000";
            this.labelControl7.Text = "Temperature";
            this.tTeplota.Text = "23";
            this.cK.Properties.Caption = "Constants";
            this.bStart2.Text = "Start 2";
            this.bStart2.Click += new System.EventHandler(this.bStart2_Click);
            this.c4p.Properties.Caption = "4 quadrants";
            this.bClear2.Text = "Clear";
            this.bClear2.Click += new System.EventHandler(this.bClear2_Click);
            this.bClearH2.Text = "Clear H";
            this.bClearH2.Click += new System.EventHandler(this.bClearH2_Click);
            this.bStart2H.Text = "Start 2H";
            this.bStart2H.Click += new System.EventHandler(this.bStart2H_Click);
            this.bSaveToF.Text = "Save to file";
            this.bSaveToF.Click += new System.EventHandler(this.bSaveToF_Click);
            this.lBrnoState.Text = "State";
            this.bState2.Text = "State 2";
            this.bState2.Click += new System.EventHandler(this.bState2_Click);
            this.bState1.Text = "State 1";
            this.bState1.Click += new System.EventHandler(this.bState1_Click);
            this.bState0.Text = "State 0";
            this.bState0.Click += new System.EventHandler(this.bState0_Click);
            this.bBrnoP.Text = "P";
            this.bBrnoP.Click += new System.EventHandler(this.bBrnoP_Click);
            this.bBrnoI.Text = "I";
            this.bBrnoI.Click += new System.EventHandler(this.bBrnoI_Click);
            this.bBrnoHDO216.Text = "HDO 216 Hz";
            this.bBrnoHDO216.Click += new System.EventHandler(this.bBrnoHDO_Click);
            this.bBrnoIharmU.Text = "Interharmonics U";
            this.bBrnoIharmU.Click += new System.EventHandler(this.bBrnoIharmU_Click);
            this.bBrnoHarmU.Text = "Harmonics U";
            this.bBrnoHarmU.Click += new System.EventHandler(this.bBrnoHarmU_Click);
            this.bBrnoPodpeti.Text = "Voltage dips";
            this.bBrnoPodpeti.Click += new System.EventHandler(this.bBrnoPodpeti_Click);
            this.bBrnoUnb.Text = "Unbalance";
            this.bBrnoUnb.Click += new System.EventHandler(this.bBrnoUnb_Click);
            this.bBrnoU.Text = "U";
            this.bBrnoU.Click += new System.EventHandler(this.bBrnoU_Click);
            this.bBrnoF.Text = "F";
            this.bBrnoF.Click += new System.EventHandler(this.bBrnoF_Click);
            this.bBrnoFlicker.Text = "Flicker";
            this.bBrnoFlicker.Click += new System.EventHandler(this.bBrnoFlicker_Click);
            this.bBrnoHI.Text = "Harmonics I";
            this.bBrnoHI.Click += new System.EventHandler(this.bBrnoHI_Click);
            this.bBrnoHDO1060.Text = "HDO 1060 Hz";
            this.bBrnoHDO1060.Click += new System.EventHandler(this.bBrnoHDO1060_Click);
            this.bBrnoI5.Text = "I 5 A";
            this.bBrnoI5.Click += new System.EventHandler(this.bBrnoI5_Click);
            this.bBrnoHI5A.Text = "Harmonics I 5 A";
            this.bBrnoHI5A.Click += new System.EventHandler(this.bBrnoHI5A_Click);
            this.bBrnoP5A.Text = "P 5 A";
            this.bBrnoP5A.Click += new System.EventHandler(this.bBrnoP5A_Click);
            this.bBrnoFlickerInst.Text = "Flicker Pinst";
            this.bBrnoFlickerInst.Click += new System.EventHandler(this.bBrnoFlickerInst_Click);
            this.cBrnoDelay.Properties.Caption = "Delay";
            this.tBrnoInom.Text = "5";
            this.tBrnoUnom.Text = "230";
            this.labelControl10.Text = "Inom";
            this.labelControl8.Text = "Unom";
            this.tBrnoVEcnt.Text = "6";
            this.labelControl9.Text = "VE count";
            this.tBrnoVEtol.Text = "1";
            this.labelControl11.Text = "VE tolerance [%]";
            this.chk60.Properties.Caption = "60 Hz";
            this.bSaveToF.Width = 100;
            this.m1.Size = new System.Drawing.Size(560, 120);
            this.m2.Size = new System.Drawing.Size(560, 80);
            this.m2.KeyDown += new KeyEventHandler(this.m2_KeyDown);
            this.memoEdit1.Size = new System.Drawing.Size(560, 120);
            this.gb1.Caption = "EN 61557-12";
            this.gv1.Bands.Add(this.gb1);
            this.gv1.GridControl = this.grc1;
            this.grc1.MainView = this.gv1;
            this.grc1.Size = new System.Drawing.Size(560, 300);
            this.grc1.PreviewKeyDown += new PreviewKeyDownEventHandler(this.grc1_PreviewKeyDown);
            this.grc1.EditorKeyDown += new KeyEventHandler(this.grc1_EditorKeyDown);
            this.xtraTabPage1.Text = "EN 61557-12";
            this.xtraTabPage2.Text = "Brno";
            this.xtraTabControl1.Dock = DockStyle.Fill;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.xtraTabPage1, this.xtraTabPage2 });
            FlowControls(this.xtraTabPage1, 8, 8, this.labelControl1, this.tUnom, this.labelControl2, this.tInom, this.labelControl3, this.tFnom,
                this.labelControl4, this.tIzavit, this.labelControl5, this.tT1, this.labelControl6, this.tT2, this.labelControl7, this.tTeplota);
            FlowControls(this.xtraTabPage1, 160, 8, this.cU, this.cI, this.cP, this.cQ, this.cS, this.cF, this.cPF, this.cTHDu, this.cTHDi, this.cK, this.c4p);
            FlowControls(this.xtraTabPage1, 300, 8, this.bStart, this.bStop, this.bStart2, this.bStart2H, this.bClear2, this.bClearH2, this.bSaveToF);
            FlowControls(this.xtraTabPage1, 8, 400, this.m2, this.grc1, this.m1);
            FlowControls(this.xtraTabPage2, 8, 8, this.labelControl8, this.tBrnoUnom, this.labelControl10, this.tBrnoInom, this.labelControl9, this.tBrnoVEcnt,
                this.labelControl11, this.tBrnoVEtol, this.cBrnoDelay, this.chk60, this.lBrnoState, this.bState0, this.bState1, this.bState2);
            FlowControls(this.xtraTabPage2, 200, 8, this.bBrnoF, this.bBrnoU, this.bBrnoUnb, this.bBrnoPodpeti, this.bBrnoHarmU, this.bBrnoIharmU,
                this.bBrnoHDO216, this.bBrnoHDO1060, this.bBrnoI, this.bBrnoI5, this.bBrnoHI, this.bBrnoHI5A, this.bBrnoP, this.bBrnoP5A,
                this.bBrnoFlicker, this.bBrnoFlickerInst);
            FlowControls(this.xtraTabPage2, 8, 560, this.memoEdit1);
            this.Controls.Add(this.xtraTabControl1);
            this.ClientSize = new System.Drawing.Size(600, 1000);
            this.Name = "Calibration_EN_61557_12";
            this.Text = "EN 61557-12";
            this.ResumeLayout(false);
        }
    }
}
