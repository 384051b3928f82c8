/*
 * Builds the short request frames sent to the older devices. Each public builder picks a command
 * byte and an optional payload and passes them to createQuadetorShortMessage, which lays out
 * address, length, type and body in a new buffer and then calls genSum to fill the trailing check
 * byte. Read requests carry no body or a small big-endian parameter block, while write requests
 * serialize a QuadetorStructure through toByteArray. Command bytes come from
 * SmpDevice.SmpCommandTypes, from a CMstructure's GetCMD or SetCMD, or from a literal, and several
 * builders for different device families share one command and so produce identical frames.
 */
using System;

namespace QUADETOR.Structures
{
    /// <summary>
    /// Short frame of the older devices: [addr][len][type][body][sum], len + 1 bytes in all, where the
    /// last byte is the byte sum (mod 256) of all bytes before it.
    /// </summary>
    public class MessageQuadetorShort : ByteArray
    {
        /// <summary>
        /// Wraps an existing byte buffer, as when a received frame is read back through the
        /// properties below.
        /// </summary>
        public MessageQuadetorShort(byte[] bytes) : base(bytes)
        {
        }

        /// <summary>
        /// Hands the base offset and offset + length, so the base receives an end position rather
        /// than a count.
        /// </summary>
        public MessageQuadetorShort(byte[] bytes, int offset, ushort length) : base(bytes, offset, offset + length)
        {
        }

        /// <summary>
        /// Reads and writes byte 0 of the frame buffer directly.
        /// </summary>
        public byte deviceAddress
        {
            get { return _bytes[0]; }
            set { _bytes[0] = value; }
        }

        /// <summary>
        /// The length byte: the frame length less one (the check byte).
        /// </summary>
        public ushort messageLength
        {
            get { return _bytes[1]; }
            // Only the low 8 bits are stored, so a value above 255 wraps; with body length + 3
            // written here, a body fits the length byte only up to 252 bytes.
            set { _bytes[1] = (byte)value; }
        }

        /// <summary>
        /// Byte 2, the command code chosen by the builders.
        /// </summary>
        public byte messageType
        {
            get { return _bytes[2]; }
            set { _bytes[2] = value; }
        }

        #region builders
        public static MessageQuadetorShort createQuadetorShortMessage(byte address, byte cmd, ByteArray payload)
        {
            // A null payload, or one whose bytes are null, gives an empty body and a 4-byte frame.
            byte[] body = payload == null || payload.bytes == null ? new byte[0] : payload.bytes;
            // Four extra bytes: address, length and type in front and the check byte at the end; a
            // 7-byte body makes an 11-byte buffer.
            MessageQuadetorShort msg = new MessageQuadetorShort(new byte[body.Length + 4]);
            msg.deviceAddress = address;
            // Header plus body, one less than the buffer: the 7-byte body gives 10.
            msg.messageLength = (ushort)(body.Length + 3);
            msg.messageType = cmd;
            // The body goes in after the three header bytes, starting at index 3.
            msg.append_ByteArray(3, body);
            // Runs last so the check byte covers the final header and body; changing any byte
            // afterwards would leave it stale.
            msg.genSum();
            return msg;
        }

        public static MessageQuadetorShort getData(byte address, byte cmd)
        {
            return createQuadetorShortMessage(address, cmd, null);
        }

        /// <summary>
        /// The command byte comes from the structure's GetCMD, so the frame carries no body.
        /// </summary>
        public static MessageQuadetorShort getData(byte address, CMstructure cms)
        {
            return getData(address, cms.GetCMD());
        }

        public static MessageQuadetorShort setData(byte address, byte cmd, QuadetorStructure structure)
        {
            // A null structure gives an empty body; otherwise its toByteArray output becomes the
            // body.
            return createQuadetorShortMessage(address, cmd, structure == null ? null : structure.toByteArray());
        }

        public static MessageQuadetorShort setData(byte address, CMstructure cms)
        {
            // Uses the structure's SetCMD as command and the structure itself as body.
            return setData(address, cms.SetCMD(), cms);
        }

        /// <summary>
        /// Identification request (type 0x01), the short counterpart of SmpIdentify's long read.
        /// </summary>
        public static MessageQuadetorShort getIdentify(byte address)
        {
            return getData(address, 0x01);
        }

        /// <summary>
        /// Archive memory read: archive type, start address (u32 BE) and byte count (u16 BE).
        /// </summary>
        public static MessageQuadetorShort getArchive(byte address, byte archiveType, uint start, ushort length)
        {
            // Body is 1 + 4 + 2 = 7 bytes, so the frame is 11 bytes with length byte 10 and type
            // 0x16.
            ByteArray payload = new ByteArray(7);
            payload.append_u8(archiveType);
            payload.append_u32_BE(start);
            payload.append_u16_BE(length);
            return createQuadetorShortMessage(address, 0x16, payload);
        }

        /// <summary>
        /// Chosen over the byte overload when an SmpCommandTypes value is passed; it casts the enum
        /// to its byte and delegates.
        /// </summary>
        private static MessageQuadetorShort getData(byte address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes cmd)
        {
            return getData(address, (byte)cmd);
        }

        private static MessageQuadetorShort setData(byte address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes cmd, QuadetorStructure structure)
        {
            return setData(address, (byte)cmd, structure);
        }

        /// <summary>
        /// Shared by adjustTime and setSMYZProfileTime: only the command differs, and the body is
        /// the time written by append_DateTime_BE.
        /// </summary>
        private static MessageQuadetorShort setTime(byte address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes cmd, DateTime time)
        {
            ByteArray payload = new ByteArray(8);
            payload.append_DateTime_BE(time);
            return createQuadetorShortMessage(address, (byte)cmd, payload);
        }

        /// <summary>
        /// getConfig and getSMLMNConfig both send get_config and build the same frame, as do
        /// getSMYZActData and getSMLMNActData, and getSMYZStatus and getNovarStatus.
        /// </summary>
        public static MessageQuadetorShort getConfig(byte address) { return getData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.get_config); }
        public static MessageQuadetorShort getSMYZStatus(byte address) { return getData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.get_status); }
        public static MessageQuadetorShort getSMYZProfilStatus(byte address) { return getData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.get_profile_status); }
        public static MessageQuadetorShort getSMYZProfilStatus2(byte address) { return getData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.get_profile_status2); }
        public static MessageQuadetorShort getSMYZActData(byte address) { return getData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.get_actual_data); }
        public static MessageQuadetorShort getSMYZJaltaroActData(byte address) { return getData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.get_meter_act_data); }
        public static MessageQuadetorShort getSMYZOutputConfig(byte address) { return getData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.output_device_config); }
        public static MessageQuadetorShort getSMYZ_RTCtime(byte address) { return getData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.get_rtc); }
        public static MessageQuadetorShort getSMYZ_JaltaroTarif(byte address) { return getData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.get_meter_config); }
        public static MessageQuadetorShort getSMYConstants(byte address) { return getData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.get_constants); }
        public static MessageQuadetorShort getSMLMNConfig(byte address) { return getData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.get_config); }
        public static MessageQuadetorShort getSMLMNActData(byte address) { return getData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.get_actual_data); }
        /// <summary>
        /// A new NovState and NovConfig are made only to read their GetCMD, so these commands come
        /// from those types rather than from SmpCommandTypes.
        /// </summary>
        public static MessageQuadetorShort getNovarState(byte address) { return getData(address, new QUADETOR.Structures.Novar.NovState().GetCMD()); }
        public static MessageQuadetorShort getNovarConfig(byte address) { return getData(address, new QUADETOR.Structures.Novar.NovConfig().GetCMD()); }
        public static MessageQuadetorShort getNovarStatus(byte address) { return getData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.get_status); }
        public static MessageQuadetorShort getNovarConstants(byte address) { return getData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.get_constants); }
        public static MessageQuadetorShort getKalibrationPA33(byte address) { return getData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.get_calibration_step); }
        public static MessageQuadetorShort getPAKalibration(byte address) { return getData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.get_calibration); }

        /// <summary>
        /// Notebook page n (the body is the page number).
        /// </summary>
        public static MessageQuadetorShort getSMYZNotebook(byte address, byte n)
        {
            // One-byte body holding the page number, so the frame is 5 bytes with length byte 4.
            return createQuadetorShortMessage(address, (byte)QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.read_notebook, new ByteArray(new byte[] { n }));
        }

        /// <summary>
        /// Actual data: the body is the SmpMsgCfgInt mask (u32 BE).
        /// </summary>
        public static MessageQuadetorShort getActualData(byte address, QUADETOR.Structures.SMP.SmpMsgCfgInt cfg)
        {
            ByteArray payload = new ByteArray(4);
            // A null cfg sends a mask of 0; otherwise cfg.Value is written as four big-endian
            // bytes.
            payload.append_u32_BE(cfg == null ? 0 : cfg.Value);
            return createQuadetorShortMessage(address, (byte)QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.get_actual_data, payload);
        }

        public static MessageQuadetorShort adjustTime(byte address, DateTime time) { return setTime(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.adjust_time, time); }
        public static MessageQuadetorShort setSMYZProfileTime(byte address, DateTime time) { return setTime(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.set_profile_status, time); }

        /// <summary>
        /// A reset or device command (SmpDevice.SmpResetCodes) as u32 BE.
        /// </summary>
        public static MessageQuadetorShort resetSmy(byte address, uint code)
        {
            // The code is sent as given, as a 4-byte big-endian body under the reset command, so
            // the frame is 8 bytes with length byte 7.
            ByteArray payload = new ByteArray(4);
            payload.append_u32_BE(code);
            return createQuadetorShortMessage(address, (byte)QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.reset, payload);
        }

        public static MessageQuadetorShort setSMYZNotebook(byte address, string measName, string objekt)
        {
            // Only the measurement name and object are set here; every other field of the notebook
            // keeps whatever SmyzNotebook starts with before it is serialized.
            QUADETOR.Structures.SMY_Z.SmyzNotebook nb = new QUADETOR.Structures.SMY_Z.SmyzNotebook();
            nb.nazevMereni = measName;
            nb.objekt = objekt;
            return setData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.write_notebook, nb);
        }

        public static MessageQuadetorShort setSMYStatus(byte address, QUADETOR.Structures.SMY_Z.SmyzStatus s) { return setData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.set_status, s); }
        public static MessageQuadetorShort setSMYConfig(byte address, QUADETOR.Structures.SMY_Z.SmyzConfig c) { return setData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.set_config, c); }
        public static MessageQuadetorShort setSMYOutputConfig(byte address, QUADETOR.Structures.SMY_Z.SmyzOutputConfig c) { return setData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.set_output_config, c); }
        public static MessageQuadetorShort setSMY_RTCtime(byte address, QUADETOR.Types.SmpRTCTime t) { return setData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.set_rtc, t); }
        public static MessageQuadetorShort setSMY_JaltaroTarif(byte address, QUADETOR.Structures.SMY_Z.SmyzJaltaroTarif t) { return setData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.set_meter_config, t); }
        public static MessageQuadetorShort setSmyzConstants(byte address, QUADETOR.Structures.SMY_Z.SmyzConstants c) { return setData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.set_constants, c); }
        public static MessageQuadetorShort setSmyzKalibrace(byte address, QUADETOR.Structures.SMY_Z.SmyzConstants2 c) { return setData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.set_calibration, c); }
        public static MessageQuadetorShort setSMLMNConfig(byte address, QUADETOR.Structures.SML_M_N.SmlmnConfig c) { return setData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.set_config, c); }
        /// <summary>
        /// Unlike the other setters, the command comes from the structure's own SetCMD rather than
        /// a fixed SmpCommandTypes value.
        /// </summary>
        public static MessageQuadetorShort setNOVARConfig(byte address, QUADETOR.Structures.Novar.NovConfig c) { return setData(address, c.SetCMD(), c); }
        public static MessageQuadetorShort setNOVARConstants(byte address, QUADETOR.Structures.Novar.NovarKonstants c) { return setData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.set_constants, c); }
        public static MessageQuadetorShort setNovarKalibrace(byte address, QUADETOR.Structures.Novar.NovarKonstants2 c) { return setData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.set_calibration, c); }
        public static MessageQuadetorShort setPAConfig(byte address, QUADETOR.Structures.PA33.PA33Config c) { return setData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.set_config, c); }
        /// <summary>
        /// The two setKalibrationPA33 overloads are told apart by argument type: a
        /// SimonI2KalibrationPhase goes out as set_calibration_step and a PAKalibration as
        /// set_calibration.
        /// </summary>
        public static MessageQuadetorShort setKalibrationPA33(byte address, QUADETOR.Structures.SMP.SimonI2KalibrationPhase k) { return setData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.set_calibration_step, k); }
        public static MessageQuadetorShort setKalibrationPA33(byte address, QUADETOR.Structures.SMP.PAKalibration k) { return setData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.set_calibration, k); }
        public static MessageQuadetorShort setKalibrationPA33Analog(byte address, QUADETOR.Structures.SMP.PAKalibrationAnalog k) { return setData(address, QUADETOR.Structures.SMP.SmpDevice.SmpCommandTypes.set_calibration_analog, k); }
        #endregion
    }
}
