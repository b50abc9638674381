/*
 * Wraps one redriver channel as typed SCPI parameters for input equalization boost, DC gain,
 * output enable and output driver gain, each scoped to the channel's Identifier.
 */
using TelbeRen.ValiFrame.Visa;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Most headers carry the ":M8047" prefix, but OutputState uses the plain ":OUTP:STAT" header.
    /// EqualizationBoostBandwidth sits under BOOS1, so it belongs to the first boost stage only. DC
    /// gain is an enum here, whereas M8047BScpiChannel exposes it as an integer range.
    /// </summary>
    internal class M8047AScpiChannel :
        //
        // From M8000
        //
        M8000ScpiWrapperGroup
    {
        #region Constructors

        /// <inheritdoc/>
        public M8047AScpiChannel(CyroDex system, string identifier)
            : base(system, identifier)
        {
        }

        #endregion

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<int> EqualizationBoost1 => new ScpiParameterWithRangeAndIdentifier<int>(
             System, Identifier, ":M8047:INP:EQU:BOOS1", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<int> EqualizationBoost2 => new ScpiParameterWithRangeAndIdentifier<int>(
             System, Identifier, ":M8047:INP:EQU:BOOS2", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<int> EqualizationBoostBandwidth => new ScpiParameterWithRangeAndIdentifier<int>(
             System, Identifier, ":M8047:INP:EQU:BOOS1:BAND", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameter<RedriverInputEqualizationDcGainE> EqualizationDcGain => new ScpiParameterWithIdentifier<RedriverInputEqualizationDcGainE>(
            System, Identifier, ":M8047:INP:EQU:DCG", RedriverInputEqualizationDcGainE.HIGH);

        /// <inheritdoc/>
        public IInstrumentParameter<bool> OutputState => new ScpiParameterWithIdentifier<bool>(
            System, Identifier, ":OUTP:STAT", false);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<int> OutputDriverGain => new ScpiParameterWithRangeAndIdentifier<int>(
            System, Identifier, ":M8047:OUTP:VOD", 0, 0, 0);
    }
}
