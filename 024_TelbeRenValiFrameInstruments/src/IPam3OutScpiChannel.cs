/*
 * A PAM3 output SCPI channel that adds a precoder state and a ranged double level for symbol 1.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface IPam3OutScpiChannel : IPam3ScpiChannel, ISelectableLineCodingScpiChannel
    {
        IInstrumentParameter<M8000PrecoderStateE> Pam3PreCoder { get; }

        IInstrumentParameterWithRange<double> Pam3Symbol1Level { get; }
    }
}
