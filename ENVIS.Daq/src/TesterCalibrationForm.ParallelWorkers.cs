/*
 * Runs service operations from the tester form against one or more devices: preparing the H7
 * calibration table, checking, adjusting, setting and drift-calibrating the real-time clock,
 * downloading or clearing archives, driving the calibrator, and opening live data. Every
 * per-device DoWork method takes a CParaleTask whose tag1 holds the CpSetIP address set, tag3 the
 * device index and tag4 a shared CDevices. It connects to that index's URL, rejects an Ethernet
 * device whose number is not in the serial list, and reports status lines through ReportLB.
 * Several buttons store an operation kind in pcalT before starting a task, and calibrationI_DoWork
 * branches on that field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Lib;
using QUADETOR.GUILib;
using ENVIS.Business;
using QUADETOR.Structures;
using QUADETOR.Communication;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using ENVIS.Model;

namespace ENVIS.Daq
{
	public partial class TesterCalibrationForm : XtraForm
	{

        #region H7

        /// <summary>
        /// Builds the H7 channel table from the current UniversalConstants and the identification
        /// in createIdentifyPanel2, then pushes the result into the calibration table panel.
        /// Returns null and changes nothing when there are no constants, the constants are not
        /// UniversalConstants, M_H7 is missing or no device identification is available.
        /// </summary>
        private QUADETOR.Lib.H7_Calibration.Info InitializeH7table()
        {
            if (Const == null) return null;
            if (!(Const is QUADETOR.Structures.UniversalConstants)) return null;
            if ((Const as QUADETOR.Structures.UniversalConstants).M_H7 == null) return null;
            QUADETOR.Structures.UniversalConstants pConst = (QUADETOR.Structures.UniversalConstants)Const;
            SmpIdentify M = createIdentifyPanel2.ident;
            if (M == null) return null;

            // Sized from the H7 channel data and its count (cnt cast to int).
            // H7_Calibration_Channels_Init then fills HU, HI and the zmena flag that the following
            // lines read.
            QUADETOR.Lib.H7_Calibration.Info RV = new QUADETOR.Lib.H7_Calibration.Info(M.Identifycation, pConst.M_H7.ch, (int)pConst.M_H7.cnt);
            QUADETOR.Lib.H7_Calibration.H7_Calibration_Channels_Init(RV);

            // toto nastaveni se provede pokazde, i kdyz nedoslo ke zmene, protoze v H7 tabulce je pouzita reference na pole v pConst
            pConst.Set(ref pConst.C_F4.HU, RV.HU);
            pConst.Set(ref pConst.C_F4.HI, RV.HI);


            // The panel is handed the constants again only when the init reported a change, but
            // its channel view is refreshed on every call so the copied HU/HI values appear either
            // way.
            if (RV.zmena)
            {
                panelCalibTableManager1.Const = pConst;
            }
            panelCalibTableManager1.RefreshChannelsData();

            return RV;
        }

        /// <summary>
        /// Discards the returned table, because the useful effect is the update of pConst and the
        /// panel.
        /// </summary>
        private void bInitializeH7table_Click(object sender, EventArgs e)
        {
            InitializeH7table();
        }

        private void TesterCalibrationForm_Load(object sender, EventArgs e)
        {
            // Widens the property grid's row header once, when the form loads.
            propertyGridControl1.RowHeaderWidth = 30;
        }

        #endregion

        /// <summary>
        /// Refreshes the calibration channels only the first time the constants page is opened
        /// while the constants are H10. FirstViewOftpConstants is cleared so later tab switches
        /// skip the refresh.
        /// </summary>
        private void xtraTabControl2_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (xtraTabControl2.SelectedTabPage == tpConstants)
            {
                if (isH10(Const) && FirstViewOftpConstants)
                {
                    FirstViewOftpConstants = false;
                    panelCalibTableManager1.RefreshChannelsData();
                }
            }
        }

        /// <summary>
        /// Connects to one device and reports how far its clock is from the PC clock. The gap is an
        /// absolute value, compared against the PC time taken right after the read, and it is
        /// reported with the read's own duration so the two can be weighed. Any exception ends the
        /// worker with no further report.
        /// </summary>
        private void timecheck_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                CParaleTask ipt = (CParaleTask)e.Argument;
                CpSetIP ips = (CpSetIP)ipt.tag1;
                CDevices id = (CDevices)ipt.tag4;
                int cis = (int)ipt.tag3;
                int sn = ips.sn;
                int cnt = ips.cnt;
                QUADETOR.Communication.DeviceUrl d = new QUADETOR.Communication.DeviceUrl(ips.getUrl(cis));

                CDevices.DeviceItem di = id.Add(d);
                ipt.ReportLB(cis, ips.sns[cis].ToString() + " Connect");
                id.ConnectTo(di, true);
                // Over Ethernet the URL could reach another unit, so a connection whose reported
                // DeviceNo is not in the expected serial set is treated as failed.
                if ((di.Connected) && (ips.eth) && (!ips.isSN(di.devM.ident.DeviceNo))) di.Connected = false;
                if (!di.Connected)
                {
                    ipt.ReportLB(cis, ips.sns[cis].ToString() + " Connect Fail");
                    return;
                }
                // The timestamps around the read give its round-trip time (lt in the report). A
                // slow link inflates the apparent difference by up to that amount.
                DateTime tstart = DateTime.Now;
                SmpRTCTime srt = di.devM.GetData<SmpRTCTime>();
                if (srt == null)
                {
                    ipt.ReportLB(cis, ips.sns[cis].ToString() + " GET time Fail");
                    return;
                }
                DateTime tend = DateTime.Now;
                TimeSpan ttdu = tend - tstart;
                // The larger time minus the smaller, so the gap is never negative. For example,
                // device 10:00:03 and PC 10:00:01 give 00:00:02, and the reverse order gives the
                // same.
                TimeSpan ts = srt.deviceDateLocal > tend ? srt.deviceDateLocal - tend : tend - srt.deviceDateLocal;
                ipt.ReportLB(cis, ips.sns[cis].ToString() + " Dif:" + ts.ToString() + " lt:" + ttdu.ToString());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Works like timecheck_DoWork, then writes the PC's UTC time to the device with
        /// AdjustTimeUNI. After a 500 ms pause it measures the difference again so the report shows
        /// the result of the adjustment.
        /// </summary>
        private void timeadjust_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                CParaleTask ipt = (CParaleTask)e.Argument;
                CpSetIP ips = (CpSetIP)ipt.tag1;
                CDevices id = (CDevices)ipt.tag4;
                int cis = (int)ipt.tag3;
                int sn = ips.sn;
                int cnt = ips.cnt;
                QUADETOR.Communication.DeviceUrl d = new QUADETOR.Communication.DeviceUrl(ips.getUrl(cis));
                CDevices.DeviceItem di = id.Add(d);
                ipt.ReportLB(cis, ips.sns[cis].ToString() + " Connect");
                id.ConnectTo(di, true);
                if ((di.Connected) && (ips.eth) && (!ips.isSN(di.devM.ident.DeviceNo))) di.Connected = false;
                if (!di.Connected)
                {
                    ipt.ReportLB(cis, ips.sns[cis].ToString() + " Connect Fail");
                    return;
                }
                DateTime tstart = DateTime.Now;
                SmpRTCTime srt = di.devM.GetData<SmpRTCTime>();
                if (srt == null)
                {
                    ipt.ReportLB(cis, ips.sns[cis].ToString() + " GET time Fail");
                    return;
                }
                DateTime tend = DateTime.Now;
                TimeSpan ttdu = tend - tstart;
                TimeSpan ts = srt.deviceDateLocal > tend ? srt.deviceDateLocal - tend : tend - srt.deviceDateLocal;
                ipt.ReportLB(cis, ips.sns[cis].ToString() + " Dif:" + ts.ToString() + " lt:" + ttdu.ToString());
                AdjustTimeUNI sc = new AdjustTimeUNI();
                // Adds half of the millisecond part of the read's round trip to offset the one-way
                // delay. For example, a read taking 80 ms moves the sent time 40 ms ahead of now.
                sc.timeUTC = DateTime.UtcNow.AddMilliseconds(ttdu.Milliseconds / 2);
                if (di.devM.SetData(sc)) ipt.ReportLB(cis, ips.sns[cis].ToString() + " Adjusted OK");
                else ipt.ReportLB(cis, ips.sns[cis].ToString() + " Adjusted Fail");
                // Gives the device time to apply the new time before the check read.
                System.Threading.Thread.Sleep(500);
                tstart = DateTime.Now;
                srt = di.devM.GetData<SmpRTCTime>();
                // A failed verification read ends silently, because the adjustment result was
                // already reported.
                if (srt == null) return;
                tend = DateTime.Now;
                ttdu = tend - tstart;
                ts = srt.deviceDateLocal > tend ? srt.deviceDateLocal - tend : tend - srt.deviceDateLocal;
                ipt.ReportLB(cis, ips.sns[cis].ToString() + " Dif:" + ts.ToString() + " lt:" + ttdu.ToString());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the device clock straight to the PC's current UTC time through SmpRTCTime, with no
        /// read beforehand and no compensation for link delay. It reports only whether SetData
        /// succeeded.
        /// </summary>
        private void timeset_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                CParaleTask ipt = (CParaleTask)e.Argument;
                CpSetIP ips = (CpSetIP)ipt.tag1;
                CDevices id = (CDevices)ipt.tag4;
                int cis = (int)ipt.tag3;
                int sn = ips.sn;
                int cnt = ips.cnt;
                QUADETOR.Communication.DeviceUrl d = new QUADETOR.Communication.DeviceUrl(ips.getUrl(cis));
                CDevices.DeviceItem di = id.Add(d);
                ipt.ReportLB(cis, ips.sns[cis].ToString() + " Connect");
                id.ConnectTo(di, true);

                if ((di.Connected) && (ips.eth) && (!ips.isSN(di.devM.ident.DeviceNo))) di.Connected = false;
                if (!di.Connected)
                {
                    ipt.ReportLB(cis, ips.sns[cis].ToString() + " Connect Fail");
                    return;
                }

                SmpRTCTime sc = new SmpRTCTime();
                sc.deviceDateUTC = DateTime.UtcNow;
                if (di.devM.SetData(sc)) ipt.ReportLB(cis, ips.sns[cis].ToString() + " Time Set OK");
                else ipt.ReportLB(cis, ips.sns[cis].ToString() + " Time Set Fail");
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Calibrates the device's RTC drift correction. The method checks that the device is an
        /// S_F4 with a zero RTC_SINCH and that its clock is within 10 minutes of the PC. It then
        /// downloads the event log, finds the last clock-change entry and scales the present offset
        /// by the hours since that entry. The result is written into the constants with the
        /// flash-save flag, and the device is reset so the value takes effect.
        /// </summary>
        private void timecal_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                CParaleTask ipt = (CParaleTask)e.Argument;              
                CpSetIP ips = (CpSetIP)ipt.tag1;
                CDevices id = (CDevices)ipt.tag4;
                int cis = (int)ipt.tag3;
                int sn = ips.sn;
                int cnt = ips.cnt;
                QUADETOR.Communication.DeviceUrl d = new QUADETOR.Communication.DeviceUrl(ips.getUrl(cis));
                CDevices.DeviceItem di = id.Add(d);
                ipt.ReportLB(cis, ips.sns[cis].ToString() + " Connect");
                id.ConnectTo(di, true);

                if ((di.Connected) && (ips.eth) && (!ips.isSN(di.devM.ident.DeviceNo))) di.Connected = false;
                if (!di.Connected)
                {
                    ipt.ReportLB(cis, ips.sns[cis].ToString() + " Connect Fail");
                    return;
                }
                string p1 = ips.sns[cis].ToString() + " ";
                QUADETOR.Structures.UniversalConstants CNST = di.devM.GetUniversalConstants() as UniversalConstants;
                if (CNST == null)
                {
                    ipt.ReportLB(cis, p1 + "Cannot read Calibration");
                    return; 
                }

                // overeni zda je zarizeni  podporovano
                int RTC = 0;
                int RTC_SINCH = 0;
                // Only the S_F4 special block carries RTC_SINCH. RTC serves purely as a flag, so
                // any other block type is reported as unsupported.
                if (CNST.special.d is UniversalConstants.TCalibSpecial.S_F4)
                {
                    RTC = 3;
                    RTC_SINCH = ((UniversalConstants.TCalibSpecial.S_F4)CNST.special.d).RTC_SINCH;
                }
                if (RTC == 0)
                {
                    ipt.ReportLB(cis, p1 + "doesn't support");
                    return;
                }
                // The drift is measured only on a device with no existing correction, because the
                // formula below computes an absolute value from the raw offset rather than
                // adjusting a current one.
                if (RTC_SINCH != 0)
                {
                    ipt.ReportLB(cis, p1 + "rtc_sin != 0");
                    return;
                }

                SmpRTCTime srt = di.devM.GetData<SmpRTCTime>();
                if (srt == null)
                {
                    ipt.ReportLB(cis, p1 + "Cant read time");
                    return;
                }

                // Positive when the device runs behind the PC, negative when it runs ahead, and
                // the sign carries into RTC_SINCH.
                TimeSpan ts1 = DateTime.Now.ToUniversalTime().Subtract(srt.deviceDateUTC);
                if (Math.Abs(ts1.TotalMinutes) > 10) // pouze vypocet pokud je nastaven cas aspon na 10 minut
                {
                    ipt.ReportLB(cis, p1 + "Time dif too large");
                    return;
                }

                // Uses the ServiceBll of the form's own devM, not of the device being calibrated,
                // to query the downloaded archive information.
                ServiceBll a1 = devM.ServiceBll as ServiceBll; // obsahuje lokalni databazi

                // precteni arch konfigu
                QUADETOR.Structures.UniversalConfigs.ArchiveProcessor ap1 = new UniversalConfigs.ArchiveProcessor();
                // Fresh config objects are created so the reads below are not served from data
                // already held on the device model.
                di.devM.uni = new UniversalConfigs(di.devM);
                di.devM.uniA = new UniversalConfigs(di.devM);

                if (!di.devM.uni.UpdateConfig(UniversalConfigs.EDataType.CONFIG)) // konfigurace
                {
                    AdvancedMessageBox.Show("Can not read config!");
                    return;
                }
                if (!di.devM.uniA.GetData(UniversalConfigs.ERezim.DEVICE, UniversalConfigs.EDataType.NEWEST)) // archivnich konfigurace
                {
                    AdvancedMessageBox.Show("Can not read archive config!");
                    return;
                }
                // The archive list is filled from the device only when empty, because
                // GetACByArchiveName and the download both rely on it.
                if (di.devM.aList.list.Count == 0) di.devM.uniA.UpdateAlist(di.devM.aList);
                if (!di.devM.uniA.GetData(UniversalConfigs.ERezim.ARCHIVE, UniversalConfigs.EDataType.NEWEST))
                {
                    // The archive read is retried once before the method gives up.
                    if (!di.devM.uniA.GetData(UniversalConfigs.ERezim.ARCHIVE, UniversalConfigs.EDataType.NEWEST)) //umistena v eprom, muze byt doma i na sdcard
                    {
                        AdvancedMessageBox.Show("Can not read logs!");
                        return;
                    }
                }

                // nastaveni archivu podle SPECI
                if (! ap1.Initialize2(di.devM.uniA.lInfoArchiveC, di.devM.uniA.lInfoArchiveD, EArchiveType.DEFAULT, di.devM.uni))
                {
                    AdvancedMessageBox.Show("Can not read logs!");
                    return;
                }

                // jsou 2 moznosti pouzit pole di.devM.aList.GetByArchiveType(Archiv).Pchs   
                // nebo pole ap1.ze ktereho se sklada zaznam v archivu v aSpecific             
                if (ap1.ArchiveVersion == 0) ap1.Len = 2;
                // The per-record prefix length depends on the archive version: 2, 4 or 8 bytes, or
                // 8 plus EccPB for versions 3 and 4. The prefix is skipped when each log record is
                // parsed below. Another version leaves Len as Initialize2 set it.
                if (ap1.ArchiveVersion == 1) ap1.Len = 4;
                if (ap1.ArchiveVersion == 2) ap1.Len = 8;
                if (ap1.ArchiveVersion == 3) ap1.Len = 8 + ap1.EccPB;
                if (ap1.ArchiveVersion == 4) ap1.Len = 8 + ap1.EccPB;

                CAdvancedArchiveInformation aai = a1.GetAdvancedArchiveInformationUNI(di.devM, (byte)EArchiveType.ELOGArchive);
                if (aai == null)
                {
                    ipt.ReportLB(cis, p1 + "Can not read logs!");
                    return;
                }

                // The downloader is built for a log that starts at record 0 and holds at least one
                // record. Anything else is reported as unreadable instead of being downloaded
                // partly.
                if (aai.Info.StartRec != 0)
                {
                    ipt.ReportLB(cis, p1 + "Can not read logs!");
                    return;
                }
                if (aai.Info.StopRec == 0)
                {
                    ipt.ReportLB(cis, p1 + "Can not read logs!");
                    return;
                }

                // stazeni archivu
                ServiceBll.UniversalArchiveDownloader Down = new ServiceBll.UniversalArchiveDownloader();
                // Requests records 0 through StopRec of the event-log archive, using the length
                // from the archive information.
                QUADETOR.Lib.DownloadRequest U = new DownloadRequest(di.devM, (byte)EArchiveType.ELOGArchive, 0, (ushort)aai.Info.StopRec, 1, aai.Info.ArchiveLength, 0, 0);
                ServiceBll.UniversalArchiveDownloader.SortedRec.CheckStats cts = new ServiceBll.UniversalArchiveDownloader.SortedRec.CheckStats();

                // The CheckStats object collects download statistics, which are logged whether or
                // not the download succeeded.
                List<ByteArray> lba = Down.TryGetArchive(U, cts);
                cts.Log();
                if (lba == null)
                {
                    ipt.ReportLB(cis, p1 + "Can not read logs!");
                    return;
                }


                SmpArchiveLog srtt = null;
                List<SmpArchiveLog> txs = new List<SmpArchiveLog>();
                // A record that fails to parse is skipped instead of aborting the scan.
                foreach (ByteArray B in lba)
                {
                    try
                    {
                        SmpArchiveLog N = new SmpArchiveLog();
                        // Moves the read position past the version-dependent prefix. The
                        // big-endian timestamp and the event type follow it.
                        B.counter = ap1.Len;
                        N.StartTime = B.read_DateTime_BE();
                        N.EventType = B.read_u16_BE();
                        // Both time-change and RTC-change events count, and because the loop runs
                        // to the end, the last matching record in download order wins.
                        if (N.EventType == (ushort)SmpArchiveLog.EEventTypes.ChangeTime) srtt = N;
                        if (N.EventType == (ushort)SmpArchiveLog.EEventTypes.ChangeRTC) srtt = N;
                    }
                    catch
                    { }
                }

                if (srtt == null)
                {
                    ipt.ReportLB(cis, p1 + "Can not find ChangeTime log!");
                    return;
                }

                // The drift is measured from the last clock change, which is treated as the moment
                // the clock was last correct.
                DateTime tGPS = srtt.StartTime;
                DateTime dt = DateTime.Now.ToUniversalTime();
                
                double hrs = (dt - tGPS).TotalHours;
                // Seconds of offset per hour since the change, times 136.5, rounded. For example,
                // a 2 s offset after 24 h gives 136.5 × 2 / 24 = 11.375, so 11 is stored. A change
                // logged at the same moment makes hrs zero, and the result is then infinite or
                // NaN.
                double ts2d = Math.Round(136.5 * ts1.TotalSeconds / hrs);
                // The value must fit a short for RTC_SINCH. NaN and infinity both fail this test,
                // because every comparison with NaN is false.
                if (!(ts2d >= short.MinValue && ts2d <= short.MaxValue))
                {
                    ipt.ReportLB(cis, p1 + "RTC_SYNCH out of range");
                    return;
                }
                int ts2i = (int)ts2d;


                ((UniversalConstants.TCalibSpecial.S_F4)CNST.special.d).RTC_SINCH = (short)ts2i;
                ((UniversalConstants.TCalibSpecial.S_F4)CNST.special.d).SaveToFlash = 1;

                // The write result is only reported. The reset below is sent even when the write
                // failed.
                if (di.devM.SetData(CNST)) ipt.ReportLB(cis, p1 + "RTC_SYNCH set to: " + ts2i.ToString());
                else ipt.ReportLB(cis, p1 + "Write const Fail");

                ipt.ReportLB(cis, p1 + "Device Reset");
                // The restart applies the saved constants. The link is dropped at once because the
                // device goes away.
                di.devM.ResetCmd(QUADETOR.Structures.SMP.SmpDevice.SmpResetCodes.RestartAndRetainedReinitialisation);
                di.devM.Disconnect(false);
                // Waits for the device to come back up before the task reports completion.
                System.Threading.Thread.Sleep(6000);
                ipt.ReportLB(cis, p1 + "Completed " + ts2i.ToString());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on the UI thread, one device at a time, for every address in the set returned by
        /// pSetIP. cAdow selects the action: 2 clears all defined archives, 1 downloads the last
        /// day by time, and any other value downloads by record number. A device that fails to
        /// connect or to read its configuration is skipped without a message.
        /// </summary>
        private void bParchive_Click(object sender, EventArgs e)
        {
            try
            {
                CpSetIP ips = pSetIP();
                if (ips == null) return;

                int cnt = ips.cnt;
                CDevices id = new CDevices();
                for (int cis = 0; cis < cnt; cis++)
                {
                    QUADETOR.Communication.DeviceUrl d = new QUADETOR.Communication.DeviceUrl(ips.getUrl(cis));
                    CDevices.DeviceItem di = id.Add(d);
                    id.ConnectTo(di, true);
                    // Same serial check as in the workers: an Ethernet unit that does not match
                    // the list is treated as not connected.
                    if ((di.Connected) && (ips.eth) && (!ips.isSN(di.devM.ident.DeviceNo))) di.Connected = false;
                    if (di.Connected)
                    {
                        di.devM.uni = new UniversalConfigs(di.devM);
                        di.devM.uniA = new UniversalConfigs(di.devM);

                        if (di.devM.uni.UpdateConfig(UniversalConfigs.EDataType.CONFIG) && di.devM.uniA.GetData(UniversalConfigs.ERezim.DEVICE, UniversalConfigs.EDataType.NEWEST))
                        {
                            if (di.devM.aList.list.Count == 0) di.devM.uniA.UpdateAlist(di.devM.aList);

                            // Collects archive numbers 0 to 14 whose type is not
                            // (EArchiveType)100. Those numbers are used for clearing and for the
                            // download.
                            List<int> lin = new List<int>();
                            for (int tt = 0; tt < 15; tt++)
                                if (di.devM.aList.GetByNumber(tt).ArchiveType != (EArchiveType)100)
                                    lin.Add(tt);

                            // The second loop repeats the first filter, so ti has exactly
                            // lin.Count slots and every slot is filled.
                            if (cAdow.SelectedIndex == 2)
                            {
                                int ttc = 0;
                                int[] ti = new int[lin.Count];

                                for (int tt = 0; tt < 15; tt++)
                                    if (di.devM.aList.GetByNumber(tt).ArchiveType != (EArchiveType)100)
                                    {
                                        ti[ttc] = di.devM.uniA.GetACByArchiveName(di.devM.aList.GetByNumber(tt).ArchiveType);
                                        ttc++;
                                    }

                                di.devM.uniA.ClearArchive(ti);
                                mPres.Text += "Cleared";
                            }
                            else
                            {
                                // The download target is a measurement named "Test" for this
                                // device, saved in the default XPO session.
                                di.devM.dowMan = new DownloadManager(di.devM, null, QUADETOR.Types.EZpusobStahovani.PODLE_CISLA, QUADETOR.Types.EDestinationStahovani.DO_PC, lin);

                                SmpMeasNameDB m = new SmpMeasNameDB("Test", di.devM.ident, DevExpress.Xpo.Session.DefaultSession);
                                di.devM.dowMan.RecPath = m;
                                di.devM.dowMan.SetNewNotebook(m.measName, m.identifyDB.objekt.objekt);
                                // Switches the mode to time-based and limits it to the span from
                                // the start of yesterday to the start of today.
                                if (cAdow.SelectedIndex == 1)
                                {

                                    di.devM.dowMan.TypStahovani = QUADETOR.Types.EZpusobStahovani.PODLE_CASU;
                                    di.devM.dowMan.Typ_Set(DateTime.Today.AddDays(-1), DateTime.Today);
                                }

                                // One downloader window is shared by all devices and all clicks.
                                // It is created the first time it is needed and is shown again for
                                // each download.
                                if (TDF == null) TDF = new QUADETOR.GUILib.TDownloaderFrom();
                                TDF.PrepareDownload(di.devM.dowMan);
                                TDF.Show();
                                TDF.BringToFront();
                                ServiceBll.serviceBll.DownloadArchive(di.devM.dowMan);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets pcal's Stop flag, which is left to the running calibration to act on. Nothing
        /// happens when no calibration object exists.
        /// </summary>
        private void bPstop_Click(object sender, EventArgs e)
        {
            if (pcal != null) pcal.Stop = true;
        }

        /// <summary>
        /// Opens the calibrator port only when it is not already connected, using the port, speed,
        /// calibrator index and IP taken from the form, and then starts the calibration task.
        /// </summary>
        private void bPcalibration_Click(object sender, EventArgs e)
        {
            if (!QUADETOR.Structures.Calibrators.CalibratorsBasic.Globls.connected)
                QUADETOR.Structures.Calibrators.CalibratorsBasic.OpenPort((int)QUADETOR.Types.ECalibrators.MTspVSYM,  cbMeatest.Text,  Convert.ToInt16(cbPortSpeed.Text), cKalibrator.SelectedIndex, ipMeatest.Text);
            CParaleTask ce = new CParaleTask(this, mPres, lbPres);
            pcalT = EcalT.Kalibrace; // nutne nastavit pred spustenim vlakna         
            lbPres.Items.Clear();
            mPres.Text = "";
            ce.Start(new System.ComponentModel.DoWorkEventHandler(calibration_DoWork), null);
        }

        /// <summary>
        /// Starts the same worker as the calibration button but with pcalT set to IO, and it does
        /// not open the calibrator port.
        /// </summary>
        private void bPio_Click(object sender, EventArgs e)
        {
            CParaleTask ce = new CParaleTask(this, mPres, lbPres);
            pcalT = EcalT.IO; // nutne nastavit pred spustenim vlakna         
            lbPres.Items.Clear();
            mPres.Text = "";
            ce.Start(new System.ComponentModel.DoWorkEventHandler(calibration_DoWork), null);
        }

        /// <summary>
        /// Handles one device for the pcalT-driven operations: factory default plus clearing of the
        /// default archive, a protocol run, or, for any other value, pcal.Start. The device item is
        /// marked Stoped when connection fails and after the operation, but not when an exception
        /// escapes.
        /// </summary>
        private void calibrationI_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                CParaleTask ipt = (CParaleTask)e.Argument;              
                CpSetIP ips = (CpSetIP)ipt.tag1;
                CDevices id = (CDevices)ipt.tag4;
                int cis = (int)ipt.tag3;
                int sn = ips.sn;
                int cnt = ips.cnt;
                QUADETOR.Communication.DeviceUrl d = new QUADETOR.Communication.DeviceUrl(ips.getUrl(cis));
                CDevices.DeviceItem di = id.Add(d);

                ipt.ReportLB(cis, ips.sns[cis].ToString() + " Connect");
                id.ConnectTo(di, true);
                if ((di.Connected) && (ips.eth) && (!ips.isSN(di.devM.ident.DeviceNo))) di.Connected = false;
                if (!di.Connected)
                {
                    ipt.ReportLB(cis, ips.sns[cis].ToString() + " Connect Fail");
                    di.Stoped = true;
                    return;
                }
                string p1 = ips.sns[cis].ToString() + " ";


                // Pauses 1.5 s after connecting before the first operation.
                System.Threading.Thread.Sleep(1500);
                if (pcalT == EcalT.DefaultConfig)
                {
                    // A failed factory-default reset is only reported, and the archive is cleared
                    // afterwards either way.
                    if (di.devM.ResetCmd(QUADETOR.Structures.SMP.SmpDevice.SmpResetCodes.FactoryDefaultInit)) ipt.ReportLB(cis, "Default Setting - OK");
                    else ipt.ReportLB(cis, "Neuspesna operace");
                    // The archive list must be loaded before GetACByArchiveName can map the
                    // DEFAULT archive type to its number.
                    if (di.devM.aList.list.Count == 0) di.devM.uniA.UpdateAlist(di.devM.aList);
                    di.devM.uniA.ClearArchive(di.devM.uniA.GetACByArchiveName(EArchiveType.DEFAULT));
                }
                else
                    if (pcalT == EcalT.Protokol)
                    {
                        pcal.Protokol(di);
                        ipt.ReportLB(cis, p1 + "Protokol END");
                    }
                    else
                    {
                        // Reached for Kalibrace, IO and any other pcalT value except DefaultConfig
                        // and Protokol.
                        pcal.Start(di);
                        ipt.ReportLB(cis, p1 + "Calibration END");
                    }

                di.Stoped = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shuts the calibrator off with Vypni. If it is not connected and the port cannot be
        /// opened, the user is asked, and Vypni is still called when they confirm.
        /// </summary>
        private void bPcalibOff_Click(object sender, EventArgs e)
        {
            if ((!QUADETOR.Structures.Calibrators.CalibratorsBasic.Globls.connected) && (!QUADETOR.Structures.Calibrators.CalibratorsBasic.OpenPort((int)QUADETOR.Types.ECalibrators.MTspVSYM, cbMeatest.Text, Convert.ToInt16(cbPortSpeed.Text), cKalibrator.SelectedIndex, ipMeatest.Text)))
                if (AdvancedMessageBox.Show("Neni pripojen Kalibrator, chcete pokracovat?", "Dotaz", MessageBoxButtons.OKCancel) == DialogResult.Cancel) return;
            QUADETOR.Structures.Calibrators.CalibratorsBasic.Vypni();
        }


        /// <summary>
        /// Uses StartI with the label "Act Data" instead of Start and leaves pcalT unchanged.
        /// </summary>
        private void bPactdata_Click(object sender, EventArgs e)
        {
            CParaleTask ce = new CParaleTask(this, mPres, lbPres);
            ce.StartI(new System.ComponentModel.DoWorkEventHandler(actdata_DoWork), "Act Data");
        }

        /// <summary>
        /// Connects to one device, reads its full configuration, and opens a live-data window bound
        /// to that device model. The window's code is not in this class.
        /// </summary>
        private void actdata_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                CParaleTask ipt = (CParaleTask)e.Argument;               
                CpSetIP ips = (CpSetIP)ipt.tag1;
                CDevices id = (CDevices)ipt.tag4;
                int cis = (int)ipt.tag3;
                int sn = ips.sn;
                int cnt = ips.cnt;
                QUADETOR.Communication.DeviceUrl d = new QUADETOR.Communication.DeviceUrl(ips.getUrl(cis));
                CDevices.DeviceItem di = id.Add(d);

                ipt.ReportLB(cis, ips.sns[cis].ToString() + " Connect");
                id.ConnectTo(di, true);
                if ((di.Connected) && (ips.eth) && (!ips.isSN(di.devM.ident.DeviceNo))) di.Connected = false;
                if (!di.Connected)
                {
                    ipt.ReportLB(cis, ips.sns[cis].ToString() + " Connect Fail");
                    return;
                }
                string p1 = ips.sns[cis].ToString() + " ";
                // precteni plnych konfigu
                di.devM.uni = new UniversalConfigs(di.devM);
                if (!di.devM.uni.UpdateConfig(UniversalConfigs.EDataType.CONFIG)) // konfigurace
                {
                    ipt.ReportLB(cis, p1 + "Can not read config!");
                    return;
                }

                // The window is created through Invoke on ipt.f because WinForms controls must be
                // created on the UI thread, and this method runs on a worker thread.
                ipt.f.Invoke(new System.Windows.Forms.MethodInvoker(delegate()
                {
                    QUADETOR.GUILib.TT.ActDataFormManaged aa = new QUADETOR.GUILib.TT.ActDataFormManaged(di.devM);
                    aa.Show();
                }
                ));
                ipt.ReportLB(cis, p1 + "Act data OK");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets pcalT to DefaultConfig so the worker resets each device to factory settings and
        /// clears its default archive.
        /// </summary>
        private void bPdefaultconf_Click(object sender, EventArgs e)
        {
            CParaleTask ce = new CParaleTask(this, mPres, lbPres);
            pcalT = EcalT.DefaultConfig; // nutne nastavit pred spustenim vlakna         
            lbPres.Items.Clear();
            mPres.Text = "";
            ce.Start(new System.ComponentModel.DoWorkEventHandler(calibration_DoWork), null);
        }

        /// <summary>
        /// Prepares and starts a protocol run. It needs an input INI file, uses the output folder
        /// from tRVystupni or a default one, needs the calibrator (or the user's consent to go on
        /// without it), and reads the multiplier and phase mode before the thread starts.
        /// </summary>
        private void bPprotokol_Click(object sender, EventArgs e)
        {

            // With no output folder given, the report folder under the user's application data
            // directory is used.
            if (string.IsNullOrEmpty(tRVystupni.Text)) tRVystupni.Text = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ENVIS\Report";

            if (string.IsNullOrEmpty(tRVstupni.Text))
            {
                AdvancedMessageBox.Show("Vyberte *.INI soubor se vstupnimi daty", null, MessageBoxButtons.OK);
                return;
            }
            // Both flags are cleared so this run is not treated as an INI-to-PDF conversion or an
            // Emi protocol.
            bINItoPDF = false;
            protokolEmi = false;

            if ((!QUADETOR.Structures.Calibrators.CalibratorsBasic.Globls.connected) && (!QUADETOR.Structures.Calibrators.CalibratorsBasic.OpenPort((int)QUADETOR.Types.ECalibrators.MTspVSYM, cbMeatest.Text, Convert.ToInt16(cbPortSpeed.Text), cKalibrator.SelectedIndex, ipMeatest.Text)))
                if (AdvancedMessageBox.Show("Neni pripojen Kalibrator, chcete pokracovat?" , "Dotaz", MessageBoxButtons.OKCancel) == DialogResult.Cancel) return;
            // Tik and R1phase are read on the UI thread here so the worker does not touch the
            // controls; R1phase is true only for the second cPphase entry.
            Tik = Zapamatuj.ToFloat(tPIkrat.Text);
            R1phase = (cPphase.SelectedIndex == 1);
            CParaleTask ce = new CParaleTask(this, mPres, lbPres);
            pcalT = EcalT.Protokol; // nutne nastavit pred spustenim vlakna         
            lbPres.Items.Clear();
            mPres.Text = "";
            ce.Start(new System.ComponentModel.DoWorkEventHandler(calibration_DoWork), null);
        }

        /// <summary>
        /// Switches the address fields for the connection kind. Index 0 uses serial number and IP,
        /// index 1 uses the COM port only, and index 2 uses serial number and COM port with the
        /// speed box placed in front and the label changed to Speed.
        /// </summary>
        private void cPec_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cPec.SelectedIndex == 0)
            {
                tPsn.Enabled = true;
                tPip.Enabled = true;
                tPcom.Enabled = false;
                lPip.Text = "IP";
                tPspeed.SendToBack();
            }
            // The serial number is disabled here, so this mode addresses the unit by port alone.
            if (cPec.SelectedIndex == 1)
            {
                tPsn.Enabled = false;
                tPip.Enabled = false;
                tPcom.Enabled = true;
                lPip.Text = "IP";                
                tPspeed.SendToBack();
            }

            // lPip is relabelled because tPspeed is brought in front at the same place as the IP
            // field.
            if (cPec.SelectedIndex == 2)
            {
                tPsn.Enabled = true;
                tPip.Enabled = false;
                tPcom.Enabled = true;
                lPip.Text = "Speed";
                tPspeed.BringToFront();
            }
        }

    }
}
