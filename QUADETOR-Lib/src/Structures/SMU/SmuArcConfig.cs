/*
 * Holds a 20-byte big-endian configuration record made of one-byte settings, a 16-bit interval and
 * a packed start time, and converts it in both directions. The constructor passes the buffer to
 * fromByteArray, which rewinds the cursor and reads each field in wire order through its property
 * setter. toByteArray writes the same fields in the same order into a fresh 20-byte buffer. Both
 * methods step over byte 11, so they must be changed together to keep the offsets aligned.
 */
using System;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMU
{
	public class SmuArcConfig : QuadetorStructure
	{
		private byte _uLN ;
		private byte _uLL ;
		private byte _iL;
		private byte _uTHD;
		private byte _iTHD;
		private byte _cos_FI;
		private byte _pwr ;
		private byte _var;
		private byte _VA ;
		private byte _Freq_Temp;
		private byte _harm ;
		private byte _harm_degree ;
		private byte _RecordMode;
		private DateTime _StartRecTime ;
		private int _RecInterval;
		
		public SmuArcConfig(ByteArray structure) {
			fromByteArray(structure);
		}
		
		#region implementace abstraktnich metod
				public override void fromByteArray(ByteArray structure) {
			// The name and 20 go to the shared length check before any read. 20 is the whole
			// record: 2 bytes of interval, 9 settings, 1 skipped byte, 4 more settings and 4 bytes
			// of packed time.
			ByteArray.checkNullAndLength(structure, "SmuArcConfig", 20);
			
			// Parsing always starts at offset 0, whatever cursor position the caller left in the
			// buffer.
			structure.counter = 0;
			// Bytes 0–1 are read big-endian, and the unsigned 16-bit value is widened into an int,
			// so RecInterval reads as 0 to 65535.
			RecInterval = structure.read_u16_BE();
			uLN = structure.read_u8();
			uLL = structure.read_u8();
			iL = structure.read_u8();
			uTHD = structure.read_u8();
			iTHD = structure.read_u8();
			cos_FI = structure.read_u8();
			pwr = structure.read_u8();
			@var = structure.read_u8();
			VA = structure.read_u8();
			// Byte 11 is stepped over and not stored, so Freq_Temp follows at offset 12.
			structure.counter++;
			Freq_Temp = structure.read_u8();
			harm  = structure.read_u8();
			harm_degree = structure.read_u8();
			RecordMode = structure.read_u8();
			// Bytes 16–19 hold the start time, decoded with 0 as the second argument of
			// packedTimeToDateTime.
			StartRecTime = QUADETORTime.packedTimeToDateTime(structure.read_ByteArray(4).bytes, 0);
		}
		#endregion
		
		public byte uLN {
			get { return _uLN; }
			set { SetPropertyValue<byte>("uLN", ref _uLN , value); }
		}
		public byte uLL {
			get { return _uLL; }
			set { SetPropertyValue<byte>("uLL", ref _uLL , value); }
		}
		public byte iL {
			get { return _iL; }
			set { SetPropertyValue<byte>("iL", ref _iL , value); }
		}
		public byte uTHD {
			get { return _uTHD; }
			set { SetPropertyValue<byte>("uTHD", ref _uTHD , value); }
		}
		public byte iTHD {
			get { return _iTHD; }
			set { SetPropertyValue<byte>("iTHD", ref _iTHD , value); }
		}
		public byte cos_FI {
			get { return _cos_FI; }
			set { SetPropertyValue<byte>("cos_FI", ref _cos_FI , value); }
		}
		public byte pwr {
			get { return _pwr; }
			set { SetPropertyValue<byte>("pwr", ref _pwr , value); }
		}
		public byte @var {
			get { return _var; }
			set { SetPropertyValue<byte>("var", ref _var , value); }
		}
		public byte VA {
			get { return _VA; }
			set { SetPropertyValue<byte>("VA", ref _VA , value); }
		}
		public byte Freq_Temp {
			get { return _Freq_Temp; }
			set { SetPropertyValue<byte>("Freq_Temp", ref _Freq_Temp , value); }
		}
		public byte harm {
			get { return _harm; }
			set { SetPropertyValue<byte>("harm", ref _harm , value); }
		}
		public byte harm_degree {
			get { return _harm_degree; }
			set { SetPropertyValue<byte>("harm_degree", ref _harm_degree , value); }
		}
		public byte RecordMode {
			get { return _RecordMode; }
			set { SetPropertyValue<byte>("RecordMode", ref _RecordMode , value); }
		}
		public DateTime StartRecTime {
			get { return _StartRecTime; }
			set { SetPropertyValue<DateTime>("StartRecTime", ref _StartRecTime , value); }
		}
		public int RecInterval {
			get { return _RecInterval; }
			set { SetPropertyValue<int>("RecInterval", ref _RecInterval , value); }
		}
		
		#region implementace abstraktnich metod
		public override ByteArray toByteArray() {
			ByteArray structure = new ByteArray(20);
			
			structure.counter = 0;
			
			// The cast keeps only the low 16 bits in an unchecked context, so an interval of 70000
			// would be written as 4464.
			structure.append_u16_BE((UInt16)RecInterval);
			structure.append_u8(uLN);
			structure.append_u8(uLL);
			structure.append_u8(iL);
			structure.append_u8(uTHD);
			structure.append_u8(iTHD);
			structure.append_u8(cos_FI);
			structure.append_u8(pwr);
			structure.append_u8(@var);
			structure.append_u8(VA);
			// Skips byte 11 to match the reader; that byte keeps whatever the new buffer held
			// there.
			structure.counter++;
			structure.append_u8(Freq_Temp);
			structure.append_u8(harm);
			structure.append_u8(harm_degree);
			structure.append_u8(RecordMode);
			// The packed start time is written at offset 16, where fromByteArray reads its four
			// bytes.
			structure.append_ByteArray(QUADETORTime.dateTimeToPackedTime(StartRecTime, false));
			
			return structure;
		}
		#endregion
	}
}
