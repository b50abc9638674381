/*
 * Pattern capture trigger modes, used by PatternCaptureConfig.Trigger.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000CaptureModeE
    {
        IMM,
        ERR,
        CINA,
        CINB
    }
}
