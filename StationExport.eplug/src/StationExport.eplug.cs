/*
 * Builds a station statistics report for the selected records and writes it to an xls or csv file.
 * Export reads rows from up to three archives of each record: main, Jaltaro and PQ events. It
 * feeds them into one RecStats per record, which keeps maxima and minima with their times, energy
 * totals from meter readings and a count of PQ events. Export then writes a title block, one
 * header row and one row per record through ExportToXlsCsv, and styles the xls output through that
 * class's private fields. A session and transaction that Export opens itself are rolled back and
 * disposed in its finally block.
 */
using System;
using System.IO;
using log4net;
using QUADETOR.Structures;
using QUADETOR.Types;
using QUADETOR.Structures.SMP;
using ENVIS.Model;
using ENVIS.Facade;
using ENVIS.Business;
using System.Windows.Forms;
using QUADETOR.GUILib;
using DevExpress.Xpo;
using DevExpress.Export.Xl;
using System.Collections.Generic;
using Resources;
using QUADETOR.Lib;
using System.Reflection;
using QUADETOR.Lib.SMP;

namespace StationExport.eplug
{
  /// <summary>
  /// Export plugin that is picked up through its plugin id and description attributes. Only Export
  /// and ShowMessage do real work; the other members only tell the host which archives, file
  /// filters and settings the plugin supports.
  /// </summary>
  [PluginIDAttribute(1542)]
  [PluginDescAttribute("Station Export", "Export statistics (max, min from U, I, P.. and electricity meter) from selected records to xls or csv.")]
  [PluginDescAttribute("cs", "Station Export", "Export statistik (max., min. U, I, P .. a elektroměru) z vybraných záznamů do xls nebo csv.")]
  [PluginDescAttribute("de", "Station Export", "Export Statistiken (max, min von U, I, P .. und Stromzähler) von ausgewählten Datensätzen zu xls oder csv.")]
  public class StationExport : IExportPlugin
  {


    #region IExportPlugin Members

    public bool SupportMultyRecords { get { return true; } }
    
    public bool SupportProps { get { return false; } }

    /// <summary>
    /// Archives the host may offer for this export; Export reads from the same three.
    /// </summary>
    public SmpArchiveTypes[] SupportedArchives { get { return new SmpArchiveTypes[] { SmpArchiveTypes.Main, SmpArchiveTypes.Jaltaro, SmpArchiveTypes.PQEvent }; } }
    
    public bool ShowMainConfig { get { return false; } }

    /// <summary>
    /// Filter order is csv first, then xls. Export decides the output format later from the chosen
    /// file's extension, not from the filter index.
    /// </summary>
    public string GetFilter()
    {
      return "Station Export csv file (*.csv)|*.csv|Station Export xls file (*.xls)|*.xls";
    }

    /// <summary>
    /// The plugin has no settings panel or settings type, so both factories return null.
    /// </summary>
    public SettingPanel CreatePanel()
    {
      return null;
    }

    public Type GetSettingType()
    {
      return null;
    }

    /// <summary>
    /// Returns the span from the earliest first-row time to the latest last-row time read across
    /// all archives. It returns null when there are no records, no archive is selected, the user
    /// cancels, nothing would be written, or the file is refused. The ref parameter
    /// transactionStarted tells the caller whether a transaction is open on a session it supplied.
    /// </summary>
    public DateRange Export(string fileName, ExportConfig config, SmpArchiveTypes[] archList, string[] Props, DateRange dr, SmpArcConfig arc, 
      SmpMeasNameDB[] record, IDataSource ds, IOperationManager OM, IDisposable session, ref bool transactionStarted, System.Windows.Forms.Form parentForm, 
      ref EFileOperation Auto, bool firstArchOnly)
    {
      // A null or empty selection returns before any session or progress object is created.
      if (record == null || record.Length == 0)
        return null;
      IDisposable Session = null;
      int operCnt = 0;
      bool isMain = false, isJaltaro = false, isPQ = false;
      try
      {
        // A null archive list means all three archives, so each record counts 3 × 1000 progress
        // units.
        if (archList == null)
        {
          isMain = isJaltaro = isPQ = true;
          operCnt = 1000 * 3;
        }
        else
        {
          // When all archives are allowed, power-quality events are exported even if the PQ event archive
          // is not in the list.
          if (firstArchOnly)
            archList = new SmpArchiveTypes[] { archList[0] };
          else
            isPQ = true;
          // Each listed archive adds 1000 progress units per record, matching the 1000 units that
          // each archive loop below adds to progressPos.
          foreach (SmpArchiveTypes smpArch in archList)
          {
            if (smpArch == SmpArchiveTypes.Main)
            {
              isMain = true;
              operCnt += 1000;
            }
            else if (smpArch == SmpArchiveTypes.Jaltaro)
            {
              isJaltaro = true;
              operCnt += 1000;
            }
            else if (smpArch == SmpArchiveTypes.PQEvent)
            {
              isPQ = true;
              operCnt += 1000;
            }
          }
        }
        // A list that holds only other archive types leaves all three flags false, so nothing is
        // read.
        if (!isMain && !isJaltaro && !isPQ)
          return null;
        // Total work is record count × units per record. For example, 4 records with main and
        // Jaltaro give 4 × 2000 = 8000 units.
        DownloadProgressSummary downloadProg = new DownloadProgressSummary((uint)(record.Length * operCnt), null);
        if (OM != null)
          OM.ReportProgress(downloadProg, null);
        // A session passed in by the caller is reused and left open. Only a session created here
        // is closed in the finally block.
        Session = session == null ? ds.NewSession() : session;
        // The ref flag stops a second transaction from being started on a caller's session that
        // already has one.
        if (!transactionStarted)
        {
          ds.DataStore.BeginTransactionG(Session as Session);
          transactionStarted = true;
        }

        bool var = !new VerifyPluginLicense().isPluginLicensed(typeof(StationExport));
        var = false; //license check disabled, 2021/03/16
        int limitSmall = 0, limitMain = 0, limitBig = 0;
        bool firstTimeMsg = false;
        if (var)
        {
          firstTimeMsg = true;
          if (record.Length > 3)
          {
            var sel = new List<SmpMeasNameDB>();
            foreach (SmpMeasNameDB item in record)
            {
              if (item.identifyDB.IsUniArch)
              {
                sel.Add(item);
                if (sel.Count >= 3)
                {
                  if (ShowMessage(parentForm, OM, ref firstTimeMsg))
                    return null;
                  record = sel.ToArray();
                }
              }
            }
          }
          limitSmall = 1000 * 5;
          limitMain = 50;
          limitBig = 500 * 1;
          if (dr == null)
          {
            foreach (SmpMeasNameDB item in record)
            {
              if (isMain)
                dr += ds.GetDateRange(item, new ArchDescriptionDB((byte)SmpArchiveTypes.ARCH_MAIN, item.identifyDB), Session);
              if (isPQ)
                dr += ds.GetDateRange(item, new ArchDescriptionDB((byte)SmpArchiveTypes.ARCH_PQEVENTS, item.identifyDB), Session);
              if (isJaltaro)
                dr += ds.GetDateRange(item, new ArchDescriptionDB((byte)SmpArchiveTypes.ARCH_JALTARO, item.identifyDB), Session);
            }
            if (dr.timeSpan.TotalDays > 7)
            {
              dr.DateMax = dr.DateMin.AddDays(7);
              if (ShowMessage(parentForm, OM, ref firstTimeMsg))
                return null;
            }
            else
              dr = null;
          }
          else
          {
            if (dr.timeSpan.TotalDays > 7)
            {
              dr.DateMax = dr.DateMin.AddDays(7);
              if (ShowMessage(parentForm, OM, ref firstTimeMsg))
                return null;
            }
          }
        }
        // One RecStats per exported record, in selection order. The report writes its rows in this
        // order.
        List<RecStats> recs = new List<RecStats>();
        int progressPos = 0;
        // Sentinels: from stays MaxValue when no archive returns any row, and the final return
        // then gives null.
        DateTime from = DateTime.MaxValue, to = DateTime.MinValue;
        DateTime lastProgressReport = DateTime.Now;
        foreach (SmpMeasNameDB item in record)
        {
          // A cancel stops the export at the next record too; the check below the loop then returns null.
          if (OM != null && OM.isCanceling)
            break;
          // Records without a uni archive get no RecStats, so they are left out of the report
          // entirely.
          if (item.identifyDB.IsUniArch == false)
            continue;
          int count = 0;
          RecStats tmpRec = new RecStats(item);
          recs.Add(tmpRec);
          // Holds the row type whose property lookups are currently cached. Set* is called again
          // only when the row type changes, so the lookups are not redone for every row.
          Type lastSMPType = null;
          if (isMain)
          {
            // The enumerator is driven by hand so that the first row's time can be taken before
            // the loop. The interval is taken from the first and last row as returned, not from a
            // scan for the lowest and highest time.
            using (var rows = ds.GetRows(item, new ArchDescriptionDB((byte)SmpArchiveTypes.ARCH_MAIN, item.identifyDB), dr, Session, limitSmall, false, true, true))
            {
              count = rows.Count;
              int pos = 0;
              DateTime fromRows = DateTime.MaxValue, toRows = DateTime.MinValue;
              var en = rows.GetEnumerator();
              if (en.MoveNext())
              {
                UniArchiveBase firstRow = en.Current as UniArchiveBase;
                fromRows = firstRow.Time;
                do
                {
                  pos++;
                  UniArchiveBase row = en.Current as UniArchiveBase;
                  toRows = row.Time;
                  Type t = row.GetType();
                  if (t != lastSMPType)
                  {
                    tmpRec.SetMain(t);
                    lastSMPType = t;
                  }
                  tmpRec.AddMain(row);
                  if (OM != null)
                  {
                    // Progress is reported at most every 200 ms. Within the loop a cancel request is
                    // checked only at these moments, and it stops only the current archive loop.
                    TimeSpan sinceLastReport = DateTime.Now - lastProgressReport;
                    if (sinceLastReport.TotalMilliseconds > 200)
                    {
                      // Each archive maps its rows onto 1000 units. For example, pos 100 of count
                      // 400 adds 250 to progressPos. The 1000L product keeps pos × 1000 from
                      // overflowing int. count is at least 1 here because MoveNext already
                      // returned a row.
                      downloadProg.OperationsCompleted = progressPos + (int)((pos * 1000L) / count);
                      OM.ReportProgress(downloadProg, null);
                      lastProgressReport = DateTime.Now;
                      if (OM.isCanceling)
                        break;
                    }
                  }
                } while (en.MoveNext());
              }
              // Widens the overall interval. This runs even after a cancel break, so the rows read
              // so far still count.
              if (fromRows < from) from = fromRows;
              if (toRows > to) to = toRows;
              // A finished or broken-off archive always moves progress to the next 1000 block.
              progressPos += 1000;
            }
            if (var && count >= limitSmall && ShowMessage(parentForm, OM, ref firstTimeMsg))
              return null;
          }
          if (isPQ)
          {
            // Same loop as the main archive, but each row only adds to the PQ event count.
            using (var rows = ds.GetRows(item, new ArchDescriptionDB((byte)SmpArchiveTypes.ARCH_PQEVENTS, item.identifyDB), dr, Session, limitMain, false, true, true))
            {
              count = rows.Count;
              int pos = 0;
              DateTime fromRows = DateTime.MaxValue, toRows = DateTime.MinValue;
              var en = rows.GetEnumerator();
              if (en.MoveNext())
              {
                UniArchiveBase firstRow = en.Current as UniArchiveBase;
                fromRows = firstRow.Time;
                do
                {
                  pos++;
                  UniArchiveBase row = en.Current as UniArchiveBase;
                  toRows = row.Time;
                  Type t = row.GetType();
                  if (t != lastSMPType)
                  {
                    tmpRec.SetPQEvent(t);
                    lastSMPType = t;
                  }
                  tmpRec.AddPQEvent(row);
                  if (OM != null)
                  {
                    TimeSpan sinceLastReport = DateTime.Now - lastProgressReport;
                    if (sinceLastReport.TotalMilliseconds > 200)
                    {
                      downloadProg.OperationsCompleted = progressPos + (int)((pos * 1000L) / count);
                      OM.ReportProgress(downloadProg, null);
                      lastProgressReport = DateTime.Now;
                      if (OM.isCanceling)
                        break;
                    }
                  }
                } while (en.MoveNext());
              }
              if (fromRows < from) from = fromRows;
              if (toRows > to) to = toRows;
              progressPos += 1000;
            }
            if (var && count >= limitMain && ShowMessage(parentForm, OM, ref firstTimeMsg))
              return null;
          }
          if (isJaltaro)
          {
            // Same loop again. The meter readings are summed into energy totals, and FinishJaltaro
            // closes the last run even after a cancel break.
            using (var rows = ds.GetRows(item, new ArchDescriptionDB((byte)SmpArchiveTypes.ARCH_JALTARO, item.identifyDB), dr, Session, limitBig, false, true, true))
            {
              count = rows.Count;
              int pos = 0;
              DateTime fromRows = DateTime.MaxValue, toRows = DateTime.MinValue;
              var en = rows.GetEnumerator();
              if (en.MoveNext())
              {
                UniArchiveBase firstRow = en.Current as UniArchiveBase;
                fromRows = firstRow.Time;
                do
                {
                  pos++;
                  UniArchiveBase row = en.Current as UniArchiveBase;
                  toRows = row.Time;
                  Type t = row.GetType();
                  if (t != lastSMPType)
                  {
                    tmpRec.SetJaltaro(t);
                    lastSMPType = t;
                  }
                  tmpRec.AddJaltaro(row);
                  if (OM != null)
                  {
                    TimeSpan sinceLastReport = DateTime.Now - lastProgressReport;
                    if (sinceLastReport.TotalMilliseconds > 200)
                    {
                      downloadProg.OperationsCompleted = progressPos + (int)((pos * 1000L) / count);
                      OM.ReportProgress(downloadProg, null);
                      lastProgressReport = DateTime.Now;
                      if (OM.isCanceling)
                        break;
                    }
                  }
                } while (en.MoveNext());
              }
              if (fromRows < from) from = fromRows;
              if (toRows > to) to = toRows;
              tmpRec.FinishJaltaro();
              progressPos += 1000;
            }
            if (var && count >= limitBig && ShowMessage(parentForm, OM, ref firstTimeMsg))
              return null;
            // FinishJaltaro has already run inside the block above, so skip the call below. A second
            // call would add the last run twice.
            continue;
          }
          // Runs only when Jaltaro was not read. Prev is still MaxValue, so FinishJaltaro sets the
          // four totals to NegativeInfinity. Without this call they would stay 0, and IsAnyData
          // and Export would treat them as real values.
          tmpRec.FinishJaltaro();
        }
        // Also catches a cancel that only broke an inner row loop, so a partial report is never
        // written.
        if (OM != null && OM.isCanceling)
          return null;
        if (OM != null)
        {
          downloadProg.OperationsCompleted = progressPos;
          OM.ReportProgress(downloadProg, null);
        }
        // With CreateEmptyFiles off, no file is created when no record gathered any value.
        if (config.CreateEmptyFiles == false)
        {
          bool anyData = false;
          foreach (var item in recs)
          {
            if (item.IsAnyData())
            {
              anyData = true;
              break;
            }
          }
          if (!anyData)
            return null;
        }

        // A true result ends the export without writing. The call may also change fileName and
        // Auto through their ref parameters.
        if (ENVIS.Facade.Export.ExistFile(ref fileName, parentForm, ref Auto))
          return null;

        XlCellFormatting formatText = new XlCellFormatting() { Font = XlFont.CustomFont("Tahoma", 8)};
        XlCellFormatting formatHeader = new XlCellFormatting() { Font = XlFont.CustomFont("Tahoma", 16) };
        formatHeader.Font.Bold = true;
        XlCellFormatting formatSubheader = new XlCellFormatting() { Font = XlFont.CustomFont("Tahoma", 8) };
        formatSubheader.Font.Bold = true;

        // The extension is compared exactly, so only ".xls" gives XLS; every other extension,
        // including ".XLS", gives CSV.
        EFileType type = Path.GetExtension(fileName) == ".xls" ? EFileType.XLS : EFileType.CSV;
        // Creates the target folder first, so ExportToXlsCsv can create the file there.
        string sdir = Path.GetDirectoryName(Path.GetFullPath(fileName));
        if (Directory.Exists(sdir) == false)
          Directory.CreateDirectory(sdir);
        ExportToXlsCsv export = new ExportToXlsCsv(fileName, type, config);
        IXlSheet XLsheet = null;
        if (type == EFileType.XLS)
        {
          // Reads ExportToXlsCsv's private fields by name. If a field is renamed there, GetField
          // returns null and these lines throw NullReferenceException.
          XLsheet = typeof(ExportToXlsCsv).GetField("XLsheet", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(export) as IXlSheet;

          (typeof(ExportToXlsCsv).GetField("XLNumFrmt", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(export) as XlCellFormatting).Font = XlFont.CustomFont("Tahoma", 8);
          (typeof(ExportToXlsCsv).GetField("XLTimeFrmt", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(export) as XlCellFormatting).Font = XlFont.CustomFont("Tahoma", 8);

          // Column layout for the xls report: object, record name and model first, then value/time
          // pairs, energies and the rest.
          using (var ex = XLsheet.CreateColumn() as IXlColumn) { ex.WidthInPixels = 182; ex.Formatting = formatText;}
          using (var ex = XLsheet.CreateColumn() as IXlColumn) { ex.WidthInPixels = 120; ex.Formatting = formatText;}
          using (var ex = XLsheet.CreateColumn() as IXlColumn) { ex.WidthInPixels = 120; ex.Formatting = formatText;}
          // Twelve columns hold the six main statistics as value/time pairs. Only the odd (time)
          // columns get a fixed width of 120.
          for (int index = 0; index < 12; index++)
            using (var ex = XLsheet.CreateColumn() as IXlColumn) 
            {
              if (index % 2 == 1)
                ex.WidthInPixels = 120;
              ex.Formatting = formatText;
            }
          // Four wider columns for the energy totals. The two columns after them keep the default
          // width.
          using (var ex = XLsheet.CreateColumn() as IXlColumn) { ex.WidthInPixels = 175; ex.Formatting = formatText; }
          using (var ex = XLsheet.CreateColumn() as IXlColumn) { ex.WidthInPixels = 175; ex.Formatting = formatText; }
          using (var ex = XLsheet.CreateColumn() as IXlColumn) { ex.WidthInPixels = 175; ex.Formatting = formatText; }
          using (var ex = XLsheet.CreateColumn() as IXlColumn) { ex.WidthInPixels = 175; ex.Formatting = formatText; }
          using (var ex = XLsheet.CreateColumn() as IXlColumn) { ex.Formatting = formatText; }
          using (var ex = XLsheet.CreateColumn() as IXlColumn) { ex.Formatting = formatText; }

          if (isMain)
          {
            // FromLTRB takes left, top, right, bottom. (3,4,4,4) joins columns 3 and 4 of row 4,
            // so each main statistic's heading spans its value and time columns. The heading row
            // gets an empty cell after each title for this reason.
            XLsheet.MergedCells.Add(XlCellRange.FromLTRB(3, 4, 4, 4));
            XLsheet.MergedCells.Add(XlCellRange.FromLTRB(5, 4, 6, 4));
            XLsheet.MergedCells.Add(XlCellRange.FromLTRB(7, 4, 8, 4));
            XLsheet.MergedCells.Add(XlCellRange.FromLTRB(9, 4, 10, 4));
            XLsheet.MergedCells.Add(XlCellRange.FromLTRB(11, 4, 12, 4));
            XLsheet.MergedCells.Add(XlCellRange.FromLTRB(13, 4, 14, 4));
          }

          // In xls the title is written straight to the sheet so it can use the large bold format.
          // CSV gets the same text through the exporter.
          using (IXlRow row = XLsheet.CreateRow())
          {
            using (IXlCell cell = row.CreateCell())
            { cell.Formatting = formatHeader; cell.Value = Resources.GlobalTR.StationsReport; }
          }
        }
        else
        {
          export.SetCellData(Resources.GlobalTR.StationsReport);
          export.NextRow();
        }

        export.SetCellData(Resources.GlobalTR.Interval);
        // Shows the requested range when one was given, otherwise the span of the rows actually
        // read, in local time.
        export.SetCellData(dr != null ? dr.DateMin.ToLocalTime() : from.ToLocalTime());
        export.SetCellData(dr != null ? dr.DateMax.ToLocalTime() : to.ToLocalTime());
        export.NextRow();
        export.SetCellData(Resources.GlobalTR.ReportOfTheHighestMeanValues);
        export.NextRow();
        export.NextRow();
        // Creates the header row directly and places it in the exporter's private XLrow field. The
        // following SetCellData calls then write into a row that already has the subheader format.
        if (type == EFileType.XLS)
        {
          IXlRow XLrow = XLsheet.CreateRow();
          XLrow.Formatting = formatSubheader;
          typeof(ExportToXlsCsv).GetField("XLrow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(export, XLrow);
        }
        // Header order must match RecStats.Export column for column. Each main statistic is
        // followed by an empty cell for its time column.
        export.SetCellData(Resources.GlobalTR.Object);
        export.SetCellData(Resources.GlobalTR.RecordName);
        export.SetCellData(Resources.GlobalTR.Model);
        if (isMain)
        {
          export.SetCellData(Resources.GlobalTR.MaxApparentPower + " [kVA]"); export.SetCellData("");
          export.SetCellData(Resources.GlobalTR.MaxActivePower + " [kW]"); export.SetCellData("");
          export.SetCellData(Resources.GlobalTR.MinActivePower + " [kW]"); export.SetCellData("");
          export.SetCellData(Resources.GlobalTR.MaxCurrent + " [A]"); export.SetCellData("");
          export.SetCellData(Resources.GlobalTR.MinVoltageLL + " [V]"); export.SetCellData("");
          export.SetCellData(Resources.GlobalTR.MaxVoltageLL + " [V]"); export.SetCellData("");
        }
        if (isJaltaro)
        {
          export.SetCellData(Resources.GlobalTR.ActiveEnergyImport + " [kWh]");
          export.SetCellData(Resources.GlobalTR.ActiveEnergyExport + " [kWh]");
          export.SetCellData(Resources.GlobalTR.ReactiveEnergyInductive + " [kvar]");
          export.SetCellData(Resources.GlobalTR.ReactiveEnergyCapacitive + " [kvar]");
        }
        if (isPQ)
        {
          export.SetCellData(GlobalTR.PQEvents);
        }
        if (type == EFileType.XLS)
        {
          // Reads back whichever row the exporter holds now and applies the subheader format to it
          // again before NextRow closes the row.
          IXlRow XLrow = typeof(ExportToXlsCsv).GetField("XLrow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(export) as IXlRow;
          XLrow.Formatting = formatSubheader;
        }
        export.NextRow();

        // One report line per collected record, with the same archive flags as the header so the
        // columns line up.
        foreach (RecStats item in recs)
        {
          item.Export(export, isMain, isJaltaro, isPQ);
          export.NextRow();
        }
        export.Close();
        // Close runs only on success. An exception thrown earlier leaves the exporter open.
        return from == DateTime.MaxValue ? null : new DateRange(from, to);
      }
      catch (Exception ex)
      {
        throw ex;
      }
      finally
      {
        // Only a session created in this method is cleaned up. Its transaction is rolled back,
        // because the export only reads. A caller's session and transaction are left untouched.
        if (session == null && Session != null)
        {
          if (transactionStarted)
          {
            ds.DataStore.RollBackTransactionG(Session as Session);
            transactionStarted = false;
          }
          Session.Dispose();
        }
      }

    }
    /// <summary>
    /// Shows the limit warning at most once per export, because the flag is cleared on first use.
    /// Returns true, and cancels the operation, only when the user picks Cancel. With no form, the
    /// static overload returns OK, so the result is false.
    /// </summary>
    public bool ShowMessage(Form frm, IOperationManager OM, ref bool showMSG)
    {
      if (showMSG == false)
        return false;
      showMSG = false;
      if (ShowMessage(frm, GlobalTR.ExportStatisticsOfRecordsIsLimitedInThisUnregisteredVersionOfStationExportPluginPlea81B8DF84, GlobalTR.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, DialogResult.OK) == DialogResult.Cancel)
      {
        OM?.CancelOperation();
        Log.Debug("Export statistics was canceled after unlicensed limit reached");
        return true;
      }
      return false;
    }

    /// <summary>
    /// Without a form there is no dialog and defaultRes is returned. Otherwise Invoke runs the box
    /// on the form's UI thread and blocks until it closes, so dr is set before it is returned. This
    /// lets Export run on a worker thread.
    /// </summary>
    public static DialogResult ShowMessage(Form frm, String text, String caption, MessageBoxButtons buttons, MessageBoxIcon icon, DialogResult defaultRes)
    {
      if (frm == null)
        return defaultRes;
      DialogResult dr = DialogResult.None;

      frm.Invoke(new MethodInvoker(() => { dr = AdvancedMessageBox.Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1); }));
      return dr;
    }

    #endregion

    /// <summary>
    /// Shared logger for the plugin class.
    /// </summary>
    protected static readonly ILog Log = LogManager.GetLogger(typeof(StationExport));

    /// <summary>
    /// Statistics gathered for one record across the archive loops. Set* calls cache property
    /// lookups for a row type, Add* calls fold in single rows, and Export writes one report line.
    /// FinishJaltaro must run once after the Jaltaro rows, or once with no Jaltaro rows at all.
    /// </summary>
    class RecStats
    {
      SmpMeasNameDB rec;
      /// <summary>
      /// Maxima start at MinValue and minima at MaxValue. Export and IsAnyData read an untouched
      /// sentinel as "no value". maxI and the voltage pair are shared by several phases, so they
      /// keep the extreme over all of them.
      /// </summary>
      float maxS, maxP, minP, maxI, maxU, minU;
      DateTime maxTS, maxTP, minTP, maxTI, maxTU, minTU;
      int PQCnt;
      /// <summary>
      /// Energy sums in Wh and varh. Export divides them by 1000 for the kWh and kvar columns.
      /// </summary>
      double EPp, EPm, EQL, EQC;
      /// <summary>
      /// First reading of the current rising run of meter readings; see AddJaltaro.
      /// </summary>
      double EPpL, EPmL, EQLL, EQCL;
      /// <summary>
      /// Last accepted reading. MaxValue means no valid reading yet.
      /// </summary>
      double EPpPrev, EPmPrev, EQLPrev, EQCPrev;
      /// <summary>
      /// Property descriptors for the current main and Jaltaro row types. A null entry means the
      /// type lacks that value, and it is skipped.
      /// </summary>
      PropertyDescEx propS, propP, propI1, propI2, propI3, propI4, propI5, propI6, propI7, propI8, propU12, propU23, propU31;
      PropertyDescEx propEPp, propEPm, propEQL, propEQC;
      /// <summary>
      /// Getter for the byte field Type of the current PQ event row type, or null when that type
      /// has no such field.
      /// </summary>
      QUADETOR.Types.FieldAcces.FieldGetDelegate<byte> fType;

      public RecStats(SmpMeasNameDB rec)
      {
        this.rec = rec;
        maxS = Single.MinValue;
        maxP = Single.MinValue;
        minP = Single.MaxValue;
        maxI = Single.MinValue;
        maxU = Single.MinValue;
        minU = Single.MaxValue;
        EPp = EPm = EQL = EQC = 0;
        EPpL = EPmL = EQLL = EQCL = Double.MaxValue;
        EPpPrev = EPmPrev = EQLPrev = EQCPrev = Double.MaxValue;
      }
      /// <summary>
      /// Each value first tries its averaged property name, then the plain one, through GetProp.
      /// </summary>
      public void SetMain(Type t)
      {
        propS = GetProp("S_avg_3S_C", "S_3S_C", t);
        propP = GetProp("P_avg_3P_C", "P_3P_C", t);
        propU12 = GetProp("U_avg_U12_C", "U_U12_C", t);
        propU23 = GetProp("U_avg_U23_C", "U_U23_C", t);
        propU31 = GetProp("U_avg_U31_C", "U_U31_C", t);
        propI1 = GetProp("I_avg_I1_C", "I_I1_C", t);
        propI2 = GetProp("I_avg_I2_C", "I_I2_C", t);
        propI3 = GetProp("I_avg_I3_C", "I_I3_C", t);
        propI4 = GetProp("I_avg_I4_C", "I_I4_C", t);
        propI5 = GetProp("I_avg_I5_C", "I_I5_C", t);
        propI6 = GetProp("I_avg_I6_C", "I_I6_C", t);
        propI7 = GetProp("I_avg_I7_C", "I_I7_C", t);
        propI8 = GetProp("I_avg_I8_C", "I_I8_C", t);
      }
      public void AddMain(UniArchiveBase row)
      {
        SetMax(propS, row, ref maxS, ref maxTS);
        SetMaxMin(propP, row, ref maxP, ref minP, ref maxTP, ref minTP);
        // All eight currents feed one max, so the report shows the single highest phase current
        // and when it occurred. A later phase wins only if it is strictly higher.
        SetMax(propI1, row, ref maxI, ref maxTI);
        SetMax(propI2, row, ref maxI, ref maxTI);
        SetMax(propI3, row, ref maxI, ref maxTI);
        SetMax(propI4, row, ref maxI, ref maxTI);
        SetMax(propI5, row, ref maxI, ref maxTI);
        SetMax(propI6, row, ref maxI, ref maxTI);
        SetMax(propI7, row, ref maxI, ref maxTI);
        SetMax(propI8, row, ref maxI, ref maxTI);
        // The three line-to-line voltages share one max and one min, so the report shows the
        // extremes over all phases.
        SetMaxMin(propU12, row, ref maxU, ref minU, ref maxTU, ref minTU);
        SetMaxMin(propU23, row, ref maxU, ref minU, ref maxTU, ref minTU);
        SetMaxMin(propU31, row, ref maxU, ref minU, ref maxTU, ref minTU);
      }
      /// <summary>
      /// Looked up once per row type. If the field is missing, the rows of that type are not
      /// counted.
      /// </summary>
      public void SetPQEvent(Type t)
      {
        FieldInfo fieldType = t.GetField("Type");
        fType = fieldType == null ? null : QUADETOR.Types.FieldAcces.GetFieldGetDelegate<byte>(fieldType);
      }
      public void AddPQEvent(UniArchiveBase row)
      {
        if (fType == null)
          return;
        // Only events whose Type byte is at most 5 are counted.
        byte Type = fType(row);
        if (Type <= 5)
          PQCnt++;
      }
      public void NoPQ()
      {
        PQCnt = Int32.MinValue;
      }

      /// <summary>
      /// Jaltaro columns are read by exact name, without a fallback name.
      /// </summary>
      public void SetJaltaro(Type t)
      {
        propEPp = PropertyDescEx.GetByName2("T/+A_+A_C", t);
        propEPm = PropertyDescEx.GetByName2("T/-A_-A_C", t);
        propEQL = PropertyDescEx.GetByName2("T/+R-R_+R_C", t);
        propEQC = PropertyDescEx.GetByName2("T/+R-R_-R_C", t);
      }
      public void AddJaltaro(UniArchiveBase row)
      {
        AddJaltaro(propEPp, row, ref EPp, ref EPpPrev, ref EPpL);
        AddJaltaro(propEPm, row, ref EPm, ref EPmPrev, ref EPmL);
        AddJaltaro(propEQL, row, ref EQL, ref EQLPrev, ref EQLL);
        AddJaltaro(propEQC, row, ref EQC, ref EQCPrev, ref EQCL);
      }
      public void FinishJaltaro()
      {
        FinishJaltaro(ref EPp, ref EPpPrev, ref EPpL);
        FinishJaltaro(ref EPm, ref EPmPrev, ref EPmL);
        FinishJaltaro(ref EQL, ref EQLPrev, ref EQLL);
        FinishJaltaro(ref EQC, ref EQCPrev, ref EQCL);
      }

      /// <summary>
      /// Cell order must match the header built in StationExport.Export. Missing values become "-
      /// -" cells, so later columns stay aligned.
      /// </summary>
      public void Export(ExportToXlsCsv export, bool isMain, bool isJaltaro, bool isPQ)
      {
        export.SetCellData(rec.identifyDB.objekt.ToString());
        export.SetCellData(rec.measName);
        export.SetCellData(rec.identifyDB.ToString());
        if (isMain)
        {
          // Power values are divided by 1000 for the kVA and kW columns. Current and voltage are
          // written unscaled.
          AddData1000(maxS, Single.MinValue, maxTS, export);
          AddData1000(maxP, Single.MinValue, maxTP, export);

          AddData1000(minP, Single.MaxValue, minTP, export);
          AddData(maxI, Single.MinValue, maxTI, export);
          AddData(minU, Single.MaxValue, minTU, export);
          AddData(maxU, Single.MinValue, maxTU, export);
        }
        if (isJaltaro)
        {
          AddData(EPp, export);
          AddData(EPm, export);
          AddData(EQL, export);
          AddData(EQC, export);
        }
        // The PQ column holds the plain event count; 0 when no event qualified.
        if (isPQ)
        {
          export.SetCellData(PQCnt);
        }
      }
      /// <summary>
      /// Writes a value/time pair and always uses two cells. For example, maxS 12500 becomes 12.5
      /// plus its local time.
      /// </summary>
      void AddData1000(float val, float noVal, DateTime time, ExportToXlsCsv export)
      {
        if (val == noVal)
        {
          export.SetCellData("- -");
          export.SetCellData("- -");
        }
        else
        {
          export.SetCellData(val / 1000);
          export.SetCellData(time.ToLocalTime());
        }
      }

      /// <summary>
      /// Same as AddData1000, but the value is written without scaling.
      /// </summary>
      void AddData(float val, float noVal, DateTime time, ExportToXlsCsv export)
      {
        if (val == noVal)
        {
          export.SetCellData("- -");
          export.SetCellData("- -");
        }
        else
        {
          export.SetCellData(val);
          export.SetCellData(time.ToLocalTime());
        }
      }

      /// <summary>
      /// Energy totals are divided by 1000 for kWh and kvar. NegativeInfinity, set by FinishJaltaro,
      /// marks no data.
      /// </summary>
      void AddData(double val, ExportToXlsCsv export)
      {
        if (val == Double.NegativeInfinity)
        {
          export.SetCellData("- -");
        }
        else
        {
          export.SetCellData(val / 1000);
        }
      }

      /// <summary>
      /// Energy meter readings are running totals that can drop back, after a meter reset or a
      /// wrap. Sum collects each rising run as its last value minus its first. Prev starts at
      /// Double.MaxValue, so the first valid reading always counts as a drop: it adds MaxValue -
      /// MaxValue = 0 and becomes Last. For example, readings 100, 150, 10, 40 add 0, then 150 -
      /// 100 = 50 at the drop to 10, and FinishJaltaro adds 40 - 10 = 30, giving 80.
      /// </summary>
      void AddJaltaro(PropertyDescEx prop, UniArchiveBase row, ref double Sum, ref double Prev, ref double Last)
      {
        if (prop == null)
          return;
        object val = prop.GetValue(row);
        double d;
        if (val is double)
          d = (double)val;
        else if (val is float)
          d = (float)val;
        else
          return;
        if (QUADETORConvert.IsNaNInfinityOrMaxMin(d))
          return;

        if (d < Prev)
        {
          Sum += Prev - Last;
          Last = d;
        }
        Prev = d;
      }
      /// <summary>
      /// Adds the last rising run. For example, after readings 100, 150 only, the sum is 0 + (150 −
      /// 100) = 50. When no valid reading arrived, Prev is still MaxValue and the sum becomes
      /// NegativeInfinity to mark no data.
      /// </summary>
      void FinishJaltaro(ref double Sum, ref double Prev, ref double Last)
      {
        if (Prev == Double.MaxValue)
        {
          Sum = Double.NegativeInfinity;
          return;
        }
        Sum += Prev - Last;
      }
      /// <summary>
      /// Returns the first name's descriptor if the type has it, else the second one's, else null.
      /// </summary>
      PropertyDescEx GetProp(string name, string name2, Type t)
      {
        PropertyDescEx prop = PropertyDescEx.GetByName2(name, t);
        if (prop != null)
          return prop;
        return PropertyDescEx.GetByName2(name2, t);
      }
      /// <summary>
      /// Non-float values and values rejected by IsNaNInfinityOrMaxMin never change the max. Ties
      /// keep the earlier time.
      /// </summary>
      void SetMax(PropertyDescEx prop, UniArchiveBase row, ref float max, ref DateTime maxT)
      {
        if (prop == null)
          return;
        object val = prop.GetValue(row);
        if (val is float)
        {
          float f = (float)val;
          if (f > max && QUADETORConvert.IsNaNInfinityOrMaxMin(f) == false)
          {
            max = f;
            maxT = row.Time;
          }
        }
      }
      /// <summary>
      /// The max and min are checked independently, so the first valid value sets both.
      /// </summary>
      void SetMaxMin(PropertyDescEx prop, UniArchiveBase row, ref float max, ref float min, ref DateTime maxT, ref DateTime minT)
      {
        if (prop == null)
          return;
        object val = prop.GetValue(row);
        if (val is float)
        {
          float f = (float)val;
          if (f > max && QUADETORConvert.IsNaNInfinityOrMaxMin(f) == false)
          {
            max = f;
            maxT = row.Time;
          }
          if (f < min && QUADETORConvert.IsNaNInfinityOrMaxMin(f) == false)
          {
            min = f;
            minT = row.Time;
          }

        }
      }
      /// <summary>
      /// True if any statistic moved off its sentinel. The energy part relies on FinishJaltaro
      /// having run, because before that call the sums start at 0, not at NegativeInfinity.
      /// </summary>
      public bool IsAnyData()
      {
        return maxS != Single.MinValue || 
          maxP != Single.MinValue || minP != Single.MaxValue || 
          maxI != Single.MinValue || 
          maxU != Single.MinValue || minU != Single.MaxValue || 
          EPp != Double.NegativeInfinity || 
          EPm != Double.NegativeInfinity || 
          EQL != Double.NegativeInfinity || 
          EQC != Double.NegativeInfinity || PQCnt != 0;
      }
    }
  }
}
