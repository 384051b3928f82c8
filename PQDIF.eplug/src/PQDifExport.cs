/*
 * Registers an ENVIS export plugin that writes a single record with several archives to a PQDIF
 * file, with descriptions in English, Czech and German. The nested settings class holds the
 * compression flag and the title, subject and notes texts, and persists them under the registry
 * key Export\PQDIF. Export takes those settings from the export configuration, or loads them from
 * the registry if the configuration carries none. It then hands the first record and the other
 * arguments to PQDif.Export.
 */
using System;
using System.Windows.Forms;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;


namespace PQDif
{
    [PluginID(1537)]
    [PluginDesc("PQDIF", "Export One Record with multiple archives to PQDIF format (IEEE 1159.3).\r\nEach Archive is saved as new 'Observation'.")]
    [PluginDesc("cs", "PQDIF", "Umožňuje exportovat jeden záznam s více archivy do souboru ve formátu PQDIF (IEEE 1159.3).\r\nKaždý archiv je uložen v novém 'Observation'.")]
    [PluginDesc("de", "PQDIF", "Datensatz mit mehreren Archiven in nach PQDIF exportieren (IEEE 1159.3).\r\nJedes Archiv wird separat gespeichert.")]
    public class PQDifExport : IExportPlugin
    {
        /// <summary>
        /// Holds four values that round-trip through the registry: LoadReg and SaveReg read and
        /// write the same key and value names.
        /// </summary>
        public class PQDifSetting : IExportSetting
        {
            public bool Compress ;
            public string Title ;
            public string Subject ;
            public string Notes ;
            
            public PQDifSetting() { }
            /// <summary>
            /// Passing false gives the same defaults as the parameterless constructor: Compress
            /// false and all three strings null.
            /// </summary>
            public PQDifSetting(bool readFromReg)
            {
                if (readFromReg) LoadReg();
            }

            /// <summary>
            /// Returns false when obj is null or not a PQDifSetting. Strings are compared by value,
            /// so two null titles count as equal.
            /// </summary>
            public bool Compare(object obj)
            {
                PQDifSetting conf = obj as PQDifSetting;
                if (conf == null)
                    return false;

                return Compress == conf.Compress  &&
                       Title == conf.Title &&
                       Subject == conf.Subject &&
                       Notes == conf.Notes;
            }

            public void LoadReg()
            {
                // Compress is stored as an integer, and only the value 1 reads as true. A missing
                // value falls back to 0, which gives false.
                Compress = RegENVIS.Read(@"Export\PQDIF", "Compress", 0) == 1;
                Title = RegENVIS.Read(@"Export\PQDIF", "Title", (string) null);
                Subject = RegENVIS.Read(@"Export\PQDIF", "Subject", (string) null);
                Notes = RegENVIS.Read(@"Export\PQDIF", "Notes", (string) null);
            }

            public void SaveReg()
            {
                // Writes 1 or 0, which is the form LoadReg expects.
                RegENVIS.writeInt(@"Export\PQDIF", "Compress", Compress ? 1 : 0);
                RegENVIS.writeString(@"Export\PQDIF", "Title", Title);
                RegENVIS.writeString(@"Export\PQDIF", "Subject", Subject);
                RegENVIS.writeString(@"Export\PQDIF", "Notes", Notes);
            }

        }
        #region Props

        /// <summary>
        /// Only one record is exported, which matches Export reading record[0] alone.
        /// </summary>
        public bool SupportMultyRecords => false;

        /// <summary>
        /// Zda export pluginu podporuje export a zadání dat veličin
        /// </summary>
        public bool SupportProps => true;

        /// <summary>
        /// Pole archivu, kterych je plugin schopen zpracovat.
        /// </summary>
        public SmpArchiveTypes[] SupportedArchives =>
            new[]
            {
                SmpArchiveTypes.Trends, 
                SmpArchiveTypes.RMS, 
                SmpArchiveTypes.HalfPeriodRMS, 
                SmpArchiveTypes.MinMaxRMS, 
                SmpArchiveTypes.Harmonics, 
                SmpArchiveTypes.Flicker,
                SmpArchiveTypes.Interharmonics, 
                SmpArchiveTypes.Wave,
                SmpArchiveTypes.HRMS_ALL,
                SmpArchiveTypes.Events
            };

        #endregion

        public bool ShowMainConfig => true;

        public string GetFilter() => "IEEE PQDIF Files (*.pqd)|*.pqd";
        public SettingPanel CreatePanel()
        {
            return new PQDIFSettingPanel();
        }

        public Type GetSettingType()
        {
            return typeof(PQDifSetting);
        }


        /// <summary>
        /// The cast uses as, so a null PluginConfig, or one of another type, falls back to the
        /// settings stored in the registry.
        /// </summary>
        public DateRange Export(string fileName, ExportConfig config, SmpArchiveTypes[] archList, string[] Props, DateRange dr, SmpArcConfig arc, SmpMeasNameDB[] record, IDataSource ds, IOperationManager OM, IDisposable session, ref bool transactionStarted, Form parentForm, ref EFileOperation Auto, bool firstArchOnly)
        {
            var conf = config.PluginConfig as PQDifSetting;
            if(conf==null)
                conf=new PQDifSetting(true);

            // record must hold at least one element, and any records after the first are ignored.
            // The DateRange returned comes straight from PQDif.Export.
            return PQDif.Export(fileName, archList, Props, dr, arc, record[0], ds, OM, session, ref transactionStarted, parentForm, ref Auto, config.CreateEmptyFiles, conf, firstArchOnly);
        }

    }
}
