/*
 * Lets the user view and change SQL Server settings through an XPO session, run an external plugin
 * installer, manage log folders and edit a table of user translations. SetServerPanel loads the
 * logins, server roles, machine name, database options and login mode into "old" fields and into
 * the controls. User edits change only the Login objects and the controls until SetServer compares
 * them with the old values, issues the SQL and reports every failure in one message box. The
 * setListRules flag keeps the role checklist and the login list in step by muting ItemCheck while
 * the check states are recomputed. InstallPlugins starts the installer elevated, and
 * process_Exited reloads the plugins on the UI thread when it exits with code 1.
 */
using DevExpress.Utils;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Structures;
using log4net;
using log4net.Util;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Color = System.Drawing.Color;

namespace QUADETOR.GUILib
{
    public partial class SetupForm : XtraForm
    {
        /// <summary>
        /// Must run before SetServer, SetLoginPanelToDefault and the login handlers, because it
        /// fills session, DB, logins, roles, MachineName and the old* fields they read. Any
        /// exception is only logged, so the server tab stays hidden if loading fails before
        /// PageVisible is set.
        /// </summary>
        private void SetServerPanel(Session session)
        {
            try
            {
                this.session = session;
                DB = session.Connection.Database;
                // GetLogins returns the logins and hands back the server roles through the out
                // parameter; both lists fill the two list controls.
                logins = SetupForm.Login.GetLogins(session, out roles);
                foreach (SetupForm.SrvRole item in roles)
                {
                    this.chkListRules.Items.Add(item);
                }
                foreach (SetupForm.Login login in logins)
                {
                    this.listLogins.Items.Add(login);
                }
                var res = session.ExecuteQuery("SELECT SERVERPROPERTY('MACHINENAME')");
                // Stored so that local Windows accounts, whose names start with "MACHINE\", can be
                // recognised and excluded from password changes.
                this.MachineName = res.ResultSet[0].Rows[0].Values[0] as string;
                GetDBProps();
                SetDBPropsGUI();
                // A value of -1 means the read failed, because GetServerAuthentication returns -1
                // on any exception. The radio buttons are then disabled, and SetServer never
                // writes a mode.
                oldAuthenticationMode = GetServerAuthentication();
                if (oldAuthenticationMode == 1)
                {
                    rbWinAuthentication.Checked = true;
                } else if (oldAuthenticationMode == 2)
                {
                    rbSQLAuthentication.Checked = true;
                } else if (oldAuthenticationMode == -1)
                {
                    rbWinAuthentication.Enabled = false;
                    labelServerAuthentication.Enabled = false;
                    rbSQLAuthentication.Enabled = false;
                }
                tabServer.SuperTip = CreateSuperTip(tabServer.Text, GlobalTR.AllowsYouToSetVariousParametersOfSQLServer, GlobalTR.AllChangesArePerformedByPressingTheOK);
                tabServer.PageVisible = true;
                // The cast assumes a SqlConnection. If it throws, the tab is already visible and
                // only the connection label stays unset.
                var s = ((SqlConnection)session.Connection).DataSource;
                lblConnectedDB.Text = GlobalTR.ConnectedDB + ": " + s + "\\" + DB;
            }
            catch (Exception ex)
            {
                log.Debug("Error in SetServerPanel", ex);
            }
        }

        /// <summary>
        /// Builds a tooltip with a title and the first text. A separator and the second text are
        /// added only when text2 is not null or empty.
        /// </summary>
        private SuperToolTip CreateSuperTip(string title, string text, string text2)
        {
            SuperToolTip superTip = new SuperToolTip();
            superTip.Items.AddTitle(title);
            superTip.Items.Add(text);
            if (!string.IsNullOrEmpty(text2))
            {
                superTip.Items.AddSeparator();
                superTip.Items.Add(text2);
            }
            return superTip;
        }

        /// <summary>
        /// Queries the instance name and restarts its service on MachineName, returning that call's
        /// result. Any exception is logged and gives false. SetServer calls it only after it has
        /// written a new login mode and the user has agreed to a restart.
        /// </summary>
        private bool RestartServer()
        {
            try
            {
                var res = session.ExecuteQuery("SELECT SERVERPROPERTY('InstanceName')");
                // Convert.ToString turns the DBNull of a default instance into an empty string,
                // which the IsNullOrEmpty test below expects.
                string instName = Convert.ToString(res.ResultSet[0].Rows[0].Values[0]);
                // The service name is "MSSQL$" followed by the instance name; the default instance
                // (no instance name) runs as MSSQLSERVER.
                return SMO.SmoHelper.RestartService(string.IsNullOrEmpty(instName) ? "MSSQLSERVER" : "MSSQL$" + instName, MachineName, 10);
            }
            catch (Exception ex)
            {
                log.Debug(ex);
            }
            return false;
        }

        /// <summary>
        /// Copies the loaded values into the controls. The recovery index 0, 1 or 2 matches FULL,
        /// BULK_LOGGED and SIMPLE, and -1 clears the selection. AutoShrink 0 unchecks the box, 1
        /// checks it and any other value sets it to indeterminate.
        /// </summary>
        private void SetDBPropsGUI()
        {
            cbDBRecovery.SelectedIndex = oldDBRecoveryModel;
            chkDBAutoShrink.CheckState = (oldDBAShrink == 0) ? CheckState.Unchecked : ((oldDBAShrink == 1) ? CheckState.Checked : CheckState.Indeterminate);
        }

        /// <summary>
        /// Reads the current database's row from sys.databases and stores each bit as 1 or 0. The
        /// recovery model name becomes the index used by cbDBRecovery and by the add array in
        /// SetDBProps. If no row comes back, the indexing throws, the exception is logged and the
        /// old fields keep their previous values.
        /// </summary>
        private void GetDBProps()
        {
            try
            {
                // Doubling each single quote keeps a database name that contains a quote inside
                // the string literal.
                var qu = session.ExecuteQuery($"SELECT is_auto_shrink_on, is_auto_create_stats_on, is_auto_update_stats_on, recovery_model_desc FROM sys.databases WHERE name='{DB?.Replace("'", "''")}'");
                bool b = (bool)qu.ResultSet[0].Rows[0].Values[0];
                oldDBAShrink = b ? 1 : 0;
                b = (bool)qu.ResultSet[0].Rows[0].Values[1];
                oldDBACreateStats = b ? 1 : 0;
                b = (bool)qu.ResultSet[0].Rows[0].Values[2];
                oldDBAUpdateStats = b ? 1 : 0;
                string str = qu.ResultSet[0].Rows[0].Values[3] as string;
                switch (str)
                {
                    case "FULL":
                        oldDBRecoveryModel = 0;
                        break;
                    case "BULK_LOGGED":
                        oldDBRecoveryModel = 1;
                        break;
                    case "SIMPLE":
                        oldDBRecoveryModel = 2;
                        break;
                    default:
                        // -1 marks an unknown model. SetDBProps issues RECOVERY only for an index
                        // from 0 to 2 that differs from the old value.
                        oldDBRecoveryModel = -1;
                        break;
                }
            }
            catch (Exception ex)
            {
                log.Debug("Can't get DB Params", ex);
            }
        }

        /// <summary>
        /// Appends "par ON, " or "par OFF, " only when the check state differs from the old value;
        /// Indeterminate never adds anything. For example, Checked with oldVal 0 adds "AUTO_SHRINK
        /// ON, ". When cmd is null, the C# concatenation starts a new string.
        /// </summary>
        private void GetDBCmd(ref string cmd, string par, CheckState state, int oldVal)
        {
            if (state == CheckState.Checked && oldVal != 1)
            {
                cmd += par + " ON, ";
            } else if (state == CheckState.Unchecked && oldVal != 0)
            {
                cmd += par + " OFF, ";
            }
        }

        /// <summary>
        /// Builds a single ALTER DATABASE ... SET statement from the changed options. Nothing is
        /// executed when nothing changed, which still returns true; false comes only from an
        /// exception.
        /// </summary>
        private bool SetDBProps()
        {
            try
            {
                string cmd = null;
                int rec = cbDBRecovery.SelectedIndex;
                // Example: the old value is 2 (SIMPLE) and the user picks index 0, so cmd becomes
                // "RECOVERY FULL, ".
                if (oldDBRecoveryModel != rec && rec >= 0 && rec <= 2)
                {
                    string[] add = { "FULL", "BULK_LOGGED", "SIMPLE" };
                    cmd = "RECOVERY " + add[rec] + ", ";
                }
                GetDBCmd(ref cmd, "AUTO_SHRINK", chkDBAutoShrink.CheckState, oldDBAShrink);
                if (cmd != null)
                {
                    // Remove(Length - 2) drops the trailing ", ", and each ']' is doubled so the
                    // name stays inside the brackets. A trace gives "ALTER DATABASE [Db] SET
                    // RECOVERY FULL, AUTO_SHRINK ON".
                    cmd = String.Format("ALTER DATABASE [{0}] SET ", DB?.Replace("]", "]]")) + cmd.Remove(cmd.Length - 2);
                    session.ExecuteNonQuery(cmd);
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Debug("Can't set DB Params", ex);
            }
            return false;
        }

        /// <summary>
        /// Runs a batch that uses xp_regread to look up the instance's registry folder, builds its
        /// MSSQLServer key and reads LoginMode. The form treats 1 as the Windows button and 2 as
        /// the SQL button.
        /// </summary>
        private int GetServerAuthentication()
        {
            try
            {
                string cmd = "";
                cmd += "DECLARE @InstanceName NVARCHAR(1000), @ser NVARCHAR(1000), @key NVARCHAR(1000), @LoginMode INT\r\n";
                cmd += "SET @ser = CONVERT(NVARCHAR,SERVERPROPERTY('InstanceName'))\r\n";
                cmd += "EXEC master..xp_regread N'HKEY_LOCAL_MACHINE', N'Software\\Microsoft\\Microsoft SQL Server\\Instance Names\\SQL\\', @ser, @InstanceName OUTPUT\r\n";
                cmd += "SET @Key = N'Software\\Microsoft\\Microsoft SQL Server\\' + @InstanceName + N'\\MSSQLServer\\'";
                cmd += "EXEC master..xp_regread N'HKEY_LOCAL_MACHINE', @Key, N'LoginMode', @LoginMode OUTPUT\r\n";
                cmd += "SELECT @LoginMode";
                var res = session.ExecuteQuery(cmd);
                // A NULL or non-int result makes this cast throw, and the method then returns -1.
                return (int)res.ResultSet[0].Rows[0].Values[0];
            }
            catch (Exception ex)
            {
                log.Debug("Can't get Server authentication", ex);
            }
            return -1;
        }

        /// <summary>
        /// Uses the same key lookup as GetServerAuthentication, then writes LoginMode as a
        /// REG_DWORD with AutMode appended as a number. SetServer passes only 1 or 2. Returns true
        /// when the batch runs without an exception.
        /// </summary>
        private bool SetServerAuthentication(int AutMode)
        {
            try
            {
                string cmd = "";
                cmd += "DECLARE @InstanceName NVARCHAR(1000), @ser NVARCHAR(1000), @key NVARCHAR(1000), @LoginMode INT\r\n";
                cmd += "SET @ser = CONVERT(NVARCHAR,SERVERPROPERTY('InstanceName'))\r\n";
                cmd += "EXEC master..xp_regread N'HKEY_LOCAL_MACHINE', N'Software\\Microsoft\\Microsoft SQL Server\\Instance Names\\SQL\\', @ser, @InstanceName OUTPUT\r\n";
                cmd += "SET @Key = N'Software\\Microsoft\\Microsoft SQL Server\\' + @InstanceName + N'\\MSSQLServer\\'";
                cmd += "EXEC master..xp_regwrite N'HKEY_LOCAL_MACHINE', @Key, N'LoginMode', N'REG_DWORD', " + AutMode.ToString();
                session.ExecuteNonQuery(cmd);
                return true;
            }
            catch (Exception ex)
            {
                log.Debug("Can't set Server authentication", ex);
            }
            return false;
        }

        /// <summary>
        /// Drops unsaved edits. It rebuilds the list from logins only, so logins created in the
        /// dialog disappear. It restores each login's roles from OldRoles, and it resets the radio
        /// buttons and database controls from the old values.
        /// </summary>
        private void SetLoginPanelToDefault()
        {
            listLogins.Items.Clear();
            if (logins != null)
            {
                foreach (SetupForm.Login login in logins)
                {
                    // The Roles collection is cleared and refilled in place because
                    // chkListRules_ItemCheck and SetRoles work on these same collections.
                    login.Roles.Clear();
                    if (login.OldRoles != null)
                    {
                        foreach (SetupForm.SrvRole role in login.OldRoles)
                            login.Roles.Add(role);
                    }
                    listLogins.Items.Add(login);
                }
            }
            if (oldAuthenticationMode == 1)
            {
                rbWinAuthentication.Checked = true;
            } else if (oldAuthenticationMode == 2)
            {
                rbSQLAuthentication.Checked = true;
            } else
            {
                rbWinAuthentication.Checked = false;
                rbSQLAuthentication.Checked = false;
            }
            SetDBPropsGUI();
        }

        /// <summary>
        /// Applies the differences in a fixed order: removals, additions, roles, passwords, login
        /// mode with an optional restart, then database options. Logins are matched with
        /// List.Contains. Each failure adds "name, " to its group, and all groups are shown
        /// together at the end.
        /// </summary>
        private void SetServer()
        {
            try
            {
                // With no loaded logins, nothing is applied, including the database options.
                if (logins == null)
                {
                    return;
                }
                List<SetupForm.Login> selectedLogins = new List<SetupForm.Login>();
                foreach (SetupForm.Login login in listLogins.Items)
                {
                    selectedLogins.Add(login);
                }
                string strRemove = "";
                string strAdd = "";
                string strRules = "";
                string strPassword = "";
                foreach (SetupForm.Login login in logins)
                {
                    // Short-circuit evaluation calls Remove only for a login that was taken out of
                    // the list, and records its name when Remove returns false.
                    if (!selectedLogins.Contains(login) && !login.Remove(session))
                    {
                        strRemove += login.Name + ", ";
                    }
                }
                foreach (SetupForm.Login login in selectedLogins)
                {
                    // Add runs only for a login that was not loaded from the server, such as one
                    // created in CreateNewLogin.
                    if (!logins.Contains(login) && !login.Add(session))
                    {
                        strAdd += login.Name + ", ";
                    }
                }
                foreach (SetupForm.Login login in selectedLogins)
                {
                    // SetRoles and SetPassword run for every login still in the list, new ones
                    // included; what each one sends depends on the Login object.
                    if (!login.SetRoles(session))
                    {
                        strRules += login.Name + ", ";
                    }
                }
                foreach (SetupForm.Login login in selectedLogins)
                {
                    if (!login.SetPassword(session))
                    {
                        strPassword += login.Name + ", ";
                    }
                }
                bool setAut = true, setServer = true, setDB = true;
                int setAutMode = 0;
                if (rbSQLAuthentication.Checked)
                {
                    setAutMode = 2;
                } else if (rbWinAuthentication.Checked)
                {
                    setAutMode = 1;
                }
                // The mode is skipped when no button is checked (0), when the original read failed
                // (-1) or when it is unchanged; setAut and setServer then stay true. A restart
                // follows only if the user answered Yes in rbWinAuthentication_CheckedChanged.
                if (setAutMode > 0 && oldAuthenticationMode != -1 && setAutMode != oldAuthenticationMode)
                {
                    setAut = SetServerAuthentication(setAutMode);
                    if (resetServer)
                    {
                        setServer = RestartServer();
                    }
                }
                setDB = SetDBProps();
                // Starts as null, because += on a null string simply begins the text; a non-null
                // value means at least one step failed.
                string error = null;
                if (strRemove != "")
                {
                    // Example: strRemove "a, b, " becomes "a, b" after the last two characters are
                    // removed.
                    error += GlobalTR.CanTRemove + ": " + strRemove.Remove(strRemove.Length - 2) + "\r\n";
                }
                if (strAdd != "")
                {
                    error += GlobalTR.CanTAdd + ": " + strAdd.Remove(strAdd.Length - 2) + "\r\n";
                }
                if (strRules != "")
                {
                    error += GlobalTR.CanTChangeRules + ": " + strRules.Remove(strRules.Length - 2) + "\r\n";
                }
                if (strPassword != "")
                {
                    error += GlobalTR.CanTChangePassword + ": " + strPassword.Remove(strPassword.Length - 2) + "\r\n";
                }
                if (!setAut)
                {
                    error += GlobalTR.CanTSetAuthenticationMode + "\r\n";
                }
                if (!setServer)
                {
                    error += GlobalTR.CanTResetServer + "\r\n";
                }
                if (!setDB)
                {
                    error += GlobalTR.CanTSetDatabaseProperties + "\r\n";
                }
                if (error != null)
                    AdvancedMessageBox.Show(this, GlobalTR.FollowingErrorsOccurredDuringModifyingLogins + ":\r\n" + error, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Recomputes the role checks for the current selection by counting, for each role, how
        /// many selected logins hold it. A count of 0 unchecks the role, a count equal to the
        /// selection checks it and anything between sets Indeterminate. For example, with 3 logins
        /// selected and a role held by 2, the role shows as Indeterminate.
        /// </summary>
        private void listLogins_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While this flag is set, chkListRules_ItemCheck returns at once, so the check changes
            // below do not add or remove roles on the logins. It is cleared once the checks are
            // set.
            setListRules = true;
            Dictionary<SetupForm.SrvRole, int> itemsCount = new Dictionary<SetupForm.SrvRole, int>();
            foreach (object item in this.chkListRules.Items)
            {
                SetupForm.SrvRole val = ((CheckedListBoxItem)item).Value as SetupForm.SrvRole;
                if (val != null)
                {
                    itemsCount.Add(val, 0);
                }
            }
            int selectCount = this.listLogins.SelectedItems.Count;
            foreach (object selItem in this.listLogins.SelectedItems)
            {
                foreach (SetupForm.SrvRole role in ((SetupForm.Login)selItem).Roles)
                {
                    // Roles a login holds that are not in the checklist are not keys, so
                    // TryGetValue skips them.
                    if (itemsCount.TryGetValue(role, out int cur))
                    {
                        itemsCount[role] = cur + 1;
                    }
                }
            }
            foreach (KeyValuePair<SetupForm.SrvRole, int> item in itemsCount)
            {
                CheckedListBoxItem val = this.chkListRules.Items[item.Key];
                if (val != null)
                {
                    if (item.Value == 0)
                        val.CheckState = CheckState.Unchecked;
                    else if (item.Value == selectCount)
                        val.CheckState = CheckState.Checked;
                    else
                        val.CheckState = CheckState.Indeterminate;
                }
            }
            setListRules = false;
            var lo = this.listLogins.SelectedItem as SetupForm.Login;
            if (lo == null)
            {
                sbChangePassword.Enabled = false;
                return;
            }
            string s = lo.Name;
            // Only the first selected login is tested. Password change stays disabled for local
            // machine accounts, BUILTIN groups and NT AUTHORITY\SYSTEM, the same test
            // ChangePassword repeats.
            sbChangePassword.Enabled = !s.StartsWith(MachineName + "\\") && !s.StartsWith(@"BUILTIN\") && s != @"NT AUTHORITY\SYSTEM";
        }

        /// <summary>
        /// Applies a check the user makes to every selected login: Checked adds the role if it is
        /// missing, Unchecked removes it and Indeterminate changes nothing. The change stays in
        /// memory until SetServer calls SetRoles.
        /// </summary>
        private void chkListRules_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            if (setListRules)
            {
                return;
            }
            CheckedListBoxItem item = this.chkListRules.Items[e.Index];
            if (item == null)
            {
                return;
            }
            var val = item.Value as SetupForm.SrvRole;
            if (item.CheckState == CheckState.Checked)
            {
                foreach (object selItem in this.listLogins.SelectedItems)
                {
                    if (!((SetupForm.Login)selItem).Roles.Contains(val))
                    {
                        ((SetupForm.Login)selItem).Roles.Add(val);
                    }
                }
                return;
            }
            if (item.CheckState == CheckState.Unchecked)
            {
                foreach (object selItem in this.listLogins.SelectedItems)
                {
                    ((SetupForm.Login)selItem).Roles.Remove(val);
                }
            }
        }

        /// <summary>
        /// Copies the selection first, because removing items while enumerating SelectedItems would
        /// change the collection being read. The logins leave only the list; SetServer later drops
        /// them on the server.
        /// </summary>
        private void RemoveSelLogins()
        {
            List<SetupForm.Login> rem = new List<SetupForm.Login>();
            foreach (object item in this.listLogins.SelectedItems)
            {
                rem.Add((SetupForm.Login)item);
            }
            foreach (SetupForm.Login login in rem)
            {
                this.listLogins.Items.Remove(login);
            }
        }

        /// <summary>
        /// Gives the dialog the current list contents and machine name. When it returns OK with a
        /// login, the login is added and selected, which refreshes the role checks. SetServer later
        /// treats it as new because it is absent from logins.
        /// </summary>
        private void CreateNewLogin()
        {
            List<SetupForm.Login> collection = new List<SetupForm.Login>();
            foreach (SetupForm.Login login in this.listLogins.Items)
            {
                collection.Add(login);
            }
            CreateLoginForm form = new CreateLoginForm(collection, this.MachineName);
            if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK && form.Login != null)
            {
                this.listLogins.SelectedIndex = this.listLogins.Items.Add(form.Login);
            }
        }

        private void butCreateLogin_Click(object sender, EventArgs e)
        {
            CreateNewLogin();
        }

        private void butDeleteLogin_Click(object sender, EventArgs e)
        {
            RemoveSelLogins();
        }

        /// <summary>
        /// Delete removes the selected logins, the numeric keypad plus key opens the new-login
        /// dialog and P starts a password change.
        /// </summary>
        private void listLogins_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                RemoveSelLogins();
            } else if (e.KeyCode == System.Windows.Forms.Keys.Add)
            {
                CreateNewLogin();
            } else if (e.KeyCode == System.Windows.Forms.Keys.P)
            {
                ChangePassword();
            }
        }

        /// <summary>
        /// Returns unless the sender is a RadioButton that has just become checked. When the mode
        /// now chosen differs from the loaded one, the user's restart answer is stored in
        /// resetServer for SetServer. Going back to the original mode leaves resetServer as it is,
        /// but SetServer then writes nothing.
        /// </summary>
        private void rbWinAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            var rb = sender as System.Windows.Forms.RadioButton;
            if (rb == null || !rb.Checked)
            {
                return;
            }
            int aut = 0;
            if (rbSQLAuthentication.Checked)
            {
                aut = 2;
            } else if (rbWinAuthentication.Checked)
            {
                aut = 1;
            }
            if (aut != oldAuthenticationMode)
            {
                resetServer = AdvancedMessageBox.Show(this, GlobalTR.ChangeAuthenticationModeWillNotTakeEffectUntilSQLServerIsRestartedRestartSQLServerA5A25A70E, GlobalTR.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes;
            }
        }

        private void sbChangePassword_Click(object sender, EventArgs e)
        {
            ChangePassword();
        }

        /// <summary>
        /// Repeats the account test because the P key reaches this method without the button's
        /// Enabled state. Only the Login's Password is set here; SetServer sends it through
        /// SetPassword.
        /// </summary>
        private void ChangePassword()
        {
            var lo = this.listLogins.SelectedItem as SetupForm.Login;
            if (lo == null)
            {
                return;
            }
            string s = lo.Name;
            if (s.StartsWith(this.MachineName + "\\") || s.StartsWith(@"BUILTIN\") || s == @"NT AUTHORITY\SYSTEM")
            {
                return;
            }
            CreateLoginForm form = new CreateLoginForm(s, false, false)
            {
                Text = GlobalTR.SetNewPassword
            };
            if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK && form.Login != null)
            {
                lo.Password = form.Login.Password;
            }
        }

        /// <summary>
        /// Builds the installer command line: the UI culture and flags, then either one "Idir/"
        /// folder holding the copied files or one "I/" path per plugin when copying gives null,
        /// then a "UL/" or "U/" entry per removed plugin. The "runas" verb requests elevation, and
        /// the method returns without waiting. It returns false when there is no installer path or
        /// nothing to do, and true otherwise, even if starting the process throws.
        /// </summary>
        private bool InstallPlugins()
        {
            try
            {
                if (pluginInstallerLocation == null)
                {
                    return false;
                }
                List<PluginInfo> pluginList = pluginSetup1.GetInstalledPlugins();
                List<PluginInfo> deletePluginList = pluginSetup1.GetRemovedPlugins();
                if (pluginList.Count <= 0 && deletePluginList.Count <= 0)
                {
                    return false;
                }
                // Example: with the UI culture "de-DE", cmd starts as "L/de-DE -A NOMSG ".
                string cmd = "L/" + Thread.CurrentThread.CurrentUICulture.Name + " -A NOMSG ";
                string dir = CopyPlugs(pluginList);
                if (dir != null)
                {
                    cmd += "\"Idir/" + dir + "\" ";
                } else
                {
                    foreach (PluginInfo plugin in pluginList)
                    {
                        cmd += "\"I/" + plugin.FileLocation + "\" ";
                    }
                }
                foreach (PluginInfo plugin in deletePluginList)
                {
                    // "UL/" is chosen when the entry's Plugin type is exactly typeof(object), and
                    // "U/" in every other case.
                    cmd += (plugin.Plugin == typeof(object) ? "\"UL/" : "\"U/") + plugin.File + "\" ";
                }
                ProcessStartInfo startInfo = new ProcessStartInfo(pluginInstallerLocation)
                {
                    Verb = "runas",
                    Arguments = cmd
                };
                Process process = new Process()
                {
                    StartInfo = startInfo,
                    EnableRaisingEvents = true
                };
                // Exited fires only because EnableRaisingEvents is set.
                process.Exited += new EventHandler(process_Exited);
                process.Start();
            }
            catch (Exception ex)
            {
                log.Error("Error in InstallPlugins", ex);
            }
            return true;
        }

        /// <summary>
        /// Copies the plugin files into a new folder with a random name, under Temp two levels
        /// above Application.CommonAppDataPath, and grants built-in Administrators full control of
        /// each copy. It returns null for an empty list or on any exception, such as File.Copy
        /// meeting an existing name, and InstallPlugins then passes the original paths one by one.
        /// </summary>
        private string CopyPlugs(List<PluginInfo> instal)
        {
            try
            {
                if (instal.Count == 0)
                {
                    return null;
                }
                var dir = Directory.GetParent(Application.CommonAppDataPath).Parent.FullName + @"\Temp\" + Path.GetRandomFileName();
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                foreach (PluginInfo plugin in instal)
                {
                    string source = plugin.FileLocation;
                    string dest = dir + @"\" + Path.GetFileName(source);
                    File.Copy(source, dest);
                    AddRules(dest, WellKnownSidType.BuiltinAdministratorsSid, FileSystemRights.FullControl);
                }
                return dir;
            }
            catch (Exception ex)
            {
                log.Debug("Can't copy plugin files", ex);
            }
            return null;
        }

        /// <summary>
        /// Adds an Allow rule for the given well-known SID to the file's ACL. Failures are only
        /// logged, so the copy loop continues.
        /// </summary>
        private void AddRules(string file, WellKnownSidType typ, FileSystemRights rights)
        {
            try
            {
                FileInfo fi = new FileInfo(file);
                FileSecurity securityControl = fi.GetAccessControl();
                // A null domain SID is enough for built-in well-known SIDs such as the
                // Administrators group.
                FileSystemAccessRule rule = new FileSystemAccessRule(new SecurityIdentifier(typ, null), rights, AccessControlType.Allow);
                securityControl.AddAccessRule(rule);
                fi.SetAccessControl(securityControl);
            }
            catch (Exception ex)
            {
                log.Debug("Can't add file rules", ex);
            }
        }

        /// <summary>
        /// Exited is raised off the UI thread, so the plugin reload and skin reapply are marshalled
        /// through Invoke on the first open form. Only exit code 1 triggers them, and nothing runs
        /// if no form is open.
        /// </summary>
        private void process_Exited(object sender, EventArgs e)
        {
            Process process = sender as Process;
            if (process == null)
            {
                return;
            }
            if (process.ExitCode == 1)
            {
                if (Application.OpenForms != null && Application.OpenForms.Count > 0 && Application.OpenForms[0] != null)
                    Application.OpenForms[0].Invoke(new SimpleDelegate(() =>
                    {
                        PluginCollection.LoadPlugins();
                        GrafFunctions.setSkin(setup.skin, defaultLookAndFeel1);
                    }));
            }
        }

        /// <summary>
        /// When Windows high-contrast mode is on, offers to switch setup.skin to the "High
        /// Contrast" skin, or to the dark skin when that one is not installed. The choice is
        /// written to the setting only if the dialog is shown and answered Yes.
        /// </summary>
        public static void SetHighContrastSkin(IWin32Window owner, ENVISSetup setup)
        {
            try
            {
                if (SystemInformation.HighContrast)
                {
                    string[] all = GetSkinNames();
                    bool HCEx = false;
                    bool HC2Ex = false;
                    string HC = "High Contrast";
                    string HC2 = "DevExpress Dark Style";
                    foreach (string name in all)
                    {
                        if (name == HC)
                        {
                            HCEx = true;
                        }
                        if (name == HC2)
                        {
                            HC2Ex = true;
                        }
                    }
                    bool setHC = false;
                    bool setHC2 = false;
                    // Example: if both skins exist and the current skin is the dark one, neither
                    // flag is set and no question appears. With a different skin, setHC is set. If
                    // only the dark skin exists, setHC2 is set unless it is already in use.
                    if (HCEx && setup.skin != HC && (setup.skin != HC2 || !HC2Ex))
                    {
                        setHC = true;
                    } else if (HC2Ex && setup.skin != HC2)
                    {
                        setHC2 = true;
                    }
                    if (setHC || setHC2)
                    {
                        using (AdvancedMessageBox messageBox = new AdvancedMessageBox(GlobalTR.Question, GlobalTR.HighContrastModeWasDetectedWantToSetHighContrastInThisApplicationItCanBeChanged33A2CE9B, MessageBoxIcon.Question, true, MessageBoxButtons.YesNo))
                        {
                            messageBox.StartPosition = FormStartPosition.CenterScreen;
                            messageBox.TopMost = true;
                            if (messageBox.ShowIfCheck(owner, "HighContrastQuestion") && messageBox.DialogResult == System.Windows.Forms.DialogResult.Yes)
                            {
                                setup.skin = setHC ? HC : HC2;
                                RegENVIS.writeString("Setting", "Skin", setup.skin);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Can't detect High Contrast mode", ex);
            }
        }

        /// <summary>
        /// Binds four LogDir rows to the grid: three under local application data and one under
        /// common application data. Each uses the log4net global "CompanyName" property as a
        /// subfolder and a LogSetting with Error as its default level, and it passes load through.
        /// </summary>
        public void SetLogTable(bool load)
        {
            try
            {
                string exePath = ((ContextPropertiesBase)GlobalContext.Properties)["CompanyName"]?.ToString();
                string defLocalLog = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + '\\' + exePath;
                string defGlobLog = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + '\\' + exePath;
                LogDir[] logDirs = { new LogDir(defLocalLog + "\\ENVIS\\Log", new LogSetting("LOG\\ENVIS", "Level", "ENVIS", log4net.Core.Level.Error, load)),
                                     new LogDir(defLocalLog + "\\ENVIS.Daq\\Log", new LogSetting("LOG\\ENVIS.Daq", "Level", "ENVIS.Daq", log4net.Core.Level.Error, load)),
                                     new LogDir(defLocalLog + "\\ENVIS.Online Client\\Log", new LogSetting("LOG\\ENVIS.Online.Client", "Level", "ENVIS.Online.Client", log4net.Core.Level.Error, load)),
                                     new LogDir(defGlobLog + "\\ENVIS.Online\\Log", new LogSetting("LOG\\ENVIS.Online", "Level", "ENVIS.Online", log4net.Core.Level.Error, load))};
                gcLogDirs.DataSource = logDirs;
            }
            catch (Exception ex)
            {
                log.Error("Can't Show Log Dirs", ex);
            }
        }

        /// <summary>
        /// Clears only the selected rows' folders, after confirmation. The refresh runs in either
        /// case, so the grey shading of missing folders is redrawn.
        /// </summary>
        private void sbClearLog_Click(object sender, EventArgs e)
        {
            if (AdvancedMessageBox.Show(this, GlobalTR.AreYouSureYouWantToClearSelectedDirectories, GlobalTR.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                foreach (int row in gvLogDirs.GetSelectedRows())
                {
                    if (gvLogDirs.GetRow(row) is LogDir dir)
                    {
                        dir.ClearDir();
                    }
                }
            }
            gcLogDirs.RefreshDataSource();
        }

        /// <summary>
        /// Rows whose folder does not exist, according to dir.exist, are drawn with a light grey
        /// background.
        /// </summary>
        private void gvLogDirs_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (this.gvLogDirs.GetRow(e.RowHandle) is LogDir dir && !dir.exist)
            {
                e.Appearance.BackColor = Color.LightGray;
            }
        }

        /// <summary>
        /// Hands the folder path to the shell only when the value is a string naming an existing
        /// directory.
        /// </summary>
        private void riHLLog_OpenLink(object sender, OpenLinkEventArgs e)
        {
            string dir = e.EditValue as string;
            if (dir == null)
            {
                return;
            }
            if (Directory.Exists(dir))
                Process.Start(dir);
        }

        /// <summary>
        /// The empty BindingList is bound before rows are added, so the grid is notified of each
        /// added row. The rows copy the pairs of the static UserTranslate dictionary.
        /// </summary>
        private void LoadTrTable()
        {
            trTable = new BindingList<TrRow>();
            gcTranslate.DataSource = trTable;
            foreach (var pair in QuantityDescriptAttribute.UserTranslate)
            {
                trTable.Add(new TrRow(pair.Key, pair.Value));
            }
        }

        /// <summary>
        /// Rebuilds the static UserTranslate dictionary from the grid and writes every row's
        /// ToString as the "TranslValue" array. When names repeat, the first row wins in the
        /// dictionary, but every row is still written to the array.
        /// </summary>
        private void SaveTrTable()
        {
            int cnt = trTable.Count;
            string[] table = new string[cnt];
            QuantityDescriptAttribute.UserTranslate.Clear();
            for (int i = 0; i < cnt; i++)
            {
                var val = trTable[i];
                table[i] = val.ToString();
                if (!QuantityDescriptAttribute.UserTranslate.ContainsKey(val.Name))
                { QuantityDescriptAttribute.UserTranslate.Add(val.Name, val.Translate); }
            }
            RegENVIS.writeStringArray("setting", "TranslValue", table);
        }

        /// <summary>
        /// In the Name column, a value equal to another row's name is rejected first. In any
        /// column, a null or empty value is rejected with the empty-name message.
        /// </summary>
        private void gvTranslate_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            string value = e.Value as string;
            if (gvTranslate.FocusedColumn == colName)
            {
                var row = gvTranslate.GetFocusedRow() as TrRow;
                foreach (var val in trTable)
                {
                    if (val != row && value == val.Name)
                    {
                        e.Valid = false;
                        e.ErrorText = GlobalTR.ThisNameAlreadyExists;
                        return;
                    }
                }
            }
            if (string.IsNullOrEmpty(value))
            {
                e.Valid = false;
                e.ErrorText = GlobalTR.NameCanTBeEmpty;
            }
        }

        /// <summary>
        /// Delete removes the selected translation rows, and Ctrl+A selects them all.
        /// </summary>
        private void gvTranslate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                gvTranslate.DeleteSelectedRows();
            } else if (e.Control && e.KeyCode == System.Windows.Forms.Keys.A)
            {
                gvTranslate.SelectAll();
            }
        }
    }
}
