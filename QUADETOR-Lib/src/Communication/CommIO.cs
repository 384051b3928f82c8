/*
 * Serial-port channel that sends framed requests and reads framed replies. It also offers a raw
 * send-and-collect call, plain read and write calls, and an offline mode that answers from XML
 * files. Every communicate overload takes the same static lock, so transfers from all instances
 * run one at a time. The long-frame path checks the request's CRC and length, drains stale input
 * and writes the frame. For each expected reply it then reads an address byte, a two-byte length
 * and a type byte before filling the body. If the port was closed on entry it is opened for the
 * call and closed afterwards, and sent and received buffers are reported through the Data_Sended
 * and Data_Received events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Xml.Serialization;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

namespace QUADETOR.Communication
{
    /// <summary>
    /// Implements AbstractChannel over a SerialPort. The encryption manager passed to open or close
    /// is kept in encryptM and reused when a method has to open or close the port on its own.
    /// </summary>
    public class CommIO : AbstractChannel
    {
        /// <summary>
        /// Public, so callers can reach the port directly; the ReadTimeout and WriteTimeout
        /// properties below read and write its settings.
        /// </summary>
        public SerialPort serialPort;
        public override event EventHandler<DataSendReceivedEventArgs> Data_Received;
        public override event EventHandler<DataSendReceivedEventArgs> Data_Sended;
        /// <summary>
        /// Lock pro ochranu prenosu z vice vlaken
        /// </summary>
        static readonly Object padlock = new object();

        public CommIO(string portName, int portSpeed,Parity parity, int dataBits, StopBits stopBits)
        {
            try
            {
                // Runs on the port name before the SerialPort is created; a failure here is only
                // logged and construction continues.
                SerialPortFixer.Execute(portName);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
            }
            serialPort = new SerialPort(portName, portSpeed, parity, dataBits, stopBits);
            // Timeout_Byte (10000 ms) becomes both port timeouts and also limits how long the read
            // loops below wait without new bytes.
            Timeout_Connection = 5000;
            Timeout_Byte = 10000;
            ReadTimeout = Timeout_Byte;
            WriteTimeout = Timeout_Byte;
        }

        /// <summary>
        /// Defaults to no parity and one stop bit, so ("COM3", 9600, 8) gives a 9600 baud 8N1 port.
        /// </summary>
        public CommIO(string portName, int portSpeed, int dataBits) : this(portName, portSpeed, Parity.None, dataBits, StopBits.One)
        {
        }

        /// <summary>
        /// Read calls on the port block up to this many milliseconds and then throw
        /// TimeoutException, which the communicate methods catch.
        /// </summary>
        public int ReadTimeout
        {
            get { return serialPort.ReadTimeout; }
            set { serialPort.ReadTimeout = value; }
        }
        public int WriteTimeout
        {
            get { return serialPort.WriteTimeout; }
            set { serialPort.WriteTimeout = value; }
        }


        /// <summary>
        /// The encryption manager is opened before the port; the port is opened only if it is not
        /// already open, so a repeated call does not throw.
        /// </summary>
        public override void open(EncryptionManager encryptM)
        {
            this.encryptM = encryptM;
            if(this.encryptM != null) encryptM.Open();
            if (!isOpen)
                serialPort.Open();
        }

        /// <summary>
        /// Closes the encryption manager, then the port; exceptions from closing the port are
        /// swallowed, so close can be called on a failed port.
        /// </summary>
        public override void close(EncryptionManager encryptM)
        {
            this.encryptM = encryptM;
            if (this.encryptM != null) encryptM.Close();
            try
            {
                if (serialPort != null && isOpen)
                    serialPort.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cleared at the start of each long-frame communicate call and set only when a reply times
        /// out, holding the replies received before the stall.
        /// </summary>
        public override System.Collections.Generic.List<QUADETOR.Structures.MessageQuadetorLong> ANSpartial { get; set; } = null;
        // vraci null nebo list odpovedi v pripade ze tam nebyla vsechna data, zanechava seriak otevreny protoze pripadna dalsi cast odpovedi prijde az na dalsi request
        public override List<MessageQuadetorLong> communicate(DeviceUrl deviceUrl, MessageQuadetorLong request, CommunicationControl cmControl)
        {
            // The lock is static, so calls on different ports also wait for each other.
            lock (padlock)
            {
                ANSpartial = null;

                MessageQuadetorLong message = null;
                // A request with a bad CRC is never sent; null is returned and the hex dump is
                // logged only at debug level.
                if (!request.checkCrc())
                {
                    Log.Error((deviceUrl == null ? "" : deviceUrl.ToString()) + "Message has bad CRC.");
                    if(Log.IsDebugEnabled)
                        Log.Debug((deviceUrl == null ? "" : deviceUrl.ToString()) + request.toHexString());
                    return null;
                }
                // Rejects requests whose buffer is shorter than messageLength + 4.
                if (request.messageLength + 4 > request.bytes.Length)
                {
                    Log.Error((deviceUrl == null ? "" : deviceUrl.ToString()) + "Message has bad length.");
                    if(Log.IsDebugEnabled)
                        Log.Debug((deviceUrl == null ? "" : deviceUrl.ToString()) + request.toHexString());
                    return null;
                }
                try
                {
                    if (deviceUrl != null)
                    {
                        // Busy-waits for a number of Stopwatch ticks inversely proportional to the
                        // baud rate before sending. At 9600 baud that is 240000000 / 9600 = 25000
                        // ticks. A zero baud rate throws, and the empty catch then skips the wait.
                        Int64 timeout = 240000000 / deviceUrl.BoundRate;
                        var stopWatch = new Stopwatch();
                        stopWatch.Start();
                        do { } while (stopWatch.ElapsedTicks < timeout);
                        stopWatch.Stop();
                    }
                }
                catch
                {
                }

                bool DoAutoCloseIO = false;

                int expectedAnswerCount = 1;
                // For message type 22, byte 11 of the request gives the number of extra replies.
                // If it holds 3, four reply frames are read.
                if (request.messageType == 22) expectedAnswerCount = 1 + request.read_u8(11);
                List<MessageQuadetorLong> messages = new List<MessageQuadetorLong>(expectedAnswerCount);
                // In offline mode the port is not touched and the reply is built by FakeSMPAnswer.
                if (fakeSMPQ) messages.AddRange(FakeSMPAnswer(request));
                else
                {
                    try
                    {
                        // DoAutoCloseIO records that this call opened the port, so the finally
                        // block closes it again; a port that was already open stays open.
                        if (!isOpen)
                        {
                            DoAutoCloseIO = true;
                            open(encryptM);
                        }
                        if (!isOpen)
                        {
                            Log.Error((deviceUrl == null ? "" : deviceUrl.ToString()) + "socket is closed");
                            return null;
                        }
                        // dovyprazdni vstupni buffer
                        while (serialPort.BytesToRead != 0)
                        {
                            // The stop flag is reset to false before null is returned, so the next
                            // call does not stop at once; every stop check below follows the same
                            // pattern.
                            if (cmControl != null && cmControl.Stop)
                            {
                                cmControl.Stop = false;
                                return null;
                            }
                            // Reads whatever is pending and discards it. The 100 ms sleep lets the
                            // rest of a stale frame arrive before BytesToRead is tested again.
                            var _trashbuffer = new byte[serialPort.BytesToRead];
                            serialPort.Read(_trashbuffer, 0, _trashbuffer.Length);
                            for (int i = 0; i < _trashbuffer.Length; i++)
                            {
                                byte b = _trashbuffer[i];
                            }
                            System.Threading.Thread.Sleep(100);
                        }
                        // Clears both driver buffers so the reply read next can only start after
                        // this request is sent.
                        serialPort.DiscardInBuffer();
                        serialPort.DiscardOutBuffer();
                        int timeout = Timeout_Byte;
                        // Sends messageLength + 6 bytes of the request buffer.
                        serialPort.Write(request.bytes, 0, request.messageLength + 6);
                        OnData_Sended(new ByteArray(request.bytes));
                        // One pass per expected reply; each reply is appended to messages in
                        // arrival order.
                        for (int attempt = 0; attempt < expectedAnswerCount; attempt++)
                        {
                            if (cmControl != null && cmControl.Stop)
                            {
                                cmControl.Stop = false;
                                return null;
                            }
                            // Blocks up to ReadTimeout for the first reply byte and throws
                            // TimeoutException if none comes.
                            int _deviceAdress = serialPort.ReadByte();
                            // A reply for another address is dropped: pending input is drained and
                            // null is returned, with ANSpartial left null.
                            if (_deviceAdress != request.deviceAddress)
                            {
                                while (serialPort.BytesToRead != 0)
                                {
                                    if (cmControl != null && cmControl.Stop)
                                    {
                                        cmControl.Stop = false;
                                        return null;
                                    }
                                        
                                    var _trashbuffer = new byte[serialPort.BytesToRead];
                                    serialPort.Read(_trashbuffer, 0, _trashbuffer.Length);
                                    for (int i = 0; i < _trashbuffer.Length; i++)
                                    {
                                        byte b = _trashbuffer[i];
                                    }
                                    System.Threading.Thread.Sleep(100);
                                }
                                Log.Error((deviceUrl == null ? "" : deviceUrl.ToString()) + "Invalid reply address. (" + _deviceAdress + ")");
                                return null;
                            }
                            // The length is big-endian. Bytes 0x01 and 0x2C give 1 * 256 + 44 =
                            // 300, so the buffer below is 306 bytes long.
                            int _messageLength = serialPort.ReadByte() * 256 + serialPort.ReadByte();
                            if (_messageLength > 55000)
                            {
                                Log.Error((deviceUrl == null ? "" : deviceUrl.ToString()) + "Reply too long. (" + _messageLength + ")");
                                return null;
                            }
                            int _messageType = serialPort.ReadByte();
                            int prevByteToRead = 0;
                            // The first four buffer positions stay zero here; address, length and
                            // type are written into the message through its properties after it is
                            // built.
                            byte[] buffer = new byte[_messageLength + 6];
                            DateTime lastDataArrive = DateTime.Now;
                            // Counting starts at 4 because the four header bytes were already
                            // consumed by ReadByte.
                            int numberOfByteRead = 4;
                            // The loop ends when the frame is full or when no new byte has arrived
                            // for Timeout_Byte ms; lastDataArrive moves forward on every read that
                            // adds bytes.
                            while (((DateTime.Now - lastDataArrive).TotalMilliseconds < timeout) && (numberOfByteRead != _messageLength + 6))
                            {
                                if (cmControl != null && cmControl.Stop)
                                {
                                    cmControl.Stop = false;
                                    return null;
                                }
                                // Asks only for the bytes still missing, so the read never runs
                                // past the frame end.
                                numberOfByteRead += serialPort.Read(buffer, numberOfByteRead, _messageLength + 6 - numberOfByteRead);
                                if (prevByteToRead != numberOfByteRead)
                                {
                                    prevByteToRead = numberOfByteRead;
                                    lastDataArrive = DateTime.Now;
                                }
                            }
                            // An incomplete frame always ends this call with TimeoutException.
                            if (numberOfByteRead != _messageLength + 6)
                            {
                            	// A partial frame with more than 19 bytes is still added to
                            	// messages, so it ends up in ANSpartial; a shorter one is dropped.
                            	if (numberOfByteRead > 19)
                                {
                                    message = new MessageQuadetorLong(buffer);
                                    message.deviceAddress = (byte)_deviceAdress;
                                    message.messageLength = (ushort)_messageLength;
                                    message.messageType = (byte)_messageType;
                                    OnData_Received(new ByteArray(message.bytes));
                                    messages.Add(message);
                            	}
                                throw new System.TimeoutException("Timeout while receiving answer");
                            }
                            // A complete reply is rebuilt as a message with the header fields
                            // filled in, reported, and added to the list.
                            message = new MessageQuadetorLong(buffer);
                            message.deviceAddress = (byte)_deviceAdress;
                            message.messageLength = (ushort)_messageLength;
                            message.messageType = (byte)_messageType;
                            OnData_Received(new ByteArray(message.bytes));
                            messages.Add(message);
                        }
                    }
                    catch (TimeoutException _ex)
                    {
						// A timeout keeps the port open, unless this call opened it, and hands the
						// replies received so far to ANSpartial while the method returns null.
						Log.Error(serialPort.PortName + " :" + (deviceUrl == null ? "" : deviceUrl.ToString()) + " Timeout while receiving answer.", _ex);
						// oprava 2022-08-05; zachovani dosud prijatych bytu v messages.
						string _log_string = "Request:" + request.toHexString();
                                if (messages != null && message != null)
                                    _log_string += "\nReply(" + messages.Count + "):" + message.toHexString();
                                Log.Debug(_log_string);
                                // ANSpartial takes the list itself, and messages is set to null so
                                // the method returns null.
                                ANSpartial = messages;
                                messages = null;
                    }
                    catch (Exception _ex)
                    {
                        // Any other failure closes the port and returns null without filling
                        // ANSpartial.
                        Log.Fatal(serialPort.PortName + " :" + (deviceUrl == null ? "" : deviceUrl.ToString()) + " Unsupported exception", _ex);
                        string _log_string = "Request:" + request.toHexString();
                        if (messages != null && message != null)
                            _log_string += "\nReply(" + messages.Count + "):" + message.toHexString();
                        Log.Debug(_log_string);
                        close(encryptM);
                        messages = null;
                    }
                    finally
                    {
                        // Runs on every exit, including the early null returns, and closes the
                        // port only if this call opened it.
                        if (DoAutoCloseIO) close(encryptM);
                    }
                }
                // Holds every expected reply, or null for each failure or stop above.
                return messages;
            }
        }



        /// <summary>
        /// Up to 3 attempts. Only exceptions count as an attempt, and success leaves the loop at
        /// once. The result is null if a check fails or a stop arrives. It is also null if every
        /// attempt fails before the list is created, and otherwise it is a list that stays empty
        /// when no attempt succeeded.
        /// </summary>
        /// <summary>
        /// Sends the bytes as they are, waits sleep ms and returns whatever the port holds then.
        /// </summary>
        public override List<MessageRaw> communicate(MessageRaw message, int sleep)
        {
            lock (padlock)
            {
                // Unlike the other overloads, this one does not open a closed port; it returns
                // null instead.
                if (!isOpen)
                {
                    Log.Error("port is closed");
                    return null;
                }
                // The list always holds exactly one MessageRaw.
                List<MessageRaw> result = new List<MessageRaw>(1);
                serialPort.Write(message.bytes, 0, message.bytes.Length);
                OnData_Sended(new ByteArray(message.bytes));
                System.Threading.Thread.Sleep(sleep);
                // Sized from BytesToRead after the sleep. If nothing arrived yet, the result is an
                // empty MessageRaw, and bytes arriving later stay for the next read.
                byte[] buffer = new byte[serialPort.BytesToRead];
                serialPort.Read(buffer, 0, buffer.Length);
                OnData_Received(new ByteArray(buffer));
                result.Add(new MessageRaw(buffer));
                return result;
            }
        }

        public override List<MessageQuadetorShort> communicate(MessageQuadetorShort request, CommunicationControl cmControl)
        {
            lock (padlock)
            {
                // Up to three tries. Only a TimeoutException or other exception counts as a try,
                // and a full reply leaves the loop with break.
                int attempt = 0;
                List<MessageQuadetorShort> messages = null;
                while (attempt < 3)
                {
                    MessageQuadetorShort message = null;
                    // The checks run inside the loop, but the request never changes, so a failed
                    // check returns null on the first pass.
                    if (!request.checkSum())
                    {
                        Log.Error("Message has bad CheckSum.");
                        if(Log.IsDebugEnabled)
                            Log.Debug(request.toHexString());
                        return null;
                    }
                    // Rejects a request whose buffer is shorter than messageLength + 1, the number
                    // of bytes written below.
                    if (request.messageLength + 1 > request.bytes.Length)
                    {
                        Log.Error("Message has bad length.");
                        if(Log.IsDebugEnabled)
                            Log.Debug(request.toHexString());
                        return null;
                    }

                    // socket se by toho nemel nikdy zavirat
                    bool DoAutoCloseIO = false;

                    try
                    {
                        // As in the long-frame path, a port opened here is closed by the finally
                        // block at the end of each try.
                        if (!isOpen)
                        {
                            DoAutoCloseIO = true;
                            open(encryptM);
                        }
                        while (serialPort.BytesToRead != 0)
                        {
                            if (cmControl != null && cmControl.Stop)
                            {
                                cmControl.Stop = false;
                                return null;
                            }
                            // ReadExisting discards pending text, and the 500 ms sleep lets
                            // trailing bytes arrive before BytesToRead is tested again.
                            serialPort.ReadExisting();
                            System.Threading.Thread.Sleep(500);
                        }
                        serialPort.DiscardInBuffer();
                        serialPort.DiscardOutBuffer();
                        int timeout = Timeout_Byte;
                        // A new empty list is made on every try, so a try that fails after this
                        // point leaves an empty list as the result.
                        messages = new List<MessageQuadetorShort>(1);
                        serialPort.Write(request.bytes, 0, request.messageLength + 1);
                        OnData_Sended(new ByteArray(request.bytes));
                        if ((request.messageLength == 133) && (request.bytes[2] == 27))
                        {
                            // For a request whose messageLength is 133 and whose byte 2 is 27,
                            // this waits an extra second before the reply is read.
                            System.Threading.Thread.Sleep(1000);
                        }
                        if (cmControl != null && cmControl.Stop)
                        {
                            cmControl.Stop = false;
                            return null;
                        }
                        int _deviceAdress = serialPort.ReadByte();
                        // A wrong reply address is only logged; the reply is still read and
                        // returned.
                        if (_deviceAdress != request.deviceAddress)
                        {
                            Log.Error("Invalid reply address");
                        }
                        // The short frame carries its length in a single byte.
                        int _messageLength = serialPort.ReadByte();
                        if (_messageLength > 21000)
                        {
                            Log.Error("Reply too long.");
                        }
                        int _messageType = serialPort.ReadByte();
                        // A length byte of 20 gives a 21-byte buffer. Positions 0 to 2 stay zero
                        // and the remaining 18 bytes are read into positions 3 to 20.
                        var buffer = new byte[_messageLength + 1];
                        int prevByteToRead = 0;
                        DateTime lastDataArrive = DateTime.Now;
                        int numberOfByteRead = 3;

                        // Ends when the frame is full or when no byte has arrived for Timeout_Byte
                        // ms; individual Read calls can also throw TimeoutException after
                        // ReadTimeout.
                        while (((DateTime.Now - lastDataArrive).TotalMilliseconds < timeout) && (numberOfByteRead < _messageLength + 1))
                        {
                            numberOfByteRead += serialPort.Read(buffer, numberOfByteRead, _messageLength + 1 - numberOfByteRead);
                            if (prevByteToRead != numberOfByteRead)
                            {
                                prevByteToRead = numberOfByteRead;
                                lastDataArrive = DateTime.Now;
                            }
                            if (cmControl != null && cmControl.Stop)
                            {
                                cmControl.Stop = false;
                                return null;
                            }
                        }
                        if (numberOfByteRead != _messageLength + 1)
                        {
                            // Thrown as a plain Exception, so it reaches the general catch, which
                            // closes the port and counts a try; it is not handled by the
                            // TimeoutException branch.
                            throw new Exception("TimeOut receiving answer");
                        }
                        Log.Info(numberOfByteRead + " bytes read.");
                        message = new MessageQuadetorShort(buffer);
                        message.deviceAddress = (byte)_deviceAdress;
                        message.messageLength = (byte)_messageLength;
                        message.messageType = (byte)_messageType;
                        messages.Add(message);
                        OnData_Received(new ByteArray(message.bytes));
                        // Success leaves the retry loop at once with a one-element list.
                        break;
                    }
                    catch (TimeoutException _ex)
                    {
						// A port timeout counts as a try. After the third the port is closed;
						// otherwise the loop waits 100 ms and sends the request again.
						attempt++;
						Log.Error(serialPort.PortName + " :Timeout while receiving answer.", _ex);
                                if (message == null)
                                    new ByteArray(0);

                        if (attempt == 3)
                            close(encryptM);
                            else
                                Thread.Sleep(100);
                    }
                    catch (Exception _ex)
                    {
                        // Other failures close the port and count a try; the next pass reopens the
                        // port because isOpen is then false.
                        attempt++;
                        Log.Fatal(serialPort.PortName + " :Unsupported exception", _ex);
                        close(encryptM);
                    }
                    finally
                    {
                        if (DoAutoCloseIO) close(encryptM);
                    }
                }
                // Null if every try failed before the list was made, otherwise a list that is
                // empty unless a try succeeded.
                return messages;
            }
        }


        /// <summary>
        /// False when no port exists, so callers can test it before the port is set up.
        /// </summary>
        public override bool isOpen
        {
            get { return serialPort != null && serialPort.IsOpen; }
        }

        /// <summary>
        /// Do not use it, it can create unexpected bahavior and maybe program crash. Each command should be sended in own seriak port communication
        /// </summary>
        /// <param name="ms"></param>
        public override void setTimeOuts(int ms)
            {
                // On an open port the timeouts are set between a close and a reopen, so the port
                // is open again when the method returns.
                if (serialPort.IsOpen)
                {
                    serialPort.Close();
                    serialPort.ReadTimeout = ms;
                    serialPort.WriteTimeout = ms;
                    serialPort.Open();
                }
                else
                {
                    serialPort.ReadTimeout = ms;
                    serialPort.WriteTimeout = ms;
                }
                // Timeout_Byte is updated too, so the stall limit in the read loops matches the
                // port timeouts.
                Timeout_Byte = ms;
            }

        /// <summary>
        /// Opens the port if needed and reads exactly numberOfBytes, or fewer if the line stalls.
        /// </summary>
        public override ByteArray read(DeviceUrl deviceUrl, int numberOfBytes)
        {
            try
            {
            	if (!isOpen)
            		open(encryptM);
                
                int timeout = Timeout_Byte;

                byte[] buffer = new byte[numberOfBytes];
                DateTime lastDataArrive = DateTime.Now;
                
                int numberOfBytesRead = 0;
                int prevByteToRead = 0;
                // Ends when the buffer is full or when no byte has arrived for Timeout_Byte ms.
                while (((DateTime.Now - lastDataArrive).TotalMilliseconds < timeout) && (numberOfBytesRead != numberOfBytes))
                {
                    int numberOfByteRead = serialPort.Read(buffer, numberOfBytesRead, numberOfBytes - numberOfBytesRead);
                    numberOfBytesRead += numberOfByteRead;
                    if (prevByteToRead != numberOfBytesRead)
                    {
                        prevByteToRead = numberOfBytesRead;
                        lastDataArrive = DateTime.Now;
                    }
                }
                // The full-size buffer is returned even when fewer bytes arrived, with the
                // unfilled tail left as zeros.
                OnData_Received(new ByteArray(buffer));
                return new ByteArray(buffer);
            }
            catch (TimeoutException _ex)
            {
                Log.Error(serialPort.PortName + " :" + (deviceUrl == null ? "" : deviceUrl.ToString()) + "Timeout while receiving answer.", _ex);
            }
            catch (Exception _ex)
            {
                Log.Fatal(serialPort.PortName + " :" + (deviceUrl == null ? "" : deviceUrl.ToString()) + "Unsupported exception", _ex);
                close(encryptM);
            }
            return null;
        }

        public override ByteArray readAllData(DeviceUrl deviceUrl, bool WaitForData)
        {
            try
            {
                // Unlike read and write, this method does not open a closed port.
                if (!isOpen)
                {
                    Log.Error("socket is closed");
                    return null;
                }
                // With WaitForData, the port is polled every 10 ms until a byte arrives. After
                // Timeout_Byte ms a TimeoutException is thrown, which is logged, and null is
                // returned.
                if (WaitForData)
                {
                    DateTime WaitStart = DateTime.Now;
                    while(serialPort.BytesToRead == 0)
                    {
                        if((DateTime.Now - WaitStart).TotalMilliseconds > Timeout_Byte)
                        {
                            throw new TimeoutException("Timed out while reading message body.");
                        }
                        System.Threading.Thread.Sleep(10);
                    }
                }
                
                // Takes only what is buffered at this moment, so bytes arriving during the loop
                // stay for the next call; with WaitForData false and nothing buffered the result
                // is empty.
                int howManyBytes = serialPort.BytesToRead;
                byte[] buffer = new byte[howManyBytes];
                for (int i = 0; i < howManyBytes; i++)
                {
                    buffer[i] = (byte)serialPort.ReadByte();
                }
                ByteArray bytes = new ByteArray(buffer);
                OnData_Received(bytes);
                return bytes;
            }
            catch (TimeoutException _ex)
            {
                Log.Error(serialPort.PortName + " :" + (deviceUrl == null ? "" : deviceUrl.ToString()) + "Timeout while receiving answer.", _ex);
            }
            catch (Exception _ex)
            {
                Log.Fatal(serialPort.PortName + " :" + (deviceUrl == null ? "" : deviceUrl.ToString()) + "Unsupported exception", _ex);
                close(encryptM);
            }
            return null;
        }

        public override bool write(DeviceUrl deviceUrl, MessageQuadetorLong request)
        {
            try
            {
            	if (!isOpen)
            		open(encryptM);
                // Sends the whole request buffer, not messageLength + 6 bytes as communicate does.
                serialPort.Write(request.bytes, 0, request.bytes.Length);
                OnData_Sended(new ByteArray(request.bytes));
            }
            catch (TimeoutException _ex)
            {
				Log.Error(serialPort.PortName + " :" + (deviceUrl == null ? "" : deviceUrl.ToString()) + "Timeout while receiving answer.", _ex);
                string _log_string = "Request:" + request.toHexString();
                Log.Debug(_log_string);
                // A write timeout returns false and leaves the port open; any other failure also
                // closes it.
                return false;
            }
            catch (Exception _ex)
            {
                Log.Fatal(serialPort.PortName + " :" + (deviceUrl == null ? "" : deviceUrl.ToString()) + "Unsupported exception", _ex);
                string _log_string = "Request:" + request.toHexString();
                Log.Debug(_log_string);
                close(encryptM);
            	return false;
            }
        	return true;
        }

        /// <summary>
        /// Opens synchronously, the same way as open, and returns null instead of an IAsyncResult.
        /// </summary>
        public override System.IAsyncResult openAsync(EncryptionManager encryptM)
        { 
            this.encryptM = encryptM;
            if(this.encryptM != null) encryptM.Open();
            if (!isOpen)
                serialPort.Open();
            return null;
        }

        #region events

        /// <summary>
        /// Exceptions from subscribers are swallowed so a failing handler cannot break a transfer
        /// in progress.
        /// </summary>
        public void OnData_Received(ByteArray ba)
        {

            if (Data_Received != null)
            {
                try
                {
                    Data_Received(this, new DataSendReceivedEventArgs(ba));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same pattern as OnData_Received for outgoing buffers.
        /// </summary>
        public void OnData_Sended(ByteArray ba)
        {

            if (Data_Sended != null)
            {
                try
                {
                    Data_Sended(this, new DataSendReceivedEventArgs(ba));
                }
                catch
                {
                }
            }
        }
        #endregion

        public override void CancelOperation()
        {

        }

        /// <summary>
        /// Static, so switching it on sends every instance's long-frame requests to FakeSMPAnswer.
        /// </summary>
        public static bool fakeSMPQ = false;

        /// <summary>
        /// Builds a one-element reply list for a long-frame request without any device. Read types
        /// return a structure loaded from an XML file, or a default; write types parse the request
        /// payload and save it to a file.
        /// </summary>
        private List<MessageQuadetorLong> FakeSMPAnswer(MessageQuadetorLong request)
        {
            List<MessageQuadetorLong> answers = new List<MessageQuadetorLong>();

            QuadetorStructure answerStructure = null;

            // Any message type not listed leaves answerStructure null, and the reply then carries
            // a single zero payload byte.
            switch (request.messageType)
            {
                case 1:
                    // Answers type 1 with a fixed structure built in code, with no file lookup.
                    answerStructure = new SmpIdentify { DeviceNo = 666, SoftwareModules = 0x05, Identifycation = CIdentification.SMQ };
                    break;
                case 31:
                    // Each read case first tries the file saved by the matching write case and
                    // falls back to a default structure if none can be loaded.
                    answerStructure = loadStructureFromFile(typeof(SmpNotebook));
                    if (answerStructure == null)
                        answerStructure = new SmpNotebook();
                    break;
                case 20:
                    // Type 20 wraps the stored arc configuration in a status structure.
                    SmpArcConfig arcConfig = loadStructureFromFile(typeof(SmpArcConfig)) as SmpArcConfig;
                    if (arcConfig == null)
                        arcConfig = new SmpArcConfig();
                    answerStructure = new SmpStatus { ArcConfig = arcConfig };
                    break;
                case 38:
                    answerStructure = loadStructureFromFile(typeof(SmpInstallConfig));
                    if (answerStructure == null)
                        answerStructure = new SmpInstallConfig { MTN = 1, MTP = 1, MTPN = 1, MTNN = 1 };
                    break;
                case 78:
                    answerStructure = loadStructureFromFile(typeof(SmpConfig));
                    if (answerStructure == null)
                        answerStructure = new SmpConfig();
                    break;
                case 50:
                    answerStructure = loadStructureFromFile(typeof(SmpElectricityMeterConfig));
                    if (answerStructure == null)
                        answerStructure = new SmpElectricityMeterConfig();
                    break;
                case 48:
                    answerStructure = loadStructureFromFile(typeof(SmpOutputConfig));
                    if (answerStructure == null)
                        answerStructure = new SmpOutputConfig(new ByteArray(458));
                    break;
                case 82:
                    answerStructure = loadStructureFromFile(typeof(SmpPqSettings));
                    if (answerStructure == null)
                        answerStructure = new SmpPqSettings();
                    break;
                case 40:
                    answerStructure = loadStructureFromFile(typeof(SmpModemInitString));
                    if (answerStructure == null)
                        answerStructure = new SmpModemInitString();
                    break;
                case 54:
                    answerStructure = loadStructureFromFile(typeof(SmpSxMProfileStatus));
                    if (answerStructure == null)
                        answerStructure = new SmpSxMProfileStatus();
                    break;
                case 99:
                    answerStructure = loadStructureFromFile(typeof(SmpAddittionCFG));
                    if (answerStructure == null)
                        answerStructure = new SmpAddittionCFG { FlashSize = new int[20] };
                    break;
                case 35:
                    // Write cases build the structure from the request bytes starting at offset 12
                    // and store it; answerStructure stays null, so the reply has one zero payload
                    // byte.
                    SaveStructureToFile(new SmpArcConfig(new ByteArray(request.bytes, 12, request.bytes.Length - 2)));
                    break;
                case 79:
                    SaveStructureToFile(new SmpConfig(new ByteArray(request.bytes, 12, request.bytes.Length - 2)));
                    break;
                case 51:
                    SaveStructureToFile(new SmpElectricityMeterConfig(new ByteArray(request.bytes, 12, request.bytes.Length - 2)));
                    break;
                case 39:
                    SaveStructureToFile(new SmpInstallConfig(new ByteArray(request.bytes, 12, request.bytes.Length - 2)));
                    break;
                case 41:
                    SaveStructureToFile(new SmpModemInitString(new ByteArray(request.bytes, 12, request.bytes.Length - 2)));
                    break;
                case 32:
                    SaveStructureToFile(new SmpNotebook(new ByteArray(request.bytes, 12, request.bytes.Length - 2)));
                    break;
                case 49:
                    SaveStructureToFile(new SmpOutputConfig(new ByteArray(request.bytes, 12, request.bytes.Length - 2)));
                    break;
                case 83:
                    SaveStructureToFile(new SmpPqSettings(new ByteArray(request.bytes, 12, request.bytes.Length - 2)));
                    break;
                case 55:
                    SaveStructureToFile(new SmpSxMProfileStatus(new ByteArray(request.bytes, 12, request.bytes.Length - 2)));
                    break;
                case 100:
                    // Type 100 stores only request bytes 12 and 13 into the two fields, which type
                    // 99 reads back.
                    SaveStructureToFile(new SmpAddittionCFG { VLNYcfg = request.bytes[12], VLNYmem = request.bytes[13] });
                    break;
                case 16:
                    SaveStructureToFile(new SmpRTCTime(new ByteArray(request.bytes, 12, request.bytes.Length - 2)));
                    break;
                case 17:
                    // Type 17 answers with the current time converted to UTC.
                    answerStructure = new SmpRTCTime { deviceDateUTC = DateTime.Now.ToUniversalTime() };
                    break;
            }

        // Four zero bytes in front of the payload; the message header fields are written into them
        // through the properties below.
        ByteArray bestBeforeStruct = new ByteArray(new byte[4]);

            // Frame layout is 4 header bytes, then the payload, then 2 bytes for the CRC. With no
            // structure that is 4 + 1 + 2 = 7 bytes.
            ByteArray bytes = bestBeforeStruct +
                              (answerStructure == null ? new ByteArray(1) : answerStructure.toByteArray()) +
                              new ByteArray(new byte[2]);

        // Type 99 uses a fixed 83-byte payload instead of the structure's own bytes.
        if (request.messageType == 99)
            {
                bytes = bestBeforeStruct +
                              new ByteArray(83) +
                              new ByteArray(new byte[2]);
                // Indices 85 and 86 are payload offsets 81 and 82, the last two bytes of the
                // 83-byte body, which spans indices 4 to 86.
                bytes.bytes[83 + 2] = ((SmpAddittionCFG)answerStructure).VLNYcfg;
                bytes.bytes[83 + 3] = ((SmpAddittionCFG)answerStructure).VLNYmem;
                
            }

            MessageQuadetorLong msg = new MessageQuadetorLong(bytes.bytes);
            msg.deviceAddress = request.deviceAddress;
            // The length excludes the 6 frame bytes, so a 7-byte frame has length 1 and the type
            // 99 frame of 89 bytes has length 83.
            msg.messageLength = (ushort)(bytes.bytes.Length - 6);
            msg.messageType = request.messageType;

            // The CRC is computed after the header fields are set, so it covers the final bytes.
            msg.genCrc();

            OnData_Received(new ByteArray(msg.bytes));
            answers.Add(msg);
            return answers;
        }

        /// <summary>
        /// Any failure gives null, so callers fall back to a default. That covers a missing file,
        /// unreadable XML, or a result that is not a QuadetorStructure.
        /// </summary>
        private QuadetorStructure loadStructureFromFile(Type typ)
        {
            FileStream fs = null;
            try
            {
                // The file name is "conf." followed by the type name, in a fixed folder, so each
                // structure type has one file.
                fs = new FileStream(@"C:\Temp\FakeSMP\conf." + typ.Name, FileMode.Open, FileAccess.Read, FileShare.Read);

                var ser = new XmlSerializer(typ);
                return ser.Deserialize(fs) as QuadetorStructure;
            }
            catch
            {
            }
            finally
            {
                if (fs != null) fs.Close();
            }
            return null;
        }

        /// <summary>
        /// Saves with FileMode.Create, replacing any earlier file of the same type; errors are
        /// swallowed.
        /// </summary>
        private void SaveStructureToFile(QuadetorStructure structure)
        {
            FileStream fs = null;

            try
            {
                Type typ = structure.GetType();
                fs = new FileStream(@"C:\Temp\FakeSMP\conf." + typ.Name, FileMode.Create);

                var ser = new XmlSerializer(typ);

                ser.Serialize(fs, structure);
            }
            catch
            {
            }
            finally
            {
                if (fs != null) fs.Close();
            }
        }
    }
}
