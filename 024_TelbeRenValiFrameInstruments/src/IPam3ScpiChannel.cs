/*
 * A PAM3 SCPI channel with line coding, a symbol mapping choice and a custom mapping string.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface IPam3ScpiChannel : ISelectableLineCodingScpiChannel
    {
        IInstrumentParameter<M8000SymbolMappingE> SymbolMapping { get; }

        IInstrumentParameter<string> CustomSymbolMapping { get; }
    }
}
