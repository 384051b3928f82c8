/*
 * Edits one alarm configuration in a user control. The AlarmConfig setter stores an AlarmC_NEW,
 * and refresh_UI copies it into the editors. The getter runs refreshConfig(true), which checks the
 * editors and writes them back into the stored object, or into a new one when none is set. Typing
 * in the message editor writes the editors back without checks and redraws the wildcard preview.
 * Empty required fields turn red and show a message that timer1 hides later. The two link handlers
 * use MainForm, which only the constructor taking Devices_Form sets; they rebuild the email group
 * list through refresh_UI and keep the current checks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using QUADETOR.Remoting.Structures;
using log4net;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Resources;

namespace Client.Panels
{
    /// <summary>
    /// Form for displaying Alarm configuration.
    /// </summary>
    public class PNL_AlarmConfig : System.Windows.Forms.UserControl
    {
        #region Instance Variables

        /// <summary>
        /// The parent form of this class.
        /// </summary>
        Devices_Form MainForm;

        /// <summary>
        /// The alarm configuration structure, of the alarm, displayed by this class.
        /// </summary>
        AlarmC_NEW _AlarmConfig;

        #endregion Instance Variables

        #region Public variables

        /// <summary>
        /// Flag for setting the edit mode.
        /// </summary>
        public bool edit = false;

        /// <summary>
        /// Flag indicating that not all data are filled.
        /// </summary>
        public bool isERR;

        #endregion Public variables


        #region Translate

        /// <summary>
        /// Replaces the designer's fixed texts with GlobalTR resource strings, so it must run after
        /// InitializeComponent has created the controls. The report mode entries become translated
        /// strings, but refreshConfig and refresh_UI only use their positions, so the language
        /// never changes the stored ReportMode value.
        /// </summary>
        private void Translate()
        {

            // The designer already fills these lists. Clearing first prevents duplicates, and the
            // item order must stay aligned with the index switches in refreshConfig and
            // refresh_UI.
            CB_Operator.Properties.Items.Clear();
            CB_Operator.Properties.Items.AddRange(new object[] { "<", ">", "=" });
            CB_Period.Properties.Items.Clear();
            CB_Period.Properties.Items.AddRange(new object[] { "5s", "15s", "1m", "2m", "5m", "15m", "30m", "1h" });
            CB_ReportMode.Properties.Items.Clear();
            CB_ReportMode.Properties.Items.AddRange(new object[] { GlobalTR.ReportFirstOccurence, GlobalTR.ReportEveryOccurence });

           labelControl1.Text = GlobalTR.Quantity;
           labelControl10.Text = GlobalTR.Message;
           labelControl2.Text = GlobalTR.Operator;
           labelControl3.Text = GlobalTR.TrigValue;
           labelControl4.Text = GlobalTR.Hysteresis;
           labelControl5.Text = GlobalTR.Period;
          labelControl6.Text = GlobalTR.ReportMode;
            labelControl7.Text = GlobalTR.EmailGroups;
            labelControl9.Text = GlobalTR.Name;

             lbl_error.Text = GlobalTR.Name;
            linkLabel1.Text = GlobalTR.EditGroups;
            LL_SMTPConfig.Text = GlobalTR.SMTPConfiguration;

             ME_message.ToolTip = GlobalTR.WildcardsQQuantityOOperatorLTrigValueAActualValue;
           // NullText is what memoEdit2 shows while it holds no text, so an empty template still
           // shows a sample preview.
           memoEdit2.Properties.NullText = string.Format(GlobalTR.ValueOf0Is1then2ActualValueIs3, "%V%", "%C%", "%L%", "%A%");
            memoEdit2.ToolTip = GlobalTR.WildcardsQQuantityOOperatorLTrigValueAActualValue;

            btnSet.Text =  GlobalTR.Set;
             simpleButton2.Text = GlobalTR.Cancel;

        }
        #endregion
                 
        /// <summary>
        /// One logger for every instance of this control. refresh_UI and the constructor log caught
        /// exceptions through it instead of throwing.
        /// </summary>
        log4net.ILog  log = log4net.LogManager.GetLogger(typeof(Client.Panels.PNL_AlarmConfig));
        /// <summary>
        /// The parameterless constructor builds the controls, then translates them, then sets the
        /// default template. That order matters because Translate and the template assignment touch
        /// controls that InitializeComponent creates.
        /// </summary>
        public PNL_AlarmConfig()
        {
            InitializeComponent();
            Translate();
            try
            {
                // Setting the text raises TextChanged, so _AlarmConfig is already built from the
                // editor defaults once construction ends. A format failure is logged and leaves
                // the template empty.
                ME_message.Text = string.Format(GlobalTR.ValueOf0Is1then2ActualValueIs3, "%Q%", "%O%", "%L%", "%A%");
            }
            catch (Exception ex)
            { log.Error(ex); }
        }
        /// <summary>
        /// Constructor with the main form as an input parameter.
        /// </summary>
        /// <param name="mainForm">The parent form of this class.</param>
        public PNL_AlarmConfig(Devices_Form mainForm):this()
        {
            // Only this constructor sets MainForm. The two link handlers call Create_FRM_AppSetup
            // on it, so a panel built with the parameterless constructor has no form to open.
            MainForm = mainForm;
        }

        /// <summary>
        /// The alarm configuration structure, of the alarm, displayed by this class.
        /// </summary>
        public AlarmC_NEW AlarmConfig { get { refreshConfig(true); return _AlarmConfig; } set { _AlarmConfig = value; refresh_UI(); } }

        #region Refresh Config From UI

        /// <summary>
        /// Copies the editor values into _AlarmConfig. With reporterror set, every required field
        /// is checked first, and the method returns before any copy if one is missing. Without it,
        /// empty selections fall back to the switch defaults.
        /// </summary>
        private void refreshConfig(bool reporterror)
        {

            // This runs on both paths, so each preview update from typing also hides an error
            // label shown earlier.
            HideErrorLabel();

            // An existing config is changed in place, so members this method never writes, such as
            // AllQuantity, AllEmailGroupAlarm and dQuantity, keep their values. A new object is
            // made only when nothing has been assigned yet.
            AlarmC_NEW alarmC = _AlarmConfig ?? new AlarmC_NEW();
            if (reporterror)
            {
                // isERR is reset only on the validating path. ShowErrorLabel sets it again, so the
                // message-preview path never changes it.
                isERR = false;


                // The checks run in this order and stop at the first empty field. ShowErrorLabel
                // then marks every empty field, not just this one.
                if (CB_Period.SelectedIndex < 0)
                {
                    if (reporterror)        ShowErrorLabel();
                    return;
                }
                if (CB_Quantity.SelectedIndex < 0)
                {
                    if (reporterror) ShowErrorLabel();
                    return;
                }
                if (CB_ReportMode.SelectedIndex < 0)
                {
                    if (reporterror) ShowErrorLabel();
                    return;
                }

                if (CB_Operator.SelectedIndex < 0)
                {
                    if (reporterror) ShowErrorLabel();
                    return;
                }

                // Only the length is tested, so a name made of spaces counts as filled.
                if (TE_Name.Text.Length <= 0)
                {
                    if (reporterror) ShowErrorLabel();
                    return;
                }

                // At least one email group must be checked. A config with no recipients fails
                // validation.
                if (CLB_EmailGroups.CheckedItems.Count <= 0)
                {
                    if (reporterror) ShowErrorLabel();
                    return;
                }
            }


           // Index order must match the items added to CB_Period in Translate. The value is in
           // seconds, e.g. index 2 ("1m") gives 60 and index 7 ("1h") gives 3600. The default is
           // reached only without validation, when nothing is selected.
           int index = CB_Period.SelectedIndex;
            switch (index)
            {
                case 0: alarmC.Period = 5; break; //"5s";
                case 1: alarmC.Period =15; break;//"15s";
                case 2: alarmC.Period = 60; break;//"1min"
                case 3: alarmC.Period = 120; break;//"2min"
                case 4: alarmC.Period = 300; break;//   "5 min"
                case 5: alarmC.Period = 900; break;//"15 min"
                case 6: alarmC.Period = 1800; break;//  "30min"
                case 7: alarmC.Period = 3600; break;//  "1h"
                default: alarmC.Period = 60; break;
            }

            // Each position maps to the same number: 0 for "<", 1 for ">", 2 for "=". The default
            // of 0 is reached only on the unchecked path with no selection.
            index = CB_Operator.SelectedIndex;
            switch (index)
            {
                case 0: alarmC.Operator = 0; break; //"<";
                case 1: alarmC.Operator = 1; break;//">";
                case 2: alarmC.Operator = 2; break;//"="
                default: alarmC.Operator = 0; break;
            }

            // 0 means the first entry and 1 means the second. refresh_UI applies the reverse
            // mapping.
            index = CB_ReportMode.SelectedIndex;
            switch (index)
            {
                case 0: alarmC.ReportMode = 0; break; //  "Report first occurence."
                case 1: alarmC.ReportMode = 1; break;//"Report every occurence."
                default: alarmC.ReportMode = 0; break;
            }

           
            alarmC.Name = TE_Name.Text;
            alarmC.Message = ME_message.Text;
            // The spinner values are decimals, narrowed to float here. A value such as 0.1 is
            // therefore stored only to float precision.
            alarmC.TriggerValue = (float)SE_TrigVal.Value;
            alarmC.Treshold = (float)SE_Tresh.Value;

            // The recipient list is replaced with a new list built from the checked items each
            // time, so unchecked groups drop out.
            alarmC.EmailGroupAlarm = new List<EmailGroupS>();
            // With nothing selected, which can only happen on the unchecked path, Quantity keeps
            // its earlier value instead of being cleared.
            if (CB_Quantity.SelectedItem != null)
            {
                alarmC.Quantity = CB_Quantity.SelectedItem.ToString();
            }
            foreach (object item in CLB_EmailGroups.CheckedItems)
            {
                // Each checked item is assumed to be a ListBoxItem whose Value is an EmailGroupS.
                alarmC.EmailGroupAlarm.Add((EmailGroupS)(item as ListBoxItem).Value);

            }

            // ActValue is written only when the public edit flag is true. Otherwise it keeps
            // whatever the object already held.
            if (edit)
            {
                alarmC.ActValue = (float)123456789;
            }


            // When _AlarmConfig already existed this assigns the same object back. For a first
            // call it stores the new object that later refreshes reuse.
            _AlarmConfig = alarmC;


        }

        #endregion

        #region Error handling
        /// <summary>
        /// Parameterless delegate used by ShowErrorLabel, HideErrorLabel and refresh_UI to marshal
        /// themselves onto the UI thread.
        /// </summary>
        delegate void delegat();
        delegate void BoolDelegate(Boolean value);

        /// <summary>
        /// Marks every required field that is still empty, using the same six tests as
        /// refreshConfig. Keep both lists in step when a required field is added or removed.
        /// </summary>
        private void ShowErrorLabel()
        {
            // Control properties must be set on the UI thread. Invoke re-runs the method there and
            // blocks the caller until it finishes.
            if (InvokeRequired)
            {
                this.Invoke(new delegat(ShowErrorLabel));
                return;
            }

            if (CB_Period.SelectedIndex < 0)
            {
                CB_Period.BackColor = Color.Red;
            }
            if (CB_Quantity.SelectedIndex < 0)
            {
                CB_Quantity.BackColor = Color.Red; ;
            }
            if (CB_ReportMode.SelectedIndex < 0)
            {
                CB_ReportMode.BackColor = Color.Red; ;
            }

            if (CB_Operator.SelectedIndex < 0)
            {
                CB_Operator.BackColor = Color.Red; ;
            }

            if (TE_Name.Text.Length <= 0)
            {
                TE_Name.BackColor = Color.Red; ;
            }

            if (CLB_EmailGroups.CheckedItems.Count <= 0)
            {
                CLB_EmailGroups.BackColor = Color.Red; ;
            }


            // Callers read isERR after the AlarmConfig getter to learn whether the returned config
            // reflects the editors.
            isERR = true;

            // lbl_error is shared with refresh_UI, which uses it for the no-quantity message, so
            // the text is set again here each time.
            lbl_error.Visible = true;
            lbl_error.Text = GlobalTR.NotAllDataAreFilled;
            // timer1 runs at 5000 ms, so the error text hides after about 5 seconds.
            timer1.Enabled = true;
        }

        /// <summary>
        /// Hides the error text and turns the still-empty fields back to white. It runs at the
        /// start of every refreshConfig and from timer1.
        /// </summary>
        private void HideErrorLabel()
        {
            if (InvokeRequired)
            {
                this.Invoke(new delegat(HideErrorLabel));
                return;
            }

            lbl_error.Visible = false;

            // The colour is reset only for fields whose selection or text is still empty,
            // mirroring the tests in ShowErrorLabel.
            if (CB_Period.SelectedIndex < 0)
            {
                CB_Period.BackColor = Color.White;
            }
            if (CB_Quantity.SelectedIndex < 0)
            {
                CB_Quantity.BackColor = Color.White; ;
            }
            if (CB_ReportMode.SelectedIndex < 0)
            {
                CB_ReportMode.BackColor = Color.White; ;
            }

            if (CB_Operator.SelectedIndex < 0)
            {
                CB_Operator.BackColor = Color.White; ;
            }

            if (TE_Name.Text.Length <= 0)
            {
                TE_Name.BackColor = Color.White; ;
            }

            if (CLB_EmailGroups.CheckedItems.Count <= 0)
            {
                CLB_EmailGroups.BackColor = Color.White; ;
            }
        }


        #endregion

        #region refresh UI
        /// <summary>
        /// Refreshes the user interface of this control.
        /// </summary>
        private void refresh_UI()
        {
            // The setter may run on another thread, so the method re-runs itself through Invoke
            // before touching controls.
            if (InvokeRequired)
            {
                this.Invoke(new delegat(refresh_UI));
                return;
            }

            try
            {

                // With no config there is nothing to show, and the editors keep their current
                // state.
                if (_AlarmConfig == null) { return  ;}

                // The control is shown whenever a config is assigned, even if the editors are
                // disabled below.
                this.Visible = true;

                TE_Name.Text = _AlarmConfig.Name;

                // Both lists are emptied before anything is added. Without this, each refresh
                // would append the quantities and groups again, as the link handlers call this
                // repeatedly.
                CB_Quantity.Properties.Items.Clear();
                CLB_EmailGroups.Items.Clear();


                // && binds tighter than ||. The editors are disabled when AllQuantity is null, or
                // when it is empty and dQuantity is also empty. The combo and group list were
                // already cleared above and stay empty.
                if (_AlarmConfig == null || (_AlarmConfig.AllQuantity == null || _AlarmConfig.AllQuantity.Count <= 0 && _AlarmConfig.dQuantity == string.Empty))
                {

                    // Example: AllQuantity empty and dQuantity "" disables everything. AllQuantity
                    // empty and dQuantity non-empty takes the else branch and offers that one
                    // quantity.
                    TE_Name.Enabled = false;
                    CB_Quantity.Enabled = false;
                    CLB_EmailGroups.Enabled = false;
                    CB_Period.Enabled = false;
                    CB_Operator.Enabled = false;
                    CB_ReportMode.Enabled = false;
                    SE_TrigVal.Enabled = false;
                    SE_Tresh.Enabled = false;
                    ME_message.Enabled = false;
                    lbl_error.Text =GlobalTR.NoAvailableQuantityForAlarm;
                    lbl_error.Visible = true;




                    return;
                }
                else
                {

                    // Re-enabled explicitly because an earlier config may have left the editors
                    // disabled.
                    TE_Name.Enabled = true;
                    CB_Quantity.Enabled = true;
                    CLB_EmailGroups.Enabled = true;
                    CB_Period.Enabled = true;
                    CB_Operator.Enabled = true;
                    CB_ReportMode.Enabled = true;
                    SE_TrigVal.Enabled = true;
                    SE_Tresh.Enabled = true;
                    ME_message.Enabled = true;
                    lbl_error.Visible = false;
                    lbl_error.Text = "";


                }

                // With no quantity list, the single dQuantity is the only choice offered.
                if (_AlarmConfig.AllQuantity.Count <= 0)
                {
                    // Example: with AllQuantity empty and dQuantity "P1", the combo holds exactly
                    // one item, "P1".
                    CB_Quantity.Properties.Items.Add(_AlarmConfig.dQuantity);
                }
                else
                {
                    CB_Quantity.Properties.Items.AddRange(_AlarmConfig.AllQuantity);
                }
                // A stored Quantity is selected by value; a config without one starts on the first
                // quantity in the list.
                if (CB_Quantity.Properties.Items.Count > 0)
                {

                    if (_AlarmConfig.Quantity != null && _AlarmConfig.Quantity != string.Empty)
                    {
                        CB_Quantity.SelectedItem = _AlarmConfig.Quantity;
                    }
                    else
                    {
                        CB_Quantity.SelectedIndex = 0;
                    }

                }

                // Reverse of the mapping in refreshConfig. A stored period not in the list, e.g.
                // 10, selects "1m" and is written back as 60 on the next read.
                switch (_AlarmConfig.Period)
                {
                    case 5: CB_Period.SelectedIndex = 0; break;//"5s";
                    case 15: CB_Period.SelectedIndex = 1; break;//"15s";
                    case 60: CB_Period.SelectedIndex = 2; break;//"1min"
                    case 120: CB_Period.SelectedIndex = 3; break;//"2min"
                    case 300: CB_Period.SelectedIndex = 4; break;//   "5 min"
                    case 900: CB_Period.SelectedIndex = 5; break;//"15 min"
                    case 1800: CB_Period.SelectedIndex = 6; break;//  "30min"
                    case 3600: CB_Period.SelectedIndex = 7; break;//  "1h"
                    default: CB_Period.SelectedIndex = 2; break;
                }

                // Operator values 0 to 2 select the matching position; any other number falls back
                // to "<".
                switch (_AlarmConfig.Operator)
                {
                    case 0: CB_Operator.SelectedIndex = 0; break; //"<";
                    case 1: CB_Operator.SelectedIndex = 1; break;//">";
                    case 2: CB_Operator.SelectedIndex = 2; break;//"="
                    default: CB_Operator.SelectedIndex = 0; break;
                }

                // Any ReportMode other than 0 or 1 shows the first entry and is saved as 0 on the
                // next read.
                switch (_AlarmConfig.ReportMode)
                {
                    case 0: CB_ReportMode.SelectedIndex = 0; break; //  "Report first occurence."
                    case 1: CB_ReportMode.SelectedIndex = 1; break;//"Report every occurence."
                    default: CB_ReportMode.SelectedIndex = 0; break;
                }

                // Casting a float that is NaN or infinite to decimal throws OverflowException. The
                // catch below then logs it, and the editors set after this point are not loaded.
                SE_TrigVal.Value = (decimal)(_AlarmConfig.TriggerValue);
                SE_Tresh.Value = (decimal)_AlarmConfig.Treshold;

        
                //email group
                CLB_EmailGroups.Items.AddRange(_AlarmConfig.AllEmailGroupAlarm.ToArray());


                // Every item gets an explicit state, so checks left from before the refresh never
                // carry over.
                for (int i = 0; i < CLB_EmailGroups.Items.Count; i++)
                {

                    // The check state follows List.Contains, so it depends on how EmailGroupS
                    // compares for equality.
                    if (_AlarmConfig.EmailGroupAlarm.Contains((EmailGroupS)CLB_EmailGroups.GetItemValue(i)))
                    {
                        CLB_EmailGroups.Items[i].CheckState = CheckState.Checked;
                    }
                    else
                    {
                        CLB_EmailGroups.Items[i].CheckState = CheckState.Unchecked;
                    }
                }

             
                ME_message.Text = _AlarmConfig.Message;
                // Setting Text raises TextChanged only when the text differs. The explicit call
                // with null args always refreshes the preview and does not read the editors back.
                ME_message_TextChanged(ME_message, null);
                

            }
            catch (Exception e)
            {
                // Any failure while loading is logged only; the editors keep whatever was set
                // before the exception.
                log.Error(e);
            }
        }

        #endregion

        #region control events

        /// <summary>
        /// Opens the setup form through MainForm and, when it returns a list, installs it as the
        /// full group list.
        /// </summary>
        private void LL_SMTPConfig_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            List<EmailGroupS> AllEmailGroups = MainForm.Create_FRM_AppSetup(1);
            if (AllEmailGroups != null)
            {
                // refresh_UI clears and refills CLB_EmailGroups, so the current checks are
                // captured first and re-applied from EmailGroupAlarm. A null result from the setup
                // form leaves everything unchanged.
                List<EmailGroupS> selectedEmailGroups = new List<EmailGroupS>();
                foreach (object item in CLB_EmailGroups.CheckedItems)
                {
                    selectedEmailGroups.Add((EmailGroupS)(item as ListBoxItem).Value);

                }

                // The captured checks replace EmailGroupAlarm so that refresh_UI re-checks exactly
                // what the user had ticked, even if it was not yet read back.
                _AlarmConfig.EmailGroupAlarm = selectedEmailGroups;
                // AllEmailGroupAlarm is replaced by the list from the setup form, so groups
                // deleted there disappear from the checklist.
                _AlarmConfig.AllEmailGroupAlarm = AllEmailGroups;
                refresh_UI();
            }
        }

        private void CLB_EmailGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
          
        }

        private void CLB_EmailGroups_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            EmailGroupS emailG = (EmailGroupS)CLB_EmailGroups.GetItemValue(e.Index);
          
        }

        /// <summary>
        /// Shows a hint listing the addresses of the group under the mouse pointer.
        /// </summary>
        private void CLB_EmailGroups_MouseMove(object sender, MouseEventArgs e)
        {


            // The handler is attached only to CLB_EmailGroups, so sender is that list.
            CheckedListBoxControl CLB = sender as CheckedListBoxControl;
            // IndexFromPoint returns -1 when the pointer is not over an item, which hides the
            // hint.
            int index = CLB.IndexFromPoint(new Point(e.X, e.Y));


            if (index != -1)
            {
                EmailGroupS list = CLB.GetItemValue(index) as EmailGroupS;
                string text = "";
                int i = 0;
                // A group with no addresses shows no hint.
                if (list.MailList == null || list.MailList.Count == 0) { return; }
                // Trace with six addresses: i goes 0, 1, 2, 3 and adds four lines; at i = 4 the
                // loop breaks, so at most four addresses appear.
                foreach (Email m in list.MailList)
                {
                    if (i > 3)
                    { break; } //show max 4 email of group                              
                    i++;
                    text += m.EmailAddr + Environment.NewLine;

                }
                // The pointer position is in the list's own coordinates and is converted to screen
                // coordinates for the hint.
                toolTipController1.ShowHint(text, CLB.PointToScreen(new Point(e.X, e.Y)));

            }
            else
            { toolTipController1.HideHint(); }


        }

        /// <summary>
        /// Hides the hint once the pointer leaves the list, since MouseMove no longer fires there.
        /// </summary>
        private void CLB_EmailGroups_MouseLeave(object sender, EventArgs e)
        {
            toolTipController1.HideHint();
        }
        

        private void PNL_AlarmConfig_Load(object sender, EventArgs e)
        {

        }

        private void ME_message_TextChanged(object sender, EventArgs e)
        {
            // A null e means the call came from refresh_UI, which has just loaded the editors from
            // _AlarmConfig. Only a real text change copies the editor values into _AlarmConfig,
            // unvalidated, so typing also updates the stored config.
            if (e != null) { refreshConfig(false); }

            // After refreshConfig(false) the config is always set, so this return is reached only
            // on the refresh_UI call with no config.
            if (_AlarmConfig == null) { return; }
            // The preview substitutes the wildcards from the config. %A% becomes "___" because no
            // actual value exists while editing.
            this.memoEdit2.Text = (sender as MemoEdit).Text;
            // Each wildcard is replaced in turn from the config's display values. string.Replace
            // with a null replacement removes the wildcard.
            this.memoEdit2.Text = this.memoEdit2.Text.Replace("%Q%", _AlarmConfig.dQuantity);
            this.memoEdit2.Text = this.memoEdit2.Text.Replace("%O%", _AlarmConfig.dOperator);
            this.memoEdit2.Text = this.memoEdit2.Text.Replace("%L%", _AlarmConfig.dTrigValTresh);
            this.memoEdit2.Text = this.memoEdit2.Text.Replace("%A%", "___");
        }

        /// <summary>
        /// Same flow as the SMTP link but calls Create_FRM_AppSetup with 2. A null result leaves
        /// the config and list unchanged.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var emailgroups = MainForm.Create_FRM_AppSetup(2);

            if (emailgroups != null)
            {
                // Same capture as for the SMTP link. The checked groups must survive the list
                // being rebuilt.
                List<EmailGroupS> selectedEmailGroups = new List<EmailGroupS>();
                foreach (object item in CLB_EmailGroups.CheckedItems)
                {
                    selectedEmailGroups.Add((EmailGroupS)(item as ListBoxItem).Value);

                }

                // Preserves the current checks before refresh_UI clears and refills
                // CLB_EmailGroups.
                _AlarmConfig.EmailGroupAlarm = selectedEmailGroups;
                _AlarmConfig.AllEmailGroupAlarm = emailgroups;
                refresh_UI();
            }
        }

        /// <summary>
        /// Fires once per error: the timer disables itself after hiding the label.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Hiding first and then disabling stops further ticks until ShowErrorLabel enables the
            // timer again.
            HideErrorLabel();
            timer1.Enabled = false;

        }


        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Container that owns toolTipController1 and timer1, so Dispose releases both through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.ComboBoxEdit CB_Quantity;
        private DevExpress.XtraEditors.ComboBoxEdit CB_Operator;
        private DevExpress.XtraEditors.SpinEdit SE_TrigVal;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.SpinEdit SE_Tresh;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ComboBoxEdit CB_Period;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.ComboBoxEdit CB_ReportMode;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        /// <summary>
        /// The link labels and both buttons are public fields. btnSet and simpleButton2 get no
        /// Click handler in this file.
        /// </summary>
        public System.Windows.Forms.LinkLabel LL_SMTPConfig;
        public System.Windows.Forms.LinkLabel linkLabel1;
        private DevExpress.XtraEditors.CheckedListBoxControl CLB_EmailGroups;
        private DevExpress.Utils.ToolTipController toolTipController1;
        public DevExpress.XtraEditors.SimpleButton btnSet;
        private DevExpress.XtraEditors.MemoEdit ME_message;
        private DevExpress.XtraEditors.TextEdit TE_Name;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.MemoEdit memoEdit2;
        public DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.LabelControl lbl_error;
        /// <summary>
        /// Created with the components container; its 5000 ms interval and Tick handler are set in
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the owned components only on an explicit dispose, then lets the base class
            // release the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control, fills the combo lists that Translate later clears
        /// and refills, and wires the handlers for the links, the group list, the message editor,
        /// the timer and Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.CB_Quantity = new DevExpress.XtraEditors.ComboBoxEdit();
            this.CB_Operator = new DevExpress.XtraEditors.ComboBoxEdit();
            this.SE_TrigVal = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.SE_Tresh = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.CB_Period = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.CB_ReportMode = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.LL_SMTPConfig = new System.Windows.Forms.LinkLabel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.CLB_EmailGroups = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.btnSet = new DevExpress.XtraEditors.SimpleButton();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.ME_message = new DevExpress.XtraEditors.MemoEdit();
            this.TE_Name = new DevExpress.XtraEditors.TextEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.memoEdit2 = new DevExpress.XtraEditors.MemoEdit();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_error = new DevExpress.XtraEditors.LabelControl();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.CB_Quantity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CB_Operator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SE_TrigVal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SE_Tresh.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CB_Period.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CB_ReportMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CLB_EmailGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ME_message.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TE_Name.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // CB_Quantity
            // 
            this.CB_Quantity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CB_Quantity.Location = new System.Drawing.Point(3, 55);
            this.CB_Quantity.Margin = new System.Windows.Forms.Padding(1);
            this.CB_Quantity.Name = "CB_Quantity";
            this.CB_Quantity.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.CB_Quantity.Properties.Appearance.Options.UseBackColor = true;
            this.CB_Quantity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.CB_Quantity.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.CB_Quantity.Size = new System.Drawing.Size(62, 20);
            this.CB_Quantity.TabIndex = 0;
            // 
            // CB_Operator
            // 
            this.CB_Operator.Location = new System.Drawing.Point(67, 55);
            this.CB_Operator.Margin = new System.Windows.Forms.Padding(1);
            this.CB_Operator.Name = "CB_Operator";
            this.CB_Operator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.CB_Operator.Properties.Items.AddRange(new object[] {
            "<",
            ">",
            "="});
            this.CB_Operator.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.CB_Operator.Size = new System.Drawing.Size(55, 20);
            this.CB_Operator.TabIndex = 1;
            // 
            // SE_TrigVal
            // 
            this.SE_TrigVal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SE_TrigVal.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.SE_TrigVal.Location = new System.Drawing.Point(124, 55);
            this.SE_TrigVal.Margin = new System.Windows.Forms.Padding(1);
            this.SE_TrigVal.Name = "SE_TrigVal";
            this.SE_TrigVal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.SE_TrigVal.Properties.DisplayFormat.FormatString = "F2";
            this.SE_TrigVal.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.SE_TrigVal.Size = new System.Drawing.Size(74, 20);
            this.SE_TrigVal.TabIndex = 2;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(3, 40);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(42, 13);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = "Quantity";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(67, 40);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(44, 13);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "Operator";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(124, 40);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(51, 13);
            this.labelControl3.TabIndex = 5;
            this.labelControl3.Text = "Trig. Value";
            // 
            // SE_Tresh
            // 
            this.SE_Tresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SE_Tresh.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.SE_Tresh.Location = new System.Drawing.Point(200, 55);
            this.SE_Tresh.Margin = new System.Windows.Forms.Padding(1);
            this.SE_Tresh.Name = "SE_Tresh";
            this.SE_Tresh.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.SE_Tresh.Properties.DisplayFormat.FormatString = "F2";
            this.SE_Tresh.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.SE_Tresh.Size = new System.Drawing.Size(73, 20);
            this.SE_Tresh.TabIndex = 6;
            // 
            // labelControl4
            // 
            this.labelControl4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl4.Location = new System.Drawing.Point(200, 40);
            this.labelControl4.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(50, 13);
            this.labelControl4.TabIndex = 7;
            this.labelControl4.Text = "Hysteresis";
            // 
            // CB_Period
            // 
            this.CB_Period.Location = new System.Drawing.Point(3, 93);
            this.CB_Period.Name = "CB_Period";
            this.CB_Period.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.CB_Period.Properties.Items.AddRange(new object[] {
            "5s",
            "15s",
            "1m",
            "2m",
            "5m",
            "15m",
            "30m",
            "1h"});
            this.CB_Period.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.CB_Period.Size = new System.Drawing.Size(62, 20);
            this.CB_Period.TabIndex = 8;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(3, 77);
            this.labelControl5.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(30, 13);
            this.labelControl5.TabIndex = 9;
            this.labelControl5.Text = "Period";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(67, 77);
            this.labelControl6.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(62, 13);
            this.labelControl6.TabIndex = 10;
            this.labelControl6.Text = "Report Mode";
            // 
            // CB_ReportMode
            // 
            this.CB_ReportMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CB_ReportMode.Location = new System.Drawing.Point(67, 93);
            this.CB_ReportMode.Name = "CB_ReportMode";
            this.CB_ReportMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.CB_ReportMode.Properties.Items.AddRange(new object[] {
            "Report first occurence.",
            "Report every occurence."});
            this.CB_ReportMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.CB_ReportMode.Size = new System.Drawing.Size(206, 20);
            this.CB_ReportMode.TabIndex = 11;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(3, 116);
            this.labelControl7.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(61, 13);
            this.labelControl7.TabIndex = 12;
            this.labelControl7.Text = "Email Groups";
            // 
            // LL_SMTPConfig
            // 
            this.LL_SMTPConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LL_SMTPConfig.AutoSize = true;
            this.LL_SMTPConfig.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LL_SMTPConfig.Location = new System.Drawing.Point(3, 259);
            this.LL_SMTPConfig.Name = "LL_SMTPConfig";
            this.LL_SMTPConfig.Size = new System.Drawing.Size(101, 13);
            this.LL_SMTPConfig.TabIndex = 20;
            this.LL_SMTPConfig.TabStop = true;
            this.LL_SMTPConfig.Text = "SMTP configuration";
            this.LL_SMTPConfig.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LL_SMTPConfig_LinkClicked);
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabel1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.linkLabel1.Location = new System.Drawing.Point(149, 116);
            this.linkLabel1.Margin = new System.Windows.Forms.Padding(1);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(124, 13);
            this.linkLabel1.TabIndex = 21;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Edit Groups";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // CLB_EmailGroups
            // 
            this.CLB_EmailGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CLB_EmailGroups.Location = new System.Drawing.Point(3, 131);
            this.CLB_EmailGroups.Margin = new System.Windows.Forms.Padding(1);
            this.CLB_EmailGroups.Name = "CLB_EmailGroups";
            this.CLB_EmailGroups.Size = new System.Drawing.Size(270, 29);
            this.CLB_EmailGroups.TabIndex = 22;
            this.CLB_EmailGroups.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.CLB_EmailGroups_ItemCheck);
            this.CLB_EmailGroups.MouseLeave += new System.EventHandler(this.CLB_EmailGroups_MouseLeave);
            this.CLB_EmailGroups.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CLB_EmailGroups_MouseMove);
            // 
            // btnSet
            // 
            this.btnSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSet.Location = new System.Drawing.Point(214, 249);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(59, 24);
            this.btnSet.TabIndex = 23;
            this.btnSet.Text = "Set";
            // 
            // ME_message
            // 
            this.ME_message.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ME_message.EditValue = "";
            this.ME_message.Location = new System.Drawing.Point(3, 177);
            this.ME_message.Margin = new System.Windows.Forms.Padding(1);
            this.ME_message.Name = "ME_message";
            this.ME_message.Properties.MaxLength = 100;
            this.ME_message.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.ME_message.Size = new System.Drawing.Size(270, 33);
            this.ME_message.TabIndex = 24;
            this.ME_message.ToolTip = "Wildcards: %Q% = Quantity, %O% = Operator, %L% = Trig. Value, %A% = Actual Value";
            this.ME_message.TextChanged += new System.EventHandler(this.ME_message_TextChanged);
            // 
            // TE_Name
            // 
            this.TE_Name.Location = new System.Drawing.Point(3, 18);
            this.TE_Name.Margin = new System.Windows.Forms.Padding(1);
            this.TE_Name.Name = "TE_Name";
            this.TE_Name.Properties.MaxLength = 20;
            this.TE_Name.Size = new System.Drawing.Size(270, 20);
            this.TE_Name.TabIndex = 26;
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(3, 3);
            this.labelControl9.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(27, 13);
            this.labelControl9.TabIndex = 27;
            this.labelControl9.Text = "Name";
            // 
            // labelControl10
            // 
            this.labelControl10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelControl10.Location = new System.Drawing.Point(3, 162);
            this.labelControl10.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(42, 13);
            this.labelControl10.TabIndex = 28;
            this.labelControl10.Text = "Message";
            // 
            // memoEdit2
            // 
            this.memoEdit2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memoEdit2.EditValue = "";
            this.memoEdit2.Enabled = false;
            this.memoEdit2.Location = new System.Drawing.Point(3, 212);
            this.memoEdit2.Margin = new System.Windows.Forms.Padding(1);
            this.memoEdit2.Name = "memoEdit2";
            this.memoEdit2.Properties.MaxLength = 100;
            this.memoEdit2.Properties.NullText = "Value of %V% is %C% then %L%. Actual value is %A%.";
            this.memoEdit2.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.memoEdit2.Size = new System.Drawing.Size(270, 33);
            this.memoEdit2.TabIndex = 29;
            this.memoEdit2.ToolTip = "Wildcards: %Q% = Quantity, %O% = Operator, %L% = Trig. Value, %A% = Actual Value";
            // 
            // simpleButton2
            // 
            this.simpleButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton2.Location = new System.Drawing.Point(149, 249);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(59, 24);
            this.simpleButton2.TabIndex = 30;
            this.simpleButton2.Text = "Cancel";
            // 
            // lbl_error
            // 
            this.lbl_error.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lbl_error.Appearance.Options.UseForeColor = true;
            this.lbl_error.Location = new System.Drawing.Point(38, 3);
            this.lbl_error.Margin = new System.Windows.Forms.Padding(1);
            this.lbl_error.Name = "lbl_error";
            this.lbl_error.Size = new System.Drawing.Size(27, 13);
            this.lbl_error.TabIndex = 31;
            this.lbl_error.Text = "Name";
            this.lbl_error.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // PNL_AlarmConfig
            // 
            this.Controls.Add(this.lbl_error);
            this.Controls.Add(this.simpleButton2);
            this.Controls.Add(this.memoEdit2);
            this.Controls.Add(this.labelControl10);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.TE_Name);
            this.Controls.Add(this.ME_message);
            this.Controls.Add(this.btnSet);
            this.Controls.Add(this.CLB_EmailGroups);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.LL_SMTPConfig);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.CB_ReportMode);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.CB_Period);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.SE_Tresh);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.SE_TrigVal);
            this.Controls.Add(this.CB_Operator);
            this.Controls.Add(this.CB_Quantity);
            this.MinimumSize = new System.Drawing.Size(279, 277);
            this.Name = "PNL_AlarmConfig";
            this.Size = new System.Drawing.Size(279, 277);
            this.Load += new System.EventHandler(this.PNL_AlarmConfig_Load);
            ((System.ComponentModel.ISupportInitialize)(this.CB_Quantity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CB_Operator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SE_TrigVal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SE_Tresh.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CB_Period.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CB_ReportMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CLB_EmailGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ME_message.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TE_Name.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

   
    }
}
