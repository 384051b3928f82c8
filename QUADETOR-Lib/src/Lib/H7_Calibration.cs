using System;
using System.Collections.Generic;
using System.Linq;

namespace QUADETOR.Lib
{
    public class H7_Calibration
    {
        /// <summary>
        /// Layout request: each gain id in Ugains and Igains yields one channel per phase, doubled
        /// when the matching reverse-order flag is set. The kADC, fGC, fFic, RelLin and ZeroLim
        /// arrays are indexed by gain position and are optional; a null or too-short array leaves
        /// the value that H7_Channel.Clear set.
        /// </summary>
        public class ChannelInit
        {
            public int chCnt;
            public uint Uphases;
            public string Unominal;
            public uint[] Ugains;
            public bool UreverseOrder;
            public uint Iphases;
            public string Inominal;
            public uint[] Igains;
            public bool IreverseOrder;
            public bool KeepSameChannels;
            public float[] UkADC;
            public float[] IkADC;
            public float[] UfGC;
            public float[] IfGC;
            public float[] UfFic;
            public float[] IfFic;
            public float[] URelLin;
            public float[] IRelLin;
            public float[] UZeroLim;
            public float[] IZeroLim;

            /// <summary>
            /// The gain arrays are stored by reference; all coefficient arrays start as null.
            /// </summary>
            public ChannelInit(int chCnt, uint Uphases, string Unominal, uint[] Uranges, bool UreverseOrder, uint Iphases, string Inominal, uint[] Iranges, bool IreverseOrder, bool KeepSameChannels)
            {
                this.chCnt = chCnt;
                this.Uphases = Uphases;
                this.Unominal = Unominal;
                Ugains = Uranges;
                this.UreverseOrder = UreverseOrder;
                this.Iphases = Iphases;
                this.Inominal = Inominal;
                Igains = Iranges;
                this.IreverseOrder = IreverseOrder;
                this.KeepSameChannels = KeepSameChannels;
            }
        }

        /// <summary>
        /// Returns early, with zmena false, when chList is null. Device checks run in order and the
        /// first full branch that matches returns, so a device matching several types is configured
        /// by the earliest one. The 230V and 400V checks do not return; they only change the
        /// voltage nominal that later branches use.
        /// </summary>
        public static void H7_Calibration_Channels_Init(Info info)
        {
            info.zmena = false;
            if(info.chList == null) return;

            var ChannelInit = new ChannelInit(info.chCnt, 3, "230V", new uint[1], false, 3, "5A", new uint[1], false, false);

            // The layout is read when this runs, so call it only after ChannelInit is fully set.
            Action<ChannelInit> fPrichystat = (g) =>
            {
                info.zmena = InitChannelsTypes(info.chList, g);
            };

            // Steps and config are cleared before any branch adds to them, so repeated calls do
            // not accumulate steps.
            info.plan.config.Clear();
            info.plan.steps.Clear();           

            if (info.ci.isDeviceType(EDeviceType.DT2_M_DEV_230))
            {
                ChannelInit.Unominal = H7_Channel.U230V;
            }

            if (info.ci.isDeviceType(EDeviceType.DT2_M_DEV_400))
            {
                ChannelInit.Unominal = H7_Channel.U400V;
            }

            if (info.ci.isDeviceType(EDeviceType.DT1_SMY133G3))
            {
                ChannelInit.Ugains = new uint[1] { 0 };

                ChannelInit.UkADC = new float[1] { 1 };
                ChannelInit.URelLin = new float[1] { 2 };
                ChannelInit.UZeroLim = new float[1] { 0.001f };
                ChannelInit.UreverseOrder = true;

                ChannelInit.Igains = new uint[] { 0, 1, 2 };

                ChannelInit.IkADC = new float[] { 1, 6.8f, 36.2f };
                ChannelInit.IRelLin = new float[] { 1.2f, 1.2f, 1.2f };
                ChannelInit.IZeroLim = new float[] { 0.001f, 0.001f, 0.001f };

                fPrichystat(ChannelInit);
                return;
            }

            if (info.ci.isDeviceType(EDeviceType.DT1_SMY134G3))
            {
                ChannelInit.Ugains = new uint[1] { 0 };

                ChannelInit.UreverseOrder = true;

                ChannelInit.Iphases = 4;
                ChannelInit.Igains = new uint[] { 0, 1, 2 };
                
                fPrichystat(ChannelInit);
                return;
            }

            // Sets the four-phase U layout and its plan steps first; the current-input variant
            // below completes it. If neither variant matches, execution continues into the later
            // device checks with these settings and steps already in place.
            if (info.ci.isDeviceType(EDeviceType.DT1_SMC134G4))
            {
                ChannelInit.Uphases = 4;
                ChannelInit.Ugains = new uint[1] { 0 };
                
                ChannelInit.UkADC = new float[1] { 0.000143320820f };
                ChannelInit.URelLin = new float[1] { 2.125f };
                ChannelInit.UZeroLim = new float[1] { 0.001f };

                ChannelInit.UfGC = new float[1] { 0.00014565217f };

                // HU is only stored on info for the caller; InitChannelsTypes does not read it.
                info.HU = new float[5];
                info.HU[0] = 0.9999995f;
                info.HU[1] = 0.00003470122f;
                info.HU[2] = 0.00000493122675f;
                info.HU[3] = -0.000000004351396f;
                info.HU[4] = 0.000000000036363777f;

                info.plan.config.cType = (byte)5;

                // AddI later merges into this U step; it skips the Un step added next.
                info.plan.AddU(0, 3, new float[] { 600, 8, 30 });
                info.plan.AddUn(0, new float[] { 230, 8 });

                // This variant lays out 4 U + 4 I = 8 channels. fPrichystat runs before the plan
                // config is set, which has no effect on the result because InitChannelsTypes does
                // not touch the plan.
                if (info.ci.isDeviceType(EDeviceType.DT2_M_IN_X5A))
                {
                    ChannelInit.Iphases = 4;
                    ChannelInit.Igains = new uint[1] { 1 };

                    ChannelInit.IkADC = new float[1] { -0.0000029661867f };
                    ChannelInit.Inominal = H7_Channel.I5A;
                    ChannelInit.IRelLin = new float[1] { 3.4f };
                    ChannelInit.IZeroLim = new float[1] { 0.00015f };

                    ChannelInit.IfGC = new float[1] { 0.00004000938f };

                    info.HI = new float[5];
                    info.HI[0] = 0.99999726f;
                    info.HI[1] = -0.000126942280f; 
                    info.HI[2] = 9.871344E-06f; 
                    info.HI[3] = -7.35607E-08f; 
                    info.HI[4] = 3.3910844E-10f;

                    fPrichystat(ChannelInit);

                    info.plan.config.MTP = 1;
                    info.plan.config.MTP_N = 1;
                    info.plan.AddI(1, 4, 3, new float[] { 5, 0.05f, 0.49f });
                    return;
                }

                // Same layout as the 5A variant, but with gain id 0 and the 333mV nominal, so Type
                // bits 16–23 carry code 4 instead of 2.
                if (info.ci.isDeviceType(EDeviceType.DT2_M_IN_333mV))
                {
                    ChannelInit.Iphases = 4;
                    ChannelInit.Igains = new uint[1] { 0 };

                    ChannelInit.IkADC = new float[1] { 0.000000876273774f };
                    ChannelInit.Inominal = H7_Channel.I333mV;
                    ChannelInit.IRelLin = new float[1] { 5.105105f };
                    ChannelInit.IZeroLim = new float[1] { 0.00015f };

                    ChannelInit.IfGC = new float[1] { 0.00004000938f };

                    info.HI = new float[5];

                    //333mV
                    info.HI[0] = 0.999999f; 
                    info.HI[1] = 5.518861E-05f; 
                    info.HI[2] = 2.3083308E-05f; 
                    info.HI[3] = -3.0253258E-08f; 
                    info.HI[4] = 5.6615646E-11f;                   

                    fPrichystat(ChannelInit);

                    info.plan.config.MTP = 5;
                    info.plan.config.MTP_N = 5;
                    info.plan.AddI(1, 4, 3, new float[] { 5, 0.05f, 0.49f });
                    return;
                }
            }

            if (info.ci.isDeviceType(EDeviceType.DT1_SMV133G4))
            {
                ChannelInit.Uphases = 3;
                ChannelInit.Ugains = new uint[1] { 0 };

                ChannelInit.UkADC = new float[1] { 0.000107829350f };
                ChannelInit.URelLin = new float[1] { 1.55f };
                ChannelInit.UZeroLim = new float[1] { 0.001f };

                ChannelInit.UfGC = new float[1] { 0.00014565217f };

                info.HU = new float[5];
                info.HU[0] = 1;
                info.HU[1] = 0;
                info.HU[2] = 0;
                info.HU[3] = 0;
                info.HU[4] = 0;

                info.plan.config.cType = 2;

                info.plan.AddU(0, 3, new float[] { 230, 8, 30 });

                ChannelInit.Iphases = 3;
                ChannelInit.Igains = new uint[1] { 1 };

                ChannelInit.IkADC = new float[1] { -0.0000029661867f };
                ChannelInit.Inominal = H7_Channel.I5A;
                ChannelInit.IRelLin = new float[1] { 3.4f };
                ChannelInit.IZeroLim = new float[1] { 0.00015f };

                ChannelInit.IfGC = new float[1] { 0.00004000938f };

                info.HI = new float[5];
                info.HI[0] = 1;
                info.HI[1] = 0;
                info.HI[2] = 0;
                info.HI[3] = 0;
                info.HI[4] = 0;

                fPrichystat(ChannelInit);

                info.plan.config.MTP = 5;
                info.plan.config.MTPs = 5;
                info.plan.AddI(1, 3, 3, new float[] { 5, 0.05f, 0.49f });
                return;
            }

            if (info.ci.isDeviceType(EDeviceType.DT2_EMU3G4, EDeviceType.DT2_EMS3G4, EDeviceType.DT2_EMA3G4))
            {
                ChannelInit.Uphases = 4;
                ChannelInit.Ugains = new uint[1] { 0 };
                
                ChannelInit.UkADC = new float[1] { 0.000148f };
                ChannelInit.URelLin = new float[1] { 2.175f };
                ChannelInit.UZeroLim = new float[1] { 0.001f };

                ChannelInit.UfGC = new float[1] { 0.00017826087f };

                info.HU = new float[5];
                info.HU[0] = 1;
                info.HU[1] = 0.000015347061f;
                info.HU[2] = 0.0000096883690f;
                info.HU[3] = -0.0000000083393480f;
                info.HU[4] = 0.000000000032364040f;

                info.plan.config.cType = (byte)5;

                info.plan.AddU(0, 3, new float[] { 600, 8, 30 });
                info.plan.AddUn(0, new float[] { 230, 8 });

                ChannelInit.Iphases = 0;
                info.zmena = InitChannelsTypes(info.chList, ChannelInit);
                return;
            }

        }

        /// <summary>
        /// Expects chCnt to be at least the number of channels the layout assigns; list entries
        /// beyond the layout stay cleared with Type 0.
        /// </summary>
        public static bool InitChannelsTypes(List<H7_Channel> chList, ChannelInit ChannelInit)
        {
            bool zmena = false;
            var Zaloha = new List<H7_Channel>();

            // Returns the first backup with the same type bits and gain id (see SameType). With
            // KeepSameChannels false it always returns null, so nothing is restored and the final
            // check reports a change whenever any channel is typed.
            Func<H7_Channel, H7_Channel> SameChannelFromZaloha = (H7_Channel ch) =>
            {
                if(!ChannelInit.KeepSameChannels) return null;
                foreach (var item in Zaloha)
                {
                    if (item.SameType(ch)) return item;
                }
                return null;
            };

            // Resizing alone counts as a change; for example, a 10-entry list with chCnt 15 gets 5
            // new channels and zmena becomes true.
            if (chList.Count < ChannelInit.chCnt)
            {
                for (int i = chList.Count; i < ChannelInit.chCnt; i++)
                {
                    chList.Add(new H7_Channel());
                }
                zmena = true;
            }
            else if (chList.Count > ChannelInit.chCnt)
            {
                chList.RemoveRange(ChannelInit.chCnt, chList.Count - ChannelInit.chCnt);
                zmena = true;
            }

            // Backups are separate copies, so the Clear that follows does not affect them; untyped
            // channels are not backed up.
            foreach (var ch in chList)
            {
                if (ch.Type != 0) Zaloha.Add(new H7_Channel(ch));
                ch.Clear();
            }

            var cc = 0;
            for (uint ugain = 0; ugain < ChannelInit.Ugains.Length; ugain++)
            {
                for (uint phase = 0; phase < ChannelInit.Uphases; phase++)
                {
                    H7_Channel ch = chList[cc];
                    cc++;

                    // Example: phase index 1 with 230V gives 1 | 2 << 8 | 2 << 16 = 0x00020201.
                    ch.Type = (1 | ((phase + 1) << 8));
                    ch.Type |= ch.GetChannelNominalFromString(ChannelInit.Unominal);

                    ch.GainId = ChannelInit.Ugains[ugain];

                    if (ChannelInit.UkADC != null && ChannelInit.UkADC.Length > ugain)
                    {
                        ch.kADC = ChannelInit.UkADC[ugain];
                    }
                    if (ChannelInit.UfGC != null && ChannelInit.UfGC.Length > ugain)
                    {
                        ch.fGC = ChannelInit.UfGC[ugain];
                    }
                    if (ChannelInit.UfFic != null && ChannelInit.UfFic.Length > ugain)
                    {
                        ch.fFic = ChannelInit.UfFic[ugain];
                    }
                    if (ChannelInit.URelLin != null && ChannelInit.URelLin.Length > ugain)
                    {
                        ch.RelLin = ChannelInit.URelLin[ugain];
                    }
                    if (ChannelInit.UZeroLim != null && ChannelInit.UZeroLim.Length > ugain)
                    {
                        ch.ZeroLim = ChannelInit.UZeroLim[ugain];
                    }
                    // A matching backup overwrites every field set above, including kADC and the
                    // calibrated bit, so restored values take precedence over ChannelInit's.
                    ch.CopyFrom(SameChannelFromZaloha(ch));
                }

                // Reversed copies follow right after the forward set of the same gain. With one
                // gain and 3 phases, entries 0–2 are forward and entries 3–5 carry 0x40000000.
                if (ChannelInit.UreverseOrder)
                {
                    for (uint phase = 0; phase < ChannelInit.Uphases; phase++)
                    {
                        H7_Channel ch = chList[cc];
                        cc++;

                        ch.Type = (1 | ((phase + 1) << 8) | 0x40000000);
                        ch.Type |= ch.GetChannelNominalFromString(ChannelInit.Unominal);

                        ch.GainId = ChannelInit.Ugains[ugain];

                        if (ChannelInit.UkADC != null && ChannelInit.UkADC.Length > ugain)
                        {
                            ch.kADC = ChannelInit.UkADC[ugain];
                        }
                        if (ChannelInit.UfGC != null && ChannelInit.UfGC.Length > ugain)
                        {
                            ch.fGC = ChannelInit.UfGC[ugain];
                        }
                        if (ChannelInit.UfFic != null && ChannelInit.UfFic.Length > ugain)
                        {
                            ch.fFic = ChannelInit.UfFic[ugain];
                        }
                        if (ChannelInit.URelLin != null && ChannelInit.URelLin.Length > ugain)
                        {
                            ch.RelLin = ChannelInit.URelLin[ugain];
                        }
                        if (ChannelInit.UZeroLim != null && ChannelInit.UZeroLim.Length > ugain)
                        {
                            ch.ZeroLim = ChannelInit.UZeroLim[ugain];
                        }
                        ch.CopyFrom(SameChannelFromZaloha(ch));
                    }
                }

            }

            // Uses kind 2 in the low nibble and continues from wherever the U loops left cc.
            for (uint igain = 0; igain < ChannelInit.Igains.Length; igain++)
            {
                for (uint phase = 0; phase < ChannelInit.Iphases; phase++)
                {
                    H7_Channel ch2 = chList[cc];
                    cc++;

                    ch2.Type = (2 | ((phase + 1) << 8));
                    ch2.Type |= ch2.GetChannelNominalFromString(ChannelInit.Inominal);

                    ch2.GainId = ChannelInit.Igains[igain];

                    if (ChannelInit.IkADC != null && ChannelInit.IkADC.Length > igain)
                    {
                        ch2.kADC = ChannelInit.IkADC[igain];
                    }
                    if (ChannelInit.IfGC != null && ChannelInit.IfGC.Length > igain)
                    {
                        ch2.fGC = ChannelInit.IfGC[igain];
                    }
                    if (ChannelInit.IfFic != null && ChannelInit.IfFic.Length > igain)
                    {
                        ch2.fFic = ChannelInit.IfFic[igain];
                    }
                    if (ChannelInit.IRelLin != null && ChannelInit.IRelLin.Length > igain)
                    {
                        ch2.RelLin = ChannelInit.IRelLin[igain];
                    }
                    if (ChannelInit.IZeroLim != null && ChannelInit.IZeroLim.Length > igain)
                    {
                        ch2.ZeroLim = ChannelInit.IZeroLim[igain];
                    }
                    ch2.CopyFrom(SameChannelFromZaloha(ch2));
                }

                if (ChannelInit.IreverseOrder)
                {
                    for (uint phase = 0; phase < ChannelInit.Iphases; phase++)
                    {
                        H7_Channel ch2 = chList[cc];
                        cc++;

                        ch2.Type = (2 | ((phase + 1) << 8) | 0x40000000);
                        ch2.Type |= ch2.GetChannelNominalFromString(ChannelInit.Inominal);

                        ch2.GainId = ChannelInit.Igains[igain];

                        if (ChannelInit.IkADC != null && ChannelInit.IkADC.Length > igain)
                        {
                            ch2.kADC = ChannelInit.IkADC[igain];
                        }
                        if (ChannelInit.IfGC != null && ChannelInit.IfGC.Length > igain)
                        {
                            ch2.fGC = ChannelInit.IfGC[igain];
                        }
                        if (ChannelInit.IfFic != null && ChannelInit.IfFic.Length > igain)
                        {
                            ch2.fFic = ChannelInit.IfFic[igain];
                        }
                        if (ChannelInit.IRelLin != null && ChannelInit.IRelLin.Length > igain)
                        {
                            ch2.RelLin = ChannelInit.IRelLin[igain];
                        }
                        if (ChannelInit.IZeroLim != null && ChannelInit.IZeroLim.Length > igain)
                        {
                            ch2.ZeroLim = ChannelInit.IZeroLim[igain];
                        }
                        ch2.CopyFrom(SameChannelFromZaloha(ch2));
                    }
                }

            }

            // Stops at the first typed channel without an identical backup; the comparison
            // includes the calibrated bit and all compared coefficients.
            for (int i = 0; i < chList.Count; i++)
            {
                H7_Channel ch = chList[i];
                if (ch.Type != 0)
                {
                    H7_Channel sameChannel1 = SameChannelFromZaloha(ch);
                    if (sameChannel1 == null)
                    {
                        zmena = true;
                        break;
                    }
                    if (!ch.SameValuesAsChannel(sameChannel1))
                    {
                        zmena = true;
                        break;
                    }
                }
            }

            return zmena;
        }

        /// <summary>
        /// Carries the input (ci, chList, chCnt) and output (zmena, plan, HU, HI) of
        /// H7_Calibration_Channels_Init; HU and HI stay null unless a branch sets them.
        /// </summary>
        public class Info
        {
            public CIdentificationI ci;
            public List<H7_Channel> chList;
            public bool zmena;
            public int chCnt;
            public H7_CPlan plan = new H7_CPlan();
            public float[] HU;
            public float[] HI;

            public Info(CIdentificationI ci, List<H7_Channel> chList, int chCnt)
            {
                this.ci = ci;
                this.chList = chList;
                this.chCnt = chCnt;
            }
        }
    }
}
