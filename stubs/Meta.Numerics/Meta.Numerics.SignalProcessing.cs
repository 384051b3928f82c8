// Stand-in for Meta.Numerics (namespace Meta.Numerics.SignalProcessing): a discrete Fourier transform of a fixed length, members as called by OscillogramCalculation.eplug.
using System;

namespace Meta.Numerics.SignalProcessing
{
    /// <summary>The sign of the exponent in the transform's kernel.</summary>
    public enum FourierSign
    {
        Negative,
        Positive
    }

    /// <summary>How the transform's result is scaled.</summary>
    public enum FourierNormalization
    {
        /// <summary>No scaling.</summary>
        None
    }

    /// <summary>Computes X[k] = sum over j of x[j] * exp(sign * 2 pi i j k / N) for a series of length N.</summary>
    public sealed class FourierTransformer
    {
        private readonly int size;
        private readonly double[] wRe;
        private readonly double[] wIm;

        public FourierTransformer(int size, FourierSign signConvention, FourierNormalization normalization)
        {
            if (size < 1) throw new ArgumentOutOfRangeException("size");

            this.size = size;

            // Twiddle factors exp(sign * 2 pi i m / N), m = 0..N-1; the kernel for (j, k) is entry (j * k) mod N.
            double sign = signConvention == FourierSign.Positive ? 1.0 : -1.0;
            wRe = new double[size];
            wIm = new double[size];
            for (int m = 0; m < size; m++)
            {
                double a = sign * 2.0 * Math.PI * m / size;
                wRe[m] = Math.Cos(a);
                wIm[m] = Math.Sin(a);
            }
        }

        /// <summary>Transforms a series of Length values into its Length Fourier coefficients.</summary>
        public Complex[] Transform(Complex[] values)
        {
            if (values == null) throw new ArgumentNullException("values");
            if (values.Length != size) throw new ArgumentException("The series must have the transformer's length.", "values");

            var result = new Complex[size];
            for (int k = 0; k < size; k++)
            {
                double sRe = 0, sIm = 0;
                int m = 0;
                for (int j = 0; j < size; j++)
                {
                    double xRe = values[j].Re, xIm = values[j].Im;
                    sRe += xRe * wRe[m] - xIm * wIm[m];
                    sIm += xRe * wIm[m] + xIm * wRe[m];
                    m += k;
                    if (m >= size) m -= size;
                }
                result[k] = new Complex(sRe, sIm);
            }
            return result;
        }
    }
}
