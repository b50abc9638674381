/*
 * Clock multiplier loop bandwidths with the display names 100 kHz, 2 MHz and 5 MHz.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000ClkMultLoopBandwidthE
    {
        [EnumDisplayName("100 kHz")]
        BW100,

        [EnumDisplayName("2 MHz")]
        BW2,

        [EnumDisplayName("5 MHz")]
        BW5
    }
}
