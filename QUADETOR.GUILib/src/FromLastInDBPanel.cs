using System;
using System.Drawing;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Where a download into the database starts: after the last record already in the database
    /// (LastDBRB), or from the gaps found in it (FindMRB). The two are exclusive.
    /// </summary>
    public class FromLastInDBPanel : XtraUserControl
    {
        public CheckEdit LastDBRB;
        public CheckEdit FindMRB;

        public FromLastInDBPanel()
        {
            LastDBRB = new CheckEdit();
            FindMRB = new CheckEdit();
            SuspendLayout();
            LastDBRB.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            LastDBRB.Properties.RadioGroupIndex = 1;
            LastDBRB.Properties.Caption = "From last record in DB";
            LastDBRB.Location = new Point(3, 6);
            LastDBRB.Width = 137;
            LastDBRB.Checked = true;
            FindMRB.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            FindMRB.Properties.RadioGroupIndex = 1;
            FindMRB.Properties.Caption = "Find missing records";
            FindMRB.Location = new Point(3, 32);
            FindMRB.Width = 137;
            Controls.Add(LastDBRB);
            Controls.Add(FindMRB);
            Name = "FromLastInDBPanel";
            Size = new Size(143, 83);
            ResumeLayout(false);
        }
    }
}
