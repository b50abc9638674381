/*
 * Exposes the SCPI channel that controls delay on a channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000DelayChannel
    {
        IDelayScpiChannel DelayChannel { get; }
    }
}
