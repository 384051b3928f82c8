/*
 * Carries four independent boolean selections, MainData, Min, Max and MM, with no behaviour of its
 * own.
 */
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    public class AvgDataFilter
    {
        public bool MainData { get; set; }
        public bool Min { get; set; }
        public bool Max { get; set; }
        public bool MM { get; set; }

    }
}
