/*
 * Collects device updates and hands each device's configuration list to a save callback once that
 * device has had no update for more than five seconds. MQTTparams carries the connection settings,
 * the destination and the SaveConfigs callback. Start checks that the destination can be written
 * to, then runs a loop that wakes every five seconds, picks StoreDevice entries that are flagged
 * as new and older than five seconds, and passes their config list and a generated file name to
 * SaveConfigs. AddDevice either adds an entry or refreshes its timestamp, so a steady stream of
 * updates keeps pushing the save back. Close stops the loop and clears the list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QUADETOR.Lib
{
    public class MQTTparams
    {
        public DevExpress.Xpo.Session s;
        public string ClientID;
        public string Client_user = "demo_user";
        public string Client_pass = "<password>";
        public string Broker = "iottest.example";
        public int BrokerPort = 1883;

        /// <summary>
        /// Does the actual writing, and Start refuses to run without it.
        /// </summary>
        public MQTTfileSave.SaveConfigsD SaveConfigs;

        /// <summary>
        /// Start adds a trailing backslash when one is missing, so file names can be built by plain
        /// concatenation.
        /// </summary>
        public string FileDestination;

        public List<string> guidList;

        /// <summary>
        /// When true, Start skips the destination check, but the save loop still passes SaveConfigs
        /// a name built from FileDestination.
        /// </summary>
        public bool ToDB;
        public string DBserverName;
        public string DBdatabaseName;
        public string DBuserId;
        public string DBpassword;
    }

    public class MQTTfileSave
    {
        public MQTTparams p;

        public List<StoreDevice> list = new List<StoreDevice>();

        public bool Started;

        CancellationTokenSource tokenSource;

        public delegate void SaveConfigsD(MQTTparams p, List<UniversalPacketManager.Config> lc, string f);

        /// <summary>
        /// Returns false if the saver is already started, has no callback, has an empty destination
        /// in file mode, or cannot create and delete a probe file. The parameters are stored and
        /// the loop started only on the path that returns true.
        /// </summary>
        public bool Start(MQTTparams p)
        {
            if (Started)
                return false;

            if (p.SaveConfigs == null)
                return false;

            try
            {
                if (!p.ToDB)
                {
                    if (string.IsNullOrEmpty(p.FileDestination))
                        return false;

                    if (!p.FileDestination.EndsWith("\\"))
                        p.FileDestination += "\\";


                    // Creating and deleting a probe file checks write access up front, and any
                    // exception falls to the catch so Start returns false.
                    System.IO.File.Create(p.FileDestination + "testpristupu.txt").Close();
                    System.IO.File.Delete(p.FileDestination + "testpristupu.txt");
                }

            }
            catch (Exception)
            {
                return false;
            }

            this.p = p;
            Started = true;
            tokenSource = new CancellationTokenSource();
            // Not awaited, so the loop runs on its own and checks Started on each cycle.
            WorkAsync();
            return true;
        }

        public void Close()
        {
            if (!Started)
                return;

            Started = false;

            // Cancelling wakes the loop from its delay so it sees Started as false and returns,
            // and the sleep gives it time to do so before the list is cleared.
            tokenSource.Cancel();
            Thread.Sleep(200);
            list.Clear();
        }

        private async void WorkAsync()
        {
            while (Started)
            {
                try
                {
                    // The cancellation exception raised by Close is swallowed here, and the
                    // Started check below then ends the loop.
                    await Task.Delay(TimeSpan.FromSeconds(5), tokenSource.Token);
                }
                catch (Exception) { }

                if (!Started)
                    return;

                if (list.Count == 0)
                    continue;

                // An entry updated at 12:00:00 is picked on the first wake after 12:00:05. A
                // further update at 12:00:03 moves its time forward and delays the save to after
                // 12:00:08.
                List<StoreDevice> dueDevices = list.FindAll(sdd => sdd.NewItem && (DateTime.Now - sdd.time).TotalSeconds > 5);
                if (dueDevices.Count == 0)
                    continue;

                foreach (StoreDevice sdd in dueDevices)
                {
                    // Cleared before saving, so each burst of updates is saved at most once, even
                    // when the device has no configs or the callback throws.
                    sdd.NewItem = false;
                    UniversalPacketManager.Device device = sdd.device;
                    if (device.cl.Count == 0)
                        continue;

                    // Name is destination plus GUIDs, an underscore, then day (no leading zero),
                    // two-digit month, four-digit year, an underscore, hour (no leading zero),
                    // minutes and seconds separated by dots, with a .cea extension.
                    string FileName = string.Format("{0}_{1:d.MM.yyyy_H.mm.ss}.cea", p.FileDestination + device.GUIDs, sdd.time);

                    try
                    {
                        // Exceptions from the callback are ignored, and the entry stays cleared
                        // until the next AddDevice for that GUID.
                        p.SaveConfigs(p, device.cl, FileName);
                    }
                    catch (Exception) { }
                }

            }
        }

        /// <summary>
        /// Matches on device.GUID, so each GUID has at most one entry and a newer snapshot replaces
        /// the stored one.
        /// </summary>
        public void AddDevice(UniversalPacketManager.Device device)
        {
            StoreDevice found;

            found = list.Find(sdd => sdd.device.GUID == device.GUID);
            if (found == null)
            {
                list.Add(new StoreDevice(device));
            }
            else
            {
                found.Update(device);
            }
        }

        /// <summary>
        /// Pairs the latest device snapshot with its arrival time and a pending-save flag, and both
        /// the constructor and Update set all three.
        /// </summary>
        public class StoreDevice
        {
            public UniversalPacketManager.Device device;

            public bool NewItem;
            public DateTime time;

            public StoreDevice(UniversalPacketManager.Device device)
            {
                this.device = device;
                this.time = DateTime.Now;
                NewItem = true;
            }

            public void Update(UniversalPacketManager.Device device)
            {
                this.device = device;
                this.time = DateTime.Now;
                NewItem = true;
            }
        }

    }
}
