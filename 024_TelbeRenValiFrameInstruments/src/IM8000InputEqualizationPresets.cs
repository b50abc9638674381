/*
 * Pairs input equalization with its presets-type SCPI channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000InputEqualizationPresets : IM8000InputEqualization
    {
        IInputEqualizationPresetsScpiChannel InputEqualizationChannel { get; }
    }
}
