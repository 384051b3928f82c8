using System;

namespace QUADETOR.Structures
{
    /// <summary>
    /// Power factor with its character: Val is cos φ, isL marks an inductive load (positive
    /// reactive power).
    /// </summary>
    public struct CosVal
    {
        public float Val;
        public bool isL;

        public CosVal(float P, float Q)
        {
            float s = (float)Math.Sqrt(P * P + Q * Q);
            Val = s == 0 ? float.NaN : Math.Abs(P) / s * (P < 0 ? -1 : 1);
            isL = Q > 0;
        }

        public CosVal(float pf)
        {
            Val = pf;
            isL = false;
        }

        public static explicit operator float(CosVal c)
        {
            return c.Val;
        }

        public override string ToString()
        {
            if (float.IsNaN(Val) || float.IsInfinity(Val))
                return "";
            return Val.ToString("0.000") + (isL ? " L" : " C");
        }
    }
}
