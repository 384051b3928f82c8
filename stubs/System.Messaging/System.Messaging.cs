// Stand-in for System.Messaging (Message Queuing, MSMQ): local queues that processes on this machine share. A folder per queue under
// the base folder (MSMQ_STANDIN_DIR, else <LocalApplicationData>/MessageQueues), one file per message, read in the order sent.
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace System.Messaging
{
    public delegate void ReceiveCompletedEventHandler(object sender, ReceiveCompletedEventArgs e);

    public class ReceiveCompletedEventArgs : EventArgs
    {
        private readonly MessageQueue sender;
        private Message message;

        internal ReceiveCompletedEventArgs(MessageQueue sender, IAsyncResult result)
        {
            this.sender = sender;
            AsyncResult = result;
        }

        public IAsyncResult AsyncResult { get; set; }

        public Message Message
        {
            get
            {
                if (message == null)
                    message = sender.EndReceive(AsyncResult);
                return message;
            }
        }
    }

    [Flags]
    public enum MessageQueueAccessRights
    {
        DeleteMessage = 1,
        PeekMessage = 2,
        ReceiveMessage = DeleteMessage | PeekMessage,
        WriteMessage = 4,
        DeleteJournalMessage = 8,
        ReceiveJournalMessage = DeleteJournalMessage | PeekMessage,
        SetQueueProperties = 16,
        GetQueueProperties = 32,
        DeleteQueue = 65536,
        GetQueuePermissions = 131072,
        GenericWrite = GetQueueProperties | GetQueuePermissions | WriteMessage,
        GenericRead = GetQueueProperties | GetQueuePermissions | ReceiveMessage | ReceiveJournalMessage,
        ChangeQueuePermissions = 262144,
        TakeQueueOwnership = 524288,
        FullControl = DeleteMessage | PeekMessage | WriteMessage | DeleteJournalMessage | SetQueueProperties | GetQueueProperties | DeleteQueue | GetQueuePermissions | ChangeQueuePermissions | TakeQueueOwnership,
    }

    public enum AccessControlEntryType
    {
        Allow = 1,
        Set = 2,
        Deny = 3,
        Revoke = 4,
    }

    public enum QueueAccessMode
    {
        Receive = 1,
        Send = 2,
        SendAndReceive = 3,
        Peek = 32,
        ReceiveAndAdmin = 33,
        PeekAndAdmin = 34,
    }

    public enum MessageQueueErrorCode
    {
        QueueNotFound = -1072824317,
        QueueExists = -1072824315,
        IllegalQueuePathName = -1072824300,
        IOTimeout = -1072824293,
        AccessDenied = -1072824283,
        RemoteMachineNotAvailable = -1072824215,
    }

    public class MessageQueueException : ExternalException
    {
        public MessageQueueException(MessageQueueErrorCode errorCode, string message)
            : base(message, (int)errorCode)
        {
            MessageQueueErrorCode = errorCode;
        }

        public MessageQueueErrorCode MessageQueueErrorCode { get; }
    }

    public interface IMessageFormatter : ICloneable
    {
        bool CanRead(Message message);
        object Read(Message message);
        void Write(Message message, object obj);
    }

    public class XmlMessageFormatter : IMessageFormatter
    {
        private Type[] targetTypes = new Type[0];
        private string[] targetTypeNames = new string[0];

        public XmlMessageFormatter() { }

        public XmlMessageFormatter(Type[] targetTypes)
        {
            TargetTypes = targetTypes;
        }

        public XmlMessageFormatter(string[] targetTypeNames)
        {
            TargetTypeNames = targetTypeNames;
        }

        public Type[] TargetTypes
        {
            get { return targetTypes; }
            set { targetTypes = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        public string[] TargetTypeNames
        {
            get { return targetTypeNames; }
            set { targetTypeNames = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        private XmlSerializer[] Serializers()
        {
            if (targetTypes.Length == 0 && targetTypeNames.Length == 0)
                throw new InvalidOperationException("Target type or target type names are not set on the XmlMessageFormatter.");
            var list = new System.Collections.Generic.List<XmlSerializer>();
            foreach (Type t in targetTypes)
                list.Add(new XmlSerializer(t));
            foreach (string name in targetTypeNames)
                list.Add(new XmlSerializer(Type.GetType(name, true)));
            return list.ToArray();
        }

        public bool CanRead(Message message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            Stream stream = message.BodyStream;
            foreach (XmlSerializer s in Serializers())
            {
                stream.Position = 0;
                if (s.CanDeserialize(XmlReader.Create(stream)))
                    return true;
            }
            return false;
        }

        public object Read(Message message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            Stream stream = message.BodyStream;
            foreach (XmlSerializer s in Serializers())
            {
                stream.Position = 0;
                XmlReader reader = XmlReader.Create(stream);
                if (s.CanDeserialize(reader))
                    return s.Deserialize(reader);
            }
            throw new InvalidOperationException("Cannot deserialize the message passed as an argument. Cannot recognize the serialization format.");
        }

        public void Write(Message message, object obj)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));
            var stream = new MemoryStream();
            new XmlSerializer(obj.GetType()).Serialize(stream, obj);
            stream.Position = 0;
            message.BodyStream = stream;
        }

        public object Clone()
        {
            return new XmlMessageFormatter((Type[])targetTypes.Clone()) { TargetTypeNames = (string[])targetTypeNames.Clone() };
        }
    }

    public class Message : Component
    {
        private object body;
        private bool bodySet;
        private Stream bodyStream;

        public Message() { }

        public Message(object body)
        {
            Body = body;
        }

        public Message(object body, IMessageFormatter formatter)
        {
            Body = body;
            Formatter = formatter;
        }

        public IMessageFormatter Formatter { get; set; } = new XmlMessageFormatter();
        public string Label { get; set; } = "";
        public string Id { get; internal set; } = "";
        public string CorrelationId { get; set; } = "";
        public int AppSpecific { get; set; }
        public MessageQueue ResponseQueue { get; set; }
        public DateTime SentTime { get; internal set; }
        public DateTime ArrivedTime { get; internal set; }

        public Stream BodyStream
        {
            get
            {
                if (bodyStream == null)
                    bodyStream = new MemoryStream();
                return bodyStream;
            }
            set
            {
                bodyStream = value;
                body = null;
                bodySet = false;
            }
        }

        public object Body
        {
            get
            {
                if (!bodySet)
                {
                    if (Formatter == null)
                        throw new InvalidOperationException("Cannot read the body: no formatter is set.");
                    body = Formatter.Read(this);
                    bodySet = true;
                }
                return body;
            }
            set
            {
                body = value;
                bodySet = value != null;
            }
        }

        internal byte[] BodyBytes()
        {
            if (bodySet && body != null)
            {
                (Formatter ?? new XmlMessageFormatter()).Write(this, body);
                bodySet = true;
            }
            if (bodyStream == null)
                return new byte[0];
            if (bodyStream is MemoryStream ms)
                return ms.ToArray();
            bodyStream.Position = 0;
            var copy = new MemoryStream();
            bodyStream.CopyTo(copy);
            return copy.ToArray();
        }

        internal void SetReceivedBody(byte[] bytes)
        {
            bodyStream = new MemoryStream(bytes, false);
            body = null;
            bodySet = false;
        }
    }

    internal class ReceiveAsyncResult : IAsyncResult
    {
        private readonly ManualResetEvent done = new ManualResetEvent(false);

        public ReceiveAsyncResult(object state)
        {
            AsyncState = state;
        }

        public object AsyncState { get; }
        public WaitHandle AsyncWaitHandle { get { return done; } }
        public bool CompletedSynchronously { get { return false; } }
        public bool IsCompleted { get; private set; }
        public Message Message { get; private set; }
        public Exception Error { get; private set; }

        public void Complete(Message message, Exception error)
        {
            Message = message;
            Error = error;
            IsCompleted = true;
            done.Set();
        }
    }

    public class MessageQueue : Component
    {
        public static readonly TimeSpan InfiniteTimeout = TimeSpan.FromMilliseconds(uint.MaxValue);

        private const string PrivatePrefix = "private$";
        private static readonly object tickLock = new object();
        private static long lastTicks;

        private string path = "";
        private string folder;
        private int generation;

        public MessageQueue() { }

        public MessageQueue(string path) : this(path, QueueAccessMode.SendAndReceive) { }

        /// <summary>
        /// The sharedModeDenyReceive flag is ignored here; in MSMQ, true keeps other readers from
        /// receiving from the queue.
        /// </summary>
        public MessageQueue(string path, bool sharedModeDenyReceive) : this(path, QueueAccessMode.SendAndReceive) { }

        public MessageQueue(string path, QueueAccessMode accessMode)
        {
            Path = path;
            AccessMode = accessMode;
        }

        public event ReceiveCompletedEventHandler ReceiveCompleted;

        public IMessageFormatter Formatter { get; set; } = new XmlMessageFormatter();
        /// <summary>
        /// The access mode is stored but never checked, so sending on a Receive-only object works
        /// here, whereas MSMQ refuses it.
        /// </summary>
        public QueueAccessMode AccessMode { get; private set; } = QueueAccessMode.SendAndReceive;
        /// <summary>
        /// Both handles are always IntPtr.Zero here, while MSMQ hands out the native queue handle.
        /// </summary>
        public IntPtr ReadHandle { get { return IntPtr.Zero; } }
        public IntPtr WriteHandle { get { return IntPtr.Zero; } }

        public string Path
        {
            get { return path; }
            set
            {
                // A remote machine name already throws here when the path is set, whereas MSMQ
                // accepts remote paths.
                Parse(value, out _, out _);
                Close();
                path = value;
                folder = FolderOf(value);
            }
        }

        public string MachineName
        {
            get
            {
                Parse(path, out _, out _);
                return Environment.MachineName;
            }
        }

        /// <summary>Like MSMQ's: "private$\name" for a private queue, "name" for a public one (names kept in lower case).</summary>
        public string QueueName
        {
            get
            {
                Parse(path, out bool isPrivate, out string name);
                return isPrivate ? PrivatePrefix + "\\" + name : name;
            }
        }

        /// <summary>
        /// Public queues get a DIRECT=OS name here too, whereas MSMQ names them by PUBLIC= and the
        /// queue's GUID.
        /// </summary>
        public string FormatName
        {
            get { return "DIRECT=OS:" + Environment.MachineName.ToLowerInvariant() + "\\" + QueueName; }
        }

        // ---- queue paths and folders ----

        internal static string BaseFolder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("MSMQ_STANDIN_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "MessageQueues");
                return dir;
            }
        }

        private static void CheckMachine(string machine)
        {
            if (machine == "." || string.Equals(machine, "localhost", StringComparison.OrdinalIgnoreCase)
                || string.Equals(machine, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                return;
            throw new MessageQueueException(MessageQueueErrorCode.RemoteMachineNotAvailable, "Only queues of this machine are served (stand-in): " + machine);
        }

        /// <summary>Accepts machine\private$\name, machine\name and FormatName:DIRECT=OS:machine\private$\name; names are case-insensitive.</summary>
        private static void Parse(string queuePath, out bool isPrivate, out string name)
        {
            if (queuePath == null)
                throw new ArgumentNullException("path");
            string p = queuePath.Trim();
            if (p.StartsWith("FormatName:", StringComparison.OrdinalIgnoreCase))
                p = p.Substring("FormatName:".Length);
            if (p.StartsWith("DIRECT=OS:", StringComparison.OrdinalIgnoreCase))
                p = p.Substring("DIRECT=OS:".Length);
            string[] parts = p.Split('\\');
            if (parts.Length == 3 && string.Equals(parts[1], PrivatePrefix, StringComparison.OrdinalIgnoreCase) && parts[2].Length > 0)
                isPrivate = true;
            else if (parts.Length == 2 && parts[1].Length > 0)
                isPrivate = false;
            else
                throw new ArgumentException("Invalid queue path name: " + queuePath, "path");
            CheckMachine(parts[0]);
            name = parts[parts.Length - 1].ToLowerInvariant();
            if (name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0 || name.StartsWith("."))
                throw new ArgumentException("Invalid queue path name: " + queuePath, "path");
        }

        private static string FolderOf(string queuePath)
        {
            Parse(queuePath, out bool isPrivate, out string name);
            return System.IO.Path.Combine(BaseFolder, isPrivate ? "private" : "public", name);
        }

        /// <summary>The queue's folder, fixed when the path is set: a queue object stays bound to its queue.</summary>
        private string Folder()
        {
            string dir = folder ?? FolderOf(path);
            if (!Directory.Exists(dir))
                throw new MessageQueueException(MessageQueueErrorCode.QueueNotFound, "The queue does not exist: " + path);
            return dir;
        }

        // ---- queue administration ----

        public static bool Exists(string path)
        {
            // Parse strips a FormatName prefix, so format names are accepted here; MSMQ's Exists
            // throws for format-name paths.
            return Directory.Exists(FolderOf(path));
        }

        public static MessageQueue Create(string path)
        {
            return Create(path, false);
        }

        /// <summary>
        /// The transactional flag is ignored: the queue is a plain folder and takes no
        /// transactions.
        /// </summary>
        public static MessageQueue Create(string path, bool transactional)
        {
            string dir = FolderOf(path);
            if (Directory.Exists(dir))
                throw new MessageQueueException(MessageQueueErrorCode.QueueExists, "A queue with the same path name already exists: " + path);
            Directory.CreateDirectory(dir);
            return new MessageQueue(path);
        }

        public static void Delete(string path)
        {
            string dir = FolderOf(path);
            if (!Directory.Exists(dir))
                throw new MessageQueueException(MessageQueueErrorCode.QueueNotFound, "The queue does not exist: " + path);
            Directory.Delete(dir, true);
        }

        public static MessageQueue[] GetPrivateQueuesByMachine(string machineName)
        {
            CheckMachine(machineName);
            string dir = System.IO.Path.Combine(BaseFolder, "private");
            if (!Directory.Exists(dir))
                return new MessageQueue[0];
            string[] names = Directory.GetDirectories(dir);
            Array.Sort(names, StringComparer.Ordinal);
            var queues = new MessageQueue[names.Length];
            for (int i = 0; i < names.Length; i++)
                queues[i] = new MessageQueue("FormatName:DIRECT=OS:" + machineName + "\\" + PrivatePrefix + "\\" + System.IO.Path.GetFileName(names[i]));
            return queues;
        }

        /// <summary>The folder belongs to this machine's user; the rights are taken and kept by nothing.</summary>
        public void SetPermissions(string user, MessageQueueAccessRights rights)
        {
            SetPermissions(user, rights, AccessControlEntryType.Allow);
        }

        public void SetPermissions(string user, MessageQueueAccessRights rights, AccessControlEntryType entryType)
        {
            if (user == null)
                throw new ArgumentNullException(nameof(user));
            Folder();
        }

        public void Purge()
        {
            foreach (string f in Directory.GetFiles(Folder(), "*.msg"))
            {
                try { File.Delete(f); }
                catch (IOException) { }
            }
        }

        /// <summary>Ends the pending receives of this object; sending on it stays possible (MSMQ reopens its handles).</summary>
        public void Close()
        {
            Interlocked.Increment(ref generation);
        }

        protected override void Dispose(bool disposing)
        {
            Close();
            base.Dispose(disposing);
        }

        // ---- sending ----

        public void Send(object obj)
        {
            Send(obj, null);
        }

        public void Send(object obj, string label)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));
            string dir = Folder();
            Message msg = obj as Message;
            if (msg == null)
                msg = new Message(obj, Formatter);
            if (label != null)
                msg.Label = label;

            long ticks;
            lock (tickLock)
            {
                ticks = Math.Max(DateTime.UtcNow.Ticks, lastTicks + 1);
                lastTicks = ticks;
            }
            string id = Guid.NewGuid().ToString() + "\\" + Process.GetCurrentProcess().Id;
            // No size limit is applied to the body, while MSMQ refuses messages over 4 MB.
            byte[] bytes = msg.BodyBytes();
            string temp = System.IO.Path.Combine(dir, ".send-" + Guid.NewGuid().ToString("N") + ".tmp");
            using (var w = new BinaryWriter(File.Create(temp)))
            {
                w.Write(msg.Label ?? "");
                w.Write(id);
                w.Write(msg.CorrelationId ?? "");
                w.Write(msg.AppSpecific);
                w.Write(msg.ResponseQueue != null ? msg.ResponseQueue.Path : "");
                w.Write(ticks);
                w.Write(bytes.Length);
                w.Write(bytes);
            }
            File.Move(temp, System.IO.Path.Combine(dir, ticks.ToString("D19") + "-" + Process.GetCurrentProcess().Id.ToString("D7") + ".msg"));
            msg.Id = id;
            msg.SentTime = new DateTime(ticks, DateTimeKind.Utc).ToLocalTime();
        }

        // ---- receiving ----

        /// <summary>Takes the oldest message off the queue, or null when there is none. A message taken by another reader is skipped.</summary>
        private Message TryTake()
        {
            string dir = Folder();
            string[] files = Directory.GetFiles(dir, "*.msg");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
            {
                string claimed = System.IO.Path.Combine(dir, ".take-" + Guid.NewGuid().ToString("N") + ".tmp");
                try
                {
                    File.Move(f, claimed);
                }
                catch (IOException)
                {
                    continue;
                }
                var msg = new Message();
                using (var r = new BinaryReader(File.OpenRead(claimed)))
                {
                    msg.Label = r.ReadString();
                    msg.Id = r.ReadString();
                    msg.CorrelationId = r.ReadString();
                    msg.AppSpecific = r.ReadInt32();
                    string response = r.ReadString();
                    if (response.Length > 0)
                        msg.ResponseQueue = new MessageQueue(response);
                    msg.SentTime = new DateTime(r.ReadInt64(), DateTimeKind.Utc).ToLocalTime();
                    msg.SetReceivedBody(r.ReadBytes(r.ReadInt32()));
                }
                File.Delete(claimed);
                // ArrivedTime is the moment of receiving here, whereas in MSMQ it is when the
                // message reached the queue.
                msg.ArrivedTime = DateTime.Now;
                msg.Formatter = Formatter;
                return msg;
            }
            return null;
        }

        private static bool Expired(DateTime start, TimeSpan timeout)
        {
            return timeout != InfiniteTimeout && DateTime.UtcNow - start >= timeout;
        }

        private static MessageQueueException Timeout()
        {
            return new MessageQueueException(MessageQueueErrorCode.IOTimeout, "Timeout for the requested operation has expired.");
        }

        public Message Receive()
        {
            return Receive(InfiniteTimeout);
        }

        public Message Receive(TimeSpan timeout)
        {
            DateTime start = DateTime.UtcNow;
            while (true)
            {
                Message msg = TryTake();
                if (msg != null)
                    return msg;
                if (Expired(start, timeout))
                    throw Timeout();
                Thread.Sleep(20);
            }
        }

        public IAsyncResult BeginReceive()
        {
            return BeginReceive(InfiniteTimeout, null, null);
        }

        public IAsyncResult BeginReceive(TimeSpan timeout)
        {
            return BeginReceive(timeout, null, null);
        }

        public IAsyncResult BeginReceive(TimeSpan timeout, object stateObject)
        {
            return BeginReceive(timeout, stateObject, null);
        }

        /// <summary>Waits on a background thread; when a message (or the timeout) comes, calls the callback, else raises ReceiveCompleted.</summary>
        public IAsyncResult BeginReceive(TimeSpan timeout, object stateObject, AsyncCallback callback)
        {
            Folder();
            var result = new ReceiveAsyncResult(stateObject);
            int gen = generation;
            var t = new Thread(() =>
            {
                DateTime start = DateTime.UtcNow;
                while (true)
                {
                    if (gen != generation)
                        return;
                    Message msg = null;
                    Exception error = null;
                    try
                    {
                        msg = TryTake();
                        if (msg == null && Expired(start, timeout))
                            error = Timeout();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    if (msg != null || error != null)
                    {
                        result.Complete(msg, error);
                        if (callback != null)
                            callback(result);
                        else
                            ReceiveCompleted?.Invoke(this, new ReceiveCompletedEventArgs(this, result));
                        return;
                    }
                    Thread.Sleep(20);
                }
            });
            t.IsBackground = true;
            t.Name = "MessageQueue receive " + path;
            t.Start();
            return result;
        }

        public Message EndReceive(IAsyncResult asyncResult)
        {
            if (asyncResult == null)
                throw new ArgumentNullException(nameof(asyncResult));
            var result = asyncResult as ReceiveAsyncResult;
            if (result == null)
                throw new ArgumentException("The IAsyncResult was not returned by BeginReceive.", nameof(asyncResult));
            result.AsyncWaitHandle.WaitOne();
            if (result.Error != null)
                throw result.Error;
            return result.Message;
        }
    }
}
