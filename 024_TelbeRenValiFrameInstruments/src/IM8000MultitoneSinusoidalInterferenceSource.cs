/*
 * Defines a two-tone sinusoidal interference SCPI channel that sets state, mode, frequency,
 * amplitude and phase for each tone. It also defines a source contract that pairs this channel
 * with the M819xAModule, two sinusoidal interference sources and a ranged amplitude correction
 * factor.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Scpi commands for the multitone sinusoidal interference source.
    /// </summary>
    public interface IMultitoneSinusoidalInterferenceScpiChannel
    {
        /// <summary>
        /// Members ending in 1 configure the first tone, and the same five members ending in 2
        /// configure the second.
        /// </summary>
        IInstrumentParameter<bool> SinusoidalInterferenceOutputState1 { get; }

        /// <summary>
        /// Mode takes InterferenceMode, whose OFF member is marked obsolete, so COMM or DIFF are
        /// the values meant for this parameter.
        /// </summary>
        IInstrumentParameter<InterferenceMode> SinusoidalInterferenceMode1 { get; }

        IInstrumentParameterWithRange<double> SinusoidalInterferenceFrequency1 { get; }

        IInstrumentParameterWithRange<double> SinusoidalInterferenceAmplitude1 { get; }

        IInstrumentParameterWithRange<double> SinusoidalInterferencePhase1 { get; }

        IInstrumentParameter<bool> SinusoidalInterferenceOutputState2 { get; }

        IInstrumentParameter<InterferenceMode> SinusoidalInterferenceMode2 { get; }

        IInstrumentParameterWithRange<double> SinusoidalInterferenceFrequency2 { get; }

        IInstrumentParameterWithRange<double> SinusoidalInterferenceAmplitude2 { get; }

        IInstrumentParameterWithRange<double> SinusoidalInterferencePhase2 { get; }
    }

    public interface IM8000MultitoneSinusoidalInterferenceSource : 
        IM8000CouplingChannel,
        IM8000AmplifierOutChannel,
        IM8000AmplifierOutWithoutCouplingChannel,
        ITransaction
    {
        M819xAModule AwgModule { get; }

        IMultitoneSinusoidalInterferenceScpiChannel MultitoneSinusoidalInterferenceChannel { get; }

        M8000AwgSinusoidalInterferenceSource SinusoidalInterferenceSource1 { get; }
        M8000AwgSinusoidalInterferenceSource SinusoidalInterferenceSource2 { get; }

        IInstrumentParameterWithRange<double> MultitoneSinusoidalInterferenceAmplitudeCorrectionFactor { get; }
    }
}
