/*
 * Edits the device's user accounts, with a name, permission bits, password and PIN for each, in a
 * banded grid bound to the list of User rows. SetToGUIinternal reads the Permissions, Pin, PinD
 * and Name arrays from the "Users" config, or a CSV file on import, into the list and the shared
 * arrays. It then shows one of three views: the create-admin form, the switch-to-admin prompt or
 * the grid. SetFromGUI writes the list back into the same arrays, hashing passwords into Pin. When
 * the admin account changes, it asks the settings form to disconnect after sending.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using QUADETOR.Structures;
using Resources;

namespace QUADETOR.GUILib
{

    public partial class C_UNI_Users:AbstractSettingUniPanel
    {
        /// <summary>
        /// One grid row. The bool properties are the grid cells, and permission packs nine of them
        /// into bits. Row 0 is the admin and row 1 is the guest.
        /// </summary>
        public class User
        {
            public string userName { get; set; }

            public bool ident { get; set; }

            public bool actData { get; set; }

            public bool modbusR { get; set; }

            public bool modbusW { get; set; }

            public bool archiveD { get; set; }

            public bool archiveC { get; set; }

            public bool clearEM { get; set; }

            public bool clearCNT { get; set; }

            public bool configR { get; set; }

            public bool configW { get; set; }

            public bool management { get; set; }

            public bool web { get; set; }

            /// <summary>
            /// Tri-state "Toggle All" cell over the nine flags that permission encodes; ident,
            /// clearEM and clearCNT are not counted. It is true when all nine are set, false when
            /// none are set, and null when they are mixed, which the check cell shows as
            /// indeterminate.
            /// </summary>
            public bool? selectAll
            {
                get
                {
                    bool AllChecked = true;
                    bool NoneChecked = true;
                    if (actData) NoneChecked = false;
                    else AllChecked = false;
                    if (modbusR) NoneChecked = false;
                    else AllChecked = false;
                    if (modbusW) NoneChecked = false;
                    else AllChecked = false;
                    if (archiveD) NoneChecked = false;
                    else AllChecked = false;
                    if (archiveC) NoneChecked = false;
                    else AllChecked = false;
                    if (configR) NoneChecked = false;
                    else AllChecked = false;
                    if (configW) NoneChecked = false;
                    else AllChecked = false;
                    if (management) NoneChecked = false;
                    else AllChecked = false;
                    if (web) NoneChecked = false;
                    else AllChecked = false;
                    if (AllChecked) return true;
                    if (NoneChecked) return false;
                    return null;
                }
                set
                {
                    // Sets all nine flags together, so toggling the cell turns every tracked
                    // permission on or off.
                    management = web = configW = configR = archiveC = archiveD = modbusW = modbusR = actData = value.Value;
                }
            }

            public string password { get; set; }

            public uint pin { get; set; }

            /// <summary>
            /// Holds the last raw value given to permission, so the getter can return its bits
            /// above the nine flags unchanged.
            /// </summary>
            private uint _permision = UInt32.MaxValue;

            public User(string UserName, uint p)
            {
                userName = UserName;
                permission = p;
            }


            /// <summary>
            /// Bit layout: configR=1, configW=2, archiveD=4, archiveC=8, management=16, actData=32,
            /// modbusR=64, modbusW=128, web=256.
            /// </summary>
            public uint permission
            {
                get
                {
                    // Starts from the stored raw value and forces only the nine low bits to match
                    // the flags. For example, a raw value of 0xFFFFFFFF with only configW false
                    // returns 0xFFFFFFFD.
                    uint permission = _permision;
                    if (configR) permission |= 1; else permission &= 0xFFFFFFFE;
                    if (configW) permission |= 2; else permission &= 0xFFFFFFFD;
                    if (archiveD) permission |= 4; else permission &= 0xFFFFFFFB;
                    if (archiveC) permission |= 8; else permission &= 0xFFFFFFF7;
                    if (management) permission |= 16; else permission &= 0xFFFFFFEF;
                    if (actData) permission |= 32; else permission &= 0xFFFFFFDF;
                    if (modbusR) permission |= 64; else permission &= 0xFFFFFFBF;
                    if (modbusW) permission |= 128; else permission &= 0xFFFFFF7F;
                    if (web) permission |= 256; else permission &= 0xFFFFFEFF;
                    return permission;
                }
                set
                {
                    // Keeps the whole value so the bits the flags don't cover survive the next
                    // get.
                    _permision = value;
                    configR = (value & 1) != 0;
                    configW = (value & 2) != 0;
                    archiveD = (value & 4) != 0;
                    archiveC = (value & 8) != 0;
                    management = (value & 16) != 0;
                    actData = (value & 32) != 0;
                    modbusR = (value & 64) != 0;
                    modbusW = (value & 128) != 0;
                    web = (value & 256) != 0;
                }
            }

        }

        /// <summary>
        /// Grid data source, one entry per slot in Permissions. It is cleared and refilled in place
        /// rather than replaced, so the binding set in the constructor stays attached to the same
        /// object.
        /// </summary>
        public List<C_UNI_Users.User> list = new List<User>();

        /// <summary>
        /// Config index of the "Users" section, used for every GetValue and SetValue.
        /// </summary>
        int ic;
        /// <summary>
        /// Set to true while SetToGUIinternal loads rows, so CellValueChanging ignores changes made
        /// by the load itself.
        /// </summary>
        int gc;
        bool GUI;
        /// <summary>
        /// Raw per-user arrays from the config. Pin and PinD hold one uint per user, and Names
        /// holds 14 bytes per user. SetFromGUI writes them only when all four are present and their
        /// lengths agree.
        /// </summary>
        uint[] Permissions;
        uint[] Pin;
        uint[] PinD;
        byte[] Names;

        /// <summary>
        /// CA is set when the device has no admin name (create-admin mode). AA is set when the
        /// connected session is user 0. Both decide whether a disconnect is requested on send.
        /// </summary>
        bool CA;
        bool AA;

        /// <summary>
        /// Replaces the designer captions with localized strings. The Read and Write captions are
        /// shared by the Modbus and Config bands.
        /// </summary>
        private void Translate()
        {
            bLogin.Text = GlobalTR.CreateAccount;
            bSwitch.Text = GlobalTR.SwitchUser;
            bLoad.Text = GlobalTR.Import;
            
            bClear.Buttons[0].Caption = GlobalTR.Remove;

            colActData.Caption = GlobalTR.View;
            colArchiveC.Caption = GlobalTR.Clear;
            colArchiveD.Caption = GlobalTR.Download;
            colClearCNT.Caption = GlobalTR.Counters;
            colClearEM.Caption = GlobalTR.ElectricityMeter;
            colConfigR.Caption = GlobalTR.Read;
            colConfigW.Caption = GlobalTR.Write;
            colIdent.Caption = GlobalTR.Get;
            colModbusR.Caption = GlobalTR.Read;
            colModbusW.Caption = GlobalTR.Write;

            gbActData.Caption = GlobalTR.ActData;
            gbArchive.Caption = GlobalTR.Archive;
            gbClear.Caption = GlobalTR.Clear;
            gbConfig.Caption = GlobalTR.Config;
            gbIdent.Caption = GlobalTR.Ident;
            gbManagement.Caption = GlobalTR.Management;
            gbModbus.Caption = GlobalTR.Modbus;
            gbPassword.Caption = GlobalTR.Password;
            gbPin.Caption = GlobalTR.Pin;
            gbRemove.Caption = GlobalTR.Remove;
            gbSellectAll.Caption = GlobalTR.ToggleAll;
            gbUserName.Caption = GlobalTR.UserName;

            gCreateAdmin.Text = GlobalTR.CreateAdminAccount;
            gLoginAdmin.Text = GlobalTR.SwitchToAdmin;
            gridBand1.Caption = GlobalTR.Web;

            labelControl1.Text = GlobalTR.ForManagementOfUsersAndPermissionsItIsRequiredToBeLogedInAsAdminDoYouWantToCoF59FE5A1;
            labelControl2.Text = GlobalTR.UserName + ":";
            labelControl3.Text = GlobalTR.AdminPasswordWasNotYetDefinedForConfigurationOfUsersAndPermissionsItIsAlwaysRequire5C3DA63B;
            rPassword.Text = GlobalTR.PasswordAgain + ":";
            rUserName.Text = GlobalTR.Password + ":";
            
        }

        public C_UNI_Users()
        {
            InitializeComponent();
            Translate();
        }

        /// <summary>
        /// Unlike the three-argument constructor, this one does not bind the grid to list.
        /// </summary>
        public C_UNI_Users(QUADETOR.Lib.DeviceManager devM, QUADETOR.Structures.UniversalConfigs uni)
        {
            this.devM = devM;
            this.uni = uni;
            InitializeComponent();
            Translate();
            ic = uni.GetConfIC("Users");
        }

        public C_UNI_Users(QUADETOR.Lib.DeviceManager devM, QUADETOR.Structures.UniversalConfigs uni,string n)
        {
            this.devM = devM;
            this.uni = uni;
            InitializeComponent();
            Translate();
            ic = uni.GetConfIC("Users");

            // Binds the grid to list once. The load code later mutates this same list and calls
            // RefreshData.
            gcUsers.DataSource = list;
        }

        public override string GetName()
        {
            return GlobalTR.Users;
        }

        public override void Initialize(List<AbstractSettingUniPanel> clist)
        {
            AddChangeDetect();
        }

        /// <summary>
        /// The uni argument is not used; the panel reads from the instance it was constructed with.
        /// </summary>
        public override void SetToGUI(UniversalConfigs uni)
        {
            SetToGUIinternal("");
        }

        /// <summary>
        /// Loads rows from the config when file is empty, otherwise imports the CSV at that path
        /// over the rows already loaded. After either path it chooses which view to show. Any
        /// exception is swallowed, and GUI is always reset in finally, including on the early
        /// returns.
        /// </summary>
        private void SetToGUIinternal(string file)
        {
            if (uni == null) return;
            if (devM == null) return;

            GUI = true;

            try
            {
                if(!string.IsNullOrEmpty(file))
                {
                    string[] lines = System.IO.File.ReadAllLines(file);
                    if(lines.Length < 2)
                    {
                        AdvancedMessageBox.Show(GlobalTR.WrongFileFormat, null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    // The first pass only validates the file, so a malformed file shows an error
                    // before any row is changed.
                    for (int i = 0; i < lines.Length; i++)
                    {
                        if (i == 0) continue;
                        if (i > Permissions.Length) break;
                        if (!string.IsNullOrEmpty(lines[i]))
                        {
                            string[] d = lines[i].Split(';');
                            if (d.Length < 10)
                            {
                                AdvancedMessageBox.Show(GlobalTR.WrongFileFormat, null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                                return;
                            }
                            // The guest row (user 1) must be named GUEST and needs only the ten
                            // name and permission fields. Every other row also needs its password
                            // and pin, making twelve fields.
                            if (i - 1 == 1)
                            {
                                if (d[0].ToUpper() != "GUEST")
                                {
                                    AdvancedMessageBox.Show(GlobalTR.WrongFileFormat, null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                                    return;
                                }
                            }
                            else if (d.Length < 12)
                            {
                                AdvancedMessageBox.Show(GlobalTR.WrongFileFormat, null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                                return;
                            }
                        }
                    }
                    // Clears every row before applying the file. The guest keeps its name, the
                    // admin keeps its permissions, and all other rows return to full permissions
                    // (all bits set). Every row loses its password and PIN.
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (i != 1) list[i].userName = "";
                        if (i != 0) list[i].permission = UInt32.MaxValue;
                        list[i].password = "";
                        list[i].pin = 0;
                    }
                    for (int i = 0; i < lines.Length; i++)
                    {
                        uint user;
                        if (i == 0) continue;
                        if (i > Permissions.Length) break;
                        if (!string.IsNullOrEmpty(lines[i]))                        
                        {
                            string[] d = lines[i].Split(';');
                            if (d.Length < 10)
                            {
                                AdvancedMessageBox.Show(GlobalTR.WrongFileFormat, null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                                return;
                            }
                            user = (uint)i - 1;
                            
                            byte[] b = new byte[14];
                            Types.QUADETORConvert.StringToBytes(d[0], b);
                            // Copies the name bytes into the raw Names array for every row. The
                            // guest's displayed name is left unchanged.
                            for (int j = 0; j < 14; j++) Names[(user * 14) + j] = b[j];
                            if (i - 1 != 1) list[i - 1].userName = Types.QUADETORConvert.BytesToString(b);

                            // Only the literal "1" sets a flag. For example,
                            // "bob;1;0;0;0;0;1;0;0;0;pw;1234" gives 32 | 1 = 33 (actData and
                            // configR).
                            uint pVal = 0;
                            if (d[1] == "1") pVal |= 32;
                            if (d[2] == "1") pVal |= 64;
                            if (d[3] == "1") pVal |= 128;
                            if (d[4] == "1") pVal |= 4;
                            if (d[5] == "1") pVal |= 8;
                            if (d[6] == "1") pVal |= 1;
                            if (d[7] == "1") pVal |= 2;
                            if (d[8] == "1") pVal |= 256;
                            if (d[9] == "1") pVal |= 16;

                            // Admin permissions are never imported, and the guest's password and
                            // PIN are never imported.
                            if (user != 0)
                            {
                                Permissions[user] = pVal;
                                list[(int)user].permission = pVal;
                            }
                            if (user != 1)
                            {
                                if (d.Length < 12)
                                {
                                    AdvancedMessageBox.Show(GlobalTR.WrongFileFormat, null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                                    return;
                                }
                                list[(int)user].password = d[10];
                                // The PIN field is converted with Lib.Zapamatuj.ToInt and then
                                // cast to uint.
                                list[(int)user].pin = (uint)Lib.Zapamatuj.ToInt(d[11]);
                            }
                        }
                    }
                    gwUsers.RefreshData();
                }
                else
                {
                    // Each array falls back to a single-slot default, or one 14-byte name, when
                    // the key is missing.
                    Permissions = uni.GetValue<uint[]>(ic, "Permissions", new uint[1]);
                    Pin = uni.GetValue<uint[]>(ic, "Pin", new uint[1]);
                    PinD = uni.GetValue<uint[]>(ic, "PinD", new uint[1]);
                    Names = uni.GetValue<byte[]>(ic, "Name", new byte[14]);
                    list.Clear();
                    // Builds one row per Permissions entry. Row k's name is bytes k*14 to k*14+13
                    // of Names. If Names is too short, the remaining bytes stay zero, which gives
                    // a shorter or empty name.
                    for (int k = 0; k < Permissions.Length; k++)
                    {
                        byte[] name = new byte[14];
                        for (int i = 0; i < 14; i++)
                        {
                            if (i + (k * 14) >= Names.Length) break;
                            name[i] = Names[i + (k * 14)];
                        }
                        User u = new User(Types.QUADETORConvert.BytesToString(name), Permissions[k]);
                        list.Add(u);
                    }
                    gwUsers.RefreshData();
                }
                // The view switch needs both the admin and guest rows. The guest is always shown
                // as the localized "GUEST" instead of its stored name.
                if (list.Count < 2) return;
                list[1].userName = GlobalTR.Guest.ToUpper();
                // An empty admin name means no admin account exists yet, so the create-admin form
                // fills the panel.
                if (string.IsNullOrEmpty(list[0].userName))
                {
                    //Create admin acc.
                    CA = true;
                    bLoad.Enabled = true;
                    gcUsers.Visible = false;
                    gLoginAdmin.Visible = false;
                    gCreateAdmin.Visible = true;
                    gCreateAdmin.Dock = DockStyle.Fill;
                }
                else
                {
                    // Editing users is allowed only when the connected session is user 0. Any
                    // other user gets the switch-to-admin prompt instead.
                    if (devM.DevV.User != 0)
                    {
                        //Login as admin.
                        bLoad.Enabled = false;
                        gcUsers.Visible = false;
                        gLoginAdmin.Visible = true;
                        gCreateAdmin.Visible = false;
                        gLoginAdmin.Dock = DockStyle.Fill;
                    }
                    else
                    {
                        //Everything OK.
                        AA = true;
                        bLoad.Enabled = true;
                        gcUsers.Visible = true;
                        gLoginAdmin.Visible = false;
                        gCreateAdmin.Visible = false;
                    }
                }
            }
            catch
            {

            }
            finally
            {
                GUI = false;
            }
        }

        /// <summary>
        /// Writes the rows back into the raw arrays and then into the config. While the login
        /// prompt is showing, or when the arrays are missing or inconsistent, nothing is written.
        /// Exceptions are swallowed.
        /// </summary>
        public override void SetFromGUI(UniversalConfigs uni)
        {
            try
            {

                if (GuiHelper.GetVisibleState(gLoginAdmin)) return;
                if (Permissions == null || Pin == null || PinD == null || Names == null) return;
                if (Pin.Length != Permissions.Length || PinD.Length != Permissions.Length || Names.Length != Permissions.Length * 14) return;

                // If the create-admin form is still showing, which includes right after the admin
                // row was removed, only slot 0 is reset. It gets all permission bits, zero hashes
                // and an empty name, and everything else is left unchanged.
                if (GuiHelper.GetVisibleState(gCreateAdmin))
                {
                    for (int i = 0; i < 1; i++)
                    {
                        Permissions[i] = UInt32.MaxValue;
                        Pin[i] = 0;
                        PinD[i] = 0;
                        Names[i * 14] = 0;
                    }
                    uni.SetValue(ic, "Permissions", Permissions);
                    uni.SetValue(ic, "Pin", Pin);
                    uni.SetValue(ic, "PinD", PinD);
                    uni.SetValue(ic, "Name", Names);
                    if (AA) ResetOnDisconnect();
                    return;
                }

                // A disconnect after sending is requested when the admin has a new password, or
                // when the admin name differs from the stored bytes.
                bool resetOnDiscon = false;
                if (!string.IsNullOrEmpty(list[0].password)) resetOnDiscon = true;
                byte[] b = new byte[14];
                Types.QUADETORConvert.StringToBytes(list[0].userName, b);
                for (int i = 0; i < 14; i++)
                {
                    if (Names[i] != b[i])
                    {
                        resetOnDiscon = true;
                        break;
                    }
                    // Compares up to the first zero byte on either side. For example, stored
                    // "admin" and new "admin2" differ at byte 5 (0 against '2'), so a reset is
                    // requested; identical names stop at the terminator without one.
                    if (b[i] == 0 || Names[i]==0) break;
                }

                for (int i = 0; i < list.Count; i++)
                {
                    Permissions[i] = list[i].permission;
                    // The guest row writes only its permissions. Its name, Pin and PinD are left
                    // as stored.
                    if (i != 1)
                    {
                        PinD[i] = list[i].pin;
                        // An empty password stores 0 in Pin, and the typed PIN always goes to PinD
                        // unchanged.
                        if (string.IsNullOrEmpty(list[i].password)) Pin[i] = 0;
                        else
                        {
                            // Pin stores the first four bytes of the MD5 hash of the ASCII bytes
                            // of name plus password, read little-endian. Hash bytes 01 02 03 04
                            // give 0x04030201.
                            byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.ASCII.GetBytes(list[i].userName + list[i].password));
                            Pin[i] = (uint)(hash[0] + (hash[1] << 8) + (hash[2] << 16) + (hash[3] << 24));
                        }
                        b = new byte[14];
                        Types.QUADETORConvert.StringToBytes(list[i].userName, b);
                        for (int j = 0; j < 14; j++) Names[(i * 14) + j] = b[j];
                    }
                }


                uni.SetValue(ic, "Permissions", Permissions);
                uni.SetValue(ic, "Pin", Pin);
                uni.SetValue(ic, "PinD", PinD);
                uni.SetValue(ic, "Name", Names);

                // Uses a non-short-circuit OR; either flag is enough to request the disconnect.
                if (CA|resetOnDiscon) ResetOnDisconnect();
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Fills the admin row from the create-admin form and switches to the grid. Nothing is
        /// stored until SetFromGUI runs; the new password then makes it request a disconnect.
        /// </summary>
        private void bLogin_Click(object sender, EventArgs e)
        {
            if (list.Count < 2) return;
            if (string.IsNullOrEmpty(tUserName.Text)) return;
            if (string.IsNullOrEmpty(tPassword.Text)) return;
            if (tPassword.Text != tPasswordAgain.Text)
            {
                AdvancedMessageBox.Show(GlobalTR.EnteredPasswordDoNotMatch, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            list[0].userName = tUserName.Text;
            list[0].password = tPassword.Text;
            gwUsers.RefreshData();
            bLoad.Enabled = true;
            gcUsers.Visible = true;
            gLoginAdmin.Visible = false;
            gCreateAdmin.Visible = false;
            tUserName.Text = "";tPassword.Text = "";tPasswordAgain.Text = "";
        }

        public static ConfigSummaryString.SummaryRow GetSummaryRow(UniversalConfigs uni, int k)
        {
            return null;
        }

        /// <summary>
        /// Shades the cells that ShowingEditor makes read-only. For the guest row these are name,
        /// password and PIN. For the admin row they are every cell except name, password, PIN and
        /// Remove. Row handles equal list indices because sorting, grouping and filtering are
        /// disabled on the view.
        /// </summary>
        private void gwUsers_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            bool lighterBackgroundColor = false;
            if (e.RowHandle == 1)
            {
                if (e.Column==colUser || e.Column == colPassword || e.Column == colPin)
                {
                    lighterBackgroundColor = true;
                }
            }
            if (e.RowHandle == 0 && e.Column != colUser && e.Column != colPassword && e.Column != colPin&&e.Column!=colRemove)
            {
                lighterBackgroundColor = true;
            }
            if (lighterBackgroundColor) e.Appearance.BackColor = Color.FromArgb(255, 0xE6, 0xE6, 0xE6);
        }

        /// <summary>
        /// Blocks editing of the guest's name, password and PIN, and of every admin permission
        /// cell. This keeps the admin's stored permissions unchanged from the grid.
        /// </summary>
        private void gwUsers_ShowingEditor(object sender, CancelEventArgs e)
        {
            bool disableEdit = false;
            if (gwUsers.FocusedRowHandle == 1)
            {
                if (gwUsers.FocusedColumn == colUser || gwUsers.FocusedColumn == colPassword || gwUsers.FocusedColumn == colPin)
                {
                    disableEdit = true;
                }
            }
            if (gwUsers.FocusedRowHandle == 0 && gwUsers.FocusedColumn != colUser && gwUsers.FocusedColumn != colPassword && gwUsers.FocusedColumn != colPin && gwUsers.FocusedColumn != colRemove)
            {
                disableEdit = true;
            }
            if (disableEdit) e.Cancel = true;
        }

        private void gwUsers_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (GUI) return;
            if (e.Column != colSelectAll) return;
            // Pushes the Toggle All value into the row while it changes, so the setter updates all
            // nine flags immediately instead of when the editor closes. This is skipped while rows
            // are being loaded.
            gwUsers.SetRowCellValue(e.RowHandle, e.Column, e.Value);
        }
        private void gwUsers_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {

        }

        /// <summary>
        /// Walks three parents up to the settings form and sets its DisconnectOnSend. If the
        /// control sits in a different hierarchy, the resulting exception is swallowed.
        /// </summary>
        public void ResetOnDisconnect()
        {
            try
            {
                (Parent.Parent.Parent as SettingFormUNI).DisconnectOnSend = true;
            }
            catch
            {

            }
        }

        private void riPin_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            try
            {
                // A PIN of 0 is shown as an empty cell. Values that are not uint make the cast
                // throw, which is ignored so their default text is kept.
                if (((uint)e.Value) == 0) e.DisplayText = "";
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Clears the focused row's name, PIN and password but keeps its permissions. The guest row
        /// cannot be cleared.
        /// </summary>
        private void bClear_Click(object sender, EventArgs e)
        {
            try
            {
                int i = gwUsers.FocusedRowHandle;

                if (i == 1) return;

                list[i].userName = "";
                list[i].pin = 0;
                list[i].password = "";
                gwUsers.RefreshData();
                // Clearing the admin row returns the panel to the create-admin form. SetFromGUI
                // then resets slot 0 instead of saving the grid.
                if (i == 0)
                {
                    for (int j = 0; j < 1; j++)
                    {
                        list[j].userName = "";
                        list[j].pin = 0;
                        list[j].password = "";
                    }
                    gwUsers.RefreshData();
                    bLoad.Enabled = true;
                    gcUsers.Visible = false;
                    gLoginAdmin.Visible = false;
                    gCreateAdmin.Visible = true;
                    gCreateAdmin.Dock = DockStyle.Fill;
                }
            }
            catch
            {
                
            }
        }

        private void bSwitch_Click(object sender, EventArgs e)
        {
            // Opens the authentication dialog modally so the user can log in again, for example as
            // admin.
            new AuthentificationForm(devM, "info").ShowDialog(this);
        }

        private void riPinS_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // Only checks that the text parses as uint. The mask allows up to ten digits, so
                // "9999999999" overflows and is replaced by "0", and so is an empty cell.
                Convert.ToUInt32((sender as TextEdit).Text);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                (sender as TextEdit).Text = "0";
            }
        }

        private void riPinS_Click(object sender, EventArgs e)
        {
            try
            {
                (sender as TextEdit).SelectAll();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Lets the user pick a .csv file and imports it through SetToGUIinternal. Cancelling
        /// changes nothing.
        /// </summary>
        private void bLoad_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog d = new OpenFileDialog();
            string mFileExt = "csv";
            d.AddExtension = true;
            d.DefaultExt = mFileExt;
            d.Filter = "*." + mFileExt + " | " + "*." + mFileExt;
            if (d.ShowDialog() == DialogResult.OK)
            {
                SetToGUIinternal(d.FileName);
            }
            d.Dispose();
        }
    }

}
