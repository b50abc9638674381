/*
 * Squelch threshold modes: automatic or manual.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000SquelchThresholdModeE
    {
        AUTO,
        MANual
    }

}
