/*
 * Extension methods for the F2 jitter state and amplitude on channel.F2JitterChannel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000F2JitterOutChannelExtensionMethods
    {
        /// <summary>
        /// When CanSetF2JitterState is false, the call returns without writing or raising an error;
        /// the amplitude setter has no such guard.
        /// </summary>
        public static void SetF2Jitter(this IM8000F2JitterOutChannel channel, bool enable)
        {
            if (channel.CanSetF2JitterState)
            {
                channel.F2JitterChannel.F2JitterState.Set(enable);
            }
        }

        public static void SetF2JitterAmplitude(this IM8000F2JitterOutChannel channel, double f2JitterAmplitudePkPk)
        {
            channel.F2JitterChannel.F2JitterAmplitude.Set(f2JitterAmplitudePkPk);
        }
    }
}
