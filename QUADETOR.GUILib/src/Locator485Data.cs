/*
 * Holds a device's port, speed, address, type and identification, and lists itself as the address
 * followed by its device type string.
 */
using QUADETOR.Lib;

namespace QUADETOR.GUILib
{
    public class Locator485Data
    {
        public string com;
        public int speed;
        public int addr;
        public int typ;
        public CIdentification devType;

        public LocatorItem loc;

        public override string ToString()
        {
            return addr.ToString() + ": " + devType.GetDeviceTypeString(true);
        }
    }
}
