/*
 * Exposes the RSsc jitter SCPI channel of an output channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000RSscJitterOutChannel
    {
        IRSscScpiChannel RSscChannel { get; }
    }
}
