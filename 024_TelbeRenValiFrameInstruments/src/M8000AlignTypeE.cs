/*
 * Alignment kinds: full, time or voltage.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000AlignTypeE
    {
        Full,
        Time,
        Voltage,
    }
}
