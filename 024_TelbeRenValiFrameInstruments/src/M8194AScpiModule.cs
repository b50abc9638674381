/*
 * Wraps one module of the system with a single setting, its memory configuration. The setting is
 * built on every read from the shared system and identifier, with SINGle passed as an extra
 * argument.
 */
using System;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    class M8194AScpiModule : M8000ScpiWrapperGroup
    {
        internal M8194AScpiModule(CyroDex system, String identifier)
            : base (system, identifier)
        {
        }

        public IInstrumentParameter<M8000MemoryConfigurationE> MemoryConfiguration
        {
            get
            {
                return new ScpiParameterWithIdentifier<M8000MemoryConfigurationE>((VFVisaInstrument)System, Identifier, ":SOUR:MEM:CONF", M8000MemoryConfigurationE.SINGle);
            }
        }
    }
}
