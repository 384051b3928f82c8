/*
 * Shows archive record counters and times in a small panel: ArchiveInformation hands the archive
 * info to the status sub-control, fills the four value labels through Popis and falls back to
 * CantRead when no info is given. LabelsToLeft can switch the panel to a reduced layout that keeps
 * only the two time rows, and a SizeChanged handler on both time value labels keeps the status
 * sub-control just right of them. The enclosing data panel class also contributes a grid row type,
 * a timestamped value struct and static string lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Resources;

// Forms TT
namespace QUADETOR.GUILib.TT
{
    public partial class ActDataPanel_KLASA : AbstractActDataPanel
    {

        #region IO Classes
        /// <summary>
        /// One grid row; the two selection flags push their value to the other rows of the bound
        /// grid when gc is set.
        /// </summary>
        public class StepRow
        {
            public DevExpress.XtraGrid.GridControl gc;

            public StepRow(int Index, ulong Count, bool selCount, uint Time, bool selTime)
            {
                // Splits Index into groups of nine, both parts counted from 1: Index 10 gives
                // 10/9+1 = 2 and 10%9+1 = 2, so "2.2"; a negative Index gives an empty name.
                Name = Index < 0 ? "" : ((Index / 9) + 1).ToString() + "." + ((Index % 9) + 1).ToString();
                Name = Name;
                this.Count = Count.ToString();
                this.selCount = selCount;
                this.Time = Time.ToString();
                this.selTime = selTime;
            }

            public string Name { get; set; }
            public string Count { get; set; }
            public bool _selCount;
            public bool selCount
            {
                get { return _selCount; }
                set
                {
                    // The loop stops at Length - 1, so the last array element is not changed: with
                    // 5 rows, rows 0 to 3 receive the value, then the grid redraws.
                    _selCount = value;
                    if (gc != null)
                    {
                        StepRow[] aSRs = gc.DataSource as StepRow[];
                        if (aSRs != null)
                        {
                            for (int n = aSRs.Length - 1, i = 0; i < n; i++)
                            {
                                aSRs[i].selCount = value;
                            }
                        }
                        gc.RefreshDataSource();
                    }
                }
            }
            public string Time { get; set; }
            public bool _selTime;
            public bool selTime
            {
                get { return _selTime; }
                set
                {
                    // Same propagation as selCount, applied to the time flags.
                    _selTime = value;
                    if (gc != null)
                    {
                        StepRow[] aSRs = gc.DataSource as StepRow[];
                        if (aSRs != null)
                        {
                            for (int n = aSRs.Length - 1, i = 0; i < n; i++)
                            {
                                aSRs[i].selTime = value;
                            }
                        }
                        gc.RefreshDataSource();
                    }
                }
            }
        }
        #endregion

        #region Конфигурации выходов
        /// <summary>
        /// Static, so every instance reads and writes the same lists.
        /// </summary>
        public static List<string> LcO_DO = new List<string>();
        public static List<string> LcO_DI = new List<string>();
        public static List<string> LcO_AO = new List<string>();
        public static List<string> LcO_AI = new List<string>();
        public static List<string> LcO_LED = new List<string>();
        public static List<string> LcO_AOn = new List<string>();
        public static List<string> LcO_AIn = new List<string>();
        public static List<string> LcO_AIu = new List<string>();
        public static List<string> LcO_HMn = new List<string>();
        public static List<string> LcO_DI_PC = new List<string>();
        public static List<string> LcO_DI_PCu = new List<string>();
        public static List<string> LcO_DI_FC = new List<string>();
        public static List<string> LcO_DI_FCu = new List<string>();
        public struct DateVal
        {
            public DateVal(double val1, double val2, double val3, double val3P, DateTime Time)
            {
                this.val1 = val1;
                this.val2 = val2;
                this.val3 = val3;
                this.val3P = val3P;
                this.Time = Time;
            }
            public DateTime Time;
            public double val1, val2, val3, val3P;
        }
        #endregion

    }

    #region ArchiveInfo4LabelPanel
    public partial class ArchiveInfo4LabelPanel : UserControl
    {
        #region Конструкотр
        /// <summary>
        /// Both hold the construction time until Popis stores the archive's real start and last
        /// times.
        /// </summary>
        public DateTime StartTime = DateTime.Now;
        public DateTime EndTime = DateTime.Now;
        bool _LabelsToLeft;
        public ArchiveInfo4LabelPanel()
        {
            InitializeComponent();
            Translate();
        }
        void Translate()
        {
            // Replaces the designer captions with translated text, appending a colon.
            labelControl29.Text = GlobalTR.StartRecTime + ":";
            labelControl30.Text = GlobalTR.LastRecTime + ":";
            labelControl31.Text = GlobalTR.MaxRec + ":";
            labelControl32.Text = GlobalTR.CurrentRec + ":";
        }

        public bool LabelsToLeft
        {
            get { return _LabelsToLeft; }
            set
            {
                // Only true changes anything: it hides the current and max rows and the status
                // control, moves the time captions to the left edge and puts their values 6 px
                // right of them. Setting false leaves the layout and the stored flag as they are.
                if (value)
                {
                    labelControl32.Visible = false;
                    lCurRec.Visible = false;
                    labelControl31.Visible = false;
                    lMaxRec.Visible = false;
                    labelControl29.Left = 0;
                    labelControl30.Left = 0;
                    lStartRec.Left = labelControl29.Right + 6;
                    lLastRec.Left = labelControl30.Right + 6;
                    _LabelsToLeft = true;
                    smpStatusArchiveInformation1.Visible = false;
                }
            }
        }
        #endregion

        #region Обработка
        public void Popis(int cur, uint max, DateTime last, DateTime start)
        {
            // DateTime.MinValue marks "no data": all labels show dashes and StartTime and EndTime
            // stay unchanged.
            if (last == DateTime.MinValue)
            {
                lCurRec.Text = "---";
                lMaxRec.Text = "---";
                lLastRec.Text = "---";
                lStartRec.Text = "---";
                return;
            }

            // A negative cur is counted back from max: cur -3 with max 100 shows 97.
            lCurRec.Text = cur < 0 ? (max + cur).ToString() : cur.ToString();
            lMaxRec.Text = max.ToString();
            // Times with a year before 2001 show as empty text; others are converted to local time
            // in the full "F" format.
            lLastRec.Text = last.Year < 2001 ? "" : last.ToLocalTime().ToString("F");
            lStartRec.Text = start.Year < 2001 ? "" : start.ToLocalTime().ToString("F");
            StartTime = start;
            EndTime = last;
        }

        /// <summary>
        /// Заглушка - Нельзя прочесть информацию из прибора
        /// </summary>
        public void CantRead()
        {
            lCurRec.Text = GlobalTR.CanTRead;
            lMaxRec.Text = GlobalTR.CanTRead;
            lLastRec.Text = GlobalTR.CanTRead;
            lStartRec.Text = GlobalTR.CanTRead;
            // Null tells the status sub-control that there is no information to show.
            smpStatusArchiveInformation1.UpdateValues(null);
        }

        /// <summary>
        /// Информация из архива в Прибор
        /// </summary>
        public void ArchiveInformation(QUADETOR.Types.CAdvancedArchiveInformation AInfo)
        {
            smpStatusArchiveInformation1.UpdateValues(AInfo);
            if (AInfo != null)
            {
                Popis(AInfo.Rec_Last, (uint)AInfo.Rec_MAX, AInfo.TimeOfRec_Last, AInfo.TimeOfRec_Start);
            }
            this.Refresh();
            // CantRead runs after Refresh and overwrites all four labels with the can't-read text.
            if (AInfo == null)
            {
                CantRead();
            }
        }
        #endregion

        #region Вспомогательные методы
        private void lStartRec_SizeChanged(object sender, EventArgs e)
        {
            // The wider time value label, but at least 124 px, sets where the status control
            // starts.
            int fWidth = lStartRec.Width > lLastRec.Width ? lStartRec.Width : lLastRec.Width;
            if (fWidth < 124)
                fWidth = 124;
            smpStatusArchiveInformation1.Left = lStartRec.Left + fWidth;
            // Keeps the status control's right edge at 803 (388 + 415): with Left 264 and width
            // 150, Left becomes 414 and Width becomes 415 - 26 = 389.
            smpStatusArchiveInformation1.Width = 415 - (lStartRec.Left + fWidth - 388);
        }
        #endregion
    }
    #endregion
}
