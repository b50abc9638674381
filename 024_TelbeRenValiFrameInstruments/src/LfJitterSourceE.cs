/*
 * Low-frequency jitter source choice, with rSSC as 0 and PJ as 1.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum LfJitterSourceE
    {
        rSSC = 0,
        PJ = 1,
    }
}
