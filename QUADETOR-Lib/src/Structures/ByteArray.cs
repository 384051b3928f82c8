/*
 * Packs and unpacks binary message buffers. A ByteArray wraps one byte array and offers paired
 * writers (append_*) and readers (read_*) for integers, floats, doubles, booleans, strings and
 * millisecond timestamps in little-endian, big-endian (_BE) and, for floats, Modbus word order.
 * Most types have an overload taking an explicit index, which leaves the shared counter cursor
 * alone, and an overload without one, which works at counter and advances it by the value's size.
 * A message is therefore built or parsed by sizing the buffer and then calling the cursor
 * overloads in field order. Frames are sealed or checked with a byte sum or a CRC-16 in their
 * trailing bytes, and static helpers convert BCD, zero-terminated strings and raw float bits.
 */
using System;
using System.Buffers.Binary;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using QUADETOR.Communication;
using QUADETOR.Types;
using log4net;

namespace QUADETOR.Structures
{
    /// <summary>
    /// A mutable cursor over a byte array. The backing array changes size only through Resize and
    /// SetBytes, so writers never grow it. A write past the end throws: IndexOutOfRangeException
    /// from indexers and CheckBounds, ArgumentException from Array.Copy. Callers size the buffer,
    /// for example with ByteArray(int), before appending.
    /// </summary>
    [SuppressMessage("ReSharper", "BuiltInTypeReferenceStyleForMemberAccess")]
    public  class ByteArray
    {
        protected static readonly ILog Log = LogManager.GetLogger(typeof (ByteArray));
        protected byte[] _bytes;

        /// <summary>
        /// Read/write cursor shared by every overload without an index argument. Each such call
        /// starts at counter and moves it forward by the bytes it handles, while index overloads
        /// neither read nor move it. Only SetBytes rewinds it, so reusing an instance for a new
        /// message needs SetBytes or a manual reset.
        /// </summary>
        public int counter = 0;


        /// <summary>
        /// Concatenates both backing arrays into a fresh array. For example, 3 bytes + 2 bytes
        /// gives a 5-byte result with ba2's data starting at index 3. The result's counter starts
        /// at 0 whatever the operands' cursors are.
        /// </summary>
        public static ByteArray operator +(ByteArray ba1, ByteArray ba2)
        {
            byte[] ba1_bytes = ba1.bytes;
            byte[] ba2_bytes = ba2.bytes;
            var newBytes = new byte[ba1_bytes.Length + ba2_bytes.Length];
            Array.Copy(ba1_bytes, 0, newBytes, 0, ba1_bytes.Length);
            Array.Copy(ba2_bytes, 0, newBytes, ba1_bytes.Length, ba2_bytes.Length);
            return new ByteArray(newBytes);
        }

        /// <summary>
        /// Reinterprets the float's bit pattern as a uint without numeric conversion, so 1.0f
        /// becomes 0x3F800000 rather than 1. IntToFloat is the exact inverse.
        /// </summary>
        public static unsafe uint FloatToInt(float f)
        {
            return *(uint*)&f;
        }

        public static unsafe float IntToFloat(uint i)
        {
            return *(float*)&i;
        }

        /// <summary>
        /// Returns the backing array itself, not a copy, so a caller's writes change this instance.
        /// TobyteArray gives an independent copy.
        /// </summary>
        public byte[] bytes => _bytes;

        /// <summary>
        /// Replaces the backing array by reference and rewinds the cursor, so the following read_*
        /// and append_* calls start at index 0.
        /// </summary>
        public void SetBytes(byte[] bytes)
        {
            _bytes = bytes;
            counter = 0;
        }

        /// <summary>
        /// Leaves the backing array null. SetBytes must be called before any read or append, and
        /// checkNullAndLength rejects the instance until then.
        /// </summary>
        public ByteArray()
        {
        }

        /// <summary>
        /// Wraps the caller's array without copying, so both sides see each other's writes. The
        /// cursor starts at 0.
        /// </summary>
        public ByteArray(byte[] bytes)
        {
            _bytes = bytes;
        }

        /// <summary>
        /// Copies the half-open range [start, stop) into a new array. For example, start 2 and stop
        /// 5 yield the 3 bytes at indexes 2, 3 and 4.
        /// </summary>
        public ByteArray(byte[] bytes, int start, int stop)
        {
            var length = stop - start;
            _bytes = new byte[length];
            Array.Copy(bytes, start, _bytes, 0, length);
        }


        /// <summary>
        /// Allocates a zero-filled buffer of the given length, ready for cursor appends from index
        /// 0.
        /// </summary>
        [SuppressMessage("ReSharper", "BuiltInTypeReferenceStyle")]
        public ByteArray(int length)
        {
            _bytes = new byte[length];
        }


        /// <summary>
        /// Throws InvalidStructureException when the structure or its array is null, or when a
        /// length list is given and the array length matches none of its entries. An empty or null
        /// list skips the length check. A single int argument binds to the non-params overload
        /// below, because C# prefers the normal form. Example: allowed lengths (6, 8) accept an
        /// 8-byte array and reject a 7-byte one.
        /// </summary>
        public static void checkNullAndLength(ByteArray structure, string structureName, params int[] length)
        {
            if (structure == null || structure.bytes == null)
            {
                throw new InvalidStructureException(structureName, structure);
            }
            if (length != null && length.Length > 0)
            {
                var correctLength = false;
                for (var i = 0; i < length.Length; i++)
                {
                    if (structure.bytes.Length == length[i])
                    {
                        correctLength = true;
                        break;
                    }
                }
                if (!correctLength)
                {
                    throw new InvalidStructureException(structureName, structure);
                }
            }
        }

        /// <summary>
        /// Exact-length variant: a null structure, a null array or any length other than length
        /// throws InvalidStructureException.
        /// </summary>
        public static void checkNullAndLength(ByteArray structure, string structureName, int length)
        {
            if (structure == null || structure.bytes == null || structure.bytes.Length != length)
            {
                throw new InvalidStructureException(structureName, structure);
            }
        }

        /// <summary>
        /// Computes a CRC-16 over the half-open range [start, stop) with the reflected polynomial
        /// 0xA001 and initial value 0xFFFF, the Modbus CRC. Each byte is XORed into the low end of
        /// the register. Eight right shifts follow, and each one XORs in the polynomial when the
        /// bit shifted out was 1. An empty range (start == stop) returns 0xFFFF unchanged.
        /// </summary>
        public ushort calcCrc(int start, int stop)
        {
            var length = stop - start;
            ulong crc_reg = 0xffff;
            ulong polynom = 0xA001;
            for (var i = 0; i < length; i++)
            {
                crc_reg = crc_reg ^ (uint)_bytes[start + i];
                for (var j = 0; j < 8; j++)
                {
                    // Takes the register's lowest bit before the shift discards it, because that
                    // bit decides whether the polynomial is applied.
                    var full = crc_reg % 2;
                    crc_reg = crc_reg >> 1;
                    if (full == 1)
                    {
                        crc_reg = crc_reg ^ polynom;
                    }
                }
            }
            return (ushort)crc_reg;
        }


        /// <summary>
        /// Stores the sum of [start, stop) at index stop + 1 and leaves index stop untouched.
        /// </summary>
        public void genSum(int start, int stop)
        {
            _bytes[stop + 1] = calcSum(start, stop);
        }

        /// <summary>
        /// Seals a frame whose last byte is the checksum: sums every byte before it and writes the
        /// result there, the layout that checkSum() verifies.
        /// </summary>
        public void genSum()
        {
            _bytes[_bytes.Length - 1] = calcSum(0, bytes.Length - 1);
        }

        /// <summary>
        /// Computes the CRC over all but the last two bytes and stores it high byte first in those
        /// two bytes, the order in which checkCrc reads it back with read_u16_BE.
        /// </summary>
        public void genCrc()
        {
            append_u16_BE(_bytes.Length - 2, calcCrc(0, _bytes.Length - 2));
        }

        /// <summary>
        /// Covers the same CRC range as genCrc but stores the result low byte first through
        /// append_u16, the reverse of genCrc's byte order.
        /// </summary>
        public void genCrc_BE()
        {
            append_u16(_bytes.Length - 2, calcCrc(0, _bytes.Length - 2));
        }

        /// <summary>
        /// Byte sum modulo 256 of `stop - start` bytes. The loop indexes from start, so the window
        /// is the half-open range [start, stop). Example:
        /// start 2, stop 5 sums _bytes[2..4].
        /// </summary>
        public byte calcSum(int start, int stop)
        {
            var length = stop - start;
            byte sum = 0;
            for (var i = 0; i < length; i++)
            {
                sum += _bytes[start + i];
            }
            return sum;
        }

        /// <summary>
        /// Recomputes the CRC of [start, stop) and compares it with the two bytes at stop, read
        /// high byte first. Example: for an 8-byte frame, checkCrc() covers bytes 0..5 and reads
        /// the stored value from bytes 6 and 7.
        /// </summary>
        public bool checkCrc(int start, int stop)
        {
            return (calcCrc(start, stop) == read_u16_BE(stop));
        }

        public bool checkCrc()
        {
            return checkCrc(0, _bytes.Length - 2);
        }

        /// <summary>
        /// Compares the byte sum of [start, stop) with the single byte stored at index stop.
        /// checkSum() applies this to the whole buffer, with the last byte as the stored sum.
        /// </summary>
        public bool checkSum(int start, int stop)
        {
            return (calcSum(start, stop) == _bytes[stop]);
        }

        public bool checkSum()
        {
            return checkSum(0, _bytes.Length - 1);
        }


        /// <summary>
        /// Index overloads such as this one write at a caller-given position and leave counter
        /// untouched. The overloads without an index write at counter and advance it.
        /// </summary>
        public void append_u8(int where, byte what)
        {
            _bytes[where] = what;
        }

        public void append_u8(byte what)
        {
            _bytes[counter++] = what;
        }

        public void append_s8(int where, sbyte what)
        {
            _bytes[where] = (byte)what;
        }

        public void append_s8(sbyte what)
        {
            _bytes[counter++] = (byte)what;
        }

        /// <summary>
        /// Encodes true as 1 and false as 0. read_bool accepts any non-zero byte as true.
        /// </summary>
        public void append_bool(bool what)
        {
            _bytes[counter++] = (byte)(what == true ? 1 : 0);
        }

        /// <summary>
        /// Writes the value most significant byte first, so 0x0102030405060708 becomes bytes 01 02
        /// 03 04 05 06 07 08 at where..where+7.
        /// </summary>
        public void append_u64_BE(int where, ulong what)
        {
            _bytes[where] = (byte)((what & 0xFF00000000000000) >> 56);
            _bytes[where + 1] = (byte)((what & 0x00FF000000000000) >> 48);

            _bytes[where + 2] = (byte)((what & 0x0000FF0000000000) >> 40);
            _bytes[where + 3] = (byte)((what & 0x000000FF00000000) >> 32);

            _bytes[where + 4] = (byte)((what & 0x00000000FF000000) >> 24);
            _bytes[where + 5] = (byte)((what & 0x0000000000FF0000) >> 16);

            _bytes[where + 6] = (byte)((what & 0x000000000000FF00) >> 8);
            _bytes[where + 7] = (byte)(what & 0x00000000000000FF);
        }

        public void append_u64_BE(ulong what)
        {
            _bytes[counter] = (byte)((what & 0xFF00000000000000) >> 56);
            _bytes[counter + 1] = (byte)((what & 0x00FF000000000000) >> 48);
            _bytes[counter + 2] = (byte)((what & 0x0000FF0000000000) >> 40);
            _bytes[counter + 3] = (byte)((what & 0x000000FF00000000) >> 32);
            _bytes[counter + 4] = (byte)((what & 0x00000000FF000000) >> 24);
            _bytes[counter + 5] = (byte)((what & 0x0000000000FF0000) >> 16);
            _bytes[counter + 6] = (byte)((what & 0x000000000000FF00) >> 8);
            _bytes[counter + 7] = (byte)(what & 0x00000000000000FF);
            counter += 8;
        }

        /// <summary>
        /// The top-byte mask fits only a ulong, so the first line casts the signed value to ulong.
        /// Masking before each shift keeps a single byte, so sign extension cannot leak in, and -1
        /// writes eight 0xFF bytes.
        /// </summary>
        public void append_s64_BE(long what)
        {
            _bytes[counter++] = (byte)(((ulong)what & 0xFF00000000000000) >> 56);
            _bytes[counter++] = (byte)((what & 0x00FF000000000000) >> 48);
            _bytes[counter++] = (byte)((what & 0x0000FF0000000000) >> 40);
            _bytes[counter++] = (byte)((what & 0x000000FF00000000) >> 32);
            _bytes[counter++] = (byte)((what & 0x00000000FF000000) >> 24);
            _bytes[counter++] = (byte)((what & 0x0000000000FF0000) >> 16);
            _bytes[counter++] = (byte)((what & 0x000000000000FF00) >> 8);
            _bytes[counter++] = (byte)(what & 0x00000000000000FF);
        }

        /// <summary>
        /// The index overload does not move the cursor, so this overload advances it by 8 itself.
        /// The value written is the big-endian count produced by QUADETORTime.timeToMiliseconds.
        /// </summary>
        public void append_DateTime_BE(DateTime what)
        {
            append_u64_BE(counter, QUADETORTime.timeToMiliseconds(what));
            counter += 8;
        }
        public void append_DateTime_BE(int where, DateTime what)
        {
            append_u64_BE(where, QUADETORTime.timeToMiliseconds(what));
        }

        /// <summary>
        /// Little-endian counterpart, read back by read_DateTime(). append_u64 already advances the
        /// cursor, so no extra step is needed here.
        /// </summary>
        public void append_DateTime(DateTime what)
        {
            append_u64(QUADETORTime.timeToMiliseconds(what));
        }


        /// <summary>
        /// Writes the least significant byte first, so 0x0102030405060708 becomes 08 07 06 05 04 03
        /// 02 01.
        /// </summary>
        public void append_u64(int where, ulong what)
        {
            _bytes[where] = (byte)((what & 0x00000000000000FF));

            _bytes[where + 1] = (byte)((what & 0x000000000000FF00) >> 8);
            _bytes[where + 2] = (byte)((what & 0x0000000000FF0000) >> 16);

            _bytes[where + 3] = (byte)((what & 0x00000000FF000000) >> 24);
            _bytes[where + 4] = (byte)((what & 0x000000FF00000000) >> 32);

            _bytes[where + 5] = (byte)((what & 0x0000FF0000000000) >> 40);
            _bytes[where + 6] = (byte)((what & 0x00FF000000000000) >> 48);

            _bytes[where + 7] = (byte)((what & 0xFF00000000000000) >> 56);
        }



        public void append_u64(ulong what)
        {
            _bytes[counter] = (byte)((what & 0x00000000000000FF));

            _bytes[counter + 1] = (byte)((what & 0x000000000000FF00) >> 8);
            _bytes[counter + 2] = (byte)((what & 0x0000000000FF0000) >> 16);

            _bytes[counter + 3] = (byte)((what & 0x00000000FF000000) >> 24);
            _bytes[counter + 4] = (byte)((what & 0x000000FF00000000) >> 32);

            _bytes[counter + 5] = (byte)((what & 0x0000FF0000000000) >> 40);
            _bytes[counter + 6] = (byte)((what & 0x00FF000000000000) >> 48);
            _bytes[counter + 7] = (byte)((what & 0xFF00000000000000) >> 56);
            counter += 8;
        }

        /// <summary>
        /// Casts to ulong first so the 0xFF00000000000000 mask applies. The two's-complement bits
        /// are stored unchanged, so -2 writes FE FF FF FF FF FF FF FF.
        /// </summary>
        public void append_s64(long what)
        {
            var whatUint64 = (ulong)what;
            _bytes[counter++] = (byte)((whatUint64 & 0x00000000000000FF));

            _bytes[counter++] = (byte)((whatUint64 & 0x000000000000FF00) >> 8);
            _bytes[counter++] = (byte)((whatUint64 & 0x0000000000FF0000) >> 16);

            _bytes[counter++] = (byte)((whatUint64 & 0x00000000FF000000) >> 24);
            _bytes[counter++] = (byte)((whatUint64 & 0x000000FF00000000) >> 32);

            _bytes[counter++] = (byte)((whatUint64 & 0x0000FF0000000000) >> 40);
            _bytes[counter++] = (byte)((whatUint64 & 0x00FF000000000000) >> 48);
            _bytes[counter++] = (byte)((whatUint64 & 0xFF00000000000000) >> 56);
        }

        /// <summary>
        /// Big-endian 32-bit write: 0x12345678 becomes 12 34 56 78.
        /// </summary>
        public void append_u32_BE(int where, uint what)
        {
            _bytes[where] = (byte)((what & 0xFF000000) >> 24);

            _bytes[where + 1] = (byte)((what & 0x00FF0000) >> 16);
            _bytes[where + 2] = (byte)((what & 0x0000FF00) >> 8);
            _bytes[where + 3] = (byte)(what & 0x000000FF);
        }

        public void append_u32_BE(uint what)
        {
            _bytes[counter] = (byte)((what & 0xFF000000) >> 24);

            _bytes[counter + 1] = (byte)((what & 0x00FF0000) >> 16);
            _bytes[counter + 2] = (byte)((what & 0x0000FF00) >> 8);
            _bytes[counter + 3] = (byte)(what & 0x000000FF);
            counter += 4;
        }

        /// <summary>
        /// The uint cast on the first byte's operand keeps that expression in uint with the uint
        /// mask. Negative values are written as their two's-complement bytes, so -1 gives FF FF FF
        /// FF.
        /// </summary>
        public void append_s32_BE(int what)
        {
            _bytes[counter] = (byte)(((uint)what & 0xFF000000) >> 24);

            _bytes[counter + 1] = (byte)((what & 0x00FF0000) >> 16);
            _bytes[counter + 2] = (byte)((what & 0x0000FF00) >> 8);
            _bytes[counter + 3] = (byte)(what & 0x000000FF);
            counter += 4;
        }

        /// <summary>
        /// Little-endian 32-bit write: 0x12345678 becomes 78 56 34 12.
        /// </summary>
        public void append_u32(int where, uint what)
        {
            _bytes[where] = (byte)(what & 0x000000FF);
            _bytes[where + 1] = (byte)((what & 0x0000FF00) >> 8);

            _bytes[where + 2] = (byte)((what & 0x00FF0000) >> 16);
            _bytes[where + 3] = (byte)((what & 0xFF000000) >> 24);
        }

        public void append_u32(uint what)
        {
            _bytes[counter] = (byte)(what & 0x000000FF);
            _bytes[counter + 1] = (byte)((what & 0x0000FF00) >> 8);

            _bytes[counter + 2] = (byte)((what & 0x00FF0000) >> 16);
            _bytes[counter + 3] = (byte)((what & 0xFF000000) >> 24);
            counter += 4;
        }

        public void append_s32(int what)
        {
            _bytes[counter++] = (byte)(what & 0x000000FF);
            _bytes[counter++] = (byte)((what & 0x0000FF00) >> 8);
            _bytes[counter++] = (byte)((what & 0x00FF0000) >> 16);
            _bytes[counter++] = (byte)((what & 0xFF000000) >> 24);
        }

        public void append_u16_BE(int where, ushort what)
        {
            _bytes[where] = (byte)((what & 0xFF00) >> 8);
            _bytes[where + 1] = (byte)(what & 0xFF);
        }

        public void append_u16_BE(ushort what)
        {
            _bytes[counter] = (byte)((what & 0xFF00) >> 8);
            _bytes[counter + 1] = (byte)(what & 0xFF);
            counter += 2;
        }

        /// <summary>
        /// Stores the short's two's-complement bits high byte first, so -2 is written as FF FE, the
        /// same bytes append_s16_BE writes.
        /// </summary>
        public void append_u16_BE(short what)
        {
            var what_u16 = (ushort)what;
            _bytes[counter] = (byte)((what_u16 & 0xFF00) >> 8);
            _bytes[counter + 1] = (byte)(what_u16 & 0xFF);
            counter += 2;
        }

        public void append_s16_BE(short what)
        {
            _bytes[counter] = (byte)((what & 0xFF00) >> 8);
            _bytes[counter + 1] = (byte)(what & 0xFF);
            counter += 2;
        }


        /// <summary>
        /// Little-endian 16-bit write. The two assignments are independent, so their order does not
        /// matter.
        /// </summary>
        public void append_u16(int where, ushort what)
        {
            _bytes[where + 1] = (byte)((what & 0xFF00) >> 8);
            _bytes[where] = (byte)(what & 0xFF);
        }

        public void append_u16(ushort what)
        {
            _bytes[counter + 1] = (byte)((what & 0xFF00) >> 8);
            _bytes[counter] = (byte)(what & 0xFF);
            counter += 2;
        }

        /// <summary>
        /// Writes the low byte first and advances the cursor one byte per assignment, so -2 is
        /// written as FE FF.
        /// </summary>
        public void append_s16(short what)
        {
            var what_u16 = (ushort)what;
            _bytes[counter++] = (byte)(what_u16 & 0xFF);
            _bytes[counter++] = (byte)((what_u16 & 0xFF00) >> 8);
        }


        public DateTime read_DateTime(int where)
        {
            // The value is passed as milliseconds despite the variable name. The conversion is
            // done by QUADETORTime, and the unit must match the append_DateTime writers.
            ulong seconds = read_u64(where);
            return QUADETORTime.milisecondsToTime(seconds);
        }

        /// <summary>
        /// Reads a little-endian millisecond count at the cursor and advances 8 bytes, the
        /// counterpart of append_DateTime(DateTime).
        /// </summary>
        public DateTime read_DateTime()
        {
            ulong seconds = read_u64();
            return QUADETORTime.milisecondsToTime(seconds);
        }

        /// <summary>
        /// Assembles two 32-bit halves in long arithmetic, so a top byte of 0x80 or more does not
        /// turn negative. The first half is shifted into the upper 32 bits and ORed with the masked
        /// lower half, so bytes 00 00 00 01 00 00 00 02 give 0x0000000100000002.
        /// </summary>
        public ulong read_u64_BE(int where)
        {
            return (((ulong)((long)_bytes[where] << 24 | (long)_bytes[(where) + 1] << 16 | (long)_bytes[(where) + 2] << 8 | _bytes[(where) + 3]) << 32) |
               ((uint)((long)_bytes[(where) + 4] << 24 | (long)_bytes[(where) + 5] << 16 | (long)_bytes[(where) + 6] << 8 | _bytes[(where) + 7]) & 0xFFFFFFFF));
        }


        public ulong read_u64_BE()
        {
            ulong ret = ((ulong)((long)_bytes[counter] << 24 | (long)_bytes[counter + 1] << 16 | (long)_bytes[counter + 2] << 8 | _bytes[counter + 3]) << 32) |
               (uint)((long)_bytes[(counter) + 4] << 24 | (long)_bytes[(counter) + 5] << 16 | (long)_bytes[(counter) + 6] << 8 | _bytes[(counter) + 7]);
            counter += 8;
            return ret;
        }

        /// <summary>
        /// Each half is cast to uint before widening, so the lower half cannot sign-extend over the
        /// upper one. The upper half's top bit becomes the sign, so eight 0xFF bytes read as -1.
        /// </summary>
        public long read_s64_BE()
        {
            long ret = ((long)(uint)(_bytes[counter] << 24 | _bytes[counter + 1] << 16 | _bytes[counter + 2] << 8 | _bytes[counter + 3]) << 32) |
                (uint)(_bytes[(counter) + 4] << 24 | _bytes[(counter) + 5] << 16 | _bytes[(counter) + 6] << 8 | _bytes[(counter) + 7]);
            counter += 8;
            return ret;
        }


        /// <summary>
        /// Pairs with append_DateTime_BE: reads a big-endian millisecond count and converts it
        /// through QUADETORTime.
        /// </summary>
        public DateTime read_DateTime_BE(int where)
        {
            ulong seconds = read_u64_BE(where);
            return QUADETORTime.milisecondsToTime(seconds);
        }

        public DateTime read_DateTime_BE()
        {
            ulong seconds = read_u64_BE();
            return QUADETORTime.milisecondsToTime(seconds);
        }

        /// <summary>
        /// Little-endian 64-bit read. Each byte is widened to ulong before shifting, because an int
        /// shift count is taken modulo 32 and shifts of 32 or more would lose the bits.
        /// </summary>
        public ulong read_u64(int where)
        {
            return ((ulong)_bytes[where + 7] << 56 | (ulong)_bytes[where + 6] << 48 | (ulong)_bytes[where + 5] << 40 | (ulong)_bytes[where + 4] << 32 |
                (ulong)_bytes[where + 3] << 24 | (ulong)_bytes[where + 2] << 16 | (ulong)_bytes[where + 1] << 8 | _bytes[where]);
        }

        public ulong read_u64()
        {
            ulong ret = ((ulong)_bytes[counter + 7] << 56 | (ulong)_bytes[counter + 6] << 48 | (ulong)_bytes[counter + 5] << 40 | (ulong)_bytes[counter + 4] << 32 |
               (ulong)_bytes[counter + 3] << 24 | (ulong)_bytes[counter + 2] << 16 | (ulong)_bytes[counter + 1] << 8 | _bytes[counter]);
            counter += 8;
            return ret;
        }

        /// <summary>
        /// Builds the high and low 32-bit halves separately and casts each to uint, so a set top
        /// bit in the low half cannot sign-extend into the high half.
        /// </summary>
        public long read_s64()
        {
            long ret = ((long)(uint)(_bytes[counter + 7] << 24 | _bytes[counter + 6] << 16 | _bytes[counter + 5] << 8 | _bytes[counter + 4]) << 32) |
                (uint)(_bytes[counter + 3] << 24 | _bytes[counter + 2] << 16 | _bytes[counter + 1] << 8 | _bytes[counter]);

            counter += 8;
            return ret;
        }

        /// <summary>
        /// A byte shifted left by 24 is computed as int and can become negative. The cast to uint
        /// restores the unsigned value, so FF 00 00 01 reads as 0xFF000001.
        /// </summary>
        public uint read_u32_BE(int where)
        {
            return (uint)(_bytes[where + 0] << 24 | _bytes[where + 1] << 16 | _bytes[where + 2] << 8 | _bytes[where + 3]);
        }

        public uint read_u32_BE()
        {
            uint ret = (uint)(_bytes[counter + 0] << 24 | _bytes[counter + 1] << 16 | _bytes[counter + 2] << 8 | _bytes[counter + 3]);
            counter += 4;
            return ret;
        }

        /// <summary>
        /// Signed read in which the int expression itself carries the sign, so FF FF FF FE reads as
        /// -2.
        /// </summary>
        public int read_s32_BE()
        {
            int ret = (_bytes[counter + 0] << 24 | _bytes[counter + 1] << 16 | _bytes[counter + 2] << 8 | _bytes[counter + 3]);
            counter += 4;
            return ret;
        }

        public uint read_u32(int where)
        {
            return (uint)(_bytes[where + 3] << 24 | _bytes[where + 2] << 16 | _bytes[where + 1] << 8 | _bytes[where]);
        }

        public uint read_u32()
        {
            uint ret = (uint)(_bytes[counter + 3] << 24 | _bytes[counter + 2] << 16 | _bytes[counter + 1] << 8 | _bytes[counter]);
            counter += 4;
            return ret;
        }

        /// <summary>
        /// Little-endian signed read: FE FF FF FF reads as -2.
        /// </summary>
        public int read_s32()
        {
            int ret = (_bytes[counter + 3] << 24 | _bytes[counter + 2] << 16 | _bytes[counter + 1] << 8 | _bytes[counter]);
            counter += 4;
            return ret;
        }

        public ushort read_u16_BE(int where)
        {
            return ((ushort)(_bytes[where + 0] << 8 | _bytes[where + 1]));
        }

        public ushort read_u16_BE()
        {
            var ret = (ushort)(_bytes[counter + 0] << 8 | _bytes[counter + 1]);
            counter += 2;
            return ret;
        }

        /// <summary>
        /// The cast to short keeps only the low 16 bits, which turns FF FE into -2.
        /// </summary>
        public short read_s16_BE()
        {
            short ret = (short)(_bytes[counter + 0] << 8 | _bytes[counter + 1]);
            counter += 2;
            return ret;
        }

        /// <summary>
        /// Little-endian read: bytes 34 12 give 0x1234.
        /// </summary>
        public ushort read_u16(int where)
        {
            return ((ushort)(_bytes[where + 1] << 8 | _bytes[where]));
        }

        public ushort read_u16()
        {
            var ret = (ushort)(_bytes[counter + 1] << 8 | _bytes[counter + 0]);
            counter += 2;
            return ret;
        }
        /// <summary>
        /// Little-endian signed read: FE FF gives -2.
        /// </summary>
        public short read_s16()
        {
            short ret = (short)(_bytes[counter + 1] << 8 | _bytes[counter + 0]);
            counter += 2;
            return ret;
        }

        /// <summary>
        /// A null array is ignored and leaves the cursor in place. Otherwise the whole array is
        /// copied at the cursor, which advances by its length.
        /// </summary>
        public void append_Bytes(byte[] what)
        {
            if (what == null)
            {
                return;
            }
            Array.Copy(what, 0, _bytes, counter, what.Length);
            counter += what.Length;
        }

        /// <summary>
        /// Copies only the first count bytes of value, so count may be smaller than value.Length.
        /// The cursor does not move.
        /// </summary>
        public void append_Bytes(int where, byte[] value, int count)
        {
            Array.Copy(value, 0, _bytes, where, count);
        }

        /// <summary>
        /// Writes through the index overload and then advances the cursor by count itself.
        /// </summary>
        public void append_Bytes(byte[] value, int count)
        {
            append_Bytes(counter, value, count);
            counter += count;
        }


        /// <summary>
        /// Writes the float's native byte layout into a scratch array and stores it reversed. On a
        /// little-endian host this gives the big-endian form, so 1.0f becomes 3F 80 00 00. Indexer
        /// writes are bounds-checked, so no CheckBounds call is needed here.
        /// </summary>
        public unsafe void append_float_BE(int start, float what)
        {
            var temp = new byte[4];
            fixed (byte* p = temp)
            {
                *(float*)p = what;
            }

            _bytes[start] = temp[3];
            _bytes[start + 1] = temp[2];
            _bytes[start + 2] = temp[1];
            _bytes[start + 3] = temp[0];
        }

        public unsafe void append_float_BE(float what)
        {
            var temp = new byte[4];
            fixed (byte* p = temp)
            {
                *(float*)p = what;
            }

            _bytes[counter] = temp[3];
            _bytes[counter + 1] = temp[2];
            _bytes[counter + 2] = temp[1];
            _bytes[counter + 3] = temp[0];
            counter += 4;
        }

        /// <summary>
        /// Writes through a pointer in native byte order. Pointer writes skip the array bounds
        /// check, so CheckBounds runs first and throws instead of writing past the buffer.
        /// </summary>
        public unsafe void append_float(int start, float what)
        {
            CheckBounds(_bytes, start, sizeof(float));
            fixed (byte* p = _bytes)
            {
                *(float*)(p + start) = what;
            }
        }
        public unsafe void append_float(float what)
        {
            CheckBounds(_bytes, counter, sizeof(float));
            fixed (byte* p = _bytes)
            {
                *(float*)(p + counter) = what;
            }
            counter += 4;
        }


        /// <summary>
        /// Rebuilds the 32-bit pattern high byte first in an int and reinterprets it as a float, so
        /// 3F 80 00 00 reads as 1.0f.
        /// </summary>
        public unsafe float read_float_BE(int where)
        {
            var data = _bytes[where + 0] << 24 | _bytes[where + 1] <<
                       16 | _bytes[where + 2] << 8 | _bytes[where + 3]; return *(float*)&data;
        }


        /// <summary>
        /// Modbus word order: two 16-bit registers, the high register first, each stored low byte
        /// first. Bytes 80 3F 00 00 assemble to 0x3F800000, which reads as 1.0f.
        /// </summary>
        public unsafe float read_float_modbus(int where)
        {
            var data = _bytes[where + 1] << 24 | _bytes[where + 0] <<
                       16 | _bytes[where + 3] << 8 | _bytes[where + 2]; return *(float*)&data;
        }

        public unsafe float read_float_BE()
        {
            var data = _bytes[counter + 0] << 24 | _bytes[counter + 1] <<
                       16 | _bytes[counter + 2] << 8 | _bytes[counter + 3];
            counter += 4;
            return *(float*)&data;
        }

        /// <summary>
        /// Reads count big-endian floats at the cursor and advances it by count * 4, so count 3
        /// moves it 12 bytes.
        /// </summary>
        public float[] read_floats_BE(int count)
        {
            float[] ret = read_floats_BE(counter, count);
            counter += count * 4;
            return ret;
        }

        /// <summary>
        /// Checks the whole range before reading any value, computing the length in long so count *
        /// 4 cannot overflow int. Example: where 10 and count 3 need a buffer of at least 22 bytes.
        /// </summary>
        public unsafe float[] read_floats_BE(int where, int count)
        {
            var ret = new float[count];
            CheckBounds(_bytes, where, (long)count * sizeof(float));
            fixed (byte* pSource = _bytes)
            {
                byte* p = pSource + where;
                for (var i = 0; i < count; i++)
                {
                    ret[i] = GetFloatBE(p);
                    p += 4;
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads four bytes at p as a native uint and reverses them unconditionally, which yields
        /// the big-endian value on a little-endian host. The caller must guarantee four readable
        /// bytes, because the pointer read has no bounds check.
        /// </summary>
        public static unsafe float GetFloatBE(byte* p)
        {
            var ret = BinaryPrimitives.ReverseEndianness(*(uint*)p);
            return *(float*)&ret;
        }

        /// <summary>
        /// Native-order 8-byte write through a pointer, guarded by CheckBounds for the same reason
        /// as append_float.
        /// </summary>
        public unsafe void append_double(double what)
        {
            CheckBounds(_bytes, counter, sizeof(double));
            fixed (byte* p = _bytes)
            {
                *(double*)(p + counter) = what;
            }
            counter += 8;
        }

        /// <summary>
        /// Reverses the double's native byte layout. On a little-endian host 1.0 becomes 3F F0 00
        /// 00 00 00 00 00.
        /// </summary>
        public unsafe void append_double_BE(double what)
        {
            var temp = new byte[8];
            fixed (byte* p = temp)
            {
                *(double*)p = what;
            }

            _bytes[counter] = temp[7];
            _bytes[counter + 1] = temp[6];
            _bytes[counter + 2] = temp[5];
            _bytes[counter + 3] = temp[4];
            _bytes[counter + 4] = temp[3];
            _bytes[counter + 5] = temp[2];
            _bytes[counter + 6] = temp[1];
            _bytes[counter + 7] = temp[0];
            counter += 8;
        }

        public unsafe void append_double_BE(int start, double what)
        {
            var temp = new byte[8];
            fixed (byte* p = temp)
            {
                *(double*)p = what;
            }

            _bytes[start] = temp[7];
            _bytes[start + 1] = temp[6];
            _bytes[start + 2] = temp[5];
            _bytes[start + 3] = temp[4];
            _bytes[start + 4] = temp[3];
            _bytes[start + 5] = temp[2];
            _bytes[start + 6] = temp[1];
            _bytes[start + 7] = temp[0];
        }

        /// <summary>
        /// The upper int half is widened to long and shifted by 32, which discards its
        /// sign-extension bits. The lower half is masked with 0xFFFFFFFF so its sign extension
        /// cannot overwrite the upper half. The resulting bits are then reinterpreted as a double.
        /// </summary>
        public unsafe double read_double()
        {
            long res = (long)(_bytes[counter + 7] << 24 | _bytes[counter + 6] << 16 | _bytes[counter + 5] << 8 | _bytes[counter + 4]) << 32;
            res |= (_bytes[counter + 3] << 24 | _bytes[counter + 2] << 16 | _bytes[counter + 1] << 8 | _bytes[counter + 0]) & 0xFFFFFFFF;
            counter += 8;
            return *(double*)&res;
        }

        /// <summary>
        /// Same assembly as read_double with the byte order reversed, so 3F F0 00 00 00 00 00 00
        /// reads as 1.0.
        /// </summary>
        public unsafe double read_double_BE()
        {
            long res = (long)(_bytes[counter + 0] << 24 | _bytes[counter + 1] << 16 | _bytes[counter + 2] << 8 | _bytes[counter + 3]) << 32;
            res |= (_bytes[counter + 4] << 24 | _bytes[counter + 5] << 16 | _bytes[counter + 6] << 8 | _bytes[counter + 7]) & 0xFFFFFFFF;
            counter += 8;
            return *(double*)&res;
        }

        public unsafe float read_float_modbus()
        {
            var data = _bytes[counter + 1] << 24 | _bytes[counter + 0] <<
                       16 | _bytes[counter + 3] << 8 | _bytes[counter + 2];
            counter += 4;
            return *(float*)&data;
        }

        /// <summary>
        /// Little-endian float read: 00 00 80 3F reads as 1.0f.
        /// </summary>
        public unsafe float read_float(int where)
        {
            var data = _bytes[where + 3] << 24 | _bytes[where + 2] <<
                       16 | _bytes[where + 1] << 8 | _bytes[where + 0]; return *(float*)&data;
        }

        public unsafe float read_float()
        {
            var data = _bytes[counter + 3] << 24 | _bytes[counter + 2] <<
                       16 | _bytes[counter + 1] << 8 | _bytes[counter + 0]; counter += 4;
            return *(float*)&data;
        }

        /// <summary>
        /// Copies the half-open range [start, stop) into a new, independent instance whose cursor
        /// is 0. This instance's cursor does not move.
        /// </summary>
        public ByteArray read_ByteArray(int start, int stop)
        {
            var length = stop - start;
            var newBytes = new byte[length];
            Array.Copy(_bytes, start, newBytes, 0, length);
            return new ByteArray(newBytes);
        }

        /// <summary>
        /// Copies the next length bytes into a new instance and advances the cursor by length.
        /// read_Bytes does the same but returns the raw array.
        /// </summary>
        public ByteArray read_ByteArray(int length)
        {
            var newBytes = new byte[length];
            Array.Copy(_bytes, counter, newBytes, 0, length);
            counter += length;
            return new ByteArray(newBytes);
        }

        public byte[] read_Bytes(int length)
        {
            var newBytes = new byte[length];
            Array.Copy(_bytes, counter, newBytes, 0, length);
            counter += length;
            return newBytes;
        }

        /// <summary>
        /// A null array is ignored. Otherwise the whole array is copied at start, and the cursor
        /// does not move.
        /// </summary>
        public void append_ByteArray(int start, byte[] what)
        {
            if (what != null)
            {
                Array.Copy(what, 0, _bytes, start, what.Length);
            }
        }

        public void append_ByteArray(byte[] what)
        {
            if (what == null)
            {
                return;
            }
            Array.Copy(what, 0, _bytes, counter, what.Length);
            counter += what.Length;
        }

        /// <summary>
        /// Keeps each sbyte's bits, so -1 is stored as 0xFF. The cursor advances by the array
        /// length.
        /// </summary>
        public void append_SbyteArray(sbyte[] what)
        {
            var newBytes = new byte[what.Length];
            for (var i = 0; i < what.Length; i++)
            {
                newBytes[i] = (byte)what[i];
            }
            append_ByteArray(counter, newBytes);
            counter += what.Length;
        }

        /// <summary>
        /// Appends the other instance's entire backing array, whatever its cursor position.
        /// </summary>
        public void append_ByteArray(ByteArray whatBA)
        {
            var what = whatBA.bytes;
            append_ByteArray(counter, what);
            counter += what.Length;
        }

        /// <summary>
        /// Writes each byte as two uppercase hex digits preceded by a space, so {0x0A, 0xFF} gives
        /// " 0A FF" with a leading space. An empty buffer gives "".
        /// </summary>
        public string toHexString()
        {
            var sb = new StringBuilder();
            for (var i = 0; i < _bytes.Length; i++)
            {
                sb.Append(" " + _bytes[i].ToString("X2"));
            }
            return sb.ToString();
        }

        public byte read_u8(int where)
        {
            return _bytes[where];

        }

        public byte read_u8()
        {
            var retval = _bytes[counter];
            counter++;
            return retval;
        }

        public sbyte read_s8()
        {
            var retval = (sbyte)_bytes[counter];
            counter++;
            return retval;
        }


        public sbyte read_s8(int where)
        {
            return (sbyte)_bytes[where];

        }
        /// <summary>
        /// Any non-zero byte reads as true.
        /// </summary>
        public bool read_bool()
        {
            var retval = _bytes[counter];
            counter++;
            return (retval != 0);
        }


        /// <summary>
        /// Drops a 4-byte header and a 2-byte trailer, so a 10-byte message yields the 4 bytes at
        /// indexes 4..7.
        /// </summary>
        public byte[] getMessageBodyQUADETORLong()
        {
            var ret = new byte[_bytes.Length - 6];

            for (var i = 4; i < (_bytes.Length - 2); i++)
            {
                ret[i - 4] = _bytes[i];
            }
            return ret;
        }

        /// <summary>
        /// Drops a 3-byte header and a 1-byte trailer, so a 10-byte message yields the 6 bytes at
        /// indexes 3..8.
        /// </summary>
        public byte[] getMessageBodyQUADETORShort()
        {
            var ret = new byte[_bytes.Length - 4];

            for (var i = 3; i < (_bytes.Length - 1); i++)
            {
                ret[i - 3] = _bytes[i];
            }
            return ret;
        }

        /// <summary>
        /// Produces one byte per char plus a terminating zero, so "AB" gives 41 42 00.
        /// Convert.ToByte throws OverflowException for any char above 255.
        /// </summary>
        public static byte[] stringToBytes(string word)
        {
            var ret = new byte[word.Length + 1];
            for (var i = 0; i < word.Length; i++)
            {
                ret[i] = Convert.ToByte(word[i]);
            }
            ret[word.Length] = 0;
            return ret;
        }

        /// <summary>
        /// Stops at the first zero byte. Returns null rather than an empty string when the array is
        /// empty or begins with zero, because no character is ever appended to the initial null.
        /// </summary>
        public static string bytesToString(byte[] bytes)
        {
            string ret = null;
            for (var i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] == 0)
                {
                    break;
                }
                ret += Convert.ToChar(bytes[i]).ToString();
            }
            return ret;
        }

        /// <summary>
        /// Reads a packed BCD byte as two decimal digits, so 0x25 (37) gives 2 * 10 + 5 = 25.
        /// </summary>
        public static int BCDToDec(int cislo)
        {
            return cislo / 16 * 10 + cislo % 16;
        }

        /// <summary>
        /// Inverse of BCDToDec for 0..99, so 25 gives 2 * 16 + 5 = 0x25.
        /// </summary>
        public static byte decToBCD(int cislo)
        {
            return (byte)(cislo / 10 * 16 + cislo % 10);
        }

        /// <summary>
        /// Reinterprets each byte's bits, so 0xFF becomes -1.
        /// </summary>
        public sbyte[] ToSbyteArray()
        {
            var ret = new sbyte[_bytes.Length];
            for (var i = 0; i < _bytes.Length; i++)
            {
                ret[i] = (sbyte)_bytes[i];
            }
            return ret;
        }

        public byte[] TobyteArray()
        {
            var ret = new byte[_bytes.Length];
            for (var i = 0; i < _bytes.Length; i++)
            {
                ret[i] = _bytes[i];
            }
            return ret;
        }

        /// <summary>
        /// Array.Resize allocates a new array, copies the bytes that fit and zero-fills any growth.
        /// Arrays handed out earlier through bytes, or passed to a constructor, no longer alias
        /// this instance. counter is not adjusted, so it can end up past the new end.
        /// </summary>
        public void Resize(int nsize)
        {
            Array.Resize(ref _bytes, nsize);
        }

        /// <summary>
        /// Reads len big-endian floats one at a time. Unlike read_floats_BE there is no upfront
        /// range check, so a short buffer throws after the cursor has already moved over the values
        /// read so far.
        /// </summary>
        public float[] read_floatArray_BE(int len)
        {
            var arrayCntA = new float[len];
            for (var i = 0; i < len; i++)
            {
                arrayCntA[i] = read_float_BE();
            }
            return arrayCntA;
        }

        public float[] read_floatArray(int len)
        {
            var arrayCntA = new float[len];
            for (var i = 0; i < len; i++)
            {
                arrayCntA[i] = read_float();
            }
            return arrayCntA;
        }

        /// <summary>
        /// Reads len consecutive big-endian uints at the cursor, advancing 4 bytes for each.
        /// </summary>
        public uint[] read_u32Array_BE(int len)
        {
            var ret = new uint[len];
            for (var i = 0; i < len; i++)
            {
                ret[i] = read_u32_BE();
            }
            return ret;
        }

        public uint[] read_u32Array(int len)
        {
            var ret = new uint[len];
            for (var i = 0; i < len; i++)
            {
                ret[i] = read_u32();
            }
            return ret;
        }

        /// <summary>
        /// Consumes exactly len bytes from the cursor, whatever the length of the string inside
        /// them, and passes them to QUADETORConvert.BytesToString.
        /// </summary>
        public string read_String(int len)
        {
            return QUADETORConvert.BytesToString(read_Bytes(len));
        }

        /// <summary>
        /// Always writes exactly len bytes; the padding is whatever QUADETORConvert.StringToBytes
        /// leaves in the zeroed buffer.
        /// </summary>
        public void append_String(string str, int len)
        {
            var buf = new byte[len];
            QUADETORConvert.StringToBytes(str, buf);
            append_Bytes(buf);
        }

        /// <summary>
        /// Static twin of read_float_BE for a plain array. The _bytes parameter is the passed
        /// array, not the instance field.
        /// </summary>
        public static unsafe float read_float_BE(byte[] _bytes, int where)
        {
            var data = _bytes[where + 0] << 24 | _bytes[where + 1] <<
                       16 | _bytes[where + 2] << 8 | _bytes[where + 3]; return *(float*)&data;
        }

        public static unsafe float read_float(byte[] _bytes, int where)
        {
            var data = _bytes[where + 3] << 24 | _bytes[where + 2] <<
                       16 | _bytes[where + 1] << 8 | _bytes[where + 0]; return *(float*)&data;
        }

        /// <summary>
        /// Static twin of the instance append_float_BE, writing the reversed native layout into the
        /// passed array at start.
        /// </summary>
        public static unsafe void append_float_BE(byte[] _bytes, int start, float what)
        {
            var temp = new byte[4];
            fixed (byte* p = temp)
            {
                *(float*)p = what;
            }

            _bytes[start + 0] = temp[3];
            _bytes[start + 1] = temp[2];
            _bytes[start + 2] = temp[1];
            _bytes[start + 3] = temp[0];
        }

        /// <summary>
        /// Pointer write in native byte order, guarded by CheckBounds as in the instance overload.
        /// </summary>
        public static unsafe void append_float(byte[] _bytes, int start, float what)
        {
            CheckBounds(_bytes, start, sizeof(float));
            fixed (byte* p = _bytes)
            {
                *(float*)(p + start) = what;
            }
        }

        /// <summary>
        /// Compares offset with buffer.Length - length instead of offset + length, so the test
        /// cannot overflow. It throws IndexOutOfRangeException, as an array indexer would, before
        /// any unchecked pointer access. Example: a 10-byte buffer accepts a 4-byte write at offset
        /// 6 but not at 7.
        /// </summary>
        private static void CheckBounds(byte[] buffer, int offset, long length)
        {
            if (offset < 0 || length < 0 || offset > buffer.Length - length)
            {
                throw new IndexOutOfRangeException();
            }
        }
    }
}
