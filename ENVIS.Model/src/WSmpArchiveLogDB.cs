/*
 * Represents one entry of the instrument's event log. The parsing constructor stores the
 * measurement and configuration, then fromByteArray checks the 29-byte record and fills the key;
 * toByteArray writes the same layout back. Display properties turn the key into text: EventTypeC
 * looks up a name in the static eventTypeTable, Additionalc formats the 64-bit extra value
 * according to the event type, and ToString joins the local times with both. SmpArchiveLogDB_NP is
 * the same record marked non-persistent.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using DevExpress.Xpo;

using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

using QUADETOR.Structures;

namespace ENVIS.Model
{
//! Archiv logu [SMP-4]
public class SmpArchiveLogDB : SmpArchiveBase
{
    /// <summary>
    /// The whole struct is the XPO key, so its fields together identify a log record.
    /// </summary>
    [Persistent, Key]
    public SmpArchiveLOGDBKey key;

    /// <summary>
    /// In this file, only the parsing constructor sets this field.
    /// </summary>
    public SmpConfigsDB conf;

    /// <summary>
    /// For an instantaneous event, start and end are equal, so the range has zero length.
    /// </summary>
    public override DateRange GetDateRange()
    {
        return new DateRange(key.Time, key.endTime);
    }
    /// <summary>
    /// The fields take 1 + 2 + 8 + 8 + 8 = 27 bytes of the 29-byte buffer, and the checksum written
    /// by genCrc follows them. This value must match the size allocated in toByteArray.
    /// </summary>
    public override ushort getArcLen()
    {
        return 26 + 3;
    }
    public override void fromByteArray(ByteArray data)
    {
        // The zero byte and checksum are checked before any field is read. Setting counter to 1
        // then skips the leading zero byte, so the first read starts at the event type.
        checkZeroAndCRC(data);
        data.counter = 1;
        key.EventTypeId = data.read_u16_BE();
        // Times are stored as big-endian u64 milliseconds and converted through QUADETORTime in
        // both directions.
        key.Time = QUADETORTime.milisecondsToTime(data.read_u64_BE());
        key.endTime = QUADETORTime.milisecondsToTime(data.read_u64_BE());
        key.Additional = data.read_u64_BE();
    }

    public override ByteArray toByteArray()
    {
        // The layout mirrors fromByteArray field for field: a zero byte, then the big-endian type,
        // start, end and extra value, then the CRC. Changing the order in one method without the
        // other breaks round-tripping.
        ByteArray structure = new ByteArray(26 + 3);
        structure.counter = 0;
        structure.append_u8(0);
        structure.append_u16_BE(key.EventTypeId);
        structure.append_u64_BE(QUADETORTime.timeToMiliseconds(key.Time));
        structure.append_u64_BE(QUADETORTime.timeToMiliseconds(key.endTime));
        structure.append_u64_BE(key.Additional);
        structure.genCrc();
        return structure;
    }

    /// <summary>
    /// Returns a copy of the key struct, so it gives read-only access to the key fields for
    /// display.
    /// </summary>
    [NonPersistent, QuantityDescript(null, null)]
    public SmpArchiveLOGDBKey keyP { get { return key; } }
    /// <summary>
    /// Builds the duration text from TimeSpan.ToString.
    /// </summary>
    [NonPersistent, QuantityDescript("Duration", "s", "Time")]
    public string DurationC
    {
        get
        {
            string tmpArr = ((key.endTime - key.Time)).ToString();
            // Longer strings carry a seven-digit fraction, and cutting four characters leaves
            // milliseconds. For example, 1.5 s gives "00:00:01.5000000", which becomes
            // "00:00:01.500". A whole-second span such as "00:00:05" is 8 characters long and
            // stays as it is.
            if (tmpArr.Length > 10)
            {
                tmpArr = tmpArr.Remove(tmpArr.Length - 4);
            }
            return tmpArr;
        }
    }
    /// <summary>
    /// The raw TimeSpan behind DurationC, without the string trimming.
    /// </summary>
    public TimeSpan Trvani { get { return key.endTime - key.Time; } }
    [NonPersistent, QuantityDescript("type", "", "Log")]
    public string EventTypeC
    {
        get
        {
            // Unknown ids fall through to a generic text with the id as four hex digits. For
            // example, id 600 ends in "(0x0258)".
            if (eventTypeTable != null && eventTypeTable.ContainsKey(key.EventTypeId))
            {
                return ((string)eventTypeTable[key.EventTypeId]);
            }
            return global::Resources.GlobalTR.UndefinedType + "(0x" + key.EventTypeId.ToString("X4") + ")";
        }
    }

    [QuantityDescript("info", "", "Log")]
    public string Additionalc
    {
        get
        {
            string add = "";
            // The meaning of Additional depends on the event type, so each group of types formats
            // it differently. Any type not listed here goes through ULongToStr.
            switch (key.EventTypeId)
            {
                case ((ushort)SMP4hard.logEvents.WDG_RESET):
                // The raw ids 512 to 518 share the decimal address format with watchdog resets.
                case 512:
                case 513:
                case 514:
                case 515:
                case 516:
                case 517:
                case 518:
                    add = "adr: " + (key.Additional).ToString(); break;
                case ((ushort)SMP4hard.logEvents.CLEAR_DATA_ERR):
                    // The top 16 bits are printed as a decimal error code. The lower 48 bits
                    // follow directly, formatted by ULongToStr, with no separator between the two
                    // parts.
                    add = "ErrCode: " + ((key.Additional >> 48)).ToString() + QUADETOR.Types.QUADETORConvert.ULongToStr(((key.Additional) & 0x0000FFFFFFFFFFFF)); break;
                case ((ushort)SMP4hard.logEvents.FLEX_NOT_CONNECTED):
                    add = "F" + (key.Additional).ToString(); break;
                case ((ushort)SMP4hard.logEvents.FLEX_CONNECTED):
                    add = GetFeederStr(key.Additional); break;
                case ((ushort)SMP4hard.logEvents.FIRMWARE_UPDATE):
                    add = "Version: " + (key.Additional).ToString(); break;
                case ((ushort)SMP4hard.logEvents.POWER_DOWN):
                case ((ushort)SMP4hard.logEvents.BOOT):
                    // Hex without padding, so 255 prints as "0xFF".
                    add = string.Format("0x{0:X}", key.Additional); break;
                default:
                    add = QUADETOR.Types.QUADETORConvert.ULongToStr(key.Additional); break;
            }
            return add;

        }
    }

    /// <summary>
    /// Decodes a connected FLEX unit from the low 32 bits of the extra value; the upper 32 bits are
    /// dropped by the cast. Bits 0 to 7 hold the address, bits 8 to 23 the serial number and bits
    /// 24 to 31 a type byte. The low nibble of the type byte picks the model and the high nibble
    /// the phase code. For example, 0x12003405 gives address 5, serial 0x34 = 52 and type 0x12,
    /// which is model 2 with phase code 1. The result is "F5: SPQ-I300-4xxx(nr.52)".
    /// </summary>
    private string GetFeederStr(ulong data)
    {
        uint data32 = (uint)data;
        uint adr = data32 & (0xFF);
        uint serialNr = (data32 & (0xFFFF00)) >> 8;
        uint type = data32 >> 24;
        string info;

        // Model codes 5 to 7 and 9 to 15 give "xxx". Code 8 ignores the phase and serial number
        // entirely.
        switch (type & 0xF)
        {
            case 0: info = "SPQ-I3000-" + PhToStr(type >> 4) + "xxx(nr." + serialNr + ")"; break;
            case 1: info = "SPQ-I1000-" + PhToStr(type >> 4) + "xxx(nr." + serialNr + ")"; break;
            case 2: info = "SPQ-I300-" + PhToStr(type >> 4) + "xxx(nr." + serialNr + ")"; break;
            case 3: info = "SPQ-I10000-" + PhToStr(type >> 4) + "xxx(nr." + serialNr + ")"; break;
            case 4: info = "SPQ-I250-" + PhToStr(type >> 4) + "JCLA(nr." + serialNr + ")"; break;
            case 8: info = "Bxxx"; break;
            default: info = "xxx"; break;
        }

        return "F" + adr + ": " + info;
    }
    /// <summary>
    /// The phase code can be 0 to 15, and only 0, 1 and 2 have a digit. Code 0 maps to "3", code 1
    /// to "4" and code 2 to "1"; every other code shows "x".
    /// </summary>
    private string PhToStr(uint Phase)
    {
        switch (Phase)
        {
            case 0: return "3";
            case 1: return "4";
            case 2: return "1";
            default: return "x";
        }
    }

    /// <summary>
    /// The measurement and configuration are set here because the byte record does not carry them.
    /// fromByteArray then fills the rest of the key, after checkZeroAndCRC has handled the record.
    /// </summary>
    public SmpArchiveLogDB( ByteArray structure, Session session, SmpMeasNameDB obj, SmpConfigsDB conf) : base(session) 
    {
        this.conf = conf;
        key.measName = obj;
        fromByteArray(structure);
    }
    public SmpArchiveLogDB( Session session) : base(session) { }
    /// <summary>
    /// Falls back to XPO's default session.
    /// </summary>
    public SmpArchiveLogDB() : this(Session.DefaultSession) { }
    public override string ToString()
    {
        // An instantaneous event prints one local time; an event with a span prints start and end
        // separated by a tab. The ": " separator is added only when the info text is not empty.
        if (key.Time == key.endTime)
        {
            return key.TimeLocal.ToString("F") + "\t" + EventTypeC + ((Additionalc.Length > 0) ? ": " : "") + Additionalc;
        }
        else
        {
            return key.TimeLocal.ToString("F") + "\t" + key.endTimeLocal.ToString("F") + "\t" + EventTypeC + ((Additionalc.Length > 0) ? ": " : "") + Additionalc;
        }
    }

    /// <summary>
    /// Maps each event type id to its display text. Keys must stay boxed ushort values: Hashtable
    /// compares keys with Equals, so an int key with the same number would not match the ushort
    /// lookup in EventTypeC. A duplicate id makes Add throw during type initialization. The texts
    /// are read once, when the type is first initialized.
    /// </summary>
    public static Hashtable eventTypeTable = new Hashtable()
    {
        { ((ushort)SMP4hard.logEvents.POWER_DOWN), global::Resources.GlobalTR.PowerFailure },
        { ((ushort)SMP4hard.logEvents.RTC_FAILED), global::Resources.GlobalTR.RTCError },
        { ((ushort)SMP4hard.logEvents.INITIALIZATION), global::Resources.GlobalTR.InstrumentReset },
        { ((ushort)SMP4hard.logEvents.FIRMWARE_UPDATE), global::Resources.GlobalTR.FirmwareUpgrade },
        { ((ushort)SMP4hard.logEvents.INPUT_CHANGE), global::Resources.GlobalTR.InstrumentInputChange },
        { ((ushort)SMP4hard.logEvents.OUTPUT_CHANGE), global::Resources.GlobalTR.InstrumentOutputChange },
        { ((ushort)SMP4hard.logEvents.WDG_RESET), global::Resources.GlobalTR.WatchdogReset },
        { ((ushort)SMP4hard.logEvents.LOCK_CHANGE), global::Resources.GlobalTR.LockChange },
        { ((ushort)SMP4hard.logEvents.POWER_UP), global::Resources.GlobalTR.EndOfPowerFail },
        { ((ushort)SMP4hard.logEvents.BOOT), global::Resources.GlobalTR.Initialization },
        { ((ushort)SMP4hard.logEvents.BT_ON), global::Resources.GlobalTR.SupplyON },
        { ((ushort)SMP4hard.logEvents.BT_OFF), global::Resources.GlobalTR.SupplyOFF },
        { ((ushort)SMP4hard.logEvents.BOOTLOADER_UPDATE), global::Resources.GlobalTR.BootloaderUpgrade },
        { ((ushort)SMP4hard.logEvents.RAM_OVF), global::Resources.GlobalTR.RAMOverflow },
        { ((ushort)SMP4hard.logEvents.FW_CRC_ERROR), global::Resources.GlobalTR.FirmwareCRCError },
        { ((ushort)SMP4hard.logEvents.MMC_STATUS), global::Resources.GlobalTR.MemoryCardStatus },
        { ((ushort)SMP4hard.logEvents.STARTUP_OK_MAIN), global::Resources.GlobalTR.CorrectionOfTemporaryDataAfterAPowerFailureSuccessful },
        { ((ushort)SMP4hard.logEvents.STARTUP_OK_ARCHIVE), global::Resources.GlobalTR.CorrectionOfArchiveDataAfterAPowerFailureSuccessful },
        { ((ushort)SMP4hard.logEvents.STARTUP_FAILED_MAIN), global::Resources.GlobalTR.CorrectionOfTemporaryDataAfterAPowerFailureFailed },
        { ((ushort)SMP4hard.logEvents.STARTUP_FAILED_ARCHIVE), global::Resources.GlobalTR.CorrectionOfArchiveDataAfterAPowerFailureFailed },
        { ((ushort)SMP4hard.logEvents.FIRMWARE_INIT_FAILED), global::Resources.GlobalTR.MainArchiveReadError },
        { ((ushort)SMP4hard.logEvents.SPROFILE_FIRMWARE_INIT_FAILED), global::Resources.GlobalTR.SProfileArchiveReadError },
        { ((ushort)SMP4hard.logEvents.MPROFILE_FIRMWARE_INIT_FAILED), global::Resources.GlobalTR.MProfileArchiveReadError },
        { ((ushort)SMP4hard.logEvents.LOG_FIRMWARE_INIT_FAILED), global::Resources.GlobalTR.LogArchiveReadError },
        { ((ushort)SMP4hard.logEvents.PQUAL_FIRMWARE_INIT_FAILED), global::Resources.GlobalTR.PQMainArchiveReadError },
        { ((ushort)SMP4hard.logEvents.VOLTAGE_FIRMWARE_INIT_FAILED), global::Resources.GlobalTR.PQVoltageEventsArchiveReadError },
        { ((ushort)SMP4hard.logEvents.ELECTRICITY_FIRMWARE_INIT_FAILED), global::Resources.GlobalTR.ElectricityMeterArchiveReadError },
        { ((ushort)SMP4hard.logEvents.PMAX_FIRMWARE_INIT_FAILED), global::Resources.GlobalTR.PMaxArchiveReadError },
        { ((ushort)SMP4hard.logEvents.POSCILLO_FIRMWARE_INIT_FAILED), global::Resources.GlobalTR.PQOscillogramArchiveReadError },
        { ((ushort)SMP4hard.logEvents.PTREND_FIRMWARE_INIT_FAILED), global::Resources.GlobalTR.PQEventTrendArchiveReadError },
        { ((ushort)SMP4hard.logEvents.FLEX_FAILED), global::Resources.GlobalTR.FLEXUnitDidnTAnswer },
        { ((ushort)SMP4hard.logEvents.MULTIPLEXER_FAILED), global::Resources.GlobalTR.MULTIPLEXUnitDidnTAnswer },
        { ((ushort)SMP4hard.logEvents.CALIB_TABLE_CRC_ERROR), global::Resources.GlobalTR.CalibrationTableCRCError },
        { ((ushort)SMP4hard.logEvents.ADC_SYNC_ERROR), global::Resources.GlobalTR.ADCSyncError },
        { ((ushort)SMP4hard.logEvents.DMA_SYNC_ERROR), global::Resources.GlobalTR.DMASyncError },
        { ((ushort)SMP4hard.logEvents.FLEX_NOT_CONNECTED), global::Resources.GlobalTR.FLEXUnitIsNotConnected },
        { ((ushort)SMP4hard.logEvents.FLEX_CONNECTED), global::Resources.GlobalTR.FLEXUnitIsConnected },
        { ((ushort)SMP4hard.logEvents.FW_INCOMP_HW), global::Resources.GlobalTR.ArchiveConfigurationDisagreeToHardwareConfiguration },
        { ((ushort)SMP4hard.logEvents.POWER_FAIL_INFO_LOST), global::Resources.GlobalTR.PowerFailureInformationLost },
        { ((ushort)SMP4hard.logEvents.FIRMWARE_FACTORY_BACKUP), global::Resources.GlobalTR.FirmwareFactoryBackup },
        { ((ushort)SMP4hard.logEvents.FIRMWARE_BACKUP), global::Resources.GlobalTR.FirmwareBackUp },
        { ((ushort)SMP4hard.logEvents.FIRMWARE_FACTORY_BACKUP_FAILED), global::Resources.GlobalTR.FirmwareFactoryBackupFailed },
        { ((ushort)SMP4hard.logEvents.FIRMWARE_BACKUP_FAILED), global::Resources.GlobalTR.FirmwareBackupFailed },
        { ((ushort)SMP4hard.logEvents.TIME_CHANGED), global::Resources.GlobalTR.TimeChanged },
        { ((ushort)SMP4hard.logEvents.DISPLAY_CFG), global::Resources.GlobalTR.DisplayConfigChanged },
        { ((ushort)SMP4hard.logEvents.ARCHIVE_CFG), global::Resources.GlobalTR.ArchiveConfigChanged },
        { ((ushort)SMP4hard.logEvents.INSTALLATION_CFG), global::Resources.GlobalTR.InstallationConfigChanged },
        { ((ushort)SMP4hard.logEvents.IO_CFG), global::Resources.GlobalTR.IOConfigChanged },
        { ((ushort)SMP4hard.logEvents.ELECTRICITY_CFG), global::Resources.GlobalTR.ElectricityMeterConfigChanged },
        { ((ushort)SMP4hard.logEvents.KTABLE_CFG), global::Resources.GlobalTR.ConstantTableChanged },
        { ((ushort)SMP4hard.logEvents.SUMMERTIME_CFG), global::Resources.GlobalTR.SummerTimeChanged },
        { ((ushort)SMP4hard.logEvents.SETTINGS_CFG), global::Resources.GlobalTR.EraseAllAndSetDefaultConfig },
        { ((ushort)SMP4hard.logEvents.NOTEBOOK_CFG), global::Resources.GlobalTR.NotebookChanged },
        { ((ushort)SMP4hard.logEvents.MODEM_CFG), global::Resources.GlobalTR.ModemStringChanged },
        { ((ushort)SMP4hard.logEvents.CFG_CHANGE), global::Resources.GlobalTR.ConfigChange },
        { ((ushort)SMP4hard.logEvents.MEAS_START), global::Resources.GlobalTR.StartMeasurement },
        { ((ushort)SMP4hard.logEvents.MEAS_STOP), global::Resources.GlobalTR.EndMeasurement },
        { ((ushort)SMP4hard.logEvents.TIME_SET), global::Resources.GlobalTR.TimeSet },
        { ((ushort)SMP4hard.logEvents.TIME_TM), global::Resources.GlobalTR.TimeSynchronization },
        { ((ushort)SMP4hard.logEvents.TIME_FQ), global::Resources.GlobalTR.TimeSynchronization + " (" + global::Resources.GlobalTR.Frequency + ")" },
        { ((ushort)SMP4hard.logEvents.MODULE_ACT), global::Resources.GlobalTR.ModuleActivation },
        { ((ushort)SMP4hard.logEvents.TEXT), global::Resources.GlobalTR.Text },
        { ((ushort)SMP4hard.logEvents.SYSLOG), "SYSLOG" },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_MAIN), global::Resources.GlobalTR.ClearMainArchive },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_SPROFILE), global::Resources.GlobalTR.ClearSProfileArchive },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_LPROFILE), global::Resources.GlobalTR.ClearMProfileArchive },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_LOG), global::Resources.GlobalTR.ClearLogArchive },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_PQ_MAIN), global::Resources.GlobalTR.ClearPQMainArchive },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_PQ_EVENT), global::Resources.GlobalTR.ClearPQVoltageEventsArchive },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_ELECTRICITY), global::Resources.GlobalTR.ClearJaltaroArchive },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_PMAX), global::Resources.GlobalTR.ClearPMaxArchive },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_PQ_OSCILLO), global::Resources.GlobalTR.ClearPQOscillogramsArchive },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_PQ_TREND), global::Resources.GlobalTR.ClearPQEventTrendArchive },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_RCS), global::Resources.GlobalTR.ClearRCSArchive },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_GEN_OSCILLO), global::Resources.GlobalTR.ClearGeneralOscillogramsArchive },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_MODBUS_MASTER), global::Resources.GlobalTR.ClearMODBUSMasterArchive },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_ELECTRICITY_METER), global::Resources.GlobalTR.ClearElectricityMeter },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_MINMAX), global::Resources.GlobalTR.ClearMinMax },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_ERR), global::Resources.GlobalTR.ClearERRCode },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_PQ_WEEK), global::Resources.GlobalTR.ClearPQWeek },
        { ((ushort)SMP4hard.logEvents.CLEAR_DATA_PQ_VALUE), global::Resources.GlobalTR.ClearPQTable },
        { ((ushort)SMP4hard.logEvents.ERR_CFW_NONE), "ERR_FW_NONE" },
        { ((ushort)SMP4hard.logEvents.SMTP_OK), "SMTP_RESULT_OK" },
        { ((ushort)SMP4hard.logEvents.SMTP_FAILED_UNKNOWN), "SMTP_RESULT_ERR_UNKNOWN" },
        { ((ushort)SMP4hard.logEvents.SMTP_FAILED_CONNECT), "SMTP_RESULT_ERR_CONNECT" },
        { ((ushort)SMP4hard.logEvents.SMTP_FAILED_HOST_NAME), "SMTP_RESULT_ERR_HOSTNAME" },
        { ((ushort)SMP4hard.logEvents.SMTP_FAILED_CLOSED), "SMTP_RESULT_ERR_CLOSED" },
        { ((ushort)SMP4hard.logEvents.SMTP_FAILED_TIMEOUT), "SMTP_RESULT_ERR_TIMEOUT" },
        { ((ushort)SMP4hard.logEvents.SMTP_FAILED_SERVER_RESP), "SMTP_RESULT_ERR_SVR_RESP" },
        { ((ushort)SMP4hard.logEvents.ERR_CFW_SMPINIT), "ERR_FW_AD_START" },
        { ((ushort)SMP4hard.logEvents.ERR_CFW_SMPEND), "ERR_FW_AD_STOP" },
        { ((ushort)SMP4hard.logEvents.ERR_CFW_COM485), "ERR_FW_COM_485" },
        { ((ushort)SMP4hard.logEvents.ERR_CFW_COMUSB), "ERR_FW_COM_USB" },
        { ((ushort)SMP4hard.logEvents.ERR_CFW_COMETH), "ERR_FW_COM_ETH" },
        { ((ushort)SMP4hard.logEvents.ERR_CFW_DISPINIT), "ERR_FW_DISP_START" },
        { ((ushort)SMP4hard.logEvents.ERR_CFW_DEVICE1), "ERR_FW_DEVICE1" },
        { ((ushort)SMP4hard.logEvents.ERR_CFW_MEASINIT), "ERR_FW_MEAS_START" },
        { ((ushort)SMP4hard.logEvents.ERR_CHD_VYP_START), "ERR_FW_VYP_START" },//+10
        { ((ushort)SMP4hard.logEvents.ERR_CHD_VYP_FREQ), "ERR_FW_VYP_FREQ" },
        { ((ushort)SMP4hard.logEvents.ERR_CHD_VYP_FFT), "ERR_FW_VYP_FFT" },
        { ((ushort)SMP4hard.logEvents.ERR_CHD_VYP_VLNY), "ERR_FW_VYP_VLNY" },
        { ((ushort)SMP4hard.logEvents.ERR_CHD_VYP_ACT), "ERR_FW_VYP_ACT" },
        { ((ushort)SMP4hard.logEvents.ERR_CHD_VYP_FLC), "ERR_FW_VYP_FLC" },
        { ((ushort)SMP4hard.logEvents.ERR_CHD_VYP_MEZE), "ERR_FW_VYP_MEZE" },
        { ((ushort)SMP4hard.logEvents.ERR_CHD_VYP_IO), "ERR_FW_VYP_IO" },
        { ((ushort)SMP4hard.logEvents.ERR_CHD_VYP_GO), "ERR_FW_VYP_GO" },
        { ((ushort)SMP4hard.logEvents.ERR_CHD_VYP_PQ), "ERR_FW_VYP_PQ" },
        { ((ushort)SMP4hard.logEvents.ERR_CHD_VYP_AVR), "ERR_FW_VYP_AVR" },
        { ((ushort)SMP4hard.logEvents.ERR_CHD_VYP_EL), "ERR_FW_VYP_EL" },
        { ((ushort)SMP4hard.logEvents.ERR_CHD_VYP_CHD1), "ERR_FW_VYP_CHD1" },
        { ((ushort)SMP4hard.logEvents.ERR_CHD_VYP_CHD2), "ERR_FW_VYP_CHD2" },
        { ((ushort)SMP4hard.logEvents.ERR_CHD_VYP_STOP), "ERR_FW_VYP_STOP" },
    };
}


/// <summary>
/// The same log record marked non-persistent; it only forwards to the parsing constructor.
/// </summary>
[NonPersistent]
public class SmpArchiveLogDB_NP : SmpArchiveLogDB
{
    public SmpArchiveLogDB_NP(ByteArray structure, Session session, SmpMeasNameDB obj, SmpConfigsDB conf) : base(structure , session, obj, conf) { }
}
}
