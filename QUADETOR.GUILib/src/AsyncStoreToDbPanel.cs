using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Types;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Part of the download progress window shown while downloaded records are being stored to the
    /// database: store errors and whether the download waits for the store to end.
    /// </summary>
    public class AsyncStoreToDbPanel : XtraUserControl
    {
        LabelControl lState;
        MarqueeProgressBarControl marquee;

        public AsyncStoreToDbPanel()
        {
            InitializeComponent();
        }

        public void Update(DownloadProgressSummary summary)
        {
            lState.Text = global::Resources.GlobalTR.Database + (summary.TotalStoreErrors > 0 ? ", " + global::Resources.GlobalTR.Error + ": " + summary.TotalStoreErrors : "")
                + (summary.WaitingToEnd ? " ..." : "");
            marquee.Visible = summary.WaitingToEnd;
            base.Update();
        }

        void InitializeComponent()
        {
            lState = new LabelControl();
            marquee = new MarqueeProgressBarControl();
            SuspendLayout();
            lState.Location = new Point(4, 4);
            lState.AutoSizeMode = LabelAutoSizeMode.None;
            lState.Size = new Size(300, 16);
            marquee.Location = new Point(4, 24);
            marquee.Size = new Size(300, 14);
            marquee.Visible = false;
            Controls.Add(lState);
            Controls.Add(marquee);
            Name = "AsyncStoreToDbPanel";
            Size = new Size(310, 42);
            ResumeLayout(false);
        }
    }
}
