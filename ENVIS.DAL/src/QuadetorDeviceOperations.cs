/*
 * Carries requests between the application and metering devices. Each call gets an AbstractChannel
 * for a DeviceUrl, locks that channel object, opens the channel if needed, writes one request,
 * then reads and checks the reply. Reads and writes are routed to one of several protocols: long
 * SMP messages with optional encryption, short SMY messages, M-Bus short frames, Modbus with RTU
 * or TCP framing, and a text identify request for ZPA devices. For the long and short protocols,
 * the requested structure type picks the request builder, and the reply payload is parsed into a
 * new structure or into the caller's input object. Most failures are caught and logged, so callers
 * get null or false, with device error codes in Err and passed to the static ShowMessageErrCode
 * callback.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using ENVIS.Model;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.ESmodule;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Types;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace ENVIS.DAL
{
    /// <summary>
    /// Instance state is limited to Err, ComControl, the logger and the ConnectionProblem handlers.
    /// Channels are not stored here. Most methods get them from CommunicationChannelFactory by
    /// DeviceUrl, and others receive them from a DeviceManager or DownloadRequest. Err is written
    /// by SMP reads, SMP writes and SMP resets alike. After overlapping calls on one instance it
    /// holds whichever code was stored last.
    /// </summary>
    public class QuadetorDeviceOperations : IQuadetorDeviceOperations
    {
        static readonly private object padlock_TT = new object();
        private ILog log = LogManager.GetLogger(typeof(QuadetorDeviceOperations));
        /// <summary>
        /// Static, so one callback serves every instance. It receives an error type, which is the
        /// message type minus 128, or the raw type together with code 200 when parsing fails. It
        /// also receives the code from byte 4 and a third argument that is the EncryptionManager's
        /// uidt, null, or an exception message. Only _GetSmpData uses the return value: true marks
        /// DeviceManager.ComResult as handled for error and encryption replies.
        /// </summary>
        public static QUADETOR.Types.Delegates.DelegateShowMessageErrCode ShowMessageErrCode;

        #region IDeviceOperations Members

        /// <summary>
        /// Raised when a channel cannot be opened in _GetSmpData, GetZPAData, GetMbusStructure and
        /// the four Modbus read and write methods. Send, Read, the SMY methods, SetSmpData, the
        /// archive readers and the reset methods do not raise it. They just return null or false.
        /// </summary>
        public event EventHandler<EventArgs> ConnectionProblem;
        /// <summary>
        /// Handlers run synchronously on the calling thread, and in every caller here that thread
        /// still holds the lock on the channel that failed to open.
        /// </summary>
        public virtual void OnConnectionProblem()
        {
            if (ConnectionProblem != null)
            {
                ConnectionProblem(this, new EventArgs());
            }
        }

        /// <summary>
        /// Holds the code from byte 4 of the last device error reply seen by an SMP read, SMP write
        /// or SMP reset, with 0 meaning none. Those three methods reset it to 0 before they
        /// evaluate a reply. _GetSmpData uses code 8 to choose its permission log message. The SMY,
        /// M-Bus, ZPA and Modbus paths never touch it.
        /// </summary>
        public int Err { get; set; } = 0;

        /// <summary>
        /// Writes an already built message as it is. No encryption is applied and no reply is read.
        /// false means the channel could not be opened or the channel's write reported failure.
        /// </summary>
        public bool Send(DeviceUrl deviceUrl, MessageQuadetorLong msg)
        {
            QUADETOR.Communication.AbstractChannel channelComm = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            // All traffic on a channel is done under a lock on that channel object, so one request
            // and its reply are not mixed with another thread's exchange.
            lock (channelComm)
            {
                if (isComOpen(channelComm))
                    return channelComm.write(deviceUrl, msg);
                else
                    return false;
            }
        }
        /// <summary>
        /// Sends a text as raw bytes, one byte per character; for example "AT\r" becomes 0x41 0x54
        /// 0x0D. SendAT uses it to send modem commands before reading the answer with Read.
        /// </summary>
        public bool Send(DeviceUrl deviceUrl, string text)
        {
            QUADETOR.Communication.AbstractChannel channelComm = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            // Each character is cast straight to a byte, so only its low 8 bits are sent.
            // Characters above 0xFF change.
            byte[] b = new byte[text.Length];
            for (int k = 0; k < b.Length; k++)
                b[k] = (byte)(text[k]);
            lock (channelComm)
            {
                if (isComOpen(channelComm))
                    return channelComm.write(deviceUrl, new MessageQuadetorLong(b));
                else
                    return false;
            }
        }
        /// <summary>
        /// Returns whatever readAllData gives for the url, passing WaitForData through. Elsewhere
        /// in this class readAllData is called with false to discard pending input and with true to
        /// collect a reply. null also means the channel could not be opened.
        /// </summary>
        public ByteArray Read(DeviceUrl deviceUrl, bool WaitForData)
        {
            QUADETOR.Communication.AbstractChannel channelComm = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            lock (channelComm)
            {
                if (isComOpen(channelComm))
                    return channelComm.readAllData(deviceUrl, WaitForData);
                else
                    return null;
            }
        }


        /// <summary>
        /// Stores the url's connection and byte timeouts and the EncryptionManager on the channel,
        /// then opens it. The open result is not returned. A failure is only logged by isComOpen,
        /// and later calls that go through isComOpen try to open the channel again.
        /// </summary>
        public void Connect(DeviceUrl deviceUrl, EncryptionManager encryptM)
        {
            QUADETOR.Communication.AbstractChannel channelComm = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            lock (channelComm)
            {
                // These values are set before isComOpen, which passes cm.encryptM to open, so the
                // very first open already uses this EncryptionManager.
                channelComm.Timeout_Connection = deviceUrl.TimeOut_Connection;
                channelComm.Timeout_Byte = deviceUrl.TimeOut_Byte;
                channelComm.encryptM = encryptM;
                this.isComOpen(channelComm);
            }
        }

        /// <summary>
        /// Closes the channel with the EncryptionManager stored on it by Connect. Any exception,
        /// including one from the factory lookup, is swallowed, so Disconnect never reports a
        /// failure to its caller.
        /// </summary>
        public void Disconnect(DeviceUrl deviceUrl)
        {
            try
            {
                QUADETOR.Communication.AbstractChannel channelComm = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
                lock (channelComm)
                {
                    channelComm.close(channelComm.encryptM);
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// A channel that is not open is closed first and given 200 ms before reopening, so a
        /// half-open port or socket is released. Close errors are ignored, and open errors are
        /// logged and give false.
        /// </summary>
        public bool isComOpen(QUADETOR.Communication.AbstractChannel cm)
        {
            // A C# lock is re-entrant for the thread that holds it, and every method in this class
            // calls isComOpen while already holding the same channel lock, so this nested lock
            // does not block them.
            lock (cm)
            {
                if (!cm.isOpen)
                {
                    try
                    {
                        cm.close(cm.encryptM);
                        Thread.Sleep(200);
                    }
                    catch (Exception) { }
                    try
                    {
                        cm.open(cm.encryptM);
                        return true;
                    }
                    catch (Exception e)
                    {
                        log.Error("Communication channel is closed.", e);
                        return false;
                    }
                }
            }
            // A channel that already reports isOpen gives true at once, and no test message is
            // sent to check the link.
            return true;
        }

        /// <summary>
        /// Passed to communicate by _GetSmpData and by every SMY exchange. SetSmpData and resetSmp
        /// pass null instead, and getSmpArchive uses the DownloadRequest's own cmControl.
        /// </summary>
        public CommunicationControl ComControl { get; set; }

        /// <summary>
        /// Shortcut for a request that needs no input data.
        /// </summary>
        public T GetData<T>(DeviceManager devM)
        {
            return GetData<T>(devM, null);
        }
        /// <summary>
        /// The result is cast through object so that any T can be named. A null result stays null
        /// for a reference type T, and a non-null result of an unrelated type throws
        /// InvalidCastException.
        /// </summary>
        public T GetData<T>(DeviceManager devM, Object InputData)
        {
            return (T)(Object)GetData(devM, typeof(T), InputData);
        }


        /// <summary>
        /// Routes a read by the connected device's type, testing Smp, Smy, MBUS and IWMbsTcp in
        /// that order, and the first match wins. Any other type returns null without contacting the
        /// device. Only the SMP route receives devM and its EncryptionManager, so ComResult and
        /// maxMessageSizeGet are updated only there.
        /// </summary>
        public QuadetorStructure GetData(DeviceManager devM, System.Type t, object InputData)
        {
            QUADETOR.Structures.QuadetorStructure st = null;
            if (devM.DeviceConnected.isDeviceType(QUADETOR.Lib.EDeviceType.Smp))
                st = _GetSmpData(devM.deviceUrl, devM.cm, devM.deviceUrl.deviceAddress, t, InputData, devM.encryptM, devM);
            else if (devM.DeviceConnected.isDeviceType(QUADETOR.Lib.EDeviceType.Smy))
                st = _GetSmyData(devM.cm, devM.deviceUrl.deviceAddress, t, InputData);
            else if (devM.DeviceConnected.isDeviceType(QUADETOR.Lib.EDeviceType.MBUS))
                st = GetMbusStructure(devM.deviceUrl, devM.cm, devM.deviceUrl.deviceAddress, t, InputData);
            else if (devM.DeviceConnected.isDeviceType(QUADETOR.Lib.EDeviceType.IWMbsTcp))
            {
                // For IWMbsTcp, connect if needed, then identify again. Once the real device type
                // is known, the call repeats with it. If the device still reports IWMbsTcp, null
                // is returned instead of recursing again.
                if (devM.ConnectedState == DeviceManager.EConnectionState.Disconect)
                {
                    // A failed connect ends the call with null, and IdentifyDevice is not
                    // attempted.
                    if (devM.Connect(false, false) == false)
                        return st;
                }
                devM.IdentifyDevice(false, false);
                if (devM.DeviceConnected.isDeviceType(QUADETOR.Lib.EDeviceType.IWMbsTcp) == false)
                {
                    // The recursive call reads devM.DeviceConnected again, so it goes down the
                    // Smp, Smy or MBUS branch for the newly identified type, or returns null for
                    // any other type.
                    st = GetData(devM, t, InputData);
                }
            }
            return st;
        }
        /// <summary>
        /// Routes a write by device type in the same order as GetData. MBUS devices have no write
        /// branch and get false. The SMY route takes neither the pin nor the encryption settings.
        /// </summary>
        public bool SetData(DeviceManager devM, object InputData, ulong pin)
        {
            bool res = false;
            // devM is handed on so that SetSmpData can track the largest outgoing message in
            // maxMessageSizeSet.
            if (devM.DeviceConnected.isDeviceType(EDeviceType.Smp))
                res = SetSmpData(devM.deviceUrl, InputData, pin, devM.encryptM, devM);
            else if (devM.DeviceConnected.isDeviceType(EDeviceType.Smy))
                res = SetSmyData(devM.deviceUrl, InputData);
            else if (devM.DeviceConnected.isDeviceType(EDeviceType.IWMbsTcp))
            {
                // The same connect, identify and retry pattern as GetData; false if the type stays
                // IWMbsTcp.
                if (devM.ConnectedState == DeviceManager.EConnectionState.Disconect)
                {
                    if (devM.Connect(false, false) == false)
                        return res;
                }
                devM.IdentifyDevice(false, false);
                if (devM.DeviceConnected.isDeviceType(EDeviceType.IWMbsTcp) == false)
                {
                    // As in GetData, the retry sees the identified type, so a device identified as
                    // Smp or Smy is written through that route, and anything else gives false.
                    res = SetData(devM, InputData, pin);
                }
            }
            return res;
        }
        /// <summary>
        /// Sends a reset or erase command routed by device type. The Smp route takes the pin and
        /// the encryption settings, the Smy route takes neither, and device types other than these
        /// three return false.
        /// </summary>
        public bool ResetCmd(QUADETOR.Lib.DeviceManager devM, QUADETOR.Structures.SMP.SmpDevice.SmpResetCodes resetCMD, uint pin)
        {
            bool res = false;
            if (devM.DeviceConnected.isDeviceType(EDeviceType.Smp))
                res = resetSmp(devM.deviceUrl, resetCMD, pin, devM.encryptM);
            else if (devM.DeviceConnected.isDeviceType(EDeviceType.Smy))
                res = resetSmy(devM.deviceUrl, resetCMD);
            else if (devM.DeviceConnected.isDeviceType(EDeviceType.IWMbsTcp))
            {
                // KillApliation is sent straight away with the SMP reset, without connecting or
                // identifying first.
                if (resetCMD == SmpDevice.SmpResetCodes.KillApliation)
                {
                    res = resetSmp(devM.deviceUrl, resetCMD, pin, devM.encryptM);
                    return res;
                }
                if (devM.ConnectedState == DeviceManager.EConnectionState.Disconect)
                {
                    if (devM.Connect(false, false) == false)
                        return res;
                }
                devM.IdentifyDevice(false, false);
                if (devM.DeviceConnected.isDeviceType(EDeviceType.IWMbsTcp) == false)
                {
                    // The retry uses the identified type, so an IWMbsTcp device that turns out to
                    // be Smp or Smy is reset through resetSmp or resetSmy.
                    res = ResetCmd(devM, resetCMD, pin);
                }
            }
            return res;
        }

        /// <summary>
        /// Unlike Connect, which sets connection and byte timeouts separately, this passes a single
        /// millisecond value to the channel's setTimeOuts under the channel lock.
        /// </summary>
        public void SetTimeOuts(DeviceUrl deviceUrl, int ms)
        {
            QUADETOR.Communication.AbstractChannel channelComm = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            lock (channelComm)
            {
                channelComm.setTimeOuts(ms);
            }
        }
        #endregion

        #region GetData SMP
        /// <summary>
        /// The url-based overloads look up the channel with the factory and take the device address
        /// from the url. Every overload except the one with a DeviceManager passes null for it, so
        /// ComResult and maxMessageSizeGet stay untouched.
        /// </summary>
        public QUADETOR.Structures.QuadetorStructure GetSmpData(DeviceUrl deviceUrl, Type typ)
        {
            QUADETOR.Communication.AbstractChannel commChanel = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            Byte deviceAddress = deviceUrl.deviceAddress;
            return _GetSmpData(deviceUrl, commChanel, deviceAddress, typ, null, null, null);
        }
        public QUADETOR.Structures.QuadetorStructure GetSmpData(DeviceUrl deviceUrl, Type typ, EncryptionManager encryptM)
        {
            QUADETOR.Communication.AbstractChannel commChanel = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            Byte deviceAddress = deviceUrl.deviceAddress;
            return _GetSmpData(deviceUrl, commChanel, deviceAddress, typ, null, encryptM, null);
        }
        /// <summary>
        /// The only overload here that passes a DeviceManager, which lets _GetSmpData reset and
        /// fill its ComResult and update maxMessageSizeGet.
        /// </summary>
        public QUADETOR.Structures.QuadetorStructure GetSmpData(DeviceUrl deviceUrl, Type typ, EncryptionManager encryptM, DeviceManager devM)
        {
            QUADETOR.Communication.AbstractChannel commChanel = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            Byte deviceAddress = deviceUrl.deviceAddress;
            return _GetSmpData(deviceUrl, commChanel, deviceAddress, typ, null, encryptM, devM);
        }
        public QUADETOR.Structures.QuadetorStructure GetSmpData(DeviceUrl deviceUrl, Type typ, Object InputData)
        {
            QUADETOR.Communication.AbstractChannel commChanel = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            Byte deviceAddress = deviceUrl.deviceAddress;
            return _GetSmpData(deviceUrl, commChanel, deviceAddress, typ, InputData, null, null);
        }
        public QuadetorStructure GetSmpData(DeviceUrl deviceUrl, Type typ, Object InputData, EncryptionManager encryptM)
        {
            QUADETOR.Communication.AbstractChannel commChanel = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            Byte deviceAddress = deviceUrl.deviceAddress;
            return _GetSmpData(deviceUrl, commChanel, deviceAddress, typ, InputData, encryptM, null);
        }

        /// <summary>
        /// These channel-based overloads pass a null DeviceUrl. _GetSmpData hands it unchanged to
        /// communicate and, for AT commands, to SendAT.
        /// </summary>
        public QUADETOR.Structures.QuadetorStructure GetSmpData(QUADETOR.Communication.AbstractChannel commChanel, byte deviceAddress, Type typ)
        {
            return _GetSmpData(null, commChanel, deviceAddress, typ, null, null, null);
        }
        public QUADETOR.Structures.QuadetorStructure GetSmpData(QUADETOR.Communication.AbstractChannel commChanel, byte deviceAddress, Type typ, object InputData)
        {
            return _GetSmpData(null, commChanel, deviceAddress, typ, InputData, null, null);
        }
        public QUADETOR.Structures.QuadetorStructure GetSmpData(QUADETOR.Communication.AbstractChannel commChanel, byte deviceAddress, Type typ, object InputData, EncryptionManager encryptM)
        {
            return _GetSmpData(null, commChanel, deviceAddress, typ, InputData, encryptM, null);
        }


        /// <summary>
        /// Reads one structure from an SMP device using long messages. The request is chosen from
        /// the input object or the requested type. It is encrypted when an EncryptionManager is
        /// given, and the decrypted reply is checked, screened for error and encryption codes, and
        /// then parsed. Failures inside the try end in a logged exception and a null return, with
        /// the outcome also recorded on devM.ComResult when a DeviceManager is given.
        /// </summary>
        public QUADETOR.Structures.QuadetorStructure _GetSmpData(DeviceUrl deviceUrl, QUADETOR.Communication.AbstractChannel commChanel, byte deviceAddress, Type typ, Object InputData, EncryptionManager encryptM, DeviceManager devM)
        {
            lock (commChanel)
            {
                // ComResult is reset first, so a result, error code or handled flag from an
                // earlier call is not reported for this one.
                if (devM != null) devM.ComResult.Initialize();
                QUADETOR.Structures.QuadetorStructure result = null;
                if (commChanel == null)
                    throw new System.IO.IOException("Unspecified communication chanel.");

                // No ComResult result is set on this path, so it stays as Initialize left it.
                if (!this.isComOpen(commChanel))
                {
                    this.OnConnectionProblem();
                    return null;
                }

                // cms serves twice: it chooses the request command and, after a good reply, is
                // filled in and returned as the result.
                QUADETOR.Structures.CMstructure cms = null;
                try
                {
                    QUADETOR.Structures.MessageQuadetorLong msg;
                    // AT commands bypass the binary protocol. The reply text is stored in the same
                    // input object, which is then returned.
                    if (typ == typeof(QUADETOR.Structures.KM_GPRS.ATcommandMessage))
                    {
                        (InputData as QUADETOR.Structures.KM_GPRS.ATcommandMessage).rcv = SendAT(deviceUrl, (InputData as QUADETOR.Structures.KM_GPRS.ATcommandMessage).cmd, (InputData as QUADETOR.Structures.KM_GPRS.ATcommandMessage).delay);
                        return (InputData as QUADETOR.Structures.QuadetorStructure);
                    }
                    else if (InputData != null && InputData.GetType().IsSubclassOf(typeof(QUADETOR.Structures.CMstructure)))
                    {
                        // An input CMstructure takes precedence over typ. The request is built
                        // from the object itself, and that same caller-owned object is filled from
                        // the reply and returned.
                        cms = InputData as QUADETOR.Structures.CMstructure;
                        msg = QUADETOR.Structures.MessageQuadetorLong.getDataCM(deviceAddress, cms);
                    }
                    else
                    {
                        // A CMstructure type without input data needs a public parameterless
                        // constructor; otherwise GetConstructor returns null and the call throws.
                        if (cms == null && typ.IsSubclassOf(typeof(QUADETOR.Structures.CMstructure)))
                            cms = typ.GetConstructor(new Type[] { }).Invoke(null) as QUADETOR.Structures.CMstructure;
                        // Here cms is a fresh instance of typ, so only its GetCMD value goes into
                        // the request. Several types below share a request: the three SMP and
                        // Simon constants types use getConstants, SmpArcConfig reuses the status
                        // request and SMCconfig the install-config request. The parse chain after
                        // the exchange decides what is built from each reply.
                        if (cms != null)
                            msg = QUADETOR.Structures.MessageQuadetorLong.getData(deviceAddress, cms.GetCMD());
                        else if (typ == typeof(QUADETOR.Structures.UniversalConfigsMessage))
                            msg = (InputData as QUADETOR.Structures.UniversalConfigsMessage).getUniversalConfigsMessage(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpStatus))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getStatus(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpInstallConfig))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getInstallConfig(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.ESmodule.ES_Module_InstallConfig))
                            msg = MessageQuadetorLong.getESInstallConfig(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpConfig))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getConfig(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpConstants))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getConstants(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SimonConstants))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getConstants(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SimonPlusConstants))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getConstants(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.UniversalConstants))
                        {
                            // Without input data the plain constants request is sent. Otherwise
                            // InputData must be a byte array with at least two elements, whose
                            // first two bytes select the constants block.
                            if (InputData == null)
                                msg = QUADETOR.Structures.MessageQuadetorLong.getConstants(deviceAddress);
                            else
                            {
                                // An input that is not a byte[] throws InvalidCastException here.
                                // The last catch logs it as unexpected, marks ComResult as error
                                // and the method returns null.
                                byte[] I = (byte[])InputData;
                                msg = QUADETOR.Structures.MessageQuadetorLong.getConstantsUNI(deviceAddress, I[0], I[1]);
                            }
                        }
                        else if (typ == typeof(QUADETOR.Types.SmpRTCTime))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getRTCTime(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpArcConfig))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getStatus(deviceAddress);

                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpOutputConfig))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getOutputDeviceConfig(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpModemInitString))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getModemInitString(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpPqSettings))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getPqSettings(deviceAddress);

                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpElectricityMeterConfig))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getJaltaroTarif(deviceAddress);

                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpJaltaroActData))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getJaltaroActData(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpSxMProfileStatus))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getProfileStatus(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpActData))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getActualData(deviceAddress, InputData as QUADETOR.Structures.SMP.SmpMsgCfgInt);
                        else if (typ == typeof(QUADETOR.Structures.Comar.ComarActData))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getActualData(deviceAddress, InputData as QUADETOR.Structures.SMP.SmpMsgCfgInt);
                        else if (typ == typeof(QUADETOR.Structures.Comar.SMCcalibration))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getSMCCalibration(deviceAddress, (InputData as QUADETOR.Structures.Comar.SMCcalibration));
                        else if (typ == typeof(QUADETOR.Structures.Comar.SMCKonstants))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getSMCkonstants(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.Comar.SMCActData))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getSMCActualData(deviceAddress);

                        else if (typ == typeof(QUADETOR.Structures.Comar.SMCconfig))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getInstallConfig(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.Comar.SMCoutput))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getData(deviceAddress, (byte)SmpDevice.SmpCommandTypes.output_device_config);

                        else if (typ == typeof(QUADETOR.Structures.Novar.NovarKonstants3))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getNovarKonstats3(deviceAddress);

                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpBootloaderData))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getBootloader(deviceAddress, InputData as byte[]);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpBootloaderVersion))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getBootloaderVersion(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpArchiveBase))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getArchive(deviceAddress, Convert.ToByte(InputData));
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoBlocks))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getInfo(deviceAddress, 1);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoTimes))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getInfo(deviceAddress, 2);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoTimesMax))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getInfo(deviceAddress, 4);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoTOU))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getInfo(deviceAddress, 3);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoECCState))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getInfo(deviceAddress, 5);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoCommunication))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getInfo(deviceAddress, 6);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoWDG))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getInfo(deviceAddress, 7);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoEth))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getInfo(deviceAddress, 8);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoRAWarchive))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getInfo(deviceAddress, 1000 + (uint)InputData);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpAdjustTime2))
                            msg = QUADETOR.Structures.MessageQuadetorLong.adjustTime2(deviceAddress, DateTime.Now);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpAdjustTime))
                            msg = QUADETOR.Structures.MessageQuadetorLong.adjustTime(deviceAddress, InputData != null ? (DateTime)InputData : DateTime.Now);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpScreen))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getDisplay(deviceAddress, Convert.ToByte(InputData));
                        else if (typ == typeof(QUADETOR.Structures.KM_GPRS.ASCType))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getASCType(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.KM_GPRS.GPRSStatus))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getGPRSStatus(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.KM_GPRS.GPRSConfig))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getGPRSConfig(deviceAddress, InputData as QUADETOR.Structures.KM_GPRS.GPRSConfig);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SimonI2KalibrationPhase))
                            msg = QUADETOR.Structures.MessageQuadetorLong.getKalibrationKrok(deviceAddress);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpATcommand))
                            msg = QUADETOR.Structures.MessageQuadetorLong.setATcommand(deviceAddress, InputData as QUADETOR.Structures.SMP.SmpATcommand);
                        else if (typ == typeof(QUADETOR.Structures.SMP.SmpGetRecByTime))
                            msg = QUADETOR.Structures.MessageQuadetorLong.setRecByTime(deviceAddress, InputData as QUADETOR.Structures.SMP.SmpGetRecByTime);
                        else
                        {
                            // A type with no request branch throws inside the try, and the last
                            // catch turns it into a null return with ComResult set to error. Input
                            // conversions in the chain above fail the same way when InputData has
                            // the wrong kind. For example, SmpInfoRAWarchive unboxes a uint and
                            // adds it to 1000, so 3 asks for info 1003, and SmpAdjustTime unboxes
                            // a DateTime or uses the local time when none is given.
                            log.Error("unimplemented type " + typ);
                            throw new System.NotImplementedException("This type is not implemented");
                        }
                    }

                    // first allows one repeat of the whole exchange after a failed handshake with
                    // error code 9, and it is cleared as soon as that repeat starts.
                    bool first = true;
                    // The loop body runs once on the normal path and ends at break after a
                    // successful parse. Every other outcome throws, so continue is the only way
                    // back to the top.
                    while (true)
                    {
                        // Err is cleared on every attempt, so after a retry it only reflects the
                        // last reply.
                        this.Err = 0;
                        // dtm and ts measure the round trip from sending the request to having the
                        // decrypted reply.
                        DateTime dtm = DateTime.Now;
                        // The same encryptM, possibly null, is handed to both EncryptData and
                        // DecryptData, so the request and the reply use one EncryptionManager.
                        List<QUADETOR.Structures.MessageQuadetorLong> m = QUADETOR.Structures.MessageQuadetorLong.DecryptData(commChanel.communicate(deviceUrl, msg.EncryptData(encryptM), this.ComControl), encryptM);
                        TimeSpan ts = DateTime.Now - dtm;
                        if (m != null)
                        {
                            float KBps = m[0].bytes.Length / (float)(ts.TotalSeconds) / 1024;
                        }
                        // A reply is accepted only as a single message of at least 7 bytes with a
                        // valid CRC. Anything else is treated as missing or incorrect.
                        if (m != null && m.Count == 1 && m[0] != null && m[0].bytes.Length >= 7 && m[0].checkCrc())
                        {
                            // The largest reply size seen is stored on the device manager, which
                            // lets callers tell how long the device's messages get.
                            if (devM != null && m[0].bytes.Length > devM.maxMessageSizeGet) devM.maxMessageSizeGet = m[0].bytes.Length;
                            // An error reply (type 128 or more) with code 9 or 10 in byte 4 means
                            // an encryption handshake or key problem. This path is taken only when
                            // an EncryptionManager is supplied. Without one, these codes fall
                            // through to the generic error handling below.
                            if (m[0].messageType >= 128 && (m[0].bytes[4] == 9 || m[0].bytes[4] == 10) && encryptM != null)
                            {
                                // The flag is set before RequestHandshake runs, so it stays set
                                // even when the handshake fails or throws.
                                encryptM.EncryptionRequested = true;
                                // ComResult shows encryption instead of error for these replies,
                                // and the WrongReplyException catch below does not change it.
                                if (devM != null) devM.ComResult.SetResult(CommunicationResult.EResult.encryption);

                                // The handshake data passed on is the reply from byte 5 up to, but
                                // not including, the last two bytes.
                                EncryptionManager.Erequest res = encryptM.RequestHandshake(m[0].read_ByteArray(5, m[0].bytes.Length - 2));
                                if (m[0].bytes[4] == 9) //WrongHandshake
                                {
                                    // A failed handshake after code 9 is retried once with the
                                    // same request. first stops a second retry, so a repeating
                                    // failure ends in WrongReplyException instead of an endless
                                    // loop.
                                    if (res == EncryptionManager.Erequest.Failed && first)
                                    {
                                        first = false;
                                        continue;
                                    }
                                    // The error-code callback is offered only when the handshake
                                    // itself succeeded. If it reports the code as handled, the
                                    // result is marked handled so the caller can skip its own
                                    // message.
                                    if (res == EncryptionManager.Erequest.Success)
                                        if (ShowMessageErrCode != null && ShowMessageErrCode(m[0].messageType - 128, m[0].read_u8(4), encryptM.uidt))
                                            if (devM != null) devM.ComResult.SetHandled(true);
                                }
                                if (m[0].bytes[4] == 10) //WrongKey
                                {
                                    // Code 10 marks the key as invalid on the EncryptionManager
                                    // before the exception is thrown. Callers can check InvalidKey
                                    // after this call returns null.
                                    encryptM.InvalidKey = true;
                                    if (ShowMessageErrCode != null && ShowMessageErrCode(m[0].messageType - 128, m[0].read_u8(4), encryptM.uidt))
                                        if (devM != null) devM.ComResult.SetHandled(true);
                                }
                                // Every handshake reply ends in an exception, even after a
                                // successful handshake. The request is not sent again here, so the
                                // caller has to repeat it.
                                throw new QUADETOR.Communication.WrongReplyException("Error code: 0x" + (m[0].messageType - 128).ToString("X2"));
                            }
                            if (m[0].messageType >= 128)
                            {
                                // For a device error reply, byte 4 holds the error code. It is
                                // kept in Err so the catch below and the caller can tell which
                                // error it was.
                                Err = m[0].read_u8(4);
                                // ComResult receives the code through SetErrcode but no SetResult
                                // call on this path, so its result stays as Initialize left it.
                                if (devM != null) devM.ComResult.SetErrcode(Err);
                                if (ShowMessageErrCode != null)
                                    if (ShowMessageErrCode(m[0].messageType - 128, m[0].read_u8(4), null))
                                        if (devM != null) devM.ComResult.SetHandled(true);
                                // The message gives the error type in hex; for example,
                                // messageType 0x85 gives "Error code: 0x05".
                                throw new QUADETOR.Communication.WrongReplyException("Error code: 0x" + (m[0].messageType - 128).ToString("X2"));
                            }
                            // An 8-byte reply carrying 0x55, 0x6e in bytes 4 and 5 means the data
                            // has not changed. null is returned and no structure is built.
                            if (m[0].bytes.Length == 8 && m[0].bytes[4] == 0x55 && m[0].bytes[5] == 0x6e) // "Unchanged" message type
                                return null;
                            // Parsing has its own try, so a failure can be reported to the
                            // callback with code 200 and to ComResult before it is rethrown.
                            try
                            {
                                // The payload is taken from byte 4 on, past the reply header, with
                                // its extent set from the messageLength field of the reply.
                                QUADETOR.Structures.ByteArray ba = m[0].read_ByteArray(4, m[0].messageLength + 4);
                                // The parse chain mirrors the request chain, but a few types are
                                // built differently. SmpArcConfig is parsed as a full SmpStatus
                                // and only its ArcConfig is returned. GPRSConfig is built from the
                                // reply together with the input config. A type with no branch
                                // throws NotImplementedException.
                                if (cms != null)
                                {
                                    cms.fromByteArray(ba);
                                    result = cms;
                                }
                                else if (typ == typeof(QUADETOR.Structures.UniversalConfigsMessage))
                                {
                                    (InputData as QUADETOR.Structures.UniversalConfigsMessage).fromByteArray(ba);
                                    // Like an input CMstructure, the caller's
                                    // UniversalConfigsMessage object is filled in place and
                                    // returned as the result.
                                    result = (InputData as QUADETOR.Structures.UniversalConfigsMessage);
                                }
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpIdentify))
                                    result = new QUADETOR.Structures.SMP.SmpIdentify(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpNotebook))
                                    result = new QUADETOR.Structures.SMP.SmpNotebook(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpStatus))
                                    result = new QUADETOR.Structures.SMP.SmpStatus(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpInstallConfig))
                                    result = new QUADETOR.Structures.SMP.SmpInstallConfig(ba);
                                else if (typ == typeof(QUADETOR.Structures.ESmodule.ES_Module_InstallConfig))
                                    result = new QUADETOR.Structures.ESmodule.ES_Module_InstallConfig(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpConfig))
                                    result = new QUADETOR.Structures.SMP.SmpConfig(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpConstants))
                                    result = new QUADETOR.Structures.SMP.SmpConstants(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SimonConstants))
                                    result = new QUADETOR.Structures.SMP.SimonConstants(ba);
                                else if (typ == typeof(QUADETOR.Structures.UniversalConstants))
                                    result = new QUADETOR.Structures.UniversalConstants(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SimonPlusConstants))
                                    result = new QUADETOR.Structures.SMP.SimonPlusConstants(ba);
                                else if (typ == typeof(QUADETOR.Types.SmpRTCTime))
                                    result = new QUADETOR.Types.SmpRTCTime(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpArcConfig))
                                    result = new QUADETOR.Structures.SMP.SmpStatus(ba).ArcConfig;
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpOutputConfig))
                                    result = new QUADETOR.Structures.SMP.SmpOutputConfig(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpModemInitString))
                                    result = new QUADETOR.Structures.SMP.SmpModemInitString(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpIdentify))
                                    result = new QUADETOR.Structures.SMP.SmpIdentify(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpPqSettings))
                                    result = new QUADETOR.Structures.SMP.SmpPqSettings(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpElectricityMeterConfig))
                                    result = new QUADETOR.Structures.SMP.SmpElectricityMeterConfig(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpJaltaroActData))
                                    result = new QUADETOR.Structures.SMP.SmpJaltaroActData(ba);
                                else if (typ == typeof(QUADETOR.Structures.Comar.SMCKonstants))
                                    result = new QUADETOR.Structures.Comar.SMCKonstants(ba);
                                else if (typ == typeof(QUADETOR.Structures.Comar.SMCcalibration))
                                    result = new QUADETOR.Structures.Comar.SMCcalibration(ba);
                                else if (typ == typeof(QUADETOR.Structures.Comar.ComarActData))
                                    result = new QUADETOR.Structures.Comar.ComarActData(ba);
                                else if (typ == typeof(QUADETOR.Structures.Novar.NovarKonstants3))
                                    result = new QUADETOR.Structures.Novar.NovarKonstants3(ba);
                                else if (typ == typeof(QUADETOR.Structures.Comar.SMCActData))
                                    result = new QUADETOR.Structures.Comar.SMCActData(ba);
                                else if (typ == typeof(QUADETOR.Structures.Comar.SMCconfig))
                                    result = new QUADETOR.Structures.Comar.SMCconfig(ba);
                                else if (typ == typeof(QUADETOR.Structures.Comar.SMCoutput))
                                    result = new QUADETOR.Structures.Comar.SMCoutput(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpSxMProfileStatus))
                                    result = new QUADETOR.Structures.SMP.SmpSxMProfileStatus(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpActData))
                                    result = new QUADETOR.Structures.SMP.SmpActData(ba);

                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoBlocks))
                                    result = new QUADETOR.Structures.SMP.SmpInfoBlocks(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoTimes))
                                    result = new QUADETOR.Structures.SMP.SmpInfoTimes(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoTimesMax))
                                    result = new QUADETOR.Structures.SMP.SmpInfoTimesMax(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoTOU))
                                    result = new QUADETOR.Structures.SMP.SmpInfoTOU(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoECCState))
                                    result = new QUADETOR.Structures.SMP.SmpInfoECCState(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoCommunication))
                                    result = new QUADETOR.Structures.SMP.SmpInfoCommunication(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoWDG))
                                    result = new QUADETOR.Structures.SMP.SmpInfoWDG(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoRAWarchive))
                                    result = new QUADETOR.Structures.SMP.SmpInfoRAWarchive(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpInfoEth))
                                    result = new QUADETOR.Structures.SMP.SmpInfoEth(ba);

                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpBootloaderData))
                                    result = new QUADETOR.Structures.SMP.SmpBootloaderData(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpBootloaderVersion))
                                    result = new QUADETOR.Structures.SMP.SmpBootloaderVersion(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpArchiveBase))
                                    result = new QUADETOR.Structures.SMP.SmpArchiveBase(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpAdjustTime2))
                                    result = new QUADETOR.Structures.SMP.SmpAdjustTime2(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpAdjustTime))
                                    result = new QUADETOR.Structures.SMP.SmpAdjustTime(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpScreen))
                                    result = new QUADETOR.Structures.SMP.SmpScreen(ba);
                                else if (typ == typeof(QUADETOR.Structures.KM_GPRS.ASCType))
                                    result = new QUADETOR.Structures.KM_GPRS.ASCType(ba);
                                else if (typ == typeof(QUADETOR.Structures.KM_GPRS.GPRSStatus))
                                    result = new QUADETOR.Structures.KM_GPRS.GPRSStatus(ba);
                                else if (typ == typeof(QUADETOR.Structures.KM_GPRS.GPRSConfig))
                                    result = new QUADETOR.Structures.KM_GPRS.GPRSConfig(ba, InputData as QUADETOR.Structures.KM_GPRS.GPRSConfig);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SimonI2KalibrationPhase))
                                    result = new QUADETOR.Structures.SMP.SimonI2KalibrationPhase(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpATcommand))
                                    result = new QUADETOR.Structures.SMP.SmpATcommand(ba);
                                else if (typ == typeof(QUADETOR.Structures.SMP.SmpGetRecByTime))
                                    result = new QUADETOR.Structures.SMP.SmpGetRecByTime(ba);
                                else
                                    throw new System.NotImplementedException("This type is not supported");
                                // ok is recorded only once a structure has been built, after all
                                // checks and the parse have passed.
                                if (devM != null) devM.ComResult.SetResult(CommunicationResult.EResult.ok);
                            }
                            catch (Exception e)
                            {
                                // A parse failure marks ComResult as error before the callback
                                // runs and before the rethrow. One of the outer catches then logs
                                // the same exception again.
                                if (devM != null) devM.ComResult.SetResult(CommunicationResult.EResult.error);
                                // Code 200 is passed to the callback for a reply that arrived but
                                // could not be parsed. The message type is passed without
                                // subtracting 128 here.
                                if (ShowMessageErrCode != null) ShowMessageErrCode(m[0].messageType, 200, e.Message);
                                log.Debug(e.Message, e);
                                throw;
                            }
                        }
                        else
                        {
                            // Reached for no reply, more than one message, a reply shorter than 7
                            // bytes or a failed CRC.
                            if (devM != null) devM.ComResult.SetResult(CommunicationResult.EResult.error);
                            throw new QUADETOR.Communication.WrongReplyException("Missing or incorrect reply");
                        }
                        break;
                    }
                }
                catch (System.IO.IOException e)
                {
                    // Channel errors are logged, the exception is not passed on, and result stays
                    // null.
                    if (devM != null) devM.ComResult.SetResult(CommunicationResult.EResult.error);
                    log.Error("Communication error");
                    log.Debug(e.Message, e);
                }
                catch (QUADETOR.Communication.WrongReplyException e)
                {
                    // Error code 8 is logged as a permission problem. Every WrongReplyException
                    // still ends with a null return.
                    if (Err == 8)
                    {
                        // This catch does not touch ComResult, so it keeps whatever the throwing
                        // code set: encryption for a handshake reply, an error code for a device
                        // error reply, or error for a missing reply.
                        log.Error("User has no permission");
                        log.Debug(e.Message, e);
                    }
                    else
                    {
                        log.Error("Missing or incorrect reply.");
                        log.Debug(e.Message, e);
                    }
                }
                catch (Exception e)
                {
                    // Everything else, including NotImplementedException and cast failures from
                    // InputData, ends here as error with a null result.
                    if (devM != null) devM.ComResult.SetResult(CommunicationResult.EResult.error);
                    log.Fatal("Unexpected communication error");
                    log.Debug(e.Message, e);
                }
                // result is non-null only after a parse succeeded. The AT-command path and the
                // unchanged-data path have already returned from inside the loop.
                return result;
            }
        }

        /// <summary>
        /// Shortcut without encryption or DeviceManager.
        /// </summary>
        public bool SetSmpData(DeviceUrl deviceUrl, Object InputData, ulong pin)
        {
            return SetSmpData(deviceUrl, InputData, pin, null);
        }
        /// <summary>
        /// No DeviceManager is passed, so maxMessageSizeSet is not tracked for this write.
        /// </summary>
        public bool SetSmpData(DeviceUrl deviceUrl, Object InputData, ulong pin, EncryptionManager encryptM)
        {
            return SetSmpData(deviceUrl, InputData, pin, encryptM, null);
        }
        /// <summary>
        /// Writes one structure to an SMP device. The request is built from the input object's type
        /// before the channel is locked, then sent encrypted when encryptM is given. Only a reply
        /// that isAnswerOK accepts gives true. A type with no branch throws NotImplementedException
        /// straight out of this method, because the build step is not inside a try.
        /// </summary>
        public bool SetSmpData(DeviceUrl deviceUrl, Object InputData, ulong pin, EncryptionManager encryptM, DeviceManager devM)
        {
            QUADETOR.Communication.AbstractChannel commChanel = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            Byte deviceAddress = deviceUrl.deviceAddress;

            // set identification struct
            if (InputData is QUADETOR.Structures.SMP.SmpIdentify)
                return true;

            // A CMstructure input is tested first, so any CMstructure is written through setData
            // whatever its concrete type. Most other builders receive the pin, but SMCKonstants,
            // ASCType and the GPRS writes are built without it.
            MessageQuadetorLong msg;
            // The PIN is only sent for structures that ask for one. The others get 0xFFFFFFFF.
            if (InputData is QUADETOR.Structures.CMstructure)
                msg = MessageQuadetorLong.setData(deviceAddress, (InputData as QUADETOR.Structures.CMstructure).SetCMD(), InputData as QUADETOR.Structures.QuadetorStructure, (InputData as QUADETOR.Structures.CMstructure).HasPin() ? pin : 0xFFFFFFFF);
            else if (InputData is QUADETOR.Structures.UniversalConfigsMessage)
                msg = (InputData as QUADETOR.Structures.UniversalConfigsMessage).setUniversalConfigsMessage(deviceAddress, pin);
            else if (InputData is QUADETOR.Structures.SMP.SmpScreen)
                msg = MessageQuadetorLong.setDisplay(deviceAddress, InputData as QUADETOR.Structures.SMP.SmpScreen, pin);
            else if (InputData is QUADETOR.Types.SmpRTCTime)
                msg = MessageQuadetorLong.setRTCTime(deviceAddress, InputData as QUADETOR.Types.SmpRTCTime, pin);
            else if (InputData is QUADETOR.Structures.SMP.SmpArcConfig)
                msg = MessageQuadetorLong.setArcConfig(deviceAddress, InputData as QUADETOR.Structures.SMP.SmpArcConfig, pin);
            else if (InputData is QUADETOR.Structures.SMP.SmpConstants)
                msg = MessageQuadetorLong.setConstants(deviceAddress, InputData as QUADETOR.Structures.SMP.SmpConstants, pin);
            else if (InputData is QUADETOR.Structures.UniversalConstants)
            {
                // SetCMD = 0 picks the plain constants write. Any other value writes one block
                // chosen by SetCMD and SetId.
                if ((InputData as QUADETOR.Structures.UniversalConstants).SetCMD == 0)
                    msg = MessageQuadetorLong.setUniversalConstants(deviceAddress, InputData as QUADETOR.Structures.UniversalConstants, pin);
                else
                    msg = MessageQuadetorLong.setUniversalConstantsUNI(deviceAddress, InputData as QUADETOR.Structures.UniversalConstants, (InputData as QUADETOR.Structures.UniversalConstants).SetCMD, (InputData as QUADETOR.Structures.UniversalConstants).SetId, pin);
            }
            else if (InputData is QUADETOR.Structures.SMP.SimonConstants)
                msg = MessageQuadetorLong.setSimonConstants(deviceAddress, InputData as QUADETOR.Structures.SMP.SimonConstants, pin);
            else if (InputData is QUADETOR.Structures.SMP.SimonPlusConstants)
                msg = MessageQuadetorLong.setSimonPlusConstants(deviceAddress, InputData as QUADETOR.Structures.SMP.SimonPlusConstants, pin);

            else if (InputData is QUADETOR.Structures.SMP.SmpPqSettings)
                msg = MessageQuadetorLong.setPQSettings(deviceAddress, InputData as QUADETOR.Structures.SMP.SmpPqSettings, pin);

            else if (InputData is QUADETOR.Structures.SMP.SmpInstallConfig)
                msg = MessageQuadetorLong.setInstallConfig(deviceAddress, InputData as QUADETOR.Structures.SMP.SmpInstallConfig, pin);
            else if (InputData is QUADETOR.Structures.ESmodule.ES_Module_InstallConfig)
                msg = MessageQuadetorLong.setESInstallConfig(deviceAddress, InputData as QUADETOR.Structures.ESmodule.ES_Module_InstallConfig, pin);
            else if (InputData is QUADETOR.Structures.Comar.SMCconfig)
                msg = MessageQuadetorLong.setSMCInstallConfig(deviceAddress, InputData as QUADETOR.Structures.Comar.SMCconfig, pin);
            else if (InputData is QUADETOR.Structures.Comar.SMCKonstants)
                msg = MessageQuadetorLong.setSMCkonstants(deviceAddress, InputData as QUADETOR.Structures.Comar.SMCKonstants);
            else if (InputData is QUADETOR.Structures.SMP.SmpOutputConfig)
                msg = MessageQuadetorLong.setOutputConfig(deviceAddress, InputData as QUADETOR.Structures.SMP.SmpOutputConfig, pin);
            else if (InputData is QUADETOR.Structures.SMP.SmpSdaySet)
                msg = MessageQuadetorLong.setSmpSProfileTime(deviceAddress, (InputData as QUADETOR.Structures.SMP.SmpSdaySet).DayMonth, pin);
            else if (InputData is QUADETOR.Structures.SMP.SmpModemInitString)
                msg = MessageQuadetorLong.setModemInitString(deviceAddress, InputData as QUADETOR.Structures.SMP.SmpModemInitString, pin);

            else if (InputData is QUADETOR.Structures.SMP.SmpElectricityMeterConfig)
                msg = MessageQuadetorLong.setJaltaroTarif(deviceAddress, InputData as QUADETOR.Structures.SMP.SmpElectricityMeterConfig, pin);

            else if (InputData is QUADETOR.Structures.SMP.SimonI2KalibrationPhase)
                msg = MessageQuadetorLong.setKalibrationSIMON_I_2(deviceAddress, InputData as QUADETOR.Structures.SMP.SimonI2KalibrationPhase, pin);
            else if (InputData is QUADETOR.Structures.KM_GPRS.ASCType)
                msg = MessageQuadetorLong.setASCType(deviceAddress, InputData as QUADETOR.Structures.KM_GPRS.ASCType);
            else if (InputData is QUADETOR.Structures.KM_GPRS.GPRSCommandModule)
                msg = MessageQuadetorLong.setGPRSCommandModule(deviceAddress, InputData as QUADETOR.Structures.KM_GPRS.GPRSCommandModule);
            else if (InputData is QUADETOR.Structures.KM_GPRS.GPRSConfig)
                msg = MessageQuadetorLong.setGPRSConfig(deviceAddress, InputData as QUADETOR.Structures.KM_GPRS.GPRSConfig);
            else if (InputData is QUADETOR.Structures.KM_GPRS.GPRSnr)
                msg = MessageQuadetorLong.setGPRSnr(deviceAddress, InputData as QUADETOR.Structures.KM_GPRS.GPRSnr);
            else
            {
                // A null InputData matches none of the is-tests above and also ends here.
                log.Error("unimplemented type " + InputData);
                throw new System.NotImplementedException("This type is not implemented");
            }
            // Err is cleared under the channel lock and before the open attempt, so a failed open
            // returns false with Err at 0.
            lock (commChanel)
            {
                this.Err = 0;
                if (!(this.isComOpen(commChanel)))
                    return false;
                // The largest outgoing message is tracked the same way as the largest reply.
                if (devM != null && msg.bytes.Length > devM.maxMessageSizeSet) devM.maxMessageSizeSet = msg.bytes.Length;
                // Writes pass null instead of ComControl to communicate.
                List<MessageQuadetorLong> m = MessageQuadetorLong.DecryptData(commChanel.communicate(deviceUrl, msg.EncryptData(encryptM), null), encryptM);
                // No reply or an empty reply list counts as failure, with Err still 0.
                if (m == null) return false;
                if (m.Count == 0) return false;
                // Only a reply that passes isAnswerOK counts as success. An error reply is decoded
                // just for its code, and the result is still false.
                if (m[0].isAnswerOK()) return true;
                // only process error code
                if (m[0].bytes.Length >= 7 && m[0].checkCrc() && m[0].messageType >= 128)
                {
                    // Err is set only from a reply that passed the length and CRC checks, so a
                    // garbled reply leaves it at 0.
                    Err = m[0].read_u8(4);
                    // The callback's return value is not used here, unlike in _GetSmpData.
                    if (ShowMessageErrCode != null)
                        ShowMessageErrCode(m[0].messageType - 128, m[0].read_u8(4), null);
                }
                return false;
            }
        }

        /// <summary>
        /// Shortcut without encryption.
        /// </summary>
        public bool resetSmp(DeviceUrl deviceUrl, QUADETOR.Structures.SMP.SmpDevice.SmpResetCodes resetCMD, uint pin)
        {
            return resetSmp(deviceUrl, resetCMD, pin, null);
        }
        /// <summary>
        /// Sends one SMP reset command with the pin and judges the reply the same way as
        /// SetSmpData. Only the exchange itself runs under the channel lock, and the reply is
        /// evaluated after the lock is released.
        /// </summary>
        public bool resetSmp(DeviceUrl deviceUrl, QUADETOR.Structures.SMP.SmpDevice.SmpResetCodes resetCMD, uint pin, EncryptionManager encryptM)
        {
            QUADETOR.Communication.AbstractChannel commChanel = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            Byte deviceAddress = deviceUrl.deviceAddress;
            List<MessageQuadetorLong> m;

            lock (commChanel)
            {
                if (!(this.isComOpen(commChanel)))
                    return false;
                // The reset code's enum value is sent as a uint, so the command number is whatever
                // SmpResetCodes assigns to that member.
                MessageQuadetorLong msg = MessageQuadetorLong.resetSmp(deviceAddress, (uint)resetCMD, pin);
                m = MessageQuadetorLong.DecryptData(commChanel.communicate(deviceUrl, msg.EncryptData(encryptM), null), encryptM);
            }
            // Err is cleared after the reply has arrived and outside the channel lock. Only a
            // CRC-checked error reply sets it again.
            this.Err = 0;
            // A missing or empty reply gives false with Err left at 0.
            if (m == null) return false;
            if (m.Count == 0) return false;
            if (m[0].isAnswerOK()) return true;
            // only process error code
            if (m[0].bytes.Length >= 7 && m[0].checkCrc() && m[0].messageType >= 128)
            {
                // As in SetSmpData, Err is set only from a reply with a valid CRC, and the
                // callback's return value is ignored.
                Err = m[0].read_u8(4);
                if (ShowMessageErrCode != null)
                    ShowMessageErrCode(m[0].messageType - 128, m[0].read_u8(4), null);
            }
            return false;
        }
        /// <summary>
        /// Downloads one block of SMP archive records described by DR. It uses the channel, url and
        /// EncryptionManager of DR's DeviceManager and DR's own cmControl. The decrypted reply
        /// messages are turned into records by SmpArchiveBase.ArchiveListFactory, and failures
        /// return null.
        /// </summary>
        public List<QUADETOR.Structures.SMP.SmpArchiveBase> getSmpArchive(QUADETOR.Lib.DownloadRequest DR)
        {
            lock (DR.devM.cm)
            {
                if (!this.isComOpen(DR.devM.cm))
                    return null;
                try
                {
                    QUADETOR.Structures.MessageQuadetorLong msg = QUADETOR.Structures.MessageQuadetorLong.getArchive(DR);
                    List<MessageQuadetorLong> m = MessageQuadetorLong.DecryptData(DR.devM.cm.communicate(DR.devM.deviceUrl, msg.EncryptData(DR.devM.encryptM), DR.cmControl), DR.devM.encryptM);
                    if (m != null)
                        return QUADETOR.Structures.SMP.SmpArchiveBase.ArchiveListFactory(m, DR);
                    else
                    {
                        // When no full reply came back, any partial answer the channel kept is
                        // still turned into records, so a cut-off transfer does not lose what did
                        // arrive.
                        if (DR.devM.cm.ANSpartial != null)
                            return QUADETOR.Structures.SMP.SmpArchiveBase.ArchiveListFactory(DR.devM.cm.ANSpartial, DR);
                        else
                            return null;
                    }
                }
                catch (QUADETOR.Communication.WrongReplyException e)
                {
                    log.Error("Bad reply", e);
                    // The interval from archiveStartAddress to start + count is recorded as a bad
                    // reply so the download summary knows which part failed.
                    DR.summary.AddBadReply(new QUADETOR.Types.ArchiveInterval(DR.archiveStartAddress, (DR.archiveStartAddress + DR.archiveCount)));
                }
                catch (Exception e)
                {
                    // Other exceptions are logged as fatal and add no bad-reply interval to the
                    // summary.
                    log.Fatal("Unhandled exception", e);
                }
                return null;
            }
        }

        /// <summary>
        /// After sending, the method waits the given delay and then reads whatever has arrived. An
        /// empty string means the send failed or nothing was read.
        /// </summary>
        public string SendAT(QUADETOR.Communication.DeviceUrl url, string AT, int delay)
        {
            // true from Send only means the write succeeded. The delay then gives the device time
            // to answer, so a delay of 500 waits half a second before the read.
            if (Send(url, AT) == true)
            {
                System.Threading.Thread.Sleep(delay);
                ByteArray ba = Read(url, true);
                if (ba != null)
                {
                    return Zapamatuj.ByteArrayToString(ba);
                }
            }
            return "";
        }

        #endregion

        #region Reset SMP
        /// <summary>
        /// Sends a reset or erase command to an SMY device using short messages, without a pin or
        /// encryption. Unlike resetSmp, it does not call isComOpen before the exchanges. It returns
        /// true only when the last reply's type byte shows success.
        /// </summary>
        public bool resetSmy(DeviceUrl deviceUrl, QUADETOR.Structures.SMP.SmpDevice.SmpResetCodes resetCMD)
        {
            QUADETOR.Communication.AbstractChannel commChanel = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            Byte deviceAddress = deviceUrl.deviceAddress;
            List<QUADETOR.Structures.MessageQuadetorShort> m;
            lock (commChanel)
            {
                try
                {
                    // Erasing the profile archive is done by reading the profile status and
                    // writing its profile time back. Erasing the main archive writes back the
                    // status just read. Only other reset codes use the plain reset message.
                    if (resetCMD == SmpDevice.SmpResetCodes.SMYZ_Erase_SPmain)
                    {
                        MessageQuadetorShort msg = MessageQuadetorShort.getSMYZProfilStatus(deviceAddress);
                        m = commChanel.communicate(msg, ComControl);
                        // If the status read gets no reply, nothing is written and the method
                        // returns false.
                        if (m == null || m.Count == 0) return false;
                        SmyzProfileStatus st = new SmyzProfileStatus(new ByteArray(m[0].getMessageBodyQUADETORShort()));
                        msg = MessageQuadetorShort.setSMYZProfileTime(deviceAddress, st.SProfilTime);
                        // m now holds the reply to the write, which the checks after the lock
                        // evaluate.
                        m = commChanel.communicate(msg, ComControl);
                    }
                    else if (resetCMD == SmpDevice.SmpResetCodes.SMYZ_Erase_Main)
                    {
                        MessageQuadetorShort msg = MessageQuadetorShort.getSMYZStatus(deviceAddress);
                        m = commChanel.communicate(msg, ComControl);
                        if (m == null || m.Count == 0) return false;
                        SmyzStatus st = new SmyzStatus(new ByteArray(m[0].getMessageBodyQUADETORShort()));
                        msg = MessageQuadetorShort.setSMYStatus(deviceAddress, st);
                        m = commChanel.communicate(msg, ComControl);
                    }
                    else
                    {
                        MessageQuadetorShort msg = MessageQuadetorShort.resetSmy(deviceAddress, (uint)resetCMD);
                        // A null reset message means the code has no SMY form, so nothing is sent.
                        if (msg == null) return false;
                        m = commChanel.communicate(msg, ComControl);
                    }
                }
                catch (Exception e)
                {
                    // Any exception, including a failed parse of the status reply, is logged and
                    // gives false.
                    log.Error("Error while erase SMY Main Archive", e);
                    return false;
                }
            }
            if (m == null) return false;
            if (m.Count == 0) return false;
            // For short messages byte 2 is the message type. Values below 127 count as success, so
            // an error reply (128 or more) gives false.
            if (m.Count > 0 && m[0].bytes.Length > 3)
                return (m[0].bytes[2] < 127);
            // Reached when the first reply has 3 bytes or fewer. A message type of exactly 127
            // also gives false above, because the test is strictly below 127.
            return false;
        }
        #endregion

        #region GetData SMY
        /// <summary>
        /// These wrappers look up the channel and take the address from the url before calling
        /// _GetSmyData.
        /// </summary>
        public QuadetorStructure GetSmyData(DeviceUrl deviceUrl, Type typ)
        {
            QUADETOR.Communication.AbstractChannel commChanel = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            Byte deviceAddress = deviceUrl.deviceAddress;
            return _GetSmyData(commChanel, deviceAddress, typ, null);
        }
        public QuadetorStructure GetSmyData(DeviceUrl deviceUrl, Type typ, Object InputData)
        {
            QUADETOR.Communication.AbstractChannel commChanel = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            Byte deviceAddress = deviceUrl.deviceAddress;
            return _GetSmyData(commChanel, deviceAddress, typ, InputData);
        }
        /// <summary>
        /// Reads one structure from an SMY-family device using short messages, with no encryption
        /// and no DeviceManager. The requested type alone chooses the request. Reply errors go only
        /// to the callback and the log, and every caught failure ends with a null result.
        /// </summary>
        public QuadetorStructure _GetSmyData(QUADETOR.Communication.AbstractChannel commChanel, byte deviceAddress, System.Type typ, Object InputData = null)
        {
            lock (commChanel)
            {
                QUADETOR.Structures.QuadetorStructure result = null;

                if (commChanel == null)
                    throw new System.IO.IOException("Unspecified communication chanel.");
                // A failed open returns null without raising ConnectionProblem.
                if (!this.isComOpen(commChanel))
                    return null;

                QUADETOR.Structures.CMstructure cms = null;
                try
                {
                    QUADETOR.Structures.MessageQuadetorShort msg;
                    // Unlike _GetSmpData, an input CMstructure is not used: a CMstructure type is
                    // always created fresh from its public parameterless constructor. If there is
                    // none, GetConstructor returns null, the Invoke call throws and the last catch
                    // returns null.
                    if (typ.IsSubclassOf(typeof(QUADETOR.Structures.CMstructure)))
                        cms = typ.GetConstructor(new Type[] { }).Invoke(null) as QUADETOR.Structures.CMstructure;
                    // The other branches use InputData only where it is cast: a notebook index for
                    // SmyzNotebook, a time for SmyAdjustTime with DateTime.MinValue when none is
                    // given, and calibration objects for NovarKonstants2 and SmyzConstants2, whose
                    // requests are built with the calibration setters.
                    if (cms != null)
                        msg = MessageQuadetorShort.getData(deviceAddress, cms);
                    else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzIdentify))
                        msg = MessageQuadetorShort.getIdentify(deviceAddress);
                    else if (typ == typeof(QUADETOR.Structures.SMP.SmpIdentify))
                        msg = MessageQuadetorShort.getIdentify(deviceAddress);
                    else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzNotebook))
                        msg = MessageQuadetorShort.getSMYZNotebook(deviceAddress, Convert.ToByte(InputData));
                    else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzAllActData))
                        msg = MessageQuadetorShort.getSMYZActData(deviceAddress);

                    else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzConfig))
                        msg = MessageQuadetorShort.getConfig(deviceAddress);
                    else if (typ == typeof(QUADETOR.Structures.PA33.PA33Config))
                        msg = MessageQuadetorShort.getConfig(deviceAddress);

                    else if (typ == typeof(QUADETOR.Structures.NRC.NRCconfig))
                        msg = MessageQuadetorShort.getData(deviceAddress, (byte)SmpDevice.SmpCommandTypes.NRCupdateConfig);
                    else if (typ == typeof(QUADETOR.Structures.NRC.NRCstatus))
                        msg = MessageQuadetorShort.getData(deviceAddress, (byte)SmpDevice.SmpCommandTypes.NRCstatus);

                    else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzStatus))
                        msg = MessageQuadetorShort.getSMYZStatus(deviceAddress);

                    else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzProfileStatus))
                        msg = MessageQuadetorShort.getSMYZProfilStatus(deviceAddress);
                    else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzProfileTimes))
                        msg = MessageQuadetorShort.getSMYZProfilStatus2(deviceAddress);

                    else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzJaltaroActData))
                        msg = MessageQuadetorShort.getSMYZJaltaroActData(deviceAddress);

                    else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzOutputConfig))
                        msg = MessageQuadetorShort.getSMYZOutputConfig(deviceAddress);

                    else if (typ == typeof(QUADETOR.Types.SmpRTCTime))
                        msg = MessageQuadetorShort.getSMYZ_RTCtime(deviceAddress);
                    else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzJaltaroTarif))
                        msg = MessageQuadetorShort.getSMYZ_JaltaroTarif(deviceAddress);
                    else if (typ == typeof(QUADETOR.Structures.SMP.SmyAdjustTime))
                        msg = MessageQuadetorShort.adjustTime(deviceAddress, InputData != null ? (DateTime)InputData : DateTime.MinValue);

                    else if (typ == typeof(QUADETOR.Structures.Novar.NovState))
                        msg = MessageQuadetorShort.getNovarState(deviceAddress);
                    else if (typ == typeof(QUADETOR.Structures.Novar.NovConfig))
                        msg = MessageQuadetorShort.getNovarConfig(deviceAddress);
                    else if (typ == typeof(QUADETOR.Structures.Novar.NovStatus))
                        msg = MessageQuadetorShort.getNovarStatus(deviceAddress);
                    else if (typ == typeof(QUADETOR.Structures.Novar.NovarKonstants))
                        msg = MessageQuadetorShort.getNovarConstants(deviceAddress);
                    else if (typ == typeof(QUADETOR.Structures.Novar.NovarKonstants2))
                        msg = MessageQuadetorShort.setNovarKalibrace(deviceAddress, InputData as QUADETOR.Structures.Novar.NovarKonstants2);

                    else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzConstants))
                        msg = MessageQuadetorShort.getSMYConstants(deviceAddress);
                    else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzConstants2))
                        msg = MessageQuadetorShort.setSmyzKalibrace(deviceAddress, InputData as QUADETOR.Structures.SMY_Z.SmyzConstants2);

                    else if (typ == typeof(QUADETOR.Structures.SML_M_N.SmlmnConfig))
                        msg = MessageQuadetorShort.getSMLMNConfig(deviceAddress);
                    else if (typ == typeof(QUADETOR.Structures.SML_M_N.SmlmnAllActData))
                        msg = MessageQuadetorShort.getSMLMNActData(deviceAddress);

                    else if (typ == typeof(QUADETOR.Structures.SMP.SimonI2KalibrationPhase))
                        msg = MessageQuadetorShort.getKalibrationPA33(deviceAddress);

                    else if (typ == typeof(QUADETOR.Structures.SMP.PAKalibration))
                        msg = MessageQuadetorShort.getPAKalibration(deviceAddress);

                    else if (typ == typeof(QUADETOR.Structures.SMP.SmpActData))
                        msg = MessageQuadetorShort.getActualData(deviceAddress, InputData as QUADETOR.Structures.SMP.SmpMsgCfgInt);
                    else
                    {
                        // As in the SMP path, this throw is caught below and the call returns
                        // null.
                        log.Error("unimplemented type " + typ);
                        throw new System.NotImplementedException("This type is not implemented");
                    }
                    // Short messages are not encrypted; the request goes to communicate exactly as
                    // built, together with ComControl.
                    List<MessageQuadetorShort> m = commChanel.communicate(msg, ComControl);
                    // A short reply must be one message of at least 4 bytes with a valid checksum.
                    if (m != null && m.Count == 1 && m[0] != null && m[0].bytes.Length >= 4 && m[0].checkSum())
                    {
                        // For an error reply the callback gets the code from byte 4, but its
                        // return value is ignored and the code is not stored, so Err keeps its
                        // previous value.
                        if (m[0].messageType >= 128)
                        {
                            if (ShowMessageErrCode != null)
                                ShowMessageErrCode(m[0].messageType - 128, m[0].read_u8(4), null);
                            throw new QUADETOR.Communication.WrongReplyException("Error code");
                        }
                        try
                        {
                            // The short-message payload starts after the 3-byte header.
                            QUADETOR.Structures.ByteArray ba = m[0].read_ByteArray(3, m[0].messageLength);
                            // Some types are built differently. SmpIdentify is parsed as an
                            // SmyzIdentify and wrapped, so SMP callers get their own type from SMY
                            // devices. SmyzAllActData needs the SmyzConfig passed as InputData,
                            // and SmpRTCTime uses its constructor with a second true argument.
                            if (cms != null)
                            {
                                cms.fromByteArray(ba);
                                result = cms;
                            }
                            else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzIdentify))
                                result = new QUADETOR.Structures.SMY_Z.SmyzIdentify(ba);
                            else if (typ == typeof(QUADETOR.Structures.SMP.SmpIdentify))
                                result = new QUADETOR.Structures.SMP.SmpIdentify(new QUADETOR.Structures.SMY_Z.SmyzIdentify(ba));
                            else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzNotebook))
                                result = new QUADETOR.Structures.SMY_Z.SmyzNotebook(ba);
                            else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzAllActData))
                                result = new QUADETOR.Structures.SMY_Z.SmyzAllActData(ba, (QUADETOR.Structures.SMY_Z.SmyzConfig)InputData);

                            else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzConfig))
                                result = new QUADETOR.Structures.SMY_Z.SmyzConfig(ba);
                            else if (typ == typeof(QUADETOR.Structures.PA33.PA33Config))
                                result = new QUADETOR.Structures.PA33.PA33Config(ba);

                            else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzStatus))
                                result = new QUADETOR.Structures.SMY_Z.SmyzStatus(ba);

                            else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzProfileStatus))
                                result = new QUADETOR.Structures.SMY_Z.SmyzProfileStatus(ba);
                            else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzProfileTimes))
                                result = new QUADETOR.Structures.SMY_Z.SmyzProfileTimes(ba);

                            else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzJaltaroActData))
                                result = new QUADETOR.Structures.SMY_Z.SmyzJaltaroActData(ba);

                            else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzOutputConfig))
                                result = new QUADETOR.Structures.SMY_Z.SmyzOutputConfig(ba);

                            else if (typ == typeof(QUADETOR.Types.SmpRTCTime))
                                result = new QUADETOR.Types.SmpRTCTime(ba, true);
                            else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzJaltaroTarif))
                                result = new QUADETOR.Structures.SMY_Z.SmyzJaltaroTarif(ba);
                            else if (typ == typeof(QUADETOR.Structures.SMP.SmyAdjustTime))
                                result = new QUADETOR.Structures.SMP.SmyAdjustTime(ba);

                            else if (typ == typeof(QUADETOR.Structures.Novar.NovStatus))
                                result = new QUADETOR.Structures.Novar.NovStatus(ba);
                            else if (typ == typeof(QUADETOR.Structures.Novar.NovState))
                                result = new QUADETOR.Structures.Novar.NovState(ba);
                            else if (typ == typeof(QUADETOR.Structures.Novar.NovConfig))
                                result = new QUADETOR.Structures.Novar.NovConfig(ba);
                            else if (typ == typeof(QUADETOR.Structures.Novar.NovarKonstants))
                                result = new QUADETOR.Structures.Novar.NovarKonstants(ba);
                            else if (typ == typeof(QUADETOR.Structures.Novar.NovarKonstants2))
                                result = new QUADETOR.Structures.Novar.NovarKonstants2(ba);

                            else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzConstants2))
                                result = new QUADETOR.Structures.SMY_Z.SmyzConstants2(ba);
                            else if (typ == typeof(QUADETOR.Structures.SMY_Z.SmyzConstants))
                                result = new QUADETOR.Structures.SMY_Z.SmyzConstants(ba);

                            else if (typ == typeof(QUADETOR.Structures.NRC.NRCconfig))
                                result = new QUADETOR.Structures.NRC.NRCconfig(ba);
                            else if (typ == typeof(QUADETOR.Structures.NRC.NRCstatus))
                                result = new QUADETOR.Structures.NRC.NRCstatus(ba);

                            else if (typ == typeof(QUADETOR.Structures.SML_M_N.SmlmnConfig))
                                result = new QUADETOR.Structures.SML_M_N.SmlmnConfig(ba);
                            else if (typ == typeof(QUADETOR.Structures.SML_M_N.SmlmnAllActData))
                                result = new QUADETOR.Structures.SML_M_N.SmlmnAllActData(ba);

                            else if (typ == typeof(QUADETOR.Structures.SMP.SimonI2KalibrationPhase))
                                result = new QUADETOR.Structures.SMP.SimonI2KalibrationPhase(ba);
                            else if (typ == typeof(QUADETOR.Structures.SMP.SmpActData))
                                result = new QUADETOR.Structures.SMP.SmpActData(ba);

                            else if (typ == typeof(QUADETOR.Structures.SMP.PAKalibration))
                                result = new QUADETOR.Structures.SMP.PAKalibration(ba);
                            else
                                throw new System.NotImplementedException("This type is not implemented");
                        }
                        catch (Exception e)
                        {
                            // Code 200 and the unreduced message type mirror the parse-failure
                            // report of the SMP path.
                            if (ShowMessageErrCode != null)
                                ShowMessageErrCode(m[0].messageType, 200, e.Message);
                            // The exception is rethrown so that the outer handlers log it and
                            // result stays null.
                            throw;
                        }
                    }
                    else
                        throw new QUADETOR.Communication.WrongReplyException("Missing or incorrect reply");
                }
                catch (System.IO.IOException e)
                {
                    // None of these handlers updates Err or any result object. The only effects
                    // are the log entries and a null return.
                    log.Error("Communication error");
                    log.Debug(e.Message, e);
                }
                catch (QUADETOR.Communication.WrongReplyException e)
                {
                    log.Error("Missing or incorrect reply.");
                    log.Debug(e.Message, e);
                }
                catch (Exception e)
                {
                    log.Fatal("Unexpected communication error");
                    log.Debug(e.Message, e);
                }
                return result;
            }
        }

        /// <summary>
        /// Writes one structure to an SMY-family device with a short message. The whole method,
        /// including building the message, runs under the channel lock, and isComOpen is not
        /// called. A type with no branch throws NotImplementedException out of the method, since
        /// only the exchange is inside a try.
        /// </summary>
        public bool SetSmyData(DeviceUrl deviceUrl, Object InputData)
        {
            QUADETOR.Communication.AbstractChannel commChanel = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            Byte deviceAddress = deviceUrl.deviceAddress;
            lock (commChanel)
            {
                // NRCconfig is written with the fixed command number 23 and SMLSetSubdevice with
                // SML_SetIDnr. Both go through the generic setData builder with the object as
                // payload.
                MessageQuadetorShort msg;
                // SmpNotebook is tested before CMstructure, so a notebook is always written from
                // its measName and objekt fields, whatever else it derives from.
                if (InputData is QUADETOR.Structures.SMP.SmpNotebook)
                    msg = MessageQuadetorShort.setSMYZNotebook(deviceAddress, (InputData as QUADETOR.Structures.SMP.SmpNotebook).measName, (InputData as QUADETOR.Structures.SMP.SmpNotebook).objekt);
                else if (InputData is QUADETOR.Structures.CMstructure)
                    msg = MessageQuadetorShort.setData(deviceAddress, InputData as QUADETOR.Structures.CMstructure);

                else if (InputData is QUADETOR.Structures.NRC.NRCconfig)
                    msg = MessageQuadetorShort.setData(deviceAddress, (byte)23, InputData as QUADETOR.Structures.QuadetorStructure);
                else if (InputData is QUADETOR.Structures.SMY_Z.SMLSetSubdevice)
                    msg = MessageQuadetorShort.setData(deviceAddress, (byte)SmpDevice.SmpCommandTypes.SML_SetIDnr, InputData as QUADETOR.Structures.QuadetorStructure);

                else if (InputData is QUADETOR.Structures.SML_M_N.SmlmnConfig)
                    msg = MessageQuadetorShort.setSMLMNConfig(deviceAddress, InputData as QUADETOR.Structures.SML_M_N.SmlmnConfig);
                else if (InputData is QUADETOR.Structures.Novar.NovConfig)
                    msg = MessageQuadetorShort.setNOVARConfig(deviceAddress, InputData as QUADETOR.Structures.Novar.NovConfig);
                else if (InputData is QUADETOR.Structures.Novar.NovarKonstants)
                    msg = MessageQuadetorShort.setNOVARConstants(deviceAddress, InputData as QUADETOR.Structures.Novar.NovarKonstants);
                else if (InputData is QUADETOR.Structures.SMY_Z.SmyzConstants)
                    msg = MessageQuadetorShort.setSmyzConstants(deviceAddress, InputData as QUADETOR.Structures.SMY_Z.SmyzConstants);
                else if (InputData is QUADETOR.Structures.SMY_Z.SmyzConfig)
                    msg = MessageQuadetorShort.setSMYConfig(deviceAddress, InputData as QUADETOR.Structures.SMY_Z.SmyzConfig);
                else if (InputData is QUADETOR.Structures.PA33.PA33Config)
                    msg = MessageQuadetorShort.setPAConfig(deviceAddress, InputData as QUADETOR.Structures.PA33.PA33Config);
                else if (InputData is QUADETOR.Structures.SMY_Z.SmyzOutputConfig)
                    msg = MessageQuadetorShort.setSMYOutputConfig(deviceAddress, InputData as QUADETOR.Structures.SMY_Z.SmyzOutputConfig);
                else if (InputData is QUADETOR.Structures.SMY_Z.SmyzStatus)
                    msg = MessageQuadetorShort.setSMYStatus(deviceAddress, InputData as QUADETOR.Structures.SMY_Z.SmyzStatus);
                else if (InputData is QUADETOR.Types.SmpRTCTime)
                    msg = MessageQuadetorShort.setSMY_RTCtime(deviceAddress, InputData as QUADETOR.Types.SmpRTCTime);
                else if (InputData is QUADETOR.Structures.SMY_Z.SmyzJaltaroTarif)
                    msg = MessageQuadetorShort.setSMY_JaltaroTarif(deviceAddress, InputData as QUADETOR.Structures.SMY_Z.SmyzJaltaroTarif);
                else if (InputData is QUADETOR.Structures.SMP.SimonI2KalibrationPhase)
                    msg = MessageQuadetorShort.setKalibrationPA33(deviceAddress, InputData as QUADETOR.Structures.SMP.SimonI2KalibrationPhase);

                else if (InputData is QUADETOR.Structures.SMP.PAKalibration)
                    msg = MessageQuadetorShort.setKalibrationPA33(deviceAddress, InputData as QUADETOR.Structures.SMP.PAKalibration);
                else if (InputData is QUADETOR.Structures.SMP.PAKalibrationAnalog)
                    msg = MessageQuadetorShort.setKalibrationPA33Analog(deviceAddress, InputData as QUADETOR.Structures.SMP.PAKalibrationAnalog);

                else if (InputData is QUADETOR.Structures.SMY_Z.SmySetTime)
                    msg = MessageQuadetorShort.setSMYZProfileTime(deviceAddress, (InputData as QUADETOR.Structures.SMY_Z.SmySetTime).Time);
                else
                {
                    log.Error("unimplemented type " + InputData);
                    throw new System.NotImplementedException("This type is not implemented");
                }
                List<MessageQuadetorShort> m;
                try
                {
                    // An exception from communicate is logged with its message only and treated
                    // like a missing reply.
                    m = commChanel.communicate(msg, ComControl);
                }
                catch (Exception e)
                {
                    m = null;
                    log.Error(e.Message);
                }
                if (m == null) return false;
                if (m.Count == 0) return false;
                // A short OK reply is 4 bytes, or 5 when a sysinfo byte is added. Both need a
                // valid checksum and a type below 128.
                if (m[0].bytes.Length == 4 && m[0].checkSum() && m[0].messageType < 128) // OK message type
                    return true;
                else if (m[0].bytes.Length == 5 && m[0].checkSum() && m[0].messageType < 128)   // with sysinfo
                    return true;
                else if (m[0].bytes.Length >= 5 && m[0].checkSum() && m[0].messageType >= 128)
                {
                    // The callback sees the error, but execution still continues to the type
                    // checks below instead of returning here.
                    if (ShowMessageErrCode != null)
                        ShowMessageErrCode(m[0].messageType - 128, m[0].read_u8(4), null);
                }
                // Novar and SMY constants writes report success even when the reply is missing or
                // an error. m being null or empty still returns false earlier.
                if (InputData is QUADETOR.Structures.Novar.NovarKonstants)
                    return true;
                if (InputData is QUADETOR.Structures.SMY_Z.SmyzConstants)
                    return true;
                // For all other input types, an error reply or a reply with a failed checksum ends
                // false.
                return false;
            }
        }
        #endregion

        #region GetArchiv SMY
        /// <summary>
        /// Reads one block of SMY archive data, or one meter snapshot for type 6, and turns it into
        /// database record objects. confDB, measName, statusDB, status and timeOfRec are passed on
        /// to build each record, and summary collects the address range of a bad reply.
        /// </summary>
        public List<QUADETOR.Structures.QuadetorStructure> getSmyArchive(QUADETOR.Communication.AbstractChannel commChanel, byte deviceAddress, byte archiveType, uint archiveStartAddress, int archiveCount, int recordLength, ref QUADETOR.Types.DownloadProgressSummary summary, SmyzConfigDB confDB, SmpMeasNameDB measName, SmyzStatusDB statusDB, SmyzStatusDB status, DateTime timeOfRec)
        {
            lock (commChanel)
            {
                // Returns null without raising ConnectionProblem when the channel cannot be
                // opened.
                if (!this.isComOpen(commChanel))
                    return null;
                try
                {
                    QUADETOR.Structures.MessageQuadetorShort msg = null;
                    switch (archiveType)
                    {
                        case 0:
                            // The main archive asks for count × record length bytes, cast to
                            // UInt16. Values above 65535 keep only their low 16 bits. For example,
                            // 10 records of 32 bytes ask for 320 bytes.
                            msg = QUADETOR.Structures.MessageQuadetorShort.getArchive(deviceAddress, archiveType, archiveStartAddress, (UInt16)(archiveCount * recordLength));
                            break;
                        case 1:
                            // Archives 1 and 2 use selector bytes 0x40 and 0x80 with a fixed
                            // 136-byte read, whatever archiveCount and recordLength are.
                            msg = QUADETOR.Structures.MessageQuadetorShort.getArchive(deviceAddress, 0x40, archiveStartAddress, 136);
                            break;
                        // Archive 2 differs from archive 1 only in its selector byte.
                        case 2:
                            msg = QUADETOR.Structures.MessageQuadetorShort.getArchive(deviceAddress, 0x80, archiveStartAddress, 136);
                            break;
                        // Type 6 sends the same request that _GetSmyData uses for
                        // SmyzJaltaroActData.
                        case 6:
                            msg = QUADETOR.Structures.MessageQuadetorShort.getSMYZJaltaroActData(deviceAddress);
                            break;
                    }
                    // An archive type other than 0, 1, 2 or 6 builds no request and returns null
                    // without talking to the device.
                    if (msg == null) return null;
                    // No encryption is applied, and ComControl is passed as in the other SMY
                    // exchanges.
                    List<MessageQuadetorShort> m = commChanel.communicate(msg, ComControl);
                    // A null reply returns null without marking a bad interval. Only a
                    // WrongReplyException records one.
                    if (m == null) return null;
                    // The list is used only for type 6, and the archive types return the factory's
                    // own list. confDB is dereferenced for type 6 and, in the factory, for every
                    // record, so it must not be null.
                    List<QuadetorStructure> list = new List<QuadetorStructure>();
                    // The short-message payload starts after the 3-byte header. Only the first
                    // reply message is used.
                    QUADETOR.Structures.ByteArray ba = m[0].read_ByteArray(3, m[0].messageLength);
                    switch (archiveType)
                    {
                        case 0:
                            // Archives 0 to 2 share one parser, and the archive type decides how
                            // each record's time is computed.
                            return SmyMainArchiveListFactory(archiveType, ba, recordLength, confDB, measName, statusDB, status, timeOfRec);
                        case 1:
                            return SmyMainArchiveListFactory(archiveType, ba, recordLength, confDB, measName, statusDB, status, timeOfRec);
                        case 2:
                            return SmyMainArchiveListFactory(archiveType, ba, recordLength, confDB, measName, statusDB, status, timeOfRec);
                        case 6:
                            // Type 6 is not an archive read but a single snapshot of the meter
                            // values. It is stamped with the current UTC time and returned as a
                            // one-item list.
                            list.Add(new SmyzJaltaroActDataDB(ba, null, new SMYConfigs(confDB, statusDB), DateTime.Now.ToUniversalTime(), 0, measName, confDB.Session));
                            return list;
                        default:
                            return null;
                    }
                }
                catch (QUADETOR.Communication.WrongReplyException e)
                {
                    log.Error("Bad reply", e);
                    // A bad reply records the requested address range as failed in the caller's
                    // summary, so it can be read again later. For example, start 100 and count 20
                    // give the interval 100 to 120.
                    summary.AddBadReply(new QUADETOR.Types.ArchiveInterval(archiveStartAddress, (archiveStartAddress + (uint)archiveCount)));
                }
                catch (Exception e)
                {
                    // Other exceptions, such as a failed parse, are logged and give null without
                    // touching summary.
                    log.Fatal("Unhandled exception", e);
                }
                return null;
            }
        }

        /// <summary>
        /// Parses an SMY archive block: a 4-byte header, a length byte, then fixed-size records of
        /// RecLen bytes. Each record becomes an SmyzArchiveDataDB with its own timestamp, and they
        /// are returned in read order.
        /// </summary>
        private List<QuadetorStructure> SmyMainArchiveListFactory(int Archive, ByteArray ba, int RecLen, SmyzConfigDB confDB, SmpMeasNameDB measName, SmyzStatusDB statusDB, SmyzStatusDB status, DateTime timeOfRec)
        {
            // counter is the read position inside ba. Resetting it makes the header read start at
            // byte 0, whatever was read from ba before.
            ba.counter = 0;
            uint header = ba.read_u32_BE();
            // The first 4 bytes, read big-endian, pack the record type in the top 2 bits and the
            // start address in the low 30 bits. For example, 0x40000010 gives type 1 and start
            // address 16.
            byte type = (byte)(header >> 30);
            int startAddr = (int)header & 0x3FFFFFFF;
            // length is a single byte, so one block describes at most 255 bytes of records.
            byte length = ba.read_u8();
            // An archive number other than 0, 1 or 2 leaves every record with this default
            // DateTime.
            DateTime dt = new DateTime();
            // Integer division drops any trailing bytes that do not fill a whole record. For
            // example, length 136 with RecLen 32 gives 4 records, and the last 8 bytes are
            // ignored. RecLen must not be zero.
            int count = length / RecLen;
            List<QuadetorStructure> list = new List<QuadetorStructure>();
            ByteArray ba2 = new ByteArray();
            // Record times come from startAddr in the reply header, not from the address that was
            // requested.
            for (int i = 0; i < count; i++)
            {
                // Archive 0 takes each record's time from the status object by absolute record
                // index. Archives 1 and 2 count one minute per record from timeOfRec, so record
                // index 30 is timeOfRec + 30 minutes. status must be an SmyzStatus for archive 0.
                if (Archive == 0)
                    dt = (status as SmyzStatus).GetTimeOfRec(startAddr + i);
                if (Archive == 1)
                    dt = timeOfRec.AddMinutes(startAddr + i);
                if (Archive == 2)
                    dt = timeOfRec.AddMinutes(startAddr + i);
                // Each record takes the next RecLen bytes in turn, so records must be read in
                // order. All records in the block get the type taken from the header. The
                // isCorrupted flag is not used here.
                QuadetorStructure k = new ENVIS.Model.SmyzArchiveDataDB(ba.read_ByteArray((ushort)RecLen), (byte)type, confDB, dt, measName, statusDB, confDB.Session, out bool isCorrupted);
                list.Add(k);
            }
            return list;
        }

        #endregion

        #region GetModbusData

        #region KWZ - makro
        /// <summary>
        /// Builds a UniversalElmeterData from Modbus registers. Each block in Sdata.list is read
        /// with devM.devOp.GetModbusData, and each of its items is decoded from its register
        /// offset, scaled and stored into a group slot. Returns null when no block came back in
        /// full.
        /// </summary>
        public QUADETOR.Structures.KWZ.UniversalElmeterData KWZ_GetDataByDataSource(DeviceManager devM, QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource Sdata)
        {
            QUADETOR.Structures.KWZ.UniversalElmeterData ud = null;
            bool err = false;
            try
            {
                // ud is created from Sdata before any read, so the result is either null or an
                // object in which only the decoded items are filled.
                ud = new QUADETOR.Structures.KWZ.UniversalElmeterData(Sdata);
                for (int i = 0; i < Sdata.list.Count; i++)
                {
                    QUADETOR.Structures.ByteArray ba;

                    // RAM and Constants blocks are read the same way; any other data type gives no
                    // bytes and the block is skipped.
                    if (Sdata.list[i].DataType == QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EInformation.RAM)
                    {
                        // The read goes through the device manager's own devOp, not necessarily
                        // this instance, with the block's function code, start register and
                        // register count.
                        ba = devM.devOp.GetModbusData(devM.deviceUrl, Sdata.list[i].fnc, Sdata.list[i].StartAddr, Sdata.list[i].Count);
                    }
                    else if (Sdata.list[i].DataType == QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EInformation.Constants)
                        ba = devM.devOp.GetModbusData(devM.deviceUrl, Sdata.list[i].fnc, Sdata.list[i].StartAddr, Sdata.list[i].Count);
                    else
                        ba = null;

                    // A block is only decoded when the reply holds at least Count registers of 2
                    // bytes each. Any decoded block sets err, and the method returns null only
                    // when no block was decoded.
                    if (ba != null && ba.bytes.Length >= Sdata.list[i].Count * 2)
                    {
                        err = true;
                        for (int k = 0; k < Sdata.list[i].items.Count; k++)
                        {
                            try
                            {
                                QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.Element it = Sdata.list[i].items[k];
                                // RelativeAddr counts 16-bit registers, so the byte offset is
                                // twice that. For example, register 5 starts at byte 10.
                                ba.counter = (ushort)(it.RelativeAddr * 2);
                                float val;
                                // The _be conversions use the big-endian readers and the _nbe ones
                                // the plain readers, each starting at the counter set above.
                                // Integers are stored as float, which holds whole numbers exactly
                                // only up to 16777216, so a u32 value of 16777217 becomes
                                // 16777216.
                                switch (it.convert)
                                {
                                    case QUADETOR.Lib.PropBuildDesc.EConversionType.u16_be:
                                        val = ba.read_u16_BE();
                                        break;

                                    case QUADETOR.Lib.PropBuildDesc.EConversionType.u32_be:
                                        val = ba.read_u32_BE();
                                        break;

                                    case QUADETOR.Lib.PropBuildDesc.EConversionType.float_be:
                                        val = ba.read_float_BE();
                                        break;

                                    case QUADETOR.Lib.PropBuildDesc.EConversionType.u16_nbe:
                                        val = ba.read_u16();
                                        break;

                                    case QUADETOR.Lib.PropBuildDesc.EConversionType.u32_nbe:
                                        val = ba.read_u32();
                                        break;

                                    case QUADETOR.Lib.PropBuildDesc.EConversionType.float_nbe:
                                        val = ba.read_float();
                                        break;

                                    default:
                                        // An unknown conversion type stores 0, not skipping the
                                        // item.
                                        val = 0;
                                        break;
                                }
                                // Every value is multiplied by its block's scale factor k. For
                                // example, a raw 1234 with k = 0.1 gives 123.4.
                                val *= Sdata.list[i].k;

                                QUADETOR.Structures.KWZ.UniversalElmeterData.Group gr = null;
                                QUADETOR.Structures.KWZ.UniversalElmeterData.GroupIO grIO = null;
                                // A destGroup not listed leaves both gr and grIO null, so the
                                // assignment below throws and the per-item catch skips that item.
                                // A destGroupType not listed assigns nothing and raises no error.
                                switch (it.destGroup)
                                {
                                    case QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EDestination.CurrentMeterDataGroup:
                                        gr = ud.CM;
                                        break;

                                    case QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EDestination.LastBillDataGroup:
                                        gr = ud.LM;
                                        break;

                                    case QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EDestination.CumulativeDataGroup:
                                        gr = ud.Tot;
                                        break;

                                    case QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EDestination.CurrentMeterConsumptionGroup:
                                        gr = ud.CM_T;
                                        break;

                                    case QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EDestination.LastBillDataConsumptionGroup:
                                        gr = ud.LM_T;
                                        break;

                                    case QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EDestination.CumulativeConsumptionGroup:
                                        gr = ud.Tot_T;
                                        break;

                                    case QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EDestination.IOGroup:
                                        grIO = ud.IO;
                                        break;
                                }
                                // gr is set only for the energy groups and grIO only for the IO
                                // group. A destination type that does not match its group throws,
                                // which the per-item catch logs before moving on to the next item.
                                switch (it.destGroupType)
                                {
                                    case QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EDestinationType.ImportAddend:
                                        // it.index selects the slot in the group's array. An index
                                        // out of range throws, and only that item is lost.
                                        gr.I[it.index] = val;
                                        break;

                                    case QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EDestinationType.ExportAddend:
                                        gr.E[it.index] = val;
                                        break;

                                    case QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EDestinationType.Common:
                                        gr.C[it.index] = val;
                                        break;

                                    case QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EDestinationType.Loss:
                                        gr.L[it.index] = val;
                                        break;

                                    case QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EDestinationType.Inputs:
                                        // IO values are truncated to int, so a scaled 12.7 is
                                        // stored as 12.
                                        grIO.Inputs = (int)val;
                                        break;

                                    case QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EDestinationType.Outputs:
                                        grIO.Outputs = (int)val;
                                        break;

                                    case QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EDestinationType.EnergyInput:
                                        grIO.Counter[it.index] = (int)val;
                                        break;

                                    case QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource.EDestinationType.FrequencyInput:
                                        grIO.Analog = (int)val;
                                        break;
                                }
                            }
                            catch (Exception e)
                            {
                                // A failure in one item is logged and the remaining items are
                                // still decoded.
                                log.Info(e);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception that escapes the per-item handlers stops the remaining blocks.
                // Anything decoded before it stays in ud, which is still returned when at least
                // one block was decoded.
                log.Info(e);
            }
            if (!err)
                return null;
            return ud;
        }
        #endregion

        #region GetZPAData - Data from PB file
        /// <summary>
        /// Sends a text identify request for a ZPA device, built from InputData as a string, and
        /// parses the text reply into ZPAidentify. TCP links take a single read as the whole reply,
        /// and other links keep reading until an end marker. All failures give null.
        /// </summary>
        public QuadetorStructure GetZPAData(DeviceUrl deviceUrl, Type typ, object InputData)
        {
            QUADETOR.Communication.AbstractChannel commChanel = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            byte deviceAddress = deviceUrl.deviceAddress;
            lock (commChanel)
            {
                if (commChanel == null)
                    throw new System.IO.IOException("Unspecified communication chanel.");

                if (!this.isComOpen(commChanel))
                {
                    this.OnConnectionProblem();
                    return null;
                }

                try
                {
                    QUADETOR.Structures.MessageQuadetorLong msg = null;
                    // A non-string InputData becomes null through the as cast and is passed to
                    // getZPAIdentify that way.
                    if (typ == typeof(QUADETOR.Structures.ZPA.ZPAidentify))
                        msg = QUADETOR.Structures.MessageQuadetorLong.getZPAIdentify(InputData as string);
                    // Only ZPAidentify is supported. Any other type leaves msg null and throws,
                    // which the catch below turns into a null return.
                    if(msg == null)
                    {
                        log.Error("unimplemented type " + typ);
                        throw new System.NotImplementedException("This type is not implemented");
                    }
                    // Over TCP the first read after writing is taken as the whole reply.
                    if (deviceUrl.isTCP)
                    {
                        // Pending input is dropped first, so only the reply to this request is
                        // read.
                        commChanel.readAllData(deviceUrl, false);
                        if (commChanel.write(deviceUrl, msg))
                        {
                            // A null read is handed to the ZPAidentify constructor as it is, and
                            // any exception from it ends in a null return through the catches.
                            QUADETOR.Structures.ByteArray ba = commChanel.readAllData(deviceUrl, true);
                            if (typ == typeof(QUADETOR.Structures.ZPA.ZPAidentify))
                                return new QUADETOR.Structures.ZPA.ZPAidentify(ba);
                        }
                    }
                    else
                    {
                        // Pending input is dropped before the identify request is written.
                        commChanel.readAllData(deviceUrl, false);
                        if (commChanel.write(deviceUrl, msg))
                        {
                            // If this first read returns null, nothing is parsed and the method
                            // ends with null.
                            QUADETOR.Structures.ByteArray pba = commChanel.readAllData(deviceUrl, true);
                            QUADETOR.Structures.ByteArray ba = null;
                            if(pba!= null)
                            {
                                while(true)
                                {
                                    // On serial links, reading continues in 200 ms steps until the
                                    // text contains "!\r\n". A null read in between abandons the
                                    // reply with null.
                                    if (Zapamatuj.ByteArrayToString(pba).Contains("!\r\n"))
                                        break;
                                    System.Threading.Thread.Sleep(200);
                                    ba = commChanel.readAllData(deviceUrl, true);
                                    if (ba == null)
                                        return null;
                                    // Each new chunk is added to pba, so the end-marker test
                                    // always runs on everything received so far.
                                    pba += ba;
                                }
                                // One more read after the end marker picks up any bytes still
                                // arriving behind it.
                                System.Threading.Thread.Sleep(200);
                                // This last read uses WaitForData false, as in the flush before
                                // writing.
                                ba = commChanel.readAllData(deviceUrl, false);
                                if(ba != null)
                                    pba += ba;

                                if (typ == typeof(QUADETOR.Structures.ZPA.ZPAidentify))
                                    return new QUADETOR.Structures.ZPA.ZPAidentify(pba);
                            }
                        }
                    }
                }
                catch (System.IO.IOException e)
                {
                    // As elsewhere, failures are logged and the method falls through to the null
                    // return.
                    log.Error("Communication error");
                    log.Debug(e.Message, e);
                }
                catch (QUADETOR.Communication.WrongReplyException e)
                {
                    log.Error("Missing or incorrect reply.");
                    log.Debug(e.Message, e);
                }
                catch (Exception e)
                {
                    log.Fatal("Unexpected communication error");
                    log.Debug(e.Message, e);
                }
                return null;
            }


        }


        #endregion

        #region GetMBUS - Data from M-bus
        /// <summary>
        /// Builds the M-Bus request for a requested type. input[0] must be the DeviceUrl, whose
        /// address goes into the frame, and input[1] the sub-request number. ReadAnsver on the
        /// message tells GetMbusStructure whether to collect a reply.
        /// </summary>
        private MessageQuadetorLong getMBUSRequest(Type typ, params object[] input)
        {
            // as gives null for anything that is not a DeviceUrl, and sub-requests 1 and 3 then
            // throw when they read its address.
            DeviceUrl url = input[0] as DeviceUrl;
            MessageQuadetorLong msg = null;
            // input[1] must be a boxed int. Any other boxed type throws InvalidCastException on
            // the unboxing casts below.
            if (typ == typeof(QUADETOR.Structures.MBUS.MBUSmeters))
            {
                // input[1] picks the sub-request. 1 sends the 0x40 short frame and expects an
                // acknowledge. 2 sends an empty message with no reply read. 3 sends the 0x7B short
                // frame and expects a data frame. Any other value returns null, and
                // GetMbusStructure then hands null to write.
                if ((int)input[1] == 1)
                {
                    byte deviceAddress = url.deviceAddress;
                    // The short-frame checksum is the control byte plus the address, kept to the
                    // low 8 bits by the byte cast. For example, address 0x05 gives 0x45, and
                    // address 0xFE gives 0x13E, stored as 0x3E. Frame layout is start 0x10,
                    // control, address, checksum, stop 0x16.
                    byte cs = (byte)(0x40 + deviceAddress);
                    msg = new MessageQuadetorLong(new byte[] { 0x10, 0x40, deviceAddress, cs, 0x16 });
                    msg.ReadAnsver = true;
                }
                if ((int)input[1] == 2)
                {
                    msg = new MessageQuadetorLong(new byte[] { });
                    msg.ReadAnsver = false;
                }
                if ((int)input[1] == 3)
                {
                    byte deviceAddress = url.deviceAddress;
                    // Same short-frame checksum rule as above, with control byte 0x7B. For
                    // example, address 0x01 gives 0x7C, and address 0x90 gives 0x10B, stored as
                    // 0x0B.
                    byte cs = (byte)(0x7B + deviceAddress);
                    msg = new MessageQuadetorLong(new byte[] { 0x10, 0x7B, deviceAddress, cs, 0x16 });
                    msg.ReadAnsver = true;
                }
                return msg;
            }


            // Only MBUSmeters is handled. Any other type throws, and GetMbusStructure's last catch
            // turns that into a null result.
            log.Error("unimplemented type " + typ);
            throw new System.NotImplementedException("This type is not implemented");
        }
        /// <summary>
        /// Performs one M-Bus exchange: it flushes input, writes the request from getMBUSRequest,
        /// collects the reply until it is complete or reading stops, and builds MBUSmeters from it.
        /// The deviceAddress parameter is not used; the frame address comes from deviceUrl.
        /// </summary>
        public QUADETOR.Structures.QuadetorStructure GetMbusStructure(DeviceUrl deviceUrl, QUADETOR.Communication.AbstractChannel commChanel, byte deviceAddress, System.Type typ, object InputData)
        {
            lock (commChanel)
            {
                //Send to COM
                if (commChanel == null)
                    throw new System.IO.IOException("Unspecified communication chanel.");

                if (!this.isComOpen(commChanel))
                {
                    this.OnConnectionProblem();
                    return null;
                }

                QUADETOR.Structures.QuadetorStructure result = null;
                MessageQuadetorLong msg;
                try
                {
                    // deviceUrl and InputData become input[0] and input[1] of getMBUSRequest.
                    msg = getMBUSRequest(typ, deviceUrl, InputData);
                    //	-------------------------------------------	//
                    //communicate and get output data from device	//
                    //	-------------------------------------------	//
                    QUADETOR.Structures.ByteArray ba = null;
                    // tbBa collects every chunk, while ba holds only the latest read.
                    QUADETOR.Structures.ByteArray tbBa = null;   //total byteArray
                    // Pending input is read and dropped before writing, so a late byte from an
                    // earlier exchange is not taken as the start of this reply.
                    commChanel.readAllData(deviceUrl, false);
                    if (commChanel.write(deviceUrl, msg))
                    {
                        //only for request  with answer
                        if (msg.ReadAnsver == false)
                        {
                            // Requests without an answer only get a short pause after writing. No
                            // reply is read and result stays null.
                            System.Threading.Thread.Sleep(8);
                        }
                        else
                        {
                            // READ is also passed as WaitForData, so each read inside the loop is
                            // made with true.
                            bool READ = true;
                            // Until the length field of a long frame has been read, 256 bytes is
                            // the most the loop will collect. Line 1588 replaces it with the real
                            // frame size.
                            int tcount = 256;
                            while (READ)
                            {
                                ba = commChanel.readAllData(deviceUrl, READ);
                                if (tbBa == null)
                                    tbBa = ba;
                                else if (ba != null)
                                    tbBa += ba;

                                // A null read ends collecting, and the chunks gathered so far are
                                // still parsed.
                                if (ba == null)
                                    READ = false;
                                else if (tbBa.bytes.Length == 1)
                                {
                                    // A reply that is exactly one 0xE5 byte is the
                                    // single-character acknowledge, so nothing more is read.
                                    if (tbBa.bytes[0] == 0xE5)  //single char value 0xE5
                                    {
                                        READ = false;
                                    }
                                }
                                else if (tbBa.bytes.Length >= tcount)
                                {
                                    // Reaching tcount bytes ends the loop. The limit is 256 before
                                    // the length field is known, or the exact frame size once both
                                    // length bytes agree.
                                    READ = false;       //fixed lenght oF ANS
                                }
                                else if (tbBa.bytes.Length >= 3)
                                {
                                    // A reply that does not start with 0x68 is read until a null
                                    // read or the 256-byte cap.
                                    if (tbBa.bytes[0] == 0x68)  //long frame
                                    {
                                        // The long frame carries its length twice in bytes 1 and
                                        // 2. The size is only trusted when both copies agree;
                                        // otherwise reading goes on until the 256-byte cap or a
                                        // null read.
                                        if (tbBa.bytes[1] == tbBa.bytes[2])         //repeat L field==L field
                                        {
                                            // An M-Bus long frame is start byte, L, repeated L,
                                            // start byte, then L bytes of body, then checksum and
                                            // stop byte, so its total size is L + 6. For example,
                                            // L = 0x1F (31) gives a 37-byte frame. Once that many
                                            // bytes are in the buffer the read loop ends without
                                            // waiting for a timeout.
                                            tcount = tbBa.bytes[1] + 6;
                                            if (tcount == tbBa.bytes.Length)
                                                break;
                                        }
                                    }
                                }
                            }
                            try
                            {
                                if (typ == typeof(QUADETOR.Structures.MBUS.MBUSmeters))
                                {
                                    // Nothing collected means no structure, and null is returned
                                    // directly from inside the lock.
                                    if (tbBa == null) return null;
                                    // Sub-request 1 yields an empty MBUSmeters only when the first
                                    // byte is the 0xE5 acknowledge; any other first byte leaves
                                    // result null. Sub-request 3 builds MBUSmeters from the whole
                                    // collected buffer.
                                    if ((int)InputData == 1)
                                    {
                                        System.Threading.Thread.Sleep(5);
                                        if (tbBa.bytes[0] == 0xE5)
                                        { result = new QUADETOR.Structures.MBUS.MBUSmeters(); }
                                    }
                                    // The whole collected buffer, frame header included, goes to
                                    // the MBUSmeters constructor.
                                    if ((int)InputData == 3)
                                    { result = new QUADETOR.Structures.MBUS.MBUSmeters(tbBa); }
                                }
                                else
                                    throw new System.NotImplementedException("This type is not supported");
                            }
                            catch (Exception e)
                            {
                                // The exception is logged at debug level and rethrown to the outer
                                // catches, so result stays null.
                                log.Debug(e.Message, e);
                                throw;
                            }
                        }
                    }
                }
                catch (System.IO.IOException e)
                {
                    log.Error("Communication error");
                    log.Debug(e.Message, e);
                }
                catch (QUADETOR.Communication.WrongReplyException e)
                {
                    log.Error("Missing or incorrect reply.");
                    log.Debug(e.Message, e);
                }
                catch (Exception e)
                {
                    log.Fatal("Unexpected communication error");
                    log.Debug(e.Message, e);
                }
                // result is null for sub-request 2, for a missing acknowledge and for any failure.
                return result;
            }
        }
        #endregion

        #region GetModbusData / SetModbusData
        /// <summary>
        /// Read MODBUS data with specified modbus function address registers in specified count to devBuffer
        /// </summary>
        /// <exception cref="QUADETOR.Communication.WrongReplyException">Device does not return the required reply.</exception>
        /// <param name="deviceUrl">Device url address</param>
        /// <param name="fnc">modbus function (3 or 4)</param>
        /// <param name="start">start address of read data</param>
        /// <param name="cnt">count od read data</param>
        /// <returns></returns>
        public ByteArray GetModbusData(DeviceUrl deviceUrl, int fnc, int start, int cnt)
        {
            // The channel is looked up once and handed to the method for the chosen framing.
            QUADETOR.Communication.AbstractChannel commChanel = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            byte deviceAddress = deviceUrl.deviceAddress;

            // In Mixed mode the transport decides the framing: TCP or TLS links use the MBAP
            // header, anything else uses RTU framing with CRC. Any other ModbusType value reads
            // nothing and returns null.
            if (deviceUrl.ModbusType == DeviceUrl.EModbusType.Auto)
            {
                if (deviceUrl.isTCP || deviceUrl.isTLS)
                    return _GetModbusData(deviceUrl, commChanel, fnc, start, cnt);
                else
                    return _GetModbusData485(deviceUrl, deviceUrl.deviceAddress, commChanel, fnc, start, cnt);
            }
            else if (deviceUrl.ModbusType == DeviceUrl.EModbusType.RS_485)
                return _GetModbusData485(deviceUrl, deviceUrl.deviceAddress, commChanel, fnc, start, cnt);
            else if (deviceUrl.ModbusType == DeviceUrl.EModbusType.TCP)
                return _GetModbusData(deviceUrl, commChanel, fnc, start, cnt);
            return null;
        }

        /// <summary>
        /// Reads cnt registers with Modbus TCP framing and returns only their data bytes. null
        /// means the channel could not be opened, the reply was missing, it was an exception reply,
        /// or an exception was caught.
        /// </summary>
        public ByteArray _GetModbusData(DeviceUrl deviceUrl, QUADETOR.Communication.AbstractChannel commChanel, int fnc, int start, int cnt)
        {
            lock (commChanel)
            {
                //Send to COM

                if (commChanel == null)
                    throw new System.IO.IOException("Unspecified communication chanel.");
                if (!this.isComOpen(commChanel))
                {
                    this.OnConnectionProblem();
                    return null;
                }

                try
                {

                    // The unit address is the url's device address, and fnc, start and cnt go
                    // straight into the request.
                    MessageQuadetorLong msg = QUADETOR.Structures.MessageQuadetorLong.getModubRegisters((int)(deviceUrl.deviceAddress), fnc, start, cnt);
                    // Pending input is dropped first, so a late byte from an earlier exchange is
                    // not read as this reply's header.
                    commChanel.readAllData(deviceUrl, false);
                    if (commChanel.write(deviceUrl, msg))
                    {
                        // A Modbus TCP reply starts with the 7-byte MBAP header, then the function
                        // code (byte 7) and the byte count (byte 8). That is why 9 bytes are read
                        // first and the data length is taken from byte 8.
                        QUADETOR.Structures.ByteArray ba = commChanel.read(deviceUrl, 9);
                        // A missing header means no reply, and null is returned.
                        if (ba == null)
                            return null;
                        // A function code above 127 has the high bit set, which is a Modbus
                        // exception reply; null is returned instead of data.
                        if (ba.bytes[7] > 127)
                            return null;
                        // In an exception reply byte 8 holds the exception code instead of a
                        // count. The check above returns before it is used, and those 9 bytes are
                        // the whole exception reply, so nothing is left unread.
                        int lenReply = ba.bytes[8];
                        // Only the register data is returned, without the header. For example, cnt
                        // = 4 registers gives a byte count of 8, so 8 bytes come back.
                        ba = commChanel.read(deviceUrl, lenReply);
                        return ba;
                    }
                }
                catch (System.IO.IOException e)
                {
                    log.Error("Communication error");
                    log.Debug(e.Message, e);
                }
                catch (QUADETOR.Communication.WrongReplyException e)
                {
                    log.Error("Missing or incorrect reply.");
                    log.Debug(e.Message, e);
                }
                catch (Exception e)
                {
                    log.Fatal("Unexpected communication error");
                    log.Debug(e.Message, e);
                }
                return null;
            }
        }



        /// <summary>
        /// The same register read with RTU framing, addressed to devAdr. It returns the data bytes
        /// without the address, function code, byte count or CRC.
        /// </summary>
        public ByteArray _GetModbusData485(DeviceUrl deviceUrl, byte devAdr, QUADETOR.Communication.AbstractChannel commChanel, int fnc, int start, int cnt)
        {
            lock (commChanel)
            {
                //Send to COM

                if (commChanel == null)
                    throw new System.IO.IOException("Unspecified communication chanel.");
                if (!this.isComOpen(commChanel))
                {
                    this.OnConnectionProblem();
                    return null;
                }

                try
                {

                    // The address comes from devAdr, which the callers in this class fill with the
                    // url's device address.
                    MessageQuadetorLong msg = MessageQuadetorLong.getModubRegisters485(devAdr, fnc, start, cnt);
                    commChanel.readAllData(deviceUrl, false);
                    if (commChanel.write(deviceUrl, msg))
                    {
                        // An RTU reply starts with address, function code and byte count, so 3
                        // bytes are read to learn how much data follows.
                        QUADETOR.Structures.ByteArray ba = commChanel.read(deviceUrl, 3);
                        if (ba == null)
                            return null;
                        // In an exception reply byte 2 is the exception code, and only the two CRC
                        // bytes that follow are left unread. The flush at the start of the next
                        // request discards them.
                        if (ba.bytes[1] > 127)
                            return null;
                        // Byte 2 is the byte count, two per register; for example cnt 3 gives 6
                        // data bytes.
                        int lenReply = ba.bytes[2];
                        ba = commChanel.read(deviceUrl, lenReply);
                        // The two trailing CRC bytes are read and dropped so they do not stay in
                        // the input for the next request. They are not checked here.
                        commChanel.read(deviceUrl, 2);
                        return ba;
                    }
                }
                catch (System.IO.IOException e)
                {
                    log.Error("Communication error");
                    log.Debug(e.Message, e);
                }
                catch (QUADETOR.Communication.WrongReplyException e)
                {
                    log.Error("Missing or incorrect reply.");
                    log.Debug(e.Message, e);
                }
                catch (Exception e)
                {
                    log.Fatal("Unexpected communication error");
                    log.Debug(e.Message, e);
                }
                return null;
            }
        }

        /// <summary>
        /// Writes raw register bytes starting at register start, choosing the framing from
        /// ModbusType the same way as GetModbusData.
        /// </summary>
        public bool SetModbusData(DeviceUrl deviceUrl, int start, object data)
        {
            QUADETOR.Communication.AbstractChannel commChanel = QUADETOR.Communication.CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            byte deviceAddress = deviceUrl.deviceAddress;

            // Write dispatch uses the same rule as GetModbusData. An unknown ModbusType reports
            // false without sending.
            if (deviceUrl.ModbusType == DeviceUrl.EModbusType.Auto)
            {
                if (deviceUrl.isTCP || deviceUrl.isTLS)
                    return _SetModbusData(deviceUrl, commChanel, start, data);
                else
                    return _SetModbusData485(deviceUrl, deviceUrl.deviceAddress, commChanel, start, data);
            }
            else if (deviceUrl.ModbusType == DeviceUrl.EModbusType.RS_485)
                return _SetModbusData485(deviceUrl, deviceUrl.deviceAddress, commChanel, start, data);
            else if (deviceUrl.ModbusType == DeviceUrl.EModbusType.TCP)
                return _SetModbusData(deviceUrl, commChanel, start, data);

            return false;

        }

        /// <summary>
        /// Writes data, which must be a byte[], to registers starting at start with RTU framing.
        /// true means the reply was not a Modbus exception. The echoed fields and the CRC are read
        /// but not checked.
        /// </summary>
        public bool _SetModbusData485(DeviceUrl deviceUrl, byte DeviceAddress, QUADETOR.Communication.AbstractChannel commChanel, int start, object data)
        {
            lock (commChanel)
            {
                //Send to COM

                if (commChanel == null)
                    throw new System.IO.IOException("Unspecified communication chanel.");

                if (!this.isComOpen(commChanel))
                {
                    this.OnConnectionProblem();
                    return false;
                }

                try
                {
                    // data must be a byte[]; any other type throws InvalidCastException, which is
                    // logged by the last catch and reported as false.
                    MessageQuadetorLong msg = QUADETOR.Structures.MessageQuadetorLong.setModubRegisters485(DeviceAddress, start, (byte[])data);
                    // Pending input is dropped first, so the reply bytes read next belong to this
                    // write.
                    commChanel.readAllData(deviceUrl, false);
                    if (commChanel.write(deviceUrl, msg))
                    {
                        // For an RTU write the first 2 bytes are address and function code. A
                        // function code above 127 is an exception reply.
                        QUADETOR.Structures.ByteArray ba = commChanel.read(deviceUrl, 2);
                        if (ba == null)
                            return false;
                        // An RTU exception reply has 3 more bytes after these two, the exception
                        // code and the CRC, which are left for the next flush.
                        if (ba.bytes[1] > 127)
                            return false;
                        // The rest of a normal RTU write reply is start address (2), register
                        // quantity (2) and CRC (2), 6 bytes in all. They are read to empty the
                        // line but not compared with the request.
                        int lenReply = 6;
                        ba = commChanel.read(deviceUrl, lenReply);
                        return true;
                    }
                }
                catch (System.IO.IOException e)
                {
                    log.Error("Communication error");
                    log.Debug(e.Message, e);
                }
                catch (QUADETOR.Communication.WrongReplyException e)
                {
                    log.Error("Missing or incorrect reply.");
                    log.Debug(e.Message, e);
                }
                catch (Exception e)
                {
                    log.Fatal("Unexpected communication error");
                    log.Debug(e.Message, e);

                }
                return false;
            }
        }

        /// <summary>
        /// The same register write with Modbus TCP framing. The request builder takes the start
        /// register, the data and then the unit address.
        /// </summary>
        public bool _SetModbusData(DeviceUrl deviceUrl, QUADETOR.Communication.AbstractChannel commChanel, int start, object data)
        {
            lock (commChanel)
            {
                //Send to COM

                if (commChanel == null)
                    throw new System.IO.IOException("Unspecified communication chanel.");

                if (!this.isComOpen(commChanel))
                {
                    this.OnConnectionProblem();
                    return false;
                }

                try
                {
                    // data must be a byte[]; any other type is caught by the last catch and gives
                    // false.
                    MessageQuadetorLong msg = QUADETOR.Structures.MessageQuadetorLong.setModubRegisters(start, (byte[])data, deviceUrl.deviceAddress);
                    commChanel.readAllData(deviceUrl, false);
                    if (commChanel.write(deviceUrl, msg))
                    {
                        // A Modbus TCP write reply is the 7-byte MBAP header plus the function
                        // code, then 3 more bytes are read. Byte 7 above 127 means an exception
                        // reply.
                        QUADETOR.Structures.ByteArray ba = commChanel.read(deviceUrl, 9);
                        if (ba == null)
                            return false;
                        // An exception reply is exactly these 9 bytes, with the exception code at
                        // byte 8, so nothing is left unread before returning false.
                        if (ba.bytes[7] > 127)
                            return false;
                        // These 3 bytes are read to finish the reply and are not checked. true is
                        // returned as soon as the function code is not an exception.
                        int lenReply = 3;
                        ba = commChanel.read(deviceUrl, lenReply);
                        return true;
                    }
                }
                catch (System.IO.IOException e)
                {
                    log.Error("Communication error");
                    log.Debug(e.Message, e);
                }
                catch (QUADETOR.Communication.WrongReplyException e)
                {
                    log.Error("Missing or incorrect reply.");
                    log.Debug(e.Message, e);
                }
                catch (Exception e)
                {
                    log.Fatal("Unexpected communication error");
                    log.Debug(e.Message, e);

                }
                return false;
            }
        }
        #endregion

        #endregion
    }
}
