// Stand-in for Meta.Numerics (namespace Meta.Numerics): the complex number the Fourier transform works on, members as called by OscillogramCalculation.eplug.
namespace Meta.Numerics
{
    /// <summary>A complex number.</summary>
    public struct Complex
    {
        private readonly double re;
        private readonly double im;

        public Complex(double re, double im)
        {
            this.re = re;
            this.im = im;
        }

        /// <summary>The real part.</summary>
        public double Re
        {
            get { return re; }
        }

        /// <summary>The imaginary part.</summary>
        public double Im
        {
            get { return im; }
        }

        public static Complex operator +(Complex a, Complex b)
        {
            return new Complex(a.re + b.re, a.im + b.im);
        }
    }
}
