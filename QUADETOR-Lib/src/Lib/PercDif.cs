using System;
using System.Collections.Generic;

namespace QUADETOR.Lib
{
    /// <summary>
    /// Collects the values of one quantity so that the band holding a given share of them around
    /// the middle can be read (Get): e.g. 95 % gives the values at 2.5 % and 97.5 %.
    /// </summary>
    public class PercDif
    {
        public float Perc;
        public int Count;
        public float Unom;
        public float Vmin = float.NaN;
        public float Vmax = float.NaN;
        private readonly List<float> values;

        public PercDif(float perc, int count, float unom)
        {
            Perc = perc;
            Count = count;
            Unom = unom;
            values = new List<float>(Math.Max(count, 0));
        }

        public PercDif(float perc, int count, float unom, float vmin, float vmax) : this(perc, count, unom)
        {
            Vmin = vmin;
            Vmax = vmax;
        }

        public void Add(float x)
        {
            values.Add(x);
        }

        /// <summary>
        /// NaN for both when no value was added.
        /// </summary>
        public void Get(float perc, out float v1, out float v2)
        {
            if (values.Count == 0)
            {
                v1 = v2 = float.NaN;
                return;
            }
            values.Sort();
            int skip = (int)(values.Count * (100 - perc) / 200);
            if (skip * 2 >= values.Count) skip = (values.Count - 1) / 2;
            v1 = values[skip];
            v2 = values[values.Count - 1 - skip];
        }
    }
}
