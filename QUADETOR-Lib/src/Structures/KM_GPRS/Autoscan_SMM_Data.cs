using System;
using System.Collections.Generic;
using QUADETOR.Communication;

namespace QUADETOR.Structures.KM_GPRS
{
    /// <summary>
    /// State of a GPRS auto-scan download: the gateway (deviceUrl, GPRS_Address), the meters
    /// behind it, the scan settings (gpr) and the stream of scan data cut into messages by
    /// separrer; Konec asks the scan to finish.
    /// </summary>
    public class Autoscan_SMM_Data
    {
        public enum EStatus
        {
            Indetify,
            GetConfig,
            PreparingDB,
            SetScanMode,
            ScanMode,
            Stopping,
        }

        public bool Konec;
        public QUADETOR.Lib.DownloadManager dow;
        public EStatus Status = EStatus.Indetify;
        public object Owner;
        public DeviceUrl deviceUrl;
        public AbstractChannel cm;
        public byte GPRS_Address;
        public List<byte> DeviceAddresses = new List<byte>();
        public int NumberOfDevices;
        public ASCType gpr = new ASCType();
        public MessageSeparator separrer = new MessageSeparator();
        /// <summary>
        /// Bytes of one scan message; the caller cuts the stream only when this much is buffered.
        /// </summary>
        public int PozadovanaDelkaSpravy;
        /// <summary>
        /// Judges the messages the separator cuts (ENVIS.Daq TesterMainForm's GPRS test reads them through it).
        /// </summary>
        public MessageExecutor Mexecutor { get { return new MessageExecutor(this); } }

        /// <summary>
        /// A cut message is valid when it has the length of one scan message.
        /// </summary>
        public class MessageExecutor
        {
            readonly Autoscan_SMM_Data owner;

            public MessageExecutor(Autoscan_SMM_Data owner)
            {
                this.owner = owner;
            }

            public bool DataAreValid(byte[] data)
            {
                return data != null && data.Length == owner.PozadovanaDelkaSpravy;
            }
        }

        public event EventHandler<EventArgs> FatalError;
        public event EventHandler<EventArgs> OperationStoped;

        public Autoscan_SMM_Data()
        {
        }

        public Autoscan_SMM_Data(object owner, DeviceUrl deviceUrl, byte GPRS_Address)
        {
            Owner = owner;
            this.deviceUrl = deviceUrl;
            this.GPRS_Address = GPRS_Address;
            if (deviceUrl != null)
                cm = CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
        }

        /// <summary>
        /// Adds a meter behind the gateway to the scan.
        /// </summary>
        public void AddDevice(byte address)
        {
            DeviceAddresses.Add(address);
            NumberOfDevices++;
        }

        /// <summary>
        /// Counts again a meter already in DeviceAddresses (the scan counts only the meters whose
        /// configuration was read).
        /// </summary>
        public void AddDevice_ServiceBll(byte address)
        {
            if (!DeviceAddresses.Contains(address))
                DeviceAddresses.Add(address);
            NumberOfDevices++;
        }

        /// <summary>
        /// True when the gateway's scan settings are the ones this scan writes.
        /// </summary>
        public bool SpravnyASCconfig(ASCType actual)
        {
            if (actual == null || actual.data == null || gpr == null || gpr.data == null)
                return false;
            byte[] a = actual.data.bytes;
            byte[] b = gpr.data.bytes;
            if (a == null || b == null || a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
                if (a[i] != b[i])
                    return false;
            return true;
        }

        /// <summary>
        /// Asks the gateway to (go on) sending scan data: sends it the scan settings.
        /// </summary>
        public bool SendRequest()
        {
            if (cm == null)
                return false;
            try
            {
                lock (cm)
                {
                    return cm.write(deviceUrl, MessageQuadetorLong.setASCType(GPRS_Address, gpr));
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads up to numberOfBytes bytes of scan data into separrer; true when something came.
        /// </summary>
        public bool ReadData(int numberOfBytes)
        {
            if (cm == null)
                return false;
            ByteArray ba = null;
            try
            {
                ba = cm.read(deviceUrl, numberOfBytes);
            }
            catch
            {
            }
            if (ba == null || ba.bytes == null || ba.bytes.Length == 0)
                return false;
            separrer.Add(ba.bytes);
            return true;
        }

        public void OnFatalError()
        {
            EventHandler<EventArgs> h = FatalError;
            if (h != null)
                h(this, EventArgs.Empty);
        }

        public void OnOperationStoped()
        {
            EventHandler<EventArgs> h = OperationStoped;
            if (h != null)
                h(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Cuts a byte stream into messages: a message is what stands between two SepareMsg marks.
    /// </summary>
    public class MessageSeparator
    {
        public ByteArray SepareMsg = new ByteArray(new byte[0]);
        private readonly List<byte> buffer = new List<byte>();

        /// <summary>
        /// Bytes buffered and not yet cut.
        /// </summary>
        public int NumberOfDataToExecute
        {
            get { return buffer.Count; }
        }

        public void Add(byte[] data)
        {
            buffer.AddRange(data);
        }

        /// <summary>
        /// The next whole message (without its marks), or null when no whole message is buffered.
        /// Bytes before the first mark are dropped.
        /// </summary>
        public byte[] Execute()
        {
            byte[] mark = SepareMsg == null ? null : SepareMsg.bytes;
            if (mark == null || mark.Length == 0)
            {
                if (buffer.Count == 0)
                    return null;
                byte[] all = buffer.ToArray();
                buffer.Clear();
                return all;
            }
            int first = Find(mark, 0);
            if (first < 0)
                return null;
            int second = Find(mark, first + mark.Length);
            if (second < 0)
            {
                buffer.RemoveRange(0, first);
                return null;
            }
            int start = first + mark.Length;
            byte[] msg = buffer.GetRange(start, second - start).ToArray();
            buffer.RemoveRange(0, second);
            return msg;
        }

        private int Find(byte[] mark, int from)
        {
            for (int i = from; i <= buffer.Count - mark.Length; i++)
            {
                int j = 0;
                while (j < mark.Length && buffer[i + j] == mark[j])
                    j++;
                if (j == mark.Length)
                    return i;
            }
            return -1;
        }
    }
}
