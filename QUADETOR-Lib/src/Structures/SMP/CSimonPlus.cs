/*
 * Converts calibration and measurement records for the SMP device family between typed fields and
 * big-endian byte buffers held in ByteArray. Each class reads its layout in fromByteArray,
 * starting from wherever the buffer's counter stands, and writes it back in toByteArray.
 * SimonI2KalibrationPhase and CalibrationData pick a layout from the buffer length or from the
 * step byte Krok. SimonPlusConstants instead places each field at a fixed offset inside a 512-byte
 * table and finishes with genCrc. The Session constructors only hand the XPO session to the base
 * class, and the ByteArray constructors parse at once, so the buffer must already hold the whole
 * record.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using QUADETOR.Lib;

namespace QUADETOR.Structures.SMP
{

	[NonPersistent]
	public class SimonI2KalibrationPhase : QuadetorStructure
	{
		/// <summary>
		/// Krok is the first byte of every layout parsed below; in the 65-byte layout it is the
		/// only header byte before Data.
		/// </summary>
		public byte Krok, Faze, Mode, CMD, RQS;
		/// <summary>
		/// Input, InputTol and Values each hold four floats, read and written in that order after
		/// the five header bytes.
		/// </summary>
		public float[] Input = new float[4], InputTol = new float[4], Values = new float[4];
		public float[] Values2 = new float[4];
		public float[] Values3 = new float[4];
		/// <summary>
		/// Filled only from the 65-byte layout: 32 big-endian 16-bit words, each reinterpreted as a
		/// signed value.
		/// </summary>
		public short[] Data = new short[32];
		public float[] Values12
		{
			get
			{
				// Builds a fresh 12-element copy on each call, Values then Values2 then Values3,
				// so writing into the returned array leaves the fields unchanged.
				return new float[] { Values[0], Values[1], Values[2], Values[3], Values2[0], Values2[1], Values2[2], Values2[3], Values3[0], Values3[1], Values3[2], Values3[3] };
			}
		}
		public SimonI2KalibrationPhase(Session session)
		   : base(session)
		{

		}
		public SimonI2KalibrationPhase() { }
		public SimonI2KalibrationPhase(ByteArray structure)
		{
			fromByteArray(structure);
		}
		public SimonI2KalibrationPhase(ByteArray structure, Session session)
		 : base(session)
		{
			this.fromByteArray(structure);
		}
		public void SetInput(float i1, float i2, float i3, float i4)
		{
			Input[0] = i1;
			Input[1] = i2;
			Input[2] = i3;
			Input[3] = i4;
		}
		public void SetTolerance(float i1, float i2, float i3, float i4)
		{
			InputTol[0] = i1;
			InputTol[1] = i2;
			InputTol[2] = i3;
			InputTol[3] = i4;
		}
		/// <summary>
		/// The buffer length chooses the layout: 65 bytes means Krok plus Data, and any other
		/// length reads the five header bytes and three float groups, after which a length of 73,
		/// 81 or 89 adds Values2, Values3 or both.
		/// </summary>
		public override void fromByteArray(ByteArray structure)
		{
			if (structure.bytes.Length == 65)
			{
				// 65 = 1 step byte + 32 words × 2 bytes; the early return keeps the float layout
				// from being read over the Data words.
				Krok = structure.read_u8();
				for (int j = 0; j < 32; j++)
					Data[j] = (short)structure.read_u16_BE();
				return;
			}
			Krok = structure.read_u8();
			Faze = structure.read_u8();
			Mode = structure.read_u8();
			CMD = structure.read_u8();
			RQS = structure.read_u8();
			for (int i = 0; i < 4; i++)
			{
				Input[i] = structure.read_float_BE();
			}
			for (int i = 0; i < 4; i++)
			{
				InputTol[i] = structure.read_float_BE();
			}
			for (int i = 0; i < 4; i++)
			{
				Values[i] = structure.read_float_BE();
			}
			// Lengths other than 73, 81 and 89 leave Values2 and Values3 as they were, which is
			// all zeros on a new object.
			if (structure.bytes.Length == 73)
				for (int i = 0; i < 4; i++)
				{
					Values2[i] = structure.read_float_BE();
				}
			if (structure.bytes.Length == 81)
				for (int i = 0; i < 4; i++)
				{
					Values3[i] = structure.read_float_BE();
				}
			if (structure.bytes.Length == 89)
			{
				for (int i = 0; i < 4; i++)
				{
					Values2[i] = structure.read_float_BE();
				}
				for (int i = 0; i < 4; i++)
				{
					Values3[i] = structure.read_float_BE();
				}
			}

		}
		public override ByteArray toByteArray()
		{
			// 53 = 5 header bytes + 12 floats × 4 bytes; Values2, Values3 and Data are not part of
			// what this writes.
			var structure = new ByteArray(53);

			// Resetting the counter makes the appends start at offset 0.
			structure.counter = 0;
			structure.append_u8(Krok);
			structure.append_u8(Faze);
			structure.append_u8(Mode);
			structure.append_u8(CMD);
			structure.append_u8(RQS);
			for (int i = 0; i < 4; i++)
			{
				structure.append_float_BE(Input[i]);
			}
			for (int i = 0; i < 4; i++)
			{
				structure.append_float_BE(InputTol[i]);
			}
			for (int i = 0; i < 4; i++)
			{
				structure.append_float_BE(Values[i]);
			}
			return structure;
		}

	}
	/// <summary>
	/// Eighteen 16-bit big-endian words in a fixed order, 18 × 2 = 36 bytes, read by fromByteArray
	/// and written in the same order by toByteArray.
	/// </summary>
	[NonPersistent]
	public class PAKalibration : QuadetorStructure
	{
		public UInt16 deviceNumber;
		public Int16 offsetU1, offsetU2, offsetU3, offsetI1, offsetI2, offsetI3, kU1, kU2, kU3, KI1, KI2, KI3;
		public UInt16 ka1, ka2;
		public Int16 qa1, qa2;
		public Int16 fi;
		public PAKalibration(Session session)
		   : base(session)
		{

		}
		public PAKalibration()
		{ }
		public PAKalibration(ByteArray structure)
		{
			fromByteArray(structure);
		}
		public PAKalibration(ByteArray structure, Session session)
		 : base(session)
		{
			this.fromByteArray(structure);
		}


		public override void fromByteArray(ByteArray structure)
		{
			deviceNumber = structure.read_u16_BE();
			// Signed fields travel as raw 16-bit words; the cast reinterprets the bits, so a word
			// of 0xFFFF becomes -1.
			offsetU1 = (Int16)structure.read_u16_BE();
			offsetU2 = (Int16)structure.read_u16_BE();
			offsetU3 = (Int16)structure.read_u16_BE();
			offsetI1 = (Int16)structure.read_u16_BE();
			offsetI2 = (Int16)structure.read_u16_BE();
			offsetI3 = (Int16)structure.read_u16_BE();
			kU1 = (Int16)structure.read_u16_BE();
			kU2 = (Int16)structure.read_u16_BE();
			kU3 = (Int16)structure.read_u16_BE();
			KI1 = (Int16)structure.read_u16_BE();
			KI2 = (Int16)structure.read_u16_BE();
			KI3 = (Int16)structure.read_u16_BE();
			ka1 = structure.read_u16_BE();
			ka2 = structure.read_u16_BE();
			qa1 = (Int16)structure.read_u16_BE();
			qa2 = (Int16)structure.read_u16_BE();
			fi = (Int16)structure.read_u16_BE();
		}
		public override ByteArray toByteArray()
		{
			var structure = new ByteArray(36);
			structure.append_u16_BE(deviceNumber);
			// Casting back to UInt16 keeps the bit pattern, so -1 is written as 0xFFFF and
			// round-trips through fromByteArray.
			structure.append_u16_BE((UInt16)offsetU1);
			structure.append_u16_BE((UInt16)offsetU2);
			structure.append_u16_BE((UInt16)offsetU3);
			structure.append_u16_BE((UInt16)offsetI1);
			structure.append_u16_BE((UInt16)offsetI2);
			structure.append_u16_BE((UInt16)offsetI3);
			structure.append_u16_BE(kU1);
			structure.append_u16_BE(kU2);
			structure.append_u16_BE(kU3);
			structure.append_u16_BE(KI1);
			structure.append_u16_BE(KI2);
			structure.append_u16_BE(KI3);
			structure.append_u16_BE(ka1);
			structure.append_u16_BE(ka2);
			structure.append_u16_BE((UInt16)qa1);
			structure.append_u16_BE((UInt16)qa2);
			structure.append_u16_BE((UInt16)fi);
			return structure;
		}

	}
	[NonPersistent]
	public class PAKalibrationAnalog : QuadetorStructure
	{
		public byte Chanel;
		public UInt16 Value;
		public PAKalibrationAnalog(Session session)
		   : base(session)
		{

		}
		public PAKalibrationAnalog() { }
		public PAKalibrationAnalog(ByteArray structure)
		{
			fromByteArray(structure);
		}
		public PAKalibrationAnalog(ByteArray structure, Session session)
		 : base(session)
		{
			this.fromByteArray(structure);
		}


		public override void fromByteArray(ByteArray structure)
		{

		}
		/// <summary>
		/// Writes a 3-byte record: the channel byte, then the value as a big-endian 16-bit word.
		/// </summary>
		public override ByteArray toByteArray()
		{
			var structure = new ByteArray(3);
			structure.append_u8(Chanel);
			structure.append_u16_BE(Value);
			return structure;
		}
	}


	/// <summary>
	/// Parses the same five header bytes and Input and InputTol groups as SimonI2KalibrationPhase.
	/// When Krok is 200 it then reads a full measurement snapshot instead of the Values groups.
	/// GetCMD, SetCMD and HasPin give the CMstructure base fixed answers.
	/// </summary>
	public class CalibrationData : CMstructure
	{
		public byte Krok, Faze, Mode, CMD, RQS;
		public float[] Values12
		{
			get
			{
				return new float[] { Values[0], Values[1], Values[2], Values[3], Values2[0], Values2[1], Values2[2], Values2[3], Values3[0], Values3[1], Values3[2], Values3[3] };
			}
		}
		public float Inputs, Outputs, Ti, Te;
		public float[] Input = new float[4], InputTol = new float[4], Values = new float[4];
		public float[] Values2 = new float[4];
		public float[] Values3 = new float[4];
		public float[] U = new float[4], I = new float[12], Fi = new float[12];
		public float[] Uss = new float[4], Iss = new float[12], Irc = new float[4];
		/// <summary>
		/// UOverfl holds the low 4 bits of the overflow word and IOverfl holds the bits above them.
		/// </summary>
		public Int32 UOverfl;
		public Int32 IOverfl;
		public float[] AO = new float[4], AI = new float[4];
		public float[] ThdU = new float[4], ThdI = new float[12];
		public float AWDG;
		public float VAPF;
		public float VAKU;


		public CalibrationData() { }
		public CalibrationData(ByteArray ba)
		{
			fromByteArray(ba);
		}


		public override void fromByteArray(ByteArray ba)
		{
			Krok = ba.read_u8();
			Faze = ba.read_u8();
			Mode = ba.read_u8();
			CMD = ba.read_u8();
			RQS = ba.read_u8();
			// read_floats_BE replaces the arrays, so their length afterwards is the count passed
			// here, not their initial size.
			Input = ba.read_floats_BE(4);
			InputTol = ba.read_floats_BE(4);
			if (Krok == 200)
			{
				U = ba.read_floats_BE(4);
				I = ba.read_floats_BE(8);
				Fi = ba.read_floats_BE(8);
				Uss = ba.read_floats_BE(4);
				Iss = ba.read_floats_BE(8);
				Irc = ba.read_floats_BE(4);
				Inputs = ba.read_float_BE();
				Outputs = ba.read_float_BE();
				Ti = ba.read_float_BE();
				Te = ba.read_float_BE();
				AO = ba.read_floats_BE(4);
				AI = ba.read_floats_BE(4);
				// Example: an overflow word of 0x35 gives UOverfl = 5 and IOverfl = 3.
				var over = ba.read_u32_BE();
				UOverfl = (int)over & 0b1111;
				IOverfl = (int)over >> 4;
				ThdU = ba.read_floats_BE(4);
				ThdI = ba.read_floats_BE(8);
				AWDG = ba.read_float_BE();
				VAPF = ba.read_float_BE();
				VAKU = ba.read_float_BE();
				// Angles below -3.0 are raised by 2π, so -3.1 becomes about 3.18; Fi.Length is now
				// 8, so only the values just read are adjusted.
				for (int i = 0; i < Fi.Length; i++)
				{
					if (Fi[i] < -3.0)
						Fi[i] += (float)(Math.PI * 2);
				}
				// Returning here keeps the length-based Values2 and Values3 blocks from reading
				// past the snapshot.
				return;
			}
			// Same length rules as SimonI2KalibrationPhase: 73, 81 or 89 bytes add Values2,
			// Values3 or both.
			Values = ba.read_floats_BE(4);
			if (ba.bytes.Length == 73)
				for (int i = 0; i < 4; i++)
				{
					Values2[i] = ba.read_float_BE();
				}
			if (ba.bytes.Length == 81)
				for (int i = 0; i < 4; i++)
				{
					Values3[i] = ba.read_float_BE();
				}
			if (ba.bytes.Length == 89)
			{
				for (int i = 0; i < 4; i++)
				{
					Values2[i] = ba.read_float_BE();
				}
				for (int i = 0; i < 4; i++)
				{
					Values3[i] = ba.read_float_BE();
				}
			}

		}
		/// <summary>
		/// Writes the 53-byte header and three float groups; none of the Krok 200 snapshot fields
		/// are written.
		/// </summary>
		public override ByteArray toByteArray()
		{
			var structure = new ByteArray(53);
			structure.counter = 0;
			structure.append_u8(Krok);
			structure.append_u8(Faze);
			structure.append_u8(Mode);
			structure.append_u8(CMD);
			structure.append_u8(RQS);
			for (int i = 0; i < 4; i++)
			{
				structure.append_float_BE(Input[i]);
			}
			for (int i = 0; i < 4; i++)
			{
				structure.append_float_BE(InputTol[i]);
			}
			for (int i = 0; i < 4; i++)
			{
				structure.append_float_BE(Values[i]);
			}
			return structure;
		}

		/// <summary>
		/// Fixed byte code handed to the CMstructure base; SetCMD below returns 0x54 in the same
		/// way.
		/// </summary>
		public override byte GetCMD()
		{
			return 0x55;
		}
		public override byte SetCMD()
		{
			return 0x54;
		}
		public override bool HasPin()
		{
			return true;
		}


	}

	/// <summary>
	/// A 512-byte calibration table whose fields sit at fixed offsets given by the constants
	/// further down. Gaps between the fields are skipped when parsing and written as 0xFF.
	/// </summary>
	[Serializable]
	[NonPersistent]	
	public class SimonPlusConstants : QuadetorStructure
	{
		private ushort _deviceNo;
		public ushort deviceNo
		{
			get
			{
				return _deviceNo;
			}
			set
			{
				_deviceNo = value;
			}
		}

		/// <summary>
		/// The fourteen calU and calI words, followed by kAnal and qAnal, fill 16 consecutive words
		/// starting at CAL_UI_ADR.
		/// </summary>
		private ushort _calU1_1;
		public ushort calU1_1
		{
			get
			{
				return _calU1_1;
			}
			set
			{
				_calU1_1 = value;
			}
		}

		private ushort _calU2_1;
		public ushort calU2_1
		{
			get
			{
				return _calU2_1;
			}
			set
			{
				_calU2_1 = value;
			}
		}

		private ushort _calU3_1;
		public ushort calU3_1
		{
			get
			{
				return _calU3_1;
			}
			set
			{
				_calU3_1 = value;
			}
		}

		private ushort _calU1_2;
		public ushort calU1_2
		{
			get
			{
				return _calU1_2;
			}
			set
			{
				_calU1_2 = value;
			}
		}

		private ushort _calU2_2;
		public ushort calU2_2
		{
			get
			{
				return _calU2_2;
			}
			set
			{
				_calU2_2 = value;
			}
		}

		private ushort _calU3_2;
		public ushort calU3_2
		{
			get
			{
				return _calU3_2;
			}
			set
			{
				_calU3_2 = value;
			}
		}

		private ushort _calI1_1;
		public ushort calI1_1
		{
			get
			{
				return _calI1_1;
			}
			set
			{
				_calI1_1 = value;
			}
		}

		private ushort _calI2_1;
		public ushort calI2_1
		{
			get
			{
				return _calI2_1;
			}
			set
			{
				_calI2_1 = value;
			}
		}

		private ushort _calI3_1;
		public ushort calI3_1
		{
			get
			{
				return _calI3_1;
			}
			set
			{
				_calI3_1 = value;
			}
		}

		private ushort _calIn_1;
		public ushort calIn_1
		{
			get
			{
				return _calIn_1;
			}
			set
			{
				_calIn_1 = value;
			}
		}

		private ushort _calI1_2;
		public ushort calI1_2
		{
			get
			{
				return _calI1_2;
			}
			set
			{
				_calI1_2 = value;
			}
		}

		private ushort _calI2_2;
		public ushort calI2_2
		{
			get
			{
				return _calI2_2;
			}
			set
			{
				_calI2_2 = value;
			}
		}

		private ushort _calI3_2;
		public ushort calI3_2
		{
			get
			{
				return _calI3_2;
			}
			set
			{
				_calI3_2 = value;
			}
		}

		private ushort _calIn_2;
		public ushort calIn_2
		{
			get
			{
				return _calIn_2;
			}
			set
			{
				_calIn_2 = value;
			}
		}

		private ushort _kAnal;
		public ushort kAnal
		{
			get
			{
				return _kAnal;
			}
			set
			{
				_kAnal = value;
			}
		}

		private ushort _qAnal;
		public ushort qAnal
		{
			get
			{
				return _qAnal;
			}
			set
			{
				_qAnal = value;
			}
		}
		/// <summary>
		/// Read and written at CAL_DATETIME_ADR through the ByteArray DateTime helpers.
		/// </summary>
		private DateTime _timeOfCalibration;
		public DateTime TimeOfCalibration
		{
			get { return _timeOfCalibration; }
			set { _timeOfCalibration = value; }
		}
		public UInt64 MAC { get; set; }


		/// <summary>
		/// Created on first read as 64 zeros, so fromByteArray can assign by index without
		/// allocating the list first.
		/// </summary>
		private List<UInt16> _calHarmU;
		public List<UInt16> calHarmU
		{
			get
			{
				if (_calHarmU == null)
				{
					// The field is assigned before the loop, so the getter call inside the loop
					// returns this same list instead of starting over.
					_calHarmU = new List<ushort>(64);
					for (int i = 0; i < 64; i++)
						calHarmU.Add(0);
				}
				return _calHarmU;
			}
			set
			{
				_calHarmU = value;
			}
		}

		private List<UInt16> _calHarmI;
		public List<UInt16> calHarmI
		{
			get
			{
				if (_calHarmI == null)
				{
					_calHarmI = new List<ushort>(64);
					for (int i = 0; i < 64; i++)
						calHarmI.Add(0);
				}
				return _calHarmI;
			}
			set
			{
				_calHarmI = value;
			}
		}
		/// <summary>
		/// Defaults to a CIdentification built from (0, 0).
		/// </summary>
		private CIdentification _identifikation = new CIdentification(0, 0);
		public CIdentification identifikation
		{
			get { return _identifikation; }
			// Assigning an identification copies its deviceType into deviceType; a later direct
			// set or a parse can make the two differ again.
			set
			{
				_identifikation = value;
				deviceType = value.deviceType;
			}
		}
		private ushort _deviceType;
		public ushort deviceType
		{
			get { return _deviceType; }
			set { _deviceType = value; }
		}
		private ushort _hardwareVersion;
		public ushort hardwareVersion
		{
			get { return _hardwareVersion; }
			set { _hardwareVersion = value; }
		}
		private uint _smpPlusCode;
		public uint smpPlusCode
		{
			get => _smpPlusCode;
			set => _smpPlusCode = value;
		}

		/// <summary>
		/// Byte offsets inside the table: 32 + 16 words × 2 = 64, where the calibration time
		/// starts, and 254 + 128 words × 2 = 510, where the CRC slot begins, for 512 bytes in
		/// total.
		/// </summary>
		const int DEVICE_TYPE_ADR = 20, DEVICE_HW_VERSION = 22, DEVICE_NR_ADR = 24, CAL_UI_ADR = 32, CAL_DATETIME_ADR = 64, CAL_MAC_ADR = 72, CAL_HARM_ADR = 254, TABLE_CRC_ADR = 510, CALIBR_TABLE_SIZE = 512;
		const int SMP_PLUS_CODE = 0x34;

		public SimonPlusConstants(ByteArray ba,
			 Session session)
		   : base(session)
		{
			this.fromByteArray(ba);
		}
		public SimonPlusConstants(ByteArray ba)
		{
			this.fromByteArray(ba);
		}
		public SimonPlusConstants()
		{
		}

		public override void fromByteArray(ByteArray ba)
		{
			// Each group sets the counter before reading, so the order of the groups does not
			// matter and the bytes between them are skipped.
			ba.counter = DEVICE_NR_ADR;
			deviceNo = ba.read_u16_BE();
			ba.counter = CAL_UI_ADR;
			calU1_1 = ba.read_u16_BE();
			calU2_1 = ba.read_u16_BE();
			calU3_1 = ba.read_u16_BE();
			calU1_2 = ba.read_u16_BE();
			calU2_2 = ba.read_u16_BE();
			calU3_2 = ba.read_u16_BE();
			calI1_1 = ba.read_u16_BE();
			calI2_1 = ba.read_u16_BE();
			calI3_1 = ba.read_u16_BE();
			calIn_1 = ba.read_u16_BE();
			calI1_2 = ba.read_u16_BE();
			calI2_2 = ba.read_u16_BE();
			calI3_2 = ba.read_u16_BE();
			calIn_2 = ba.read_u16_BE();
			kAnal = ba.read_u16_BE();
			qAnal = ba.read_u16_BE();
			ba.counter = CAL_DATETIME_ADR;
			TimeOfCalibration = ba.read_DateTime_BE();
			ba.counter = CAL_MAC_ADR;
			MAC = ba.read_u64_BE();
			ba.counter = CAL_HARM_ADR;
			// Goes through the getters, which create 64-entry lists when none exist; a list
			// assigned from outside needs at least 64 entries.
			for (int i = 0; i < 64; i++)
			{
				calHarmU[i] = ba.read_u16_BE();
			}
			for (int i = 0; i < 64; i++)
			{
				calHarmI[i] = ba.read_u16_BE();
			}
			ba.counter = DEVICE_TYPE_ADR;
			deviceType = ba.read_u16_BE();
			ba.counter = DEVICE_HW_VERSION;
			hardwareVersion = ba.read_u16_BE();
		}
		public override ByteArray toByteArray()
		{
			// Fields are written in the same groups and at the same offsets that fromByteArray
			// reads.
			var retVal = new ByteArray(CALIBR_TABLE_SIZE);
			retVal.counter = 0;
			// Every byte starts as 0xFF, so offsets not written below keep that value.
			for (int i = 0; i < retVal.bytes.Length; i++)
			{
				retVal.append_u8(i, 0xFF);
			}
			retVal.counter = DEVICE_NR_ADR;
			retVal.append_u16_BE(deviceNo);
			retVal.counter = CAL_UI_ADR;
			retVal.append_u16_BE(calU1_1);
			retVal.append_u16_BE(calU2_1);
			retVal.append_u16_BE(calU3_1);
			retVal.append_u16_BE(calU1_2);
			retVal.append_u16_BE(calU2_2);
			retVal.append_u16_BE(calU3_2);
			retVal.append_u16_BE(calI1_1);
			retVal.append_u16_BE(calI2_1);
			retVal.append_u16_BE(calI3_1);
			retVal.append_u16_BE(calIn_1);
			retVal.append_u16_BE(calI1_2);
			retVal.append_u16_BE(calI2_2);
			retVal.append_u16_BE(calI3_2);
			retVal.append_u16_BE(calIn_2);
			retVal.append_u16_BE(kAnal);
			retVal.append_u16_BE(qAnal);
			retVal.counter = CAL_DATETIME_ADR;
			retVal.append_DateTime_BE(TimeOfCalibration);
			retVal.counter = CAL_MAC_ADR;
			retVal.append_u64_BE(MAC);
			retVal.counter = CAL_HARM_ADR;
			for (int i = 0; i < 64; i++)
			{
				retVal.append_u16_BE(calHarmU[i]);
			}
			for (int i = 0; i < 64; i++)
			{
				retVal.append_u16_BE(calHarmI[i]);
			}
			retVal.counter = DEVICE_TYPE_ADR;
			retVal.append_u16_BE(deviceType);
			retVal.counter = DEVICE_HW_VERSION;
			retVal.append_u16_BE(hardwareVersion);
			// Called only once every field is in place in the table.
			retVal.genCrc();
			return retVal;
		}

		
	}
}
