using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.Calibrators;
using QUADETOR.Structures.MBUS;
using QUADETOR.Structures.Novar;
using QUADETOR.Structures.PA33;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Xunit;

namespace ENVIS.Tests
{
    public class QuadetorTests
    {
        /// <summary>
        /// A long request as UniversalConfigsMessage builds it: [addr][len BE][type][17-byte body][CRC16 high first];
        /// the CRC is the Modbus CRC (check value 0x4B37 for "123456789"), and a changed byte is refused.
        /// </summary>
        [Fact]
        public void LongFrame_IsFramedWithCrcAndACorruptedOneIsRefused()
        {
            var crcCheck = new ByteArray(Encoding.ASCII.GetBytes("123456789"));
            Assert.Equal(0x4B37, crcCheck.calcCrc(0, 9));

            var msg = new UniversalConfigsMessage(1, 0, 0, 0, 0, UniversalConfigs.EDataType.Status, 0x01020304)
                .getUniversalConfigsMessage(7);
            byte[] b = msg.bytes;
            Assert.Equal(17 + 6, b.Length);
            Assert.Equal(new byte[] { 7, 0, 17, 0x76, 1, 2, 3, 4 }, new[] { b[0], b[1], b[2], b[3], b[4], b[5], b[6], b[7] });
            ushort crc = new ByteArray(b).calcCrc(0, b.Length - 2);
            Assert.Equal(crc >> 8, b[b.Length - 2]);
            Assert.Equal(crc & 0xFF, b[b.Length - 1]);
            Assert.True(msg.checkCrc());
            Assert.True(msg.isAnswerOK());

            msg.bytes[10] ^= 0x40;
            Assert.False(msg.checkCrc());
            Assert.False(msg.isAnswerOK());
        }

        /// <summary>
        /// A short request: [addr][len][type][body][byte sum], len + 1 bytes in all.
        /// </summary>
        [Fact]
        public void ShortFrame_IsFramedWithSumAndACorruptedOneIsRefused()
        {
            MessageQuadetorShort msg = MessageQuadetorShort.getArchive(3, 0x40, 0x00010203, 136);
            byte[] b = msg.bytes;
            Assert.Equal(msg.messageLength + 1, b.Length);
            Assert.Equal(new byte[] { 3, 10, 0x16, 0x40, 0, 1, 2, 3, 0, 136 }, b.Take(10).ToArray());
            byte sum = 0;
            for (int i = 0; i < b.Length - 1; i++) sum += b[i];
            Assert.Equal(sum, b[b.Length - 1]);
            Assert.True(msg.checkSum());

            msg.bytes[5] ^= 0x01;
            Assert.False(msg.checkSum());
        }

        /// <summary>
        /// The 16-byte identify answer (all fields big-endian) decodes to the device number, modules and
        /// the SMPQ model flags; an answer of a length no layout has is refused.
        /// </summary>
        [Fact]
        public void SmpIdentify_IsReadFromTheIdentifyAnswer()
        {
            byte[] body = { 0x02, 0x9A, 0x60, 0x00, 0x00, 0x30, 0x01, 0x02, 0x00, 0x03, 0x00, 0x05, 0x07, 0x02, 0x00, 0x00 };
            var reply = MessageQuadetorLong.createQuadetorLongMessage(7, new SmpIdentify().GetCMD(), new ByteArray(body));

            var ident = new SmpIdentify();
            ident.fromByteArray(reply.read_ByteArray(4, reply.messageLength + 4));

            Assert.Equal(666u, ident.DeviceNo);
            Assert.Equal(5, ident.SoftwareModules);
            Assert.Equal(7, ident.DeviceAddr);
            Assert.Equal(EPropsType.SM, ident.Identifycation.propsType);
            Assert.True(ident.Identifycation.isDeviceType(EDeviceType.DT1_SMP_SMPQ));
            Assert.True(ident.Identifycation.isDeviceType(EDeviceType.Smp));
            Assert.False(ident.Identifycation.isDeviceType(EDeviceType.Smy));
            Assert.Throws<InvalidStructureException>(() => new SmpIdentify().fromByteArray(new ByteArray(new byte[13])));

            // A props/device type pair no family decodes is refused.
            body[4] = 0x77; body[5] = 0x77;
            Assert.Throws<InvalidStructureException>(() => new SmpIdentify().fromByteArray(new ByteArray(body)));
        }

        /// <summary>
        /// An M-Bus meter's long frame (all values lowest byte first) with a date (type G), a date and
        /// time whose hour carries the summer-time flag (type F), an energy total and a real power:
        /// every block is decoded and the energy reaches the meter's reading.
        /// </summary>
        [Fact]
        public void MbusFrame_DatesAndRealValuesAreDecoded()
        {
            var body = new System.Collections.Generic.List<byte>
            {
                0x08, 0x05, 0x72, 0x78, 0x56, 0x34, 0x12, 0x2C, 0x2D, 0x01, 0x02, 0x00, 0x00, 0x00, 0x00,
                0x02, 0x6C, 0x0F, 0x33,                   // 15.3.2024
                0x04, 0x6D, 0x2D, 0x8D, 0x0F, 0x33,       // 15.3.2024 13:45, summer time
                0x04, 0x03, 0x40, 0xE2, 0x01, 0x00,       // 123456 Wh
                0x05, 0x2B,                               // power, 4-byte real
            };
            body.AddRange(BitConverter.GetBytes(1234.5f));
            byte sum = 0;
            foreach (byte b in body) sum += b;
            var frame = new System.Collections.Generic.List<byte> { 0x68, (byte)body.Count, (byte)body.Count, 0x68 };
            frame.AddRange(body);
            frame.Add(sum);
            frame.Add(0x16);

            var meter = new MBUSmeters(new ByteArray(frame.ToArray()));

            var times = meter.decodedData.Contain(MBUSdecoder.VDB.EContainedData.SystemTime);
            Assert.Equal(new DateTime(2024, 3, 15), times[0].containedDataValueDT);
            Assert.Equal(new DateTime(2024, 3, 15, 13, 45, 0), times[1].containedDataValueDT);
            Assert.Equal(1234.5f, meter.decodedData.Contain(MBUSdecoder.VDB.EContainedData.Power)[0].containedDataValueF);
            Assert.Equal(123456u, meter.JaltaroData.I[0]);
        }

        /// <summary>
        /// A Novar state with only its first phase set is written in the 135-byte layout (the other
        /// phases as "no value") and reads back with the first phase's values in place.
        /// </summary>
        [Fact]
        public void NovState_WithOnePhaseRoundTrips()
        {
            var state = new NovState(new ByteArray(new byte[60]));
            state.Phase1 = new NovState.NovarPhase(null, 0, 0)
            {
                I = 1000, I50 = 990, Ir = 5, Ii = 6, Fi = 7, Kos = 8, THDI = 9,
                HarI = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, U = 2300, U50 = 2290,
            };

            var bytes = state.toByteArray();
            Assert.Equal(135, bytes.bytes.Length);
            var back = new NovState(bytes);

            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, back.Phase1.HarI);
            Assert.Equal(2300, back.Phase1.U);
            Assert.Equal(2290, back.Phase1.U50);
            Assert.Equal(0xFFFF, back.Phase2.U);
            Assert.Equal(0xFFFF, back.Phase3.U50);
        }

        /// <summary>
        /// A configuration item the device sends as a double (ET_double) is read as its value.
        /// </summary>
        [Fact]
        public void UniversalConfigs_DoubleItem_IsReadAsStored()
        {
            var uni = new UniversalConfigs();
            var conf = new UniversalConfigs.InfoConfig(3, 0, "Install");
            conf.lDataInfo.Add(new UniversalConfigs.InfoData("Ratio", 3, 5, 0, 0) { val = 1234.5 });
            uni.lInfoConfig.Add(conf);

            Assert.Equal(1234.5, uni.GetValue<double>(3, "Ratio", 0.0));
        }

        /// <summary>
        /// The PQ settings of a configuration whose harmonic and interharmonic limit tables hold 64
        /// values: entry 0 stays zero and entries 1..63 take the first 63 values, in hundredths.
        /// </summary>
        [Fact]
        public void UniversalConfigs_PqSettingOf64Limits_IsBuilt()
        {
            float[] limits = Enumerable.Range(0, 64).Select(i => 0.5f + i % 4).ToArray();
            var uni = new UniversalConfigs();
            var conf = new UniversalConfigs.InfoConfig(4, 0, "PowerQuality");
            conf.lDataInfo.Add(new UniversalConfigs.InfoData("HARM", 4, 13, 64, 0) { val = limits });
            conf.lDataInfo.Add(new UniversalConfigs.InfoData("iHARM", 4, 13, 64, 0) { val = limits.Clone() });
            uni.lInfoConfig.Add(conf);

            bool flicker = false;
            SmpPqSettings pq = uni.GetSMPPQSetting(ref flicker);

            Assert.Equal(0, pq.harm_Limit[0]);
            Assert.Equal(50, pq.harm_Limit[1]);
            Assert.Equal(250, pq.harm_Limit[63]);
            Assert.Equal(250, pq.interharm_Limit[63]);
        }

        /// <summary>
        /// The Modbus master's sets as its settings page (QUADETOR.GUILib C_UNI_MM) stores and reads them back: two sets of
        /// one slave whose registers follow each other (set 1: registers 0 and 2, set 2: register 4, floats)
        /// come back as they were.
        /// </summary>
        [Fact]
        public void ModbusMasterSets_StoredAndReadBack_KeepTheirValues()
        {
            var uni = new DeviceStandIn.StandIn(0, System.DateTime.UtcNow).UniConfig;
            int ic = uni.GetConfIC("ModbusMaster");
            var con = new QUADETOR.Types.MM.Conf(uni, ic);
            con.FromUni(uni);
            var cs = new QUADETOR.Types.MM.ContoSet(con);
            for (int i = 0; i < con.MTVT_CNT; i++)
                cs.list.Add(new QUADETOR.Types.MM.Set { Adr = 1 });
            foreach (int reg in new[] { 0, 2, 4 })
                cs.list[reg / 4].list.Add(new QUADETOR.Types.MM.Item { Adr = 1, Reg = reg, Name = "R" + reg, Convert = 4, Fnc = 3, Mul = 1 });
            cs.SetToConf();
            con.ToUni(uni);

            con = new QUADETOR.Types.MM.Conf(uni, ic);
            con.FromUni(uni);
            cs = new QUADETOR.Types.MM.ContoSet(con);
            for (int i = 0; i < con.MTVT_CNT; i++)
                cs.list.Add(new QUADETOR.Types.MM.Set());
            cs.ConfToSet();
            Assert.Equal(new[] { "R0", "R2" }, cs.list[0].list.Select(x => x.Name));
            Assert.Equal(new[] { "R4" }, cs.list[1].list.Select(x => x.Name));
        }

        /// <summary>
        /// The Simon Plus calibration table: the sixteen calibration words (ending with kAnal and qAnal),
        /// the calibration time and the MAC each keep their own bytes through a write and a read.
        /// </summary>
        [Fact]
        public void SimonPlusConstants_RoundTripKeepsAnalogConstantsAndTime()
        {
            var time = new DateTime(2024, 3, 15, 10, 20, 30);
            var c = new SimonPlusConstants { calIn_2 = 7, kAnal = 1234, qAnal = 567, TimeOfCalibration = time, MAC = 0x0102030405060708 };

            var back = new SimonPlusConstants(c.toByteArray());

            Assert.Equal(new ushort[] { 7, 1234, 567 }, new[] { back.calIn_2, back.kAnal, back.qAnal });
            Assert.Equal(time, back.TimeOfCalibration);
            Assert.Equal(0x0102030405060708UL, back.MAC);
        }

        /// <summary>
        /// An output configuration read from the 3-byte null frame is written back as that frame.
        /// </summary>
        [Fact]
        public void SmpOutputConfig_FromNullFrame_IsWrittenBack()
        {
            var cfg = new SmpOutputConfig(new ByteArray(3));

            Assert.Equal(3, cfg.toByteArray().bytes.Length);
        }

        /// <summary>
        /// An H7 calibration run whose only measurement the operator skips: its compute is skipped, and
        /// what is written to flash is the channel's correction from before the run, not the neutral
        /// values it was reset to for measuring.
        /// </summary>
        [Fact]
        public void H7Calibration_SkippedStep_KeepsTheChannelsCorrection()
        {
            var ch = new H7_Channel();
            ch.Clear();
            ch.Type = H7_Channel.U | (1 << 8);
            ch.k = 1.02f;
            ch.sm = 0.5f;
            var cm = new H7_CalibrationManager { chs = { ch } };
            var measure = new H7_CalibrationManager.Cstep();
            measure.Control.SetUserDialog("U", 0);
            measure.Control.Measure = true;
            measure.MeasuredValues.U = H7_CalibrationManager.CMeasuredValues.Init(230f);
            measure.InitPhases();
            var compute = new H7_CalibrationManager.Cstep();
            compute.Control.Compute = true;
            compute.Control.Steps.Add(measure);
            compute.InitPhasesCompute(true, false, false);
            var write = new H7_CalibrationManager.Cstep();
            write.Control.WriteCalibration = write.Control.WriteCalibrationToFlash = true;
            cm.list.AddRange(new[] { measure, compute, write });
            cm.UserDialogEvent += s => cm.result.Skip = true;
            float[] flashed = null;
            cm.CalibrationWriteEvent += toFlash => { if (toFlash) flashed = new[] { ch.k, ch.sm }; return true; };

            cm.Work();
            cm.thread.Join();

            Assert.Equal(new[] { 1.02f, 0.5f }, flashed);
        }

        /// <summary>
        /// A firmware file with the 105,22,18 header asking for hardware 5, whose byte 12 happens to be 'S'
        /// (one of the three marks of the old format, not all of them): its header is read and the upgrade of a
        /// device of hardware 2 is refused.
        /// </summary>
        [Fact]
        public void FirmwareUpgrade_FileWithOneOldFormatMark_RefusedForOlderHardware()
        {
            string dir = Path.Combine(Path.GetTempPath(), "quadetor-fw-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                byte[] data = new byte[4096];
                data[12] = (byte)'S';
                data[61] = 105; data[62] = 22; data[63] = 18; data[64] = 1;
                data[70] = 300 / 256; data[71] = 300 % 256;
                data[75] = 5;
                string file = Path.Combine(dir, "fw_1.0.0.300.frm");
                File.WriteAllBytes(file, data);
                var devM = new DeviceManager();
                devM.ident = new SmpIdentify { DeviceNo = 666, SoftwareVersion = 500, HardwareVersion = 2, Identifycation = CIdentification.SMQ };

                var up = new UpgradeDevice();
                up.Upgrade(devM, file, false, false);

                Assert.Equal(-2, up.dp.Result);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The electricity meter's values as the device sends them (369 bytes) are written back by
        /// toByteArray in the same layout: record address, counters, times and the average-power maxima.
        /// </summary>
        [Fact]
        public void SmpJaltaroActData_WrittenBack_KeepsTheWholeLayout()
        {
            ulong t = QUADETORTime.timeToMiliseconds(new DateTime(2024, 3, 15, 10, 0, 0));
            var ba = new ByteArray(369);
            ba.append_u8(3);
            for (int i = 0; i < 4; i++) ba.append_u16_BE((ushort)(100 + i));
            for (int i = 0; i < 48; i++) ba.append_u32_BE((uint)(1000 * i + 1));
            ba.append_u64_BE(t);
            ba.append_u64_BE(t - 3600000);
            for (int i = 0; i < 12; i++) { ba.append_float_BE(1.5f * i); ba.append_u64_BE(t - 1000 * (ulong)i); }
            ba.append_u64_BE(t - 7200000);

            var data = new SmpJaltaroActData(new ByteArray(ba.bytes));

            Assert.Equal(ba.bytes, data.toByteArray().bytes);
        }

        /// <summary>
        /// The Meatest M133C behind its serial bridge in three-phase mode: SetValues sends the new
        /// frequency (PACE:FREQ) with the amplitudes.
        /// </summary>
        [Fact]
        public void MeatestBridge_ThreePhaseSetValues_SendsTheFrequency()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string sent;
            try
            {
                var cm = new QUADETOR.Communication.TcpIpIO("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port);
                cm.open(null);
                using (TcpClient bridge = listener.AcceptTcpClient())
                {
                    MeatestNewKalibrator2.Globls.cm = cm;
                    MeatestNewKalibrator2.Gvalues.Phase3 = true;
                    try
                    {
                        MeatestNewKalibrator2.SetValues(60f, 230f, 5f);
                    }
                    finally
                    {
                        MeatestNewKalibrator2.Gvalues.Phase3 = false;
                        MeatestNewKalibrator2.Globls.cm = null;
                        cm.close(null);
                    }
                    sent = new StreamReader(bridge.GetStream(), Encoding.ASCII).ReadToEnd();
                }
            }
            finally
            {
                listener.Stop();
            }

            Assert.Contains("PACE:FREQ 60\n", sent);
        }

        class IOitemOfPanel : PA33Config.IOitem { }

        /// <summary>
        /// A PA33 configuration of the database (PA33ConfigDB) saved as a PA33Config file while one IO item
        /// holds an object of a type derived from IOitem: the item is converted and its values reach the file.
        /// </summary>
        [Fact]
        public void StructureSavedAsBaseType_NestedPlainItemOfOtherType_IsWritten()
        {
            var cfg = new ENVIS.Model.PA33ConfigDB { IOA1 = new IOitemOfPanel { control = 2, valueC = 230 } };
            var stream = new MemoryStream();

            QuadetorStructure.saveStructureToStream(stream, cfg, typeof(PA33Config));

            stream.Position = 0;
            var back = (PA33Config)QuadetorStructure.loadStructureFromStream(stream, typeof(PA33Config));
            Assert.Equal(2, back.IOA1.control);
            Assert.Equal(230, back.IOA1.valueC);
        }
    }
}
