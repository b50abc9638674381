/*
 * Pattern capture slope, positive or negative, used by PatternCaptureConfig.Slope.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000PatternCaptureSlopeE
    {
        POS,
        NEG
    }
}
