/*
 * Groups an archive start and stop address with two record settings for nesting in a download job.
 */
namespace QUADETOR.Remoting.Structures
{
    public class ArcParam
    {
        public uint ArcStartAddress { get; set; }

        public uint ArcStopAddress { get; set; }

        public byte RecRepeat { get; set; }

        public int RecInMsg { get; set; }
    }
}
