/*
 * Edits a virtual measurement device: a named record plus up to three virtual archive definitions
 * (Main, electricity meter "Jaltaro" and PQ Main). Each definition is a serialized
 * UniTypeDescription in a memo, next to a grid of record/archive rows that list the sources it
 * draws on. The list-based constructor builds default formulas over the given records, and the
 * record-based constructor loads the archives already stored for a record. OK saves the record
 * first and then passes each memo and its row list to SaveVirtualArch, which creates, replaces or
 * removes the matching VirtualArch. The parameter popup with its record list and quantity tree is
 * a separate editor path for gvParams cells.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ENVIS.Model;
using Meziantou.Framework.Win32;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Dialog form; a caller is expected to create it with one of the two data constructors, show
    /// it, and read Saved afterwards.
    /// </summary>
    public class VirtualDeviceForm : DevExpress.XtraEditors.XtraForm
    {
        #region Fields
        /// <summary>
        /// RA, RAelm and RApq are the grids' DataSources and are edited in place by the +, Delete
        /// and cell editors.
        /// </summary>
        private List<RecInfo> recInfs;
        /// <summary>
        /// Rows of gridMain; saved under archive id 0 by btnOK_Click.
        /// </summary>
        private List<RecArchInf> RA = new List<RecArchInf>();
        /// <summary>
        /// Rows of gridJaltaro; saved under archive id 6.
        /// </summary>
        private List<RecArchInf> RAelm = new List<RecArchInf>();
        /// <summary>
        /// Rows of gridPQMain; saved under archive id 4.
        /// </summary>
        private List<RecArchInf> RApq = new List<RecArchInf>();

        /// <summary>
        /// Row wrapper for gvParams. The property name "prop" is the FieldName of colQuantity.
        /// </summary>
        public class QRow
        {
            private PropBase _prop;

            public PropBase prop
            {
                get { return _prop; }
                set { _prop = value; }
            }

            public QRow(ENVIS.Model.PropBase prop)
            {
                _prop = prop;
            }
        }

        /// <summary>
        /// Row type for the three archive grids. The property names must stay equal to the columns'
        /// FieldName values "Record" and "Archive".
        /// </summary>
        private class RecArchInf
        {
            /// <summary>
            /// Edited through riCBRecord, so a user edit replaces it with one of that combo's
            /// items.
            /// </summary>
            public SmpMeasNameDB Record
            {
                get;
                set;
            }
            /// <summary>
            /// Only its ArchNum is kept when the row is turned into a RecArch on save.
            /// </summary>
            public ArchDescriptionDB Archive
            {
                get;
                set;
            }
            public RecArchInf(SmpMeasNameDB record, ArchDescriptionDB arch)
            {
                Archive = arch;
                Record = record;
            }
        }

        /// <summary>
        /// XPO session passed to every DB object created here and to each uds call, so all loads
        /// and saves go through one session.
        /// </summary>
        private DevExpress.Xpo.Session session;
        /// <summary>
        /// Store used both to read the existing virtual archives and to save the record,
        /// definitions and archives.
        /// </summary>
        private ENVIS.Model.UniDataStore uds;
        /// <summary>
        /// Stored archive with id 0 for the loaded record, or null. SaveVirtualArch updates it
        /// through ref, so after OK it reflects what was stored or removed.
        /// </summary>
        private ENVIS.Model.VirtualArch va;
        /// <summary>
        /// Stored archive with id 6, or null; same handling as va.
        /// </summary>
        private ENVIS.Model.VirtualArch vaElm;
        /// <summary>
        /// Stored archive with id 4, or null; same handling as va.
        /// </summary>
        private ENVIS.Model.VirtualArch vaPQ;
        /// <summary>
        /// Set only after a successful OK.
        /// </summary>
        public bool Saved = false;
        #endregion

        #region Translate
        /// <summary>
        /// Overwrites the designer's captions with localized text, so it has to run after
        /// InitializeComponent has created the controls.
        /// </summary>
        private void Translate()
        {
            this.Text = global::Resources.GlobalTR.VirtualDeviceConfiguration;
            btnCancel.Text = global::Resources.GlobalTR.Cancel;
            btnEditFunctions.Text = global::Resources.GlobalTR.EditFunctions;
            btnOK.Text = global::Resources.GlobalTR.OK;

            colArchive.Caption = global::Resources.GlobalTR.Archive;
            colArchiveE.Caption = global::Resources.GlobalTR.Archive;
            colArchivePQ.Caption = global::Resources.GlobalTR.Archive;
            colFunction.Caption = global::Resources.GlobalTR.Function;
            colID.Caption = global::Resources.GlobalTR.ID;
            colName.Caption = global::Resources.GlobalTR.Name;
            colQuant.Caption = global::Resources.GlobalTR.Quantity;
            colQuantity.Caption = global::Resources.GlobalTR.Quantity;
            colRecord.Caption = global::Resources.GlobalTR.Record;
            colRecordE.Caption = global::Resources.GlobalTR.Record;
            colRecordPQ.Caption = global::Resources.GlobalTR.Record;
            colUnit.Caption = global::Resources.GlobalTR.Unit;

            // The labels get a trailing colon appended to the translated word.
            labelControl1.Text = global::Resources.GlobalTR.Function + ":";
            lblName.Text = global::Resources.GlobalTR.Name + ":";
            lblParams.Text = global::Resources.GlobalTR.Parameters + ":";

            // Index 0 is constant and index 1 is quantity. The popup handlers test SelectedIndex
            // against these values.
            rgQType.Properties.Items[0].Description = global::Resources.GlobalTR.Constant;
            rgQType.Properties.Items[1].Description = global::Resources.GlobalTR.Quantity;
            // Tab titles, in the same order as the tab pages: Main, electricity meter, PQ Main.
            tabJaltaro.Text = global::Resources.GlobalTR.ElectricityMeter;
            tabMain.Text = global::Resources.GlobalTR.Main;
            tabPQMain.Text = global::Resources.GlobalTR.PQMain;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Builds a new virtual device over records. The position in the list is the index used in
        /// the formulas ('0.', '1.', ...). Each grid starts with one row per record, and all rows
        /// share one ArchDescriptionDB per archive kind.
        /// </summary>
        public VirtualDeviceForm(List<SmpMeasNameDB> records, UniDataStore uds, DevExpress.Xpo.Session session)
            :this()
        {
            // Number of source records; each generated formula gets one argument per record. With
            // two records "U_avg_U1|V" becomes "Avg('0.U_avg_U1'; '1.U_avg_U1')".
            var cnt = records.Count;

            // One UniTypeDescription is reused for all three memos: it is serialized into a memo
            // and then cleared before the next set is added.
            var utd = new UniTypeDescription();
            // The electricity meter tab gets four summed energy properties stored as
            // UNSIGNED32BIT.
            AddToUTD("Sum", cnt, utd.Props, QUADETOR.Structures.DataTypeEnum.UNSIGNED32BIT, "3EP+|Wh", "3EP-|Wh", "3EQC|varh", "3EQL|varh");
            this.memoJaltaro.Text = UniTypeDescription.Serialize(utd);

            // Without this Clear, memoMain would also contain the four energy properties added
            // above.
            utd.Props.Clear();
            // Main tab: voltage is averaged, current takes the maximum, and power values are
            // summed, all stored as FLOATing.
            AddToUTD("Avg", cnt, utd.Props, QUADETOR.Structures.DataTypeEnum.FLOATing, "U_avg_U1|V");
            AddToUTD("Max", cnt, utd.Props, QUADETOR.Structures.DataTypeEnum.FLOATing, "I_avg_I1|A");
            AddToUTD("Sum", cnt, utd.Props, QUADETOR.Structures.DataTypeEnum.FLOATing, "P_avg_3P|W", "Q_avg_3Q|var");
            this.memoMain.Text = UniTypeDescription.Serialize(utd);

            utd.Props.Clear();
            // PQ Main tab: the three phase voltages, averaged over all records.
            AddToUTD("Avg", cnt, utd.Props, QUADETOR.Structures.DataTypeEnum.FLOATing, "U_U1|V", "U_U2|V", "U_U3|V");
            this.memoPQMain.Text = UniTypeDescription.Serialize(utd);

            this.uds = uds;
            this.session = session;
            this.recInfs = new List<RecInfo>();
            // id is passed by ref, so whatever value RecInfo leaves in it carries over to the next
            // record.
            var id = 0;
            RecInfo recinf;
            riCBRecord.Items.Clear();
            riCBArchive.Items.Clear();
            // Only one instance per archive kind is created, and it goes into every row and into
            // riCBArchive, so every row's Archive value is one of the combo's items.
            var ardb = new ArchDescriptionDB(QUADETOR.Structures.SMP.SmpArchiveTypes.Main);
            var eardb = new ArchDescriptionDB(QUADETOR.Structures.SMP.SmpArchiveTypes.Jaltaro);
            var cadb = new ArchDescriptionDB(QUADETOR.Structures.SMP.SmpArchiveTypes.PQMain);
            foreach (var item in records)
            {
                // Every input record is offered in the record combo; btnPlus_Click takes Items[0],
                // which is the first record of the list.
                riCBRecord.Items.Add(item);
                recinf = new RecInfo(item, ref id, uds);
                
                // The position of item in records is the formula index used by AddToUTD, so row
                // order in the three lists follows the formula arguments.
                this.RA.Add(new RecArchInf(item, ardb));
                this.RAelm.Add(new RecArchInf(item, eardb));
                this.RApq.Add(new RecArchInf(item, cadb));
                recInfs.Add(recinf);
                // lstRecords holds RecInfo objects, which is the type
                // lstRecords_SelectedIndexChanged and riPopupParam_QueryResultValue cast
                // SelectedItem to.
                lstRecords.Items.Add(recinf);
            }
            // The lists are bound after they are filled; later changes made by the + and Delete
            // handlers need RefreshDataSource.
            this.gridMain.DataSource = RA;
            this.gridJaltaro.DataSource = RAelm;
            this.gridPQMain.DataSource = RApq;
            // Items are added as Main, electricity meter, PQ Main, giving indexes 0, 1 and 2 for
            // btnPlus_Click.
            riCBArchive.Items.Add(ardb);
            riCBArchive.Items.Add(eardb);
            riCBArchive.Items.Add(cadb);
        }

        /// <summary>
        /// Appends one VirtualPropDesc per "name|unit" entry, with a formula over record indices 0
        /// to cnt-1. For example, fnc "Sum", cnt 3 and "3EP+|Wh" give "Sum('0.3EP+'; '1.3EP+';
        /// '2.3EP+')" with unit Wh. With cnt 1 the formula is just "'0.3EP+'" with no function.
        /// </summary>
        private void AddToUTD(string fnc, int cnt, List<PropDesc> props,
            QUADETOR.Structures.DataTypeEnum den, params string[] names)
        {
            string vzor;
            string[] tmp;
            string unit;
            foreach (var name in names)
            {
                // Each entry must contain '|'; without it tmp has one element and tmp[1] throws
                // IndexOutOfRangeException.
                tmp = name.Split('|');
                unit = tmp[1];
                // Only cnt 1 leaves out the function name; the other case opens fnc( with the
                // argument for record 0.
                vzor = cnt == 1 ? "'0." + tmp[0] + "'" :
                    fnc + "('0." + tmp[0] + "'";
                // Appends the arguments for records 1 to cnt-1, each prefixed by "; ".
                for (int i = 1; i < cnt; i++)
                {
                    vzor += "; '" + i.ToString() + "." + tmp[0] + "'";
                }
                // Closes the bracket opened above when there is more than one argument.
                if (cnt > 1) vzor += ")";
                // The name is split on '_': the last part is the quantity, the first is the group
                // and the second is the subgroup. "U_avg_U1" gives U1, U and avg. "3EP+" has no
                // group.
                tmp = tmp[0].Split('_');
                // The last '_' part is the property name; group and subgroup are null when the
                // name has too few parts. Vzorec is set through the object initializer after
                // construction.
                props.Add(new VirtualPropDesc(tmp[tmp.Length - 1], unit,
                    tmp.Length > 1 ? tmp[0] : null, tmp.Length > 2 ? tmp[1] : null,
                    den, null) { Vzorec = vzor });
            }
        }

        /// <summary>
        /// Loads an existing virtual device. arrad is indexed by archive number, so any stored
        /// item.Arch of 20 or more throws. The archive combo is filled in the order 0, 6, 4, which
        /// btnPlus_Click relies on.
        /// </summary>
        public VirtualDeviceForm(SmpMeasNameDB record, UniDataStore uds, DevExpress.Xpo.Session session)
            : this()
        {
            this.uds = uds;
            this.session = session;
            this.recInfs = new List<RecInfo>();
            // One ArchDescriptionDB per archive number 0 to 19, so every row and combo item for
            // the same number shares one instance.
            var arrad=new ArchDescriptionDB[20];
            for(int i=0;i<20;i++)
                arrad[i] = new ArchDescriptionDB((QUADETOR.Structures.SMP.SmpArchiveTypes)((ushort)i));
            
            riCBArchive.Items.Clear();
            riCBRecord.Items.Clear();
            // Only archives 0, 6 and 4 are offered for new rows, matching the tab order used by
            // btnPlus_Click.
            riCBArchive.Items.Add(arrad[0]);
            riCBArchive.Items.Add(arrad[6]);
            riCBArchive.Items.Add(arrad[4]);
            // The name is shown read-only; btnOK_Click builds the saved record from this text.
            this.textEdit1.Text = record.ToString();
            textEdit1.Properties.ReadOnly = true;
            // Each returned archive is matched by ArchID; archives with other ids are ignored, and
            // if two share an id the later one is kept.
            var lva=uds.GetVirtualArchives(record,session);
            foreach (var item in lva)
            {
                switch (item.key.ArchID)
                {
                    case 0://minutové
                        this.va = item;
                        break;
                    case 4://ček.tříd
                        this.vaPQ = item;
                        break;
                    case 6://minut.elek
                        this.vaElm = item;
                        break;
                    default:
                        break;
                }
            }
            // Used as a set. It collects each distinct record used by any of the three archives
            // for the record combo.
            var ardb = new Dictionary<SmpMeasNameDB,int>();
            // sca is only the out target of TryGetValue; its value is never read.
            int sca;
            // With no stored archive for id 0, memoMain keeps its empty designer text and RA stays
            // empty.
            if (this.va != null)
            {
                // The definition is normalized before its TypeXML is copied into the memo.
                this.va.ArchDef.NormalizeXML();
                this.memoMain.Text = this.va.ArchDef.TypeXML;
                foreach (var item in this.va.UsedRecs)
                {
                    if (!ardb.TryGetValue(item.Rec, out sca))
                    {
                        ardb.Add(item.Rec, 0);
                    }
                    // Each used record becomes a row whose Archive is the shared instance for the
                    // stored archive number.
                    this.RA.Add(new RecArchInf(item.Rec, arrad[(int)item.Arch]));
                }
            }
            // Bound even when the list is empty, so the grid and the + button still work on that
            // tab.
            this.gridMain.DataSource = RA;

            if (this.vaElm != null)
            {
                this.vaElm.ArchDef.NormalizeXML();
                this.memoJaltaro.Text = this.vaElm.ArchDef.TypeXML;
                foreach (var item in this.vaElm.UsedRecs)
                {
                    if (!ardb.TryGetValue(item.Rec, out sca))
                    {
                        ardb.Add(item.Rec, 0);
                    }
                    this.RAelm.Add(new RecArchInf(item.Rec, arrad[(int)item.Arch]));
                }
            }
            this.gridJaltaro.DataSource = RAelm;

            if (this.vaPQ != null)
            {
                this.vaPQ.ArchDef.NormalizeXML();
                this.memoPQMain.Text = this.vaPQ.ArchDef.TypeXML;
                foreach (var item in this.vaPQ.UsedRecs)
                {
                    if (!ardb.TryGetValue(item.Rec, out sca))
                    {
                        ardb.Add(item.Rec, 0);
                    }
                    this.RApq.Add(new RecArchInf(item.Rec, arrad[(int)item.Arch]));
                }
            }
            this.gridPQMain.DataSource = RApq;            
            // Only records used by some stored archive are offered; with no stored archives the
            // combo stays empty.
            foreach (var item in ardb)
                this.riCBRecord.Items.Add(item.Key);

            // Selects the first tab whose memo has a definition. The main tab stays selected when
            // memoMain has one or when all three are empty.
            if (!String.IsNullOrEmpty(this.memoMain.Text)) return;
            // Reached only when memoMain is empty.
            if (!String.IsNullOrEmpty(this.memoJaltaro.Text))
            {
                this.tabs.SelectedTabPage = this.tabJaltaro;
                return;
            }
            if (!String.IsNullOrEmpty(this.memoPQMain.Text))
            {
                this.tabs.SelectedTabPage = this.tabPQMain;
                return;
            }
        }

        /// <summary>
        /// The designer assigns the combo editors only to the main grid's columns. The electricity
        /// meter and PQ columns get them here.
        /// </summary>
        public VirtualDeviceForm()
        {
            // Designer setup runs first; the captions and editor assignments below need the
            // controls to exist.
            InitializeComponent();
            Translate();
            GuiHelper.AddMinimizeParent(this);
            // riCBRecord and riCBArchive are now shared by all three grids, so the items set by
            // the constructors apply to every tab.
            this.colRecordE.ColumnEdit = this.riCBRecord;
            this.colRecordPQ.ColumnEdit = this.riCBRecord;
            this.colArchiveE.ColumnEdit = this.riCBArchive;
            this.colArchivePQ.ColumnEdit = this.riCBArchive;
        }
        #endregion

        #region Methods/Events

        private void btnEditFunctions_Click(object sender, EventArgs e)
        {
            // Shown modally and disposed when it closes; btnEditFunctions is hidden in the
            // designer.
            using (VirtualFuncForm vff = new VirtualFuncForm())
            {
                vff.ShowDialog(this);
            }
        }

        private void gvMain_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
        }

        private void gvMain_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
        }

        private void gvMain_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
        }

        private void riPopupFunction_Popup(object sender, EventArgs e)
        {
        }

        private void riPopupFunction_QueryResultValue(object sender, DevExpress.XtraEditors.Controls.QueryResultValueEventArgs e)
        {
        }

        /// <summary>
        /// Always lets the editor lose focus.
        /// </summary>
        private void riPopupFunction_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = false;
        }

        private void popupFunction_Validated(object sender, EventArgs e)
        {
        }

        private void popupFunction_Validating(object sender, CancelEventArgs e)
        {
        }

        private void cbFunc_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cbParams_EditValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Loads the cell's current value into the popup: a PropVal selects constant mode, and a
        /// PropRec selects its record and quantity.
        /// </summary>
        private void riPopupParam_Popup(object sender, EventArgs e)
        {
            // When EditValue is null or neither PropVal nor PropRec, both branches are skipped and
            // the popup keeps its previous state.
            PropBase pb = this.popupParam.OwnerEdit.EditValue as PropBase;
            if (pb is PropVal)
            {
                PropVal pv = pb as PropVal;
                this.seConst.Value = (decimal)pv.Value;
                // Changing SelectedIndex fires rgQType_SelectedIndexChanged, which switches the
                // visible controls and resizes the popup.
                this.rgQType.SelectedIndex = 0;
            }
            else if (pb is PropRec)
            {
                PropRec pr = pb as PropRec;
                // Setting the record first fires lstRecords_SelectedIndexChanged and rebuilds the
                // tree, so the node lookup on the next line searches the tree for this record.
                this.lstRecords.SelectedItem = pr.Record;
                this.treelistQuants.FocusedNode = this.treelistQuants.FindNodeByKeyID(pr.Prop);
                this.rgQType.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// In quantity mode, without a focused node of type PropDescMulty and a selected RecInfo,
        /// e.Value is left as it was.
        /// </summary>
        private void riPopupParam_QueryResultValue(object sender, DevExpress.XtraEditors.Controls.QueryResultValueEventArgs e)
        {
            // Index 0 is constant mode, as set up in Translate.
            if (this.rgQType.SelectedIndex == 0)
            {
                // The spin edit's decimal is converted to double for PropVal.
                e.Value = new PropVal((double)this.seConst.Value);
            }
            else
            {
                if (this.treelistQuants.FocusedNode != null)
                {
                    // The ID column holds the property object on leaf nodes but the raw group
                    // string on group nodes, so a focused group node fails the type test below.
                    var propds = this.treelistQuants.FocusedNode.GetValue("ID");
                    var recinf = this.lstRecords.SelectedItem as RecInfo;
                    if (recinf != null && propds is QUADETOR.Types.PropDescMulty)
                    {
                        var propd = propds as QUADETOR.Types.PropDescMulty;
                        e.Value = new PropRec(recinf, propd);
                    }
                }
            }
        }

        /// <summary>
        /// Index 0 (constant) shows only the spin edit and shrinks the popup to 261x80. Otherwise
        /// the popup uses 490x446.
        /// </summary>
        private void rgQType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // true in constant mode: only the spin edit is shown.
            bool readonlyt = this.rgQType.SelectedIndex == 0;
            this.seConst.Visible = readonlyt;
            this.lstRecords.Visible = !readonlyt;
            this.treelistQuants.Visible = !readonlyt;
            var owner = this.popupParam.OwnerEdit;
            // The size is only applied while the popup window exists, that is, while the popup is
            // open.
            if (owner != null && owner.PopupWindow != null)
            {
                owner.PopupWindow.Size = new Size(readonlyt ? 261 : 490, readonlyt ? 80 : 446);
            }
        }

        /// <summary>
        /// Rebuilds the quantity tree for the selected record. Only float or double properties with
        /// a QuantityAtribute are listed. The '/' separated group path and the subgroup become
        /// nested nodes, reused by their untranslated ID. The leaf's ID is the property object and
        /// its Tag holds the units.
        /// </summary>
        private void lstRecords_SelectedIndexChanged(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate bracket the rebuild, so the tree is repainted once.
            this.treelistQuants.BeginUpdate();
            // Cleared even when nothing is selected, which leaves an empty tree.
            this.treelistQuants.ClearNodes();
            var recinf = this.lstRecords.SelectedItem as RecInfo;

            if (recinf != null)
            {
                string strGroup, strSubgroup, strUnits, strName;
                DevExpress.XtraTreeList.Nodes.TreeListNode subnode,nn;
                Type tp;
                foreach (var prop in recinf.Props)
                {
                    // Properties of other return types are skipped.
                    tp = prop.GetReturnType();
                    if (tp == typeof(float) || tp == typeof(double))
                    {
                        var atr=prop.QuantityAtribute;                        
                        if (atr != null)
                        {
                            strGroup = atr.group;
                            strSubgroup = atr.subgroup;
                            strUnits = atr.unit;
                            strName = atr.userName;
                            subnode = null;
                            // A group "A/B" gives node A at the root and node B under A. Existing
                            // nodes are found by FindNode on the raw ID, so properties with the
                            // same path share one branch.
                            if (!String.IsNullOrEmpty(strGroup))
                            {
                                foreach (var st in strGroup.Split('/'))
                                {
                                    nn = this.FindNode(subnode, "ID", st);
                                    if (nn == null)
                                        subnode = this.treelistQuants.AppendNode(new object[] { QUADETOR.Structures.QuantityDescriptAttribute.Translate(st), st }, subnode);
                                    else subnode = nn;
                                }                                
                            }
                            if (!String.IsNullOrEmpty(strSubgroup))
                            {
                                // The subgroup node sits under the last group node, or at the root
                                // when there is no group.
                                nn = this.FindNode(subnode,"ID",strSubgroup);
                                if (nn == null)
                                    subnode = this.treelistQuants.AppendNode(new object[] { QUADETOR.Structures.QuantityDescriptAttribute.Translate(strSubgroup), strSubgroup },  subnode);
                                else subnode = nn;
                            }
                            // Units that are empty, one space or two spaces are left out of the
                            // bracket.
                            strName = String.IsNullOrEmpty(strUnits) || strUnits == " " || strUnits == "  " ? QUADETOR.Structures.QuantityDescriptAttribute.Translate(strName) : QUADETOR.Structures.QuantityDescriptAttribute.Translate(strName) + " [" + strUnits + "]";
                            // The leaf is appended under the deepest node reached, or at the root;
                            // its ID is the property object that riPopupParam_QueryResultValue
                            // reads.
                            nn = this.treelistQuants.AppendNode(new object[] { strName, prop },subnode);
                            nn.Tag = strUnits;
                        }
                    }
                }
            }
            this.treelistQuants.EndUpdate();
        }

        /// <summary>
        /// Negative handles (non-data rows) show "Parameter". Data rows are numbered from 1.
        /// </summary>
        private void gvParams_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            // Row handles of data rows start at 0, so the first row shows "1".
            var i = e.RowHandle;
            e.Info.DisplayText = i < 0 ? "Parameter" : (i + 1).ToString();
            e.Info.ImageIndex = -1;
        }

        /// <summary>
        /// Searches only the direct children of parentNode, or the root nodes when it is null.
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode FindNode(DevExpress.XtraTreeList.Nodes.TreeListNode parentNode, object ColumnID, object value)
        {
            object val;
            // No recursion: deeper nodes are never searched.
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in (parentNode == null ? this.treelistQuants.Nodes : parentNode.Nodes))
            {
                val = item.GetValue(ColumnID);
                // Uses object.Equals, so string IDs match by content.
                if (val != null && val.Equals(value))
                    return item;
            }
            return null;
        }

        /// <summary>
        /// The record is saved first because every virtual archive is keyed on it. The instance
        /// returned by SaveRecord is the one used. The archive ids 0, 6 and 4 must match the cases
        /// in the record constructor. Saved becomes true only after all three saves succeed. On any
        /// exception the message is shown and the form stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The identity is created with fixed type and module values before the record that
                // uses it.
                var idm = new SmpIdentifyDB(this.session);
                idm.PropsTypeDB = (QUADETOR.Lib.EPropsType)(0x8002);
                idm.SoftwareModules = 0x0080;
                var nrec = new SmpMeasNameDB(this.textEdit1.Text, idm, this.session);
                // SaveRecord may return a different instance than the one passed in, so the result
                // replaces nrec.
                nrec = this.uds.SaveRecord(nrec);
                // Each call applies one memo and its row list. If a later call throws, the saves
                // done by earlier calls stay in place, and the error is shown.
                SaveVirtualArch(nrec, ref this.va, this.memoMain.Text, 0, this.RA);
                SaveVirtualArch(nrec, ref this.vaElm, this.memoJaltaro.Text, 6, this.RAelm);
                SaveVirtualArch(nrec, ref this.vaPQ, this.memoPQMain.Text, 4, this.RApq);

                // Close is only reached when no save has thrown.
                base.Close();
                Saved = true;
            }
            catch (Exception ex)
            {
                AdvancedMessageBox.Show(ex.Message, global::Resources.GlobalTR.Error,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Applies one memo's definition to one virtual archive. Text of 10 characters or fewer
        /// counts as no definition. No archive and no definition does nothing. No archive with a
        /// definition creates one. An existing archive with no definition is removed and set to
        /// null. An existing archive with a definition gets its record list and definition
        /// replaced. va is passed by ref so the form field tracks what is stored.
        /// </summary>
        private void SaveVirtualArch(SmpMeasNameDB rec, ref VirtualArch va, string xml, byte arch, List<RecArchInf> RA)
        {

            // ad stays null when the memo holds no definition; that null decides between create,
            // replace and remove below.
            UniArchiveDefinition ad = null;
            if (xml != null && xml.Length > 10)
            {
                // Deserialize, CheckProps and Get run before anything is saved, so an exception
                // they throw reaches btnOK_Click's catch with no definition saved.
                var utd = UniTypeDescription.Deserialize(xml);
                utd.CheckProps();
                utd.Get();
                ad = new UniArchiveDefinition(utd, this.session);
                // The definition instance returned by the store is the one attached to the
                // archive.
                ad = this.uds.SaveArchiveDef(ad);
            }
            if (va == null)
            {//save new record
                if (ad == null) return;
                var nva = new VirtualArch(this.session);
                // The archive is keyed by the saved record and the archive id of its tab.
                nva.key = new ENVIS.Model.VirtualArchKey() { ArchID = arch, measName = rec };
                nva.ArchDef = ad;
                var ls = new List<RecArch>(); ;
                // Each row becomes a RecArch in grid order, keeping only the record and the
                // archive number.
                foreach (var item in RA)
                {
                    // Rows are stored in grid order; only the record and the archive number are
                    // kept.
                    ls.Add(new RecArch(item.Record, item.Archive.ArchNum));
                }
                nva.UsedRecs = ls;
                this.uds.SaveVirtualArchive(nva);
                va = nva;
            }
            else
            {
                if (ad == null)//destroy 
                {
                    // Removed by the key fields of the stored archive. Setting va to null through
                    // ref means a later OK would treat the archive as new.
                    this.uds.RemoveVirtualArchive(va.key.measName, va.key.ArchID, this.session);
                    va = null;
                }
                else
                {//modify 
                    var ls = new List<RecArch>(); ;
                    foreach (var item in RA)
                    {
                        ls.Add(new RecArch(item.Record, item.Archive.ArchNum));
                    }
                    va.UsedRecs = ls;
                    // ArchID is set to the value passed by the caller, which is the same id the
                    // archive was loaded under.
                    va.key.ArchID = arch;
                    va.ArchDef = ad;
                    this.uds.SaveVirtualArchive(va);
                }
            }
        }
        #endregion

        /// <summary>
        /// The text is read as digit pairs: the record index, then the phase. "0012" gives (0,0)
        /// and (1,2), so EP{0}+ becomes "Sum('0.3EP+';'1.Phase 2_EP2+')". An odd trailing digit is
        /// ignored. Empty text or a non-digit throws, and the error is shown. The result replaces
        /// memoMain only.
        /// </summary>
        private void buttonEdit1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                // buttonEdit1 is hidden in the designer, so this path runs only if it is made
                // visible.
                var nstr = this.buttonEdit1.Text;
                // Each pair of characters gives one source: "0012" gives 2, and "001" gives 1.
                var cnt = nstr.Length / 2;
                var ls = new QUADETOR.Types.TupleC<int, int>[cnt];
                for (int i = 0; i < cnt; i++)
                {
                    // Each character is parsed on its own, so any non-digit throws FormatException
                    // and the error message is shown.
                    ls[i] = new QUADETOR.Types.TupleC<int, int>(Int32.Parse(nstr.Substring(i * 2, 1)), Int32.Parse(nstr.Substring(i * 2 + 1, 1)));
                }

                UniTypeDescription uni = new UniTypeDescription();
                foreach (var name in new string[] { "EP{0}+", "EP{0}-", "EQC{0}", "EQL{0}" })
                {
                    // Sum( is only used when more than one pair was given; a single pair gives the
                    // bare argument.
                    string vzor= cnt > 1 ? "Sum(" : "";
                    vzor += GetStr(ls[0].Item1, ls[0].Item2, name);
                    for (int i = 1; i < cnt; i++)
                    {
                        vzor +=";" + GetStr(ls[i].Item1, ls[i].Item2, name);
                    }
                    if (cnt > 1) vzor += ")";
                    // The property name is the template with {0} removed and "3" in front;
                    // "EP{0}+" gives "3EP+", which has no '_' and so no group.
                    var tmp=("3"+String.Format(name, "")).Split('_');
                    // Templates that contain Q get the unit varh, the others Wh.
                    uni.Props.Add(new VirtualPropDesc(tmp[tmp.Length - 1], name.Contains("Q") ?
                        "varh" : "Wh", tmp.Length > 1 ? tmp[0] : null, tmp.Length > 2 ? tmp[1] : null,
                        QUADETOR.Structures.DataTypeEnum.UNSIGNED32BIT, null)
                    { Vzorec = vzor });
                }

                this.memoMain.Text = UniTypeDescription.Serialize(uni);
            }
            catch (Exception ex)
            {
                AdvancedMessageBox.Show(ex.Message, global::Resources.GlobalTR.Error,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Phase 0 gives the three-phase name with a "3" prefix. Any other phase gives "Phase n_"
        /// and also substitutes n into the {0} of the name.
        /// </summary>
        private string GetStr(int src, int ph, string nm)
        {
            // GetStr(0, 0, "EP{0}-") gives "'0.3EP-'"; GetStr(1, 2, "EQC{0}") gives "'1.Phase
            // 2_EQC2'".
            return "'" + src.ToString() + "." +
                (ph == 0 ? "3" + String.Format(nm, "") :
                String.Format("Phase {0}_" + nm, ph)) + "'";
        }

        /// <summary>
        /// Shows the raw row handle, so data rows count from 0.
        /// </summary>
        private void gridView1_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            e.Info.DisplayText = e.RowHandle.ToString(); ;
            e.Info.ImageIndex = -1;
        }

        /// <summary>
        /// Deleting uses the focused row handle as an index into the bound List, which holds only
        /// while sorting, filtering and grouping stay disabled on these views. RefreshDataSource is
        /// needed because List&lt;T&gt; raises no change notifications.
        /// </summary>
        private void gridView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
                // Shared by all three archive grids through their KeyDown events.
                if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                {
                    var gv=sender as DevExpress.XtraGrid.Views.Grid.GridView;
                    // A negative handle, such as when no data row is focused, deletes nothing.
                    if (gv == null || gv.FocusedRowHandle < 0) return;
                    (gv.GridControl.DataSource as List<RecArchInf>).RemoveAt(gv.FocusedRowHandle);
                    gv.GridControl.RefreshDataSource();
                }
        }

        /// <summary>
        /// r picks the archive item for the tab (0 main, 1 electricity meter, 2 PQ). This follows
        /// the order of riCBArchive.Items set in both constructors. Items[0] requires at least one
        /// record in riCBRecord.
        /// </summary>
        private void btnPlus_Click(object sender, EventArgs e)
        {
            // btnPlusMain, or any other sender, falls through to the main grid with r 0.
            var grid = this.gridMain;
            int r = 0;
            if (sender == this.btnPlusJaltaro)
            {
                grid = this.gridJaltaro;
                r = 1;
            }
            else if (sender == this.btnPlusPQMain)
            {
                grid = this.gridPQMain;
                r = 2;
            }
            (grid.DataSource as List<RecArchInf>).Add(new RecArchInf(this.riCBRecord.Items[0] as SmpMeasNameDB, this.riCBArchive.Items[r] as ArchDescriptionDB));
            grid.RefreshDataSource();            
        }
        /// <summary>
        /// Created on the first Ctrl+H and kept for the form's lifetime.
        /// </summary>
        ReplaceForm rfrm = null;
        /// <summary>
        /// Set by memoMain_PreviewKeyDown and cleared by the next memoMain_KeyPress.
        /// </summary>
        bool hnd = false;
        /// <summary>
        /// Ctrl+H opens a find/replace dialog that works only inside the current selection and then
        /// reselects the replaced text. One ReplaceForm is reused so its Find and Replace values
        /// persist between uses. When the sender is not a MemoEdit (the tabs control), no dialog is
        /// shown, but hnd is still set.
        /// </summary>
        private void memoMain_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.H && e.Control)
            {
                // memoMain, memoPQMain and the tabs control are wired to this handler; memoJaltaro
                // is not.
                var mm = sender as DevExpress.XtraEditors.MemoEdit;
                if (this.rfrm == null)
                    this.rfrm = new ReplaceForm();

                if (mm != null && rfrm.ShowDialog(this) == DialogResult.OK)
                {
                    // Only the selected text is searched, so an empty selection replaces nothing.
                    var to = mm.SelectedText.Replace(rfrm.Find, rfrm.Replace);
                    var ss = mm.SelectionStart;
                    mm.SelectedText = to;
                    // The start is restored after the replacement so the new text can be
                    // reselected at the same place.
                    mm.SelectionStart = ss;
                    mm.SelectionLength = to.Length;
                }
                // Ctrl+H also produces the backspace character (code 8) as a KeyPress. hnd makes
                // memoMain_KeyPress swallow that one character so it does not delete text.
                hnd = true;
            }
        }

        private void memoMain_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the first KeyPress after Ctrl+H is swallowed; later keys pass through because
            // hnd is reset.
            if (hnd)
            {
                e.Handled = true;
                hnd = false;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer container; Dispose releases it together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the handlers above. The +, Delete and
        /// row-indicator handlers are shared by all three archive grids, and the Ctrl+H pair by
        /// memoMain, memoPQMain and the tabs control.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitMain = new DevExpress.XtraEditors.SplitContainerControl();
            this.memoMain = new DevExpress.XtraEditors.MemoEdit();
            this.btnPlusMain = new DevExpress.XtraEditors.SimpleButton();
            this.gridMain = new DevExpress.XtraGrid.GridControl();
            this.gridVMain = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colRecord = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riCBRecord = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colArchive = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riCBArchive = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.memoJaltaro = new DevExpress.XtraEditors.MemoEdit();
            this.btnPlusJaltaro = new DevExpress.XtraEditors.SimpleButton();
            this.gridJaltaro = new DevExpress.XtraGrid.GridControl();
            this.gridVJaltaro = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colRecordE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colArchiveE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.splitContainerControl3 = new DevExpress.XtraEditors.SplitContainerControl();
            this.memoPQMain = new DevExpress.XtraEditors.MemoEdit();
            this.btnPlusPQMain = new DevExpress.XtraEditors.SimpleButton();
            this.gridPQMain = new DevExpress.XtraGrid.GridControl();
            this.gridVPQMain = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colRecordPQ = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colArchivePQ = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMain = new DevExpress.XtraGrid.GridControl();
            this.gvMain = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colQuant = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFunction = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riPopupFunction = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.popupFunction = new DevExpress.XtraEditors.PopupContainerControl();
            this.cbParams = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbFunc = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblParams = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.gcParams = new DevExpress.XtraGrid.GridControl();
            this.gvParams = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colQuantity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riPopupParam = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.popupParam = new DevExpress.XtraEditors.PopupContainerControl();
            this.treelistQuants = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.seConst = new DevExpress.XtraEditors.SpinEdit();
            this.rgQType = new DevExpress.XtraEditors.RadioGroup();
            this.lstRecords = new DevExpress.XtraEditors.ListBoxControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnEditFunctions = new DevExpress.XtraEditors.SimpleButton();
            this.lblName = new DevExpress.XtraEditors.LabelControl();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.buttonEdit1 = new DevExpress.XtraEditors.ButtonEdit();
            this.tabs = new DevExpress.XtraTab.XtraTabControl();
            this.tabMain = new DevExpress.XtraTab.XtraTabPage();
            this.tabJaltaro = new DevExpress.XtraTab.XtraTabPage();
            this.tabPQMain = new DevExpress.XtraTab.XtraTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).BeginInit();
            this.splitMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoMain.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridVMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBRecord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBArchive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoJaltaro.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridJaltaro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridVJaltaro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).BeginInit();
            this.splitContainerControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoPQMain.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPQMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridVPQMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPopupFunction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupFunction)).BeginInit();
            this.popupFunction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbParams.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFunc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcParams)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvParams)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPopupParam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupParam)).BeginInit();
            this.popupParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treelistQuants)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seConst.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgQType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstRecords)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabs)).BeginInit();
            this.tabs.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tabJaltaro.SuspendLayout();
            this.tabPQMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitMain
            // 
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.Horizontal = false;
            this.splitMain.Location = new System.Drawing.Point(0, 0);
            this.splitMain.Name = "splitMain";
            this.splitMain.Panel1.Controls.Add(this.memoMain);
            this.splitMain.Panel1.Text = "Panel1";
            this.splitMain.Panel2.Controls.Add(this.btnPlusMain);
            this.splitMain.Panel2.Controls.Add(this.gridMain);
            this.splitMain.Panel2.Text = "Panel2";
            this.splitMain.Size = new System.Drawing.Size(999, 663);
            this.splitMain.SplitterPosition = 345;
            this.splitMain.TabIndex = 4;
            this.splitMain.Text = "splitContainerControl1";
            // 
            // memoMain
            // 
            this.memoMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoMain.Location = new System.Drawing.Point(0, 0);
            this.memoMain.Name = "memoMain";
            this.memoMain.Properties.HideSelection = false;
            this.memoMain.Size = new System.Drawing.Size(999, 345);
            this.memoMain.TabIndex = 11;
            this.memoMain.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.memoMain_KeyPress);
            this.memoMain.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.memoMain_PreviewKeyDown);
            // 
            // btnPlusMain
            // 
            this.btnPlusMain.Appearance.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Bold);
            this.btnPlusMain.Appearance.Options.UseFont = true;
            this.btnPlusMain.Location = new System.Drawing.Point(2, 2);
            this.btnPlusMain.Name = "btnPlusMain";
            this.btnPlusMain.Size = new System.Drawing.Size(39, 19);
            this.btnPlusMain.TabIndex = 15;
            this.btnPlusMain.Text = "+";
            this.btnPlusMain.Click += new System.EventHandler(this.btnPlus_Click);
            // 
            // gridMain
            // 
            this.gridMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridMain.Location = new System.Drawing.Point(0, 0);
            this.gridMain.MainView = this.gridVMain;
            this.gridMain.Name = "gridMain";
            this.gridMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riCBRecord,
            this.riCBArchive});
            this.gridMain.Size = new System.Drawing.Size(999, 313);
            this.gridMain.TabIndex = 14;
            this.gridMain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridVMain});
            // 
            // gridVMain
            // 
            this.gridVMain.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colRecord,
            this.colArchive});
            this.gridVMain.GridControl = this.gridMain;
            this.gridVMain.IndicatorWidth = 40;
            this.gridVMain.Name = "gridVMain";
            this.gridVMain.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.gridVMain.OptionsCustomization.AllowColumnMoving = false;
            this.gridVMain.OptionsCustomization.AllowFilter = false;
            this.gridVMain.OptionsCustomization.AllowGroup = false;
            this.gridVMain.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridVMain.OptionsCustomization.AllowSort = false;
            this.gridVMain.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridVMain.OptionsFilter.AllowFilterEditor = false;
            this.gridVMain.OptionsFilter.AllowMRUFilterList = false;
            this.gridVMain.OptionsView.EnableAppearanceEvenRow = true;
            this.gridVMain.OptionsView.ShowDetailButtons = false;
            this.gridVMain.OptionsView.ShowGroupPanel = false;
            this.gridVMain.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gridView1_CustomDrawRowIndicator);
            this.gridVMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
            // 
            // colRecord
            // 
            this.colRecord.Caption = "Record";
            this.colRecord.ColumnEdit = this.riCBRecord;
            this.colRecord.FieldName = "Record";
            this.colRecord.Name = "colRecord";
            this.colRecord.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colRecord.Visible = true;
            this.colRecord.VisibleIndex = 0;
            this.colRecord.Width = 814;
            // 
            // riCBRecord
            // 
            this.riCBRecord.AutoHeight = false;
            this.riCBRecord.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riCBRecord.Name = "riCBRecord";
            this.riCBRecord.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // colArchive
            // 
            this.colArchive.Caption = "Archive";
            this.colArchive.ColumnEdit = this.riCBArchive;
            this.colArchive.FieldName = "Archive";
            this.colArchive.Name = "colArchive";
            this.colArchive.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colArchive.Visible = true;
            this.colArchive.VisibleIndex = 1;
            this.colArchive.Width = 143;
            // 
            // riCBArchive
            // 
            this.riCBArchive.AutoHeight = false;
            this.riCBArchive.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riCBArchive.Name = "riCBArchive";
            this.riCBArchive.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.Horizontal = false;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            this.splitContainerControl2.Panel1.Controls.Add(this.memoJaltaro);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            this.splitContainerControl2.Panel2.Controls.Add(this.btnPlusJaltaro);
            this.splitContainerControl2.Panel2.Controls.Add(this.gridJaltaro);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(999, 663);
            this.splitContainerControl2.SplitterPosition = 345;
            this.splitContainerControl2.TabIndex = 5;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // memoJaltaro
            // 
            this.memoJaltaro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoJaltaro.Location = new System.Drawing.Point(0, 0);
            this.memoJaltaro.Name = "memoJaltaro";
            this.memoJaltaro.Size = new System.Drawing.Size(999, 345);
            this.memoJaltaro.TabIndex = 11;
            // 
            // btnPlusJaltaro
            // 
            this.btnPlusJaltaro.Appearance.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Bold);
            this.btnPlusJaltaro.Appearance.Options.UseFont = true;
            this.btnPlusJaltaro.Location = new System.Drawing.Point(2, 2);
            this.btnPlusJaltaro.Name = "btnPlusJaltaro";
            this.btnPlusJaltaro.Size = new System.Drawing.Size(39, 19);
            this.btnPlusJaltaro.TabIndex = 15;
            this.btnPlusJaltaro.Text = "+";
            this.btnPlusJaltaro.Click += new System.EventHandler(this.btnPlus_Click);
            // 
            // gridJaltaro
            // 
            this.gridJaltaro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridJaltaro.Location = new System.Drawing.Point(0, 0);
            this.gridJaltaro.MainView = this.gridVJaltaro;
            this.gridJaltaro.Name = "gridJaltaro";
            this.gridJaltaro.Size = new System.Drawing.Size(999, 313);
            this.gridJaltaro.TabIndex = 14;
            this.gridJaltaro.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridVJaltaro});
            // 
            // gridVJaltaro
            // 
            this.gridVJaltaro.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colRecordE,
            this.colArchiveE});
            this.gridVJaltaro.GridControl = this.gridJaltaro;
            this.gridVJaltaro.IndicatorWidth = 40;
            this.gridVJaltaro.Name = "gridVJaltaro";
            this.gridVJaltaro.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.gridVJaltaro.OptionsCustomization.AllowColumnMoving = false;
            this.gridVJaltaro.OptionsCustomization.AllowFilter = false;
            this.gridVJaltaro.OptionsCustomization.AllowGroup = false;
            this.gridVJaltaro.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridVJaltaro.OptionsCustomization.AllowSort = false;
            this.gridVJaltaro.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridVJaltaro.OptionsFilter.AllowFilterEditor = false;
            this.gridVJaltaro.OptionsFilter.AllowMRUFilterList = false;
            this.gridVJaltaro.OptionsView.EnableAppearanceEvenRow = true;
            this.gridVJaltaro.OptionsView.ShowDetailButtons = false;
            this.gridVJaltaro.OptionsView.ShowGroupPanel = false;
            this.gridVJaltaro.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gridView1_CustomDrawRowIndicator);
            this.gridVJaltaro.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
            // 
            // colRecordE
            // 
            this.colRecordE.Caption = "Record";
            this.colRecordE.FieldName = "Record";
            this.colRecordE.Name = "colRecordE";
            this.colRecordE.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colRecordE.Visible = true;
            this.colRecordE.VisibleIndex = 0;
            this.colRecordE.Width = 814;
            // 
            // colArchiveE
            // 
            this.colArchiveE.Caption = "Archive";
            this.colArchiveE.FieldName = "Archive";
            this.colArchiveE.Name = "colArchiveE";
            this.colArchiveE.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colArchiveE.Visible = true;
            this.colArchiveE.VisibleIndex = 1;
            this.colArchiveE.Width = 143;
            // 
            // splitContainerControl3
            // 
            this.splitContainerControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl3.Horizontal = false;
            this.splitContainerControl3.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl3.Name = "splitContainerControl3";
            this.splitContainerControl3.Panel1.Controls.Add(this.memoPQMain);
            this.splitContainerControl3.Panel1.Text = "Panel1";
            this.splitContainerControl3.Panel2.Controls.Add(this.btnPlusPQMain);
            this.splitContainerControl3.Panel2.Controls.Add(this.gridPQMain);
            this.splitContainerControl3.Panel2.Text = "Panel2";
            this.splitContainerControl3.Size = new System.Drawing.Size(999, 663);
            this.splitContainerControl3.SplitterPosition = 345;
            this.splitContainerControl3.TabIndex = 6;
            this.splitContainerControl3.Text = "splitContainerControl3";
            // 
            // memoPQMain
            // 
            this.memoPQMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoPQMain.Location = new System.Drawing.Point(0, 0);
            this.memoPQMain.Name = "memoPQMain";
            this.memoPQMain.Size = new System.Drawing.Size(999, 345);
            this.memoPQMain.TabIndex = 11;
            this.memoPQMain.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.memoMain_KeyPress);
            this.memoPQMain.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.memoMain_PreviewKeyDown);
            // 
            // btnPlusPQMain
            // 
            this.btnPlusPQMain.Appearance.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Bold);
            this.btnPlusPQMain.Appearance.Options.UseFont = true;
            this.btnPlusPQMain.Location = new System.Drawing.Point(2, 2);
            this.btnPlusPQMain.Name = "btnPlusPQMain";
            this.btnPlusPQMain.Size = new System.Drawing.Size(39, 19);
            this.btnPlusPQMain.TabIndex = 15;
            this.btnPlusPQMain.Text = "+";
            this.btnPlusPQMain.Click += new System.EventHandler(this.btnPlus_Click);
            // 
            // gridPQMain
            // 
            this.gridPQMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPQMain.Location = new System.Drawing.Point(0, 0);
            this.gridPQMain.MainView = this.gridVPQMain;
            this.gridPQMain.Name = "gridPQMain";
            this.gridPQMain.Size = new System.Drawing.Size(999, 313);
            this.gridPQMain.TabIndex = 14;
            this.gridPQMain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridVPQMain});
            // 
            // gridVPQMain
            // 
            this.gridVPQMain.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colRecordPQ,
            this.colArchivePQ});
            this.gridVPQMain.GridControl = this.gridPQMain;
            this.gridVPQMain.IndicatorWidth = 40;
            this.gridVPQMain.Name = "gridVPQMain";
            this.gridVPQMain.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.gridVPQMain.OptionsCustomization.AllowColumnMoving = false;
            this.gridVPQMain.OptionsCustomization.AllowFilter = false;
            this.gridVPQMain.OptionsCustomization.AllowGroup = false;
            this.gridVPQMain.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridVPQMain.OptionsCustomization.AllowSort = false;
            this.gridVPQMain.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridVPQMain.OptionsFilter.AllowFilterEditor = false;
            this.gridVPQMain.OptionsFilter.AllowMRUFilterList = false;
            this.gridVPQMain.OptionsView.EnableAppearanceEvenRow = true;
            this.gridVPQMain.OptionsView.ShowDetailButtons = false;
            this.gridVPQMain.OptionsView.ShowGroupPanel = false;
            this.gridVPQMain.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gridView1_CustomDrawRowIndicator);
            this.gridVPQMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
            // 
            // colRecordPQ
            // 
            this.colRecordPQ.Caption = "Record";
            this.colRecordPQ.FieldName = "Record";
            this.colRecordPQ.Name = "colRecordPQ";
            this.colRecordPQ.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colRecordPQ.Visible = true;
            this.colRecordPQ.VisibleIndex = 0;
            this.colRecordPQ.Width = 814;
            // 
            // colArchivePQ
            // 
            this.colArchivePQ.Caption = "Archive";
            this.colArchivePQ.FieldName = "Archive";
            this.colArchivePQ.Name = "colArchivePQ";
            this.colArchivePQ.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colArchivePQ.Visible = true;
            this.colArchivePQ.VisibleIndex = 1;
            this.colArchivePQ.Width = 143;
            // 
            // gcMain
            // 
            this.gcMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcMain.Location = new System.Drawing.Point(0, 35);
            this.gcMain.MainView = this.gvMain;
            this.gcMain.Name = "gcMain";
            this.gcMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riPopupFunction});
            this.gcMain.Size = new System.Drawing.Size(1008, 659);
            this.gcMain.TabIndex = 0;
            this.gcMain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMain});
            // 
            // gvMain
            // 
            this.gvMain.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colQuant,
            this.colUnit,
            this.colFunction});
            this.gvMain.GridControl = this.gcMain;
            this.gvMain.Name = "gvMain";
            this.gvMain.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gvMain.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gvMain.OptionsBehavior.CacheValuesOnRowUpdating = DevExpress.Data.CacheRowValuesMode.Disabled;
            this.gvMain.OptionsCustomization.AllowFilter = false;
            this.gvMain.OptionsCustomization.AllowGroup = false;
            this.gvMain.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvMain.OptionsCustomization.AllowSort = false;
            this.gvMain.OptionsSelection.MultiSelect = true;
            this.gvMain.OptionsView.EnableAppearanceEvenRow = true;
            this.gvMain.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvMain.OptionsView.ShowGroupPanel = false;
            this.gvMain.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.gvMain_InitNewRow);
            this.gvMain.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.gvMain_ValidateRow);
            this.gvMain.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gvMain_ValidatingEditor);
            // 
            // colQuant
            // 
            this.colQuant.Caption = "Quantity";
            this.colQuant.FieldName = "NameC";
            this.colQuant.Name = "colQuant";
            this.colQuant.Visible = true;
            this.colQuant.VisibleIndex = 0;
            this.colQuant.Width = 96;
            // 
            // colUnit
            // 
            this.colUnit.Caption = "Unit";
            this.colUnit.FieldName = "UnitC";
            this.colUnit.Name = "colUnit";
            this.colUnit.Visible = true;
            this.colUnit.VisibleIndex = 1;
            this.colUnit.Width = 39;
            // 
            // colFunction
            // 
            this.colFunction.Caption = "Function";
            this.colFunction.ColumnEdit = this.riPopupFunction;
            this.colFunction.FieldName = "FunctionParsC";
            this.colFunction.Name = "colFunction";
            this.colFunction.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colFunction.Visible = true;
            this.colFunction.VisibleIndex = 2;
            this.colFunction.Width = 631;
            // 
            // riPopupFunction
            // 
            this.riPopupFunction.AutoHeight = false;
            this.riPopupFunction.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riPopupFunction.Name = "riPopupFunction";
            this.riPopupFunction.PopupControl = this.popupFunction;
            this.riPopupFunction.PopupSizeable = false;
            this.riPopupFunction.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.riPopupFunction.QueryResultValue += new DevExpress.XtraEditors.Controls.QueryResultValueEventHandler(this.riPopupFunction_QueryResultValue);
            this.riPopupFunction.Popup += new System.EventHandler(this.riPopupFunction_Popup);
            this.riPopupFunction.Validating += new System.ComponentModel.CancelEventHandler(this.riPopupFunction_Validating);
            // 
            // popupFunction
            // 
            this.popupFunction.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.popupFunction.Controls.Add(this.cbParams);
            this.popupFunction.Controls.Add(this.cbFunc);
            this.popupFunction.Controls.Add(this.lblParams);
            this.popupFunction.Controls.Add(this.labelControl1);
            this.popupFunction.Controls.Add(this.gcParams);
            this.popupFunction.Location = new System.Drawing.Point(156, 80);
            this.popupFunction.Name = "popupFunction";
            this.popupFunction.Size = new System.Drawing.Size(622, 202);
            this.popupFunction.TabIndex = 2;
            this.popupFunction.Validating += new System.ComponentModel.CancelEventHandler(this.popupFunction_Validating);
            this.popupFunction.Validated += new System.EventHandler(this.popupFunction_Validated);
            // 
            // cbParams
            // 
            this.cbParams.EditValue = "";
            this.cbParams.Location = new System.Drawing.Point(279, 5);
            this.cbParams.Name = "cbParams";
            this.cbParams.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbParams.Properties.DisplayFormat.FormatString = "00";
            this.cbParams.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.cbParams.Properties.DropDownRows = 30;
            this.cbParams.Properties.EditFormat.FormatString = "00";
            this.cbParams.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.cbParams.Properties.MaxLength = 2;
            this.cbParams.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbParams.Size = new System.Drawing.Size(91, 20);
            this.cbParams.TabIndex = 7;
            this.cbParams.EditValueChanged += new System.EventHandler(this.cbParams_EditValueChanged);
            // 
            // cbFunc
            // 
            this.cbFunc.Location = new System.Drawing.Point(56, 5);
            this.cbFunc.Name = "cbFunc";
            this.cbFunc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbFunc.Properties.DropDownRows = 30;
            this.cbFunc.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbFunc.Size = new System.Drawing.Size(152, 20);
            this.cbFunc.TabIndex = 5;
            this.cbFunc.SelectedIndexChanged += new System.EventHandler(this.cbFunc_SelectedIndexChanged);
            // 
            // lblParams
            // 
            this.lblParams.Location = new System.Drawing.Point(214, 8);
            this.lblParams.Name = "lblParams";
            this.lblParams.Size = new System.Drawing.Size(59, 13);
            this.lblParams.TabIndex = 6;
            this.lblParams.Text = "Parameters:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(45, 13);
            this.labelControl1.TabIndex = 4;
            this.labelControl1.Text = "Function:";
            // 
            // gcParams
            // 
            this.gcParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcParams.Location = new System.Drawing.Point(2, 29);
            this.gcParams.MainView = this.gvParams;
            this.gcParams.Name = "gcParams";
            this.gcParams.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riPopupParam});
            this.gcParams.Size = new System.Drawing.Size(618, 171);
            this.gcParams.TabIndex = 0;
            this.gcParams.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvParams});
            // 
            // gvParams
            // 
            this.gvParams.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colQuantity});
            this.gvParams.GridControl = this.gcParams;
            this.gvParams.IndicatorWidth = 75;
            this.gvParams.Name = "gvParams";
            this.gvParams.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvParams.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvParams.OptionsBehavior.CacheValuesOnRowUpdating = DevExpress.Data.CacheRowValuesMode.Disabled;
            this.gvParams.OptionsCustomization.AllowColumnMoving = false;
            this.gvParams.OptionsCustomization.AllowFilter = false;
            this.gvParams.OptionsCustomization.AllowGroup = false;
            this.gvParams.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvParams.OptionsCustomization.AllowSort = false;
            this.gvParams.OptionsView.EnableAppearanceEvenRow = true;
            this.gvParams.OptionsView.ShowGroupPanel = false;
            this.gvParams.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvParams_CustomDrawRowIndicator);
            // 
            // colQuantity
            // 
            this.colQuantity.Caption = "Quantity";
            this.colQuantity.ColumnEdit = this.riPopupParam;
            this.colQuantity.FieldName = "prop";
            this.colQuantity.Name = "colQuantity";
            this.colQuantity.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colQuantity.Visible = true;
            this.colQuantity.VisibleIndex = 0;
            // 
            // riPopupParam
            // 
            this.riPopupParam.AutoHeight = false;
            this.riPopupParam.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riPopupParam.Name = "riPopupParam";
            this.riPopupParam.PopupControl = this.popupParam;
            this.riPopupParam.PopupSizeable = false;
            this.riPopupParam.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.riPopupParam.QueryResultValue += new DevExpress.XtraEditors.Controls.QueryResultValueEventHandler(this.riPopupParam_QueryResultValue);
            this.riPopupParam.Popup += new System.EventHandler(this.riPopupParam_Popup);
            // 
            // popupParam
            // 
            this.popupParam.Controls.Add(this.treelistQuants);
            this.popupParam.Controls.Add(this.seConst);
            this.popupParam.Controls.Add(this.rgQType);
            this.popupParam.Controls.Add(this.lstRecords);
            this.popupParam.Location = new System.Drawing.Point(12, 118);
            this.popupParam.Name = "popupParam";
            this.popupParam.Size = new System.Drawing.Size(490, 420);
            this.popupParam.TabIndex = 6;
            // 
            // treelistQuants
            // 
            this.treelistQuants.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treelistQuants.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colID});
            this.treelistQuants.Location = new System.Drawing.Point(261, 32);
            this.treelistQuants.Name = "treelistQuants";
            this.treelistQuants.OptionsBehavior.Editable = false;
            this.treelistQuants.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treelistQuants.OptionsView.EnableAppearanceEvenRow = true;
            this.treelistQuants.OptionsView.ShowColumns = false;
            this.treelistQuants.OptionsView.ShowIndicator = false;
            this.treelistQuants.Size = new System.Drawing.Size(226, 385);
            this.treelistQuants.TabIndex = 3;
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // colID
            // 
            this.colID.Caption = "ID";
            this.colID.FieldName = "ID";
            this.colID.Name = "colID";
            // 
            // seConst
            // 
            this.seConst.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seConst.Location = new System.Drawing.Point(3, 32);
            this.seConst.Name = "seConst";
            this.seConst.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seConst.Size = new System.Drawing.Size(252, 20);
            this.seConst.TabIndex = 2;
            this.seConst.Visible = false;
            // 
            // rgQType
            // 
            this.rgQType.EditValue = 1;
            this.rgQType.Location = new System.Drawing.Point(3, 3);
            this.rgQType.Name = "rgQType";
            this.rgQType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Constant"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Quantity")});
            this.rgQType.Size = new System.Drawing.Size(252, 23);
            this.rgQType.TabIndex = 1;
            this.rgQType.SelectedIndexChanged += new System.EventHandler(this.rgQType_SelectedIndexChanged);
            // 
            // lstRecords
            // 
            this.lstRecords.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstRecords.Location = new System.Drawing.Point(3, 32);
            this.lstRecords.Name = "lstRecords";
            this.lstRecords.Size = new System.Drawing.Size(252, 385);
            this.lstRecords.TabIndex = 0;
            this.lstRecords.SelectedIndexChanged += new System.EventHandler(this.lstRecords_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(6, 700);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(927, 700);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnEditFunctions
            // 
            this.btnEditFunctions.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnEditFunctions.Location = new System.Drawing.Point(480, 700);
            this.btnEditFunctions.Name = "btnEditFunctions";
            this.btnEditFunctions.Size = new System.Drawing.Size(75, 23);
            this.btnEditFunctions.TabIndex = 5;
            this.btnEditFunctions.Text = "Edit Functions";
            this.btnEditFunctions.Visible = false;
            this.btnEditFunctions.Click += new System.EventHandler(this.btnEditFunctions_Click);
            // 
            // lblName
            // 
            this.lblName.Appearance.Options.UseTextOptions = true;
            this.lblName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblName.Location = new System.Drawing.Point(286, 6);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(69, 13);
            this.lblName.TabIndex = 7;
            this.lblName.Text = "Name:";
            // 
            // textEdit1
            // 
            this.textEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit1.Location = new System.Drawing.Point(357, 3);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(648, 20);
            this.textEdit1.TabIndex = 8;
            // 
            // buttonEdit1
            // 
            this.buttonEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEdit1.Location = new System.Drawing.Point(755, 0);
            this.buttonEdit1.Name = "buttonEdit1";
            this.buttonEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Left)});
            this.buttonEdit1.Size = new System.Drawing.Size(248, 20);
            this.buttonEdit1.TabIndex = 14;
            this.buttonEdit1.Visible = false;
            this.buttonEdit1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEdit1_ButtonClick);
            // 
            // tabs
            // 
            this.tabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabs.Location = new System.Drawing.Point(3, 3);
            this.tabs.Name = "tabs";
            this.tabs.SelectedTabPage = this.tabMain;
            this.tabs.Size = new System.Drawing.Size(1005, 691);
            this.tabs.TabIndex = 4;
            this.tabs.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMain,
            this.tabJaltaro,
            this.tabPQMain});
            this.tabs.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.memoMain_KeyPress);
            this.tabs.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.memoMain_PreviewKeyDown);
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.splitMain);
            this.tabMain.Name = "tabMain";
            this.tabMain.Size = new System.Drawing.Size(999, 663);
            this.tabMain.Text = "Main";
            // 
            // tabJaltaro
            // 
            this.tabJaltaro.Controls.Add(this.splitContainerControl2);
            this.tabJaltaro.Name = "tabJaltaro";
            this.tabJaltaro.Size = new System.Drawing.Size(999, 663);
            this.tabJaltaro.Text = "Electricity Meter";
            // 
            // tabPQMain
            // 
            this.tabPQMain.Controls.Add(this.splitContainerControl3);
            this.tabPQMain.Name = "tabPQMain";
            this.tabPQMain.Size = new System.Drawing.Size(999, 663);
            this.tabPQMain.Text = "PQ Main";
            // 
            // VirtualDeviceForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1008, 729);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.textEdit1);
            this.Controls.Add(this.buttonEdit1);
            this.Controls.Add(this.tabs);
            this.Controls.Add(this.popupFunction);
            this.Controls.Add(this.popupParam);
            this.Controls.Add(this.btnEditFunctions);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gcMain);
            this.MinimumSize = new System.Drawing.Size(320, 200);
            this.Name = "VirtualDeviceForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Virtual Device Configuration";
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).EndInit();
            this.splitMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoMain.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridVMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBRecord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBArchive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoJaltaro.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridJaltaro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridVJaltaro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).EndInit();
            this.splitContainerControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoPQMain.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPQMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridVPQMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPopupFunction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupFunction)).EndInit();
            this.popupFunction.ResumeLayout(false);
            this.popupFunction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbParams.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFunc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcParams)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvParams)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPopupParam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupParam)).EndInit();
            this.popupParam.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treelistQuants)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seConst.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgQType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstRecords)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabs)).EndInit();
            this.tabs.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            this.tabJaltaro.ResumeLayout(false);
            this.tabPQMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevExpress.XtraGrid.GridControl gcMain;
        private DevExpress.XtraGrid.Views.Grid.GridView gvMain;
        private DevExpress.XtraGrid.Columns.GridColumn colQuant;
        private DevExpress.XtraGrid.Columns.GridColumn colFunction;
        /// <summary>
        /// Popup editor for gvMain's Function column; its handlers have empty bodies.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit riPopupFunction;
        private DevExpress.XtraEditors.PopupContainerControl popupFunction;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnEditFunctions;
        private DevExpress.XtraGrid.GridControl gcParams;
        private DevExpress.XtraGrid.Views.Grid.GridView gvParams;
        /// <summary>
        /// Popup editor for gvParams cells, filled by riPopupParam_Popup and read back in
        /// riPopupParam_QueryResultValue.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit riPopupParam;
        private DevExpress.XtraGrid.Columns.GridColumn colQuantity;
        private DevExpress.XtraEditors.PopupContainerControl popupParam;
        private DevExpress.XtraEditors.RadioGroup rgQType;
        private DevExpress.XtraEditors.ListBoxControl lstRecords;
        private DevExpress.XtraTreeList.TreeList treelistQuants;
        private DevExpress.XtraEditors.SpinEdit seConst;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraEditors.LabelControl lblName;
        /// <summary>
        /// Source of the record name used by btnOK_Click; read-only only when an existing record is
        /// loaded.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colID;
        private DevExpress.XtraEditors.ComboBoxEdit cbParams;
        private DevExpress.XtraEditors.ComboBoxEdit cbFunc;
        private DevExpress.XtraEditors.LabelControl lblParams;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraGrid.Columns.GridColumn colUnit;
        /// <summary>
        /// Definition of the archive with id 0; its text is passed to SaveVirtualArch on OK.
        /// </summary>
        private DevExpress.XtraEditors.MemoEdit memoMain;
        private DevExpress.XtraGrid.GridControl gridMain;
        private DevExpress.XtraGrid.Views.Grid.GridView gridVMain;
        private DevExpress.XtraGrid.Columns.GridColumn colRecord;
        private DevExpress.XtraGrid.Columns.GridColumn colArchive;
        private DevExpress.XtraEditors.SimpleButton btnPlusMain;
        private DevExpress.XtraEditors.SplitContainerControl splitMain;
        /// <summary>
        /// Hidden in the designer; its button fills memoMain from digit pairs.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit buttonEdit1;
        private DevExpress.XtraTab.XtraTabControl tabs;
        private DevExpress.XtraTab.XtraTabPage tabMain;
        private DevExpress.XtraTab.XtraTabPage tabJaltaro;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraEditors.MemoEdit memoJaltaro;
        private DevExpress.XtraEditors.SimpleButton btnPlusJaltaro;
        private DevExpress.XtraGrid.GridControl gridJaltaro;
        private DevExpress.XtraGrid.Views.Grid.GridView gridVJaltaro;
        private DevExpress.XtraGrid.Columns.GridColumn colRecordE;
        private DevExpress.XtraGrid.Columns.GridColumn colArchiveE;
        private DevExpress.XtraTab.XtraTabPage tabPQMain;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl3;
        private DevExpress.XtraEditors.MemoEdit memoPQMain;
        private DevExpress.XtraEditors.SimpleButton btnPlusPQMain;
        private DevExpress.XtraGrid.GridControl gridPQMain;
        private DevExpress.XtraGrid.Views.Grid.GridView gridVPQMain;
        private DevExpress.XtraGrid.Columns.GridColumn colRecordPQ;
        private DevExpress.XtraGrid.Columns.GridColumn colArchivePQ;
        /// <summary>
        /// Shared by all three grids' Record columns, so its items are the only records offered on
        /// every tab.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBRecord;
        /// <summary>
        /// Shared by all three grids' Archive columns; btnPlus_Click reads items 0 to 2 in the
        /// order the constructors added them.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBArchive;
        #endregion
    }
}
