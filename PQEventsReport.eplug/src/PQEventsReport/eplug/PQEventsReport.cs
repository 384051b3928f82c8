/*
 * Builds a voltage-event subreport for a set of measurement records over a date range. It walks
 * the range one report interval at a time, and for each record it reads PQ event rows.
 * Universal-archive rows are first turned into SmpArchivePQEventDB items by Convert. It then
 * counts the events and sums their durations per selected type and phase, and fills dip and swell
 * classification tables that AddDISDipTable prints. The options come from SettingPanel and are
 * stored in the shared setting field for each record; AddSetting reads that field, so it only runs
 * after the field has been set. The first record that has events adds the heading, the interval
 * table and the limits, which are built from pqset; EventSum holds the running counts and
 * durations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.XtraReports.UI;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Structures;
using ReportInterval = QUADETOR.Structures.ReportInterval;
using QUADETOR.Types;
using Resources;
using QUADETOR.GUILib.TT.Reports;
using System.Drawing;
using QUADETOR.Structures.SMP;
using DevExpress.XtraPrinting;
using System.Reflection;
using DevExpress.Utils;

namespace PQEventsReport.eplug
{
	/// <summary>
	/// Report napěťových událostí na základě znormalizovaných tabulek dle IEC 61000-4-30 PQ380.
	/// </summary>
	[PluginID(513), PluginDesc("Voltage Events Report", "Create report with Voltage Events"),
	PluginDesc("cs", "Report napěťových událostí", "Vytvaří protokoly z napěťových událostí"),
	PluginDesc("de", "Voltage Events Report", "Report der Spannungsereignisse.")]
    public class PQEventsReport : IReportPlugin
    {
        /// <summary>
        /// Created lazily by the SettingPanel property and then kept for the life of this plugin
        /// object.
        /// </summary>
        private SettingPanel settingPanel = null;

        /// <summary>
        /// Assigned inside CreateReport for each record and read later by AddSetting, which has no
        /// parameter for it.
        /// </summary>
        private Setting setting;

		/// <summary>
		/// Panel dole pro nastaveni reportu
		/// </summary>
		public ReportPage SettingPanel
        {
            get
            {
                // Only the first access creates the panel, so later reads return the same controls
                // and the values entered on them.
                return settingPanel = (settingPanel ?? new SettingPanel());
            }
        }

        /// <summary>
        /// Holds the dip, swell, interruption and hysteresis limits of one record, merged over all
        /// its configurations; float.MaxValue marks a limit that differed between them, and GetVal
        /// prints that as mixed.
        /// </summary>
        public class pqset
        {
	        /// <summary>
	        /// limit pro pokles napětí
	        /// </summary>
	        public float dipLimit;

	        /// <summary>
	        /// limit pro vzestup napětí
	        /// </summary>
	        public float swellLimit;

	        /// <summary>
	        /// limit pro vypadek
	        /// </summary>
	        public float powerFailLimit;

	        /// <summary>
	        /// hystereze
	        /// </summary>
	        public float hysteresis;

	        /// <summary>
	        /// Set only by the Get methods; AddToReport uses its RecordAndObject as the caption
	        /// when none is passed in.
	        /// </summary>
	        private SmpMeasNameDB record;

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="pcfg"></param>
            public pqset(SmpPQSettingsDB pcfg)
			{
				// The stored values are divided by 100, so a stored 9000 becomes 90, which GetVal
				// prints as "90%".
				this.dipLimit = pcfg.dipLimit / 100.0f;
				this.swellLimit = pcfg.swellLimit / 100.0f;
				this.powerFailLimit = pcfg.powerFailLimit / 100.0f;
				this.hysteresis = pcfg.hysteresis / 100.0f;
			}

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="cfg"></param>
            public pqset(UniConfig cfg)
            {
                // Reads the limits from the PowerQuality section of a universal configuration; the
                // values are used as stored, without the division by 100, and any missing key
                // gives 0.
                var univ = new UniversalConfigs();
                univ.SetConfigDescription(new ByteArray(cfg.Description.Data));
                univ.SetConfigData(new ByteArray(cfg.Data.Data));
                var ic = univ.GetConfIC("PowerQuality");
                float VoltageEventsPreU = univ.GetValue<float>(ic, "VEpre", 0);
                float VoltageEventsPodU = univ.GetValue<float>(ic, "VEpod", 0);
                float VoltageEventsVypU = univ.GetValue<float>(ic, "VEv", 0);
                float VoltageEventsUhyst = univ.GetValue<float>(ic, "VEh", 0);
                this.dipLimit = VoltageEventsPodU;
                this.swellLimit = VoltageEventsPreU;
                this.powerFailLimit = VoltageEventsVypU;
                this.hysteresis = VoltageEventsUhyst;
            }

            /// <summary>
            /// Sloučí novou konfigurace a vymaže nesouhlasné prvky
            /// </summary>
            /// <param name="pcfg"></param>
            void Add(pqset pcfg)
			{
				// Each limit that differs is replaced by float.MaxValue; any later value other
				// than float.MaxValue also differs, so the mixed mark stays through further
				// merges.
				if (pcfg.dipLimit != this.dipLimit)
					this.dipLimit = float.MaxValue;
				if (pcfg.swellLimit != this.swellLimit)
					this.swellLimit = float.MaxValue;
				if (pcfg.powerFailLimit != this.powerFailLimit)
					this.powerFailLimit = float.MaxValue;
				if (pcfg.hysteresis != this.hysteresis)
					this.hysteresis = float.MaxValue;
			}

			/// <summary>
			/// Funkce vytvoří pole nastavní pro všechny konfigurace
			/// </summary>
			/// <param name="confs"></param>
			/// <param name="record"></param>
			/// <returns></returns>
			public static pqset Get(QuadetorStructure[] confs, SmpMeasNameDB record)
			{
				// Only SmpConfigsDB entries that have a pqSetting take part; other entries are
				// skipped, and null input or no qualifying entry returns null.
				pqset ret = null;
				if (confs == null)
					return null;
				foreach (var o in confs)
				{
					var conf = o as SmpConfigsDB;

					if (conf != null)
					{
						var pcfg = conf.pqSetting;
						if (pcfg == null)
							continue;
						if (ret == null)
						{
                            ret = new pqset(pcfg);
						}
						else
						{
							ret.Add(new pqset(pcfg));
						}
					}
				}
                // The record is attached only when at least one configuration was found, because a
                // null result has nowhere to hold it.
                if (ret != null)
                    ret.record = record;
                return ret;
            }

            /// <summary>
            /// Funkce vytvoří pole nastavní pro všechny konfigurace
            /// </summary>
            /// <param name="confs"></param>
            /// <param name="record"></param>
            /// <returns></returns>
            public static pqset Get(IList<UniConfig> confs, SmpMeasNameDB record)
            {
                // Every UniConfig in the list is merged; a null or empty list returns null.
                pqset ret = null;
                if (confs == null)
                    return null;
                foreach (var conf in confs)
                {
                    if (ret == null)
                    {
                        ret = new pqset(conf);
                    }
                    else
                    {
                        ret.Add(new pqset(conf));
                    }
                }
                if (ret != null)
                    ret.record = record;
                return ret;
            }


            /// <summary>
            /// Funkce otestuje souhlas hodnot. Pokud parametrs jsou null tak vrací true
            /// </summary>
            /// <param name="a"></param>
            /// <param name="testdip"></param>
            /// <param name="testSwell"></param>
            /// <param name="testFail"></param>
            /// <returns></returns>
            public bool isSame(pqset a, bool testdip, bool testSwell, bool testFail)
			{
				if (a == null)
					return true;
				if (testdip)
					if (this.dipLimit != a.dipLimit)
						return false;
				if (testSwell)
					if (this.swellLimit != a.swellLimit)
						return false;
				if (testFail)
					if (this.powerFailLimit != a.powerFailLimit)
						return false;
				// Hysteresis is compared whatever the flags say, because AddToReport prints it in
				// every case.
				if (this.hysteresis != a.hysteresis)
					return false;
				return true;
			}

			/// <summary>
			/// Funkce prida produ limitů do reportu
			/// </summary>
			/// <param name="caption"></param>
			/// <param name="rb"></param>
			/// <param name="report"></param>
			/// <param name="y"></param>
			/// <param name="testdip"></param>
			/// <param name="testSwell"></param>
			/// <param name="testFail"></param>
			public void AddToReport(string caption, ReportBlok rb, XtraReport_TT report, ref float y, bool testdip, bool testSwell, bool testFail)
			{
				// Rows are the caption, the hysteresis and one per enabled limit; for example, dip
				// and interruption enabled give x = 3 + 1 = 4: caption, dip, interruption,
				// hysteresis.
				int x = testdip ? 3 : 2;
				if (testSwell)
					x++;
				if (testFail)
					x++;
				Report_UT ut = new Report_UT(x, 2, 450.0f, true, 1.0f, Report_UT.HeaderColor, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, 1, 2);
				// Row 0 holds the caption, so limit rows start at index 1 and j moves down by one
				// for each row written.
				int j = 1;
				ut.MergeCells(0, 0, 1);
				// With no caption, the record's RecordAndObject is used; record is filled only
				// through Get.
				if (caption == null)
					caption = record.RecordAndObject;
				ut.SetText(0, caption);
				if (testdip)
				{
					ut.SetText(j++, GlobalTR.DipSagThreshold, GetVal(dipLimit));
				}
				if (testSwell)
				{
					ut.SetText(j++, GlobalTR.SwellThreshold, GetVal(swellLimit));
				}
				if (testFail)
				{
					ut.SetText(j++, GlobalTR.InterruptionThreshold, GetVal(powerFailLimit));
				}
				ut.SetText(j++, GlobalTR.Hysteresis, GetVal(hysteresis));
				// The table is placed at x 100 at the current y, and y moves past its height plus
				// a 5-unit gap so the next block starts below it.
				ut.Table.LocationF = new PointF(100.0f, y);
				rb.Add(ut.Table);
				y += ut.Table.HeightF + 5;
				rb.AddToReport(report, y);
			}

            string GetVal(float val)
            {
                // float.MaxValue comes from Add and means the configurations disagree; any other
                // value is shown with at most two decimals, e.g. 90.5 gives "90.5%" and 10 gives
                // "10%".
                if (val == float.MaxValue)
                    return GlobalTR.MixedConfigs;
                return val.ToString("0.##") + "%";
            }
        }

        /// <summary>
        /// Převede záznamy univerzálního archivu na napěťové události
        /// </summary>
        /// <param name="col">vstupní sada</param>
        /// <param name="ds">zdroj dat</param>
        /// <param name="rec">vstupní záznam</param>
        /// <param name="tim">Čas záznamu</param>
        /// <param name="s">Session</param>
        /// <returns></returns>
        public XPBaseCollection Convert(XPBaseCollection col, IDataSource ds, SmpMeasNameDB rec, DateTime tim, Session s)
        {
            // The nominal voltage comes from the Install section of the configuration valid at
            // tim; it stays 230 when there is no configuration or no Unom key.
            var conf = ds.DataStore.GetConf(rec, tim, s);
            float Unom = 230;
            if (conf != null)
            {
                var univ = new UniversalConfigs();
                univ.SetConfigDescription(new ByteArray(conf.Description.Data));
                univ.SetConfigData(new ByteArray(conf.Data.Data));
                var ic = univ.GetConfIC("Install");
                Unom = univ.GetValue<float>(ic, "Unom", 230);

            }
            // One configuration object is shared by every item built below, carrying the nominal
            // voltage with MTN and MTNN set to 1.
            var confd = new SmpConfigsDB() { installConfig = new SmpInstallConfigDB { MTN = 1, MTNN = 1, NomU = Unom } };

            var ret = new XPCollection<SmpArchivePQEventDB>();
            ret.LoadingEnabled = false;
            // Reflection lookups are cached and repeated only when the row type changes, so a
            // collection of one row type looks the fields up just once.
            Type prev = null;
            FieldInfo fitem = null, ftype = null, fphase = null, fmax = null;
            foreach (UniArchiveBase item in col)
            {
                var itype = item.GetType();
                if (itype != prev)
                {
                    fphase = itype.GetField("Phase");
                    ftype = itype.GetField("Type");
                    fitem = itype.GetField("Time_Start Time");
                    prev = itype;
                    fmax = itype.GetField("Max");
                }
                byte Phase = (byte)fphase.GetValue(item);
                byte Type = (byte)ftype.GetValue(item);
                byte val;

                // Rows with Phase exactly 3 are dropped, and only types 0 to 5 are converted; any
                // other type leaves the switch without adding an item.
                if (Phase == 3)
                    continue;
                switch (Type)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:

                        // With bit 0x80 set, the low three bits act as a phase mask and one item
                        // is made per set bit; e.g. Phase 0x85 yields items for phases 1 and 3.
                        if ((Phase & 0x80) == 0x80)
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                if ((Phase & (1 << i)) == 0)
                                    continue;
                                var itm = new SmpArchivePQEventDB();
                                itm.phaseN = (byte)(i + 1);
                                itm.TimeN = (DateTime)fitem.GetValue(item);
                                // The start comes from the start-time field and the stop from the
                                // row's own Time, so Trvani later spans both.
                                itm.stopTimeN = item.Time;
                                itm.extreme = (float)fmax.GetValue(item);
                                itm.type = Type;
                                itm.conf = confd;
                                ret.Add(itm);
                            }
                            continue;
                        }
                        else
                        {
                            // Otherwise Phase is an index clamped to 3 and made 1-based: 0 gives
                            // 1, 2 gives 3, and values from 4 up give 4.
                            val = Phase;
                            if (val > 3)
                                val = 3;
                            val++;
                            var itm = new SmpArchivePQEventDB();
                            itm.phaseN = val;
                            itm.TimeN = (DateTime)fitem.GetValue(item);
                            itm.stopTimeN = item.Time;
                            itm.extreme = (float)fmax.GetValue(item);
                            itm.type = Type;
                            itm.conf = confd;
                            ret.Add(itm);
                        }

                        break;
                }
            }
            return ret;
        }
        /// <inheritdoc/>
        public XRSubreport CreateReport(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, IDisposable session, ReportInterval Interval, IOperationManager opManager)
        {
            // conf is true when the plugin is not licensed, and each summary table then gets the
            // non-licence overlay.
            bool conf = !new VerifyPluginLicense().isPluginLicensed(typeof(PQEventsReport));
            var y = 0.0f;
            var report = new XtraReport_TT(false, false);
            var xr = new XRSubreport();
            xr.ReportSource = report;
            bool mvConfUsed = false;
            XRLabel parBookMark = null;
            ReportBlok r = new ReportBlok(y);
            // The first interval starts at the interval boundary in local time; on each pass
            // AddInterval sets nextIntEnd from intstart, rows are read in UTC between them, and
            // the loop stops once an interval end reaches the range end.
            var intstart = Interval.GetStartOfInterval(range.DateMin.ToLocalTime());
            var intend = range.DateMax.ToLocalTime();
            DateTime nextIntEnd = intend;
            do
            {
                // Reset for each interval and set after the first record's labels, which changes
                // the last argument of CreateLabels for later records of the same interval.
                bool mvConfUserd = false;
                Interval.AddInterval(intstart, ref nextIntEnd);
                var startRecs = intstart.ToUniversalTime();
                var endRecs = nextIntEnd.ToUniversalTime();
                foreach (var u in records)
                {
                    var desc = ArchDescriptionDB.CreateArchiveDescription((byte)SmpArchiveTypes.PQEvent, u.identifyDB);
                    if (desc == null)
                        continue;
                    // Records with no rows in this interval produce no output; converted
                    // universal-archive rows are skipped again if none could be converted.
                    var col = ds.GetRows(u, desc, new DateRange(startRecs, endRecs), 0, session, false, false, true);
                    if (col.Count <= 0)
                        continue;
                    if (desc.archType == typeof(UniArchiveBase))
                    {
                        col = Convert(col, ds, u, endRecs, session as Session);
                        if (col.Count == 0)
                            continue;
                    }
                    // The panel is read for every record; a default Setting is used when it
                    // returns none, and a record is skipped before any output if no phase mode or
                    // no event type is selected.
                    setting = SettingPanel.setting as Setting;
                    if (setting == null)
                        setting = new Setting(null);
                    bool phase1 = setting.Phases1;
                    bool phase3 = setting.Phases3;
                    if (!phase1 && !phase3)
                        continue;

                    // Interval and MaxInterval are in milliseconds; a maximum above one day
                    // (86,400,000 ms) removes the upper limit.
                    TimeSpan minint = new TimeSpan(0, 0, 0, 0, setting.Interval);
                    TimeSpan maxint = setting.MaxInterval > 24 * 60 * 60 * 1000 ? TimeSpan.MaxValue : new TimeSpan(0, 0, 0, 0, setting.MaxInterval);
                    if ((setting.selEvents == null) || (setting.selEvents.Length == 0))
                        continue;
                    var lessEvents = setting.selEvents.Length;
                    // With Phases1 there are columns for phases 1 to 3 plus a three-phase column
                    // with phase 4; without it the single column gets phase 4.
                    var colCols = (phase1 ? 3 : 0) + 1;    // počet sloupečku pro rozuzlenění na fáze + sloupec pro 3PH

                    var events = new EventSum[lessEvents, colCols];
                    for (var pi = 0; pi < lessEvents; pi++)
                        for (int p = 0; p < colCols; p++)
                        {
                            events[pi, p] = new EventSum((byte)(colCols == 1 ? 4 : p + 1), setting.selEvents[pi]);
                        }

                    // Three-phase events are generated from the rows and appended, so they pass
                    // through the same counting loop.
                    if (phase3)
                        col.BaseAddRange(ModelFunc.Generate3PEvents(ref col));
                    int[,,] tab2 = new int[4, 5, 5],
                        tab3 = new int[4, 3, 2];
                    foreach (QuadetorStructure o in col)
                    {
                        var item = o as SmpArchivePQEventDB;
                        if (item != null)
                        {
                            var trv = item.Trvani;
                            var phaseN = item.phaseN;

                            // Phase numbers above 4 are folded into 4, the three-phase column.
                            if (phaseN > 4) phaseN = 4;

                            // Only events whose duration lies within the minimum and maximum are
                            // summed, and their duration is clipped to the interval, so an event
                            // crossing a boundary counts only its part inside.
                            if (trv >= minint && trv <= maxint)
                            {
                                var tstart = item.TimeN;
                                var tstop = item.stopTimeN;
                                if (tstart < startRecs)
                                    tstart = startRecs;
                                if (tstop > endRecs)
                                    tstop = endRecs;
                                foreach (var es in events)
                                {
                                    if (es.Type != item.type)
                                        continue;
                                    if (es.Phase != phaseN)
                                        continue;
                                    es.AddPqEvent(tstop - tstart);
                                }
                            }
                            // The classification tables use the full duration in ms and
                            // MinMaxProc, whatever the interval filter; phaseN becomes the index 0
                            // to 3, where 3 is three-phase.
                            var vol = item.MinMaxProc;
                            int t = (int)item.Trvani.TotalMilliseconds;
                            phaseN--;
                            if (phaseN > 3)
                                continue;
                            // Swells above 110 go in level 0 from 120 up and level 1 below;
                            // durations fall in 10–500, to 5000 or to 60000 ms, e.g. 115 for 800
                            // ms adds to tab3[p,1,1].
                            if (vol > 110)
                            {
                                int pcol;
                                if (vol >= 120)
                                    pcol = 0;
                                else
                                    pcol = 1;
                                if (t >= 10)
                                {
                                    if (t <= 500)
                                        tab3[phaseN, 0, pcol]++;
                                    else if (t <= 5000)
                                        tab3[phaseN, 1, pcol]++;
                                    else if (t <= 60000)
                                        tab3[phaseN, 2, pcol]++;

                                }
                            }
                            else
                                if (vol < 90)
                            {
                                // Dips below 90 are banded at 80, 70, 40 and 5; e.g. 65 for 300 ms
                                // gives level 2 and duration band 1, so tab2[p,1,2]. Values from
                                // 90 to 110 go in neither table, and durations under 10 ms or over
                                // 60000 ms are not counted.
                                int pcol;
                                if (vol >= 80)
                                    pcol = 0;
                                else if (vol >= 70)
                                    pcol = 1;
                                else if (vol >= 40)
                                    pcol = 2;
                                else if (vol >= 5)
                                    pcol = 3;
                                else pcol = 4;

                                if (t >= 10)
                                {
                                    if (t <= 200)
                                        tab2[phaseN, 0, pcol]++;
                                    else if (t <= 500)
                                        tab2[phaseN, 1, pcol]++;
                                    else if (t <= 1000)
                                        tab2[phaseN, 2, pcol]++;
                                    else if (t <= 5000)
                                        tab2[phaseN, 3, pcol]++;
                                    else if (t <= 60000)
                                        tab2[phaseN, 4, pcol]++;

                                }

                            }
                            // Cancelling stops the whole report and returns null instead of a
                            // partial subreport.
                            if (opManager != null) if (opManager.isCanceling) return null;
                        }
                    }
                    // Only the first record with events adds the heading, the interval table and
                    // the limits; the flag also selects the no-events label at the end.
                    if (!mvConfUsed)
                    {
                        mvConfUsed = true;
                        parBookMark = Report_UT.CreateLabel(GlobalTR.EvaluationOfRecordedVoltageEvents, TextAlignment.MiddleCenter, ref y);
                        r.AddLabelBM(parBookMark, null);

                        Report_UT iu = new Report_UT(2, 2, 300, true, 1, Report_UT.HeaderColor, TextAlignment.MiddleLeft, 1, 2);
                        iu.SetText(0, GlobalTR.MinimumInterval, GlobalTR.MaximumInterval);
                        // Milliseconds are shown as seconds, e.g. 1500 gives "1.5s"; a maximum
                        // above one day is shown as ∞.
                        iu.SetText(1, (setting.Interval / 1000f).ToString() + "s", setting.MaxInterval > 24 * 60 * 60 * 1000 ? "∞" : (setting.MaxInterval / 1000f).ToString() + "s");
                        iu.Table.LocationF = new PointF(175, y);
                        r.Add(iu.Table);
                        y += iu.Table.HeightF + 5; ;

                        // AddSetting reads the setting field that was just assigned above.
                        AddSetting(records, range, ds, session, report, r, ref y);

                    }
                    r.Add(Report_UT.CreateLabels(u.MeasurementPath, intstart.ToString("F") + " - " + nextIntEnd.ToString("F"), ref y, parBookMark, !(Interval == ReportInterval.AllData || mvConfUserd)));
                    mvConfUserd = true;


                    // Without Phases3 the three-phase column is dropped from the printed table;
                    // Phases1 must be on here, so three phase columns remain.
                    if (!phase3)
                        colCols--;

                    // One header row, then a count row and a duration row for each event type, and
                    // two green total rows; one label column plus one per phase column.
                    Report_UT ut = new Report_UT(lessEvents * 2 + 3, colCols + 1);
                    ut.SetRowBackColor(lessEvents * 2 + 1, Color.FromArgb(215, 255, 215));
                    ut.SetRowBackColor(lessEvents * 2 + 2, Color.FromArgb(215, 255, 215));
                    ut.SetColumnWeight(0, 13 / 7.5f);
                    // The totals per column; their Type is never read.
                    EventSum[] summary = new EventSum[colCols];
                    for (int i = 0; i < colCols; i++)
                        summary[i] = new EventSum((byte)(i + 1), 255);
                    if (colCols >= 1)
                    {
                        byte type;
                        SmpArchivePQEventDB temp = new SmpArchivePQEventDB();

                        int pos = 1;
                        // Without Phases1 the array holds exactly the label and the three-phase
                        // header, matching the single column.
                        var emp = phase1 ? new string[] { GlobalTR.Phase + ":", "1.", "2.", "3.", "3p" } :
                        new string[] { GlobalTR.Phase + ":", "3p" };

                        ut.SetText(0, emp);
                        for (int i = 0; i < lessEvents; i++)
                        {
                            type = events[i, 0].Type;
                            temp.type = type;
                            // With single phases, type 5 is shown only from the three-phase
                            // column, as a merged count row and a duration row, and it adds to
                            // every total column.
                            if (phase1 && type == 5)
                            {
                                var es = events[i, 3];
                                ut.MergeCells(pos, 1, 10);
                                ut.SetText(pos, temp.EventTypeC, es.cnt.ToString());
                                ut.Table.Rows[pos].Cells[1].TextAlignment = TextAlignment.MiddleCenter;
                                pos++;

                                ut.MergeCells(pos, 1, 10);
                                ut.SetText(pos, "", QUADETORConvert.TimeSpanToString(es.ts));
                                ut.Table.Rows[pos].Cells[1].TextAlignment = TextAlignment.MiddleCenter;
                                pos++;
                                for (int j = 0; j < colCols; j++)
                                    summary[j].AddPqEvent(es);
                                continue;
                            }

                            // temp serves only to turn the type into its display name through
                            // EventTypeC.
                            emp[0] = temp.EventTypeC;
                            for (int j = 0; j < colCols; j++)
                            {
                                emp[j + 1] = events[i, j].cnt.ToString();
                            }
                            ut.SetText(pos, emp);
                            pos++;
                            // The second row of each type lists the summed durations under an
                            // empty label.
                            emp[0] = "";
                            for (int j = 0; j < colCols; j++)
                            {
                                var item = events[i, j];
                                emp[j + 1] = QUADETORConvert.TimeSpanToString(item.ts);
                                summary[j].AddPqEvent(item);
                            }
                            ut.SetText(pos, emp);
                            pos++;
                        }

                        emp[0] = GlobalTR.Total;
                        for (int i = 0; i < colCols; i++)
                        {
                            emp[i + 1] = summary[i].cnt.ToString();
                        }
                        ut.SetText(pos, emp);
                        pos++;
                        emp[0] = "";
                        for (int i = 0; i < colCols; i++)
                        {
                            emp[i + 1] = QUADETORConvert.TimeSpanToString(summary[i].ts);
                        }
                        ut.SetText(pos, emp);

                        ut.Table.LocationFloat = new PointFloat(0, y);
                        // The overlay is placed at the table's position and height, before y moves
                        // past the table.
                        if (conf)
                            r.Add(Report_UT.CreateNonLicenceText(y, (ut.Table.SizeF.Height)));
                        y += ut.Table.SizeF.Height + 8;
                        r.Add(ut.Table);
                        r.AddToReport(report, y);
                        // Classification tables come three-phase first (index 3), then phases 1 to
                        // 3 when Phases1 is set.
                        if (setting.Phases3)
                        {
                            AddDISDipTable(tab2, tab3, 3, r, ref y, parBookMark, report);

                        }
                        if (setting.Phases1)
                        {
                            AddDISDipTable(tab2, tab3, 0, r, ref y, parBookMark, report);
                            AddDISDipTable(tab2, tab3, 1, r, ref y, parBookMark, report);
                            AddDISDipTable(tab2, tab3, 2, r, ref y, parBookMark, report);
                        }

                    }

                }
                // The next interval starts where this one ended.
                intstart = nextIntEnd;
            }
            while (intstart < intend);

            // When no record produced events, a single label saying none were found replaces all
            // tables.
            if (!mvConfUsed)
            {
                parBookMark = Report_UT.CreateLabel(GlobalTR.EvaluationOfRecordedVoltageEvents + ": " + GlobalTR.NoEventsHaveBeenFound, TextAlignment.MiddleCenter, ref y);
                report.AddLabelBM(parBookMark);
            }
            return xr;
        }

        /// <summary>
        /// Prints the dip table from data and the swell table from data2 for one index, 0 to 2 for
        /// a single phase or 3 for three-phase, and moves y and flushes rb after each table.
        /// </summary>
        void AddDISDipTable(int[, ,] data, int[, ,] data2, int phase, ReportBlok rb, ref float y, XRLabel parBookMark, XtraReport_TT report)
        {
            string caption = string.Format(GlobalTR.Phase0, phase + 1);
            if (phase == 3)
                caption = GlobalTR.Num3Phase;
            // data is indexed [phase, duration band, residual band]; each row below takes one
            // residual band across the five duration bands.
            rb.Add(Report_UT.CreateLabel(GlobalTR.Table2ClassificationOfDipsAccordingToResidualVoltageAndDuration, TextAlignment.MiddleLeft, ref y));
            Report_UT r = new Report_UT(7, 6);
            r.SetRowBackColor(1, Report_UT.HeaderColor);
            r.MergeCells(0, 1, 5);
            for (int i = 0; i < 6; i++)
            {
                r.Table.Rows[1].Cells[i].TextAlignment = TextAlignment.MiddleCenter;
            }
            for (int i = 0; i < 7; i++)
            {
                r.Table.Rows[i].Cells[0].TextAlignment = TextAlignment.MiddleCenter;
            }
            r.SetColumnWeight(0, 13f / 6);
            r.SetText(0, GlobalTR.ResidualVoltage + " u[%]", GlobalTR.Duration + " t [ms]");
            r.SetText(1, caption, "10 ≤ t≤ 200", "200 < t ≤ 500", "500 < t ≤ 1000", "1000< t ≤5000", "5000<t≤60000");
            r.SetText(2, "90 > u ≥ 80", data[phase, 0, 0].ToString(), data[phase, 1, 0].ToString(), data[phase, 2, 0].ToString(), data[phase, 3, 0].ToString(), data[phase, 4, 0].ToString());
            r.SetText(3, "80 > u ≥ 70", data[phase, 0, 1].ToString(), data[phase, 1, 1].ToString(), data[phase, 2, 1].ToString(), data[phase, 3, 1].ToString(), data[phase, 4, 1].ToString());
            r.SetText(4, "70 > u ≥ 40", data[phase, 0, 2].ToString(), data[phase, 1, 2].ToString(), data[phase, 2, 2].ToString(), data[phase, 3, 2].ToString(), data[phase, 4, 2].ToString());
            r.SetText(5, "40 > u ≥ 5", data[phase, 0, 3].ToString(), data[phase, 1, 3].ToString(), data[phase, 2, 3].ToString(), data[phase, 3, 3].ToString(), data[phase, 4, 3].ToString());
            r.SetText(6, "5 > u", data[phase, 0, 4].ToString(), data[phase, 1, 4].ToString(), data[phase, 2, 4].ToString(), data[phase, 3, 4].ToString(), data[phase, 4, 4].ToString());

            r.Table.LocationFloat = new PointFloat(0, y);
            y += r.Table.SizeF.Height + 8;
            rb.Add(r.Table);
            rb.AddToReport(report, y);

            rb.Add(Report_UT.CreateLabel(GlobalTR.Table3ClassificationOfTemporaryVoltageSwellsAccordingToMaximumVoltageAndDuration, TextAlignment.MiddleLeft, ref y));
            // data2 is indexed [phase, duration band, level band] with three duration bands and
            // two levels.
            r = new Report_UT(4, 4);
            r.SetRowBackColor(1, Report_UT.HeaderColor);
            r.MergeCells(0, 1, 3);
            for (int i = 0; i < 4; i++)
            {
                r.Table.Rows[1].Cells[i].TextAlignment = TextAlignment.MiddleCenter;
            }
            for (int i = 0; i < 4; i++)
            {
                r.Table.Rows[i].Cells[0].TextAlignment = TextAlignment.MiddleCenter;
            }
            r.SetColumnWeight(0, 39f / 30);
            r.SetText(0, GlobalTR.TemporaryVoltageSwellU, GlobalTR.Duration + " t [ms]");
            r.SetText(1, caption, "10 ≤ t ≤ 500", "500 < t ≤ 5000", "5000<t≤60000");
            r.SetText(2, "u ≥ 120", data2[phase, 0, 0].ToString(), data2[phase, 1, 0].ToString(), data2[phase, 2, 0].ToString());
            r.SetText(3, "120 > u > 110", data2[phase, 0, 1].ToString(), data2[phase, 1, 1].ToString(), data2[phase, 2, 1].ToString());

            r.Table.LocationFloat = new PointFloat(0, y);
            y += r.Table.SizeF.Height + 8;
            rb.Add(r.Table);
            rb.AddToReport(report, y);
        }

        /// <summary>
        /// Adds the limits once per report: selected types 1, 2 and 3 enable the dip, swell and
        /// interruption rows, and nothing is printed if none is selected. Each record's limits over
        /// the whole range are merged from universal or legacy configurations. If all non-null sets
        /// match, one table captioned Limits is printed; otherwise there is one table per record,
        /// captioned with its RecordAndObject.
        /// </summary>
        void AddSetting(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, IDisposable session, XtraReport_TT report, ReportBlok rb, ref float y)
        {
            ArchDescriptionDB desc;
            var pqsets = new List<pqset>();
            pqset last = null;
            pqset curr;
            bool same = true;
            bool testdip = false, testswell = false, testFail = false;
            foreach (var item in setting.selEvents)
            {
                switch (item)
                {
                    case 1:
                        testdip = true;
                        break;
                    case 2:
                        testswell = true;
                        break;
                    case 3:
                        testFail = true;
                        break;
                }
            }
            if (!(testdip || testswell || testFail))
                return;
            foreach (var u in records)
            {
                if (u.identifyDB.IsUniArch)
                {
                    desc = ArchDescriptionDB.CreateArchiveDescription((byte)SmpArchiveTypes.PQEvent, u.identifyDB);
                    curr = pqset.Get(ds.DataStore.GetConfs(u, range, session as Session), u);
                }
                else
                {
                    desc = ArchDescriptionDB.CreateArchiveDescription((byte)SmpArchiveTypes.PQEvent, u.identifyDB);
                    curr = pqset.Get(ds.GetConfigs(u, desc, range, session), u);
                }
                // After the first mismatch same stays false and comparing stops; null sets are
                // left out of the comparison and skipped when printing.
                if (same && curr != null)
                {
                    if (last != null)
                    {
                        same = curr.isSame(last, testdip, testswell, testFail);
                    }
                    last = curr;
                }
                pqsets.Add(curr);
            }
            if (same)
            {
                if (last != null)
                {
                    last.AddToReport(GlobalTR.Limits, rb, report, ref y, testdip, testswell, testFail);
                }
            }
            else
            {
                foreach (var item in pqsets)
                {
                    if (item != null)
                        item.AddToReport((string)null, rb, report, ref y, testdip, testswell, testFail);
                }
            }
        }

        /// <summary>
        /// Running count and total duration for one phase and event type; one overload adds a
        /// single event, the other merges another EventSum's totals.
        /// </summary>
        private class EventSum
        {
            public int cnt;
            public TimeSpan ts;
            public byte Phase;
            public byte Type;
            public EventSum(byte Phase, byte Type)
            {
                this.Phase = Phase;
                this.Type = Type;
                this.cnt = 0;
                this.ts = TimeSpan.Zero;
            }
            public void AddPqEvent(TimeSpan ts)
            {
                cnt++;
                this.ts += ts;
            }
            public void AddPqEvent(EventSum es)
            {
                cnt += es.cnt;
                ts += es.ts;
            }
        }
    }

}
