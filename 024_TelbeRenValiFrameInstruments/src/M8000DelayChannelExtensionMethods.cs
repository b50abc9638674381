
/*
 * Extension method that forwards a delay value to the Delay parameter of channel.DelayChannel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000DelayChannelExtensionMethods
    {
        public static void SetDelay(this IM8000DelayChannel channel, double delay)
        {
            channel.DelayChannel.Delay.Set(delay);
        }
    }
}
