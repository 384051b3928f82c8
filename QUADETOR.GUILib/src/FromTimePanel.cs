/*
 * Shows a labelled date editor for the time of the first record to download; callers read FromTime
 * directly.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
    /// <summary>Download from a time: the time of the first record wanted.</summary>
    public class FromTimePanel : XtraUserControl
    {
        public DateEdit FromTime;
        LabelControl lFromTime;

        public FromTimePanel()
        {
            FromTime = new DateEdit();
            lFromTime = new LabelControl();
            SuspendLayout();
            lFromTime.Text = global::Resources.GlobalTR.FromTime;
            lFromTime.Location = new Point(3, 9);
            FromTime.Location = new Point(110, 6);
            FromTime.Width = 150;
            // Starts at midnight of the current local day.
            FromTime.DateTime = DateTime.Today;
            Controls.Add(lFromTime);
            Controls.Add(FromTime);
            Name = "FromTimePanel";
            Size = new Size(273, 133);
            ResumeLayout(false);
        }
    }
}
