/*
 * Connects the XPO data layer to a chosen SQL Server database from a dialog whose public fields
 * carry the settings in and out. OnLoad copies the fields into the controls, and ReadFields copies
 * them back when Connect or Drop is clicked. Connect runs the BackgroundWorker, which rebuilds the
 * data layer, raises Connecting with the new default session and reports whether a data layer
 * exists. Completion then closes the dialog with OK or shows the error. A Connect call made before
 * the window is visible is deferred to OnShown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Xpo;
using ENVIS.Model;
using Resources;

namespace ENVIS.Facade
{
    /// <summary>
    /// Dialog that picks an SQL server, a database and the login (Windows login when no user name
    /// is given), connects the data layer to it and lets the subscriber of Connecting test the
    /// database. The dialog closes with OK once a test leaves a data layer in place; DropDB asks
    /// the subscriber to drop the chosen database.
    /// </summary>
    public class DBConnectForm : Form
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DBConnectForm));

        /// <summary>
        /// Carries XpoDefault.Session as it stands after the data layer was rebuilt.
        /// </summary>
        public class EventConnectArgs : EventArgs
        {
            public Session session;

            public EventConnectArgs(Session session)
            {
                this.session = session;
            }
        }

        public delegate void ConnectingEventHandler(object sender, EventConnectArgs e);
        /// <summary>
        /// The handler returns true when the database was dropped; the form then removes its name
        /// from the list.
        /// </summary>
        public delegate bool DropDBEventHandler(DBConnectForm DbForm, EventArgs e);

        /// <summary>Raised on a worker thread after the data layer was built for the chosen database.</summary>
        public event ConnectingEventHandler Connecting;
        public event DropDBEventHandler DropDB;

        /// <summary>
        /// Fields are read into the controls on load and overwritten by ReadFields, so after OK
        /// they hold the settings that connected.
        /// </summary>
        public string serverName;
        public string databaseName;
        /// <summary>Null for Windows login.</summary>
        public string userId;
        public string password;
        public bool testNTASPerms;
        public bool selectENVISUser;
        /// <summary>Set when the data layer was changed, so a cancelled dialog must reconnect.</summary>
        public bool ReconnectNeeded;

        private readonly string applicationName;
        private readonly TextBox tbServer = new TextBox();
        private readonly ComboBox cbDatabase = new ComboBox();
        private readonly CheckBox chWindowsLogin = new CheckBox();
        private readonly TextBox tbUser = new TextBox();
        private readonly TextBox tbPassword = new TextBox();
        private readonly Label lblState = new Label();
        private readonly Button btnConnect = new Button();
        private readonly Button btnDrop = new Button();
        private readonly Button btnCancel = new Button();
        private readonly BackgroundWorker bw = new BackgroundWorker();
        /// <summary>
        /// Set by a Connect call made before the window is shown; OnShown clears it and connects
        /// exactly once.
        /// </summary>
        private bool connectOnShow;

        public DBConnectForm(string serverName, string databaseName, string[] databaseNames, string ApplicationName, string ApplicationRevision)
        {
            this.serverName = serverName;
            this.databaseName = databaseName;
            applicationName = ApplicationName;

            Text = GlobalTR.Connect + " - " + ApplicationName + " " + ApplicationRevision;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 230);

            // Item 0 is the empty choice; the database names found before follow it.
            cbDatabase.Items.Add("");
            // Empty and repeated names are skipped, e.g. {"A", "", "A", "B"} gives the items "",
            // "A", "B".
            if (databaseNames != null)
                foreach (string n in databaseNames)
                    if (!string.IsNullOrEmpty(n) && !cbDatabase.Items.Contains(n))
                        cbDatabase.Items.Add(n);

            AddRow(GlobalTR.Server, tbServer, 10);
            AddRow(GlobalTR.Database, cbDatabase, 40);
            chWindowsLogin.Text = GlobalTR.WindowsAuthentication;
            chWindowsLogin.Location = new Point(130, 70);
            chWindowsLogin.AutoSize = true;
            // A Windows login needs no user name or password, so both boxes are disabled while it
            // is checked.
            chWindowsLogin.CheckedChanged += (s, e) => { tbUser.Enabled = tbPassword.Enabled = !chWindowsLogin.Checked; };
            Controls.Add(chWindowsLogin);
            AddRow(GlobalTR.UserName, tbUser, 100);
            tbPassword.UseSystemPasswordChar = true;
            AddRow(GlobalTR.Password, tbPassword, 130);
            lblState.Location = new Point(10, 160);
            lblState.Size = new Size(400, 30);
            Controls.Add(lblState);

            btnConnect.Text = GlobalTR.Connect;
            btnConnect.Location = new Point(150, 195);
            // The fields are read first so the worker uses what is on screen, not the values the
            // dialog opened with.
            btnConnect.Click += (s, e) => { ReadFields(); Connect(); };
            btnDrop.Text = GlobalTR.Drop;
            btnDrop.Location = new Point(240, 195);
            btnDrop.Click += btnDrop_Click;
            btnCancel.Text = GlobalTR.Cancel;
            btnCancel.Location = new Point(330, 195);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { btnConnect, btnDrop, btnCancel });
            AcceptButton = btnConnect;
            CancelButton = btnCancel;

            bw.DoWork += bw_DoWork;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
        }

        private void AddRow(string caption, Control c, int y)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(10, y + 3), AutoSize = true });
            c.Location = new Point(130, y);
            c.Width = 270;
            Controls.Add(c);
        }

        /// <summary>The database names offered in the list; item 0 is the empty choice.</summary>
        public ComboBox.ObjectCollection databaseNameItems
        {
            get { return cbDatabase.Items; }
        }

        protected override void OnLoad(EventArgs e)
        {
            tbServer.Text = serverName ?? "";
            cbDatabase.Text = databaseName ?? "";
            // A null userId is how a caller asks for Windows login.
            chWindowsLogin.Checked = userId == null;
            tbUser.Text = userId ?? "";
            tbPassword.Text = password ?? "";
            base.OnLoad(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (connectOnShow)
            {
                connectOnShow = false;
                Connect();
            }
        }

        private void ReadFields()
        {
            serverName = tbServer.Text.Trim();
            databaseName = cbDatabase.Text.Trim();
            userId = chWindowsLogin.Checked ? null : tbUser.Text;
            password = chWindowsLogin.Checked ? null : tbPassword.Text;
            // A newly typed name joins the list, so it is offered again through databaseNameItems.
            if (databaseName.Length > 0 && !cbDatabase.Items.Contains(databaseName))
                cbDatabase.Items.Add(databaseName);
        }

        /// <summary>
        /// Connects to the chosen database in the background; before the dialog is shown the
        /// connection starts once it is.
        /// </summary>
        public void Connect()
        {
            // Before the window is shown the request is only remembered; OnShown starts it with
            // the fields as the caller set them.
            if (!IsHandleCreated || !Visible)
            {
                connectOnShow = true;
                return;
            }
            // A second Connect while one is running is ignored rather than queued.
            if (bw.IsBusy)
                return;
            SetBusy(true);
            lblState.Text = GlobalTR.Connecting + " " + serverName + "\\" + databaseName;
            bw.RunWorkerAsync();
        }

        private void SetBusy(bool busy)
        {
            btnConnect.Enabled = btnDrop.Enabled = !busy;
            UseWaitCursor = busy;
        }

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; any exception here or in the Connecting handler reaches
            // bw_RunWorkerCompleted as e.Error.
            DataLayerHelper.ReinitializeDataLayer(serverName, databaseName, userId, password, applicationName);
            // Set before the handler runs, so even a failed test tells the caller that the data
            // layer was replaced and must be rebuilt on cancel.
            ReconnectNeeded = true;
            // Subscribers run on the worker thread and must marshal any UI work themselves.
            Connecting?.Invoke(this, new EventConnectArgs(XpoDefault.Session));
            e.Result = XpoDefault.DataLayer != null;
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SetBusy(false);
            if (e.Error != null)
            {
                log.Error("Connect to " + serverName + "\\" + databaseName + " failed", e.Error);
                lblState.Text = e.Error.Message;
                return;
            }
            // A false result clears the status and keeps the dialog open for another attempt.
            if (e.Result is bool ok && ok)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
                lblState.Text = "";
        }

        private void btnDrop_Click(object sender, EventArgs e)
        {
            ReadFields();
            // Without a subscriber or a database name there is nothing to drop and no question is
            // asked.
            if (DropDB == null || string.IsNullOrEmpty(databaseName))
                return;
            if (MessageBox.Show(this, GlobalTR.Drop + " " + serverName + "\\" + databaseName + "?", GlobalTR.Database, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                return;
            try
            {
                // The handler runs synchronously on the UI thread; when it returns false the list
                // is left unchanged.
                if (DropDB(this, EventArgs.Empty))
                {
                    cbDatabase.Items.Remove(databaseName);
                    cbDatabase.Text = "";
                }
            }
            catch (Exception ex)
            {
                log.Error("Drop database failed", ex);
                // A failed drop is only logged and shown in the status line; the dialog stays
                // open.
                lblState.Text = ex.Message;
            }
        }
    }
}
