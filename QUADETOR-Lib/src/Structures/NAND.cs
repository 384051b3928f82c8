/*
 * Reads the NAND node's counters and per-archive record and flash data from a universal
 * configuration, then builds a configuration summary from them. FromUNI looks up the node's ic
 * once and uses it as the key for every value it reads. GetSummary creates a fresh NAND, fills it
 * through FromUNI, and lists the counters under the general category and each distinct archive
 * number under its own category. GetSummary returns a SummaryRow, or null after logging an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUADETOR.Types;
using log4net;

namespace QUADETOR.Structures
{
    /// <summary>
    /// Struktura pro uchování konfigurace a stavového číselníku nodu NAND
    /// </summary>
    public class NAND
    {
        /// <summary>Počet ošizených bloků</summary>
        public int BadBlock;

        /// <summary>Počet načtení, které nepotřebovaly korekci</summary>
        public int ECC_OK;

        /// <summary>Počet opravených dat v RAM</summary>
        public int ECC_1b_D;

        /// <summary>Počet opravených položek na Flash</summary>
        public int ECC_1b_E;

        /// <summary>Počet neopravitelných chyb</summary>
        public int ECC_ERR;

        /// <summary>invalid code</summary>
        public int ic;

        /// <summary>Základní informace o archivech</summary>
        public Archive[] archiv;

        /// <summary>Načtení archivů z univerzální konfigurace
        /// (využito v nodu 8_21 Set a 8_21 Get)</summary>
        /// <param name="uni">Univerzální konfigurace</param>
        public void FromUNI(UniversalConfigs uni)
        {
            // The empty catch swallows every exception, so a failure partway through keeps the
            // fields read so far and leaves the rest at their previous values.
            try
            {
                // The ic of the "NAND" configuration is the key for every later lookup, and it is
                // kept in ic so that GetSummary can pass it on to the SummaryRow.
                int sign = uni.GetConfIC("NAND");
                this.ic = sign;
                BadBlock = uni.GetValue<int>(sign, "BadBlock", 0);
                ECC_OK = uni.GetValue<int>(sign, "ECC_OK", 0);
                ECC_1b_D = uni.GetValue<int>(sign, "ECC_1b_D", 0);
                ECC_1b_E = uni.GetValue<int>(sign, "ECC_1b_E", 0);
                ECC_ERR = uni.GetValue<int>(sign, "ECC_ERR", 0);
                // ARCH_CNT sets how many AI/AF key groups are read; with 0 the loop below does
                // nothing.
                int ARCH_CNT = uni.GetValue<int>(sign, "ARCH_CNT", 0);
                // An array left from an earlier call is reused as it is, so its length, not
                // ARCH_CNT, becomes the archiv.Length that GetSummary iterates over.
                if (archiv == null)
                {
                    archiv = new Archive[ARCH_CNT];
                }

                // Keys are built from a prefix, the archive index and a suffix, so for i = 2 the
                // type comes from "AI2_AT" and the flash start from "AF2_FS".
                for (int i = 0; i < ARCH_CNT; i++)
                {
                    // Existing Archive objects are kept and overwritten field by field; only empty
                    // slots get a new instance.
                    if (archiv[i] == null)
                        archiv[i] = new Archive();
                    Archive arc = archiv[i];
                    arc.Info.ArchType = uni.GetValue<int>(sign, "AI" + i + "_AT", 0);
                    arc.Info.ArchNumber = uni.GetValue<int>(sign, "AI" + i + "_AN", 0);
                    arc.Info.Enabled = uni.GetValue<int>(sign, "AI" + i + "_E", 0);
                    arc.Info.Cycled = uni.GetValue<int>(sign, "AI" + i + "_CE", 0);
                    arc.Info.CurRec = uni.GetValue<int>(sign, "AI" + i + "_CR", 0);
                    arc.Info.MaxRec = uni.GetValue<int>(sign, "AI" + i + "_MR", 0);
                    arc.Info.Id = uni.GetValue<int>(sign, "AI" + i + "_ID", 0);
                    arc.Info.ecc = uni.GetValue<int>(sign, "AI" + i + "_ECC", 0);
                    arc.Info.Len = uni.GetValue<int>(sign, "AI" + i + "_LEN", 0);
                    arc.Info.Repaired = uni.GetValue<int>(sign, "AI" + i + "_REP", 0);
                    arc.Flash.Cycled = uni.GetValue<int>(sign, "AF" + i + "_C", 0);
                    arc.Flash.CurentI = uni.GetValue<int>(sign, "AF" + i + "_CI", 0);
                    arc.Flash.FirstI = uni.GetValue<int>(sign, "AF" + i + "_FI", 0);
                    arc.Flash.LastI = uni.GetValue<int>(sign, "AF" + i + "_LI", 0);
                    arc.Flash.FlashEnd = uni.GetValue<int>(sign, "AF" + i + "_FE", 0);
                    arc.Flash.FlashStart = uni.GetValue<int>(sign, "AF" + i + "_FS", 0);
                    // Both times are stored as millisecond counts and converted to DateTime by
                    // QUADETORTime.milisecondsToTime.
                    arc.Flash.TF = QUADETORTime.milisecondsToTime(uni.GetValue<ulong>(sign, "AF" + i + "_TF", 0));
                    arc.Flash.TL = QUADETORTime.milisecondsToTime(uni.GetValue<ulong>(sign, "AF" + i + "_TL", 0));
                    // If the converted first time is later than the last time, the two are
                    // swapped, so TF is never later than TL afterwards.
                    if (arc.Flash.TF > arc.Flash.TL)
                    {
                        DateTime p = arc.Flash.TF;
                        arc.Flash.TF = arc.Flash.TL;
                        arc.Flash.TL = p;
                    }
                }
            } catch (Exception) { }
        }

        /// <summary>
        /// Used only by GetSummary to log the exception that makes it return null.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(typeof(NAND));

        /// <summary>
        /// Vytvoření summary pro konfiguraci NAND
        /// </summary>
        /// <param name="uni">Univerzální konfigurace načtená z MR1153</param>
        /// <returns>Obsah summary z konfigurace nodu NAND i archivů</returns>
        public static ConfigSummaryString.SummaryRow GetSummary(UniversalConfigs uni)
        {
            try
            {
                // Because the instance is new, archiv starts as null, and FromUNI sizes it from
                // ARCH_CNT.
                NAND NAND = new NAND();
                NAND.FromUNI(uni);
                List<ConfigSummaryString.SummaryItem> S = new List<ConfigSummaryString.SummaryItem>();
                int ic = NAND.ic;
                // TXT stays empty for every row except the two time rows, which pass "s" instead.
                string category = Resources.GlobalTR.General;
                string TXT = "";
                ConfigSummaryString.Add("BadBlock", S, NAND.BadBlock, "BadBlock", category, TXT);
                ConfigSummaryString.Add("ECC_1b_D", S, NAND.ECC_1b_D, "ECC_1b_D", category, TXT);
                ConfigSummaryString.Add("ECC_1b_E", S, NAND.ECC_1b_E, "ECC_1b_E", category, TXT);
                ConfigSummaryString.Add("ECC_ERR", S, NAND.ECC_ERR, "ECC_ERR", category, TXT);
                ConfigSummaryString.Add("ECC_OK", S, NAND.ECC_OK, "ECC_OK", category, TXT);

                // If FromUNI failed before it created archiv, the null array throws here, and the
                // catch below turns that into a null result.
                int arch_count = NAND.archiv.Length;
                int ArchNum;
                string i;
                // Holds the archive numbers already summarized, so only the first archive with a
                // given ArchNumber produces rows; archives numbered 3, 5, 3 give two groups.
                List<int> done = new List<int>();
                for (int n = 0; n < arch_count; n++)
                {
                    ArchNum = NAND.archiv[n].Info.ArchNumber;
                    if (!done.Contains(ArchNum))
                    {
                        done.Add(ArchNum);
                        // Appending the archive number keeps item keys unique across groups, for
                        // example "Enabled5" and "Enabled3".
                        i = ArchNum.ToString();
                        // The group's category name comes from casting the archive number to
                        // EArchiveType.
                        category = ArchiveDescription.GetArchiveName((EArchiveType)ArchNum);
                        // group by ArchNumber - i
                        ConfigSummaryString.Add("ArchNumber" + i, S, NAND.archiv[n].Info.ArchNumber, "ArchNumber", category, TXT);
                        ConfigSummaryString.Add("ArchType" + i, S, NAND.archiv[n].Info.ArchType, "ArchType", category, TXT);
                        // Enabled and Cycled are stored as ints and shown as booleans, so any
                        // nonzero value counts as true.
                        ConfigSummaryString.Add("Enabled" + i, S, (NAND.archiv[n].Info.Enabled != 0), Resources.GlobalTR.Enabled, category, TXT);
                        ConfigSummaryString.Add("Cycled" + i, S, (NAND.archiv[n].Info.Cycled != 0), "Cycled", category, TXT);
                        ConfigSummaryString.Add("Ecc" + i, S, (NAND.archiv[n].Info.ecc), "Ecc", category, TXT);
                        ConfigSummaryString.Add("Length" + i, S, (NAND.archiv[n].Info.Len), Resources.GlobalTR.Length, category, TXT);
                        ConfigSummaryString.Add("Repaired" + i, S, (NAND.archiv[n].Info.Repaired), "Repaired", category, TXT);
                        ConfigSummaryString.Add("CurrentI" + i, S, (NAND.archiv[n].Flash.CurentI), "CurrentI", category, TXT);
                        ConfigSummaryString.Add("FirstI" + i, S, (NAND.archiv[n].Flash.FirstI), "FirstI", category, TXT);
                        ConfigSummaryString.Add("LastI" + i, S, (NAND.archiv[n].Flash.LastI), "LastI", category, TXT);
                        ConfigSummaryString.Add("MaxRec" + i, S, (NAND.archiv[n].Info.MaxRec), "MaxRec", category, TXT);
                        ConfigSummaryString.Add("FlashStart" + i, S, (NAND.archiv[n].Flash.FlashStart), "FlashStart", category, TXT);
                        ConfigSummaryString.Add("FlashEnd" + i, S, (NAND.archiv[n].Flash.FlashEnd), "FlashEnd", category, TXT);
                        ConfigSummaryString.Add("TimeFirst" + i, S, (NAND.archiv[n].Flash.TF), "TimeFirst", category, "s");
                        ConfigSummaryString.Add("TimeLast" + i, S, (NAND.archiv[n].Flash.TL), "TimeLast", category, "s");
                    }
                }

                // The row carries the ic that FromUNI read from the configuration.
                return new ConfigSummaryString.SummaryRow(Resources.GlobalTR.Archive, S, NAND.ic);
            }
            catch (Exception exc)
            {
                log.Error(exc);
            }
            // This point is reached only after an exception has been logged.
            return null;
        }
    }
}
