namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Control word and phase of one analogue I/O channel (TIOconfig).
    /// </summary>
    public class TIOcontrol
    {
        public ushort control;
        public byte phase;
    }

    /// <summary>
    /// Calibration point of one analogue I/O channel: the value for closed and open state.
    /// </summary>
    public class TIOpoint
    {
        public short valueC;
        public short valueO;
    }
}
