/*
 * Keeps a device connection alive by sending a plain HTTP GET for LocalPath over a communication
 * channel at a fixed interval, and reports each round trip on the console. AssignDeviceUrl builds
 * the channel and Connect opens it and records a console position. Start runs a background loop
 * that calls Communicate every timer seconds. Disconnect clears Enabled and signals wh, which ends
 * the loop; the worker's completion handler then calls Disconnect again and prints a final line.
 * Enabled is the stop flag shared by every method and the worker thread.
 */
using System;
using System.Collections.Generic;

using System.Text;
using System.Threading;
using QUADETOR.Communication;
using QUADETOR.Structures;
using System.ComponentModel;

namespace ENVIS.Get
{
    public class KeepAliveInfo
    {
        public bool Enabled;
        public int timer=300;
        public string LocalPath = "";
        public DeviceUrl du;
        public AbstractChannel cm;
        /// <summary>
        /// Created signalled, so the worker's first WaitOne returns at once and the first request
        /// goes out right after Start; being auto-reset, each Set releases one wait.
        /// </summary>
        public EventWaitHandle wh = new AutoResetEvent(true);
        public BackgroundWorker bw;
        public int CursorTop;
        public int CursorLeft;
        public int cnt;
        public void AssignDeviceUrl(string s)
        {
            try
            {
                du = new DeviceUrl(s);
                cm = CommunicationChannelFactory.GetAbstractChannel(du);
            }
            catch (Exception )
            {
                // Any failure here leaves the keep-alive disabled, so Connect and Start then do
                // nothing; the exception still reaches the caller.
                Enabled = false;
                throw;
            }
        }
        public bool Connect()
        {
            try
            {
                if (!Enabled) return false;
                cm.open(null);
                Console.Write(Resources.GlobalTR.KeepaliveConnection + ": \t\t" + Resources.GlobalTR.Active + "\t");
                // Saves the cursor position just after the status label; Communicate and
                // Disconnect later write at this spot instead of adding new lines.
                Manager.GetCursor(ref CursorLeft, ref CursorTop);
                Console.WriteLine("");
                return true;
            }
            catch (Exception )
            {                
            }
            Enabled = false;
            return false;
        }
        public void Disconnect()
        {
            try
            {
             
              // Enabled must be cleared before Set: the worker checks it right after waking, so it
              // returns instead of sending one more request.
              Enabled = false;
              wh.Set();
              if (cm != null)
                {
                    if (cm.isOpen)
                    {
                        cm.close(null);
                    }
                    if (!Manager.CursorSupported)
                    {
                        Console.WriteLine(string.Format(Resources.GlobalTR.ClosedAt0, DateTime.Now.ToString("HH:mm:ss")) + " ");
                    }
                    else
                    {
                        Manager.GetCursorLast();
                        Manager.SetCursor(CursorLeft + 22, CursorTop);
                        Console.Write(string.Format(Resources.GlobalTR.ClosedAt0, DateTime.Now.ToString("HH:mm:ss")) + " ");
                        Manager.SetCursorLast();
                    }                    
                }

            }
            catch (Exception ex)
            {
                Manager.WriteException(ex);
            }
        }
        
        public void Communicate()
        {
            // Every exception in a round is caught, including indexing an empty response list, so
            // one failed round never stops the worker loop.
            try
            {
                if (!Enabled) return;
                // The channel is closed and reopened before each request; if that throws, one more
                // close/open is tried, its failure is ignored and the request is still attempted.
                try
                {

                    cm.close(null);

                    cm.open(null);
                }
                catch (Exception )
                {
                    try
                    {
                        cm.close(null);

                        cm.open(null);

                    }
                    catch (Exception )
                    {
                    }
                }
                // Builds a minimal HTTP/1.0 request with no headers, e.g. LocalPath "/index" gives
                // "GET /index HTTP/1.0" plus an empty line; only the first returned message is
                // used.
                string msg="GET " + this.LocalPath + " HTTP/1.0\r\n\r\n";
                System.Collections.Generic.List<QUADETOR.Structures.MessageRaw> mr =  cm.communicate(new MessageRaw(System.Text.Encoding.ASCII.GetBytes(msg)), du.TimeOut_Byte);

                string response = System.Text.Encoding.ASCII.GetString(mr[0].bytes);
                // Skips reporting if Disconnect ran while the request was in flight, so the
                // counter does not overwrite the closing message.
                if (!Enabled) return;
                cnt++;
                if (!Manager.CursorSupported)
                {
                    Console.WriteLine(Resources.GlobalTR.KeepaliveConnection + "\t\t" + cnt.ToString() + " (" + mr[0].bytes.Length.ToString() + ") - " + DateTime.Now.ToString("HH:mm:ss"));
                }
                else 
                {
                    Manager.GetCursorLast();
                    Manager.SetCursor(CursorLeft, CursorTop);
                    
                    Console.Write(cnt.ToString() + " (" + mr[0].bytes.Length.ToString() + ") - " + DateTime.Now.ToString("HH:mm:ss"));
                    Manager.SetCursorLast();
                    if (this.cm.isOpen)
                    {
                        this.cm.close(null);
                    }
                }
                
            }
            catch (Exception )
            {
            }
            
        }
        public void Start()
        {
            if (!Enabled) return;
             this.bw = new BackgroundWorker();
             this.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
             this.bw.DoWork += new DoWorkEventHandler(bw_DoWork);
             this.bw.RunWorkerAsync();

        }       
        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Disconnect();
            Console.WriteLine(Resources.GlobalTR.KeepaliveConnection + "\t\t" + Resources.GlobalTR.Completed);
        }
        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {      
                wh.WaitOne(timer*1000);
                if (!Enabled) return;
                Communicate();
            }
        }      



    }
}
