/*
 * Holds what is needed for one archive curve: a name, archive type, date range, colour and count.
 */
namespace QUADETOR.GUILib
{
    using System;
    using global::Resources;

    public class ArchCurve
    {
        public string Name;
        public uint Count;
        public Structures.SMP.SmpArchiveTypes Arch;
        public Types.DateRange Range;
        public System.Drawing.Color Color;
        /// <summary>
        /// Count defaults to uint.MaxValue when omitted.
        /// </summary>
        public ArchCurve(string name, Structures.SMP.SmpArchiveTypes arch, Types.DateRange range, System.Drawing.Color color, uint count = uint.MaxValue)
        {
            Name = name; Arch = arch; Range = range; Color = color; Count = count;
        }
    }
}
