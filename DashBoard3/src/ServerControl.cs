/*
 * Edits and drives the MQTT client connection the dashboard uses. InitializeManager loads broker,
 * port, client id, user and password from the Dashboard2 registry key into text boxes; Start
 * writes them back, rebuilds the client through InicializeMS, moves the state handler onto the new
 * client and connects, while Stop closes it. InicializeMS and ConnectDisconnect are static and
 * share the last Manager in sm, so ConnectDisconnect does nothing until InicializeMS has run once.
 * Client events are marshalled to the UI thread with BeginInvoke before the state label is
 * refreshed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Lib;
using Resources;

namespace DashBoard3
{
    /// <summary>
    /// Devices ▸ Server: the in-process MQTT client (QUADETOR.Lib.MQTTmanager.Server) that the
    /// dashboard connects to a broker. The page shows the broker, port, client id and login (kept
    /// in the registry under Dashboard2) with Start/Stop and the client's state; the Devices
    /// page's Start/Stop go through the static members here.
    /// </summary>
    public class ServerControl : XtraUserControl
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ServerControl));

        /// <summary>
        /// The last Manager passed to InicializeMS, shared by every instance and by the static
        /// callers.
        /// </summary>
        private static Manager sm;

        private Manager m;
        private readonly TextEdit tBroker, tPort, tClientID, tUser, tPass;
        private readonly SimpleButton bStart, bStop;
        private readonly LabelControl lState;

        public ServerControl()
        {
            // AddField advances y by 28 per call, so the fields stack in call order and the
            // buttons land below the last one.
            int y = 12;
            tBroker = AddField("Broker", ref y);
            tPort = AddField("Port", ref y);
            tClientID = AddField("Client ID", ref y);
            tUser = AddField(GlobalTR.UserName, ref y);
            tPass = AddField(GlobalTR.Password, ref y);
            tPass.Properties.PasswordChar = '*';
            bStart = new SimpleButton() { Text = "Start", Location = new Point(120, y), Width = 90 };
            bStop = new SimpleButton() { Text = GlobalTR.Stop, Location = new Point(220, y), Width = 90 };
            lState = new LabelControl() { Location = new Point(12, y + 36), AutoSizeMode = LabelAutoSizeMode.Horizontal };
            // Settings are saved first because InicializeMS reads them back from the registry, not
            // from the text boxes. The handler is detached before m.mqttms may be replaced and
            // attached to the resulting client afterwards, so the label follows the current client
            // and the handler is never added twice to the same one.
            bStart.Click += (s, e) => { SaveSettings(); m.mqttms.ServerEvent -= OnServerEvent; InicializeMS(m); m.mqttms.ServerEvent += OnServerEvent; ConnectDisconnect(true); };
            bStop.Click += (s, e) => ConnectDisconnect(false);
            Controls.AddRange(new Control[] { bStart, bStop, lState });
        }

        private TextEdit AddField(string caption, ref int y)
        {
            Controls.Add(new LabelControl() { Text = caption + ":", Location = new Point(12, y + 3) });
            TextEdit t = new TextEdit() { Location = new Point(120, y), Width = 200 };
            Controls.Add(t);
            y += 28;
            return t;
        }

        /// <summary>
        /// Must run before Start is clicked, since the Start handler dereferences m.mqttms.
        /// </summary>
        public void InitializeManager(Manager m)
        {
            this.m = m;
            tBroker.Text = RegENVIS.Read("Dashboard2", "MQTTBroker", "127.0.0.1");
            tPort.Text = RegENVIS.Read("Dashboard2", "MQTTPort", 1883).ToString();
            tClientID.Text = RegENVIS.Read("Dashboard2", "MQTTClientID", "Dashboard3");
            tUser.Text = RegENVIS.Read("Dashboard2", "MQTTUser", "");
            tPass.Text = RegENVIS.Read("Dashboard2", "MQTTPassword", "");
            InicializeMS(m);
            m.mqttms.ServerEvent += OnServerEvent;
            ShowState();
        }

        private void SaveSettings()
        {
            int port;
            RegENVIS.writeString("Dashboard2", "MQTTBroker", tBroker.Text);
            // A port that does not parse as an integer is not written, so the previously stored
            // port stays in effect for the next InicializeMS.
            if (int.TryParse(tPort.Text, out port))
                RegENVIS.writeInt("Dashboard2", "MQTTPort", port);
            RegENVIS.writeString("Dashboard2", "MQTTClientID", tClientID.Text);
            RegENVIS.writeString("Dashboard2", "MQTTUser", tUser.Text);
            RegENVIS.writeString("Dashboard2", "MQTTPassword", tPass.Text);
        }

        private void ShowState()
        {
            // Does nothing until a manager with a client is set, so an early event leaves the
            // label unchanged.
            if (m != null && m.mqttms != null)
                lState.Text = GlobalTR.Status + ": " + m.mqttms.state + "  (" + m.mqttms.Broker + ":" + m.mqttms.BrokerPort + ")";
        }

        /// <summary>
        /// BeginInvoke needs a window handle; events that arrive before the handle exists are
        /// dropped, not queued.
        /// </summary>
        private void OnServerEvent(MQTTmanager.Server.EventClass e) { if (IsHandleCreated) BeginInvoke((MethodInvoker)ShowState); }

        /// <summary>Makes (or finds) the MQTT client of the registry's broker settings as m.mqttms.</summary>
        public static void InicializeMS(Manager m)
        {
            // AddClient gets the registry values, so unsaved edits in the text boxes are not used.
            // A previous client is closed only when AddClient returns a different one; if the same
            // client comes back it stays open.
            sm = m;
            MQTTmanager.Server s = m.mqtt.AddClient(RegENVIS.Read("Dashboard2", "MQTTClientID", "Dashboard3"), RegENVIS.Read("Dashboard2", "MQTTUser", ""),
                RegENVIS.Read("Dashboard2", "MQTTPassword", ""), RegENVIS.Read("Dashboard2", "MQTTBroker", "127.0.0.1"), RegENVIS.Read("Dashboard2", "MQTTPort", 1883));
            if (m.mqttms != null && m.mqttms != s)
                m.mqttms.Close();
            m.mqttms = s;
        }

        /// <summary>Connects (kept connected) or disconnects the client.</summary>
        public static void ConnectDisconnect(bool connect)
        {
            // Exceptions from Connect or Close are logged and not rethrown, so callers get no sign
            // that the call failed.
            if (sm == null || sm.mqttms == null)
                return;
            try
            {
                if (connect)
                    sm.mqttms.Connect(true);
                else
                    sm.mqttms.Close();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
    }
}
