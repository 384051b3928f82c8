using System;
using System.Collections.Generic;
using System.Messaging;
using System.Threading;
using System.Xml.Serialization;
using QUADETOR.Remoting.Message;
using log4net;

namespace Client
{
    /// <summary>
    /// The client's side of the service's message queues: a request Msg goes to the service's queue
    /// (.\Private$\ENVIS_Online_2_5_Service) with this client's queue name in its head; the service
    /// answers on .\private$\&lt;Qname&gt;. Each request is recorded in Message_Pairing under its ID, and
    /// an answer is handed on only when Message_Pairing pairs it; an answer it doesn't pair (already
    /// answered, expired, or never asked) is dropped.
    /// </summary>
    public class queues
    {
        public static readonly ILog log = LogManager.GetLogger(typeof(queues));

        /// <summary>The service's queue, as the service (ENVIS.Online MessageQueues) names it.</summary>
        public string ServiceQueueName = @".\Private$\" + "ENVIS.Online_2.5_Service".Replace('.', '_');

        /// <summary>This client's queue name, sent in each request's head (ClientQName).</summary>
        public string Qname = "ENVIS.Online_2.5_Client".Replace('.', '_');

        public Message_Pairing Pairing = new Message_Pairing();

        private static XmlSerializer msgSerializer = new XmlSerializer(typeof(Msg));
        private static int LastID = 0;
        private MessageQueue rec_Q;
        private Action<Msg> received;

        /// <param name="received">Called (on the queue's thread) with each answer that Message_Pairing pairs.</param>
        public queues(Action<Msg> received)
        {
            this.received = received;
        }

        public string ClientQueuePath
        {
            get { return @".\private$\" + Qname; }
        }

        /// <summary>Creates (or opens) the client's own queue, empties it and starts receiving.</summary>
        public void Open()
        {
            if (MessageQueue.Exists(ClientQueuePath))
            {
                rec_Q = new MessageQueue(ClientQueuePath);
            }
            else
            {
                rec_Q = MessageQueue.Create(ClientQueuePath);
            }
            rec_Q.Purge();
            rec_Q.ReceiveCompleted += Rec_Q_ReceiveCompleted;
            rec_Q.BeginReceive();
        }

        public void Close()
        {
            try
            {
                if (rec_Q != null)
                {
                    rec_Q.ReceiveCompleted -= Rec_Q_ReceiveCompleted;
                    rec_Q.Close();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>Whether the service's queue exists, i.e. the service has been started on this machine.</summary>
        public bool ServiceQueueExists()
        {
            try
            {
                return MessageQueue.Exists(ServiceQueueName);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }

        public int Send(string Req)
        {
            return Send(Req, new MsgBody(), 0);
        }

        public int Send(string Req, int Device)
        {
            return Send(Req, new MsgBody(), Device);
        }

        public int Send(string Req, MsgBody Body)
        {
            return Send(Req, Body, 0);
        }

        /// <summary>
        /// Sends the request and returns its message ID (the answer carries the same ID), or -1 when
        /// it could not be sent (its pairing entry is then removed again).
        /// </summary>
        public int Send(string Req, MsgBody Body, int Device)
        {
            Msg Ms = new Msg();
            Ms.hd.Req = Req;
            Ms.hd.Device = Device;
            Ms.hd.Qname = Qname;
            Ms.hd.ClAddr = Environment.MachineName;
            Ms.hd.SvAddr = ".";
            Ms.hd.msgID = Interlocked.Increment(ref LastID);
            Ms.bd = Body ?? new MsgBody();

            Pairing.AddReq(Ms.hd.msgID, Req);
            try
            {
                Message msg = new Message();
                msgSerializer.Serialize(msg.BodyStream, Ms);
                msg.Label = Req;
                using (MessageQueue send_Q = new MessageQueue(ServiceQueueName))
                {
                    send_Q.Send(msg);
                }
                return Ms.hd.msgID;
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Request {0} not sent: {1}", Req, ex.Message));
                Pairing.Expired(Ms.hd.msgID);
                return -1;
            }
        }

        private void Rec_Q_ReceiveCompleted(object sender, ReceiveCompletedEventArgs e)
        {
            try
            {
                Message msg = rec_Q.EndReceive(e.AsyncResult);
                msg.BodyStream.Position = 0;
                Msg Mes = (Msg)msgSerializer.Deserialize(msg.BodyStream);
                Received(Mes);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                try
                {
                    rec_Q.BeginReceive();
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }
        }

        /// <summary>Hands an answer on when Message_Pairing pairs it with its request; returns whether it did.</summary>
        public bool Received(Msg Mes)
        {
            if (Mes == null || Mes.hd == null)
                return false;
            if (!Pairing.ReplyReceived(Mes))
            {
                log.Debug(string.Format("Answer {0} ({1}) dropped: no request waits for it", Mes.hd.msgID, Mes.hd.Req));
                return false;
            }
            if (received != null)
                received(Mes);
            return true;
        }

        /// <summary>Removes the requests whose time ran out (Message_Pairing.GetTime) and returns their names.</summary>
        public List<string> RemoveExpired()
        {
            List<string> l = new List<string>();
            foreach (int id in Pairing.GetIDs())
            {
                if (Pairing.GetTime(id))
                {
                    l.Add(Pairing.GetReq(id));
                    Pairing.Expired(id);
                }
            }
            return l;
        }
    }
}
