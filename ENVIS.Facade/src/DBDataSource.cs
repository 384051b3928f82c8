/*
 * Implements IDataSource over a DevExpress XPO session on SQL Server, serving archive rows, the
 * object/ident/record tree, device configs, graphs and named settings. Archive types derived from
 * UniArchiveBase go through the UniDataStoreDB built in Init. Every other archive type is queried
 * with XPO criteria built by ModelFunc and is sorted on its time key. Init must succeed before any
 * universal-archive call, because the store field stays null until then. Removal calls start
 * asynchronous work in EnvisFacade; with a date range, RemoveObjectByDate also repacks the main
 * archives and trims the universal packs itself. Settings are rows keyed by Name in a table named
 * after the setting type, read and written with parameterised SQL.
 */
using System;
using System.Linq;
using Microsoft.Data.SqlClient;
using System.ComponentModel;
using System.Collections.Generic;
using log4net;
using System.Windows.Forms;
using System.Security.Principal;
using System.IO;
using System.Threading;
using System.Reflection;
using QUADETOR;
using QUADETOR.Types;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

using ENVIS.Model;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace ENVIS.Facade
{
	public class DBDataSource : IDataSource
	{
		protected static readonly log4net.ILog Log = LogManager.GetLogger(typeof(DBDataSource));
		/// <summary>
		/// Session given to the constructor and used by most queries. Close disposes it and sets it
		/// to null, so every later call that needs it fails with a null reference.
		/// </summary>
		private DevExpress.Xpo.Session _DefaultSession;
		/// <summary>
		/// Set only when Init catches an exception; cleared on a successful Init.
		/// </summary>
		private string _ErrorMsg;
		private string _WarningMsg;
		/// <summary>
		/// Universal archive store, created by Init. Until Init succeeds, any call that reaches it
		/// with a UniArchiveBase archive throws a null reference.
		/// </summary>
		private UniDataStoreDB uds;

		public DBDataSource(DevExpress.Xpo.Session session)
		{
			_DefaultSession = session;
		}

		/// <summary>
		/// Builds a session that has its own data layer, reflection dictionary and SqlConnection,
		/// opened from the default session's connection string. Its identity map and transactions
		/// are therefore separate from the default session's. DatabaseAndSchema lets XPO create a
		/// missing database or schema. The caller owns the session and must dispose it, as
		/// RemoveUniByTime does.
		/// </summary>
		public IDisposable NewSession()
		{
			DevExpress.Xpo.Metadata.ReflectionDictionary d = new DevExpress.Xpo.Metadata.ReflectionDictionary();
			DevExpress.Xpo.DB.MSSqlConnectionProvider p = new DevExpress.Xpo.DB.MSSqlConnectionProvider(new SqlConnection(_DefaultSession.ConnectionString), DevExpress.Xpo.DB.AutoCreateOption.DatabaseAndSchema);
			return new DevExpress.Xpo.Session(new DevExpress.Xpo.SimpleDataLayer(d, p));
		}

		#region IDataSource Members
		public IDisposable DefaultSession
		{
			get
			{
				return _DefaultSession;
			}
		}

		/// <summary>
		/// Returns false; SetUnsavedChange does nothing, so no pending state exists to report.
		/// </summary>
		public bool UnsavedChanges
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// No file backs this source, so there is no file name.
		/// </summary>
		public string FileName
		{
			get
			{
				return null;
			}
		}

		public string ErrorMsg
		{
			get
			{
				return _ErrorMsg;
			}
		}

		public string WarningMsg
		{
			get
			{
				return _WarningMsg;
			}
		}

		public bool Init(BackgroundWorker bw)
		{
			// Opens the store with an empty user guid and no credentials.
			return Init(bw, Guid.Empty, null, null);
		}
		/// <summary>
		/// Returns true and clears both messages when the store is built. When building the store
		/// fails, the failure is logged, ErrorMsg is set and false is returned.
		/// </summary>
		public bool Init(BackgroundWorker bw, Guid envisUser, string eUser, string ePsw)
		{
			try
			{
				// The store is built on the default session with the given user and credentials.
				uds = new UniDataStoreDB(_DefaultSession, envisUser, eUser, ePsw);
				// The store's record-saving delegate is bound to the business layer's
				// AddRecordAndParents.
				uds.saveRecordD = new UniDataStore.SaveRecordD(EnvisFacade.GetMRetisBll.AddRecordAndParents);
			}
			catch (Exception e)
			{
				Log.Error(e);
				_ErrorMsg = e.Message;
				return false;
			}
			_ErrorMsg = null;
			_WarningMsg = null;
			return true;
		}

		/// <summary>
		/// The store is closed first because it was built over the default session. The identity
		/// map is then dropped so cached objects are released, and the session is disconnected and
		/// disposed.
		/// </summary>
		public void Close()
		{
			if (uds != null)
				uds.Close();

			_DefaultSession.DropIdentityMap();
			_DefaultSession.Disconnect();
			_DefaultSession.Dispose();
			_DefaultSession = null;
		}

		/// <summary>
		/// Universal archives are read through a RowCollection and copied into a non-loading
		/// XPCollection. Other archives are returned as a lazily loaded XPCollection filtered by
		/// record, archive criteria and range, and sorted by time.
		/// </summary>
		public DevExpress.Xpo.XPBaseCollection GetRows(SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, int MaxRows, object session, bool Preview, bool Last = false, bool AdjustRange = false)
		{
			if (archive == null)
				return null;

			// IsAssignableFrom sends UniArchiveBase and all its subclasses down the store path.
			if (typeof(UniArchiveBase).IsAssignableFrom(archive.archType))
			{

				RowCollection RC = null;
				try
				{
					// Archive numbers 200 and 201 have their own collection types. Any other
					// number uses the store's virtual archive when one exists for the record, and
					// the plain UniRowCollection otherwise.
					if (archive.ArchNum == 200)
					{
						RC = new UniCfgRowCollection(uds, record, range, session as DevExpress.Xpo.Session);
					}
					else if (archive.ArchNum == 201)
					{
						RC = new UniStatusRowCollection(uds, record, range, session as DevExpress.Xpo.Session);
					}
					else
					{
						VirtualArch VArch = uds.GetVirtualArchive(record, archive.ArchNum, session as DevExpress.Xpo.Session); 
						if(VArch != null)
						{
							RC = new VirtualRowCollection(VArch, uds, record, archive, range, session as DevExpress.Xpo.Session, MaxRows, Last, AdjustRange);
						}
						else
						{
							RC = new UniRowCollection(uds, record, archive, range, session as DevExpress.Xpo.Session, MaxRows, Last, AdjustRange);
						}
					}
					 
					
					// Loading is turned off, so the collection holds only the objects copied from
					// RC and never queries the database for UniArchiveBase rows itself.
					XPCollection<UniArchiveBase> l = new XPCollection<UniArchiveBase>(session as DevExpress.Xpo.Session);
					l.LoadingEnabled = false;
					l.TopReturnedObjects = MaxRows;
					foreach (UniArchiveBase o in RC)
					{
						l.Add(o);
					}
					return l;
				}
				finally
				{	
					// If no RC was created because a constructor threw, the store's transaction on
					// this session is rolled back. Otherwise RC is disposed, and a rollback
					// happens only when Dispose throws, after which the exception is rethrown.
					if (RC == null)
					{
						uds.RollBackTransaction(session as DevExpress.Xpo.Session);
					}
					else
					{
						try 
						{
							RC.Dispose();
						}
						catch
						{
							uds.RollBackTransaction(session as DevExpress.Xpo.Session);
							throw;
						}
						
					}
				}
			}
			else
			{
				// GetCorrect may yield null; a null range adds no time filter below.
				range = DateRange.GetCorrect(range);
				if ((session as DevExpress.Xpo.Session) == null)
					return null;
				// c starts as null; in XPO, null combined with &= yields the other operand, so the
				// first condition simply becomes the criteria.
				CriteriaOperator c = null;
				if (record != null)
					c &= ModelFunc.GetCriteriaOperator(record);
				c &= archive.criteria;

				if (range != null)
				{
					c &= ModelFunc.GetCriteriaOperator(archive.archType, range.DateMin, range.DateMax);
				}
				DevExpress.Xpo.Session s = session as DevExpress.Xpo.Session;

				DevExpress.Xpo.XPBaseCollection l;
                if (archive.archType == typeof(SmpArchiveLogDB))
                {
                    l = new XPCollection(s, archive.archType, c, null);
                }
                else
                {
                    l = new XPCollection(s, archive.archType, c, null);
                }

				// Last matters only when a row limit exists. With MaxRows 0 the rows are always
				// ascending.
				Last = Last && MaxRows > 0;
				DevExpress.Xpo.DB.SortingDirection direction = Last ? DevExpress.Xpo.DB.SortingDirection.Descending : DevExpress.Xpo.DB.SortingDirection.Ascending;
				// PQ event archives are ordered by key.stopTime; every other archive type is
				// ordered by key.Time.
				if (archive.archType == typeof(SmpArchivePQEventDB))
					l.Sorting.Add(new SortProperty("key.stopTime", direction));
				else
					l.Sorting.Add(new SortProperty("key.Time", direction));
				l.TopReturnedObjects = MaxRows;

				// Packed main archives are expanded into single rows within the range unless
				// Preview is set. The packed collection is disposed, and the expanded collection
				// is returned in its place.
				if (!Preview && archive.archType.IsSubclassOf(typeof(SmpSimonMainDBBase)))
				{
					DateTime begin = DateTime.MinValue;
					DateTime end = DateTime.MaxValue;
					if (range != null)
					{
						begin = range.DateMin;
						end = range.DateMax;
					}
					XPBaseCollection xpmc = SmpMainPack.getAllExpandCollection(l, MaxRows, begin, end, Last);
					l.Dispose();
					return xpmc;
				}
				// Descending order with TopReturnedObjects picks the newest MaxRows rows. These
				// are loaded now, then loading is disabled before the sort is swapped to
				// ascending, so only the loaded rows are reordered. For example, MaxRows 100 with
				// Last returns the 100 newest rows, oldest first.
				if (Last)
				{
					l.Load();
					l.LoadingEnabled = false;
					l.Sorting.Clear();
					if (archive.archType == typeof(SmpArchivePQEventDB))
						l.Sorting.Add(new SortProperty("key.stopTime", DevExpress.Xpo.DB.SortingDirection.Ascending));
					else
						l.Sorting.Add(new SortProperty("key.Time", DevExpress.Xpo.DB.SortingDirection.Ascending));
				}
				return l;
			}

		}

		/// <summary>
		/// Returns the children of parent, or the root objects when parent is null, sorted by
		/// objekt name. The query runs on DataLayerHelper.DALSession, and each object is reloaded
		/// so values cached in that session are refreshed.
		/// </summary>
		public SmpObjectDB[] GetObjects(SmpObjectDB parent)
		{
			XPCollection<SmpObjectDB> l = new XPCollection<SmpObjectDB>(DataLayerHelper.DALSession);
			l.Sorting.Add(new SortProperty("objekt", DevExpress.Xpo.DB.SortingDirection.Ascending));
			if (parent == null)
			{
				l.Criteria = new NullOperator("Parent");
			}
			else
			{
				l.Criteria = new BinaryOperator("Parent", parent, BinaryOperatorType.Equal);
			}

			// Reading Count loads the collection, so the array is sized from the query result.
			SmpObjectDB[] objectdbs = new SmpObjectDB[l.Count];
			for (int i = 0; i < objectdbs.Length; i++)
			{
				SmpObjectDB smpObjectDB = l[i];
				smpObjectDB.Reload();
				objectdbs[i] = smpObjectDB;
			}
			return objectdbs;
		}

		public SmpObjectDB[] GetObjects()
		{
			// Same as above but with no Parent filter, so every object is returned.
			XPCollection<SmpObjectDB> l = new XPCollection<SmpObjectDB>(DataLayerHelper.DALSession);
			l.Sorting.Add(new SortProperty("objekt", DevExpress.Xpo.DB.SortingDirection.Ascending));
			SmpObjectDB[] objectdbs = new SmpObjectDB[l.Count];
			for (int i = 0; i < objectdbs.Length; i++)
			{
				SmpObjectDB smpObjectDB = l[i];
				smpObjectDB.Reload();
				objectdbs[i] = smpObjectDB;
			}
			return objectdbs;
		}

		public SmpIdentifyDB[] GetIdents(SmpObjectDB objekt)
		{
			// Idents are sorted by IdentifyString, then by DeviceNo. A null objekt leaves the
			// criteria empty, so all idents are returned.
			XPCollection<SmpIdentifyDB> l = new XPCollection<SmpIdentifyDB>(DataLayerHelper.DALSession);
			l.Sorting.Add(new SortProperty("IdentifyString", DevExpress.Xpo.DB.SortingDirection.Ascending));
			l.Sorting.Add(new SortProperty("DeviceNo", DevExpress.Xpo.DB.SortingDirection.Ascending));
			if (objekt != null)
				l.Criteria = new BinaryOperator("objekt", objekt, BinaryOperatorType.Equal);

			SmpIdentifyDB[] identifydbs = new SmpIdentifyDB[l.Count];
			for (int i = 0; i < identifydbs.Length; i++)
			{
				SmpIdentifyDB smpIdentifyDB = l[i];
				smpIdentifyDB.Reload();
				identifydbs[i] = smpIdentifyDB;
			}
			return identifydbs;
		}

		public SmpMeasNameDB[] GetRecords(SmpObjectDB objekt)
		{
			// Unlike the other overloads, this one runs on the default session and does not
			// reload. Matching goes through identifyDB.objekt, so only records whose ident sits
			// directly on objekt are returned, not records of child objects.
			XPCollection<SmpMeasNameDB> l = new XPCollection<SmpMeasNameDB>(_DefaultSession);
			l.Sorting.Add(new SortProperty("measName", DevExpress.Xpo.DB.SortingDirection.Ascending));
			if (objekt != null)
				l.Criteria = new BinaryOperator("identifyDB.objekt", objekt, BinaryOperatorType.Equal);

			SmpMeasNameDB[] recorddbs = new SmpMeasNameDB[l.Count];
			for (int i = 0; i < recorddbs.Length; i++)
			{
				 recorddbs[i] = l[i];
			}
			return recorddbs;
		}

		public SmpMeasNameDB[] GetRecords(SmpIdentifyDB ident)
		{
			// Records of one ident, or all records when ident is null, reloaded from DALSession.
			XPCollection<SmpMeasNameDB> l = new XPCollection<SmpMeasNameDB>(DataLayerHelper.DALSession);
			l.Sorting.Add(new SortProperty("measName", DevExpress.Xpo.DB.SortingDirection.Ascending));
			if (ident != null)
				l.Criteria = new BinaryOperator("identifyDB", ident, BinaryOperatorType.Equal);

			SmpMeasNameDB[] recorddbs = new SmpMeasNameDB[l.Count];
			for (int i = 0; i < recorddbs.Length; i++)
			{
				SmpMeasNameDB smpMeasNameDB = l[i];
				smpMeasNameDB.Reload();
				recorddbs[i] = smpMeasNameDB;
			}
			return recorddbs;
		}

		/// <summary>
		/// Returns the distinct records that have rows in the archive for objekt, within range when
		/// one is given. arch must not be null because its type is read at once.
		/// </summary>
		public SmpMeasNameDB[] GetRecords(SmpObjectDB objekt, ArchDescriptionDB arch, DateRange range)
		{
			range = DateRange.GetCorrect(range);
			CriteriaOperator c = ModelFunc.GetCriteriaOperator(objekt);
			Type t = arch.archType;
			if (range != null)
			{
				// A universal archive is queried through UniArchiveBinPack, matching packs that
				// overlap the range: each pack must end after DateMin and start at or before
				// DateMax. With a range of 10:00–11:00, a pack running 09:50–10:05 matches, but
				// one ending at exactly 10:00 does not.
				if (arch.archType == typeof(UniArchiveBase))
				{
					t = typeof(UniArchiveBinPack);
					c &= new BinaryOperator("endTime", range.DateMin, BinaryOperatorType.Greater) &
							new BinaryOperator("key.Time", range.DateMax, BinaryOperatorType.LessOrEqual);
				}
				else
				{
					c &= ModelFunc.GetCriteriaOperator(arch.archType, range.DateMin, range.DateMax);
				}
			}
			object[] l = ModelFunc.GetAllDistinct(c, t, _DefaultSession, "key.measName");
			SmpMeasNameDB mn;
			List<SmpMeasNameDB> ret = new List<SmpMeasNameDB>();
			foreach (object i in l)
			{
				// Each distinct key is turned back into its record; keys with no matching record
				// are skipped.
				mn = _DefaultSession.GetObjectByKey<SmpMeasNameDB>(i);
				if (mn != null)
					ret.Add(mn);
			}

			return ret.ToArray();
		}

		public int GetRowsCount(IInstrumentList obj, ArchDescriptionDB archive)
		{
			// A record on a UniArchiveBase archive is counted by the store. Every other case
			// counts matching rows in the archive table through ModelFunc.
			if (obj is SmpMeasNameDB && archive != null && archive.archType == typeof(UniArchiveBase))
				return (int)DataStore.GetRowsCount(obj as SmpMeasNameDB, archive.ArchNum, _DefaultSession);
			else
			{
				CriteriaOperator c = null;
				if (obj != null)
					c = ModelFunc.GetCriteriaOperator(obj);
				return ModelFunc.GetRecordCountInDB(archive, c, _DefaultSession);
			}
		}

		public DateRange GetDateRange(IInstrumentList obj, ArchDescriptionDB archive, object session)
		{
			// Universal archives ask the store. Otherwise the range is computed by ModelFunc on
			// the given session; a non-XPO session object becomes null there.
			if (archive != null && archive.archType == typeof(UniArchiveBase))
				return uds.GetDateRange(obj, archive.ArchNum);
			else
			{
				Session _session = session as Session;
				CriteriaOperator c = null;
				if (obj != null)
					c &= ModelFunc.GetCriteriaOperator(obj); 

				return ModelFunc.GetDateRangeInDB(archive, c, _session);
			}
		}

		public int GetObjectsCount()
		{
			// Counts every row of the type in the default session, with no filter.
			return ModelFunc.GetRecordCountInDB(typeof(SmpObjectDB), null, _DefaultSession);
		}

		public int GetIdentsCount()
		{
			return ModelFunc.GetRecordCountInDB(typeof(SmpIdentifyDB), null, _DefaultSession);
		}

		public int GetRecordsCount()
		{
			return ModelFunc.GetRecordCountInDB(typeof(SmpMeasNameDB), null, _DefaultSession);
		}

		public ArchiveInfo GetArchiveInfoByDeviceClass(IInstrumentList obj, ArchDescriptionDB arch)
		{
			CriteriaOperator c = null;
			// The device-class filter is applied only for an SmpObjectDB or a null obj. For idents
			// and records, only obj's own criteria apply.
			if (obj is SmpObjectDB || obj == null)
				c &= ModelFunc.GetCriteriaOperatorByDeviceClass(arch.devType);
			if (obj != null)
				c &= ModelFunc.GetCriteriaOperator(obj);
			return ModelFunc.GetArchiveInfo(arch, c, _DefaultSession);
		}

		/// <summary>
		/// Finds the row nearest to time: at or before it when Descending is set, at or after it
		/// otherwise. The time is first converted with QuadetorDateTimeToSqlTime. A null record,
		/// archive or archive type returns null.
		/// </summary>
		public QuadetorStructure FindRow(SmpMeasNameDB record, ArchDescriptionDB archive, bool Descending, DateTime time, bool Preview, object session)
		{
			if (record == null || archive == null || archive.archType == null)
				return null;

			DevExpress.Xpo.Session _session = session as DevExpress.Xpo.Session;

			time = QUADETORTime.QuadetorDateTimeToSqlTime(time);
			if (archive.archType == typeof(UniArchiveBase))
				return uds.FindRow(record, archive, Descending, time, session as DevExpress.Xpo.Session);
			else
			{
				CriteriaOperator c = ModelFunc.GetCriteriaOperator(record) & archive.criteria;

				XPBaseCollection l = null;

				// Log and PQ event archives have both a start and an end time. They go through
				// GetNearestAdv with the matching end-time property, and the direction is inverted
				// into its greater flag.
				if (archive.archType == typeof(SmpArchiveLogDB))
					return GetNearestAdv(archive, "key.endTime", !Descending, time, c, _session);
				else if (archive.archType == typeof(SmpArchivePQEventDB))
					return GetNearestAdv(archive, "key.stopTime", !Descending, time, c, _session);
				else
				{
					if (Descending)
					{
						BinaryOperator o = new BinaryOperator("key.Time", time, BinaryOperatorType.LessOrEqual);
						l = new XPCollection(_session, archive.archType, c & o, new SortProperty("key.Time", DevExpress.Xpo.DB.SortingDirection.Descending));
					}
					else
					{
						// The forward search uses ModelFunc's time criterion rather than a plain
						// comparison on key.Time.
						c &= ModelFunc.GetCriteriaOperator(archive.archType, time, true);
						l = new XPCollection(_session, archive.archType, c, new SortProperty("key.Time", DevExpress.Xpo.DB.SortingDirection.Ascending));
					}
					// Only the single nearest row is fetched; Count triggers that load, and an
					// empty result leaves kmbs null.
					l.TopReturnedObjects = 1;

					QuadetorStructure kmbs = null;
					if (l.Count > 0)
						kmbs = l.BaseIndexer(0) as QuadetorStructure;
					// Unless Preview is set, a packed main row is searched internally for the row
					// nearest time in the same direction.
					if (!Preview && kmbs is SmpSimonMainDBBase)
						return SmpMainPack.findObject(kmbs as SmpSimonMainDBBase, time, !Descending);
					return kmbs;
				}
			}
		}

		/// <summary>
		/// Runs two queries: the row nearest time by start (key.Time) and the row nearest time by
		/// the end property named in stopTime, both in the same direction. If only one query finds
		/// a row, that row is returned.
		/// </summary>
		private QuadetorStructure GetNearestAdv(ArchDescriptionDB archive, string stopTime, bool greater, DateTime time, CriteriaOperator criteria, Session session)
		{
			BinaryOperatorType bot = BinaryOperatorType.LessOrEqual;
			if (greater)
				bot = BinaryOperatorType.GreaterOrEqual;

			DevExpress.Xpo.DB.SortingDirection dir = DevExpress.Xpo.DB.SortingDirection.Descending;
			if (greater)
				dir = DevExpress.Xpo.DB.SortingDirection.Ascending;

			CriteriaOperator c = new BinaryOperator("key.Time", time, bot);
			XPBaseCollection l = new XPCollection(session, archive.archType, criteria & c, new SortProperty("key.Time", dir));
			l.TopReturnedObjects = 1;
			QuadetorStructure start = (l.Count > 0) ? l.BaseIndexer(0) as QuadetorStructure : null;

			c = new BinaryOperator(stopTime, time, bot);
			l = new XPCollection(session, archive.archType, criteria & c, new SortProperty(stopTime, dir));
			l.TopReturnedObjects = 1;
			QuadetorStructure stop = (l.Count > 0) ? l.BaseIndexer(0) as QuadetorStructure : null;

			if (start != null)
			{
				if (stop == null)
					return start;
				// When both rows exist, the start row's DateMin is compared with the stop row's
				// DateMax. Going forward the earlier one wins, going backward the later one, and
				// ties go to the start row. A row with no date range gets the farthest value, so
				// it loses unless both ranges are missing. Example going forward from 10:00: a
				// start at 10:05 versus an end at 10:02 returns the stop row.
				DateTime max = greater ? DateTime.MaxValue : DateTime.MinValue;
				DateRange t1 = start.GetDateRange();
				DateTime time1 = t1 == null ? max : t1.DateMin;
				DateRange t2 = stop.GetDateRange();
				DateTime time2 = t2 == null ? max : t2.DateMax;

				if(greater)
				{
					if (time1 <= time2)
						return start;
					else
						return stop;
				}
				else
				{
					if (time1 >= time2)
						return start;
					else
						return stop;
				}
			}
			else
				return stop;
		}

		/// <summary>
		/// archive must not be null. Universal archives are checked by the store; others through a
		/// cursor over record, range and archive criteria.
		/// </summary>
		public bool ExistSomeArchives(IInstrumentList obj, ArchDescriptionDB archive, DateRange range)
		{
			range = DateRange.GetCorrect(range);
			if (typeof(UniArchiveBase).IsAssignableFrom(archive.archType))
				return DataStore.ExistSomeArchives(obj, archive.ArchNum, range, _DefaultSession);

			CriteriaOperator c = ModelFunc.GetCriteriaOperator(obj);
			if (range != null)
				c &= ModelFunc.GetCriteriaOperator(archive.archType, range.DateMin, range.DateMax);
			XPCursor xp = new XPCursor(_DefaultSession, archive.archType, c & archive.criteria, new SortProperty[0]);
			// One object per page keeps the cursor from fetching a larger page just for this
			// existence check.
			xp.PageSize = 1;
			return xp.Count > 0;
		}

		/// <summary>
		/// Overload without a range: any single matching row means true.
		/// </summary>
		public bool ExistSomeArchives(SmpObjectDB record, ArchDescriptionDB archive)
		{
			CriteriaOperator c = ModelFunc.GetCriteriaOperator(record);
			return _DefaultSession.FindObject(archive.archType, c & archive.criteria) != null;
		}

		/// <summary>
		/// Resolves the main archive type from archive number 0 of the record's device
		/// identification. It returns null when that type is not a packed main archive.
		/// </summary>
		public SmpArcConfigDB[] GetAllArcConfigs(SmpMeasNameDB record)
		{
			ArchDescriptionDB arch = new ArchDescriptionDB(0, ((SmpIdentify)record.identifyDB).Identifycation);
			if (!arch.archType.IsSubclassOf(typeof(SmpSimonMainDBBase)))
				return null;
			CriteriaOperator c = ModelFunc.GetCriteriaOperator(record);
			object[] l = ModelFunc.GetAllDistinct(c, arch.archType, _DefaultSession, "conf.arcConfig");
			List<SmpArcConfigDB> r = new List<SmpArcConfigDB>();
			// The distinct conf.arcConfig values must be ints; the foreach casts each one.
			foreach (int i in l)
			{
				r.Add(_DefaultSession.GetObjectByKey<SmpArcConfigDB>(i));
			}
			return r.ToArray();

		}

        /// <summary>
        /// With an archive, only that archive is cleared for the record, ident or object, and an
        /// object also needs a device class or nothing is started. Without an archive, the whole
        /// record or ident is removed. An object is removed completely when devClass is null, or
        /// only its data of that device class otherwise. Any other obj type, including null,
        /// returns null.
        /// </summary>
        public QUADETOR.Types.IQuadetorAsyncResult RemoveArchive(IInstrumentList obj, ArchDescriptionDB arch, QUADETOR.Lib.CIdentification devClass, QUADETOR.Types.IAsyncTaskFinishedCallback callbackInstance)
        {
            if (arch != null)
            {
                if (obj is SmpMeasNameDB)
                {
                    return EnvisFacade.Instance.ClearSelectedArchiveBy(arch, SmpMeasurePathObjectTypes.Measure, ((SmpMeasNameDB)obj).Id, callbackInstance);
                }
                else if (obj is SmpIdentifyDB)
                {
                    return EnvisFacade.Instance.ClearSelectedArchiveBy(arch, SmpMeasurePathObjectTypes.Identity, ((SmpIdentifyDB)obj).Id, callbackInstance);
                }
                else if (obj is SmpObjectDB)
                {
                    if (devClass == null)
                        return null;
                    return EnvisFacade.Instance.ClearSelectedArchiveBy(arch, SmpMeasurePathObjectTypes.Object, ((SmpObjectDB)obj).Id, callbackInstance);
                }
            }
            else
            {
                if (obj is SmpMeasNameDB)
                {
                    return EnvisFacade.Instance.AsynRemoveObj(((SmpMeasNameDB)obj).Id, SmpMeasurePathObjectTypes.Measure, callbackInstance);
                }
                else if (obj is SmpIdentifyDB)
                {
                    return EnvisFacade.Instance.AsynRemoveObj(((SmpIdentifyDB)obj).Id, SmpMeasurePathObjectTypes.Identity, callbackInstance);
                }
                else if (obj is SmpObjectDB)
                {
                    if (devClass == null)
                    {
                        return EnvisFacade.Instance.AsynRemoveObj(((SmpObjectDB)obj).Id, SmpMeasurePathObjectTypes.Object, callbackInstance);
                    }
                    else
                    {
                        return EnvisFacade.Instance.AsynClearObjByDeviceClass(((SmpObjectDB)obj).Id, devClass, callbackInstance);
                    }
                }
            }
            return null;
        }

		/// <summary>
		/// Walks the Parent tree breadth first, one query per level: a single parent uses an
		/// equality test, several use an InOperator. The ids set holds obj's own Id plus every
		/// descendant found. Only Ids not yet in the set are queried again, so a repeated object
		/// cannot restart the walk. Example: A has children B and C, and B has child D. The rounds
		/// find {B,C}, then {D}, then nothing, leaving ids {A,B,C,D}. With obj null the walk starts
		/// from the root objects, and no starting Id is added.
		/// </summary>
		private List<SmpObjectDB> GetAllChilObjects(SmpObjectDB obj, Session s, out HashSet<int> ids)
		{
			List<SmpObjectDB> l = new List<SmpObjectDB>();
			List<SmpObjectDB> l1 = new List<SmpObjectDB>();
			ids = new HashSet<int>();
			CriteriaOperator cr;
			if (obj == null)
			{
				cr = new NullOperator("Parent");
			}
			else
			{
				cr = new BinaryOperator("Parent", obj.Id);
				ids.Add(obj.Id);
				l1.Add(obj);
			}

			while (true)
			{
				using (XPCollection<SmpObjectDB> xpc = new XPCollection<SmpObjectDB>(s, cr))
				{
					foreach (SmpObjectDB o in xpc)
					{
                        if (!ids.Contains(o.Id))
                        {
                            ids.Add(o.Id);
                            l.Add(o);
                        }
					}
				}
				l1.AddRange(l);
				int c = l.Count;
				if (c == 0)
					return l;
				if (c == 1)
					cr = new BinaryOperator("Parent", l[0].Id);
				else
					cr = new InOperator("Parent", l);
				l.Clear();
			}
		}

		/// <summary>
		/// Builds the record criteria from obj's type: a record matches its own Id, an ident
		/// matches its records, and an object matches records of the object and all its
		/// descendants. A null obj returns every record; an unknown type returns null.
		/// </summary>
		private SmpMeasNameDB[] GetRecords(IInstrumentList obj, Session s)
		{
			CriteriaOperator c;
			if (obj == null)
				c = null;
			else
			{
				SmpMeasNameDB r = obj as SmpMeasNameDB;
				if (r != null)
					c = new BinaryOperator("Id", r.Id);
				else
				{
					SmpIdentifyDB id = obj as SmpIdentifyDB;
					if (id != null)
						c = new BinaryOperator("identifyDB", id.Id);
					else
					{
						SmpObjectDB o = obj as SmpObjectDB;
						if (o != null)
						{
							HashSet<int> ids;
							GetAllChilObjects(o, s, out ids);
							c = new InOperator("identifyDB.objekt", ids);
						}
						else
							return null;
					}
				}
			}
            using (XPCollection<SmpMeasNameDB> xpc = new XPCollection<SmpMeasNameDB>(s, c))
            {
                // Count loads the collection, so the array exactly fits the enumerated records.
                int i = xpc.Count;
                int j = 0;
                SmpMeasNameDB[] ret = new SmpMeasNameDB[i];
                foreach (SmpMeasNameDB m in xpc)
                {
                    ret[j++] = m;
                }
                return ret;
            }
		}

		/// <summary>
		/// Removes universal archive data in range for obj's records. The work runs in a separate
		/// session and one store transaction, which is rolled back and rethrown on any error. A
		/// null range or an unsupported obj type does nothing.
		/// </summary>
		private void RemoveUniByTime(IInstrumentList obj, DateRange range)
		{
			if (range == null)
				return;

			Session s = null;
			try
			{
				s = NewSession() as Session;
				// Selects packs overlapping the range. The 400 ms extension is not added when
				// DateMax is in year 9999, because AddMilliseconds beyond DateTime.MaxValue
				// throws.
				CriteriaOperator c =
					new BinaryOperator("key.Time", range.DateMax.Year >= 9999? range.DateMax: range.DateMax.AddMilliseconds(400), BinaryOperatorType.LessOrEqual) &
					new BinaryOperator("endTime", range.DateMin, BinaryOperatorType.GreaterOrEqual);
				SmpMeasNameDB m = obj as SmpMeasNameDB;
				if (m != null)
					c &= new BinaryOperator("key.measName", m.Id, BinaryOperatorType.Equal);
				else
				{
					SmpIdentifyDB i = obj as SmpIdentifyDB;
					if (i != null)
						c &= new BinaryOperator("key.measName.identifyDB", i.Id, BinaryOperatorType.Equal);
					else
					{
						SmpObjectDB o = obj as SmpObjectDB;
						if (o != null)
						{
							HashSet<int> ids;
							GetAllChilObjects(o, s, out ids);
							c &= new InOperator("key.measName.identifyDB.objekt", ids);
						}
						else
							return;
					}
				}
				object tx = DataStore.BeginTransaction(s);
				using (XPView xpv = new XPView(s, typeof(UniArchiveBinPack)))
				{
					xpv.Criteria = c;
					// Both properties are grouped, so the view yields one record per distinct
					// (record, archive) pair, each handled once below.
					xpv.Properties.Add(new ViewProperty("key.measName", SortDirection.None, "key.measName", true, true));
					xpv.Properties.Add(new ViewProperty("key.ArchID", SortDirection.None, "key.ArchID", true, true));
					foreach (ViewRecord r in xpv)
					{
						RemoveRecArchByTime(r[0], r[1], range, s, tx);
					}
				}
				DataStore.CommitTransaction(s);
			}
			catch
			{
				if (s != null)
					DataStore.RollBackTransaction(s);
				throw;
			}
			finally
			{
				s.Disconnect();
				s.DropIdentityMap();
				s.Dispose();
				s = null;
				// After the session is disposed, a collection of all generations is requested.
				// Optimized mode lets the runtime skip it when it judges the collection
				// unproductive.
				GC.Collect(GC.MaxGeneration, GCCollectionMode.Optimized);
			}
		}

		/// <summary>
		/// Acts only when the view returned an int record key and a byte archive number, and the
		/// record still exists.
		/// </summary>
		private void RemoveRecArchByTime(object recIDObj, object archObj, DateRange range, Session s, object txCon)
		{
			if (recIDObj is int)
			{
				int recID = (int)recIDObj;
				if (archObj is byte)
				{
					byte archNum = (byte)archObj;

					SmpMeasNameDB measName = s.GetObjectByKey<SmpMeasNameDB>(recID);
					if (measName == null)
						return;

					DateRange range1;
					bool checkRowExists;
					// The store supplies range1, the range actually deleted, which may differ from
					// the requested range.
					range1 = DataStore.GetDataRange(measName, archNum, range, s, txCon, out checkRowExists);

					// First deletes, in SQL, every pack lying wholly inside range1. The colons in
					// the format are quoted so the culture's time separator cannot change the
					// literal.
					s.ExecuteNonQuery(string.Format("DELETE FROM dbo.[UniArchiveBinPack] WHERE keymeasName = {0} AND keyArchID = {1} " +
						"AND keyTime >= '{2:yyyy-MM-dd HH':'mm':'ss.fff}' AND endTime <= '{3:yyyy-MM-dd HH':'mm':'ss.fff}'",
						recID, archNum, range1.DateMin, range1.DateMax));

					// The rounded bounds then select the packs that contain either end of range1.
					// Those packs lie only partly inside, so they are trimmed by RemoveByTimeDB
					// instead of deleted.
					DateTime minTime = QUADETORConvert.RoundDownMSDateTime2ToDateTime(range1.DateMin);
					DateTime maxTime = QUADETORConvert.RoundUpMSDateTime2ToDateTime(range1.DateMax);
					
					CriteriaOperator c = new BinaryOperator("key.measName", recID) &
						new BinaryOperator("key.ArchID", archNum) &
						(new BinaryOperator("key.Time", maxTime, BinaryOperatorType.LessOrEqual) & new BinaryOperator("endTime", maxTime, BinaryOperatorType.GreaterOrEqual) |
						new BinaryOperator("key.Time", minTime, BinaryOperatorType.LessOrEqual) & new BinaryOperator("endTime", minTime, BinaryOperatorType.GreaterOrEqual));
					using (XPCollection<UniArchiveBinPack> xpc = new XPCollection<UniArchiveBinPack>(s, c))
					{
						foreach (UniArchiveBinPack uabp in xpc)
							uabp.RemoveByTimeDB(range1);
					}
				}
			}
		}

		/// <summary>
		/// Starts the asynchronous removal through the business layer and returns its handle. A
		/// null or unsupported obj returns null and removes nothing. With a range, the main
		/// archives are also repacked and universal packs trimmed here, synchronously, before
		/// returning.
		/// </summary>
		public IQuadetorAsyncResult RemoveObjectByDate(IInstrumentList obj, DateRange range, IAsyncTaskFinishedCallback callbackInstance)
		{
			range = DateRange.GetCorrect(range);
            IQuadetorAsyncResult ret = null;
			if (obj == null)
				return null;
			else if (obj is SmpMeasNameDB)
				ret = EnvisFacade.GetMRetisBll.AsynRemoveObj(((SmpMeasNameDB)obj).Id, SmpMeasurePathObjectTypes.Measure, range, callbackInstance);
			else if (obj is SmpObjectDB)
				ret = EnvisFacade.GetMRetisBll.AsynRemoveObj(((SmpObjectDB)obj).Id, SmpMeasurePathObjectTypes.Object, range, callbackInstance);
			else if (obj is SmpIdentifyDB)
				ret = EnvisFacade.GetMRetisBll.AsynRemoveObj(((SmpIdentifyDB)obj).Id, SmpMeasurePathObjectTypes.Identity, range, callbackInstance);
			else
				return null;
			if (range != null)
			{
				CriteriaOperator c = ModelFunc.GetCriteriaOperator(obj);
                // & binds tighter than |, so this adds obj AND (row spans DateMax OR row spans
                // DateMin). With a range of 10:00–11:00, a row covering 10:50–11:10 matches the
                // first arm and one covering 09:50–10:10 matches the second. A row wholly inside
                // the range matches neither.
                c &= new BinaryOperator("key.Time", range.DateMax, BinaryOperatorType.LessOrEqual) & new BinaryOperator("endTime", range.DateMax, BinaryOperatorType.Greater) |
                        new BinaryOperator("key.Time", range.DateMin, BinaryOperatorType.Less) & new BinaryOperator("endTime", range.DateMin, BinaryOperatorType.GreaterOrEqual);
				RemoveFromPack(range, c, true);
				RemoveFromPack(range, c, false);
				RemoveUniByTime(obj, range); 
			}
            return ret;
		}

		#region RemoveFromPack
		/// <summary>
		/// Expands the matching packed main rows (SIMON or Smp table) into single rows, deletes the
		/// packs, and repacks the rows outside the range. Expansion happens before the delete so
		/// the row data is still readable. If expansion yields null, nothing is deleted.
		/// </summary>
		void RemoveFromPack(DateRange range, CriteriaOperator critera, bool SIMON)
		{
			XPBaseCollection l = null;
			if (SIMON)
			{
				l = new XPCollection<SIMONArchiveMainDB>(_DefaultSession, critera);
			}
			else
			{
				l = new XPCollection<SmpArchiveMainDB>(_DefaultSession, critera);
			}
			XPBaseCollection xpb = SmpMainPack.getAllExpandCollection(l, 0, DateTime.MinValue, DateTime.MaxValue, false);
			if (xpb == null)
				return;
			int count = l.Count;
			_DefaultSession.Delete(l);

			SmpSimonMainDBBase mb = null;
			SmpConfigsDB c = null;
			SmpMeasNameDB m = null;
			SmpMainPack mp = null;
			for (int i = 0; i < xpb.Count; i++)
			{
				mb = xpb.BaseIndexer(i) as SmpSimonMainDBBase;
                // A row is kept when its time is at or before DateMin or after DateMax. A row
                // exactly at DateMin survives; one exactly at DateMax is dropped.
                if (mb.key.Time <= range.DateMin || mb.key.Time > range.DateMax)
                {
                    c = mb.conf;
                    m = mb.key.measName;
                    // Consecutive kept rows sharing a config and record go into one pack. A change
                    // in either saves the current pack and starts a new one, so the grouping
                    // follows the expanded collection's order.
                    if (mp == null || mp.configs != c || mp.measName != m)
                    {
                        if (mp != null)
                            mp.Save();
                        mp = new SmpMainPack(c, _DefaultSession, m, SIMON);
                    }
                    mp.addData(mb.toByteArray());
                }
			}
			if (mp != null)
				mp.Save();
		}
		#endregion

		public bool Import(string fileName, SmpNotebook notebook, bool UG)
		{
			// The extension test ignores case, so .CEA also takes the binary importer.
			if (Path.GetExtension(fileName).ToLower() == ".cea")
				return ImportBin.Import(fileName, notebook, this, UG);
			return new Import(fileName, notebook).ok;
		}

		/// <summary>
		/// Returns the distinct configurations used by the record's rows in the archive. Types
		/// derived from UniversalArchiveBase yield an empty array, and a non-XPO session yields
		/// null.
		/// </summary>
		public QuadetorStructure[] GetConfigs(SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, object session)
		{
			if (archive.archType.IsSubclassOf(typeof(UniversalArchiveBase)))
				return new QuadetorStructure[0];

			Session _session = session as Session;
			if (_session == null)
				return null;
			CriteriaOperator c = ModelFunc.GetCriteriaOperator(record);
			if (range != null)
				c &= ModelFunc.GetCriteriaOperator(archive.archType, range.DateMin, range.DateMax);
			// PQ event and PQ event trend archives are filtered without archive.criteria.
			if (archive.archType != typeof(SmpArchivePQEventDB) && archive.archType != typeof(SmpArchivePqEventTrendArchiveDB))
				c &= archive.criteria;
			List<QuadetorStructure> cfg = new List<QuadetorStructure>();
			// Smyz data and act archives pair a config with a status. Each distinct (config,
			// status) pair becomes one SMYConfigs object.
			if (archive.archType == typeof(SmyzArchiveDataDB) || archive.archType == typeof(SmyzJaltaroActDataDB))
			{
				object[][] rows = ModelFunc.GetAllDistinct(c, archive.archType, _session, new string[] { "config", "status" });
				for (int i = 0; i < rows.Length; i++)
				{
					SMYConfigs smyConfigs = new SMYConfigs(_session);
					smyConfigs.config = _session.GetObjectByKey<SmyzConfigDB>(rows[i][0]);
					smyConfigs.status = _session.GetObjectByKey<SmyzStatusDB>(rows[i][1]);
					if (smyConfigs != null)
						cfg.Add(smyConfigs);
				}
			}
			else
			{
				object[] objs = ModelFunc.GetAllDistinct(c, archive.archType, _session, "conf");
				QuadetorStructure ks;
                Type t;
                QUADETOR.Lib.CIdentification ident = ((SmpIdentify)record.identifyDB).Identifycation;
                // The config class follows the first device type the identification matches, in
                // this order, with SmpConfigsDB as the fallback. Keys that resolve to nothing are
                // skipped.
                if (ident.isDeviceType(QUADETOR.Lib.EDeviceType.eDT_NOV40))
                {
                    t = typeof(NovConfigDB);
                }
                else if (ident.isDeviceType(QUADETOR.Lib.EDeviceType.eDT_SMLMN))
                {
                    t = typeof(SmlmnConfigDB);
                }
                else if (ident.isDeviceType(QUADETOR.Lib.EDeviceType.eDT_SMYZ))
                {
                    t = typeof(SMYConfigs);
                }
                else if (ident.isDeviceType(QUADETOR.Lib.EDeviceType.eDT_SNAP33))
                {
                    t = typeof(PA33ConfigDB);
                }
                else if (ident.isDeviceType(QUADETOR.Lib.EDeviceType.eDT_NRC))
                {
                    t = typeof(NRCConfigDB);
                }
                else if (ident.isDeviceType(QUADETOR.Lib.EDeviceType.eDT_SMC))
                {
                    t = typeof(SMCConfigDB);
                }
                else
                {
                    t = typeof(SmpConfigsDB);
                 }

				for (int i = 0; i < objs.Length; i++)
				{
                    ks = _session.GetObjectByKey(t, objs[i]) as QuadetorStructure;
					if (ks != null)
						cfg.Add(ks);
				}
			}
			
			return cfg.ToArray();
		}



		/// <summary>
		/// Chooses a collection the same way as the XPBaseCollection overload, but returns it
		/// without copying. The caller owns it and must dispose it; the other overload does that
		/// itself and rolls back on failure. Non-universal archives get a RowCollectionDB.
		/// </summary>
		public RowCollection GetRows(SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, object session, int MaxRows, bool Preview, bool Last = false, bool AdjustRange = false)
		{
			if (typeof(UniArchiveBase).IsAssignableFrom(archive.archType))
			{
				if (archive.ArchNum == 200)
				{
					return new UniCfgRowCollection(uds, record, range, session as DevExpress.Xpo.Session);
				}
				else if (archive.ArchNum == 201)
				{
					return new UniStatusRowCollection(uds, record, range, session as DevExpress.Xpo.Session);
				}
				VirtualArch VArch = uds.GetVirtualArchive(record, archive.ArchNum, session as DevExpress.Xpo.Session);
				if (VArch == null)
				{
					return new UniRowCollection(uds, record, archive, range, session as DevExpress.Xpo.Session, MaxRows, Last, AdjustRange);
				}
				else
				{
					return new VirtualRowCollection(VArch, uds, record, archive, range, session as DevExpress.Xpo.Session, MaxRows, Last, AdjustRange);
				}
			}
			else
				return new RowCollectionDB(record, archive, range, session as DevExpress.Xpo.Session, MaxRows, Preview, Last);
		}


		public bool AddInstrumentProfile(InstrumentProfile ip, out string argument)
		{
			// The profile name is wrapped in quotes after -IPROFILE:, and a null profile gives a
			// null argument.
			if (ip != null)
				argument = "-IPROFILE:\"" + ip.Name + "\"";
			else
				argument = null;

			return EnvisFacade.Instance.AddXPliteObject(ip);
		}

		public InstrumentProfile[] GetInstrumentProfiles()
		{
			try
			{
				// On any exception while reading the profiles, the error is logged and null is
				// returned.
				XPCollection<InstrumentProfile> l = new XPCollection<InstrumentProfile>(_DefaultSession);

				InstrumentProfile[] ret = new InstrumentProfile[l.Count];
				for (int i = 0; i < ret.Length; i++)
				{
					ret[i] = l[i];
				}
				return ret;
			}
			catch (Exception exp)
			{
				Log.Error(exp.Message, exp);
			}
			return null;
		}

		public GrafInfo[] GetGraphs()
		{
			// Only graphs saved under the current Windows account name are returned.
			string u = WindowsIdentity.GetCurrent().Name;
			using (XPCollection<GrafInfo> l = new XPCollection<GrafInfo>(_DefaultSession, new BinaryOperator("windowsUser", u)))
			{
				GrafInfo[] ret = new GrafInfo[l.Count];
				for (int i = 0; i < l.Count; i++)
				{
					ret[i] = l[i];
				}
				return ret;
			}
		}

		public bool SaveGraph(GrafInfo grInfo)
		{
			// Stamps the graph with the current Windows account so GetGraphs finds it for this
			// user.
			grInfo.windowsUser = WindowsIdentity.GetCurrent().Name;
			return EnvisFacade.GetMRetisBll.AddXPliteObject(grInfo);
		}

		public void RemoveGraph(GrafInfo grInfo)
		{
			// An Id of 0 means the graph was never stored, so nothing is deleted.
			if (grInfo == null || grInfo.Id == 0)
				return;
			try
			{
				// The CurveData rows owned by the graph are deleted before the graph row itself.
				// Failures are logged, not thrown.
				_DefaultSession.ExecuteNonQuery("DELETE FROM dbo.CurveData WHERE Owner = " + grInfo.Id.ToString());
				_DefaultSession.ExecuteNonQuery("DELETE FROM dbo.GrafInfo WHERE Id = " + grInfo.Id.ToString());
			}
			catch (Exception e)
			{
				Log.Error(e);
			}
		}

		/// <summary>
		/// Fixed capability flags: CanSave is false, while restore and backup are offered through
		/// Restore and BackUp.
		/// </summary>
		public bool CanSave
		{
			get
			{
				return false;
			}
		}

		public bool CanRestore
		{
			get
			{
				return true;
			}
		}

		public bool CanBackUp
		{
			get
			{
				return true;
			}
		}

		public bool SaveToFile(string file, BackgroundWorker bw)
		{
			// A null object adds no criteria, so every record is exported, for archive types cast
			// from 0 through 19, overwriting the file. True is returned once ExportArch returns.
			SmpMeasNameDB[] records = GetRecords((SmpObjectDB)null);
			SmpArchiveTypes[] archives = new SmpArchiveTypes[20];
			for (int aNum = 0; aNum < 20; aNum++)
				archives[aNum] = (SmpArchiveTypes)aNum;
			Export.ExportArch(file, EFileType.CEA, null, archives, null, null, records, records, this, bw, EFileOperation.Overwrite);
			
			return true;
		}

		public QUADETOR.Types.IQuadetorAsyncResult Restore(string file, string newName, QUADETOR.Types.IAsyncTaskFinishedCallback callbackInstance)
		{
			return EnvisFacade.Instance.RestoreDB(callbackInstance, newName, file);
		}

		public QUADETOR.Types.IQuadetorAsyncResult BackUp(string file, QUADETOR.Types.IAsyncTaskFinishedCallback callbackInstance)
		{
			// Backs up the database named in DataLayerHelper.databaseName.
			return EnvisFacade.Instance.BackUpDB(callbackInstance, DataLayerHelper.databaseName, file);
		}

		public string GetInfo(int BackUpWarning)
		{
			try
			{
				string ret = ENVIS.Business.ServiceFacade.instance.getDbInformationString();
				QUADETOR.SMO.DbInformation dbi = ENVIS.Business.ServiceFacade.instance.getDbInformation();
				if (dbi != null)
				{
					// The warning markers are added only when BackUpWarning is non-zero and both
					// the last backup and the creation date are older than that many days. For
					// example, with BackUpWarning 7, a backup 10 days old on a 30-day-old database
					// adds them; a database created 3 days ago does not.
					TimeSpan tsb = DateTime.Now - dbi.lastBackupTime;
					TimeSpan tsc = DateTime.Now - dbi.createDate;
					if ((BackUpWarning != 0) && ((tsb.TotalDays > BackUpWarning) && (tsc.TotalDays > BackUpWarning)))
					{
						ret += "&C";
						int s0 = ret.LastIndexOf("\n");
						if (s0 > 0)
							ret = ret.Insert(s0 + 2, "&CFF0000");
					}
				}
				// A marker is put at the start and another one before the first CRLF. Any
				// exception is logged and null is returned.
				ret = "&B" + ret;
				int s = ret.IndexOf("\r\n");
				if (s > 0)
					ret = ret.Insert(s, "&B");
				return ret;
			}
			catch (Exception e)
			{
				Log.Error("Error in GetInfo", e);
				return null;
			}
		}

		#endregion

		/// <summary>
		/// A non-XPO session falls back to XPO's static DefaultSession, not this instance's
		/// session.
		/// </summary>
		public static Session GetSessionFromDS(IDisposable session)
		{
			if (session is Session)
				return session as Session;
			return DevExpress.Xpo.Session.DefaultSession;
		}

		public string TxtClose
		{
			get { return global::Resources.GlobalTR.CloseDatabase; }
		}
		public string TxtContent
		{
			get { return global::Resources.GlobalTR.DatabaseContent; }
		}

		/// <summary>
		/// The universal store; null until Init succeeds and after Init fails.
		/// </summary>
		public UniDataStore DataStore
		{
			get { return uds; }
		}

		public void SetUnsavedChange()
		{
		}

		public SmpMeasNameDB GetRecordByID(int ID, object session)
		{
			// A non-XPO session object falls back to the default session, the same fallback the
			// lookups below use.
			Session s = session as Session;
			if (s == null)
				s = _DefaultSession;
			return s.FindObject<SmpMeasNameDB>(new BinaryOperator("Id", ID));
		}
		/// <summary>
		/// objekt is the object path from the root down. Every ident field must match, and a null
		/// address or archive definition matches only null. An empty or null path returns null.
		/// </summary>
		public SmpMeasNameDB GetRecordByPath(string[] objekt, SmpIdentify ident, string record, object session)
		{
			Session s = session as Session;
			if (s == null)
				s = _DefaultSession;
			if (objekt == null || objekt.Length < 1)
				return null;
			CriteriaOperator c = new BinaryOperator("measName", record);
			c &= new BinaryOperator("identifyDB.DeviceNo", ident.DeviceNo, BinaryOperatorType.Equal);
			c &= new BinaryOperator("identifyDB.PropsTypeDB", ident.Identifycation.propsType, BinaryOperatorType.Equal);
			c &= new BinaryOperator("identifyDB.DeviceTypeDB", (int)ident.Identifycation.deviceType, BinaryOperatorType.Equal);
			if (ident.AdeviceAddress == null)
				c &= new NullOperator("identifyDB.AdeviceAddress");
			else
				c &= new BinaryOperator("identifyDB.AdeviceAddress", ident.AdeviceAddress, BinaryOperatorType.Equal);
			if (ident.ArchiveDef == null)
				c &= new NullOperator("identifyDB.ArchiveDef");
			else
				c &= new BinaryOperator("identifyDB.ArchiveDef.Name", ident.ArchiveDef.Name, BinaryOperatorType.Equal);

			int oc = objekt.Length;
			string odir = "identifyDB.objekt";
			// The loop starts at the leaf and climbs one Parent per step. For ["Plant","Hall"] it
			// requires identifyDB.objekt.objekt = "Hall" and identifyDB.objekt.Parent.objekt =
			// "Plant". The closing null test on identifyDB.objekt.Parent.Parent forces the path to
			// start at a root.
			for (int i = oc - 1; i >= 0; i--)
			{
				c &= new BinaryOperator(odir + ".objekt", objekt[i], BinaryOperatorType.Equal);
				odir += ".Parent";
			}
			c &= new NullOperator(odir);
			return s.FindObject<SmpMeasNameDB>(c);
		}

		public T LoadSetting<T>(string Name, object session) where T : SettingBase
		{
			Session _s = session as Session;
			// The true argument makes XPO fetch the setting from the database rather than only
			// from the identity map. A missing key gives null.
			T set = (_s ?? _DefaultSession).GetObjectByKey<T>(Name,true);
			if(set != null)
			{
				set.Reload();
			}
			
			return set;
		}

		/// <summary>
		/// Stores the setting object; XPO inserts or updates its row by the Name key. It is saved
		/// in the given session, or in the default one.
		/// </summary>
		public void SaveSetting<T>(T status, object session) where T : SettingBase
		{
			Session _s = session as Session;
			(_s ?? _DefaultSession).Save(status);
		}

		public List<T> LoadSettingsNewer<T>(string Name, DateTime Newer, object session) where T : SettingBase
		{
			List<T> set = new List<T>();
			// Name is a LIKE pattern. A Newer date in year 1800 or earlier, such as
			// DateTime.MinValue, disables the Modified filter.
			CriteriaOperator c = new FunctionOperator("Like", new OperandProperty("Name"), new OperandValue(Name));
			if (Newer.Year > 1800)
				c &= new BinaryOperator("Modified", Newer, BinaryOperatorType.Greater);
			Session _s = session as Session;
			XPCursor o = new XPCursor(_s ?? _DefaultSession, typeof(T), c);
			o.PageSize = 100;
			foreach (T configSettingsDB in o)
			{
				configSettingsDB.Reload();
				set.Add(configSettingsDB);
			}
			return set;
		}

		public System.IO.Stream LoadSetting<T>(string Name, out DateTime Modified, bool Lock, object session) where T : SettingBase
		{
			Session _s = session as Session;
			// Reads the raw Data column of T's table. With Lock, the XLOCK and ROWLOCK hints take
			// an exclusive row lock held for the current transaction.
			DevExpress.Xpo.DB.SelectStatementResultRow[] o = (_s ?? _DefaultSession).ExecuteQuery("SELECT [Modified],[Data] FROM dbo.[" + typeof(T).Name + "] "+(Lock ? "WITH(XLOCK, ROWLOCK)" : "")+"WHERE [Name] = @name", new string[] { "name" }, new object[] { Name }).ResultSet[0].Rows;
			if (o.Length > 0)
			{
				object[] o1 = o[0].Values;
				// A found row with NULL Data still reports its Modified time but returns no
				// stream. A missing row gives DateTime.MinValue and null.
				Modified = (o1[0] is DateTime) ? (DateTime)o1[0] :DateTime.MinValue;
				byte[] o2 = o1[1] as byte[];
				if (o2 != null)
					return new System.IO.MemoryStream(o2);
				return null;
			}
			Modified = DateTime.MinValue;
			return null;
		}

		/// <summary>
		/// Streams rows of a non-universal archive from an XPCursor. Packed main archives are
		/// unpacked row by row within the range unless Preview is set. Count is computed once in
		/// the constructor, and enumeration honours MaxRows.
		/// </summary>
		public class RowCollectionDB : RowCollection
		{
			/// <summary>
			/// Cursor enumerator; the constructor leaves it on the first object.
			/// </summary>
			private System.Collections.IEnumerator En;
			private int _count;
			private bool UnPack;
			private ClassInfos ci;
			private bool NoData;
			private int MaxRows;
			/// <summary>
			/// False until the first enumeration, so that one uses the constructor's position and
			/// every later one resets first.
			/// </summary>
			private bool reset;
			private bool _Descending;
			private DateTime MinTime = DateTime.MinValue;
			private DateTime MaxTime = DateTime.MaxValue;

			public override bool Descending
			{
				get { return _Descending; }
			}

			public override int Count
			{
				get { return _count; }
			}

			public RowCollectionDB(SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, Session s, int MaxRows, bool Preview, bool Last)
			{
				this.MaxRows = MaxRows;
				Type t = archive.archType;
				bool packed = t.IsSubclassOf(typeof(SmpSimonMainDBBase));
				UnPack = !Preview & packed;
				range = DateRange.GetCorrect(range);
				CriteriaOperator c = ModelFunc.GetCriteriaOperator(record);
				if (range != null)
					c &= ModelFunc.GetCriteriaOperator(archive.archType, range.DateMin, range.DateMax);
				c &= archive.criteria;

				XPCursor cursor = new XPCursor(s, archive.archType, c);
				cursor.TopReturnedObjects = MaxRows;
				_count = ModelFunc.GetRecordCountInDB(archive.archType, c, s);
				// Page sizes per case: 4 packs for SIMON main archives, 10 for other packed
				// archives, 50 rows otherwise.
				if (UnPack)
					cursor.PageSize = typeof(SIMONArchiveMainDB).IsAssignableFrom(t) ? 4 : 10;
				else
					cursor.PageSize = 50;

				// Descending order is used only when Last is set and more rows exist than MaxRows.
				// For example, 500 rows with MaxRows 100 and Last gives the newest first.
				// Otherwise ascending order returns the rows oldest first.
				if (_count <= MaxRows || MaxRows <= 0)
					_Descending = false;
				else
					_Descending = Last;

				DevExpress.Xpo.DB.SortingDirection direction = _Descending ? DevExpress.Xpo.DB.SortingDirection.Descending : DevExpress.Xpo.DB.SortingDirection.Ascending;
				if (t == typeof(SmpArchivePQEventDB))
					cursor.Sorting.Add(new SortProperty("key.stopTime", direction));
				else
					cursor.Sorting.Add(new SortProperty("key.Time", direction));

				En = cursor.GetEnumerator();
				NoData = !En.MoveNext();
				if (UnPack)
				{
					if (range != null)
					{
						MinTime = range.DateMin;
						MaxTime = range.DateMax;
					}
					ci = new ClassInfos(s, archive.archType);
					// The first and last packs may reach past the range, so their rows outside it
					// are subtracted. For example, a first pack with RecordCount 60 and 20 rows in
					// range lowers the count by 40. The last pack is fetched by the opposite sort
					// and is skipped when it is the same object as the first.
					if (!NoData && range != null)
					{
						SmpSimonMainDBBase first = En.Current as SmpSimonMainDBBase;
						if (first != null)
						{
							if (first.RecordCount > 0)
								_count -= first.RecordCount - SmpMainPack.GetRowCountInRange(first, MinTime, MaxTime);
							if (cursor.Count >= 2)
							{
								XPBaseCollection l = new XPCollection(s, archive.archType, c, new SortProperty("key.Time", _Descending ? DevExpress.Xpo.DB.SortingDirection.Ascending : DevExpress.Xpo.DB.SortingDirection.Descending));
								l.TopReturnedObjects = 1;
								if (l.Count > 0)
								{
									SmpSimonMainDBBase last = l.BaseIndexer(0) as SmpSimonMainDBBase;
									if (!ReferenceEquals(last, first) && last.RecordCount > 0)
										_count -= last.RecordCount - SmpMainPack.GetRowCountInRange(last, MinTime, MaxTime);
								}
								l.Dispose();
							}
						}
					}
					// The adjusted count is capped at MaxRows when a limit is set.
					if (MaxRows > 0 && _count > MaxRows)
						_count = MaxRows;
				}
				else
					_count = cursor.Count;
			}

			/// <summary>
			/// Unpacked mode expands each pack to its rows within MinTime and MaxTime, in the
			/// collection's direction. Yielding stops once MaxRows rows have been produced across
			/// all packs.
			/// </summary>
			public override IEnumerator<QuadetorStructure> GetEnumerator()
			{
				if (reset && !NoData)
				{
					En.Reset();
					if (!En.MoveNext())
						NoData = true;
				}
				reset = true;
				if (NoData)
					yield break;

				if (!UnPack)
				{
					do
					{
						yield return En.Current as QuadetorStructure;
					} while (En.MoveNext());
					yield break;
				}

				int rowCount = 0;
				do
				{
					SmpSimonMainDBBase[] rows = SmpMainPack.getCollection(En.Current as SmpSimonMainDBBase, MinTime, MaxTime, ci, _Descending);
					if (rows != null)
					{
						foreach (SmpSimonMainDBBase row in rows)
						{
							yield return row;
							if (MaxRows > 0 && ++rowCount >= MaxRows)
								yield break;
						}
					}
				} while (En.MoveNext());
			}
		}

        /// <summary>
        /// Buffers a setting written by the caller. On Close, which Stream.Dispose also calls, the
        /// bytes are upserted by Name into T's table with Modified set to the server's getdate().
        /// The new Modified value, read through OUTPUT, is passed to the callback, or
        /// DateTime.MinValue when none comes back. The INSERT relies on the table's columns being
        /// Name, Data, Modified in that order.
        /// </summary>
        class MMemoryStream<T> : System.IO.MemoryStream where T: SettingBase
		{
			private string Name;
			private Action<DateTime> GetModified;
			private Session s;

            public MMemoryStream(string Name, Session s, Action<DateTime> GetModified)
                : base()
            {
                this.GetModified = GetModified;
                this.Name = Name;
                this.s = s;
            }

            public override void Close()
            {
                byte[] ret = this.ToArray();
                object o = (ret == null) ? s.ExecuteScalar("IF EXISTS(SELECT 1 FROM dbo." + typeof(T).Name + " WHERE Name=@name) UPDATE dbo." + typeof(T).Name + " SET Modified = getdate(), Data = NULL OUTPUT Inserted.Modified WHERE Name=@name ELSE INSERT INTO dbo." + typeof(T).Name + " OUTPUT Inserted.Modified VALUES(@name,NULL,getdate())", new string[] { "name" }, new object[] { Name })
                    : s.ExecuteScalar("IF EXISTS(SELECT 1 FROM dbo." + typeof(T).Name + " WHERE Name=@name) UPDATE dbo." + typeof(T).Name + " SET Modified = getdate(), Data = @p1 OUTPUT Inserted.Modified WHERE Name=@name ELSE INSERT INTO dbo." + typeof(T).Name + " OUTPUT Inserted.Modified VALUES(@name,@p1,getdate())", new string[] { "p1", "name" }, new object[] { ret, Name });
                Action<DateTime> a = GetModified;
                if (a != null)
                    a((o is DateTime) ? (DateTime)o : DateTime.MinValue);
                base.Close();
            }
		}

        /// <summary>
        /// Nothing is written until the returned stream is closed or disposed.
        /// </summary>
        public System.IO.Stream SaveSetting<T>(string Name, Action<DateTime> GetModified, object session) where T : SettingBase
        {
            Session _s = session as Session;
            return new MMemoryStream<T>(Name, _s ?? _DefaultSession, GetModified);
        }

		public int RemoveSetting<T>(string Name, object session) where T : SettingBase
		{
			// A % in Name switches to LIKE, so "Layout%" removes every setting starting with
			// Layout. Returns the number of rows deleted.
			string where = (Name.Contains("%")) ? "Name LIKE @name" : "Name = @name";
			Session _s = session as Session;
			return (_s ?? _DefaultSession).ExecuteNonQuery("DELETE FROM dbo.[" + typeof(T).Name + "] WHERE " + where, new string[] { "name" }, new object[] { Name });
		}

		public DateTime GetModifiedTimeSetting<T>(string Name, bool Lock, object session) where T : SettingBase
		{
			object o;
			Session _s = session as Session;
			o = (_s ?? _DefaultSession).ExecuteScalar("SELECT [Modified] FROM dbo.[" + typeof(T).Name + "] " + (Lock ? "WITH(XLOCK, ROWLOCK)" : "")+"WHERE [Name] = @name", new string[] { "name" }, new object[] { Name });
			// A missing row or a NULL Modified gives DateTime.MinValue.
			return (o is DateTime) ? (DateTime)o : DateTime.MinValue;
		}

		public DateTime GetLastModifiedTimeSetting(Where[] where, bool Lock, object session)
		{
			if (where == null)
				return DateTime.MinValue;
			if (where.Length == 0)
				return DateTime.MinValue;
			string query = "SELECT Max(Modified) FROM (";
			Session _s = session as Session;
			Session ret = _s ?? _DefaultSession;
			bool first = true;
			List<string> paramNames = new List<string>();
			List<object> paramValues = new List<object>();
			foreach (Where w in where)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					query += " UNION ALL ";
				}
				string p = "p" + paramNames.Count;
				paramNames.Add(p);
				paramValues.Add(w.Name);
				query += (w.Name.Contains("%")) ? "SELECT Modified FROM dbo." + w.Type.Name + " " + (Lock ? "WITH(XLOCK, ROWLOCK)" : "")+"WHERE Name Like @" + p
					: "SELECT Modified FROM dbo." + w.Type.Name + " " + (Lock ? "WITH(XLOCK, ROWLOCK)" : "")+"WHERE Name = @" + p;
			}
			query += ") as subQuery";
			object o;
			o = ret.ExecuteScalar(query, paramNames.ToArray(), paramValues.ToArray());
			return (o is DateTime) ? (DateTime)o : DateTime.MinValue;
		}
	}
}
