/*
 * Stands in for a real A-PHY host without touching hardware. In offline mode (constructor flag
 * false) it logs each call and returns fixed or estimated numbers. In manual mode it shows message
 * boxes that ask the operator to drive the link partner, and input dialogs where the operator
 * types each counter. One input dialog is created once, reused by every prompt and disposed with
 * the instance. Offline packet counts come from one shared counter: StartBistGenerator and
 * StopBistGenerator reset it to zero, and each Rx or Tx packet-count read advances it, so a test
 * run should begin with a start.
 */
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.UserInteraction;
using TelbeRen.ValiFrame.Logging;
using TelbeRen.ValiFrame.UserInterface;
using System;
using System.Threading;

namespace TelbeRen.ValiFrame.APhyBerReader
{
    /// <summary>
    /// Implements the <see cref="TelbeRen.ValiFrame.APhyBerReader.IAPhyHost" /> to evaluate the BER and PER test offline or give reading instructions to the user
    /// </summary>
    /// <seealso cref="TelbeRen.ValiFrame.APhyBerReader.IAPhyHost" />
    public sealed class OfflineHost : IAPhyHost, IDisposable
    {
        /// <summary>
        /// Label appended to log lines; the constructor switches it to "manual mode" when the
        /// custom dialog is used.
        /// </summary>
        private readonly string m_typeOfAccess = "offline mode";
        private readonly VFUserInputDialog m_InputDialog;
        private readonly bool m_UseCustomDialog;
        /// <summary>
        /// Running packet estimate for offline mode: zeroed by start and stop, advanced by
        /// ReadOfflineTxPacketCount, and scaled into the total bit count.
        /// </summary>
        private long m_OfflinePacketCounter;
        private static VFLogger Log => VFLogger.Instance;
        /// <summary>
        /// These host-executable members have no meaning here, so any get or set throws
        /// NotSupportedException.
        /// </summary>
        public string Executable { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string Address { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int Bytes { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string[] Parameters { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        /// <summary>
        /// Packet count expected per run. Each offline estimate adds a thirtieth of it, and the
        /// manual TX prompt shows it and returns it as the count.
        /// </summary>
        public double ExpectedBistAPacketCount { get; set; }

        /// <summary>
        /// True selects manual mode with operator prompts; false selects offline mode with logged,
        /// computed values.
        /// </summary>
        public OfflineHost(bool useCustomDialog)
        {
            m_UseCustomDialog = useCustomDialog;
            m_InputDialog = new VFUserInputDialog();
            m_InputDialog.SetTitle("Enter a Value");
            if (useCustomDialog)
            {
                m_typeOfAccess = "manual mode";
            }
        }


        public void ConfigureBistGenerator(string registerValue)
        {
            if (m_UseCustomDialog)
            {
                Services.UserInteraction.ShowMessage("Please setup the BIST generator of the link partner for transmitting A-Packets. Then press OK", "Setup BIST generator");
            }
            else
            {
                Log.Info("Bist Generator configured! (" + m_typeOfAccess + ")");
            }
        }

        /// <summary>
        /// Offline mode reports zero without prompting; manual mode asks the operator, offering 0
        /// as the default. The error-rate and error-count getters below follow the same pattern.
        /// </summary>
        public long GetRxBadCRCPacketsCount()
        {
            // The logged value is the literal 0 even in manual mode, where the operator's entry is
            // returned instead.
            Log.Info($"Get {"bad CRC packets count"}: [{0}] ({m_typeOfAccess})");

            if (!m_UseCustomDialog)
                return 0;

            return GetUserNumericInputFromDialog($"Enter bad CRC packets count: ", 0.ToString());
        }

        public long GetRxBitErrorRate()
        {
            Log.Info($"Get {"bit error rate"}: [{0}] ({m_typeOfAccess})");
            if (!m_UseCustomDialog)
                return 0;

            return GetUserNumericInputFromDialog($"Enter bit error rate: ", 0.ToString());
        }

        public long GetRxBitErrors()
        {
            int dummyValue = 0;
            Log.Info($"Get {"bit errors"}: [{dummyValue}] ( {m_typeOfAccess} )");

            if (!m_UseCustomDialog)
                return dummyValue;
            return GetUserNumericInputFromDialog($"Enter bit errors: ", dummyValue.ToString());
        }

        public long GetRxMissingCRCPacketsCount()
        {
            Log.Info($"Get {"missing CRC packets count"}: [{0}] ( {m_typeOfAccess} )");
            if (!m_UseCustomDialog)
                return 0;
            return GetUserNumericInputFromDialog($"Enter missing CRC packets count: ", 0.ToString());
        }

        public long GetRxPacketErrorRate()
        {
            Log.Info($"Get {"packet error rate"}: [{0}] ({m_typeOfAccess})");
            if (!m_UseCustomDialog)
                return 0;

            return GetUserNumericInputFromDialog($"Enter packet error rate: ", 0.ToString());
        }

        /// <summary>
        /// Offline bits are the shared packet counter times 380 times 8, so 100 packets give
        /// 304000. This reads the counter without advancing it, so it reflects the latest Rx or Tx
        /// count read. In manual mode the dialog's default is the raw packet counter, not this
        /// product.
        /// </summary>
        public long GetRxTotalBitsCounter()
        {
            var totalBitCount = m_OfflinePacketCounter * 380 * 8;
            Log.Info($"Get {"total bits count"}: [{totalBitCount}] ( {m_typeOfAccess} )");

            if (!m_UseCustomDialog)
                return totalBitCount;
            return GetUserNumericInputFromDialog($"Enter total bits count: ", m_OfflinePacketCounter.ToString());
        }

        public long GetRxTotalPacketsCounter()
        {
            Log.Info($"Get total received packet count ({m_typeOfAccess})");
            if (!m_UseCustomDialog)
            {
                // Rx and Tx reads advance the same counter, so with an expectation of 3000 a Tx
                // read returns 100 and a following Rx read returns 200.
                return ReadOfflineTxPacketCount("Rx");
            }
            else
            {
                return GetUserNumericInputFromDialog("Enter total received packet count: ", m_OfflinePacketCounter.ToString());
            }
        }

        public long GetTotalTxPackets()
        {
            Log.Info($"Get total TX packets ({m_typeOfAccess})");
            if (!m_UseCustomDialog)
            {
                return ReadOfflineTxPacketCount("Tx");
            }
            else
            {
                // Manual mode waits for the operator to confirm the transmission, then reports the
                // expectation itself as the TX count.
                return ShowMessageForTxPackets("total TX packets");
            }
        }

        /// <summary>
        /// Estimates the received/sent packet count based on the initial expectation which should be transmitted during the current startup period
        /// </summary>
        /// <c>"This function is only used in offline Mode</c>
        /// <param name="identity">The identity for Tx or Rx packet count</param>
        /// <returns>The estimated packet count</returns>
        private long ReadOfflineTxPacketCount(string identity)
        {
            // Convert.ToInt64 rounds the double to a whole number before the integer division by
            // 30. So 3000 adds 100 per call, and any expectation below 30 adds nothing.
            m_OfflinePacketCounter += Convert.ToInt64(ExpectedBistAPacketCount) / 30;
            Log.Info($"Offline {identity} packet count: {m_OfflinePacketCounter}");
            return m_OfflinePacketCounter;
        }

        private long ShowMessageForTxPackets(string registerName)
        {
            Services.UserInteraction.ShowMessage($"Please press OK after {ExpectedBistAPacketCount} have been transmitted", registerName, IconE.Information);
            return Convert.ToInt64(ExpectedBistAPacketCount);
        }

        public void StartBistGenerator()
        {
            Thread.Sleep(100);
            if (m_UseCustomDialog)
            {
                Services.UserInteraction.ShowMessage("Please start the BIST generator of the link partner. Then press OK", "Start BIST generator");
            }
            else
            {
                Log.Info("Started BIST generator (" + m_typeOfAccess + ")");
            }

            // Zeroing after the start makes every run's offline estimates begin from nothing.
            m_OfflinePacketCounter = 0;
        }

        public void StopBistGenerator()
        {
            if (m_UseCustomDialog)
            {
                Services.UserInteraction.ShowMessage("Please stop the BIST generator of the link partner. Then press OK", "Stop BIST generator");
            }
            else
            {
                Log.Info("BIST generator stopped (" + m_typeOfAccess + ")");
            }

            m_OfflinePacketCounter = 0;
        }

        public int GetLinkQuality()
        {
            Log.Info("Get link quality (" + m_typeOfAccess + ")");
            if (!m_UseCustomDialog)
            {
                // Offline mode reports a fixed link quality of 5.
                return 5;
            }

            // The prompt has no default value, and the entered number is truncated to long and
            // then cast to int.
            return (int)GetUserNumericInputFromDialog("Enter link quality: ", "");
        }

        /// <summary>
        /// No gear is checked; every gear is reported as matching.
        /// </summary>
        public bool VerifySelectedGear(int gear)
        {
            return true;
        }

        /// <summary>
        /// This Function is used to gather register entry depending in the custom/automatic mode state
        /// </summary>
        public string ReadParameters()
        {
            Log.Info("Read parameters (" + m_typeOfAccess + ")");
            if (!m_UseCustomDialog)
            {
                // Offline reads produce an empty string. Manual reads return the operator's raw
                // text unchecked.
                return string.Empty;
            }

            return GetUserStringInputFromDialog("Enter value: ");
        }

        public string WriteParameters(string data)
        {
            Log.Info("Write parameters " + data + " (" + m_typeOfAccess + ")");
            // Writes are only logged, and the returned parameter string is always empty.
            return "";
        }

        public string[] ParseResultValue(string result)
        {
            Log.Info("Get Bad CRC packets (" + m_typeOfAccess + ")");
            // Nothing is parsed; the result is an empty array whatever the input.
            return Array.Empty<string>();
        }

        private long GetUserNumericInputFromDialog(string description, string defaultValue)
        {
            m_InputDialog.SetText(description);
            m_InputDialog.PredefineValue(defaultValue);
            double numericInput;

            // Reprompts until the text parses as a double of zero or more. NaN fails the >= test,
            // so it is rejected too. The loop ends only on valid input.
            while (!double.TryParse(m_InputDialog.ShowDialog(), out numericInput) || !(numericInput >= 0))
            {
            }

            // The cast truncates toward zero, so an entry of 12.9 is logged and returned as 12.
            Log.Progress($"User entered: {(long)numericInput}");
            return (long)numericInput;
        }

        private string GetUserStringInputFromDialog(string description)
        {
            m_InputDialog.SetText(description);
            return m_InputDialog.ShowDialog();
        }

        public void Initialize(ushort port, HostConfigurationE hostConfiguration)
        {
            // Port and configuration are ignored; only the mode is logged.
            Log.Info("APHY Host initialized in " + m_typeOfAccess + "!");
        }

        public void Dispose()
        {
            // Releases the shared input dialog created in the constructor.
            m_InputDialog?.Dispose();
        }
    }
}
