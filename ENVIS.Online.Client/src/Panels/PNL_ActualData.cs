/*
 * A WinForms control that shows one device's live float readings in a read-only two-column grid
 * and polls for fresh values. A timer counts ten ticks while advancing a progress bar. On the
 * eleventh tick it sends a GETACTDATA request for the cached device id through the main form's
 * queues, then stops. FillData receives the reply, restarts the timer and rebuilds the grid. The
 * track bar sets the tick interval, which sets the refresh period.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Resources;
using DevExpress.XtraEditors;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using static QUADETOR.Structures.UniversalConfigs;

namespace Client.Panels
{
    public class PNL_ActualData : UserControl
    {
        #region Fields

        /// <summary>
        /// Holds the id that queues.Send returned for the latest request; this class only writes
        /// it.
        /// </summary>
        public int msgID;
        /// <summary>
        /// Enabled in the constructor, so ticks begin once the message loop runs.
        /// </summary>
        System.Windows.Forms.Timer timer2 = new System.Windows.Forms.Timer();

        /// <summary>
        /// Starting at 1 makes the first tick show 10 percent.
        /// </summary>
        int tickCount = 1;

        private SmpIdentify _ident = null;
        /// <summary>
        /// The device id sent with every GETACTDATA request; 0 when no device is set.
        /// </summary>
        private int _DevID = 0;
        private Devices_Form Main;

        private IContainer components = null;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private Panel panel1;
        private ProgressBar progressBar1;
        private Label label1;
        private TrackBarControl trackBarControl1;
        private Label label2;
        private Label label3;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Replaces the designer's label3 text with the localized string, so it must run after
        /// InitializeComponent.
        /// </summary>
        private void Translate()
        {
            label3.Text = GlobalTR.RefreshRate;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PNL_ActualData"/> class.
        /// </summary>
        public PNL_ActualData()
        {
            // Must come first, because Translate and the styling below use controls created here.
            InitializeComponent();
            Translate();
            dataGridView1.DefaultCellStyle.BackColor = Color.FromArgb(245, 245, 255);
            dataGridView1.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(235, 235, 255);

            // 100 ms matches track bar position 1, labelled "1s" in the designer.
            timer2.Interval = 100;
            timer2.Enabled = true;
            timer2.Tick += timer2_Tick;
        }

        #endregion Constructors

        #region Properties

        public SmpIdentify Ident
        {
            get { return _ident; }
        }

        /// <summary>
        /// Chaining to this() builds the controls and timer before SetAd and CreateTable touch
        /// them.
        /// </summary>
        public PNL_ActualData(AvailableDevice ad, Devices_Form main) : this()
        {
            SetAd(ad);
            CreateTable(ad);
            // Main is set before any tick can run, since ticks are delivered on the message loop
            // after construction.
            Main = main;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds only the header label; rows come from FillData. For example, it shows objekt "A",
        /// measName "B" and identity "X" as "A/B   X".
        /// </summary>
        public void CreateTable(AvailableDevice ad)
        {
            SetAd(ad);
            // This reads ad.Notebook and the identity, so ad and its Identify must be non-null.
            label2.Text = string.Format("{0}/{1}   {2}", ad.Notebook.objekt, ad.Notebook.measName, _ident.IdentifyStringL);
        }

        public void FillData(List<InfoDataMB> data)
        {
            // Replies may come from a non-UI thread, so the call is re-posted to the control's
            // thread.
            if (this.InvokeRequired)
                this.BeginInvoke((MethodInvoker)(() => FillData(data)));
            else
            {
                // Restarts the countdown only once data has arrived, which paces refreshes by
                // reply time plus the interval.
                timer2.Enabled = true;
                // Rows are cleared first, so the duplicate check in CreateRow only compares
                // entries within one batch.
                dataGridView1.Rows.Clear();
                // Rows are added in list order. Any order shown after a user sort is undone by the
                // Clear above.
                foreach (InfoDataMB single in data)
                {
                    CreateRow(single);
                }
            } 
        }

        private void CreateRow(InfoDataMB data)
        {
            // Rows are keyed by Tag = name. The first entry with a given name wins and later ones
            // are dropped.
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Tag != null && row.Tag.ToString() == data.InfoData.name)
                    return;
            }

            // Only float entries get a row.
            if (data.InfoData.typ == Etyp.ET_float)
            {
                // val must be convertible to float, or Convert throws. Negative infinity is shown
                // as "-".
                object[] param = { data.InfoData.name+" [??]", Convert.ToSingle(data.InfoData.val) != Single.NegativeInfinity ? data.InfoData.val : "-" };
                // Rows.Add returns the new row's index, which is used to attach the name as Tag.
                int numRow = dataGridView1.Rows.Add(param);
                dataGridView1.Rows[numRow].Tag = data.InfoData.name;
            }
        }

        /// <summary>
        /// Sorts the table by the given column and order
        /// </summary>
        private void SortTable(DataGridViewColumn clmn, SortOrder ord)
        {
            // A null column leaves the grid unsorted.
            if (clmn != null)
            {
                ListSortDirection dir;
                
                if (ord == SortOrder.Ascending)
                {
                    dir = ListSortDirection.Ascending;
                }
                else if (ord == SortOrder.Descending)
                {
                    dir = ListSortDirection.Descending;
                }
                else
                {
                    // SortOrder.None falls back to ascending.
                    dir = ListSortDirection.Ascending;
                }
                dataGridView1.Sort(clmn, dir);
            }
        }

        /// <summary>
        /// Re-applies whatever column and direction the grid is currently sorted by. If the grid
        /// was never sorted, SortedColumn is null and nothing happens.
        /// </summary>
        private void SortTable()
        {
            DataGridViewColumn clmn = dataGridView1.SortedColumn;
            SortOrder ord = dataGridView1.SortOrder;
            if (clmn != null)
            {
                ListSortDirection dir;

                if (ord == SortOrder.Ascending)
                {
                    dir = ListSortDirection.Ascending;
                }
                else if (ord == SortOrder.Descending)
                {
                    dir = ListSortDirection.Descending;
                }
                else
                {
                    dir = ListSortDirection.Ascending;
                }
                dataGridView1.Sort(clmn, dir);
            }
        }

        /// <summary>
        /// Caches the identity used by CreateTable's header and the id sent by timer2_Tick.
        /// </summary>
        private void SetAd(AvailableDevice ad)
        {
            // A null device clears the identity and uses device id 0.
            if (ad == null)
            {
                this._ident = null;
                this._DevID = 0;
            }
            else
            {
                this._ident = ad.Identify;
                this._DevID = ad.DevIdentNmbr;
            }
        }

        #endregion Methods

        private void timer2_Tick(object sender, System.EventArgs e)
        {

            // Ticks 1 to 10 fill the bar in steps of ten, reaching 100 on tick 10.
            if (tickCount <= 10)
            {
                // Ticks 1 to 10 give 10, 20 … 100, all within the bar's default range.
                progressBar1.Value = tickCount * 10;
            }
            // On the eleventh tick the countdown stops and one GETACTDATA request goes out. The
            // timer stays off until FillData gets the reply, so only one request is outstanding at
            // a time.
            if (tickCount >= 11)
            {
                // The request goes through the queues of the Main form passed to the constructor.
                this.msgID = this.Main.queues.Send("GETACTDATA", _DevID);
                // Reset to 0 so the increment below starts the next cycle at 1.
                tickCount = 0;
                timer2.Enabled = false;
            }
            tickCount++;
        }

        /// <summary>
        /// The designer limits the track bar to 1–5, so every value hits a case. Any other value
        /// would leave the interval and label as they were.
        /// </summary>
        private void trackBarControl1_EditValueChanged(object sender, System.EventArgs e)
        {
            // Each label is ten ticks of the interval, for example 500 ms × 10 = 5 s. The request
            // itself fires on the eleventh tick.
            switch (trackBarControl1.Value)
            {
                case 1:
                    timer2.Interval = 100;
                    label1.Text = "1s";
                    break;
                case 2:
                    timer2.Interval = 500;
                    label1.Text = "5s";
                    break;
                // At 1500 ms, eleven ticks pass before the send: 10 × 1.5 s fills the bar, then
                // 1.5 s more, 16.5 s in all before reply time.
                case 3:
                    timer2.Interval = 1500;
                    label1.Text = "15s";
                    break;
                case 4:
                    timer2.Interval = 3000;
                    label1.Text = "30s";
                    break;
                case 5:
                    timer2.Interval = 6000;
                    label1.Text = "60s";
                    break;
            }
        }

        private void label1_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Disposes only the components container, then the base control and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a header strip docked at the top that holds the device label, the rate caption,
        /// the rate label and the track bar, and a grid that fills the rest. panel1 is added last,
        /// so it is docked first and the grid fills the space below it.
        /// </summary>
        private void InitializeComponent()
        {
            dataGridView1 = new DataGridView();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            panel1 = new Panel();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            trackBarControl1 = new TrackBarControl();
            progressBar1 = new ProgressBar();
            ((ISupportInitialize)dataGridView1).BeginInit();
            panel1.SuspendLayout();
            ((ISupportInitialize)trackBarControl1).BeginInit();
            ((ISupportInitialize)trackBarControl1.Properties).BeginInit();
            this.SuspendLayout();

            // dataGridView1
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToResizeColumns = false;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] { Column1, Column2 });
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.Location = new Point(0, 24);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.ReadOnly = true;
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.Size = new Size(404, 319);
            dataGridView1.TabIndex = 0;

            // Column1
            Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Column1.HeaderText = "";
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            Column1.Width = 19;

            // Column2
            Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Column2.HeaderText = "";
            Column2.Name = "Column2";
            Column2.ReadOnly = true;

            // panel1
            panel1.Controls.Add(label3);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(trackBarControl1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(404, 24);
            panel1.TabIndex = 1;

            // label3
            label3.Dock = DockStyle.Right;
            label3.Location = new Point(200, 0);
            label3.Name = "label3";
            label3.Size = new Size(92, 24);
            label3.TabIndex = 4;
            label3.Text = "Refresh Rate";
            label3.TextAlign = ContentAlignment.MiddleCenter;

            // label2
            label2.Dock = DockStyle.Fill;
            label2.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold);
            label2.Location = new Point(0, 0);
            label2.Name = "label2";
            label2.Size = new Size(292, 24);
            label2.TabIndex = 3;
            label2.Text = "- -";
            label2.TextAlign = ContentAlignment.MiddleLeft;

            // label1
            label1.Dock = DockStyle.Right;
            label1.Location = new Point(292, 0);
            label1.Name = "label1";
            label1.Size = new Size(38, 24);
            label1.TabIndex = 2;
            label1.Text = "1s";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            label1.Click += label1_Click;

            // trackBarControl1
            trackBarControl1.Dock = DockStyle.Right;
            trackBarControl1.EditValue = 1;
            trackBarControl1.Location = new Point(330, 0);
            trackBarControl1.Name = "trackBarControl1";
            trackBarControl1.Properties.AutoSize = false;
            trackBarControl1.Properties.Maximum = 5;
            trackBarControl1.Properties.Minimum = 1;
            trackBarControl1.Size = new Size(74, 24);
            trackBarControl1.TabIndex = 1;
            trackBarControl1.Value = 1;
            trackBarControl1.EditValueChanged += trackBarControl1_EditValueChanged;

            // progressBar1
            progressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            progressBar1.Location = new Point(224, 204);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(78, 24);
            progressBar1.TabIndex = 0;
            progressBar1.Visible = false;

            // PNL_ActualData
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(dataGridView1);
            this.Controls.Add(progressBar1);
            this.Controls.Add(panel1);
            this.Name = "PNL_ActualData";
            this.Size = new Size(404, 343);
            ((ISupportInitialize)dataGridView1).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)trackBarControl1.Properties).EndInit();
            ((ISupportInitialize)trackBarControl1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
