using System;

namespace ENVIS.Model
{
    public partial class ArchiveInfo
    {
        /// <summary>Group and record the entry is listed under.</summary>
        public ArchiveID ID;
        /// <summary>Filter of the group that lists the record.</summary>
        public UniDataStore.ArchiveFilter Filter;
        public SmpMeasNameDB RecObject;
    }

    /// <summary>A record as a group lists it.</summary>
    public struct ArchiveID
    {
        public Guid group;
        public int recID;
        public ArchiveID(Guid group, int recID)
        {
            this.group = group;
            this.recID = recID;
        }
    }
}
