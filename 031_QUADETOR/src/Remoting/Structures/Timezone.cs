using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Time zone of a weather location. (XML message payload)
    /// </summary>
    [Serializable]
    public class Timezone
    {
    }
}
