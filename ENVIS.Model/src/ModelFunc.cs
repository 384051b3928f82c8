/*
 * Rebuilds persistent XPO archive rows from raw byte arrays, choosing the class by archive number
 * and device identification, and merges per-phase PQ event rows into combined events per type.
 * Query helpers build XPO criteria for instrument levels, time windows and device classes. They
 * also run count, date-range and last-time aggregates, in which SmpSimonMainDBBase subclasses
 * count packed records and extend ranges by endTime, while SmpArchivePQEventDB is ranged by stop
 * time. Other helpers pick the row nearest a time, list distinct values, expand harmonic array
 * properties per phase, keep a locked temporary directory with an hourly sweep of stale ones, and
 * delete files, retrying elevated after access denial.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Exceptions;
using DevExpress.Xpo.Metadata;
using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.NRC;
using QUADETOR.Structures.PA33;
using QUADETOR.Structures.SMC;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures.SMYZ2;
using QUADETOR.Types;
using log4net;
using Resources;

namespace ENVIS.Model
{
	/// <summary>
	/// Static class for useful functions.
	/// </summary>
	public static class ModelFunc
	{
		/// <summary>
		/// Gets the object(XpLiteObject) from database according to his primary key. Object is only reloaded if is exist still.
		/// </summary>
		/// <param name="obj">The object</param>
		/// <param name="s">Session in which is the object reloaded</param>
		/// <returns>Reloaded object.</returns>
		public static XPLiteObject Reload(XPLiteObject obj, Session s)
		{
			// Re-fetches by the object's own class info and key value, so the result can be a
			// different instance owned by s; when no row has that key the result is null.
			return s.GetObjectByKey(obj.ClassInfo, s.GetKeyValue(obj)) as XPLiteObject;
		}
		/// <summary>
		/// Gets the object(XpLiteObject) from database according to his primary key. Object is only reloaded if is exist still.
		/// </summary>
		/// <typeparam name="T">Type of object</typeparam>
		/// <param name="obj">The object</param>
		/// <param name="s">Session in which is the object reloaded</param>
		/// <returns>Reloaded object</returns>
		public static T Reload<T>(T obj, Session s)
		{
			// Generic form of the same lookup: the key is read from obj and resolved against T in
			// the given session.
			return s.GetObjectByKey<T>(s.GetKeyValue(obj));
		}

		/// <summary>
		/// Determines whether object was deleted.
		/// </summary>
		/// <param name="objekt">Object</param>
		/// <returns>True if object was deleted otherwise false.</returns>
		public static bool IsPurged(XPLiteObject objekt)
		{
			// A null object counts as purged. Only CannotLoadObjectsException from Reload is
			// treated as deletion; any other exception reaches the caller.
			try {
				if (objekt == null)
					return true;
				// Without an open connection the row cannot be checked, so the object is reported
				// as still existing.
				if (objekt.Session.Connection == null)
					return false;

				// Re-reads the row from the database; if the row is gone this throws, and the
				// catch below turns that into true.
				objekt.Reload();
			} catch (CannotLoadObjectsException exc) {
				LogFnc.LogDebug(exc);
				return true;
			}

			return false;
		}
		/// <summary>
		/// Merges rows of phases below 4 into one combined event per type whenever their spans
		/// overlap, and copies rows of phase 4 or higher unchanged. The merge assumes rows ordered
		/// by ascending start time: a group only ever extends its end, so its start is the Time of
		/// its first row. For type 0 rows (Time 10, stop 15), (12, 20) and (25, 30) the output is
		/// [10, 20] and [25, 30]. A null collection gives null and an empty one gives an empty
		/// list.
		/// </summary>
		public static List<SmpArchivePQEventDB> Get3PEvents(ref RowCollection col, Session s)
		{
			if (col == null)
				return null;
			List<SmpArchivePQEventDB> arr = new List<SmpArchivePQEventDB>();
			if (col.Count > 0) {
				// 3P PQ udalosti
				byte type;
				// Holds the last row's measurement name; every combined event, including those
				// emitted after the loop, is tagged with it.
				SmpMeasNameDB measName = null;

				// One merge state per event type 0 to 3. Only type 1 keeps the largest extreme
				// (over is true); types 0, 2 and 3 keep the smallest, so for them maxExtreme ends
				// up as a minimum.
				PqEventDef[] defs = new PqEventDef[4];
				for (int i = 0; i < 4; i++) {
					defs[i].isFindFirst = false;
					defs[i].over = (i == 1);
				}
				foreach (SmpArchivePQEventDB SmpArchivePQEventDB in col) {
					measName = SmpArchivePQEventDB.key.measName;
					// Rows at phase 4 or higher are added at their place in the scan, so they can
					// come before combined events that are emitted later.
					if (SmpArchivePQEventDB.key.phase >= 4) {
						arr.Add(SmpArchivePQEventDB);
						continue;
					}
					type = SmpArchivePQEventDB.type;
					// Rows with type 4 or above at phases below 4 are neither merged nor copied,
					// so they are dropped.
					if (type < 4) {
						if (SmpArchivePQEventDB.key.phase < 4) {
							// A row continues the open group when it starts no later than the
							// group's current end; touching spans, with Time equal to the end,
							// also merge.
							if (defs[type].isFindFirst & (SmpArchivePQEventDB.key.Time <= defs[type].EndTime3P)) {	// pokracovanie udalosti
																													//Podmienka na posun znaceky maximalnych hdonot v ramci jednej PQ udalosti
								if (((defs[type].over == true) & (SmpArchivePQEventDB.extreme > defs[type].maxExtreme))
									| ((defs[type].over == false) & (SmpArchivePQEventDB.extreme < defs[type].maxExtreme))) {
									defs[type].maxExtreme = SmpArchivePQEventDB.extreme;
								}

								#region Condition for shifting of marker with maxval in frame PQDIF cycle
								// The end only moves forward; a contained row such as (11, 14)
								// inside [10, 20] leaves the end at 20.
								if (SmpArchivePQEventDB.key.stopTime > defs[type].EndTime3P) {
									defs[type].EndTime3P = SmpArchivePQEventDB.key.stopTime;
								}
								#endregion
							} else {
								// A row that does not overlap closes the previous group of its
								// type, which is emitted as a new combined object before this row
								// opens the next group.
								if (defs[type].isFindFirst) {
									arr.Add(new SmpArchivePQEventDB_NP(type, defs[type].startTime3P, defs[type].EndTime3P,
										(byte)(101), defs[type].maxExtreme, s, measName, defs[type].config));
								} else {
									defs[type].isFindFirst = true;
								}
								// The new group takes this row's span, extreme and configuration;
								// later rows can change only its end and its extreme.
								defs[type].startTime3P = SmpArchivePQEventDB.key.Time;
								defs[type].EndTime3P = SmpArchivePQEventDB.key.stopTime;
								defs[type].maxExtreme = SmpArchivePQEventDB.extreme;
								defs[type].config = SmpArchivePQEventDB.conf;
							}
						}
					}
				}

				// Groups still open when the scan ends are emitted here, in type order 0 to 3, so
				// the last group of each type is kept.
				type = 0;
				for (; type < 4; type++) {
					if (defs[type].isFindFirst) {
						arr.Add(new SmpArchivePQEventDB_NP(type, defs[type].startTime3P, defs[type].EndTime3P,
							(byte)(101), defs[type].maxExtreme, s, measName, defs[type].config));
					}
				}
			}
			return arr;
		}
		/// <summary>
		/// Same merge as Get3PEvents, but it reads the collection's sort order and walks the rows
		/// in one of two fixed orders: ascending start time or descending stop time. Unlike
		/// Get3PEvents, rows of phase 4 or higher are skipped, and the measurement name comes from
		/// the first row. A null collection, or a first element that is not an SmpArchivePQEventDB,
		/// gives null; an empty collection gives an empty list.
		/// </summary>
		public static List<SmpArchivePQEventDB> Generate3PEvents(ref XPBaseCollection col)
		{
			if (col == null)
				return null;
			List<SmpArchivePQEventDB> arr = new List<SmpArchivePQEventDB>();
			if (col.Count > 0) {
				// Session of the collection, passed to each combined event it creates.
				Session s = col.Session;
				// 3P PQ udalosti
				byte type;
				SmpArchivePQEventDB event0 = col.BaseIndexer(0) as SmpArchivePQEventDB;
				if (event0 == null)
					return null;
				SmpMeasNameDB measName = event0.key.measName;
				PqEventDef[] defs = new PqEventDef[4];
				for (int i = 0; i < 4; i++) {
					defs[i].isFindFirst = false;
					defs[i].over = (i == 1);
				}
				bool isByTime = false;
				bool isAscending = true;
				// Only the first sort property that is key.Time or key.stopTime decides the order.
				// If neither appears, isByTime stays false and isAscending stays true, which the
				// code handles as ascending stop time.
				foreach (SortProperty p in col.Sorting) {
					if (p.PropertyName == "[key.Time]") {
						isByTime = true;
						isAscending = p.Direction == SortingDirection.Ascending;
						break;
					} else {
						if (p.PropertyName == "[key.stopTime]") {
							isAscending = p.Direction == SortingDirection.Ascending;
							break;
						}
					}
				}
				// Sorted by ascending start time: a forward walk visits the rows in the order the
				// start-time merge needs.
				if (isByTime) {
					if (isAscending) {
						foreach (SmpArchivePQEventDB SmpArchivePQEventDB in col) {
							type = SmpArchivePQEventDB.type;
							if (type < 4) {
								if (SmpArchivePQEventDB.key.phase < 4) {
									if (defs[type].isFindFirst) {//vnoreny if pri prvej podmienke true
										if (SmpArchivePQEventDB.key.Time <= defs[type].EndTime3P) {// pokracovanie udalosti
																								   //Podmienka na posun znaceky maximalnych hdonot v ramci jednej PQ udalosti
											if (((defs[type].over == true) && (SmpArchivePQEventDB.extreme > defs[type].maxExtreme))
												|| ((defs[type].over == false) && (SmpArchivePQEventDB.extreme < defs[type].maxExtreme))) {
												defs[type].maxExtreme = SmpArchivePQEventDB.extreme;
											}
											if (SmpArchivePQEventDB.key.stopTime > defs[type].EndTime3P) {
												defs[type].EndTime3P = SmpArchivePQEventDB.key.stopTime;
											}
											continue;
										}
									}
									// Reached for the first row of a type or for a row starting
									// after the group end; the previous group, if any, is emitted
									// first.
									if (defs[type].isFindFirst) {
										arr.Add(new SmpArchivePQEventDB_NP(type, defs[type].startTime3P, defs[type].EndTime3P,
											(byte)(101), defs[type].maxExtreme, s, measName, defs[type].config));
									} else {
										defs[type].isFindFirst = true;
									}
									//vetva pre false
									defs[type].startTime3P = SmpArchivePQEventDB.key.Time;
									defs[type].EndTime3P = SmpArchivePQEventDB.key.stopTime;
									defs[type].maxExtreme = SmpArchivePQEventDB.extreme;
									defs[type].config = SmpArchivePQEventDB.conf;
								}
							}
						}
					} // end if (isAscending...
					else {
						int N = col.Count;
						// Sorted by descending start time: walking the indices from the end
						// restores ascending start order, so the same merge rules as the forward
						// branch apply.
						for (int I = col.Count - 1; I >= 0; I--) {
							SmpArchivePQEventDB SmpArchivePQEventDB = col.BaseIndexer(I) as SmpArchivePQEventDB;
							type = SmpArchivePQEventDB.type;
							if (type < 4) {
								if (SmpArchivePQEventDB.key.phase < 4) {
									if (defs[type].isFindFirst) {//vnoreny if pri prvej podmienke true
										if (SmpArchivePQEventDB.key.Time <= defs[type].EndTime3P) {// pokracovanie udalosti
																								   //Podmienka na posun znaceky maximalnych hdonot v ramci jednej PQ udalosti
											if (((defs[type].over == true) && (SmpArchivePQEventDB.extreme > defs[type].maxExtreme))
												|| ((defs[type].over == false) && (SmpArchivePQEventDB.extreme < defs[type].maxExtreme))) {
												defs[type].maxExtreme = SmpArchivePQEventDB.extreme;
											}
											if (SmpArchivePQEventDB.key.stopTime > defs[type].EndTime3P) {
												defs[type].EndTime3P = SmpArchivePQEventDB.key.stopTime;
											}
											continue;
										}
									}
									if (defs[type].isFindFirst) {
										arr.Add(new SmpArchivePQEventDB_NP(type, defs[type].startTime3P, defs[type].EndTime3P,
											(byte)(101), defs[type].maxExtreme, s, measName, defs[type].config));
									} else {
										defs[type].isFindFirst = true;
									}
									//vetva pre false
									defs[type].startTime3P = SmpArchivePQEventDB.key.Time;
									defs[type].EndTime3P = SmpArchivePQEventDB.key.stopTime;
									defs[type].maxExtreme = SmpArchivePQEventDB.extreme;
									defs[type].config = SmpArchivePQEventDB.conf;
								}
							}
						}

					}
				} // end if(isByStartTime

				else if (isAscending) { // Usporiadane podla STOP TIME vostupnom poli
					int N = col.Count;
					// Sorted by ascending stop time, or by no recognised property: walking
					// backward gives descending stop times, so a group is anchored at its latest
					// stop and grows toward earlier starts.
					for (int I = col.Count - 1; I >= 0; I--) {
						SmpArchivePQEventDB SmpArchivePQEventDB = col.BaseIndexer(I) as SmpArchivePQEventDB;
						type = SmpArchivePQEventDB.type;
						if (type < 4) {
							if (SmpArchivePQEventDB.key.phase < 4) {
								if (defs[type].isFindFirst) {//vnoreny if pri prvej podmienke true
									// In this order a row continues the group when it stops at or
									// after the group start. Example: with group [20, 30], row
									// (12, 22) overlaps and moves the start to 12; a later row (5,
									// 10) stops before 12 and opens a new group.
									if (SmpArchivePQEventDB.key.stopTime >= defs[type].startTime3P) {// pokracovanie udalosti
																									 //Podmienka na posun znaceky maximalnych hdonot v ramci jednej PQ udalosti
										if (((defs[type].over == true) && (SmpArchivePQEventDB.extreme > defs[type].maxExtreme))
											|| ((defs[type].over == false) && (SmpArchivePQEventDB.extreme < defs[type].maxExtreme))) {
											defs[type].maxExtreme = SmpArchivePQEventDB.extreme;
										}
										// Only the start moves here; the end stays at the stop
										// time of the group's first row, which is the largest in
										// this order.
										if (SmpArchivePQEventDB.key.Time < defs[type].startTime3P) {
											// Na zaciatku sortovat podla casu STOP TIME.Potom invertovat String order by (key.time) ?
											defs[type].startTime3P = SmpArchivePQEventDB.key.Time;
										}
										continue;
									}
								}
								if (defs[type].isFindFirst) {
									arr.Add(new SmpArchivePQEventDB_NP(type, defs[type].startTime3P, defs[type].EndTime3P,
										(byte)(101), defs[type].maxExtreme, s, measName, defs[type].config));
								} else {
									defs[type].isFindFirst = true;
								}
								//nastavenie StartTime a endTIme na zaklade casu Start
								defs[type].startTime3P = SmpArchivePQEventDB.key.Time;
								defs[type].EndTime3P = SmpArchivePQEventDB.key.stopTime;
								defs[type].maxExtreme = SmpArchivePQEventDB.extreme;
								defs[type].config = SmpArchivePQEventDB.conf;
							}
						}
					}
				} else {
					// Sorted by descending stop time: the forward walk already gives descending
					// stop times, so the stop-time merge rules apply unchanged.
					foreach (SmpArchivePQEventDB SmpArchivePQEventDB in col) {
						type = SmpArchivePQEventDB.type;
						if (type < 4) {
							if (SmpArchivePQEventDB.key.phase < 4) {
								if (defs[type].isFindFirst) {//vnoreny if pri prvej podmienke true
									if (SmpArchivePQEventDB.key.stopTime >= defs[type].startTime3P) {// pokracovanie udalosti
																									 //Podmienka na posun znaceky maximalnych hdonot v ramci jednej PQ udalosti
										if (((defs[type].over == true) && (SmpArchivePQEventDB.extreme > defs[type].maxExtreme))
											|| ((defs[type].over == false) && (SmpArchivePQEventDB.extreme < defs[type].maxExtreme))) {
											defs[type].maxExtreme = SmpArchivePQEventDB.extreme;
										}
										if (SmpArchivePQEventDB.key.Time < defs[type].startTime3P) {
											//Sortovat na zaciatku podla casu STOP TIME.Potom invertovat String order by (key.time)
											defs[type].startTime3P = SmpArchivePQEventDB.key.Time;
										}
										continue;
									}
								}
								if (defs[type].isFindFirst) {
									arr.Add(new SmpArchivePQEventDB_NP(type, defs[type].startTime3P, defs[type].EndTime3P,
										(byte)(101), defs[type].maxExtreme, s, measName, defs[type].config));
								} else {
									defs[type].isFindFirst = true;
								}
								//nastavenie StartTime a endTIme na zaklade casu Start
								defs[type].startTime3P = SmpArchivePQEventDB.key.Time;
								defs[type].EndTime3P = SmpArchivePQEventDB.key.stopTime;
								defs[type].maxExtreme = SmpArchivePQEventDB.extreme;
								defs[type].config = SmpArchivePQEventDB.conf;
							}
						}
					}
				}
				// Emits each group still open after the walk, in type order 0 to 3.
				type = 0;
				for (; type < 4; type++) {
					if (defs[type].isFindFirst) {
						arr.Add(new SmpArchivePQEventDB_NP(type, defs[type].startTime3P, defs[type].EndTime3P,
							(byte)(101), defs[type].maxExtreme, s, measName, defs[type].config));
					}
				}
			}
			return arr;
		}
		/// <summary>
		/// Create object(QuadetorStructure) type of archive according to String stream, archive number and configuration.
		/// </summary>
		/// <param name="ba">String stream that contain data</param>
		/// <param name="archiveNum">Number of archive</param>
		/// <param name="cfg">Configuration</param>
		/// <returns>Object of archive.</returns>
		public static QuadetorStructure CreateArchive(ByteArray ba, byte archiveNum, SmpMeasNameDB meas,
			QuadetorStructure configs)
		{
			// Any exception from a lookup or constructor is logged and turned into null, so a
			// caller sees the same result for an unsupported archive and for a failed parse.
			try {
				var sess = meas.Session;
				// Raw data is handled before the device identification is read; configs that are
				// not SmpConfigsDB reach the constructor as null.
				if (archiveNum == ArchiveTypeT.Raw) {

					return new SmpArchiveRawDataDB(ba, sess, meas, configs as SmpConfigsDB);
				}

				// The identification decides which family of classes parses the bytes when the
				// configuration is not an SMP one.
				CIdentification Idf = meas.identifyDB.Identifycation;
				// SMP instruments
				if (configs is SmpConfigsDB) {
					// For SMP configurations the archive number alone picks the class, except that
					// the main archive also depends on the device type.
					SmpConfigsDB cnf = configs as SmpConfigsDB;
					//Create archive instance.
					switch (archiveNum) {
						case ArchiveTypeT.Main:
							// SimonsK devices use their own main-archive class; all other SMP
							// devices share SmpArchiveMainDB.
							if (Idf.isDeviceType(EDeviceType.SimonsK))
								return new SIMONArchiveMainDB(ba, cnf, sess, meas);
							else return new SmpArchiveMainDB(ba, cnf, sess, meas);
						case ArchiveTypeT.SmProfile:
							// The boolean is true for ArchiveTypeT.SmProfile and false for
							// CumProfile, so both numbers share one record class.
							return new SmpArchiveSMProfileRecDB(ba, meas, cnf, true, sess);
						case ArchiveTypeT.CumProfile:
							return new SmpArchiveSMProfileRecDB(ba, meas, cnf, false, sess);
						case ArchiveTypeT.Log:
							return new SmpArchiveLogDB(ba, sess, meas, cnf);
						case ArchiveTypeT.Pq:
							return new SmpArchivePQMainDB(ba, sess, meas, cnf);
						case ArchiveTypeT.PqEvent:
							return new SmpArchivePQEventDB(ba, sess, meas, cnf);
						case ArchiveTypeT.Jaltaro:
							return new SmpArchiveJaltaroDB(ba, sess, meas, cnf);
						case ArchiveTypeT.Pmax:
							return new SmpArchivePmaxDB(ba, sess, meas, cnf);
						case ArchiveTypeT.PqOscilogram:
							return new SmpArchivePqOscilogramDB(ba, sess, meas, cnf);
						case ArchiveTypeT.PqEventTrendArchive:
							return new SmpArchivePqEventTrendArchiveDB(ba, sess, meas, cnf);
						case ArchiveTypeT.HDO:
							return new SmpArchiveHDODB(ba, sess, meas, cnf);
						// Unknown archive numbers on SMP configurations give null.
						default:
							return null;
					}
				} else if (Idf.isDeviceType(EDeviceType.SMC2)) {
					// For the following device families, SMYZ aside, the archive number is not
					// consulted and one class per device type is built; a config of another type
					// arrives as null through the as cast.
					return new SMCActDataDB(ba, meas, configs as SMCConfigDB, sess);
				} else if (Idf.isDeviceType(EDeviceType.NRC)) {
					return new NRCstatusDB(ba, meas, configs as NRCConfigDB, sess);
				} else if (Idf.isDeviceType(EDeviceType.PA33)) {
					return new PA33ArchivedActDataDB(ba, sess, meas, configs as PA33ConfigDB);
				} else if (Idf.isDeviceType(EDeviceType.NOV10)) {
					return new NovStateDB(ba, sess, meas, configs as NovConfigDB);
				} else if (Idf.isDeviceType(EDeviceType.SMYZ)) {
					// SMYZ only supports Jaltaro and archive numbers up to CumProfile. Any other
					// number falls through to null.
					if (archiveNum == ArchiveTypeT.Jaltaro)//SMYZ
						return new SmyzJaltaroActDataDB(ba, configs as SMYConfigs, meas, sess);
					else if (archiveNum <= ArchiveTypeT.CumProfile)//SMYZ
						return new SmyzArchiveDataDB(ba, archiveNum, configs as SMYConfigs, meas, sess);
				} else if (Idf.isDeviceType(EDeviceType.Slmeria)) {
					return new SmlmnAllActDataDB(ba, configs as SmlmnConfigDB, sess, meas);
				}
				// Reached for SMYZ numbers above CumProfile other than Jaltaro, and for device
				// types not listed.
				return null;
			} catch (Exception exc) {
				log.Error("Error in CreateArchive", exc);
			}
			return null;
		}
		/// <summary>
		/// Mirror of CreateArchive that builds the _NP classes, with the same dispatch by archive
		/// number and device type. The class infos reach only the two main-archive constructors,
		/// and the SIMON variant also gets a null last argument. Errors are logged with the same
		/// message as CreateArchive and give null.
		/// </summary>
		public static QuadetorStructure CreateArchiveNP(ByteArray ba, byte archiveNum, SmpMeasNameDB meas,
			QuadetorStructure configs, ClassInfos inf)
		{
			try {
				var sess = meas.Session;
				if (archiveNum == ArchiveTypeT.Raw) {
					return new SmpArchiveRawDataDB_NP(ba, sess, meas, configs as SmpConfigsDB);
				}
				var Idf = meas.identifyDB.Identifycation;

				// SMP instruments
				if (configs is SmpConfigsDB) {
					SmpConfigsDB cnf = configs as SmpConfigsDB;
					//Create archive instance.
					switch (archiveNum) {
						case ArchiveTypeT.Main:
							if (Idf.isDeviceType(EDeviceType.SimonsK))
								return new SIMONArchiveMainDB_NP(ba, cnf, sess, meas, inf, null);
							else
								return new SmpArchiveMainDB_NP(ba, cnf, sess, meas, inf);
						case ArchiveTypeT.SmProfile:
							return new SmpArchiveSMProfileRecDB_NP(ba, meas, cnf, true, sess);
						case ArchiveTypeT.CumProfile:
							return new SmpArchiveSMProfileRecDB_NP(ba, meas, cnf, false, sess);
						case ArchiveTypeT.Log:
							return new SmpArchiveLogDB_NP(ba, sess, meas, cnf);
						case ArchiveTypeT.Pq:
							return new SmpArchivePQMainDB_NP(ba, sess, meas, cnf);
						case ArchiveTypeT.PqEvent:
							return new SmpArchivePQEventDB_NP(ba, sess, meas, cnf);
						case ArchiveTypeT.Jaltaro:
							return new SmpArchiveJaltaroDB_NP(ba, sess, meas, cnf);
						case ArchiveTypeT.Pmax:
							return new SmpArchivePmaxDB_NP(ba, sess, meas, cnf);
						case ArchiveTypeT.PqOscilogram:
							return new SmpArchivePqOscilogramDB_NP(ba, sess, meas, cnf);
						case ArchiveTypeT.PqEventTrendArchive:
							return new SmpArchivePqEventTrendArchiveDB_NP(ba, sess, meas, cnf);
						case ArchiveTypeT.HDO:
							return new SmpArchiveHDODB_NP(ba, sess, meas, cnf);
						default:
							return null;
					}
				} else if (Idf.isDeviceType(EDeviceType.SMC2)) {
					return new SMCActDataDB_NP(ba, meas, configs as SMCConfigDB, sess);
				} else if (Idf.isDeviceType(EDeviceType.NRC)) {
					return new NRCstatusDB_NP(ba, meas, configs as NRCConfigDB, sess);
				} else if (Idf.isDeviceType(EDeviceType.PA33)) {
					return new PA33ArchivedActDataDB_NP(ba, sess, meas, configs as PA33ConfigDB);
				} else if (Idf.isDeviceType(EDeviceType.NOV10)) {
					return new NovStateDB_NP(ba, sess, meas, configs as NovConfigDB);
				} else if (Idf.isDeviceType(EDeviceType.SMYZ)) {
					if (archiveNum == ArchiveTypeT.Jaltaro)//SMYZ
						return new SmyzJaltaroActDataDB_NP(ba, configs as SMYConfigs, meas, sess);
					else if (archiveNum <= ArchiveTypeT.CumProfile)//SMYZ
						return new SmyzArchiveDataDB_NP(ba, archiveNum, configs as SMYConfigs, meas, sess);
				} else if (Idf.isDeviceType(EDeviceType.Slmeria)) {
					return new SmlmnAllActDataDB_NP(ba, configs as SmlmnConfigDB, sess, meas);
				}
				return null;
			} catch (Exception exc) {
				log.Error("Error in CreateArchive", exc);
			}
			return null;
		}

		/// <summary>
		/// Descriptions whose class derives from UniversalArchiveBase are built by reflection with
		/// a (ByteArray, SmpMeasNameDB, Session) constructor and ignore cfg; all others go through
		/// CreateArchive by archive number. A class lacking that constructor makes CreateInstance
		/// throw, which is not caught here.
		/// </summary>
		public static QuadetorStructure CreateRow(ByteArray ba, ArchDescriptionDB archive,
			SmpMeasNameDB record, QuadetorStructure cfg)
		{
			if (archive.archType.IsSubclassOf(typeof(UniversalArchiveBase)))
				return Activator.CreateInstance(archive.archType, new object[] { ba, record, record.Session }) as QuadetorStructure;
			else
				return CreateArchive(ba, archive.ArchNum, record, cfg);
		}
		/// <summary>
		/// Same split as CreateRow: universal archives are still created from their own class, and
		/// clinfos is used only on the CreateArchiveNP path.
		/// </summary>
		public static QuadetorStructure CreateRowNP(ByteArray ba, ArchDescriptionDB archive,
			SmpMeasNameDB record, QuadetorStructure cfg, ClassInfos clinfos)
		{
			if (archive.archType.IsSubclassOf(typeof(UniversalArchiveBase)))
				return Activator.CreateInstance(archive.archType, new object[] { ba, record, record.Session }) as QuadetorStructure;
			else
				return CreateArchiveNP(ba, archive.ArchNum, record, cfg, clinfos);
		}
		/// <summary>
		/// Get the alloc distinct values from database.
		/// </summary>
		/// <param name="criteria">Row selection criteria.</param>
		/// <param name="typTable">Database table</param>
		/// <param name="session">Session</param>
		/// <param name="prop">Property</param>
		/// <returns></returns>
		public static object[] GetAllDistinct(CriteriaOperator criteria, Type typTable, Session session, string prop)
		{
			// The view is bound to typTable and filtered by criteria before properties are added;
			// reading Count runs the query.
			XPView view = new XPView(session, typTable);
			view.Criteria = criteria;
			// The property is grouped, fetched and sorted ascending, so the view yields one row
			// per distinct value in ascending order; values B, A, B give [A, B].
			view.Properties.Add(new ViewProperty(prop, SortDirection.Ascending, prop, true, true));
			// An empty result gives a zero-length array.
			object[] arr = new object[view.Count];
			for (int i = 0; i < arr.Length; i++) {
				arr[i] = view[i][0];
			}
			return arr;
		}

		/// <summary>
		/// Get the alloc distinct values from database.
		/// </summary>
		/// <param name="criteria">Row selection criteria.</param>
		/// <param name="typTable">Database table</param>
		/// <param name="session">Session</param>
		/// <param name="prop">Properties</param>
		/// <returns></returns>
		public static object[][] GetAllDistinct(CriteriaOperator criteria, Type typTable, Session session, string[] prop)
		{
			XPView view = new XPView(session, typTable);
			view.Criteria = criteria;
			// Grouping on every listed property returns distinct combinations, each property
			// sorted ascending; rows (1, x), (1, x), (2, y) give [1, x] and [2, y].
			for (int i = 0; i < prop.Length; i++)
				view.Properties.Add(new ViewProperty(prop[i], SortDirection.Ascending, prop[i], true, true));
			object[][] arr = new object[view.Count][];
			for (int i = 0; i < arr.Length; i++) {
				// Each inner array has one slot per view property, in the order of prop.
				arr[i] = new object[view.Properties.Count];
				for (int j = 0; j < view.Properties.Count; j++) {
					arr[i][j] = view[i][j];
				}
			}
			return arr;
		}

		/// <summary>
		/// Euclid's remainder loop: a takes b and b takes the remainder until the remainder is
		/// zero, leaving the greatest common divisor in b. For 12 and 18: 12 % 18 = 12, 18 % 12 =
		/// 6, 12 % 6 = 0, result 6. With a = 0 the first remainder is 0 and b is returned; b = 0
		/// throws DivideByZeroException.
		/// </summary>
		public static int NejvetsiSpolecnyDelitel(int a, int b)
		{
			int i = 0;
			do {
				i = a % b; a = b;
				if (i != 0) b = i;
			} while (i != 0);
			return b;
		}
		/// <summary>
		/// Least common multiple as a * |b| / gcd; for 12 and 18 this is 216 / 6 = 36.
		/// </summary>
		public static int NejmensiSpolecnyNasobek(int a, int b)
		{//Nasobek je kladny
			return a * Math.Abs(b) / NejvetsiSpolecnyDelitel(a, b);
		}
		/// <summary>
		/// Turns an archive into its persistent DB form bound to mName's session. Objects already
		/// of a DB archive class are returned unchanged; plain archives are serialized with
		/// toByteArray and parsed again by the matching DB constructor. Unknown types and
		/// exceptions are logged as fatal and give null.
		/// </summary>
		public static XPLiteObject ArchiveToArchiveDB(SmpArchiveBase arch, SmpConfigsDB configs, SmpMeasNameDB mName)
		{
			var sess = mName.Session;
			XPLiteObject retObj = null;
			try {
				// The DB classes are tested first, so an object that is already persistent comes
				// back as the same instance instead of a copy.
				if (arch is SIMONArchiveMainDB || arch is SmpArchiveMainDB ||
					arch is SmpArchiveLogDB ||
					arch is SmpArchiveJaltaroDB ||
					arch is SmpArchivePQEventDB ||
					arch is SmpArchivePQMainDB ||
					arch is SmpArchiveSMProfileRecDB ||
					arch is SmpArchivePmaxDB ||
					arch is SmpArchivePqOscilogramDB ||
					arch is SmpArchivePqEventTrendArchiveDB ||
					arch is SmpArchiveHDODB ||
					arch is SmpArchiveRawDataDB)
					return arch;
				else if (arch is SmpArchiveMain) {
					// Here the SIMON class is picked for SIMONs and SPI10 identifications, a
					// different test from the SimonsK check in CreateArchive.
					if (mName.identifyDB.Identifycation.isDeviceType(EDeviceType.SIMONs, EDeviceType.SPI10)) {
						retObj = new SIMONArchiveMainDB((arch as SmpArchiveMain).toByteArray(), configs, sess, mName);
					} else {
						retObj = new SmpArchiveMainDB((arch as SmpArchiveMain).toByteArray(), configs, sess, mName);
					}
				} else if (arch is SmpArchiveLog) {
					retObj = new SmpArchiveLogDB((arch as SmpArchiveLog).toByteArray(), sess, mName, configs);
				} else if (arch is SmpArchiveJaltaro) {
					retObj = new SmpArchiveJaltaroDB((arch as SmpArchiveJaltaro).toByteArray(), sess, mName, configs);
				} else if (arch is SmpArchivePqEvent) {
					retObj = new SmpArchivePQEventDB((arch as SmpArchivePqEvent).toByteArray(), sess, mName, configs);
				} else if (arch is SmpArchivePQMain) {
					retObj = new SmpArchivePQMainDB((arch as SmpArchivePQMain).toByteArray(), sess, mName, configs);
				} else if (arch is SmpArchiveSMProfileRec) {
					// The record's own SxMProfileN value is passed as the profile flag, so the
					// kind of profile is kept.
					retObj = new SmpArchiveSMProfileRecDB((arch as SmpArchiveSMProfileRec).toByteArray(), mName, configs,
						(arch as SmpArchiveSMProfileRec).SxMProfileN, sess);
				} else if (arch is SmpArchivePmax) {
					retObj = new SmpArchivePmaxDB((arch as SmpArchivePmax).toByteArray(), sess, mName, configs);
				} else if (arch is SmpArchivePqOscilogram) {
					retObj = new SmpArchivePqOscilogramDB((arch as SmpArchivePqOscilogram).toByteArray(), sess, mName, configs);
				} else if (arch is SmpArchivePqEventTrendArchive) {
					retObj = new SmpArchivePqEventTrendArchiveDB((arch as SmpArchivePqEventTrendArchive).toByteArray(), sess, mName, configs);
				} else if (arch is SmpArchiveHDO) {
					retObj = new SmpArchiveHDODB((arch as SmpArchiveHDO).toByteArray(), sess, mName, configs);
				} else {
					log.Fatal("Unknown archive type " + arch);
				}
			} catch (Exception exc) {
				log.Fatal("Unexpected exception.", exc);
			}
			return retObj;
		}

		/// <summary>
		/// Gets the archives info.
		/// </summary>
		/// <param name="archList">The arch list.</param>
		/// <param name="criteria">The criteria.</param>
		/// <param name="session">The session.</param>
		/// <returns></returns>
		public static ArchiveInfo[] GetArchivesInfo(ArchDescriptionDB[] archList, CriteriaOperator criteria, Session session)
		{
			// One entry per description, in the same order; each costs the count and date-range
			// queries of GetArchiveInfo, and Name is set from the description after the info is
			// built.
			ArchiveInfo[] infos = new ArchiveInfo[archList.Length];
			for (int i = 0; i < archList.Length; i++) {
				infos[i] = GetArchiveInfo(archList[i], criteria, session);
				infos[i].Name = archList[i].Name;
			}
			return infos;
		}
		/// <summary>
		/// Gets the archive info.
		/// </summary>
		/// <param name="archType">Type of the arch.</param>
		/// <param name="criteria">The criteria.</param>
		/// <param name="session">The session.</param>
		/// <returns></returns>
		public static ArchiveInfo GetArchiveInfo(ArchDescriptionDB archType, CriteriaOperator criteria, Session session)
		{
			// Two aggregate steps, a record count and a min/max time range, both filtered by
			// criteria ANDed with the description's own criteria.
			int count = GetRecordCountInDB(archType, criteria, session);
			DateRange dateRange = GetDateRangeInDB(archType, criteria, session);
			return new ArchiveInfo(count, dateRange, archType.Name);
		}
		/// <summary>
		/// Gets the archive info.
		/// </summary>
		/// <param name="archiveType">Type of the archive.</param>
		/// <param name="criteria">The criteria.</param>
		/// <param name="session">The session.</param>
		/// <returns></returns>
		public static ArchiveInfo GetArchiveInfo(Type archiveType, CriteriaOperator criteria, Session session)
		{
			// Same as the description overload, but the type is queried directly with the criteria
			// as given, and the info gets no name.
			int count = GetRecordCountInDB(archiveType, criteria, session);
			DateRange dateRange = GetDateRangeInDB(archiveType, criteria, session);
			return new ArchiveInfo(count, dateRange);
		}

		/// <summary>
		/// Gets the time of object or property time which lastly update.
		/// </summary>
		/// <param name="archNum">The arch num.</param>
		/// <param name="record">The measurement record.</param>
		/// <returns></returns>
		public static DateTime GetLastTimeInDB(byte archNum, SmpMeasNameDB record)
		{
			ArchDescriptionDB archType;
			// Archive number 12 gets no time query: the record's stored LastTime is returned if a
			// matching measurement with an archive definition exists.
			if (archNum == 12) {
				// Matches measurement names of the same object with the same measName whose
				// identification has an ArchiveDef.
				var crit = new BinaryOperator("identifyDB.objekt", record.identifyDB.objekt) &
					new BinaryOperator("measName", record.measName) & !new NullOperator("identifyDB.ArchiveDef");

				var col = new XPCollection<SmpMeasNameDB>(record.Session, crit);
				var timout = 0;
				// Waits while the session is saving, polling every 50 ms; the counter breaks after
				// 101 sleeps, about five seconds, even if saving goes on.
				while (record.Session.IsObjectsSaving) {
					System.Threading.Thread.Sleep(50);
					if (timout++ >= 100) break;
				}
				// Count runs the query after the wait; with no match a fixed fallback time is
				// returned instead of LastTime.
				if (col.Count > 0) return record.LastTime;
				return new DateTime(2000, 1, 1);
			}
			// Other numbers are resolved through a new description for the record's
			// identification, filtered to this measurement.
			archType = new ArchDescriptionDB(archNum, record.identifyDB);
			return GetLastTimeInDB(archType, GetCriteriaOperator(record) & archType.criteria, record.Session);
		}
		/// <summary>
		/// Gets the time of object or property time which lastly update.
		/// </summary>
		/// <param name="archType">The DB arch type.</param>
		/// <param name="criteria">The criteria.</param>
		/// <param name="session">The session.</param>
		/// <returns></returns>
		public static DateTime GetLastTimeInDB(ArchDescriptionDB archType, CriteriaOperator criteria, Session session)
		{
			// Universal archives keep their data in UniArchiveBinPack rows, so the last time is
			// the largest endTime among packs with this archive ID. With no packs Evaluate returns
			// no DateTime, and DateTime.MinValue is returned.
			if (typeof(UniArchiveBase).IsAssignableFrom(archType.archType)) {
				var archId = new BinaryOperator("key.ArchID", archType.ArchNum);
				var crit = (criteria & archId);
				var last = session.Evaluate(typeof(UniArchiveBinPack), CriteriaOperator.Parse("Max(endTime)"), crit);
				if (!(last is DateTime)) return DateTime.MinValue;
				return (DateTime)last;
			}
			// Other archive classes are queried on their own table with the description's criteria
			// added.
			return GetLastTimeInDB(archType.archType, criteria & archType.criteria, session);
		}
		/// <summary>
		/// Gets the count of records in database.
		/// </summary>
		/// <param name="archType">The DB arch type.</param>
		/// <param name="criteria">The criteria.</param>
		/// <param name="session">The session.</param>
		/// <returns></returns>
		public static int GetRecordCountInDB(ArchDescriptionDB archType, CriteriaOperator criteria, Session session)
		{
			// The description's criteria are ANDed with the caller's before the type-based count.
			return GetRecordCountInDB(archType.archType, criteria & archType.criteria, session);
		}
		/// <summary>
		/// Gets the date range in database.
		/// </summary>
		/// <param name="archType">The DB arch type.</param>
		/// <param name="criteria">The criteria.</param>
		/// <param name="session">The session.</param>
		/// <returns></returns>
		public static DateRange GetDateRangeInDB(ArchDescriptionDB archType, CriteriaOperator criteria, Session session)
		{
			// As in the count overload, the description's own filter is ANDed in before its class
			// is queried.
			return GetDateRangeInDB(archType.archType, criteria & archType.criteria, session);
		}
		/// <summary>
		/// Gets the count of records in database.
		/// </summary>
		/// <param name="archiveType">Type of the archive.</param>
		/// <param name="criteria">The criteria.</param>
		/// <param name="session">The session.</param>
		/// <returns></returns>
		public static int GetRecordCountInDB(Type archiveType, CriteriaOperator criteria, Session session)
		{

			// Rows of SmpSimonMainDBBase subclasses that have Data pack several records, counted
			// through RecordCount; rows without Data count as one each. Packs of 10 and 5 plus 3
			// rows without Data give 18. The base class itself fails IsSubclassOf and is counted
			// by rows.
			if (archiveType.IsSubclassOf(typeof(SmpSimonMainDBBase))) {
				object count = session.Evaluate(archiveType, CriteriaOperator.Parse("Sum(RecordCount)"),
					criteria & !new NullOperator("Data"));
				int count2 = 0;
				// A Sum over no rows is not an int, so an empty set adds 0.
				if (count is int) {
					count2 = (int)count;
				}
				count2 += (int)session.Evaluate(archiveType, CriteriaOperator.Parse("Count()"), criteria & new NullOperator("Data"));
				return count2;
			}
			// Every other type counts one per row matching criteria.
			return (int)session.Evaluate(archiveType, CriteriaOperator.Parse("Count()"), criteria);
		}

		/// <summary>
		/// Gets the date range in database.
		/// </summary>
		/// <param name="archiveType">Type of the archive.</param>
		/// <param name="criteria">The criteria.</param>
		/// <param name="session">The session.</param>
		/// <returns></returns>
		public static DateRange GetDateRangeInDB(Type archiveType, CriteriaOperator criteria, Session session)
		{
			// PQ event rows are ranged by their stop times at both ends, not by start time.
			if (archiveType == typeof(SmpArchivePQEventDB)) {
				object minTime = session.Evaluate(archiveType, CriteriaOperator.Parse("Min(key.stopTime)"), criteria);
				object maxTime = session.Evaluate(archiveType, CriteriaOperator.Parse("Max(key.stopTime)"), criteria);
				// No matching rows give a null range.
				if ((minTime == null) || (maxTime == null)) return null;
				return new DateRange((DateTime)minTime, (DateTime)maxTime);
			} else {
				object minTime = session.Evaluate(archiveType, CriteriaOperator.Parse("Min(key.Time)"), criteria);
				object maxTime = session.Evaluate(archiveType, CriteriaOperator.Parse("Max(key.Time)"), criteria);
				// For SmpSimonMainDBBase subclasses a row can end after its own key.Time, so a
				// later Max(endTime) replaces the upper bound; a last key.Time of 10:00 with
				// endTime 10:15 gives 10:15.
				if (archiveType.IsSubclassOf(typeof(SmpSimonMainDBBase))) {
					object endTime = session.Evaluate(archiveType, CriteriaOperator.Parse("Max(endTime)"), criteria);

					if (endTime is DateTime && maxTime is DateTime && (DateTime)endTime > (DateTime)maxTime)
						maxTime = endTime;
				}
				// No matching rows give a null range here as well.
				if ((minTime == null) || (maxTime == null)) return null;
				return new DateRange((DateTime)minTime, (DateTime)maxTime);
			}
		}

		/// <summary>
		/// Gets the last recorded time in database.
		/// </summary>
		/// <param name="archiveType">Type of the archive.</param>
		/// <param name="criteria">The criteria.</param>
		/// <param name="session">The session.</param>
		/// <returns></returns>
		public static DateTime GetLastTimeInDB(Type archiveType, CriteriaOperator criteria, Session session)
		{
			// PQ events report their latest stop time; an empty result gives DateTime.MinValue.
			if (archiveType == typeof(SmpArchivePQEventDB)) {
				object last = session.Evaluate(archiveType, CriteriaOperator.Parse("Max(key.stopTime)"), criteria);
				if (last != null) return (DateTime)last;
				else return DateTime.MinValue;
			} else {
				object last = session.Evaluate(archiveType, CriteriaOperator.Parse("Max(key.Time)"), criteria);
				// Same endTime extension as GetDateRangeInDB, so both agree on the upper bound.
				if (archiveType.IsSubclassOf(typeof(SmpSimonMainDBBase))) {
					object endTime = session.Evaluate(archiveType, CriteriaOperator.Parse("Max(endTime)"), criteria);

					if (endTime is DateTime && last is DateTime && (DateTime)endTime > (DateTime)last)
						last = endTime;
				}
				if (last != null) return (DateTime)last;
				else return DateTime.MinValue;
			}
		}

		/// <summary>
		/// Gets the directory in temp dir witch unique path for this app.
		/// </summary>
		/// <returns></returns>
		public static string GetAppTempPath()
		{
			// A fixed subfolder of the system temp path, the same on every call.
			return Path.Combine(
							 SystemInfo.GetTempPath(),
							 "Meterworks",
							 "ENVIS");
		}
		/// <summary>
		/// Earliest time the next sweep of sibling folders may run; shared by every call in the
		/// process, so the sweep runs at most once per hour.
		/// </summary>
		public static DateTime nextDelete = DateTime.MinValue;
		/// <summary>
		/// Creates the path for temporary files with current application.
		/// </summary>
		/// <returns></returns>
		public static string CreateNewLockedDirAndAndDeleteUnlocked(out FileStream lockFS)
		{
			// A randomly named folder under the sweep root keeps each caller's directory apart.
			string deletePath = Path.Combine(GetAppTempPath(), "DelUnlocked", Path.GetRandomFileName());
			Directory.CreateDirectory(deletePath);
			// Retry counter for when the new folder disappears before the lock file is opened.
			int rtc = 0;
			while (true) {
				try {
					// CreateNew fails if lock.bin already exists. The open stream goes to the
					// caller through lockFS, and while it stays open the file marks this folder as
					// in use.
					lockFS = new FileStream(Path.Combine(deletePath, "lock.bin"), FileMode.CreateNew);
				} catch (DirectoryNotFoundException) {
					rtc++;
					// After ten misses the DirectoryNotFoundException propagates; otherwise the
					// folder is created again and the open retried.
					if (rtc == 10) throw;
					Directory.CreateDirectory(deletePath);
					continue;
				} break;
			}

			try {
				var now = DateTime.Now;
				// Throttles the sweep; nextDelete moves an hour ahead before the sweep starts.
				if (now > nextDelete) {
					nextDelete = now.AddHours(1.0);
					// path first holds the sweep root and is then reused for each lock file;
					// GetDirectories has already read the root by then.
					string path = Path.GetDirectoryName(deletePath);
					// Every sibling folder but the new one is removed. A folder whose lock.bin is
					// still held open by its owner can fail to delete, and the empty catch leaves
					// it for a later sweep.
					foreach (var dir in Directory.GetDirectories(path)) {
						try {
							if (dir == deletePath) continue;
							path = Path.Combine(dir, "lock.bin");
							if (File.Exists(path))
								File.Delete(path);
							Directory.Delete(dir, true);
						} catch { }
					}
				}
			} catch (Exception exc) {
				// Sweep errors are only logged; the new locked directory is still returned.
				log.Error(exc);
			}

			return deletePath;
		}
		/// <summary>
		/// Gets the criteria operator for object(way tree).
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <returns>Operator, or null where is error.</returns>
		public static CriteriaOperator GetCriteriaOperator(IInstrumentList obj)
		{
			// Maps a tree node to a filter on the key.measName path at its level: measurement,
			// identification or object. Any other IInstrumentList gives null after a debug log.
			if (obj is SmpMeasNameDB)
				return new BinaryOperator("key.measName", (obj as SmpMeasNameDB).Id);
			if (obj is SmpIdentifyDB)
				return new BinaryOperator("key.measName.identifyDB", (obj as SmpIdentifyDB).Id);
			if (obj is SmpObjectDB)
				return new BinaryOperator("key.measName.identifyDB.objekt", (obj as SmpObjectDB).Id);

			log.Debug("Error in GetCriteriaOperator(object is in incorrect format)");
			return null;
		}
		/// <summary>
		/// Gets the criteria operator.
		/// </summary>
		/// <param name="typ">The type of table.</param>
		/// <param name="startTime">The start time.</param>
		/// <param name="orEqual">Standart CriteriaOperator is ">" if orEqual is set "=>".</param>
		/// <returns></returns>
		public static CriteriaOperator GetCriteriaOperator(Type typ, DateTime startTime, bool orEqual)
		{
			// Builds key.Time after startTime, strictly unless orEqual is set.
			BinaryOperatorType opType = orEqual ? BinaryOperatorType.GreaterOrEqual : BinaryOperatorType.Greater;
			var co = (CriteriaOperator)new BinaryOperator("key.Time", startTime, opType);

			// Types with an end column also match rows that start before startTime but end after
			// it: with startTime 10, a log row at Time 5 with endTime 15 passes through the
			// key.endTime term. A null typ gives the key.Time test alone.
			if (typ != null) {
				if (typ.IsSubclassOf(typeof(SmpSimonMainDBBase))) {
					co = co | new BinaryOperator("endTime", startTime, opType);
				}
				else if (typ == typeof(SmpArchiveLogDB))
					co = co | new BinaryOperator("key.endTime", startTime, opType);
				else if (typ == typeof(SmpArchivePQEventDB))
					co = co | new BinaryOperator("key.stopTime", startTime, opType);
			}

			return co;
		}
		/// <summary>
		/// Gets the criteria operator.
		/// </summary>
		/// <param name="typ">The type of table.</param>
		/// <param name="startTime">The start time.</param>
		/// <param name="endTime">The end time.</param>
		/// <returns></returns>
		public static CriteriaOperator GetCriteriaOperator(Type typ, DateTime startTime, DateTime endTime)
		{
			//for LOGs
			if (typ == typeof(SmpArchiveLogDB)) {
				// C# binds & tighter than |, so this reads (Time in (start, end]) or (endTime in
				// (start, end]): a log is selected when it starts or ends inside the window.
				return ((CriteriaOperator)new BinaryOperator("key.Time", startTime, BinaryOperatorType.Greater) &
					new BinaryOperator("key.Time", endTime, BinaryOperatorType.LessOrEqual)) |
					new BinaryOperator("key.endTime", startTime, BinaryOperatorType.Greater) &
					new BinaryOperator("key.endTime", endTime, BinaryOperatorType.LessOrEqual);
			}
			// Other types use the open-start filter above ANDed with key.Time at most endTime, so
			// a row must still start by the window's end.
			return GetCriteriaOperator(typ, startTime, false) &
				new BinaryOperator("key.Time", endTime, BinaryOperatorType.LessOrEqual);
		}
		/// <summary>
		/// Gets the criteria operator by device class.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <returns></returns>
		public static CriteriaOperator GetCriteriaOperatorByDeviceClass(CIdentification deviceType)
		{
			// Defaults to the identification reached through key.measName, the path used by
			// archive rows.
			return GetCriteriaOperatorByDeviceClass("key.measName.identifyDB", deviceType);
		}
		/// <summary>
		/// Gets the criteria operator by device class.
		/// </summary>
		/// <param name="where">The where.</param>
		/// <param name="deviceType">Type of the device.</param>
		/// <returns></returns>
		public static CriteriaOperator GetCriteriaOperatorByDeviceClass(string where, CIdentification deviceType)
		{
			// A non-empty prefix gets a dot so property names can be appended; null or empty
			// leaves the names unqualified.
			if (where != null && where != "")
				where += '.';
			// Each range adds one OR term: DeviceTypeDB between its bounds, ANDed with a
			// PropsTypeDB filter.
			CIdentification.Range[] rangs = CIdentification.GetDeviceClassRange(deviceType);
			CriteriaOperator propCrit = null;
			CriteriaOperator crit = null;
			for (int i = 0; i < rangs.Length; i++) {
				// A range whose props bounds are both 0 filters by the exact props type of
				// deviceType; for NoMeasure this branch builds no props filter.
				if (rangs[i].PropsTypeMin == 0 && rangs[i].PropsTypeMax == 0) {
					if (deviceType.propsType != EPropsType.NoMeasure)
						propCrit = new BinaryOperator(where + "PropsTypeDB", (int)deviceType.propsType);
				} else propCrit = new BetweenOperator(where + "PropsTypeDB", (int)rangs[i].PropsTypeMin, (int)rangs[i].PropsTypeMax);
				// The |= starts from null and collects the alternatives.
				crit |= new BetweenOperator(where + "DeviceTypeDB", (int)rangs[i].DeviceTypeMin, (int)rangs[i].DeviceTypeMax)
					& propCrit;
			}
			// With no ranges the result is null.
			return crit;
		}
		/// <summary>
		/// Get the XPliteObject with the first nearest time to time parameter.
		/// </summary>
		/// <param name="time">The time.</param>
		/// <param name="collection">The collection.</param>
		/// <returns>XPliteObject</returns>
		public static XPLiteObject findNearestTime(DateTime time, XPBaseCollection collection)
		{
			try {
				TimeSpan r = TimeSpan.MaxValue, delta = TimeSpan.MaxValue;
				XPLiteObject liteObj = null;
				XPMemberInfo timeMember = null;
				// Linear scan on the absolute distance to time; the strict comparison keeps the
				// first of equally near items, so with time 10 and items at 8 then 12 the item at
				// 8 is returned.
				if (collection.Count > 0) {
					// The key.Time member is looked up on the first item's class and then used for
					// every item; without such a member the result is null.
					timeMember = ((XPLiteObject)collection.BaseIndexer(0)).ClassInfo.GetMember("key.Time");
					if (timeMember != null)
						foreach (QuadetorStructure obj in collection) {
							delta = (DateTime)timeMember.GetValue(obj) - time;
							if (delta < TimeSpan.Zero)
								delta = -delta;
							if (delta < r) {
								r = delta;
								liteObj = obj;
							}//end if (Nearest time)
						}
				}
				// An empty collection returns null.
				return liteObj;
			} catch (Exception exc) {
				// Any failure is logged and yields null.
				log.Error("Error in findNearestTime", exc);
				return null;
			}
		}
		/// <summary>
		/// Find nearest time from XPBaseCollection to time.
		/// </summary>
		/// <param name="time">Time.</param>
		/// <param name="col">XPBaseCollection.</param>
		/// <returns>Return XPLiteObject with nearest time to time.</returns>
		public static XPLiteObject findNearestTime(Type typ, DateTime time, CriteriaOperator criteria, Session session)
		{
			// Two single-row queries instead of a full load: the first row at or after time, then
			// the last row before it.
			try {
				//Get the first soonest record
				SortProperty sortTime = new SortProperty("key.Time", SortingDirection.Ascending);
				CriteriaOperator timeCo = new BinaryOperator("key.Time", time, BinaryOperatorType.GreaterOrEqual);
				XPCollection col = new XPCollection(session, typ, criteria & timeCo, sortTime);
				// Limits each query to one object.
				col.TopReturnedObjects = 1;
				XPLiteObject soonest = col.Count > 0 ? col[0] as XPLiteObject : null;

				//Get the first last record
				timeCo = new BinaryOperator("key.Time", time, BinaryOperatorType.Less);
				// The same collection is reused with the opposite criteria and descending order to
				// get the nearest earlier row.
				col.Criteria = criteria & timeCo;
				col.Sorting.Clear();
				col.Sorting.Add(new SortProperty("key.Time", SortingDirection.Descending));
				XPLiteObject last = col.Count > 0 ? col[0] as XPLiteObject : null;

				// When only one side has a row it is returned; when neither has, null.
				if (null == soonest) {
					if (null == last) return null;
					else return last;
				} else if (null == last) return soonest;
				//compare the variances to determine which is closest
				TimeSpan diff1 = (DateTime)soonest.GetMemberValue("key.Time") - time;
				TimeSpan diff2 = time - (DateTime)last.GetMemberValue("key.Time");

				// Ties go to the earlier row: at time 10 with rows at 13 and 8, diff1 is 3 and
				// diff2 is 2, so the row at 8 wins; with rows at 12 and 8 the equal distances also
				// return the row at 8.
				if (diff1 < diff2) return soonest;
				return last;
			} catch (Exception exc) {
				log.Error("Error in findNearestTime", exc);
				return null;
			}
		}

		/// <summary>
		/// Logger shared by every method of this class.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(typeof(ModelFunc));
		/// <summary>
		/// Extracts the arrays.
		/// </summary>
		/// <param name="Props">The property descriptions.</param>
		/// <param name="ArcConfig">The archive configuration.</param>
		public static void ExtractArrays(List<PropertyDescEx> Props, QuadetorStructure ArcConfig, bool RemoveHarmPQS)
		{
			// Replaces, in place, each property returning float[][] or an IHarmA with one entry
			// per enabled phase and harmonic order, taken from the SMP/SIMON or the SMYZ
			// configuration. With RemoveHarmPQS set, IHarmA properties are removed without
			// replacement, and a property is also removed when no configuration branch applies.
			Type retType, baseType;


			List<PropertyDescEx> types2;
			// Both casts are tried on the same config; one of a different type leaves them null,
			// and only removal happens.
			var con = ArcConfig as SmpArcConfig;
			var smyzCon = ArcConfig as SmyzStatusDB;
			for (int i = 0; i < Props.Count; i++) {
				PropertyDescEx Prop = Props[i];
				baseType = Prop.GetBaseType();
				retType = Props[i].GetReturnType();
				var isIHarmA = typeof(IHarmA).IsAssignableFrom(retType);
				if (retType == typeof(float[][]) || isIHarmA) {
					types2 = new List<PropertyDescEx>();
					// The SMP branch runs when con is set; the SMYZ branch only when con is null.
					if (isIHarmA == false || !RemoveHarmPQS) {
						if (null != con) {
							//measure is type SIMONARCMAIN or SMPARCMAIN
							if (baseType.IsSubclassOf(typeof(SmpSimonMainDBBase)) || (baseType == typeof(SmpSimonMainDBBase))) {
								#region Extract array into arrays by harmonic phase or line and by it harmonic values
								// and can be as fW , fQ1 or fQ1
								var qd = Prop.QuantityAtribute;
								// The low six bits give the highest order, 0 to 63, and bit 7 adds
								// odd indices: 0x8A yields orders 0 to 10 (11 entries), 0x0A only
								// 0, 2, ..., 10 (6 entries).
								var maxHarm = con.harm_degree & 0x3F;
								var uqh = ((con.harm_degree & 0x80) != 0); //u0 - q0 - h0/ u2 - q2 -h2

								byte hph;
								int mask = 1;
								if (qd.userName == "U") {
									hph = 1;//Harm phase
								} else {
									// Current quantities repeat for each active feeder; voltage is
									// taken once.
									mask = con.NumberOfActiveFeeders;

									if (qd.userName == "φI" || qd.userName == "I")//default type for I
										hph = 0x10;
									else
										hph = 0x11;
								}

								// Interharmonic subgroups test the interharm enable mask, all
								// others the harm mask.
								var ah = (qd.subgroup == "Uih" || qd.subgroup == "Iih" ? con.interharm : con.harm);
								for (int j = 0; j < mask; j++) {
									for (int phase = 0; phase < 4; phase++) {
										// All bits of m must be set: for hph 0x11 at phase 2, m is
										// 0x44, so bits 2 and 6 are required. The test does not
										// depend on j, so every feeder repeats the same phases.
										var m = hph << phase;
										if ((ah & m) == m) {
											for (int k = 0; k <= maxHarm; k++) {
												// Index phase + 4 * j flattens feeder and phase:
												// feeder 1, phase 2 gives index 6.
												if (k % 2 == 0 || uqh)
													types2.Add(isIHarmA ?
														(PropertyDescEx)new PropertyDescExIHarm(Prop, phase + 4 * j, k) :
														new PropertyDescExFloatArray2(Prop, phase + 4 * j, k)
														);
											}
										}
									}
								}
								#endregion
							}
						} else if (null != smyzCon) {
							// Only SmyzArchiveDataDB and its subclasses are expanded from the SMYZ
							// status.
							if (baseType.IsSubclassOf(typeof(SmyzArchiveDataDB)) || (baseType == typeof(SmyzArchiveDataDB))) {
								types2 = new List<PropertyDescEx>();
								var qd = Prop.QuantityAtribute;
								// Boolean masks from the status, one per harmonic order and one
								// per phase; the voltage flag chooses which phase set is read.
								var orders = smyzCon.GetHarmOrders();
								var phases = smyzCon.GetHarmPhases(qd.userName == "U");
								for (int phase = 0; phase < phases.Length; phase++) {
									if (phases[phase])
										for (int ord = 0; ord < orders.Length; ord++) {
											if (orders[ord])
												types2.Add(new PropertyDescExFloatArray2(Prop, phase, ord)
													);
										}
								}
							}
						}
					}
					// The original property is replaced by its expansion at the same index, so the
					// surrounding order is kept.
					Props.RemoveAt(i);
					Props.InsertRange(i, types2);
					// Moves i to the last inserted entry so the loop's increment passes all of
					// them: with 3 entries at i = 5, i becomes 7 and the next check is 8. An empty
					// expansion steps i back one, so the element shifted into position i is
					// checked next.
					i += types2.Count - 1;
				}
			}
		}
		public static void DeleteFilesInDir(string path, string filter, bool asAdmin)
		{
			// Deletes the files in path that match filter; a missing directory returns at once.
			// Access denial, per file or when listing, is logged and remembered, while other
			// exceptions such as IOException reach the caller.
			bool isDenied = false;
			try {
				var di = new DirectoryInfo(path);
				if (!di.Exists) return;
				isDenied = false;

				// Each file is tried on its own, so one denied file does not stop the rest.
				foreach (var fi in di.GetFiles(filter))
					try {
						fi.Delete();
					} catch (UnauthorizedAccessException ae) {
						LogFnc.LogDebug(ae);
						isDenied = true;
					}
			} catch (UnauthorizedAccessException ae) {
				log.Error(ae);
				isDenied = true;
			}

			// The elevated retry runs only after a denial, only when asAdmin allows it, and only
			// when neither string holds a double quote, which would break the quoted command
			// argument.
			if (isDenied && asAdmin && path.IndexOf('"') < 0 && filter.IndexOf('"') < 0) {
				var startInfo = new ProcessStartInfo("cmd");
				// The runas verb asks the shell to start cmd elevated.
				startInfo.Verb = "runas";
				// del with /q and /f deletes quietly, read-only files included, using the same
				// path and filter.
				startInfo.Arguments = "/C del /q /f \"" + path + '\\' + filter + "\"";
				startInfo.WindowStyle = ProcessWindowStyle.Hidden;
				var proc = new Process() { StartInfo = startInfo };
				proc.Start();
				// Waits at most five seconds and ignores the exit status, so the method can return
				// before the deletion ends or after it fails.
				proc.WaitForExit(5000);
			}
		}
	}
}
