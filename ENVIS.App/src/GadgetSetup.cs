/*
 * A dialog for opening and arranging GadgetFrm windows. The constructor fills the type list and
 * reads the auto-open flag from the registry, and closing the dialog writes it back. The buttons
 * open a new GadgetFrm from the two combo selections, bring all gadgets forward, close them all,
 * or tile them on the primary screen.
 */
using ENVIS.App.Resources;
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ENVIS;
using QUADETOR.Lib;

namespace ENVIS.App
{
    public partial class GadgetSetup : DevExpress.XtraEditors.XtraForm
    {
        public GadgetSetup()
        {
            InitializeComponent();

            // Adds ten entries, so the selected index passed to GadgetFrm ranges from 0 to 9.
            for (int i = 1; i < 11; i++)
            {
                cbType.Properties.Items.Add(String.Format(Translation.Type + " {0}", i));
            }

            cbType.SelectedIndex = 0;
            chkOpen.Checked= RegENVIS.Read("Gadgets", "AutoOpen", 0)==1;

        }

        private void sbAdd_Click(object sender, EventArgs e)
        {
            Form f0 = Application.OpenForms[0];
            GadgetFrm frm = new GadgetFrm((byte)this.cbGGType.SelectedIndex,(byte)this.cbType.SelectedIndex);
            frm.Show();
            foreach (Form f in Application.OpenForms)
                if (f is GadgetFrm)
                {
                    f.Activate();
                }
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // Asks for a form by name on every pass, because closing one changes OpenForms. The
            // loop stops when no form is found, or after 1000 passes.
            for (int i = 0; i < 1000; i++)
            {
                Form f = Application.OpenForms["GadgetFrm"];
                if (f == null) return;
                f.Close();
            }        
        }


 
        private void GadgetSetup_FormClosed(object sender, FormClosedEventArgs e)
        {
            RegENVIS.writeInt("Gadgets", "AutoOpen", chkOpen.Checked?1:0);
        }

        private void sbShowAll_Click(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms)
                if (f is GadgetFrm)
                {
                    f.Activate();
                }

        }

        private void sbAutoSort_Click(object sender, EventArgs e)
        {
            int i = 0;
            int h=Screen.PrimaryScreen.WorkingArea.Width / 310;
            // w is how many 210-pixel rows fit in the working height. Gadgets fill a column from
            // top to bottom, then start a new column 310 pixels further left.
            int w = Screen.PrimaryScreen.WorkingArea.Height / 210;
            int x; 

            foreach (Form f in Application.OpenForms)
            {
                if (f is GadgetFrm)
                {                    
                    // Example: width 1920, w=5, i=5 gives x = 1920-620-10 = 1290. A negative x
                    // leaves the form where it is, but it is still activated.
                    x = Screen.PrimaryScreen.WorkingArea.Width - (i / w+1) * 310-10;
                    if (x >= 0)
                    (f as GadgetFrm).Location = new Point(x, (i % w) * 210+10);
                    (f as GadgetFrm).Activate();
                    i++;
                }
            }


        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
