/*
 * Exposes the F2 jitter SCPI channel and reports whether its state can be set.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000F2JitterOutChannel
    {
        IF2JitterScpiChannel F2JitterChannel { get; }

        bool CanSetF2JitterState { get; }
    }
}
