/*
 * Exports archive rows to spreadsheet or CSV files through ExportToXlsCsv; the CEA file type is
 * refused. Without zip, only one archive is allowed, and it is written directly to the given file
 * name. With zip, each archive gets its own file in a temporary directory, and FinishAndClose zips
 * and removes that directory. SaveNewArvhive closes any previous exporter, opens a new one, sets
 * its header properties from the first config and adds the columns. SaveRow then adds cell data
 * until the exporter is closed.
 */
using System;
using System.Collections.Generic;
using ENVIS.Model;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using ENVIS.Business;
using System.IO;
using QUADETOR.Types;
using ICSharpCode.SharpZipLib.Zip;

namespace ENVIS.Facade
{
    public class XlsCsvDataOutput : IDataOutput
    {
        private string OutputFileName;
        private string CurrentFileName;
        private bool zip;
        private string Path;
        private ExportToXlsCsv exp;
        private ExportConfig config;
        private SmpMeasNameDB rec;

        private List<Arch> Archs = new List<Arch>();
        private EFileType fileType;
        private Type ArchType;

        public XlsCsvDataOutput(string FileName, bool zip, EFileType fileType, ExportConfig config)
        {
            // Rejected in the constructor, so no instance ever exists for CEA.
            if (fileType == EFileType.CEA)
            {
                throw new NotSupportedException("FileType Cea is not supported!");
            }
            this.OutputFileName = FileName;
            this.zip = zip;
            this.config = config;
            this.fileType = fileType;
            if (zip)
            {
                // The temporary directory is created only in zip mode; otherwise Path stays null.
                this.Path = System.IO.Path.GetTempFileName() + System.IO.Path.GetRandomFileName() + "\\";
                Directory.CreateDirectory(Path);
            }
        }

        public SmpMeasNameDB SaveNewRecord(SmpMeasNameDB record)
        {
            this.rec = record;
            return rec;
        }

        /// <summary>
        /// RowsCount is passed on to the exporter's properties. The other overloads pass either
        /// Rows.Count or Int32.MaxValue when no row collection is given.
        /// </summary>
        public void SaveNewArvhive(Model.ArchDescriptionDB archive, QUADETOR.Structures.QuadetorStructure[] Configs, int RowsCount)
        {
            // Without zip, a second archive throws even if it differs from the first.
            if (!zip && Archs.Count > 0)
            {
                throw new Exception("File can contain only one archive!");
            }
            Arch a = new Arch(archive, rec);
            if (Archs.Contains(a))
            {
                throw new Exception("File already contains this archive!");
            }
            else
            {
                Archs.Add(a);
            }

            ArchType = archive.archType;
            if (rec == null)
            {
                throw new NullReferenceException("Record can't be null! First use SaveNewRecord(SmpMeasNameDB record)");
            }
            if (rec.identifyDB == null)
            {
                throw new NullReferenceException("Identify can't be null!");
            }
            if (rec.identifyDB.objekt == null)
            {
                throw new NullReferenceException("Object can't be null!");
            }

            // Any exporter still open from an earlier archive is closed before the new file is
            // started.
            if (exp != null)
            {
                exp.Close();
            }

            if (zip)
            {
                // Dots are replaced as well, and the extension is the enum name. For example,
                // MeasurementPath "Site A/1.5" with archive "Main" gives "SiteA-1_5_Main_" plus
                // the timestamp, a dot and fileType, placed inside Path.
                CurrentFileName = Path + rec.MeasurementPath.Replace(" ", "").Replace("/", "-").Replace(".", "_") + "_" + archive.Name + "_"
                    + DateTime.Now.ToString("ddMMyyyy-HHmmss") + "." + fileType.ToString();
            }
            else
            {
                CurrentFileName = OutputFileName;
            }

            exp = new ExportToXlsCsv(CurrentFileName, fileType, config);
            // The SetProps overload is chosen by the first config's type. SMYConfigs supplies its
            // status and no identify. SmpConfigsDB supplies its arcConfig cast to SmpArcConfig
            // together with the identify. Any other type, or no configs at all, passes a null
            // SmpArcConfig.
            if (Configs != null && Configs.Length > 0)
            {
                if (Configs[0] is SMYConfigs)
                {
                    exp.SetProps(ArchType, (Configs[0] as SMYConfigs).status,
                        RowsCount, rec.MeasurementPathFull);
                }
                else if (Configs[0] is SmpConfigsDB)
                {
                    exp.SetProps(ArchType, (SmpArcConfig)((SmpConfigsDB)Configs[0]).arcConfig,
                     RowsCount, rec.MeasurementPathFull, (SmpIdentify)rec.identifyDB);
                }
                else
                {
                    exp.SetProps(ArchType, (SmpArcConfig)null,
                        RowsCount, rec.MeasurementPathFull, (SmpIdentify)rec.identifyDB);
                }
            }
            else
            {
                exp.SetProps(ArchType, (SmpArcConfig)null,
                                RowsCount, rec.MeasurementPathFull, (SmpIdentify)rec.identifyDB);
            }
            // Columns are added only after SetProps has given the exporter the archive type.
            exp.AddExportColumns();
        }

        public void SaveNewArvhive(Model.ArchDescriptionDB archive, QUADETOR.Structures.QuadetorStructure[] Configs)
        {
            SaveNewArvhive(archive, Configs, Int32.MaxValue);
        }

        public void SaveNewArvhive(ArchDescriptionDB archive, QuadetorStructure[] Configs, RowCollection Rows)
        {
            SaveNewArvhive(archive, Configs, Rows.Count);
            foreach (QuadetorStructure r in Rows)
            {
                SaveRow(r);
            }
            // Setting exp to null makes a later SaveRow throw until another archive is started,
            // and it lets FinishAndClose skip closing.
            exp.Close();
            exp = null;
        }

        public bool SaveRow(QuadetorStructure row)
        {
            if (exp == null)
            {
                throw new NullReferenceException("Archive is NULL! First use SaveNewArvhive(ArchDescriptionDB archive, QuadetorStructure[] Configs)");
            }

            // Always returns true, so a failure is reported only by an exception from the
            // exporter.
            exp.AddCellsData(row);
            return true;
        }

        /// <summary>
        /// Closes any open exporter. In zip mode it also packs the temp directory into
        /// OutputFileName and deletes it; otherwise the single file is already at OutputFileName.
        /// </summary>
        public void FinishAndClose()
        {
            if (exp != null)
            {
                exp.Close();
            }
            exp = null;
            if (zip)
            {
                ICSharpCode.SharpZipLib.Zip.FastZip fastZip = new ICSharpCode.SharpZipLib.Zip.FastZip();
                //Recurse all subdirectories.
                bool recurse = true;

                fastZip.CreateZip(OutputFileName, Path, recurse, null);
                Directory.Delete(Path, true);
            }
        }
    }
}
