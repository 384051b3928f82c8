using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Measurement name and object a weather source is stored under. (XML message payload)
    /// </summary>
    [Serializable]
    public class MnameObject
    {
    }
}
