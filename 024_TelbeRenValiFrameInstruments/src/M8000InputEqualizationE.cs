/*
 * Input equalization settings OFF and then P1 to P10, valued 0 to 10.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000InputEqualizationE
    {
        OFF,
        P1,
        P2,
        P3,
        P4,
        P5,
        P6,
        P7,
        P8,
        P9,
        P10,
    }
}
