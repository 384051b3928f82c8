using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using DevExpress.Export.Xl;
using ENVIS.Model;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

namespace ENVIS.Business
{
    /// <summary>
    /// Writes archive records into one spreadsheet (.xls) or CSV file. SetProps chooses the columns
    /// (the properties of the archive type that its configuration enables), AddExportColumns
    /// writes the caption and the header row, AddCellsData writes one record per row. Reports
    /// write free cells with SetCellData and NextRow. Close ends the file.
    /// Numbers, times, empty and NaN values are written as the ExportConfig says.
    /// </summary>
    public class ExportToXlsCsv
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ExportToXlsCsv));

        public int column;
        public int row;
        /// <summary>
        /// Set when energy is exported as differences: each energy or counter column is followed
        /// by a column with the difference to the previous record.
        /// </summary>
        public bool AddDeltaToCounters;
        private double?[] lastCounter;

        private readonly string fileName;
        private readonly EFileType fileType;
        private readonly ExportConfig config;
        private readonly bool csv;
        private readonly CultureInfo culture;
        private readonly TimeZoneInfo timeZone;

        /// <summary>
        /// The columns: SetProps fills it, a caller may replace it (e.g. from the data of the first
        /// row) before AddExportColumns.
        /// </summary>
        public List<PropertyDescEx> exportedProperties = new List<PropertyDescEx>();
        private string caption;
        private int rowsCount;
        /// <summary>Set while the column names wait for the first record, whose arrays give their element count.</summary>
        private bool arrayNames;

        private StreamWriter csvWriter;
        private readonly List<string> csvRow = new List<string>();

        private Stream xlsStream;
        private IXlExporter XLexporter;
        private IXlDocument XLdocument;
        private IXlSheet XLsheet;
        private IXlRow XLrow;
        private XlCellFormatting XLNumFrmt;
        private XlCellFormatting XLTimeFrmt;

        public ExportToXlsCsv(string fileName, EFileType fileType, ExportConfig config)
        {
            this.fileName = fileName;
            this.fileType = fileType;
            this.config = config ?? new ExportConfig(true);
            // A setting read back from XML keeps no culture (decimalInd 0 is not stored); it is the culture its
            // decimalInd names, as the export form's own setter makes it.
            culture = this.config.culture ?? new CultureInfo(this.config.decimalInd == 0 ? "cs-CZ" : "en-US", false);
            timeZone = this.config.GetTimeZone();
            csv = fileType == EFileType.CSV || string.Equals(Path.GetExtension(fileName), ".csv", StringComparison.OrdinalIgnoreCase);

            string dir = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            if (csv)
            {
                csvWriter = new StreamWriter(fileName, false, new UTF8Encoding(this.config.BOM));
            }
            else
            {
                xlsStream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                XLexporter = XlExport.CreateExporter(XlDocumentFormat.Xls);
                XLdocument = XLexporter.CreateDocument(xlsStream);
                XLsheet = XLdocument.CreateSheet();
                XLNumFrmt = new XlCellFormatting();
                XLNumFrmt.NumberFormat = string.IsNullOrEmpty(this.config.numberFormat) ? "0.00" : this.config.numberFormat;
                XLTimeFrmt = new XlCellFormatting();
                XLTimeFrmt.NumberFormat = "yyyy-MM-dd HH:mm:ss";
            }
        }

        #region columns
        /// <summary>
        /// Columns of a SMY/SMZ archive, from its status (the device configuration of those meters).
        /// </summary>
        public void SetProps(Type archType, QuadetorStructure status, int rowsCount, string caption)
        {
            SetProps(GetProps(archType, status), rowsCount, caption);
        }

        /// <summary>
        /// Columns of an archive as its archive configuration enables them (all when it is null).
        /// </summary>
        public void SetProps(Type archType, SmpArcConfig arcConfig, int rowsCount, string caption, SmpIdentify ident)
        {
            SetProps(GetProps(archType, arcConfig), rowsCount, caption);
        }

        /// <summary>
        /// Columns already chosen by the caller.
        /// </summary>
        public void SetProps(List<PropertyDescEx> props, int rowsCount, string caption, byte archNum, UniDataStore ds, SmpMeasNameDB record, QUADETOR.Types.DateRange range)
        {
            SetProps(props, rowsCount, caption);
        }

        /// <summary>
        /// Columns of an archive of a record in a data store: the quantities of its row types.
        /// </summary>
        public void SetProps(UniDataStore ds, ArchDescriptionDB archive, SmpMeasNameDB record, int rowsCount, string caption, QUADETOR.Types.DateRange range)
        {
            SetProps(QuantityDescriptAttribute.sortProps(new List<PropertyDescEx>(ds.GetProperties(record, archive.ArchNum, range, false)), SmpSimonMainDBBase.BandOrder), rowsCount, caption);
        }

        private static List<PropertyDescEx> GetProps(Type archType, QuadetorStructure cfg)
        {
            List<PropertyDescEx> props = QuantityDescriptAttribute.sortProps(PropertyDescEx.GetProperties(archType, cfg), SmpSimonMainDBBase.BandOrder);
            ModelFunc.ExtractArrays(props, cfg, true);
            return props;
        }

        private void SetProps(List<PropertyDescEx> props, int rowsCount, string caption)
        {
            exportedProperties = props ?? new List<PropertyDescEx>();
            this.rowsCount = rowsCount;
            this.caption = caption;
        }

        /// <summary>
        /// Writes the caption (and the configured header text) and the column names with units (with an array
        /// column, at the first record).
        /// </summary>
        public void AddExportColumns()
        {
            if (!string.IsNullOrEmpty(config.Header))
            {
                SetCellData(config.Header);
                NextRow();
            }
            if (!string.IsNullOrEmpty(caption))
            {
                SetCellData(caption);
                NextRow();
            }
            // An array column (the Trend's and oscillograms' float[] channels) takes one column per element.
            arrayNames = exportedProperties.Exists(p => p.GetReturnType().IsArray);
            if (!arrayNames)
                AddColumnNames(null);
        }

        /// <summary>
        /// Writes the column names; an array's elements are named by the array's name and the element's
        /// number from 1 (U1_h,1, U1_h,2...).
        /// </summary>
        private void AddColumnNames(object record)
        {
            arrayNames = false;
            foreach (PropertyDescEx p in exportedProperties)
            {
                Array a = record == null ? null : GetValue(p, record) as Array;
                string name = p.GetUserNameWithUnit(false, false);
                if (a == null)
                    SetCellData(name);
                else
                {
                    // the element's number goes between the name and its unit
                    int unit = p.GetUserName(false, false).Length;
                    for (int j = 1; j <= a.Length; j++)
                        SetCellData(name.Insert(unit, j.ToString()));
                }
                if (IsCounter(p))
                    SetCellData("\u0394 " + p.GetUserNameWithUnit(false, false));
            }
            NextRow();
        }

        /// <summary>
        /// Writes one record: the value of every column, in column order.
        /// </summary>
        public void AddCellsData(object record)
        {
            if (record == null)
                return;
            if (arrayNames)
                AddColumnNames(record);
            if (lastCounter == null || lastCounter.Length != exportedProperties.Count)
                lastCounter = new double?[exportedProperties.Count];
            for (int i = 0; i < exportedProperties.Count; i++)
            {
                PropertyDescEx p = exportedProperties[i];
                object v = GetValue(p, record);
                SetCellData(v);
                if (IsCounter(p))
                {
                    double? d = null;
                    if (v is IConvertible && !(v is string) && !(v is DateTime))
                        d = Convert.ToDouble(v);
                    SetCellData(d.HasValue && lastCounter[i].HasValue ? (object)(d.Value - lastCounter[i].Value) : null);
                    lastCounter[i] = d;
                }
            }
            NextRow();
        }
        private static object GetValue(PropertyDescEx p, object record)
        {
            try
            {
                return p.GetValue(record);
            }
            catch (Exception ex)
            {
                log.Debug("Can't read " + p.GetName(), ex);
                return null;
            }
        }
        private bool IsCounter(PropertyDescEx p)
        {
            return AddDeltaToCounters && p.QuantityAtribute != null
                && (p.QuantityAtribute.DataType == DataTypeEnum.Energy || p.QuantityAtribute.DataType == DataTypeEnum.Counter);
        }
        #endregion

        #region cells
        /// <summary>
        /// Sets the range the report cells go into: the next cell is written at column x, row y
        /// (1-based), for CSV the rows before it stay empty.
        /// </summary>
        public void SetRange(int x, int y, bool visible)
        {
            while (row < y - 1)
                NextRow();
            while (column < x - 1)
                SetCellData(null);
        }

        /// <summary>
        /// Writes one cell to the right of the last one.
        /// </summary>
        public void SetCellData(object value)
        {
            // An array (a Trend or oscillogram channel) is written as its elements, one cell each.
            if (value is Array)
            {
                foreach (object o in (Array)value)
                    SetCellData(o);
                return;
            }
            if (csv)
                csvRow.Add(ToText(value));
            else
            {
                if (XLrow == null)
                    XLrow = XLsheet.CreateRow();
                if (value is DateTime)
                    XLrow.AddCell(ToLocal((DateTime)value), XLTimeFrmt);
                else if (value is float || value is double || value is decimal)
                {
                    double d = Convert.ToDouble(value);
                    if (double.IsNaN(d) || double.IsInfinity(d))
                        XLrow.AddCell(config.NaNStr ?? "");
                    else
                        XLrow.AddCell(d, XLNumFrmt);
                }
                else if (value is int || value is uint || value is long || value is ulong || value is short || value is ushort || value is byte || value is sbyte)
                    XLrow.AddCell(Convert.ToDouble(value));
                else if (value is bool)
                    XLrow.AddCell((bool)value);
                else
                    XLrow.AddCell(value == null ? (config.NullStr ?? "") : value.ToString());
            }
            column++;
        }

        /// <summary>
        /// Ends the current row; the next cell starts a new one.
        /// </summary>
        public void NextRow()
        {
            if (csv)
            {
                csvWriter.WriteLine(string.Join(config.separator, csvRow));
                csvRow.Clear();
            }
            else
            {
                if (XLrow == null)
                    XLrow = XLsheet.CreateRow();
                XLrow.Dispose();
                XLrow = null;
            }
            column = 0;
            row++;
        }

        private DateTime ToLocal(DateTime t)
        {
            if (t.Kind == DateTimeKind.Utc)
                return timeZone == null ? t.ToLocalTime() : TimeZoneInfo.ConvertTimeFromUtc(t, timeZone);
            return t;
        }

        private string ToText(object value)
        {
            string s;
            if (value == null)
                s = config.NullStr ?? "";
            else if (value is DateTime)
            {
                string f = string.IsNullOrEmpty(config.timeFormat) ? config.timeFormatEx : config.timeFormat;
                s = ToLocal((DateTime)value).ToString(string.IsNullOrEmpty(f) ? "G" : f, culture);
            }
            else if (value is float || value is double || value is decimal)
            {
                double d = Convert.ToDouble(value);
                if (double.IsNaN(d) || double.IsInfinity(d))
                    s = config.NaNStr ?? "";
                else
                    s = string.IsNullOrEmpty(config.numberFormat) ? d.ToString(culture) : d.ToString(config.numberFormat, culture);
            }
            else if (value is IFormattable)
                s = ((IFormattable)value).ToString(null, culture);
            else
                s = value.ToString();
            // A text holding the separator, a quote or a line break is quoted.
            if (s.Contains(config.separator) || s.Contains("\"") || s.Contains("\n"))
                s = "\"" + s.Replace("\"", "\"\"") + "\"";
            return s;
        }
        #endregion

        /// <summary>
        /// Ends the last row and closes the file.
        /// </summary>
        public void Close()
        {
            try
            {
                // An archive without records still gets its column names.
                if (arrayNames)
                    AddColumnNames(null);
                if (csv)
                {
                    if (csvWriter != null)
                    {
                        if (csvRow.Count > 0)
                            NextRow();
                        csvWriter.Close();
                        csvWriter = null;
                    }
                }
                else if (XLdocument != null)
                {
                    if (XLrow != null)
                    {
                        XLrow.Dispose();
                        XLrow = null;
                    }
                    XLsheet.Dispose();
                    XLdocument.Dispose();
                    xlsStream.Close();
                    XLdocument = null;
                }
            }
            catch (Exception ex)
            {
                log.Error("Can't close " + fileName, ex);
            }
        }
    }
}
