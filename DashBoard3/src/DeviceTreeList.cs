/*
 * Shows the Manager's Device list as a DevExpress tree and keeps Device fields and tree nodes in
 * step in both directions. CreateTreeNodes first appends a root node per device, then resolves the
 * IDo links and IDp parents and moves nodes under their parents; every node made here is recorded
 * in ListN, which GetNode searches by reference to map a Device to its node. RefreshTreeList later
 * adds nodes for new devices (CheckID), writes the tree's parent structure back into IDp and
 * Parent (SincTree), drops nodes whose device left ListD and rewrites each row's cells through
 * SetNode. Manager events reach SetNode after being marshalled onto the UI thread. Drag-and-drop
 * rules appear twice: CalcNodeDragImageIndex sets the cursor effect that DragOver applies, and
 * BeforeDropNode applies the same folder rules to the drop itself, turning some drops into new
 * linked copies.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using QUADETOR.Structures;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DashBoard3
{
    public partial class DeviceTreeList : XtraUserControl
    {
        /// <summary>
        /// Set by InitializeManager; its two update events drive SetNode, and TlDevices_Disposed
        /// detaches them again through this field.
        /// </summary>
        public Manager m;
        /// <summary>
        /// Holds whatever m.ListD returned; ID allocation, lookups, node building and refresh in
        /// this control all read this list, and drops add new devices to it.
        /// </summary>
        public List<Device> ListD;

        /// <summary>
        /// Must run after InitializeComponent because it overwrites the captions the designer set;
        /// cIP and cFW are not touched and keep their designer captions.
        /// </summary>
        void Translate()
        {
            cDT.Caption = Resources.GlobalTR.DeviceType;
            cNote.Caption = Resources.GlobalTR.Node;
            cOB.Caption = Resources.GlobalTR.Object;
            cProgress.Caption = Resources.GlobalTR.Progress;
            cRN.Caption = Resources.GlobalTR.RecordName;
            cSN.Caption = Resources.GlobalTR.SerialNumber;
            cStatus.Caption = Resources.GlobalTR.Status;
            cUser.Caption = Resources.GlobalTR.User;
        }



        /// <summary>
        /// Must be called before CreateTreeNodes, GetNewID or any refresh, since those read ListD;
        /// each call adds another subscription to both manager events.
        /// </summary>
        public void InitializeManager(Manager m)
        {
            this.m = m;
            ListD = m.ListD;
            m.UpdateNodeEvent += M_UpdateNode;
            m.UpdateNodeListEvent += M_UpdateNodeListEvent;
        }

        #region Behavior of the TreeList

        /// <summary>
        /// Every node appended by this control is added here, and GetNode finds a device's node
        /// only through this list, not by walking tlDevices.
        /// </summary>
        public List<TreeListNode> ListN = new List<TreeListNode>();

        /// <summary>
        /// When false, SincTree returns at once, so moving nodes in the tree does not change any
        /// device's IDp or Parent.
        /// </summary>
        public bool SynTreeList = true;

        /// <summary>
        /// ChangeEffect is cleared at the start of every CalcNodeDragImageIndex call and set only
        /// when that call decides an override; eff is the effect TlDevices_DragOver then forces.
        /// </summary>
        bool ChangeEffect;
        System.Windows.Forms.DragDropEffects eff;

        /// <summary>
        /// Handlers are attached after InitializeComponent because tlDevices and rProgress exist
        /// only once it has run.
        /// </summary>
        public DeviceTreeList()
        {
            InitializeComponent();
            Translate();

            tlDevices.DragDrop +=new System.Windows.Forms.DragEventHandler(this.TlDevices_DragDrop);
            tlDevices.DragEnter += new System.Windows.Forms.DragEventHandler(this.TlDevices_DragEnter);
            tlDevices.DragLeave += new System.EventHandler(this.TlDevices_DragLeave);
            tlDevices.DragOver += new System.Windows.Forms.DragEventHandler(this.TlDevices_DragOver);
            tlDevices.DragCancelNode += new System.EventHandler(TlDevices_DragCancelNode);
            tlDevices.AfterDragNode += TlDevices_AfterDragNode;
            tlDevices.AfterDropNode += TlDevices_AfterDropNode;
            tlDevices.BeforeDragNode += TlDevices_BeforeDragNode;
            tlDevices.BeforeDropNode += TlDevices_BeforeDropNode;
            tlDevices.CalcNodeDragImageIndex += TlDevices_CalcNodeDragImageIndex;
            tlDevices.QueryContinueDrag += TlDevices_QueryContinueDrag;
            tlDevices.ShowingEditor += TlDevices_ShowingEditor;
            tlDevices.CellValueChanged += tlDevices_CellValueChanged;
            tlDevices.CustomDrawNodeCell += tlDevices_CustomDrawNodeCell;
            tlDevices.Disposed += TlDevices_Disposed;
            rProgress.CustomDisplayText += rProgress_CustomDisplayText;
        }


        /// <summary>
        /// Unsubscribes from the manager so its events stop reaching SetNode after the tree is
        /// gone.
        /// </summary>
        private void TlDevices_Disposed(object sender, EventArgs e)
        {
            m.UpdateNodeEvent -= M_UpdateNode;
            m.UpdateNodeListEvent -= M_UpdateNodeListEvent;
        }

        /// <summary>
        /// Returns the topmost ancestor, not the direct parent: for node C under B under A it
        /// returns A, and a root node returns itself.
        /// </summary>
        TreeListNode GetParentNode(TreeListNode n)
        {
            if (n == null)
                return null;
            while (n.ParentNode != null)
            {
                n = n.ParentNode;
            }
            return n;
        }
        private void TlDevices_BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {


        }

        private void TlDevices_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {


        }

        private void TlDevices_AfterDragNode(object sender, AfterDragNodeEventArgs e)
        {
        }

        /// <summary>
        /// Decides the cursor while a node is dragged over e.Node; the result is stored in
        /// ChangeEffect and eff for DragOver and mirrors the rules BeforeDropNode enforces.
        /// </summary>
        private void TlDevices_CalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
        {
            ChangeEffect = false;
            if (e.Node == null)
                return;
            TreeListNode nSel = (sender as TreeList).FocusedNode;
            // Image index 0 is treated as dropping into e.Node and any other index as dropping
            // beside it, so np is the node the dragged one would become a child of (null at root
            // level).
            TreeListNode np = e.ImageIndex == 0 ? e.Node : e.Node.ParentNode;
            // Hovering over the dragged node's own position leaves the default effect.
            if (nSel == np)
                return;
            if (nSel == null)
                return;
            Device dSel = nSel.Tag as Device;
            if (dSel == null)
                return;

            //Перетасківаємо на гілку
            if (dSel.nodetype == Device.NodeType.Origins || dSel.nodetype == Device.NodeType.Locator || dSel.nodetype == Device.NodeType.Import)
            {
                // One of the three folder types may only sit at root level, so any target with a
                // parent folder is refused.
                if (np != null)
                {
                    //Скасовуємо
                    ChangeEffect = true;
                    eff = System.Windows.Forms.DragDropEffects.None;
                    e.ImageIndex = -1;
                }
                return;
            }

            // The rules below depend on which top-level tree the target and the source belong to.
            TreeListNode npp = GetParentNode(np);
            TreeListNode nsp = GetParentNode(nSel);
            Device dsp = nsp == null ? null : nsp.Tag as Device;

            // A target inside a Locator or Import tree is always refused.
            if (npp != null)
            {
                Device dp = npp.Tag as Device;
                if (dp.nodetype == Device.NodeType.Locator || dp.nodetype == Device.NodeType.Import)
                {
                    //Скасовуємо
                    ChangeEffect = true;
                    eff = System.Windows.Forms.DragDropEffects.None;
                    e.ImageIndex = -1;
                    return;
                }
                // Inside the Origins tree the drop is accepted only directly into the Origins
                // node, for a non-link device whose own top-level tree is one of the three folder
                // types.
                if (dp.nodetype == Device.NodeType.Origins)
                {
                    if (np != npp || dsp == null || dSel.isLink || (dsp.nodetype != Device.NodeType.Origins && dsp.nodetype != Device.NodeType.Locator && dsp.nodetype != Device.NodeType.Import))
                    {
                        //Скасовуємо
                        ChangeEffect = true;
                        eff = System.Windows.Forms.DragDropEffects.None;
                        e.ImageIndex = -1;
                        return;
                    }
                    return;
                }
            }
            // Reached when the target lies outside any folder tree; a source from a folder tree
            // gets the Link effect because BeforeDropNode will add a linked copy rather than move
            // it.
            if (dsp != null)
            {
                if (dsp.nodetype == Device.NodeType.Origins || dsp.nodetype == Device.NodeType.Locator || dsp.nodetype == Device.NodeType.Import)
                {
                    //Зміна копіювання
                    ChangeEffect = true;
                    eff = System.Windows.Forms.DragDropEffects.Link;
                    return;
                }
            }



        }

        /// <summary>
        /// Enforces the folder rules on the actual drop; setting e.Cancel stops the TreeList from
        /// moving SourceNode, which is also how the copy branch below keeps the source where it is.
        /// </summary>
        private void TlDevices_BeforeDropNode(object sender, BeforeDropNodeEventArgs e)
        {
            // A node whose Tag is not a Device is dropped with no checks.
            Device dSrc = e.SourceNode.Tag as Device;
            if (dSrc == null)
                return;

            //DstNode - це папка приземлення
            if (dSrc.nodetype == Device.NodeType.Origins || dSrc.nodetype == Device.NodeType.Locator || dSrc.nodetype == Device.NodeType.Import)
            {
                //Дозволено перетягувати лише у корінь
                if (e.DestinationNode != null)
                {
                    e.Cancel = true;
                }
                return;
            }

            // Same top-level tree lookup as in CalcNodeDragImageIndex, here with the destination
            // the TreeList reports.
            TreeListNode npp = GetParentNode(e.DestinationNode);
            TreeListNode nsp = GetParentNode(e.SourceNode);
            Device dsp = nsp == null ? null : nsp.Tag as Device;

            if (npp != null)
            {
                Device dp = npp.Tag as Device;
                if (dp.nodetype == Device.NodeType.Locator || dp.nodetype == Device.NodeType.Import)
                {
                    e.Cancel = true;
                    return;
                }
                if (dp.nodetype == Device.NodeType.Origins)
                {

                    // Into the Origins tree only directly under its root node, and only from a
                    // source whose top-level tree is one of the three folder types.
                    if (e.DestinationNode != npp || dsp == null || (dsp.nodetype != Device.NodeType.Origins && dsp.nodetype != Device.NodeType.Locator && dsp.nodetype != Device.NodeType.Import))
                    {
                        e.Cancel = true;
                        return;
                    }

                    return;
                }
            }



            //зберігається в папці All Instruments або додатки
            if (dsp != null)
            {
                // The source stays in its folder and a new device is created at the destination
                // instead; the move is cancelled in both branches.
                if (dsp.nodetype == Device.NodeType.Origins || (dsp.nodetype == Device.NodeType.Locator || dsp.nodetype == Device.NodeType.Import))
                {
                    //Створюємо копію приладу
                    if (dSrc.isLink)
                    {
                        // When the source is itself a link, the copy points at the source's Odev,
                        // so the new device refers to the same original rather than to the link.
                        Device dNew = dSrc.CopyDevice();
                        // GetNewID scans ListD, so it is called before the copy is added and the
                        // ID is not yet taken.
                        dNew.ID = GetNewID();
                        dNew.IDo = dSrc.Odev.ID;
                        dNew.Odev = dSrc.Odev;
                        dNew.devM = dSrc.Odev.devM;
                        ListD.Add(dNew);
                        dSrc.Odev.links.Add(dNew);
                        // Attaches the copy under the destination device, or at root level when
                        // there is no destination node.
                        AppendNodeParrent(dNew, e.DestinationNode == null ? null : e.DestinationNode.Tag as Device);
                        e.Cancel = true;
                    }
                    else
                    {
                        // A non-link source becomes the Odev of the new device and gets it added
                        // to its links.
                        Device dNew = dSrc.CopyDevice();
                        dNew.ID = GetNewID();
                        dNew.IDo = dSrc.ID;
                        dNew.Odev = dSrc;
                        dNew.devM = dSrc.devM;
                        ListD.Add(dNew);
                        dSrc.links.Add(dNew);
                        AppendNodeParrent(dNew, e.DestinationNode == null ? null : e.DestinationNode.Tag as Device);
                        e.Cancel = true;
                    }



                    //Переносимо додаток в корінь
                    if (!dSrc.isLink && (dsp.nodetype == Device.NodeType.Locator || dsp.nodetype == Device.NodeType.Import))
                    {
                        Device dor = ListD.Find(x => { return x.nodetype == Device.NodeType.Origins; });
                        if (dor != null)
                        {
                            TreeListNode nor = GetNode(dor);
                            if (nor != null)
                            {
                                tlDevices.MoveNode(e.SourceNode, nor);
                            }
                        }

                    }
                }
       
            }
        }

        private void TlDevices_AfterDropNode(object sender, AfterDropNodeEventArgs e)
        {
        }

        private void TlDevices_DragCancelNode(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Applies the effect chosen by the last CalcNodeDragImageIndex call; without a flagged
        /// override the TreeList's own effect stays.
        /// </summary>
        private void TlDevices_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (ChangeEffect)
            {
                e.Effect = eff;
            }
        }
        private void TlDevices_DragLeave(object sender, EventArgs e)
        {


        }

        private void TlDevices_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {


        }

        private void TlDevices_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {

        }



        /// <summary>
        /// Editing starts on double click; folder devices of the three types cannot be edited,
        /// other devices can edit cNote, the only column left editable by InitializeComponent.
        /// </summary>
        private void TlDevices_ShowingEditor(object sender, CancelEventArgs e)
        {
            TreeListNode tn = (sender as TreeList).FocusedNode;
            if (tn == null)
                return;
            Device d = tn.Tag as Device;
            if (d == null)
                return;
            if (d.nodetype == Device.NodeType.Origins)
            {
                e.Cancel = true;
            }
            if (d.nodetype == Device.NodeType.Locator)
            {
                e.Cancel = true;
            }
            if (d.nodetype == Device.NodeType.Import)
            {
                e.Cancel = true;
            }
        }


        /// <summary>
        /// Copies an edited cNote cell back into the device; folder devices are skipped, and a null
        /// cell value leaves the old cNote in place.
        /// </summary>
        private void tlDevices_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            TreeListNode tn = e.Node;
            Device d = tn.Tag as Device;
            if (d == null)
                return;
            if (d.nodetype == Device.NodeType.Origins)
                return;
            if (d.nodetype == Device.NodeType.Locator)
                return;
            if (d.nodetype == Device.NodeType.Import)
                return;

            if (e.Column == cNote)
            {
                object val = tn.GetValue(cNote);
                if (val != null)
                {
                    d.cNote = val.ToString();
                }
                return;
            }

        }

        /// <summary>
        /// Draws the status icon at the right edge of the cStatus cell, using the original device's
        /// status2 when the node is a link.
        /// </summary>
        private void tlDevices_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            Device d = e.Node.Tag as Device;
            if (d == null)
                return;
            bool isLink = d.isLink;
            if (d.isLink)
                d = d.Odev;
            if (e.Column == cStatus)
            {
                Image img = null;
                // None and any value not listed leave img null, so nothing is drawn, not even the
                // link marker below.
                if (d.status2 == Device.Estatus2.None)
                    img = null;

                if (d.status2 == Device.Estatus2.OK)
                    img = imageList1.Images[0];
                if (d.status2 == Device.Estatus2.Err)
                    img = imageList1.Images[1];
                if (d.status2 == Device.Estatus2.Stop)
                    img = imageList1.Images[2];
                if (d.status2 == Device.Estatus2.Info)
                    img = imageList1.Images[3];
                if (d.status2 == Device.Estatus2.Work)
                    img = imageList1.Images[4];

                if (img == null)
                    return;
                // Centres the icon vertically: with a 20 pixel cell and a 16 pixel icon, y = (20 -
                // 16) / 2 = 2; a cell shorter than the icon clamps y to 0.
                int y = (e.Bounds.Height - img.Height) / 2;
                if (y < 0)
                    y = 0;
                e.Graphics.DrawImage(img, new Rectangle(e.Bounds.Right - img.Width, e.Bounds.Top + y, img.Width, img.Height));


                // x where the status icon starts, so the second icon for a link is placed directly
                // to its left.
                int width = e.Bounds.Right - img.Width;
                if (isLink)
                {
                    // Links get a second icon, image 0, as a marker.
                    img = imageList1.Images[0];
                    y = (e.Bounds.Height - img.Height) / 2;
                    if (y < 0)
                        y = 0;
                    e.Graphics.DrawImage(img, new Rectangle(width - img.Width, e.Bounds.Top + y, img.Width, img.Height));
                }



            }


        }



        /// <summary>
        /// SetNode stores the Device object itself as the cProgress value, so e.Value is a Device
        /// here and the text comes from its progressS, or the original's for a link.
        /// </summary>
        private void rProgress_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            Device d = e.Value as Device;
            if (d == null)
                return;
            if (d.isLink)
                d = d.Odev;
            e.DisplayText = d.progressS;
        }

        private void tlDevices_BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {

        }

        private void tlDevices_DragLeave(object sender, EventArgs e)
        {

        }

        #endregion


        #region Robots with nodes
          
        /// <summary>
        /// Copies sort order of four columns and each column's position and width from another
        /// DeviceTreeList, matching columns by FieldName.
        /// </summary>
        public void LoadTreelist(DeviceTreeList tl)
        {
            try
            {
                //Treelist
                cDT.SortOrder = tl.cDT.SortOrder;
                cSN.SortOrder = tl.cSN.SortOrder;
                cOB.SortOrder = tl.cOB.SortOrder;
                cIP.SortOrder = tl.cIP.SortOrder;
                //Columns
                foreach (TreeListColumn col in tlDevices.Columns)
                {
                    // A missing column or null tl throws; the empty catch keeps whatever was
                    // copied before that point.
                    col.VisibleIndex = tl.tlDevices.Columns[col.FieldName].VisibleIndex;
                    col.Width = tl.tlDevices.Columns[col.FieldName].Width;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Returns the smallest ID from 0 to 999 not used by any device in ListD, or -1 when all
        /// 1000 are taken; with IDs {0, 1, 3} it returns 2.
        /// </summary>
        public int GetNewID()
        {
            // Because the scan reads ListD, the returned ID stays free only until a device gets
            // it; callers assign it or add the device before the next call.
            bool eq = true;
            for (int i = 0; i < 1000; i++)
            {
                eq = true;
                for (int k = 0; k < ListD.Count; k++)
                {
                    if (ListD[k].ID == i)
                    {
                        eq = false;
                        break;
                    }
                }
                if (eq)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// -1 marks an absent reference in IDo and IDp, so it returns null without scanning.
        /// </summary>
        public Device GetARbyID(int ID)
        {
            if (ID == -1)
                return null;
            for (int i = 0; i < ListD.Count; i++)
            {
                if (ListD[i].ID == ID)
                {
                    return ListD[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Compares Tag by reference, so only the node created for this exact Device object is
        /// found, and only if it is in ListN.
        /// </summary>
        public TreeListNode GetNode(Device d)
        {
            if (d == null)
                return null;
            foreach (TreeListNode n in ListN)
            {
                if (n.Tag == d)
                    return n;

            }
            return null;
        }

        /// <summary>
        /// Reads the nodes from the TreeList itself rather than from ListN.
        /// </summary>
        public List<TreeListNode> GetNodes()
        {
            return tlDevices.GetNodeList();
        }

        /// <summary>
        /// Builds nodes for the whole of ListD; each call appends a node per device, so it expects
        /// an empty tree.
        /// </summary>
        public void CreateTreeNodes(bool ControlPanel)
        {
            Device arr = null;
            // With ControlPanel true, ensures an Origins folder exists, gives it the localized
            // name and fills it before nodes are built.
            if (ControlPanel)
            {
                //створюємо кореневу папку
                Device dor = ListD.Find(x => { return x.nodetype == Device.NodeType.Origins; });
                if (dor == null)
                {
                    dor = new Device() { ID = GetNewID(), cNote = Resources.GlobalTR.AllInstruments, isNode = true, nodetype = Device.NodeType.Origins, expand = true };
                    ListD.Add(dor);
                }
                else
                {
                    dor.cNote = Resources.GlobalTR.AllInstruments;
                }

                //Усі прилади переносимо до All Instruments
                List<Device> lDev = ListD.FindAll(x => { return x.isLink == false && x.isNode == false; });
                // Each non-link, non-folder device not already directly under the folder gets a
                // copy placed in the folder, and the device's IDo is pointed at that copy.
                foreach (Device d in lDev)
                {
                    if (d.IDp != dor.ID) //прилад уже прилинкован
                    {
                        //Створюємо посилання на приладі
                        Device dLink = d.CopyDevice();
                        dLink.ID = GetNewID();
                        dLink.IDp = dor.ID;
                        ListD.Add(dLink);
                        d.IDo = dLink.ID;
                        dLink.links.Add(d);
                    }
                }

                //Перевіряємо посилання, які залишилися без приладу
                List<Device> linkDevices = ListD.FindAll(x => { return x.isLink == true && x.isNode == false; });
                foreach (Device d in linkDevices)
                {
                    if (ListD.Find(x => { return x.ID == d.IDo; }) == null)
                    {
                        //Створюємо заглушку приладу
                        Device dNew = d.CopyDevice();
                        dNew.ID = d.IDo;
                        dNew.IDp = dor.ID;
                        ListD.Add(dNew);
                        d.IDo = dNew.ID;
                        dNew.links.Add(d);
                    }
                }
            }

            //Створюємо перезнову піраміду дерева
            for (int i = 0; i < ListD.Count; i++)
            {
                if (ListD[i].ID == -1)
                {
                    //Знаходимо вільний ID
                    ListD[i].ID = GetNewID();
                }
                TreeListNode rn = tlDevices.AppendNode(ListD[i].GetPole(), null);
                rn.Tag = ListD[i];
                ListN.Add(rn);
            }

            //вставити зв"язки
            arr = null;
            // Resolves IDo into Odev and registers the device in its original's links; an IDo of
            // -1 or an unknown ID is skipped.
            for (int i = 0; i < ListD.Count; i++)
            {
                arr = GetARbyID(ListD[i].IDo);
                if (arr != null)
                {
                    ListD[i].Odev = arr;
                    arr.links.Add(ListD[i]);
                }
            }

            //вставити батьків
            arr = null;
            // Resolves IDp into Parent after all IDs are assigned, since a parent may come later
            // in ListD.
            for (int i = 0; i < ListD.Count; i++)
            {
                arr = GetARbyID(ListD[i].IDp);
                if (arr != null)
                {
                    ListD[i].Parent = arr;
                }
            }

            //Переносимо батьків
            for (int i = 0; i < ListD.Count; i++)
            {
                // Moves each node under its parent's node; a parent moved later takes its already
                // attached children with it.
                if (ListD[i].Parent != null)
                {
                    tlDevices.MoveNode(GetNode(ListD[i]), GetNode(ListD[i].Parent));
                }
            }
            //заносимо Expand
            for (int i = 0; i < ListD.Count; i++)
            {
                if (ListD[i].expand)
                {
                    GetNode(ListD[i]).Expand(false);
                }
            }

        }


        /// <summary>
        /// Adds a node for a device that has none: at root level when p is null (IDp untouched), or
        /// under p's node with IDp set to p.ID.
        /// </summary>
        public TreeListNode AppendNodeParrent(Device d, Device p)
        {
            if (d.ID == -1)
            {
                //Знаходимо вільний ID
                d.ID = GetNewID();
            }
            if (GetNode(d) == null && p == null)
            {
                TreeListNode rn = tlDevices.AppendNode(d.GetPole(), null);
                rn.Tag = d;
                ListN.Add(rn);
                return rn;
            }
            else
            {
                TreeListNode np = GetNode(p);
                if (GetNode(d) == null && np != null)
                {
                    TreeListNode rn = tlDevices.AppendNode(d.GetPole(), np);
                    rn.Tag = d;
                    ListN.Add(rn);
                    d.IDp = p.ID;
                    return rn;
                }
            }
            // Returned when the device already has a node, or p is given but has no node.
            return null;
        }

        /// <summary>
        /// Перевіряємо чи є нові прилади
        /// </summary>
        public void CheckID()
        {
            // Gives each device added to ListD since the last build a root-level node, assigning
            // an ID first if it has -1.
            for (int i = 0; i < ListD.Count; i++)
            {
                if (ListD[i].ID == -1)
                {
                    //Знаходимо вільний ID
                    ListD[i].ID = GetNewID();
                }
                if (GetNode(ListD[i]) == null)
                {
                    TreeListNode rn = tlDevices.AppendNode(ListD[i].GetPole(), null);
                    rn.Tag = ListD[i];
                    ListN.Add(rn);
                }
            }
        }

        /// <summary>
        /// залежність ліст-трі
        /// </summary>
        public void SincTree()
        {
            // Writes the tree's current shape into the devices: a root node sets IDp to -1 and
            // leaves Parent as it was, a child takes its parent node's Device as Parent and that
            // ID as IDp.
            if (!SynTreeList)
                return;
            for (int i = 0; i < ListD.Count; i++)
            {
                if (GetNode(ListD[i]) != null)//Перевірка
                {
                    //Знаходимо батька в дереві
                    if (GetNode(ListD[i]).ParentNode == null)
                    {
                        ListD[i].IDp = -1;
                    }
                    else
                    {
                        ListD[i].Parent = GetNode(ListD[i]).ParentNode.Tag as Device;
                        ListD[i].IDp = ListD[i].Parent.ID;
                    }

                }
            }
        }


        /// <summary>
        /// CheckID runs before SincTree, so a device just given a root node also gets IDp -1;
        /// BeginUpdate and EndUpdate batch all the changes into one repaint.
        /// </summary>
        public void RefreshTreeList()
        {
            tlDevices.BeginUpdate();


            CheckID();
            SincTree();


            for (int i = 0; i < tlDevices.Nodes.Count; i++)
            {
                if (RefreshNode(tlDevices.Nodes[i]))
                {
                    // A deleted node shifts later siblings down one place: with roots A, B, C and
                    // B deleted at i = 1, C moves to index 1 and i-- makes the loop visit it.
                    i--;
                }
            }

            tlDevices.EndUpdate();
        }


        /// <summary>
        /// Returns true when the node was deleted because its device is no longer in ListD, so the
        /// caller steps its index back.
        /// </summary>
        public bool RefreshNode(TreeListNode n)
        {
            if (n == null)
                return false;
            Device d = n.Tag as Device;
            if (!ListD.Contains(d))
            {
                tlDevices.DeleteNode(n);//видаляємо
                return true;
            }
            // Children are refreshed before SetNode runs for this node, so the collapsed child
            // count shown for a folder excludes deleted children.
            if (n.Nodes != null)
            for (int i = 0; i < n.Nodes.Count; i++)
            {
                if (RefreshNode(n.Nodes[i]))
                {
                    i--;
                }
            }
            SetNode(d);
            return false;
        }


        /// <summary>
        /// Перезапис для даного приладу
        /// </summary>
        public void SetNode(Device d)
        {
            if (d == null)
                return;
            TreeListNode n=GetNode(d);
            if (n == null)
                return;
            if (n.TreeList!=null)
            if (n.TreeList.IsDisposed)
                return;

            // Manager events and refreshes can both reach here; the lock serializes the cell
            // writes.
            lock (lockSetNode)
            {
                try
                {
                    // Folder rows show only their name and, when collapsed with children, a direct
                    // child count in cDT; expanded or empty folders show a blank there.
                    if (d.isNode)
                    {
                        n.SetValue(cNote, d.cNote);
                        n.SetValue(cDT, !n.Expanded && n.Nodes.Count > 0 ? ReportInterval.GetPadString("Device", n.Nodes.Count) : "");
                        return;
                    }

                    // The note comes from the node's own device even for a link; the remaining
                    // columns come from the original.
                    n.SetValue(cNote, d.cNote);

                    if (d.isLink)
                        d = d.Odev;

                    n.SetValue(cOB, d.cOB);
                    n.SetValue(cRN, d.cRN);
                    n.SetValue(cSN, d.cSN);
                    n.SetValue(cDT, d.cDT);
                    n.SetValue(cIP, d.cIP);
                    n.SetValue(cFW, d.cFW);

                    n.SetValue(cUser, d.LogedUserName);

                    n.SetValue(cProgress, d.progress);
                    // Overwrites the numeric progress just set; the Device stays as the cell value
                    // for rProgress_CustomDisplayText.
                    n.SetValue(cProgress, d);


                   
                    // Maps the status to localized text; a value not listed shows the NA text.
                    switch(d.status)
                    {
                        case Device.Estatus.None: n.SetValue(cStatus, Resources.GlobalTR.None); break;
                        case Device.Estatus.Ready: n.SetValue(cStatus, Resources.GlobalTR.Ready); break;
                        case Device.Estatus.NotIdentified: n.SetValue(cStatus, Resources.GlobalTR.NotIdentified); break;
                        case Device.Estatus.NotConnected: n.SetValue(cStatus, Resources.GlobalTR.NotConnected); break;
                        case Device.Estatus.Identyfing: n.SetValue(cStatus, Resources.GlobalTR.Identifying); break;
                        case Device.Estatus.EncryptionKey: n.SetValue(cStatus, Resources.GlobalTR.Encryption); break;
                        case Device.Estatus.Upgrading: n.SetValue(cStatus, Resources.GlobalTR.Upgrading); break;
                        case Device.Estatus.Configuring: n.SetValue(cStatus, Resources.GlobalTR.Configuring); break;
                        case Device.Estatus.Downloading: n.SetValue(cStatus, Resources.GlobalTR.Downloading); break;
                        case Device.Estatus.Busy: n.SetValue(cStatus, Resources.GlobalTR.Busy); break;
                        default: n.SetValue(cStatus, Resources.GlobalTR.NA); break;
                    }



                }
                catch
                {
                    // Any exception leaves the row with whatever cells were written before it.
                    return;
                }
            }
        }

        object lockSetNode = new object();
        /// <summary>
        /// The parameter is the list the event passes and shadows the ListD field.
        /// </summary>
        private void M_UpdateNodeListEvent(List<Device> ListD)
        {
            // When raised off the UI thread, the same call is queued onto it with BeginInvoke and
            // this call returns before the update runs.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() =>
                {
                    M_UpdateNodeListEvent(ListD);
                }));
                return;
            }

            tlDevices.BeginUpdate();

            foreach (Device d in ListD)
            {
                SetNode(d);
            }

            tlDevices.EndUpdate();
        }

        /// <summary>
        /// Same marshalling as M_UpdateNodeListEvent, for a single device.
        /// </summary>
        private void M_UpdateNode(Device d)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() =>
                {
                    M_UpdateNode(d);
                }));
                return;
            }

            tlDevices.BeginUpdate();
            SetNode(d);
            tlDevices.EndUpdate();
        }



        #endregion

        /// <summary>
        /// Повертає кількість дочірніх пристроїв
        /// </summary>
        static internal int CountDevices(TreeListNodes tns)
        {
            int Count = 0;
            if (tns.Count == 0) return 0;
            foreach (TreeListNode tn in tns)
            {
                if (!(tn.Tag as Device).isNode)
                    Count++;
                if (tn.Nodes.Count != 0)
                    Count += CountDevices(tn.Nodes);
            }
            return Count;
        }
    }
}
