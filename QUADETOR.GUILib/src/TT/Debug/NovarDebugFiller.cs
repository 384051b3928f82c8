/*
 * A grid dialog edits the 3×18 CLVal table of a NovPCType in place, and a second dialog lists the
 * public fields of a NovPDebug as text. The filler's constructor copies every cell into the grid
 * divided by 1000. OK multiplies each parsed cell by 1000 and writes it into the same array, so
 * the caller sees the change in the object it passed. The list dialog reads debugA only when it is
 * shown.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Structures.Novar;

namespace QUADETOR.GUILib.TT.Debug
{
    /// <summary>
    /// Fills the step values of the controller (CLVal rows 0-2, one row per phase, 18 steps) in
    /// kvar; OK writes them back in var.
    /// </summary>
    public class NovarDebugFiller : XtraForm
    {
        const int Steps = 18;
        NovPCType ctype;
        DataGridView grid;

        public NovarDebugFiller(NovPCType ctype)
        {
            this.ctype = ctype;
            InitializeComponent();
            for (int i = 0; i < Steps; i++)
                grid.Rows.Add("K" + (i + 1), Kvar(ctype.CLVal[0, i]), Kvar(ctype.CLVal[1, i]), Kvar(ctype.CLVal[2, i]));
        }

        /// <summary>
        /// Keeps two decimals in the user's culture, e.g. 1234 gives "1.23" (or "1,23"); bOK_Click
        /// parses with the same culture, so the text round-trips.
        /// </summary>
        static string Kvar(float var)
        {
            return (var / 1000.0f).ToString("0.00", CultureInfo.CurrentCulture);
        }

        void bOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Steps; i++)
                for (int ph = 0; ph < 3; ph++)
                {
                    float v;
                    // Every cell is written back, even an unchanged one, so detail below 10 is
                    // lost (1234 returns as 1230); a cell that does not parse keeps its old value.
                    if (float.TryParse(Convert.ToString(grid.Rows[i].Cells[ph + 1].Value), NumberStyles.Float, CultureInfo.CurrentCulture, out v))
                        ctype.CLVal[ph, i] = v * 1000.0f;
                }
            DialogResult = DialogResult.OK;
        }

        void InitializeComponent()
        {
            grid = new DataGridView();
            SimpleButton bOK = new SimpleButton();
            SuspendLayout();
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.RowHeadersVisible = false;
            grid.Columns.Add("step", "");
            grid.Columns.Add("L1", "L1 [kvar]");
            grid.Columns.Add("L2", "L2 [kvar]");
            grid.Columns.Add("L3", "L3 [kvar]");
            grid.Columns[0].ReadOnly = true;
            bOK.Text = "OK";
            bOK.Dock = DockStyle.Bottom;
            bOK.Click += bOK_Click;
            Controls.Add(grid);
            Controls.Add(bOK);
            ClientSize = new Size(360, 480);
            Name = "NovarDebugFiller";
            Text = "CLVal";
            ResumeLayout(false);
        }
    }

    /// <summary>The values of one debug sample (debugA), field by field, read only.</summary>
    public class NovarDebugAOR : XtraForm
    {
        public NovPDebug debugA;
        ListBox list;

        public NovarDebugAOR()
        {
            list = new ListBox();
            list.Dock = DockStyle.Fill;
            Controls.Add(list);
            ClientSize = new Size(420, 520);
            Name = "NovarDebugAOR";
            Text = "AOR";
            // Filling on Shown lets the caller set debugA after construction; a null debugA leaves
            // the list empty.
            Shown += delegate { Fill(); };
        }

        void Fill()
        {
            list.Items.Clear();
            if (debugA == null)
                return;
            // GetFields lists public fields only; arrays are joined element by element with "; ",
            // and other values use their default string.
            foreach (System.Reflection.FieldInfo f in debugA.GetType().GetFields())
            {
                object v = f.GetValue(debugA);
                Array a = v as Array;
                if (a != null)
                {
                    string[] s = new string[a.Length];
                    for (int i = 0; i < a.Length; i++)
                        s[i] = Convert.ToString(a.GetValue(i));
                    list.Items.Add(f.Name + " = " + string.Join("; ", s));
                }
                else
                    list.Items.Add(f.Name + " = " + v);
            }
        }
    }
}
