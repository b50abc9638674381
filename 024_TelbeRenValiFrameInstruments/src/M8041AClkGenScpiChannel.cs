/*
 * Declares a second clock-generator channel that takes everything from its base class.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8041AClkGenScpiChannel : M8000ClkGenScpiChannel
    {
        public M8041AClkGenScpiChannel(CyroDex system, String identifier) : base(system, identifier)
        {
        }
    }
}
