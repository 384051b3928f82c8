/*
 * Carries three boolean selections and an integer harmonic order, with no behaviour of its own.
 */
namespace QUADETOR.Remoting.Structures {
    public class ActDataFilter
    {
        public bool MainData { get; set; }
        public bool Harmonics { get; set; }
        public bool MM { get; set; }
        public int HarmOrder { get; set; }
    }
}
