/*
 * Pairs input equalization with its integer-type SCPI channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000InputEqualizationInteger : IM8000InputEqualization  
    {
        IInputEqualizationIntegerScpiChannel InputEqualizationChannel { get; }
    }
}
