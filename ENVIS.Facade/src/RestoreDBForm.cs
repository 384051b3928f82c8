/*
 * A fixed dialog, built in code, that restores a SQL Server backup into a named database. The
 * constructor lays out the controls and wires the events. Browse and Restore both build their
 * connection through ConnectionString, which always targets master. Restore hands a connection
 * string, a database name and a file path to a BackgroundWorker. Its DoWork runs the RESTORE
 * statement off the UI thread, and its completion handler re-enables the buttons and either shows
 * the error or raises AfterRestoreDB.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Data.SqlClient;
using Resources;

namespace ENVIS.Facade
{
    /// <summary>
    /// Restores a database from a backup file on the SQL server: server and login as in the
    /// connect dialog, the backup file picked from the server's disk, the name of the database to
    /// restore into. When the restore has finished, AfterRestoreDB hands the connection data to
    /// the caller (which may connect to the restored database).
    /// </summary>
    public class RestoreDBForm : Form
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(RestoreDBForm));

        /// <summary>
        /// Plain holder of the connection data passed with AfterRestoreDB. User and password are
        /// null when Windows authentication was used.
        /// </summary>
        public class RestoreEventArgs : EventArgs
        {
            public string server;
            public string DB;
            public string user;
            public string password;

            public RestoreEventArgs(string server, string DB, string user, string password)
            {
                this.server = server;
                this.DB = DB;
                this.user = user;
                this.password = password;
            }
        }

        /// <summary>Raised on the dialog's thread after a successful restore.</summary>
        public event EventHandler<RestoreEventArgs> AfterRestoreDB;

        private readonly TextBox tbServer = new TextBox();
        private readonly CheckBox chWindowsLogin = new CheckBox();
        private readonly TextBox tbUser = new TextBox();
        private readonly TextBox tbPassword = new TextBox();
        private readonly TextBox tbFile = new TextBox();
        private readonly Button btnBrowse = new Button();
        private readonly TextBox tbDatabase = new TextBox();
        private readonly Label lblState = new Label();
        private readonly Button btnRestore = new Button();
        private readonly Button btnClose = new Button();
        /// <summary>
        /// Runs the restore so the dialog stays responsive. An exception thrown in DoWork arrives
        /// as e.Error in RunWorkerCompleted instead of propagating.
        /// </summary>
        private readonly BackgroundWorker bw = new BackgroundWorker();

        public RestoreDBForm()
        {
            Text = GlobalTR.RestoreDatabase;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(440, 260);

            AddRow(GlobalTR.Server, tbServer, 10);
            chWindowsLogin.Text = GlobalTR.WindowsAuthentication;
            chWindowsLogin.Location = new Point(130, 40);
            chWindowsLogin.AutoSize = true;
            chWindowsLogin.Checked = true;
            // Windows authentication needs no user name or password, so those boxes are enabled
            // only while it is unchecked.
            chWindowsLogin.CheckedChanged += (s, e) => { tbUser.Enabled = tbPassword.Enabled = !chWindowsLogin.Checked; };
            Controls.Add(chWindowsLogin);
            AddRow(GlobalTR.UserName, tbUser, 70);
            tbPassword.UseSystemPasswordChar = true;
            AddRow(GlobalTR.Password, tbPassword, 100);
            // The handler above was attached after Checked was set to true, so it never ran for
            // the initial state; the boxes are disabled here to match it.
            tbUser.Enabled = tbPassword.Enabled = false;
            AddRow(GlobalTR.BackupFile, tbFile, 130);
            tbFile.Width = 240;
            btnBrowse.Text = "...";
            btnBrowse.Location = new Point(375, 129);
            btnBrowse.Width = 30;
            btnBrowse.Click += btnBrowse_Click;
            Controls.Add(btnBrowse);
            AddRow(GlobalTR.DatabaseName, tbDatabase, 160);
            lblState.Location = new Point(10, 190);
            lblState.Size = new Size(420, 30);
            Controls.Add(lblState);

            btnRestore.Text = GlobalTR.RestoreDatabase;
            btnRestore.AutoSize = true;
            btnRestore.Location = new Point(230, 225);
            btnRestore.Click += btnRestore_Click;
            btnClose.Text = GlobalTR.Cancel;
            btnClose.Location = new Point(350, 225);
            // Together with CancelButton below, both a click and the Esc key close the dialog with
            // DialogResult.Cancel.
            btnClose.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { btnRestore, btnClose });
            CancelButton = btnClose;

            bw.DoWork += bw_DoWork;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
        }

        /// <summary>
        /// Places a caption label and its control on one row at height y, with the label 3 pixels
        /// lower than the control. The control gets a fixed width of 275, which the backup file box
        /// narrows to 240 to leave room for the browse button.
        /// </summary>
        private void AddRow(string caption, Control c, int y)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(10, y + 3), AutoSize = true });
            c.Location = new Point(130, y);
            c.Width = 275;
            Controls.Add(c);
        }

        private string ConnectionString()
        {
            // Connects to master rather than the target database, since SQL Server cannot restore
            // a database over a connection that is using it. The server name is trimmed; the user
            // name and password are taken as typed.
            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder { DataSource = tbServer.Text.Trim(), InitialCatalog = "master", TrustServerCertificate = true };
            if (chWindowsLogin.Checked)
                b.IntegratedSecurity = true;
            else
            {
                b.UserID = tbUser.Text;
                b.Password = tbPassword.Text;
            }
            return b.ConnectionString;
        }

        /// <summary>The backup file is picked on the server's own disk, where RESTORE reads it.</summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                // A connection is opened only for browsing and is closed again when the file
                // dialog ends. A failure to connect or to list files is logged and shown in the
                // status label instead of being thrown.
                using (SqlConnection con = new SqlConnection(ConnectionString()))
                {
                    con.Open();
                    using (SaveDBFileForm sf = new SaveDBFileForm(con, null, tbFile.Text, false, true))
                    {
                        if (sf.ShowDialog(this) == DialogResult.OK)
                            tbFile.Text = sf.File;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Browse backup files failed", ex);
                lblState.Text = ex.Message;
            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            // Nothing happens while a restore is still running, or when the file or the database
            // name is empty or only blanks.
            if (bw.IsBusy || tbFile.Text.Trim().Length == 0 || tbDatabase.Text.Trim().Length == 0)
                return;
            btnRestore.Enabled = btnBrowse.Enabled = false;
            UseWaitCursor = true;
            lblState.Text = GlobalTR.RestoreDatabase + " " + tbDatabase.Text.Trim();
            // All input is read here on the UI thread. It is passed as an array in the order
            // connection string, database, file, which must match the indexes bw_DoWork reads.
            bw.RunWorkerAsync(new[] { ConnectionString(), tbDatabase.Text.Trim(), tbFile.Text.Trim() });
        }

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            string[] p = (string[])e.Argument;
            using (SqlConnection con = new SqlConnection(p[0]))
            {
                con.Open();
                // The database name and the file are sent as parameters, not pasted into the text.
                // REPLACE overwrites an existing database of that name, and RECOVERY leaves it
                // online after the restore.
                using (SqlCommand cmd = new SqlCommand("RESTORE DATABASE @db FROM DISK = @file WITH REPLACE, RECOVERY", con))
                {
                    cmd.Parameters.AddWithValue("@db", p[1]);
                    cmd.Parameters.AddWithValue("@file", p[2]);
                    // A restore can take long; it runs without a time limit.
                    cmd.CommandTimeout = 0;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Buttons and cursor are reset before the error check, so both the failing and the
            // successful path leave the dialog usable again.
            btnRestore.Enabled = btnBrowse.Enabled = true;
            UseWaitCursor = false;
            if (e.Error != null)
            {
                log.Error("Restore database failed", e.Error);
                lblState.Text = e.Error.Message;
                return;
            }
            lblState.Text = "";
            // Server and database are read again from the text boxes and trimmed as at the start
            // of the restore. With Windows authentication, null is passed for user and password.
            AfterRestoreDB?.Invoke(this, new RestoreEventArgs(tbServer.Text.Trim(), tbDatabase.Text.Trim(),
                chWindowsLogin.Checked ? null : tbUser.Text, chWindowsLogin.Checked ? null : tbPassword.Text));
        }
    }
}
