/*
 * Exposes the SRj SCPI channel of an output channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000SRjOutChannel
    {
        ISRjScpiChannel SRjChannel { get; }
    }
}
