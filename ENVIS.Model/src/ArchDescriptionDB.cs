/*
 * Describes each archive a measuring device can hold: its number, the persistent class that stores
 * its records, a display name and an optional DevExpress XPO filter criteria. Static lookups pick
 * the class from the device identification and fall back to a shared table indexed by archive
 * number. Names come from parallel tables indexed the same way. The list builders choose the
 * archive numbers each device class supports and build one description per number, while
 * CreateArchiveDescription rejects numbers that resolve to no class. Equality and the continuity
 * check then work only on the number and the resolved class.
 */
using System;

using QUADETOR.Lib;
using EPropertiesType = QUADETOR.Lib.EPropsType;
using QUADETOR.Structures.SMP;

using Resources;

using DevExpress.Xpo;
using DevExpress.Data.Filtering;



namespace ENVIS.Model
{
	public class ArchDescriptionDB
	{
		/// <summary>
		/// Fallback table indexed by archive number, used when the device is unknown or no device
		/// rule decides. Indices 1 and 2 hold the same profile record class, so those two archives
		/// share storage and are told apart only by the criteria from
		/// GetAdditionalCriteriaByDevType. Entries from index 12 on are null, so those numbers
		/// resolve to no class. The table's length also bounds GetName and GetShortName.
		/// </summary>
		public static Type[] SMPArchiveType = {
								  typeof(SmpArchiveMainDB), 
								  typeof(SmpArchiveSMProfileRecDB), 
								  typeof(SmpArchiveSMProfileRecDB), 
								  typeof(SmpArchiveLogDB), 
								  typeof(SmpArchivePQMainDB),
								  typeof(SmpArchivePQEventDB), 
								  typeof(SmpArchiveJaltaroDB), 
								  typeof(SmpArchivePmaxDB),
								  typeof(SmpArchivePqOscilogramDB),
								  typeof(SmpArchivePqEventTrendArchiveDB),
								  typeof(SmpArchiveHDODB),
								  typeof(SmpArchiveRawDataDB),
								  null, //12
								  null, //MM
								  null,
								  null,
								  null,
								  null,
								  null,
								  null,
								  null,
								  null,
								  null,
								  null,
								  null,
								  null
		};
		
		/// <summary>
		/// Short labels indexed by archive number. GetShortName bounds its index by
		/// SMPArchiveType.Length, so this array must stay at least as long as that table; both hold
		/// 26 entries. The label "Trend" appears at two indices.
		/// </summary>
		public static string[] shortNames = {
								"Main", 
								"Sprof", 
								"Mprof", 
								"LOG", 
								"PQ-M",
								"VE", 
								"ELM", 
								"Pmax", 
								"OSC",
								"Trend",
								"HDO",
								"GO",
								"12",
								"MM",
								"Hist",
								"V-dip",
								"Elog",
								"Trend",
								"Avg",
								"MinMax",
								"20",
								"21",
								"22",
								"23",
								"H2M",
                                "LB"
		};

		public CIdentification devType;
		/// <summary>
		/// Null when no class matches the number; CreateArchiveDescription relies on that to reject
		/// the number.
		/// </summary>
		Type _archType;

		public byte ArchNum;
		public string Name;

		/// <summary>
		/// Extra filter used when reading records of an archive that shares its class with other
		/// archives. It is null when no narrowing is needed, and the private constructor never sets
		/// it.
		/// </summary>
		public CriteriaOperator criteria;

		/// <summary>
		/// Uses a fixed device identification, so the class comes from the device rules in
		/// GetArchiveType rather than from the fallback table alone.
		/// </summary>
		public ArchDescriptionDB( SmpArchiveTypes smpArchive )
			: this( (byte)smpArchive, new CIdentification( (ushort)48, (ushort)16384 ) )
		{ }

		public ArchDescriptionDB( byte archNum, CIdentification devType )
		{
			ArchNum = archNum;
			_archType = GetArchiveType( archNum, devType );
			Name = GetName( archNum );
			this.criteria = GetAdditionalCriteriaByDevType( ArchNum, devType );
			this.devType = devType;
		}

		public ArchDescriptionDB( byte archNum, SmpIdentifyDB ident )
		{
			devType = ident.Identifycation;
			ArchNum = archNum;
			// For the SMP3 property type the class is generated from the device's archive
			// definition, and only archive 0 can get one; every other number gets no class.
			if ( devType.propsType == EPropertiesType.SMP3 )
			{
				if ( ident.ArchiveDef != null && archNum == 0 )
					_archType = ident.ArchiveDef.CreateType( ident.Session );
				else
					_archType = null;
			}
			else
				_archType = GetArchiveType( archNum, ident );
			// The name depends only on the number, so it is set the same way whichever branch
			// chose the class.
			Name = GetName( archNum );
			this.criteria = GetAdditionalCriteriaByDevType( ArchNum, devType );
		}

        /// <summary>
        /// Called by GetArchiveList for SMP3 devices whose generated class has already been built.
        /// It fixes ArchNum to 0 and leaves criteria null.
        /// </summary>
        private ArchDescriptionDB( Type t, CIdentification devType )
        {
            this._archType = t;
            this.ArchNum = 0;
            this.Name = GetName( 0 );
            this.devType = devType;
        }

		public Type archType
		{
			get { return _archType; }
		}

		#region Functoins

		/// <summary>
		/// Resolves the class by checking device families in order, and the first family that
		/// matches decides. Most families return null for any number they don't support, so those
		/// numbers never reach the fallback table.
		/// </summary>
		public static Type GetArchiveType( byte archNum, CIdentification devType )
		{
			// With no identification the number alone decides, through the table.
			if ( devType == null )
			{
				//vse na tab
				if ( archNum >= SMPArchiveType.Length )
					return null;

				return SMPArchiveType[archNum];
			}
			//novie ARHIVI

			//HDO archive
			if ( archNum == (Byte)SmpArchiveTypes.HDO )
				return typeof( SmpArchiveHDODB );
			// HDO and RawData are tested before any device family, so every identified device
			// resolves them to the same two classes.
			if ( archNum == (Byte)SmpArchiveTypes.RawData )
				return typeof( SmpArchiveRawDataDB );

			//SMC
			if ( devType.isDeviceType( EDeviceType.SMC ) )
			{
				if ( archNum == 0 )
					return typeof( SMCActDataDB );
				return null;
			}

			//NRC
			if ( devType.isDeviceType( EDeviceType.NRC ) )
			{
				if ( archNum == 0 )
					return typeof( NRCstatusDB );
				return null;
			}

			if ( devType.isDeviceType( EDeviceType.PA4 ) )
			{
				if ( archNum == 0 )
					return typeof( PA33ArchivedActDataDB );
				return null;
			}

			// SMP and SMP130 support five archive numbers. Any other number returns null here
			// instead of falling through to the table.
			if ( devType.isDeviceType( new EDeviceType[] { EDeviceType.SMP, EDeviceType.SMP130 } ) )
			{
				switch ( (ushort)archNum )
				{
					case (ushort)SmpArchiveTypes.Main: return typeof( SmpArchiveMainDB );
					case (ushort)SmpArchiveTypes.Log: return typeof( SmpArchiveLogDB );
					case (ushort)SmpArchiveTypes.Sprof: return typeof( SmpArchiveSMProfileRecDB );
					case (ushort)SmpArchiveTypes.PQEvent: return typeof( SmpArchivePQEventDB );
					case (ushort)SmpArchiveTypes.Jaltaro: return typeof( SmpArchiveJaltaroDB );
					default: return null;
				}
			}


            if (devType.isDeviceType(  EDeviceType.BK3_4ECU ))
            {
                if (archNum== (ushort)SmpArchiveTypes.Jaltaro) 
					return typeof( SmpArchiveJaltaroDB );
				return null;
            }


			if ( devType.isDeviceType( EDeviceType.NOV ) )
			{
				if ( archNum == 0 )
					return typeof( NovStateDB );
				return null;
			}

			if ( devType.isDeviceType( new EDeviceType[] { EDeviceType.SMLmn_120_100 } ) )
			{
				if ( archNum == 0 )
					return typeof( SmlmnAllActDataDB );
				return null;
			}

			if ( devType.isDeviceType( new EDeviceType[] { EDeviceType.SMyz } ) )
			{
				// Numbers 0, 1 and 2 all map to one class, and GetAdditionalCriteriaByDevType
				// separates them by key.archType. Number 6 gets its own class.
				if ( archNum < 3 )
					return typeof( SmyzArchiveDataDB );
				if ( archNum == 6 )
					return typeof( SmyzJaltaroActDataDB );

				return null;
			}

			// FOS has no return null here, so any number other than 0 falls through to the table.
			// For example, 5 gives SmpArchivePQEventDB.
			if ( devType.isDeviceType( new EDeviceType[] { EDeviceType.FOS } ) )
			{
				if ( archNum == 0 )
					return typeof( SIMONArchiveMainDB );
			}

			//vse na tab
			if ( archNum >= SMPArchiveType.Length )
				return null;


			// For a device matching no family, archive 3 gives SmpArchiveLogDB and archive 12
			// gives null from a null entry. Numbers 26 and above are caught by the length check.
			return SMPArchiveType[archNum];
		}

		/// <summary>
		/// Numbers 200 and 201 get localized configuration and status names. Other numbers are
		/// bounded by SMPArchiveType.Length, not by the length of archiveNames, so archiveNames
		/// must cover that range.
		/// </summary>
		public static string GetName( byte archNum )
		{
			if ( archNum == 200 )
				return GlobalTR.Config;
			if ( archNum == 201 )
				return GlobalTR.Status;

			if ( archNum < SMPArchiveType.Length )
				return ( SmpArchiveBase.archiveNames[archNum] );
			return null;
		}

		public static string GetShortName( byte archNum )
		{
			if ( archNum == 200 )
				return GlobalTR.Config;
			if ( archNum == 201 )
				return GlobalTR.Status;

			if ( archNum < SMPArchiveType.Length )
				return ( shortNames[archNum] );
			return null;
		}

		/// <summary>
		/// Order matters. A missing identification goes to the table; a device with an archive
		/// definition gets a generated class for archive 0 only. A uni-archive device gets
		/// UniArchiveBase for every number, and only then do the device rules apply.
		/// </summary>
		public static Type GetArchiveType( byte archNum, SmpMeasNameDB measName )
		{
			if ( ( measName == null ) || ( measName.identifyDB == null )
				|| ( measName.identifyDB.Identifycation == null ) )
				return GetArchiveType( archNum, (CIdentification)null );

			if ( measName.identifyDB.ArchiveDef != null )
			{
				if ( archNum == 0 )
					return measName.identifyDB.ArchiveDef.CreateType( measName.Session );
				else
					return null;
			}
			else if ( measName.identifyDB.IsUniArch )
				return typeof( UniArchiveBase );

			return GetArchiveType( archNum, measName.identifyDB.Identifycation );
		}

		/// <summary>
		/// Same precedence as the measurement-name overload, starting from the identification
		/// record; the non-SMP3 constructor path uses it.
		/// </summary>
		public static Type GetArchiveType( byte archNum, SmpIdentifyDB ident )
		{
			if ( ( ident == null ) || ( ident.Identifycation == null ) )
				return GetArchiveType( archNum, (CIdentification)null );

			if ( ident.ArchiveDef != null )
			{
				if ( archNum == 0 )
					return ident.ArchiveDef.CreateType( ident.Session );
				else
					return null;
			}
			else if ( ident.IsUniArch )
				return typeof( UniArchiveBase );

			return GetArchiveType( archNum, ident.Identifycation );
		}

		/// <summary>
		/// Needed where several archive numbers share one class. SMP_PQ and FOS split the profile
		/// class by key.SxMProfile, and SMyz splits its shared class by key.archType for every
		/// number below Log. All other combinations get null, meaning no filter.
		/// </summary>
		public static CriteriaOperator GetAdditionalCriteriaByDevType( byte archNum, CIdentification deviceType )
		{
			if ( deviceType.isDeviceType( new EDeviceType[] { EDeviceType.SMP_PQ, EDeviceType.FOS } ) )
			{
				// Example: Sprof yields key.SxMProfile = true and Mprof yields key.SxMProfile =
				// false, so each archive reads only its own half of the shared records.
				if ( ( archNum == (Byte)SmpArchiveTypes.Sprof ) || ( archNum == (Byte)SmpArchiveTypes.Mprof ) )
					return new BinaryOperator( "key.SxMProfile", archNum == (Byte)SmpArchiveTypes.Sprof, BinaryOperatorType.Equal );
			}
			else if ( deviceType.isDeviceType( new EDeviceType[] { EDeviceType.SMyz } ) )
				if ( archNum < (Byte)SmpArchiveTypes.Log )
					return new BinaryOperator( "key.archType", archNum, BinaryOperatorType.Equal );
			return null;
		}
		#endregion

		#region Create New Arch Description

		#region GetArchiveList
		/// <summary>
		/// Works from the identification alone, without the uni-archive or archive-definition
		/// checks that GetArchiveList makes. The first matching branch decides the list.
		/// </summary>
		public static ArchDescriptionDB[] GetArchiveListByDeviceClass( CIdentification devType )
		{
			SmpArchiveTypes[] archs;

			if ( devType.isDeviceType( EDeviceType.SMC ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.ActData };
			}
			else if ( devType.isDeviceType( EDeviceType.NRC ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.ActData };
			}
			else if ( devType.isDeviceType( new EDeviceType[] { EDeviceType.SMP, EDeviceType.SMP130 } ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.Main, SmpArchiveTypes.Log, SmpArchiveTypes.PQEvent, SmpArchiveTypes.Jaltaro, SmpArchiveTypes.HDO, SmpArchiveTypes.RawData };
			}
			else if ( devType.isDeviceType( EDeviceType.PA4 ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.ActData };
			}
			else if ( devType.isDeviceType( new EDeviceType[] { EDeviceType.SMLmn_120_100, EDeviceType.NOV } ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.ActData };
			}
			else if ( devType.isDeviceType( EDeviceType.BK3_4ECU ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.Jaltaro };
			}
			else if ( devType.isDeviceType( new EDeviceType[] { EDeviceType.SMyz } ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.Main, SmpArchiveTypes.Sprof, SmpArchiveTypes.Mprof, SmpArchiveTypes.Jaltaro };
			}
            else if (devType.isDeviceType(new EDeviceType[] { EDeviceType.Nik7611 }))
            {
                archs = new SmpArchiveTypes[] { SmpArchiveTypes.Main, SmpArchiveTypes.Jaltaro, SmpArchiveTypes.Log };
            }

			else
			{
				// Unmatched device classes get the broad default list, which includes HDO and
				// RawData.
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.Main, SmpArchiveTypes.Sprof, SmpArchiveTypes.Mprof, SmpArchiveTypes.Log, SmpArchiveTypes.PQMain, SmpArchiveTypes.PQEvent, SmpArchiveTypes.Jaltaro, SmpArchiveTypes.Pmax, SmpArchiveTypes.PQOscilograms, SmpArchiveTypes.EventMLT, SmpArchiveTypes.HDO, SmpArchiveTypes.RawData };
			}
			if ( archs == null )
				return null;

			int archsCount = archs.Length;

			ArchDescriptionDB[] ad = new ArchDescriptionDB[archsCount];

			// A byte index is enough because the longest list here has twelve entries.
			for ( byte i = 0; i < archsCount; i++ )
				ad[i] = new ArchDescriptionDB( (Byte)archs[i], devType );

			return ad;

		}

		/// <summary>
		/// Builds the archive list for a stored device. The uni-archive check comes before the SMP3
		/// check and the device-class chain, so a uni-archive device always gets one of its two
		/// fixed lists.
		/// </summary>
		public static ArchDescriptionDB[] GetArchiveList( SmpIdentifyDB ident )
		{
			var deviceType = ident.Identifycation;
			SmpArchiveTypes[] archs;


			if ( ident.IsUniArch )
			{
				// SMP8single uni-archive devices expose only three archives; other uni-archive
				// devices get the full list.
				if ( ident.PropsTypeDB == EPropertiesType.SMP8single )
					archs = new SmpArchiveTypes[] { SmpArchiveTypes.Main, SmpArchiveTypes.Jaltaro, SmpArchiveTypes.PQMain };
				else
					archs = new SmpArchiveTypes[] { SmpArchiveTypes.Main, SmpArchiveTypes.Jaltaro, SmpArchiveTypes.Log, SmpArchiveTypes.PQEvent, SmpArchiveTypes.PQMain, SmpArchiveTypes.Histogram, SmpArchiveTypes.PQEventTrends, SmpArchiveTypes.RawData, SmpArchiveTypes.Sprof, SmpArchiveTypes.Mprof, SmpArchiveTypes.PQEventVoltageDips, SmpArchiveTypes.PQEventLogs, SmpArchiveTypes.PQEventMinMax };

                int uniCount = archs.Length;

                ArchDescriptionDB[] uniAd = new ArchDescriptionDB[uniCount];

                for ( byte i = 0; i < uniCount; i++ )
                    uniAd[i] = new ArchDescriptionDB( (Byte)archs[i], ident );

                return uniAd;
			}

			// An SMP3 device gets at most one description, for archive 0, taken from its generated
			// class. Without a definition, or when generation returns null, the result is an empty
			// array rather than null.
			if ( deviceType.propsType == EPropertiesType.SMP3 )
			{
				if ( ident.ArchiveDef != null )
				{
					var t = ident.ArchiveDef.CreateType( ident.Session );
					if ( t != null )
						return new ArchDescriptionDB[] { new ArchDescriptionDB( t, ident.Identifycation ) };
					else
						return new ArchDescriptionDB[] { };
				}
				else
					return new ArchDescriptionDB[] { };
			}

			// The first matching branch wins, so SMP40IO is tested before the broader SMP group
			// and keeps its two-archive list.
			if ( deviceType.isDeviceType( EDeviceType.SMC ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.ActData };
			}
			else if ( deviceType.isDeviceType( EDeviceType.NRC ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.ActData };
			}
			else if ( deviceType.isDeviceType( EDeviceType.SMP40IO ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.Main, SmpArchiveTypes.Jaltaro };
			}
			else if ( deviceType.isDeviceType( new EDeviceType[] { EDeviceType.SMP, EDeviceType.SMP3, EDeviceType.SMP130 } ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.Main, SmpArchiveTypes.Log, SmpArchiveTypes.PQEvent, SmpArchiveTypes.Jaltaro };
			}
			else if ( deviceType.isDeviceType( EDeviceType.PA4 ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.ActData };
			}
			else if ( deviceType.isDeviceType( new EDeviceType[] { EDeviceType.SMLmn_120_100, EDeviceType.NOV } ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.ActData };
			}
			else if ( deviceType.isDeviceType( EDeviceType.BK3_4ECU ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.Jaltaro };
			}
			else if ( deviceType.isDeviceType( new EDeviceType[] { EDeviceType.SMyz } ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.Main, SmpArchiveTypes.Sprof, SmpArchiveTypes.Mprof, SmpArchiveTypes.Jaltaro };
			}
			else if ( deviceType.isDeviceType( new EDeviceType[] { EDeviceType.Nik7611 } ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.Main, SmpArchiveTypes.Jaltaro, SmpArchiveTypes.Log };
			}
			else if ( deviceType.isDeviceType( new EDeviceType[] { EDeviceType.SMP_RAM } ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.Main, SmpArchiveTypes.Log, SmpArchiveTypes.PQEvent, SmpArchiveTypes.Jaltaro };
			}
			else if ( deviceType.isDeviceType( new EDeviceType[] { EDeviceType.FOS } ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.Main, SmpArchiveTypes.Log, SmpArchiveTypes.PQMain, SmpArchiveTypes.PQEvent, SmpArchiveTypes.Jaltaro, SmpArchiveTypes.PQOscilograms, SmpArchiveTypes.EventMLT };
			}
			else if ( deviceType.isDeviceType( new EDeviceType[] { EDeviceType.SMP_RAM_PQ, EDeviceType.SMP_Adapter_RS485 } ) )
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.Main, SmpArchiveTypes.Sprof, SmpArchiveTypes.Mprof, SmpArchiveTypes.Log, SmpArchiveTypes.PQMain, SmpArchiveTypes.PQEvent, SmpArchiveTypes.Jaltaro, SmpArchiveTypes.Pmax, SmpArchiveTypes.PQOscilograms, SmpArchiveTypes.EventMLT };
			}
			else
			{
				archs = new SmpArchiveTypes[] { SmpArchiveTypes.Main, SmpArchiveTypes.Sprof, SmpArchiveTypes.Mprof, SmpArchiveTypes.Log, SmpArchiveTypes.Jaltaro, SmpArchiveTypes.Pmax };
			}

			// The two appends are independent: a device matching both AUU4500 and AUU4510 gets HDO
			// and RawData added after its base list.
			if ( deviceType.isDeviceType( EDeviceType.AUU4500 ) )
			{
				Array.Resize( ref archs, archs.Length + 1 );
				archs[archs.Length - 1] = SmpArchiveTypes.HDO;
			}

			if ( deviceType.isDeviceType( EDeviceType.AUU4510 ) )
			{
				Array.Resize( ref archs, archs.Length + 1 );
				archs[archs.Length - 1] = SmpArchiveTypes.RawData;
			}

			int archsCount = archs.Length;

			ArchDescriptionDB[] ad = new ArchDescriptionDB[archsCount];

			// Entries whose number resolves to no class are kept here, unlike
			// CreateArchiveDescription, so callers may see a null archType.
			for ( byte i = 0; i < archsCount; i++ )
				ad[i] = new ArchDescriptionDB( (Byte)archs[i], ident );

			return ad;
		}
		#endregion

		#region Create Instance
		/// <summary>
		/// Returns null instead of a description when the device has no class for that number.
		/// </summary>
		public static ArchDescriptionDB CreateArchiveDescription( byte archNum, CIdentification devType )
		{
			ArchDescriptionDB ad = new ArchDescriptionDB( archNum, devType );

			if ( ad.archType == null )
				return null;

			return ad;
		}
		#endregion
		#endregion

		/// <summary>
		/// Same rule as the identification overload, but the class is resolved through the stored
		/// device record.
		/// </summary>
		public static ArchDescriptionDB CreateArchiveDescription( byte archNum, SmpIdentifyDB ident )
		{
			ArchDescriptionDB ad = new ArchDescriptionDB( archNum, ident );

			if ( ad.archType == null )
				return null;

			return ad;
		}

		/// <summary>
		/// Two descriptions are equal when number and class match. Name, criteria and device
		/// identification are ignored.
		/// </summary>
		public override bool Equals( object obj )
		{
			if ( obj is ArchDescriptionDB )
			{
				var x = obj as ArchDescriptionDB;
				if ( x.ArchNum == this.ArchNum && x.archType == this.archType )
					return true;
			}
			return false;
		}

		public override string ToString()
		{
			return this.Name;
		}

		/// <summary>
		/// Reports whether the archive's records form a continuous series (true) or discrete
		/// entries (false), decided by number. Any number not matched falls to false.
		/// </summary>
		public bool isContinuous()
		{
			switch ( (ushort)this.ArchNum )
			{
				case (ushort)SmpArchiveTypes.Main:
					return true;

				case (ushort)SmpArchiveTypes.Sprof:
					return true;

				case (ushort)SmpArchiveTypes.Mprof:
					return true;

				case (ushort)SmpArchiveTypes.Log:
					return false;

				case (ushort)SmpArchiveTypes.PQMain:
					return true;

				case (ushort)SmpArchiveTypes.PQEvent:
					return false;

				case (ushort)SmpArchiveTypes.Jaltaro:
					return true;

				case (ushort)SmpArchiveTypes.Pmax:
					return false;

				case (ushort)SmpArchiveTypes.PQOscilograms:
					return false;

				case (ushort)SmpArchiveTypes.EventMLT:
					return false;

				case (ushort)SmpArchiveTypes.HDO:
					return false;
				case (ushort)SmpArchiveTypes.RawData:
					// RawData counts as continuous only when its class derives from
					// UniArchiveBase. With no class, IsAssignableFrom returns false.
					if ( typeof( UniArchiveBase ).IsAssignableFrom( this._archType ) )
						return true;
					else return false;
				case (ushort)SmpArchiveTypes.MinMax:
					return true;
				case (ushort)SmpArchiveTypes.Histogram:
					return true;
				case (ushort)SmpArchiveTypes.PQEventVoltageDips:
					return true;
				case (ushort)SmpArchiveTypes.PQEventLogs:
					return false;
				case (ushort)SmpArchiveTypes.PQEventTrends:
					return true;



				default: return false;
			}
		}
	
}
}
