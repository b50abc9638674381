/*
 * Exposes the SCPI channel of an interference source.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000InterferenceSource
    {
        IInterferenceSourceScpiChannel InterferenceSourceChannel { get; }
    }
}
