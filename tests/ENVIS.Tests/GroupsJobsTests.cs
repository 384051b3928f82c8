// Jobs of the main program's Folders panel (Users and Folders in a .cea): move, delete, roles, config/status history, run through the panel's node menu.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DeviceStandIn;
using ENVIS.App;
using ENVIS.App.UI_panels;
using ENVIS.DAL;
using ENVIS.Model;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures;
using Resources;
using Xunit;

namespace ENVIS.Tests.MainJobs
{
    /// <summary>
    /// The Folders panel's jobs on the downloaded .cea opened with Users and Folders on
    /// (admin ▸ object ▸ record): each job is clicked in the node menu the panel builds, shown
    /// through the main window's bar manager as the program shows it.
    /// </summary>
    public class GroupsJobsTests
    {
        static readonly BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>The file opened with Users and Folders on, the tree built: the job gets the form, the panel and the record.</summary>
        static void WithFolders(Action<MainForm, PanelGroupTree, SmpMeasNameDB> job)
        {
            MainJobsTests.WithFileOpen((form, cea) =>
            {
                form.CloseDS();
                MainJobsTests.OpenWithUsersAndFolders(form, cea);
                var pg = (PanelGroupTree)typeof(MainForm).GetField("panelGroupTree", Any).GetValue(form);
                pg.GetType().GetMethod("UpdateTreeInternal", Any).Invoke(pg, null);
                job(form, pg, MainForm.dataSource.GetRecords((SmpObjectDB)null).First());
            });
        }

        static TreeList Tree(PanelGroupTree pg) { return (TreeList)typeof(PanelGroupTree).GetField("treeList1", Any).GetValue(pg); }

        static string Name(PanelGroupTree pg, TreeListNode n) { return n.GetValue("Group") as string; }

        static IEnumerable<TreeListNode> All(PanelGroupTree pg) { return MainJobsTests.AllNodes(Tree(pg).Nodes); }

        static TreeListNode Node(PanelGroupTree pg, string name) { return All(pg).FirstOrDefault(n => Name(pg, n) == name); }

        /// <summary>The node menu of the node (right-click), shown through the tree's menu manager.</summary>
        static DXPopupMenu Menu(PanelGroupTree pg, TreeListNode node)
        {
            var tree = Tree(pg);
            tree.Selection.Set(node);
            tree.FocusedNode = node;
            var menu = new DevExpress.XtraTreeList.Menu.TreeListMenu(tree);
            var e = new PopupMenuShowingEventArgs(menu, new TreeListHitInfo { HitInfoType = HitInfoType.Cell, Node = node }, Point.Empty);
            typeof(PanelGroupTree).GetMethod("treeList1_PopupMenuShowing", Any).Invoke(pg, new object[] { tree, e });
            ((DevExpress.Utils.Menu.IDXMenuManager)tree.MenuManager).ShowPopupMenu(menu, tree, Point.Empty);
            return menu;
        }

        /// <summary>The item reached by the captions (each the start of an item's caption), one level each.</summary>
        static DXMenuItem Item(DXSubMenuItem menu, params string[] path)
        {
            DXMenuItem item = menu;
            foreach (var p in path)
            {
                item = ((DXSubMenuItem)item).Items.FirstOrDefault(i => i.Caption != null && i.Caption.StartsWith(p));
                Assert.True(item != null, "no menu item " + p);
            }
            return item;
        }

        static List<string> Click(DXMenuItem item, Func<Form, DialogResult?> answer)
        {
            Assert.True(item.Enabled, item.Caption + " disabled");
            return MainJobsTests.WithDialogs(answer, item.GenerateClickEvent);
        }

        /// <summary>Checks the entries of the form's checked list that the test picks, then presses OK.</summary>
        static Func<Form, DialogResult?> Check(Func<string, bool> pick, Action<Form> before = null)
        {
            return f =>
            {
                before?.Invoke(f);
                var list = MainJobsTests.AllControls(f).OfType<CheckedListBox>().First();
                for (int i = 0; i < list.Items.Count; i++)
                    if (pick(list.Items[i].ToString())) list.SetItemChecked(i, true);
                MainJobsTests.AllControls(f).OfType<DevExpress.XtraEditors.SimpleButton>().First(b => b.Text == GlobalTR.OK).PerformClick();
                return null;
            };
        }

        static readonly Func<Form, DialogResult?> Accept = MainJobsTests.Accept;

        /// <summary>
        /// Move to ▸ admin on the record's folder: the folder is then directly under admin, and no
        /// longer under its object's folder in the open tree.
        /// </summary>
        [Fact]
        public void GroupsJobs_MoveRecordFolderToHome_OldNodeGone()
        {
            WithFolders((form, pg, rec) =>
            {
                var recNode = Node(pg, rec.measName);
                var objName = Name(pg, recNode.ParentNode);
                var menu = Menu(pg, recNode);
                Click(Item(menu, "admin", GlobalTR.MoveTo, "admin"), Accept);

                var moved = All(pg).Where(n => Name(pg, n) == rec.measName).ToList();
                Assert.Single(moved);
                Assert.Equal("admin", Name(pg, moved[0].ParentNode));
                Assert.DoesNotContain(Node(pg, objName).Nodes.Cast<TreeListNode>(), n => Name(pg, n) == rec.measName);
            });
        }

        /// <summary>
        /// Delete data on the object's folder (it holds the record's folder), confirmed: both
        /// folders leave the tree and the record leaves the file.
        /// </summary>
        [Fact]
        public void GroupsJobs_DeleteFolderWithRecord_FolderAndRecordGone()
        {
            WithFolders((form, pg, rec) =>
            {
                var objNode = Node(pg, rec.measName).ParentNode;
                var objName = Name(pg, objNode);
                Assert.Same(rec, Node(pg, rec.measName).GetValue("MeasName"));
                var shown = Click(Item(Menu(pg, objNode), "admin", GlobalTR.DeleteData), Accept);
                Assert.Contains(shown, d => d.StartsWith("AdvancedMessageBox"));

                Assert.Null(Node(pg, objName));
                Assert.Null(Node(pg, rec.measName));
                MainJobsTests.WaitUntil(() => MainForm.dataSource.GetRecords((SmpObjectDB)null).Length == 0, "record not deleted");
            });
        }

        /// <summary>
        /// Delete data on the object's folder while the tree's filter hides the record's folder
        /// under it: only shown items are deleted, so the hidden folder and its record stay.
        /// </summary>
        [Fact]
        public void GroupsJobs_DeleteFolderWithFilteredOutRecord_RecordStays()
        {
            WithFolders((form, pg, rec) =>
            {
                var objNode = Node(pg, rec.measName).ParentNode;
                var menu = Menu(pg, objNode);
                Node(pg, rec.measName).Visible = false;
                Click(Item(menu, "admin", GlobalTR.DeleteData), Accept);

                Assert.NotNull(Node(pg, rec.measName));
                var until = DateTime.Now.AddSeconds(2);
                while (DateTime.Now < until) Application.DoEvents();
                Assert.Single(MainForm.dataSource.GetRecords((SmpObjectDB)null));
            });
        }

        /// <summary>
        /// Assign role on the object's folder gives admin and the user group Users the READ role there
        /// (the folder's Users then hold it, Assign role opened again shows both ticked); Users ▸ Edit
        /// role gives the READ role the Rename permission.
        /// </summary>
        [Fact]
        public void GroupsJobs_AssignRoleAndEditRolePermissions_Stored()
        {
            WithFolders((form, pg, rec) =>
            {
                var ds = MainForm.dataSource.DataStore;
                var read = ds.GetRoles(null, DevExpress.Xpo.Session.DefaultSession).First(r => r.Name == "READ");
                var objName = Name(pg, Node(pg, rec.measName).ParentNode);
                Click(Item(Menu(pg, Node(pg, objName)), "admin", GlobalTR.AssignRole), Check(s => s == "admin - READ" || s == "Users - READ"));
                var users = Node(pg, objName).GetValue("Users");
                var roles = (List<UniDataStore.RoleUser>)users.GetType().GetField("Roles").GetValue(users);
                Assert.Contains(roles, r => r.RoleID == read.Id && r.User.Login == "admin");
                List<string> ticked = null;
                Click(Item(Menu(pg, Node(pg, objName)), "admin", GlobalTR.AssignRole), Check(s => false,
                    f => ticked = MainJobsTests.AllControls(f).OfType<CheckedListBox>().First().CheckedItems.Cast<object>().Select(o => o.ToString()).ToList()));
                Assert.Equal(new[] { "admin - READ", "Users - READ" }, ticked.OrderBy(t => t));

                var rename = UniDataStore.Permission.All.First(p => p.Name == "Rename");
                Assert.DoesNotContain(read.Permissions, p => p.Id == rename.Id);
                Click(Item(Menu(pg, Node(pg, objName)), GlobalTR.Users, GlobalTR.EditRole), Check(s => s.StartsWith(rename.Name), f =>
                {
                    var grid = MainJobsTests.AllControls(f).OfType<DataGridView>().First();
                    grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == "READ").Cells[0];
                }));
                read = ds.GetRoles(null, DevExpress.Xpo.Session.DefaultSession).First(r => r.Name == "READ");
                Assert.Contains(read.Permissions, p => p.Id == rename.Id);
            });
        }

        /// <summary>
        /// The record's node menu lists its stored configurations and status snapshots (Show
        /// Configs, Show Status); each item opens the configuration or status screen. The status
        /// is stored as a download with SaveStatus stores it: the device's status read at identify.
        /// </summary>
        [Fact]
        public void GroupsJobs_ConfigAndStatusHistory_ScreensOpen()
        {
            WithFolders((form, pg, rec) =>
            {
                var device = new StandIn(0, DateTime.UtcNow);
                device.Start();
                var devM = new DeviceManager(new QuadetorDeviceOperations(), null, null, null, null, "ENVIS.Tests", "1");
                try
                {
                    devM.AssignDevice(new DeviceUrl("tcp://127.0.0.1:" + device.Port + "/1/3000/2000"));
                    Assert.True(devM.Connect(false, false));
                    devM.IdentifyDevice(false, false);
                    var st = new UniversalConfigs(devM.uniS);
                    foreach (var item in st.lInfoData) item.Store = 1;
                    MainForm.dataSource.DataStore.SaveStatus(new UniStatus(rec, DateTime.UtcNow, st.GetConfigDescriptionBA().bytes, st.GetConfigDataBA().bytes, rec.Session));
                }
                finally
                {
                    devM.Disconnect(false);
                    device.Stop();
                }

                var menu = (DXSubMenuItem)Item(Menu(pg, Node(pg, rec.measName)), "admin");
                var configs = (DXSubMenuItem)Item(menu, GlobalTR.ShowConfigs);
                Assert.Single(configs.Items);
                Assert.Contains(Click(configs.Items[0], f => DialogResult.Cancel), d => d.StartsWith("SettingFormUNI"));
                var status = (DXSubMenuItem)Item(menu, GlobalTR.ShowStatus);
                Assert.Single(status.Items);
                Assert.Contains(Click(status.Items[0], f => DialogResult.Cancel), d => d.StartsWith("StatusFormUNI"));
            });
        }
    }
}
