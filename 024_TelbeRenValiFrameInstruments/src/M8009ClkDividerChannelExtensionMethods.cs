/*
 * Extension methods that read and write the clock output divider of a channel, and its allowed
 * range, through the ClockOutputDivider parameter of its M8009ClkDividerScpiChannel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// M8009ClkDividerChannelExtension method for auto completion support
    /// </summary>
    public static class M8009ClkDividerChannelExtensionMethods
    {
        /// <summary>
        /// The value is written as given; no check against GetMinClkOutputDivider or
        /// GetMaxClkOutputDivider happens here.
        /// </summary>
        public static void SetClkOutputDivider(this IM8009ClkDividerChannel channel, int clkOutputDivider)
        {
            ((IInstrumentParameter<int>)channel.M8009ClkDividerScpiChannel.ClockOutputDivider).Set(clkOutputDivider);
        }

        public static int GetClkOutputDivider(this IM8009ClkDividerChannel channel)
        {
            return ((IInstrumentParameter<int>)channel.M8009ClkDividerScpiChannel.ClockOutputDivider).Get();
        }

        public static int GetMinClkOutputDivider(this IM8009ClkDividerChannel channel)
        {
            // The bounds come from the range of the divider parameter, not from constants in this
            // class.
            return channel.M8009ClkDividerScpiChannel.ClockOutputDivider.GetMin();
        }

        public static int GetMaxClkOutputDivider(this IM8009ClkDividerChannel channel)
        {
            return channel.M8009ClkDividerScpiChannel.ClockOutputDivider.GetMax();
        }
    }
}
