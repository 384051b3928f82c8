/*
 * Stores a chart definition (GrafInfo) and its curves (CurveData) through XPO, with the "curvesDB"
 * association marked Aggregated so the graph owns its curves. AddCurve gives each new curve the
 * next Order number, and the curves getter sorts by Order, so curves come back in the order they
 * were added. CurveData works out its DataType from a property descriptor: either the one given to
 * the constructor, or one looked up by name from the measurement's archive definition. This lookup
 * runs at construction and again in OnLoaded, because prop is not persisted.
 * SetJaltaroIntervalByRange turns the length of the selected time range into a bucket interval.
 */
using System;
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Types;
using DevExpress.Data.Filtering;

namespace ENVIS.Model
{
    public class GrafInfo : XPLiteObject
    {
        int _Id;
        /// <summary>
        /// Key(true) makes XPO generate the value; it is left out of XML serialization.
        /// </summary>
        [Key(true), System.Xml.Serialization.XmlIgnore]
        public int Id
        {
            get { return _Id; }
            set
            {
                SetPropertyValue<int>("Id", ref _Id, value);
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public string windowsUser;

        [Association("curvesDB", typeof(CurveData)), Aggregated]
        public XPCollection<CurveData> curves
        {
            get
            {
                XPCollection<CurveData> col = GetCollection<CurveData>("curves");
                // If two or more sort entries already exist, the second one is overwritten with
                // Order ascending rather than another being added, so repeated reads do not keep
                // growing the list.
                if (col.Sorting.Count > 1)
                {
                    col.Sorting[1].PropertyName = "Order";
                    col.Sorting[1].Direction = DevExpress.Xpo.DB.SortingDirection.Ascending;
                }
                else
                    col.Sorting.Add(new SortProperty("Order", DevExpress.Xpo.DB.SortingDirection.Ascending));
                return col;
            }
        }
        /// <summary>
        /// Must be set before GuidBytesToString is called, because that method enumerates it
        /// without a null check.
        /// </summary>
        public byte[] panelGuidbytes;

        DateTime _minTime;
        DateTime _maxTime;
        /// <summary>
        /// MinValue means "no selection". SetJaltaroIntervalByRange treats zero ticks or a year
        /// before 2000 as unset.
        /// </summary>
        DateTime _selMinTime = DateTime.MinValue;
        DateTime _selMaxTime = DateTime.MinValue;
        string _title;
        int _JALTAROInterval;

        public GrafInfo()
        {
        }

        /// <summary>
        /// Binds the graph to the default XPO session.
        /// </summary>
        public GrafInfo(DateRange range) : this(range, Session.DefaultSession) { }
        public GrafInfo(DateRange range, Session session)
            : base(session)
        {
            // A null range leaves both selection bounds at MinValue.
            if (range != null)
            {
                selMinTime = range.DateMin;
                selMaxTime = range.DateMax;
            }

        }

        /// <summary>
        /// A curve whose property returns DateTime is silently not added. Otherwise it gets the
        /// highest existing Order plus one, so an empty graph gives 0, and existing orders 0 and 3
        /// give 4. Gaps are never closed up.
        /// </summary>
        public void AddCurve(CurveData curve)
        {
            if (curve.prop != null && curve.prop.GetReturnType() == typeof(DateTime))
                return;
            int max = -1;
            foreach (CurveData cd in this.curves)
            {
                if (cd.Order > max)
                    max = cd.Order;
            }
            curve.Order = max + 1;
            curves.Add(curve);
        }

        public string GuidBytesToString()
        {
            // Each byte becomes two lowercase hex digits after the prefix; for example, bytes
            // 0x0A, 0xFF give "Graph0aff".
            string ret = "Graph";
            foreach (byte b in panelGuidbytes)
            {
                ret += b.ToString("x2");
            }
            return ret;
        }

        public DateTime minTime
        {
            get { return _minTime; }
            set { _minTime = value; }
        }

        public DateTime maxTime
        {
            get { return _maxTime; }
            set { _maxTime = value; }
        }

        /// <summary>
        /// zvoleny interval
        /// </summary>
        public DateTime selMinTime
        {
            get { return _selMinTime; }
            set { _selMinTime = value; }
        }

        public DateTime selMaxTime
        {
            get { return _selMaxTime; }
            set { _selMaxTime = value; }
        }
        /// <summary>
        /// Stored in a text column, so the length is not limited as it would be by a sized varchar.
        /// </summary>
        [DbType("text")]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Holds one of the GR_TYPE constants.
        /// </summary>
        public byte GraphType;

        /// <summary>Values of GraphType.</summary>
        public static class GR_TYPE
        {
            public const byte Normal = 0;
            public const byte CBEMA = 1;
        }

        /// <summary>
        /// pro Jaltaro mraky
        /// </summary>
        public int JALTAROInterval
        {
            get { return _JALTAROInterval; }
            set { _JALTAROInterval = value; }
        }
        public void SetJaltaroIntervalByRange()
        {
            // An unset, pre-2000 or reversed selection falls back to the smallest interval, 15.
            if (_selMinTime.Ticks == 0 || _selMinTime.Year < 2000 || _selMinTime > _selMaxTime)
            {
                _JALTAROInterval = 15;
                return;
            }
            // The span in minutes is compared against rising thresholds, and the first one it fits
            // picks the interval. For example, a two-day selection is 2880 minutes: it fails 1500
            // and passes 3000, giving 30. Anything over 172800 minutes gives 10080.
            float ft = (float)(_selMaxTime - _selMinTime).TotalMinutes;
            if (ft <= 1500)
            {
                _JALTAROInterval = 15;
                return;
            }
            if (ft <= 3000)
            {
                _JALTAROInterval = 30;
                return;
            }
            if (ft <= 7200)
            {
                _JALTAROInterval = 60;
                return;
            }
            if (ft <= 14400)
            {
                _JALTAROInterval = 120;
                return;
            }
            if (ft <= 28800)
            {
                _JALTAROInterval = 240;
                return;
            }
            if (ft <= 57600)
            {
                _JALTAROInterval = 480;
                return;
            }
            if (ft <= 172800)
            {
                _JALTAROInterval = 1440;
                return;
            }
            _JALTAROInterval = 10080;
            return;
        }
    }
    /// <summary>
    /// One curve of a graph, naming a quantity (velicina) with its unit (jednotka) from one
    /// collection of a measurement. Order sets its place among the graph's curves.
    /// </summary>
    public class CurveData : XPLiteObject
    {
        int _Id;
        int _Order;

        [Key(true), System.Xml.Serialization.XmlIgnore]
        public int Id
        {
            get { return _Id; }
            set
            {
                SetPropertyValue<int>("Id", ref _Id, value);
            }
        }

        public int Order
        {
            get { return _Order; }
            set { _Order = value; }
        }

        /// <summary>
        /// Uses the default XPO session, while the other public constructors take an explicit one.
        /// </summary>
        public CurveData()
            : base(Session.DefaultSession)
        {

        }
        public CurveData(Session session)
            : base(session)
        {

        }

        public CurveData(string jednotka, PropDescMulty prop, string userName, int colNum, int CounterViewType, SmpMeasNameDB measName, Session session)
            : base(session)
        {
            // Collection 5 swaps the roles: the first argument becomes the quantity name, and the
            // unit comes from the descriptor's quantity attribute. Otherwise the argument is the
            // unit and the name comes from prop.Name.
            if (colNum == 5)
            {
                this.velicina = jednotka;
                this.jednotka = prop.QuantityAtribute.unit;
            }
            else
            {
                this.jednotka = jednotka;
                this.velicina = prop.Name;

            }
            this.prop = prop;
            this.collectionNum = colNum;
            this.measName = measName;
            this.userName = userName;
            // Must run before the Counter test, because it is what fills DataType. CounterViewType
            // is kept only for counter curves.
            SetDataType();
            if(DataType==DataTypeEnum.Counter)
                this.ViewType = CounterViewType;
        }

        /// <summary>
        /// With no descriptor given, SetDataType has to find one by velicina in the archive of
        /// collectionNum.
        /// </summary>
        public CurveData(string jednotka, string velicina, string userName, int colNum, int CounterViewType, SmpMeasNameDB measName, Session session)
            : base(session)
        {
            this.jednotka = jednotka;
            this.velicina = velicina;
            this.collectionNum = colNum;
            this.measName = measName;
            this.userName = userName;
            SetDataType();
            if (DataType == DataTypeEnum.Counter)
                this.ViewType = CounterViewType;
        }
        /// <summary>
        /// Used only by Copy. It skips SetDataType because Copy assigns DataType, ViewType and prop
        /// directly.
        /// </summary>
        private CurveData(string jednotka, string velicina, string userName, int colNum, SmpMeasNameDB measName, Session session)
            : base(session)
        {
            this.jednotka = jednotka;
            this.velicina = velicina;
            this.collectionNum = colNum;
            this.measName = measName;
            this.userName = userName;
        }

        /// <summary>
        /// Not persisted, so on a loaded curve it is null and SetDataType uses the name lookup
        /// instead.
        /// </summary>
        [NonPersistent, System.Xml.Serialization.XmlIgnore]
        public PropDescMulty prop;
        [Association("curvesDB"), System.Xml.Serialization.XmlIgnore]
        public GrafInfo Owner;
        SmpMeasNameDB _measName;
        int _collection;
        string _velicina;
        string _jednotka;
        string _userName;

        /// <summary>
        /// -1 is the default, and the value is not stored in the database.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [NonPersistent]
        public int LabelColorDB = -1;

        [NonPersistent]
        public int CursorPos = -1;

        public int colorDB;

        /// <summary>
        /// SetDataType resets this to 0 whenever the resolved type is Value.
        /// </summary>
        public int ViewType;//jen pro pocitadla


        /// <summary>
        /// Not persisted; it is recomputed in OnLoaded and in the public constructors.
        /// </summary>
        [NonPersistent]
        public DataTypeEnum DataType;
        
        [System.Xml.Serialization.XmlIgnore]
        [NonPersistent]
        public object Tag;

        public SmpMeasNameDB measName
        {
            get { return _measName; }
            set { _measName = value; }
        }
        public int collectionNum
        {
            get { return _collection; }
            set { _collection = value; }
        }


        public string velicina
        {
            get { return _velicina; }
            set { _velicina = value; }
        }

        public string jednotka
        {
            get { return _jednotka; }
            set { _jednotka = value; }
        }

        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public CurveData Copy()
        {
            // The copy is a new object in the same session with no Owner, so it has the default Id
            // and Order 0. It shares the same prop instance rather than a clone.
            return new CurveData(this.jednotka, this.velicina, this.userName, this.collectionNum, this.measName, Session)
                { colorDB = this.colorDB, DataType = this.DataType, ViewType = this.ViewType ,prop=this.prop};
        }

        public override string ToString()
        {
            // For example, velicina "U1" in collection 2 gives "U1(2)".
            return velicina + "(" + collectionNum.ToString() + ")";
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Runs after base loading so that measName, collectionNum and velicina are already
            // filled in.
            SetDataType();
        }

        void SetDataType()
        {
            try
            {
                // A descriptor held in prop takes precedence. Without one, the archive definition
                // for this collection and measurement supplies the type used to find the property
                // by name.
                PropertyDescEx pd = prop as PropertyDescEx;
                if (pd == null)
                {
                    // Without a measurement identity no lookup is possible, so DataType and
                    // ViewType keep their current values.
                    if (this.measName == null || this.measName.identifyDB == null)
                        return;
                    ArchDescriptionDB aDef = new ArchDescriptionDB((byte)collectionNum, this.measName.identifyDB);
                    pd = PropertyDescEx.GetByName(velicina, aDef.archType);
                }
                if (pd != null && pd.QuantityAtribute!=null)
                {
                    this.DataType = pd.QuantityAtribute.DataType;
                    if(DataType==DataTypeEnum.Value)
                        ViewType = 0;
                }
            }
            catch
            { }
        }
    }
}
