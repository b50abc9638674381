/*
 * Breaks the running sequence of a primary system sequencing channel through a single
 * argument-free Invoke on its SCPI channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class IM8000PrimarySystemSequencingChannelExtensions
    {

        public static void BreakSequence(this IM8000PrimarySystemSequencingChannel channel)
        {
            channel.PrimarySystemSequencingScpiChannel.BreakSequence.Invoke();
        }
    }
}
