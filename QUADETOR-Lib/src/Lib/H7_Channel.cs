/*
 * Holds one channel's packed type word and its calibration coefficients, and converts between that
 * word, display text and nominal strings. Type keeps the kind in bits 0–3 (1 for U, 2 for I), the
 * phase in bits 8–15, a nominal code in bits 16–23, a reversed-phase flag in bit 30 and a
 * calibrated flag in bit 31. GetChannelNominalFromString returns the nominal code already shifted
 * into place, and GetChannelNominalFromType reads it back. Clear, CopyFrom and SameValuesAsChannel
 * are used together to reset, back up and compare channels.
 */
using System;
using System.Linq;

namespace QUADETOR.Lib
{
    public class H7_Channel
    {
        /// <summary>
        /// Values of the low nibble of Type, and its two flag bits.
        /// </summary>
        public const uint N_A = 0;
        public const uint U = 1;
        public const uint I = 2;
        public const uint CALIBRATED = 0x80000000;
        public const uint REVERSEPHASE = 0x40000000;
        public const string U100V = "100V";
        public const string U230V = "230V";
        public const string U400V = "400V";
        public const string U3_25V3 = "3.25V3";
        public const string I1A = "1A";
        public const string I5A = "5A";
        public const string I100mA = "100mA";
        public const string I333mV = "333mV";
        public const string I225mV = "225mV";
        public const string I4V = "4V";

        public uint Type;               // U a I, fáza

        public uint GainId;
        public float kADC;              // Koeficient Převodu z hodnot ADC
        public float k;                 // konstanta
        public float sm;                // směrnice
        public float CPL;               // Normalizace od 10%
        public float CPM;               // Normalizace 50 - 100 %
        public float CPH;               // Normalizace od 100 do 120%
        public float CkM;
        public float ss;                // Směrnice hyperboly, převod  
        public float Fi;                // fázové posunutí
        public float kFi;               // cos

        public float fGC;               // korekce závislosti zesílení na czstotě napětí a proudu
        public float fFic;              // korekce závislosti fáziového posunutí na frekvenci
        public float RelLin;            // míra nelineární závislosti vstupu na výstupu od Rozsahu, korekce komprese

        public float ZeroLim;           // Limit od kterého se považuje vstup jako platný (nuly)

        public uint PolyId;             // Řízení komprese vstupu
        /// <summary>
        /// Allocated with three entries on the first Clear.
        /// </summary>
        public uint[] RESERVE;

        /// <summary>
        /// 3.25V3 gives 3.25/√3 ≈ 1.876 V, and the mV nominals are returned in volts; for example,
        /// 333mV gives (0.333, "V"). Null, empty or unknown strings give (0, "").
        /// </summary>
        public static (float,string) GetNominalAndUnitFromString(string s) //VALUE,UNIT
        {
            if (string.IsNullOrEmpty(s)) return (0,"");
            

            if (s == U100V) return (100, "V");
            if (s == U230V) return (230, "V");
            if (s == U400V) return (400, "V");
            if (s == U3_25V3) return ((float)(3.25 / Math.Sqrt(3)), "V");
            if (s == I1A) return (1, "A");
            if (s == I5A) return (5, "A");
            if (s == I100mA) return (0.1f, "A");
            if (s == I333mV) return (0.333f, "V");
            if (s == I225mV) return (0.225f, "V");
            if (s == I4V) return (4f, "V");

            return (0, "");
        }

        public H7_Channel()
        {
        }

        /// <summary>
        /// A null ch leaves every field at its default and RESERVE null.
        /// </summary>
        public H7_Channel(H7_Channel ch)
        {
            CopyFrom(ch);
        }

        /// <summary>
        /// Builds text such as "U2 ↺ ✅" from the kind letter, the phase number when it is non-zero,
        /// and the two flags; an untyped word gives "". A kind other than 1 or 2 yields no letter
        /// but still shows the phase. The nominal bits are not shown.
        /// </summary>
        public string GetFomattedType()
        {
            uint u = Type;
            string sType = "";
            uint bF = u & 0xF;
            uint uF = (u & 0xFF00) >> 8;
            bool calibrated = (u & CALIBRATED) != 0;
            bool reverseP = (u & REVERSEPHASE) != 0;
            switch (bF)
            {
                case N_A:
                    return "";
                case U:
                    sType = "U";
                    break;
                case I:
                    sType = "I";
                    break;
            }
            string p = "";
            if (uF == 0)
            {
                p = "";
            }
            else
            {
                p = uF.ToString() ;
            }
            return sType + p + (reverseP ? " ↺" : "") + (calibrated ? " ✅" : "");
        }

        public uint GetChannelType(string sType)
        {
            uint intType = 0;
            uint phase = 0;
            uint t = 0;
            bool calibrated = false;
            bool reversedPhase = false;

            try
            {
                if (string.IsNullOrEmpty(sType)) return 0;

                var str = sType.Split(new char[] { ' ' })[0];
                if (str.Contains("U")) phase = U;
                if (str.Contains("I")) phase = I;

                for (uint i = 0; i < 16; i++)
                {
                    if (str.Contains(i.ToString())) t = i;
                }
                if (sType.Contains("✅")) calibrated = true;
                if (sType.Contains("↺")) reversedPhase = true;
                intType = phase;
                intType |= t << 8;
                if (calibrated) intType |= CALIBRATED;
                if (reversedPhase) intType |= REVERSEPHASE;
                return intType;
            }
            catch (Exception)
            {

                return 0;
            }
        }

        /// <summary>
        /// Decodes bits 16–23 by kind because the codes overlap: code 2 means 230V for U but 5A for
        /// I. Unknown codes or kinds give "".
        /// </summary>
        public static string GetChannelNominalFromType(uint Type)
        {
            int r = ((int)Type & 0xFF0000) >> 16;
            if (r == 0) return "";
            if ((Type & 0xF) == U)
            {
                switch (r)
                {
                    case 1:
                        return U100V;
                    case 2:
                        return U230V;
                    case 3:
                        return U400V;
                    case 4:
                        return U3_25V3;
                }
            }
            if ((Type & 0xF) == I)
            {
                switch (r)
                {
                    case 1:
                        return I1A;
                    case 2:
                        return I5A;
                    case 3:
                        return I100mA;
                    case 4:
                        return I333mV;
                    case 5:
                        return I225mV;
                    case 6:
                        return I4V;
                }
            }
            return "";
        }

        /// <summary>
        /// Both 333 and 0.333 map to 333mV, and both 225 and 0.225 to 225mV; any value without
        /// a nominal throws.
        /// </summary>
        public uint GetChannelNominalFromString(float v)
        {
            String s = "";
            if(v == 100)
            {
                s = H7_Channel.U100V;
            }
            else if (v == 230)
            {
                s = H7_Channel.U230V;
            }
            else if (v == 400)
            {
                s = H7_Channel.U400V;
            }
            else if (v == 1)
            {
                s = H7_Channel.I1A;
            }
            else if (v == 5)
            {
                s = H7_Channel.I5A;
            }
            else if (v == 333)
            {
                s = H7_Channel.I333mV;
            }
            else if (v == 225)
            {
                s = H7_Channel.I225mV;
            }
            else if (v == 0.333f)
            {
                s = H7_Channel.I333mV;
            }
            else if (v == 0.225f)
            {
                s = H7_Channel.I225mV;
            }
            else if (v == 0.1f)
            {
                s = H7_Channel.I100mA;
            }
            else if (v == 4f)
            {
                s = H7_Channel.I4V;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(v));
            }
            return GetChannelNominalFromString(s);
        }

        /// <summary>
        /// Returns the code shifted into bits 16–23; for example, "5A" gives 2 &lt;&lt; 16 =
        /// 0x20000. Unknown strings give 0.
        /// </summary>
        public uint GetChannelNominalFromString(string s)
        {
            if (string.IsNullOrEmpty(s)) return 0;

            uint t = 0;
            switch (s)
            {
                case U100V:
                    t = 1;
                    break;
                case U230V:
                    t = 2;
                    break;
                case U400V:
                    t = 3;
                    break;
                case U3_25V3:
                    t = 4;
                    break;
                case I1A:
                    t = 1;
                    break;
                case I5A:
                    t = 2;
                    break;
                case I100mA:
                    t = 3;
                    break;
                case I333mV:
                    t = 4;
                    break;
                case I225mV:
                    t = 5;
                    break;
                case I4V:
                    t = 6;
                    break;
            }
            return t << 16;
        }

        /// <summary>
        /// The mask 0x40FFFF0F compares kind, phase, nominal and the reversed flag, plus GainId,
        /// but ignores the calibrated bit. A calibrated backup therefore matches a freshly laid-out
        /// channel.
        /// </summary>
        public bool SameType(H7_Channel ch)
        {
            uint m = REVERSEPHASE | 0xFFFF0F;
            return ((Type & m) == (ch.Type & m)) && (GainId == ch.GainId);
        }

        /// <summary>
        /// Compares only kind and phase; nominal, flags and gain are ignored.
        /// </summary>
        public bool isType(uint type,uint phase)
        {
            uint f = 0x0f;
            return ((Type & f) == (type & f)) && ((Type & 0xff00) == (phase << 8));
        }

        public bool isType(uint type,uint phase,uint gainId)
        {
            uint f = 0x0f;
            return ((Type & f) == (type & f)) && ((Type & 0xff00) == (phase << 8)) && (GainId == gainId);
        }

        /// <summary>
        /// Resets to an untyped channel with kADC and k at 1 and all other coefficients at 0; an
        /// existing RESERVE is reused and zeroed.
        /// </summary>
        public void Clear()
        {
            Type = 0;
            GainId = 0;
            kADC = 1.0f;
            k = 1.0f;
            sm = 0.0f;
            CPL = 0.0f;
            CPM = 0.0f;
            CPH = 0.0f;
            CkM = 0.0f;
            ss = 0.0f;
            Fi = 0.0f;
            kFi = 0.0f;
            fGC = 0.0f;
            fFic = 0.0f;
            RelLin = 0.0f;
            PolyId = 0;
            ZeroLim = 0.0f;
            if (RESERVE == null)
            {
                RESERVE = new uint[3];
            }
            for (int i = 0; i < RESERVE.Length; i++)
            {
                RESERVE[i] = 0;
            }
        }

        /// <summary>
        /// A null source is ignored. Type is copied too, so the calibrated and reversed flags
        /// travel with the values. RESERVE is allocated only when this channel has none.
        /// </summary>
        public void CopyFrom(H7_Channel ch)
        {
            if (ch == null) return;

            Type = ch.Type;
            GainId = ch.GainId;
            kADC = ch.kADC;
            k = ch.k;
            sm = ch.sm;
            CPL = ch.CPL;
            CPM = ch.CPM;
            CPH = ch.CPH;
            CkM = ch.CkM;
            ss = ch.ss;
            Fi = ch.Fi;
            kFi = ch.kFi;
            fGC = ch.fGC;
            fFic = ch.fFic;
            RelLin = ch.RelLin;
            ZeroLim = ch.ZeroLim;
            PolyId = ch.PolyId;

            if (RESERVE == null) RESERVE = new uint[ch.RESERVE.Length];
            for (int i = 0; i < ch.RESERVE.Length; i++)
            {
                RESERVE[i] = ch.RESERVE[i];
            }
        }

        /// <summary>
        /// Uses exact float equality, so a coefficient that differs even in its last bit counts as
        /// a difference. RESERVE is walked by this channel's length.
        /// </summary>
        public bool SameValuesAsChannel(H7_Channel ch)
        {
            if (ch == null) return false;
            if (Type != ch.Type) return false;
            if (GainId != ch.GainId) return false;
            if (kADC != ch.kADC) return false;
            if (k != ch.k) return false;
            if (sm != ch.sm) return false;
            if (CPL != ch.CPL) return false;
            if (CPM != ch.CPM) return false;
            if (CPH != ch.CPH) return false;
            if (CkM != ch.CkM) return false;
            if (ss != ch.ss) return false;
            if (Fi != ch.Fi) return false;
            if (kFi != ch.kFi) return false;
            if (fGC != ch.fGC) return false;
            if (fFic != ch.fFic) return false;
            if (RelLin != ch.RelLin) return false;
            if (ZeroLim != ch.ZeroLim) return false;
            for (int i = 0; i < RESERVE.Length; i++)
            {
                if (RESERVE[i] != ch.RESERVE[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// Example: a reversed phase-2 U channel with gain id 0 gives "U2 ↺ x0"; untyped channels
        /// give "".
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(GetFomattedType())) return "";
            return string.Format("{0} x{1}", GetFomattedType(), GainId);
        }

        public uint GetBackColor()
        {
            uint b = Type & 0x0F;
            if (b == 0)
            {
                return 0xffffff;
            }
            uint gainId = GainId;
            if (b == 1)
            {
                if (gainId == 0) return 0xffd7d7;
                if (gainId == 1) return 0xffa6a6;
                if (gainId == 2) return 0xff6d6d;
            }
            if (b == 2)
            {
                if (gainId == 0) return 0xF6F9D4;
                if (gainId == 1) return 0xE8F2A1;
                if (gainId == 2) return 0xD4EA6B;
                if (gainId == 3) return 0xBBE33D;
                if (gainId == 4) return 0xAFD095;
                if (gainId == 5) return 0xA2C82A;
                if (gainId == 6) return 0x8daf21;
                if (gainId == 7) return 0x789911;
            }
            return 0xffffff;
        }
    }
}
