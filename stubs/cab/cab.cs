// Stand-in for the cabinet-file reader the firmware upgrade uses (CabInfo/CabFileInfo): it cannot unpack cabinets and says so.
using System;
using System.Collections.Generic;
using System.IO;

namespace cab
{
    public class CabInfo
    {
        public string FullName { get; }

        public CabInfo(string path)
        {
            FullName = path;
        }

        public IList<CabFileInfo> GetFiles()
        {
            throw new NotSupportedException("Cabinet files cannot be read: the cabinet library is a stand-in (" + FullName + ").");
        }
    }

    public class CabFileInfo
    {
        public string Name { get; set; }

        public Stream OpenRead()
        {
            throw new NotSupportedException("Cabinet files cannot be read: the cabinet library is a stand-in.");
        }

        public StreamReader OpenText()
        {
            return new StreamReader(OpenRead());
        }
    }
}
