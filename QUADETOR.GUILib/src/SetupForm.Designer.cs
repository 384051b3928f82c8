using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using ENVIS.Model;
using QUADETOR.Lib;
using Resources;

namespace QUADETOR.GUILib
{
    // Constructors, fields and InitializeComponent of SetupForm: one tab per group of settings
    // (general, SQL server, logs, translations, plug-ins, beta functions), OK and Cancel below.
    public partial class SetupForm
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SetupForm));
        private delegate void SimpleDelegate();
        /// <summary>Called before the setup program is started for an installation that restarts ENVIS.</summary>
        public delegate void BeforeRestartD();
        public BeforeRestartD BeforeRestart;
        /// <summary>Set when OK started the plug-in installer, which starts ENVIS again: the program then ends without being killed.</summary>
        public static bool Restart;

        /// <summary>Special time formats: the stored code (.NET standard format, "ms" for a time stamp in seconds) and its text in the lists.</summary>
        static readonly string[][] TimeExCodes =
        {
            new[] { "ms", null },
            new[] { "o", "yyyy-MM-ddTHH:mm:ss.fffffffK (o)" },
            new[] { "s", "yyyy-MM-ddTHH:mm:ss (s)" },
            new[] { "r", "ddd, dd MMM yyyy HH:mm:ss GMT (r)" },
            new[] { "u", "yyyy-MM-dd HH:mm:ssZ (u)" },
        };

        /// <summary>The text shown for a stored time format; custom formats are shown as they are.</summary>
        public static string ConvertTimeExFromSetting(string code)
        {
            foreach (string[] c in TimeExCodes)
                if (c[0] == code)
                    return c[1] ?? GlobalTR.Seconds;
            return code;
        }

        /// <summary>The stored time format for a shown text (inverse of ConvertTimeExFromSetting).</summary>
        public static string ConvertTimeExToSetting(string text)
        {
            foreach (string[] c in TimeExCodes)
                if ((c[1] ?? GlobalTR.Seconds) == text)
                    return c[0];
            return text;
        }

        /// <summary>The settings edited; after OK they hold the new values.</summary>
        public ENVISSetup setup;
        private DefaultLookAndFeel defaultLookAndFeel1;
        private Session session;
        private string DB;
        private string MachineName = "";
        private List<Login> logins;
        private List<SrvRole> roles;
        private int oldAuthenticationMode = -1;
        private int oldDBAShrink = -1, oldDBACreateStats = -1, oldDBAUpdateStats = -1, oldDBRecoveryModel = -1;
        private bool resetServer;
        private bool setListRules;
        private string pluginInstallerLocation;
        private BindingList<TrRow> trTable;
        private TimeZoneInfo tzi = TimeZoneInfo.Local;
        private SaveChangesN saveChanges;
        private string gDesignName;

        private IContainer components = null;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage tabGeneral, tabServer, tabLog, tabTranslate, PluginPage, pgBeta;
        private SpinEdit seResolution;
        private LabelControl lblDigitsI, lblEnergyI, lblConnectedDB, labelServerAuthentication;
        private ComboBoxEdit cbJaltaro, eTimeEx, eTimeZone, eSeparator, cbDBRecovery;
        private CheckEdit chkDaylightSaving, chkDBAutoShrink;
        private ButtonEdit tePath, teEreporter;
        private ListBoxControl listLogins;
        private CheckedListBoxControl chkListRules;
        private RadioButton rbWinAuthentication, rbSQLAuthentication;
        private SimpleButton sbChangePassword, butCreateLogin, butDeleteLogin, sbClearLog, btnLoad, btnSave, bOK, bCancel;
        private GridControl gcLogDirs, gcTranslate, gcBeta;
        private GridView gvLogDirs, gvTranslate, gvBeta;
        private GridColumn colName;
        private RepositoryItemComboBox riCBUse;
        private RepositoryItemHyperLinkEdit riHLLog;
        private PluginSetup pluginSetup1;

        public SetupForm(ENVISSetup setup, DefaultLookAndFeel defaultLookAndFeel, bool gDesign)
            : this(setup, defaultLookAndFeel, null, null, 0, gDesign)
        {
        }

        /// <summary>
        /// session: the database session when the data live in SQL Server (the server page is shown
        /// only then); setupExePath: the plug-in installer; page: the tab shown first.
        /// </summary>
        public SetupForm(ENVISSetup setup, DefaultLookAndFeel defaultLookAndFeel, Session session, string setupExePath, int page, bool gDesign)
        {
            this.setup = setup == null ? new ENVISSetup() : setup.Clone();
            this.defaultLookAndFeel1 = defaultLookAndFeel;
            this.pluginInstallerLocation = setupExePath;
            InitializeComponent();
            tabServer.PageVisible = false;
            if (session != null)
                SetServerPanel(session);
            SetToGUI();
            SetLogTable(true);
            LoadTrTable();
            InitBetaTable();
            if (page >= 0 && page < xtraTabControl1.TabPages.Count)
                xtraTabControl1.SelectedTabPageIndex = page;
        }

        /// <summary>The form edits a stored configuration: OK hands the settings (XML) to saveChanges.</summary>
        public void SetGDesign(SaveChangesN saveChanges, string name)
        {
            this.saveChanges = saveChanges;
            this.gDesignName = name;
            Text = name;
        }

        /// <summary>The skins that can be chosen.</summary>
        public static string[] GetSkinNames()
        {
            return DevExpress.Skins.SkinManager.Default.Skins.Cast<DevExpress.Skins.SkinContainer>().Select(s => s.SkinName).ToArray();
        }

        void SetToGUI()
        {
            seResolution.Value = setup.digits;
            cbJaltaro.Text = setup.JaltaroFormat + "Wh";
            eTimeEx.Text = ConvertTimeExFromSetting(setup.TimeEx);
            foreach (object o in eTimeZone.Properties.Items)
                if (((TimeZoneInfo)o).Id == setup.TimeZoneId)
                    eTimeZone.SelectedItem = o;
            chkDaylightSaving.Checked = setup.DaylightSaving;
            tePath.Text = setup.DataPath;
            teEreporter.Text = setup.EreporterPath;
        }

        void SetFromGUI()
        {
            setup.digits = (int)seResolution.Value;
            setup.JaltaroFormat = cbJaltaro.Text.Replace("Wh", "");
            setup.TimeEx = ConvertTimeExToSetting(eTimeEx.Text);
            setup.TimeZoneId = tzi.Id;
            setup.DaylightSaving = chkDaylightSaving.Checked;
            setup.DataPath = tePath.Text;
            setup.EreporterPath = teEreporter.Text;
        }

        void bOK_Click(object sender, EventArgs e)
        {
            SetFromGUI();
            if (saveChanges != null)
            {
                Guid id;
                byte[] data;
                using (var ms = new System.IO.MemoryStream())
                {
                    new System.Xml.Serialization.XmlSerializer(typeof(ENVISSetup)).Serialize(ms, setup);
                    data = ms.ToArray();
                }
                saveChanges(this, data, null, BtnTypeE.SaveOk, out id);
                DialogResult = DialogResult.OK;
                return;
            }
            if (session != null)
                SetServer();
            SaveTrTable();
            BetaRow.SaveBetaTable();
            foreach (BetaPluginRow row in ((gcBeta.DataSource as List<BetaRow>) ?? new List<BetaRow>()).OfType<BetaPluginRow>())
                row.Save();
            if (InstallPlugins())
            {
                Restart = true;
                if (BeforeRestart != null)
                    BeforeRestart();
            }
            DialogResult = DialogResult.OK;
        }

        void bCancel_Click(object sender, EventArgs e)
        {
            BetaRow.CancelBetaTable();
            if (session != null)
                SetLoginPanelToDefault();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>A server role (sysadmin, dbcreator...).</summary>
        public class SrvRole
        {
            public string Name;

            public SrvRole(string name)
            {
                Name = name;
            }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>A login of the SQL server with its server roles; SQL logins have a password.</summary>
        public class Login
        {
            public string Name;
            /// <summary>New password (SQL logins), null: unchanged.</summary>
            public string Password;
            /// <summary>Windows login or group (DOMAIN\name) rather than an SQL login.</summary>
            public bool Windows;
            public List<SrvRole> Roles = new List<SrvRole>();
            public List<SrvRole> OldRoles;

            public Login(string name, bool windows)
            {
                Name = name;
                Windows = windows;
            }

            public override string ToString()
            {
                return Name;
            }

            public override bool Equals(object obj)
            {
                Login l = obj as Login;
                return l != null && string.Equals(l.Name, Name, StringComparison.OrdinalIgnoreCase);
            }

            public override int GetHashCode()
            {
                return Name == null ? 0 : Name.ToUpperInvariant().GetHashCode();
            }

            /// <summary>The server's logins (without the internal ## ones) with their roles, and all server roles.</summary>
            public static List<Login> GetLogins(Session session, out List<SrvRole> roles)
            {
                roles = new List<SrvRole>();
                Dictionary<string, SrvRole> byName = new Dictionary<string, SrvRole>();
                foreach (var row in session.ExecuteQuery("SELECT name FROM sys.server_principals WHERE type = 'R' ORDER BY name").ResultSet[0].Rows)
                {
                    SrvRole r = new SrvRole(((object[])row.Values)[0] as string);
                    roles.Add(r);
                    byName[r.Name] = r;
                }
                List<Login> ret = new List<Login>();
                Dictionary<string, Login> logins = new Dictionary<string, Login>();
                foreach (var row in session.ExecuteQuery("SELECT name, type FROM sys.server_principals WHERE type IN ('S', 'U', 'G') AND name NOT LIKE '##%' ORDER BY name").ResultSet[0].Rows)
                {
                    object[] v = (object[])row.Values;
                    Login l = new Login(v[0] as string, (v[1] as string) != "S");
                    ret.Add(l);
                    logins[l.Name] = l;
                }
                foreach (var row in session.ExecuteQuery("SELECT r.name, m.name FROM sys.server_role_members rm JOIN sys.server_principals r ON rm.role_principal_id = r.principal_id JOIN sys.server_principals m ON rm.member_principal_id = m.principal_id").ResultSet[0].Rows)
                {
                    object[] v = (object[])row.Values;
                    Login l;
                    SrvRole r;
                    if (logins.TryGetValue(v[1] as string, out l) && byName.TryGetValue(v[0] as string, out r))
                        l.Roles.Add(r);
                }
                foreach (Login l in ret)
                    l.OldRoles = new List<SrvRole>(l.Roles);
                return ret;
            }

            public bool Add(Session session)
            {
                try
                {
                    if (Windows)
                        session.ExecuteNonQuery("DECLARE @s nvarchar(max) = N'CREATE LOGIN ' + QUOTENAME(@name) + N' FROM WINDOWS'; EXEC (@s);", new[] { "@name" }, new object[] { Name });
                    else
                        session.ExecuteNonQuery("DECLARE @s nvarchar(max) = N'CREATE LOGIN ' + QUOTENAME(@name) + N' WITH PASSWORD = ' + QUOTENAME(@pwd, ''''); EXEC (@s);", new[] { "@name", "@pwd" }, new object[] { Name, Password ?? "" });
                    OldRoles = new List<SrvRole>();
                    return true;
                }
                catch (Exception ex)
                {
                    log.Debug("Add login " + Name, ex);
                    return false;
                }
            }

            public bool Remove(Session session)
            {
                try
                {
                    session.ExecuteNonQuery("DECLARE @s nvarchar(max) = N'DROP LOGIN ' + QUOTENAME(@name); EXEC (@s);", new[] { "@name" }, new object[] { Name });
                    return true;
                }
                catch (Exception ex)
                {
                    log.Debug("Remove login " + Name, ex);
                    return false;
                }
            }

            /// <summary>Adds the roles gained and drops the roles lost since the logins were read.</summary>
            public bool SetRoles(Session session)
            {
                try
                {
                    List<SrvRole> old = OldRoles ?? new List<SrvRole>();
                    foreach (SrvRole r in Roles)
                        if (!old.Contains(r))
                            session.ExecuteNonQuery("EXEC sp_addsrvrolemember @loginame = @name, @rolename = @role", new[] { "@name", "@role" }, new object[] { Name, r.Name });
                    foreach (SrvRole r in old)
                        if (!Roles.Contains(r))
                            session.ExecuteNonQuery("EXEC sp_dropsrvrolemember @loginame = @name, @rolename = @role", new[] { "@name", "@role" }, new object[] { Name, r.Name });
                    OldRoles = new List<SrvRole>(Roles);
                    return true;
                }
                catch (Exception ex)
                {
                    log.Debug("Set roles " + Name, ex);
                    return false;
                }
            }

            /// <summary>Sets a new password of an SQL login; nothing to do without one.</summary>
            public bool SetPassword(Session session)
            {
                if (Windows || Password == null)
                    return true;
                try
                {
                    session.ExecuteNonQuery("DECLARE @s nvarchar(max) = N'ALTER LOGIN ' + QUOTENAME(@name) + N' WITH PASSWORD = ' + QUOTENAME(@pwd, ''''); EXEC (@s);", new[] { "@name", "@pwd" }, new object[] { Name, Password });
                    Password = null;
                    return true;
                }
                catch (Exception ex)
                {
                    log.Debug("Set password " + Name, ex);
                    return false;
                }
            }
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            xtraTabControl1 = new XtraTabControl();
            tabGeneral = new XtraTabPage(); tabServer = new XtraTabPage(); tabLog = new XtraTabPage();
            tabTranslate = new XtraTabPage(); PluginPage = new XtraTabPage(); pgBeta = new XtraTabPage();
            seResolution = new SpinEdit();
            lblDigitsI = new LabelControl(); lblEnergyI = new LabelControl(); lblConnectedDB = new LabelControl(); labelServerAuthentication = new LabelControl();
            cbJaltaro = new ComboBoxEdit(); eTimeEx = new ComboBoxEdit(); eTimeZone = new ComboBoxEdit(); eSeparator = new ComboBoxEdit(); cbDBRecovery = new ComboBoxEdit();
            chkDaylightSaving = new CheckEdit(); chkDBAutoShrink = new CheckEdit();
            tePath = new ButtonEdit(); teEreporter = new ButtonEdit();
            listLogins = new ListBoxControl(); chkListRules = new CheckedListBoxControl();
            rbWinAuthentication = new RadioButton(); rbSQLAuthentication = new RadioButton();
            sbChangePassword = new SimpleButton(); butCreateLogin = new SimpleButton(); butDeleteLogin = new SimpleButton();
            sbClearLog = new SimpleButton(); btnLoad = new SimpleButton(); btnSave = new SimpleButton(); bOK = new SimpleButton(); bCancel = new SimpleButton();
            gcLogDirs = new GridControl(); gcTranslate = new GridControl(); gcBeta = new GridControl();
            gvLogDirs = new GridView(); gvTranslate = new GridView(); gvBeta = new GridView();
            colName = new GridColumn();
            riCBUse = new RepositoryItemComboBox();
            riHLLog = new RepositoryItemHyperLinkEdit();
            pluginSetup1 = new PluginSetup();
            this.SuspendLayout();

            xtraTabControl1.Dock = DockStyle.Fill;
            xtraTabControl1.SelectedPageChanged += xtraTabControl1_SelectedPageChanged;

            // General
            tabGeneral.Text = GlobalTR.General;
            FlowLayoutPanel general = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            seResolution.Properties.MinValue = 0;
            seResolution.Properties.MaxValue = 9;
            seResolution.EditValueChanged += seResolution_EditValueChanged;
            cbJaltaro.Properties.Items.AddRange(new object[] { "0.001kWh", "0.01kWh", "0.1kWh", "1kWh", "0.001MWh", "0.01MWh", "0.1MWh", "1MWh" });
            cbJaltaro.EditValueChanged += cbJaltaro_EditValueChanged;
            eTimeEx.Properties.Items.Add("dd.MM.yyyy HH:mm:ss");
            foreach (string[] c in TimeExCodes)
                eTimeEx.Properties.Items.Add(ConvertTimeExFromSetting(c[0]));
            eTimeEx.SelectedIndexChanged += eTimeEx_SelectedIndexChanged;
            foreach (TimeZoneInfo z in TimeZoneInfo.GetSystemTimeZones())
                eTimeZone.Properties.Items.Add(z);
            eTimeZone.SelectedIndexChanged += eTimeZone_SelectedIndexChanged;
            chkDaylightSaving.Properties.Caption = GlobalTR.DaylightSaving;
            chkDaylightSaving.CheckedChanged += eTimeZone_SelectedIndexChanged;
            tePath.Properties.Buttons.Add(new EditorButton());
            tePath.ButtonClick += tePath_ButtonClick;
            teEreporter.Properties.Buttons.Add(new EditorButton());
            teEreporter.ButtonClick += teEreporter_ButtonClick;
            foreach (Control c in new Control[] { new LabelControl { Text = GlobalTR.NumberFormat }, seResolution, lblDigitsI, new LabelControl { Text = GlobalTR.EnergyFormat }, cbJaltaro, lblEnergyI,
                new LabelControl { Text = GlobalTR.TimeFormat }, eTimeEx, new LabelControl { Text = GlobalTR.TimeZone }, eTimeZone, chkDaylightSaving, new LabelControl { Text = GlobalTR.Path }, tePath, new LabelControl { Text = GlobalTR.EReporterPath }, teEreporter })
            {
                c.Width = 300;
                general.Controls.Add(c);
            }
            tabGeneral.Controls.Add(general);

            // SQL server
            tabServer.Text = GlobalTR.Server;
            FlowLayoutPanel server = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            listLogins.Size = new Size(250, 250);
            listLogins.SelectionMode = SelectionMode.MultiExtended;
            listLogins.SelectedIndexChanged += listLogins_SelectedIndexChanged;
            listLogins.PreviewKeyDown += listLogins_PreviewKeyDown;
            chkListRules.Size = new Size(200, 250);
            chkListRules.ItemCheck += chkListRules_ItemCheck;
            butCreateLogin.Text = GlobalTR.Add;
            butCreateLogin.Click += butCreateLogin_Click;
            butDeleteLogin.Text = GlobalTR.Remove;
            butDeleteLogin.Click += butDeleteLogin_Click;
            sbChangePassword.Text = GlobalTR.SetNewPassword;
            sbChangePassword.Click += sbChangePassword_Click;
            labelServerAuthentication.Text = GlobalTR.Authentication;
            rbWinAuthentication.Text = "Windows";
            rbWinAuthentication.CheckedChanged += rbWinAuthentication_CheckedChanged;
            rbSQLAuthentication.Text = "SQL Server + Windows";
            rbSQLAuthentication.CheckedChanged += rbWinAuthentication_CheckedChanged;
            cbDBRecovery.Properties.Items.AddRange(new object[] { "FULL", "BULK_LOGGED", "SIMPLE" });
            chkDBAutoShrink.Properties.Caption = "AUTO_SHRINK";
            chkDBAutoShrink.Properties.AllowGrayed = true;
            lblConnectedDB.AutoSize = true;
            server.Controls.AddRange(new Control[] { listLogins, chkListRules, butCreateLogin, butDeleteLogin, sbChangePassword, labelServerAuthentication, rbWinAuthentication, rbSQLAuthentication, cbDBRecovery, chkDBAutoShrink, lblConnectedDB });
            tabServer.Controls.Add(server);

            // Logs
            tabLog.Text = GlobalTR.Log;
            gcLogDirs.MainView = gvLogDirs;
            gcLogDirs.ViewCollection.Add(gvLogDirs);
            gcLogDirs.RepositoryItems.Add(riHLLog);
            gcLogDirs.Dock = DockStyle.Fill;
            gvLogDirs.OptionsSelection.MultiSelect = true;
            gvLogDirs.CustomDrawCell += gvLogDirs_CustomDrawCell;
            riHLLog.OpenLink += riHLLog_OpenLink;
            sbClearLog.Text = GlobalTR.Clear;
            sbClearLog.Dock = DockStyle.Bottom;
            sbClearLog.Click += sbClearLog_Click;
            tabLog.Controls.Add(gcLogDirs);
            tabLog.Controls.Add(sbClearLog);

            // Translations
            tabTranslate.Text = GlobalTR.Name;
            gcTranslate.MainView = gvTranslate;
            gcTranslate.ViewCollection.Add(gvTranslate);
            gcTranslate.Dock = DockStyle.Fill;
            colName.FieldName = "Name";
            colName.Caption = GlobalTR.Name;
            colName.Visible = true;
            gvTranslate.Columns.Add(colName);
            gvTranslate.ValidateRow += gvTranslate_ValidateRow;
            gvTranslate.ValidatingEditor += gvTranslate_ValidatingEditor;
            gvTranslate.KeyDown += gvTranslate_KeyDown;
            PanelControl trButtons = new PanelControl { Dock = DockStyle.Bottom, Height = 30 };
            eSeparator.Properties.Items.AddRange(new object[] { ";", ",", "Tab" });
            eSeparator.SelectedIndex = 0;
            eSeparator.Location = new Point(4, 4);
            btnLoad.Text = GlobalTR.Load;
            btnLoad.Location = new Point(110, 4);
            btnLoad.Click += btnLoad_Click;
            btnSave.Text = GlobalTR.Save;
            btnSave.Location = new Point(200, 4);
            btnSave.Click += btnSave_Click;
            trButtons.Controls.AddRange(new Control[] { eSeparator, btnLoad, btnSave });
            tabTranslate.Controls.Add(gcTranslate);
            tabTranslate.Controls.Add(trButtons);

            // Plug-ins and beta functions
            PluginPage.Text = GlobalTR.Plugins;
            pluginSetup1.Dock = DockStyle.Fill;
            PluginPage.Controls.Add(pluginSetup1);
            pgBeta.Text = "Beta";
            gcBeta.MainView = gvBeta;
            gcBeta.ViewCollection.Add(gvBeta);
            gcBeta.RepositoryItems.Add(riCBUse);
            gcBeta.Dock = DockStyle.Fill;
            gvBeta.Columns.Add(new GridColumn { FieldName = "NameT", Caption = GlobalTR.Name, Visible = true, OptionsColumn = { AllowEdit = false } });
            gvBeta.Columns.Add(new GridColumn { FieldName = "Use", Caption = GlobalTR.Use, Visible = true, ColumnEdit = riCBUse });
            gvBeta.Columns.Add(new GridColumn { FieldName = "Description", Caption = GlobalTR.Description, Visible = true, OptionsColumn = { AllowEdit = false } });
            pgBeta.Controls.Add(gcBeta);

            xtraTabControl1.TabPages.AddRange(new XtraTabPage[] { tabGeneral, tabServer, tabLog, tabTranslate, PluginPage, pgBeta });

            PanelControl buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 36 };
            bOK.Text = "OK";
            bOK.Location = new Point(8, 6);
            bOK.Click += bOK_Click;
            bCancel.Text = GlobalTR.Cancel;
            bCancel.Location = new Point(96, 6);
            bCancel.Click += bCancel_Click;
            buttons.Controls.Add(bOK);
            buttons.Controls.Add(bCancel);
            this.Controls.Add(xtraTabControl1);
            this.Controls.Add(buttons);
            this.AcceptButton = bOK;
            this.CancelButton = bCancel;
            this.ClientSize = new Size(760, 540);
            this.Name = "SetupForm";
            this.Text = GlobalTR.Setup;
            this.ResumeLayout(false);
        }
    }
}
