/*
 * Packs rows of float samples into blob records: UTimes holds one 8-byte-per-entry timestamp
 * buffer, and UFloatValues holds one 4-byte-per-sample buffer per description, keyed by that
 * description and the shared UTimes. UCreator fills them through Add and writes a chunk whenever
 * MaxVals rows are buffered. Save must follow the last Add to write the final partial chunk.
 */
using DevExpress.Xpo;
using QUADETOR.ModelFramework;
using QUADETOR.Structures;
using QUADETOR.Types;
using System;
using System.Collections.Generic;

namespace ENVIS.Model
{
    public class UTimes : XPLiteObject
    {
        [Key(true), Persistent]
        public int Key;        
        public SmpMeasNameDB Record;
        public DateTime Time;
        public int ArchiveIndex;

        [NonPersistent]
        public ByteArray TimesBA;
        public byte[] Data { get { return TimesBA.bytes; } set { TimesBA = new ByteArray(value); } }

        public UTimes(Session s) : base(s) { }
        /// <summary>
        /// Takes the record's session, or XpoDefault.Session when Record is null, and sizes the
        /// buffer for cnt timestamps.
        /// </summary>
        public UTimes(SmpMeasNameDB Record, int ArchiveIndex, int cnt) : base(Record != null ? Record.Session : XpoDefault.Session)
        {
            this.Record = Record;
            this.ArchiveIndex = ArchiveIndex;
            TimesBA = new ByteArray(cnt * 8);
        }

    }

    public class UFloatValues : XPLiteObject
    {
        [Key, Persistent]
        public UKey Key;

        [NonPersistent]
        public ByteArray DataBA;
        public byte[] Data { get { return DataBA.bytes; } set { DataBA = new ByteArray(value); } }

        public UFloatValues(Session s) : base(s) { }
        public UFloatValues(UDescription Description, UTimes Times, int cnt) : base(Description.Session)
        {
            Key.Description = Description;
            Key.Times = Times;
            DataBA = new ByteArray(cnt * 4);
        }
    }
    public class UCreator
    {
        public int MaxVals = 100000;
        public int cnt;

        public List<UFloatValues> ValsFloat;
        int cntVals;
        int cntr;
        DateTime lTime;

        UTimes time;

        public UCreator(List<UDescription> DescList, int ArchieIndex, int cnt, SmpMeasNameDB rec)
        {
            this.cnt = cnt;
            // Only the parameter is clamped: the field keeps the full row count, which Reinit
            // reduces chunk by chunk, while the first buffers hold at most MaxVals rows.
            if (cnt > MaxVals) cnt = MaxVals;
            time = new UTimes(rec, ArchieIndex, cnt);
            ValsFloat = new List<UFloatValues>();
            cntVals = DescList.Count;
            UFloatValues ufv;
            foreach (var item in DescList)
            {
                ufv = new UFloatValues(UDescription.SaveToDB(item), time, cnt);
                ValsFloat.Add(ufv);
            }
        }

        void Reinit()
        {
            // Subtracts the rows already written; e.g. cnt 250000 with MaxVals 100000 gives chunks
            // of 100000, 100000 and 50000.
            cnt -= cntr;
            var cnt2 = cnt > MaxVals ? MaxVals : cnt;
            time = new UTimes(time.Record, time.ArchiveIndex, cnt2);
            UFloatValues ufv;
            for (int i = 0; i < cntVals; i++)
            {
                ufv = ValsFloat[i];
                // Fresh objects replace the saved ones so the next chunk points to the new UTimes
                // while keeping each description.
                ValsFloat[i] = new UFloatValues(ufv.Key.Description, time, cnt2);
            }
            cntr = 0;
        }

        public bool Add(DateTime Time, params object[] RowData)
        {

            if (cntr == 0)
            {
                time.Time = Time;
            }
            else if (cntr >= MaxVals)
            {
                // A full chunk is written and new buffers started before this row is appended, so
                // its time becomes the new chunk's start time.
                Save();
                Reinit();
                time.Time = Time;                
            }
            time.TimesBA.append_DateTime(Time);

            for (int i = 0; i < cntVals; i++)
            {
                var d = RowData[i];
                // Each value must be a boxed float, since unboxing any other numeric type throws.
                // RowData needs at least as many entries as there are descriptions.
                ValsFloat[i].DataBA.append_float((float)d);
            }
            lTime = Time;
            cntr++;
            return true;
        }
        public bool Save()
        {
            // With no buffered rows, nothing is written and false is returned. A partial chunk is
            // first trimmed to cntr entries so that only filled samples are stored.
            if (cntr == 0) return false;

            if (cntr != MaxVals)
            {
                time.TimesBA.Resize(cntr * 8);
                foreach (var item in ValsFloat)
                {
                    item.DataBA.Resize(cntr * 4);
                }
            }
            time.Save();
            foreach (var item in ValsFloat)
            {
                item.Save();
            }
            return true;
        }
    }
}
