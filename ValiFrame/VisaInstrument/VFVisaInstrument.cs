using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Exceptions;
using TelbeRen.ValiFrame.Logging;
using TelbeRen.ValiFrame.Visa;

namespace TelbeRen.ValiFrame.VisaInstrument
{
    /// <summary> An instrument driven by SCPI commands over a VISA session. </summary>
    public abstract class VFVisaInstrument : VFBaseInstrument
    {
        protected VisaSession m_Visa;
        private List<string> m_Transaction;

        protected VFVisaInstrument() : this("")
        {
        }

        protected VFVisaInstrument(string name) : base(name)
        {
            Log = new VFLogger(name);
        }

        public VFLogger Log { get; private set; }
        /// <summary> The query that asks the instrument for its next error. </summary>
        public string ErrorQueryString { get; set; } = "SYST:ERR?";
        /// <summary> Answer of the error query when the instrument has no error to report; quotes around its text don't count. </summary>
        public string DefaultNoErrorString { get; set; } = "0,\"No error\"";
        public override bool Connected => m_Visa != null;
        public string Identity { get; private set; }

        protected override void ConnectSpecific(string address, TimeSpan timeOut, bool queryIdentity, bool performReset)
        {
            m_Visa = VisaSession.Open(address, timeOut);
            if (performReset) SendCommand("*RST");
            if (queryIdentity) Identify();
        }

        /// <summary> How long a read waits for the instrument's answer. </summary>
        public TimeSpan TimeOut
        {
            get { return m_Visa != null ? m_Visa.GetTimeout() : m_timeOut.Value; }
            set
            {
                m_timeOut.Value = value;
                m_Visa?.SetTimeout(value);
            }
        }

        /// <summary> Empties the instrument's error queue (and status), so later error queries see only new errors. </summary>
        public void ClearErrorQueue()
        {
            SendCommandWithoutErrorQuery("*CLS");
        }

        public override void Disconnect()
        {
            m_Visa = null;
        }

        public override void Clear()
        {
            SendCommand("*CLS");
        }

        /// <summary> Asks the instrument who it is; false when it gives no answer. </summary>
        public override bool Identify()
        {
            Identity = QueryString("*IDN?");
            string[] fields = Identity.Split(',');
            if (fields.Length >= 4) // maker, model, serial number, revision
            {
                m_model.Value = fields[1].Trim();
                m_serialNumber.Value = fields[2].Trim();
                m_Revision.Value = fields[3].Trim();
            }
            return Identity.Length > 0;
        }

        public override void Reset()
        {
            SendCommand("*RST");
        }

        /// <summary> Runs the instrument's self test (*TST?); true when it passes (answers 0). </summary>
        public override bool SelfTest()
        {
            return QueryInt("Self test", "*TST?") == 0;
        }

        /// <summary> From here to ExecuteTransaction, commands are collected and then sent as one line. </summary>
        public void BeginTransaction()
        {
            m_Transaction = new List<string>();
        }

        public bool IsTransactionActive()
        {
            return m_Transaction != null;
        }

        /// <summary> Drops the commands collected since BeginTransaction. </summary>
        public void ClearTransaction()
        {
            m_Transaction = null;
        }

        /// <summary> Sends the commands collected since BeginTransaction, separated by ';', and checks for an error once. </summary>
        public void ExecuteTransaction()
        {
            List<string> commands = m_Transaction;
            m_Transaction = null;
            if (commands != null && commands.Count > 0) SendCommand(string.Join(";", commands));
        }

        /// <summary> Sends command, then asks for the instrument's error; throws when it reports one. </summary>
        public void SendCommand(string command)
        {
            if (m_Transaction != null)
            {
                m_Transaction.Add(command);
                return;
            }
            SendCommandWithoutErrorQuery(command);
            QueryError(command);
        }

        public void SendCommandWithoutErrorQuery(string command)
        {
            m_Visa.Write(command);
        }

        /// <summary> Sends command followed by data as an IEEE 488.2 definite-length block (#, digit count, length, bytes). </summary>
        public void SendBlock(string command, byte[] data)
        {
            m_Visa.Write(command + CreateIEEEBlockHeader(data.Length), data);
        }

        /// <summary> The header of an IEEE 488.2 definite-length block holding data: "#", the number of length digits, the length. </summary>
        public static string CreateIEEEBlockHeader(string data)
        {
            return CreateIEEEBlockHeader(data.Length);
        }

        private static string CreateIEEEBlockHeader(int dataLength)
        {
            string length = dataLength.ToString(CultureInfo.InvariantCulture);
            return "#" + length.Length + length;
        }

        /// <summary> Sends 16 bit values as a block, most significant byte first (the instrument's normal byte order). </summary>
        public virtual void SendBlock(string command, short[] data)
        {
            byte[] bytes = new byte[data.Length * 2];
            for (int i = 0; i < data.Length; i++)
            {
                bytes[2 * i] = (byte)(data[i] >> 8);
                bytes[2 * i + 1] = (byte)data[i];
            }
            SendBlock(command, bytes);
        }

        public string QueryString(string query)
        {
            string answer = QueryStringWithoutErrorQuery(query);
            QueryError(query);
            return answer;
        }

        public string QueryStringWithoutErrorQuery(string query)
        {
            m_Visa.Write(query);
            return m_Visa.ReadLine().Trim();
        }

        /// <summary> Queries an IEEE 488.2 definite-length block (#, digit count, length, bytes) and gives its bytes. </summary>
        public byte[] QueryUInt8Array(string name, string query)
        {
            m_Visa.Write(query);
            byte[] answer = m_Visa.ReadBytes();
            QueryError(query);
            if (answer.Length < 2 || answer[0] != '#' || !char.IsDigit((char)answer[1]))
                throw new FormatException(string.Format("{0}: '{1}' answered no binary block", name, query));
            int digits = answer[1] - '0';
            int length = int.Parse(Encoding.ASCII.GetString(answer, 2, digits), CultureInfo.InvariantCulture);
            byte[] data = new byte[length];
            Array.Copy(answer, 2 + digits, data, 0, length);
            return data;
        }

        private void QueryError(string command)
        {
            string error = QueryStringWithoutErrorQuery(ErrorQueryString);
            if (error.Replace("\"", "") != DefaultNoErrorString.Replace("\"", ""))
                throw new VFInstrumentException(string.Format("{0}: {1}", command, error));
        }

        public int QueryInt(string name, string query)
        {
            return (int)Math.Round(QueryDouble(name, query));
        }

        /// <summary> Queries a switch that the instrument answers with 1/0 or ON/OFF. </summary>
        public bool QueryBool(string name, string query)
        {
            return IsOn(QueryString(query));
        }

        /// <summary> How a SCPI instrument answers "switched on": 1 or ON. </summary>
        internal static bool IsOn(string answer)
        {
            return answer == "1" || answer.Equals("ON", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary> Queries a number; name tells the quantity in the error when the answer is no number. Offline it gives 0. </summary>
        public double QueryDouble(string name, string query)
        {
            if (!Connected) return 0;
            string answer = QueryString(query);
            double value;
            if (!double.TryParse(answer, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                throw new FormatException(string.Format("{0}: '{1}' answered '{2}', which is no number", name, query, answer));
            return value;
        }
    }
}
