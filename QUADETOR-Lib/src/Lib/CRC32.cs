using System.IO;

namespace QUADETOR.Lib
{
    /// <summary>
    /// CRC-32 (reflected polynomial 0xEDB88320, as in zip files) of byte arrays, strings and files.
    /// </summary>
    public static class CRC32
    {
        private static readonly uint[] table = CreateTable();

        private static uint[] CreateTable()
        {
            uint[] t = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int j = 0; j < 8; j++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                t[i] = c;
            }
            return t;
        }

        public static uint CalcCRC32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
                crc = table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFF;
        }

        /// <summary>
        /// CRC of the UTF-8 bytes of the text.
        /// </summary>
        public static uint CalcCRC32(string text)
        {
            return CalcCRC32(System.Text.Encoding.UTF8.GetBytes(text ?? ""));
        }

        public static uint CalcCRC32File(string fileName)
        {
            return CalcCRC32(File.ReadAllBytes(fileName));
        }
    }
}
