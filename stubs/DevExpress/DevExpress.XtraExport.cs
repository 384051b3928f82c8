// Stand-in for the DevExpress namespace DevExpress.XtraExport (not served by any registry): members as the project calls them.
using System;
using System.Collections.Generic;
using System.IO;

namespace DevExpress.XtraExport
{
    /// <summary>The look of an exported cell; only its number format is written here.</summary>
    public struct ExportCacheCellStyle
    {
        public string FormatString { get; set; }
        public System.Drawing.Font TextFont { get; set; }
        public System.Drawing.Color TextColor { get; set; }
        public System.Drawing.Color BkColor { get; set; }
        public bool WrapText { get; set; }
    }

    /// <summary>Writes a sheet cell by cell.</summary>
    public interface IExportProvider : IDisposable
    {
        void SetCellData(int column, int row, object data);
        void SetColumnWidth(int column, int width);
        void SetRange(int width, int height, bool isVisible);
        void Commit();
        ExportCacheCellStyle GetCellStyle(int column, int row);
        void SetCellStyle(int column, int row, ExportCacheCellStyle style);
        void SetCellUnion(int column, int row, int columnCount, int rowCount);
        int RegisterStyle(ExportCacheCellStyle style);
    }

    /// <summary>A sheet export to a file or stream: cells are kept and written on Commit (Excel XML spreadsheet).</summary>
    public class ExportXlsProviderInternal : IExportProvider
    {
        readonly Stream stream;
        readonly string fileName;
        string sheetName = "Sheet1";
        readonly SortedDictionary<int, SortedDictionary<int, object>> cells = new SortedDictionary<int, SortedDictionary<int, object>>();
        readonly Dictionary<long, ExportCacheCellStyle> styles = new Dictionary<long, ExportCacheCellStyle>();
        readonly Dictionary<int, int> widths = new Dictionary<int, int>();
        readonly List<ExportCacheCellStyle> registered = new List<ExportCacheCellStyle>();
        public ExportXlsProviderInternal(string fileName) { this.fileName = fileName; }
        public ExportXlsProviderInternal(Stream stream) { this.stream = stream; }
        public ExportXlsProviderInternal(Stream stream, string sheetName) { this.stream = stream; if (!string.IsNullOrEmpty(sheetName)) this.sheetName = sheetName; }
        protected void InitializeSheetName(string name, string defaultName) { sheetName = string.IsNullOrEmpty(name) ? (string.IsNullOrEmpty(defaultName) ? sheetName : defaultName) : name; }
        static long Key(int column, int row) { return ((long)row << 32) | (uint)column; }
        void IExportProvider.SetCellData(int column, int row, object data)
        {
            SortedDictionary<int, object> line;
            if (!cells.TryGetValue(row, out line)) cells[row] = line = new SortedDictionary<int, object>();
            line[column] = data;
        }
        void IExportProvider.SetColumnWidth(int column, int width) { widths[column] = width; }
        void IExportProvider.SetRange(int width, int height, bool isVisible) { }
        void IExportProvider.Commit()
        {
            var formats = new Dictionary<long, string>();
            foreach (var s in styles) formats[s.Key] = s.Value.FormatString;
            if (stream != null) Export.Xl.SheetWriter.WriteXml(stream, sheetName, cells, widths, formats);
            else using (var f = File.Create(fileName)) Export.Xl.SheetWriter.WriteXml(f, sheetName, cells, widths, formats);
        }
        ExportCacheCellStyle IExportProvider.GetCellStyle(int column, int row) { ExportCacheCellStyle s; styles.TryGetValue(Key(column, row), out s); return s; }
        void IExportProvider.SetCellStyle(int column, int row, ExportCacheCellStyle style) { styles[Key(column, row)] = style; }
        /// <summary>
        /// Merging is ignored here, so the given range stays as separate cells in the written
        /// sheet. DevExpress's provider joins the cells of that range into one merged cell.
        /// </summary>
        void IExportProvider.SetCellUnion(int column, int row, int columnCount, int rowCount) { }
        int IExportProvider.RegisterStyle(ExportCacheCellStyle style) { registered.Add(style); return registered.Count - 1; }
        protected virtual void Dispose(bool disposing) { }
        void IDisposable.Dispose() { Dispose(true); }
    }
}
