/*
 * Lets the user manage database export jobs run by a remote service and choose what to export from
 * an instrument tree. Buttons build a MsgBody and send named commands (add, remove, edit plus
 * backup now, enable/disable, get all) through main.queues; most of them use the IDs taken from
 * the rows selected in the grid. A successful connection in simpleButton1_Click replaces
 * DataSource and then reloads, in this order: the export-setting tree, the instrument tree, the
 * user-set names, the archive checklist, and finally the enabled state of the panels. The
 * instrument tree is built either from the data source or, with no database, from a list of
 * MnameObject entries. In both cases DontUpdate flags keep the selection handlers quiet while
 * nodes are rebuilt, and the fields DataSource, FocusedExportConfig, SelectedRecords, UserSetNames
 * and name carry state between these steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR;
using Client.Panels.EnvisConfig;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ENVIS.Facade;
using log4net;
using ENVIS.Facade.DatabaseExport;
using ENVIS.Model;
using QUADETOR.Structures.SMP;
using System.ComponentModel;
using System.Linq;
using QUADETOR.JkpTransfomer;
using QUADETOR.JkpTransfomer.Structures;
using QUADETOR.Structures.SPH;
using System.Data;
using ENVIS.Facade.JkpPacks;
using QUADETOR.Remoting.Structures;
using PathElements = QUADETOR.JkpTransfomer.Structures.PathElements;
using ENVIS.Facade.Export;
using QUADETOR.Remoting.Message;

namespace Client.Panels
{
    public partial class PNL_DBExport2019 : XtraUserControl
    {
        #region addRemove

        /// <summary>
        /// Sends the current Setting to the service as a new export job, marked enabled. Nothing is
        /// sent unless main is set and isAllFilled passes.
        /// </summary>
        private void simpleButton3_Click(object sender, EventArgs e)
        {
            if (main != null && (isAllFilled()))
            {
                MsgBody msg = new MsgBody();
                msg.DBExport = Setting;
                msg.DBExport.Enabled = true;

                main.queues.Send("DBEXPORT_ADD", msg);
            }
        }

        #region Nastavení
        /// <summary>
        /// Asks the service to remove the jobs in the selected grid rows. Setting is cleared first,
        /// and nothing happens when no row with a job is selected.
        /// </summary>
        private void simpleButton5_Click(object sender, EventArgs e)
        {
            if (main != null)
            {
                MsgBody msg = new MsgBody();
                msg.ListLong = new List<long>();
                msg.ListLong.AddRange(GetSelectedIDS());
                if (msg.ListLong.Count > 0)
                {
                    Setting = null;
                    main.queues.Send("DBEXPORT_REMOVE", msg);
                }
            }
        }
        /// <summary>
        /// Walks dataGridView1.SelectedRows and takes the ID of each row whose Tag is a DBExport.
        /// Rows whose Tag is null or of another type are skipped, so the list can be empty, and its
        /// order follows the SelectedRows collection.
        /// </summary>
        List<long> GetSelectedIDS()
        {
            List<long> ids = new List<long>();
            foreach (DataGridViewRow selected in dataGridView1.SelectedRows)
            {
                if (selected.Tag is QUADETOR.Remoting.Structures.DBExport)
                    if (selected.Tag is QUADETOR.Remoting.Structures.DBExport)
                        ids.Add((selected.Tag as QUADETOR.Remoting.Structures.DBExport).ID);
            }
            return ids;
        }
        /// <summary>
        /// Only sends the request for all jobs, and sends nothing when main is null.
        /// </summary>
        public void GetSetting()
        {
            if (main != null)
                main.queues.Send("DBEXPORT_GETALL");
        }

        /// <summary>
        /// Sends the same ID list twice, first as an edit and then as an immediate backup request,
        /// and only when at least one job row is selected.
        /// </summary>
        private void simpleButton6_Click(object sender, EventArgs e)
        {
            if (main != null)
            {
                MsgBody msg = new MsgBody();
                msg.ListLong = new List<long>();
                msg.ListLong.AddRange(GetSelectedIDS());
                if (msg.ListLong.Count > 0)
                {
                    main.queues.Send("DBEXPORT_EDIT", msg);
                    main.queues.Send("DBEXPORT_BACKUPNOW", msg);
                }
            }
        }
        #endregion
        #endregion

        #region nepoužité
        void LoadProfiles()
        {
        }
        #endregion
        /// <summary>
        /// Connects to a database chosen through the facade and, on success, rebuilds every view
        /// that depends on the data source.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // The facade fills these four strings through the ref parameters. They describe the
            // connection that was made.
            string host = "", user = "", database = "", password = "";
            // The current session is disconnected, disposed and initialized again. Any exception
            // here is swallowed so that the connection attempt still runs.
            try
            {
                ENVIS.Model.DataLayerHelper.DALSession.Disconnect();
                ENVIS.Model.DataLayerHelper.DALSession.Dispose();

                ENVIS.Model.DataLayerHelper.DefaultSessionInit();
            }
            catch
            { }

            int conntype = ENVIS.Facade.EnvisFacade.Instance.ConnectDbAndTest("ENVIS.Online Client", "2.5.24.17692", false, ref user, ref host, ref database, ref password, null, true);
            // Only a return value of 1 is treated as success. For any other value the panel keeps
            // its lists, tree and data source unchanged.
            if (conntype == 1)
            {
                
                // Clears the connection list, the export tree and the focused config before the
                // new source is loaded, because ReloadExportSetting appends nodes without clearing
                // treeList1.
                listBoxControl1.Items.Clear();
                treeList1.Nodes.Clear();
                FocusedExportConfig = null;

                // Closes the old data source before its reference is dropped.
                if (DataSource != null)
                    DataSource.Close();

                DataSource = null;

              
                
                // The first item of this list is what linkLabel1_LinkClicked checks before it
                // reconnects.
                listBoxControl1.Items.Add(new QUADETOR.Remoting.Structures.ToDB(user, host, database, password));
                

                // The new data source wraps the session that was just initialized again.
                DataSource = new DBDataSource(ENVIS.Model.DataLayerHelper.DALSession);
                
                DataSource.Init(null);
               

                // The order matters. The tree and the lists must be filled before
                // InstrumentList_SelectionChanged builds the checklist from the selection, and
                // EnableDisablePanels last reads DataSource, FocusedExportConfig and the tree's
                // node count.
                ReloadExportSetting();
                FillInstrumentList();
                ReloadUserSet();
                InstrumentList_SelectionChanged(null, null);
                EnableDisablePanels();
            }
        }

        /// <summary>
        /// Adds each named node of the user-set tree to UserSetNames, prefixed with the field name.
        /// Before it descends into the children of a named node, it appends that node's name plus a
        /// one-character separator to name, then trims the same length off afterwards. For example,
        /// a root "A" with one child "B" adds "A", then "A\rB", and leaves name empty again.
        /// Unnamed nodes add nothing and don't change the prefix, but their children are still
        /// visited.
        /// </summary>
        void GetAllUsersets(ENVIS.Model.SettingTreeNode nodes)
        {
            if (nodes == null)
                return;
            if (nodes.Name != null)
                UserSetNames.Add(name + nodes.Name);
            if (nodes.Nodes == null || nodes.Nodes.Count < 1)
                return;
            if (nodes.Name != null)
                name += nodes.Name + "\r";
            foreach (ENVIS.Model.SettingTreeNode each in nodes.Nodes)
                GetAllUsersets(each);
            if (nodes.Name != null)
                name = name.Substring(0, name.Length - (nodes.Name + "\\").Length);
        }

        /// <summary>
        /// The flag stays true while the tree is rebuilt and is reset after it, even when
        /// DataSource is null. The load date returned in dt is not used.
        /// </summary>
        void ReloadExportSetting()
        {
            treelist1_DontUpdate = true;
            if (DataSource != null)
            {
                ENVIS.Model.SettingTreeNode nodes;
                DateTime dt;
                nodes = ENVIS.Model.SettingTreeNode.LoadExportNodes(DataSource.LoadSetting<ENVIS.Model.ENVISSettings>("Exports.EnvExports", out dt));
                SetRepNodes(nodes, null, treeList1);
            }
            treelist1_DontUpdate = false;
        }

        /// <summary>
        /// Copies a setting tree into a tree list. The root node itself is not added. Each child is
        /// appended under trnode with its Name and Data columns, and the method then recurses with
        /// the new node as the parent, so a null trnode puts the first level at the root.
        /// </summary>
        void SetRepNodes(ENVIS.Model.SettingTreeNode node, TreeListNode trnode, TreeList list)
        {
            if (node != null)
            {
                if (node.Nodes != null)
                {
                    foreach (ENVIS.Model.SettingTreeNode each in node.Nodes)
                    {
                        SetRepNodes(each, list.AppendNode(new object[] { each.Name, each.Data }, trnode), list);
                    }
                }
            }

        }

        /// <summary>
        /// Adds one export path to treeList1 without a database. For a path of several elements
        /// each element is appended under the previous one and only the last gets the config, so
        /// ["A","B","C"] gives A &gt; B &gt; C with the data on C. A single element becomes one
        /// root node that carries the data and receives focus.
        /// </summary>
        void SetRepNodesWODB(List<string> nodes, ENVIS.Model.ExportConfig data)
        {
            if (nodes == null)
                return;
            if (nodes.Count == 0)
            {
                return;
            }
            // The focus handler is detached while nodes are appended and focus moves, and it is
            // attached again at the end, so these focus changes don't run it.
            treeList1.FocusedNodeChanged -= treeList1_FocusedNodeChanged;
            treeList1.FocusedNodeChanged -= treeList1_FocusedNodeChanged;
            if (nodes.Count > 1)
            {
                TreeListNode parentNode = null;
                for (int i = 0; i < nodes.Count; i++)
                {
                    parentNode = treeList1.AppendNode(new object[] { nodes[i], i == nodes.Count - 1 ? data : null }, parentNode);
                }

            }
            else
            {
                treeList1.AppendNode(new object[] { nodes[0], data }, null);
                treeList1.FocusedNode = treeList1.Nodes.LastNode;
            }
            treeList1.ExpandAll();
            // In the multi-element case this method doesn't set focus, so the walk starts from
            // whatever node was focused before.
            if (treeList1.FocusedNode != null)
            {
                // Follows first children down to a leaf, because only leaves carry config data.
                TreeListNode focNode = treeList1.FocusedNode;
                while (focNode.HasChildren)
                {
                    if (focNode.Nodes != null)
                        if (focNode.Nodes.Count > 0)
                            focNode = focNode.Nodes[0];
                }
                treeList1.FocusedNode = focNode;
                if (treeList1 != null)
                    if (treeList1.FocusedNode != null)
                    {
                        // The Data column holds the serialized config as a string. A null or
                        // non-string value clears FocusedExportConfig; otherwise the string is
                        // deserialized against every export plugin found by PluginCollection.
                        string ec = treeList1.FocusedNode.GetValue("Data") as string;
                        if (ec == null)
                            FocusedExportConfig = null;
                        else
                        {
                            List<ENVIS.Facade.IExportPlugin> plugins = ENVIS.Model.PluginCollection.GetPluginObjects<ENVIS.Facade.IExportPlugin>();
                            FocusedExportConfig = ENVIS.Facade.ExportFilter.DeserializeExportConfig(plugins, ec);
                            
                        }
                    }
            }
            treeList1.FocusedNodeChanged += treeList1_FocusedNodeChanged;


        }

        /// <summary>
        /// With an empty export tree all five panels are disabled. Otherwise groupControl2 follows
        /// whether a data source exists, and the other four follow whether an export config is
        /// focused.
        /// </summary>
        void EnableDisablePanels()
        {
            if (treeList1 != null && treeList1.Nodes != null && treeList1.Nodes.Count > 0)
            {
                if (DataSource != null)
                    groupControl2.Enabled = true;
                else
                    groupControl2.Enabled = false;
                if (FocusedExportConfig != null)
                {
                    groupControl4.Enabled = true;
                    panelControl2.Enabled = true;
                    groupControl1.Enabled = true;
                    groupControl3.Enabled = true;
                }
                else
                {
                    groupControl4.Enabled = false;
                    panelControl2.Enabled = false;
                    groupControl1.Enabled = false;
                    groupControl3.Enabled = false;
                }
            }
            else
            {
                groupControl2.Enabled = false;
                groupControl4.Enabled = false;
                panelControl2.Enabled = false;
                groupControl1.Enabled = false;
                groupControl3.Enabled = false;
            }
        }

        /// <summary>
        /// Rebuilds the list of user-set names from the "Quants.QTree" setting. When DataSource is
        /// null, UserSetNames keeps its previous contents.
        /// </summary>
        void ReloadUserSet()
        {
            if (DataSource != null)
            {
                ENVIS.Model.SettingTreeNode usersets = null;
                DateTime dt;
                usersets = ENVIS.Model.SettingTreeNode.LoadQuantNodes(DataSource.LoadSetting<ENVIS.Model.ENVISSettings>("Quants.QTree", out dt));

                UserSetNames = null;
                UserSetNames = new List<string>();
                // The prefix must start empty because GetAllUsersets puts it in front of every
                // name it adds.
                name = "";
                GetAllUsersets(usersets);
            }
        }

        #region eventy
        private void simpleButton2_Click(object sender, EventArgs e)
        {

        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            
        }

        /// <summary>
        /// Marks every check box paint as handled without drawing anything, so no node check boxes
        /// are painted. Exceptions are swallowed so that painting continues.
        /// </summary>
        private void treeList1_CustomDrawNodeCheckBox(object sender, DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventArgs e)
        {
            
            try
            {
                e.Handled = true;
                object tag_ = e.Node.GetValue("Data");
                
            }
            catch
            {
            }
        }

        /// <summary>
        /// Nodes whose Data is a string, meaning a stored export config, are drawn dark green. Path
        /// nodes with null data keep the default colour.
        /// </summary>
        private void treeList1_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
        {
            try
            {
                object tag_ = e.Node.GetValue("Data");
                if (tag_ is string)
                    e.Appearance.ForeColor = Color.DarkGreen;
            }
            catch
            {
            }
        }

        /// <summary>
        /// A click outside any cell clears the row selection.
        /// </summary>
        private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = dataGridView1.HitTest(e.X, e.Y);

            // Check if a cell has been clicked - if not clear row selections
            if (hit.Type != DataGridViewHitTestType.Cell)
            {
                dataGridView1.ClearSelection();
            }

            // A right click on a row that isn't selected makes it the only selected row. A right
            // click inside an existing multi-row selection keeps that selection.
            if (e.Button == MouseButtons.Right &&
                hit.Type == DataGridViewHitTestType.Cell)
            {
                // Check if the cell is already selected, if not deselect all other rows and select the current one
                if (!dataGridView1.Rows[hit.RowIndex].Selected)
                {
                    dataGridView1.ClearSelection();
                    dataGridView1.Rows[hit.RowIndex].Selected = true;
                }
            }
        }

        private void labelControl4_Click(object sender, EventArgs e)
        {

        }

        private void UD_Hours_EditValueChanged(object sender, EventArgs e)
        {
     
        }


        private void listBoxControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The tooltip shows the full text of the selected item, or null when nothing is
            // selected.
            listBoxControl1.ToolTip = listBoxControl1.SelectedItem?.ToString();
        }
        private void listBoxControl2_SelectedIndexChanged(object sender, EventArgs e)
        {
            listBoxControl2.ToolTip = listBoxControl2.SelectedItem?.ToString();
        }
        #endregion

        #region InstrumentList
        /// <summary>
        /// Builds a three-level instrument tree from the data source: object, then identifier, then
        /// measurement record. Each node stores its display text, the source object, an empty
        /// column and the alias.
        /// </summary>
        void FillInstrumentList()
        {
            try
            {
                // The flag stops the selection and node-change handlers from reacting to each
                // appended node.
                InstrumentList_DontUpdate = true;
                InstrumentList.BeginUpdate();
                int col1Sort = treeListColumn1.SortIndex;
                System.Windows.Forms.SortOrder col1sorder = treeListColumn1.SortOrder;
                int col2Sort = treeListColumnAlias.SortIndex;
                System.Windows.Forms.SortOrder col2sorder = treeListColumnAlias.SortOrder;
                // Sorting is switched off while nodes are appended so that the positions in
                // InstrumentList.Nodes match the positions in objs and ids, which the parent
                // lookups below rely on. The saved sort settings are restored afterwards.
                treeListColumn1.SortOrder = System.Windows.Forms.SortOrder.None;
                treeListColumnAlias.SortOrder = System.Windows.Forms.SortOrder.None;
                SmpObjectDB[] objs = DataSource.GetObjects();
                // A null result is treated as no objects. A null DataSource throws here, and the
                // exception is logged by the catch below.
                if (objs == null) objs = new SmpObjectDB[0];
                int Ocount = 0;
                InstrumentList.Nodes.Clear();
                TreeListNode firstNodeToCheck = null;
                TreeListNode firstVisibleNode = null;
                foreach (SmpObjectDB objekt in objs)
                {
                    TreeListNode trObjekt = InstrumentList.AppendNode(new object[] { objekt.objekt, objekt, null, objekt.Alias }, null);
                    SmpIdentifyDB[] ids = DataSource.GetIdents(objekt);
                    if (ids != null)
                    {
                        foreach (SmpIdentifyDB ident in ids)
                        {
                            // The parent is found by the object's position in objs, which equals
                            // the position of its root node.
                            InstrumentList.AppendNode(new object[] { ident.ToString(), ident, null, null }, InstrumentList.Nodes[objs.ToList().IndexOf(objekt)]);
                            SmpMeasNameDB[] names = DataSource.GetRecords(ident);
                            if (names != null)
                            {
                                foreach (SmpMeasNameDB record in names)
                                {
                                    if (trObjekt != null && firstVisibleNode == null)
                                        firstVisibleNode = trObjekt;

                                    // Records go under the identifier node found by the object's
                                    // position and then the identifier's position in ids.
                                    TreeListNode tZapis = InstrumentList.AppendNode(new object[] { record.measName, record, null, record.Alias }, InstrumentList.Nodes[objs.ToList().IndexOf(objekt)].Nodes[ids.ToList().IndexOf(ident)]);
                                    if (tZapis != null && firstNodeToCheck == null)
                                        firstNodeToCheck = tZapis;
                                    Ocount++;
                                }
                            }
                        }
                    }
                }
                treeListColumn1.SortIndex = col1Sort;
                treeListColumn1.SortOrder = col1sorder;
                treeListColumnAlias.SortIndex = col2Sort;
                treeListColumnAlias.SortOrder = col2sorder;
               
            }
            catch (Exception e)
            {
                
                log.Error("Unexpected exception.", e);
            }
            // These lines run after the try/catch, so the update lock is released, the list and
            // the two mode buttons are enabled, and the flag is cleared even after an exception.
            InstrumentList.EndUpdate();
            InstrumentList.Enabled = true;
            BTN_Usets.Enabled = true;
            BTN_Archives.Enabled = true;
            InstrumentList_DontUpdate = false;
        }

        /// <summary>
        /// Vrací identifikátory reprezentované daným objektem
        /// </summary>
        /// <param name="objekt">Objekt</param>
        /// <returns>Identifikátory</returns>
        SmpIdentifyDB[] GetIdents(SmpObjectDB objekt)
        {
            // Returns a new array copied from Idents, or an empty array when Idents is null.
            List<SmpIdentifyDB> list = new List<SmpIdentifyDB>();
            if (objekt.Idents == null)
            {
                return list.ToArray();
            }
            list.AddRange(objekt.Idents);
            return list.ToArray();
        }

        /// <summary>
        /// Vrací jména záznamů reprezentované daným identifikátorem
        /// </summary>
        /// <param name="smpIdentify">Identifikátor</param>
        /// <returns>Jména</returns>
        SmpMeasNameDB[] GetRecords(SmpIdentifyDB smpIdentify)
        {
            // Returns a copy of Records. Records must not be null, because List.AddRange rejects
            // null.
            List<SmpMeasNameDB> list = new List<SmpMeasNameDB>();
            list.AddRange(smpIdentify.Records);
            return list.ToArray();
        }

        /// <summary>
        /// Collects the owning object of each name's identifier, skipping names that have no
        /// identifier. Duplicates are kept, one entry for each name.
        /// </summary>
        SmpObjectDB[] GetObjects(SmpMeasNameDB[] smpMeasName)
        {
            List<SmpObjectDB> list = new List<SmpObjectDB>();
            foreach (SmpMeasNameDB name in smpMeasName)
            {
                if (name.identifyDB != null)
                {
                    list.Add(name.identifyDB.objekt);
                }
            }
            return list.ToArray();

        }

        /// <summary>
        /// Builds the same three-level tree without a database, from MnameObject entries. Object
        /// nodes are keyed by their (Object, ObjectAlias) string pair, and the method then selects
        /// all roots and rebuilds SelectedRecordsMname from that selection.
        /// </summary>
        void FillInstrumentListWODB(List<MnameObject> list)
        {
            try
            {
                InstrumentList.Enabled = false;
                InstrumentList_DontUpdate = true;
                InstrumentList.BeginUpdate();
                int col1Sort = treeListColumn1.SortIndex;
                System.Windows.Forms.SortOrder col1sorder = treeListColumn1.SortOrder;
                int col2Sort = treeListColumnAlias.SortIndex;
                System.Windows.Forms.SortOrder col2sorder = treeListColumnAlias.SortOrder;
                treeListColumn1.SortOrder = System.Windows.Forms.SortOrder.None;
                treeListColumnAlias.SortOrder = System.Windows.Forms.SortOrder.None;
                List<string[]> objs = GetObjects(list);
                // This early return leaves BeginUpdate without its EndUpdate.
                if (objs == null)
                {
                    InstrumentList_DontUpdate = false;
                    return;
                }
                int Ocount = 0;
                InstrumentList.Nodes.Clear();
                TreeListNode firstNodeToCheck = null;
                TreeListNode firstVisibleNode = null;
                foreach (string[] objekt in objs)
                {
                    // The Objekt column of an object node holds the string pair itself, which
                    // GetSelectedObjects<string[]> later collects.
                    TreeListNode trObjekt = InstrumentList.AppendNode(new object[] { objekt[0], objekt, null, objekt[1] }, null);
                    SmpIdentifyDB[] ids = GetIdents(objekt, list);
                    if (ids != null)
                    {
                        foreach (SmpIdentifyDB ident in ids)
                        {
                            InstrumentList.AppendNode(new object[] { ident.ToString(), ident, null, null }, InstrumentList.Nodes[objs.IndexOf(objekt)]);
                            // Records are matched on the object pair only, so each identifier node
                            // gets every record of that object.
                            List<string[]> names = GetRecords(objekt, list);
                            if (names != null)
                            {
                                foreach (string[] record in names)
                                {
                                    if (trObjekt != null && firstVisibleNode == null)
                                        firstVisibleNode = trObjekt;

                                    TreeListNode tZapis = InstrumentList.AppendNode(new object[] { record[0], record, null, record[1] }, InstrumentList.Nodes[objs.IndexOf(objekt)].Nodes[ids.ToList().IndexOf(ident)]);
                                    if (tZapis != null && firstNodeToCheck == null)
                                        firstNodeToCheck = tZapis;
                                    Ocount++;
                                }
                            }
                        }
                    }
                }
                // Selecting every root makes GetSelectedObjects walk the whole visible tree.
                for (int i = 0; i < InstrumentList.Nodes.Count; i++)
                {
                    InstrumentList.Nodes[i].Selected = true;
                    InstrumentList.Selection.Add(InstrumentList.Nodes[i]);
                }
                // The walk is depth-first, so tobjs holds each object pair followed by its record
                // pairs, and tidents holds the identifiers in tree order.
                List<string[]> tobjs = GetSelectedObjects<string[]>();
                List<SmpIdentify> tidents = GetSelectedObjects<SmpIdentify>();
                SelectedRecordsMname = new List<MnameObject>();
                for (int i = 0; i < tidents.Count; i++)
                {
                    // Reads the object pair at position 2*i and the record pair at position 2*i+1.
                    // For example, with one object holding one identifier and one record, tobjs is
                    // [object, record], and i = 0 passes the record name and alias, then the
                    // object name and alias, then a copy of the identifier made through its byte
                    // array.
                    SelectedRecordsMname.Add(new MnameObject(tobjs[2*i+1][0], tobjs[2*i+1][1], tobjs[2*i][0], tobjs[2*i][1], new SmpIdentify(tidents[i].toByteArray())));
                }


                treeListColumn1.SortIndex = col1Sort;
                treeListColumn1.SortOrder = col1sorder;
                treeListColumnAlias.SortIndex = col2Sort;
                treeListColumnAlias.SortOrder = col2sorder;
                InstrumentList.ExpandAll();
            }
            catch (Exception e)
            {

                log.Error("Unexpected exception.", e);
            }
            InstrumentList.EndUpdate();
            InstrumentList_DontUpdate = false;
        }

        /// <summary>
        /// Returns {MName, MNameAlias} for every entry whose Object and ObjectAlias equal p[0] and
        /// p[1]. Duplicates are not removed.
        /// </summary>
        List<string[]> GetRecords(string[] p, List<MnameObject> list)
        {
            List<string[]> outp = new List<string[]>();
            foreach (MnameObject each in list)
            {
                if (each.Object == p[0] && each.ObjectAlias == p[1])
                    outp.Add(new string[] { each.MName, each.MNameAlias });
            }
            return outp;
        }

        /// <summary>
        /// Returns the distinct identifiers of the object given by p, in the order they are first
        /// seen. Each entry's identifier goes through a byte-array round trip into an SmpIdentifyDB
        /// and is compared with Equals. Here add means the identifier is already present.
        /// </summary>
        SmpIdentifyDB[] GetIdents(string[] p, List<MnameObject> list)
        {
            List<SmpIdentifyDB> outp = new List<SmpIdentifyDB>();
            SmpIdentifyDB tmp;
            foreach (MnameObject each in list)
            {
                if (each.Object != p[0] || each.ObjectAlias != p[1])
                    continue;
                bool add = false;
                foreach (SmpIdentifyDB ids in outp)
                {
                    SmpIdentifyDB outIdent = new SmpIdentifyDB();
                    outIdent.fromByteArray(each.SmpIdentify.toByteArray());
                    if (ids.Equals(outIdent))
                    {
                        add = true;
                        break;
                    }
                }
                if (!add)
                {
                    tmp = new SmpIdentifyDB();
                        tmp.fromByteArray(each.SmpIdentify.toByteArray());
                    outp.Add(tmp);
                }
            }
            return outp.ToArray();
        }

        /// <summary>
        /// Returns the distinct (Object, ObjectAlias) pairs in the order they are first seen. For
        /// example, entries (A,x), (A,y), (A,x) give [A,x] and [A,y].
        /// </summary>
        List<string[]> GetObjects(List<MnameObject> list)
        {
            List<string[]> outp = new List<string[]>();

            foreach (MnameObject each in list)
            {
                bool add = false;
                foreach (string[] oid in outp)
                {
                    if (oid[0] == each.Object && oid[1] == each.ObjectAlias)
                    {
                        add = true;
                        break;
                    }
                }
                if (!add)
                    outp.Add(new string[] { each.Object, each.ObjectAlias });
            }
            return outp;
        }

        /// <summary>
        /// Collects every value of type T in the Objekt column of the selected nodes and their
        /// visible descendants. Selecting both a parent and its child adds nothing twice, because
        /// AddObjectToList drops repeats.
        /// </summary>
        public List<T> GetSelectedObjects<T>()
        {
            List<T> objects = new List<T>();
            foreach (TreeListNode node in InstrumentList.Selection)
            {
                GetObjectsFromNode<T>(node, ref objects);
            }
            return objects;
        }
        public void GetObjectsFromNode<T>(TreeListNode node, ref List<T> objects)
        {
            // A hidden node is skipped together with its whole subtree.
            if (!node.Visible)
            {

                return;
            }
            object objNode = node.GetValue("Objekt");
            if (objNode is T)
            {
                AddObjectToList<T>(ref objects, (T)objNode);
            }
            foreach (TreeListNode node2 in node.Nodes)
            {
                GetObjectsFromNode<T>(node2, ref objects);
            }
        }

        /// <summary>
        /// Repeats are detected by reference identity through object casts, not by Equals, so two
        /// distinct objects with equal contents are both kept.
        /// </summary>
        private void AddObjectToList<T>(ref List<T> objects, T obj)
        {
            if (objects == null)
            {
                objects = new List<T>();
            }
            foreach (T t in objects)
            {
                if ((object)t == (object)obj)
                {
                    return;
                }
            }
            objects.Add(obj);
        }

        private void InstrumentList_SelectionChanged(object sender, EventArgs e)
        {
            // Ignored while the tree is being rebuilt. Otherwise it refreshes SelectedRecords and
            // the checklist and sets changed.
            if (InstrumentList_DontUpdate)
                return;
            SelectedRecords = GetSelectedObjects<SmpMeasNameDB>();
            DisableCheckboxes();
            setExportedArchive(SelectedRecords);
            changed = true;
            
        }
        /// <summary>
        /// Despite its name, this removes all checklist items.
        /// </summary>
        void DisableCheckboxes()
        {
            checkedListBoxControl1.Items.Clear();
        }

        /// <summary>
        /// Fills the checklist according to the mode button. In archive mode it adds one item per
        /// archive type found for the records, checked when data exists. In user-set mode it adds
        /// one unchecked item per user-set name with Tag true. When neither applies, the list stays
        /// empty.
        /// </summary>
        void setExportedArchive(List<SmpMeasNameDB> Records)
        {
            int selectionCount = InstrumentList.Selection.Count;
            DisableCheckboxes();
            MyChkItem2019 def = new MyChkItem2019(Resources.GlobalTR.ObjectList);
            if (BTN_Archives.Checked) //archivy
            {
                List<SmpArchiveTypes> archives;
                List<bool> measured;
                GetArchives(Records, out archives, out measured);
                int count = archives == null ? 0 : archives.Count;
                for (int i = 0; i < count; i++)
                {
                    // The archive type is cast to ushort and then to byte to look up its display
                    // name, and the type itself is kept in Tag.
                    def = new MyChkItem2019(ArchDescriptionDB.GetName((byte)(ushort)archives[i]));
                    def.Tag = archives[i];
                    checkedListBoxControl1.Items.Add(def);

                    checkedListBoxControl1.Items[checkedListBoxControl1.Items.Count - 1].CheckState = measured[i] ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
                    if (measured[i])
                    {
                        checkedListBoxControl1.Items[checkedListBoxControl1.Items.Count - 1].CheckState = System.Windows.Forms.CheckState.Checked;

                    }

                }
            }
            else if (BTN_Usets.Checked && UserSetNames != null)//uživatelské sady
            {
                for (int i = 0; i < UserSetNames.Count; i++)
                {
                    def = new MyChkItem2019(UserSetNames[i]);
                    def.Tag = true;
                    checkedListBoxControl1.Items.Add(def);

                    checkedListBoxControl1.Items[checkedListBoxControl1.Items.Count - 1].CheckState = System.Windows.Forms.CheckState.Unchecked;

                }
            }
        }

        /// <summary>
        /// Vytvoří seznam archivů, našeptá je a vrátí (metoda navazuje na existující metody)
        /// </summary>
        /// <param name="Records">Záznamy</param>
        /// <param name="archives">Vrácený seznam archivů</param>
        public void GetArchives(List<SmpMeasNameDB> Records, out List<SmpArchiveTypes> archives, out List<bool> measured)
        {
            archives = null;
            measured = null;
            try
            {
                
                if (DataSource == null)
                    return;
                if (Records == null || Records.Count == 0)
                    return;
                bool[] archs = new bool[QUADETOR.Structures.SMP.SmpArchiveBase.archiveNames.Length];
                for (int i = 0; i < archs.Length; i++)
                {
                    
                    archs[i] = false;
                }
                bool[] measurs = new bool[QUADETOR.Structures.SMP.SmpArchiveBase.archiveNames.Length];

                for (int i = 0; i < measurs.Length; i++)
                {
                    measurs[i] = false;
                }
                foreach (SmpMeasNameDB each in Records)
                {
                    foreach (ArchDescriptionDB arch in ArchDescriptionDB.GetArchiveList(each.identifyDB))
                        if (arch.ArchNum < archs.Length)
                        {

                            archs[arch.ArchNum] = true;
                            if (!measurs[arch.ArchNum])
                            {
                                measurs[arch.ArchNum] = DataSource.ExistSomeArchives(each, arch, null);
                            }
                        }
                }

                archives = new List<SmpArchiveTypes>();
                measured = new List<bool>();
                for (int i = 0; i < archs.Length; i++)
                {
                    if (archs[i])
                    {
                        archives.Add((SmpArchiveTypes)(ushort)i);
                        measured.Add(measurs[i]);

                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                return;


            }
        }
        #endregion

        /// <summary>
        /// Does the same refresh as the selection handler but leaves changed untouched.
        /// setExportedArchive clears the checklist itself.
        /// </summary>
        private void InstrumentList_NodeChanged(object sender, DevExpress.XtraTreeList.NodeChangedEventArgs e)
        {
            if (InstrumentList_DontUpdate)
                return;
            SelectedRecords = GetSelectedObjects<SmpMeasNameDB>();
            setExportedArchive(SelectedRecords);
        }

        /// <summary>
        /// Sends the selected job IDs with Bool false to disable them. BTN_enable_Click sends the
        /// same command with true.
        /// </summary>
        private void BTN_disable_Click(object sender, EventArgs e)
        {
            if (main != null)
            {
                MsgBody msg = new MsgBody();
                msg.ListLong = new List<long>();
                msg.Bool = false;
                msg.ListLong.AddRange(GetSelectedIDS());
                if (msg.ListLong.Count > 0)
                {
                    main.queues.Send("DBEXPORT_ENABLEDISABLE", msg);
                }
            }
        }

        private void BTN_enable_Click(object sender, EventArgs e)
        {
            if (main != null)
            {
                MsgBody msg = new MsgBody();
                msg.ListLong = new List<long>();
                msg.Bool = true;
                msg.ListLong.AddRange(GetSelectedIDS());
                if (msg.ListLong.Count > 0)
                {
                    main.queues.Send("DBEXPORT_ENABLEDISABLE", msg);
                }
            }
        }

        /// <summary>
        /// Reconnects only when a successful connection has put a ToDB item first in
        /// listBoxControl1. The work runs on a BackgroundWorker that has no completion handler and
        /// is not kept in a field.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {

            if (listBoxControl1.Items.Count > 0 && listBoxControl1.Items[0] is QUADETOR.Remoting.Structures.ToDB)
            {

                BackgroundWorker refreshDBbw = new BackgroundWorker();
                refreshDBbw.DoWork += refreshDBbw_DoWork;
                refreshDBbw.RunWorkerAsync();
            }

        }

        /// <summary>
        /// DoWork runs on a thread-pool thread, not on the UI thread.
        /// </summary>
        private void refreshDBbw_DoWork(object sender, DoWorkEventArgs e)
        {
            ReconnectDB();
        }
    }
}
