#region namespace
using System;
using System.Net.Mime;

#endregion

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Static holder for the command codes sent to a device and a helper that maps an archive type
    /// to its reset code. It has no instance state.
    /// </summary>
    public class SmpDevice
    {

        #region Help functions
        /// <summary>
        /// Maps each archive type to the code that reloads or clears that archive. Any archive type
        /// without a case here returns NONE, so callers should check for NONE before sending.
        /// </summary>
        public static SmpResetCodes GetResetCode(Types.EArchiveType archive)
        {
            switch (archive)
            {
                case Types.EArchiveType.MainArchive:
                    return SmpResetCodes.RESET_MAIN;
                case Types.EArchiveType.SProfile:
                    return SmpResetCodes.RESET_SPROFILE;
                case Types.EArchiveType.MProfile:
                    return SmpResetCodes.RESET_MPROFILE;
                case Types.EArchiveType.LOG:
                    return SmpResetCodes.RESET_LOG;
                case Types.EArchiveType.PQMainArchive:
                    return SmpResetCodes.RESET_PQMAIN;
                case Types.EArchiveType.PQEvents:
                    return SmpResetCodes.RESET_PQEVENTS;
                case Types.EArchiveType.JaltaroArchive:
                    return SmpResetCodes.RESET_JALTARO;
                // PmaxArchive maps into the 0x200 group of maximum-power codes rather than the low
                // archive range, so its reset code is 0x200.
                case Types.EArchiveType.PmaxArchive:
                    return SmpResetCodes.RESET_PAVG_MAX_CMLM;
                case Types.EArchiveType.PQOscilogram:
                    return SmpResetCodes.RESET_PQOSCILOGRAM;
                case Types.EArchiveType.PQEventTrendArchive:
                    return SmpResetCodes.RESET_PQEVENTTRENDARCHIVE;
                case Types.EArchiveType.HDOArchive:
                    return SmpResetCodes.RESET_HDOARCHIVE;
                case Types.EArchiveType.VLNYArchive:
                    return SmpResetCodes.RESET_VLNYARCHIVE;
                case Types.EArchiveType.MMArchive:
                    return SmpResetCodes.RESET_MMARCHIVE;
                // NONE is returned here instead of throwing. An unmapped or out-of-range archive
                // value therefore reaches the caller as an ordinary code.
                default:
                    return SmpResetCodes.NONE;
            }
        }
        #endregion


        /// <summary>
        /// Command codes (the frame's type byte). The values named by the structures' GetCMD/SetCMD,
        /// the built-in fake device and the Novar structures are taken from there; the others are
        /// assumed, one per request, below 0x80 (a type with the high bit set is an error reply).
        /// </summary>
        public enum SmpCommandTypes : byte
        {
            identify = 0x01,
            set_rtc = 0x10,
            get_rtc = 0x11,
            adjust_time = 0x12,
            get_status = 0x14,
            set_status = 0x15,                  // assumed
            get_archive = 0x16,
            get_rec_by_time = 0x17,             // assumed
            get_actual_data = 0x18,             // assumed
            NRCupdateConfig = 0x16,             // as NovConfig (0x16 read, 0x17 write)
            read_notebook = 0x1F,
            write_notebook = 0x20,
            set_arc_config = 0x23,
            get_install_config = 0x26,
            set_install_config = 0x27,
            get_modem_init = 0x28,
            set_modem_init = 0x29,
            set_gprs_nr = 0x2A,                 // assumed
            output_device_config = 0x30,
            NRCstatus = 0x30,                   // as NovState
            set_output_config = 0x31,
            get_meter_config = 0x32,
            set_meter_config = 0x33,
            get_meter_act_data = 0x34,          // assumed
            get_profile_status2 = 0x35,         // assumed
            get_profile_status = 0x36,
            set_profile_status = 0x37,
            get_gprs_config = 0x38,             // assumed
            set_gprs_config = 0x39,             // assumed
            get_asc_type = 0x3A,                // assumed
            set_asc_type = 0x3B,                // assumed
            get_gprs_status = 0x3C,             // assumed
            set_gprs_command_module = 0x3D,     // assumed
            get_novar_konstants3 = 0x45,        // assumed
            get_screen = 0x47,
            set_screen = 0x48,
            es_locator = 0x49,
            get_es_install_config = 0x4A,       // assumed
            set_es_install_config = 0x4B,       // assumed
            get_config = 0x4E,
            set_config = 0x4F,
            get_bootloader = 0x50,              // assumed
            get_bootloader_version = 0x51,      // assumed
            get_pq_settings = 0x52,
            set_pq_settings = 0x53,
            set_constants = 0x54,
            get_constants = 0x55,
            get_calibration = 0x56,             // assumed
            set_calibration = 0x57,             // assumed
            get_calibration_step = 0x58,        // assumed
            set_calibration_step = 0x59,        // assumed
            get_info = 0x5A,                    // assumed
            set_calibration_analog = 0x5B,      // assumed
            SML_SetIDnr = 0x5C,                 // assumed
            reset = 0x5F,                       // assumed
            at_command = 0x60,                  // assumed
        }

        /// <summary>
        /// The underlying type is uint because several codes, such as 0xAAAAAAA1 and 0xAFC00001,
        /// are above int.MaxValue and would not compile with the default int base. Every member has
        /// an explicit value, so reordering members does not change what is sent. Renumbering a
        /// member does.
        /// </summary>
        public enum SmpResetCodes : uint
        {
            // RESET MAINARCHIVE
            RESET_MAIN = 0x00000000,               // load/save main archive file
            /// <summary>
            /// The low archive codes run from 0x0 to 0xC, and 0x7 is not assigned. RESET_MAIN is 0,
            /// which is also default(SmpResetCodes), so a variable left uninitialised means
            /// RESET_MAIN, not NONE.
            /// </summary>
            RESET_SPROFILE = 0x00000001,         // load/save sprofile file
            RESET_MPROFILE = 0x00000002,         // load/save mprofile file
            RESET_LOG = 0x00000003,            // load/save log.arch
            RESET_PQMAIN = 0x00000004,           // load/save PQ/*.pq
            RESET_PQEVENTS = 0x00000005,            // load/save PQ/events.bin
            RESET_JALTARO = 0x00000006,
            /// <summary>
            /// The device-wide commands below use full 32-bit values instead of small indexes. Keep
            /// them distinct from every small code.
            /// </summary>
            RESET_PQOSCILOGRAM = 0x00000008,          // load pqOscilogram
            RESET_PQEVENTTRENDARCHIVE = 0x00000009,
            RESET_HDOARCHIVE = 0x0000000A,
            RESET_VLNYARCHIVE = 0x0000000B,
            RESET_MMARCHIVE = 0x0000000C,
            // Od SMP01_10_1
            RESET_TO_CALIBR = 0x6C6163FF,        // masiny na prospichku + calibr    // 1
            /// <summary>
            /// These calibration variants share their upper bytes and differ only in the low byte.
            /// Look up and compare these codes by exact value.
            /// </summary>
            RESET_TO_CALIBR_I1_SIMON = 0x554163BA, // masiny na prospichku + calibr   // 1
            RESET_TO_CALIBR_I2_SIMON = 0x554163BF, // masiny na prospichku + calibr
            RESET_TO_CALIBR_I2_FLEX = 0x5A4C63BF, // masiny na prospichku + flexi 
            RESET_DEVICE = 0x736572FF,        // 2
            RESET_EMI = 0x7865325F,
            RESET_REARANGE_EMI = 0x7865325A,   // defragmentace EST. INT. meritek
            /// <summary>
            /// The upgrade and NAND codes differ only in the third byte (0x67, 0x68, 0x69 and so
            /// on). A one-digit change selects a different upgrade path.
            /// </summary>
            RESET_TO_UPGRADE = 0x757067FF,    // 3
            RESET_TO_UPGRADE_NAND = 0x757068FF,    // 3 - PC to device
            RESET_TO_UPGRADE_NAND2 = 0x75706AFF, // 3 - ZKOPIROVANI z FLASH na NAND 
            RESET_TO_UPGRADE_NAND_RESET = 0x757069FF,
            SET_NAND_FACTORY = 0x75706BFF,
            SET_NAND_BACKUP = 0x75706CFF,
            RESET_TO_UPGRADE_NAND_FACTORY_RESET = 0x75706DFF,
            RESET_TO_UPGRADE_NAND_BACKUP_RESET = 0x75706EFF,
            RESET_INFO_TIMES = 0x6D6974FF,       // 3b 
            RESET_INFO_TOU = 0x656851FF,  // 3c
            RESET_ERASE_ALL = 0x625AB766,   // 4
            RESET_ERASE_ALL_COM = 0x625AB769,// 6
            RESET_ADMIN = 0x63A2793B,          // 5
            RESET_TO_CALIBR_A = 0x6C6163FE,      // masiny na prospichku + calibr    // 1
            RESET_TO_CALIBR_T = 0x6C6163FD,      // masiny na prospichku + calibr    // 1
            RESET_ARCH_DEBUG = 0x123FB365,  // data do archivu  // 7
            RESET_ZAHORENI = 0x2A6E892F,    // zahoreni device
            RESET_ERASE_FLASH = 0x3A21FFC5, // vymazani flashe z programu
            RESET_MODBUS_TEST_ROUTINE = 0x20000001, // prepnuti modbus komunikace do testovaciho modu (pro autotester)
            // Named by ENVIS.Daq (the HWAPR start, the calibration restart); their codes are in no file: values no device
            // knows, so a device answers them with an error.
            RESET_INIT_FN = 0xFFFFFF01,
            RESET_NVRAM_INIT = 0xFFFFFF02,
            // Names the calibration form (ENVIS.Daq) uses for codes above: the upgrade into NAND and its fallback
            // (as UpgradeDevice tries them), the write from NAND, the restart, the reset to factory defaults.
            UpgradeStart = RESET_TO_UPGRADE_NAND2,
            UpgradeInNAND = RESET_TO_UPGRADE_NAND,
            UpgradeFirmware = RESET_TO_UPGRADE_NAND_RESET,
            RestartAndRetainedReinitialisation = RESET_DEVICE,
            FactoryDefaultInit = RESET_ERASE_ALL,

            // CZ
            RESET_ACT_JALTARO = 0x100,      // nacteni/ulozeni elmeru do ARCH
            /// <summary>
            /// These codes step by 0x100 per group. The 0x300 group then counts up in its low byte,
            /// from 0x300 to 0x303.
            /// </summary>
            RESET_PAVG_MAX_CMLM = 0x200,      // nacteni/ulozeni poli max_pow_avg do ARCH
            RESET_PAVG_MAX_TOT = 0x300,      // nacteni/ulozeni poli max_pow_avg do ARCH
            RESET_UIAVG_MAX = 0x301,      // nacteni/ulozeni poli max_avguirms do ARCH
            RESET_PQAVG_MAX = 0x302,      // nacteni/ulozeni poli max_pqavg do ARCH
            RESET_RCM_MAX = 0x303,      // nacteni/ulozeni poli max_rcm do ARCH
            RESET_GRAPHS = 0x400,      // nacteni/ulozeni poli graf do ARCH
            RESET_MAX_DB1 = 0x500,      // nacteni/ulozeni poli collect_max_db1 do ARCH
            RESET_MAX_DB2 = 0x600,      // nacteni/ulozeni poli collect_max_db2 do ARCH
            /// <summary>
            /// These three reuse the low archive range, directly after RESET_MMARCHIVE at 0xC, so
            /// 0xD, 0xE and 0xF must stay clear of new archive codes.
            /// </summary>
            RESET_TEN_MINS = 0x00000d,      // nacteni/ulozeni poli dat desetiminutovych maxim
            RESET_PQ_TABLE = 0x00000e,      // nacteni/ulozeni poli dat z pq tabulky
            RESET_HISTOGRAM = 0x00000f,      // nacteni/ulozeni poli dat z histogramu z pq

            /// <summary>
            /// The trailing comment requires this entry to stay last in the CZ list. RESUME is this
            /// value plus one (0x256AA121).
            /// </summary>
            RESET_SUSPEND_RECORD = 0x256AA120, // zapis suspend do ARCH. | Tento bit musi byt jako posledni v seznamu CZ
            RESET_RESUME_RECORD = 0x256AA121, // zapis resume do ARCH

            // WifiBD
            RESET_WIFIBD = 0x155A51AF,

            /// <summary>
            /// These codes are standalone device commands. Keep them out of the numeric ranges of
            /// the indexed groups below.
            /// </summary>
            RESET_115200 = 0x115200FF,
            RESET_NAND_B_B = 0x121300FF,
            RESET_UDP_MD = 0x23256127,

            COMM_EMAIL_TEST = 0x2C22649A,
            SNTP_SYNC = 0x2C22649B,

            /// <summary>
            /// The three Start commands are 0xAAAAAAA0 plus 1, 2 and 3, and the MAC codes below
            /// follow at 0xAAAAAAB0 plus 1 and 2.
            /// </summary>
            COMM_STARTGO = 0xAAAAAAA1,   // Send StartGO
            COMM_STARTPQOSC = 0xAAAAAAA2,   // Send StartPQOsc
            COMM_STARTPQTREND = 0xAAAAAAA3,   // Send StartPQTrend

            RESET_UNBCLEARMAC = 0xAAAAAAB1,  // Vymazani MAC adresy                       
            RESET_STARTUNB = 0xAAAAAAB2,  // Start unbondingu (vymazani MAC adresy)   

            // PFC platforma - pro QUADETOR-UPS devices
            RESET_PFC_Control = 0xAFC0_0001,
            /// <summary>
            /// The PFC mode codes are 0xAFC00000 plus 1 to 3. The underscores are digit separators
            /// only.
            /// </summary>
            RESET_PFC_Manual = 0xAFC0_0002,
            RESET_PFC_Manual2 = 0xAFC0_0003,

            /// <summary>
            /// Each wave code is 0x1000 plus the wave index. For example, wave 10 is 0x100A and
            /// wave 40 is 0x1028, the highest index defined.
            /// </summary>
            SET_EMI_WAVE0 = 0x00001000,
            SET_EMI_WAVE1 = 0x00001001,
            SET_EMI_WAVE2 = 0x00001002,
            SET_EMI_WAVE3 = 0x00001003,
            SET_EMI_WAVE4 = 0x00001004,
            SET_EMI_WAVE5 = 0x00001005,
            SET_EMI_WAVE6 = 0x00001006,
            SET_EMI_WAVE7 = 0x00001007,
            SET_EMI_WAVE8 = 0x00001008,
            SET_EMI_WAVE9 = 0x00001009,
            SET_EMI_WAVE10 = 0x0000100A,
            SET_EMI_WAVE11 = 0x0000100B,
            SET_EMI_WAVE12 = 0x0000100C,
            SET_EMI_WAVE13 = 0x0000100D,
            SET_EMI_WAVE14 = 0x0000100E,
            SET_EMI_WAVE15 = 0x0000100F,
            SET_EMI_WAVE16 = 0x00001010,
            SET_EMI_WAVE17 = 0x00001011,
            SET_EMI_WAVE18 = 0x00001012,
            SET_EMI_WAVE19 = 0x00001013,
            SET_EMI_WAVE20 = 0x00001014,
            SET_EMI_WAVE21 = 0x00001015,
            SET_EMI_WAVE22 = 0x00001016,
            SET_EMI_WAVE23 = 0x00001017,
            SET_EMI_WAVE24 = 0x00001018,
            SET_EMI_WAVE25 = 0x00001019,
            SET_EMI_WAVE26 = 0x0000101A,
            SET_EMI_WAVE27 = 0x0000101B,
            SET_EMI_WAVE28 = 0x0000101C,
            SET_EMI_WAVE29 = 0x0000101D,
            SET_EMI_WAVE30 = 0x0000101E,
            SET_EMI_WAVE31 = 0x0000101F,
            SET_EMI_WAVE32 = 0x00001020,
            SET_EMI_WAVE33 = 0x00001021,
            SET_EMI_WAVE34 = 0x00001022,
            SET_EMI_WAVE35 = 0x00001023,
            SET_EMI_WAVE36 = 0x00001024,
            SET_EMI_WAVE37 = 0x00001025,
            SET_EMI_WAVE38 = 0x00001026,
            SET_EMI_WAVE39 = 0x00001027,
            SET_EMI_WAVE40 = 0x00001028,

            /// <summary>
            /// Each jaltaro code is 0x1100 plus an index written in hex in the name. JALTARO0A is
            /// 0x110A, and the last is JALTARO9F at 0x119F, which gives 160 codes in total.
            /// </summary>
            RESET_EMI_JALTARO00 = 0x00001100,            // reset dat stredni hodnoty jaltaro nulta
            RESET_EMI_JALTARO01 = 0x00001101,
            RESET_EMI_JALTARO02 = 0x00001102,
            RESET_EMI_JALTARO03 = 0x00001103,
            RESET_EMI_JALTARO04 = 0x00001104,
            RESET_EMI_JALTARO05 = 0x00001105,
            RESET_EMI_JALTARO06 = 0x00001106,
            RESET_EMI_JALTARO07 = 0x00001107,
            RESET_EMI_JALTARO08 = 0x00001108,
            RESET_EMI_JALTARO09 = 0x00001109,
            RESET_EMI_JALTARO0A = 0x0000110A,
            RESET_EMI_JALTARO0B = 0x0000110B,
            RESET_EMI_JALTARO0C = 0x0000110C,
            RESET_EMI_JALTARO0D = 0x0000110D,
            RESET_EMI_JALTARO0E = 0x0000110E,
            RESET_EMI_JALTARO0F = 0x0000110F,
            RESET_EMI_JALTARO10 = 0x00001110,
            RESET_EMI_JALTARO11 = 0x00001111,
            RESET_EMI_JALTARO12 = 0x00001112,
            RESET_EMI_JALTARO13 = 0x00001113,
            RESET_EMI_JALTARO14 = 0x00001114,
            RESET_EMI_JALTARO15 = 0x00001115,
            RESET_EMI_JALTARO16 = 0x00001116,
            RESET_EMI_JALTARO17 = 0x00001117,
            RESET_EMI_JALTARO18 = 0x00001118,
            RESET_EMI_JALTARO19 = 0x00001119,
            RESET_EMI_JALTARO1A = 0x0000111A,
            RESET_EMI_JALTARO1B = 0x0000111B,
            RESET_EMI_JALTARO1C = 0x0000111C,
            RESET_EMI_JALTARO1D = 0x0000111D,
            RESET_EMI_JALTARO1E = 0x0000111E,
            RESET_EMI_JALTARO1F = 0x0000111F,
            RESET_EMI_JALTARO20 = 0x00001120,
            RESET_EMI_JALTARO21 = 0x00001121,
            RESET_EMI_JALTARO22 = 0x00001122,
            RESET_EMI_JALTARO23 = 0x00001123,
            RESET_EMI_JALTARO24 = 0x00001124,
            RESET_EMI_JALTARO25 = 0x00001125,
            RESET_EMI_JALTARO26 = 0x00001126,
            RESET_EMI_JALTARO27 = 0x00001127,
            RESET_EMI_JALTARO28 = 0x00001128,
            RESET_EMI_JALTARO29 = 0x00001129,
            RESET_EMI_JALTARO2A = 0x0000112A,
            RESET_EMI_JALTARO2B = 0x0000112B,
            RESET_EMI_JALTARO2C = 0x0000112C,
            RESET_EMI_JALTARO2D = 0x0000112D,
            RESET_EMI_JALTARO2E = 0x0000112E,
            RESET_EMI_JALTARO2F = 0x0000112F,
            RESET_EMI_JALTARO30 = 0x00001130,
            RESET_EMI_JALTARO31 = 0x00001131,
            RESET_EMI_JALTARO32 = 0x00001132,
            RESET_EMI_JALTARO33 = 0x00001133,
            RESET_EMI_JALTARO34 = 0x00001134,
            RESET_EMI_JALTARO35 = 0x00001135,
            RESET_EMI_JALTARO36 = 0x00001136,
            RESET_EMI_JALTARO37 = 0x00001137,
            RESET_EMI_JALTARO38 = 0x00001138,
            RESET_EMI_JALTARO39 = 0x00001139,
            RESET_EMI_JALTARO3A = 0x0000113A,
            RESET_EMI_JALTARO3B = 0x0000113B,
            RESET_EMI_JALTARO3C = 0x0000113C,
            RESET_EMI_JALTARO3D = 0x0000113D,
            RESET_EMI_JALTARO3E = 0x0000113E,
            RESET_EMI_JALTARO3F = 0x0000113F,
            RESET_EMI_JALTARO40 = 0x00001140,
            RESET_EMI_JALTARO41 = 0x00001141,
            RESET_EMI_JALTARO42 = 0x00001142,
            RESET_EMI_JALTARO43 = 0x00001143,
            RESET_EMI_JALTARO44 = 0x00001144,
            RESET_EMI_JALTARO45 = 0x00001145,
            RESET_EMI_JALTARO46 = 0x00001146,
            RESET_EMI_JALTARO47 = 0x00001147,
            RESET_EMI_JALTARO48 = 0x00001148,
            RESET_EMI_JALTARO49 = 0x00001149,
            RESET_EMI_JALTARO4A = 0x0000114A,
            RESET_EMI_JALTARO4B = 0x0000114B,
            RESET_EMI_JALTARO4C = 0x0000114C,
            RESET_EMI_JALTARO4D = 0x0000114D,
            RESET_EMI_JALTARO4E = 0x0000114E,
            RESET_EMI_JALTARO4F = 0x0000114F,
            RESET_EMI_JALTARO50 = 0x00001150,
            RESET_EMI_JALTARO51 = 0x00001151,
            RESET_EMI_JALTARO52 = 0x00001152,
            RESET_EMI_JALTARO53 = 0x00001153,
            RESET_EMI_JALTARO54 = 0x00001154,
            RESET_EMI_JALTARO55 = 0x00001155,
            RESET_EMI_JALTARO56 = 0x00001156,
            RESET_EMI_JALTARO57 = 0x00001157,
            RESET_EMI_JALTARO58 = 0x00001158,
            RESET_EMI_JALTARO59 = 0x00001159,
            RESET_EMI_JALTARO5A = 0x0000115A,
            RESET_EMI_JALTARO5B = 0x0000115B,
            RESET_EMI_JALTARO5C = 0x0000115C,
            RESET_EMI_JALTARO5D = 0x0000115D,
            RESET_EMI_JALTARO5E = 0x0000115E,
            RESET_EMI_JALTARO5F = 0x0000115F,
            RESET_EMI_JALTARO60 = 0x00001160,
            RESET_EMI_JALTARO61 = 0x00001161,
            RESET_EMI_JALTARO62 = 0x00001162,
            RESET_EMI_JALTARO63 = 0x00001163,
            RESET_EMI_JALTARO64 = 0x00001164,
            RESET_EMI_JALTARO65 = 0x00001165,
            RESET_EMI_JALTARO66 = 0x00001166,
            RESET_EMI_JALTARO67 = 0x00001167,
            RESET_EMI_JALTARO68 = 0x00001168,
            RESET_EMI_JALTARO69 = 0x00001169,
            RESET_EMI_JALTARO6A = 0x0000116A,
            RESET_EMI_JALTARO6B = 0x0000116B,
            RESET_EMI_JALTARO6C = 0x0000116C,
            RESET_EMI_JALTARO6D = 0x0000116D,
            RESET_EMI_JALTARO6E = 0x0000116E,
            RESET_EMI_JALTARO6F = 0x0000116F,
            RESET_EMI_JALTARO70 = 0x00001170,
            RESET_EMI_JALTARO71 = 0x00001171,
            RESET_EMI_JALTARO72 = 0x00001172,
            RESET_EMI_JALTARO73 = 0x00001173,
            RESET_EMI_JALTARO74 = 0x00001174,
            RESET_EMI_JALTARO75 = 0x00001175,
            RESET_EMI_JALTARO76 = 0x00001176,
            RESET_EMI_JALTARO77 = 0x00001177,
            RESET_EMI_JALTARO78 = 0x00001178,
            RESET_EMI_JALTARO79 = 0x00001179,
            RESET_EMI_JALTARO7A = 0x0000117A,
            RESET_EMI_JALTARO7B = 0x0000117B,
            RESET_EMI_JALTARO7C = 0x0000117C,
            RESET_EMI_JALTARO7D = 0x0000117D,
            RESET_EMI_JALTARO7E = 0x0000117E,
            RESET_EMI_JALTARO7F = 0x0000117F,
            RESET_EMI_JALTARO80 = 0x00001180,
            RESET_EMI_JALTARO81 = 0x00001181,
            RESET_EMI_JALTARO82 = 0x00001182,
            RESET_EMI_JALTARO83 = 0x00001183,
            RESET_EMI_JALTARO84 = 0x00001184,
            RESET_EMI_JALTARO85 = 0x00001185,
            RESET_EMI_JALTARO86 = 0x00001186,
            RESET_EMI_JALTARO87 = 0x00001187,
            RESET_EMI_JALTARO88 = 0x00001188,
            RESET_EMI_JALTARO89 = 0x00001189,
            RESET_EMI_JALTARO8A = 0x0000118A,
            RESET_EMI_JALTARO8B = 0x0000118B,
            RESET_EMI_JALTARO8C = 0x0000118C,
            RESET_EMI_JALTARO8D = 0x0000118D,
            RESET_EMI_JALTARO8E = 0x0000118E,
            RESET_EMI_JALTARO8F = 0x0000118F,
            RESET_EMI_JALTARO90 = 0x00001190,
            RESET_EMI_JALTARO91 = 0x00001191,
            RESET_EMI_JALTARO92 = 0x00001192,
            RESET_EMI_JALTARO93 = 0x00001193,
            RESET_EMI_JALTARO94 = 0x00001194,
            RESET_EMI_JALTARO95 = 0x00001195,
            RESET_EMI_JALTARO96 = 0x00001196,
            RESET_EMI_JALTARO97 = 0x00001197,
            RESET_EMI_JALTARO98 = 0x00001198,
            RESET_EMI_JALTARO99 = 0x00001199,
            RESET_EMI_JALTARO9A = 0x0000119A,
            RESET_EMI_JALTARO9B = 0x0000119B,
            RESET_EMI_JALTARO9C = 0x0000119C,
            RESET_EMI_JALTARO9D = 0x0000119D,
            RESET_EMI_JALTARO9E = 0x0000119E,
            /// <summary>
            /// The trailing comment marks JALTARO9F as the null value, so it is not just another
            /// index.
            /// </summary>
            RESET_EMI_JALTARO9F = 0x0000119F,       // Nulova hodnota

            /// <summary>
            /// This single code sits at 0x12FF, between the jaltaro range (0x11xx) and the PFC output
            /// range (0x13xx).
            /// </summary>
            RESET_EMI_AMAXALL = 0x000012FF,

            /// <summary>
            /// Each output code is 0x1300 plus the output number. Output 12 is 0x130C and output 31
            /// is 0x131F.
            /// </summary>
            RESET_PFC_OUTPUT0 = 0x00001300,
            RESET_PFC_OUTPUT1 = 0x00001301,
            RESET_PFC_OUTPUT2 = 0x00001302,
            RESET_PFC_OUTPUT3 = 0x00001303,
            RESET_PFC_OUTPUT4 = 0x00001304,
            RESET_PFC_OUTPUT5 = 0x00001305,
            RESET_PFC_OUTPUT6 = 0x00001306,
            RESET_PFC_OUTPUT7 = 0x00001307,
            RESET_PFC_OUTPUT8 = 0x00001308,
            RESET_PFC_OUTPUT9 = 0x00001309,
            RESET_PFC_OUTPUT10 = 0x0000130A,
            RESET_PFC_OUTPUT11 = 0x0000130B,
            RESET_PFC_OUTPUT12 = 0x0000130C,
            RESET_PFC_OUTPUT13 = 0x0000130D,
            RESET_PFC_OUTPUT14 = 0x0000130E,
            RESET_PFC_OUTPUT15 = 0x0000130F,
            RESET_PFC_OUTPUT16 = 0x00001310,
            RESET_PFC_OUTPUT17 = 0x00001311,
            RESET_PFC_OUTPUT18 = 0x00001312,
            RESET_PFC_OUTPUT19 = 0x00001313,
            RESET_PFC_OUTPUT20 = 0x00001314,
            RESET_PFC_OUTPUT21 = 0x00001315,
            RESET_PFC_OUTPUT22 = 0x00001316,
            RESET_PFC_OUTPUT23 = 0x00001317,
            RESET_PFC_OUTPUT24 = 0x00001318,
            RESET_PFC_OUTPUT25 = 0x00001319,
            RESET_PFC_OUTPUT26 = 0x0000131A,
            RESET_PFC_OUTPUT27 = 0x0000131B,
            RESET_PFC_OUTPUT28 = 0x0000131C,
            RESET_PFC_OUTPUT29 = 0x0000131D,
            RESET_PFC_OUTPUT30 = 0x0000131E,
            /// <summary>
            /// The trailing comment marks OUTPUT31 as the null value, as it does for JALTARO9F.
            /// </summary>
            RESET_PFC_OUTPUT31 = 0x0000131F,      // Nulova hodnota

            // Io platform
            RESET_IO_UI = 0x00001400,
            /// <summary>
            /// NONE is 0x64 (100 decimal), which no other member uses. It is the "no code" result
            /// from GetResetCode. Because it is not zero, a default-initialised value is never
            /// NONE.
            /// </summary>
            NONE = 0x64,
            /// <summary>
            /// Codes ENVIS.DAL QuadetorDeviceOperations handles itself: SMY/Z erase of the main and
            /// S-profile archives (done by writing the status / profile time back) and stopping the
            /// application of an IWMbsTcp device. No caller in these sources issues them and no
            /// device value is known; the values only keep them distinct from every other code.
            /// </summary>
            SMYZ_Erase_Main = 0x7F000001,
            SMYZ_Erase_SPmain = 0x7F000002,
            KillApliation = 0x7F000003,
        }


        /// <summary>
        /// The value is stored as UInt16, so any new length must stay at or below 65535.
        /// </summary>
        public static readonly UInt16 CommBufLength = 7400;


    }
}
