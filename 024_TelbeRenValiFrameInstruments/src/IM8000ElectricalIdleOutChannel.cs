/*
 * Exposes the SCPI channel for electrical idle on an output channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000ElectricalIdleOutChannel
    {
        IElectricalIdleScpiChannel ElectricalIdleChannel { get; }
    }
}
