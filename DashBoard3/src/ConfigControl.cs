/*
 * Hosts an embedded configuration editor for one device and moves its settings to and from the
 * device in the background. InitializeManager reads the device's UNIM configuration on a
 * thread-pool task, then, back on the UI thread, gives a copy to the editor and sets
 * InitializedUniM, which unlocks the header buttons. Send copies the editor's values into devM.uni
 * and writes them to the device; Receive reads them again and refreshes the editor. A progress
 * panel covers the editor during each transfer and turns red on failure; a click dismisses it, and
 * retries the first read if that never succeeded. Close stores the editor's config string through
 * RegENVIS only while the All / Changed toggle is checked.
 */
#define DEVELOP
#undef DEVELOP
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using QUADETOR.Lib;
using Resources;
using DevExpress.XtraEditors.ButtonsPanelControl;

namespace DashBoard3
{
    public partial class ConfigControl : DevExpress.XtraEditors.XtraUserControl
    {
        public Manager m;
        /// <summary>
        /// Device manager taken from the first device in the list; both transfer methods connect,
        /// act and disconnect through it.
        /// </summary>
        QUADETOR.Lib.DeviceManager devM;
        /// <summary>
        /// Copy built from devM.uni after the first successful read and handed to the editor.
        /// </summary>
        QUADETOR.Structures.UniversalConfigs uni;
        /// <summary>
        /// Set only after the first successful read; until then header buttons do nothing and a
        /// click on the error panel retries the read.
        /// </summary>
        bool InitializedUniM;
        /// <summary>
        /// Set by the two error states and cleared by the transfer states, so only a failure
        /// message can be dismissed by clicking.
        /// </summary>
        bool HideProgressOnClick;

        /// <summary>
        /// Tooltips are assigned by index, so this order must match the button order in
        /// InitializeComponent; reordering the buttons there would mislabel them.
        /// </summary>
        private void Translate() {
            ((GroupBoxButton)gcConfig.CustomHeaderButtons[0]).ToolTip = GlobalTR.All + " / " + GlobalTR.Changed;
            ((GroupBoxButton)gcConfig.CustomHeaderButtons[1]).ToolTip = GlobalTR.Save;
            ((GroupBoxButton)gcConfig.CustomHeaderButtons[2]).ToolTip = GlobalTR.Load;
            ((GroupBoxButton)gcConfig.CustomHeaderButtons[3]).ToolTip = GlobalTR.Send;
            ((GroupBoxButton)gcConfig.CustomHeaderButtons[4]).ToolTip = GlobalTR.Receive;
        }
        public ConfigControl()
        {
            InitializeComponent();

          
           // Must follow InitializeComponent, because the header buttons it indexes exist only
           // after that call.
           Translate();

            // The panel is a child of gcConfig, so filling it hides the editor area while a
            // transfer runs.
            progressPanel1.Dock = DockStyle.Fill;
        }
        /// <summary>
        /// The list must hold at least one device; only its first entry is used, and an empty list
        /// throws at list[0].
        /// </summary>
        public void InitializeManager(Manager m, List<Device> list)
        {
            
            this.m = m;
            gcConfig.Text = GlobalTR.Config + " - " + list[0].devM.ident;
            // A saved value such as "1|abc" checks the toggle and passes "abc" to the editor; an
            // empty or differently prefixed value leaves both untouched.
            string conf = QUADETOR.Lib.RegENVIS.Read("DAQ", "DashBoardConf1", "");
            if (!string.IsNullOrEmpty(conf) && conf.Length > 1 && conf.StartsWith("1|"))
            {
                gcConfig.CustomHeaderButtons[0].Properties.Checked = true;
                cUNI.SetConfigString(conf.Substring(2));
            }

            devM = list[0].devM;
            bool OK = true;
            var ReceiveTask = new System.Threading.Tasks.Task(() =>
            {
                OK = ReceiveConfig();
            });
            // TaskAwaiter.OnCompleted resumes on the captured WinForms context, so this
            // continuation can touch the controls safely and sees OK as set by the task.
            ReceiveTask.GetAwaiter().OnCompleted(() =>
            {
                if (OK)
                {
                    uni = new QUADETOR.Structures.UniversalConfigs(devM.uni);
                    cUNI.InitializeUNI(uni, devM);
                    InitializedUniM = true;

                    ShowProgress(Eprogress.None);
                }
                else
                {
                    ShowProgress(Eprogress.ReceivingError);
                }
            });
            // The panel is shown before the task starts; the continuation is posted to the UI
            // thread, so it runs after this method and replaces the Receiving state.
            ShowProgress(Eprogress.Receiving);
            ReceiveTask.Start();
        }
        /// <summary>
        /// Has an event-handler signature so it can be attached to a closing event; any failure is
        /// logged rather than thrown.
        /// </summary>
        public void Close(object sender, EventArgs e)
        {
            try
            {
                string str = "";
                // With the toggle unchecked an empty string is written, which InitializeManager
                // ignores on the next start.
                if (gcConfig.CustomHeaderButtons[0].Properties.Checked)
                    str = "1|" + cUNI.GetConfigString();
                QUADETOR.Lib.RegENVIS.writeString("DAQ", "DashBoardConf1", str);
            }
            catch(Exception ex)
            {
                Zapamatuj.LogException(ex);
            }
        }

        private void ConfigControl_SizeChanged(object sender, EventArgs e)
        {
            // Centers the group horizontally, for example Width 1000 and group width 904 give Left
            // 48; when narrower it pins to the left edge.
            if (this.Width < this.gcConfig.Width)
                this.gcConfig.Left = 0;
            else
                this.gcConfig.Left = (this.Width - this.gcConfig.Width)/2;
        }

        /// <summary>
        /// Ignored while a transfer is in progress, because only the error states set
        /// HideProgressOnClick.
        /// </summary>
        private void progressPanel1_Click(object sender, EventArgs e)
        {
            if (HideProgressOnClick)
            {
                HideProgressOnClick = false;
                progressPanel1.Visible = false;

                // If the first read never succeeded the editor has no data, so dismissing the
                // error starts the same read again; after later failures the click only hides the
                // panel.
                if (!InitializedUniM)
                {
                    bool OK = true;
                    var ReceiveTask = new System.Threading.Tasks.Task(() =>
                    {
                        OK = ReceiveConfig();
                    });
                    ReceiveTask.GetAwaiter().OnCompleted(() =>
                    {
                        if (OK)
                        {
                            uni = new QUADETOR.Structures.UniversalConfigs(devM.uni);
                            cUNI.InitializeUNI(uni, devM);
                            InitializedUniM = true;

                            ShowProgress(Eprogress.None);
                        }
                        else
                        {
                            ShowProgress(Eprogress.ReceivingError);
                        }
                    });
                    ShowProgress(Eprogress.Receiving);
                    ReceiveTask.Start();
                }
            }
        }
        enum Eprogress { None, Receiving, Sending, ReceivingError, SendingError}

        /// <summary>
        /// Each case sets visibility, the click flag, texts and colors together, so a state never
        /// keeps leftovers of the previous one.
        /// </summary>
        private void ShowProgress(Eprogress pr)
        {
            switch (pr)
            {
                // None hides the panel, so the editor behind it shows.
                case Eprogress.None:
                    progressPanel1.Visible = false;
                    break;
                case Eprogress.Receiving:
                    progressPanel1.Visible = true;
                    HideProgressOnClick = false;

                    progressPanel1.Caption = "Receiving Configuration From device";
                    progressPanel1.Description = GlobalTR.PleaseWait;
                    // Turning UseForeColor off and clearing the colors returns the texts to the
                    // skin defaults after a red error display.
                    progressPanel1.AppearanceCaption.Options.UseForeColor = false;
                    progressPanel1.AppearanceDescription.Options.UseForeColor = false;
                    progressPanel1.AppearanceCaption.ForeColor = Color.Empty;
                    progressPanel1.AppearanceDescription.ForeColor = Color.Empty;
                    break;
                case Eprogress.Sending:
                    progressPanel1.Visible = true;
                    HideProgressOnClick = false;

                    progressPanel1.Caption = "Sending Configuration To device";
                    progressPanel1.Description = GlobalTR.PleaseWait;
                    progressPanel1.AppearanceCaption.Options.UseForeColor = false;
                    progressPanel1.AppearanceDescription.Options.UseForeColor = false;
                    progressPanel1.AppearanceCaption.ForeColor = Color.Empty;
                    progressPanel1.AppearanceDescription.ForeColor = Color.Empty;
                    break;
                case Eprogress.ReceivingError:
                    progressPanel1.Visible = true;
                    HideProgressOnClick = true;

                    progressPanel1.Caption = GlobalTR.OperationFail;
                    progressPanel1.Description = "Click to continue";
                    // Error texts are shown in dark red and the panel stays until clicked.
                    progressPanel1.AppearanceCaption.Options.UseForeColor = true;
                    progressPanel1.AppearanceDescription.Options.UseForeColor = true;
                    progressPanel1.AppearanceCaption.ForeColor = Color.FromArgb(192, 0, 0);
                    progressPanel1.AppearanceDescription.ForeColor = Color.FromArgb(192, 0, 0);
                    break;
                case Eprogress.SendingError:
                    progressPanel1.Visible = true;
                    HideProgressOnClick = true;

                    progressPanel1.Caption = GlobalTR.OperationFail;
                    progressPanel1.Description = "Click to continue";
                    progressPanel1.AppearanceCaption.Options.UseForeColor = true;
                    progressPanel1.AppearanceDescription.Options.UseForeColor = true;
                    progressPanel1.AppearanceCaption.ForeColor = Color.FromArgb(192, 0, 0);
                    progressPanel1.AppearanceDescription.ForeColor = Color.FromArgb(192, 0, 0);
                    break;
                // Unreachable with the defined enum values; it would simply hide the panel.
                default:
                    progressPanel1.Visible = false;
                    break;
            }
        }
        /// <summary>
        /// Runs on a thread-pool thread and touches only devM, never controls; returns true only
        /// when the connection opened and one of two UNIM reads succeeded.
        /// </summary>
        bool ReceiveConfig()
        {
            QUADETOR.Lib.pDump.dump("ReceiveConfig()", "ConfigControl.cs");
            if (!devM.Connect(false, false))
            {
                QUADETOR.Lib.pDump.dump("ReceiveConfig() ..Connect() fail", "ConfigControl.cs");
                // The connection did not open, so there is nothing to disconnect.
                return false;
            }
                
            //fist time DT can emot the first reply, try again
            if (!devM.uni.UpdateConfig(QUADETOR.Structures.UniversalConfigs.EDataType.UNIM))
            {
                QUADETOR.Lib.pDump.dump("ReceiveConfig() ..UpdateConfig...failed, try again", "ConfigControl.cs");
                if(!devM.uni.UpdateConfig(QUADETOR.Structures.UniversalConfigs.EDataType.UNIM))
                {
                    QUADETOR.Lib.pDump.dump("ReceiveConfig() ..UpdateConfig...failed", "ConfigControl.cs");
                    devM.Disconnect(false);
                    return false;
                }
            }
            
            // Disconnects on success as well, so each transfer opens and closes its own
            // connection.
            devM.Disconnect(false);
            return true;
        }
        /// <summary>
        /// Mirror of ReceiveConfig: writes whatever devM.uni holds, with one retry, and disconnects
        /// on both outcomes after a successful connect.
        /// </summary>
        bool SendConfig()
        {
            QUADETOR.Lib.pDump.dump("SendConfig()", "ConfigControl.cs");
            if (!devM.Connect(false, false))
            {
                QUADETOR.Lib.pDump.dump("SendConfig() ..Connect() fail", "ConfigControl.cs");

                return false;
            }
            
            // The data written here was copied from the editor on the UI thread before this task
            // started.
            if (!devM.uni.SetData(QUADETOR.Structures.UniversalConfigs.EDataType.UNIM))
            {
                QUADETOR.Lib.pDump.dump("SendConfig() ..SetData...failed, try again", "ConfigControl.cs");
                if (!devM.uni.SetData(QUADETOR.Structures.UniversalConfigs.EDataType.UNIM))
                {
                    QUADETOR.Lib.pDump.dump("SendConfig() ..SetData...failed", "ConfigControl.cs");
                    devM.Disconnect(false);
                    return false;
                }
            }
            
            devM.Disconnect(false);
            return true;
        }

        private void groupControl1_CustomButtonClick(object sender, BaseButtonEventArgs e)
        {
            // Header buttons stay inert until the device configuration has been read once.
            if (!InitializedUniM)
                return;

            GroupBoxButton b = e.Button as GroupBoxButton;
            if (b == null)
                return;
            // Buttons are told apart by their Tag; only the Send and Receive tags are acted on
            // here.
            string button = b.Tag as string;

            if (button == "Send")
            {
                // Reads the editor into devM.uni on the UI thread, before the background send uses
                // it.
                cUNI.ReadUNI(devM.uni);
                bool OK = true;
                var SendTask = new System.Threading.Tasks.Task(() =>
                {
                    OK = SendConfig();
                });
                SendTask.GetAwaiter().OnCompleted(() =>
                {
                    if (OK)
                    {
                        ShowProgress(Eprogress.None);
                    }
                    else
                    {
                        ShowProgress(Eprogress.SendingError);
                    }
                });
                ShowProgress(Eprogress.Sending);
                SendTask.Start();
            }
            
            if (button == "Receive")
            {
                bool OK = true;
                var ReceiveTask = new System.Threading.Tasks.Task(() =>
                {
                    OK = ReceiveConfig();
                });
                ReceiveTask.GetAwaiter().OnCompleted(() =>
                {
                    if (OK)
                    {
                        // Unlike the first read, which builds a copy for the editor, this
                        // refreshes the existing editor from devM.uni.
                        cUNI.UpdateUNI(devM.uni);
                        ShowProgress(Eprogress.None);
                    }
                    else
                    {
                        ShowProgress(Eprogress.ReceivingError);
                    }
                });
                ShowProgress(Eprogress.Receiving);
                ReceiveTask.Start();
            }
        }

        /// <summary>
        /// The toggle's state is read directly in Close, so the checked and unchecked handlers only
        /// perform the same guard checks.
        /// </summary>
        private void groupControl1_CustomButtonChecked(object sender, BaseButtonEventArgs e)
        {
            if (!InitializedUniM)
                return;

            GroupBoxButton b = e.Button as GroupBoxButton;
            if (b == null)
                return;
        }

        private void groupControl1_CustomButtonUnchecked(object sender, BaseButtonEventArgs e)
        {
            if (!InitializedUniM)
                return;

            GroupBoxButton b = e.Button as GroupBoxButton;
            if (b == null)
                return;
        }
    }
}
