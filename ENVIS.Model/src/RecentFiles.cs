/*
 * Keeps a most-recently-used list of files and database connections as a string array, read and
 * written through RegENVIS under regKey and regName. File entries are prefixed "F" and database
 * entries "D", which ConvertDB builds from connection fields and an optional measurement record.
 * Adding an entry moves it or inserts it at the front, and reading drops stale entries and saves
 * the pruned list.
 */
using System.Collections.Generic;
using ArchiveSIMON;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;
using QuadetorModels;

namespace ENVIS.Model
{
    public class RecentFiles
    {
        /// <summary>
        /// Key and name used for every RegENVIS read and write of the list.
        /// </summary>
        public string regKey;
        public string regName;

        public RecentFiles(string regKey, string regName)
        {
            this.regKey = regKey;
            this.regName = regName;
        }


        public RecentFile[] GetRecentFiles()
        {
            var value = RegENVIS.Read(regKey, regName, null as string[]);
            // With no stored list the caller gets null rather than an empty array.
            if (value == null)
                return null;

            var rec = new List<string>(value);
            var RecentFiles = new List<RecentFile>();

            bool realized = false;
            RecentFile File;
            for (var i = 0; i < rec.Count; i++)
            {
                File = new RecentFile(rec[i]);
                // Entries whose ToString is null, and non-database entries whose file no longer
                // exists, are dropped. The i-- keeps the next entry from being skipped: removing
                // index 1 of [a,b,c] checks index 1 again, which now holds c.
                if (File.ToString() == null || (!File.isDB && !System.IO.File.Exists(File.GetFileName())))
                {
                    realized = true;
                    rec.RemoveAt(i);
                    i--; 
                }
                else
                {
                    RecentFiles.Add(File);
                }
            }
            // The list is rewritten only when something was dropped.
            if (realized)
                RegENVIS.writeStringArray(regKey, regName, rec.ToArray());

            return RecentFiles.ToArray();
        }

        private void AddRecentFileDB(string str)
        {
            if (str == null) return;

            var value = RegENVIS.Read(regKey, regName, null as string[]);

            if ((value == null) || (value.Length == 0))
            {
                RegENVIS.writeStringArray(regKey, regName, new string[] { str });
                return;
            }
            var rec = new List<string>(value);

            bool contains = false;
            for (int i = 0; i < rec.Count; i++)
            {
                if (rec[i] == str)
                {
                    // Inserting first shifts the match to i + 1, so removing there moves it to the
                    // front: adding z to [x,y,z] gives [z,x,y,z] and then [z,x,y].
                    rec.Insert(0, str);
                    rec.RemoveAt(i + 1);
                    contains = true;
                    break;
                }
            }
            if (!contains)
            {
                rec.Insert(0, str);
                // A new entry can grow the list to eleven items, and the eleventh is then dropped.
                if (rec.Count > 10)
                    rec.RemoveAt(10);
            }
            RegENVIS.writeStringArray(regKey, regName, rec.ToArray());
        }

        public void AddRecentFile(string FileName)
        {
            try
            {
                // Only files that exist are recorded, and any exception is logged rather than
                // thrown.
                if (System.IO.File.Exists(FileName))
                    AddRecentFileDB("F" + FileName);
            }
            catch (System.Exception ex)
            {
                log.Error("Unexpected", ex);
            }
        }
        public void AddRecentDB(string Server, string Database, string userName, string eUser, SmpMeasNameDB record = null)
        {
            try
            {
                // ConvertDB returns null when the server or database is empty, and AddRecentFileDB
                // ignores null.
                AddRecentFileDB(ConvertDB(Server, Database, userName, eUser, record));
            }
            catch (System.Exception ex)
            {
                log.Error("Unexpected", ex);
            }
        }

        private void Remove(string FileDB)
        {
            try
            {
                var value = RegENVIS.Read(regKey, regName, null as string[]);
                if ((value == null) || (value.Length == 0)) return;
                var rec = new List<string>(value);

                for (int i = 0; i < rec.Count; i++)
                {
                    // Entries match by prefix and only the first match is removed; the list is
                    // written back even when nothing matched.
                    if (rec[i].StartsWith(FileDB))
                    {
                        rec.RemoveAt(i);
                        break;
                    }
                }
                RegENVIS.writeStringArray(regKey, regName, rec.ToArray());
            }
            catch (System.Exception ex)
            {
                log.Error("Unexpected", ex);
            }
        }
        public void RemoveFile(string File)
        {
            if (File == null) return;
            Remove("F" + File);
        }
        public void RemoveDB(string server, string database, string userName = null, string eUser = null, SmpMeasNameDB record = null)
        {
            try
            {
                Remove(ConvertDB(server, database, userName, eUser, record));
            }
            catch (System.Exception ex)
            {
                log.Error("Unexpected", ex);
            }
        }

        private string ConvertDB(string Server, string Database, string userName, string eUser, SmpMeasNameDB record)
        {
            if (string.IsNullOrEmpty(Server) || string.IsNullOrEmpty(Database)) return null;
            string[] rec = null;
            // When the record has identifyDB and objekt set, ten fields are stored: the four
            // connection values, object name, numeric data type, device type, device number,
            // archive name and measurement name.
            if ((record != null) && (record.identifyDB != null) && (record.identifyDB.objekt != null))
            {
                var identifyDB = record.identifyDB;
                // The archive name is kept only for Journal data that has an ArchiveDef.
                string archiveName = ((identifyDB.ArchiveDef != null) && (identifyDB.PropsTypeDB == QUADETOR.Types.DataTypes.Journal)) ? identifyDB.ArchiveDef.Name : null;
                rec = new string[] {
                    Server, Database, userName, eUser,
                    identifyDB.objekt.objekt,
                    ((ushort)identifyDB.PropsTypeDB).ToString(), identifyDB.DeviceTypeDB.ToString(), identifyDB.DeviceNo.ToString(), archiveName,
                    record.measName
                };
            }
            else
            {
                rec = new string[] { Server, Database, userName, eUser };
            }
            return "D" + RecentFile.ArrayToString(rec);
        }

        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(RecentFiles));
    }
}
