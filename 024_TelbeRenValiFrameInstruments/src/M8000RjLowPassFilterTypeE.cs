/*
 * Rj low-pass filter choices, where OFF displays as 1000 MHz, beside LP500 and LP100.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000RjLowPassFilterTypeE
    {
        [EnumDisplayName("1000 MHz")]
        OFF,

        [EnumDisplayName("500 MHz")]
        LP500,

        [EnumDisplayName("100 MHz")]
        LP100,
    }
}
