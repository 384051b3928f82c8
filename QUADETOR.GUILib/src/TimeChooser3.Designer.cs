using DevExpress.Charts.Native;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Resources;
using System;
using System.ComponentModel;
using System.Windows.Forms;


/// <summary>
/// Etimechooser je interval od do ETimeState[xx] xx=D(Den) W(Tyden) M(mesic) cW=aktualni tyden .....
/// </summary>


namespace QUADETOR.GUILib
{
    public partial class TimeChooser3 : XtraUserControl
    {
        public enum ETimeState {  aR, 
                                nM, nW, nD,
                                cD, cW, cM,
                                pD, pW, pM };
        
        public ETimeState TimeState;
        private IContainer components;
        
        public SimpleButton baR;
        public SimpleButton bpD;
        public SimpleButton bpW;
        public SimpleButton bpM;
        public SimpleButton bnD;
        public SimpleButton bnW;
        public SimpleButton bnM;
       

        private void Translate()
        {
            baR.Text = GlobalTR.ActualReading;
            bnD.Text = ">"+ Environment.NewLine+ GlobalTR.Day;
            bnM.Text = ">>>"+ Environment.NewLine+ GlobalTR.Month;
            bnW.Text = ">>"+ Environment.NewLine+ GlobalTR.Week;
            bpD.Text = "<" + Environment.NewLine + GlobalTR.Day;
            bpM.Text = "<<<" + Environment.NewLine + GlobalTR.Month;
            bpW.Text = "<<" + Environment.NewLine + GlobalTR.Week;


        }

        
        public TimeChooser3()
        {
            InitializeComponent();
            Translate();
        }

        public bool StartInterval { get; set; }

        /// <summary>
        /// Překreslit control ChangeValue chooseru
        /// </summary>
        public event EventHandler<EventArgs> ChangeValue;
        protected virtual void OnChangeValue()
        {
            if (ChangeValue != null) ChangeValue(this, null);
        }


        private void bnM_Click(object sender, EventArgs e)
        {
            TimeState = ETimeState.nM;
            OnChangeValue();
        }
        private void bnW_Click(object sender, EventArgs e)
        {
            TimeState = ETimeState.nW;
            OnChangeValue();
        }
        private void bnD_Click(object sender, EventArgs e)
        {
            TimeState = ETimeState.nD;
            OnChangeValue();
        }
        private void bcR_Click(object sender, EventArgs e)
        {
            TimeState = ETimeState.cD;
            OnChangeValue();
        }
        private void bcW_Click(object sender, EventArgs e)
        {
            TimeState = ETimeState.cW;
            OnChangeValue();
        }
        private void bcM_Click(object sender, EventArgs e)
        {
            TimeState = ETimeState.cM;
            OnChangeValue();
        }
        private void bpD_Click(object sender, EventArgs e)
        {
            TimeState = ETimeState.pD;
            OnChangeValue();
        }
        private void bpW_Click(object sender, EventArgs e)
        {
            TimeState = ETimeState.pW;
            OnChangeValue();
        }
        private void bpM_Click(object sender, EventArgs e)
        {
            TimeState = ETimeState.pM;
            OnChangeValue();
        }
        private void baR_Click(object sender, EventArgs e)
        {
            TimeState = ETimeState.aR;
            OnChangeValue();
        }
    }
}
