/*
 * Lays out text boxes for the server and database names and a Connect button. The button passes
 * both names, with the uid and pass fields, to the ConnectDB delegate and shows OK or Error in a
 * message box titled "server / database". With no delegate set the button does nothing. No control
 * edits uid or pass, so they must be set from outside.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Destination database of an archive loop: SQL server and database names, the login kept with
    /// them (uid/pass, empty for Windows authentication) and a button that tries the connection
    /// through ConnectDB.
    /// </summary>
    public class ToDBPanel : XtraUserControl
    {
        public delegate bool ConnectDBDelegate(string SQLServerName, string DBName, string UserID, string Password);

        public ConnectDBDelegate ConnectDB;
        public string uid = "";
        public string pass = "";

        public TextEdit TXB_SQLName;
        public TextEdit TXB_DBName;
        LabelControl lSQLName;
        LabelControl lDBName;
        SimpleButton bConnect;

        public ToDBPanel()
        {
            InitializeComponent();
        }

        void bConnect_Click(object sender, EventArgs e)
        {
            if (ConnectDB == null)
                return;
            bool ok = ConnectDB(TXB_SQLName.Text, TXB_DBName.Text, uid, pass);
            AdvancedMessageBox.Show(this, ok ? global::Resources.GlobalTR.OK : global::Resources.GlobalTR.Error, TXB_SQLName.Text + " / " + TXB_DBName.Text,
                MessageBoxButtons.OK, ok ? MessageBoxIcon.Information : MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        void InitializeComponent()
        {
            TXB_SQLName = new TextEdit();
            TXB_DBName = new TextEdit();
            lSQLName = new LabelControl();
            lDBName = new LabelControl();
            bConnect = new SimpleButton();
            SuspendLayout();
            lSQLName.Text = "SQL server";
            lSQLName.Location = new Point(3, 9);
            TXB_SQLName.Location = new Point(110, 6);
            TXB_SQLName.Width = 300;
            lDBName.Text = "Database";
            lDBName.Location = new Point(3, 35);
            TXB_DBName.Location = new Point(110, 32);
            TXB_DBName.Width = 300;
            bConnect.Text = "Connect";
            bConnect.Location = new Point(420, 30);
            bConnect.Click += new EventHandler(bConnect_Click);
            Controls.Add(lSQLName);
            Controls.Add(TXB_SQLName);
            Controls.Add(lDBName);
            Controls.Add(TXB_DBName);
            Controls.Add(bConnect);
            Name = "ToDBPanel";
            Size = new Size(537, 78);
            ResumeLayout(false);
        }
    }
}
