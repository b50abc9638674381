/*
 * A PAM4 output SCPI channel that adds a precoder state and ranged levels for symbols 1 and 2.
 * Unlike the PAM3 level, these levels are integers.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface IPam4OutScpiChannel : IPam4ScpiChannel, ISelectableLineCodingScpiChannel
    {
        IInstrumentParameter<M8000PrecoderStateE> Pam4PreCoder { get; }

        IInstrumentParameterWithRange<int> Pam4Symbol2Level { get; }

        IInstrumentParameterWithRange<int> Pam4Symbol1Level { get; }
    }
}
