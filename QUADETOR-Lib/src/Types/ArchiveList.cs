/*
 * Builds an ordered list of archive types for a device, either from its identification or from a
 * 64-bit mask, and answers lookups on that list. The identification constructor picks one branch
 * per device family and appends entries through Add and AddWaveforms, so the order of the calls is
 * the order of the list. GetAll and GetAllnum turn the list back into numbers, and the mask
 * constructor reads the mask GetAllnum makes. ArchiveDescription pairs each type with a display
 * name taken from GlobalTR resources or fixed strings, and maps the type to the matching
 * SmpArchiveTypes value.
 */
using System.Collections.Generic;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using Resources;

namespace QUADETOR.Types
{
    /// <summary>
    /// Every query method scans the public list field in order, so entries added or removed by
    /// callers are seen by Contains, the lookups and the exports.
    /// </summary>
    public class ArchiveList
    {
        /// <summary>
        /// Add never checks for duplicates, so a type can appear twice; Contains and the lookups
        /// return the first match, GetAll keeps both copies, and GetAllnum merges them into one
        /// bit.
        /// </summary>
        public List<ArchiveDescription> list = new List<ArchiveDescription>();

        /// <summary>
        /// Leaves the list empty, so Contains returns false, GetAll returns an empty list and
        /// GetAllnum returns 0.
        /// </summary>
        public ArchiveList()
        {
        }

        /// <summary>
        /// Only the first matching branch of the else-if chain runs, so reordering the checks
        /// changes the result for an id that matches several types. Branches with no Add leave the
        /// list empty. The order of Add calls is the order GetAll returns.
        /// </summary>
        public ArchiveList(CIdentification Id)
        {
            list.Clear();
            // The constructor needs an argument that converts to CIdentificationI, because every
            // Is check calls isDeviceType on that form.
            CIdentificationI id = (CIdentificationI)Id;

            if (Is(id, EDeviceType.DT1_UNIVERSAL))
            {
                Add(EArchiveType.MainArchive);
            }
            else if (Is(id, EDeviceType.DT1_KM_GPRS) || Is(id, EDeviceType.DT1_ES_MODULE))
            {
            }
            else if (Is(id, EDeviceType.DT1_ZPA) || Is(id, EDeviceType.DT1_KWZ))
            {
                Add(EArchiveType.JaltaroArchive);
            }
            else if (Is(id, EDeviceType.DT1_SMC))
            {
                Add(EArchiveType.MainArchive);
                // Checks inside a branch refine the archive set for subtypes of the branch's
                // family.
                if (!Is(id, EDeviceType.DT2_SMC_11_C))
                    Add(EArchiveType.JaltaroArchive);
                Add(EArchiveType.LOG);
            }
            else if (Is(id, EDeviceType.DT2_PA_144))
            {
            }
            else if (Is(id, EDeviceType.DT1_SMC144) || Is(id, EDeviceType.DT1_SMZ133))
            {
                Add(EArchiveType.MainArchive, EArchiveType.JaltaroArchive);
                // Optional archives are appended after the fixed ones, and LOG is always added
                // last in this branch.
                if (Is(id, EDeviceType.DT2_SMP_SMP_PLUS))
                    Add(EArchiveType.PQEvents);
                if (Is(id, EDeviceType.DT5_VLNY))
                    Add(EArchiveType.VLNYArchive);
                if (Is(id, EDeviceType.DT5_HDO))
                    Add(EArchiveType.HDOArchive);
                if (Is(id, EDeviceType.DT5_MM))
                    Add(EArchiveType.HistArchive);
                Add(EArchiveType.LOG);
            }
            else if (Is(id, EDeviceType.DT1_KLASA) || Is(id, EDeviceType.DT1_NOVAR) || Is(id, EDeviceType.DT1_SMM_SML_SMN))
            {
            }
            else if (Is(id, EDeviceType.DT1_SMY_SMZ))
            {
                // This branch adds no LOG entry, unlike most of the SMC and SMP branches.
                Add(EArchiveType.MainArchive, EArchiveType.SProfile, EArchiveType.MProfile, EArchiveType.JaltaroArchive);
            }
            else if (Is(id, EDeviceType.DT1_SMP_SIMON_PQ, EDeviceType.DT1_SMP_BRAVO))
            {
                Add(EArchiveType.MainArchive, EArchiveType.JaltaroArchive, EArchiveType.PmaxArchive,
                    EArchiveType.PQMainArchive, EArchiveType.PQEvents);
                AddWaveforms(id);
                Add(EArchiveType.LOG);
            }
            else if (Is(id, EDeviceType.DT1_SMP_SMPQ))
            {
                // Same as the SIMON_PQ and BRAVO branch except that SProfile and MProfile sit
                // between PmaxArchive and PQMainArchive.
                Add(EArchiveType.MainArchive, EArchiveType.JaltaroArchive, EArchiveType.PmaxArchive,
                    EArchiveType.SProfile, EArchiveType.MProfile, EArchiveType.PQMainArchive, EArchiveType.PQEvents);
                // For example, an id matching VLNY but not HDO ends with PQEvents, VLNYArchive,
                // LOG, and gets no oscillogram or event-trend entry.
                AddWaveforms(id);
                Add(EArchiveType.LOG);
            }
            else if (Is(id, EDeviceType.DT1_SMP_SIMON_PLUS))
            {
                // This branch checks VLNY directly instead of calling AddWaveforms, so it never
                // adds the oscillogram, event-trend or HDO entries.
                Add(EArchiveType.MainArchive, EArchiveType.JaltaroArchive, EArchiveType.PQEvents);
                if (Is(id, EDeviceType.DT5_VLNY))
                    Add(EArchiveType.VLNYArchive);
                Add(EArchiveType.LOG);
            }
            else if (Is(id, EDeviceType.DT2_SMP_SMP_PLUS))
            {
                // Compared with the SMPQ branch this one has no PQMainArchive. An id that also
                // matches SMC144 or SMZ133 never reaches it, because that earlier branch wins.
                Add(EArchiveType.MainArchive, EArchiveType.JaltaroArchive, EArchiveType.PmaxArchive,
                    EArchiveType.SProfile, EArchiveType.MProfile, EArchiveType.PQEvents);
                AddWaveforms(id);
                Add(EArchiveType.LOG);
            }
            else if (Is(id, EDeviceType.DT1_SMP_SMP, EDeviceType.DT1_SMP_SMV))
            {
                // For example, an id that matches SMP_MINUS and HDO but not VLNY gives
                // MainArchive, JaltaroArchive, PmaxArchive, HDOArchive, LOG, because the profile
                // pair is skipped.
                Add(EArchiveType.MainArchive, EArchiveType.JaltaroArchive, EArchiveType.PmaxArchive);
                if (!Is(id, EDeviceType.DT5_SMP_MINUS))
                    Add(EArchiveType.SProfile, EArchiveType.MProfile);
                if (Is(id, EDeviceType.DT5_VLNY))
                    Add(EArchiveType.VLNYArchive);
                if (Is(id, EDeviceType.DT5_HDO))
                    Add(EArchiveType.HDOArchive);
                Add(EArchiveType.LOG);
            }
            else if (Is(id, EDeviceType.DT1_M_NOVAR))
            {
                // Only these two subtypes get archives. Any other id matching this branch gets an
                // empty list.
                if (Is(id, EDeviceType.DT2_M_TL_L, EDeviceType.DT2_M_TL_TL))
                    Add(EArchiveType.MainArchive, EArchiveType.JaltaroArchive, EArchiveType.LOG);
            }
        }

        /// <summary>
        /// Bit a set means the EArchiveType with value a. For example, 0b101 gives types 0 and 2.
        /// This reads the same mask GetAllnum produces.
        /// </summary>
        public ArchiveList(ulong Archives)
        {
            // The entries come out in ascending order of type value, so a round trip through
            // GetAllnum keeps the set of types but loses the order the device constructor built
            // and drops duplicates. A set bit whose value has no named EArchiveType still gets an
            // entry, and GetArchiveName gives it an empty name.
            for (byte a = 0; a < 64; a++)
            {
                if ((Archives & (1ul << a)) != 0)
                    list.Add(new ArchiveDescription((EArchiveType)a));
            }
        }

        private static bool Is(CIdentificationI id, params EDeviceType[] types)
        {
            // Passes the whole params array through in one call, so what a check with several
            // types means is decided by isDeviceType.
            return id.isDeviceType(types);
        }

        private void Add(params EArchiveType[] types)
        {
            // Appends in argument order, which is how multi-type calls fix the relative order of
            // their entries.
            foreach (EArchiveType t in types)
                list.Add(new ArchiveDescription(t));
        }

        /// <summary>
        /// Called only by the three SMP branches that record power-quality waveforms, each time
        /// after PQEvents and before the final LOG.
        /// </summary>
        private void AddWaveforms(CIdentificationI id)
        {
            // When this type matches, VLNYArchive replaces the oscillogram and event-trend pair
            // instead of being added alongside it.
            if (Is(id, EDeviceType.DT5_VLNY))
            {
                Add(EArchiveType.VLNYArchive);
            }
            else
            {
                Add(EArchiveType.PQOscilogram, EArchiveType.PQEventTrendArchive);
            }
            // HDO is checked on its own, so it follows whichever waveform entries were added
            // above.
            if (Is(id, EDeviceType.DT5_HDO))
                Add(EArchiveType.HDOArchive);
        }

        public bool Contains(EArchiveType typ)
        {
            // A linear scan that compares only ArchiveType and ignores ArchiveName.
            foreach (ArchiveDescription d in list)
            {
                if (d.ArchiveType == typ)
                    return true;
            }
            return false;
        }

        public ArchiveDescription GetByName(string Name)
        {
            foreach (ArchiveDescription d in list)
            {
                // The string comparison is ordinal and case-sensitive, and entries built by this
                // class take their names from GetArchiveName, so a caller must pass the same
                // resource text. Searching for an empty string returns the first entry whose type
                // has no named case.
                if (d.ArchiveName == Name)
                    return d;
            }
            // A miss returns an Undefined description, never null, so callers must check
            // ArchiveType rather than test for null.
            return new ArchiveDescription(EArchiveType.Undefined);
        }

        public ArchiveDescription GetByNumber(int Number)
        {
            foreach (ArchiveDescription d in list)
            {
                // Only the low byte is compared, so for example 258 matches the archive type with
                // value 2.
                if ((byte)d.ArchiveType == (byte)Number)
                    return d;
            }
            // The same Undefined fallback as GetByName, so a miss here is also detected by
            // ArchiveType rather than null.
            return new ArchiveDescription(EArchiveType.Undefined);
        }

        public List<int> GetAll()
        {
            List<int> res = new List<int>();
            foreach (ArchiveDescription d in list)
                res.Add((byte)d.ArchiveType);
            return res;
        }

        public ulong GetAllnum()
        {
            // The type value becomes a bit position, so the result reflects only which types are
            // present, not their order or count.
            ulong res = 0;
            // A C# shift of a ulong uses only the low 6 bits of the count, so a type value of 64
            // or more would set bit value % 64.
            foreach (ArchiveDescription d in list)
                res |= 1ul << (byte)d.ArchiveType;
            return res;
        }
    }

    /// <summary>
    /// The name is computed once when the object is built, so assigning ArchiveType later does not
    /// update ArchiveName.
    /// </summary>
    public class ArchiveDescription
    {
        public string ArchiveName;
        public EArchiveType ArchiveType;

        /// <summary>
        /// Leaves ArchiveName null and ArchiveType at the enum value 0.
        /// </summary>
        public ArchiveDescription()
        {
        }

        public ArchiveDescription(EArchiveType ArchiveType)
        {
            this.ArchiveType = ArchiveType;
            ArchiveName = GetArchiveName(ArchiveType);
        }

        public static string GetArchiveName(EArchiveType ArchiveType)
        {
            // Most names come from the GlobalTR resource class, so they follow its current
            // culture, while the later cases return fixed English strings.
            switch (ArchiveType)
            {
                case EArchiveType.MainArchive: return GlobalTR.MainArchive;
                case EArchiveType.SProfile: return GlobalTR.SProfile;
                case EArchiveType.MProfile: return GlobalTR.MProfile;
                case EArchiveType.LOG: return GlobalTR.Log;
                case EArchiveType.PQMainArchive: return GlobalTR.PQMain;
                case EArchiveType.PQEvents: return GlobalTR.VoltageEvents;
                case EArchiveType.JaltaroArchive: return GlobalTR.ElectricityMeter;
                case EArchiveType.PmaxArchive: return GlobalTR.Pmax;
                case EArchiveType.PQOscilogram: return GlobalTR.PQOscillogram;
                case EArchiveType.PQEventTrendArchive: return GlobalTR.PQEventTrend;
                case EArchiveType.HDOArchive: return GlobalTR.RCS;
                case EArchiveType.VLNYArchive: return GlobalTR.GeneralOscillograms;
                case EArchiveType.MMArchive: return "Modbus Archive";
                case EArchiveType.HistArchive: return "Histogram";
                case EArchiveType.UNBArchive: return "V-dip";
                case EArchiveType.ELOGArchive: return "Event Log";
                case EArchiveType.TrendArchive: return "Trend";
                case EArchiveType.AvgArchive: return "Avg";
                case EArchiveType.GOTArchive: return "GOT";
                case EArchiveType.CashArchive: return "CASH";
                case EArchiveType.EDArchive: return "ED";
                case EArchiveType.WEEKArchive: return "WEEK";
                case EArchiveType.MMCArchive: return "MMC";
                case EArchiveType.MSDArchive: return "MSD";
                case EArchiveType.H2M: return "H2M";
                case EArchiveType.LB: return "Local Bus";
                case EArchiveType.LB2: return "Local Bus2";
                case EArchiveType.Undefined: return GlobalTR.Undefined;
                // A type with no case here gets an empty name.
                default: return "";
            }
        }

        public static SmpArchiveTypes ToSmpArchiveTypes(EArchiveType ArchiveType)
        {
            // GOTArchive, CashArchive, EDArchive, WEEKArchive, MMCArchive and MSDArchive have
            // names above but no case here, so they fall through to the default below.
            switch (ArchiveType)
            {
                case EArchiveType.MainArchive: return SmpArchiveTypes.ARCH_MAIN;
                case EArchiveType.SProfile: return SmpArchiveTypes.ARCH_SPROFILE;
                case EArchiveType.MProfile: return SmpArchiveTypes.ARCH_MPROFILE;
                case EArchiveType.LOG: return SmpArchiveTypes.ARCH_LOG;
                case EArchiveType.PQMainArchive: return SmpArchiveTypes.ARCH_PQMAIN;
                case EArchiveType.PQEvents: return SmpArchiveTypes.ARCH_PQEVENTS;
                case EArchiveType.JaltaroArchive: return SmpArchiveTypes.ARCH_JALTARO;
                case EArchiveType.PmaxArchive: return SmpArchiveTypes.ARCH_PMAX;
                case EArchiveType.PQOscilogram: return SmpArchiveTypes.ARCH_PQEVENTWAVE;
                case EArchiveType.PQEventTrendArchive: return SmpArchiveTypes.ARCH_PQEVENTTREND;
                case EArchiveType.HDOArchive: return SmpArchiveTypes.ARCH_HDO;
                case EArchiveType.VLNYArchive: return SmpArchiveTypes.ARCH_RAWWAVE;
                case EArchiveType.MMArchive: return SmpArchiveTypes.ARCH_MM;
                case EArchiveType.HistArchive: return SmpArchiveTypes.ARCH_HISTOGRAM;
                case EArchiveType.UNBArchive: return SmpArchiveTypes.ARCH_UNBALANCE;
                case EArchiveType.ELOGArchive: return SmpArchiveTypes.ARCH_ELOG;
                case EArchiveType.TrendArchive: return SmpArchiveTypes.ARCH_TREND;
                case EArchiveType.AvgArchive: return SmpArchiveTypes.ARCH_AVG;
                case EArchiveType.H2M: return SmpArchiveTypes.ARCH_H2M;
                case EArchiveType.LB: return SmpArchiveTypes.ARCH_LB;
                case EArchiveType.LB2: return SmpArchiveTypes.ARCH_LB2;
                // Any type not listed, including Undefined, maps to ARCH_MAIN.
                default: return SmpArchiveTypes.ARCH_MAIN;
            }
        }
    }
}
