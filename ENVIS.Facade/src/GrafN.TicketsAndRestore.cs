/*
 * Restores saved graphs from a versioned binary blob and manages the comment-ticket panel shown
 * beside a graph. FromBytes decodes the blob into a GrafInfo plus view settings, ChangeRecordIds
 * remaps the record IDs stored in it, and CreateGrafTicket feeds the decoded values into a new
 * GrafN showing one ticket. The ticket handlers save or remove tickets through the main form's
 * data store and refresh the main form's comment panel. The ticket panel counts as present exactly
 * when the split container shows both panels, so every path that removes tickets also collapses it
 * to Panel1. The pane-separation handler and StackType map toolbar buttons to a stacking mode and
 * store that mode in the registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using QUADETOR;
using QUADETOR.Types;
using QUADETOR.Structures;
using ENVIS.Model;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Resources;
using log4net;
using QUADETOR.GUILib;
using ENVIS.Business;
using DevExpress.Xpo;
using ZedGraph;
using System.Drawing;

namespace ENVIS.Facade
{
    public partial class GrafN : XtraUserControl
    {
        /// <summary>
        /// Returns false for an unsupported version, more than two version-0 cursors, or any
        /// exception while reading. On false the caller must discard every out value, because
        /// grInfo may be half built.
        /// </summary>
        public static bool FromBytes(byte[] data, IDataSource ds, Session session, out GrafInfo grInfo, out int selCurve, out int selGP,
            out GraphStackyType stackType, out double scaleMinX, out double scaleMaxX, out List<GraphPaneInfo> paneInfos, out IntervalSetting interval, out int unfindedCurves)
        {
            // Defaults are assigned first so every out parameter is set even on an early return.
            // Version-0 blobs keep these for selGP, stackType and interval, since they carry no
            // such fields.
            grInfo = null;
            selCurve = 0;
            scaleMinX = double.MinValue;
            scaleMaxX = double.MaxValue;
            paneInfos = null;
            selGP = 0;
            stackType = GraphStackyType.No;
            unfindedCurves = 0;
            interval = null;
            try
            {
                using (MemoryStream stream = new MemoryStream(data))
                {
                    // Layout read in order: version, tag-ID table, time range, curve records,
                    // title and view fields, version-1 aggregation settings, X scale, then
                    // per-pane axes and cursors. Any change to the order breaks compatibility with
                    // stored blobs.
                    BinaryReader br = new BinaryReader(stream, Encoding.UTF8);

                    int version = br.ReadInt32();
                    if (version > 1 || version < 0)
                    {
                        log.Error($"Incompatible graph version {version} (supported 0 and 1)");
                        return false;
                    }

                    grInfo = new GrafInfo(null, session);

                    int count = br.ReadInt32(); //počet tagů

                    // Slots where the data source resolves no record stay null, and curves that
                    // point at them are skipped below.
                    SmpMeasNameDB[] tags = new SmpMeasNameDB[count];
                    for (int i = 0; i < count; i++)
                        tags[i] = ds.GetRecordByID(br.ReadInt32(), session);

                    grInfo.minTime = new DateTime(br.ReadInt64());
                    grInfo.maxTime = new DateTime(br.ReadInt64());

                    int CurveCnt = br.ReadInt32();

                    DateRange dr = new DateRange(grInfo.minTime, grInfo.maxTime);
                    List<CurveData> mData = new List<CurveData>(CurveCnt);
                    // Every field of a curve record is read before any check. This keeps the
                    // stream aligned on the next record even when the curve is skipped.
                    for (int i = 0; i < CurveCnt; i++)
                    {
                        int tagI = br.ReadInt32();
                        byte func = br.ReadByte();
                        string qName = br.ReadString();
                        string jednotka = br.ReadString();
                        string agregace = br.ReadString();
                        br.ReadInt32(); // collNum
                        byte typeSeria = br.ReadByte(); // type

                        // A curve that fails this index check, has a null tag, or whose property
                        // lookup fails is not restored. It only raises unfindedCurves, so the
                        // caller can report the loss while the rest of the graph still loads.
                        if (tagI < 0 || tagI > count)
                        {
                            unfindedCurves++;
                            continue;
                        }
                        SmpMeasNameDB tag = tags[tagI];

                        if (tag == null)
                        {
                            unfindedCurves++;
                            continue;
                        }

                        if (tag.identifyDB.IsUniArch)
                        { //logaritmická křivka
                            // For this branch the curve's property is resolved through the data
                            // store over the saved time range. A non-null result is required
                            // before a CurveData can be built.
                            QUADETOR.Types.PropDescMulty p = ds.DataStore.GetProperty(qName, tag, func, dr);
                            if (p == null)
                            {
                                unfindedCurves++;
                                continue;
                            }

                            mData.Add(new CurveData(jednotka, p, agregace, (int)func, (int)typeSeria, tag, session));
                        }
                        else
                        { //nelogaritmická
                            mData.Add(new CurveData(jednotka, qName, agregace, (int)func, (int)typeSeria, tag, session));
                        }
                    }
                    // Curves are collected first and added to grInfo only after every record has
                    // been read.
                    foreach (CurveData cd in mData)
                    {
                        grInfo.AddCurve(cd);
                    }


                    grInfo.title = br.ReadString();
                    grInfo.JALTAROInterval = br.ReadInt32();
                    grInfo.GraphType = br.ReadByte();
                    grInfo.selMinTime = new DateTime(br.ReadInt64());
                    grInfo.selMaxTime = new DateTime(br.ReadInt64());
                    selCurve = br.ReadInt32();
                    if (version == 1)
                    {
                        selGP = br.ReadInt32();
                        stackType = (GraphStackyType)br.ReadByte();
                        // Stored values above 4 are treated as no stacking rather than passed on
                        // unchanged.
                        if ((byte)stackType > 4)
                            stackType = GraphStackyType.No;

                        // Restoring from version 1 always turns aggregation on, with the six
                        // values read in the order listed.
                        interval = new IntervalSetting()
                        {
                            AggEnabled = true,
                            Aggregation = br.ReadUInt32(),
                            AggJaltaro = br.ReadUInt32(),
                            AggPQ = br.ReadUInt32(),
                            AggRoundTime = br.ReadBoolean(),
                            AggSync = br.ReadBoolean(),
                            AggAverage = br.ReadByte()
                        };
                    }
                    // The X-scale pair follows the version-1 block in both versions, so it is read
                    // only after that block.
                    scaleMinX = br.ReadDouble();
                    scaleMaxX = br.ReadDouble();
                    if (version == 0)
                    {
                        paneInfos = new List<GraphPaneInfo>();
                        GraphPaneInfo gpi = new GraphPaneInfo();
                        paneInfos.Add(gpi);

                        count = br.ReadInt32();
                        gpi.Axis = new AxisInfo[count];
                        for (int i = 0; i < count; i++)
                        {
                            gpi.Axis[i] = new AxisInfo(br.ReadString(), br.ReadDouble(), br.ReadDouble());
                        }
                        // In version 0 this byte is a cursor count: 0 means none, 1 one cursor, 2
                        // two, and anything larger fails the load.
                        byte h = br.ReadByte();
                        //kurzory
                        if (h > 2)
                        {
                            log.Error("Only 2 cursors supported!");
                            return false;
                        }

                        else if (h > 0)
                        {
                            // C# evaluates arguments left to right, so each cursor's X is read
                            // before its Y, and the first cursor before the second.
                            gpi.Kursors = new Kursors(
                                new PointPair(br.ReadDouble(), br.ReadDouble()),
                                h == 2 ? new PointPair(br.ReadDouble(), br.ReadDouble()) : null
                            );
                        }
                    }
                    else if (version == 1)
                    {
                        paneInfos = new List<GraphPaneInfo>();

                        int paneCnt = br.ReadInt32();
                        for (int p = 0; p < paneCnt; p++)
                        {
                            GraphPaneInfo gpi = new GraphPaneInfo();
                            paneInfos.Add(gpi);

                            count = br.ReadInt32();
                            gpi.Axis = new AxisInfo[count];
                            for (int i = 0; i < count; i++)
                            {
                                gpi.Axis[i] = new AxisInfo(br.ReadString(), br.ReadDouble(), br.ReadDouble());
                            }

                            byte h = br.ReadByte();
                            // In version 1 the byte is a bit mask: bit 0 marks the first cursor
                            // and bit 1 the second. For example, h = 2 reads one point pair into
                            // the second slot and leaves the first null. With h = 0 no doubles are
                            // read and Kursors stays unset.
                            if ((h & 3) > 0)
                            {
                                gpi.Kursors = new Kursors(
                                    (h & 1) > 0 ? new PointPair(br.ReadDouble(), br.ReadDouble()) : null,
                                    (h & 2) > 0 ? new PointPair(br.ReadDouble(), br.ReadDouble()) : null
                                );
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Error("Error in FromBytes", ex);
                return false;
            }
        }

        /// <summary>
        /// Only the tag-ID table at the head of the blob is rewritten, in place inside the
        /// ByteArray. Every ID found as a key in dir is replaced by its value, and every ID not
        /// found becomes -1. Returns false only for null data or an unsupported version.
        /// </summary>
        public static bool ChangeRecordIds(byte[] data, Dictionary<int, int> dir)
        {
            if (data == null)
                return false;
            ByteArray sb = new ByteArray(data);

            int version = sb.read_s32();
            if (version > 1 || version < 0) {
                log.Error($"Incompatible graph version {version} (supported 0 and 1)");
                return false;
            }

            int count = sb.read_s32();//počet tagů

            for (int i = 0; i < count; i++)
            {
                int tag = sb.read_s32();

                if (dir.TryGetValue(tag, out int tag_new))
                {
                    // Stepping the counter back by the four bytes just read makes the append
                    // overwrite the same slot. The next read then lands on the following ID.
                    sb.counter -= 4;
                    sb.append_s32(tag_new);
                }
                else
                {
                    sb.counter -= 4;
                    sb.append_s32(-1);
                }
            }
            return true;
        }



        /// <summary>
        /// Builds a graph from the ticket's saved bytes and shows the ticket's comment thread
        /// beside it. Returns null when the saved graph cannot be read.
        /// </summary>
        public static GrafN CreateGrafTicket(Ticket ticket, DevExpress.XtraBars.Docking.DockManager dockmanager, MainInterop mainform, IDataSource DS, Session s)
        {
            if (ticket == null || ticket.Graph == null)
                return null;
            GrafInfo grinfo;
            int selCurve, selGP;
            double scaleMinX, scaleMaxX;
            List<GraphPaneInfo> paneInfos;
            GraphStackyType StackType;
            IntervalSetting interval;
            int unfindedCurves;

            // A blob that fails to decode yields null, not an empty graph.
            if (!FromBytes(ticket.Graph, DS, s, out grinfo, out selCurve, out selGP, out StackType, out scaleMinX, out scaleMaxX, out paneInfos, out interval, out unfindedCurves))
                return null;
            GrafN gr = new GrafN(grinfo, dockmanager, mainform, DS, true, true, true, true, paneInfos, null, true, false, scaleMinX, scaleMaxX, selCurve, selGP, interval, int.MaxValue, StackType, 0);

            List<Ticket> ctc = new List<Ticket>();
            ctc.Add(ticket);
            // The panel is given a one-element list, so a graph created this way shows exactly
            // this ticket's thread.
            gr.ticketPanel1.SetTickets(ctc, null, mainform.TicketAutor, null);
            // Showing both panels reveals the ticket panel, which is also what IsAnyTicket checks.
            gr.splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Both;


            return gr;
        }


        /// <summary>
        /// Each node's ticket is removed through the data store. A failed removal is treated as a
        /// change by another user, and the node is reported back as modified instead of deleted.
        /// </summary>
        private void ticketPanel1_TicketsDelete(object sender, QUADETOR.GUILib.TicketPanel.TicketsDeleteArgs e)
        {

            UniDataStore ds = mainform.DataSource.DataStore;
            Session db = DevExpress.Xpo.Session.DefaultSession;

            List<DevExpress.XtraTreeList.Nodes.TreeListNode> del = new List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
            List<DevExpress.XtraTreeList.Nodes.TreeListNode> mod = new List<DevExpress.XtraTreeList.Nodes.TreeListNode>();

            List<Ticket> dtc = new List<Ticket>();
            List<Ticket> mtc = new List<Ticket>();

            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode n in e.ToDelete)
            {
                Ticket tc = n.GetValue("Message") as Ticket;

                if (ds.RemoveTicket(tc, db))
                {
                    del.Add(n);
                    dtc.Add(tc);
                }
                else
                {
                    mod.Add(n);
                    mtc.Add(tc);
                }

            }

            // The partition is handed back through the event args, which are the handler's only
            // result to the ticket panel.
            e.Modified = mod;
            e.Deleted = del;

            if (del.Count > 0)
            {
                // Only the first deleted ticket is passed to the comment panel, matching the
                // single-ticket panel built in CreateGrafTicket.
                mainform.DeleteTicketInCommentPanel(dtc[0]);

                mainform.DataSource.SetUnsavedChange();

                // Collapsing to Panel1 hides the ticket panel, so IsAnyTicket now returns false.
                splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
            }
            if (mod.Count > 0)
            {

                mainform.RefreshTicketInCommentPanel(mtc[0]);
                AdvancedMessageBox.Show(this, GlobalTR.TheConversationHasBeenModifiedBySomeoneElse, GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// Saves an edited ticket. When the save fails, the deleted flag set by SaveTicketChange
        /// tells a conversation removed elsewhere apart from one modified elsewhere.
        /// </summary>
        private void ticketPanel1_TicketChanged(object sender, QUADETOR.GUILib.TicketPanel.TicketArgs e)
        {
            mainform.TicketAutor = e.User;
            SetTicket(e.Ticket);

            bool deleted = false;
            if (mainform.DataSource.DataStore.SaveTicketChange(e.Ticket, true, ref deleted, Session.DefaultSession))
            {
                mainform.DataSource.SetUnsavedChange();
                mainform.RefreshTicketInCommentPanel(e.Ticket);
            }
            else
            {
                if (deleted)
                {
                    // The dialog maps Yes to Discard and No to Save, so the check below tests for
                    // No to keep the user's comment.
                    DialogResult answer = new AdvancedMessageBox(GlobalTR.Warning, GlobalTR.TheConversationHasBeenDeletedBySomeoneElseKeepItDeletedAndDiscardNewCommentOrSaveF016AD3, MessageBoxIcon.Warning, false, false,
                        DialogResult.Yes, GlobalTR.Discard,
                        DialogResult.No, GlobalTR.Save).ShowDialog(this);

                    if (answer == DialogResult.No)
                    {
                        // The ticket is stored as a new record because its earlier record was
                        // removed elsewhere.
                        mainform.DataSource.DataStore.SaveNewTicket(e.Ticket, Session.DefaultSession);
                        mainform.DataSource.SetUnsavedChange();
                        mainform.RefreshTicketInCommentPanel(e.Ticket);
                    }
                    else
                    {
                        // When the user discards, e.Ticket is cleared and ModifiedOutside is set
                        // to tell the panel the ticket is gone.
                        e.ModifiedOutside = true;
                        mainform.DeleteTicketInCommentPanel(e.Ticket);
                        e.Ticket = null;
                    }

                }
                else
                {
                    // A concurrent modification only warns the user and reloads. The local edit is
                    // not saved.
                    AdvancedMessageBox.Show(this, GlobalTR.TheConversationHasBeenModifiedBySomeoneElse, GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.ModifiedOutside = true;
                    mainform.RefreshTicketInCommentPanel(e.Ticket);
                }
            }
        }

        public bool RefreshTicket(Ticket ticket)
        {
            try
            {
                // The finally block pairs EndUpdate with this BeginUpdate, so the tree list is
                // unlocked even when ChangedNodeTicket throws.
                ticketPanel1.TreeList.BeginUpdate();
                return ticketPanel1.ChangedNodeTicket(ticket, mainform.DataSource.DataStore);
            }
            finally
            {
                ticketPanel1.TreeList.EndUpdate();
            }
        }

        public bool RemoveTicket(Ticket ticket)
        {
            // Returns false when this graph does not show the ticket. Otherwise every node is
            // cleared, not only the matching one, and the ticket panel is hidden.
            if (ticketPanel1.FindNodeTicket(ticket, mainform.DataSource.DataStore) == null)
                return false;
            ticketPanel1.TreeList.ClearNodes();
            splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
            return true;
        }

        public bool IsAnyTicket()
        {
            return splitContainerControl1.PanelVisibility == DevExpress.XtraEditors.SplitPanelVisibility.Both;
        }

        public bool IsTicket(Ticket ticket)
        {
            return ticketPanel1.FindNodeTicket(ticket, mainform.DataSource.DataStore) != null;
        }

        public void SetAutor(string value)
        {
            ticketPanel1.SetAutor(value);
        }




        /// <summary>
        /// Rebuilds the panes for this mode. All current curves are gathered from every pane before
        /// the panes are torn down, because the rebuild re-adds them from that list.
        /// </summary>
        private void BPaneSeparateAxis_DownChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            bool vis;

            List<CurveItem> clist = new List<CurveItem>();

            foreach (GraphPane pane in ZedGraf.MasterPane.PaneList)
                foreach (CurveItem curve in pane.CurveList)
                    clist.Add(curve);

            if (clist.Count == 0)
                return;
            // Cursor positions are reset because the panes they referred to are about to be
            // removed.
            grdata.KurzorPos = new List<Kursors>();

            // Everything except the first pane, its first Y axis, and all its curves is dropped.
            // Graf_Pridat_radu then lays the curves out again from scratch.
            ZedGraf.MasterPane.PaneList.RemoveRange(1, ZedGraf.MasterPane.PaneList.Count - 1);

            GraphPane pane0 = ZedGraf.MasterPane.PaneList[0];

            pane0.XAxis.Scale.IsVisible = true; //kvůli dodělávání spodní značkování od ticketPaneli

            pane0.YAxisList.RemoveRange(1, pane0.YAxisList.Count - 1);
            pane0.YAxis.ClearEvents();
            pane0.CurveList.Clear();
            bool first = true;
            // Only curves with CurveData whose legend label is visible are re-added. The flag
            // tells Graf_Pridat_radu which curve is first, and that first curve is made visible.
            foreach (CurveItem ci in clist)
            {
                CurveData cd = ci.Tag as CurveData;
                if (cd != null && ci.Label.IsVisible)
                {
                    CurveItem cin = Graf_Pridat_radu(cd, first, false);
                    if (first)
                        CurveSetVisibility(pane0, cin, true);
                    first = false;
                }
            }

            //duplikace dat
            foreach (GraphPane pane in ZedGraf.MasterPane.PaneList)
                foreach (CurveItem cin in pane.CurveList)
                {
                    // Each new curve takes the Points of a matching old curve, so the data is not
                    // fetched again. The primary match is the same CurveData instance with the
                    // same label visibility.
                    object tag = cin.Tag;
                    CurveData cd = tag as CurveData;
                    if (cd != null)
                    {
                        vis = cin.Label.IsVisible;
                        CurveItem ci = clist.Find(a =>
                        {
                            if (a.Tag is CurveData cda && cda == cd && a.Label.IsVisible == vis)
                                return true;
                            return false;
                        });
                        // For LOG curves with no instance match, a match falls back to equal
                        // collection number, measurement name and quantity.
                        if (ci == null && cd.jednotka == "LOG")
                        {
                            ci = clist.Find(a =>
                            {
                                if (a.Tag is CurveData cda && a.Label.IsVisible == vis &&
                                        cda.collectionNum == cd.collectionNum && cda.jednotka == "LOG" && cda.measName == cd.measName && cda.velicina == cd.velicina)
                                    return true;
                                return false;
                            });
                        }
                        if (ci != null)
                        {
                            cin.Points = ci.Points;
                            // A curve that was hidden before the rebuild stays hidden afterwards.
                            if (!ci.IsVisible)
                                CurveSetVisibility(pane, cin, false);
                        }
                    }
                }

            using (Graphics g = ZedGraf.CreateGraphics())
            {
                ZedGraf.MasterPane.SetLayout(g, PaneLayout.ExplicitCol12);
            }

            //zvetsení výšky poslední pane tak, aby bylo možno pod čárkou psát čas
            GraphPane last = ZedGraf.MasterPane.PaneList[ZedGraf.MasterPane.PaneList.Count - 1];
            // Adding 15 to the last pane's height leaves room below it for the time labels.
            last.Rect = new RectangleF(last.Rect.X, last.Rect.Y, last.Rect.Width, last.Rect.Height + 15);

            AxisChange();
            CursorsDraw();
            GetCursorValues();
            ZedGraf.Refresh();

            // The chosen mode is saved so a later StackType set to Default restores it.
            QUADETOR.Lib.RegENVIS.writeInt("Graph", "StackType", (byte)this.StackType);
        }


        /// <summary>
        /// The getter returns the first pressed button in its checking order and falls back to No
        /// when none is pressed.
        /// </summary>
        public GraphStackyType StackType
        {
            get
            {
                if (BPaneSeparateAxis.Down)
                    return GraphStackyType.Axis;
                if (BPaneSeparateCurves.Down)
                    return GraphStackyType.Quantities;
                if (BPaneSeparateRecords.Down)
                    return GraphStackyType.Records;
                if (BPaneSeparateAxisRecords.Down)
                    return GraphStackyType.AxisRecords;
                if (BPaneSeparatePhases.Down)
                    return GraphStackyType.Phases;
                if (BPaneSeparatePhasesRecords.Down)
                    return GraphStackyType.PhasesRecords;
                return GraphStackyType.No;
            }
            set
            {
                // Default is resolved from the registry, with No used when nothing is stored.
                // Values not listed leave the buttons unchanged.
                if (value == GraphStackyType.Default)
                    value = (GraphStackyType)(byte)QUADETOR.Lib.RegENVIS.Read("Graph", "StackType", (byte)GraphStackyType.No);
                switch (value)
                {
                    default:
                        return;
                    case GraphStackyType.No:
                        BPaneNoSeparate.Down = true;
                        return;
                    case GraphStackyType.Axis:
                        BPaneSeparateAxis.Down = true;
                        return;
                    case GraphStackyType.Quantities:
                        BPaneSeparateCurves.Down = true;
                        return;
                    case GraphStackyType.Records:
                        BPaneSeparateRecords.Down = true;
                        return;
                    case GraphStackyType.AxisRecords:
                        BPaneSeparateAxisRecords.Down = true;
                        return;
                    case GraphStackyType.Phases:
                        BPaneSeparatePhases.Down = true;
                        return;
                    case GraphStackyType.PhasesRecords:
                        BPaneSeparatePhasesRecords.Down = true;
                        return;
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only designer components are disposed here. The base class handles the control's own
            // resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
