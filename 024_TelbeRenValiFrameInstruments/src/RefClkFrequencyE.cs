/*
 * Reference clock frequency choices REF100 and REF10.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum RefClkFrequencyE
    {
        REF100,
        REF10
    }
}
