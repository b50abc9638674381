/*
 * An RSsc SCPI channel with an on/off state and unranged amplitude and frequency parameters.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface IRSscScpiChannel
    {
        IInstrumentParameter<bool> RSscState { get; }

        IInstrumentParameter<double> RSscAmplitude { get; }

        IInstrumentParameter<double> RSscFrequency { get; }
    }
}
