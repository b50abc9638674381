/*
 * Joins the segmented arbitrary SSC profile, coupling, amplifier output and transaction contracts.
 * It adds the M819xAModule and a parameter for the modulated clock carrier frequency.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000ModulatedClockAndInterferenceSource : 
        IM8000SegmentedArbitrarySscProfileChannel, 
        IM8000CouplingChannel,
        IM8000AmplifierOutChannel,
        IM8000AmplifierOutWithoutCouplingChannel,
        ITransaction
    {
        M819xAModule AwgModule { get; }

        IInstrumentParameter<double> ModulatedClockCarrierFrequency { get; }
    }
}
