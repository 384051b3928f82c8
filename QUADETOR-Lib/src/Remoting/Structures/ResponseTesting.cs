using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Result of a device response test. (XML message payload)
    /// </summary>
    [Serializable]
    public class ResponseTesting
    {
    }
}
