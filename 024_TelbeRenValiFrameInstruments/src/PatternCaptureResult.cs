/*
 * Pattern capture outcome: fetch status, error positions and count, and int hold-off and depth,
 * unlike the ulong fields in the config.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public struct PatternCaptureResult
    {
        public M8000PatternCaptureFetchStatusE Status;
        public int FirstError;
        public int LastError;
        public int ErrorCount;
        public int HoldOff;
        public int CaptureDepth;
    }
}
