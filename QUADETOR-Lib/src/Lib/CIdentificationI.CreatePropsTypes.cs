/*
 * Decodes a device identification record (a family number, a device code and six sub-device words)
 * into a list of EDeviceType flags held in deviceTypes. CreatePropsTypes stores the raw values,
 * branches on the family, then pulls hex-digit and bit fields out with mask-and-compare tests,
 * adding one flag for each matching value. After the initial Clear, flags only accumulate, and
 * some later tests read flags already added through Contains or Any, so block order matters there.
 * An all-zero family and device code hands over to ClearIdentification instead, and a record that
 * matches nothing ends with DT1_None.
 */
using System;
using System.Linq;

namespace QUADETOR.Lib
{
	public partial class CIdentificationI
	{
		/// <summary>
		/// Rebuilds the flag set from one identification record. PropsType picks the family case.
		/// DeviceType usually carries the model in its upper hex digits and options in the lower
		/// ones. Each SubDeviceType word packs several independent digit fields whose meaning
		/// depends on the family branch. In many branches SubDeviceType4 feeds the DT2_M_DEV flags,
		/// SubDeviceType3 the DT2_M_IN flags, SubDeviceType2 the outputs, SubDeviceType1
		/// communication and SubDeviceType6 the DT6 module flags. SubDeviceType5 is read only by
		/// the older KLASA layout.
		/// </summary>
		public void CreatePropsTypes(ushort PropsType, ushort DeviceType, ushort SubDeviceType1, ushort SubDeviceType2, ushort SubDeviceType3, ushort SubDeviceType4, ushort SubDeviceType5, ushort SubDeviceType6)
		{
			// _deviceType takes the caller's value before any test. In the SM case the local
			// DeviceType may later be replaced by 0x4000, but this field keeps the original, so it
			// can differ from the code that was actually decoded.
			_deviceType = DeviceType;
			// The record is treated as empty only when both the family and the device code are
			// zero. On that path none of the sub-device words is stored, UserName and deviceTypes
			// are not touched here, and the DT1_None fallback at the end is not reached; whatever
			// state results is up to ClearIdentification.
			if ( PropsType == 0 && DeviceType == 0 )
			{
				ClearIdentification();
				return;
			}
			// The six sub-device words are stored unchanged. All interpretation happens in the
			// masked tests below, which read the parameters, not these fields.
			_SubDeviceType1 = SubDeviceType1;
			_SubDeviceType2 = SubDeviceType2;
			_SubDeviceType3 = SubDeviceType3;
			_SubDeviceType4 = SubDeviceType4;
			_SubDeviceType5 = SubDeviceType5;
			_SubDeviceType6 = SubDeviceType6;
			// UserName is reset on every call that gets past the zero check, even when the family
			// then decodes to nothing.
			UserName = null;
			// The cast accepts any ushort. A number that names no EPropsType member matches no
			// case in the switch, which has no default, so such a family ends with only DT1_None.
			_propsType = (EPropsType)PropsType;
			// A zero family with a nonzero device code is decoded as SM. For example, PropsType 0
			// with DeviceType 0x8100 takes the SM 0x8000-series path and adds DT1_SML133.
			if ( (ushort)_propsType == 0 )
			{
				_propsType = EPropsType.SM;
			}
			// Clearing here makes each call a full rebuild: no flag from an earlier identification
			// survives, and every flag added below comes from this call's arguments.
			deviceTypes.Clear();
			// Each case uses its own bit layout, and the same mask, such as DeviceType & 0xF000,
			// selects unrelated series in different families. Within a case most tests are
			// independent ifs on one masked field with distinct compare values, so each field adds
			// at most one flag, and separate fields never exclude each other.
			switch ( _propsType )
			{
				// KLASA splits on the top hex digit of the device code. 0xB and 0xE select two
				// series with their own sub-word tables, and every other top digit falls through
				// to the older layout in the final else.
				case EPropsType.KLASA:
					// These two flags are added to every KLASA device before any model test, so a
					// KLASA code whose model matches nothing still yields them instead of
					// DT1_None.
					deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
					deviceTypes.Add(EDeviceType.DT1_KLASA);
					// Example: DeviceType 0xB4A0 masks to 0xB000 here and to 0xB400 below, so
					// DT1_SIMONL44 is added.
					if ( (DeviceType & 0xF000) == 0xB000 )
					{
						// The second hex digit names the model. 0xB0xx and 0xB9xx to 0xBFxx add no
						// model flag, but the input, DEV and communication fields below are still
						// read.
						if ( (DeviceType & 0xFF00) == 0xB100 )
						{
							deviceTypes.Add(EDeviceType.DT1_SIMONL44C);
						}
						if( (DeviceType & 0xFF00) == 0xB200 )
						{
							deviceTypes.Add(EDeviceType.DT1_SIMONL34C);
						}
						if( (DeviceType & 0xFF00) == 0xB300 )
						{
							deviceTypes.Add(EDeviceType.DT1_SIMONL34);
						}
						if( (DeviceType & 0xFF00) == 0xB400 )
						{
							deviceTypes.Add(EDeviceType.DT1_SIMONL44);
						}
						if( (DeviceType & 0xFF00) == 0xB500 )
						{
							deviceTypes.Add(EDeviceType.DT1_SIMONXL44C);
						}
						if( (DeviceType & 0xFF00) == 0xB600 )
						{
							deviceTypes.Add(EDeviceType.DT1_SIMONXL34C);
						}
						if( (DeviceType & 0xFF00) == 0xB700 )
						{
							deviceTypes.Add(EDeviceType.DT1_SIMONXL34);
						}
						if( (DeviceType & 0xFF00) == 0xB800 )
						{
							deviceTypes.Add(EDeviceType.DT1_SIMONXL44);
						}
						// In this series the top digit of SubDeviceType3 is the input code 1 to 9.
						// The values 0 and 0xA to 0xF add nothing, and the lower digits of that
						// word are not read here.
						if( (SubDeviceType3 & 0xF000) == 0x1000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_012);
						}
						if( (SubDeviceType3 & 0xF000) == 0x2000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_024);
						}
						if( (SubDeviceType3 & 0xF000) == 0x3000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_036);
						}
						if( (SubDeviceType3 & 0xF000) == 0x4000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_048);
						}
						if( (SubDeviceType3 & 0xF000) == 0x5000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_060);
						}
						if( (SubDeviceType3 & 0xF000) == 0x6000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_M12);
						}
						if( (SubDeviceType3 & 0xF000) == 0x7000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_M24);
						}
						if( (SubDeviceType3 & 0xF000) == 0x8000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_SIX);
						}
						if( (SubDeviceType3 & 0xF000) == 0x9000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_ISI);
						}
						// The low digit of SubDeviceType4 selects the DEV flag. 0 adds
						// DT2_M_DEV_N1, while 6 and 8 to 15 add nothing in this series; the word's
						// second digit is not read here.
						if( (SubDeviceType4 & 0x00F) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_N1);
						}
						if( (SubDeviceType4 & 0x00F) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_U);
						}
						if( (SubDeviceType4 & 0x00F) == 2 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_L);
						}
						if( (SubDeviceType4 & 0x00F) == 3 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_H);
						}
						if( (SubDeviceType4 & 0x00F) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
						}
						if( (SubDeviceType4 & 0x00F) == 5 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_M);
						}
						if( (SubDeviceType4 & 0x00F) == 7 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_5);
						}
						// Only three communication bytes are known in this series: 0x20, 0x35 and
						// 0x16, from the low byte of SubDeviceType1. A zero byte adds no
						// DT2_M_COM_N flag here, unlike the 0xE000 series. SubDeviceType2,
						// SubDeviceType5 and SubDeviceType6 are not read in this series at all.
						if( (SubDeviceType1 & 0x00FF) == 0x0020 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_E);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x0035 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBE);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x0016 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBG);
						}
					}
					else if ( (DeviceType & 0xF000) == 0xE000 )
					{
						// In the 0xE000 series 0xE0xx is itself a model (DT1_SMC134G4), unlike
						// 0xB0xx above. Second digits 4 to 15 add no model flag.
						if ( (DeviceType & 0xFF00) == 0xE000 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMC134G4);
						}
						if( (DeviceType & 0xFF00) == 0xE100 )
						{
							deviceTypes.Add(EDeviceType.DT1_ARTIQ134G4);
						}
						if( (DeviceType & 0xFF00) == 0xE200 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMCRTU7MG4);
						}
						if( (DeviceType & 0xFF00) == 0xE300 )
						{
							deviceTypes.Add(EDeviceType.DT1_BCPM134);
						}
						// Top digit 1 of SubDeviceType2 adds DT2_SMC_D. The low byte of the same
						// word is read separately as the output code further down, so a word such
						// as 0x1003 adds both DT2_SMC_D and DT2_M_OUT_II.
						if( (SubDeviceType2 & 0xF000) == 0x1000 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMC_D);
						}
						// This series accepts DEV digits 0 to 14; only 15 adds nothing, so almost
						// every value contributes one DT2_M_DEV flag.
						if( (SubDeviceType4 & 0x00F) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_N1);
						}
						if( (SubDeviceType4 & 0x00F) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_U);
						}
						if( (SubDeviceType4 & 0x00F) == 2 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_L);
						}
						if( (SubDeviceType4 & 0x00F) == 3 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_H);
						}
						if( (SubDeviceType4 & 0x00F) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
						}
						if( (SubDeviceType4 & 0x00F) == 5 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_M);
						}
						if( (SubDeviceType4 & 0x00F) == 6 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_SM);
						}
						if( (SubDeviceType4 & 0x00F) == 7 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_5);
						}
						if( (SubDeviceType4 & 0x00F) == 8 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_UC);
						}
						if( (SubDeviceType4 & 0x00F) == 9 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_SC);
						}
						if( (SubDeviceType4 & 0x00F) == 10 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_LC);
						}
						if( (SubDeviceType4 & 0x00F) == 11 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_HC);
						}
						if( (SubDeviceType4 & 0x00F) == 12 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_UP);
						}
						if( (SubDeviceType4 & 0x00F) == 13 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_SP);
						}
						if( (SubDeviceType4 & 0x00F) == 14 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_LP);
						}
						// The second digit of SubDeviceType4 is a separate field read through its
						// own mask. Values 1 to 4 add a flag and 0 adds none in this series.
						// Example: SubDeviceType4 0x0034 adds DT2_M_DEV_S from the low digit and
						// DT2_M_DEV_230 from this one.
						if( (SubDeviceType4 & 0x0F0) == 0x010 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_400);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x020 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_100);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x030 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_230);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x040 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_325V3);
						}
						// Only the second digit of SubDeviceType3 is read here, and only 1, 5 and
						// 14 (0xE) are recognised. The low-digit range table used in other
						// branches is not read in this series.
						if( (SubDeviceType3 & 0x0F00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_X5A);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0500 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_333mV);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0E00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_225mV);
						}
						// The whole low byte of SubDeviceType2 is one output code rather than two
						// digits, so 0x10 to 0x14 are codes of their own. 0x06, 0x0F and anything
						// above 0x14 add nothing.
						if( (SubDeviceType2 & 0x00FF) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_N1);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_RR);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x02 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_RI);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x03 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_II);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x04 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_V);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x05 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_W);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x07 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_RV);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x08 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_A);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x09 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AA);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x0A )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x0B )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_DT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x0C )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_VT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x0D )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_OIT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x0E )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AAOIT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x10 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AAV);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x11 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AAOI);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x12 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AAVT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x13 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_OI);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x14 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_T);
						}
						// The low byte of SubDeviceType1 is one communication code. For example,
						// 0x45 adds DT2_M_COM_LB4, while a byte not in the list, such as 0x30,
						// adds nothing. The order of these tests carries no meaning because the
						// compared values are distinct.
						if( (SubDeviceType1 & 0x00FF) == 0x00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_N);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x11 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_44);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x13 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_4T);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x20 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_E);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x22 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EE);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x21 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_E4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x23 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_ET);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x24 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EM);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x04 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_NM);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x40 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_M);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x41 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_M4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x25 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM__LB);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x35 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBE);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x45 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LB4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x55 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EE4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x65 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBEE);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x75 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBEE4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x85 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBEEM);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x95 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBE4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0xA5 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EEM);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x36 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_A);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x46 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_A4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x56 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBA);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x66 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBA4);
						}
						// The second digit of SubDeviceType1 is a separate field; 1, 3 and 5 are
						// recognised. A word 0x0335 therefore adds both DT2_M_COM_LBE from the low
						// byte and DT2_M_COM_SD from this digit.
						if( (SubDeviceType1 & 0x0F00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_N1);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_SD);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x0500 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_W2);
						}
						// DT8_G4 is added to every 0xE000-series device with no condition.
						deviceTypes.Add(EDeviceType.DT8_G4);
						// The second digit of SubDeviceType6 names a module. 1 to 7 and 0xB are
						// recognised here, while 8 to 10, which the SM 0x9000 series accepts, add
						// nothing in this series.
						if( (SubDeviceType6 & 0x0F00) == 0x100 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIOS);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x200 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x300 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x400 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_STAN);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x500 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HALFW);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x600 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DK_ELVIS);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x700 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS1);
						}
						if( (SubDeviceType6 & 0x0F00) == 0xB00 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ZALREFEN);
						}
						// Of the low byte of SubDeviceType6 this series reads only 0x1B. It
						// combines with any module digit above; for example 0x031B adds
						// DT6_MOD_HELV and DT6_MOD_SP27.
						if( (SubDeviceType6 & 0x00FF) == 0x1B )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP27);
						}
					}
					else
					{
						// In the older layout the model is keyed on the top two digits with the
						// second one zero, apart from 0x51xx. Any other second digit, such as
						// 0x23xx, adds no model flag, yet the option blocks below that do not
						// depend on a model flag still run and read the sub-words.
						if ( (DeviceType & 0xFF00) == 0x0000 )
						{
							deviceTypes.Add(EDeviceType.DT1_KLASA1);
						}
						// Top digits 0 and 1 give the same model flag, so 0x00xx and 0x10xx decode
						// alike from here on.
						if( (DeviceType & 0xFF00) == 0x1000 )
						{
							deviceTypes.Add(EDeviceType.DT1_KLASA1);
						}
						if( (DeviceType & 0xFF00) == 0x2000 )
						{
							deviceTypes.Add(EDeviceType.DT1_KLASA2);
						}
						if( (DeviceType & 0xFF00) == 0x3000 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMC235);
						}
						if( (DeviceType & 0xFF00) == 0x4000 )
						{
							deviceTypes.Add(EDeviceType.DT1_BC235);
						}
						if( (DeviceType & 0xFF00) == 0x5000 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMC233);
						}
						if( (DeviceType & 0xFF00) == 0x5100 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMC233G4);
						}
						if( (DeviceType & 0xFF00) == 0x6000 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMZ244);
						}
						if( (DeviceType & 0xFF00) == 0x7000 )
						{
							deviceTypes.Add(EDeviceType.DT1_ARTIQ233);
						}
						if( (DeviceType & 0xFF00) == 0x8000 )
						{
							deviceTypes.Add(EDeviceType.DT1_BCREDIS);
						}
						if( (DeviceType & 0xFF00) == 0x9000 )
						{
							deviceTypes.Add(EDeviceType.DT1_BCPM233);
						}
						if( (DeviceType & 0xFF00) == 0xA000 )
						{
							deviceTypes.Add(EDeviceType.DT1_ARTIQ_RTU7M_133);
						}
						if( (DeviceType & 0xFF00) == 0xB000 )
						{
							deviceTypes.Add(EDeviceType.DT1_SIMONXL);
						}
						if( (DeviceType & 0xFF00) == 0xC000 )
						{
							deviceTypes.Add(EDeviceType.DT1_SIMON_SG);
						}
						if( (DeviceType & 0xFF00) == 0xD000 )
						{
							deviceTypes.Add(EDeviceType.DT1_ARTIQ244);
						}
						// The option blocks from here on test model flags already in deviceTypes,
						// so they rely on the model tests above having run first; placed earlier,
						// Contains would find no model and skip these fields. For DT1_SIMON_SG the
						// top digit of SubDeviceType3 gives the input code, limited to 1 to 4.
						if ( deviceTypes.Contains(EDeviceType.DT1_SIMON_SG) )
						{
							if ( (SubDeviceType3 & 0xF000) == 0x1000 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_012);
							}
							if ( (SubDeviceType3 & 0xF000) == 0x2000 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_024);
							}
							if ( (SubDeviceType3 & 0xF000) == 0x3000 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_036);
							}
							if ( (SubDeviceType3 & 0xF000) == 0x4000 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_048);
							}
						}
						// The D option in the top digit of SubDeviceType2 is read only for these
						// seven models. The same digit on DT1_KLASA1 or DT1_SIMON_SG adds nothing.
						if ( deviceTypes.Contains(EDeviceType.DT1_KLASA2) || deviceTypes.Contains(EDeviceType.DT1_SMC235) || deviceTypes.Contains(EDeviceType.DT1_BC235) || deviceTypes.Contains(EDeviceType.DT1_SMC233) || deviceTypes.Contains(EDeviceType.DT1_SMZ244) || deviceTypes.Contains(EDeviceType.DT1_ARTIQ233) || deviceTypes.Contains(EDeviceType.DT1_BCPM233) )
						{
							if ( (SubDeviceType2 & 0xF000) == 0x1000 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC_D);
							}
						}
						// In this layout the DEV digit accepts 0 to 4 and 7; 5, 6 and 8 to 15 add
						// nothing.
						if ( !deviceTypes.Contains(EDeviceType.DT1_SIMONXL) )
						{
							if ( (SubDeviceType4 & 0x00F) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_N1);
							}
							if ( (SubDeviceType4 & 0x00F) == 1 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_U);
							}
							if ( (SubDeviceType4 & 0x00F) == 2 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_L);
							}
							if ( (SubDeviceType4 & 0x00F) == 3 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_H);
							}
							if ( (SubDeviceType4 & 0x00F) == 4 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
							}
							if ( (SubDeviceType4 & 0x00F) == 7 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_5);
							}
						}
						// The second digit of SubDeviceType4 has two tables. These three models
						// read 0 to 3, and every other model reads 0, 4 and 5 in the else. So
						// 0x010 adds DT2_M_DEV_400 for DT1_SMZ244 but nothing for DT1_SMC235.
						if ( deviceTypes.Contains(EDeviceType.DT1_SMZ244) || deviceTypes.Contains(EDeviceType.DT1_ARTIQ_RTU7M_133) || deviceTypes.Contains(EDeviceType.DT1_ARTIQ244) )
						{
							if ( (SubDeviceType4 & 0x0F0) == 0x000 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_N2);
							}
							if ( (SubDeviceType4 & 0x0F0) == 0x010 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_400);
							}
							if ( (SubDeviceType4 & 0x0F0) == 0x020 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_100);
							}
							if ( (SubDeviceType4 & 0x0F0) == 0x030 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_230);
							}
						}
						else
						{
							// Zero adds DT2_M_DEV_NN1 here, not DT2_M_DEV_N2 as in the branch
							// above.
							if ( (SubDeviceType4 & 0x0F0) == 0x000 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_NN1);
							}
							if ( (SubDeviceType4 & 0x0F0) == 0x040 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_325V3);
							}
							if ( (SubDeviceType4 & 0x0F0) == 0x050 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_10);
							}
						}
						if ( !deviceTypes.Contains(EDeviceType.DT1_SIMONXL) )
						{
							// The second digit of SubDeviceType3 is the input type; 0, 1 to 6, 0xA
							// and 0xF are recognised. 0 adds DT2_M_IN_N1 rather than nothing.
							if ( (SubDeviceType3 & 0x0F00) == 0x0000 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_N1);
							}
							if ( (SubDeviceType3 & 0x0F00) == 0x0100 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_X5A);
							}
							if ( (SubDeviceType3 & 0x0F00) == 0x0200 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_P);
							}
							if ( (SubDeviceType3 & 0x0F00) == 0x0300 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_S);
							}
							if ( (SubDeviceType3 & 0x0F00) == 0x0400 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_100MA);
							}
							if ( (SubDeviceType3 & 0x0F00) == 0x0500 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_333mV);
							}
							if ( (SubDeviceType3 & 0x0F00) == 0x0600 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_4V);
							}
							if ( (SubDeviceType3 & 0x0F00) == 0x0A00 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_5RCM);
							}
							if ( (SubDeviceType3 & 0x0F00) == 0x0F00 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_X10V);
							}
							// A low byte of exactly 0x11 is one combined code: it adds
							// DT2_M_IN_X1A and skips the range table. SubDeviceType3 0x0111
							// therefore adds DT2_M_IN_X5A from the digit test above and
							// DT2_M_IN_X1A here, but no DT2_M_IN_5. By contrast, 0x0112 adds
							// DT2_M_IN_X5A and DT2_M_IN_15.
							if ( (SubDeviceType3 & 0x00FF) == 0x0011 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_X1A);
							}
							else
							{
								// The range table covers all sixteen values of the low digit, so
								// this else always adds exactly one DT2_M_IN flag. 0 gives
								// DT2_M_IN_N2 and 15 gives DT2_M_IN_NON.
								if ( (SubDeviceType3 & 0x000F) == 0x0000 )
								{
									deviceTypes.Add(EDeviceType.DT2_M_IN_N2);
								}
								if ( (SubDeviceType3 & 0x000F) == 0x0001 )
								{
									deviceTypes.Add(EDeviceType.DT2_M_IN_5);
								}
								if ( (SubDeviceType3 & 0x000F) == 0x0002 )
								{
									deviceTypes.Add(EDeviceType.DT2_M_IN_15);
								}
								if ( (SubDeviceType3 & 0x000F) == 0x0003 )
								{
									deviceTypes.Add(EDeviceType.DT2_M_IN_25);
								}
								if ( (SubDeviceType3 & 0x000F) == 0x0004 )
								{
									deviceTypes.Add(EDeviceType.DT2_M_IN_35);
								}
								if ( (SubDeviceType3 & 0x000F) == 0x0005 )
								{
									deviceTypes.Add(EDeviceType.DT2_M_IN_50);
								}
								if ( (SubDeviceType3 & 0x000F) == 0x0006 )
								{
									deviceTypes.Add(EDeviceType.DT2_M_IN_75);
								}
								if ( (SubDeviceType3 & 0x000F) == 0x0007 )
								{
									deviceTypes.Add(EDeviceType.DT2_M_IN_100);
								}
								if ( (SubDeviceType3 & 0x000F) == 0x0008 )
								{
									deviceTypes.Add(EDeviceType.DT2_M_IN_150);
								}
								if ( (SubDeviceType3 & 0x000F) == 0x0009 )
								{
									deviceTypes.Add(EDeviceType.DT2_M_IN_200);
								}
								if ( (SubDeviceType3 & 0x000F) == 0x000A )
								{
									deviceTypes.Add(EDeviceType.DT2_M_IN_250);
								}
								if ( (SubDeviceType3 & 0x000F) == 0x000B )
								{
									deviceTypes.Add(EDeviceType.DT2_M_IN_300);
								}
								if ( (SubDeviceType3 & 0x000F) == 0x000C )
								{
									deviceTypes.Add(EDeviceType.DT2_M_IN_400);
								}
								if ( (SubDeviceType3 & 0x000F) == 0x000D )
								{
									deviceTypes.Add(EDeviceType.DT2_M_IN_500);
								}
								if ( (SubDeviceType3 & 0x000F) == 0x000E )
								{
									deviceTypes.Add(EDeviceType.DT2_M_IN_600);
								}
								if ( (SubDeviceType3 & 0x000F) == 0x000F )
								{
									deviceTypes.Add(EDeviceType.DT2_M_IN_NON);
								}
							}
						}
						// Output decoding is chosen by model. DT1_SIMON_SG reads only values 0 and
						// 5 of the low digit of SubDeviceType2. This test stands apart from the
						// chain below, so SIMON_SG also reaches that chain's final branch.
						if ( deviceTypes.Contains(EDeviceType.DT1_SIMON_SG) )
						{
							if ( (SubDeviceType2 & 0x000F) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_N1);
							}
							if ( (SubDeviceType2 & 0x000F) == 5 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_O);
							}
						}
						// This chain is exclusive: DT1_ARTIQ_RTU7M_133 first, then DT1_SMZ244,
						// then every remaining code. The RTU model reads module codes 1 to 5 from
						// the low digit of SubDeviceType5, while the final branch accepts only 1
						// to 3.
						if ( deviceTypes.Contains(EDeviceType.DT1_ARTIQ_RTU7M_133) )
						{
							if ( (SubDeviceType5 & 0x000F) == 1 )
							{
								deviceTypes.Add(EDeviceType.DT5_MOD_NP);
							}
							if ( (SubDeviceType5 & 0x000F) == 2 )
							{
								deviceTypes.Add(EDeviceType.DT5_MOD_N);
							}
							if ( (SubDeviceType5 & 0x000F) == 3 )
							{
								deviceTypes.Add(EDeviceType.DT5_MOD_BX);
							}
							if ( (SubDeviceType5 & 0x000F) == 4 )
							{
								deviceTypes.Add(EDeviceType.DT5_MOD_SYNC);
							}
							if ( (SubDeviceType5 & 0x000F) == 5 )
							{
								deviceTypes.Add(EDeviceType.DT5_MOD_GPS);
							}
							// For the RTU model the second digit of SubDeviceType1 carries a
							// communication flag, 1 or 2; 0 adds nothing here.
							if ( (SubDeviceType1 & 0x0F00) == 0x0100 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_N1);
							}
							if ( (SubDeviceType1 & 0x0F00) == 0x0200 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_LB);
							}
							// The second digit of SubDeviceType2 is a third output slot. For this
							// model only 0 and 1 are recognised.
							if ( (SubDeviceType2 & 0x0F00) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_N3);
							}
							if ( (SubDeviceType2 & 0x0F00) == 0x0100 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_E3);
							}
						}
						else if ( deviceTypes.Contains(EDeviceType.DT1_SMZ244) )
						{
							// DT1_SMZ244 reads output values 0 and 6 from the low digit of
							// SubDeviceType2. It does not read the third output slot or
							// SubDeviceType5.
							if ( (SubDeviceType2 & 0x000F) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_N1);
							}
							if ( (SubDeviceType2 & 0x000F) == 6 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_F);
							}
							// Only two communication bytes are recognised for DT1_SMZ244: 0x00
							// adds DT2_M_COM_N and 0x21 adds DT2_M_COM_E4.
							if ( (SubDeviceType1 & 0x00FF) == 0x0000 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_N);
							}
							if ( (SubDeviceType1 & 0x00FF) == 0x0021 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_E4);
							}
						}
						else if ( !deviceTypes.Contains(EDeviceType.DT1_SIMONXL) )
						{
							// Every code other than the two models above ends here, including
							// DT1_SIMON_SG and codes that matched no model. A low digit of
							// SubDeviceType5 from 1 to 3 adds a DT5 module flag.
							if ( (SubDeviceType5 & 0x000F) == 1 )
							{
								deviceTypes.Add(EDeviceType.DT5_MOD_NP);
							}
							if ( (SubDeviceType5 & 0x000F) == 2 )
							{
								deviceTypes.Add(EDeviceType.DT5_MOD_N);
							}
							if ( (SubDeviceType5 & 0x000F) == 3 )
							{
								deviceTypes.Add(EDeviceType.DT5_MOD_BX);
							}
							// The third output slot here accepts 0 to 5; for example,
							// SubDeviceType2 0x0300 adds DT2_M_OUT_U3.
							if ( (SubDeviceType2 & 0x0F00) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_N3);
							}
							if ( (SubDeviceType2 & 0x0F00) == 0x0100 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_E3);
							}
							if ( (SubDeviceType2 & 0x0F00) == 0x0200 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_W3);
							}
							if ( (SubDeviceType2 & 0x0F00) == 0x0300 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_U3);
							}
							if ( (SubDeviceType2 & 0x0F00) == 0x0400 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_Z3);
							}
							if ( (SubDeviceType2 & 0x0F00) == 0x0500 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_G3);
							}
						}
						// DT1_SMC233G4 is the only older KLASA model that gets DT8_G4.
						if ( deviceTypes.Contains(EDeviceType.DT1_SMC233G4) )
						{
							deviceTypes.Add(EDeviceType.DT8_G4);
						}
						// The SubDeviceType6 tests from here on apply to every older KLASA code.
						// The low-digit tests ignore the rest of the byte, so a low byte 0x21
						// still counts as 1 and adds DT6_MOD_EON. The byte codes 0x18 to 0x1B have
						// low digits 8 to 0xB, so they never collide with the digit values 1 and 3
						// to 6.
						if ( (SubDeviceType6 & 0x000F) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_EON);
						}
						if ( (SubDeviceType6 & 0x000F) == 3 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SH);
						}
						if ( (SubDeviceType6 & 0x000F) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_4Q);
						}
						if ( (SubDeviceType6 & 0x000F) == 5 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_IEC104);
						}
						if ( (SubDeviceType6 & 0x000F) == 6 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_VDIP);
						}
						if ( (SubDeviceType6 & 0x00FF) == 0x18 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP24);
						}
						if ( (SubDeviceType6 & 0x00FF) == 0x19 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP25);
						}
						if ( (SubDeviceType6 & 0x00FF) == 0x1A )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP26);
						}
						if ( (SubDeviceType6 & 0x00FF) == 0x1B )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP27);
						}
						// The module digit is a separate field, so SubDeviceType6 0x0119 adds both
						// DT6_MOD_SP25 from the low byte and DT6_MOD_DIOS from this digit.
						if ( (SubDeviceType6 & 0x0F00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIOS);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0200 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0400 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_STAN);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0500 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HALFW);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0600 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DK_ELVIS);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0700 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS1);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0B00 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ZALREFEN);
						}
					}
					break;
				// SM dispatches on the top digit of the device code. The 0x9000 block is a
				// separate if, but a 0x9xxx code fails every test in the chain that starts at
				// 0x8000, so at most one series contributes flags.
				case EPropsType.SM:
					// A zero device code under an explicit SM family is decoded as 0x4000, the
					// DT1_SMP_SMP series below, with all option bits zero. Only the local
					// parameter changes; _deviceType keeps 0.
					if ( DeviceType == 0 )
					{
						DeviceType = 0x4000;
					}
					// The 0x9000 series keys its model on the top three digits. So 0x9300 and
					// 0x9310 are separate codes that both add DT1_SMY133G3, and 0x9F10 is the one
					// code that uses the third digit for a model of its own. Any other third
					// digit, such as 0x9120, adds no model flag.
					if ( (DeviceType & 0xF000) == 0x9000 )
					{
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_SMP);
						if ( (DeviceType & 0xFFF0) == 0x9100 )
						{
							deviceTypes.Add(EDeviceType.DT1_SML133G3);
						}
						if ( (DeviceType & 0xFFF0) == 0x9200 )
						{
							deviceTypes.Add(EDeviceType.DT1_SML134G3);
						}
						if ( (DeviceType & 0xFFF0) == 0x9300 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMY133G3);
						}
						if ( (DeviceType & 0xFFF0) == 0x9310 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMY133G3);
						}
						if ( (DeviceType & 0xFFF0) == 0x9400 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMY134G3);
						}
						if ( (DeviceType & 0xFFF0) == 0x9500 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMP133G3);
						}
						if ( (DeviceType & 0xFFF0) == 0x9600 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMP134G3);
						}
						if ( (DeviceType & 0xFFF0) == 0x9700 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMP144G3);
						}
						if ( (DeviceType & 0xFFF0) == 0x9800 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMV133G3);
						}
						if ( (DeviceType & 0xFFF0) == 0x9900 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMV134G3);
						}
						if ( (DeviceType & 0xFFF0) == 0x9A00 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMV144G3);
						}
						if ( (DeviceType & 0xFFF0) == 0x9B00 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMZ133G3);
						}
						if ( (DeviceType & 0xFFF0) == 0x9C00 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMZ134G3);
						}
						if ( (DeviceType & 0xFFF0) == 0x9D00 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMY133G3CA);
						}
						if ( (DeviceType & 0xFFF0) == 0x9E00 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMY133G3CAPRO);
						}
						if ( (DeviceType & 0xFFF0) == 0x9F10 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMV133G4);
						}
						// The DEV digit table here covers 0 to 6 and 8 to 11. The value 7, which
						// KLASA maps to DT2_M_DEV_5, and 12 to 15 add nothing.
						if( (SubDeviceType4 & 0x00F) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_N1);
						}
						if( (SubDeviceType4 & 0x00F) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_U);
						}
						if( (SubDeviceType4 & 0x00F) == 2 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_L);
						}
						if( (SubDeviceType4 & 0x00F) == 3 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_H);
						}
						if( (SubDeviceType4 & 0x00F) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
						}
						if( (SubDeviceType4 & 0x00F) == 5 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_M);
						}
						if( (SubDeviceType4 & 0x00F) == 6 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_SM);
						}
						if( (SubDeviceType4 & 0x00F) == 8 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_UC);
						}
						if( (SubDeviceType4 & 0x00F) == 9 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_SC);
						}
						if( (SubDeviceType4 & 0x00F) == 10 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_LC);
						}
						if( (SubDeviceType4 & 0x00F) == 11 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_HC);
						}
						// The second digit of SubDeviceType4 accepts 0 to 4, with 0 adding
						// DT2_M_DEV_N2; 5 to 15 add nothing.
						if( (SubDeviceType4 & 0x0F0) == 0x000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_N2);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x010 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_400);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x020 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_100);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x030 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_230);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x040 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_325V3);
						}
						// The input-type digit accepts 0 to 5, 0xB and 0xE. Values 6 to 10, 0xC,
						// 0xD and 0xF add nothing in this series.
						if( (SubDeviceType3 & 0x0F00) == 0x0000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_N1);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_X5A);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0200 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_P);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_S);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0400 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_100MA);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0500 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_333mV);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0E00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_225mV);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0B00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_FLEX);
						}
						// The range table covers all sixteen low-digit values, so exactly one of
						// these flags is added for any SubDeviceType3.
						if( (SubDeviceType3 & 0x000F) == 0x0000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_N2);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0001 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_5);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0002 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_15);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0003 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_25);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0004 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_35);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0005 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_50);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0006 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_75);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0007 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_100);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0008 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_150);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0009 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_200);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000A )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_250);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000B )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_300);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000C )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_400);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000D )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_500);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000E )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_600);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000F )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_NON);
						}
						// The output code is the whole low byte of SubDeviceType2, with the same
						// values as the 0xE000 KLASA series plus 0x15, which adds DT2_M_OUT_RXI.
						if( (SubDeviceType2 & 0x00FF) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_N1);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_RR);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x02 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_RI);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x03 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_II);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x04 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_V);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x05 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_W);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x07 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_RV);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x08 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_A);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x09 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AA);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x0A )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x0B )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_DT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x0C )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_VT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x0D )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_OIT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x0E )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AAOIT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x10 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AAV);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x11 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AAOI);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x12 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AAVT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x13 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_OI);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x14 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_T);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x15 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_RXI);
						}
						// The communication byte table matches the 0xE000 KLASA series, except
						// that 0x36, 0x46, 0x56 and 0x66 are absent here and 0x76 and 0x77 add
						// DT2_M_COM_EX and DT2_M_COM_EEWU.
						if( (SubDeviceType1 & 0x00FF) == 0x00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_N);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x11 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_44);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x13 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_4T);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x20 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_E);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x22 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EE);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x21 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_E4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x23 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_ET);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x24 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EM);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x04 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_NM);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x40 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_M);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x41 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_M4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x25 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM__LB);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x35 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBE);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x45 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LB4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x55 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EE4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x65 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBEE);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x75 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBEE4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x85 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBEEM);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x95 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBE4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0xA5 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EEM);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x76 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EX);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x77 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EEWU);
						}
						// The second digit of SubDeviceType1 is read on its own, and 0 adds
						// DT2_M_COM_NON, so this field adds a flag for every value 0 to 4. Value 4
						// adds the output flag DT2_M_OUT_FF even though it sits in the
						// communication word.
						if( (SubDeviceType1 & 0x0F00) == 0x0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_NON);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_N1);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x0200 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LB);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_SD);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x0400 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_FF);
						}
						// DT8_G3 is added to every 0x9000-series meter with no condition.
						deviceTypes.Add(EDeviceType.DT8_G3);
						// The module digit here accepts 1 to 4 and 7 to 0xB. Values 5 and 6, which
						// KLASA reads as DT6_MOD_HALFW and DT6_MOD_DK_ELVIS, add nothing in this
						// series.
						if( (SubDeviceType6 & 0x0F00) == 0x100 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIOS);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x200 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x300 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x400 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_STAN);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x700 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS1);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x800 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS2);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x900 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS3);
						}
						if( (SubDeviceType6 & 0x0F00) == 0xA00 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_BRAVOVEL_PAD);
						}
						if( (SubDeviceType6 & 0x0F00) == 0xB00 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ZALREFEN);
						}
						// The low byte of SubDeviceType6 is read as one code. 0x03, 0x04, 0x06,
						// 0x08, 0x0D, 0x10, 0x17 and anything above 0x1C add nothing.
						if( (SubDeviceType6 & 0x00FF) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_EON);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x02 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_CA);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x05 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_IEC104);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x07 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_CAPRO);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x09 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HHH);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x0A )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_NGN);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x0B )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_WWN);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x0C )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_H2M);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x0E )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIGIONS);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x0F )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ABB_M4M);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x11 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIGIONS2);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x12 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_BWset1500A);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x13 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP19);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x14 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP20);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x15 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP21);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x16 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP22);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x18 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP24);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x19 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP25);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x1A )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP26);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x1B )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP27);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x1C )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP28);
						}
					}
					// This starts a new else-if chain that runs after the 0x9000 block. The 0x8000
					// series always adds DT2_M_33 besides the family flags, and its model is the
					// second digit, 1 to 8; 0x80xx and 0x89xx to 0x8Fxx add no model flag.
					if ( (DeviceType & 0xF000) == 0x8000 )
					{
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_SMP);
						deviceTypes.Add(EDeviceType.DT2_M_33);
						if ( (DeviceType & 0xFF00) == 0x8100 )
						{
							deviceTypes.Add(EDeviceType.DT1_SML133);
						}
						if ( (DeviceType & 0xFF00) == 0x8200 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMY133);
						}
						if ( (DeviceType & 0xFF00) == 0x8300 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMZ133);
						}
						if ( (DeviceType & 0xFF00) == 0x8400 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMP133);
						}
						if ( (DeviceType & 0xFF00) == 0x8500 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMY134);
						}
						if ( (DeviceType & 0xFF00) == 0x8600 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMY133G2);
						}
						if ( (DeviceType & 0xFF00) == 0x8700 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMY133CA);
						}
						if ( (DeviceType & 0xFF00) == 0x8800 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMY133CAPRO);
						}
						// The DEV digit here accepts 0 to 6 only, and the second DEV digit 0 to 4.
						if( (SubDeviceType4 & 0x00F) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_N1);
						}
						if( (SubDeviceType4 & 0x00F) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_U);
						}
						if( (SubDeviceType4 & 0x00F) == 2 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_L);
						}
						if( (SubDeviceType4 & 0x00F) == 3 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_H);
						}
						if( (SubDeviceType4 & 0x00F) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
						}
						if( (SubDeviceType4 & 0x00F) == 5 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_M);
						}
						if( (SubDeviceType4 & 0x00F) == 6 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_SM);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_N2);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x010 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_400);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x020 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_100);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x030 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_230);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x040 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_325V3);
						}
						// The input-type and range tables are the same as in the 0x9000 series:
						// types 0 to 5, 0xB and 0xE, and all sixteen range values.
						if( (SubDeviceType3 & 0x0F00) == 0x0000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_N1);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_X5A);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0200 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_P);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_S);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0400 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_100MA);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0500 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_333mV);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0E00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_225mV);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0B00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_FLEX);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_N2);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0001 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_5);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0002 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_15);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0003 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_25);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0004 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_35);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0005 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_50);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0006 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_75);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0007 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_100);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0008 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_150);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0009 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_200);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000A )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_250);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000B )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_300);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000C )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_400);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000D )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_500);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000E )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_600);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000F )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_NON);
						}
						// Output decoding depends on the model digit. 0x83 reads three separate
						// output slots from SubDeviceType2, 0x85 reads a mixed set with extra
						// DT7_TRIM flags, and every other model reads the low digit as one code.
						if ( (DeviceType & 0xFF00) == 0x8300 )
						{
							// Three slots, one per digit. For example, SubDeviceType2 0x0312 adds
							// DT2_M_OUT_I1, DT2_M_OUT_R2 and DT2_M_OUT_A3; a zero digit in the
							// first two slots adds that slot's N flag.
							if( (SubDeviceType2 & 0x000F) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_N1);
							}
							if( (SubDeviceType2 & 0x000F) == 1 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_R1);
							}
							if( (SubDeviceType2 & 0x000F) == 2 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_I1);
							}
							if( (SubDeviceType2 & 0x000F) == 3 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_A1);
							}
							if( (SubDeviceType2 & 0x0F0) == 0x000 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_N2);
							}
							if( (SubDeviceType2 & 0x0F0) == 0x010 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_R2);
							}
							if( (SubDeviceType2 & 0x0F0) == 0x020 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_I2);
							}
							if( (SubDeviceType2 & 0x0F0) == 0x030 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_A2);
							}
							if( (SubDeviceType2 & 0xF00) == 0x0000 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_N3);
							}
							if( (SubDeviceType2 & 0xF00) == 0x0300 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_A3);
							}
						}
						else if ( (DeviceType & 0xFF00) == 0x8500 )
						{
							// Both the low digit and the second digit are read. For example,
							// SubDeviceType2 0x0043 adds DT2_M_OUT_A1 and DT7_TRIM from the low
							// digit and DT2_M_OUT_T2 from the second. Low digits 1, 2, 5 to 8 and
							// 12 to 15 add nothing for this model.
							if( (SubDeviceType2 & 0x000F) == 0x00 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_N1);
							}
							// Low digits 3 and 4 both add DT7_TRIM. The digit holds only one
							// value, so DT7_TRIM is added at most once here.
							if( (SubDeviceType2 & 0x000F) == 0x03 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_A1);
								deviceTypes.Add(EDeviceType.DT7_TRIM);
							}
							if( (SubDeviceType2 & 0x000F) == 0x04 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_T1);
								deviceTypes.Add(EDeviceType.DT7_TRIM);
							}
							if( (SubDeviceType2 & 0x0F0) == 0x030 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_A2);
							}
							if( (SubDeviceType2 & 0x0F0) == 0x040 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_T2);
							}
							if( (SubDeviceType2 & 0x000F) == 9 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_AA);
							}
							if( (SubDeviceType2 & 0x000F) == 10 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_AT);
							}
							if( (SubDeviceType2 & 0x000F) == 11 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_DT);
							}
						}
						else
						{
							// The general table has the same values as the 0x9000 output table
							// below 0x10, but it reads the low digit only, so a word 0x0012 is
							// read as 2 and adds DT2_M_OUT_RI.
							if( (SubDeviceType2 & 0x000F) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_N1);
							}
							if( (SubDeviceType2 & 0x000F) == 1 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_RR);
							}
							if( (SubDeviceType2 & 0x000F) == 2 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_RI);
							}
							if( (SubDeviceType2 & 0x000F) == 3 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_II);
							}
							if( (SubDeviceType2 & 0x000F) == 4 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_V);
							}
							if( (SubDeviceType2 & 0x000F) == 5 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_W);
							}
							if( (SubDeviceType2 & 0x000F) == 7 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_RV);
							}
							if( (SubDeviceType2 & 0x000F) == 8 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_A);
							}
							if( (SubDeviceType2 & 0x000F) == 9 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_AA);
							}
							if( (SubDeviceType2 & 0x000F) == 0x0A )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_AT);
							}
							if( (SubDeviceType2 & 0x000F) == 0x0B )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_DT);
							}
						}
						// The second digit of SubDeviceType1 accepts 0 to 2 here, with 0 adding
						// DT2_M_COM_NON.
						if( (SubDeviceType1 & 0x0F00) == 0x0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_NON);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_N1);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x0200 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LB);
						}
						// The communication byte list is shorter than in the 0x9000 series: 0x22
						// and 0x25 to 0xA5 add nothing for these models.
						if( (SubDeviceType1 & 0x00FF) == 0x00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_N);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x11 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_44);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x13 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_4T);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x20 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_E);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x21 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_E4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x23 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_ET);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x24 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EM);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x04 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_NM);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x40 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_M);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x41 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_M4);
						}
						// Model 0x86 always gets DT6_MOD_G2. Other models get it only when the top
						// digit of SubDeviceType6 is 1; because of the else, 0x86 never reads that
						// digit.
						if ( (DeviceType & 0xFF00) == 0x8600 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_G2);
						}
						else if ( (SubDeviceType6 & 0xF000) == 0x1000 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_G2);
						}
						// The module digit table matches the 0x9000 series: 1 to 4 and 7 to 0xB.
						if( (SubDeviceType6 & 0x0F00) == 0x100 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIOS);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x200 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x300 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x400 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_STAN);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x700 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS1);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x800 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS2);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x900 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS3);
						}
						if( (SubDeviceType6 & 0x0F00) == 0xA00 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_BRAVOVEL_PAD);
						}
						if( (SubDeviceType6 & 0x0F00) == 0xB00 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ZALREFEN);
						}
						// The low-byte module table is shorter than in the 0x9000 series: 0x11,
						// 0x15, 0x16 and 0x18 to 0x1B add nothing here.
						if( (SubDeviceType6 & 0x00FF) == 0x001 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_EON);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x002 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_CA);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x005 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_IEC104);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x007 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_CAPRO);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x009 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HHH);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x00A )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_NGN);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x00B )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_WWN);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x00C )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_H2M);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x00E )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIGIONS);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x00F )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ABB_M4M);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x012 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_BWset1500A);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x013 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP19);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x014 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP20);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x01C )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP28);
						}
					}
					else if ( (DeviceType & 0xF000) == 0x7000 )
					{
						// Only models 0x72 and 0x71 are decoded in the 0x7000 series. Any other
						// second digit adds no flag at all, not even DT4_CM_QUADETOR_LONG, so such
						// a code ends as DT1_None.
						if ( (DeviceType & 0xFF00) == 0x7200 )
						{
							deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
							deviceTypes.Add(EDeviceType.DT1_SMP);
							deviceTypes.Add(EDeviceType.DT2_M_33);
							if ( (DeviceType & 0xFF00) == 0x7200 )
							{
								deviceTypes.Add(EDeviceType.DT1_SMKEFEN133);
							}
							// For this model the DEV digit accepts 0 to 5 and the second DEV digit
							// 0 to 3.
							if( (SubDeviceType4 & 0x00F) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_N1);
							}
							if( (SubDeviceType4 & 0x00F) == 1 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_U);
							}
							if( (SubDeviceType4 & 0x00F) == 2 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_L);
							}
							if( (SubDeviceType4 & 0x00F) == 3 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_H);
							}
							if( (SubDeviceType4 & 0x00F) == 4 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
							}
							if( (SubDeviceType4 & 0x00F) == 5 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_M);
							}
							if( (SubDeviceType4 & 0x0F0) == 0x000 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_N2);
							}
							if( (SubDeviceType4 & 0x0F0) == 0x010 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_400);
							}
							if( (SubDeviceType4 & 0x0F0) == 0x020 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_100);
							}
							if( (SubDeviceType4 & 0x0F0) == 0x030 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_230);
							}
							// Input types 0 to 5 only; the range table after it is complete.
							if( (SubDeviceType3 & 0x0F00) == 0x0000 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_N1);
							}
							if( (SubDeviceType3 & 0x0F00) == 0x0100 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_X5A);
							}
							if( (SubDeviceType3 & 0x0F00) == 0x0200 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_P);
							}
							if( (SubDeviceType3 & 0x0F00) == 0x0300 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_S);
							}
							if( (SubDeviceType3 & 0x0F00) == 0x0400 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_100MA);
							}
							if( (SubDeviceType3 & 0x0F00) == 0x0500 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_333mV);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0000 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_N2);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0001 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_5);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0002 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_15);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0003 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_25);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0004 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_35);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0005 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_50);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0006 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_75);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0007 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_100);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0008 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_150);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0009 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_200);
							}
							if( (SubDeviceType3 & 0x000F) == 0x000A )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_250);
							}
							if( (SubDeviceType3 & 0x000F) == 0x000B )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_300);
							}
							if( (SubDeviceType3 & 0x000F) == 0x000C )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_400);
							}
							if( (SubDeviceType3 & 0x000F) == 0x000D )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_500);
							}
							if( (SubDeviceType3 & 0x000F) == 0x000E )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_600);
							}
							if( (SubDeviceType3 & 0x000F) == 0x000F )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_NON);
							}
							// Only output values 0 to 3 of the low digit are decoded; the higher
							// digits of SubDeviceType2 are not read for this model.
							if( (SubDeviceType2 & 0x000F) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_N1);
							}
							if( (SubDeviceType2 & 0x000F) == 1 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_R1);
							}
							if( (SubDeviceType2 & 0x000F) == 2 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_I1);
							}
							if( (SubDeviceType2 & 0x000F) == 3 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_A1);
							}
							// The communication bytes include 0x05 and 0x15, which add DT2_M_COM_C
							// and DT2_M_COM_U and are not in the 0x8000 table. 0x22, 0x24 and 0x04
							// add nothing here.
							if( (SubDeviceType1 & 0x00FF) == 0x00 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_N);
							}
							if( (SubDeviceType1 & 0x00FF) == 0x01 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_4);
							}
							if( (SubDeviceType1 & 0x00FF) == 0x11 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_44);
							}
							if( (SubDeviceType1 & 0x00FF) == 0x13 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_4T);
							}
							if( (SubDeviceType1 & 0x00FF) == 0x20 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_E);
							}
							if( (SubDeviceType1 & 0x00FF) == 0x21 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_E4);
							}
							if( (SubDeviceType1 & 0x00FF) == 0x23 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_ET);
							}
							if( (SubDeviceType1 & 0x00FF) == 0x40 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_M);
							}
							if( (SubDeviceType1 & 0x00FF) == 0x41 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_M4);
							}
							if( (SubDeviceType1 & 0x00FF) == 0x05 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_C);
							}
							if( (SubDeviceType1 & 0x00FF) == 0x15 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_U);
							}
							// DT6_MOD_G2 is added to every 0x72xx device with no test, unlike the
							// 0x8000 series, where it depends on the model or SubDeviceType6.
							deviceTypes.Add(EDeviceType.DT6_MOD_G2);
							// Module digits 1 to 4, 7 to 9 and 0xB are recognised; 0xA adds
							// nothing for this model.
							if( (SubDeviceType6 & 0x0F00) == 0x100 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_DIOS);
							}
							if( (SubDeviceType6 & 0x0F00) == 0x200 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
							}
							if( (SubDeviceType6 & 0x0F00) == 0x300 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
							}
							if( (SubDeviceType6 & 0x0F00) == 0x400 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_STAN);
							}
							if( (SubDeviceType6 & 0x0F00) == 0x700 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS1);
							}
							if( (SubDeviceType6 & 0x0F00) == 0x800 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS2);
							}
							if( (SubDeviceType6 & 0x0F00) == 0x900 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS3);
							}
							if( (SubDeviceType6 & 0x0F00) == 0xB00 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_ZALREFEN);
							}
							// The low-byte module codes stop at 0x12 for this model.
							if( (SubDeviceType6 & 0x00FF) == 0x001 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_EON);
							}
							if( (SubDeviceType6 & 0x00FF) == 0x002 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_CA);
							}
							if( (SubDeviceType6 & 0x00FF) == 0x005 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_IEC104);
							}
							if( (SubDeviceType6 & 0x00FF) == 0x007 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_CAPRO);
							}
							if( (SubDeviceType6 & 0x00FF) == 0x009 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_HHH);
							}
							if( (SubDeviceType6 & 0x00FF) == 0x00A )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_NGN);
							}
							if( (SubDeviceType6 & 0x00FF) == 0x00B )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_WWN);
							}
							if( (SubDeviceType6 & 0x00FF) == 0x00C )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_H2M);
							}
							if( (SubDeviceType6 & 0x00FF) == 0x00E )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_DIGIONS);
							}
							if( (SubDeviceType6 & 0x00FF) == 0x00F )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_ABB_M4M);
							}
							if( (SubDeviceType6 & 0x00FF) == 0x011 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_DIGIONS2);
							}
							if( (SubDeviceType6 & 0x00FF) == 0x012 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_BWset1500A);
							}
						}
						// Model 0x71 adds DT1_SMK plus a variant from the low digit of the device
						// code, 1 to 6; for example, 0x7104 adds DT1_SMK103.
						if ( (DeviceType & 0xFF00) == 0x7100 )
						{
							deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
							deviceTypes.Add(EDeviceType.DT1_SMP);
							deviceTypes.Add(EDeviceType.DT2_M_33);
							if ( (DeviceType & 0xFF00) == 0x7100 )
							{
								deviceTypes.Add(EDeviceType.DT1_SMK);
							}
							// The mask takes only the low digit, so 0x7114 also gives variant 4.
							// Values 0 and 7 to 15 add no variant flag.
							if ( (DeviceType & 0x0F) == 1 )
							{
								deviceTypes.Add(EDeviceType.DT1_SMK110);
							}
							if ( (DeviceType & 0x0F) == 2 )
							{
								deviceTypes.Add(EDeviceType.DT1_SMK130);
							}
							if ( (DeviceType & 0x0F) == 3 )
							{
								deviceTypes.Add(EDeviceType.DT1_SMK101);
							}
							if ( (DeviceType & 0x0F) == 4 )
							{
								deviceTypes.Add(EDeviceType.DT1_SMK103);
							}
							if ( (DeviceType & 0x0F) == 5 )
							{
								deviceTypes.Add(EDeviceType.DT1_SMK111);
							}
							if ( (DeviceType & 0x0F) == 6 )
							{
								deviceTypes.Add(EDeviceType.DT1_SMK133);
							}
							// DEV digit 0 to 5 and second digit 0 to 3, as for model 0x72.
							if( (SubDeviceType4 & 0x00F) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_N1);
							}
							if( (SubDeviceType4 & 0x00F) == 1 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_U);
							}
							if( (SubDeviceType4 & 0x00F) == 2 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_L);
							}
							if( (SubDeviceType4 & 0x00F) == 3 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_H);
							}
							if( (SubDeviceType4 & 0x00F) == 4 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
							}
							if( (SubDeviceType4 & 0x00F) == 5 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_M);
							}
							if( (SubDeviceType4 & 0x0F0) == 0x000 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_N2);
							}
							if( (SubDeviceType4 & 0x0F0) == 0x010 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_400);
							}
							if( (SubDeviceType4 & 0x0F0) == 0x020 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_100);
							}
							if( (SubDeviceType4 & 0x0F0) == 0x030 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_230);
							}
							// This model extends the input-type table with 6 to 9, adding
							// DT2_M_IN_4V, DT2_M_IN_H1A, DT2_M_IN_H5A or DT2_M_IN_H20A.
							if( (SubDeviceType3 & 0x0F00) == 0x0000 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_N1);
							}
							if( (SubDeviceType3 & 0x0F00) == 0x0100 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_X5A);
							}
							if( (SubDeviceType3 & 0x0F00) == 0x0200 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_P);
							}
							if( (SubDeviceType3 & 0x0F00) == 0x0300 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_S);
							}
							if( (SubDeviceType3 & 0x0F00) == 0x0400 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_100MA);
							}
							if( (SubDeviceType3 & 0x0F00) == 0x0500 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_333mV);
							}
							if( (SubDeviceType3 & 0x0F00) == 0x0600 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_4V);
							}
							if( (SubDeviceType3 & 0x0F00) == 0x0700 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_H1A);
							}
							if( (SubDeviceType3 & 0x0F00) == 0x0800 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_H5A);
							}
							if( (SubDeviceType3 & 0x0F00) == 0x0900 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_H20A);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0000 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_N2);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0001 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_5);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0002 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_15);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0003 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_25);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0004 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_35);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0005 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_50);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0006 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_75);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0007 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_100);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0008 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_150);
							}
							if( (SubDeviceType3 & 0x000F) == 0x0009 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_200);
							}
							if( (SubDeviceType3 & 0x000F) == 0x000A )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_250);
							}
							if( (SubDeviceType3 & 0x000F) == 0x000B )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_300);
							}
							if( (SubDeviceType3 & 0x000F) == 0x000C )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_400);
							}
							if( (SubDeviceType3 & 0x000F) == 0x000D )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_500);
							}
							if( (SubDeviceType3 & 0x000F) == 0x000E )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_600);
							}
							if( (SubDeviceType3 & 0x000F) == 0x000F )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_NON);
							}
							// Only output values 0 to 2 and only the two communication bytes 0x00
							// and 0x01 are recognised for this model.
							if( (SubDeviceType2 & 0x000F) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_N1);
							}
							if( (SubDeviceType2 & 0x000F) == 1 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_R1);
							}
							if( (SubDeviceType2 & 0x000F) == 2 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_I1);
							}
							if( (SubDeviceType1 & 0x00FF) == 0x00 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_N);
							}
							if( (SubDeviceType1 & 0x00FF) == 0x01 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_4);
							}
							// Module digits 1 to 4 and 0xB, and module bytes 0x0E and 0x0F, are
							// all this model reads from SubDeviceType6; no DT6_MOD_G2 flag is
							// added.
							if( (SubDeviceType6 & 0x0F00) == 0x100 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_DIOS);
							}
							if( (SubDeviceType6 & 0x0F00) == 0x200 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
							}
							if( (SubDeviceType6 & 0x0F00) == 0x300 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
							}
							if( (SubDeviceType6 & 0x0F00) == 0x400 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_STAN);
							}
							if( (SubDeviceType6 & 0x0F00) == 0xB00 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_ZALREFEN);
							}
							if( (SubDeviceType6 & 0x00FF) == 0x00E )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_DIGIONS);
							}
							if( (SubDeviceType6 & 0x00FF) == 0x00F )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_ABB_M4M);
							}
						}
					}
					else if ( (DeviceType & 0xF000) == 0x3000 || (DeviceType & 0xF000) == 0x4000 || (DeviceType & 0xF000) == 0x6000 )
					{
						// Top digits 3, 4 and 6 share one layout. Here the device code itself
						// packs most options, and SubDeviceType1 holds flag bits and a range code.
						// All three add the long protocol, DT1_SMP and DT3_CLASS_SMP before the
						// model flag.
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_SMP);
						deviceTypes.Add(EDeviceType.DT3_CLASS_SMP);
						// Exactly one of these three model flags is added, since the top digit
						// holds one value.
						if ( (DeviceType & 0xF000) == 0x3000 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMP_SMV);
						}
						if ( (DeviceType & 0xF000) == 0x4000 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMP_SMP);
						}
						if ( (DeviceType & 0xF000) == 0x6000 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMP_SMPQ);
						}
						// Bit 0x10 of the device code chooses one pair: clear adds DT2_M_44 and
						// DT2_M_44N, set adds DT2_M_33 and DT2_M_33N.
						if ( (DeviceType & 0x10) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_44);
							deviceTypes.Add(EDeviceType.DT2_M_44N);
						}
						if ( (DeviceType & 0x10) == 0x10 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_33);
							deviceTypes.Add(EDeviceType.DT2_M_33N);
						}
						// Bit 0x8000 of SubDeviceType1 is a standalone flag. Bits 0x20 and 0x10
						// each choose between two flags through an else, so every device gets
						// exactly one of DT5_SMP_L or DT5_SMP_U and one of DT5_SMP_100 or
						// DT5_SMP_400.
						if ( (SubDeviceType1 & 0x8000) == 0x8000 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_MINUS);
						}
						if ( (SubDeviceType1 & 0x20) == 0x20 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_L);
						}
						else
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_U);
						}
						if ( (SubDeviceType1 & 0x10) == 0x10 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_100);
						}
						else
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_400);
						}
						// DT5_SMP_NormalCT needs bit 0x80 and the low digit all clear, so it never
						// coincides with DT5_SMP_F, which needs bit 0x80 set. Bit 0x40 is left out
						// of this test.
						if ( (SubDeviceType1 & 0x8F) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_NormalCT);
						}
						if ( (SubDeviceType1 & 0x80) == 0x80 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_F);
						}
						// The low digit plus bit 0x40 form a range code: bit 0x40 clear gives an S
						// flag for 1 to 0xC, and set gives a P flag for 1 to 9. For example, 0x45
						// adds DT5_SMP_P100 and 0x05 adds DT5_SMP_S100. Bit 0x80 is masked off, so
						// 0x85 also adds DT5_SMP_S100.
						if ( (SubDeviceType1 & 0x4F) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_S005);
						}
						if ( (SubDeviceType1 & 0x4F) == 2 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_S025);
						}
						if ( (SubDeviceType1 & 0x4F) == 3 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_S050);
						}
						if ( (SubDeviceType1 & 0x4F) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_S075);
						}
						if ( (SubDeviceType1 & 0x4F) == 5 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_S100);
						}
						if ( (SubDeviceType1 & 0x4F) == 6 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_S150);
						}
						if ( (SubDeviceType1 & 0x4F) == 7 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_S200);
						}
						if ( (SubDeviceType1 & 0x4F) == 8 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_S250);
						}
						if ( (SubDeviceType1 & 0x4F) == 9 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_S300);
						}
						if ( (SubDeviceType1 & 0x4F) == 0xA )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_S400);
						}
						if ( (SubDeviceType1 & 0x4F) == 0xB )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_S500);
						}
						if ( (SubDeviceType1 & 0x4F) == 0xC )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_S600);
						}
						if ( (SubDeviceType1 & 0x4F) == 0x41 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_P005);
						}
						if ( (SubDeviceType1 & 0x4F) == 0x42 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_P025);
						}
						if ( (SubDeviceType1 & 0x4F) == 0x43 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_P050);
						}
						if ( (SubDeviceType1 & 0x4F) == 0x44 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_P075);
						}
						if ( (SubDeviceType1 & 0x4F) == 0x45 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_P100);
						}
						if ( (SubDeviceType1 & 0x4F) == 0x46 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_P150);
						}
						if ( (SubDeviceType1 & 0x4F) == 0x47 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_P200);
						}
						if ( (SubDeviceType1 & 0x4F) == 0x48 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_P250);
						}
						if ( (SubDeviceType1 & 0x4F) == 0x49 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_P300);
						}
						// Bits 0 and 1 of the device code always add exactly one flag: 0 gives
						// DT5_SMP_N1, 1 DT2_SMP_RR, 2 DT2_SMP_II and 3 DT2_SMP_RI.
						if ( (DeviceType & 0x03) == 0x00 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_N1);
						}
						if ( (DeviceType & 0x03) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_RR);
						}
						if ( (DeviceType & 0x03) == 0x02 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_II);
						}
						if ( (DeviceType & 0x03) == 0x03 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_RI);
						}
						// Bits 2 and 3 form a second output field. The value 0x04 matches none of
						// the three tests and adds nothing.
						if ( (DeviceType & 0x0C) == 0x00 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_N2);
						}
						if ( (DeviceType & 0x0C) == 0x08 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_A);
						}
						if ( (DeviceType & 0x0C) == 0x0C )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_T);
						}
						// The second digit is the communication code; 2, 5 and 7 to 15 add
						// nothing. Worked case: 0x4312 adds DT1_SMP_SMP, DT2_M_33 and DT2_M_33N
						// (bit 0x10 set), DT2_SMP_II (bits 0 and 1 equal 2), DT5_SMP_N2 and
						// DT2_SMP_ETH.
						if ( (DeviceType & 0x0F00) == 0x0000 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_N3);
						}
						if ( (DeviceType & 0x0F00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_485);
						}
						if ( (DeviceType & 0x0F00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_ETH);
						}
						if ( (DeviceType & 0x0F00) == 0x0400 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_Wifi);
						}
						if ( (DeviceType & 0x0F00) == 0x0600 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_232);
						}
					}
					else if ( (DeviceType & 0xFF00) == 0x1000 )
					{
						// Only codes whose top two digits are exactly 0x10 take this
						// short-protocol branch. 0x11xx to 0x1Fxx skip it and are caught by the
						// top-digit-1 test two branches further down.
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_SHORT);
						deviceTypes.Add(EDeviceType.DT1_SMM_SML_SMN);
						// The low digit chooses one of three models; 3 to 15 add none.
						if( (DeviceType & 0x000F) == 0x000 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_33);
						}
						if( (DeviceType & 0x000F) == 0x001 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMM_33);
						}
						if( (DeviceType & 0x000F) == 0x002 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMN_33);
						}
						// Bits 8 and 9 of SubDeviceType1 always add exactly one flag; values 2 and
						// 3 both give DT2_SML_230.
						if( (SubDeviceType1 & 0x300) == 0x000 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_100);
						}
						if( (SubDeviceType1 & 0x300) == 0x100 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_400);
						}
						if( (SubDeviceType1 & 0x300) == 0x200 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_230);
						}
						if( (SubDeviceType1 & 0x300) == 0x300 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_230);
						}
						// In bits 4 and 5, 2 and 3 add DT2_SML_X1 or DT2_SML_X5, while 0 and 1 add
						// nothing. Bit 4 is also part of the range code below.
						if( (SubDeviceType1 & 0x30) == 0x20 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_X1);
						}
						if( (SubDeviceType1 & 0x30) == 0x30 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_X5);
						}
						// The low six bits are a range code: bit 4 clear gives an S flag and set
						// gives a P flag, and the low digit 1 to 14 gives the value. For example,
						// 0x15 adds DT2_SML_P50. Whenever bit 5 is set the six-bit value is 0x20
						// or more, so no range flag is added.
						if( (SubDeviceType1 & 0x3F) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_S5);
						}
						if( (SubDeviceType1 & 0x3F) == 0x02 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_S15);
						}
						if( (SubDeviceType1 & 0x3F) == 0x03 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_S25);
						}
						if( (SubDeviceType1 & 0x3F) == 0x04 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_S35);
						}
						if( (SubDeviceType1 & 0x3F) == 0x05 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_S50);
						}
						if( (SubDeviceType1 & 0x3F) == 0x06 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_S75);
						}
						if( (SubDeviceType1 & 0x3F) == 0x07 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_S100);
						}
						if( (SubDeviceType1 & 0x3F) == 0x08 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_S150);
						}
						if( (SubDeviceType1 & 0x3F) == 0x09 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_S200);
						}
						if( (SubDeviceType1 & 0x3F) == 0x0A )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_S250);
						}
						if( (SubDeviceType1 & 0x3F) == 0x0B )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_S300);
						}
						if( (SubDeviceType1 & 0x3F) == 0x0C )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_S400);
						}
						if( (SubDeviceType1 & 0x3F) == 0x0D )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_S500);
						}
						if( (SubDeviceType1 & 0x3F) == 0x0E )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_S600);
						}
						if( (SubDeviceType1 & 0x3F) == 0x11 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_P5);
						}
						if( (SubDeviceType1 & 0x3F) == 0x12 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_P15);
						}
						if( (SubDeviceType1 & 0x3F) == 0x13 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_P25);
						}
						if( (SubDeviceType1 & 0x3F) == 0x14 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_P35);
						}
						if( (SubDeviceType1 & 0x3F) == 0x15 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_P50);
						}
						if( (SubDeviceType1 & 0x3F) == 0x16 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_P75);
						}
						if( (SubDeviceType1 & 0x3F) == 0x17 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_P100);
						}
						if( (SubDeviceType1 & 0x3F) == 0x18 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_P150);
						}
						if( (SubDeviceType1 & 0x3F) == 0x19 )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_P200);
						}
						if( (SubDeviceType1 & 0x3F) == 0x1A )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_P250);
						}
						if( (SubDeviceType1 & 0x3F) == 0x1B )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_P300);
						}
						if( (SubDeviceType1 & 0x3F) == 0x1C )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_P400);
						}
						if( (SubDeviceType1 & 0x3F) == 0x1D )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_P500);
						}
						if( (SubDeviceType1 & 0x3F) == 0x1E )
						{
							deviceTypes.Add(EDeviceType.DT2_SML_P600);
						}
					}
					else if ( (DeviceType & 0xF000) == 0x0000 )
					{
						// Top digit 0 selects SMY. A device code of exactly 0 never reaches this
						// branch, since it was replaced by 0x4000 at the top of the case.
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_SHORT);
						deviceTypes.Add(EDeviceType.DT1_SMY_SMZ);
						deviceTypes.Add(EDeviceType.DT1_SMY);
						// The low digit 0 to 3 chooses the variant; 4 to 15 add none.
						if ( (DeviceType & 0x0F) == 0x00 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMY_33);
						}
						if ( (DeviceType & 0x0F) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMY_33T);
						}
						if ( (DeviceType & 0x0F) == 0x02 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMY_33R);
						}
						if ( (DeviceType & 0x0F) == 0x03 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMY_33RT);
						}
						// The second digit carries communication, with 0xB, 0xD and 0xF
						// recognised. No sub-word is read in this branch.
						if ( (DeviceType & 0x0F00) == 0x0B00 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMY_CAN);
						}
						if ( (DeviceType & 0x0F00) == 0x0D00 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMY_485);
						}
						if ( (DeviceType & 0x0F00) == 0x0F00 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMY_232);
						}
					}
					else if ( (DeviceType & 0xF000) == 0x1000 )
					{
						// Codes 0x11xx to 0x1Fxx arrive here as SMZ. Low-digit values 5, 8 to 13
						// and 15 add no variant flag.
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_SHORT);
						deviceTypes.Add(EDeviceType.DT1_SMY_SMZ);
						deviceTypes.Add(EDeviceType.DT1_SMZ);
						if ( (DeviceType & 0x0F) == 0x00 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_33);
						}
						if ( (DeviceType & 0x0F) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_33T);
						}
						if ( (DeviceType & 0x0F) == 0x02 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_33R);
						}
						if ( (DeviceType & 0x0F) == 0x03 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_33RT);
						}
						if ( (DeviceType & 0x0F) == 0x04 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_33E);
						}
						if ( (DeviceType & 0x0F) == 0x06 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_33ER);
						}
						if ( (DeviceType & 0x0F) == 0x07 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_33ERT);
						}
						if ( (DeviceType & 0x0F) == 0x0E )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_33ERA);
						}
						// The second digit gives communication 3, 5 or 7; for every code reaching
						// this branch it is at least 1, and 1 adds nothing.
						if ( (DeviceType & 0x0F00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_CAN);
						}
						if ( (DeviceType & 0x0F00) == 0x0500 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_485);
						}
						if ( (DeviceType & 0x0F00) == 0x0700 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_232);
						}
					}
					else if ( (DeviceType & 0xF000) == 0xA000 )
					{
						// Any 0xAxxx code yields the same three fixed flags; no other bit of the
						// device code or the sub-words is read.
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_SHORT);
						deviceTypes.Add(EDeviceType.DT1_PA33);
						deviceTypes.Add(EDeviceType.DT2_PA33);
					}
					else if ( (DeviceType & 0xFF00) == 0xB100 )
					{
						// Only 0xB1xx is decoded. Other 0xBxxx codes, and top digits 2, 5 and 0xC
						// to 0xF, reach no branch of this case and end as DT1_None.
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_SMP);
						deviceTypes.Add(EDeviceType.DT2_M_33);
						if ( (DeviceType & 0xFF00) == 0xB100 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMM133);
						}
						// DEV digit 0 to 5, second digit 0 to 3, input types 0 to 5 and the
						// complete range table, as for model 0x72.
						if( (SubDeviceType4 & 0x00F) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_N1);
						}
						if( (SubDeviceType4 & 0x00F) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_U);
						}
						if( (SubDeviceType4 & 0x00F) == 2 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_L);
						}
						if( (SubDeviceType4 & 0x00F) == 3 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_H);
						}
						if( (SubDeviceType4 & 0x00F) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
						}
						if( (SubDeviceType4 & 0x00F) == 5 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_M);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_N2);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x010 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_400);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x020 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_100);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x030 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_230);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_N1);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_X5A);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0200 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_P);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_S);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0400 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_100MA);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0500 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_333mV);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_N2);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0001 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_5);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0002 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_15);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0003 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_25);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0004 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_35);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0005 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_50);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0006 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_75);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0007 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_100);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0008 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_150);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0009 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_200);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000A )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_250);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000B )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_300);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000C )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_400);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000D )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_500);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000E )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_600);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000F )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_NON);
						}
						// Output values 0 to 3 from the low digit of SubDeviceType2.
						if( (SubDeviceType2 & 0x000F) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_N1);
						}
						if( (SubDeviceType2 & 0x000F) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_R1);
						}
						if( (SubDeviceType2 & 0x000F) == 2 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_I1);
						}
						if( (SubDeviceType2 & 0x000F) == 3 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_A1);
						}
						// This communication table adds four codes used nowhere else in this
						// method: 0xB5, 0xC5, 0xD5 and 0xE5.
						if( (SubDeviceType1 & 0x00FF) == 0x00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_N);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x11 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_44);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x13 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_4T);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x20 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_E);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x21 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_E4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x23 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_ET);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x40 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_M);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x41 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_M4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x05 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_C);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x15 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_U);
						}
						if( (SubDeviceType1 & 0x00FF) == 0xB5 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_U4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0xC5 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_W);
						}
						if( (SubDeviceType1 & 0x00FF) == 0xD5 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_W4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0xE5 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_X4);
						}
						// Module digits 1 to 4, 7 to 9 and 0xB; 0xA adds nothing here.
						if( (SubDeviceType6 & 0x0F00) == 0x100 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIOS);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x200 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x300 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x400 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_STAN);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x700 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS1);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x800 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS2);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x900 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS3);
						}
						if( (SubDeviceType6 & 0x0F00) == 0xB00 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ZALREFEN);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x001 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_EON);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x002 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_CA);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x005 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_IEC104);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x007 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_CAPRO);
						}
						// Low byte 0x08 adds DT6_MOD_TECO, a flag this method adds nowhere else.
						if( (SubDeviceType6 & 0x00FF) == 0x008 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_TECO);
						}
					}
					break;
				// Simon tests the device code in this order: top digit 2, the exact code 0x0028,
				// then top digits 0, 8 and 1. Other top digits add nothing and end as DT1_None.
				case EPropsType.Simon:
					if ( (DeviceType & 0xF000) == 0x2000 )
					{
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_SIMON_S);
						// The mask 0xF0F0 combines the top digit with the third digit, so 0x2310
						// and 0x2010 both add DT2_S01. The second digit is read separately for
						// communication.
						if ( (DeviceType & 0xF0F0) == 0x2010 )
						{
							deviceTypes.Add(EDeviceType.DT2_S01);
						}
						if ( (DeviceType & 0xF0F0) == 0x2020 )
						{
							deviceTypes.Add(EDeviceType.DT2_S02);
						}
						if ( (DeviceType & 0xF0F0) == 0x2040 )
						{
							deviceTypes.Add(EDeviceType.DT2_SIMON_S_1);
						}
						// Second digit 0 adds DT2_SMP_N1 and 4 adds DT2_SMP_Wifi; other values add
						// nothing.
						if( (DeviceType & 0x0F00) == 0x000 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_N1);
						}
						if( (DeviceType & 0x0F00) == 0x400 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_Wifi);
						}
						// Module digits 1 to 4 and 0xB of SubDeviceType6 are the only sub-word
						// field this series reads.
						if( (SubDeviceType6 & 0x0F00) == 0x100 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIOS);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x200 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x300 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x400 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_STAN);
						}
						if( (SubDeviceType6 & 0x0F00) == 0xB00 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ZALREFEN);
						}
					}
					else if ( (DeviceType & 0xFFFF) == 0x0028 )
					{
						// The exact code 0x0028 is decoded as an SMZ device on the short protocol.
						// This test must stay ahead of the top-digit-0 branch below, which would
						// otherwise claim the code.
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_SHORT);
						deviceTypes.Add(EDeviceType.DT1_SMY_SMZ);
						deviceTypes.Add(EDeviceType.DT1_SMZ);
						if ( (DeviceType & 0x0F) == 0x00 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_33);
						}
						if ( (DeviceType & 0x0F) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_33T);
						}
						if ( (DeviceType & 0x0F) == 0x02 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_33R);
						}
						if ( (DeviceType & 0x0F) == 0x03 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_33RT);
						}
						if ( (DeviceType & 0x0F) == 0x07 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_33ERT);
						}
						if ( (DeviceType & 0x0F) == 0x0E )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_33ERA);
						}
						if ( (DeviceType & 0x0F00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_CAN);
						}
						if ( (DeviceType & 0x0F00) == 0x0500 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_485);
						}
						if ( (DeviceType & 0x0F00) == 0x0700 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMZ_232);
						}
					}
					else if ( (DeviceType & 0xF000) == 0x0000 )
					{
						// Top digit 0 (other than 0x0028) selects the Simon plus layout, with
						// fixed flags including DT2_M_44; no sub-word is read.
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_SMP);
						deviceTypes.Add(EDeviceType.DT1_SMP_SIMON_PLUS);
						deviceTypes.Add(EDeviceType.DT3_CLASS_SMP);
						deviceTypes.Add(EDeviceType.DT2_M_44);
						// Bits 0, 1 and 2 are three yes/no options, each adding exactly one flag
						// of its pair. For example, 0x0005 adds DT2_SIMON_PLUS_IS1,
						// DT2_SIMON_PLUS_D0 and DT2_SIMON_PLUS_K1.
						if ( (DeviceType & 0x01) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_SIMON_PLUS_IS1);
						}
						else
						{
							deviceTypes.Add(EDeviceType.DT2_SIMON_PLUS_IS0);
						}
						if ( (DeviceType & 0x02) == 0x02 )
						{
							deviceTypes.Add(EDeviceType.DT2_SIMON_PLUS_D1);
						}
						else
						{
							deviceTypes.Add(EDeviceType.DT2_SIMON_PLUS_D0);
						}
						if ( (DeviceType & 0x04) == 0x04 )
						{
							deviceTypes.Add(EDeviceType.DT2_SIMON_PLUS_K1);
						}
						else
						{
							deviceTypes.Add(EDeviceType.DT2_SIMON_PLUS_K0);
						}
					}
					else if ( (DeviceType & 0xF000) == 0x8000 )
					{
						// Top digit 8 adds DT1_SMP_SIMON_PQ and DT3_CLASS_SIMON. Only the device
						// code is read: second digit 1 or 4 for communication, and bits 2 and 3
						// both set for DT2_SMP_T.
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_SMP);
						deviceTypes.Add(EDeviceType.DT1_SMP_SIMON_PQ);
						deviceTypes.Add(EDeviceType.DT3_CLASS_SIMON);
						deviceTypes.Add(EDeviceType.DT2_M_44);
						if( (DeviceType & 0x0F00) == 0x100 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_485);
						}
						if( (DeviceType & 0x0F00) == 0x400 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_Wifi);
						}
						if ( (DeviceType & 0x0C) == 0x0C )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_T);
						}
					}
					else if ( (DeviceType & 0xF000) == 0x1000 )
					{
						// Top digit 1 selects Bravo. The second digit names the variant, 0 to 0xC
						// except 4; 0xD to 0xF add none.
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_SMP);
						deviceTypes.Add(EDeviceType.DT1_SMP_BRAVO);
						deviceTypes.Add(EDeviceType.DT3_CLASS_SIMON);
						deviceTypes.Add(EDeviceType.DT2_M_44);
						if( (DeviceType & 0xFF00) == 0x1000 )
						{
							deviceTypes.Add(EDeviceType.DT2_BRAVO_101S_0);
						}
						if( (DeviceType & 0xFF00) == 0x1100 )
						{
							deviceTypes.Add(EDeviceType.DT2_BRAVO_101S_1);
						}
						if( (DeviceType & 0xFF00) == 0x1B00 )
						{
							deviceTypes.Add(EDeviceType.DT2_BRAVO_101W_0);
						}
						if( (DeviceType & 0xFF00) == 0x1C00 )
						{
							deviceTypes.Add(EDeviceType.DT2_BRAVO_101W_1);
						}
						if( (DeviceType & 0xFF00) == 0x1200 )
						{
							deviceTypes.Add(EDeviceType.DT2_BRAVO_104W_0);
						}
						if( (DeviceType & 0xFF00) == 0x1300 )
						{
							deviceTypes.Add(EDeviceType.DT2_BRAVO_104W_1);
						}
						if( (DeviceType & 0xFF00) == 0x1500 )
						{
							deviceTypes.Add(EDeviceType.DT2_BRAVO_304);
						}
						if( (DeviceType & 0xFF00) == 0x1600 )
						{
							deviceTypes.Add(EDeviceType.DT2_BRAVO_332_0);
						}
						if( (DeviceType & 0xFF00) == 0x1700 )
						{
							deviceTypes.Add(EDeviceType.DT2_BRAVO_332_1);
						}
						if( (DeviceType & 0xFF00) == 0x1800 )
						{
							deviceTypes.Add(EDeviceType.DT2_BRAVO_332_2);
						}
						if( (DeviceType & 0xFF00) == 0x1900 )
						{
							deviceTypes.Add(EDeviceType.DT2_BRAVO_332_4);
						}
						if( (DeviceType & 0xFF00) == 0x1A00 )
						{
							deviceTypes.Add(EDeviceType.DT2_BRAVO_332_8);
						}
						// Bits 0 and 1 give DT2_BRAVO_PT100 for 1 and DT2_BRAVO_A for 3, with 2
						// adding nothing; bits 2 and 3 are standalone flags. Example: 0x150D adds
						// DT2_BRAVO_304, DT2_BRAVO_PT100, DT2_SMP_Wifi2 and DT2_BRAVO_D.
						if( (DeviceType & 0x03) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_BRAVO_PT100);
						}
						if( (DeviceType & 0x03) == 0x03 )
						{
							deviceTypes.Add(EDeviceType.DT2_BRAVO_A);
						}
						if( (DeviceType & 0x04) == 0x04 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_Wifi2);
						}
						if( (DeviceType & 0x08) == 0x08 )
						{
							deviceTypes.Add(EDeviceType.DT2_BRAVO_D);
						}
						// A third digit of 1 adds DT2_SMP_4852; other values of that digit add
						// nothing.
						if( (DeviceType & 0xF0) == 0x10 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_4852);
						}
					}
					break;
				case EPropsType.Novar:
					// The range 0x18xx to 0x1Bxx is tested before the general top-digit-1 branch
					// below, because those codes also have top digit 1 and would otherwise be
					// decoded there.
					if ( (DeviceType & 0xFF00) >= 0x1800 && (DeviceType & 0xFF00) <= 0x1B00 )
					{
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_SMP);
						if ( (DeviceType & 0xFF00) == 0x1800 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_2700);
						}
						if ( (DeviceType & 0xFF00) == 0x1900 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_2403);
						}
						if ( (DeviceType & 0xFF00) == 0x1A00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_2103);
						}
						if ( (DeviceType & 0xFF00) == 0x1B00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_2203);
						}
						// The low byte selects one of sixteen variants, 0 to 15. A low byte of
						// 0x10 or more matches no case and adds nothing.
						switch ( (DeviceType & 0xFF) )
						{
							case 0:
								deviceTypes.Add(EDeviceType.DT2_M_07);
								break;
							case 1:
								deviceTypes.Add(EDeviceType.DT2_M_09);
								break;
							case 2:
								deviceTypes.Add(EDeviceType.DT2_M_13);
								break;
							case 3:
								deviceTypes.Add(EDeviceType.DT2_M_16);
								break;
							case 4:
								deviceTypes.Add(EDeviceType.DT2_M_18);
								break;
							case 5:
								deviceTypes.Add(EDeviceType.DT2_M_7R9T);
								break;
							case 6:
								deviceTypes.Add(EDeviceType.DT2_M_9R9T);
								break;
							case 7:
								deviceTypes.Add(EDeviceType.DT2_M_07T);
								break;
							case 8:
								deviceTypes.Add(EDeviceType.DT2_M_09T);
								break;
							case 9:
								deviceTypes.Add(EDeviceType.DT2_M_16T);
								break;
							case 10:
								deviceTypes.Add(EDeviceType.DT2_M_18T);
								break;
							case 11:
								deviceTypes.Add(EDeviceType.DT2_M_R15);
								break;
							case 12:
								deviceTypes.Add(EDeviceType.DT2_M_R24);
								break;
							case 13:
								deviceTypes.Add(EDeviceType.DT2_M_T24);
								break;
							case 14:
								deviceTypes.Add(EDeviceType.DT2_M_T9R15);
								break;
							case 15:
								deviceTypes.Add(EDeviceType.DT2_M_T18R6);
								break;
						}

						// Only the DT2_M_2700 model reads the DEV digit, the output byte and the
						// second communication digit. The low-byte communication codes and the
						// modules below apply to all four models.
						if ( deviceTypes.Contains(EDeviceType.DT2_M_2700) )
						{
							if( (SubDeviceType4 & 0x00F) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_N1);
							}
							if( (SubDeviceType4 & 0x00F) == 3 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_H);
							}
							if( (SubDeviceType4 & 0x00F) == 4 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
							}
							// Output byte 0x40 adds DT2_M_OUT_T2 and 0x04 adds DT2_M_OUT_V; other
							// values add nothing.
							if( (SubDeviceType2 & 0x00FF) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_N1);
							}
							if( (SubDeviceType2 & 0x00FF) == 0x40 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_T2);
							}
							if( (SubDeviceType2 & 0x00FF) == 0x04 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_V);
							}
							if( (SubDeviceType1 & 0x0F00) == 0x0 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_NON);
							}
							if( (SubDeviceType1 & 0x0F00) == 0x0200 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_COM_LB);
							}
						}
						// These five communication bytes are read for every model in this range.
						if( (SubDeviceType1 & 0x00FF) == 0x0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_N);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x20 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_E);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x21 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_E4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x23 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_ET);
						}
						// This checks the flags added above: the 2403, 2103 and 2203 models get
						// DT8_G3, and the 2700 model does not.
						if ( System.Linq.Enumerable.Any(deviceTypes, x=>x == QUADETOR.Lib.EDeviceType.DT2_M_2403 || x == QUADETOR.Lib.EDeviceType.DT2_M_2103 || x == QUADETOR.Lib.EDeviceType.DT2_M_2203) )
						{
							deviceTypes.Add(EDeviceType.DT8_G3);
						}
						// Module digits 1 to 4 and 7 to 0xB; no module bytes are read in this
						// range.
						if( (SubDeviceType6 & 0x0F00) == 0x100 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIOS);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x200 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x300 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x400 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_STAN);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x700 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS1);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x800 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS2);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x900 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS3);
						}
						if( (SubDeviceType6 & 0x0F00) == 0xA00 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_BRAVOVEL_PAD);
						}
						if( (SubDeviceType6 & 0x0F00) == 0xB00 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ZALREFEN);
						}
					}
					else if ( (DeviceType & 0xF000) == 0x1000 )
					{
						// The remaining top-digit-1 codes add DT1_M_NOVAR and a series from the
						// second digit, 1 to 7. Second digits 0 and 0xC to 0xF add no series, and
						// 8 to 0xB never arrive here because the range branch above takes them.
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_SMP);
						deviceTypes.Add(EDeviceType.DT1_M_NOVAR);
						switch( (DeviceType & 0x0F00) >> 8)
						{
							case 1:
								deviceTypes.Add(EDeviceType.DT2_M_2600);
								break;
							case 2:
								deviceTypes.Add(EDeviceType.DT2_M_2500);
								break;
							case 3:
								deviceTypes.Add(EDeviceType.DT2_M_2400);
								break;
							case 4:
								deviceTypes.Add(EDeviceType.DT2_M_2300);
								break;
							case 5:
								deviceTypes.Add(EDeviceType.DT2_M_2200);
								break;
							case 6:
								deviceTypes.Add(EDeviceType.DT2_M_2100);
								break;
							case 7:
								deviceTypes.Add(EDeviceType.DT2_M_2000);
								break;
						}
						// The low byte uses the same sixteen-entry variant table as the range
						// branch above.
						switch( (DeviceType & 0xFF) )
						{
							case 0:
								deviceTypes.Add(EDeviceType.DT2_M_07);
								break;
							case 1:
								deviceTypes.Add(EDeviceType.DT2_M_09);
								break;
							case 2:
								deviceTypes.Add(EDeviceType.DT2_M_13);
								break;
							case 3:
								deviceTypes.Add(EDeviceType.DT2_M_16);
								break;
							case 4:
								deviceTypes.Add(EDeviceType.DT2_M_18);
								break;
							case 5:
								deviceTypes.Add(EDeviceType.DT2_M_7R9T);
								break;
							case 6:
								deviceTypes.Add(EDeviceType.DT2_M_9R9T);
								break;
							case 7:
								deviceTypes.Add(EDeviceType.DT2_M_07T);
								break;
							case 8:
								deviceTypes.Add(EDeviceType.DT2_M_09T);
								break;
							case 9:
								deviceTypes.Add(EDeviceType.DT2_M_16T);
								break;
							case 10:
								deviceTypes.Add(EDeviceType.DT2_M_18T);
								break;
							case 11:
								deviceTypes.Add(EDeviceType.DT2_M_R15);
								break;
							case 12:
								deviceTypes.Add(EDeviceType.DT2_M_R24);
								break;
							case 13:
								deviceTypes.Add(EDeviceType.DT2_M_T24);
								break;
							case 14:
								deviceTypes.Add(EDeviceType.DT2_M_T9R15);
								break;
							case 15:
								deviceTypes.Add(EDeviceType.DT2_M_T18R6);
								break;
						}
						// Bit 0x100 of SubDeviceType1 is read on its own and is independent of the
						// chain below.
						if ( (SubDeviceType1 & 0x100) == 0x100 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_D);
						}
						// Bit 0x1000 of SubDeviceType1 overrides the DEV digit: when set, only
						// DT2_M_H is added; when clear, this else-if chain adds exactly one flag,
						// with DT5_SMP_N1 for DEV values 6 to 15. Unlike the independent ifs
						// elsewhere, this chain always yields one flag.
						if ( (SubDeviceType1 & 0x1000) == 0x1000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_H);
						}
						else if( (SubDeviceType4 & 0x00F) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_N1);
						}
						else if( (SubDeviceType4 & 0x00F) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_U);
						}
						else if( (SubDeviceType4 & 0x00F) == 2 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_L);
						}
						else if( (SubDeviceType4 & 0x00F) == 3 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_H);
						}
						else if( (SubDeviceType4 & 0x00F) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
						}
						else if( (SubDeviceType4 & 0x00F) == 5 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_M);
						}
						else
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_N1);
						}
						// In bits 13 and 14, 0 adds DT5_SMP_N2, 0x2000 adds DT2_M_TL_T and both
						// bits set add DT2_M_TL_TL; 0x4000 alone adds nothing.
						if ( (SubDeviceType1 & 0x6000) == 0x0000 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_N2);
						}
						if ( (SubDeviceType1 & 0x6000) == 0x2000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_TL_T);
						}
						if ( (SubDeviceType1 & 0x6000) == 0x6000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_TL_TL);
						}
						// Bit 15 always adds one of DT5_SMP_N3 or DT2_M_U.
						if ( (SubDeviceType1 & 0x8000) == 0x0000 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_N3);
						}
						if ( (SubDeviceType1 & 0x8000) == 0x8000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_U);
						}
						// The low byte is read again as a communication code; the bits 8 and 12 to
						// 15 used above do not affect it.
						if( (SubDeviceType1 & 0x00FF) == 0x00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_N);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x11 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_44);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x13 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_4T);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x20 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_E);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x21 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_E4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x23 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_ET);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x100 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIOS);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x200 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x300 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x400 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_STAN);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x700 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS1);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x800 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS2);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x900 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS3);
						}
						if( (SubDeviceType6 & 0x0F00) == 0xB00 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ZALREFEN);
						}
					}
					else if ( (DeviceType & 0xF000) == 0x2000 )
					{
						// Top digit 2 adds only the family flags, plus DT2_M_KATKA12 for 0x21xx.
						// Other second digits add no model flag, but the option fields are still
						// read.
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_SMP);
						if ( (DeviceType & 0xFF00) == 0x2100 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_KATKA12);
						}
						// Only DEV values 4 and 5 are recognised.
						if( (SubDeviceType4 & 0x00F) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
						}
						if( (SubDeviceType4 & 0x00F) == 5 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_M);
						}
						// SubDeviceType1 holds four fields, one per digit. The low digit 1 or 2
						// adds DT2_M_1P or DT2_M_3P, and each of the next three digits takes 0 to
						// 4, 6 or 12 for the C, L and V flags. Example: 0x3220 adds DT2_M_2C,
						// DT2_M_2L and DT2_M_3V but no P flag.
						if( (SubDeviceType1 & 0x000F) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_1P);
						}
						if( (SubDeviceType1 & 0x000F) == 2 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_3P);
						}
						if( (SubDeviceType1 & 0x00F0) == 0x00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_0C);
						}
						if( (SubDeviceType1 & 0x00F0) == 0x10 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_1C);
						}
						if( (SubDeviceType1 & 0x00F0) == 0x20 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_2C);
						}
						if( (SubDeviceType1 & 0x00F0) == 0x30 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_3C);
						}
						if( (SubDeviceType1 & 0x00F0) == 0x40 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_4C);
						}
						if( (SubDeviceType1 & 0x00F0) == 0x60 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_6C);
						}
						if( (SubDeviceType1 & 0x00F0) == 0xC0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_12C);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_0L);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x100 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_1L);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x200 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_2L);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x300 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_3L);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x400 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_4L);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x600 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_6L);
						}
						if( (SubDeviceType1 & 0x0F00) == 0xC00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_12L);
						}
						if( (SubDeviceType1 & 0xF000) == 0x0000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_0V);
						}
						if( (SubDeviceType1 & 0xF000) == 0x1000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_1V);
						}
						if( (SubDeviceType1 & 0xF000) == 0x2000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_2V);
						}
						if( (SubDeviceType1 & 0xF000) == 0x3000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_3V);
						}
						if( (SubDeviceType1 & 0xF000) == 0x4000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_4V);
						}
						if( (SubDeviceType1 & 0xF000) == 0x6000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_6V);
						}
						if( (SubDeviceType1 & 0xF000) == 0xC000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_12V);
						}
						// The high byte of SubDeviceType2 must be exactly 0x01, so 0x01FF adds
						// DT2_M_12K while 0x11FF does not.
						if( (SubDeviceType2 & 0xFF00) == 0x100 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_12K);
						}
					}
					else
					{
						// All other Novar codes use the short protocol and are matched on the
						// whole 16-bit value. So 0x0014 adds DT2_N_1214, while 0x0114 matches no
						// case and keeps only the two family flags.
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_SHORT);
						deviceTypes.Add(EDeviceType.DT1_NOVAR);
						switch ( (DeviceType & 0xFFFF) )
						{
							case 2:
								deviceTypes.Add(EDeviceType.DT2_N_314);
								break;
							case 3:
								deviceTypes.Add(EDeviceType.DT2_N_206);
								break;
							case 4:
								deviceTypes.Add(EDeviceType.DT2_N_214);
								break;
							case 5:
								deviceTypes.Add(EDeviceType.DT2_N_106);
								break;
							case 6:
								deviceTypes.Add(EDeviceType.DT2_N_114);
								break;
							case 0x12:
								deviceTypes.Add(EDeviceType.DT2_N_1312);
								break;
							case 0x13:
								deviceTypes.Add(EDeviceType.DT2_N_1206);
								break;
							case 0x14:
								deviceTypes.Add(EDeviceType.DT2_N_1214);
								break;
							case 0x15:
								deviceTypes.Add(EDeviceType.DT2_N_1106);
								break;
							case 0x16:
								deviceTypes.Add(EDeviceType.DT2_N_1114);
								break;
							case 0x34:
								deviceTypes.Add(EDeviceType.DT2_N_1414);
								break;
						}
					}
					break;
				// EM always adds the long protocol and DT1_EMUI, then decodes by the low digit of
				// the device code: 3, 4, or any other value.
				case EPropsType.EM:
					deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
					deviceTypes.Add(EDeviceType.DT1_EMUI);
					// Low digit 3: a low byte of 0x13, 0x23 or 0x33 names the model. Other low
					// bytes ending in 3 keep the remaining flags without a model flag.
					if ( (DeviceType & 0xF) == 3 )
					{
						if ( (DeviceType & 0xFF) == 0x13 )
						{
							deviceTypes.Add(EDeviceType.DT2_EMU3G4);
						}
						if ( (DeviceType & 0xFF) == 0x23 )
						{
							deviceTypes.Add(EDeviceType.DT2_EMS3G4);
						}
						if ( (DeviceType & 0xFF) == 0x33 )
						{
							deviceTypes.Add(EDeviceType.DT2_EMA3G4);
						}
						// The values recognised here are DEV 4, range 0xC, communication bytes
						// 0x22 and 0x77, and module digits 2 and 3.
						if( (SubDeviceType4 & 0x00F) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
						}
						if( (SubDeviceType3 & 0x000F) == 0xC )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_400);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x22 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EE);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x77 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EEWU);
						}
						// DT8_G4 is added to every code with low digit 3 or 4.
						deviceTypes.Add(EDeviceType.DT8_G4);
						if( (SubDeviceType6 & 0x0F00) == 0x200 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x300 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
						}
					}
					else if ( (DeviceType & 0xF) == 4 )
					{
						// The model flag needs the whole low byte to be 0x04. A low byte of 0x14
						// keeps the remaining flags, including DT8_G4, but gets no DT2_EMIG4.
						if ( (DeviceType & 0xFF) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT2_EMIG4);
						}
						// Input types 1, 4, 5 and 0xA to 0xD are recognised, and module bytes
						// 0x0A, 0x0E and 0x15 add module flags.
						if( (SubDeviceType4 & 0x00F) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_X5A);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0400 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_100MA);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0500 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_333mV);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0A00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_5RCM);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0B00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_FLEX);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0C00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_HALL);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0D00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_SIXL);
						}
						deviceTypes.Add(EDeviceType.DT8_G4);
						if( (SubDeviceType6 & 0x0F00) == 0x200 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x300 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x0A )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_NGN);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x0E )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIGIONS);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x15 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP21);
						}
					}
					else
					{
						// Any other low digit: 1 and 2 name a model, bits 8 to 12 give an F code 1
						// to 4, and bits 13 to 15 give a CH code 1 to 3. Example: 0x4201 adds
						// DT2_EMU3, DT2_F2 and DT2_CH2.
						if ( (DeviceType & 0xF) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT2_EMU3);
						}
						if ( (DeviceType & 0xF) == 2 )
						{
							deviceTypes.Add(EDeviceType.DT2_EMI12);
						}
						// The mask 0x1F00 includes bit 12, so a code such as 0x1100 matches none
						// of the F tests.
						if ( (DeviceType & 0x1F00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT2_F1);
						}
						if ( (DeviceType & 0x1F00) == 0x0200 )
						{
							deviceTypes.Add(EDeviceType.DT2_F2);
						}
						if ( (DeviceType & 0x1F00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT2_F3);
						}
						if ( (DeviceType & 0x1F00) == 0x0400 )
						{
							deviceTypes.Add(EDeviceType.DT2_F4);
						}
						// When bits 13 to 15 hold 4 or more (0x8000 and above), no CH flag is
						// added.
						if ( (DeviceType & 0xE000) == 0x2000 )
						{
							deviceTypes.Add(EDeviceType.DT2_CH1);
						}
						if ( (DeviceType & 0xE000) == 0x4000 )
						{
							deviceTypes.Add(EDeviceType.DT2_CH2);
						}
						if ( (DeviceType & 0xE000) == 0x6000 )
						{
							deviceTypes.Add(EDeviceType.DT2_CH3);
						}
						// This layout reads DEV 4 and second digit 3 of SubDeviceType4, input
						// types 4, 5 and 0xA to 0xD, and the module fields below.
						if( (SubDeviceType4 & 0x00F) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x030 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_230);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0400 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_100MA);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0500 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_333mV);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0A00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_5RCM);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0B00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_FLEX);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0C00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_HALL);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0D00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_SIXL);
						}
						// Top digit 2 of SubDeviceType6 adds DT6_MOD_G3; that digit is read only
						// in this EM layout.
						if( (SubDeviceType6 & 0xF000) == 0x2000 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_G3);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x100 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIOS);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x200 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x300 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x400 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_STAN);
						}
						if( (SubDeviceType6 & 0x0F00) == 0xB00 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ZALREFEN);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x0A )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_NGN);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x0E )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIGIONS);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x0015 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP21);
						}
					}
					break;
				case EPropsType.SMC_Prinolor:
				// SMC_Prinolor and SMD share one decoder. They differ only in the model flag at the
				// 0x2000 branch.
				case EPropsType.SMD:
					// The 0xA1xx block keys its model on the top three digits, so only 0xA110 adds
					// DT1_SMCRTU7MH7. Its field tables follow the SM 0x9000 series, with the
					// differences noted below.
					if ( (DeviceType & 0xFF00) == 0xA100 )
					{
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_SMP);
						if ( (DeviceType & 0xFFF0) == 0xA110 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMCRTU7MH7);
						}
						// DEV digits 0 to 11, including 7, which the SM 0x9000 table leaves out.
						if( (SubDeviceType4 & 0x00F) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_N1);
						}
						if( (SubDeviceType4 & 0x00F) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_U);
						}
						if( (SubDeviceType4 & 0x00F) == 2 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_L);
						}
						if( (SubDeviceType4 & 0x00F) == 3 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_H);
						}
						if( (SubDeviceType4 & 0x00F) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
						}
						if( (SubDeviceType4 & 0x00F) == 5 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_M);
						}
						if( (SubDeviceType4 & 0x00F) == 6 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_SM);
						}
						if( (SubDeviceType4 & 0x00F) == 7 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_5);
						}
						if( (SubDeviceType4 & 0x00F) == 8 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_UC);
						}
						if( (SubDeviceType4 & 0x00F) == 9 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_SC);
						}
						if( (SubDeviceType4 & 0x00F) == 10 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_LC);
						}
						if( (SubDeviceType4 & 0x00F) == 11 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_HC);
						}
						// Second DEV digit 0 to 4, with 0 adding DT2_M_DEV_N2.
						if( (SubDeviceType4 & 0x0F0) == 0x000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_N2);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x010 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_400);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x020 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_100);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x030 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_230);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x040 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_325V3);
						}
						// Input types 0 to 5, 0xB and 0xE. The range table below is complete, so
						// it always adds one flag.
						if( (SubDeviceType3 & 0x0F00) == 0x0000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_N1);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_X5A);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0200 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_P);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_S);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0400 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_100MA);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0500 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_333mV);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0E00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_225mV);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0B00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_FLEX);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_N2);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0001 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_5);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0002 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_15);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0003 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_25);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0004 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_35);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0005 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_50);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0006 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_75);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0007 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_100);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0008 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_150);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0009 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_200);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000A )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_250);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000B )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_300);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000C )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_400);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000D )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_500);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000E )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_600);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000F )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_NON);
						}
						// Output byte codes 0x00 to 0x14, without 0x06 and 0x0F. Unlike the SM
						// 0x9000 table, 0x15 adds nothing here.
						if( (SubDeviceType2 & 0x00FF) == 0x00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_N1);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_RR);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x02 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_RI);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x03 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_II);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x04 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_V);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x05 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_W);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x07 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_RV);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x08 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_A);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x09 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AA);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x0A )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x0B )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_DT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x0C )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_VT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x0D )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_OIT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x0E )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AAOIT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x10 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AAV);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x11 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AAOI);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x12 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_AAVT);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x13 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_OI);
						}
						if( (SubDeviceType2 & 0x00FF) == 0x14 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_T);
						}
						// Communication bytes are as in the SM 0x9000 table, except that 0x26 adds
						// DT2_M_COM_C4 and 0x76 and 0x77 add nothing.
						if( (SubDeviceType1 & 0x00FF) == 0x00 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_N);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x01 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x11 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_44);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x13 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_4T);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x20 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_E);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x22 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EE);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x21 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_E4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x23 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_ET);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x24 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EM);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x04 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_NM);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x40 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_M);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x41 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_M4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x25 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM__LB);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x35 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBE);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x45 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LB4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x55 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EE4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x65 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBEE);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x75 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBEE4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x85 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBEEM);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x95 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LBE4);
						}
						if( (SubDeviceType1 & 0x00FF) == 0xA5 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_EEM);
						}
						if( (SubDeviceType1 & 0x00FF) == 0x26 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_C4);
						}
						// Second digit 0 to 4, with 4 adding the output flag DT2_M_OUT_FF.
						if( (SubDeviceType1 & 0x0F00) == 0x0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_NON);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_N1);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x0200 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_LB);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_COM_SD);
						}
						if( (SubDeviceType1 & 0x0F00) == 0x0400 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_FF);
						}
						// DT8_G3 is added to every 0xA1xx code with no condition.
						deviceTypes.Add(EDeviceType.DT8_G3);
						// Module digits 1 to 4 and 7 to 0xB.
						if( (SubDeviceType6 & 0x0F00) == 0x100 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIOS);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x200 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x300 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x400 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_STAN);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x700 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS1);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x800 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS2);
						}
						if( (SubDeviceType6 & 0x0F00) == 0x900 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS3);
						}
						if( (SubDeviceType6 & 0x0F00) == 0xA00 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_BRAVOVEL_PAD);
						}
						if( (SubDeviceType6 & 0x0F00) == 0xB00 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ZALREFEN);
						}
						// Module bytes as in the SM 0x9000 table, plus 0x06, which adds
						// DT6_MOD_VDIP.
						if( (SubDeviceType6 & 0x00FF) == 0x001 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_EON);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x002 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_CA);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x005 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_IEC104);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x006 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_VDIP);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x007 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_CAPRO);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x009 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HHH);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x00A )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_NGN);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x00B )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_WWN);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x00C )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_H2M);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x00E )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIGIONS);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x00F )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ABB_M4M);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x011 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIGIONS2);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x012 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_BWset1500A);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x013 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP19);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x014 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP20);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x015 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP21);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x016 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP22);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x018 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP24);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x019 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP25);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x01A )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP26);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x01B )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP27);
						}
						if( (SubDeviceType6 & 0x00FF) == 0x01C )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_SP28);
						}
					}
					// This is an independent if, and the 0x8000 test that follows is independent
					// too. A code such as 0xA1xx runs the block above and then also lands in the
					// final else, which adds a second DT4_CM_QUADETOR_LONG.
					if ( (DeviceType & 0xF000) == 0x9000 )
					{
						// This block reads almost nothing beyond the device code. A second digit
						// of 0 adds DT1_SMCRTU7M, and a low digit of 6 in SubDeviceType6 adds
						// DT6_MOD_VDIP whatever the rest of that word holds.
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_SMP);
						deviceTypes.Add(EDeviceType.DT1_SMC_F4);
						if ( (DeviceType & 0xFF00) == 0x9000 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMCRTU7M);
						}
						if ( (SubDeviceType6 & 0x0F) == 6 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_VDIP);
						}
					}
					// The else below catches everything except 0x8000. A 0x9000 code therefore
					// gets a second DT4_CM_QUADETOR_LONG flag from it, along with no class or
					// model flag.
					if ( (DeviceType & 0xF000) == 0x8000 )
					{
						// The second digit 1 to 9 names one of nine models; 0 and 0xA to 0xF add
						// no model flag.
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_SMP);
						deviceTypes.Add(EDeviceType.DT1_SMC_F4);
						if( (DeviceType & 0xFF00) == 0x8100 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMC118);
						}
						if( (DeviceType & 0xFF00) == 0x8200 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMD118);
						}
						if( (DeviceType & 0xFF00) == 0x8300 )
						{
							deviceTypes.Add(EDeviceType.DT1_PA118);
						}
						if( (DeviceType & 0xFF00) == 0x8400 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMC112);
						}
						if( (DeviceType & 0xFF00) == 0x8500 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMD112);
						}
						if( (DeviceType & 0xFF00) == 0x8600 )
						{
							deviceTypes.Add(EDeviceType.DT1_PA112);
						}
						if( (DeviceType & 0xFF00) == 0x8700 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMC114);
						}
						if( (DeviceType & 0xFF00) == 0x8800 )
						{
							deviceTypes.Add(EDeviceType.DT1_SMD114);
						}
						if( (DeviceType & 0xFF00) == 0x8900 )
						{
							deviceTypes.Add(EDeviceType.DT1_PA114);
						}
						// Top digit 1 of SubDeviceType2 adds DT2_SMC_D and is read apart from the
						// output digits below.
						if( (SubDeviceType2 & 0xF000) == 0x1000 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMC_D);
						}
						// DEV values 0, 1, 2 and 4 are recognised, and 3 adds nothing in this
						// series. The second DEV digit takes 0 to 3.
						if( (SubDeviceType4 & 0x00F) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_N1);
						}
						if( (SubDeviceType4 & 0x00F) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_U);
						}
						if( (SubDeviceType4 & 0x00F) == 2 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_L);
						}
						if( (SubDeviceType4 & 0x00F) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_N2);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x010 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_400);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x020 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_100);
						}
						if( (SubDeviceType4 & 0x0F0) == 0x030 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_230);
						}
						// Input types 0 to 6, followed by the complete range table.
						if( (SubDeviceType3 & 0x0F00) == 0x0000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_N1);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_X5A);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0200 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_P);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_S);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0400 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_100MA);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0500 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_333mV);
						}
						if( (SubDeviceType3 & 0x0F00) == 0x0600 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_4V);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_N2);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0001 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_5);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0002 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_15);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0003 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_25);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0004 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_35);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0005 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_50);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0006 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_75);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0007 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_100);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0008 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_150);
						}
						if( (SubDeviceType3 & 0x000F) == 0x0009 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_200);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000A )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_250);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000B )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_300);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000C )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_400);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000D )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_500);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000E )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_600);
						}
						if( (SubDeviceType3 & 0x000F) == 0x000F )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_NON);
						}
						// Top digit 1 of SubDeviceType3 adds DT2_M_IN_RCM. The two lower tables do
						// not read that digit, so it combines with any of them.
						if( (SubDeviceType3 & 0xF000) == 0x1000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_IN_RCM);
						}
						// SubDeviceType2 has three output slots, one per digit. For example,
						// 0x0121 adds DT2_M_OUT_R1, DT2_M_OUT_D2 and DT2_M_OUT_E3; zero in any
						// slot adds that slot's N flag.
						if( (SubDeviceType2 & 0x00F) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_N1);
						}
						if( (SubDeviceType2 & 0x00F) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_R1);
						}
						if( (SubDeviceType2 & 0x00F) == 2 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_I1);
						}
						if( (SubDeviceType2 & 0x0F0) == 0x000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_N2);
						}
						if( (SubDeviceType2 & 0x0F0) == 0x010 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_B2);
						}
						if( (SubDeviceType2 & 0x0F0) == 0x020 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_D2);
						}
						if( (SubDeviceType2 & 0x0F0) == 0x030 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_M2);
						}
						if( (SubDeviceType2 & 0xF00) == 0x0000 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_N3);
						}
						if( (SubDeviceType2 & 0xF00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_E3);
						}
						if( (SubDeviceType2 & 0xF00) == 0x0200 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_W3);
						}
						if( (SubDeviceType2 & 0xF00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_U3);
						}
						if( (SubDeviceType2 & 0xF00) == 0x0400 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_Z3);
						}
						// A low byte of exactly 0x01 adds DT6_MOD_DMK; the SM series add
						// DT6_MOD_EON for the same byte.
						if ( (SubDeviceType6 & 0x00FF) == 0x0001 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DMK);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIOS);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0200 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0400 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_STAN);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0B00 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ZALREFEN);
						}
					}
					else
					{
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						// Inside the else the top digit picks the table: 3, 5 and 6 share one, 4
						// has its own, 2 is the SMCD class and 1 the SMC class. Any other top
						// digit adds only the protocol flag here.
						if( (DeviceType & 0xF000) == 0x3000 || (DeviceType & 0xF000) == 0x5000 || (DeviceType & 0xF000) == 0x6000 )
						{
							deviceTypes.Add(EDeviceType.DT3_CLASS_SMC);
							deviceTypes.Add(EDeviceType.DT1_SMC144);
							// Top digit 3 adds three fixed flags, 5 adds DT2_SMC_133 and 6 adds
							// DT2_PA_133.
							if( (DeviceType & 0xF000) == 0x3000 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC_144);
								deviceTypes.Add(EDeviceType.DT2_M_44);
								deviceTypes.Add(EDeviceType.DT2_SMP_485);
							}
							if( (DeviceType & 0xF000) == 0x5000 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC_133);
							}
							if( (DeviceType & 0xF000) == 0x6000 )
							{
								deviceTypes.Add(EDeviceType.DT2_PA_133);
							}
							if( (SubDeviceType2 & 0xF000) == 0x1000 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC_D);
							}
							// A DEV digit of 0 adds no N flag here. Instead, bit 0 of the device
							// code picks DT2_SMP_U or DT2_SMP_L, so 0x3001 with SubDeviceType4 0
							// adds DT2_SMP_U.
							if( (SubDeviceType4 & 0x00F) == 0 )
							{
								if ( (DeviceType & 0x1) == 1 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMP_U);
								}
								else
								{
									deviceTypes.Add(EDeviceType.DT2_SMP_L);
								}
							}
							if( (SubDeviceType4 & 0x00F) == 1 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_U);
							}
							if( (SubDeviceType4 & 0x00F) == 2 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_L);
							}
							if( (SubDeviceType4 & 0x00F) == 4 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
							}
							// Only values 2 and 3 of the second DEV digit are read in this table.
							if( (SubDeviceType4 & 0x0F0) == 0x020 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_100);
							}
							if( (SubDeviceType4 & 0x0F0) == 0x030 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_230);
							}
							// SubDeviceType1 packs four fields: the second digit is the input type
							// 1 to 5, bits 4 and 5 choose P or S, the low digit is the range 1 to
							// 15, and a top digit of 1 adds DT5_SMC_RCM. Example: 0x1217 adds
							// DT5_SMC_100MA, DT5_SMC_P, DT5_SMC_100 and DT5_SMC_RCM.
							if( (SubDeviceType1 & 0xF00) == 0x100 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_20MA);
							}
							if( (SubDeviceType1 & 0xF00) == 0x200 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_100MA);
							}
							if( (SubDeviceType1 & 0xF00) == 0x300 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_FLEX);
							}
							if( (SubDeviceType1 & 0xF00) == 0x400 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_X5A);
							}
							if( (SubDeviceType1 & 0xF00) == 0x500 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_X1A);
							}
							// This one test reads SubDeviceType3: a second digit of 6 adds
							// DT2_M_IN_4V.
							if( (SubDeviceType3 & 0xF00) == 0x600 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_IN_4V);
							}
							if( (SubDeviceType1 & 0x30) == 0x10 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_P);
							}
							if( (SubDeviceType1 & 0x30) == 0x20 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_S);
							}
							if( (SubDeviceType1 & 0x0F) == 0x01 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_5);
							}
							if( (SubDeviceType1 & 0x0F) == 0x02 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_15);
							}
							if( (SubDeviceType1 & 0x0F) == 0x03 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_25);
							}
							if( (SubDeviceType1 & 0x0F) == 0x04 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_35);
							}
							if( (SubDeviceType1 & 0x0F) == 0x05 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_50);
							}
							if( (SubDeviceType1 & 0x0F) == 0x06 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_75);
							}
							if( (SubDeviceType1 & 0x0F) == 0x07 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_100);
							}
							if( (SubDeviceType1 & 0x0F) == 0x08 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_150);
							}
							if( (SubDeviceType1 & 0x0F) == 0x09 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_200);
							}
							if( (SubDeviceType1 & 0x0F) == 0x0A )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_250);
							}
							if( (SubDeviceType1 & 0x0F) == 0x0B )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_300);
							}
							if( (SubDeviceType1 & 0x0F) == 0x0C )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_400);
							}
							if( (SubDeviceType1 & 0x0F) == 0x0D )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_500);
							}
							if( (SubDeviceType1 & 0x0F) == 0x0E )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_600);
							}
							if( (SubDeviceType1 & 0x0F) == 0x0F )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_NON);
							}
							if( (SubDeviceType1 & 0xF000) == 0x1000 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_RCM);
							}
							// Top digit 5 skips the device-code output fields. For 3 and 6, bits 1
							// and 2 give DT2_SMP_N1, R or I, and the third digit gives N2, B, D, M
							// or C. Bit 0 stays with the U/L choice above, so 0x3013 reads R from
							// bits 1 and 2 and B from the third digit.
							if( (DeviceType & 0xF000) != 0x5000 )
							{
								if( (DeviceType & 0x06) == 0 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMP_N1);
								}
								if( (DeviceType & 0x06) == 2 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMP_R);
								}
								if( (DeviceType & 0x06) == 4 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMP_I);
								}
								if( (DeviceType & 0xF0) == 0x00 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMP_N2);
								}
								if( (DeviceType & 0xF0) == 0x10 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMP_B);
								}
								if( (DeviceType & 0xF0) == 0x20 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMP_D);
								}
								if( (DeviceType & 0xF0) == 0x30 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMP_M);
								}
								if( (DeviceType & 0xF0) == 0x40 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMP_C);
								}
							}
							// DT2_SMP_N3 needs bits 9 to 11 of the device code and the low digit
							// of SubDeviceType2 all to be zero. Bits 9 and 10 add DT2_SMP_ETH2 and
							// DT2_SMP_Wifi on their own, so both can be present.
							if ( (DeviceType & 0x0E00) == 0 && (SubDeviceType2 & 0x000F) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMP_N3);
							}
							if ( (DeviceType & 0x0200) == 0x0200 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMP_ETH2);
							}
							if ( (DeviceType & 0x0400) == 0x0400 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMP_Wifi);
							}
							// A low digit of 1 or 2 in SubDeviceType2 adds DT2_SMC_U or DT2_SMC_Z.
							// Any nonzero digit there also blocks DT2_SMP_N3 above.
							if( (SubDeviceType2 & 0x00F) == 1 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC_U);
							}
							if( (SubDeviceType2 & 0x00F) == 2 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC_Z);
							}
							// Module byte 0x01 adds DT6_MOD_DMK, and the module digit accepts 1 to
							// 5, 7 to 9 and 0xB.
							if ( (SubDeviceType6 & 0x00FF) == 0x0001 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_DMK);
							}
							if ( (SubDeviceType6 & 0x0F00) == 0x0100 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_DIOS);
							}
							if ( (SubDeviceType6 & 0x0F00) == 0x0200 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
							}
							if ( (SubDeviceType6 & 0x0F00) == 0x0300 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
							}
							if ( (SubDeviceType6 & 0x0F00) == 0x0400 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_STAN);
							}
							if ( (SubDeviceType6 & 0x0F00) == 0x0500 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_HALFW);
							}
							if ( (SubDeviceType6 & 0x0F00) == 0x0700 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS1);
							}
							if ( (SubDeviceType6 & 0x0F00) == 0x0800 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS2);
							}
							if ( (SubDeviceType6 & 0x0F00) == 0x0900 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_ALIAS3);
							}
							if ( (SubDeviceType6 & 0x0F00) == 0x0B00 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_ZALREFEN);
							}
						}
						else if ( (DeviceType & 0xF000) == 0x4000 )
						{
							// Top digit 4 adds DT2_PA_144 where top digit 3 adds DT2_SMC_144; the
							// other fixed flags are the same. This table omits the second DEV
							// digit, the SubDeviceType3 test, the RCM digit and module digits 5
							// and 7 to 9, and it reads the device-code output fields for every
							// code.
							deviceTypes.Add(EDeviceType.DT3_CLASS_SMC);
							deviceTypes.Add(EDeviceType.DT1_SMC144);
							deviceTypes.Add(EDeviceType.DT2_PA_144);
							deviceTypes.Add(EDeviceType.DT2_M_44);
							deviceTypes.Add(EDeviceType.DT2_SMP_485);

							if( (SubDeviceType2 & 0xF000) == 0x1000 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC_D);
							}
							if( (SubDeviceType4 & 0x00F) == 0 )
							{
								if ( (DeviceType & 0x1) == 1 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMP_U);
								}
								else
								{
									deviceTypes.Add(EDeviceType.DT2_SMP_L);
								}
							}
							if( (SubDeviceType4 & 0x00F) == 1 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_U);
							}
							if( (SubDeviceType4 & 0x00F) == 2 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_L);
							}
							if( (SubDeviceType4 & 0x00F) == 4 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
							}
							if ( (SubDeviceType1 & 0x0F00) == 0x100 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_20MA);
							}
							if ( (SubDeviceType1 & 0x0F00) == 0x200 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_100MA);
							}
							if ( (SubDeviceType1 & 0x0F00) == 0x300 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_FLEX);
							}
							if ( (SubDeviceType1 & 0x0F00) == 0x400 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_X5A);
							}
							if ( (SubDeviceType1 & 0x0F00) == 0x500 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_X1A);
							}
							if ( (SubDeviceType1 & 0x30) == 0x10 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_P);
							}
							if ( (SubDeviceType1 & 0x30) == 0x20 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_S);
							}
							if ( (SubDeviceType1 & 0x0F) == 0x01 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_5);
							}
							if ( (SubDeviceType1 & 0x0F) == 0x02 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_15);
							}
							if ( (SubDeviceType1 & 0x0F) == 0x03 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_25);
							}
							if ( (SubDeviceType1 & 0x0F) == 0x04 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_35);
							}
							if ( (SubDeviceType1 & 0x0F) == 0x05 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_50);
							}
							if ( (SubDeviceType1 & 0x0F) == 0x06 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_75);
							}
							if ( (SubDeviceType1 & 0x0F) == 0x07 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_100);
							}
							if ( (SubDeviceType1 & 0x0F) == 0x08 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_150);
							}
							if ( (SubDeviceType1 & 0x0F) == 0x09 )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_200);
							}
							if ( (SubDeviceType1 & 0x0F) == 0x0A )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_250);
							}
							if ( (SubDeviceType1 & 0x0F) == 0x0B )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_300);
							}
							if ( (SubDeviceType1 & 0x0F) == 0x0C )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_400);
							}
							if ( (SubDeviceType1 & 0x0F) == 0x0D )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_500);
							}
							if ( (SubDeviceType1 & 0x0F) == 0x0E )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_600);
							}
							if ( (SubDeviceType1 & 0x0F) == 0x0F )
							{
								deviceTypes.Add(EDeviceType.DT5_SMC_NON);
							}
							if ( (DeviceType & 0x06) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMP_N1);
							}
							if ( (DeviceType & 0x06) == 2 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMP_R);
							}
							if ( (DeviceType & 0x06) == 4 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMP_I);
							}
							if ( (DeviceType & 0xF0) == 0x00 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMP_N2);
							}
							if ( (DeviceType & 0xF0) == 0x10 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMP_B);
							}
							if ( (DeviceType & 0xF0) == 0x20 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMP_D);
							}
							if ( (DeviceType & 0xF0) == 0x30 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMP_M);
							}
							if ( (DeviceType & 0xF0) == 0x40 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMP_C);
							}
							// The same N3 rule as above applies: bits 9 to 11 and the low digit of
							// SubDeviceType2 must all be zero.
							if ( (DeviceType & 0x0E00) == 0 && (SubDeviceType2 & 0x000F) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMP_N3);
							}
							if ( (DeviceType & 0x0200) == 0x0200 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMP_ETH2);
							}
							if ( (DeviceType & 0x0400) == 0x0400 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMP_Wifi);
							}
							if ( (SubDeviceType2 & 0x000F) == 1 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC_U);
							}
							if ( (SubDeviceType2 & 0x000F) == 2 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC_Z);
							}
							if ( (SubDeviceType6 & 0x00FF) == 0x0001 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_DMK);
							}
							if ( (SubDeviceType6 & 0x0F00) == 0x0100 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_DIOS);
							}
							if ( (SubDeviceType6 & 0x0F00) == 0x0200 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
							}
							if ( (SubDeviceType6 & 0x0F00) == 0x0300 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
							}
							if ( (SubDeviceType6 & 0x0F00) == 0x0400 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_STAN);
							}
							if ( (SubDeviceType6 & 0x0F00) == 0x0B00 )
							{
								deviceTypes.Add(EDeviceType.DT6_MOD_ZALREFEN);
							}
						}
						else if ( (DeviceType & 0xF000) == 0x2000 )
						{
							// Top digit 2 reads the family back from _propsType to choose between
							// DT1_SMD and DT1_SMCA. No sub-word is read in this branch.
							deviceTypes.Add(EDeviceType.DT3_CLASS_SMCD);
							if (_propsType == EPropsType.SMD)
							{
								deviceTypes.Add(EDeviceType.DT1_SMD);
							}
							if (_propsType == EPropsType.SMC_Prinolor)
							{
								deviceTypes.Add(EDeviceType.DT1_SMCA);
							}
							// The device code carries the range in its low digit (1 to 14), bit 7
							// for DT2_SMC101_T, and the second digit 1 or 6 for communication. For
							// example, 0x2187 adds DT2_SMC101_100, DT2_SMC101_T and DT2_SMP_485.
							if( (DeviceType & 0x00F) == 1 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC101_05);
							}
							if( (DeviceType & 0x00F) == 2 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC101_15);
							}
							if( (DeviceType & 0x00F) == 3 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC101_25);
							}
							if( (DeviceType & 0x00F) == 4 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC101_35);
							}
							if( (DeviceType & 0x00F) == 5 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC101_50);
							}
							if( (DeviceType & 0x00F) == 6 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC101_75);
							}
							if( (DeviceType & 0x00F) == 7 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC101_100);
							}
							if( (DeviceType & 0x00F) == 8 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC101_150);
							}
							if( (DeviceType & 0x00F) == 9 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC101_200);
							}
							if( (DeviceType & 0x00F) == 0x0A )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC101_250);
							}
							if( (DeviceType & 0x00F) == 0x0B )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC101_300);
							}
							if( (DeviceType & 0x00F) == 0x0C )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC101_400);
							}
							if( (DeviceType & 0x00F) == 0x0D )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC101_500);
							}
							if( (DeviceType & 0x00F) == 0x0E )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC101_600);
							}
							if( (DeviceType & 0x080) == 0x080 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC101_T);
							}
							if( (DeviceType & 0xF00) == 0x100 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMP_485);
							}
							if( (DeviceType & 0xF00) == 0x600 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMP_232);
							}
						}
						else if ( (DeviceType & 0xF000) == 0x1000 )
						{
							// Top digit 1 adds DT3_CLASS_SMC and DT1_SMC. The exact code 0x1118
							// adds DT2_SMC_11_C and skips every option test.
							deviceTypes.Add(EDeviceType.DT3_CLASS_SMC);
							deviceTypes.Add(EDeviceType.DT1_SMC);
							if ( (DeviceType & 0xFFFF) == 0x1118 )
							{
								deviceTypes.Add(EDeviceType.DT2_SMC_11_C);
							}
							else
							{
								// The second digit 3 or 2 picks the model, the third digit 1 to 8
								// the range, and the low four bits are independent communication
								// flags. Example: 0x1235 adds DT2_SMC_11, DT2_SMC1133_25,
								// DT2_SMC1133_485 and DT2_SMC1133_WIFI.
								if ( (DeviceType & 0xFF00) == 0x1300 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMC_33);
								}
								if ( (DeviceType & 0xFF00) == 0x1200 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMC_11);
								}
								if ( (DeviceType & 0xF0) == 0x10 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMC1133_05);
								}
								if ( (DeviceType & 0xF0) == 0x20 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMC1133_15);
								}
								if ( (DeviceType & 0xF0) == 0x30 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMC1133_25);
								}
								if ( (DeviceType & 0xF0) == 0x40 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMC1133_35);
								}
								if ( (DeviceType & 0xF0) == 0x50 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMC1133_50);
								}
								if ( (DeviceType & 0xF0) == 0x60 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMC1133_75);
								}
								if ( (DeviceType & 0xF0) == 0x70 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMC1133_100);
								}
								if ( (DeviceType & 0xF0) == 0x80 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMC1133_150);
								}
								if ( (DeviceType & 0x01) == 0x01 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMC1133_485);
								}
								if ( (DeviceType & 0x02) == 0x02 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMC1133_ETH);
								}
								if ( (DeviceType & 0x04) == 0x04 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMC1133_WIFI);
								}
								if ( (DeviceType & 0x08) == 0x08 )
								{
									deviceTypes.Add(EDeviceType.DT2_SMC1133_232);
								}
								// SubDeviceType1 adds flags from its low digit (5, 3 or 0xA), its
								// second digit (2, 3 or 5) and its third digit (3); other values
								// add nothing.
								if ( (SubDeviceType1 & 0x0F) == 0x05 )
								{
									deviceTypes.Add(EDeviceType.DT5_SMC_RR);
								}
								if ( (SubDeviceType1 & 0x0F) == 0x03 )
								{
									deviceTypes.Add(EDeviceType.DT5_SMC_RI);
								}
								if ( (SubDeviceType1 & 0x0F) == 0x0A )
								{
									deviceTypes.Add(EDeviceType.DT5_SMC_II);
								}
								if ( (SubDeviceType1 & 0xF0) == 0x20 )
								{
									deviceTypes.Add(EDeviceType.DT5_SMC_AI);
								}
								if ( (SubDeviceType1 & 0xF0) == 0x30 )
								{
									deviceTypes.Add(EDeviceType.DT5_SMC_AOAI);
								}
								if ( (SubDeviceType1 & 0xF0) == 0x50 )
								{
									deviceTypes.Add(EDeviceType.DT5_SMC_AOTI);
								}
								if ( (SubDeviceType1 & 0xF00) == 0x300 )
								{
									deviceTypes.Add(EDeviceType.DT5_SMC_Di);
								}
							}
						}
					}
					break;
				case EPropsType.Modem:
					// The low digit picks the module: 1 for DT1_KM_GPRS and 2 for DT1_ES_MODULE.
					// Other values add nothing and end as DT1_None.
					if ( (DeviceType & 0xF) == 1 )
					{
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_KM_GPRS);
					}
					if ( (DeviceType & 0xF) == 2 )
					{
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_ES_MODULE);
						// A second digit of 2 adds DT2_ES_01_Novar; every other value, including
						// 1, adds DT2_ES_101_485_232Line.
						if ( (DeviceType & 0xF0) == 0x10 )
						{
							deviceTypes.Add(EDeviceType.DT2_ES_101_485_232Line);
						}
						else if ( (DeviceType & 0xF0) == 0x20 )
						{
							deviceTypes.Add(EDeviceType.DT2_ES_01_Novar);
						}
						else
						{
							deviceTypes.Add(EDeviceType.DT2_ES_101_485_232Line);
						}
					}
					break;
				case EPropsType.KWZ:
					// Only 0xB2xx is a QUADETOR-protocol device. Every other KWZ code is taken as
					// an external meter on the EL Modbus protocol.
					if ( (DeviceType & 0xFF00) == 0xB200 )
					{
						// 0xB2xx codes always add the long protocol and DT1_SMP; only 0xB21x adds
						// DT1_KWZ5.
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_SMP);
						if ( (DeviceType & 0xFFF0) == 0xB210 )
						{
							deviceTypes.Add(EDeviceType.DT1_KWZ5);
						}
						// SubDeviceType1 packs four enumerated digits (1 to 4, 1 to 3, 1 to 3 and
						// 1 to 4), and 0 in any of them adds nothing. Example: 0x2314 adds
						// DT2_KWZ_MERENI_4, DT2_KWZ_TRIDA_PRESNOSTI_20, DT2_KWZ_MERENI_PQ_C and
						// DT2_KWZ_KOMUNIKACE_P.
						if ( (SubDeviceType1 & 0x0F) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_MERENI_1);
						}
						if ( (SubDeviceType1 & 0x0F) == 2 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_MERENI_2);
						}
						if ( (SubDeviceType1 & 0x0F) == 3 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_MERENI_3);
						}
						if ( (SubDeviceType1 & 0x0F) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_MERENI_4);
						}
						if ( (SubDeviceType1 & 0xF0) == 0x10 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_TRIDA_PRESNOSTI_20);
						}
						if ( (SubDeviceType1 & 0xF0) == 0x20 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_TRIDA_PRESNOSTI_10);
						}
						if ( (SubDeviceType1 & 0xF0) == 0x30 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_TRIDA_PRESNOSTI_05);
						}
						if ( (SubDeviceType1 & 0xF00) == 0x100 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_MERENI_PQ_A);
						}
						if ( (SubDeviceType1 & 0xF00) == 0x200 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_MERENI_PQ_R);
						}
						if ( (SubDeviceType1 & 0xF00) == 0x300 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_MERENI_PQ_C);
						}
						if ( (SubDeviceType1 & 0xF000) == 0x1000 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_KOMUNIKACE_S);
						}
						if ( (SubDeviceType1 & 0xF000) == 0x2000 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_KOMUNIKACE_P);
						}
						if ( (SubDeviceType1 & 0xF000) == 0x3000 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_KOMUNIKACE_M);
						}
						if ( (SubDeviceType1 & 0xF000) == 0x4000 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_KOMUNIKACE_E);
						}
						// In SubDeviceType2 a zero digit does add a flag, unlike in
						// SubDeviceType1. Its low two digits each give one VSTUPU or VYSTUPU flag
						// for values 0 to 3.
						if ( (SubDeviceType2 & 0x0F) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_VSTUPU_0);
						}
						if ( (SubDeviceType2 & 0x0F) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_VSTUPU_1);
						}
						if ( (SubDeviceType2 & 0x0F) == 2 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_VSTUPU_2);
						}
						if ( (SubDeviceType2 & 0x0F) == 3 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_VSTUPU_3);
						}
						if ( (SubDeviceType2 & 0xF0) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_VYSTUPU_0);
						}
						if ( (SubDeviceType2 & 0xF0) == 0x10 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_VYSTUPU_1);
						}
						if ( (SubDeviceType2 & 0xF0) == 0x20 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_VYSTUPU_2);
						}
						if ( (SubDeviceType2 & 0xF0) == 0x30 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_VYSTUPU_3);
						}
						// A third digit of 1 in SubDeviceType2 adds DT2_KWZ_KMBa.
						if ( (SubDeviceType2 & 0xF00) == 0x100 )
						{
							deviceTypes.Add(EDeviceType.DT2_KWZ_KMBa);
						}
					}
					else
					{
						// These four flags are fixed; no bit of the device code or the sub-words
						// is read on this path.
						deviceTypes.Add(EDeviceType.DT4_CM_EL_MODBUS);
						deviceTypes.Add(EDeviceType.DT1_KWZ);
						deviceTypes.Add(EDeviceType.DT2_KWZ);
						deviceTypes.Add(EDeviceType.DT3_CLASS_JALTARO);
					}
					break;
				case EPropsType.ZPA:
					// ZPA reads neither the device code nor the sub-words and always yields these
					// four flags.
					deviceTypes.Add(EDeviceType.DT4_CM_EL_TEXT);
					deviceTypes.Add(EDeviceType.DT1_ZPA);
					deviceTypes.Add(EDeviceType.DT2_ZPA);
					deviceTypes.Add(EDeviceType.DT3_CLASS_JALTARO);
					break;
				case EPropsType.NZR:
					// NZR likewise adds four fixed flags, differing from ZPA only in the protocol
					// and model flags.
					deviceTypes.Add(EDeviceType.DT4_CM_EL_MBUS);
					deviceTypes.Add(EDeviceType.DT1_NZR);
					deviceTypes.Add(EDeviceType.DT2_NZR);
					deviceTypes.Add(EDeviceType.DT3_CLASS_JALTARO);
					break;
				case EPropsType.IOd:
					// Top digit 1 is decoded field by field on the long protocol. Any other IOd
					// code takes the fixed Modbus flags in the else.
					if ( (DeviceType & 0xF000) == 0x1000 )
					{
						deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_LONG);
						deviceTypes.Add(EDeviceType.DT1_MIO);
						// The mask 0x0FF0 takes the second and third digits, so only 0x101x adds
						// DT2_4410 and only 0x102x adds DT2_4000.
						if ( (DeviceType & 0x0FF0) == 0x0010 )
						{
							deviceTypes.Add(EDeviceType.DT2_4410);
						}
						if ( (DeviceType & 0x0FF0) == 0x0020 )
						{
							deviceTypes.Add(EDeviceType.DT2_4000);
						}

						// The D option comes from the top digit of SubDeviceType2, and the DEV
						// values are 0, 1, 2 and 4, as in the SMC 0x8000 series.
						if( (SubDeviceType2 & 0xF000) == 0x1000 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMC_D);
						}
						if( (SubDeviceType4 & 0x00F) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_N1);
						}
						if( (SubDeviceType4 & 0x00F) == 1 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_U);
						}
						if( (SubDeviceType4 & 0x00F) == 2 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_L);
						}
						if( (SubDeviceType4 & 0x00F) == 4 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_DEV_S);
						}
						// The second digit of SubDeviceType2 is output slot 2, with values 0, 2
						// and 4 to 6.
						if( (SubDeviceType2 & 0x0F0) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_N2);
						}
						if( (SubDeviceType2 & 0x0F0) == 0x20 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_D2);
						}
						if( (SubDeviceType2 & 0x0F0) == 0x40 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_DP);
						}
						if( (SubDeviceType2 & 0x0F0) == 0x50 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_DA);
						}
						if( (SubDeviceType2 & 0x0F0) == 0x60 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_DS);
						}
						// When the low digit of SubDeviceType1 is 3, DT5_SMC_RI replaces the whole
						// slot-1 table, so no DT2_M_OUT_N1 appears even if that slot is 0.
						if ( (SubDeviceType1 & 0x0F) == 0x03 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMC_RI);
						}
						else
						{
							if ( (SubDeviceType2 & 0x000F) == 0 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_N1);
							}
							if ( (SubDeviceType2 & 0x000F) == 1 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_R1);
							}
							if ( (SubDeviceType2 & 0x000F) == 0x02 )
							{
								deviceTypes.Add(EDeviceType.DT2_M_OUT_I1);
							}
						}
						// Bits 2 and 3 of the device code use the SMP output table; 0x04 adds
						// nothing.
						if( (DeviceType & 0xC) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT5_SMP_N2);
						}
						if( (DeviceType & 0xC) == 8 )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_A);
						}
						if( (DeviceType & 0xC) == 0xC )
						{
							deviceTypes.Add(EDeviceType.DT2_SMP_T);
						}
						// Third output slot: 0 adds DT2_M_OUT_N3 and 3 adds DT2_M_OUT_A3.
						if( (SubDeviceType2 & 0xF00) == 0 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_N3);
						}
						if( (SubDeviceType2 & 0xF00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT2_M_OUT_A3);
						}
						// The low digit of SubDeviceType6 is tested alone, so 0x0511 adds both
						// DT6_MOD_EON and DT6_MOD_HALFW.
						if ( (SubDeviceType6 & 0x000F) == 0x0001 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_EON);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0100 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_DIOS);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0200 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_UMD);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0300 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HELV);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0400 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_STAN);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0500 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_HALFW);
						}
						if ( (SubDeviceType6 & 0x0F00) == 0x0B00 )
						{
							deviceTypes.Add(EDeviceType.DT6_MOD_ZALREFEN);
						}
					}
					else
					{
						// These four flags are fixed, and no other bit of the device code or the
						// sub-words is read on this path.
						deviceTypes.Add(EDeviceType.DT4_CM_MODBUS);
						deviceTypes.Add(EDeviceType.DT1_IOd);
						deviceTypes.Add(EDeviceType.DT2_IOd);
						deviceTypes.Add(EDeviceType.DT3_CLASS_IOModules);
					}
					break;
				case EPropsType.Universal:
					// Universal and UniversalF4 give the same four fixed flags and read neither
					// the device code nor the sub-words.
					deviceTypes.Add(EDeviceType.DT4_CM_MODBUS);
					deviceTypes.Add(EDeviceType.DT1_UNIVERSAL);
					deviceTypes.Add(EDeviceType.DT2_Universal);
					deviceTypes.Add(EDeviceType.DT3_CLASS_Universal);
					break;
				case EPropsType.UniversalF4:
					deviceTypes.Add(EDeviceType.DT4_CM_MODBUS);
					deviceTypes.Add(EDeviceType.DT1_UNIVERSAL);
					deviceTypes.Add(EDeviceType.DT2_Universal);
					deviceTypes.Add(EDeviceType.DT3_CLASS_Universal);
					break;
				case EPropsType.RC:
					// RC adds the short protocol, DT1_NRC and DT3_CLASS_IOModules for any code; a
					// low byte of 129 or 130 also adds a model flag.
					deviceTypes.Add(EDeviceType.DT4_CM_QUADETOR_SHORT);
					deviceTypes.Add(EDeviceType.DT1_NRC);
					if ( (DeviceType & 0xFF) == 129 )
					{
						deviceTypes.Add(EDeviceType.DT2_NRC86_85);
					}
					if ( (DeviceType & 0xFF) == 130 )
					{
						deviceTypes.Add(EDeviceType.DT2_NRC86_07);
					}
					deviceTypes.Add(EDeviceType.DT3_CLASS_IOModules);
					break;
				case EPropsType.MBUS:
					// MBUS adds its protocol flag for any code, and DT2_MBUS_QUADETOR only when
					// the whole device code is 1; 0x0101 gets no model flag.
					deviceTypes.Add(EDeviceType.DT4_CM_EL_MBUS);
					if (DeviceType == 1)
					{
						deviceTypes.Add(EDeviceType.DT2_MBUS_QUADETOR);
					}
					break;
				case EPropsType.REST:
					// REST follows the same rule: the protocol flag always, and DT2_REST only for
					// a device code of exactly 1.
					deviceTypes.Add(EDeviceType.DT4_CM_REST);
					if ( DeviceType == 1 )
					{
						deviceTypes.Add(EDeviceType.DT2_REST);
					}
					break;
				case EPropsType.AFR:
					// AFR adds no protocol flag. Bits 6, 5 and 4 are three two-way choices, each
					// adding exactly one DT7 flag, and the low digit picks a variant. Example:
					// 0x0049 adds DT7_DT_AFR_S, DT7_DT_AFR_RTU, DT7_DT_AFR_EL and DT6_AFR_110V3.
					deviceTypes.Add(EDeviceType.DT6_AFR);
					deviceTypes.Add( (((DeviceType & 64)==0)?EDeviceType.DT7_DT_AFR_M:EDeviceType.DT7_DT_AFR_S ));
					deviceTypes.Add( (((DeviceType & 32)==0)?EDeviceType.DT7_DT_AFR_RTU:EDeviceType.DT7_DT_AFR_SL ));
					deviceTypes.Add( (((DeviceType & 16)==0)?EDeviceType.DT7_DT_AFR_EL:EDeviceType.DT7_DT_AFR_ERR ));
					// Low digits 2 to 7 and 11 to 15 add no DT6_AFR variant, but the three DT7
					// flags are still present.
					switch ( DeviceType & 0xF ) 
					{
						case 0:
							deviceTypes.Add(EDeviceType.DT6_AFR_100);
							break;
						case 1:
							deviceTypes.Add(EDeviceType.DT6_AFR_110);
							break;
						case 8:
							deviceTypes.Add(EDeviceType.DT6_AFR_100V3);
							break;
						case 9:
							deviceTypes.Add(EDeviceType.DT6_AFR_110V3);
							break;
						case 10:
							deviceTypes.Add(EDeviceType.DT6_AFR_120V3);
							break;
					}
					break;
				case EPropsType.Virtual:
					// Virtual adds only DT1_VIRTUAL and no protocol flag.
					deviceTypes.Add(EDeviceType.DT1_VIRTUAL);
					break;
				// These families are named but add nothing, so the fallback below turns them into
				// DT1_None.
				case EPropsType.Undefined:
				case EPropsType.Pegas:
				case EPropsType.Peggy:
				case EPropsType.PQT:
				case EPropsType.Sydam:
				case EPropsType.Hades:
					break;
			}
			// After any call that gets past the zero check, deviceTypes is never left empty. A
			// family, series or code that matched nothing, such as Modem with device code 0x0003,
			// ends with the single flag DT1_None.
			if ( deviceTypes.Count == 0 )
			{
				deviceTypes.Add(EDeviceType.DT1_None);
			}
		}
	}
}
