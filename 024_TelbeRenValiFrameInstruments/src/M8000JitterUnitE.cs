/*
 * Jitter units: unit interval or time.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000JitterUnitE
    {
        UINTerval,
        TIME,
    }
}
