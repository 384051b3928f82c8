// Stand-in for the DevExpress namespace DevExpress.XtraBars.Customization (not served by any registry): members as the project calls them.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Customization
{
    /// <summary>The bar customization window (not offered here).</summary>
    public class CustomizationForm : Form
    {
        public CustomizationForm() { LManager = new CustomizationControl(); Controls.Add(LManager); Text = "Customize"; }
        public CustomizationForm(BarManager manager) : this() { Manager = manager; }
        public BarManager Manager { get; private set; }
        public CustomizationControl LManager { get; private set; }
    }

    /// <summary>The customization window's content: its pages (toolbars, commands, options).</summary>
    public class CustomizationControl : UserControl
    {
        public readonly TabControl tabControl = new TabControl { Dock = DockStyle.Fill };
        public CustomizationControl()
        {
            Dock = DockStyle.Fill;
            tabControl.TabPages.Add("Toolbars");
            tabControl.TabPages.Add("Commands");
            tabControl.TabPages.Add("Options");
            Controls.Add(tabControl);
        }
    }
}
