using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using ENVIS.App.UI_panels;
using ENVIS.Facade;
using ENVIS.Model;
using Xunit;
using static ENVIS.Tests.MainJobs.MainJobsTests;

namespace ENVIS.Tests.Cbema
{
    /// <summary>
    /// Values tree ▸ CBEMA on a .cea that e_get downloaded from the device stand-in (every archive kind).
    /// </summary>
    public class CbemaTests
    {
        static readonly BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// The voltage-event node of the selected record lists the voltage dips (U1res..3Ures);
        /// with them checked CBEMA is enabled and opens with the file's dips: duration in seconds
        /// against the residual voltage in percent of the nominal 230 V (the stand-in's dips are
        /// 150..190 V for 20 ms..1 s).
        /// </summary>
        [Fact]
        public void Cbema_VoltageDips_OpensWithTheFileEvents()
        {
            WithFileOpen((form, cea) =>
            {
                var pt = form.panelTree;
                typeof(PanelTree).GetMethod("SelectMeasure", Any, null, new[] { typeof(TreeListNode) }, null).Invoke(pt, new object[] { RecordNode(form) });
                var values = Tree(form, "ValuesList");
                var events = AllNodes(values.Nodes).First(n => (n.Tag as ArchDescriptionDB)?.ArchNum == 5);
                var dips = events.Nodes.Cast<TreeListNode>().FirstOrDefault(n => n.GetDisplayText("Text") == SmpArchivePQEventDB.eventTypeTable[2]);
                Assert.NotNull(dips);
                Assert.Equal(new[] { "U1res", "U2res", "U3res", "3Ures" }, dips.Nodes.Cast<TreeListNode>().Select(n => n.GetDisplayText("Text")));

                Call(pt, "SetNodeCheck", dips, CheckState.Checked);
                values.FocusedNode = dips;
                Call(pt, "MenuValueList_Opening", null, new CancelEventArgs());
                Assert.True(Field<ToolStripMenuItem>(pt, "cBEMAToolStripMenuItem").Enabled);

                Call(pt, "cBEMAToolStripMenuItem_Click", null, EventArgs.Empty);
                // Not the dashboard's electricity meter chart.
                var pane = AllControls(form).OfType<GrafN>().Single(g => !form.panelDashboard.Contains(g)).ZedGraf.GraphPane;
                Func<ZedGraph.PointPair[]> points = () => pane.CurveList.Where(c => c.Label.Text != "RegionsCurve")
                    .SelectMany(c => Enumerable.Range(0, c.Points.Count).Select(i => c.Points[i])).ToArray();
                WaitUntil(() => points().Length > 0, "CBEMA not drawn");
                Assert.All(points(), p =>
                {
                    Assert.InRange(p.X, 0.019, 1.001);
                    Assert.InRange(p.Y, 150 / 2.3 - 0.01, 190 / 2.3 + 0.01);
                });
            });
        }
    }
}
