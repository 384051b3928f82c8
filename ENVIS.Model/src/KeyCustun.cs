/*
 * Declares plain value types used as composite keys, mostly combining a measurement name, an
 * archive byte and a timestamp. It also declares a struct holding a config, a time range, an
 * extreme value and two flags, and a byte-backed Reason code enum.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using System;
using System.Security.Cryptography;

namespace ENVIS.Model
{
    public struct VirtualArchKey
    {
        public SmpMeasNameDB measName;
        public Byte ArchID;
    }

    public struct KeyUniBase
    {
        public DateTime Time;
    }

    public struct DStateKey
    {
        public byte ArchID;
        public SmpMeasNameDB measName;
        public DateTime Time;
    }

    public struct UKey
    {
        public UTimes Times;
        public UDescription Description;
    }

    public struct UniArchiveKey
    {
        public SmpMeasNameDB measName;
        public byte ArchID;
        /// <summary>
        /// The datetime2 column type keeps more fractional-second precision and a wider date range
        /// than plain datetime.
        /// </summary>
        [DbType("datetime2")]
        public DateTime Time;
    }

    public struct BasicDBKey
    {
        public SmpMeasNameDB measName;
        public DateTime Time;
    }

    public struct PqEventDef
    {
        public SmpConfigsDB config;
        public DateTime startTime3P, EndTime3P;
        public float maxExtreme;
        public bool isFindFirst, over;
    }
    /// <summary>
    /// Backed by byte, so every code fits in one byte; notdefined takes the highest byte value.
    /// </summary>
    public enum Reason : byte
    {
        OK = 0,
        COM_ERR = 1,
        BAD_BA_NULL = 0xA,
        BAD_BA_DATA = 0xB,
        BAD_BA_EMPTY = 0xC,
        BAD_BA_Time = 0xD,
        BAD_BA_Time2 = 0xE,
        BAD_BA_Len = 0xF,
        BAD_BA_SUM = 0x10,
        ArchiveRecordMissing = 0x11,
        notdefined = 0xFF,
    }
}
