// Stand-in for the DevExpress namespace DevExpress.Export.Xl (not served by any registry): members as the project calls them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;

namespace DevExpress.Export.Xl
{
    /// <summary>
    /// Builds workbooks in memory: the exporter hands out a Document, and its sheets, rows and
    /// cells record indexes, values and formatting. Nothing is written until the Document is
    /// disposed, whereas the DevExpress library writes rows out as they are created. Dispose runs
    /// only once and picks a SheetWriter path by format. Each path reads Sheet.Grid, which orders
    /// cells by row and column and gives a cell without formatting its column's formatting.
    /// CreateRow and CreateCell without an index continue after the last one created or skipped.
    /// </summary>
    public enum XlDocumentFormat { Xlsx, Xls, Csv }
    public enum XlVariantValueType { None, Boolean, Text, Numeric, DateTime, Error }

    /// <summary>A cell value: empty, text, number, date or boolean.</summary>
    public struct XlVariantValue
    {
        public static readonly XlVariantValue Empty = new XlVariantValue();
        public XlVariantValue(string value) : this() { this = value; }
        public XlVariantValue(double value) : this() { this = value; }
        public XlVariantValue(bool value) : this() { this = value; }
        public XlVariantValue(DateTime value) : this() { this = value; }
        public XlVariantValueType Type { get; private set; }
        public string TextValue { get; private set; }
        public double NumericValue { get; private set; }
        public DateTime DateTimeValue { get; private set; }
        public bool BooleanValue { get; private set; }
        public bool IsEmpty { get { return Type == XlVariantValueType.None; } }
        public bool IsText { get { return Type == XlVariantValueType.Text; } }
        public bool IsNumeric { get { return Type == XlVariantValueType.Numeric; } }
        public static implicit operator XlVariantValue(string v) { return v == null ? Empty : new XlVariantValue { Type = XlVariantValueType.Text, TextValue = v }; }
        public static implicit operator XlVariantValue(double v) { return new XlVariantValue { Type = XlVariantValueType.Numeric, NumericValue = v }; }
        public static implicit operator XlVariantValue(float v) { return (double)v; }
        public static implicit operator XlVariantValue(int v) { return (double)v; }
        public static implicit operator XlVariantValue(long v) { return (double)v; }
        public static implicit operator XlVariantValue(decimal v) { return (double)v; }
        public static implicit operator XlVariantValue(bool v) { return new XlVariantValue { Type = XlVariantValueType.Boolean, BooleanValue = v }; }
        public static implicit operator XlVariantValue(DateTime v) { return new XlVariantValue { Type = XlVariantValueType.DateTime, DateTimeValue = v }; }
        public static XlVariantValue FromObject(object o)
        {
            if (o == null || o is DBNull) return Empty;
            if (o is string) return (string)o;
            if (o is bool) return (bool)o;
            if (o is DateTime) return (DateTime)o;
            if (o is IConvertible && !(o is char))
                try { return Convert.ToDouble(o, CultureInfo.InvariantCulture); } catch (FormatException) { } catch (InvalidCastException) { }
            return o.ToString();
        }
        public override string ToString()
        {
            switch (Type)
            {
                case XlVariantValueType.Text: return TextValue;
                case XlVariantValueType.Numeric: return NumericValue.ToString(CultureInfo.InvariantCulture);
                case XlVariantValueType.DateTime: return DateTimeValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                case XlVariantValueType.Boolean: return BooleanValue ? "TRUE" : "FALSE";
                default: return "";
            }
        }
    }

    public class XlFont
    {
        public string Name { get; set; } = "Calibri";
        public double Size { get; set; } = 11;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public static XlFont CustomFont(string name) { return new XlFont { Name = name }; }
        public static XlFont CustomFont(string name, double size) { return new XlFont { Name = name, Size = size }; }
        public static XlFont BodyFont() { return new XlFont(); }
    }

    /// <summary>How a cell looks: font and number format.</summary>
    public class XlCellFormatting
    {
        public XlFont Font { get; set; }
        public string NumberFormat { get; set; }
    }

    public class XlCellRange
    {
        public int FirstColumn { get; set; }
        public int FirstRow { get; set; }
        public int LastColumn { get; set; }
        public int LastRow { get; set; }
        public static XlCellRange FromLTRB(int left, int top, int right, int bottom) { return new XlCellRange { FirstColumn = left, FirstRow = top, LastColumn = right, LastRow = bottom }; }
    }

    public class XlDocumentProperties
    {
        public string Application { get; set; }
        public string Author { get; set; }
        public string Title { get; set; }
        public string Company { get; set; }
    }

    public interface IXlCell : IDisposable
    {
        int ColumnIndex { get; }
        int RowIndex { get; }
        XlVariantValue Value { get; set; }
        XlCellFormatting Formatting { get; set; }
        void ApplyFormatting(XlCellFormatting formatting);
    }
    public interface IXlRow : IDisposable
    {
        int RowIndex { get; }
        XlCellFormatting Formatting { get; set; }
        int HeightInPixels { get; set; }
        IXlCell CreateCell();
        IXlCell CreateCell(int columnIndex);
        void SkipCells(int count);
    }
    public interface IXlColumn : IDisposable
    {
        int ColumnIndex { get; }
        int WidthInPixels { get; set; }
        XlCellFormatting Formatting { get; set; }
    }
    public interface IXlSheet : IDisposable
    {
        string Name { get; set; }
        IXlRow CreateRow();
        IXlRow CreateRow(int rowIndex);
        IXlColumn CreateColumn();
        IXlColumn CreateColumn(int columnIndex);
        IList<XlCellRange> MergedCells { get; }
        void SkipRows(int count);
    }
    public interface IXlDocument : IDisposable
    {
        XlDocumentProperties Properties { get; }
        IXlSheet CreateSheet();
    }
    public interface IXlExporter
    {
        IXlDocument CreateDocument(Stream stream);
    }

    public static class XlExport
    {
        public static IXlExporter CreateExporter(XlDocumentFormat format) { return new Exporter(format); }
    }

    class Exporter : IXlExporter
    {
        readonly XlDocumentFormat format;
        public Exporter(XlDocumentFormat format) { this.format = format; }
        public IXlDocument CreateDocument(Stream stream) { return new Document(format, stream); }
    }

    class Cell : IXlCell
    {
        public int ColumnIndex { get; set; }
        public int RowIndex { get; set; }
        public XlVariantValue Value { get; set; }
        public XlCellFormatting Formatting { get; set; }
        public void ApplyFormatting(XlCellFormatting f) { Formatting = f; }
        public void Dispose() { }
    }

    class Row : IXlRow
    {
        int next;
        internal readonly List<Cell> Cells = new List<Cell>();
        public int RowIndex { get; set; }
        public XlCellFormatting Formatting { get; set; }
        /// <summary>
        /// Stored but never written by any SheetWriter path, so row heights never reach the file,
        /// unlike the DevExpress library.
        /// </summary>
        public int HeightInPixels { get; set; }
        public IXlCell CreateCell() { return CreateCell(next); }
        public IXlCell CreateCell(int columnIndex) { var c = new Cell { ColumnIndex = columnIndex, RowIndex = RowIndex, Formatting = Formatting }; Cells.Add(c); next = columnIndex + 1; return c; }
        public void SkipCells(int count) { next += count; }
        public void Dispose() { }
    }

    class Column : IXlColumn
    {
        public int ColumnIndex { get; set; }
        public int WidthInPixels { get; set; }
        public XlCellFormatting Formatting { get; set; }
        public void Dispose() { }
    }

    class Sheet : IXlSheet
    {
        int nextRow, nextColumn;
        internal readonly List<Row> Rows = new List<Row>();
        internal readonly List<Column> Columns = new List<Column>();
        public string Name { get; set; }
        public IList<XlCellRange> MergedCells { get; } = new List<XlCellRange>();
        public IXlRow CreateRow() { return CreateRow(nextRow); }
        public IXlRow CreateRow(int rowIndex) { var r = new Row { RowIndex = rowIndex }; Rows.Add(r); nextRow = rowIndex + 1; return r; }
        public IXlColumn CreateColumn() { return CreateColumn(nextColumn); }
        public IXlColumn CreateColumn(int columnIndex) { var c = new Column { ColumnIndex = columnIndex }; Columns.Add(c); nextColumn = columnIndex + 1; return c; }
        public void SkipRows(int count) { nextRow += count; }
        public void Dispose() { }
        /// <summary>The value and number format of each cell, by row and column.</summary>
        internal SortedDictionary<int, SortedDictionary<int, Cell>> Grid()
        {
            var g = new SortedDictionary<int, SortedDictionary<int, Cell>>();
            foreach (var r in Rows)
            {
                SortedDictionary<int, Cell> line;
                if (!g.TryGetValue(r.RowIndex, out line)) g[r.RowIndex] = line = new SortedDictionary<int, Cell>();
                foreach (var c in r.Cells)
                {
                    if (c.Formatting == null) c.Formatting = Columns.FirstOrDefault(x => x.ColumnIndex == c.ColumnIndex)?.Formatting;
                    line[c.ColumnIndex] = c;
                }
            }
            return g;
        }
    }

    /// <summary>A workbook written when disposed: a minimal .xlsx package, an Excel XML (2003) file for .xls, or CSV.</summary>
    class Document : IXlDocument
    {
        readonly XlDocumentFormat format;
        readonly Stream stream;
        readonly List<Sheet> sheets = new List<Sheet>();
        bool written;
        public Document(XlDocumentFormat format, Stream stream) { this.format = format; this.stream = stream; }
        /// <summary>
        /// Kept but never put into the output, unlike the DevExpress library, which stores these
        /// properties in the document.
        /// </summary>
        public XlDocumentProperties Properties { get; } = new XlDocumentProperties();
        public IXlSheet CreateSheet() { var s = new Sheet { Name = "Sheet" + (sheets.Count + 1) }; sheets.Add(s); return s; }
        public void Dispose()
        {
            if (written) return;
            written = true;
            // For Xls this stub writes SpreadsheetML 2003 text rather than the binary Excel
            // 97-2003 workbook that the DevExpress library produces for this format.
            if (format == XlDocumentFormat.Xlsx) SheetWriter.WriteXlsx(stream, sheets);
            else if (format == XlDocumentFormat.Csv) SheetWriter.WriteCsv(stream, sheets.FirstOrDefault());
            else SheetWriter.WriteXml(stream, sheets);
            stream.Flush();
        }
    }

    /// <summary>Writes sheets of cells to a stream.</summary>
    static class SheetWriter
    {
        static string Esc(string s) { return SecurityElement.Escape(s ?? ""); }
        static string Num(double d) { return d.ToString("R", CultureInfo.InvariantCulture); }
        static double OaDate(DateTime d) { return d.ToOADate(); }

        internal static void WriteCsv(Stream stream, Sheet sheet)
        {
            var w = new StreamWriter(stream, new UTF8Encoding(false));
            if (sheet != null)
                foreach (var line in sheet.Grid())
                {
                    int max = line.Value.Count == 0 ? -1 : line.Value.Keys.Max();
                    var parts = new string[max + 1];
                    foreach (var c in line.Value) parts[c.Key] = Csv(c.Value.Value.ToString());
                    w.WriteLine(string.Join(";", parts.Select(p => p ?? "")));
                }
            w.Flush();
        }
        static string Csv(string s) { return s.IndexOfAny(new[] { ';', '"', '\n', '\r' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s; }

        internal static void WriteXml(Stream stream, IList<Sheet> sheets)
        {
            var w = new StreamWriter(stream, new UTF8Encoding(false));
            var styles = new List<string>();
            w.WriteLine("<?xml version=\"1.0\"?>");
            w.WriteLine("<?mso-application progid=\"Excel.Sheet\"?>");
            var body = new StringBuilder();
            foreach (var sh in sheets)
            {
                body.AppendLine("<Worksheet ss:Name=\"" + Esc(sh.Name) + "\"><Table>");
                foreach (var col in sh.Columns.OrderBy(c => c.ColumnIndex))
                    if (col.WidthInPixels > 0) body.AppendLine("<Column ss:Index=\"" + (col.ColumnIndex + 1) + "\" ss:Width=\"" + Num(col.WidthInPixels * 0.75) + "\"/>");
                foreach (var line in sh.Grid())
                {
                    body.Append("<Row ss:Index=\"" + (line.Key + 1) + "\">");
                    foreach (var c in line.Value)
                    {
                        var v = c.Value.Value;
                        string style = StyleId(styles, c.Value.Formatting, v);
                        body.Append("<Cell ss:Index=\"" + (c.Key + 1) + "\"" + (style == null ? "" : " ss:StyleID=\"" + style + "\"") + ">");
                        switch (v.Type)
                        {
                            case XlVariantValueType.Numeric: body.Append("<Data ss:Type=\"Number\">" + Num(v.NumericValue) + "</Data>"); break;
                            case XlVariantValueType.DateTime: body.Append("<Data ss:Type=\"DateTime\">" + v.DateTimeValue.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "</Data>"); break;
                            case XlVariantValueType.Boolean: body.Append("<Data ss:Type=\"Boolean\">" + (v.BooleanValue ? "1" : "0") + "</Data>"); break;
                            case XlVariantValueType.Text: body.Append("<Data ss:Type=\"String\">" + Esc(v.TextValue) + "</Data>"); break;
                        }
                        body.Append("</Cell>");
                    }
                    body.AppendLine("</Row>");
                }
                body.AppendLine("</Table></Worksheet>");
            }
            w.WriteLine("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">");
            w.WriteLine("<Styles>");
            for (int i = 0; i < styles.Count; i++) w.WriteLine("<Style ss:ID=\"s" + i + "\">" + styles[i] + "</Style>");
            w.WriteLine("</Styles>");
            w.Write(body.ToString());
            w.WriteLine("</Workbook>");
            w.Flush();
        }
        static string StyleId(List<string> styles, XlCellFormatting f, XlVariantValue v)
        {
            string fmt = f?.NumberFormat;
            if (string.IsNullOrEmpty(fmt) && v.Type == XlVariantValueType.DateTime) fmt = "yyyy-mm-dd hh:mm:ss";
            string s = "";
            // Italic is never written here, unlike the DevExpress library, which applies it.
            if (f?.Font != null) s += "<Font ss:FontName=\"" + Esc(f.Font.Name) + "\" ss:Size=\"" + Num(f.Font.Size) + "\"" + (f.Font.Bold ? " ss:Bold=\"1\"" : "") + "/>";
            if (!string.IsNullOrEmpty(fmt)) s += "<NumberFormat ss:Format=\"" + Esc(fmt) + "\"/>";
            if (s.Length == 0) return null;
            int i = styles.IndexOf(s);
            if (i < 0) { styles.Add(s); i = styles.Count - 1; }
            return "s" + i;
        }

        static string ColName(int c) { string s = ""; c++; while (c > 0) { int m = (c - 1) % 26; s = (char)('A' + m) + s; c = (c - 1) / 26; } return s; }

        internal static void WriteXlsx(Stream stream, IList<Sheet> sheets)
        {
            var numFormats = new List<string>();
            var xfs = new List<int>();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                Put(zip, "[Content_Types].xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/styles.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml\"/>"
                    + string.Concat(sheets.Select((s, i) => "<Override PartName=\"/xl/worksheets/sheet" + (i + 1) + ".xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>")) + "</Types>");
                Put(zip, "_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                Put(zip, "xl/workbook.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets>"
                    + string.Concat(sheets.Select((s, i) => "<sheet name=\"" + Esc(s.Name) + "\" sheetId=\"" + (i + 1) + "\" r:id=\"rId" + (i + 1) + "\"/>")) + "</sheets></workbook>");
                Put(zip, "xl/_rels/workbook.xml.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + string.Concat(sheets.Select((s, i) => "<Relationship Id=\"rId" + (i + 1) + "\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet" + (i + 1) + ".xml\"/>"))
                    + "<Relationship Id=\"rId" + (sheets.Count + 1) + "\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles\" Target=\"styles.xml\"/></Relationships>");
                for (int i = 0; i < sheets.Count; i++)
                {
                    var entry = zip.CreateEntry("xl/worksheets/sheet" + (i + 1) + ".xml");
                    using (var w = new StreamWriter(entry.Open(), new UTF8Encoding(false)))
                    {
                        var sh = sheets[i];
                        w.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\">");
                        var cols = sh.Columns.Where(c => c.WidthInPixels > 0).OrderBy(c => c.ColumnIndex).ToList();
                        if (cols.Count > 0) w.Write("<cols>" + string.Concat(cols.Select(c => "<col min=\"" + (c.ColumnIndex + 1) + "\" max=\"" + (c.ColumnIndex + 1) + "\" width=\"" + Num(c.WidthInPixels / 7.0) + "\" customWidth=\"1\"/>")) + "</cols>");
                        w.Write("<sheetData>");
                        foreach (var line in sh.Grid())
                        {
                            w.Write("<row r=\"" + (line.Key + 1) + "\">");
                            foreach (var c in line.Value)
                            {
                                var v = c.Value.Value;
                                string r = ColName(c.Key) + (line.Key + 1);
                                int xf = XfIndex(numFormats, xfs, c.Value.Formatting, v);
                                string st = xf > 0 ? " s=\"" + xf + "\"" : "";
                                switch (v.Type)
                                {
                                    case XlVariantValueType.Numeric: w.Write("<c r=\"" + r + "\"" + st + "><v>" + Num(v.NumericValue) + "</v></c>"); break;
                                    case XlVariantValueType.DateTime: w.Write("<c r=\"" + r + "\"" + st + "><v>" + Num(OaDate(v.DateTimeValue)) + "</v></c>"); break;
                                    case XlVariantValueType.Boolean: w.Write("<c r=\"" + r + "\" t=\"b\"" + st + "><v>" + (v.BooleanValue ? "1" : "0") + "</v></c>"); break;
                                    case XlVariantValueType.Text: w.Write("<c r=\"" + r + "\" t=\"inlineStr\"" + st + "><is><t xml:space=\"preserve\">" + Esc(v.TextValue) + "</t></is></c>"); break;
                                }
                            }
                            w.Write("</row>");
                        }
                        w.Write("</sheetData>");
                        if (sh.MergedCells.Count > 0) w.Write("<mergeCells count=\"" + sh.MergedCells.Count + "\">" + string.Concat(sh.MergedCells.Select(m => "<mergeCell ref=\"" + ColName(m.FirstColumn) + (m.FirstRow + 1) + ":" + ColName(m.LastColumn) + (m.LastRow + 1) + "\"/>")) + "</mergeCells>");
                        w.Write("</worksheet>");
                    }
                }
                // styles.xml holds one fixed Calibri font, and XfIndex keys only on the number
                // format. Cell fonts, sizes and bold are therefore lost in Xlsx, whereas the
                // DevExpress library writes them.
                Put(zip, "xl/styles.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><styleSheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\">"
                    + (numFormats.Count > 0 ? "<numFmts count=\"" + numFormats.Count + "\">" + string.Concat(numFormats.Select((f, i) => "<numFmt numFmtId=\"" + (164 + i) + "\" formatCode=\"" + Esc(f) + "\"/>")) + "</numFmts>" : "")
                    + "<fonts count=\"1\"><font><sz val=\"11\"/><name val=\"Calibri\"/></font></fonts><fills count=\"2\"><fill><patternFill patternType=\"none\"/></fill><fill><patternFill patternType=\"gray125\"/></fill></fills><borders count=\"1\"><border><left/><right/><top/><bottom/><diagonal/></border></borders><cellStyleXfs count=\"1\"><xf numFmtId=\"0\" fontId=\"0\" fillId=\"0\" borderId=\"0\"/></cellStyleXfs>"
                    + "<cellXfs count=\"" + (xfs.Count + 1) + "\"><xf numFmtId=\"0\" fontId=\"0\" fillId=\"0\" borderId=\"0\" xfId=\"0\"/>" + string.Concat(xfs.Select(id => "<xf numFmtId=\"" + id + "\" fontId=\"0\" fillId=\"0\" borderId=\"0\" xfId=\"0\" applyNumberFormat=\"1\"/>")) + "</cellXfs></styleSheet>");
            }
        }
        static int XfIndex(List<string> numFormats, List<int> xfs, XlCellFormatting f, XlVariantValue v)
        {
            string fmt = f?.NumberFormat;
            if (string.IsNullOrEmpty(fmt) && v.Type == XlVariantValueType.DateTime) fmt = "yyyy-mm-dd hh:mm:ss";
            if (string.IsNullOrEmpty(fmt)) return 0;
            int n = numFormats.IndexOf(fmt);
            if (n < 0) { numFormats.Add(fmt); n = numFormats.Count - 1; }
            int id = 164 + n;
            int x = xfs.IndexOf(id);
            if (x < 0) { xfs.Add(id); x = xfs.Count - 1; }
            return x + 1;
        }
        static void Put(ZipArchive zip, string name, string text)
        {
            var e = zip.CreateEntry(name);
            using (var w = new StreamWriter(e.Open(), new UTF8Encoding(false))) w.Write(text);
        }

        /// <summary>Writes cells given as a plain grid (used by the older export provider).</summary>
        internal static void WriteXml(Stream stream, string sheetName, SortedDictionary<int, SortedDictionary<int, object>> cells, Dictionary<int, int> widths, Dictionary<long, string> formats)
        {
            var sheet = new Sheet { Name = sheetName ?? "Sheet1" };
            foreach (var w in widths) { var c = (Column)sheet.CreateColumn(w.Key); c.WidthInPixels = w.Value; }
            foreach (var line in cells)
            {
                var row = (Row)sheet.CreateRow(line.Key);
                foreach (var c in line.Value)
                {
                    var cell = (Cell)row.CreateCell(c.Key);
                    cell.Value = XlVariantValue.FromObject(c.Value);
                    string f;
                    if (formats.TryGetValue(((long)line.Key << 32) | (uint)c.Key, out f) && !string.IsNullOrEmpty(f)) cell.Formatting = new XlCellFormatting { NumberFormat = f };
                }
            }
            WriteXml(stream, new List<Sheet> { sheet });
        }
    }
}
