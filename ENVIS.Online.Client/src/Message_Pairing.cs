/*
 * Tracks outgoing requests by message ID in one static dictionary shared by every instance and
 * guarded by a single lock, so replies can be matched and timeouts found. AddReq records each ID
 * with its send time, request name and timeout. ReplyReceived drops an entry once a matching reply
 * arrives. A poller can take a snapshot from GetIDs, test each ID with GetTime, and then call
 * Expired or ResetTime.
 */
using System;
using System.Collections.Generic;
using QUADETOR.Remoting.Message;
using log4net;

namespace Client
{
    public class Message_Pairing
    {
        public static readonly ILog log = LogManager.GetLogger(typeof(Message_Pairing));
        /// <summary>
        /// Static, so every Message_Pairing instance reads and changes the same pending set.
        /// </summary>
        private static Dictionary<int, TimeAndReq> Messages = new Dictionary<int, TimeAndReq>();
        private static object Zamek = new object();

        public Message_Pairing()
        {
        }

        public bool AddReq(int MsgID, string Req)
        {
            int Time = 0;
            // Only "AREYOUTHERE" gets a 5-second timeout; every other request keeps 0, which
            // GetTime never treats as expired.
            if (Req == "AREYOUTHERE")
            {
                Time = 5;
            }
            TimeAndReq Tar = new TimeAndReq() { SendTime = new DateTime(), Req = null, ExpirationTime = 0};
            lock (Zamek)
            {
                // A duplicate ID is rejected and the first entry, including its send time, is
                // kept.
                if (!Messages.ContainsKey(MsgID))
                {
                    Tar.SendTime = DateTime.Now;
                    Tar.Req = Req;
                    Tar.ExpirationTime = Time;
                    Messages.Add(MsgID, Tar);
                    return true;
                }
                return false;
            }
        }

        public bool ReplyReceived(Msg Mes)
        {
            lock (Zamek)
            {
                // A match needs both the same ID and the same request name. A reply whose Req is
                // "ERROR" removes its ID even when the name differs.
                if ((Messages.ContainsKey(Mes.hd.msgID) 
                    && (Mes.hd.Req == Messages[Mes.hd.msgID].Req)) || (Mes.hd.Req == "ERROR"))
                {
                    Messages.Remove(Mes.hd.msgID);
                    return true;
                }
                return false;
            }
        }

        public bool GetTime(int id)
        {
            lock (Zamek)
            {
                if (Messages.ContainsKey(id))
                {
                    // An entry sent at 10:00:00 with ExpirationTime 5 is expired at 10:00:06,
                    // since 6 > 5, but not at exactly 10:00:05.
                    if (((DateTime.Now - Messages[id].SendTime).TotalSeconds > Messages[id].ExpirationTime) && (Messages[id].ExpirationTime > 0))
                    { 
                        return true;
                    }
                }
                return false;
            }
        }

        public List<int> GetIDs()
        {
            List<int> Ids = new List<int>();
            lock (Zamek)
            {
                foreach (KeyValuePair<int, TimeAndReq> m in Messages)
                {
                    Ids.Add(m.Key);
                }
                // Returns a copy, so the caller can loop over it and call Expired without changing
                // the collection it is enumerating.
                return Ids;
            }
        }

        public bool Reply(string req)
        {
            lock (Zamek) {
                // True if any pending entry, under any ID, carries this request name.
                foreach (KeyValuePair<int, TimeAndReq> m in Messages)
                {
                    if(m.Value.Req == req)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public void Expired(int id)
        {
            lock (Zamek)
            {
                if (Messages.ContainsKey(id))
                {
                    Messages.Remove(id);
                }
            }
        }

        public void Expired(string req)
        {
            // Keys are gathered first because removing entries inside the foreach over Messages
            // would throw.
            List<int> l = new List<int>();
            lock (Zamek)
            {
		        foreach (KeyValuePair<int, TimeAndReq> m in Messages)
		        {
			        if (m.Value.Req == req)
			        {
				        l.Add(m.Key);
			        }
		        }

		        foreach(int i in l) 
                { 
                    Messages.Remove(i);
		        }
            }
        }

        public string GetReq(int id)
        {
            lock (Zamek)
            {
                if (Messages.ContainsKey(id))
                {
                    return Messages[id].Req;
                }
            }
            // Returns an empty string for an unknown ID.
            return "";
        }

        public void ResetTime(int id)
        {
            lock (Zamek)
            {
                if (Messages.ContainsKey(id))
                {
                    // Restarts the timeout window, so GetTime measures from this moment.
                    Messages[id].SendTime = DateTime.Now;
                }
            }
        }

        public List<string> GetNotReplied()
        {
            List<string> l = new List<string>();
            lock (Zamek)
            {
                foreach (KeyValuePair<int,TimeAndReq> m in Messages)
                {
                    // Each line reads "ID Req, SendTime, Exp:N", built by TimeAndReq.ToString.
                    l.Add(m.Key.ToString() + " " + m.Value.ToString());
                }

                return l;
            }
        }
    }

    public class TimeAndReq
    {
        public DateTime SendTime { get; set; }
        public string Req { get; set; }
        public int ExpirationTime { get; set; }

        public override string ToString()
        {
            return string.Format("{0}, {1}, Exp:{2}", Req, SendTime, ExpirationTime);
        }
    }
}
