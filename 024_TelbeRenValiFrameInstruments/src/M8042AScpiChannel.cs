/*
 * Gathers the controls of one data output channel of the tester into properties, each returning a
 * wrapper built from the cast system, the channel Identifier and a bare SCPI header. Status checks
 * come back as Func<bool> from ScpiQueryWithIdentifier.GetInstance. One-shot commands come back as
 * Action from ScpiCommandWithIdentifier.GetInstance or its WithoutErrorQuery counterpart. Settable
 * values are parameter objects built with new on each read, some with range support and some
 * without. Because one object implements the long interface list, code written against a single
 * capability such as IJitterScpiChannel or IPam4ScpiChannel reaches the same channel. The class
 * declares no fields, so the caller and the instrument decide the order of calls.
 */
using System;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Where a property below implements a member of one of these interfaces, its name and declared
    /// type must keep matching that interface; check this before renaming or retyping anything.
    /// </summary>
    public class M8042AScpiChannel : M8000ScpiWrapperGroup,
        IPrimarySystemSequencingScpiChannel,
        ISignalStateScpiChannel,
        IJitterScpiChannel,
        IRSscScpiChannel,

        IAmplifierScpiChannel,
        IAmplifierWithoutCouplingScpiChannel,

        IDeEmphasisScpiChannel,
        IDeEmphasisCursorsScpiChannel,
        IDeEmphasisCursorsWithPresetProfilesScpiChannel,
        IDeEmphasisPresetsScpiChannel,

        IF2JitterScpiChannel,
        ISRjScpiChannel,
        IDelayScpiChannel,
        IErrorInsertionScpiChannel,

        IPam3OutScpiChannel,
        IPam3ScpiChannel,

        ISelectableLineCodingScpiChannel,

        IPam4OutScpiChannel,
        IPam4ScpiChannel
    {
        /// <summary>
        /// Both arguments go to the base class, and every getter reads them back as System and
        /// Identifier. None of the headers below name a channel or module; the Identifier given
        /// here is passed alongside each one.
        /// </summary>
        public M8042AScpiChannel(CyroDex system, string identifier) 
            : base(system, identifier) { }

        public Action BreakSequence
        {
            get
            {
                // The cast to VFVisaInstrument in this and each later getter throws
                // InvalidCastException if System is not of that type at run time.
                return ScpiCommandWithIdentifier.GetInstance((VFVisaInstrument)System, Identifier, ":DATA:SEQ:BRE");
            }
        }

        public Func<bool> IsRunning
        {
            get
            {
                // IsRunning and WaitForRunning differ only by the :WAIT suffix on the header, and
                // both pass false as the trailing value to GetInstance<bool>.
                return ScpiQueryWithIdentifier.GetInstance<bool>((VFVisaInstrument)System, Identifier, ":STAT:INST:RUN", false);
            }
        }

        public Func<bool> WaitForRunning
        {
            get
            {
                return ScpiQueryWithIdentifier.GetInstance<bool>((VFVisaInstrument)System, Identifier, ":STAT:INST:RUN:WAIT", false);
            }
        }


        public Func<bool> HasClockLoss
        {
            get
            {
                // Clock loss and overload are separate status queries, each returned as its own
                // Func<bool> for the caller to invoke when the state is needed.
                return ScpiQueryWithIdentifier.GetInstance<bool>((VFVisaInstrument)System, Identifier, ":STAT:INST:CLOS", false);
            }
        }

        public Func<bool> HasOverload
        {
            get
            {
                return ScpiQueryWithIdentifier.GetInstance<bool>((VFVisaInstrument)System, Identifier, ":STAT:INST:OVER", false);
            }
        }

        public IInstrumentParameter<bool> OutputState
        {
            get
            {
                // Like the other bool switches in this class, the output state passes false after
                // the header.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":OUTP:STAT", false);
            }
        }

        public IInstrumentParameter<M8000CouplingE> OutputCoupling
        {
            get
            {
                // Coupling, termination model and polarity are enum parameters under :OUTP, passed
                // DC, BALanced and NORMal respectively.
                return new ScpiParameterWithIdentifier<M8000CouplingE>((VFVisaInstrument)System, Identifier, ":OUTP:COUP", M8000CouplingE.DC);
            }
        }

        public IInstrumentParameter<M8000TerminationModelE> TerminationModel
        {
            get
            {
                return new ScpiParameterWithIdentifier<M8000TerminationModelE>((VFVisaInstrument)System, Identifier, ":OUTP:TCON", M8000TerminationModelE.BALanced);
            }
        }

        public IInstrumentParameterWithRange<double> TerminationVoltage
        {
            get
            {
                // The termination voltage uses the range wrapper with no extra values, unlike
                // Amplitude below.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":OUTP:TVOL");
            }
        }

        public IInstrumentParameter<M8000PolarityE> OutputPolarity
        {
            get
            {
                return new ScpiParameterWithIdentifier<M8000PolarityE>((VFVisaInstrument)System, Identifier, ":OUTP:POL", M8000PolarityE.NORMal);
            }
        }

        public IInstrumentParameterWithRange<double> Amplitude
        {
            get
            {
                // Amplitude is the only level property here that passes three doubles (0.0, 0.05,
                // 0.9) to the range wrapper.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:VOLT:AMPL", 0.0, 0.05, 0.9);
            }
        }

        public IInstrumentParameterWithRange<double> Offset
        {
            get
            {
                // Offset, High and Low are further headers under :SOUR:VOLT and pass no extra
                // values, so they get whatever the constructor does when those values are omitted.
                // Nothing in this class keeps them consistent with Amplitude.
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

        public IInstrumentParameter<bool> F2JitterState
        {
            get
            {
                // The F2 jitter state and amplitude share the :OUTP:DATA:F2J root; the state
                // appends :STAT while the amplitude uses the bare root.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":OUTP:DATA:F2J:STAT", false);
            }
        }

        public IInstrumentParameterWithRange<double> F2JitterAmplitude
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":OUTP:DATA:F2J");
            }
        }

        public IInstrumentParameter<M8000DeEmphasisCorrectionE> DeEmphasisCorrection
        {
            get
            {
                // DEF is the trailing value for the correction enum, and DB, two getters below, is
                // the one for the unit enum.
                return new ScpiParameterWithIdentifier<M8000DeEmphasisCorrectionE>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:CORR", M8000DeEmphasisCorrectionE.DEF);
            }
        }


        public IInstrumentParameter<bool> DeEmphasisPresetEnable
        {
            get
            {
                // This enable switch shares the :OUTP:DEEM:PRES root with DeEmphasisPresetRegister
                // and DeEmphasisProfile further down.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:PRES:ENAB", false);
            }
        }

        public IInstrumentParameterWithRange<int> DeEmphasisPreset
        {
            get
            {
                // DeEmphasisPreset and DeEmphasisPresetRegisterValueOnly both address
                // :OUTP:DEEM:SEL:PRES as int. This one is the range wrapper and the other is the
                // plain wrapper, so the two give different interfaces onto the same header.
                return new ScpiParameterWithRangeAndIdentifier<int>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:SEL:PRES");
            }
        }

        public IInstrumentParameter<M8000DeEmphasisUnitE> DeEmphasisUnit
        {
            get
            {
                return new ScpiParameterWithIdentifier<M8000DeEmphasisUnitE>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:UNIT", M8000DeEmphasisUnitE.DB);
            }
        }

        public IInstrumentParameter<bool> DeEmphasisAutomaticMainCursor
        {
            get
            {
                // The automatic main cursor switch and MainCursorSuffix both sit under
                // :OUTP:DEEM:CURS:MAIN.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:CURS:MAIN:AUTO", false);
            }
        }

        public IInstrumentParameterWithRange<int> MainCursorSuffix
        {
            get
            {
                // MainCursorSuffix passes the single int 2 to the range wrapper, a different
                // argument count from the double cursor magnitudes, which pass nothing.
                return new ScpiParameterWithRangeAndIdentifier<int>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:CURS:MAIN:SUFF", 2);
            }
        }

        public IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude0
        {
            get
            {
                // The eight magnitude properties, MAGN0 through MAGN7, differ only in the digit at
                // the end of the header, so keep each property name and its digit in step when
                // editing.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:CURS:MAGN0");
            }
        }

        public IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude1
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:CURS:MAGN1");
            }
        }

        public IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude2
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:CURS:MAGN2");
            }
        }

        public IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude3
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:CURS:MAGN3");
            }
        }

        public IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude4
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:CURS:MAGN4");
            }
        }

        public IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude5
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:CURS:MAGN5");
            }
        }

        public IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude6
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:CURS:MAGN6");
            }
        }

        public IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude7
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:CURS:MAGN7");
            }
        }

        public IInstrumentParameter<int, double[]> DeEmphasisPresetRegister
        {
            get
            {
                // This is the only property with two type arguments, int and double[], and it is
                // built on the :OUTP:DEEM:PRES root with no trailing value.
                return new ScpiParameterWithIdentifier<int, double[]>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:PRES");
            }
        }

        public IInstrumentParameter<int> DeEmphasisPresetRegisterValueOnly
        {
            get
            {
                // A plain int view of the header that DeEmphasisPreset wraps with a range. It
                // passes no trailing value, unlike the bool and enum plain parameters.
                return new ScpiParameterWithIdentifier<int>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:SEL:PRES");
            }
        }

        public IInstrumentParameter<string> DeEmphasisProfile
        {
            get
            {
                // A string parameter on :OUTP:DEEM:PRES:FILE, built without a trailing value,
                // unlike SscArbitraryShape in the clock generator, which passes a path.
                return new ScpiParameterWithIdentifier<string>((VFVisaInstrument)System, Identifier, ":OUTP:DEEM:PRES:FILE");
            }
        }


        public IInstrumentParameter<M8000JitterUnitE> LowFrequencyJitterUnit
        {
            get
            {
                // The low- and high-frequency jitter groups each have their own unit header, and
                // both are passed UINTerval, so setting one group's unit does not touch the other.
                return new ScpiParameterWithIdentifier<M8000JitterUnitE>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:LFR:UNIT", M8000JitterUnitE.UINTerval);
            }
        }

        public IInstrumentParameter<bool> LowFrequencyPeriodicJitter1State
        {
            get
            {
                // The first low-frequency periodic jitter uses a plain :PER in its headers and the
                // second uses :PER2. On the high-frequency side both carry a digit, :PER1 and
                // :PER2, so the names do not map to headers in the same way.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:LFR:PER:STAT", false);
            }
        }

        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter1Amplitude
        {
            get
            {
                // The periodic jitter amplitudes and frequencies are double range wrappers with no
                // extra values, each next to its bool state switch.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:LFR:PER:AMPL");
            }
        }

        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter1Frequency
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:LFR:PER:FREQ");
            }
        }

        public IInstrumentParameter<bool> LowFrequencyPeriodicJitter2State
        {
            get
            {
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:LFR:PER2:STAT", false);
            }
        }

        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter2Amplitude
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:LFR:PER2:AMPL");
            }
        }

        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter2Frequency
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:LFR:PER2:FREQ");
            }
        }

        public IInstrumentParameter<M8000JitterUnitE> HighFrequencyJitterUnit
        {
            get
            {
                return new ScpiParameterWithIdentifier<M8000JitterUnitE>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:UNIT", M8000JitterUnitE.UINTerval);
            }
        }

        public IInstrumentParameter<bool> HighFrequencyPeriodicJitter1State
        {
            get
            {
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:PER1:STAT", false);
            }
        }

        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter1Amplitude
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:PER1:AMPL");
            }
        }

        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter1Frequency
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:PER1:FREQ");
            }
        }

        public IInstrumentParameter<bool> HighFrequencyPeriodicJitter2State
        {
            get
            {
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:PER2:STAT", false);
            }
        }

        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter2Amplitude
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:PER2:AMPL");
            }
        }

        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter2Frequency
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:PER2:FREQ");
            }
        }


        public IInstrumentParameter<bool> BoundedUncorrelatedJitterState
        {
            get
            {
                // Bounded uncorrelated jitter has a state, amplitude and frequency under
                // :HFR:BUNC, plus three enum settings for its PRBS, data rate and filter, passed
                // PRBS7, RATE625 and LP50.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:BUNC:STAT", false);
            }
        }

        public IInstrumentParameterWithRange<double> BoundedUncorrelatedJitterAmplitude
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:BUNC:AMPL");
            }
        }

        public IInstrumentParameterWithRange<double> BoundedUncorrelatedJitterFrequency
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:BUNC:FREQ");
            }
        }

        public IInstrumentParameter<M8000BUJPrbsTypeE> BoundedUncorrelatedJitterPolynom
        {
            get
            {
                return new ScpiParameterWithIdentifier<M8000BUJPrbsTypeE>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:BUNC:PRBS", M8000BUJPrbsTypeE.PRBS7);
            }
        }

        public IInstrumentParameter<M8000BUJPRBSDataRateTypeE> BoundedUncorrelatedJitterPrbsDataRate
        {
            get
            {
                return new ScpiParameterWithIdentifier<M8000BUJPRBSDataRateTypeE>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:BUNC:DRAT", M8000BUJPRBSDataRateTypeE.RATE625);
            }
        }

        public IInstrumentParameter<M8000BUJFilterTypeE> BoundedUncorrelatedJitterFilter
        {
            get
            {
                return new ScpiParameterWithIdentifier<M8000BUJFilterTypeE>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:BUNC:FILT", M8000BUJFilterTypeE.LP50);
            }
        }


        public IInstrumentParameter<bool> RandomJitterState
        {
            get
            {
                // The random jitter state passes false like the other switches; its amplitude and
                // filters follow.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:RAND:STAT", false);
            }
        }

        public IInstrumentParameterWithRange<double> RandomJitterAmplitude
        {
            get
            {
                // The random jitter amplitude passes three doubles (0.0, 0.0 and 0.0787) to the
                // range wrapper, unlike the other jitter amplitudes, which pass none.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:RAND:AMPL", 0.0, 0.0, 0.0787);
            }
        }

        public IInstrumentParameterWithRange<M8000RjLowPassFilterTypeE> RandomJitterLowPassFilter
        {
            get
            {
                // An enum type inside the range wrapper, passed OFF in all three positions; the
                // matching high-pass filter below uses the plain wrapper with a single OFF.
                return new ScpiParameterWithRangeAndIdentifier<M8000RjLowPassFilterTypeE>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:RAND:FILT:LPAS",
                    M8000RjLowPassFilterTypeE.OFF, M8000RjLowPassFilterTypeE.OFF, M8000RjLowPassFilterTypeE.OFF);
            }
        }

        public IInstrumentParameter<M8000RjHighPassFilterTypeE> RandomJitterHighPassFilter
        {
            get
            {
                return new ScpiParameterWithIdentifier<M8000RjHighPassFilterTypeE>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:RAND:FILT:HPAS", M8000RjHighPassFilterTypeE.OFF);
            }
        }

        public IInstrumentParameter<bool> SRjState
        {
            get
            {
                // This state header has no :STAT suffix, unlike the other jitter switches, and the
                // two amplitudes append 1 and 2 to :SPEC:AMPL.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:SPEC", false);
            }
        }

        public IInstrumentParameterWithRange<double> SRjAmplitude1
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:SPEC:AMPL1");
            }
        }

        public IInstrumentParameterWithRange<double> SRjAmplitude2
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:SPEC:AMPL2");
            }
        }

        public IInstrumentParameter<bool> SRjLowPassFilterState
        {
            get
            {
                // Only the low-pass filter state is exposed for this jitter, as a bool under
                // :SPEC:FILT:LPAS:STAT.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:SPEC:FILT:LPAS:STAT", false);
            }
        }

        public IInstrumentParameter<bool> ExternalJitterState
        {
            get
            {
                // External jitter has only a state switch here, with no amplitude or frequency
                // property.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:HFR:EXT:STAT", false);
            }
        }

        public IInstrumentParameter<bool> RSscState
        {
            get
            {
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:LFR:RSSC:STAT", false);
            }
        }

        public IInstrumentParameter<double> RSscAmplitude
        {
            get
            {
                // RSscAmplitude and RSscFrequency are declared as IInstrumentParameter<double>
                // although they return the range wrapper, so callers going through these
                // properties see only the plain parameter interface.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:LFR:RSSC:AMPL");
            }
        }

        public IInstrumentParameter<double> RSscFrequency
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:JITT:LFR:RSSC:FREQ");
            }
        }

        public IInstrumentParameter<bool> ErrorInsertionState
        {
            get
            {
                // The state switch and the ratio, passed RM1, configure repeated insertion under
                // :OUTP:EINS; single errors use the :ONCE commands below.
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":OUTP:EINS:STAT", false);
            }
        }

        public IInstrumentParameter<M8000ErrorAddRatio> ErrorInsertionRatio
        {
            get
            {
                return new ScpiParameterWithIdentifier<M8000ErrorAddRatio>((VFVisaInstrument)System, Identifier, ":OUTP:EINS:RAT", M8000ErrorAddRatio.RM1);
            }
        }

        public Action InsertSingleBitError
        {
            get
            {
                // Both single-error properties use the :OUTP:EINS:ONCE header and differ only in
                // the command class, ScpiCommandWithIdentifier here and
                // ScpiCommandWithIdentifierWithoutErrorQuery below. Choose between them according
                // to how those two classes behave.
                return ScpiCommandWithIdentifier.GetInstance((VFVisaInstrument)System, Identifier, ":OUTP:EINS:ONCE");
            }
        }


        public Action InsertSingleBitErrorWithoutErrorQuery
        {
            get
            {
                return ScpiCommandWithIdentifierWithoutErrorQuery.GetInstance((VFVisaInstrument)System, Identifier, ":OUTP:EINS:ONCE");
            }
        }

        public IInstrumentParameter<M8000ClkOutputDividerE> ClockOutputDivider
        {
            get
            {
                // This is an enum parameter built without a trailing value, unlike every other
                // enum property in this class.
                return new ScpiParameterWithIdentifier<M8000ClkOutputDividerE>((VFVisaInstrument)System, Identifier, ":OUTP:DIV");
            }
        }

        public IInstrumentParameterWithRange<double> Delay
        {
            get
            {
                // Delay uses :SOUR:PULS:DEL as a double range parameter with no extra values.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:PULS:DEL");
            }
        }


        public IInstrumentParameter<M8000LineCodingE> LineCoding
        {
            get
            {
                // LineCoding, passed NRZ, sits at :DATA:LIN:VAL, and the PAM3 and PAM4 settings
                // below sit under :DATA:LIN:PAM3 and :DATA:LIN:PAM4.
                return new ScpiParameterWithIdentifier<M8000LineCodingE>((VFVisaInstrument)System, Identifier, ":DATA:LIN:VAL", M8000LineCodingE.NRZ);
            }
        }

        public IInstrumentParameter<M8000PrecoderStateE> Pam3PreCoder
        {
            get
            {
                // The PAM3 and PAM4 precoders are separate headers, each passed OFF.
                return new ScpiParameterWithIdentifier<M8000PrecoderStateE>((VFVisaInstrument)System, Identifier, ":DATA:LIN:PAM3:PREC:VAL", M8000PrecoderStateE.OFF);
            }
        }

        public IInstrumentParameterWithRange<double> Pam3Symbol1Level
        {
            get
            {
                // PAM3 exposes a single symbol level, LEV1, as a double, while the PAM4 levels
                // further down are typed int.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":DATA:LIN:PAM3:SYMB:LEV1");
            }
        }


        public IInstrumentParameter<M8000SymbolMappingE> SymbolMapping
        {
            get
            {
                // This header is under PAM4 even though the property name has no Pam4 prefix; NONE
                // is its trailing value.
                return new ScpiParameterWithIdentifier<M8000SymbolMappingE>((VFVisaInstrument)System, Identifier, ":DATA:LIN:PAM4:MAPP", M8000SymbolMappingE.NONE);
            }
        }

        public IInstrumentParameter<string> CustomSymbolMapping
        {
            get
            {
                // The trailing value is the string "00, 01, 10, 11", passed as written.
                return new ScpiParameterWithIdentifier<string>((VFVisaInstrument)System, Identifier, ":DATA:LIN:PAM4:MAPP:CUST", "00, 01, 10, 11");
            }
        }

        public IInstrumentParameter<M8000PrecoderStateE> Pam4PreCoder
        {
            get
            {
                return new ScpiParameterWithIdentifier<M8000PrecoderStateE>((VFVisaInstrument)System, Identifier, ":DATA:LIN:PAM4:PREC:VAL", M8000PrecoderStateE.OFF);
            }
        }

        public IInstrumentParameterWithRange<int> Pam4Symbol2Level
        {
            get
            {
                // Pam4Symbol2Level is declared before Pam4Symbol1Level; both are int range
                // wrappers with no extra values, on LEV2 and LEV1.
                return new ScpiParameterWithRangeAndIdentifier<int>((VFVisaInstrument)System, Identifier, ":DATA:LIN:PAM4:SYMB:LEV2");
            }
        }

        public IInstrumentParameterWithRange<int> Pam4Symbol1Level
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<int>((VFVisaInstrument)System, Identifier, ":DATA:LIN:PAM4:SYMB:LEV1");
            }
        }

        // the members of IDeEmphasisScpiChannel that this channel lacked, with the headers of the other data output channels
        public IInstrumentParameterWithRange<double> DeEmphasisPreCursor1 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:PREC1");
        public IInstrumentParameterWithRange<double> DeEmphasisPreCursor2 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:PREC2");
        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor1 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST1");
        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor2 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST2");
        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor3 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST3");
        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor4 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST4");
        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor5 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST5");
    }
}
