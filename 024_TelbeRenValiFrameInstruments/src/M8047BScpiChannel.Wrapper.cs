/*
 * Wraps one redriver channel as typed SCPI parameters for input boost, eye expander, DC gain,
 * output enable and driver gain, all scoped to this channel's Identifier.
 */
using TelbeRen.ValiFrame.Visa;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Headers use the ":M8047B" prefix in long form, except OutputState. OutputState is a ranged
    /// bool here, while M8047AScpiChannel exposes it as a plain bool parameter, and DC gain is an
    /// integer range rather than an enum.
    /// </summary>
    internal class M8047BScpiChannel :
        //
        // From M8000
        //
        M8000ScpiWrapperGroup
    {
        #region Constructors

        /// <inheritdoc/>
        public M8047BScpiChannel(CyroDex system, string identifier)
            : base(system, identifier)
        {
        }

        #endregion

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<int> EqualizationBoost => new ScpiParameterWithRangeAndIdentifier<int>(
             System, Identifier, ":M8047B:INPut:EQUalization:BOOSt", 0, 0, 0);


        /// <inheritdoc/>
        public IInstrumentParameterWithRange<int> EqualizationEyeExpander => new ScpiParameterWithRangeAndIdentifier<int>(
             System, Identifier, ":M8047B:INPut:EQUalization:EYEExpander", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<int> EqualizationDcGain => new ScpiParameterWithRangeAndIdentifier<int>(
             System, Identifier, ":M8047B:INPut:EQUalization:DCGain", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<bool> OutputState => new ScpiParameterWithRangeAndIdentifier<bool>(
            System, Identifier, ":OUTPut:STATe", false, false, false);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<int> OutputDriverGain => new ScpiParameterWithRangeAndIdentifier<int>(
            System, Identifier, ":M8047B:OUTPut:VOD", 0, 0, 0);
    }
}
