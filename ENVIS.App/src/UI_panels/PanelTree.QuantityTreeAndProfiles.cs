/*
 * Builds DevExpress TreeList hierarchies from which the user picks the measured quantities of a
 * device archive, and manages named value profiles that record which leaf nodes are checked.
 * BuildSubTree walks the reflected properties of an archive type. It groups them by the group and
 * subgroup of their QuantityDescriptAttribute into nodes found or created by their "ID" column,
 * and hands harmonic properties to one of two BuildHarmTree overloads that expand them into
 * per-channel and per-order leaves. BuildSubTreeUni does the same for property descriptors from
 * the data store after RemovePFCAlarms has filtered them, and BuildSubTreeUniPQEvents adds fixed
 * event groups. Profiles are arrays holding a top-level node ID followed by checked leaf IDs; they
 * are kept in ProfileCB, whose item 0 cannot be overwritten, and written out by SaveProfiles.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.GUILib;
using System.Data;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using QUADETOR.Types;
using QUADETOR.Structures;
using QUADETOR.Structures.Novar;
using ENVIS.Model;
using DevExpress.Xpo;
using QUADETOR.Structures.SMP;
using log4net;
using System.Reflection;
using System.Diagnostics;
using System.Linq;

namespace ENVIS.App.UI_panels
{
	/// <summary>
	/// This class contains trees for showing properties of a device.
	/// </summary>
	public partial class PanelTree : DevExpress.XtraEditors.XtraUserControl
	{
		#region archive elektromer

		/// <summary>
		/// Appends under rootnode one leaf per displayable quantity of the archive's CLR type,
		/// creating group and subgroup nodes on demand so that properties sharing a group reuse one
		/// node. Each leaf gets the translated caption, the field name from
		/// PropertyFunctions.GetFieldName in its ID column and the unit string in Tag.
		/// </summary>
		private void BuildSubTree( TreeListNode rootnode, ArchDescriptionDB arch, SmpMeasNameDB record )
		{
			// Set only when DeviceTypeDB contains every bit of ThreePhaseElectronic; it later
			// turns the Analog subgroup into a Temp subgroup in °C.
			bool bTEP_565 = false;
			if( record != null )
			{
				bTEP_565 = ( record.identifyDB.DeviceTypeDB & ( byte )EDeviceTypeDB.ThreePhaseElectronic ) == ( byte )EDeviceTypeDB.ThreePhaseElectronic;
			}
			// Device counts for relays, inputs and outputs; a count of 255 or more turns off the
			// IO filtering for that kind further down.
			int relaysCnt = record.identifyDB.Identifycation.GetNovarRelayCount();
			int inputsCnt = record.identifyDB.Identifycation.GetMaxInput();
			int outputsCnt = record.identifyDB.Identifycation.GetMaxOutputs();
			// For SMART yz archives, archive number 0 combines with OR the status of every
			// SMYConfigs among the loaded configs, and other archive numbers use ProfileStatus;
			// for other archive types status stays null.
			SmyzStatusDB status = null;
			// SMART yz
			if( arch.archType == typeof( SmyzArchiveDataDB ) )
			{
				if( arch.ArchNum == 0 )//konfigurace
				{
					var configs = MainForm.dataSource.GetConfigs( record, arch, null, MainForm.dataSource.DefaultSession );
					foreach( var conf in configs )
					{
						if( conf is SMYConfigs )
							status |= ( conf as SMYConfigs ).status;
					}
				}
				else
					status = SmyzStatusDB.ProfileStatus;
			}

			Type archType = arch.archType;
			// Archives derived from SmpSimonMainDBBase get a config summed from all of the
			// record's archive configs; ac then selects the properties and drives the M2MI
			// harmonic expansion.
			bool bMainArch = archType.IsSubclassOf( typeof( SmpSimonMainDBBase ) );
			SmpArcConfig ac = null;
			if( bMainArch ) ac = SmpArcConfigDB.GetSumArcConfig( MainForm.dataSource.GetAllArcConfigs( record ) );
			// ac takes precedence over status as the structure that selects properties, because
			// the as-cast binds tighter than ??; GetByIdent then narrows the list by the device
			// identification.
			var propList = PropertyFunctions.GetProperties( archType, ac ?? status as QuadetorStructure );
			PropertyFunctions.GetByIdent( record.identifyDB, ref propList );
			var ident = record.identifyDB.Identifycation;
			// Jaltaro archives of seal/no-mechanics, digital or pulse devices filter their
			// properties by the newest data row found up to DateTime.MaxValue. Otherwise, when
			// HidePhase is true, up to 16 entries after the first are removed: a list of 20 keeps
			// the first entry and the last three, and the Count check stops removal once one entry
			// is left.
			if( arch.archType == typeof( SmpArchiveJaltaroDB ) )
			{

				if( ident.isDeviceType( EDeviceType.Seal | EDeviceType.NoMechanics )
					|| ident.isDeviceType( EDeviceType.Digital )
					|| ident.isDeviceType( EDeviceType.Pulse ) )
					PropertyFunctions.GetByData( MainForm.dataSource.FindRow( record, arch, true, DateTime.MaxValue, false, MainForm.dataSource.DefaultSession ), ref propList );
				else if( PanelArchivElektromeru.HidePhase( record, arch ) )
					for( int i = 0; i < 16; i++ )
						if( propList.Count > 1 ) propList.RemoveAt( 1 );
			}
			// vytvoreni struktury
			if( bMainArch )
				propList = QuantityDescriptAttribute.sortProps( propList, SmpSimonMainDBBase.BandOrder );

			// Main archives have been reordered by BandOrder before this loop, so nodes are
			// appended in band order.
			var Tree = rootnode.TreeList;
			// Covers the exact type and its subclasses. For these, captions ending in "N" (except
			// IO units) end in "4" instead, so "IN" becomes "I4".
			bool bSIMONMain = ( archType == typeof( SIMONArchiveMainDB ) || archType.IsSubclassOf( typeof( SIMONArchiveMainDB ) ) );
			char chLastIO = '\0';
			TreeListNode nd2;
			foreach( var prop in propList )
			{
				// Properties without a QuantityDescriptAttribute never appear in the tree.
				var atr = QuantityDescriptAttribute.GetQuantityDescriptAttribute( prop );
				if( atr == null )
					continue;
				string nextGroup = atr.group;
				string group = nextGroup;
				string subGroup = atr.subgroup;
				string unitStr = atr.unit;
				string fieldcaption = atr.userName;
				// u SIMON4 chci "N" na "4"
				if( bSIMONMain & fieldcaption.EndsWith( "N" ) & unitStr != "IO" )
					fieldcaption = fieldcaption.Substring( 0, fieldcaption.Length - 1 ) + "4";
				// IO captions are a kind letter ('r' relay, 'I' input, 'O' output) followed by a
				// number. An item numbered beyond the device's count is skipped: with relaysCnt 6,
				// "r7" is dropped and "r6" kept. Captions whose tail is not an integer are always
				// kept.
				if( !string.IsNullOrEmpty( fieldcaption ) && unitStr == "IO" )
				{
					int ioNumber;
					if( int.TryParse( fieldcaption.Substring( 1 ), out ioNumber ) )
					{
						chLastIO = fieldcaption[0];
						if( ( ( relaysCnt < 255 ) && ( chLastIO == 'r' ) && ( ioNumber > relaysCnt ) ) ||
							( ( inputsCnt < 255 ) && ( chLastIO == 'I' ) && ( ioNumber > inputsCnt ) ) ||
							( ( outputsCnt < 255 ) && ( chLastIO == 'O' ) && ( ioNumber > outputsCnt ) ) )// itemy co se nechazi v simonovi, jsou tu kvuli ostatnim zarizenim
							continue;
					}
				}
				{
					// Quantities measured in seconds or milliseconds are never shown.
					if( unitStr == "s" || unitStr == "ms" ) continue;
					if( subGroup == "Analog" && fieldcaption == "Unit" ) continue; // unit ktery jde za Analog je u elektromeru oznaceni silomeru z Plug&Play, ktere se u ostatnich zarizenich nepouziva
					TreeListNode root = rootnode;
					if( !string.IsNullOrEmpty( group ) )
					{
						// The group node is looked up below rootnode by its untranslated ID and
						// appended with a translated caption only if absent, so later properties
						// of the same group attach to it.
						root = FindNode( rootnode, "ID", group );
						if( root == null )
							root = Tree.AppendNode( new object[] { QuantityDescriptAttribute.Translate( group ), group, true }, rootnode );
					}
					if( !string.IsNullOrEmpty( subGroup ) )
					{
						// On TEP 565 devices the Analog subgroup is relabeled before lookup, so
						// its node gets the ID "Temp" and its leaves carry the unit °C.
						if( subGroup == "Analog" && bTEP_565 )
						{
							subGroup = "Temp";
							unitStr = "°C";
						}
						nd2 = FindNode( root, "ID", subGroup );
						if( nd2 == null )
							root = Tree.AppendNode( new object[] { QuantityDescriptAttribute.Translate( subGroup ), subGroup, true }, root );
						else
							root = nd2;
					}
					// Harmonics expand into channel and order leaves through the M2MI overload
					// when ac exists, or through the SMYZ overload when status exists; with
					// neither, the property falls through and becomes a single ordinary leaf.
					if( group == "Harmonics" )
					{
						if( ac != null ) // M2MI
						{
							// prop.Last() passes the last PropertyInfo of the property path, whose
							// Name is used to build the leaf IDs.
							BuildHarmTree( root, prop.Last(), atr, ac );
							continue;
						}
						else if( status != null ) //SMYZ
						{
							BuildHarmTree( root, prop.Last(), atr, status );
							continue;
						}
					}
					string fn = PropertyFunctions.GetFieldName(prop);
                    nd2 = Tree.AppendNode(new object[] { QuantityDescriptAttribute.Translate(fieldcaption), fn, true }, root);
                    nd2.Tag = unitStr;
				}
			}
		}
		/// <summary>
		/// vytvoreni stromu pro harmonicke velicny
		/// </summary>
		/// <param name="rootnode"></param>
		/// <param name="prop"></param>
		/// <param name="atr"></param>
		/// <param name="ac"></param>
		private void BuildHarmTree( TreeListNode rootnode, PropertyInfo prop, QuantityDescriptAttribute atr, SmpArcConfig ac )
		{
			// Adds channel nodes with order leaves under rootnode, driven by the harmonic bytes of
			// the summed archive config; if nothing was added, it removes rootnode and then its
			// parent if that is left empty.
			var Tree = rootnode.TreeList;
			TreeListNode treeNode;
			// harm_degree packs the settings: the low 6 bits give the highest order index (0–63),
			// 0x80 enables even orders, and 0x40 forces output for φI, P and Q. For example, 0x8A
			// gives maxOrder 10 with even orders shown.
			int maxOrder = ac.harm_degree & 63;
			bool bEvenOrders = ( ac.harm_degree & 0x80 ) != 0;
			// When false, no channel nodes are added at all, so the empty-subgroup cleanup at the
			// end removes the subgroup.
			bool bwithGroup = ( atr.userName != "φI" && atr.userName != "P" && atr.userName != "Q" ) || ( ac.harm_degree & 0x40 ) != 0;
			byte selectorProperty;
			int maxChannels = 1;
			if( atr.userName == "U" )
				selectorProperty = 1;
			else
			{
				maxChannels = ac.NumberOfActiveFeeders;
				if( atr.userName == "φI" || atr.userName == "I" )
					selectorProperty = 0x10; // Is3OP - platí pouze pro elektroměry
                else
                    selectorProperty = 0x11; // IsSingleP + Is3OP - M2MI - celkovy THD a harmonicke
            }
			// Interharmonic subgroups read the interharmonic selector byte; all others read the
			// harmonic byte.
			byte selector = atr.subgroup == "Uih" || atr.subgroup == "Iih" ? ac.interharm : ac.harm;
			string name = "";
			int msk;
			for( int n = 0; n < maxChannels; n++ )
			{
				// With more than one feeder, channel names get a feeder prefix such as "F2.".
				name = ( maxChannels > 1 ? "F" + ( n + 1 ).ToString() + "." : "" ) + QuantityDescriptAttribute.Translate( atr.userName );
				for( int i = 0; i < 4; i++ )
				{
					msk = selectorProperty << i;
					if( ( selector & msk ) == msk && bwithGroup )
					{
						treeNode = Tree.AppendNode( new object[] { name + ( i + 1 ).ToString(), null as Object, true }, rootnode, null );
						// Order indexes run from 0 to maxOrder inclusive. Even j (shown as odd
						// harmonics j+1) are always added, and odd j only when even orders are
						// enabled: with maxOrder 4 and no even orders this yields Harm1, Harm3 and
						// Harm5. The ID puts 4 channels per feeder, so feeder 2 (n=1), channel 3
						// (i=2) and j=5 give "Name[6[5".
						for( int j = 0; j <= maxOrder; j++ )
						{
							if( j % 2 == 0 || bEvenOrders )
								Tree.AppendNode( new object[] { "Harm" + ( j + 1 ).ToString(), prop.Name + "[" + ( i + 4 * n ).ToString() + "[" + j.ToString(), true }, treeNode, atr.unit );
						}
					}
				}
			}
			// An empty subgroup node is deleted, and its parent group too when that leaves the
			// group empty, so the tree shows no empty branches.
			if( rootnode.Nodes.Count == 0 )
			{
				// pokud nemam danou vrstvu, uz ani dalsi nema smysl
				treeNode = rootnode.ParentNode;
				Tree.DeleteNode( rootnode );
				if( treeNode != null && treeNode.Nodes.Count == 0 )
					Tree.DeleteNode( treeNode );
			}
		}
		/// <summary>
		/// vytvoreni stromu pro harmonicke velicny - SMYZ
		/// </summary>
		/// <param name="rootNode"></param>
		/// <param name="prop"></param>
		/// <param name="atr"></param>
		/// <param name="status"></param>
		private void BuildHarmTree( TreeListNode rootNode, PropertyInfo prop, QuantityDescriptAttribute atr, SmyzStatusDB status )
		{
			// Builds channel nodes and order leaves from the SMYZ status flags instead of config
			// bytes; a null root adds nothing.
			if( rootNode == null ) return;
			var Tree = rootNode.TreeList;
			TreeListNode treeNode;
			// Both arrays are flag lists: an index is shown only if its flag is true, and voltage
			// asks for its own phase set.
			bool[] harmOrders = status.GetHarmOrders();
			bool[] harmChannels = status.GetHarmPhases( atr.userName == "U" );
			bool bHarmOrders = false;
			bool bHarmChannels = false;

			foreach( var bHarmOrder in harmOrders )
			{
				if( bHarmOrder )
				{
					bHarmOrders = true;
					break;
				}
			}
			foreach( var bHarmChannel in harmChannels )
			{
				if( bHarmChannel )
				{
					bHarmChannels = true;
					break;
				}
			}
			// With no enabled order or no enabled channel nothing can be shown, so an empty root
			// (and then an empty parent) is removed before returning.
			if( !( bHarmOrders && bHarmChannels ) )
			{ // pokud nemam danou vrstvu, uz ani dalsi nema smysl
				if( rootNode.Nodes.Count == 0 )
				{
					treeNode = rootNode.ParentNode;
					Tree.DeleteNode( rootNode );
					if( treeNode != null && treeNode.Nodes.Count == 0 )
						Tree.DeleteNode( treeNode );
				}
				return;
			}
			string name = "";
			// Each enabled channel n gets a node named after the quantity plus n+1. Its leaves
			// cover the enabled orders: with orders [true, false, true], channel 0 gets Harm1
			// "X[0[0" and Harm3 "X[0[2", each with the unit in Tag.
			for( int n = 0; n < harmChannels.Length; n++ )
			{
				if( harmChannels[n] )
				{
					name = QuantityDescriptAttribute.Translate( atr.userName );
					treeNode = Tree.AppendNode( new object[] { name + ( n + 1 ), null, true }, rootNode );
					for( int i = 0; i < harmOrders.Length; i++ )
					{
						if( harmOrders[i] )
						{
							Tree.AppendNode( new object[] { "Harm" + ( i + 1 ), prop.Name + "[" + n + "[" + i, true }, treeNode ).Tag = atr.unit;
						}
					}
				}
			}
			if( rootNode.Nodes.Count == 0 )
			{
				// pokud nemam danou vrstvu, uz ani dalsi nema smysl
				treeNode = rootNode.ParentNode;
				Tree.DeleteNode( rootNode );
				if( treeNode != null && treeNode.Nodes.Count == 0 )
					Tree.DeleteNode( treeNode );
			}
		}
		#endregion
        // Univerzální část
		#region Uni
		bool BuildSubTreeUniPQEvents( TreeListNode rootnode, SmpMeasNameDB record )
		{
			// Adds fixed event groups for PQ event archives and returns true if at least one was
			// added. Each leaf stores the whole PropDescMulty in its second column and the
			// specific quantity name in Tag.
			TreeList Tree = rootnode.TreeList;
			TreeListNode nd, nStat;
			var bRes = false;
			// Max_C with unit "V" gates the three voltage event groups below, so they are either
			// all present or all absent.
			PropDescMulty prop = MainForm.dataSource.DataStore.GetProperty( "Max_C", record, ( byte )SpecArchives.eSMPArchiveType.PQEvent, ( DateRange )null );
			if( prop != null && ( prop as PropDescMulty ).QuantityAtribute.unit == "V" )
			{
				nd = Tree.AppendNode( new Object[] { SmpArchivePQEventDB.eventTypeTable[2], null, true }, rootnode );
				Tree.AppendNode( new Object[] { "U1res", prop, true }, nd ).Tag = "U1res";
				Tree.AppendNode( new Object[] { "U2res", prop, true }, nd ).Tag = "U2res";
				Tree.AppendNode( new Object[] { "U3res", prop, true }, nd ).Tag = "U3res";
				Tree.AppendNode( new Object[] { "3Ures", prop, true }, nd ).Tag = "3Ures";
				bRes = true;
			}
			if( prop != null && ( prop as PropDescMulty ).QuantityAtribute.unit == "V" )
			{
				nd = Tree.AppendNode( new Object[] { SmpArchivePQEventDB.eventTypeTable[3], null, true }, rootnode );
				Tree.AppendNode( new Object[] { "U1int", prop, true }, nd ).Tag = "U1int";
				Tree.AppendNode( new Object[] { "U2int", prop, true }, nd ).Tag = "U2int";
				Tree.AppendNode( new Object[] { "U3int", prop, true }, nd ).Tag = "U3int";
				Tree.AppendNode( new Object[] { "3Uint", prop, true }, nd ).Tag = "3Uint";
				bRes = true;
			}
			if( prop != null && ( prop as PropDescMulty ).QuantityAtribute.unit == "V" )
			{
				nd = Tree.AppendNode( new Object[] { SmpArchivePQEventDB.eventTypeTable[1], null, true }, rootnode );
				Tree.AppendNode( new Object[] { "U1swell", prop, true }, nd ).Tag = "U1swell";
				Tree.AppendNode( new Object[] { "U2swell", prop, true }, nd ).Tag = "U2swell";
				Tree.AppendNode( new Object[] { "U3swell", prop, true }, nd ).Tag = "U3swell";
				Tree.AppendNode( new Object[] { "3Uswell", prop, true }, nd ).Tag = "3Uswell";
				bRes = true;
			}
			// The current group needs Imax_C with unit "A".
			prop = MainForm.dataSource.DataStore.GetProperty( "Imax_C", record, ( byte )SpecArchives.eSMPArchiveType.PQEvent, null );
			if( prop != null && ( prop as PropDescMulty ).QuantityAtribute.unit == "A" )
			{
				nd = Tree.AppendNode( new Object[] { SmpArchivePQEventDB.eventTypeTable[8], null, true }, rootnode );
				Tree.AppendNode( new Object[] { "I1max", prop, true }, nd ).Tag = "I1max";
				Tree.AppendNode( new Object[] { "I2max", prop, true }, nd ).Tag = "I2max";
				Tree.AppendNode( new Object[] { "I3max", prop, true }, nd ).Tag = "I3max";
				Tree.AppendNode( new Object[] { "3Imax", prop, true }, nd ).Tag = "3Imax";
				bRes = true;
			}
			// ΔUmax_C and ΔUss_C share one event group node, created by whichever of the two is
			// present first.
			nStat = null;
			prop = MainForm.dataSource.DataStore.GetProperty( "ΔUmax_C", record, ( byte )SpecArchives.eSMPArchiveType.PQEvent, null );
			if( prop != null && ( prop as PropDescMulty ).QuantityAtribute.unit == "V" )
			{
				if( nStat == null ) nStat = Tree.AppendNode( new Object[] { SmpArchivePQEventDB.eventTypeTable[9], null, true }, rootnode );
				Tree.AppendNode( new Object[] { "ΔU1max", prop, true }, nStat ).Tag = "ΔU1max";
				Tree.AppendNode( new Object[] { "ΔU2max", prop, true }, nStat ).Tag = "ΔU2max";
				Tree.AppendNode( new Object[] { "ΔU3max", prop, true }, nStat ).Tag = "ΔU3max";
				Tree.AppendNode( new Object[] { "Δ3Umax", prop, true }, nStat ).Tag = "Δ3Umax";
				bRes = true;
			}
			prop = MainForm.dataSource.DataStore.GetProperty( "ΔUss_C", record, ( byte )SpecArchives.eSMPArchiveType.PQEvent, null );
			if( prop != null && ( prop as PropDescMulty ).QuantityAtribute.unit == "V" )
			{
				if( nStat == null ) nStat = Tree.AppendNode( new Object[] { SmpArchivePQEventDB.eventTypeTable[9], null, true }, rootnode );
				Tree.AppendNode( new Object[] { "ΔU1ss", prop, true }, nStat ).Tag = "ΔU1ss";
				Tree.AppendNode( new Object[] { "ΔU2ss", prop, true }, nStat ).Tag = "ΔU2ss";
				Tree.AppendNode( new Object[] { "ΔU3ss", prop, true }, nStat ).Tag = "ΔU3ss";
				Tree.AppendNode( new Object[] { "Δ3Uss", prop, true }, nStat ).Tag = "Δ3Uss";
				bRes = true;
			}
			// Max_C is fetched again for the RCS group; nStat is simply replaced here because the
			// shared group is finished.
			prop = MainForm.dataSource.DataStore.GetProperty( "Max_C", record, ( byte )SpecArchives.eSMPArchiveType.PQEvent, null );
			if( prop != null && ( prop as PropDescMulty ).QuantityAtribute.unit == "V" )
			{
				nStat = Tree.AppendNode( new Object[] { SmpArchivePQEventDB.eventTypeTable[10], null, true }, rootnode );
				Tree.AppendNode( new Object[] { "U1RCS", prop, true }, nStat ).Tag = "U1RCS";
				Tree.AppendNode( new Object[] { "U2RCS", prop, true }, nStat ).Tag = "U2RCS";
				Tree.AppendNode( new Object[] { "U3RCS", prop, true }, nStat ).Tag = "U3RCS";
				Tree.AppendNode( new Object[] { "3URCS", prop, true }, nStat ).Tag = "3URCS";
				bRes = true;
			}
			return bRes;
		}

		///<summary>
		///Metoda zkusi ziskat konfiguraci a ocistit jeji alarmy. Bez chyby resi na urovni konfigurace. Je tedy potřeba nasledne odstranit samotne alarmy PFC. 
		///Tato metoda odstranuje alarmy pouze ze seznamu, pokud nalezne nejakou konfiguraci, nepropiše se to do uložených alarmů.
		///</summary>
		private void RemovePFCAlarms( List<PropDescMulty> props, byte arch, SmpMeasNameDB record )
		{
			// Acts only for PFC devices on the Config archive. It decodes every stored config
			// (description, then data, then the "Device" section) into a NovPCType and ORs its
			// AlarmSig and AlarmAction bits into all. Each set bit maps to a property name dropped
			// from props, for example all = 0x201 drops the U<< entry plus both P entries. Only
			// the in-memory list changes.
			try
			{
				if( record.identifyDB.Identifycation.isDeviceType( EDeviceType.PFC ) && arch == (byte)SpecArchives.eSMPArchiveType.Config )
				{
					Stopwatch stopwatch = new Stopwatch();
					stopwatch.Start();

					//Načtení konfigurací
					QUADETOR.Types.DateRange configRange = null; // potřeba
					IList<UniConfig> configs = MainForm.dataSource.DataStore.GetConfs( record, configRange, Session.DefaultSession );
					// With no stored configs the list is left untouched.
					if( configs.Count == 0 ) return;
					UniversalConfigs universalConfig;

					//Sumarizace validních alarmů
					NovPCType existAlarms = new NovPCType(); uint all = 0;
					foreach( var conf in configs )
					{
						universalConfig = new UniversalConfigs();
						universalConfig.SetConfigDescription( new QUADETOR.Structures.ByteArray( conf.Description.Data ) );
						universalConfig.SetConfigData( new QUADETOR.Structures.ByteArray( conf.Data.Data ) );
						universalConfig.GetConfIC( "Device" );
						existAlarms.UniToCon( universalConfig );

						all |= existAlarms.AlarmSig;     //any alarm event 
						all |= existAlarms.AlarmAction;  //any alarm action
					}

					//Seznam k ostraneni - nove se to cte z extToMain, ale v SMON6K ne. Potrebujeme nazev pro odstraneni.
					HashSet<string> toDel = new HashSet<string>();

					if( ( all & 0x1 ) > 0 )
						toDel.Add( "PFC_Alarms_U<<_C" );
					if( ( all & 0x2 ) > 0 )
						toDel.Add( "PFC_Alarms_U<_C" );
					if( ( all & 0x4 ) > 0 )
						toDel.Add( "PFC_Alarms_U>_C" );
					if( ( all & 0x8 ) > 0 )
						toDel.Add( "PFC_Alarms_I<_C" );
					if( ( all & 0x10 ) > 0 )
						toDel.Add( "PFC_Alarms_I>_C" );
					if( ( all & 0x20 ) > 0 )
						toDel.Add( "PFC_Alarms_CHL>_C" );
					if( ( all & 0x40 ) > 0 )
						toDel.Add( "PFC_Alarms_CHL>_C" );
					if( ( all & 0x80 ) > 0 )
						toDel.Add( "PFC_Alarms_THDU>_C" );
					if( ( all & 0x100 ) > 0 )
						toDel.Add( "PFC_Alarms_THDI>_C" );
					if( ( all & 0x200 ) > 0 )
					{
						toDel.Add( "PFC_Alarms_P><_C" );
						toDel.Add( "PFC_Alarms_P<_C" );
					}
					if( ( all & 0x400 ) > 0 )
						toDel.Add( "PFC_Alarms_PF><_C" );
					if( ( all & 0x800 ) > 0 )
						toDel.Add( "PFC_Alarms_NS>_C" );
					if( ( all & 0x1000 ) > 0 )
						toDel.Add( "PFC_Alarms_OE_C" );
					if( ( all & 0x2000 ) > 0 )
						toDel.Add( "PFC_Alarms_T1><_C" );
					if( ( all & 0x4000 ) > 0 )
						toDel.Add( "PFC_Alarms_T2><_C" );
					if( ( all & 0x8000 ) > 0 )
						toDel.Add( "PFC_Alarms_EXT_C" );
					if( ( all & 0x10000 ) > 0 )
						toDel.Add( "PFC_Alarms_RCF_C" );
					if( ( all & 0x20000 ) > 0 )
						toDel.Add( "PFC_Alarms_PF>_C" );
					if( ( all & 0x40000 ) > 0 )
						toDel.Add( "PFC_Alarms_PF<_C" );

					props.RemoveAll( ( QUADETOR.Types.PropDescMulty prop ) => toDel.Contains( prop.Name ) );

					stopwatch.Stop();
					log.Debug( $"RemovePFCAlarms in {stopwatch.Elapsed}" );
				}
			}
			catch( Exception e )
			{
				// Offline errors propagate to the caller; any other failure is logged and leaves
				// props unfiltered.
				if( UniDataStoreDB.IsOfflineEx( e ) ) throw;
				log.Error( e );
			}
		}
		/// <summary>
		/// Returns false when the archive has no properties. With hideProps it returns true without
		/// building anything, so it can serve as an existence check. A non-null t keeps only
		/// properties with that return type.
		/// </summary>
		bool BuildSubTreeUni(TreeListNode rootnode, byte arch, SmpMeasNameDB record, bool hideProps = false, Type t = null)
		{
			var dataStore = MainForm.dataSource.DataStore;
			TreeList Tree = rootnode.TreeList;
			TreeListNode nd, nprop;
			List<PropDescMulty> props = dataStore.GetProperties(record, arch, null, showStatic: false);
			if (props == null || props.Count == 0) return false;
			if (hideProps) return true;
			RemovePFCAlarms( props, arch, record );
			foreach (var prop in props)
			{
				var atr = prop.QuantityAtribute;
				if (atr != null)
				{
					if (t != null && prop.GetReturnType() != t)
						continue;
					string nextGroup = atr.group;
					string group = nextGroup;
					string subGroup = atr.subgroup;
					string unitStr = atr.unit;
					string fieldcaption = atr.userName;
					// Time groups are never shown.
					if (group != "Time" && group != "time")
					{
						TreeListNode root = rootnode;
						if (!string.IsNullOrEmpty(group))
						{
							// Slash-separated groups become nested nodes: "Power/Energy" yields or
							// reuses a Power node and an Energy node under it.
							foreach (var groupName in group.Split('/'))
							{
								nd = FindNode(root, "ID", groupName);
								if (nd == null)
									root = Tree.AppendNode(new object[] { QuantityDescriptAttribute.TranslateGroup(groupName), groupName, true }, root);
								else
									root = nd;
							}
						}
						if (!string.IsNullOrEmpty(subGroup))
						{
							nd = FindNode(root, "ID", subGroup);
							if (nd == null)
								root = Tree.AppendNode(new object[] { QuantityDescriptAttribute.Translate(subGroup), subGroup, true }, root);
							else
								root = nd;
						}
						// Units that are empty, one space or two spaces add no bracket; otherwise
						// "U" in V becomes "U [V]" after translation.
						fieldcaption = string.IsNullOrEmpty(unitStr) || unitStr == " " || unitStr == "  " ? QuantityDescriptAttribute.Translate(fieldcaption) : QuantityDescriptAttribute.Translate(fieldcaption) + " [" + unitStr + "]";
						nprop = Tree.AppendNode(new object[] { fieldcaption, prop, true }, root);
						nprop.Tag = unitStr;
					}
				}
			}

			// A separate node with ID "DOWNERROR" is appended to the root when the store holds
			// download info for this archive.
			if ( dataStore.ExistSomeDownloadInfo(record, arch, null, MainForm.dataSource.DefaultSession as Session ) )
			{
				// page download errors
				nprop = Tree.AppendNode( new object[] { global::Resources.GlobalTR.DownloadErrors, "DOWNERROR", true }, rootnode );
			}
			return true;
		}
		#endregion
		#region profiles
		/// <summary>
		/// A null profile leaves the tree unchanged.
		/// </summary>
		void SetValueProfile( TreeList list, ValueProfile profile )
		{
			if( profile != null )
				SetValueProfile( list, profile.GetDataList() );
		}
		/// <summary>
		/// Applies a profile to every top-level node that has children, choosing the filter whose
		/// first element equals the node's ID. A node without a matching filter gets null, which
		/// sets every one of its leaves to false. BeginUpdate/EndUpdate batch the redraw.
		/// </summary>
		void SetValueProfile( TreeList list, string[][] filters )
		{
			if( filters == null )
				return;
			if( list.Nodes.Count == 0 )
				return;
			list.BeginUpdate();
			foreach( TreeListNode treeListNode in list.Nodes )
			{
				if( treeListNode.Nodes.Count == 0 )
					continue;
				string[] filter = FindFilter( filters, treeListNode.GetValue( "ID" ) as string );
				SetValueProfile( treeListNode, ref filter );
			}
			list.EndUpdate();
		}
		/// <summary>
		/// Recurses to the leaves and writes InFilter only where it differs from the current value,
		/// avoiding needless change events.
		/// </summary>
		void SetValueProfile( TreeListNode node, ref string[] filter)
		{
			foreach( TreeListNode node2 in node.Nodes )
			{
				if( node2.Nodes.Count == 0 )
				{
					object checkItem = node2.GetValue( "InFilter" );
					bool old = checkItem is bool ? ( bool )checkItem : false; // na initializaci filtru - volam za kazdy prvek, abych procistil cely strom
					bool find = FindInFilter( node2.GetValue( "ID" ) as string, ref filter );
					if( old != find )
						node2.SetValue( "InFilter", find );
				}
				else
					SetValueProfile( node2, ref filter );
			}
		}
		/// <summary>
		/// Returns the first filter whose first element equals the name. A null name, null entries
		/// and empty entries match nothing.
		/// </summary>
		string[] FindFilter( string[][] Filters, string filter )
		{
			if( filter == null ) return null;
			foreach( var item in Filters )
				if( item != null && item.Length > 0 && item[0] == filter )
					return item;
			return null;
		}
		/// <summary>
		/// Matching is exact and case-sensitive; a null filter means nothing is checked.
		/// </summary>
		bool FindInFilter( string item, ref string[] filter )
		{
			if( filter == null ) return false;
			foreach( var itm in filter )
				if( itm == item )
					return true;
			return false;
		}

		/// <summary>
		/// Produces one array per top-level node with children, holding the node ID followed by the
		/// IDs of its checked leaves in tree order. A Power node with P1 and Q1 checked gives
		/// {"Power","P1","Q1"}; a node with nothing checked still gives {"Power"}.
		/// </summary>
		string[][] GetValueProfile( TreeList node )
		{
			List<string[]> res = new List<string[]>();
			List<string> act;
			foreach( TreeListNode treeListNode in node.Nodes )
			{
				if( treeListNode.Nodes.Count == 0 )
					continue;
				act = new List<string>();
				act.Add( treeListNode.GetValue( "ID" ) as string );
				GetValueProfile( treeListNode, ref act );
				res.Add( act.ToArray() );
			}
			return res.ToArray();
		}
		void GetValueProfile( TreeListNode node, ref List<string> list )
		{
			foreach( TreeListNode node2 in node.Nodes )
			{
				if( node2.Nodes.Count == 0 )
				{
					if( node2.Checked )
						list.Add( node2.GetValue( "ID" ) as string );
				}
				else
					GetValueProfile( node2, ref list );
			}
		}

		void SetProfileButtons()
		{
			// Add is allowed for any entry except item 0, including typed text with no matching
			// item (index -1), as long as the text is non-empty and the tree has nodes. Delete is
			// allowed only for a saved item other than item 0.
			ProfileCB.Properties.Buttons[1].Enabled = ( ProfileCB.SelectedIndex != 0 ) && ( ValuesList.Nodes.Count > 0 ) && !string.IsNullOrEmpty( ProfileCB.Text );
			ProfileCB.Properties.Buttons[2].Enabled = ( ProfileCB.SelectedIndex > 0 );
		}


		void ProfileCB_SelectedIndexChanged( object sender, EventArgs e )
		{
			SetProfileButtons();
			// Index -1 means the user typed a name that matches no item, so no profile is applied.
			if( ProfileCB.SelectedIndex > -1 )
				SetValueProfile( ValuesList, ProfileCB.SelectedItem as ValueProfile );
		}

		void ProfileCB_Properties_ButtonClick( object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e )
		{
			// Button 0 is not handled here.
			switch( e.Button.Index )
			{
				case 1://add
					AddProfile();
					break;
				case 2:// remove
					DeleteProfileFromCB();
					break;
			}
		}

		void ProfileCB_TextChanged( object sender, EventArgs e )
		{
			SetProfileButtons();
		}

		/// <summary>
		/// Item 0 is refused with a warning. A typed new name creates a ValueProfile, adds it and
		/// selects it; an existing one is overwritten after confirmation. Saving and reapplying
		/// follow in both cases, so the tree reflects exactly what was stored.
		/// </summary>
		void AddProfile()
		{
			if( ProfileCB.SelectedIndex == 0 )
			{
				AdvancedMessageBox.Show( this, global::Resources.GlobalTR.DEFAULTProfileCanTBeChangedSaveToOtherProfile, global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
				return;
			}
			string[][] data = GetValueProfile( ValuesList );
			string name = ProfileCB.Text;
			ValueProfile vp = null;
			if( ProfileCB.SelectedIndex == -1 )
			{
				vp = new ValueProfile( name, data );
				// Setting SelectedIndex raises SelectedIndexChanged, which already applies the new
				// profile before the explicit call below.
				ProfileCB.SelectedIndex = ProfileCB.Properties.Items.Add( vp );
			}
			else
			{
				string text = string.Format( global::Resources.GlobalTR.Profile0AlreadyExistsAreYouSureYouWantToChangeIt, name );
				if( AdvancedMessageBox.Show( this, text, global::Resources.GlobalTR.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 ) != DialogResult.Yes )
					return;

				vp = ProfileCB.Properties.Items[ProfileCB.SelectedIndex] as ValueProfile;
				vp.AddDataList( data );
			}
			SaveProfiles();
			SetValueProfile( ValuesList, vp );
		}

		void DeleteProfileFromCB()
		{
			if( ProfileCB.SelectedIndex > 0 )
			{
				string text = String.Format( global::Resources.GlobalTR.AreYouSureYouWantToDelete0, ProfileCB.Text );
				if( AdvancedMessageBox.Show( this, text, global::Resources.GlobalTR.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 ) != DialogResult.Yes )
					return;
				int index = ProfileCB.SelectedIndex;
				ProfileCB.Properties.Items.RemoveAt( ProfileCB.SelectedIndex );
				// The previous item is selected after removal, which is item 0 when the first
				// saved profile was deleted.
				ProfileCB.SelectedIndex = index - 1;
				SaveProfiles();
			}
		}
		/// <summary>
		/// Clears the ValueProfiles key and rewrites every profile from index 1, skipping entries
		/// without a name. Item 0 is never stored, so deleted profiles do not survive.
		/// </summary>
		void SaveProfiles()
		{
			QUADETOR.Lib.RegENVIS.RemoveKey( "ValueProfiles" );
			for( int i = 1; i < ProfileCB.Properties.Items.Count; i++ )
			{
				ValueProfile vp = ProfileCB.Properties.Items[i] as ValueProfile;
				if( vp != null && !String.IsNullOrEmpty( vp.Name ) )
					QUADETOR.Lib.RegENVIS.writeString( "ValueProfiles", vp.Name, vp.Data );
			}
		}
		#endregion
	}
}
