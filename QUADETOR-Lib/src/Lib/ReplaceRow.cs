/*
 * A find-and-replace rule with a WhereE scope, with static helpers that transform names and
 * flatten rule lists into strings. Filter picks the transformation by NamesProcessingE.
 * FindReplace runs the matching rules through Regex.Replace in turn, Hash and Base64Hash replace
 * the text with its hash code, and None returns it unchanged. ToStrings and FromStrings store
 * three strings per rule.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace QUADETOR.Lib
{
    public class ReplaceRow
    {
        public enum NamesProcessingE : Byte
        {
            None,
            FindReplace,
            Hash,
            Base64Hash,

            Max = Base64Hash
        }
        public class ReplaceWhere
        {
            public ReplaceRow.WhereE Value;
            public ReplaceWhere(ReplaceRow.WhereE Value) { this.Value = Value; }
            /// <summary>
            /// Joins the localized names of the set flags with "&amp;", falling back to the NA text
            /// when none is set.
            /// </summary>
            public override String ToString()
            {
                String s = null;
                if ((Value & WhereE.Record) == WhereE.Record)
                    s += Resources.GlobalTR.Record;
                if ((Value & WhereE.Object) == WhereE.Object)
                    s += (s == null ? Resources.GlobalTR.Object : ("&" + Resources.GlobalTR.Object));
                if (s != null)
                    return s;
                return Resources.GlobalTR.NA;
            }
            public override bool Equals(object obj)
            {
                // A null or non-ReplaceWhere argument gives a null value, which never equals
                // Value, so the result is false.
                ReplaceRow.WhereE? a = (obj as ReplaceWhere)?.Value;
                return a == Value;
            }
            public override int GetHashCode()
            {
                return Value.GetHashCode();
            }
        }

        public enum WhereE : Int32
        {
            None = 0,
            Record = 1,
            Object = 2,
        }
        public String Pattern { get; set; }
        public String Replace { get; set; }

        public ReplaceWhere Where
        {
            // Returns a new wrapper on each read; setting copies only the flag value.
            get { return new ReplaceWhere(WhereEnum); }
            set { WhereEnum = value.Value; }
        }

        public WhereE WhereEnum;

        public static String Filter(String text, ReplaceRow.NamesProcessingE np, IEnumerable<ReplaceRow> rows, ReplaceRow.WhereE where)
        {
            switch (np)
            {
                case ReplaceRow.NamesProcessingE.FindReplace:
                    if (rows != null)
                        foreach (ReplaceRow r in rows)
                            if ((r.WhereEnum & where) == where)
                                text = Regex.Replace(text, r.Pattern, r.Replace); break;
                case ReplaceRow.NamesProcessingE.Hash:
                    // The cast prints a negative hash as unsigned digits, e.g. -1 → "4294967295".
                    text = ((UInt32)text.GetHashCode()).ToString();
                    break;
                case ReplaceRow.NamesProcessingE.Base64Hash:
                    Int32 h = text.GetHashCode();
                    // The four hash bytes, most significant first, encode to eight Base64
                    // characters ending in "==".
                    text = Convert.ToBase64String(new Byte[] { (Byte)((h & 0xFF000000) >> 24), (Byte)((h & 0x00FF0000) >> 16), (Byte)((h & 0x0000FF00) >> 8), (Byte)(h & 0x000000FF) }, Base64FormattingOptions.None);
                    break;
            }
            return text;
        }

        public static String[] ToStrings(IEnumerable<ReplaceRow> rows)
        {
            List<String> l = new List<string>();
            foreach (ReplaceRow row in rows)
            {
                l.Add(row.Pattern);
                l.Add(row.Replace);
                // Flags are stored as their integer value, which FromStrings parses back.
                l.Add(((Int32)row.WhereEnum).ToString());
            }
            return l.ToArray();
        }

        public static List<ReplaceRow> FromStrings(String[] strs)
        {
            if (strs == null)
                return null;

            // Rounds down to whole triples so an incomplete tail is ignored: 7 strings → 6.
            // Triples whose third string isn't an integer are skipped.
            Int32 l = strs.Length / 3 * 3;
            List<ReplaceRow> res = new List<ReplaceRow>();
            Int32 i;
            for (Int32 j = 0; j < l; j+=3)
            {
                if (Int32.TryParse(strs[j + 2], out i))
                {
                    res.Add(new ReplaceRow()
                    {
                        Pattern = strs[j],
                        Replace = strs[j + 1],
                        WhereEnum = (ReplaceRow.WhereE)i
                    });
                }
            }
            return res;
        }

        public ReplaceRow Clone()
        {
            return MemberwiseClone() as ReplaceRow;
        }
        public Boolean Compare(ReplaceRow cfg)
        {
            return cfg != null && Pattern == cfg.Pattern && Replace == cfg.Replace && WhereEnum == cfg.WhereEnum;
        }
    }
}
