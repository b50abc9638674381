namespace TelbeRen.ValiFrame.APhyBerReader
{
    /// <summary>
    /// Utility interface that encapsulates basic APhyHost functionality for testing purposes.
    /// </summary>
    public interface IAPhyHost
    {
        string Executable { get; set; }

        string Address { get; set; }

        int Bytes { get; set; }

        string[] Parameters { get; set; }

        /// <summary>
        /// Constructs APhyHost command to read a memory location.
        /// </summary>
        /// <returns>APhyHost read command string.</returns>
        string ReadParameters();

        /// <summary>
        /// Constructs APhyHost command to write data to a memory location.
        /// </summary>
        /// <param name="data">Data to write.</param>
        /// <returns>APhyHost write command string.</returns>
        string WriteParameters(string data);

        /// <summary>
        /// Parses out the read result.
        /// </summary>
        /// <param name="result">Result of the read.</param>
        /// <returns>Parsed out result value.</returns>
        string[] ParseResultValue(string result);

        /// <summary>
        /// Initializes the interaface for use.
        /// </summary>
        /// <param name="port">AP port to use.</param>
        /// <param name="hostConfiguration">Configure for gearshift testing (Using MLPhy registers) or BERTEST (Using MLPhyBert registers).</param>
        void Initialize(ushort port, HostConfigurationE hostConfiguration);

        /// <summary>
        /// Configures the BIST packet generator using the MLPhyBert registers MLPHY_BERT_TX_BIST_CTRL and MLPHY_BERT_TX_PKT_CTRL
        /// </summary>
        /// <param name="registerValue">Generator bits read from the MLPHY_BERT_TX_BIST_CTRL register.</param>
        void ConfigureBistGenerator(string registerValue);

        /// <summary>
        /// Starts the BIST packet generator by setting MLPHY_BEER_TX_STRT_CTL to values specified with ConfigureBistGenerator.
        /// </summary>
        void StartBistGenerator();

        /// <summary>
        /// Stops the BIST packet generator by setting MLPHY_BEER_TX_STRT_CTL to BERT_TX_STOP in BERT_TX_PATT_SEL.
        /// </summary>
        void StopBistGenerator();

        /// <summary>
        /// Reads the value of MLPHY_BERT_RX_TOT_PKTS_CNT of Rx0 as an unsigned integer.
        /// </summary>
        /// <returns></returns>
        long GetRxTotalPacketsCounter();

        /// <summary>
        /// Reads the value of MLPHY_BERT_RX_TOT_BITS_CNT of Rx0 as an unsigned integer.
        /// </summary>
        /// <returns></returns>
        long GetRxTotalBitsCounter();

        /// <summary>
        /// Reads the value of MLPHY_BERT_RX_BAD_CRC_PKTS_CNT of Rx0 as an unsigned integer.
        /// </summary>
        /// <returns></returns>
        long GetRxBadCRCPacketsCount();

        /// <summary>
        /// Reads the value of MLPHY_BERT_RX_MISSING_CRC_PKTS_CNT of Rx0 as an unsigned integer.
        /// </summary>
        /// <returns></returns>
        long GetRxMissingCRCPacketsCount();

        /// <summary>
        /// Reads the value of MLPHY_BERT_RX0_PER of Rx0 as an unsigned integer.
        /// </summary>
        /// <returns></returns>
        long GetRxPacketErrorRate();

        /// <summary>
        /// Reads the value of MLPHY_BERT_RX0_BER of Rx0 as an unsigned integer.
        /// </summary>
        /// <returns></returns>
        long GetRxBitErrorRate();

        /// <summary>
        /// Reads the value of MLPHY_BERT_RX_BAD_BITS_CNT of Rx0 as an unsigned integer.
        /// </summary>
        /// <returns></returns>
        long GetRxBitErrors();

        /// <summary>
        /// Reads a TX_PKTS counter and extends it to an int64.
        /// </summary>
        /// <returns></returns>
        long GetTotalTxPackets();

        /// <summary>
        /// Reads the value of MLPHY_LINK_QUALITY (0xfc), which reflects the combined status of the Rx PRBS Checker and CRC error detection.
        /// </summary>
        /// <returns></returns>
        int GetLinkQuality();

        /// <summary>
        /// This function is intended to be used with tests that set and change a gear.
        /// </summary>
        /// <param name="gear">The gear to check against the PCS_GEAR field</param>
        /// <returns>true if PCS_GEAR returns the same value as gear, and false if they are different. false is also returned it the function fails to read the PCS_GEAR field.</returns>
        bool VerifySelectedGear(int gear);
    }
}
