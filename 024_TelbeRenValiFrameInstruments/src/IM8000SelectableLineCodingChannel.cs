/*
 * Exposes the line coding SCPI channel of a channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000SelectableLineCodingChannel
    {
        ISelectableLineCodingScpiChannel LineCodingChannel { get; }
    }
}
