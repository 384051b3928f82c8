using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ENVIS.App;
using Xunit;
using static ENVIS.Tests.MainJobs.MainJobsTests;

namespace ENVIS.Tests.MainUiJobs
{
    /// <summary>
    /// The main program's window jobs on a .cea that e_get downloaded from the device stand-in: the
    /// View menu's submenus, the report's Stop and the virtual-device editor of the object list.
    /// </summary>
    public class MainUiJobsTests
    {
        static readonly BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        static T Field<T>(object target, string name) where T : class
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Any);
                if (f != null) return f.GetValue(target) as T;
            }
            throw new MissingFieldException(name);
        }

        /// <summary>The record's node of the object list, double-clicked (PanelTree.SelectMeasure).</summary>
        static void SelectRecord(MainForm form)
        {
            var tree = Field<DevExpress.XtraTreeList.TreeList>(form.panelTree, "InstrumentList");
            var node = AllNodes(tree.Nodes).First(n => n.GetValue("Objekt") is ENVIS.Model.SmpMeasNameDB);
            typeof(ENVIS.App.UI_panels.PanelTree).GetMethod("SelectMeasure", Any, null, new[] { typeof(DevExpress.XtraTreeList.Nodes.TreeListNode) }, null).Invoke(form.panelTree, new object[] { node });
        }

        /// <summary>The window shown, as the program runs (the editor shows its owner again when it closes), and the object list's first record focused and selected.</summary>
        static DevExpress.XtraTreeList.TreeList FocusFirstRecord(MainForm form)
        {
            form.Show();
            var tree = Field<DevExpress.XtraTreeList.TreeList>(form.panelTree, "InstrumentList");
            tree.FocusedNode = AllNodes(tree.Nodes).First(n => n.GetValue("Objekt") is ENVIS.Model.SmpMeasNameDB);
            tree.Selection.Set(tree.FocusedNode);
            return tree;
        }

        /// <summary>Object list ▸ Edit Virtual Device.</summary>
        static void EditVirtualDevice(object panelTree)
        {
            panelTree.GetType().GetMethod("editVirtualDeviceToolStripMenuItem_Click", Any).Invoke(panelTree, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// View ▸ Electricity meter of the selected record: the submenu opens with the panel's
        /// item, and clicking it shows the electricity-meter panel.
        /// </summary>
        [Fact]
        public void MainUi_ViewMenu_SubmenuOpensAndItsItemShowsThePanel()
        {
            WithFileOpen((form, cea) =>
            {
                SelectRecord(form);
                var view = AllControls(form).OfType<MenuStrip>().SelectMany(m => m.Items.OfType<ToolStripMenuItem>()).First(i => i.Text.Replace("&", "") == Resources.GlobalTR.View);
                view.ShowDropDown();
                var meter = view.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == Resources.GlobalTR.ElectricityMeter);
                meter.ShowDropDown();
                var item = meter.DropDownItems.OfType<ToolStripMenuItem>().FirstOrDefault(i => i.Available);
                Assert.NotNull(item);
                var panel = Field<DevExpress.XtraBars.Docking.DockPanel>(form, "dockPanelUniJaltaro");
                panel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                item.PerformClick();
                view.HideDropDown();
                Assert.Equal(DevExpress.XtraBars.Docking.DockVisibility.Visible, panel.Visibility);
            });
        }

        /// <summary>
        /// Object list ▸ Edit Virtual Device on an ordinary record: the editor opens over the selected
        /// record with the definitions over it, `+` adds a row, a name and OK store the virtual device;
        /// Edit Virtual Device on the new record opens the editor with the stored main-archive definition.
        /// </summary>
        [Fact]
        public void MainUi_VirtualDevice_CreatedOverTheRecordThenEdited()
        {
            WithFileOpen((form, cea) =>
            {
                var pt = form.panelTree;
                var tree = FocusFirstRecord(form);
                string created = null;
                int rows = 0;
                WithDialogs(f =>
                {
                    created = Field<DevExpress.XtraEditors.MemoEdit>(f, "memoMain").Text;
                    Field<DevExpress.XtraEditors.SimpleButton>(f, "btnPlusMain").PerformClick();
                    rows = Field<System.Collections.IList>(f, "RA").Count;
                    Field<DevExpress.XtraEditors.TextEdit>(f, "textEdit1").Text = "Virtual/Sum";
                    Field<DevExpress.XtraEditors.SimpleButton>(f, "btnOK").PerformClick();
                    return null;
                }, () => EditVirtualDevice(pt));
                Assert.Contains("U_avg_U1", created);
                Assert.Equal(2, rows);
                var virt = MainForm.dataSource.GetRecords((ENVIS.Model.SmpObjectDB)null).Single(r => r.measName == "Sum");
                Assert.Contains(MainForm.dataSource.DataStore.GetVirtualArchives(virt, virt.Session), v => v.key.ArchID == 0);

                tree.FocusedNode = AllNodes(tree.Nodes).First(n => n.GetValue("Objekt") == virt);
                string edited = null;
                WithDialogs(f =>
                {
                    edited = Field<DevExpress.XtraEditors.MemoEdit>(f, "memoMain").Text;
                    return DialogResult.Cancel;
                }, () => EditVirtualDevice(pt));
                Assert.Contains("U_avg_U1", edited);
            });
        }

        /// <summary>
        /// Edit Virtual Device with a definition of U1x2 = '0.U_U1' * 2 over the record: the virtual
        /// device's main archive lists U1x2 with the record's time range and, read as the program reads
        /// it, holds twice the record's U1 at each time, also after the editor's OK on it without a change.
        /// </summary>
        [Fact]
        public void MainUi_VirtualDevice_FormulaGivesTwiceU1()
        {
            WithFileOpen((form, cea) =>
            {
                var pt = form.panelTree;
                var tree = FocusFirstRecord(form);
                var rec = (ENVIS.Model.SmpMeasNameDB)tree.FocusedNode.GetValue("Objekt");
                var utd = new ENVIS.Model.UniTypeDescription();
                utd.Props.Add(new ENVIS.Model.VirtualPropDesc("U1x2", "V", null) { Vzorec = "'0.U_U1' * 2" });
                WithDialogs(f =>
                {
                    Field<DevExpress.XtraEditors.MemoEdit>(f, "memoMain").Text = ENVIS.Model.UniTypeDescription.Serialize(utd);
                    Field<DevExpress.XtraEditors.TextEdit>(f, "textEdit1").Text = "VirtObj/VD1";
                    Field<DevExpress.XtraEditors.SimpleButton>(f, "btnOK").PerformClick();
                    return null;
                }, () => EditVirtualDevice(pt));
                var virt = MainForm.dataSource.GetRecords((ENVIS.Model.SmpObjectDB)null).Single(r => r.measName == "VD1");
                var ds = MainForm.dataSource;
                Assert.Contains(ds.DataStore.GetProperties(virt, 0, null, false), p => p.QuantityAtribute.userName == "U1x2");
                Assert.NotNull(ds.DataStore.GetDateRange(virt, 0));
                var u1 = ds.GetRows(rec, new ENVIS.Model.ArchDescriptionDB(0, rec.identifyDB), null, ds.DefaultSession, 0, false).Cast<ENVIS.Model.UniArchiveBase>()
                    .ToDictionary(r => r.Time, r => Convert.ToDouble(r.GetType().GetProperty("U_U1_C").GetValue(r)));
                Func<System.Collections.Generic.List<(DateTime Time, double)>> x2 = () => ds.GetRows(virt, new ENVIS.Model.ArchDescriptionDB(0, virt.identifyDB), null, ds.DefaultSession, 0, false)
                    .Cast<ENVIS.Model.UniArchiveBase>().Select(r => (r.Time, Convert.ToDouble(r.GetType().GetProperty("U1x2_C").GetValue(r)))).ToList();
                var rows = x2();
                Assert.NotEmpty(rows);
                Assert.Equal(u1.Count, rows.Count);
                Assert.All(rows, r => Assert.Equal(2 * u1[r.Time], r.Item2, 3));

                // the editor's OK on VD1 without a change keeps its formula
                tree.FocusedNode = AllNodes(tree.Nodes).First(n => n.GetValue("Objekt") == virt);
                WithDialogs(f =>
                {
                    Field<DevExpress.XtraEditors.SimpleButton>(f, "btnOK").PerformClick();
                    return null;
                }, () => EditVirtualDevice(pt));
                rows = x2();
                Assert.Equal(u1.Count, rows.Count);
                Assert.All(rows, r => Assert.Equal(2 * u1[r.Time], r.Item2, 3));
            });
        }

        /// <summary>
        /// Edit Virtual Device with a definition missing its closing '&gt;', then with a formula missing
        /// its ')': OK shows the XML error, then the formula's, and the editor stays open; the corrected
        /// definition's OK (no "Duplicate type name" left by the failed formula) stores the device keyed
        /// to its own record, and the saved file opens again with the device's values.
        /// </summary>
        [Fact]
        public void MainUi_VirtualDevice_RetryAfterBadDefinitionIsSavedUnderItsOwnRecord()
        {
            WithFileOpen((form, cea) =>
            {
                var pt = form.panelTree;
                var rec = (ENVIS.Model.SmpMeasNameDB)FocusFirstRecord(form).FocusedNode.GetValue("Objekt");
                var utd = new ENVIS.Model.UniTypeDescription();
                utd.Props.Add(new ENVIS.Model.VirtualPropDesc("U1x2", "V", null) { Vzorec = "('0.U_U1' * 2)" });
                string xml = ENVIS.Model.UniTypeDescription.Serialize(utd);
                var errors = new System.Collections.Generic.List<string>();
                var handled = new System.Collections.Generic.HashSet<Form>();
                WithDialogs(f =>
                {
                    if (!handled.Add(f)) return null;
                    if (!(f is QUADETOR.GUILib.VirtualDeviceForm))
                    {
                        errors.Add(Field<DevExpress.XtraEditors.LabelControl>(f, "lblText").Text);
                        return DialogResult.OK;
                    }
                    var memo = Field<DevExpress.XtraEditors.MemoEdit>(f, "memoMain");
                    var ok = Field<DevExpress.XtraEditors.SimpleButton>(f, "btnOK");
                    Field<DevExpress.XtraEditors.TextEdit>(f, "textEdit1").Text = "VirtObj/VD1";
                    // outside this tick: the first OK's error box is answered by a later tick
                    f.BeginInvoke((Action)(() =>
                    {
                        memo.Text = xml.Substring(0, xml.Length - 1);
                        ok.PerformClick();
                        memo.Text = xml.Replace("* 2)", "* 2");
                        ok.PerformClick();
                        memo.Text = xml;
                        ok.PerformClick();
                        if (f.Visible) f.DialogResult = DialogResult.Cancel; // an OK that failed left the editor open
                    }));
                    return null;
                }, () => EditVirtualDevice(pt));
                Assert.Equal(2, errors.Count);
                Assert.Contains("XML", errors[0]);
                Assert.Contains("')' expected at 13", errors[1]);
                var virt = MainForm.dataSource.GetRecords((ENVIS.Model.SmpObjectDB)null).Single(r => r.measName == "VD1");
                Assert.NotEqual(rec.Id, virt.Id);
                Assert.Equal(virt.Id, MainForm.dataSource.DataStore.GetVirtualArchive(virt, 0, virt.Session).key.measName.Id);

                WithDialogs(Accept, () => form.SaveChanges(false, false));
                form.CloseDS();
                WithDialogs(Accept, () => Call(form, "OpenFile", cea));
                var ds = MainForm.dataSource;
                rec = ds.GetRecords((ENVIS.Model.SmpObjectDB)null).Single(r => r.Id == rec.Id);
                virt = ds.GetRecords((ENVIS.Model.SmpObjectDB)null).Single(r => r.measName == "VD1");
                var u1 = ds.GetRows(rec, new ENVIS.Model.ArchDescriptionDB(0, rec.identifyDB), null, ds.DefaultSession, 0, false).Cast<ENVIS.Model.UniArchiveBase>()
                    .ToDictionary(r => r.Time, r => Convert.ToDouble(r.GetType().GetProperty("U_U1_C").GetValue(r)));
                var rows = ds.GetRows(virt, new ENVIS.Model.ArchDescriptionDB(0, virt.identifyDB), null, ds.DefaultSession, 0, false).Cast<ENVIS.Model.UniArchiveBase>().ToList();
                Assert.NotEmpty(rows);
                Assert.Equal(u1.Count, rows.Count);
                Assert.All(rows, r => Assert.Equal(2 * u1[r.Time], Convert.ToDouble(r.GetType().GetProperty("U1x2_C").GetValue(r)), 3));
            });
        }

        /// <summary>
        /// Quantity tree ▸ Voltage event ▸ Voltage dip ▸ U1res ▸ Table of selected values: the events table
        /// shows the dip of phase L1 (the stand-in's first event, 150 V for 20 ms) with the event's columns.
        /// </summary>
        [Fact]
        public void MainUi_EventTableOfSelectedValues_ShowsTheEventsColumnsWithItsRow()
        {
            WithFileOpen((form, cea) =>
            {
                SelectRecord(form);
                var values = Field<DevExpress.XtraTreeList.TreeList>(form.panelTree, "ValuesList");
                var u1res = AllNodes(values.Nodes).First(n => n.Tag as string == "U1res");
                Call(form.panelTree, "SetNodeCheck", u1res, CheckState.Checked);
                values.FocusedNode = u1res;
                Call(form.panelTree, "tableOfSelectedValuesToolStripMenuItem_Click", null, EventArgs.Empty);
                var view = (DevExpress.XtraGrid.Views.Grid.GridView)form.panelUniPQEvent.dataNavigator1.grid.MainView;
                Assert.Equal(new[] { "Duration[s]", "Max[V]", "Phase", "Type" }, view.VisibleColumns.Select(c => c.Caption).Where(c => c != "Start time").OrderBy(c => c));
                Assert.Equal(1, view.RowCount);
                Assert.Equal(150f, view.GetRowCellValue(0, view.VisibleColumns.Single(c => c.Caption == "Max[V]")));
            });
        }

        /// <summary>
        /// Reports ▸ Default ▸ Statistics, Stop in its progress window at once: the report's work is
        /// cancelled, the window closes when the work has stopped and no report is shown.
        /// </summary>
        [Fact]
        public void MainUi_ReportStop_CancelsTheReport()
        {
            WithFileOpen((form, cea) =>
            {
                SelectRecord(form);
                var open = Application.OpenForms.OfType<QUADETOR.GUILib.FormProgress>().ToList();
                typeof(ENVIS.App.UI_panels.PanelTree).GetMethod("OpenReport", Any, null, new[] { typeof(string), typeof(bool), typeof(bool) }, null)
                    .Invoke(form.panelTree, new object[] { "DEFAULT/Statistics", false, true });
                var progress = Application.OpenForms.OfType<QUADETOR.GUILib.FormProgress>().Single(f => !open.Contains(f));
                var work = progress.bw;
                Field<DevExpress.XtraEditors.SimpleButton>(progress, "simpleButton1").PerformClick();
                WaitUntil(() => !work.IsBusy && progress.IsDisposed, "report work not ended");
                var until = DateTime.Now.AddSeconds(1);
                while (DateTime.Now < until) Application.DoEvents();
                Assert.Empty(AllControls(form).OfType<DevExpress.XtraPrinting.Control.PrintControl>());
            });
        }
    }
}
