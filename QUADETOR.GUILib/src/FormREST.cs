/*
 * Shows live measured values of a device reached through devM.identREST and lets the user pick
 * which archive quantities to download and where to put them. InitilizeData first restores
 * remembered choices from REG into the device's archives, then builds the archive tree and the 5
 * by 8 value grid and fills it once through UpdateData, which timer1 repeats every 10 s while
 * cUpdateAct is checked. Check-box edits in the tree are copied back into the archive items by
 * UpdateRESTbyTree. On close REG takes over those choices, is serialized with SaveToString and
 * written to the registry together with the tab, download mode, time range and destination.
 * bDownload_Click turns the current choices into a DownloadManager and hands it to the progress
 * form and ServiceBll.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Resources;
using QUADETOR.Lib;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using System.Linq;
using System.Drawing;
using ENVIS.Model;
using QUADETOR.GUILib.TT;
using ENVIS.Business;
using QUADETOR.Types;
using GridIO;
using System.IO;

namespace QUADETOR.GUILib
{
    public partial class FormREST : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Whatever this register already holds when InitilizeData runs is applied to the device's
        /// archives by UpdateToDevice; on close it is updated from the tree and stored under
        /// REST/REGSAVE.
        /// </summary>
        public RegisterSave REG = new RegisterSave(); //Archives register variables from REST.
        /// <summary>
        /// Every handler dereferences devM without a null check, so the caller must set it before
        /// InitilizeData and before any UI event can fire.
        /// </summary>
        public DeviceManager devM;
        /// <summary>
        /// Used by bDB_Click and bDownload_Click to pick and test a database connection.
        /// </summary>
        public IEnvisFacade envisFacade;
        /// <summary>
        /// Set to true at the end of FormREST_FormClosed, after the timer is stopped; nothing in
        /// this class reads it.
        /// </summary>
        public bool IsClosing = false;

        public FormREST()
        {
          // Translate must run after InitializeComponent because it overwrites the captions the
          // designer sets.
          InitializeComponent();
          Translate();
        }

        /// <summary>
        /// Replaces the designer's English texts with GlobalTR strings. The two cbDestination items
        /// are addressed by index, so their order (database first, file second) must stay as
        /// created in the designer; bDownload_Click treats index 0 as the database.
        /// </summary>
        private void Translate()
        {
            // Sets only the displayed text; the handlers read SelectedItem, and any item that is
            // not a DownloadType is treated as EZpusobStahovani.Chybejici.
            ADcombobox1.EditValue = GlobalTR.FindMissing;            
            ADcombobox1.ToolTip = GlobalTR.TypeOfLimitsForDownloading;
            ADdateEdit.ToolTip = GlobalTR.StartTimeOfTheDownloadArchive;
            ADdateEdit2.ToolTip = GlobalTR.EndTimeForDownloadingArchive;
            bDB.Text = GlobalTR.Database;
            bDownload.Text = GlobalTR.DownloadSelected;
            cbDestination.Properties.Items[0].Description = GlobalTR.Database;
            cbDestination.Properties.Items[1].Description = GlobalTR.File;
            colAvg.Caption = GlobalTR.Avg;
            colMinMax.Caption = GlobalTR.MinMax;
            colQuant.Caption = GlobalTR.ArchiveQuantity;
            cUpdateAct.Properties.Caption = GlobalTR.Update + " (10s)";
            labelControl10.Text = GlobalTR.DownloadProperties;
            labelControl11.Text = GlobalTR.FromTime + ":";
            labelControl12.Text = GlobalTR.ToTime + ":";
            labelControl19.Text = GlobalTR.Server + ":";
            labelControl2.Text = GlobalTR.Object + ":";
            labelControl21.Text = GlobalTR.Database + ":";
            labelControl3.Text = GlobalTR.RecordName + ":";
            labelControl5.Text = GlobalTR.Destination;
            labelControl7.Text = GlobalTR.DeviceInformation;
            labelControl9.Text = GlobalTR.Model + ":";
            TPAD.Text = GlobalTR.ActualData;
            TPARCH.Text = GlobalTR.Archives;
        }

        #region Initialize data

        /// <summary>
        /// Must be called once, after devM and REG are ready; list1 is never cleared here, so a
        /// second call appends a second copy of every archive node.
        /// </summary>
        public void InitilizeData()
        {
            try
            {
                // Without identREST nothing is built; the tree and text handlers below return
                // early on the same null.
                if (devM.identREST == null) return;
                this.Text = devM.ident.ToString();

                //Identification of device
                lConfIdentifyIdent.Text = devM.ident.ToString();

                // Restoring before the tree is built makes the node check values and archive names
                // show the remembered Save, Save2 and UserName.
                REG.UpdateToDevice(devM.identREST);

                List<ResArchive> Archives = devM.identREST.arch;

                TreeListNode n;
                RegisterSave.Device rd;

                for (int a = 0; a < Archives.Count; a++)
                {
                    // Tag scheme: "ARCH_" + archive name for an archive node and that key + "_" +
                    // item name for its children, e.g. archive "A1" with item "U" gives "ARCH_A1"
                    // and "ARCH_A1_U". UpdateRESTbyTree, list1_CellValueChanging and the focus and
                    // text handlers rebuild exactly these strings, so a change here must be made
                    // there too.
                    string key = "ARCH_" + Archives[a].name;
                    // An unnamed archive gets a default from its position, e.g. the third one
                    // becomes "Archive 2". The name is written into the archive object, so on
                    // close it also reaches REG.
                    if (string.IsNullOrEmpty(Archives[a].UserName))
                        Archives[a].UserName = "Archive " + a;

                    string name = Archives[a].name;
                    // Label format is "UserName (name)", e.g. "Archive 0 (A1)"; the same format is
                    // rebuilt in teConfIdentifyMeasName_TextChanged.
                    if(!String.IsNullOrEmpty(Archives[a].UserName))
                        name = Archives[a].UserName + " (" + Archives[a].name + ")";

                    // Value order follows the columns colQuant, colAvg, colMinMax. The
                    // archive-level Save and Save2 become null in UpdateToDevice when its items
                    // differ, which gives the parent row an unset check value.
                    n = list1.AppendNode(new object[] { name, Archives[a].Save, Archives[a].Save2 }, null);
                    n.Tag = key;

                    for (int i = 0; i < Archives[a].list.Count; i++)
                        list1.AppendNode(new object[] { Archives[a].list[i].name + "[" + Archives[a].list[i].jed + "]", Archives[a].list[i].Save, Archives[a].list[i].Save2 }, n).Tag = key + "_" + Archives[a].list[i].name;
                }

                // The register key is DeviceName and DeviceNumber joined without a separator, the
                // same key UpdateToDevice, UpdateFromDevice and
                // teConfIdentifyObject_EditValueChanged use.
                rd = REG.GetDevice(devM.identREST.DeviceName + devM.identREST.DeviceNumber);
                if (rd != null)
                    teConfIdentifyObject.Text = rd.Notebook;

                // Starts the record-name box with the first archive's name, although no archive
                // node has been focused yet.
                if (Archives.Count > 0)
                    teConfIdentifyMeasName.Text = Archives[0].UserName;

                // The first SetValue argument runs 0 to 4 over the phase headings and the second 0
                // to 7 over the quantity rows. Storing the object in gcREST.Tag is how UpdateData
                // finds it; UpdateData called before this point fails on a null and only logs the
                // exception.
                MyGridFunctions t = new MyGridFunctions(gcREST, gvREST, 5, 8);
                gcREST.Tag = t;

                t.Merger.AddMergedCell(0, 0, 0, "", true);
                t.Merger.AddMergedCell(0, 1, 1, "", true);
                t.Merger.AddMergedCell(0, 2, 2, "", true);
                t.Merger.AddMergedCell(0, 3, 3, "", true);
                t.Merger.AddMergedCell(0, 4, 4, "", true);
                t.SetValue(0, 0, GlobalTR.Quantity);
                t.SetValue(1, 0, "1");
                t.SetValue(2, 0, "2");
                t.SetValue(3, 0, "3");
                t.SetValue(4, 0, "3p");


                t.Merger.AddMergedCell(1, 0, 0, "", true);
                t.SetValue(0, 1, "ULN[V]");
                t.Merger.AddMergedCell(2, 0, 0, "", true);
                t.SetValue(0, 2, "ILN[A]");
                t.Merger.AddMergedCell(3, 0, 0, "", true);
                t.SetValue(0, 3, "PLN[W]");
                t.Merger.AddMergedCell(4, 0, 0, "", true);
                t.SetValue(0, 4, "QLN[var]");
                t.Merger.AddMergedCell(5, 0, 0, "", true);
                t.SetValue(0, 5, "SLN[VA]");
                t.Merger.AddMergedCell(6, 0, 0, "", true);
                t.SetValue(0, 6, "EP T1[Wh]");
                t.Merger.AddMergedCell(7, 0, 0, "", true);
                t.SetValue(0, 7, "EQ T1[varh]");

                // When the device reports no actual-data items, 21 default ones are added, three
                // per grid row. Their third argument is the key GetV asks for, e.g. "ULN1" for the
                // voltage of phase 1 in UpdateData.
                if (devM.identREST.act.Count == 0)
                {
                    devM.identREST.act.Add(new ResActDataItem("_ULN[0]", "V", "ULN1"));
                    devM.identREST.act.Add(new ResActDataItem("_ULN[1]", "V", "ULN2"));
                    devM.identREST.act.Add(new ResActDataItem("_ULN[2]", "V", "ULN3"));
                    devM.identREST.act.Add(new ResActDataItem("_ILN[0]", "A", "ILN1"));
                    devM.identREST.act.Add(new ResActDataItem("_ILN[1]", "A", "ILN2"));
                    devM.identREST.act.Add(new ResActDataItem("_ILN[2]", "A", "ILN3"));
                    devM.identREST.act.Add(new ResActDataItem("_PLN[0]", "W", "PLN1"));
                    devM.identREST.act.Add(new ResActDataItem("_PLN[1]", "W", "PLN2"));
                    devM.identREST.act.Add(new ResActDataItem("_PLN[2]", "W", "PLN3"));
                    devM.identREST.act.Add(new ResActDataItem("_QLN[0]", "var", "QLN1"));
                    devM.identREST.act.Add(new ResActDataItem("_QLN[1]", "var", "QLN2"));
                    devM.identREST.act.Add(new ResActDataItem("_QLN[2]", "var", "QLN3"));
                    devM.identREST.act.Add(new ResActDataItem("_SLN[0]", "VA", "SLN1"));
                    devM.identREST.act.Add(new ResActDataItem("_SLN[1]", "VA", "SLN2"));
                    devM.identREST.act.Add(new ResActDataItem("_SLN[2]", "VA", "SLN3"));
                    devM.identREST.act.Add(new ResActDataItem("_WH0[0]", "Wh", "EP1"));
                    devM.identREST.act.Add(new ResActDataItem("_WH1[0]", "W", "EP2"));
                    devM.identREST.act.Add(new ResActDataItem("_WH2[0]", "W", "EP3"));
                    devM.identREST.act.Add(new ResActDataItem("_QH0[0]", "varh", "EQ1"));
                    devM.identREST.act.Add(new ResActDataItem("_QH1[0]", "varh", "EQ2"));
                    devM.identREST.act.Add(new ResActDataItem("_QH2[0]", "varh", "EQ3"));
                }

                // With a minimum width of 500 the panel may grow to 500 * 1.4 = 700 pixels.
                t.Width_min = 500;
                pcREST.Width_max = (int)(t.Width_min * 1.4f);
                // The grid's real height is measured inside a large 1000 by 1000 area so it is not
                // clipped, and the panel's maximum height is that height plus 18.
                int h = gvREST.GetViewInfo().CalcRealViewHeight(new System.Drawing.Rectangle(0, 0, 1000, 1000), true);

                pcREST.Height = 500;
                pcREST.Height_max = h + 18;
                pcREST.Recalculate();

                // First fill of the grid; it also starts the timer if cUpdateAct is already
                // checked.
                UpdateData();
            }
            catch (Exception e)
            {

            }
        }

        #endregion

        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(FormREST));

        /// <summary>
        /// Looks up one actual value by its key and formats it with GridFunctions.Digits decimals.
        /// </summary>
        public string GetV(string UserName)
        {
            return QUADETORConvert.DoubleToString(devM.identREST.GetActValue(UserName), GridFunctions.Digits);
        }

        /// <summary>
        /// Sums three phase values for the "3p" column, e.g. 100 + 120 + 80 is formatted as 300.
        /// </summary>
        public string GetV(string UserName1, string UserName2, string UserName3)
        {
            return QUADETORConvert.DoubleToString(devM.identREST.GetActValue(UserName1) + devM.identREST.GetActValue(UserName2) + devM.identREST.GetActValue(UserName3), GridFunctions.Digits);
        }

        /// <summary>
        /// Fetches fresh actual data from the device and writes it into the grid built by
        /// InitilizeData.
        /// </summary>
        public void UpdateData()
        {
            try
            {
                if (devM.identREST == null) return;

                // Disabling and re-enabling the timer around the fetch makes the next 10 s
                // interval count from the end of this fetch, and it stays off when the box is
                // unchecked.
                timer1.Enabled = false;
                devM.identREST.UpdateActData();
                if (cUpdateAct.Checked)
                    timer1.Enabled = true;

                // Only rows 3 to 7 (P, Q, S and the two energies) get a summed "3p" value in
                // column 4; the voltage and current rows leave that cell as it was.
                MyGridFunctions t = gcREST.Tag as MyGridFunctions;

                t.SetValue(1, 1, GetV("ULN1"));
                t.SetValue(2, 1, GetV("ULN2"));
                t.SetValue(3, 1, GetV("ULN3"));

                t.SetValue(1, 2, GetV("ILN1"));
                t.SetValue(2, 2, GetV("ILN2"));
                t.SetValue(3, 2, GetV("ILN3"));

                t.SetValue(1, 3, GetV("PLN1"));
                t.SetValue(2, 3, GetV("PLN2"));
                t.SetValue(3, 3, GetV("PLN3"));
                t.SetValue(4, 3, GetV("PLN1", "PLN2", "PLN3"));

                t.SetValue(1, 4, GetV("QLN1"));
                t.SetValue(2, 4, GetV("QLN2"));
                t.SetValue(3, 4, GetV("QLN3"));
                t.SetValue(4, 4, GetV("QLN1", "QLN2", "QLN3"));

                t.SetValue(1, 5, GetV("SLN1"));
                t.SetValue(2, 5, GetV("SLN2"));
                t.SetValue(3, 5, GetV("SLN3"));
                t.SetValue(4, 5, GetV("SLN1", "SLN2", "SLN3"));

                t.SetValue(1, 6, GetV("EP1"));
                t.SetValue(2, 6, GetV("EP2"));
                t.SetValue(3, 6, GetV("EP3"));
                t.SetValue(4, 6, GetV("EP1", "EP2", "EP3"));

                t.SetValue(1, 7, GetV("EQ1"));
                t.SetValue(2, 7, GetV("EQ2"));
                t.SetValue(3, 7, GetV("EQ3"));
                t.SetValue(4, 7, GetV("EQ1", "EQ2", "EQ3"));

            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// Copies the tree's child check values back into the archive items' Save (avg column) and
        /// Save2 (min/max column). Archive-level Save and Save2 are not changed here. A missing or
        /// hidden node, or a null value, is stored as false.
        /// </summary>
        public void UpdateRESTbyTree()
        {
            List<ResArchive> Archives = devM.identREST.arch;

            for (int a = 0; a < Archives.Count; a++)
            {
                string key = "ARCH_" + Archives[a].name;
                for (int i = 0; i < Archives[a].list.Count; i++)
                {
                    Archives[a].list[i].Save = GetNodeState(list1.Nodes, colAvg, key + "_" + Archives[a].list[i].name);
                    Archives[a].list[i].Save2 = GetNodeState(list1.Nodes, colMinMax, key + "_" + Archives[a].list[i].name);
                }
            }
        }

        /// <summary>
        /// Depth-first search over the whole tree that returns the first node whose Tag equals id,
        /// or null. With duplicate tags only the first in tree order is ever found. Each call scans
        /// the tree, so UpdateRESTbyTree does a full scan per item.
        /// </summary>
        private TreeListNode GetNodeByTag(TreeListNodes nodes, string id)
        {
            foreach (TreeListNode n in nodes)
            {
                if (n.Tag as string == id)
                    return n;

                if (n.Nodes != null)
                {
                    TreeListNode r = GetNodeByTag(n.Nodes, id);
                    if (r != null)
                        return r;
                }
            }
            return null;
        }

        private bool GetNodeState(TreeListNodes nodes, DevExpress.XtraTreeList.Columns.TreeListColumn col, string id)
        {
            TreeListNode n = GetNodeByTag(nodes, id);
            return GetNodeState(n, col);
        }

        /// <summary>
        /// A hidden node counts as unchecked even if its value is true.
        /// </summary>
        private bool GetNodeState(TreeListNode n, DevExpress.XtraTreeList.Columns.TreeListColumn col)
        {
            if (n == null)
                return false;

            if (!n.Visible)
                return false;

            object o = n.GetValue(col);
            // Only a boxed true counts; null, used for mixed parent rows, and non-bool values give
            // false.
            return (o is bool && (bool)o);
        }

        /// <summary>
        /// Does nothing when no node carries the tag.
        /// </summary>
        private void SetNodeValue(TreeListNodes nodes, DevExpress.XtraTreeList.Columns.TreeListColumn col, string id, object value)
        {
            TreeListNode n = GetNodeByTag(nodes, id);

            if (n != null)
                n.SetValue(col, value);
        }


        #region RegisterSave class

        /// <summary>
        /// Three-level memory of user choices: Device (per device key) holds Records (per archive
        /// name) holding Items (per quantity name). All lookups are linear and return the first
        /// match by name.
        /// </summary>
        public class RegisterSave
        {
            #region Public variables

            public List<Device> list = new List<Device>();

            /// <summary>
            /// Save is the avg choice and Save2 the min/max choice of one quantity.
            /// </summary>
            public class Item
            {
                public bool Save = false;
                public bool Save2 = false;

                public string Name;
            }

            /// <summary>
            /// Save and Save2 are nullable so a record can hold the mixed state of its items;
            /// SaveToString does not write them, so after ReadFromString they are false.
            /// </summary>
            public class Record
            {
                public bool? Save = false;
                public bool? Save2 = false;
                public string Name;
                public string UserName;
                public List<Item> list = new List<Item>();
            }

            /// <summary>
            /// Name is the device key built from DeviceName and DeviceNumber; Notebook holds the
            /// object text from teConfIdentifyObject.
            /// </summary>
            public class Device
            {
                public string Name;
                public string Notebook = "";

                public List<Record> list = new List<Record>();
            }

            #endregion

            /// <summary>
            /// Returns the first device with this exact name, or null. ReadFromString appends
            /// without checking names, so a repeated name leaves the later entries unused by this
            /// lookup.
            /// </summary>
            public Device GetDevice(string Name)
            {
                foreach (Device d in list)
                    if (d.Name == Name)
                        return d;

                return null;
            }

            /// <summary>
            /// d must not be null; callers check the result of GetDevice first.
            /// </summary>
            public Record GetRecord(Device d, string Name)
            {
                foreach (Record r in d.list)
                    if (r.Name == Name)
                        return r;

                return null;
            }

            public Item GetItem(Record r, string Name)
            {
                foreach (Item i in r.list)
                    if (i.Name == Name)
                        return i;

                return null;
            }

            /// <summary>
            /// Ze zapamatovaného nastavení, které si pamatuje co si vybral uživatel, aktualizuje parametry vybraného přístroje 
            /// </summary>
            /// <param name="ds">Vybraný přístroj</param>
            public void UpdateToDevice(ResDevice ds)
            {
                // For a device that is not registered nothing is restored, and archives without a
                // stored record keep the values the device already has.
                Device d = GetDevice(ds.DeviceName + ds.DeviceNumber);

                if (d == null)
                    return;

                RegisterSave.Record r;
                RegisterSave.Item i;

                int a;
                int b = -1;
                int c;
                int e = -1;

                // a and c fold the item states of one archive: -1 nothing seen yet, 0 all off, 1
                // all on, 2 mixed. Example: items with Save true, true, false move a through 1, 1,
                // 2, so the archive's Save becomes null. If no item matched, a stays -1 and the
                // archive's Save is left unchanged.
                for (int aa = 0; aa < ds.arch.Count; aa++)
                {
                    r = GetRecord(d, ds.arch[aa].name);
                    if (r != null)
                    {
                        // Takes the stored name even when it is empty; InitilizeData then gives
                        // such an archive its default "Archive n" name.
                        ds.arch[aa].UserName = r.UserName;

                        a = -1;
                        c = -1;
                        for (int bb = 0; bb < ds.arch[aa].list.Count; bb++)
                        {
                            i = GetItem(r, ds.arch[aa].list[bb].name);

                            if (i != null)
                            {
                                ds.arch[aa].list[bb].Save = i.Save;
                                ds.arch[aa].list[bb].Save2 = i.Save2;

                                if (a == -1)
                                    a = i.Save ? 1 : 0;
                                else if (a == 0 && i.Save)
                                    a = 2; //Mix
                                else if (a == 1 && i.Save == false)
                                    a = 2; //Mix

                                if (c == -1)
                                    c = i.Save2 ? 1 : 0;
                                else if (c == 0 && i.Save2)
                                    c = 2; //Mix
                                else if (c == 1 && i.Save2 == false)
                                    c = 2; //Mix
                            }
                        }

                        if (a == 0)
                            ds.arch[aa].Save = false;
                        if (a == 1)
                            ds.arch[aa].Save = true;
                        if (a == 2)
                            ds.arch[aa].Save = null;
                        
                        if (c == 0)
                            ds.arch[aa].Save2 = false;
                        if (c == 1)
                            ds.arch[aa].Save2 = true;
                        if (c == 2)
                            ds.arch[aa].Save2 = null;



                        if (b == -1)
                            b = a;
                        else if (b == 0 && a != 0)
                            b = 2; //Mix
                        else if (b == 1 && a != 1)
                            b = 2; //Mix

                        if (e == -1)
                            e = c;
                        else if (e == 0 && c != 0)
                            e = 2; //Mix
                        else if (e == 1 && c != 1)
                            e = 2; //Mix
                    }
                }
            }

            /// <summary>
            /// Naplní vnitřní strukturu daty o stavu komunikace s přístroji a stavu výběru oboru archivu a veličin.
            /// </summary>
            /// <param name="ds">Vybraný přístroj</param>
            public void UpdateFromDevice(ResDevice ds)
            {
                // Merges the device's current archive choices into the register. An unknown device
                // is copied in full; for a known one, matching records and items are overwritten
                // and new ones appended, while entries for archives or items the device no longer
                // lists are kept. Notebook is not touched here; a new Device starts with an empty
                // one.
                RegisterSave.Device d = GetDevice(ds.DeviceName + ds.DeviceNumber);
                RegisterSave.Record r;
                RegisterSave.Item i;

                if (d == null)
                {
                    d = new RegisterSave.Device();

                    d.Name = ds.DeviceName + ds.DeviceNumber;

                    for (int o = 0; o < ds.arch.Count; o++)
                    {
                        r = new Record();

                        r.Save = ds.arch[o].Save;
                        r.Save2 = ds.arch[o].Save2;
                        r.Name = ds.arch[o].name;
                        r.UserName = ds.arch[o].UserName;

                        for (int p = 0; p < ds.arch[o].list.Count; p++)
                        {
                            i = new Item();
                            i.Name = ds.arch[o].list[p].name;
                            i.Save = ds.arch[o].list[p].Save;
                            i.Save2 = ds.arch[o].list[p].Save2;

                            r.list.Add(i);
                        }


                        d.list.Add(r);
                    }

                    list.Add(d);
                    return;
                }

                for (int n = 0; n < ds.arch.Count; n++)
                {
                    r = GetRecord(d, ds.arch[n].name);
                    if (r == null)
                    {
                        r = new Record();
                        r.Save = ds.arch[n].Save;
                        r.Save2 = ds.arch[n].Save2;
                        r.Name = ds.arch[n].name;
                        r.UserName = ds.arch[n].UserName;

                        for (int p = 0; p < ds.arch[n].list.Count; p++)
                        {
                            i = new Item();
                            i.Name = ds.arch[n].list[p].name;
                            i.Save = ds.arch[n].list[p].Save;
                            i.Save2 = ds.arch[n].list[p].Save2;

                            r.list.Add(i);
                        }

                        d.list.Add(r);
                    }
                    else
                    {
                        r.Save = ds.arch[n].Save;
                        r.Save2 = ds.arch[n].Save2;
                        r.UserName = ds.arch[n].UserName;
                        for (int p = 0; p < ds.arch[n].list.Count; p++)
                        {
                            i = GetItem(r, ds.arch[n].list[p].name);
                            if (i == null)
                            {
                                i = new Item();
                                i.Name = ds.arch[n].list[p].name;
                                i.Save = ds.arch[n].list[p].Save;
                                i.Save2 = ds.arch[n].list[p].Save2;

                                r.list.Add(i);
                            }
                            else
                            {
                                i.Save = ds.arch[n].list[p].Save;
                                i.Save2 = ds.arch[n].list[p].Save2;
                            }
                        }
                    }
                }
            }


            /// <summary>
            /// Format: devices joined by "|||", each "Name:Notebook" followed by "||" and its
            /// records joined by "||", each record "Name:UserName" followed by "|" and its items
            /// "Name:avg:minmax" joined by "|". Example: device "X1", notebook "Hall", archive "A"
            /// named "Day" with items U (avg on) and I (off) gives "X1:Hall||A:Day|U:1:0|I:0:0". No
            /// name or text may contain ':' or '|', or ReadFromString splits it wrongly or drops
            /// it.
            /// </summary>
            public string SaveToString()
            {
                string ret = "";

                for (int i = 0; i < list.Count; i++)
                {
                    ret += list[i].Name + ":" + list[i].Notebook;

                    if(list[i].list.Count>0)
                        ret += "||";

                    for (int j = 0; j < list[i].list.Count; j++)
                    {
						ret += list[i].list[j].Name + ":" + list[i].list[j].UserName;

                        if (list[i].list[j].list.Count > 0)
                            ret += "|";

                        for (int k = 0; k < list[i].list[j].list.Count; k++)
                        {
                            ret += list[i].list[j].list[k].Name + ":" + (list[i].list[j].list[k].Save ? "1" : "0") + ":" + (list[i].list[j].list[k].Save2 ? "1" : "0");

                            if (k != list[i].list[j].list.Count - 1)
                                ret += "|";
                        }

                        if (j != list[i].list.Count - 1)
                            ret += "||";
                    }

                    if (i != list.Count - 1)
                        ret += "|||";
                }

                return ret;
            }

            /// <summary>
            /// Parses the SaveToString format and appends the devices it finds to list without
            /// clearing it, so reading twice duplicates every device. Parts that are empty or split
            /// into the wrong number of ':' fields are skipped: a bad device header drops the whole
            /// device, a bad record header drops that record, a bad item drops only that item.
            /// </summary>
            public void ReadFromString(string s)
            {
                string[] pD, pR, pI, pX;
                Device d;
                Record r;
                RegisterSave.Item i;

                // Splitting on the longest separator first keeps "||" and "|" inside a device
                // intact for the inner splits; a null result means there is nothing to read.
                pD = Zapamatuj.Split(s, "|||");
                if (pD == null)
                    return;

                for (int a = 0; a < pD.Length; a++)
                {
                    if (string.IsNullOrEmpty(pD[a]))
                        continue;

                    pR = Zapamatuj.Split(pD[a], "||");

                    if (pR == null)
                        continue;

                    if (pR.Length < 1)
                        continue;

                    if (string.IsNullOrEmpty(pR[0]))
                        continue;

                    pX = (pR[0]).Split(':');

                    if (pX.Length != 2)
                        continue;
                    d = new Device();

                    d.Name = pX[0];
                    d.Notebook = pX[1];

                    // pR[0] was the device header, so records start at index 1; in the same way
                    // pI[0] is the record header and items start at index 1.
                    for (int b = 1; b < pR.Length; b++)
                    {
                        if (string.IsNullOrEmpty(pR[b]))
                            continue;

                        pI = Zapamatuj.Split(pR[b], "|");

                        if (pI == null)
                            continue;

                        if (pI.Length < 1)
                            continue;

                        if (string.IsNullOrEmpty(pI[0]))
                            continue;

                        pX = (pI[0]).Split(':');

                        if (pX.Length != 2)
                            continue;

                        r = new Record();

                        r.Name = pX[0];
                        r.UserName = pX[1];

                        for (int c = 1; c < pI.Length; c++)
                        {
                            pX = (pI[c]).Split(':');

                            if (pX.Length != 3)
                                continue;

                            i = new Item();

                            i.Name = pX[0];
                            // Any text other than "1" reads as false.
                            i.Save = (pX[1] == "1");
                            i.Save2 = (pX[2] == "1");

                            r.list.Add(i);
                        }

                        d.list.Add(r);
                    }

                    list.Add(d);
                }
            }
        }
        
        #endregion

        /// <summary>
        /// Saves the user's choices and shuts the device connection when the form closes.
        /// </summary>
        private void FormREST_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (devM.identREST != null)
            {
                // Order matters: the tree states go into the archive items first, then REG merges
                // those items, then the register is serialized; in another order the last edits in
                // the tree would not be saved.
                UpdateRESTbyTree();
                REG.UpdateFromDevice(devM.identREST);
                RegENVIS.writeString("REST", "REGSAVE", REG.SaveToString());

                // Cfg1 is "tab:mode index:start ticks:end ticks:destination index", e.g.
                // "1:0:<ticks>:<ticks>:0" for the Archives tab, the first mode and the database
                // destination. A combo with no selected item writes -1.
                string t = "0:";
                if (TC1.SelectedTabPageIndex == 1)
                    t = "1:";

                t += ADcombobox1.SelectedIndex.ToString() + ":";
                t += ADdateEdit.DateTime.Ticks.ToString() + ":";
                t += ADdateEdit2.DateTime.Ticks.ToString() + ":";
                t += cbDestination.SelectedIndex.ToString();

                RegENVIS.writeString("REST", "Cfg1", t);
            }

            // The timer is stopped before the disconnect so no tick calls UpdateData on a closing
            // device; the disconnect runs even when identREST is null.
            timer1.Enabled = false;
            IsClosing = true;
            devM.Disconnect(true);
        }

        private void cUpdateAct_CheckedChanged(object sender, EventArgs e)
        {
            // Only starts or stops the timer; the first refresh after checking comes one interval
            // (10 s) later.
            timer1.Enabled = cUpdateAct.Checked;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            UpdateData();
        }

        /// <summary>
        /// Shows the time-range panel only for EZpusobStahovani.PodleCasu and hides it for every
        /// other mode.
        /// </summary>
        private void ADcombobox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            nbPanTime.Visible = false;
            nbPanTime.Enabled = false;
            EZpusobStahovani zpusob = EZpusobStahovani.Chybejici;
            if (ADcombobox1.SelectedItem is DownloadType)
                zpusob = ((DownloadType)ADcombobox1.SelectedItem).ZpusobStahovani;
            switch (zpusob)
            {
                case EZpusobStahovani.Novych:
                    break;
                case EZpusobStahovani.PodleCasu:
                    // Year 1 means the editor still has no date; both ends are then seeded with
                    // the same current time so the user starts from a valid range.
                    if (ADdateEdit.DateTime.Year == 1)
                    {
                        ADdateEdit.DateTime = DateTime.Now;
                        ADdateEdit2.DateTime = DateTime.Now;
                    }
                    nbPanTime.Enabled = true;
                    nbPanTime.Visible = true;
                    break;
                case EZpusobStahovani.AkumulaceZAS:
                    break;
                case EZpusobStahovani.Vse:
                    break;
                case EZpusobStahovani.Chybejici:
                  break;
                default:
                  break;
            }
        }

        /// <summary>
        /// Lets the user choose a database through the facade's connection dialog, owned by this
        /// form.
        /// </summary>
        private void bDB_Click(object sender, EventArgs e)
        {
            string server = "";
            string db = "";
            string user = "";
            string pass = null;

            int ret = envisFacade.ConnectDbAndTest(devM.AssemblyName, devM.AssemblyVersion, false, ref server, ref db, ref user, ref pass, this, false);

            // Only a return of 1 updates the read-only fields; user and password are not kept, so
            // bDownload_Click reads the user name again from the registry.
            if (ret != 1)
                return;

            tServerName.Text = server;
            tDatabaseName.Text = db;
        }

        #region UI events - tree

        /// <summary>
        /// All tree logic runs in list1_CellValueChanging instead.
        /// </summary>
        private void list1_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
        }

        /// <summary>
        /// Set while list1_CellValueChanging is writing node values itself, so that handler does
        /// not act on its own changes.
        /// </summary>
        private bool GUI = false;
        /// <summary>
        /// Keeps parent and child check boxes consistent: setting a parent copies the value to all
        /// its children, and every parent is then recomputed from its children. Only the avg and
        /// min/max columns are handled.
        /// </summary>
        private void list1_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            if(GUI)
                return;

            if (devM.identREST == null)
                return;

            if (e.Column != colAvg && e.Column != colMinMax)
                return;

            GUI = true;
            try
            {
                List<ResArchive> Archives = devM.identREST.arch;

                // In the Changing event the new value is not in the node yet, so it is written
                // here before the tree states are read back.
                e.Node.SetValue(e.Column, e.Value);

                for (int a = 0; a < Archives.Count; a++)
                {
                    string key = "ARCH_" + Archives[a].name;

                    // Only a parent node's tag equals an archive key; for a child click no
                    // children are changed and only the parents are recomputed below.
                    if (e.Node.Tag.ToString() == key)
                    {
                        for (int i = 0; i < Archives[a].list.Count; i++)
                        {
                            SetNodeValue(list1.Nodes, e.Column, key + "_" + Archives[a].list[i].name, e.Value);
                        }
                    }
                }

                UpdateRESTbyTree();

                // Same folding as in RegisterSave.UpdateToDevice: children true and false give t =
                // 2 and the parent shows null. An archive without children keeps t = -1 and also
                // gets null.
                for (int a = 0; a < Archives.Count; a++)
                {
                    int t = -1;
                    int t1 = -1;

                    string key = "ARCH_" + Archives[a].name;

                    for (int i = 0; i < Archives[a].list.Count; i++)
                    {
                        if (t == -1)
                            t = Archives[a].list[i].Save ? 1 : 0;
                        else if (t == 0 && Archives[a].list[i].Save)
                            t = 2; //Mix
                        else if (t == 1 && Archives[a].list[i].Save == false)
                            t = 2; //Mix

                        if (t1 == -1)
                            t1 = Archives[a].list[i].Save2 ? 1 : 0;
                        else if (t1 == 0 && Archives[a].list[i].Save2)
                            t1 = 2; //Mix
                        else if (t1 == 1 && Archives[a].list[i].Save2 == false)
                            t1 = 2; //Mix
                    }

                    
                    bool? s = null;
                    if (t == 0) s = false;
                    if (t == 1) s = true;

                    bool? s2 = null;
                    if (t1 == 0) s2 = false;
                    if (t1 == 1) s2 = true;

                    SetNodeValue(list1.Nodes, colAvg, key, s);
                    SetNodeValue(list1.Nodes, colMinMax, key, s2);
                }
            }
            catch
            {

            }
            GUI = false;
        }

        /// <summary>
        /// Shared by the focus handler and both text handlers, so text set from code does not feed
        /// back as a user edit.
        /// </summary>
        bool GUI2 = false;

        /// <summary>
        /// Shows the focused archive's name in the record-name box; for a child or any other node
        /// the box is cleared. GUI2 is set first, so neither assignment renames an archive through
        /// teConfIdentifyMeasName_TextChanged.
        /// </summary>
        private void list1_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if(GUI2)
                return;

            if (devM.identREST == null)
                return;

            if (e.Node == null)
                return;

            if (e.Node.Tag == null)
                return;

            GUI2 = true;
            try
            {
                List<ResArchive> Archives = devM.identREST.arch;

                for (int a = 0; a < Archives.Count; a++)
                {
                    string key = "ARCH_" + Archives[a].name;

                    if (e.Node.Tag.ToString() == key)
                    {
                        teConfIdentifyMeasName.Text = Archives[a].UserName;
                        GUI2 = false;
                        return;
                    }
                }

                teConfIdentifyMeasName.Text = "";
            }
            catch
            {

            }
            GUI2 = false;
        }

        /// <summary>
        /// Renames the focused archive from the box and refreshes its label. An empty text leaves
        /// the label as the plain archive name; that empty name is saved on close and replaced by
        /// "Archive n" at the next InitilizeData.
        /// </summary>
        private void teConfIdentifyMeasName_TextChanged(object sender, EventArgs e)
        {
            if (GUI2)
                return;

            if (devM.identREST == null)
                return;

            if (list1.FocusedNode == null)
                return;

            if (list1.FocusedNode.Tag == null)
                return;

            GUI2 = true;

            try
            {
                List<ResArchive> Archives = devM.identREST.arch;

                for (int a = 0; a < Archives.Count; a++)
                {
                    string key = "ARCH_" + Archives[a].name;

                    if (list1.FocusedNode.Tag.ToString() == key)
                    {
                        Archives[a].UserName = teConfIdentifyMeasName.Text;
                        string name = Archives[a].name;
                        if (!String.IsNullOrEmpty(Archives[a].UserName))
                            name = Archives[a].UserName + " (" + Archives[a].name + ")";

                        list1.FocusedNode.SetValue(colQuant, name);
                        GUI2 = false;
                        return;
                    }
                }
            }
            catch
            {

            }
            GUI2 = false;
        }

        /// <summary>
        /// The object text is stored only into a Device that is already in the register; REG is
        /// written to the registry on close.
        /// </summary>
        private void teConfIdentifyObject_EditValueChanged(object sender, EventArgs e)
        {
            if (GUI2)
                return;

            if (devM.identREST == null)
                return;

            GUI2 = true;
            RegisterSave.Device d = REG.GetDevice(devM.identREST.DeviceName + devM.identREST.DeviceNumber);
            if (d != null)
                d.Notebook = teConfIdentifyObject.Text;

            GUI2 = false;
        }

        #endregion UI events - tree

        /// <summary>
        /// Builds and starts a download from the form's current choices: destination, mode, time
        /// range and object name.
        /// </summary>
        private void bDownload_Click(object sender, EventArgs e)
        {
            if (devM.identREST == null)
                return;

            string server = "";
            string db = "";
            string user = "";
            string pass = "";
            string path = "";

            EDestinationStahovani destType;
            // Index 0 is the database item; server and database come from the read-only fields
            // filled by bDB_Click, so they are empty until the user has chosen a database there.
            if (cbDestination.SelectedIndex == 0)
            {
                server = tServerName.Text;
                db = tDatabaseName.Text;
                user = RegENVIS.Read("DS", "lastSqlUserName");
                pass = null;
                destType = EDestinationStahovani.Databaze;

                // Called with no owner and true as the third argument; any result other than 1
                // cancels the download.
                int ret = envisFacade.ConnectDbAndTest(devM.AssemblyName, devM.AssemblyVersion, true, ref server, ref db, ref user, ref pass, null, false);

                if (ret != 1)
                    return;
            }
            else
            {
                destType = EDestinationStahovani.Soubor;
                using (System.Windows.Forms.SaveFileDialog fd = new System.Windows.Forms.SaveFileDialog())
                {
                    // Suggested file name, e.g. object "Hall A/1" and device 5: "Hall A/1_(5)",
                    // then '/' becomes '_' and spaces are removed, giving "HallA_1_(5)".
                    string fileName = teConfIdentifyObject.Text + "_(" + devM.ident.DeviceNo.ToString() + ")";
                    fileName = fileName.Replace('/', '_').Replace(" ", "");
                    if (GuiHelper.ShowFileDialog(fd, fileName, ExtFilter.Cea, true))
                    {
                        path = fd.FileName;

                        // An existing file at the chosen path is deleted before the download.
                        if (File.Exists(path))
                            File.Delete(path);
                    }
                    else
                    {
                        return;
                    }
                }
            }

            DateTime t1 = ADdateEdit.DateTime;
            DateTime t2 = ADdateEdit2.DateTime;
            // Swapping makes t1 the earlier time whatever order the user entered; the range is
            // only passed on for EZpusobStahovani.PodleCasu.
            if (t1 > t2)
            {
                DateTime t = t1;
                t1 = t2;
                t2 = t;
            }

            EZpusobStahovani ztyp = EZpusobStahovani.Chybejici;
            if (ADcombobox1.SelectedItem is DownloadType)
                ztyp = ((DownloadType)ADcombobox1.SelectedItem).ZpusobStahovani;

            // Only channel 0 is requested.
            List<int> channels = new List<int>();
            channels.Add(0);
            // Each click creates a new DownloadManager and replaces the one held in devM.dowMan.
            devM.dowMan = new DownloadManager(devM, null, ztyp, destType, channels);
            devM.dowMan.identREST = devM.identREST;
            if (destType == EDestinationStahovani.Databaze)
            {
                devM.dowMan.Dest_Set(server, db, user, pass);
            }
            if (destType == EDestinationStahovani.Soubor)
                devM.dowMan.Dest_Set(path, EFileType.ceaBinFormat);



            if (ztyp == EZpusobStahovani.PodleCasu)
                devM.dowMan.Typ_Set(t1, t2);

            // The measurement name record uses the default XPO session, and its object name is set
            // from teConfIdentifyObject before it is handed to the download manager.
            SmpMeasNameDB nameDb = new SmpMeasNameDB("", devM.ident, DevExpress.Xpo.Session.DefaultSession);
            nameDb.identifyDB.objekt.objekt = teConfIdentifyObject.Text;
            devM.dowMan.RecPath = nameDb;
            devM.dowMan.SetNewNotebook(nameDb.measName, nameDb.identifyDB.objekt.objekt);

            // By this point a file chosen above has already been deleted and the database tested;
            // without a progress form the method stops here with an error message.
            TDownloaderFrom form = devM.downloadProgressForm as TDownloaderFrom;
            if (form == null)
            {
                AdvancedMessageBox.Show(GlobalTR.DownloaderIsNotInitialized, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            // The progress form is prepared with the new manager before the download starts.
            form.PrepareDownload(devM.dowMan);


            if (!form.Visible)
            {
                form.Show();
                // The saved window position is restored only when the form is first shown.
                ZapamatujGUI.LoadLocation(form, "TDownloaderFrom", true, true, true);
            }

            form.BringToFront();



            // The download starts only after the manager is fully set up and the progress form has
            // it.
            ServiceBll.serviceBll.DownloadArchive(devM.dowMan);
        }
    }
}
