/*
 * Wraps the instrument's status queries, global output, jitter and spread-spectrum switches, and a
 * sequence-break command as delegates and parameter objects. Each member pairs one SCPI command
 * path with the base group's System and Identifier. Callers invoke the returned Func or Action, or
 * read and write the returned parameter, to reach the instrument.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments
{
	public class M8000SystemScpiChannel : M8000ScpiWrapperGroup, IPrimarySystemScpiChannel, ISignalStateScpiChannel, IInputSignalStateScpiChannel, IPrimarySystemSequencingScpiChannel
	{
		public M8000SystemScpiChannel(CyroDex system, string identifier) : base(system, identifier)
		{
		}

		/// <summary>
		/// These are expression-bodied properties, so every read calls GetInstance again; code that
		/// polls in a loop can keep the returned Func rather than re-reading the property.
		/// </summary>
		public Func<bool> IsRunning => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:RUN", false);

		public Func<bool> WaitForRunning => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:RUN:WAIT", false);

		public Func<bool> HasClockLoss => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:CLOS", false);

		public Func<bool> HasOverload => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:OVER", false);

		public Func<bool> HasDataLoss => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:DLOS", false);

		public Func<bool> HasSyncLoss => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:SLOS", false);

		public Func<bool> HasSymbolAlignmentLoss => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:SAL", false);

		public Func<bool> HasError => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:ERR", false);

		public Func<bool> IsCdrUnlocked => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:CDR:ULOC", false);

		/// <summary>
		/// Each read constructs a new parameter object, and this class keeps no field for it.
		/// </summary>
		public IInstrumentParameter<bool> GlobalJitterState => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:GLOB:STAT", false);

		public IInstrumentParameter<bool> GlobalOutputState => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:GLOB:STAT", false);

		public IInstrumentParameter<bool> GlobalSscState => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:SSCL:GLOB:STAT", false);

		public Action BreakSequence => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":DATA:SEQ:BRE");
	}
}
