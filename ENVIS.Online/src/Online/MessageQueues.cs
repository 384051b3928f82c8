/*
 * Opens or creates the service's private MSMQ receive queue and starts receiving replies from it.
 * Before opening, it deletes a legacy queue and logs all private queues. It then grants everyone
 * and anonymous write access and purges old messages before attaching the caller's handler.
 * Replies go out as XML-serialized Msg objects to a client queue named in each message header,
 * through one static send queue guarded by a lock. Save writes one kind of configuration message
 * to disk, and End detaches the handler and closes the receive queue.
 */
using QUADETOR.Lib;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using ENVIS.Business;
using ENVIS.Model.DB;
using log4net;
using System.Messaging;
using System;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Security.Principal;

namespace ENVIS.Online
{
    public class MessageQueues
    {
        /// <summary>
        /// Both queues are static, so every instance shares them and the last constructor to run
        /// decides which rec_Q is in use.
        /// </summary>
        public static MessageQueue rec_Q;
        public static MessageQueue send_Q;

        public string QnameOld = @".\Private$\ServiceQ";
        /// <summary>
        /// Replace binds tighter than +, so only the literal changes: dots become underscores,
        /// giving .\Private$\ENVIS_Online_2_5_Service.
        /// </summary>
        public string QueueName = @".\Private$\" + "ENVIS.Online_2.5_Service".Replace('.', '_');

        public static readonly ILog log = LogManager.GetLogger(typeof(MessageQueues));

        /// <summary>
        /// Used only by Save, for the configuration folder; it stays null when the parameterless
        /// constructor is used.
        /// </summary>
        ServiceMainThread main;

        public MessageQueues(ReceiveCompletedEventHandler receiveCompletedEvent, ServiceMainThread mainT)
        {
            main = mainT;
            // Runs before the new queue is opened, and its errors are only logged, so a failed
            // delete never stops startup.
            RemoveOldQueues();
            EnumerateQueues();

            log.Debug(string.Format("Initializing message queue for Service"));
            if (MessageQueue.Exists(QueueName))
            {
                log.Debug(string.Format("Service queue exists ({0})", QueueName));
                rec_Q = new MessageQueue(QueueName);
            }
            else
            {
                log.Debug(string.Format("Service queue not found({0}){1}Creating queue", QueueName, Environment.NewLine));
                rec_Q = MessageQueue.Create(QueueName);
                log.Debug(string.Format("Service queue created({0})", QueueName));
            }

            log.Debug(string.Format("Setting queue permissions"));
            // Runs before the handler is attached, so the purge inside it drops messages left from
            // earlier runs before any are received.
            SetQPermission();
            rec_Q.ReceiveCompleted += receiveCompletedEvent;
            // BeginReceive completes once per call, so later messages are read only if the handler
            // starts another receive.
            rec_Q.BeginReceive();
        }

        /// <summary>
        /// Grants one account the right to send to the queue and read its properties. A failure is
        /// logged and swallowed, so the next grant is still tried.
        /// </summary>
        private void SetQPermission(string UserName)
        {
            try
            {
                rec_Q.SetPermissions(UserName, MessageQueueAccessRights.WriteMessage | MessageQueueAccessRights.GetQueueProperties, AccessControlEntryType.Allow);

            }
            catch (Exception ex)
            {
                log.Error("Failed to set queue permissions for" + UserName + ": " + ex);
                return;
            }
            log.Debug(string.Format("Permission added for " + UserName + " user group"));
        }

        /// <summary>
        /// The well-known SIDs are translated to account names because SetPermissions takes a name.
        /// If a Translate call throws, the outer catch skips the remaining grant and the purge.
        /// </summary>
        private void SetQPermission()
        {
            try
            {
                System.Security.Principal.SecurityIdentifier worldSid =
                    new System.Security.Principal.SecurityIdentifier(
                        WellKnownSidType.WorldSid, null);
                System.Security.Principal.NTAccount Everyone = worldSid.Translate(
                    typeof(System.Security.Principal.NTAccount)) as
                    System.Security.Principal.NTAccount;
                if (Everyone != null)
                {
                    SetQPermission(Everyone.ToString());
                }
                else
                {
                    log.Error(string.Format("Username null: WorldSid"));
                }
                Everyone = new System.Security.Principal.SecurityIdentifier(
            WellKnownSidType.AnonymousSid, null).Translate(
            typeof(System.Security.Principal.NTAccount)) as
            System.Security.Principal.NTAccount;
                if (Everyone != null)
                {
                    SetQPermission(Everyone.ToString());
                }
                else
                {
                    log.Error(string.Format("Username null: AnonymousSid"));
                }

                // Purge sits inside the same try, so it runs only if both lookups completed
                // without throwing.
                rec_Q.Purge();
            }
            catch (Exception ex)
            {
                log.Error("Failed to set queue permissions: " + ex);
            }
        }
        /// <summary>
        /// Only for diagnostics: it logs each private queue's format name and access mode, and logs
        /// nothing when there are none.
        /// </summary>
        private void EnumerateQueues()
        {
            try
            {
                MessageQueue[] privateQueues = MessageQueue.GetPrivateQueuesByMachine(Environment.MachineName);

                string MQueues = string.Format("{0}Available message queues{0}", Environment.NewLine);
                if (privateQueues != null && privateQueues.Length > 0)
                {
                    foreach (MessageQueue q in privateQueues)
                    {
                        if (q != null)
                        {
                            MQueues += string.Format("Queue name: {0}  Access Mode: {1}{2}", q.FormatName, q.AccessMode, Environment.NewLine);
                        }
                    }
                    log.Debug(MQueues);
                }
            }
            catch (MessageQueueException ex)
            {
                log.Error(ex);
            }
            catch (ArgumentException ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Deletes the queue at the legacy path if it is still there; every failure is logged and
        /// swallowed.
        /// </summary>
        private void RemoveOldQueues()
        {
            try
            {
                if (MessageQueue.Exists(QnameOld))
                {
                    log.Debug("Removing old service queues");
                    MessageQueue.Delete(QnameOld);
                    log.Debug("Old service queues removed");
                }
            }
            catch (ArgumentException ex)
            {
                log.Error("Provided Queue name is invalid", ex);
            }
            catch (MessageQueueException ex)
            {
                log.Error("Provided Queue name is invalid", ex);
            }
            catch (System.InvalidOperationException ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Only opens or creates rec_Q. It does not remove the old queue, set permissions, purge or
        /// start receiving.
        /// </summary>
        public MessageQueues()
        {
            if (MessageQueue.Exists(QueueName))
            {
                rec_Q = new MessageQueue(QueueName);
            }
            else
            {
                rec_Q = MessageQueue.Create(QueueName);
            }
        }

        /// <summary>
        /// The handler must be the same delegate passed to the constructor, or -= detaches nothing.
        /// Errors are logged, not thrown.
        /// </summary>
        public void End(ReceiveCompletedEventHandler receiveCompletedEvent)
        {
            try
            {
                log.Debug(string.Format("Closing clients queue"));
                rec_Q.ReceiveCompleted -= receiveCompletedEvent;
                rec_Q.Close();
                log.Debug(string.Format("Clients queue closed"));
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// A header with no queue name, or a queue that does not exist, makes the reply drop
        /// silently. The target is always a local private queue named after hd.Qname.
        /// </summary>
        public void SerializeAndSend(QUADETOR.Remoting.Message.Msg Ms)
        {
            Message msg = new Message();
            try
            {
                if (Ms.hd.Qname == null || Ms.hd.Qname == "")
                {
                    return;
                }
                string path = string.Format(@".\private$\{0}", Ms.hd.Qname);
                if (MessageQueue.Exists(path))
                {
                    // Serialization writes straight into the message body stream before the lock
                    // is taken, so only queue access is serialized.
                    msgSerializer.Serialize(msg.BodyStream, Ms);
                    msg.Label = "Reply";

                    lock (Zamek_SendQ)
                    {
                        // Paths are compared ignoring case. Example: a reply to A creates and
                        // purges send_Q, a reply to B creates B's queue without purging, and a
                        // further reply to B reuses it.
                        if (send_Q == null || !string.Equals(send_Q.Path, path, StringComparison.OrdinalIgnoreCase))
                        {
                            // Only the first queue opened is purged; a switch to another client's
                            // queue must not drop replies it has not read yet.
                            bool first = send_Q == null;
                            send_Q = new MessageQueue(path);
                            send_Q.Formatter = new XmlMessageFormatter(new Type[] { typeof(string) });
                            if (first)
                                send_Q.Purge();
                        }
                        send_Q.Send(msg);
                        // Close releases the queue's handles after each send; the object is kept
                        // and reopens on the next Send.
                        send_Q.Close();
                    }
                }
            }
            catch (MessageQueueException ex)
            {
                log.Error("Error while accesing queue: " + ex);
            }
            catch (ObjectDisposedException ex)
            {
                // Builds a diagnostic naming which parts of the message are null and the send
                // queue's name and write handle, to show what was disposed.
                string disp = "";
                if (Ms != null)
                {
                    disp += "Message contains:";
                    if (Ms.hd != null)
                    {
                        disp += string.Format("Hd (Request:[{0}]) ", Ms.hd.Req);
                    }
                    else
                    {
                        disp += "null Hd ";
                    }
                    if (Ms.bd != null)
                    {
                        disp += "Bd ";
                    }
                    else
                    {
                        disp += "null Bd ";
                    }
                }
                else
                {
                    disp += "Message null";
                }
                disp += Environment.NewLine;
                if (send_Q != null)
                {
                    disp += string.Format("SendQ name: [{0}] ", send_Q.QueueName);
                    disp += string.Format("WriteHandle: [{0}] ", send_Q.WriteHandle);
                }
                else
                {
                    disp += "SendQ null";
                }
                log.Error(string.Format("Object disposed: {0}", disp), ex);
            }
            catch (Exception ex)
            {
                log.Fatal("Unsupported exception", ex);
            }
        }

        /// <summary>
        /// Static, so the serializer is built once and shared by every send.
        /// </summary>
        public static XmlSerializer msgSerializer = new XmlSerializer(typeof(QUADETOR.Remoting.Message.Msg));
        /// <summary>
        /// Lock object for the static send_Q, shared by all threads and instances.
        /// </summary>
        public static Object Zamek_SendQ = new Object();

        /// <summary>
        /// Only GETSMPELMERCONFIG requests are saved; any other request returns without writing.
        /// </summary>
        public void Save(QUADETOR.Remoting.Message.Msg Mes)
        {
            try
            {
                if (Mes.hd.Req != "GETSMPELMERCONFIG")
                {
                    return;
                }
                XmlSerializer serializer = new XmlSerializer(typeof(QUADETOR.Remoting.Message.Msg));

                main.CheckAndCreateFolder(main.ConfigsFolderName);

                // Overwrites Msg.xml as UTF-16. The name is appended directly, so
                // ConfigsFolderName must end with a path separator.
                using (StreamWriter wl = new StreamWriter(string.Format(@"{0}Msg.xml", main.ConfigsFolderName), false, Encoding.Unicode))
                {
                    serializer.Serialize(wl, Mes);
                    wl.Flush();
                }

                log.Info("List of operations saved");
            }
            catch (System.IO.IOException ex)
            {
                log.Error("Error while saving list of loops" + ex);
            }
            catch (Exception ex)
            {
                log.Fatal("Unsuported exception", ex);
            }

        }
    }
}
