/*
 * Persists a virtual archive: a key made of a measurement record and archive number, an optional
 * archive definition, and the list of source record/archive pairs it draws on. The list is not
 * stored as such. OnSaving writes UsedRecs into RecArchs as "id,arch" entries separated by ';',
 * and OnLoaded parses them back and clears the string. ToByteArray and FromByteArray carry the
 * same data in binary: an s32 record id, a u8 archive number, an s32 definition id (or -1), then
 * five bytes per used pair.
 */
using DevExpress.Xpo;
using QUADETOR.Structures;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace ENVIS.Model
{
    public class VirtualArch : XPLiteObject
    {
        [Persistent, Key]
        public VirtualArchKey key;
        /// <summary>
        /// The working list; it is rebuilt from RecArchs on load and written back to it on save.
        /// </summary>
        public List<RecArch> UsedRecs;
        [DbType("nvarchar(max)")]
        public string RecArchs;

        public UniArchiveDefinition ArchDef;

        public override void AfterConstruction()
        {
        }

        protected override void OnLoaded()
        {
            // For example, "12,1;7,0" yields two entries, each resolved through the session by
            // record key.
            this.UsedRecs = new List<RecArch>();
            if (RecArchs != null)
                foreach (string rarstr in RecArchs.Split(';'))
                    UsedRecs.Add(new RecArch(rarstr,Session));
            // Cleared after parsing because OnSaving regenerates it from UsedRecs.
            RecArchs = null;
        }

        protected override void OnSaving()
        {
            if(UsedRecs==null||UsedRecs.Count==0)
            {
                RecArchs = null;
                return;
            }
            StringBuilder sb = new StringBuilder();
            foreach (RecArch r_a in UsedRecs)
            {
                sb.Append(r_a);
                sb.Append(';');
            }
            // Drops the trailing ';'. For example, pairs (12,1) and (7,0) give "12,1;7,0".
            RecArchs = sb.ToString(0, sb.Length - 1);
        }

        public VirtualArch(Session s):base(s)
        {
            
        }
        public ByteArray ToByteArray()
        {
            int n = UsedRecs == null ? 0 : UsedRecs.Count;
            // Capacity is a nine-byte header (s32, u8, s32) plus five bytes (s32, u8) per pair;
            // two pairs give 19.
            ByteArray ba = new ByteArray(5+4+5*n);
            ba.append_s32(key.measName.Id);
            ba.append_u8(key.ArchID);
            ba.append_s32(ArchDef==null?-1:ArchDef.Id);
            if (UsedRecs != null)
                foreach(RecArch r in UsedRecs)
                {
                    ba.append_s32(r.Rec.Id);
                    ba.append_u8(r.Arch);
                }
            return ba;
        }
        public static VirtualArch FromByteArray(ByteArray ba, Session s, Dictionary<int, SmpMeasNameDB> recD)
        {
            int id = ba.read_s32();
            SmpMeasNameDB smn = null;
            // An unknown record id returns null before anything else is read.
            if (!recD.TryGetValue(id, out smn))
                return null;
            VirtualArch va = new VirtualArch(s);
            va.key.measName = smn;
            va.key.ArchID = ba.read_u8();
            int id2 = ba.read_s32();
            // Only the Id is set, on a new definition object in session s; other fields are not
            // loaded here.
            va.ArchDef = id2==-1?null:new UniArchiveDefinition(s) { Id = id2};

            // The pair count is derived from the whole buffer length, so the buffer must hold
            // exactly one archive. For example, 19 bytes minus the 9-byte header gives 2 pairs.
            int n = (ba.bytes.Length - 4 - 1 - 4) / 5;
            List<RecArch> rc = new List<RecArch>();
            for (int i = 0; i < n; i++)
                rc.Add(new RecArch(ba, recD));
            va.UsedRecs = rc;

            return va;
        }
        /// <summary>
        /// Returns positions in UsedRecs, not record ids, of entries whose record resolved, or null
        /// for a missing or empty list. For example, [A, unresolved, B] gives {0, 2}.
        /// </summary>
        public HashSet<int> GetUsedIds()
        {
            List<RecArch> rc = UsedRecs;
            if (rc == null)
                return null;
            int n = rc.Count;
            if (n == 0)
                return null;
            HashSet<int> ret = new HashSet<int>();
            for(int i=0;i<n;i++)
            {
                if (rc[i].Rec != null)
                    ret.Add(i);
            }
            return ret;
        }
    }

    public struct RecArch
    {
        public SmpMeasNameDB Rec;
        public byte Arch;
        public RecArch(ByteArray ba, Dictionary<int,SmpMeasNameDB> recD)
        {
            int id = ba.read_s32();
            // An unknown id leaves Rec null, but Arch is still read so the stream stays aligned
            // for the next pair.
            recD.TryGetValue(id, out Rec);
            Arch = ba.read_u8();
        }

        public RecArch(SmpMeasNameDB Rec, byte Arch)
        {
            this.Rec = Rec;
            this.Arch = Arch;
        }
        public RecArch(string str, Session s)
        {
            // Expects at least two comma-separated parts. A part that fails to parse becomes 0
            // through TryParse, so a bad id looks up key 0.
            string[] sps = str.Split(',');
            int id = -1;
            int.TryParse(sps[0], out id);
            byte.TryParse(sps[1], out Arch);
            Rec = s.GetObjectByKey<SmpMeasNameDB>(id);
        }

        public override string ToString()
        {
            // A missing record is written as -1.
            return (Rec == null ? -1 : Rec.Id).ToString() +","+Arch.ToString();
        }

        public override int GetHashCode()
        {
            return Rec.GetHashCode() ^ Arch;
        }

        public static bool operator ==(RecArch a, RecArch b)
        {
            return a.Rec == b.Rec && a.Arch == b.Arch;
        }
        public static bool operator !=(RecArch a, RecArch b)
        {
            return a.Rec != b.Rec || a.Arch != b.Arch;
        }
    }
}
