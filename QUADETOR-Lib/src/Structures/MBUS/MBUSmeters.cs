/*
 * Converts a received M-Bus byte block into SMP-style structures: a fresh MBUSdecoder parses the
 * block, and only when its medium is 2 does the class go on to build an identification, a notebook
 * label and, for makers other than QUADETOR, an SmpJaltaroActData snapshot filled from the decoded
 * energy records. Results are kept in public fields that are set only by fromByteArray, which runs
 * either directly or through the ByteArray constructor. Conversion goes one way only, because
 * toByteArray throws.
 */
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using System.Collections.Generic;

namespace QUADETOR.Structures.MBUS
{
    public class MBUSmeters : QuadetorStructure
    {
        /// <summary>
        /// Its identification code depends on whether Manufacturer is "QUADETOR"; DeviceNo is set
        /// only for other makers and only when a fabrication-number record exists.
        /// </summary>
        public SmpIdentify ident;
        public SmpNotebook notebookSMP;

        /// <summary>
        /// Null after decoding when the medium is not 2 or the maker is QUADETOR.
        /// </summary>
        public SmpJaltaroActData JaltaroData;


        /// <summary>
        /// Replaced on every fromByteArray call, even when the block turns out not to be medium 2.
        /// </summary>
        public MBUSdecoder decodedData;

        public string name = "";

        public MBUSmeters()
        { }
        /// <summary>
        /// Decodes at once, so the fields are ready when construction returns.
        /// </summary>
        public MBUSmeters(ByteArray ba)
        { fromByteArray(ba); }

        /// <summary>
        /// The device only sends this block; it is never written back.
        /// </summary>
        public override ByteArray toByteArray()
        {
            throw new System.NotSupportedException("Read-only device block.");
        }

        public override void fromByteArray(ByteArray ba)
        {
            // Only decodedData is reset here; ident, notebookSMP and JaltaroData from an earlier
            // call stay as they were if this block stops at the medium check.
            decodedData = new MBUSdecoder();

            decodedData.TryDecodeJaltaroData(ba);

            if (decodedData.medium != 2) return; // Not Jaltaro data

            ident = new SmpIdentify();
            if (decodedData.Manufacturer == "QUADETOR")
            {
                ident.Identifycation = new CIdentification(0x3001, 1);
            }
            else
            {
                ident.Identifycation = new CIdentification(0x1003, 1);
            }

            // The label fields are written over a fresh 64-byte notebook, for example "QUADETOR
            // ADR:5 SADR:" followed by the secondary address.
            notebookSMP = new SmpNotebook(new ByteArray(64));
            notebookSMP.measName = decodedData.Manufacturer + " ADR:" + decodedData.PrimaryAddres.ToString() +
                " SADR:" + decodedData.SecondaryAddres.ToString();
            notebookSMP.objekt = "Electricity Meters";

            // For the maker's own meters, only identity and label are built and JaltaroData stays
            // null; energy totals are filled only for other makers' meters.
            if (decodedData.Manufacturer == "QUADETOR") return;

            {
                JaltaroData = new SmpJaltaroActData();
                JaltaroData.MTN = 1;
                JaltaroData.MTP = 1;
                JaltaroData.MTNN = 1;
                JaltaroData.MTPN = 1;

                JaltaroData.I = new uint[3];
                JaltaroData.E = new uint[3];
                JaltaroData.L = new uint[3];
                JaltaroData.C = new uint[3];


                JaltaroData.IT = new uint[3];
                JaltaroData.ET = new uint[3];
                JaltaroData.LT = new uint[3];
                JaltaroData.CT = new uint[3];

                JaltaroData.LM_I = new uint[3];
                JaltaroData.LM_E = new uint[3];
                JaltaroData.LM_L = new uint[3];
                JaltaroData.LM_C = new uint[3];

                JaltaroData.LM_IT = new uint[3];
                JaltaroData.LM_ET = new uint[3];
                JaltaroData.LM_LT = new uint[3];
                JaltaroData.LM_CT = new uint[3];

                // Four rows of three entries, each starting at 0 with
                // QUADETORTime.QuadetorInvalidTime; nothing below writes to them.
                JaltaroData.PavgMax = new FloatMaxValueTime[4][];

                for (int i = 0; i < 4; i++)
                    JaltaroData.PavgMax[i] = new FloatMaxValueTime[3];

                for (int i = 0; i < 4; i++)
                {
                    for(int ii=0; ii<3; ii++)
                        JaltaroData.PavgMax[i][ii] = new FloatMaxValueTime(0, QUADETORTime.QuadetorInvalidTime);
                }

                // Every slot is pre-filled with 0xFFFFFFFF, so any slot that no energy record
                // reaches keeps that value.
                for (int i = 0; i < 3; i++)
                {
                    JaltaroData.I[i] = 0xFFFFFFFF;
                    JaltaroData.E[i] = 0xFFFFFFFF;
                    JaltaroData.L[i] = 0xFFFFFFFF;
                    JaltaroData.C[i] = 0xFFFFFFFF;

                    JaltaroData.IT[i] = 0xFFFFFFFF;
                    JaltaroData.ET[i] = 0xFFFFFFFF;
                    JaltaroData.LT[i] = 0xFFFFFFFF;
                    JaltaroData.CT[i] = 0xFFFFFFFF;

                    JaltaroData.LM_I[i] = 0xFFFFFFFF;
                    JaltaroData.LM_E[i] = 0xFFFFFFFF;
                    JaltaroData.LM_L[i] = 0xFFFFFFFF;
                    JaltaroData.LM_C[i] = 0xFFFFFFFF;

                    JaltaroData.LM_IT[i] = 0xFFFFFFFF;
                    JaltaroData.LM_ET[i] = 0xFFFFFFFF;
                    JaltaroData.LM_LT[i] = 0xFFFFFFFF;
                    JaltaroData.LM_CT[i] = 0xFFFFFFFF;
                }

                List<MBUSdecoder.VDB> vdb1 = decodedData.Contain(MBUSdecoder.VDB.EContainedData.FabricationNo);
                // The first matching record supplies the number; with no match, DeviceNo is left
                // unset.
                if (vdb1.Count > 0) ident.DeviceNo = (uint)vdb1[0].containedDataValueI;

                List<MBUSdecoder.VDB> vdb = decodedData.Contain(MBUSdecoder.VDB.EContainedData.Energy);

                bool tariffpresent = false;
                bool Phasepresent = false;

                // Both flags are computed over all records before any value is stored, so a single
                // record with a nonzero phase or tariff changes how every record is mapped.
                foreach (var v in vdb)
                {
                    if (v.containedDataValueTUS.phase != 0) Phasepresent = true;
                    if (v.containedDataValueTUS.tariff != 0) tariffpresent = true;
                }

                foreach (var v in vdb)
                {
                    // A tariff or phase above 3 indexes past a three-slot array; the exception is
                    // swallowed and that record is skipped, as is any other record that throws.
                    try
                    {
                        if (!Phasepresent && !tariffpresent)
                        {
                            if (v.containedDataValueTUS.storageNumber == 0)
                            {
                                if (v.containedDataValueTUS.deviceUnit == 0)
                                    JaltaroData.I[0] = (uint)v.containedDataValueTUS.value;
                                else
                                    JaltaroData.E[0] = (uint)v.containedDataValueTUS.value;
                            }

                        }
                        else
                        {
                            if (tariffpresent)
                            {

                                // Tariff values go only to records with phase 0, e.g. tariff 2
                                // with deviceUnit 1 writes ET[1].
                                if (v.containedDataValueTUS.storageNumber == 0)
                                {
                                    if (v.containedDataValueTUS.deviceUnit == 0)
                                    {
                                        if (v.containedDataValueTUS.tariff > 0 && v.containedDataValueTUS.phase == 0)
                                            JaltaroData.IT[v.containedDataValueTUS.tariff - 1] = (uint)v.containedDataValueTUS.value;
                                    }
                                    else
                                    {
                                        if (v.containedDataValueTUS.tariff > 0 && v.containedDataValueTUS.phase == 0)
                                            JaltaroData.ET[v.containedDataValueTUS.tariff - 1] = (uint)v.containedDataValueTUS.value;
                                    }
                                }

                            }

                            // Runs independently of the tariff branch, so a record with tariff 1
                            // and phase 2 skips IT/ET but still fills I[1] or E[1]; a record with
                            // tariff 0 and phase 0 writes nothing once either flag is set.
                            if (Phasepresent)
                            {
                                if (v.containedDataValueTUS.storageNumber == 0)
                                {
                                    if (v.containedDataValueTUS.deviceUnit == 0)
                                    {
                                        if (v.containedDataValueTUS.phase > 0)
                                            JaltaroData.I[v.containedDataValueTUS.phase - 1] = (uint)v.containedDataValueTUS.value;
                                    }
                                    else
                                    {
                                        if (v.containedDataValueTUS.phase > 0)
                                            JaltaroData.E[v.containedDataValueTUS.phase - 1] = (uint)v.containedDataValueTUS.value;
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
            }

        }

    }
}
