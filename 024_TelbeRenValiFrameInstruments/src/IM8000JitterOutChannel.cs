/*
 * Exposes the jitter SCPI channel of an output channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000JitterOutChannel
    {
        IJitterScpiChannel JitterChannel { get; }
    }
}
