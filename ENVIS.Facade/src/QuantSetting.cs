/*
 * Holds the user settings of one evaluated energy quantity: whether it is shown, its unit prefix,
 * currency, and eight tariff prices. The settings are saved to and loaded from registry values
 * under a subkey named after the quantity, and fields without XmlIgnore are also written by XML
 * serialization. Display helpers turn the stored integers for unit prefix and conversion type into
 * text.
 */
using System;
using System.Collections.Generic;
using QUADETOR.Lib;
using QUADETOR.Types;
using Resources;
using DevExpress.Xpo;
using System.Xml.Serialization;

namespace ENVIS.Facade
{
    /// <summary>
    /// XPO does not persist this class to a database; it only serves as an object for binding.
    /// </summary>
    [NonPersistent]
    public class QuantSetting : XPLiteObject
    {
        public string Name;
        [XmlIgnore()]
        public string trName;
        [XmlIgnore()]
        public string prName;
        [XmlIgnore()]
        public string[] trNameAlt;
        [XmlIgnore()]
        public string[] prNameAlt;
        public string Unit;
        public bool CanUseDeviceTariffs;
        public bool Enabled;
        public int UnitPref;
        public bool Energy;
        public bool Money;
        public int ConvType;
        public string Currency;
        /// <summary>
        /// Tariff prices as entered; Save stores them with two decimals.
        /// </summary>
        public double Tariff1;
        public double Tariff2;
        public double Tariff3;
        public double Tariff4;
        public double Tariff5;
        public double Tariff6;
        public double Tariff7;
        public double Tariff8;
        [XmlIgnore()]
        public ConversionType ConvTypeC { get { return new ConversionType(ConvType); } set { ConvType = value.val; } }

        [XmlIgnore()]
        public UnitPrefix UnitC { get { return new UnitPrefix(UnitPref, Unit); } set { UnitPref = value.val; } }
        [XmlIgnore()]
        public double[] Tariffs
        {
            get
            {
                // Each price is divided by 1000 before use, so a stored Tariff1 of 150 yields
                // 0.15.
                return new double[] { Tariff1 / 1000.0, Tariff2 / 1000.0, Tariff3 / 1000.0, Tariff4 / 1000.0, Tariff5 / 1000.0, Tariff6 / 1000, Tariff7 / 1000.0, Tariff8 / 1000.0 };
            }
        }
        [XmlIgnore()]
        public string CultureName
        {
            get
            {
                // Known quantity names map to short labels with the localized words for phases or
                // tariffs. Any other name has those English words replaced in place.
                switch (this.Name)
                {
                    case "∑EP+": return "+Ax";
                    case "∑EP-": return "-Ax";
                    case "∑EQL": return "+Rx";
                    case "∑EQC": return "-Rx";
                    case "3EP+": return "+A";
                    case "3EP-": return "-A";
                    case "3EQL": return "+R";
                    case "3EQC": return "-R";
                    case "Rq": return "Rq";
                    case "EP+ (phases)": return "+A (" + GlobalTR.Phases + ")";
                    case "EP- (phases)": return "-A (" + GlobalTR.Phases + ")";
                    case "EQL (phases)": return "+R (" + GlobalTR.Phases + ")";
                    case "EQC (phases)": return "-R (" + GlobalTR.Phases + ")";
                    case "Rq (phases)": return "Rq (" + GlobalTR.Phases + ")";
                    case "3EP+ (tariffs)": return "+A (" + GlobalTR.Tariffs + ")";
                    case "3EP- (tariffs)": return "-A (" + GlobalTR.Tariffs + ")";
                    case "3EQL (tariffs)": return "+R (" + GlobalTR.Tariffs + ")";
                    case "3EQC (tariffs)": return "-R (" + GlobalTR.Tariffs + ")";
                    case "Rq (tariffs)": return "Rq (" + GlobalTR.Tariffs + ")";
                    default: return this.Name.Replace("phases", GlobalTR.Phases).Replace("tariffs", GlobalTR.Tariffs);
                }
            }
        }

        public struct ConversionType
        {
            public int val;
            public ConversionType(int val)
            {
                this.val = val;
            }
            public override string ToString()
            {
                // 0 shows the instrument setting text, and every other value counts as user
                // defined.
                if (val == 0) return GlobalTR.InstrumentSetting;
                return GlobalTR.UserDefined;
            }
        }
        public struct UnitPrefix
        {
            public int val;
            public string Unit;
            public UnitPrefix(int val, string Unit)
            {
                this.val = val;
                this.Unit = Unit;
            }
            public override string ToString()
            {
                // Prefix values 0..4 map to none, k, M, G and T; any other value falls back to k.
                switch (val)
                {
                    case 0: return Unit;
                    case 1: return "k" + Unit;
                    case 2: return "M" + Unit;
                    case 3: return "G" + Unit;
                    case 4: return "T" + Unit;
                }
                return "k" + Unit;
            }
        }
        [XmlIgnore()]
        public int UsedTariff = -1;
        [XmlIgnore()]
        public int ID;
        [XmlIgnore()]
        public bool AnyData;

        /// <summary>
        /// Copies the stored settings, UsedTariff and the unit text. Translated names and ID are
        /// not copied, AnyData starts false, and mUnits starts as a new empty list.
        /// </summary>
        public QuantSetting(QuantSetting q)
        {
            Name = q.Name;
            Unit = q.Unit;
            CanUseDeviceTariffs = q.CanUseDeviceTariffs;
            Enabled = q.Enabled;
            UnitPref = q.UnitPref;
            Energy = q.Energy;
            Money = q.Money;
            ConvType = q.ConvType;
            Currency = q.Currency;
            Tariff1 = q.Tariff1;
            Tariff2 = q.Tariff2;
            Tariff3 = q.Tariff3;
            Tariff4 = q.Tariff4;
            Tariff5 = q.Tariff5;
            Tariff6 = q.Tariff6;
            Tariff7 = q.Tariff7;
            Tariff8 = q.Tariff8;
            AnyData = false;
            mUnits = new List<string>();
            UsedTariff = q.UsedTariff;
        }

        /// <summary>
        /// Name is set before Load, because Load builds the registry subkey from it.
        /// </summary>
        public QuantSetting(string Name, string Unit, string key, bool defEnabled, bool CanUseDeviceTariffs)
        {
            ConvTypeC = new ConversionType(0);
            this.Unit = Unit;
            this.Name = Name;
            this.CanUseDeviceTariffs = CanUseDeviceTariffs;
            Load(key, defEnabled, CanUseDeviceTariffs);
        }
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; this one leaves all fields at
        /// their defaults.
        /// </summary>
        public QuantSetting()
        { }

        /// <summary>
        /// A null key skips saving. Tariffs are written as text rounded to two decimals, so 0.125
        /// is stored as "0.13".
        /// </summary>
        public void Save(string key)
        {
            if (key == null) return;
            string key1 = key + "\\" + Name;
            RegENVIS.writeString(key1, "CR1", Tariff1.ToString("0.00"));
            RegENVIS.writeString(key1, "CR2", Tariff2.ToString("0.00"));
            RegENVIS.writeString(key1, "CR3", Tariff3.ToString("0.00"));
            RegENVIS.writeString(key1, "CR4", Tariff4.ToString("0.00"));
            RegENVIS.writeString(key1, "CR5", Tariff5.ToString("0.00"));
            RegENVIS.writeString(key1, "CR6", Tariff6.ToString("0.00"));
            RegENVIS.writeString(key1, "CR7", Tariff7.ToString("0.00"));
            RegENVIS.writeString(key1, "CR8", Tariff8.ToString("0.00"));
            RegENVIS.writeString(key1, "Currency", Currency);
            RegENVIS.writeInt(key1, "Enabled", Enabled ? 1 : 0);
            RegENVIS.writeInt(key1, "Energy", Energy ? 1 : 0);
            RegENVIS.writeInt(key1, "Money", Money ? 1 : 0);
            RegENVIS.writeInt(key1, "UnitPref", UnitPref);
            RegENVIS.writeInt(key1, "ConvType", ConvType);
        }

        public void Load(string key, bool defEnabled, bool CanUseDeviceTariffs)
        {
            // Without a key, the defaults are used: every price 1, prefix k, energy shown, money
            // hidden, and the euro sign as currency.
            if (key == null)
            {
                Tariff1 = 1; Tariff2 = 1; Tariff3 = 1; Tariff4 = 1;
                Tariff5 = 1; Tariff6 = 1; Tariff7 = 1; Tariff8 = 1;
                Enabled = defEnabled;
                UnitPref = 1;
                Energy = true;
                Money = false;
                ConvType = CanUseDeviceTariffs ? 0 : 1;
                Currency = "€";
                return;
            }
            string key1 = key + "\\" + Name;
            Tariff1 = ReadDouble(key1, "CR1", 1.0);
            Tariff2 = ReadDouble(key1, "CR2", 1.0);
            Tariff3 = ReadDouble(key1, "CR3", 1.0);
            Tariff4 = ReadDouble(key1, "CR4", 1.0);
            Tariff5 = ReadDouble(key1, "CR5", 1.0);
            Tariff6 = ReadDouble(key1, "CR6", 1.0);
            Tariff7 = ReadDouble(key1, "CR7", 1.0);
            Tariff8 = ReadDouble(key1, "CR8", 1.0);
            Currency = RegENVIS.Read(key1, "Currency", "€");
            Enabled = RegENVIS.Read(key1, "Enabled", defEnabled ? 1 : 0) == 1;
            Energy = RegENVIS.Read(key1, "Energy", 1) == 1;
            Money = RegENVIS.Read(key1, "Money", 0) == 1;
            UnitPref = RegENVIS.Read(key1, "UnitPref", 1);
            // Conversion type 0 uses the instrument tariffs, so it is replaced by 1 when the
            // quantity cannot use device tariffs, even if the registry holds 0.
            ConvType = RegENVIS.Read(key1, "ConvType", CanUseDeviceTariffs ? 0 : 1);
            if (!CanUseDeviceTariffs && ConvType == 0)
                ConvType = 1;
        }
        private double ReadDouble(string key, string Name, double def)
        {
            double ret;
            // A missing value reads as "1.00"; text that does not parse returns def.
            if (double.TryParse(RegENVIS.Read(key, Name, "1.00"), out ret))
                return ret;
            return def;
        }

        [XmlIgnore()]
        public List<string> mUnits;

        /// <summary>
        /// Same mapping as UnitPrefix.ToString. GetDiv returns the matching divisor, so UnitPref 2
        /// pairs "M" with 1000000.
        /// </summary>
        public string GetPrefix()
        {
            switch (UnitPref)
            {
                case 0: return "";
                case 1: return "k";
                case 2: return "M";
                case 3: return "G";
                case 4: return "T";
            }
            return "k";
        }
        public double GetDiv()
        {
            switch (UnitPref)
            {
                case 0: return 1.0;
                case 1: return 1000.0;
                case 2: return 1000000.0;
                case 3: return 1000000000.0;
                case 4: return 1000000000000.0;
            }
            return 1000.0;
        }
        public override string ToString()
        {
            return Name + " " + Unit;
        }

        /// <summary>
        /// Comparison for sorting by ascending ID.
        /// </summary>
        public static int CompareByID(QuantSetting a, QuantSetting b)
        {
            return a.ID.CompareTo(b.ID);
        }
    }
}
