/*
 * Parses and rebuilds a device status record made of single bytes, a 14-byte block and big-endian
 * 16-bit words, with an optional trailing NovESSType block. Each property stores its value through
 * XPO's SetPropertyValue on the QuadetorStructure base, so values set during parsing go through
 * the same change tracking as any other assignment. fromByteArray and toByteArray use the same
 * field order, so a 34-byte record written by one is read back by the other. AlarmsC turns the
 * alarm bit mask into a list of resource strings.
 */
using System.Collections.Generic;

namespace QUADETOR.Structures.Novar
{
    public class NovStatus : QuadetorStructure
    {
        private byte _HWError;

        private byte[] _OutputSwitchNo;

        private ushort _Event;

        private ushort _ActRelayState;

        private ushort _ReqRelayState;

        private byte _State;

        private ushort _AlarmSigActive;

        private ushort _AlarmActionActive;

        private ushort _BadSteps;

        private ushort _SoftVersion;

        private ushort _DeviceType;

        private ushort _DeviceNo;

        /// <summary>
        /// Plain field that does not go through SetPropertyValue; fromByteArray sets it only for
        /// 144-byte input, and toByteArray appends it only when it is not null.
        /// </summary>
        public NovESSType EEStatus;


        /// <summary>
        /// Used by XPO to create or load the object within a session; no parsing happens here.
        /// </summary>
        public NovStatus(DevExpress.Xpo.Session session) : base(session)
        {
        }

        /// <summary>
        /// Parses immediately, so input that checkNullAndLength rejects fails during construction.
        /// </summary>
        public NovStatus(ByteArray structure)
        {
            fromByteArray(structure);
        }

        public NovStatus(ByteArray structure, DevExpress.Xpo.Session session) : base(session)
        {
            fromByteArray(structure);
        }

        /// <summary>
        /// Has neither a session nor data; all fields stay at their defaults until fromByteArray or
        /// the setters run.
        /// </summary>
        public NovStatus()
        {
        }

        public override void fromByteArray(ByteArray structure)
        {
            // Only total lengths of 34, 38 or 144 are accepted. The fixed fields read below use
            // 34 bytes: 1+14+2+2+2+1+2+2+2+2+2+2.
            ByteArray.checkNullAndLength(structure, "NovStatus", new int[] { 34, 38, 144 });
            // Reading restarts at byte 0 regardless of any earlier use of the array's cursor.
            structure.counter = 0;
            HWError = structure.read_u8();
            OutputSwitchNo = structure.read_Bytes(14);
            Event = structure.read_u16_BE();
            ActRelayState = structure.read_u16_BE();
            ReqRelayState = structure.read_u16_BE();
            State = structure.read_u8();
            AlarmSigActive = structure.read_u16_BE();
            AlarmActionActive = structure.read_u16_BE();
            BadSteps = structure.read_u16_BE();
            SoftVersion = structure.read_u16_BE();
            // DeviceNo comes before DeviceType in the record, unlike the declaration order;
            // toByteArray keeps the same order.
            DeviceNo = structure.read_u16_BE();
            DeviceType = structure.read_u16_BE();
            // Only the 144-byte form carries the block: 34 + 110 = 144. With 34 or 38 bytes,
            // EEStatus keeps whatever value it had before.
            if (structure.bytes.Length == 144)
            {
                EEStatus = new NovESSType(structure.read_ByteArray(110));
            }
        }

        public byte HWError
        {
            get
            {
                return this._HWError;
            }
            set
            {
                // The setter goes through SetPropertyValue with the property name so XPO can
                // record the change; the other properties follow the same pattern.
                base.SetPropertyValue("HWError", ref this._HWError, value);
            }
        }

        public byte[] OutputSwitchNo
        {
            get
            {
                return this._OutputSwitchNo;
            }
            set
            {
                base.SetPropertyValue("OutputSwitchNo", ref this._OutputSwitchNo, value);
            }
        }

        public ushort Event
        {
            get
            {
                return this._Event;
            }
            set
            {
                base.SetPropertyValue("Event", ref this._Event, value);
            }
        }

        public ushort ActRelayState
        {
            get
            {
                return this._ActRelayState;
            }
            set
            {
                base.SetPropertyValue("ActRelayState", ref this._ActRelayState, value);
            }
        }

        public ushort ReqRelayState
        {
            get
            {
                return this._ReqRelayState;
            }
            set
            {
                base.SetPropertyValue("ReqRelayState", ref this._ReqRelayState, value);
            }
        }

        public byte State
        {
            get
            {
                return this._State;
            }
            set
            {
                base.SetPropertyValue("State", ref this._State, value);
            }
        }

        public ushort AlarmSigActive
        {
            get
            {
                return this._AlarmSigActive;
            }
            set
            {
                base.SetPropertyValue("AlarmSigActive", ref this._AlarmSigActive, value);
            }
        }

        public ushort AlarmActionActive
        {
            get
            {
                return this._AlarmActionActive;
            }
            set
            {
                base.SetPropertyValue("AlarmActionActive", ref this._AlarmActionActive, value);
            }
        }

        public ushort BadSteps
        {
            get
            {
                return this._BadSteps;
            }
            set
            {
                base.SetPropertyValue("BadSteps", ref this._BadSteps, value);
            }
        }

        /// <summary>
        /// Marked non-persistent, so XPO does not store this value in the database; it exists only
        /// after parsing or setting.
        /// </summary>
        [DevExpress.Xpo.NonPersistent]
        public ushort SoftVersion
        {
            get
            {
                return this._SoftVersion;
            }
            set
            {
                base.SetPropertyValue("SoftVersion", ref this._SoftVersion, value);
            }
        }

        [DevExpress.Xpo.NonPersistent]
        public ushort DeviceType
        {
            get
            {
                return this._DeviceType;
            }
            set
            {
                base.SetPropertyValue("DeviceType", ref this._DeviceType, value);
            }
        }

        [DevExpress.Xpo.NonPersistent]
        public ushort DeviceNo
        {
            get
            {
                return this._DeviceNo;
            }
            set
            {
                base.SetPropertyValue("DeviceNo", ref this._DeviceNo, value);
            }
        }

        public override ByteArray toByteArray()
        {
            // Writes the 34 fixed bytes in the order fromByteArray reads them. OutputSwitchNo is
            // appended as it stands, so the layout holds only when it has 14 bytes.
            ByteArray ba = new ByteArray(34);
            ba.counter = 0;
            ba.append_u8(HWError);
            ba.append_ByteArray(OutputSwitchNo);
            ba.append_u16_BE(Event);
            ba.append_u16_BE(ActRelayState);
            ba.append_u16_BE(ReqRelayState);
            ba.append_u8(State);
            ba.append_u16_BE(AlarmSigActive);
            ba.append_u16_BE(AlarmActionActive);
            ba.append_u16_BE(BadSteps);
            ba.append_u16_BE(SoftVersion);
            ba.append_u16_BE(DeviceNo);
            ba.append_u16_BE(DeviceType);
            // The EEStatus bytes are added only when the block is present, giving the longer
            // record form.
            if (EEStatus != null)
            {
                ba += EEStatus.toByteArray();
            }
            return ba;
        }

        /// <summary>
        /// Maps each of bits 0 to 13 of AlarmSigActive to a resource string in bit order; bits 14
        /// and 15 produce nothing. Example: 0x0005 gives Undercurrent then VoltageFailure. The list
        /// is rebuilt on every read.
        /// </summary>
        public List<string> AlarmsC
        {
            get
            {
                List<string> als = new List<string>(16);
                ushort bits = AlarmSigActive;
                if ((bits & 1) == 1)
                {
                    als.Add(Resources.GlobalTR.Undercurrent);
                }
                if ((bits & 2) == 2)
                {
                    als.Add(Resources.GlobalTR.Overcurrent);
                }
                if ((bits & 4) == 4)
                {
                    als.Add(Resources.GlobalTR.VoltageFailure);
                }
                if ((bits & 8) == 8)
                {
                    als.Add(Resources.GlobalTR.Undervoltage);
                }
                if ((bits & 0x10) == 16)
                {
                    als.Add(Resources.GlobalTR.Overvoltage);
                }
                if ((bits & 0x20) == 32)
                {
                    als.Add(Resources.GlobalTR.THDIOverLimit);
                }
                if ((bits & 0x40) == 64)
                {
                    als.Add(Resources.GlobalTR.THDUOverLimit);
                }
                if ((bits & 0x80) == 128)
                {
                    als.Add(Resources.GlobalTR.CHLOverLimit);
                }
                if ((bits & 0x100) == 256)
                {
                    als.Add(Resources.GlobalTR.CompensationError);
                }
                if ((bits & 0x200) == 512)
                {
                    als.Add(Resources.GlobalTR.Export);
                }
                if ((bits & 0x400) == 1024)
                {
                    als.Add(Resources.GlobalTR.SwitchingLimitExceeded);
                }
                if ((bits & 0x800) == 2048)
                {
                    als.Add(Resources.GlobalTR.SectionError);
                }
                if ((bits & 0x1000) == 4096)
                {
                    als.Add(Resources.GlobalTR.Overheated);
                }
                if ((bits & 0x2000) == 8192)
                {
                    als.Add(Resources.GlobalTR.ExternalAlarm);
                }
                return als;
            }
        }
    }
}
