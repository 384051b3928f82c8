/*
 * Builds the MTNc and MTNNc values and a four-slot MTPc array from a device's install
 * configuration. The first constructor picks a rule by the identified device type; the second uses
 * one multiplier set chosen by index. MTP and MTPN hold 2-bit fields that index the mtps table of
 * a probe in Probe.Probes. Where a Multiplier entry exists, its Mul and MulN scale the looked-up
 * values. A missing configuration yields NaN in every value.
 */
using System;

namespace ENVIS.Model;

public class MTNMTP
{
    /// <summary>
    /// Thrown when a multiplier's ProbeType, masked to its low four bits, is not below
    /// Probe.ProbesCnt, so it has no entry in the probe table.
    /// </summary>
    public class UnknownProbeException : Exception
    {
        public UnknownProbeException(int typ) : base($"Unsupported probe type {typ} detected.")
        {
        }
    }

    public float MTNc;

    public float MTNNc;

    /// <summary>
    /// Slots 0 to 2 hold one value per set (often all the same), and slot 3 holds the value derived
    /// from MTPN.
    /// </summary>
    public float[] MTPc = new float[4];

    /// <summary>
    /// Becomes true only in the first constructor's ZPAS_S, ZPAS_Br and SIMON_PLUS branch, and
    /// otherwise stays at its default of false.
    /// </summary>
    public bool isSimonPlus;

    /// <summary>
    /// Copies the third value into all three set slots, and is called only with NaN when
    /// configuration is missing.
    /// </summary>
    private void fill(float MTNc, float MTNNc, float MTPc, float MTPNc)
    {
        this.MTNc = MTNc;
        this.MTNNc = MTNNc;
        this.MTPc = new float[4];
        for (int i = 0; i < 3; i++)
        {
            this.MTPc[i] = MTPc;
        }
        this.MTPc[3] = MTPNc;
    }

    /// <summary>
    /// Allocates a new array instead of writing into the old one, so an array reference taken
    /// earlier keeps its old values.
    /// </summary>
    private void setMTP(float MTP, float MTPN)
    {
        this.MTPc = new float[4];
        for (int i = 0; i < 3; i++)
        {
            this.MTPc[i] = MTP;
        }
        this.MTPc[3] = MTPN;
    }

    public MTNMTP(SmpConfigsDB configs, SmpMeasNameDB measName)
    {
        if (configs == null || configs.installConfig == null || measName.identifyDB == null)
        {
            fill(float.NaN, float.NaN, float.NaN, float.NaN);
            return;
        }
        SmpInstallConfigDB installConfig = configs.installConfig;
        QUADETOR.Lib.CIdentification identification = measName.identifyDB.Identifycation;
        // For these device types MTP packs three 2-bit indexes, one per set, and MTN is decoded
        // rather than copied from MTNc.
        if (identification.isDeviceType(QUADETOR.Lib.EDeviceType.DEVICE_ENVIS_ZPAS_S, QUADETOR.Lib.EDeviceType.DEVICE_ENVIS_ZPAS_Br, QUADETOR.Lib.EDeviceType.DEVICE_SMP_SIMON_PLUS))
        {
            ushort mTP = configs.installConfig.MTP;
            ushort mTPN = configs.installConfig.MTPN;
            isSimonPlus = true;
            // With fewer than three multipliers, the raw table values are used unscaled.
            if (installConfig.Multiplier == null || installConfig.Multiplier.Length < 3)
            {
                for (int i = 0; i < 3; i++)
                {
                    // Set i reads bits 2i and 2i+1, so for mTP = 36 (binary 100100) the indexes
                    // are 0, 1 and 2.
                    MTPc[i] = QUADETOR.Structures.SMP.Probe.Probes[0].mtps[(mTP >> i * 2) & 3];
                }
                // MTPN is not shifted; only its low two bits select the fourth value.
                MTPc[3] = QUADETOR.Structures.SMP.Probe.Probes[0].mtps[mTPN & 3];
            }
            else
            {
                for (int j = 0; j < 3; j++)
                {
                    if (installConfig.Multiplier[j] == null)
                    {
                        MTPc[j] = QUADETOR.Structures.SMP.Probe.Probes[0].mtps[(mTP >> j * 2) & 3];
                        continue;
                    }
                    MTPc[j] = QUADETOR.Structures.SMP.Probe.Probes[0].mtps[(mTP >> j * 2) & 3] * installConfig.Multiplier[j].Mul;
                }
                // The fourth slot is scaled by MulN of the first multiplier, not of a separate
                // entry.
                if (installConfig.Multiplier[0] == null)
                {
                    MTPc[3] = QUADETOR.Structures.SMP.Probe.Probes[0].mtps[mTPN & 3];
                }
                else
                {
                    MTPc[3] = QUADETOR.Structures.SMP.Probe.Probes[0].mtps[mTPN & 3] * installConfig.Multiplier[0].MulN;
                }
            }
            ushort mTN = installConfig.MTN;
            // The value 32767 maps to 1 and 65535 maps to 4. Any other value keeps its low 15
            // bits, so 32770 gives 2.
            if (mTN == 32767)
            {
                MTNc = 1f;
            }
            else if (mTN == 65535)
            {
                MTNc = 4f;
            }
            else
            {
                MTNc = mTN & 0x7FFF;
            }
            MTNNc = 1f;
            return;
        }
        // This device type uses one index from the low two bits of MTP and MTPN for every set, and
        // takes MTNc and MTNNc directly from the configuration.
        if (identification.isDeviceType(QUADETOR.Lib.EDeviceType.DEVICE_PULSAR))
        {
            if (installConfig.Multiplier != null && installConfig.Multiplier.Length != 0 && installConfig.Multiplier[0] != null)
            {
                QUADETOR.Structures.SMP.Multiplier multiplier = installConfig.Multiplier[0];
                int probeIndex = multiplier.ProbeType & 0xF;
                if (probeIndex >= QUADETOR.Structures.SMP.Probe.ProbesCnt)
                {
                    throw new UnknownProbeException(probeIndex);
                }
                float MTP = QUADETOR.Structures.SMP.Probe.Probes[probeIndex].mtps[installConfig.MTP & 3];
                float MTPN = QUADETOR.Structures.SMP.Probe.Probes[probeIndex].mtps[installConfig.MTPN & 3];
                setMTP(MTP * multiplier.Mul, MTPN * multiplier.MulN);
            }
            else
            {
                float MTP2 = QUADETOR.Structures.SMP.Probe.Probes[0].mtps[installConfig.MTP & 3];
                float MTPN2 = QUADETOR.Structures.SMP.Probe.Probes[0].mtps[installConfig.MTPN & 3];
                setMTP(MTP2, MTPN2);
            }
            MTNc = installConfig.MTNc;
            MTNNc = installConfig.MTNNc;
        }
        else if (identification.isDeviceType(QUADETOR.Lib.EDeviceType.DEVICE_ENVIS_ZPAS_SD))
        {
            MTNc = installConfig.MTNc;
            MTNNc = installConfig.MTNNc;
            // With no usable first multiplier, the stored MTPc is multiplied by 10. Otherwise it
            // is multiplied by both ProbeType and Mul.
            if (installConfig.Multiplier == null || installConfig.Multiplier.Length < 1 || installConfig.Multiplier[0] == null)
            {
                setMTP(installConfig.MTPc * 10f, installConfig.MTPNc);
            }
            else
            {
                setMTP(installConfig.MTPc * installConfig.Multiplier[0].ProbeType * installConfig.Multiplier[0].Mul, installConfig.MTPNc * installConfig.Multiplier[0].MulN);
            }
        }
        else
        {
            MTNc = installConfig.MTNc;
            MTNNc = installConfig.MTNNc;
            if (installConfig.Multiplier == null || installConfig.Multiplier.Length < 1 || installConfig.Multiplier[0] == null)
            {
                setMTP(installConfig.MTPc, installConfig.MTPNc);
            }
            else
            {
                setMTP(installConfig.MTPc * installConfig.Multiplier[0].Mul, installConfig.MTPNc * installConfig.Multiplier[0].MulN);
            }
        }
    }

    /// <summary>
    /// Here set selects the multiplier entry and the 2-bit field of MTP and MTPN. If the entry is
    /// missing or out of range, the table of probe 0 is used unscaled.
    /// </summary>
    public MTNMTP(SmpConfigsDB configs, int set)
    {
        if (configs == null || configs.installConfig == null)
        {
            fill(float.NaN, float.NaN, float.NaN, float.NaN);
            return;
        }
        SmpInstallConfigDB installConfig = configs.installConfig;
        if (installConfig.Multiplier != null && installConfig.Multiplier.Length > set && installConfig.Multiplier[set] != null)
        {
            QUADETOR.Structures.SMP.Multiplier multiplier = installConfig.Multiplier[set];
            int probeIndex = multiplier.ProbeType & 0xF;
            if (probeIndex >= QUADETOR.Structures.SMP.Probe.ProbesCnt)
            {
                throw new UnknownProbeException(probeIndex);
            }
            // For set = 2 the shift is 4 bits, so MTP = 48 (binary 110000) gives index 3.
            float MTP = QUADETOR.Structures.SMP.Probe.Probes[probeIndex].mtps[(installConfig.MTP >> set * 2) & 3];
            float MTPN = QUADETOR.Structures.SMP.Probe.Probes[probeIndex].mtps[(installConfig.MTPN >> set * 2) & 3];
            setMTP(MTP * multiplier.Mul, MTPN * multiplier.MulN);
        }
        else
        {
            float MTP2 = QUADETOR.Structures.SMP.Probe.Probes[0].mtps[(installConfig.MTP >> set * 2) & 3];
            float MTPN2 = QUADETOR.Structures.SMP.Probe.Probes[0].mtps[(installConfig.MTPN >> set * 2) & 3];
            setMTP(MTP2, MTPN2);
        }
        MTNc = installConfig.MTNc;
        MTNNc = installConfig.MTNNc;
    }
}
