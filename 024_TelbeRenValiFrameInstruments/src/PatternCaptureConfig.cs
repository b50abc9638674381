/*
 * Pattern capture settings: a measurement id, the input location, the trigger, the slope, and
 * unsigned hold-off and capture depth.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public struct PatternCaptureConfig
    {
        public string MeasurementId;
        public M8000DataInChannel Location;
        public M8000CaptureModeE Trigger;
        public M8000PatternCaptureSlopeE Slope;
        public ulong HoldOff;
        public ulong CaptureDepth;
    }
}
