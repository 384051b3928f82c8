/*
 * Dialog that edits one alarm's limit and delay inside AI's config. SetValues copies entry
 * AI.index into the spin editors, and OK writes them back and then closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
    /// <summary>Editor of one alarm row (AI): its limit (AlarmLimit) and delay (AlarmDelay, s).</summary>
    public class Novar2500AlarmItemSetup : XtraForm
    {
        public Novar2500AlarmItem AI;
        SpinEdit seLimit;
        SpinEdit seDelay;
        SimpleButton bOK;

        public Novar2500AlarmItemSetup()
        {
            InitializeComponent();
        }

        /// <summary>Shows the values of AI's row.</summary>
        public void SetValues()
        {
            // AI must be set before this call; without it or its config the editors keep their
            // previous values.
            if (AI == null || AI.c == null)
                return;
            Text = AI.index.ToString();
            seLimit.Value = AI.c.AlarmLimit[AI.index];
            seDelay.Value = AI.c.AlarmDelay[AI.index];
        }

        void bOK_Click(object sender, EventArgs e)
        {
            if (AI != null && AI.c != null)
            {
                // The spin ranges set in InitializeComponent match short and byte, so these casts
                // stay in range.
                AI.c.AlarmLimit[AI.index] = (short)seLimit.Value;
                AI.c.AlarmDelay[AI.index] = (byte)seDelay.Value;
            }
            DialogResult = DialogResult.OK;
        }

        void InitializeComponent()
        {
            LabelControl lLimit = new LabelControl();
            LabelControl lDelay = new LabelControl();
            seLimit = new SpinEdit();
            seDelay = new SpinEdit();
            bOK = new SimpleButton();
            SuspendLayout();
            lLimit.Location = new Point(8, 11);
            lLimit.Text = global::Resources.GlobalTR.Limit;
            seLimit.Location = new Point(90, 8);
            seLimit.Properties.MinValue = short.MinValue;
            seLimit.Properties.MaxValue = short.MaxValue;
            lDelay.Location = new Point(8, 37);
            lDelay.Text = global::Resources.GlobalTR.TimeDelay;
            seDelay.Location = new Point(90, 34);
            seDelay.Properties.MinValue = 0;
            seDelay.Properties.MaxValue = 255;
            bOK.Location = new Point(90, 64);
            bOK.Text = "OK";
            bOK.Click += bOK_Click;
            Controls.Add(lLimit);
            Controls.Add(seLimit);
            Controls.Add(lDelay);
            Controls.Add(seDelay);
            Controls.Add(bOK);
            AcceptButton = bOK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(200, 100);
            Name = "Novar2500AlarmItemSetup";
            ResumeLayout(false);
        }
    }
}
