/*
 * Runs a console tool that turns its arguments, or a file of argument lines named by src=, into a
 * list of tasks against devices and carries them out. A task either locates devices, sends UDP
 * packets built from a set-ip= range, adjusts a device clock, sends a configuration file, runs the
 * locator-es scan, upgrades firmware, or downloads archives to a file or a database. The
 * constructor drives the whole run: Init prepares the session and console, SolveLine turns each
 * argument set into a TaskInfo through the p_ parsers, ExecuteTasks gives each connecting task its
 * own DeviceManager, starts the tasks with no Previous and polls once a second while any task is
 * Active, and DisconnectAll closes connections at the end. Only downloads are still Active when
 * ExecuteTask returns; a TaskBW worker reports their progress and bw_RunWorkerCompleted marks them
 * Completed. The Result field, overwritten by each task that sets it, and the static cursor fields
 * are shared by all tasks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;

using System.Threading;
using System.ComponentModel;

using QUADETOR;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Lib;

using Resources;
using QUADETOR.Communication;
using QUADETOR.Types.Delegates;
using ENVIS.Model;
using ENVIS.Business;
using ENVIS.Business.Interfaces;

namespace ENVIS.Get
{
	/// <summary>
	/// All work happens inside the constructor, so building a Manager runs the tasks to the end.
	/// Result afterwards holds the last value any task wrote: 0 for success, 1 and 2 for the
	/// download outcomes NoNewRecords and NoData, -10 when the device reports error 8 on
	/// identification or configuration write, -9 when a firmware upgrade throws, and -1 for the
	/// other failures.
	/// </summary>
	public class Manager
	{
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Manager));
		public DeviceManager devM;
		/// <summary>
		/// Starts at -1, so a run in which Init fails, no task parses or no task reaches a point
		/// that sets Result still ends with -1.
		/// </summary>
		public int Result = -1;
        /// <summary>
        /// Filled by SolveLine or SolveFile in argument order; AssignDeviceManager later sets devM
        /// on the entries that need a connection, and DisconnectAll walks the same list.
        /// </summary>
        public List<Task> Tlist = new List<Task>();

        /// <summary>
        /// Set by the probe in Init. When false, the cursor helpers do nothing, the locator-es
        /// countdown becomes a single message with one long sleep, and download progress is printed
        /// as new lines about every ten seconds instead of being rewritten in place.
        /// </summary>
        public static bool CursorSupported = false;
        /// <summary>
        /// One saved position shared by every caller of GetCursorLast and SetCursorLast; a second
        /// save before the restore replaces the first, so writes that jump to another line must
        /// save and restore in pairs.
        /// </summary>
        public static int LastCursorL = 0;
        public static int LastCursorT = 0;


        /// <summary>
        /// Moves the console cursor only when the probe in Init succeeded. Any exception, such as a
        /// position outside the console buffer, is logged at debug level and swallowed, so progress
        /// handlers can call this without their own guard.
        /// </summary>
        public static void SetCursor(int L, int T)
        {
            try
            {
                if (CursorSupported == false) return;
                Console.SetCursorPosition(L, T);
            }
            catch (Exception ex)
            {
                LogFnc.LogDebug(ex);
            }
        }
        /// <summary>
        /// Reads the cursor into L and T only when supported. On an unsupported console or a failed
        /// read the ref arguments are left untouched, which is why GetBWforDownload seeds them with
        /// the TaskBW values before calling.
        /// </summary>
        public static void GetCursor(ref int L, ref int T)
        {
            try
            {
                if (CursorSupported == false) return;
                T = Console.CursorTop;
                L = Console.CursorLeft;
            }
            catch (Exception ex)
            {
                LogFnc.LogDebug(ex);
            }
        }
        /// <summary>
        /// Saves the current position into the shared LastCursorL and LastCursorT slot; paired with
        /// SetCursorLast to return to where normal output was after writing elsewhere.
        /// </summary>
        public static void GetCursorLast()
        { 
            GetCursor(ref LastCursorL, ref LastCursorT); 
        }
        public static void SetCursorLast()
        { 
            SetCursor(LastCursorL, LastCursorT); 
        }
		

        /// <summary>
        /// A src= argument takes precedence, and then every other command-line argument is ignored;
        /// otherwise the whole argument array is one task. A task that SolveLine rejects adds
        /// nothing, and ExecuteTasks then prints NoTasks. DisconnectAll runs only after
        /// ExecuteTasks has returned, which for downloads means after the polling loop has seen no
        /// Active task.
        /// </summary>
        public Manager(string[] args)
		{
			if (Init() == false)
				return;

            if (string.IsNullOrEmpty(FindParam("src=", args)) == false)
            {
                SolveFile(FindParam("src=", args));
            }
            else
            {
                TaskInfo ti = SolveLine(args);
                if (ti != null)
                {
                    Tlist.Add(new Task(ti));
                }
            }

            ExecuteTasks();

            DisconnectAll();
		}
		/// <summary>
		/// Returns false only when the default data session cannot be initialised; the constructor
		/// then skips parsing and execution and Result stays -1. The time zone offset and archive
		/// base type are set before the session is created. The message callback and the cursor
		/// probe run after it.
		/// </summary>
		private bool Init()
		{
            QUADETORTime.SetTimeZoneOffset();

            TypeBuildDesc.BaseArchType = typeof(ENVIS.Model.UniversalArchiveBase);
			if (DataLayerHelper.DefaultSessionInit() == false)
            {
				Console.WriteLine(GlobalTR.ErrorWhileInitializingTheDefaultSessionApplicationWillBeClosed);
                return false;
            }
            // Replaces the service's error callback with a console message. The message and err
            // values are ignored; only text is printed, between the two fixed phrases, and the
            // callback returns true in every case.
            ServiceFacade.serviceBll.ShowMessageErrCode = delegate(int message, int err, string text) 
            {
                Console.WriteLine(GlobalTR.EncryptionForUID + " " + text + " " + GlobalTR.KeyNotFound);
                return true;
            };

            // CursorSupported is set to true first and then tested by reading CursorTop and
            // setting the cursor to its own position. When the console is redirected or lacks a
            // cursor, one of these throws and the flag is reset to false, so later code never has
            // to handle that exception.
            try
            {
                CursorSupported = true;
                int T = Console.CursorTop;
                Console.SetCursorPosition(Console.CursorLeft, T);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                CursorSupported = false;
            }

            return true;
		}
		/// <summary>
		/// Visits only tasks that received a DeviceManager, which skips Locator and SetIP tasks and
		/// any task after a failure in AssignDeviceManager. For each, the device is disconnected
		/// and KeepAlive.Disconnect is called whether or not keep-alive was enabled. One try
		/// encloses the whole loop, so an exception on one task stops the disconnects of the tasks
		/// after it.
		/// </summary>
		public void DisconnectAll()
        {
            try
            {
                for (int i = 0; i < Tlist.Count; i++)
                {
                    if (Tlist[i].devM == null)
                        continue;
                    Console.WriteLine(GlobalTR.Disconnected + ": \t\t" + Tlist[i].devM.deviceUrl.communicationChannel.ToString());
                    Tlist[i].devM.Disconnect(false);
                    Tlist[i].ti.KeepAlive.Disconnect();
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }
		/// <summary>
		/// Works in two phases. The first starts, in list order, every task whose Previous is null,
		/// and skips those with a Previous. ExecuteTask runs on this thread, and every quest except
		/// the download has finished when it returns. The second phase waits for downloads, which
		/// ExecuteTask leaves Active until their worker finishes.
		/// </summary>
		public void ExecuteTasks()
        {
            if (Tlist.Count == 0)
            {
                Console.WriteLine(GlobalTR.NoTasks);
                return;
            }
            Console.WriteLine(GlobalTR.NumberOfTasks + ": \t" + Tlist.Count.ToString());

            // When creating the device managers fails, no task is started and Result keeps its
            // previous value.
            if (AssignDeviceManager() == false)
            {
                return;
            }

            for (int i = 0; i < Tlist.Count; i++)
            {
                Task t = Tlist[i];
                if (t.Previous != null)
                    continue;
                ExecuteTask(t);
            }

            // Sleeps one second after each scan, so the method returns at least one second after
            // the last task, even when no task was ever Active. Example: two downloads finish
            // after 30 s and 45 s; the loop keeps scanning until the second completion handler
            // sets Completed and then ends on the next pass.
            bool isActive = true;
            while (isActive == true)
            {
                isActive = false;
                for (int i = 0; i < Tlist.Count; i++)
                {
                    if (Tlist[i].Status == Task.TaskStatus.Active)
                        isActive = true;
                }
                System.Threading.Thread.Sleep(1000);
            }
        }
		/// <summary>
		/// Dispatches on ti.Quest in a fixed order. Locator runs first without keep-alive or a
		/// device connection. SetIP runs after the keep-alive start but before connecting. Every
		/// other quest connects and identifies the device, then runs TimeAdjust, ConfigSend,
		/// locator-es or UpgradeFW, and any other quest falls through to the archive download at
		/// the end. An exception outside the inner try blocks is printed by WriteException and
		/// leaves Status unchanged.
		/// </summary>
		public void ExecuteTask(Task t)
        {
            try
            {
                TaskInfo ti = t.ti;
                DeviceManager devM = t.devM;

                Console.WriteLine(string.Format(GlobalTR.ExecutingTask, 1));

                // Three Locate rounds spaced two seconds apart, a final three-second wait, then a
                // sort; the whole run sleeps 100 + 2000 + 2000 + 3000 = 7100 ms before printing a
                // list numbered from 1.
                if(ti.Quest == TaskInfo.ETaskQuest.Locator)
                {
                    try
                    {
                        Console.WriteLine(GlobalTR.LocatorStarted + ": \t" + DateTime.Now.ToString());
                        ti.locator = new Locator();
                        ti.locator.Start();
                        Thread.Sleep(100);
                        ti.locator.Locate();
                        Thread.Sleep(2000);
                        ti.locator.Locate();
                        Thread.Sleep(2000);
                        ti.locator.Locate();
                        Thread.Sleep(3000);
                        ti.locator.Sort();
                        for (int i = 0; i < ti.locator.items.Count; i++)
                        {
                            Console.WriteLine((i+1).ToString() + "\t" + ti.locator.items[i].GetString());
                        }
	                    Console.WriteLine(GlobalTR.LocatorCompleted + ": \t" + DateTime.Now.ToString());

                        ti.locator.Close();
                        Result = 0;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(GlobalTR.LocatorError + ": \t" + ex.ToString());
                        Result = -1;
                    }
                    t.Status = Task.TaskStatus.Completed;
                    return;
                }

                // A failed keep-alive connect is only reported; Start is still called and the task
                // continues. This block runs for SetIP and for every quest that connects to a
                // device.
                if (ti.KeepAlive.Enabled == true)
                {
                    Console.WriteLine(GlobalTR.KeepaliveConnectionProcess);
                    if (ti.KeepAlive.Connect() == false)
                    {
                        Console.WriteLine(GlobalTR.KeepaliveConnection + ":\t" + GlobalTR.ConnectionCouldNotBeEstablished);
                    }
                    ti.KeepAlive.Start();
                }

                // Sends set_ip_cnt packets per pass over UDP, starting from the address in
                // set_ip_url and the serial number in set_ip_sn, both increased by one for each
                // packet. Any exception, such as an address with fewer than four dotted parts,
                // ends the task with SetIPError and Result -1.
                if (ti.Quest == TaskInfo.ETaskQuest.SetIP)
                {
                    try
                    {
                        Console.WriteLine(GlobalTR.SetIPStarted);
                        int CNT = ti.set_ip_cnt;

                        clsDHCP dhcp = new clsDHCP("0.0.0.0");
                        dhcp.cUdp = new clsUDP(23, 23, "0.0.0.0");

                        // Two passes, each rebuilding PT, SN and the address from ti, so the
                        // second pass repeats exactly the packets of the first; packets are 10 ms
                        // apart and passes 200 ms apart.
                        for (int t2 = 0; t2 < 2; t2++)
                        {
                            int PT = ti.set_ip_PT;
                            int SN = ti.set_ip_sn;
                            int[] IP = new int[4];
                            int IPi = 0;

                            string[] strIP = ti.set_ip_url.Split(new char[] { '.' });
                            IP[0] = Convert.ToInt32(strIP[0]);
                            IP[1] = Convert.ToInt32(strIP[1]);
                            IP[2] = Convert.ToInt32(strIP[2]);
                            IP[3] = Convert.ToInt32(strIP[3]);
                            for (int q = 0; q < CNT; q++)
                            {
                                IPi = (IP[0] << 24) + (IP[1] << 16) + (IP[2] << 8) + IP[3];
                                // Twelve bytes: three fixed leading bytes, PT high and low at 3
                                // and 4, SN high and low at 5 and 6, the address big-endian at 7
                                // to 10, and a checksum at 11 that starts at zero.
                                byte[] dhcp_data = { 0xff, 4, 19, (byte)(PT >> 8), (byte)(PT & 0xff), (byte)(SN >> 8), (byte)(SN & 0xff), (byte)(IPi >> 24), (byte)(IPi >> 16), (byte)(IPi >> 8), (byte)(IPi), 0 };

                                // The checksum is the sum of bytes 0 to 10 modulo 256, because
                                // adding to a byte wraps in the default unchecked context; if
                                // those bytes sum to 300, byte 11 becomes 44.
                                for (int q2 = 0; q2 < 11; q2++)
                                {
                                    dhcp_data[11] += dhcp_data[q2];
                                }
                                dhcp.cUdp.SendData(dhcp_data);

                                IP[3] += 1;
                                SN += 1;
                                Thread.Sleep(10);
                            }
                            Thread.Sleep(200);
                        }
                        // After the UDP helper is disposed, the code waits two seconds before
                        // reporting completion; Result is set to 0 only when no exception
                        // occurred.
                        dhcp.Dispose();
                        Thread.Sleep(2000);
	                    Console.WriteLine(GlobalTR.SetIPCompleted);
                        Result = 0;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(GlobalTR.SetIPError + ": " + ex.ToString());
                        Result = -1;
                    }
                    t.Status = Task.TaskStatus.Completed;
                    return;
                }

                // From here on a connection is needed, so the DeviceManager from
                // AssignDeviceManager must already be set. A failed connect sets Result to -1 and
                // returns without touching Status.
                Console.WriteLine(GlobalTR.Connecting + ": \t\t" + ti.du.ToString());
                if (devM.Connect(false, false) == false)
                {
                    Console.WriteLine(GlobalTR.ConnectingFailed);
                    Result = -1;
                    return;
                }
                Console.WriteLine(GlobalTR.Connected);

                // IDENTIFIKACE 
                Console.WriteLine(GlobalTR.Identification);
                // DT1_None means identification failed. Device error 8 stops the task with Result
                // -10. Any other failure waits one second, optionally renegotiates the COM speed,
                // and identifies once more; a second failure prints IdentificationFailed and
                // returns without changing Result.
                CIdentificationI ident = devM.IdentifyDevice(false, false);
                if (ident.isDeviceType(EDeviceType.DT1_None))
                {
                    if (devM.devOp.Err == 8)
                    {
                        Console.WriteLine(GlobalTR.UserHasNotSufficientPermission);
                        Result = -10;
                    
                        
                        return;
                    }
                    Thread.Sleep(1000);

                    // FindCOMspeed picks a speed that ChangeCOMspeed then applies; a message
                    // appears only when the resulting BoundRate is non-zero and differs from
                    // OriginalCOMspeed.
                    if (ti.autospeed == true)
                    {
                        int v = devM.FindCOMspeed(false);
                        devM.ChangeCOMspeed(v, true, true);
                        if (devM.deviceUrl.BoundRate != 0 && devM.deviceUrl.BoundRate != devM.OriginalCOMspeed)
                        {
                            Console.WriteLine(String.Format("Changed COM boudrate: {0}", devM.deviceUrl.BoundRate));
                        }
                    }
                    
                    ident = devM.IdentifyDevice(false, false);
                    if (ident.isDeviceType(EDeviceType.DT1_None))
                    {
                        Console.WriteLine(GlobalTR.IdentificationFailed);
                        return;
                    }
                }
                // The notebook is read only for devices with a uni object and no notebook yet.
                // PrepareFile and the DEFAULT object branch of the download both read
                // devM.notebookSMP, so a failed read ends the task here.
                if (devM.uni != null && devM.notebookSMP == null)
                {
                    devM.notebookSMP = devM.GetData<SmpNotebook>();
                    if (devM.notebookSMP == null)
                    {
                        Console.WriteLine(GlobalTR.IdentificationFailed + " (" + GlobalTR.CanTReadNotebook + ")");
                        return;
                    }
                }
                Console.WriteLine(GlobalTR.DeviceType + ": \t\t"  + devM.DeviceConnected.ToString());
                //proved akci podle zadani

                if (ti.Quest == TaskInfo.ETaskQuest.TimeAdjust)
                {
                    // The device clock is read between two PC timestamps: latency is the time the
                    // read took, and the difference is the absolute gap between the device time
                    // and the second timestamp. The clock is set only when the difference minus
                    // the latency exceeds the time-adjust threshold. Example: a 5 s difference,
                    // 0.3 s latency and a 2 s threshold give 4.7 s > 2 s, so the clock is set.
                    Console.WriteLine(GlobalTR.AdjustTimeStarted + ": \t" + DateTime.Now.ToString());
                    try
                    {
                        // tisk casu pocitace pred komunikaci
                        DateTime t1 = DateTime.Now;

                        // get time z pristroje
                        SmpRTCTime t2 = devM.GetData<SmpRTCTime>();
                        // A failed read returns from inside the try, so neither Result nor Status
                        // is changed.
                        if (t2 == null) 
                            return;

                        // tisk casu pocitace po komunikaci
                        DateTime t3 = DateTime.Now;
                        TimeSpan tsLatency = t3 - t1;
                        TimeSpan tsDif = t2.deviceDateLocal > t3 ? t2.deviceDateLocal - t3 : t3 - t2.deviceDateLocal;

                        Console.WriteLine(GlobalTR.DeviceTime + ": \t\t" + t2.deviceDateLocal.ToString());
                        Console.WriteLine(GlobalTR.TimeDifference + ": \t" + tsDif.ToString());
                        Console.WriteLine(GlobalTR.Latency + ": \t\t" + tsLatency.ToString());
                        // The printed condition puts the latency on the other side of the
                        // comparison used below; both forms are the same inequality.
                        Console.WriteLine(GlobalTR.AdjustTimeCondition + ":\t" + tsDif.ToString() + " > " + ti.timeAdjust.ToString() + " + " + tsLatency.ToString());

                        if (tsDif - tsLatency > ti.timeAdjust)
                        {
                            AdjustTimeUNI adTime = new AdjustTimeUNI();
                            // The new time is the current UTC time plus half of the latency's
                            // Milliseconds component; a 300 ms latency adds 150 ms.
                            adTime.timeUTC = DateTime.UtcNow.AddMilliseconds(tsLatency.Milliseconds / 2);
                            // When SetData returns false nothing is printed and the flow still
                            // continues to the check read and Result 0.
                            if (devM.SetData(adTime) == true)
                            {
                                Console.WriteLine(GlobalTR.AdjustTime + "\t\t" + GlobalTR.Completed + ": " + GlobalTR.OK);
                            }
                            // After 500 ms the clock is read again with fresh timestamps; these
                            // values are only printed and not compared with the threshold a second
                            // time.
                            System.Threading.Thread.Sleep(500);

                            // tisk casu pocitace pred komunikaci
                            t1 = DateTime.Now;

                            // get time z pristroje
                            t2 = devM.GetData<SmpRTCTime>();
                            if (t2 == null) return;

                            // tisk casu pocitace po komunikaci
                            t3 = DateTime.Now;
                            tsLatency = t3 - t1;
                            tsDif = t2.deviceDateLocal > t3 ? t2.deviceDateLocal - t3 : t3 - t2.deviceDateLocal;

                            Console.WriteLine(GlobalTR.DeviceTime + ": \t\t" + t2.deviceDateLocal.ToString("HH:mm:ss.fff"));
                            Console.WriteLine(GlobalTR.TimeDifference + ": \t" + tsDif.ToString());
                            Console.WriteLine(GlobalTR.Latency + ": \t\t" + tsLatency.ToString());
                        }
                        else
                        {
                            Console.WriteLine(GlobalTR.AdjustTime + "\t\t" + GlobalTR.NotNeeded);
                        }
                        Result = 0;
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                        Console.WriteLine(GlobalTR.CommunicationFailed);
                        Result = -1;
                    }
                    t.Status = Task.TaskStatus.Completed;
                    return;
                }

                // The configuration file holds a description followed by data.
                // SetConfigDescription reads the first part from data_desc, and the bytes from
                // data_desc.counter to the end become the data, so the description must be parsed
                // before the slice is taken.
                if (ti.Quest == TaskInfo.ETaskQuest.ConfigSend)
                {
                    try
                    {
                        Console.WriteLine(GlobalTR.ConfigSendStarted + ": \t" + DateTime.Now.ToString());
                        Console.WriteLine(GlobalTR.ConfigFile + ":\t\t" + ti.FileName);
                        string FileName = ti.FileName;
                        UniversalConfigs uniconf = new UniversalConfigs();

                        Stream fileS = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                        byte[] data = new byte[fileS.Length];
                        fileS.Read(data, 0, (int)fileS.Length);

                        ByteArray data_desc = new ByteArray(data);
                        uniconf.SetConfigDescription(data_desc);
                        // Takes the bytes left after the description; in a 1000-byte file whose
                        // description ends at counter 200, the data is the last 800 bytes.
                        ByteArray data_data = data_desc.read_ByteArray(data_desc.bytes.Length - data_desc.counter);
                        uniconf.SetConfigData(data_data);

                        // A false result means the file's values could not be applied to this
                        // device's configuration; nothing is written and Result is -1.
                        if (devM.uni.UpdateValuesFromConfFromFile(uniconf) == false)
                        {
                            Console.WriteLine(GlobalTR.IncompatibleConfigurationFile);
                            Result = -1;
                        }
                        else
                        {
                            bool written = true;
                            // Because of the && short-circuit the second SetData runs only when
                            // the first returns false, so the write is tried at most twice and
                            // counts as failed only when both attempts fail.
                            if (devM.uni.SetData(QUADETOR.Structures.UniversalConfigs.EDataType.Config) == false && devM.uni.SetData(QUADETOR.Structures.UniversalConfigs.EDataType.Config) == false)
                                written = false;

                            if (written == true)
                            {
                                Console.WriteLine(GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice);
                                Result = 0;
                            }
                            else
                            {
                                // Error 8 returns with Result -10 and without marking the task
                                // Completed.
                                if (devM.devOp.Err == 8)
                                {
                                    Console.WriteLine(GlobalTR.UserHasNotSufficientPermission);
                                    Result = -10;
                                    return;
                                }
	                            Console.WriteLine(GlobalTR.OperationFail);
                                Result = -1;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(GlobalTR.ConfigSendError + ": " + ex.ToString());
                        Result = -1;
                    }
                    t.Status = Task.TaskStatus.Completed;
                    return;
                }
                
                if (ti.Quest == TaskInfo.ETaskQuest.Locatores)
                {
                    try
                    {
                        // Sends a start request carrying the locator-es range and speed, waits for
                        // a time based on the size of the range, then sends a stop request and
                        // prints the address table from its answer. A null answer to the start
                        // request is reported as NotSupported.
                        Console.WriteLine(GlobalTR.LocatorStarted + ": \t" + DateTime.Now.ToString());
                        ESLocatorGet req2 = new ESLocatorGet();
                        ESLocatorGet ack2;
                        req2.Cmd = 1; // Start
                        req2.Start = ti.les_start;
                        req2.Stop = ti.les_stop;
                        req2.Speed = ti.les_speed;
                        ack2 = devM.GetData<ESLocatorGet>(req2);
                        if (ack2 == null)
                        {
                            Console.WriteLine(GlobalTR.NotSupported);
                            Result = -1;
                            t.Status = Task.TaskStatus.Completed;
                            return;
                        }
                        // Integer arithmetic: one second per five addresses in the range plus
                        // three. Example: start 1, stop 32 gives 32 / 5 = 6, plus 3, so a 9 s
                        // wait.
                        int time = (req2.Stop - req2.Start + 1) / 5 + 3;
                        if (CursorSupported == false)
                        {
                            Console.WriteLine(GlobalTR.Waiting + ": " + time.ToString() + "s");
                            System.Threading.Thread.Sleep(time * 1000);
                        }
                        else
                        {
                            // The countdown is rewritten in place: the position is saved once and
                            // restored before each write, so each second overwrites the previous
                            // number.
                            GetCursorLast();
                            for (int p = 0; p < time; p++)
                            {
                                SetCursorLast();
                                Console.Write(GlobalTR.Waiting + ": " + (time - p).ToString() + "s");
                                System.Threading.Thread.Sleep(1000);
                            }
                            Console.WriteLine("");
                        }
                        req2.Cmd = 0; // Stop
                        ack2 = devM.GetData<ESLocatorGet>(req2);
                        if (ack2 == null)
                        {
                            //pokud bylo detekovano neco na CANECT, tak se
                            //projevi vynuceni komunikaceni ohlaseni 2. pristroje
                            ack2 = devM.GetData<ESLocatorGet>(req2);
                        }
                        // A null answer after the retry ends the task with CommunicationError and
                        // Result -1.
                        if (ack2 == null)
                        {
                            Console.WriteLine(GlobalTR.CommunicationError);
                            Result = -1;
                            t.Status = Task.TaskStatus.Completed;
                            return;
                        }
                        // The address prefix is filled only for TCP connections; for others the
                        // printed link starts with ":" followed by the port.
                        string SIP = "";
                        if (devM.deviceUrl.isTCP == true)
                        {
                            SIP = "tcp://" + devM.deviceUrl.IP;
                        }
                        // The three port numbers come from the device's Communication
                        // configuration and are matched to table rows by index.
                        int IC = devM.uni.GetConfIC("Communication");
                        string[] sP = 
							{
								devM.uni.GetValue<System.UInt16>(IC, "ES_Port_1").ToString(),
								devM.uni.GetValue<System.UInt16>(IC, "ES_Port_2").ToString(),
								devM.uni.GetValue<System.UInt16>(IC, "ES_Port_3").ToString(),
							};
                        for (int i = 0; i < ack2.TableI.Length; i++)
                        {
                            if (i >= 3)
                            {
                                break;
                            }
                            for (int j = 0; j < ack2.TableI[i]; j++)
                            {
                                Console.WriteLine("COM" + (i + 1).ToString() + " " + GlobalTR.Address +" " + ack2.Table[i, j].ToString() + "   ( " + SIP + ":" + sP[i] + "/" + ack2.Table[i, j].ToString() + " )");
                            }
                        }
	                    Console.WriteLine(GlobalTR.LocatorCompleted + ": \t" + DateTime.Now.ToString());
                        Result = 0;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(GlobalTR.LocatorError + ": " + ex.ToString());
                        Result = -1;
                    }
                    t.Status = Task.TaskStatus.Completed;
                    return;
                }


                //upgrade fw
                if (ti.Quest == TaskInfo.ETaskQuest.UpgradeFW)
                {
                    try
                    {
                        // UpgradeDevice does the work; this code only forwards its console reports
                        // and copies its result. An exception sets Result to -9 and marks the task
                        // Completed.
                        Console.WriteLine(GlobalTR.UpgradeFWStarted + ": \t" + DateTime.Now.ToString());

                        ti.upgradeD = new UpgradeDevice();
                        // Reports with ConsoleReport false are ignored. With no append text the
                        // ConsoleText lines are printed joined by line breaks; otherwise the
                        // append text is written without a newline so it extends the current line.
                        ti.upgradeD.UpgradeEvent += delegate(UpgradeDevice.EventClass e) 
                        {
                            if (e.ConsoleReport == false) return;
                            if (string.IsNullOrEmpty(e.ConsoleAppendText))
                                Console.WriteLine(string.Join("\r\n", e.ConsoleText));
                            else
                                Console.Write(e.ConsoleAppendText);
                        };
                        // The third argument is true when -flash was not given; -force is passed
                        // through as the fourth.
                        ti.upgradeD.Upgrade(devM, ti.FileName, ti.flash == false, ti.force);

                        // The upgrade's own result becomes Result, and the completion message
                        // appears only for 0.
                        Result = ti.upgradeD.dp.Result;
                        if (Result == 0)
	                        Console.WriteLine(GlobalTR.UpgradeFWCompleted + ": \t" + DateTime.Now.ToString());
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(GlobalTR.UpgradeFWError + ": " + ex.ToString());
                        Result = -9;
                    }
                    t.Status = Task.TaskStatus.Completed;
                    return;
                }

                // PrepareFile must run before the DownloadManager is given its destination,
                // because it rewrites ti.FileName into a unique absolute path and sets
                // ti.FilterIndex from the extension; when it fails the task ends without changing
                // Result or Status.
                if (ti.DestStahovani == EDestinationStahovani.File)
                    if (PrepareFile(ti, devM) == false) return;

                // priprav objekt DownloadManager pro probih stahovaniu
                devM.dowMan = new DownloadManager(devM, null, ti.TypStahovani, ti.DestStahovani, ti.ArchiveNumbers);
                if (ti.DestStahovani == EDestinationStahovani.File)
                {
                    devM.dowMan.Dest_Set(ti.FileName, ti.FilterIndex);
                    Console.WriteLine(GlobalTR.TargetFile + ": \t\t" + ti.FileName);
                }
                if (ti.DestStahovani == EDestinationStahovani.DataBase)
                    devM.dowMan.Dest_Set(ti.ser, ti.db, ti.user, ti.pas);

                // A FromToTime interval passes its start and end. A positive ttl sets a wall-clock
                // stop time counted from now; ttl uses TotalMinutes, so even a 30 s value is above
                // zero.
                if (ti.TypStahovani == EZpusobStahovani.FromToTime)
                    devM.dowMan.Typ_Set(ti.time1, ti.time2);
                if (ti.ttl.TotalMinutes > 0)
                    devM.dowMan.StopDownloadAt = DateTime.Now.Add(ti.ttl);

                // An object= value other than "DEFAULT" builds a record path with an empty name
                // and that object and starts a new notebook for it; otherwise the path is built
                // from the notebook read during identification.
                if (ti.OBJECT != "DEFAULT")
                {
                    SmpMeasNameDB recPath = new SmpMeasNameDB("", devM.ident, DevExpress.Xpo.Session.DefaultSession);
                    recPath.identifyDB.objekt.objekt = ti.OBJECT;
                    devM.dowMan.RecPath = recPath;
                    devM.dowMan.SetNewNotebook(recPath.measName, recPath.identifyDB.objekt.objekt);
                }
                else
                    devM.dowMan.RecPath = new SmpMeasNameDB(devM.notebookSMP, devM.ident, DevExpress.Xpo.Session.DefaultSession);
                

                // For REST devices, each archive that the task named, by default or through
                // -recN=, gets that name as its user name and has every item marked for saving
                // under both flags; archives the task did not name are left as they were.
                if (((CIdentificationI)devM.ident.Identifycation).isDeviceType(EDeviceType.REST) == true && devM.identREST != null)
                {
                    devM.dowMan.identREST = devM.identREST;

                    foreach (ResArchive item in devM.identREST.arch)
                    {
                        string archName = ti.isRestArchive(item.name);
                        if (string.IsNullOrEmpty(archName) == false)
                        {
                            item.UserName = archName;
                            foreach (ResArchItem item2 in item.list)
                            {
                                item2.Save = true;
                                item2.Save2 = true;
                            }
                        }
                    }
                }
                // Must run before DownloadArchive, since it attaches the TaskBW worker and the
                // item tree that the progress and completion handlers read.
                GetBWforDownload(t);

                // spusteni stahovani jednotlivych archivu stahovani
                Console.WriteLine(GlobalTR.DownloadStarted + ": \t" + DateTime.Now.ToString());
                ServiceBll.serviceBll.DownloadArchive(devM.dowMan);
                Console.WriteLine(GlobalTR.Downloading + "...");
                // Active makes the polling loop in ExecuteTasks wait; bw_RunWorkerCompleted sets
                // Completed once the download ends.
                t.Status = Task.TaskStatus.Active;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
		}
		/// <summary>
		/// Creates the TaskBW for one download, links it to the task, the device, the download
		/// manager and this Manager, hooks the progress and completion handlers, and builds the
		/// status tree under dowM.downloadItem. The root holds one item per requested archive, then
		/// fixed items numbered -1 to -12 that the handlers look up by number: -1 is printed after
		/// every download, -2 decides whether the report is shown, and -3 to -12 make up that
		/// report.
		/// </summary>
		public void GetBWforDownload(Task t)
        {
            DeviceManager devM = t.devM;
            DownloadManager dowM = devM.dowMan;

			TaskBW bw = new TaskBW();
            t.bw = bw;
            bw.t = t;
            
			bw.devM = devM;
			bw.dowM = dowM;
            bw.m = this;

            // The TaskBW values are passed in as defaults because GetCursor leaves them unchanged
            // on a console without cursor support.
            int CursorLeft = bw.CursorLeft;
            int CursorTop = bw.CursorTop;
            GetCursor(ref CursorLeft, ref CursorTop);
            bw.CursorLeft = CursorLeft;
            bw.CursorTop = CursorTop;

            // The progress line goes one row below the current cursor at column 0, so it sits just
            // under the "Downloading" message.
            bw.CursorTop++;
            bw.CursorLeft = 0;


			// Cancellation support and both event handlers are set here, before the worker is
			// handed to the download manager.
			bw.WorkerReportsProgress = true;
	        bw.WorkerSupportsCancellation = true;
			bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
			bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
			dowM.bw = bw;
			
			CDownloadItem root = new CDownloadItem();
			dowM.downloadItem = root;
			root.dowM = dowM;
			root.sStatus = "";
			root.eStatus = CDownloadItem.Estatus.Init;
			root.sProgress = "";
			root.vProgress = 0f;
			root.list = new List<CDownloadItem>();

			// pridej archivy k hlavni polozce 
			string dest;
			CDownloadItem il;

			// One item per requested archive, labelled with the archive name from the device's
			// archive list and with empty status and zero progress.
			for (int i = 0; i < dowM.ArchiveNumbers.Count; i++)
			{
				il = new CDownloadItem();
				il.parent = root;
				il.ArchiveNumber = dowM.ArchiveNumbers[i];
				il.dowM = dowM;
				root.list.Add(il);

                dest = dowM.devM.aList.GetByNumber(dowM.ArchiveNumbers[i]).ArchiveName;
				il.sDest = dest;
				il.sStatus = "";
				il.sProgress = "";
				il.vProgress = 0;
			}
			// pridej ulozene zaznamy
			il = new CDownloadItem();
			il.parent = root;
			il.ArchiveNumber = -1;
			il.dowM = dowM;
			root.list.Add(il);

			il.sDest = GlobalTR.StoredRecords;
			il.sStatus = "";
			il.sProgress = "";
			il.vProgress = 0;

			// pridej INFO zpracovani
			il = new CDownloadItem();
			il.parent = root;
			il.ArchiveNumber = -2;
			il.dowM = dowM;
			root.list.Add(il);

			il.sDest = GlobalTR.Info;
			il.sStatus = "";
			il.sProgress = "";
			il.vProgress = 0;
			il.ArchiveCnt = 0;

			// pridej COM_ERR zpracovani
			il = new CDownloadItem();
			il.parent = root;
			il.ArchiveNumber = -3;
			il.dowM = dowM;
			root.list.Add(il);

			il.sDest = "COM_ERR";
			il.sStatus = "";
			il.sProgress = "";
			il.vProgress = 0;
			il.ArchiveCnt = 0;

			//pridej chybu:zprava je NULL
			il = new CDownloadItem();
			il.parent = root;
			il.ArchiveNumber = -4;
			il.dowM = dowM;
			root.list.Add(il);

			il.sDest = "BAD_BA_NULL";
			il.sStatus = "";
			il.sProgress = "";
			il.vProgress = 0;
			il.ArchiveCnt = 0;

			//Chyba: Textova chyba v DATA
			il = new CDownloadItem();
			il.parent = root;
			il.ArchiveNumber = -5;
			il.dowM = dowM;
			root.list.Add(il);

			il.sDest = "BAD_BA_DATA";
			il.sStatus = "";
			il.sProgress = "";
			il.vProgress = 0;
			il.ArchiveCnt = 0;

            //Chyba: Zaznam je prazdny
            il = new CDownloadItem();
            il.parent = root;
            il.ArchiveNumber = -6;
            il.dowM = dowM;
            root.list.Add(il);

            il.sDest = "BAD_BA_EMPTY";
            il.sStatus = "";
            il.sProgress = "";
            il.vProgress = 0;
            il.ArchiveCnt = 0;


            //Chyba: chyba v case timestampu
            il = new CDownloadItem();
            il.parent = root;
            il.ArchiveNumber = -7;
            il.dowM = dowM;
            root.list.Add(il);

            il.sDest = "BAD_BA_Time";
            il.sStatus = "";
            il.sProgress = "";
            il.vProgress = 0;
            il.ArchiveCnt = 0;

            //Chyba: chyba v case timestampu
            il = new CDownloadItem();
            il.parent = root;
            il.ArchiveNumber = -8;
            il.dowM = dowM;
            root.list.Add(il);

            il.sDest = "BAD_BA_Time2";
            il.sStatus = "";
            il.sProgress = "";
            il.vProgress = 0;
            il.ArchiveCnt = 0;

			//Chyba: chyba ve velikosti zaznamu
			il = new CDownloadItem();
			il.parent = root;
			il.ArchiveNumber = -9;
			il.dowM = dowM;
			root.list.Add(il);

			il.sDest = "BAD_BA_Len";
			il.sStatus = "";
			il.sProgress = "";
			il.vProgress = 0;
			il.ArchiveCnt = 0;

			//Chyba: chyba v crc zaznamu
			il = new CDownloadItem();
			il.parent = root;
			il.ArchiveNumber = -10;
			il.dowM = dowM;
			root.list.Add(il);

			il.sDest = "BAD_BA_SUM";
			il.sStatus = "";
			il.sProgress = "";
			il.vProgress = 0;
			il.ArchiveCnt = 0;

			il = new CDownloadItem();
			il.parent = root;
			il.ArchiveNumber = -11;
			il.dowM = dowM;
			root.list.Add(il);

			il.sDest = "STORE_ALREADY_AT_DB";
			il.sStatus = "";
			il.sProgress = "";
			il.vProgress = 0;
			il.ArchiveCnt = 0;

            il = new CDownloadItem();			
			il.parent = root;
			il.ArchiveNumber = -12;
			il.dowM = dowM;
			root.list.Add(il);
			
			il.sDest = "STORE_ERR";
			il.sStatus = "";
			il.sProgress = "";
			il.vProgress = 0;
			il.ArchiveCnt = 0;
		}
		/// <summary>
		/// Maps the download manager's result to Result: Completed_OK to 0, NoNewRecords to 1,
		/// NoData to 2; any other outcome leaves Result as it was. With several downloads the last
		/// one to complete decides. Then prints the stored record line, the result with the time,
		/// the downloaded size and, when -2 is shown, the report.
		/// </summary>
		void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				TaskBW bw = sender as TaskBW;

                if (bw.devM.dowMan.Result == DownloadManager.EDownloadResul.Completed_OK)
                {
					bw.m.Result = 0;
                }
                if (bw.devM.dowMan.Result == DownloadManager.EDownloadResul.NoNewRecords)
                {
					bw.m.Result = 1;
				}
                if (bw.devM.dowMan.Result == DownloadManager.EDownloadResul.NoData)
                {
					bw.m.Result = 2;
				}

				Console.WriteLine("");
                CDownloadItem w = bw.dowM.downloadItem.GetItemByArchNumber(-1);
				Console.WriteLine(w.sDest + "\t\t" + w.sProgress);

				Console.WriteLine(bw.devM.dowMan.Result.ToString() + " \t\t" + System.DateTime.Now.ToString());
				// Bytes are divided by 1024 twice and printed with two decimals; 5 242 880 bytes
				// print as 5.00 MB.
				Console.WriteLine(string.Format(GlobalTR.DownloadSize + ": \t{0:N2} MB", bw.devM.dowMan.DownloadedSize / 1024f / 1024f));

				// show report
                string s;
				try
				{
					// The report is in its own try so that a missing item or a failed write is
					// only logged and the task is still marked Completed below.
					w = bw.dowM.downloadItem.GetItemByArchNumber(-2);
					if (w.Show == true)
					{
                        // Walks the fixed items from -3 to -12 and pads the label to a column with
                        // tabs: three tabs up to 8 characters ("COM_ERR"), one tab from 19
                        // characters ("STORE_ALREADY_AT_DB"), two otherwise ("BAD_BA_Time2").
                        for (int i = -3; i >= -12; i--)
						{
							w = bw.dowM.downloadItem.GetItemByArchNumber(i);
							if (w != null)
							{
								s = w.sDest; 
								if (s.Length <= 8)
									s += "\t\t\t";
								else if (s.Length >= 19)
									s += "\t";
								else
									s += "\t\t";
								Console.WriteLine(s + w.sProgress);
							}
						}
					}
				}
				catch (Exception ex)
				{
                    log.Error(ex);
				}
				// Setting Completed is what lets the polling loop in ExecuteTasks end.
				bw.t.Status = Task.TaskStatus.Completed;
			}
			catch (Exception ex)
			{
                log.Error(ex);
			}
		}
		/// <summary>
		/// Reads the total and done counts from the item tree on each progress event. The remaining
		/// time is recalculated only when more than ten seconds have passed since the last
		/// estimate, and then the line is printed as a new line on consoles without cursor support.
		/// With cursor support the saved line below the Downloading message is rewritten on every
		/// event.
		/// </summary>
		void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			try
			{
				TaskBW bw = sender as TaskBW;

                int cnt = 0, prg = 0; bw.dowM.downloadItem.GetProgressConsole(ref cnt, ref prg);

                TimeSpan ts = DateTime.Now - bw.time;

                if (ts.TotalSeconds > 10)
                {
                    // frg is the number of records done since the last estimate; a drop in
                    // progress or a done count above the total skips the whole event, leaving the
                    // previous estimate and reference time.
                    float frg = prg - bw.ActCnt;

                    if (frg < 0) return;
                    if (prg > cnt) return;

                    // Time per record since the last estimate, multiplied by the records left.
                    // Example: 12 s elapsed while progress went from 100 to 160 out of 1000 gives
                    // 0.2 s per record times 840, so 168 s, shown as "0h 2m 48s".
                    Int64 ctick = (Int64)((ts.Ticks / frg) * (cnt - prg));
                    ts = new TimeSpan(ctick);

                    // Trailing spaces blank out leftovers of a longer earlier text when the line
                    // is rewritten in place.
                    bw.Sspeed = ts.Hours.ToString() + "h " + ts.Minutes.ToString() + "m " + ts.Seconds.ToString() + "s          ";
                    bw.time = System.DateTime.Now;
                    bw.ActCnt = prg;
                    if (CursorSupported == false)
                    {
                        Console.WriteLine(prg.ToString() + " / " + cnt.ToString() + "\t\t" + bw.Sspeed + "\t" + bw.dowM.downloadItem.sStatus + "           ");
                    }
                }
                // Writes at the fixed progress position and then returns the cursor to the saved
                // spot, so other output continues where it was.
                if (CursorSupported == false) return;
                GetCursorLast();
                SetCursor(bw.CursorLeft, bw.CursorTop);
                Console.Write(prg.ToString() + " / " + cnt.ToString() + "\t\t" + bw.Sspeed + "\t" + bw.dowM.downloadItem.sStatus + "           ");
                SetCursorLast();
			}
			catch (Exception ex)
            {
                LogFnc.LogDebug(ex);
            }
		}
        /// <summary>
        /// Expands the placeholders in ti.FileName through ConvertFilename, using the notebook
        /// object and name, device number and identification, and the interval bounds, with now in
        /// place of an unset bound. The extension chooses the output type, and the name and
        /// directory are corrected character by character. An existing file leads to a numbered
        /// name. The directory is created, the file is created and deleted to prove it can be
        /// written, and the absolute path is stored back in ti.FileName.
        /// </summary>
        public bool PrepareFile(TaskInfo ti, DeviceManager devM)
        {
            try
            {
                string file = ti.FileName;
                file = QUADETORConvert.ConvertFilename(file, devM.notebookSMP.objekt, devM.notebookSMP.measName, devM.ident.DeviceNo.ToString(), devM.ident.IdentifyString, "", ti.time1 != DateTime.MinValue ? ti.time1 : DateTime.Now, ti.time2 != DateTime.MinValue ? ti.time2 : DateTime.Now);

                string ext = Path.GetExtension(file);
		        // The comparison is case-sensitive, so "data.CSV" is rejected as unsupported and
		        // the task does not start.
		        switch(ext)
		        {
                    case ".cea":
			            ti.FilterIndex = EFileType.CEA;
			            break;
                    case ".csv":
			            ti.FilterIndex = EFileType.CSV;
			            break;
                    case ".xls":
				        ti.FilterIndex = EFileType.XLS;
				        break;
			        default:
				        Console.WriteLine(GlobalTR.UnsupportedFileExtension + ": " + ext);
				        return false;
		        }

                string fname = Path.GetFileNameWithoutExtension(file);
                string fpath = Path.GetDirectoryName(file);

                fname = QUADETORConvert.CorrectFileName(fname, '_');
                fpath = QUADETORConvert.CorrectPathName(fpath, '_');
                // A name with no directory part leaves an empty path here, so the file goes to the
                // working directory.
                file = Path.Combine(fpath, fname + ext);
        
                string path = file;
                int i = 1;
                // Numbering starts at 1: with "out.csv" and "out(1).csv" already present, the
                // download goes to "out(2).csv".
                while (System.IO.File.Exists(path) == true)
                {
                    path = System.IO.Path.Combine(fpath, fname + "(" + (i++).ToString() + ")" + ext);
                }
                file = Path.GetFullPath(path);

                // The test file is created and deleted at once, so only a writable target passes,
                // and the file itself is created later by the download.
                try
                {
                    if (!string.IsNullOrWhiteSpace(fpath) && !Directory.Exists(fpath))
                        Directory.CreateDirectory(fpath);
                    File.Create(file).Close();
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    WriteException(ex);
                    return false;
                }

                ti.FileName = file;
                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return false;
        }
        /// <summary>
        /// Only tasks that talk to a device over a connection get a DeviceManager; Locator and
        /// SetIP are skipped. Each remaining task gets its own manager with the task's device URL,
        /// user name, PIN and PSK, and the PSK is also registered as a temporary key under a fixed
        /// identifier. An exception stops the loop and returns false, and tasks already handled
        /// keep their manager, so DisconnectAll still visits them.
        /// </summary>
        public bool AssignDeviceManager()
        {
            try
            {
                for (int i = 0; i < Tlist.Count; i++)
                {
                    if(Tlist[i].ti.Quest == TaskInfo.ETaskQuest.Locator) continue;
                    if(Tlist[i].ti.Quest == TaskInfo.ETaskQuest.SetIP) continue;

                    DeviceManager devM = new DeviceManager(ServiceFacade.serviceBll.deviceOperation, ENVIS.Facade.EnvisFacade.GetMRetisBll, ServiceFacade.serviceBll, ENVIS.Facade.EnvisFacade.Instance, null, "QUADETOR-Lib", "2.5.24.17692");
                    devM.AssignDevice(Tlist[i].ti.du);
                    devM.encryptM.LogedUserName = Tlist[i].ti.LogedUserName;
                    devM.encryptM.LogedUserPin = Tlist[i].ti.LogedUserPin;
                    devM.encryptM.PK = Tlist[i].ti.PSK;
                    devM.encryptM.AddTempKey("0000-0000-0000-0000-0000-0000", Tlist[i].ti.PSK);

                    Tlist[i].devM = devM;
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return false;
        }
		/// <summary>
		/// A src= argument leads here instead of parsing the command line: each line of the file is
		/// one task in the command line's own form (arguments separated by spaces, a value with
		/// spaces in double quotes), parsed by SolveLine. Empty lines and lines starting with # or ;
		/// are skipped; a line that SolveLine refuses adds no task.
		/// </summary>
		public bool SolveFile(String file)
        {
            try
            {
                // Quotes are removed from the path, so src="C:\My Tasks\list.txt" passed with its
                // quotes still opens the file. A read error is printed and returns false, with
                // Tlist unchanged.
                foreach (string line in File.ReadAllLines(file.Replace("\"", "")))
                {
                    string l = line.Trim();
                    if (l.Length == 0 || l.StartsWith("#") || l.StartsWith(";"))
                        continue;
                    List<string> args = new List<string>();
                    foreach (System.Text.RegularExpressions.Match a in System.Text.RegularExpressions.Regex.Matches(l, "(?:\"[^\"]*\"|[^ \\t\"])+"))
                        args.Add(a.Value.Replace("\"", ""));
                    TaskInfo ti = SolveLine(args.ToArray());
                    if (ti != null)
                        Tlist.Add(new Task(ti));
                }
                return Tlist.Count > 0;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
			return false;
		}
        #region Parameters
		/// <summary>
		/// Returns null as soon as one parser fails. The order matters: parsers that set Quest run
		/// before p_url and p_dest, which allow a missing url= or dest= only for certain quests,
		/// and p_url runs before p_archives, which chooses default archives only when ti.du is set.
		/// When several quest parameters are given, the later parser wins, so time-adjust=
		/// overrides the rest. A non-database dest= replaces the FileName set by config-send= or
		/// upgrade-fw=.
		/// </summary>
		public TaskInfo SolveLine(String[] ss)
        {
			TaskInfo ti = new TaskInfo();
            #region params
            if (p_force(ss, ti) == false) return null;
            if (p_autospeed(ss, ti) == false) return null;
            if (p_flash(ss, ti) == false) return null;
            if (p_configsend(ss, ti) == false) return null;
            if (p_upgradefw(ss, ti) == false) return null;
            if (p_locator(ss, ti) == false) return null;
            if (p_locatores(ss, ti) == false) return null;
            if (p_set_ip(ss, ti) == false) return null;
            if (p_url(ss, ti) == false) return null;
            if (p_timeadjust(ss, ti) == false) return null;

            if (p_archives(ss, ti) == false) return null;
            if (p_interval(ss, ti) == false) return null;
            if (p_object(ss, ti) == false) return null;

            if (p_ttl(ss, ti) == false) return null;
            if (p_dest(ss, ti) == false) return null;
            if (p_keepalive(ss, ti) == false) return null;
            if (p_username(ss, ti) == false) return null;
            if (p_userpin(ss, ti) == false) return null;
            if (p_PSK(ss, ti) == false) return null;
            #endregion
            return ti;
		}
        /// <summary>
        /// A missing url= is accepted only when the quest is already Locator or SetIP; otherwise a
        /// red message is printed and the task is rejected. Before the DeviceUrl is built,
        /// "-packet" and "-PACKET" are rewritten to "-PACKED"; other spellings are kept as given.
        /// </summary>
        private bool p_url(string[] ss, TaskInfo ti)
        {
            try
            {
                String url = FindParam("url=", ss);
                if (string.IsNullOrEmpty(url) == true)
                {
                    if (ti.Quest == TaskInfo.ETaskQuest.Locator) return true;
                    if (ti.Quest == TaskInfo.ETaskQuest.SetIP) return true;
                    Console.BackgroundColor = ConsoleColor.Red;
                    Console.ForegroundColor = ConsoleColor.Black;
                    Console.WriteLine(GlobalTR.ParameterMissing + ": \"url=\". " + GlobalTR.TryHelp + " -?");
                    Console.ResetColor();
                    return false;
                }
                url = url.Replace("-packet", "-PACKED");
                url = url.Replace("-PACKET", "-PACKED");

                ti.du = new DeviceUrl(url);
                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return false;
        }
        /// <summary>
        /// A missing dest= is accepted for every quest except the download and rejected otherwise.
        /// "DB:" selects the database target in the form user:password@server/database, so
        /// "DB:usr:pwd@host/data" gives user usr, password pwd, server host and database data. A
        /// user part with more than one ':' becomes the user name as a whole, and server and
        /// database stay unset unless the rest has exactly one '/'.
        /// </summary>
        private bool p_dest(string[] ss, TaskInfo ti)
        {
            try
            {
                String dest = FindParam("dest=", ss);
                if (string.IsNullOrEmpty(dest) == true)
                {
                    if (ti.Quest == TaskInfo.ETaskQuest.TimeAdjust) return true;
                    if (ti.Quest == TaskInfo.ETaskQuest.Locator) return true;
                    if (ti.Quest == TaskInfo.ETaskQuest.Locatores) return true;
                    if (ti.Quest == TaskInfo.ETaskQuest.SetIP) return true;
                    if (ti.Quest == TaskInfo.ETaskQuest.ConfigReceive) return true;
                    if (ti.Quest == TaskInfo.ETaskQuest.ConfigSend) return true;
                    if (ti.Quest == TaskInfo.ETaskQuest.UpgradeFW) return true;
                    Console.WriteLine(GlobalTR.ParameterMissing + ": \"dest=\"");
                    return false;
                }

                dest = dest.Replace("\"", "");
                if (dest.StartsWith("DB:"))
                {
                    ti.DestStahovani = EDestinationStahovani.DataBase;
                    dest = dest.Substring(3);
                    //DataBaza sample - user:user@server/database
                    string[] stp = dest.Split(new Char[] { '@' });
                    if (stp.Length == 2)
                    {
                        string[] st = stp[0].Split(new Char[] { ':' });
                        if (st.Length == 2)
                        {
                            ti.user = st[0];
                            ti.pas = st[1];
                        }
                        else
                        {
                            ti.user = stp[0];
                        }
                        dest = stp[1];
                    }

                    string[] spt = dest.Split(new Char[] { '/' });
                    if (spt.Length == 2)
                    {
                        ti.ser = spt[0];
                        ti.db = spt[1];
                    }

                    //kontrola pripojeni k databazi
                    DownloadManager.EDownloadResul res = DownloadManager.EDownloadResul.NotStarted;
                    object session = ServiceBll.serviceBll.CreateSession(ti.ser, ti.db, ti.user, ti.pas, ref res, true);
                    if (session == null && res == DownloadManager.EDownloadResul.CannotConnectToDB)
                    {
                        for (int i = 0; i < 3; ++i)
                        {
                            System.Threading.Thread.Sleep(1000);
                            session = ServiceBll.serviceBll.CreateSession(ti.ser, ti.db, ti.user, ti.pas, ref res, true);
                            if (res != DownloadManager.EDownloadResul.CannotConnectToDB)
                                break;
                        }
                    }
                    if (session == null)
                    {
                        // Only a login failure leads to prompting: the user name when none was
                        // given, then the password, read key by key without echo until Enter, with
                        // every other key appended as typed. One more session attempt follows;
                        // success accepts the task, and any other failure prints the result in red
                        // and rejects it.
                        if (res == DownloadManager.EDownloadResul.DBLoginFailed)
                        {
                            if (string.IsNullOrEmpty(ti.user))
                            {
                                Console.Write(GlobalTR.DatabaseSUsername + ": ");
                                ti.user = Console.ReadLine();
                            }
                            Console.Write(GlobalTR.DatabaseSPassword + ": ");
                            string password = null;
                            while (true)
                            {
                                ConsoleKeyInfo key = Console.ReadKey(true);
                                if (key.Key == ConsoleKey.Enter)
                                {
                                    break;
                                }
                                password += key.KeyChar.ToString();
                            }
                            ti.pas = password;
                            Console.WriteLine();
                            session = ServiceBll.serviceBll.CreateSession(ti.ser, ti.db, ti.user, ti.pas, ref res, true);
                            if (session != null)
                            {
                                return true;
                            }
                        }
                        Console.BackgroundColor = ConsoleColor.Red;
                        Console.ForegroundColor = ConsoleColor.Black;
                        Console.WriteLine(res.ToString());
                        Console.ResetColor();
				        return false;
			        }
		        }
                // For a file target the value is still a template; PrepareFile expands it and
                // makes it unique when the task runs.
                ti.FileName = dest;
		        return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
	        return false;
        }
        /// <summary>
        /// Each archive flag adds its archive type, and -rec0= to -rec5= add REST archives with the
        /// given value as their name. When a device URL exists and the task named no archive, REST
        /// devices get rec0 to rec5 under their own names and other devices get every archive type.
        /// Since FindParam matches prefixes, "-logx" also counts as -log.
        /// </summary>
        private bool p_archives(String[] ss, TaskInfo ti)
        {
            try
            {
                if (string.IsNullOrEmpty(FindParam("-main", ss)) == false) ti.AddArchive(EArchiveType.MainArchive);
                if (string.IsNullOrEmpty(FindParam("-log", ss)) == false) ti.AddArchive(EArchiveType.LOG);
                if (string.IsNullOrEmpty(FindParam("-pqmain", ss)) == false) ti.AddArchive(EArchiveType.PQMainArchive);
                if (string.IsNullOrEmpty(FindParam("-event", ss)) == false) ti.AddArchive(EArchiveType.PQEvents);
                if (string.IsNullOrEmpty(FindParam("-meter", ss)) == false) ti.AddArchive(EArchiveType.JaltaroArchive);
                if (string.IsNullOrEmpty(FindParam("-go", ss)) == false) ti.AddArchive(EArchiveType.VLNYArchive);
                if (string.IsNullOrEmpty(FindParam("-mm", ss)) == false) ti.AddArchive(EArchiveType.MMArchive);
                if (string.IsNullOrEmpty(FindParam("-hist", ss)) == false) ti.AddArchive(EArchiveType.HistArchive);
                if (string.IsNullOrEmpty(FindParam("-vdip", ss)) == false) ti.AddArchive(EArchiveType.UNBArchive);
                if (string.IsNullOrEmpty(FindParam("-elog", ss)) == false) ti.AddArchive(EArchiveType.ELOGArchive);
                if (string.IsNullOrEmpty(FindParam("-trend", ss)) == false) ti.AddArchive(EArchiveType.TrendArchive);
                
                String p = FindParam("-rec0=", ss);
                if (string.IsNullOrEmpty(p) == false)
                {
                    p = p.Replace("\"", "");
                    ti.AddRestArchive("rec0", p);
                }
                p = FindParam("-rec1=", ss);
                if (string.IsNullOrEmpty(p) == false)
                {
                    p = p.Replace("\"", "");
                    ti.AddRestArchive("rec1", p);
                }
                p = FindParam("-rec2=", ss);
                if (string.IsNullOrEmpty(p) == false)
                {
                    p = p.Replace("\"", "");
                    ti.AddRestArchive("rec2", p);
                }
                p = FindParam("-rec3=", ss);
                if (string.IsNullOrEmpty(p) == false)
                {
                    p = p.Replace("\"", "");
                    ti.AddRestArchive("rec3", p);
                }
                p = FindParam("-rec4=", ss);
                if (string.IsNullOrEmpty(p) == false)
                {
                    p = p.Replace("\"", "");
                    ti.AddRestArchive("rec4", p);
                }
                p = FindParam("-rec5=", ss);
                if (string.IsNullOrEmpty(p) == false)
                {
                    p = p.Replace("\"", "");
                    ti.AddRestArchive("rec5", p);
                }
                if (ti.du != null)
                {
                    if (ti.RESTarchive.Count == 0)
                    {
                        if (ti.ArchiveNumbers.Count == 0)
                        {
                            if (ti.du.isREST == true)
                            {
                                ti.AddRestArchive("rec0", "rec0");
                                ti.AddRestArchive("rec1", "rec1");
                                ti.AddRestArchive("rec2", "rec2");
                                ti.AddRestArchive("rec3", "rec3");
                                ti.AddRestArchive("rec4", "rec4");
                                ti.AddRestArchive("rec5", "rec5");
                            }
                            else
                                ti.AddAllArchives();
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
	        return false;
        }
        /// <summary>
        /// A missing value and "all" both download everything; "FindMissing" and "FromLastInDB"
        /// select their modes and are compared before quotes are removed. "this-" covers the
        /// current minute, hour, day, week, month or year up to now, and "last-" the whole previous
        /// one. Any other value is start[-end] parsed by DateTime.Parse, with now as the end when
        /// only a start is given, so the dates themselves must not contain '-'. A parse failure is
        /// printed and rejects the task.
        /// </summary>
        private bool p_interval(String[] ss, TaskInfo ti)
        {
            try
            {
                String int_str = FindParam("interval=", ss);
                if (string.IsNullOrEmpty(int_str) == true)
                {
	                ti.TypStahovani = EZpusobStahovani.AllData;
                    return true;
                }

                if (int_str == "FindMissing")
                {
	                ti.TypStahovani = EZpusobStahovani.HledatMezery;
	                return true;
                }
                
                if (int_str == "FromLastInDB")
                {
	                ti.TypStahovani = EZpusobStahovani.AutoGetNotUploaded;
	                return true;
                }
                
                int_str = int_str.Replace("\"", "");
                
                if (int_str == "all")
                {
	                ti.TypStahovani = EZpusobStahovani.AllData;
	                return true;
                }

                DateTime t1 = DateTime.Now;
                DateTime t2 = DateTime.Now;

                if (int_str.Contains("this-") == true)
                {
                    t2 = DateTime.Now;

                    if (int_str.Contains("minute") == true)
                    {
                        t1 = new DateTime(t1.Year, t1.Month, t1.Day,
                            t1.Hour, t1.Minute, 0);
                        ti.TypStahovani = EZpusobStahovani.FromToTime;
                        ti.time1 = t1;
                        ti.time2 = t2;
		                return true;
                    }
                    if (int_str.Contains("hour") == true)
                    {
                        t1 = new DateTime(t1.Year, t1.Month, t1.Day,
                            t1.Hour, 0, 0);
                        ti.TypStahovani = EZpusobStahovani.FromToTime;
                        ti.time1 = t1;
                        ti.time2 = t2;
			            return true;
                    }
                    if (int_str.Contains("day") == true)
                    {
                        t1 = DateTime.Today;
                        ti.TypStahovani = EZpusobStahovani.FromToTime;
                        ti.time1 = t1;
                        ti.time2 = t2;
			            return true;
                    }
                    if (int_str.Contains("week") == true)
                    {
                        // Renumbers the weekday so Monday is 0 and Sunday, .NET's 0, becomes 6; on
                        // a Wednesday this gives 2 and the week starts two days back at midnight.
                        int DayOfweek = ((int)DateTime.Now.DayOfWeek) - 1; //monday = 0
                        if (DayOfweek < 0) DayOfweek += 7;

                        t1 = DateTime.Now.AddDays(-1 * DayOfweek).Date;
                        ti.TypStahovani = EZpusobStahovani.FromToTime;
                        ti.time1 = t1;
                        ti.time2 = t2;
				        return true;
                    }
                    if (int_str.Contains("month") == true)
                    {
                        t1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                        ti.TypStahovani = EZpusobStahovani.FromToTime;
                        ti.time1 = t1;
                        ti.time2 = t2;
			            return true;
                    }
                    if (int_str.Contains("year") == true)
                    {
                        t1 = new DateTime(DateTime.Now.Year, 1, 1);
                        ti.TypStahovani = EZpusobStahovani.FromToTime;
                        ti.time1 = t1;
                        ti.time2 = t2;
			            return true;
                    }
                }
                if (int_str.Contains("last-") == true)
                {
                    if (int_str.Contains("minute") == true)
                    {
                        // The previous whole minute: at 10:15:42 the range is 10:14:00 to
                        // 10:15:00; the hour case works the same way one level up.
                        t1 = new DateTime(t1.Year, t1.Month, t1.Day,
                            t1.Hour, t1.Minute, 0).AddMinutes(-1);
                        t2 = new DateTime(t2.Year, t2.Month, t2.Day,
                            t2.Hour, t2.Minute, 0);
                        ti.TypStahovani = EZpusobStahovani.FromToTime;
                        ti.time1 = t1;
                        ti.time2 = t2;
			            return true;
                    }
                    if (int_str.Contains("hour") == true)
                    {
                        t1 = new DateTime(t1.Year, t1.Month, t1.Day,
                            t1.Hour, 0, 0).AddHours(-1);
                        t2 = new DateTime(t2.Year, t2.Month, t2.Day,
                            t2.Hour, 0, 0);
                        ti.TypStahovani = EZpusobStahovani.FromToTime;
                        ti.time1 = t1;
                        ti.time2 = t2;
			            return true;
                    }
                    if (int_str.Contains("day") == true)
                    {
                        t1 = DateTime.Today.AddDays(-1);
                        t2 = DateTime.Today;
                        ti.TypStahovani = EZpusobStahovani.FromToTime;
                        ti.time1 = t1;
                        ti.time2 = t2;
			            return true;
                    }
                    if (int_str.Contains("week") == true)
                    {
                        int DayOfweek = ((int)DateTime.Now.DayOfWeek) - 1; //monday = 0
                        if (DayOfweek < 0) DayOfweek += 7;
                        // The previous Monday-to-Monday week: t2 is this week's Monday at midnight
                        // and t1 the Monday seven days earlier.
                        t2 = DateTime.Now.AddDays(-1 * DayOfweek).Date;
                        t1 = t2.AddDays(-7);
                        ti.TypStahovani = EZpusobStahovani.FromToTime;
                        ti.time1 = t1;
                        ti.time2 = t2;
				        return true;
                    }
                    if (int_str.Contains("month") == true)
                    {
                        // The previous whole calendar month or year, ending at the first day of
                        // the current one.
                        t2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                        t1 = t2.AddMonths(-1);
                        t2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                        ti.TypStahovani = EZpusobStahovani.FromToTime;
                        ti.time1 = t1;
                        ti.time2 = t2;
			            return true;
                    }
                    if (int_str.Contains("year") == true)
                    {
                        t2 = new DateTime(DateTime.Now.Year, 1, 1);
                        t1 = t2.AddYears(-1);
                        t2 = new DateTime(DateTime.Now.Year, 1, 1);
                        ti.TypStahovani = EZpusobStahovani.FromToTime;
                        ti.time1 = t1;
                        ti.time2 = t2;
			            return true;
                    }
                }

                try
                {
                    String[] int_strp = int_str.Split(new Char[]{'-'});
		            t1 = DateTime.Parse(int_strp[0]);
		            t2 = DateTime.Now;
		            if (int_strp.Length > 1)
		            {
			            t2 = DateTime.Parse(int_strp[1]);
		            }
		            ti.TypStahovani = EZpusobStahovani.FromToTime;
		            ti.time1 = t1;
		            ti.time2 = t2;
                    return true;
	            }
                catch (Exception ex)
                {
                    WriteException(ex);
                }
             }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return false;
        }
        /// <summary>
        /// A missing object= leaves OBJECT unchanged, and ExecuteTask compares it with "DEFAULT" to
        /// choose how the record path is built.
        /// </summary>
        private bool p_object(String[] ss, TaskInfo ti)
        {
            try
            {
                String v_str = FindParam("object=", ss);
                if (string.IsNullOrEmpty(v_str) == true) return true;
                v_str = v_str.Replace("\"", "");
                ti.OBJECT = v_str;
                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return false;
        }
        /// <summary>
        /// Accepts H:M:S with exactly two colons, or a number ending in m, h or d. Examples:
        /// "1:30:00" is 90 minutes, "90m" the same, "2d" two days. Since "m" is tested first, a
        /// value containing both m and h fails to convert. Conversion errors are printed and reject
        /// the task, and a value with none of these forms prints IncorrectParameter.
        /// </summary>
        private bool p_ttl(string[] ss, TaskInfo ti)
        {
            try
            {
                String v_str = FindParam("ttl=", ss);
                if (string.IsNullOrEmpty(v_str) == true) return true;
                TimeSpan ts = new TimeSpan(0, 0, 0, 0);

                if (v_str.Contains(":") == true)
                {
                    int i1 = v_str.IndexOf(':');
                    int i2 = v_str.IndexOf(':', i1 + 1);
                    int S = 0, M = 0, H = 0;
                    S = Convert.ToInt32(v_str.Substring(i2 + 1));
                    M = Convert.ToInt32(v_str.Substring(i1 + 1, i2 - i1 - 1));
                    H = Convert.ToInt32(v_str.Substring(0, i1));
                    ts = new TimeSpan(H, M, S);

                    ti.ttl = ts;
                    return true;
                }
                if (v_str.Contains("m") == true)
                {
                    int i = Convert.ToInt32(v_str.Replace("m", ""));
                    ts = new TimeSpan(0, i, 0);
                    ti.ttl = ts;
                    return true;
                }
                if (v_str.Contains("h") == true)
                {
                    int i = Convert.ToInt32(v_str.Replace("h", ""));
                    ts = new TimeSpan(i, 0, 0);
                    ti.ttl = ts;
                    return true;
                }
                if (v_str.Contains("d") == true)
                {
                    int i = Convert.ToInt32(v_str.Replace("d", ""));
                    ts = new TimeSpan(i, 0, 0, 0);
                    ti.ttl = ts;
                    return true;
                }
                Console.WriteLine(GlobalTR.IncorrectParameter + ": ttl");
                return false;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return false;
        }
        /// <summary>
        /// Resolves the keep-alive host to its first DNS address, builds a TCP device URL on the
        /// given port with a fixed path and timing suffix, and keeps the URL's path.
        /// keep-alive-time= is given in minutes and stored in seconds, so 5 becomes 300. Returns
        /// true even after an exception, so a bad keep-alive setting never rejects the task.
        /// </summary>
        private bool p_keepalive(string[] ss, TaskInfo ti)
        {
            try
            {
                String v_str = FindParam("keep-alive=", ss);
                if (string.IsNullOrEmpty(v_str) == false)
                {
                    v_str = v_str.Replace("\"", "");
                    Uri uri = new Uri(v_str);
                    string ip = System.Net.Dns.GetHostAddresses(uri.Host)[0].ToString();
                    string st = "tcp://" + ip + ":" + uri.Port.ToString() + "/1/" + (10000).ToString() + "/10000";
                    ti.KeepAlive.Enabled = true;
                    ti.KeepAlive.AssignDeviceUrl(st);
                    ti.KeepAlive.LocalPath = uri.LocalPath;

                    v_str = FindParam("keep-alive-time=", ss);//timer timeout in minutes
                    v_str = v_str.Replace("\"", "");
                    if (string.IsNullOrEmpty(v_str) == false)
                    {
                        ti.KeepAlive.timer = Convert.ToInt32(v_str) * 60;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return true;//nemusi tam byt
        }
        /// <summary>
        /// The threshold is parsed by Zapamatuj.GetTimeSpan before Quest is set, so a value that
        /// fails to parse leaves the quest unchanged; the method returns true in every case.
        /// </summary>
        private bool p_timeadjust(string[] ss, TaskInfo ti)
        {
            try
            {
                String v_str = FindParam("time-adjust=", ss);
                if (string.IsNullOrEmpty(v_str) == false)
                {
	                ti.timeAdjust = Zapamatuj.GetTimeSpan(v_str);
	                ti.Quest = TaskInfo.ETaskQuest.TimeAdjust;
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return true;
        }
        /// <summary>
        /// Reads address/type/serial or address/type/first-last. The type name selects the PT code
        /// placed in each packet, and an unknown name rejects the task. The count is last minus
        /// first plus one, so "/SM/100-109" gives serial 100 and 10 packets per pass. Any exception
        /// is printed and the method still returns true.
        /// </summary>
        private bool p_set_ip(string[] ss, TaskInfo ti)
        {
            try
            {
                String v_str = FindParam("set-ip=", ss);
                if (string.IsNullOrEmpty(v_str) == false)
                {
                    ti.Quest = TaskInfo.ETaskQuest.SetIP;
                    string []strP;
                    strP = v_str.Split(new char[]{'/'});
                    ti.set_ip_url = strP[0];
                    switch(strP[1])
                    {
                        case "Novar":
                            ti.set_ip_PT = 0x40;
                            break;
                        case "SMC":
                            ti.set_ip_PT = 0x50;
                            break;
                        case "SM":
                            ti.set_ip_PT = 0x30;
                            break;
                        case "KLASA":
                            ti.set_ip_PT = 0x100;
                            break;
                        default:
                            Console.WriteLine("set-ip: bad_props_type(SM,SMC,KLASA,Novar)");
                            return false;
                    }

                    String[] snP = strP[2].Split(new char[]{'-'});
                    ti.set_ip_sn = Convert.ToInt32(snP[0]);
                    ti.set_ip_cnt = 1;
                    if (snP.Length == 2) ti.set_ip_cnt = Convert.ToInt32(snP[1]) - ti.set_ip_sn + 1;
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return true;
        }
        /// <summary>
        /// Like the other flag parsers, this one matches by prefix through FindParam and never
        /// rejects the task.
        /// </summary>
        private bool p_locator(string[] ss, TaskInfo ti)
        {
            try
            {
                if (string.IsNullOrEmpty(FindParam("-locator", ss)) == false)
                {
                    ti.Quest = TaskInfo.ETaskQuest.Locator;
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return true;
        }
        /// <summary>
        /// Reads start-stop[-speed], such as "1-32-3". A missing or non-numeric speed is logged and
        /// replaced by 0, while a missing start or stop rejects the task.
        /// </summary>
        private bool p_locatores(string[] ss, TaskInfo ti)
        {
            try
            {
                String v_str = FindParam("locator-es=", ss);
                if (string.IsNullOrEmpty(v_str) == false)
                {
					String[] strP = v_str.Split(new char[] { '-' });
					ti.les_start = Convert.ToInt32(strP[0]);
					ti.les_stop = Convert.ToInt32(strP[1]);
					try
					{
						ti.les_speed = Convert.ToInt32(strP[2]);
					}
					catch (Exception ex)
					{
                        LogFnc.LogDebug(ex);
						ti.les_speed = 0;
					}
					ti.Quest = TaskInfo.ETaskQuest.Locatores;
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// The file must exist when the arguments are parsed; otherwise the task is rejected with
        /// FileDoesNotExist. Exceptions are printed and the method still returns true.
        /// </summary>
        private bool p_configsend(string[] ss, TaskInfo ti)
        {
            try
            {
                String v_str = FindParam("config-send=", ss);
                if (string.IsNullOrEmpty(v_str) == false)
                {
                    if (System.IO.File.Exists(v_str) == false)
                    {
                        Console.WriteLine("config-send=" + v_str + " \t " + GlobalTR.FileDoesNotExist);
                        return false;
                    }
                    ti.FileName = v_str;
                    ti.Quest = TaskInfo.ETaskQuest.ConfigSend;
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return true;
        }

        /// <summary>
        /// Same check as config-send=: the firmware file must exist at parse time, and its path
        /// becomes ti.FileName.
        /// </summary>
        private bool p_upgradefw(string[] ss, TaskInfo ti)
        {
            try
            {
                String v_str = FindParam("upgrade-fw=", ss);
                if (string.IsNullOrEmpty(v_str) == false)
                {
                    if (System.IO.File.Exists(v_str) == false)
                    {
                        Console.WriteLine("upgrade-fw=" + v_str + " \t " + GlobalTR.FileDoesNotExist);
                        return false;
                    }
                    ti.FileName = v_str;
                    ti.Quest = TaskInfo.ETaskQuest.UpgradeFW;
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return true;
        }

        /// <summary>
        /// FindParam returns "1" for a bare flag, so any non-empty result sets the option;
        /// -autospeed and -flash below work the same way.
        /// </summary>
        private bool p_force(string[] ss, TaskInfo ti)
        {
            try
            {
                if (string.IsNullOrEmpty(FindParam("-force", ss)) == false)
                {
                    ti.force = true;
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return true;
        }

        private bool p_autospeed(string[] ss, TaskInfo ti)
        {
            try
            {
                if (string.IsNullOrEmpty(FindParam("-autospeed", ss)) == false)
                {
                    ti.autospeed = true;
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return true;
        }

        private bool p_flash(string[] ss, TaskInfo ti)
        {
            try
            {
                if (string.IsNullOrEmpty(FindParam("-flash", ss)) == false)
                {
                    ti.flash = true;
                }

                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return true;
        }

        /// <summary>
        /// The PIN is the first four bytes of the MD5 hash of user name plus PIN text, read
        /// little-endian, so hash bytes 01 02 03 04 give 0x04030201. This parser and p_userpin both
        /// compute it, and p_userpin runs later, so the final value uses both parameters whichever
        /// is given.
        /// </summary>
        private bool p_username(string[] ss, TaskInfo ti)
        {
            try
            {
                string p = FindParam("u=", ss);
                if (string.IsNullOrEmpty(p)) { return true; }

                p = p.Replace("\"", "");
                ti.LogedUserName = p;

                byte[] hash = MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(ti.LogedUserName + ti.LogedUserPinS));
                ti.LogedUserPin = (UInt32)(hash[0]) + ((UInt32)hash[1] << 8) + ((UInt32)hash[2] << 16) + ((UInt32)hash[3] << 24);
                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return false;
        }
        private bool p_userpin(string[] ss, TaskInfo ti)
        {
            try
            {
                string p = FindParam("p=", ss);
                if (string.IsNullOrEmpty(p)) { return true; }

                p = p.Replace("\"", "");
                ti.LogedUserPinS = p;

                byte[] hash = MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(ti.LogedUserName + ti.LogedUserPinS));
                ti.LogedUserPin = (UInt32)(hash[0]) + ((UInt32)hash[1] << 8) + ((UInt32)hash[2] << 16) + ((UInt32)hash[3] << 24);
                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return false;
        }
        /// <summary>
        /// The key must be Base64 for exactly 32 bytes. Any other length prints IncorrectFormat but
        /// keeps the task without a PSK, and text that is not valid Base64 throws and rejects the
        /// task.
        /// </summary>
        private bool p_PSK(string[] ss, TaskInfo ti)
        {
            try
            {
                string p = FindParam("PSK=", ss);
                if (string.IsNullOrEmpty(p)) { return true; }

                p = p.Replace("\"", "");

                byte[] psk = Convert.FromBase64String(p);
                if (psk.Length == 32)
                {
                    ti.PSK = psk;
                }
                else
                {
                    Console.WriteLine(GlobalTR.IncorrectFormat + " PSK");
                }

                return true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return false;
        }
        #endregion
        #region DialogResult
        /// <summary>
        /// Returns the rest of the first argument that starts with the prefix, or "1" when the
        /// argument equals the prefix, so flags and empty values read as set, or "" when none
        /// matches. FindParam("ttl=", {"ttl=2h"}) returns "2h"; "keep-alive=" does not match
        /// "keep-alive-time=5" because the '=' must follow directly.
        /// </summary>
        public static string FindParam(String s, String[] args)
        {
            foreach (String str in args)
            {
                if (str.IndexOf(s) == 0)
                {
                    if (str.Length != s.Length) return str.Remove(0, s.Length);
                    return "1";
                }
            }
            return "";
        }
	
		/// <summary>
		/// Returns the index of the first argument it does not recognise, -1 when all are known,
		/// and 0 after an exception, the same value as an unknown first argument. Flags must match
		/// exactly; for other arguments only the text up to and including the first '=' is
		/// compared, so "dest=C:\x=y.csv" passes as dest=.
		/// </summary>
		public static int CheckParams(String[] args)
		{
            try
            {
                for (int i = 0; i < args.Length; i++)
				{
					string s = args[i];

					if (s == "/?") continue;
					if (s == "-?") continue;
					if (s == "-ww") continue;
					if (s == "-wh") continue;
					if (s == "-debug") continue;
					if (s == "-force") continue;
					if (s == "-locator") continue;
					if (s == "-main") continue;
					if (s == "-log") continue;
					if (s == "-pqmain") continue;
					if (s == "-event") continue;
					if (s == "-meter") continue;
					if (s == "-go") continue;
					if (s == "-mm") continue;
					if (s == "-hist") continue;
					if (s == "-vdip") continue;
					if (s == "-elog") continue;
					if (s == "-trend") continue;
                    if (s == "-autospeed") continue;
                    if (s == "-flash") continue;

					if (s.Contains("=") == false) return i;
					string sh = s.Substring(0, s.IndexOf('=') + 1);
					if (sh == "url=") continue;
					if (sh == "src=") continue;
					if (sh == "dest=") continue;
					if (sh == "ttl=") continue;
					if (sh == "upgrade-fw=") continue;
					if (sh == "config-send=") continue;
					if (sh == "locator-es=") continue;
					if (sh == "set-ip=") continue;
					if (sh == "time-adjust=") continue;
					if (sh == "keep-alive=") continue;
                    if (sh == "keep-alive-time=") continue;
                    if (sh == "interval=") continue;
					if (sh == "object=") continue;

					if (sh == "-ww=") continue;
					if (sh == "-wh=") continue;
					if (sh == "-rec0=") continue;
					if (sh == "-rec1=") continue;
					if (sh == "-rec2=") continue;
					if (sh == "-rec3=") continue;
					if (sh == "-rec4=") continue;
					if (sh == "-rec5=") continue;
					if (sh == "u=") continue;
                    if (sh == "p=") continue;
                    if (sh == "PSK=") continue;

                    return i;
				}
                return -1;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return 0;
		}
        #endregion
        /// <summary>
        /// Prints the calling member and its source position, filled in at the call site through
        /// the caller-info attributes, followed by the full exception text; nothing is logged and
        /// nothing is rethrown.
        /// </summary>
        public static void WriteException(Exception ex, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            Console.WriteLine(String.Format("{0} (line: {1}) Exception:", memberName, sourceLineNumber));
            Console.WriteLine(ex.ToString());
        }
    }
}
