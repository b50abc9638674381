
/*
 * Extension methods that forward amplitude auto-range and range writes to
 * channel.AmplitudeRangeChannel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000AmplitudeRangeChannelExtensionMethods
    {
        public static void SetAmplitudeAutoRange(this IM8000AmplitudeRangeChannel channel, bool enable)
        {
            channel.AmplitudeRangeChannel.AmplitudeAutoRange.Set(enable);
        }

        public static void SetAmplitudeRange(this IM8000AmplitudeRangeChannel channel, M8000DataOutAmpRangeE range)
        {
            // The enum cast keeps the underlying number, so each range value becomes the
            // instrument enum member with the same numeric value.
            channel.AmplitudeRangeChannel.AmplitudeRange.Set((M8000InstrumentDataOutAmpRangeE)range);
        }
    }
}
