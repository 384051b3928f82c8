// Stand-in for the cabinet-file reader the firmware upgrade uses (CabInfo/CabFileInfo): reads single cabinets (.cab) with uncompressed and MSZIP folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip.Compression;

namespace cab
{
    public class CabInfo
    {
        const ushort FlagPrevCabinet = 0x0001, FlagNextCabinet = 0x0002, FlagReservePresent = 0x0004;
        const ushort CompressNone = 0, CompressMsZip = 1;
        const ushort AttribNameIsUtf = 0x80;

        public string FullName { get; }

        public CabInfo(string path)
        {
            FullName = path;
        }

        /// <summary>
        /// Reads the cabinet's file list; each file's data is unpacked from its folder when it is opened.
        /// </summary>
        public IList<CabFileInfo> GetFiles()
        {
            using (var r = new BinaryReader(File.OpenRead(FullName)))
            {
                if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "MSCF")
                    throw new InvalidDataException("Not a cabinet file: " + FullName);
                r.ReadUInt32(); // reserved1
                r.ReadUInt32(); // cbCabinet
                r.ReadUInt32(); // reserved2
                uint coffFiles = r.ReadUInt32();
                r.ReadUInt32(); // reserved3
                r.ReadBytes(2); // versionMinor, versionMajor
                ushort cFolders = r.ReadUInt16();
                ushort cFiles = r.ReadUInt16();
                ushort flags = r.ReadUInt16();
                r.ReadUInt16(); // setID
                r.ReadUInt16(); // iCabinet
                if ((flags & (FlagPrevCabinet | FlagNextCabinet)) != 0)
                    throw new NotSupportedException("Cabinets spanning several files are not read (stand-in): " + FullName);
                int cbFolderReserve = 0, cbDataReserve = 0;
                if ((flags & FlagReservePresent) != 0)
                {
                    ushort cbHeaderReserve = r.ReadUInt16();
                    cbFolderReserve = r.ReadByte();
                    cbDataReserve = r.ReadByte();
                    r.ReadBytes(cbHeaderReserve);
                }

                var folders = new CabFolder[cFolders];
                for (int i = 0; i < cFolders; i++)
                {
                    folders[i] = new CabFolder
                    {
                        Cabinet = FullName,
                        DataStart = r.ReadUInt32(),
                        DataBlocks = r.ReadUInt16(),
                        Compression = r.ReadUInt16(),
                        DataReserve = cbDataReserve,
                    };
                    r.ReadBytes(cbFolderReserve);
                }

                r.BaseStream.Position = coffFiles;
                var files = new List<CabFileInfo>(cFiles);
                for (int i = 0; i < cFiles; i++)
                {
                    uint cbFile = r.ReadUInt32();
                    uint uoffFolderStart = r.ReadUInt32();
                    ushort iFolder = r.ReadUInt16();
                    r.ReadUInt16(); // date
                    r.ReadUInt16(); // time
                    ushort attribs = r.ReadUInt16();
                    var name = new List<byte>();
                    byte b;
                    while ((b = r.ReadByte()) != 0)
                        name.Add(b);
                    string path = ((attribs & AttribNameIsUtf) != 0 ? Encoding.UTF8 : Encoding.GetEncoding(28591)).GetString(name.ToArray());
                    if (iFolder >= cFolders)
                        throw new NotSupportedException("Files continued from or to another cabinet are not read (stand-in): " + path);
                    files.Add(new CabFileInfo
                    {
                        Name = path.Substring(path.LastIndexOf('\\') + 1),
                        Folder = folders[iFolder],
                        Offset = uoffFolderStart,
                        Length = cbFile,
                    });
                }
                return files;
            }
        }

        /// <summary>
        /// One folder of the cabinet: its data blocks, unpacked whole on first use.
        /// </summary>
        internal class CabFolder
        {
            public string Cabinet;
            public uint DataStart;
            public ushort DataBlocks;
            public ushort Compression;
            public int DataReserve;
            private byte[] data;

            public byte[] Data()
            {
                if (data == null)
                    data = Unpack();
                return data;
            }

            private byte[] Unpack()
            {
                int kind = Compression & 0x000F;
                // Only uncompressed and MSZIP folders are unpacked in this stub; an LZX or Quantum
                // folder throws NotSupportedException here, unlike the library's cabinet reader,
                // which extracts those through the Windows cabinet engine.
                if (kind != CompressNone && kind != CompressMsZip)
                    throw new NotSupportedException("Cabinet compression " + kind + " is not read (stand-in: uncompressed and MSZIP only): " + Cabinet);
                var output = new MemoryStream();
                using (var r = new BinaryReader(File.OpenRead(Cabinet)))
                {
                    r.BaseStream.Position = DataStart;
                    byte[] previous = null;
                    for (int i = 0; i < DataBlocks; i++)
                    {
                        r.ReadUInt32(); // csum
                        ushort cbData = r.ReadUInt16();
                        ushort cbUncomp = r.ReadUInt16();
                        r.ReadBytes(DataReserve);
                        byte[] block = r.ReadBytes(cbData);
                        if (block.Length != cbData)
                            throw new InvalidDataException("Cabinet data block " + i + " is cut short: " + Cabinet);
                        byte[] plain = kind == CompressNone ? block : InflateMsZip(block, cbUncomp, previous);
                        output.Write(plain, 0, plain.Length);
                        previous = plain;
                    }
                }
                return output.ToArray();
            }

            /// <summary>
            /// An MSZIP block is "CK" and a deflate stream whose matches may reach into the previous
            /// block's data (up to 32 KB). That data is handed to the inflater as a preset dictionary:
            /// a zlib header with the FDICT flag and the dictionary's Adler-32 is put before the block.
            /// </summary>
            private static byte[] InflateMsZip(byte[] block, int cbUncomp, byte[] previous)
            {
                if (block.Length < 2 || block[0] != 'C' || block[1] != 'K')
                    throw new InvalidDataException("MSZIP block without its CK signature.");
                var inflater = new Inflater(previous == null);
                if (previous == null)
                {
                    inflater.SetInput(block, 2, block.Length - 2);
                }
                else
                {
                    int dictLength = Math.Min(previous.Length, 32768);
                    var adler = new Adler32();
                    adler.Update(new ArraySegment<byte>(previous, previous.Length - dictLength, dictLength));
                    uint id = (uint)adler.Value;
                    var input = new byte[6 + block.Length - 2];
                    input[0] = 0x78;
                    input[1] = 0x20;                               // FDICT, fastest level
                    input[1] += (byte)((31 - 0x7820 % 31) % 31);   // FCHECK: header divisible by 31
                    input[2] = (byte)(id >> 24);
                    input[3] = (byte)(id >> 16);
                    input[4] = (byte)(id >> 8);
                    input[5] = (byte)id;
                    Array.Copy(block, 2, input, 6, block.Length - 2);
                    inflater.SetInput(input);
                    for (int step = 0; step < 2 && !inflater.IsNeedingDictionary; step++)
                        inflater.Inflate(new byte[0]);             // one step each: the header, then the dictionary's Adler-32
                    if (!inflater.IsNeedingDictionary)
                        throw new InvalidDataException("MSZIP block: the inflater took no dictionary.");
                    inflater.SetDictionary(previous, previous.Length - dictLength, dictLength);
                }
                var plain = new byte[cbUncomp];
                int done = 0;
                while (done < cbUncomp)
                {
                    int n = inflater.Inflate(plain, done, cbUncomp - done);
                    if (n == 0 && (inflater.IsNeedingInput || inflater.IsFinished || inflater.IsNeedingDictionary))
                        throw new InvalidDataException("MSZIP block holds " + done + " of its " + cbUncomp + " bytes.");
                    done += n;
                }
                return plain;
            }
        }
    }

    public class CabFileInfo
    {
        public string Name { get; set; }

        internal CabInfo.CabFolder Folder;
        internal uint Offset;
        internal uint Length;

        public Stream OpenRead()
        {
            byte[] data = Folder.Data();
            if ((long)Offset + Length > data.Length)
                throw new InvalidDataException("The cabinet's folder is shorter than its file " + Name + ".");
            return new MemoryStream(data, (int)Offset, (int)Length, false);
        }

        public StreamReader OpenText()
        {
            return new StreamReader(OpenRead());
        }
    }
}
