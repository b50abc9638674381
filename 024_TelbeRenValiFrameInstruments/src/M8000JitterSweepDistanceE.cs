/*
 * Jitter sweep distance choices: equidistant or automatic.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000JitterSweepDistanceE
    {
        EQUidistant,
        AUTOmatic,
    }
}
