namespace ENVIS.Model
{
    class HarmS : QUADETOR.Structures.SMP.IHarmA
    {
        private float[][] U, I;
        internal int[] Lens;

        /// <summary>
        /// The row count is the smaller row count of U and I, with null counting as 0. Each row
        /// keeps the shorter of its two arrays; for example, 40 voltage values and 38 current
        /// values give 38.
        /// </summary>
        internal HarmS(float[][] U, float[][] I)
        {
            this.U = U;
            this.I = I;
            
            int length = U == null ? 0 : U.Length;
            int _l = I == null ? 0 : I.Length;

            length = length < _l ? length : _l;

            Lens = new int[length];

            float[] U1, I1;
            int l1, l2;
            for (int i = 0; i < length; i++)
            {
                U1 = U[i];
                I1 = I[i];
                l1 = U1 == null ? 0 : U1.Length;
                l2 = I1 == null ? 0 : I1.Length;
                Lens[i] = l1 < l2 ? l1 : l2;
            }
        }
        
        #region IHarmA Members

        public float this[int i1, int i2]
        {
            get {
                if (Lens.Length <= i1)
                    return float.NaN;
                if (Lens[i1] <= i2)
                    return float.NaN;
                return U[i1][i2] * I[i1][i2];
            }
        }

        #endregion
    }
}
