/*
 * Shows a device's alarm configurations in a grid and sends alarm requests through main.queues,
 * always addressed to the device at index 0 of main.SlcDevice. Once timer1 runs, each tick asks
 * for the full alarm list. FillPanel receives the replies, moves to the UI thread, and replaces
 * the contents of _ListAlarmC through the ListAlarmC setter. The grid is bound to that same list
 * instance, so the list is refilled in place and the grid is then told to repaint. Create, Edit
 * and Remove only send requests. The left-docked config panel's Set and second button send the
 * edited alarm or cancel, then hide the panel and start polling.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Client.Resources;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using QUADETOR.Remoting.Structures;
using log4net;

namespace Client.Panels
{
    public partial class PNL_AlarmTable : UserControl
    {
        /// <summary>
        /// Records exceptions that FillPanel catches.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(typeof(PNL_AlarmTable));

        /// <summary>
        /// This is the grid's DataSource. Keep this same instance: the setter clears and refills
        /// it, so replacing the object would leave the grid showing the old list.
        /// </summary>
        private List<AlarmC_NEW> _ListAlarmC = new List<AlarmC_NEW>();

        private Devices_Form main;
        public PNL_AlarmConfig pnL_AlarmConfig1;

        public bool inEditMode;

        public bool isIdentifyNull;

        /// <summary>
        /// Gives Minutes = 60, Hours = 3600 and Days = 86400.
        /// </summary>
        private const int Minutes = 60;
        private const int Hours = 60 * Minutes;
        private const int Days = 24 * Hours;

        public PNL_AlarmTable()
        {
            InitializeComponent();
            // Runs after InitializeComponent, because the designer code sets English captions that
            // would otherwise overwrite the translated ones.
            Translate();
        }

        private void Translate()
        {
            dEmailGroups.Caption = GlobalTR.EmailGroups;
            dName.Caption = GlobalTR.Name;
            dOperator.Caption = GlobalTR.Operator;
            dPeriod.Caption = GlobalTR.Period;
            dQuantity.Caption = GlobalTR.Quantity;
            dTrigValTresh.Caption = GlobalTR.TrigValueThreshold;
            dValue.Caption = GlobalTR.ActualValue;


            TS_BTN_CreateNew.Text = GlobalTR.CreateNew;
            TS_BTN_Edit.Text = GlobalTR.Edit;
            TS_BTN_Remove.Text = GlobalTR.Remove;

        }

        /// <summary>
        /// Cancel path: hides the config panel and starts polling, without sending anything.
        /// </summary>
        private void simpleButton2_Click(object sender, EventArgs e)
        {
            pnL_AlarmConfig1.Visible = false;
            timer1.Enabled = true;
        }

        /// <summary>
        /// Only this constructor sets main and binds the grid. The parameterless one leaves main
        /// null, so any send would throw.
        /// </summary>
        public PNL_AlarmTable(Devices_Form Main)
          : this()
        {
            main = Main;
            pnL_AlarmConfig1 = new PNL_AlarmConfig(main)
            {
                Parent = this
            };

            pnL_AlarmConfig1.BringToFront();
            Controls.Add(pnL_AlarmConfig1);
            pnL_AlarmConfig1.BringToFront();
            pnL_AlarmConfig1.Dock = DockStyle.Left;
            pnL_AlarmConfig1.Visible = false;
            // Set and the second button of the config panel both end by hiding it and enabling
            // timer1.
            pnL_AlarmConfig1.btnSet.Click += simpleButton1_Click;
            pnL_AlarmConfig1.simpleButton2.Click += simpleButton2_Click;
            gridControl1.DataSource = _ListAlarmC;
            gridControl1.BringToFront();
            gridControl1.Dock = DockStyle.Fill;
            TS_OperMenu.BringToFront();
            TS_OperMenu.Dock = DockStyle.Bottom;

            gridView1.OptionsView.EnableAppearanceEvenRow = true;
            gridView1.OptionsView.EnableAppearanceOddRow = true;
            gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
            gridView1.OptionsSelection.EnableAppearanceHideSelection = false;
            gridView1.Appearance.EvenRow.BackColor = Color.FromArgb(235, 255, 235);
            gridView1.Appearance.OddRow.BackColor = Color.FromArgb(220, 255, 220);
            gridView1.Appearance.EvenRow.BackColor2 = Color.FromArgb(235, 255, 235);
            gridView1.Appearance.OddRow.BackColor2 = Color.FromArgb(220, 255, 220);
        }

        /// <summary>
        /// When the panel is visible, a null config or an error flag returns early, leaving the
        /// panel open and the timer unchanged. Otherwise the alarm is sent as ALARM_SETALARM. If
        /// the panel is already hidden, nothing is sent, but polling is still started.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            if (pnL_AlarmConfig1.Visible)
            {
                AlarmC_NEW alarmC = pnL_AlarmConfig1.AlarmConfig;
                if (alarmC == null || pnL_AlarmConfig1.isERR)
                    return;
                QUADETOR.Remoting.Message.MsgBody MB = new QUADETOR.Remoting.Message.MsgBody();
                MB.AlarmC = alarmC;
                this.main.queues.Send("ALARM_SETALARM", MB, this.main.SlcDevice.GetByIndex(0));
            }
            pnL_AlarmConfig1.Visible = false;
            timer1.Enabled = true;
        }

        private delegate void delegat(QUADETOR.Remoting.Message.Msg Mes);
        /// <summary>
        /// The getter calls refreshConfig, whose body is empty, and returns the live bound list.
        /// The setter copies value into that list, and List.AddRange throws on null, which
        /// FillPanel checks for before assigning.
        /// </summary>
        public List<AlarmC_NEW> ListAlarmC
        {
            get
            {
                refreshConfig();
                return _ListAlarmC;
            }
            set
            {
                _ListAlarmC.Clear();
                _ListAlarmC.AddRange(value);
                refresh_UI();
            }
        }

        private void refreshConfig()
        {

        }

        private delegate void BoolDelegate(bool value);
        private delegate void VoidDelegate();
        /// <summary>
        /// Invoke runs the call synchronously on the grid's thread. The BeginUpdate/EndUpdate pair
        /// makes the grid redraw from the list's current contents.
        /// </summary>
        private void refresh_UI()
        {
            if (gridControl1.InvokeRequired)
            {
                gridControl1.Invoke(new VoidDelegate(refresh_UI));
            }
            else
            {
                gridControl1.BeginUpdate();
                gridControl1.EndUpdate();
            }
        }

        private void LoadPanel()
        {
        }

        /// <summary>
        /// May be called off the UI thread. It re-invokes itself synchronously on the control's
        /// thread and then returns. A message without an alarm list leaves the grid unchanged.
        /// Exceptions are logged and not rethrown.
        /// </summary>
        public void FillPanel(QUADETOR.Remoting.Message.Msg Mes)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new delegat(FillPanel), Mes);
                    return;
                }

                if (Mes != null && Mes.bd != null && Mes.bd.ListAlarmC != null)
                {
                    ListAlarmC = Mes.bd.ListAlarmC;
                }
            }
            catch(Exception ex)
            {
                log.Error(ex);
            }
        }



        private void TS_BTN_CreateNew_Click(object sender, EventArgs e)
        {
            // Sends the request without a message body. This handler does not open the config
            // panel itself.
            main.queues.Send("ALARM_GETNEWALARM", main.SlcDevice.GetByIndex(0));
        }

        private void TS_BTN_Edit_Click(object sender, EventArgs e)
        {
            // Only the first selected row is used. A null row object sends nothing.
            int[] rows = gridView1.GetSelectedRows();
            if (rows.Length == 0)
                return;
            if (gridView1.GetRow(rows[0]) != null)
            {
                AlarmC_NEW alarmC = (AlarmC_NEW)gridView1.GetRow(rows[0]);
                QUADETOR.Remoting.Message.MsgBody MB = new QUADETOR.Remoting.Message.MsgBody();
                MB.AlarmC = alarmC;
                this.main.queues.Send("ALARM_GETNEWALARMEDIT", MB, this.main.SlcDevice.GetByIndex(0));
            }
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Polling request, sent every 5000 ms while the timer is enabled.
            this.main.queues.Send("ALARM_GETALLARMS", this.main.SlcDevice.GetByIndex(0));
        }

        private void gridView1_RowStyle(object sender, RowStyleEventArgs e)
        {
            GridView view = sender as GridView;
            // Negative handles are not data rows, so they are skipped.
            if (e.RowHandle >= 0)
            {
                try
                {
                    AlarmC_NEW alarmC = (AlarmC_NEW)view.GetRow(e.RowHandle);
                    // IsAlarm wins over IsHist: a row with both flags is red. A failed cast or a
                    // null row falls into the empty catch, and the row keeps its default colour.
                    if (alarmC.IsAlarm)
                    {
                        e.Appearance.ForeColor = Color.Red;
                    }
                    else if (alarmC.IsHist)
                    {
                        e.Appearance.ForeColor = Color.Orange;
                    }
                }
                catch
                {
                }
            }
        }

        private void TS_BTN_Remove_Click(object sender, EventArgs e)
        {
            RemoveAlarm();
        }

        /// <summary>
        /// Shared by the Remove button and the Delete key. It sends ALARM_NEWALARMREMOVE for the
        /// first selected row, with no confirmation step.
        /// </summary>
        private void RemoveAlarm()
        {
            int[] rows = gridView1.GetSelectedRows();
            if (rows.Length == 0)
                return;
            if (gridView1.GetRow(rows[0]) != null)
            {
                AlarmC_NEW alarmC = (AlarmC_NEW)gridView1.GetRow(rows[0]);
                QUADETOR.Remoting.Message.MsgBody MB = new QUADETOR.Remoting.Message.MsgBody();
                MB.AlarmC = alarmC;
                this.main.queues.Send("ALARM_NEWALARMREMOVE", MB, this.main.SlcDevice.GetByIndex(0));

            }
        }
        private void gridControl1_ProcessGridKey(object sender, KeyEventArgs e)
        {
            // KeyData includes modifiers, so Shift+Delete or Ctrl+Delete does not match.
            if (e.KeyData == Keys.Delete)
            {
                RemoveAlarm();
            }
        }

        private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Edit and Remove, with their separators, are shown only while at least one row is
            // selected. This check runs only when the focused row changes.
            if (gridView1.SelectedRowsCount > 0)
            {
                TS_BTN_Edit.Visible = true;
                TS_Sep2.Visible = true;
                TS_BTN_Remove.Visible = true;
                TS_Sep3.Visible = true;
            }
            else
            {
                TS_BTN_Edit.Visible = false;
                TS_Sep2.Visible = false;
                TS_BTN_Remove.Visible = false;
                TS_Sep3.Visible = false;
            }
        }
    }
}
