using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using QUADETOR.Lib;
using QUADETOR.Structures;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Main archive settings (Archive group): the group's values in a name/value list, scalar
    /// values editable. The Install page tells it the connection type and the nominal frequency.
    /// </summary>
    public class C_UNI_MainArchive : AbstractSettingUniPanel
    {
        protected DataGridView grid;
        protected string group;
        /// <summary>Connection type (icbMeasureMethod) and whether the nominal frequency is 60 Hz.</summary>
        public int cType = -1;
        public bool Hz60;

        public C_UNI_MainArchive() : this("Archive")
        {
        }

        protected C_UNI_MainArchive(string group)
        {
            this.group = group;
            InitializeComponent();
        }

        public C_UNI_MainArchive(DeviceManager devM, UniversalConfigs uni) : this()
        {
            this.devM = devM;
            this.uni = uni;
            ic = uni.GetConfIC(group);
        }

        public override string GetName()
        {
            return global::Resources.GlobalTR.Archive;
        }

        public void SetByCtype(int p)
        {
            cType = p;
        }

        public void SetHz60(bool hz60)
        {
            Hz60 = hz60;
        }

        public override void SetToGUI(UniversalConfigs uni)
        {
            grid.Rows.Clear();
            UniversalConfigs.InfoConfig conf = uni == null ? null : uni.GetConfBeIC(ic);
            if (conf == null)
                return;
            foreach (UniversalConfigs.InfoData d in conf.lDataInfo)
            {
                int r = grid.Rows.Add(d.name, d.val is Array ? string.Join(" ", ToStrings((Array)d.val)) : Convert.ToString(d.val, CultureInfo.InvariantCulture));
                grid.Rows[r].Tag = d;
                grid.Rows[r].ReadOnly = d.val == null || d.val is Array;
            }
        }

        public override void SetFromGUI(UniversalConfigs uni)
        {
            UniversalConfigs.InfoConfig conf = uni == null ? null : uni.GetConfBeIC(ic);
            if (conf == null)
                return;
            foreach (DataGridViewRow row in grid.Rows)
            {
                UniversalConfigs.InfoData shown = row.Tag as UniversalConfigs.InfoData;
                if (shown == null || row.ReadOnly)
                    continue;
                UniversalConfigs.InfoData d = conf.lDataInfo.Find(x => x.name == shown.name);
                if (d == null || d.val == null)
                    continue;
                try
                {
                    object v = Convert.ChangeType(Convert.ToString(row.Cells[1].Value), d.val.GetType(), CultureInfo.InvariantCulture);
                    if (!v.Equals(d.val))
                    {
                        d.val = v;
                        conf.Changed = true;
                    }
                }
                catch (Exception ex)
                {
                    log.Debug(d.name, ex);
                }
            }
        }

        static string[] ToStrings(Array a)
        {
            string[] s = new string[a.Length];
            for (int i = 0; i < a.Length; i++)
                s[i] = Convert.ToString(a.GetValue(i), CultureInfo.InvariantCulture);
            return s;
        }

        void InitializeComponent()
        {
            grid = new DataGridView();
            SuspendLayout();
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add("name", global::Resources.GlobalTR.Name);
            grid.Columns.Add("value", global::Resources.GlobalTR.Value);
            grid.Columns[0].ReadOnly = true;
            Controls.Add(grid);
            Name = GetType().Name;
            Size = new Size(600, 400);
            ResumeLayout(false);
        }
    }

    /// <summary>Electricity-meter settings (Elmeter group), shown like the archive settings.</summary>
    public class C_UNI_Jaltaro : C_UNI_MainArchive
    {
        /// <summary>Four-wire connection with the fourth voltage input (p4).</summary>
        public bool p4;

        public C_UNI_Jaltaro() : base("Elmeter")
        {
        }

        public C_UNI_Jaltaro(DeviceManager devM, UniversalConfigs uni) : this()
        {
            this.devM = devM;
            this.uni = uni;
            ic = uni.GetConfIC(group);
        }

        public override string GetName()
        {
            return global::Resources.GlobalTR.Elmeter;
        }

        public void SetByCtype(int p, bool p4)
        {
            SetByCtype(p);
            this.p4 = p4;
        }
    }
}
