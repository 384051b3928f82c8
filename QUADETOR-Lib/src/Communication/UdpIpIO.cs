/*
 * Exchanges device requests and replies over a connected UdpClient, with every send/receive
 * sequence serialised on padlock. The remote endpoint comes from a literal IP address or from a
 * host name resolved by DNS, and the name is resolved again before each open; open also backs off
 * after repeated failures. The main path, communicate(DeviceUrl, …), drains stale datagrams and
 * sends the request, splitting it into 1460-byte datagrams when it is longer. For each expected
 * answer it then waits for a header, checks the device address, reads the length and waits for the
 * body. Traffic is reported through Data_Sended and Data_Received.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using log4net;

using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Diagnostic;

namespace QUADETOR.Communication
{
    /// <summary>
    /// Opens UDP socket for communication.
    /// </summary>
    public class UdpIpIO : AbstractChannel
    {
        /// <summary>
        /// Upper limit accepted for an answer's length field. recvBytes holds TCP_BUFLEN + 6 bytes
        /// so that even a clamped answer of 6 + length bytes fits.
        /// </summary>
        const uint TCP_BUFLEN = 14000;
        /// <summary>
        /// Requests longer than this go out as several datagrams of this size plus one remainder
        /// datagram.
        /// </summary>
        const int UDP_CHUNK_LEN = 1460;
        /// <summary>
        /// Set to null by close, so the next access through u builds a fresh client.
        /// </summary>
        UdpClient _u = null;
        IPEndPoint ipEndPoint = null;
        /// <summary>
        /// Becomes true only after a Connect that did not throw, and false on close or when a new
        /// client is created; isOpen returns it.
        /// </summary>
        bool _open = false;
        /// <summary>
        /// Counts failed opens since the last success. When it reaches 10, open starts a 30-second
        /// pause (see open).
        /// </summary>
        int ConnectionError = 0;
        /// <summary>
        /// Last seen Available value. The read loops restart their timeout clock whenever the
        /// queued byte count changes, so Timeout_Byte measures inactivity rather than total time.
        /// </summary>
        int LastBavailable = 0;
        /// <summary>
        /// Creates the client on first use after construction or close. Creating it resets _open,
        /// so a new client is never reported as open before Connect.
        /// </summary>
        UdpClient u 
        {
            get
            {
                if (_u == null)
                {
                    _u = new UdpClient();                    
                    _open = false;
                }
                return _u;
            }
        }

        string hostNameForDNS = "";
        /// <summary>
        /// Start of the back-off window; it is read only while ConnectionError is above 10.
        /// </summary>
        System.DateTime TimeOfLastAttemptToConnect = System.DateTime.Now;
        /// <summary>
        /// Serialises the client and the endpoint across open, close and the read/write paths. C#
        /// locks are re-entrant, so the timeout handlers can call close and open while already
        /// holding it.
        /// </summary>
        object padlock = new object();

        /// <summary>
        /// Creates instance
        /// </summary>
        /// <param name="address">IP address of server</param>
        /// <param name="port">UDP port number</param>
        public UdpIpIO(IPAddress address, ushort port)
        {
            if (Log.IsInfoEnabled)
            {
                Log.Info("Logging started");
            }
            ipEndPoint = new IPEndPoint(address, port);
            // The byte timeout is how long a read may see no new data before it gives up;
            // setTimeOuts changes only this value.
            Timeout_Connection = 5000;
            Timeout_Byte = 10000;
        }

        /// <summary>
        /// Creates instance
        /// </summary>
        /// <param name="address">IP address of the server</param>
        /// <param name="port">UDP port number</param>
        public UdpIpIO(string address, ushort port)
        {
            if (Log.IsInfoEnabled)
            {
                Log.DebugFormat("Creating TCP/IP connection to {0}:{1}.", address, port);
            }

            UseDNS = false;
            try
            {
                IPAddress ip;
                // A literal address is used as is. Any other string is treated as a host name,
                // stored with its port for later re-resolution, and resolved now to the first
                // address DNS returns.
                if (IPAddress.TryParse(address, out ip))
                {
                    ipEndPoint = new IPEndPoint(ip, port);
                }
                else
                {
                    UseDNS = true;
                    hostNameForDNS = address;
                    portForDNS = port;
                    ipEndPoint = new IPEndPoint(Dns.GetHostEntry(address).AddressList[0], (Int32)port);
                }
                
            }
            catch(System.Exception)
            {
                // If DNS fails here, UseDNS is already true, so UpdateHostIpByDNS tries the name
                // again on the next open.
                ipEndPoint = null;
            }
            Timeout_Connection = 5000;
            Timeout_Byte = 10000;
        }

        

        /// <summary>
        /// Set only by the string constructor; it decides whether open, and the timeout handlers,
        /// consult DNS.
        /// </summary>
        bool UseDNS = false;
        ushort portForDNS;

        /// <summary>
        /// Update Ip address if use  DNS
        /// </summary>
        public void UpdateHostIpByDNS()
        {
            // Endpoints given as literal addresses are never changed here.
            if (!UseDNS) return;
            try
            {
                lock (padlock)
                {
                    // Always takes the first address in the DNS answer.
                    ipEndPoint = new IPEndPoint(Dns.GetHostEntry(hostNameForDNS).AddressList[0], (Int32)portForDNS);
                }
            }
            catch (System.Exception e)
            {
                Log.Debug("Error while receiving ip with DNS from host name.", e);
                // With the endpoint cleared, the Connect in open throws, and that attempt counts
                // as a connection error.
                ipEndPoint = null;
            }
        }

        /// <summary>
        /// Opens channel for communication.
        /// </summary>
        public override void open(EncryptionManager encryptM)
        {
            // The encryption manager is stored and opened before the socket attempt. This also
            // happens when the back-off returns early or the channel is already open.
            this.encryptM = encryptM;
            if (this.encryptM != null)
            {
                encryptM.Open();
            }
            lock (padlock)
            {
                try
                {
                    // A channel that is already open is left as it is.
                    if (!isOpen)
                    {          
                        // Back-off rule traced: ten failures bring the counter to 10. The next
                        // call sets it to 11, records the time and returns without trying. Calls
                        // within 30 seconds of that time then return at once, and the first call
                        // after that resets the counter to 0 and tries again.
                        if (ConnectionError > 10)
                        {
                            if ((System.DateTime.Now - TimeOfLastAttemptToConnect).TotalSeconds < 30)
                            {
                                return;
                            }
                            else
                            {
                                ConnectionError = 0;
                            }
                        }
                        // The call that finds exactly ten failures makes no attempt; it only
                        // starts the 30-second window.
                        if (ConnectionError == 10)
                        {
                            ConnectionError += 1;
                            TimeOfLastAttemptToConnect = System.DateTime.Now;
                            return;
                        }
                        UpdateHostIpByDNS();
                        // Connecting a UDP client exchanges no packets; it only fixes the default
                        // destination for Send and the source accepted by Receive. Success
                        // therefore does not show that the device is reachable.
                        u.Connect(ipEndPoint);
                        ConnectionError = 0;
                        _open = true;
                    }
                }
                catch (SocketException e)
                {
                    string logMsg = "Error while opening the socket.";
                    if (UseDNS)
                        logMsg += "Host:  " + hostNameForDNS + ":" + portForDNS.ToString() + "  ";
                    // Both catches count the failure before rethrowing, so the caller sees the
                    // exception and the back-off still advances.
                    ConnectionError += 1;
                    Log.Debug(logMsg, e);
                    throw;
                }
                catch (System.Exception e)
                {
                    String msg = "Unexpected exception while opening socket";
                    if (UseDNS)
                        msg += "Host:  " + hostNameForDNS + ":" + portForDNS.ToString() + "  ";
                    ConnectionError += 1;
                    Log.Fatal(msg, e);
                    throw;
                }
            }
        }


        /// <summary>
        /// Closes communication channel.
        /// </summary>
        public override void close(EncryptionManager encryptM)
        {
            // The encryption manager is replaced and closed even when no socket has been opened.
            this.encryptM = encryptM;
            if (this.encryptM != null)
            {
                encryptM.Close();
            }     

            lock (padlock)
            {
                if (u != null)
                {
                    // Because _u is cleared, the next access to u builds a new client, and a later
                    // open connects it from scratch.
                    u.Close();
                    _u = null;
                    _open = false;
                }
                else
                {
                    Log.Error("Trying to close uninitialized socket.");
                }
            }
        }

        /// <summary>
        /// Asynchronously opens channel for communication.
        /// </summary>
        /// 
        public override IAsyncResult openAsync(EncryptionManager encryptM)
        {
            // Works like open but without back-off or failure counting. Errors are swallowed and
            // the result is always null, so callers can learn the outcome only from isOpen.
            this.encryptM = encryptM;
            if (this.encryptM != null)
            {
                encryptM.Open();
            }

            lock (padlock)
            {
                try
                {
                    if (!isOpen)
                    {
                        UpdateHostIpByDNS();
                        u.Connect(ipEndPoint);
                        _open = true;
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Communicate bytes to channel.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="sleep"></param>
        /// <returns>received byte array</returns>
        public override List<MessageRaw> communicate(MessageRaw message, int sleep)
        {
            lock (padlock)
            {
                List<MessageRaw> ret = new List<MessageRaw>(1);

                try
                {
                    // Sends the whole message as one datagram, whatever its size.
                    u.Send(message.bytes, message.bytes.Length);
                    OnData_Sended(message.bytes);
                    // The pause gives the peer time to reply before the receive starts.
                    Thread.Sleep(sleep);
                    byte[] b = new byte[u.Available];
                    u.Client.ReceiveTimeout = Timeout_Byte;
                    // Blocks for up to Timeout_Byte for one datagram, and only that datagram
                    // becomes the result. Receive also overwrites ipEndPoint with the sender's
                    // address. Unlike the long-message path, errors here are logged and rethrown.
                    b=u.Receive(ref ipEndPoint);
                    OnData_Received(b);
                    ret.Add(new MessageRaw(b));
                }
                catch (Exception e)
                {
                    Log.Error("Communication error", e);
                    throw;
                }
                return ret;
            }
        }

        /// <summary>
        /// Получает список пакетов с последним частично переданным
        /// </summary>
        override public List<MessageQuadetorLong> ANSpartial { set; get; }
        

        /// <summary>
        /// Communicate bytes to channel.
        /// </summary>
        /// <param name="deviceUrl">device address.</param>
        /// <param name="request">ESsocket request.</param>
        /// <param name="cmControl">Controls abortion.</param>
        /// <returns>Array of ESsocket responses.</returns>
        override public List<MessageQuadetorLong> communicate(DeviceUrl deviceUrl, MessageQuadetorLong request, CommunicationControl cmControl)
        {
            lock (padlock)
            {
                // Holding padlock for the whole exchange keeps any other caller from consuming
                // this request's replies.
                return communicateLongMessage(deviceUrl, request, cmControl);
            }
        }

        /// <summary>
        /// Returns one MessageQuadetorLong per expected answer. It returns null instead for a
        /// closed socket, a bad CRC or length, a device-address mismatch, a Stop request or any
        /// error. After a timeout, the answers gathered so far are left in ANSpartial.
        /// </summary>
        private List<MessageQuadetorLong> communicateLongMessage(DeviceUrl deviceUrl, MessageQuadetorLong request, CommunicationControl cmControl)
        {
            // Clearing the previous list also empties it for any caller still holding it.
            // ANSpartial ends up non-null only when this call times out.
            if (ANSpartial != null)
            {
                ANSpartial.Clear();
            }
            ANSpartial = null;

            // With no control object, the polling loops pause 10 ms per turn; a control whose
            // Sleep is false makes them poll without pausing.
            bool Sleep;
            if (cmControl == null)
                Sleep = true;
            else
                Sleep = cmControl.Sleep;

            if (!isOpen)
            {
                Log.Error(deviceUrl + "socket is closed");
                return null;
            }

            if (!request.checkCrc())
            {
                Log.Error(((deviceUrl == null) ? "" : deviceUrl.ToString()) + "Message has bad CRC.");
                if (Log.IsDebugEnabled)
                {
                    Log.Debug(request.toHexString());
                }
                return null;
            }
            // Rejects requests whose declared length plus 4 exceeds the actual byte count.
            if (request.messageLength + 4 > request.bytes.Length)
            {
                Log.Error(((deviceUrl == null) ? "" : deviceUrl.ToString()) + "Message has bad length.");
                if (Log.IsDebugEnabled)
                {
                    Log.Debug(request.toHexString());
                }
                return null;
            }

            // Most requests expect one answer. Type 0x16 expects 1 plus the byte at offset 11 (3
            // there gives 4 answers), and type 0x99 expects 10.
            int ansCount = 1;

            if (request.messageType == 0x16)
            {
                ansCount = 1 + request.read_u8(11);
            }
            if (request.messageType == 0x99)
            {
                ansCount = 10;
            }

            List<MessageQuadetorLong> responces = new List<MessageQuadetorLong>(ansCount);
            Int32 numberOfRecievedBytesPerAnswer = 0;

            LastBavailable = 0;
            System.DateTime lastTime = System.DateTime.Now;

            try
            {
                #region READ ALL
                // Anything already queued is read and thrown away, though still reported through
                // Data_Received, so it cannot be taken for this request's answer. The 500 ms pause
                // lets trailing datagrams arrive before Available is checked again.
                if (u.Available > 0)
                {
                    Log.Error(((deviceUrl == null) ? "" : deviceUrl.ToString()) + "Socket contains unrequested data: ");
                }
                while (u.Available > 0)  
                {
                    byte[] b = new byte[u.Available];
                    b = u.Receive(ref ipEndPoint);
                    OnData_Received(b);
                    if (cmControl != null)
                        if (cmControl.Stop)
                        {
                            cmControl.Stop = false;
                            return null;
                        }
                    Thread.Sleep(500);
                }
                #endregion

                // Example: a 3000-byte request goes out as two 1460-byte datagrams, with 10 ms
                // between them, followed by an 80-byte datagram.
                if (request.bytes.Length <= UDP_CHUNK_LEN)
                {
                    u.Send(request.bytes, request.bytes.Length);
                }
                else
                {
                    int fullChunks = request.bytes.Length / UDP_CHUNK_LEN;
                    int restLength = request.bytes.Length - fullChunks * UDP_CHUNK_LEN;
                    byte[] chunk = new byte[UDP_CHUNK_LEN];
                    for (int chunkIndex = 0; chunkIndex < fullChunks; chunkIndex++)
                    {
                        Array.Copy(request.bytes, chunkIndex * UDP_CHUNK_LEN, chunk, 0, UDP_CHUNK_LEN);
                        u.Send(chunk, chunk.Length);
                        Thread.Sleep(10);
                    }
                    if (restLength > 0)
                    {
                        chunk = new byte[restLength];
                        Array.Copy(request.bytes, fullChunks * UDP_CHUNK_LEN, chunk, 0, restLength);
                        u.Send(chunk, chunk.Length);
                    }
                }
                // Data_Sended reports the request once, however many datagrams carried it.
                OnData_Sended(request.bytes);

                // Each pass reads one answer; a Stop request between answers resets Stop and
                // returns null.
                for (Int32 trainAnswersCounter = 0; trainAnswersCounter < ansCount; trainAnswersCounter++)
                {
                    if (cmControl != null)           
                            if (cmControl.Stop)
                            {
                                cmControl.Stop = false;
                                return null;
                            }

                
                    #region READ MESSAGEHEADER
                
                    LastBavailable = 0;
                    lastTime = System.DateTime.Now;

                    // Waits for at least 4 queued bytes. A growing queue keeps the wait alive, and
                    // only Timeout_Byte ms with no change in Available throws.
                    while (u.Available < 4)
                    {
                        if (cmControl != null)         
                        {     
                            if (cmControl.Stop)
                            {
                                cmControl.Stop = false;
                                return null;
                            }
                        }
                        
                        if (u.Available != LastBavailable)
                        {
                            LastBavailable = u.Available;
                            lastTime = System.DateTime.Now;
                        }

                        if ((System.DateTime.Now - lastTime).TotalMilliseconds > Timeout_Byte)
                        {
                            throw new TimeoutException("Timed out while waiting for mesage header.");
                        }

                        if (Sleep)
                            Thread.Sleep(10);
                    }

                    byte[] recvBytes = new byte[TCP_BUFLEN + 6];//Помещается datagram UDP-пакета
                    // The first datagram is treated as the header and may already carry part or
                    // all of the body. Its whole length is copied and counted toward this answer.
                    byte[] headerDatagram = u.Receive(ref ipEndPoint);
                    CopyInto(recvBytes, 0, headerDatagram, headerDatagram.Length);
                    numberOfRecievedBytesPerAnswer += headerDatagram.Length;
                   
                
                    // Byte 0 must equal the device address. On a mismatch the rest of the queue is
                    // drained and discarded, and the whole call returns null.
                    if (deviceUrl != null)
                    if (deviceUrl.deviceAddress != recvBytes[0])
                    {
                        while (u.Available > 0)
                        {
                            byte[] b = new byte[u.Available];
                            b = u.Receive(ref ipEndPoint);
                            OnData_Received(b);
                            if (cmControl != null)
                                if (cmControl.Stop)
                                {
                                    cmControl.Stop = false;
                                    return null;
                                }
                            Thread.Sleep(500);
                        }
                        Log.Error(deviceUrl.ToString() + "Wrong Device Address");
                        return null;
                    }

                    // The length is big-endian in bytes 1 and 2; for example, 0x01 0x2C gives 300.
                    ushort ansLength = (ushort)(recvBytes[1] * 256 + recvBytes[2]);//Длина ответа

                    // Lengths above TCP_BUFLEN are clamped so that the answer still fits
                    // recvBytes.
                    if (ansLength > TCP_BUFLEN)//Ошибка в контроллере
                    {
                        LastBavailable = 0;
                        ansLength = (ushort)TCP_BUFLEN;
                    }
                #endregion

                #region READ MESSAGE
                    int currentIndex = headerDatagram.Length;//Текущая длинна
                    // The answer spans 6 + ansLength bytes in total, so this is that total minus
                    // what the first datagram supplied. Example: ansLength 300 with a 100-byte
                    // first datagram leaves 206 bytes. If the first datagram already holds the
                    // whole answer, the value is at most zero and the wait below ends at once.
                    int lastIndex = ansLength + 2 - (currentIndex - 4);//Осталось получить байт ответа  

                    

                    lastTime = System.DateTime.Now;
                    LastBavailable = 0;
                    // While more than 8192 bytes are still missing and at least 8192 are queued,
                    // one datagram is received. At most 8192 of its bytes are copied, and the
                    // progress counters advance by exactly 8192.
                    while (u.Available < lastIndex)//Чтение тела ответа
                    {
                        if ( cmControl != null)
                            if (cmControl.Stop)
                            {
                                cmControl.Stop = false;
                                return null;
                            }
                        if (u.Available >= 8192 && lastIndex > 8192)
                        {
                            byte[] bbb = u.Receive(ref ipEndPoint);
                            CopyInto(recvBytes, currentIndex, bbb, 8192);
                            numberOfRecievedBytesPerAnswer += 8192;
                            currentIndex += 8192;
                            lastIndex = lastIndex - 8192;
                        }

                        if (u.Available != LastBavailable)
                        {
                            LastBavailable = u.Available;
                            lastTime = System.DateTime.Now;
                        }

                        // On timeout, a partial response is added when anything is queued. It is
                        // built from the start of recvBytes with a length equal to the queued byte
                        // count, so that it reaches ANSpartial before the exception is thrown.
                        if ((System.DateTime.Now - lastTime).TotalMilliseconds > Timeout_Byte)
                        {
                            int remander = Math.Min(u.Available, recvBytes.Length);
                            if (remander > 0)
                            {
                                byte[] b = u.Receive(ref ipEndPoint);
                                CopyInto(recvBytes, currentIndex, b, b.Length);
                                responces.Add(new MessageQuadetorLong(recvBytes, 0, (ushort)remander));
                                OnData_Received(recvBytes, remander);
                            }
                            throw new TimeoutException("Timed out while reading message body.");
                        }
                        if (Sleep)
                            System.Threading.Thread.Sleep(10);
                    }
                    // Once enough bytes are queued, one more datagram is received and appended
                    // after what is already in the buffer.
                    if (lastIndex > 0 && u.Available > 0)
                    {
                        byte[] tempLastBytes = u.Receive(ref ipEndPoint);
                        CopyInto(recvBytes, currentIndex, tempLastBytes, tempLastBytes.Length);
                    }

                    numberOfRecievedBytesPerAnswer += lastIndex;
                    // The answer is always the first 6 + ansLength bytes of the buffer. Datagrams
                    // left in the queue are handled by the finally block.
                    responces.Add(new MessageQuadetorLong(recvBytes, 0, (ushort)(6 +ansLength)));                  
                    OnData_Received(recvBytes, 6+ansLength);
                #endregion
                }

            }
            catch (SocketException e)
            {
                // Socket errors return null without setting ANSpartial.
                Log.Error(((deviceUrl == null) ? "" : deviceUrl.ToString()) + "Tcp/IP communication error.", e);
                return null;
            }
            catch (TimeoutException e)
            {
                Log.Error(((deviceUrl == null) ? "" : deviceUrl.ToString()) + "Timeout occured.", e);
                // The DNS check runs only when this call received no bytes at all across its
                // answers. If the host name now resolves to a different endpoint, the channel is
                // closed and reopened on the new address.
                if (numberOfRecievedBytesPerAnswer == 0)
                    if (UseDNS)
                    {
                        try
                        {
                            IPEndPoint ip = new IPEndPoint(Dns.GetHostEntry(hostNameForDNS).AddressList[0], (Int32)portForDNS);
                            if (ipEndPoint.ToString() != ip.ToString())
                            {
                                close(encryptM);
                                open(encryptM);
                            }
                        }
                        catch(System.Exception ex)
                        {
                            Log.Debug(ex.Message);
                        }
                    }
                // The call still returns null; answers completed before the timeout, plus any
                // partial one, are available only through ANSpartial.
                ANSpartial = responces;
                return null;
            }
            catch (Exception e)
            {
                Log.Error(((deviceUrl == null) ? "" : deviceUrl.ToString()) + "Unhandled ommunication error.", e);
                return null;
            }
            finally
            {
                // Runs after every outcome, including the early returns. If data is still queued,
                // one more datagram is read, discarded and logged so that it does not leak into
                // the next exchange.
                if (isOpen == true && u.Available > 0)
                {
                    try
                    {
                        byte[] temp = new byte[u.Available];
                        Log.Error("Socket still contains data.");
                        u.Receive(ref ipEndPoint);
                        if (u.Available > 0)
                        {
                            Log.Error("Socket still contains data.");
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Fatal(((deviceUrl == null) ? "" : deviceUrl.ToString()) + "Socket error:", e);
                    }
                }
            }
            return responces;
        }



        /// <summary>
        /// Copies at most count bytes from the start of src, clipped to src's length and to the
        /// room left in dest. An offset outside dest copies nothing; for example, dest length 10,
        /// offset 8 and count 5 copy 2 bytes.
        /// </summary>
        private static void CopyInto(byte[] dest, int offset, byte[] src, int count)
        {
            if (offset < 0 || offset >= dest.Length)
                return;
            int length = Math.Min(Math.Min(count, src.Length), dest.Length - offset);
            if (length > 0)
                Array.Copy(src, 0, dest, offset, length);
        }

        public override bool isOpen
        {
            get
            {
                return _open;
            }
        }

        private void isTCPopen()
        {
            // If the channel reports closed, it is closed, left for 200 ms and opened again with
            // the stored encryption manager; failures in either step are ignored.
            lock (padlock)
            {
                if (!isOpen)
                {
                    try
                    {
                        this.close(encryptM);
                        Thread.Sleep(200);
                    }
                    catch
                    {
                        
                    }
                    
                    try
                    {
                        this.open(encryptM);
                    }
                    catch
                    {
                        
                    }
                }
            }
        }

        /// <summary>
        /// Communicate MessageES files.
        /// </summary>
        /// <param name="request">MessageES request.</param>
        /// <param name="cmControl">Controls abortion.</param>
        /// <returns>Array of MessageES responses.</returns>
        /// 
        
        public override List<MessageQuadetorShort> communicate(MessageQuadetorShort request, CommunicationControl cmControl)
        {
            // Always returns null on this channel.
            return null;
        }

        public override void setTimeOuts(int ms)
        {
            // Only the inactivity timeout used by the read loops changes; Timeout_Connection keeps
            // its value.
            Timeout_Byte = ms;
        }

        public override bool write(DeviceUrl deviceUrl, MessageQuadetorLong request)
        {
            lock (padlock)
            {
                if (!isOpen)
                {
                    Log.Error("socket is closed");
                    return false;
                }

                try
                {
                    // Sends the request as a single datagram with no chunking and does not wait
                    // for any reply.
                    u.Send(request.bytes, request.bytes.Length);
                    OnData_Sended(request.bytes);
                }
                catch (SocketException e)
                {
                    Log.Error(((deviceUrl == null) ? "" : deviceUrl.ToString()) + "Tcp/IP communication error.", e);
                    return false;
                }
                catch (TimeoutException e)
                {
                    Log.Error(((deviceUrl == null) ? "" : deviceUrl.ToString()) + "Timeout occured.", e);
                    return false;
                }
                catch (Exception e)
                {
                    Log.Error(((deviceUrl == null) ? "" : deviceUrl.ToString()) + "Unhandled ommunication error.", e);
                    return false;
                }
         
                return true;
            }
            
        }

        public override ByteArray read(DeviceUrl deviceUrl, int numberOfBytes)
        {
            lock (padlock)
            {
                if (!isOpen)
                {
                    Log.Error("socket is closed");
                    return null;
                }

                int numberOfRecievedBytesPerAnswer = 0;

                LastBavailable = 0;
                System.DateTime lastTime = System.DateTime.Now;

                try
                {
                    #region READ MESSAGE
                    LastBavailable = 0;
                    lastTime = System.DateTime.Now;

                    byte[] recvBytes = new byte[numberOfBytes];
                    // Waits until at least numberOfBytes bytes are queued, restarting the timeout
                    // clock whenever Available changes.
                    while (u.Available < numberOfBytes)
                    {
                        if (u.Available != LastBavailable)
                        {
                            LastBavailable = u.Available;
                            lastTime = System.DateTime.Now;
                        }

                        if ((System.DateTime.Now - lastTime).TotalMilliseconds > Timeout_Byte)
                        {
                            throw new TimeoutException("Timed out while reading message body.");
                        }
                        Thread.Sleep(10);
                    }
                    numberOfRecievedBytesPerAnswer += numberOfBytes;

                    // Returns exactly one datagram, which can differ in length from numberOfBytes;
                    // the preallocated array is replaced.
                    recvBytes = u.Receive(ref ipEndPoint);
                    OnData_Received(recvBytes);
                    return new ByteArray(recvBytes);
                    
                    #endregion
                }
                catch (SocketException e)
                {
                    Log.Error(((deviceUrl == null) ? "" : deviceUrl.ToString()) + "Tcp/IP communication error.", e);
                    return null;
                }
                catch (TimeoutException e)
                {
                    Log.Error(((deviceUrl == null) ? "" : deviceUrl.ToString()) + "Timeout occured.", e);
                    // The counter is set only after the wait succeeds, so every timeout here leads
                    // to the DNS re-check and possible reconnect.
                    if (numberOfRecievedBytesPerAnswer == 0)
                        if (UseDNS)
                        {
                            try
                            {
                                IPEndPoint ip = new IPEndPoint(Dns.GetHostEntry(hostNameForDNS).AddressList[0], (Int32)portForDNS);
                                if (ipEndPoint.ToString() != ip.ToString())
                                {
                                    close(encryptM);
                                    open(encryptM);
                                }
                            }
                            catch (System.Exception ex)
                            {
                                Log.Debug(ex.Message);
                            }
                        }
                    return null;
                }
                catch (Exception e)
                {
                    Log.Error(((deviceUrl == null) ? "" : deviceUrl.ToString()) + "Unhandled ommunication error.", e);
                    return null;
                }
                
            }
        }

        public override ByteArray readAllData(DeviceUrl deviceUrl, bool WaitForData)
        {
            lock (padlock)
            {
                if (!isOpen)
                {
                    Log.Error(deviceUrl + "socket is closed");
                    return null;
                }
                try
                {
                    // When waiting, an empty queue for Timeout_Byte ms throws, and the method
                    // returns null.
                    if (WaitForData)
                    {
                        System.DateTime st = DateTime.Now;
                        while (u.Available == 0)
                        {
                            if ((System.DateTime.Now - st).TotalMilliseconds > Timeout_Byte)
                            {
                                throw new TimeoutException("Timed out while reading message body.");
                            }

                            System.Threading.Thread.Sleep(10);
                        }
                    }
                    DateTime lastTime = DateTime.Now;

                    List<byte> b = new List<byte>();

                    // When waiting, datagrams are collected every 100 ms until Timeout_Byte passes
                    // with nothing new. Without waiting, at most one queued datagram is read in a
                    // single pass.
                    do
                    {
                        if (u.Available > 0)
                        {
                            byte[] bb = new byte[u.Available];
                            bb = u.Receive(ref ipEndPoint);
                            OnData_Received(bb);
                            b.AddRange(bb);
                            lastTime = DateTime.Now;
                        }
                        if ((System.DateTime.Now - lastTime).TotalMilliseconds > Timeout_Byte)
                        {
                            break;
                        }
                        if (WaitForData)
                        {
                            Thread.Sleep(100);
                        }
                        else break;
                    }
                    while (true);
                    // An empty result is returned as null rather than as an empty ByteArray.
                    if (b.Count == 0) 
                        return null;
                    byte[] ba = new byte[b.Count];
                    b.CopyTo(ba);
                    return new ByteArray(ba);
                }
                catch (SocketException e)
                {
                    Log.Error(((deviceUrl == null) ? "" : deviceUrl.ToString()) + "Tcp/IP communication error.", e);
                    return null;
                }
                catch (TimeoutException e)
                {
                    Log.Error(((deviceUrl == null) ? "" : deviceUrl.ToString()) + "Timeout occured.", e);
                    return null;
                }
                catch (Exception e)
                {
                    Log.Error(((deviceUrl == null) ? "" : deviceUrl.ToString()) + "Unhandled ommunication error.", e);
                    return null;
                }
                
            }
        }

        public override event EventHandler<DataSendReceivedEventArgs> Data_Received;
        public override event EventHandler<DataSendReceivedEventArgs> Data_Sended;

        public void OnData_Received(byte[] b)
        {
            OnData_Received(b, b.Length);
        }
        /// <summary>
        /// Reports the first cnt bytes. Exceptions from handlers are swallowed, so a failing
        /// listener cannot abort an exchange.
        /// </summary>
        public void OnData_Received(byte[] b, Int32 cnt)
        {
            if (Data_Received != null)
            {
                try
                {
                    Data_Received(this, new DataSendReceivedEventArgs(new ByteArray(b, 0, cnt)));
                }
                catch { }
            }
        }

        public void OnData_Sended(byte[] b)
        {
            OnData_Sended(b, b.Length);
        }
        /// <summary>
        /// Reports the first cnt bytes; exceptions from handlers are swallowed, as for received
        /// data.
        /// </summary>
        public void OnData_Sended(byte[] b, Int32 cnt)
        {
            if (Data_Sended != null)
            {
                try
                {
                    Data_Sended(this, new DataSendReceivedEventArgs(new ByteArray(b,0, cnt)));
                }
                catch { }
            }
        }

        public override void CancelOperation()
        {
            //Не используется
        }
    }
}
