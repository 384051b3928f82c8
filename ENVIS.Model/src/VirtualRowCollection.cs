using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using QUADETOR.Types;
using QUADETOR.Structures;
using System.Collections;

namespace ENVIS.Model
{
    /// <summary>
    /// Merges rows from several archives into one time-aligned row sequence. The public constructor
    /// opens a transaction and builds one child collection per source: the record's own archive
    /// first, unless it is a virtual device, then each used record/archive pair. It recurses for
    /// pairs that are themselves virtual archives, and all children share the one transaction
    /// context. Enumeration uses cols[0] as the time base, and for each base row every other source
    /// supplies its nearest row within a tolerance. The matched rows and a property-descriptor
    /// array go to a constructor of the target row type, called by reflection. Dispose disposes the
    /// children and commits.
    /// </summary>
    public class VirtualRowCollection:RowCollection
    {
        /// <summary>
        /// A forward-only cursor over one source collection. It keeps the current and previous rows
        /// so the one nearest a requested time can be picked, which means requested times must not
        /// decrease.
        /// </summary>
        class SourceRow
        {
            /// <summary>
            /// The largest time distance a match may have; the enumerator sets it from the base
            /// row's period.
            /// </summary>
            public TimeSpan mez ;
            public DateTime TimeCurrent;
            public DateTime TimePrev;
            public QuadetorStructure Current;
            public QuadetorStructure Prev;
            IEnumerator<QuadetorStructure> en;
            public Type ot;
            /// <summary>
            /// Index of this source in UsedRecs, matched against SrcProp.srcID in Set.
            /// </summary>
            int id;
            public SourceRow(RowCollection rc,int id)
            {
                this.id = id;
                TimePrev = DateTime.MinValue;
                // A null source starts with Current null, so Get always returns null.
                if (rc == null)
                {
                    TimeCurrent = DateTime.MaxValue;
                    return;
                }
                en = rc.GetEnumerator();
                if (en.MoveNext())
                {
                    Current = en.Current;
                    TimeCurrent = (Current as UniArchiveBase).Time;
                }
                else
                    TimeCurrent = DateTime.MaxValue;
            }

            public QuadetorStructure Get(DateTime time)
            {
                if (Current == null)
                    return null;
                // Advances until the current row is at or after the requested time. On exhaustion
                // Current becomes null with a MaxValue time, so the previous row is the only
                // candidate; every later call then returns null at the first check.
                while (TimeCurrent < time)
                {
                    Prev = Current;
                    TimePrev = TimeCurrent;
                    if (en.MoveNext())
                    {
                        Current = en.Current;
                        TimeCurrent = (Current as UniArchiveBase).Time;
                    }
                    else
                    {
                        Current = null;
                        TimeCurrent = DateTime.MaxValue;
                        break;
                    }
                }
                TimeSpan tc = TimeCurrent - time;
                TimeSpan tp = time - TimePrev;
                // Picks the closer neighbour, with ties going to Current. For example, previous
                // row 10:00, current 10:10 and request 10:04 give tc = 6 min and tp = 4 min, so
                // Prev is returned if 4 min is within mez.
                if (tc > tp)
                {
                    if (tp < mez)
                        return Prev;
                    return null;
                }
                else
                {
                    if (tc < mez)
                        return Current;
                    return null;
                }
            }

            /// <summary>
            /// Fills only the descriptor slots owned by this source with the descriptor for Name +
            /// "_C" on type t. A null type or a missing descriptor gets a placeholder instead:
            /// NULLProp for object properties, MyPropDescNan.Val otherwise.
            /// </summary>
            public void Set(Type t, MyPropDesc[] pd, SrcProp[] props)
            {
                {
                    int n = props.Length;
                    SrcProp sp;
                    MyPropDesc mpd;
                    for (int i = 0; i < n; i++)
                    {
                        sp = props[i];
                        if (sp.srcID == id)
                        {
                            if (t == null)
                                pd[i] = sp.isObj ? MyPropDesc.NULLProp : MyPropDescNan.Val;
                            else
                            {
                                mpd = MyPropDesc.GetPropertyDescriptor(sp.Name + "_C", t);
                                pd[i] = mpd == null ? sp.isObj ? MyPropDesc.NULLProp : MyPropDescNan.Val : mpd;
                            }
                        }
                    }
                }
                // Remembering the type lets the enumerator call Set again only when a source's row
                // type changes.
                ot = t;
            }
        }

        Session s;

        RowCollection[] cols;
        VirtualArch va;

        int _Count;
        bool isVirtualDevice;
        bool startTr;
        UniDataStore uds;

        /// <summary>
        /// The public entry point starts its own transaction (startTr true) and passes it down;
        /// nested instances receive it with startTr false.
        /// </summary>
        public VirtualRowCollection(VirtualArch va, UniDataStore uds, SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, Session s, int MaxRows, bool Last, bool AdjustRange): this(va, uds, record, archive, range, s, MaxRows, Last, AdjustRange, null, true)
        {
        }

        VirtualRowCollection(VirtualArch va, UniDataStore uds, SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, Session s, int MaxRows, bool Last, bool AdjustRange, object txContext, bool startTr)
        {
            this.startTr = startTr;
            this.uds = uds;
            if (startTr)
                txContext = uds.BeginTransaction(s);
            // For a virtual device the record's own archive is left out, so cols[0] is the first
            // used pair.
            isVirtualDevice = (int)record.identifyDB.PropsTypeDB == 0x8002;
            this.va = va;
            List<RecArch> rc = va.UsedRecs;
            int n = rc.Count;
            this.s = s;
            int i = 0;
            if (isVirtualDevice)
                cols = new RowCollection[n];
            else
            {
                cols = new RowCollection[n + 1];
                // The record's own archive goes in slot 0 and becomes the time base. The trailing
                // false stops it from starting its own transaction.
                cols[i++] = new UniRowCollection(uds, record, archive, range, s, MaxRows, Last, AdjustRange, txContext, false);
            }

            foreach(RecArch r in rc)
            {
                if(r.Rec==null)
                {
                    // The slot is kept as null so that column indices stay aligned with UsedRecs
                    // and the srcIDs.
                    cols[i++] = null;
                    continue;
                }
                // A source that is itself a virtual archive is merged recursively.
                VirtualArch va2 = uds.GetVirtualArchive(r.Rec, r.Arch, s);
                if (va2 != null)
                    cols[i++] = new VirtualRowCollection(va2, uds, r.Rec, new ArchDescriptionDB(r.Arch, r.Rec.identifyDB), range, s, MaxRows, Last, AdjustRange, txContext, false);
                else
                    cols[i++] = new UniRowCollection(uds, r.Rec, new ArchDescriptionDB(r.Arch, r.Rec.identifyDB), range, s, MaxRows, Last, AdjustRange, txContext, false);
            }
            // Count and isLast come from the base collection. If cols[0] is null, Count stays 0
            // and enumeration yields nothing.
            if (cols.Length > 0 && cols[0] != null)
            {
                this._Count = cols[0].Count;
                this.isLast = cols[0].isLast;
            }
        }
        public override int Count
        {
            get
            {
                return this._Count;
            }
        }

        public override bool Descending
        {
            get { return false; }
        }

        public override void Dispose()
        {
            if (cols != null)
            {
                foreach (RowCollection rc in cols)
                {
                    if (rc != null)
                        rc.Dispose();
                }
            }
            // Only the instance that began the transaction commits it; nested instances only
            // dispose their children.
            if (s != null && startTr)
                uds.CommitTransaction(s);
        }

        public override IEnumerator<QuadetorStructure> GetEnumerator()
        {
            if (cols == null || cols.Length == 0 || cols[0] == null)
                yield break;
            int n = this.cols.Length;
            int m;
            // In the non-virtual case the used sources fill kmbs from index 0, overwriting the
            // base row placed there, because the base row's bytes are passed separately. In the
            // virtual case the base row stays at index 0.
            m = isVirtualDevice?n:n - 1;
            int offset = isVirtualDevice ? 0 : 1;
            QuadetorStructure[] kmbs = null;
            Type t_base = null;
            SrcProp[] sp = null;
            MyPropDesc[] pd = null;
            if (isVirtualDevice)
            {
                t_base = va.ArchDef.CreateType();
                sp = va.ArchDef.tbd.VirtProps.ToArray();
                int nProps = sp.Length;
                pd = new MyPropDesc[nProps];
                for (int i = 0; i < nProps; i++)
                {
                    pd[i] = sp[i].isObj?MyPropDesc.NULLProp:MyPropDescNan.Val;
                }
            }
            
            SourceRow[] rowData = new SourceRow[n];

            for (int i = offset; i < n; i++)
            {
                // Source ids are column index minus offset, so they match UsedRecs positions in
                // both modes.
                rowData[i] = new SourceRow(cols[i],i-offset);
            }
            SourceRow sr = rowData[0];
            Type t_last = null;
            uint lastPeriod = 0;
            TimeSpan mez = TimeSpan.Zero;

            foreach (UniArchiveBase el in cols[0])
            {
                kmbs = new QuadetorStructure[m];
                kmbs[0] = el;
                DateTime f_time = el.Time;
                if (el.Period != lastPeriod)
                {
                    lastPeriod = el.Period;
                    // The tolerance is Period × 5000 ticks; for example, Period 1000 gives
                    // 5,000,000 ticks, which is half a second. It is recomputed only when the
                    // period changes.
                    mez = new TimeSpan(lastPeriod*5000L);
                    for (int m2 = 1; m2 < n; m2++)
                        rowData[m2].mez = mez;
                }
                Type t_cur = el.GetType();
                if (t_cur != t_last)
                {
                    if (isVirtualDevice)
                    {
                        // A fresh copy is changed, so the array handed to earlier rows is not
                        // modified.
                        pd = pd.Clone() as MyPropDesc[];
                        sr.Set(t_cur, pd, sp);
                    }
                    else
                    {
                        //zmena tabulky;
                        t_base = t_cur;
                        // A change of base row type means a new table layout. Descriptors are
                        // rebuilt as placeholders from that row's definition, and each source's
                        // remembered type is cleared so every source is re-mapped against the new
                        // list.
                        sp = el.uad.tbd.VirtProps.ToArray();
                        int nProps = sp.Length;
                        pd = new MyPropDesc[nProps];
                        for (int i = 0; i < nProps; i++)
                        {
                            pd[i] = sp[i].isObj ? MyPropDesc.NULLProp : MyPropDescNan.Val;
                        }
                        for (int m2 = 1; m2 < n; m2++)
                            rowData[m2].ot = null;
                    }
                    t_last = t_cur;
                }
                for (int m2 = 1; m2 < n; m2++) 
                {
                    SourceRow sr2 = rowData[m2];
                    QuadetorStructure kmbs2 = sr2.Get(f_time);
                    kmbs[m2-offset] = kmbs2;
                    Type t_cur2 = kmbs2?.GetType();
                    // Re-maps only when a source's matched type differs from last time; for
                    // example, a null match after typed rows switches that source's slots to
                    // placeholders.
                    if (t_cur2 != sr2.ot)
                    {
                        pd = pd.Clone() as MyPropDesc[];
                        sr2.Set(t_cur2, pd, sp);
                    }

                }
                UniArchiveBase kmbs1 ;
                if (isVirtualDevice)
                {
                    // The two modes call different constructor signatures. If the target type
                    // lacks the matching one, Activator throws at runtime.
                    kmbs1 = Activator.CreateInstance(t_base, new object[] { kmbs, pd, f_time, s }) as UniArchiveBase;
                    kmbs1.uad = va.ArchDef;
                }
                else
                {
                    kmbs1 = Activator.CreateInstance(t_base, new object[] { el.toByteArray(), kmbs, pd, s }) as UniArchiveBase;
                    kmbs1.uad = el.uad;
                }
                // Cfg and Period are always copied from the base row.
                kmbs1.Cfg = el.Cfg;
                kmbs1.Period = lastPeriod;
                yield return kmbs1;
            }
        }
    }
}
