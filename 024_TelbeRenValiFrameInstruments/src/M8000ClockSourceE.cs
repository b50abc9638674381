/*
 * Clock sources, where Internal aliases INTernal with the same value.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000ClockSourceE
    {
        INTernal,
        REFerence,
        DIRect,
        CMULtiplier,
        Internal = INTernal
    }
}
