/*
 * Random interference modes OFF, COMM and DIFF, with OFF as 0.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum RandomInterferenceModeE
    {
        OFF,
        COMM,
        DIFF
    }
}
