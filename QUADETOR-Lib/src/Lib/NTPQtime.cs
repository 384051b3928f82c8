/*
 * Runs "ntpq -p" and reads the delay, offset and jitter of the selected time source from its
 * output. Update resets the results to NaN and invalid, captures standard output, keeps the
 * non-empty lines in output, and reads the last three columns of the first line starting with "*".
 * validValue and errorString report whether ntpq ran and produced any lines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace QUADETOR.Lib
{
    public class NTPQtime
    {
        public bool validValue;
        public string errorString = "OK";
        public float jitter = Single.NaN;
        public float offset = Single.NaN;
        public float delay = Single.NaN;

        public List<string> output = new List<string>();

        public NTPQtime()
        {
        }
        /// <summary>
        /// Returns true once any output lines exist, even when no line starts with "*" or that line
        /// lacks ten columns. In those cases the three values stay NaN.
        /// </summary>
        public bool Update()
        {
            try
            {
                errorString = "ntpq sluzba nebezi kontaktujte petra novaka";
                validValue = false;
                jitter = float.NaN;
                offset = float.NaN;
                delay = float.NaN;

                Process p = new Process();

                ProcessStartInfo psi = new ProcessStartInfo();
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                psi.FileName = "ntpq.exe";
                psi.Arguments = "-p";
                psi.RedirectStandardOutput = true;
                psi.UseShellExecute = false;


                p.StartInfo = psi;
                p.Start();
                p.WaitForExit();

                // CRLF line breaks become separators. Blank lines turn into empty entries, which
                // are skipped below.
                string[] s = p.StandardOutput.ReadToEnd().Replace("\r\n", "|").Split('|');

                // Fewer than three pieces is treated the same as ntpq not running.
                if (s.Length < 3)
                {
                    errorString = "ntpq sluzba nebezi kontaktujte petra novaka";
                    validValue = false;
                    return false;
                }

                output.Clear();

                for (int c = 0; c < s.Length; c++)
                {
                    if (string.IsNullOrEmpty(s[c]))
                        continue;

                    output.Add(s[c]);
                }

                if (output.Count <= 0)
                {
                    errorString = "nebyl nalezen zadny bezici ntpq server kontaktujte petra novaka";
                    validValue = false;
                    return false;
                }

                errorString = "OK";
                validValue = true;

                for (int c = 0; c < output.Count; c++)
                {
                    if (!output[c].StartsWith("*"))
                        continue;

                    // For example, "*srv .PPS. 1 u 33 64 377 0.512 -0.031 0.015" splits into ten
                    // fields, giving delay 0.512, offset -0.031 and jitter 0.015, all converted
                    // with Zapamatuj.ToFloat.
                    s = output[c].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                    // Uses break rather than continue, so only the first starred line is ever
                    // examined.
                    if (s.Length != 10)
                        break;

                    jitter = Zapamatuj.ToFloat(s[s.Length - 1]);
                    offset = Zapamatuj.ToFloat(s[s.Length - 2]);
                    delay = Zapamatuj.ToFloat(s[s.Length - 3]);
                    break;
                }
                return true;

            }
            catch (Exception ex)
            {
                // The length of the exception message, not its text, is appended to the error
                // string.
                errorString = "ntpq sluzba nebezi kontaktujte petra novaka" + ex.Message.Length.ToString();
                validValue = false;
                return false;
            }
        }
    }
}
