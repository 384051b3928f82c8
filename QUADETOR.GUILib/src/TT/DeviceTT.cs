using QUADETOR.Lib;

namespace QUADETOR.GUILib.TT
{
    /// <summary>
    /// Device types the actual-data panels of the test terminal tell apart. TT_Band0 is the SML
    /// band (its values come from dataSML). TT_Band and TT_Band1 are the band devices that
    /// measure DC and AC current and temperature; no identification in QUADETOR-Lib names them,
    /// so they hold values outside the EDeviceType list and match no device until one does.
    /// </summary>
    public static class DeviceTT
    {
        public const EDeviceType TT_Band0 = EDeviceType.smpSML;
        public const EDeviceType TT_Band = (EDeviceType)0x7F0FF001;
        public const EDeviceType TT_Band1 = (EDeviceType)0x7F0FF002;
    }
}
