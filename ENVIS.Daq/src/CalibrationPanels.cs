// The three panels of the calibration form: the identification box, the calibrator's manual output and the H7 channel table.
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.Calibrators;
using QUADETOR.Structures.SMP;

namespace ENVIS.Daq
{
    /// <summary>
    /// The identification a constants table is read with ("Read from Device/File") or set with ("Set to Device/File"):
    /// the record's values by name beside those of its device type, editable. ident keeps a copy of what it is given
    /// and gives it back with the edits applied.
    /// </summary>
    public class CreateIdentifyPanel : XtraUserControl
    {
        private SmpIdentify _ident;
        private SettingFormManaged.StructureGrid gIdent;
        private SettingFormManaged.StructureGrid gType;

        public SmpIdentify ident
        {
            get
            {
                if (_ident == null)
                    return null;
                gIdent.EndEdit();
                gType.EndEdit();
                gIdent.Apply();
                gType.Apply();
                // The device-type flags follow the numbers as edited.
                _ident.Identifycation.SetByIdent(_ident);
                return _ident;
            }
            set
            {
                _ident = value == null ? null : value.Clone();
                while (Controls.Count > 0)
                    Controls[0].Dispose();
                if (_ident == null)
                    return;
                gIdent = new SettingFormManaged.StructureGrid(_ident, true) { Dock = DockStyle.Left, Width = Width / 2 };
                gType = new SettingFormManaged.StructureGrid(_ident.Identifycation, true) { Dock = DockStyle.Fill };
                Controls.Add(gType);
                Controls.Add(gIdent);
            }
        }
    }

    /// <summary>
    /// The calibrator's output set by hand: frequency, voltage, current and phase go to the connected calibrator
    /// (CalibratorsBasic, as the calibration steps send them); Off puts it to standby.
    /// </summary>
    public class KalibratorPanel : XtraUserControl
    {
        private readonly TextEdit tF, tU, tI, tFi;
        private readonly LabelControl lState;

        public KalibratorPanel()
        {
            tF = AddValue("f [Hz]", "50", 8);
            tU = AddValue("U [V]", "230", 34);
            tI = AddValue("I [A]", "5", 60);
            tFi = AddValue("Fi [°]", "0", 86);
            SimpleButton bOn = new SimpleButton() { Text = "Set", Location = new Point(8, 116), Size = new Size(60, 23) };
            SimpleButton bOff = new SimpleButton() { Text = "Off", Location = new Point(74, 116), Size = new Size(60, 23) };
            SimpleButton bAC = new SimpleButton() { Text = "AC", Location = new Point(8, 145), Size = new Size(60, 23) };
            SimpleButton bDC = new SimpleButton() { Text = "DC", Location = new Point(74, 145), Size = new Size(60, 23) };
            lState = new LabelControl() { Location = new Point(8, 178), AutoSize = true };
            bOn.Click += delegate
            {
                CalibratorsBasic.SetValues(Zapamatuj.ToFloat(tF.Text), Zapamatuj.ToFloat(tU.Text), Zapamatuj.ToFloat(tI.Text), Zapamatuj.ToFloat(tFi.Text));
                ShowState();
            };
            bOff.Click += delegate { CalibratorsBasic.Vypni(); ShowState(); };
            bAC.Click += delegate { CalibratorsBasic.SetAC(); ShowState(); };
            bDC.Click += delegate { CalibratorsBasic.SetDC(); ShowState(); };
            Controls.AddRange(new Control[] { bOn, bOff, bAC, bDC, lState });
            ShowState();
        }

        private TextEdit AddValue(string caption, string value, int y)
        {
            Controls.Add(new LabelControl() { Text = caption, Location = new Point(8, y + 3), AutoSize = true });
            TextEdit t = new TextEdit() { EditValue = value, Location = new Point(74, y), Size = new Size(80, 20) };
            Controls.Add(t);
            return t;
        }

        private void ShowState()
        {
            lState.Text = CalibratorsBasic.Globls.connected ? CalibratorsBasic.Globls.TypKalibratoru.ToString() : "Calibrator not connected";
        }
    }

    /// <summary>
    /// The channel table of H7/H10 constants (UniversalConstants.M_H7): one row per channel, its type as text and
    /// its coefficients, which are edited in place. RefreshChannelsData shows Const's table again.
    /// </summary>
    public class PanelCalibTableManager : XtraUserControl
    {
        private static readonly FieldInfo[] values = Array.FindAll(typeof(H7_Channel).GetFields(BindingFlags.Public | BindingFlags.Instance),
            f => f.Name != "Type" && (f.FieldType == typeof(float) || f.FieldType == typeof(uint)));
        private readonly DataGridView grid;

        public object Const { get; set; }

        public PanelCalibTableManager()
        {
            grid = new DataGridView() { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
            grid.Columns.Add("Type", "Type");
            grid.Columns[0].ReadOnly = true;
            foreach (FieldInfo f in values)
                grid.Columns.Add(f.Name, f.Name);
            grid.CellEndEdit += grid_CellEndEdit;
            Controls.Add(grid);
        }

        public void RefreshChannelsData()
        {
            grid.Rows.Clear();
            UniversalConstants c = Const as UniversalConstants;
            if (c == null || c.M_H7 == null || c.M_H7.ch == null)
                return;
            for (int i = 0; i < c.M_H7.cnt && i < c.M_H7.ch.Count; i++)
            {
                H7_Channel ch = c.M_H7.ch[i];
                object[] row = new object[values.Length + 1];
                row[0] = ch.GetFomattedType();
                for (int v = 0; v < values.Length; v++)
                    row[v + 1] = Convert.ToString(values[v].GetValue(ch), CultureInfo.CurrentCulture);
                int r = grid.Rows.Add(row);
                grid.Rows[r].Tag = ch;
                grid.Rows[r].HeaderCell.Value = i.ToString();
            }
        }

        private void grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 1)
                return;
            H7_Channel ch = grid.Rows[e.RowIndex].Tag as H7_Channel;
            FieldInfo f = values[e.ColumnIndex - 1];
            DataGridViewCell cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            try
            {
                f.SetValue(ch, Convert.ChangeType(Convert.ToString(cell.Value), f.FieldType, CultureInfo.CurrentCulture));
            }
            catch (Exception)
            {
            }
            // A value that does not convert is shown as the channel keeps it.
            cell.Value = Convert.ToString(f.GetValue(ch), CultureInfo.CurrentCulture);
        }
    }
}
