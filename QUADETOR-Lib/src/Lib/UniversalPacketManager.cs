/*
 * Turns reassembled messages into per-device configuration snapshots. ProcessGroup takes a
 * complete group and finds or creates the Device with the group's ID. It reads a 9-byte header
 * from the first piece to choose the data kind, stage and change counter, then joins every piece's
 * payload after its own 9 header bytes. Device.UpdateConfigPartial collects the three stages of
 * one kind (header info, data info and data), and only a data stage that finds both info stages
 * present builds a UniversalConfigs result. That result is stored through UpdateConfig and
 * announced to UpdateDeviceEvent subscribers.
 */
using System;
using System.Collections.Generic;

namespace QUADETOR.Lib
{
    public class UniversalPacketManager
    {
        public delegate void DeviceEventHandler(Device d);

        /// <summary>
        /// Known devices, searched linearly by ID in GetDevice; this class only adds to the list.
        /// </summary>
        public List<Device> dl = new List<Device>();

        /// <summary>
        /// Raised through UpdateDevice after a new configuration snapshot is stored.
        /// </summary>
        public event DeviceEventHandler UpdateDeviceEvent;




        public void UpdateDevice(Device d)
        {
            DeviceEventHandler h = UpdateDeviceEvent;
            if (h == null) return;
            // Each subscriber is started separately with BeginInvoke, so handlers run
            // asynchronously on pool threads while the next ProcessGroup call may already be
            // changing the same Device.
            foreach (DeviceEventHandler x in h.GetInvocationList()) x.BeginInvoke(d, null, null);
        }

        public UniversalPacketManager.Device GetDevice(ulong ID)
        {
            for (int i = 0; i < dl.Count; i++)
            {
                if (dl[i].ID == ID) return dl[i];
            }
            return null;
        }

        public void ProcessGroup(KMBpacket.Group g)
        {
            if (g == null) return;
            // Incomplete groups, including the ones ProcessData hands over for repair, are ignored
            // here.
            if (!g.complete) return;
            Device d = GetDevice(g.ID);
            // The device is registered before the version and region checks, so it exists even
            // when the message is then dropped.
            if (d == null)
			{
                d = new Device(g.ID, g.GUIDb);
                dl.Add(d);
            }
            QUADETOR.Structures.ByteArray f = g.lp[0].ba;
			// Resets the read position so the header is read from the payload's first byte,
			// whatever earlier reads did with this object.
			f.counter = 0;
            // The header is version, region, cmd, cmd2 and stage (one byte each), then change and
            // offset as big-endian 16-bit values, 9 bytes in all.
            int verze = f.read_u8();
            int region = f.read_u8();
            if (verze != 1) return;
            if (region != 1) return;
            int cmd = f.read_u8();
            int cmd2 = f.read_u8();
            int rezim = f.read_u8();
            int change = f.read_u16_BE();
            int offset = f.read_u16_BE();

            Erezim er = Erezim.Data;
            // Stage 0 is header info, 1 is data info, and any other value is data.
            if (rezim == 0)
            {
                er = Erezim.InfoHlavicka;
            }
            if (rezim == 1)
            {
                er = Erezim.InfoData;
            }
            EConfig typ = EConfig.None;
            if (cmd == (int)'p') typ = EConfig.Config;
            if (cmd == (int)'r') typ = EConfig.ActData;
            if (cmd == (int)'t') typ = EConfig.ArchiveData;
            if (cmd == (int)'v') typ = EConfig.Status;
            // 'x' carries averaged data: cmd2 values 1 to 4 choose maximum, minimum and their
            // times, and any other value means averages. An unknown cmd leaves None, which
            // UpdateConfigPartial rejects.
            if (cmd == (int)'x')
            {
                typ = EConfig.AvgDataAvg;
                if (cmd2 == 1) typ = EConfig.AvgDataMax;
                if (cmd2 == 2) typ = EConfig.AvgDataMin;
                if (cmd2 == 3) typ = EConfig.AvgDataTimeMax;
                if (cmd2 == 4) typ = EConfig.AvgDataTimeMin;
            }
            if (cmd == (int)'z') typ = EConfig.Edata;


            int len = 0;
            // Every piece starts with the same 9-byte header, so each contributes its payload
            // minus 9 bytes, in the p_id order sorted by ProcessData. Pieces of 50, 50 and 20
            // bytes give 41 + 41 + 11 = 93 bytes.
            int slen = 9;
            for (int i = 0; i < g.lp.Count; i++)
            {
                len = len + g.lp[i].ba.bytes.Length - slen;
            }
            QUADETOR.Structures.ByteArray bac = new QUADETOR.Structures.ByteArray(len);
            for (int i = 0; i < g.lp.Count; i++)
            {
                // offset is reused here as the number of bytes copied from this piece.
                offset = g.lp[i].ba.bytes.Length - slen;
                Array.Copy(g.lp[i].ba.bytes, slen, bac.bytes, bac.counter, offset);
                bac.counter += offset;
            }

            // A non-null result means the three stages produced a fresh UniversalConfigs.
            ConfigPartial cp = d.UpdateConfigPartial(typ, er, change, bac);
            if (cp != null)
            {
                d.UpdateConfig(cp);
                UpdateDevice(d);
            }

        }

        public enum EConfig
        {
            None,
            Config,
            Status,
            ActData,
            AvgDataAvg,
            AvgDataMax,
            AvgDataMin,
            AvgDataTimeMax,
            AvgDataTimeMin,
            ArchiveData,
            Edata
        }

        public enum Erezim
        {
            InfoHlavicka,
            InfoData,
            Data
        }

        public class Device
        {
            public ulong ID;

            public byte[] GUIDb = new byte[16];
            public string GUIDs = "";
            public Guid GUID;

            /// <summary>
            /// cl holds finished snapshots, kept by UpdateConfig at one per kind; pl holds the
            /// in-progress stages, one per kind.
            /// </summary>
            public List<Config> cl = new List<Config>();
            public List<ConfigPartial> pl = new List<ConfigPartial>();
            public Config LastUpdatedConfig;

            public Device()
            {
            }

            public Device(ulong ID, byte[] GUIDb)
            {
                this.ID = ID;
                // Stores the group's own array, not a copy. new Guid needs exactly 16 bytes, which
                // Packet.Create always reads.
                this.GUIDb = GUIDb;
                GUIDs = Zapamatuj.Base64Encode(GUIDb);
                GUID = new Guid(GUIDb);
            }

            public Config GetConfig(EConfig typ)
            {
                for (int i = 0; i < cl.Count; i++)
                {
                    if (cl[i].typ == typ) return cl[i];
                }

                return null;
            }

            public void UpdateConfig(ConfigPartial cp)
            {

                // The loop keeps the last entry of the kind, and a new entry is appended when none
                // exists.
                Config c = null;
                for (int i = 0; i < cl.Count; i++)
                {
                    if (cl[i].typ == cp.typ) c = cl[i];
                }

                if (c == null)
                {
                    c = new Config();
                    cl.Add(c);
                }

                c.typ = cp.typ;
                c.time = DateTime.Now;
                c.Change = cp.Change;
                c.uni = cp.uni;

                LastUpdatedConfig = c;
                //komprimace 
                for (int i = 0; i < cl.Count; i++)
                {
                    // Drops every snapshot whose change counter differs, so all stored kinds share
                    // the newest counter. With Config and ActData at change 5 and a Status
                    // arriving at change 6, only Status remains.
                    if (cl[i].Change != cp.Change)
                    {
                        cl.RemoveAt(i);
                        i--;
                    }
                }
                ;
            }

            public ConfigPartial UpdateConfigPartial(EConfig typ, Erezim rezim, int change, QUADETOR.Structures.ByteArray ba)
            {
                if (typ == EConfig.None)
                {
                    return null;
                }

                ConfigPartial cp = null;
                // One ConfigPartial per kind is kept and reused.
                for (int i = 0; i < pl.Count; i++)
                {
                    if (pl[i].typ == typ)
                    {
                        cp = pl[i];
                        break;
                    }
                }
                if (cp == null)
                {
                    cp = new ConfigPartial();
                    cp.Initialize(change, typ);
                    pl.Add(cp);
                }

                // A different change counter invalidates every stage collected so far for this
                // kind.
                if (cp.Change != change)
                {
                    cp.Initialize(change, typ);
                }

                if (rezim == Erezim.InfoHlavicka)
                {
                    // The first header info is stored after a reset. An identical resend keeps the
                    // collected data info and data, while a header of different length or content
                    // clears all stages and becomes the new one.
                    if (cp.baIH == null)
                    {
                        cp.Initialize(change, typ);
                        cp.baIH = ba;
                    }

                    bool KompareOk = false;
                    if (cp.baIH.bytes.Length != ba.bytes.Length)
                    {
                        KompareOk = true;
                    }
                    else
                    {
                        for (int i = 0; i < ba.bytes.Length; i++)
                        {
                            if (cp.baIH.bytes[i] != ba.bytes[i])
                            {
                                KompareOk = true;
                                break;
                            }
                        }
                    }
                    if (KompareOk)
                    {
                        cp.Initialize(change, typ);
                        cp.baIH = ba;
                    }

                }
                if (rezim == Erezim.InfoData)
                {
                    // Data info replaces the stored one only when it differs, and then it clears
                    // data and result but keeps the header info.
                    if (cp.baID == null)
                    {
                        cp.baID = ba;
                    }

                    bool KompareOk = false;
                    if (cp.baID.bytes.Length != ba.bytes.Length)
                    {
                        KompareOk = true;
                    }
                    else
                    {
                        for (int i = 0; i < ba.bytes.Length; i++)
                        {
                            if (cp.baID.bytes[i] != ba.bytes[i])
                            {
                                KompareOk = true;
                            }
                        }
                    }
                    if (KompareOk)
                    {
                        cp.Change = change;
                        cp.typ = typ;
                        cp.baID = ba;
                        cp.baD = null;
                        cp.uni = null;
                    }
                }

                if (rezim == Erezim.Data)
                {
                    // Data is always replaced, and a result is built and returned only when both
                    // info stages are already held. Data arriving before them is kept but yields
                    // nothing until a later data message, because info stages never trigger the
                    // build.
                    cp.baD = ba;

                    if (cp.baIH != null && cp.baID != null && cp.baD != null)
                    {
                        cp.uni = new QUADETOR.Structures.UniversalConfigs();
                        // The parts are processed in header, data-info, data order, and a new
                        // UniversalConfigs is built on every qualifying data message.
                        cp.uni.ProcesInfoConfig2(cp.baIH);
                        cp.uni.ProcesInfoData2(cp.baID);
                        cp.uni.ProcesData4(cp.baD);
                        return cp;
                    }
                }
                return null;
            }

        }

        /// <summary>
        /// A finished snapshot of one kind; time is when UpdateConfig last stored it, MinValue
        /// before that.
        /// </summary>
        public class Config
        {
            public int Change;
            public EConfig typ;
            public QUADETOR.Structures.UniversalConfigs uni;
            public DateTime time = DateTime.MinValue;

            public Config()
            {
            }
        }

        /// <summary>
        /// Initialize clears all stages and the result, so a partial object is either fresh or
        /// bound to one change counter and kind.
        /// </summary>
        public class ConfigPartial
        {
            public int Change;
            public EConfig typ;
            public QUADETOR.Structures.ByteArray baIH;
            public QUADETOR.Structures.ByteArray baID;
            public QUADETOR.Structures.ByteArray baD;
            public QUADETOR.Structures.UniversalConfigs uni;
            
            public void Initialize(int Change, EConfig typ)
            {
                this.Change = Change;
                this.typ = typ;
                baIH = null;
                baID = null;
                baD = null;
                uni = null;
            }
        }



    }
}
