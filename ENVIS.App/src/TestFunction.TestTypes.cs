/*
 * Scratch types nested in TestFunction for trying out XPO persistence, binary round-tripping and
 * reflection-based property access. The A0U to A3U classes each build three sums of one value from
 * each of three rows, by different routes: direct reads, a helper method, PropertyDescriptors
 * looked up in an array, and descriptors cached in fields. The TestUni types wrap a byte payload
 * and its CRC in a persistent object that can be written to and rebuilt from a ByteArray.
 * TestUniBase pairs a description payload and a data payload under one key. The remaining classes
 * are small fixtures for delegates, constructors, conversions, serialization shapes and events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics.Tracing;
using System.Net.NetworkInformation;
using DevExpress.Xpo;
using System.Data;
using System.Security.Cryptography;
using QUADETOR.Lib;
using QUADETOR.GUILib;
using QUADETOR.Structures;
using ENVIS.Model;

namespace ENVIS.App
{
    public partial class TestFunction
    {
        public partial class OBJ : XPLiteObject
        {
            /// <summary>
            /// Exposes xxx as object; the setter casts, so assigning anything other than a string
            /// or null throws InvalidCastException.
            /// </summary>
            public object ValC2
            {
                get { return xxx; }
                set { xxx = (string)value; }
            }
            /// <summary>
            /// Copies Val into the caller's variable through the ref parameter.
            /// </summary>
            public void GetValue(ref float a)
            {
                a = Val;
            }
        }

        /// <summary>
        /// Bound to XPO's default session instead of one passed in, so it can be built with no
        /// arguments.
        /// </summary>
        public class Vector : UniArchiveBase
        {
            public float Size;
            public float Angle;
            public Vector()
                : base(DevExpress.Xpo.Session.DefaultSession)
            {
                
            }
        }

        public class BLOB : XPLiteObject
        {
            [Key(true)] public int key;
            public byte[] Data;
            public BLOB(Session s) : base(s) { }
        }

        /// <summary>
        /// Read and ReadByte only forward to MemoryStream, so reads behave exactly as on a
        /// MemoryStream over the given buffer.
        /// </summary>
        public class MMemoryStream : MemoryStream
        {
            public MMemoryStream(byte[] buffer) : base(buffer) { }

            public override int Read(byte[] buffer, int offset, int count)
            {
                return base.Read(buffer, offset, count);
            }

            public override int ReadByte()
            {
                return base.ReadByte();
            }
        }

        /// <summary>
        /// The constructor ignores its argument, so Time stays at default(DateTime) until set.
        /// </summary>
        public class Par
        {
            public DateTime Time;
            public Par(object obj) { }
        }

        /// <summary>
        /// Sums each coordinate across the three rows with direct reads; for example, X values 1, 2
        /// and 3 give val1 = 6. Srow is a class, so the rows are held by reference and later
        /// changes to them show up in the sums.
        /// </summary>
        public class A3U : UniArchiveBase
        {
            Srow R1, R2, R3;
            public double val1 { get { return R1.X + R2.X+R3.X; } }
            public double val2 { get { return R1.Y + R2.Y + R3.Y; } }
            public double val3 { get { return R1.Z + R2.Z + R3.Z; } }

            public A3U(Session s, Srow R1, Srow R2, Srow R3) : base(s) { this.R1 = R1; this.R2 = R2; this.R3 = R3; }
        }

        /// <summary>
        /// Same sums as A3U, but each one goes through the Sum helper, adding one method call per
        /// property read.
        /// </summary>
        public class A0U : UniArchiveBase
        {
            Srow R1, R2, R3;
            public double val1 { get { return Sum(R1.X, R2.X, R3.X); } }
            public double val2 { get { return Sum(R1.Y, R2.Y, R3.Y); } }
            public double val3 { get { return Sum(R1.Z, R2.Z, R3.Z); } }

            public A0U(Session s, Srow R1, Srow R2, Srow R3) : base(s) {  this.R1 = R1; this.R2 = R2; this.R3 = R3; }
            public double Sum(double a,double b,double c) { return a + b + c; }
        }

        /// <summary>
        /// Reads nine values through PropertyDescriptors, indexing Desc on every access: entries
        /// 0–2 feed val1, 3–5 feed val2 and 6–8 feed val3, each applied to R1, R2 and R3 in turn.
        /// Desc needs at least nine entries. Each GetValue must return a boxed double, because
        /// unboxing any other type throws InvalidCastException.
        /// </summary>
        public class A1U : UniArchiveBase
        {
            QuadetorStructure R1, R2, R3;
            System.ComponentModel.PropertyDescriptor[] Desc;
            public double val1 { get { return Sum((double)Desc[0].GetValue(R1), (double)Desc[1].GetValue(R2), (double)Desc[2].GetValue(R3)); } }
            public double val2 { get { return Sum((double)Desc[3].GetValue(R1), (double)Desc[4].GetValue(R2), (double)Desc[5].GetValue(R3)); } }
            public double val3 { get { return Sum((double)Desc[6].GetValue(R1), (double)Desc[7].GetValue(R2), (double)Desc[8].GetValue(R3)); } }

            public A1U(Session s, QuadetorStructure R1, QuadetorStructure R2, QuadetorStructure R3, System.ComponentModel.PropertyDescriptor[] Desc) : base(s) { this.R1 = R1; this.R2 = R2; this.R3 = R3; this.Desc = Desc; }
            public double Sum(double a, double b, double c) { return a + b + c; }
        }

        /// <summary>
        /// Same sums as A1U, but the nine descriptors are copied into fields once, so the getters
        /// do no array indexing. The constructor throws IndexOutOfRangeException if Desc has fewer
        /// than nine entries.
        /// </summary>
        public class A2U : UniArchiveBase
        {
            QuadetorStructure R1, R2, R3;
            System.ComponentModel.PropertyDescriptor Desc0, Desc1, Desc2, Desc3, Desc4, Desc5, Desc6, Desc7, Desc8;
            public double val1 { get { return Sum((double)Desc0.GetValue(R1), (double)Desc1.GetValue(R2), (double)Desc2.GetValue(R3)); } }
            public double val2 { get { return Sum((double)Desc3.GetValue(R1), (double)Desc4.GetValue(R2), (double)Desc5.GetValue(R3)); } }
            public double val3 { get { return Sum((double)Desc6.GetValue(R1), (double)Desc7.GetValue(R2), (double)Desc8.GetValue(R3)); } }

            public A2U(Session s, QuadetorStructure R1, QuadetorStructure R2, QuadetorStructure R3, System.ComponentModel.PropertyDescriptor[] Desc) : base(s) {
                this.R1 = R1; this.R2 = R2; this.R3 = R3;
                Desc0 = Desc[0]; Desc1 = Desc[1]; Desc2 = Desc[2]; Desc3 = Desc[3]; Desc4 = Desc[4]; Desc5 = Desc[5]; Desc6 = Desc[6]; Desc7 = Desc[7]; Desc8 = Desc[8];
            }
            public double Sum(double a, double b, double c) { return a + b + c; }
        }

        /// <summary>
        /// Persistent row of three doubles, read by A0U and A3U.
        /// </summary>
        public class Srow : UniArchiveBase
        {
            public Srow(Session s):base(s){}
            public double X { get; set; }
            public double Y { get; set; }
            public double Z { get; set; }
        }



        /// <summary>
        /// Factory signatures: the first builds a QuadetorStructure from a session, and the generic
        /// ones return T from zero up to five arguments.
        /// </summary>
        public delegate QuadetorStructure ObjectActivator(Session s);
        public delegate T ObjectActivator<T>();
        public delegate T ObjectActivator<T, U>(U a);
        public delegate T ObjectActivator<T, U, V>(U a, V b);
        public delegate T ObjectActivator<T, U, V, W>(U a, V b, W c);
        public delegate T ObjectActivator<T, U, V, W,X>(U a, V b, W c, X d);
        public delegate T ObjectActivator<T, U, V, W, X,Y>(U a, V b, W c, X d, Y e);

        public class TestMP
        {
            public float FL { get; set; }
            public double DB { get; set; }
            public Int32 IN { get; set; }
            public string STR { get; set; }
        }


        /// <summary>
        /// Blob stored in a SQL Server FILESTREAM column. FILESTREAM needs a ROWGUIDCOL on the same
        /// table, and StreamId supplies it.
        /// </summary>
        public class TestFSBlob : XPLiteObject
        {
            [Key(true)]
            [Persistent]
            public int key;
            Guid streamId;

            /// <summary>
            /// XPO calls AfterConstruction only for newly created objects, so a fresh Guid is
            /// assigned once on creation and a loaded object keeps its stored value.
            /// </summary>
            public override void AfterConstruction()
            {
                base.AfterConstruction();
                streamId = Guid.NewGuid();
            }

            /// <summary>
            /// Being delayed, the bytes are fetched from the database only when the getter is first
            /// used, not when the row is loaded.
            /// </summary>
            [DbType("VARBINARY(MAX) FILESTREAM")]
            [Delayed]
            public byte[] Data
            {
                get { return GetDelayedPropertyValue<byte[]>("Data"); }
                set { SetDelayedPropertyValue<byte[]>("Data", value); }
            }

            [DbType("uniqueidentifier ROWGUIDCOL UNIQUE NOT")]
            public Guid StreamId
            {
                get { return streamId; }
                set { SetPropertyValue("StreamId", ref streamId, value); }
            }

            /// <summary>
            /// Ordinary VARBINARY(MAX) column kept in the table row rather than in FILESTREAM; it
            /// is also delayed.
            /// </summary>
            [DbType("VARBINARY(MAX)")]
            [Delayed]
            public byte[] DataBuf
            {
                get { return GetDelayedPropertyValue<byte[]>("DataBuf"); }
                set { SetDelayedPropertyValue<byte[]>("DataBuf", value); }
            }
            public TestFSBlob(Session s) : base(s) { }
        }

        /// <summary>
        /// Factory signature matching CTA1's int constructor.
        /// </summary>
        delegate CTA1 MyActivator(int a);

        class MClassTup
        {
            string str;
            public MClassTup(string str) { this.str = str; }
            /// <summary>
            /// Formats as "str=a/b": with str "k", a 1.5 and b 2 the result is "k=1.5/2", with the
            /// decimal separator following the current culture.
            /// </summary>
            public string ToString(float a, int b) { return String.Format("{0}={1}/{2}", str, a, b); }
        }

        /// <summary>
        /// The parameterless constructor sets i to 55; the other stores the given value.
        /// </summary>
        class CTA1
        {
            public int i;
            public CTA1() { i = 55; }
            public CTA1(int i) { this.i = i; }
        }

        /// <summary>
        /// QuadetorStructure stub: fromByteArray does nothing and toByteArray returns null.
        /// </summary>
        class CTA2 : QuadetorStructure
        {
            public CTA2(Session session) : base(session) { }
            public override void fromByteArray(ByteArray structure) { }
            public override ByteArray toByteArray() { return null; }
        }

        /// <summary>
        /// Like CTA2, plus a public field initialized to 5.
        /// </summary>
        class CTA3 : QuadetorStructure
        {
            public int i = 5;
            public CTA3(Session session) : base(session) { }
            public override void fromByteArray(ByteArray structure) { }
            public override ByteArray toByteArray() { return null; }
        }

        /// <summary>
        /// i starts at 5, but the field initializer runs before the constructor body, so the value
        /// from read_u32_BE on ba replaces it.
        /// </summary>
        class CTA4 : QuadetorStructure
        {
            public uint i = 5;
            public CTA4(ByteArray ba, Session session) : base(session) { fromByteArray(ba); }
            public override void fromByteArray(ByteArray structure) { i = structure.read_u32_BE(); }
            public override ByteArray toByteArray() { return null; }
        }

        /// <summary>
        /// Marked NonPersistent, so XPO maps only the concrete subclasses, each to its own table
        /// holding the inherited Id, CRC and Data.
        /// </summary>
        [NonPersistent]
        public abstract class TestUniBaseBin : XPLiteObject
        {
            [Key(true)] public int Id;
            [Indexed] public uint CRC;
            public byte[] Data;

            public abstract TestUniBaseBin Clone(Session s);
            public TestUniBaseBin() { }
            public TestUniBaseBin(Session session) : base(session) { }

            /// <summary>
            /// Equal only when both arrays are null, or when both have the same length and bytes;
            /// for example, {1,2} and {1,3} differ at index 1 and give false.
            /// </summary>
            public static bool CompByteArray(byte[] A, byte[] B)
            {
                if (A == null) return B == null;
                if (B == null) return false;
                int size = A.Length;
                if (size != B.Length) return false;
                for (int i = 0; i < size; ++i) if (A[i] != B[i]) return false;
                return true;
            }

            /// <summary>
            /// Layout: Id, then CRC, then the raw bytes. Data must be non-null, or Data.Length
            /// throws.
            /// </summary>
            public ByteArray ToByteArray()
            {
                ByteArray ba = new ByteArray(Data.Length + 8); // 4 ID + 4 CRC + data

                ba.append_s32(Id);
                ba.append_u32(CRC);
                ba.append_ByteArray(Data);

                return ba;
            }

            /// <summary>
            /// Reverses ToByteArray. Data's length is the whole buffer length minus the 8 header
            /// bytes, so ba must hold exactly one record and be read from its start.
            /// </summary>
            public void FromBA(ByteArray ba)
            {
                Id = ba.read_s32();
                CRC = ba.read_u32();
                Data = ba.read_Bytes(ba.bytes.Length - 8);
            }

        }

        public class TestUniStatusBin : TestUniBaseBin
        {
            public TestUniStatusBin() { }
            public TestUniStatusBin(Session session) : base(session) { }
            /// <summary>
            /// CRC is computed from the given bytes, so Data and CRC agree from the start.
            /// </summary>
            public TestUniStatusBin(byte[] Data, Session session) : base(session)
            {
                this.Data = Data;
                this.CRC = CRC32.CalcCRC32(Data);
            }
            /// <summary>
            /// Rebuilds Id, CRC and Data from a serialized record.
            /// </summary>
            public TestUniStatusBin(ByteArray BA, Session session) : base(session) { FromBA(BA); }

            public override TestUniBaseBin Clone(Session s)
            {
                return new TestUniStatusBin(s) { Data = Data, CRC = CRC };
            }
        }

        /// <summary>
        /// Same shape as TestUniStatusBin, but mapped as a separate persistent type.
        /// </summary>
        public class TestUniConfigBin : TestUniBaseBin
        {
            public TestUniConfigBin() { }
            public TestUniConfigBin(Session session) : base(session) { }
            public TestUniConfigBin(byte[] Data, Session session):base(session) { this.Data = Data; this.CRC = CRC32.CalcCRC32(Data); }
            public TestUniConfigBin(ByteArray BA, Session session) : base(session) { FromBA(BA); }

            public override TestUniBaseBin Clone(Session s)
            {
                return new TestUniConfigBin(s) { Data = Data, CRC = CRC };
            }
        }

        /// <summary>
        /// Persistent pair of a description payload and a data payload of the same binary type,
        /// keyed by a UniConfigKey.
        /// </summary>
        public class TestUniBase<T> : XPLiteObject
            where T: TestUniBaseBin
        {
            [Key]
            [Persistent]
            public UniConfigKey key;
            public T Description;
            public T Data;

            public TestUniBase(Session session) : base(session) { }
            public ByteArray ToByteArray()
            {
                // Writes references, not payloads: only the key time, the measurement id and the
                // Ids of both binaries. Description and Data must be non-null here.
                ByteArray ba = new ByteArray(sizeof(long) + sizeof(int) + sizeof(int) + sizeof(int)); 
                //20 8 Dt + 4 MeasID + 4 Descr ID + 4 Data ID  
                ba.append_DateTime(key.Time);
                ba.append_s32(key.measName.Id);
                ba.append_s32(Description.Id);
                ba.append_s32(Data.Id);

                return ba;
            }

            /// <summary>
            /// Hands the raw bytes of both payloads to a new UniversalConfigs, description first.
            /// </summary>
            public UniversalConfigs ToUniversalConfigs()
            {
                UniversalConfigs U = new UniversalConfigs();
                U.SetConfigDescription(new ByteArray(Description.Data));
                U.SetConfigData(new ByteArray(Data.Data));

                return U;
            }

            /// <summary>
            /// Each payload is cloned through its own Clone, so the copy gets new binary objects in
            /// session s. A null payload stays null because of ?., and key is assigned unchanged.
            /// </summary>
            public TestUniBase<T> Clone(Session s)
            {
                return new TestUniBase<T>(s) { key = key, Description = (T)Description?.Clone(s), Data = (T)Data?.Clone(s) };
            }
        }

        public class TestUniStatus : TestUniBase<TestUniStatusBin>
        {
            public TestUniStatus(Session s) : base(s) { }
        }

        /// <summary>
        /// Summary of one archive: its id, a record count and a list of time stamps.
        /// </summary>
        class ArchInfo
        {
            public byte archID;
            public List<DateTime> Times;
            public uint Count;

            /// <summary>
            /// Times.Count is cast to object so that both branches of the conditional share a type;
            /// a null list prints as an empty value.
            /// </summary>
            public override string ToString() { return String.Format("archID={0}, Count={1}, Times={2}", archID, Count, Times == null ? null : (Object)Times.Count); }
        }

        public class XXXaaa : XPLiteObject
        {
            public int Count { get; set; }
        }

        /// <summary>
        /// SerA and SerB share Name, A and a nested CLS with A, but differ in their other members,
        /// including the type of C.
        /// </summary>
        public class SerA
        {
            public string Name;
            public string A;
            public string B;
            public string C;
            public CLS CL;
            /// <summary>
            /// Declared as the abstract ITest, so the instance held here can be a TestCC or any
            /// other subclass.
            /// </summary>
            public ITest Obj;

            public class CLS
            {
                public string A;
                public string B;
            }
        }

        public abstract class ITest
        {
            public abstract void LoadReg();
            public abstract void SaveReg();
        }
        
        /// <summary>
        /// Both registry methods are empty; only AAA carries data.
        /// </summary>
        public class TestCC : ITest
        {
            public string AAA;
            public override void LoadReg()
            {
                
            }
            public override void SaveReg()
            {
            }

        }

        public class SerB
        {
            public string Name;
            public string A;
            public string X;
            public int C;
            public CLS CL;

            public class CLS
            {
                public string A;
                public string X;
            }
        }

        [NonPersistent]
        public class TestCBase : XPLiteObject
        {
            [Key] [Persistent] public string Name;
            public byte[] Data;

            public TestCBase(Session s) : base(s) { }
        }

        public class TestC1X : TestCBase
        {
            public TestC1X(Session s) : base(s) { }
        }
        public class TestC2X : TestCBase
        {
            public TestC2X(Session s) : base(s) { }
        }

        /// <summary>
        /// Both explicit conversions ignore their input: casting to float always yields 1.0f, and
        /// casting from float always yields a new, empty XXX.
        /// </summary>
        public class XXX
        {
            public static explicit operator float(XXX value)
            {
                return 1.0f;
            }
            public static explicit operator XXX(float value)
            {
                return new XXX();
            }
        }

        /// <summary>
        /// In EventXXXPlugin, Do raises AfterEvent and DoInEvent shows an information message box.
        /// </summary>
        public interface IEventPlugin
        {
            void Do();
            void DoInEvent();
            event EventHandler<EventArgs> AfterEvent;
        }
        public class EventXXXPlugin : IEventPlugin
        {
            /// <summary>
            /// Raises AfterEvent ten times in a row, synchronously, so each subscriber runs ten
            /// times before Do returns.
            /// </summary>
            public void Do()
            {
                for (int i = 0; i < 10; ++i) OnAfterEvent();
            }
            public void DoInEvent()
            {
                AdvancedMessageBox.Show("Do In Event", Resources.GlobalTR.Information, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
            public event EventHandler<EventArgs> AfterEvent;
            /// <summary>
            /// With no subscribers, the null check makes this call do nothing.
            /// </summary>
            protected virtual void OnAfterEvent()
            {
                if (AfterEvent != null) AfterEvent(this, new EventArgs());
            }
        }


    }
}
