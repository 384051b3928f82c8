/*
 * Reassembles messages that arrive from gateways as numbered packets, unwrapping an authenticated
 * AES envelope first when one is present. ProcessData is the entry point. It updates the traffic
 * statistics, passes the raw bytes through DecryptData, parses them with Packet.Create and files
 * each packet into a Group held in lg, matched by the composite ID and the type byte. A group is
 * returned when it completes, when a new message UID replaces it, or when its last-index packet
 * arrives while pieces are still missing. RepairMessage builds a request listing the missing
 * indices of a group that ProcessData has returned sorted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace QUADETOR.Lib
{
    public class KMBpacket
    {
        public class Packet
        {
            /// <summary>
            /// Type byte from offset 3 of the message; together with ID it selects the open group a
            /// packet joins.
            /// </summary>
            public int typ;
            public int verze;
            public UInt16 props_type;
            public UInt16 device_type;
            public UInt16 device_number;
            public UInt64 ID;
            public byte[] GUID = new byte[16];
            /// <summary>
            /// p_uid names the message, p_id is the zero-based index of this piece and p_cnt the
            /// total number of pieces; ProcessData and Group rely on all three.
            /// </summary>
            public int p_uid;
            public int p_id;
            public int p_cnt;
            public int p_timeout;
            public QUADETOR.Structures.ByteArray ba;
            public DateTime time = DateTime.Now;


            public override string ToString()
            {
                // p_id is shown one-based, so the first of three pieces prints as 1/3.
                return String.Format("{0}:{1}/{2} {3} {4}", p_uid,p_id+1,p_cnt,ba.bytes.Length, time.ToString("HH:mm:ss.fff"));
            }

            public static Packet Create(byte[] d)
            {
                // 36 bytes is the 35-byte header plus at least one payload byte; anything shorter,
                // or null, yields null, which ProcessData treats as nothing to file.
                if (d == null || d.Length < 36) return null;
                if (d[0] != (int)'K' || d[1] != (int)'M' || d[2] != (int)'B') return null;
                // Offset 3 holds the type byte and offset 4 must hold version 2; any other version
                // is rejected.
                if (d[4] != 2) return null;
                Packet p = new Packet();
                p.typ = d[3];


                QUADETOR.Structures.ByteArray ba = new QUADETOR.Structures.ByteArray(d);
                // Skips the three magic bytes, the type and the version; the reads below then walk
                // offsets 5 to 34 in order, so reordering them would shift every field.
                ba.counter = 5;
                p.GUID = ba.read_Bytes(16);
                p.props_type = ba.read_u16_BE();
                p.device_type = ba.read_u16_BE();
                p.device_number = ba.read_u16_BE();

                // Builds a 64-bit ID with props_type in the top 16 bits, device_type next,
                // device_number next and the byte sum of the GUID in the low 16. For example,
                // props_type 1, device_type 2, device_number 3 and GUID bytes summing to 300 give
                // 0x000100020003012C.
                p.ID = ((UInt64)p.props_type) << 48;
                p.ID = p.ID + (((UInt64)p.device_type) << 32);
                p.ID = p.ID + (((UInt64)p.device_number) << 16);
                UInt32 id32 = 0;
                for (int i = 0; i < 16; i++)
                {
                    id32 = id32 + ((UInt32)p.GUID[i]);
                }
                id32 = id32 & 0xffff;
                p.ID = p.ID + (UInt64)id32;

                p.p_uid = ba.read_u16_BE();
                p.p_id = ba.read_u16_BE();
                p.p_cnt = ba.read_u16_BE();
                p.p_timeout = ba.read_u16_BE();
                // Everything after offset 35 is payload, i.e. d.Length - 35 bytes.
                p.ba = ba.read_ByteArray(d.Length - 35);
                return p;
            }
        }






        /// <summary>
        /// Open, unfinished groups, at most one per ID and type pair; they are dropped after ten
        /// idle minutes.
        /// </summary>
        public List<Group> lg = new List<Group>();
        /// <summary>
        /// st starts the current rate window of roughly one second, timeF marks the first counted
        /// message (MinValue until one arrives) and timeL the latest one.
        /// </summary>
        public DateTime st = DateTime.Now;
        public DateTime timeF = DateTime.MinValue;
        public DateTime timeL = DateTime.Now;

        /// <summary>
        /// Decides in ProcessData whether a group whose last-index packet arrives incomplete stays
        /// open for resent pieces or is removed at once.
        /// </summary>
        public bool SupportRepair;

        public UInt64 MsgSumAll;
        public UInt64 BytesSum1s;
        public UInt64 BytesSumAll;
        public float Speed1s;
        public float SpeedAll;

        public EncryptionManager encryptM=new EncryptionManager();


        //false pro nepodporojici repair (lora gateway)
        //true pro podporujici repair (moxa gateway)
        public KMBpacket(bool SupportRepair)
        {
            //false pro nepodporojici repair (lora gateway)
            //true pro podporujici repair (moxa gateway)
            this.SupportRepair = SupportRepair;
        }

        /// <summary>
        /// Counts the raw received length, before decryption. The speeds are refreshed only when
        /// more than 900 ms have passed since st: Speed1s is the window's bytes divided by its
        /// length, and SpeedAll is the total divided by the time since the first message. For
        /// example, 4500 bytes over a 1.5 s window give 3000 bytes per second.
        /// </summary>
        private void Statistics(UInt64 len)
        {
            DateTime TimeN = DateTime.Now;
            timeL = TimeN;
            if (timeF == DateTime.MinValue) timeF = TimeN;
            MsgSumAll++;
            BytesSum1s = BytesSum1s + len;
            BytesSumAll = BytesSumAll + len;
            if ((TimeN - st).TotalMilliseconds > 900)
            {
                Speed1s =(float)(BytesSum1s / (TimeN - st).TotalSeconds);
                SpeedAll =(float)( BytesSumAll / (TimeN - timeF).TotalSeconds);
                BytesSum1s = 0;
                st = TimeN;
            }
        }


        /// <summary>
        /// Resets counters and windows so that the next message counts as the first one for
        /// SpeedAll.
        /// </summary>
        public void ClearStatistics()
        {
            st = DateTime.Now;
            timeL = DateTime.Now;
            timeF =  DateTime.MinValue;
            BytesSum1s = 0;
            BytesSumAll = 0;
            Speed1s = 0;
            SpeedAll = 0;
            MsgSumAll = 0;
        }

        /// <summary>
        /// An encrypted message has the magic KMBE, version 1 at offset 4, the PSK lookup bytes
        /// from offset 5, a 32-byte nonce at 17 to 48, ciphertext from 49 and a 32-byte HMAC-SHA256
        /// tag at the end. Input that is too short or lacks the magic is returned unchanged, so
        /// Packet.Create parses it as plain; null means rejected. The minimum of 97 is 49 header
        /// bytes, one 16-byte AES block and the tag.
        /// </summary>
        public byte[] DecryptData(byte[] d)
        {
            if (d.Length < 97) return d;//nepodporovany len zprava
            if (d[0] != (int)'K' || d[1] != (int)'M' || d[2] != (int)'B' || d[3] != (int)'E') return d;//nepodporovany head zprava
            if (d[4] != 1) return null;//nepodporovany protcol verze
            // The crypto objects are created on the first encrypted message and reused for every
            // later one, so all calls share this state.
            if (encryptM.rng == null)
            {
                encryptM.rng = new RNGCryptoServiceProvider();
                encryptM.hash = new SHA256Managed();
                encryptM.HMAC = new HMACSHA256();
                encryptM.crypt = Aes.Create();
                encryptM.crypt.Mode = CipherMode.CBC;
                encryptM.crypt.Padding = PaddingMode.PKCS7;
                encryptM.crypt.BlockSize = 128;
                encryptM.crypt.KeySize = 128;
            }


            try
            {
                // The pre-shared key is looked up from the bytes at offset 5 and must be base64 of
                // exactly 32 bytes; any lookup or decoding exception is logged and becomes null.
                string pi = PSKManager.pskmanager.ReadPSK(PSKManager.pskmanager.BtS(d, 5));
                if (string.IsNullOrEmpty(pi)) return null;//podporujici PSK hlavicka zpravy
                byte[] pk = Convert.FromBase64String(pi);
                if (pk.Length == 32)
                {
                    encryptM.PK = pk;
                }
                else return null;
            }
            catch (Exception e)
            {
                Zapamatuj.LogException(e);
                return null;
            }


            QUADETOR.Structures.ByteArray ba = new QUADETOR.Structures.ByteArray(d);

            //provedeni hash PK-ID-NIV
            encryptM.hash.Initialize();
            ba.counter = 5;//PK
            ba.read_Bytes(12);
            ba.counter = 17;//IV
            byte[] niv = ba.read_Bytes(32);
            // The per-message key hi is SHA-256 of the 32-byte PSK followed by the 32-byte nonce;
            // it keys the HMAC, and its first 16 bytes become the AES-128 key.
            byte[] hi = encryptM.hash.ComputeHash(encryptM.PK.Concat(niv).ToArray());

            //provedeni HMAC
            encryptM.HMAC.Key = hi;
            encryptM.HMAC.Initialize();
            // The tag covers every byte before it, header included, so a changed type, version or
            // nonce also fails; the loop returns null at the first differing byte.
            byte[] HMx = encryptM.HMAC.ComputeHash(ba.bytes, 0, ba.bytes.Length - 32);
            for (int i = 0; i < 32; i++)
            {
                if (ba.bytes[ba.bytes.Length - 32 + i] != HMx[i]) return null;
            }
            encryptM.crypt.Key = hi.Take(16).ToArray();
            // Only the first 16 nonce bytes serve as the CBC IV.
            encryptM.crypt.IV = niv.Take(16).ToArray();
            ICryptoTransform crypTransform = encryptM.crypt.CreateDecryptor();
            // Decrypts from offset 49 up to the tag; for a 113-byte message that is 113 - 49 - 32
            // = 32 bytes, two blocks. PKCS7 padding is stripped, and a padding error raises an
            // exception instead of returning null.
            byte[] O = crypTransform.TransformFinalBlock(ba.bytes, 49, ba.bytes.Length - 49 - 32);
            crypTransform.Dispose();
            return O;
        }

        /// <summary>
        /// Returns a sorted group whenever a message is finished or must be handed over incomplete,
        /// otherwise null; the complete and repair flags tell a whole message from one that
        /// RepairMessage should chase.
        /// </summary>
        public Group ProcessData(byte[] d)
        {
            Group lgr = null;
            this.Statistics((UInt64)d.Length);
            d = DecryptData(d);
            // A null from DecryptData also makes Create return null, so the packet is ignored but
            // the stale-group cleanup below still runs.
            Packet p = Packet.Create(d);
            if (p != null)
            {
                // A single-piece message never enters lg and is returned at once.
                if (p.p_cnt == 1)
                {
                    //zprava v jednom packetu
                    lgr = new Group(p);
                    lgr.Add(p);
                }
                else
                {
                    //hledani nerozdelane zpravy
                    Group l = null;
                    for (int i = 0; i < lg.Count; i++)
                    {
                        if (lg[i].ID == p.ID && lg[i].typ == p.typ)
                        {
                            l = lg[i];
                            break;
                        }
                    }

                    bool finished = false;

                    //vytvoreni prvniho packetu
                    if (l == null)
                    {
                        // With no open group and a count of zero, nothing is stored.
                        if (p.p_cnt == 0)
                        {
                            finished = true;
                        }
                        else
                        {
                            l = new Group(p);
                            l.Add(p);
                            lg.Add(l);
                        }
                    }
                    else
                    {
                        //porovnani UID
                        if (l.p_uid != p.p_uid)
                        {
                            //zprava je ukoncena
                            lgr = l;
                            // A new UID for the same ID and type means the old message will not
                            // continue. It is returned as it stands, possibly incomplete, and the
                            // new packet opens a fresh group.
                            l.repair = false;
                            lg.Remove(l);
                            l = new Group(p);
                            l.Add(p);
                            lg.Add(l);
                        }
                        else
                        {
                            // Group.Add ignores repeated indices, so a resent piece cannot
                            // complete the group twice.
                            l.Add(p);
                            if (l.complete)
                            {
                                //zprava je ukoncena
                                lgr = l;
                                l.repair = false;
                                lg.Remove(l);
                                finished = true;
                            }

                        }
                    }

                    //ukonceni, pokud vse dorazilo
                    if (!finished && p.p_id == p.p_cnt - 1)
                    {
                        // Reached when the highest-indexed piece arrives while the group is still
                        // incomplete, such as pieces 0 and 2 of 3 with 1 lost. With repair support
                        // the group stays in lg marked repair, so resent pieces can still complete
                        // it; without it the group is handed over and discarded.
                        if (SupportRepair)
                        {
                            //vraceni nedokonceneho zpracovani,
                            //neukoncovat, neodstranovat
                            lgr = l;
                            l.repair = true;
     
                        }
                        else if (!SupportRepair)
                        {
                            //vraceni nedokonceneho zpracovani,
                            //na druhe strane neni repair, 
                            //je potreba to ukoncit a odstranit
                            lgr = l;
                            l.repair = false;
                            lg.Remove(l);
                        }
                        
                    }
                }
            }

            //cisteni nedokonceneho cyklu
            for (int i = 0; i < lg.Count; i++)
            {
                // Uses timeL, which every Add refreshes, so only groups idle for over ten minutes
                // are dropped; i-- keeps the loop from skipping the element that slides into the
                // removed slot.
                if ((DateTime.Now - lg[i].timeL).TotalMinutes > 10)
                {
                    lg.RemoveAt(i);
                    i--;
                }
            }

            // ProcessGroup's concatenation and RepairMessage's gap scan both depend on this
            // ordering by p_id.
            if (lgr != null) lgr.Sort();
            return lgr;
        }


        /// <summary>
        /// Collects the pieces of one message; type, ID, GUID, UID and expected count all come from
        /// the packet that opened it.
        /// </summary>
        public class Group
        {
            public bool complete;
            public int typ;
            public UInt64 ID;
            public byte[] GUIDb = new byte[16];
            public int p_uid;
            public int p_cnt;
            public DateTime timeF = DateTime.Now;
            public DateTime timeL = DateTime.Now;


            public bool repair = false;//true pokud je destinace repair schopna



            public List<Packet> lp = new List<Packet>();

            public Group(Packet p)
            {
                timeF = DateTime.Now;
                timeL = DateTime.Now;
                typ = p.typ;
                ID = p.ID;
                GUIDb = p.GUID;
                p_uid = p.p_uid;
                p_cnt = p.p_cnt;
            }

            public void Add(Packet p)
            {
                timeL = DateTime.Now;
                // dok marks a piece index already held, and a duplicate only refreshes timeL.
                // complete compares against the p_cnt of the first packet.
                bool dok = false;
                foreach (Packet pp in lp)
                {
                    if (pp.p_id == p.p_id)
                    {
                        dok = true;
                        break;
                    }
                }

                if (dok == false) lp.Add(p);
                complete = lp.Count == p_cnt;
            }
            public void Sort()
            {
                lp.Sort((a, b) => a.p_id.CompareTo(b.p_id));
            }
            /// <summary>
            /// Sums the payload bytes of every piece except the last in list order and divides by
            /// the time between group creation and the latest Add; fewer than two pieces give 0.
            /// </summary>
            public float GetSpeed()
            {
                if (lp.Count < 2) return 0;
                int len = 0;
                for (int i = 0; i < lp.Count - 1; i++)
                {
                    len = len + lp[i].ba.bytes.Length;
                }
                return (float)(len / (timeL - timeF).TotalSeconds);
            }
            public override string ToString()
            {
                return String.Format("{0}:{1}/{2}", p_uid, lp.Count, p_cnt);
            }
        }

        /// <summary>
        /// Requires g.lp sorted by p_id. The request carries KMB, the group type and 1 at offsets 0
        /// to 4. Writing then resumes at 23 with 'R', the UID, the count n and n big-endian missing
        /// indices, giving 28 + 2n bytes.
        /// </summary>
        public byte[] RepairMessage(Group g)
        {
            int posmax = 20;//kolik max poloz najednou
            // At most 20 indices go into one request; further gaps need another request.
            int n = g.p_cnt - g.lp.Count;
            if (n > posmax) n = posmax;
            QUADETOR.Structures.ByteArray ba = new QUADETOR.Structures.ByteArray(28 + n * 2);
            ba.append_u8((byte)'K');
            ba.append_u8((byte)'M');
            ba.append_u8((byte)'B');
            ba.append_u8((byte)g.typ);
            ba.append_u8(1);
            ba.counter = 23;
            ba.append_u8((byte)'R');
            ba.append_u16_BE((UInt16)g.p_uid);
            ba.append_u16_BE((UInt16)n);
            int p = 0;
            int c = 0;
            // p is the next index expected, and every index below a held piece's p_id that has not
            // yet been passed is listed. With p_cnt 6 and held pieces 0, 2 and 5, n is 3 and the
            // loop emits 1, 3 and 4.
            for (int i = 0; i < g.lp.Count; i++)
            {
                while (g.lp[i].p_id > p && c < posmax)
                {
                    ba.append_u16_BE((UInt16)p);
                    c++; p++;
                }
                if (c >= posmax) break;
                p++;
            }

            return ba.bytes;
        }

    }
}
