// Stand-in for the analyser's Wi-Fi module, reached through the device's AT command (at_command 0x60); no real module.
using System.Collections.Generic;
using System.Text;
using QUADETOR.Structures;

namespace DeviceStandIn
{
    public partial class StandIn
    {
        /// <summary>
        /// The module's settings by their two-letter AT names, as C_UNI_WIFI and the tester's Wi-Fi buttons ask and set
        /// them: ID the network name (SSID), MY the IP address, MK the netmask, BD the rate code (3: 9600 Bd), and the
        /// others they set (AH, CE, IP, MA, C0, DE), kept as written for the life of the process.
        /// </summary>
        public readonly Dictionary<string, string> WifiSettings = new Dictionary<string, string>
        {
            { "ID", "StandIn" }, { "MY", "192.168.1.66" }, { "MK", "255.255.255.0" }, { "BD", "3" },
            { "AH", "1" }, { "CE", "1" }, { "IP", "1" }, { "MA", "1" }, { "C0", "835" }, { "DE", "835" },
        };

        /// <summary>
        /// Whether the module is in command mode: "+++" enters it, ATCN leaves it.
        /// </summary>
        bool wifiCommandMode;

        /// <summary>
        /// AT command (0x60, MessageQuadetorLong.setATcommand): the body is SmpATcommand's buffer, the command's text up to
        /// a zero byte; the answer is the module's reply text ended by a zero byte, as SmpATcommand reads it back (lines
        /// ended by \r). "+++" answers OK and enters command mode; there an AT command with a value sets that setting and
        /// answers OK, one without a value answers the setting (ATID of an empty network name answers OK, the form's
        /// expert mode), ATWR, ATAC answer OK, ATNR clears the network name (expert mode: set through the module's web
        /// page), ATCN answers OK and leaves command mode; an unknown setting answers ERROR. Outside command mode the
        /// module passes the text on as data and answers nothing (an empty reply).
        /// </summary>
        MessageQuadetorLong AtCommand(MessageQuadetorLong request)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 4; i < 4 + request.messageLength && request.bytes[i] != 0; i++)
                sb.Append((char)request.bytes[i]);
            string cmd = sb.ToString().TrimEnd('\r', '\n');
            string reply = "";
            lock (WifiSettings)
            {
                if (cmd == "+++")
                {
                    wifiCommandMode = true;
                    reply = "OK";
                }
                else if (wifiCommandMode)
                {
                    string c = cmd.ToUpperInvariant();
                    string name = c.Length >= 4 ? c.Substring(2, 2) : "";
                    string value = cmd.Length > 4 ? cmd.Substring(4) : "";
                    if (!c.StartsWith("AT") || name == "")
                        reply = "ERROR";
                    else if (name == "CN")
                    {
                        wifiCommandMode = false;
                        reply = "OK";
                    }
                    else if (name == "WR" || name == "AC")
                        reply = "OK";
                    else if (name == "NR")
                    {
                        WifiSettings["ID"] = "";
                        reply = "OK";
                    }
                    else if (value != "")
                    {
                        WifiSettings[name] = value;
                        reply = "OK";
                    }
                    else if (WifiSettings.ContainsKey(name))
                        reply = WifiSettings[name] == "" ? "OK" : WifiSettings[name];
                    else
                        reply = "ERROR";
                }
            }
            byte[] body = new byte[reply.Length + (reply.Length > 0 ? 2 : 1)];
            for (int i = 0; i < reply.Length; i++)
                body[i] = (byte)reply[i];
            if (reply.Length > 0)
                body[reply.Length] = (byte)'\r';
            return MessageQuadetorLong.createQuadetorLongMessage(request.deviceAddress, request.messageType, new ByteArray(body));
        }
    }
}
