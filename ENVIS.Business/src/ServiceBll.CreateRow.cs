/*
 * Converts downloaded or live meter values into UniArchiveBase rows of a caller-given type, built
 * through a constructor that takes the Session. CreateRowEMI walks the four sub-entries of one
 * meter in an ActData list and writes per-phase, three-phase and single readings from arrays
 * shared in a UniversalConfigs. It names each property by joining the entry's FN and PN strings
 * with fixed suffixes. CreateRow instead maps items through the cat dictionary of UniPropDesc,
 * packing arrays into byte fields and scalars into "_C" properties. Every row is stamped with the
 * current UTC time, and members that no step reaches keep what the constructor left.
 */
using System;
using System.Collections.Generic;
using ENVIS.DAL;
using System.IO.Compression;
using System.Windows.Forms;
using System.ServiceProcess;
using ENVIS.Model;
using System.Net.Http;
using System.DirectoryServices.AccountManagement;
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using DevExpress.Xpo.DB;
using QUADETOR.Types;
using QUADETOR.Types.MM;
using System.Reflection;
using static System.Windows.Forms.LinkLabel;
using System.Runtime.ConstrainedExecution;
using System.Security.Cryptography;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        /// <summary>
        /// Builds one archive row of type t for meter index MMi; only the S archive type fills the
        /// "Act" block and only AP fills the "El" block, so other types return a row with just Time
        /// set.
        /// </summary>
        public UniArchiveBase CreateRowEMI(Type t, UniversalConfigs data, UniversalConfigs max, UniversalConfigs min, Dictionary<string, UniversalConfigs.InfoDataDownload> dict, Session s, Dictionary<string, UniPropDesc> cat, ActData emi_act, int MMi, EArchiveType at, bool Avg, bool Max, bool Min, ref SmpIdentify ident)
        {
            UniArchiveBase archRow;
            ActData.EMI_F emi;

            // t must have a constructor taking a Session and derive from UniArchiveBase, or
            // archRow is null and the first assignment throws.
            archRow = Activator.CreateInstance(t, new object[] { s }) as UniArchiveBase;
            // Row time is the moment of conversion in UTC, not a timestamp taken from the meter
            // data.
            archRow.Time = DateTime.Now.ToUniversalTime();
            List<UniversalConfigs.InfoData> liD;

            liD = data.lInfoData;

            // di is the sub-entry index in both loops and conf is reassigned for the second block,
            // so neither carries state from the first section into the second.
            int di;
            int conf;

            // GetConfIC returns -1 when the block is absent, which skips the whole section.
            conf = data.GetConfIC("Act");
            if ((conf != -1) && (at == EArchiveType.S))
            {
                // The FF array acts as the guard for the whole block: it must exist and its length
                // must equal the number of entries in emi_act.list.
                byte[] ind2 = data.GetValue<byte[]>(conf, "FF");

                // The flag array must hold one entry per configured device and MMi must be a valid
                // index, otherwise the block is skipped rather than indexed out of range.
                if ((ind2 != null) && (ind2.Length == emi_act.list.Count) && (MMi < emi_act.list.Count))
                {
                    // Without separate max/min sets the averages stand in for them, so all three
                    // columns receive the same value.
                    if (max == null) max = data;
                    if (min == null) min = data;

                    // Angles arrive in radians; for example 1.5708 rad * 57.2958 gives about 90
                    // degrees.
                    float RadToDeg = (float)(180.0 / Math.PI);

                    // Each average array is fetched once. Every enabled entry then indexes into
                    // these shared arrays at its own spf offset, so entries never get arrays of
                    // their own.
                    float[] Ia = data.GetValue<float[]>(conf, "I");
                    float[] Ifh = data.GetValue<float[]>(conf, "Ifh");
                    float[] Ifi = data.GetValue<float[]>(conf, "Ifi");
                    float[] Ino = data.GetValue<float[]>(conf, "Idc");
                    float[] ap = data.GetValue<float[]>(conf, "P");
                    float[] ar = data.GetValue<float[]>(conf, "Q");
                    float[] av = data.GetValue<float[]>(conf, "S");
                    float[] apf = data.GetValue<float[]>(conf, "PF");
                    float[] ad = data.GetValue<float[]>(conf, "D");
                    float[] thdi = data.GetValue<float[]>(conf, "THDi");

                    // When max or min was replaced by data just above, these reads return the same
                    // values as the average reads.
                    float[] Imax = max.GetValue<float[]>(conf, "I");
                    float[] Ifhmax = max.GetValue<float[]>(conf, "Ifh");
                    float[] Ifimax = max.GetValue<float[]>(conf, "Ifi");
                    float[] Inomax = max.GetValue<float[]>(conf, "Idc");
                    float[] apmax = max.GetValue<float[]>(conf, "P");
                    float[] armax = max.GetValue<float[]>(conf, "Q");
                    float[] avmax = max.GetValue<float[]>(conf, "S");
                    float[] apfmax = max.GetValue<float[]>(conf, "PF");
                    float[] admax = max.GetValue<float[]>(conf, "D");
                    float[] thdimax = max.GetValue<float[]>(conf, "THDi");

                    float[] Imin = min.GetValue<float[]>(conf, "I");
                    float[] Ifhmin = min.GetValue<float[]>(conf, "Ifh");
                    float[] Ifimin = min.GetValue<float[]>(conf, "Ifi");
                    float[] Inomin = min.GetValue<float[]>(conf, "Idc");
                    float[] apmin = min.GetValue<float[]>(conf, "P");
                    float[] armin = min.GetValue<float[]>(conf, "Q");
                    float[] avmin = min.GetValue<float[]>(conf, "S");
                    float[] apfmin = min.GetValue<float[]>(conf, "PF");
                    float[] admin = min.GetValue<float[]>(conf, "D");
                    float[] thdimin = min.GetValue<float[]>(conf, "THDi");

                    // ipnn counts through the first cntFI FN prefixes in the repeated-scalar
                    // loops, so cntFI must not exceed the length of FN.
                    int ipnn;

                    // Each configured device has four sub-entries; disabled ones leave their
                    // fields unset.
                    for (di = 0; di < 4; di++)
                    {
                        // MMi picks the meter in emi_act.list and di the sub-entry, so that
                        // meter's emi array must hold at least four entries. For example MMi = 1,
                        // di = 3 reads emi_act.list[1].emi[3].
                        emi = emi_act.list[MMi].emi[di];

                        if (emi.Enabled)
                        {
                            // spf is the first index of this entry in the shared per-phase arrays:
                            // spf, spf+1 and spf+2 are the three phases and spf+3 is the
                            // three-phase total.
                            int spf = emi.di;
                            // IecNN is read only to form the index of the fourth current further
                            // down.
                            int IecNN = emi.din;
                            // ident is overwritten by each enabled entry, so the caller receives
                            // the last one processed.
                            ident = emi.ident;

                            // Voltages are scalar keys U1, U2 and U3 read from conf by name, not
                            // through spf. Every enabled entry whose emi.bP flag is set writes the
                            // same value under its own prefix; for example prefix "A/" and PN "1"
                            // give the name "A/U_avg_U1".
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "U_avg_U" + emi.PN[0], data.GetValue<float>(conf, "U1", float.NaN), max.GetValue<float>(conf, "U1", float.NaN), min.GetValue<float>(conf, "U1", float.NaN), Avg, Max, Min);
                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "U_avg_U" + emi.PN[1], data.GetValue<float>(conf, "U2", float.NaN), max.GetValue<float>(conf, "U2", float.NaN), min.GetValue<float>(conf, "U2", float.NaN), Avg, Max, Min);
                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "U_avg_U" + emi.PN[2], data.GetValue<float>(conf, "U3", float.NaN), max.GetValue<float>(conf, "U3", float.NaN), min.GetValue<float>(conf, "U3", float.NaN), Avg, Max, Min);

                            // Line-to-line voltages are written only for three-phase entries, each
                            // under the prefix of its first phase.
                            if (emi.b3) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "U_avg_U12", data.GetValue<float>(conf, "U12", float.NaN), max.GetValue<float>(conf, "U12", float.NaN), min.GetValue<float>(conf, "U12", float.NaN), Avg, Max, Min);
                            if (emi.b3) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "U_avg_U23", data.GetValue<float>(conf, "U23", float.NaN), max.GetValue<float>(conf, "U23", float.NaN), min.GetValue<float>(conf, "U23", float.NaN), Avg, Max, Min);
                            if (emi.b3) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "U_avg_U31", data.GetValue<float>(conf, "U31", float.NaN), max.GetValue<float>(conf, "U31", float.NaN), min.GetValue<float>(conf, "U31", float.NaN), Avg, Max, Min);

                            // Currents come from the shared arrays at spf, spf + 1 and spf + 2.
                            // For example spf = 4 reads Ia[4], Ia[5] and Ia[6], together with the
                            // matching Imax and Imin elements.
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "I_avg_I" + emi.PN[0], Ia[spf], Imax[spf], Imin[spf], Avg, Max, Min);
                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "I_avg_I" + emi.PN[1], Ia[spf + 1], Imax[spf + 1], Imin[spf + 1], Avg, Max, Min);
                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "I_avg_I" + emi.PN[2], Ia[spf + 2], Imax[spf + 2], Imin[spf + 2], Avg, Max, Min);
                            // The fourth current is taken at IecNN + di, an offset independent of
                            // spf.
                            if (emi.AddIn) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "I_avg_I4", Ia[IecNN + di], Imax[IecNN + di], Imin[IecNN + di], Avg, Max, Min);

                            // Three-phase totals sit one past the phases, so with spf = 4 the
                            // total is ap[7]. P, Q, S, PF and D all follow this layout.
                            if (emi.b3) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "P_avg_3P", ap[spf + 3], apmax[spf + 3], apmin[spf + 3], Avg, Max, Min);
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "P_avg_P" + emi.PN[0], ap[spf], apmax[spf], apmin[spf], Avg, Max, Min);
                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "P_avg_P" + emi.PN[1], ap[spf + 1], apmax[spf + 1], apmin[spf + 1], Avg, Max, Min);
                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "P_avg_P" + emi.PN[2], ap[spf + 2], apmax[spf + 2], apmin[spf + 2], Avg, Max, Min);

                            if (emi.b3) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "Q_avg_3Q", ar[spf + 3], armax[spf + 3], armin[spf + 3], Avg, Max, Min);
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "Q_avg_Q" + emi.PN[0], ar[spf], armax[spf], armin[spf], Avg, Max, Min);
                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "Q_avg_Q" + emi.PN[1], ar[spf + 1], armax[spf + 1], armin[spf + 1], Avg, Max, Min);
                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "Q_avg_Q" + emi.PN[2], ar[spf + 2], armax[spf + 2], armin[spf + 2], Avg, Max, Min);

                            if (emi.b3) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "S_avg_3S", av[spf + 3], avmax[spf + 3], avmin[spf + 3], Avg, Max, Min);
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "S_avg_S" + emi.PN[0], av[spf], avmax[spf], avmin[spf], Avg, Max, Min);
                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "S_avg_S" + emi.PN[1], av[spf + 1], avmax[spf + 1], avmin[spf + 1], Avg, Max, Min);
                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "S_avg_S" + emi.PN[2], av[spf + 2], avmax[spf + 2], avmin[spf + 2], Avg, Max, Min);

                            // Power-factor names carry no "_avg" segment, unlike the neighbouring
                            // P, Q, S and D names, so they address differently named properties.
                            if (emi.b3) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "PF_3PF", apf[spf + 3], apfmax[spf + 3], apfmin[spf + 3], Avg, Max, Min);
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "PF_PF" + emi.PN[0], apf[spf], apfmax[spf], apfmin[spf], Avg, Max, Min);
                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "PF_PF" + emi.PN[1], apf[spf + 1], apfmax[spf + 1], apfmin[spf + 1], Avg, Max, Min);
                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "PF_PF" + emi.PN[2], apf[spf + 2], apfmax[spf + 2], apfmin[spf + 2], Avg, Max, Min);

                            if (emi.b3) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "D_avg_3D", ad[spf + 3], admax[spf + 3], admin[spf + 3], Avg, Max, Min);
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "D_avg_D" + emi.PN[0], ad[spf], admax[spf], admin[spf], Avg, Max, Min);
                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "D_avg_D" + emi.PN[1], ad[spf + 1], admax[spf + 1], admin[spf + 1], Avg, Max, Min);
                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "D_avg_D" + emi.PN[2], ad[spf + 2], admax[spf + 2], admin[spf + 2], Avg, Max, Min);

                            // Frequency is one value per meter, repeated under each of the first
                            // cntFI prefixes.
                            for (ipnn = 0; ipnn < emi.cntFI; ipnn++)
                            {
                                // F is written under the f10s name and F200 under the plain f
                                // name. Both are scalar keys, identical for every entry.
                                SetValueToGetGroupSgNamePn(archRow, t, emi.FN[ipnn] + "f_avg_f10s", data.GetValue<float>(conf, "F", float.NaN), max.GetValue<float>(conf, "F", float.NaN), min.GetValue<float>(conf, "F", float.NaN), Avg, Max, Min);
                                SetValueToGetGroupSgNamePn(archRow, t, emi.FN[ipnn] + "f_avg_f", data.GetValue<float>(conf, "F200", float.NaN), max.GetValue<float>(conf, "F200", float.NaN), min.GetValue<float>(conf, "F200", float.NaN), Avg, Max, Min);
                            }

                            // The DC voltage source key is built from the same PN value as the
                            // output name. For example a PN of "1" reads the key "Uavg1" and
                            // writes "U_avg_U1dc" under the prefix.
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "DC/U_avg_U" + emi.PN[0] + "dc", data.GetValue<float>(conf, "Uavg" + emi.PN[0], float.NaN), max.GetValue<float>(conf, "Uavg" + emi.PN[0], float.NaN), min.GetValue<float>(conf, "Uavg" + emi.PN[0], float.NaN), Avg, Max, Min);
                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "DC/U_avg_U" + emi.PN[1] + "dc", data.GetValue<float>(conf, "Uavg" + emi.PN[1], float.NaN), max.GetValue<float>(conf, "Uavg" + emi.PN[1], float.NaN), min.GetValue<float>(conf, "Uavg" + emi.PN[1], float.NaN), Avg, Max, Min);
                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "DC/U_avg_U" + emi.PN[2] + "dc", data.GetValue<float>(conf, "Uavg" + emi.PN[2], float.NaN), max.GetValue<float>(conf, "Uavg" + emi.PN[2], float.NaN), min.GetValue<float>(conf, "Uavg" + emi.PN[2], float.NaN), Avg, Max, Min);

                            // The DC current array may be absent; only this array is null-checked,
                            // so a missing I, P, Q or similar array throws.
                            if (Ino != null)
                            {
                                if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "DC/I_avg_I" + emi.PN[0] + "dc", Ino[spf], Inomax[spf], Inomin[spf], Avg, Max, Min);
                                if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "DC/I_avg_I" + emi.PN[1] + "dc", Ino[spf + 1], Inomax[spf + 1], Inomin[spf + 1], Avg, Max, Min);
                                if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "DC/I_avg_I" + emi.PN[2] + "dc", Ino[spf + 2], Inomax[spf + 2], Inomin[spf + 2], Avg, Max, Min);
                            }

                            // The source key uses lower-case "THDu" plus the PN value, while the
                            // written name uses "THDU".
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "Harmonics/THDU_avg_THDU" + emi.PN[0], data.GetValue<float>(conf, "THDu" + emi.PN[0], float.NaN), max.GetValue<float>(conf, "THDu" + emi.PN[0], float.NaN), min.GetValue<float>(conf, "THDu" + emi.PN[0], float.NaN), Avg, Max, Min);
                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "Harmonics/THDU_avg_THDU" + emi.PN[1], data.GetValue<float>(conf, "THDu" + emi.PN[1], float.NaN), max.GetValue<float>(conf, "THDu" + emi.PN[1], float.NaN), min.GetValue<float>(conf, "THDu" + emi.PN[1], float.NaN), Avg, Max, Min);
                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "Harmonics/THDU_avg_THDU" + emi.PN[2], data.GetValue<float>(conf, "THDu" + emi.PN[2], float.NaN), max.GetValue<float>(conf, "THDu" + emi.PN[2], float.NaN), min.GetValue<float>(conf, "THDu" + emi.PN[2], float.NaN), Avg, Max, Min);

                            // Fundamental values and their angles are stored as single values,
                            // with no max/min.
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "Harmonics/Ufh_U_" + emi.PN[0] + "fh", data.GetValue<float>(conf, "Ufh" + emi.PN[0], float.NaN));
                            // If GetValue yields the float.NaN default, multiplying by RadToDeg
                            // still gives NaN, so the conversion never turns an absent angle into
                            // a number.
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "Harmonics/Ufh_φU_" + emi.PN[0] + "fh", data.GetValue<float>(conf, "FiU" + emi.PN[0], float.NaN) * RadToDeg);

                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "Harmonics/Ufh_U_" + emi.PN[1] + "fh", data.GetValue<float>(conf, "Ufh" + emi.PN[1], float.NaN));
                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "Harmonics/Ufh_φU_" + emi.PN[1] + "fh", data.GetValue<float>(conf, "FiU" + emi.PN[1], float.NaN) * RadToDeg);

                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "Harmonics/Ufh_U_" + emi.PN[2] + "fh", data.GetValue<float>(conf, "Ufh" + emi.PN[2], float.NaN));
                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "Harmonics/Ufh_φU_" + emi.PN[2] + "fh", data.GetValue<float>(conf, "FiU" + emi.PN[2], float.NaN) * RadToDeg);

                            // Phase order, like frequency, is one scalar written under each of the
                            // first cntFI prefixes, with no max or min.
                            for (ipnn = 0; ipnn < emi.cntFI; ipnn++)
                                SetValueToGetGroupSgNamePn(archRow, t, emi.FN[ipnn] + "Harmonics/Ufh_Phase Order", data.GetValue<float>(conf, "PHO", float.NaN));

                            // Current THD uses the spf layout of the shared THDi arrays, unlike
                            // voltage THD, which is read per named key.
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "Harmonics/THDI_avg_THDI" + emi.PN[0], thdi[spf], thdimax[spf], thdimin[spf], Avg, Max, Min);
                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "Harmonics/THDI_avg_THDI" + emi.PN[1], thdi[spf + 1], thdimax[spf + 1], thdimin[spf + 1], Avg, Max, Min);
                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "Harmonics/THDI_avg_THDI" + emi.PN[2], thdi[spf + 2], thdimax[spf + 2], thdimin[spf + 2], Avg, Max, Min);

                            // Fundamental current magnitude and angle are single values from the
                            // Ifh and Ifi arrays. Only the angle goes through RadToDeg; for
                            // example Ifi of 0.5236 rad becomes about 30 degrees.
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "Harmonics/Ifh_I_" + emi.PN[0] + "fh", Ifh[spf]);
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "Harmonics/Ifh_φI_" + emi.PN[0] + "fh", Ifi[spf] * RadToDeg);

                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "Harmonics/Ifh_I_" + emi.PN[1] + "fh", Ifh[spf + 1]);
                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "Harmonics/Ifh_φI_" + emi.PN[1] + "fh", Ifi[spf + 1] * RadToDeg);

                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "Harmonics/Ifh_I_" + emi.PN[2] + "fh", Ifh[spf + 2]);
                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "Harmonics/Ifh_φI_" + emi.PN[2] + "fh", Ifi[spf + 2] * RadToDeg);

                            // Voltage unbalance UnbU is again one scalar repeated under each of
                            // the first cntFI prefixes.
                            for (ipnn = 0; ipnn < emi.cntFI; ipnn++)
                                SetValueToGetGroupSgNamePn(archRow, t, emi.FN[ipnn] + "Symmetrical Components_Unba", data.GetValue<float>(conf, "UnbU", float.NaN));
                        }
                    }
                }
            }

            // conf is reassigned for the energy block. Because at is compared with S above and
            // with AP here, a single call fills at most one of the two blocks.
            conf = data.GetConfIC("El");
            if ((conf != -1) && (at == EArchiveType.AP))
            {
                // Same size and index guard as the "Act" block, applied to the energy flags.
                byte[] ind3 = data.GetValue<byte[]>(conf, "EFF");

                if ((ind3 != null) && (ind3.Length == emi_act.list.Count) && (MMi < emi_act.list.Count))
                {
                    // The six energy arrays are read once for all entries. This block writes
                    // single values only, so max, min and the Avg, Max and Min flags play no part
                    // here.
                    float[] p1 = data.GetValue<float[]>(conf, "EPi");
                    float[] n1 = data.GetValue<float[]>(conf, "EPe");
                    float[] p2 = data.GetValue<float[]>(conf, "ELi");
                    float[] n2 = data.GetValue<float[]>(conf, "ELe");
                    float[] p3 = data.GetValue<float[]>(conf, "ECi");
                    float[] n3 = data.GetValue<float[]>(conf, "ECe");


                    for (di = 0; di < 4; di++)
                    {
                        emi = emi_act.list[MMi].emi[di];
                        if (emi.Enabled)
                        {
                            // i_el uses the same layout as spf: i_el to i_el + 2 are the phases
                            // and i_el + 3 is the total. For example i_el = 8 takes the
                            // three-phase values from index 11.
                            int i_el = emi.di;

                            // As in the first block, ident ends as the last enabled entry's value,
                            // and it keeps whatever the caller passed in when no entry is enabled.
                            ident = emi.ident;

                            // Slashes become underscores for the three-phase energy names, while
                            // the per-phase names below keep the raw prefix.
                            string sDev = emi.FN[0].Replace('/', '_');

                            // Three-phase names are sDev followed directly by the code, so a
                            // prefix "A/" yields "A_3EP+".
                            if (emi.b3)
                                SetValueToGetGroupSgNamePn(archRow, t, sDev + "3EP+", p1[i_el + 3]);
                            if (emi.b3)
                                SetValueToGetGroupSgNamePn(archRow, t, sDev + "3EP-", n1[i_el + 3]);
                            // Inductive and capacitive reactive energy each store the sum of the
                            // import and export counters; for example 3.0 + 1.5 is written as 4.5.
                            if (emi.b3)
                                SetValueToGetGroupSgNamePn(archRow, t, sDev + "3EQL", p2[i_el + 3] + n2[i_el + 3]);
                            if (emi.b3)
                                SetValueToGetGroupSgNamePn(archRow, t, sDev + "3EQC", p3[i_el + 3] + n3[i_el + 3]);

                            // Per-phase names keep the raw FN prefix and repeat the PN value
                            // twice. With prefix "A/" and PN "1" the name is "A/Phase 1_EP1+".
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "Phase " + emi.PN[0] + "_EP" + emi.PN[0] + "+", p1[i_el + 0]);
                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "Phase " + emi.PN[1] + "_EP" + emi.PN[1] + "+", p1[i_el + 1]);
                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "Phase " + emi.PN[2] + "_EP" + emi.PN[2] + "+", p1[i_el + 2]);

                            // The n1 array fills the matching "-" names from the same indices the
                            // "+" names used.
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "Phase " + emi.PN[0] + "_EP" + emi.PN[0] + "-", n1[i_el + 0]);
                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "Phase " + emi.PN[1] + "_EP" + emi.PN[1] + "-", n1[i_el + 1]);
                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "Phase " + emi.PN[2] + "_EP" + emi.PN[2] + "-", n1[i_el + 2]);

                            // Per-phase reactive energy is summed like the totals, element by
                            // element at the same index in both arrays.
                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "Phase " + emi.PN[0] + "_EQL" + emi.PN[0], p2[i_el + 0] + n2[i_el + 0]);
                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "Phase " + emi.PN[1] + "_EQL" + emi.PN[1], p2[i_el + 1] + n2[i_el + 1]);
                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "Phase " + emi.PN[2] + "_EQL" + emi.PN[2], p2[i_el + 2] + n2[i_el + 2]);

                            if (emi.bP[0]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[0] + "Phase " + emi.PN[0] + "_EQC" + emi.PN[0], p3[i_el + 0] + n3[i_el + 0]);
                            if (emi.bP[1]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[1] + "Phase " + emi.PN[1] + "_EQC" + emi.PN[1], p3[i_el + 1] + n3[i_el + 1]);
                            if (emi.bP[2]) SetValueToGetGroupSgNamePn(archRow, t, emi.FN[2] + "Phase " + emi.PN[2] + "_EQC" + emi.PN[2], p3[i_el + 2] + n3[i_el + 2]);
                        }
                    }
                }
            }

            // Whatever the archive type, the returned row has Time set. Fields that no block
            // reached keep the values the constructor of t gave them.
            return archRow;
        }

        /// <summary>
        /// With dict supplied the row is filled from downloaded items; with dict null it is filled
        /// from a live dump in data, and data must then hold at least four config entries.
        /// </summary>
        public UniArchiveBase CreateRow(Type t, UniversalConfigs data, Dictionary<string, UniversalConfigs.InfoDataDownload> dict, Session s, Dictionary<string, UniPropDesc> cat)
        {
            PropertyDescEx PD;
            UniPropDesc up;
            UniArchiveBase archRow;
            FieldInfo FI;

            // A non-null dict selects the download path, which returns inside the branch and never
            // reads data. A null dict falls through to the live-dump path, which reads only data
            // and never touches dict.
            if (dict != null)
            {
                // Construction follows the same Session-constructor requirement as CreateRowEMI,
                // and the row is stamped with the current UTC time rather than a time from the
                // items.
                archRow = Activator.CreateInstance(t, new object[] { s }) as UniArchiveBase;
                archRow.Time = DateTime.Now.ToUniversalTime();

                // Each key is looked up in cat. The resulting UniPropDesc supplies the type, name,
                // unit, group and length that decide how the value is stored.
                foreach (KeyValuePair<string, UniversalConfigs.InfoDataDownload> a in dict)
                {
                    // Driver-type items and names missing from cat are ignored.
                    if ((a.Value.Atype != UniversalConfigs.InfoDataDownload.EActType.ME_Driver) && (cat.TryGetValue(a.Key, out up)))
                    {
                        // Float arrays are packed as 4 bytes per selected index into a byte field
                        // named PropName; for example 3 indices give 12 bytes.
                        if (up.Type == typeof(float[]))
                        {
                            int ind;
                            float[] temp1 = a.Value.d.val as float[];
                            // For example ind = {0, 2, 5} over a four-element source writes
                            // temp1[0], temp1[2] and then 0 for index 5, 12 bytes in all.
                            int l = a.Value.ind.Length;
                            ByteArray ba1 = new ByteArray(l * 4);

                            for (int i = 0; i < l; i++)
                            {
                                ind = a.Value.ind[i];
                                // Indices past the end of the source are written as 0 so the
                                // packed length always equals ind.Length * 4.
                                if (ind < temp1.Length)
                                    ba1.append_float(temp1[ind]);
                                else
                                    ba1.append_float(0f);
                            }

                            // Array values go into a public field found by reflection; if no such
                            // field exists, nothing is written.
                            FI = t.GetField(up.PropName);
                            if (FI != null)
                                FI.SetValue(archRow, ba1.bytes);
                        }
                        else if ((up.Type == typeof(uint[])) || (up.Type == typeof(int[])))
                        {
                            // Both int[] and uint[] descriptors take the value through an int[]
                            // cast and pack each element with append_s32.
                            int[] temp1 = a.Value.d.val as int[];
                            int l1 = temp1.Length;
                            // Output length comes from up.len, not from the data: a longer source
                            // is cut off and a shorter one is padded with zeros.
                            int l = up.len;
                            // For example up.len = 4 with source {7, 9} writes 7, 9, 0, 0, which
                            // is 16 bytes, while up.len = 1 keeps only 7.
                            ByteArray ba1 = new ByteArray(l * 4);
                            for (int i = 0; (i <l); i++)
                            {
                                if (i >= l1)
                                    ba1.append_s32(0);
                                else
                                    ba1.append_s32(temp1[i]);
                            }
                            FI = t.GetField(up.PropName);
                            if (FI != null)
                                FI.SetValue(archRow, ba1.bytes);
                        }
                        else
                        {
                            // Scalars are written through a property named PropName plus the "_C"
                            // suffix.
                            PD = PropertyDescEx.GetByName2(up.PropName + "_C", t);
                            if (PD != null)
                            {
                                // The raw value reaches the property unchanged unless the
                                // fundamental-harmonic angle rule below applies.
                                object temp = a.Value.d.val;
                                // Only fundamental-harmonic angles in degrees are converted; other
                                // angle values keep the units they arrived in.
                                if ((up.Unit == "°") && (temp is float) && (up.Group == "Fund.Harmonic"))
                                    temp = (float)temp * (float)(180.0 / Math.PI);

                                bool b = PD.SetValue(archRow, temp);
                            }
                        }
                    }
                }
                return archRow;
            }

            // живий дамп
            List<UniversalConfigs.InfoData> liD = data.lInfoConfig[2].lDataInfo;

            // The live path reads scalars from config entry 2 of data. Unlike the download path,
            // it applies no Atype filter and no index selection.
            archRow = Activator.CreateInstance(t, new object[] { s }) as UniArchiveBase;
            archRow.Time = DateTime.Now.ToUniversalTime();

            foreach (UniversalConfigs.InfoData a in liD)
            {
                // Items are matched to cat by their own name, and names cat lacks are skipped.
                if (cat.TryGetValue(a.name, out up))
                {
                    PD = PropertyDescEx.GetByName2(up.PropName + "_C", t);
                    if (PD != null)
                    {
                        object temp = a.val;
                        // This is the same angle rule as the download path: a float of 0.5236 rad
                        // in a "Fund.Harmonic" group with unit "°" is stored as about 30.0.
                        if ((up.Unit == "°") && (temp is float) && (up.Group == "Fund.Harmonic"))
                            temp = (float)temp * (float)(180.0 / Math.PI);

                        bool b = PD.SetValue(archRow, temp);
                    }
                }
            }

            // Config entry 3 supplies the arrays. Items here that are not float[] are ignored even
            // when cat knows their name.
            liD = data.lInfoConfig[3].lDataInfo;

                foreach (UniversalConfigs.InfoData a in liD)
                {
                    // Only float arrays are packed, at full length with no index selection.
                    if ((cat.TryGetValue(a.name, out up)) && (a.val is float[]))
                    {
                        float[] temp = a.val as float[];
                        // The whole array is packed whatever up.len says; for example 10 floats
                        // give 40 bytes.
                        int l = temp.Length;
                        ByteArray ba = new ByteArray(l * 4);
                        for (int i = 0; i < l; i++)
                        {
                            ba.append_float(temp[i]);
                        }
                        // As in the download path, the bytes go to a public field named PropName,
                        // and a type without that field keeps its default.
                        FI = t.GetField(up.PropName);
                        if (FI != null)
                            FI.SetValue(archRow, ba.bytes);
                    }
                }
            // The row goes back with Time set and only the members matched through cat filled.
            return archRow;
        }
    }
}
