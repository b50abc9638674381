/*
 * Adds an input signal state SCPI channel to the base signal state contract.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000InputSignalState : IM8000SignalState
    {
        IInputSignalStateScpiChannel InputSignalStateScpiChannel { get; }
    }
}
