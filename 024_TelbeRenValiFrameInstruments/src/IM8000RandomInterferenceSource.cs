/*
 * Describes a random interference source that joins the amplifier output, coupling and transaction
 * contracts. It adds its M819xAModule and parameters for output state, mode, amplitude, frequency
 * band and crest factor.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000RandomInterferenceSource : 
        IM8000AmplifierOutChannel,
        IM8000AmplifierOutWithoutCouplingChannel,
        ITransaction, 
        IM8000CouplingChannel
    {
        M819xAModule AwgModule { get; }

        IInstrumentParameter<bool> RandomInterferenceOutputState { get; }

        /// <summary>
        /// Takes InterferenceMode rather than RandomInterferenceModeE, and the OFF member of
        /// InterferenceMode is marked obsolete.
        /// </summary>
        IInstrumentParameter<InterferenceMode> RandomInterferenceMode { get; }

        IInstrumentParameterWithRange<double> RandomInterferenceAmplitude { get; }

        IInstrumentParameterWithRange<double> RandomInterferenceHighestFrequency { get; }

        IInstrumentParameterWithRange<double> RandomInterferenceLowestFrequency { get; }

        /// <summary>
        /// The crest factor value is paired with a separate LIN or LOG unit parameter below.
        /// </summary>
        IInstrumentParameterWithRange<double> RandomInterferenceCrestFactor { get; }

        IInstrumentParameter<M8000CrestFactorUnitE> RandomInterferenceCrestFactorUnit { get; }
    }
}
