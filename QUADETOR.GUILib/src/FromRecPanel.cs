/*
 * Shows a labelled spin editor in which the user enters the number of the first record to
 * download; callers read FromRec directly.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
    /// <summary>Download from a record: the number of the first record wanted.</summary>
    public class FromRecPanel : XtraUserControl
    {
        public SpinEdit FromRec;
        LabelControl lFromRec;

        public FromRecPanel()
        {
            FromRec = new SpinEdit();
            lFromRec = new LabelControl();
            SuspendLayout();
            lFromRec.Text = global::Resources.GlobalTR.FromRec;
            lFromRec.Location = new Point(3, 9);
            FromRec.Location = new Point(110, 6);
            FromRec.Width = 150;
            // Whole numbers only, from 0 to int.MaxValue.
            FromRec.Properties.IsFloatValue = false;
            FromRec.Properties.MinValue = 0;
            FromRec.Properties.MaxValue = int.MaxValue;
            Controls.Add(lFromRec);
            Controls.Add(FromRec);
            Name = "FromRecPanel";
            Size = new Size(273, 133);
            ResumeLayout(false);
        }
    }
}
