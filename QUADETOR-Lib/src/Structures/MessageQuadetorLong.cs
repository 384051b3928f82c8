using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

namespace QUADETOR.Structures
{
    /// <summary>
    /// Long frame of the device protocol: [addr][lenHi][lenLo][type][body: len bytes][CRC16 high byte first].
    /// The CRC is calcCrc over every byte before it, so a frame is len + 6 bytes long.
    /// </summary>
    public class MessageQuadetorLong : ByteArray
    {
        /// <summary>
        /// Set by callers that expect no reply body to be read (M-Bus).
        /// </summary>
        public bool ReadAnsver = true;

        public MessageQuadetorLong(byte[] bytes) : base(bytes)
        {
        }

        /// <summary>
        /// Copies length bytes from offset, as the channels do from their receive buffers.
        /// </summary>
        public MessageQuadetorLong(byte[] bytes, int offset, ushort length) : base(bytes, offset, offset + length)
        {
        }

        public byte deviceAddress
        {
            get { return _bytes[0]; }
            set { _bytes[0] = value; }
        }

        /// <summary>
        /// Body length, without the 4-byte header and the 2-byte CRC.
        /// </summary>
        public ushort messageLength
        {
            get { return read_u16_BE(1); }
            set { append_u16_BE(1, value); }
        }

        public byte messageType
        {
            get { return _bytes[3]; }
            set { _bytes[3] = value; }
        }

        /// <summary>
        /// True for a whole frame with a good CRC whose type is not an error reply (type | 0x80).
        /// </summary>
        public bool isAnswerOK()
        {
            if (_bytes == null || _bytes.Length < 6 || !checkCrc())
                return false;
            return messageType < 0x80;
        }

        #region builders
        /// <summary>
        /// Frames the payload: address, big-endian payload length, command, payload, CRC.
        /// </summary>
        public static MessageQuadetorLong createQuadetorLongMessage(byte address, byte cmd, ByteArray payload)
        {
            byte[] body = payload == null || payload.bytes == null ? new byte[0] : payload.bytes;
            MessageQuadetorLong msg = new MessageQuadetorLong(new byte[body.Length + 6]);
            msg.deviceAddress = address;
            msg.messageLength = (ushort)body.Length;
            msg.messageType = cmd;
            msg.append_ByteArray(4, body);
            msg.genCrc();
            return msg;
        }

        /// <summary>
        /// A read request carries no body.
        /// </summary>
        public static MessageQuadetorLong getData(byte address, byte cmd)
        {
            return createQuadetorLongMessage(address, cmd, null);
        }

        public static MessageQuadetorLong getDataCM(byte address, CMstructure cms)
        {
            return createQuadetorLongMessage(address, cms.GetCMD(), cms.toByteArray());
        }

        /// <summary>
        /// A write request: PIN (u32 BE), four reserved bytes, then the structure from frame offset 12.
        /// </summary>
        public static MessageQuadetorLong setData(byte address, byte cmd, QuadetorStructure structure, ulong pin)
        {
            return createQuadetorLongMessage(address, cmd, pinPayload(pin, structure == null ? null : structure.toByteArray()));
        }

        private static ByteArray pinPayload(ulong pin, ByteArray data)
        {
            byte[] d = data == null || data.bytes == null ? new byte[0] : data.bytes;
            ByteArray payload = new ByteArray(8 + d.Length);
            payload.append_u32_BE((uint)pin);
            payload.append_u32_BE(0);
            payload.append_ByteArray(d);
            return payload;
        }

        private static MessageQuadetorLong setBytes(byte address, byte cmd, byte[] data, ulong pin)
        {
            return createQuadetorLongMessage(address, cmd, pinPayload(pin, new ByteArray(data ?? new byte[0])));
        }

        public static MessageQuadetorLong getStatus(byte address) { return getData(address, 0x14); }
        public static MessageQuadetorLong getRTCTime(byte address) { return getData(address, 0x11); }
        public static MessageQuadetorLong getInstallConfig(byte address) { return getData(address, 0x26); }
        public static MessageQuadetorLong getModemInitString(byte address) { return getData(address, 0x28); }
        public static MessageQuadetorLong getOutputDeviceConfig(byte address) { return getData(address, 0x30); }
        public static MessageQuadetorLong getJaltaroTarif(byte address) { return getData(address, 0x32); }
        public static MessageQuadetorLong getProfileStatus(byte address) { return getData(address, 0x36); }
        public static MessageQuadetorLong getConfig(byte address) { return getData(address, 0x4E); }
        public static MessageQuadetorLong getPqSettings(byte address) { return getData(address, 0x52); }

        public static MessageQuadetorLong setRTCTime(byte address, SmpRTCTime structure, ulong pin) { return setData(address, 0x10, structure, pin); }
        public static MessageQuadetorLong setArcConfig(byte address, SmpArcConfig structure, ulong pin) { return setData(address, 0x23, structure, pin); }
        public static MessageQuadetorLong setInstallConfig(byte address, SmpInstallConfig structure, ulong pin) { return setData(address, 0x27, structure, pin); }
        public static MessageQuadetorLong setModemInitString(byte address, SmpModemInitString structure, ulong pin) { return setData(address, 0x29, structure, pin); }
        public static MessageQuadetorLong setOutputConfig(byte address, SmpOutputConfig structure, ulong pin) { return setData(address, 0x31, structure, pin); }
        public static MessageQuadetorLong setJaltaroTarif(byte address, SmpElectricityMeterConfig structure, ulong pin) { return setData(address, 0x33, structure, pin); }
        public static MessageQuadetorLong setPQSettings(byte address, SmpPqSettings structure, ulong pin) { return setData(address, 0x53, structure, pin); }

        /// <summary>
        /// Archive read (type 0x16): archive type, first record (u32 BE), records per answer (u16 BE),
        /// and at frame offset 11 the number of answers beyond the first.
        /// </summary>
        public static MessageQuadetorLong getArchive(byte address, byte archiveType, uint startRecord, ushort recordCount, byte answers)
        {
            ByteArray payload = new ByteArray(8);
            payload.append_u8(archiveType);
            payload.append_u32_BE(startRecord);
            payload.append_u16_BE(recordCount);
            payload.append_u8((byte)(answers > 0 ? answers - 1 : 0));
            return createQuadetorLongMessage(address, 0x16, payload);
        }

        public static MessageQuadetorLong getArchive(byte address, byte archiveType)
        {
            return getArchive(address, archiveType, 0, 1, 1);
        }

        public static MessageQuadetorLong getArchive(DownloadRequest DR)
        {
            return getArchive(DR.devM.deviceUrl.deviceAddress, DR.archiveType, DR.archiveStartAddress, DR.archiveCount, DR.replyCount);
        }

        /// <summary>
        /// A read of one archive record in parts: the archive request followed by the byte offset
        /// (u32 BE) and the part length (u16 BE) inside the record.
        /// </summary>
        public static MessageQuadetorLong getArchiveByParts(DownloadRequest DR, int offset, int length)
        {
            MessageQuadetorLong head = getArchive(DR.devM.deviceUrl.deviceAddress, DR.archiveType, DR.archiveStartAddress, 1, 1);
            ByteArray payload = new ByteArray(head.messageLength + 6);
            payload.append_ByteArray(head.getMessageBodyQUADETORLong());
            payload.append_u32_BE((uint)offset);
            payload.append_u16_BE((ushort)length);
            return createQuadetorLongMessage(head.deviceAddress, head.messageType, payload);
        }

        private static MessageQuadetorLong getData(byte address, SmpDevice.SmpCommandTypes cmd)
        {
            return getData(address, (byte)cmd);
        }

        private static MessageQuadetorLong setData(byte address, SmpDevice.SmpCommandTypes cmd, QuadetorStructure structure, ulong pin)
        {
            return setData(address, (byte)cmd, structure, pin);
        }

        /// <summary>
        /// A request whose body is the structure alone, without a PIN.
        /// </summary>
        private static MessageQuadetorLong sendStructure(byte address, SmpDevice.SmpCommandTypes cmd, QuadetorStructure structure)
        {
            return createQuadetorLongMessage(address, (byte)cmd, structure == null ? null : structure.toByteArray());
        }

        public static MessageQuadetorLong getConstants(byte address) { return getData(address, SmpDevice.SmpCommandTypes.get_constants); }
        public static MessageQuadetorLong getJaltaroActData(byte address) { return getData(address, SmpDevice.SmpCommandTypes.get_meter_act_data); }
        public static MessageQuadetorLong getSMCkonstants(byte address) { return getData(address, SmpDevice.SmpCommandTypes.get_constants); }
        public static MessageQuadetorLong getSMCActualData(byte address) { return getData(address, SmpDevice.SmpCommandTypes.get_actual_data); }
        public static MessageQuadetorLong getNovarKonstats3(byte address) { return getData(address, SmpDevice.SmpCommandTypes.get_novar_konstants3); }
        public static MessageQuadetorLong getBootloaderVersion(byte address) { return getData(address, SmpDevice.SmpCommandTypes.get_bootloader_version); }
        public static MessageQuadetorLong getESInstallConfig(byte address) { return getData(address, SmpDevice.SmpCommandTypes.get_es_install_config); }
        public static MessageQuadetorLong getASCType(byte address) { return getData(address, SmpDevice.SmpCommandTypes.get_asc_type); }
        public static MessageQuadetorLong getGPRSStatus(byte address) { return getData(address, SmpDevice.SmpCommandTypes.get_gprs_status); }
        public static MessageQuadetorLong getKalibrationKrok(byte address) { return getData(address, SmpDevice.SmpCommandTypes.get_calibration_step); }

        /// <summary>
        /// The constants block selected by two bytes (block and index).
        /// </summary>
        public static MessageQuadetorLong getConstantsUNI(byte address, byte b0, byte b1)
        {
            return createQuadetorLongMessage(address, (byte)SmpDevice.SmpCommandTypes.get_constants, new ByteArray(new byte[] { b0, b1 }));
        }

        /// <summary>
        /// Actual data: the body is the SmpMsgCfgInt mask (u32 BE) of the blocks wanted.
        /// </summary>
        public static MessageQuadetorLong getActualData(byte address, SmpMsgCfgInt cfg)
        {
            ByteArray payload = new ByteArray(4);
            payload.append_u32_BE(cfg == null ? 0 : cfg.Value);
            return createQuadetorLongMessage(address, (byte)SmpDevice.SmpCommandTypes.get_actual_data, payload);
        }

        public static MessageQuadetorLong getSMCCalibration(byte address, QUADETOR.Structures.Comar.SMCcalibration cal)
        {
            return sendStructure(address, SmpDevice.SmpCommandTypes.get_calibration, cal);
        }

        /// <summary>
        /// A bootloader request: the given bytes are the body.
        /// </summary>
        public static MessageQuadetorLong getBootloader(byte address, byte[] data)
        {
            return createQuadetorLongMessage(address, (byte)SmpDevice.SmpCommandTypes.get_bootloader, new ByteArray(data ?? new byte[0]));
        }

        /// <summary>
        /// Information block n (1 SmpInfoBlocks ... 8 Eth, 1000 + n the RAW archive n), as u32 BE.
        /// </summary>
        public static MessageQuadetorLong getInfo(byte address, uint block)
        {
            ByteArray payload = new ByteArray(4);
            payload.append_u32_BE(block);
            return createQuadetorLongMessage(address, (byte)SmpDevice.SmpCommandTypes.get_info, payload);
        }

        /// <summary>
        /// Sets the device clock: the time as the device's big-endian DateTime.
        /// </summary>
        public static MessageQuadetorLong adjustTime(byte address, DateTime time)
        {
            ByteArray payload = new ByteArray(8);
            payload.append_DateTime_BE(time);
            return createQuadetorLongMessage(address, (byte)SmpDevice.SmpCommandTypes.adjust_time, payload);
        }

        public static MessageQuadetorLong adjustTime2(byte address, DateTime time)
        {
            return adjustTime(address, time);
        }

        public static MessageQuadetorLong getDisplay(byte address, byte screen)
        {
            return createQuadetorLongMessage(address, (byte)SmpDevice.SmpCommandTypes.get_screen, new ByteArray(new byte[] { screen }));
        }

        public static MessageQuadetorLong getGPRSConfig(byte address, QUADETOR.Structures.KM_GPRS.GPRSConfig cfg)
        {
            return sendStructure(address, SmpDevice.SmpCommandTypes.get_gprs_config, cfg);
        }

        public static MessageQuadetorLong setATcommand(byte address, SmpATcommand cmd) { return sendStructure(address, SmpDevice.SmpCommandTypes.at_command, cmd); }
        public static MessageQuadetorLong setRecByTime(byte address, SmpGetRecByTime rec) { return sendStructure(address, SmpDevice.SmpCommandTypes.get_rec_by_time, rec); }
        public static MessageQuadetorLong setSMCkonstants(byte address, QUADETOR.Structures.Comar.SMCKonstants k) { return sendStructure(address, SmpDevice.SmpCommandTypes.set_constants, k); }
        public static MessageQuadetorLong setASCType(byte address, QUADETOR.Structures.KM_GPRS.ASCType t) { return sendStructure(address, SmpDevice.SmpCommandTypes.set_asc_type, t); }
        public static MessageQuadetorLong setGPRSCommandModule(byte address, QUADETOR.Structures.KM_GPRS.GPRSCommandModule c) { return sendStructure(address, SmpDevice.SmpCommandTypes.set_gprs_command_module, c); }
        public static MessageQuadetorLong setGPRSConfig(byte address, QUADETOR.Structures.KM_GPRS.GPRSConfig c) { return sendStructure(address, SmpDevice.SmpCommandTypes.set_gprs_config, c); }
        public static MessageQuadetorLong setGPRSnr(byte address, QUADETOR.Structures.KM_GPRS.GPRSnr n) { return sendStructure(address, SmpDevice.SmpCommandTypes.set_gprs_nr, n); }

        public static MessageQuadetorLong setDisplay(byte address, SmpScreen screen, ulong pin) { return setData(address, SmpDevice.SmpCommandTypes.set_screen, screen, pin); }
        public static MessageQuadetorLong setConstants(byte address, SmpConstants c, ulong pin) { return setData(address, SmpDevice.SmpCommandTypes.set_constants, c, pin); }
        public static MessageQuadetorLong setUniversalConstants(byte address, UniversalConstants c, ulong pin) { return setData(address, SmpDevice.SmpCommandTypes.set_constants, c, pin); }
        public static MessageQuadetorLong setSimonConstants(byte address, SimonConstants c, ulong pin) { return setData(address, SmpDevice.SmpCommandTypes.set_constants, c, pin); }
        public static MessageQuadetorLong setSimonPlusConstants(byte address, SimonPlusConstants c, ulong pin) { return setData(address, SmpDevice.SmpCommandTypes.set_constants, c, pin); }
        public static MessageQuadetorLong setESInstallConfig(byte address, QUADETOR.Structures.ESmodule.ES_Module_InstallConfig c, ulong pin) { return setData(address, SmpDevice.SmpCommandTypes.set_es_install_config, c, pin); }
        public static MessageQuadetorLong setSMCInstallConfig(byte address, QUADETOR.Structures.Comar.SMCconfig c, ulong pin) { return setData(address, c.SetCMD(), c, pin); }
        public static MessageQuadetorLong setKalibrationSIMON_I_2(byte address, SimonI2KalibrationPhase k, ulong pin) { return setData(address, SmpDevice.SmpCommandTypes.set_calibration_step, k, pin); }

        /// <summary>
        /// Constants written under the structure's own command, the block id ahead of the data.
        /// </summary>
        public static MessageQuadetorLong setUniversalConstantsUNI(byte address, UniversalConstants c, byte setCmd, byte setId, ulong pin)
        {
            ByteArray d = c.toByteArray();
            ByteArray data = new ByteArray(1 + (d == null || d.bytes == null ? 0 : d.bytes.Length));
            data.append_u8(setId);
            if (d != null && d.bytes != null)
                data.append_ByteArray(d.bytes);
            return createQuadetorLongMessage(address, setCmd, pinPayload(pin, data));
        }

        /// <summary>
        /// Sets the S-profile day (day and month packed in a u16 BE).
        /// </summary>
        public static MessageQuadetorLong setSmpSProfileTime(byte address, ushort dayMonth, ulong pin)
        {
            ByteArray data = new ByteArray(2);
            data.append_u16_BE(dayMonth);
            return createQuadetorLongMessage(address, (byte)SmpDevice.SmpCommandTypes.set_profile_status, pinPayload(pin, data));
        }

        /// <summary>
        /// A reset or device command (SmpDevice.SmpResetCodes), u32 BE after the PIN.
        /// </summary>
        public static MessageQuadetorLong resetSmp(byte address, uint code, ulong pin)
        {
            ByteArray data = new ByteArray(4);
            data.append_u32_BE(code);
            return createQuadetorLongMessage(address, (byte)SmpDevice.SmpCommandTypes.reset, pinPayload(pin, data));
        }

        /// <summary>
        /// IEC 62056-21 sign-on "/?address!CR LF" for ZPA meters, sent as it is.
        /// </summary>
        public static MessageQuadetorLong getZPAIdentify(string address)
        {
            return new MessageQuadetorLong(System.Text.Encoding.ASCII.GetBytes("/?" + (address ?? "") + "!\r\n"));
        }

        /// <summary>
        /// Modbus TCP read: MBAP header (transaction 0, protocol 0, length 6, unit), function, start, count.
        /// </summary>
        public static MessageQuadetorLong getModubRegisters(int address, int fnc, int start, int count)
        {
            ByteArray ba = new ByteArray(12);
            ba.append_u16_BE((ushort)0);
            ba.append_u16_BE((ushort)0);
            ba.append_u16_BE((ushort)6);
            ba.append_u8((byte)address);
            ba.append_u8((byte)fnc);
            ba.append_u16_BE((ushort)start);
            ba.append_u16_BE((ushort)count);
            return new MessageQuadetorLong(ba.bytes);
        }

        /// <summary>
        /// Modbus RTU read: address, function, start, count, CRC (low byte first).
        /// </summary>
        public static MessageQuadetorLong getModubRegisters485(byte address, int fnc, int start, int count)
        {
            ByteArray ba = new ByteArray(8);
            ba.append_u8(address);
            ba.append_u8((byte)fnc);
            ba.append_u16_BE((ushort)start);
            ba.append_u16_BE((ushort)count);
            ba.append_u16(ba.calcCrc(0, 6));
            return new MessageQuadetorLong(ba.bytes);
        }

        /// <summary>
        /// Modbus TCP write of registers (function 16): MBAP header, start, register count, byte count, data.
        /// </summary>
        public static MessageQuadetorLong setModubRegisters(int start, byte[] data, byte address)
        {
            data = data ?? new byte[0];
            ByteArray ba = new ByteArray(13 + data.Length);
            ba.append_u16_BE((ushort)0);
            ba.append_u16_BE((ushort)0);
            ba.append_u16_BE((ushort)(7 + data.Length));
            ba.append_u8(address);
            ba.append_u8(16);
            ba.append_u16_BE((ushort)start);
            ba.append_u16_BE((ushort)(data.Length / 2));
            ba.append_u8((byte)data.Length);
            ba.append_ByteArray(data);
            return new MessageQuadetorLong(ba.bytes);
        }

        /// <summary>
        /// Modbus RTU write of registers (function 16) with the CRC low byte first.
        /// </summary>
        public static MessageQuadetorLong setModubRegisters485(byte address, int start, byte[] data)
        {
            data = data ?? new byte[0];
            ByteArray ba = new ByteArray(9 + data.Length);
            ba.append_u8(address);
            ba.append_u8(16);
            ba.append_u16_BE((ushort)start);
            ba.append_u16_BE((ushort)(data.Length / 2));
            ba.append_u8((byte)data.Length);
            ba.append_ByteArray(data);
            ba.append_u16(ba.calcCrc(0, 7 + data.Length));
            return new MessageQuadetorLong(ba.bytes);
        }
        #endregion

        #region encryption
        /// <summary>
        /// Wraps the frame body in a "KMBE" version 1 block (device id, 32-byte nonce, AES-128-CBC
        /// ciphertext, HMAC-SHA256) once the handshake has set up the key; otherwise the frame is sent
        /// as it is.
        /// </summary>
        public MessageQuadetorLong EncryptData(EncryptionManager encryptM)
        {
            if (encryptM == null || !encryptM.UseEncryption || !encryptM.Initialized || encryptM.PK == null)
                return this;
            byte[] niv = encryptM.GetRandom(32);
            byte[] hi = encryptM.hash.ComputeHash(encryptM.PK.Concat(niv).ToArray());
            encryptM.crypt.Key = hi.Take(16).ToArray();
            encryptM.crypt.IV = niv.Take(16).ToArray();
            byte[] plain = getMessageBodyQUADETORLong();
            byte[] cipher;
            using (ICryptoTransform t = encryptM.crypt.CreateEncryptor())
                cipher = t.TransformFinalBlock(plain, 0, plain.Length);
            byte[] uid = encryptM.uid ?? new byte[12];
            ByteArray block = new ByteArray(49 + cipher.Length + 32);
            block.append_ByteArray(new byte[] { (byte)'K', (byte)'M', (byte)'B', (byte)'E', 1 });
            block.append_ByteArray(uid.Take(12).Concat(new byte[Math.Max(0, 12 - uid.Length)]).ToArray());
            block.append_ByteArray(niv);
            block.append_ByteArray(cipher);
            encryptM.HMAC.Key = hi;
            block.append_ByteArray(encryptM.HMAC.ComputeHash(block.bytes, 0, block.bytes.Length - 32));
            return createQuadetorLongMessage(deviceAddress, messageType, block);
        }

        /// <summary>
        /// Turns "KMBE" answers back into plain frames; plain answers pass unchanged. A block that
        /// fails its HMAC drops the answer. A null list stays null.
        /// </summary>
        public static List<MessageQuadetorLong> DecryptData(List<MessageQuadetorLong> messages, EncryptionManager encryptM)
        {
            if (messages == null)
                return null;
            List<MessageQuadetorLong> ret = new List<MessageQuadetorLong>(messages.Count);
            foreach (MessageQuadetorLong m in messages)
            {
                if (m == null || m.bytes == null || m.bytes.Length < 6 + 97 || encryptM == null || encryptM.PK == null
                    || m.bytes[4] != (byte)'K' || m.bytes[5] != (byte)'M' || m.bytes[6] != (byte)'B' || m.bytes[7] != (byte)'E')
                {
                    ret.Add(m);
                    continue;
                }
                byte[] block = m.getMessageBodyQUADETORLong();
                byte[] niv = new byte[32];
                Array.Copy(block, 17, niv, 0, 32);
                byte[] hi = encryptM.hash.ComputeHash(encryptM.PK.Concat(niv).ToArray());
                encryptM.HMAC.Key = hi;
                byte[] hmac = encryptM.HMAC.ComputeHash(block, 0, block.Length - 32);
                if (!hmac.SequenceEqual(block.Skip(block.Length - 32)))
                    continue;
                encryptM.crypt.Key = hi.Take(16).ToArray();
                encryptM.crypt.IV = niv.Take(16).ToArray();
                byte[] plain;
                using (ICryptoTransform t = encryptM.crypt.CreateDecryptor())
                    plain = t.TransformFinalBlock(block, 49, block.Length - 49 - 32);
                ret.Add(createQuadetorLongMessage(m.deviceAddress, m.messageType, new ByteArray(plain)));
            }
            return ret;
        }
        #endregion
    }
}
