/*
 * Reports whether the channel is connected and exposes its signal state SCPI channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000SignalState
    {
        bool Connected { get; }

        ISignalStateScpiChannel SignalStateScpiChannel { get; }
    }
}
