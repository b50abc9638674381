
/*
 * Extension methods that read and write residual SSC state and amplitude, and write its frequency,
 * through the RSscChannel property of an IM8000RSscJitterOutChannel. The parameter has the same
 * name as that property, so RSscChannel.RSscChannel reads the property from the parameter.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000RSscJitterOutChannelExtensionMethods
    {
        public static bool GetResidualSscState(this IM8000RSscJitterOutChannel RSscChannel)
             => RSscChannel.RSscChannel.RSscState.Get();
        public static void SetResidualSscState(this IM8000RSscJitterOutChannel RSscChannel, bool enable)
            => RSscChannel.RSscChannel.RSscState.Set(enable);
        public static double GetResidualSscAmplitude(this IM8000RSscJitterOutChannel RSscChannel)
            => RSscChannel.RSscChannel.RSscAmplitude.Get();
        public static void SetResidualSscAmplitude(this IM8000RSscJitterOutChannel RSscChannel, double amplitude)
            => RSscChannel.RSscChannel.RSscAmplitude.Set(amplitude);
        public static void SetResidualSscFrequency(this IM8000RSscJitterOutChannel RSscChannel, double frequency)
            => RSscChannel.RSscChannel.RSscFrequency.Set(frequency);
    }
}
