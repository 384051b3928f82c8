/*
 * Exposes per-harmonic reactive power, U·I·sin(angle in degrees), indexed by row and harmonic, and
 * returns NaN past the bounds in Lens.
 */
using System;

namespace ENVIS.Model
{
    class HarmQ : QUADETOR.Structures.SMP.IHarmA
    {
        private float[][] U, I, Angle;
        internal int[] Lens;
        /// <summary>
        /// Lens is kept exactly as given, so its entries alone set how far the indexer reads.
        /// </summary>
        internal HarmQ(float[][] U, float[][] I, float[][] Angle, int[] Lens)
        {
            this.U = U;
            this.I = I;
            this.Angle = Angle;
            this.Lens = Lens;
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
                return U[i1][i2] * I[i1][i2] * (float)Math.Sin(Angle[i1][i2] * Math.PI / 180);
            }
        }

        #endregion
    }
}
