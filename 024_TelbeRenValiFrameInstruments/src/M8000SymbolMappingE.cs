/*
 * Symbol mappings NONE, GRAY or CUSTom for the PAM channels.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000SymbolMappingE
    {
        NONE,
        GRAY,
        CUSTom
    }
}
