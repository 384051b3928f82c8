/*
 * Turns a CSV file into stored measurement archives, driven by the per-column Editor mapping the
 * panel holds. InitImport saves UI settings to the registry, expands the record, device and object
 * name templates, stores the user's column-map overrides through SaveMap, and checks the
 * time-column flags that SetInfo computes. Import reads the fields InitImport fills (recordS,
 * identS, objektS, devNum, dataStr). It turns each mapped column into a property descriptor and a
 * setter, and splits them into two archives by the editor's arch number (6 or other). GetPeriod
 * estimates the sampling period, and then every data row is parsed through the setters into
 * UniAppenders. The remaining helpers handle unit prefixes, date-format detection and placeholder
 * text.
 */
using DevExpress.XtraPrinting.Native;
using ENVIS.Model;
using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace ENVIS.App
{
    public partial class ImportCsvPanel : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Gives a prefix label only when Unit occurs in prUnit starting at index 1, so exactly one
        /// character precedes it. Example: prUnit "kW" with Unit "W" finds "W" at 1 and returns "k
        /// ×10^3". prUnit "W" with Unit "W" finds it at 0 and returns "×1". An empty Unit, or a
        /// first character outside the listed ones, also gives "×1".
        /// </summary>
        private string GetPrefix(string prUnit, string Unit)
        {
            if (!string.IsNullOrEmpty(Unit) && prUnit.IndexOf(Unit) == 1)
            {
                switch (prUnit[0])
                {
                    case 'T': return "T ×10^12";
                    case 'G': return "G ×10^9";
                    case 'M': return "M ×10^6";
                    case 'k': return "k ×10^3";
                    case 'm': return "m ×10^-3";
                    case 'u':
                    case 'µ': return "µ ×10^-6";
                    case 'n': return "n ×10^-9";
                    case 'p': return "p ×10^-12";
                }
            }
            return "×1";
        }
        string GetBaseUnit(string unit)
        {
            // These metre-style forms and a lone "T" are kept whole, so their first letter is not
            // taken as a prefix. GetPrefix(string) uses the same list so both methods agree on
            // which units carry a prefix.
            if (string.IsNullOrEmpty(unit) || unit == "m" || unit.StartsWith("m/") || unit.StartsWith("m×") || unit.StartsWith("m*") || unit.StartsWith("m.")
                || unit == "m2" || unit == "m3" || unit == "m^2" || unit == "m^3" || unit == "m²" || unit == "m³" || unit == "T")
            {
                return unit;
            }

            // Strips exactly one leading prefix letter. Example: "kWh" gives "Wh" and "mA" gives
            // "A". A one-letter unit such as "k" becomes an empty string.
            switch (unit[0])
            {
                case 'G':
                case 'M':
                case 'T':
                case 'k':
                case 'm':
                case 'n':
                case 'p':
                case 'u':
                case 'µ':
                    return unit.Remove(0, 1);
                default: return unit;
            }
        }
        /// <summary>
        /// Uses the same exclusions as GetBaseUnit, so GetPrefix(u) and GetBaseUnit(u) together
        /// describe a single split of u. Example: "mA" gives "m ×10^-3", while "m2" or "m/s" give
        /// "×1".
        /// </summary>
        string GetPrefix(string unit)
        {
            if (string.IsNullOrEmpty(unit) || unit == "m" || unit.StartsWith("m/") || unit.StartsWith("m×") || unit.StartsWith("m*") || unit.StartsWith("m.")
                || unit == "m2" || unit == "m3" || unit == "m^2" || unit == "m^3" || unit == "m²" || unit == "m³" || unit == "T")
            {
                return "×1";
            }
            switch (unit[0])
            {
                case 'T': return "T ×10^12";
                case 'G': return "G ×10^9";
                case 'M': return "M ×10^6";
                case 'k': return "k ×10^3";
                case 'm': return "m ×10^-3";
                case 'u':
                case 'µ': return "µ ×10^-6";
                case 'n': return "n ×10^-9";
                case 'p': return "p ×10^-12";
                default: return "×1";
            }
        }

        /// <summary>
        /// Probes the column id in up to five rows starting at dataStart, trying every entry of
        /// TimeFormats in order on each row. The first format that parses wins, and the matching
        /// entry of TimeUserFormats at the same index becomes the editor's DataType. Returns false
        /// when nothing parses or when there are no rows at or after dataStart. Null rows are
        /// skipped.
        /// </summary>
        bool SetDateFormat(Editor edit, int id)
        {
            DateTime Time;
            int FCount = TimeFormats.Count;
            int i;
            int start = Data.Count;
            // Caps the probe window. Example: with dataStart 10 and 100 rows, rows 10 to 14 are
            // tried.
            if (start > dataStart + 5) start = dataStart + 5;
            for (int j = dataStart; j < start; j++)
            {
                for (i = 0; i < FCount; i++)
                {
                    Row r = Data[j];
                    if (r != null && GetTime(r.Columns[id], TimeFormats[i], out Time))
                    {
                        edit.DataType = TimeUserFormats[i];
                        return true;
                    }
                }
            }
            return false;
        }
        public string FromSystemFormat(string format)
        {
            // Example: "dd/MM/yyyy HH:mm" with DateSeparator "." becomes "dd.MM.yyyy HH:mm" after
            // ":" is swapped for TimeSeparator.
            return format.Replace("/", DateSeparator).Replace(":", TimeSeparator);
        }

        /// <summary>
        /// Writes to fileName only the column settings that differ from what the default and user
        /// tables, or automatic detection, would give for the same header rows. Returns the offset
        /// of the first data row, or -1 when there is no header row or no data row.
        /// </summary>
        int SaveMap(string fileName, bool saveEmpty)
        {
            List<int> Cols = new List<int>();
            Row r;
            int n = Data.Count;
            bool First = true;
            int DataStart = -1;
            // Data rows below index 7 are not part of the CSV content. Rows of Typ 1 are headers
            // and their indexes form the table key. The first row of Typ 4 marks where data
            // begins, counted from 7. Example: a first Typ 4 row at index 12 returns 5.
            for (int i = 7; i < n; i++)
            {
                r = Data[i];
                if (r.Typ == 1)
                {
                    Cols.Add(i);
                }
                if (First && r.Typ == 4)
                {
                    First = false;
                    DataStart = i - 7;
                }
            }
            int[] srcCols = Cols.ToArray();
            if (First || Cols.Count == 0) return -1;

            // This local dictionary hides the TimeFormats member inside this method and is used as
            // a set of the distinct date formats the editors use.
            Dictionary<string, int> TimeFormats = new Dictionary<string, int>();

            List<CCell> diffs = new List<CCell>();
            n = Editors.Length;
            // dn is a scratch editor. SetColumn or AutoSetColumn fills it for each column, and it
            // is then compared with the real editor.
            Editor dn = new Editor(archs[0], dtNone);
            ConvertTables tables = GetDefaultTable();
            // User tables are merged into the defaults for the lookup, but only userTabs is later
            // written back. A missing file becomes an empty set of tables so that saving still
            // works.
            ConvertTables userTabs = ConvertTables.LoadFromFile(fileName);
            if (userTabs != null)
            {
                userTabs.Prepare();
                tables.AddTables(userTabs);
            }
            else userTabs = new ConvertTables();
            CTable cTab = tables.FindTable(srcCols);
            List<CCell> cCells = cTab == null ? null : cTab.Cells;

            CCell[] headers = PrepareHeaders(srcCols, n);
            Editor e;
            string dt;
            CCell c;
            for (int i = 0; i < n; i++)
            {
                e = Editors[i];
                dt = e.DataTypeF;
                // Any type outside none, value, counter, binary and the listed numeric codes is
                // treated as a date/time format string and collected once.
                if (dt != dtNone && dt != dtValue && dt != dtCounter && dt != dtBinary
                    && dt != "U8" && dt != "S8" && dt != "U16" && dt != "S16" && dt != "U32" && dt != "U64" && dt != "S32"
                    && dt != "U32C" && dt != "floatC"
                    && !TimeFormats.ContainsKey(dt))
                {
                    TimeFormats.Add(dt, 0);
                }
                c = headers[i];
                if (cCells != null)
                {
                    // BinarySearch with comparerSRC is meaningful only when cCells is ordered by
                    // that comparer. A miss falls back to automatic detection, just like a missing
                    // table.
                    int f = cCells.BinarySearch(c, CCell.comparerSRC);
                    if (f >= 0)
                    {
                        SetColumn(cCells[f], dn);
                    }
                    else
                    {
                        AutoSetColumn(c.SRCCells, dn);
                    }
                }
                else
                {
                    AutoSetColumn(c.SRCCells, dn);
                }
                // Only columns whose setting differs from the table or automatic result are
                // stored, so the file holds overrides and not a full copy.
                if (!e.Equals(dn))
                {
                    diffs.Add(new CCell(i, (string[])c.SRCCells.Clone(), e, UntranslateDT(dt)));
                }
            }

            // With saveEmpty false, nothing is written when the user changed nothing. Both callers
            // in this class pass false.
            if (saveEmpty || diffs.Count > 0)
            {
                string[] fmts = new string[TimeFormats.Count];
                TimeFormats.Keys.CopyTo(fmts, 0);

                // The lookup goes into userTabs rather than the merged tables, so a new table is
                // created in the user file even when a default table matches.
                CTable Table = userTabs.FindTable(srcCols);
                if (Table == null)
                {
                    Table = new CTable() { Headers = srcCols, TimeFormats = fmts };
                    userTabs.Tables.Add(Table);
                }

                Table.AddCells(diffs);
                Table.AddTimeFormats(fmts);

                userTabs.SaveToFile(fileName);
            }
            return DataStart;
        }
        /// <summary>
        /// Returns false when SaveMap finds no header or data rows, or when no time column exists
        /// or none has a usable date/time format. These flags come from the Info object filled by
        /// SetInfo.
        /// </summary>
        public bool InitImport()
        {
            SetProps();
            SaveToReg();

            string fs = Path.GetFileNameWithoutExtension(file);

            // Each name template can contain $CELLa,b$ and $FILE$ placeholders, which
            // ConvertString expands.
            recordS = ConvertString(teRecord.Text, fs);
            identS = ConvertString(teIdentify.Text, fs);
            objektS = ConvertString(teObject.Text, fs);
            devNum = (uint)spinEdit1.Value;

            // Besides giving the data-start offset, this call saves the current column overrides
            // to xmlFilename.
            dataStr = SaveMap(xmlFilename, false);

            if (dataStr == -1) return false;
            if (!Info.isTimeColumn || !Info.isTimeColumnOK) return false;


            return true;
        }

        /// <summary>
        /// Each mapped column gets a setter and a property descriptor, kept in matching order in
        /// one of two groups: editors with arch number 6 go to group 2, the rest to group 1.
        /// Columns in the "Time" group with a date format build the timestamp instead of becoming
        /// properties. Each group gets a generated archive type and an appender, and every CSV row
        /// from dataStr on becomes one archive object per group.
        /// </summary>
        public void Import(System.ComponentModel.BackgroundWorker bw, DevExpress.Xpo.Session session)
        {
            Type t = null;
            string dt, g, sg, n, un, pr;
            SetValue s = null;
            Editor e;
            int i, n1 = Editors.Length;
            int colCount;
            // Pairs of column index and date/time format; together they build each row's
            // timestamp.
            List<TupleC<int, string>> TimeCols = new List<TupleC<int, string>>();
            List<PropDesc> props1 = new List<PropDesc>();
            List<PropDesc> props2 = new List<PropDesc>();
            List<SetValue> sets1 = new List<SetValue>();
            List<SetValue> sets2 = new List<SetValue>();
            List<SetDateTimeValue> stDT1 = new List<SetDateTimeValue>();
            List<SetDateTimeValue> stDT2 = new List<SetDateTimeValue>();
            // Counts of binary columns per group, used to pack bits. ind is a copy that is written
            // back only in the binary branch.
            int ind1 = 0, ind2 = 0;
            List<PropDesc> props;
            List<SetValue> sets;
            List<SetDateTimeValue> stDT;
            int ind;
            DataTypeEnum dte = DataTypeEnum.Normal;
            bool known;
            for (i = 0; i < n1; i++)
            {
                e = Editors[i];
                dt = e.format;
                if (dt != dtNone)
                {
                    // 0 -> UAP1
                    if (e.Arch.ArchNum == 6)
                    {
                        props = props2;
                        sets = sets2;
                        stDT = stDT2;
                        ind = ind2;
                    }
                    else
                    {
                        props = props1;
                        sets = sets1;
                        stDT = stDT1;
                        ind = ind1;
                    }
                    g = e.Group.Name;
                    sg = e.SubGroup.Name;
                    n = e.Name;
                    un = e.Unit;
                    pr = e.Prefix;

                    known = true;
                    switch (dt)
                    {
                        case "U8":
                            // GetMul turns the prefix label into a multiplier, and i is the CSV
                            // column index the setter reads.
                            s = new SetU8Value(culNum, SetValue.GetMul(pr), i);
                            t = typeof(byte);
                            dte = DataTypeEnum.Normal;
                            break;
                        case "S8":
                            s = new SetS8Value(culNum, SetValue.GetMul(pr), i);
                            t = typeof(sbyte);
                            dte = DataTypeEnum.Normal;
                            break;
                        case "U16":
                            s = new SetU16Value(culNum, SetValue.GetMul(pr), i);
                            t = typeof(ushort);
                            dte = DataTypeEnum.Normal;
                            break;
                        case "S16":
                            s = new SetS16Value(culNum, SetValue.GetMul(pr), i);
                            t = typeof(short);
                            dte = DataTypeEnum.Normal;
                            break;
                        case "U32":
                            // An "IP" unit is parsed by UniArchiveBase.SetIP, found by reflection,
                            // and not as a plain number.
                            if (un == "IP")
                            {
                                s = new SetFuncValue(typeof(UniArchiveBase).GetMethod("SetIP"), i);
                            }
                            else
                            {
                                s = new SetU32Value(culNum, SetValue.GetMul(pr), i);
                            }
                            t = typeof(uint);
                            dte = DataTypeEnum.Normal;
                            break;
                        case "U64":
                            s = new SetU64Value(culNum, SetValue.GetMul(pr), i);
                            t = typeof(ulong);
                            dte = DataTypeEnum.Normal;
                            break;
                        case "S32":
                            s = new SetS32Value(culNum, SetValue.GetMul(pr), i);
                            t = typeof(int);
                            dte = DataTypeEnum.Normal;
                            break;
                        case "U32C":
                            // For this case the setter factor 5 and the descriptor factor 0.2f are
                            // reciprocal. continue skips the common add at the end of the loop,
                            // because both lists have already been filled here.
                            if (un == "s" && n.EndsWith("time"))
                            {
                                sets.Add(new SetU32Value(culNum, 5d, i));
                                props.Add(new UniPropDesc(typeof(uint), n, un, g, sg, 0.2f, DataTypeEnum.Cyclic));
                                continue;
                            }
                            else
                            {
                                s = new SetU32Value(culNum, SetValue.GetMul(pr), i);
                            }
                            t = typeof(uint);
                            dte = DataTypeEnum.Cyclic;
                            break;
                        case "floatC":
                            s = new SetFloatValue(culNum, SetValue.GetMul(pr), i);
                            t = typeof(float);
                            dte = DataTypeEnum.Cyclic;
                            break;
                        default:
                            known = false;
                            break;
                    }

                    if (!known)
                    {
                        if (dt == dtValue)
                        {
                            dte = DataTypeEnum.Normal;
                            s = null;
                            // A "(COS)" unit is parsed through QUADETORConvert.StrToCosFi. The
                            // Status/Measurement Flags and Flow columns get their own setters.
                            // Anything not matched falls back to a scaled float below.
                            if (un == "(COS)")
                            {
                                s = new SetFuncValue(typeof(QUADETORConvert).GetMethod("StrToCosFi"), i);
                                t = typeof(float);
                            }
                            else if (g == "Status")
                            {
                                if (sg == null || sg == "Measurement")
                                {
                                    if (n == "Flags")
                                    {
                                        s = new SetFuncValue(typeof(UniArchiveBase).GetMethod("SetFlags"), i);
                                        t = typeof(uint);
                                    }
                                    else if (n == "Flow")
                                    {
                                        s = new SetFuncValue(typeof(UniArchiveBase).GetMethod("SetFlow"), i);
                                        t = typeof(ulong);
                                    }
                                }
                            }

                            if (s == null)
                            {
                                s = new SetFloatValue(culNum, SetValue.GetMul(pr), i);
                                t = typeof(float);
                            }
                        }
                        else if (dt == dtCounter)
                        {
                            s = new SetDoubleValue(culNum, SetValue.GetMul(pr), i);
                            t = typeof(double);
                            dte = DataTypeEnum.Cyclic;
                        }
                        else if (dt == dtBinary)
                        {
                            // Binary columns are packed 32 to a uint: $DIGITS0 holds the first 32,
                            // $DIGITS1 the next, and so on. Example: ind 33 gives name $DIGITS1
                            // and bit 1. A reserved uint property is added only when a new word
                            // starts at bit 0, and each column becomes a virtual property computed
                            // as Bit(bit;'name').
                            string name = "$DIGITS" + (ind / 32).ToString();
                            int bit = ind % 32;
                            if (bit == 0)
                            {
                                props.Add(new UniPropDesc(typeof(uint), name, "", null, null, 1f, DataTypeEnum.Reserved));
                            }
                            props.Add(new VirtualPropDesc(n, un, g, sg, dte, null) { Vzorec = string.Format("Bit({0};'{1}')", bit, name) });
                            sets.Add(new SetBoolValue(i, bit));
                            ind++;
                            // Writes the advanced counter back to the group it came from, because
                            // ind is only a copy.
                            if (e.Arch.ArchNum == 6) ind2 = ind;
                            else ind1 = ind;
                            continue;
                        }
                        else if (g == "Time")
                        {
                            // Time-group columns with any other format only feed the row timestamp
                            // and never get a property.
                            TimeCols.Add(new TupleC<int, string>(i, dt)); continue;
                        }
                        else
                        {
                            dte = DataTypeEnum.Normal;
                            t = typeof(DateTime);
                            // Date/time values that are not the timestamp are stored as DateTime
                            // properties, and are also kept in stDT so Prepare runs on each new
                            // archive object before the setters run.
                            s = new SetDateTimeValue(dt, i, culNum, dtFromat);
                            stDT.Add(s as SetDateTimeValue);
                        }
                    }
                    // sets and props grow together, so the Nth setter matches the Nth descriptor.
                    // GetUAP relies on that order when it binds fields.
                    sets.Add(s);
                    props.Add(new UniPropDesc(t, n, un, g, sg, 1f, dte));
                }
            }
            SmpObjectDB smObj = new SmpObjectDB(session, objektS);
            SmpIdentifyDB smpId = new SmpIdentifyDB(session)
            {
                PropsTypeDB = QUADETOR.Lib.EPropsType.Virtual,
                DeviceTypeDB = 1,
                SoftwareModules = 0x00000080,
                DeviceNo = devNum,
                objekt = smObj,
                UserName = identS
            };
            SmpMeasNameDB smpRec = new SmpMeasNameDB(recordS, session, smpId);
            // The saved record returned by the data store replaces the local instance, and that
            // saved record is what the appenders get.
            smpRec = DS.DataStore.SaveRecord(smpRec);

            CSVReader sr = new CSVReader(new FileStream(file, FileMode.Open, FileAccess.Read), separator, strSep, encoding, 1000000);
            try
            {
                // Progress is counted in thousands of stream length, matching Position / 1000 in
                // the loop.
                DownloadProgressSummary progress = new DownloadProgressSummary((uint)(sr.Length / 1000), null);
                bw.ReportProgress(0, progress);
                List<byte[]> B2 = new List<byte[]>();
                List<string> line;
                int Lines = 0;
                DateTime Time = DateTime.MinValue;
                bool OneTimeZero = TimeCols.Count == 1;
                // Reading TimeCols[0] requires at least one collected time column. With exactly
                // one, the faster single-parse path below is used.
                string stupidF = TimeCols[0].Item2;
                int ind0 = TimeCols[0].Item1;
                bool b;

                // GetPeriod reads ahead and seeks the reader back to the start, so the main loop
                // reads again from the first line. A period of 0 means fewer than two timestamps
                // parsed, and the import stops after the record has already been saved.
                uint Period = GetPeriod(sr, TimeCols, dataStr);
                if (Period == 0) return;

                bool UseProps1 = props1.Count > 0;
                bool UseProps2 = props2.Count > 0;

                System.Type tUAP1 = null, tUAP2 = null;
                UniArchiveBase uarch1 = null, uarch2 = null;
                UniAppender uap1 = UseProps1 ? GetUAP(smpRec, session, DS.DataStore, sets1, 0, Period, out tUAP1, props1) : null;
                UniAppender uap2 = UseProps2 ? GetUAP(smpRec, session, DS.DataStore, sets2, 6, Period, out tUAP2, props2) : null;
                DateTime dt0 = DateTime.MinValue;
                while (!sr.EndOfStream)
                {
                    line = sr.ReadLine();
                    Lines++;
                    // Lines counts from 1, so rows before dataStr are skipped.
                    if (Lines >= dataStr)
                    {
                        colCount = line.Count;

                        DateTime now = DateTime.Now;
                        TimeSpan span = now - dt0;
                        // Cancellation checks and progress reports are limited to about once every
                        // 200 ms.
                        if (span.TotalMilliseconds > 200)
                        {
                            if (bw.CancellationPending) break;
                            progress.OperationsCompleted = (int)(sr.Position / 1000);
                            bw.ReportProgress(0, progress);
                            dt0 = now;
                        }

                        // Rows that are too short or have an unparseable timestamp are skipped
                        // entirely, for both groups.
                        if (OneTimeZero)
                        {
                            if (ind0 >= colCount) continue;
                            if (!GetTime(line[ind0], stupidF, out Time)) continue;
                        }
                        else
                        {
                            // Time starts at MinValue and is passed by ref through each SetTime
                            // call in TimeCols order. A single failure drops the row.
                            Time = DateTime.MinValue;
                            bool timeOK = true;
                            foreach (var timeSett in TimeCols)
                            {
                                if (timeSett.Item1 >= colCount || !SetTime(line[timeSett.Item1], timeSett.Item2, ref Time))
                                {
                                    timeOK = false;
                                    break;
                                }
                            }
                            if (!timeOK) continue;
                        }

                        if (UseProps1)
                        {
                            // A fresh object of the generated type is made for each row, and its
                            // timestamp is converted from local time to UTC.
                            uarch1 = Activator.CreateInstance(tUAP1, new object[] { session }) as UniArchiveBase;
                            uarch1.Time = Time.ToUniversalTime();
                            foreach (SetDateTimeValue v in stDT1)
                            {
                                v.Prepare(uarch1);
                            }
                            foreach (SetValue v in sets1)
                            {
                                v.Set(uarch1, line);
                            }
                            // Group 1 rows go straight to their appender. Group 2 rows are
                            // buffered as bytes in B2 and appended only after uap1 has finished.
                            uap1.AddRow(uarch1.toByteArray(), out b);
                        }
                        if (UseProps2)
                        {
                            uarch2 = Activator.CreateInstance(tUAP2, new object[] { session }) as UniArchiveBase;
                            uarch2.Time = Time.ToUniversalTime();
                            foreach (SetDateTimeValue v in stDT2)
                            {
                                v.Prepare(uarch2);
                            }
                            foreach (SetValue v in sets2)
                            {
                                v.Set(uarch2, line);
                            }
                            B2.Add(uarch2.toByteArray().bytes);
                        }
                    }
                }

                progress.OperationsCompleted = (int)(sr.Position / 1000);
                bw.ReportProgress(0, progress);

                if (UseProps1)
                {
                    uap1.Finish(true);
                }

                // B2 is filled only when UseProps2 is true, so uap2 exists whenever this loop has
                // anything to add.
                foreach (var v in B2)
                {
                    uap2.AddRow(new ByteArray(v), out b);
                }
                if (UseProps2)
                {
                    uap2.Finish(true);
                }

            }
            finally
            {
                if (sr != null)
                    ((IDisposable)sr).Dispose();
            }
        }

        private string ConvertString(string str, string fn)
        {
            // $CELL placeholders are expanded before $FILE$ is replaced with the file name without
            // extension.
            return ConvertCELLstr(str).Replace("$FILE$", fn);
        }
        /// <summary>
        /// Replaces each $CELLa,b$ with the text of column a, row b (both 1-based) of the loaded
        /// data, or with "N/A" when that cell does not exist. Example: "$CELL2,3$" reads
        /// Data[9].Columns[1]. Only the text after a placeholder is scanned again, so inserted cell
        /// text is never expanded. A first placeholder that is malformed or not closed leaves the
        /// whole string unchanged, and any later placeholders are left too.
        /// </summary>
        private string ConvertCELLstr(string str)
        {
            if (string.IsNullOrEmpty(str)) return str;
            int pos = str.IndexOf("$CELL");
            if (pos >= 0)
            {
                pos += 5;
                int pos1 = str.IndexOf("$", pos);
                if (pos1 < 0) return str;
                string[] ss = str.Substring(pos, pos1 - pos).Split(',');
                if (ss.Length == 2 && int.TryParse(ss[0], out int a) && int.TryParse(ss[1], out int b) && a > 0 && b > 0)
                {
                    string s = "N/A";
                    // Row b of the file sits at Data[b + 6], in line with the first seven Data
                    // rows that SaveMap skips.
                    int sz = b + 6;
                    if (Data.Count > sz)
                    {
                        a--;
                        string[] ss1 = Data[sz].Columns;
                        if (ss1.Length > a)
                        {
                            s = ss1[a];
                        }
                    }
                    str = str.Remove(pos - 5) + s + ConvertCELLstr(str.Remove(0, pos1 + 1));
                }
            }
            return str;
        }
        /// <summary>
        /// Estimates the archive period in ms from at most 100000 data lines. It gathers the
        /// absolute gaps between consecutive parsed timestamps, takes the median and the gap at the
        /// 1% position, and snaps the median to a 100 ms, 1 s, 10 s, 1 min or 1 h grid. Returns 0
        /// when fewer than two timestamps parse. The reader is always rewound to the start for
        /// Import.
        /// </summary>
        uint GetPeriod(CSVReader sr, List<TupleC<int, string>> TimeCols, int dataStart)
        {
            int Lines = 0;
            bool OneTimeZero = TimeCols.Count == 1;
            string stupidF = TimeCols[0].Item2;
            int ind0 = TimeCols[0].Item1;
            DateTime Time;
            DateTime LastTime = DateTime.MinValue;
            List<uint> L = new List<uint>();
            var list = new List<string>();

            while (!sr.EndOfStream)
            {
                list = sr.ReadLine();
                Lines++;
                if (Lines >= dataStart)
                {
                    if (Lines > 100000) break;
                    int n = list.Count;

                    if (OneTimeZero)
                    {
                        if (ind0 >= n) continue;
                        if (!GetTime(list[ind0], stupidF, out Time)) continue;
                    }
                    else
                    {
                        Time = DateTime.MinValue;
                        bool timeOK = true;
                        foreach (var timeSett in TimeCols)
                        {
                            if (timeSett.Item1 >= n || !SetTime(list[timeSett.Item1], timeSett.Item2, ref Time))
                            {
                                timeOK = false;
                                break;
                            }
                        }
                        if (!timeOK) continue;
                    }
                    if (LastTime != DateTime.MinValue)
                    {
                        // The absolute difference keeps gaps positive when rows run backwards in
                        // time. The uint cast drops fractions of a millisecond.
                        var span = LastTime > Time ? LastTime - Time : Time - LastTime;
                        L.Add((uint)span.TotalMilliseconds);
                    }
                    LastTime = Time;
                }
            }
            sr.Seek(0, SeekOrigin.Begin);
            if (L.Count == 0) return 0;
            L.Sort();
            // Example: 99 gaps of 1000 and one of 500 sort to give a median of 1000 and shortGap
            // L[0] = 500. With fewer than 100 gaps, shortGap is always the smallest gap.
            uint val = L[L.Count / 2];
            uint shortGap = L[L.Count / 100];
            if (val < 150)
            {
                // Below 150 ms the median is not rounded, and the smallest sampled gap is used
                // instead.
                return shortGap;
            }
            else if (val < 950)
            {
                // Rounds to the nearest 100 ms. Example: 730 becomes 700. If the rounded median is
                // more than 1.5 times the short gap, one step is subtracted, so 700 with shortGap =
                // 400 gives 600.
                val = (val + 50) / 100 * 100;
                if (val * 2 > shortGap * 3 && val > 100)
                {
                    return val - 100;
                }
                else return val;
            }
            else if (val < 9500)
            {
                // Example: a median of 2300 rounds to 2000. With shortGap 1000, 4000 > 3000, so
                // 1000 is returned.
                val = (val + 500) / 1000 * 1000;
                if (val * 2 > shortGap * 3 && val > 1000)
                {
                    return val - 1000;
                }
                else return val;
            }
            else if (val < 55000)
            {
                // Example: 12000 rounds to 10000, and since it is not above 10000, no step is
                // subtracted.
                val = (val + 5000) / 10000 * 10000;
                if (val * 2 > shortGap * 3 && val > 10000)
                {
                    return val - 10000;
                }
                else return val;
            }
            else if (val < 3570000)
            {
                // Example: 300500 rounds to 300000, a five-minute period unless the short gap is
                // under 200000.
                val = (val + 30000) / 60000 * 60000;
                if (val * 2 > shortGap * 3 && val > 60000)
                {
                    return val - 60000;
                }
                else return val;
            }
            else
            {
                // Medians of about one hour or more snap to whole hours, with the same one-step
                // reduction.
                val = (val + 1800000) / 3600000 * 3600000;
                if (val * 2 > shortGap * 3 && val > 3600000)
                {
                    return val - 3600000;
                }
                else return val;
            }
        }

        /// <summary>
        /// Registers an archive definition from props, builds its runtime type, and binds each
        /// setter to a field of that type by position. Example: setters [float, bool bit 0, bool
        /// bit 1, float] take fields 0, 1, 1, 2, because binary setters share the field picked at
        /// bit 0. This matches the $DIGITS words that Import adds at bit 0.
        /// </summary>
        UniAppender GetUAP(SmpMeasNameDB rec, DevExpress.Xpo.Session s, UniDataStore ds, List<SetValue> sets, byte arch, uint Period, out System.Type t, List<PropDesc> props)
        {
            UniTypeDescription d = new UniTypeDescription() { Props = props };
            d.CheckProps();
            UniArchiveDefinition ua = new UniArchiveDefinition(d, s);
            // The definition returned by the store replaces the local one before the type is
            // created from it.
            ua = ds.SaveArchiveDef(ua);
            t = ua.CreateType();
            List<FieldQuant> FList = PropertyDescEx.GetFields(t, false);
            int n = sets.Count;
            FieldQuant f = null;
            SetValue sb2;
            int FIndex = 0;

            for (int j = 0; j < n; j++)
            {
                sb2 = sets[j];
                if (sb2 is SetBoolValue)
                {
                    if ((sb2 as SetBoolValue).bit == 0)
                    {
                        f = FList[FIndex++];
                    }
                    sb2.SetDelegate(f);
                }
                else
                {
                    sb2.SetDelegate(FList[FIndex++]);
                }
            }
            // arch is 0 for group 1 and 6 for group 2, and Period is the value from GetPeriod.
            return new UniAppender(rec, ua, arch, Period, ds, s);
        }
        void SaveToReg()
        {
            // Stores the panel settings under "ImportCSV" so they can be restored later. The
            // separator character is written as a one-character string.
            RegENVIS.writeString("ImportCSV", "Encoding", (cbEncoding.EditValue as Encod).Encoding.Name);
            RegENVIS.writeString("ImportCSV", "Separator", new string(separator, 1));
            RegENVIS.writeString("ImportCSV", "TextQ", cbTextQ.Text);
            RegENVIS.writeString("ImportCSV", "DecSeparator", cbDecimalSeparator.Text);
            RegENVIS.writeString("ImportCSV", "Objekt", teObject.Text);
            RegENVIS.writeString("ImportCSV", "Device", teIdentify.Text);
            RegENVIS.writeString("ImportCSV", "Record", teRecord.Text);
            RegENVIS.writeInt("ImportCSV", "DeviceNo", (int)spinEdit1.Value);
        }
        public void Save()
        {
            // Persists the settings and column overrides without importing. The data-start result
            // of SaveMap is not used here.
            SaveToReg();
            SaveMap(xmlFilename, false);

        }

        /// <summary>
        /// Recounts column status into Info: Total counts every editor, NotSet counts unmapped ones
        /// and Err counts ones not OK. Any Time-group column sets isTimeColumn, but isTimeColumnOK
        /// needs an OK one with a date/time format rather than a numeric, value, counter or binary
        /// type. InitImport refuses to import without both flags. Listeners of InfoChanged are
        /// notified after every recount.
        /// </summary>
        void SetInfo()
        {
            var res = Info;
            res.Clear();

            if (Editors != null)
            {
                foreach (Editor e in Editors)
                {
                    res.Total++;
                    string dt = e.DataTypeF;
                    if (dt == dtNone) res.NotSet++;
                    else
                    {
                        if (e.OK)
                        {
                            if (e.Group.Name == "Time")
                            {
                                res.isTimeColumn = true;
                                if (!res.isTimeColumnOK && dt != dtCounter && dt != dtValue && dt != dtNone && dt != dtBinary
                                    && dt != "U8" && dt != "S8" && dt != "U16" && dt != "S16" && dt != "U32" && dt != "U64" && dt != "S32"
                                    && dt != "U32C" && dt != "floatC")
                                {
                                    res.isTimeColumnOK = true;
                                }
                            }
                        }
                        else
                        {
                            if (e.Group.Name == "Time") res.isTimeColumn = true;
                            res.Err++;
                        }
                    }
                }
            }

            if (InfoChanged != null) InfoChanged.Invoke(this, new EventArgs());
        }
    }
}
