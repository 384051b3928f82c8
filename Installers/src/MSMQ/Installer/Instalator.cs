/*
 * Installs Message Queuing during setup when its runtime is not already present. Install first
 * probes for the runtime library by loading it; if the load succeeds it frees the handle and
 * reports -3. Otherwise it reads the OS version. Below major version 6 it writes an answer file
 * and runs sysocmgr.exe. From 6 up it sorts the system into server or desktop and the Windows 8 or
 * 10 ranges, then runs ocsetup.exe or dism.exe with a matching feature list. The outcome is left
 * in the public ExitCode field rather than thrown.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace MSMQ.Installer
{
    public class Instalator : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Set only on the major-version-6-and-up path, and read there to choose the setup tool and
        /// feature list; they stay false on the older path.
        /// </summary>
        private bool WindowsServer;
        private bool Windows8;
        private bool Windows10;

        /// <summary>
        /// Outcome of Install: -3 runtime already loadable, -4 suite mask has the personal bit, -5
        /// version query failed or threw, -6 no start info was chosen, -10 a setup tool was started
        /// and waited on.
        /// </summary>
        public int ExitCode;
        /// <summary>
        /// Assigned each Process that Install creates, before it starts, so other code can reach
        /// the setup tool it launched.
        /// </summary>
        public Process p;

        #region WINAPI methods for OSVerion manipulation

        /// <summary>
        /// Retrivies the relevant suite informaiton for the current operating system.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct OSVERSIONINFOEX
        {
            /// <summary>
            /// Callers must set this to the marshaled size of the whole struct before calling
            /// GetVersionEx, as both branches of Install do.
            /// </summary>
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;

            // must be 128 for the class creation in WINAPI
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;

            /// <summary>
            /// Install reads only wSuiteMask and wProductType from the fields after the
            /// 128-character string.
            /// </summary>
            public short wServicePackMajor;
            public short wServicePackMinor;
            public short wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }

        /// <summary>
        /// Bit flags tested against wSuiteMask; Install uses only VER_SUITE_PERSONAL.
        /// </summary>
        const int VER_SUITE_SMALLBUSINESS = 1;
        const int VER_SUITE_ENTERPRISE = 2;
        const int VER_SUITE_BACKOFFICE = 4;
        const int VER_SUITE_COMMUNICATIONS = 8;
        const int VER_SUITE_TERMINAL = 16;
        const int VER_SUITE_SMALLBUSINESS_RESTRICTED = 32;
        const int VER_SUITE_EMBEDDEDNT = 64;
        const int VER_SUITE_DATACENTER = 128;
        const int VER_SUITE_SINGLEUSERTS = 256;
        const int VER_SUITE_PERSONAL = 512;
        const int VER_SUITE_BLADE = 1024;

        #endregion

        /// <summary>
        /// The constructor.
        /// </summary>
        public Instalator()
        {
        }

        /// <summary>
        /// LoadLibrary and FreeLibrary serve only as a presence probe for the queuing runtime DLL.
        /// </summary>
        [DllImport("kernel32")]
        private static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern Boolean FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Fills the passed struct in place and returns false on failure, which Install maps to
        /// ExitCode -5.
        /// </summary>
        [DllImport("kernel32")]
        private static extern bool GetVersionEx([In, Out] ref OSVERSIONINFOEX osVersionInfo);

        /// <summary>
        /// Performs the Installation.
        /// </summary>
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            // The base installer runs first, so an exception from it skips the probe and leaves
            // ExitCode unset.
            base.Install(stateSaver);

            // Check if Runtime is installed
            Boolean installed = true;
            try
            {
                // A zero handle means the DLL could not be found or loaded, which counts as not
                // installed.
                IntPtr hModule = LoadLibrary("Mqrt.dll");
                if (hModule == IntPtr.Zero)
                {
                    installed = false;
                }
                else
                {
                    // Cannot install and Remove on next run if properly
                    // dereferenced (for uninstall)
                    installed = true;
                    // Freeing the handle at once drops the reference the probe took, so the
                    // installer does not keep the DLL loaded.
                    FreeLibrary(hModule);
                }
            }
            catch
            {
                // This normally would only throw on a missing DLL, but we
                // aren't too concerned with this.. just have to install if this
                // throws
                installed = false;
            }

            if (!installed)
            {
                // need system version:
                OperatingSystem sysinfo = System.Environment.OSVersion;

                #region IF WinXP

                // WindowsXp, Windows2003 etc.
                if (sysinfo.Version.Major < 6)
                {
                    // Win XP uses the sysoc instead of dism to enable msmq install
                    try
                    {
                        // On this older path the struct is queried only to reject home editions.
                        OSVERSIONINFOEX versionInformation = new OSVERSIONINFOEX();
                        versionInformation.dwOSVersionInfoSize = Marshal.SizeOf(
                            (typeof(OSVERSIONINFOEX))
                            );

                        if (!GetVersionEx(ref versionInformation))
                        {
                            ExitCode = -5;
                            return;
                        }
                        // VER_SUITE_PERSONAL == Home Edition
                        else if ((versionInformation.wSuiteMask & VER_SUITE_PERSONAL) > 0)
                        {
                            // Example: a wSuiteMask of 0x0200 ANDed with 512 is nonzero, so
                            // Install stops with -4 before any answer file is written.
                            ExitCode = -4;
                            return;
                        }
                    }
                    catch
                    {
                        ExitCode = -5;
                        return;
                    }
                    // ok not a Home Edition so just enable MSMQ
                    string answerFileName = Path.Combine(
                        System.Environment.GetFolderPath(System.Environment.SpecialFolder.System),
                        "MSMQAnswer.ans");
                    // The answer file goes into the system folder and replaces any existing
                    // MSMQAnswer.ans; sysocmgr reads it through the /u switch to decide which
                    // components to turn on.
                    using (StreamWriter stream = new
                            StreamWriter(answerFileName))
                    {
                        stream.WriteLine("[Version]");
                        stream.WriteLine("Signature = \"$Windows NT$\"");
                        stream.WriteLine();
                        stream.WriteLine("[Global]");
                        stream.WriteLine("FreshMode = Custom");
                        stream.WriteLine("MaintenanceMode = RemoveAll");
                        //this line shouldn't be changed!
                        stream.WriteLine("UpgradeMode = UpgradeOnly");
                        stream.WriteLine();
                        stream.WriteLine("[Components]");
                        stream.WriteLine("msmq_Core = ON");
                        stream.WriteLine("msmq_LocalStorage = ON");
                        stream.WriteLine("msmq_TriggersService = ON");
                    }

                    // The local p and this.p refer to the same process. WaitForExit blocks setup
                    // until sysocmgr finishes, and its exit code is not read.
                    using (Process p = this.p = new Process()) {
                        ProcessStartInfo info = new
                            ProcessStartInfo("sysocmgr.exe",
                            "/i:sysoc.inf /u:\"" + answerFileName + "\"");
                        p.StartInfo = info;
                        p.Start();
                        p.WaitForExit();
                    }

                    ExitCode = -10;
                    return;
                }
                #endregion

                #region DETERMINE IF WIN VISTA/2008/WIN7/WIN8+
                else
                {
                    try
                    {
                        OSVERSIONINFOEX versionInformation = new OSVERSIONINFOEX();

                        versionInformation.dwOSVersionInfoSize = Marshal.SizeOf(
                        (typeof(OSVERSIONINFOEX))
                        );
                        if (!GetVersionEx(ref versionInformation))
                        {
                            ExitCode = -5;
                            return;
                        }

                        // Product type 3 marks a server edition; any other value is handled as
                        // desktop.
                        if (versionInformation.wProductType ==
                            3/*VER_NT_SERVER*/)
                        {
                            WindowsServer = true;
                        }
                        else
                        {
                            WindowsServer = false;
                        }
                        // Windows 8
                        if (versionInformation.dwMinorVersion >= 2 &&
                            versionInformation.dwMajorVersion < 10)
                        {
                            // Example: version 6.2 or 6.3 has minor >= 2 and major below 10, so
                            // Windows8 is true; 6.1 leaves it false and leads to ocsetup.
                            Windows8 = true;
                        }
                        else
                        {
                            Windows8 = false;
                        }
                        // Windows 10
                        if (versionInformation.dwMajorVersion == 10)
                        {
                            // Only a major version of exactly 10 sets this flag.
                            Windows10 = true;
                        }
                        else
                        {
                            Windows10 = false;
                        }
                    }
                    catch
                    {
                        ExitCode = -5;
                        return;
                    }
                }
                #endregion

                // Start the child process.
                using (Process p = this.p = new Process())
                {
                    // Stays null only if no branch below assigns it, which leads to ExitCode -6.
                    ProcessStartInfo startInfo = null;
                    // configure the process start 
                    if (WindowsServer)
                    {
                        // for windows 2008
                        if (!Windows8 && !Windows10)
                        {
                            // Server releases outside the Windows 8 and 10 ranges use ocsetup with
                            // a semicolon-separated feature list.
                            startInfo = new ProcessStartInfo(
                                "ocsetup.exe",
                              // 2008 return error "Message Queuing already installed!"
                              "MSMQ-Server;MSMQ-Triggers");
                        }
                        // For Windows 2012
                        else
                        {
                            // Newer servers use dism with one /featurename per feature and
                            // /norestart, so setup does not reboot the machine itself.
                            startInfo = new ProcessStartInfo("dism.exe",
                               "/online /enable-feature " +
                               " /featurename:MSMQ " + 
                               " /featurename:MSMQ-Services" + 
                               " /featurename:MSMQ-Server" +
                               " /featurename:MSMQ-Triggers" +
                               " /norestart");

                        }
                    }
                    // For Desktop Versions of Windows.
                    else
                    {
                        // For Windows Vista / 7
                        if (!Windows8 && !Windows10)
                        {
                            // Desktop lists add MSMQ-Container to the server and triggers
                            // features.
                            startInfo = new ProcessStartInfo(
                                "ocsetup.exe",
                              "MSMQ-Container;MSMQ-Server;MSMQ-Triggers");
                        }
                        // For Windows 8 and later
                        else
                        {
                            startInfo = new ProcessStartInfo("dism.exe",
                               "/online /enable-feature" +
                               " /featurename:MSMQ-Server" +
                               " /featurename:MSMQ-Container" +
                               " /featurename:MSMQ-Triggers" +
                               " /norestart");

                        }
                    }

                    if (startInfo != null)
                    {
                        p.StartInfo = startInfo;
                        p.Start();
                        p.WaitForExit();
                        // Set after the tool exits whatever that tool returned, since its exit
                        // code is never read.
                        ExitCode = -10;
                    }
                    else
                    {
                        ExitCode = -6;
                        return;
                    }
                }
            }
            else
            {
                // Reached when the runtime DLL loaded, so nothing is installed.
                ExitCode = -3;
                return;
            }
        } // Install ... 
    } // Class ... 
}
