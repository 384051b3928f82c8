/*
 * Installer that makes sure MSMQ is present and reports the outcome through the public ExitCode
 * rather than exceptions. Install first tries to load the MSMQ runtime library; if that works the
 * code is -3. Otherwise it reads the OS version: below major version 6 it writes an answer file
 * and runs sysocmgr; from 6 on it picks ocsetup or dism by server or client and by version. -10
 * means a setup tool ran, -4 a personal edition, -5 a version query failure and -6 no command.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Configuration.Install;
using System.Collections.Generic;

namespace MSMQInstall
{
    public class Instalator : Installer
    {
        /// <summary>
        /// Holds the setup tool process; it is disposed when its using block ends.
        /// </summary>
        public Process p;
        /// <summary>
        /// Stays 0 if Install throws before setting it, which InstallMSMQ then reports as an
        /// unexpected code.
        /// </summary>
        public int ExitCode = 0;

        private const int VER_SUITE_SMALLBUSINESS = 1;
        private const int VER_SUITE_ENTERPRISE = 2;
        private const int VER_SUITE_BACKOFFICE = 4;
        private const int VER_SUITE_COMMUNICATIONS = 8;
        private const int VER_SUITE_TERMINAL = 16;
        private const int VER_SUITE_SMALLBUSINESS_RESTRICTED = 32;
        private const int VER_SUITE_EMBEDDEDNT = 64;
        private const int VER_SUITE_DATACENTER = 128;
        private const int VER_SUITE_SINGLEUSERTS = 256;
        private const int VER_SUITE_PERSONAL = 512;
        private const int VER_SUITE_BLADE = 1024;
        
        /// <summary>
        /// Mirrors the Win32 structure field for field; szCSDVersion is an inline 128-character
        /// buffer, and dwOSVersionInfoSize must hold the marshalled size before GetVersionEx is
        /// called.
        /// </summary>
        private struct OSVERSIONINFOEX
        {
            public Int32 dwOSVersionInfoSize;
            public Int32 dwMajorVersion;
            public Int32 dwMinorVersion;
            public Int32 dwBuildNumber;
            public Int32 dwPlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
            public Int16 wServicePackMajor;
            public Int16 wServicePackMinor;
            public Int16 wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }

        [DllImport("kernel32")]
        static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("kernel32")]
        static extern bool GetVersionEx(ref OSVERSIONINFOEX osVersionInfo);


        private bool WindowsServer;
        private bool Windows8;

        public Instalator()
        {
        }

        public override void Install(System.Collections.IDictionary stateSaver)
        {
            base.Install(stateSaver);
            bool IsMSMQInstalled = true;
            try
            {
                // Loading the runtime library serves as the presence test; the handle is freed
                // straight away.
                IntPtr x = LoadLibrary("Mqrt.dll");
                if (x == IntPtr.Zero)
                {
                    IsMSMQInstalled = false;

                }
                else
                {
                    IsMSMQInstalled = true;
                    FreeLibrary(x);
                }


            }
            catch
            {
                IsMSMQInstalled = false;
            }
            if (!IsMSMQInstalled)
            {
                System.Diagnostics.ProcessStartInfo s;

                if (System.Environment.OSVersion.Version.Major < 6)
                {
                    try
                    {
                        OSVERSIONINFOEX osVersionInfo = new OSVERSIONINFOEX();
                        var v = System.Environment.OSVersion.Version;
                        osVersionInfo.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
                        if (!GetVersionEx(ref osVersionInfo))
                        {
                            this.ExitCode = -5;
                            return;
                        }

                        // The personal suite bit (512) marks an edition not supported by this
                        // path, so installation stops with -4.
                        if ((osVersionInfo.wSuiteMask & VER_SUITE_PERSONAL) > 0)
                        {
                            this.ExitCode = -4;
                            return;
                        }

                    }
                    catch
                    {
                        this.ExitCode = -5;
                        return;
                    }
                    // The answer file turns on the core, local storage and triggers components and
                    // is written to the system folder, which needs write access there.
                    string f = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "MSMQAnswer.ans");
                    using (System.IO.StreamWriter w = new System.IO.StreamWriter(f))
                    {
                        w.WriteLine("[Version]");
                        w.WriteLine("Signature = \"$Windows NT$\"");
                        w.WriteLine();
                        w.WriteLine("[Global]");
                        w.WriteLine("FreshMode = Custom");
                        w.WriteLine("MaintenanceMode = RemoveAll");
                        w.WriteLine("UpgradeMode = UpgradeOnly");
                        w.WriteLine();
                        w.WriteLine("[Components]");
                        w.WriteLine("msmq_Core = ON");
                        w.WriteLine("msmq_LocalStorage = ON");
                        w.WriteLine("msmq_TriggersService = ON");
                    }

                    using (p = new Process())
                    {
                        // The /u switch runs sysocmgr unattended from the answer file; -10 is set
                        // whatever exit code the tool returns.
                        System.Diagnostics.ProcessStartInfo i = new System.Diagnostics.ProcessStartInfo("sysocmgr.exe", "/i:sysoc.inf /u:\"" + f + "\"");
                        this.p.StartInfo = i;
                        p.Start();
                        p.WaitForExit();
                        this.ExitCode = -10;
                    }
                }
                else
                {
                    try
                    {
                        OSVERSIONINFOEX osVersionInfo = new OSVERSIONINFOEX();
                        var v = System.Environment.OSVersion.Version;
                        osVersionInfo.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
                        if (!GetVersionEx(ref osVersionInfo))
                        {
                            this.ExitCode = -5;
                            return;
                        }
                        
                        // A product type of 3 counts as a server; any other value is treated as a
                        // client.
                        if (osVersionInfo.wProductType == 3)
                            this.WindowsServer = true;
                        else
                            this.WindowsServer = false;
                        // This is reached only with major version 6 or above. A major version above 6,
                        // or a minor version of 2 or more, selects dism; otherwise ocsetup is used.
                        if (osVersionInfo.dwMajorVersion > 6 || osVersionInfo.dwMinorVersion >= 2)
                            this.Windows8 = true;
                        else
                            this.Windows8 = false;

                    }
                    catch
                    {
                        this.ExitCode = -5;
                        return;
                    }


                    using (p = new Process())
                    {
                        s = null;
                        // The server commands leave out MSMQ-Container, which the client commands
                        // include.
                        if (this.WindowsServer)
                        {
                            if (!this.Windows8)
                                s = new System.Diagnostics.ProcessStartInfo("ocsetup.exe", "MSMQ-Server;MSMQ-Triggers");
                            else
                                s = new System.Diagnostics.ProcessStartInfo("dism.exe", "/online /enable-feature /featurename:MSMQ-Server /featurename:MSMQ-Triggers /norestart");
                        }
                        else
                        {
                            if (!this.Windows8)
                                s = new System.Diagnostics.ProcessStartInfo("ocsetup.exe", "MSMQ-Container;MSMQ-Server;MSMQ-Triggers");
                            else
                                s = new System.Diagnostics.ProcessStartInfo("dism.exe", "/online /enable-feature /featurename:MSMQ-Server /featurename:MSMQ-Container /featurename:MSMQ-Triggers /norestart");
                        }
                        if (s != null)
                        {
                            this.p.StartInfo = s;
                            p.Start();
                            p.WaitForExit();
                        }
                        else
                        {
                            this.ExitCode = -6;
                            return;
                        }

                        // -10 is set whatever the tool's exit code; dism runs with /norestart, so
                        // any restart it needs is left pending.
                        this.ExitCode = -10;
                        return;
                    }
                }
            }
            else 
                this.ExitCode = -3;
        }
    }
}
