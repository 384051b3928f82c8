/*
 * Persists one measurement set of an archive record through XPO and exposes its stored avg, min
 * and max items along with values derived from them. On every access, loadFromDB decides whether
 * each stored item lives in a private field or in an XPO delayed property, and ConvertToDelayed
 * moves field values into delayed storage. Every getter stamps the item it returns with this set's
 * scaling and a config byte read from conf, so conf and mtnMtp must be assigned before any read.
 * Derived properties combine those getters into power sums, cos φ, PF, symmetrical components and
 * unbalance, and the TID values are asked of Main.
 */
using DevExpress.Xpo;
using QUADETOR.DataAcquisition.ONNET.Model.Archive;
using QUADETOR.Structures;
using System;

namespace ENVIS.Model
{
	/// <summary>
	/// Derives from SmpArchiveBaseDB, through which the XPO helpers SetPropertyValue,
	/// GetDelayedPropertyValue and SetDelayedPropertyValue are reached. Properties marked
	/// DelayedAttribute are stored. The others are recomputed from the stored items on each read.
	/// </summary>
	public class SIMONSetDB : SmpArchiveBaseDB
	{
		/// <summary>
		/// The owning archive record. It is NonPersistent, so a set created through the Session
		/// constructor has it null until a caller assigns it.
		/// </summary>
		[NonPersistent]
		internal SIMONArchiveMainDB Main;

		private int _Id;

		/// <summary>
		/// Key(true) has XPO generate the key value when the object is saved.
		/// </summary>
		[Key(true)]
		public int Id {
			get {	return _Id;	}
			// SetPropertyValue writes the field and lets XPO track the change, which a direct
			// write to _Id would not.
			set	{ SetPropertyValue(nameof(Id), ref _Id, value);	}
		}

		/// <summary>
		/// Backing fields used only while loadFromDB is false. Once it is true, the getters and
		/// setters bypass them and go to XPO delayed storage. ConvertToDelayed copies their
		/// contents across.
		/// </summary>
		private SmpArchiveMainIDB _avg_iL;
		private SmpArchiveMainIDB _min_iL;
		private SmpArchiveMainIDB _max_iL;
		private SmpArchiveMainTHDDB _avg_iTHD;
		private SmpArchiveMainTHDDB _min_iTHD;
		private SmpArchiveMainTHDDB _max_iTHD;
		private SmpArchiveMainPDB _avg_P;
		private SmpArchiveMainPDB _min_P;
		private SmpArchiveMainPDB _max_P;
		private SmpArchiveMainPDB _avg_Pminus;
		private SmpArchiveMainPDB _min_Pminus;
		private SmpArchiveMainPDB _max_Pminus;
		private SmpArchiveMainPDB _avg_Pfh;
		private SmpArchiveMainPDB _min_Pfh;
		private SmpArchiveMainPDB _max_Pfh;
		private SmpArchiveMainPDB _avg_Pfhminus;
		private SmpArchiveMainPDB _min_Pfhminus;
		private SmpArchiveMainPDB _max_Pfhminus;
		private SmpArchiveMainPDB _avg_Q;
		private SmpArchiveMainPDB _min_Q;
		private SmpArchiveMainPDB _max_Q;
		private SmpArchiveMainPDB _avg_Qminus;
		private SmpArchiveMainPDB _min_Qminus;
		private SmpArchiveMainPDB _max_Qminus;
		private SmpArchiveMainPDB _avg_Qfh;
		private SmpArchiveMainPDB _min_Qfh;
		private SmpArchiveMainPDB _max_Qfh;
		private SmpArchiveMainPDB _avg_Qfhminus;
		private SmpArchiveMainPDB _min_Qfhminus;
		private SmpArchiveMainPDB _max_Qfhminus;
		private SmpArchiveMainPDB _avg_S;
		private SmpArchiveMainPDB _min_S;
		private SmpArchiveMainPDB _max_S;
		private SmpArchiveMainPDB _avg_D;
		private SmpArchiveMainPDB _min_D;
		private SmpArchiveMainPDB _max_D;
		/// <summary>
		/// Fundamental-harmonic current magnitudes, paired with the angles in the next field. The
		/// symmetrical-component and unbalance properties need both.
		/// </summary>
		private SmpArchiveMainIDB _Ifh;
		private SmpArchiveMainFiDB _fiIfh;

		/// <summary>
		/// Source of the arcConfig bytes copied onto items on every get. Getters dereference it
		/// only when they hold a non-null item, so a null conf fails only once there is data to
		/// return.
		/// </summary>
		[NonPersistent]
		public SmpConfigsDB conf;
		/// <summary>
		/// Per-set scaling object attached to every current and power item on read. It is null
		/// unless the main-record constructor built it or a caller assigned it.
		/// </summary>
		[NonPersistent]
		public MTNMTP mtnMtp;
		/// <summary>
		/// Selects the storage path for every delayed property. The default true suits objects XPO
		/// loads through the Session constructor. The main-record constructor overwrites it with
		/// main.loadFromDB.
		/// </summary>
		[NonPersistent]
		public bool loadFromDB = true;

		/// <summary>
		/// First interharmonic channel index of this set. Only the main-record constructor sets it,
		/// so it stays 0 for sets built with the Session constructor.
		/// </summary>
		private byte ph;
		/// <summary>
		/// Phase-1 angle copied from main.fiUfh and passed to CalculateUnb. It stays 0 for
		/// Session-built sets and when the archive has no fiUfh.
		/// </summary>
		private short fiU1;


		/// <summary>
		/// XPO load constructor. Main, conf and mtnMtp remain unset here, so the getters that use
		/// them need those fields assigned before they are read.
		/// </summary>
		public SIMONSetDB(Session session) : base(session) { }

		/// <summary>
		/// Builds a set that belongs to an archive record. It inherits that record's session,
		/// config and load mode, and creates the per-set scaling from setNumber. main and main.conf
		/// must not be null, because every getter dereferences conf.
		/// </summary>
		public SIMONSetDB(SIMONArchiveMainDB main, int setNumber) : base(main.Session)
		{
			Main = main;
			conf = main.conf;
			// MTNMTP is built from conf, so the conf assignment above must stay first, or null
			// would be passed in.
			mtnMtp = new MTNMTP(conf, setNumber);
			// Each set owns four consecutive interharmonic channels starting at setNumber * 4:
			// three phases and N. iTID1 to iTIDN add 0 to 3 to this value. Example: set 2 uses
			// channels 8, 9, 10 and 11. The byte cast wraps once setNumber reaches 64.
			ph = (byte)(setNumber * 4);
			// Copying main's mode keeps the sets of one record on the same storage path. When it
			// is false, values set on this set stay in the private fields until ConvertToDelayed
			// runs.
			loadFromDB = main.loadFromDB;
			// The voltage angle is taken once, when the set is built. A later change to main.fiUfh
			// does not reach UNBic or FiUNBic.
			fiU1 = main.fiUfh == null ? (short)0 : main.fiUfh.fi1;
		}

		/// <summary>
		/// Switches the set from in-memory fields to XPO delayed storage. loadFromDB must be set to
		/// true before the assignments, so that each setter routes the value held in its backing
		/// field into SetDelayedPropertyValue. Doing it in the other order would only write the
		/// fields back onto themselves. Any new delayed property needs a line here as well.
		/// </summary>
		public void ConvertToDelayed()
		{
			loadFromDB = true;
			// Each assignment reads the private field directly, not the getter, so no scaling or
			// config byte is applied during the copy. It only hands the raw item to the
			// now-delayed setter.
			avg_D = _avg_D;
			avg_iL = _avg_iL;
			avg_iTHD = _avg_iTHD;
			avg_P = _avg_P;
			avg_Pfh = _avg_Pfh;
			avg_Pfhminus = _avg_Pfhminus;
			avg_Pminus = _avg_Pminus;
			avg_Q = _avg_Q;
			avg_Qfh = _avg_Qfh;
			avg_Qfhminus = _avg_Qfhminus;
			avg_Qminus = _avg_Qminus;
			avg_S = _avg_S;
			fiIfh = _fiIfh;
			Ifh = _Ifh;
			max_D = _max_D;
			max_iL = _max_iL;
			max_iTHD = _max_iTHD;
			max_P = _max_P;
			max_Pfh = _max_Pfh;
			max_Pfhminus = _max_Pfhminus;
			max_Pminus = _max_Pminus;
			max_Q = _max_Q;
			max_Qfh = _max_Qfh;
			max_Qfhminus = _max_Qfhminus;
			max_Qminus = _max_Qminus;
			max_S = _max_S;
			min_D = _min_D;
			min_iL = _min_iL;
			min_iTHD = _min_iTHD;
			min_P = _min_P;
			min_Pfh = _min_Pfh;
			min_Pfhminus = _min_Pfhminus;
			min_Pminus = _min_Pminus;
			min_Q = _min_Q;
			min_Qfh = _min_Qfh;
			min_Qfhminus = _min_Qfhminus;
			min_Qminus = _min_Qminus;
			min_S = _min_S;
		}



		/// <summary>
		/// Stored properties come in avg, min and max triples. Here the avg entry carries config
		/// mask 0x0000 and min and max carry 0x0010, the same split used by the THD, S and D
		/// triples.
		/// </summary>
		[DelayedAttribute]
		[QuantityDescriptAttribute("IL", "A", "I", "avg", true)]
		[SMP.ArcConfigAtrAttribute("iL", 0x0000)]
		public SmpArchiveMainIDB avg_iL {
			get {
				// When loadFromDB is false the backing field is used and the database is never
				// touched. Either way, the returned item is stamped with this set's scaling and
				// config byte on every read, so those values are never stored on the item itself.
				SmpArchiveMainIDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainIDB>(nameof(avg_iL)) : _avg_iL;
				if (item != null) {
					item.mtn = mtnMtp;
					// The config byte is re-read from conf on every get, so the item always
					// reflects the current archive configuration, not the one in force when it was
					// loaded.
					item.configByte = (byte)conf.arcConfig.iL;
				}
				return item;
			}
			// In delayed mode the value goes to XPO, otherwise only into _avg_iL. Changing
			// loadFromDB afterwards does not move an already stored value.
			set	{
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(avg_iL), value);
				else
					_avg_iL = value;
			}
		}

		/// <summary>
		/// Same read path as avg_iL; only the stored property name and backing field differ. A
		/// change to the stamping must therefore be repeated in all three iL getters.
		/// </summary>
		[DelayedAttribute]
		[QuantityDescriptAttribute("IL", "A", "I", "min", true)]
		[SMP.ArcConfigAtrAttribute("iL", 0x0010)]
		public SmpArchiveMainIDB min_iL {
			get
			{
				SmpArchiveMainIDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainIDB>(nameof(min_iL)) : _min_iL;
				if (item != null) {
					item.mtn = mtnMtp;
					item.configByte = (byte)conf.arcConfig.iL;
				}
				return item;
			}
			set
			{
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(min_iL), value);
				else
					_min_iL = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("IL", "A", "I", "max", true)]
		[SMP.ArcConfigAtrAttribute("iL", 0x0010)]
		public SmpArchiveMainIDB max_iL {
			get {
				SmpArchiveMainIDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainIDB>(nameof(max_iL)) : _max_iL;
				if (item != null) {
					item.mtn = mtnMtp;
					item.configByte = (byte)conf.arcConfig.iL;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(max_iL), value);
				else
					_max_iL = value;
			}
		}

		/// <summary>
		/// THD items get only the config byte and no scaling object. conf.arcConfig.iTHD is
		/// assigned without the byte cast used for iL.
		/// </summary>
		[DelayedAttribute]
		[QuantityDescriptAttribute("THDI", "%(THD)", "THDI", "avg", true)]
		[SMP.ArcConfigAtrAttribute("iTHD", 0x0000)]
		public SmpArchiveMainTHDDB avg_iTHD {
			get
			{
				SmpArchiveMainTHDDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainTHDDB>(nameof(avg_iTHD)) : _avg_iTHD;
				if (item != null)
					item.configByte = conf.arcConfig.iTHD;
				return item;
			}
			set
			{
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(avg_iTHD), value);
				else
					_avg_iTHD = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("THDI", "%(THD)", "THDI", "min", true)]
		[SMP.ArcConfigAtrAttribute("iTHD", 0x0010)]
		public SmpArchiveMainTHDDB min_iTHD {
			get
			{
				SmpArchiveMainTHDDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainTHDDB>(nameof(min_iTHD)) : _min_iTHD;
				if (item != null)
					item.configByte = conf.arcConfig.iTHD;
				return item;
			}
			set
			{
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(min_iTHD), value);
				else
					_min_iTHD = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("THDI", "%(THD)", "THDI", "max", true)]
		[SMP.ArcConfigAtrAttribute("iTHD", 0x0010)]
		public SmpArchiveMainTHDDB max_iTHD {
			get {
				SmpArchiveMainTHDDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainTHDDB>(nameof(max_iTHD)) : _max_iTHD;
				if (item != null)
					item.configByte = conf.arcConfig.iTHD;
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(max_iTHD), value);
				else
					_max_iTHD = value;
			}
		}

		/// <summary>
		/// Each read builds a new SmpArchiveMainPsumDB from the avg_P and avg_Pminus getters, so
		/// both run and restamp their items every time. The wrapper itself is never stored, and
		/// either item handed to it may be null.
		/// </summary>
		[QuantityDescriptAttribute("P", "W", "P", "avg", true)]
		[SMP.ArcConfigAtrAttribute("pwr", 0x0000)]
		public SmpArchiveMainPsumDB avg_Pc => new SmpArchiveMainPsumDB(avg_P, avg_Pminus);

		/// <summary>
		/// The min and max sums pair the plus and minus items of the same statistic. They never mix
		/// avg with min or max.
		/// </summary>
		[QuantityDescriptAttribute("P", "W", "P", "min", true)]
		[SMP.ArcConfigAtrAttribute("pwr", 0x0010)]
		public SmpArchiveMainPsumDB min_Pc => new SmpArchiveMainPsumDB(min_P, min_Pminus);

		[QuantityDescriptAttribute("P", "W", "P", "max", true)]
		[SMP.ArcConfigAtrAttribute("pwr", 0x0010)]
		public SmpArchiveMainPsumDB max_Pc => new SmpArchiveMainPsumDB(max_P, max_Pminus);

		/// <summary>
		/// The fundamental-harmonic sums follow the same pattern with the Pfh items. avg_Pfhc and
		/// avg_Qfhc feed the cos φ properties further down.
		/// </summary>
		[QuantityDescriptAttribute("Pfh", "W", "Pfh", "avg", true)]
		[SMP.ArcConfigAtrAttribute("pwrfh", 0x0000)]
		public SmpArchiveMainPsumDB avg_Pfhc => new SmpArchiveMainPsumDB(avg_Pfh, avg_Pfhminus);

		[QuantityDescriptAttribute("Pfh", "W", "Pfh", "min", true)]
		[SMP.ArcConfigAtrAttribute("pwrfh", 0x0010)]
		public SmpArchiveMainPsumDB min_Pfhc => new SmpArchiveMainPsumDB(min_Pfh, min_Pfhminus);

		[QuantityDescriptAttribute("Pfh", "W", "Pfh", "max", true)]
		[SMP.ArcConfigAtrAttribute("pwrfh", 0x0010)]
		public SmpArchiveMainPsumDB max_Pfhc => new SmpArchiveMainPsumDB(max_Pfh, max_Pfhminus);

		[QuantityDescriptAttribute("Q", "var", "Q", "avg", true)]
		[SMP.ArcConfigAtrAttribute("var", 0x0000)]
		public SmpArchiveMainPsumDB avg_Qc => new SmpArchiveMainPsumDB(avg_Q, avg_Qminus);

		[QuantityDescriptAttribute("Q", "var", "Q", "min", true)]
		[SMP.ArcConfigAtrAttribute("var", 0x0010)]
		public SmpArchiveMainPsumDB min_Qc => new SmpArchiveMainPsumDB(min_Q, min_Qminus);

		[QuantityDescriptAttribute("Q", "var", "Q", "max", true)]
		[SMP.ArcConfigAtrAttribute("var", 0x0010)]
		public SmpArchiveMainPsumDB max_Qc => new SmpArchiveMainPsumDB(max_Q, max_Qminus);

		[QuantityDescriptAttribute("Qfh", "var", "Qfh", "avg", true)]
		[SMP.ArcConfigAtrAttribute("varfh", 0x0000)]
		public SmpArchiveMainPsumDB avg_Qfhc => new SmpArchiveMainPsumDB(avg_Qfh, avg_Qfhminus);

		[QuantityDescriptAttribute("Qfh", "var", "Qfh", "min", true)]
		[SMP.ArcConfigAtrAttribute("varfh", 0x0010)]
		public SmpArchiveMainPsumDB min_Qfhc => new SmpArchiveMainPsumDB(min_Qfh, min_Qfhminus);

		[QuantityDescriptAttribute("Qfh", "var", "Qfh", "max", true)]
		[SMP.ArcConfigAtrAttribute("varfh", 0x0010)]
		public SmpArchiveMainPsumDB max_Qfhc => new SmpArchiveMainPsumDB(max_Qfh, max_Qfhminus);



		/// <summary>
		/// Being virtual lets a derived class override how the item is fetched or stamped. For P
		/// items the avg mask is 0x0020 and min and max use 0x0030, which is the 0x0010 min/max bit
		/// added on top.
		/// </summary>
		[DelayedAttribute]
		[QuantityDescriptAttribute("P+", "W", "P", "avg", true)]
		[SMP.ArcConfigAtrAttribute("pwr", 0x0020)]
		public virtual SmpArchiveMainPDB avg_P {
			get {
				// Power items receive the scaling through their member mtnMtp, whereas current
				// items use mtn.
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(avg_P)) : _avg_P;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.pwr;
					// Bit 0x20 of the pwr config decides whether the positive-direction item is
					// shown. The minus-direction getters never set show.
					item.show = (conf.arcConfig.pwr & 0x20) != 0;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(avg_P), value);
				else
					_avg_P = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("P+", "W", "P", "min", true)]
		[SMP.ArcConfigAtrAttribute("pwr", 0x0030)]
		public virtual SmpArchiveMainPDB min_P {
			get
			{
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(min_P)) : _min_P;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.pwr;
					item.show = (conf.arcConfig.pwr & 0x20) != 0;
				}
				return item;
			}
			set
			{
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(min_P), value);
				else
					_min_P = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("P+", "W", "P", "max", true)]
		[SMP.ArcConfigAtrAttribute("pwr", 0x0030)]
		public virtual SmpArchiveMainPDB max_P {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(max_P)) : _max_P;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.pwr;
					item.show = (conf.arcConfig.pwr & 0x20) != 0;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(max_P), value);
				else
					_max_P = value;
			}
		}

		/// <summary>
		/// The minus-direction items share the pwr config byte and masks of their plus partners.
		/// Since show is not written here, the item keeps whatever show value it already holds.
		/// </summary>
		[DelayedAttribute]
		[QuantityDescriptAttribute("P-", "W", "P", "avg", true)]
		[SMP.ArcConfigAtrAttribute("pwr", 0x0020)]
		public virtual SmpArchiveMainPDB avg_Pminus {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(avg_Pminus)) : _avg_Pminus;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.pwr;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(avg_Pminus), value);
				else
					_avg_Pminus = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("P-", "W", "P", "min", true)]
		[SMP.ArcConfigAtrAttribute("pwr", 0x0030)]
		public virtual SmpArchiveMainPDB min_Pminus {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(min_Pminus)) : _min_Pminus;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.pwr;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(min_Pminus), value);
				else
					_min_Pminus = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("P-", "W", "P", "max", true)]
		[SMP.ArcConfigAtrAttribute("pwr", 0x0030)]
		public virtual SmpArchiveMainPDB max_Pminus {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(max_Pminus)) : _max_Pminus;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.pwr;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(max_Pminus), value);
				else
					_max_Pminus = value;
			}
		}

		/// <summary>
		/// Fundamental-harmonic active power uses the separate pwrfh config byte, both for
		/// configByte and for the 0x20 show test.
		/// </summary>
		[DelayedAttribute]
		[QuantityDescriptAttribute("Pfh+", "W", "Pfh", "avg", true)]
		[SMP.ArcConfigAtrAttribute("pwrfh", 0x0020)]
		public virtual SmpArchiveMainPDB avg_Pfh {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(avg_Pfh)) : _avg_Pfh;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.pwrfh;
					item.show = (conf.arcConfig.pwrfh & 0x20) != 0;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(avg_Pfh), value);
				else
					_avg_Pfh = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("Pfh+", "W", "Pfh", "min", true)]
		[SMP.ArcConfigAtrAttribute("pwrfh", 0x0030)]
		public virtual SmpArchiveMainPDB min_Pfh {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(min_Pfh)) : _min_Pfh;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.pwrfh;
					item.show = (conf.arcConfig.pwrfh & 0x20) != 0;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(min_Pfh), value);
				else
					_min_Pfh = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("Pfh+", "W", "Pfh", "max", true)]
		[SMP.ArcConfigAtrAttribute("pwrfh", 0x0030)]
		public virtual SmpArchiveMainPDB max_Pfh {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(max_Pfh)) : _max_Pfh;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.pwrfh;
					item.show = (conf.arcConfig.pwrfh & 0x20) != 0;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(max_Pfh), value);
				else
					_max_Pfh = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("Pfh-", "W", "Pfh", "avg", true)]
		[SMP.ArcConfigAtrAttribute("pwrfh", 0x0020)]
		public virtual SmpArchiveMainPDB avg_Pfhminus {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(avg_Pfhminus)) : _avg_Pfhminus;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.pwrfh;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(avg_Pfhminus), value);
				else
					_avg_Pfhminus = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("Pfh-", "W", "Pfh", "min", true)]
		[SMP.ArcConfigAtrAttribute("pwrfh", 0x0030)]
		public virtual SmpArchiveMainPDB min_Pfhminus {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(min_Pfhminus)) : _min_Pfhminus;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.pwrfh;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(min_Pfhminus), value);
				else
					_min_Pfhminus = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("Pfh-", "W", "Pfh", "max", true)]
		[SMP.ArcConfigAtrAttribute("pwrfh", 0x0030)]
		public virtual SmpArchiveMainPDB max_Pfhminus {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(max_Pfhminus)) : _max_Pfhminus;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.pwrfh;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(max_Pfhminus), value);
				else
					_max_Pfhminus = value;
			}
		}

		/// <summary>
		/// Reactive power uses the var config byte. Its avg, min and max masks and its show rule
		/// match those of P.
		/// </summary>
		[DelayedAttribute]
		[QuantityDescriptAttribute("Q+", "var", "Q", "avg", true)]
		[SMP.ArcConfigAtrAttribute("var", 0x0020)]
		public virtual SmpArchiveMainPDB avg_Q
		{
			get
			{
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(avg_Q)) : _avg_Q;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.@var;
					item.show = (conf.arcConfig.@var & 0x20) != 0;
				}
				return item;
			}
			set
			{
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(avg_Q), value);
				else
					_avg_Q = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("Q+", "var", "Q", "min", true)]
		[SMP.ArcConfigAtrAttribute("var", 0x0030)]
		public virtual SmpArchiveMainPDB min_Q {
			get
			{
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(min_Q)) : _min_Q;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.@var;
					item.show = (conf.arcConfig.@var & 0x20) != 0;
				}
				return item;
			}
			set
			{
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(min_Q), value);
				else
					_min_Q = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("Q+", "var", "Q", "max", true)]
		[SMP.ArcConfigAtrAttribute("var", 0x0030)]
		public virtual SmpArchiveMainPDB max_Q {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(max_Q)) : _max_Q;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.@var;
					item.show = (conf.arcConfig.@var & 0x20) != 0;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(max_Q), value);
				else
					_max_Q = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("Q-", "var", "Q", "avg", true)]
		[SMP.ArcConfigAtrAttribute("var", 0x0020)]
		public virtual SmpArchiveMainPDB avg_Qminus {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(avg_Qminus)) : _avg_Qminus;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.@var;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(avg_Qminus), value);
				else
					_avg_Qminus = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("Q-", "var", "Q", "min", true)]
		[SMP.ArcConfigAtrAttribute("var", 0x0030)]
		public virtual SmpArchiveMainPDB min_Qminus {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(min_Qminus)) : _min_Qminus;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.@var;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(min_Qminus), value);
				else
					_min_Qminus = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("Q-", "var", "Q", "max", true)]
		[SMP.ArcConfigAtrAttribute("var", 0x0030)]
		public virtual SmpArchiveMainPDB max_Qminus {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(max_Qminus)) : _max_Qminus;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.@var;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(max_Qminus), value);
				else
					_max_Qminus = value;
			}
		}

		/// <summary>
		/// Fundamental-harmonic reactive power uses the varfh config byte in the same way that Pfh
		/// uses pwrfh.
		/// </summary>
		[DelayedAttribute]
		[QuantityDescriptAttribute("Qfh+", "var", "Qfh", "avg", true)]
		[SMP.ArcConfigAtrAttribute("varfh", 0x0020)]
		public virtual SmpArchiveMainPDB avg_Qfh {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(avg_Qfh)) : _avg_Qfh;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.varfh;
					item.show = (conf.arcConfig.varfh & 0x20) != 0;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(avg_Qfh), value);
				else
					_avg_Qfh = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("Qfh+", "var", "Qfh", "min", true)]
		[SMP.ArcConfigAtrAttribute("varfh", 0x0030)]
		public virtual SmpArchiveMainPDB min_Qfh {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(min_Qfh)) : _min_Qfh;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.varfh;
					item.show = (conf.arcConfig.varfh & 0x20) != 0;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(min_Qfh), value);
				else
					_min_Qfh = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("Qfh+", "var", "Qfh", "max", true)]
		[SMP.ArcConfigAtrAttribute("varfh", 0x0030)]
		public virtual SmpArchiveMainPDB max_Qfh {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(max_Qfh)) : _max_Qfh;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.varfh;
					item.show = (conf.arcConfig.varfh & 0x20) != 0;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(max_Qfh), value);
				else
					_max_Qfh = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("Qfh-", "var", "Qfh", "avg", true)]
		[SMP.ArcConfigAtrAttribute("varfh", 0x0020)]
		public virtual SmpArchiveMainPDB avg_Qfhminus {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(avg_Qfhminus)) : _avg_Qfhminus;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.varfh;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(avg_Qfhminus), value);
				else
					_avg_Qfhminus = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("Qfh-", "var", "Qfh", "min", true)]
		[SMP.ArcConfigAtrAttribute("varfh", 0x0030)]
		public virtual SmpArchiveMainPDB min_Qfhminus {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(min_Qfhminus)) : _min_Qfhminus;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.varfh;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(min_Qfhminus), value);
				else
					_min_Qfhminus = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("Qfh-", "var", "Qfh", "max", true)]
		[SMP.ArcConfigAtrAttribute("varfh", 0x0030)]
		public virtual SmpArchiveMainPDB max_Qfhminus {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(max_Qfhminus)) : _max_Qfhminus;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.varfh;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(max_Qfhminus), value);
				else
					_max_Qfhminus = value;
			}
		}

		/// <summary>
		/// Apparent power items are stamped with scaling and the VA config byte; no show flag is
		/// set here.
		/// </summary>
		[DelayedAttribute]
		[QuantityDescriptAttribute("S", "VA", "S", "avg", true)]
		[SMP.ArcConfigAtrAttribute("VA", 0x0000)]
		public virtual SmpArchiveMainPDB avg_S {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(avg_S)) : _avg_S;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.VA;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(avg_S), value);
				else
					_avg_S = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("S", "VA", "S", "min", true)]
		[SMP.ArcConfigAtrAttribute("VA", 0x0010)]
		public virtual SmpArchiveMainPDB min_S {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(min_S)) : _min_S;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.VA;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(min_S), value);
				else
					_min_S = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("S", "VA", "S", "max", true)]
		[SMP.ArcConfigAtrAttribute("VA", 0x0010)]
		public virtual SmpArchiveMainPDB max_S {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(max_S)) : _max_S;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.VA;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(max_S), value);
				else
					_max_S = value;
			}
		}

		/// <summary>
		/// Same stamping as S, using the D config byte and the same 0x0000 and 0x0010 masks.
		/// </summary>
		[DelayedAttribute]
		[QuantityDescriptAttribute("D", "VA", "D", "avg", true)]
		[SMP.ArcConfigAtrAttribute("D", 0x0000)]
		public virtual SmpArchiveMainPDB avg_D {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(avg_D)) : _avg_D;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.D;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(avg_D), value);
				else
					_avg_D = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("D", "VA", "D", "min", true)]
		[SMP.ArcConfigAtrAttribute("D", 0x0010)]
		public virtual SmpArchiveMainPDB min_D {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(min_D)) : _min_D;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.D;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(min_D), value);
				else
					_min_D = value;
			}
		}

		[DelayedAttribute]
		[QuantityDescriptAttribute("D", "VA", "D", "max", true)]
		[SMP.ArcConfigAtrAttribute("D", 0x0010)]
		public virtual SmpArchiveMainPDB max_D {
			get {
				SmpArchiveMainPDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>(nameof(max_D)) : _max_D;
				if (item != null) {
					item.mtnMtp = mtnMtp;
					item.configByte = conf.arcConfig.D;
				}
				return item;
			}
			set {
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(max_D), value);
				else
					_max_D = value;
			}
		}

		/// <summary>
		/// The i1C to i3C values of this item feed every symmetrical-component and unbalance
		/// property. Its config byte comes from unbalance without a cast.
		/// </summary>
		[DelayedAttribute]
		[QuantityDescriptAttribute("{}fh", "A", "Fund. Harmonic", "I", true)]
		[SMP.ArcConfigAtrAttribute("unbalance", 0x0000)]
		public SmpArchiveMainIDB Ifh {
			get
			{
				SmpArchiveMainIDB item = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainIDB>(nameof(Ifh)) : _Ifh;
				if (item != null) {
					item.mtn = mtnMtp;
					item.configByte = conf.arcConfig.unbalance;
				}
				return item;
			}

			set
			{
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(Ifh), value);
				else
					_Ifh = value;
			}
		}

		/// <summary>
		/// The symmetrical-component properties read its fi1 to fi3 as radians times 4096. Example:
		/// a stored 8579 gives 8579 / 4096 ≈ 2.094 rad, about 120°.
		/// </summary>
		[DelayedAttribute]
		[QuantityDescriptAttribute("{}fh", "°", "Fund. Harmonic", "φI", true)]
		[SMP.ArcConfigAtrAttribute("unbalance", 0x0001)]
		public SmpArchiveMainFiDB fiIfh
		{
			get
			{
				// Unlike the other getters, the angle item gets no scaling or config byte stamped
				// on it.
				return loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainFiDB>(nameof(fiIfh)) : _fiIfh;
			}
			set
			{
				if (loadFromDB)
					SetDelayedPropertyValue(nameof(fiIfh), value);
				else
					_fiIfh = value;
			}
		}

		/// <summary>
		/// Each cos φ property reads avg_Pfhc and avg_Qfhc, so one access runs four getters and
		/// builds two wrappers before the CosVal is made. The per-phase masks 0x01, 0x02, 0x04 and
		/// 0x08 on pwrfh give one bit per phase.
		/// </summary>
		[SMP.ArcConfigAtrAttribute("pwrfh", 0x00001)]
		[QuantityDescriptAttribute("cos φ1", "(COS)", "cos φ")]
		[NonPersistent]
		public CosVal cos1C {
			get {
				// This is built from the averaged fundamental P and Q sums only; the min and max
				// records are not involved. The per-phase getters repeat this for phases 2, 3 and
				// N.
				return new CosVal(avg_Pfhc.p1C, avg_Qfhc.p1C);
			}
		}

		[SMP.ArcConfigAtrAttribute("pwrfh", 0x0002)]
		[QuantityDescriptAttribute("cos φ2", "(COS)", "cos φ")]
		[NonPersistent]
		public CosVal cos2C {
			get {
				return new CosVal(avg_Pfhc.p2C, avg_Qfhc.p2C);
			}
		}

		[SMP.ArcConfigAtrAttribute("pwrfh", 0x0004)]
		[QuantityDescriptAttribute("cos φ3", "(COS)", "cos φ")]
		[NonPersistent]
		public CosVal cos3C {
			get {
				return new CosVal(avg_Pfhc.p3C, avg_Qfhc.p3C);
			}
		}

		/// <summary>
		/// The fourth entries of the sums, p4C, are the ones labelled φN here.
		/// </summary>
		[SMP.ArcConfigAtrAttribute("pwrfh", 0x0008)]
		[QuantityDescriptAttribute("cos φN", "(COS)", "cos φ")]
		[NonPersistent]
		public CosVal cos4C {
			get {
				return new CosVal(avg_Pfhc.p4C, avg_Qfhc.p4C);
			}
		}

		[SMP.ArcConfigAtrAttribute("pwrfh", 0x0007)]
		[QuantityDescriptAttribute("3cos φ", "(COS)", "cos φ")]
		[NonPersistent]
		public CosVal cos3PC {
			get {
				// Three-phase cos φ, built from the summed fundamental P and Q. Its config mask
				// 0x0007 covers the bits of the three phase entries.
				return new CosVal(avg_Pfhc.p3PC, avg_Qfhc.p3PC);
			}
		}


		/// <summary>
		/// Built from the averaged active sum and avg S only. Each read builds a fresh avg_Pc
		/// wrapper, runs the avg_S getter, and passes a null avg_S through as it is.
		/// </summary>
		[QuantityDescriptAttribute("PF", "", "PF", null, true)]
		[SMP.ArcConfigAtrAttribute("pwr", 0x00)]
		[NonPersistent]
		public SmpArchiveMainPFDB PF => new SmpArchiveMainPFDB(avg_Pc, avg_S);


		/// <summary>
		/// Each reference to Ifh or fiIfh re-runs its getter, so one read of this property runs
		/// each of them seven times. In delayed mode, every one of those runs asks XPO for the
		/// value.
		/// </summary>
		[SMP.ArcConfigAtrAttribute("unbalance", 0x0001)]
		[QuantityDescriptAttribute("{s}.I+", "A", "Symmetrical Components", "Positive")]
		[NonPersistent]
		public float UNBIP {
			get {
				// Returns NaN whenever either the magnitudes or the angles are missing, so callers
				// must treat NaN as "not archived" and not as a measured value. The same guard is
				// repeated in every symmetrical-component property.
				if (Ifh == null || fiIfh == null) return float.NaN;
				// Positive-sequence phasor: stored angles are divided by 4096 to give radians,
				// phase 2 is rotated by 4π/3 and phase 3 by 2π/3 (the operator a² and a), so for a
				// balanced positive set all three terms line up and the sum is three times one
				// phase. Example: i1C = i2C = i3C = 10 with angles 0, -2π/3, +2π/3 gives real =
				// 30, imag = 0, and the result is 30 / 3 = 10.
				float real = Ifh.i1C * (float)Math.Cos(fiIfh.fi1 / 4096f) + Ifh.i2C * (float)Math.Cos(fiIfh.fi2 / 4096f + (4 * Math.PI / 3)) + Ifh.i3C * (float)Math.Cos(fiIfh.fi3 / 4096f + (2 * Math.PI / 3));
				// Worked case: stored angles 0, 8579 and -8579 (about 0, +2π/3 and −2π/3 rad) with
				// 10 A each rotate to about 0, 2π and 0. So real = 30, imag ≈ 0, and UNBIP returns
				// 10.
				float imag = Ifh.i1C * (float)Math.Sin(fiIfh.fi1 / 4096f) + Ifh.i2C * (float)Math.Sin(fiIfh.fi2 / 4096f + (4 * Math.PI / 3)) + Ifh.i3C * (float)Math.Sin(fiIfh.fi3 / 4096f + (2 * Math.PI / 3));
				// With the worked case above, √(30² + 0²) / 3 = 10. A single 10 A phase with the
				// other two at 0 gives 10 / 3 ≈ 3.33.
				return (float)Math.Sqrt(real * real + imag * imag) / 3;
			}
		}

		[SMP.ArcConfigAtrAttribute("unbalance", 0x0001)]
		[QuantityDescriptAttribute("{s}.φI+", "°", "Symmetrical Components", "Positive")]
		[NonPersistent]
		public float fiUNBIP {
			get {
				if (Ifh == null || fiIfh == null) return float.NaN;
				float real = Ifh.i1C * (float)Math.Cos(fiIfh.fi1 / 4096f) + Ifh.i2C * (float)Math.Cos(fiIfh.fi2 / 4096f + (4 * Math.PI / 3)) + Ifh.i3C * (float)Math.Cos(fiIfh.fi3 / 4096f + (2 * Math.PI / 3));
				// Example: real 0 and imag 30 give Atan2 = π/2, so the result is 90. For the UNBIP
				// worked case, real 30 and imag ≈ 0 give about 0°.
				float imag = Ifh.i1C * (float)Math.Sin(fiIfh.fi1 / 4096f) + Ifh.i2C * (float)Math.Sin(fiIfh.fi2 / 4096f + (4 * Math.PI / 3)) + Ifh.i3C * (float)Math.Sin(fiIfh.fi3 / 4096f + (2 * Math.PI / 3));
				// Converts the radian angle from Atan2 to degrees in the range -180 to 180. It
				// repeats the phasor sums from UNBIP, so any change to the rotation there must be
				// made here too.
				return (float)Math.Atan2(imag, real) * 180 / (float)Math.PI;
			}
		}

		[SMP.ArcConfigAtrAttribute("unbalance", 0x0001)]
		[QuantityDescriptAttribute("{s}.I-", "A", "Symmetrical Components", "Negative")]
		[NonPersistent]
		public float UNBIN {
			get {
				if (Ifh == null || fiIfh == null) return float.NaN;
				// Negative-sequence phasor: the rotations are swapped relative to UNBIP (phase 2
				// by 2π/3, phase 3 by 4π/3), so a balanced positive-sequence set cancels to zero
				// here. Both the real and the imaginary lines must use the same rotation pair, or
				// the magnitude and angle mix two sequences.
				float real = Ifh.i1C * (float)Math.Cos(fiIfh.fi1 / 4096f) + Ifh.i2C * (float)Math.Cos(fiIfh.fi2 / 4096f + (2 * Math.PI / 3)) + Ifh.i3C * (float)Math.Cos(fiIfh.fi3 / 4096f + (4 * Math.PI / 3));
				// With the same stored angles 0, 8579 and -8579 as in the UNBIP case, phase 2
				// rotates to about 4π/3 and phase 3 to about 2π/3. The three equal terms cancel
				// and UNBIN returns close to 0.
				float imag = Ifh.i1C * (float)Math.Sin(fiIfh.fi1 / 4096f) + Ifh.i2C * (float)Math.Sin(fiIfh.fi2 / 4096f + (2 * Math.PI / 3)) + Ifh.i3C * (float)Math.Sin(fiIfh.fi3 / 4096f + (4 * Math.PI / 3));
				// Same scaling as UNBIP. A single 10 A phase with the others at 0 also gives 10 /
				// 3 ≈ 3.33 here and in UNBI0.
				return (float)Math.Sqrt(real * real + imag * imag) / 3;
			}
		}

		[SMP.ArcConfigAtrAttribute("unbalance", 0x0001)]
		[QuantityDescriptAttribute("{s}.φI-", "°", "Symmetrical Components", "Negative")]
		[NonPersistent]
		public float fiUNBIN {
			get {
				if (Ifh == null || fiIfh == null) return float.NaN;
				float real = Ifh.i1C * (float)Math.Cos(fiIfh.fi1 / 4096f) + Ifh.i2C * (float)Math.Cos(fiIfh.fi2 / 4096f + (2 * Math.PI / 3)) + Ifh.i3C * (float)Math.Cos(fiIfh.fi3 / 4096f + (4 * Math.PI / 3));
				// When the negative sum cancels to nearly zero, Atan2 of the tiny float residues
				// gives an angle set by rounding. This angle therefore carries meaning only when
				// UNBIN is clearly above zero.
				float imag = Ifh.i1C * (float)Math.Sin(fiIfh.fi1 / 4096f) + Ifh.i2C * (float)Math.Sin(fiIfh.fi2 / 4096f + (2 * Math.PI / 3)) + Ifh.i3C * (float)Math.Sin(fiIfh.fi3 / 4096f + (4 * Math.PI / 3));
				// Same degree conversion as fiUNBIP, applied to the negative-sequence sums. These
				// sums must stay identical to the ones in UNBIN.
				return (float)Math.Atan2(imag, real) * 180 / (float)Math.PI;
			}
		}

		[SMP.ArcConfigAtrAttribute("unbalance", 0x0001)]
		[QuantityDescriptAttribute("{s}.I0", "A", "Symmetrical Components", "Zero")]
		[NonPersistent]
		public float UNBI0 {
			get {
				if (Ifh == null || fiIfh == null) return float.NaN;
				// Zero-sequence phasor: the three phasors are summed with no rotation. For a
				// balanced set the sum is zero, and for three equal in-phase currents the result
				// equals one phase current after the division by 3.
				float real = Ifh.i1C * (float)Math.Cos(fiIfh.fi1 / 4096f) + Ifh.i2C * (float)Math.Cos(fiIfh.fi2 / 4096f) + Ifh.i3C * (float)Math.Cos(fiIfh.fi3 / 4096f);
				// For stored angles 0, 8579 and -8579 with equal magnitudes, the three unrotated
				// terms cancel and UNBI0 is close to 0.
				float imag = Ifh.i1C * (float)Math.Sin(fiIfh.fi1 / 4096f) + Ifh.i2C * (float)Math.Sin(fiIfh.fi2 / 4096f) + Ifh.i3C * (float)Math.Sin(fiIfh.fi3 / 4096f);
				return (float)Math.Sqrt(real * real + imag * imag) / 3;
			}
		}

		[SMP.ArcConfigAtrAttribute("unbalance", 0x0001)]
		[QuantityDescriptAttribute("{s}.φI0", "°", "Symmetrical Components", "Zero")]
		[NonPersistent]
		public float fiUNBI0 {
			get {
				if (Ifh == null || fiIfh == null) return float.NaN;
				float real = Ifh.i1C * (float)Math.Cos(fiIfh.fi1 / 4096f) + Ifh.i2C * (float)Math.Cos(fiIfh.fi2 / 4096f) + Ifh.i3C * (float)Math.Cos(fiIfh.fi3 / 4096f);
				// If all three stored angles equal the same value a, both sums share that angle
				// and the result is a / 4096 in degrees. For a = 8579 that is about 120.
				float imag = Ifh.i1C * (float)Math.Sin(fiIfh.fi1 / 4096f) + Ifh.i2C * (float)Math.Sin(fiIfh.fi2 / 4096f) + Ifh.i3C * (float)Math.Sin(fiIfh.fi3 / 4096f);
				// Angle of the zero-sequence sum in degrees. The sums must stay identical to the
				// ones in UNBI0.
				return (float)Math.Atan2(imag, real) * 180 / (float)Math.PI;
			}
		}

		[SMP.ArcConfigAtrAttribute("unbalance", 0x0001)]
		[QuantityDescriptAttribute("{s}.unbI", "%(UNB)", "Symmetrical Components", "")]
		[NonPersistent]
		public float UNBic {
			get {
				// Angles and magnitudes are passed as stored, before any division by 4096.
				// Whatever scaling the calculation needs is left to CalculateUnb.
				if (Ifh == null || fiIfh == null) return float.NaN;
				// The final flag false asks for the unbalance value. fiU1, the voltage phase-1
				// angle captured at construction, is passed along, so an archive without fiUfh
				// supplies 0 here.
				return SmpSimonMainDBBase.CalculateUnb(fiIfh.fi1, fiIfh.fi2, fiIfh.fi3, Ifh.i1C, Ifh.i2C, Ifh.i3C, false, fiU1);
			}
		}

		[SMP.ArcConfigAtrAttribute("unbalance", 0x0001)]
		[QuantityDescriptAttribute("{s}.φnsI", "°", "Symmetrical Components", "")]
		[NonPersistent]
		public float FiUNBic {
			get {
				if (Ifh == null || fiIfh == null) return float.NaN;
				// This call is the same as the one in UNBic except that the flag is true, which
				// selects the angle result instead of the unbalance value.
				return SmpSimonMainDBBase.CalculateUnb(fiIfh.fi1, fiIfh.fi2, fiIfh.fi3, Ifh.i1C, Ifh.i2C, Ifh.i3C, true, fiU1);
			}
		}

		/// <summary>
		/// Computed by the owning record from this set's channel index, for example ph = 4 for set
		/// 1, so the four properties pass 4, 5, 6 and 7. Main is dereferenced without a null check
		/// and must be assigned before any of these is read.
		/// </summary>
		[QuantityDescriptAttribute("TIDI1", "%(THD)", "TIDI")]
		[SMP.ArcConfigAtrAttribute("interharm", 0x0001)]
		public float iTID1 => Main.CalcTIDi(ph);

		/// <summary>
		/// ph comes only from the constructor as a multiple of 4, so ph + 3 is at most 255 and this
		/// byte cast does not wrap.
		/// </summary>
		[QuantityDescriptAttribute("TIDI2", "%(THD)", "TIDI")]
		[SMP.ArcConfigAtrAttribute("interharm", 0x0002)]
		public float iTID2 => Main.CalcTIDi((byte)(ph + 1));

		[QuantityDescriptAttribute("TIDI3", "%(THD)", "TIDI")]
		[SMP.ArcConfigAtrAttribute("interharm", 0x0004)]
		public float iTID3 => Main.CalcTIDi((byte)(ph + 2));

		/// <summary>
		/// The fourth channel, ph + 3, is labelled TIDIN and carries mask 0x0008, following the
		/// same one-bit-per-channel pattern as iTID1 to iTID3.
		/// </summary>
		[QuantityDescriptAttribute("TIDIN", "%(THD)", "TIDI")]
		[SMP.ArcConfigAtrAttribute("interharm", 0x0008)]
		public float iTIDN => Main.CalcTIDi((byte)(ph + 3));

	}


}
