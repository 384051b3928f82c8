using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Time zone of a weather location. (XML message payload)
    /// </summary>
    [Serializable]
    public class Timezone
    {
        // Members as the client's weather panel (ENVIS.Online.Client PNL_ActualWeather) reads them.
        public string ID;
        public string UTC;
        /// <summary>Offset of the location's time from UTC, in minutes.</summary>
        public int utcoffset;
    }
}
