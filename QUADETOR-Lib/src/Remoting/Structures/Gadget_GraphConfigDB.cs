using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Graph gadget settings stored in the database. (XML message payload)
    /// </summary>
    [Serializable]
    public class Gadget_GraphConfigDB
    {
    }
}
