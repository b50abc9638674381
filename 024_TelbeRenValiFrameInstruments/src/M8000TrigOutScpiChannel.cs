/*
 * Exposes a trigger output's level, timing, polarity, coupling and termination settings as
 * parameter objects bound to the owning system and this channel's identifier. Every property read
 * constructs a new wrapper that pairs one SCPI path with System and Identifier, and the class
 * itself holds no state. Enum-typed parameters pass a member of their enum as the final argument,
 * while the ranged numeric ones pass three zero arguments.
 */
namespace TelbeRen.ValiFrame.Instruments
{
	internal class M8000TrigOutScpiChannel : M8000ScpiWrapperGroup, IAmplifierScpiChannel, IAmplifierWithoutCouplingScpiChannel
	{
		public M8000TrigOutScpiChannel(CyroDex system, string identifier) : base(system, identifier)
		{
		}

		public IInstrumentParameter<bool> OutputState => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:STAT", false);

		public IInstrumentParameter<M8000CouplingE> OutputCoupling => new ScpiParameterWithIdentifier<M8000CouplingE>(System, Identifier, ":OUTP:COUP", M8000CouplingE.DC);

		public IInstrumentParameter<M8000TerminationModelE> TerminationModel => new ScpiParameterWithIdentifier<M8000TerminationModelE>(System, Identifier, ":OUTP:TCON", M8000TerminationModelE.BALanced);

		/// <summary>
		/// This and the level and timing parameters below expose the IInstrumentParameterWithRange
		/// interface instead of taking an enum default.
		/// </summary>
		public IInstrumentParameterWithRange<double> TerminationVoltage => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:TVOL", 0, 0, 0);

		public IInstrumentParameter<M8000PolarityE> OutputPolarity => new ScpiParameterWithIdentifier<M8000PolarityE>(System, Identifier, ":OUTP:POL", M8000PolarityE.NORMal);

		public IInstrumentParameterWithRange<double> Amplitude => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:AMPL", 0, 0, 0);

		public IInstrumentParameterWithRange<double> Offset => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:OFFS", 0, 0, 0);

		/// <summary>
		/// Amplitude/Offset and High/Low set the level through separate SCPI paths, and this class
		/// does nothing to keep the two pairs in step.
		/// </summary>
		public IInstrumentParameterWithRange<double> High => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:HIGH", 0, 0, 0);

		public IInstrumentParameterWithRange<double> Low => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:LOW", 0, 0, 0);

		public IInstrumentParameterWithRange<double> OutputTriggerDelay => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:PULS:DEL", 0, 0, 0);

		/// <summary>
		/// The divider is the only integer-typed ranged parameter here; all the others are double.
		/// </summary>
		public IInstrumentParameterWithRange<int> OutputTriggerDivider => new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":OUTP:TRIG:DIV", 0, 0, 0);

		public IInstrumentParameter<M8000OutTrigModeE> OutputTriggerMode => new ScpiParameterWithIdentifier<M8000OutTrigModeE>(System, Identifier, ":OUTP:TRIG:MODE", M8000OutTrigModeE.CLOCk);
	}
}
