/*
 * Supplies the descriptive names of the program's file types and the matching file-dialog filter
 * strings built from them. ExtName holds the names: four are fixed English strings in static
 * fields, and the rest are properties that read GlobalTR on every access, so they follow whatever
 * text GlobalTR returns at that moment. ExtFilter appends a pattern to each name in the
 * "Description (*.ext)|*.ext" form that a file dialog's Filter property takes. Several such
 * strings can be joined with "|" into one filter.
 */
using System;
using System.Collections.Generic;
using Resources;

namespace QUADETOR.Types
{
    public static class ExtName
    {
        /// <summary>
        /// These are static fields, not properties. ExtFilter's field initializers read them once,
        /// so reassigning one later changes ExtName but not the ExtFilter string already built from
        /// it.
        /// </summary>
        public static String Kmbcfg = "Config"; //GrepTR
        public static String QuadetorMMset = "Modbus Master Set"; //GrepTR
        public static String QuadetorMMmap = "Modbus Master Map"; //GrepTR
        public static String IList = "List of Instruments"; //GrepTR

        /// <summary>
        /// Each access rebuilds the string from GlobalTR, so a caller gets the text in effect at
        /// call time; only the "ENVIS " prefix is fixed.
        /// </summary>
        public static String Cea => "ENVIS " + GlobalTR.Archive;
        public static String Eplug => "ENVIS " + GlobalTR.Plugin;
        public static String CSV => GlobalTR.CommaSeparatedValues;
        public static String Pdf => GlobalTR.PortableDocumentFormat;
        public static String RepX => GlobalTR.ReportDesign;
        public static String Txt => GlobalTR.TextFile;
        public static String Xls => GlobalTR.MicrosoftExcelFile;
        public static String All => GlobalTR.AllFiles;
        public static String ZipCSV => GlobalTR.CompressedCSV;
        public static String ZipXls => GlobalTR.CompressedExcel;
        public static String Zip => GlobalTR.CompressedFile;
        public static String AllSupported => GlobalTR.AllSupportedFiles;
        public static String Bak => GlobalTR.BackupFile;
        public static String Xml => GlobalTR.XMLFile;
        public static String LangPack => GlobalTR.LanguagePack;
        public static String ReportConfig => GlobalTR.ReportConfiguration;
        public static String ReportConfigs => GlobalTR.ReportConfigurationsTree;
        public static String QuantityTree => GlobalTR.QuantityTree;
        public static String Bookmarks => GlobalTR.Bookmarks;
        public static String ExportSettings => GlobalTR.Export;
        public static String FilterSettings => GlobalTR.Filter;
        public static String CSVMap => GlobalTR.CSVMap;
    }

    public static class ExtFilter
    {
        /// <summary>
        /// Initialized once, when ExtFilter is first used, from the ExtName fields as they are
        /// then; for example the Modbus map gives "Modbus Master Map (*.MMmap)|*.MMmap".
        /// </summary>
        public static String QuadetorMMmap = ExtName.QuadetorMMmap + " (*.MMmap)|*.MMmap"; //GrepTR
        public static String QuadetorMMset = ExtName.QuadetorMMset + " (*.MMset)|*.MMset"; //GrepTR
        public static String Kmbcfg = ExtName.Kmbcfg + " (*.kmbcfg)|*.kmbcfg"; //GrepTR
        public static String Ilist = ExtName.IList + " (*.Ilist)|*.Ilist"; //GrepTR


        public static String Cea => ExtName.Cea + " (*.cea)|*.cea"; //GrepTR
        public static String Pdf => ExtName.Pdf + " (*.pdf)|*.pdf"; //GrepTR
        public static String RepX => ExtName.RepX + " (*.repx)|*.repx"; //GrepTR
        public static String CSV => ExtName.CSV + " (*.csv)|*.csv"; //GrepTR
        public static String Txt => ExtName.Txt + " (*.txt)|*.txt"; //GrepTR
        public static String Xls => ExtName.Xls + " (*.xls)|*.xls"; //GrepTR
        public static String All => ExtName.All + " (*.*)|*.*"; //GrepTR
        /// <summary>
        /// The three zip entries share the pattern *.zip and differ only in the description shown,
        /// so the dialog cannot tell their files apart by name.
        /// </summary>
        public static String ZipCSV => ExtName.ZipCSV + " (*.zip)|*.zip"; //GrepTR
        public static String ZipXls => ExtName.ZipXls + " (*.zip)|*.zip"; //GrepTR
        public static String Zip => ExtName.Zip + " (*.zip)|*.zip"; //GrepTR
        public static String Bak => ExtName.Bak + " (*.bak)|*.bak"; //GrepTR
        public static String Xml => ExtName.Xml + " (*.xml)|*.xml"; //GrepTR
        public static String Eplug => ExtName.Eplug + " (*.eplug)|*.eplug"; //GrepTR
        public static String LangPack => ExtName.LangPack + " (*.langPack)|*.langPack"; //GrepTR
        public static String ReportConfig => ExtName.ReportConfig + " (*.repCfg)|*.repCfg"; //GrepTR
        public static String ReportConfigs => ExtName.ReportConfigs + " (*.repCfgs)|*.repCfgs"; //GrepTR
        public static String QuantityTree => ExtName.QuantityTree + " (*.QTree)|*.QTree"; //GrepTR
        public static String Bookmarks => ExtName.Bookmarks + " (*.EnvBookmarks)|*.EnvBookmarks"; //GrepTR
        public static String ExportSettings => ExtName.ExportSettings + " (*.EnvExports)|*.EnvExports"; //GrepTR
        public static String FilterSettings => ExtName.FilterSettings + " (*.EnvFilters)|*.EnvFilters"; //GrepTR
        public static String CSVMap => ExtName.CSVMap + " (*.ECSVMap)|*.ECSVMap"; //GrepTR

    }

}
