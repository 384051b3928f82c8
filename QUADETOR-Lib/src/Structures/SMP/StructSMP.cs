/*
 * Decodes, and for most types also encodes, binary device structures held in ByteArray. These are
 * a one-byte time-adjust status, debug archive records cut out of long message answers, channel
 * blocks whose fields are switched on by a configuration bitmask, and a large configuration block
 * with names, an index table and property descriptors. Most multi-byte values go through the _BE
 * readers and writers. The bitmask types take the mask on every call and read and write fields in
 * one fixed order, so decoding and encoding with the same mask produce the same byte layout.
 * SMPmmConfig must be filled by fromByteArray (or Test) before GetMUDSByIndex or toByteArray can
 * use its arrays.
 */
using System;
using System.Collections.Generic;
using QUADETOR.Communication;
using QUADETOR.Types;
using log4net;
using QUADETOR.Structures.ZEPJ;
using QUADETOR.Lib;

namespace QUADETOR.Structures.SMP
{
	#region "MC - RD1 & HDO relay"

	#region "MC - RD1 & HDO relay - base"

	[DevExpress.Xpo.NonPersistent]
	public class SmpAdjustTime : QuadetorStructure
	{
		public enum EResult
		{
			Error,
			Partial,
			Full,
			ShortRecordLength,
			BadTimeSinchronizationConfig
		}
		/// <summary>
		/// Until fromByteArray runs, this holds Error, because Error is the enum's first member and
		/// so its default value.
		/// </summary>
		EResult _result;
		public EResult Result
		{
			get { return _result; }
			set { this._result = value; }
		}
		public SmpAdjustTime()
		{
		}
		public SmpAdjustTime(ByteArray structure)
		{
			fromByteArray(structure);
		}
		public override void fromByteArray(ByteArray structure)
		{
			// Checked before the single read_u8 below, with 1 as the required length and the class
			// name passed for reporting.
			ByteArray.checkNullAndLength( structure, ClassInfo.FullName, 1 );
			byte b = structure.read_u8();
			// Only 0x00 gives Full and 0xC0 gives Partial; 0x90 and 0xA0 give the two specific
			// failure codes. 0x80 and every other value fall to Error, so 0x81, for example, maps
			// to Error and not to Partial.
			switch( b )
			{
				case 0x00:
				{
					Result = EResult.Full;
					break;
				}
				case 0x80:
				{
					Result = EResult.Error;
					break;
				}
				case 0x90:
				{
					Result = EResult.ShortRecordLength;
					break;
				}
				case 0xA0:
				{
					Result = EResult.BadTimeSinchronizationConfig;
					break;
				}
				case 0xC0:
				{
					Result = EResult.Partial;
					break;
				}
				default:
				{
					Result = EResult.Error;
					break;
				}
			}
		}
		/// <summary>
		/// Throws on every call, so this type can only be built from bytes and never serialized.
		/// </summary>
		public override ByteArray toByteArray()
		{
			throw new NotImplementedException( "" );
		}
	}

	/// <summary>
	/// Adds no fields and decodes exactly like SmpAdjustTime; its constructors repeat the parent's.
	/// </summary>
	public class SmpAdjustTime2 : SmpAdjustTime
	{
		public SmpAdjustTime2() { }
		public SmpAdjustTime2(ByteArray structure) { fromByteArray( structure ); }	
	}

	[DevExpress.Xpo.NonPersistent]
	public class SmyAdjustTime : QuadetorStructure
	{
		public enum EResult
		{
			Error,
			Partial,
			Full,
			ShortRecordLength,
			BadTimeSinchronizationConfig
		}
		EResult _result;
		public EResult Result
		{
			get { return _result; }
			set { this._result = value; }
		}
		public SmyAdjustTime(ByteArray structure)
		{
			fromByteArray( structure );
		}
		/// <summary>
		/// Ignores its argument entirely, so any input, null included, yields Full with no length
		/// check.
		/// </summary>
		public override void fromByteArray(ByteArray structure)
		{
			Result = EResult.Full;
		}
		public override ByteArray toByteArray()
		{
			throw new NotImplementedException( "" );
		}
	}
	#endregion //MC - RD1 & HDO relay - base

	#region "MC - RD1 & HDO relay - archives done"
    [DevExpress.Xpo.NonPersistent]
    public class SmpArchiveDebug : SmpArchiveBase
    {
        public int procedure;
        public int flash_status;
        public DateTime time;
        public uint block;

        /// <summary>
        /// Each record is 17 bytes. The fields read below sit at offsets 1 to 14, so byte 0 and
        /// bytes 15 and 16 are not read into fields here.
        /// </summary>
        public override UInt16 getArcLen() 
		{
			return 17;
		}
        public SmpArchiveDebug() { }
        public SmpArchiveDebug(ByteArray baseStatus, ByteArray data, DevExpress.Xpo.Session session) : base(baseStatus, session) { fromByteArray(data); }
        public SmpArchiveDebug(ByteArray baseArray, ByteArray structure) : base(baseArray) 
		{
			fromByteArray(structure);        
		}

        public override void fromByteArray(ByteArray data)
        {
			checkZeroAndCRC(data);
			// The position is set explicitly after checkZeroAndCRC, so the reads start at offset 1
			// wherever the counter stood before.
			data.counter = 1;
			procedure = data.read_u8();
			flash_status = data.read_u8();
			// The timestamp is an 8-byte big-endian millisecond count converted by
			// QUADETORTime.milisecondsToTime.
			time = QUADETORTime.milisecondsToTime( data.read_u64_BE() );
			block = data.read_u32_BE();
        }

        /// <summary>
        /// Hides the base class's static method with new, so which version runs depends on the type
        /// named at the call site. Answers shorter than 20 bytes are skipped. Bytes from offset 4
        /// are taken as the shared base header, and records are read one after another from offset
        /// 19. An InvalidStructureException stops the whole scan and returns what was collected so
        /// far, skipping any remaining answers. Any other exception is only logged, and the scan
        /// moves on to the next answer.
        /// </summary>
        new public static List<SmpArchiveBase> getRangeBase(List<MessageQuadetorLong> answers, QUADETOR.Lib.DownloadRequest DR)
        {

			List<SmpArchiveBase> arcDatas = new List<SmpArchiveBase>();
			// getArcLen is an instance method, so a throwaway instance is created just to learn
			// the record length.
			ushort lengthArcF = new SmpArchiveDebug().getArcLen();

			foreach( MessageQuadetorLong oneMess in answers )
			{
				try
				{
					if( oneMess.bytes.Length < 20 )
					{
						continue;
					}
					// Every record built from this answer receives this same arcBase object.
					ByteArray arcBase = oneMess.read_ByteArray(4 + 0, 4 + 15);
					oneMess.counter = 4 + 15;
					// The record count is the integer quotient of the bytes after offset 19 and
					// the record length. For example, messageLength 49 gives (49 + 4 - 19) / 17 =
					// 34 / 17 = 2 records, and any remainder bytes are left unread.
					for( int i = 0; i < (oneMess.messageLength + 4 - 19) / lengthArcF; i++ )
					{
						try
						{
							arcDatas.Add( new SmpArchiveDebug(arcBase, oneMess.read_ByteArray(lengthArcF)));
						}
						catch( InvalidStructureException ex )
						{
							QuadetorStructure.log.Error("invalid archive structure " + i);
							QuadetorStructure.log.Debug("\n" + ex.StackTrace);
							return arcDatas;
						}
					}
				}
				catch( Exception ex )
				{
					QuadetorStructure.log.Debug(ex.Message);
				}
			}
			return arcDatas;
        }
    }

	/// <summary>
	/// Bits 0x01 to 0x08 of the config byte select channels 1 to 4, and bit 0x10 adds max and min
	/// values for the same channels. Fields whose bits are clear keep their previous values, which
	/// are 0 on a new object.
	/// </summary>
	[DevExpress.Xpo.NonPersistent]
	public class SmpArchiveMainData : QuadetorStructureByteConfig
	{
		UInt16 _avg_D1 = 0;
		UInt16 _avg_D2 = 0;
		UInt16 _avg_D3 = 0;
		UInt16 _avg_D4 = 0;
		UInt16 _min_D1 = 0;
		UInt16 _min_D2 = 0;
		UInt16 _min_D3 = 0;
		UInt16 _min_D4 = 0;
		UInt16 _max_D1 = 0;
		UInt16 _max_D2 = 0;
		UInt16 _max_D3 = 0;
		UInt16 _max_D4 = 0;
		public SmpArchiveMainData(DevExpress.Xpo.Session session) : base(session) { }
		public SmpArchiveMainData() {}
		public SmpArchiveMainData(ByteArray structure, byte configByte) { fromByteArray(structure,configByte); }
		public SmpArchiveMainData(ByteArray data, byte configByte, DevExpress.Xpo.Session session) : base(session) 
		{
			fromByteArray(data, configByte);
		}

		public UInt16 avg_D1
		{
			get
			{
				return _avg_D1;
			}
			set { 
				_avg_D1 = value; 
			}
		}
		public UInt16 avg_D2
		{
			get
			{
				return _avg_D2;
			}
			set 
			{ 
				_avg_D2 = value; 
			}
		}
		public UInt16 avg_D3
		{
			get
			{
				return _avg_D3;
			}
			set 
			{ 
				_avg_D3 = value; 
			}
		}
		public UInt16 avg_D4
		{
			get
			{
				return _avg_D4;
			}
			set 
			{ 
				_avg_D4 = value; 
			}
		}
		public UInt16 min_D1
		{
			get
			{
				return _min_D1;
			}
			set 
			{ 
				_min_D1 = value; 
			}
		}
		public UInt16 min_D2
		{
			get
			{
				return _min_D2;
			}
			set 
			{ 
				_min_D2 = value; 
			}
		}
		public UInt16 min_D3
		{
			get
			{
				return _min_D3;
			}
			set 
			{ 
				_min_D3 = value;
			}
		}
		public UInt16 min_D4
		{
			get
			{
				return _min_D4;
			}
			set 
			{ 
				_min_D4 = value; 
			}
		}
		public UInt16 max_D1
		{
			get
			{
				return _max_D1;
			}
			set 
			{ 
				_max_D1 = value; 
			}
		}
		public UInt16 max_D2
		{
			get
			{
				return _max_D2;
			}
			set 
			{ 
				_max_D2 = value; 
			}
		}
		public UInt16 max_D3
		{
			get
			{
				return _max_D3;
			}
			set 
			{
				_max_D3 = value;
			}
		}
		public UInt16 max_D4
		{
			get
			{
				return _max_D4;
			}
			set { 
				_max_D4 = value; 
			}
		}
		//!! configByte must be before this method
		//UInt16 avg 1 2 3 4
		//		if(configByte&0x10)
		//		{
		//			UInt16 max 1 2 3 4
		//			UInt16 min 1 2 3 4
		//		}
		public override void fromByteArray(ByteArray data, byte configByte)
		{
			// Example: configByte 0x15 (0x10 | 0x04 | 0x01) reads avg_D1, avg_D3, max_D1, max_D3,
			// min_D1 and min_D3, which is six 16-bit values or 12 bytes. Max values come before
			// min values even though the fields are declared min first.
			if ((configByte & 0x01) != 0) { avg_D1 = data.read_u16_BE(); }
			if ((configByte & 0x02) != 0) { avg_D2 = data.read_u16_BE(); }
			if ((configByte & 0x04) != 0) { avg_D3 = data.read_u16_BE(); }
			if ((configByte & 0x08) != 0) { avg_D4 = data.read_u16_BE(); }
			if((configByte&0x10)!=0)
			{
				if ((configByte & 0x01) != 0) { max_D1 = data.read_u16_BE(); }
				if ((configByte & 0x02) != 0) { max_D2 = data.read_u16_BE(); }
				if ((configByte & 0x04) != 0) { max_D3 = data.read_u16_BE(); }
				if ((configByte & 0x08) != 0) { max_D4 = data.read_u16_BE(); }
				if ((configByte & 0x01) != 0) { min_D1 = data.read_u16_BE(); }
				if ((configByte & 0x02) != 0) { min_D2 = data.read_u16_BE(); }
				if ((configByte & 0x04) != 0) { min_D3 = data.read_u16_BE(); }
				if ((configByte & 0x08) != 0) { min_D4 = data.read_u16_BE(); }
			}
		}

		/// <summary>
		/// Mirrors fromByteArray exactly, appending in the same order, so a block written with a
		/// given config byte reads back with that same byte.
		/// </summary>
		public override void toByteArray(ref ByteArray data, byte configByte)
		{
			if ((configByte & 0x01) != 0) { data.append_u16_BE(avg_D1); }
			if ((configByte & 0x02) != 0) { data.append_u16_BE(avg_D2); }
			if ((configByte & 0x04) != 0) { data.append_u16_BE(avg_D3); }
			if ((configByte & 0x08) != 0) { data.append_u16_BE(avg_D4); }
			if((configByte&0x10)!=0)
			{
				if ((configByte & 0x01) != 0) { data.append_u16_BE(max_D1); }
				if ((configByte & 0x02) != 0) { data.append_u16_BE(max_D2); }
				if ((configByte & 0x04) != 0) { data.append_u16_BE(max_D3); }
				if ((configByte & 0x08) != 0) { data.append_u16_BE(max_D4); }
				if ((configByte & 0x01) != 0) { data.append_u16_BE(min_D1); }
				if ((configByte & 0x02) != 0) { data.append_u16_BE(min_D2); }
				if ((configByte & 0x04) != 0) { data.append_u16_BE(min_D3); }
				if ((configByte & 0x08) != 0) { data.append_u16_BE(min_D4); }
			}
		}
	}

	/// <summary>
	/// Same bit layout as SmpArchiveMainData, but each value is a 4-byte big-endian float. For
	/// example, configByte 0x1F reads or writes 12 floats, which is 48 bytes.
	/// </summary>
	[DevExpress.Xpo.NonPersistent]
	public class SmpArchiveMainPowerSD : QuadetorStructureByteConfig
	{
		float _avg_P1 = 0;
		float _avg_P2 = 0;
		float _avg_P3 = 0;
		float _avg_P4 = 0;
		float _min_P1 = 0;
		float _min_P2 = 0;
		float _min_P3 = 0;
		float _min_P4 = 0;
		float _max_P1 = 0;
		float _max_P2 = 0;
		float _max_P3 = 0;
		float _max_P4 = 0;

		public SmpArchiveMainPowerSD(DevExpress.Xpo.Session session) : base(session) { }
		public SmpArchiveMainPowerSD() { }
		public SmpArchiveMainPowerSD(ByteArray data, byte configByte) { fromByteArray(data,configByte); }
		public SmpArchiveMainPowerSD(ByteArray data, byte configByte, DevExpress.Xpo.Session session) : base(session) { fromByteArray(data,configByte);}
		public float avg_P1
		{
			get { return _avg_P1; }
			set { _avg_P1 = value; }
		}
		public float avg_P2
		{
			get { return _avg_P2; }
			set { _avg_P2 = value; }
		}
		public float avg_P3
		{
			get { return _avg_P3; }
			set { _avg_P3 = value; }
		}
		public float avg_P4
		{
			get { return _avg_P4; }
			set { _avg_P4 = value; }
		}
		public float min_P1
		{
			get { return _min_P1; }
			set { _min_P1 = value; }
		}
		public float min_P2
		{
			get { return _min_P2; }
			set { _min_P2 = value; }
		}
		public float min_P3
		{
			get { return _min_P3; }
			set { _min_P3 = value; }
		}
		public float min_P4
		{
			get { return _min_P4; }
			set { _min_P4 = value; }
		}
		public float max_P1
		{
			get { return _max_P1; }
			set { _max_P1 = value; }
		}
		public float max_P2
		{
			get { return _max_P2; }
			set { _max_P2 = value; }
		}
		public float max_P3
		{
			get { return _max_P3; }
			set { _max_P3 = value; }
		}
		public float max_P4
		{
			get { return _max_P4; }
			set { _max_P4 = value; }
		}
		//!! configByte must be before this method
		//float avg 1 2 3 4
		//		if(configByte&0x10)
		//		{
		//			float max 1 2 3 4
		//			float min 1 2 3 4
		//		}
		public override void fromByteArray(ByteArray data, byte configByte)
		{

			if ((configByte & 0x01) != 0) { avg_P1 = data.read_float_BE(); }
			if ((configByte & 0x02) != 0) { avg_P2 = data.read_float_BE(); }
			if ((configByte & 0x04) != 0) { avg_P3 = data.read_float_BE(); }
			if ((configByte & 0x08) != 0) { avg_P4 = data.read_float_BE(); }
			if ((configByte & 0x10) != 0)
			{
				if ((configByte & 0x01) != 0) { max_P1 = data.read_float_BE(); }
				if ((configByte & 0x02) != 0) { max_P2 = data.read_float_BE(); }
				if ((configByte & 0x04) != 0) { max_P3 = data.read_float_BE(); }
				if ((configByte & 0x08) != 0) { max_P4 = data.read_float_BE(); }
				if ((configByte & 0x01) != 0) { min_P1 = data.read_float_BE(); }
				if ((configByte & 0x02) != 0) { min_P2 = data.read_float_BE(); }
				if ((configByte & 0x04) != 0) { min_P3 = data.read_float_BE(); }
				if ((configByte & 0x08) != 0) { min_P4 = data.read_float_BE(); }
			}
		}

		public override void toByteArray(ref ByteArray data, byte configByte)
		{
			if ((configByte & 0x01) != 0) { data.append_float_BE(avg_P1); }
			if ((configByte & 0x02) != 0) { data.append_float_BE(avg_P2); }
			if ((configByte & 0x04) != 0) { data.append_float_BE(avg_P3); }
			if ((configByte & 0x08) != 0) { data.append_float_BE(avg_P4); }
			if ((configByte & 0x10) != 0)
			{
				if ((configByte & 0x01) != 0) { data.append_float_BE(max_P1); }
				if ((configByte & 0x02) != 0) { data.append_float_BE(max_P2); }
				if ((configByte & 0x04) != 0) { data.append_float_BE(max_P3); }
				if ((configByte & 0x08) != 0) { data.append_float_BE(max_P4); }
				if ((configByte & 0x01) != 0) { data.append_float_BE(min_P1); }
				if ((configByte & 0x02) != 0) { data.append_float_BE(min_P2); }
				if ((configByte & 0x04) != 0) { data.append_float_BE(min_P3); }
				if ((configByte & 0x08) != 0) { data.append_float_BE(min_P4); }
			}
		}
	}

	/// <summary>
	/// Only bit 0x01 of the config byte matters here; it selects all four values (8 bytes) or none,
	/// and every other bit is ignored.
	/// </summary>
	[DevExpress.Xpo.NonPersistent]
	public class SmpArchiveMainUnbalance : QuadetorStructureByteConfig
	{
		public UInt16 u1 = 0;
		public UInt16 u2 = 0;
		public UInt16 u3 = 0;
		public UInt16 u4 = 0;

		public SmpArchiveMainUnbalance(DevExpress.Xpo.Session session) : base(session) { }
		public SmpArchiveMainUnbalance() { }
		public SmpArchiveMainUnbalance(ByteArray data, byte configByte) { fromByteArray(data,configByte); }
		public SmpArchiveMainUnbalance(ByteArray data, byte configByte, DevExpress.Xpo.Session session) : base(session) { fromByteArray(data,configByte);}

		public override void fromByteArray(ByteArray data, byte configByte)
		{
			if ((configByte & 0x01) != 0)
			{
				u1 = data.read_u16_BE();
				u2 = data.read_u16_BE();
				u3 = data.read_u16_BE();
				u4 = data.read_u16_BE();
			}
		}
		public override void toByteArray(ref ByteArray data, byte configByte)
		{
			if ((configByte & 0x01) != 0)
			{
				data.append_u16_BE(u1);
				data.append_u16_BE(u2);
				data.append_u16_BE(u3);
				data.append_u16_BE(u4);
			}
		}
	}

	/// <summary>
	/// cfg must be set before fromByteArray or toByteArray runs. The data constructors assign it
	/// first, while the session-only constructor leaves it 0, so a later fromByteArray would read
	/// nothing.
	/// </summary>
	[DevExpress.Xpo.NonPersistent]
	public class SmpArchiveMainFunction1 : DevExpress.Xpo.XPLiteObject
	{
		/// <summary>
		/// Marked NonPersistent, so the mask is not stored with the persisted fields.
		/// </summary>
		[DevExpress.Xpo.NonPersistent]
		public byte cfg;

		public UInt16 HDOcompTotal1 = 0;
		public UInt16 HDOcompTotal2 = 0;
		public UInt16 HDOcompTotal3 = 0;
		public UInt16 HDOcompOK1 = 0;
		public UInt16 HDOcompOK2 = 0;
		public UInt16 HDOcompOK3 = 0;
		public UInt16 RVC_US = 0;
		public UInt16 RVC_UM = 0;
		public UInt32 NovarRelay = 0;                                                                                     

		public SmpArchiveMainFunction1(ByteArray data, DevExpress.Xpo.Session session, byte cfg, DevExpress.Xpo.Metadata.XPClassInfo clInfo) : base(session, clInfo)
		{
			this.cfg = cfg;
			fromByteArray(data);
		}

		public SmpArchiveMainFunction1(DevExpress.Xpo.Session session) : base(session) { }
		public SmpArchiveMainFunction1(ByteArray data, byte cfg)  { this.cfg = cfg; fromByteArray(data); }

		public void fromByteArray(ByteArray data)
		{
			// Bit 0x1 reads six 16-bit values, interleaved as total then OK for indices 1, 2 and
			// 3. Bit 0x2 adds two more, and bit 0x4 adds one 32-bit value. cfg 0x7 therefore reads
			// 12 + 4 + 4 = 20 bytes.
			if ((cfg & 0x1) != 0)
			{
				HDOcompTotal1 = data.read_u16_BE();
				HDOcompOK1 = data.read_u16_BE();
				HDOcompTotal2 = data.read_u16_BE();
				HDOcompOK2 = data.read_u16_BE();
				HDOcompTotal3 = data.read_u16_BE();
				HDOcompOK3 = data.read_u16_BE();
			}
			if ((cfg & 0x2) != 0)
			{
				RVC_US = data.read_u16_BE();
				RVC_UM = data.read_u16_BE();
			}
			if ((cfg & 0x4) != 0)
			{
				NovarRelay = data.read_u32_BE();
			}
		}

		public void toByteArray(ByteArray ba)
		{
			if ((cfg & 0x1) != 0)
			{
				ba.append_u16_BE(HDOcompTotal1);
				ba.append_u16_BE(HDOcompOK1);
				ba.append_u16_BE(HDOcompTotal2);
				ba.append_u16_BE(HDOcompOK2);
				ba.append_u16_BE(HDOcompTotal3);
				ba.append_u16_BE(HDOcompOK3);
			}
			if ((cfg & 0x2) != 0)
			{
				ba.append_u16_BE(RVC_US);
				ba.append_u16_BE(RVC_UM);
			}
			if ((cfg & 0x4) != 0)
			{
				ba.append_u32_BE(NovarRelay);
			}
		}

	}

	/// <summary>
	/// Same layout rules as SmpArchiveMainPowerSD, using floats: bits 0x01 to 0x08 select Us1 to
	/// Us4, and bit 0x10 adds the max values and then the min values.
	/// </summary>
	public class SmpArchiveMainDC : QuadetorStructureByteConfig
	{
		public SmpArchiveMainDC(DevExpress.Xpo.Session session) : base(session) { }
		public SmpArchiveMainDC() { }
		public SmpArchiveMainDC(ByteArray data, byte configByte) { fromByteArray(data,configByte); }
		public SmpArchiveMainDC(ByteArray data, byte configByte, DevExpress.Xpo.Session session) : base(session) { fromByteArray(data,configByte);}

		public float Us1 = 0;
		public float Us2 = 0;
		public float Us3 = 0;
		public float Us4 = 0;
		public float UsMax1 = 0;
		public float UsMax2 = 0;
		public float UsMax3 = 0;
		public float UsMax4 = 0;
		public float UsMin1 = 0;
		public float UsMin2 = 0;
		public float UsMin3 = 0;
		public float UsMin4 = 0;

		public override void fromByteArray(ByteArray data, byte configByte)
		{
			if ((configByte & 0x01) != 0) { Us1 = data.read_float_BE(); }
			if ((configByte & 0x02) != 0) { Us2 = data.read_float_BE(); }
			if ((configByte & 0x04) != 0) { Us3 = data.read_float_BE(); }
			if ((configByte & 0x08) != 0) { Us4 = data.read_float_BE(); }
			if ((configByte & 0x10) != 0)
			{
				if ((configByte & 0x01) != 0) { UsMax1 = data.read_float_BE(); }
				if ((configByte & 0x02) != 0) { UsMax2 = data.read_float_BE(); }
				if ((configByte & 0x04) != 0) { UsMax3 = data.read_float_BE(); }
				if ((configByte & 0x08) != 0) { UsMax4 = data.read_float_BE(); }
				if ((configByte & 0x01) != 0) { UsMin1 = data.read_float_BE(); }
				if ((configByte & 0x02) != 0) { UsMin2 = data.read_float_BE(); }
				if ((configByte & 0x04) != 0) { UsMin3 = data.read_float_BE(); }
				if ((configByte & 0x08) != 0) { UsMin4 = data.read_float_BE(); }
			}
		}

		public override void toByteArray(ref ByteArray data, byte configByte)
		{
			if ((configByte & 0x01) != 0) { data.append_float_BE(Us1); }
			if ((configByte & 0x02) != 0) { data.append_float_BE(Us2); }
			if ((configByte & 0x04) != 0) { data.append_float_BE(Us3); }
			if ((configByte & 0x08) != 0) { data.append_float_BE(Us4); }
			if ((configByte & 0x10) != 0)
			{
				if ((configByte & 0x01) != 0) { data.append_float_BE(UsMax1); }
				if ((configByte & 0x02) != 0) { data.append_float_BE(UsMax2); }
				if ((configByte & 0x04) != 0) { data.append_float_BE(UsMax3); }
				if ((configByte & 0x08) != 0) { data.append_float_BE(UsMax4); }
				if ((configByte & 0x01) != 0) { data.append_float_BE(UsMin1); }
				if ((configByte & 0x02) != 0) { data.append_float_BE(UsMin2); }
				if ((configByte & 0x04) != 0) { data.append_float_BE(UsMin3); }
				if ((configByte & 0x08) != 0) { data.append_float_BE(UsMin4); }
			}
		}
	}


	#endregion //MC - RD1 & HDO relay - archives done
	#endregion "MC - RD1 & HDO relay"

	#region "SKM11"

    #region "SKM11 - SMPmmConfig"
    [DevExpress.Xpo.NonPersistent]
    public class SMPmmConfig : CMstructure
	{
		/// <summary>
		/// Descriptor table indexed by the numbers stored in ConNums. fromByteArray always makes it
		/// 30 entries long, and Test makes it 2.
		/// </summary>
		public cProp[] MyProp;
        public string[] Names = new string[10];

		/// <summary>
		/// The two-dimensional table is excluded from XML because XmlSerializer cannot handle
		/// multidimensional arrays; ConNumsSer carries it instead as a flat array.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
        public byte[,] ConNums = new byte[10,30];


		public byte[] ConNumsSer 
		{
			get 
			{
				// Flattens row by row: entry [i, j] goes to index i * 30 + j, so ConNums[2, 5]
				// lands at numbers[65].
				byte[] numbers = new byte[300];

				int TheEnd;
				for( int i = 0; i < 10; i++ )
				{
					TheEnd = i * 30;
					for( int j = 0; j < 30; j++ )
					{
						numbers[TheEnd + j] = ConNums[i, j];
					}
				}
				return numbers;
			}
			// A null value is ignored. A shorter array fills rows in order and stops at its end,
			// leaving the remaining entries unchanged. Bytes beyond 300 are never read.
			set 
			{
				if( value == null )
				{
					return;
				}
				int TheEnd;
				int length = value.Length;
				for( int i = 0; i < 10; i++ )
				{
					TheEnd = i * 30;
					for( int j = 0; j < 30; j++ )
					{
						if( TheEnd >= length )
						{
							return;
						}
						ConNums[i, j] = value[TheEnd++];
					}
				}
			}
		}

		public byte Enabled;
		public float FlashSize;
		public TMM MM;
		public int SendPart;
		/// <summary>
		/// Fills sample data: row 0 of ConNums starts 0, 1, 255, and MyProp gets two entries.
		/// GetMUDSByIndex(0) therefore returns two properties and stops at 255. Convert is assigned
		/// twice for the second entry, and the later value, 2, is the one kept.
		/// </summary>
		public void Test()
		{
			Names[0] = "M Test";
			ConNums[0,0] = 0;
			ConNums[0,1] = 1;
			ConNums[0,2] = 255;
			MyProp = new cProp[2];
			cProp c = new cProp();
			MyProp[0] = c;
			c.PropName = "Time";
			c.Unit = "s";
			c.Group = "El.";
			c.Convert = 1;
			c.Mul = 1;
			c.Type = 2;
			c = new cProp();
			MyProp[1] = c;
			c.PropName = "UL1";
			c.Unit = "V";
			c.Group = "El.";
			c.Convert = 1;
			c.Convert = 2;
			c.Mul = 1;
			c.Type = 2;
		}
		/// <summary>
		/// Builds a type description from one row of ConNums. Entries are read in order, and the
		/// walk stops at the first entry that is 30 or more, that is not below MyProp.Length, or
		/// that repeats an earlier entry in the same row. For example, a row 3, 7, 3, 1 yields
		/// properties 3 and 7 only. MyProp must already be set, and an index of 10 or more returns
		/// null.
		/// </summary>
		public QUADETOR.Lib.TypeBuildDesc GetMUDSByIndex(byte ind)
		{
			if (ind >= 10) return null;
			QUADETOR.Lib.TypeBuildDesc tbd = new QUADETOR.Lib.TypeBuildDesc();
			tbd.Name = Names[ind];
			tbd.Props = new List<QUADETOR.Lib.PropBuildDesc>();
			QUADETOR.Lib.PropBuildDesc pbd;
			cProp c;
			int num = 0;
			for (int j = 0; j < 30; j++)
			{
				num = ConNums[ind, j];
				if (num >= 30) break;
				if (num >= MyProp.Length) break;
				bool neboli = false;
				for (int i = 0; i < j;i++ )
				{
					if (ConNums[ind, i] == num)
					{
						neboli = true;
						break;
					}

				}
				if (neboli == true) break;
				c = MyProp[num];
				pbd = new QUADETOR.Lib.PropBuildDesc();
				// The stored byte is cast directly to the enum, so its numeric values must match
				// EConversionType.
				pbd.convert = (QUADETOR.Lib.PropBuildDesc.EConversionType)c.Convert;
				pbd.UserName = c.PropName;
				pbd.PropName = c.PropName;
				pbd.Unit = c.Unit;
				pbd.mul= c.Mul;
				pbd.Group = c.Group;
				pbd.Type = typeof(float);
				tbd.Props.Add(pbd);
			}
			return tbd;
		}
		public SMPmmConfig() { }

		public SMPmmConfig(DevExpress.Xpo.Session session) : base(session) {}
        public SMPmmConfig(ByteArray ba) { fromByteArray(ba); }
        public override void fromByteArray( ByteArray ba)
		{
			// Requires the full 1881-byte block, even though the method returns early when the
			// flag byte after the first section is nonzero.
			ByteArray.checkNullAndLength(ba, "SMPmmConfig", 1881);
			// Reading always starts at offset 0, whatever position the caller left the counter at.
			ba.counter = 0;
			MM = new TMM();
			MM.MMC = new TMM.TMMC[10];
			MM.dA = new byte[50];
			MM.dC = new byte[50];
			Enabled = ba.read_u8();
			FlashSize = ba.read_float_BE();
			for( int i = 0; i < 50; i++ )
				MM.dA[i] = ba.read_u8();
			for( int i = 0; i < 50; i++ )
				MM.dC[i] = ba.read_u8();
			// Each of the 10 entries takes 1 + 1 + 2 + 10 + 10 = 24 bytes. Together with Enabled,
			// FlashSize, dA and dC, the first section is 1 + 4 + 50 + 50 + 240 = 345 bytes.
			for( int j = 0; j < 10; j++ )
			{
				TMM.TMMC mmc = new TMM.TMMC();
				mmc.Mode = ba.read_u8();
				mmc.Fnc = ba.read_u8();
				mmc.TimePeriod = ba.read_u16_BE();
				mmc.Modes = new TMM.TMMC.M1();
				mmc.Modes.StartAdr = new ushort[5];
				mmc.Modes.CntReg = new ushort[5];
				// These use read_u16 rather than read_u16_BE, and toByteArray writes them with
				// append_u16, so they keep that pair's byte order and not the big-endian order of
				// the other fields.
				for( int i = 0; i < 5; i++ )
					mmc.Modes.StartAdr[i] = ba.read_u16();
				for( int i = 0; i < 5; i++ )
					mmc.Modes.CntReg[i] = ba.read_u16();
				MM.MMC[j] = mmc;
			}
			// MyProp and Names are reset before the flag check, so an early return leaves 30 empty
			// properties and empty names. ConNums keeps its previous contents in that case.
			MyProp = new cProp[30];
			for (int i = 0; i < 30; i++)
				MyProp[i] = new cProp();
			for( int i = 0; i < 10; i++ )
				Names[i] = "";
			// A nonzero flag byte ends decoding; the names, table and properties that follow are
			// then not read.
			if( ba.read_u8() != 0 ) return;
			for (int i = 0; i < 10; i++)
				Names[i] = QUADETOR.Lib.Zapamatuj.ByteArrayToString(ba.read_ByteArray(30));
			for (int i = 0; i < 10; i++)
			{
				for (int j = 0; j < 30; j++)
				{
					ConNums[i, j] = ba.read_u8();
				}
			}
			// Each property takes 10 + 5 + 10 + 1 + 4 + 1 = 31 bytes, so 30 properties take 930
			// bytes.
			for (int i = 0; i < MyProp.Length; i++ )
			{
				MyProp[i].FromBA( ba );
			}
		}
		/// <summary>
		/// SendPart selects what is written: 0 writes everything, 1 the header section, 2 the flag,
		/// names and table, and 3 the properties. Any other value returns the initial empty array
		/// with nothing appended. Parts 0 and 1 need MM, and parts 0 and 3 need MyProp, already
		/// filled by fromByteArray.
		/// </summary>
		public override ByteArray toByteArray()
        {
            ByteArray ba = new ByteArray(0);
			if (SendPart == 0)				ba = new ByteArray(1881);
			if (SendPart == 1)				ba = new ByteArray(345);
			if (SendPart == 2)				ba = new ByteArray(601);
			if (SendPart == 3)				ba = new ByteArray(935);
			if (SendPart == 0 || SendPart == 1)
			{
				ba.append_u8(Enabled);
				ba.append_float_BE(FlashSize);
				for (int i = 0; i < 50; i++)
					ba.append_u8(MM.dA[i]);
				for (int i = 0; i < 50; i++)
					ba.append_u8(MM.dC[i]);
				for (int j = 0; j < 10; j++)
				{
					TMM.TMMC mmc = MM.MMC[j];
					ba.append_u8(mmc.Mode);
					ba.append_u8(mmc.Fnc);
					ba.append_u16_BE(mmc.TimePeriod);
					for (int i = 0; i < 5; i++)
						ba.append_u16(mmc.Modes.StartAdr[i]);
					for (int i = 0; i < 5; i++)
						ba.append_u16(mmc.Modes.CntReg[i]);
				}
			}
			if(SendPart == 0 || SendPart == 2)
			{
				// A zero flag is written so that fromByteArray, reading this back, continues past
				// it into the names and table.
				ba.append_u8(0);
				byte[] nameBuffer = new byte[30];
				for (int i = 0; i < 10; i++)
				{
					// nameBuffer is reused for every name; each name is written into the same 30-byte
					// buffer before being appended.
					QUADETOR.Lib.Zapamatuj.StringToBytes(ref nameBuffer, Names[i]);
					ba.append_ByteArray(nameBuffer);
				}
				for (int k = 0; k < 10; k++)
				{
					for (int j = 0; j < 30; j++)
					{
						ba.append_u8(ConNums[k, j]);
					}
				}
			}
			if(SendPart == 0 || SendPart == 3)
			{
				for (int i = 0; i < MyProp.Length; i++)
				{
					MyProp[i].ToBA( ba );
				}
			}
			return ba;
		}
        public override byte GetCMD()
        {
            return 101;
		}
        public override byte SetCMD()
        {
            return 102;
		}
        public override bool HasPin()
        {
            return true;
		}
		/// <summary>
		/// Mirrors the first section of the block: two 50-byte arrays and 10 entries, each with its
		/// own address and count arrays of five.
		/// </summary>
		public class TMM
		{
			public byte[] dA;
			public byte[] dC;
			public TMMC[] MMC;
			public class TMMC
			{
				public byte Mode;
				public byte Fnc;
				public UInt16 TimePeriod;
				public M1 Modes;
				public class M1
				{
					public ushort[] StartAdr;
					public ushort[] CntReg;
				}
			}
		}
		/// <summary>
		/// Wire form is 31 bytes: three fixed-width text fields (10, 5 and 10 bytes), a conversion
		/// byte, a big-endian float multiplier and a type byte.
		/// </summary>
		public class cProp
		{
			public string PropName;
			public string Unit;
			public string Group;
			public byte Convert;
			public float Mul;
			public byte Type;
			public cProp()
			{
			}
			public void FromBA(ByteArray ba)
			{
				PropName = QUADETOR.Lib.Zapamatuj.ByteArrayToString(ba.read_ByteArray(10));
				Unit = QUADETOR.Lib.Zapamatuj.ByteArrayToString(ba.read_ByteArray(5));
				Group = QUADETOR.Lib.Zapamatuj.ByteArrayToString(ba.read_ByteArray(10));
				Convert = ba.read_u8();
				Mul = ba.read_float_BE();
				Type = ba.read_u8();
			}
			public void ToBA(ByteArray ba)
			{
				// textBuffer is reused for PropName and then Group, both 10 bytes; Unit uses a 5-byte
				// buffer.
				byte[] textBuffer = new byte[10];
				byte[] unitBuffer = new byte[5];
				QUADETOR.Lib.Zapamatuj.StringToBytes(ref textBuffer, PropName);
				ba.append_ByteArray(textBuffer);
				QUADETOR.Lib.Zapamatuj.StringToBytes(ref unitBuffer, Unit);
				ba.append_ByteArray(unitBuffer);
				QUADETOR.Lib.Zapamatuj.StringToBytes(ref textBuffer, Group);
				ba.append_ByteArray(textBuffer);
				ba.append_u8(Convert);
				ba.append_float_BE(Mul);
				ba.append_u8(Type);
			}
			public override string ToString()
			{
				// Produces tab-separated text: the conversion enum name, the property name, the
				// unit in brackets, and the group.
				return ((QUADETOR.Lib.PropBuildDesc.EConversionType)Convert).ToString() + "\t" + PropName + "\t[" + Unit + "]\t" + Group;
			}
			/// <summary>
			/// All six fields must match; Mul is compared with float ==, so a NaN multiplier never
			/// compares equal, even to itself.
			/// </summary>
			public override bool Equals(object o)
			{
				cProp w = o as cProp;
				return (w != null
					&& this.PropName == w.PropName
					&& this.Unit == w.Unit
					&& this.Group == w.Group
					&& this.Convert == w.Convert
					&& this.Mul == w.Mul
					&& this.Type == w.Type);
			}
		}
	}
	#endregion "SKM11 - SMPmmConfig"

 #endregion "SKM11"
}
