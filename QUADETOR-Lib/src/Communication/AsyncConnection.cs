/*
 * Opens a device channel on a thread-pool thread and reports the outcome through the Connected or
 * ConnectionFail event, raised via the supplied control's Invoke. Connect queues the work unless
 * an attempt is already marked Connecting. The worker copies timeouts from the device URL, starts
 * the channel's asynchronous open, and busy-waits until it completes or Stop sets Konec.
 */
using QUADETOR.Types;
using System;
using System.Threading;

namespace QUADETOR.Communication
{
    public class AsyncConnection
    {
        private IInvocable control;
        public bool Konec = false;
        public bool Connecting = false;
        public event EventHandler<EventArgs> Connected;
        public void OnConnected() { if (Connected != null) Connected(this, new EventArgs()); }

        public event EventHandler<EventArgs> ConnectionFail;
        public void OnConnectionFail() { if (ConnectionFail != null) ConnectionFail(this, new EventArgs()); }
        public AsyncConnection(IInvocable control) { this.control = control; }

        private delegate void ReportCallback();

        public void Stop() { Konec = true; }

        public void Connect(DeviceUrl deviceUrl, QUADETOR.Lib.EncryptionManager encryptM)
        {
            // Connecting is only set once the worker starts, so two quick calls can both queue an
            // attempt.
            if (Connecting) return;
            ThreadPool.QueueUserWorkItem(asyncConnect, new object[] { deviceUrl, encryptM });
        }

        private void asyncConnect(object o)
        {
            var objs = o as Object[];
            DeviceUrl _deviceUrl = objs[0] as DeviceUrl;
            QUADETOR.Lib.EncryptionManager encryptM = objs[1] as QUADETOR.Lib.EncryptionManager;
            bool sucess = false;
            Konec = false;
            Connecting = true;

            var cn = CommunicationChannelFactory.GetAbstractChannel(_deviceUrl);
            // The lock is held for the whole open, so other code locking this channel waits until
            // the attempt ends.
            lock (cn)
            {
                cn.Timeout_Connection = _deviceUrl.TimeOut_Connection;
                cn.Timeout_Byte = _deviceUrl.TimeOut_Byte;
                IAsyncResult asyncResult;

                try
                {
                    asyncResult = cn.openAsync(encryptM);

                    // A null result skips the wait, and success is read from isOpen right away.
                    if (asyncResult != null)
                        do
                        {
                            //do nothing
                        } while (!asyncResult.IsCompleted && !Konec);

                    // After Stop ends the wait early, isOpen may still be false, and failure is
                    // reported.
                    sucess = cn.isOpen;
                }
                catch { asyncResult = null; sucess = false; }
            }

            Connecting = false;
            // Handlers run wherever control.Invoke dispatches them, not on the worker thread.
            if (sucess)
                control.Invoke(new ReportCallback(OnConnected), new object[] { });
            else
                control.Invoke(new ReportCallback(OnConnectionFail), new object[] { });
        }
    }
}
