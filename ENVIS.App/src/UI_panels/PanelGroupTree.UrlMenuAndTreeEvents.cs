/*
 * Builds the per-device-URL submenus of the group tree and handles their clicks, along with the
 * tree's folder-add, rename and drag events. Menu handlers climb from the clicked item through
 * Collection.Owner to the URL item, whose Tag holds an SmpDeviceUrl, and sometimes one level
 * further to the record item. They then launch a DAQ process through MainForm.runDaq, show a
 * ConnectForm dialog, delete stored URLs or open an embedded WebView2 panel. Tree edits go to
 * UniDataStore and then reload the tree. During a drag, BeforeDragNode sets the shared permission
 * flags that CalcNodeDragImageIndex and DragOver read afterwards, and DragOver sets the dropType
 * that later image calculations check.
 */
using QUADETOR.Types;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using log4net;
using DevExpress.XtraTreeList;
using ENVIS.Model;
using ENVIS.Facade;
using QUADETOR.GUILib;
using QUADETOR.Communication;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.XtraLayout;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using ENVIS.App;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraNavBar;
using DevExpress.Utils;
using System.IO.Compression;
using DevExpress.Utils.Menu;
using QUADETOR.Lib;
using DevExpress.Utils.Drawing.Helpers;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using ENVIS.App.UI_panels;
using System.Threading.Tasks;
using DevExpress.XtraTreeList.Menu;
using Microsoft.Web.WebView2.WinForms;

namespace ENVIS.App.UI_panels
{
#pragma warning disable 1591

    public partial class PanelGroupTree : DevExpress.XtraEditors.XtraUserControl
    {
        #region Constructors
        #endregion
        #region URL menu params

        /// <summary>
        /// Fills urlItem's submenu and only then appends it to parent. The string Tags (null,
        /// "-ACTDATA", "-CFGS") become the OpenDAQ parameter. When oldCfg is set, a nested submenu
        /// is built instead, and its int Tags 0 to 5 are turned into "-CFG:n" by itemCFG_Click.
        /// When showDaq is false, the DAQ items are disabled and no Delete item is added.
        /// </summary>
        private void CreateURLItems(DXSubMenuItem urlItem, DXSubMenuItem parent, bool oldCfg, bool showDaq)
        {
           
            DXMenuItemCollection col = urlItem.Items;
            // No Tag here, so UrlSubItem_Click passes a null parameter to OpenDAQ.
            col.Add(new DXMenuItem(global::Resources.GlobalTR.OpenDevice, new EventHandler(UrlSubItem_Click)) { Enabled = showDaq});
            col.Add(new DXMenuItem(global::Resources.GlobalTR.ActualData, new EventHandler(UrlSubItem_Click)) { Tag = "-ACTDATA", Enabled = showDaq});
            if (oldCfg)
            {
                DXSubMenuItem cfgRootMenu = new DXSubMenuItem(global::Resources.GlobalTR.ShowConfigs);
                // These items sit one level deeper than the others, so itemCFG_Click climbs two
                // owners. For example, Tag 3 becomes the parameter "-CFG:3".
                cfgRootMenu.Items.Add(new DXMenuItem(global::Resources.GlobalTR.Install, new EventHandler(itemCFG_Click)) { BeginGroup = true, Tag = 3, Enabled = showDaq });
                cfgRootMenu.Items.Add(new DXMenuItem(global::Resources.GlobalTR.General, new EventHandler(itemCFG_Click)) { Tag = 1, Enabled = showDaq });
                cfgRootMenu.Items.Add(new DXMenuItem(global::Resources.GlobalTR.Archive, new EventHandler(itemCFG_Click)) { Tag = 0, Enabled = showDaq });
                cfgRootMenu.Items.Add(new DXMenuItem(global::Resources.GlobalTR.ElectricityMeter, new EventHandler(itemCFG_Click)) { Tag = 2, Enabled = showDaq });
                cfgRootMenu.Items.Add(new DXMenuItem(global::Resources.GlobalTR.InputOutput, new EventHandler(itemCFG_Click)) { Tag = 4, Enabled = showDaq });
                cfgRootMenu.Items.Add(new DXMenuItem(global::Resources.GlobalTR.PQSettings, new EventHandler(itemCFG_Click)) { Tag = 5, Enabled = showDaq });
                col.Add(cfgRootMenu);
            }
            else
            {
                col.Add(new DXMenuItem(global::Resources.GlobalTR.ShowConfigs, new EventHandler(UrlSubItem_Click)) { Tag = "-CFGS", Enabled = showDaq });
            }
            // Enabled is never set on this item, so it stays usable even without showDaq. The
            // handler itself acts only on TCP URLs.
            col.Add(new DXMenuItem(global::Resources.GlobalTR.ShowWeb, ShowWebItem_Click));
            if (showDaq)
                col.Add(new DXMenuItem(global::Resources.GlobalTR.Delete, new EventHandler(itemDel_Click)) { BeginGroup = true });
            parent.Items.Add(urlItem);
            
        }

        /// <summary>
        /// Expects the chain clicked item, then URL item (Tag SmpDeviceUrl), then record item (Tag
        /// SmpMeasNameDB). If any link is missing, the method quietly does nothing.
        /// </summary>
        private void ShowWebItem_Click(object sender, EventArgs e)
        {
            try
            {
                
                
                var mnu = sender as DXMenuItem;
                if (mnu != null)
                {
                    var url = (mnu.Collection.Owner as DXMenuItem);
                    if (url != null)
                    {
                        DXMenuItem parent=url.Collection.Owner as DXMenuItem;
                        if (parent != null)
                        {
                            var urlTag = url.Tag as SmpDeviceUrl;

                            if(urlTag != null)
                            {
                                var measNameDB = parent.Tag as SmpMeasNameDB;
                                if (measNameDB != null)
                                {
                                    DeviceUrl devUrl = new DeviceUrl(urlTag.key.deviceUrl);

                                    // A URL that is not TCP has no IP address to browse, so no
                                    // panel is opened.
                                    if (!devUrl.isTCP)
                                        return;

                                    // Plain http on the device IP, with no port or path added.
                                    string url2 = "http://" + devUrl.IP;
                                    string title = measNameDB == null ? devUrl.IP : measNameDB.RecordAndObject;


                                    string tempDir = SystemInfo.GetTempPath();


                                    // Every web panel uses this same profile folder under the temp
                                    // path.
                                    string path = tempDir + "ENVIS\\WebView2";

                                    try
                                    {
                                        // Clears a leftover profile before the new browser starts.
                                        // Any failure, for example a missing or locked folder, is
                                        // ignored.
                                        Directory.Delete(path, true);
                                    }
                                    catch
                                    {
                                    }


                                    var wb = new WebView2();
                                    // Disposing the control schedules removal of the profile
                                    // folder again.
                                    wb.Disposed += Wb_Disposed;



                                    // CreationProperties take effect only if set before the
                                    // browser core initializes, which assigning Source starts.
                                    // Private mode and the tiny disk cache keep device pages from
                                    // piling up on disk.
                                    wb.CreationProperties=new Microsoft.Web.WebView2.WinForms.CoreWebView2CreationProperties() { UserDataFolder = path, IsInPrivateModeEnabled = true, AdditionalBrowserArguments = "--disk-cache-size=1 --disable-gpu-shader-disk-cache" };
                                    wb.Source = new Uri(url2);
                                    // The panel title is "W- " followed by the record and object
                                    // name.
                                    mainForm.AddPanel(wb, "W- " + title);


                                   
                                    
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, and the user sees no message.
                log.Error("Error in itemWeb_Click", ex);
            }
        }


        /// <summary>
        /// Deletes the shared profile folder one second later on a thread-pool task, so the UI
        /// thread does not wait. Errors such as files still in use are swallowed.
        /// </summary>
        private void Wb_Disposed(object sender, EventArgs e)
        {
            string path = SystemInfo.GetTempPath() + "ENVIS\\WebView2";
            Task.Run(async () =>
            {
                await Task.Delay(1000);
                try
                {
                    Directory.Delete(path, true);
                }
                catch
                {
                }
            });
        }


        /// <summary>
        /// The owner of the clicked item is the URL item. The clicked item's string Tag (null,
        /// "-ACTDATA" or "-CFGS") becomes the DAQ parameter.
        /// </summary>
        private void UrlSubItem_Click(object sender, EventArgs e)
        {
            var mnu = sender as DXMenuItem;
            if (mnu != null)
            {
                var url = (mnu.Collection.Owner as DXMenuItem);
                if (url != null)
                    OpenDAQ(url, mnu.Tag as string);
                    
            }
        }

        /// <summary>
        /// Only int Tags are handled. The config item sits inside the config submenu, which sits
        /// inside the URL item, hence the two Collection.Owner steps.
        /// </summary>
        private void itemCFG_Click(object sender, EventArgs e)
        {
            var mnu = sender as DXMenuItem;
            if (mnu != null)
            {
                var t = mnu.Tag;
                if (t is Int32)
                {
                    int i = (Int32)t;

                    var url = (mnu.Collection.Owner as DXMenuItem);
                    if (url != null)
                    {
                        var url1 = (url.Collection.Owner as DXMenuItem);
                        if (url1 != null)
                            OpenDAQ(url1, "-CFG:"+i.ToString());
                    }
                }
                    
            }
        }

        
        /// <summary>
        /// Saves the current SQL server, database and user name in the registry section "DS" before
        /// anything opens. It then branches on whether the URL item carries a stored SmpDeviceUrl.
        /// </summary>
        private void OpenDAQ(DXMenuItem urlItem,string param)
        {
            if (MainForm.dataSource is DBDataSource)
            {
                RegENVIS.writeString("DS", "lastSqlServerInstance", DataLayerHelper.serverName);
                RegENVIS.writeString("DS", "lastSqlDatabaseName", DataLayerHelper.databaseName);
                RegENVIS.writeString("DS", "lastSqlUserName", DataLayerHelper.userId);
            }
            
            // Without a stored URL, a modal ConnectForm is shown using the current data-source
            // session.
            if ((urlItem.Tag as SmpDeviceUrl) == null) // Otevře se OpenForm pro Offline
            {

                Session session = DBDataSource.GetSessionFromDS(MainForm.dataSource.DefaultSession);
                ConnectForm manager;

                // urlItem's own collection always contains urlItem, so index 0 exists. If that
                // first item carries a URL, it is handed to the dialog.
                SmpDeviceUrl deviceURL = urlItem.Collection[0].Tag as SmpDeviceUrl;
                if (deviceURL == null)
                    manager = new ConnectForm(param, session);
                else
                    manager = new ConnectForm(deviceURL.key.deviceUrl, param, session);
                manager.ShowDialog(this);


            }
            else // Otevře se a připojí a spustí ACT display Pro Online
            {
                // With a stored URL, a DAQ command line is built. For example, param "-CFG:2"
                // gives -CFG:2 -DEVURL:"<url>". A null param concatenates as empty, leaving a
                // leading space.
                MainForm.runDaq(param + " -DEVURL:\"" + (urlItem.Tag as SmpDeviceUrl).key.deviceUrl + "\"");
            }
        }
        #endregion


        #region Menu items


        #region ToolStripMenuItems
        /// <summary>
        /// The owner item's Tag must be an SmpIdentifyDB measurement group. The dialog runs with
        /// Connect = false, so it only collects a URL, and the first sibling's URL, if present, is
        /// preselected.
        /// </summary>
        private void addConnectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var mnu = sender as DXMenuItem;
                if (mnu != null)
                {
                    var rec = (mnu.Collection.Owner as DXMenuItem);
                    if (rec != null)
                    {
                        SmpIdentifyDB measGroup = rec.Tag as SmpIdentifyDB;
                        if (measGroup != null)
                        {

                            Session session = DBDataSource.GetSessionFromDS(MainForm.dataSource.DefaultSession);
                            ConnectForm manager;

                            SmpDeviceUrl deviceURL = mnu.Collection[0].Tag as SmpDeviceUrl;
                            if (deviceURL == null)
                                manager = new ConnectForm(null, session) { Connect = false };
                            else
                                manager = new ConnectForm(deviceURL.key.deviceUrl, null, session) { Connect = false };
                            // Only OK stores the URL for the group. Cancel leaves the database
                            // untouched.
                            if (manager.ShowDialog(this) == DialogResult.OK)
                            {
                                EnvisFacade.GetMRetisBll.addDeviceUrl(manager.URL.UrlString, measGroup);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex, null, null, false);
            }
        }

        /// <summary>
        /// The owner only has to be a menu item; its Tag is not read. The dialog result is not used
        /// afterwards.
        /// </summary>
        private void openNewConnectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var mnu = sender as DXMenuItem;
                if ((mnu != null) && (mnu.Collection.Owner as DXMenuItem != null))
                {

                    Session session = DBDataSource.GetSessionFromDS(MainForm.dataSource.DefaultSession);
                    ConnectForm manager;

                    SmpDeviceUrl deviceURL = mnu.Collection[0].Tag as SmpDeviceUrl;
                    if (deviceURL == null)
                        manager = new ConnectForm(null, session);
                    else
                        manager = new ConnectForm(deviceURL.key.deviceUrl, null, session);
                    manager.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex, null, null, false);
            }
        }

        /// <summary>
        /// Deletes the stored URL held in the owner item's Tag, without asking for confirmation.
        /// </summary>
        private void itemDel_Click(object sender, EventArgs e)
        {
            try
            {
                var mnu = sender as DXMenuItem;
                if (mnu != null)
                {
                    var url = (mnu.Collection.Owner as DXMenuItem);
                    if (url != null)
                    {
                        SmpDeviceUrl deviceURL = url.Tag as SmpDeviceUrl;
                        if (deviceURL != null)
                        {
                            deviceURL.Delete();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex, null, null, false);
            }
        }

        /// <summary>
        /// After confirmation, walks every item in the clicked item's own collection and deletes
        /// those whose Tag is an SmpDeviceUrl. The first exception ends the loop and goes to
        /// CatchSQL.
        /// </summary>
        private void itemDelAll_Click(object sender, EventArgs e)
        {
            try
            {
                if (AdvancedMessageBox.Show(global::Resources.GlobalTR.AreYouSureYouWantToDeleteAllConnection,
                                        global::Resources.GlobalTR.DeleteAllConnection, MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    var mnu = sender as DXMenuItem;
                    if (mnu != null)
                        foreach (DXMenuItem url in mnu.Collection)
                            {
                            SmpDeviceUrl deviceURL = url.Tag as SmpDeviceUrl;
                            if (deviceURL != null)
                            {
                                deviceURL.Delete();
                            }
                        }
                }
            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex, null, null, false);
            }

        }

        private void deleteDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // All selection handling and deletion happen in DeleteSelectedNodes.
            DeleteSelectedNodes();
        }

        /// <summary>
        /// Turns the dialog's choice into one or two ranges and raises DeleteMeasures once per
        /// range for the selected records.
        /// </summary>
        private void deleteByTimeDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                List<SmpMeasNameDB> groupNames = GetSelectedRecords();
                // Records whose PropsTypeDB equals 0x8002 are removed before the dialog ever sees
                // the list.
                groupNames.RemoveAll((x) => (int)x.identifyDB.PropsTypeDB == 0x8002);
                DateRange allDeviceRange = null;
                DateRange selRange = null;
                DateRange extraRange = null;
                DeleteByTimeForm.SelEnum what = DeleteByTimeForm.SelEnum.None;

                // Cancelling returns without any change. The using block disposes the form either
                // way.
                using (DeleteByTimeForm deleteForm = new DeleteByTimeForm(groupNames))
                {
                    if (deleteForm.ShowDialog(this) == DialogResult.OK)
                    {
                        allDeviceRange = deleteForm.AllInterval;
                        selRange = new DateRange(deleteForm.StartTime, deleteForm.EndTime);
                        what = deleteForm.selected;
                    }
                    else
                        return;
                }
                

                string mesAddStr;
                string extraAddStr = null;
                
                mesAddStr = null;
                extraRange = null;
                if (what == DeleteByTimeForm.SelEnum.InInterval)
                {
                    // If the selection starts exactly at the earliest device time, the start is
                    // moved 4 ms earlier so the range begins before it. For example, 10:00:00.000
                    // becomes 09:59:59.996.
                    if (selRange.DateMin == allDeviceRange.DateMin)
                        selRange.DateMin = selRange.DateMin.AddMilliseconds(-4);
                    mesAddStr = selRange.ToString("F", true, " - ");
                }
                else if (selRange.DateMin == allDeviceRange.DateMin)
                {
                    // A selection covering the whole span leaves nothing outside it to delete, so
                    // no event is raised.
                    if (selRange.DateMax == allDeviceRange.DateMax)
                        return;
                    mesAddStr = Resources.GlobalTR.From + " " + selRange.DateMax.ToLocalTime().ToString("F");
                    // DateMin must copy DateMax before DateMax is overwritten. The resulting range
                    // runs from the selection end to DateTime.MaxValue.
                    selRange.DateMin = selRange.DateMax;
                    selRange.DateMax = DateTime.MaxValue;
                }
                else if (selRange.DateMax == allDeviceRange.DateMax)
                {
                    mesAddStr = Resources.GlobalTR.To + " " + selRange.DateMin.ToLocalTime().ToString("F");
                    // Same swap in the other direction. The range runs from DateTime.MinValue to
                    // the selection start, and DateMax is set first so the old DateMin is still
                    // read.
                    selRange.DateMax = selRange.DateMin;
                    selRange.DateMin = DateTime.MinValue;
                }
                else
                {
                    // A selection strictly inside the data needs two ranges. For example, data 1
                    // to 31 January with selection 10 to 20 gives [MinValue, 10 Jan] and [20 Jan,
                    // MaxValue]. extraRange reads DateMax before selRange is changed.
                    extraRange = new DateRange(selRange.DateMax, DateTime.MaxValue);
                    selRange.DateMax = selRange.DateMin;
                    selRange.DateMin = DateTime.MinValue;
                    mesAddStr = Resources.GlobalTR.To + " " + selRange.DateMax.ToLocalTime().ToString("F");
                    extraAddStr = Resources.GlobalTR.From + " " + extraRange.DateMin.ToLocalTime().ToString("F");
                }
                // Holds dock-manager updates while the handlers of one or two DeleteMeasures
                // events run.
                mainForm.dockManager1.BeginUpdate();
                // Nothing is raised if no handler is attached or the filtered list is empty. Each
                // call gets its own HashSet copy.
                if ((DeleteMeasures != null)&&((groupNames.Count)>0))
                {

                    DeleteMeasures(this, new DeleteMeasuresArgs(groupNames.ToHashSet()) { Range = selRange, AddStr = mesAddStr });
                    if (extraRange != null)
                        DeleteMeasures(this, new DeleteMeasuresArgs(groupNames.ToHashSet()) { Range = extraRange, AddStr = extraAddStr });
                }
                mainForm.dockManager1.EndUpdate();
            }
            catch (Exception ex)
            {
                // Errors are only logged.
                log.Error("Unexpected error occured during deleting by time", ex);
            }
        }

        private void createDiagramMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Shown modeless and owned by this control, on the current data store.
                GroupDiagramForm cRMF = new GroupDiagramForm(getDS());
                cRMF.Show(this);
            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex, null, null, false);
            }
        }

        

        #endregion ToolStripMenuItems



        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Rebuilds the tree through UpdateTree.
            UpdateTree();
        }

        private void changePasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {            
            try
            {
                // UserCreateForm is opened with true. A false result from ChangePassword shows an
                // error box, and nothing else changes.
                using (UserCreateForm ucf = new UserCreateForm(true))
                {
                    if (ucf.ShowDialog(this) == DialogResult.OK)
                    {
                        var ds = this.getDS();
                        if (ds!=null)
                        {
                            // Uses Session.DefaultSession together with the store's current user
                            // ID and user.
                            if (!ds.ChangePassword(ds.UserID, ds.EUser, ucf.UserId, ucf.Password, Session.DefaultSession))
                            {

                                AdvancedMessageBox.Show(this,
                                                    Resources.GlobalTR.BadUserNameOrPassword,
                                                    Resources.GlobalTR.Error,
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex, null, null, false);
            }
        }
        #endregion Menu items

        #region TreeList Events
        
        /// <summary>
        /// Reacts only to node additions made outside tree building (creatingTree). The new node
        /// gets a name that is unique among its siblings, and a matching group is created in the
        /// store. On failure, errNode and cancelEdit mark the node for later handling.
        /// </summary>
        private void treeList1_NodeChanged(object sender, NodeChangedEventArgs e)
        {

            if (creatingTree)
                return;
            if (e.ChangeType == NodeChangeTypeEnum.Adding)
            {
                try
                {
                    cancelEdit = false;
                    treeList1.FocusedColumn = colGroup;
                    UniDataStore ds = getDS();
                    Session s = Session.DefaultSession;
                    TreeListNode node = e.Node;
                    string val = global::Resources.GlobalTR.NewFolder;
                    // Collects the sibling names that start with the default folder name. Nodes
                    // with no name are filtered out.
                    HashSet<string> vals= (node.ParentNode?.Nodes ?? treeList1.Nodes).Select((a) => a.GetValue(colGroup) as string).Where((a) => a?.StartsWith(val) ?? false).ToHashSet();
                    if (vals.Contains(val))
                    {
                        string form = val;
                        // Tries "(1)" to "(1000)". For example, with "X" and "X(1)" taken, the
                        // result is "X(2)". If every candidate is taken, "X(1000)" is used anyway.
                        for(int i=1;i<=1000;i++)
                        {
                            val = form + "(" + i.ToString() + ")";
                            if(!vals.Contains(val))
                                break;
                        }
                    }
                    e.Node.SetValue(colGroup, val);
                    
                            // A top-level node with no root GUID becomes a user group with the
                            // admin role for the current user. Any other node needs a permission
                            // checked on its parent's GUID path.
                            if ((node.Level == 0) && (root == Guid.Empty))
                            {
                                node.SetValue(colGUID, ds.AddUserGroup(val, ds.UserID, UniDataStore.RoleAdminId, s));
                            }
                            else
                            {
                                Guid[] arr = GetFullPathGUID(node.ParentNode);
                                if (ds.HasPermission(arr, ds.UserID, new Guid("e5fa0f46-2350-4a9e-8525-23538c8900ac"), s))
                                {
                                    // Stores the new subgroup's GUID in the node, using root as
                                    // the parent when the node has none. Only this branch fills
                                    // the type column.
                                    node.SetValue(colGUID, ds.AddSubGroup(val, (Guid)(node.ParentNode?.GetValue(colGUID) ?? root), s));
                                    node.SetValue(colType, global::Resources.GlobalTR.Folder);
                                }
                                else
                                {
                                    // The node stays in the tree for now but is flagged, so the
                                    // addition can be undone by code that reads cancelEdit and
                                    // errNode.
                                    errNode = e.Node;
                                    cancelEdit = true;
                                    AdvancedMessageBox.Show(this,
                                        global::Resources.GlobalTR.YouDontHaveRequiredPermissions,
                                        global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                            

                    

                }
                catch (Exception ex)
                {
                    errNode = e.Node;
                    cancelEdit = true;
                    mainForm.CatchSQL(ex, null, null, false);
                }

            }
        }

        private void treeList1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                // Only user edits of the name column on real nodes count, not the new-item row or
                // the auto-filter row.
                if (e.ChangedByUser && (e.Column == colGroup) && !(e.Node is TreeListNewItemNode) && !(e.Node is TreeListAutoFilterNode))
                {
                    UniDataStore ds = getDS();
                    if (ds != null)
                    {
                        Session s = Session.DefaultSession;

                        TreeListNode node = e.Node;
                        // This cast throws for a node without a GUID. The exception goes to
                        // CatchSQL.
                        Guid g = (Guid)node.GetValue(colGUID);
                        string val = e.Value as string;

                        // A node whose type column holds a CfgTypeEnum is a configuration; every
                        // other node is renamed as a group.
                        if (node.GetValue(colType) is UniDataStore.CfgTypeEnum)
                        {
                            ds.RenameCfg(val, g, s);
                        }
                        else
                        {
                            ds.RenameGroup(val, g, s);
                        }
                        // Reloads the tree so it shows the stored names.
                        UpdateTreeInternal();
                    }
                }
            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex, null, null, false);
            }

        }

        
        private void treeList1_BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
            // Drops every dragged node that has an ancestor also being dragged, so each subtree is
            // handled once. This changes e.Nodes in place.
            var nodes = e.Nodes as List<TreeListNode>;
            nodes.RemoveAll(a => nodes.FirstOrDefault(b => a.HasAsParent(b)) != null);
            // The count and the list are kept for the drop handling.
            NodesToDrop = nodes.Count;
            copyNodes = nodes;
            tr = false;
            msgRes = DialogResult.None;
            var configs = nodes.Where(a => a.GetValue(colType) is UniDataStore.CfgTypeEnum).ToList();
            // Configurations and groups need different permissions on every dragged node for
            // canMove. canHardLink depends only on a home permission.
            canMove = HasAllPermission(configs,"68b50613-3641-4482-941a-a32a0055de66")&& HasAllPermission(nodes.Where(a => !(a.GetValue(colType) is UniDataStore.CfgTypeEnum)),"b734bca7-4cc7-4e17-8f25-6c3bf3fe8273");
            canHardLink = HasHomePermission("108caae1-4684-4f2f-82ea-2bf247f544d5");
            anyCfg=configs.Count>0;
            anyGroup=configs.Count<nodes.Count;
        }
        private void treeList1_CalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
        {
            
            // -1 means no drop position, so nothing is checked.
            if ((e.ImageIndex == -1))
                return;

            TreeListNode toNode = e.Node;
            // Image indexes 1 and 2 resolve the target to the node's parent.
            if ((e.ImageIndex == 1) || (e.ImageIndex == 2))
                toNode = toNode?.ParentNode;
            allowDropNode = true;
            // A drop target at root level (no parent) is refused.
            if (toNode == null)
            {
                e.ImageIndex = -1;
                allowDropNode = false;
                return;
            }
            // Refuses drops into a configuration node. If groups are dragged, the target needs one
            // permission; if configurations are dragged, it needs another.
            if ((toNode.GetValue(colType) is UniDataStore.CfgTypeEnum) || ((anyGroup)&&(!HasPermission(toNode, "e5fa0f46-2350-4a9e-8525-23538c8900ac")))|| ((anyCfg) && (!HasPermission(toNode, "f5d5dce3-e5d5-43ff-9018-eec1eef56755"))))
            {
                e.ImageIndex = -1;
                allowDropNode = false;
                return;
            }
            // Unless the last DragOver chose copy (dropType 1), a drop is refused when every
            // dragged node already has this parent, since nothing would change.
            if (dropType != 1)
            {
                var p = e.DragArgs.Data as DataObject;
                var q = p.GetData(typeof(IDragNodesProvider)) as IDragNodesProvider;
                if ((q != null) && (q.DragNodes.Count((a) => a.ParentNode != toNode) == 0))
                {
                    e.ImageIndex = -1;
                    allowDropNode = false;
                    return;
                }
            }
            
        }
        /// <summary>
        /// Maps modifier keys to an effect and a dropType. Ctrl or Ctrl+Shift means copy (1).
        /// Ctrl+Alt with or without Shift means link (2), allowed only with canHardLink. Alt or
        /// Alt+Shift means link (3). No key or Shift alone means move (0), allowed only with
        /// canMove. An effect of 0 equals None.
        /// </summary>
        private void treeList1_DragOver(object sender, DragEventArgs e)
        {
            if (allowDropNode)
            {
                // Keeps the tree's own refusal instead of replacing it with a key-based effect.
                if (e.Effect == DragDropEffects.None)
                    return;
                switch (Control.ModifierKeys & (Keys.Shift | Keys.Control | Keys.Alt))
                {
                    case Keys.Control:
                    case Keys.Shift | Keys.Control:// CTRL
                        e.Effect = DragDropEffects.Copy;
                        dropType = 1;
                        break;

                    case Keys.Control | Keys.Alt:
                    case Keys.Shift | Keys.Control | Keys.Alt:
                        e.Effect = canHardLink ? DragDropEffects.Link : 0;
                        dropType = 2;
                        break;
                        


                    case Keys.Alt:
                    case Keys.Shift | Keys.Alt:
                        e.Effect = DragDropEffects.Link;
                        dropType = 3;
                        break;

                    default:
                        e.Effect = canMove ? DragDropEffects.Move : 0;
                        dropType = 0;
                        break;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
            
        }
        /// <summary>
        /// Saves a configuration of type Path in the parent folder that records where node lives.
        /// Nothing is saved if the parent holds no Guid in colGUID.
        /// </summary>
        private void SaveSoftLink(TreeListNode node, TreeListNode parent, UniDataStore ds, Session s)
        {
            Guid destFolder;
            if (parent.GetValue(colGUID) is Guid)
                destFolder = (Guid)parent.GetValue(colGUID);
            else
                return;


            string name = node.GetValue(colGroup) as string;
            var fullPathGUID = GetFullPathGUID(node);
            // The GUID path is reversed, and a leading Guid.Empty entry is removed.
            Array.Reverse(fullPathGUID);
            if (fullPathGUID[0] == Guid.Empty)
                fullPathGUID = fullPathGUID.Skip(1).ToArray();
            // The text path uses backslashes and has the "MyFolders\" prefix stripped when
            // present.
            string txt = GetFullPath(node, colGroup, "\\", 0);
                    string txt3 = global::Resources.GlobalTR.MyFolders + "\\";
                    if (txt.StartsWith(txt3))
                        txt = txt.Remove(0, txt3.Length);
            byte[] data;
            
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    // Layout: a length-prefixed UTF-8 string, then an int32 count, then 16 bytes
                    // per GUID. For example, three GUIDs add 4 + 48 bytes after the text.
                    writer.Write(txt);
                       
                            writer.Write((int)fullPathGUID.Length);
                            foreach (Guid g in fullPathGUID)
                                writer.Write(g.ToByteArray());
                           
                        
                    }
                    // ToArray still works after the writer has closed the stream. Disposing the
                    // writer flushes it first.
                    data = stream.ToArray();
                }
            
            // Stored under the node's name with result OK, for the current user.
            ds.SaveCfg(destFolder, name, UniDataStore.CfgTypeEnum.Path, data, UniDataStore.CfgResultEnum.OK, null, null, ds.UserID, s);

        }


        #endregion




    }
#pragma warning restore 1591
}
