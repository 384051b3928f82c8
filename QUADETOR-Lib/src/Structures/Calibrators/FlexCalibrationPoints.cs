// Calibration points of the flexible current probes (ENVIS.Daq TesterCalibrationForm.F4Flex): what the calibrator sets and what the probe then carries.
namespace QUADETOR.Structures.Calibrators
{
    /// <summary>
    /// Points of a flex probe calibration, indexed [range, channel, point]: range 0 is the high
    /// range (step 23 of the form), range 1 the low range (step 24); channel 0..3 is the current
    /// input; point 0..Cnt-1. Zapamatuj.GetProbeCalibrationPoints fills it from the probe type,
    /// the expert fields of the form overwrite it.
    /// </summary>
    public class FlexCalibrationPoints
    {
        /// <summary>
        /// Points one range can hold.
        /// </summary>
        public const int MaxPoints = 16;

        /// <summary>
        /// Current set on the calibrator [A]. With a coil of K turns through the probe it is Im / K.
        /// </summary>
        public float[,,] Is = new float[2, 4, MaxPoints];

        /// <summary>
        /// Current the probe carries [A]: the value the device has to read at the point.
        /// </summary>
        public float[,,] Im = new float[2, 4, MaxPoints];

        /// <summary>
        /// Points in use per range.
        /// </summary>
        public int Cnt = 1;

        /// <summary>
        /// Probes connected (current inputs calibrated), 1..4.
        /// </summary>
        public uint Icnt = 4;
    }
}
