/*
 * Collects device identity, hardware flags, power-fail data and diagnostics read from a
 * UniversalConfigs source, and turns them into a summary for display. FromUNI fills most fields
 * from the config item returned by GetConfIC("DevV"), using a missing-value default for each read:
 * NaN for floats, 0xffffffff for some unsigned items, 0 for the rest. It also decodes two 32-bit
 * words into boolean flags and reassembles a debug text buffer. FromUNI2 reads only the bootloader
 * version, and FromDevM sets ProductionNumber from device-type checks. GetSummary builds a fresh
 * instance, calls FromUNI on it, and turns its fields into SummaryItems in two groups, returning
 * null if anything throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QUADETOR.Structures
{
    public class DevV
    {
        
        /// <summary>
        /// Used only by GetSummary to record an exception before it returns null.
        /// </summary>
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Config index of the "DevV" item as found by FromUNI; GetSummary passes it on to the
        /// SummaryRow.
        /// </summary>
        public int ic;
        public int Spp;
        public int Samples;
        public int BufferSize;
        public int SampleSetSize;
        public int HW;
        public int Modbus_Special;
        public int Module_Supp;
        public int Module_Active;
        public int A_fixed;
        public int ETH_Speed;
        public int MAX_I;
        /// <summary>
        /// Stays null when the config has no "TiHist" item; GetSummary then passes null instead of
        /// a joined string.
        /// </summary>
        public ushort[] TiHist;

        public String STM_DEV_ID;
        public String STM_REV_ID;
        public String STM_SIZE;
        public String NAND_Model;
        public String BOOTLOADER;
        public string LcdController;



        /// <summary>
        /// This flag block, from ch4 to isExtRam, is filled from bits 0 to 30 of the B1 word in the
        /// order FromUNI assigns them, not in declaration order. isOversampling is the exception:
        /// it comes from bit 10 of B2.
        /// </summary>
        public bool ch4;
        public bool delta;
        public bool aron;
        public bool CT;
        
        public bool p3;
        public bool c4x1p;

        public bool isBattery;
        public bool isRTC;


        public bool is485;
        public bool is485_2;
        public bool isUSB;
        public bool isETH;
        public bool isES_1;
        public bool isES_2;
        public bool isZB;
        public bool isWF;
        public bool isMbus;
        public bool isLCD;
        public bool isSD;
        public bool isMM;
        public bool isTMP;
        public bool isNAND;
        public bool isDI;
        public bool isDC;
        public bool isFlex;
        public bool isSampler;
        public bool isSamplerA;
        public bool isGact;
        public bool isGele;
        public bool isCalibrated;
        public bool isExtRam;
        public bool isOversampling;

        /// <summary>
        /// Filled from bits 0 to 13 of the B2 word: isA is bit 0 and isEdCrcFail is bit 13, with
        /// isOversampling at bit 10 between isAmm and isComS.
        /// </summary>
        public bool isA;
        public bool isAmain;
        public bool isAelmeter;
        public bool isAlog;
        public bool isAevent;
        public bool isAgo;
        public bool isApq;
        public bool isAhdo;
        public bool isAflc;
        public bool isAmm;

        public bool isComS;
        public bool isTiSrc;

        
        public bool isEdCrcFail;


        public int HW_Modules;
        public int RTC_SYNC;
        /// <summary>
        /// NaN when the config lacks the item, so it can be told apart from a real zero reading.
        /// </summary>
        public float RTC_SYNC_ACT;
        public int ED_SIZE;
        public int BUSFAULT;
        public int LB_REP_RES;
        public float VbatRTC;
        /// <summary>
        /// These times start at DateTime.MinValue. FromUNI replaces them with milisecondsToTime
        /// results, and it checks FFW_TIME and BFW_TIME against MinValue to decide whether the
        /// matching version text is kept.
        /// </summary>
        public DateTime LastTimeSet = DateTime.MinValue;
        public DateTime LastTimeSync = DateTime.MinValue;
        public DateTime CalTime = DateTime.MinValue;
        public DateTime BuildTime = DateTime.MinValue;
        public DateTime FFW_TIME = DateTime.MinValue;
        public DateTime BFW_TIME = DateTime.MinValue;
        public DateTime Tamper_TS = DateTime.MinValue;
        public string FFW_FV = "";
        public string BFW_FV = "";

        /// <summary>
        /// Set by FromUNI as the raw device count divided by 100. GetSummary scales this further,
        /// depending on isSMP133.
        /// </summary>
        public float PF_SAVE_TIME;
        public float PF_FREE_TIME;
        public int TimeON;
        public int TOU;

        /// <summary>
        /// SD1 holds a status word and SD2 holds "size/free MB". Both are empty when the device
        /// reports no SD_STATUS.
        /// </summary>
        public string SD1 = "";
        public string SD2 = "";
        public int PF_REASON;
        public int PF_ResetCnt;
        public int PF_WatchDCnt;
        public int BFD_TIME;


        public String debugText;
        public String ldebugText;

        /// <summary>
        /// Set to true only when the separate PF_SAVE_TIME item exists. FromUNI never sets it back
        /// to false. GetSummary uses it to choose how WDT and WDV are scaled and labelled.
        /// </summary>
        public bool H7PF;
        public int WDT;
        public int WDV;
        public float AKUT;
        public float AKUV;

        public float Vref;
        public float Vdd;
        public float Va;

        public float Vref2;
        public float Vpwr;
        /// <summary>
        /// Holds per-phase range codes such as "L1:R0 L2:R1 L3:R2 L4:R0", or is empty when the item
        /// is missing.
        /// </summary>
        public string currRange = "";
        public float MIN_U;
        public float MIN_I;
        public int CON_CHG;
        
        public int CON_CRC;

        /// <summary>
        /// When present, this array takes precedence over CON_CRC in the summary, shown as one hex
        /// string.
        /// </summary>
        public ushort[] CON_CRC2;
        /// <summary>
        /// BwdgMt is DR8 divided by 5, and BwdgP is DR9 as-is; both are stored as display strings.
        /// </summary>
        public string BwdgMt = "";
        public string BwdgP = "";


        /// <summary>
        /// Splits v into 32 booleans, where index i is bit i. For example, v = 5 gives true at
        /// indices 0 and 2. A negative v sets index 31.
        /// </summary>
        private bool[] U32ToBool(int v)
        {
            bool[] x = new bool[32];
            for (int i = 0; i < 32; i++)
            {
                x[i] = (v & (1 << i)) != 0;
            }
            return (x);
        }

        public string ProductionNumber = "";
        /// <summary>
        /// The checks run only inside the DT_SKUPINA_ENERGOMER group and are evaluated in sequence,
        /// so a later match overwrites an earlier one. The last two are mutually exclusive on
        /// DT_PCB116_CT. If nothing matches, ProductionNumber keeps its previous value. Exceptions
        /// are passed to Zapamatuj.LogException instead of being thrown.
        /// </summary>
        public void FromDevM(QUADETOR.Lib.DeviceManager devM)
        {
            try
            {

                if (devM.isD(QUADETOR.Lib.EDeviceType.DT_SKUPINA_ENERGOMER))
                {
                    if (devM.isD(QUADETOR.Lib.EDeviceType.DT_PCB136_CT_slave) && devM.isD(QUADETOR.Lib.EDeviceType.DT_PCB118_ZZ))
                    {
                        ProductionNumber = "16.63.9105";
                        //Výrobní číslo: 16.63.9105     pre 3P ZZ
                    }
                    if (devM.isD(QUADETOR.Lib.EDeviceType.DT_PCB118_PASSIVE) && !devM.isD(QUADETOR.Lib.EDeviceType.DT_PCB116_CT))
                    {
                        ProductionNumber = "16.63.1105";
                    }
                    if (devM.isD(QUADETOR.Lib.EDeviceType.DT_PCB118_PASSIVE) && devM.isD(QUADETOR.Lib.EDeviceType.DT_PCB116_CT))
                    {
                        ProductionNumber = "16.64.1105";
                    }
                }
            }

            catch (Exception err)
            {
                QUADETOR.Lib.Zapamatuj.LogException(err);
            }
        }


        /// <summary>
        /// Reads from config index 1, not from the "DevV" index. The high byte goes in parentheses
        /// and the low byte is shown divided by 10. For example, bl = 533 gives 533/256 = 2 and 533
        /// &amp; 255 = 21, so the result is "(2) 2.1". If bl is 0, BOOTLOADER is left unchanged.
        /// Any exception is silently ignored.
        /// </summary>
        public void FromUNI2(UniversalConfigs uni)
        {
            try
            {
                int bl = uni.GetValue<int>(1, "BootloaderVersion2", 0);
                if (bl != 0)
                {
                    string x = "";
                    x = "(" + (bl / 256).ToString() + ")";
                    int b2 = (bl & 255);

                    // Replacing the comma keeps a dot separator in cultures whose decimal mark is
                    // a comma.
                    BOOTLOADER = x + " " + String.Format("{0:0.0}", b2 / 10f).Replace(',', '.');



                }
            }catch
            
            {}
        }

        /// <summary>
        /// Maps a range code of 0 to R0 and 1 to R1; every other value, including any unexpected
        /// one, becomes R2.
        /// </summary>
        string GetRozsah(uint val)
        {
            if (val == 0) return ("R0");
            if (val == 1) return ("R1");
            return ("R2");
        }
        public void FromUNI(UniversalConfigs uni)
        {
            // The catch below swallows any exception. A failure part-way stops the remaining
            // reads, so fields already assigned keep their new values and later fields keep
            // whatever they held before.
            try
            {

                int MyIc = uni.GetConfIC("DevV");

                ic = MyIc;
                Spp = uni.GetValue<int>(MyIc, "Spp", 0);
                Samples = uni.GetValue<int>(MyIc, "Samples", 0);
                BufferSize = uni.GetValue<int>(MyIc, "BufferSize", 0);
                SampleSetSize = uni.GetValue<int>(MyIc, "SampleSetSize", 0);
                HW = uni.GetValue<int>(MyIc, "HW", 0);
                Modbus_Special = uni.GetValue<int>(MyIc, "Modbus_Special", 0);
                Module_Supp = uni.GetValue<int>(MyIc, "Module_Supp", 0);
                Module_Active = uni.GetValue<int>(MyIc, "Module_Active", 0);
                A_fixed = uni.GetValue<int>(MyIc, "A_fixed", 0);
                ETH_Speed = uni.GetValue<int>(MyIc, "ETH_Speed", 0);
                MAX_I = uni.GetValue<int>(MyIc, "MAX_I", 0);
                HW_Modules = uni.GetValue<int>(MyIc, "HW_MODULES", 0);
                RTC_SYNC = uni.GetValue<int>(MyIc, "RTC_SINC", 0);
                RTC_SYNC_ACT = uni.GetValue<float>(MyIc, "RTC_SYNC_ACT", float.NaN);
                VbatRTC = uni.GetValue<float>(MyIc, "VbatRTC", float.NaN);
                
                
                // These config values are millisecond counts and are read as ulong before
                // conversion.
                LastTimeSet = Types.QUADETORTime.milisecondsToTime(uni.GetValue<ulong>(MyIc, "LastTimeSet", 0));
                LastTimeSync = Types.QUADETORTime.milisecondsToTime(uni.GetValue<ulong>(MyIc, "LastTimeSync", 0));
                CalTime = Types.QUADETORTime.milisecondsToTime(uni.GetValue<ulong>(MyIc, "CalTime", 0));
                BuildTime = Types.QUADETORTime.milisecondsToTime(uni.GetValue<ulong>(MyIc, "BuildTime", 0));
                Tamper_TS = Types.QUADETORTime.milisecondsToTime(uni.GetValue<ulong>(MyIc, "Tamper_TS", 0));



                int vSTM_DEV_ID = uni.GetValue<int>(MyIc, "STM_DEV_ID", 0);
                int vSTM_REV_ID = uni.GetValue<int>(MyIc, "STM_REV_ID", 0);
                // The raw number is formatted with a " kB" suffix, so STM_SIZE is text and not a
                // number.
                STM_SIZE = uni.GetValue<int>(MyIc, "STM_SIZE", 0).ToString() + " kB";



                STM_DEV_ID = QUADETOR.Lib.Zapamatuj.Get_STM_DEV_ID(vSTM_DEV_ID);
                // Zapamatuj turns the raw IDs into text; the revision lookup also needs the device
                // ID.
                STM_REV_ID = QUADETOR.Lib.Zapamatuj.Get_STM_REV_ID(vSTM_DEV_ID, vSTM_REV_ID);

                
                NAND_Model = uni.GetValue<string>(MyIc,"NAND_MODEL","");
                // Trim removes '\0' padding from both ends of the string, so a zero-filled name
                // becomes empty.
                NAND_Model = NAND_Model.Trim('\0');

                int lcdc = uni.GetValue<int>(MyIc,"LcdController",0);
                // Only codes 0, 1 and 2 are mapped. Any other code leaves LcdController at its
                // previous value, which is null on a fresh instance.
                if (lcdc == 0) LcdController = "---";
                if (lcdc == 1) LcdController = "NT39016D";
                if (lcdc == 2) LcdController = "ST7272A";


                TiHist = uni.GetValue<ushort[]>(MyIc, "TiHist", null);

                // 0xffffffff is the default that marks an item as absent; the next test relies on
                // it.
                uint PF_TIME = uni.GetValue<uint>(MyIc, "PF_TIME", 0xffffffff);
                uint PF_SAVE_TIME_MSEC  = uni.GetValue<uint>(MyIc, "PF_SAVE_TIME",0xffffffff);
                uint PF_FREE_TIME_MSEC  = uni.GetValue<uint>(MyIc, "PF_FREE_TIME", 0xffffffff);

                // When the separate millisecond item is present, both separate values are used and
                // H7PF is set. Otherwise the packed PF_TIME is split: the low 16 bits give the
                // save time and the high 16 bits give the free time. For example, PF_TIME =
                // 0x00C80064 gives 100/100 = 1.0 and 200/100 = 2.0. If PF_TIME is missing too,
                // both become 0xffff/100 = 655.35.
                if (PF_SAVE_TIME_MSEC != 0xffffffff)
                {
                    PF_SAVE_TIME = ((float)PF_SAVE_TIME_MSEC) / 100.0f;
                    PF_FREE_TIME = ((float)PF_FREE_TIME_MSEC) / 100.0f;
                    H7PF = true;
                }
                else
                {
                    PF_SAVE_TIME = ((float)((PF_TIME & 0xffff)) / 100.0f);
                    PF_FREE_TIME = ((float)((PF_TIME >> 16)) / 100.0f);
                }


                TimeON = (int)uni.GetValue<uint>(MyIc,"TimeON",0);
                TOU  = (int)uni.GetValue<uint>(MyIc,"TOUs",0);

                PF_REASON = (int)uni.GetValue<uint>(MyIc, "PF_REASON", 0);
                // Counters are read as ushort, so they range from 0 to 65535 before being widened
                // to int.
                PF_ResetCnt = uni.GetValue<ushort>(MyIc, "PF_ResetCnt", 0);
                PF_WatchDCnt = uni.GetValue<ushort>(MyIc, "PF_WatchDCnt", 0);

                WDT = uni.GetValue<ushort>(MyIc, "WDT", 0);

                WDV = uni.GetValue<ushort>(MyIc, "WDV", 0);

		        AKUT = uni.GetValue<float>(MyIc, "AKUT", float.NaN);
                AKUV = uni.GetValue<float>(MyIc, "AKUV", float.NaN);

                Vref = uni.GetValue<float>(MyIc, "Vref", float.NaN);
                Vdd = uni.GetValue<float>(MyIc, "Vdd", float.NaN);
                Va = uni.GetValue<float>(MyIc, "Va", float.NaN);

                Vref2 = uni.GetValue<float>(MyIc, "Vref2", float.NaN);
                Vpwr = uni.GetValue<float>(MyIc, "Vpwr", float.NaN);
                MIN_U = uni.GetValue<float>(MyIc, "MIN_U", float.NaN);
                MIN_I = uni.GetValue<float>(MyIc, "MIN_I", float.NaN);

                CON_CHG = uni.GetValue<byte>(MyIc, "CON_CHG",0);
                CON_CRC = uni.GetValue<ushort>(MyIc, "CON_CRC",0);
                CON_CRC2 = uni.GetValue<ushort[]>(MyIc, "CON_CRC2",null);
                


                // For example, DR8 = 12 gives "2.4". The float is formatted in the current
                // culture, so the decimal mark can vary.
                BwdgMt = (uni.GetValue<ushort>(MyIc, "DR8",0) / 5.0f).ToString();
                BwdgP = uni.GetValue<ushort>(MyIc, "DR9",0).ToString();

                ED_SIZE = uni.GetValue<int>(MyIc, "ED_SIZE",0);
                BUSFAULT = uni.GetValue<int>(MyIc, "BUSFAULT",0);
                // A default of 1100 is what GetSummary treats as "no value" and shows as "- -".
                LB_REP_RES = uni.GetValue<int>(MyIc, "LB_REP_RES",1100);


                // These items are in seconds. Multiplying by 1000UL converts them to milliseconds
                // in ulong, so large uint values do not wrap. For example, 100 becomes 100000.
                FFW_TIME = Types.QUADETORTime.milisecondsToTime(uni.GetValue<uint>(MyIc, "FFW_TIME",0) * 1000UL);
                BFW_TIME = Types.QUADETORTime.milisecondsToTime(uni.GetValue<uint>(MyIc, "BFW_TIME",0) * 1000UL);

                FFW_FV = uni.GetValue<String>(MyIc, "FFW_FV","").Trim('\0');
                BFW_FV = uni.GetValue<string>(MyIc, "BFW_FV","").Trim('\0');

                // A firmware version string is only kept when its matching build time is not
                // MinValue.
                if (FFW_TIME == DateTime.MinValue) FFW_FV = "";
                if (BFW_TIME == DateTime.MinValue) BFW_FV = "";

                BFD_TIME = uni.GetValue<int>(MyIc,"UG_BTimeout",0);
                uint SD_STATUS = uni.GetValue<uint>(MyIc, "SD_STATUS", 0xffffffff);
                uint SD_CMD = uni.GetValue<uint>(MyIc, "SD_CMD",0xffffffff);
                uint SD_FREE = uni.GetValue<uint>(MyIc, "SD_FREE",0xffffffff);
                uint SD_SIZE = uni.GetValue<uint>(MyIc, "SD_SIZE", 0xffffffff);

                // A missing SD_STATUS clears both strings. In that case SD_CMD, SD_FREE and
                // SD_SIZE are not used.
                if (SD_STATUS == 0xffffffff)
                {
                    SD1 = "";
                    SD2 = "";
                }
                else
                {
                    // Status values 2 to 6 are checked before SD_CMD, so they take precedence over
                    // "Writing". A status of 0 with SD_CMD 2 shows "Writing". Status 1, or any
                    // value above 6 without a write command, leaves SD1 unchanged.
                    if (SD_STATUS == 4) SD1 = "Removed";
                    else if (SD_STATUS == 3) SD1 = "Formatting";
                    else if (SD_STATUS == 2) SD1 = "Full";
                    else if (SD_STATUS == 5) SD1 = "Suspended";
                    else if (SD_STATUS == 6) SD1 = "Error";
                    else if (SD_CMD == 2) SD1 = "Writing";
                    else if (SD_STATUS == 0) SD1 = "OK";


                    // Size comes first and free space second. A missing size or free value prints
                    // as 4294967295.
                    SD2 = String.Format("{0}/{1} MB",SD_SIZE,SD_FREE);
                }

                uint inRange = uni.GetValue<uint>(MyIc, "currRange", 0xffffffff);
                if (inRange == 0xffffffff)
                {
                    currRange = "";
                }
                else
                {
                    // Each phase has one byte, with L1 in the top byte. For example, 0x00010200
                    // gives "L1:R0 L2:R1 L3:R2 L4:R0".
                    currRange = "L1:" + GetRozsah((inRange >> 24)&0xff) + " L2:" + GetRozsah((inRange >> 16) & 0xff) + " L3:" + GetRozsah((inRange >> 8) & 0xff) + " L4:" + GetRozsah((inRange>>0) & 0xff);
                }


                // If the item is missing, debugText keeps its previous value.
                byte[] DEBUG_TEXT = uni.GetValue<byte[]>(MyIc, "DEBUG_TEXT", null);

                if (DEBUG_TEXT != null)
                {
                    int MyPostOld = Array.IndexOf(DEBUG_TEXT, (byte)0);

                    // The simple case covers three situations: there is no zero byte, the first
                    // zero is the last byte, or a zero follows it directly. Text is then taken
                    // from the start up to the first zero, or the whole buffer if there is none.
                    if (!(MyPostOld >= 0 && MyPostOld + 1 < DEBUG_TEXT.Length && DEBUG_TEXT[MyPostOld + 1] != (byte)0))
                    {
                        int dl = MyPostOld >= 0 ? MyPostOld : DEBUG_TEXT.Length;
                        debugText = Encoding.ASCII.GetString(DEBUG_TEXT, 0, dl);
                    }
                    else
                    {

                       
                        // In the other case, the segment after the first zero, up to the next zero
                        // or the end, is placed before the segment before it. For example, bytes C
                        // D 0 A B 0 give "AB" then "CD", so the result is "ABCD". The search in
                        // the first segment finds no zero, because MyPostOld is the first one, so
                        // rLen equals MyPostOld.
                        int lStart = MyPostOld >= 0 ? MyPostOld + 1 :0;
                        int lMaxLength = DEBUG_TEXT.Length - lStart;
                        int lnextZeroPos = Array.IndexOf(DEBUG_TEXT,(byte)0,lStart,lMaxLength);
                        int llen = lnextZeroPos >= 0 ? lnextZeroPos - lStart : lMaxLength;

                        int rStart = 0;
                        int rMaxLength = MyPostOld >= 0 ? MyPostOld : 0;
                        int rZeroPos = Array.IndexOf(DEBUG_TEXT, (byte)0, rStart, rMaxLength);
                        int rLen = rZeroPos >= 0 ? rZeroPos - rStart : rMaxLength;
                        debugText = Encoding.ASCII.GetString(DEBUG_TEXT, lStart, llen) + Encoding.ASCII.GetString(DEBUG_TEXT, rStart, rLen);
                    }


                }

                
                

                // B1 and B2 are bit masks. If an item is missing it reads as 0, which turns every
                // flag off.
                int B1 = uni.GetValue<int>(MyIc, "B1",0); 
                int B2 = uni.GetValue<int>(MyIc, "B2",0); 

                bool[] v1 = U32ToBool(B1);
                bool[] v2 = U32ToBool(B2);

                // II walks the bits one by one, so the statement order defines the bit layout.
                // Inserting or moving a line shifts every flag after it. Bit 31 of B1 is not used.
                int II = 0;
                ch4 = v1[II++];
                delta = v1[II++];
                aron = v1[II++];
                CT = v1[II++];

                p3 = v1[II++];
                c4x1p = v1[II++];
                isBattery = v1[II++];
                isRTC = v1[II++];
                is485 = v1[II++];
                is485_2 = v1[II++];
                isUSB = v1[II++];
                isETH = v1[II++];
                isES_1 = v1[II++];
                isES_2 = v1[II++];
                isZB = v1[II++];
                isWF= v1[II++];
                isMbus = v1[II++];
                isLCD = v1[II++];
                isSD = v1[II++];
                isMM = v1[II++];
                isTMP = v1[II++];
                isNAND = v1[II++];
                isDI = v1[II++];
                isDC = v1[II++];
                isFlex = v1[II++];
                isSampler = v1[II++];
                isSamplerA = v1[II++];
                isGact = v1[II++];
                isGele = v1[II++];
                isCalibrated = v1[II++];
                isExtRam = v1[II++];

                // II is reset so that B2 is read again from bit 0.
                II = 0;
                isA = v2[II++];
                isAmain = v2[II++];
                isAelmeter = v2[II++];
                isAlog = v2[II++];
                isAevent = v2[II++];
                isAgo = v2[II++];
                isApq = v2[II++];
                isAhdo = v2[II++];
                isAflc = v2[II++];
                isAmm = v2[II++];
                isOversampling = v2[II++];
                isComS = v2[II++];

                isTiSrc = v2[II++];

                
                isEdCrcFail = v2[II++];
           
            }
            catch (Exception) { }

        }
       

        /// <summary>
        /// Uses a new DevV, so nothing from other instances leaks into the result. isSMP133 selects
        /// how the power-fail times are scaled. Any exception is logged and null is returned.
        /// </summary>
        public static QUADETOR.Structures.ConfigSummaryString.SummaryRow GetSummary (UniversalConfigs uni, bool isSMP133 )
        {
            try
            {


                DevV d = new DevV(); 
                d.FromUNI(uni);


                List<ConfigSummaryString.SummaryItem> x = new List<ConfigSummaryString.SummaryItem>();
                
                String group;

                // A null group keeps these first entries outside any named group; the items from
                // GetGlobalTR.Additional onward form the second group.
                group = null;
                ConfigSummaryString.Add("Spp", x, d.Spp, "Spp", group, "");
                ConfigSummaryString.Add("Samples", x, d.Samples, "Samples", group, "");
                ConfigSummaryString.Add("BufferSize", x, d.BufferSize, "BufferSize", group, "");
                ConfigSummaryString.Add("SampleSetSize", x, d.SampleSetSize, "SampleSetSize", group, "");
                ConfigSummaryString.Add("HW", x, d.HW, "HW", group, "");
                // Any nonzero ETH_Speed is shown as 100 Mb/s.
                ConfigSummaryString.Add("ETH_Speed", x, d.ETH_Speed == 0 ? "10 Mb/s" : "100 Mb/s", "ETH_Speed", group, "");
                ConfigSummaryString.Add("Max_I", x, d.MAX_I, "Max_I", group, "");
                ConfigSummaryString.Add("ch4", x, d.ch4, "ch4", group, "");
                ConfigSummaryString.Add("delta", x, d.delta, "delta", group, "");
                ConfigSummaryString.Add("aron", x, d.aron, "aron", group, "");
                ConfigSummaryString.Add("CT", x, d.CT, "CT", group, "");
                
                ConfigSummaryString.Add("c4x1p", x, d.c4x1p, "c4x1p", group, "");

                group = Resources.GlobalTR.Additional;
                ConfigSummaryString.Add("isBattery", x, d.isBattery, "isBattery", group, "");
                ConfigSummaryString.Add("isNAND", x, d.isNAND, "isNAND", group, "");
                ConfigSummaryString.Add("isRTC", x, d.isRTC, "isRTC", group, "");
                ConfigSummaryString.Add("isLCD", x, d.isLCD, "isLCD", group, "");
                ConfigSummaryString.Add("isTMP", x, d.isTMP, "isTMP", group, "");
                ConfigSummaryString.Add("isDI", x, d.isDI, "isDI", group, "");
                ConfigSummaryString.Add("isDC", x, d.isDC, "isDC", group, "");
                ConfigSummaryString.Add("isFlex", x, d.isFlex, "isFlex", group, "");
                ConfigSummaryString.Add("isSampler", x, d.isSampler, "isSampler", group, "");
                ConfigSummaryString.Add("isSamplerA", x, d.isSamplerA, "isSamplerA", group, "");
                ConfigSummaryString.Add("isOversampling", x, d.isOversampling, "isOversampling", group, "");

                // With H7PF set, the values are divided by 1000 under the keys WDT and WDV, so
                // 3300 shows as 3.3. Otherwise the raw values go under WDTd and WDVd.
                if (d.H7PF)
                {
                    ConfigSummaryString.Add("WDT", x, d.WDT / 1000f, "AWD_Threshold", group, "");
                    ConfigSummaryString.Add("WDV", x, d.WDV / 1000f, "AWD_Value", group, "");
                }
                else
                {
                    ConfigSummaryString.Add("WDTd", x, d.WDT , "AWD_Threshold", group, "");
                    ConfigSummaryString.Add("WDVd", x, d.WDV , "AWD_Value", group, "");
                }
                ConfigSummaryString.Add("AKUT", x, d.AKUT, "AKU_Threshold", group, "");
                ConfigSummaryString.Add("AKUV", x, d.AKUV, "AKU_Value", group, "");
                ConfigSummaryString.Add("SD1", x, d.SD1, "SD Card", group, "");
                ConfigSummaryString.Add("SD2", x, d.SD2, "SD Card", group, "");
                ConfigSummaryString.Add("is485", x, d.is485, "is485", group, "");
                ConfigSummaryString.Add("is485_2", x, d.is485_2, "is485_2", group, "");
                ConfigSummaryString.Add("isUSB", x, d.isUSB, "isUSB", group, "");

                ConfigSummaryString.Add("isETH", x, d.isETH, "isETH", group, "");
                ConfigSummaryString.Add("isES_1", x, d.isES_1, "isES_1", group, "");
                ConfigSummaryString.Add("isES_2", x, d.isES_2, "isES_2", group, "");
                ConfigSummaryString.Add("isZB", x, d.isZB, "isZB", group, "");
                ConfigSummaryString.Add("isWF", x, d.isWF, "isWF", group, "");
                ConfigSummaryString.Add("isMbus", x, d.isMbus, "isMbus", group, "");
                
                ConfigSummaryString.Add("isMM", x, d.isMM, "isMM", group, "");
                ConfigSummaryString.Add("LastTimeSet", x, d.LastTimeSet, "LastTimeSet", group, "s");
                ConfigSummaryString.Add("LastTimeSync", x, d.LastTimeSync, "LastTimeSync", group, "s");
                ConfigSummaryString.Add("CalTime", x, d.CalTime, "CalTime", group, "s");
                ConfigSummaryString.Add("BuildTime", x, d.BuildTime, "BuildTime", group, "s");

                ConfigSummaryString.Add("BwdgMt", x, d.BwdgMt, "BwdgMt", group, "");
                ConfigSummaryString.Add("BwdgP", x, d.BwdgP, "BwdgP", group, "");


                ConfigSummaryString.Add("isTiSrc", x, d.isTiSrc, "isTiSrc", group, "");
                ConfigSummaryString.Add("isA", x, d.isA, "isA", group, "");
                ConfigSummaryString.Add("isAmain", x, d.isAmain, "isAmain", group, "");
                ConfigSummaryString.Add("isAelmeter", x, d.isAelmeter, "isAelmeter", group, "");
                ConfigSummaryString.Add("isAlog", x, d.isAlog, "isAlog", group, "");
                ConfigSummaryString.Add("isAevent", x, d.isAevent, "isAevent", group, "");
                ConfigSummaryString.Add("isAgo", x, d.isAgo, "isAgo", group, "");
                ConfigSummaryString.Add("isApq", x, d.isApq, "isApq", group, "");
                ConfigSummaryString.Add("isAhdo", x, d.isAhdo, "isAhdo", group, "");
                ConfigSummaryString.Add("isAflc", x, d.isAflc, "isAflc", group, "");
                ConfigSummaryString.Add("isAmm", x, d.isAmm, "isAmm", group, "");

                ConfigSummaryString.Add("edSize", x, d.ED_SIZE, "edSize", group, "B");

                ConfigSummaryString.Add("FFW_TIME", x, d.FFW_TIME, "Produsction FW", group, "s");
                ConfigSummaryString.Add("FFW_FV", x, d.FFW_FV, "Produsction FW", group, "");

                ConfigSummaryString.Add("BFW_TIME", x, d.BFW_TIME, "Backup FW", group, "s");
                ConfigSummaryString.Add("BFW_FV", x, d.BFW_FV, "Backup FW", group, "");

                ConfigSummaryString.Add("BFD_TIME", x, d.BFD_TIME, Resources.GlobalTR.BackupTimeout, group, "s");
                // The histogram becomes a comma-separated list such as "1,4,0"; a missing
                // histogram stays null.
                ConfigSummaryString.Add("TiHist", x, d.TiHist == null ? null : string.Join<ushort>(",", d.TiHist), "TiHist", group, "s");
                
                ConfigSummaryString.Add("HW_Modules", x, d.HW_Modules, "HW_Modules", group, "");
                ConfigSummaryString.Add("RTC_SYNC", x, d.RTC_SYNC, "RTC_SYNC", group, "");
                ConfigSummaryString.Add("VbatRTC", x, d.VbatRTC, "VbatRTC", group, "V");
                ConfigSummaryString.Add("STM_DEV_ID", x, d.STM_DEV_ID, "STM_DEV_ID", group, "");
                ConfigSummaryString.Add("STM_REV_ID", x, d.STM_REV_ID, "STM_REV_ID", group, "");
                ConfigSummaryString.Add("STM_SIZE", x, d.STM_SIZE, "STM_SIZE", group, "");
                ConfigSummaryString.Add("NAND_Model", x, d.NAND_Model, "NAND_Model", group, "");
                ConfigSummaryString.Add("isExtRam", x, d.isExtRam, "isExtRam", group, "");

                // PF_SAVE_TIME already holds raw/100. In the SMP133 branch it is multiplied by 100
                // and divided by 1000, giving raw/1000, so raw 1500 shows as 1.5. The other branch
                // gives raw/100000, so the same raw value shows as 0.015.
                if (isSMP133)
                {
                    ConfigSummaryString.Add("PF_SAVE_TIME", x, (d.PF_SAVE_TIME*100)/1000f, "PF_SAVE_TIME", group, "s");
                    ConfigSummaryString.Add("PF_FREE_TIME", x, (d.PF_FREE_TIME*100)/1000f, "PF_FREE_TIME", group, "s");
                }
                else
                {
                    ConfigSummaryString.Add("PF_SAVE_TIME", x, d.PF_SAVE_TIME/1000f , "PF_SAVE_TIME", group, "s");
                    ConfigSummaryString.Add("PF_FREE_TIME", x, d.PF_FREE_TIME / 1000f, "PF_FREE_TIME", group, "s");
                }
                ConfigSummaryString.Add("PF_ResetCnt", x, d.PF_ResetCnt, "PF_ResetCnt", group, "");
                ConfigSummaryString.Add("PF_WatchDCnt", x, d.PF_WatchDCnt, "PF_WatchDCnt", group, "");

                string s;
                // Codes 1 and 2 get names. For other codes, if bit 8 or 9 is set, the text is "WD"
                // with the low byte, so 0x0205 gives "WD (5)". Otherwise the plain number is
                // shown.
                switch (d.PF_REASON)
                {
                    case 1: s = "Normal (1)"; break;
                    case 2: s = "Reset (2)"; break;
                    default:
                        s = (d.PF_REASON & 0x0300) != 0 ? "WD (" + (d.PF_REASON & 0xff).ToString() + ")" : d.PF_REASON.ToString(); break;
                }
                ConfigSummaryString.Add("PF_REASON", x, s, "PF_REASON", group, "");


                // TimeON is in seconds. For example, 3725 is shown as 01:02:05.
                ConfigSummaryString.Add("TimeON", x, new TimeSpan(0, 0, d.TimeON), "TimeON", group, "");
                ConfigSummaryString.Add("CON_CHG", x, d.CON_CHG, "CON_CHG", group, "");

                // Without CON_CRC2, the single CON_CRC is shown in decimal. With it, each word
                // adds four hex digits, so { 0x12AB, 0x0003 } gives "12AB0003". An empty array
                // gives an empty string.
                if (d.CON_CRC2 == null)
                {
                    s = d.CON_CRC.ToString();
                }
                else
                {
                    s = "";
                    for (int i = 0; i < d.CON_CRC2.Length; i++) s += d.CON_CRC2[i].ToString("X4");
                }
                               ConfigSummaryString.Add("CON_CRC2", x, s, "CON_CRC2", group, "");




               
                ConfigSummaryString.Add("LB_REP_RES", x, d.LB_REP_RES == 1100 ? "- -" : d.LB_REP_RES.ToString(), "LB_REP_RES", group, "");

                // The row is titled with GlobalTR.Advanced and tagged with the config index found
                // by FromUNI.
                return new ConfigSummaryString.SummaryRow(Resources.GlobalTR.Advanced, x, d.ic);
            }
            catch (Exception err)
            {
                log.Error(err);
            }
            return null;
        }

    
    }
}
