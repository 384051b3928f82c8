/*
 * Initialize must run first: it stores the device manager, creates the shared SmpActDataC, builds
 * the panel and starts the one-second timer whose ticks call UpdateData(false). UpdateData lets
 * one reading run at a time through the volatile DataAreUpdating flag and posts the panel refresh
 * back to the UI thread with BeginInvoke. CreatePanel gives every new panel a fresh TT_SaveSetup
 * and the same ActDataC. The panels read and change the tool-bar controls through the public
 * fields. TT_SaveSetup keeps the phase buttons and update choices in the registry as 1 or 0
 * integers under rPath.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;

namespace QUADETOR.GUILib.TT.Act_Data
{
    /// <summary>
    /// Host of the actual-values panel of one device: picks the panel for the device (SML, PA33,
    /// class-A with a universal config, or the universal panel), carries the tool bar the panels
    /// use (phase buttons, blocks to update, save) and reads the device every second on a worker
    /// thread, handing each reading to the panel on the UI thread.
    /// </summary>
    public class ActDataPanelManaged : XtraUserControl
    {
        public enum EView { Panel, Tabs }

        /// <summary>Where a panel keeps its settings: registry path and the file of its custom layout.</summary>
        public class TT_SaveSetup
        {
            /// <summary>
            /// The constructor leaves this null; until it is set, every method here returns without
            /// touching the registry.
            /// </summary>
            public string rPath;
            public string rCustom;
            ActDataPanelManaged owner;

            public TT_SaveSetup(ActDataPanelManaged owner)
            {
                this.owner = owner;
            }

            /// <summary>Restores the phase buttons and the blocks to update.</summary>
            public void LoadSetup()
            {
                if (string.IsNullOrEmpty(rPath))
                    return;
                for (int i = 0; i < owner.bPhase.Length; i++)
                    owner.bPhase[i].Checked = RegENVIS.Read(rPath, "Phase" + i, 1) == 1;
                var items = owner.ccbeUpdate.Properties.Items;
                // Indexes follow the order of the items added in InitializeComponent (Act 0 to Avg
                // 6), so reordering them mixes up saved choices.
                for (int i = 0; i < items.Count; i++)
                    items[i].CheckState = RegENVIS.Read(rPath, "Update" + i, 1) == 1 ? CheckState.Checked : CheckState.Unchecked;
            }

            public void SaveSetup()
            {
                if (string.IsNullOrEmpty(rPath))
                    return;
                for (int i = 0; i < owner.bPhase.Length; i++)
                    RegENVIS.writeInt(rPath, "Phase" + i, owner.bPhase[i].Checked ? 1 : 0);
                var items = owner.ccbeUpdate.Properties.Items;
                for (int i = 0; i < items.Count; i++)
                    RegENVIS.writeInt(rPath, "Update" + i, items[i].CheckState == CheckState.Checked ? 1 : 0);
            }

            /// <summary>Keeps which groups of the panel are shown, under rPath\name.</summary>
            public void SaveControlsLayout(Control panel, string name)
            {
                if (string.IsNullOrEmpty(rPath) || panel == null)
                    return;
                AbstractActDataPanel p = panel as AbstractActDataPanel;
                if (p == null)
                    return;
                // Writes one value per group, named by the group's Name, under the subkey
                // rPath\name.
                foreach (GroupControl gc in p.GetGroupControls())
                    RegENVIS.writeInt(rPath + "\\" + name, gc.Name, gc.Visible ? 1 : 0);
            }
        }

        public AbstractActDataPanel actDataPanel;
        public SmpActDataC ActDataC;
        public TT_SaveSetup tt_Setup;
        public EView TT_View = EView.Panel;
        /// <summary>
        /// Set on the UI thread and cleared on a pool thread, hence volatile.
        /// </summary>
        public volatile bool DataAreUpdating;

        public CheckButton[] bPhase;
        public PanelControl pPhase;
        public CheckedComboBoxEdit ccbeUpdate;
        public SimpleButton bSave;
        public ComboBoxEdit cEMIWave;

        DeviceManager devM;
        PanelControl bar;
        PanelControl host;
        System.Windows.Forms.Timer timer;

        public ActDataPanelManaged()
        {
            InitializeComponent();
        }

        /// <summary>The panel shown now.</summary>
        public AbstractActDataPanel panel
        {
            get { return actDataPanel; }
        }

        public void Initialize(DeviceManager devM)
        {
            this.devM = devM;
            // Created once here and reused by every panel that Reinitialize builds later.
            ActDataC = new SmpActDataC(devM);
            CreatePanel();
            // The timer starts only after the panel exists, so the first tick has a panel to fill.
            timer.Start();
        }

        /// <summary>Builds the panel anew, e.g. after the device's configuration changed.</summary>
        public void Reinitialize()
        {
            if (actDataPanel != null)
            {
                host.Controls.Remove(actDataPanel);
                actDataPanel = null;
            }
            CreatePanel();
        }

        void CreatePanel()
        {
            AbstractActDataPanel p;
            // The device-type test comes first, so SML-type devices get the SML panel even when
            // uni is set. A null devM gets the universal panel.
            if (devM != null && devM.DeviceConnected != null && devM.DeviceConnected.isDeviceType(new EDeviceType[] { EDeviceType.NI610x, EDeviceType.MT181, EDeviceType.SMLXT }))
                p = new ActDataPanel_SML();
            else if (devM != null && devM.uni != null)
                p = new ActDataPanel_KLASA();
            else
                p = new ActDataPanel_Universal();
            p.Dock = DockStyle.Fill;
            host.Controls.Add(p);
            actDataPanel = p;
            // A new settings object for each panel; its rPath starts null.
            tt_Setup = new TT_SaveSetup(this);
            // SetSetup comes before Initialize, so the panel already has its settings object while
            // it initializes.
            p.SetSetup(tt_Setup);
            p.Initialize(devM, this, ActDataC);
        }

        /// <summary>Shows or hides one group of the panel.</summary>
        public void MakePanelVisible(GroupControl gc, bool visible)
        {
            gc.Visible = visible;
        }

        /// <summary>Reads the device on a worker thread and shows the reading; force also when a reading is running.</summary>
        public void UpdateData(bool force)
        {
            // A tick is skipped while a reading is in flight. Passing force starts another worker
            // alongside the running one.
            if (ActDataC == null || (DataAreUpdating && !force))
                return;
            DataAreUpdating = true;
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    // With StopUpdating set, no new reading is taken, but the panel is still
                    // refreshed from the data already held.
                    if (!ActDataC.StopUpdating)
                        ActDataC.UpdateData();
                    // BeginInvoke needs a live window handle, so the refresh is dropped once the
                    // control is disposed or before its handle exists.
                    if (!IsDisposed && IsHandleCreated)
                        BeginInvoke(new MethodInvoker(delegate
                        {
                            if (actDataPanel != null)
                                actDataPanel.UpdateData(ActDataC);
                        }));
                }
                catch (Exception ex)
                {
                    Zapamatuj.LogException(ex);
                }
                finally
                {
                    // The flag clears when the worker ends, which may come before the posted UI
                    // refresh has run.
                    DataAreUpdating = false;
                }
            });
        }

        void InitializeComponent()
        {
            bar = new PanelControl();
            pPhase = new PanelControl();
            host = new PanelControl();
            ccbeUpdate = new CheckedComboBoxEdit();
            bSave = new SimpleButton();
            cEMIWave = new ComboBoxEdit();
            timer = new System.Windows.Forms.Timer();
            SuspendLayout();
            bar.Dock = DockStyle.Top;
            bar.Height = 30;
            pPhase.Location = new Point(2, 2);
            pPhase.Size = new Size(292, 26);
            pPhase.Visible = false;
            // nine toggles: the class-A panel's power grid has nine phase rows (phases 1-8 and the sum)
            string[] names = { "L1", "L2", "L3", "L4", "L5", "L6", "L7", "L8", "Σ" };
            bPhase = new CheckButton[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                bPhase[i] = new CheckButton();
                bPhase[i].Text = names[i];
                bPhase[i].Checked = true;
                bPhase[i].Size = new Size(32, 22);
                bPhase[i].Location = new Point(2 + i * 32, 2);
                pPhase.Controls.Add(bPhase[i]);
            }
            ccbeUpdate.Location = new Point(300, 4);
            ccbeUpdate.Size = new Size(160, 20);
            ccbeUpdate.Properties.Items.AddRange(new CheckedListBoxItem[] {
                new CheckedListBoxItem("Act", "Act", CheckState.Checked),
                new CheckedListBoxItem("Harm", "Harm", CheckState.Checked),
                new CheckedListBoxItem("Wave", "Wave", CheckState.Checked),
                new CheckedListBoxItem("El", "El", CheckState.Checked),
                new CheckedListBoxItem("Device", "Device", CheckState.Checked),
                new CheckedListBoxItem("Unb", "Unb", CheckState.Checked),
                new CheckedListBoxItem("Avg", "Avg", CheckState.Checked) });
            bSave.Location = new Point(466, 3);
            bSave.Size = new Size(60, 22);
            bSave.Text = global::Resources.GlobalTR.Save;
            bSave.Visible = false;
            cEMIWave.Location = new Point(530, 4);
            cEMIWave.Size = new Size(120, 20);
            cEMIWave.Visible = false;
            bar.Controls.Add(pPhase);
            bar.Controls.Add(ccbeUpdate);
            bar.Controls.Add(bSave);
            bar.Controls.Add(cEMIWave);
            host.Dock = DockStyle.Fill;
            timer.Interval = 1000;
            timer.Tick += delegate { UpdateData(false); };
            Controls.Add(host);
            Controls.Add(bar);
            Name = "ActDataPanelManaged";
            Size = new Size(900, 600);
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stopping the timer ends the ticks, so no new reading starts after disposal.
                timer.Stop();
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
