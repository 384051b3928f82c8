using System;
using System.Linq;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Structures;
using DevExpress.Xpo;

namespace ENVIS.Model
{
    public class SmyzStatusDB : SmyzStatus
    {
        private int _key;

        /// <summary>
        /// A null operand returns the other and identical operands return that object. Otherwise a
        /// new status takes the device and Aux fields from a, the larger CurrRecNo, and combines
        /// the remaining configuration fields with OR.
        /// </summary>
        public static SmyzStatusDB operator |(SmyzStatusDB a, SmyzStatusDB b)
        {
            if ((object)a == null)
                return b;
            if ((object)b == null)
                return a;
            if ((object)a == (object)b)
                return a;
            return new SmyzStatusDB(a.Session)
            {
                THDConf = OrTHDConf(a.THDConf, b.THDConf),
                AuxConf = a.AuxConf,
                CurrRecNo = Math.Max(a.CurrRecNo, b.CurrRecNo),
                DeviceNo = a.DeviceNo,
                DeviceType = a.DeviceType,
                FrConf = (byte)(a.FrConf | b.FrConf),
                HDOTrigLevel = (byte)(a.HDOTrigLevel | b.HDOTrigLevel),
                UConf = (byte)OrMask(a.UConf, b.UConf, 3),
                IConf = (byte)OrMask(a.IConf, b.IConf, 3),
                _Config = a._Config | b._Config
            };
        }

        /// <summary>
        /// Keeps the larger of the masked low values and ORs all other bits, e.g. a 0b101 and b
        /// 0b110 with mask 3: the low parts 1 and 2 give 2, the high bits give 0b100, and the
        /// result is 0b110.
        /// </summary>
        private static uint OrMask(uint a, uint b, uint mask)
        {
            uint aa = a & mask;
            uint bb = b & mask;
            return (aa > bb ? aa : bb) | ((a | b) & ~mask);
        }

        private static uint OrTHDConf(uint a, uint b)
        {
            uint res = a | b;
            // A two-bit field at bits 28–29 or 30–31 that ORs to 3 is lowered to 2 by clearing its
            // low bit.
            if ((res >> 28 & 3u) > 2)
                res = res & ~(1u << 28);
            if ((res >> 30 & 3u) > 2)
                res = res & ~(1u << 30);
            // Bits 0–23 are dropped here; bit 25 and the low bits are rebuilt below.
            res = res & 0xFF000000;
            bool hdo1 = (a & 1 << 25) == 0;
            bool hdo2 = (b & 1 << 25) == 0;
            int mo1 = GetMaxOrder(a, hdo1);
            int mo2 = GetMaxOrder(b, hdo2);
            bool orHarmAllow = false;
            if (hdo1 || hdo2)
            {
                // The mask form survives when an operand in mask form reaches at least the other's
                // order, e.g. a mask whose top bit is 9 (order 10) against a maximum order of 7.
                if ((hdo1 && mo1 >= mo2) || (hdo2 && mo2 >= mo1))
                    orHarmAllow = true;
            }
            if (orHarmAllow)
            {
                uint hdo1Or;
                uint hdo2Or;
                // An operand in max-order form becomes a mask of its lowest mo bits, so order 7
                // contributes 0x7F.
                if (hdo1)
                    hdo1Or = a & 0xFFFFFF;
                else
                    hdo1Or = ~(uint.MaxValue << mo1);
                if (hdo2)
                    hdo2Or = b & 0xFFFFFF;
                else
                    hdo2Or = ~(uint.MaxValue << mo2);
                res = res & ~(1u << 25);
                res |= hdo1Or | hdo2Or;
            }
            else
            {
                // Otherwise the result is in max-order form and holds the larger order in its low
                // bits.
                res |= 1 << 25;
                res |= (uint)Math.Max(mo1, mo2);
            }
            return res;
        }

        private static int GetMaxOrder(uint data, bool spektrum)
        {
            // Mask form returns the highest set bit among 0–23 plus one, or 0 if no bit is set;
            // max-order form returns the low five bits.
            if (spektrum)
            {
                for (int i = 23; i >= 0; i--)
                {
                    if ((data & 1 << i) > 0)
                        return i + 1;
                }
            }
            else
            {
                return (int)data & 0x1F;
            }
            return 0;
        }

        public bool[] GetHarmPhases(bool U)
        {
            // U selects bits 28–29, otherwise bits 30–31; a value of 1 enables the first entry
            // only, and 2 or 3 enable all three.
            int shr = U ? 28 : 30;
            int uceVal = (int)(THDConf >> shr & 3);
            return new[] { uceVal >= 1, uceVal >= 2, uceVal >= 2 };
        }

        public bool[] GetHarmOrders()
        {
            uint THDC = THDConf;
            bool spektrumHdo = (THDC & 1 << 25) == 0;
            // Indexes 1–24 are orders and index 0 is always false.
            bool[] c = new bool[25];
            c[0] = false;
            if (spektrumHdo)
                for (int i = 0; i < 24; i++)
                    c[i + 1] = (THDC & 1 << i) != 0;
            else
            {
                int MO = (int)THDC & 0x1F;
                // Orders above 24 are capped, e.g. 31 becomes 24, so indexes 1 through MO are set
                // true.
                if (MO > 24) MO = 24;
                MO++;
                for (int i = 1; i < MO; i++)
                    c[i] = true;
                for (int i = MO; i < 25; i++)
                    c[i] = false;
            }
            return c;
        }

        [Key(true)]
        public int key
        {
            get => _key;
            set => _key = value;
        }

        public SmyzStatusDB(ByteArray structure, Session session) : base(structure, session) { }
        public SmyzStatusDB(Session session) : base(session) { }

        /// <summary>
        /// Only ProfileStatus calls this; with profile false no field is set.
        /// </summary>
        private SmyzStatusDB(bool profile)
        {
            if (profile)
            {
                RecIntU16 = 256;
                IConf = 1 + 2 + 8;
                UConf = 1 + 2;
                FrConf = 0;
                TConf = 0;
                PwrConf = 0;
                THDConf = 0;
                AuxConf = 0;
            }
        }

        public static SmyzStatusDB ProfileStatus = new SmyzStatusDB(true);
    }
}
