using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// A drive of the service machine with its free space. (XML message payload)
    /// </summary>
    [Serializable]
    public class MyDriveInfo
    {
    }
}
