/*
 * Exports one record's rows from uniform archives into COMTRADE files, as .cfg/.dat pairs, with
 * the file type taken from a registry-backed setting. Export first gathers a row collection for
 * each archive. It then walks every row, whose float[] properties hold one sample array per
 * channel along with an event time, a sample rate and an optional skip count. A new file pair
 * starts whenever the event time changes or the row time crosses a nominal-frequency boundary
 * taken from Cfg.GetCfgs, and the pending .cfg is written only when its pair closes. The thread
 * culture, the session, the transaction, the row collections and the open stream are all set up
 * inside Export and restored or released in its finally block. AnalogCh and the Write* helpers
 * build scaled channels and whole files from lists that are already loaded.
 */
using DevExpress.Xpo;
using ENVIS.Facade;
using ENVIS.Model;
using GSF.COMTRADE;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using log4net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace COMTRADEExport.eplug
{
    /// <summary>
    /// Registers the exporter with a plugin id and localized descriptions; it handles a single
    /// record from RAW_UD archives and offers its own settings panel.
    /// </summary>
    [PluginID(1543)]
    [PluginDesc("COMTRADE", "Export One Record to COMTRADE format (.cfg and .dat files).")]
    [PluginDesc("cs", "COMTRADE", "Umožňuje exportovat jeden záznam do COMTRADE formátu.")]
    [PluginDesc("de", "COMTRADE", "Datensatz nach COMTRADE exportieren.")]
    [PluginBeta]
    public class COMTRADEExport : IExportPlugin
    {
        protected static readonly ILog Log = LogManager.GetLogger(typeof(COMTRADEExport));

        /// <summary>
        /// Culture that was in effect before Export switched the thread to the invariant culture;
        /// the finally block restores it, so the file text does not depend on the user's locale
        /// while writing.
        /// </summary>
        CultureInfo lastCI = null;

        /// <summary>
        /// False, so Export reads only record[0] even when given more records.
        /// </summary>
        public bool SupportMultyRecords => false;

        public bool SupportProps => true;

        /// <summary>
        /// RAW_UD is also the archive Export falls back to when neither an archive list nor Props
        /// is given.
        /// </summary>
        public SmpArchiveTypes[] SupportedArchives => new SmpArchiveTypes[] { SmpArchiveTypes.RAW_UD };

        public bool ShowMainConfig => false;

        public SettingPanel CreatePanel()
        {
            return new COMTRADESettingPanel();
        }

        public string GetFilter()
        {
            // The chosen file acts only as a base name: the data files get a time suffix added to
            // it, and only the empty-export case writes to this exact name.
            return "COMTRADE file (*.cfg)|*.cfg";
        }


        /// <summary>
        /// Gets the setting type.
        /// </summary>
        /// <returns>Setting type.</returns>
        public Type GetSettingType()
        {
            return typeof(COMTRADESetting);
        }

        /// <summary>
        /// One stretch of time with a constant nominal frequency; NextCfg is the moment the
        /// following stretch begins.
        /// </summary>
        private class Cfg
        {
            /// <summary>
            /// Walks the configurations in the order GetConfs returns them and reads Install/Fnom
            /// (0 when missing). Each change of value closes the previous stretch at the time of
            /// the configuration that changed it. Example: configs at T1=50, T2=50, T3=60 give
            /// [{50,T3},{60,MaxValue}]. The list is never empty, because the last stretch is always
            /// appended, and Export relies on index 0 existing.
            /// </summary>
            public static List<Cfg> GetCfgs(UniDataStore ds, SmpMeasNameDB rec, DateRange dr, Session s)
            {
                // -1 means no configuration has been seen yet, so the first configuration only
                // records its value and adds no entry.
                float cFnom = -1;
                List<Cfg> cfgs = new List<Cfg>();
                var cconfs = ds.GetConfs(rec, dr, s);
                if (cconfs != null)
                {
                    foreach (var c in cconfs)
                    {
                        var a = c.ToUniversalConfigs();
                        var ic = a.GetConfIC("Install");
                        var fnom = a.GetValue<float>(ic, "Fnom", 0);
                        if (fnom != cFnom)
                        {
                            if (cFnom != -1)
                                cfgs.Add(new Cfg() { Fnom = cFnom, NextCfg = c.key.Time });
                            cFnom = fnom;
                        }
                    }
                }

                // The open-ended last stretch ends at MaxValue, which stops Export's
                // boundary-advancing loop. With no configurations at all, the list is a single
                // {50, MaxValue}.
                cfgs.Add(new Cfg() { Fnom = cFnom == -1 ? 50 : cFnom, NextCfg = DateTime.MaxValue });

                return cfgs;
            }

            public float Fnom;

            public DateTime NextCfg;
        }

        /// <summary>
        /// Gathers the values of one property with a running min/max, then turns them into a
        /// COMTRADE analog channel whose scaling fits that range.
        /// </summary>
        public class AnalogCh
        {
            private string propName;
            /// <summary>
            /// Starting min at MaxValue and max at MinValue lets the first Add set both.
            /// </summary>
            private float min = float.MaxValue;
            private float max = float.MinValue;

            private PropertyDescEx prop;
            /// <summary>
            /// The constructor does not create this list, so it must be assigned before Add is
            /// called.
            /// </summary>
            public List<float> data;

            private AnalogCh(string propName, PropertyDescEx prop)
            {
                this.propName = propName;
                this.prop = prop;
            }

            /// <summary>
            /// Only boxed float values are stored and folded into min/max; any other value,
            /// including null, is skipped, so data can be shorter than the number of rows seen.
            /// </summary>
            public void Add(object row)
            {
                var t = prop.GetValue(row);
                if (t is float f)
                {
                    if (f > max)
                        max = f;
                    if (f < min)
                        min = f;
                    data.Add(f);

                }
            }

            /// <summary>
            /// Rebinds the channel to the property of the same name on another row type, and clears
            /// prop when that property does not return float.
            /// </summary>
            public void Set(Type t)
            {
                prop = PropertyDescEx.GetByName2(propName, t);
                if (prop.GetReturnType() != typeof(float))
                    prop = null;
            }

            /// <summary>
            /// Picks a multiplier and adder so that value = stored * Multiplier + Adder maps
            /// min..max onto the integer range of the format. For 16-bit with min=-10 and max=10:
            /// multip=20/65535 and adder=10/65535, which gives MinValue=-32768 and MaxValue=32767.
            /// Binary32 gives the 32-bit limits in the same way. Float32 keeps multiplier 1 and
            /// adder 0, so its limits are the raw min and max.
            /// </summary>
            public AnalogChannel GetChannel(FileType ft, int index)
            {
                double multip = 1;
                double adder = 0;
                switch (ft)
                {
                    case FileType.Ascii:
                    case FileType.Binary:
                        multip = (max - min) / 65535;
                        adder = (((double)32768) * max + 32767 * min) / 65535;
                        break;
                    case FileType.Binary32:
                        multip = (max - min) / 4294967295;
                        adder = (2147483648d * max + 2147483647 * min) / 4294967295;
                        break;
                    case FileType.Float32:
                    default:
                        break;
                }
                return new AnalogChannel(1999, false) { Name = prop.GetName(), Units = prop.QuantityAtribute.unit, MinValue = (min - adder) / multip, MaxValue = (max - adder) / multip, Multiplier = multip, Adder = adder, Index = index };
            }

            /// <summary>
            /// A property spec is "arch\rrec\rname", "arch\rname" or a bare name. The name comes
            /// back only when the archive (and record) numbers match, otherwise null. Example:
            /// "3\r12\rU1" gives "U1" for arch 3 and recID 12, and null for recID 5. With more than
            /// three parts, only the first three are used.
            /// </summary>
            private static string GetProp(string prop, int arch, int recID)
            {
                var a = prop.Split('\r');
                var l = a.Length;
                if (l > 2)
                {
                    if (!int.TryParse(a[0], out int archI) || arch != archI ||
                        !int.TryParse(a[1], out int recI) || recID != recI)
                        return null;
                    else
                        return a[2];
                }
                else if (l == 2)
                {
                    if (!int.TryParse(a[0], out int archI) || arch != archI)
                        return null;
                    else
                        return a[1];
                }
                else
                    return prop;
            }

            /// <summary>
            /// Builds a fresh channel for each float[] property: every such property of t when
            /// Props is null, otherwise the specs that pass GetProp and exist on t. When the counts
            /// match, the existing channels are paired with the new ones in name order and take
            /// over their prop, stopping at the first pair whose names differ; earlier pairs stay
            /// rebound. The new list is returned in every case.
            /// </summary>
            public static List<AnalogCh> Set(List<AnalogCh> channels, Type t, string[] Props, int arch, int recID)
            {
                var d = (Props == null ? PropertyDescEx.GetProperties(t).Where(a => a.GetReturnType() == typeof(float[])) :
                    Props.Select(a => GetProp(a, arch, recID)).Where(a => a != null).Select(a => PropertyDescEx.GetByName2(a, t)).Where(a => a != null && a.GetReturnType() == typeof(float[]))).Select(a => new AnalogCh(a.GetName(), a)).ToList();
                if (d.Count == channels.Count)
                {

                    var c = d.OrderBy(a => a.propName);
                    using (var ec = c.GetEnumerator())
                    {
                        foreach (var a in channels.OrderBy(a => a.propName))
                        {
                            ec.MoveNext();
                            var b = ec.Current;
                            if (a.propName == b.propName)
                                a.prop = b.prop;
                            else
                                return d;
                        }
                    }
                }
                return d;
            }
        }

        /// <summary>
        /// Returns the combined date range of the rows written. It returns null when the record is
        /// missing or is not a uniform archive, when nothing was found, or when ExistFile asks to
        /// abort.
        /// </summary>
        public DateRange Export(string fileName, ExportConfig config, SmpArchiveTypes[] archList, string[] Props, DateRange dr, SmpArcConfig arc, SmpMeasNameDB[] record, IDataSource ds, IOperationManager OM, IDisposable session, ref bool transactionStarted, Form parentForm, ref EFileOperation Auto, bool firstArchOnly)
        {
            if (record == null || record.Length == 0)
                return null;
            var rec = record[0];
            if (rec == null)
                return null;
            if (!rec.identifyDB.IsUniArch)
                return null;
            // Formats and parses in Writer and in the file names use the invariant culture until
            // the finally block restores lastCI.
            lastCI = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            IDisposable st = null;
            List<RowCollection> rcl = null;
            Stream binaryFS = null;
            try
            {
                // Without an archive list, the archives are derived from the property names, or
                // RAW_UD is used by default.
                if (archList == null || archList.Length == 0)
                {
                    if (Props != null)
                    {
                        archList = UniDataStore.GetArchsByNames(Props);
                    }
                    else
                    {
                        archList = new SmpArchiveTypes[] { SmpArchiveTypes.RAW_UD };
                    }
                }

                if (firstArchOnly)
                {
                    archList = new SmpArchiveTypes[] { archList[0] };
                }

                uint totalCount = 0;

                // The total starts at 0 and grows as each archive's rows are loaded, so the
                // progress bar reflects the rows actually found.
                var ps = new DownloadProgressSummary(totalCount, null);

                // A caller-supplied session is reused and left open. A session created here is the
                // only one the finally block rolls back and disposes. The transaction flag is
                // passed back through the ref parameter.
                st = session ?? ds.NewSession();
                if (transactionStarted == false)
                {
                    ds.DataStore.BeginTransactionG(st as Session);
                    transactionStarted = true;
                }

                // Keeps one slot for each archList entry (null when there is no description or no
                // rows), so rcl[rc_i] in the writing loop lines up with archList[rc_i].
                rcl = new List<RowCollection>();
                foreach (var a in archList)
                {
                    var arrd = ArchDescriptionDB.CreateArchiveDescription((byte)a, rec.identifyDB);
                    if (arrd == null)
                    {
                        rcl.Add(null);
                        continue;
                    }
                    var newRc = ds.GetRows(rec, arrd, dr, st, 0, false, false, true);
                    if (newRc.Count > 0)
                    {
                        totalCount += (uint)newRc.Count;
                        ps.OperationCount = totalCount;
                        OM?.ReportProgress(ps, null);
                    }
                    else
                    {
                        // Empty collections are released at once and stored as null, so the
                        // writing loop skips them.
                        newRc.Dispose();
                        newRc = null;
                    }
                    rcl.Add(newRc);
                }

                // Without a plugin config, the file type is read from the registry through the
                // bool constructor.
                var setting = config.PluginConfig as COMTRADESetting;
                if (setting == null)
                    setting = new COMTRADESetting(true);
                var ft = setting.FileType;

                var directory = Path.GetDirectoryName(fileName);

                // With no rows, the export can still write a header-only .cfg at the chosen name
                // (no .dat). It is stamped with the range start, or MinValue when there is no
                // range, and null is returned either way.
                if (totalCount == 0)
                {
                    if (config.CreateEmptyFiles)
                    {
                        // ExistFile may change fileName through ref; a true result abandons the
                        // export.
                        if (ENVIS.Facade.Export.ExistFile(ref fileName, parentForm, ref Auto))
                            return null;

                        if (!Directory.Exists(directory))
                            Directory.CreateDirectory(directory);

                        var emptySchema = Writer.CreateSchema(new List<GSF.COMTRADE.ChannelMetadata>(), rec.ToString(), rec.identifyDB.DeviceNo.ToString(), dr == null ? DateTime.MinValue : dr.DateMin, 0, 1999, ft, 1, 0, 0, false);
                        File.WriteAllText(fileName, emptySchema.FileImage);
                    }
                    return null;
                }

                //current configuration
                var cfg = Cfg.GetCfgs(ds.DataStore, rec, dr, st as Session);
                float Fnom = cfg[0].Fnom;
                var nextConfigUpgrade = cfg[0].NextCfg;
                int confID = 0;

                // Each event adds its trigger time to this base name (a pair started by a
                // configuration change within an event uses its row time), so one export can
                // produce many .cfg/.dat pairs next to the chosen file.
                var filename = directory + "\\" + Path.GetFileNameWithoutExtension(fileName);

                // For ASCII this writer wraps binaryFS, so both refer to the same file stream.
                StreamWriter asciiFS = null;
                Schema schema = null;
                var rc_ts = rcl.Count;
                DateTime ets_time = DateTime.MinValue;
                // time is the trigger time of the open pair (MinValue when none is open); a row
                // with a different event time starts a new pair. fileTime is the suffix of the
                // open pair, reused for its .cfg.
                DateTime time = DateTime.MinValue;
                DateTime fileTime = DateTime.MinValue;
                Type rc_type = null;
                // Collects each written row's range through DateRange's + operator; it stays null
                // when no row is written.
                DateRange resultRange = null;
                // Progress is reported at most about every 200 ms, measured from this time.
                var reportTime = DateTime.Now;
                var completed = 0;
                for (int rc_i = 0; rc_i < rc_ts; rc_i++)
                {
                    var rc = rcl[rc_i];
                    if (rc == null)
                        continue;
                    List<PropertyDescEx> mcl;
                    // Channels are the archive's float[] properties, either all of them or only
                    // those named in Props. The same list and order apply to every row of this
                    // archive. Archives without such properties are counted as completed and
                    // released.
                    if (Props == null)
                    {
                        var pd = ds.DataStore.GetProperties(rec, (byte)archList[rc_i], dr, false);
                        mcl = pd?.Select(a => (PropertyDescEx)a).ToList();
                    }
                    else
                        mcl = ds.DataStore.GetProperties(Props, (byte)archList[rc_i], rec, dr, false);
                    mcl = mcl?.Where(a => a.GetReturnType() == typeof(float[])).ToList();
                    if (mcl == null || mcl.Count == 0)
                    {
                        completed += rc.Count;
                        rc.Dispose();
                        continue;
                    }
                    PropertyDescEx t_prop = null;
                    PropertyDescEx enable_prop = null;
                    PropertyDescEx rate_prop = null;
                    var channelCount = mcl.Count;
                    // vf holds this row's sample array for each channel; vd is reused to carry one
                    // record across the channels.
                    var vf = new float[channelCount][];
                    ushort skip;
                    float Fs;
                    var vd = new double[channelCount];
                    // actRate is the rate of the current rate segment. recordIndex counts the
                    // records in the open .dat and is pre-incremented, so the first record is 1.
                    float actRate = 0;
                    uint recordIndex = 0;
                    // Set true when the row type lacks a DateTime "Time_Time of event_C" or a
                    // float "Sample Rate_C" property; rows of such a type count toward progress
                    // but are not written.
                    var directoryExists = false;
                    DateTime rc_at;
                    var sampleRates = new List<SampleRate>();
                    foreach (UniArchiveBase rc_el in rc)
                    {
                        var ty = rc_el.GetType();
                        // The property lookups are cached per row type and redone only when the
                        // type changes. Skip_C is optional and is used only when it returns
                        // ushort.
                        if (ty != rc_type)
                        {
                            t_prop = PropertyDescEx.GetByName2("Time_Time of event_C", ty);
                            rate_prop = PropertyDescEx.GetByName2("Sample Rate_C", ty);
                            enable_prop = PropertyDescEx.GetByName2("Skip_C", ty);
                            if (enable_prop != null && enable_prop.GetReturnType() != typeof(ushort))
                                enable_prop = null;
                            directoryExists = t_prop == null || t_prop.GetReturnType() != typeof(DateTime) || rate_prop == null || rate_prop.GetReturnType() != typeof(float);
                            rc_type = ty;
                        }
                        completed++;
                        if (directoryExists)
                            continue;
                        resultRange += rc_el.GetDateRange();
                        ets_time = (DateTime)t_prop.GetValue(rc_el);
                        Fs = (float)rate_prop.GetValue(rc_el);
                        // skip is the number of leading samples dropped from every channel of this
                        // row.
                        skip = enable_prop == null ? (ushort)0 : (ushort)enable_prop.GetValue(rc_el);
                        rc_at = rc_el.Time;
                        // A new pair starts when the event time differs from the open pair's, or
                        // when the row time has reached the next configuration boundary. Rows that
                        // share an event time and fall within one stretch are appended to the same
                        // .dat.
                        if (time != ets_time || (rc_at >= nextConfigUpgrade && rc_at != DateTime.MaxValue))
                        {
                            // Advances past every boundary at or before the row time, so a row
                            // that jumps several configurations lands on the right Fnom.
                            while (rc_at >= nextConfigUpgrade)
                            {
                                confID++;
                                nextConfigUpgrade = cfg[confID].NextCfg;
                            }
                            Fnom = cfg[confID].Fnom;

                            //save old data/config
                            if (schema != null)
                            {
                                // The .cfg is written only when its pair closes, because the
                                // sample-rate segments and the final record count are known only
                                // then. It is named with the same fileTime as its .dat.
                                var tFile = filename + "_" + fileTime.ToString("yyyy_MM_dd-HH_mm_ss_fff") + ".cfg";
                                if (ENVIS.Facade.Export.ExistFile(ref tFile, parentForm, ref Auto))
                                    return null;
                                //save file
                                if (!Directory.Exists(directory))
                                    Directory.CreateDirectory(directory);

                                // Closes the last rate segment at the number of records written so
                                // far.
                                if (recordIndex != 0)
                                    sampleRates.Add(new SampleRate() { Rate = actRate, EndSample = (int)recordIndex });

                                schema.SampleRates = sampleRates.ToArray();
                                File.WriteAllText(tFile, schema.FileImage);
                                sampleRates = new List<SampleRate>();
                            }
                            // Pushes the text buffered in the writer into binaryFS before that
                            // stream is disposed just below.
                            if (asciiFS != null)
                            {
                                //sync file
                                asciiFS.Flush();
                            }
                            if (binaryFS != null)
                            {
                                //close file
                                binaryFS.Dispose();
                            }
                            //create new data/config
                            schema = Writer.CreateSchema(new List<GSF.COMTRADE.ChannelMetadata>(), rec.ToString(), rec.identifyDB.DeviceNo.ToString(), rc_at, 0, 1999, ft, 1, 0, Fnom, false);
                            // COMTRADE trigger time is stored in UTC, taken from the row's event
                            // time.
                            schema.TriggerTime = new Timestamp() { Value = ets_time.ToUniversalTime() };

                            // One channel for each property, with identity scaling (multiplier 1,
                            // adder 0) and zero limits; indices start at 0 here.
                            var channels = new AnalogChannel[channelCount];
                            for (int c_i = 0; c_i < channelCount; c_i++)
                            {
                                var prop = mcl[c_i];
                                channels[c_i] = new AnalogChannel(1999, false) { Name = prop.GetUserName(false, false), Units = prop.QuantityAtribute.unit, MinValue = 0, MaxValue = 0, Multiplier = 1, Adder = 0, Index = c_i };
                            }

                            schema.AnalogChannels = channels;

                            fileTime = time == ets_time ? rc_at : ets_time;
                            var tFileName = filename + "_" + fileTime.ToString("yyyy_MM_dd-HH_mm_ss_fff") + ".dat";
                            if (ENVIS.Facade.Export.ExistFile(ref tFileName, parentForm, ref Auto))
                                return null;

                            //save file
                            if (!Directory.Exists(directory))
                                Directory.CreateDirectory(directory);

                            // FileMode.Create replaces any existing file of that name.
                            binaryFS = new FileStream(tFileName, FileMode.Create);
                            if (ft == FileType.Ascii)
                                asciiFS = new StreamWriter(binaryFS);
                            time = ets_time;

                            // The record count restarts for the new file, while actRate carries
                            // over from the previous pair.
                            recordIndex = 0;
                        }

                        // A rate change inside a pair ends the previous segment. Example: after
                        // 512 records at 10000 Hz, a row at 5000 Hz adds {10000, EndSample 512}.
                        // On the first row recordIndex is 0, so no entry is added.
                        if (Fs != actRate)
                        {
                            if (recordIndex != 0)
                                sampleRates.Add(new SampleRate() { Rate = actRate, EndSample = (int)recordIndex });
                            actRate = Fs;
                        }

                        // Every channel is padded with NaN to the longest array in the row, and a
                        // missing array becomes all NaN, so each record has a value for every
                        // channel.
                        var maxSize = 0;
                        for (int sc_i = 0; sc_i < channelCount; sc_i++)
                        {
                            var sc_c = mcl[sc_i].GetValue(rc_el) as float[];
                            if (sc_c != null && sc_c.Length > maxSize)
                                maxSize = sc_c.Length;
                            vf[sc_i] = sc_c;
                        }
                        for (int sc_i = 0; sc_i < channelCount; sc_i++)
                        {
                            IncreaseSize(ref vf[sc_i], maxSize);
                        }


                        // Each file type writes its records in its own layout.
                        if (ft == FileType.Ascii)
                        {
                            // Each sample's time is the row time plus sc_j/Fs seconds in ticks
                            // (10^7 per second). Example: Fs=10000 and sc_j=25 give 0.0025 s =
                            // 25000 ticks. Skipped samples keep their offset, and a skip of at
                            // least maxSize writes nothing.
                            for (int sc_j = skip; sc_j < maxSize; sc_j++)
                            {
                                for (int sc_i = 0; sc_i < channelCount; sc_i++)
                                {
                                    vd[sc_i] = vf[sc_i][sc_j];
                                }

                                Writer.WriteNextRecordAscii(asciiFS, schema, rc_at.AddTicks((long)(sc_j / Fs * 10000000)), vd, ++recordIndex, false, 0);
                            }
                        }
                        else if (ft == FileType.Float32)
                        {
                            for (int sc_j = skip; sc_j < maxSize; sc_j++)
                            {
                                for (int sc_i = 0; sc_i < channelCount; sc_i++)
                                {
                                    vd[sc_i] = vf[sc_i][sc_j];
                                }

                                // Float32 stores the values as they are, one record per sample
                                // index.
                                Writer.WriteNextRecordFloat32(binaryFS, schema, rc_at.AddTicks((long)(sc_j / Fs * 10000000)), vd, ++recordIndex, false, 0);
                            }
                        }
                        else if (ft == FileType.Binary || ft == FileType.Binary32)
                        {
                            for (int sc_j = skip; sc_j < maxSize; sc_j++)
                            {
                                for (int sc_i = 0; sc_i < channelCount; sc_i++)
                                {
                                    vd[sc_i] = vf[sc_i][sc_j];
                                }

                                // Binary uses 16-bit samples and Binary32 uses 32-bit samples;
                                // both write one record per sample index.
                                if (ft == FileType.Binary)
                                    Writer.WriteNextRecordBinary(binaryFS, schema, rc_at.AddTicks((long)(sc_j / Fs * 10000000)), vd, ++recordIndex, false, 0);
                                else
                                    Writer.WriteNextRecordBinary32(binaryFS, schema, rc_at.AddTicks((long)(sc_j / Fs * 10000000)), vd, ++recordIndex, false, 0);
                            }
                        }
                        if (OM != null)
                        {
                            // Cancelling stops only this archive's row loop; its open pair is
                            // still closed below, and the next archives are still processed.
                            if ((DateTime.Now - reportTime).TotalMilliseconds > 200d)
                            {
                                ps.OperationsCompleted = completed;
                                OM.ReportProgress(ps, null);
                                reportTime = DateTime.Now;
                                if (OM.isCanceling)
                                    break;
                            }
                        }
                    }
                    // The last open pair is closed after each archive's rows, and time is reset
                    // below, so a pair never spans two archives.
                    if (schema != null)
                    {
                        //save old data/config
                        var tFile = filename + "_" + fileTime.ToString("yyyy_MM_dd-HH_mm_ss_fff") + ".cfg";
                        if (ENVIS.Facade.Export.ExistFile(ref tFile, parentForm, ref Auto))
                            return null;
                        //save file
                        if (!Directory.Exists(directory))
                            Directory.CreateDirectory(directory);

                        if (recordIndex != 0)
                            sampleRates.Add(new SampleRate() { Rate = actRate, EndSample = (int)recordIndex });
                        schema.SampleRates = sampleRates.ToArray();
                        File.WriteAllText(tFile, schema.FileImage);
                    }
                    if (asciiFS != null)
                    {
                        //sync file
                        asciiFS.Flush();
                    }
                    if (binaryFS != null)
                    {
                        //close file
                        binaryFS.Dispose();
                        // Clearing the reference keeps the finally block from closing this stream
                        // again.
                        binaryFS = null;
                    }
                    schema = null;
                    asciiFS = null;
                    time = DateTime.MinValue;
                }

                ps.OperationsCompleted = completed;
                OM?.ReportProgress(ps, null);
                return resultRange;
            }
            finally
            {
                // Restores the culture, releases every collection still held, and, only for a
                // session created here, rolls back the transaction this flag marks as started and
                // disposes the session.
                Thread.CurrentThread.CurrentCulture = lastCI;
                if (rcl != null)
                    for (int i = 0; i < rcl.Count; i++)
                        if (rcl[i] != null)
                            rcl[i].Dispose();
                if (session == null && st != null)
                {
                    if (transactionStarted)
                    {
                        ds.DataStore.RollBackTransactionG(st as Session);
                        transactionStarted = false;
                    }
                    st.Dispose();
                }
                // Closes a data stream left open by an exception or an early return.
                if (binaryFS != null)
                    binaryFS.Close();
            }
        }

        /// <summary>
        /// Pads with NaN up to newSize and never shrinks. Example: [1,2] with newSize 4 becomes
        /// [1,2,NaN,NaN]; null with newSize 3 becomes three NaNs.
        /// </summary>
        void IncreaseSize(ref float[] array, int newSize)
        {
            if (array == null)
            {
                array = Enumerable.Repeat(float.NaN, newSize).ToArray();
            }
            else
            {
                var oldSize = array.Length;
                if (oldSize < newSize)
                {
                    Array.Resize(ref array, newSize);
                    for (int i = oldSize; i < newSize; i++)
                    {
                        array[i] = float.NaN;
                    }
                }
            }
        }

        /// <summary>
        /// Without a form, returns defaultRes and shows nothing. Otherwise the box runs on the
        /// form's UI thread through Invoke, which waits for it to close, and its answer is
        /// returned.
        /// </summary>
        public static DialogResult ShowMessage(Form frm, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, DialogResult defaultRes)
        {
            if (frm == null)
                return defaultRes;
            DialogResult dr = DialogResult.None;
            frm.Invoke(new MethodInvoker(() =>
            {
                dr = AdvancedMessageBox.Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
            }));
            return dr;
        }

        /// <summary>
        /// Writes fileName + ".dat" only, from preloaded lists, using the 16-bit binary record
        /// writer and scaling from AnalogCh.GetChannel with channel indices starting at 1. times
        /// must be non-empty, and every data list must hold at least times.Count values. Record
        /// numbers start at 0.
        /// </summary>
        private void WriteCOMTRADE(string fileName, SmpMeasNameDB rec, List<DateTime> times, DateTime triggerTime, List<AnalogCh> data, FileType ft, double nomF)
        {
            int c_len = times.Count;
            var first = times[0];
            var channelsMetadata = new List<ChannelMetadata>();

            Schema schema = Writer.CreateSchema(channelsMetadata, rec.ToString(), rec.identifyDB.DeviceNo.ToString(), first, c_len, 1999, ft, 1, 0, nomF, false);
            schema.TriggerTime = new Timestamp() { Value = triggerTime };
            int c = data.Count;
            var an_channel = new AnalogChannel[c];
            for (int i = 0; i < c; i++)
                an_channel[i] = data[i].GetChannel(ft, i + 1);
            schema.AnalogChannels = an_channel;
            double[] recordData = new double[c];
            using (FileStream outputData = new FileStream(fileName + ".dat", FileMode.Create))
            {
                for (int j = 0; j < c_len; j++)
                {
                    for (int i = 0; i < c; i++)
                    {
                        recordData[i] = data[i].data[j];
                    }
                    Writer.WriteNextRecordBinary(outputData, schema, times[j], recordData, (uint)j, false, 0);
                }
            }
        }

        /// <summary>
        /// Record j combines times[j] with the j-th value of every channel; each data list must be
        /// at least as long as times. The same layout is used by the three helpers below.
        /// </summary>
        private void WriteBinaryFile(string fileName, Schema schema, List<DateTime> times, List<AnalogCh> data)
        {
            int c_len = times.Count;
            int c = data.Count;
            double[] dt = new double[c];
            using (FileStream outputData = new FileStream(fileName, FileMode.Create))
            {
                for (int j = 0; j < c_len; j++)
                {
                    for (int i = 0; i < c; i++)
                    {
                        dt[i] = data[i].data[j];
                    }
                    Writer.WriteNextRecordBinary(outputData, schema, times[j], dt, (uint)j, false, 0);
                }
            }
        }

        /// <summary>
        /// Same layout as WriteBinaryFile, but with 32-bit binary records.
        /// </summary>
        private void WriteBinary32File(string fileName, Schema schema, List<DateTime> times, List<AnalogCh> data)
        {
            int c_len = times.Count;
            int c = data.Count;
            double[] dt = new double[c];
            using (FileStream outputData = new FileStream(fileName, FileMode.Create))
            {
                for (int j = 0; j < c_len; j++)
                {
                    for (int i = 0; i < c; i++)
                    {
                        dt[i] = data[i].data[j];
                    }
                    Writer.WriteNextRecordBinary32(outputData, schema, times[j], dt, (uint)j, false, 0);
                }
            }
        }

        /// <summary>
        /// Same layout as WriteBinaryFile, but with 32-bit float records.
        /// </summary>
        private void WriteFloat(string fileName, Schema schema, List<DateTime> times, List<AnalogCh> data)
        {
            int c_len = times.Count;
            int c = data.Count;
            double[] dt = new double[c];
            using (FileStream outputData = new FileStream(fileName, FileMode.Create))
            {
                for (int j = 0; j < c_len; j++)
                {
                    for (int i = 0; i < c; i++)
                    {
                        dt[i] = data[i].data[j];
                    }
                    Writer.WriteNextRecordFloat32(outputData, schema, times[j], dt, (uint)j, false, 0);
                }
            }
        }

        /// <summary>
        /// The writer is flushed before the using block closes the stream, since the writer itself
        /// is never disposed.
        /// </summary>
        private void WriteASCIIFile(string fileName, Schema schema, List<DateTime> times, List<AnalogCh> data)
        {
            int c_len = times.Count;
            int c = data.Count;
            double[] dt = new double[c];
            using (FileStream outputData = new FileStream(fileName, FileMode.Create))
            {
                var outputWriter = new StreamWriter(outputData);
                for (int j = 0; j < c_len; j++)
                {
                    for (int i = 0; i < c; i++)
                    {
                        dt[i] = data[i].data[j];
                    }
                    Writer.WriteNextRecordAscii(outputWriter, schema, times[j], dt, (uint)j, false, 0);
                }
                outputWriter.Flush();
            }
        }


        /// <summary>
        /// Holds the chosen COMTRADE file type, which is persisted as an int under Export\COMTRADE
        /// in the registry.
        /// </summary>
        public class COMTRADESetting : IExportSetting
        {
            public FileType FileType;

            /// <summary>
            /// Leaves FileType at the enum's default value without reading the registry.
            /// </summary>
            public COMTRADESetting()
            {

            }

            public COMTRADESetting(bool readFromReg)
            {
                if (readFromReg)
                    LoadReg();
            }

			/// <summary>
			/// Equal only to another COMTRADESetting with the same FileType.
			/// </summary>
			public bool Compare(object obj)
			{
                var c = obj as COMTRADESetting;
				if (c == null)
					return false;
				if (FileType != c.FileType)
					return false;
				return true;
			}

            /// <summary>
            /// The current FileType is used as the fallback when the registry has no value. Stored
            /// values outside 0..3 become Ascii; for example, a stored 7 loads as Ascii.
            /// </summary>
            public void LoadReg()
            {
                const string regBase = @"Export\COMTRADE";
                var ft = RegENVIS.Read(regBase, "FileType", (int)FileType);
                this.FileType = (ft >= 0 && ft <= 3) ? (FileType)ft : FileType.Ascii;
            }

            public void SaveReg()
            {
                const string regBase = @"Export\COMTRADE";
                RegENVIS.writeInt(regBase, "FileType", (int)this.FileType);
            }
        }
    }
}
