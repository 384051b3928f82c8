using DevExpress.Xpo;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PQDif
{
    /// <summary>
    /// The PQDIF writer of the export: one record with its archives into one file (IEEE 1159.3).
    /// The file holds a container record, one data source record (the instrument and one
    /// channel definition per exported quantity of each archive), a monitor settings record and
    /// one observation record per archive with rows. Each quantity is a value-log channel with a
    /// time series (seconds from the observation start) and a value series; a quantity holding
    /// arrays (oscillograms) gives one waveform observation per row. Records are written
    /// uncompressed.
    /// </summary>
    public static class PQDif
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(PQDif));

        /// <summary>One exported quantity: its channel definition index and the property read per row.</summary>
        private class Channel
        {
            public PropertyDescEx Prop;
            public uint DefnIdx;
            public bool IsArray;
            public List<double> Times = new List<double>();
            public List<float> Values = new List<float>();
        }

        public static DateRange Export(string fileName, SmpArchiveTypes[] archList, string[] Props, DateRange dr, SmpArcConfig arc,
            SmpMeasNameDB record, IDataSource ds, IOperationManager OM, IDisposable session, ref bool transactionStarted,
            Form parentForm, ref EFileOperation Auto, bool createEmptyFiles, PQDifExport.PQDifSetting conf, bool firstArchOnly)
        {
            if (record == null)
                return null;
            if (archList == null || archList.Length == 0)
                archList = Props != null ? UniDataStore.GetArchsByNames(Props) : new PQDifExport().SupportedArchives;
            if (archList.Length == 0)
                return null;
            if (firstArchOnly)
                archList = new SmpArchiveTypes[] { archList[0] };

            IDisposable st = null;
            var rcl = new List<RowCollection>();
            try
            {
                uint totalCount = 0;
                var ps = new DownloadProgressSummary(totalCount, null);
                // A session passed in by the caller stays the caller's; one made here is rolled
                // back and disposed at the end.
                st = session ?? ds.NewSession();
                if (!transactionStarted)
                {
                    ds.DataStore.BeginTransactionG(st as Session);
                    transactionStarted = true;
                }
                foreach (var a in archList)
                {
                    var arrd = ArchDescriptionDB.CreateArchiveDescription((byte)a, record.identifyDB);
                    RowCollection rc = arrd == null ? null : ds.GetRows(record, arrd, dr, st, 0, false, false, true);
                    if (rc != null && rc.Count == 0)
                    {
                        rc.Dispose();
                        rc = null;
                    }
                    if (rc != null)
                    {
                        totalCount += (uint)rc.Count;
                        ps.OperationCount = totalCount;
                        OM?.ReportProgress(ps, null);
                    }
                    rcl.Add(rc);
                }

                if (totalCount == 0 && !createEmptyFiles)
                    return null;
                if (ENVIS.Facade.Export.ExistFile(ref fileName, parentForm, ref Auto))
                    return null;
                var directory = Path.GetDirectoryName(fileName);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                DateTime now = DateTime.UtcNow;
                var defns = new PQDifCollection(PQDifTags.ChannelDefns);
                var observations = new List<PQDifCollection>();
                DateRange resultRange = null;
                int completed = 0;
                for (int i = 0; i < archList.Length; i++)
                {
                    var rc = rcl[i];
                    if (rc == null)
                        continue;
                    var arch = archList[i];
                    List<PropertyDescEx> props = Props == null
                        ? ds.DataStore.GetProperties(record, (byte)arch, dr, false)?.Select(p => (PropertyDescEx)p).ToList()
                        : ds.DataStore.GetProperties(Props, (byte)arch, record, dr, false);
                    var channels = new List<Channel>();
                    foreach (var p in props ?? new List<PropertyDescEx>())
                    {
                        Type t = p.GetReturnType();
                        bool isArray = t == typeof(float[]) || t == typeof(double[]);
                        if (!isArray && !IsNumber(t))
                            continue;
                        var ch = new Channel { Prop = p, IsArray = isArray, DefnIdx = (uint)defns.Items.Count };
                        channels.Add(ch);
                        defns.Add(ChannelDefinition(p, arch, isArray));
                    }
                    var scalars = channels.Where(c => !c.IsArray).ToList();
                    var arrays = channels.Where(c => c.IsArray).ToList();
                    DateTime? start = null;
                    foreach (QuadetorStructure row in rc)
                    {
                        completed++;
                        DateRange rowRange = row.GetDateRange();
                        if (rowRange == null)
                            continue;
                        resultRange += rowRange;
                        DateTime time = rowRange.DateMin;
                        if (start == null)
                            start = time;
                        double offset = (time - start.Value).TotalSeconds;
                        foreach (var ch in scalars)
                        {
                            ch.Times.Add(offset);
                            ch.Values.Add(ToFloat(ch.Prop.GetValue(row)));
                        }
                        // Arrays (oscillograms) are one waveform observation per row: its samples
                        // over the row's sample rate.
                        if (arrays.Count > 0)
                            observations.Add(WaveObservation(arch, row, time, now, arrays));
                        if (OM != null && (completed & 0x3FF) == 0)
                        {
                            ps.OperationsCompleted = completed;
                            OM.ReportProgress(ps, null);
                            if (OM.isCanceling)
                                break;
                        }
                    }
                    if (start != null && scalars.Count > 0)
                        observations.Add(ValueLogObservation(arch.ToString(), start.Value, now, scalars));
                }

                using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
                using (var file = new PQDifFile(fs))
                {
                    file.WriteRecord(Container(Path.GetFileName(fileName), now, conf));
                    file.WriteRecord(DataSource(record, defns));
                    file.WriteRecord(MonitorSettings(resultRange == null ? now : resultRange.DateMin, defns.Items.Count));
                    foreach (var o in observations)
                        file.WriteRecord(o);
                }
                ps.OperationsCompleted = completed;
                OM?.ReportProgress(ps, null);
                return resultRange;
            }
            finally
            {
                foreach (var rc in rcl)
                    rc?.Dispose();
                // The export only reads, so a transaction begun on its own session is rolled back.
                if (session == null && st != null)
                {
                    if (transactionStarted)
                    {
                        ds.DataStore.RollBackTransactionG(st as Session);
                        transactionStarted = false;
                    }
                    st.Dispose();
                }
            }
        }

        private static bool IsNumber(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t == typeof(float) || t == typeof(double) || t == typeof(decimal) || t == typeof(int) || t == typeof(uint) ||
                t == typeof(short) || t == typeof(ushort) || t == typeof(byte) || t == typeof(sbyte) || t == typeof(long) || t == typeof(ulong);
        }

        /// <summary>A missing value is stored as NaN.</summary>
        private static float ToFloat(object v)
        {
            if (v == null)
                return float.NaN;
            try
            {
                return Convert.ToSingle(v);
            }
            catch (Exception)
            {
                return float.NaN;
            }
        }

        private static PQDifCollection Container(string name, DateTime now, PQDifExport.PQDifSetting conf)
        {
            var c = new PQDifCollection(PQDifTags.Container);
            // Format version 1.5, readable by 1.0 readers.
            c.AddUInts(PQDifTags.VersionInfo, 1, 5, 1, 0);
            c.AddText(PQDifTags.FileName, name);
            c.AddTime(PQDifTags.Creation, now);
            c.AddTime(PQDifTags.LastSaved, now);
            c.AddUInt(PQDifTags.TimesSaved, 1);
            c.AddText(PQDifTags.Application, "ENVIS");
            if (conf != null)
            {
                c.AddText(PQDifTags.Title, conf.Title);
                c.AddText(PQDifTags.Subject, conf.Subject);
                c.AddText(PQDifTags.Notes, conf.Notes);
            }
            c.AddUInt(PQDifTags.CompressionStyleID, PQDifTags.ID_COMP_STYLE_NONE);
            c.AddUInt(PQDifTags.CompressionAlgorithmID, PQDifTags.ID_COMP_ALG_NONE);
            return c;
        }

        private static PQDifCollection DataSource(SmpMeasNameDB record, PQDifCollection defns)
        {
            var c = new PQDifCollection(PQDifTags.RecDataSource);
            c.AddGuid(PQDifTags.DataSourceTypeID, PQDifTags.ID_DS_TYPE_MEASURE);
            c.AddGuid(PQDifTags.VendorID, PQDifTags.ID_VENDOR_NONE);
            c.AddText(PQDifTags.NameDS, record.ToString());
            if (record.identifyDB != null)
            {
                c.AddText(PQDifTags.SerialNumberDS, record.identifyDB.DeviceNo.ToString());
                c.AddText(PQDifTags.VersionDS, record.identifyDB.SoftwareVersion.ToString());
            }
            // Row times are kept in UTC and written as they are.
            c.AddText(PQDifTags.TimeZoneDS, "UTC");
            c.Add(defns);
            return c;
        }

        private static PQDifCollection MonitorSettings(DateTime effective, int channelCount)
        {
            var c = new PQDifCollection(PQDifTags.RecMonitorSettings);
            c.AddTime(PQDifTags.Effective, effective);
            c.AddTime(PQDifTags.TimeInstalled, effective);
            c.AddBool(PQDifTags.UseCalibration, false);
            c.AddBool(PQDifTags.UseTransducer, false);
            var arr = c.AddCollection(PQDifTags.ChannelSettingsArray);
            for (int i = 0; i < channelCount; i++)
                arr.AddCollection(PQDifTags.OneChannelSetting).AddUInt(PQDifTags.ChannelDefnIdx, (uint)i);
            return c;
        }

        private static PQDifCollection ChannelDefinition(PropertyDescEx p, SmpArchiveTypes arch, bool wave)
        {
            var qa = p.QuantityAtribute;
            string unit = qa?.unit ?? "";
            string name = p.GetUserName(false, false) ?? p.GetName();
            Quantity(unit, name, wave, out uint measured, out uint units, out Guid characteristic);

            var c = new PQDifCollection(PQDifTags.OneChannelDefn);
            c.AddText(PQDifTags.ChannelName, name);
            c.AddUInt(PQDifTags.PhaseID, Phase(qa));
            c.AddGuid(PQDifTags.QuantityTypeID, wave ? PQDifTags.ID_QT_WAVEFORM : PQDifTags.ID_QT_VALUELOG);
            c.AddUInt(PQDifTags.QuantityMeasuredID, measured);
            c.AddText(PQDifTags.QuantityName, p.GetName());
            c.AddText(PQDifTags.GroupName, arch.ToString());
            var series = c.AddCollection(PQDifTags.SeriesDefns);
            series.AddCollection(PQDifTags.OneSeriesDefn)
                .AddGuid(PQDifTags.ValueTypeID, PQDifTags.ID_SERIES_VALUE_TYPE_TIME)
                .AddUInt(PQDifTags.QuantityUnitsID, PQDifTags.ID_QU_SECONDS)
                .AddGuid(PQDifTags.QuantityCharacteristicID, QC.INSTANTANEOUS)
                .AddUInt(PQDifTags.StorageMethodID, PQDifTags.ID_SERIES_METHOD_VALUES);
            series.AddCollection(PQDifTags.OneSeriesDefn)
                .AddGuid(PQDifTags.ValueTypeID, PQDifTags.ID_SERIES_VALUE_TYPE_VAL)
                .AddUInt(PQDifTags.QuantityUnitsID, units)
                .AddGuid(PQDifTags.QuantityCharacteristicID, characteristic)
                .AddUInt(PQDifTags.StorageMethodID, PQDifTags.ID_SERIES_METHOD_VALUES);
            return c;
        }

        /// <summary>The measured quantity, units and characteristic of a quantity, from its unit and name.</summary>
        private static void Quantity(string unit, string name, bool wave, out uint measured, out uint units, out Guid characteristic)
        {
            string n = (name ?? "").ToUpperInvariant();
            measured = PQDifTags.ID_QM_NONE;
            units = PQDifTags.ID_QU_NONE;
            characteristic = wave ? QC.INSTANTANEOUS : QC.NONE;
            switch (unit)
            {
                case "V":
                    measured = PQDifTags.ID_QM_VOLTAGE; units = PQDifTags.ID_QU_VOLTS;
                    if (!wave) characteristic = QC.RMS;
                    break;
                case "A":
                    measured = PQDifTags.ID_QM_CURRENT; units = PQDifTags.ID_QU_AMPS;
                    if (!wave) characteristic = QC.RMS;
                    break;
                case "W":
                    measured = PQDifTags.ID_QM_POWER; units = PQDifTags.ID_QU_WATTS; characteristic = QC.P;
                    break;
                case "var":
                case "VAr":
                case "VAR":
                    measured = PQDifTags.ID_QM_POWER; units = PQDifTags.ID_QU_VARS; characteristic = QC.Q;
                    break;
                case "VA":
                    measured = PQDifTags.ID_QM_POWER; units = PQDifTags.ID_QU_VA; characteristic = QC.S;
                    break;
                case "Wh":
                    measured = PQDifTags.ID_QM_ENERGY; units = PQDifTags.ID_QU_WATTHOURS; characteristic = QC.P_INTG;
                    break;
                case "varh":
                case "VArh":
                    measured = PQDifTags.ID_QM_ENERGY; units = PQDifTags.ID_QU_VARHOURS; characteristic = QC.Q_INTG;
                    break;
                case "VAh":
                    measured = PQDifTags.ID_QM_ENERGY; units = PQDifTags.ID_QU_VAHOURS; characteristic = QC.S_INTG;
                    break;
                case "Hz":
                    measured = PQDifTags.ID_QM_VOLTAGE; units = PQDifTags.ID_QU_HERTZ; characteristic = QC.FREQUENCY;
                    break;
                case "°C":
                    measured = PQDifTags.ID_QM_TEMPERATURE; units = PQDifTags.ID_QU_CELCIUS; characteristic = QC.TEMPERATURE;
                    break;
                case "°":
                    units = PQDifTags.ID_QU_DEGREES;
                    break;
                case "%":
                    units = PQDifTags.ID_QU_PERCENT;
                    if (n.Contains("THD")) characteristic = QC.TOTAL_THD;
                    break;
                case "Ω":
                    units = PQDifTags.ID_QU_OHMS;
                    break;
            }
            if (n.Contains("PST"))
                characteristic = QC.FLKR_PST;
            else if (n.Contains("PLT"))
                characteristic = QC.FLKR_PLT;
            else if (n.StartsWith("PF") || n.StartsWith("COS"))
            {
                measured = PQDifTags.ID_QM_POWER;
                characteristic = QC.PF;
            }
        }

        private static uint Phase(QuantityDescriptAttribute qa)
        {
            if (qa == null || qa.userName == null)
                return PQDifTags.ID_PHASE_NONE;
            switch (qa.GetPhase(out _))
            {
                case EPhase.P1: return PQDifTags.ID_PHASE_AN;
                case EPhase.P2: return PQDifTags.ID_PHASE_BN;
                case EPhase.P3: return PQDifTags.ID_PHASE_CN;
                case EPhase.PN: return PQDifTags.ID_PHASE_NG;
                case EPhase.PLL12: return PQDifTags.ID_PHASE_AB;
                case EPhase.PLL23: return PQDifTags.ID_PHASE_BC;
                case EPhase.PLL31: return PQDifTags.ID_PHASE_CA;
                case EPhase.P3P: return PQDifTags.ID_PHASE_TOTAL;
                default: return PQDifTags.ID_PHASE_NONE;
            }
        }

        private static PQDifCollection Observation(string name, DateTime start, DateTime now, uint trigger)
        {
            var c = new PQDifCollection(PQDifTags.RecObservation);
            c.AddText(PQDifTags.ObservationName, name);
            c.AddTime(PQDifTags.TimeCreate, now);
            c.AddTime(PQDifTags.TimeStart, start);
            c.AddUInt(PQDifTags.TriggerMethodID, trigger);
            return c;
        }

        private static void AddChannelInstance(PQDifCollection instances, uint defnIdx, IList<double> times, IList<float> values)
        {
            var inst = instances.AddCollection(PQDifTags.OneChannelInst);
            inst.AddUInt(PQDifTags.ChannelDefnIdx, defnIdx);
            var series = inst.AddCollection(PQDifTags.SeriesInstances);
            series.AddCollection(PQDifTags.OneSeriesInstance).AddReal8s(PQDifTags.SeriesValues, times);
            series.AddCollection(PQDifTags.OneSeriesInstance).AddReal4s(PQDifTags.SeriesValues, values);
        }

        /// <summary>One archive's rows as a periodic value log.</summary>
        private static PQDifCollection ValueLogObservation(string name, DateTime start, DateTime now, List<Channel> channels)
        {
            var c = Observation(name, start, now, PQDifTags.ID_TRIGGER_METH_PERIODIC);
            var instances = c.AddCollection(PQDifTags.ChannelInstances);
            foreach (var ch in channels)
                AddChannelInstance(instances, ch.DefnIdx, ch.Times, ch.Values);
            return c;
        }

        /// <summary>
        /// One row holding sample arrays: its samples at the row's sample rate ("Sample Rate_C",
        /// as the COMTRADE export reads it); without a rate, the sample index stands for the time.
        /// </summary>
        private static PQDifCollection WaveObservation(SmpArchiveTypes arch, QuadetorStructure row, DateTime time, DateTime now, List<Channel> channels)
        {
            float fs = 0;
            var rate = PropertyDescEx.GetByName2("Sample Rate_C", row.GetType());
            if (rate != null && rate.GetReturnType() == typeof(float))
                fs = (float)rate.GetValue(row);
            var c = Observation(arch + " " + time.ToString("yyyy-MM-dd HH:mm:ss.fff"), time, now, PQDifTags.ID_TRIGGER_METH_NONE);
            var instances = c.AddCollection(PQDifTags.ChannelInstances);
            foreach (var ch in channels)
            {
                object v = ch.Prop.GetValue(row);
                float[] samples = v as float[] ?? (v as double[])?.Select(d => (float)d).ToArray() ?? new float[0];
                var times = new double[samples.Length];
                for (int i = 0; i < samples.Length; i++)
                    times[i] = fs > 0 ? i / (double)fs : i;
                AddChannelInstance(instances, ch.DefnIdx, times, samples);
            }
            return c;
        }
    }
}
