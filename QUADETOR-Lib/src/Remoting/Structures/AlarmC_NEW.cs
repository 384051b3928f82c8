/*
 * Describes one alarm rule for a device: a quantity, a comparison operator, a trigger value with
 * an optional threshold, a check period and the email groups to notify, plus the latest measured
 * value and the IsAlarm and IsHist flags. Two rules count as the same when they point at the same
 * device and quantity, whatever their limits or names. The Name and Message setters cap their
 * length. The d-prefixed read-only properties turn stored numbers and codes into display text,
 * using InfoDataMB to format values and fetch the unit. Field initializers give a fresh instance a
 * usable name, message and operator before any setter runs.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    public class AlarmC_NEW
    {
        /// <summary>
        /// Equality rests only on DevUrl.isSameDevice and an exact, case-sensitive Quantity match.
        /// A missing DevUrl on this instance, or a missing Quantity on either side, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            // When obj is not an AlarmC_NEW, the as-casts yield null and the member access throws,
            // and the catch turns that into false.
            try
            {
                if (obj == null)
                {
                    return false;
                }
                if ((this.DevUrl == null))
                {
                    return false;
                }
                if ((this.Quantity == null))
                {
                    return false;
                }
                if (((obj as AlarmC_NEW).Quantity == null))
                {
                    return false;
                }
                return this.DevUrl.isSameDevice((obj as AlarmC_NEW).DevUrl) && (this.Quantity == (obj as AlarmC_NEW).Quantity);
            }
            catch
            {
                return false;
            }
        }
        public int OpID { get; set; }
        public int DevID { get; set; }
        /// <summary>
        /// Serialized under the element name DeviceUrl rather than the property name.
        /// </summary>
        [XmlElement("DeviceUrl")]
        public QUADETOR.Communication.DeviceUrl DevUrl { get; set; }

        public List<string> AllQuantity { get; set; }

        /// <summary>
        /// Until a reading is stored, ActValue reads as negative infinity.
        /// </summary>
        private float _ActValue = float.NegativeInfinity;
        /// <summary>
        /// 255 is neither 0 nor 1, so a new alarm shows "=" in dOperator until an operator is set.
        /// </summary>
        private byte _Operator = 255;
        private string _name = "Alarm";
        /// <summary>
        /// The resource format gets the literal tokens %Q%, %O%, %L% and %A% as its four arguments,
        /// so the default text keeps those tokens in place.
        /// </summary>
        private string _message = string.Format(Resources.GlobalTR.ValueOf0Is1then2ActualValueIs3, "%Q%", "%O%", "%L%", "%A%");

        public string Name
        {
            get
            {
                // An empty stored name falls back to "Alarm", so the name never reads as blank.
                if (this._name == string.Empty)
                {
                    return "Alarm";
                }
                else
                {
                    return this._name;
                }
            }
            set
            {
                // Names are capped at 20 characters, so a 25-character value keeps only its first
                // 20.
                if (value.Length > 20)
                {
                    this._name = value.Substring(0, 20);
                }
                else
                {
                    this._name = value;
                }
            }
        }

        public string Jednotka
        {
            get { return InfoDataMB.GetJednotka(this.Quantity); }
        }

        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                // Messages are capped at 100 characters and any longer text is cut at that point.
                if (value.Length > 100)
                {
                    this._message = value.Substring(0, 100);
                }
                else
                {
                    this._message = value;
                }
            }
        }
        public string Quantity { get; set; }

        public int Period { get; set; }
        /// <summary>
        /// Stored as a raw byte with no range check; only 0 and 1 have their own symbols in
        /// dOperator.
        /// </summary>
        public Byte Operator //0-'<',1-'>'
        {
            set {
                this._Operator = value;
            }
            get {
                return this._Operator;
            }
        }
        public float TriggerValue { get; set; }

        public float Treshold { get; set; }

        public int ReportMode { get; set; }

        public float ActValue 
        {
            set
            {
                this._ActValue = value;
            }
            get
            {
                return this._ActValue;
            }
        }

        public string dName
        {
            get
            {
                return Name;
            }
        }
        public string dQuantity
        {
            get
            {
                return Quantity;
            }
        }
        public string dValue
        {
            get
            {
                // The formatted value is followed directly by the unit text, with no separator
                // added here.
                return InfoDataMB.FormatValue(ActValue) + Jednotka;
            }
        }
        public string dOperator
        {
            get
            {
                if (Operator == 0x00)
                {
                    return "<";
                }
                else if (Operator == 0x01)
                {
                    return ">";
                }
                else
                {
                    return "=";
                }
            }
        }

        public string dTrigValTresh
        {
            get
            {
                // With TriggerValue 230 and Treshold 5 this gives FormatValue(230) + "±5" + unit,
                // and a Treshold of 0 or below drops the ± part. Treshold uses plain ToString, not
                // FormatValue.
                return InfoDataMB.FormatValue(this.TriggerValue) + ((this.Treshold > 0) ?  ("±" + this.Treshold.ToString()) : "" ) + this.Jednotka;
            }
        }

        public string dEmailGroups
        {
            get
            {
                string pom = "";
                // A null list yields an empty string.
                if (this.EmailGroupAlarm == null)
                {
                    return pom;
                }
                foreach (EmailGroupS et in this.EmailGroupAlarm)
                {
                    // Every entry, including the last, is followed by ", ", so groups A and B give
                    // "A, B, ".
                    pom += et.EmailGroup + ", ";
                }
                return pom;
            }
        }

        public string dPeriod
        {
            get
            {
                string s = "";
                // Period is matched against fixed second counts, so 900 becomes "15m", and any
                // value not listed, including 0, yields an empty string.
                switch (this.Period)
                {
                    case 5:
                        s = "5s";
                        break;
                    case 15:
                        s = "15s";
                        break;
                    case 60:
                        s = "1m";
                        break;
                    case 120:
                        s = "2m";
                        break;
                    case 300:
                        s = "5m";
                        break;
                    case 900:
                        s = "15m";
                        break;
                    case 1800:
                        s = "30m";
                        break;
                    case 3600:
                        s = "1h";
                        break;
                }
                return s;
            }
        }

        bool _Alarm = false;
        bool _Hist = false;

        public bool IsAlarm 
        {
            set 
            {
                this._Alarm = value;
            }
            get 
            {
                return this._Alarm;
            }
        } 
        public bool IsHist
        { 
            set
            {
                this._Hist = value;
            }
            get
            {
                return this._Hist;
            }
        } 

        public List<EmailGroupS> AllEmailGroupAlarm { get; set; }
        public List<EmailGroupS> EmailGroupAlarm { get; set; }

        /// <summary>
        /// Leaves every field at its initializer, so Name reads "Alarm" and ActValue negative
        /// infinity.
        /// </summary>
        public AlarmC_NEW()
        {
        }

        public AlarmC_NEW(string q, int per, Byte oper, float trigval, float tresh, int repmode, List<EmailGroupS> emlgroup, QUADETOR.Communication.DeviceUrl devurl, string name, string message)
        {
            this.Quantity = q;
            this.Period = per;
            this.Operator = oper;
            this.TriggerValue = trigval;
            // Name and Message go through their setters, so the 20- and 100-character caps apply
            // here too.
            this.Name = name;
            this.Message = message;
            this.Treshold = tresh;
            this.ReportMode = repmode;
            this.EmailGroupAlarm = emlgroup;
            this.DevUrl = devurl;
        }
    }
}
