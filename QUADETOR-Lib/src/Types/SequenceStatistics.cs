/*
 * Computes statistics of a sample in the constructor and keeps them in public fields. The array is
 * sorted in place, which reorders the caller's array. The median and the percentile bounds are
 * read from it by index, and the variance divides by the count, which is the population form.
 */
using System;

namespace QUADETOR.Types
{
    public class SequenceStatistics
    {
        public double Mean;
        public double Median;
        public double Minimum;
        public double Maximum;
        public double Variance;
        public double Standard_deviation;
        public double Percentil_95_Max;
        public double Percentil_95_Min;
        public double Percentil_90_Max;
        public double Percentil_90_Min;
        public double Percentil_80_Max;
        public double Percentil_80_Min;
        public double Percentil_75_Max;
        public double Percentil_75_Min;
        public double Percentil_50_Max;
        public double Percentil_50_Min;

        public SequenceStatistics(double[] data)
        {
            Array.Sort(data);
            int count = data.Length;
            // Takes the upper middle element for even counts: 4 values give data[2]. An empty
            // array throws here.
            Median = data[count / 2];

            double sum = 0;
            foreach (double v in data)
                sum += v;
            double mean = sum / count;
            Mean = mean;

            double variance = 0;
            foreach (double v in data)
                variance += (v - mean) * (v - mean);
            variance /= count;
            Variance = variance;
            Standard_deviation = Math.Sqrt(variance);

            // Integer division trims count/40 values from each end: 100 values give data[2] and
            // data[97]. Below 40 values nothing is trimmed, so the pair is the extremes.
            Percentil_95_Min = data[count / 40];
            Percentil_95_Max = data[count - 1 - count / 40];
            Percentil_90_Min = data[count / 20];
            Percentil_90_Max = data[count - 1 - count / 20];
            Percentil_80_Min = data[count / 10];
            Percentil_80_Max = data[count - 1 - count / 10];
            Percentil_75_Min = data[count / 8];
            Percentil_75_Max = data[count - 1 - count / 8];
            Percentil_50_Min = data[count / 4];
            Percentil_50_Max = data[count - 1 - count / 4];
        }
    }
}
