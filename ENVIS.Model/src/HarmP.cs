/*
 * Exposes per-harmonic active power as a two-index table, row i1 and harmonic i2, each value being
 * U·I·cos(angle in degrees). The constructor fixes the valid bounds in Lens, and the indexer
 * returns NaN for any index past them.
 */
using System;

namespace ENVIS.Model
{
    class HarmP : QUADETOR.Structures.SMP.IHarmA
    {
        private float[][] U, I, Angle;
        internal int[] Lens;
        /// <summary>
        /// The row count is the smaller of Angle's row count (0 when null) and Lens.Length. Each
        /// row's length is the smaller of U[i]'s length and Lens[i]; for example, Lens[0] = 50 with
        /// 40 values in U[0] gives 40.
        /// </summary>
        internal HarmP(float[][] U, float[][] I, float[][] Angle, int[] Lens)
        {
            this.U = U;
            this.I = I;
            this.Angle = Angle;
            int length = Angle == null ? 0 : Angle.Length;
            int _l = Lens.Length;
            length = length < _l ? length : _l;

            this.Lens = new int[length];
            float[] U1;
            int l1;

            for (int i = 0; i < length; i++)
            {
                U1 = U[i];
                l1 = U1 == null ? 0 : U1.Length;
                _l = Lens[i];
                this.Lens[i] = l1 < _l ? l1 : _l;
            }
        }

        #region IHarmA Members


        public float this[int i1, int i2]
        {
            get
            {
                if (Lens.Length <= i1)
                    return float.NaN;
                if (Lens[i1] <= i2)
                    return float.NaN;
                return U[i1][i2] * I[i1][i2] * (float)Math.Cos(Angle[i1][i2] * Math.PI / 180);
            }
        }

        #endregion
    }
}
