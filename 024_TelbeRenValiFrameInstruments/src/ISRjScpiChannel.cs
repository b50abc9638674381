/*
 * An SRj SCPI channel with an on/off state, two ranged amplitudes and a low-pass filter switch.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface ISRjScpiChannel
    {
        IInstrumentParameter<bool> SRjState { get; }

        IInstrumentParameterWithRange<double> SRjAmplitude1 { get; }

        IInstrumentParameterWithRange<double> SRjAmplitude2 { get; }

        IInstrumentParameter<bool> SRjLowPassFilterState { get; }
    }
}
