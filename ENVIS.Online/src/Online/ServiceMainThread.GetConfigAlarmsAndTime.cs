/*
 * Answers client requests for a device's configuration, clock and alarms, and writes some
 * configurations back to the device. Each handler looks up the device manager by the header's
 * device id, reads or writes typed structures through it, and sends the result back with
 * queues.SerializeAndSend. Most readers put a fresh MsgBody on the request message itself, so the
 * reply keeps the request header. Readers try a structure once more if the first read returns
 * null. The configuration readers send nothing when the device is unknown, while the setters and
 * GetTime still reply with a service message. At startup, each loaded alarm is passed to Work on
 * its own background thread.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using System.Timers;
using System.Threading;

using QUADETOR.Remoting;
using QUADETOR.Remoting.Structures;
using System.Data;
using System.Data.SqlClient;

using DevExpress.Xpo;
using DevExpress.Xpo.DB;

using System.Messaging;
using System.Globalization;

using QUADETOR;
using QUADETOR.Lib.Mail;
using Resources;
using log4net;
using QUADETOR.Remoting.Message;
using QUADETOR.Communication;
using QUADETOR.Types;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures;
using QUADETOR.Structures.SML_M_N;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Structures.Novar;
using QUADETOR.Lib.DT;
using QUADETOR.Structures.Comar;
using QUADETOR.Structures.NRC;

namespace ENVIS.Online
{
    public partial class ServiceMainThread
    {
        /// <summary>
        /// Replies with the Novar configuration, the device identity and the device URL. The
        /// request body is replaced, so anything the client sent in it is not returned.
        /// </summary>
        private void GetNovarConfig(Msg Mes)
        {
            Msg novMsg = new Msg();
            novMsg.hd = Mes.hd;
            DeviceManager dev = null;

            // An unknown device id ends the request here, and no reply is sent.
            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev == null)
                return;

            NovConfig novConfig = dev.GetData<NovConfig>();
            SmpIdentify ident = dev.ident;

            // A null first read gets one more attempt. If that also fails, a null NovConfig is
            // sent rather than an error message.
            if (novConfig == null)
            {
                novConfig = dev.GetData<NovConfig>();
            }

            Mes.bd = new MsgBody();
            Mes.bd.NovConfig = novConfig;
            Mes.bd.SmpIdentify = ident;
            Mes.bd.DeviceUrl = dev.deviceUrl;

            queues.SerializeAndSend(Mes);
        }

        /// <summary>
        /// Builds the same reply shape as GetNovarConfig, but reads through dev.devOp.GetSmyData
        /// with the device URL and the wanted type. The cast uses as, so a result of any other type
        /// also becomes null.
        /// </summary>
        private void GetSmlmnConfig(Msg Mes)
        {
            Msg novMsg = new Msg();
            novMsg.hd = Mes.hd;
            DevList.GetSelectedDevice(Mes);
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev == null)
                return;
            SmlmnConfig smlConfig = dev.devOp.GetSmyData(dev.deviceUrl, typeof(SmlmnConfig)) as SmlmnConfig;
            SmpIdentify ident = dev.ident;

            // Retries once. The reply goes out even if the field is still null.
            if (smlConfig == null)
            {
                smlConfig = dev.devOp.GetSmyData(dev.deviceUrl, typeof(SmlmnConfig)) as SmlmnConfig;
            }

            Mes.bd = new MsgBody();
            Mes.bd.SmlmnConfig = smlConfig;
            Mes.bd.SmpIdentify = ident;
            Mes.bd.DeviceUrl = dev.deviceUrl;
            queues.SerializeAndSend(Mes);
        }

        /// <summary>
        /// Sends the SmyzConfig read from the device, with identity and URL, retrying once on a
        /// null read.
        /// </summary>
        private void GetSmyzInstallConfig(Msg Mes)
        {
            Msg novMsg = new Msg();
            novMsg.hd = Mes.hd;
            DevList.GetSelectedDevice(Mes);
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev == null)
                return;
            SmyzConfig smyzConfig = dev.GetData<SmyzConfig>();
            SmpIdentify ident = dev.ident;

            if (smyzConfig == null)
            {
                smyzConfig = dev.GetData<SmyzConfig>();
            }

            Mes.bd = new MsgBody();
            Mes.bd.SmyzConfig = smyzConfig;
            Mes.bd.SmpIdentify = ident;
            Mes.bd.DeviceUrl = dev.deviceUrl;
            queues.SerializeAndSend(Mes);

        }

        /// <summary>
        /// The Jaltaro tariff structure goes into its own SmyzJaltaroTarif field. The null handling
        /// is the same single retry as the other readers.
        /// </summary>
        private void GetSmyzJaltaroConfig(Msg Mes)
        {
            Msg novMsg = new Msg();
            novMsg.hd = Mes.hd;
            DevList.GetSelectedDevice(Mes);
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev == null)
                return;
            SmyzJaltaroTarif smyzConfig = dev.GetData<SmyzJaltaroTarif>();
            SmpIdentify ident = dev.ident;

            if (smyzConfig == null)
            {
                smyzConfig = dev.GetData<SmyzJaltaroTarif>();
            }

            Mes.bd = new MsgBody();
            Mes.bd.SmyzJaltaroTarif = smyzConfig;
            Mes.bd.SmpIdentify = ident;
            Mes.bd.DeviceUrl = dev.deviceUrl;
            queues.SerializeAndSend(Mes);

        }

        /// <summary>
        /// Sends the SmyzOutputConfig with identity and URL. A null result after the retry is sent
        /// as null.
        /// </summary>
        private void GetSmyzOutputConfig(Msg Mes)
        {
            Msg novMsg = new Msg();
            novMsg.hd = Mes.hd;
            DevList.GetSelectedDevice(Mes);
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev == null)
                return;
            SmyzOutputConfig smyzOutputConfig = dev.GetData<SmyzOutputConfig>();
            SmpIdentify ident = dev.ident;

            if (smyzOutputConfig == null)
            {
                smyzOutputConfig = dev.GetData<SmyzOutputConfig>();
            }

            Mes.bd = new MsgBody();
            Mes.bd.SmyzOutputConfig = smyzOutputConfig;
            Mes.bd.SmpIdentify = ident;
            Mes.bd.DeviceUrl = dev.deviceUrl;
            queues.SerializeAndSend(Mes);

        }

        /// <summary>
        /// Besides the status read from the device, attaches the device manager's notebookSMP
        /// object as it is now. Only the status read is retried, and the notebook may be null.
        /// </summary>
        private void GetSmyzArcConfig(Msg Mes)
        {
            Msg novMsg = new Msg();
            novMsg.hd = Mes.hd;
            DevList.GetSelectedDevice(Mes);
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev == null)
                return;
            SmyzStatus smyzStatus = dev.GetData<SmyzStatus>();
            SmpIdentify ident = dev.ident;
            SmpNotebook notebook = dev.notebookSMP;

            if (smyzStatus == null)
            {
                smyzStatus = dev.GetData<SmyzStatus>();
            }

            Mes.bd = new MsgBody();
            Mes.bd.SmyzStatus = smyzStatus;
            Mes.bd.SmpIdentify = ident;
            Mes.bd.SmpNotebook = notebook;
            Mes.bd.DeviceUrl = dev.deviceUrl;
            queues.SerializeAndSend(Mes);
        }

        /// <summary>
        /// The SMP configuration is sent twice, as QuadetorStructure and as SmpConfig, so a client can
        /// read either field.
        /// </summary>
        private void GetSmpConfig(Msg Mes)
        {
            Msg novMsg = new Msg();
            novMsg.hd = Mes.hd;
            DevList.GetSelectedDevice(Mes);
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev == null) return;

            // Both structures are read up front. The identity and URL come from the device
            // manager's fields, not from a device read.
            SmpConfig     smpConfig     = dev.GetData<SmpConfig>();
            SmpModemInitString smpModemInitString = dev.GetData<SmpModemInitString>();
            SmpIdentify   smpIdentify   = dev.ident;
            DeviceUrl     devIeviceUrl  = dev.deviceUrl;

            if (smpConfig == null)
            {
                smpConfig = dev.GetData<SmpConfig>();
            }
            if(smpConfig!=null)
                         
            if (smpModemInitString == null)
            {
                smpModemInitString = dev.GetData<SmpModemInitString>();
            }
            
            Mes.bd = new MsgBody();
            Mes.bd.QuadetorStructure = smpConfig;
            // The list always has exactly one element, the modem init string, even when that
            // element is null.
            Mes.bd.ListQuadetorStructure = new List<QuadetorStructure>(){smpModemInitString};
            Mes.bd.SmpConfig = smpConfig;
            Mes.bd.SmpIdentify = smpIdentify;
            Mes.bd.DeviceUrl = devIeviceUrl;
            queues.SerializeAndSend(Mes);
        }

        /// <summary>
        /// Returns whichever structure types the client lists in Mes.bd.ListQuadetorStructure, read
        /// fresh from the device, in the same order.
        /// </summary>
        public void GetConfig(Msg Mes){

            // The reply is a separate message that shares the request header. The request body,
            // which names the wanted types, is left unchanged.
            Msg _msg = new Msg(){hd=Mes.hd};
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device); 
            if (dev == null)
                return;
            if (Mes == null)
                return;
            if (Mes.bd == null)
                return;
            if (Mes.bd.ListQuadetorStructure == null)
                return;
            _msg.bd = new MsgBody();
            _msg.bd.ListQuadetorStructure = new List<QuadetorStructure>();
            // Each request element is used only for its runtime type. For example, a list holding
            // an SmpConfig and an SmpInstallConfig causes two reads, one per type, and the reply
            // list keeps that order. An empty request list produces a reply with an empty list.
            foreach(QuadetorStructure _temp in Mes.bd.ListQuadetorStructure)
            {
                QuadetorStructure structure = dev.GetData(_temp.GetType());
                // One failed read aborts the whole request. No partial list is sent, and no reply
                // goes out at all.
                if(structure==null)
                {
                    _msg.bd.ListQuadetorStructure = null;
                    return;
                }
                _msg.bd.ListQuadetorStructure.Add(structure);
            }
            
            // Identity and URL are added only after every requested structure was read.
            _msg.bd.DeviceUrl = dev.deviceUrl;
            _msg.bd.SmpIdentify = dev.ident;
            queues.SerializeAndSend(_msg);
        }

        /// <summary>
        /// Replies with the archive configuration in QuadetorStructure and, in the list, the
        /// notebook at index 0 and the install configuration at index 1.
        /// </summary>
        private void GetSmpArcConfig(Msg Mes)
        {
            Msg novMsg = new Msg();
            novMsg.hd = Mes.hd;
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev == null)
                return;

            SmpArcConfig smpArcConfig = dev.GetData<SmpArcConfig>();
            SmpInstallConfig smpInstallConfig = dev.GetData<SmpInstallConfig>();
            SmpIdentify ident = dev.ident;
            SmpNotebook notebook = dev.notebookSMP;

            // Only the archive configuration is retried. The install configuration and the
            // notebook get a single read each.
            if (smpArcConfig == null)
            {
                smpArcConfig = dev.GetData<SmpArcConfig>();
             }
            // The three parts are sent as a set. If any one is missing, all three are nulled, so
            // the client gets a null QuadetorStructure and a list of two nulls rather than a
            // partial set.
            if ((smpArcConfig == null) || (smpInstallConfig == null) || (notebook == null)) {
                smpInstallConfig = null;
                smpArcConfig = null;
                notebook = null;

            }
            Mes.bd = new MsgBody();
            Mes.bd.QuadetorStructure = smpArcConfig;
            Mes.bd.ListQuadetorStructure = new List<QuadetorStructure>(){notebook, smpInstallConfig };
            Mes.bd.DeviceUrl = dev.deviceUrl;
            Mes.bd.SmpIdentify = ident;
            queues.SerializeAndSend(Mes);
        }

        /// <summary>
        /// Sends the install configuration in the generic QuadetorStructure field, with identity
        /// and URL, retrying once on a null read.
        /// </summary>
        private void GetSmpInstallConfig(Msg Mes)
        {
            Msg novMsg = new Msg();
            novMsg.hd = Mes.hd;
            DevList.GetSelectedDevice(Mes);
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev == null)
                return;
            SmpInstallConfig smpInstallConfig = dev.GetData<SmpInstallConfig>();
            SmpIdentify ident = dev.ident;

            if (smpInstallConfig == null)
            {
                smpInstallConfig = dev.GetData<SmpInstallConfig>();
            }
      
            Mes.bd = new MsgBody();
            Mes.bd.QuadetorStructure = smpInstallConfig;
            Mes.bd.SmpIdentify = ident;
            Mes.bd.DeviceUrl = dev.deviceUrl;
            queues.SerializeAndSend(Mes);

        }

        /// <summary>
        /// Sends the power-quality settings in QuadetorStructure, with one retry on a null read.
        /// </summary>
        private void GetSmpPqSettings(Msg Mes)
        {
            Msg novMsg = new Msg();
            novMsg.hd = Mes.hd;
            DevList.GetSelectedDevice(Mes);
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev == null)
                return;
            SmpPqSettings smpPqSettings = dev.GetData<SmpPqSettings>();
            SmpIdentify ident = dev.ident;

            if (smpPqSettings == null)
            {
                smpPqSettings = dev.GetData<SmpPqSettings>();
            }

            Mes.bd = new MsgBody();
            Mes.bd.QuadetorStructure = smpPqSettings;
            Mes.bd.SmpIdentify = ident;
            Mes.bd.DeviceUrl = dev.deviceUrl;
            queues.SerializeAndSend(Mes);

        }

        /// <summary>
        /// Puts the electricity meter configuration in QuadetorStructure. The list holds SmpConfig
        /// at index 0 and the modem init string at index 1.
        /// </summary>
        private void GetSmpJaltaroConfig(Msg Mes)
        {
            DevList.GetSelectedDevice(Mes);
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev == null) return;

            SmpConfig smpConfig = dev.GetData<SmpConfig>();
            SmpElectricityMeterConfig smpJaltaroConfig = dev.GetData<SmpElectricityMeterConfig>();
            // The init string has no retry, so it may reach the client as a null list element.
            SmpModemInitString  smpInitString = dev.GetData<SmpModemInitString>();
            SmpIdentify ident = dev.ident;

            if(smpConfig==null)
            {
                smpConfig = dev.GetData<SmpConfig>();
            }

            if (smpJaltaroConfig == null)
            {
                smpJaltaroConfig = dev.GetData<SmpElectricityMeterConfig>();
            }

            Mes.bd = new MsgBody();
            Mes.bd.QuadetorStructure = smpJaltaroConfig;
            Mes.bd.ListQuadetorStructure = new List<QuadetorStructure>(){smpConfig, smpInitString};
            Mes.bd.SmpIdentify = ident;
            Mes.bd.DeviceUrl = dev.deviceUrl;
            queues.SerializeAndSend(Mes);

        }

        /// <summary>
        /// Sends the output configuration in QuadetorStructure and the install configuration as the
        /// single list element. Only the output configuration is retried.
        /// </summary>
        private void GetSmpOutputConfig(Msg Mes)
        {
            Msg novMsg = new Msg();
            novMsg.hd = Mes.hd;
            DevList.GetSelectedDevice(Mes);
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev == null)
                return;
            SmpOutputConfig smpOutputConfig = dev.GetData<SmpOutputConfig>();
            SmpInstallConfig smpInstallConfig = dev.GetData<SmpInstallConfig>();
            SmpIdentify ident = dev.ident;

            if (smpOutputConfig == null)
            {
                smpOutputConfig = dev.GetData<SmpOutputConfig>();
            }

            Mes.bd = new MsgBody();
            Mes.bd.QuadetorStructure = smpOutputConfig;
            Mes.bd.ListQuadetorStructure = new List<QuadetorStructure>() { smpInstallConfig};
            Mes.bd.SmpIdentify = ident;
            Mes.bd.DeviceUrl = dev.deviceUrl;
            queues.SerializeAndSend(Mes);

        }

        /// <summary>
        /// Builds exactly the same reply as GetSmpOutputConfig: output configuration in
        /// QuadetorStructure and the install configuration in a one-element list.
        /// </summary>
        private void GetSmpMSConfig(Msg Mes)
        {
            Msg novMsg = new Msg();
            novMsg.hd = Mes.hd;
            DevList.GetSelectedDevice(Mes);
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev == null)
                return;
            SmpOutputConfig smpOutputConfig = dev.GetData<SmpOutputConfig>();
            SmpInstallConfig smpInstallConfig = dev.GetData<SmpInstallConfig>();
            SmpIdentify ident = dev.ident;

            if (smpOutputConfig == null)
            {
                smpOutputConfig = dev.GetData<SmpOutputConfig>();
            }

            Mes.bd = new MsgBody();
            Mes.bd.QuadetorStructure = smpOutputConfig;
            Mes.bd.ListQuadetorStructure = new List<QuadetorStructure>() { smpInstallConfig };
            Mes.bd.SmpIdentify = ident;
            Mes.bd.DeviceUrl = dev.deviceUrl;
            queues.SerializeAndSend(Mes);
        }

        /// <summary>
        /// The NRC configuration goes into the generic QuadetorStructure field rather than a
        /// dedicated one, with one retry on a null read.
        /// </summary>
        private void GetNrcConfig(Msg Mes)
        {
            Msg novMsg = new Msg();
            novMsg.hd = Mes.hd;
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev == null)
                return;

            NRCconfig novConfig = dev.GetData<NRCconfig>();
            SmpIdentify ident = dev.ident;

            if (novConfig == null)
            {
                novConfig = dev.GetData<NRCconfig>();
            }

            Mes.bd = new MsgBody();
            Mes.bd.QuadetorStructure = novConfig;
            Mes.bd.SmpIdentify = ident;
            Mes.bd.DeviceUrl = dev.deviceUrl;

            queues.SerializeAndSend(Mes);
        }

        /// <summary>
        /// Writes the NRCconfig from the request body to the device and always replies. Unknown
        /// device, missing body, missing config and a false return from SetData all produce the
        /// same error message.
        /// </summary>
        private void SetNrcConfig(Msg Mes)
        {
            bool writeResult = false;
            DeviceManager dev = null;
            
            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev != null)
            {
                if (Mes.bd != null && Mes.bd.NRCconfig!=null)
                {
                    writeResult = dev.SetData(Mes.bd.NRCconfig);
                }
            }

            // The incoming body is replaced before replying, so the written configuration is not
            // sent back, only the service message.
            Mes.bd = new MsgBody();
            if (writeResult == true)
            {
                Mes.bd.ServiceMessage = GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice;
                // Only a successful write triggers DevList.Reidentify for the device, and this
                // happens before the reply is queued.
                DevList.Reidentify(Mes.hd.Device);
            }
            else
                Mes.bd.ServiceMessage = GlobalTR.ErrorWhileSettingTheDevice;

            queues.SerializeAndSend(Mes);
        }
        /// <summary>
        /// Sends the SMC configuration in its dedicated SMCconfig field, with identity and URL,
        /// retrying once on a null read.
        /// </summary>
        private void GetSmdConfig(Msg Mes)
        {
            Msg novMsg = new Msg();
            novMsg.hd = Mes.hd;
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev == null)
                return;

            SMCconfig novConfig = dev.GetData<SMCconfig>();
            SmpIdentify ident = dev.ident;

            if (novConfig == null)
            {
                novConfig = dev.GetData<SMCconfig>();
            }

            Mes.bd = new MsgBody();
            Mes.bd.SMCconfig = novConfig;
            Mes.bd.SmpIdentify = ident;
            Mes.bd.DeviceUrl = dev.deviceUrl;

            queues.SerializeAndSend(Mes);
        }

        /// <summary>
        /// Sends the SMC output configuration in the SMCoutput field, with one retry on a null
        /// read.
        /// </summary>
        private void GetSmdOutputConfig(Msg Mes)
        {
            Msg novMsg = new Msg();
            novMsg.hd = Mes.hd;
            DevList.GetSelectedDevice(Mes);
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev == null)
                return;
            SMCoutput smyOutputConfig = dev.GetData<SMCoutput>();
            SmpIdentify ident = dev.ident;

            if (smyOutputConfig == null)
            {
                smyOutputConfig = dev.GetData<SMCoutput>();
            }

            Mes.bd = new MsgBody();
            Mes.bd.SMCoutput = smyOutputConfig;
            Mes.bd.SmpIdentify = ident;
            Mes.bd.DeviceUrl = dev.deviceUrl;
            queues.SerializeAndSend(Mes);
        }


        /// <summary>
        /// Same write-and-report flow as SetNrcConfig, applied to Mes.bd.SMCconfig. It reidentifies
        /// the device only on success.
        /// </summary>
        private void SetSmdConfig(Msg Mes)
        {
            bool writeResult = false;
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev != null)
            {
                if (Mes.bd != null && Mes.bd.SMCconfig != null)
                {
                    writeResult = dev.SetData(Mes.bd.SMCconfig);
                }
            }

            Mes.bd = new MsgBody();
            if (writeResult == true)
            {
                Mes.bd.ServiceMessage = GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice;
                DevList.Reidentify(Mes.hd.Device);
            }
            else
                Mes.bd.ServiceMessage = GlobalTR.ErrorWhileSettingTheDevice;

            queues.SerializeAndSend(Mes);
        }

        /// <summary>
        /// Same write-and-report flow as SetNrcConfig, applied to Mes.bd.SMCoutput.
        /// </summary>
        private void SetSmdOutputConfig(Msg Mes)
        {
            bool writeResult = false;
            DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            if (dev != null)
            {
                if (Mes.bd != null && Mes.bd.SMCoutput != null)
                {
                    writeResult = dev.SetData(Mes.bd.SMCoutput);
                }
            }

            Mes.bd = new MsgBody();
            if (writeResult == true)
            {
                Mes.bd.ServiceMessage = GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice;
                DevList.Reidentify(Mes.hd.Device);
            }
            else
                Mes.bd.ServiceMessage = GlobalTR.ErrorWhileSettingTheDevice;

            queues.SerializeAndSend(Mes);
        }

        /// <summary>
        /// Replays every alarm known to AlrmList as an "ALARMS_LOADED" request through Work, one
        /// thread per alarm.
        /// </summary>
        public void StartAlarmLoops()
        {
            
            List<AlarmsStruct> AlarmsOnOnline = AlrmList.GetAllAlarms();

            if (AlarmsOnOnline != null && AlarmsOnOnline.Count>0)
            {
                foreach (AlarmsStruct Alrm in AlarmsOnOnline)
                {
                    Msg Mes = new Msg();
                    { 
                        Mes.bd = new MsgBody();
                        Mes.hd = new MsgHead();
                        Mes.hd.Req = "ALARMS_LOADED";
                        // The alarm's device URL string is mapped to a device id. A result of 0
                        // makes the check below skip that alarm.
                        Mes.hd.Device = DevList.GetDevID(Alrm.DevUrl.UrlString);

                    }

                    if (Mes.hd.Device != 0)
                    {
                        Mes.bd.AlarmsStruct = Alrm;
                        // Mes is declared inside the loop, so each lambda captures its own
                        // message. The threads are background threads, so they do not keep the
                        // process alive when it shuts down.
                        Thread thr = new Thread(() => { Work(Mes); });
                        thr.IsBackground = true;
                        thr.Start();
                    }
                }

                // The logged count is the number of alarms returned, including any skipped because
                // their device id was 0.
                ServiceLog.Info(AlarmsOnOnline.Count + " alarms loaded");

            }
        }




        /// <summary>
        /// FormD decomposition splits an accented letter into its base letter plus combining marks.
        /// Dropping the non-spacing marks leaves the base letter: "é" becomes "e" followed by
        /// U+0301, and only "e" is kept. Other characters stay in their decomposed form, and s must
        /// not be null.
        /// </summary>
        public static string RemoveDiacritics(string s)
        {
            string normalizedString = s.Normalize(NormalizationForm.FormD);
            StringBuilder stringBuilder = new StringBuilder();

            for (int i = 0; i < normalizedString.Length; i++)
            {
                char c = normalizedString[i];
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    stringBuilder.Append(c);
            }
            return stringBuilder.ToString();
        }

        public void Alarms_GetStats(Msg Mes)
        {
            try
            {
                // The alarm found for the request is placed in the existing body and sent back.
                // Any exception, including a null body, is logged and no reply is sent.
                Mes.bd.AlarmsStruct = AlrmList.GetAlarm(Mes);
                queues.SerializeAndSend(Mes);
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
        }

        private void Alarms_DisableALL(Msg Mes)
        {
            // Delegates entirely to AlrmList. No reply is sent from here.
            AlrmList.DisableAll(Mes);
        }
        private void Alarms_Disable(Msg Mes)
        {
            // Delegates to AlrmList for the single alarm the message identifies. No reply is sent
            // from here.
            AlrmList.Disable(Mes);
        }

        //DeviceTesting
        private DeviceStatus SetDevStatusTesting(Msg Mes)
        {
            // Stores the setting carried by the message, then reads it back, so the caller gets
            // the state after the change. Returns null when device testing is not set up.
            if (DevStatusTesting != null)
            {
                DevStatusTesting.SetSetting(Mes);
                return DevStatusTesting.GetSetting(Mes);   
            }
            return null;
        }

        private DeviceStatus GetDevStatusTesting(Msg Mes)
        {
            // Reads the current testing state for the message's device without changing it, or
            // returns null without a testing instance.
            if (DevStatusTesting != null)
                return DevStatusTesting.GetSetting(Mes);
            return null;
        }

        public String GetDevicesStatusStringForMail()
        {
            // Returns the HTML status summary produced by DevStatusTesting.
            return DevStatusTesting.GetDevicesStatusHTMLStringForMail();
        }
        //DeviceTesting END

        public void GetTime(Msg Mes)
        {
            // Replies with the device's RTC time, its time zone and summer-time settings, and the
            // connected device types.
            SmpRTCTime      smpRTCTime = null;
            SmpConfig       smpConfig = null;
            CIdentification cIdentification = new CIdentification();
            QUADETOR.Lib.DeviceManager dev = null;

            dev = DevList.GetDevMgr(Mes.hd.Device);
            // Unlike the configuration readers, an unknown device still gets a reply, carrying a
            // failure message.
            if (dev == null)
            {
                Mes.bd = new MsgBody() { ServiceMessage = GlobalTR.FailedToGetTimeFromDevice };
                queues.SerializeAndSend(Mes);
                return;
            }
            // An empty list of connected device types is sent as null rather than as an empty
            // list.
            cIdentification.deviceTypes = dev.DeviceConnected.deviceTypes.Count==0?null:dev.DeviceConnected.deviceTypes;
            smpRTCTime = dev.GetData<SmpRTCTime>();
            // Devices without uni read SmpConfig directly. With uni, a new SmpConfig is built from
            // the "General" configuration, and only TimeZone and SummerTime are filled in.
            if (dev.uni == null)
            {
                smpConfig = dev.GetData<SmpConfig>();
            }
            else
            {
                smpConfig = new SmpConfig();
                int iC = dev.uni.GetConfIC("General");
                smpConfig.TimeZone = dev.uni.GetValue<byte>(iC, "TimeZone", 12);
                smpConfig.SummerTime = dev.uni.GetValue<byte>(iC, "SummerTime", 0);
            }

            // Either time structure may be null here. It is sent as is, with no retry or error
            // message.
            Mes.bd = new MsgBody() { SmpConfig = smpConfig, SmpRTCTime = smpRTCTime,  CIdentification = cIdentification };


            queues.SerializeAndSend(Mes);

            return;
        }

        
        /// <summary>
        /// Sets the device clock and replies with a service message that starts with the AdjustTime
        /// label and ends with the outcome. The uni, electricity meter and SMP cases each use their
        /// own protocol.
        /// </summary>
        public void AdjustTime(Msg Mes)
        {
            QUADETOR.Lib.DeviceManager dev = null;
    
            Mes.bd.ServiceMessage = string.Format("{0}: ", GlobalTR.AdjustTime);


            dev = DevList.GetDevMgr(Mes.hd.Device);

            // An unknown device ends here without a reply.
            if (dev == null)
                return;
            if(dev.uni!=null)
            {
                Mes.bd = new MsgBody();

                // time1 is taken just before the clock read, so the later difference measures how
                // long that read took. A retry resets it.
                DateTime time1 = DateTime.Now;
                SmpRTCTime _time = dev.GetData<SmpRTCTime>();
                if (_time == null)
                {
                    time1 = DateTime.Now;
                    _time = dev.GetData<SmpRTCTime>();
                };
                if (_time == null)
                {
                    Mes.bd.ServiceMessage += GlobalTR.Error;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                // Example: a read taking 300 ms gives Milliseconds 300, so 150 ms are added to the
                // current UTC time. Only the Milliseconds component of the span is used.
                TimeSpan timeDifference = DateTime.Now - time1;
                AdjustTimeUNI at = new AdjustTimeUNI();
                at.timeUTC = DateTime.UtcNow.AddMilliseconds(timeDifference.Milliseconds/2);
                // The outcome of SetData decides between the Error and Full suffixes. The clock
                // value read above is used only for timing.
                if (!dev.SetData(at))
                {
                    Mes.bd.ServiceMessage += GlobalTR.Error;
                    queues.SerializeAndSend(Mes);
                    return;
                }

                Mes.bd.ServiceMessage += GlobalTR.Full;
                queues.SerializeAndSend(Mes);
            }
            else
            {
                #region SMY

                // Electricity meters report their result through SmyAdjustTime. Once the reply is
                // sent, the SMP section below is skipped.
                if (dev.DeviceConnected.isDeviceType(EDeviceType.ElectricityMeter))
                {
                    SmyAdjustTime adjTime = dev.GetData<SmyAdjustTime>();
                    Mes.bd = new MsgBody();

                    if (adjTime == null)
                    {
                        Mes.bd.ServiceMessage = GlobalTR.FailedToAdjustTime;
                        queues.SerializeAndSend(Mes);
                        return;
                    }

                    Mes.bd.ServiceMessage = string.Format("{0}: ", GlobalTR.AdjustTime);
                    // Each of the five known results maps to one translated suffix. Any other
                    // value adds GlobalTR.None.
                    switch (adjTime.Result)
                    {
                        case SmyAdjustTime.EResult.Error:
                            Mes.bd.ServiceMessage += GlobalTR.Error;
                            break;
                        case SmyAdjustTime.EResult.Partial:
                            Mes.bd.ServiceMessage += GlobalTR.Partial;
                            break;
                        case SmyAdjustTime.EResult.Full:
                            Mes.bd.ServiceMessage += GlobalTR.Full;
                            break;
                        case SmyAdjustTime.EResult.ShortRecordLength:
                            Mes.bd.ServiceMessage += GlobalTR.ShortRecordPeriod;
                            break;
                        case SmyAdjustTime.EResult.BadTimeSinchronizationConfig:
                            Mes.bd.ServiceMessage += GlobalTR.SynchronizationIsDisabled;
                            break;
                        default:
                            Mes.bd.ServiceMessage += GlobalTR.None;
                            break;
                    }
                    queues.SerializeAndSend(Mes);
                    return;
                }

                #endregion
                #region SMP

                SmpAdjustTime adjTime2;
                // Devices whose reported SoftwareVersion is 19166 or higher are asked for
                // SmpAdjustTime2, others for SmpAdjustTime. Both are handled through the
                // SmpAdjustTime variable and its EResult values.
                if (dev.ident.SoftwareVersion >= 19166)
                {
                    adjTime2 = dev.GetData<SmpAdjustTime2>();
                }
                else
                {
                    adjTime2 = dev.GetData<SmpAdjustTime>();
                }
                Mes.bd = new MsgBody();

                // A null result replaces the whole message with FailedToAdjustTime instead of a
                // prefixed result.
                if (adjTime2 != null)
                {
                    Mes.bd.ServiceMessage = string.Format("{0}: ", GlobalTR.AdjustTime);
                    switch (adjTime2.Result)
                    {
                        case SmpAdjustTime.EResult.Error:
                            Mes.bd.ServiceMessage += GlobalTR.Error;
                            break;
                        case SmpAdjustTime.EResult.Partial:
                            Mes.bd.ServiceMessage += GlobalTR.Partial;
                            break;
                        case SmpAdjustTime.EResult.Full:
                            Mes.bd.ServiceMessage += GlobalTR.Full;
                            break;
                        case SmpAdjustTime.EResult.ShortRecordLength:
                            Mes.bd.ServiceMessage += GlobalTR.ShortRecordPeriod;
                            break;
                        case SmpAdjustTime.EResult.BadTimeSinchronizationConfig:
                            Mes.bd.ServiceMessage += GlobalTR.SynchronizationIsDisabled;
                            break;
                        default:
                            Mes.bd.ServiceMessage += GlobalTR.None;
                            break;
                    }
                }
                else
                {
                    Mes.bd.ServiceMessage = GlobalTR.FailedToAdjustTime;

                }
                queues.SerializeAndSend(Mes);
                #endregion
            }
        }
    }
}
