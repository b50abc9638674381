/*
 * Reads and writes the line coding enum of a channel whose line coding is selectable, through its
 * LineCodingChannel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000LineCodingChannelExtensionMethods
    {
        public static M8000LineCodingE GetLineCoding(this IM8000SelectableLineCodingChannel channel)
        {
            return channel.LineCodingChannel.LineCoding.Get();
        }

        /// <summary>
        /// The enum goes through as given, with no check against the channel's other settings.
        /// </summary>
        public static void SetLineCoding(this IM8000SelectableLineCodingChannel channel, M8000LineCodingE lineCoding)
        {
            channel.LineCodingChannel.LineCoding.Set(lineCoding);
        }
    }
}
