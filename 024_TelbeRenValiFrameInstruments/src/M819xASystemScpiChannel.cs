/*
 * Exposes a module's update controls, scoped by its identifier, as an automatic-update flag, an
 * apply action and a pending-changes query, all sent through the owning system.
 */
using System;
using TelbeRen.ValiFrame.VFGlobals;
using Newtonsoft.Json;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M819xASystemScpiChannel : M8000ScpiWrapperGroup
    {
        internal M819xASystemScpiChannel(CyroDex system, string identifier)
            : base(system, identifier)
        {
        }

        /// <summary>
        /// Each read of this property builds a new parameter object.
        /// </summary>
        public IInstrumentParameter<bool> AutoUpdate => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SYST:MOD:UPD:AUTO", false);

        public Action Apply => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":SYST:MOD:UPD:APPL");

        public Func<bool> IsApplyPending => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":SYST:MOD:UPD:PEND", false);
    }
}
