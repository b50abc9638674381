/*
 * Exposes the M8009 clock divider SCPI channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8009ClkDividerChannel
    {
        IM8009ClkDividerScpiChannel M8009ClkDividerScpiChannel { get; }
    }
}
