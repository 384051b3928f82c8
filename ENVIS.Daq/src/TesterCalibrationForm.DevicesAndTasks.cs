/*
 * Supports a tester calibration form that works with several measuring devices at once. It builds
 * connection URLs for a numbered set of devices, groups DeviceManager connections in CDevices, and
 * upgrades firmware through the SMP bootloader one block at a time. A parent CParaleTask reads the
 * connection settings from the form, starts one child BackgroundWorker per device with a shared
 * CDevices group, polls until every child finishes, and then disconnects the group. Children write
 * their progress to the form's memo and list box through Invoke. CPCalibrate lets the parallel
 * device jobs meet at numbered sync points, and only the first device drives the form's cmk
 * source.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using ENVIS.Facade;
using ENVIS.Business;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraVerticalGrid.Events;
using ENVIS.Model;
using DevExpress.XtraEditors.Repository;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPrinting;
using Resources;
using DevExpress.XtraGrid.Views.Grid;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Lib;
using QUADETOR.IO;
using DevExpress.XtraPrinting.Preview;
using QUADETOR.Communication;
using DevExpress.Utils.Ribbon.ViewInfo;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraBars.FluentDesignSystem;
using QUADETOR.Types;
using System.Threading;

namespace ENVIS.Daq
{
    public partial class TesterCalibrationForm : DevExpress.XtraEditors.XtraForm
    {
        public partial class Krabicka_Item
        {
            public Krabicka_Item()
            {
                // Sets every text field to empty so that none of them starts as null.
                this.Type = "";
                this.Language = "";
                this.FW = "";
                this.Rozmer = "";
                this.Datum = "";
                this.Firma = "";
                this.PD = "";
            }
        }

        /// <summary>
        /// Connection settings for a numbered set of devices. getUrl checks Ethernet first, then
        /// the shared RS-485 line, then one serial port per device, so eth takes precedence over
        /// c485.
        /// </summary>
        public class CpSetIP
        {
            public byte dhcp;
            public int pt;
            /// <summary>
            /// Base serial number; bw_DoWork labels list box row i with sn + i.
            /// </summary>
            public int sn;
            /// <summary>
            /// Number of devices, and so the number of child workers that bw_DoWork starts.
            /// </summary>
            public int cnt;
            public bool c485;

            public string getUrl(int id)
            {
                // Each Ethernet device gets its own host by adding id to the last octet, so last
                // octet 20 and id 3 give 23, all on TCP port 2101.
                if (eth)
                {
                    return "tcp://" + ip[0].ToString() + "." + ip[1].ToString() + "." + ip[2].ToString() + "." + (ip[3]+id).ToString() + ":2101/1/2000/2000"; // port, num, Timeout, clientTimeout
                }
                if (c485)
                {
                    // On the shared RS-485 line, an id equal to one of these four baud rates is
                    // read as a speed rather than an index, and it addresses device number 1 at
                    // that rate.
                    if (id == 9600)
                        return "com://com" + coms[0].ToString() + ":9600/1/1000/1000"; // port, num, Timeout, clientTimeout
                    if (id == 115200)
                        return "com://com" + coms[0].ToString() + ":115200/1/1000/1000"; // port, num, Timeout, clientTimeout
                    if (id == 230400)
                        return "com://com" + coms[0].ToString() + ":230400/1/1000/1000"; // port, num, Timeout, clientTimeout
                    if (id == 460800)
                        return "com://com" + coms[0].ToString() + ":460800/1/1000/1000"; // port, num, Timeout, clientTimeout
                    return "com://com" + coms[0].ToString() + ":" + speed.ToString() + "/" + (1+id).ToString() + "/1000/1000"; // port, num, Timeout, clientTimeout
                }
                else
                    return "com://com" + coms[id].ToString() + ":9600/1/2000/2000"; // port, num, Timeout, clientTimeout
            }
            public int[] ip = new int[4];
            public int[] mask = new int[] { 255, 255, 0, 0 };
            public int[] coms = new int[1];
            public int speed = 115200;
            public int[] sns = new int[1];
            /// <summary>
            /// Ethernet is the default, so getUrl ignores c485 and coms until eth is cleared.
            /// </summary>
            public bool eth = true;

            public bool isSN(uint x)
            {
                // Linear search over sns. The uint argument and the int entries are both widened
                // to long for the comparison, so a negative entry never matches.
                for (int i = 0; i < sns.Length; i++)
                    if (sns[i] == x)
                        return true;
                return false;
            }
        }
        #region UpgradManager
        /// <summary>
        /// class pro upgrade
        /// </summary>
        public class Upgrade
        {
            /// <summary>
            /// Holds the firmware image padded with 3000 extra bytes; FileDelka keeps the real
            /// length, which decides how many blocks are sent.
            /// </summary>
            class WorkBootloaderData
            {
                public byte[] FileData=new byte[0];
                public int FileDelka;
            }

            /// <summary>
            /// Zpráva k aktuálnímu stavu upgrade
            /// </summary>
            public string message="";
            /// <summary>
            /// Zda se má provést upgrade i když FW v zařízení je vyšší nebo shodná.
            /// </summary>
            private bool force;
            /// <summary>
            /// Jméno souboru, který se má použít pro upgrade
            /// </summary>
            private string file;
            /// <summary>
            /// Správce zařízení, přes který se má upgrade provádět
            /// </summary>
            private DeviceManager devM;
            private WorkBootloaderData wd;

            public Upgrade(DeviceManager devM, string file, bool force)
            {
                this.devM = devM;
                this.file = file;
                this.force = force;
                wd = new WorkBootloaderData();
            }

            /// <summary>
            /// Nastaví jméno souboru a nahraje ho do paměti
            /// </summary>
            /// <returns>true pokud vše dobře</returns>
            private bool OpenFile()
            {
                try
                {
                    System.IO.BinaryReader sr = new System.IO.BinaryReader(System.IO.File.Open(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read));
                    wd.FileData = sr.ReadBytes((int)sr.BaseStream.Length);
                    // The padding lets PripravBootData copy a full 1024-byte block from any offset
                    // below FileDelka without reading past the array, even one block further when
                    // a resend skips ahead.
                    Array.Resize(ref wd.FileData, (int)sr.BaseStream.Length + 3000);
                    wd.FileDelka = (int)sr.BaseStream.Length;
                    sr.Close();
                    // The file is rejected as Bad file only when all three header bytes differ
                    // from their expected values.
                    if (wd.FileData[12] != 0x53 && wd.FileData[15] != 0x10 && wd.FileData[18] != 0x81)
                    {
                        message = "Bad file";
                        return false;
                    }
                    // Byte 20 selects a data-loss warning for message; any other value leaves
                    // message as it was, and the load still succeeds.
                    if (wd.FileData[20] == 1)
                        message = "Data In The Device Will Be Lost Please Create A Backup Before Continuing";
                    if (wd.FileData[20] == 2)
                        message = "All Data And Settings In The Device Will Be Lost Please Create A Backup Before Continuing";
                    return true;
                }
                catch (System.Exception)
                {
                    // Open or read errors return false without setting message.
                    return false;
                }
            }
            /// <summary>
            /// Získá odpověď z bootloaderu
            /// </summary>
            /// <returns>pokud null, y pokusil jsem se o 2 pokusy</returns>
            private SmpBootloaderVersion GetOdpoved()
            {
                // Reads the bootloader status and retries once on a null reply, so null means two
                // reads failed.
                SmpBootloaderVersion ver = devM.GetData<SmpBootloaderVersion>();
                if (ver == null)
                    ver = devM.GetData<SmpBootloaderVersion>();
                return ver;
            }

            /// <summary>
            /// Připraví data pro odeslání do bootloaderu
            /// </summary>
            /// <param name="cur">offset souboru</param>
            /// <param name="FileData">Data souboru</param>
            /// <param name="BootData">Připravená data</param>
            private void PripravBootData(int cur, ref byte[] FileData, ref byte[] BootData)
            {
                // Offset 0 is the header block and is tagged 0xFFFF. Other offsets are numbered
                // from the second kilobyte, so cur 3072 gives (3072 - 1024) / 1024 = 2, stored low
                // byte first.
                if (cur == 0)
                {
                    BootData[0] = BootData[1] = 0xff;
                }
                else
                {
                    BootData[0] = (byte)(((cur - 1024) / 1024) % 256);
                    BootData[1] = (byte)(((cur - 1024) / 1024) / 256);
                }
                // The payload is always 1024 bytes, so BootData must be 1028 bytes: 2 for the
                // block number, 1024 for data and 2 for the checksum.
                System.Array.Copy(FileData, cur, BootData, 2, 1024);
                UInt16 mod = 0;
                // The checksum is the sum of the payload's 512 little-endian 16-bit words,
                // wrapping at 65536; it covers only the data, not the block number.
                for (int i = 0; i < 512; i++)
                {
                    UInt16 y;
                    y = BootData[2 + 2 * i + 1];
                    y <<= 8;
                    y += BootData[2 + 2 * i];
                    mod += y;
                }
                // Stored low byte first, like the block number.
                BootData[1026] = (byte)(mod % 256);
                BootData[1027] = (byte)(mod / 256);
            }
            /// <summary>
            /// Upgrad NAND v zariadení
            /// </summary>
            /// <returns></returns>
            public bool UpgradeNAND()
            {
                // Nothing is sent unless the file loads and passes the header check.
                if (!OpenFile())
                    return false;

                try
                {
                    string Ver = System.IO.Path.GetFileNameWithoutExtension(file);
                    int pos = Ver.LastIndexOf('_');
                    if (pos != -1)
                    {
                        Ver = Ver.Substring(pos + 1);
                        string[] parts = Ver.Split(new char[] { '.' });
                        int v1 = System.Convert.ToInt32(parts[0]);
                        int v2 = System.Convert.ToInt32(parts[1]);
                        int v3 = System.Convert.ToInt32(parts[2]);
                        int v4 = System.Convert.ToInt32(parts[3]);
                        message = "Device FW: " + devM.ident.SoftwareVersion.ToString();
                        message = "File   FW: " + v4.ToString();
                        // If the device version is equal to or above the file's, the method
                        // returns true here, counted as success without flashing, unless force is
                        // set.
                        if (devM.ident.SoftwareVersion >= v4)
                        {
                            if (!force)
                            {
                                message = "Device has newer FW! Upgrade aborted.";
                                return true;
                            }
                            else
                                message = "Device has newer FW! Upgrade was forced.";
                        }
                    }
                }
                catch (System.Exception)
                {
                }
                // A name without an underscore, or with a version that cannot be parsed, skips the
                // version check because the catch above swallows the error, and the upgrade goes
                // ahead.
                message = "Upgrade start";
                int cur = 0;    
                byte[] BootData = new byte[1024 + 4];
                int err;
                try
                {
                    message = "Reset to upgrade nand";
                    // Asks the device to restart into its bootloader and tries the second reset
                    // code only if the first is refused; the bootloader must then report state 1.
                    if (!devM.ResetCmd(SmpDevice.SmpResetCodes.UpgradeStart))
                        devM.ResetCmd(SmpDevice.SmpResetCodes.UpgradeInNAND);

                    SmpBootloaderVersion version = GetOdpoved();
                    if (version == null || version.state != 1)
                    {
                        message = "Upgrade fail";
                        return false;
                    }
                    message = "Send header";
                    // The header block goes first. State 3 means the bootloader rejected the
                    // image, and any state other than 2 is a plain failure.
                    PripravBootData(0, ref wd.FileData, ref BootData);
                    SmpBootloaderData data = devM.GetData<SmpBootloaderData>(BootData);
                    version = GetOdpoved();
                    if (version != null && version.state == 3)
                    {
                        message = "Firmware is incompatible";
                        return false;
                    }
                    if (version == null || version.state != 2)
                    {
                        message = "Upgrade fail";
                        return false;
                    }
                    int reSend = 0;
                    message = "Sending firmware";
                    // Data blocks start at offset 1024 and advance by 1024 until the real file
                    // length is passed, so a partial last block is sent padded.
                    for (cur = 1024; cur < wd.FileDelka; )
                    {
                        // reSend and err are reset for each block, so every block gets its own
                        // eight tries and at most one resync.
                        reSend = 0;
                        err = 0;
                        PripravBootData(cur, ref wd.FileData, ref BootData);
                        while (true)
                        {
                            try
                            {
                                // A thrown exception is treated like a missing reply.
                                data = devM.GetData<SmpBootloaderData>(BootData);
                            }
                            catch
                            {
                                data = null;
                            }

                            if (data != null && !data.Chyba)
                                break;
                            else if (data != null && data.Chyba && data.KodChyby == 48 && reSend == 0)
                            {
                                // Error 48 on the first try reports a block out of sequence. When
                                // KodChyby2 is between 1 and 2047, sending resumes from block
                                // KodChyby2 + 1, so 4 gives cur = 5120.
                                if (data.KodChyby2 != 0 && data.KodChyby2 < 2048)
                                {
                                    reSend = 2;
                                    cur = (data.KodChyby2 + 1) * 1024;
                                    PripravBootData(cur, ref wd.FileData, ref BootData);
                                    message = "Wrong segment: " + (data.KodChyby2 + 1).ToString();
                                }
                                else
                                {
                                    // Otherwise the next block is sent in place of this one, and
                                    // reSend = 1 makes the outer loop advance by two blocks after
                                    // success.
                                    reSend = 1;
                                    PripravBootData(cur + 1024, ref wd.FileData, ref BootData);
                                    message = "Wrong segment: " + ((cur + 1024) / 1024).ToString();
                                }
                            }
                            else if (data != null && data.Chyba && data.KodChyby == 10)
                            {
                                // Error 10 ends the upgrade at once, with no further tries.
                                message = "Upgrade fail (Upgrade function exited - 10)";
                                return false;
                            }
                            // Every failed attempt counts, including a resync, and the eighth
                            // failure aborts; errors other than a missing reply retry at once
                            // without a pause.
                            err++;
                            if (err > 7)
                            {
                                message = "Upgrade fail";
                                return false;
                            }
                            if (data == null)
                            {
                                // The first two missing replies wait 3.5 s and retry. From the
                                // third on, the connection is dropped and reopened before the next
                                // try, and a failed reconnect is ignored.
                                if (err < 3)
                                {
                                    System.Threading.Thread.Sleep(3500);
                                    continue;
                                }
                                message = "Disconnect";
                                devM.Disconnect(false);
                                try
                                {
                                    System.Threading.Thread.Sleep(4000);
                                    devM.Connect(false, false);
                                    message = "Connect";
                                    System.Threading.Thread.Sleep(2000);
                                }
                                catch
                                {
                                }
                            }
                        }
                        // After a resync, cur already points at block KodChyby2 + 1, so this step
                        // moves on to the block after it.
                        cur += 1024;
                        if (reSend == 1)
                            cur += 1024;
                    }

                    System.Threading.Thread.Sleep(1000);
                    message = "";
                    message = "Upgrade end sequence";
                    // An empty payload ends the transfer. The bootloader must then report state 6;
                    // any other state is reported as a CRC failure.
                    data = devM.GetData<SmpBootloaderData>(new byte[0]);
                    version = GetOdpoved();
                    if (version == null || version.state != 6)
                    {
                        message = "Upgrade fail (CRC)";
                        return false;
                    }
                    message = "Upgrade FW - WRITE FROM NAND";
                    // A final reset makes the device write the image from NAND. The 15 s sleep
                    // blocks the caller while the device restarts, and the connection is left
                    // closed.
                    if (devM.ResetCmd(SmpDevice.SmpResetCodes.UpgradeFirmware))
                    {
                        message = "Disconnect";
                        devM.Disconnect(false);
                        message = "Restarting device 15s";
                        System.Threading.Thread.Sleep(15000);
                    }
                    else
                    {
                        message = "Upgrade fail";
                        return false;
                    }
                    message = "Upgrade successful";
                    return true;
                }
                catch (System.Exception)
                {
                    // Any unexpected exception during the transfer ends the upgrade with false.
                    try
                    {
                        message = "Upgrade fail";
                        return false;
                    }
                    catch (System.Exception)
                    {
                    }
                }
                return false;
            }

        }
        #endregion
        #region CDevices
        /// <summary>
        /// Skupina zařízení
        /// </summary>
        public class CDevices
        {
            /// <summary>
            /// Přidání zařízení do skupiny
            /// </summary>
            /// <param name="du"></param>
            public DeviceItem Add(DeviceUrl du)
            {
                try
                {
                    // Each item gets its own DeviceManager built from the facade services. id is
                    // the item's list position, so ids run 0, 1, 2 in the order added and match
                    // the ReportLB rows.
                    DeviceItem it = new DeviceItem();

                    it.devM = new DeviceManager(ServiceFacade.serviceBll.deviceOperation,
                        EnvisFacade.GetMRetisBll,
                        ServiceFacade.serviceBll,
                        EnvisFacade.Instance,
                        null,
                        "QUADETOR-Lib", 
                        "2.5.24.17692");
                    
                    it.devM.AssignDevice(du);
                    it.id = list.Count;
                    list.Add(it);
                    return it;
                }
                catch (Exception)
                {
                }
                // Any failure while creating or assigning returns null and leaves the list
                // unchanged.
                return null;
            }
            public List<DeviceItem> list = new List<DeviceItem>();

            /// <summary>
            /// Úkol typu DeviceItem
            /// </summary>
            public class DeviceItem
            {
                public DeviceManager devM;
                public bool Connected;
                /// <summary>
                /// Pokud true je daný přístoroj odstaven z úkolu
                /// </summary>
                public bool Stoped;
                public int Step;
                /// <summary>
                /// Počet průchodů synchronizací
                /// </summary>
                public int SINC_COUNT;
                /// <summary>
                /// identifikační číslo zařízení ve skupině
                /// </summary>
                public int id;
            }

            /// <summary>
            /// Connects each device in turn and ignores the results; check each item's Connected
            /// flag afterwards.
            /// </summary>
            public void ConnectAll(bool Short)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    ConnectTo(list[i], Short);
                }
            }

            public bool ConnectTo(DeviceItem it, bool Short)
            {
                // Retries once after a disconnect; if both connects fail, Connected is set to
                // false and identification is skipped.
                if (!it.devM.Connect(false,false))
                {
                    it.devM.Disconnect(false);
                    if (!it.devM.Connect(false,false))
                    {
                        it.Connected = false;
                        return false;
                    }
                }
                // A device counts as connected only when identification fills ident.
                it.devM.IdentifyDevice(false, false);
                if (it.devM.ident == null)
                {
                    it.Connected = false;
                }
                else
                {
                    it.Connected = true;
                }
                return it.Connected;
            }

            public void DisconnectAll()
            {
                for (int i = 0; i < list.Count; i++)
                {
                    // Errors are swallowed for each device, so one failing disconnect does not
                    // stop the rest.
                    try
                    {
                        list[i].devM.Disconnect(false);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }
        #endregion
        #region CParaleTask
        /// <summary>
        /// One node in a tree of background jobs that share the form, memo and list box for output;
        /// tag1 to tag4 carry untyped data from parent to child.
        /// </summary>
        public class CParaleTask
        {
            public System.ComponentModel.BackgroundWorker bw;
            public List<CParaleTask> child=new List<CParaleTask>();
            public CParaleTask parent;
            public object tag1, tag2, tag3, tag4;
            public DevExpress.XtraEditors.MemoEdit m;
            public ListBox lb;
            public System.Windows.Forms.Form f;
            public System.Threading.EventWaitHandle wh = new System.Threading.AutoResetEvent(true);
            public bool result;
            public bool completed;

            public TesterCalibrationForm CalibrationForm
            {
                // Returns null when f is some other form type.
                get { return f as TesterCalibrationForm; }
            }

            public void Start(System.ComponentModel.DoWorkEventHandler dw, System.ComponentModel.RunWorkerCompletedEventHandler cp)
            {
                // Creates the worker on first use and passes the task itself as the argument,
                // which handlers read back from e.Argument; handlers are added on each call and
                // never removed.
                if (bw == null)
                    bw = new System.ComponentModel.BackgroundWorker();
                if (cp != null)
                    bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(cp);
                bw.DoWork += new System.ComponentModel.DoWorkEventHandler(dw);
                bw.RunWorkerAsync(this);
            }
            public System.ComponentModel.DoWorkEventHandler dwi;
            public string taskName = "";

            public void StartI(System.ComponentModel.DoWorkEventHandler dwi, string taskName)
            {
                // dwi is the per-device job that each child runs. lb and m must be set, because
                // they are used here without null checks, and this must run on the UI thread since
                // it touches them directly.
                this.dwi = dwi;
                this.taskName = taskName;
                lb.Items.Clear();
                m.Text = "";
                // The parent job itself is bw_DoWork, which hands the work out to children.
                Start(bw_DoWork, null);
            }

            /// <summary>
            /// zablokovaná odpovídající
            /// </summary>
            /// <param name="s"></param>
            public void Report(string s)
            {
                if (f == null)
                    return;
                if (m == null)
                    return;
                // Invoke blocks the worker until the UI thread has appended the line, so messages
                // from one task appear in call order.
                f.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                    {
                        m.Text += s + "\r\n";
                    }
                    ));
            }
            /// <summary>
            /// odpovídající 
            /// </summary>
            /// <param name="s"></param>
            public void ReportLB(int id, string s)
            {
                if (f == null)
                    return;
                if (lb == null)
                    return;
                f.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    lock (lb)
                    {
                        try
                        {
                            // Rows are addressed by device id, and missing rows up to id are added
                            // blank; with 2 rows and id 4, three rows are added and row 4 gets the
                            // text.
                            if (this.lb.Items.Count > id) // již existuje
                            {
                                this.lb.Items[id] = s;
                            }
                            else
                            {
                                // přidání prázdných
                                int num = id - this.lb.Items.Count + 1;
                                for (int i = 0; i < num; i++)
                                {
                                    this.lb.Items.Add("");
                                }
                                this.lb.Items[id] = s;
                            }
                        }
                        catch (System.Exception)
                        {

                        }
                    }
                }
                ));
            }

            public void ReportIV(float[] Input)
            {
                // Builds one memo line, with each value followed by a tab.
                string s = "";
                for (int i = 0; i < Input.Length; i++)
                {
                    s += Input[i].ToString() + "\t";
                }
                this.Report(s);
            }

            public void ReportVV(int id, float[] val)
            {
                // Replaces the device's list box row with the values, after a val: prefix.
                string s = "val: ";
                for (int i = 0; i < val.Length; i++)
                {
                    s += val[i].ToString() + " ";
                }
                ReportLB(id, s);
            }

            public void ReportSS(int id, string[] val)
            {
                string s = "val: ";
                for (int i = 0; i < val.Length; i++)
                {
                    s += val[i] + " ";
                }
                ReportLB(id, s);
            }

            public void ReportRS(int id, params string[] val)
            {
                // Each string goes to the memo on its own line.
                for (int i = 0; i < val.Length; i++)
                {
                    Report(val[i]);
                }
            }
            public CParaleTask(CParaleTask pt)
            {
                // Children inherit the output targets and all tags, but not the worker or dwi;
                // Start creates a new worker for each child.
                parent = pt;
                f = pt.f;
                m = pt.m;
                lb = pt.lb;
                tag1 = pt.tag1;
                tag2 = pt.tag2;
                tag3 = pt.tag3;
                tag4 = pt.tag4;
            }
            public CParaleTask(System.Windows.Forms.Form f, DevExpress.XtraEditors.MemoEdit m, ListBox lb)
            {
                this.f = f;
                this.m = m;
                this.lb = lb;
            }
            public CParaleTask()
            {

            }
            private void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
            {
                try
                {
                    // lp is this task, because Start passes the task itself as the argument.
                    CParaleTask lp = e.Argument as CParaleTask;
                    lp.Report("SetIP started");
                    // pSetIP on the form supplies the device settings; a null result ends the job
                    // without any further report.
                    CpSetIP cip = (f as TesterCalibrationForm).pSetIP(); // nastavení IP adresy
                    lp.Report("Set IP completed");
                    if (cip == null)
                        return;

                    // předáváminformace o zarazeních v druhém tasku
                    lp.tag1 = cip;

                    lp.Report(lp.taskName + " Started");

                    // Zkouška
                    CDevices d = new CDevices();
                    // The group starts empty and is shared by reference through tag4 on the parent
                    // and every child. tag1, set above, reaches each child through the copy
                    // constructor, and tag3 holds the child's index.
                    lp.tag4 = d;
                    for (int i = 0; i < cip.cnt; i++)
                    {
                        // přidám do spusteného úkole child
                        CParaleTask cl = new CParaleTask(lp);
                        cl.tag3 = i;
                        cl.tag4 = d;
                        lp.child.Add(cl);
                        // Row i is labelled with serial number sn + i before its worker starts.
                        lp.ReportLB(i, (cip.sn + i).ToString() + " Start");
                        cl.Start(dwi, null);
                    }
                    // With cnt 0 nothing runs, and the completion report is skipped.
                    if (lp.child.Count == 0)
                        return;
                    // Polls every 20 ms until no child worker is busy; the parent's worker thread
                    // stays occupied until then.
                    while (true)
                    {
                        System.Threading.Thread.Sleep(20);

                        bool completed = true;
                        for (int i = 0; i < lp.child.Count; i++)
                        {
                            if (lp.child[i].bw.IsBusy)
                            {
                                completed = false;
                            }
                        }
                        if (completed)
                            break;
                    }
                    lp.Report(lp.taskName + " Completed");

                    // The shared group is disconnected only after all children finish, and not
                    // when an exception ends the job early.
                    d.DisconnectAll();
                }
                catch (System.Exception ex)
                {
                    (e.Argument as CParaleTask).Report(ex.ToString());
                }
            }
        }
        #endregion

        #region CPCalibrate
        public partial class CPCalibrate
        {
            public QUADETOR.Structures.SMP.SmpIdentify ident;
            /// <summary>
            /// The shared device group; Wait and set_cmk rely on its list order and Stoped flags.
            /// </summary>
            public CDevices d;
            public CParaleTask pt;

            /// <summary>
            /// Setting Stop releases every Wait loop and stops set_cmk from driving the source.
            /// </summary>
            public bool Stop;

            public int Krok;
            /// <summary>
            /// Čekání na další krok
            /// </summary>
            /// <param name="num"></param>
            /// <param name="it"></param>
            public void Wait(int num, CDevices.DeviceItem it)
            {
                Wait(num, it, "");
            }
            public void Wait(int num, CDevices.DeviceItem it, string s)
            {
                // The device's list box row shows the sync point number while it waits.
                pt.ReportLB(it.id, s + " Wait: " + num.ToString());
                // Barrier: counts this device's sync call and waits until every device that is
                // not Stoped has made at least as many sync calls, or Stop is set. A device that
                // drops out must set Stoped, or the others wait forever.
                it.SINC_COUNT++;
                // For example, with three devices at counts 3, 2 and 3, the first waits until the
                // second reaches 3 or is marked Stoped.
                int count = it.SINC_COUNT;
                // kontrola na přeskočení osazení destiček
                bool wait = true;
                while (wait && !Stop)
                {
                    wait = false;
                    for (int i = 0; i < d.list.Count; i++)
                    {
                        // Compares call counts, so a device that has already moved on to a later
                        // point does not hold the others here.
                        if (d.list[i].SINC_COUNT < count && !d.list[i].Stoped)
                            wait = true;
                    }

                    // The loop sleeps 20 ms even on a pass that finds no device behind, so each
                    // sync takes at least that long.
                    System.Threading.Thread.Sleep(20);
                }
            }
            /// <summary>
            /// Nastavení výstupu cmk
            /// </summary>
            /// <param name="f"></param>
            /// <param name="U"></param>
            /// <param name="I"></param>
            /// <param name="sleep"></param>
            public void set_cmk(float f, float U, float I, int sleep, CDevices.DeviceItem it)
            {
                // Only the first device in the group drives the source. Point 1 makes all devices
                // wait before the output is set, and point 100 holds them until after the settling
                // sleep.
                Wait(1, it);
                // Each set_cmk call adds two sync counts per device, so every device in the group
                // must call it the same number of times or mark itself Stoped.
                if (!Stop && d.list[0] == it)
                {
                    pt.CalibrationForm.cmk.Set(f, U, I);
                    System.Threading.Thread.Sleep(sleep);
                }
                Wait(100, it);
            }
        }
        #endregion
    }
}
