/*
 * Lists settings structures in tabs, one per structure. Each tab holds either a grid showing the
 * structure's simple public fields and properties as name and text value, or a PQ settings panel.
 * The constructor taking a device reads the structure types of the chosen part from DeviceManager
 * and opens modally; stored settings come through Create or the PQ constructor. OK first copies
 * every tab's edits into its object. Then, only with a device, it writes each structure back and
 * stops at the first failure.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Settings of a classic (non-universal) device or of stored settings: one tab per settings
    /// structure, its values listed by name and edited in place. With a device, the structures are
    /// read from it when the window opens and written back by OK.
    /// </summary>
    public class SettingFormManaged : XtraForm
    {
        /// <summary>Which settings are shown.</summary>
        public enum EConfig { ALL, CONFIG, METERING, INOUT, FACTORY, RADIO, PQinstall }

        /// <summary>The panel on the first tab (SmpPqSettingsPanel for EConfig.PQinstall).</summary>
        public Control aP;
        /// <summary>
        /// Null unless built from a device; without one, OK edits the objects without writing
        /// anything.
        /// </summary>
        DeviceManager devM;
        /// <summary>
        /// Structures shown in grids, in tab order; OK writes them to the device in this order.
        /// </summary>
        List<QuadetorStructure> structures = new List<QuadetorStructure>();
        XtraTabControl tabs;
        SimpleButton bOK;

        /// <summary>The structures of each part, read from a device.</summary>
        static Type[] TypesOf(EConfig cfg)
        {
            // Every part not listed here, ALL included, takes the six general structures of the
            // default branch.
            switch (cfg)
            {
                case EConfig.CONFIG: return new[] { typeof(SmpConfig) };
                case EConfig.METERING: return new[] { typeof(SmpInstallConfig), typeof(SmpElectricityMeterConfig) };
                case EConfig.INOUT: return new[] { typeof(SmpInputConfig), typeof(SmpOutputConfig) };
                case EConfig.RADIO: return new[] { typeof(SmpModemInitString) };
                case EConfig.FACTORY: return new[] { typeof(SmpConfig), typeof(SmpInstallConfig) };
                case EConfig.PQinstall: return new[] { typeof(SmpPqSettings) };
                default: return new[] { typeof(SmpConfig), typeof(SmpInstallConfig), typeof(SmpArcConfig), typeof(SmpInputConfig), typeof(SmpOutputConfig), typeof(SmpElectricityMeterConfig) };
            }
        }

        /// <summary>
        /// Builds only the empty tabs and buttons; the public constructors and Create add the
        /// pages.
        /// </summary>
        SettingFormManaged()
        {
            InitializeComponent();
        }

        /// <summary>Reads part cfg of the device's settings and shows them; OK writes them back.</summary>
        public SettingFormManaged(EConfig cfg, DeviceManager devM) : this()
        {
            this.devM = devM;
            Text = cfg.ToString();
            foreach (Type t in TypesOf(cfg))
            {
                QuadetorStructure s = null;
                // A failed read is logged, and that structure gets no tab, just like a null
                // result.
                try
                {
                    s = devM.GetData(t);
                }
                catch (Exception ex)
                {
                    Zapamatuj.LogException(ex);
                }
                if (s != null)
                    AddStructure(s, true);
            }
            // Modal: ENVIS.Daq's -CFG start closes its main window right after this call and ends with the window.
            ShowDialog();
        }

        /// <summary>Stored PQ settings (EConfig.PQinstall) in a SmpPqSettingsPanel; editable: OK allowed.</summary>
        public SettingFormManaged(EConfig cfg, bool fromDevice, SmpPqSettings pqConf, object db) : this()
        {
            Text = cfg.ToString();
            // A null pqConf gives the panel default settings; no device is set, so OK only applies
            // the panel.
            SmpPqSettingsPanel p = new SmpPqSettingsPanel(pqConf);
            AddPage(p, typeof(SmpPqSettings).Name);
        }

        /// <summary>A stored configuration (config) and the structures beside it, shown read only unless editable.</summary>
        public static SettingFormManaged Create(QuadetorStructure config, object identify, bool editable, QuadetorStructure[] other)
        {
            // config must not be null, since its type names the window; null entries of other are
            // skipped.
            SettingFormManaged f = new SettingFormManaged();
            f.Text = config.GetType().Name;
            f.AddStructure(config, editable);
            if (other != null)
                foreach (QuadetorStructure s in other)
                    if (s != null)
                        f.AddStructure(s, editable);
            // Without editable, every row is read only and OK cannot be pressed.
            f.bOK.Enabled = editable;
            return f;
        }

        void AddStructure(QuadetorStructure s, bool editable)
        {
            // Kept beside the grid so OK can write the edited object to the device.
            structures.Add(s);
            AddPage(new StructureGrid(s, editable), s.GetType().Name);
        }

        void AddPage(Control c, string text)
        {
            XtraTabPage page = new XtraTabPage();
            page.Text = text;
            c.Dock = DockStyle.Fill;
            page.Controls.Add(c);
            tabs.TabPages.Add(page);
            // Only the first page added sets aP.
            if (aP == null)
                aP = c;
        }

        void bOK_Click(object sender, EventArgs e)
        {
            // All edits reach their objects before any device write.
            foreach (XtraTabPage page in tabs.TabPages)
                foreach (Control c in page.Controls)
                    if (c is StructureGrid)
                        ((StructureGrid)c).Apply();
                    else if (c is SmpPqSettingsPanel)
                        ((SmpPqSettingsPanel)c).Apply();
            // SetData runs per structure; at the first false the window stays open, and the
            // structures before it are already written.
            if (devM != null)
                foreach (QuadetorStructure s in structures)
                    if (!devM.SetData(s))
                    {
                        AdvancedMessageBox.Show(global::Resources.GlobalTR.OperationFail, global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        return;
                    }
            DialogResult = DialogResult.OK;
            // A modal window closes by DialogResult; a modeless one needs Close.
            if (!Modal)
                Close();
        }

        /// <summary>
        /// OK has no DialogResult, so it closes the window only when bOK_Click succeeds.
        /// </summary>
        void InitializeComponent()
        {
            tabs = new XtraTabControl();
            bOK = new SimpleButton();
            SimpleButton bCancel = new SimpleButton();
            PanelControl buttons = new PanelControl();
            SuspendLayout();
            tabs.Dock = DockStyle.Fill;
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            bOK.Text = "OK";
            bOK.Location = new Point(8, 6);
            bOK.Click += bOK_Click;
            bCancel.Text = global::Resources.GlobalTR.Cancel;
            bCancel.Location = new Point(96, 6);
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Click += delegate { if (!Modal) Close(); };
            buttons.Controls.Add(bOK);
            buttons.Controls.Add(bCancel);
            Controls.Add(tabs);
            Controls.Add(buttons);
            CancelButton = bCancel;
            ClientSize = new Size(620, 520);
            Name = "SettingFormManaged";
            ResumeLayout(false);
        }

        /// <summary>The public values (fields and properties) of a structure by name; numbers, texts and flags can be edited.</summary>
        public class StructureGrid : DataGridView
        {
            /// <summary>
            /// The object whose members the rows show; each row's Tag holds its FieldInfo or
            /// PropertyInfo for Apply.
            /// </summary>
            readonly object target;

            public StructureGrid(object target, bool editable)
            {
                this.target = target;
                AllowUserToAddRows = false;
                AllowUserToDeleteRows = false;
                RowHeadersVisible = false;
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                Columns.Add("name", global::Resources.GlobalTR.Name);
                Columns.Add("value", global::Resources.GlobalTR.Value);
                Columns[0].ReadOnly = true;
                Type t = target.GetType();
                // Public instance members only. Fields are kept when declared on the type itself
                // or on a QuadetorStructure subclass; properties are kept only when declared on
                // the type itself and taking no index.
                foreach (MemberInfo m in t.GetMembers(BindingFlags.Public | BindingFlags.Instance))
                {
                    Type mt;
                    object v;
                    bool writable;
                    if (m is FieldInfo)
                    {
                        FieldInfo f = (FieldInfo)m;
                        if (f.DeclaringType != t && !f.DeclaringType.IsSubclassOf(typeof(QuadetorStructure)))
                            continue;
                        mt = f.FieldType;
                        v = f.GetValue(target);
                        // A readonly field gets a read-only row.
                        writable = !f.IsInitOnly;
                    }
                    else if (m is PropertyInfo && ((PropertyInfo)m).GetIndexParameters().Length == 0 && ((PropertyInfo)m).CanRead)
                    {
                        PropertyInfo p = (PropertyInfo)m;
                        if (p.DeclaringType != t)
                            continue;
                        mt = p.PropertyType;
                        v = p.GetValue(target, null);
                        writable = p.CanWrite;
                    }
                    else
                        continue;
                    // Only primitives, enums, strings, decimals and dates get a row; arrays and
                    // nested objects are skipped.
                    if (!(mt.IsPrimitive || mt.IsEnum || mt == typeof(string) || mt == typeof(decimal) || mt == typeof(DateTime)))
                        continue;
                    // Values are shown with the current culture, which Apply also parses with, so
                    // e.g. 1.5 reads 1,5 under a comma-decimal culture both ways.
                    int r = Rows.Add(m.Name, Convert.ToString(v, CultureInfo.CurrentCulture));
                    Rows[r].Tag = m;
                    // A row is editable only when both the grid and the member allow writing.
                    Rows[r].ReadOnly = !editable || !writable;
                }
            }

            /// <summary>Writes the edited values back; values that do not convert are left as they were.</summary>
            public void Apply()
            {
                foreach (DataGridViewRow row in Rows)
                {
                    // Read-only rows are never written back, so readonly members and non-editable
                    // grids are left alone.
                    if (row.ReadOnly)
                        continue;
                    MemberInfo m = row.Tag as MemberInfo;
                    Type mt = m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
                    try
                    {
                        string s = Convert.ToString(row.Cells[1].Value);
                        // Enums parse by member name or number, and other types convert from the
                        // cell text; a failure drops only that row's value.
                        object v = mt.IsEnum ? Enum.Parse(mt, s) : Convert.ChangeType(s, mt, CultureInfo.CurrentCulture);
                        if (m is FieldInfo)
                            ((FieldInfo)m).SetValue(target, v);
                        else
                            ((PropertyInfo)m).SetValue(target, v, null);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }

    /// <summary>PQ evaluation settings (SmpPqSettings): the values by name, the nominal voltage first.</summary>
    public class SmpPqSettingsPanel : XtraUserControl
    {
        public SmpPqSettings pqSettings;
        SettingFormManaged.StructureGrid grid;

        public SmpPqSettingsPanel(SmpPqSettings pqSettings)
        {
            // Null gives a new default object, so the grid always has a target.
            this.pqSettings = pqSettings ?? new SmpPqSettings();
            grid = new SettingFormManaged.StructureGrid(this.pqSettings, true);
            grid.Dock = DockStyle.Fill;
            // Every cell change is applied at once, so pqSettings stays current without an
            // explicit Apply.
            grid.CellValueChanged += delegate { grid.Apply(); };
            Controls.Add(grid);
        }

        /// <summary>Stored or device PQ settings of the device ident; ReadOnly: shown only.</summary>
        public SmpPqSettingsPanel(SmpIdentify ident, SmpPqSettings pqSettings, bool ReadOnly) : this(pqSettings)
        {
            // Read only makes the whole grid uneditable.
            if (ReadOnly)
                grid.ReadOnly = true;
        }

        /// <summary>Shows PQ settings loaded from a file in place of the shown ones.</summary>
        public void IO_ContoGUI(ConfigManager con)
        {
            if (con == null)
                return;
            foreach (QuadetorStructure s in con.con)
                if (s is SmpPqSettings)
                {
                    // A new grid is built for the loaded object and keeps the old grid's read-only
                    // state; with several SmpPqSettings in con, the last one stays shown.
                    bool ro = grid.ReadOnly;
                    Controls.Remove(grid);
                    pqSettings = (SmpPqSettings)s;
                    grid = new SettingFormManaged.StructureGrid(pqSettings, !ro);
                    grid.Dock = DockStyle.Fill;
                    grid.CellValueChanged += delegate { grid.Apply(); };
                    Controls.Add(grid);
                }
        }

        /// <summary>Brings the nominal voltage (NomU) row into view and selects it.</summary>
        public void ShowNomU()
        {
            // Finds the row by the text of its name column; without a NomU row nothing changes.
            foreach (DataGridViewRow row in grid.Rows)
                if (Convert.ToString(row.Cells[0].Value) == "NomU")
                {
                    grid.CurrentCell = row.Cells[1];
                    break;
                }
        }

        public void Apply()
        {
            // Repeats what each cell change already applied.
            grid.Apply();
        }
    }
}
