using QUADETOR.Lib;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Actual data of one connected device together with the configuration needed to read it.
    /// </summary>
    public class SmpActDataC
    {
        public DeviceManager devM;

        public SmpActDataC()
        {
        }

        public SmpActDataC(DeviceManager devM)
        {
            this.devM = devM;
        }
    }
}
