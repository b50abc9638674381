/*
 * MUX input equalization levels from Off to High, valued 0 to 3.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum MuxInputEqualizationE
    {
        Off = 0,
        Low = 1,
        Medium = 2,
        High = 3
    }
}
