/*
 * Jitter sweep amplitude modes: constant or variable.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000JitterSweepAmplitudeModeE
    {
        CONStant,
        VARiable,
    }
}
