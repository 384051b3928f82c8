/*
 * Stores an arc configuration in the database through XPO and builds combined or device-default
 * configurations. The & and | operators create a new object in the session of the first non-null
 * operand, then pass both operands to AndArcConfig or OrArcConfig. The GetSumArcConfig overloads
 * fold many configurations into one by repeated |. CreateFullConfigByDevice fills fixed values
 * chosen by device type. The session constructor adjusts unbalance right after the base
 * constructor runs.
 */
using DevExpress.Xpo;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace ENVIS.Model
{
    public class SmpArcConfigDB : SmpArcConfig
    {
        /// <summary>
        /// Returns null only when both operands are null. Otherwise the result lives in a's
        /// session, or in b's session when a is null, so a null operand can still be combined.
        /// </summary>
        public static SmpArcConfigDB operator &(SmpArcConfigDB a, SmpArcConfig b)
        {
            SmpArcConfig res;
            if (a == null)
            {
                if (b == null) return null;
                else res = new SmpArcConfigDB((Session)b.Session);
            }
            else res = new SmpArcConfigDB((Session)a.Session);
            AndArcConfig(ref res, a, b);
            return (SmpArcConfigDB)res;
        }
        public static SmpArcConfigDB operator |(SmpArcConfigDB a, SmpArcConfig b)
        {
            SmpArcConfig res;
            if (a == null)
            {
                if (b == null) return null;
                else res = new SmpArcConfigDB((Session)b.Session);
            }
            else res = new SmpArcConfigDB((Session)a.Session);
            OrArcConfig(ref res, a, b);
            return (SmpArcConfigDB)res;
        }

        public static SmpArcConfigDB CreateFullConfigByDevice(Session session, CIdentification device)
        {
            SmpArcConfigDB res = new SmpArcConfigDB(session);
            // GEX50 devices get flicker set, and interharm depends on a further SimonPQ2 check.
            // GEX43 sets only interharm and leaves flicker as the constructor set it.
            if (device.isDeviceType(EDeviceType.GEX50, EDeviceType.GEX50_1))
            {
                res.flicker = (byte)119;
                res.interharm = device.isDeviceType(EDeviceType.SimonPQ2) ?
                    (byte)119 : (byte)255;
            }
            else if (device.isDeviceType(EDeviceType.GEX43))
            {
                res.interharm = (byte)0;
            }
            else
            {
                res.flicker = (byte)0;
                res.interharm = (byte)0;
            }
            res.FreqAnal = (byte)15;
            res.harm_degree = (byte)255;

            res.uLL = (byte)23;
            res.unbalance = (byte)1;

            if (device.isDeviceType(EDeviceType.GEX43))
            {
                res.D = (byte)55;
                res.harm = (byte)247;
                res.iL = uint.MaxValue;
                res.iTHD = (byte)31;
            }
            else if (device.isDeviceType(EDeviceType.SimonPQ2))
            {
                res.D = (byte)55;
                res.harm = (byte)119;
                res.iL = 0xffffff77;
                res.iTHD = (byte)23;
            }
            else
            {
                res.D = (byte)63;
                res.harm = (byte)255;
                res.iL = uint.MaxValue;
                res.iTHD = (byte)31;
            }

            // The power, apparent and reactive fields reuse the D value picked above, and uLN and
            // uTHD reuse iTHD. Changing a branch's D or iTHD therefore changes all of them.
            res.pwr = res.pwrfh = res.VA = res.@var = res.varfh = res.D;
            res.uLN = res.uTHD = res.iTHD;

            if (device.isDeviceType(EDeviceType.SimonP))
                res.NumberOfActiveFeeders = (ushort)6;
            else if (device.isDeviceType(EDeviceType.SimonPQ))
                res.NumberOfActiveFeeders = (ushort)16;
            else res.NumberOfActiveFeeders = (ushort)1;
            res.Function1 = (byte)255;
            res.Function2 = (byte)255;
            return res;
        }

        /// <summary>
        /// Returns null for a null or empty collection. Each item must be an SmpSimonMainDBBase
        /// with a non-null conf, because neither the as cast nor the member access is guarded. Each
        /// |= replaces res with a new object.
        /// </summary>
        public static SmpArcConfigDB GetSumArcConfig(XPBaseCollection mainCol)
        {
            if (mainCol == null) return null;
            SmpArcConfigDB res = new SmpArcConfigDB();
            if (mainCol.Count == 0) return null;
            foreach (var o in mainCol)
                res |= (o as SmpSimonMainDBBase).conf.arcConfig;
            return res;
        }

        /// <summary>
        /// Unlike the collection overload, an empty array returns a fresh configuration from the
        /// default session rather than null.
        /// </summary>
        public static SmpArcConfig GetSumArcConfig(SmpArcConfigDB[] arcConfigs)
        {
            if (arcConfigs == null) return null;
            SmpArcConfigDB res = new SmpArcConfigDB();
            foreach (var a in arcConfigs)
                res |= a;
            return res;
        }

        private int _Id;

        /// <summary>
        /// Key(true) makes XPO generate the integer key, and SetPropertyValue records the change so
        /// XPO can save it.
        /// </summary>
        [Key(true)]
        public int Id { get => _Id; set => SetPropertyValue(nameof(Id), ref _Id, value); }

        public SmpArcConfigDB(ByteArray structure, Session session) : base(structure, session)
        {
        }
        public SmpArcConfigDB(ByteArray structure) : base(structure)
        {
        }
        public SmpArcConfigDB(Session session) : base(session)
        {
            // Runs after the base constructor, so a base default of 1 for unbalance becomes 15.
            // CreateFullConfigByDevice later writes 1 again explicitly.
            if (unbalance == 1) unbalance = 15;
        }
        public SmpArcConfigDB() : base(Session.DefaultSession)
        {
        }
    }
}
