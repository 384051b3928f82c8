/*
 * Aggregates archive rows over time intervals. Create chooses an aggregator subclass by interval
 * length. GetAgrProps and the AddAgrProp helpers turn requested property names into the list of
 * stored "_C" column names, and CreateCopyRowType builds a row type holding just those columns.
 * The nested AgrProp family keeps one accumulator per field: AgrProp.GetAgrProps picks each
 * field's accumulator from its unit, group, subgroup, name and data type, and fields that match no
 * rule get none. Each accumulator is fed rows through AddVal, writes its result into a target row
 * and clears itself in Set, and can be copied mid-interval with Clone.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using DevExpress.Xpo;

using ENVIS;
using DA_Classes;
using QUADETOR.Types;
using QUADETOR.Structures;
using System.Data.SqlTypes;
using QUADETOR.DataAccess;

namespace ENVIS.Model
{
	public abstract class UniAgregate
	{
		public abstract UniArchiveBase Add( UniArchiveBase row );
		public abstract UniArchiveBase GetLast();

		#region Init
		/// <summary>
		/// Returns null when the interval is zero or the record is not a uni archive. Otherwise an
		/// interval of 10000 or more gets UniAgregateInterval and a smaller one gets
		/// UniAgregatePeriods. Only the interval variant receives roundTime and arch, and only the
		/// periods variant receives syncTick. An average of exactly 1 becomes true; any other value
		/// becomes false.
		/// </summary>
		public static UniAgregate Create( SmpMeasNameDB rec, uint interval, bool roundTime, bool syncTick, int average, List<string> props = null, byte arch = 0, EEnergyAggType EType = 0 )
		{
			if( interval == 0 || !rec.identifyDB.IsUniArch )
				return null;
			if( interval >= 10000 )
				return new UniAgregateInterval( interval, roundTime, average == 1, props, arch, EType );
			return new UniAgregatePeriods( interval, syncTick, average == 1, props, EType );
		}

		/// <summary>
		/// Maps requested property names to the "_C" column names of the row's description. A null
		/// list returns null rather than an empty list. The row's property descriptions are copied
		/// and sorted so that BinarySearch can be used without reordering the description itself.
		/// </summary>
		private protected static List<string> GetAgrProps( UniArchiveBase row, List<string> props )
		{
			if( props == null )
				return null;
			List<string> ret = new List<string>();
			List<PropDesc> row_props = new List<PropDesc>( row.uad.tbd.Props );
			row_props.Sort( PropDesc.PropComparer );
			int ind;
			foreach( string s in props ) {
				//имя _C должно было быть удалено существующим HasProperty
				string propName = s.EndsWith( "_C" ) ? s.Remove( s.Length - 2 ) : s;
				// The search key is a bare PropDesc carrying only the name, because PropComparer
				// is used for both the sort and the search.
				ind = row_props.BinarySearch( new PropDesc { PropName = propName }, PropDesc.PropComparer );
				if( ind < 0 ) {
					//из-за HasProperty только  обрезка номера
					int num = QUADETORConvert.GetNumAtEnd( propName, out string sBase );
					if( num >= 0 ) {
						// A miss returns the bitwise complement of the insertion point, so ~ind -
						// 1 is the entry sorted just before the searched name. That entry is the
						// only candidate compared with the base name left after cutting off the
						// trailing number. If it does not match, the name is silently dropped.
						ind = ~ind - 1;
						if( ind >= 0 && sBase == row_props[ind].PropName )
							AddAgrProp( row_props[ind], num, ret );
					}
				}
				else
					AddAgrProp( row_props[ind], ret );
			}
			// Several requested names can expand to the same column, for example through shared
			// used properties of virtual descriptions, so duplicates are removed while first-seen
			// order is kept.
			ret = ret.Distinct().ToList();
			return ret;
		}

		/// <summary>
		/// Adds the column for array element number ind of p. A plain property without ArrayIndexes
		/// yields its single column regardless of ind. An array property yields name+ind+"_C" only
		/// when ind is one of its element numbers; for example, ind 3 with ArrayIndexes {1,3,5}
		/// gives "P3_C" for property P. A virtual property expands into its used properties,
		/// carrying ind down to them.
		/// </summary>
		private static void AddAgrProp( PropDesc p, int ind, List<string> ret )
		{
			if( p is UniPropDesc p1 ) {
				int[] arrayIndexes = p1.ArrayIndexes;
				if( arrayIndexes == null )
					ret.Add( p.PropName + "_C" );
				else if( Array.Exists( arrayIndexes, x => x == ind ) )
					ret.Add( p.PropName + ind + "_C" );
			}
			else if( p is VirtualPropDesc p2 ) {
				int[] arrayIndexes = p2.ArrayIndexes;
				if( arrayIndexes == null ) {
					// A virtual property that is not an array contributes every used property in
					// full, and the element number is not passed down.
					foreach( PropDesc sp in p2.UsedProps )
						AddAgrProp( sp, ret );
				}
				else if( Array.Exists( arrayIndexes, x => x == ind ) ) {
					int[] usedPropsInds = p2.UsedPropsInds;
					PropDesc[] usedProps = p2.UsedProps;
					// Without UsedPropsInds, each used property is asked for the same element
					// number.
					if( usedPropsInds == null ) {
						foreach( PropDesc pp in usedProps )
							AddAgrProp( pp, ind, ret );
					}
					else {
						// When UsedPropsInds is present, a non-negative entry names a position in
						// that used property's ArrayIndexes (resolved by AddAgrPropI), and a
						// negative entry means the requested element number applies unchanged.
						int n = usedProps.Length;
						for( int i = 0; i < n; i++ ) {
							var pp = usedProps[i];
							int irp = usedPropsInds[i];
							if( irp >= 0 )
								AddAgrPropI( pp, irp, ret );
							else
								AddAgrProp( pp, ind, ret );
						}
					}
				}
			}
		}

		/// <summary>
		/// Here ind is a position in ArrayIndexes, not an element number. For example, ArrayIndexes
		/// {1,3,5} with ind 1 gives element 3, so the column is P3_C. A position beyond the array
		/// adds nothing. For a virtual property, the resolved element number is passed to each used
		/// property.
		/// </summary>
		private static void AddAgrPropI( PropDesc p, int ind, List<string> ret )
		{
			if( p is UniPropDesc p1 ) {
				int[] arrayIndexes = p1.ArrayIndexes;
				if( arrayIndexes != null && arrayIndexes.Length > ind )
					ret.Add( p.PropName + arrayIndexes[ind] + "_C" );
			}
			else if( p is VirtualPropDesc p2 ) {
				int[] arrayIndexes = p2.ArrayIndexes;
				if( arrayIndexes != null && arrayIndexes.Length > ind )
					foreach( PropDesc sp in p2.UsedProps )
						AddAgrProp( sp, arrayIndexes[ind], ret );
			}
		}

		/// <summary>
		/// Adds all columns for a whole property. A plain property adds its single "_C" name, and a
		/// virtual one expands recursively through its used properties.
		/// </summary>
		private static void AddAgrProp( PropDesc p, List<string> ret )
		{
			if( p is UniPropDesc )
				ret.Add( p.PropName + "_C" );
			else if( p is VirtualPropDesc p2 ) {
				int[] usedPropsInds = p2.UsedPropsInds;
				if( usedPropsInds == null ) {
					foreach( PropDesc pp in p2.UsedProps )
						AddAgrProp( pp, ret );
				}
				else {
					// The loop runs over UsedPropsInds.Length and indexes UsedProps with the same
					// i, so the two arrays are read position by position.
					PropDesc[] usedProps = p2.UsedProps;
					int n = usedPropsInds.Length;
					for( int i = 0; i < n; i++ ) {
						var pp = usedProps[i];
						int ind = usedPropsInds[i];
						if( ind >= 0 )
							AddAgrPropI( pp, ind, ret );
						else
							AddAgrProp( pp, ret );
					}
				}
			}
		}

		/// <summary>
		/// Builds a row type holding copies of the selected properties of t, or of all properties
		/// when props is null. Names that GetByName2 cannot resolve are skipped. Each resulting
		/// property is described with the name minus any "_C" suffix and with the quantity
		/// attribute's user name, unit, group, subgroup and data type. CheckProps runs before Get
		/// produces the type.
		/// </summary>
		public static Type CreateCopyRowType( Type t, List<string> props )
		{
			List<PropertyDescEx> pr;
			if( props == null )
				pr = PropertyDescEx.GetProperties( t, null );
			else {
				pr = new List<PropertyDescEx>();
				PropertyDescEx p;
				foreach( string s in props ) {
					p = PropertyDescEx.GetByName2( s, t );
					if( p != null )
						pr.Add( p );
				}
			}
			//remove TimeLocal
			pr.RemoveAll( x => x.GetName() == "TimeLocal" );

			var typeDescription = new UniTypeDescription();
			List<PropDesc> f = typeDescription.Props;
			foreach( PropertyDescEx p in pr ) {
				QuantityDescriptAttribute q = p.QuantityAtribute;
				string name = p.GetName();
				if( name.EndsWith( "_C" ) )
					name = name.Remove( name.Length - 2 );
				f.Add( new UniPropDesc( p.GetReturnType(), name, q.userName, q.unit, q.group, q.subgroup, 1, q.DataType ) );
			}
			typeDescription.CheckProps();
			return typeDescription.Get();
		}
		#endregion

		/// <summary>
		/// Base of the per-field accumulators. AddVal folds in one source row, Set writes the
		/// accumulated result into a row and normally clears the state for the next interval, and
		/// Reset clears without writing. Clone copies the accessor delegates and whichever
		/// accumulated fields each subclass's Clone assigns.
		/// </summary>
		protected abstract class AgrProp
		{
			public abstract AgrProp Clone();
			public abstract void Reset();               //сброс значения
			public abstract void AddVal( UniArchiveBase row );   //учитывает значение
			public abstract void Set( UniArchiveBase row );             //записывает значение

			#region Init
			/// <summary>
			/// Sorts the caller's list in place and may set FieldQuant.field to null on angle
			/// fields and their magnitude fields, so the list and its items are changed by this
			/// call. Fields that match no rule below receive no accumulator and are therefore not
			/// written by Set.
			/// </summary>
			public static AgrProp[] GetAgrProps( List<FieldQuant> fields, bool SquareRoot, long interval, QUADETOR.Types.EEnergyAggType EType = 0 )
			{
				// This flag stays false here, so RCS fields are sent to MaxFloatProp only when
				// their subgroup is "max".
				bool IEC_SC61000 = false;   // === true -new algorithm RCS (COMTRADE server)  max ===//
				var ret = new List<AgrProp>();
				var c = new FieldQuant.ComparerByName();
				fields.Sort( c );
				QuantityDescriptAttribute prop;
				foreach( FieldQuant f in fields ) {
					prop = f.atribProp;
					if( prop.unit == "°" ) {  //не учитываются угловые переменные
						// Finds the magnitude field that has the angle field's name minus the "φ"
						// character. When it exists, both fields get one AvgVectorFloat and their
						// field references are cleared so the second loop skips them. An angle
						// field without a matching magnitude field keeps its reference but is
						// still skipped later by the unit check.
						int ind = fields.BinarySearch( new FieldQuant { Name = f.Name.Replace( "φ", "" ) }, c );
						if( ind >= 0 ) {
							FieldQuant f2 = fields[ind];
							ret.Add( new AvgVectorFloat( f2, f ) );//усреднение длины вектора и его угла
							f.field = null;
							f2.field = null;
						}
					}
				}
				foreach( FieldQuant qa in fields ) {
					FieldInfo field = qa.field;
					if( field == null ) //обработана ранее
						continue;
					Type ft = field.FieldType;
					prop = qa.atribProp;
					string name = prop.userName;
					string sgrp = prop.subgroup;
					string grp = prop.group;
					if( !( prop.unit == "°" ) ) {
						// Float handling also covers array fields, whose elements are read as
						// floats by init, but only when the attribute marks the data as real.
						if( ( ft == typeof( float ) || qa is FieldQuantArray ) && prop.DataType == DataTypeEnum.DataTypeIsReal ) { //в оригинале не рассматриваются другие типы для DataTypeEnum.DataTypeIsReal
							if( grp == "f" && name == "f10s" ) {
								// Intervals are compared in ticks, so 100000000 ticks is 10
								// seconds. The 10 s frequency value is skipped for aggregation
								// intervals of 10 s or less; otherwise it is sampled once per 10 s
								// through the period accumulators.
								if( interval <= 100000000 ) //вырождается при таком интервале агрегации
									continue;
								if( sgrp == "min" )
									ret.Add( new MinFloatPeriodProp( qa, 100000000, interval ) );
								else if( sgrp == "max" )
									ret.Add( new MaxFloatPeriodProp( qa, 100000000, interval ) );
								else
									ret.Add( new AvgFloatPeriodProp( qa, 100000000, interval ) );
							}
							else if( grp == "Flicker" ) {
								// Flicker fields whose names do not end with "max" get no
								// accumulator at all.
								if( !name.EndsWith( "max" ) )
									continue;
								ret.Add( new MaxFloatProp( qa ) );
							}
							else if( sgrp == "min" )
								ret.Add( new MinFloatProp( qa ) );
							else if( sgrp == "max" || ( IEC_SC61000 && grp == "RCS" ) )
								ret.Add( new MaxFloatProp( qa ) );
							else if( grp == "U" ) {
								// Under- and over-deviation percentages get their own RMS
								// accumulators. Other U fields use RMS when SquareRoot is set and
								// the arithmetic mean otherwise.
								if( sgrp == "Deviation" && name.EndsWith( "under" ) )
									ret.Add( new AvgUnderdeviationFloat( qa ) );
								else if( sgrp == "Deviation" && name.EndsWith( "over" ) )
									ret.Add( new AvgOverdeviationFloat( qa ) );
								else
									ret.Add( SquareRoot ? new AvgRSFloatProp( qa ) : (AgrProp)new AvgFloatProp( qa ) );
							}
							else if( grp == "I" || grp == "Harmonics/Uh" || grp == "Harmonics/Ih" || grp == "Harmonics/Uih" || grp == "Harmonics/Iih" )
								ret.Add( SquareRoot ? new AvgRSFloatProp( qa ) : (AgrProp)new AvgFloatProp( qa ) );
							else
								ret.Add( new AvgFloatProp( qa ) );
						}
						else if( ft == typeof( byte ) && grp == "RCS" && prop.DataType == DataTypeEnum.DataTypeIsBitFlag )
							ret.Add( new OrProp<byte>( field ) );//логическое | для битовых
						else if( ft == typeof( byte ) && ( sgrp == "Counters" || grp == "RCS" ) ) {  //суммирование
							// This branch comes after the bit-flag test, so RCS bytes marked as
							// bit flags are OR-ed and the remaining RCS or counter bytes are
							// summed.
							ret.Add( new SumPropByte( field ) );
						}
						else if( ft == typeof( uint ) && ( sgrp == "Counters" || grp == "RCS" ) ) {  //суммирование
							ret.Add( new SumPropUint( field ) );
						}
						else if( ft == typeof( ushort ) && ( sgrp == "Counters" || grp == "RCS" ) ) {  //суммирование
							ret.Add( new SumPropUshort( field ) );
						}
						else if( grp == "Status" ) {
							// TimeSNs keeps the first non-zero value and TimeS keeps the first
							// DateTime. The excluded time and sequence names get no accumulator.
							// Other status fields are OR-ed when they are int, uint, long or
							// ulong, and any other type is left out.
							if( name == "TimeSNs" )
								ret.Add( new FirstPropU64( field ) );//первое значение
							else if( name == "TimeS" )
								ret.Add( new FirstPropDateTime( field ) );//первое значение Time
							else if( !( name == "Time Sync." || name == "TimeNs" || name == "10mSN" || name == "10mTS" ) ) {
								if( ft == typeof( int ) )
									ret.Add( new OrProp<int>( field ) );//логическое ИЛИ
								else if( ft == typeof( uint ) )
									ret.Add( new OrProp<uint>( field ) );//логическое ИЛИ
								else if( ft == typeof( long ) )
									ret.Add( new OrProp<long>( field ) );
								else if( ft == typeof( ulong ) )
									ret.Add( new OrProp<ulong>( field ) );
							}
						}

						else if( prop.DataType == DataTypeEnum.DataTypeIsEnergy && EType == EEnergyAggType.MaxMin ) {
							// Only energy fields with the MaxMin aggregation type turn readings
							// into consumption over the interval. Other energy fields that reach
							// this point get no accumulator.
							if( ft == typeof( double ) )
								ret.Add( new DivDoubleJaltaroProp( qa ) );//вычитание Energy No Jaltaro
							else if( ft == typeof( float ) )
								ret.Add( new DivfloatJaltaroProp( qa ) );//вычитание Energy For Jaltaro
							else if( ft == typeof( uint ) )
								ret.Add( new DivUint32Prop( qa ) );
						}
					}
				}
				return ret.ToArray();
			}

			public delegate void SetFloatDel( int where, float val );
			public delegate float GetFloatDel( int where );

			/// <summary>
			/// Builds float accessors for a field. For an array field, the element is read from the
			/// byte array at offset id*4; for example, id 3 reads bytes 12 to 15, big-endian when
			/// the attribute says so. Both closures share one ByteArray and rebind it to the row's
			/// array on every call, so the two accessors cannot be used concurrently.
			/// </summary>
			public void init( FieldQuant field, out QUADETOR.Types.FieldAcces.FieldGetDelegate<float> GetD, out QUADETOR.Types.FieldAcces.FieldSetDelegate<float> SetD )
			{
				if( field is FieldQuantArray fq ) {
					FieldAcces.FieldGetDelegate<byte[]> GetBA = FieldAcces.GetFieldGetDelegate<byte[]>( field.field );
					ByteArray ba = new ByteArray();
					int id4 = fq.id * 4;
					GetFloatDel GetFloat = ba.read_float;
					SetFloatDel SetFloat = ba.append_float;
					if( ( field.atribProp as QuantityDescriptArrayAttribute ).retTyp == RetTyp.BigEndian ) {
						GetFloat = ba.read_float_BE;
						SetFloat = ba.append_float_BE;
					}
					GetD = ( object obj ) =>
					{
						ba.SetBytes( GetBA( obj ) );
						return GetFloat( id4 );
					};
					SetD = ( object obj, float val ) =>
					{
						ba.SetBytes( GetBA( obj ) );
						SetFloat( id4, val );
					};
				}
				else {
					GetD = FieldAcces.GetFieldGetDelegate<float>( field.field );
					SetD = FieldAcces.GetFieldSetDelegate<float>( field.field );
				}
			}

			/// <summary>
			/// Returns null for a null array and otherwise clones each element. The result can then
			/// accumulate independently while sharing the field accessors.
			/// </summary>
			public static AgrProp[] Clone( AgrProp[] data )
			{
				if( data == null )
					return null;
				int n = data.Length;
				var ret = new AgrProp[n];
				for( int i = 0; i < n; i++ )
					ret[i] = data[i].Clone();
				return ret;
			}
			#endregion
		}

		protected abstract class AgrFloat : AgrProp
		{
			internal QUADETOR.Types.FieldAcces.FieldGetDelegate<float> GetD;
			internal QUADETOR.Types.FieldAcces.FieldSetDelegate<float> SetD;
			public AgrFloat()
			{ }
			public AgrFloat( FieldQuant field )
			{
				init( field, out GetD, out SetD );
			}
		}

		protected class AvgFloatProp : AgrFloat
		{
			public int cnt = 0;
			public double Sum = 0;

			public AvgFloatProp()
			{ }
			public AvgFloatProp( FieldQuant field ) : base( field )
			{ }

			public override void Reset()
			{
				cnt = 0;
				Sum = 0;
			}
			/// <summary>
			/// Values that QUADETORConvert.IsNaNInfinityOrMaxMin rejects do not count toward either
			/// the sum or the divisor. For example, 1, 2, NaN and 3 give a mean of 2.
			/// </summary>
			public override void AddVal( UniArchiveBase row )
			{
				float val = GetD( row );
				if( QUADETORConvert.IsNaNInfinityOrMaxMin( val ) )
					return;
				Sum += val;
				cnt++;
			}

			/// <summary>
			/// With no accepted values the target gets NaN. In both cases the sum and count are
			/// cleared, so the accumulator is ready for the next interval.
			/// </summary>
			public override void Set( UniArchiveBase row )
			{
				if( cnt == 0 )
					SetD( row, float.NaN );
				else {
					SetD( row, (float)( Sum / cnt ) );
					cnt = 0;
				}
				Sum = 0;
			}

			public override AgrProp Clone()
			{
				return new AvgFloatProp { GetD = GetD, SetD = SetD, cnt = cnt, Sum = Sum };
			}
		}

		protected class AvgRSFloatProp : AgrFloat
		{
			public int cnt = 0;
			public double Sum = 0;
			public AvgRSFloatProp()
			{ }
			public AvgRSFloatProp( FieldQuant field ) : base( field )
			{ }

			public override void Reset()
			{
				cnt = 0;
				Sum = 0;
			}
			/// <summary>
			/// Accumulates squares so that Set can write the root mean square. For example, 3 and 4
			/// give sqrt((9+16)/2) ≈ 3.536.
			/// </summary>
			public override void AddVal( UniArchiveBase row )
			{
				float val = GetD( row );
				if( QUADETORConvert.IsNaNInfinityOrMaxMin( val ) )
					return;
				Sum += val * val;
				cnt++;
			}

			public override void Set( UniArchiveBase row )
			{
				if( cnt == 0 )
					SetD( row, float.NaN );
				else {
					SetD( row, (float)Math.Sqrt( Sum / cnt ) );
					cnt = 0;
				}
				Sum = 0;
			}

			public override AgrProp Clone()
			{
				return new AvgRSFloatProp { GetD = GetD, SetD = SetD, cnt = cnt, Sum = Sum };
			}
		}

		protected class MinFloatProp : AgrFloat
		{
			/// <summary>
			/// float.MaxValue serves as the "no value yet" sentinel. Set writes NaN while min still
			/// holds it.
			/// </summary>
			public float min = float.MaxValue;
			public MinFloatProp()
			{ }
			public MinFloatProp( FieldQuant field ) : base( field )
			{ }

			public override void Reset()
			{
				min = float.MaxValue;
			}
			public override void AddVal( UniArchiveBase row )
			{
				float val = GetD( row );
				if( QUADETORConvert.IsNaNInfinityOrMaxMin( val ) )
					return;
				if( val < min )
					min = val;
			}

			public override void Set( UniArchiveBase row )
			{
				if( min == float.MaxValue )
					SetD( row, float.NaN );
				else {
					SetD( row, min );
					min = float.MaxValue;
				}
			}

			public override AgrProp Clone()
			{
				return new MinFloatProp { GetD = GetD, SetD = SetD, min = min };
			}
		}

		protected class MaxFloatProp : AgrFloat
		{
			/// <summary>
			/// float.MinValue serves as the "no value yet" sentinel, mirroring MinFloatProp.
			/// </summary>
			public float max = float.MinValue;
			public MaxFloatProp()
			{ }
			public MaxFloatProp( FieldQuant field ) : base( field )
			{ }

			public override void Reset()
			{
				max = float.MinValue;
			}
			public override void AddVal( UniArchiveBase row )
			{
				float val = GetD( row );
				if( QUADETORConvert.IsNaNInfinityOrMaxMin( val ) )
					return;
				if( val > max )
					max = val;
			}

			public override void Set( UniArchiveBase row )
			{
				if( max == float.MinValue )
					SetD( row, float.NaN );
				else {
					SetD( row, max );
					max = float.MinValue;
				}
			}

			public override AgrProp Clone()
			{
				return new MaxFloatProp { GetD = GetD, SetD = SetD, max = max };
			}
		}

		protected class OrProp<T> : AgrProp
		{
			/// <summary>
			/// The combining delegate receives the row and the running value and returns the new
			/// running value. It comes from FieldAcces.GetFieldGetORDelegate, and the file's
			/// comments describe it as a logical OR.
			/// </summary>
			internal FieldAcces.FieldGetAndOrDelegate<T> GetD;
			internal FieldAcces.FieldSetDelegate<T> SetD;
			T sum;

			public OrProp()
			{ }

			public OrProp( FieldInfo field )
			{
				GetD = FieldAcces.GetFieldGetORDelegate<T>( field );
				SetD = FieldAcces.GetFieldSetDelegate<T>( field );
			}

			public override void AddVal( UniArchiveBase row )
			{
				sum = GetD( row, sum );
			}

			public override void Reset()
			{
				sum = default;
			}
			/// <summary>
			/// The accumulated value is written even when no rows were added, in which case it is
			/// default(T), i.e. zero.
			/// </summary>
			public override void Set( UniArchiveBase row )
			{
				SetD( row, sum );
				sum = default;
			}

			public override AgrProp Clone()
			{
				return new OrProp<T> { GetD = GetD, SetD = SetD, sum = sum };
			}
		}

		protected class AvgVectorFloat : AgrProp//усреднение вектора по длине и углу (для векторных чисел)
		{
			/// <summary>
			/// Converts degrees to radians. Set divides by the same factor to return to degrees.
			/// </summary>
			const float pi180 = (float)( Math.PI / 180 );
			FieldAcces.FieldGetDelegate<float> GetDS;
			FieldAcces.FieldSetDelegate<float> SetDS;
			FieldAcces.FieldGetDelegate<float> GetDA;
			FieldAcces.FieldSetDelegate<float> SetDA;
			double sumReal, sumImag;
			public int cnt = 0;
			public AvgVectorFloat()
			{ }
			public AvgVectorFloat( FieldQuant fSize, FieldQuant fAngle )
			{
				init( fSize, out GetDS, out SetDS );
				init( fAngle, out GetDA, out SetDA );
			}

			/// <summary>
			/// Both readings must pass the validity check, otherwise the row is ignored. Each
			/// sample is turned into Cartesian components so that opposite vectors cancel instead
			/// of their angles being averaged.
			/// </summary>
			public override void AddVal( UniArchiveBase row )
			{
				float val = GetDS( row );
				float angl = GetDA( row );
				if( QUADETORConvert.IsNaNInfinityOrMaxMin( val ) || QUADETORConvert.IsNaNInfinityOrMaxMin( angl ) )
					return;
				if( val == 0 )
					val = 0.000000001f;//убираем ошибку при конвертации 0 в комплексном числе
				angl *= pi180;
				sumReal += val * Math.Cos( angl );
				sumImag += val * Math.Sin( angl );
				cnt++;
			}
			public override void Reset()
			{
				sumReal = sumImag = 0;
				cnt = 0;
			}
			/// <summary>
			/// Averages the components and converts them back to polar form. For example, (10, 0°)
			/// and (10, 90°) give components (5, 5), so the magnitude is about 7.07 and the angle
			/// 45°. Atan2 keeps the angle between -180° and 180°. With no samples, both fields get
			/// NaN.
			/// </summary>
			public override void Set( UniArchiveBase row )
			{
				if( cnt == 0 ) {
					SetDA( row, float.NaN );
					SetDS( row, float.NaN );
				}
				else {
					sumImag /= cnt;
					sumReal /= cnt;
					float val = (float)Math.Sqrt( sumImag * sumImag + sumReal * sumReal );
					float angl = (float)Math.Atan2( sumImag, sumReal ) / pi180;
					if( val < 0.000001 )//сброс ошибки при конвертации 0 в комплексном числе				
						val = 0;
					SetDA( row, angl );
					SetDS( row, val );
					cnt = 0;
				}
				sumReal = sumImag = 0;
			}

			public override AgrProp Clone()
			{
				return new AvgVectorFloat { GetDS = GetDS, SetDS = SetDS, GetDA = GetDA, SetDA = SetDA, sumReal = sumReal, sumImag = sumImag, cnt = cnt };
			}
		}

		protected class SumPropByte : AgrProp
		{
			internal FieldAcces.FieldGetDelegate<byte> GetD;
			internal FieldAcces.FieldSetDelegate<byte> SetD;
			/// <summary>
			/// Sums wrap within the field's own type, so the result has the same width as the
			/// column it is written to.
			/// </summary>
			byte sum = 0;

			public SumPropByte()
			{ }

			public SumPropByte( FieldInfo field )
			{
				GetD = FieldAcces.GetFieldGetDelegate<byte>( field );
				SetD = FieldAcces.GetFieldSetDelegate<byte>( field );
			}

			/// <summary>
			/// Every row is added. This accumulator performs no validity check.
			/// </summary>
			public override void AddVal( UniArchiveBase row )
			{
				sum += GetD( row );
			}

			public override void Reset()
			{
				sum = 0;
			}
			public override void Set( UniArchiveBase row )
			{
				SetD( row, sum );
				sum = 0;
			}

			public override AgrProp Clone()
			{
				return new SumPropByte { GetD = GetD, SetD = SetD, sum = sum };
			}
		}

		protected class SumPropUint : AgrProp
		{
			internal FieldAcces.FieldGetDelegate<uint> GetD;
			internal FieldAcces.FieldSetDelegate<uint> SetD;
			uint sum = 0;

			public SumPropUint()
			{ }

			public SumPropUint( FieldInfo field )
			{
				GetD = FieldAcces.GetFieldGetDelegate<uint>( field );
				SetD = FieldAcces.GetFieldSetDelegate<uint>( field );
			}

			public override void AddVal( UniArchiveBase row )
			{
				sum += GetD( row );
			}

			public override void Reset()
			{
				sum = 0;
			}
			public override void Set( UniArchiveBase row )
			{
				SetD( row, sum );
				sum = 0;
			}

			public override AgrProp Clone()
			{
				return new SumPropUint { GetD = GetD, SetD = SetD, sum = sum };
			}
		}

		protected class SumPropUshort : AgrProp
		{
			internal FieldAcces.FieldGetDelegate<ushort> GetD;
			internal FieldAcces.FieldSetDelegate<ushort> SetD;

			ushort sum = 0;

			public SumPropUshort()
			{ }

			public SumPropUshort( FieldInfo field )
			{
				GetD = FieldAcces.GetFieldGetDelegate<ushort>( field );
				SetD = FieldAcces.GetFieldSetDelegate<ushort>( field );
			}

			public override void AddVal( UniArchiveBase row )
			{
				sum += GetD( row );
			}

			public override void Reset()
			{
				sum = 0;
			}
			public override void Set( UniArchiveBase row )
			{
				SetD( row, sum );
				sum = 0;
			}

			public override AgrProp Clone()
			{
				return new SumPropUshort { GetD = GetD, SetD = SetD, sum = sum };
			}
		}

		protected class FirstPropU64 : AgrProp
		{
			internal FieldAcces.FieldGetDelegate<ulong> GetD;
			internal FieldAcces.FieldSetDelegate<ulong> SetD;

			ulong first = 0;

			public FirstPropU64()
			{ }

			public FirstPropU64( FieldInfo field )
			{
				GetD = FieldAcces.GetFieldGetDelegate<ulong>( field );
				SetD = FieldAcces.GetFieldSetDelegate<ulong>( field );
			}

			/// <summary>
			/// A row that gives 0 leaves the slot empty, so the next row is tried. If every row
			/// gives 0, Set writes 0.
			/// </summary>
			public override void AddVal( UniArchiveBase row )
			{
				if( first == 0 )//записывается первое ненулевое
					first = GetD( row );
			}

			public override void Reset()
			{
				first = 0;
			}
			public override void Set( UniArchiveBase row )
			{
				SetD( row, first );
				first = 0;
			}

			public override AgrProp Clone()
			{
				return new FirstPropU64 { GetD = GetD, SetD = SetD, first = first };
			}
		}

		protected class FirstPropDateTime : AgrProp
		{
			internal FieldAcces.FieldGetDelegate<DateTime> GetD;
			internal FieldAcces.FieldSetDelegate<DateTime> SetD;

			/// <summary>
			/// DateTime.MinValue means no value has been taken yet, and it is also what Set writes
			/// when no row supplied a time.
			/// </summary>
			DateTime first = DateTime.MinValue;

			public FirstPropDateTime()
			{ }

			public FirstPropDateTime( FieldInfo field )
			{
				GetD = FieldAcces.GetFieldGetDelegate<DateTime>( field );
				SetD = FieldAcces.GetFieldSetDelegate<DateTime>( field );
			}

			public override void AddVal( UniArchiveBase row )
			{
				if( first == DateTime.MinValue )
					first = GetD( row );
			}

			public override void Reset()
			{
				first = DateTime.MinValue;
			}
			public override void Set( UniArchiveBase row )
			{
				SetD( row, first );
				first = DateTime.MinValue;
			}

			public override AgrProp Clone()
			{
				return new FirstPropDateTime { GetD = GetD, SetD = SetD, first = first };
			}
		}

		protected class AvgUnderdeviationFloat : AgrProp
		{
			FieldAcces.FieldGetDelegate<float> GetUnd;
			FieldAcces.FieldSetDelegate<float> SetUnd;
			double sum = 0;
			public int cnt = 0;

			public AvgUnderdeviationFloat()
			{ }
			public AvgUnderdeviationFloat( FieldQuant fUnd )
			{
				GetUnd = FieldAcces.GetFieldGetDelegate<float>( fUnd.field );
				SetUnd = FieldAcces.GetFieldSetDelegate<float>( fUnd.field );
			}
			/// <summary>
			/// Converts the under-deviation percentage into a ratio below 1 and accumulates its
			/// square. Set then writes the RMS ratio back as a percentage. For example, 10 and 0
			/// give ratios 0.9 and 1.0, sqrt((0.81+1)/2) ≈ 0.9513, so the result is about 4.87.
			/// </summary>
			public override void AddVal( UniArchiveBase row )
			{
				float v = GetUnd( row );
				if( QUADETORConvert.IsNaNInfinityOrMaxMin( v ) )
					return;
				v = 1 - v / 100;
				sum += v * v;
				cnt++;
			}

			public override void Reset()
			{
				sum = 0;
				cnt = 0;
			}
			public override void Set( UniArchiveBase row )
			{
				if( cnt == 0 )
					SetUnd( row, float.NaN );
				else {
					SetUnd( row, (float)( 1 - Math.Sqrt( sum / cnt ) ) * 100 );
					cnt = 0;
				}
				sum = 0;
			}

			public override AgrProp Clone()
			{
				return new AvgUnderdeviationFloat { GetUnd = GetUnd, SetUnd = SetUnd, sum = sum, cnt = cnt };
			}
		}

		protected class AvgOverdeviationFloat : AgrProp
		{
			FieldAcces.FieldGetDelegate<float> GetOver;
			FieldAcces.FieldSetDelegate<float> SetOver;
			double sum = 0;
			public int cnt = 0;

			public AvgOverdeviationFloat()
			{ }
			public AvgOverdeviationFloat( FieldQuant fOver )
			{
				GetOver = FieldAcces.GetFieldGetDelegate<float>( fOver.field );
				SetOver = FieldAcces.GetFieldSetDelegate<float>( fOver.field );
			}
			/// <summary>
			/// Same as the under-deviation accumulator but with ratios above 1. For example, 10 and
			/// 0 give 1.1 and 1.0, sqrt((1.21+1)/2) ≈ 1.0512, so the result is about 5.12.
			/// </summary>
			public override void AddVal( UniArchiveBase row )
			{
				float v = GetOver( row );
				if( QUADETORConvert.IsNaNInfinityOrMaxMin( v ) )
					return;
				v = 1 + v / 100;
				sum += v * v;
				cnt++;
			}

			public override void Reset()
			{
				sum = 0;
				cnt = 0;
			}
			public override void Set( UniArchiveBase row )
			{
				if( cnt == 0 )
					SetOver( row, float.NaN );
				else {
					SetOver( row, (float)( Math.Sqrt( sum / cnt ) - 1 ) * 100 );
					cnt = 0;
				}
				sum = 0;
			}

			public override AgrProp Clone()
			{
				return new AvgOverdeviationFloat { GetOver = GetOver, SetOver = SetOver, sum = sum, cnt = cnt };
			}
		}

		protected class AvgFloatPeriodProp : AgrFloat
		{
			public int cnt = 0;
			public double Sum = 0;
			DateTime EndInterval = DateTime.MinValue;
			long period;
			long agrPeriod;
			bool localTime;

			public AvgFloatPeriodProp()
			{ }
			public AvgFloatPeriodProp( FieldQuant field, long period, long agrPeriod ) : base( field )
			{
				this.period = period;
				this.agrPeriod = agrPeriod;
				// Aggregation periods of two hours or more are aligned on local time, so daily
				// windows start at local midnight rather than UTC midnight.
				localTime = agrPeriod >= 2 * TimeSpan.TicksPerHour;
			}

			public override void Reset()
			{
				EndInterval = DateTime.MinValue;
				cnt = 0;
				Sum = 0;
			}
			/// <summary>
			/// Takes at most one sample per period boundary inside the aggregation window. The
			/// first row fixes the window start: subtracting 1 tick makes a row stamped exactly on
			/// a boundary belong to the window that ends there. For example, with 10-minute windows
			/// and a 10 s period, a row at 12:00:03 sets the window to 12:00:00 and EndInterval to
			/// 12:00:10. Rows before 12:00:10 are ignored, and a row at 12:00:10 is sampled and
			/// moves EndInterval to 12:00:20.
			/// </summary>
			public override void AddVal( UniArchiveBase row )
			{
				if( EndInterval == DateTime.MinValue ) {
					DateTime dt;
					if( !localTime )
						dt = new DateTime( ( row.Time.Ticks - 1 ) / agrPeriod * agrPeriod );
					else {
						var loc = row.Time.ToLocalTime();
						loc = new DateTime( ( loc.Ticks - 1 ) / agrPeriod * agrPeriod );
						dt = loc.ToUniversalTime();
					}
					EndInterval = new DateTime( ( dt.Ticks + period ) / period * period );
				}
				if( row.Time < EndInterval )
					return;
				// EndInterval is moved to the first period boundary strictly after the row, even
				// when the value that follows fails the validity check.
				EndInterval = new DateTime( ( row.Time.Ticks + period ) / period * period );
				float val = GetD( row );
				if( QUADETORConvert.IsNaNInfinityOrMaxMin( val ) )
					return;
				Sum += val;
				cnt++;
			}

			/// <summary>
			/// With no samples the target field is left untouched rather than set to NaN. Clearing
			/// EndInterval makes the next row recompute the window start.
			/// </summary>
			public override void Set( UniArchiveBase row )
			{
				if( cnt != 0 ) {
					SetD( row, (float)( Sum / cnt ) );
					cnt = 0;
				}
				Sum = 0;
				EndInterval = DateTime.MinValue;
			}

			public override AgrProp Clone()
			{
				return new AvgFloatPeriodProp { GetD = GetD, SetD = SetD, cnt = cnt, Sum = Sum, EndInterval = EndInterval, period = period, agrPeriod = agrPeriod, localTime = localTime };
			}
		}

		protected class MinFloatPeriodProp : AgrFloat
		{
			DateTime EndInterval = DateTime.MinValue;
			long period;
			long agrPeriod;
			bool localTime;
			public float min = float.MaxValue;

			public MinFloatPeriodProp()
			{ }
			public MinFloatPeriodProp( FieldQuant field, long period, long agrPeriod ) : base( field )
			{
				this.period = period;
				this.agrPeriod = agrPeriod;
				localTime = agrPeriod >= 2 * TimeSpan.TicksPerHour;
			}

			public override void Reset()
			{
				EndInterval = DateTime.MinValue;
				min = float.MaxValue;
			}
			/// <summary>
			/// Uses the same one-sample-per-period window logic as AvgFloatPeriodProp, keeping the
			/// smallest accepted sample.
			/// </summary>
			public override void AddVal( UniArchiveBase row )
			{
				if( EndInterval == DateTime.MinValue ) {
					DateTime dt;
					if( !localTime )
						dt = new DateTime( ( row.Time.Ticks - 1 ) / agrPeriod * agrPeriod );
					else {
						var loc = row.Time.ToLocalTime();
						loc = new DateTime( ( loc.Ticks - 1 ) / agrPeriod * agrPeriod );
						dt = loc.ToUniversalTime();
					}
					EndInterval = new DateTime( ( dt.Ticks + period ) / period * period );
				}
				if( row.Time < EndInterval )
					return;
				EndInterval = new DateTime( ( row.Time.Ticks + period ) / period * period );
				float val = GetD( row );
				if( QUADETORConvert.IsNaNInfinityOrMaxMin( val ) )
					return;
				if( val < min )
					min = val;
			}

			/// <summary>
			/// When nothing was sampled, the row keeps whatever value it already had in this field.
			/// </summary>
			public override void Set( UniArchiveBase row )
			{
				if( min != float.MaxValue ) {
					SetD( row, min );
					min = float.MaxValue;
				}
				EndInterval = DateTime.MinValue;
			}
			public override AgrProp Clone()
			{
				return new MinFloatPeriodProp { GetD = GetD, SetD = SetD, min = min, EndInterval = EndInterval, period = period, agrPeriod = agrPeriod, localTime = localTime };
			}
		}

		protected class MaxFloatPeriodProp : AgrFloat
		{
			DateTime EndInterval = DateTime.MinValue;
			long period;
			long agrPeriod;
			bool localTime;
			public float max = float.MinValue;

			public MaxFloatPeriodProp()
			{ }
			public MaxFloatPeriodProp( FieldQuant field, long period, long agrPeriod ) : base( field )
			{
				this.period = period;
				this.agrPeriod = agrPeriod;
				localTime = agrPeriod >= 2 * TimeSpan.TicksPerHour;
			}

			public override void Reset()
			{
				EndInterval = DateTime.MinValue;
				max = float.MinValue;
			}
			/// <summary>
			/// Uses the same one-sample-per-period window logic as AvgFloatPeriodProp, keeping the
			/// largest accepted sample.
			/// </summary>
			public override void AddVal( UniArchiveBase row )
			{
				if( EndInterval == DateTime.MinValue ) {
					DateTime dt;
					if( !localTime )
						dt = new DateTime( ( row.Time.Ticks - 1 ) / agrPeriod * agrPeriod );
					else {
						var loc = row.Time.ToLocalTime();
						loc = new DateTime( ( loc.Ticks - 1 ) / agrPeriod * agrPeriod );
						dt = loc.ToUniversalTime();
					}
					EndInterval = new DateTime( ( dt.Ticks + period ) / period * period );
				}
				if( row.Time < EndInterval )
					return;
				EndInterval = new DateTime( ( row.Time.Ticks + period ) / period * period );
				float val = GetD( row );
				if( QUADETORConvert.IsNaNInfinityOrMaxMin( val ) )
					return;
				if( val > max )
					max = val;
			}

			public override void Set( UniArchiveBase row )
			{
				if( max != float.MinValue ) {
					SetD( row, max );
					max = float.MinValue;
				}
				EndInterval = DateTime.MinValue;
			}

			public override AgrProp Clone()
			{
				return new MaxFloatPeriodProp { GetD = GetD, SetD = SetD, max = max, EndInterval = EndInterval, period = period, agrPeriod = agrPeriod, localTime = localTime };
			}
		}

		protected class DivDoubleJaltaroProp : AgrProp
		{
			internal FieldAcces.FieldGetDelegate<double> GetD;
			internal FieldAcces.FieldSetDelegate<double> SetD;
			public double Sum = 0;
			public double firstVal = 0;
			public double prevVal = 0;
			/// <summary>
			/// A count of -1 means no reading has been taken yet. The first reading only sets the
			/// baseline, so Set writes NaN until a second increasing reading arrives.
			/// </summary>
			public int cnt = -1;

			public DivDoubleJaltaroProp()
			{ }

			public DivDoubleJaltaroProp( FieldQuant field )
			{
				GetD = FieldAcces.GetFieldGetDelegate<double>( field.field );
				SetD = FieldAcces.GetFieldSetDelegate<double>( field.field );
			}

			public override void Reset()
			{ }

			/// <summary>
			/// Treats the field as a running meter and accumulates the increase over the interval.
			/// A drop in value closes the current segment and starts a new baseline at the new
			/// reading, without incrementing cnt. For example, readings 100, 150, 20 and 30 add 50
			/// at the drop, and Set later adds 10, for a total of 60.
			/// </summary>
			public override void AddVal( UniArchiveBase row )
			{
				double val = GetD( row );
				if( QUADETORConvert.IsNaNInfinityOrMaxMin( val ) )
					return;
				if( val < prevVal )
				{ //обнуление
					Sum += ( prevVal - firstVal );
					firstVal = val;
				}
				else
				{
					if( cnt == -1 )
						firstVal = val;
					cnt++;
				}
				prevVal = val;
			}

			/// <summary>
			/// Adds the last segment, writes the total and carries the last reading over as the
			/// next baseline. Because cnt becomes 0 here, a single reading in the next interval
			/// already yields its increase from that carried baseline.
			/// </summary>
			public override void Set( UniArchiveBase row )
			{
				if( cnt < 1 )
					SetD( row, double.NaN );
				else {
					Sum += ( prevVal - firstVal );
					SetD( row, Sum );
					cnt = 0;
				}
				Sum = 0;
				firstVal = prevVal;
			}
			public override AgrProp Clone()
			{
				return new DivDoubleJaltaroProp { GetD = GetD, SetD = SetD, cnt = cnt, Sum = Sum };
			}
		}

		protected class DivfloatJaltaroProp : AgrProp
		{
			internal FieldAcces.FieldGetDelegate<float> GetD;
			internal FieldAcces.FieldSetDelegate<float> SetD;
			public double Sum = 0;
			public float firstVal = 0;
			public float lastVal = 0;
			public int cnt = -1;

			public DivfloatJaltaroProp()
			{ }

			public DivfloatJaltaroProp( FieldQuant field )
			{
				GetD = FieldAcces.GetFieldGetDelegate<float>( field.field );
				SetD = FieldAcces.GetFieldSetDelegate<float>( field.field );
			}

			public override void Reset()
			{ }

			/// <summary>
			/// Like the double version, but after a drop the baseline becomes 0 and the dropping
			/// reading is counted. For example, readings 100, 150, 20 and 30 add 50 at the drop and
			/// then 30 - 0 in Set, for a total of 80.
			/// </summary>
			public override void AddVal( UniArchiveBase row )
			{
				float val = GetD( row );
				if( QUADETORConvert.IsNaNInfinityOrMaxMin( val ) )
					return;
				if( val < lastVal )
				{
					Sum += ( lastVal - firstVal );
					firstVal = 0;
				}
				else if( cnt == -1 )
					firstVal = val;
				cnt++;
				lastVal = val;
			}

			public override void Set( UniArchiveBase row )
			{
				if( cnt < 1 )
					SetD( row, float.NaN );
				else {
					Sum += ( lastVal - firstVal );
					SetD( row, (float)Sum );
					cnt = 0;
				}
				Sum = 0;
				firstVal = lastVal;
			}
			public override AgrProp Clone()
			{
				return new DivfloatJaltaroProp { GetD = GetD, SetD = SetD, cnt = cnt, Sum = Sum };
			}
		}

		protected class DivUint32Prop : AgrProp
		{
			internal FieldAcces.FieldGetDelegate<uint> GetD;
			internal FieldAcces.FieldSetDelegate<uint> SetD;
			public uint Sum = 0;
			public uint firstVal = 0;
			public uint lastVal = 0;
			public int cnt = -1;

			public DivUint32Prop()
			{ }

			public DivUint32Prop( FieldQuant field )
			{
				GetD = FieldAcces.GetFieldGetDelegate<uint>( field.field );
				SetD = FieldAcces.GetFieldSetDelegate<uint>( field.field );
			}

			public override void Reset()
			{ }

			/// <summary>
			/// Follows the float version's drop handling but accepts every reading without a
			/// validity check.
			/// </summary>
			public override void AddVal( UniArchiveBase row )
			{
				uint val = GetD( row );
				if( val < lastVal )
				{
					Sum += ( lastVal - firstVal );
					firstVal = 0;
				}
				else if( cnt == -1 )
					firstVal = val;
				cnt++;
				lastVal = val;
			}

			/// <summary>
			/// With fewer than one counted reading, uint.MaxValue is written as the no-data value,
			/// since the type has no NaN. Otherwise the increase is summed and written in uint
			/// arithmetic, and the last reading becomes the next baseline.
			/// </summary>
			public override void Set( UniArchiveBase row )
			{
				if( cnt < 1 )
					SetD( row, uint.MaxValue );
				else {
					Sum += ( lastVal - firstVal );
					SetD( row, Sum );
					cnt = 0;
				}
				Sum = 0;
				firstVal = lastVal;
			}
			public override AgrProp Clone()
			{
				return new DivUint32Prop { GetD = GetD, SetD = SetD, cnt = cnt, Sum = Sum };
			}
		}
	}
}
