namespace QUADETOR.Lib
{
    public partial class CIdentificationI
    {
        /// <summary>
        /// The device family a firmware file is made for, as the dashboard (DashBoard3) compares it with
        /// byte 50 of a .frm header: taken here as the high byte of the identified device type (no
        /// file of the project holds the family table); -1 while the device is not identified.
        /// </summary>
        public static int GetGroupID(DeviceManager devM)
        {
            if (devM == null || devM.ident == null || !(devM.ident.Identifycation is CIdentificationI))
                return -1;
            return (((CIdentificationI)devM.ident.Identifycation)._deviceType >> 8) & 0xFF;
        }

        /// <summary>The text a family id is shown with: its number (the family names are not in the project).</summary>
        public static string GetNameByID(int id)
        {
            return id < 0 ? "N/A" : "0x" + id.ToString("X2");
        }
    }
}
