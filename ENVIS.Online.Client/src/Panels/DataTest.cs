/*
 * Holds measured-value rows for a panel. DataTest only stores the four values it is given.
 * DataTest2 takes one measurement record, builds its label from the quantity name and unit, reads
 * a float value, derives an alarm flag string from it and keeps the node and channel identifier.
 */
using System;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace Client.Panels
{
    public class DataTest
    {
        #region Atributy triedy

        public bool Show { get; set; }
        public string Quantity { get; set; }
        public float Value { get; set; }
        public bool Alarm { get; set; }
        #endregion

        #region Konstruktory
        public DataTest(string quant, float value, bool alarm,bool show)
        {
            Show = show;
            Value = value;
            Quantity = quant;
            Alarm = alarm;
        }

        #endregion Konstruktory
    }

    public class DataTest2 : ActualValue
    {
        #region Atributy triedy
        // identifikator merania
        private SmpIdentify _ident;
        #endregion Atributy
        #region Konstruktory
        public DataTest2(InfoDataMB act, SmpIdentify ident)
        {
            AlarmType = act.Velicina + " [" + act.Jednotka + "]";
            // Only float-typed data is converted; any other type gets negative infinity and no
            // alarm.
            if (act.InfoData.typ == UniversalConfigs.Etyp.TFloat)
            {
                ActValue = Convert.ToSingle(act.InfoData.val);
                // The test is strictly greater, so 231.0 gives "True" while 230.8 itself gives
                // "False".
                if(ActValue > 230.8)
                {
                    dAlarm = true.ToString();
                }
                else
                {
                    dAlarm = false.ToString();
                }
            }
            else
            {
                ActValue = Single.NegativeInfinity;
                dAlarm = false.ToString();
            }
            // identifikator uzla a kanala
            _ident = ident;
        } 
        #endregion Konstruktory

        #region Property
        public bool dShow { get; set; }
        public string dQuantity { get { return AlarmType; } }
        /// <summary>
        /// Formatting happens on each read, so the text follows later changes to ActValue.
        /// </summary>
        public string dValue { get { return InfoDataMB.FormatValue(ActValue); } }
        public string dAlarm { get; set; }
        #endregion Property

        public override bool Equals(object obj)
        {
            DataTest2 other = obj as DataTest2;
            // Two rows count as equal when their label strings match, whatever their values.
            return other != null && other.AlarmType == AlarmType;
        }
    }
}
