using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Settings of a report the service generates. (XML message payload)
    /// </summary>
    [Serializable]
    public class ReportSetting
    {
    }
}
