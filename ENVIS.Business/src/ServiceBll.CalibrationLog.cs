
/*
 * Keeps a per-device calibration log made of a zip archive and database records. Set chooses the
 * archive path from the device identity and output folder, and registers the device in the
 * database. AddBio appends timestamped lines to the archive's bio.txt entry, and Add copies files
 * into the same archive. The database session is opened lazily, once, by InitDB on the first Set.
 * Set must run before AddBio(string) or Add, which do nothing while LastZip is empty. Database
 * failures are ignored, so writing to the archive goes on without a connection.
 */
using ICSharpCode.SharpZipLib.Zip;

using QUADETOR.Extensions;
using QUADETOR.Structures;

using QUADETOR.Lib;
using QUADETOR.Lib.CalibrationService;
using QUADETOR.Types;

using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace ENVIS.Business
{



    public partial class ServiceBll
    {
        
        public class CalibrationLog
        {
            
            /// <summary>
            /// Device runtime counter stamped into each bio line; every Set resets it to 0, and
            /// only the DeviceManager overload refills it from the device clock.
            /// </summary>
            public ulong RuntTimeNs;
            public NTPQtime ntpqTime = new NTPQtime();

            /// <summary>
            /// Path of the archive currently written. Set compares against it to notice a change of
            /// device, and Add/AddBio return at once while it is empty.
            /// </summary>
            public string LastZip = "";
            /// <summary>
            /// Stamp written into each bio line; it is refreshed by Set, not per line, so all lines
            /// written between two Set calls carry the same time.
            /// </summary>
            public DateTime time = DateTime.Now;


            public string server = "sqlserver.example\\SQLEXPRESS", db = "DB1";
            public string sqlUser, sqlPsw;
            /// <summary>
            /// Defaults to the current Windows account name; InitDB logs in with it or creates that
            /// account.
            /// </summary>
            public string eUser = WindowsIdentity.GetCurrent().Name, ePsw ="";

            private System.Guid devId = Guid.Empty;
            private System.Guid user = Guid.Empty;
            /// <summary>
            /// Set before the connection attempt, so a failed connection is never retried by this
            /// instance.
            /// </summary>
            private bool DBInitialized = false;
            private DevExpress.Xpo.Session DBs;
            private ENVIS.Model.UniDataStoreDB DBds;
            public string DBerror;

            /// <summary>
            /// Builds a repeatable Guid: the first up to 12 UTF-8 bytes of s (zero-padded when
            /// shorter), then sn in the last four bytes. For example s="AB", sn=258 gives bytes 41
            /// 42, ten zeros, then 00 00 01 02. Strings that agree in their first 12 bytes map to
            /// the same Guid for the same sn.
            /// </summary>
            public Guid GetGUID(string s, int sn)
            {
                byte[] guid = new byte[16];

                byte[] strData = System.Text.Encoding.UTF8.GetBytes(s);
                int n = 12;
                if (strData.Length < 12) n = strData.Length;
                for (int i = 0; i < n; i++)
                    guid[i] = strData[i];

                // Most significant byte first; sn=0x01020304 fills bytes 12..15 with 01 02 03 04.
                guid[12] = (byte)(sn / 16777216 % 256);
                guid[13] = (byte)(sn / 65536 % 256);
                guid[14] = (byte)(sn / 256 % 256);
                guid[15] = (byte)(sn % 256);

                return new Guid(guid);
            }




            /// <summary>
            /// The archive path is
            /// &lt;tRVystupniText&gt;\&lt;type&gt;\&lt;DeviceNo&gt;_&lt;type&gt;.zip, with unsafe
            /// file-name characters, '/' and spaces turned into '_'. The device is saved to the
            /// database only when this path differs from LastZip, so repeated calls for the same
            /// device only refresh time and RuntTimeNs.
            /// </summary>
            public void Set(QUADETOR.Structures.SMP.SmpIdentify ident, string tRVystupniText, QUADETOR.Lib.DeviceManager devM)
            {
                InitDB();
                time = DateTime.Now;
                RuntTimeNs = 0;
                // RuntTimeNs stays 0 unless devM is present and holds an SmpRTCTime.
                if (devM?.GetData<SmpRTCTime>() is SmpRTCTime t) RuntTimeNs = t.deviceRuntTimeNs;

                string n = ident.DeviceNo + "_" + ident.Identifycation.GetDeviceTypeString(true);
                n = n.CorrectFileName('_').Replace("/", "_").Replace(" ", "_");
                string zip = tRVystupniText + "\\" + ident.Identifycation.GetDeviceTypeString(true).CorrectFileName('_') + "\\" + n + ".zip";
                if (LastZip != zip)
                {
                    LastZip = zip;
                    try
                    {
                        // The Guid comes from the device's own stored GUID value. Any failure here
                        // or in the save is ignored, and because LastZip is already updated, the
                        // save is not retried for this path.
                        devId = new Guid(devM.uni.GetValue<byte[]>(1, "GUID", new byte[16]));
                        DBds?.SaveDeviceByIdent(devId, ident, 0xFFFF, DBs);
                    }
                    catch (Exception) { }
                }
            }
            /// <summary>
            /// For a device known only by an identity string and a number: the same path scheme,
            /// with identString as the folder name. GetGUID makes the same pair always map to the
            /// same database record.
            /// </summary>
            public void Set(string identString, int DeviceNo, string tRVystupniText)
            {
                InitDB();
                time = DateTime.Now;
                RuntTimeNs = 0;

                string n = DeviceNo + "_" + identString;
                n = n.CorrectFileName('_').Replace("/", "_").Replace(" ", "_");
                string zip = tRVystupniText + "\\" + identString.CorrectFileName('_') + "\\" + n + ".zip";
                if (LastZip != zip)
                {
                    LastZip = zip;
                        try
                        {

                            devId = GetGUID(identString, DeviceNo);
                            DBds?.SaveDevice(devId, Guid.Empty, 0,0,DeviceNo,null, identString, identString, DateTime.Now, 0, DBs);
                        }
                        catch (Exception) { }
                  
                }
            }

            /// <summary>
            /// Runs once per instance. If no session can be created, DBds stays null and every
            /// later database write is skipped. Other failures only fill DBerror.
            /// </summary>
            void InitDB()
            {
                if (DBInitialized) return;
                DBInitialized = true;
                try
                {
                    DownloadManager.EDownloadResul pripojeni = DownloadManager.EDownloadResul.NotStarted;
                    DBs = serviceBll.CreateSession(server, db, sqlUser, sqlPsw, ref pripojeni, false, 2);
                    if (DBs == null)
                    {
                        DBerror = "Nepodarilo se pripojit! " + pripojeni;
                        return;
                    }
                    DBds = new Model.UniDataStoreDB(DBs);
                    user = DBds.Login(eUser, Model.UniDataStore.HashPsw(eUser, ePsw), DBs);
                    // When the login finds no account, one is created with the same credentials.
                    // If that also fails, DBerror is set, but DBds stays usable.
                    if (user == Guid.Empty) user = DBds.AddUser(eUser, ePsw, DBs, out _);
                    if (user == Guid.Empty) DBerror = "Bad user";
                }
                catch (Exception e)
                {
                    DBerror = e.Message;
                }

            }

            /// <summary>
            /// Calls Set with the manager's identity first, so the line lands in that device's
            /// archive with a fresh timestamp.
            /// </summary>
            public void AddBio(DeviceManager devM, string tRVystupniText, string text)
            {
                Set(devM.ident, tRVystupniText, devM);
                AddBio(text);
            }
            public void AddBio(string text)
            {
                try
                {
                    if (string.IsNullOrEmpty(text)) return;
                    if (string.IsNullOrEmpty(LastZip)) return;

                    // Creates the per-type folder the first time a device of that type is logged.
                    if (!Directory.Exists(Path.GetDirectoryName(LastZip)))
                        Directory.CreateDirectory(Path.GetDirectoryName(LastZip));

                    // Appends to an existing archive or creates a new one; disposing the archive
                    // at the end of the using block closes it after the commit.
                    using (ZipFile ziparch = File.Exists(LastZip)
                        ? new ZipFile(LastZip)
                        : ZipFile.Create(LastZip))
                    {
                        ziparch.BeginUpdate();
                        AddBio(ziparch, text);
                        ziparch.CommitUpdate();

                    }
                }
                catch (Exception e)
                {
                    Zapamatuj.LogException(e);
                }
            }

            /// <summary>
            /// Line format: runtime right-aligned in 19 characters, local time as dd.MM.yyyy
            /// HH:mm:ss, then the text. bio.txt is replaced by a source that re-reads the old
            /// content and appends this line, so the log grows rather than being overwritten. This
            /// method must be called between BeginUpdate and CommitUpdate.
            /// </summary>
            public void AddBio(ZipFile z, string text)
            {
                string t = $"[{RuntTimeNs,19}] [{time,19:dd.MM.yyyy HH':'mm':'ss}] {text}";
                z.Add(new BioLogDataSource(t, z), "bio.txt", CompressionMethod.Stored);
                try
                {
                    DBds?.SaveDeviceLog(devId, user, text, 0, 0, DBs);
                }
                catch (Exception) { }
            }
            /// <summary>
            /// Writes the same bio line, then stores the file bytes in the database under the
            /// timestamp returned by SaveDeviceLog. For .UniversalConstants files whose S_F4 data
            /// holds a nonzero MAC, that MAC is also recorded in the user's range.
            /// </summary>
            public void AddBioFile(ZipFile z, string text, string fileName, string filePath)
            {
                string t = $"[{RuntTimeNs,19}] [{time,19:dd.MM.yyyy HH':'mm':'ss}] {text}";
                z.Add(new BioLogDataSource(t, z), "bio.txt", CompressionMethod.Stored);
                if (DBds == null) return;
                try
                {
                    byte[] buff = File.ReadAllBytes(filePath);
                    DateTime time = DBds.SaveDeviceLog(devId, user, text, 0, 0, DBs);

                    DBds.SaveDeviceLogFile(time, fileName, buff, DBs);
                    if (fileName.EndsWith(".UniversalConstants"))
                    {
                        UniversalConstants u = UniversalConstants.Deserialize(buff);
                        if(u.special is UniversalConstants.TCalibSpecial S)
                            if (S.d is UniversalConstants.TCalibSpecial.S_F4 f4)
                            {
                                long mac = (long)f4.MAC;
                                if (mac != 0)
                                    DBds.AddMacToRange(user, mac, DBs);
                            }
                    }
                }
                catch (Exception) { }
            }
            
            /// <summary>
            /// Copies the file uncompressed under a name that is unique in the archive, then logs
            /// an "Add File: name" line and the database copy, all in one update. A null or empty
            /// path, a missing file or an empty LastZip makes it return silently.
            /// </summary>
            public void Add(string FilePath)
            {
                try
                {
                    if (string.IsNullOrEmpty(FilePath)) return;
                    if (!File.Exists(FilePath)) return;

                    string fileName = Path.GetFileName(FilePath);
                    if (string.IsNullOrEmpty(LastZip)) return;

                    if (!Directory.Exists(Path.GetDirectoryName(LastZip)))
                        Directory.CreateDirectory(Path.GetDirectoryName(LastZip));

                    using (ZipFile ziparch = File.Exists(LastZip)
                        ? new ZipFile(LastZip)
                        : ZipFile.Create(LastZip))
                    {
                        ziparch.BeginUpdate();

                        fileName = GetUniqueFileName(ziparch, fileName);

                        // The file is opened only when the update is committed, with
                        // FileShare.ReadWrite so that another process may still hold it open.
                        ziparch.Add(new FileDataSource(FilePath), fileName, CompressionMethod.Stored);
                        AddBioFile(ziparch, "Add File: " + fileName, fileName, FilePath);
                        ziparch.CommitUpdate();

                    }
                }
                catch (Exception e)
                {
                    Zapamatuj.LogException(e);
                }
            }
            /// <summary>
            /// If "a.txt" already exists, tries "a_1.txt", "a_2.txt", and so on, and returns the
            /// first name not found in the archive.
            /// </summary>
            string GetUniqueFileName(ZipFile z, string FileName)
            {
                if (z.GetEntry(FileName) == null) return FileName;
                int i = 1;
                string name = Path.GetFileNameWithoutExtension(FileName);
                string ext = Path.GetExtension(FileName);
                string res = $"{name}_{i}{ext}";
                while (z.GetEntry(res) != null)
                {
                    i++;
                    res = $"{name}_{i}{ext}";
                }
                return res;
            }
            private class FileDataSource : IStaticDataSource
            {
                public string FilePath;
                public FileDataSource(string FilePath)
                {
                    this.FilePath = FilePath;
                }
                public Stream GetSource()
                {
                    return File.Open(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
            }
            /// <summary>
            /// The zip library calls GetSource at commit time. It copies the archive's current
            /// bio.txt bytes into a fresh stream and writes Text plus a newline after them.
            /// </summary>
            private class BioLogDataSource : IStaticDataSource
            {
                public string Text = "";
                public ZipFile zf;
                public BioLogDataSource(string Text, ZipFile zf)
                {
                    this.Text = Text;
                    this.zf = zf;
                }
                public Stream GetSource()
                {
                    MemoryStream m = new MemoryStream();
                    StreamWriter w = new StreamWriter(m);
                    {
                        var ent = zf.GetEntry("bio.txt");
                        if (ent != null)
                        {
                            Stream sr = zf.GetInputStream(ent);
                            byte[] buf = new byte[sr.Length];
                            sr.Read(buf, 0, buf.Length);
                            m.Write(buf, 0, buf.Length);
                            sr.Close();
                        }
                    }
                    w.WriteLine(Text);
                    w.Flush();
                    // Rewinds the stream so the zip library reads it from the start.
                    m.Position = 0;
                    return m;
                }
            }

        }
    }
}
