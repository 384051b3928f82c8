/*
 * Implements the AbstractChannel contract without any network transfer. Opening and closing only
 * store the given EncryptionManager and call its Open or Close when it is not null. Every
 * communicate, read and readAllData overload returns null, write returns true and isOpen always
 * returns true. A caller therefore gets no messages or bytes back from this channel, and nothing
 * here raises the Data_Received or Data_Sended events.
 */
using System;
using System.Collections.Generic;

using QUADETOR.IO;
using QUADETOR.Lib;
using QUADETOR.Structures;

namespace QUADETOR.Communication
{
    public class HttpIO : AbstractChannel
    {
        public HttpIO() { }

        public override void open(EncryptionManager encryptM)
        {
            // The manager is stored even when it is null, and close overwrites it too, so the
            // field holds whichever manager was passed last.
            this.encryptM = encryptM;
            if (this.encryptM != null)
            {
                encryptM.Open();
            }
        }

        public override void close(EncryptionManager encryptM)
        {
            this.encryptM = encryptM;
            if (this.encryptM != null)
            {
                encryptM.Close();
            }
        }

        /// <summary>
        /// Does the same as open but returns null instead of an IAsyncResult, so a caller gets no
        /// handle to wait on or end.
        /// </summary>
        public override IAsyncResult openAsync(EncryptionManager encryptM)
        {
            this.encryptM = encryptM;
            if (this.encryptM != null)
            {
                encryptM.Open();
            }
            return null;
        }

        public override List<MessageRaw> communicate(MessageRaw message, int sleep)
        {
            return null;
        }

        public override List<MessageQuadetorLong> communicate(DeviceUrl deviceUrl, MessageQuadetorLong request, CommunicationControl cmControl)
        {
            return null;
        }

        public override List<MessageQuadetorShort> communicate(MessageQuadetorShort request, CommunicationControl cmControl)
        {
            return null;
        }

        public override void setTimeOuts(int ms)
        {

        }

        public override bool write(DeviceUrl deviceUrl, MessageQuadetorLong request)
        {
            return true;
        }
        public override ByteArray read(DeviceUrl deviceUrl, int numberOfBytes)
        {
            return null;
        }

        public override ByteArray readAllData(DeviceUrl deviceUrl, bool WaitForData)
        {
            return null;
        }

        public override List<MessageQuadetorLong> ANSpartial
        {
            get { return null; }
            set { }
        }

        public override bool isOpen
        {
            get
            {
                return true;
            }
        }

        public override event EventHandler<DataSendReceivedEventArgs> Data_Received;
        public override event EventHandler<DataSendReceivedEventArgs> Data_Sended;

        /// <summary>
        /// The single-argument overloads pass the whole array length as the count. Both forms have
        /// empty bodies, so neither raises the matching event.
        /// </summary>
        public void OnData_Received(byte[] b) { OnData_Received(b, b.Length); }
        public void OnData_Received(byte[] b, int cnt)
        {
        }

        public void OnData_Sended(byte[] b) { OnData_Sended(b, b.Length); }
        public void OnData_Sended(byte[] b, int cnt)
        {
        }

        public override void CancelOperation()
        {

        }

    }
}
