/*
 * Turns ushort flag words into readable text and back for property grids. FlagsConverter maps bit
 * i to name i of flagstr; the subclasses swap in their own name table, and InputOutputConverter
 * also replaces the text format. ConvertFrom sets a bit for every name found anywhere in the
 * string.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace QUADETOR.Types
{

    public class FlagsConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Six names, so bits 0-5 are named and bits 6-15 appear only in the raw numeric suffix.
        /// </summary>
        protected string[] flagstr = new string[] {
        Resources.GlobalTR.PowerFailure, 
        Resources.GlobalTR.VoltageEvent,
        Resources.GlobalTR.FrequencyChange,
        Resources.GlobalTR.TimeAdjustment,
        Resources.GlobalTR.FrequencyError,
        Resources.GlobalTR.SynchronizationError };
        
        
        public FlagsConverter()
        {
        }
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            if (destinationType == typeof(ushort)) return true;
            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
        {
            if (destinationType == typeof(string) && value is ushort)
            {
                string str = "";
                uint flags = (ushort)value;
                for (int i = 0; i < flagstr.Length; ++i)
                {
                    // Example: 0x0041 sets bit 0, which is named, and bit 6, which is not, giving
                    // the first name followed by ";65". Each named bit is cleared whether it was
                    // set or not, so only unnamed bits remain to trigger the suffix.
                    if ((flags & (1ul<<i)) > 0)
                        str += ((str.Length == 0) ? "" : ",") + flagstr[i];
                    flags &= (ushort)(0xFFFF-((1ul << i)));
                }
                // With no named bit set the text is "OK", still followed by the raw value when
                // unnamed bits are set, as in "OK;64".
                if (str.Length == 0)
                    str = "OK";
                return str+(flags!=0?(";"+((ushort)value).ToString()):"");
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture,
                                           object value)
        {
            if (value is string)
            {
                ushort res = 0;
                string str = (string) value;
                // Matching is by substring, so with SampleStatusConverter's names "U1,U2;4099"
                // restores bits 0 and 1 and ignores the numeric part, while "OK" maps to 0.
                for(int i=0;i<flagstr.Length;i++)
                {
                    if (str.Contains(flagstr[i]))
                    {
                        res |= (ushort) (1<<i);
                    }
                }
                return res;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
    public class SampleStatusConverter : FlagsConverter
    {
        public SampleStatusConverter()
        {
            // Twelve names cover bits 0-11, so 0x1003 gives "U1,U2;4099" because bit 12 has no
            // name.
            flagstr = new string[] {
                "U1",
                "U2", 
                "U3",
                "U4",
                "I1",
                "I2", 
                "I3",
                "I4",
                "I5",
                "I6", 
                "I7",
                "I8" };
        }
    }
    public class InputOutputConverter : FlagsConverter
    {

        public InputOutputConverter()
        {
            // Sixteen entries cover every bit: bits 0-3 are the two LEDs and two outputs, bit 15
            // is the input, and bits 4-14 show as "?".
            flagstr = new string[] {
                "LED1", 
                "LED2",
                Resources.GlobalTR.Output+"1",
                Resources.GlobalTR.Output+"2",
                "?",
                "?", 
                "?",
                "?",
                "?",
                "?", 
                "?",
                "?", 
                "?",
                "?", 
                "?",
                Resources.GlobalTR.Input};
        }
        
        /// <summary>
        /// Lists set bits after "ON: ", or returns "OFF" when none is set. There is no raw suffix
        /// because every bit has an entry. For example, 0x8005 gives "ON: LED1," followed by the
        /// output-1 name and the input name.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
        {
            if (destinationType == typeof(string) && value is ushort)
            {
                string str = "";
                int flags = (ushort)value;
                for (int i = 0; i < flagstr.Length; ++i)
                {
                    if ((flags & (1 << i)) > 0)
                        str += ((str.Length == 0) ? "" : ",") + flagstr[i];
                }
                if(str.Length>0)
                    str = "ON: "+str;
                else
                    str = "OFF";
                return str;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
