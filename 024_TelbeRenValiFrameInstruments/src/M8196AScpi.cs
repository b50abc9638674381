/*
 * Exposes one signal-generator channel and its module as typed wrappers around SCPI command
 * strings, so test code reads and writes instrument settings through properties instead of raw
 * text. Every property getter builds a new wrapper from the inherited System and Identifier plus
 * one fixed command path, so nothing is cached in these classes and repeated reads give separate
 * objects. Status reads come back as Func<bool> delegates, and settings come back as parameter
 * objects, some with range members. The channel and the module share the same base group and
 * differ only in the commands they expose.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments
{
	/// <summary>
	/// Implements several channel interfaces at once: signal state, amplifier, amplifier without
	/// coupling and multitone sinusoidal interference. A property renamed or removed here can break
	/// any of those contracts.
	/// </summary>
	public class M8196AScpiChannel : M8000ScpiWrapperGroup, ISignalStateScpiChannel, IAmplifierScpiChannel, IAmplifierWithoutCouplingScpiChannel, IMultitoneSinusoidalInterferenceScpiChannel
	{
		/// <summary>
		/// Returns a delegate built by ScpiQueryWithIdentifier.GetInstance; the caller must invoke
		/// the returned Func to obtain the run state.
		/// </summary>
		public Func<bool> IsRunning
		{
			get
			{
				return ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:RUN", false);
			}
		}

		/// <summary>
		/// Uses the :RUN:WAIT form of the run-status query rather than the plain :RUN form used by
		/// IsRunning.
		/// </summary>
		public Func<bool> WaitForRunning
		{
			get
			{
				return ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:RUN:WAIT", false);
			}
		}

		/// <summary>
		/// Clock-loss and overload checks follow the same delegate pattern as IsRunning, each under
		/// the :STAT:INST subtree.
		/// </summary>
		public Func<bool> HasClockLoss
		{
			get
			{
				return ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:CLOS", false);
			}
		}

		public Func<bool> HasOverload
		{
			get
			{
				return ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:OVER", false);
			}
		}

		/// <summary>
		/// Sits under the :SOUR:MEM:CONF subtree, which is also the node that the module's
		/// MemoryConfiguration sets; ONET is the enum value passed alongside the command.
		/// </summary>
		public IInstrumentParameter<M8000MultiChannelCouplingE> ChannelCoupling
		{
			get
			{
				return new ScpiParameterWithIdentifier<M8000MultiChannelCouplingE>(System, Identifier, ":SOUR:MEM:CONF:COUP", M8000MultiChannelCouplingE.ONET);
			}
		}

		public IInstrumentParameter<bool> OutputState
		{
			get
			{
				return new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:STAT", false);
			}
		}

		/// <summary>
		/// Termination voltage, offset, high and low levels all pass 0 for each of the three
		/// trailing values.
		/// </summary>
		public IInstrumentParameterWithRange<double> TerminationVoltage
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:TVOL", 0d, 0d, 0d);
			}
		}

		public IInstrumentParameterWithRange<double> Amplitude
		{
			get
			{
				// Unlike Offset, High and Low, the last of the three trailing values here is 1
				// rather than 0; the two sinusoidal tone amplitudes follow the same pattern.
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT", 0d, 0d, 1d);
			}
		}

		public IInstrumentParameterWithRange<double> Offset
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:OFFS", 0d, 0d, 0d);
			}
		}

		public IInstrumentParameterWithRange<double> High
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:HIGH", 0d, 0d, 0d);
			}
		}

		public IInstrumentParameterWithRange<double> Low
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:LOW", 0d, 0d, 0d);
			}
		}

		/// <summary>
		/// Transition time and delay both live under the :SOUR:PULS subtree rather than :SOUR:VOLT.
		/// </summary>
		public IInstrumentParameterWithRange<double> TransitionTime
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:PULS:TRAN", 0d, 0d, 0d);
			}
		}

		public IInstrumentParameterWithRange<double> Delay
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:PULS:DEL", 0d, 0d, 0d);
			}
		}

		/// <summary>
		/// JitterUnit, the periodic and random jitter settings all sit under :SOUR:JITT:HFR.
		/// </summary>
		public IInstrumentParameter<M8000JitterUnitE> JitterUnit
		{
			get
			{
				return new ScpiParameterWithIdentifier<M8000JitterUnitE>(System, Identifier, ":SOUR:JITT:HFR:UNIT", M8000JitterUnitE.UINTerval);
			}
		}

		/// <summary>
		/// Periodic jitter sources 1 and 2 are built the same way and differ only in the PER1 or
		/// PER2 node, so a change to one should be mirrored in the other.
		/// </summary>
		public IInstrumentParameter<bool> PeriodicJitter1State
		{
			get
			{
				return new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:PER1:STAT", false);
			}
		}

		public IInstrumentParameterWithRange<double> PeriodicJitter1Amplitude
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:PER1:AMPL", 0d, 0d, 0d);
			}
		}

		public IInstrumentParameterWithRange<double> PeriodicJitter1Frequency
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:PER1:FREQ", 0d, 0d, 0d);
			}
		}

		public IInstrumentParameter<bool> PeriodicJitter2State
		{
			get
			{
				return new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:PER2:STAT", false);
			}
		}

		public IInstrumentParameterWithRange<double> PeriodicJitter2Amplitude
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:PER2:AMPL", 0d, 0d, 0d);
			}
		}

		public IInstrumentParameterWithRange<double> PeriodicJitter2Frequency
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:PER2:FREQ", 0d, 0d, 0d);
			}
		}

		/// <summary>
		/// The random jitter state, amplitude and both filter values share the :SOUR:JITT:HFR:RAND
		/// prefix.
		/// </summary>
		public IInstrumentParameter<bool> RandomJitterState
		{
			get
			{
				return new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:RAND:STAT", false);
			}
		}

		public IInstrumentParameterWithRange<double> RandomJitterAmplitude
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:RAND:AMPL", 0d, 0d, 0d);
			}
		}

		/// <summary>
		/// The low-pass and high-pass filter settings end in :VAL under FILT:LPAS and FILT:HPAS.
		/// </summary>
		public IInstrumentParameterWithRange<double> RandomJitterLowPassFilter
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:RAND:FILT:LPAS:VAL", 0d, 0d, 0d);
			}
		}

		public IInstrumentParameterWithRange<double> RandomJitterHighPassFilter
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:RAND:FILT:HPAS:VAL", 0d, 0d, 0d);
			}
		}

		/// <summary>
		/// The embedding settings under :OUTP:EMB:SPAR mirror the de-embedding settings under
		/// :OUTP:DEMB:SPAR property for property.
		/// </summary>
		public IInstrumentParameter<bool> EmbeddingState
		{
			get
			{
				return new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:EMB:SPAR:STAT", false);
			}
		}

		/// <summary>
		/// The profile is passed null rather than a string value, as is DeEmbeddingProfile.
		/// </summary>
		public IInstrumentParameter<string> EmbeddingProfile
		{
			get
			{
				return new ScpiParameterWithIdentifier<string>(System, Identifier, ":OUTP:EMB:SPAR:PROF", null);
			}
		}

		/// <summary>
		/// Port numbers are typed as int, unlike the double-valued level and jitter settings, with
		/// 0 for all three trailing values.
		/// </summary>
		public IInstrumentParameterWithRange<int> EmbeddingInputPort
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":OUTP:EMB:SPAR:IPOR", 0, 0, 0);
			}
		}

		public IInstrumentParameterWithRange<int> EmbeddingOutputPort
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":OUTP:EMB:SPAR:OPOR", 0, 0, 0);
			}
		}

		/// <summary>
		/// The standard-cable and channel de-embedding switches use SCAB and CHAN nodes, separate
		/// from the S-parameter profile switch DeEmbeddingState.
		/// </summary>
		public IInstrumentParameter<bool> DeEmbeddingStandardCable
		{
			get
			{
				return new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:DEMB:SCAB:STAT", false);
			}
		}

		public IInstrumentParameter<bool> DeEmbeddingChannelState
		{
			get
			{
				return new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:DEMB:CHAN:STAT", false);
			}
		}

		public IInstrumentParameter<bool> DeEmbeddingState
		{
			get
			{
				return new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:DEMB:SPAR:STAT", false);
			}
		}

		public IInstrumentParameter<string> DeEmbeddingProfile
		{
			get
			{
				return new ScpiParameterWithIdentifier<string>(System, Identifier, ":OUTP:DEMB:SPAR:PROF", null);
			}
		}

		public IInstrumentParameterWithRange<int> DeEmbeddingInputPort
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":OUTP:DEMB:SPAR:IPOR", 0, 0, 0);
			}
		}

		public IInstrumentParameterWithRange<int> DeEmbeddingOutputPort
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":OUTP:DEMB:SPAR:OPOR", 0, 0, 0);
			}
		}

		/// <summary>
		/// Built as a range wrapper over bool but returned as IInstrumentParameter&lt;bool&gt;, so
		/// callers see only the plain parameter members.
		/// </summary>
		public IInstrumentParameter<bool> RandomInterferenceOutputState
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<bool>(System, Identifier, ":SOUR:INT:RAND:STAT", false, false, false);
			}
		}

		/// <summary>
		/// The interference modes here and for both sinusoidal tones pass InterferenceMode.OFF
		/// alongside their commands.
		/// </summary>
		public IInstrumentParameter<InterferenceMode> RandomInterferenceMode
		{
			get
			{
				return new ScpiParameterWithIdentifier<InterferenceMode>(System, Identifier, ":SOUR:INT:RAND:MODE", InterferenceMode.OFF);
			}
		}

		public IInstrumentParameterWithRange<double> RandomInterferenceAmplitude
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:RAND:AMPL", 0d, 0d, 0d);
			}
		}

		public IInstrumentParameterWithRange<double> RandomInterferenceHighestFrequency
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:RAND:HFR", 0d, 0d, 0d);
			}
		}

		public IInstrumentParameterWithRange<double> RandomInterferenceLowestFrequency
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:RAND:LFR", 0d, 0d, 0d);
			}
		}

		/// <summary>
		/// The crest-factor value and its unit are separate commands; LIN is the unit value passed
		/// with the unit command.
		/// </summary>
		public IInstrumentParameterWithRange<double> RandomInterferenceCrestFactor
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:RAND:CRES", 0d, 0d, 0d);
			}
		}

		public IInstrumentParameter<M8000CrestFactorUnitE> RandomInterferenceCrestFactorUnit
		{
			get
			{
				return new ScpiParameterWithIdentifier<M8000CrestFactorUnitE>(System, Identifier, ":SOUR:INT:RAND:CRES:UNIT", M8000CrestFactorUnitE.LIN);
			}
		}

		/// <summary>
		/// Uses the unnumbered :SOUR:INT:SIN:FREQ node, distinct from the per-tone FREQ1 and FREQ2
		/// commands.
		/// </summary>
		public IInstrumentParameterWithRange<double> SinusoidalInterferenceFrequency
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:SIN:FREQ", 0d, 0d, 0d);
			}
		}

		/// <summary>
		/// Lives under :SOUR:VOLT rather than the :SOUR:INT interference subtree, even though it
		/// belongs to the multitone interference settings.
		/// </summary>
		public IInstrumentParameterWithRange<double> MultitoneSinusoidalInterferenceAmplitudeCorrectionFactor
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:CFAM", 0d, 0d, 0d);
			}
		}

		/// <summary>
		/// Tone 1 consists of state, mode, frequency, amplitude and phase, each ending in the
		/// suffix 1.
		/// </summary>
		public IInstrumentParameter<bool> SinusoidalInterferenceOutputState1
		{
			get
			{
				return new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:INT:SIN:STAT1", false);
			}
		}

		/// <summary>
		/// The tone mode is set through the TON1 node, not a MODE node as random interference uses.
		/// </summary>
		public IInstrumentParameter<InterferenceMode> SinusoidalInterferenceMode1
		{
			get
			{
				return new ScpiParameterWithIdentifier<InterferenceMode>(System, Identifier, ":SOUR:INT:SIN:TON1", InterferenceMode.OFF);
			}
		}

		public IInstrumentParameterWithRange<double> SinusoidalInterferenceFrequency1
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:SIN:FREQ1", 0d, 0d, 0d);
			}
		}

        /// <summary>
        /// SCPI comand :SOUR:INT:SIN:AMPL1
        /// </summary>
		public IInstrumentParameterWithRange<double> SinusoidalInterferenceAmplitude1
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:SIN:AMPL1", 0d, 0d, 1d);
			}
		}

		public IInstrumentParameterWithRange<double> SinusoidalInterferencePhase1
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:SIN:PHAS1", 0d, 0d, 0d);
			}
		}

		/// <summary>
		/// Tone 2 repeats the tone 1 set with the suffix 2, so both blocks must be kept in step.
		/// </summary>
		public IInstrumentParameter<bool> SinusoidalInterferenceOutputState2
		{
			get
			{
				return new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:INT:SIN:STAT2", false);
			}
		}

		public IInstrumentParameter<InterferenceMode> SinusoidalInterferenceMode2
		{
			get
			{
				return new ScpiParameterWithIdentifier<InterferenceMode>(System, Identifier, ":SOUR:INT:SIN:TON2", InterferenceMode.OFF);
			}
		}

		public IInstrumentParameterWithRange<double> SinusoidalInterferenceFrequency2
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:SIN:FREQ2", 0d, 0d, 0d);
			}
		}

        /// <summary>
        /// SCPI comand :SOUR:INT:SIN:AMPL2
        /// </summary>
		public IInstrumentParameterWithRange<double> SinusoidalInterferenceAmplitude2
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:SIN:AMPL2", 0d, 0d, 1d);
			}
		}

		public IInstrumentParameterWithRange<double> SinusoidalInterferencePhase2
		{
			get
			{
				return new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:SIN:PHAS2", 0d, 0d, 0d);
			}
		}
		
		/// <summary>
		/// Hands both arguments to the base group; every property then builds its wrappers from the
		/// inherited System and Identifier.
		/// </summary>
		public M8196AScpiChannel(CyroDex system, string identifier)
			: base(system, identifier)
		{
		}

        // the members of IAmplifierScpiChannel that this channel lacked, with the headers of the other output channels
        public IInstrumentParameter<M8000CouplingE> OutputCoupling => new ScpiParameterWithIdentifier<M8000CouplingE>(System, Identifier, ":OUTP:COUP", M8000CouplingE.DC);
        public IInstrumentParameter<M8000TerminationModelE> TerminationModel => new ScpiParameterWithIdentifier<M8000TerminationModelE>(System, Identifier, ":OUTP:TCON", M8000TerminationModelE.BALanced);
        public IInstrumentParameter<M8000PolarityE> OutputPolarity => new ScpiParameterWithIdentifier<M8000PolarityE>(System, Identifier, ":OUTP:POL", M8000PolarityE.NORMal);
	}

	/// <summary>
	/// Module-level counterpart to the channel, exposing only the memory configuration.
	/// </summary>
	internal class M8196AScpiModule : M8000ScpiWrapperGroup
	{
		public IInstrumentParameter<M8000MemoryConfigurationE> MemoryConfiguration
		{
			get
			{
				// SINGle is the enum value passed with the command; the channel's ChannelCoupling
				// addresses the :COUP node beneath this one.
				return new ScpiParameterWithIdentifier<M8000MemoryConfigurationE>(System, Identifier, ":SOUR:MEM:CONF", M8000MemoryConfigurationE.SINGle);
			}
		}

		/// <summary>
		/// Internal like the class, so only code in the same assembly can create module wrappers.
		/// </summary>
		internal M8196AScpiModule(CyroDex system, string identifier)
			: base(system, identifier)
		{
		}
	}
}
