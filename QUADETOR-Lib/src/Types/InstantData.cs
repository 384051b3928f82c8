namespace QUADETOR.Types.InstantMeasurement
{
    /// <summary>
    /// One instant measurement: frequency, and voltages and currents per phase.
    /// </summary>
    public class InstantData
    {
        public float F;
        public float[] U;
        public float[] I;
    }
}
