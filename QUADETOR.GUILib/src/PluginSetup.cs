using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ENVIS.Model;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// The plug-in page of SetupForm: the loaded plug-ins with their state, plug-in files chosen to
    /// be installed and plug-ins marked to be removed; InstallPlugins hands both lists to the installer.
    /// </summary>
    public class PluginSetup : XtraUserControl
    {
        public List<PluginInfo> plugins = PluginCollection.GetAllPlugins();
        List<PluginInfo> installed = new List<PluginInfo>();
        List<PluginInfo> removed = new List<PluginInfo>();
        ListBox lbPlugins;
        SimpleButton bAdd;
        SimpleButton bRemove;

        public PluginSetup()
        {
            InitializeComponent();
        }

        /// <summary>Plug-in files chosen to be installed.</summary>
        public List<PluginInfo> GetInstalledPlugins()
        {
            return new List<PluginInfo>(installed);
        }

        /// <summary>Loaded plug-ins marked to be removed.</summary>
        public List<PluginInfo> GetRemovedPlugins()
        {
            return new List<PluginInfo>(removed);
        }

        /// <summary>Lists the loaded plug-ins anew, with those chosen for installation.</summary>
        public void RefreshDS()
        {
            plugins = PluginCollection.GetAllPlugins();
            lbPlugins.BeginUpdate();
            lbPlugins.Items.Clear();
            foreach (PluginInfo p in plugins)
                lbPlugins.Items.Add(p);
            foreach (PluginInfo p in installed)
                lbPlugins.Items.Add(p);
            lbPlugins.EndUpdate();
        }

        void bAdd_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog d = new OpenFileDialog())
            {
                // The installer unpacks each file it gets: plug-in packages (.eplug or .zip).
                d.Filter = "Plug-in|*.eplug;*.zip";
                d.Multiselect = true;
                if (d.ShowDialog(this) != DialogResult.OK)
                    return;
                foreach (string f in d.FileNames)
                    installed.Add(new PluginInfo(f));
            }
            RefreshDS();
        }

        void bRemove_Click(object sender, EventArgs e)
        {
            PluginInfo p = lbPlugins.SelectedItem as PluginInfo;
            if (p == null)
                return;
            if (installed.Contains(p))
                installed.Remove(p);
            else if (!removed.Contains(p))
                removed.Add(p);
            RefreshDS();
        }

        void InitializeComponent()
        {
            lbPlugins = new ListBox();
            bAdd = new SimpleButton();
            bRemove = new SimpleButton();
            PanelControl buttons = new PanelControl();
            SuspendLayout();
            lbPlugins.Dock = DockStyle.Fill;
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 32;
            bAdd.Text = global::Resources.GlobalTR.Add;
            bAdd.Location = new Point(4, 4);
            bAdd.Click += bAdd_Click;
            bRemove.Text = global::Resources.GlobalTR.Remove;
            bRemove.Location = new Point(90, 4);
            bRemove.Click += bRemove_Click;
            buttons.Controls.Add(bAdd);
            buttons.Controls.Add(bRemove);
            Controls.Add(lbPlugins);
            Controls.Add(buttons);
            Name = "PluginSetup";
            Size = new Size(500, 300);
            ResumeLayout(false);
        }
    }
}
