/*
 * Stores graph points in a fixed-size ring of two parallel arrays, X as double and Y as float, so
 * Y keeps only float precision. head is the array slot of logical index 0 and count the number of
 * valid points; every access maps logical index i to slot (head + i) % Capacity. Adding to a full
 * ring overwrites the oldest point and moves head on, so the list always holds the last Capacity
 * points.
 */
using System;
using ZedGraph;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// A rolling point list for live graphs: holds at most Capacity points, dropping the oldest,
    /// and keeps Y as float to halve the memory of long runs.
    /// </summary>
    [Serializable]
    public class FloatYRollingList : IPointListEdit, IXYList
    {
        double[] x;
        float[] y;
        int head;
        int count;

        public FloatYRollingList(int capacity)
        {
            x = new double[capacity];
            y = new float[capacity];
        }

        public int Capacity
        {
            get { return x.Length; }
        }

        public int Count
        {
            get { return count; }
        }

        /// <summary>
        /// Resizes the list and keeps the newest points that fit.
        /// </summary>
        public void ChangeCapacity(int capacity)
        {
            if (capacity < 1)
                capacity = 1;
            double[] nx = new double[capacity];
            float[] ny = new float[capacity];
            int keep = Math.Min(count, capacity);
            for (int i = 0; i < keep; i++)
            {
                // Copies the last keep points in logical order; e.g. capacity 4, head 2, count 4,
                // new capacity 2: src = (2+4-2+i)%4 gives slots 0 and 1, which hold logical points
                // 2 and 3, the newest two.
                int src = (head + count - keep + i) % x.Length;
                nx[i] = x[src];
                ny[i] = y[src];
            }
            x = nx;
            y = ny;
            head = 0;
            count = keep;
        }

        public PointPair this[int index]
        {
            get
            {
                // Logical index 0 is the oldest kept point and Count-1 the newest.
                int i = (head + index) % x.Length;
                return new PointPair(x[i], y[i]);
            }
            set
            {
                int i = (head + index) % x.Length;
                x[i] = value.X;
                // Y is narrowed to float on every write.
                y[i] = (float)value.Y;
            }
        }

        public void GetXY(int index, out double px, out double py)
        {
            PointPair p = this[index];
            px = p.X;
            py = p.Y;
        }

        public void Add(double px, double py)
        {
            if (count < x.Length)
            {
                int i = (head + count) % x.Length;
                x[i] = px;
                y[i] = (float)py;
                count++;
            }
            else
            {
                // The slot at head holds the oldest point, so writing there and moving head one on
                // makes the new point the last logical one; e.g. capacity 3 holding a,b,c with
                // head 0, adding d gives slots d,b,c with head 1, read as b,c,d.
                x[head] = px;
                y[head] = (float)py;
                head = (head + 1) % x.Length;
            }
        }

        public void Add(PointPair point)
        {
            Add(point.X, point.Y);
        }

        public void RemoveAt(int index)
        {
            // Shifts the later points down one through the indexer, so wrapping is handled; the
            // old last slot is left as it was but falls outside count.
            for (int k = index; k < count - 1; k++)
                this[k] = this[k + 1];
            count--;
        }

        public void Clear()
        {
            // The arrays are kept; only the counters are reset, so capacity is unchanged.
            head = 0;
            count = 0;
        }

        public object Clone()
        {
            // The copy has the same capacity and receives the points in logical order, so its head
            // starts at 0.
            FloatYRollingList c = new FloatYRollingList(x.Length);
            for (int i = 0; i < count; i++)
                c.Add(this[i]);
            return c;
        }
    }
}
