// Stand-in for a VISA I/O session and the instrument behind it (a device that can't be had here).
// It keeps the settings that SCPI commands write ("HEADER value") and answers a query ("HEADER?")
// with the value last written under that header (long and short SCPI forms alike); "*RST" clears the state. The identity
// ("*IDN?") and options ("*OPT?") are what a set-up wrote as "*IDN text" and "*OPT text"; "*RST" keeps them, and
// without one "*IDN?" names the stand-in.
// A setting whose first argument is a quoted identifier ("HEADER 'M1.DataOut1',value") is kept per identifier.
// The instrument at an address keeps its settings from one session to the next.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TelbeRen.ValiFrame.Visa
{
    public sealed class VisaSession
    {
        private static readonly Dictionary<string, Dictionary<string, string>> s_Instruments = new Dictionary<string, Dictionary<string, string>>();
        private readonly Dictionary<string, string> m_settings;
        private readonly Queue<string> m_answers = new Queue<string>();

        private TimeSpan m_timeout;

        private VisaSession(string address, TimeSpan timeOut)
        {
            Address = address;
            m_timeout = timeOut;
            lock (s_Instruments)
            {
                if (!s_Instruments.TryGetValue(address, out m_settings))
                    s_Instruments[address] = m_settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            }
        }

        public string Address { get; private set; }

        public TimeSpan GetTimeout()
        {
            return m_timeout;
        }

        public void SetTimeout(TimeSpan timeOut)
        {
            m_timeout = timeOut;
        }

        public static VisaSession Open(string address, TimeSpan timeOut)
        {
            if (string.IsNullOrWhiteSpace(address)) throw new ArgumentException("No VISA address given");
            return new VisaSession(address, timeOut);
        }

        public void Write(string command)
        {
            foreach (string part in command.Split(';'))
            {
                string text = part.Trim();
                if (text.Length == 0) continue;
                int space = text.IndexOf(' ');
                string header = Normalize(space < 0 ? text : text.Substring(0, space));
                string arguments = space < 0 ? "" : text.Substring(space + 1).Trim();
                // a setting of one channel or module, named by a quoted identifier before its value ("HEADER 'M1.DataOut1',value"),
                // is kept per identifier; a query with an identifier ("HEADER? 'M1.DataOut1'") answers that setting, else the header's
                int quoteEnd = arguments.StartsWith("'") ? arguments.IndexOf('\'', 1) : -1;
                string identifier = quoteEnd > 0 ? arguments.Substring(0, quoteEnd + 1) : null;
                if (header.EndsWith("?"))
                {
                    string plain = header.TrimEnd('?');
                    m_answers.Enqueue(Answer(identifier != null && m_settings.ContainsKey(plain + " " + identifier) ? plain + " " + identifier : plain));
                    continue;
                }
                if (identifier != null && arguments.Substring(quoteEnd + 1).TrimStart().StartsWith(","))
                {
                    header += " " + identifier;
                    arguments = arguments.Substring(quoteEnd + 1).TrimStart(',', ' ');
                }
                if (header == "*RST")
                    foreach (string key in m_settings.Keys.Where(key => key != "*IDN" && key != "*OPT").ToList())
                        m_settings.Remove(key);
                else if (arguments.Length > 0)
                    m_settings[header] = Boolean(arguments);
            }
        }

        /// <summary> A command that ends in a block header, followed by the block's bytes; the bytes are taken and dropped. </summary>
        public void Write(string command, byte[] block)
        {
            Write(command);
        }

        public string ReadLine()
        {
            if (m_answers.Count == 0) throw new TimeoutException("VISA read timed out: no query pending on " + Address);
            return m_answers.Dequeue() + "\n";
        }

        /// <summary> The pending answer as the bytes that came over the wire, without the line end. </summary>
        public byte[] ReadBytes()
        {
            return Encoding.GetEncoding("ISO-8859-1").GetBytes(ReadLine().TrimEnd('\n'));
        }

        private string Answer(string header)
        {
            string value;
            if (m_settings.TryGetValue(header, out value)) return value;
            if (header == "*IDN") return "VISA stand-in," + Address + ",0,0";
            if (header == "SYST:ERR") return "0,\"No error\"";
            return "0";
        }

        // SCPI instruments answer a boolean setting with 1 or 0
        private static string Boolean(string value)
        {
            if (value.Equals("ON", StringComparison.OrdinalIgnoreCase)) return "1";
            if (value.Equals("OFF", StringComparison.OrdinalIgnoreCase)) return "0";
            return value;
        }

        // a mnemonic written in long form (":FREQuency") is kept under its short form (uppercase part, "FREQ")
        private static string Normalize(string header)
        {
            string[] mnemonics = header.TrimStart(':').Split(':');
            for (int i = 0; i < mnemonics.Length; i++)
                if (mnemonics[i].Any(char.IsLower))
                    mnemonics[i] = new string(mnemonics[i].Where(c => !char.IsLower(c)).ToArray());
            return string.Join(":", mnemonics);
        }
    }
}
