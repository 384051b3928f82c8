/*
 * Holds a count Value measured against the rate HW_Per and formats it for display; Equals compares
 * Value alone, ignoring HW_Per and hz60.
 */
using QUADETOR.Structures;

namespace QUADETOR.Types
{
    public class Period
    {
        public bool hz60;
        public int Value;
        public float HW_Per;

        public Period(int Value,float HW_Per)
        {
            this.Value = Value;
            this.HW_Per = HW_Per;
        }

        public override string ToString()
        {
            // Value is scaled by 1000/HW_Per, e.g. Value 5 with HW_Per 10 gives 500; at 10*HW_Per
            // or more only this text is returned.
            string str = ReportInterval.GetInflectedString((int)(Value * (1000 / HW_Per)));
            if (Value >= 10 * HW_Per) return str;
            // Below that limit a count based on 50 or 60 (chosen by hz60) is appended; for the
            // example, 50/10*5 = 25.
            int v = (int)((hz60?60:50)/HW_Per * Value);
            return str + " (" + ReportInterval.GetPadString("Period", v)+")";
        }

        public override bool Equals(object obj)
        {
            return (obj is Period) && ((Period) obj).Value==Value;
        }
    }
}
