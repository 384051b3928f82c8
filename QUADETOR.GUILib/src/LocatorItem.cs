namespace QUADETOR.GUILib
{
    /// <summary>Where the RS-485 locator found a device: port, speed and address (see Locator485Data).</summary>
    public class LocatorItem
    {
        public string com;
        public int speed;
        public int addr;
    }
}
