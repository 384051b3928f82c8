/*
 * Hosts the device tree (td) beside a row of action buttons, and keeps the manager's device list
 * m.ListD and the tree's nodes changing together. InitializeManager must run after construction
 * and before any button, tree or manager event arrives, because those handlers read m. On start it
 * reads the sort order, column layout and device list from RegENVIS and adds the devices to
 * m.ListD before the tree nodes are built; Close writes them back. Add, edit, remove and locator
 * actions change m.ListD and the tree directly, and the server buttons start or stop the MQTT
 * server and show its state on dbServer's icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;

using QUADETOR;
using QUADETOR.Communication;
using ENVIS;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;
using QUADETOR.GUILib;
using Resources;
namespace DashBoard3
{
    public partial class DeviceListControl : UserControl
    {
        /// <summary>
        /// Used only by the catch blocks of LoadTreelist and SaveTreelist.
        /// </summary>
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DeviceListControl));


        #region GUI Init

        DevExpress.Utils.Svg.SvgImage server_on = GuiHelper.SvgFromBytes(ResGraphics.Icons.server_network);
        DevExpress.Utils.Svg.SvgImage server_com = GuiHelper.SvgFromBytes(ResGraphics.Icons.server_network_1);
        DevExpress.Utils.Svg.SvgImage server_off = GuiHelper.SvgFromBytes(ResGraphics.Icons.server_network_off);
        /// <summary>
        /// server_default is reassigned by the server state handler and is the icon that
        /// RestoreServerIconLater falls back to; at start it is the "off" icon.
        /// </summary>
        DevExpress.Utils.Svg.SvgImage server_default = GuiHelper.SvgFromBytes(ResGraphics.Icons.server_network_off);

        /// <summary>
        /// The async void method returns to its caller at once; three seconds later it sets
        /// whatever server_default holds at that moment, not at the time of the call. It is called
        /// from the UI thread, so the await resumes there. When two flashes come one second apart,
        /// the first restore runs two seconds after the second flash and ends that flash early.
        /// </summary>
        private async void RestoreServerIconLater()
        {
            await System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(3));
            dbServer.ImageOptions.SvgImage = server_default;
        }

        /// <summary>
        /// Replaces the designer captions with localized strings; dbServer, bCEA, bLocator,
        /// bImport, bExport, bSStart and bSStop keep their designer text.
        /// </summary>
        void Translate()
        {
            this.bAdd.Text = GlobalTR.Device;
            this.bAddNode.Text = GlobalTR.Node;
            this.bDownload.Text = GlobalTR.Download;
            this.bConfig.Text = GlobalTR.Config;
            this.bEdit.Text = GlobalTR.Edit;
            this.bIdentify.Text = GlobalTR.Identify;
            this.bRemove.Text = GlobalTR.Remove;
            this.bUpgrade.Text = GlobalTR.Upgrade_INF;
            this.dbAdd.Text = GlobalTR.Add;
            this.dbFile.Text = GlobalTR.File;
            // The default text in the box is also the name bAddNode uses when the user does not
            // type one.
            this.tAddNode.EditValue = GlobalTR.NewNode;
        }

        public DeviceListControl()
        {
            // The designer must create the controls before Translate and the handler hookups below
            // can touch them.
            InitializeComponent();
            Translate();

            // The icon stays "off" until the first server state event sets it.
            dbServer.ImageOptions.SvgImage = server_off;

            td.tlDevices.AfterDragNode += new DevExpress.XtraTreeList.AfterDragNodeEventHandler(tlDevices_AfterDragNode);
            td.tlDevices.KeyDown += new KeyEventHandler(tlDevices_KeyDown);
            td.tlDevices.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(TlDevices_FocusedNodeChanged);
            td.tlDevices.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(TlDevices_AfterCollapse);
            td.tlDevices.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(TlDevices_AfterExpand);
        }
        

        /// <summary>
        /// This field is null until InitializeManager runs.
        /// </summary>
        public Manager m;
        public void InitializeManager(Manager m)
        {
            this.m = m;
            td.InitializeManager(m);

            // LoadTreelist adds the saved devices to m.ListD, so it has to run before
            // CreateTreeNodes builds nodes from that list.
            LoadTreelist();
            td.CreateTreeNodes(true);
            td.RefreshTreeList();

            td.tlDevices.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            // A VisibleIndex of -1 means the note column is hidden, so focus goes to cDT instead.
            if (td.cNote.VisibleIndex!=-1)
                td.tlDevices.FocusedColumn = td.cNote;
            else
                td.tlDevices.FocusedColumn = td.cDT;
                
            m.GetFocusedEvent += M_GetFocused;
            m.LocatorNodeEvent += M_LocatorNodeEvent;
        }
        /// <summary>
        /// SaveTreelist also takes the locator and import entries out of m.ListD and the tree, so
        /// the list is shorter after this call.
        /// </summary>
        public void Close()
        {
            SaveTreelist();
        }
        #endregion




       
        /// <summary>
        /// dbAdd and the popup's bAdd both call this handler. The popup form that holds bAdd is
        /// closed only when the click comes from bAdd.
        /// </summary>
        private void bAdd_Click(object sender, EventArgs e)
        {
            if (sender == bAdd) (sender as Control).FindForm().Close();

            ConnectForm cf = new ConnectForm();
            cf.deviceUrl = null;
            cf.ShowDialog(this);
            // ConnectForm leaves deviceUrl null when the dialog is dismissed without a device.
            if (cf.deviceUrl == null) return;

            // When the URL matches a device already in the list, AddItem adds the new device as a
            // link to that device rather than refusing it.
            Device d = AddItem(cf.deviceUrl, cf.LogedUserName, cf.LogedUserPin);
            if (d != null)
                m.AIdentify(d);
            else
                AdvancedMessageBox.Show(GlobalTR.ThisDeviceIsAlreadyInList, GlobalTR.Warning, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
        }
        /// <summary>
        /// Closes the popup and adds a Device built with the parameterless constructor, whose cNote
        /// is the text in tAddNode.
        /// </summary>
        private void bAddNode_Click(object sender, EventArgs e)
        {
            (sender as Control).FindForm().Close();
            AddItem(tAddNode.Text);
        }
        private void tAddNode_KeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the text box does the same as the Node button.
            if (e.KeyCode == Keys.Return)
            {
                (sender as Control).FindForm().Close();
                AddItem(tAddNode.Text);
            }
        }


        #region locator
        /// <summary>
        /// Keeps at most one locator entry. An existing locator (the first one found) is removed
        /// together with its children and links; then a new, expanded top-level entry is made and
        /// given to m.locator.StartNew. Instruments it finds arrive through M_LocatorNodeEvent.
        /// </summary>
        private void bLocator_Click(object sender, EventArgs e)
        {
            (sender as Control).FindForm().Close();

            Device mlocd = null;
            foreach (Device d in m.ListD)
                if (d.nodetype == Device.NodeType.Locator) { mlocd = d; break; }
            if (mlocd != null)
                RemoveItem(td.GetNode(mlocd));

            Device newd = new Device();
            newd.cNote = "Discovered instruments";
            newd.nodetype = Device.NodeType.Locator;
            newd.expand = true;
            m.ListD.Add(newd);
            td.AppendNodeParrent(newd, null);
            // RemoveItem changes only m.ListD and td.ListN, so the tree is refreshed once here
            // after both the removal and the append.
            td.RefreshTreeList();

            m.locator.StartNew(newd);
        }

        #endregion


        #region Exports
        private void SaveInstrumentsToFile(string sFile)
        {

        }
        private void LoadInstrumentsFromFile(string s)
        {

        }
        #endregion

        /// <summary>
        /// dbFile and the popup's bImport both call this handler; the popup is closed only for
        /// bImport. The using block disposes the dialog once it closes.
        /// </summary>
        private void bImport_Click(object sender, EventArgs e)
        {
            if (sender == bImport) (sender as Control).FindForm().Close();

            using (OpenFileDialog openfiledialog1 = new OpenFileDialog())
            {
                openfiledialog1.Filter = ExtFilter.Ilist;
                if (openfiledialog1.ShowDialog() == DialogResult.OK)
                    LoadInstrumentsFromFile(openfiledialog1.FileName);
            }
        }

        /// <summary>
        /// The popup is closed only when the click comes from bExport; the dialog uses the same
        /// file filter as import.
        /// </summary>
        private void bExport_Click(object sender, EventArgs e)
        {
            if (sender == bExport) (sender as Control).FindForm().Close();

            using (SaveFileDialog savefiledialog1 = new SaveFileDialog())
            {
                savefiledialog1.Filter = ExtFilter.Ilist;
                if (savefiledialog1.ShowDialog() == DialogResult.OK)
                    SaveInstrumentsToFile(savefiledialog1.FileName);
            }
        }

        private void bRemove_Click(object sender, EventArgs e)
        {
            RemoveItem();
        }
        /// <summary>
        /// Editing is skipped for grouping nodes, for nodes with no Device tag, and while d.bw is
        /// set. The dialog opens filled with the device's current URL and login.
        /// </summary>
        private void bEdit_Click(object sender, EventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode focode = td.tlDevices.FocusedNode;
            if (focode == null) return;

            Device d = focode.Tag as Device;
            if (d == null) return;
            if (d.bw != null) return;
            if (d.isNode) return;

            ConnectForm cf = new ConnectForm();
            cf.SetUrl(d.du);
            cf.LogedUserName = d.LogedUserName;
            cf.LogedUserPin = d.LogedUserPin;

            cf.ShowDialog(this);
            // The edit takes effect only when the user pressed connect and a URL came back.
            if (!cf.ConnectClick) return;
            if (cf.deviceUrl == null) return;


            // The device being edited is left out of the check, so saving an unchanged URL is
            // allowed.
            foreach (Device alod in m.ListD)
                if (alod.du != null && alod != d && cf.deviceUrl.isSameDevice(alod.du))
                {
                    AdvancedMessageBox.Show(GlobalTR.ThisDeviceIsAlreadyInList, GlobalTR.Warning, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    return;
                }

            // The old device's connection is closed before a new Device object takes its place at
            // the same index in m.ListD and in the node's Tag, so the node keeps its place in the
            // tree.
            d.devM.Disconnect(false);
            Device newd = new Device(cf.deviceUrl);
            newd.cDT = "Not Identified";
            // The note is renumbered from the list size: with 4 entries the edited device is
            // labelled "5", and its previous note is not kept.
            newd.cNote = (m.ListD.Count + 1).ToString();
            newd.LogedUserName = cf.LogedUserName;
            newd.LogedUserPin = cf.LogedUserPin;
            focode.Tag = newd;
            m.ListD[m.ListD.IndexOf(d)] = newd;

            m.AIdentify(newd);
            m.UpdateNode(newd);
        }
        /// <summary>
        /// Identifies through the manager's overload that takes a bool; the selection reaches the
        /// manager through M_GetFocused.
        /// </summary>
        private void bIdentify_Click(object sender, EventArgs e)
        {
            m.AIdentify(false);
        }

        /// <summary>
        /// Every node that reaches here is expected to carry a Device tag, because the cast result
        /// is dereferenced directly. Only grouping nodes report their expand state to td.SetNode.
        /// </summary>
        private void TlDevices_AfterExpand(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            if ((e.Node.Tag as Device).isNode)
                td.SetNode(e.Node.Tag as Device);
        }
        private void TlDevices_AfterCollapse(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            if ((e.Node.Tag as Device).isNode)
                td.SetNode(e.Node.Tag as Device);
        }
        /// <summary>
        /// If the server panel or its content does not exist yet, ServerControl.InicializeMS
        /// creates it from m.
        /// </summary>
        private void bSStart_Click(object sender, EventArgs e)
        {
            if(Dashboard3Form.spServer==null || Dashboard3Form.spServer.ContentContainer==null)
                ServerControl.InicializeMS(m);

            // The AddClientEvent2 flag on m.mqttms makes sure the ServerEvent handler is attached
            // only once, however often Start is pressed.
            if(!m.mqttms.AddClientEvent2)
            {
                m.mqttms.AddClientEvent2 = true;
                m.mqttms.ServerEvent += delegate (MQTTmanager.Server.EventClass es)
                {
                // Events raised off the UI thread are posted to it with BeginInvoke. The posted
                // code reads m.mqttms.state when it runs, not when the event was raised.
                if(InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(delegate { 
                        if (es.typeOfEvent == MQTTmanager.Server.Eevent.ServerState)
                        {
                            switch (m.mqttms.state)
                            {
                                // Connecting shows the same "off" icon as the disconnected states;
                                // only Connected shows "on", and it also becomes the icon that
                                // flashes return to.
                                case MQTTmanager.EServerState.Connecting:
                                case MQTTmanager.EServerState.Disconnected:
                                case MQTTmanager.EServerState.Disconnecting:
                                    // server_default is the icon RestoreServerIconLater() returns to after a flash.
                                    server_default = server_off;
                                    dbServer.ImageOptions.SvgImage = server_off;
                                    break;
                                case MQTTmanager.EServerState.Connected:
                                    server_default = server_on;
                                    dbServer.ImageOptions.SvgImage = server_on;
                                    break;
                            }
                        }
                        else
                        {
                            // Any event other than a state change flashes the communication icon
                            // for about three seconds.
                            dbServer.ImageOptions.SvgImage = server_com;
                            RestoreServerIconLater();
                        }
                    }));
                    return;
                }

                // This is the same logic, for events raised on the UI thread.
                if (es.typeOfEvent==MQTTmanager.Server.Eevent.ServerState)
                    switch(m.mqttms.state)
                    {
                        case MQTTmanager.EServerState.Connecting: 
                        case MQTTmanager.EServerState.Disconnected:
                        case MQTTmanager.EServerState.Disconnecting:
                            server_default = server_off;
                            dbServer.ImageOptions.SvgImage = server_off;
                            break;
                        case MQTTmanager.EServerState.Connected:
                            server_default = server_on;
                            dbServer.ImageOptions.SvgImage = server_on;
                            break;
                    }
                else
                {
                    dbServer.ImageOptions.SvgImage = server_com;
                    RestoreServerIconLater();
                }

                };
            }

            // The popup is closed after the connect request has been issued.
            ServerControl.ConnectDisconnect(true);
            (sender as Control).FindForm().Close();
        }

        /// <summary>
        /// Ensures the server panel exists, as Start does, then asks ServerControl to disconnect
        /// and closes the popup.
        /// </summary>
        private void bSStop_Click(object sender, EventArgs e)
        {
            if (Dashboard3Form.spServer == null || Dashboard3Form.spServer.ContentContainer == null)
                ServerControl.InicializeMS(m);

            ServerControl.ConnectDisconnect(false);
            (sender as Control).FindForm().Close();
        }

        #region Treelist

        /// <summary>
        /// Reads three values under "Dashboard2". DevicesSO is a column name followed by _A or _D;
        /// an empty or unknown value leaves the sort unchanged. If any exception escapes, it is
        /// logged and whatever was loaded before it is kept.
        /// </summary>
        private void LoadTreelist()
        {
            try
            {
                string scso = RegENVIS.Read("Dashboard2", "DevicesSO", "");
                if (scso == "cDT_A") td.cDT.SortOrder = System.Windows.Forms.SortOrder.Ascending;
                if (scso == "cDT_D") td.cDT.SortOrder = System.Windows.Forms.SortOrder.Descending;
                if (scso == "cSN_A") td.cSN.SortOrder = System.Windows.Forms.SortOrder.Ascending;
                if (scso == "cSN_D") td.cSN.SortOrder = System.Windows.Forms.SortOrder.Descending;
                if (scso == "cOB_A") td.cOB.SortOrder = System.Windows.Forms.SortOrder.Ascending;
                if (scso == "cOB_D") td.cOB.SortOrder = System.Windows.Forms.SortOrder.Descending;
                if (scso == "cIP_A") td.cIP.SortOrder = System.Windows.Forms.SortOrder.Ascending;
                if (scso == "cIP_D") td.cIP.SortOrder = System.Windows.Forms.SortOrder.Descending;

                string stl = RegENVIS.Read("Dashboard2", "DevicesTL", "");
                if (!string.IsNullOrEmpty(stl))
                {
                    // Entries are split on '♀' and fields on '♪' as name, visible index and width.
                    // For example "cDT♪0♪120♀cSN♪-1♪80" puts cDT first at 120 pixels wide and
                    // hides cSN. Entries with fewer than three fields are skipped, and any
                    // exception for an entry, such as a bad number or an unknown name, is ignored
                    // for that entry alone.
                    string[] cls = stl.Split('♀');
                    for (int i = 0; i < cls.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(cls[i]))
                        {
                            string[] cl = cls[i].Split('♪');
                            if (cl.Length >= 3)
                                try
                                {
                                    td.tlDevices.Columns[cl[0]].VisibleIndex = Convert.ToInt32(cl[1]);
                                    td.tlDevices.Columns[cl[0]].Width = Convert.ToInt32(cl[2]);
                                }
                                catch { }
                        }
                    }
                }

                string sal = RegENVIS.Read("Dashboard2", "DevicesAL", "");
                // Devices are split on '^', and each non-empty part is passed to the
                // Device(string) constructor. An empty value adds nothing, and the devices are
                // appended to whatever m.ListD already holds.
                string[] ss = sal.Split('^');
                for (int i = 0; i < ss.Length; i++)
                    if (!string.IsNullOrEmpty(ss[i]))
                        m.ListD.Add(new Device(ss[i]));
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        private void SaveTreelist()
        {
            try
            {
                // Only one sort is stored. The checks run in the order cDT, cSN, cOB, cIP and a
                // later match overwrites an earlier one, so cDT ascending together with cIP
                // descending stores "cIP_D"; with no sort the value is empty.
                string scso = "";
                if (td.cDT.SortOrder == System.Windows.Forms.SortOrder.Ascending) scso = "cDT_A";
                if (td.cDT.SortOrder == System.Windows.Forms.SortOrder.Descending) scso = "cDT_D";
                if (td.cSN.SortOrder == System.Windows.Forms.SortOrder.Ascending) scso = "cSN_A";
                if (td.cSN.SortOrder == System.Windows.Forms.SortOrder.Descending) scso = "cSN_D";
                if (td.cOB.SortOrder == System.Windows.Forms.SortOrder.Ascending) scso = "cOB_A";
                if (td.cOB.SortOrder == System.Windows.Forms.SortOrder.Descending) scso = "cOB_D";
                if (td.cIP.SortOrder == System.Windows.Forms.SortOrder.Ascending) scso = "cIP_A";
                if (td.cIP.SortOrder == System.Windows.Forms.SortOrder.Descending) scso = "cIP_D";
                RegENVIS.writeString("Dashboard2", "DevicesSO", scso);


                // The layout is written in column order, with '♀' between entries and none at the
                // end, in the format LoadTreelist parses.
                string stl = "";
                for (int i = 0; i < td.tlDevices.Columns.Count; i++)
                {
                    stl += td.tlDevices.Columns[i].Name + "♪" +
                        td.tlDevices.Columns[i].VisibleIndex.ToString() + "♪" +
                        td.tlDevices.Columns[i].Width.ToString();
                    if (i != td.tlDevices.Columns.Count - 1) stl += '♀';
                }
                RegENVIS.writeString("Dashboard2", "DevicesTL", stl);


                // The locator and import entries, with their children, are removed before the list
                // is written so they are not saved; this changes the live list.
                Device locd = m.ListD.Find(x => x.nodetype == Device.NodeType.Locator);
                Device iosd = m.ListD.Find(x => x.nodetype == Device.NodeType.Import);
                RemoveItem(td.GetNode(locd));
                RemoveItem(td.GetNode(iosd));

                // Only devices that have a tree node are saved, each with its current expand
                // state. If the last device has no node, a trailing '^' is left, and LoadTreelist
                // skips the empty part it produces.
                string sal = "";
                for (int i = 0; i < m.ListD.Count; i++)
                {
                    Device d = m.ListD[i];
                    if (td.GetNode(d) != null)
                    {
                        d.expand = td.GetNode(d).Expanded;
                        sal += d.ToString();
                        if (i != m.ListD.Count - 1) sal += '^';
                    }
                }
                RegENVIS.writeString("Dashboard2", "DevicesAL", sal);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Returns null only for a null URL. A new device starts as "Not Identified", with a note
        /// one higher than the list size.
        /// </summary>
        private Device AddItem(DeviceUrl du, string LogedUserName, UInt32 LogedUserPin)
        {
            if (du == null) return null;
            Device ndev = new Device(du);
            ndev.cDT = "Not Identified";
            ndev.cNote = (m.ListD.Count + 1).ToString();
            ndev.LogedUserName = LogedUserName;
            ndev.LogedUserPin = LogedUserPin;

            // Only the first matching device is used. If that match is itself a link, its original
            // (Odev) is used instead, so the new device records the original's ID, object and
            // note, and joins the original's links.
            foreach (Device d in m.ListD)
                if (d.du != null && du.isSameDevice(d.du))
                {
                    Device rd = d.isLink ? d.Odev : d;
                    ndev.IDo = rd.ID;
                    ndev.Odev = rd;
                    ndev.cNote = rd.cNote;
                    rd.links.Add(ndev);
                    break;
                }

            m.ListD.Add(ndev);
            // A device that is not a link goes under the Origins entry when one exists. For a
            // link, the original's node is moved under Origins instead, if it is not there
            // already.
            if (!ndev.isLink)
            {
                Device origd = m.ListD.Find(x => x.nodetype == Device.NodeType.Origins);
                if (origd != null)
                    td.AppendNodeParrent(ndev, origd);
            }
            else
            {
                Device origd = m.ListD.Find(x => x.nodetype == Device.NodeType.Origins);
                DevExpress.XtraTreeList.Nodes.TreeListNode origin = td.GetNode(origd);
                DevExpress.XtraTreeList.Nodes.TreeListNode link = td.GetNode(ndev.Odev);
                if (origin != null && !origin.Nodes.Contains(link))
                    td.tlDevices.MoveNode(link, origin);
            }
            td.RefreshTreeList();

            return ndev;
        }
        /// <summary>
        /// Adds a Device built with the parameterless constructor, labelled with the given note, to
        /// m.ListD and refreshes the tree.
        /// </summary>
        private Device AddItem(string Note)
        {
            Device ndev = new Device();
            ndev.cNote = Note;

            m.ListD.Add(ndev);
            td.RefreshTreeList();

            return ndev;
        }
        /// <summary>
        /// Does nothing when no node has focus; otherwise removes every selected node and refreshes
        /// the tree once at the end.
        /// </summary>
        private void RemoveItem()
        {
            if (td.tlDevices.FocusedNode == null) return;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode n in td.tlDevices.Selection)
                RemoveItem(n);
            td.RefreshTreeList();
        }
        /// <summary>
        /// Removes recursively: first the nodes of the device's links (skipping the device itself
        /// if it lists itself), then the child nodes, then the device from m.ListD and the node
        /// from td.ListN. The Origins entry and everything under it are never removed.
        /// </summary>
        private void RemoveItem(DevExpress.XtraTreeList.Nodes.TreeListNode n)
        {
            if (n == null) return;
            Device d = n.Tag as Device;
            if (d == null) return;
            if (d.nodetype == Device.NodeType.Origins) return;

            foreach (Device ld in d.links)
                if (ld != d)
                    RemoveItem(td.GetNode(ld));
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode sn in n.Nodes)
                RemoveItem(sn);

            m.ListD.Remove(d);
            td.ListN.Remove(n);
        }


        /// <summary>
        /// Fills md.FocusedD for the manager from the current selection. The list is cleared first,
        /// so it stays empty when nothing has focus. A selected grouping node adds all of its
        /// non-grouping descendants instead of itself, and duplicates are skipped by reference.
        /// </summary>
        private void M_GetFocused(ManagerData md)
        {
            md.FocusedD.Clear();
            if (td.tlDevices.FocusedNode == null) return;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode n in td.tlDevices.Selection)
            {
                Device d = n.Tag as Device;
                if (d != null)
                    if (d.isNode)
                        AllNodes(n.Nodes);
                    else if (!md.FocusedD.Exists(x => d == x))
                        md.FocusedD.Add(d);
            }

            // Walks nested grouping nodes as well, so any depth under a selected group is
            // collected.
            void AllNodes(DevExpress.XtraTreeList.Nodes.TreeListNodes tn)
            {
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode n in tn)
                {
                    Device d = n.Tag as Device;
                    if (d != null)
                    {
                        if (!d.isNode && !md.FocusedD.Exists(x => d == x))
                            md.FocusedD.Add(d);

                        if (n.Nodes.Count != 0)
                            AllNodes(n.Nodes);
                    }
                }
            }
        }



        /// <summary>
        /// With a null pd, collects from every node td.GetNodes() returns, those nodes included;
        /// otherwise only from the nodes under pd's node, so pd itself is left out. Grouping nodes
        /// are skipped, and each device appears once.
        /// </summary>
        private List<Device> GetAllNodes(Device pd)
        {
            List<Device> ret = new List<Device>();
            if (pd == null)
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode pn in td.GetNodes())
                    CollectDevices(pn);
            else
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode pn in td.GetNode(pd).Nodes)
                    CollectDevices(pn);
            return ret;

            // Children are collected before their parent, so devices come out deepest first.
            void CollectDevices(DevExpress.XtraTreeList.Nodes.TreeListNode pn)
            {
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode cn in pn.Nodes)
                    CollectDevices(cn);
                Device cd = pn.Tag as Device;
                if (cd == null) return;
                if (cd.isNode) return;
                if (ret.Contains(cd)) return;
                ret.Add(cd);
            }
        }
        /// <summary>
        /// Called for each instrument the locator finds; calls from other threads re-post the same
        /// call to the UI thread. Exceptions go to Zapamatuj.LogException.
        /// </summary>
        private void M_LocatorNodeEvent(QUADETOR.Structures.ESmodule.ESLocator loc)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MethodInvoker(delegate { M_LocatorNodeEvent(loc); }));
                    return;
                }


                // An IP already listed under the locator is ignored. This check reads d.du.IP
                // without a null test, so every locator child is expected to have a URL.
                List<Device> allocatornodes = GetAllNodes(m.locator.d);
                foreach (Device d in allocatornodes)
                    if (d.du.IP == loc.IPs) return;


                List<Device> alldevices = GetAllNodes(null);
                Device fd = null;
                foreach (Device d in alldevices)
                {
                    if (!d.isLink && !d.isNode && d.du != null)
                        if (d.du.IP == loc.IPs)
                        { fd = d; break; }
                }


                if (fd == null)
                {
                    // A device not yet in the tree gets a packed URL built from the locator's IP,
                    // port and address. Its note counts locator entries, so with 2 found earlier
                    // it becomes "3".
                    Device nd = new Device(new DeviceUrl(string.Format("-PACKED:{0}$TCP://{1}:{2}/{3}/2000/2000",
                        6800,
                        loc.IPs,
                        loc.Port_Quadetor_Long,
                        loc.DeviceAddr)));

                    nd.cDT = "Not Identified";
                    nd.cNote = (allocatornodes.Count + 1).ToString();
                    m.ListD.Add(nd);
                    td.AppendNodeParrent(nd, m.locator.d);
                    m.AIdentify(nd);
                }
                else
                {
                    // A device already in the tree is shown under the locator as a copy with a new
                    // ID, tied to the original through IDo, Odev and fd.links. Because it joins
                    // fd.links, removing fd also removes this copy. The copy is given fd's devM.
                    Device ld = fd.CopyDevice();
                    ld.ID = td.GetNewID();
                    ld.IDo = fd.ID;
                    ld.Odev = fd;
                    ld.devM = fd.devM;
                    m.ListD.Add(ld);
                    fd.links.Add(ld);
                    td.AppendNodeParrent(ld, m.locator.d);
                    m.UpdateNode(ld);
                }

                DevExpress.XtraTreeList.Nodes.TreeListNode locn = td.GetNode(m.locator.d);
                // Only the first discovered child expands the locator node; after that the user's
                // expand state is left alone.
                if (locn.Nodes.Count == 1) locn.Expand(false);
                td.RefreshTreeList();

            }
            catch (Exception ex)
            {
                // Errors are handed to Zapamatuj.LogException and not rethrown.
                Zapamatuj.LogException(ex);
            }
        }
        #endregion
        /// <summary>
        /// Refreshes the tree after the user drags a node to a new place.
        /// </summary>
        private void tlDevices_AfterDragNode(object sender, DevExpress.XtraTreeList.AfterDragNodeEventArgs e)
        {
            td.RefreshTreeList();
        }
        private void tlDevices_KeyDown(object sender, KeyEventArgs e)
        {
            // Removes the whole selection, the same as the Remove button.
            if (e.KeyValue == 46) //Delete
                RemoveItem();
        }

        /// <summary>
        /// Download, Config, Upgrade and Identify start disabled in the designer and from then on
        /// are enabled only while a node has focus.
        /// </summary>
        private void TlDevices_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (td.tlDevices.FocusedNode == null)
            {
                bDownload.Enabled = bConfig.Enabled = bUpgrade.Enabled = bIdentify.Enabled = false;
                return;
            }
            bDownload.Enabled = bConfig.Enabled = bUpgrade.Enabled = bIdentify.Enabled = true;
        }
    }
}
