/*
 * Exposes a ranged integer clock output divider and a delegate that returns the subrate frequency.
 */
using System;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8009ClkDividerScpiChannel
    {
        IInstrumentParameterWithRange<int> ClockOutputDivider { get; }
        Func<double> GetSubrateFrequency { get; }
    }
}
