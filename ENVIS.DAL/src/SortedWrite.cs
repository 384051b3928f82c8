/*
 * Buffers fixed-length records in a stream and later writes them sorted by time. AddRec appends
 * data in arrival order and notes each record's time and index. WriteToCea writes a block header,
 * then the records in time order.
 */
namespace ENVIS.DAL {
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class SortedWrite {

        internal ushort Length;
        Stream stream;
        internal uint cntr;

        public List<sortValue> sList;
		
		public SortedWrite(Stream stream, int Capacity, ushort MessageLength) {
            Length = MessageLength;
            sList = new List<sortValue>(Capacity);
            this.stream = stream;
            cntr = 0;
        }

        public bool AddRec(byte[] Data, DateTime Time) {
            // Records of any other length are refused, so record n always starts at n times
            // Length.
            if (Data == null || Data.Length != Length) return false;

            sList.Add(new sortValue(Time, cntr++));
            stream.Write(Data, 0, Length);
            return true;
        }

        public void SortAndWrite(Stream wStream) {
            // List.Sort is not stable, so records with equal times may swap; the buffer stream is
            // closed at the end, so this runs only once.
            sList.Sort(delegate(sortValue a, sortValue b) { return a.Time.CompareTo(b.Time); });
            Byte[] buf = new byte[Length];
            foreach (sortValue item in sList) {
                stream.Seek(item.DataP * Length, SeekOrigin.Begin);
                stream.Read(buf, 0, Length);
                wStream.Write(buf, 0, Length);
            }
            stream.Close();
            stream = null;
        }

        public void WriteToCea(BinaryWriter bw, int cfgIndex) {
            bw.Write(cntr);            
            bw.Write(cfgIndex);
            bw.Write(Length);
            SortAndWrite(bw.BaseStream);
        } 
    }

    public struct sortValue {
        public long Time; // as ticks
        public uint DataP; //index

        public sortValue(DateTime Time, uint DataP) {
            this.DataP = DataP;
            this.Time = Time.Ticks;
        }

        public override string ToString() {
            DateTime dt = new DateTime(Time);
            return dt.ToString("dd.MM.yyyy HH:mm:ss.ffff");
        }
    }
}
