/*
 * Stores device configuration, identification and archive data through DevExpress XPO sessions,
 * reusing a matching row instead of inserting a duplicate, and starts the stored procedures used
 * for reports, clearing, removal, backup and restore. For configuration objects, reflection lists
 * the persistent non-key properties, these become an equality criterion, and a clone of the object
 * is saved only when the session finds no row that matches. Device records are stored in
 * parent-first order: the object hierarchy, then the identification that refers to it, then the
 * measurement name that refers to that. Every find-then-save and delete here takes the one static
 * LockAdd, and nested calls on the same thread re-enter it. Maintenance calls go to RetisDAL
 * procedures, most of them started asynchronously with a callback.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using QUADETOR.Lib;
using QUADETOR.Lib.Retis;
using QUADETOR.Structures;
using System.Collections;
using DevExpress.Xpo;
using QUADETOR.Structures.SMP;
using static QUADETOR.Structures.KWZ.UniversalElmeterData;
using ENVIS.Model;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.Xpo.Exceptions;
using Microsoft.Data.SqlClient;
using ENVIS.DAL;
using QUADETOR.Types;
using System.Data;
using QUADETOR.SMO;
using DevExpress.Data.Filtering;
using QUADETOR.Structures.SMP.LORAWAN;
using log4net;

namespace ENVIS.Business
{
	/// <summary>
	/// Представляет класс бизнес-логики  Retis Elektroodberu
	/// </summary>
	public partial class EnvisBusiness
	{
		/// <summary>
		/// One static logger shared by every instance of the class.
		/// </summary>
		protected static readonly ILog log = LogManager.GetLogger(typeof(EnvisBusiness));

		/// <summary>
		/// Статический объект класса для получения доступа к публичным полям и методам класса 
		/// EnvisBusiness  
		/// </summary>
		public static readonly EnvisBusiness m_retisBll = new EnvisBusiness();

		/// <summary>
		/// Static, so it serializes the find-then-save and delete sequences of every instance,
		/// m_retisBll included, across threads of this process.
		/// </summary>
		private static object LockAdd = new object();

		/// <summary>
		/// Passes the date range and id to the stored procedure and returns its result sets as a
		/// DataSet.
		/// </summary>
		public DataSet RetisReportByDateAndMeasure(DateRange dr, int id)
		{
			return RetisDAL.ExecuteProcWithDateRangeIdParam("DAL_SP_StatsByDateAndMeasure", dr, id);
		}

		/// <summary>
		/// Builds a new instance of the runtime type in the same session through its constructor
		/// taking a Session, then copies each public property that has a setter; the copy is not
		/// saved here.
		/// </summary>
		public XPLiteObject Clone(XPLiteObject obj)
		{
			if (obj == null) return null;
			// If the runtime type has no public constructor taking exactly one Session,
			// GetConstructor returns null and this line throws NullReferenceException.
			XPLiteObject dest = (XPLiteObject)obj.GetType().GetConstructor(new Type[] { typeof(Session) }).Invoke(new object[] { obj.Session });
			foreach (PropertyInfo prop in obj.GetType().GetProperties())
				if (prop.GetSetMethod() != null)//!readonly
				{
					prop.SetValue(dest, (prop.GetValue(obj, null)), null);
				}
			return dest;
		}

		/// <summary>
		/// Добавление конфигураций счетчика
		/// </summary>
		/// <param name="arc">Функция измерений</param>
		/// <param name="cfg">Конфигурация архива</param>
		/// <param name="installCfg">Устанавливаемая конфигурация</param>
		/// <param name="outputConfig">Выходной фильтр</param>
		/// <returns>Конфигурация счетчика устройства (соответствует SmpDevConfig)</returns>
		public SmpConfigsDB AddConfigs(SmpArcConfigDB arc, SmpConfigDB cfg, SmpInstallConfigDB installCfg, SmpOutputConfigDB outputConfig, SmpPQSettingsDB pqSetting, SmpElectricityMeterConfigDB jaltaroTarif, NovPCTypeDB novPCType)
		{
			lock (LockAdd)
			{
				try
				{
					// The new container lives in the session of the first non-null argument, taken
					// in parameter order; when all seven are null there is nothing to store and
					// null is returned.
					SmpConfigsDB configs = null;
					if (arc != null) configs = new SmpConfigsDB(arc.Session);
					else if (cfg != null) configs = new SmpConfigsDB(cfg.Session);
					else if (installCfg != null) configs = new SmpConfigsDB(installCfg.Session);
					else if (outputConfig != null) configs = new SmpConfigsDB(outputConfig.Session);
					else if (pqSetting != null) configs = new SmpConfigsDB(pqSetting.Session);
					else if (jaltaroTarif != null) configs = new SmpConfigsDB(jaltaroTarif.Session);
					else if (novPCType != null) configs = new SmpConfigsDB(novPCType.Session);

					if (configs == null) return null;

					if (arc != null && installCfg != null)
					{
						// The mask keeps the low four bits, so a MeasureMethod of 19 gives 3; the
						// six arc fields then get bit 128 set on the caller's arc object before it
						// is matched, so the bit becomes part of the lookup.
						int mMethod = (installCfg.MeasureMethod & 15);
						if ((mMethod == 3) || (mMethod == 4))
						{
							arc.pwr |= 128;
							arc.pwrfh |= 128;
							arc.var |= 128;
							arc.varfh |= 128;
							arc.D |= 128;
							arc.VA |= 128;
						}
					}

					// Arc and config are matched only on properties declared by their direct base
					// type; a null argument gives a null part.
					configs.arcConfig = (SmpArcConfigDB)AddObjectByParentType(arc);
					configs.config = (SmpConfigDB)AddObjectByParentType(cfg);
					if (installCfg != null)
						if (installCfg.Multiplier == null)
							configs.installConfig = (SmpInstallConfigDB)AddObjectByParentAndThisType(installCfg);
						else
						{
							// Each multiplier is stored or found first so the install config is
							// matched against stored multiplier instances; the caller's original
							// array is put back afterwards.
							var atemp = installCfg.Multiplier;
							var count = installCfg.Multiplier.Length;
							var mult = new Multiplier[count];
							for (int i = 0; i < count; i++) mult[i] = (Multiplier)AddObjectByParentAndThisType(installCfg.Multiplier[i]);
							installCfg.Multiplier = mult;
							configs.installConfig = (SmpInstallConfigDB)AddObjectByParentAndThisType(installCfg);
							installCfg.Multiplier = atemp;

						}

					configs.outputConfig = AddOutputConfig(outputConfig);
					configs.pqSetting = (SmpPQSettingsDB)AddObjectByParentAndThisType(pqSetting);
					configs.jaltaroTarif = (SmpElectricityMeterConfigDB)AddObjectByParentAndThisType(jaltaroTarif);
					configs.novPCType = NovPCTypeDB.FindOrSave(novPCType);


					// The container is matched on its own declared properties, which now hold
					// stored or found parts, so two calls with equal parts return the same
					// SmpConfigsDB row.
					List<PropertyInfo> propsList = new List<PropertyInfo>();
					AddPropsToList(propsList, typeof(SmpConfigsDB));
					return (SmpConfigsDB)AddObjectByProperties(configs, propsList.ToArray());
				}
				catch (Exception ex)
				{
					// The error is logged and rethrown; the lock is released as the exception
					// leaves the lock block.
					log.Error("RetisBLL-AddConfigs fail. ", ex);
					throw ex;
				}
			}
		}

		public QuadetorStructure AddConfigs(QuadetorStructure config)
		{
			// Re-entering LockAdd from the nested AddConfigs call on the same thread is allowed by
			// the C# lock.
			lock (LockAdd)
			{
				if (config is SmpConfigsDB)
				{
					SmpConfigsDB all = config as SmpConfigsDB;
					return AddConfigs(all.arcConfig, all.config, all.installConfig, all.outputConfig, all.pqSetting, all.jaltaroTarif, all.novPCType);
				}
				else if (config is SMYConfigs)
				{
					// Only the two parts are matched or saved; the SMYConfigs container returned
					// here is built in memory and is not saved by this method.
					SMYConfigs all = config as SMYConfigs;
					return new SMYConfigs(all.Session)
					{
						config = AddObjectByParentType(all.config) as SmyzConfigDB,
						status = AddObjectByParentType(all.status) as SmyzStatusDB
					};
				}
				else return AddObjectByParentAndThisType(config) as QuadetorStructure;
			}
		}

		/// <summary>
		/// Appends the public instance properties declared directly on the type, not inherited
		/// ones, skipping any marked Key or NonPersistent; DeclaredOnly keeps a type and its base
		/// from listing the same property twice.
		/// </summary>
		private static void AddPropsToList(List<PropertyInfo> propsList, Type type)
		{
			PropertyInfo[] propertyInfos;
			propertyInfos = type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
			bool ignore;
			foreach (var prop in propertyInfos)
			{
				ignore = false;
				foreach (var attribut in prop.GetCustomAttributes(false))
				{
					if (attribut is KeyAttribute) { ignore = true; break; }
					if (attribut is NonPersistentAttribute) { ignore = true; break; }
				}
				if (!ignore) propsList.Add(prop);
			}
		}

		/// <summary>
		/// Matches only on properties declared by the direct base type, so those added by the
		/// runtime type itself, or by types further up, do not affect the lookup.
		/// </summary>
		public XPLiteObject AddObjectByParentType(XPLiteObject obj)
		{
			if (obj == null) return null;
			List<PropertyInfo> propsList = new List<PropertyInfo>();
			AddPropsToList(propsList, obj.GetType().BaseType);
			return AddObjectByProperties(obj, propsList.ToArray());
		}

		/// <summary>
		/// Uses the properties declared on the runtime type and on its direct base; properties from
		/// types further up are not part of the criterion.
		/// </summary>
		private XPLiteObject AddObjectByParentAndThisType(XPLiteObject obj)
		{
			if (obj == null) return null;
			List<PropertyInfo> propsList = new List<PropertyInfo>();
			AddPropsToList(propsList, obj.GetType());
			AddPropsToList(propsList, obj.GetType().BaseType);
			return AddObjectByProperties(obj, propsList.ToArray());
		}

		/// <summary>
		/// Clones the object, ANDs one test per property, and looks for that type in the original
		/// object's session; if nothing is found the clone is saved and returned, otherwise the
		/// stored match is returned and the clone stays unsaved. The passed object itself is never
		/// saved here.
		/// </summary>
		private XPLiteObject AddObjectByProperties(XPLiteObject obj, PropertyInfo[] props)
		{
			XPLiteObject objCopy = Clone(obj);
			if (objCopy == null) return null;
			CriteriaOperator criteria = null;
			if (props.Length > 0) criteria = GetCriteria(props[0], objCopy);
			// For properties A = 5 and B = null the criterion becomes [A] = 5 AND [B] IS NULL.
			for (int i = 1; i < props.Length; i++) criteria = criteria & GetCriteria(props[i], objCopy);
			XPLiteObject cfgInstanse = null;
			cfgInstanse = (XPLiteObject)obj.Session.FindObject(objCopy.GetType(), criteria);
			if (cfgInstanse == null)
			{
				objCopy.Save();
				return objCopy;
			}
			else return cfgInstanse;
		}

		/// <summary>
		/// Reads the property from the object; a non-null value gives an equality test, and a null
		/// value gives an IS NULL test instead.
		/// </summary>
		private static CriteriaOperator GetCriteria(PropertyInfo property, XPLiteObject xpobjekt)
		{
			CriteriaOperator criteria;
			object value = property.GetValue(xpobjekt, null);
			if (value != null) criteria = new BinaryOperator(property.Name, value, BinaryOperatorType.Equal);
			else criteria = new UnaryOperator(UnaryOperatorType.IsNull, property.Name);
			return criteria;
		}

		public SmpObjectDB AddObject(SmpObjectDB objekt)
		{
			lock (LockAdd)
			{
				// Parents are stored or found before their children by the recursion in SaveToDB.
				return SaveToDB(objekt);
			}
		}

		private SmpObjectDB SaveToDB(SmpObjectDB objekt)
		{
			// A level is identified by its objekt value and its parent; a root level must have a
			// null Parent.
			CriteriaOperator cr = new BinaryOperator("objekt", objekt.objekt, BinaryOperatorType.Equal);
			if (objekt.Parent == null) cr &= new NullOperator("Parent");
			else
			{
				// Recurses toward the root first and replaces Parent with the stored or found
				// instance, so for a chain A→B→C, A is resolved, then B under A, then C under B.
				objekt.Parent = SaveToDB(objekt.Parent);
				cr &= new BinaryOperator("Parent", objekt.Parent, BinaryOperatorType.Equal);
			}
			SmpObjectDB objJedanX = objekt.Session.FindObject<SmpObjectDB>(cr);
			// Saves the passed object only when no match exists; otherwise the existing row is
			// returned and the caller's object stays unsaved.
			if (objJedanX == null)
			{
				objekt.Save();
				return objekt;
			}
			else return objJedanX;
		}

		/// <summary>
		/// Добавляет идентификационные данные прибора к таблицам проекта Retis Otter
		/// </summary>
		/// <param name="ident">Идентификационные данные прибора </param>
		/// <returns>Идентификационные данные прибора принимаемого прибора, соответствует таблице SmpDevIdent</returns>
		public SmpIdentifyDB AddIdentify(SmpIdentifyDB ident)
		{
			lock (LockAdd)
			{
				// For this PropsTypeDB value, an identification without a named ArchiveDef is
				// rejected with null before any lookup.
				if ((int)ident.PropsTypeDB == 32768)
				{
					if (ident.ArchiveDef == null || (string.IsNullOrEmpty(ident.ArchiveDef.Name))) return null;
				}
				// The match key is device number, props type, device type, object, address and
				// archive definition name, with IS NULL for a missing address or definition;
				// version fields are not part of the key.
				CriteriaOperator cr = new BinaryOperator("DeviceNo", (long)ident.DeviceNo, BinaryOperatorType.Equal);
				cr &= new BinaryOperator("PropsTypeDB", ident.PropsTypeDB, BinaryOperatorType.Equal);
				cr &= new BinaryOperator("DeviceTypeDB", (int)ident.DeviceTypeDB, BinaryOperatorType.Equal);
				cr &= new BinaryOperator("objekt", ident.objekt, BinaryOperatorType.Equal);
				if (ident.AdeviceAddress == null) cr &= new UnaryOperator(UnaryOperatorType.IsNull, "AdeviceAddress");
				else cr &= new BinaryOperator("AdeviceAddress", ident.AdeviceAddress, BinaryOperatorType.Equal);
				if (ident.ArchiveDef == null) cr &= new UnaryOperator(UnaryOperatorType.IsNull, "ArchiveDef");
				else cr &= new BinaryOperator("ArchiveDef.Name", ident.ArchiveDef.Name, BinaryOperatorType.Equal);
				SmpIdentifyDB identJedanX = ident.Session.FindObject<SmpIdentifyDB>(cr);
				if (identJedanX == null)
				{
					// For a new row, a definition without TypeXML is replaced by the stored
					// definition of the same name; if no such definition exists, nothing is saved
					// and null is returned.
					if (ident.ArchiveDef != null && string.IsNullOrEmpty(ident.ArchiveDef.TypeXML))
					{
						ArchiveDefinition defAll = ident.Session.FindObject<ArchiveDefinition>(new BinaryOperator("Name", ident.ArchiveDef.Name));
						if (defAll == null) return null;
						ident.ArchiveDef = defAll;
					}

					ident.Save();
					return ident;
				}
				else
				{
					// Versions and address are overwritten, while SoftwareModules and Archives are
					// OR-ed so bits only accumulate; a stored 0101 with an incoming 0011 becomes
					// 0111. The row is saved only if one of these differs.
					if (identJedanX.BootloaderVersion != ident.BootloaderVersion ||
						identJedanX.HardwareVersion != ident.HardwareVersion ||
						identJedanX.SoftwareVersion != ident.SoftwareVersion ||
						identJedanX.DeviceAddr != ident.DeviceAddr ||
						identJedanX.SoftwareModules != ident.SoftwareModules ||
						identJedanX.Archives != ident.Archives)
					{
						identJedanX.BootloaderVersion = ident.BootloaderVersion;
						identJedanX.HardwareVersion = ident.HardwareVersion;
						identJedanX.SoftwareVersion = ident.SoftwareVersion;
						identJedanX.DeviceAddr = ident.DeviceAddr;
						identJedanX.SoftwareModules |= ident.SoftwareModules;
						identJedanX.Archives |= ident.Archives;
						identJedanX.Save();
					}
					// URLs from the incoming identification are attached only when an existing row
					// was found; a newly saved identification gets none here.
					foreach (var url in ident.deviceUrl) addDeviceUrl(url.key.deviceUrl, identJedanX);
					return identJedanX;
				}
			}
		}

		/// <summary>
		/// Добавляет название записи к таблице SmpDevRecName Retis Otter
		/// </summary>
		/// <param name="mName">Название записи из прибора</param>
		/// <returns>Название прибора, соответствует таблице SmpDevRecName </returns>
		public SmpMeasNameDB AddMeasName(SmpMeasNameDB mName)
		{
			lock (LockAdd)
			{
				// Matched on name and identification, so identifyDB should already be stored, as
				// AddRecordAndParents ensures.
				CriteriaOperator cr = new BinaryOperator("measName", mName.measName, BinaryOperatorType.Equal);
				cr &= new BinaryOperator("identifyDB", mName.identifyDB, BinaryOperatorType.Equal);
				SmpMeasNameDB mNameJedanX = mName.Session.FindObject<SmpMeasNameDB>(cr);
				if (mNameJedanX == null)
				{
					mName.Save();
					return mName;
				}
				else
					return mNameJedanX;
			}
		}

		/// <summary>
		/// Добавляет запись и ее родителей к таблицам проекта Retis Otter
		/// </summary>
		/// <param name="record">Измерение со всей родительской структурой</param>
		/// <returns>DtaMeasure, соответствует таблице SmpMeasursPath </returns>      
		public SmpMeasNameDB AddRecordAndParents(SmpMeasNameDB record)
		{
			// Each step takes LockAdd on its own, so the three steps as a whole are not done under
			// one lock.
			record.identifyDB.objekt = AddObject(record.identifyDB.objekt);
			record.identifyDB = AddIdentify(record.identifyDB);
			return AddMeasName(record);
		}

		/// <summary>
		/// Inserts or refreshes the pair of URL and identification with the server's current UTC
		/// time; HOLDLOCK keeps the MERGE match and insert under one range lock.
		/// </summary>
		public bool addDeviceUrl(string deviceUrl, SmpIdentifyDB ident)
		{
			lock (LockAdd)
			{
				try
				{
					//HOLDLOCK
					return ident.Session.ExecuteNonQuery(string.Format("DECLARE @t datetime2 = SYSUTCDATETIME();\r\n" +
																		"merge SmpDeviceUrl with(HOLDLOCK) as target using (values (@t)) as source (Time) on target.keydeviceUrl = @u and keyIdentifyId={0}\r\n" +
																		"when matched then update set Time = source.Time\r\n" +
																		"when not matched then insert(keydeviceUrl,keyIdentifyId,Time) values(@u,{1}, source.Time);",
																		ident.Id, ident.Id), new string[] { "@u" }, new object[] { deviceUrl }) > 0;
				}
				catch (Exception ex)
				{
					// Any failure is logged and reported as false instead of being thrown.
					log.Error(ex);
					return false;
				};
			}
		}

		/// <summary>
		/// Добавляет архив приборов к таблицам проекта Retis Otter
		/// </summary>
		/// <param name="archive">Архив Retis Otter</param> 
		public bool AddXPliteObject(XPLiteObject archive)
		{
			bool AlreadyAtDB;
			// Convenience overload that drops the already-stored flag.
			return AddXPliteObject(archive, out AlreadyAtDB);
		}

		public bool AddXPliteObject(XPLiteObject archive, out bool AlreadyAtDB)
		{
			lock (LockAdd)
			{
				// Duplicate-key and constraint-violation failures set AlreadyAtDB and return
				// false; the other failures return false with the flag left false. Caught
				// exceptions are logged, not rethrown.
				AlreadyAtDB = false;
				// A null argument is only logged; concatenating null adds no text to the message.
				if (archive == null) { log.Fatal("Invalid parameter " + archive); return false; }
				try
				{
					archive.Save();
					return true;
				}
				catch (DifferentObjectsWithSameKeyException diffExc)
				{
					AlreadyAtDB = true;
					log.Debug(string.Format("Record already at DB. {0}", archive), diffExc);
				}
				catch (ConstraintViolationException cveExc)
				{
					AlreadyAtDB = true;
					log.Debug(string.Format("Record already at DB. {0}", archive), cveExc);
				}
				catch (SqlExecutionErrorException sqlExcErrEx)
				{
					if (sqlExcErrEx.InnerException is SqlException) log.Debug(string.Format("Error in SQL - {0}", sqlExcErrEx.InnerException.Message));
					else log.Debug("Unexpected SQL exception", sqlExcErrEx);
				}
				catch (LockingException lockException)
				{
					log.Debug(lockException.Message);
				}
				catch (Exception e)
				{
					log.Debug("Unexpected exception", e);
					log.Fatal("Unexpected exception");
				}
				return false;
			}
		}

		/// <summary>
		/// Удаляет запись с БД
		/// </summary>
		/// <param name="objekt">Объект для удаления</param>
		/// <returns>Удален</returns>
		public bool DeleteXPliteObject(XPLiteObject objekt)
		{
			lock (LockAdd)
			{
				// Returns true only when Delete returns without throwing; SQL and other failures
				// are logged and give false.
				if (objekt == null) { log.Fatal("Invalid parameter " + objekt); return false; }
				try
				{
					objekt.Delete();
					return true;
				}
				catch (SqlExecutionErrorException sqlExcErrEx)
				{
					if (sqlExcErrEx.InnerException is SqlException) log.Debug(string.Format("Error in SQL - {0}", sqlExcErrEx.InnerException.Message));
					else log.Debug("Unexpected SQL exception", sqlExcErrEx);
				}
				catch (Exception e)
				{
					log.Debug("Unexpected exception", e);
					log.Fatal("Unexpected exception");
				}
				return false;
			}
		}

		/// <summary>
		/// Получить описание универсального профиля по его имени
		/// </summary>
		/// <param name="name">Имя профиля</param>
		/// <returns>Класс описания профиля</returns>
		public QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource GetUJaltaro(string name, Session s)
		{
			InstrumentProfile profile;
			// The profile name is its key, and a missing profile gives null.
			profile = s.GetObjectByKey<InstrumentProfile>(name);
			if (profile == null) return null;
			// The stored XML text is read as UTF-8 bytes; a null Data throws
			// ArgumentNullException, and malformed XML makes Deserialize throw
			// InvalidOperationException.
			var _reader = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(profile.Data));
			_reader.Position = 0;
			System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource));
			return serializer.Deserialize(_reader) as QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource;
		}

		public IList GetArchive(SmpMeasNameDB recordName, DateRange dateRange, byte archNum, int TopReturnedObject, Session session)
		{
			// Builds the archive description from the archive number and the record's
			// identification, and passes the record itself as the instrument filter.
			return GetArchive(new ArchDescriptionDB(archNum, recordName.identifyDB.Identifycation), TopReturnedObject, dateRange, recordName, session);
		}

		public IList GetArchive(ArchDescriptionDB arch, int TopReturnedObject, DateRange dateRange, IInstrumentList obj, Session session)
		{
			CriteriaOperator archivlist = arch.criteria;
			// The description's criterion is ANDed with the time window, converted to SQL time,
			// and with the instrument's criterion when one is given.
			if (dateRange != null) archivlist = archivlist & ModelFunc.GetCriteriaOperator(arch.archType, QUADETORTime.QuadetorDateTimeToSqlTime(dateRange.DateMin), QUADETORTime.QuadetorDateTimeToSqlTime(dateRange.DateMax));
			if (obj != null) archivlist = archivlist & ModelFunc.GetCriteriaOperator(obj);

			// The XPCollection loads its rows from the session when first accessed, not in this
			// method.
			XPCollection all = new XPCollection(session, arch.archType, archivlist);
			all.TopReturnedObjects = TopReturnedObject;
			return all;
		}

		/// <summary>
		/// Удаление архива по ID идентификации
		/// </summary>
		/// <param name="identityId">Identity ID</param>
		/// <returns>трушка или матрунушка</returns>
		public bool ClearArchiveByIdentity(int identityId)
		{
			// Returns the procedure's result as reported by RetisDAL.
			return RetisDAL.ExecuteProcWithIdParam("DAL_SP_ClearArchiveByIdentity", identityId);
		}

		public bool ClearArchiveByObject(int objectId)
		{
			return RetisDAL.ExecuteProcWithIdParam("DAL_SP_ClearArchiveByObject", objectId);
		}

		public SqlNonQueryAsyncResult ClearSelectedArchiveBy(ArchDescriptionDB archive, SmpMeasurePathObjectTypes byWhat, int id, IAsyncTaskFinishedCallback callbackInstance)
		{
			// The procedure name is a family prefix plus the enum name; SmpArchiveMainDB with
			// Object gives DAL_SP_ClearArcMainByObject. The profile family gets b = (ArchNum ==
			// 1), the SMY family gets ArchNum itself, and any other type passes its class name as
			// Archive.
			if (archive.archType == typeof(SmpArchiveMainDB) || archive.archType == typeof(SIMONArchiveMainDB))
				return RetisDAL.BeginExecuteProcedure($"DAL_SP_ClearArcMainBy{byWhat.ToString()}", callbackInstance,
														new SqlParameter[] { new SqlParameter("id", id) }, TimeOut: 300);
			else if (archive.archType == typeof(SmpArchiveSMProfileRecDB))
				return RetisDAL.BeginExecuteProcedure($"DAL_SP_ClearArcSMProfileBy{byWhat.ToString()}", callbackInstance,
														new SqlParameter[] { new SqlParameter("id", id), new SqlParameter("b", archive.ArchNum == 1) }, TimeOut: 300);
			else if (archive.archType == typeof(SmyzArchiveDataDB))
				return RetisDAL.BeginExecuteProcedure($"DAL_SP_ClearArcSMYBy{byWhat.ToString()}", callbackInstance,
														new SqlParameter[] { new SqlParameter("id", id), new SqlParameter("b", archive.ArchNum) }, TimeOut: 300);
			else return RetisDAL.BeginExecuteProcedure($"DAL_SP_ClearArcBy{byWhat.ToString()}", callbackInstance,
														new SqlParameter[] { new SqlParameter("id", id), new SqlParameter("Archive", archive.archType.Name) }, TimeOut: 300);
		}

		public SqlNonQueryAsyncResult RestoreDB(IAsyncTaskFinishedCallback callbackInstance, string DB, string fileName)
		{
            // The restore target folder is the server path with \DATA appended, and it is passed
            // as Path; restore and backup get a longer timeout than the other procedures.
            string srvpath = SmoHelper.getServerPath(DataLayerHelper.serverName);
			return RetisDAL.BeginExecuteProcedure("DAL_SP_RestoreDB", callbackInstance,
															new SqlParameter[] {
															new SqlParameter("DB", DB),
															new SqlParameter("File", fileName),
															new SqlParameter("Path", srvpath + "\\DATA") }, TimeOut: 1200);
		}

		public SqlNonQueryAsyncResult BackUpDB(IAsyncTaskFinishedCallback callbackInstance, string DB, string fileName)
		{
			return RetisDAL.BeginExecuteProcedure("DAL_SP_BackupDB", callbackInstance,
															new SqlParameter[] {
															new SqlParameter("DB", DB),
															new SqlParameter("File", fileName) }, TimeOut: 1200);
		}

		/// <summary>
		/// Асинхронное удаление объекта 
		/// </summary>
		public SqlNonQueryAsyncResult AsynRemoveObj(int id, SmpMeasurePathObjectTypes byWhat, IAsyncTaskFinishedCallback callbackInstance)
		{
			// The procedure name is DAL_SP_Remove plus the enum name, so Measure gives
			// DAL_SP_RemoveMeasure.
			return RetisDAL.BeginExecuteProcedure("DAL_SP_Remove" + byWhat.ToString(), callbackInstance,
														new SqlParameter[] { new SqlParameter("id", id) }, TimeOut: 300);
		}

		/// <summary>
		/// Асинхронное удаление объекта по дате
		/// </summary>
		public SqlNonQueryAsyncResult AsynRemoveObj(int id, SmpMeasurePathObjectTypes byWhat, DateRange DR, IAsyncTaskFinishedCallback callbackInstance)
		{
			// With a date range only Object, Identity and Measure are handled, and any other kind
			// returns null without starting a procedure; without a range this does what the other
			// overload does.
			if (DR != null)
			{
				if (byWhat == SmpMeasurePathObjectTypes.Object)
					return RetisDAL.BeginExecuteProcedure("DAL_SP_ClearObjectByDR", callbackInstance,
															new SqlParameter[] { new SqlParameter("id", id), new SqlParameter("From", DR.DateMin), new SqlParameter("To", DR.DateMax) }, TimeOut: 300);
				else if (byWhat == SmpMeasurePathObjectTypes.Identity)
					return RetisDAL.BeginExecuteProcedure("DAL_SP_ClearIdentityByDR", callbackInstance,
															new SqlParameter[] { new SqlParameter("id", id), new SqlParameter("From", DR.DateMin), new SqlParameter("To", DR.DateMax) }, TimeOut: 300);
				else if (byWhat == SmpMeasurePathObjectTypes.Measure)
					return RetisDAL.BeginExecuteProcedure("DAL_SP_ClearMeasureByDR", callbackInstance,
															new SqlParameter[] { new SqlParameter("id", id), new SqlParameter("From", DR.DateMin), new SqlParameter("To", DR.DateMax) }, TimeOut: 300);
				else return null;
			}
			else return RetisDAL.BeginExecuteProcedure("DAL_SP_Remove" + byWhat.ToString(), callbackInstance,
														new SqlParameter[] { new SqlParameter("id", id) }, TimeOut: 300);
		}

		public SqlNonQueryAsyncResult AsynClearObjByDeviceClass(int id, CIdentification deviceType, IAsyncTaskFinishedCallback callbackInstance)
		{
			// Collects the distinct Ids of identifications of the given device class under object
			// id.
			object[] deviceID = ModelFunc.GetAllDistinct(ModelFunc.GetCriteriaOperatorByDeviceClass("", deviceType)
				& new BinaryOperator("objekt", id), typeof(SmpIdentifyDB), DataLayerHelper.DALSession, "Id");
			string ids = "";
			// Joins the Ids with a trailing comma, so 4 and 9 give "4,9,"; when none match, an
			// empty string is passed.
			foreach (int objecti in deviceID) ids += objecti.ToString() + ",";
			return RetisDAL.BeginExecuteProcedure("DAL_SP_ClearObjectByDevice", callbackInstance,
															new SqlParameter[] { new SqlParameter("IDArray", ids) }, TimeOut: 300);
		}
	}




}
