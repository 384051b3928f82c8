/*
 * Edits one MQTTSetting through this panel's controls. Assigning MQTTConfig stores the object and
 * calls refreshUI, which runs on the UI thread and copies fields, the GUID list and either the
 * database target or the output folder into the controls. Reading MQTTConfig calls refreshConfig,
 * which builds a new MQTTSetting from the controls and replaces _Config with it. The radio group
 * picks which of the two single-item list boxes is used on read-back. GetSetting only sends a
 * request string through main's queues.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using QUADETOR.Remoting.Structures;
using log4net;
using Resources;

namespace Client.Panels
{
    public partial class PNL_MQTT : UserControl
    {
        /// <summary>
        /// Stays null with the parameterless constructor, and GetSetting then does nothing.
        /// </summary>
        public Devices_Form main;
        private MQTTSetting _Config;
        /// <summary>
        /// Set to false at the end of each successful refreshUI.
        /// </summary>
        private bool edited;
        protected static readonly ILog log = LogManager.GetLogger(
             typeof(PNL_MQTT));
        /// <summary>
        /// Used by refreshUI to call itself again on the control's own thread.
        /// </summary>
        private delegate void delegat();

        private void Translate()
        {
            this.ch_MQTTenabled.Text = GlobalTR.MQTTEnabled;

            this.groupControl1.Text = GlobalTR.MQTTConfiguration;
            this.lblClientID.Text = GlobalTR.ClientID;
            this.lblBrokerIP.Text = GlobalTR.BrokerIP;
            this.lblBrokerPort.Text = GlobalTR.BrokerPort;
            this.lblClientName.Text = GlobalTR.ClientName;
            this.lblClientPassword.Text = GlobalTR.ClientPassword;
            this.lblGUIDList.Text = GlobalTR.GUIDList;

            // Index 0 is Database and 1 is File, matching the designer order. refreshConfig and
            // refreshUI rely on these indices.
            this.rgDataType.Properties.Items[0].Description = GlobalTR.Database;
            this.rgDataType.Properties.Items[1].Description = GlobalTR.File;

            this.btn_databasse.Text = GlobalTR.SelectDatabase;
            this.btn_file.Text = GlobalTR.SelectFolder;

            this.btn_guid.Text= GlobalTR.AddNewGUIDToList;
        }

        public PNL_MQTT()
        {
            InitializeComponent();
            Translate();
        }

        public PNL_MQTT(Devices_Form Main)
            : this()
        {
            main = Main;
        }

        /// <summary>
        /// The getter has a side effect: _Config is replaced by a new object. Any MQTTSetting
        /// member that refreshConfig does not copy comes back with its default value.
        /// </summary>
        public MQTTSetting MQTTConfig
        {
            get
            {
                refreshConfig();
                return _Config;
            }
            set
            {
                _Config = value;
                refreshUI();
            }
        }

        private void refreshConfig()
        {
            MQTTSetting x = new MQTTSetting();

            x.ClientID = te_ClientID.Text;
            x.Broker = te_BrokerIP.Text;
            // The spin editor's decimal value is truncated to int.
            x.BrokerPort = (int)te_BrokerPort.Value;
            x.Client_user = te_ClientName.Text;
            x.Client_pass = te_ClientPass.Text;



            x.MQTTEnabled = ch_MQTTenabled.Checked;

            // GUIDList stays null, not an empty list, when the list box has no items.
            foreach (var item in lb_GUIDList.Items)
            {
                if (x.GUIDList == null)
                {
                    x.GUIDList = new List<string>();
                }
                x.GUIDList.Add(item.ToString());
            }

            // If the list box for the chosen type is empty, ToDB and outputfolder keep
            // MQTTSetting's defaults. For example, File selected with no folder picked sets
            // neither of them.
            if (rgDataType.SelectedIndex == 0)
            {
                if (lb_database.Items.Count > 0)
                {
                    // The as cast yields null if the item is not a ToDB.
                    x.ToDB = lb_database.Items[0] as ToDB;
                    x.outputfolder = string.Empty;
                }
            }
            else
            {
                if (lb_file.Items.Count > 0)
                {
                    x.outputfolder = lb_file.Items[0].ToString();
                    x.ToDB = null;
                }
            }

            _Config = x;
        }

        private void refreshUI()
        {
            // The setter may be called from a non-UI thread, so the method re-runs itself through
            // Invoke and returns.
            if (this.InvokeRequired)
            {
                this.Invoke(new delegat(refreshUI));
                return;
            }
            // Any exception is logged and swallowed, so the controls can be left partly updated
            // and edited is not reset.
            try
            {
                // Changing Checked also raises checkEdit1_CheckedChanged. The next line sets the
                // group state directly either way.
                ch_MQTTenabled.Checked = _Config.MQTTEnabled;
                groupControl1.Enabled = _Config.MQTTEnabled;
                te_BrokerIP.Text = _Config.Broker;
                te_BrokerPort.Value = _Config.BrokerPort;
                te_ClientID.Text = _Config.ClientID;
                te_ClientName.Text = _Config.Client_user;
                te_ClientPass.Text = _Config.Client_pass;
                lb_GUIDList.Items.Clear();
                if (_Config.GUIDList != null)
                {
                    foreach (string item in _Config.GUIDList)
                    {
                        lb_GUIDList.Items.Add(item);
                    }
                }

                lb_database.Items.Clear();
                lb_file.Items.Clear();
                // ToDB wins over outputfolder. If neither is set, both list boxes end up empty and
                // the radio selection keeps its previous index.
                if (_Config.ToDB != null)
                {
                    // Changing SelectedIndex raises radioGroup1_SelectedIndexChanged, which
                    // toggles the matching button and list box.
                    rgDataType.SelectedIndex = 0;
                    lb_database.Items.Add(_Config.ToDB);
                }
                else if (_Config.outputfolder != null && _Config.outputfolder != string.Empty)
                {
                    rgDataType.SelectedIndex = 1;
                    lb_file.Items.Add(_Config.outputfolder);
                }

                edited = false;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        public void GetSetting()
        {
            if (main != null)
            {
                // Sends the request only. Nothing here waits for a reply or touches the controls.
                main.queues.Send("MQTT_GETSETTING");
            }
        }


        private void checkEdit1_CheckedChanged(object sender, EventArgs e)
        {
            groupControl1.Enabled = ch_MQTTenabled.Checked;
        }

        /// <summary>
        /// Index 0 enables the database pair and disables the folder pair; any other index does the
        /// reverse.
        /// </summary>
        private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rgDataType.SelectedIndex == 0)
            {
                btn_databasse.Enabled = true;
                lb_database.Enabled = true;

                lb_file.Enabled = false;
                btn_file.Enabled = false;
            }
            else
            {
                btn_databasse.Enabled = false;
                lb_database.Enabled = false;

                lb_file.Enabled = true;
                btn_file.Enabled = true;
            }


        }

        /// <summary>
        /// The list is cleared first, so a failed or cancelled connection leaves no database
        /// selected.
        /// </summary>
        private void btn_databasse_Click(object sender, EventArgs e)
        {
            lb_database.Items.Clear();
            string dbname = "";
            string dbpass = "";
            string dbserver = "";
            string dbuser = "";

            ENVIS.Facade.IDataSource datasource = null;
            try
            {
                // Tears down and re-creates the shared session before the test. Failures in this
                // step are ignored.
                ENVIS.Model.DataLayerHelper.DALSession.Disconnect();
                ENVIS.Model.DataLayerHelper.DALSession.Dispose();
                ENVIS.Model.DataLayerHelper.DefaultSessionInit();
                if (datasource != null)
                    datasource.Close();
                datasource = null;
            }
            catch { }

            // The four strings are filled through ref by the facade call. A ToDB is stored only
            // when the result is 1, and the session is closed again in every case.
            int result = ENVIS.Facade.EnvisFacade.Instance.ConnectDbAndTest("ENVIS.Online Client", "2.5.24.17692", false, ref dbname, ref dbpass, ref dbserver, ref dbuser, null, true);
            ENVIS.Model.DataLayerHelper.DALSession.Disconnect();
            ENVIS.Model.DataLayerHelper.DALSession.Dispose();
            if (result == 1)
            {
                lb_database.Items.Add(new ToDB(dbname, dbpass, dbserver, dbuser));
            }


        }

        /// <summary>
        /// The folder is replaced only when the dialog returns OK. Cancel keeps the previous
        /// folder.
        /// </summary>
        private void btn_file_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog diag = new FolderBrowserDialog())
            {
                if (diag.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    lb_file.Items.Clear();
                    lb_file.Items.Add(diag.SelectedPath);
                }
            }
        }

        private void btn_guid_Click(object sender, EventArgs e)
        {
            // Empty text and exact duplicates are ignored. The text is not trimmed, so " abc" and
            // "abc" both get added.
            if (textEdit6.Text != null && textEdit6.Text != string.Empty)
            {
                if (lb_GUIDList.Items != null && lb_GUIDList.Items.Count > 0)
                {
                    if (lb_GUIDList.Items.Contains(textEdit6.Text))
                    {
                        return;
                    }
                }
                lb_GUIDList.Items.Add(textEdit6.Text);
            }
        }

        private void lb_GUIDList_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (lb_GUIDList.SelectedItems != null && lb_GUIDList.SelectedItems.Count > 0)
                {
                    if (lb_GUIDList.SelectedIndex != -1)
                    {
                        // Iterates backwards because each Remove also drops the item from
                        // SelectedItems, shrinking the collection being indexed.
                        for (int i = lb_GUIDList.SelectedItems.Count - 1; i >= 0; i--)
                        {
                            lb_GUIDList.Items.Remove(lb_GUIDList.SelectedItems[i]);
                        }
                    }
                }
            }
        }
    }
}
