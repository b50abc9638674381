/*
 * Exposes the SCPI channel that drives the interference amplifier.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000InterferenceAmplifier
    {
        IInterferenceAmplifierScpiChannel InterferenceAmplifierChannel { get; }
    }
}
