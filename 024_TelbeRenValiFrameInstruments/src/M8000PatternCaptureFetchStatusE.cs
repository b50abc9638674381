/*
 * Pattern capture fetch states, carried in PatternCaptureResult.Status.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000PatternCaptureFetchStatusE
    {
        STOP,
        STAR,
        ARM,
        TRIG,
        UPL,
        FIN,
        WAI
    }
}
