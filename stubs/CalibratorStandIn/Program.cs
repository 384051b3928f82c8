// Stand-in for the calibration bench (a Meatest or Fluke calibrator, the METEX multimeter) on this machine: TCP on a loopback port, and with -pty a socat pseudo-terminal for the program's serial ports.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CalibratorStandIn
{
    /// <summary>
    /// CalibratorStandIn.exe &lt;kind&gt; &lt;port&gt; [options]
    ///   m133         Meatest M133 on a serial line (MeatestNewKalibrator: "Com" in the form); use with -pty.
    ///   meatest-old  an older Meatest on a serial line (MeatestNewKalibrator's Old command set); use with -pty.
    ///   m133c        Meatest M133C behind its telnet serial bridge (MeatestNewKalibrator2: TCP port 23).
    ///   fluke        Fluke 6100A (FlukeKalibrator: TCP port 1234, found by its UDP discovery on port 3040).
    ///   metex        METEX multimeter sending its readings (TesterMainForm's METEX reader on "COM27"); use with -pty.
    /// The Meatest M133 kinds also answer FUNC? (the stand-in's own query: the output function in use, PAC, PACE, PHAR
    /// or EAC), with which DeviceStandIn -calibrator reads the output it measures.
    /// Options:
    ///   -address IP      listen on IP (default 127.0.0.1).
    ///   -pty PATH        also link a pseudo-terminal at PATH to the port (socat), for a serial port name.
    ///   -idn TEXT        the *IDN? answer (default per kind).
    ///   -discovery       fluke: answer the discovery broadcast on UDP port 3040 of -address.
    ///   -value V -mode M -unit U -interval MS   metex: the reading (default 230.0, AC, V, every 500 ms);
    ///                    a number typed on the console changes the reading.
    /// </summary>
    public static class Program
    {
        static readonly List<Process> children = new List<Process>();

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: CalibratorStandIn.exe m133|meatest-old|m133c|fluke|metex <port> [-address IP] [-pty PATH] [-idn TEXT] [-discovery] [-value V] [-mode M] [-unit U] [-interval MS]");
                return 2;
            }
            string kind = args[0];
            int port = int.Parse(args[1], CultureInfo.InvariantCulture);
            Dictionary<string, string> opt = new Dictionary<string, string>();
            for (int i = 2; i < args.Length; i++)
            {
                string name = args[i].TrimStart('-');
                if (name == "discovery")
                {
                    opt[name] = "1";
                }
                else if (i + 1 < args.Length)
                {
                    opt[name] = args[++i];
                }
            }
            IPAddress address = IPAddress.Parse(Get(opt, "address", "127.0.0.1"));

            TcpListener listener = new TcpListener(address, port);
            listener.Start();
            Console.WriteLine("{0} stand-in on tcp {1}:{2}", kind, address, port);

            Action<TcpClient> serve;
            if (kind == "metex")
            {
                Metex meter = new Metex(
                    float.Parse(Get(opt, "value", "230.0"), CultureInfo.InvariantCulture),
                    Get(opt, "mode", "AC"), Get(opt, "unit", "V"),
                    int.Parse(Get(opt, "interval", "500"), CultureInfo.InvariantCulture));
                new Thread(() => meter.ReadConsole()) { IsBackground = true }.Start();
                serve = meter.Serve;
            }
            else
            {
                Scpi calibrator = new Scpi(kind, Get(opt, "idn", null));
                calibrator.Log = Console.WriteLine;
                Console.WriteLine("*IDN? {0}", calibrator.Identity);
                bool bridge = kind == "m133c";
                serve = c => ServeScpi(c, calibrator, bridge);
                if (kind == "fluke" && opt.ContainsKey("discovery"))
                {
                    Discovery.Start(address, port, calibrator.Identity);
                }
            }

            if (opt.ContainsKey("pty"))
            {
                StartPty(opt["pty"], address, port);
            }
            AppDomain.CurrentDomain.ProcessExit += (s, e) => StopChildren();
            Console.CancelKeyPress += (s, e) => StopChildren();

            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Console.WriteLine("connected {0}", client.Client.RemoteEndPoint);
                new Thread(() =>
                {
                    try
                    {
                        serve(client);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("connection ended: {0}", ex.Message);
                    }
                    finally
                    {
                        client.Close();
                    }
                }) { IsBackground = true }.Start();
            }
        }

        static string Get(Dictionary<string, string> opt, string name, string otherwise)
        {
            string v;
            return opt.TryGetValue(name, out v) ? v : otherwise;
        }

        /// <summary>
        /// One connection to the calibrator: program messages end with LF (CR before it dropped).
        /// Behind the bridge the telnet COM port control (RFC 2217) blocks are taken out first.
        /// </summary>
        static void ServeScpi(TcpClient client, Scpi calibrator, bool bridge)
        {
            NetworkStream ns = client.GetStream();
            TelnetBridge telnet = bridge ? new TelnetBridge() : null;
            StringBuilder line = new StringBuilder();
            byte[] buffer = new byte[4096];
            int n;
            while ((n = ns.Read(buffer, 0, buffer.Length)) > 0)
            {
                byte[] data = buffer;
                int count = n;
                if (telnet != null)
                {
                    MemoryStream answer = new MemoryStream();
                    data = telnet.Take(buffer, n, answer);
                    count = data.Length;
                    if (answer.Length > 0)
                    {
                        ns.Write(answer.ToArray(), 0, (int)answer.Length);
                    }
                }
                for (int i = 0; i < count; i++)
                {
                    char c = (char)data[i];
                    if (c == '\n')
                    {
                        string reply = calibrator.Execute(line.ToString().TrimEnd('\r'));
                        line.Clear();
                        if (reply != null)
                        {
                            byte[] r = Encoding.ASCII.GetBytes(reply);
                            ns.Write(r, 0, r.Length);
                        }
                    }
                    else
                    {
                        line.Append(c);
                    }
                }
            }
        }

        /// <summary>
        /// Links a pseudo-terminal at path to the stand-in's port, as socat does:
        /// socat pty,raw,echo=0,link=PATH tcp:ADDRESS:PORT. A serial port name the program opens
        /// under Mono is a path (relative ones from its working folder), so "COM27" run from bin
        /// is bin/COM27. Mono needs bin/ptymodem.so preloaded (LD_PRELOAD) to open a pty.
        /// </summary>
        static void StartPty(string path, IPAddress address, int port)
        {
            new Thread(() =>
            {
                // socat ends when the program closes the port; the link is made again for the next open.
                while (true)
                {
                    ProcessStartInfo si = new ProcessStartInfo("socat", string.Format(CultureInfo.InvariantCulture,
                        "pty,raw,echo=0,link={0} tcp:{1}:{2}", path, address, port)) { UseShellExecute = false };
                    Process p = Process.Start(si);
                    lock (children)
                    {
                        children.Add(p);
                    }
                    Console.WriteLine("pty {0} (socat {1})", path, p.Id);
                    p.WaitForExit();
                    lock (children)
                    {
                        children.Remove(p);
                    }
                    Thread.Sleep(200);
                }
            }) { IsBackground = true }.Start();
        }

        static void StopChildren()
        {
            lock (children)
            {
                foreach (Process p in children)
                {
                    try
                    {
                        p.Kill();
                    }
                    catch
                    {
                    }
                }
                children.Clear();
            }
        }
    }
}
