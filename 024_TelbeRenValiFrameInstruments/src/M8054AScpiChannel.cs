/*
 * Exposes one channel of the system as typed remote command parameters and status queries, plus a
 * separate clock generator channel that has only a data rate. Every property getter builds a new
 * wrapper from three things: the inherited system cast to VFVisaInstrument, the channel identifier
 * and a fixed command header. Nothing is cached, so the instrument is the only place the settings
 * live. Reading, writing or asking for a range is left to the returned wrapper or delegate. These
 * classes enforce no order of calls.
 */
using System;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// A clock generator channel with a single range-typed data rate. It shares the base class's
    /// system and identifier but none of the other channel's commands.
    /// </summary>
    public class M8062AClkGenScpiChannel : M8000ScpiWrapperGroup
    {

        public M8062AClkGenScpiChannel(CyroDex system, String identifier) 
            : base(system, identifier)
        {
        }

        /// <summary>
        /// Each read returns a new wrapper object. Two reads give two distinct objects that address
        /// the same :SOUR:DRAT setting of this identifier.
        /// </summary>
        public IInstrumentParameterWithRange<double> DataRate
        {
            get
            {
                // The cast throws InvalidCastException when the system object is not a
                // VFVisaInstrument. The same cast appears in every getter in these files.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:DRAT");
            }
        }
    }

    /// <summary>
    /// Maps the status, output, amplifier, interference and de-embedding settings to command
    /// headers. Its shared headers are word for word those of M8194AScpiChannel, so a change to one
    /// must be repeated in the other.
    /// </summary>
    public class M8054AScpiChannel : M8000ScpiWrapperGroup, ISignalStateScpiChannel, IAmplifierScpiChannel, IAmplifierWithoutCouplingScpiChannel, IMultitoneSinusoidalInterferenceScpiChannel
    {
        /// <summary>
        /// Stores the system and identifier through the base constructor only, with no checks. A
        /// null passes through as given.
        /// </summary>
        public M8054AScpiChannel(CyroDex system, String identifier)
            : base(system, identifier)
        {
        }

        //RunningScpiWrapperGroup----------------------------------------
        public Func<bool> IsRunning
        {
            // Returns a delegate, not a bool. The caller must invoke it to obtain the running flag
            // for this identifier.
            get
            {
                return ScpiQueryWithIdentifier.GetInstance<bool>((VFVisaInstrument)System, Identifier, ":STAT:INST:RUN");
            }
        }

        /// <summary>
        /// Same form as IsRunning, with :WAIT added to the header. Whether invoking it blocks is
        /// decided by the query wrapper and the instrument, not here.
        /// </summary>
        public Func<bool> WaitForRunning
        {
            get
            {
                return ScpiQueryWithIdentifier.GetInstance<bool>((VFVisaInstrument)System, Identifier, ":STAT:INST:RUN:WAIT");
            }

        }

        public Func<bool> HasClockLoss
        {
            get
            {
                // Clock-loss status, obtained the same way as IsRunning.
                return ScpiQueryWithIdentifier.GetInstance<bool>((VFVisaInstrument)System, Identifier, ":STAT:INST:CLOS");
            }

        }

        public Func<bool> HasOverload
        {
            get
            {
                // Overload status, the last of the four delegate-style status queries.
                return ScpiQueryWithIdentifier.GetInstance<bool>((VFVisaInstrument)System, Identifier, ":STAT:INST:OVER");
            }

        }
        //---------------------------------------------------------------

        #region Implementation of ISignalStateScpiChannel

        public IInstrumentParameter<M8000MultiChannelCouplingE> ChannelCoupling
        {
            get
            {
                // Passes M8000MultiChannelCouplingE.ONET as an extra constructor argument; the
                // other enum parameters in this class pass none. The header sits under the memory
                // configuration branch.
                return new ScpiParameterWithIdentifier<M8000MultiChannelCouplingE>((VFVisaInstrument)System, Identifier, ":SOUR:MEM:CONF:COUP", M8000MultiChannelCouplingE.ONET);
            }

        }

        public IInstrumentParameter<bool> OutputState
        {
            get
            {
                // A plain boolean parameter with no range interface, unlike the voltage settings
                // below it.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":OUTP:STAT");
            }

        }

        public IInstrumentParameterWithRange<double> TerminationVoltage
        {
            get
            {
                // Exposed through the range interface, but built from the header alone.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":OUTP:TVOL");
            }

        }

        #endregion

        #region Implementation of IAmplifierScpiModule

        public IInstrumentParameterWithRange<double> Amplitude
        {
            get
            {
                // Amplitude and the two sinusoidal tone amplitudes are the only parameters in this
                // class built with the extra arguments 0, 0, 1. Offset, High and Low pass only the
                // header.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:VOLT", 0, 0, 1);
            }

        }

        public IInstrumentParameterWithRange<double> Offset
        {
            get
            {
                // Offset, High and Low each address their own header. Nothing here keeps them
                // consistent with Amplitude.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:VOLT:OFFS");
            }

        }

        public IInstrumentParameterWithRange<double> High
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:VOLT:HIGH");
            }

        }

        public IInstrumentParameterWithRange<double> Low
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:VOLT:LOW");
            }

        }

        #endregion

        #region Implementation of IMultitoneSinusoidalInterferenceScpiModule

        public IInstrumentParameter<bool> RandomInterferenceOutputState
        {
            get
            {
                // The property type is IInstrumentParameter<bool>, so the range members of the
                // wrapper built here cannot be reached without a cast.
                return new ScpiParameterWithRangeAndIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:INT:RAND:STAT");
            }

        }

        public IInstrumentParameter<InterferenceMode> RandomInterferenceMode
        {
            get
            {
                // Uses the same InterferenceMode enum as the two sinusoidal tone modes.
                return new ScpiParameterWithIdentifier <InterferenceMode>((VFVisaInstrument)System, Identifier, ":SOUR:INT:RAND:MODE");
            }

        }

        public IInstrumentParameterWithRange<double> RandomInterferenceAmplitude
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:INT:RAND:AMPL");
            }

        }

        public IInstrumentParameterWithRange<double> RandomInterferenceHighestFrequency
        {
            get
            {
                // The highest and lowest frequency are separate headers. Setting one does not
                // touch the other on this side.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:INT:RAND:HFR");
            }

        }

        public IInstrumentParameterWithRange<double> RandomInterferenceLowestFrequency
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:INT:RAND:LFR");
            }

        }

        public IInstrumentParameterWithRange<double> RandomInterferenceCrestFactor
        {
            get
            {
                // The crest factor value and its unit are separate parameters. The unit below is
                // an enum wrapper with no range.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:INT:RAND:CRES");
            }

        }

        public IInstrumentParameter<M8000CrestFactorUnitE> RandomInterferenceCrestFactorUnit
        {
            get
            {
                return new ScpiParameterWithIdentifier<M8000CrestFactorUnitE>((VFVisaInstrument)System, Identifier, ":SOUR:INT:RAND:CRES:UNIT");
            }

        }

        public IInstrumentParameterWithRange<double> SinusoidalInterferenceFrequency
        {
            get
            {
                // This header has no tone number, unlike the FREQ1 and FREQ2 headers further down.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:INT:SIN:FREQ");
            }

        }

        public IInstrumentParameterWithRange<double> MultitoneSinusoidalInterferenceAmplitudeCorrectionFactor
        {
            get
            {
                // Sits under the :SOUR:VOLT branch, not :SOUR:INT, although it is grouped with the
                // interference settings.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:VOLT:CFAM");
            }

        }

        public IInstrumentParameter<bool> SinusoidalInterferenceOutputState1
        {
            get
            {
                // Tones 1 and 2 differ only by the numeric suffix on each header: STAT, TON, FREQ,
                // AMPL and PHAS, each ending in 1 or 2. A further tone would need its own full set
                // of headers.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:INT:SIN:STAT1");
            }

        }

        public IInstrumentParameter<InterferenceMode> SinusoidalInterferenceMode1
        {
            get
            {
                // The tone mode is carried by the TON header of that tone.
                return new ScpiParameterWithIdentifier<InterferenceMode>((VFVisaInstrument)System, Identifier, ":SOUR:INT:SIN:TON1");
            }

        }

        public IInstrumentParameterWithRange<double> SinusoidalInterferenceFrequency1
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:INT:SIN:FREQ1");
            }

        }

        public IInstrumentParameterWithRange<double> SinusoidalInterferenceAmplitude1
        {
            get
            {
                // Built with the same extra arguments 0, 0, 1 as Amplitude.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:INT:SIN:AMPL1", 0, 0, 1);
            }

        }

        public IInstrumentParameterWithRange<double> SinusoidalInterferencePhase1
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:INT:SIN:PHAS1");
            }

        }

        public IInstrumentParameter<bool> SinusoidalInterferenceOutputState2
        {
            get
            {
                // Tone 2 has the same five settings as tone 1, each header ending in 2.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:INT:SIN:STAT2");
            }

        }

        public IInstrumentParameter<InterferenceMode> SinusoidalInterferenceMode2
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<InterferenceMode>((VFVisaInstrument)System, Identifier, ":SOUR:INT:SIN:TON2");
            }

        }

        public IInstrumentParameterWithRange<double> SinusoidalInterferenceFrequency2
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:INT:SIN:FREQ2");
            }

        }

        public IInstrumentParameterWithRange<double> SinusoidalInterferenceAmplitude2
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:INT:SIN:AMPL2", 0, 0, 1);
            }

        }

        public IInstrumentParameterWithRange<double> SinusoidalInterferencePhase2
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:INT:SIN:PHAS2");
            }

        }

        #endregion

        #region Implementation of IDeEmbeddingScpiModule

        public IInstrumentParameter<bool> DeEmbeddingStandardCable
        {
            get
            {
                // Standard-cable and channel de-embedding are two independent boolean headers
                // under :OUTP:DEMB. This class has no S-parameter de-embedding profile or ports.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":OUTP:DEMB:SCAB:STAT");
            }

        }

        public IInstrumentParameter<bool> DeEmbeddingChannelState
        {
            get
            {
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":OUTP:DEMB:CHAN:STAT");
            }

        }
        #endregion

        // the members of IAmplifierScpiChannel that this channel lacked, with the headers of the other output channels
        public IInstrumentParameter<M8000CouplingE> OutputCoupling => new ScpiParameterWithIdentifier<M8000CouplingE>(System, Identifier, ":OUTP:COUP", M8000CouplingE.DC);
        public IInstrumentParameter<M8000TerminationModelE> TerminationModel => new ScpiParameterWithIdentifier<M8000TerminationModelE>(System, Identifier, ":OUTP:TCON", M8000TerminationModelE.BALanced);
        public IInstrumentParameter<M8000PolarityE> OutputPolarity => new ScpiParameterWithIdentifier<M8000PolarityE>(System, Identifier, ":OUTP:POL", M8000PolarityE.NORMal);
    }
}
