/*
 * Exchanges framed request and response messages with a device over TCP, either on a plain socket
 * or through TLS on an SslStream whose server certificate is checked by the nested helper and the
 * fingerprint list in Certs. open or openAsync connects first. When the constructor got a host
 * name rather than a literal IP, the name is resolved again before each connect, and open backs
 * off after repeated failures. The communicate, write, read and readAllData methods then send and
 * receive under the shared padlock, and close tears down the socket or the TLS streams. Plain mode
 * polls socket.Available and reads the socket directly, while TLS mode reads through a private
 * cache that TLSreadStream drains, so both paths share the timeouts but not the buffering. Sent
 * and received bytes are reported through the Data_Sended and Data_Received events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

using log4net;
using QUADETOR.Lib;
using QUADETOR.Structures;
using System.Threading;

namespace QUADETOR.Communication
{
    /// <summary>
    /// Holds one connection's socket, TLS streams, endpoint, reconnect counters and TLS read cache.
    /// open, close and the send and receive methods all take padlock, so one request and its
    /// replies are not interleaved with another call on the same instance.
    /// </summary>
    public class TcpIpIO : AbstractChannel
    {

        /// <summary>
        /// Size of the receive buffer allocated for each long-message frame, and the cap applied to
        /// the 16-bit body length read from a frame header.
        /// </summary>
        private const uint TCP_BUFLEN = 14000;  
        private Socket _socket = null;
        /// <summary>
        /// Every read returns a non-null socket: once _socket has been cleared, the next access
        /// builds a new unconnected one. As a result, isOpen reports false after a close instead of
        /// throwing.
        /// </summary>
        private Socket socket { 
            get {
                if (_socket == null)
                {
                    _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
                return _socket; 
            }
        }
        /// <summary>
        /// Target of every connect; it is null when a constructor or UpdateHostIpByDNS could not
        /// parse or resolve the address.
        /// </summary>
        public IPEndPoint ipEndPoint;
        /// <summary>
        /// Set only when the constructor's address failed IPAddress.TryParse. It makes open,
        /// openAsync, the timeout handlers and UpdateHostIpByDNS resolve hostNameForDNS:portForDNS
        /// again.
        /// </summary>
        private bool UseDNS = false;
        private ushort portForDNS;
        private string hostNameForDNS = "";
        /// <summary>
        /// Count of consecutive failed open attempts. open combines it with
        /// TimeOfLastAttemptToConnect to pause attempts for 30 seconds after ten failures, and
        /// resets it to zero after a successful connect.
        /// </summary>
        private int ConnectionError;
        private DateTime TimeOfLastAttemptToConnect = DateTime.Now;
        /// <summary>
        /// Monitor shared by every I/O method and by the isOpen getter. Monitor locks are
        /// reentrant, so close and open can be called from inside communicate or read while the
        /// lock is held.
        /// </summary>
        private object padlock = new object();

        #region constructors
        /// <summary>
        /// A literal address is used as is, so DNS is never consulted later. The connect timeout is
        /// 5000 ms, and the byte inactivity timeout is 10000 ms until setTimeOuts changes it.
        /// </summary>
        public TcpIpIO(IPAddress address, ushort port)
        {
            if (Log.IsInfoEnabled) Log.Info("Logging started");
            this.ipEndPoint = new IPEndPoint(address, port);
            Timeout_Connection = 5000;
            Timeout_Byte = 10000;
            this.address = address.ToString();
        }

        /// <summary>
        /// Accepts either a literal IP or a host name. The same timeouts as the other constructor
        /// are applied even when resolution fails.
        /// </summary>
        public TcpIpIO(string address, ushort port)
        {
            if (Log.IsInfoEnabled) Log.DebugFormat("Creating TCP/IP connection to {0}:{1}.", address, port);
            UseDNS = false;
            this.address = address;
            try
            {
                IPAddress a;
                // Anything that does not parse as an IP is treated as a host name: it is
                // remembered for later re-resolution and resolved now to the first address
                // returned.
                if (!IPAddress.TryParse(address, out a))
                {
                    UseDNS = true;
                    this.hostNameForDNS = address;
                    this.portForDNS = port;
                    ipEndPoint = new IPEndPoint(Dns.GetHostEntry(address).AddressList[0], port);
                }
                else
                {
                    ipEndPoint = new IPEndPoint(a, port);
                }
            }
            catch
            {
                // Any failure, including a lookup error or an empty address list, leaves
                // ipEndPoint null. UseDNS may already be true at this point, so the next open
                // tries the lookup again.
                ipEndPoint = null;
            }
            Timeout_Connection = 5000;
            Timeout_Byte = 10000;
        }
        /// <summary>
        /// Refreshes ipEndPoint from the stored host name so a device whose DNS entry changed is
        /// reached at its new address. For literal IPs it does nothing. On failure ipEndPoint
        /// becomes null, and the connect that follows fails.
        /// </summary>
        public void UpdateHostIpByDNS()
        {
            if (!UseDNS) return;
            try
            {
                // padlock is re-entered here when the call comes from open or openAsync, which
                // already hold it.
                lock (padlock)
                {
                    ipEndPoint = new IPEndPoint(Dns.GetHostEntry(hostNameForDNS).AddressList[0], portForDNS);
                }
            }
            catch (Exception e)
            {
                Log.Debug("Error while receiving ip with DNS from host name.", e);
                ipEndPoint = null;
            }
        }
        #endregion constructors

        #region open close
        /// <summary>
        /// Test - open TCP/IP connection.
        /// </summary>
        public override void open(EncryptionManager encryptM)
        {
            // The encryption manager is opened first, even when the channel is already open or the
            // back-off below returns early without connecting.
            this.encryptM = encryptM;
            if (this.encryptM != null)
            {
                encryptM.Open();
            }
            lock (padlock)
                {
            try
            {
                // An already connected channel is left untouched, so repeated open calls cost only
                // the isOpen check.
                if (!isOpen)
                {
                    // Back-off sequence: failures 1 to 10 each throw. The next call only records
                    // the time, raises the counter to 11 and returns. Calls within the following
                    // 30 seconds return silently, and the first call after that resets the counter
                    // and really reconnects.
                    if (ConnectionError > 10)
                    {
                        if ((DateTime.Now - TimeOfLastAttemptToConnect).TotalSeconds < 30)
                        {
                            return;
                        }
                        else
                        {
                            ConnectionError = 0;
                        }
                    }
                    else if (ConnectionError == 10)
                    {
                        ConnectionError++;
                        TimeOfLastAttemptToConnect = DateTime.Now;
                        return;
                    }
                    // Resolve again before every real attempt so the connect uses the current
                    // address of a host name.
                    UpdateHostIpByDNS();
                    bool b=false;
                    // Under TLS the channel counts as connected only when all four flags are set.
                    // The whole tuple, including the server certificate, is kept in
                    // ConnectResultTLSb so callers can inspect the outcome of the handshake.
                    if (isTLS)
                    {
                        ConnectResultTLSb = ConnectTLS();
                        b = ConnectResultTLSb.connected && ConnectResultTLSb.sslAuth && ConnectResultTLSb.Received && ConnectResultTLSb.Accepted;
                    }
                    else
                    {
                     // Plain TCP waits at most Timeout_Connection for the asynchronous connect.
                     // EndConnect is still needed because a refused connection only surfaces there
                     // as a SocketException, which is turned into a failure here instead of
                     // propagating.
                     IAsyncResult ar = socket.BeginConnect(ipEndPoint, null, null);
                     b = ar.AsyncWaitHandle.WaitOne(Timeout_Connection, true);
                     if (b)
                     {
                         try { socket.EndConnect(ar); } catch (SocketException) { b = false; }
                     }
                    }
                    // On failure the socket is closed and _socket cleared so the getter supplies a
                    // new socket for the next attempt. The ApplicationException is counted by the
                    // catch below and rethrown.
                    if (!b)
                    {
                        socket.Close();
                        _socket=null;
                        GC.Collect();

                        throw new ApplicationException(string.Format(Resources.GlobalTR.ConnectionTo0Failed, ipEndPoint));
                    }
                    else
                    {
                        ConnectionError = 0;
                    }
                }
            }
            catch (SocketException ex)
            {
                // Each kind of failure is logged with the host name when one is in use, counted
                // toward the back-off, and rethrown unchanged to the caller.
                String str = "Error while opening the socket.";
                if (UseDNS)
                {
                    str = str + "Host:  " + hostNameForDNS + ":" + portForDNS + "  ";
                }
                ConnectionError++;
                Log.Debug(str, ex);
                throw;
            }
            catch (ApplicationException ex)
            {
                String str = "Connetion timeout.";
                if (UseDNS)
                {
                    str = str + "Host:  " + hostNameForDNS + ":" + portForDNS + "  ";
                }
                ConnectionError++;
                Log.Debug(str, ex);
                throw;
            }
            catch (Exception ex)
            {
                    String str = "Unexpected exception while opening socket";
                    if (UseDNS)
                    {
                        str = str + "Host:  " + hostNameForDNS + ":" + portForDNS + "  ";
                    }
                ConnectionError++;
                Log.Fatal(str, ex);
                throw;
            }
                }
        }

        /// <summary>
        /// Runs one teardown step and discards any exception, so a failing Close does not stop the
        /// remaining steps in CloseTLS.
        /// </summary>
        private void TryAction(Action action)
        {
            try
            {
                action();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// TLS close - close TCP/IP connection.
        /// </summary>
        public void CloseTLS()
        {
            // Closes the TLS stream, then the NetworkStream under it, then disconnects the socket
            // with reuse allowed. Clearing ssl and ns afterwards makes ConnectedTLS and isOpen
            // report false, and makes ConnectTLS swap in a new socket because both streams are
            // null.
            try
            {
                lock (padlock)
                {
                    if (ssl != null)
                    {
                        TryAction(ssl.Close);
                    }
                    if (ns != null)
                    {
                        TryAction(ns.Close);
                    }

                    // The getter never yields null here, so only Connected decides whether
                    // Disconnect runs.
                    if (socket != null && socket.Connected)
                    {
                        TryAction(()=>
                        {
                            socket.Disconnect(true);
                        });
                    }
                GC.Collect();
                    ssl = null;
                    ns = null;
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Closes the encryption manager and then the transport. In plain mode the socket is closed
        /// and _socket cleared, so the getter creates a fresh one for the next open.
        /// </summary>
        public override void close(EncryptionManager encryptM)
        {
            this.encryptM = encryptM;
            if (this.encryptM != null)
            {
                encryptM.Close();
            }

            if (isTLS)
            {
                CloseTLS();
            }
            else
            {
                lock (padlock)
                {
                    if (socket != null)
                    {
                        socket.Close();
                        _socket = null;
                    }
                    else
                        Log.Error("Trying to close uninitialized socket.");
                }
            }

        }
        #endregion open close
        #region Connect TLS
        /// <summary>
        /// Creates the IPv4 socket used for TLS, with 20480-byte send and receive buffers, the same
        /// size as TLSreadStreamCache.
        /// </summary>
        public Socket GetTCPSocket()
        {
            Socket socket =
                new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)
                {
                    ReceiveBufferSize = 20480,
                    SendBufferSize = 20480,
                };
            return socket;
        }

        /// <summary>
        /// Chooses the client certificate for the handshake: the first local certificate when any
        /// are supplied, otherwise null, which means the client authenticates without one.
        /// BeginAuthenticateAsClient below passes a null collection, so that call path takes the
        /// null branch.
        /// </summary>
        private System.Security.Cryptography.X509Certificates.X509Certificate LocalCertificateSelectionCallback(
            object sender,
            string targetHost,
            System.Security.Cryptography.X509Certificates.X509CertificateCollection localCertificates,
            System.Security.Cryptography.X509Certificates.X509Certificate remoteCertificate,
            string[] acceptableIssuers)
        {
            try
            {
                if (localCertificates == null)
                {
                    return null;
                }
                if (localCertificates.Count == 0)
                {
                    return null;
                }
                return localCertificates[0];
            }
            catch (Exception ex)
            {
                Log.Error("Error while selecting local certificate.", ex);
                return null;
            }
        }

        /// <summary>
        /// Establishes a TCP connection followed by a TLS connection and waits until both complete 
        /// (if not already completed).
        /// </summary>
        private (bool connected, bool sslAuth, bool Received, bool Accepted, BasicCertificate Certificate) ConnectTLS()
        {
            // An existing authenticated session is reported as fully successful without
            // reconnecting, with no certificate in the result.
            if (ConnectedTLS())
            {
                return (true, true, true, true,null);
            }

            // If an asynchronous TCP connect is already in progress, do not start another.
            if (ConnectResult != null && !ConnectResult.IsCompleted)
            {
                return (false, false,false,false,null);
            }

            // A new socket is taken when there is none or when no streams are attached to it,
            // which is the state after CloseTLS or a failed attempt. A socket that still carries
            // streams is reused.
            if (_socket == null)
            {
                _socket = GetTCPSocket();
            }
            else
            {
                if (ns == null && ssl == null)
                {
                    _socket = GetTCPSocket();
                }
            }

            // Begin TCP connection
            ConnectResult = socket.BeginConnect(ipEndPoint, null, null);
            // Wait for TCP connection to complete (or timeout)
            ConnectResult.AsyncWaitHandle.WaitOne(Timeout_Connection, true);

            // Only a socket that connected within Timeout_Connection goes on to the handshake.
            // NoDelay disables Nagle's algorithm so small request frames are sent at once instead
            // of waiting to be coalesced.
            if (socket.Connected)
            {
                // End the TCP connection process (ensuring it is complete)
                socket.EndConnect(ConnectResult);
                socket.NoDelay = true;
                ns = new NetworkStream(socket);

                // Each attempt gets a fresh helper that records the certificate the server
                // presents. Its Endpoint is the constructor's address string, which Certs uses to
                // match fingerprints saved for that endpoint.
                CertificateValidationHelper helper = new CertificateValidationHelper();
                helper.Endpoint = this.address;

                // leaveInnerStreamOpen is false, so closing ssl also closes ns.
                ssl = new System.Net.Security.SslStream(
            ns, false,
            new System.Net.Security.RemoteCertificateValidationCallback(helper.ValidateServerCertificate),
            new System.Net.Security.LocalCertificateSelectionCallback(LocalCertificateSelectionCallback)
        );

                // Begin TLS handshake (authentication)
                ConectResultTLS = ssl.BeginAuthenticateAsClient(
                        "default"
                        , null
                        , System.Security.Authentication.SslProtocols.None
                        , false
                        , null
                        , null);

                // Wait for TLS authentication to complete (or timeout)
                ConectResultTLS.AsyncWaitHandle.WaitOne(Timeout_Connection, true);

                // Success is read from IsAuthenticated after the bounded wait.
                // EndAuthenticateAsClient would block until the handshake ends, so it is not used
                // to decide the result.
                if (ssl.IsAuthenticated)
                {
                    // Return true if TLS authentication is completed successfully
                    return (true, true, true, true,helper.LastCertificate);
                }

                // After a failed or still running handshake, EndAuthenticateAsClient is called on
                // a worker so the pending operation completes without blocking this thread. Any
                // exception it raises, including one caused by the streams being closed below, is
                // ignored.
                Task.Run(() =>
                {
                    try
                    {
                        ssl?.EndAuthenticateAsClient(ConectResultTLS);
                    }
                    catch (Exception)
                    {
                    }
                });

                // The socket is replaced and both streams closed and cleared so the next
                // ConnectTLS starts over. The caller sees connected true together with whatever
                // certificate the validator captured.
                _socket = GetTCPSocket();

                if (ssl != null)
                {
                    ssl.Close();
                }
                if (ns != null)
                {
                    ns.Close();
                }
                ns = null;  
                ssl = null;
                  Thread.Sleep(100);
                GC.Collect();
                Thread.Sleep(100);

                return (true, helper.LastCertificate?.Received??false, 
                    helper.LastCertificate?.Accepted ?? false, 
                    false,
                    helper.LastCertificate);
            }
            else
            {
                // TCP did not connect in time. EndConnect is completed on a worker for the same
                // reason as above, and a new socket is taken so the next attempt does not reuse
                // one with a connect still pending.
                Task.Run(() =>
                {
                    try
                    {
                        socket.EndConnect(ConnectResult);
                    }
                    catch (Exception)
                    {
                    }
                });

                _socket = GetTCPSocket();

                if (ssl != null)
                {
                    ssl.Close();
                }
                if (ns != null)
                {
                    ns.Close();
                }
                ns = null;
                ssl = null;
                Thread.Sleep(100);
                GC.Collect();
                Thread.Sleep(100);

            }
            // Return false if connection is not established or TLS authentication fails
            return (false, false, false,false,null);
        }
        #endregion Connect TLS
        #region openAsync
        /// <summary>
        /// In plain mode this returns the pending BeginConnect result without calling EndConnect
        /// and without the back-off used by open. The TLS path instead connects synchronously
        /// through ConnectTLS and returns null, as do an already open channel and any exception.
        /// </summary>
        public override IAsyncResult openAsync(EncryptionManager encryptM)
        {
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
                    if (isTLS)
                    {
                            ConnectResultTLSb = ConnectTLS();
                            return null;
                        }
                        else
                        {
                    return socket.BeginConnect(ipEndPoint, null, null);
                        }
                }
            }
            catch
            {
            }
            return null;
            }
        }
        #endregion
        #region communicate
        /// <returns>when successfull returns data answer from device, otherwise null</returns>
        public override List<MessageRaw> communicate(MessageRaw message, int sleep)
        {
            lock (padlock)
            {
            // Unframed exchange: sends the bytes, sleeps the given number of milliseconds, then
            // sizes the reply buffer from whatever the socket holds at that moment. Unlike the
            // other communicate overloads, errors are logged and rethrown rather than turned into
            // null.
            if (isOpen)
            {
                List<MessageRaw> result = new List<MessageRaw>(1);
                try
                {
                    socket.Send(message.bytes);
                    OnData_Sended(message.bytes);
                    Thread.Sleep(sleep);
                    byte[] buffer = new byte[socket.Available];
                    socket.Receive(buffer);
                    OnData_Received(buffer);
                    result.Add(new MessageRaw(buffer));
                }
                catch (Exception ex)
                {
                    Log.Error("Communication error", ex);
                    throw;
                }
                return result;
            }
            else
            {
                // A closed channel always yields null; the CRC result only decides which log
                // message explains it.
                if (message.checkCrc())
                    Log.Error("socket is closed");
                else
                    Log.Error("message has invalid CRC");
                return null;
            }
            }// lock
        }


        /// <summary>
        /// After a timeout in the long-message communicate, holds the frames collected before the
        /// timeout. Each such call clears it and resets it to null at the start.
        /// </summary>
        public override List<MessageQuadetorLong> ANSpartial { get; set; } = null;

        /// <summary>
        /// Last observed socket.Available, shared by the polling loops. Every change restarts their
        /// timer, so Timeout_Byte limits the time without new bytes, not the total time of a
        /// transfer.
        /// </summary>
        private int LastBavailable = 0;

        /// <summary>
        /// ns and ssl exist only while a TLS session is being set up or is open. ConnectTLS creates
        /// them, and CloseTLS or a failed handshake closes and clears them.
        /// </summary>
        public NetworkStream ns;
        public System.Net.Security.SslStream ssl;
        /// <summary>
        /// Every method reads this flag to choose between plain socket I/O and the ssl and cache
        /// path.
        /// </summary>
        public bool isTLS = false;
        /// <summary>
        /// Pending TCP connect started by ConnectTLS; while it has not completed, ConnectTLS
        /// refuses to start another.
        /// </summary>
        private IAsyncResult ConnectResult = null;
        private IAsyncResult ConectResultTLS = null;
        /// <summary>
        /// Outcome of the last ConnectTLS call made by open or openAsync, including the server
        /// certificate that was captured.
        /// </summary>
        public (bool connected, bool sslAuth, bool Received, bool Accepted,BasicCertificate Certificate) ConnectResultTLSb = (false,false, false, false,null);
        /// <summary>
        /// Address string as passed to a constructor, in dotted form for an IPAddress. It is used
        /// as the certificate endpoint key.
        /// </summary>
        public string address = "";

        /// <summary>
        /// Sends one long-format request and reads one or more framed replies, returning them as a
        /// list, or null on any failure. Frames received before a timeout are kept in ANSpartial.
        /// </summary>
        public override List<MessageQuadetorLong> communicate(DeviceUrl deviceUrl, MessageQuadetorLong request, CommunicationControl cmControl)
        {
            lock (padlock)
            {
                // Polling sleeps are on unless a control object turns them off. With Sleep false,
                // the header and body wait loops spin without pausing.
                bool Sleep = cmControl == null || cmControl.Sleep;
                if (ANSpartial != null)
                    ANSpartial.Clear();
                ANSpartial = null;

                if (!isOpen)
                {
                    Log.Error(deviceUrl + "socket is closed");
                    return null;
                }
                // The request is validated before anything is sent: the CRC must match, and
                // messageLength plus 4 must fit in the byte array.
                if (!request.checkCrc())
                {
                    Log.Error(deviceUrl + "Message has bad CRC.");
                    if (Log.IsDebugEnabled) Log.Debug(request.toHexString());
                    return null;
                }
                if (request.messageLength + 4 > request.bytes.Length)
                {
                    Log.Error(deviceUrl + "Message has bad length.");
                    if (Log.IsDebugEnabled) Log.Debug(request.toHexString());
                    return null;
                }
                // Number of reply frames to read: type 22 expects one plus the value read_u8(11)
                // returns, type 153 expects ten, and all other types expect one. For example, a
                // type-22 request with 3 there waits for 4 frames.
                int numberOfResponses = 1;
                if (request.messageType == 22)
                    numberOfResponses = 1 + request.read_u8(11);
                if (request.messageType == 153)
                    numberOfResponses = 10;

                List<MessageQuadetorLong> result = new List<MessageQuadetorLong>(numberOfResponses);
                int Received = 0;

                LastBavailable = 0;

                 DateTime StartTime = DateTime.Now;
                try
                {
                    // Stale input is drained before sending so a late reply to an earlier request
                    // is not taken as this request's answer. In plain mode each drain round waits
                    // 500 ms, and a Stop request aborts with null.
                    if (isTLS)
                    {
                        TLSdiscardAll();
                    }
                    else if (socket.Available > 0)
                    {
                        Log.Error(deviceUrl + "Socket contains unrequested data: ");
                        while (socket.Available > 0)
                        {
                            byte[] buffer2 = new byte[socket.Available];
                            socket.Receive(buffer2);
                            OnData_Received(buffer2);
                            if (cmControl != null && cmControl.Stop)
                            {
                                cmControl.Stop = false;
                                return null;
                            }
                            Thread.Sleep(500);
                        }
                    }
                    // Requests of up to 1460 bytes go out in one write. Larger ones are split into
                    // 1460-byte chunks (1300 under TLS) with a 10 ms pause after each full chunk.
                    // For example, 3000 bytes in plain mode gives 2 full chunks of 1460 and a
                    // final chunk of 80.
                    if (request.bytes.Length <= 1460)
                    {
                        if (isTLS)
                        {
                            ssl.Write(request.bytes);
                            ssl.Flush();
                        }
                        else
                        {
                            socket.Send(request.bytes);
                        }
                    }
                    else
                    {
                        var chunkSize = 1460;

                        if (isTLS)
                        {
                            chunkSize =1300  ;
                        }

var fullChunks = request.bytes.Length / chunkSize;
      var remainder = request.bytes.Length- fullChunks*chunkSize;
      var chunk = new byte[chunkSize];
        for (var j = 0; j < fullChunks; j++)
        {
            for (var k = 0; k < chunkSize; k++) chunk[k] = request.bytes[k + j * chunkSize];
                        if (isTLS)
                        {
                            ssl.Write(chunk);
                            ssl.Flush();
                        }
                        else
                        {
                            socket.Send(chunk);
                        }
                        Thread.Sleep(10);
                    }
        if (remainder > 0)
        {
            chunk = new byte[remainder];
            for (var k = 0; k < remainder; k++) chunk[k] = request.bytes[k + fullChunks * chunkSize];
                        if (isTLS)
                        {
                            ssl.Write(chunk);
                            ssl.Flush();
                        }
                        else
                        {
                            socket.Send(chunk);
                        }
                    }
}
// The whole request is reported once, not once per chunk.
OnData_Sended(request.bytes);
                    // Each reply frame is read as a 4-byte header followed by the body. Received
                    // counts the bytes taken so the timeout handler can tell a silent device from
                    // a partial answer.
                    for (int i = 0; i < numberOfResponses; i++)
                    {
                        if (cmControl != null && cmControl.Stop)
                        {
                            cmControl.Stop = false;
                            return null;
                        }
                        LastBavailable = 0;
                        DateTime start = DateTime.Now;
                        // A new buffer is allocated for every frame, because each frame becomes
                        // its own message built over this buffer.
                        byte[] buffer = new byte[TCP_BUFLEN];
                        //receive header (4 bytes)
                        if (isTLS)
                        {
                            // TLS reads wait inside TLSreadStream, which returns 0 once
                            // Timeout_Byte passes without new data.
                            if (TLSreadStream( buffer, 0, 4) == 0)
                                throw new TimeoutException("Timed out while waiting for mesage header.");
                            Received += 4;
                        }
                        else
                        {
                            // Plain mode polls until the 4 header bytes are queued. The timer
                            // restarts whenever Available changes, so an answer that trickles in
                            // keeps the wait alive.
                            while (socket.Available < 4)
                            {
                                if (cmControl != null && cmControl.Stop)
                                {
                                    cmControl.Stop = false;
                                    return null;
                                }
                                if (socket.Available != LastBavailable)
                                {
                                    LastBavailable = socket.Available;
                                    start = DateTime.Now;
                                }
                                if ((DateTime.Now - start).TotalMilliseconds > Timeout_Byte)
                                    throw new TimeoutException("Timed out while waiting for mesage header."); 
                                if(Sleep)
                                Thread.Sleep(10);
                            }
                            Received += 4;
                            socket.Receive(buffer, 4, SocketFlags.Partial);
                        }
                        // The first header byte must equal the target device address. On a
                        // mismatch the remaining input is drained and the call returns null,
                        // discarding frames already collected.
                        if (deviceUrl != null)
                        {
                            if (deviceUrl.deviceAddress != buffer[0])
                            {
                                if (isTLS)
                                {
                                    TLSdiscardAll();
                                }
                                else
                                {
                                    while (socket.Available > 0)
                                {
                                    byte[] buffer3 = new byte[socket.Available];
                                    socket.Receive(buffer3);
                                    OnData_Received(buffer3);
                                    if (cmControl != null && cmControl.Stop)
                                    {
                                        cmControl.Stop = false;
                                        return null;
                                    }
                                    System.Threading.Thread.Sleep(500);
                                }
                                }

                                Log.Error(deviceUrl + "Wrong Device Address");
                                return null;
                            }
                        }

                        //get message length                        
                        ushort socketbuffer2length = (ushort)(buffer[1] * 256 + buffer[2]);
                        // The body length is taken big-endian from header bytes 1 and 2, so 0x01
                        // and 0x2C give 300, and it is capped at TCP_BUFLEN. The part read after
                        // the header is that length plus 2 bytes, placed from offset 4.
                        if (socketbuffer2length > TCP_BUFLEN)
                        {
                            LastBavailable = 0;
                            socketbuffer2length = (ushort)TCP_BUFLEN;
                        }
                        int offset2 =  4;
                        int length2 = socketbuffer2length + 2;

                        //receive rest (MESSAGE_LENGTH - 4 bytes)
                        start = DateTime.Now;
                        LastBavailable = 0;
                        if (isTLS)
                        {
                            if (TLSreadStream(buffer, offset2, length2) == 0)
                                throw new TimeoutException("Timed out while reading message body.");
                            Received += length2;
                        }
                        else
                        {
                            // Plain mode waits until the whole remainder is queued. When more than
                            // 8192 bytes are still due and at least 8192 are queued, it takes them
                            // in 8192-byte pieces, advancing offset2 and shrinking length2 so the
                            // wait condition shrinks with them.
                            while (socket.Available < length2)
                            {
                                if (cmControl != null && cmControl.Stop)
                                {
                                    cmControl.Stop = false;
                                    return null;
                                }
                                if (socket.Available >= 8192 && length2 > 8192)
                                {
                                    socket.Receive(buffer, offset2, 8192, SocketFlags.Partial);
                                    Received += 8192;
                                    offset2 += 8192;
                                    length2 -= 8192;
                                }
                                if (socket.Available != LastBavailable)
                                {
                                    LastBavailable = socket.Available;
                                    start = DateTime.Now;
                                }
                                // On an inactivity timeout, whatever is queued is read into the
                                // buffer and added to result before the TimeoutException is
                                // thrown, so it reaches the caller through ANSpartial.
                                if ((DateTime.Now - start).TotalMilliseconds > Timeout_Byte)
                                {
                                    int offset3 = socket.Available;
                                    if (offset3 > 0)
                                    {
                                        socket.Receive(buffer, offset2, offset3, SocketFlags.None);
                                        result.Add(new MessageQuadetorLong(buffer, 0, (ushort)offset3));
                                        OnData_Received(buffer, offset3);
                                    }
                                    throw new TimeoutException("Timed out while reading message body.");
                                }

                                if(Sleep)
                                Thread.Sleep(20); 
                            }
                            Received += length2;
                            socket.Receive(buffer, offset2, length2, SocketFlags.None);
                        }
                        // A complete frame spans the 4 header bytes, the body length and 2 more
                        // bytes; a body length of 300 yields a 306-byte message.
                        result.Add(new MessageQuadetorLong(buffer, 0, (ushort)(4 + socketbuffer2length + 2)));
                        OnData_Received(buffer, (ushort)(4 + socketbuffer2length + 2));
                    }
                }
                catch (SocketException ex)
                {
                    // Socket errors and timeouts both return null, but only timeouts keep the
                    // collected frames, in ANSpartial.
                    Log.Error(deviceUrl + "Tcp/IP communication error.", ex);
                    return null;
                }
                catch (TimeoutException ex)
                {
                    Log.Error(deviceUrl + "Timeout occured.", ex);
                    // When nothing at all came back, a zero-byte non-blocking send refreshes
                    // Socket.Connected. For a host name the address is also resolved again, and if
                    // it changed, the channel is closed and reopened on the new address.
                    if (Received == 0)
                    {
                        if (!isTLS)
                        {
                            try { socket.Blocking = false; socket.Send(new byte[0]); socket.Blocking = true; } catch (Exception) { }
                            // Blocking is restored even when the probe threw before its own reset.
                            socket.Blocking = true;
                        }

                        if (UseDNS)
                        {
                            try
                            {
                                var ipEndPoint2 = new IPEndPoint(Dns.GetHostEntry(hostNameForDNS).AddressList[0], portForDNS);
                                if (ipEndPoint.ToString() != ipEndPoint2.ToString())
                                {
                                    // close and open re-enter padlock on this thread. An exception
                                    // rethrown by open is caught below and only logged.
                                    close(encryptM);
                                    open(encryptM);
                                }
                            }
                            catch (Exception dnsEx)
                            {
                                Log.Debug(dnsEx.Message);
                            }
                        }
                    }
                    ANSpartial = result;
                    return null;
                }
                catch( Exception ex)
                {
                    Log.Error(deviceUrl + "Unhandled ommunication error.", ex);
                    return null;
                }
                finally
                {
                    // Runs on every outcome, early returns included, so the next request starts
                    // with empty input. TLS drops its cache, and plain mode reads and logs
                    // whatever is still queued.
                    if (isTLS)
                    {
                        TLSdiscardAll();
                    }
                    else
                    if (isOpen)
                        if (socket.Available > 0)
                        {
                            try
                            {
                                byte[] buffer3 = new byte[socket.Available];
                                Log.Error("Socket still contains data.");
                                socket.Receive(buffer3);
                                if (socket.Available > 0) Log.Error("Socket still contains data.");
                            }
                            catch (Exception ex)
                            {
                                Log.Fatal(deviceUrl + "Socket error:", ex);
                            }
                        }
                }
                // Reached after normal completion, with one message per expected frame.
                return result;
            }
        }

        /// <summary>
        /// Open means an authenticated, readable TLS session in TLS mode, or otherwise a socket
        /// whose Connected flag is set. Connected reflects the last operation, so a peer that
        /// vanished silently can still read as open until I/O fails.
        /// </summary>
        public override bool isOpen
        {
            get
            {
                lock (padlock)
                {
                    if (isTLS)
                        return ConnectedTLS();
                    return socket != null && socket.Connected;
                }
            }
        }

        /// <summary>
        /// Socket, ns and ssl must all exist, and the socket, the handshake and the stream must
        /// still be usable. Any missing piece counts as not connected, which makes ConnectTLS start
        /// over.
        /// </summary>
        public bool ConnectedTLS()
        {
            if( socket == null || ns == null || ssl == null )
            {
                return false;
            }

            if(! socket.Connected )
            {
                return false;
            }
            if (!ssl.IsAuthenticated)
            {
                return false;
            }
            if (!ssl.CanRead)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Reconnects a channel that is not open: it closes, waits 200 ms and opens again,
        /// swallowing errors from both steps.
        /// </summary>
        private void isTCPopen()
        {
            lock (padlock)
            {
                if (!isOpen)
                {
                    try
                    {
                        close(encryptM);
                        System.Threading.Thread.Sleep(200);
                    }
                    catch { }

                    try
                    {
                        open(encryptM);
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Sends one short-format request and reads exactly one reply, returning a one-element list
        /// or null on any failure. Unlike the long format, there is no device address check and
        /// nothing is kept after a timeout.
        /// </summary>
        public override List<MessageQuadetorShort> communicate(MessageQuadetorShort request, CommunicationControl cmControl)
        {
            lock (padlock)
            {
            bool Sleep = cmControl == null || cmControl.Sleep;
                DateTime StartTime = DateTime.Now;

            List<MessageQuadetorShort> result = new List<MessageQuadetorShort>(1);
            if (!isOpen)
            {
                Log.Error("socket is closed");
                return null;
            }

            // A short request must carry a valid checksum and have messageLength plus 1 bytes in
            // its array.
            if (!request.checkSum())
            {
                Log.Error("Message has bad CheckSum.");
                if (Log.IsDebugEnabled)
                    Log.Debug(request.toHexString());
                return null;
            }
            if (request.messageLength + 1 > request.bytes.Length)
            {
                Log.Error("Message has bad length.");
                if (Log.IsDebugEnabled)
                    Log.Debug(request.toHexString());
                return null;
            }
                try
                {
                    LastBavailable = 0;

                    // Pending input is discarded before the write: under TLS through the cache,
                    // and in plain mode by reading it and logging it in hex.
                    if (isTLS)
                    {
                        TLSdiscardAll();
                        ssl.Write(request.bytes);
                        ssl.Flush();
                    }
                    else
                    {
                        while (socket.Available > 0)
                        {
                            byte[] buffer2 = new byte[socket.Available];
                        socket.Receive(buffer2);
                        OnData_Received(buffer2);
                            Log.Error("Socket contains unrequested data: " + new ByteArray(buffer2).toHexString());
                        }
                    socket.Send(request.bytes);
                    }
                OnData_Sended(request.bytes);
                    // A Stop set before the reply is read makes the call return null without
                    // waiting for an answer.
                    if (cmControl != null && cmControl.Stop)
                    {
                        cmControl.Stop = false;
                        return null;
                    }
                LastBavailable = 0;
                    DateTime startTime = DateTime.Now;
                    byte[] buffer = new byte[TCP_BUFLEN];
                    //receive header (3 bytes)
                    if (isTLS)
                    {
                        // The short header is 3 bytes, and byte 1 determines the remaining length.
                        if (TLSreadStream(buffer, 0, 3) == 0)
                        throw new TimeoutException("Timed out while waiting for mesage header.");
                }
                else
                {
                        while (socket.Available < 3)
                    {
                        if (socket.Available != LastBavailable)
                        {
                            LastBavailable = socket.Available;
                            startTime = DateTime.Now;
                        }
                        if ((DateTime.Now - startTime).TotalMilliseconds > Timeout_Byte)
                            throw new TimeoutException("Timed out while waiting for mesage header.");

                            if (Sleep) Thread.Sleep(10);
                    }
                        socket.Receive(buffer, 3, SocketFlags.Partial);
                    }
                    ushort socketbuffer1length = (ushort)(buffer[1] - 2);//MAGIC NUMER 2 = length - (header + length)
                    if (isTLS)
                    {
                        if (TLSreadStream(buffer, 3, socketbuffer1length + 1) == 0)
                            throw new TimeoutException("Timed out while waiting for mesage header.");
                    }
                    else
                    {
                        startTime = DateTime.Now;
                        // The timer restarts on every change of Available, and Stop is checked
                        // each round, so a Stop request ends the wait with null.
                        while (socket.Available < socketbuffer1length)
                        {
                            if (socket.Available != LastBavailable)
                            {
                                LastBavailable = socket.Available;
                                startTime = DateTime.Now;
                            }
                            if ((DateTime.Now - startTime).TotalMilliseconds > Timeout_Byte)
                                throw new TimeoutException("Timed out while reading message body.");

                            if (Sleep) Thread.Sleep(10);
                            if (cmControl != null && cmControl.Stop)
                            {
                                cmControl.Stop = false;
                                return null;
                            }
                        }
                        socket.Receive(buffer, 3, socketbuffer1length + 1, SocketFlags.None);
                    }

                    // The message handed on spans the 3 header bytes plus the derived length; byte
                    // 1 = 10 gives 8 and therefore an 11-byte message.
                    result.Add(new MessageQuadetorShort(buffer, 0, (ushort)(3 + socketbuffer1length)));
                    OnData_Received(buffer, (ushort)(3 + socketbuffer1length));
                }
                catch (SocketException ex)
                {
                    Log.Error("Tcp/IP communication error.", ex);
                    return null;
                }
                catch (TimeoutException ex)
                {
                    Log.Error("Timeout occured.", ex);
                    // A timeout probes the plain socket with the same zero-byte non-blocking send
                    // as the long-message path, but never resolves the host name again.
                    if (!isTLS)
                    {
                        try { socket.Blocking = false; socket.Send(new byte[0]); socket.Blocking = true; } catch (Exception) { }
                        socket.Blocking = true;
                    }
                    return null;
                }
                catch (Exception ex)
                {
                    Log.Error("Unhandled ommunication error.", ex);
                    return null;
                }
                finally
                {
                    // Leftover input is discarded after every outcome, as in the long-message
                    // path, with the bytes logged in hex when debug logging is on.
                    if (isTLS)
                    {
                        TLSdiscardAll();
                    }
                    else
                    if (isOpen)
                        if (socket.Available > 0)
                        {
                            try
                            {
                                byte[] buffer3 = new byte[socket.Available];
                                Log.Error("Socket still contains data.");

                                if (Log.IsDebugEnabled)
                                {
                                    Log.Debug(new ByteArray(buffer3).toHexString());
                                }
                                socket.Receive(buffer3);
                                if (socket.Available > 0) Log.Error("Socket still contains data.");
                            }
                            catch (Exception ex)
                            {
                                Log.Fatal("Socket error:", ex);
                            }
                        }
                }
                return result;
            }
        }

        /// <summary>
        /// Pulls everything the network stream currently reports into the cache and then empties
        /// the cache, so input already received is dropped. Bytes that arrive later are not
        /// affected.
        /// </summary>
        private void TLSdiscardAll()
        {
            TLSreadAllStreamAddCashe();
            TLSreadStreamCachePos = 0;
            TLSreadStreamCacheCount = 0;
        }

        /// <summary>
        /// Decrypted bytes waiting to be consumed. The unread part lies between
        /// TLSreadStreamCachePos and TLSreadStreamCacheCount, within 20480 bytes in total.
        /// </summary>
        private byte[] TLSreadStreamCache = new byte[20480];
        private int TLSreadStreamCachePos = 0;
        private int TLSreadStreamCacheCount = 0;

        /// <summary>
        /// Appends decrypted data to the cache while the NetworkStream reports raw bytes waiting,
        /// after first moving the unread part to the front. It returns the number of bytes added,
        /// or 0 when nothing was waiting. For example, with Pos 100 and Count 300, 200 bytes move
        /// to index 0 and new data lands from index 200.
        /// </summary>
        private int TLSreadAllStreamAddCashe()
        {
            // ssl.Read is reached only when the network stream reports pending data.
            if (!ns.DataAvailable)
                return 0;
            if (TLSreadStreamCachePos > 0)
            {
                Array.Copy(TLSreadStreamCache, TLSreadStreamCachePos, TLSreadStreamCache, 0, TLSreadStreamCacheCount - TLSreadStreamCachePos);
                TLSreadStreamCacheCount -= TLSreadStreamCachePos;
                TLSreadStreamCachePos = 0;
            }
            var read = 0;
            var readTotal = 0;
            while (ns.DataAvailable)
            {
                // The free space is the limit, so a full cache requests zero bytes; the 0 returned
                // then ends the loop.
                read = ssl.Read(TLSreadStreamCache, TLSreadStreamCacheCount, TLSreadStreamCache.Length - TLSreadStreamCacheCount);
                if (read == 0)
                {
                    return readTotal;
                }
                else
                {
                    TLSreadStreamCacheCount += read;
                    readTotal+=read;
                }
            }
            return readTotal;
        }

        /// <summary>
        /// Copies exactly count bytes from the cache into buffer at offset, refilling from the
        /// network as needed. It returns count on success, or 0 after Timeout_Byte ms without new
        /// data. The timer restarts after each successful refill, and the loop sleeps 10 ms per
        /// round only after 200 ms without data.
        /// </summary>
        private int TLSreadStream(byte[] buffer, int offset,int count)
        {
            TLSreadAllStreamAddCashe();
            var cacheCount = TLSreadStreamCacheCount - TLSreadStreamCachePos;
            if (cacheCount >= count)
            {
                Array.Copy(TLSreadStreamCache, TLSreadStreamCachePos, buffer, offset, count);
                TLSreadStreamCachePos += count;
                // An emptied cache is rewound to its start so later refills can use the whole
                // array.
                if (TLSreadStreamCachePos == TLSreadStreamCacheCount)
                {
                    TLSreadStreamCachePos = 0;
                    TLSreadStreamCacheCount = 0;
                }
                return count;
            }


            Stopwatch swatch = new Stopwatch();
            swatch.Start();
            while (cacheCount < count)
            {
                if (TLSreadAllStreamAddCashe() == 0)
                {
                    if (swatch.ElapsedMilliseconds > Timeout_Byte)
                        return 0;
                    if(swatch.ElapsedMilliseconds > 200)
                    {
                        Thread.Sleep(10);
                    }
                }
                else
                {
                    cacheCount = TLSreadStreamCacheCount - TLSreadStreamCachePos;
                    swatch.Restart();
                }
            }

                Array.Copy(TLSreadStreamCache, TLSreadStreamCachePos, buffer, offset, count);
                TLSreadStreamCachePos += count;
                if (TLSreadStreamCachePos == TLSreadStreamCacheCount)
                {
                    TLSreadStreamCachePos = 0;
                    TLSreadStreamCacheCount = 0;
                }
                return count;
        }

        /// <summary>
        /// Changes only the inactivity timeout between received bytes; the connect timeout keeps
        /// its constructor value.
        /// </summary>
        public override void setTimeOuts(int ms)
        {
            Timeout_Byte = ms;
        }



        /// <summary>
        /// Sends a long message without waiting for an answer and without checking its CRC. It
        /// returns false when the channel is closed or on any error, and true once the bytes were
        /// written.
        /// </summary>
        public override bool write(DeviceUrl deviceUrl, MessageQuadetorLong request)
        {
            lock (padlock)
            {
            if (!isOpen)
            {
                Log.Error("socket is closed");
                return false;
            }

                DateTime StartTime = DateTime.Now;
                    try
                    {
                        if (isTLS)
                        {
                            ssl.Write(request.bytes);
                            ssl.Flush();
                        }
                        else
                        {
                socket.Send(request.bytes);
                        }
                OnData_Sended(request.bytes);
            }
                    catch (SocketException ex)
                    {
                        Log.Error(deviceUrl + "Tcp/IP communication error.", ex);
                        return false;
                    }
                    catch (TimeoutException ex)
                    {
                        Log.Error(deviceUrl + "Timeout occured.", ex);
                        return false;
                    }
                    catch (Exception ex)
                    {
                        Log.Error(deviceUrl + "Unhandled ommunication error.", ex);
                        return false;
                    }
                return true;
            }
        }

        /// <summary>
        /// Reads exactly numberOfBytes and returns null on timeout or error. TLS reads through the
        /// cache, while plain mode waits until that many bytes are queued, using the same
        /// restartable inactivity timer as communicate.
        /// </summary>
        public override ByteArray read(DeviceUrl deviceUrl, int numberOfBytes)
        {
            lock (padlock)
            {
            if (!isOpen)
            {
                Log.Error("socket is closed");
                return null;
            }
                int received = 0;
                LastBavailable = 0;

                DateTime StartTime = DateTime.Now;

                    try
                    {
                LastBavailable = 0;
                        if (isTLS)
                        {
                        byte[] bufferx = new byte[numberOfBytes];
                            if (TLSreadStream( bufferx, 0, numberOfBytes) == 0)
                                throw new TimeoutException("Timed out while reading message body.");
                            else
                            {
                                return new ByteArray(bufferx);
                            }
                        }
                        var start = DateTime.Now;
                    byte[] buffer = new byte[numberOfBytes];
                        while (socket.Available < numberOfBytes)
                        {
                            if (socket.Available != LastBavailable)
                            {
                                LastBavailable = socket.Available;
                                start = DateTime.Now;
                            }
                            if ((DateTime.Now - start).TotalMilliseconds > Timeout_Byte)
                                throw new TimeoutException("Timed out while reading message body.");
                            System.Threading.Thread.Sleep(10);
                        }
                        received += numberOfBytes;
                        socket.Receive(buffer,0, numberOfBytes, SocketFlags.Partial);
                        OnData_Received(buffer);
                        return new ByteArray(buffer);
                }
                    catch (SocketException ex)
                {
                        Log.Error(deviceUrl + "Tcp/IP communication error.", ex);
                    return null;
                }
                    catch (TimeoutException ex)
                {
                        Log.Error(deviceUrl + "Timeout occured.", ex);
                        // received is raised only just before the final Receive, so every timeout
                        // in this method sees it at zero and runs the probe and the DNS check.
                        if (received == 0)
                        {
                            if (!isTLS)
                            {
                                try { socket.Blocking = false; socket.Send(new byte[0]); socket.Blocking = true; } catch (Exception) { }
                                socket.Blocking = true;
                            }
                                if (UseDNS)
                                {
                                    try
                                    {
                                        var ipEndPoint2 = new IPEndPoint(Dns.GetHostEntry(hostNameForDNS).AddressList[0], portForDNS);
                                        if (ipEndPoint.ToString() != ipEndPoint2.ToString())
                                        {
                                            close(encryptM);
                                            open(encryptM);
                                        }
                                    }
                                    catch (Exception dnsEx)
                                    {
                                        Log.Debug(dnsEx.Message);
                                    }
                                }

                            }
                        return null;
                    }
                    catch (Exception ex)
                    {
                        Log.Error(deviceUrl + "Unhandled ommunication error.", ex);
                        return null;
                    }
        }
        }

        /// <summary>
        /// Collects whatever input arrives. With WaitForData it first waits up to Timeout_Byte for
        /// a first byte, and that timeout is logged and returns null. Plain mode then keeps reading
        /// every 100 ms until Timeout_Byte passes without new bytes, or reads only once when
        /// WaitForData is false. An empty result is returned as null.
        /// </summary>
        public override ByteArray readAllData(DeviceUrl deviceUrl, bool WaitForData)
        {
            lock (padlock)
            {
                if (!isOpen)
                {
                    Log.Error(deviceUrl+"socket is closed");
                    return null;
                }
                try
                {
                    if (WaitForData)
                    {
                        var start = DateTime.Now;
                        if (isTLS)
                        {
                            while (!ns.DataAvailable)
                            {
                                if ((DateTime.Now - start).TotalMilliseconds > Timeout_Byte)
                                    throw new TimeoutException("Timed out while reading message body.");
                                System.Threading.Thread.Sleep(10);
                            }
                        }
                        else
                        {
                            while (socket.Available == 0)
                            {
                                if ((DateTime.Now - start).TotalMilliseconds > Timeout_Byte)
                                    throw new TimeoutException("Timed out while reading message body.");
                                System.Threading.Thread.Sleep(10);
                            }
                        }
                    }

                    List<byte> lbuffer = new List<byte>();
                    if (isTLS)
                    {
                        if (!ns.DataAvailable)
                        {
                            return null;
                        }

                        while (ns.DataAvailable)
                        {
                            // A whole TLS record (at most 16 KB) fits, so no decrypted rest stays inside ssl
                            // once ns has nothing more.
                            var buffer = new byte[16384];
                            int bytes;
                            do
                            {
                                bytes = ssl.Read(buffer, 0, buffer.Length);
                                lbuffer.AddRange(buffer.Take(bytes));
                            }
                            while (bytes > 0 && ns.DataAvailable);
                            // After each burst the loop pauses 200 ms and checks again, so data
                            // arriving within that pause is appended to the same result.
                            System.Threading.Thread.Sleep(200);
                        }
                        return new ByteArray(lbuffer.ToArray());
                    }
                    else
                    {
                        DateTime StartTime = DateTime.Now;
                        while (true)
                        {
                            if (socket.Available > 0)
                            {
                                byte[] buffer2 = new byte[socket.Available];
                                socket.Receive(buffer2);
                                OnData_Received(buffer2);
                                lbuffer.AddRange(buffer2);
                                StartTime = DateTime.Now;
                            }

                            // Without WaitForData the loop runs once and takes only what is
                            // already queued.
                            if ((DateTime.Now - StartTime).TotalMilliseconds > Timeout_Byte || !WaitForData)
                            {
                                break;
                            }

                            Thread.Sleep(100);
                        }
                        if (lbuffer.Count == 0)
                        {
                            return null;
                        }
                        var recievedData = new byte[lbuffer.Count];
                        lbuffer.CopyTo(recievedData);
                        return new ByteArray(recievedData);
                    }
                }
                catch (SocketException ex)
                {
                    Log.Error(deviceUrl + "Tcp/IP communication error.", ex);
                }
                catch (TimeoutException ex)
                {
                    Log.Error(deviceUrl + "Timeout occured.", ex);
                }
                catch (Exception ex)
                {
                    Log.Error(deviceUrl + "Unhandled ommunication error.", ex);
                }
                return null;
            }
        }

        #endregion communicate
        #region IodEvents
        /// <summary>
        /// Called when new data arrived.
        /// </summary>
        public override event EventHandler<DataSendReceivedEventArgs> Data_Received;
        /// <summary>
        /// Called when new data was sended.
        /// </summary>
        public override event EventHandler<DataSendReceivedEventArgs> Data_Sended;
        


        /// <summary>
        /// Reports the whole array as received.
        /// </summary>
        public void OnData_Received(byte[] b)
        {
            OnData_Received(b, b.Length);
        }
        /// <summary>
        /// Reports the first cnt bytes of b to subscribers. Handler exceptions are swallowed so a
        /// failing listener cannot break a transfer.
        /// </summary>
        public void OnData_Received(byte[] b,int cnt)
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
        /// Same reporting for sent bytes, also ignoring handler exceptions.
        /// </summary>
        public void OnData_Sended(byte[] b, int cnt)
        {
            if (Data_Sended != null)
            {
                try
                {
                    Data_Sended(this, new DataSendReceivedEventArgs(new ByteArray(b, 0, cnt)));
                }
                catch { }
            }
        }
        #endregion IodEvents

        /// <summary>
        /// Has no effect; the wait loops stop only when a CommunicationControl's Stop flag is set.
        /// </summary>
        public override void CancelOperation()
        {
            
        }


        #region TLScert
        /// <summary>
        /// Process-wide list of accepted certificate fingerprints, each optionally bound to an
        /// endpoint and stored through Zapamatuj. lockCerts serializes threads within this process,
        /// and the named mutex mCerts serializes access across processes. The list is reloaded only
        /// when the stored value's write time is newer than LastCertCheck.
        /// </summary>
        public static class Certs
        {
            /// <summary>
            /// Returns a file path under the user's local application data folder; the list itself
            /// is stored through Zapamatuj.
            /// </summary>
            public static string GetCertsPath()
            {
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Northwind Meters", "Shared", "TrustedFingerprints.txt");
            }
            /// <summary>
            /// Named mutex shared by all processes that use the same name, created unowned. Each
            /// WaitOne below is paired with a ReleaseMutex in a finally block.
            /// </summary>
            public static System.Threading.Mutex mCerts = new System.Threading.Mutex(false, "Cert_ENVIS_Mutex");
            public static object lockCerts = new object();
            public static bool inited = false;
            public static DateTime LastCertCheck = DateTime.MinValue;
            public static List<Item> lCerts = new List<Item>();
            /// <summary>
            /// Skips the load when the list was read or written after the stored value last
            /// changed. Otherwise it rebuilds lCerts from lines of the form fingerprint;endpoint,
            /// skipping blank lines, the header line and duplicates. For example, the line
            /// AB12;host1 yields Fingerprint AB12 and EndPoint host1.
            /// </summary>
            public static void LoadCerts()
            {
                if (LastCertCheck >= Zapamatuj.GetLastWriteTimeReg("TrustedFingerprints")) return;
                inited = true;
                lock (lockCerts)
                {
                    try
                    {
                        mCerts.WaitOne();
                        lCerts.Clear();
                        string val = Zapamatuj.ReadReg("TrustedFingerprints", "");
                        // An empty stored value returns with lCerts already cleared and
                        // LastCertCheck unchanged, so the next call tries the load again.
                        if (string.IsNullOrEmpty(val)) return;
                        string[] lines = val.Split('\n');
                        foreach (var line in lines)
                        {
                            var subline = line.Split(';');
                            if (subline.Length < 1) continue;
                            if (string.IsNullOrEmpty(subline[0])) continue;
                            if (subline[0] == "Fingerprint")
                            {
                                continue;
                            }

                            var it = new Item();
                            it.Fingerprint = subline[0];
                            // A line without a second field keeps an empty endpoint, which isCert
                            // treats as matching every endpoint.
                            if (subline.Length >= 2)
                            {
                                it.EndPoint = subline[1];
                            }

                            if (lCerts.Exists(x => x.isSame(it)))
                                continue;
                            lCerts.Add(it);
                        }
                        // LastCertCheck advances only after a complete parse; an exception leaves
                        // it unchanged so the next call retries.
                        LastCertCheck = DateTime.Now;
                    }
                    catch (Exception) { }
                    finally
                    {
                        mCerts.ReleaseMutex();
                    }
                }
            }

            /// <summary>
            /// Writes the whole list back behind a header line, which LoadCerts skips, then records
            /// the time in LastCertCheck.
            /// </summary>
            public static void SaveCerts()
            {
                lock (lockCerts)
                {
                    try
                    {
                        mCerts.WaitOne();
                        string val = "Fingerprint;EndPoint\n";
                        foreach (var it in lCerts)
                        {
                            val += it.Fingerprint + ";" + it.EndPoint + "\n";

                        }
                        Zapamatuj.WriteReg("TrustedFingerprints", val);
                        LastCertCheck = DateTime.Now;
                    }
                    catch (Exception) { }
                    finally
                    {
                        mCerts.ReleaseMutex();
                    }
                }
            }

            /// <summary>
            /// Adds a fingerprint for an endpoint unless isCert already accepts it. A null or empty
            /// endpoint is stored as empty, which accepts the fingerprint for every endpoint. When
            /// another writer changed the stored list, it is reloaded first, then the entry is
            /// appended and the whole list saved.
            /// </summary>
            public static void AddCert(string fingerprint, string endPoint)
            {
                lock (lockCerts)
                {
                    try
                    {
                        mCerts.WaitOne();
                        if (isCert(fingerprint, endPoint)) return;

                        if (string.IsNullOrEmpty(fingerprint)) return;
                        if (string.IsNullOrEmpty(endPoint)) endPoint = "";

                        if (LastCertCheck < Zapamatuj.GetLastWriteTimeReg("TrustedFingerprints"))
                        {
                            // LoadCerts and SaveCerts wait on mCerts and lockCerts again while
                            // this thread holds both. A mutex or monitor owned by the calling
                            // thread can be acquired again, and each acquisition has its own
                            // release.
                            LoadCerts();
                        }

                        var it = new Item();
                        it.Fingerprint = fingerprint;
                        it.EndPoint = endPoint;

                        if (lCerts.Exists(x => x.isSame(it)))
                            return;
                        lCerts.Add(it);
                        SaveCerts();
                    }
                    catch (Exception) { }
                    finally
                    {
                        mCerts.ReleaseMutex();
                    }
                }
            }
            /// <summary>
            /// Matches either the exact fingerprint and endpoint pair or the fingerprint stored
            /// with an empty endpoint. With only AB12 and an empty endpoint stored, isCert("AB12",
            /// "host1") is true. Both comparisons are exact and case-sensitive.
            /// </summary>
            public static bool isCert(string fingerprint, string endPoint)
            {
                lock (lockCerts)
                {
                    if (lCerts.Exists(x => x.Fingerprint == fingerprint && x.EndPoint == endPoint))
                        return true;
                    if (lCerts.Exists(x => x.Fingerprint == fingerprint && x.EndPoint == ""))
                        return true;
                }
                return false;
            }
            /// <summary>
            /// One stored entry. isSame compares both fields exactly, and ToString gives the
            /// fingerprint;endpoint form that SaveCerts writes.
            /// </summary>
            public class Item
            {
                public bool isSame(Item it)
                {
                    return Fingerprint == it.Fingerprint && EndPoint == it.EndPoint;
                }
                public override string ToString()
                {
                    return Fingerprint + ";" + EndPoint;
                }
                public string Fingerprint = "";
                public string EndPoint = "";

            }
        }
        /// <summary>
        /// Checks the server certificate for one handshake and records what it saw in
        /// LastCertificate. A certificate is accepted when the platform reports no policy errors,
        /// when its chain verifies up to the embedded root, or when its fingerprint is listed in
        /// Certs for this Endpoint. Certificates whose issuer equals their subject skip the first
        /// two tests.
        /// </summary>
        public class CertificateValidationHelper
        {
            public string Endpoint;
            public BasicCertificate LastCertificate;

            // Načítání certifikátu
            public static System.Security.Cryptography.X509Certificates.X509Certificate2 LoadRootCertificate()
            {
                // Embedded PEM root. Only the armour lines and line breaks are removed before
                // Base64 decoding, so the text between them must stay pure Base64.
                string pemCertificate = @"
-----BEGIN CERTIFICATE-----
MIICaTCCAg+gAwIBAgIUfor550mkF2myeXS6nAV0jk6b5UcwCgYIKoZIzj0EAwIw
gYAxJjAkBgNVBAMMHUsgTSBCIHN5c3RlbXMsIHMuci5vLiBSb290IENBMQswCQYD
VQQGEwJDWjEXMBUGA1UECAwOQ3plY2ggUmVwdWJsaWMxEDAOBgNVBAcMB0xpYmVy
ZWMxHjAcBgNVBAoMFUsgTSBCIHN5c3RlbXMsIHMuci5vLjAgFw0yNDA3MTcxMzQ0
MzlaGA8yMTI0MDYyMzEzNDQzOVowgYAxJjAkBgNVBAMMHUsgTSBCIHN5c3RlbXMs
IHMuci5vLiBSb290IENBMQswCQYDVQQGEwJDWjEXMBUGA1UECAwOQ3plY2ggUmVw
dWJsaWMxEDAOBgNVBAcMB0xpYmVyZWMxHjAcBgNVBAoMFUsgTSBCIHN5c3RlbXMs
IHMuci5vLjBZMBMGByqGSM49AgEGCCqGSM49AwEHA0IABIH4VjqBTrzmX3F8GK2i
7vD9ZcdvE5UNaLmJwCN8yPr/EZAIJnrF+0lUfUTVtpjVITecODEjjiJKuXBsoMEd
Q+qjYzBhMB0GA1UdDgQWBBRnzAGSKXe5TlHpfz/HjvlkAP6dmjAfBgNVHSMEGDAW
gBRnzAGSKXe5TlHpfz/HjvlkAP6dmjAPBgNVHRMBAf8EBTADAQH/MA4GA1UdDwEB
/wQEAwIBhjAKBggqhkjOPQQDAgNIADBFAiEA+zkmhiO3br2qDNiny163oM5uf5r9
RorkDim+/VuEVuACIGjX+hf/dsMV3/T5KncqYcFNvn9t6ztEHYJlXDDJ79N/
-----END CERTIFICATE-----";

                byte[] certificateBytes = Convert.FromBase64String(
                    pemCertificate
                        .Replace("-----BEGIN CERTIFICATE-----", "")
                        .Replace("-----END CERTIFICATE-----", "")
                        .Replace("\n", "")
                        .Replace("\r", ""));

                return new System.Security.Cryptography.X509Certificates.X509Certificate2(certificateBytes);
            }

            // Metoda pro validaci podpisu podřízeného certifikátu pomocí veřejného klíče nadřazeného certifikátu
            public static bool VerifySignature(
                System.Security.Cryptography.X509Certificates.X509Certificate2 certificate,
                System.Security.Cryptography.X509Certificates.X509Certificate2 issuer)
            {
                // Returns the first element inside the certificate's outer SEQUENCE, the
                // to-be-signed part, including its own tag and length bytes, because those bytes
                // are what the signature covers.
                byte[] GetTbsCertificate(byte[] rawData)
                {
                    int offset = 0;
                    if (rawData[offset++] != 0x30)
                    {
                        throw new System.Security.Cryptography.CryptographicException("Neplatný formát certifikátu – očekáván SEQUENCE.");
                    }
                    int outerLen;
                    // Skips the outer length field: the out value is the field's size in bytes,
                    // and the returned length itself is not needed.
                    var ver = ReadDerLength(rawData, offset, out outerLen);
                    offset += outerLen;
                    int tbsElementLength;
                    return ReadDerElement(rawData, offset, out tbsElementLength);
                }

                // Steps past the to-be-signed element and the signature algorithm element to the
                // BIT STRING that holds the signature, then returns its content without the
                // leading unused-bits byte, which must be 0.
                byte[] GetDerSignature(byte[] rawData)
                {
                    int offset = 0;
                    if (rawData[offset++] != 0x30)
                    {
                        throw new System.Security.Cryptography.CryptographicException("Neplatný formát certifikátu – očekáván SEQUENCE.");
                    }
                    int outerLen;
                    var ver = ReadDerLength(rawData, offset, out outerLen);
                    offset += outerLen;
                    int tbsElementLength;
                    var tbsElement = ReadDerElement(rawData, offset, out tbsElementLength);
                    offset += tbsElementLength;


                    int elementLength;
                    var signatureAlgorithm = ReadDerElement(rawData, offset, out elementLength);
                    offset += elementLength;

                    if (rawData[offset++] != 0x03)
                    {
                        throw new System.Security.Cryptography.CryptographicException("Neplatný formát certifikátu – očekáván BIT STRING pro podpis.");
                    }
                    int sigLen;
                    // Despite the names, lenBytes receives the content length and sigLen the size
                    // of the length field. offset therefore skips the length field, and derLen is
                    // the content minus the unused-bits byte. For example, 03 47 00 gives lenBytes
                    // 71 and derLen 70.
                    int lenBytes = ReadDerLength(rawData, offset, out sigLen);
                    offset += sigLen;
                    if (rawData[offset++] != 0x00)
                    {
                        throw new System.Security.Cryptography.CryptographicException("Neplatné kódování BIT STRINGu – počet nepoužitých bitů není 0.");
                    }
                    int derLen = (lenBytes - 1);
                    byte[] derSignature = new byte[derLen];
                    Buffer.BlockCopy(rawData, offset, derSignature, 0, derLen);
                    return derSignature;
                }

                // Konverze DER podpisu na formát P1363 (r||s) o délce 2*keySizeInBytes
                byte[] ConvertDerToP1363(byte[] derSignature, int keySizeInBytes)
                {
                    // The DER signature is a SEQUENCE of two INTEGERs, r and s. Each is extracted
                    // with its length field skipped, fitted to keySizeInBytes, and the two are
                    // concatenated r first, the fixed-width layout ECDsa.VerifyData expects by
                    // default.
                    int offset = 0;
                    if (derSignature[offset++] != 0x30)
                    {
                        throw new System.Security.Cryptography.CryptographicException("Neplatný DER formát podpisu – očekáván SEQUENCE.");
                    }
                    int seqLen;
                    // seqLen receives the size of the SEQUENCE's length field, which is what gets
                    // skipped; the sequence length itself is not used.
                    int lenBytes = ReadDerLength(derSignature, offset, out seqLen);
                    offset += seqLen;
                    if (derSignature[offset++] != 0x02)
                    {
                        throw new System.Security.Cryptography.CryptographicException("Neplatný DER formát podpisu – očekáván INTEGER pro r.");
                    }
                    int rLen = ReadDerLength(derSignature, offset, out lenBytes);
                    offset += lenBytes;
                    byte[] r = new byte[rLen];
                    Buffer.BlockCopy(derSignature, offset, r, 0, rLen);
                    offset += rLen;
                    if (derSignature[offset++] != 0x02)
                    {
                        throw new System.Security.Cryptography.CryptographicException("Neplatný DER formát podpisu – očekáván INTEGER pro s.");
                    }
                    int sLen = ReadDerLength(derSignature, offset, out lenBytes);
                    offset += lenBytes;
                    byte[] s = new byte[sLen];
                    Buffer.BlockCopy(derSignature, offset, s, 0, sLen);
                    offset += sLen;

                    r = TrimOrPad(r, keySizeInBytes);
                    s = TrimOrPad(s, keySizeInBytes);
                    byte[] p1363Signature = new byte[keySizeInBytes * 2];
                    Buffer.BlockCopy(r, 0, p1363Signature, 0, keySizeInBytes);
                    Buffer.BlockCopy(s, 0, p1363Signature, keySizeInBytes, keySizeInBytes);
                    return p1363Signature;
                }

                // Fits a big-endian integer to a fixed width. DER adds a leading 0x00 when the top
                // bit is set and drops leading zeros, so a 33-byte value loses its first byte and
                // a 31-byte value gains one zero in front. For example, 00 8F followed by 31 more
                // bytes becomes the 32 bytes starting at 8F.
                byte[] TrimOrPad(byte[] value, int desiredLength)
                {
                    if (value.Length == desiredLength)
                        return value;
                    if (value.Length > desiredLength)
                    {
                        byte[] trimmed = new byte[desiredLength];
                        Buffer.BlockCopy(value, value.Length - desiredLength, trimmed, 0, desiredLength);
                        return trimmed;
                    }
                    else
                    {
                        byte[] padded = new byte[desiredLength];
                        Buffer.BlockCopy(value, 0, padded, desiredLength - value.Length, value.Length);
                        return padded;
                    }
                }

                // Verification applies the issuer's ECDSA public key with SHA-256 to the
                // to-be-signed bytes. An issuer without an ECDSA key, any parse error and a
                // signature mismatch all give false.
                try
                {
                    using (var publicKey = System.Security.Cryptography.X509Certificates.ECDsaCertificateExtensions.GetECDsaPublicKey(issuer))
                    {
                        if (publicKey == null)
                            return false;
                        byte[] tbsCertificate = GetTbsCertificate(certificate.RawData);
                        byte[] derSignature = GetDerSignature(certificate.RawData);
                        int keySizeInBytes = 32; // 256 bitů => 32 bajtů
                        byte[] p1363Signature = ConvertDerToP1363(derSignature, keySizeInBytes);
                        return publicKey.VerifyData(tbsCertificate, p1363Signature, System.Security.Cryptography.HashAlgorithmName.SHA256);
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // Rekurzivní ověření certifikátového řetězce: každý podřízený certifikát musí být podepsán aktuálním X509Certificate2 (počínaje kořenem)
            public static bool ValidateCertificateChain(System.Security.Cryptography.X509Certificates.X509Chain chain, System.Security.Cryptography.X509Certificates.X509Certificate2 rootCertificate)
            {
                // An empty chain is rejected. For a chain of leaf and intermediate, the leaf is
                // checked against the intermediate and then the intermediate against the embedded
                // root, so the root itself never has to appear in the chain.
                if (chain.ChainElements.Count == 0)
                    return false;
                // Projdeme řetězec od koncového certifikátu (index 0) směrem k nadřazenému certifikátu
                // Pro každý podřízený certifikát musí být podpis ověřen veřejným klíčem nadřazeného certifikátu.
                for (int i = 0; i < chain.ChainElements.Count - 1; i++)
                {
                    var subject = chain.ChainElements[i].Certificate;
                    var issuer = chain.ChainElements[i + 1].Certificate;
                    if (!VerifySignature(subject, issuer))
                        return false;
                }
                // Poslední certifikát v řetězci (nadřazený) musí být podepsán naším kořenovým certifikátem
                if (!VerifySignature(chain.ChainElements[chain.ChainElements.Count - 1].Certificate, rootCertificate))
                    return false;
                return true;
            }

            /// <summary>
            /// Runs during the handshake as the RemoteCertificateValidationCallback, and returning
            /// false makes authentication fail. LastCertificate keeps the certificate's details
            /// either way, and ConnectTLS passes them to the caller.
            /// </summary>
            public bool ValidateServerCertificate(
                object sender,
                System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                System.Security.Cryptography.X509Certificates.X509Chain chain,
                System.Net.Security.SslPolicyErrors sslPolicyErrors)
            {
                try
                {
                    LastCertificate = new BasicCertificate();
                    // When the recorded certificate raises OnAddFingerprint, its fingerprint is
                    // saved in Certs for this endpoint, so a later handshake with the same
                    // certificate is accepted through isCert.
                    LastCertificate.OnAddFingerprint += (s, e) =>
                    {
                        Certs.AddCert(LastCertificate.Fingerprint, LastCertificate.Endpoint);
                    };
                    LastCertificate.Received = true;
                    LastCertificate.Endpoint = Endpoint;
                    LastCertificate.Subject = certificate.Subject;
                    LastCertificate.Issuer = certificate.Issuer;
                    // The fingerprint is the certificate's hash as a hex string, the same form
                    // that Certs stores and compares.
                    LastCertificate.Fingerprint = certificate.GetCertHashString();
                    LastCertificate.RawData = certificate.GetRawCertDataString();
                    // Self-signed here means only that the issuer and subject names are equal; no
                    // signature is checked for it.
                    LastCertificate.IsSelfSigned = certificate.Issuer == certificate.Subject;
                    LastCertificate.NotBefore = certificate.GetEffectiveDateString();
                    LastCertificate.NotAfter = certificate.GetExpirationDateString();
                    if (chain.ChainElements.Count > 0)
                    {
                        // RootCA records the issuer named by the last element of the
                        // platform-built chain.
                        LastCertificate.RootCA = chain.ChainElements[chain.ChainElements.Count - 1].Certificate.Issuer;
                    }

                    // První běžný postup (systémová validace)
                    if (!LastCertificate.IsSelfSigned)
                    {
                        if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
                        {
                            LastCertificate.Accepted = true;
                            return true;
                        }

                        // Pokud systémová validace selže, zkusíme vlastní validaci:
                        // Načteme náš kořenový certifikát
                        var rootCert = CertificateValidationHelper.LoadRootCertificate();
                        // Rekurzivně ověříme podpisy v certifikátovém řetězci
                        if (CertificateValidationHelper.ValidateCertificateChain(chain, rootCert))
                        {
                            LastCertificate.Accepted = true;
                            return true;
                        }
                    }
                    // Fallback for self-signed certificates and for chains that failed both
                    // checks: the fingerprint list is reloaded if it changed, then consulted for
                    // this endpoint.
                    Certs.LoadCerts();
                    if (Certs.isCert(LastCertificate.Fingerprint, LastCertificate.Endpoint))
                    {
                        LastCertificate.Accepted = true;
                        return true;
                    }

                    LastCertificate.Accepted = false;
                    return false;
                }
                catch (Exception)
                {
                    // Any exception rejects the certificate, and LastCertificate keeps the fields
                    // set before the failure.
                    return false;
                }
            }

            /// <summary>
            /// Decodes a DER length at offset. A first byte below 0x80 is the length itself;
            /// otherwise its low 7 bits say how many following bytes hold the length big-endian.
            /// lengthBytes is the size of the whole length field, so 82 01 0A returns 266 with
            /// lengthBytes 3, and 45 returns 69 with lengthBytes 1.
            /// </summary>
            internal static int ReadDerLength(byte[] data, int offset, out int lengthBytes)
            {
                int length = data[offset++];
                if ((length & 0x80) == 0)
                {
                    lengthBytes = 1;
                    return length;
                }
                int numLengthBytes = length & 0x7F;
                length = 0;
                for (int i = 0; i < numLengthBytes; i++)
                {
                    length = (length << 8) | data[offset + i];
                }
                lengthBytes = 1 + numLengthBytes;
                return length;
            }

            /// <summary>
            /// Copies a whole element, tag and length bytes included, and reports its total size so
            /// callers can step to the next element. Only single-byte tags are handled, so 30 03 02
            /// 01 05 gives a 5-byte element.
            /// </summary>
            internal static byte[] ReadDerElement(byte[] data, int offset, out int elementLength)
            {
                int startOffset = offset;
                byte tag = data[offset++];
                int valueLength = ReadDerLength(data, offset, out int lengthFieldSize);
                offset += lengthFieldSize;
                elementLength = 1 + lengthFieldSize + valueLength;
                byte[] element = new byte[elementLength];
                Buffer.BlockCopy(data, startOffset, element, 0, elementLength);
                return element;
            }
        }
        #endregion TlsCert
    }
}
