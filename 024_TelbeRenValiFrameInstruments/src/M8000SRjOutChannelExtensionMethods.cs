/*
 * Extension methods that write spectral random jitter settings through an IM8000SRjOutChannel's
 * SRjChannel: on/off state, two amplitudes and low-pass filter state. Each method is a single Set
 * call, with no reads or range checks.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000SRjOutChannelExtensionMethods
    {
        public static void SetSpectralRandomJitterState(this IM8000SRjOutChannel channel, bool enable)
            => channel.SRjChannel.SRjState.Set(enable);

        public static void SetSpectralRandomJitterAmplitude1(this IM8000SRjOutChannel channel, double amplitude)
            => channel.SRjChannel.SRjAmplitude1.Set(amplitude);

        public static void SetSpectralRandomJitterAmplitude2(this IM8000SRjOutChannel channel, double amplitude)
            => channel.SRjChannel.SRjAmplitude2.Set(amplitude);

        public static void SetSpectralRandomJitterLowPassFilterState(this IM8000SRjOutChannel channel, bool enable)
            => channel.SRjChannel.SRjLowPassFilterState.Set(enable);
    }
}
