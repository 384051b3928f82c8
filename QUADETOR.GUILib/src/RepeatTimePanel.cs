/*
 * Shows a repeat period as four integer spin editors side by side (days, hours, minutes and
 * seconds), each with its unit label below. Callers read the public editors directly and fill them
 * from a count of seconds through SetValue.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
    /// <summary>A repeat period entered as days, hours, minutes and seconds.</summary>
    public class RepeatTimePanel : XtraUserControl
    {
        public SpinEdit DaysUD;
        public SpinEdit HoursUD;
        public SpinEdit MinutesUD;
        public SpinEdit SecondsUD;

        public RepeatTimePanel()
        {
            SuspendLayout();
            DaysUD = Add("d", 0, 365);
            HoursUD = Add("h", 1, 23);
            MinutesUD = Add("min", 2, 59);
            SecondsUD = Add("s", 3, 59);
            Name = "RepeatTimePanel";
            Size = new Size(177, 62);
            ResumeLayout(false);
        }

        /// <summary>
        /// Places one editor in slot column, 44 px apart, with the unit label under it at y 28, and
        /// caps it at max; e.g. column 2 puts the minutes at x 88.
        /// </summary>
        SpinEdit Add(string unit, int column, int max)
        {
            SpinEdit s = new SpinEdit();
            s.Properties.IsFloatValue = false;
            s.Properties.MinValue = 0;
            s.Properties.MaxValue = max;
            s.Location = new Point(column * 44, 3);
            s.Width = 42;
            LabelControl l = new LabelControl();
            l.Text = unit;
            l.Location = new Point(column * 44 + 2, 28);
            Controls.Add(s);
            Controls.Add(l);
            return s;
        }

        /// <summary>Splits a period in seconds into the four fields, e.g. 1800 gives 30 min.</summary>
        public void SetValue(int seconds)
        {
            // TimeSpan splits the total, e.g. 90061 s gives 1 d, 1 h, 1 min and 1 s.
            TimeSpan t = TimeSpan.FromSeconds(seconds);
            DaysUD.Value = t.Days;
            HoursUD.Value = t.Hours;
            MinutesUD.Value = t.Minutes;
            SecondsUD.Value = t.Seconds;
        }
    }
}
