using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.GUILib.settings_forms.UNI;
using QUADETOR.Lib;
using QUADETOR.Structures;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Main archive settings (Archive group): the group's values in a name/value list, scalar
    /// values editable; an archive with harmonic-selection keys (HarU_n, HarI_n) shows them for
    /// voltage and current in a C_UNI_Comp_Harm each. The Install page tells it the connection type
    /// and the nominal frequency.
    /// </summary>
    public class C_UNI_MainArchive : AbstractSettingUniPanel
    {
        protected DataGridView grid;
        /// <summary>The harmonic selections, a caption per archive, then its U and I.</summary>
        protected FlowLayoutPanel harm;
        readonly List<C_UNI_Comp_Harm> harms = new List<C_UNI_Comp_Harm>();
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
            harm.Controls.Clear();
            harms.Clear();
            UniversalConfigs.InfoConfig conf = uni == null ? null : uni.GetConfBeIC(ic);
            if (conf == null)
                return;
            foreach (UniversalConfigs.InfoData d in conf.lDataInfo)
            {
                if (AddHarm(uni, conf, d.name))
                    continue;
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
            foreach (C_UNI_Comp_Harm h in harms)
                h.GetValue(uni, h.lName.Text == "U", (string)h.Tag, ic);
        }

        /// <summary>
        /// At the first HarU_n or HarI_n key of archive n, shows the archive's harmonic selection: a
        /// caption, then U and I for the keys it has. True for the keys the selection edits (HarU_,
        /// HarUc_, HarI_, HarIc_), which the list leaves out.
        /// </summary>
        bool AddHarm(UniversalConfigs uni, UniversalConfigs.InfoConfig conf, string name)
        {
            if (!name.StartsWith("HarU_") && !name.StartsWith("HarI_"))
                return name.StartsWith("HarUc_") || name.StartsWith("HarIc_");
            string n = name.Substring(5);
            if (harms.Exists(x => (string)x.Tag == n))
                return true;
            harm.Controls.Add(new LabelControl { Text = global::Resources.GlobalTR.Harmonics + " " + n, Margin = new Padding(5, 6, 3, 3) });
            foreach (string q in new[] { "U", "I" })
                if (conf.lDataInfo.Exists(x => x.name == "Har" + q + "_" + n))
                {
                    C_UNI_Comp_Harm h = new C_UNI_Comp_Harm { Tag = n };
                    h.lName.Text = q;
                    h.Setvalue(uni, q == "U", n, ic);
                    harm.Controls.Add(h);
                    harms.Add(h);
                }
            return true;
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
            harm = new FlowLayoutPanel();
            SuspendLayout();
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add("name", global::Resources.GlobalTR.Name);
            grid.Columns.Add("value", global::Resources.GlobalTR.Value);
            grid.Columns[0].ReadOnly = true;
            harm.Dock = DockStyle.Top;
            harm.FlowDirection = FlowDirection.TopDown;
            harm.AutoSize = true;
            Controls.Add(grid);
            Controls.Add(harm);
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
