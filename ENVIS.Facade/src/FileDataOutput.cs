/*
 * Exports archive rows into binary .arch files through ExportBin, one file per archive, all inside
 * a fresh temporary directory. At the end, FinishAndClose zips that directory into ZipFileName and
 * deletes it. Calls must run in order: SaveNewRecord only remembers the record; SaveNewArvhive
 * rejects a repeated archive-number/record pair, finishes the previous file, opens a new one and
 * writes the configs; SaveRow writes rows of the current archive's type; FinishAndClose comes
 * last. Arch is the pair compared through Equals by List.Contains.
 */
using System;
using System.Collections.Generic;
using ENVIS.Model;
using ENVIS.DAL;
using QUADETOR.Structures;
using System.IO;
using DevExpress.Xpo;
using ICSharpCode.SharpZipLib.Zip;
using QUADETOR.Types;

namespace ENVIS.Facade
{
    /// <summary>
    /// Equality uses ArchNum and Record.Equals together, so the same archive number under another
    /// record counts as a different archive.
    /// </summary>
    public class Arch
    {
        private byte ArchNum;
        private SmpMeasNameDB Record;
        public Arch(ArchDescriptionDB archive, SmpMeasNameDB Record)
        {
            this.Record = Record;
            this.ArchNum = archive.ArchNum;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Arch))
            {
                return false;
            }
            Arch a = obj as Arch;
            return ArchNum == a.ArchNum && Record.Equals(a.Record);
        }
    }
    public class FileDataOutput : IDataOutput
    {
        public string ZipFileName;
        public string CurrentFileName;
        public string Path;

        private ExportBin exp;

        public bool ReverseOrder;
        private List<Arch> Archs = new List<Arch>();
        private Type ArchType;
        private SmpMeasNameDB rec;

        public FileDataOutput(string FileName, bool ReverseOrder)
        {
            this.ZipFileName = FileName;
            this.ReverseOrder = ReverseOrder;
            // The directory name joins a temp file name, a random name and a backslash, giving
            // each instance its own folder.
            this.Path = System.IO.Path.GetTempFileName() + System.IO.Path.GetRandomFileName() + "\\";
            Directory.CreateDirectory(Path);
        }

        public SmpMeasNameDB SaveNewRecord(SmpMeasNameDB record)
        {
            rec = record;
            return record;
        }

        public void SaveNewArvhive(Model.ArchDescriptionDB archive, QUADETOR.Structures.QuadetorStructure[] Configs)
        {
            Arch a = new Arch(archive, rec);
            // Duplicates are detected with Arch.Equals, so the same archive can be written only
            // once per record.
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
            
            // The previous archive's file is completed before the new file name is chosen.
            FinishFile();
            // For example, MeasurementPath "Site A/L1" with archive Name "Main" gives
            // "SiteA-L1_Main_" plus the timestamp and ".arch". The timestamp has one-second
            // resolution.
            CurrentFileName = rec.MeasurementPath.Replace(" ", "").Replace("/", "-") + "_" + archive.Name
                + "_" + DateTime.Now.ToString("ddMMyyyy-HHmmss") + ".arch";
            CurrentFileName = CurrentFileName.CorrectFileName('_');
            // The stream is handed to the exporter and not kept here. It is released through
            // CloseStreamAndCreateReverseFile in FinishFile.
            FileStream file = new FileStream(this.Path + CurrentFileName, FileMode.Create);
            exp = new ExportBin(file, rec, archive, ReverseOrder);
            exp.WriteConfig(Configs);
        }

        public void SaveNewArvhive(Model.ArchDescriptionDB archive, QUADETOR.Structures.QuadetorStructure[] Configs, RowCollection Rows)
        {
            SaveNewArvhive(archive, Configs);
            foreach (QuadetorStructure r in Rows)
            {
                SaveRow(r);
            }
        }

        private void FinishFile()
        {
            if (exp != null)
            {
                exp.Finish();
                // Only with ReverseOrder does the exporter write a reversed copy to this temp
                // name; without it no copy is made.
                String tmpFileName = Path + System.IO.Path.GetRandomFileName();
                if (!exp.CloseStreamAndCreateReverseFile(tmpFileName))
                {
                    throw new Exception("An error occurred during finish File!");
                }
                // With ReverseOrder, the reversed copy replaces the forward file under the same
                // name, so the zip holds only the reversed version.
                if (ReverseOrder)
                {
                    File.Delete(Path + CurrentFileName);
                    File.Move(tmpFileName, Path + CurrentFileName);
                }
            }
        }

        public bool SaveRow(QuadetorStructure row)
        {
            // Guards against SaveRow being called before any SaveNewArvhive.
            if (ArchType == null || exp == null)
            {
                throw new NullReferenceException("Archive can't be null! First use SaveNewArvhive(ArchDescriptionDB archive, QuadetorStructure[] Configs)");
            }
            // The row's type must equal the archive type or derive from it. A row of any other
            // type throws, and nothing is written.
            if (!isSubClass(row, ArchType))
            {
                throw new Exception("This row has other Type then current archive! If you want save new archive" +
                    " use SaveNewArvhive(ArchDescriptionDB archive, QuadetorStructure[] Configs)");
            }
            
            return exp.WriteRecord(row);
        }

        /// <summary>
        /// Finishes the last file, then zips the whole temp directory (with subdirectories, no
        /// password, no filter) and deletes it.
        /// </summary>
        public void FinishAndClose()
        {
            FinishFile();
            FastZip fastZip = new FastZip();
            fastZip.Password = null;
            //Recurse all subdirectories.
            bool recurse = true;

            fastZip.CreateZip(ZipFileName, Path, recurse, null);
            Directory.Delete(Path,true);
        }

        private bool isSubClass(Object row,Type t)
        {
            Type rt = row.GetType();
            return rt.IsSubclassOf(t) || rt == t;
        }

    }
}
