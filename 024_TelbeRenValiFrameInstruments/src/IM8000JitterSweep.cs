/*
 * Exposes the SCPI channel used for jitter sweeps.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000JitterSweep
    {
        IJitterSweepScpiChannel JitterSweepChannel { get; }
    }
}
