using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraScheduler;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QUADETOR.GUILib
{
    public partial class TimeChooser2 : XtraUserControl
    {
        /// <summary>
        /// Určuje o jaký typ času se jedná rok , měsíc, den, čas a okamžítý čas
        /// </summary>
        public enum ETimeSehment {  Rok, Mesic, Den, Cas, Ted};
               

        bool GUIchange = false;

        private IContainer components;
        private DateNavigator dn1;
        private TimeEdit tt1;
        private RadioGroup rg1;
        private ButtonEdit tb1;
        private SimpleButton bOK;

        /// <summary>
        /// Vstup překladu -> lokalizace
        /// </summary>
        private void Translate()
        {
            bOK.Text=GlobalTR.OK;
            rg1.Properties.Items[0].Description = GlobalTR.Month;
            rg1.Properties.Items[1].Description = GlobalTR.Day;
            rg1.Properties.Items[2].Description = GlobalTR.Time;
            rg1.Properties.Items[3].Description = GlobalTR.Now;
            tb1.EditValue = GlobalTR.Now;

        }



        public TimeChooser2()
        {
            InitializeComponent();
            Translate();

        }


        bool _Expanded = true ;
        /// <summary>
        /// Proměnná řídící zda je vysunuty control [Expanded] = true tzn.že je vysunut
        /// </summary>
        public bool Expanded
        {
            get
            {
                return _Expanded;
            }
            set
            {
                _Expanded = value;
                UpdateGUI();
            }
        }




        ETimeSehment _segment = ETimeSehment.Cas;
        /// <summary>
        ///  Zjištění typu segmentu => Rok, Měsíc, Den, Čas a Teď
        /// </summary>
        public ETimeSehment Segment
        {
            get
            {
                return _segment;
            }
            set
            {
                _segment = value;
                UpdateGUI();
            }
        }


        DateTime _Time = DateTime.Now;
        /// <summary>
        /// Vybraný čas
        /// </summary>
        public DateTime Time
        {
            get
            {
                return _Time;
            }
            set
            {
                _Time = value;
                UpdateGUI();
            }
        }


        /// <summary>
        /// Začátek času podle typu 
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                switch (_segment)
                {
                    case ETimeSehment.Rok:
                    case ETimeSehment.Mesic: return new DateTime(_Time.Year,_Time.Month,1); 
                    case ETimeSehment.Den: return _Time.Date;
                    default: return _Time;
                }
            }
        }


        /// <summary>
        /// konec času podle typu 
        /// </summary>
        public DateTime StopTime
        {
            get
            {
                DateTime t;
                switch (_segment)
                {
                    case ETimeSehment.Rok:
                    case ETimeSehment.Mesic: t = new DateTime(_Time.Year,_Time.Month,1); return t.AddMonths(1).AddSeconds(-1);
                    case ETimeSehment.Den: t = _Time.Date; return t.AddDays(1).AddSeconds(-1);
                    default: return _Time;
                }
            }
        }


        public bool StartInterval
        {
            get;
            set;
        }

        public int _WidthL = 216;
        /// <summary>
        /// Šířka contorlu
        /// </summary>
        public int WidthL
        {
            get
            {
                return _WidthL;
            }
            set
            {
                _WidthL = value;
            }
        }

     

        /// <summary>
        /// Překreslit control ChangeValue chooseru
        /// </summary>
        public event EventHandler<EventArgs> ChangeValue;
        protected virtual void OnChangeValue()
        {
            if (ChangeValue != null) ChangeValue(this, null);
        }

        /// <summary>
        /// Update user control
        /// </summary>
        public void UpdateGUI()
        {
            if (GUIchange) return;

            GUIchange = true;
            DateTime copy = DateTime.Now;
            if (!_Expanded)
            {
                this.Height = 23;
                this.Width = WidthL;
                tb1.Properties.Buttons[0].Kind = ButtonPredefines.Down;
                this.BorderStyle = BorderStyle.None;
                if (StartInterval) copy = StartTime; else copy = StopTime;
                tb1.Text = copy.ToString();
                dn1.DateTime = copy;
                GUIchange = false;
                return;

            }
            tb1.Properties.Buttons[0].Kind = ButtonPredefines.Up;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Width = 216;

            //paket s oboustrannym casem
            if (StartInterval) copy = StartTime; else copy = StopTime;
            dn1.DateTime = copy;

            switch (_segment)
            {
                case ETimeSehment.Rok:
                case ETimeSehment.Mesic:
                    this.Height = 92;
                    bOK.Location = new Point(70, 69);
                    dn1.Height = 20;
                    dn1.Visible = true;
                    rg1.SelectedIndex = 0;
                    tb1.Text = copy.ToString();
                    break;
                case ETimeSehment.Den:
                    this.Height = 205;
                    bOK.Location = new Point(70, 182);
                    dn1.Height = 139;
                    dn1.Visible = true;
                    rg1.SelectedIndex = 1;
                    tt1.Visible = false;
                    tb1.Text = copy.ToString();
                    break;
                case ETimeSehment.Cas:
                    
                    this.Height = 205;
                    bOK.Location = new Point(122, 182);
                    dn1.Height = 139;
                    dn1.Visible = true;
                    rg1.SelectedIndex = 2;
                    tt1.Visible = true;
                    tb1.Text = copy.ToString();
                    break;
                case ETimeSehment.Ted:
                default:
                    this.Height = 71;
                    bOK.Location = new Point(70, 48);
                    dn1.Visible = false;
                    rg1.SelectedIndex = 3;
                    copy = DateTime.Now;
                    tb1.Text = GlobalTR.Now ;
                    break;
            }
            tt1.Time = new DateTime(1, 1, 1, copy.Hour, copy.Minute, copy.Second);
            _Time = copy;
            GUIchange = false;
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dn1 = new DevExpress.XtraScheduler.DateNavigator();
            this.tt1 = new DevExpress.XtraEditors.TimeEdit();
            this.rg1 = new DevExpress.XtraEditors.RadioGroup();
            this.tb1 = new DevExpress.XtraEditors.ButtonEdit();
            this.bOK = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.dn1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dn1.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tt1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rg1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tb1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dn1
            // 
            this.dn1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.dn1.Appearance.Options.UseBackColor = true;
            this.dn1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.dn1.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
            this.dn1.CellPadding = new System.Windows.Forms.Padding(2);
            this.dn1.DateTime = new System.DateTime(2014, 8, 11, 0, 0, 0, 0);
            this.dn1.EditValue = new System.DateTime(2014, 8, 11, 0, 0, 0, 0);
            this.dn1.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.dn1.Location = new System.Drawing.Point(17, 48);
            this.dn1.Name = "dn1";
            this.dn1.ShowTodayButton = false;
            this.dn1.ShowWeekNumbers = false;
            this.dn1.Size = new System.Drawing.Size(164, 139);
            this.dn1.TabIndex = 0;
            this.dn1.EditDateModified += new System.EventHandler(this.dn1_EditDateModified);
            // 
            // tt1
            // 
            this.tt1.EditValue = new System.DateTime(2014, 8, 11, 0, 0, 0, 0);
            this.tt1.Location = new System.Drawing.Point(17, 182);
            this.tt1.Name = "tt1";
            this.tt1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.tt1.Size = new System.Drawing.Size(79, 20);
            this.tt1.TabIndex = 3;
            this.tt1.EditValueChanged += new System.EventHandler(this.tt1_EditValueChanged);
            // 
            // rg1
            // 
            this.rg1.Location = new System.Drawing.Point(3, 25);
            this.rg1.Name = "rg1";
            this.rg1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rg1.Properties.Appearance.Options.UseBackColor = true;
            this.rg1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rg1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Month"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Day"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Time"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(3, "Now")});
            this.rg1.Size = new System.Drawing.Size(214, 20);
            this.rg1.TabIndex = 4;
            this.rg1.SelectedIndexChanged += new System.EventHandler(this.rg1_SelectedIndexChanged);
            // 
            // tb1
            // 
            this.tb1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb1.EditValue = "Now";
            this.tb1.Location = new System.Drawing.Point(3, 0);
            this.tb1.Name = "tb1";
            this.tb1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Down)});
            this.tb1.Size = new System.Drawing.Size(210, 20);
            this.tb1.TabIndex = 5;
            this.tb1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEdit1_ButtonClick);
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(122, 182);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 20);
            this.bOK.TabIndex = 6;
            this.bOK.Text = "Ok";
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // TimeChooser2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.tb1);
            this.Controls.Add(this.rg1);
            this.Controls.Add(this.tt1);
            this.Controls.Add(this.dn1);
            this.Name = "TimeChooser2";
            this.Size = new System.Drawing.Size(216, 207);
            this.Leave += new System.EventHandler(this.TimeChooser2_Leave);
            ((System.ComponentModel.ISupportInitialize)(this.dn1.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dn1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tt1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rg1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tb1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private void buttonEdit1_ButtonClick(Object sender, ButtonPressedEventArgs e)
        {
            Expanded = !_Expanded;
            if (!_Expanded) OnChangeValue();

        }

        private void bOK_Click(object sender, EventArgs e)
        {
            Expanded = false;
            OnChangeValue();
        }

        private void rg1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (GUIchange) return;
            switch (rg1.SelectedIndex)
            {
                case 0: Segment = ETimeSehment.Mesic;
                    break;
                case 1: Segment = ETimeSehment.Den;
                    break;
                case 2: Segment = ETimeSehment.Cas;
                    break;
                case 3: Segment = ETimeSehment.Ted;
                    break;
            }
        }

        private void TimeChooser2_Leave(object sender, EventArgs e)
        {
            if (Expanded) OnChangeValue();
            Expanded = false;

        }

        private void dn1_EditDateModified(object sender, EventArgs e)
        {
            if (GUIchange) return;
            _Time = new DateTime(dn1.DateTime.Year, dn1.DateTime.Month, dn1.DateTime.Day, tt1.Time.Hour, tt1.Time.Minute, tt1.Time.Second);
            UpdateGUI();
        }

        private void tt1_EditValueChanged(object sender, EventArgs e)
        {
            if (GUIchange) return;
            _Time = new DateTime(dn1.DateTime.Year, dn1.DateTime.Month, dn1.DateTime.Day, tt1.Time.Hour, tt1.Time.Minute, tt1.Time.Second);
            UpdateGUI();

        }
    }
}
