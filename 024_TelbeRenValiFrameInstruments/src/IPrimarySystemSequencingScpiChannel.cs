/*
 * Exposes a BreakSequence action for primary system sequencing.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface IPrimarySystemSequencingScpiChannel
    {
        Action BreakSequence { get; }
    }
}
