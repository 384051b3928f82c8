/*
 * Shows live measurement data for up to 16 indexes (the value of ActData.MPX), using one
 * SmpActDataPanel that is moved onto whichever of 16 tab pages is selected. Each update raised by
 * the panel's data object is copied into that index's snapshot in ActDataC and reveals its tab,
 * which the designer leaves hidden. When the selected tab differs from the index just received,
 * the selected tab's snapshot is copied back into the live object, so the shared panel keeps
 * showing the selected tab. Switching tabs reparents the panel, restores that tab's snapshot and
 * asks the panel to redraw.
 */
using DevExpress.XtraTab;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using Resources;
using System;
using System.Windows.Forms;

namespace QUADETOR.GUILib
{
    public partial class SimonActDataPanel : UserControl
    {
        /// <summary>
        /// The single display control shared by all tabs; only one page hosts it at a time.
        /// </summary>
        public SmpActDataPanel actDataPanel;
        /// <summary>
        /// The live data object owned by actDataPanel; it is the source when a snapshot is stored
        /// and the target when one is restored.
        /// </summary>
        SmpActDataC ActData;
        DeviceManager devM;

        /// <summary>
        /// Replaces the designer texts F1 to F16 with the localized GlobalTR.F0 pattern, page n
        /// getting the number n.
        /// </summary>
        void Translate()
        {
            xtraTabPage1.Text = string.Format(GlobalTR.F0, 1);
            xtraTabPage10.Text = string.Format(GlobalTR.F0, 10);
            xtraTabPage11.Text = string.Format(GlobalTR.F0, 11);
            xtraTabPage12.Text = string.Format(GlobalTR.F0, 12);
            xtraTabPage13.Text = string.Format(GlobalTR.F0, 13);
            xtraTabPage14.Text = string.Format(GlobalTR.F0, 14);
            xtraTabPage15.Text = string.Format(GlobalTR.F0, 15);
            xtraTabPage16.Text = string.Format(GlobalTR.F0, 16);

            xtraTabPage2.Text = string.Format(GlobalTR.F0, 2);
            xtraTabPage3.Text = string.Format(GlobalTR.F0, 3);
            xtraTabPage4.Text = string.Format(GlobalTR.F0, 4);
            xtraTabPage5.Text = string.Format(GlobalTR.F0, 5);
            xtraTabPage6.Text = string.Format(GlobalTR.F0, 6);
            xtraTabPage7.Text = string.Format(GlobalTR.F0, 7);
            xtraTabPage8.Text = string.Format(GlobalTR.F0, 8);
            xtraTabPage9.Text = string.Format(GlobalTR.F0, 9);
        }

        /// <summary>
        /// The panel starts on xtraTabPage1, matching the designer's SelectedTabPage. ActDataC is
        /// allocated by its field initializer before this body runs, so the loop only fills its 16
        /// slots, each starting with configVersion -1 until real data is copied in.
        /// </summary>
        public SimonActDataPanel(DeviceManager devM)
        {
            InitializeComponent();
            Translate();
            this.devM = devM;
            actDataPanel = new SmpActDataPanel(devM)
            {
                Parent = xtraTabPage1,
                Dock = DockStyle.Fill,
                Visible = true
            };
            ActData = actDataPanel.ActDataC;
            ActData.DataWasUpdated += ActData_DataWasUpdated;

            for (int a = 0; a < 16; a++)
            {
                ActDataC[a] = new SmpActDataC(devM)
                {
                    configVersion = -1
                };
            }

        }

        /// <summary>
        /// Copies A's measurement values into B element by element, so B keeps its own arrays and
        /// the live object held by actDataPanel stays the same instance. A null on either side
        /// makes this a no-op. The fixed loop bounds (5, 4, 4 by 50, 8) expect both objects' arrays
        /// to be at least that long.
        /// </summary>
        public void CopyFromTo(SmpActDataC A, SmpActDataC B)
        {
            if (B == null) return;
            if (A == null) return;
            B.FunkcniKomunikace = A.FunkcniKomunikace;
            B.SIMONPQ = A.SIMONPQ;
            B.configVersion = A.configVersion;
            B.fiUnbI = A.fiUnbI;
            B.unbI = A.unbI;
            B.unbU = A.unbU;
            B.errCode = A.errCode;
            B.inputOutput = A.inputOutput;
            B.underfl = A.underfl;
            B.overfl = A.overfl;
            B.PhaseOrder = A.PhaseOrder;
            B.frekvence = A.frekvence;
            B.Analog = A.Analog;

            for (int i = 0; i < 5; i++)
            {
                B.iL[i] = A.iL[i];
                B.pwr[i] = A.pwr[i];
                B.pwrfh[i] = A.pwrfh[i];
                B.var[i] = A.var[i];
                B.varfh[i] = A.varfh[i];
                B.S[i] = A.S[i];
                B.D[i] = A.D[i];
                B.PF[i] = A.PF[i];
                B.CosFi[i] = A.CosFi[i];
            }

            for (int i = 0; i < 4; i++)
            {
                B.uLL[i] = A.uLL[i];
                B.uLN[i] = A.uLN[i];
                B.Uf[i] = A.Uf[i];
                B.If[i] = A.If[i];
                B.FiU[i] = A.FiU[i];
                B.FiI[i] = A.FiI[i];
                B.uTHD[i] = A.uTHD[i];
                B.iTHD[i] = A.iTHD[i];
                B.pst[i] = A.pst[i];
                B.plt[i] = A.plt[i];

            }

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 50; j++)
                {
                    B.HsgU[i][j] = A.HsgU[i][j];
                    B.HsgI[i][j] = A.HsgI[i][j];
                    B.IHsgU[i][j] = A.IHsgU[i][j];
                    B.IHsgI[i][j] = A.IHsgI[i][j];
                    B.FiHsgUI[i][j] = A.FiHsgUI[i][j];
                }
            }


            // B's wave array is replaced only when A's is longer; when A's is shorter, only A's
            // length is copied. Example: A has 256 samples and B has 512, so B's entries 256 to
            // 511 keep their earlier values.
            for (int i = 0; i < 8; i++)
            {
                if (A.waveSamples[i].Length > B.waveSamples[i].Length)
                {
                    B.waveSamples[i] = new float[A.waveSamples[i].Length];
                }

                for (int j = 0; j < A.waveSamples[i].Length; j++)
                {
                    B.waveSamples[i][j] = A.waveSamples[i][j];
                }
            }

        } // public void CopyFromTo(SmpActDataC A, SmpActDataC B)

        /// <summary>
        /// One snapshot per index; slot n belongs to tab page n+1 and to MPX value n.
        /// </summary>
        SmpActDataC[] ActDataC = new SmpActDataC[16];

        /// <summary>
        /// Runs after each update of the live object: stores it under its MPX index, then restores
        /// the selected tab's snapshot if that is a different index.
        /// </summary>
        private void ActData_DataWasUpdated(object sender, EventArgs e)
        {
            int newIdx = xtraTabControl1.SelectedTabPageIndex;
            if (ActData.arcConfig == null)
            {
                // Without an arc configuration, only this request flag is set and MPX is used as
                // received.
                ActData.GetArcConfig = true;
            }
            else if (ActData.arcConfig.NumberOfActiveFeeders <= 1)
            {
                // With one or no active feeder, both storing and display are forced onto index 0.
                newIdx = 0;
                ActData.MPX = 0;
            }

            // An MPX of 100 stores no snapshot and reveals no page.
            if (ActData.MPX != 100)
            {
                CopyFromTo(ActData, ActDataC[ActData.MPX]);
                VisiblePage(ActData.MPX);
            }

            // Example: tab 3 (index 2) selected and MPX 5 arrives, so slot 5 is saved, page 6 is
            // shown, then slot 2 overwrites ActData. An index of -1 (no selection) skips
            // restoring.
            if ((newIdx >= 0) && (ActData.MPX != newIdx))
            {
                CopyFromTo(ActDataC[newIdx], ActData);
            }

        }

        delegate void VisiblePageDelegat(int a);
        void VisiblePage(int a)
        {
            // Updates may arrive off the UI thread; Invoke reruns this method on the control's
            // thread and waits for it.
            if (InvokeRequired)
            {
                Invoke(new VisiblePageDelegat(VisiblePage), a);
            }
            else
            {
                XtraTabPage tp = null;
                switch (a)
                {
                    case 0: tp = xtraTabPage1; break;
                    case 1: tp = xtraTabPage2; break;
                    case 2: tp = xtraTabPage3; break;
                    case 3: tp = xtraTabPage4; break;
                    case 4: tp = xtraTabPage5; break;
                    case 5: tp = xtraTabPage6; break;
                    case 6: tp = xtraTabPage7; break;
                    case 7: tp = xtraTabPage8; break;
                    case 8: tp = xtraTabPage9; break;
                    case 9: tp = xtraTabPage10; break;
                    case 10: tp = xtraTabPage11; break;
                    case 11: tp = xtraTabPage12; break;
                    case 12: tp = xtraTabPage13; break;
                    case 13: tp = xtraTabPage14; break;
                    case 14: tp = xtraTabPage15; break;
                    case 15: tp = xtraTabPage16; break;
                }
                // Indexes outside 0 to 15 match no case and leave every page unchanged.
                if (tp != null)
                {
                    tp.PageVisible = true;
                }
            }
        }

        /// <summary>
        /// Moves the shared panel onto the newly selected page and fills it with that page's
        /// snapshot; layout is suspended so the reparenting and docking apply together.
        /// </summary>
        private void xtraTabControl1_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            int i = xtraTabControl1.SelectedTabPageIndex;
            actDataPanel.SuspendLayout();
            switch (i)
            {
                case 0: actDataPanel.Parent = xtraTabPage1; break;
                case 1: actDataPanel.Parent = xtraTabPage2; break;
                case 2: actDataPanel.Parent = xtraTabPage3; break;
                case 3: actDataPanel.Parent = xtraTabPage4; break;
                case 4: actDataPanel.Parent = xtraTabPage5; break;
                case 5: actDataPanel.Parent = xtraTabPage6; break;
                case 6: actDataPanel.Parent = xtraTabPage7; break;
                case 7: actDataPanel.Parent = xtraTabPage8; break;
                case 8: actDataPanel.Parent = xtraTabPage9; break;
                case 9: actDataPanel.Parent = xtraTabPage10; break;
                case 10: actDataPanel.Parent = xtraTabPage11; break;
                case 11: actDataPanel.Parent = xtraTabPage12; break;
                case 12: actDataPanel.Parent = xtraTabPage13; break;
                case 13: actDataPanel.Parent = xtraTabPage14; break;
                case 14: actDataPanel.Parent = xtraTabPage15; break;
                case 15: actDataPanel.Parent = xtraTabPage16; break;
                // A negative index, when no page is selected, falls back to the first page.
                default: actDataPanel.Parent = xtraTabPage1; break;
            }

            // Fill docking is set again after each reparenting.
            actDataPanel.Dock = DockStyle.Fill;
            if (i >= 0)
            {
                CopyFromTo(ActDataC[i], ActData);
            }
            // Redraws from ActData, which now holds the selected tab's snapshot when a page is
            // selected.
            actDataPanel.UpdateValues(false);
            actDataPanel.ResumeLayout();
        }

        /// <summary>
        /// Wired to TabIndexChanged in the designer; has no body.
        /// </summary>
        private void xtraTabControl1_TabIndexChanged(object sender, EventArgs e)
        {
        }
    }
}
