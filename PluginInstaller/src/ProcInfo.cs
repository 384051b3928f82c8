/*
 * Wraps either a running process or a Windows service so that it can be asked to close, checked
 * for having stopped, and started again. Close sends the close request: to the main window for a
 * process, or through Stop for a service. It records any failure in CloseErr. Closed is then
 * polled to see whether the target has actually stopped. An access-denied error during Close hands
 * control to the form's RestartAsAdmin.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.ServiceProcess;
using System.Runtime.InteropServices;
using ENVIS.Plugin.Installer;

namespace PluginInstaller
{
    public class ProcInfo
    {

        #region dll user32

        const int SW_RESTORE = 9;
        [DllImport("User32")]
        static extern int SetForegroundWindow(IntPtr hwnd);
        [DllImport("User32.DLL")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        #endregion

        public Process proces;
        public ServiceController service;
        public string procesFile;

        private bool _closeErr;
        public bool CloseErr { get { return _closeErr; } }
        public string Application
        {
            get
            {
                if(proces!=null)
                    return procesFile;
                if(service!=null)
                    return service.ServiceName;
                return "- - -";
            }
        }

        public bool Restart { get; set; }

        public ProcInfo(Process proces)
        {
            Restart = true;
            this.proces = proces;
            // Reading MainModule can throw for processes this one cannot inspect, and the
            // constructor does not catch that.
            procesFile= proces.MainModule.FileName;
        }

        public ProcInfo(ServiceController serv)
        {
            Restart = true;
            this.service = serv;
        }
        
        public void Close(Form1 mForm)
        {

            try
            {
                if (proces != null)
                {
                    // CloseMainWindow only posts a close message and returns false when there is
                    // no main window to send it to, so success here does not mean the process has
                    // exited.
                    _closeErr = !proces.CloseMainWindow(); // для процессов, имеющих графический интерфейс

                    ShowWindow(proces.MainWindowHandle, SW_RESTORE);
                    SetForegroundWindow(proces.MainWindowHandle);
                   
                }
                else if (service != null)
                {
                    if (service.CanStop)
                    {
                        service.Stop();
                        _closeErr = false;
                    }
                    else
                    {
                        _closeErr = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only an access-denied error wrapped as the inner exception leads to the elevated
                // restart, but every exception marks the close as failed.
                if (ex.InnerException is Win32Exception)
                {
                    Win32Exception win32ex = ex.InnerException as Win32Exception;
                    if (win32ex.NativeErrorCode == 5) // Отказано в доступе
                    {
                        mForm.RestartAsAdmin();
                    }
                }
                _closeErr = true;
            }
        }

        public bool Closed
        {
            get
            {
                if (proces != null)
                    return proces.HasExited;
                else if (service != null)
                {
                    // Status is cached by ServiceController, so without Refresh a stopping service
                    // would keep reporting its old state.
                    service.Refresh();
                    return service.Status == ServiceControllerStatus.Stopped;
                }
                // An instance holding neither a process nor a service never reports itself as
                // closed.
                return false;
            }
        }

        public bool Start()
        {
            try
            {
                // A process wrapper starts nothing and still returns true, while any exception
                // from starting a service returns false.
                if (service != null)
                    service.Start();
                return true;
            }
            catch
            {
                return false;
            }
        }

    }
}
