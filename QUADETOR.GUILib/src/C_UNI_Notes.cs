using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// The device notebook: named texts kept in the General group's "Notebook2" value as
    /// alternating "key|value" fields. Other panels keep their extra settings here through
    /// devM.NotesGUI (GetValue/SetValue); the user sees and edits them in a table.
    /// </summary>
    public class C_UNI_Notes : AbstractSettingUniPanel
    {
        readonly List<KeyValuePair<string, string>> notes = new List<KeyValuePair<string, string>>();
        DataGridView grid;

        public C_UNI_Notes()
        {
            InitializeComponent();
        }

        public C_UNI_Notes(DeviceManager devM, UniversalConfigs uni)
        {
            this.devM = devM;
            this.uni = uni;
            InitializeComponent();
            ic = uni.GetConfIC("General");
            if (devM != null)
                devM.NotesGUI = this;
            Read(uni);
        }

        public override string GetName()
        {
            return global::Resources.GlobalTR.Notes;
        }

        /// <summary>The note's text, or def when there is none.</summary>
        public string GetValue(string key, string def)
        {
            foreach (var n in notes)
                if (n.Key == key)
                    return n.Value;
            return def;
        }

        /// <summary>Sets (or adds) a note, in the table too (the user's edits there stay); it reaches the device with the next SetFromGUI.</summary>
        public void SetValue(string key, string value)
        {
            int i = notes.FindIndex(n => n.Key == key);
            if (i >= 0)
                notes[i] = new KeyValuePair<string, string>(key, value);
            else
                notes.Add(new KeyValuePair<string, string>(key, value));
            foreach (DataGridViewRow r in grid.Rows)
                if (!r.IsNewRow && key.Equals(r.Cells[0].Value))
                {
                    r.Cells[1].Value = value;
                    return;
                }
            grid.Rows.Add(key, value);
        }

        void Read(UniversalConfigs uni)
        {
            notes.Clear();
            byte[] bs = uni.GetValueArray<byte[]>(ic, "Notebook2", null);
            if (bs == null)
                return;
            // A trailing unpaired key is dropped, as in the config summary.
            string[] ss = QUADETORConvert.BytesToString(bs).Split('|');
            for (int i = 0; i < ss.Length / 2; i++)
                notes.Add(new KeyValuePair<string, string>(ss[i * 2], ss[i * 2 + 1]));
        }

        void ShowNotes()
        {
            grid.Rows.Clear();
            foreach (var n in notes)
                grid.Rows.Add(n.Key, n.Value);
        }

        public override void SetToGUI(UniversalConfigs uni)
        {
            if (uni == null)
                return;
            Read(uni);
            ShowNotes();
        }

        /// <summary>
        /// Writes the table back as "key|value|..." into the stored length of Notebook2; text that
        /// does not fit is cut.
        /// </summary>
        public override void SetFromGUI(UniversalConfigs uni)
        {
            if (uni == null)
                return;
            notes.Clear();
            foreach (DataGridViewRow r in grid.Rows)
            {
                if (r.IsNewRow || r.Cells[0].Value == null || string.IsNullOrEmpty(r.Cells[0].Value.ToString()))
                    continue;
                notes.Add(new KeyValuePair<string, string>(r.Cells[0].Value.ToString(), r.Cells[1].Value == null ? "" : r.Cells[1].Value.ToString()));
            }
            byte[] old = uni.GetValueArray<byte[]>(ic, "Notebook2", null);
            if (old == null)
                return;
            string s = "";
            foreach (var n in notes)
                s += n.Key + "|" + n.Value + "|";
            byte[] bs = new byte[old.Length];
            QUADETORConvert.StringToBytes(s, bs);
            uni.SetValueArray<byte[]>(ic, "Notebook2", bs);
        }

        void InitializeComponent()
        {
            grid = new DataGridView();
            SuspendLayout();
            grid.Dock = DockStyle.Fill;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add("Key", "Name");
            grid.Columns.Add("Value", "Value");
            Controls.Add(grid);
            Name = "C_UNI_Notes";
            Size = new Size(500, 300);
            ResumeLayout(false);
        }
    }
}
