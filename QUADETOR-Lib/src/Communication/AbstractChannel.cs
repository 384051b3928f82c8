using QUADETOR.Lib;
using QUADETOR.Structures;
using System;
using System.Collections.Generic;

namespace QUADETOR.Communication
{
    /// <summary>
    /// Base for device transports. AsyncConnection sets Timeout_Connection and Timeout_Byte, calls
    /// openAsync, waits for IsCompleted and then reads isOpen as the only sign of success. An
    /// implementation must therefore have isOpen settled by the time the returned result completes.
    /// </summary>
    public abstract class AbstractChannel
    {
        public EncryptionManager encryptM;
        /// <summary>
        /// Static and named after AbstractChannel, so every subclass logs under this one logger
        /// name.
        /// </summary>
        protected static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(AbstractChannel));
        public int Timeout_Connection;
        public int Timeout_Byte;

        /// <summary>
        /// close connection
        /// </summary>
        public abstract void close(EncryptionManager encryptM);

        /// <summary>
        /// for archive parial precision
        /// </summary>
        public abstract List<MessageQuadetorLong> ANSpartial { get; set; }

        /// <summary>
        /// Functionality : communicate with quadetor logic device
        /// </summary>
        /// <param name="request">message to be written</param>
        /// <returns>answer from target quadetor device</returns>
        public abstract List<MessageQuadetorLong> communicate(DeviceUrl deviceUrl, MessageQuadetorLong request, CommunicationControl cmControl);

        /// <summary>
        /// Overloads for short and raw messages. The raw one takes a sleep value in place of a
        /// CommunicationControl and takes no DeviceUrl.
        /// </summary>
        public abstract List<MessageQuadetorShort> communicate(MessageQuadetorShort request, CommunicationControl cmControl);
        public abstract List<MessageRaw> communicate(MessageRaw request, int sleep);

        /// <summary>
        /// new connection bool
        /// </summary>
        public abstract bool isOpen { get; }

        /// <summary>
        /// open connection
        /// </summary>
        public abstract void open(EncryptionManager encryptM);

        /// <summary>
        /// set all timeouts by one function
        /// </summary>
        /// <param name="ms">miliseconds to bew set</param>
        public abstract void setTimeOuts(int ms);

        /// <summary>
        /// write data to connection
        /// </summary>
        /// <param name="request">message to be written</param>
        /// <returns>true if data succesfully writed</returns>
        public abstract bool write(DeviceUrl deviceUrl, MessageQuadetorLong request);

        /// <summary>
        /// read data from connection
        /// </summary>
        /// <param name="numberOfBytes">bytes maximum number</param>
        /// <returns>array of bytes</returns>
        public abstract ByteArray read(DeviceUrl deviceUrl, int numberOfBytes);

        /// <summary>
        /// read all data from connection
        /// </summary>
        /// <returns>array of bytes</returns>
        public abstract ByteArray readAllData(DeviceUrl deviceUrl, bool WaitForData);

        /// <summary>
        /// device open async connection
        /// </summary>
        public abstract IAsyncResult openAsync(EncryptionManager encryptM);

        /// <summary>
        /// event connections of transaferred data
        /// </summary>
        public abstract event EventHandler<DataSendReceivedEventArgs> Data_Sended;

        public abstract event EventHandler<DataSendReceivedEventArgs> Data_Received;

        /// <summary>
        /// cancel connection
        /// </summary>
        public abstract void CancelOperation();
    }

    /// <summary>
    /// Payload of Data_Sended and Data_Received, holding the bytes passed to the constructor.
    /// </summary>
    public class DataSendReceivedEventArgs : EventArgs
    {
        public ByteArray data;

        public DataSendReceivedEventArgs(ByteArray ba)
        {
            data = ba;
        }
    }
}
