/*
 * Lists the *.MMset files of the example folder beside the executable and shows the chosen file's
 * text read-only. On OK it hands that text to the owner's LoadFromText. The folder path is kept in
 * the list's Tag so the selection handler can rebuild full paths. A load failure shows its message
 * and keeps the dialog open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Adds a meter to the Modbus master: lists the meter sets (*.MMset) in the example folder
    /// next to the program, shows the chosen one and loads it into the page (C_UNI_MM) on OK.
    /// </summary>
    public class MMwizard2 : XtraForm
    {
        C_UNI_MM owner;
        ListBoxControl lbSets;
        MemoEdit memo;

        public MMwizard2(C_UNI_MM owner)
        {
            this.owner = owner;
            InitializeComponent();
            string dir = Path.GetDirectoryName(Application.ExecutablePath) + "\\example";
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir, "*.MMset"))
                    lbSets.Items.Add(Path.GetFileName(f));
            // Stored even when the folder is missing; the list is then empty and no file is ever
            // read.
            lbSets.Tag = dir;
        }

        void lbSets_SelectedIndexChanged(object sender, EventArgs e)
        {
            string f = lbSets.SelectedItem as string;
            memo.Text = f == null ? "" : File.ReadAllText(Path.Combine((string)lbSets.Tag, f));
        }

        void bOK_Click(object sender, EventArgs e)
        {
            if (memo.Text.Length == 0)
                return;
            try
            {
                owner.LoadFromText(memo.Text);
                // The result is set only after LoadFromText returns without throwing, so the modal
                // dialog closes only on a successful load.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ee)
            {
                AdvancedMessageBox.Show(ee.Message, global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }

        void InitializeComponent()
        {
            lbSets = new ListBoxControl();
            memo = new MemoEdit();
            SimpleButton bOK = new SimpleButton();
            SimpleButton bCancel = new SimpleButton();
            PanelControl buttons = new PanelControl();
            SuspendLayout();
            lbSets.Dock = DockStyle.Left;
            lbSets.Width = 200;
            lbSets.SelectedIndexChanged += lbSets_SelectedIndexChanged;
            memo.Dock = DockStyle.Fill;
            memo.Properties.ReadOnly = true;
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            bOK.Text = "OK";
            bOK.Location = new Point(8, 6);
            bOK.Click += bOK_Click;
            bCancel.Text = global::Resources.GlobalTR.Cancel;
            bCancel.Location = new Point(96, 6);
            bCancel.DialogResult = DialogResult.Cancel;
            buttons.Controls.Add(bOK);
            buttons.Controls.Add(bCancel);
            Controls.Add(memo);
            Controls.Add(lbSets);
            Controls.Add(buttons);
            CancelButton = bCancel;
            ClientSize = new Size(640, 420);
            Name = "MMwizard2";
            Text = global::Resources.GlobalTR.ModbusMaster;
            ResumeLayout(false);
        }
    }
}
