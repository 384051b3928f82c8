/*
 * Builds request frames that read or write one of a device's data blocks. The seven-argument
 * constructor stores the addressing fields and maps a data type to a get/set command pair plus a
 * subtype byte. getUniversalConfigsMessage packs a 17-byte header (PIN, three zero bytes, subtype,
 * mode, then four big-endian 16-bit fields) and sends it with the get command.
 * setUniversalConfigsMessage builds the same header and appends the payload held in ba, so that
 * payload must first be supplied through fromByteArray or a ByteArray constructor.
 */
using System;
using DevExpress.Xpo;
using DevExpress.Data.Helpers;
using QUADETOR.Constants;
using QUADETOR.Messages;
using log4net;

namespace QUADETOR.Structures {
    public class UniversalConfigsMessage : QuadetorStructure {
        /// <summary>
        /// Returns a constant 44, independent of the 17-byte header or the size of any payload held
        /// in ba.
        /// </summary>
        public static ushort GetLength() {
            return 44;
        }
        public byte rezim;
        public int start;
        public int index;
        public int count;
        public int countR;
        public UInt32 pin;
        public ByteArray ba;
        
        /// <summary>
        /// These defaults equal the Config mapping, so instances built from a ByteArray or with no
        /// arguments use 0x70/0x71 with subtype 0.
        /// </summary>
        public byte cmGet = 112; //0x70
        public byte cmSet = 113; //0x71
        public byte cmTyp = 0x00;

        public UniversalConfigsMessage(){
        }

        protected UniversalConfigsMessage(Session session) : base(session)
        {
        }

        public UniversalConfigsMessage(ByteArray structure)
        {
            fromByteArray(structure);
        }

        public UniversalConfigsMessage(ByteArray structure, Session session) : base(session)
        {
            fromByteArray(structure);
        }

        /// <summary>
        /// The parameter order (count, countR, index) differs from the header order (start, index,
        /// count, countR). Each branch tests the same dataType, and a value not listed keeps the
        /// Config defaults. The averaged, maximum and minimum variants share 0x78/0x79 and differ
        /// only in cmTyp; for example, MinDataT gives cmTyp 4.
        /// </summary>
        public UniversalConfigsMessage(byte rezim, int start, int count, int countR, int index,UniversalConfigs.EDataType dataType, UInt32 pin)
        {
            this.rezim= rezim;
            this.start = start;
            this.count = count;
            this.countR = countR;
            this.index = index;
            this.pin = pin;
            if (dataType == UniversalConfigs.EDataType.Config){
                this.cmGet = 112; //0x70
                this.cmSet = 113; //0x71
                this.cmTyp = 0x00;
            }
            if (dataType == UniversalConfigs.EDataType.ActData){
                this.cmGet = 114; //0x72
                this.cmSet = 115; //0x73
                this.cmTyp = 0x00;
            }
            if (dataType == UniversalConfigs.EDataType.AvgData){
                this.cmGet = 120; //0x78
                this.cmSet = 121; //0x79
                this.cmTyp = 0x00;
            }
            if (dataType == UniversalConfigs.EDataType.MaxData){
                this.cmGet = 120; //0x78
                this.cmSet = 121; //0x79
                this.cmTyp = 0x01;
            }
            if (dataType == UniversalConfigs.EDataType.MinData){
                this.cmGet = 120; //0x78
                this.cmSet = 121; //0x79
                this.cmTyp = 0x02;
            }
            if (dataType == UniversalConfigs.EDataType.MaxDataT){
                this.cmGet = 120; //0x78
                this.cmSet = 121; //0x79
                this.cmTyp = 0x03;
            }
            if (dataType == UniversalConfigs.EDataType.MinDataT){
                this.cmGet = 120; //0x78
                this.cmSet = 121; //0x79
                this.cmTyp = 0x04;
            }
            if (dataType == UniversalConfigs.EDataType.Archive){
                this.cmGet = 116; //0x74
                this.cmSet = 117; //0x75
                this.cmTyp = 0x00;
            }
            if (dataType == UniversalConfigs.EDataType.Status){
                this.cmGet = 118; //0x76
                this.cmSet = 119; //0x77
                this.cmTyp = 0x00;
            }
            if (dataType == UniversalConfigs.EDataType.Edata){
                this.cmGet = 122; //0x7A
                this.cmSet = 123; //0x7B
                this.cmTyp = 0x00;
            }
            if (dataType == UniversalConfigs.EDataType.Cal){
                this.cmGet = 124; //0x7C
                this.cmSet = 125; //0x7D
                this.cmTyp = 0x00;
            }
        }


        /// <summary>
        /// Stores the buffer reference without parsing it; it becomes the payload of set requests.
        /// </summary>
        public override void fromByteArray(ByteArray structure) {
            this.ba = structure;
        }

        /// <summary>
        /// Returns the stored buffer as is, which is null if no buffer was ever supplied.
        /// </summary>
        public override ByteArray toByteArray()
        {
            return ba;
        }

        public MessageQuadetorLong getUniversalConfigsMessage(byte address)
        {
            ByteArray cmd= new ByteArray(17);
            cmd.append_u32_BE(this.pin);
            cmd.append_u8((byte)0);
            cmd.append_u8((byte)0);
            cmd.append_u8((byte)0);
            cmd.append_u8(this.cmTyp);
            cmd.append_u8(this.rezim);
            // Each cast keeps only the low 16 bits, so a start of 70000 is sent as 4464.
            cmd.append_u16_BE((ushort)start);
            cmd.append_u16_BE((ushort)index);
            cmd.append_u16_BE((ushort)count);
            cmd.append_u16_BE((ushort)countR);
   
            return MessageQuadetorLong.createQuadetorLongMessage(address, cmGet, cmd);
        }

        public MessageQuadetorLong setUniversalConfigsMessage(byte address, ulong pin2)
        {
            // The payload comes from ba, so it must be non-null, and the header plus payload
            // length has to fit in a ushort.
            ByteArray silky= this.toByteArray();
            ByteArray cmd= new ByteArray((ushort)(17 + silky.bytes.Length));
            cmd.append_u32_BE(this.pin);
            cmd.append_u8((byte)0);
            cmd.append_u8((byte)0);
            cmd.append_u8((byte)0);
            // Unlike the get frame, this subtype position is written as zero instead of cmTyp.
            cmd.append_u8((byte)0);
            cmd.append_u8(this.rezim);
            cmd.append_u16_BE((ushort)start);
            cmd.append_u16_BE((ushort)index);
            cmd.append_u16_BE((ushort)count);
            cmd.append_u16_BE((ushort)countR);
            // The payload follows the 17-byte header directly, and the frame is sent with cmSet.
            cmd.append_ByteArray(silky);
   
            return MessageQuadetorLong.createQuadetorLongMessage(address, cmSet, cmd);
        }
    }
}
