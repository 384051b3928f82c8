/*
 * SmpConstants maps a device's 512-byte calibration table to typed properties and back.
 * fromByteArray moves the ByteArray counter to fixed offsets and reads big-endian fields.
 * toByteArray presets a new buffer to 0xFF, writes the same fields at the same offsets, and then
 * calls genCrc. The two harmonic lists are created on first access with 64 zero entries, so both
 * methods can index them directly. Assigning identifikation also copies its deviceType into
 * deviceType.
 */
using DevExpress.Xpo;
using QUADETOR.Lib;
using System;
using System.Collections.Generic;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMP
{
//--------------------------------------------------------------------------------------------
	[Serializable]
	[NonPersistent]
	public class SmpConstants : QuadetorStructure 
	{
		#region ADDRESS

		//poradi adres viz prip. dokumentace....

		private const int DEVICE_TYPE_ADR				= 20;
		private const int DEVICE_HW_VERSION				= 22;
		private const int DEVICE_NR_ADR					= 24;
		/// <summary>
		/// Ten consecutive u16 values (calU1 through qAnal) start here. They occupy bytes 32..51,
		/// ending just before SMP_PLUS_CODE at 52.
		/// </summary>
		private const int CAL_UI_ADR					= 32;
		/// <summary>
		/// Holds 64 voltage u16 values and then 64 current u16 values, 256 bytes in all. They cover
		/// bytes 254..509 and stop just short of TABLE_CRC_ADR.
		/// </summary>
		private const int CAL_HARM_ADR					= 254;
		private const int TABLE_CRC_ADR					= 510;
		private const int CALIBR_TABLE_SIZE				= 512;
		/// <summary>
		/// The u32 at 52..55 is followed directly by calHarmFi as a u16 at 56..57.
		/// </summary>
		private const int SMP_PLUS_CODE					= 52;
		/// <summary>
		/// An 8-byte big-endian millisecond count at 76..83, converted with QUADETORTime.
		/// </summary>
		private const int CAL_DATE_TIME					= 76;
		#endregion
		#region VARIABLES
		private ushort				_deviceNo		= 0;
		private ushort				_calU1			= 0;
		private ushort				_calU2			= 0;
		private ushort				_calU3			= 0;
		private ushort				_calUn			= 0;
		private ushort				_calI1			= 0;
		private ushort				_calI2			= 0;
		private ushort				_calI3			= 0;
		private ushort				_calIn			= 0;
		private ushort				_kAnal			= 0;
		private ushort				_qAnal			= 0;
		private List<ushort>		_calHarmU		= null;
		private List<ushort>		_calHarmI		= null;
		/// <summary>
		/// Keeps the raw millisecond count exactly as stored in the table; only CalibrationTime
		/// converts it to and from DateTime.
		/// </summary>
		private ulong				_CalibrationTime= 0;
		private ushort			_deviceType		= 0;		//ro
		private ushort			_hardwareVersion= 0;		//ro
		private uint				_smpPlusCode	= 0;

		#endregion
		#region INI_PROP
		///
		/// Cislo pristroje
		/// 
		public ushort deviceNo { get { return _deviceNo; } set { _deviceNo = value; } }  

		/// 
		/// Parametry kalibrace
		/// 
		public ushort calU1 { get { return _calU1; } set { _calU1 = value; } } 
		public ushort calU2 { get { return _calU2; } set { _calU2 = value; } } 
		public ushort calU3 { get { return _calU3; } set { _calU3 = value; } } 
		public ushort calUn { get { return _calUn; } set { _calUn = value; } } 
		public ushort calI1 { get { return _calI1; } set { _calI1 = value; } } 
		public ushort calI2 { get { return _calI2; } set { _calI2 = value; } } 
		public ushort calI3 { get { return _calI3; } set { _calI3 = value; } } 
		public ushort calIn { get { return _calIn; } set { _calIn = value; } } 
		public ushort kAnal { get { return _kAnal; } set { _kAnal = value; } } 
		public ushort qAnal { get { return _qAnal; } set { _qAnal = value; } } 

		/// 
		/// Kalibrace jednotlivych harmonickych
		/// 
		public List<ushort> calHarmU 
		{ 
			get 
			{ 
				if(_calHarmU == null)
				{
					// Filling the list through the property does not recurse, because the field is
					// already assigned and the getter just returns it.
					_calHarmU = new List<ushort>(64);
					for(int i = 0; i < 64; i++)
					{
						calHarmU.Add(0);
					}
				}
				return _calHarmU; 
			} 
			// An assigned list must hold at least 64 entries, since fromByteArray and toByteArray
			// index positions 0..63 without checking.
			set { _calHarmU = value; } 
		}
		public List<ushort> calHarmI 
		{ 
			get 
			{ 
				if(_calHarmI == null)
				{
					_calHarmI = new List<ushort>(64);
					for(int i = 0; i < 64; i++)
					{
						calHarmI.Add(0);
					}
				}
				return _calHarmI; 
			} 
			set { _calHarmI = value; } 
		}

		public DateTime CalibrationTime
		{
			set
			{
				_CalibrationTime = QUADETOR.Types.QUADETORTime.timeToMiliseconds(value);
			}
			get
			{
				return QUADETOR.Types.QUADETORTime.milisecondsToTime(_CalibrationTime);
			}
		}

		/// <summary>
		/// Has no fixed offset of its own; it is read and written right after the u32 smpPlusCode,
		/// at bytes 56..57.
		/// </summary>
		public ushort calHarmFi	{get; set;}
		#endregion

		#region Identifikace
		/// <summary>
		/// Identifikace
		/// </summary>
		private CIdentification _identifikation = new CIdentification(0,0);

		public CIdentification identifikation
		{
			get { return _identifikation; }
			set
			{
				_identifikation = value;
				// Keeps deviceType in step with the identification. A null value throws here
				// because of the member access.
				deviceType = value.deviceType;
			}
		}
		#endregion

		public ushort deviceType
		{
			set{this._deviceType = value;}
			get{return this._deviceType;}
		}
		/// <summary>
		/// Verze hw smp
		/// </summary>
		public ushort hardwareVersion
		{
			get { return _hardwareVersion; }
			set { _hardwareVersion = value; }
		}
		/// <summary>
		/// Kod smp + (od firmware verze 105)
		/// </summary>
		public uint smpPlusCode
		{
			get { return _smpPlusCode; }
			set { _smpPlusCode = value; }
		}

		public SmpConstants() 
		{
		}

		public SmpConstants(ByteArray ba, Session session) : base(session)
		{
			fromByteArray(ba);
		}

		public SmpConstants(ByteArray ba)
		{
			fromByteArray(ba);
		}

		#region METHODS
		public override void fromByteArray(ByteArray ba)
		{
            // Each group first sets the counter to its own offset, so the order of the groups does
            // not affect the result.
            ba.counter = DEVICE_NR_ADR;
            deviceNo = ba.read_u16_BE();
            	
            ba.counter = CAL_UI_ADR;
            calU1 = ba.read_u16_BE();
            calU2 = ba.read_u16_BE();
            calU3 = ba.read_u16_BE();
            calUn = ba.read_u16_BE();
            calI1 = ba.read_u16_BE();
            calI2 = ba.read_u16_BE();
            calI3 = ba.read_u16_BE();
            calIn = ba.read_u16_BE();
            kAnal = ba.read_u16_BE();
            qAnal = ba.read_u16_BE();

            ba.counter = CAL_DATE_TIME;
            // The eight bytes are stored without conversion; a DateTime is produced only when
            // CalibrationTime is read.
            _CalibrationTime = ba.read_u64_BE();

            ba.counter = CAL_HARM_ADR;
            // These 128 sequential reads consume 256 bytes and leave the counter at 510.
            for(int i = 0; i < 64; i++)
            {
            	calHarmU[i] = ba.read_u16_BE();
            }
            for(int i = 0; i < 64; i++)
            {
            	calHarmI[i] = ba.read_u16_BE();
            }

            ba.counter = DEVICE_TYPE_ADR;
            deviceType = ba.read_u16_BE();
            ba.counter = DEVICE_HW_VERSION;
            hardwareVersion = ba.read_u16_BE();

            ba.counter = SMP_PLUS_CODE;
            smpPlusCode = ba.read_u32_BE();
            // Relies on the counter being left at 56 after the four-byte read above.
            calHarmFi = ba.read_u16_BE();
		}

		public override ByteArray toByteArray()
		{
			ByteArray data = new ByteArray(CALIBR_TABLE_SIZE);
			data.counter = 0;
            // Every index 0..511 is preset to 0xFF. Bytes no field covers, such as 0..19, 26..31,
            // 58..75 and 84..253, therefore keep 0xFF instead of zero.
            for (ushort i = 0; i < data.bytes.Length; i++ ) data.append_u8(i, 0xff);

            data.counter = DEVICE_NR_ADR;
            data.append_u16_BE(deviceNo);
            	
            data.counter = CAL_UI_ADR;
            data.append_u16_BE(calU1);
            data.append_u16_BE(calU2);
            data.append_u16_BE(calU3);
            data.append_u16_BE(calUn);
            data.append_u16_BE(calI1);
            data.append_u16_BE(calI2);
            data.append_u16_BE(calI3);
            data.append_u16_BE(calIn);
            data.append_u16_BE(kAnal);
            data.append_u16_BE(qAnal);

            data.counter = CAL_DATE_TIME;
            data.append_u64_BE(_CalibrationTime);

            data.counter = CAL_HARM_ADR;
            for(int i = 0; i < 64; i++)
            {
            	data.append_u16_BE(calHarmU[i]);
            }
            for(int i = 0; i < 64; i++)
            {
            	data.append_u16_BE(calHarmI[i]);
            }

            // Device type and hardware version sit at 20 and 22, just ahead of the device number
            // at 24.
            data.counter = DEVICE_TYPE_ADR;
            data.append_u16_BE(deviceType);
            data.counter = DEVICE_HW_VERSION;
            data.append_u16_BE(hardwareVersion);

            data.counter = SMP_PLUS_CODE;
            data.append_u32_BE(smpPlusCode);
            data.append_u16_BE(calHarmFi);

			// Must run after every field has been written, so the checksum covers the final
			// contents of the buffer; any later write would leave it stale.
			data.genCrc();

			return data;
		}
		#endregion
	}
}
