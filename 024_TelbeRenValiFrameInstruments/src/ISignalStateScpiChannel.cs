/*
 * A signal state SCPI channel with four bool-returning delegates: running, wait for running, clock
 * loss and overload.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface ISignalStateScpiChannel
    {
        Func<bool> IsRunning { get; }

        Func<bool> WaitForRunning { get; }    

        Func<bool> HasClockLoss { get; }

        Func<bool> HasOverload { get; }
    }
}
