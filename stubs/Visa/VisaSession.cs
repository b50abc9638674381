// Stand-in for a VISA I/O session and the instrument behind it (a device that can't be had here).
// It keeps the settings that SCPI commands write ("HEADER value") and answers a query ("HEADER?") with the value last
// written under that header, by these general rules:
// - Headers: a mnemonic is kept under its SCPI short form whatever the letter case it was sent in (its first four
//   letters, three where the fourth is a vowel; a mnemonic of four letters or fewer is its own short form; a numeric
//   suffix is kept), so ":VOLTage:OFFSet" and "VOLT:OFFS?" meet. ON/OFF are kept as 1/0.
// - Units: a number written with a unit suffix (Hz, V, s, A, W, PCT, DB, DBM, OHM, UI) is answered as the number; a power
//   (":POWer") written in V (rms) is answered in dBm into 50 ohm.
// - Channel lists: a setting whose last argument is a channel list ("VOLT 5,(@1)", "OUTP ON,(@1,2)") is kept per
//   channel; a query with a list ("VOLT? (@2)", "VOLT? MAX,(@2)") answers per channel, the channels' answers joined by ",".
// - Channel selection: after "INST:NSEL n" or "INST:SEL OUTn" the settings and queries of other than the INST, SYST and
//   common (*) headers are kept for the selected output.
// - Identifiers: a setting whose first argument is a quoted identifier followed by a value ("HEADER 'M1.DataOut1',value")
//   is kept per identifier; a query with an identifier answers that setting, else the header's own.
// - Query arguments: a query's other arguments (MIN, MAX, DEF, a register number, ...) are answered from what a set-up
//   wrote for that query, never from the present setting, and with 0 when nothing was set up.
// - Set-up: "QUERY? ARGUMENTS -> ANSWER" (e.g. ":VOLT? MAX,(@2) -> 20", ":SYST:CHAN? -> 2") makes the instrument answer
//   that query so; "*IDN text" and "*OPT text" set up the identity and the options. Without a set-up "*IDN?" names the
//   stand-in.
// - Reset: "*RST" clears the settings and brings back what the set-up wrote.
// - Blocks: a binary block written under a header is kept under the header and the arguments before the block, and a
//   query of that header with those arguments (or more) answers it as the same block.
// - Errors: the error queue (a header ending in SYST:ERR, such as "SYST:ERR?" or ":MEAS:SYST:ERR?") reports no error.
// The instrument at an address keeps its settings and set-up from one session to the next.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace TelbeRen.ValiFrame.Visa
{
    public sealed class VisaSession
    {
        private sealed class Instrument
        {
            public readonly Dictionary<string, string> Settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public readonly Dictionary<string, string> SetUp = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public string SelectedOutput;
        }

        private static readonly Dictionary<string, Instrument> s_Instruments = new Dictionary<string, Instrument>();
        private static readonly Encoding s_Bytes = Encoding.GetEncoding("ISO-8859-1");
        private static readonly Regex s_NumberWithUnit = new Regex(@"^([-+]?(?:\d+\.?\d*|\.\d+)(?:E[-+]?\d+)?)\s*(HZ|V|S|A|W|PCT|DBM|DB|OHM|UI)$", RegexOptions.IgnoreCase);
        private static readonly Regex s_ChannelList = new Regex(@",?\s*\(@([^)]*)\)\s*$");
        private readonly Instrument m_instrument;
        private readonly Queue<string> m_answers = new Queue<string>();

        private TimeSpan m_timeout;

        private VisaSession(string address, TimeSpan timeOut)
        {
            Address = address;
            m_timeout = timeOut;
            lock (s_Instruments)
            {
                if (!s_Instruments.TryGetValue(address, out m_instrument))
                    s_Instruments[address] = m_instrument = new Instrument();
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
                int arrow = text.IndexOf(" -> ", StringComparison.Ordinal);
                if (arrow > 0)
                {
                    string[] query = SplitHeader(text.Substring(0, arrow));
                    foreach (string key in Keys(query[0].TrimEnd('?'), query[1], false))
                        m_instrument.SetUp[key] = text.Substring(arrow + 4).Trim();
                    continue;
                }
                string[] headerAndArguments = SplitHeader(text);
                string header = headerAndArguments[0], arguments = headerAndArguments[1];
                if (header.EndsWith("?"))
                    m_answers.Enqueue(Answer(header.TrimEnd('?'), arguments));
                else if (header == "*RST")
                {
                    m_instrument.Settings.Clear();
                    m_instrument.SelectedOutput = null;
                }
                else if (header == "*IDN" || header == "*OPT")
                    m_instrument.SetUp[header] = arguments;
                else if (arguments.Length > 0)
                    Set(header, arguments, null);
            }
        }

        /// <summary> A command that ends in a block header, followed by the block's bytes: the block is kept under the
        /// header and the arguments before it. </summary>
        public void Write(string command, byte[] block)
        {
            string[] headerAndArguments = SplitHeader(command.Trim());
            string arguments = headerAndArguments[1];
            int hash = arguments.LastIndexOf('#');
            Set(headerAndArguments[0], arguments.Substring(0, hash).Trim().TrimEnd(',').Trim(), arguments.Substring(hash) + s_Bytes.GetString(block));
        }

        public string ReadLine()
        {
            if (m_answers.Count == 0) throw new TimeoutException("VISA read timed out: no query pending on " + Address);
            return m_answers.Dequeue() + "\n";
        }

        /// <summary> The pending answer as the bytes that came over the wire, without the line end. </summary>
        public byte[] ReadBytes()
        {
            return s_Bytes.GetBytes(ReadLine().TrimEnd('\n'));
        }

        private void Set(string header, string arguments, string block)
        {
            string address = "";
            if (block != null)
                address = arguments;
            else if (!s_ChannelList.IsMatch(arguments))
            {
                int quoteEnd = arguments.Length > 0 && (arguments[0] == '\'' || arguments[0] == '"') ? arguments.IndexOf(arguments[0], 1) : -1;
                if (quoteEnd > 0 && arguments.Substring(quoteEnd + 1).TrimStart().StartsWith(","))
                {
                    address = arguments.Substring(0, quoteEnd + 1);
                    arguments = arguments.Substring(quoteEnd + 1).TrimStart(',', ' ');
                }
            }
            string value = block ?? Value(header, s_ChannelList.Replace(arguments, ""));
            if (header == "INST:NSEL" || header == "INST:SEL")
            {
                Match outputNumber = Regex.Match(value, @"\d+$");
                m_instrument.SelectedOutput = outputNumber.Success ? outputNumber.Value : value;
            }
            foreach (string key in Keys(header, address + ChannelListOf(arguments), true))
                m_instrument.Settings[key] = value;
        }

        private string Answer(string header, string arguments)
        {
            string value;
            if (Regex.IsMatch(header, @"(^|:)SYST:ERR(:NEXT)?$") && !m_instrument.Settings.ContainsKey(header)) return "0,\"No error\"";
            List<string> answers = new List<string>();
            string[] argumentList = SplitArguments(s_ChannelList.Replace(arguments, ""));
            // the setting written with these arguments, or with their leading part (a block's address, an identifier);
            // a query's own arguments such as MIN or MAX are answered only from a set-up
            bool identifier = argumentList.Length > 0 && (argumentList[0].StartsWith("'") || argumentList[0].StartsWith("\""));
            foreach (string channel in Channels(arguments))
            {
                string answer = null;
                for (int count = argumentList.Length; answer == null && count >= (identifier || argumentList.Length == 0 ? 0 : 1); count--)
                {
                    string address = string.Join(",", argumentList.Take(count)), key = Key(header, address, channel, true);
                    if (m_instrument.Settings.TryGetValue(key, out value) || m_instrument.SetUp.TryGetValue(key, out value)
                        || m_instrument.SetUp.TryGetValue(Key(header, address, channel, false), out value))
                        answer = value;
                }
                answers.Add(answer ?? (header == "*IDN" ? "VISA stand-in," + Address + ",0,0" : "0"));
            }
            return string.Join(",", answers);
        }

        // the keys of a setting or query: one per channel of its channel list, else one
        private IEnumerable<string> Keys(string header, string arguments, bool forSelectedOutput)
        {
            string address = string.Join(",", SplitArguments(s_ChannelList.Replace(arguments, "")));
            return Channels(arguments).Select(channel => Key(header, address, channel, forSelectedOutput)).ToList();
        }

        private string Key(string header, string address, string channel, bool forSelectedOutput)
        {
            string key = address.Length > 0 ? header + " " + address : header;
            if (channel != null) key += " (@" + channel + ")";
            if (forSelectedOutput && m_instrument.SelectedOutput != null && !header.StartsWith("*") && !header.StartsWith("INST") && !header.StartsWith("SYST"))
                key += " [OUTPUT " + m_instrument.SelectedOutput + "]";
            return key;
        }

        private static IEnumerable<string> Channels(string arguments)
        {
            Match list = s_ChannelList.Match(arguments);
            return list.Success ? list.Groups[1].Value.Split(',').Select(channel => channel.Trim()) : new string[] { null };
        }

        private static string ChannelListOf(string arguments)
        {
            Match list = s_ChannelList.Match(arguments);
            return list.Success ? "(@" + list.Groups[1].Value + ")" : "";
        }

        private static string[] SplitArguments(string arguments)
        {
            return arguments.Trim().Length == 0 ? new string[0] : arguments.Split(',').Select(argument => argument.Trim()).ToArray();
        }

        private static string[] SplitHeader(string text)
        {
            int space = text.IndexOf(' ');
            return new[] { Normalize(space < 0 ? text : text.Substring(0, space)), space < 0 ? "" : text.Substring(space + 1).Trim() };
        }

        // SCPI instruments answer a boolean setting with 1 or 0, and a number without its unit
        private static string Value(string header, string value)
        {
            if (value.Equals("ON", StringComparison.OrdinalIgnoreCase)) return "1";
            if (value.Equals("OFF", StringComparison.OrdinalIgnoreCase)) return "0";
            Match number = s_NumberWithUnit.Match(value);
            if (!number.Success) return value;
            if (number.Groups[2].Value.ToUpperInvariant() == "V" && (header == "POW" || header.EndsWith(":POW")))
            {
                double volts = double.Parse(number.Groups[1].Value, CultureInfo.InvariantCulture);
                return (10 * Math.Log10(volts * volts / 50 / 1e-3)).ToString("R", CultureInfo.InvariantCulture);
            }
            return number.Groups[1].Value;
        }

        // a mnemonic is kept under its SCPI short form: ":FREQuency", ":FREQUENCY" and "FREQ" are "FREQ", "POWer" is "POW"
        private static string Normalize(string header)
        {
            bool query = header.EndsWith("?");
            string[] mnemonics = header.TrimEnd('?').TrimStart(':').Split(':');
            for (int i = 0; i < mnemonics.Length; i++)
            {
                string letters = mnemonics[i].TrimEnd("0123456789".ToCharArray()).ToUpperInvariant();
                string suffix = mnemonics[i].Substring(letters.Length);
                if (letters.Length > 4 && !letters.StartsWith("*"))
                    letters = "AEIOU".IndexOf(letters[3]) >= 0 ? letters.Substring(0, 3) : letters.Substring(0, 4);
                mnemonics[i] = letters + suffix;
            }
            return string.Join(":", mnemonics) + (query ? "?" : "");
        }
    }
}
