/*
 * Presents one channel of the system as typed command parameters and status queries. It covers
 * running and fault status, output, amplitude and timing, high-frequency jitter, S-parameter
 * embedding and de-embedding, and random and two-tone sinusoidal interference. Each getter casts
 * the inherited system to VFVisaInstrument and pairs it with the channel identifier and a fixed
 * header, returning a new wrapper every time, so only the instrument holds the settings. Status
 * properties return delegates that the caller invokes; all others return parameter objects.
 * Related settings, such as a jitter state and its amplitude, are separate headers, and nothing
 * here sets them together or in any order.
 */
using System;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Represents a channel of an M8194A module.
    /// </summary>
    public class M8194AScpiChannel : M8000ScpiWrapperGroup, ISignalStateScpiChannel, IAmplifierScpiChannel, IAmplifierWithoutCouplingScpiChannel, IMultitoneSinusoidalInterferenceScpiChannel
    {
        /// <summary>
        /// Stores the system and identifier only through the base class. Every command below takes
        /// its target from these two values.
        /// </summary>
        public M8194AScpiChannel(CyroDex system, String identifier)
            : base(system, identifier)
        {
        }

        //RunningScpiWrapperGroup----------------------------------------
        public Func<bool> IsRunning
        {
            get
            {
                // GetInstance runs on every read of the property, so each access yields a
                // delegate. Invoke it to get the running flag.
                return ScpiQueryWithIdentifier.GetInstance<Boolean>((VFVisaInstrument)System, Identifier, ":STAT:INST:RUN");
            }
        }

        public Func<bool> WaitForRunning
        {
            get
            {
                // Differs from IsRunning only by :WAIT at the end of the header.
                return ScpiQueryWithIdentifier.GetInstance<Boolean>((VFVisaInstrument)System, Identifier, ":STAT:INST:RUN:WAIT");
            }

        }

        public Func<bool> HasClockLoss
        {
            get
            {
                // Clock-loss status, returned as a delegate like IsRunning.
                return ScpiQueryWithIdentifier.GetInstance<Boolean>((VFVisaInstrument)System, Identifier, ":STAT:INST:CLOS");
            }

        }

        public Func<bool> HasOverload
        {
            get
            {
                // Overload status, the last of the four status queries that return delegates.
                return ScpiQueryWithIdentifier.GetInstance<Boolean>((VFVisaInstrument)System, Identifier, ":STAT:INST:OVER");
            }

        }
        //---------------------------------------------------------------

        #region Implementation of ISignalStateScpiChannel

        public IInstrumentParameter<M8000MultiChannelCouplingE> ChannelCoupling
        {
            get
            {
                // Passes M8000MultiChannelCouplingE.ONET as an extra constructor argument, just as
                // the module memory configuration passes SINGle. The other enum parameters in this
                // class pass none.
                return new ScpiParameterWithIdentifier<M8000MultiChannelCouplingE>((VFVisaInstrument)System, Identifier, ":SOUR:MEM:CONF:COUP", M8000MultiChannelCouplingE.ONET);
            }

        }

        public IInstrumentParameter<bool> OutputState
        {
            get
            {
                // A plain boolean parameter with no range interface, unlike the voltage and timing
                // settings below it.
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
                // One of three parameters here built with the extra arguments 0, 0, 1, along with
                // the two tone amplitudes. Offset, High, Low and the timing values pass only the
                // header.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:VOLT", 0, 0, 1);
            }

        }

        public IInstrumentParameterWithRange<double> Offset
        {
            get
            {
                // Offset, High and Low are headers separate from Amplitude. This side keeps no
                // relation among the four.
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

        public IInstrumentParameterWithRange<double> TransitionTime
        {
            get
            {
                // Transition time and delay come from the :SOUR:PULS branch. Of the two channel
                // classes, only this one exposes them.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:PULS:TRAN");
            }

        }

        public IInstrumentParameterWithRange<double> Delay
        {
            get
            {
                // Range-typed delay, built from the header alone like TransitionTime.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:PULS:DEL");

            }

        }

        #endregion

        #region Implementation of IJitterScpiModule

        public IInstrumentParameter<M8000JitterUnitE> JitterUnit
        {
            get
            {
                // The unit sits at the :SOUR:JITT:HFR level, above the PER1, PER2 and RAND
                // branches that hold the amplitudes. The amplitude parameters themselves carry no
                // unit argument.
                return new ScpiParameterWithIdentifier<M8000JitterUnitE>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:UNIT");
            }

        }

        public IInstrumentParameter<bool> PeriodicJitter1State
        {
            get
            {
                // Periodic jitter 1 and 2 each have a state, an amplitude and a frequency header,
                // told apart only by the PER1 or PER2 node. Turning the state on does not set the
                // amplitude or frequency.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:PER1:STAT");
            }

        }

        public IInstrumentParameterWithRange<double> PeriodicJitter1Amplitude
        {
            get
            {
                // The amplitude of periodic jitter 1, a range-typed double.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:PER1:AMPL");
            }

        }

        public IInstrumentParameterWithRange<double> PeriodicJitter1Frequency
        {
            get
            {
                // The frequency of periodic jitter 1, a range-typed double.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:PER1:FREQ");
            }

        }

        public IInstrumentParameter<bool> PeriodicJitter2State
        {
            get
            {
                // Periodic jitter 2 mirrors jitter 1 under the PER2 node.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:PER2:STAT");
            }

        }

        public IInstrumentParameterWithRange<double> PeriodicJitter2Amplitude
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:PER2:AMPL");
            }

        }

        public IInstrumentParameterWithRange<double> PeriodicJitter2Frequency
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:PER2:FREQ");
            }

        }

        public IInstrumentParameter<bool> RandomJitterState
        {
            get
            {
                // Random jitter has a state, an amplitude and two filter values, all under the
                // RAND node.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:RAND:STAT");
            }

        }

        public IInstrumentParameterWithRange<double> RandomJitterAmplitude
        {
            get
            {
                // The amplitude of the random jitter, a range-typed double.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:RAND:AMPL");
            }

        }

        public IInstrumentParameterWithRange<double> RandomJitterLowPassFilter
        {
            get
            {
                // Both filter headers end in :VAL, the value node under the LPAS and HPAS filter
                // branches.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:RAND:FILT:LPAS:VAL");
            }

        }

        public IInstrumentParameterWithRange<double> RandomJitterHighPassFilter
        {
            get
            {
                // The high-pass counterpart of the low-pass filter value above.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:RAND:FILT:HPAS:VAL");
            }

        }
        #endregion

        #region Implementation of ISParameterembeddingScpiModule


        public IInstrumentParameter<bool> EmbeddingState
        {
            get
            {
                // Embedding has a state, a profile name and an input and output port, all under
                // :OUTP:EMB:SPAR. De-embedding repeats the same four under :OUTP:DEMB:SPAR.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":OUTP:EMB:SPAR:STAT");
            }

        }

        public IInstrumentParameter<string> EmbeddingProfile
        {
            get
            {
                // The profile is a string wrapper. This class passes the text through unchanged,
                // so any format rules come from the wrapper or the instrument.
                return new ScpiParameterWithIdentifier<string>((VFVisaInstrument)System, Identifier, ":OUTP:EMB:SPAR:PROF");
            }

        }

        public IInstrumentParameterWithRange<int> EmbeddingInputPort
        {
            get
            {
                // The ports are integer range parameters, the only int values in this class.
                return new ScpiParameterWithRangeAndIdentifier<int>((VFVisaInstrument)System, Identifier, ":OUTP:EMB:SPAR:IPOR");
            }

        }

        public IInstrumentParameterWithRange<int> EmbeddingOutputPort
        {
            get
            {
                // Output port of the embedding, the counterpart of the input port above.
                return new ScpiParameterWithRangeAndIdentifier<int>((VFVisaInstrument)System, Identifier, ":OUTP:EMB:SPAR:OPOR");
            }

        }

        #endregion

        #region Implementation of IDeEmbeddingScpiModule

        public IInstrumentParameter<bool> DeEmbeddingStandardCable
        {
            get
            {
                // The standard-cable and channel de-embedding switches sit beside the S-parameter
                // de-embedding set as independent headers.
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

        public IInstrumentParameter<bool> DeEmbeddingState
        {
            get
            {
                // Turns S-parameter de-embedding on or off. Its profile and ports are separate
                // parameters that this switch does not set.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":OUTP:DEMB:SPAR:STAT");
            }

        }

        public IInstrumentParameter<string> DeEmbeddingProfile
        {
            get
            {
                // A string profile for de-embedding, passed through unchanged just like
                // EmbeddingProfile.
                return new ScpiParameterWithIdentifier<string>((VFVisaInstrument)System, Identifier, ":OUTP:DEMB:SPAR:PROF");
            }

        }

        public IInstrumentParameterWithRange<int> DeEmbeddingInputPort
        {
            get
            {
                // Integer port parameters for de-embedding, matching the embedding ports under the
                // DEMB node.
                return new ScpiParameterWithRangeAndIdentifier<int>((VFVisaInstrument)System, Identifier, ":OUTP:DEMB:SPAR:IPOR");
            }

        }

        public IInstrumentParameterWithRange<int> DeEmbeddingOutputPort
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<int>((VFVisaInstrument)System, Identifier, ":OUTP:DEMB:SPAR:OPOR");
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
                return new ScpiParameterWithIdentifier<InterferenceMode>((VFVisaInstrument)System, Identifier, ":SOUR:INT:RAND:MODE");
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
                // AMPL and PHAS, each ending in 1 or 2.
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
                // Here the tone 2 mode uses the plain parameter wrapper, the same type as the tone
                // 1 mode.
                return new ScpiParameterWithIdentifier<InterferenceMode>((VFVisaInstrument)System, Identifier, ":SOUR:INT:SIN:TON2");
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
                // Built with the same extra arguments 0, 0, 1 as Amplitude and tone 1.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:INT:SIN:AMPL2", 0, 0, 1);
            }

        }

        public IInstrumentParameterWithRange<double> SinusoidalInterferencePhase2
        {
            get
            {
                // The tone 2 phase, the last setting of the class, built from the header alone.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:INT:SIN:PHAS2");
            }

        }

        #endregion

        // the members of IAmplifierScpiChannel that this channel lacked, with the headers of the other output channels
        public IInstrumentParameter<M8000CouplingE> OutputCoupling => new ScpiParameterWithIdentifier<M8000CouplingE>(System, Identifier, ":OUTP:COUP", M8000CouplingE.DC);
        public IInstrumentParameter<M8000TerminationModelE> TerminationModel => new ScpiParameterWithIdentifier<M8000TerminationModelE>(System, Identifier, ":OUTP:TCON", M8000TerminationModelE.BALanced);
        public IInstrumentParameter<M8000PolarityE> OutputPolarity => new ScpiParameterWithIdentifier<M8000PolarityE>(System, Identifier, ":OUTP:POL", M8000PolarityE.NORMal);
    }
}
