/*
 * Exposes M8000 SCPI commands and queries as typed delegates bound to a shared CyroDex system, and
 * forwards transaction control straight to that system. The root group passes an empty identifier
 * and adds delegates for importing, deleting and listing work files and for setting a sequence
 * pattern.
 */
using System;
namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// scpi wrapper for M8000 series,
    /// in order to support transactions : have to have an interface, so that we can use ITransaction in our composites.
    /// </summary>
    internal class M8000RootScpiWrapperGroup : M8000ScpiWrapperGroup
    {
        internal M8000RootScpiWrapperGroup(CyroDex system) : base(system, "")
        {
        }

        /// <summary>
        /// Each read of these expression-bodied properties calls Create again, so every access
        /// builds a new delegate around the fixed SCPI header.
        /// </summary>
        public Action<ProfileTypeE, string, IeeeBlock> SendFile => ScpiCommand.Create<ProfileTypeE, string, IeeeBlock>(System, $":MMEM:WORK:IMP:DATA");
        public Action<ProfileTypeE, string> DeleteFile => ScpiCommand.Create<ProfileTypeE, string>(System, $":MMEM:WORK:IMP:DEL");
        public Func<ProfileTypeE, string> AvailableFiles => ScpiQuery.Create<ProfileTypeE, string>(System, $":MMEM:WORK:IMP:CAT", null);
        public Action<string, CyroDex.M8000PatternTypeE, string> SetPattern => ScpiCommand.Create<string,CyroDex.M8000PatternTypeE,string>(System,":DATA:SEQ:SET");
    }

    public class M8000ScpiWrapperGroup : ITransaction
    {
        protected CyroDex System { get; }
        protected string Identifier {get;}

        public M8000ScpiWrapperGroup(CyroDex system, string identifier)
        {
            System = system;
            Identifier=identifier;
        }        
        /// <summary>
        /// Groups built on the same CyroDex share one transaction state, because these four calls
        /// hold none of their own.
        /// </summary>
        public bool IsTransactionActive() => System.IsTransactionActive();
        public void BeginTransaction() => System.BeginTransaction();
        public void ExecuteTransaction() => System.ExecuteTransaction();
        public void ClearTransaction() => System.ClearTransaction();

    }
}
