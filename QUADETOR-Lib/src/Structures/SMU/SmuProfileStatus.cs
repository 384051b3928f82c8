/*
 * Converts an 88-byte profile status record: four SmuMaxValue entries for each of two lists, two
 * packed times, four single-byte flags and a third packed time. fromByteArray slices
 * SmuMaxValue.Length bytes per entry and lets SmuMaxValue parse each one. toByteArray asks each
 * entry for its bytes and appends them in the same order. When writing, each list must hold at
 * least four entries, and only the first four are written.
 */
using System;
using System.Collections.Generic;

using QUADETOR.Types;

namespace QUADETOR.Structures.SMU
{
    public class SmuProfileStatus : QuadetorStructure
    {
        private List<SmuMaxValue> _SmaxI;
        private List<SmuMaxValue> _MmaxI;
		private DateTime _SProfileTime;
		private DateTime _MProfileTime;
        private byte _SProfileCreated;
        private byte _MProfieCreated;
        private byte _CreatingSProfile;
		private DateTime _ProfileClearedTime;
		private byte _CreatingMProfile;
		
		public SmuProfileStatus(ByteArray structure) {
			fromByteArray(structure);
		}
		
		public override void fromByteArray(ByteArray structure) {
			ByteArray.checkNullAndLength(structure, "SmuProfileStatus", 88);
			
			structure.counter = 0;
			
			// The lists are assigned to the fields directly rather than through the SmaxI and
			// MmaxI setters, so SetPropertyValue is not called for them during parsing. Each new
			// list replaces any earlier one.
			_SmaxI = new List<SmuMaxValue>(4);
			for (int i = 0; i < 4; i++) {
				// Each call reads SmuMaxValue.Length bytes at the cursor and advances it, so entry
				// i of SmaxI starts at i × SmuMaxValue.Length, and MmaxI follows all four.
				_SmaxI.Add(new SmuMaxValue(
				    structure.read_ByteArray(
				        SmuMaxValue.Length)));
			}
			
			_MmaxI = new List<SmuMaxValue>(4);
			for (int i = 0; i < 4; i++) {
				_MmaxI.Add(new SmuMaxValue(
				    structure.read_ByteArray(
				        SmuMaxValue.Length)));
			}
			
			// The remaining fields take 16 bytes after the eight entries: two four-byte times,
			// four flag bytes and the four-byte clear time.
			SProfileTime = QUADETORTime.packedTimeToDateTime(structure.read_ByteArray(4).bytes,0);
			MProfileTime = QUADETORTime.packedTimeToDateTime(structure.read_ByteArray(4).bytes, 0);
			SProfileCreated = structure.read_u8();
			MProfileCreated = structure.read_u8();
			CreatingSProfile = structure.read_u8();
			// The read order puts CreatingMProfile directly after CreatingSProfile and before the
			// clear time, unlike the order of the fields and properties in the class.
			CreatingMProfile = structure.read_u8();
			ProfileClearTime = QUADETORTime.packedTimeToDateTime(structure.read_ByteArray(4).bytes, 0);
		}
		
		public List<SmuMaxValue> SmaxI {
			get { return _SmaxI; }
			set { SetPropertyValue<List<SmuMaxValue>>("SMaxI" ,ref _SmaxI,  value); }
		}
		public List<SmuMaxValue> MmaxI {
			get { return _MmaxI; }
			set { SetPropertyValue<List<SmuMaxValue>>("MMaxI", ref _MmaxI , value); }
		}
		
		public DateTime SProfileTime {
			get { return _SProfileTime; }
			set { SetPropertyValue<DateTime>("SProfileTime", ref _SProfileTime , value); }
		}
		public DateTime MProfileTime {
			get { return _MProfileTime; }
			set { SetPropertyValue<DateTime>("MProfileTime", ref _MProfileTime , value); }
		}
		public byte SProfileCreated {
			get { return _SProfileCreated; }
			set { SetPropertyValue<byte>("SProfileTCreated", ref _SProfileCreated , value); }
		}
		public byte MProfileCreated {
			get { return _MProfieCreated; }
			set { SetPropertyValue<byte>("MProfileCreated", ref _MProfieCreated , value); }
		}
		public byte CreatingSProfile {
			get { return _CreatingSProfile; }
			set { SetPropertyValue<byte>("CreatingSProfile", ref _CreatingSProfile , value); }
		}
		public DateTime ProfileClearTime {
			get { return _ProfileClearedTime; }
			set { SetPropertyValue<DateTime>("ProfileClearedTime", ref _ProfileClearedTime , value); }
		}
		public byte CreatingMProfile {
			get { return _CreatingMProfile; }
			set { SetPropertyValue<byte>("CreatingMProfile", ref _CreatingMProfile , value); }
		}
		
		public override ByteArray toByteArray() {
			ByteArray structure = new ByteArray(88);
			
			structure.counter = 0;
			// These loops write four entries of each list, as fromByteArray reads, each at the
			// cursor, which append_ByteArray moves on.
			for (int i = 0; i < 4; i++) {
				structure.append_ByteArray(SmaxI[i].toByteArray());
			}
			for (int i = 0; i < 4; i++) {
				structure.append_ByteArray(MmaxI[i].toByteArray());
			}
			
			structure.append_ByteArray(QUADETORTime.dateTimeToPackedTime(SProfileTime, false));
			structure.append_ByteArray(QUADETORTime.dateTimeToPackedTime(MProfileTime, false));
			structure.append_u8(SProfileCreated);
			structure.append_u8(MProfileCreated);
			structure.append_u8(CreatingSProfile);
			structure.append_u8(CreatingMProfile);
			structure.append_ByteArray(QUADETORTime.dateTimeToPackedTime(ProfileClearTime, false));
			
			return structure;
		}
	}
}
