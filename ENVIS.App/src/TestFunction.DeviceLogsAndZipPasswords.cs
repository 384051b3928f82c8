/*
 * Exports device logs, their devices and the user table into one binary file and replays such a
 * file into the database. It also holds timing and data-seeding routines for log rows, a
 * concurrent dictionary, logging, zip passwords, loops and archive appending. DownloadDeviceLogs
 * and LoadDeviceLogs form a pair: the loader must read the exact field sequence the exporter
 * writes, because the stream holds counts but no tags or section markers. The database routines
 * run only when the main data source's store is a UniDataStoreDB, and most use the default XPO
 * session. The zip tests share the SetPsw handlers, which supply keys for individual entries
 * through ZipFile's KeysRequired event.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ENVIS.Model;
using log4net;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using QUADETOR.Types;
using ICSharpCode.SharpZipLib.Zip;
using DevExpress.Xpo;
using System.Collections.Concurrent;
using System.ComponentModel;
using QUADETOR.Structures;
using ENVIS.Facade;
using System.Threading;

namespace ENVIS.App
{
    public partial class TestFunction
    {
        /// <summary>
        /// Writes every row GetDeviceLogs returns, the devices those rows reference and all users
        /// into a file the user picks. The layout is three count-prefixed sections in fixed order:
        /// users, devices, then logs with their attached files. Strings use BinaryWriter's
        /// length-prefixed form and GUIDs their 16-byte arrays, so LoadDeviceLogs can read the same
        /// sequence back.
        /// </summary>
        private void DownloadDeviceLogs()
        {
            // GetDeviceLogs and the file-data call exist only on the database store; with any
            // other store the action just returns.
            if (!(MainForm.dataSource.DataStore is UniDataStoreDB dsdb))
                return;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                if (dlg.ShowDialog(m) != DialogResult.OK)
                    return;
                Session ses = Session.DefaultSession;
                // Every filter argument is null or Guid.Empty, and the whole list is held in
                // memory before anything is written.
                List<DeviceLogRow> dl = dsdb.GetDeviceLogs(null, null, null, null, null, null, null, Guid.Empty, null, null, out bool ovf, ses);
                // Users are read with a raw query on the same session, and the columns come back
                // as Id, Login, Password, which the index-based reads below rely on.
                DevExpress.Xpo.DB.SelectStatementResultRow[] users = ses.ExecuteQuery("SELECT Id,Login,Password FROM ENVUser").ResultSet[0].Rows;
                // Each log row carries its device; Distinct with Device.ComparerID keeps one entry
                // per device as that comparer defines equality, so a device with many rows is
                // written once.
                Device[] devs = dl.Select(a => a.Device).Distinct(new Device.ComparerID()).ToArray();
                using (var fs = dlg.OpenFile())
                using (BinaryWriter sw = new BinaryWriter(fs))
                {
                    // Users section: the count, then for each user the id bytes, the login string
                    // and the raw password bytes.
                    sw.Write(users.Length);
                    foreach (DevExpress.Xpo.DB.SelectStatementResultRow sr in users)
                    {
                        sw.Write(((Guid)sr.Values[0]).ToByteArray());
                        sw.Write(sr.Values[1] as string);
                        // The password bytes carry no length prefix, and LoadDeviceLogs reads back
                        // exactly 32 bytes, so the stream stays aligned only when each stored
                        // value has that length.
                        sw.Write(sr.Values[2] as byte[]);
                    }
                    sw.Write(devs.Length);
                    foreach (Device d in devs)
                    {
                        sw.Write(d.Id.ToByteArray());
                        sw.Write(d.IdCPU.ToByteArray());
                        sw.Write(d.PropsType);
                        sw.Write(d.DeviceType);
                        sw.Write(d.SN);
                        // Data is length-prefixed, and a null array is written as length 0, the
                        // same as an empty one.
                        if (d.Data == null)
                            sw.Write((int)0);
                        else
                        {
                            sw.Write(d.Data.Length);
                            sw.Write(d.Data);
                        }
                        sw.Write(d.SName);
                        // A null Name becomes an empty string because BinaryWriter.Write(string)
                        // throws on null.
                        sw.Write(d.Name ?? "");
                        // Times are stored only as Ticks, so the DateTimeKind is not carried in
                        // the file.
                        sw.Write(d.Time.Ticks);
                        sw.Write(d.Archives);
                        sw.Write(d.MAC);
                    }
                    // Logs section: the count, then per row its fields followed by its own
                    // count-prefixed file list.
                    sw.Write(dl.Count);
                    foreach (DeviceLogRow dlr in dl)
                    {
                        sw.Write(dlr.Time.Ticks);
                        sw.Write(dlr.DeviceID.ToByteArray());
                        sw.Write(dlr.Text);
                        sw.Write(dlr.User.ID.ToByteArray());
                        // The nullable Online flag is folded into an int: true gives 1, false
                        // gives 0, and no value gives 2.
                        sw.Write((int)(dlr.Online.HasValue ? (dlr.Online.Value ? 1 : 0) : 2));
				        // A null file list is written as count 0, so the reader moves straight on
				        // to the next log row.
				        if (dlr.Files == null)
				        {
					        sw.Write((int)0);
				        }
				        else
				        {
					        sw.Write(dlr.Files.Count);
					        foreach (DeviceLogFile dlf in dlr.Files)
					        {
						        // File contents are fetched per file id on the same session, one
						        // call per attached file, and written with a length prefix that is
						        // 0 when the call returns null.
						        byte[] data = dsdb.GetDeviceLogFileData(dlf.ID, ses);
						        sw.Write(dlf.ID.ToByteArray());
						        sw.Write(dlf.RowTime.Ticks);
						        if (data == null)
							        sw.Write((int)0);
						        else
						        {
							        sw.Write(data.Length);
							        sw.Write(data);
						        }
						        sw.Write(dlf.Name);
					        }
				        }
                    }
                    sw.Flush();
                }
            }
        }

        /// <summary>
        /// Replays a file written by DownloadDeviceLogs: users, then devices, then each log row
        /// followed by its files. Counts are the only structure, so one misread field shifts every
        /// later read.
        /// </summary>
        private void LoadDeviceLogs()
        {
            if (!(MainForm.dataSource.DataStore is UniDataStoreDB))
                return;
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                if (dlg.ShowDialog(m) != DialogResult.OK)
                    return;
                Session ses = Session.DefaultSession;
                // Log and file rows go through SqlCommand on the session's own connection; the as
                // cast leaves con null when that connection is not a SqlConnection.
                SqlConnection con = ses.Connection as SqlConnection;
                using (var fs = dlg.OpenFile())
                using (BinaryReader sw = new BinaryReader(fs))
                {
                    int l = sw.ReadInt32();
                    // The object array is evaluated left to right, so the GUID, the login and the
                    // 32 password bytes are read in the order they were written.
                    for (int i = 0; i < l; i++)
                        ses.ExecuteNonQuery("INSERT INTO ENVUser(Id,Login,Password) VALUES(@id,@l,@p)",
                            new[] { "@id", "@l", "@p" },
                            new object[] { ReadGuid(sw), sw.ReadString(), sw.ReadBytes(32) });
                    l = sw.ReadInt32();
                    // The eleven values are read left to right to match the exported device
                    // fields: id, CPU id, two type values, SN, data, SName, Name, time, Archives
                    // and MAC.
                    for (int i = 0; i < l; i++)
                        ses.ExecuteNonQuery("INSERT INTO [ENVDevice]([Id],[IdCPU],[PropsType],[DeviceType],[SN],[Data],[SName],[Name],[Time],[Archives],[MAC]) "
                            + "VALUES(@id,@cpu,@pt,@dt,@sn,@d,@sname,@name,@time,@a,@m)",
                            new[] { "@id", "@cpu", "@pt", "@dt", "@sn", "@d", "@sname", "@name", "@time", "@a", "@m" },
                            new object[] { ReadGuid(sw), ReadGuid(sw), ReadTypeValue(sw), ReadTypeValue(sw), sw.ReadInt32(), ReadData(sw), sw.ReadString(), ReadName(sw), ReadTime(sw), ReadNumber(sw), ReadNumber(sw) });
                    l = sw.ReadInt32();
                    for (int i = 0; i < l; i++)
                    {
                        // Each log row gets its own command; the parameters are added in statement
                        // order, and that order also drives the stream reads: ticks, device id,
                        // text, user id, online code.
                        using (var cmd = new SqlCommand("INSERT INTO [dbo].[ENVDevLog]([Time],[DeviceId],[Text],[UserId],[Online]) VALUES(@t,@id,@txt,@u,@o)", con))
                        {
                            cmd.Parameters.Add("@t", SqlDbType.DateTime2).Value = new DateTime(sw.ReadInt64());
                            cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Value = ReadGuid(sw);
                            cmd.Parameters.Add("@txt", SqlDbType.NVarChar, 1000).Value = sw.ReadString();
                            cmd.Parameters.Add("@u", SqlDbType.UniqueIdentifier).Value = ReadGuid(sw);
                            cmd.Parameters.Add("@o", SqlDbType.Int).Value = ReadOnline(sw);
                            cmd.ExecuteNonQuery();
                        }
                        // The file count follows the log fields directly, and a count of 0 stands
                        // for both a null and an empty file list in the export.
                        int lc = sw.ReadInt32();
                        for (int j = 0; j < lc; j++)
                        {
                            using (var cmd = new SqlCommand("INSERT INTO ENVDevLogFile(Id, RowTime, Data, Name) VALUES(@i, @t, @d, @s)", con))
                            {
                                cmd.Parameters.Add("@i", SqlDbType.UniqueIdentifier).Value = ReadGuid(sw);
                                cmd.Parameters.Add("@t", SqlDbType.DateTime2).Value = new DateTime(sw.ReadInt64());
                                object data = ReadData(sw);
                                // The parameter size follows the payload, so a 4096-byte file
                                // gives VarBinary(4096); when ReadData returns anything other than
                                // a byte array the size falls back to 10.
                                cmd.Parameters.Add("@d", SqlDbType.VarBinary, (data as byte[])?.Length ?? 10).Value = data;
                                cmd.Parameters.Add("@s", SqlDbType.NVarChar, 256).Value = sw.ReadString();
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves one log row with a 1,000,000,000-byte random file, then creates 1000 more log rows
        /// that each link to that same stored file id, so many rows share one large payload.
        /// </summary>
        private void TestDeviceLogFiles()
        {
            try
            {
                if (!(MainForm.dataSource.DataStore is UniDataStoreDB dsdb))
                    return;
                Session ses = Session.DefaultSession;
                // The time SaveDeviceLog returns is what the following file call receives, and it
                // is reassigned for each linked row below.
                DateTime dt = dsdb.SaveDeviceLog(new Guid("9F52767B-7D3B-9F4E-AC26-13C7494F66BF"), new Guid("D6A9E71F-2457-49D0-8F64-44DF926E6F73"), "Add 1GB file:", 0, 0, ses);
                // About 1 GB is allocated as one array and filled with pseudo-random bytes.
                byte[] b = new byte[1000000000];
                new Random().NextBytes(b);
                Guid fid = dsdb.SaveDeviceLogFile(dt, "1GB.bin", b, ses);
                for (int i = 0; i < 1000; i++)
                {
                    dt = dsdb.SaveDeviceLog(new Guid("9F52767B-7D3B-9F4E-AC26-13C7494F66BF"), new Guid("D6A9E71F-2457-49D0-8F64-44DF926E6F73"), "Link 1GB file:", 0, 0, ses);
                    // Only fid is passed for each row; the file data goes once, to
                    // SaveDeviceLogFile above.
                    dsdb.SaveDeviceLogFileLink(dt, fid, ses);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Writes ten log rows for the same two GUIDs with texts "1" to "10" and one number passed
        /// twice, running through 0, 1, 10, 85, 100, 128, 140, 170, 200 and 255.
        /// </summary>
        private void TestDeviceLogSeverity()
        {
            try
            {
                if (!(MainForm.dataSource.DataStore is UniDataStoreDB dsdb))
                    return;
                Session ses = Session.DefaultSession;
                dsdb.SaveDeviceLog(new Guid("9F52767B-7D3B-9F4E-AC26-13C7494F66BF"), new Guid("D6A9E71F-2457-49D0-8F64-44DF926E6F73"), "1", 0, 0, ses);
                dsdb.SaveDeviceLog(new Guid("9F52767B-7D3B-9F4E-AC26-13C7494F66BF"), new Guid("D6A9E71F-2457-49D0-8F64-44DF926E6F73"), "2", 1, 1, ses);
                dsdb.SaveDeviceLog(new Guid("9F52767B-7D3B-9F4E-AC26-13C7494F66BF"), new Guid("D6A9E71F-2457-49D0-8F64-44DF926E6F73"), "3", 10, 10, ses);
                dsdb.SaveDeviceLog(new Guid("9F52767B-7D3B-9F4E-AC26-13C7494F66BF"), new Guid("D6A9E71F-2457-49D0-8F64-44DF926E6F73"), "4", 85, 85, ses);
                dsdb.SaveDeviceLog(new Guid("9F52767B-7D3B-9F4E-AC26-13C7494F66BF"), new Guid("D6A9E71F-2457-49D0-8F64-44DF926E6F73"), "5", 100, 100, ses);
                dsdb.SaveDeviceLog(new Guid("9F52767B-7D3B-9F4E-AC26-13C7494F66BF"), new Guid("D6A9E71F-2457-49D0-8F64-44DF926E6F73"), "6", 128, 128, ses);
                dsdb.SaveDeviceLog(new Guid("9F52767B-7D3B-9F4E-AC26-13C7494F66BF"), new Guid("D6A9E71F-2457-49D0-8F64-44DF926E6F73"), "7", 140, 140, ses);
                dsdb.SaveDeviceLog(new Guid("9F52767B-7D3B-9F4E-AC26-13C7494F66BF"), new Guid("D6A9E71F-2457-49D0-8F64-44DF926E6F73"), "8", 170, 170, ses);
                dsdb.SaveDeviceLog(new Guid("9F52767B-7D3B-9F4E-AC26-13C7494F66BF"), new Guid("D6A9E71F-2457-49D0-8F64-44DF926E6F73"), "9", 200, 200, ses);
                dsdb.SaveDeviceLog(new Guid("9F52767B-7D3B-9F4E-AC26-13C7494F66BF"), new Guid("D6A9E71F-2457-49D0-8F64-44DF926E6F73"), "10", 255, 255, ses);
            }
            catch(Exception ex)
            {
            }
        }

        /// <summary>
        /// Fills the cdc dictionary with 100,000 entries on this thread while a BackgroundWorker
        /// reads its count and takes a snapshot, so reads overlap with writes.
        /// </summary>
        private void TestConcurrentDictionary()
        {
            try
            {
                cdc = new ConcurrentDictionary<int, string>();
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += Bw_DoWorkCD2;
                bw.RunWorkerAsync();
                Stopwatch sw = Stopwatch.StartNew();
                string mess = null;
                // Each value is the elapsed time of the previous TryAdd, so key 0 stores null and
                // key i stores the time taken to add key i-1.
                for (int i = 0; i < 100000; i++)
                {
                    sw.Restart();
                    cdc.TryAdd(i, mess);
                    mess = sw.Elapsed.ToString();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs on the worker thread: after 10 ms it reads Count and copies the dictionary with
        /// ToArray, which gives a point-in-time snapshot, then reads Count again 10 ms later; the
        /// two counts can differ while the other thread is still adding.
        /// </summary>
        private void Bw_DoWorkCD2(object sender, DoWorkEventArgs e)
        {
            try
            {
                Thread.Sleep(10);
                int c = cdc.Count;
                var cq = cdc.ToArray();
                Thread.Sleep(10);
                c = cdc.Count;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Times 1000 log.Error calls and shows the total in a message box.
        /// </summary>
        private void TestLogN()
        {
            Stopwatch sw = Stopwatch.StartNew();
            for (int i = 0; i < 1000; i++)
            {
                log.Error("Test " + i);
            }
            sw.Stop();
            MessageBox.Show(sw.Elapsed.ToString());
        }

        /// <summary>
        /// Times four zip operations and reports them together: creating an unencrypted archive of
        /// two files, creating the same archive with a password, then reading every file entry of
        /// each.
        /// </summary>
        private void TestZipPasswords()
        {
            try
            {
                Stopwatch sw0 = Stopwatch.StartNew();
                ZipFile zf = ZipFile.Create(@"d:\Tester\tmp\testXXXAAA.zip");
                zf.BeginUpdate();
                zf.Add(@"D:\Tester\tmp\12123UX2.cea");
                zf.Add(@"D:\Tester\tmp\12123.cea");
                zf.CommitUpdate();
                zf.Close();
                sw0.Stop();
                Stopwatch sw1 = Stopwatch.StartNew();
                zf = ZipFile.Create(@"d:\Tester\tmp\testXXXAAA2.zip");
                // SetPsw is hooked to KeysRequired, so entries whose names it matches can get keys
                // other than the archive password.
                zf.Password = "AAA";
                zf.KeysRequired += SetPsw;
                zf.BeginUpdate();
                zf.Add(@"D:\Tester\tmp\12123UX2.cea");
                zf.Add(@"D:\Tester\tmp\12123.cea");
                zf.CommitUpdate();
                zf.Close();
                sw1.Stop();
                Stopwatch sw3, sw4;
                // A 100,000,000-byte buffer receives each entry, and r adds up the bytes returned
                // by the single Read made per entry.
                byte[] bb = new byte[100000000];
                int r = 0;
                sw3 = Stopwatch.StartNew();
                zf = new ZipFile(@"d:\Tester\tmp\testXXXAAA.zip");
                foreach (ZipEntry entr in zf)
                {
                    if (entr.IsFile)
                    {
                        using (var inp = zf.GetInputStream(entr))
                            r += inp.Read(bb, 0, bb.Length);
                    }
                }
                sw3.Stop();
                sw4 = Stopwatch.StartNew();
                // The second archive is opened with the same password and handler so that its
                // encrypted entries can be read.
                zf = new ZipFile(@"d:\Tester\tmp\testXXXAAA2.zip");
                zf.Password = "AAA";
                zf.KeysRequired += SetPsw;
                foreach (ZipEntry entr in zf)
                {
                    if (entr.IsFile)
                    {
                        using (var inp = zf.GetInputStream(entr))
                            r += inp.Read(bb, 0, bb.Length);
                    }
                }
                sw4.Stop();
                // The times appear in this order: plain create, encrypted create, plain read,
                // encrypted read.
                MessageBox.Show(sw0.Elapsed.ToString() + ", " + sw1.Elapsed.ToString() + ", " + sw3.Elapsed.ToString() + ", " + sw4.Elapsed.ToString());
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs when ZipFile asks for an entry's keys; for names containing "UX2" it sets keys
        /// generated from a second password encoded with the archive's ZipCryptoEncoding, and it
        /// leaves e.Key unchanged for every other name.
        /// </summary>
        private void SetPsw(object sender, KeysRequiredEventArgs e)
        {
            if (e.FileName.Contains("UX2"))
                e.Key = ICSharpCode.SharpZipLib.Encryption.PkzipClassic.GenerateKeys((sender as ZipFile).ZipCryptoEncoding.GetBytes("BBB"));
        }

        /// <summary>
        /// Keys come from the psw field, looked up by entry file name; a name that is not found
        /// sets e.Key to null.
        /// </summary>
        private void SetPsw2(object sender, KeysRequiredEventArgs e)
        {
            byte[] pb = psw.TryGetValue(e.FileName, out byte[] pb2) ? pb2 : null;
            e.Key = pb;
        }

        /// <summary>
        /// Checks the ordering of a tuple join, then writes and reads a zip in which only the
        /// middle entry is meant to be encrypted, switching the password per entry on one
        /// ZipOutputStream.
        /// </summary>
        private void TestZipPasswords2()
        {
            try
            {
                List<(int, string)> ttt = new List<(int, string)>();
                ttt.Add((5, "A"));
                ttt.Add((4, "B"));
                ttt.Add((2, "C"));
                ttt.Add((3, "D"));
                ttt.Add((1, "E"));
                int[] t2 = new int[] { 1, 2, 3, 5, 4 };
                // Join keeps t2's order as the outer sequence, so 1, 2, 3, 5, 4 yields (1,E),
                // (2,C), (3,D), (5,A), (4,B).
                var t3 = t2.Join(ttt, a => a, x => x.Item1, (a, b) => b).ToArray();
                // Collects the 1-based positions of NaN values; each int widens to a finite float,
                // so no position of t2 qualifies.
                string s = string.Join(", ", t2.Select((a, ind) => (a, ind)).Where(a => float.IsNaN(a.a)).Select(a => a.ind + 1));
                using (var fsout = new FileStream(@"d:\Tester\tmp\TestPSWX.zip", FileMode.Create))
                {
                    using (ZipOutputStream zipStream = new ZipOutputStream(fsout))
                    {
                        // Password and IsCrypted are set before each PutNextEntry, so only "bbb"
                        // is meant to be encrypted; the same 11 bytes go into all three entries.
                        zipStream.Password = null;
                        zipStream.PutNextEntry(new ZipEntry("aaa") { IsCrypted = false });
                        zipStream.Write(new byte[] { 0x41, 0x42, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49, 0x4A, 0x4B }, 0, 11);
                        zipStream.Password = "heslo";
                        zipStream.PutNextEntry(new ZipEntry("bbb") { IsCrypted = true });
                        zipStream.Write(new byte[] { 0x41, 0x42, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49, 0x4A, 0x4B }, 0, 11);
                        zipStream.Password = null;
                        zipStream.PutNextEntry(new ZipEntry("ccc") { IsCrypted = false });
                        zipStream.Write(new byte[] { 0x41, 0x42, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49, 0x4A, 0x4B }, 0, 11);
                    }
                }
                // On reading, the password is set after the plain entry is found and before the
                // encrypted one is opened, and it stays set while the third, unencrypted entry is
                // read; each read asks for 20 bytes from an 11-byte entry.
                using (var zf = new ZipFile(@"d:\Tester\tmp\TestPSWX.zip"))
                {
                    var ze = zf.GetEntry("aaa");
                    if (ze != null)
                    {
                        using (var zi = zf.GetInputStream(ze))
                        {
                            byte[] b = new byte[20];
                            zi.Read(b, 0, 20);
                        }
                    }
                    ze = zf.GetEntry("bbb");
                    zf.Password = "heslo";
                    if (ze != null)
                    {
                        using (var zi = zf.GetInputStream(ze))
                        {
                            byte[] b = new byte[20];
                            zi.Read(b, 0, 20);
                        }
                    }
                    ze = zf.GetEntry("ccc");
                    if (ze != null)
                    {
                        using (var zi = zf.GetInputStream(ze))
                        {
                            byte[] b = new byte[20];
                            zi.Read(b, 0, 20);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Compares indexed for loops with foreach over a 100,000,000-element array, alternating
        /// the two three times so that warm-up does not favour one side; the last for loop caches
        /// the length and tests with !=.
        /// </summary>
        private void TestFor()
        {
            int[] ii = Enumerable.Range(0, 100000000).ToArray();
            int q = 0;
            string mess = "";
            Stopwatch sw = Stopwatch.StartNew();
            for (int i = 0; i < ii.Length; i++)
            {
                // The true total, 4,999,999,950,000,000, does not fit in an int, and under the
                // default unchecked arithmetic it wraps; every line shows the same wrapped value,
                // which confirms the loops visited the same elements.
                q += ii[i];
            }
            sw.Stop();
            mess += q + " / " + sw.Elapsed + "\r\n";
            q = 0;
            sw.Restart();
            foreach (int i in ii)
            {
                q += i;
            }
            sw.Stop();
            mess += q + " / " + sw.Elapsed + "\r\n";
            q = 0;
            sw.Restart();
            for (int i = 0; i < ii.Length; i++)
            {
                q += ii[i];
            }
            sw.Stop();
            mess += q + " / " + sw.Elapsed + "\r\n";
            q = 0;
            sw.Restart();
            foreach (int i in ii)
            {
                q += i;
            }
            sw.Stop();
            mess += q + " / " + sw.Elapsed + "\r\n";
            q = 0;
            sw.Restart();
            int l = ii.Length;
            for (int i = 0; i != l; ++i)
            {
                q += ii[i];
            }
            sw.Stop();
            mess += q + " / " + sw.Elapsed + "\r\n";
            q = 0;
            sw.Restart();
            foreach (int i in ii)
            {
                q += i;
            }
            sw.Stop();
            mess += q + " / " + sw.Elapsed + "\r\n";
            MessageBox.Show(mess);
        }

        /// <summary>
        /// Converts a picked EDMP file to a CSV beside it: the last five characters, the ".EDMP"
        /// extension, are cut off and ".csv" is added, so C:\data\x.EDMP becomes C:\data\x.csv.
        /// </summary>
        private void TestEDMPToCSV()
        {
            using (OpenFileDialog dlg = new OpenFileDialog() { Filter = "EDMP|*.EDMP" })
            {
                if (dlg.ShowDialog(m) != DialogResult.OK)
                    return;
                string f = dlg.FileName;
                DiagnoseDB.EDMPToCSV(f, f.Remove(f.Length - 5) + ".csv");
            }
        }

        /// <summary>
        /// Times 1,000,000 log.Error calls, each a 20-letter prefix plus the index padded to ten
        /// digits (i = 42 gives ...0000000042), and forces two garbage collections after the time
        /// is shown.
        /// </summary>
        private void TestLogX()
        {
            Stopwatch sw = Stopwatch.StartNew();
            int n = 1000000;
            for (int i = 0; i < n; i++)
            {
                log.Error($"ABCDEFGHIJKLMNOPQRST{i:0000000000}");
            }
            MessageBox.Show(sw.Elapsed.ToString());
            GC.Collect();
            GC.Collect();
        }

        /// <summary>
        /// Builds a fragmented test data set from one file: for device numbers 6 to 10 it replays
        /// archive 6 of the file's first record 31 times, shifting each pass by j days, 155 passes
        /// in all. Each pass, and each change of archive definition or period within a pass, saves
        /// a new record copy with that device number, a new archive definition from the same type
        /// XML and CRC, and a fresh UniAppender.
        /// </summary>
        private void TestCreateTestJaltaroFragmented()
        {
            try
            {
                using (Session ses = MainForm.dataSource.NewSession() as Session)
                {
                    var fds = new FileDataSource(@"C:\Users\devuser\Desktop\Listky\Tester Problem\Jaltaro1Day.cea");
                    fds.Init();
                    UniDataStore ds = MainForm.dataSource.DataStore;
                    SmpMeasNameDB smn = fds.GetRecords()[0];
                    SmpMeasNameDB smn2;
                    int sday = 6;
                    int eday = 10;
                    int count = 31;
                    UniArchiveDefinition preUAD = null;
                    uint preArch = 0;
                    UniAppender aap = null;
                    ByteArray bb;
                    System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(UniTypeDescription), new Type[] { typeof(UniPropDesc), typeof(VirtualPropDesc) });
                    for (int i = sday; i <= eday; i++)
                    {
                        for (int j = 0; j < count; j++)
                        {
                            // Clearing preUAD makes the first row of every pass start a new record
                            // and appender, even when its definition and period match those of the
                            // previous pass.
                            preUAD = null;
                            using (RowCollection rc = fds.GetRows(smn, new ArchDescriptionDB(6, smn.identifyDB), null, null, 0, false, false, false))
                            {
                                foreach (UniArchiveBase unr in rc)
                                {
                                    // A row whose definition or period differs from the current
                                    // block first finishes the open appender, because each
                                    // appender is created for one record, definition and period.
                                    if (unr.uad != preUAD || unr.Period != preArch)
                                    {
                                        if (aap != null)
                                        {
                                            aap.Finish(true);
                                            aap = null;
                                        }
                                        preArch = unr.Period;
                                        preUAD = unr.uad;
                                        // The identify structure is rebuilt from its byte form and
                                        // its object re-created in ses, so DeviceNo is set on a
                                        // new instance rather than on smn.identifyDB.
                                        SmpIdentifyDB sidb2 = new SmpIdentifyDB(((QuadetorStructure)smn.identifyDB).toByteArray(), ses);
                                        sidb2.Archives = smn.identifyDB.Archives;
                                        sidb2.objekt = new SmpObjectDB(smn.identifyDB.objekt.objekt, ses);
                                        smn2 = new SmpMeasNameDB(smn.measName, ses, sidb2);
                                        smn2.identifyDB.DeviceNo = (uint)i;
                                        smn2 = ds.SaveRecord(smn2);
                                        var xmlReaderSettings = new System.Xml.XmlReaderSettings() { IgnoreWhitespace = false, CheckCharacters = false };
                                        // The definition's TypeXML is deserialized with
                                        // UniPropDesc and VirtualPropDesc registered as extra
                                        // types, and the result becomes the tbd of the new
                                        // definition, which keeps the same CRC and XML.
                                        UniTypeDescription uni = xmlSerializer.Deserialize(System.Xml.XmlReader.Create(new StringReader(preUAD.TypeXML), xmlReaderSettings)) as UniTypeDescription;
                                        UniArchiveDefinition tuad = new UniArchiveDefinition(ses) { CRC = preUAD.CRC, tbd = uni, TypeXML = preUAD.TypeXML };
                                        tuad.Save();
                                        aap = new UniAppender(smn2, tuad, 6, preArch, ds, ses, 0, true);
                                    }
                                    // unr.Time is shifted in place by j days before the row is
                                    // serialized, so pass j = 3 moves each row three days past its
                                    // time in the file.
                                    unr.Time = unr.Time.AddDays(j);
                                    bb = unr.toByteArray();
                                    // The values j, j*1.1 and j*1.2 go to the row bytes at offsets
                                    // 8, 16 and 24; j = 2 gives 2, 2.2 and 2.4.
                                    bb.append_double_BE(8, j);
                                    bb.append_double_BE(16, j*1.1);
                                    bb.append_double_BE(24, j * 1.2);
                                    aap.AddRow(bb, out _);
                                }
                                // The last block of each pass is finished here, before the next
                                // pass clears preUAD.
                                if (aap != null)
                                {
                                    aap.Finish(true);
                                    aap = null;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Runs the same 1,000,000,000-increment loop three times and writes each elapsed time with
        /// the final count into m.Text, separated by semicolons.
        /// </summary>
        private void TestIFConstant()
        {
            int a = 0;
            int repeat = 1000000000;
            Stopwatch sw = Stopwatch.StartNew();
            a = 0;
            for (int i = 0; i < repeat; i++)
            {
                a++;
            }
            sw.Stop();
            m.Text = sw.Elapsed.ToString() + ", " + a;
            sw = Stopwatch.StartNew();
            a = 0;
            for (int i = 0; i < repeat; i++)
            {
                a++;
            }
            sw.Stop();
            m.Text += "; " + sw.Elapsed + ", " + a;
            sw = Stopwatch.StartNew();
            a = 0;
            for (int i = 0; i < repeat; i++)
            {
                a++;
            }
            sw.Stop();
            m.Text += "; " + sw.Elapsed + ", " + a;
        }
    }
}
