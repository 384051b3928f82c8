/*
 * Exports one measurement record from a universal archive into a single NeQual XML file. The
 * plugin class reads the record's maximum-value rows and event rows through the data source, then
 * streams XML to a UTF-8 file. `IdentifyNeQual` supplies the identification block, built from
 * registry-backed settings plus device data filled in for each export. `ExRow`/`ExRowP` turn
 * property-name patterns into per-phase XML elements for each interval row. The thread culture is
 * forced to en-US for the length of the export and restored in `finally`, together with the row
 * collections and any session the export opened itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Data;
using System.Threading;
using System.Globalization;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

using QUADETOR.Types;
using QUADETOR.GUILib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

using ENVIS.Model;
using ENVIS.Facade;

namespace NeQualExport.eplug
{
    /// <summary>
    /// Export plugin that writes one record's maximum and event archives as a NeQual `messreihe`
    /// document; each call to `Export` writes one file.
    /// </summary>
    [PluginID(1539)]
    [PluginDesc("NeQual", "Export One Record to NeQual xml format.")]
    [PluginDesc("cs", "NeQual", "Umožňuje exportovat jeden záznam do xml souboru ve formátu NeQual.")]
    [PluginDesc("de", "NeQual", "Datensatz nach XML exportieren.")]
    [PluginBeta]
    public class NeQualExport : IExportPlugin
    {
        /// <summary>
        /// Only a single record is supported; `Export` reads `record[0]` and ignores the rest of
        /// the array.
        /// </summary>
        public bool SupportMultyRecords { get { return false; } }

        public bool SupportProps { get { return false; } }

        /// <summary>
        /// Only the maximum-value and event archives are offered, matching the two sections
        /// `Export` can write.
        /// </summary>
        public SmpArchiveTypes[] SupportedArchives { get { return new SmpArchiveTypes[] { SmpArchiveTypes.saMax, SmpArchiveTypes.saEvent }; } }

        public bool ShowMainConfig { get { return false; } }

        protected static readonly log4net.ILog Log =
log4net.LogManager.GetLogger(typeof(NeQualExport));

        public string GetFilter()
        {
            return "NeQual xml file (*.xml)|*.xml";
        }

        public SettingPanel CreatePanel()
        {
            return new NeQualSetting();
        }

        public Type GetSettingType()
        {
            return typeof(IdentifyNeQual);
        }

        /// <summary>
        /// Culture captured at the start of `Export` and put back in its `finally` block; it is
        /// instance state, so overlapping exports on one instance would overwrite it.
        /// </summary>
        public CultureInfo lastCI;

        /// <summary>
        /// Returns the combined time span of the exported max and event rows, or null when nothing
        /// is exported or the export ends early. The steps are: validate the record, choose
        /// archives, open a session and transaction, load rows, create the file, write the header,
        /// identification, `messdaten` and `ereignisdaten`, then clean up.
        /// </summary>
        public DateRange Export(string fileName, ExportConfig config, 
            SmpArchiveTypes[] archList, string[] Props, DateRange dr, SmpArcConfig arc,
            SmpMeasNameDB[] record, IDataSource ds, IOperationManager OM, IDisposable session,
            ref bool transactionStarted, Form parentForm, ref EFileOperation Auto, bool firstArchOnly)
        {
            // Empty input, a null first record or a record that is not a universal archive each
            // end the export with null before any state is changed.
            if (record == null || record.Length == 0)
            { return null; }
            SmpMeasNameDB r = record[0];
            if (r == null)
            { return null; }
            if (!r.identifyDB.IsUniArch)
            { return null; }
            // en-US makes every float and date written below use '.' as the decimal separator
            // regardless of the user's culture; the `finally` block restores the saved culture.
            lastCI = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // These are declared outside the `try` so the `finally` block can release whatever was
            // created before a failure.
            IDisposable Sess = null;
            RowCollection rcm = null; RowCollection rce = null;
            StreamWriter sar = null;

            try
            {
                bool mx = false; bool evt = false;
                // A null archive list means both the max and the event archives are exported.
                if (archList == null)
                {
                    mx = true; evt = true;
                }
                else
                {
                    if (firstArchOnly) archList = new SmpArchiveTypes[] { archList[0] };
                    else evt = true;
                    foreach (SmpArchiveTypes S in archList)
                    { if (S == SmpArchiveTypes.saMax) mx = true; 
                        else if (S == SmpArchiveTypes.saEvent) evt = true; }
                }
                // Nothing to export when neither archive was selected.
                if (!mx && !evt) return null;

                // `MaxOpC` accumulates the row counts of both archives and becomes the progress
                // total, e.g. 1440 max rows + 12 events = 1452.
                uint MaxOpC = 0;
                DownloadProgressSummary dp = new DownloadProgressSummary(MaxOpC, null);
                // A caller-supplied session is reused; otherwise a new one is created here, and
                // the `finally` block disposes it only in that case. A transaction is begun only
                // if the caller has not started one, and the ref flag tells the caller it now
                // exists.
                Sess = session; if (Sess == null) Sess = ds.NewSession(); if (transactionStarted == false) { ds.DataStore.BeginTransactionG(Sess as Session); transactionStarted = true; }
                
                bool noLic = !(new VerifyPluginLicense().isPluginLicensed(typeof(NeQualExport)));
                noLic = false;
                int noLicMax = 0;
                bool zkr = false; bool zkrAny = false;
                if (noLic)
                {
                    noLicMax = 5000;
                    if (dr == null)
                    {
                        dr = null;
                        if (mx)
                            dr = dr + ds.GetDateRange(r as IInstrumentList, new ENVIS.Model.ArchDescriptionDB((byte)SmpArchiveTypes.saMax, r.identifyDB), Sess);
                        if (evt)
                            dr = dr + ds.GetDateRange(r as IInstrumentList, new ENVIS.Model.ArchDescriptionDB((byte)SmpArchiveTypes.saEvent, r.identifyDB), Sess);
                        if (dr.timeSpan.TotalDays > 7)
                        {
                            dr.DateMax = dr.DateMin.AddDays(7);
                            zkr = true; zkrAny = true;
                        }
                        else dr = null;
                    }
                    else if (dr.timeSpan.TotalDays > 7)
                    {
                        dr.DateMax = dr.DateMin.AddDays(7);
                        zkr = true; zkrAny = true;
                    }
                }

                if (mx)
                {
                    ArchDescriptionDB ar = new ENVIS.Model.ArchDescriptionDB((byte)SmpArchiveTypes.saMax, r.identifyDB); // AllMax
                    rcm = ds.GetRows(r, ar, dr, Sess, noLicMax, false, false, true);
                    MaxOpC += (uint)rcm.Count; dp.OperationCount = MaxOpC; if (OM != null) OM.ReportProgress(dp, null);
                    if (noLic && MaxOpC >= noLicMax) zkr = true;
                }
                if (evt)
                {
                    ArchDescriptionDB ar = new ENVIS.Model.ArchDescriptionDB((byte)SmpArchiveTypes.saEvent, r.identifyDB); // AllEvt
                    rce = ds.GetRows(r, ar, dr, Sess, noLicMax, false, false, true);
                    MaxOpC += (uint)rce.Count; dp.OperationCount = MaxOpC; if (OM != null) OM.ReportProgress(dp, null);
                    if (noLic && rce.Count >= noLicMax) zkr = true;
                }
                if (noLic && (zkrAny || zkr))
                    if (ShowMessage(parentForm, string.Format(Resources.GlobalTR.ExportOfRecordsInto0IsLimitedInThisUnregisteredVersionOfPluginPleaseAppl595C31BC, "NeQual"), Resources.GlobalTR.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, DialogResult.OK) == DialogResult.Cancel)
                    {
                        if (OM != null)
                            OM.CancelOperation();
                        Log.Debug("NeQual Export was canceled after unlicensed limit reached");
                        return null;
                    }

                // With no rows, a file is written only when the config allows empty files.
                if (MaxOpC == 0 && config.CreateEmptyFiles == false) return null;
                // A true result from the existing-file check ends the export without writing, with
                // `fileName` and `Auto` possibly updated through ref.
                if (ENVIS.Facade.Export.ExistFile(ref fileName, parentForm, ref Auto)) return null;
                DateTime dpst = DateTime.Now;
                string fDir = Path.GetDirectoryName(fileName);
                // The target directory is created on demand so a new output path does not fail on
                // open.
                if (!Directory.Exists(fDir)) Directory.CreateDirectory(fDir);
                // The `false` argument overwrites any existing file rather than appending to it.
                sar = new StreamWriter(fileName, false, Encoding.UTF8);

                //xml file header
                sar.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                // `messreihe` is the root element; it is closed just before the flush at the end
                // of the `try` block.
                sar.WriteLine("<messreihe>");
                sar.WriteLine("<version>1.3</version>");

                // Plugin settings from the export config are used when present; otherwise defaults
                // are read from the registry. Either way, `Set` fills in device ID, serial number
                // and nominal voltage for this record.
                IdentifyNeQual ident = config.PluginConfig as IdentifyNeQual;
                if (ident == null) ident = new IdentifyNeQual(true);
                // `Unom` must be known before the row layout is built, because the harmonic
                // percentage rows divide by it.
                ident.Set(r, ds.DataStore, dr, Sess as Session);
                float Unom = ident.Unom;
                
                //divide Max and Event
                Type lastType = null; 
                // Start and end times of the max section; `L1t` staying at `MinValue` marks that
                // no max row was written.
                DateTime s1t = DateTime.MaxValue; DateTime L1t = DateTime.MinValue;
                // Running row counter shared by both sections. It numbers `messintervall` elements
                // and drives progress, so event progress continues from the max count.
                int allMx = 0;
                // Records whether the identification block was already written, so the event
                // section writes it only once.
                bool msWritten = false;

                // Max section: the first row supplies the measurement period for the
                // identification block, then every row becomes one `messintervall`.
                if (mx)
                {//############################# M A X ####################
                  //inicialize file row list
                  IEnumerator<QuadetorStructure> rome = rcm.GetEnumerator();
                  // With no max rows, no identification block and no `messdaten` element are
                  // written here.
                  if (rome.MoveNext())
                  {//read one record for file header
                    ExRow[] rowSetup = null; List<ExRow> rm;
                    ExRow pre = null;

                    // Rows are cast to `UniArchiveBase`; both `Time` and `Period` are read from
                    // this type.
                    UniArchiveBase r1 = rome.Current as UniArchiveBase;

                    // Period divided by 1000 and truncated, e.g. 600000 becomes 600.
                    ident.MeasurementPeriod = (int)(r1.Period / 1000);
                    sar.Write(ident.ToString());
                    msWritten = true;

                    sar.WriteLine("<messdaten>");
                    // The first row's time is the start of the max range returned at the end.
                    s1t = r1.Time;
                    do
                    {
                        r1 = rome.Current as UniArchiveBase;
                        L1t = r1.Time;

                        Type t = r1.GetType();
                        // The XML layout is built by reflection only when the row type changes,
                        // and reused for consecutive rows of the same type, which avoids repeating
                        // about 200 property lookups per row.
                        if (t != lastType)
                        {//new type prepare file write list
                            rm = new List<ExRow>();

                            // Each pattern is tried per phase with `{}` replaced by 1, 2, 3 and N
                            // (or 4); the first pattern that resolves wins. Voltage and current
                            // tried in this order: U_avg_U1_C, then U_U1_C.
                            ExRow.AddToList(rm, t, "<urms unit=\"V\" mode=\"avg\">", "</urms>", 3, "U_avg_U{}_C", "U_U{}_C");
                            ExRow.AddToList(rm, t, "<irms unit=\"A\" mode=\"avg\">", "</irms>", 4, "I_avg_I{}_C", "I_I{}_C");

                            // THD values are looked up under the Harmonics group first and the
                            // ungrouped name second.
                            ExRow.AddToList(rm, t, "<thdu unit=\"%\" mode=\"avg\">", "</thdu>", 3, "Harmonics/THDU_avg_THDU{}_C", "THDU_avg_THDU{}_C");
                            ExRow.AddToList(rm, t, "<thdi unit=\"%\" mode=\"avg\">", "</thdi>", 4, "Harmonics/THDI_avg_THDI{}_C", "THDI_avg_THDI{}_C");

                            // The element is written only if at least one phase property exists,
                            // because `AddToList` drops rows without values.
                            ExRow.AddToList(rm, t, "<f_pst unit=\"\" mode=\"smp\">", "</f_pst>", 3, "Flicker_Pst_Pst{}_C");

                            // Voltage unbalance has a single combined value, so it gets one `l123`
                            // child instead of per-phase children.
                            pre = new ExRow("<symu unit=\"%\" mode=\"avg\">", "</symu>");
                            pre.AddVal("l123", t, "Symmetrical Components_u2_C");
                            if (pre.anyProp) rm.Add(pre);

                            // Voltage harmonics 1–50 use `ExRowP` with `Unom` as 100 %, so values
                            // are written as percent of nominal voltage.
                            for (int i = 1; i <= 50; i++)
                            {
                                string I = i.ToString();
                                ExRow.AddToList(rm, t, "<hmu unit=\"%\" mode=\"avg\" ord=\"" + I + "\">", "</hmu>", 3, Unom, "Harmonics/Uh_U{}_h," + I + "_C");
                            }
                            for (int i = 1; i <= 50; i++)
                            {
                                string I = i.ToString();
                                ExRow.AddToList(rm, t, "<hmi unit=\"A\" mode=\"avg\" ord=\"" + I + "\">", "</hmi>", 4, "Harmonics/Ih_I{}_h," + I + "_C");
                            }
                            
                            // Interharmonic order labels sit between harmonics: i=1 gives
                            // ord="0.5" and i=50 gives ord="49.5", while properties are still
                            // looked up by the index i.
                            for (int i = 1; i <= 50; i++)
                                ExRow.AddToList(rm, t, "<ihmu unit=\"%\" mode=\"avg\" ord=\"" + (i - 1) + ".5\">", "</ihmu>", 3, Unom, "Harmonics/Uih_U{}_ih," + i + "_C");

                            for (int i = 1; i <= 50; i++)
                                ExRow.AddToList(rm, t, "<ihmi unit=\"A\" mode=\"avg\" ord=\"" + (i - 1) + ".5\">", "</ihmi>", 4, "Harmonics/Iih_I{}_ih," + i + "_C");

                            // The list is frozen into an array; the `foreach` below only iterates
                            // it.
                            rowSetup = rm.ToArray(); rm = null;
                            lastType = t;
                        }//end of new file row type

                        // The timestamp is formatted from the row time with a literal 'Z' appended
                        // and no time-zone conversion, e.g. 2024-01-05T10:10:00Z.
                        sar.WriteLine("<messintervall no=\"" + (allMx++) + "\" timestamp=\"" + L1t.ToString("yyyy-MM-ddTHH:mm:ssZ") + "\">");
                        // Each row prints as its opening tag, per-phase child elements and closing
                        // tag on one line.
                        foreach (ExRow ro in rowSetup)
                            sar.WriteLine(ro.ToString(r1));
                        sar.WriteLine("</messintervall>");

                        // Progress is reported at most every 200 ms. Cancellation is checked only
                        // then, and a break still writes the closing `messdaten` tag below.
                        if (OM != null)
                        {
                            if ((DateTime.Now - dpst).TotalMilliseconds > 200)
                            {
                                dp.OperationsCompleted = allMx;
                                OM.ReportProgress(dp, null);
                                dpst = DateTime.Now;
                                if (OM.isCanceling) break;
                            }
                        }
                    } while (rome.MoveNext()); //until next record
                    // Closing tag of the max data; the `messreihe` root stays open for the event
                    // section.
                    sar.WriteLine("</messdaten>");

                    dp.OperationsCompleted = allMx;
                    if (OM != null) OM.ReportProgress(dp, null);
                  }//ends with no records
                  rcm.Dispose(); rcm = null;
                }//end of aMax

                //############################# E V E N T ####################
                lastType = null;
                // Start and end times of the event section; `L2t` staying at `MinValue` marks that
                // no event was written.
                DateTime s2t = DateTime.MaxValue; DateTime L2t = DateTime.MinValue;
                if (evt)
                {
                    // When the max section wrote nothing, the identification block is written here
                    // so the file still carries it.
                    if (!msWritten)
                    {
                        sar.Write(ident.ToString());
                    }

                    IEnumerator<QuadetorStructure> rome = rce.GetEnumerator();
                    // A cancel during the max section skips all events; no events skips the
                    // `ereignisdaten` element.
                    if ((OM == null || !OM.isCanceling) && rome.MoveNext())
                    {
                        UniArchiveBase r1 = rome.Current as UniArchiveBase;
                        int cEvt = 0;

                        sar.WriteLine("<ereignisdaten>");
                        sar.WriteLine("<tab_ereignisse>");
                        s2t = r1.Time;
                        
                        //inicialize
                        PropertyDescEx pDhms = null; FieldInfo fSTime = null;
                        // Reflection handles for the event duration value, start time, phase and
                        // type, cached per row type like the max row layout.
                        FieldInfo fPhase = null; FieldInfo fType = null;
                        do
                        {
                            r1 = rome.Current as UniArchiveBase;
                            L2t = r1.Time;

                            Type t = r1.GetType();
                            // The fields and property are resolved again only when the runtime
                            // type of the row changes.
                            if (t != lastType)
                            {
                                pDhms = PropertyDescEx.GetByName2("Max_C", t);
                                fSTime = t.GetField("Time_Start Time");
                                fPhase = t.GetField("Phase"); fType = t.GetField("Type");
                                lastType = t;
                            }

                            // Unboxing casts require these fields to hold exactly `DateTime` and
                            // `byte`, and the property to return `float`.
                            DateTime Start = (DateTime)fSTime.GetValue(r1);
                            byte sType = (byte)fType.GetValue(r1);
                            byte sPh = (byte)fPhase.GetValue(r1);
                            float ee = (float)pDhms.GetValue(r1);
                            // Duration in seconds is the row time minus the event start, e.g.
                            // start 10:00:00.000 and time 10:00:01.250 give 1.25.
                            double dd = (L2t - Start).TotalSeconds;

                            string ed;

                            // Type codes map to NeQual event letters: 1 gives "h", 2 gives "l", 3
                            // and 5 give "i", and any other code gives an empty `typ`.
                            switch (sType)
                            {
                                case 1: ed = "h"; break;
                                case 2: ed = "l"; break;
                                case 3: ed = "i"; break;
                                case 5: ed = "i"; break;
                                default: ed = ""; break;
                            }

                            // The start time is written with milliseconds, and the duration with
                            // at most three decimals, e.g. 1.25 gives "1.25".
                            string fo = "<evt no=\"{0}\" start=\"{1:yyyy-MM-ddTHH:mm:ss.fffZ}\" typ=\"{2}\" line=\"l{3}\" val=\"{4}\" dur=\"{5:0.###}\"/>";

                            // Counts source event rows for progress, while `cEvt` counts written
                            // `evt` lines, which can be more than one per row.
                            allMx++;
                            // With bit 128 set, bits 1, 2 and 4 each select a phase, and one `evt`
                            // line is written per set bit. For example, 131 (128+2+1) writes lines
                            // l1 and l2.
                            if ((sPh & 128) == 128)
                            {//all phase
                                if ((sPh & 1) == 1)
                                {
                                    sar.WriteLine(string.Format(fo, cEvt++, Start, ed, 1, ee, dd));
                                }
                                if ((sPh & 2) == 2)
                                {
                                    sar.WriteLine(string.Format(fo, cEvt++, Start, ed, 2, ee, dd));
                                }
                                if ((sPh & 4) == 4)
                                {
                                    sar.WriteLine(string.Format(fo, cEvt++, Start, ed, 3, ee, dd));
                                }
                            }
                            else
                            {
                                // Without bit 128, values 0–3 become l1 to l4 (value + 1), 4
                                // becomes l123, and larger values write no line.
                                if (sPh < 4)
                                {
                                    sar.WriteLine(string.Format(fo, cEvt++, Start, ed, sPh + 1, ee, dd));
                                }
                                else if (sPh == 4)
                                {
                                    sar.WriteLine(string.Format(fo, cEvt++, Start, ed, 123, ee, dd));
                                }
                            }

                            // Same 200 ms throttle for progress and cancellation as in the max
                            // section.
                            if (OM != null)
                            {
                                if ((DateTime.Now - dpst).TotalMilliseconds > 200)
                                {
                                    dp.OperationsCompleted = allMx;
                                    OM.ReportProgress(dp, null);
                                    dpst = DateTime.Now;
                                    if (OM.isCanceling) break;
                                }
                            }
                        } while (rome.MoveNext());
                        // Both event wrapper elements are closed even when the loop ended by
                        // cancellation.
                        sar.WriteLine("</tab_ereignisse>");
                        sar.WriteLine("</ereignisdaten>");

                        dp.OperationsCompleted = allMx;
                        if (OM != null) OM.ReportProgress(dp, null);
                    }//has no records
                }//end of aEvent

                // The root is closed and the buffer flushed before the range is computed, so the
                // `finally` block only needs to close the writer.
                sar.WriteLine("</messreihe>");
                sar.Flush();
                DateRange ret = null;
                // The returned range joins the max and event spans through `DateRange` addition,
                // starting from null. A section that wrote no rows adds nothing, and null is
                // returned when neither did.
                if (L1t != DateTime.MinValue) ret = ret + new DateRange(s1t, L1t); if (L2t != DateTime.MinValue) ret = ret + new DateRange(s2t, L2t);
                return ret;
            }
            finally
            {
                // The culture is restored on every exit path, including early returns and
                // exceptions.
                Thread.CurrentThread.CurrentCulture = lastCI;

                // `rcm` was already disposed and cleared after the max section, so this only
                // catches early exits.
                if (rcm != null) rcm.Dispose();
                if (rce != null) rce.Dispose();
                // The session and its transaction are released only when this method created the
                // session. A caller's session, and any transaction started on it, are left to the
                // caller.
                if (session == null)
                {
                    if (Sess != null)
                    {
                        // The transaction on the export's own session is rolled back rather than
                        // committed, and the ref flag is reset so the caller sees that no
                        // transaction remains.
                        if (transactionStarted == true) { ds.DataStore.RollBackTransactionG(Sess as Session); transactionStarted = false; }
                        Sess.Dispose();
                    }
                }
                // Closing the writer last keeps the file open until the session cleanup is done,
                // including after a failure part-way through writing.
                if (sar != null) sar.Close();
            }
        }

        /// <summary>
        /// Shows a message box on the UI thread of the given form and waits for the answer.
        /// </summary>
        public static DialogResult ShowMessage(Form frm, string text,
            string caption = default(string), MessageBoxButtons buttons = MessageBoxButtons.OK,
            MessageBoxIcon icon = MessageBoxIcon.None, DialogResult defaultRes = DialogResult.OK)
        {
            // Without a form, no box is shown and the supplied default result is returned, so
            // unattended exports continue.
            if (frm == null) return defaultRes;
            DialogResult dr = DialogResult.None;
            // `Invoke` runs the delegate synchronously on the form's thread, so `dr` is set before
            // it is returned.
            frm.Invoke((MethodInvoker)delegate ()
            {
                dr = AdvancedMessageBox.Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
            });
            return dr;
        }

        /// <summary>
        /// NeQual identification settings. The manual fields are persisted under the registry key
        /// Export\NeQual, and the `XmlIgnore` fields are filled for each export by `Set` and
        /// `Export` and rendered by `ToString`.
        /// </summary>
        public class IdentifyNeQual : IExportSetting
        {
            private static readonly log4net.ILog log =
log4net.LogManager.GetLogger(typeof(IdentifyNeQual));

            //manual
            public string PlantIdentifier;
            /// <summary>
            /// The manual text fields are limited by `CorrectVals` to 24 characters (`No` to 4).
            /// </summary>
            public string PlantName;
            public string MeasurementLocation;
            public string CommentOnLocation;
            public string Street;
            public string No;
            public int PostalCode;
            public string CityTown;
            public string Coordinates;
            public byte MeasurementRegion;
            public byte CustomerStructure;
            public bool DEAavailable;
            public float ShortCircuitPower;
            public int TRAfrequency;
            public byte Reason;

            /// <summary>
            /// Set from the first max row's period in `Export`; it is not stored in the registry.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore()]
            public int MeasurementPeriod;
            [System.Xml.Serialization.XmlIgnore()]
            public string MeasurementDeviceID;
            [System.Xml.Serialization.XmlIgnore()]
            public string MeasurementDeviceSeriesNumber;

            /// <summary>
            /// Nominal voltage used both for `UNomCode` and as the 100 % reference of the harmonic
            /// percentage rows.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore()]
            public float Unom;
            
            /// <summary>
            /// The parameterless constructor leaves every field at its default and reads nothing
            /// from the registry.
            /// </summary>
            public IdentifyNeQual()
            { }
            /// <summary>
            /// With true, the saved registry values are loaded and normalised by `CorrectVals`.
            /// </summary>
            public IdentifyNeQual(bool readFromReg)
            {
                if (readFromReg)
                {
                    LoadReg();
                }
            }

            /// <summary>
            /// Fills the per-export fields from the record and its stored configuration; call it
            /// before `ToString` and before `Unom` is used.
            /// </summary>
            public void Set(SmpMeasNameDB record, UniDataStore ds, DateRange dr, DevExpress.Xpo.Session s)
            {
                // The device ID is truncated to 24 characters, e.g. a 30-character string keeps
                // its first 24.
                MeasurementDeviceID = record.identifyDB.IdentifyString;
                if (MeasurementDeviceID.Length > 24)
                    MeasurementDeviceID = MeasurementDeviceID.Remove(24);
                MeasurementDeviceSeriesNumber = record.identifyDB.DeviceNo.ToString();

                try
                {
                    // With a date range, the configuration is taken at the range end; without one,
                    // a fixed range is queried instead.
                    DateRange dr2 = dr == null ? new DateRange(new DateTime(9000, 1, 1), new DateTime(9999, 1, 1)) : new DateRange(dr.DateMax, dr.DateMax);
                    var uc = ds.GetConfs(record, dr2, s);
                    if (uc != null && uc.Count > 0)
                    {
                        // The last configuration in the returned list supplies `Unom` from its
                        // "Install" section.
                        UniversalConfigs u = uc[uc.Count - 1].ToUniversalConfigs();
                        int i = u.GetConfIC("Install");
                        Unom = u.GetValue<float>(i, "Unom", 0);
                    }
                    else
                    {
                        // With no configuration found, or on any exception below, `Unom` falls
                        // back to 230.
                        Unom = 230f;
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex);

                    Unom = 230f;
                }
            }
            /// <summary>
            /// Clamps the settings to what the NeQual header accepts: strings to their maximum
            /// length, and enum-like bytes to their valid range, with out-of-range values reset to
            /// 0.
            /// </summary>
            public void CorrectVals()
            {
                // A null plant identifier gets the same default that `LoadReg` uses.
                if (PlantIdentifier == null) PlantIdentifier = "CH000000000";
                else CutString(ref PlantIdentifier, 24);
                CutString(ref PlantName, 24);
                CutString(ref MeasurementLocation, 24);
                CutString(ref CommentOnLocation, 24);
                CutString(ref Street, 24);
                CutString(ref No, 4);
                if (PostalCode > 99999) PostalCode = 99999;
                CutString(ref CityTown, 24);
                // Coordinates must be exactly 17 characters; otherwise the all-zero default is
                // used.
                if (Coordinates == null || Coordinates.Length != 17) Coordinates = "N0000000E00000000";
                // Valid ranges are `MeasurementRegion` 0–2, `CustomerStructure` 0–4 and `Reason`
                // 0–5. `ToString` writes them one-based.
                if (MeasurementRegion >= 3) MeasurementRegion = 0;
                if (CustomerStructure >= 5) CustomerStructure = 0;
                if (Reason >= 6) Reason = 0;

            }
            /// <summary>
            /// Truncates in place to at most `len` characters; shorter strings are left unchanged.
            /// </summary>
            void CutString(ref string val, int len)
            {
                if (val.Length > len) val = val.Remove(len);
            }

            /// <summary>
            /// Maps `Unom` to a voltage-level code by upper bounds checked in ascending order. For
            /// example, 230 gives NS1, 400 gives NS2 and 22000 gives MS2.
            /// </summary>
            public string UNomCode
            {
                get
                {
                    if (Unom <= 230) return "NS1";
                    if (Unom <= 1000) return "NS2";
                    if (Unom <= 12000) return "MS1";
                    if (Unom <= 36000) return "MS2";
                    if (Unom <= 72500) return "HS1";
                    if (Unom <= 150000) return "HS2";
                    if (Unom <= 250000) return "HHS1";
                    return "HHS2";
                }
            }

            /// <summary>
            /// Manually entered text fields are XML-escaped, so characters such as &amp; or &lt;
            /// are written as entities.
            /// </summary>
            public override string ToString()
            {
                // Numbers are formatted with the current culture, which `Export` has set to en-US
                // while this runs.
                StringBuilder a = new StringBuilder();
                a.AppendLine("<identifikationsdaten>");
                a.AppendLine("<werksidentifikator>" + System.Security.SecurityElement.Escape(PlantIdentifier) + "</werksidentifikator>");
                a.AppendLine("<werksbezeichnung>" + System.Security.SecurityElement.Escape(PlantName) + "</werksbezeichnung>");
                a.AppendLine("<messort>" + System.Security.SecurityElement.Escape(MeasurementLocation) + "</messort>");
                a.AppendLine("<bemerkung>" + System.Security.SecurityElement.Escape(CommentOnLocation) + "</bemerkung>");
                a.AppendLine("<strasse>" + System.Security.SecurityElement.Escape(Street) + "</strasse>");
                a.AppendLine("<nr>" + System.Security.SecurityElement.Escape(No) + "</nr>");
                // The postal code is zero-padded to five digits, e.g. 8000 becomes "08000".
                a.AppendLine("<postleitzahl>" + PostalCode.ToString("00000") + "</postleitzahl>");
                a.AppendLine("<ort>" + System.Security.SecurityElement.Escape(CityTown) + "</ort>");
                a.AppendLine("<koordinaten>" + Coordinates + "</koordinaten>");
                // Stored zero-based values are written one-based, e.g. `MeasurementRegion` 0
                // becomes 1.
                a.AppendLine("<messgebiet>" + (MeasurementRegion + 1) + "</messgebiet>");
                a.AppendLine("<kundenstruktur>" + (CustomerStructure + 1) + "</kundenstruktur>");
                // A bool concatenated into a string becomes "True" or "False".
                a.AppendLine("<dea>" + DEAavailable + "</dea>");
                a.AppendLine("<nennspannung>" + Unom + "</nennspannung>");
                a.AppendLine("<spannungscode>" + UNomCode + "</spannungscode>");
                a.AppendLine("<kurzschlussleistung>" + ShortCircuitPower + "</kurzschlussleistung>");
                a.AppendLine("<trafrequenz>" + TRAfrequency + "</trafrequenz>");
                a.AppendLine("<anlass>" + (Reason + 1) + "</anlass>");
                a.AppendLine("<messperiode>" + MeasurementPeriod + "</messperiode>");
                // Device ID and serial number are written without escaping, unlike the manual text
                // fields.
                a.AppendLine("<messgeraet>" + MeasurementDeviceID + "</messgeraet>");
                a.AppendLine("<serienummer>" + MeasurementDeviceSeriesNumber + "</serienummer>");
                // The generator name is the running application's product name.
                a.AppendLine("<xmlerzeuger>" + Application.ProductName + "</xmlerzeuger>");
                // `UtcNow` with the "K" specifier ends in "Z".
                a.AppendLine("<xmlerzeugungszeit>" + DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssK") + "</xmlerzeugungszeit>");
                a.AppendLine("</identifikationsdaten>");

                return a.ToString();
            }

            /// <summary>
            /// Reads each manual field from the registry with a default when it is absent, then
            /// normalises the values. `TRAfrequency` is neither read here nor written by `SaveReg`.
            /// </summary>
            public void LoadReg()
            {
                PlantIdentifier = QUADETOR.Lib.RegENVIS.Read("Export\\NeQual", "PlantIdentifier", "CH000000000");
                PlantName = QUADETOR.Lib.RegENVIS.Read("Export\\NeQual", "PlantName", "");
                MeasurementLocation = QUADETOR.Lib.RegENVIS.Read("Export\\NeQual", "MeasurementLocation", "");
                CommentOnLocation = QUADETOR.Lib.RegENVIS.Read("Export\\NeQual", "CommentOnLocation", "");
                Street = QUADETOR.Lib.RegENVIS.Read("Export\\NeQual", "Street", "");
                No = QUADETOR.Lib.RegENVIS.Read("Export\\NeQual", "No", "");
                PostalCode = QUADETOR.Lib.RegENVIS.Read("Export\\NeQual", "PostalCode", 0);
                CityTown = QUADETOR.Lib.RegENVIS.Read("Export\\NeQual", "CityTown", "");
                Coordinates = QUADETOR.Lib.RegENVIS.Read("Export\\NeQual", "Coordinates", "N0000000E00000000");
                MeasurementRegion = (byte)QUADETOR.Lib.RegENVIS.Read("Export\\NeQual", "MeasurementRegion", 0);
                CustomerStructure = (byte)QUADETOR.Lib.RegENVIS.Read("Export\\NeQual", "CustomerStructure", 0);
                // The flag is stored as an int, and only 1 counts as true.
                DEAavailable = QUADETOR.Lib.RegENVIS.Read("Export\\NeQual", "DEAavailable", 0) == 1;
                Reason = (byte)QUADETOR.Lib.RegENVIS.Read("Export\\NeQual", "Reason", 0);
                ShortCircuitPower = QUADETOR.Lib.RegENVIS.Read("Export\\NeQual", "ShortCircuit", 0f);

                // Values edited outside the program still pass through the same clamps before use.
                CorrectVals();
            }
            /// <summary>
            /// Writes the manual fields back under the same key and value names that `LoadReg`
            /// reads; the per-export fields are not saved.
            /// </summary>
            public void SaveReg()
            {
                QUADETOR.Lib.RegENVIS.writeString("Export\\NeQual", "PlantIdentifier", PlantIdentifier);
                QUADETOR.Lib.RegENVIS.writeString("Export\\NeQual", "PlantName", PlantName);
                QUADETOR.Lib.RegENVIS.writeString("Export\\NeQual", "MeasurementLocation", MeasurementLocation);
                QUADETOR.Lib.RegENVIS.writeString("Export\\NeQual", "CommentOnLocation", CommentOnLocation);
                QUADETOR.Lib.RegENVIS.writeString("Export\\NeQual", "Street", Street);
                QUADETOR.Lib.RegENVIS.writeString("Export\\NeQual", "No", No);
                QUADETOR.Lib.RegENVIS.writeInt("Export\\NeQual", "PostalCode", PostalCode);
                QUADETOR.Lib.RegENVIS.writeString("Export\\NeQual", "CityTown", CityTown);
                QUADETOR.Lib.RegENVIS.writeString("Export\\NeQual", "Coordinates", Coordinates);
                QUADETOR.Lib.RegENVIS.writeInt("Export\\NeQual", "MeasurementRegion", MeasurementRegion);
                QUADETOR.Lib.RegENVIS.writeInt("Export\\NeQual", "CustomerStructure", CustomerStructure);
                QUADETOR.Lib.RegENVIS.writeInt("Export\\NeQual", "DEAavailable", DEAavailable ? 1 : 0);
                QUADETOR.Lib.RegENVIS.writeInt("Export\\NeQual", "Reason", Reason);
                QUADETOR.Lib.RegENVIS.writeFloat("Export\\NeQual", "ShortCircuit", ShortCircuitPower);
            }

            /// <summary>
            /// Field-by-field equality that includes the per-export device fields; floats are
            /// compared exactly.
            /// </summary>
            public bool Compare(object obj)
            {
                IdentifyNeQual i = obj as IdentifyNeQual;
                if (i != null)
                    return
                        this.CityTown == i.CityTown &&
                        this.CommentOnLocation == i.CommentOnLocation &&
                        this.Coordinates == i.Coordinates &&
                        this.CustomerStructure == i.CustomerStructure &&
                        this.DEAavailable == i.DEAavailable &&
                        this.MeasurementDeviceID == i.MeasurementDeviceID &&
                        this.MeasurementDeviceSeriesNumber == i.MeasurementDeviceSeriesNumber &&
                        this.MeasurementLocation == i.MeasurementLocation &&
                        this.MeasurementPeriod == i.MeasurementPeriod &&
                        this.MeasurementRegion == i.MeasurementRegion &&
                        this.No == i.No &&
                        this.PlantIdentifier == i.PlantIdentifier &&
                        this.PlantName == i.PlantName &&
                        this.PostalCode == i.PostalCode &&
                        this.Reason == i.Reason &&
                        this.ShortCircuitPower == i.ShortCircuitPower &&
                        this.Street == i.Street &&
                        this.TRAfrequency == i.TRAfrequency &&
                        this.Unom == i.Unom;

                return false;
            }
        }

        /// <summary>
        /// One XML element holding per-phase child values of a row object, resolved once per row
        /// type and then printed for each row.
        /// </summary>
        public class ExRow
        {
            /// <summary>
            /// Opening and closing markup of the outer element, e.g. `&lt;urms unit="V"
            /// mode="avg"&gt;` and `&lt;/urms&gt;`.
            /// </summary>
            internal string lTag, rTag;

            /// <summary>
            /// Child values in insertion order; it stays null until the first successful `AddVal`,
            /// and `anyProp` relies on that.
            /// </summary>
            internal ExVal[] Vals;

            public ExRow(string ltag, string rTag)
            { lTag = ltag; this.rTag = rTag; }

            /// <summary>
            /// Adds one child if the named property exists on the type; the return value tells
            /// whether it did.
            /// </summary>
            public bool AddVal(string tag, Type t, string pname)
            {
                PropertyDescEx pd = PropertyDescEx.GetByName2(pname, t);
                if (pd == null) return false;

                // The array grows by one per value via `Array.Resize`, which is cheap at the four
                // or so children a row holds.
                if (Vals == null) Vals = new ExVal[] { new ExVal(tag, pd) };
                else
                {
                    int i = Vals.Length;
                    Array.Resize(ref Vals, i + 1);
                    Vals[i] = new ExVal(tag, pd);
                }
                return true;
            }
            /// <summary>
            /// Tries each pattern in order with `{}` replaced by `ph` and keeps the first one
            /// found. For example, ph "2" and "I_avg_I{}_C" give I_avg_I2_C.
            /// </summary>
            public bool AddVal(string tag, Type t, string ph, params string[] pname)
            {
                PropertyDescEx pd = null;
                foreach (var i in pname)
                { pd = PropertyDescEx.GetByName2(i.Replace("{}", ph), t); if (pd != null) break; }
                if (pd == null) return false;

                if (Vals == null) Vals = new ExVal[] { new ExVal(tag, pd) };
                else
                {
                    int i = Vals.Length;
                    Array.Resize(ref Vals, i + 1);
                    Vals[i] = new ExVal(tag, pd);
                }
                return true;
            }
            /// <summary>
            /// Adds children l1, l2 and l3 for phases 1–3, then n for the neutral; phases that are
            /// not found are simply omitted.
            /// </summary>
            public void AddVals(Type t, int cnt, params string[] pname)
            {
                AddVal("l1", t, "1", pname);
                AddVal("l2", t, "2", pname);
                AddVal("l3", t, "3", pname);
                // Neutral properties are looked up by "N" first and by "4" only when "N" is not
                // found.
                if (!AddVal("n", t, "N", pname))
                    AddVal("n", t, "4", pname);
            }

            /// <summary>
            /// True once at least one child value was found; rows without any are dropped by
            /// `AddToList`.
            /// </summary>
            public bool anyProp
            {
                get { return Vals != null; }
            }

            /// <summary>
            /// Builds an element and adds it to the list only if the type has at least one matching
            /// property.
            /// </summary>
            public static void AddToList(List<ExRow> lst, Type t, string ltag, string rtag, int cnt, params string[] pname)
            {
                ExRow r = new ExRow(ltag, rtag);
                r.AddVals(t, cnt, pname);
                if (r.anyProp) lst.Add(r);
            }

            /// <summary>
            /// Same as the other overload, but builds an `ExRowP` that prints values as percent of
            /// `P100`.
            /// </summary>
            public static void AddToList(List<ExRow> lst, Type t, string ltag, string rtag, int cnt, float P100, params string[] pname)
            {
                ExRowP r = new ExRowP(ltag, rtag); r.P100 = P100;
                r.AddVals(t, cnt, pname);
                if (r.anyProp) lst.Add(r);
            }

            /// <summary>
            /// Concatenates the outer tags with each child's text, e.g. `&lt;urms
            /// …&gt;&lt;l1&gt;229.8&lt;/l1&gt;&lt;l2&gt;230.1&lt;/l2&gt;&lt;/urms&gt;`.
            /// </summary>
            public virtual string ToString(object obj)
            {
                string s = lTag;
                foreach (ExVal v in Vals)
                {
                    s += v.ToString(obj);
                }
                return s + rTag;
            }

            /// <summary>
            /// One child element bound to one resolved property.
            /// </summary>
            internal struct ExVal
            {
                string lTag;
                string rTag;

                PropertyDescEx Prop;

                /// <summary>
                /// The tags are built once from the child name, e.g. "l1" gives `&lt;l1&gt;` and
                /// `&lt;/l1&gt;`.
                /// </summary>
                public ExVal(string t, PropertyDescEx Prop)
                {
                    lTag = "<" + t + ">"; rTag = "</" + t + ">";
                    this.Prop = Prop;
                }

                /// <summary>
                /// Reads the property from the given row object and formats it with the current
                /// culture.
                /// </summary>
                public string ToString(object obj)
                {
                    obj = Prop.GetValue(obj);
                    // A null value yields null, which adds nothing when concatenated, so the child
                    // element is left out.
                    if (obj != null) return lTag + obj.ToString() + rTag;
                    else return null;
                }

                /// <summary>
                /// Only float and double values are converted; any other type yields null and
                /// leaves the child out.
                /// </summary>
                public string ToStringPerc(object obj, float P100)
                {
                    obj = Prop.GetValue(obj);
                    // The value is scaled to percent of `P100`, e.g. 2.3 with `P100` 230 gives 1.
                    if (obj is float) return lTag + (((float)obj / P100) * 100).ToString() + rTag;
                    if (obj is double) return lTag + (((double)obj / P100) * 100).ToString() + rTag;
                    return null;
                }
            }
        }

        /// <summary>
        /// Variant of `ExRow` used for voltage harmonics and interharmonics.
        /// </summary>
        public class ExRowP : ExRow
        {
            /// <summary>
            /// Reference value that counts as 100 %; `Export` sets it to `Unom`.
            /// </summary>
            public float P100;
            public ExRowP(string ltag, string rTag) : base(ltag, rTag) { }

            /// <summary>
            /// Same layout as the base class, but each child is written through `ToStringPerc`, so
            /// only numeric values appear.
            /// </summary>
            public override string ToString(object obj)
            {
                string s = lTag;
                foreach (ExVal v in Vals)
                {
                    s += v.ToStringPerc(obj, P100);
                }
                return s + rTag;
            }
        }
    }
}
