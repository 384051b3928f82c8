// Stand-in for the DevExpress namespace DevExpress.XtraScheduler (not served by any registry): members as the project calls them.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraScheduler
{
    /// <summary>A month calendar whose value is one date.</summary>
    public class DateNavigator : MonthCalendar, ISupportInitialize
    {
        DateTime value = DateTime.Today;
        bool applying;
        public DateNavigator()
        {
            MaxSelectionCount = 1;
            DateSelected += (s, e) => { if (!applying) { value = e.Start.Date.Add(value.TimeOfDay); EditDateModified?.Invoke(this, EventArgs.Empty); EditValueChanged?.Invoke(this, EventArgs.Empty); } };
        }
        public DateTime DateTime
        {
            get { return value; }
            set { this.value = value; applying = true; try { if (value >= MinDate && value <= MaxDate) SetDate(value); } finally { applying = false; } }
        }
        public object EditValue { get { return value; } set { if (value is DateTime) DateTime = (DateTime)value; } }
        /// <summary>
        /// Appearance and BorderStyle are only stored in this stub and change nothing that is
        /// drawn, whereas DevExpress paints the navigator with them.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public Padding CellPadding { get; set; }
        public new DayOfWeek FirstDayOfWeek { get { return (DayOfWeek)(((int)base.FirstDayOfWeek + 1) % 7); } set { base.FirstDayOfWeek = (Day)(((int)value + 6) % 7); } }
        public bool ShowTodayButton { get { return ShowToday; } set { ShowToday = value; } }
        public new bool ShowWeekNumbers { get { return base.ShowWeekNumbers; } set { base.ShowWeekNumbers = value; } }
        public event EventHandler EditDateModified;
        public event EventHandler EditValueChanged;
        public void BeginInit() { }
        public void EndInit() { }
    }
}
