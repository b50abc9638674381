/*
 * Adds the primary system SCPI channel to the input signal state contract.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000PrimarySystemChannel : IM8000InputSignalState
    {
        IPrimarySystemScpiChannel PrimarySystemScpiChannel { get; }
    }
}
