/*
 * Stores measurement metadata with DevExpress XPO in three linked layers. SmpObjectDB objects form
 * a chain through Parent, like the folders of a path. SmpIdentifyDB ties one device identification
 * to the deepest object of such a chain, and SmpMeasNameDB names one measurement under one
 * identification. The slash-separated path constructors split a text path into that chain. The
 * display properties walk back up the chain to rebuild the path, showing aliases from UserName
 * while the static ShowUserNames is true. Equality compares names and linked parents rather than
 * storage Ids, and the Clone methods copy a record into another session.
 */
using DevExpress.Xpo;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures.SMY_Z;
using log4net;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ENVIS.Model
{
    /// <summary>
    /// Trida pro ukladani nazvu mereni.
    /// </summary>
    public class SmpMeasNameDB : XPLiteObject, IInstrumentList
    {
        /// <summary>
        /// Read by the ToString(bool) overloads of both this class and SmpObjectDB. Setting it
        /// false makes every display string in the process show stored names instead of aliases;
        /// the Alias getters ignore it.
        /// </summary>
        public static bool ShowUserNames = true;
        protected static readonly ILog log = LogManager.GetLogger(typeof(SmpMeasNameDB));
        /// <summary>
        /// In this file it is only copied by Clone; nothing here sets it.
        /// </summary>
        public DateTime LastTime; //Casova znacka posledniho vyctu
        int _Id;
        SmpIdentifyDB _identifyDB;
        string _measName;
        /// <summary>
        /// Uzivatelem definovany nazev
        /// </summary>
        [DbType("nvarchar(128)")]
        public string UserName;

        /// <summary>
        /// ID v ulozisti
        /// </summary>
        [XmlIgnore, Key(true)]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        /// <summary>
        /// ID dat pro sjednoceni priradu vyctu
        /// </summary>
        [Indexed("measName", Unique = true)]
        [Association("RecA")]
        public SmpIdentifyDB identifyDB
        {
            // The unique index pairs this reference with measName, so one identification cannot
            // hold two records with the same measurement name in storage.
            get
            {
                return _identifyDB;
            }
            set
            {
                _identifyDB = value;
            }
        }
        /// <summary>
        /// Nazev mereni
        /// </summary>
        [DbType("nvarchar(128)")]
        public string measName
        {
            get
            {
                return _measName;
            }
            set
            {
                _measName = value;
            }
        }

        /// <summary>
        /// The other constructors chain into this one, so every instance is bound to a session
        /// before any field is set.
        /// </summary>
        public SmpMeasNameDB(Session session)
            : base(session)
        {
        }

        /// <summary>
        /// Binds the object to XPO's default session.
        /// </summary>
        public SmpMeasNameDB()
            : this(Session.DefaultSession)
        {
        }
        /// <summary>
        /// Konstruktor pro dekodovani nazvu mereni
        /// </summary>
        /// <param name="measname">nacteny nazev mereni</param>
        /// <param name="session">aktualni session</param>
        /// <param name="ident">identifikace ke ktere se nazev mereni vaze</param>
        public SmpMeasNameDB(string measname, Session session, SmpIdentifyDB ident)
            : this(session)
        {
            // The name is stored as given, without the 32-character cut that the path constructor
            // applies.
            _measName = measname;
            identifyDB = ident;
        }
        /// <summary>
        /// Konstruktor pro dekodovani nazvu s rekordem z SM
        /// </summary>
        /// <param name="notebook"></param>
        /// <param name="ident"></param>
        /// <param name="session"></param>
        public SmpMeasNameDB(SmpNotebook notebook, SmpIdentify ident, Session session)
            : this(session)
        {
            // A new object and a new identification are created on every call, even when equal
            // ones already exist in storage. The object name passes through SmpObjectDB(string,
            // Session), which cuts names longer than 32 characters.
            _measName = notebook.measName;
            SmpObjectDB obj = new(notebook.objekt, session);
            identifyDB = new(ident.toByteArray(), session, obj);
        }
        /// <summary>
        /// Konstruktor pro dekodovani nazvu s rekordem z SM
        /// </summary>
        /// <param name="path"></param>
        /// <param name="ident"></param>
        /// <param name="session"></param>
        public SmpMeasNameDB(string path, SmpIdentify ident, Session session)
            : this(session)
        {
            _Id = 1;
            // The last path segment is the measurement name, and the segments before it are
            // objects from the root down. A null or empty path gives object DEFAULT and
            // measurement DEFAULT. Consecutive slashes produce an object with an empty name.
            string[] names = string.IsNullOrEmpty(path) ? ["DEFAULT", "DEFAULT"] : path.Split('/');
            int iName = names.Length;
            //Trim
            for (int i = 0; i < iName; ++i) names[i] = names[i].Trim();
            //pridani defaultu pokud neni k dispozici nic
            if (iName == 1)
            {
                // A single segment has no object part, so DEFAULT becomes the only object;
                // "Voltage" becomes DEFAULT / Voltage.
                names = ["DEFAULT", names[0]];
                iName = 2;
            }
            //prevedeni na pocet referenci mezi objekty
            --iName;
            //kompilace prvniho objektu
            SmpObjectDB obj = null;
            // Each new object takes the previous one as its Parent, so after the loop obj is the
            // deepest object. For segments [A, B, M], A is the root, B has parent A, obj is B, and
            // M is left as the measurement name.
            for (int i = 0; i < iName; ++i) obj = new SmpObjectDB(names[i], session) { Parent = obj };

            string measname = names[iName];
            // Only the first 32 characters are kept in measName; the full text survives as the
            // alias.
            if (measname.Length > 32)
            {
                _measName = measname.Remove(32);
                // Alias compares the new value with measName, which is already set here; the full
                // name differs from it, so the full name is stored.
                Alias = measname;
            }
            else
                _measName = measname;
            // The identification is decoded from the serialized bytes of ident and linked to the
            // deepest object.
            identifyDB = new(ident.toByteArray(), session, obj);
        }



        /// <summary>
        /// Cesta k nazvu mereni mereni
        /// </summary>
        public string MeasurementPath
        {
            // Like the other path properties and ToString, it logs an error and returns "-none-"
            // when the identification or its object is missing. Otherwise the result reads "root/
            // child/ identification/ measurement", with objects and measurement shown through
            // ToString(false), that is, by alias when one is shown.
            get
            {
                if (identifyDB == null || identifyDB.objekt == null)
                {
                    log.Error("The measurement path can not be constructed.");
                    log.Debug(string.Format("{0}\r\n{1}", identifyDB, Environment.StackTrace));
                    return "-none-";
                }
                return identifyDB.objekt.GetPath(null, 0, false) + "/ " + identifyDB.ToString() + "/ " + ToString(false);
            }
        }

        /// <summary>
        /// Cesta k objektu mereni
        /// </summary>
        public string RecordAndObject
        {
            // The same guard applies; the result leaves out the identification segment, giving
            // "root/ child/ measurement".
            get
            {
                if (identifyDB == null || identifyDB.objekt == null)
                {
                    log.Error("The measurement path can not be constructed.");
                    log.Debug(string.Format("{0}\r\n{1}", identifyDB, Environment.StackTrace));
                    return "-none-";
                }
                return identifyDB.objekt.GetPath(null, 0, false) + "/ " + ToString(false);
            }
        }

        /// <summary>
        /// Cesta k nazvu mereni mereni vcetne s vypisem pomocnych informaci
        /// </summary>
        public string MeasurementPathFull
        {
            // Passing detail true makes every segment read "alias (name)" where an alias is shown.
            // The identification segment becomes IdentifyStringL followed by DeviceNo in
            // parentheses.
            get
            {
                if (identifyDB == null || identifyDB.objekt == null)
                {
                    log.Error("The measurement path can not be constructed.");
                    log.Debug(string.Format("{0}\r\n{1}", identifyDB, Environment.StackTrace));
                    return "-none-";
                }
                return identifyDB.objekt.GetPath(null, 0, true) + "/ " + string.Format("{0}({1})", identifyDB.IdentifyStringL, identifyDB.DeviceNo) + "/ " + this.ToString(true);
            }
        }

        /// <summary>
        /// Cesta k nazvu mereni bez prezdivky
        /// </summary>
        public string MeasurementPathNoAlias
        {
            // The two-argument GetPath and measName both use stored names, so aliases never appear
            // here, whatever ShowUserNames is set to.
            get
            {
                if (identifyDB == null || identifyDB.objekt == null)
                {
                    log.Error("The measurement path can not be constructed.");
                    log.Debug(string.Format("{0}\r\n{1}", identifyDB, Environment.StackTrace));
                    return "-none-";
                }
                return identifyDB.objekt.GetPath(null, 0) + "/ " + identifyDB.ToString() + "/ " + measName;
            }
        }
        #region eq
        /// <summary>
        /// Equality is structural: the measurement names must match and the identifications must be
        /// equal, which also compares their object chains. Id, UserName and LastTime are ignored,
        /// so a record in memory can equal one loaded from storage.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == this) return true;//reference
            if (obj is SmpMeasNameDB)
            {
                SmpMeasNameDB O = obj as SmpMeasNameDB;
                // A record without an identification equals only another record without one.
                if (identifyDB == null) return O._measName == _measName && O.identifyDB == null;
                else return O._measName == _measName && identifyDB.Equals(O.identifyDB);
            }
            return false;
        }
        public override int GetHashCode()
        {
            // The hash uses the same two parts as Equals and combines them by XOR, so equal
            // records hash alike.
            int hash = _measName == null ? 0 : _measName.GetHashCode();
            if (_identifyDB != null)
                return hash ^ _identifyDB.GetHashCode();
            else return hash;
        }
        #endregion
        /// <summary>
        /// Comparator by ID
        /// </summary>
        public class CompareByID : IEqualityComparer<SmpMeasNameDB>
        {
            /// <summary>
            /// Shared instance for collections that must match records by storage key rather than
            /// by content.
            /// </summary>
            public static CompareByID Comparer = new CompareByID();

            /// <summary>
            /// Neither argument may be null. Unsaved records that still have Id 0 all compare equal
            /// here.
            /// </summary>
            public bool Equals(SmpMeasNameDB x, SmpMeasNameDB y)
            {
                return x.Id == y.Id;
            }

            public int GetHashCode(SmpMeasNameDB obj)
            {
                return obj.Id;
            }
        }

        /// <summary>
        /// Uses stored names only, unlike ToString(bool), which may show the alias.
        /// </summary>
        public override string ToString()
        {
            if (identifyDB == null || identifyDB.objekt == null)
            {
                log.Error("The measurement path can not be constructed.");
                log.Debug(string.Format("{0}\r\n{1}", identifyDB, Environment.StackTrace));
                return "-none-";
            }

            return identifyDB.objekt.GetPath(null, 0) + "/ " + _measName;
        }
        /// <summary>
        /// The alias replaces the name only when it is non-empty and ShowUserNames is true. With
        /// detail true the stored name follows in parentheses, for example "Main feed (Voltage)".
        /// </summary>
        public string ToString(bool detail)
        {
            if (!string.IsNullOrEmpty(UserName) && ShowUserNames)
                return UserName + (detail ? " (" + measName + ")" : "");
            else
                return measName;
        }

        /// <summary>
        /// Property pro usnadneni prace s prezdivkami
        /// </summary>
        [NonPersistent, XmlIgnore()]
        public string Alias
        {
            // The getter ignores ShowUserNames and falls back to measName when no alias is set.
            get
            {
                if (!string.IsNullOrEmpty(UserName))
                    return UserName;
                else
                    return measName;
            }
            set
            {
                // An empty string clears the alias, and so does a value equal to the name.
                UserName = value == "" || value == measName ? null : value;
            }
        }

        /// <summary>
        /// Funkce pro klonovani struktury
        /// </summary>
        /// <param name="session"></param>
        /// <param name="cloneParent">Definition of objectDB must be is also cloned.</param>
        /// <returns></returns>
        public SmpMeasNameDB Clone(Session session, bool cloneParent = true)
        {
            // Id is copied as well, so the clone carries the same key into the new session.
            SmpMeasNameDB c = new SmpMeasNameDB(session)
            {
                _Id = _Id,
                _measName = _measName,
                UserName = UserName,
                LastTime = LastTime
            };
            // With cloneParent true the identification is cloned together with its object chain;
            // otherwise the clone references the same identification instance.
            if (_identifyDB != null) c._identifyDB = cloneParent ? _identifyDB.Clone(session) : _identifyDB;
            return c;
        }
    }
    /// <summary>
    /// Trida pro ukladani objektu.
    /// </summary>
    public class SmpObjectDB : XPLiteObject, IInstrumentList
    {
        int _Id;
        string _objekt;
        /// <summary>
        /// Uzivatelem definovany nazev
        /// </summary>
        [DbType("nvarchar(128)")]
        public string UserName;

        public SmpObjectDB(Session session)
            : base(session)
        {
        }

        public SmpObjectDB()
            : this(Session.DefaultSession)
        {
        }
        
        /// <summary>
        /// Names of up to 32 characters, and null, are stored as given. A 40-character name keeps
        /// its first 32 characters in objekt and all 40 in UserName.
        /// </summary>
        public SmpObjectDB(string obj, Session session)
            : this(session)
        {
            if (obj == null || obj.Length <= 32)
                _objekt = obj;
            else
            {
                _objekt = obj.Remove(32);
                // Alias keeps the full original text.
                Alias = obj;
            }
        }

        /// <summary>
        /// Builds the ancestors from the path and makes this object the last segment. A single
        /// segment gives a root object with no parent, and an empty path gives DEFAULT. Unlike the
        /// ancestors, the last segment is set through the objekt property, so it is not cut to 32
        /// characters.
        /// </summary>
        public SmpObjectDB(Session session, string path)
            : base(session)
        {
            string[] names = string.IsNullOrEmpty(path) ? ["DEFAULT"] : path.Split('/');
            int iName = names.Length;
            //Trim
            for (int i = 0; i < iName; ++i) names[i] = names[i].Trim();
            //prevedeni na pocet referenci mezi objekty
            --iName;
            //kompilace prvniho objektu
            SmpObjectDB obj = null;
            // The same chaining as in SmpMeasNameDB: each object takes the previous one as Parent,
            // and obj ends as the deepest ancestor.
            for (int i = 0; i < iName; ++i) obj = new(names[i], session) { Parent = obj };
            objekt = names[iName];
            // This stays null when the path has only one segment.
            Parent = obj;
        }

        /// <summary>
        /// ID v ulozisti
        /// </summary>
        [XmlIgnore, Key(true)]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        /// <summary>
        /// Nazev objektu vytvoreneho pro identifikaci v PC Softu
        /// </summary>
        [DbType("nvarchar(128)")]
        public string objekt
        {
            get
            {
                return _objekt;
            }
            set
            {
                _objekt = value;
            }
        }

        /// <summary>
        /// The unique index pairs Parent with objekt, so sibling objects under one parent must have
        /// different names in storage.
        /// </summary>
        [Indexed("objekt", Unique = true)]
        public SmpObjectDB Parent;

        /// <summary>
        /// Two objects are equal when their names match at every level up to the root and both
        /// chains end together. Id and UserName are ignored, so two separately built A/B chains are
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            SmpObjectDB p = obj as SmpObjectDB;
            if (this == obj) return true;
            if (p == null) return false;
            if (Parent == null) return p.objekt == objekt && p.Parent == null;
            return p.objekt == objekt && Parent.Equals(p.Parent);
        }

        /// <summary>
        /// The hash XORs the name hashes of the whole ancestor chain, matching the recursive
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = _objekt == null ? 0 : _objekt.GetHashCode();
            if (Parent != null)
                return hash ^ Parent.GetHashCode();
            else return hash;
        }
        /// <summary>
        /// The default form includes the stored name in parentheses after any shown alias.
        /// </summary>
        public override string ToString()
        {
            return ToString(true);
        }
        public string ToString(bool detail)
        {
            if (!string.IsNullOrEmpty(UserName) && SmpMeasNameDB.ShowUserNames)
                return UserName + (detail ? " (" + objekt + ")" : "");
            else
                return objekt;
        }

        /// <summary>
        /// Property pro usnadneni prace s prezdivkami
        /// </summary>
        [NonPersistent, XmlIgnore()]
        public string Alias
        {
            get
            {
                if (!string.IsNullOrEmpty(UserName))
                    return UserName;
                else
                    return objekt;
            }
            set
            {
                // An empty string, or a value equal to objekt, clears the alias instead of storing
                // a duplicate.
                UserName = value == "" || value == objekt ? null : value;
            }
        }


        /// <summary>
        /// Vazba na identifikaci
        /// </summary>
        [XmlIgnore, Aggregated]
        [Association("IdentsDB")]
        public XPCollection<SmpIdentifyDB> Idents
        {
            // The association is marked Aggregated, so in XPO the identifications are deleted
            // together with the object that owns them.
            get { return GetCollection<SmpIdentifyDB>("Idents"); }
        }

        /// <summary>
        /// Walks toward the root, prefixing "/ " and the current name at each step. For C under B
        /// under A, C.GetPath(null, 0) calls B.GetPath("/ C", 1), then A.GetPath("/ B/ C", 2),
        /// which returns "A/ B/ C". The counter i stops the walk after 101 parent steps.
        /// </summary>
        public string GetPath(string path, int i)
        {
            if (Parent != null && i <= 100)
                return Parent.GetPath("/ " + _objekt + path, i + 1);
            return _objekt + path;
        }

        /// <summary>
        /// Same walk, but each segment is formatted with ToString(detail), so aliases may appear.
        /// </summary>
        public string GetPath(string path, int i, bool detail)
        {
            if (Parent != null && i <= 100)
                return Parent.GetPath("/ " + this.ToString(detail) + path, i + 1, detail);
            return this.ToString(detail) + path;
        }

        /// <summary>
        /// Funkce pro vyparsovani path objektu do pole
        /// </summary>
        /// <returns></returns>
        public string[] GetPathArray()
        {
            // Collects the stored names from this object up to the root, then reverses them; C
            // under B under A yields ["A", "B", "C"]. There is no depth counter here.
            List<string> l = new();
            SmpObjectDB p = this;
            do
            {
                l.Add(p.objekt);
                p = p.Parent;
            } while (p != null);
            l.Reverse();
            return l.ToArray();
        }

        /// <summary>
        /// Funkce pro klonovani struktury
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        public SmpObjectDB Clone(Session session, int maxRecurse = 100)
        {
            // Copies the Id, name and alias. The parent is cloned recursively while maxRecurse is
            // positive; otherwise the clone references the original parent.
            SmpObjectDB c = new SmpObjectDB(session)
            {
                _Id = _Id,
                _objekt = _objekt,
                UserName = UserName
            };
            if (Parent != null) c.Parent = maxRecurse > 0 ? Parent.Clone(session, maxRecurse--) : Parent;
            return c;
        }
    }
    /// <summary>
    /// Trida pro ukladani identifikace.
    /// </summary>
    public class SmpIdentifyDB : SmpIdentify, IInstrumentList
    {
        int _Id;
        SmpObjectDB _objekt;

        #region Reimplements
        /// <summary>
        /// ID v ulozisti
        /// </summary>
        [XmlIgnore, Key(true)]
        public new int Id { get => _Id; set => SetPropertyValue(nameof(Id), ref _Id, value); }
        #endregion

        /// <summary>
        /// Vazba na objekt
        /// </summary>
        [Association("IdentsDB")]
        [Indexed(nameof(DeviceNo), nameof(PropsTypeDB), nameof(DeviceTypeDB), nameof(AdeviceAddress), nameof(ArchiveDef), nameof(UserName), Unique = true)]
        public SmpObjectDB objekt
        {
            // The unique index covers the object together with the same fields that Equals
            // compares, so storage and in-memory equality agree on what counts as a duplicate
            // identification.
            get
            {
                return _objekt;
            }
            set
            {
                _objekt = value;
            }
        }
        /// <summary>
        /// These DB-suffixed properties expose fields of Identifycation as flat persistent members;
        /// getting and setting them reads and writes Identifycation directly.
        /// </summary>
        [XmlIgnore]
        public ushort DeviceTypeDB { get => Identifycation.deviceType; set => Identifycation.deviceType = value; }
        [XmlIgnore]
        public ushort SubDeviceTypeDB { get => Identifycation.SubDeviceType1; set => Identifycation.SubDeviceType1 = value; }
        [XmlIgnore]
        public ushort SubDeviceType2DB { get => Identifycation.SubDeviceType2; set => Identifycation.SubDeviceType2 = value; }
        [XmlIgnore]
        public ushort SubDeviceType3DB { get => Identifycation.SubDeviceType3; set => Identifycation.SubDeviceType3 = value; }
        [XmlIgnore]
        public ushort SubDeviceType4DB { get => Identifycation.SubDeviceType4; set => Identifycation.SubDeviceType4 = value; }
        [XmlIgnore]
        public ushort SubDeviceType5DB { get => Identifycation.SubDeviceType5; set => Identifycation.SubDeviceType5 = value; }
        [XmlIgnore]
        public ushort SubDeviceType6DB { get => Identifycation.SubDeviceType6; set => Identifycation.SubDeviceType6 = value; }
        [XmlIgnore]
        public EPropsType PropsTypeDB { get => Identifycation.propsType; set => Identifycation.propsType = value; }
        /// <summary>
        /// The cast throws InvalidCastException if Identifycation is not a CIdentificationI.
        /// </summary>
        [XmlIgnore]
        public string UserName { get => ((CIdentificationI)Identifycation).UserName; set => ((CIdentificationI)Identifycation).UserName = value; }

        #region Collections
        /// <summary>
        /// Vazba na adresy
        /// </summary>
        [Association("deviceUrlDB")]
        [Aggregated]
        public XPCollection<SmpDeviceUrl> deviceUrl
        {
            get
            {
                // The sort is added only while the collection has none, so repeated gets do not
                // stack duplicate sort entries. Newest Time comes first.
                XPCollection<SmpDeviceUrl> c = GetCollection<SmpDeviceUrl>("deviceUrl");
                if (c.Sorting.Count == 0)
                {
                    c.Sorting.Add(new SortProperty("Time", DevExpress.Xpo.DB.SortingDirection.Descending));
                }
                return c;
            }
        }
        #endregion
        /// <summary>
        /// Konstruktor pro dekodovani identifikace
        /// </summary>
        /// <param name="structure"></param>
        /// <param name="session"></param>
        /// <param name="obj"></param>
        public SmpIdentifyDB(ByteArray structure, Session session, SmpObjectDB obj)
            : base(structure, session)
        {
            objekt = obj;
        }

        /// <summary>
        /// Konstruktor pro dekodovani identifikace
        /// </summary>
        /// <param name="smyzidentify"></param>
        /// <param name="session"></param>
        /// <param name="obj"></param>
        public SmpIdentifyDB(SmyzIdentify smyzidentify, Session session, SmpObjectDB obj)
            : base(session)
        {
            // Only the device number, remote address, props and device type, and software version
            // are taken over. Other identification fields keep whatever the base constructor
            // leaves.
            this.objekt = obj;
            DeviceNo = (uint)smyzidentify.DeviceNo;
            DeviceAddr = smyzidentify.RemoteAddr;
            Identifycation = new CIdentification(smyzidentify.PropsType, smyzidentify.DeviceType);
            SoftwareVersion = (ushort)smyzidentify.SoftwareVersion;
        }

        public SmpIdentifyDB(Session session) : base(session) { }
        public SmpIdentifyDB(ByteArray structure, Session session) : this(structure, session, null) { }
        public SmpIdentifyDB() { }

        #region eq functions
        /// <summary>
        /// ArchiveDef matches when both references are the same, including both null, or when both
        /// are non-null with equal Name. The object chains are compared last through object.Equals,
        /// which handles null. DeviceAddr, the versions and Archives do not affect equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SmpIdentifyDB O)
            {

                if ((ArchiveDef == O.ArchiveDef || (ArchiveDef != null && O.ArchiveDef != null && ArchiveDef.Name == O.ArchiveDef.Name)) &&
                    AdeviceAddress == O.AdeviceAddress &&
                    DeviceNo == O.DeviceNo &&
                    PropsTypeDB == O.PropsTypeDB &&
                    DeviceTypeDB == O.DeviceTypeDB &&
                    UserName == O.UserName
                    )
                    return object.Equals(_objekt, O.objekt);
                else return false;
            }
            else return false;
        }
        public override int GetHashCode()
        {
            // Each part of the hash matches a part of Equals; ArchiveDef enters only by its Name,
            // so archive definitions that are equal by name hash alike.
            int hash = ((ArchiveDef == null ? null : ArchiveDef.Name) == null ? 0 : ArchiveDef.Name.GetHashCode()) ^
                (AdeviceAddress == null ? 0 : AdeviceAddress.GetHashCode()) ^
                DeviceNo.GetHashCode() ^
                PropsTypeDB.GetHashCode() ^
                DeviceTypeDB.GetHashCode() ^
                (UserName == null ? 0 : UserName.GetHashCode());
            if (_objekt != null)
                return hash ^ _objekt.GetHashCode();
            else return hash;
        }
        #endregion
        /// <summary>
        /// Funkce pro asociaci nactenych privatnich property s properties identifikace
        /// </summary>
        protected override void OnLoaded()
        {
            // The base call runs first so the loaded members are in place before SetByIdent takes
            // them over into the identification.
            base.OnLoaded();
            Identifycation.SetByIdent(this);
        }
        #region Collections
        /// <summary>
        /// Vazba na asociace
        /// </summary>
        [Association("RecA")]
        [Aggregated]
        [XmlIgnore()]
        public XPCollection<SmpMeasNameDB> Records
        {
            // Aggregated, so in XPO deleting an identification also deletes its measurement-name
            // records.
            get { return GetCollection<SmpMeasNameDB>("Records"); }
        }
        #endregion

        /// <summary>
        /// Funkce pro klonovani struktury
        /// </summary>
        /// <param name="session"></param>
        /// <param name="cloneParent">definition of objectDB must be also cloned</param>
        /// <returns></returns>
        public SmpIdentifyDB Clone(Session session, bool cloneParent = true)
        {
            // Identifycation is assigned before UserName in this initializer, so the UserName
            // setter writes into the assigned identification. With cloneParent false the clone
            // gets no object at all, unlike SmpMeasNameDB.Clone, which shares the original.
            SmpIdentifyDB c = new(session)
            {
                _Id = _Id,
                DeviceNo = DeviceNo,
                Identifycation = Identifycation,
                SoftwareModules = SoftwareModules,
                SoftwareVersion = SoftwareVersion,
                HardwareVersion = HardwareVersion,
                DeviceAddr = DeviceAddr,
                BootloaderVersion = BootloaderVersion,
                AdeviceAddress = AdeviceAddress,
                ArchiveDef = ArchiveDef,
                UserName = UserName,
                Archives = Archives
            };
            if (_objekt != null & cloneParent) c._objekt = _objekt.Clone(session);
            return c;
        }

        /// <summary>
        /// Dekodovani specialni identifikace s paketem
        /// </summary>
        /// <param name="ba"></param>
        public void FromByteArrayExtended(ByteArray ba)
        {
            // In the extended format an 8-byte big-endian archive bit mask comes first; the bytes
            // after it are decoded as a standard identification.
            Archives = ba.read_u64_BE();
            ByteArray rest = ba.read_ByteArray(ba.counter, ba.bytes.Length);
            fromByteArray(rest);
        }
        /// <summary>
        /// Cteni specialni identifikace s paketem
        /// </summary>
        /// <returns></returns>
        public ByteArray ToByteArrayExtended()
        {
            // Mirrors FromByteArrayExtended: the mask is written first and the standard
            // identification bytes follow, so the output reads back through that method.
            ByteArray ret = new(8);
            ret.append_u64_BE(Archives);
            return ret + toByteArray();
        }
        /// <summary>
        /// Informace o archivech v reprezentaci bitove masky
        /// </summary>
        public UInt64 Archives;
    }
}
