/*
 * Small WinForms windows built entirely in code for the tester: debug output, an about list,
 * sign-in and user dialogs, a status line, an identification panel, a multi-bar progress window
 * and an export chooser, plus shell shortcuts. The two user dialogs and the export chooser share
 * UserLoginForm.AddButtons for the same OK/Cancel row and dialog style. FormMultiProgress owns a
 * BackgroundWorker whose progress reports use the percentage as a bar index. The status and
 * identification panels take their text from the DeviceManager given to AsignDeviceManager at that
 * moment and show later changes only when called again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

namespace QUADETOR.GUILib
{
    /// <summary>Debug output of a test run, written into richTextBox1 by the tester.</summary>
    public class DebugInfoForm : XtraForm
    {
        /// <summary>
        /// Public so the tester can append output directly; ReadOnly stops the user from editing
        /// it.
        /// </summary>
        public RichTextBox richTextBox1;

        public DebugInfoForm()
        {
            richTextBox1 = new RichTextBox();
            richTextBox1.Dock = DockStyle.Fill;
            richTextBox1.ReadOnly = true;
            Controls.Add(richTextBox1);
            ClientSize = new Size(600, 400);
            Text = "Debug info";
        }
    }

    /// <summary>About window: the program icon and the names and versions of the given assemblies.</summary>
    public class AboutForm : XtraForm
    {
        /// <summary>Folder whose assemblies are listed beside the given ones.</summary>
        public string ReferenceTestPath;
        /// <summary>A type of the program; its assembly heads the list.</summary>
        public Type ReferenceType;

        readonly ListBox list;
        /// <summary>
        /// The list is filled in OnLoad, not in the constructor, so ReferenceType and
        /// ReferenceTestPath set after construction still take effect.
        /// </summary>
        readonly Assembly[] assemblies;

        public AboutForm(Icon icon, params Assembly[] assemblies)
        {
            // A null params array becomes empty, so OnLoad can loop without a check.
            this.assemblies = assemblies ?? new Assembly[0];
            Icon = icon;
            Text = "About";
            list = new ListBox();
            list.Dock = DockStyle.Fill;
            SimpleButton bOK = new SimpleButton() { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(list);
            Controls.Add(bOK);
            AcceptButton = bOK;
            ClientSize = new Size(460, 300);
        }

        /// <summary>
        /// Order of the list: ReferenceType's assembly first, then the given assemblies without
        /// nulls or repeats, then the DLLs in ReferenceTestPath whose "name version" text is not
        /// yet listed.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            List<Assembly> all = new List<Assembly>();
            if (ReferenceType != null)
                all.Add(ReferenceType.Assembly);
            foreach (Assembly a in assemblies)
                if (a != null && !all.Contains(a))
                    all.Add(a);
            foreach (Assembly a in all)
                list.Items.Add(a.GetName().Name + " " + a.GetName().Version);
            if (!string.IsNullOrEmpty(ReferenceTestPath) && System.IO.Directory.Exists(ReferenceTestPath))
                foreach (string f in System.IO.Directory.GetFiles(ReferenceTestPath, "*.dll"))
                {
                    // A file that is not a .NET assembly throws BadImageFormatException and is
                    // skipped; any other exception from the folder scan leaves the handler.
                    try
                    {
                        AssemblyName n = AssemblyName.GetAssemblyName(f);
                        string s = n.Name + " " + n.Version;
                        if (!list.Items.Contains(s))
                            list.Items.Add(s);
                    }
                    catch (BadImageFormatException)
                    {
                    }
                }
        }
    }

    /// <summary>Desktop shortcuts that start the program on a device (its address as command line).</summary>
    public static class ShortCut
    {
        /// <summary>Starts dragging the device: a drop on the source's DragDrop handler makes the shortcut.</summary>
        public static void DoDragDeviceShortCut(DeviceUrl url, string description, CIdentification ident, Control source)
        {
            // With no url or no source control, nothing is dragged.
            if (url == null || source == null)
                return;
            DataObject d = new DataObject();
            d.SetData(DataFormats.Text, url.ToString());
            // The payload is the url as plain text, so whatever handles the drop receives the
            // device address as a string; DoDragDrop returns only when the drag ends.
            source.DoDragDrop(d, DragDropEffects.Copy | DragDropEffects.Link);
        }

        /// <summary>
        /// Writes a shortcut file that starts this program with arguments, through the Windows
        /// shell; where there is no shell (not Windows) no file is written.
        /// </summary>
        public static void CreateShortcut(string fileName, string description, string arguments, CIdentification ident)
        {
            // The ProgID lookup gives null where the scripting shell is not registered, and the
            // method then returns without writing a file.
            Type shellType = Type.GetTypeFromProgID("WScript.Shell");
            if (shellType == null)
                return;
            object shell = Activator.CreateInstance(shellType);
            // All calls are late-bound through InvokeMember: CreateShortcut only makes the
            // shortcut object, the property sets fill it in, and nothing is on disk until Save
            // runs last.
            object lnk = shellType.InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null, shell, new object[] { fileName });
            Type t = lnk.GetType();
            t.InvokeMember("TargetPath", BindingFlags.SetProperty, null, lnk, new object[] { Application.ExecutablePath });
            t.InvokeMember("Arguments", BindingFlags.SetProperty, null, lnk, new object[] { arguments ?? "" });
            t.InvokeMember("Description", BindingFlags.SetProperty, null, lnk, new object[] { description ?? "" });
            // The working directory is the executable's folder, so relative paths in the program
            // resolve as when started from there.
            t.InvokeMember("WorkingDirectory", BindingFlags.SetProperty, null, lnk, new object[] { System.IO.Path.GetDirectoryName(Application.ExecutablePath) });
            t.InvokeMember("Save", BindingFlags.InvokeMethod, null, lnk, null);
        }
    }

    /// <summary>Sign-in: user name (or one of the known user names) and password.</summary>
    public class UserLoginForm : XtraForm
    {
        readonly ComboBox cbUser;
        readonly TextBox tPassword;

        public UserLoginForm(string user, string password, string server, string[] userNames)
        {
            // The server name is appended to the title only when one is given.
            Text = string.IsNullOrEmpty(server) ? global::Resources.GlobalTR.Login : global::Resources.GlobalTR.Login + " - " + server;
            cbUser = new ComboBox() { Location = new Point(110, 12), Width = 200 };
            if (userNames != null)
                cbUser.Items.AddRange(userNames);
            // The user name comes first from user, then from the first known name, then is left
            // empty; an empty but non-null user stays empty.
            cbUser.Text = user ?? (userNames != null && userNames.Length > 0 ? userNames[0] : "");
            tPassword = new TextBox() { Location = new Point(110, 42), Width = 200, UseSystemPasswordChar = true, Text = password ?? "" };
            Controls.Add(new Label() { Text = global::Resources.GlobalTR.User, Location = new Point(12, 15), Width = 95 });
            Controls.Add(new Label() { Text = global::Resources.GlobalTR.Password, Location = new Point(12, 45), Width = 95 });
            Controls.Add(cbUser);
            Controls.Add(tPassword);
            AddButtons(this, 80);
            ClientSize = new Size(330, 116);
        }

        public string UserId { get { return cbUser.Text; } }
        public string Password { get { return tPassword.Text; } }

        /// <summary>
        /// Places OK at x 150 and Cancel at x 235 on row y. It makes them the Accept and Cancel
        /// buttons, so Enter and Esc close the dialog with that result. It also fixes the border
        /// and centres the dialog on its parent; callers pass a y just below their last field.
        /// </summary>
        internal static void AddButtons(Form f, int y)
        {
            SimpleButton bOK = new SimpleButton() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, y) };
            SimpleButton bCancel = new SimpleButton() { Text = global::Resources.GlobalTR.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(235, y) };
            f.Controls.Add(bOK);
            f.Controls.Add(bCancel);
            f.AcceptButton = bOK;
            f.CancelButton = bCancel;
            f.FormBorderStyle = FormBorderStyle.FixedDialog;
            f.StartPosition = FormStartPosition.CenterParent;
        }
    }

    /// <summary>
    /// A new user, or a new password (changePassword: the name is the signed-in user's and only
    /// the password is asked); OK only when both password entries match.
    /// </summary>
    public class UserCreateForm : XtraForm
    {
        readonly TextBox tUser, tPassword, tPassword2;

        /// <summary>
        /// Starts with an empty, editable name; changePassword only picks the title here.
        /// </summary>
        public UserCreateForm(bool changePassword) : this(null, null, changePassword, false, null)
        {
        }

        public UserCreateForm(string user, string password, bool changePassword, bool readOnlyUser, object owner)
        {
            Text = changePassword ? global::Resources.GlobalTR.Password : global::Resources.GlobalTR.User;
            tUser = new TextBox() { Location = new Point(110, 12), Width = 200, Text = user ?? "", ReadOnly = readOnlyUser };
            tPassword = new TextBox() { Location = new Point(110, 42), Width = 200, UseSystemPasswordChar = true, Text = password ?? "" };
            // Both password boxes start with the same text, so leaving a given password unchanged
            // passes the match check.
            tPassword2 = new TextBox() { Location = new Point(110, 72), Width = 200, UseSystemPasswordChar = true, Text = password ?? "" };
            Controls.Add(new Label() { Text = global::Resources.GlobalTR.User, Location = new Point(12, 15), Width = 95 });
            Controls.Add(new Label() { Text = global::Resources.GlobalTR.Password, Location = new Point(12, 45), Width = 95 });
            Controls.Add(new Label() { Text = global::Resources.GlobalTR.Password, Location = new Point(12, 75), Width = 95 });
            Controls.Add(tUser);
            Controls.Add(tPassword);
            Controls.Add(tPassword2);
            UserLoginForm.AddButtons(this, 110);
            ClientSize = new Size(330, 146);
        }

        public string UserId { get { return tUser.Text; } }
        public string Password { get { return tPassword.Text; } }

        /// <summary>
        /// Only an OK close is checked; Cancel or the close box always closes.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && tPassword.Text != tPassword2.Text)
            {
                AdvancedMessageBox.Show(this, global::Resources.GlobalTR.BadUserNameOrPassword, global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                // Cancelling the close keeps the dialog open so the user can retype the passwords.
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }
    }

    /// <summary>Status line of the tester: the device's address and identification.</summary>
    public class StatusBarManaged : XtraUserControl
    {
        readonly StatusStrip strip;
        readonly ToolStripStatusLabel lUrl, lIdent;
        DeviceManager devM;

        public StatusBarManaged()
        {
            strip = new StatusStrip();
            lUrl = new ToolStripStatusLabel();
            lIdent = new ToolStripStatusLabel();
            strip.Items.Add(lUrl);
            strip.Items.Add(lIdent);
            strip.Dock = DockStyle.Fill;
            Controls.Add(strip);
            Height = 24;
        }

        public void AsignDeviceManager(DeviceManager devM)
        {
            this.devM = devM;
            // Each label is empty when devM or the value it shows is null.
            lUrl.Text = devM != null && devM.deviceUrl != null ? devM.deviceUrl.ToString() : "";
            lIdent.Text = devM != null && devM.ident != null ? devM.ident.ToString() : "";
        }
    }

    /// <summary>The identification of the connected device, its values by name.</summary>
    public class IdentifyPanelManaged : XtraUserControl
    {
        DeviceManager devM;

        public void AsignDeviceManager(DeviceManager devM)
        {
            this.devM = devM;
            // The previous grid is removed on every call, so a null devM or ident leaves the panel
            // empty.
            Controls.Clear();
            if (devM == null || devM.ident == null)
                return;
            SettingFormManaged.StructureGrid grid = new SettingFormManaged.StructureGrid(devM.ident, false);
            grid.Dock = DockStyle.Fill;
            Controls.Add(grid);
        }
    }

    /// <summary>
    /// Progress of a long work run by bw: one bar per caption; the work reports with the bar's
    /// index as percentage and a DownloadProgressSummary (or a text) as state.
    /// </summary>
    public class FormMultiProgress : XtraForm
    {
        public BackgroundWorker bw;
        readonly ProgressBarControl[] bars;
        readonly LabelControl[] labels;

        /// <summary>
        /// One label and bar per caption, 48 px apart, with the Cancel button and window height
        /// growing to match. For two captions, Cancel sits at y 112 and the client height is 148.
        /// The constructor does not start the worker; the caller runs bw.
        /// </summary>
        public FormMultiProgress(string title, DoWorkEventHandler work, params string[] captions)
        {
            Text = title;
            captions = captions ?? new string[0];
            bars = new ProgressBarControl[captions.Length];
            labels = new LabelControl[captions.Length];
            for (int i = 0; i < captions.Length; i++)
            {
                labels[i] = new LabelControl() { Text = captions[i], Location = new Point(12, 12 + i * 48), AutoSize = true };
                bars[i] = new ProgressBarControl() { Location = new Point(12, 30 + i * 48), Width = 400 };
                Controls.Add(labels[i]);
                Controls.Add(bars[i]);
            }
            SimpleButton bCancel = new SimpleButton() { Text = global::Resources.GlobalTR.Cancel, Location = new Point(332, 16 + captions.Length * 48) };
            // CancelAsync only raises CancellationPending, so the work must check it to stop; the
            // window closes only when RunWorkerCompleted fires.
            bCancel.Click += delegate { bw.CancelAsync(); };
            Controls.Add(bCancel);
            ClientSize = new Size(424, 52 + captions.Length * 48);

            bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += work;
            bw.ProgressChanged += bw_ProgressChanged;
            // The window closes on any completion: finished, cancelled or failed.
            bw.RunWorkerCompleted += delegate { Close(); };
        }

        void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int i = e.ProgressPercentage;
            // The percentage is read as a bar index, so any value outside 0..bars.Length-1 is
            // ignored.
            if (i < 0 || i >= bars.Length)
                return;
            DownloadProgressSummary d = e.UserState as DownloadProgressSummary;
            if (d != null)
            {
                // The maximum is kept at least 1 and the position is held between 0 and it. With 0
                // operations the maximum is 1; with 5 completed of 3 the position is 3.
                bars[i].Properties.Maximum = (int)Math.Min(int.MaxValue, Math.Max(1, d.OperationCount));
                bars[i].Position = Math.Min(bars[i].Properties.Maximum, Math.Max(0, d.OperationsCompleted));
            }
            else if (e.UserState is string)
                labels[i].Text = (string)e.UserState;
        }
    }

    /// <summary>
    /// Choice of the time range to export (between the limits given), or, for clustered data,
    /// of the main-archive quantities (arcConfig). OK takes the choice.
    /// </summary>
    public class PanelExportMain : XtraForm
    {
        /// <summary>Quantities of the main archive to export.</summary>
        public QUADETOR.Structures.QuadetorStructure arcConfig = new SmpArcConfig();
        public DateTime startTime;
        public DateTime endTime;

        readonly DateTimePicker dtFrom, dtTo;
        readonly Panel pQuantities;

        public PanelExportMain() : this(global::Resources.GlobalTR.Export)
        {
        }

        public PanelExportMain(string caption)
        {
            Text = caption;
            dtFrom = new DateTimePicker() { Location = new Point(12, 12), Width = 200, Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss" };
            dtTo = new DateTimePicker() { Location = new Point(230, 12), Width = 200, Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss" };
            pQuantities = new Panel() { Location = new Point(12, 44), Size = new Size(418, 300) };
            Controls.Add(dtFrom);
            Controls.Add(dtTo);
            Controls.Add(pQuantities);
            UserLoginForm.AddButtons(this, 352);
            ClientSize = new Size(444, 388);
        }

        /// <summary>
        /// cluster: the quantities are chosen, else the range sel within limits (local times).
        /// </summary>
        public DialogResult ShowDialog(bool cluster, DateRange sel, DateRange limits, IWin32Window owner)
        {
            // Either the date pickers or the quantities grid is visible, never both.
            dtFrom.Visible = dtTo.Visible = !cluster;
            pQuantities.Visible = cluster;
            pQuantities.Controls.Clear();
            if (cluster && arcConfig != null)
            {
                SettingFormManaged.StructureGrid grid = new SettingFormManaged.StructureGrid(arcConfig, true);
                grid.Dock = DockStyle.Fill;
                // Each cell change calls Apply at once instead of waiting for OK.
                grid.CellValueChanged += delegate { grid.Apply(); };
                pQuantities.Controls.Add(grid);
            }
            if (limits != null)
            {
                // Limits are first brought inside the picker's own supported range, because values
                // outside it make the picker throw.
                dtFrom.MinDate = dtTo.MinDate = Clamp(limits.DateMin);
                dtFrom.MaxDate = dtTo.MaxDate = Clamp(limits.DateMax);
            }
            // Without a selection the whole limit range is offered. Each end is pulled inside
            // MinDate..MaxDate, so a selection starting before the limits starts at the lower
            // limit.
            DateRange r = sel ?? limits;
            if (r != null)
            {
                dtFrom.Value = Clamp(r.DateMin < dtFrom.MinDate ? dtFrom.MinDate : r.DateMin > dtFrom.MaxDate ? dtFrom.MaxDate : r.DateMin);
                dtTo.Value = Clamp(r.DateMax < dtTo.MinDate ? dtTo.MinDate : r.DateMax > dtTo.MaxDate ? dtTo.MaxDate : r.DateMax);
            }
            DialogResult res = ShowDialog(owner);
            // Both times are set even when the dialog is cancelled; only res tells whether to use
            // them.
            startTime = dtFrom.Value;
            endTime = dtTo.Value;
            return res;
        }

        /// <summary>
        /// Brings a time inside DateTimePicker.MinimumDateTime..MaximumDateTime, e.g.
        /// DateTime.MinValue becomes MinimumDateTime.
        /// </summary>
        static DateTime Clamp(DateTime t)
        {
            if (t < DateTimePicker.MinimumDateTime) return DateTimePicker.MinimumDateTime;
            if (t > DateTimePicker.MaximumDateTime) return DateTimePicker.MaximumDateTime;
            return t;
        }
    }
}
