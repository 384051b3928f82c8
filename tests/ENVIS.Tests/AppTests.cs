using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo;
using ENVIS.App;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Structures;
using Xunit;

namespace ENVIS.Tests
{
    /// <summary>
    /// The main program's start as it joins the parts: the command-line arguments reach the open
    /// call they name, and a data file opened through the main window's open path fills its tree.
    /// </summary>
    public class AppTests
    {
        static readonly DateTime T0 = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>A .cea with record "Plant/Feeder 1" and three U1 rows, written through the model's own store.</summary>
        static string MakeCea()
        {
            string cea = Path.Combine(Path.GetTempPath(), "envis_app_" + Guid.NewGuid().ToString("N") + ".cea");
            DataLayerHelper.DefaultSessionInit();
            Session s = Session.DefaultSession;
            var rec = new SmpMeasNameDB("Plant/Feeder 1", new QUADETOR.Structures.SMP.SmpIdentify { DeviceNo = 1, Identifycation = QUADETOR.Lib.CIdentification.SMQ }, s);
            var store = new UniDataStoreFile(cea);
            rec = store.SaveRecord(rec);
            var utd = new UniTypeDescription();
            utd.Props.Add(new UniPropDesc(typeof(float), "U1", "V", "U", "avg"));
            var uad = store.SaveArchiveDef(new UniArchiveDefinition(utd, s));
            var ua = new UniAppender(rec, uad, 0, 1000, store, s);
            for (int i = 0; i < 3; i++)
            {
                var ba = new ByteArray(12);
                ba.append_DateTime_BE(T0.AddSeconds(i));
                ba.append_float(230f + i);
                Assert.True(ua.AddRow(ba, out _));
            }
            Assert.True(ua.Finish(true));
            store.Finish();
            return cea;
        }

        /// <summary>The main window as the program builds it, without showing it (Shown would ask about file associations).</summary>
        static MainForm CreateMainForm(params string[] args)
        {
            var form = new MainForm(args);
            // The start-up splash closes when its worker is cancelled (normally in Shown).
            var bw = typeof(MainForm).GetField("bwMain", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form) as BackgroundWorker;
            bw.CancelAsync();
            return form;
        }

        /// <summary>The main window's Shown step (panels set up, then the arguments handled), as showing it runs it.</summary>
        static void RunShown(MainForm form)
        {
            // The stored "don't show again" answer to the first start's question about associating .cea files.
            QUADETOR.Lib.RegENVIS.writeInt("ShowMessage", "Asociate", 0);
            typeof(MainForm).GetMethod("MainForm_Shown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        static bool ProccedParameters(MainForm form)
        {
            return (bool)typeof(MainForm).GetMethod("ProccedParameters", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
        }

        [Fact]
        public void CommandLine_FileArgument_OpensThatFileAndFillsTheTree()
        {
            string cea = MakeCea();
            try
            {
                using (var form = CreateMainForm("FILE:" + cea))
                {
                    RunShown(form);
                    var ds = MainForm.dataSource as FileDataSource;
                    Assert.NotNull(ds);
                    Assert.Equal(Path.GetFullPath(cea), Path.GetFullPath(ds.FileName));
                    var tree = typeof(ENVIS.App.UI_panels.PanelTree).GetField("InstrumentList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form.panelTree) as DevExpress.XtraTreeList.TreeList;
                    Assert.Contains(AllNodes(tree.Nodes), n => (n.GetValue("Objekt") as SmpMeasNameDB)?.measName == "Feeder 1");
                    ds.Close();
                }
            }
            finally
            {
                File.Delete(cea);
            }
        }

        [Fact]
        public void CommandLine_Report_OpensTheSmallReportWindow()
        {
            using (var form = CreateMainForm("REPORT"))
            {
                Assert.Equal(new System.Drawing.Size(280, 600), form.Size);
                Assert.False(ProccedParameters(form));
                Assert.True(form.ReportMode);
            }
        }

        static System.Collections.Generic.IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> AllNodes(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode n in nodes)
            {
                yield return n;
                foreach (var c in AllNodes(n.Nodes))
                    yield return c;
            }
        }
    }
}
