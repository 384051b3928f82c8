// Stand-in for one analyser's settings: the universal configuration groups the settings pages (027 C_UNI_*) read and write.
using QUADETOR.Structures;

namespace DeviceStandIn
{
    public partial class StandIn
    {
        /// <summary>
        /// Adds to the universal configuration the groups and items the settings pages look up by name
        /// (027 SettingFormUNI and its C_UNI_* panels, 031 ConfigSummaryString), each with the type the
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

            // Group 0 ("Device"): the panels' feature word (n + "S"); PowerQuality bit 0 shows the flicker settings.
            AddItem(uc, "PowerQualityS", 0, s32, 0, 1);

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

            // ModbusMaster (C_UNI_MM, 031 MM.Conf): enabled, no values read from slaves yet.
            ic = 10;
            AddGroup(uc, ic, "ModbusMaster");
            AddItem(uc, "CFG", ic, u8, 0, (byte)1);
            AddItem(uc, "Interval", ic, s32, 0, 5);
            AddItem(uc, "UDP_Cfg", ic, u8, 0, (byte)0);
            AddItem(uc, "UDP_MM_ID", ic, s32, 0, 1);
            AddItem(uc, "UDP_IP", ic, u32, 0, 0x7F000001u);
            AddItem(uc, "UDP_Port", ic, s32, 0, 5000);
            AddItem(uc, "UDP_Interval", ic, s32, 0, 5);
            foreach (string n in new[] { "Value_CNT", "String_CNT", "MsgType_CNT", "MTVT_CNT", "ValuesCnt", "MessageCnt" })
                AddItem(uc, n, ic, s32, 0, 0);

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

            // Modules (C_UNI_Modules): MM, PQ, ES and MQTT supported, none switched off.
            ic = 12;
            AddGroup(uc, ic, "Modules");
            AddItem(uc, "Supported", ic, u32, 0, (uint)((1 << 2) | (1 << 5) | (1 << 7) | (1 << 13)));
            AddItem(uc, "Active", ic, u32, 0, (uint)0);

            // General (C_UNI_Notes): the notebook of "key|value|" texts other pages keep notes in.
            ic = 13;
            AddGroup(uc, ic, "General");
            byte[] notes = new byte[256];
            QUADETOR.Types.QUADETORConvert.StringToBytes("Site|StandIn|Feeder|Loopback|", notes);
            AddItem(uc, "Notebook2", ic, UniversalConfigs.Etyp.ET_u8Array, notes.Length, notes);
        }
    }
}
