using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Utilities;
using TelbeRen.ValiFrame.Logging;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using TelbeRen.ValiFrame.VFGlobals;

namespace TelbeRen.ValiFrame.APhyBerReader
{
    /// <summary>
    ///     Implements the interface <see cref="IAPhyHost" /> to access the A-Phy via the host application
    ///     of the Valens evaluation board.
    /// </summary>
    public class ValensHost : IAPhyHost
    {
        #region Constants and Fields

        private DutAccess m_DutAccess;
        private ValensEvkChannelsE m_EvkChannel;
        private HostConfigurationE m_HostConfiguration;
        private const string LogicalAddress = "28-28";
        private string m_LogicalAddress;
        private ushort m_Port;
         

        /// <summary>Result Separator to be Splitted from Host Output</summary>
        private const string ResultSeparator = "  ";
         

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets the name of the executable.
        /// </summary>
        /// <value>The name of the executable.</value>
        public string Executable { get; set; }

        /// <summary>
        ///     Gets or sets the full path of the executable.
        /// </summary>
        /// <value>The full path of the executable.</value>
        public string ExecutablePath { get; set; }

        /// <summary>
        ///     Gets or sets the bit error test register.
        /// </summary>
        /// <value>The bit error test register.</value>
        public string Address { get; set; }

        /// <summary>
        ///     Gets or sets the number of bytes to read or write.
        /// </summary>
        /// <value>The number of bytes to read or write.</value>
        public int Bytes { get; set; }

        /// <summary>
        ///     Gets or sets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public string[] Parameters { get; set; }

        #endregion
         

        #region Implementation of IAPhyHost

        /// <summary>
        /// Initializes the communication of the port, specified while DUT is connected  
        /// </summary>
        /// <param name="port">The port.</param>
        /// <param name="hostConfiguration">The host configuration.</param> 
        public void Initialize(ushort port, HostConfigurationE hostConfiguration)
        {
            if (VFUtilities.IsNullOrEmpty(ExecutablePath) || !System.IO.File.Exists(ExecutablePath))
            {
                throw new VFException("ExecutablePath is not defined");
            }

            Executable = System.IO.Path.GetFileName(ExecutablePath);
            Parameters = new[] { $"/aardvark/i2c-{port}", "--i2c-pair" };
            m_EvkChannel = ValensEvkChannelsE.Channel1;
            m_DutAccess = new DutAccess(System.IO.Path.GetDirectoryName(ExecutablePath) ?? throw new InvalidOperationException());
            Address = "9006111C";
            Bytes = 4;
            m_LogicalAddress = LogicalAddress;
            m_HostConfiguration = hostConfiguration;
            m_Port = port;

            CheckCorrectAPhyDeviceConnected(port);
        }

        private void CheckCorrectAPhyDeviceConnected(ushort port)
        {
            const string commandFormat = "deviceinfo /aardvark/i2c-{0} --i2c-pair 28-28";
            var result = m_DutAccess.RunHost(Executable, string.Format(commandFormat, port));
            bool isExpectedDevice;
            string detectDeviceString = "";
            switch (m_HostConfiguration)
            {
                case HostConfigurationE.ForLp:
                    detectDeviceString = "VA7031";
                    isExpectedDevice = result.Contains(detectDeviceString);
                    break;
                case HostConfigurationE.ForDut:
                    detectDeviceString = "VA7044";
                    isExpectedDevice = result.Contains(detectDeviceString);
                    break;
                default:
                    isExpectedDevice = false;
                    break;
            }

            if (!isExpectedDevice)
            {
                throw new VFException(
                    $"Could not detect correct A-PHY device ({detectDeviceString}) connected to the aardvark at port {port}");
            }
        }

        /// <summary>
        /// Verifies the selected gear is same in Host mode
        /// </summary>
        /// <param name="gear">The gear.</param>
        public bool VerifySelectedGear(int gear)
        {
            Guard.ThrowIf.OutOfRange(gear, 1, 5, nameof(gear));
            const int baseAddress = 0x9005;
            var address = (baseAddress + (m_Port * 0x800)).ToString("X");
            string result = m_DutAccess.RunHost(Executable,
                $"acmd-read {Parameters[0]} {address} --read-data-len {Bytes} {Parameters[1]} {m_LogicalAddress}");
            var selectedGearValue = (Convert.ToInt32(ParseResultValue(result)[1], 16) & 0x7);
            VFLogger.Instance.Info($"Gear read from Link Partner: {selectedGearValue}");
            return gear == selectedGearValue;
        }

        /// <summary>
        /// Returns Host parameters for Reading PHY registers
        /// </summary>
        public string ReadParameters()
        {
            return
            $"read {Parameters[0]} {Address} --read-data-len {Bytes} {Parameters[1]} {m_LogicalAddress}";
        }

        /// <summary>
        /// Returns Host parameters for writing PHY registers
        /// </summary>
        /// <param name="data">The data.</param>
        public string WriteParameters(string data)
        {
            return
            @"write " + Parameters[0] + " " + Address + " " + data + " " + Parameters[1] + " " + m_LogicalAddress;
        }

        /// <summary>
        /// Parses the result value which is generated while PHY register reading or writing
        /// </summary>
        /// <param name="result">The output received from host</param>
        public string[] ParseResultValue(string result)
        {
            var output = result.Split(new[] { ResultSeparator }, StringSplitOptions.RemoveEmptyEntries);
            const string regexMatchTemplate = @".*Status: ([_A-Z]+)(, Value: ([0-9A-Z]{";
            var regex = new Regex(regexMatchTemplate + Bytes * 2 + @"}))?", RegexOptions.None, VFGlobals.Globals.DefaultRegexTimeout);
            string[] resultMatch = { string.Empty, string.Empty };
            foreach (var line in output)
            {
                var matchResult = regex.Matches(line).Cast<Match>().FirstOrDefault(m => m.Groups.Count > 1);
                if (matchResult == null)
                {
                    continue;
                }

                resultMatch[0] = matchResult.Groups[1].Value;
                if (matchResult.Groups.Count > 3)
                {
                    resultMatch[1] = matchResult.Groups[3].Value;
                }

                break;
            }

            return resultMatch;
        }

        /// <summary>
        /// Configures Bist packets to transmit to link partner
        /// </summary>
        /// <param name="registerValue">value to set for register</param>
        public void ConfigureBistGenerator(string registerValue)
        {
            EnsureBistIsStopped();

            LogInfoAndWriteCommand("Configuring BIST generator", registerValue);
            Address = ValensRegisterAddresses.BistTxPacketControlAddress().ToString("X");
            Bytes = 4;
            m_LogicalAddress = LogicalAddress;

            m_DutAccess.RegisterWrite(this, registerValue);

            Address = ValensRegisterAddresses.BistTxPacketDelayMinAddress().ToString("X");
            m_LogicalAddress = LogicalAddress;
            m_DutAccess.RegisterWrite(this, "001F001F");

            ClearCounters();
        }

        /// <summary>
        /// Clears the presaved received/transmitted packet count
        /// </summary>
        private void ClearCounters()
        {
            VFLogger.Instance.Info("Clearing RX and Tx packet counter registers");
            Address = ValensRegisterAddresses.RxCounterClearAddress(m_EvkChannel).ToString("X");
            m_LogicalAddress = LogicalAddress;
            m_DutAccess.RegisterWrite(this, "00000000");
            m_DutAccess.RegisterWrite(this, "000000FF");
            m_DutAccess.RegisterWrite(this, "00000000"); // RX_CounterClear = 0x00

            Address = ValensRegisterAddresses.BistTxMainControlAddress().ToString("X");
            m_LogicalAddress = LogicalAddress;
            m_DutAccess.RegisterWrite(this, "00000017");
            m_DutAccess.RegisterWrite(this, "0000001F");
        }

        /// <summary>
        /// Starts Bist packet transmission to the link partner
        /// </summary>
        public void StartBistGenerator()
        {
            VFLogger.Instance.Info("Starting BIST generator");
            ToggleStartTxBit();
        }

        /// <summary>
        /// Restarts the A-PHY bist generator to avoid the delayed or non-transmission issue
        /// </summary>
        public void RebootGeneratorBlock()
        {
            VFLogger.Instance.Info("Restarting BIST generator");
            Address = ValensRegisterAddresses.BistTxMainControlAddress().ToString("X");
            m_LogicalAddress = LogicalAddress;
            m_DutAccess.RegisterWrite(this, "0000001E");
            m_DutAccess.RegisterWrite(this, "0000001F");
        }

        private void ToggleStartTxBit()
        {
            Address = ValensRegisterAddresses.BistTxPacketControlAddress().ToString("X");
            Bytes = 4;
            m_LogicalAddress = LogicalAddress;
            var startResult = Convert.ToInt64(m_DutAccess.RegisterRead(this), 16);
            startResult ^= (1 << 19); // Toggle BitTX_Start
            m_DutAccess.RegisterWrite(this, startResult.ToString("X"));
        }

        /// <summary>
        /// Stops Bist packet transmission to the link partner
        /// </summary>
        public void StopBistGenerator()
        {
            VFLogger.Instance.Info("Stopping BIST generator");
            EnsureBistIsStopped();
            ClearCounters();
        }

        /// <summary>
        /// Reads the action of Current packet transmission or Stop of the Bist if detected it clears the counters and resets for look of execution
        /// </summary>
        public void EnsureBistIsStopped()
        {
            if (GetTotalTxPackets() != GetTotalTxPackets())
            {
                ToggleStartTxBit();
                EnsureBistIsStopped();
            }
        }

        /// <summary>
        /// Gets the recently received packet counter
        /// </summary>
        public long GetRxTotalPacketsCounter()
        {
            LogInfoAndReadCommand("Reading total received packets.");
            Address = ValensRegisterAddresses.TotalPacketCounterAddress(m_EvkChannel).ToString("X");
            Bytes = 4;
            m_LogicalAddress = LogicalAddress;
            return Convert.ToInt64(m_DutAccess.RegisterRead(this), 16);
        }

        /// <summary>
        /// Gets the receive total number of bits.
        /// </summary>
        public long GetRxTotalBitsCounter()
        {
            LogInfoAndReadCommand("Reading total received bits.");
            var baseAddress = ValensRegisterAddresses.TotalBitsCounterAddress(m_EvkChannel);
            Address = baseAddress.ToString("X");
            Bytes = 4;
            m_LogicalAddress = LogicalAddress;
            var lsb = m_DutAccess.RegisterRead(this);

            Address = (baseAddress + 4).ToString("X");
            return Convert.ToInt64(m_DutAccess.RegisterRead(this) + lsb, 16);
        }

        /// <summary>
        /// Gets the bad CRC packet count.
        /// </summary>
        public long GetRxBadCRCPacketsCount()
        {
            LogInfoAndReadCommand("Reading total received packets with Bad CRC.");
            Address = ValensRegisterAddresses.BadCrcPacketsAddress(m_EvkChannel).ToString("X");
            Bytes = 4;
            m_LogicalAddress = LogicalAddress;
            return Convert.ToInt64(m_DutAccess.RegisterRead(this), 16);
        }

        /// <summary>
        /// Gets the wrong MISSING CRC packet count.
        /// </summary>
        public long GetRxMissingCRCPacketsCount()
        {
            LogInfoAndReadCommand("Reading total received packets with missing CRC.");
            Address = ValensRegisterAddresses.MissingCrcPacketsAddress(m_EvkChannel).ToString("X");
            Bytes = 4;
            m_LogicalAddress = LogicalAddress;
            return Convert.ToInt64(m_DutAccess.RegisterRead(this), 16);
        }

        /// <summary>
        /// Gets the packet error rate.
        /// </summary>
        public long GetRxPacketErrorRate()
        {
            LogInfoAndReadCommand("Reading receiver PER.");
            Address = ValensRegisterAddresses.PerLsbAddress(m_EvkChannel).ToString("X");
            Bytes = 4;
            m_LogicalAddress = LogicalAddress;
            return Convert.ToInt64(m_DutAccess.RegisterRead(this), 16);
        }

        /// <summary>
        /// Gets the bit error rate.
        /// </summary>
        public long GetRxBitErrorRate()
        {
            LogInfoAndReadCommand("Reading receiver BER.");
            Address = ValensRegisterAddresses.BerLsbAddress(m_EvkChannel).ToString("X");
            Bytes = 4;
            m_LogicalAddress = LogicalAddress;
            return Convert.ToInt64(m_DutAccess.RegisterRead(this), 16);
        }

        /// <summary>
        /// Gets the total bit errors
        /// </summary>
        public long GetRxBitErrors()
        {
            LogInfoAndReadCommand("Reading total error bits received.");
            Address = ValensRegisterAddresses.ErrorBitsLSBAddress(m_EvkChannel).ToString("X");
            Bytes = 4;
            m_LogicalAddress = LogicalAddress;
            var bitErrLsb = m_DutAccess.RegisterRead(this);
            Address = ValensRegisterAddresses.ErrorBitsMSBAddress(m_EvkChannel).ToString("X");
            return Convert.ToInt64(m_DutAccess.RegisterRead(this) + bitErrLsb, 16);
        }

        /// <summary>
        /// Reading the configured links transimitted packet count
        /// </summary>
        /// <returns>
        /// The transmitted packet count
        /// </returns>
        public long GetTotalTxPackets()
        {
            LogInfoAndReadCommand("Reading total packets transmitted.");
            Address = ValensRegisterAddresses.TxPacketsAddress().ToString("X");
            Bytes = 4;
            m_LogicalAddress = LogicalAddress;
            return Convert.ToInt64(m_DutAccess.RegisterRead(this), 16);
        }

        /// <summary>
        /// Reading the links connection health level from evkit
        /// </summary>
        public int GetLinkQuality()
        {
            LogInfoAndReadCommand("Reading link quality indicator.");
            Address = ValensRegisterAddresses.LinkQualityRegisterAddress().ToString("X");
            Bytes = 4;
            m_LogicalAddress = LogicalAddress;
            return Convert.ToInt32(m_DutAccess.RegisterRead(this), 16) & 0x7;
        }

        #endregion

        #region Private Methods

        private void LogInfoAndReadCommand(string message)
        {
            VFLogger.Instance.Info(message + " (" + ReadParameters() + ")");
        }

        private void LogInfoAndWriteCommand(string message, string data)
        {
            VFLogger.Instance.Info(message + " (" + WriteParameters(data) + ")");
        }
        #endregion
    }
}
