/*
 * A PAM4 input SCPI channel that adds ranged upper, middle and lower threshold parameters to the
 * PAM4 and line coding contracts.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface IPam4InScpiChannel : IPam4ScpiChannel, ISelectableLineCodingScpiChannel
    {
        IInstrumentParameterWithRange<double> UpperThreshold { get; }

        IInstrumentParameterWithRange<double> MiddleThreshold { get; }

        IInstrumentParameterWithRange<double> LowerThreshold { get; }
    }
}
