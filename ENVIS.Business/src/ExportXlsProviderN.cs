/*
 * Exposes the explicit IExportProvider members and the non-public Dispose of DevExpress's
 * ExportXlsProviderInternal as public methods, by binding each one to a typed delegate through
 * reflection while the object is built. Both constructors run the base constructor first and then
 * the binding, so every public wrapper can call its delegate directly. An extra SetCellData
 * overload writes DateTime values either as a seconds count or as a formatted cell, depending on
 * an ExportConfig.
 */
using System;
using System.IO;
using DevExpress.XtraExport;
using System.Reflection;
using ENVIS.Model;
namespace ENVIS.Business
{
    public class ExportXlsProviderN : ExportXlsProviderInternal
    {

        private SetCellDataDelegate setCellDataD;
        private SetColumnWidthDelegate SetColumnWidthD;
        private SetRangeDelegate SetRangeD;
        private CommitDelegate CommitD;
        private GetCellStyleDelegate GetCellStyleD;
        private SetCellStyleDelegate SetCellStyleD;
        private SetCellUnionDelegate SetCellUnionD;
        private DisposeDelegate DisposeD;
        private RegisterStyleDelegate RegisterStyleD;

        private delegate void SetCellDataDelegate(int column, int row, object obj);
        private delegate void SetColumnWidthDelegate(int column, int width);
        private delegate void SetRangeDelegate(int width, int height, bool isVisible);
        private delegate void CommitDelegate();
        private delegate ExportCacheCellStyle GetCellStyleDelegate(int column, int row);
        private delegate void SetCellStyleDelegate(int column, int row, ExportCacheCellStyle style);
        private delegate void SetCellUnionDelegate(int column, int row, int columnCount, int RowCount);
        private delegate void DisposeDelegate(bool b);
        private delegate int RegisterStyleDelegate(ExportCacheCellStyle style);

        /// <summary>
        /// Binds methodInfo to instance as a delegate of type T. Delegate.CreateDelegate throws if
        /// methodInfo is null, so a member name that is not found makes construction fail.
        /// Convert.ChangeType returns the delegate unchanged because it already has type T.
        /// </summary>
        public static T GetDelegate<T>(object instance, MethodInfo methodInfo)
        {
            return (T)Convert.ChangeType(Delegate.CreateDelegate(typeof(T), instance, methodInfo), typeof(T));
        }

        public ExportXlsProviderN(Stream stream, string sheetName) : base(stream, sheetName)
        {
            InitDelagetes();
        }

        public ExportXlsProviderN(string filename) : base(filename)
        {
            InitDelagetes();
        }
        public void InitSheet(String sh, String shdef)
        {
            InitializeSheetName(sh, shdef);
        }
        /// <summary>
        /// Explicit interface implementations are private instance methods whose names carry the
        /// full interface prefix, so the lookup uses NonPublic, Instance and that qualified name.
        /// DeclaredOnly limits the search to ExportXlsProviderInternal itself. GetMethod by name
        /// alone throws AmbiguousMatchException if several methods match, so the last three lookups
        /// also give parameter types to select exactly one method.
        /// </summary>
        private void InitDelagetes()
        {
            Type imp = typeof(ExportXlsProviderInternal);
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance;

            DisposeD = GetDelegate<DisposeDelegate>(this, imp.GetMethod("Dispose", flags));

            setCellDataD = GetDelegate<SetCellDataDelegate>(this, imp.GetMethod("DevExpress.XtraExport.IExportProvider.SetCellData", flags));
            SetColumnWidthD = GetDelegate<SetColumnWidthDelegate>(this, imp.GetMethod("DevExpress.XtraExport.IExportProvider.SetColumnWidth", flags));
            SetRangeD = GetDelegate<SetRangeDelegate>(this, imp.GetMethod("DevExpress.XtraExport.IExportProvider.SetRange", flags));
            CommitD = GetDelegate<CommitDelegate>(this, imp.GetMethod("DevExpress.XtraExport.IExportProvider.Commit", flags));

            GetCellStyleD = GetDelegate<GetCellStyleDelegate>(this, imp.GetMethod("DevExpress.XtraExport.IExportProvider.GetCellStyle", flags));
            SetCellStyleD = GetDelegate<SetCellStyleDelegate>(this, imp.GetMethod("DevExpress.XtraExport.IExportProvider.SetCellStyle", flags, null, new Type[] { typeof(int), typeof(int), typeof(ExportCacheCellStyle) }, null));
            SetCellUnionD = GetDelegate<SetCellUnionDelegate>(this, imp.GetMethod("DevExpress.XtraExport.IExportProvider.SetCellUnion", flags, null, new Type[] { typeof(int), typeof(int), typeof(int), typeof(int) }, null));
            RegisterStyleD = GetDelegate<RegisterStyleDelegate>(this, imp.GetMethod("DevExpress.XtraExport.IExportProvider.RegisterStyle", flags, null, new Type[] { typeof(ExportCacheCellStyle) }, null));
        }

        public void SetCellUnion(int column, int row, int columnCount, int rowCount)
        {
            SetCellUnionD(column, row, columnCount, rowCount);
        }
        public void SetColumnWidth(int column, int width)
        {
            SetColumnWidthD(column, width);
        }
        public void SetCellData(int column, int row, object obj)
        {
            setCellDataD(column, row, obj);
        }
        public void SetRange(int width, int height, bool isVisible)
        {
            SetRangeD(width, height, isVisible);
        }
        public void Commit()
        {
            CommitD();
        }

        public ExportCacheCellStyle GetCellStyle(int column, int row)
        {
            return GetCellStyleD(column, row);
        }
        public void SetCellStyle(int column, int row, ExportCacheCellStyle style)
        {
            SetCellStyleD(column, row, style);
        }

        /// <summary>
        /// Applies the style to the cell first and then writes the value.
        /// </summary>
        public void SetCellData(int column, int row, object obj, ExportCacheCellStyle style)
        {
            SetCellStyleD(column, row, style);
            setCellDataD(column, row, obj);
        }

        /// <summary>
        /// DateTime values take one of three paths, chosen by config.timeFormatEx. Other values are
        /// passed straight to the three-argument SetCellData. config is only read for DateTime
        /// data.
        /// </summary>
        public void SetCellData(int column, int row, object data, ENVIS.Model.ExportConfig config)
        {
            if (data is DateTime)
            {

                if (config.timeFormatEx == "ms")
                {
                    // Writes a double: the seconds elapsed from 2000-01-01 to the UTC form of the
                    // value. For example, 2000-01-01 00:01:30 UTC gives 90.0. ToUniversalTime
                    // treats a value of Unspecified kind as local time.
                    this.SetCellData(column, row, (((DateTime)data).ToUniversalTime() - new DateTime(2000, 1, 1)).TotalSeconds);
                }
                else if (config.timeFormatEx == "F")
                {
                    this.SetCellData(column, row, data);
                    // Reads back the style the cell holds after the data is written, changes only
                    // its format string, and stores it again with SetCellStyleD.
                    ExportCacheCellStyle style = GetCellStyleD(column, row);
                    style.FormatString = config.timeFormat;
                    SetCellStyleD(column, row, style);
                }
                else
                {
                    // For any other timeFormatEx value, that value is itself used as the cell's
                    // format string.
                    this.SetCellData(column, row, data);
                    ExportCacheCellStyle style = GetCellStyleD(column, row);
                    style.FormatString = config.timeFormatEx;
                    SetCellStyleD(column, row, style);
                }
            }
            else
            {
                this.SetCellData(column, row, data);
            }
        }
        /// <summary>
        /// Calls the base class's non-public Dispose(bool), which was bound when the object was
        /// built.
        /// </summary>
        public void Dispose(bool b)
        {
            DisposeD(b);
        }
        /// <summary>
        /// Returns whatever int the base provider's RegisterStyle gives for this style.
        /// </summary>
        public int RegisterStyle(ExportCacheCellStyle b)
        {
            return RegisterStyleD(b);
        }
    }
}
