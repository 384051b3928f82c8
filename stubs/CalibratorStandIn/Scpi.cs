// Stand-in calibrator, SCPI side (part of CalibratorStandIn): the command sets that QUADETOR-Lib's calibrator drivers and the calibration forms send, kept as the instrument's settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CalibratorStandIn
{
    /// <summary>
    /// One calibrator: its command set (a dialect: the headers the program's drivers send to that
    /// instrument), its settings and its SCPI error queue. A setting command stores its value under
    /// the header's short form with its suffixes (PACE:VOLT1, PHAS2:VOLT:MHAR:HARM3, ...); the same
    /// header with '?' answers it back, so every answer comes from what was set (or the power-on
    /// value). *IDN? answers the identity, SYST:ERR? takes the oldest error out of the queue.
    /// A header outside the dialect, a missing or wrong parameter is queued as a SCPI error and
    /// gets no answer, as on the instrument.
    /// </summary>
    public class Scpi
    {
        /// <summary>
        /// A header of the dialect. Pattern: keywords split by ':' in SCPI notation (the upper-case
        /// part is the short form, the whole word the long form; '#' takes a numeric suffix,
        /// 1 when left out; a leading "[SOURce]:" may be left out). Kind: "-" a command without
        /// parameter, "B" ON/OFF, "N" a number, "N2"/"N5" that many numbers, "BN2" ON/OFF with up to
        /// two numbers, "E:A|B" one of the words, "Q" a query only.
        /// </summary>
        public class Header
        {
            public string Pattern;
            public string Kind;
            public string PowerOn;
            public Action<Scpi, string> Run;
            /// <summary>
            /// A query ("Q") answered from the state other than *IDN? and SYST:ERR?.
            /// </summary>
            public Func<Scpi, string> Answer;
            internal Keyword[] Keywords;
            internal bool OptionalRoot;
        }

        internal class Keyword
        {
            public string Short;
            public string Long;
            public bool Suffix;
        }

        /// <summary>
        /// Name of the dialect, as given on the command line.
        /// </summary>
        public readonly string Dialect;

        /// <summary>
        /// Answer to *IDN? (maker, model, serial number, firmware).
        /// </summary>
        public string Identity;

        /// <summary>
        /// Ends each answer: the program's Meatest driver reads a line and drops the CR, the Fluke
        /// driver splits the answer on '\n'.
        /// </summary>
        public readonly string Terminator;

        /// <summary>
        /// The settings, by header (short form with suffixes), as the instrument would answer them.
        /// </summary>
        public readonly SortedDictionary<string, string> Settings = new SortedDictionary<string, string>(StringComparer.Ordinal);

        /// <summary>
        /// Remote control: set by *REM / SYST:REM, cleared by SYST:LOC.
        /// </summary>
        public bool Remote;

        /// <summary>
        /// The output function in use (M133: PAC, PACE, PHAR or EAC): the first keyword of the last setting of one of
        /// FunctionRoots; FUNC? answers it. The outputs follow that function's settings.
        /// </summary>
        public string Function;

        readonly string[] FunctionRoots = new string[0];

        readonly List<Header> headers;
        readonly Queue<string> errors = new Queue<string>();
        readonly object padlock = new object();

        /// <summary>
        /// Called with each program message ("&lt;- "), each error as it is queued and each
        /// answer ("-&gt; "), for the console log.
        /// </summary>
        public Action<string> Log;

        public Scpi(string dialect, string identity)
        {
            Dialect = dialect;
            switch (dialect)
            {
                case "m133":
                case "m133c":
                    headers = MeatestM133();
                    Identity = dialect == "m133" ? "MEATEST,M133,0,standin" : "MEATEST,M133C,0,standin";
                    FunctionRoots = new[] { "PAC", "PACE", "PHAR", "EAC" };
                    Function = "PAC";
                    Terminator = "\r\n";
                    break;
                case "meatest-old":
                    headers = MeatestOld();
                    Identity = "MEATEST,CALIBRATOR,0,standin";
                    Terminator = "\r\n";
                    break;
                case "fluke":
                    headers = Fluke6100A();
                    Identity = "Fluke,6100A,0,standin";
                    Terminator = "\n";
                    break;
                default:
                    throw new ArgumentException("unknown calibrator: " + dialect);
            }
            if (identity != null)
            {
                Identity = identity;
            }
            foreach (Header h in headers)
            {
                Compile(h);
            }
        }

        /// <summary>
        /// Takes one program message (one line, without its terminator): one or more commands
        /// split by ';'. Returns the answers of its queries joined by ';' with the terminator, or
        /// null when it asked nothing answerable.
        /// </summary>
        public string Execute(string message)
        {
            lock (padlock)
            {
                if (Log != null)
                {
                    Log("<- " + message);
                }
                List<string> answers = new List<string>();
                foreach (string part in message.Split(';'))
                {
                    string command = part.Trim();
                    if (command.Length == 0)
                    {
                        continue;
                    }
                    string answer = ExecuteOne(command);
                    if (answer != null)
                    {
                        answers.Add(answer);
                    }
                }
                string reply = answers.Count == 0 ? null : string.Join(";", answers) + Terminator;
                if (Log != null && reply != null)
                {
                    Log("-> " + reply.TrimEnd());
                }
                return reply;
            }
        }

        string ExecuteOne(string command)
        {
            int sp = 0;
            while (sp < command.Length && !char.IsWhiteSpace(command[sp]))
            {
                sp++;
            }
            string head = command.Substring(0, sp).TrimStart(':');
            string args = command.Substring(sp).Trim();
            bool query = head.EndsWith("?");
            if (query)
            {
                head = head.Substring(0, head.Length - 1);
            }

            string key;
            Header h = Find(head, out key);
            if (h == null)
            {
                Error(-113, "Undefined header");
                return null;
            }
            if (h.Kind == "Q" || query)
            {
                if (h.Kind == "-" || (h.Kind == "Q" && !query))
                {
                    Error(-113, "Undefined header");
                    return null;
                }
                if (args.Length > 0)
                {
                    Error(-108, "Parameter not allowed");
                    return null;
                }
                if (h.Kind == "Q")
                {
                    return h.Answer != null ? h.Answer(this) : key == "*IDN" ? Identity : NextError();
                }
                string value;
                return Settings.TryGetValue(key, out value) ? value : h.PowerOn;
            }
            if (h.Kind == "-")
            {
                if (args.Length > 0)
                {
                    Error(-108, "Parameter not allowed");
                    return null;
                }
                h.Run(this, key);
                return null;
            }

            string normal = Normalize(h, key, args);
            if (normal != null)
            {
                Settings[key] = normal;
                string root = key.Split(':')[0];
                if (Array.IndexOf(FunctionRoots, root) >= 0)
                {
                    Function = root;
                }
            }
            return null;
        }

        /// <summary>
        /// The value of a setting in the form the instrument answers it, or null (error queued)
        /// when the parameters do not fit the header.
        /// </summary>
        string Normalize(Header h, string key, string args)
        {
            if (args.Length == 0)
            {
                Error(-109, "Missing parameter");
                return null;
            }
            string[] p = args.Split(',').Select(a => a.Trim()).ToArray();
            if (h.Kind.StartsWith("E:"))
            {
                if (p.Length != 1)
                {
                    Error(-108, "Parameter not allowed");
                    return null;
                }
                string word = h.Kind.Substring(2).Split('|').FirstOrDefault(w => string.Equals(w, p[0], StringComparison.OrdinalIgnoreCase));
                if (word == null)
                {
                    Error(-224, "Illegal parameter value");
                    return null;
                }
                return word;
            }
            int bools = h.Kind.StartsWith("B") ? 1 : 0;
            int numbers = h.Kind == "B" ? 0 : h.Kind == "N" ? 1 : int.Parse(h.Kind.Substring(h.Kind.Length - 1));
            bool numbersOptional = h.Kind == "BN2";
            if (p.Length > bools + numbers)
            {
                Error(-108, "Parameter not allowed");
                return null;
            }
            if (p.Length < bools + numbers && !numbersOptional)
            {
                Error(-109, "Missing parameter");
                return null;
            }
            string[] values = new string[bools + numbers];
            if (numbersOptional)
            {
                // ON/OFF alone keeps the numbers set before.
                string before;
                string[] kept = (Settings.TryGetValue(key, out before) ? before : h.PowerOn).Split(',');
                Array.Copy(kept, values, values.Length);
            }
            for (int i = 0; i < p.Length; i++)
            {
                if (i < bools)
                {
                    string b = p[i].ToUpperInvariant();
                    if (b == "ON" || b == "1")
                    {
                        values[i] = "1";
                    }
                    else if (b == "OFF" || b == "0")
                    {
                        values[i] = "0";
                    }
                    else
                    {
                        Error(-104, "Data type error");
                        return null;
                    }
                }
                else
                {
                    double d;
                    if (!double.TryParse(p[i], NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    {
                        Error(-104, "Data type error");
                        return null;
                    }
                    values[i] = d.ToString("R", CultureInfo.InvariantCulture);
                }
            }
            return string.Join(",", values);
        }

        /// <summary>
        /// The header of the dialect the mnemonics name, and the key of its setting.
        /// </summary>
        Header Find(string head, out string key)
        {
            key = null;
            string[] words = head.Split(':');
            foreach (Header h in headers)
            {
                int skip = 0;
                if (h.OptionalRoot && words.Length == h.Keywords.Length + 1)
                {
                    Keyword source = new Keyword { Short = "SOUR", Long = "SOURCE" };
                    string s;
                    if (!Matches(source, words[0], out s))
                    {
                        continue;
                    }
                    skip = 1;
                }
                if (words.Length - skip != h.Keywords.Length)
                {
                    continue;
                }
                StringBuilder sb = new StringBuilder();
                bool all = true;
                for (int i = 0; i < h.Keywords.Length && all; i++)
                {
                    string part;
                    all = Matches(h.Keywords[i], words[i + skip], out part);
                    if (i > 0)
                    {
                        sb.Append(':');
                    }
                    sb.Append(part);
                }
                if (all)
                {
                    key = sb.ToString();
                    return h;
                }
            }
            return null;
        }

        static bool Matches(Keyword k, string word, out string part)
        {
            part = null;
            int end = word.Length;
            while (end > 0 && char.IsDigit(word[end - 1]))
            {
                end--;
            }
            string name = word.Substring(0, end).ToUpperInvariant();
            string suffix = word.Substring(end);
            if (name != k.Short && name != k.Long)
            {
                return false;
            }
            if (suffix.Length > 0 && !k.Suffix)
            {
                return false;
            }
            part = k.Short + (k.Suffix ? (suffix.Length > 0 ? int.Parse(suffix).ToString(CultureInfo.InvariantCulture) : "1") : "");
            return true;
        }

        static void Compile(Header h)
        {
            string pattern = h.Pattern;
            if (pattern.StartsWith("[SOURce]:"))
            {
                h.OptionalRoot = true;
                pattern = pattern.Substring("[SOURce]:".Length);
            }
            h.Keywords = pattern.Split(':').Select(w =>
            {
                bool suffix = w.EndsWith("#");
                string word = suffix ? w.Substring(0, w.Length - 1) : w;
                string shortForm = new string(word.TakeWhile(c => !char.IsLower(c)).ToArray());
                return new Keyword { Short = shortForm, Long = word.ToUpperInvariant(), Suffix = suffix };
            }).ToArray();
            if (h.Run == null && h.Kind == "-")
            {
                h.Run = (s, key) => { };
            }
        }

        void Error(int code, string text)
        {
            // The queue keeps the first errors; the last place reports the overflow.
            string error = code.ToString(CultureInfo.InvariantCulture) + ",\"" + text + "\"";
            if (Log != null)
            {
                Log("   error " + error);
            }
            if (errors.Count < 19)
            {
                errors.Enqueue(error);
            }
            else if (errors.Count == 19)
            {
                errors.Enqueue("-350,\"Queue overflow\"");
            }
        }

        string NextError()
        {
            return errors.Count > 0 ? errors.Dequeue() : "0,\"No error\"";
        }

        /// <summary>
        /// Clears the harmonics of the phase quantity the key names (PHAS1:VOLT:MHAR:CLE).
        /// </summary>
        static void ClearHarmonics(Scpi s, string key)
        {
            string prefix = key.Substring(0, key.Length - "CLE".Length) + "HARM";
            foreach (string k in s.Settings.Keys.Where(k => k.StartsWith(prefix)).ToList())
            {
                s.Settings.Remove(k);
            }
        }

        static Header H(string pattern, string kind, string powerOn)
        {
            return new Header { Pattern = pattern, Kind = kind, PowerOn = powerOn };
        }

        static Header H(string pattern, Action<Scpi, string> run)
        {
            return new Header { Pattern = pattern, Kind = "-", Run = run };
        }

        static List<Header> Common()
        {
            return new List<Header>
            {
                H("*IDN", "Q", null),
                H("SYSTem:ERRor", "Q", null),
            };
        }

        /// <summary>
        /// Meatest M133 (MeatestNewKalibrator on a serial line, MeatestNewKalibrator2 behind the
        /// bridge, the calibration forms' PACE/PHAR points).
        /// </summary>
        static List<Header> MeatestM133()
        {
            List<Header> l = Common();
            l.Add(H("*REM", (s, k) => s.Remote = true));
            l.Add(H("SYST:REM", (s, k) => s.Remote = true));
            l.Add(H("SYST:LOC", (s, k) => s.Remote = false));
            // The stand-in's own query (no M133 command): the output function in use, for DeviceStandIn -calibrator.
            l.Add(new Header { Pattern = "FUNCtion", Kind = "Q", Answer = s => s.Function });
            l.Add(H("OUTP:STAT", "B", "0"));
            l.Add(H("OUTP:CURC", "B", "0"));
            l.Add(H("PAC:FREQ", "N", "50"));
            l.Add(H("PAC:VOLT", "N", "0"));
            l.Add(H("PAC:CURR", "N", "0"));
            l.Add(H("PAC:PHAS", "N", "0"));
            l.Add(H("PACE:FREQ", "N", "50"));
            l.Add(H("EAC:VOLT", "N", "0"));
            l.Add(H("EAC:CURR", "N", "0"));
            l.Add(H("EAC:TIME", "N", "0"));
            foreach (string node in new[] { "PACE", "PHAR" })
            {
                foreach (string q in new[] { "VOLT", "CURR" })
                {
                    l.Add(H(node + ":" + q + "#", "N", "0"));
                    l.Add(H(node + ":" + q + "#:PHAS", "N", "0"));
                    l.Add(H(node + ":" + q + "#:ENAB", "B", "0"));
                    if (node == "PHAR")
                    {
                        l.Add(H(node + ":" + q + "#:HARM#", "N", "0"));
                    }
                }
            }
            return l;
        }

        /// <summary>
        /// The older Meatest command set (MeatestNewKalibrator's *Old methods).
        /// </summary>
        static List<Header> MeatestOld()
        {
            List<Header> l = Common();
            l.Add(H("*REM", (s, k) => s.Remote = true));
            l.Add(H("FUNC", "E:SIN|DC", "SIN"));
            l.Add(H("FREQ", "N", "50"));
            l.Add(H("VOLT", "N", "0"));
            l.Add(H("CURR", "N", "0"));
            l.Add(H("POWE:VOLT", "N", "0"));
            l.Add(H("POWE:CURR", "N", "0"));
            l.Add(H("POWE:PHAS", "N", "0"));
            l.Add(H("OUTP", "B", "0"));
            return l;
        }

        /// <summary>
        /// Fluke 6100A (FlukeKalibrator and the calibration forms' harmonics, flicker, dips and
        /// interharmonics).
        /// </summary>
        static List<Header> Fluke6100A()
        {
            List<Header> l = Common();
            l.Add(H("OUTPut", "B", "0"));
            l.Add(H("FREQuency", "N", "50"));
            l.Add(H("UNIT:ANGLe", "E:DEG", "DEG"));
            l.Add(H("UNIT:MHARmonics:VOLTage", "E:ABS", "ABS"));
            l.Add(H("UNIT:MHARmonics:CURRent", "E:ABS", "ABS"));
            l.Add(H("UNIT:FLICker:VOLTage:FREQuency", "E:HZ|CPM", "HZ"));
            foreach (string q in new[] { "VOLTage", "CURRent" })
            {
                string p = "[SOURce]:PHASe#:" + q;
                l.Add(H(p, "B", "0"));
                l.Add(H(p + ":RANGe", "N2", q == "VOLTage" ? "23,336" : "0.5,5"));
                l.Add(H(p + ":MHARmonics", "B", "0"));
                l.Add(H(p + ":MHARmonics:AMPLitude", "N", "0"));
                l.Add(H(p + ":MHARmonics:HARM#", "N2", "0,0"));
                l.Add(H(p + ":MHARmonics:CLEar", ClearHarmonics));
            }
            string v = "[SOURce]:PHASe#:VOLTage";
            l.Add(H(v + ":FLICker:STATe", "B", "0"));
            l.Add(H(v + ":FLICker:FREQuency", "N", "0"));
            l.Add(H(v + ":FLICker:FREQuency:UNIT", "E:HZ|CPM", "HZ"));
            l.Add(H(v + ":FLICker:SHAPe", "E:SIN|SQU", "SIN"));
            l.Add(H(v + ":FLICker:DEPTh", "N", "0"));
            l.Add(H(v + ":IHAR:STATe", "B", "0"));
            l.Add(H(v + ":IHAR:SIGN#", "BN2", "0,0,0"));
            l.Add(H(v + ":DIP:STATe", "B", "0"));
            l.Add(H(v + ":DIP:ENV", "N5", "0,0,0,0,0"));
            return l;
        }
    }
}
