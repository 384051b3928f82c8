/*
 * Holds a named profile whose rows are serialized into one string, where each row starts with '$'
 * and each cell ends with ';'. GetDataList parses that string back into a jagged array and
 * SetDataList rebuilds it. AddDataList merges incoming rows with existing ones keyed on their
 * first cell, with incoming rows replacing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace ENVIS.Model
{
    public class ValueProfile
    {
        public string Name;
        public string Data;

        public ValueProfile(string Name, string Data)
        {
            this.Name = Name;
            this.Data = Data;
        }

        public ValueProfile(string Name, string[][] Data)
        {
            this.Name = Name;
            this.SetDataList(Data);
        }

        public override string ToString()
        {
            return Name;
        }

        public string[][] GetDataList()
        {
            // Empty segments are dropped, so the leading '$' written by SetDataList yields no
            // blank row; for example "$a;1;$b;2;" gives rows [a,1] and [b,2].
            string[] ps = Data.Split(new string[] { "$" }, StringSplitOptions.RemoveEmptyEntries);
            string[][] list = new string[ps.Length][];

            for (int p = 0; p < ps.Length; p++)
            {
                string[] ss = ps[p].Replace("\r", "").Replace("\n", "").Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                list[p] = new string[ss.Length];
                for (int s = 0; s < ss.Length; s++)
                    list[p][s] = ss[s];
            }

            return list;
        }

        public void AddDataList(string[][] Data)
        {
            // Data must be non-null here, since GetDataList splits it.
            string[][] existingRows = GetDataList();

            List<string[]> mergedRows = new List<string[]>();
            // Incoming rows with fewer than two cells are discarded, and incoming duplicates are
            // all kept.
            foreach (string[] item in Data)
                if (item.Length > 1)
                    mergedRows.Add(item);

            bool addHist;
            // An existing row survives only if no incoming row shares its first cell, and
            // survivors go after the incoming rows.
            foreach (var item in existingRows)
            {
                addHist = false;
                if (item != null && item.Length >= 2)
                {
                    foreach (var mergedRow in mergedRows)
                    {
                        if (mergedRow.Length > 1 && mergedRow[0] == item[0])
                        {
                            addHist = true;
                            break;
                        }
                    }
                    if (!addHist)
                        mergedRows.Add(item);
                }
            }

            SetDataList(mergedRows.ToArray());
        }


        public void SetDataList(string[][] List)
        {
            // A null list leaves Data unchanged, while an empty list sets it to "".
            if (List == null)
                return;

            string text = "";
            foreach (string[] item in List)
            {
                // Null rows and rows with fewer than two cells are skipped, so single-cell rows
                // never persist.
                if (item != null && item.Length >= 2)
                {
                    text += "$";
                    foreach (string cell in item)
                        text += cell + ";";
                }
            }

            Data = text;
        }
    }
}
