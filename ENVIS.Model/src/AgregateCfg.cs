/*
 * Holds aggregation settings in public fields that the constructor fills exactly as given: three
 * unsigned values, an int Average, and the SyncTick and Roundtime flags.
 */
namespace ENVIS.Model
{
    public class AgregateCfg
    {
        public uint Main, Jaltaro, PQ;
        public int Average;
        public bool SyncTick;
        public bool Roundtime;
        public AgregateCfg(uint main, uint jaltaro, uint pQ, int average, bool syncTick, bool roundtime)
        {
            Main = main;
            Jaltaro = jaltaro;
            PQ = pQ;
            Average = average;
            SyncTick = syncTick;
            Roundtime = roundtime;
        }
    }
}
