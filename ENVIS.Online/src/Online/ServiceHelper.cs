/*
 * Sets a Windows service's start mode by calling ChangeStartMode on its WMI Win32_Service object,
 * and throws when WMI returns a nonzero result.
 */
using System;
using System.Management;
using System.ServiceProcess;

namespace ENVIS.Online
{
    /// <summary>
    /// Changes a Windows service's start mode (the config migration disables the old services),
    /// through WMI's Win32_Service.ChangeStartMode.
    /// </summary>
    public static class ServiceHelper
    {
        public static void ChangeStartMode(ServiceController svc, ServiceStartMode mode)
        {
            // Any mode other than Automatic or Manual, Boot and System included, is sent as
            // Disabled.
            string m = mode == ServiceStartMode.Automatic ? "Automatic" : mode == ServiceStartMode.Manual ? "Manual" : "Disabled";
            using (ManagementObject service = new ManagementObject(new ManagementPath(string.Format("Win32_Service.Name='{0}'", svc.ServiceName))))
            {
                object r = service.InvokeMethod("ChangeStartMode", new object[] { m });
                // Zero means success; any other code becomes the exception text.
                if (r != null && Convert.ToInt32(r) != 0)
                    throw new InvalidOperationException(string.Format("ChangeStartMode of {0} returned {1}", svc.ServiceName, r));
            }
        }
    }
}
