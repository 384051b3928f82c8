// Stand-in for one analyser's settings: the universal configuration groups the settings pages (QUADETOR.GUILib C_UNI_*) read and write.
using System;
using QUADETOR.Structures;

namespace DeviceStandIn
{
    public partial class StandIn
    {
        /// <summary>
        /// Adds to the universal configuration the groups and items the settings pages look up by name
        /// (QUADETOR.GUILib SettingFormUNI and its C_UNI_* panels, QUADETOR-Lib ConfigSummaryString), each with the type the
        /// page reads and writes it as, holding the settings of a plain three-phase analyser: direct
        /// voltage, current transformers 100/5 A, 230 V / 50 Hz, the EN 50160 limits, an RS-485 line and
        /// Ethernet on 127.0.0.1, no Modbus master values, one overvoltage rule switching relay 1.
        /// They are kept in UniConfig and written back by the configuration write (0x71) like the others.
        /// </summary>
        void CreateConfigPages()
        {
            UniversalConfigs uc = UniConfig;
            UniversalConfigs.Etyp u8 = UniversalConfigs.Etyp.ET_u8, u16 = UniversalConfigs.Etyp.ET_u16, u32 = UniversalConfigs.Etyp.ET_u32;
            UniversalConfigs.Etyp s32 = UniversalConfigs.Etyp.ET_s32, fl = UniversalConfigs.Etyp.ET_float;

            // Install (C_UNI_Install_KLASA): inputs, connection, transformer ratios, nominal values.
            int ic = 8;
            AddGroup(uc, ic, "Install");
            AddItem(uc, "HW_U", ic, u8, 0, (byte)4);
            AddItem(uc, "HW_I", ic, u8, 0, (byte)4);
            AddItem(uc, "cType", ic, u8, 0, (byte)2);
            AddItem(uc, "cMode", ic, u32, 0, (uint)0);
            AddItem(uc, "MTN", ic, u16, 0, (ushort)1);
            AddItem(uc, "MTNs", ic, u16, 0, (ushort)1);
            AddItem(uc, "MultU", ic, fl, 0, 1f);
            AddItem(uc, "MTN_N", ic, u16, 0, (ushort)1);
            AddItem(uc, "MTNs_N", ic, u16, 0, (ushort)1);
            AddItem(uc, "MultU_N", ic, fl, 0, 1f);
            AddItem(uc, "MTP", ic, u16, 0, (ushort)100);
            AddItem(uc, "MTPs", ic, u16, 0, (ushort)5);
            AddItem(uc, "MultI", ic, fl, 0, 1f);
            AddItem(uc, "MTP_N", ic, u16, 0, (ushort)100);
            AddItem(uc, "MTPs_N", ic, u16, 0, (ushort)5);
            AddItem(uc, "MultI_N", ic, fl, 0, 1f);
            AddItem(uc, "Unom", ic, fl, 0, 230f);
            AddItem(uc, "Inom", ic, fl, 0, 100f);
            AddItem(uc, "Pnom", ic, fl, 0, 69000f);
            AddItem(uc, "Fnom", ic, u16, 0, (ushort)50);
            AddItem(uc, "FiI", ic, fl, 0, 0f);

            // Communication (C_UNI_Comm, the General page): the group the stand-in already has (ES ports).
            ic = uc.GetConfIC("Communication");
            AddItem(uc, "Locked", ic, u8, 0, (byte)0);
            AddItem(uc, "Pin", ic, u16, 0, (ushort)0);
            AddItem(uc, "DeviceAddr", ic, u8, 0, (byte)1);
            AddItem(uc, "CN1", ic, UniversalConfigs.Etyp.ET_string, 16, "RS-485");
            AddItem(uc, "Speed_0", ic, u32, 0, (uint)9600);
            AddItem(uc, "Parity_0", ic, u8, 0, (byte)0);
            AddItem(uc, "DataBi_0", ic, u8, 0, (byte)0);
            AddItem(uc, "StopBi_0", ic, u8, 0, (byte)0);
            AddItem(uc, "IPAddress", ic, u32, 0, 0x7F000001u);
            AddItem(uc, "Netmask", ic, u32, 0, 0xFF000000u);
            AddItem(uc, "Gateway", ic, u32, 0, 0x7F000001u);
            AddItem(uc, "DHCP", ic, u8, 0, (byte)0);
            AddItem(uc, "QUADETOR_Port", ic, u16, 0, (ushort)Port);
            AddItem(uc, "ModBus_Port", ic, u16, 0, (ushort)502);
            AddItem(uc, "Web_Port", ic, u16, 0, (ushort)80);
            AddItem(uc, "MAC", ic, UniversalConfigs.Etyp.ET_u64, 0, 0x0050C2000666UL);

            // PowerQuality (C_UNI_MainPQ): EN 50160 limits, in % of the nominal values.
            ic = 9;
            AddGroup(uc, ic, "PowerQuality");
            AddItem(uc, "RecInt", ic, s32, 0, 600);
            AddItem(uc, "Cfg", ic, u32, 0, (uint)0);
            AddItem(uc, "F100L", ic, fl, 0, 94f);
            AddItem(uc, "F100H", ic, fl, 0, 104f);
            AddItem(uc, "F95L", ic, fl, 0, 99f);
            AddItem(uc, "F95H", ic, fl, 0, 101f);
            AddItem(uc, "U100L", ic, fl, 0, 85f);
            AddItem(uc, "U100H", ic, fl, 0, 110f);
            AddItem(uc, "U95L", ic, fl, 0, 90f);
            AddItem(uc, "U95H", ic, fl, 0, 110f);
            AddItem(uc, "Unb100", ic, fl, 0, 3f);
            AddItem(uc, "Unb95", ic, fl, 0, 2f);
            AddItem(uc, "PST", ic, fl, 0, 1f);
            AddItem(uc, "PLT", ic, fl, 0, 1f);
            AddItem(uc, "HDO", ic, fl, 0, 9f);
            AddItem(uc, "THDu", ic, fl, 0, 8f);
            AddItem(uc, "HARM", ic, UniversalConfigs.Etyp.ET_floatArray, 24, new float[] { 2, 5, 1, 6, 0.5f, 5, 0.5f, 1.5f, 0.5f, 3.5f, 0.5f, 3, 0.5f, 0.5f, 0.5f, 2, 0.5f, 1.5f, 0.5f, 0.5f, 0.5f, 1.5f, 0.5f, 1.5f });
            AddItem(uc, "VEpre", ic, fl, 0, 110f);
            AddItem(uc, "VEpod", ic, fl, 0, 90f);
            AddItem(uc, "VEv", ic, fl, 0, 5f);
            AddItem(uc, "VEh", ic, fl, 0, 2f);
            AddItem(uc, "FlickerTshort", ic, u8, 0, (byte)10);
            AddItem(uc, "FlickerTlong", ic, u16, 0, (ushort)12);
            AddItem(uc, "FlickerOffset", ic, u16, 0, (ushort)0);

            // ModbusMaster (C_UNI_MM, QUADETOR-Lib MM.Conf): enabled, no values read from slaves yet.
            // Its tables' capacities (the program names none: the stand-in's choice) and the tables by the names and
            // types MM.Conf reads and writes them: per value the message (msg_*) and its name and unit (val_*), per
            // message type its function, conversion and multiplier (cfg_*), per set its type, first value and name
            // (MTVTT, MTVT: 65535 for a set without values, MTVN), the names in chunks of 500 bytes (ST0...).
            const int valueCnt = 64, stringCnt = 500, msgTypeCnt = 16, mtvtCnt = 8;
            ic = 10;
            AddGroup(uc, ic, "ModbusMaster");
            AddItem(uc, "CFG", ic, u8, 0, (byte)1);
            AddItem(uc, "Interval", ic, s32, 0, 5);
            AddItem(uc, "UDP_Cfg", ic, u8, 0, (byte)0);
            AddItem(uc, "UDP_MM_ID", ic, s32, 0, 1);
            AddItem(uc, "UDP_IP", ic, u32, 0, 0x7F000001u);
            AddItem(uc, "UDP_Port", ic, s32, 0, 5000);
            AddItem(uc, "UDP_Interval", ic, s32, 0, 5);
            AddItem(uc, "Value_CNT", ic, s32, 0, valueCnt);
            AddItem(uc, "String_CNT", ic, s32, 0, stringCnt);
            AddItem(uc, "MsgType_CNT", ic, s32, 0, msgTypeCnt);
            AddItem(uc, "MTVT_CNT", ic, s32, 0, mtvtCnt);
            AddItem(uc, "ValuesCnt", ic, s32, 0, 0);
            AddItem(uc, "MessageCnt", ic, s32, 0, 0);
            UniversalConfigs.Etyp u8a = UniversalConfigs.Etyp.ET_u8Array, u16a = UniversalConfigs.Etyp.ET_u16Array, s32a = UniversalConfigs.Etyp.ET_s32Array;
            foreach (string n in new[] { "msg_typ", "msg_cnt", "msg_dadr", "val_typ" })
                AddItem(uc, n, ic, u8a, valueCnt, new byte[valueCnt]);
            foreach (string n in new[] { "msg_radr", "val_pV", "val_pU", "val_pQ" })
                AddItem(uc, n, ic, u16a, valueCnt, new int[valueCnt]);
            foreach (string n in new[] { "cfg_c", "cfg_typ", "cfg_fnc" })
                AddItem(uc, n, ic, u8a, msgTypeCnt, new byte[msgTypeCnt]);
            AddItem(uc, "cfg_k", ic, UniversalConfigs.Etyp.ET_floatArray, msgTypeCnt, new float[msgTypeCnt]);
            for (int x = 0; x < stringCnt / 500; x++)
                AddItem(uc, "ST" + x, ic, u8a, 500, new byte[500]);
            AddItem(uc, "MTVTT", ic, s32a, mtvtCnt, new int[mtvtCnt]);
            int[] noValues = new int[mtvtCnt];
            for (int x = 0; x < mtvtCnt; x++)
                noValues[x] = 65535;
            AddItem(uc, "MTVT", ic, s32a, mtvtCnt, noValues);
            AddItem(uc, "MTVN", ic, s32a, mtvtCnt, new int[mtvtCnt]);
            // IEC 60870-5-104 server (C_UNI_MM SetToGUI104/SetFromGUI104, the types it writes): version 1, common
            // address 1, the standard's sizes (CA 2, COT 2, IOA 3), port 2404, k 12, w 8, t1 15 s, t2 10 s, t3 20 s.
            AddItem(uc, "104_Ver", ic, u8, 0, (byte)1);
            AddItem(uc, "104CA", ic, s32, 0, 1);
            AddItem(uc, "104sCA", ic, u8, 0, (byte)2);
            AddItem(uc, "104sCOT", ic, u8, 0, (byte)2);
            AddItem(uc, "104sOA", ic, u8, 0, (byte)3);
            foreach (var kv in new[] { new { n = "104port", v = 2404 }, new { n = "104K", v = 12 }, new { n = "104W", v = 8 }, new { n = "104T1", v = 15 }, new { n = "104T2", v = 10 }, new { n = "104T3", v = 20 } })
                AddItem(uc, kv.n, ic, u16, 0, (ushort)kv.v);

            // InputOutput (C_UNI_IO): items as one array per field ("IO_" + field) and their groups; one rule:
            // U > 253 V (hysteresis 2 V, 1 s) switches output 1.
            ic = 11;
            AddGroup(uc, ic, "InputOutput");
            UniversalConfigs.Etyp ia = UniversalConfigs.Etyp.ET_s32Array, fa = UniversalConfigs.Etyp.ET_floatArray;
            AddItem(uc, "IO_TypIO", ic, ia, 2, new int[] { 0, 1 });
            AddItem(uc, "IO_TypI", ic, ia, 2, new int[] { 0, 0 });
            AddItem(uc, "IO_TypC", ic, ia, 2, new int[] { 0, 0 });
            AddItem(uc, "IO_I_typ1", ic, ia, 2, new int[] { 2, 0 });
            AddItem(uc, "IO_I_typ2", ic, ia, 2, new int[] { 0, 0 });
            AddItem(uc, "IO_I_rule", ic, ia, 2, new int[] { 1, 0 });
            AddItem(uc, "IO_I_delay", ic, ia, 2, new int[] { 1000, 0 });
            AddItem(uc, "IO_I_val", ic, fa, 2, new float[] { 253f, 0f });
            AddItem(uc, "IO_I_his", ic, fa, 2, new float[] { 2f, 0f });
            AddItem(uc, "IO_O_typ1", ic, ia, 2, new int[] { 0, 0 });
            AddItem(uc, "IO_O_typ2", ic, ia, 2, new int[] { 0, 1 });
            AddItem(uc, "IO_O_delay", ic, ia, 2, new int[] { 0, 0 });
            AddItem(uc, "IO_group", ic, ia, 2, new int[] { 0, 0 });

            // Archive (C_UNI_MainArchive, ConfigSummaryString): the main record's start mode (immediately),
            // interval (hardware periods, 5 a second: 60 s), flash space and record length (0: unlimited).
            ic = ArchiveIc;
            AddItem(uc, "Mode_0", ic, u8, 0, (byte)0x02);
            AddItem(uc, "Interval_0", ic, s32, 0, 300);
            AddItem(uc, "FlashSpace_0", ic, u32, 0, (uint)(64 * 1024 * 1024));
            AddItem(uc, "RecordLen_0", ic, u32, 0, (uint)0);
            // Its harmonic selection (settings_forms/UNI C_UNI_Comp_Harm, ConfigSummaryString): 18 bytes of order bits
            // (bit k = order k) for U and for I, their words (bits 0-3 L1..L4, 4 even, 5 odd, 6 amplitude, 8 harmonics)
            // and the highest order the device records: orders 1..25 of L1..L3, amplitudes, up to order 50.
            byte[] orders = new byte[18];
            for (int k = 1; k <= 25; k++)
                orders[k / 8] |= (byte)(1 << (k % 8));
            AddItem(uc, "HarU_0", ic, UniversalConfigs.Etyp.ET_u8Array, orders.Length, orders);
            AddItem(uc, "HarUc_0", ic, u16, 0, (ushort)(7 | 16 | 32 | 64 | 256));
            AddItem(uc, "HarI_0", ic, UniversalConfigs.Etyp.ET_u8Array, orders.Length, (byte[])orders.Clone());
            AddItem(uc, "HarIc_0", ic, u16, 0, (ushort)(7 | 16 | 32 | 64 | 256));
            AddItem(uc, "MaxHarmOrder_0", ic, u8, 0, (byte)50);

            // Modules (C_UNI_Modules): MM, PQ, ES, ComS (UDP push), IEC 104 and MQTT supported, none switched off.
            ic = 12;
            AddGroup(uc, ic, "Modules");
            AddItem(uc, "Supported", ic, u32, 0, (uint)((1 << 2) | (1 << 5) | (1 << 7) | (1 << 9) | (1 << 11) | (1 << 13)));
            AddItem(uc, "Active", ic, u32, 0, (uint)0);

            // General (C_UNI_Notes): the notebook of "key|value|" texts other pages keep notes in.
            ic = 13;
            AddGroup(uc, ic, "General");
            byte[] notes = new byte[256];
            QUADETOR.Types.QUADETORConvert.StringToBytes("Site|StandIn|Feeder|Loopback|", notes);
            AddItem(uc, "Notebook2", ic, UniversalConfigs.Etyp.ET_u8Array, notes.Length, notes);

            if (Novar)
                CreateNovarPages();

            // Group 0 ("Device"): the settings pages the device offers, as slots GUI_0..GUI_19 holding a page number and
            // GUI_<i>S its feature word (QUADETOR-Lib ConfigSummaryString HasConfig/GetGcByCon, QUADETOR.GUILib C_UNI_Export; a page reads
            // its word as n + "S" with n = "GUI_<i>"). Numbers: 10 Install, 3 Communication (word: 1 serial line, 8
            // Ethernet, 32/64 Ethernet to serial lines 1/2), 8 PowerQuality (word bit 0: flicker settings), 7
            // InputOutput, 4 Archive, 5 Elmeter, 9 Modules, 20 Notes (General's Notebook2), 16 the PFC ("Device"
            // PFC_C_*). The Modbus master has no number in the program's code: the stand-in gives it 6 (word 1: the
            // master, with its wizard; an even word would make it the device's own Modbus).
            int[,] pages = Novar
                ? new[,] { { 10, 0 }, { 3, 1 | 8 | 32 | 64 }, { 16, 0 }, { 4, 0 }, { 5, 0 }, { 9, 0 }, { 20, 0 } }
                : new[,] { { 10, 0 }, { 3, 1 | 8 | 32 | 64 }, { 8, 1 }, { 6, 1 }, { 7, 0 }, { 4, 0 }, { 5, 0 }, { 9, 0 }, { 20, 0 } };
            for (int i = 0; i < pages.GetLength(0); i++)
            {
                AddItem(uc, "GUI_" + i, 0, u8, 0, (byte)pages[i, 0]);
                AddItem(uc, "GUI_" + i + "S", 0, u32, 0, (uint)pages[i, 1]);
            }
        }

        /// <summary>
        /// The Novar 2500's power-factor controller settings: group "Device" PFC_C_* as QUADETOR-Lib NovPCType.UniToCon reads them
        /// and ConToUni writes them back (C_UNI_PFC and its Novar2500* panels show them), and the Install group's voltage
        /// and current transformer ratios TU, TI (C_UNI_PFC): direct voltage, CT 100/5 A. Regulation to cos φ 0.95 (the
        /// second set 0.98; ReqPF in rad), 30 s switching delays, 20 s discharge; 18 capacitor steps (CLVal: per step
        /// Q L1..L3 then P L1..L3 in var, band-major, 18 a band) of 5, 10, 20, 20, 25 ×4 and 50 ×10 kvar, three-phase;
        /// version 1 alarms (U, I, CHL, THD, temperature limits) with delays.
        /// </summary>
        void CreateNovarPages()
        {
            UniversalConfigs uc = UniConfig;
            UniversalConfigs.Etyp u8 = UniversalConfigs.Etyp.ET_u8, u16 = UniversalConfigs.Etyp.ET_u16, u32 = UniversalConfigs.Etyp.ET_u32;
            UniversalConfigs.Etyp fl = UniversalConfigs.Etyp.ET_float, fa = UniversalConfigs.Etyp.ET_floatArray;
            UniversalConfigs.Etyp u8a = UniversalConfigs.Etyp.ET_u8Array, u16a = UniversalConfigs.Etyp.ET_u16Array;

            int ii = uc.GetConfIC("Install");
            AddItem(uc, "TU", ii, fl, 0, 1f);
            AddItem(uc, "TI", ii, fl, 0, 20f);

            const int ic = 0;
            AddItem(uc, "PFC_C_Version", ic, u8, 0, (byte)1);
            AddItem(uc, "PFC_C_RegMode", ic, u32, 0, (uint)0);
            AddItem(uc, "PFC_C_AvgRegTime", ic, u8, 0, (byte)10);
            AddItem(uc, "PFC_C_R1_Mode", ic, u8, 0, (byte)0);
            AddItem(uc, "PFC_C_R2_Mode", ic, u8, 0, (byte)0);
            AddItem(uc, "PFC_C_R1_ReqPF", ic, fl, 0, (float)Math.Acos(0.95));
            AddItem(uc, "PFC_C_R2_ReqPF", ic, fl, 0, (float)Math.Acos(0.98));
            AddItem(uc, "PFC_C_R1_SwitchDelay", ic, u16a, 2, new int[] { 30, 30 });
            AddItem(uc, "PFC_C_R2_SwitchDelay", ic, u16a, 2, new int[] { 30, 30 });
            AddItem(uc, "PFC_C_R1_ReqCosBandWidthF", ic, fl, 0, 0.02f);
            AddItem(uc, "PFC_C_R2_ReqCosBandWidthF", ic, fl, 0, 0.02f);
            AddItem(uc, "PFC_C_R1_OffsetCLVal", ic, fa, 6, new float[6]);
            AddItem(uc, "PFC_C_R2_OffsetCLVal", ic, fa, 6, new float[6]);
            AddItem(uc, "PFC_C_Group", ic, u8, 0, (byte)0);
            AddItem(uc, "PFC_C_T2C_Power", ic, UniversalConfigs.Etyp.ET_s8, 0, (sbyte)0);
            AddItem(uc, "PFC_C_DischargeTime", ic, u16a, 2, new int[] { 20, 20 });
            float[] kvar = { 5, 10, 20, 20, 25, 25, 25, 25, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50 };
            float[] cl = new float[6 * 18];
            for (int s = 0; s < 18; s++)
                for (int b = 0; b < 3; b++)
                    cl[s + b * 18] = kvar[s] * 1000 / 3;
            AddItem(uc, "PFC_C_CLVal", ic, fa, cl.Length, cl);
            AddItem(uc, "PFC_C_FixedSteps", ic, u32, 0, (uint)0);
            AddItem(uc, "PFC_C_FixedStepValue", ic, u32, 0, (uint)0);
            AddItem(uc, "PFC_C_ChokePFMargin", ic, fl, 0, 0f);
            AddItem(uc, "PFC_C_Fast1", ic, u8, 0, (byte)0);
            AddItem(uc, "PFC_C_Fast2", ic, u8, 0, (byte)0);
            // Signalled: U<, U>, I<, CHL>, THDU>; alarm limits by alarm (U in %, I< and P>< in 0.1 %, T in °C).
            AddItem(uc, "PFC_C_AlarmSig", ic, u32, 0, (uint)((1 << 1) | (1 << 2) | (1 << 3) | (1 << 5) | (1 << 6)));
            AddItem(uc, "PFC_C_AlarmAction", ic, u32, 0, (uint)0);
            AddItem(uc, "PFC_C_AlarmCQ", ic, u32, 0, (uint)0);
            AddItem(uc, "PFC_C_AlarmLimit", ic, UniversalConfigs.Etyp.ET_s16Array, 17, new int[] { 80, 90, 110, 5, 120, 150, 8, 20, 0, 0, 0, 0, 50, 50, 0, 0, 0 });
            AddItem(uc, "PFC_C_AlarmLimitOE", ic, u16, 0, (ushort)0);
            AddItem(uc, "PFC_C_AlarmLimit2", ic, u16, 0, (ushort)0);
            AddItem(uc, "PFC_C_AlarmDependency", ic, UniversalConfigs.Etyp.ET_u64, 0, 0UL);
            AddItem(uc, "PFC_C_AlarmDelay", ic, u8a, 17, new byte[] { 0, 5, 5, 7, 7, 5, 7, 7, 7, 7, 0, 0, 7, 7, 0, 0, 0 });
            AddItem(uc, "PFC_C_FixedStepsFHA", ic, u16, 0, (ushort)0);
            // Fan on/off 35/30 °C, heating on/off 5/10 °C (signed bytes), no U limits; THD U/I 8/20 %.
            AddItem(uc, "PFC_C_TFanHeatLimit", ic, u8a, 6, new byte[] { 35, 30, 5, 10, 0, 0 });
            AddItem(uc, "PFC_C_THDLimit", ic, u8a, 2, new byte[] { 8, 20 });
            AddItem(uc, "PFC_C_CHLLimit", ic, u8, 0, (byte)150);
            AddItem(uc, "PFC_C_TLimit", ic, u8, 0, (byte)50);
            AddItem(uc, "PFC_C_SwitchNoLimit", ic, u8, 0, (byte)0);
            AddItem(uc, "PFC_C_PWeight", ic, u16, 0, (ushort)100);
            AddItem(uc, "PFC_C_QLWeight", ic, u16, 0, (ushort)100);
            AddItem(uc, "PFC_C_QCWeight", ic, u16, 0, (ushort)100);
            AddItem(uc, "PFC_C_RemoteControl", ic, u8, 0, (byte)0);
            AddItem(uc, "PFC_C_ExtCosValue", ic, u8a, 5, new byte[5]);
            AddItem(uc, "PFC_C_ExtCosValueRes", ic, u8a, 2, new byte[2]);
            // Output type classification: tolerance 5 % (1/10000) and 0.01 absolute.
            AddItem(uc, "PFC_C_OTC", ic, u8, 0, (byte)0);
            AddItem(uc, "PFC_C_OTCT", ic, u16, 0, (ushort)500);
            AddItem(uc, "PFC_C_OTCTA", ic, u16, 0, (ushort)100);
            AddItem(uc, "PFC_C_OTCTAF", ic, fl, 0, 0.01f);
            AddItem(uc, "PFC_C_OMMR", ic, u8, 0, (byte)0);
            AddItem(uc, "PFC_C_OTCTR", ic, u8, 0, (byte)0);
            AddItem(uc, "PFC_C_OTCA", ic, u8, 0, (byte)0);
            // Grid support present (not 255), switched off.
            AddItem(uc, "PFC_C_GSC_GridSupport", ic, u8, 0, (byte)0);
            AddItem(uc, "PFC_C_GSC_GSupportType", ic, u8a, 2, new byte[2]);
            AddItem(uc, "PFC_C_GSC_Setpoint", ic, fa, 16, new float[16]);
            AddItem(uc, "PFC_C_GSC_Hystereze", ic, fa, 2, new float[2]);
            AddItem(uc, "PFC_C_GSC_TargetVoltage", ic, fa, 2, new float[] { 230f, 230f });
            AddItem(uc, "PFC_C_GSC_CosTVRange", ic, fa, 4, new float[4]);
            AddItem(uc, "PFC_C_GSC_SuM", ic, fa, 2, new float[2]);
            AddItem(uc, "PFC_C_GSC_SuV", ic, fa, 2, new float[2]);
        }
    }
}
