/*
 * Runs a small SNMP agent for the service. The enabled flag and UDP port are kept in SNMP.xml in
 * the host's config folder. Start spawns a background thread that retries binding a UDP socket. An
 * asynchronous receive callback decodes each BER GetRequest, answers every requested object from
 * in-memory counters, SNMPGlobalVars constants or ServiceMainThread strings, and sends a
 * GetResponse to the sender. SNMPv1 traps are built and sent to each configured target when a
 * remoting message asks for SNMP_SENDTRAP. The enabled flag is the shared switch: Close clears it,
 * so the callback stops re-arming and the retry thread gives up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.IO;
using System.Net.Sockets;
using System.Net;
using log4net;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Remoting;
using System.Threading;
using System.Xml.Serialization;


namespace ENVIS.Online
{


    /// <summary>
    /// One instance is tied to one ServiceMainThread. Its counters, socket and enabled flag belong
    /// to the instance. Uptime, community, supported version and the enterprise and trap OIDs come
    /// from the SNMPGlobalVars singleton.
    /// </summary>
    public class SNMPMain
    {
        public static readonly ILog log = log4net.LogManager.GetLogger(typeof(SNMPMain));

        static Object Lock = new object();


        /// <summary>
        /// Statistics returned as Counter32 values under 1.3.6.1.2.1.11, the MIB-II snmp group.
        /// They exist only in memory, start at zero for each instance and are not written to
        /// SNMP.xml. ReceiveCallback bumps InPkts and OutPkts. MessageReceived bumps the request,
        /// error and bad-version counters. SendTrap bumps outTraps. Reads and increments happen on
        /// whatever thread runs the receive callback or the trap call.
        /// </summary>
        private Int32 InPkts;
        private Int32 OutPkts;
        private Int32 InBadVersions;
        private Int32 InBadCommunityNm;
        private Int32 InBadCommunityUses;
        private Int32 InASNParseErrs;
        private Int32 inTooBigs;
        private Int32 inNoSuchANames;
        private Int32 inBadValues;
        private Int32 inReadOnlys;
        private Int32 inGenErrs;
        private Int32 inTotalReqVars;
        private Int32 inTotalSetVars;
        private Int32 inGetReqs;
        private Int32 inGetNexts;
        private Int32 inSetReqs;
        private Int32 inGetResps;
        private Int32 inTraps;
        private Int32 outTooBigs;
        private Int32 outNoSuchANames;
        private Int32 outBadValues;
        private Int32 outGenErrs;
        private Int32 outGetReqs;
        private Int32 outGetNexts;
        private Int32 outSetReqs;
        private Int32 outGetResps;
        private Int32 outTraps;
        private Int32 EnableAuthTraps ;
        private Int32 SilentDrops;
        private Int32 ProxyDrops;

        public bool messageReceived = false;

        /// <summary>
        /// Host service object. It supplies the config folder for Save and Load, the device list
        /// and report strings returned for the 1.3.6.1.3.55 objects, and the queue through which
        /// ProcessMessage answers.
        /// </summary>
        private ServiceMainThread main;


        private DateTime StartTime = DateTime.Now;

        #region Listener settings
        /// <summary>
        /// Bound endpoint: any local address on the configured port, or 161 when the port is 0 or
        /// negative. Every Listen attempt rebuilds it.
        /// </summary>
        IPEndPoint ipe;
        /// <summary>
        /// Socket currently receiving. Each Listen attempt overwrites it, and Close disposes it and
        /// sets it to null, so only the most recently created socket is reachable from here.
        /// </summary>
        UdpClient listener;
        
        #endregion

        #region Setting
       
        #region Setting 

        /// <summary>
        /// Master switch for the agent, persisted as ListenerEnabled. Start needs it true before it
        /// spawns the listener thread. ReceiveCallback checks it before handling or re-arming a
        /// receive, and the retry loop checks it after each failed attempt.
        /// </summary>
        bool enabled;
        /// <summary>UDP port of the agent (SNMP.xml); 0 means the standard 161.</summary>
        int port;
        /// <summary>
        /// Writes the enabled flag and port to ConfigsFolderName + "SNMP.xml" as a MsgBody whose
        /// only filled part is SNMPSetting. The file name is appended directly to the folder
        /// string, so ConfigsFolderName must already end with a path separator. Failures are logged
        /// and swallowed, so callers such as EnableDisable and the Load error paths get no signal
        /// that the file was not written.
        /// </summary>
        public void Save()
        {
            try
            {
                // The whole MsgBody is serialized rather than SNMPSetting alone, so the file's
                // root element is MsgBody. Load must deserialize that same type to read it back.
                XmlSerializer xrs = new XmlSerializer(typeof(MsgBody));
               
                MsgBody setting = new MsgBody();
                setting.SNMPSetting = new QUADETOR.Remoting.Structures.SNMPSetting();
                setting.SNMPSetting.ListenerEnabled = this.enabled;
                setting.SNMPSetting.Port = this.port;

                // The folder is created first, because the StreamWriter below would otherwise fail
                // with an IOException when the directory is missing.
                main.CheckAndCreateFolder(main.ConfigsFolderName);
                // With append set to false any existing file is replaced whole. Encoding.Unicode
                // (UTF-16) must stay in step with the StreamReader in Load.
                using (StreamWriter srr = new StreamWriter(string.Format("{0}SNMP.xml", main.ConfigsFolderName), false, Encoding.Unicode))
                {
                    xrs.Serialize(srr, setting);
                    srr.Flush();
                }
                log.Info("Configuration saved");
            }
            catch (IOException e)
            {
                log.Error("Error while saving Configuration" + e);
            }
            catch (Exception e)
            {
                log.Fatal("Unsuported exception", e);
            }


        }

        /// <summary>
        /// Reads SNMP.xml and copies ListenerEnabled and Port into the fields. A missing file
        /// leaves the current values, which at construction are enabled = false and port = 0
        /// (listen on 161). Any read or format failure rewrites the file through Save from the
        /// values still in memory. The fields are assigned only after deserialization succeeds, so
        /// a damaged file read at construction is replaced by one holding those defaults.
        /// </summary>
        public void Load()
        {

            try
            {
                // The same concatenated path is used by Save, so both methods read and write one
                // file.
                if (File.Exists(string.Format("{0}SNMP.xml", main.ConfigsFolderName)))
                {
                    XmlSerializer xrs = new XmlSerializer(typeof(MsgBody));
                    MsgBody setting = null;
                    // The reader must use the same UTF-16 encoding the writer in Save uses, or the
                    // XML will not parse.
                    using (StreamReader srr = new StreamReader(string.Format("{0}SNMP.xml", main.ConfigsFolderName), Encoding.Unicode))
                    {
                        setting = (MsgBody)xrs.Deserialize(srr);
                    }

                    // A file whose MsgBody has no SNMPSetting element deserializes without error
                    // but leaves both fields untouched.
                    if (setting != null && setting.SNMPSetting != null)
                    {
                        this.enabled = setting.SNMPSetting.ListenerEnabled;
                        this.port = setting.SNMPSetting.Port;
                    }
                }
            }
            catch (InvalidOperationException e)
            {
                // XmlSerializer reports malformed or mismatched XML as InvalidOperationException.
                // The file is rewritten before logging, so the next start finds a readable file.
                this.Save();
                log.Error("Wrong format of SNMP.xml", e);
            }
            catch (IOException e)
            {
                // A locked or unreadable file is also overwritten from the in-memory values. If
                // the write fails too, Save only logs it.
                this.Save();
                log.Error("SNMP.xml read error", e);
            }
            catch (Exception e)
            {
                this.Save();
                log.Fatal("Unsuported exception", e);
            }

        }
        #endregion
        /// <summary>
        /// Stores the host and loads SNMP.xml but does not bind any socket. The caller has to call
        /// Start, or EnableDisable(true), before the agent answers anything.
        /// </summary>
        public SNMPMain(ServiceMainThread mainT)
        {
            this.main = mainT;
            // The default is set before Load, so a missing or unreadable file leaves the agent
            // disabled. Load may still turn it on from the file.
            enabled = false;
            Load();
        }

        /// <summary>
        /// Applies a new on/off state only when it differs from the current one, so repeated calls
        /// with the same value neither restart the listener nor rewrite SNMP.xml.
        /// </summary>
        public void EnableDisable(bool Enabled)
        {
            if (enabled != Enabled)
            {
                // The flag is assigned before Start runs, because Start does nothing while enabled
                // is false.
                enabled = Enabled;
                if (this.enabled == false)
                {
                    log.Debug("SNMP listener stopping");
                    // Close disposes the socket. Any receive callback that still runs afterwards
                    // sees enabled false and returns without posting another receive.
                    Close();
                }
                else Start();
                // Persists the new state in both directions, so the next construction loads it.
                Save();
            }
        }

        /// <summary>
        /// Starts listening without blocking the caller. Nothing happens unless enabled is true.
        /// Otherwise BeginSNMPReceive runs on its own thread, so its one-second retries and
        /// 15-minute pauses never hold up the code that called Start.
        /// </summary>
        public void Start()
        {
            try
            {
                if (enabled)
                {
                    log.Error("SNMP Listener starting");
                    // IsBackground means this thread never keeps the process alive, including
                    // while it sleeps between bind attempts.
                    Thread th = new Thread(new ThreadStart(BeginSNMPReceive)) {Name = "BeginSNMPReceive", IsBackground = true};
                    th.Start();
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// Stops the agent. enabled is cleared first, so that ReceiveCallback, which may run once
        /// more when the socket is closed, returns instead of calling BeginReceive again, and so
        /// that a running retry loop gives up. SNMP.xml is not touched; only EnableDisable persists
        /// the change.
        /// </summary>
        public void Close()
        {
            try
            {
                enabled = false;
                if (this.listener != null)
                {
                    this.listener.Close();
                    // Nulling the field lets a repeated Close skip the socket entirely.
                    this.listener = null;
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        #endregion
       
        #region Reciever settings

        /// <summary>
        /// Completion handler for the BeginReceive posted in Listen and re-posted here. It reads
        /// one datagram and passes it to MessageReceived. If a reply was built, it sends that reply
        /// to the datagram's source address and port. Every exception is logged, and the finally
        /// block posts the next BeginReceive with the same UdpState, so one bad packet does not
        /// stop the agent.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            // Returning before the try block also skips the finally, which is what ends the
            // receive chain after Close.
            if (!enabled)
            {
                return;
            }
            // The socket and endpoint travel in the UdpState given to BeginReceive. The callback
            // therefore works on the socket that was armed, even if the listener field has since
            // been replaced.
            UdpClient u = ((UdpState)(ar.AsyncState)).Listener;
            IPEndPoint e = ((UdpState)(ar.AsyncState)).EndPt;

            try
            {
                // EndReceive overwrites e with the sender's address and port, which the reply
                // below goes to.
                Byte[] receiveBytes = u.EndReceive(ar, ref e);
                List<byte> t = null;

                // Returns null when parsing or building failed; in that case no reply is sent.
                t = MessageReceived(receiveBytes);
                // Counted after parsing, so packets that MessageReceived rejected are counted as
                // well.
                InPkts++;
                if (t != null)
                {
                    // OutPkts grows only when Send reports success. Send returns false on the
                    // socket and argument errors it catches.
                    if (Send(e.Address, e.Port, t))
                        OutPkts++;
                }

            }
            catch (ObjectDisposedException ex)
            {
                log.Error("Object disposed: ", ex);
            }
            catch (SocketException ex)
            {
                log.Error("Socket Exception: ", ex);
            }
            catch (InvalidOperationException ex)
            {
                log.Error("Invalid Operation Exception: ", ex);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                u.BeginReceive(new AsyncCallback(ReceiveCallback), (UdpState)(ar.AsyncState));
            }
        }
        
        #endregion

        #region GetSettings

        /// <summary>
        /// Fills the body of a remoting message with the current enabled flag. The body is created
        /// if it is missing.
        /// </summary>
        public void GetSetting(Msg Mes)
        {
            if (Mes.bd == null)
            {
                Mes.bd = new MsgBody();
            }
            // Any SNMPSetting already in the body is replaced by a fresh one; only ListenerEnabled
            // is copied into it, not the port.
            Mes.bd.SNMPSetting = new QUADETOR.Remoting.Structures.SNMPSetting();
            Mes.bd.SNMPSetting.ListenerEnabled = enabled;
        }

        #endregion
        /// <summary>
        /// Retry loop run on the listener thread. Listen is tried about once per second. After the
        /// 14th consecutive failure the counter is reset and the thread sleeps 15 minutes before
        /// the next round. Because i goes back to 0 once it reaches 14, the i &lt; 15 guard never
        /// ends the loop; it ends when Listen succeeds or enabled has been cleared. Example: a port
        /// held by another socket gives 14 attempts a second apart, then a quarter-hour pause, then
        /// 14 more.
        /// </summary>
        private void BeginSNMPReceive()
        {
            int i = 0;
            while (!Listen() && i < 15)
            {
                // Stops retrying once Close or EnableDisable(false) has cleared the flag.
                if (!enabled) return;
                i++;
                log.Error("Failed to start listening SNMP: try #" + i.ToString());
                Thread.Sleep(1000);
                if (i >= 14)
                {
                    log.Error(string.Format("Failed to start listening SNMP for {0} times, next try in 15 minutes", i) );
                    i = 0;
                    System.Threading.Thread.Sleep(new TimeSpan(0, 15, 0));
                }
            }
        }



        #region General SNMP methods
        /// <summary>
        /// Binds a UdpClient and posts the first asynchronous receive. It returns true as soon as
        /// the receive is posted. Any failure, such as the port already being bound, is logged and
        /// reported as false so BeginSNMPReceive can try again.
        /// </summary>
        private bool Listen()
        {
            try
            {
                
                    // IPAddress.Any accepts requests on every local interface. A port of 0 or less
                    // from the settings means the standard SNMP port 161.
                    ipe = new IPEndPoint(IPAddress.Any, port > 0 ? port : 161);
                    listener = new UdpClient(ipe);
                    UdpState s = new UdpState();
                    s.EndPt = ipe;
                    s.Listener = listener;
                    // Packets are only handled after this call. Every later receive is posted by
                    // ReceiveCallback itself, reusing the same UdpState.
                    listener.BeginReceive(new AsyncCallback(ReceiveCallback), s);
                    return true;
                
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return false;
        }



        /// <summary>
        /// Parses one datagram as an SNMP message and builds the encoded GetResponse. ptr walks the
        /// layout: outer Sequence, version, community, PDU tag, PDU length, request id, two more
        /// Int32 fields, varbind list. Varbinds are processed only for a GetRequest PDU, each OID
        /// going through GetReplyVarbindByOID. Any exception, including the "Invalid message" ones
        /// from the decode helpers, makes the method return null.
        /// </summary>
        private List<byte> MessageReceived(byte[] bytes)
        {
            int ptr = 0;//pointer to where we are reading byte array
            List<byte> ret = new List<byte>();
            try
            {
                // Worked example, a v1 GetRequest for 1.3.6.1.2.1.1.5.0 in 40 bytes: 30 26 / 02 01
                // 00 / 04 06 'public' / A0 19 / 02 01 07 / 02 01 00 / 02 01 00 / 30 0E / 30 0C /
                // 06 08 2B 06 01 02 01 01 05 00 / 05 00. The outer length 0x26 = 38 equals 40
                // minus the 2 header bytes. The PDU length 0x19 = 25 equals 40 minus 15. The list
                // length 0x0E = 14 equals 40 minus 26.
                if (bytes[ptr] == (byte)EncodedDataType.Sequence)
                {
                    ptr++;

                    List<byte> data = new List<byte>();
                    // The decode helpers take a List, so the bytes are copied. The tag checks
                    // below still read the original array at the same index, which holds the same
                    // values.
                    data.AddRange(bytes);

                    // The outer length must run exactly to the end of the datagram; extra or
                    // missing bytes throw "Invalid message".
                    DecodeAnCheckLength(data, ref ptr);
                    // GetVersion leaves ptr on the version value byte, hence the ptr++ before the
                    // community string is read.
                    int version = GetVersion(data, ref ptr);

                    ptr++;
                    // The community string is kept only to be echoed in the reply; it is not
                    // compared with any configured value.
                    String CommunityString = GetOctetString(data, ref ptr);

                    // The PDU tag byte is taken as is. The PDU length after it must again end
                    // exactly at the datagram's end; in the example ptr is 13 here and 15 after
                    // the length.
                    byte pduType = data[ptr];

                    ptr++;
                    DecodeAnCheckLength(data, ref ptr);


                    int RequestID = 0;
                    Errors err = Errors.NoError;
                    int ErrIndex = 0;
                    // SNMP encodes a GetRequest with the tag 0xA0, as in the example. For other
                    // PDU types no varbind is examined and none of the counters below change.
                    if ((DataType)(pduType) == DataType.GetRequestPDU)
                    {
                        inGetReqs++;
                        // The request id is echoed in the reply so the manager can pair it with
                        // its request; 7 in the example.
                        RequestID = GetInteger32(data, ref ptr);
                        // These two Int32 fields are read only to move ptr up to the varbind list;
                        // their values are not used afterwards.
                        int NonRepeaters = GetInteger32(data, ref ptr);
                        int maxrepetitions = GetInteger32(data, ref ptr);

                        // The varbind list must be a Sequence whose length again ends exactly at
                        // the datagram's end. In the example ptr is 24 here and 26 after the
                        // length.
                        if (bytes[ptr] == (byte)EncodedDataType.Sequence)
                        {
                            ptr++;
                            int Varbindlistlen = DecodeAnCheckLength(data, ref ptr);

                            bool cont = true;
                            // An empty list (length 0) skips the loop, and the reply then carries
                            // an empty varbind list with no error.
                            if (Varbindlistlen == 0)
                            {
                                cont = false;
                            }
                            // Versions above SNMPGlobalVars.SupportedSNMPVersion are not parsed
                            // further. A reply is still built, with GeneralError and no varbinds,
                            // and InBadVersions is counted. On the wire v1 is 0 and v2c is 1, so a
                            // supported version of 1 lets both through.
                            if (version <= SNMPGlobalVars.instance.SupportedSNMPVersion)
                            {
                                while (cont == true)
                                {
                                    // Each varbind is a Sequence holding an OID and a value. Its
                                    // own length is decoded only to step over it, without the
                                    // end-of-datagram check.
                                    if (bytes[ptr] == (byte)EncodedDataType.Sequence)
                                    {
                                        ptr++;
                                        DecodeLength(data, ref ptr); //Varbindlistlen

                                        // A varbind that does not start with an OID throws
                                        // "Invalid message", which discards the whole reply.
                                        if (data[ptr] == (byte)EncodedDataType.OID)
                                        {
                                            // GetOID leaves ptr on the value tag; in the example
                                            // ptr moves from 28 to 38.
                                            byte[] OID = GetOID(data, ref ptr);

                                            // The request's value is read only to move ptr: a Null
                                            // must have length 0, and Int32, OctetString and OID
                                            // values are decoded and dropped. Any other value tag
                                            // leaves ptr on that tag, so the next pass finds it
                                            // instead of a Sequence and throws "Invalid message".
                                            if (data[ptr] == (byte)EncodedDataType.Null)
                                            {
                                                ptr++;
                                                if (DecodeLength(data, ref ptr) != 0)
                                                {
                                                    throw (new Exception("Invalid message"));
                                                }
                                            }
                                            else if (data[ptr] == (byte)EncodedDataType.Int32)
                                            {
                                                int val = GetInteger32(data, ref ptr);
                                            }
                                            else if (data[ptr] == (byte)EncodedDataType.OctetString)
                                            {
                                                string val = GetOctetString(data, ref ptr);
                                            }
                                            else if (data[ptr] == (byte)EncodedDataType.OID)
                                            {
                                                byte[] val = GetOID(data, ref ptr);
                                            }

                                            // The list length was checked to end exactly at the
                                            // datagram's end, so reaching data.Count means this
                                            // was the last varbind. In the example ptr goes 26,
                                            // then 28 after the varbind header, 38 after the OID
                                            // and 40 after the Null. That equals Count, so the
                                            // loop stops after one lookup.
                                            if (ptr == data.Count)
                                            { cont = false; }

                                            // The reply varbind is appended even when the lookup
                                            // fails; it then holds the OID with a Null value. The
                                            // first failure stops the loop, so later varbinds in
                                            // the request are neither parsed nor answered.
                                            ret.AddRange(GetReplyVarbindByOID(OID, ref err, ref ErrIndex));
                                            if (err != Errors.NoError)
                                            {
                                                cont = false;
                                            }
                                            // Counted once per looked-up varbind, including the
                                            // one that failed.
                                            inTotalReqVars++;
                                        }
                                        else
                                        {
                                            throw (new Exception("Invalid message"));
                                        }
                                    }
                                    else
                                    {
                                        throw (new Exception("Invalid message"));
                                    }
                                }
                            }
                            else
                            {
                                err = Errors.GeneralError;
                                InBadVersions++;
                            }

                            if (ret != null)
                            {
                                // The collected varbinds are wrapped as the varbind-list Sequence
                                // before the PDU header fields are put in front of them.
                                SNMPLogic.instance.SetType(ret, DataType.Sequence);

                                // The error kind sent back is counted once per reply in its
                                // matching out-counter.
                                if (err == Errors.GeneralError)
                                {
                                    outGenErrs++;
                                }
                                else if (err == Errors.NmOfReqObjNotFound)
                                {
                                    outNoSuchANames++;
                                }
                                else if (err == Errors.MsgToLrgToTrans)
                                {
                                    outTooBigs++;
                                }

                                int Ver = version;
                                // Every Insert call uses offset 0, so fields are supplied
                                // last-first. The finished message reads version, community,
                                // GetResponse tag, request id, error status, error index, varbind
                                // list. For the example, the reply echoes version 0, community
                                // 'public' and request id 7, with NoError and error index 0.
                                SNMPLogic.instance.InsertInt32(ret, ErrIndex, 0);//ErrorIndex
                                SNMPLogic.instance.InsertInt32(ret, (int)err, 0);//ErrorStatus
                                SNMPLogic.instance.InsertInt32(ret, RequestID, 0);//RequestID
                                // Tagging at this point wraps request id, status, index and list
                                // as the GetResponse PDU. Community and version then go in front,
                                // and the final Sequence wraps the whole message.
                                SNMPLogic.instance.SetType(ret, DataType.GetResponsePDU);
                                SNMPLogic.instance.InsertOctetString(ret, CommunityString, 0);
                                SNMPLogic.instance.InsertInt32(ret, Ver, 0);
                                SNMPLogic.instance.SetType(ret, DataType.Sequence);
                                outGetResps++;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // Only plain Exception instances, the "Invalid message" errors raised by the
                // decode helpers, are logged here. Index or argument errors from a truncated
                // packet are dropped without a log line here. Either way null is returned and no
                // reply goes out.
                if (ex.GetType() == typeof(Exception))
                {
                    log.Error(ex);
                }
                ret = null;
            }
            return ret;
        }

        /// <summary>
        /// Reads a BER length at ptr and requires it to equal the number of bytes left in the
        /// datagram; this validates the outer message, the PDU and the varbind list. Short form:
        /// one byte below 0x80 is the length itself, so 0x26 gives 38. Long form: 0x8N says N
        /// following bytes hold the length big-endian, so 81 A0 gives 160. More than 4 length bytes
        /// throws. On return ptr is on the first content byte.
        /// </summary>
        private int DecodeAnCheckLength(List<byte> data, ref int ptr)
        {
            int len = 1;

            if ((data[ptr] & 0x80) == 0x80)
            {
                len = data[ptr] & 0x7F;
                ptr++;
            }

            if (len > 4) throw (new Exception("Invalid message: Invalid length of field"));
            byte[] bytes = new byte[4];

            // The length bytes are copied right-aligned into a 4-byte big-endian buffer. In short
            // form len stays 1 and the copy takes the length byte itself, which is why ptr was not
            // advanced in that case.
            data.CopyTo(ptr, bytes, 4 - len, len);

            // BitConverter reads in machine byte order, so the big-endian buffer is reversed on
            // little-endian hosts before the conversion.
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);

            int value = BitConverter.ToInt32(bytes, 0);
            ptr = ptr + len;
            // Comparing with the bytes left, rather than only bounding the length, rejects both
            // truncated datagrams and trailing bytes after the field.
            if (data.Count - ptr != value)
                throw (new Exception("Invalid message: Length of message doesnt agree with its content."));

            return value;
        }

        /// <summary>
        /// Same decoding as DecodeAnCheckLength, without the end-of-datagram check. It serves
        /// nested fields such as varbinds, strings, OIDs and integers, which are followed by more
        /// data. Example: 08 returns 8 and moves ptr by 1; 82 01 2C returns 300 and moves ptr by 3.
        /// </summary>
        private int DecodeLength(List<byte> data, ref int ptr)
        {
            int len = 1;

            if ((data[ptr] & 0x80) == 0x80)
            {
                len = data[ptr] & 0x7F;
                ptr++;
            }
            if (len > 4) throw (new Exception("Invalid message: Invalid length of field"));
            byte[] bytes = new byte[4];

            data.CopyTo(ptr, bytes, 4 - len, len);

            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);

            int value = BitConverter.ToInt32(bytes, 0);
            ptr = ptr + len;
            return value;
        }

        /// <summary>
        /// Checks that the version is an Int32 with a one-byte length and a value from 0 to 3, then
        /// returns it. Unlike the other readers it leaves ptr on the value byte rather than after
        /// it, so the caller must step past it. Example: 02 01 01 returns 1 with ptr on the final
        /// 01.
        /// </summary>
        private int GetVersion(List<byte> data, ref int ptr)
        {
            if (data[ptr] != (byte)EncodedDataType.Int32) throw (new Exception("Invalid message: Invalid type"));

            ptr++;
            if (data[ptr] != (byte)1) throw (new Exception("Invalid message: Invalid length of field"));

            ptr++;
            if (data[ptr] > (byte)3) throw (new Exception("Invalid message: Invalid version (exists only v1 v2 v3)"));
            return data[ptr];
        }

        /// <summary>
        /// Reads an OctetString (tag, BER length, bytes) as ASCII and leaves ptr after the last
        /// byte; ASCII decoding turns bytes above 0x7F into '?'. A zero length returns an empty
        /// string with ptr already past the length. Example: 04 06 followed by six bytes returns a
        /// six-character string and moves ptr by 8.
        /// </summary>
        private string GetOctetString(List<byte> data, ref int ptr)
        {
            int lentoread = 0;
            string ret = "";
            if (data[ptr] != (byte)EncodedDataType.OctetString) throw (new Exception("Invalid message: Invalid type"));

            ptr++;

            lentoread = DecodeLength(data, ref ptr);
            if (lentoread == 0)
            {
                return "";
            }

            byte[] d = new byte[lentoread];
            // A length running past the end of the list makes CopyTo throw an ArgumentException,
            // which reaches MessageReceived and drops the reply.
            data.CopyTo(ptr, d, 0, lentoread);

            ptr = ptr + lentoread;
            return Encoding.ASCII.GetString(d);
        }

        /// <summary>
        /// Returns the raw content bytes of an OID field, without tag or length, which is the form
        /// GetReplyVarbindByOID matches byte by byte; ptr ends after the content. Example: 06 08 2B
        /// 06 01 02 01 01 05 00 returns eight bytes and moves ptr by 10.
        /// </summary>
        private byte[] GetOID(List<byte> data, ref int ptr)
        {
            if (data[ptr] != (byte)EncodedDataType.OID) throw (new Exception("Invalid message: Invalid type"));
            ptr++;
            int lentoread = DecodeLength(data, ref ptr);

            byte[] ret = new byte[lentoread];

            data.CopyTo(ptr, ret, 0, lentoread);

            ptr = ptr + lentoread;

            return ret;
        }

        /// <summary>
        /// Reads an Int32 field of up to 4 content bytes, right-aligned into a big-endian buffer.
        /// Example: 02 01 07 gives 7 and 02 02 01 00 gives 256, each leaving ptr after the content.
        /// A length above 4 makes the destination offset negative, so CopyTo throws
        /// ArgumentOutOfRangeException, which is logged and rethrown.
        /// </summary>
        private int GetInteger32(List<byte> data, ref int ptr)
        {
            int val = 0;
            // The catch clauses below log and rethrow. ArgumentNullException and
            // ArgumentOutOfRangeException derive from ArgumentException, so they must stay ahead
            // of its clause or the compiler rejects them. The type-mismatch Exception thrown first
            // is not caught here.
            try
            {
                if (data[ptr] != (byte)EncodedDataType.Int32) throw (new Exception("Invalid message: Invalid type"));
                ptr++;

                int lentoread = DecodeLength(data, ref ptr);

                byte[] d = new byte[4];

                data.CopyTo(ptr, d, 4 - lentoread, lentoread);


                // ptr is advanced before the byte order is fixed; the conversion works only on the
                // local copy.
                ptr = ptr + lentoread;
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(d);
                }

                val = BitConverter.ToInt32(d, 0);
            }
            catch (ArgumentNullException ex)
            {
                log.Error(ex);
                throw (ex);
            }
            catch (RankException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (ArgumentException ex)
            {
                log.Error(ex);
                throw ex;
            }
            return val;
        }


        /// <summary>
        /// Builds one response varbind for a GetRequest OID by matching its BER content bytes one
        /// position at a time. Known objects get their current value; anything else gets a Null
        /// value and sets Error to NmOfReqObjNotFound. An exception, for example from an empty OID,
        /// is logged and rethrown to MessageReceived, which then drops the whole reply.
        /// </summary>
        private List<byte> GetReplyVarbindByOID(byte[] OID, ref Errors Error, ref int ErrIndex)
        {
            List<byte> ret = new List<byte>();
            try
            {
                List<byte> vblist = new List<byte>();

                int k = 0;
                // A first byte of 43 is the BER packing of the first two arcs 1.3 (40 × 1 + 3).
                // Each later byte is matched as one arc, so only arcs below 128 are recognised.
                // Each step is guarded by k < OID.Length - 1, so a shorter OID never indexes past
                // the array. Worked: 1.3.6.1.2.1.1.3.0 arrives as 43 6 1 2 1 1 3 0 and reaches the
                // uptime value.
                if (OID[k] == 43)//just discard
                {
                    if (k < OID.Length - 1)
                    {
                        k++;
                        if (OID[k] == 6)//just discard
                        {
                            if (k < OID.Length - 1)
                            {
                                k++;
                                if (OID[k] == 1)//iso (just discard)
                                {
                                    if (k < OID.Length - 1)
                                    {
                                        k++;
                                        if (OID[k] == 2)//org (just discard)
                                        {
                                            if (k < OID.Length - 1)
                                            {
                                                k++;
                                                if (OID[k] == 1)//dod (just discard)
                                                {
                                                    if (k < OID.Length - 1)
                                                    {
                                                        k++;
                                                        if (OID[k] == 1)//internet (just discard)
                                                        {
                                                            if (k < OID.Length - 1)
                                                            {
                                                                k++;
                                                                // Reached with bytes 43 6 1 2 1 1, the MIB-II system
                                                                // group. Byte 6 picks the object and byte 7 must be
                                                                // the instance 0. For example 43 6 1 2 1 1 1 0
                                                                // returns SNMPGlobalVars.description as an
                                                                // OctetString, and 43 6 1 2 1 1 1 1 gets Null with
                                                                // not-found.
                                                                if (OID[k] == 1)//system group (just discard)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)//system.sysDescr.0 (const).
                                                                        {
                                                                            SNMPLogic.instance.AddOctetString(vblist, SNMPGlobalVars.instance.description);

                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }
                                                                }
                                                                else if (OID[k] == 2)//sysObjectID.0 (enterprise oid)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)//system.sysObjectID.0  (Const.)
                                                                        {
                                                                            // The enterprise OID bytes held in SNMPGlobalVars
                                                                            // are added as they are, through AddByteArray.
                                                                            SNMPLogic.instance.AddByteArray(vblist, SNMPGlobalVars.instance.EnterprisseOID);


                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }
                                                                }
                                                                else if (OID[k] == 3)//sysUpTime.0  (timeTicks)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            // Uptime is whole seconds since
                                                                            // SNMPGlobalVars.StartTime, truncated by the int
                                                                            // cast. Started 90.7 s ago gives 90, which is handed
                                                                            // to AddTimeTicks.
                                                                            int up = (int)(DateTime.Now - SNMPGlobalVars.instance.StartTime).TotalSeconds;
                                                                            SNMPLogic.instance.AddTimeTicks(vblist, up);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }
                                                                }
                                                                else if (OID[k] == 4)//sysContact.0 (string)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            // Contact and name come from SNMPGlobalVars on every
                                                                            // request, so changes there show up at the next
                                                                            // query.
                                                                            SNMPLogic.instance.AddOctetString(vblist, SNMPGlobalVars.instance.contact);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 5)//sysName.0 (string)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddOctetString(vblist, SNMPGlobalVars.instance.name);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 6)//sysLocation.0 (string)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            // The location is a fixed single space, not a
                                                                            // configured value.
                                                                            string location = " ";
                                                                            SNMPLogic.instance.AddOctetString(vblist, location);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }
                                                                }
                                                                else //unknown
                                                                {
                                                                    // Any other object under the system group, such as
                                                                    // byte 6 equal to 7, gets Null with not-found.
                                                                    SNMPLogic.instance.AddNull(vblist);
                                                                    Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                SNMPLogic.instance.AddNull(vblist);
                                                                Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                            }
                                                        }
                                                        else if (OID[k] == 11)//snmp group (just discard)
                                                        {
                                                            if (k < OID.Length - 1)
                                                            {
                                                                k++;
                                                                if (OID[k] == 1)//snmpInPkts.0 (counter32) - (no of pkts recieved)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            // The counter value is read at the moment of the
                                                                            // request; InPkts does not yet include the packet
                                                                            // being answered, since ReceiveCallback increments
                                                                            // it afterwards.
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.InPkts);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }
                                                                }
                                                                else if (OID[k] == 2)//snmpOutPkts.0 (counter32) - (no of pkts transmitted)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.OutPkts);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = Online.Errors.NmOfReqObjNotFound;
                                                                    }
                                                                }
                                                                else if (OID[k] == 3)//snmpInBadVersions.0 (counter32) - (no of pkts recieved with bad version number)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.InBadVersions);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }
                                                                }
                                                                else if (OID[k] == 4)//snmpInBadCommunityNames.0 (counter32) - (no of pkts where community name doesnt agree)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            // For this object, and likewise for sub-identifiers
                                                                            // 5, 6, 19, 30, 31 and 32, both branches answer Null
                                                                            // with NmOfReqObjNotFound. These objects are
                                                                            // reported as absent even for instance 0.
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }
                                                                }
                                                                else if (OID[k] == 5)//snmpInBadCommunityUses.0 (counter32) - (no of pkts where community name doesnt agree with community allowed community operations)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }
                                                                }
                                                                else if (OID[k] == 6)//snmpInASNParseErrs.0 (counter32) - (no of asn errors)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }
                                                                }
                                                                else if (OID[k] == 8)//snmpInTooBigs.0(counter32) - (no of pkts received with errorstatus toobig)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.inTooBigs);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 9)//snmpInNoSuchNames.0(counter32) - (no of pkts received with errorstatus nosuchname)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.inNoSuchANames);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }
                                                                }
                                                                else if (OID[k] == 10)//snmpInBadValues.0(counter32) - (no of pkts received with errorstatus wrong value)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.inBadValues);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 11)//snmpInReadOnlys,0 (counter32) - (no of pkts received with vaalue readonly)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.inReadOnlys);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 12)//snmpInGenError.0 (counter32) - (no of pkts received with errorstatus general)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.inGenErrs);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 13)//snmpInTotalReqVars.0 (counter32) - (total no of recieved variable data)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.inTotalReqVars);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 14)//snmpInTotalSetVars.0 (counter32) - (total no of variable data received with set PDU)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.inTotalSetVars);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 15)//snmpInGetRequests.0 (counter32) - (total no of received requests)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            // The request currently being answered is already
                                                                            // included, because MessageReceived increments
                                                                            // inGetReqs before looking up any varbind.
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.inGetReqs);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 16)//snmpInGetNext.0 (counter32) - (total no of received get one)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.inGetNexts);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 17)//snmpInSetRequests,0 (counter32) - (total no of received set requests)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.inSetReqs);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 18)//snmpInGetResponses.0 (counter32) - (total no of recieved responses)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.inGetResps);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }
                                                                }
                                                                else if (OID[k] == 19) //snmpInTraps.0 (counter32) - (total no of recieved traps)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }
                                                                }
                                                                else if (OID[k] == 20)//snmpOutTooBigs ,0 (counter32) - (total no of replies with errorstatus toobig)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.outTooBigs);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 21)//snmpOutNoSuchNames.0(counter32) - (total no of replies with errorstatus nosuchname)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.outNoSuchANames);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 22)//snmpOutBadValues,0 (counter32) - (total no of replies with wrong value)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.outBadValues);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 24)//snmpOutGenErrs.0 (counter32) - (total no of replies with general error)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.outGenErrs);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 25)//snmpOutGetRequests,0 (counter32) - (total no of requests sent)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.outGetReqs);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 26)//snmpOutGetNexts.0 (counter32) - (total no of get one sent)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.outGetNexts);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 27)//snmpOutSetRequests.0 (counter32) - (total no of set requests sent)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.outSetReqs);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 28)//snmpOutGetResponses.0 (counter32) - (total no of responses sent)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            // The reply being built is not yet included;
                                                                            // outGetResps grows only after MessageReceived
                                                                            // finishes this response.
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.outGetResps);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 29)//snmpOutTraps.0 (counter32) - (total no of sent traps)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddCounter32(vblist, this.outTraps);
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 30)//snmpEnableAuthTraps.0 (counter32) - (is authorize tracing allowed? TrapOID defined in TrapPDU)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 31)//snmpSilentDrops,0 (counter32) - (total no of responses overflowing buffer - ignored silently)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }

                                                                }
                                                                else if (OID[k] == 32)//snmpProxyDrops.0 (counter32) - (total no of possible proxies ignored silently)
                                                                {
                                                                    if (k < OID.Length - 1)
                                                                    {
                                                                        k++;
                                                                        if (OID[k] == 0)
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                        else
                                                                        {
                                                                            SNMPLogic.instance.AddNull(vblist);
                                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        SNMPLogic.instance.AddNull(vblist);
                                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Any other snmp-group counter number gets Null with
                                                                    // not-found, which also ends the request loop in
                                                                    // MessageReceived.
                                                                    SNMPLogic.instance.AddNull(vblist);
                                                                    Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                SNMPLogic.instance.AddNull(vblist);
                                                                Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                            }

                                                        }
                                                        else
                                                        {
                                                            SNMPLogic.instance.AddNull(vblist);
                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                        }

                                                    }
                                                    else
                                                    {
                                                        SNMPLogic.instance.AddNull(vblist);
                                                        Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                    }

                                                }
                                                else
                                                {
                                                    SNMPLogic.instance.AddNull(vblist);
                                                    Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                }
                                            }
                                            else
                                            {
                                                SNMPLogic.instance.AddNull(vblist);
                                                Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                            }

                                        }
                                        else if (OID[k] == 3)//private group (just discard)
                                        {
                                            if (k < OID.Length - 1)
                                            {
                                                k++;
                                                if (OID[k] == 55)  //SNMP extension
                                                {
                                                    if (k < OID.Length - 1)
                                                    {
                                                        k++;
                                                        if (OID[k] == 1) // List of routers
                                                        {
                                                            if (k < OID.Length - 1)
                                                            {
                                                                k++;
                                                                if (OID[k] == 0)
                                                                {
                                                                    // The device list string is fetched afresh on every
                                                                    // request, on the thread running the receive
                                                                    // callback.
                                                                    string dev = main.GetDevListStringSNMP();
                                                                    SNMPLogic.instance.AddOctetString(vblist, dev);
                                                                }
                                                                else
                                                                {
                                                                    SNMPLogic.instance.AddNull(vblist);
                                                                    Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                SNMPLogic.instance.AddNull(vblist);
                                                                Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                            }
                                                        }
                                                        else if (OID[k] == 2) //Counters
                                                        {
                                                            if (k < OID.Length - 1)
                                                            {
                                                                k++;
                                                                if (OID[k] == 0)
                                                                {
                                                                    // The report is likewise produced per request and
                                                                    // returned as one OctetString.
                                                                    string dev = main.SNMPReport();
                                                                    SNMPLogic.instance.AddOctetString(vblist, dev);
                                                                }
                                                                else
                                                                {
                                                                    SNMPLogic.instance.AddNull(vblist);
                                                                    Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                SNMPLogic.instance.AddNull(vblist);
                                                                Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                            }

                                                        }
                                                        else
                                                        {
                                                            SNMPLogic.instance.AddNull(vblist);
                                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                        }
                                                    }

                                                }
                                                else
                                                {
                                                    SNMPLogic.instance.AddNull(vblist);
                                                    Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            SNMPLogic.instance.AddNull(vblist);
                                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                        }
                                    }
                                }
                                else
                                {
                                    SNMPLogic.instance.AddNull(vblist);
                                    Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                                }
                            }
                        }
                        else
                        {
                            SNMPLogic.instance.AddNull(vblist);
                            Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                        }
                    }
                }
                else
                {
                    // An OID whose first byte is not 43 is answered with Null and
                    // NmOfReqObjNotFound.
                    SNMPLogic.instance.AddNull(vblist);
                    Error = ENVIS.Online.Errors.NmOfReqObjNotFound;
                }


                // The OID is written first and the value appended after it, and the result is
                // wrapped as a Sequence to form one VarBind. The request OID is echoed unchanged,
                // also for unknown objects.
                SNMPLogic.instance.AddOID(ret, OID);
                ret.AddRange(vblist);
                SNMPLogic.instance.SetType(ret, DataType.Sequence);
            }
            catch (Exception ex)
            {
                // ret is cleared and the exception rethrown, so MessageReceived abandons the whole
                // reply rather than sending a partial one.
                log.Error("Error occured while creating reply by OID");
                ret = null;
                throw ex;
            }
            return ret;
        }


        /// <summary>
        /// Sends one datagram from a fresh UdpClient to the given host and port, then closes it, so
        /// the packet leaves from a temporary local port rather than the listening socket. Returns
        /// true once the send call completes. The listed exception types are logged and give false;
        /// any other exception propagates to the caller.
        /// </summary>
        private bool Send(string To, int Port, List<byte> data)
        {
            try
            {
                // This UdpClient constructor resolves the host string and sets the default remote
                // endpoint; the Connect call targets the same host and port.
                UdpClient toUDP = new UdpClient(To, Port);
                toUDP.Connect(To, Port);

                // The whole list becomes one datagram, and no answer is awaited.
                toUDP.Send(data.ToArray(), data.Count);
                toUDP.Close();
                return true;
            }
            catch (ArgumentNullException e)
            {
                log.Error(e);
            }
            catch (ArgumentOutOfRangeException e)
            {
                log.Error(e);
            }
            catch (SocketException e)
            {
                log.Error(e);
            }
            catch (ObjectDisposedException e)
            {
                log.Error(e);
            }
            catch (InvalidOperationException e)
            {
                log.Error(e);
            }
            return false;
        }
        private bool Send(IPAddress Addr, int Port, List<byte> data)
        {
            // The address is formatted as text and passed to the string overload, which resolves
            // it again.
            return Send(Addr.ToString(), Port, data);
        }

        /// <summary>
        /// Sends one enterprise-specific trap carrying Message to every non-null target in the
        /// list; a null list sends nothing. Failures are handled inside SendTrap, so one
        /// unreachable target does not stop the rest.
        /// </summary>
        private void SendTraps(List<QUADETOR.Remoting.Structures.SNMPTrapSetting> setting, string Message)
        {
            if(setting != null)
            {
                foreach (QUADETOR.Remoting.Structures.SNMPTrapSetting set in setting)
                {
                    if (set != null)
                    {
                        GenericStatus status ;
                        status = GenericStatus.EnterpriseSpecific;
                        // The uptime is computed per target, so targets later in the list can
                        // receive a slightly larger value.
                        int uptimeseconds = (int)(DateTime.Now - SNMPGlobalVars.instance.StartTime).TotalSeconds;
                        // The target's port is narrowed to short for SendTrap, which widens it
                        // back to int for UdpClient.
                        SendTrap(set.IP, (short)set.Port, Message, status, uptimeseconds);
                    }
                }
       }
        }

        /// <summary>
        /// Convenience form that fixes the generic trap type to EnterpriseSpecific and uses the
        /// current uptime in seconds, then delegates to the full overload.
        /// </summary>
        private bool SendTrap(string To, short Port, string Message) 
        {
            GenericStatus genericStatus;
            genericStatus = GenericStatus.EnterpriseSpecific;
            int uptimeseconds = (int)(DateTime.Now - SNMPGlobalVars.instance.StartTime).TotalSeconds;
            return SendTrap(To, (short)Port, Message, genericStatus, uptimeseconds);
        }

        /// <summary>
        /// Builds a trap from the message, the given generic type and uptime, and the community,
        /// supported version, enterprise OID and trap OID in SNMPGlobalVars, then sends it through
        /// Send. Returns false when the message could not be built or an exception occurred.
        /// Otherwise it returns true and increments outTraps.
        /// </summary>
        private bool SendTrap(string To, short Port, string Message, GenericStatus genericStatus, int uptimeseconds)
        {
            try
            {
                UdpClient toUDP = new UdpClient(To, (int)Port);
                List<byte> data = GetTrapMessageData(Message, genericStatus, uptimeseconds, SNMPGlobalVars.instance.community, SNMPGlobalVars.instance.SupportedSNMPVersion, SNMPGlobalVars.instance.EnterprisseOID, SNMPGlobalVars.instance.TrapMsgOID);
                // GetTrapMessageData signals any encoding failure by returning null, which ends
                // the attempt without sending.
                if (data == null)
                {
                    return false;
                }

                Send(To, Port, data);
                toUDP.Close();

                outTraps++;
                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Encodes an SNMPv1 Trap message back to front: every Insert uses offset 0, and each
        /// SetType wraps what is already in the list. The final order is version, community, then a
        /// Trap PDU of enterprise OID, agent address, generic trap, specific trap 0, time stamp and
        /// a varbind list holding one varbind, msgOID with the message string. Returns null if any
        /// step throws.
        /// </summary>
        private List<byte> GetTrapMessageData(string message, GenericStatus genericStatus, int uptimeseconds, string CommunityString, int SNMPVersion, byte[] OID, byte[] msgOID)
        {
            List<byte> ret = new List<byte>();
            try
            {
                // The value is added first and the message OID inserted in front of it, giving OID
                // then string inside the varbind.
                SNMPLogic.instance.AddOctetString(ret, message);
                SNMPLogic.instance.InsertOID(ret, msgOID, 0);
                SNMPLogic.instance.SetType(ret, DataType.Sequence);
                // The first wrap forms the single VarBind; this second one forms the
                // variable-bindings list around it.
                SNMPLogic.instance.SetType(ret, DataType.Sequence);
                // uptimeseconds goes unchanged to InsertTimeTicks as the trap's time stamp.
                SNMPLogic.instance.InsertTimeTicks(ret, uptimeseconds, 0);//uptime
                // Specific trap code, always 0 in this message.
                SNMPLogic.instance.InsertInt32(ret, 0, 0);
                SNMPLogic.instance.InsertInt32(ret, (int)genericStatus, 0);//Generic status (enterprise spec)
                // The agent address field comes from SNMPLogic; only its position is given here.
                SNMPLogic.instance.InsertIP(ret, 0);
                // The enterprise OID ends up as the first field of the Trap PDU.
                SNMPLogic.instance.InsertOID(ret, OID, 0);
                // Wraps everything from the enterprise OID through the varbind list as the v1 Trap
                // PDU.
                SNMPLogic.instance.SetType(ret, DataType.TrapV1Pdu);
                SNMPLogic.instance.InsertOctetString(ret, CommunityString, 0);
                // The version number is written as given; SendTrap passes
                // SNMPGlobalVars.SupportedSNMPVersion.
                SNMPLogic.instance.InsertInt32(ret, SNMPVersion, 0);//SNMP version
                // Outermost Sequence around version, community and PDU.
                SNMPLogic.instance.SetType(ret, DataType.Sequence);
            }
            catch (Exception ex)
            {
                // Only plain Exception instances are logged; other exception types give null with
                // no log line.
                if (ex.GetType() == typeof(Exception))
                {
                    log.Error(ex);
                }
                return null;
            }

            return ret;
        }

    

        #endregion

        #region ProcessMessage

        /// <summary>
        /// Entry point for remoting messages addressed to the SNMP module. Only an SNMP_SENDTRAP
        /// request is acted on: ListSNMPTrapSetting in its body gives the targets and String gives
        /// the trap text. Other requests are ignored. The method always returns null, so callers
        /// never get a message object back from it.
        /// </summary>
        public Msg ProcessMessage(Msg Mes, bool reply, bool rtrn)
        {
            // The request kind is compared as text against the enum name, so the header must carry
            // exactly "SNMP_SENDTRAP".
            if (Mes.hd.Req == Requests.SNMP_SENDTRAP.ToString())
            {
                this.SendTraps(Mes.bd.ListSNMPTrapSetting, Mes.bd.String);
                // With reply set, the same message object is queued back as acknowledgement after
                // all traps have been attempted, whatever their outcome.
                if (reply)
                    this.main.queues.SerializeAndSend(Mes);
            }
            return null;
        }
       #endregion
    }
}
