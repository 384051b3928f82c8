/*
 * Supplies property-grid type converters that turn structure objects into one-line summaries while
 * keeping them expandable. They produce a flag digest for SmpMsgCfgInt, a fixed label for
 * SmpArcConfig, and a date, time and value line for SmuMaxValue. Any other value or target type
 * falls back to ExpandableObjectConverter.
 */
using System.ComponentModel;
using System.Globalization;
using QUADETOR.Structures.SMP;

namespace QUADETOR.Types
{
    #region Type convertor

    public class SmpMsgCfgIntConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            if (destinationType == typeof (string) || destinationType == typeof (SmpMsgCfgInt)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
                                         System.Type destinationType)
        {
            // Builds a digest such as "pha:0,2,D,harm:(cnt=40, hU,E,),wave:". That example has
            // phases 0 and 2, actual data, harmonic voltage with count 40 and no wave samples;
            // each item keeps its trailing comma.
            if (destinationType == typeof (string) && value is SmpMsgCfgInt)
            {
                string str = "pha:";
                SmpMsgCfgInt smfc = value as SmpMsgCfgInt;
                if (smfc == null) return "";
                for (byte i = 0; i < 4; ++i)
                    if (smfc.isPhase(i))
                        str += (i) + ",";
                if (smfc.isActualData)
                    str += "D,";
                // The harmonic group appears only when one of the five harmonic or interharmonic
                // flags is set. "E," is then always added, and "O," only when isOdd is set.
                if (smfc.isHarmonicVoltage || smfc.isHarmonicCurrent || smfc.isHarmonicPhaseShift || smfc.isInterharmonicVoltage || smfc.isInterharmonicCurrent)
                {
                    string attr = "cnt=" + smfc.HarmonicCount + ", ";
                    if (smfc.isHarmonicVoltage) attr += "hU,";
                    if (smfc.isHarmonicCurrent) attr += "hI,";
                    if (smfc.isHarmonicPhaseShift) attr += "hFI,";
                    if (smfc.isInterharmonicVoltage) attr += "ihU,";
                    if (smfc.isInterharmonicCurrent) attr += "ihI,";
                    attr += "E,";
                    if (smfc.isOdd) attr += "O,";
                    str += string.Format("harm:({0}),", attr);
                }
                str += "wave:";
                // Eight wave-sample slots are checked, against four phase slots above, and the
                // "wave:" label is written even when none is set.
                for (byte i = 0; i < 8; ++i)
                    if (smfc.isWavesamples(i))
                        str += (i)+ ",";
                return str;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public class SmpArcConfigConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            // Only the string conversion is specialised, so the grid shows the same label for
            // every SmpArcConfig whatever its contents.
            if (destinationType == typeof (SmpArcConfig)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
                                         System.Type destinationType)
        {
            if (destinationType == typeof (string) && value is SmpArcConfig) return "SMP Arc Config";
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public class SmuMaxValueArrayConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            if (destinationType == typeof (SmuMaxValue)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
                                         System.Type destinationType)
        {
            if (destinationType == typeof (string) && value is SmuMaxValue)
            {
                SmuMaxValue smv = (SmuMaxValue) value;
                // ToShortDateString and ToShortTimeString follow the thread's current culture, not
                // the culture argument. The date and time are joined by "/" and the value follows
                // after a space.
                return smv.Time.ToShortDateString() + "/" + smv.Time.ToShortTimeString() + " " + smv.value.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    #endregion
}
