
/*
 * Extension methods for instrument-wide switches on IM8000PrimarySystemChannel: jitter, output and
 * SSC state, each a boolean parameter on PrimarySystemScpiChannel. Jitter and SSC can be read
 * back; output state only has a setter in this class.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class IM8000PrimarySystemChannelExtensions
    {
        public static void SetGlobalJitterState(this IM8000PrimarySystemChannel channel, bool enable)
        {
            channel.PrimarySystemScpiChannel.GlobalJitterState.Set(enable);
        }

        /// <summary>
        /// Reads the flag from the parameter each call; this class keeps no copy of it.
        /// </summary>
        public static bool GetGlobalJitterState(this IM8000PrimarySystemChannel channel)
        {
            return channel.PrimarySystemScpiChannel.GlobalJitterState.Get();
        }

        public static void SetGlobalOutputState(this IM8000PrimarySystemChannel channel, bool enable)
        {
            channel.PrimarySystemScpiChannel.GlobalOutputState.Set(enable);
        }

        public static void SetGlobalSscState(this IM8000PrimarySystemChannel channel, bool enable)
        {
            channel.PrimarySystemScpiChannel.GlobalSscState.Set(enable);
        }

        public static bool GetGlobalSscState(this IM8000PrimarySystemChannel channel)
        {
            return channel.PrimarySystemScpiChannel.GlobalSscState.Get();
        }
    }
}
