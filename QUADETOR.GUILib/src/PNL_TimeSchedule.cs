/*
 * Edits a start time, a Now check that disables the date editor, and a repeat period picked from a
 * fixed list of seconds. The combo items are the TimeSpan texts of Periods in the same order, so a
 * selected index maps straight back to seconds.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// When a loop runs: a start time (or at once, StartNow) and a repeat period in seconds, chosen
    /// from the usual periods.
    /// </summary>
    public class PNL_TimeSchedule : XtraUserControl
    {
        /// <summary>
        /// Ascending order is required by the Repeat setter's search for the first period not
        /// shorter than the value.
        /// </summary>
        static readonly int[] Periods = { 900, 1800, 3600, 7200, 14400, 21600, 43200, 86400, 604800 };

        DateEdit deStart;
        CheckEdit cNow;
        ComboBoxEdit cRepeat;

        public PNL_TimeSchedule()
        {
            deStart = new DateEdit();
            cNow = new CheckEdit();
            cRepeat = new ComboBoxEdit();
            SuspendLayout();
            cNow.Properties.Caption = "Now";
            cNow.Location = new Point(3, 3);
            cNow.Width = 60;
            cNow.CheckedChanged += delegate { deStart.Enabled = !cNow.Checked; };
            deStart.Location = new Point(70, 3);
            deStart.Width = 180;
            deStart.Properties.DisplayFormat.FormatString = "g";
            cRepeat.Location = new Point(70, 32);
            cRepeat.Width = 180;
            cRepeat.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            foreach (int p in Periods)
                cRepeat.Properties.Items.Add(TimeSpan.FromSeconds(p).ToString());
            cRepeat.SelectedIndex = 0;
            LabelControl l = new LabelControl();
            l.Text = "Repeat";
            l.Location = new Point(3, 35);
            Controls.Add(cNow);
            Controls.Add(deStart);
            Controls.Add(l);
            Controls.Add(cRepeat);
            Name = "PNL_TimeSchedule";
            Size = new Size(256, 62);
            ResumeLayout(false);
        }

        public bool StartNow
        {
            get { return cNow.Checked; }
            set { cNow.Checked = value; }
        }

        public DateTime StartTime
        {
            get { return deStart.DateTime; }
            set { deStart.DateTime = value; }
        }

        /// <summary>Repeat period in seconds; a value not in the list selects the nearest longer one.</summary>
        public int Repeat
        {
            // With no selection (index -1) the getter falls back to the first period, 900.
            get { return Periods[Math.Max(0, cRepeat.SelectedIndex)]; }
            set
            {
                // E.g. 5000 selects 7200 and 900 selects 900 exactly; 700000, beyond every entry,
                // selects the last, 604800.
                int i = Array.FindIndex(Periods, p => p >= value);
                cRepeat.SelectedIndex = i < 0 ? Periods.Length - 1 : i;
            }
        }
    }
}
