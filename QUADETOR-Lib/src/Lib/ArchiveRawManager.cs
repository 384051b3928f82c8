/*
 * Indexes raw archive files of fixed-length records by timestamp and reads single values from them
 * on demand. AddFiles builds one FileInfo per file name; each FileInfo loads the whole file, asks
 * uniA for the record length, then parses every record to collect its "Time" into a RecordInfo.
 * The manager merges the records of all files into listRi, sorted by time.
 * RecordInfo.GetValueArchive shares the manager's ba, lastFi, lastRi and lastId as a one-record
 * cache: it reloads a file only when the file changes and re-parses only when the record changes.
 */
using QUADETOR.Structures;
using QUADETOR.Types;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QUADETOR.Lib {
   public class ArchiveRawManager {
      public UniversalConfigs uniA;
      public ByteArray ba;

      public List<FileInfo> listFi = new List<FileInfo>();
      public List<RecordInfo> listRi = new List<RecordInfo>();
      /// <summary>
      /// Track which file is currently loaded in ba and which record was last parsed from it; the
      /// FileInfo constructor and GetValueArchive both update them.
      /// </summary>
      public FileInfo lastFi;
      public RecordInfo lastRi;
      public int lastId;
      public ArchiveRawManager(UniversalConfigs uniA) {
         this.uniA = uniA;
      }
      /// <summary>
      /// Each file is read immediately. All records added so far are sorted again together, so
      /// listRi stays ordered by time across calls; List.Sort is not stable, so records with equal
      /// times can come out in any order.
      /// </summary>
      public void AddFiles(EArchiveType ArchiveType, params string[] fns) {
         foreach (string fn in fns) {
            FileInfo fi = new FileInfo(this, uniA, ArchiveType, fn);
            listFi.Add(fi);
            foreach (var r in fi.list) {
               listRi.Add(r);
            }
         }
         listRi.Sort((a, b) => {
            return a.time.CompareTo(b.time);
         });
      }

      public class RecordInfo {
         public EArchiveType ArchiveType;
         public FileInfo fi;
         public int id;
         public DateTime time;
         public RecordInfo(EArchiveType archiveType, FileInfo fi, int id, DateTime time) {
            ArchiveType = archiveType;
            this.fi = fi;
            this.id = id;
            this.time = time;
         }
         public T GetValueArchive<T>(int ic, int info1, int info2, string PropName, object DefValue) {
            // Comparing both the record object and its id decides whether uniA's parse state
            // already holds this record; only then can the parse be skipped.
            if (fi.am.lastRi != this || fi.am.lastId != id) {
               if (fi.am.lastFi != fi) {
                  fi.am.ba = new ByteArray(System.IO.File.ReadAllBytes(fi.fn));
                  fi.am.lastFi = fi;
               }
               fi.am.lastRi = this;
               fi.am.lastId = id;
               // Seeks to the start of the record, for example len 40 and id 3 give offset 120.
               fi.am.ba.counter = fi.len * id;
               fi.uniA.ProcesDataArchive2(ArchiveType, fi.am.ba);
            }
            // Reads from whatever record uniA parsed last, which is why the cache check above must
            // run first.
            return fi.uniA.GetValueArchive<T>(fi.ac, ic, info1, info2, PropName, DefValue);
         }
         public override string ToString() {
            return ((byte)ArchiveType) + ": " + time.ToString();
         }
      }

      public class FileInfo {
         public ArchiveRawManager am;
         public UniversalConfigs uniA;

         public EArchiveType ArchiveType = EArchiveType.Undefined;
         public List<RecordInfo> list = new List<RecordInfo>();
         public int len;
         public int ac;
         public string fn;
         public FileInfo(ArchiveRawManager am, UniversalConfigs uniA, EArchiveType ArchiveType, string fn) {
            this.am = am;
            this.uniA = uniA;
            this.ArchiveType = ArchiveType;
            this.fn = fn;
            // Loading the file replaces the manager's shared buffer, so lastRi is cleared to force
            // the next GetValueArchive call to parse again.
            am.ba = new ByteArray(System.IO.File.ReadAllBytes(fn));
            am.lastFi = this;
            am.lastRi = null;
            len = uniA.ProcesDataArchive2(ArchiveType, am.ba);
            ac = uniA.GetACByArchiveName(uniA.lInfoArchiveC, ArchiveType);
            // Integer division drops a trailing partial record, for example 1000 bytes with len 40
            // give 25 records; a len of 0 throws DivideByZeroException.
            int cnt = am.ba.bytes.Length / len;
            for (int id = 0; id < cnt; id++) {
               am.ba.counter = id * len;
               uniA.ProcesDataArchive2(ArchiveType, am.ba);
               var d = uniA.GetValueArchive<DateTime>(ac, 0, 0, 0, "Time", DateTime.MinValue);
               list.Add(new RecordInfo(ArchiveType, this, id, d));
            }
         }

         public override string ToString() {
            string str = string.Format("{0} A:{1} cnt:{2}", Path.GetFileName(fn), ArchiveType, list.Count);
            if (list.Count > 0) {
               // list is in file order, not sorted, so this range shows the times of the first and
               // last records by position.
               str += string.Format(" {0} - {1}", list[0].time, list[list.Count - 1].time);
            }
            return str;
         }
      }
   }
}
