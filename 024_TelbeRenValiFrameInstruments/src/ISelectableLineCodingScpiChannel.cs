/*
 * Exposes a line coding parameter that takes NRZ, PAM3 or PAM4.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface ISelectableLineCodingScpiChannel
    {
        IInstrumentParameter<M8000LineCodingE> LineCoding { get; }
    }
}
