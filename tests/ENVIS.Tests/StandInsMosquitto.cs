/*
 * Starts a private mosquitto broker for one test. Start probes loopback ports 5200 to 5299, writes
 * a config for the first free one into a new temp folder, launches the broker and waits until it
 * accepts a TCP connection. The returned object owns the process and the folder, so callers wrap
 * it in using. Dispose kills the process and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ENVIS.Tests.StandIns
{
    /// <summary>
    /// Debian's mosquitto on 127.0.0.1, on a free port of 5200-5299, for the length of a test.
    /// </summary>
    sealed class StandInsMosquitto : IDisposable
    {
        public int Port { get; private set; }
        Process process;
        string folder;

        public static StandInsMosquitto Start()
        {
            // The absolute path is tried first; otherwise the bare name is resolved through PATH
            // by Process.Start.
            string exe = File.Exists("/usr/sbin/mosquitto") ? "/usr/sbin/mosquitto" : "mosquitto";
            for (int port = 5200; port < 5300; port++)
            {
                try
                {
                    // Binding and releasing a listener shows that the port is free. If 5200 is
                    // taken, Start throws and the loop moves on to 5201.
                    var probe = new TcpListener(IPAddress.Loopback, port);
                    probe.Start();
                    probe.Stop();
                }
                catch (SocketException)
                {
                    continue;
                }
                var m = new StandInsMosquitto { Port = port, folder = Path.Combine(Path.GetTempPath(), "standins-mosquitto-" + Guid.NewGuid().ToString("N")) };
                Directory.CreateDirectory(m.folder);
                string conf = Path.Combine(m.folder, "mosquitto.conf");
                // The broker listens only on loopback at the chosen port and accepts clients
                // without credentials.
                File.WriteAllText(conf, "listener " + port + " 127.0.0.1\nallow_anonymous true\n");
                var psi = new ProcessStartInfo(exe, "-c \"" + conf + "\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                m.process = Process.Start(psi);
                // Both output streams are redirected and drained by empty handlers, so a full pipe
                // cannot stall the broker.
                m.process.OutputDataReceived += (s, e) => { };
                m.process.ErrorDataReceived += (s, e) => { };
                m.process.BeginOutputReadLine();
                m.process.BeginErrorReadLine();
                // The client retries every 50 ms for up to 5 s. If the broker exits early, the
                // wait ends at once.
                DateTime until = DateTime.UtcNow.AddSeconds(5);
                while (DateTime.UtcNow < until && !m.process.HasExited)
                {
                    try
                    {
                        using (var c = new TcpClient())
                        {
                            c.Connect(IPAddress.Loopback, port);
                            // The probe client is closed by using, and the broker is returned
                            // still running.
                            return m;
                        }
                    }
                    catch (SocketException)
                    {
                        Thread.Sleep(50);
                    }
                }
                // A broker that never accepted a connection is killed and its folder removed, and
                // then the next port is tried.
                m.Dispose();
            }
            throw new InvalidOperationException("mosquitto could not be started on a port of 5200-5299 (apt-get install mosquitto).");
        }

        public void Dispose()
        {
            try
            {
                // Kill throws InvalidOperationException if the process ended in between. That
                // exception is swallowed here.
                if (process != null && !process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
            }
            catch (InvalidOperationException) { }
            process?.Dispose();
            process = null;
            // An IOException while deleting the folder is ignored.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}
