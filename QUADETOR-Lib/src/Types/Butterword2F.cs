/*
 * Second-order low-pass recursive filter. The constructor derives the coefficients from the cutoff
 * and the sampling rate. Each Filter call handles one sample using the last two inputs and
 * outputs, which Clear zeroes.
 */
using System;

namespace QUADETOR.Types
{
	public class Butterword2F : IFilterF
    {
        public float B02, B1, A1, A2;
        public float x1, x2, y1, y2;
		public Butterword2F(float cutF, float samplingRate)
        {
            var sqrt2 = (float)Math.Sqrt(2);
            // ctg is cot(π·cutF/samplingRate). A1 and A2 are stored negated, so Filter adds the
            // feedback terms.
            var ctg = 1 / (float)Math.Tan((float)Math.PI * cutF / samplingRate);
            B02 = 1 / (1 + sqrt2 * ctg + ctg * ctg);
            B1 = 2 * B02;
            A1 = -2 * (1 - ctg * ctg) * B02;
            A2 = -(1 - sqrt2 * ctg + ctg * ctg) * B02;
        }

        public float Filter(float x0)
		{
            var y0 = B02 * (x0 + x2) + B1 * x1 + A1 * y1 + A2 * y2;
            x2 = x1; x1 = x0;
            y2 = y1; y1 = y0;
            return y0;
        }

        public void Clear()
        {
            x2 = x1 = y2 = y1 = 0;
        }
    }
}
