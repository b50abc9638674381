/*
 * A primary system SCPI channel that joins signal state and input signal state and adds global
 * switches for jitter, output and SSC.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface IPrimarySystemScpiChannel : ISignalStateScpiChannel, IInputSignalStateScpiChannel
    {
        IInstrumentParameter<bool> GlobalJitterState { get; }

        IInstrumentParameter<bool> GlobalOutputState { get; }

        IInstrumentParameter<bool> GlobalSscState { get; }
    }
}
