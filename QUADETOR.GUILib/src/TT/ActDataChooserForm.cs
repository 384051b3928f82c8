/*
 * Dialog that loads the device's list of quantities into a checked list and then starts a download
 * of the checked ones. Load must be pressed first, because it creates the download manager and its
 * database session and fills the list; Test returns at once while no manager exists. Test writes
 * each check box back into its item, hands the list to the download manager and to ActDataC, and
 * then calls DownloadAct.
 */
using DevExpress.XtraEditors;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using ENVIS.Business;
using ENVIS.Model;
using QUADETOR.Types;
using QUADETOR.Types.Act;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static QUADETOR.Lib.UniDataCharts;
using QUADETOR.GUILib.TT.Act_Data;

namespace QUADETOR.GUILib.TT
{
    /// <summary>
    /// Vybírač aktuálních dat, které se budou monitorovat
    /// </summary>
    public partial class ActDataChooserForm : XtraForm
    {
        private DownloadManager dowMan;
        private UniversalConfigs UNI;
        private Dictionary<String, UniversalConfigs.InfoDataDownload> dict;
        public DeviceManager devM;

        /// <summary>
        /// Data container that Test updates with the chosen list; the caller must set it before
        /// Test runs with a loaded list.
        /// </summary>
        public SmpActDataC ActDataC;

        private void Translate()
        {
            Text = global::Resources.GlobalTR.QuantitySelection;
            bLoad.Text = global::Resources.GlobalTR.Load;
            bTest.Text = global::Resources.GlobalTR.Test;

        }
        public ActDataChooserForm()
        {
            InitializeComponent();

            Translate();

        }

        private void bLoad_Click(object sender, EventArgs e)
        {
            // Connection settings come from the last SQL Server values stored in the registry
            // under "DS", and each one defaults to an empty string.
            string server = RegENVIS.Read("DS", "lastSqlServerInstance", "");
            string database = RegENVIS.Read("DS", "lastSqlDatabaseName", "");
            string user = RegENVIS.Read("DS", "lastSqlUserName", "");
            string password = RegENVIS.Read("DS", "lastSqlPassword", "");

            dowMan = new DownloadManager(devM, null, EZpusobStahovani.RAM, EDestinationStahovani.MSSQL, 0);
            dowMan.Dest_Set(server,database,user,password);
            // Result is passed by ref, so the outcome of creating the session is written back onto
            // the download manager.
            dowMan.session = ServiceBll.serviceBll.CreateSession(dowMan.Server, dowMan.DB, dowMan.User, dowMan.Password, ref dowMan.Result, true);

            SmpMeasNameDB rec = new SmpMeasNameDB("MM", dowMan.devM.ident, dowMan.session);
            dowMan.RecPath = rec;

            dowMan.SetNewNotebook(rec.measName, rec.identifyDB.objekt.objekt);

            devM.GetCnfgchange(true);
            var tmp = ServiceBll.serviceBll.GetUniActDictList(devM, UniversalConfigs.EDataType.Limit);
            // The whole list is kept in the Tag so that Test can reach the same item objects the
            // check boxes show.
            clb.Tag = tmp;
            clb.Items.Clear();
            for (int i = 0; i < tmp.list.Count; i++)
                clb.Items.Add(tmp.list[i]);
        }
        private void bTest_Click(object sender, EventArgs e) {
            if (dowMan == null)
                return;
            dowMan.ActDictList = null;
            dowMan.AvgDictList = null;

            ActDictList ActDictList = clb.Tag as ActDictList;

            if (ActDictList != null)
            {
                for (int i = 0; i < clb.Items.Count; i++)
                    ((clb.Items[i].Value as ActDictList.ActDictItem)).Download = clb.Items[i].CheckState == CheckState.Checked;
                dowMan.devM.uniActcfgChange = 0;

                dowMan.ActDictList = ActDictList;
                dowMan.Archive = 0;

                dowMan.devM.uniAvgcfgChange = 0;
                dowMan.AvgDictList = ActDictList;
                dowMan.Archive = 18;
                dowMan.Avg = true;
                dowMan.Max = true;
                dowMan.Min = true;

                ActDataC.ActDictList = ActDictList;
                // Marks ActDataC's list as changed so that the container picks up the new
                // selection.
                ActDataC.ActDictListUpdate = true;
            }

            // If the Tag holds no list, both dictionary lists were reset to null above and the
            // download runs with them.
            ServiceBll.serviceBll.DownloadAct(dowMan, new TimeSpan(0, 1, 0));
            ServiceBll.serviceBll.DownloadAct(dowMan, new TimeSpan(0, 1, 0));
        }
    }
}
