// Stand-in for DevExpress XPO (not served by any registry): objects kept in memory per session.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.Xpo.Exceptions;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.Helpers;
using DevExpress.Data.Filtering.Helpers;

namespace DevExpress.Xpo
{
    #region Attributes

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public sealed class NonPersistentAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public sealed class PersistentAttribute : Attribute
    {
        public PersistentAttribute() { }
        public PersistentAttribute(string mapTo) { MapTo = mapTo; }
        public string MapTo { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public sealed class KeyAttribute : Attribute
    {
        public KeyAttribute() { }
        public KeyAttribute(bool autoGenerate) { AutoGenerate = autoGenerate; }
        public bool AutoGenerate { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public sealed class NullValueAttribute : Attribute
    {
        public NullValueAttribute(object value) { Value = value; }
        public NullValueAttribute(Type type, string value) { Value = TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value); }
        public object Value { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public sealed class DbTypeAttribute : Attribute
    {
        public DbTypeAttribute(string dbColumnTypeName) { DbColumnTypeName = dbColumnTypeName; }
        public string DbColumnTypeName { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public sealed class DelayedAttribute : Attribute
    {
        public DelayedAttribute() { }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public sealed class IndexedAttribute : Attribute
    {
        public IndexedAttribute() { }
        public IndexedAttribute(params string[] additionalFields) { AdditionalFields = additionalFields; }
        public string[] AdditionalFields { get; private set; }
        public bool Unique { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public sealed class AssociationAttribute : Attribute
    {
        public AssociationAttribute() { }
        public AssociationAttribute(string name) { Name = name; }
        public AssociationAttribute(string name, Type elementType) { Name = name; ElementType = elementType; }
        public string Name { get; private set; }
        public Type ElementType { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public sealed class AggregatedAttribute : Attribute { }

    #endregion

    #region Objects

    /// <summary>An object a session can save, delete and find.</summary>
    public interface IXPSimpleObject
    {
        Session Session { get; }
        XPClassInfo ClassInfo { get; }
    }

    /// <summary>The base of the persistent classes: its session, its class info, its values (delayed ones kept aside).</summary>
    public abstract class PersistentBase : IXPSimpleObject
    {
        readonly Session session;
        XPClassInfo classInfo;
        readonly Dictionary<string, object> delayedValues = new Dictionary<string, object>();
        readonly Dictionary<string, XPBaseCollection> collections = new Dictionary<string, XPBaseCollection>();

        protected PersistentBase() : this(null, null) { }
        protected PersistentBase(Session session) : this(session, null) { }
        protected PersistentBase(Session session, XPClassInfo classInfo)
        {
            this.session = session ?? Session.DefaultSession;
            this.classInfo = classInfo;
            AfterConstruction();
        }

        [NonPersistent, Browsable(false)]
        public Session Session { get { return session; } }

        [NonPersistent, Browsable(false)]
        public XPClassInfo ClassInfo { get { return classInfo ?? (classInfo = session.GetClassInfo(GetType())); } }

        [NonPersistent, Browsable(false), System.Xml.Serialization.XmlIgnore]
        public bool IsDeleted { get; internal set; }

        public virtual void AfterConstruction() { }
        protected virtual void OnLoaded() { }
        protected virtual void OnSaving() { }

        internal void RaiseLoaded() { OnLoaded(); }
        internal void RaiseSaving() { OnSaving(); }

        public virtual void Save() { session.Save(this); }
        public virtual void Delete() { session.Delete(this); }
        public virtual void Reload() { session.Reload(this); }

        public object GetMemberValue(string propertyName) { return ClassInfo.GetMember(propertyName).GetValue(this); }
        public void SetMemberValue(string propertyName, object newValue) { ClassInfo.GetMember(propertyName).SetValue(this, newValue); }

        /// <summary>
        /// Only compares and assigns; XPO also raises the object's change notification when the
        /// value is new, but nothing is told of the change here.
        /// </summary>
        protected bool SetPropertyValue<T>(string propertyName, ref T propertyValueHolder, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(propertyValueHolder, newValue)) return false;
            propertyValueHolder = newValue;
            return true;
        }

        /// <summary>
        /// Reads only the values kept in memory by SetDelayedPropertyValue; XPO loads a delayed
        /// value from the database on first access, while here a value never set gives default(T).
        /// </summary>
        protected T GetDelayedPropertyValue<T>(string propertyName)
        {
            object v;
            return delayedValues.TryGetValue(propertyName, out v) && v != null ? (T)v : default(T);
        }

        protected bool SetDelayedPropertyValue<T>(string propertyName, T newValue)
        {
            object old;
            if (delayedValues.TryGetValue(propertyName, out old) && Equals(old, newValue)) return false;
            delayedValues[propertyName] = newValue;
            return true;
        }

        /// <summary>The objects of type T in this session that point back at this object through the association named by the property.</summary>
        protected XPCollection<T> GetCollection<T>(string propertyName) where T : class
        {
            XPBaseCollection col;
            if (!collections.TryGetValue(propertyName, out col))
                collections[propertyName] = col = new XPCollection<T>(session, this, ClassInfo.GetMember(propertyName));
            return (XPCollection<T>)col;
        }
    }

    public abstract class XPBaseObject : PersistentBase
    {
        protected XPBaseObject() { }
        protected XPBaseObject(Session session) : base(session) { }
        protected XPBaseObject(Session session, XPClassInfo classInfo) : base(session, classInfo) { }
    }

    public abstract class XPLiteObject : XPBaseObject
    {
        protected XPLiteObject() { }
        protected XPLiteObject(Session session) : base(session) { }
        protected XPLiteObject(Session session, XPClassInfo classInfo) : base(session, classInfo) { }
    }

    /// <summary>A persistent object with an integer key Oid generated on first save.</summary>
    public abstract class XPObject : XPBaseObject
    {
        int oid;
        protected XPObject(Session session) : base(session) { }
        protected XPObject(Session session, XPClassInfo classInfo) : base(session, classInfo) { }
        /// <summary>
        /// The Oid is given by Session.NextKey from an in-memory counter on first save, not by a
        /// database identity column as in XPO.
        /// </summary>
        [Key(true)]
        public int Oid { get { return oid; } set { SetPropertyValue("Oid", ref oid, value); } }
    }

    #endregion

    #region Session and data layer

    /// <summary>A data layer: the data store and the class dictionary a session works with.</summary>
    public interface IDataLayer : IDisposable
    {
        XPDictionary Dictionary { get; }
        IDbConnection Connection { get; }
        UpdateSchemaResult UpdateSchema(bool dontCreateIfFirstTableNotExist, params XPClassInfo[] types);
    }

    public class SimpleDataLayer : IDataLayer
    {
        public SimpleDataLayer(IDataStore provider) : this(null, provider) { }
        public SimpleDataLayer(XPDictionary dictionary, IDataStore provider)
        {
            Dictionary = dictionary ?? XpoDefault.Dictionary;
            DataStore = provider;
        }

        public XPDictionary Dictionary { get; private set; }
        public IDataStore DataStore { get; private set; }
        public IDbConnection Connection { get { ConnectionProviderSql sql = DataStore as ConnectionProviderSql; return sql == null ? null : sql.Connection; } }

        public UpdateSchemaResult UpdateSchema(bool dontCreateIfFirstTableNotExist, params XPClassInfo[] types)
        {
            if (DataStore == null) return UpdateSchemaResult.SchemaExists;
            return DataStore.UpdateSchema(dontCreateIfFirstTableNotExist, types.Select(t => t.Table).ToArray());
        }

        public void Dispose()
        {
            IDisposable d = DataStore as IDisposable;
            if (d != null) d.Dispose();
        }
    }

    /// <summary>The default data layer and session; a data layer made from a connection string.</summary>
    public static class XpoDefault
    {
        static XPDictionary dictionary;
        static Session session;

        public static IDataLayer DataLayer { get; set; }

        public static XPDictionary Dictionary { get { return dictionary ?? (dictionary = new ReflectionDictionary()); } }

        public static Session Session { get { return session; } set { session = value; } }

        internal static Session GetOrCreateSession()
        {
            if (session == null) session = new Session();
            return session;
        }

        public static IDataLayer GetDataLayer(string connectionString, AutoCreateOption defaultAutoCreateOption)
        {
            return new SimpleDataLayer(Dictionary, GetConnectionProvider(connectionString, defaultAutoCreateOption));
        }

        public static IDataLayer GetDataLayer(IDbConnection connection, AutoCreateOption defaultAutoCreateOption)
        {
            return new SimpleDataLayer(Dictionary, new MSSqlConnectionProvider(connection, defaultAutoCreateOption));
        }

        /// <summary>Reads "XpoProvider=MSSqlServer;..." and makes the provider over a SqlConnection with the rest of the string,
        /// opened at once so that a server that cannot be reached is reported here.</summary>
        static IDataStore GetConnectionProvider(string connectionString, AutoCreateOption autoCreateOption)
        {
            System.Data.Common.DbConnectionStringBuilder b = new System.Data.Common.DbConnectionStringBuilder();
            b.ConnectionString = connectionString;
            object provider;
            if (b.TryGetValue("XpoProvider", out provider))
                b.Remove("XpoProvider");
            // Only the MSSqlServer provider is known here, and any other XpoProvider value throws,
            // although XPO itself serves many database providers through this key.
            if (provider != null && !string.Equals(Convert.ToString(provider), MSSqlConnectionProvider.XpoProviderTypeString, StringComparison.OrdinalIgnoreCase))
                throw new CannotFindAppropriateConnectionProviderException(connectionString);
            MSSqlConnectionProvider store = new MSSqlConnectionProvider(CreateSqlConnection(b.ConnectionString), autoCreateOption);
            store.OpenConnection();
            return store;
        }

        /// <summary>A SqlConnection of the client library the program uses (Microsoft.Data.SqlClient when it is there, else the framework's).</summary>
        static IDbConnection CreateSqlConnection(string connectionString)
        {
            Type t = Type.GetType("Microsoft.Data.SqlClient.SqlConnection, Microsoft.Data.SqlClient", false);
            if (t != null) return (IDbConnection)Activator.CreateInstance(t, connectionString);
            return new System.Data.SqlClient.SqlConnection(connectionString);
        }
    }

    /// <summary>Keeps the saved objects of a session in memory, by class (safe to use from several threads).</summary>
    class ObjectStore
    {
        readonly Dictionary<Type, List<object>> byType = new Dictionary<Type, List<object>>();
        readonly HashSet<object> all = new HashSet<object>(ReferenceEqualityComparer.Instance);

        public ObjectStore Clone()
        {
            ObjectStore c = new ObjectStore();
            lock (this)
            {
                foreach (var kv in byType) c.byType[kv.Key] = new List<object>(kv.Value);
                foreach (object o in all) c.all.Add(o);
            }
            return c;
        }

        public bool Contains(object obj) { lock (this) return all.Contains(obj); }

        public List<object> ToList() { lock (this) return all.ToList(); }

        public void Add(object obj)
        {
            lock (this)
            {
                if (!all.Add(obj)) return;
                List<object> list;
                if (!byType.TryGetValue(obj.GetType(), out list)) byType[obj.GetType()] = list = new List<object>();
                list.Add(obj);
            }
        }

        public void Remove(object obj)
        {
            lock (this)
            {
                if (!all.Remove(obj)) return;
                byType[obj.GetType()].Remove(obj);
            }
        }

        /// <summary>A snapshot of the stored objects of the class and its subclasses, in the order they were stored.</summary>
        public List<object> OfType(Type type)
        {
            List<object> result = new List<object>();
            lock (this)
            {
                foreach (var kv in byType)
                    if (type.IsAssignableFrom(kv.Key)) result.AddRange(kv.Value);
            }
            return result;
        }
    }

    /// <summary>The unit of work with the objects: saved objects are kept in memory by the session; queries and criteria run over them.
    /// Raw SQL goes to the data layer's connection when it has one.</summary>
    public class Session : IDisposable
    {
        ObjectStore store = new ObjectStore();
        ObjectStore transactionSnapshot;
        readonly IDataLayer dataLayer;
        readonly XPDictionary dictionary;
        readonly Dictionary<Type, long> lastKeys = new Dictionary<Type, long>();

        public Session() : this((IDataLayer)null) { }
        public Session(IDataLayer layer)
        {
            dataLayer = layer ?? XpoDefault.DataLayer;
        }
        public Session(XPDictionary dictionary) : this((IDataLayer)null) { this.dictionary = dictionary; }

        /// <summary>The default session (XpoDefault.Session), made on first use.</summary>
        public static Session DefaultSession { get { return XpoDefault.GetOrCreateSession(); } }

        public IDataLayer DataLayer { get { return dataLayer; } }

        public XPDictionary Dictionary { get { return dictionary ?? (dataLayer != null ? dataLayer.Dictionary : XpoDefault.Dictionary); } }

        public IDbConnection Connection { get { return dataLayer == null ? null : dataLayer.Connection; } }

        public string ConnectionString { get { IDbConnection c = Connection; return c == null ? null : c.ConnectionString; } }

        public bool IsObjectsLoading { get; private set; }
        public bool IsObjectsSaving { get; private set; }

        /// <summary>The objects stay with the session; there is no connection of its own to close.</summary>
        public void Disconnect() { }

        #region Metadata

        public XPClassInfo GetClassInfo(Type classType) { return Dictionary.GetClassInfo(classType); }
        XPClassInfo ClassInfoOf(object theObject) { return theObject is IXPSimpleObject ? ((IXPSimpleObject)theObject).ClassInfo : GetClassInfo(theObject.GetType()); }
        public XPClassInfo GetClassInfo<T>() { return GetClassInfo(typeof(T)); }

        public object GetKeyValue(object theObject) { XPMemberInfo k = ClassInfoOf(theObject).KeyProperty; return k == null ? null : k.GetValue(theObject); }

        /// <summary>Hands the classes' tables to the data store (the objects themselves need no schema here).</summary>
        public void UpdateSchema(params Type[] types)
        {
            if (dataLayer != null) dataLayer.UpdateSchema(false, types.Select(t => GetClassInfo(t)).ToArray());
        }

        #endregion

        #region Objects

        bool IsNewObject(object theObject) { return !store.Contains(theObject); }

        /// <summary>Stores the object (giving a generated key a fresh value when it has none yet).</summary>
        public virtual void Save(object theObject)
        {
            // Only puts the object in the session's in-memory store; XPO's Save writes the object
            // to the database, but here no INSERT or UPDATE is ever sent.
            if (theObject == null) return;
            PersistentBase pb = theObject as PersistentBase;
            bool wasSaving = IsObjectsSaving;
            IsObjectsSaving = true;
            try
            {
                if (pb != null) pb.RaiseSaving();
                XPClassInfo ci = ClassInfoOf(theObject);
                XPMemberInfo key = ci.KeyProperty;
                if (key != null && key.IsAutoGenerate && IsNewObject(theObject))
                {
                    object kv = key.GetValue(theObject);
                    if (kv == null || kv.Equals(DefaultOf(key.MemberType)))
                        key.SetValue(theObject, NextKey(ci, key));
                    else
                        NoteKey(ci, key, kv);
                }
                store.Add(theObject);
                if (pb != null) pb.IsDeleted = false;
            }
            finally
            {
                IsObjectsSaving = wasSaving;
            }
        }

        static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

        /// <summary>The next identity of the class that declares the generated key (1, 2, 3... as a table would give).</summary>
        object NextKey(XPClassInfo ci, XPMemberInfo key)
        {
            Type t = Nullable.GetUnderlyingType(key.MemberType) ?? key.MemberType;
            if (t == typeof(Guid)) return Guid.NewGuid();
            Type root = key.DeclaringType ?? ci.ClassType;
            // The counter is seeded once per declaring class from the largest stored key and then
            // counted up in memory; for example, with stored keys 3 and 7 the first call gives 8
            // and the next gives 9. XPO leaves this to the database identity.
            lock (lastKeys)
            {
                long last;
                if (!lastKeys.TryGetValue(root, out last))
                {
                    foreach (object o in store.OfType(root))
                    {
                        object v = key.GetValue(o);
                        if (v != null && !(v is Guid)) last = Math.Max(last, Convert.ToInt64(v));
                    }
                }
                lastKeys[root] = ++last;
                return Convert.ChangeType(last, t);
            }
        }

        void NoteKey(XPClassInfo ci, XPMemberInfo key, object value)
        {
            if (value == null || value is Guid) return;
            Type root = key.DeclaringType ?? ci.ClassType;
            lock (lastKeys)
            {
                long last;
                if (lastKeys.TryGetValue(root, out last)) lastKeys[root] = Math.Max(last, Convert.ToInt64(value));
            }
        }

        public virtual void Delete(object theObject)
        {
            // Only removes the object from memory and marks it deleted; no DELETE reaches the
            // database as it would in XPO.
            if (theObject == null) return;
            store.Remove(theObject);
            PersistentBase pb = theObject as PersistentBase;
            if (pb != null) pb.IsDeleted = true;
        }

        public void Delete(ICollection objects) { foreach (object o in objects.Cast<object>().ToList()) Delete(o); }

        /// <summary>Objects live only in memory, so reloading gives the same values back and the object hears OnLoaded again;
        /// a deleted object can no longer be loaded.</summary>
        public object Reload(object theObject)
        {
            PersistentBase pb = theObject as PersistentBase;
            if (pb == null) return theObject;
            if (pb.IsDeleted) throw new CannotLoadObjectsException(pb.ClassInfo.FullName);
            bool wasLoading = IsObjectsLoading;
            IsObjectsLoading = true;
            try { pb.RaiseLoaded(); }
            finally { IsObjectsLoading = wasLoading; }
            return theObject;
        }

        /// <summary>Nothing is cached apart from the stored objects, which are the data itself here.</summary>
        public void DropIdentityMap() { }

        #endregion

        #region Queries

        internal IEnumerable<object> Select(Type type, CriteriaOperator criteria)
        {
            foreach (object o in store.OfType(type))
                if (CriteriaOperator.Fit(criteria, o)) yield return o;
        }

        internal List<object> Select(Type type, CriteriaOperator criteria, SortingCollection sorting, int skip, int top)
        {
            IEnumerable<object> q = Sort(Select(type, criteria), sorting);
            if (skip > 0) q = q.Skip(skip);
            if (top > 0) q = q.Take(top);
            return q.ToList();
        }

        /// <summary>Orders the objects by the sort properties (stable: equal objects keep their order).</summary>
        internal static List<object> Sort(IEnumerable<object> objects, SortingCollection sorting)
        {
            List<object> list = objects.ToList();
            if (sorting == null || sorting.Count == 0) return list;
            Comparison<object> cmp = (a, b) =>
            {
                foreach (SortProperty sp in sorting)
                {
                    int c = CriteriaEvaluator.Compare(sp.Property.Evaluate(a), sp.Property.Evaluate(b));
                    if (c != 0) return sp.Direction == SortingDirection.Descending ? -c : c;
                }
                return 0;
            };
            return list.OrderBy(o => o, Comparer<object>.Create(cmp)).ToList();
        }

        public object GetObjectByKey(Type classType, object id) { return GetObjectByKey(GetClassInfo(classType), id); }
        public object GetObjectByKey(XPClassInfo classInfo, object id)
        {
            XPMemberInfo key = classInfo.KeyProperty;
            if (key == null || id == null) return null;
            foreach (object o in store.OfType(classInfo.ClassType))
                if (CriteriaEvaluator.AreEqual(key.GetValue(o), id)) return o;
            return null;
        }
        public T GetObjectByKey<T>(object id) { return (T)GetObjectByKey(typeof(T), id); }
        /// <summary>The stored objects are the data itself, so reading again from the store gives the same object.</summary>
        public T GetObjectByKey<T>(object id, bool alwaysGetFromDb) { return GetObjectByKey<T>(id); }

        public object FindObject(Type classType, CriteriaOperator criteria) { return Select(classType, criteria).FirstOrDefault(); }
        public T FindObject<T>(CriteriaOperator criteria) { return (T)FindObject(typeof(T), criteria); }

        public XPQuery<T> Query<T>() { return new XPQuery<T>(this); }

        internal IEnumerable<T> QueryObjects<T>() { return store.OfType(typeof(T)).Cast<T>(); }

        /// <summary>Computes an expression (an aggregate such as Max(x), Count()) over the stored objects that meet the criteria.</summary>
        public object Evaluate(Type objectType, CriteriaOperator expression, CriteriaOperator criteria)
        {
            return Evaluate(GetClassInfo(objectType), expression, criteria);
        }
        public object Evaluate(XPClassInfo classInfo, CriteriaOperator expression, CriteriaOperator criteria)
        {
            List<object> objects = Select(classInfo.ClassType, criteria).ToList();
            AggregateOperand agg = expression as AggregateOperand;
            if (agg != null) return agg.EvaluateOver(objects);
            return objects.Count == 0 || ReferenceEquals(expression, null) ? null : expression.Evaluate(objects[0]);
        }

        #endregion

        #region Transactions

        /// <summary>Remembers which objects are stored, so a rollback can bring that set back. With a database connection
        /// the transaction is also begun there, and the session's raw SQL runs in it.</summary>
        public void ExplicitBeginTransaction() { ExplicitBeginTransaction(IsolationLevel.ReadCommitted); }
        public void ExplicitBeginTransaction(IsolationLevel level)
        {
            if (transactionSnapshot != null) throw new InvalidOperationException("The session is already in a transaction.");
            ConnectionProviderSql provider = Provider;
            if (provider != null && provider.Connection != null) provider.BeginTransaction(level);
            transactionSnapshot = store.Clone();
        }

        public void ExplicitCommitTransaction()
        {
            if (transactionSnapshot == null) throw new InvalidOperationException("The session is not in a transaction.");
            ConnectionProviderSql provider = Provider;
            if (provider != null) provider.CommitTransaction();
            transactionSnapshot = null;
        }

        public void ExplicitRollbackTransaction()
        {
            if (transactionSnapshot == null) throw new InvalidOperationException("The session is not in a transaction.");
            ConnectionProviderSql provider = Provider;
            if (provider != null) provider.RollbackTransaction();
            // Only the set of stored objects comes back; values changed on the kept objects since
            // the begin stay as they are, because no other copy of them exists.
            foreach (object o in store.ToList()) { PersistentBase p = o as PersistentBase; if (p != null && !transactionSnapshot.Contains(o)) p.IsDeleted = true; }
            foreach (object o in transactionSnapshot.ToList()) { PersistentBase p = o as PersistentBase; if (p != null) p.IsDeleted = false; }
            store = transactionSnapshot;
            transactionSnapshot = null;
        }

        #endregion

        #region Raw SQL (through the data layer's connection)

        ConnectionProviderSql Provider
        {
            get { SimpleDataLayer l = dataLayer as SimpleDataLayer; return l == null ? null : l.DataStore as ConnectionProviderSql; }
        }

        IDbCommand MakeCommand(string sql, string[] parameterNames, object[] parameterValues)
        {
            ConnectionProviderSql provider = Provider;
            if (provider == null || provider.Connection == null)
                throw new SqlExecutionErrorException(sql, string.Empty, new InvalidOperationException("The session's data layer has no database connection."));
            IDbCommand cmd = provider.CreateCommand();
            cmd.CommandText = sql;
            if (parameterValues != null)
            {
                for (int i = 0; i < parameterValues.Length; i++)
                {
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = parameterNames != null && i < parameterNames.Length ? parameterNames[i] : "@p" + i;
                    p.Value = parameterValues[i] ?? DBNull.Value;
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }

        static Exception Wrap(string sql, Exception ex)
        {
            if (ex is SqlExecutionErrorException || ex is UnableToOpenDatabaseException) return ex;
            PropertyInfo number = ex.GetType().GetProperty("Number");
            if (number != null && Equals(number.GetValue(ex, null), 208))
                return new SchemaCorrectionNeededException(sql, ex);
            return new SqlExecutionErrorException(sql, string.Empty, ex);
        }

        public int ExecuteNonQuery(string sql) { return ExecuteNonQuery(sql, null, null); }
        public int ExecuteNonQuery(string sql, string[] parameterNames, object[] parameterValues)
        {
            try { using (IDbCommand cmd = MakeCommand(sql, parameterNames, parameterValues)) return cmd.ExecuteNonQuery(); }
            catch (Exception ex) { throw Wrap(sql, ex); }
        }

        public object ExecuteScalar(string sql) { return ExecuteScalar(sql, null, null); }
        public object ExecuteScalar(string sql, string[] parameterNames, object[] parameterValues)
        {
            try
            {
                using (IDbCommand cmd = MakeCommand(sql, parameterNames, parameterValues))
                {
                    object r = cmd.ExecuteScalar();
                    return r is DBNull ? null : r;
                }
            }
            catch (Exception ex) { throw Wrap(sql, ex); }
        }

        public SelectedData ExecuteQuery(string sql) { return ExecuteQuery(sql, null, null); }
        public SelectedData ExecuteQuery(string sql, string[] parameterNames, object[] parameterValues) { return RunQuery(sql, parameterNames, parameterValues, false); }
        public SelectedData ExecuteQueryWithMetadata(string sql) { return RunQuery(sql, null, null, true); }

        SelectedData RunQuery(string sql, string[] parameterNames, object[] parameterValues, bool withMetadata)
        {
            try
            {
                using (IDbCommand cmd = MakeCommand(sql, parameterNames, parameterValues))
                using (IDataReader r = cmd.ExecuteReader())
                {
                    List<SelectStatementResult> results = new List<SelectStatementResult>();
                    do
                    {
                        List<SelectStatementResultRow> rows = new List<SelectStatementResultRow>();
                        if (withMetadata)
                        {
                            List<SelectStatementResultRow> meta = new List<SelectStatementResultRow>();
                            for (int i = 0; i < r.FieldCount; i++)
                                meta.Add(new SelectStatementResultRow(new object[] { r.GetName(i), r.GetDataTypeName(i), r.GetFieldType(i).FullName }));
                            results.Add(new SelectStatementResult(meta));
                        }
                        while (r.Read())
                        {
                            object[] values = new object[r.FieldCount];
                            r.GetValues(values);
                            for (int i = 0; i < values.Length; i++) if (values[i] is DBNull) values[i] = null;
                            rows.Add(new SelectStatementResultRow(values));
                        }
                        results.Add(new SelectStatementResult(rows));
                    } while (r.NextResult());
                    return new SelectedData(results.ToArray());
                }
            }
            catch (Exception ex) { throw Wrap(sql, ex); }
        }

        #endregion

        /// <summary>The session holds no connection of its own; its objects go with it.</summary>
        public void Dispose() { }
    }

    /// <summary>LINQ over the session's stored objects.</summary>
    public class XPQuery<T> : IOrderedQueryable<T>
    {
        readonly IQueryable<T> inner;
        /// <summary>
        /// Copies the session's objects of type T once, at construction, and the query runs over
        /// that snapshot with LINQ to Objects, so objects saved later are not seen; XPO translates
        /// the query for the database each time it runs.
        /// </summary>
        public XPQuery(Session session) { Session = session; inner = session.QueryObjects<T>().ToList().AsQueryable(); }
        public Session Session { get; private set; }
        public Type ElementType { get { return typeof(T); } }
        public System.Linq.Expressions.Expression Expression { get { return inner.Expression; } }
        public IQueryProvider Provider { get { return inner.Provider; } }
        public IEnumerator<T> GetEnumerator() { return inner.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    #endregion

    #region Collections, cursor, view

    public class SortProperty
    {
        public SortProperty(string propertyName, SortingDirection sortingDirection) { Property = new OperandProperty(propertyName); Direction = sortingDirection; }
        public CriteriaOperator Property { get; private set; }
        /// <summary>The property as criteria text ("[key.Time]").</summary>
        public string PropertyName { get { return CriteriaOperator.ToString(Property); } set { Property = CriteriaOperator.Parse(value); } }
        public SortingDirection Direction { get; set; }
    }

    public class SortingCollection : List<SortProperty>
    {
        public SortingCollection(params SortProperty[] sortProperties) { if (sortProperties != null) AddRange(sortProperties.Where(s => s != null)); }
    }

    /// <summary>A collection of the session's stored objects of one class that meet the criteria, sorted; objects added by hand are kept too.</summary>
    public abstract class XPBaseCollection : IList, ITypedList, IDisposable
    {
        List<object> items;
        readonly List<object> added = new List<object>();
        CriteriaOperator criteria;
        int topReturnedObjects;
        readonly object owner;
        readonly XPMemberInfo ownerMember;

        protected XPBaseCollection(Session session, XPClassInfo objectClassInfo, CriteriaOperator criteria, SortProperty[] sorting)
        {
            Session = session ?? Session.DefaultSession;
            ObjectClassInfo = objectClassInfo;
            this.criteria = criteria;
            Sorting = new SortingCollection(sorting);
            LoadingEnabled = true;
        }

        protected XPBaseCollection(Session session, object owner, XPMemberInfo ownerMember, XPClassInfo objectClassInfo)
            : this(session, objectClassInfo, null, null)
        {
            this.owner = owner;
            this.ownerMember = ownerMember;
        }

        public Session Session { get; private set; }
        public XPClassInfo ObjectClassInfo { get; private set; }
        public bool LoadingEnabled { get; set; }
        public SortingCollection Sorting { get; private set; }
        public CriteriaOperator Criteria { get { return criteria; } set { criteria = value; items = null; } }
        public int TopReturnedObjects { get { return topReturnedObjects; } set { topReturnedObjects = value; items = null; } }

        /// <summary>Loads (again) the matching objects from the session, then the objects added by hand, all in the sort order.</summary>
        public void Load()
        {
            List<object> list = new List<object>();
            if (LoadingEnabled || owner != null)
            {
                CriteriaOperator c = criteria;
                if (owner != null) c = GroupOperator.Combine(GroupOperatorType.And, c, OwnerCriteria());
                list.AddRange(Session.Select(ObjectClassInfo.ClassType, c, Sorting, 0, topReturnedObjects));
            }
            HashSet<object> seen = new HashSet<object>(list, ReferenceEqualityComparer.Instance);
            XPMemberInfo back = owner == null ? null : BackReference();
            foreach (object o in added)
            {
                PersistentBase p = o as PersistentBase;
                if (p != null && p.IsDeleted) continue;
                if (back != null && !ReferenceEquals(back.GetValue(o), owner)) continue;
                if (seen.Add(o)) list.Add(o);
            }
            items = added.Count > 0 ? Session.Sort(list, Sorting) : list;
        }

        public void Reload() { items = null; Load(); }

        /// <summary>The member of the element class that points back at the owner (same association name).</summary>
        XPMemberInfo BackReference()
        {
            AssociationAttribute assoc = ownerMember == null ? null : ownerMember.FindAttributeInfo(typeof(AssociationAttribute)) as AssociationAttribute;
            foreach (XPMemberInfo m in ObjectClassInfo.Members)
            {
                AssociationAttribute a = m.FindAttributeInfo(typeof(AssociationAttribute)) as AssociationAttribute;
                if (a == null || m.IsCollection) continue;
                if (assoc != null && assoc.Name != null && a.Name != assoc.Name) continue;
                if (!m.MemberType.IsInstanceOfType(owner)) continue;
                return m;
            }
            return null;
        }

        CriteriaOperator OwnerCriteria()
        {
            XPMemberInfo m = BackReference();
            return m == null ? (CriteriaOperator)new OperandValue(false) : new OwnerReference(m, owner);
        }

        sealed class OwnerReference : CriteriaOperator
        {
            readonly XPMemberInfo member; readonly object owner;
            public OwnerReference(XPMemberInfo member, object owner) { this.member = member; this.owner = owner; }
            public override object Evaluate(object target) { return ReferenceEquals(member.GetValue(target), owner); }
            public override string LegacyToString() { return "[" + member.Name + "] = owner"; }
        }

        /// <summary>Shows only the loaded objects that meet it.</summary>
        public CriteriaOperator Filter { get; set; }

        /// <summary>The objects (those meeting the Filter); an association collection is read again each time, so it follows the references as they change.</summary>
        protected List<object> Items
        {
            get
            {
                if (items == null || owner != null) Load();
                return ReferenceEquals(Filter, null) ? items : items.Where(o => CriteriaOperator.Fit(Filter, o)).ToList();
            }
        }

        public int Count { get { return Items.Count; } }

        public object this[int index] { get { return Items[index]; } set { Items[index] = value; } }

        /// <summary>Adds the object; in an association collection its back reference is pointed at the owner.</summary>
        public int Add(object newObject)
        {
            if (owner != null)
            {
                XPMemberInfo back = BackReference();
                if (back != null) back.SetValue(newObject, owner);
            }
            if (!added.Contains(newObject)) added.Add(newObject);
            if (items != null && !items.Contains(newObject)) items.Add(newObject);
            return IndexOf(newObject);
        }

        public void AddRange(IEnumerable objects) { foreach (object o in objects) Add(o); }

        public void Remove(object theObject)
        {
            if (owner != null)
            {
                XPMemberInfo back = BackReference();
                if (back != null && ReferenceEquals(back.GetValue(theObject), owner)) back.SetValue(theObject, null);
            }
            added.Remove(theObject);
            if (items != null) items.Remove(theObject);
        }

        public bool Contains(object value) { return Items.Contains(value); }
        public int IndexOf(object value) { return Items.IndexOf(value); }
        public void Insert(int index, object value) { Add(value); }
        public void RemoveAt(int index) { Remove(Items[index]); }
        public void Clear() { added.Clear(); items = new List<object>(); }
        public bool IsReadOnly { get { return false; } }
        public bool IsFixedSize { get { return false; } }
        public object SyncRoot { get { return this; } }
        public bool IsSynchronized { get { return false; } }
        public void CopyTo(Array array, int index) { ((ICollection)Items).CopyTo(array, index); }
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }

        public object BaseIndexer(int index) { return Items[index]; }
        public int BaseAdd(object newObject) { return Add(newObject); }
        public void BaseAddRange(ICollection newObjects) { AddRange(newObjects); }

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) { return TypeDescriptor.GetProperties(ObjectClassInfo.ClassType); }
        public string GetListName(PropertyDescriptor[] listAccessors) { return ObjectClassInfo.ClassType.Name; }

        public void Dispose() { }
    }

    public class XPCollection : XPBaseCollection
    {
        public XPCollection(Session session, Type objType) : this(session, objType, null) { }
        public XPCollection(Session session, Type objType, CriteriaOperator theCriteria, params SortProperty[] sortProperties)
            : base(session, session.GetClassInfo(objType), theCriteria, sortProperties) { }
        public XPCollection(Session session, XPClassInfo objectClassInfo) : base(session, objectClassInfo, null, null) { }
    }

    public class XPCollection<T> : XPBaseCollection, IList<T>
    {
        public XPCollection() : this(Session.DefaultSession) { }
        public XPCollection(Session session) : this(session, null) { }
        public XPCollection(Session session, CriteriaOperator theCriteria, params SortProperty[] sortProperties)
            : base(session, session.GetClassInfo(typeof(T)), theCriteria, sortProperties) { }
        public XPCollection(Session session, object theOwner, XPMemberInfo refProperty) : base(session, theOwner, refProperty, session.GetClassInfo(typeof(T))) { }

        public new T this[int index] { get { return (T)Items[index]; } set { Items[index] = value; } }
        public void Add(T newObject) { base.Add(newObject); }
        public bool Remove(T theObject) { bool had = Contains(theObject); base.Remove(theObject); return had; }
        public bool Contains(T theObject) { return base.Contains(theObject); }
        public int IndexOf(T theObject) { return base.IndexOf(theObject); }
        public void Insert(int index, T theObject) { base.Insert(index, theObject); }
        public void CopyTo(T[] array, int arrayIndex) { Items.Cast<T>().ToList().CopyTo(array, arrayIndex); }
        public new IEnumerator<T> GetEnumerator() { return Items.Cast<T>().ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        bool ICollection<T>.IsReadOnly { get { return false; } }
    }

    /// <summary>Reads the matching objects page by page (all in memory here).</summary>
    public class XPCursor : IEnumerable, IDisposable
    {
        public XPCursor(Session session, Type objType) : this(session, objType, null) { }
        public XPCursor(Session session, Type objType, CriteriaOperator theCriteria, params SortProperty[] sortProperties)
        {
            Session = session;
            ObjectClassInfo = session.GetClassInfo(objType);
            Criteria = theCriteria;
            Sorting = new SortingCollection(sortProperties);
            PageSize = 100;
        }

        public Session Session { get; private set; }
        public XPClassInfo ObjectClassInfo { get; private set; }
        public CriteriaOperator Criteria { get; set; }
        public SortingCollection Sorting { get; private set; }
        /// <summary>
        /// Never read in this stub: enumeration and Count select all matching objects at once,
        /// unlike XPO's cursor, which fetches this many objects per page.
        /// </summary>
        public int PageSize { get; set; }
        public int TopReturnedObjects { get; set; }

        public int Count { get { return Session.Select(ObjectClassInfo.ClassType, Criteria, Sorting, 0, TopReturnedObjects).Count; } }
        public IEnumerator GetEnumerator() { return Session.Select(ObjectClassInfo.ClassType, Criteria, Sorting, 0, TopReturnedObjects).GetEnumerator(); }
        public void Dispose() { }
    }

    public enum SortDirection { None, Ascending, Descending }

    public class ViewProperty
    {
        public ViewProperty(string name, SortDirection sorting, string property, bool group, bool fetch)
        {
            Name = name; Sorting = sorting; Property = CriteriaOperator.Parse(property); Group = group; Fetch = fetch;
        }
        public string Name { get; private set; }
        public SortDirection Sorting { get; private set; }
        public CriteriaOperator Property { get; private set; }
        public bool Group { get; private set; }
        public bool Fetch { get; private set; }
    }

    /// <summary>One row of an XPView: the values of its properties.</summary>
    public class ViewRecord
    {
        readonly object[] values;
        internal ViewRecord(object[] values) { this.values = values; }
        public object this[int index] { get { return values[index]; } }
    }

    /// <summary>Rows of values computed from the session's objects that meet the criteria; grouped properties give one row per distinct value set.</summary>
    public class XPView : IEnumerable, IDisposable
    {
        public XPView(Session session, Type objType)
        {
            Session = session;
            ObjectClassInfo = session.GetClassInfo(objType);
            Properties = new List<ViewProperty>();
        }

        public Session Session { get; private set; }
        public XPClassInfo ObjectClassInfo { get; private set; }
        public List<ViewProperty> Properties { get; private set; }
        public CriteriaOperator Criteria { get; set; }

        sealed class ValuesComparer : IEqualityComparer<object[]>
        {
            public bool Equals(object[] x, object[] y) { return x.Length == y.Length && x.Zip(y, (a, b) => object.Equals(a, b)).All(e => e); }
            public int GetHashCode(object[] values) { int h = 17; foreach (object v in values) h = h * 31 + (v == null ? 0 : v.GetHashCode()); return h; }
        }

        List<ViewRecord> records;
        object recordsCriteria;
        int recordsPropertyCount;

        List<ViewRecord> Records
        {
            get
            {
                if (records != null && ReferenceEquals(recordsCriteria, Criteria) && recordsPropertyCount == Properties.Count) return records;
                recordsCriteria = Criteria;
                recordsPropertyCount = Properties.Count;
                List<object> objects = Session.Select(ObjectClassInfo.ClassType, Criteria, null, 0, 0);
                List<ViewProperty> groups = Properties.Where(p => p.Group).ToList();
                // Each group row takes every property's value from the first object of its group,
                // so a property that is not grouped shows that one object's value rather than a
                // value computed over the group as XPO does in the database.
                IEnumerable<object[]> rows = groups.Count > 0
                    ? objects.GroupBy(o => groups.Select(g => g.Property.Evaluate(o)).ToArray(), new ValuesComparer()).Select(g => g.First())
                        .Select(o => Properties.Select(p => p.Property.Evaluate(o)).ToArray())
                    : objects.Select(o => Properties.Select(p => p.Property.Evaluate(o)).ToArray());
                List<object[]> list = rows.ToList();
                for (int i = Properties.Count - 1; i >= 0; i--)
                {
                    int idx = i;
                    if (Properties[i].Sorting == SortDirection.Ascending) list = list.OrderBy(r => r[idx], Comparer<object>.Create(CriteriaEvaluator.Compare)).ToList();
                    else if (Properties[i].Sorting == SortDirection.Descending) list = list.OrderByDescending(r => r[idx], Comparer<object>.Create(CriteriaEvaluator.Compare)).ToList();
                }
                records = list.Select(r => new ViewRecord(r)).ToList();
                return records;
            }
        }

        public int Count { get { return Records.Count; } }
        public ViewRecord this[int index] { get { return Records[index]; } }
        public IEnumerator GetEnumerator() { return Records.GetEnumerator(); }
        public void Dispose() { }
    }

    /// <summary>The row kept for each persistent class in the database (names only here).</summary>
    public class XPObjectType : XPLiteObject
    {
        public XPObjectType(Session session) : base(session) { }
        [Key(true)] public int Oid { get; set; }
        public string TypeName { get; set; }
        public string AssemblyName { get; set; }
    }

    #endregion
}
